/*
 * Holds process-wide device and app settings as static properties, and reads the scanner's serial
 * number, model, production date and MAC address from Device.txt. LoadStoredScannerInfo reads four
 * lines from the flash disk copy and fills the matching properties. GetStoredSerialNo reads only
 * the first line of that file. GetStoredBTAddr reads the first line of a Device.txt in the storage
 * card SwipeData folder instead. Load, Initialize and Save have no effect, so the properties hold
 * only what these readers or other classes assign.
 */
using System.IO;
using Android.App;
using Android.Content;
 

namespace ElleZa
{
	public static class GlobalAppSettings
	{

		/// <summary>
		/// Always returns false and loads nothing.
		/// </summary>
		public static bool Load()
		{

			return false;

		}

		public static void Initialize()
		{

		}

		public static void Save()
		{

		}

		/// <summary>
		/// The path is "\Flash Disk\" plus "Device.txt", and lines are read in the order serial,
		/// model, production date, MAC address. It returns false if any step throws, and true
		/// otherwise.
		/// </summary>
		public static bool LoadStoredScannerInfo()
		{
			string DBDir = Global.SDDeviceFileDirName;
			string DBFileName = "Device.txt";
			string sSerialNo = "";
			string sModel = "";
			string sProductionDate = "";
			string sMACAddress = "";

			try
			{

				StreamReader streamReader = new StreamReader(DBDir + DBFileName);

				// ReadLine returns null past the end of the file. If the file is empty, sSerialNo
				// is null, the Length check throws, and the catch returns false.
				sSerialNo = streamReader.ReadLine();
				sModel = streamReader.ReadLine();
				sProductionDate = streamReader.ReadLine();
				sMACAddress = streamReader.ReadLine();

				streamReader.Close();

				if (sSerialNo != "" && sSerialNo.Length == 9)
				{
					// Only a nine-character serial sets ScannerNo. For example, "ABC123456" gives
					// Substring(3, 6) = "123456".
					ScannerNo = sSerialNo.Substring(3, 6);
				}

				// Any non-empty line replaces the stored property. A blank line ("") leaves the
				// previous value in place.
				if (sSerialNo != "")
					SerialNo = sSerialNo;

				if (sModel != "")
					Model = sModel;

				if (sProductionDate != "")
					ProductionDate = sProductionDate;

				if (sMACAddress != "")
					MACAddress = sMACAddress;

				// ScannerNo starts as null, and null is not "", so Save is also called when no
				// nine-character serial has ever been read. Save does nothing either way.
				if (ScannerNo != "")
				{
					Save();
				}
			}
			catch
			{
				return false;
			}

			return true;

		}

		/// <summary>
		/// Returns the first line of the flash disk Device.txt and copies it into SerialNo unless
		/// it is blank. It returns "" if the file can't be opened or read.
		/// </summary>
		public static string GetStoredSerialNo()
		{

			string DBDir = Global.SDDeviceFileDirName;
			string DBFileName = "Device.txt";
			string sSerialNo = "";

			try
			{

				StreamReader streamReader = new StreamReader(DBDir + DBFileName);
				sSerialNo = streamReader.ReadLine();
		
				streamReader.Close();

				if (sSerialNo != "")
					SerialNo = sSerialNo;

			}

			catch
			{
				return "";
			}

			return sSerialNo;

		}

		/// <summary>
		/// Reads "\Storage Card\SwipeData\Device.txt", which is a different file from the one the
		/// two methods above read. Its first line goes into BtAddress unless it is blank, and any
		/// failure returns "".
		/// </summary>
		public static string GetStoredBTAddr()
		{

			string DBDir = Global.SDLogDirName;
			string DBFileName = "Device.txt";
			string sBTAddr = "";

			try
			{

				StreamReader streamReader = new StreamReader(DBDir + DBFileName);
				sBTAddr = streamReader.ReadLine();

				streamReader.Close();

				if (sBTAddr != "")
					BtAddress = sBTAddr;

			}

			catch
			{
				return "";
			}

			return sBTAddr;

		}

		private static string OneSpace = " ";

