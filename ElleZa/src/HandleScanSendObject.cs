/*
 * Defines the request and response shapes exchanged for logins, scans, customer statuses and tags.
 * Each send object pairs a LoginInfo with one payload record or a list of them. Most constructors
 * create every nested object or list up front, so callers can set fields straight away;
 * ScanReturnObject and ScanSimpleResponse instead leave their members null. LoginResponse fills
 * every setting with a default value when it is constructed.
 */
using System;
using System.Collections.Generic;

namespace ElleZa
{
    /// <summary>
    /// Carries a scan and a customer status under a single login, and is built with all three parts
    /// present.
    /// </summary>
    public class HandleScanSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public ScansToServer customer { get; set; }
        public CustStatusToServer custStatus { get; set; }

        public HandleScanSendObject()
        {
            loginInfo = new LoginInfo();
            customer = new ScansToServer();
            custStatus = new CustStatusToServer();
        }
    }
    /// <summary>
    /// Both parts start as empty instances rather than null.
    /// </summary>
    public class HandleScanReturnObject
    {
        public ScanResponse scanResponse { get; set; }
        public CustStatusResponse custStatusResponse { get; set; }

        public HandleScanReturnObject()
        {
            scanResponse = new ScanResponse();
            custStatusResponse = new CustStatusResponse();
        }
    }

    /// <summary>
    /// Single-scan request: one login and one scan record, both created empty.
    /// </summary>
    public class ScanSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public ScansToServer customer { get; set; }

        public ScanSendObject()
        {
            loginInfo = new LoginInfo();
            customer = new ScansToServer();
        }
    }

    /// <summary>
    /// Batch form of ScanSendObject: one login for many scan records, with the list starting empty.
    /// </summary>
    public class MultipleScansSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public List<ScansToServer> customers { get; set; }

        public MultipleScansSendObject()
        {
            loginInfo = new LoginInfo();
            customers = new List<ScansToServer>();
        }
    }

    public class CustStatusSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public CustStatusToServer custStatus { get; set; }

        public CustStatusSendObject()
        {
            loginInfo = new LoginInfo();
            custStatus = new CustStatusToServer();
        }
    }

    /// <summary>
    /// Batch form of CustStatusSendObject, with the status list starting empty.
    /// </summary>
    public class MultipleCustStatusesSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public List<CustStatusToServer> custStatuses { get; set; }

        public MultipleCustStatusesSendObject()
        {
            loginInfo = new LoginInfo();
            custStatuses = new List<CustStatusToServer>();
        }
    }

    public class TagSendObject
    {
        public LoginInfo loginInfo { get; set; }
        public TagsToServer tag { get; set; }

        public TagSendObject()
        {
            loginInfo = new LoginInfo();
            tag = new TagsToServer();
        }
    }

    /// <summary>
    /// The parameterless constructor sets every field to an empty string. The other constructor
    /// takes username, password and device ID in that order, and the Firebase token defaults to
    /// empty.
    /// </summary>
    public class LoginInfo
    {
        public string username { get; set; }
        public string password { get; set; }
        public string deviceID { get; set; }

        public string FirebaseInstanceTokenID { get; set; }

        public LoginInfo()
        {
            username = "";
            password = "";
            deviceID = "";
            FirebaseInstanceTokenID = "";
        }

        public LoginInfo(string u, string p, string d, string f = "")
        {
            username = u;
            password = p;
            deviceID = d;
            FirebaseInstanceTokenID = f;
        }
    }

    public class LoginReturnObject
    {
        public LoginResponse response { get; set; }

        public LoginReturnObject()
        {
            response = new LoginResponse();
        }
    }

    /// <summary>
    /// Login reply; the constructor gives every setting a value, so a new instance is usable even
    /// before any field is assigned.
    /// </summary>
    public class LoginResponse
    {
        public string Feedback { get; set; }
        public int GlobalScanCount { get; set; }
        public int ScannerScanCount { get; set; }
        public int PrimaryAge { get; set; }
        public int SecondaryAge { get; set; }
        public bool EnablePassback { get; set; }
        public int PassbackTime { get; set; }
        public bool EnableTagging { get; set; }
        public bool DoNotSaveData { get; set; }
        public bool AutoDelete { get; set; }
        public string AutoDeleteTiming { get; set; }
        public bool LimitCollection { get; set; }
        public LimitCollection LimitCollectionData { get; set; }
        public DateTime CurrentDateTime { get; set; }
        public string Passphrase { get; set; }
        public bool EnableLocationChecker { get; set; }
        public bool TrackQuantity { get; set; }
        public bool LeadCapture { get; set; }
        public bool DisableChallengeQuestions { get; set; }

        public bool PrimaryAgeCheck { get; set; }
        public bool SecondaryAgeCheck { get; set; }

        public string PrimaryAgeType { get; set; }
        public string SecondaryAgeType { get; set; }
        public bool OnlineCheck { get; set; }

        public LoginResponse()
        {
            Feedback = "";
            GlobalScanCount = 0;
            ScannerScanCount = 0;
            // Unless overwritten, both ages are 21, both age checks are enabled, the passback time
            // is 8 and the auto-delete timing is the string "off".
            PrimaryAge = 21;
            SecondaryAge = 21;
            EnablePassback = false;
            PassbackTime = 8;
            EnableTagging = false;
            DoNotSaveData = false;
            AutoDelete = false;
            AutoDeleteTiming = "off";
            // The property has the same name as the LimitCollection type, so "this." makes it
            // explicit that the member is being assigned.
            this.LimitCollection = false;
            LimitCollectionData = new LimitCollection();
            // CurrentDateTime starts as the device's local time at the moment the object is built.
            CurrentDateTime = DateTime.Now;
            Passphrase = "";
            EnableLocationChecker = false;
            TrackQuantity = false;
            LeadCapture = false;
            DisableChallengeQuestions = false;

            PrimaryAgeCheck = true;
            SecondaryAgeCheck = true;

            PrimaryAgeType = "";
            SecondaryAgeType = "";
            OnlineCheck = false;
        }
    }

    public class ScanSimpleResponse
    {

        public string CustomerID { get; set; }

        public ScanSimpleResponse()
        {
        }
    }

    public class ScanReturnObject
    {
        public ScanResponse response { get; set; }

        /// <summary>
        /// Unlike HandleScanReturnObject, this constructor leaves response null, so readers must
        /// check it before use.
        /// </summary>
        public ScanReturnObject()
        {
        }
    }

    /// <summary>
    /// Uses public fields with initializers rather than properties. The passback list starts empty,
    /// and both counts start at 0.
    /// </summary>
    public class ScanResponse
    {
        public string CustomerID = "";
        public string AddDate = "";
        public List<PassbackStatus> passbacks = new List<PassbackStatus>();
        public int GlobalScanCount = 0;
        public int ScannerScanCount = 0;

        public ScanResponse()
        {

        }
    }
}
