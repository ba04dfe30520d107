/*
 * Flattens a customer into one property per field, mostly text, with AddDate as a DateTime, Age as
 * an int and ManualEntry as a bool. The parameterless constructor fills every string with empty
 * text, sets AddDate to the current local time, Age to 0 and ManualEntry to false. The other
 * constructor copies each field from a Customer and converts only AddDate.
 */
using System;
using SQLite.Net.Attributes;

namespace ElleZa
{
    public class ScansToServer
    {
        public string CustomerID { get; set; }
        public string FirstName { get; set; }
        public string Middle { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string DLNumber { get; set; }
        public string DOB { get; set; }
        public string DocExpDate { get; set; }
        public string OptIn { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string DLClass { get; set; }
        public string DLRestriction { get; set; }
        public string DLEndorsement { get; set; }
        public string Sex { get; set; }
        public string Height { get; set; }
        public string HairColor { get; set; }
        public string EyeColor { get; set; }
        public DateTime AddDate { get; set; }
        public string ReadStatus { get; set; }
        public string TagCode { get; set; }
        public string TagMessage { get; set; }
        public string TagNote { get; set; }
        public string TagExpiration { get; set; }
        public string ScanLocation { get; set; }
        public int Age { get; set; }
        public string DeviceName { get; set; }
        public string DLIssueDate { get; set; }
        public bool ManualEntry { get; set; }
        /// <summary>
        /// Uses empty strings rather than null, so a blank instance can be read field by field
        /// without null checks.
        /// </summary>
        public ScansToServer()
        {
            CustomerID = "";
            FirstName = "";
            Middle = "";
            LastName = "";
            Title = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            Zip = "";
            DLNumber = "";
            DOB = "";
            DocExpDate = "";
            OptIn = "";
            Phone = "";
            Email = "";
            DLClass = "";
            DLRestriction = "";
            DLEndorsement = "";
            Sex = "";
            Height = "";
            HairColor = "";
            EyeColor = "";
            // AddDate is the local time of construction.
            AddDate = DateTime.Now;
            ReadStatus = "";
            TagCode = "";
            TagMessage = "";
            TagNote = "";
            TagExpiration = "";
            ScanLocation = "";
            Age = 0;
            DeviceName = "";
            DLIssueDate = "";
            ManualEntry = false;

        }
        /// <summary>
        /// Copies fields as they are, so a null in the Customer stays null here instead of becoming
        /// the empty text the parameterless form uses.
        /// </summary>
        public ScansToServer(Customer customer)
        {
            CustomerID = customer.CustomerID;
            FirstName = customer.FirstName;
            Middle = customer.Middle;
            LastName = customer.LastName;
            Title = customer.Title;
            Address1 = customer.Address1;
            Address2 = customer.Address2;
            City = customer.City;
            State = customer.State;
            Zip = customer.Zip;
            DLNumber = customer.DLNumber;
            DOB = customer.DOB;
            DocExpDate = customer.DocExpDate;
            OptIn = customer.OptIn;
            Phone = customer.Phone;
            Email = customer.Email;
            DLClass = customer.DLClass;
            DLRestriction = customer.DLRestriction;
            DLEndorsement = customer.DLEndorsement;
            Sex = customer.Sex;
            Height = customer.Height;
            HairColor = customer.HairColor;
            EyeColor = customer.EyeColor;
            // DateTime.Parse reads the text with the current culture. It throws FormatException on
            // text it cannot read and ArgumentNullException on null, so one bad AddDate stops the
            // whole copy. The same text can also read as month/day on one culture and day/month on
            // another.
            AddDate = DateTime.Parse(customer.AddDate);
            ReadStatus = customer.ReadStatus;
            TagCode = customer.TagCode;
            TagMessage = customer.TagMessage;
            TagNote = customer.TagNote;
            TagExpiration = customer.TagExpiration;
            ScanLocation = customer.ScanLocation;
            Age = customer.Age;
            DeviceName = customer.DeviceName;
            DLIssueDate = customer.DLIssueDate;
            ManualEntry = customer.ManualEntry;

        }
    }
}