		public static string strDbConn = "DataSource=\\Program Files\\idvisorpro\\IDScanner.sdf;";
        
		private static string m_SerialNo;

		internal static string SerialNo
		{
			get { return m_SerialNo; }
			set { m_SerialNo = value; }
		}

		private static string m_Model;

		internal static string Model
		{
			get { return m_Model; }
			set { m_Model = value; }
		}

		private static string m_ScannerNo;

		internal static string ScannerNo
		{
			get { return m_ScannerNo; }
			set { m_ScannerNo = value; }
		}

		private static string m_BtAddress;

		internal static string BtAddress
		{
			get { return m_BtAddress; }
			set { m_BtAddress = value; }
		}

		/// <summary>
		/// Until something assigns them, int settings here start at 0 and string settings at null.
		/// CameraEnable ("On") and EULAAccepted ("No") are the only strings with a starting value.
		/// </summary>
		private static int m_ScanPassbackTime = 0;

		internal static int ScanPassbackTime
		{
			get { return m_ScanPassbackTime; }
			set { m_ScanPassbackTime = value; }
		}

		private static string m_PassbackEnable;

		internal static string PassbackEnable
		{
			get { return m_PassbackEnable; }
			set { m_PassbackEnable = value; }
		}

		private static string m_TagEnable;

		internal static string TagEnable
		{
			get { return m_TagEnable; }
			set { m_TagEnable = value; }
		}

		private static string m_AlcAgeCheckEnable;

		internal static string AlcAgeCheckEnable
		{
			get { return m_AlcAgeCheckEnable; }
			set { m_AlcAgeCheckEnable = value; }
		}

		private static int m_AlcoholAge;

		internal static int AlcoholAge
		{
			get { return m_AlcoholAge; }
			set { m_AlcoholAge = value; }
		}

		private static string m_TobAgeCheckEnable;

		internal static string TobAgeCheckEnable
		{
			get { return m_TobAgeCheckEnable; }
			set { m_TobAgeCheckEnable = value; }
		}

		private static int m_TobaccoAge;

		internal static int TobaccoAge
		{
			get { return m_TobaccoAge; }
			set { m_TobaccoAge = value; }
		}

		private static int m_CardCount;

		internal static int CardCount
		{
			get { return m_CardCount; }
			set { m_CardCount = value; }
		}

		private static int m_CardTotal;

		internal static int CardTotal
		{
			get { return m_CardTotal; }
			set { m_CardTotal = value; }
		}

		private static int m_MaxRecLimit;

		internal static int MaxRecLimit
		{
			get { return m_MaxRecLimit; }
			set { m_MaxRecLimit = value; }
		}

		private static int m_AutoDeletePeriod;

		internal static int AutoDeletePeriod
		{
			get { return m_AutoDeletePeriod; }
			set { m_AutoDeletePeriod = value; }
		}

		private static string m_DBMode;

		internal static string DBMode
		{
			get { return m_DBMode; }
			set { m_DBMode = value; }
		}


		private static string m_NetMode;

		internal static string NetMode
		{
			get { return m_NetMode; }
			set { m_NetMode = value; }
		}

		private static string m_TagEditEnable;

		internal static string TagEditEnable
		{
			get { return m_TagEditEnable; }
			set { m_TagEditEnable = value; }
		}

		private static string m_CameraEnable = "On";

		internal static string CameraEnable
		{
			get { return m_CameraEnable; }
			set { m_CameraEnable = value; }
		}

		private static string m_EULAAccepted = "No";

		internal static string EULAAccepted
		{
			get { return m_EULAAccepted; }
			set { m_EULAAccepted = value; }
		}
	 

		private static string m_ProductionDate;

		internal static string ProductionDate
		{
			get { return m_ProductionDate; }
			set { m_ProductionDate = value; }
		}

		private static string m_MACAddress;

		internal static string MACAddress
		{
			get { return m_MACAddress; }
			set { m_MACAddress = value; }
		}
	 
		private static int m_BacklightLevel;

		internal static int BacklightLevel
		{
			get { return m_BacklightLevel; }
			set { m_BacklightLevel = value; }
		}


	}
}
