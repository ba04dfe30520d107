/*
 * Holds the fields of one parsed driver license as plain strings: dates, physical traits, license
 * class and codes, plus parse status text. No property validates or converts its value, so each
 * format is whatever the filling code stores.
 */
namespace ElleZa
{
    //Class for the parsed driver license
    public class DriverLicense
    {
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string BirthDate { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string EndorsementsCode { get; set; }
        public string ZipCode { get; set; }
        public string ExpirationDate { get; set; }
        public string EyeColor { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Sex { get; set; }
        public string HairColor { get; set; }
        public string Height { get; set; }
        public string Race { get; set; }
        public string IssueDate { get; set; }
        public string IssuedBy { get; set; }
        public string Rank { get; set; }
        public string ID { get; set; }
        public string Class { get; set; }
        public string RestrictionCode { get; set; }
        public string Weight { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// The two parsing fields sit beside the license data, so one object carries both the
        /// values and the parse status text.
        /// </summary>
        public string ParsingResult { get; set; }
        public string ParsingResultDetails { get; set; }
        public string Exp { get; set; }
        public string Crypto1 { get; set; }
        public string Crypto2 { get; set; }
        public string Crypto3 { get; set; }
    }
}
