/*
 * Defines the plain data shapes the app sends to a server, receives from it, or keeps in a local
 * SQLite database through SQLite.Net table attributes. Most classes only give every property a
 * starting value, so a new instance has empty strings and current times. The one with real logic
 * is the customer record built from a CustStatus. It copies the text fields across and turns the
 * source's textual dates into DateTime values, using the current time for any date that fails to
 * parse. The tag, photo and location classes differ mainly in which side produces them and whether
 * SQLite assigns their key.
 */
using System;

namespace ElleZa
{
    /// <summary>
    /// Flat customer record with mostly text fields plus typed dates and counters. It is built
    /// either empty through the parameterless constructor or by conversion from a CustStatus.
    /// </summary>
    public class CustStatusToServer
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
        public string DLExpiration { get; set; }
        public string Sex { get; set; }
        public string OptIn { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string AddrChangeBy { get; set; }
        public DateTime AddrChangeDate { get; set; }
        public string TagCode { get; set; }
        public string TagMessage { get; set; }
        public string TagNote { get; set; }
        public DateTime TagDate { get; set; }
        public string TagExpiration { get; set; }
        public string TagChangeBy { get; set; }
        public DateTime TagChangeDate { get; set; }
        public int VisitCount { get; set; }
        public DateTime LastVisit { get; set; }
        public DateTime LastScan { get; set; }
        public int ScanCount { get; set; }
        public string ScanDeviceID { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string RecordAddDevice { get; set; }
        public DateTime RecordChangeDate { get; set; }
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

        /// <summary>
        /// Sets every string to "" and every DateTime to the moment of construction, so a new
        /// record holds no null strings. Counters start at 0 and ManualEntry starts at false.
        /// </summary>
        public CustStatusToServer()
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
            DLExpiration = "";
            Sex = "";
            OptIn = "";
            Phone = "";
            Email = "";
            AddrChangeBy = "";
            AddrChangeDate = DateTime.Now;
            TagCode = "";
            TagMessage = "";
            TagNote = "";
            TagDate = DateTime.Now;
            TagExpiration = "";
            TagChangeBy = "";
            TagChangeDate = DateTime.Now;
            VisitCount = 0;
            LastVisit = DateTime.Now;
            LastScan = DateTime.Now;
            ScanCount = 0;
            ScanDeviceID = "";
            RecordAddDate = DateTime.Now;
            RecordAddDevice = "";
            RecordChangeDate = DateTime.Now;
            RecordChangeDevice = "";
            FirstScanLocation = "";
            LastScanLocation = "";
            DLIssueDate = "";
            Hair = "";
            Eye = "";
            Class = "";
            Restrictions = "";
            Endors = "";
            Rank = "";
            Height = "";
            Weight = "";
            ManualEntry = false;
        }

        /// <summary>
        /// Copies the text fields unchanged and parses seven date fields from the source's text.
        /// Each parse uses the same try-parse-or-now pattern. custStatus is dereferenced at once,
        /// so passing null throws a NullReferenceException before any property is set.
        /// </summary>
        public CustStatusToServer(CustStatus custStatus)
        {
            CustomerID = custStatus.CustomerID;
            FirstName = custStatus.FirstName;
            Middle = custStatus.Middle;
            LastName = custStatus.LastName;
            Title = custStatus.Title;
            Address1 = custStatus.Address1;
            Address2 = custStatus.Address2;
            City = custStatus.City;
            State = custStatus.State;
            Zip = custStatus.Zip;
            DLNumber = custStatus.DLNumber;
            DOB = custStatus.DOB;
            DLExpiration = custStatus.DLExpiration;
            Sex = custStatus.Sex;
            OptIn = custStatus.OptIn;
            Phone = custStatus.Phone;
            Email = custStatus.Email;
            AddrChangeBy = custStatus.AddrChangeBy;
            DateTime thisAddrChangeDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            // DateTime.TryParse reads the text with the current culture and returns false for
            // null, empty or malformed text. When it fails, the branch below stores the current
            // time. For example, "not a date" gives an AddrChangeDate equal to DateTime.Now at
            // this point.
            bool dateOkAddrChangeDate = DateTime.TryParse(custStatus.AddrChangeDate, out thisAddrChangeDate);
            if (dateOkAddrChangeDate)
            {
                AddrChangeDate = thisAddrChangeDate;
            }
            else
            {
                AddrChangeDate = DateTime.Now;
            }
            TagCode = custStatus.TagCode;
            TagMessage = custStatus.TagMessage;
            TagNote = custStatus.TagNote;
            DateTime thisTagDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            bool dateOkTagDate = DateTime.TryParse(custStatus.TagDate, out thisTagDate);
            if (dateOkTagDate)
            {
                TagDate = thisTagDate;
            }
            else
            {
                TagDate = DateTime.Now;
            }
            TagExpiration = custStatus.TagExpiration;
            TagChangeBy = custStatus.TagChangeBy;
            DateTime thisTagChangeDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            bool dateOkTagChangeDate = DateTime.TryParse(custStatus.TagChangeDate, out thisTagChangeDate);
            if (dateOkTagChangeDate)
            {
                TagChangeDate = thisTagChangeDate;
            }
            else
            {
                TagChangeDate = DateTime.Now;
            }
            // The visit and scan counters are not taken from the source. Every record built this
            // way carries a VisitCount of 1 and a ScanCount of 1, whatever the customer's history.
            VisitCount = 1;
            DateTime thisLastVisitDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            bool dateOkLastVisitDate = DateTime.TryParse(custStatus.LastVisit, out thisLastVisitDate);
            if (dateOkLastVisitDate)
            {
                LastVisit = thisLastVisitDate;
            }
            else
            {
                LastVisit = DateTime.Now;
            }
            // LastScan follows the same rule, so an unreadable source value makes the last scan
            // look as if it happened at conversion time.
            DateTime thisLastScanDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            bool dateOkLastScanDate = DateTime.TryParse(custStatus.LastScan, out thisLastScanDate);
            if (dateOkLastScanDate)
            {
                LastScan = thisLastScanDate;
            }
            else
            {
                LastScan = DateTime.Now;
            }
            ScanCount = 1;
            ScanDeviceID = custStatus.ScanDeviceID;
            DateTime thisRecordAddDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            // An unparseable add date falls back to now. The record then reports being added at
            // the moment of conversion, not at its real creation.
            bool dateOkRecordAddDate = DateTime.TryParse(custStatus.RecordAddDate, out thisRecordAddDate);
            if (dateOkRecordAddDate)
            {
                RecordAddDate = thisRecordAddDate;
            }
            else
            {
                RecordAddDate = DateTime.Now;
            }
            RecordAddDevice = custStatus.RecordAddDevice;
            DateTime thisRecordChangeDate = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            bool dateOkRecordChangeDate = DateTime.TryParse(custStatus.RecordChangeDate, out thisRecordChangeDate);
            if (dateOkRecordChangeDate)
            {
                RecordChangeDate = thisRecordChangeDate;
            }
            else
            {
                RecordChangeDate = DateTime.Now;
            }
            RecordChangeDevice = custStatus.RecordChangeDevice;
            FirstScanLocation = custStatus.FirstScanLocation;
            LastScanLocation = custStatus.LastScanLocation;
            DLIssueDate = custStatus.DLIssueDate;
            Hair = custStatus.Hair;
            Eye = custStatus.Eye;
            Class = custStatus.Class;
            Restrictions = custStatus.Restrictions;
            Endors = custStatus.Endors;
            Rank = custStatus.Rank;
            Height = custStatus.Height;
            Weight = custStatus.Weight;
            // ManualEntry is assigned directly with no parsing, unlike the date fields above.
            ManualEntry = custStatus.ManualEntry;
        }
    }

