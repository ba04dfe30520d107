/*
 * Holds one bool per customer field, and every one starts true. The names follow ScansToServer's
 * fields from CustomerID through DeviceName, with Weight, Rank and DocIssueDate added. DLIssueDate
 * and ManualEntry have no flag. The class holds only these flags and the constructor that sets
 * them.
 */
using SQLite.Net.Attributes;

namespace ElleZa
{
    public class LimitCollection
    {
        public bool CustomerID { get; set; }
        public bool FirstName { get; set; }
        public bool Middle { get; set; }
        public bool LastName { get; set; }
        public bool Title { get; set; }
        public bool Address1 { get; set; }
        public bool Address2 { get; set; }
        public bool City { get; set; }
        public bool State { get; set; }
        public bool Zip { get; set; }
        public bool DLNumber { get; set; }
        public bool DOB { get; set; }
        public bool DocExpDate { get; set; }
        public bool OptIn { get; set; }
        public bool Phone { get; set; }
        public bool Email { get; set; }
        public bool DLClass { get; set; }
        public bool DLRestriction { get; set; }
        public bool DLEndorsement { get; set; }
        public bool Sex { get; set; }
        public bool Height { get; set; }
        public bool HairColor { get; set; }
        public bool EyeColor { get; set; }
        public bool Weight { get; set; }
        /// <summary>
        /// Weight, Rank and DocIssueDate are set at the end of the constructor rather than in
        /// declaration order. All three still start true.
        /// </summary>
        public bool Rank { get; set; }
        public bool DocIssueDate { get; set; }
        public bool AddDate { get; set; }
        public bool ReadStatus { get; set; }
        public bool TagCode { get; set; }
        public bool TagMessage { get; set; }
        public bool TagNote { get; set; }
        public bool TagExpiration { get; set; }
        public bool ScanLocation { get; set; }
        public bool Age { get; set; }
        public bool DeviceName { get; set; }
        /// <summary>
        /// Assigns true to each of the 35 flags; none is left at the C# default of false. A flag
        /// added later must be set here too, or it will start false.
        /// </summary>
        public LimitCollection()
        {
            CustomerID = true;
            FirstName = true;
            Middle = true;
            LastName = true;
            Title = true;
            Address1 = true;
            Address2 = true;
            City = true;
            State = true;
            Zip = true;
            DLNumber = true;
            DOB = true;
            DocExpDate = true;
            OptIn = true;
            Phone = true;
            Email = true;
            DLClass = true;
            DLRestriction = true;
            DLEndorsement = true;
            Sex = true;
            Height = true;
            HairColor = true;
            EyeColor = true;
            AddDate = true;
            ReadStatus = true;
            TagCode = true;
            TagMessage = true;
            TagNote = true;
            TagExpiration = true;
            ScanLocation = true;
            Age = true;
            DeviceName = true;
            DocIssueDate = true;
            Weight = true;
            Rank = true;
        }
    }
}
