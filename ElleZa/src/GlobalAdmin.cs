/*
 * Holds process-wide string settings for nine areas (Admin, Scan, View, Search, Export, Alerts,
 * Config, DateTime and Exit), each with an Enable value and a Pval value. The values are plain
 * static storage with no locking or validation, and their format is not checked here. Every value
 * starts as null. Load has an empty body, so nothing is filled in until another class uses the
 * setters, and a reader must allow for null.
 */
namespace ElleZa
{
	public static class GlobalAdmin
	{
        /// <summary>
        /// One Enable field per area. Each is read and written only through the matching internal
        /// property below.
        /// </summary>
        private static string m_AdminEnable;
        private static string m_ScanEnable;
        private static string m_ViewEnable;
        private static string m_SearchEnable;
        private static string m_ExportEnable;
        private static string m_AlertsEnable;
        private static string m_ConfigEnable;
        private static string m_DateTimeEnable;
        private static string m_ExitEnable;
        /// <summary>
        /// One Pval field per area, paired by name with an Enable field above. The two sets are
        /// stored independently, so setting one does not change the other.
        /// </summary>
        private static string m_AdminPval;
        private static string m_ScanPval;
        private static string m_ViewPval;
        private static string m_SearchPval;
        private static string m_ExportPval;
        private static string m_AlertsPval;
        private static string m_ConfigPval;
        private static string m_DateTimePval;
        private static string m_ExitPval;

		/// <summary>
		/// Each property is a direct get/set over its field, so it behaves exactly like a public
		/// static field visible within the assembly.
		/// </summary>
		internal static string AdminEnable
		{
			get { return m_AdminEnable; }
			set { m_AdminEnable = value; }
		}

		internal static string ScanEnable
		{
			get { return m_ScanEnable; }
			set { m_ScanEnable = value; }
		}

		internal static string ViewEnable
		{
			get { return m_ViewEnable; }
			set { m_ViewEnable = value; }
		}

		internal static string SearchEnable
		{
			get { return m_SearchEnable; }
			set { m_SearchEnable = value; }
		}

		internal static string ExportEnable
		{
			get { return m_ExportEnable; }
			set { m_ExportEnable = value; }
		}

		internal static string AlertsEnable
		{
			get { return m_AlertsEnable; }
			set { m_AlertsEnable = value; }
		}

		internal static string ConfigEnable
		{
			get { return m_ConfigEnable; }
			set { m_ConfigEnable = value; }
		}

		internal static string DateTimeEnable
		{
			get { return m_DateTimeEnable; }
			set { m_DateTimeEnable = value; }
		}

		internal static string ExitEnable
		{
			get { return m_ExitEnable; }
			set { m_ExitEnable = value; }
		}

		internal static string AdminPval
		{
			get { return m_AdminPval; }
			set { m_AdminPval = value; }
		}

		internal static string ScanPval
		{
			get { return m_ScanPval; }
			set { m_ScanPval = value; }
		}

		internal static string ViewPval
		{
			get { return m_ViewPval; }
			set { m_ViewPval = value; }
		}

		internal static string SearchPval
		{
			get { return m_SearchPval; }
			set { m_SearchPval = value; }
		}

		internal static string ExportPval
		{
			get { return m_ExportPval; }
			set { m_ExportPval = value; }
		}

		internal static string AlertsPval
		{
			get { return m_AlertsPval; }
			set { m_AlertsPval = value; }
		}

		internal static string ConfigPval
		{
			get { return m_ConfigPval; }
			set { m_ConfigPval = value; }
		}

		internal static string DateTimePval
		{
			get { return m_DateTimePval; }
			set { m_DateTimePval = value; }
		}

		internal static string ExitPval
		{
			get { return m_ExitPval; }
			set { m_ExitPval = value; }
		}

	    /// <summary>
	    /// The body is empty, so calling this leaves every value as it was.
	    /// </summary>
	    public static void Load()
		{

		}
	}
}