    /// <summary>
    /// Carries only a customer's ID, phone and email.
    /// </summary>
    public class PhoneEmailToServer
    {
        public string CustomerID { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// Leaves all three properties null, so the caller must set them before use.
        /// </summary>
        public PhoneEmailToServer()
        {
        }

        public PhoneEmailToServer(string cID, string p, string e)
        {
            CustomerID = cID;            
            Phone = p;
            Email = e;
        }
    }

    /// <summary>
    /// Tag record sent to the server, with the tag dates already typed as DateTime.
    /// </summary>
    public class TagsToServer
    {
        public string CustomerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string TagCode { get; set; }
        public string OwnerID { get; set; }
        public DateTime TagDate { get; set; }
        public string TagNote { get; set; }
        public string TagMessage { get; set; }
        public DateTime TagExpiration { get; set; }
        public string IDNumber { get; set; }
        public string DOB { get; set; }

        /// <summary>
        /// Every string starts as "" and the tag date is set to now.
        /// </summary>
        public TagsToServer()
        {
            CustomerID = "";
            FirstName = "";
            LastName = "";
            TagCode = "";
            OwnerID = "";
            TagDate = DateTime.Now;
            TagNote = "";
            // Adds a TimeSpan of 1000 * 365 = 365000 days, roughly 999 years after now. This gives
            // a default tag an expiration far in the future.
            TagExpiration = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            TagMessage = "";
            IDNumber = "";
            DOB = "";
        }

