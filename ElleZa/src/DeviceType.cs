/*
 * Declares plain records kept with SQLite.Net: device settings, questionnaire questions and
 * answers, export options, quantity entries, photos, signatures, zipcode rows, raw scan text and
 * sound choices. The attributes decide storage: PrimaryKey marks the key column, AutoIncrement
 * lets the database number new rows, and Indexed adds an index on a column. Questionnaire and
 * QuestionnaireFromServer, QuestionnaireResponse and QuestionnaireResponseToServer, and
 * QuantityTracker and QuantityTrackerToServer share most fields, and constructors copy values
 * between them. Those copies skip some fields. No class holds logic beyond constructors that set
 * defaults or copy another object.
 */
using System;
using System.Linq;
using SQLite.Net.Attributes;

namespace ElleZa
{
    /// <summary>
    /// Holds one device's settings. Many on/off options are the strings "true" or "false" while
    /// others are bool, so code reading a string option must compare the text rather than test a
    /// bool.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// SerialNo is the key, so the table keeps at most one row per serial number.
        /// </summary>
        [PrimaryKey]
        public string SerialNo { get; set; }
        
        public string Model { get; set; }
        /// <summary>
        /// BtAddress and IPAddress are not set by the constructor and start null, as does
        /// SignaturePrompt, unlike most strings here.
        /// </summary>
        public string BtAddress { get; set; }
        public string IPAddress { get; set; }
        public string ScannerNo { get; set; }
        public int AntipassbackTime { get; set; }
        public string AntipassbackEnable { get; set; }
        public string TagEnable { get; set; }
        public string AlcoholAgeCheck { get; set; }
        public int AlcoholAge { get; set; }
        public string TobaccoAgeCheck { get; set; }
        public int TobaccoAge { get; set; }
        public int CardCount { get; set; }
        public int CardTotal { get; set; }
        public int MaxRecLimit { get; set; }
        public int AutoDeletePeriod { get; set; }
        public string DBMode { get; set; }
        public string NetMode { get; set; }
        public string TagEditEnable { get; set; }
        public string AgreementEnabled { get; set; }
        public string DoNotSaveData { get; set; }
        public string AutoDelete { get; set; }
        public string AutoDeleteTiming { get; set; }
        public string SoundType { get; set; }
        public int Volume { get; set; }
        public string NetLog { get; set; }
        public string NetKey { get; set; }
        public string NetConnect { get; set; }
        public string NetAddress { get; set; }
        public string GetLocation { get; set; }
        public string AutoCheckBannedVIP { get; set; }
        public string NetType { get; set; }
        public string LimitCollection { get; set; }
        public bool PincodeProtectData { get; set; }
        public bool PassportOverFreePic { get; set; }
        public bool LeadCapture { get; set; }
        public bool OnlineCheck { get; set; }
        public string PrimaryAgeType { get; set; }
        public string SecondaryAgeType { get; set; }        
        public bool TrackQuantity { get; set; }
        public int QuantityTimeFrame { get; set; }
        public bool EnableLocationChecker { get; set; }
        public bool AutoExportScans { get; set; }
        public bool AutoExportCustomers { get; set; }
        public int AutoExportScansTime { get; set; }
        public int AutoExportCustomersTime { get; set; }
        /// <summary>
        /// Both last-completed times start at the moment the object is built, in local time, not at
        /// DateTime.MinValue, so a fresh Device already carries a recent completion time.
        /// </summary>
        public DateTime AutoExportScansLastCompleted { get; set; }
        public DateTime AutoExportCustomersLastCompleted { get; set; }
        public bool AutoDeleteCustomers { get; set; }
        public bool AutoDeleteTaggedCustomers { get; set; }
        public bool PrimaryAgeGrandfatherEnabled { get; set; }
        public DateTime PrimaryAgeGrandfatherDate { get; set; }
        public int PrimaryAgeGrandfatherAge { get; set; }
        public bool SecondaryAgeGrandfatherEnabled { get; set; }
        public DateTime SecondaryAgeGrandfatherDate { get; set; }
        public int SecondaryAgeGrandfatherAge { get; set; }
        public bool SignatureEnabled { get; set; }
        public string SignaturePrompt { get; set; }
        public bool DisableChallengeQuestions { get; set; }
        public int MRZVersion { get; set; }
        public bool SaveMRZFace { get; set; }
        public bool SaveMRZEntirePic { get; set; }
        public bool PincodeProtectTagging { get; set; }
        public bool KioskMode { get; set; }
        public int AutoDeleteDays { get; set; }
        public bool ScreenOrientation { get; set; }
        public bool EnableScreenOrientation { get; set; }
        public bool ContinuousScanMode { get; set; }
        public int ReScanDelay { get; set; }
        public int ContinuousTimeOut { get; set; }
        public bool DontShowOCRGuide { get; set; }
        public bool DontPlayHappyBirthday { get; set; }
        public bool IDSentryEnabled { get; set; }
        public bool OnlyContinuousScanWhenFlipped { get; set; }
        public bool ShowIDSentryIntro { get; set; }
        public int AutoClearScreen { get; set; }

