/*
 * Holds PIN settings as plain string pairs, an enable value and a code for each protected area of
 * the app. The admin code is the only value either constructor sets.
 */
namespace ElleZa
{
    public class Admin
    {
        public string AdminPinEnable { get; set; }
        public string AdminPinCode { get; set; }
        public string ScanPinEnable { get; set; }
        public string ScanPinCode { get; set; }
        public string ViewPinEnable { get; set; }
        public string ViewPinCode { get; set; }
        public string SearchPinEnable { get; set; }
        public string SearchPinCode { get; set; }
        public string ConfigPinEnable { get; set; }
        public string ConfigPinCode { get; set; }
        public string DateTimePinEnable { get; set; }
        public string DateTimePinCode { get; set; }
        public string ExitPinEnable { get; set; }
        public string ExitPinCode { get; set; }
        public string ExportPinEnable { get; set; }
        public string ExportPinCode { get; set; }
        public string AlertsPinEnable { get; set; }
        public string AlertsPinCode { get; set; }

        /// <summary>
        /// Sets AdminPinCode to an empty string; every other property stays null until assigned.
        /// </summary>
        public Admin()
        {
            AdminPinCode = "";
        }

        /// <summary>
        /// Stores pin unchanged, null included; the other properties are left null.
        /// </summary>
        public Admin(string pin)
        {
            AdminPinCode = pin;
        }
    }
}