        /// <summary>
        /// Fills only the ID and name. Every other field gets the same defaults as the
        /// parameterless constructor, including the far-future expiration.
        /// </summary>
        public TagsToServer(string c, string f, string l)
        {
            CustomerID = c;
            FirstName = f;
            LastName = l;
            TagCode = "";
            OwnerID = "";
            TagDate = DateTime.Now;
            TagNote = "";
            TagExpiration = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
            TagMessage = "";
            IDNumber = "";
            DOB = "";
        }

        /// <summary>
        /// The parameter c goes to CustomerID, while cid goes to IDNumber. Swapping them silently
        /// stores the values in the wrong fields. dateofbirth stays a string and is not parsed.
        /// </summary>
        public TagsToServer(string c, string f, string l, string tc, string o, DateTime td, string tn, DateTime te, string tm, string cid, string dateofbirth)
        {
            CustomerID = c;
            FirstName = f;
            LastName = l;
            TagCode = tc;
            OwnerID = o;
            TagDate = td;
            TagNote = tn;
            TagExpiration = te;
            TagMessage = tm;
            IDNumber = cid;
            DOB = dateofbirth;
        }
    }

    /// <summary>
    /// Photo record naming a file, its owner, a description and a timestamp.
    /// </summary>
    public class PhotoToServer
    {
        public string CustomerID { get; set; }
        public string Filename { get; set; }
        public string PhotoOwner { get; set; }
        public string Description { get; set; }
        public DateTime PhotoDateTime { get; set; }

        public PhotoToServer()
        {
            CustomerID = "";
            Filename = "";
            PhotoOwner = "";
            Description = "";
            // The default PhotoDateTime is now plus 365000 days, far ahead of any real capture
            // time.
            PhotoDateTime = DateTime.Now + new TimeSpan(1000 * 365, 0, 0, 0);
        }

        public PhotoToServer(string cID, string f, string o,
            string d, DateTime dt)
        {
            CustomerID = cID;
            Filename = f;
            PhotoOwner = o;
            Description = d;
            PhotoDateTime = dt;
        }
    }

    /// <summary>
    /// Local SQLite table row. Because ID is marked PrimaryKey and AutoIncrement, SQLite assigns
    /// the ID when the row is inserted.
    /// </summary>
    public class ValidLocation  //FROM LOCAL DATABASE
    {
        [SQLite.Net.Attributes.PrimaryKey]
        [SQLite.Net.Attributes.AutoIncrement]
        public int ID { get; set; }
        public string Zipcode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Address { get; set; }

        public ValidLocation()
        {
            Zipcode = "";
            City = "";
            State = "";
            Address = "";
        }
    }

    /// <summary>
    /// Copy of a location as the server supplies it. ID is a primary key without AutoIncrement, so
    /// the server's ID is kept as is. Inserting two rows with the same ID conflicts with the key.
    /// </summary>
    public class ValidLocationFromServer  //FROM SERVER
    {
        [SQLite.Net.Attributes.PrimaryKey]
        public int ID { get; set; }
        public string Zipcode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Address { get; set; }