        /// <summary>
        /// The five tag-match flags are not set in the constructor, so each starts false.
        /// </summary>
        public bool TagMatchFirstLast { get; set; }
        public bool TagMatchIDLast { get; set; }
        public bool TagMatchFirstLastDOB { get; set; }
        public bool TagMatchID { get; set; }
        public bool TagMatchLastDOB { get; set; }

        /// <summary>
        /// Sets the defaults for a device with no saved settings. Fields it skips keep the C#
        /// defaults: null for strings and false for bools.
        /// </summary>
        public Device()
        {
            // SerialNo, Model, DBMode and NetMode default to a single space rather than empty
            // text, so string.IsNullOrEmpty reports them as filled. Every default Device also
            // shares the same key value until SerialNo is replaced.
            SerialNo = " ";
            Model = " ";
            ScannerNo = "0";
            AntipassbackTime = 8;
            TagEnable = "true";
            AntipassbackEnable = "true";
            AlcoholAgeCheck = "true";
            AlcoholAge = 21;
            TobaccoAgeCheck = "true";
            TobaccoAge = 21;
            CardCount = 0;
            CardTotal = 0;
            MaxRecLimit = 65000;
            AutoDeletePeriod = 0;
            DBMode = " ";
            NetMode = " ";
            TagEditEnable = "false";
            AgreementEnabled = "true";
            DoNotSaveData = "false";
            AutoDelete = "false";
            AutoDeleteTiming = "30 Days";
            SoundType = "System";
            Volume = 100;
            GetLocation = "false";
            // NetLog, NetKey and NetAddress start as empty strings rather than null, so they can
            // be read without a null check.
            NetLog = "";
            NetKey = "";
            NetConnect = "false";
            NetAddress = "";
            AutoCheckBannedVIP = "false";
            NetType = "true";
            LimitCollection = "false";
            PincodeProtectData = false;
            PassportOverFreePic = false;
            LeadCapture = false;
            OnlineCheck = true;
            // The age types are plain text names, "Alcohol" and "Tobacco" by default. The matching
            // checks above are both on, and both ages are 21.
            PrimaryAgeType = "Alcohol";
            SecondaryAgeType = "Tobacco";
            TrackQuantity = false;
            QuantityTimeFrame = 1;
            EnableLocationChecker = false;
            AutoExportScans = false;
            AutoExportCustomers = false;
            AutoExportScansTime = 30;
            AutoExportCustomersTime = 30;
            AutoExportScansLastCompleted = DateTime.Now;
            AutoExportCustomersLastCompleted = DateTime.Now;
            AutoDeleteCustomers = false;
            AutoDeleteTaggedCustomers = false;
            PrimaryAgeGrandfatherEnabled = false;
            // The grandfather dates also take the construction time. Both grandfather ages start
            // at 18, apart from AlcoholAge and TobaccoAge at 21, and both grandfather Enabled
            // flags start false.
            PrimaryAgeGrandfatherDate = DateTime.Now;
            PrimaryAgeGrandfatherAge = 18;
            SecondaryAgeGrandfatherEnabled = false;
            SecondaryAgeGrandfatherDate = DateTime.Now;
            SecondaryAgeGrandfatherAge = 18;
            SignatureEnabled = false;
            DisableChallengeQuestions = false;
            MRZVersion = 1;
            SaveMRZFace = false;
            SaveMRZEntirePic = false;
            PincodeProtectTagging = false;
            KioskMode = false;
            AutoDeleteDays = 30;
            ScreenOrientation = false;
            EnableScreenOrientation = false;
            ContinuousScanMode = false;
            ReScanDelay = 2000;
            ContinuousTimeOut = 30;
            DontShowOCRGuide = false;
            DontPlayHappyBirthday = false;
            IDSentryEnabled = false;
            OnlyContinuousScanWhenFlipped = true;
            ShowIDSentryIntro = true;
            AutoClearScreen = 0;
        }
    }

    public class Questionnaire
    {
        /// <summary>
        /// ID is numbered by the database when the row is inserted; before that it is 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Prompt { get; set; }
        public string QuestionType { get; set; }
        public string QuestionChoices { get; set; }
        public bool Active { get; set; }
        public bool Required { get; set; }
        public string InputType { get; set; }
        public int OrderNumber { get; set; }

        /// <summary>
        /// The only constructor that sets InputType to "A" without being given one.
        /// </summary>
        public Questionnaire()
        {
            Prompt = "";
            QuestionType = "";
            QuestionChoices = "";
            Active = false;
            Required = false;
            InputType = "A";
            OrderNumber = 1;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor. Required therefore stays false and
        /// InputType stays null here, not "A".
        /// </summary>
        public Questionnaire(string prom, string qType, string qChoices, bool act)
        {
            Prompt = prom;
            QuestionType = qType;
            QuestionChoices = qChoices;
            Active = act;
            OrderNumber = 1;
        }

        /// <summary>
        /// InputType stays null in this form as well. Only the parameterless form and the forms
        /// taking an input type set it.
        /// </summary>
        public Questionnaire(string prom, string qType, string qChoices, bool act, bool req)
        {
            Prompt = prom;
            QuestionType = qType;
            QuestionChoices = qChoices;
            Active = act;
            Required = req;
            OrderNumber = 1;
        }

        public Questionnaire(string prom, string qType, string qChoices, bool act, bool req, string inputT)
        {
            Prompt = prom;
            QuestionType = qType;
            QuestionChoices = qChoices;
            Active = act;
            Required = req;
            InputType = inputT;
            OrderNumber = 1;
        }

        /// <summary>
        /// The only form that takes an OrderNumber. Every other form except the copy from
        /// QuestionnaireFromServer fixes it at 1.
        /// </summary>
        public Questionnaire(string prom, string qType, string qChoices, bool act, bool req, string inputT, int orderN)
        {
            Prompt = prom;
            QuestionType = qType;
            QuestionChoices = qChoices;
            Active = act;
            Required = req;
            InputType = inputT;
            OrderNumber = orderN;
        }

        /// <summary>
        /// Copies ID, type, choices, active flag and prompt only. The result has Required false,
        /// InputType null and OrderNumber 0 whatever the source held, because those fields are not
        /// assigned here.
        /// </summary>
        public Questionnaire(QuestionnaireFromServer qfs)
        {
            ID = qfs.ID;
            QuestionType = qfs.QuestionType;
            QuestionChoices = qfs.QuestionChoices;
            Active = qfs.Active;
            Prompt = qfs.Prompt;
        }
    }

    public class QuestionnaireFromServer
    {
        /// <summary>
        /// ID is a key without AutoIncrement, so it must be set before insert, and two rows with
        /// the same ID break the key.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }
        public string Prompt { get; set; }
        public string QuestionType { get; set; }
        public string QuestionChoices { get; set; }
        public bool Active { get; set; }
        public bool Required { get; set; }
        public string InputType { get; set; }

        /// <summary>
        /// Leaves Required false and InputType null.
        /// </summary>
        public QuestionnaireFromServer()
        {
            Prompt = "";
            QuestionType = "";
            QuestionChoices = "";
            Active = false;
        }

        public QuestionnaireFromServer(string prom, string qType, string qChoices, bool act)
        {
            Prompt = prom;
            QuestionType = qType;
            QuestionChoices = qChoices;
            Active = act;
        }

        public QuestionnaireFromServer(string prom, string qType, string qChoices, bool act, bool req)
        {
            Prompt = prom;
            QuestionType = qType;
            QuestionChoices = qChoices;
            Active = act;
            Required = req;
        }

        /// <summary>
        /// Copies the same five fields as the reverse constructor. Required and InputType come out
        /// false and null, and OrderNumber has no field here to receive it.
        /// </summary>
        public QuestionnaireFromServer(Questionnaire qfs)
        {
            ID = qfs.ID;
            QuestionType = qfs.QuestionType;
            QuestionChoices = qfs.QuestionChoices;
            Active = qfs.Active;
            Prompt = qfs.Prompt;
        }
    }

    /// <summary>
    /// Each row holds one question's prompt and answer together with a copy of the scanned person's
    /// details. Because the prompt is stored as text, the row keeps the wording it was saved with
    /// even if the Questionnaire is edited later.
    /// </summary>
    public class QuestionnaireResponse
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }//Just A key ID
        /// <summary>
        /// Free text stored with each answer row and copied unchanged into
        /// QuestionnaireResponseToServer.
        /// </summary>
        public string WholeResponseID { get; set; }
        //Data from last Scan
        public string CustomerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IDNumber { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string DOB { get; set; }
        public string Expiration { get; set; }
        public string Sex { get; set; }
        public string DeviceID { get; set; }//device serial number

        //Questionnaire info
        public int QuestionnaireID { get; set; }
        public string QuestionnairePrompt { get; set; }
        public string QuestionnaireAnswer { get; set; }
        public DateTime TimeSubmitted { get; set; }
    }

    public class QuestionnaireResponseToServer
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }//Just A key ID
        public string WholeResponseID { get; set; }
        //Data from last Scan
        public string CustomerID { get; set; }
        public string IDNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string DOB { get; set; }
        public string Expiration { get; set; }
        public string Sex { get; set; }
        public string DeviceID { get; set; }//device serial number

        //Questionnaire info
        public int QuestionnaireID { get; set; }
        public string QuestionnairePrompt { get; set; }
        public string QuestionnaireAnswer { get; set; }
        public DateTime TimeSubmitted { get; set; }

        /// <summary>
        /// Leaves every field at its C# default: null strings, 0 IDs and DateTime.MinValue for
        /// TimeSubmitted.
        /// </summary>
        public QuestionnaireResponseToServer()
        {

        }
        /// <summary>
        /// Copies every field except ID. ID stays 0, so the copy does not carry the local row
        /// number, and its own table numbers it on insert.
        /// </summary>
        public QuestionnaireResponseToServer(QuestionnaireResponse qr)
        {
            WholeResponseID = qr.WholeResponseID;
            CustomerID = qr.CustomerID;
            IDNumber = qr.IDNumber;
            FirstName = qr.FirstName;
            LastName = qr.LastName;
            Address = qr.Address;
            City = qr.City;
            State = qr.State;
            Zipcode = qr.Zipcode;
            DOB = qr.DOB;
            Expiration = qr.Expiration;
            Sex = qr.Sex;
            DeviceID = qr.DeviceID;
            QuestionnaireID = qr.QuestionnaireID;
            QuestionnairePrompt = qr.QuestionnairePrompt;
            QuestionnaireAnswer = qr.QuestionnaireAnswer;
            TimeSubmitted = qr.TimeSubmitted;
        }
    }

    /// <summary>
    /// Export switches for questionnaire data. The empty constructor leaves every bool false, and
    /// ID is 0 until insert.
    /// </summary>
    public class QuestionnaireOptions
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public bool ExportFirstName { get; set; }
        public bool ExportLastName { get; set; }
        public bool ExportIDNumber { get; set; }
        public bool ExportAddress { get; set; }
        public bool ExportCity { get; set; }
        public bool ExportState { get; set; }
        public bool ExportZipcode { get; set; }
        public bool ExportDOB { get; set; }
        public bool ExportExpiration { get; set; }
        public bool ExportSex { get; set; }
        public bool IncludeHeaders { get; set; }
        public bool IncludeQuestionsInRow { get; set; }
        public QuestionnaireOptions()
        {

        }
    }

    public class QuantityTracker
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        /// <summary>
        /// AddTime and CustomerID are indexed for lookups by time and by customer. AddDate is a
        /// separate text form of the time that is not indexed.
        /// </summary>
        [Indexed]
        public DateTime AddTime { get; set; }
        public string AddDate { get; set; }
        [Indexed]
        public string CustomerID { get; set; }
        /// <summary>
        /// Quantity is a float, so fractional amounts such as 1.5 are kept, subject to float
        /// rounding.
        /// </summary>
        public float Quantity { get; set; }
        public string Note { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public QuantityTracker()
        {

        }
        /// <summary>
        /// Copies every field of the server form. ID stays 0, so the database numbers the row on
        /// insert. AddDate stays null because the server form has no such field.
        /// </summary>
        public QuantityTracker(QuantityTrackerToServer qt)
        {
            AddTime = qt.AddTime;
            CustomerID = qt.CustomerID;
            Quantity = qt.Quantity;
            Note = qt.Note;
            FirstName = qt.FirstName;
            LastName = qt.LastName;
        }
    }
    /// <summary>
    /// Has no storage attributes. ID here is a plain value that holds the local row number copied
    /// from QuantityTracker.
    /// </summary>
    public class QuantityTrackerToServer
    {
        public int ID { get; set; }
        public DateTime AddTime { get; set; }
        public string CustomerID { get; set; }
        public float Quantity { get; set; }
        public string Note { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public QuantityTrackerToServer()
        {

        }
        /// <summary>
        /// Copies the local ID along with the rest, but not AddDate, which this class lacks.
        /// </summary>
        public QuantityTrackerToServer(QuantityTracker qt)
        {
            ID = qt.ID;
            AddTime = qt.AddTime;
            CustomerID = qt.CustomerID;
            Quantity = qt.Quantity;
            Note = qt.Note;
            FirstName = qt.FirstName;
            LastName = qt.LastName;
        }
    }

    /// <summary>
    /// Holds one scan kept both as ASCII text and as Hex text, with its time.
    /// </summary>
    public class OtherData
    {
        public DateTime ScanTime { get; set; }
        public string ASCII { get; set; }
        public string Hex { get; set; }

        /// <summary>
        /// Stamps the current local time and starts both texts empty.
        /// </summary>
        public OtherData()
        {
            ScanTime = DateTime.Now;
            ASCII = "";
            Hex = "";
        }

        public OtherData(DateTime dt, string a, string h)
        {
            ScanTime = dt;
            ASCII = a;
            Hex = h;
        }
    }

    /// <summary>
    /// Has no primary key, and CustomerID is only indexed, not unique, so one customer can have
    /// several rows.
    /// </summary>
    public class SignatureData
    {
        [Indexed]
        public string CustomerID { get; set; }
        public string FileName { get; set; }
        public DateTime TimeSubmitted { get; set; }

        /// <summary>
        /// TimeSubmitted defaults to the local time of construction, and both strings start empty.
        /// </summary>
        public SignatureData()
        {
            CustomerID = "";
            FileName = "";
            TimeSubmitted = DateTime.Now;
        }

    }

    public class Photo
    {
        /// <summary>
        /// Neither constructor sets PhotoId, so it is 0 until the database numbers the row on
        /// insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int PhotoId { get; set; }
        public int ScanId { get; set; }
        public string CustomerID { get; set; }
        public string PhotoDate { get; set; }
        public string PhotoFilename { get; set; }
        public string PhotoType { get; set; }
        public string Encode { get; set; }

        public Photo()
        {
            ScanId = 0;
            CustomerID = "";
            // PhotoDate is text, written from the current time with
            // ContactDetailsActivity.dateTimeFormat, so it must be parsed with that same format to
            // become a date again.
            PhotoDate = DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat);
            PhotoFilename = "";
            PhotoType = "";
            Encode = "";
        }
        /// <summary>
        /// Takes the date as ready-made text, so it is not checked against the format the
        /// parameterless form uses.
        /// </summary>
        public Photo(int sc, string cust, string date, string file, string pType, string enc)
        {
            ScanId = sc;
            CustomerID = cust;
            PhotoDate = date;
            PhotoFilename = file;
            PhotoType = pType;
            Encode = enc;
        }

    }


    public class ZipcodeLookup
    {
        /// <summary>
        /// Zipcode is text and the key, so a code starting with 0 keeps its leading zero, and each
        /// code appears at most once.
        /// </summary>
        [PrimaryKey]
        public string Zipcode { get; set; }
        public string ZipcodeType { get; set; }
        public string Cities { get; set; }
        public string County { get; set; }
        public string State { get; set; }
        public string Areacodes { get; set; }
        public int Population { get; set; }

        public ZipcodeLookup()
        {
            Zipcode = "00000";
            ZipcodeType = "";
            Cities = "";
            County = "";
            State = "";
            Areacodes = "";
            Population = 0;
        }

        public ZipcodeLookup(string z, string t, string c, string cty, string s, string a, int p)
        {
            Zipcode = z;
            ZipcodeType = t;
            Cities = c;
            County = cty;
            State = s;
            Areacodes = a;
            Population = p;
        }

    }

    /// <summary>
    /// Each sound setting is a pair: an ...Enable string and a value string. With no constructor,
    /// every one starts null.
    /// </summary>
    public class Sound
    {
        public string BirthdayEnable { get; set; }
        public string Birthday { get; set; }
        public string ScanOKEnable { get; set; }
        public string ScanOK { get; set; }
        public string ScanAgainEnable { get; set; }
        public string ScanAgain { get; set; }
        public string IDExpiredEnable { get; set; }
        public string IDEspired { get; set; }
        public string TaggedEnable { get; set; }
        public string Tagged { get; set; }
        public string UnderAgeEnable { get; set; }
        public string UnderAge { get; set; }
        public string IDRescannedEnable { get; set; }
        public string IDRescanned { get; set; }
        public string BadFormatEnable { get; set; }
        public string BadFormat { get; set; }
    }
}
