/*
 * Describes one stored customer, keyed by CustomerID, with licence details, contact data, tag
 * fields, visit and scan counters and record-change stamps. Nearly every field is text, including
 * every date such as DOB, DLExpiration and LastVisit, so any date comparison must parse them
 * first. The only non-text fields are VisitCount, ScanCount and ManualEntry. There is no
 * constructor, so a new instance has null strings, zero counts and ManualEntry false.
 */
using SQLite.Net.Attributes;

namespace ElleZa
{
    public class CustStatus
    {
        /// <summary>
        /// CustomerID is the key, so the table holds at most one row per ID, and inserting a second
        /// row with an ID already present breaks the key.
        /// </summary>
        [PrimaryKey]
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
        public string DLExpiration { get; set; }
        public string Sex { get; set; }
        public string OptIn { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string AddrChangeBy { get; set; }
        public string AddrChangeDate { get; set; }
        public string TagCode { get; set; }
        public string TagMessage { get; set; }
        public string TagNote { get; set; }
        public string TagDate { get; set; }
        public string TagExpiration { get; set; }
        public string TagChangeBy { get; set; }
        public string TagChangeDate { get; set; }
        /// <summary>
        /// VisitCount and ScanCount are ints and start at 0, while their matching last-visit and
        /// last-scan stamps are text.
        /// </summary>
        public int VisitCount { get; set; }
        public string LastVisit { get; set; }
        public string LastScan { get; set; }
        public int ScanCount { get; set; }
        public string ScanDeviceID { get; set; }
        public string RecordAddDate { get; set; }
        public string RecordAddDevice { get; set; }
        public string RecordChangeDate { get; set; }
        public string RecordChangeDevice { get; set; }
        public string FirstScanLocation { get; set; }
        public string LastScanLocation { get; set; }
        public string DLIssueDate { get; set; }
        public string Hair { get; set; }
        public string Eye { get; set; }
        public string Class { get; set; }
        public string Restrictions { get; set; }
        public string Endors { get; set; }

        public string Rank { get; set; }

        public string Height { get; set; }

        public string Weight { get; set; }

        public bool ManualEntry { get; set; }

    }
}
