/*
 * Data shapes for a customer status reply. CustStatusReturnObject wraps a CustStatusResponse. That
 * response carries the customer's tags, possible tags, counts, quantity trackers, default photo,
 * contact fields and a LeafLogix result. PassbackStatus pairs a scan time with a location.
 * TagStatus fills every string with an empty value in both of its constructors.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace ElleZa
{
    public class CustStatusSimpleResponse
    {
        public string CustomerID { get; set; }
    }

    public class CustStatusReturnObject
    {
        public CustStatusResponse response { get; set; }
    }

    public class CustStatusResponse
    {
        public string CustomerID = "";
        public string AddDate = "";
        public List<TagStatus> tags = new List<TagStatus>();
        public List<TagStatus> possibleTags = new List<TagStatus>();
        /// <summary>
        /// Three counters share one declaration, and each starts at 0.
        /// </summary>
        public int PhotoCount = 0, VisitCount = 0, ScanCount = 0;
        public bool IsValidLocation = false;
        public float QuantityTracked = 0;
        public List<QuantityTracker> QuantityTracker = new List<QuantityTracker>();

        /// <summary>
        /// Starts as a zero-length array rather than null, so Length can be read when no photo has
        /// been set.
        /// </summary>
        public byte[] DefaultPhoto = new byte[0];

        public string Phone { get; set; }
        public string Email { get; set; }
        public bool LeafLogixEnabled { get; set; }
        public LeafLogixResult LeafLogixResultFeedback { get; set; }
    }

    public class PassbackStatus
    {
        public String ScanTime;
        public String ScanLocation;

        /// <summary>
        /// Leaves both fields null; only the two-argument form sets the time and location.
        /// </summary>
        public PassbackStatus() { }

        public PassbackStatus(String time, String loc)
        {
            ScanTime = time;
            ScanLocation = loc;
        }

    }

    public class TagStatus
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
        /// TagDate is the moment of construction, and TagExpiration is 365000 days later, roughly a
        /// thousand years. Any comparison with the current time therefore finds a default tag not
        /// yet expired.
        /// </summary>
        public TagStatus()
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
            TagExpiration = DateTime.Now + new TimeSpan(365000, 0, 0, 0);
            TagMessage = "";
        }

        /// <summary>
        /// Uses the same defaults as the parameterless constructor, except that note, message and
        /// owner come from the arguments. ID stays 0.
        /// </summary>
        public TagStatus(string note, string message, string owner)
        {
            ID = 0;
            CustomerID = "";
            IDNumber = "";
            FirstName = "";
            LastName = "";
            DOB = "";
            TagCode = "";
            TagDate = DateTime.Now;
            TagExpiration = DateTime.Now + new TimeSpan(365000, 0, 0, 0);
            TagNote = note;
            TagMessage = message;
            OwnerID = owner;
        }
    }
}
