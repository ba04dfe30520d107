/*
 * Plain data row for one customer scan, with nearly every value kept as a string; Age is an int
 * and ManualEntry a Boolean. CustomerScanPageActivity reads these rows from the Customer table,
 * where several rows can share a CustomerID and are told apart by AddDate.
 */
using Android.OS;
using Android.Widget;
using Android.Util;
using System;
using Android.Graphics;

namespace ElleZa
{
    public class Customer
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

        /// <summary>
        /// CustomerScanPageActivity matches this text exactly against its DateTime extra, and
        /// DailyTaskReceiver compares it with SQLite date() output, so its stored format matters.
        /// </summary>
        public string AddDate { get; set; }

        /// <summary>
        /// Shown as the scan count on the scan page; each tag edit appends a '* Tag Modified ...*'
        /// note to it.
        /// </summary>
        public string ReadStatus { get; set; }

        /// <summary>
        /// When a table is over its limit, DailyTaskReceiver trims only rows whose TagCode is NULL
        /// or empty.
        /// </summary>
        public string TagCode { get; set; }

        public string TagMessage { get; set; }

        public string TagNote { get; set; }

        public string TagExpiration { get; set; }

        public string ScanLocation { get; set; }

        public int Age { get; set; }

        public string DeviceName { get; set; }

        public string DLIssueDate { get; set; }

        public Boolean ManualEntry { get; set; }

        public Customer()
        {

        }
    }
}