        public ValidLocationFromServer()
        {
            ID = 0;
            Zipcode = "";
            City = "";
            State = "";
            Address = "";
        }
    }

    /// <summary>
    /// Tag row as listed by the server. It has the same fields as TagsToServer plus a numeric ID,
    /// and carries no SQLite attributes.
    /// </summary>
    public class TagListFromServer  //DATABASE TABLE STRUCTURE
    {
        public int ID { get; set; }
        public string CustomerID { get; set; }
        public string IDNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DOB { get; set; }
        public string TagCode { get; set; }
        public string OwnerID { get; set; }
        public DateTime TagDate { get; set; }
        public string TagNote { get; set; }
        public DateTime TagExpiration { get; set; }
        public string TagMessage { get; set; }

        /// <summary>
        /// Both TagDate and TagExpiration default to now here. A default instance therefore has an
        /// expiration equal to its tag date, unlike the far-future default in TagsToServer.
        /// </summary>
        public TagListFromServer()
        {
            ID = 0;
            CustomerID = "";
            IDNumber = "";
            FirstName = "";
            LastName = "";
            DOB = "";
            TagCode = "";
            OwnerID = "";
            TagDate = DateTime.Now;
            TagNote = "";
            TagExpiration = DateTime.Now;
            TagMessage = "";
        }
    }

    /// <summary>
    /// Definition of a tag code returned by the server, with a message, expiration fields, a
    /// duration and an owner.
    /// </summary>
    public class TagCodeFromServer
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public string ExpirationType { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int Duration { get; set; }
        public string TagOwner { get; set; }

        public TagCodeFromServer()
        {
            Code = 0;
            Message = "";
            ExpirationType = "";
            ExpirationDate = DateTime.Now;
            Duration = 0;
            TagOwner = "";
        }
    }

    /// <summary>
    /// Local log table row. Its ID is assigned by SQLite on insert.
    /// </summary>
    public class ActivityLogFile
    {
        [SQLite.Net.Attributes.PrimaryKey]
        [SQLite.Net.Attributes.AutoIncrement]
        public int ID { get; set; }
        public string LogEntry { get; set; }
        public string LogData { get; set; }
        public string LogInfo { get; set; }

        public ActivityLogFile()
        {
            ID = 0;
            LogEntry = "";
            LogData = "";
        }

        /// <summary>
        /// Leaves ID at its default of 0, which lets the AutoIncrement key assign a fresh ID when
        /// the row is inserted.
        /// </summary>
        public ActivityLogFile(string le, string ld, string li)
        {
            LogEntry = le;
            LogData = ld;
            LogInfo = li;
        }
    }

    /// <summary>
    /// Stored token, keyed by ServiceName, so the table holds at most one row per service name.
    /// </summary>
    public class TokenHolder
    {
        [SQLite.Net.Attributes.PrimaryKey]
        public string ServiceName { get; set; }
        public string Value { get; set; }
        public DateTime CreatedDateTime { get; set; }
        public DateTime ExpirationDateTime { get; set; }

        /// <summary>
        /// Both timestamps default to now, so a new holder's expiration equals its creation time
        /// until the caller sets them.
        /// </summary>
        public TokenHolder()
        {
            ServiceName = "";
            Value = "";
            CreatedDateTime = DateTime.Now;
            ExpirationDateTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Local table row listing a serial number, with an ID assigned by SQLite on insert.
    /// </summary>
    public class BannedDevice
    {
        [SQLite.Net.Attributes.PrimaryKey]
        [SQLite.Net.Attributes.AutoIncrement]
        public int ID { get; set; }
        public string SerialNumber { get; set; }

        public BannedDevice()
        {
            ID = 0;
            SerialNumber = "";
        }

        /// <summary>
        /// Sets only the serial number. ID stays 0 so the AutoIncrement key fills it on insert.
        /// </summary>
        public BannedDevice(string sn)
        {
            SerialNumber = sn;
        }
    }
}
