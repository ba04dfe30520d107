/*
 * Holds process-wide static settings: a device type string, four hardware key codes, and
 * backslash-separated folder paths on the storage card, the flash disk and the program folder.
 * Every field is public and writable, so any class can read or change them.
 */
namespace ElleZa
{
	public class Global
	{
		public Global()
		{
		}
        public static string ScannerDeviceType = "MX9000";

		public static int hdwkeyYellowButton  = 238;
		public static int hdwkeyLeftButton = 120;
		public static int hdwkeyBottomRightButton = 121;
		public static int hdwkeyTopRightButton = 122;

		public static string SDDeviceName = "Storage Card";
		/// <summary>
		/// DirName values end in a backslash so a file name can be appended directly, as
		/// GlobalAppSettings does with Device.txt; PathName values have no trailing backslash.
		/// </summary>
		public static string SDLogDirName = "\\Storage Card\\SwipeData\\";
		public static string SDLogPathName = "\\Storage Card\\SwipeData";
		public static string SDImportDirName = "\\Storage Card\\Import Data\\";
        public static string SDExportDirName = "\\Storage Card\\Exported Data\\";
		public static string SDVideosDirName = "\\Storage Card\\Videos\\";
		public static string SDBackupPathName = "\\Storage Card\\Backup";
        public static string SDPhotoPathName = "\\Storage Card\\Photos";
		public static string PhotoCaptureDirName = "\\Program Files\\idvisorpro";
		public static string SDFreePicPathName = "\\Storage Card\\FreePics";
		public static string SDDeviceFileDirName = "\\Flash Disk\\";

		/// <summary>
		/// GlobalControls copies LogFilePathName, SDLogPathName and SDDeviceName into its own
		/// fields once, when that type is initialized, so later changes here do not reach it.
		/// </summary>
		public static string LogFileDirName = "\\Program Files\\idvisorpro\\Log\\";
		public static string LogFilePathName = "\\Program Files\\idvisorpro\\Log";

	}
}
