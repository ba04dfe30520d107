/*
 * Holds process-wide string settings for eight scan outcomes (birthday, scan OK, scan again, ID
 * expired, tagged, under age, ID rescanned and bad format), each with an Enable value and a Snd
 * value. The values are plain static storage with no validation or locking. Every value starts as
 * null, and Load has an empty body, so values exist only after another class sets them.
 */
namespace ElleZa
{
	public static class SoundSettings
	{
        /// <summary>
        /// One Enable field per outcome. Each is reached only through the matching internal
        /// property.
        /// </summary>
        private static string m_BirthdayEnable;
        private static string m_ScanOKEnable;
        private static string m_ScanAgainEnable;
        private static string m_IDExpiredEnable;
        private static string m_TaggedEnable;
        private static string m_UnderAgeEnable;
        private static string m_IDRescannedEnable;
        private static string m_BadFormatEnable;

        /// <summary>
        /// One Snd field per outcome, paired by name with an Enable field. The two sets are stored
        /// separately, and nothing here links them.
        /// </summary>
        private static string m_BirthdaySnd;
        private static string m_ScanOKSnd;
        private static string m_ScanAgainSnd;
        private static string m_IDExpiredSnd;
        private static string m_TaggedSnd;
        private static string m_UnderAgeSnd;
        private static string m_IDRescannedSnd;
        private static string m_BadFormatSnd;

		/// <summary>
		/// Each property below is a direct get/set over its field, with no conversion or default.
		/// </summary>
		internal static string BirthdayEnable
		{
			get { return m_BirthdayEnable; }
			set { m_BirthdayEnable = value; }
		}

		internal static string ScanOKEnable
		{
			get { return m_ScanOKEnable; }
			set { m_ScanOKEnable = value; }}

		internal static string ScanAgainEnable
		{
			get { return m_ScanAgainEnable; }
			set { m_ScanAgainEnable = value; }
		}

		internal static string IDExpiredEnable
		{
			get { return m_IDExpiredEnable; }
			set { m_IDExpiredEnable = value; }
		}

		internal static string TaggedEnable
		{
			get { return m_TaggedEnable; }
			set { m_TaggedEnable = value; }
		}

		internal static string UnderAgeEnable
		{
			get { return m_UnderAgeEnable; }
			set { m_UnderAgeEnable = value; }
		}

		internal static string IDRescannedEnable
		{
			get { return m_IDRescannedEnable; }
			set { m_IDRescannedEnable = value; }
		}

		internal static string BadFormatEnable
		{
			get { return m_BadFormatEnable; }
			set { m_BadFormatEnable = value; }
		}

		internal static string BirthdaySnd
		{
			get { return m_BirthdaySnd; }
			set { m_BirthdaySnd = value; }
		}

		internal static string ScanOKSnd
		{
			get { return m_ScanOKSnd; }
			set { m_ScanOKSnd = value; }
		}

		internal static string ScanAgainSnd
		{
			get { return m_ScanAgainSnd; }
			set { m_ScanAgainSnd = value; }
		}

		internal static string IDExpiredSnd
		{
			get { return m_IDExpiredSnd; }
			set { m_IDExpiredSnd = value; }
		}

		internal static string TaggedSnd
		{
			get { return m_TaggedSnd; }
			set { m_TaggedSnd = value; }
		}

		internal static string UnderAgeSnd
		{
			get { return m_UnderAgeSnd; }
			set { m_UnderAgeSnd = value; }
		}

		internal static string IDRescannedSnd
		{
			get { return m_IDRescannedSnd; }
			set { m_IDRescannedSnd = value; }
		}

		internal static string BadFormatSnd
		{
			get { return m_BadFormatSnd; }
			set { m_BadFormatSnd = value; }
		}

	    /// <summary>
	    /// The body is empty, so calling this leaves every value unchanged.
	    /// </summary>
	    public static void Load()
		{

		}
	}
}
