/*
 * Holds the fields read from a passport, all as strings except Age. The constructor sets every
 * string to empty and Age to 0, so callers can read any property without checking for null.
 */
namespace ElleZa
{   
    /// <summary>
    /// Dates are kept as plain strings; nothing here parses them or checks their format.
    /// </summary>
    public class PassportData
    {
        public string FirstName
        {
            get;set;
        }

        public string MiddleName
        {
            get; set;
        }

        public string LastName
        {
            get; set;
        }

        public string DateOfBirth
        {
            get; set;
        }
        public string ExpirationDate
        {
            get; set;
        }
        public string DateOfIssue
        {
            get; set;
        }
        public string Sex
        {
            get; set;
        }

        public string Nationality
        {
            get; set;
        }
        public string PassportNumber
        {
            get; set;
        }

        public string PlaceOfIssue
        {
            get; set;
        }

        public string DocumentClassCode
        {
            get; set;
        }

        /// <summary>
        /// Nothing in this class derives Age from DateOfBirth; it stays 0 until a caller assigns
        /// it.
        /// </summary>
        public int Age
        {
            get; set;
        }

        public PassportData()
        {
            FirstName = "";
            MiddleName = "";
            LastName = "";
            DateOfBirth = "";
            ExpirationDate = "";
            DateOfIssue = "";
            Sex = "";
            Nationality = "";
            PassportNumber = "";
            PlaceOfIssue = "";
            DocumentClassCode = "";
            Age = 0;
        }
    }
}
