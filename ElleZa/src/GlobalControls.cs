/*
 * Holds process-wide runtime state and limits. The settable values are standby and external power
 * flags, a power state string, SD backup and photo space figures, a database-management request
 * flag and camera toggles. The fixed values are record and size caps for the database, a delete
 * chunk size, a check interval, log settings and battery thresholds. Fixed values have getter-only
 * properties over private fields or constants, so they can only change by editing their
 * initializers.
 */
namespace ElleZa
{
	public static class GlobalControls
	{
		/// <summary>
		/// These are constants, so the getters always return 20 and 5.
		/// </summary>
		const int m_BatteryWarningLevel = 20;
		const int m_BatteryShutoffLevel = 5;

		internal static bool Standby
		{
			get { return m_Standby; }
			set { m_Standby = value; }
		}
		internal static bool ExtPower
		{
			get { return m_ExtPower; }
			set { m_ExtPower = value; }
		}

		internal static string PowerState
		{
			get { return m_PowerState; }
			set { m_PowerState = value; }
		}

		internal static int ScansLimit
		{
			get { return m_ScansLimit; }
		}

		 
		internal static int StatusRecsLimit
		{
			get { return m_StatusRecsLimit; }
		}
		 

		 

		internal static long DbSizeLimit
		{
			get { return m_DbSizeLimit; }
		}

		internal static long SDBackupSizeLimit
		{
			get { return m_SDBackupSizeLimit; }
			set { m_SDBackupSizeLimit = value; }
		}
		internal static long SDPhotoSizeLimit
		{
			get { return m_SDPhotoSizeLimit; }
			set { m_SDPhotoSizeLimit = value; }
		}
		internal static long SDPhotoSpaceUsed
		{
			get { return m_SDPhotoSpaceUsed; }
			set { m_SDPhotoSpaceUsed = value; }
		}

		internal static int DbDeleteChunkSize
		{
			get { return m_DbDeleteChunkSize; }
		}

		internal static int DbStatCheckInterval
		{
			get { return m_DbStatCheckInterval; }
		}

		internal static bool DBMgmtRequest
		{
			get { return m_DBMgmtRequest; }
			set { m_DBMgmtRequest = value; }
		}


		internal static string SDCardName
		{
			get { return m_SDCardName; }
		}

        internal static string SDLogPathName
        {
            get { return m_SDLogPathName; }
        }

	 


		internal static string LogPathName 
		{ 
			get { return m_LogFilePathName; } 
		}

   


		internal static int LogFileSizeLimit
		{
			get { return m_LogFileSizeLimit; }
		}

	


		private static bool m_Standby = false;
		private static bool m_ExtPower = false;

		private static string m_PowerState = string.Empty;

		/// <summary>
		/// Fixed caps exposed only through getters: 75000 scans, 53000 status records and a
		/// database size of 35000000.
		/// </summary>
		private static int m_ScansLimit = 75000;
		private static int m_StatusRecsLimit = 53000;

		private static long m_DbSizeLimit = 35000000;

		private static int m_DbDeleteChunkSize = 500;
		private static int m_DbStatCheckInterval = 14;

		private static bool m_DBMgmtRequest = false;

		/// <summary>
		/// 3221225472 equals 3 × 2^30, and the photo limit of 11811160064 equals 11 × 2^30. Both
		/// exceed the int range, so the fields must be long.
		/// </summary>
		private static long m_SDBackupSizeLimit = 3221225472;

		private static long m_SDPhotoSizeLimit = 11811160064L;
		private static long m_SDPhotoSpaceUsed = 0;

		/// <summary>
		/// These copy Global's values when this type is first initialized. Later changes to Global
		/// are not picked up.
		/// </summary>
		private static string m_SDCardName = Global.SDDeviceName;
        private static string m_SDLogPathName = Global.SDLogPathName;

        private static long m_SDCardCapacityInstalled = 0;

		/// <summary>
		/// Unlike the other backing fields this one is public, so it can be reassigned directly,
		/// and LogPathName returns whatever it currently holds.
		/// </summary>
		public static string m_LogFilePathName = Global.LogFilePathName;

		/// <summary>
		/// 512000 equals 500 × 1024.
		/// </summary>
		private static int m_LogFileSizeLimit = 512000;

		internal static int BatteryWarningLevel
		{
			get { return m_BatteryWarningLevel; }
		}
		internal static int BatteryShutoffLevel
		{
			get { return m_BatteryShutoffLevel; }
		}

		private static bool m_CameraShowStill = true;
		internal static bool CameraShowStill
		{
			get { return m_CameraShowStill; }
			set { m_CameraShowStill = value; }
		}

		private static bool m_CameraAutoFocus = false;
		internal static bool CameraAutoFocus
		{
			get { return m_CameraAutoFocus; }
			set { m_CameraAutoFocus = value; }
		}

		private static bool m_CameraOn = true;
		internal static bool CameraOn
		{
			get { return m_CameraOn; }
			set { m_CameraOn = value; }
		}

	}
}
