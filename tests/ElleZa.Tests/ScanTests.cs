/*
 * Tests the scan screen end to end. A barcode, magnetic stripe or MRZ string is fed to
 * ContactDetailsActivity through AppHost. The results are checked in the screen dump (status text,
 * icons, sounds, dialogs) and in the Customer, CustStatus and other rows it writes. Each test
 * first changes the Device row through Start or Open to switch on the feature under test. Most
 * reads follow a two-second wait, so they fall outside the window in which a repeat read is
 * dropped.
 */
using System;
using System.Linq;
using Android.Widget;
using Xunit;

namespace ElleZa.Tests
{
    // The scan screen: an ID read by the laser reaches ScanReceiver, is parsed, checked, shown and kept.
    [Collection("AndroidCrossPlatform")]
    public class ScanTests
    {
        /// <summary>
        /// Fixed once when the class loads, so every date in these tests is built from the same
        /// day.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        // A licence barcode with the "ANSI " header (version 1, dates CCYYMMDD), for the Launcher's scan command.
        static string Ansi(string last, DateTime dob, DateTime exp, string zip = "10001", string id = "D100")
        {
            // The DAQ number plus the DAJ state make the CustomerID, for example D100 + NY =
            // D100NY. DBC1 is expected to show as gender M. The escapes are written doubled, so
            // the scan command receives them as backslash sequences.
            return "scan \\x40\\n\\x1e\\rANSI 6360000101DL00000000DLDAQ" + id + "\\nDCS" + last + "\\nDACJOHN\\nDAG1 MAIN ST\\nDAINEW YORK\\nDAJNY\\nDAK" + zip
                + "\\nDBB" + dob.ToString("yyyyMMdd") + "\\nDBA" + exp.ToString("yyyyMMdd") + "\\nDBC1\\r";
        }

        /// <summary>
        /// 40 years and 3 days old, so today is not the birthday. The licence expires three years
        /// ahead.
        /// </summary>
        static string Adult(string last = "DOE", string zip = "10001") => Ansi(last, Today.AddYears(-40).AddDays(-3), Today.AddYears(3), zip);

        // Behind the gates, with the device's settings changed as its setup screens would (the online ID check off, so
        // that its first-run offer stays away).
        static void Start(Action<Device> settings = null)
        {
            AppHost.Start(network: false, opendb: true);
            // Settings are applied to the first Device row and written back in one update, before
            // any screen reads them.
            Device device = HomeActivity.dbConnection.Table<Device>().First();
            device.OnlineCheck = false;
            settings?.Invoke(device);
            HomeActivity.dbConnection.Update(device);
        }

        // Then the scan screen, and a wait past the 1.25 s in which a read counts as a double scan.
        static string Open(Action<Device> settings = null)
        {
            Start(settings);
            // The wait comes after the screen opens, so the first read in the test is not taken
            // for a double scan.
            return AppHost.Run("start ContactDetailsActivity", "wait 2");
        }

        static System.Collections.Generic.List<Customer> Scans() => HomeActivity.dbConnection.Table<Customer>().ToList();

        [Fact]
        public void Licence_IsShownCheckedAndKept_FirstVisitInsertsRepeatCountsUp()
        {
            Start();
            // Closing the scanner makes the barcode queued by the next Run wait until the laser
            // button is tapped.
            new Android.Device.ScanDevice().CloseScan();
            // A barcode in view before the screen opens waits for the on-screen laser button.
            AppHost.Run(Adult(), "start ContactDetailsActivity", "wait 2");
            string first = AppHost.Run("tap btnLaserScan");
            Assert.Contains("tvStatusMessage TextView \"ID Format OK\"", first);
            Assert.Contains("sound: match", first);
            Assert.Contains("tvLastName TextView \"DOE\"", first);
            Assert.Contains("tvDLNumber TextView \"D100\"", first);
            Assert.Contains("tvAddress TextView \"1 MAIN ST\"", first);
            Assert.Contains("tvIDGender TextView \"M\"", first);
            Assert.Contains("tvAge TextView \"40\"", first);
            Assert.Contains("ivAlcoholIcon ImageView img=okalcohol", first);
            Assert.Contains("tvCount TextView \"1\"", first);

            // A second read after the wait is a repeat visit. Both the visit count and the screen
            // counter reach 2.
            string repeat = AppHost.Run("wait 2", Adult());
            Assert.Contains("tvVisitCount TextView \"2\"", repeat);
            Assert.Contains("tvCount TextView \"2\"", repeat);
            CustStatus status = HomeActivity.dbConnection.Table<CustStatus>().Single();
            // One CustStatus row per customer carries the counts, while every read adds a Customer
            // row.
            Assert.Equal(("D100NY", 2, 2), (status.CustomerID, status.VisitCount, status.ScanCount));
            Assert.Equal(2, Scans().Count(c => c.CustomerID == "D100NY" && c.ReadStatus == "ID Format OK"));
        }

        [Fact]
        public void ExpiredUnderAgeAndBirthday_GiveTheirStatusIconsAndSounds()
        {
            // With alcohol age 21 and tobacco age 18, the two age checks are labelled Vape and
            // Cards.
            Open(d => (d.AlcoholAge, d.TobaccoAge, d.PrimaryAgeType, d.SecondaryAgeType) = (21, 18, "Vape", "Cards"));
            string expired = AppHost.Run(Ansi("OLD", Today.AddYears(-30).AddDays(-3), Today.AddDays(-1)));
            Assert.Contains("tvStatusMessage TextView \"ID Expired!\"", expired);
            Assert.Contains("sound: Id_expired", expired);

            // A 19-year-old is under 21, giving "Under Vape Age" and the vape info icon, but is
            // over 18, giving the OK cards icon.
            string under = AppHost.Run("wait 2", Ansi("YOUNG", Today.AddYears(-19).AddDays(-3), Today.AddYears(1)));
            Assert.Contains("tvStatusMessage TextView \"Under Vape Age\"", under);
            Assert.Contains("ivAlcoholIcon ImageView img=infovape", under);
            Assert.Contains("ivTobaccoIcon ImageView img=okcards", under);
            Assert.Contains("sound: Underage", under);

            // A birth date exactly 30 years ago falls on today, which adds the birthday greeting.
            string birthday = AppHost.Run("wait 2", Ansi("BDAY", Today.AddYears(-30), Today.AddYears(1)));
            Assert.Contains("tvStatusMessage TextView \"ID Format OK. Happy Birthday!\"", birthday);
            Assert.Contains("sound: Bday", birthday);

            // A birth date in the future is rejected as an unexpected age, and no Customer row is
            // written.
            string impossible = AppHost.Run("wait 2", Ansi("NEW", Today.AddYears(1), Today.AddYears(5)));
            Assert.Contains("tvStatusMessage TextView \"Unexpected Age! Scan again.\"", impossible);
            Assert.DoesNotContain(Scans(), c => c.LastName == "NEW");
        }

        [Fact]
        public void OlderAamvaHeaderAndMagneticStripe_FillTheSameForm()
        {
            Open();
            // The older AAMVA header carries the name as one DAA field, "ROE,ANN,B", which must be
            // split into last and first name.
            string aamva = AppHost.Run("scan \\x40\\n\\x1c\\rAAMVA6360000101DL00\\nDAQ555\\nDAAROE,ANN,B\\nDAJNJ\\nDBB19800102\\nDBA" + Today.AddYears(2).ToString("yyyyMMdd") + "\\nDBC2\\r");
            Assert.Contains("tvFirstName TextView \"ANN\"", aamva);
            Assert.Contains("tvLastName TextView \"ROE\"", aamva);
            Assert.Contains("tvDOB TextView \"01/02/1980\"", aamva);

            // The stripe's year is built as two digits plus 2 and is followed by 12. The screen
            // must show 12/31 of the year two ahead, and a birth date of 03/04/1980.
            string stripe = AppHost.Run("wait 2", "scan %FLNAPLES^POE$JIM^2 SEA RD^?;6360100777=" + (Today.Year % 100 + 2) + "1219800304=?");
            Assert.Contains("tvLastName TextView \"POE\"", stripe);
            Assert.Contains("tvCity TextView \"NAPLES\"", stripe);
            Assert.Contains("tvDOB TextView \"03/04/1980\"", stripe);
            Assert.Contains("tvExpirationDate TextView \"12/31/" + (Today.Year + 2) + "\"", stripe);
            // Both formats give IDs of number plus state: 555NJ and 0777FL.
            Assert.Equal(new[] { "0777FL", "555NJ" }, Scans().Select(c => c.CustomerID).OrderBy(c => c));
        }

        [Fact]
        public void RefusedDataGoesToOtherData_AndARepeatReadWithinTheDebounceIsDropped()
        {
            Open();
            string refused = AppHost.Run("scan hello 123");
            Assert.Contains("Unrecognized barcode format. Examine the card and try again.", refused);
            // The refused text is kept as OtherData, without the scan prefix.
            Assert.Equal("hello 123", HomeActivity.dbConnection.Table<OtherData>().Single().ASCII);

            // Two Adult reads with no wait between them: only the first becomes a Customer row.
            AppHost.Run("dialog positive", "wait 2", Adult(), Adult());
            Assert.Single(Scans());
        }

        // TD1 (3 x 30), TD3 and MRV-B as the laser sends them: the lines one after the other.
        [Theory]
        [InlineData("I<UTOD231458907<<<<<<<<<<<<<<<7408122F1204159UTO<<<<<<<<<<<6ERIKSSON<<ANNA<MARIA<<<<<<<<<<", "D23145890UTO")]
        [InlineData("P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<L898902C36UTO7408122F1204159ZE184226B<<<<<10", "L898902C3UTO")]
        [InlineData("V<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<L8988901C4XXX4009078F9612109<<<<<<<<", "L8988901CUTO")]
        public void Mrz_IsLockedWithoutThePassportFeature_BehindItFillsTheForm(string mrz, string customerId)
        {
            Open();
            // Without the Passports feature, an MRZ read is refused and nothing is kept.
            Assert.Contains("Passport scanning locked.", AppHost.Run("scan " + mrz));
            Assert.Empty(Scans());

            HomeActivity.Feature_Passports = true;
            // The specimen expiry dates have passed, so a valid MRZ read shows ID Expired. The
            // CustomerID joins the document number with UTO from the first line, even for MRV-B,
            // whose second line holds XXX.
            string read = AppHost.Run("dialog positive", "wait 2", "scan " + mrz);
            Assert.Contains("tvFirstName TextView \"ANNA MARIA\"", read);
            Assert.Contains("tvLastName TextView \"ERIKSSON\"", read);
            Assert.Contains("tvIDGender TextView \"F\"", read);
            Assert.Contains("tvStatusMessage TextView \"ID Expired!\"", read);
            Assert.Equal(customerId, Scans().Single().CustomerID);
        }

        [Fact]
        public void TappingTheAge_ShowsChallengeQuestions_ZipAnswersFromZipcodeLookup()
        {
            Open();
            // Tapping the age field opens the challenge questions, with State Slogan selected
            // first.
            string slogan = AppHost.Run(Adult(), "tap etAge");
            Assert.Contains("spinnerChallengeQuestions Spinner \"State Slogan\"", slogan);
            // For ZIP 10001, question 5 answers with the county and question 6 with the area
            // codes, separated by semicolons.
            Assert.Contains("tvChallengeAnswer TextView \"New York County\"", AppHost.Run("select spinnerChallengeQuestions 5"));
            Assert.Contains("tvChallengeAnswer TextView \"212;646;917;\"", AppHost.Run("select spinnerChallengeQuestions 6"));

            // A ZIP missing from the table leaves the answer as it was.
            string unknown = AppHost.Run("back", "wait 2", Adult("ROE", "04901"), "tap etAge", "select spinnerChallengeQuestions 5");
            // ZIP 04901 is not in the lookup table, so no error appears and the county question
            // stays selected.
            Assert.DoesNotContain("error", unknown);
            Assert.Contains("spinnerChallengeQuestions Spinner \"County\"", unknown);
        }

        [Fact]
        public void StoredTag_IsAlertedOnTheNextVisit()
        {
            Open();
            AppHost.Run(Adult());
            // Tag fields are written directly, with an expiry 30 days ahead given as ticks.
            HomeActivity.dbConnection.Execute("UPDATE CustStatus SET TagCode = ?, TagMessage = ?, TagNote = ?, TagExpiration = ?",
                "3", "911", "call the manager", DateTime.Now.AddDays(30).Ticks.ToString());
            string again = AppHost.Run("wait 2", Adult());
            Assert.Contains("sound: Tagged", again);
            Assert.Contains("Tag Message: 911", again);
            Assert.Contains("Tag Note: call the manager", again);
            // The newest Customer row's ReadStatus ends with the displayed tag message.
            Assert.Contains("*911 Tag Displayed*", Scans().Last().ReadStatus);

            // An empty expiry is a tag that never expires.
            HomeActivity.dbConnection.Execute("UPDATE CustStatus SET TagExpiration = ''");
            // The tag dialog is closed and the debounce waited out before the next read.
            AppHost.Run("dialog positive", "wait 2");
            string noExpiry = AppHost.Run(Adult());
            Assert.Contains("Tag Message: 911", noExpiry);
            // With an empty expiry the tag still shows, but no expiration line is printed.
            Assert.DoesNotContain("Tag Expiration:", noExpiry);
        }

        [Fact]
        public void BannedVipList_IsMatchedByTheDevicesMatchingRules()
        {
            // The ID-and-last-name rule is on. Both list rows have ID D100, but only DOE matches
            // the scanned last name, so only one match is shown.
            Open(d => d.TagMatchIDLast = true);
            HomeActivity.dbConnection.Insert(new BannedVIP("DOE", "JOHN", "D100", "", "0"));
            HomeActivity.dbConnection.Insert(new BannedVIP("ROE", "X", "D100", "", "1"));
            string scan = AppHost.Run(Adult());
            Assert.Contains("-- dialog: Confirmed Import List Match(es): 1 --", scan);
            Assert.Contains("item 0: JOHN DOE D100  0 Banned", scan);
            Assert.Contains("sound: TagList", scan);
        }

        [Fact]
        public void AntiPassback_IsLockedByTheLicence_BehindItWarnsWithinItsHours()
        {
            Open(d => (d.AntipassbackEnable, d.AntipassbackTime) = ("true", 4));
            // The first read, followed by a wait, sets up the passback window of 4 hours.
            AppHost.Run(Adult(), "wait 2");
            // Without the Passback feature, a second read in the window gives no warning.
            Assert.DoesNotContain("ID scanned", AppHost.Run(Adult()));

            HomeActivity.Feature_Passback = true;
            string passback = AppHost.Run("wait 2", Adult());
            Assert.Contains("sound: ReScan", passback);
            // The third read is the one that warns, reporting two earlier scans in the window. It
            // raises ScanCount to 3, but VisitCount stays at 2.
            Assert.Contains("ID scanned 2 time(s) in the last 4 hour(s).", passback);
            CustStatus status = HomeActivity.dbConnection.Table<CustStatus>().Single();
            Assert.Equal((2, 3), (status.VisitCount, status.ScanCount));
        }

        [Fact]
        public void QuantityTracking_AsksAndAddsUpWithinItsTimeFrame()
        {
            Open(d => (d.TrackQuantity, d.QuantityTimeFrame) = (true, 24));
            // The first visit shows no quantity given in the last 24 hours.
            Assert.Contains("user_info TextView \"Quantity last 24 hour(s):0\"", AppHost.Run(Adult()));
            AppHost.Run("type quantity_given 2.5", "dialog positive", "wait 2");
            // 2.5 entered on the first visit is summed into the second visit's total.
            Assert.Contains("user_info TextView \"Quantity last 24 hour(s):2.5\"", AppHost.Run(Adult()));
            // Submit with the field left empty records nothing.
            Assert.DoesNotContain("the app threw", AppHost.Run("dialog positive"));
            // Only the 2.5 entry is stored, so the empty submit added no row.
            Assert.Single(HomeActivity.dbConnection.Table<QuantityTracker>().ToList());
            // AddDate begins with today's date in yyyy-MM-dd form followed by a space.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), HomeActivity.dbConnection.Table<QuantityTracker>().First().AddDate);
        }

        [Fact]
        public void LimitCollection_BlanksFieldsAndHashesTheId()
        {
            // Start is used without Open, so the LimitCollection row below exists before the scan
            // screen opens.
            Start(d => d.LimitCollection = "True");
            // State and Address1 marked false are the fields to blank.
            HomeActivity.dbConnection.Insert(new LimitCollection { State = false, Address1 = false });
            string scan = AppHost.Run("start ContactDetailsActivity", "wait 2", Adult());
            // A view line with no quoted text means the field was shown empty.
            Assert.Contains("\ntvIDState TextView\n", scan);
            Assert.Contains("\ntvAddress TextView\n", scan);
            Customer kept = Scans().Single();
            Assert.Equal(("", "", "D100"), (kept.State, kept.Address1, kept.DLNumber));
            // The kept CustomerID is a run of 64 or more digits in place of D100NY. The DL number
            // itself is still kept.
            Assert.Matches("^[0-9]{64,}$", kept.CustomerID);
        }

        [Fact]
        public void ValidAddressCheck_SaysWhetherTheIdAddressIsListed()
        {
            Open(d => d.EnableLocationChecker = true);
            // Only ZIP 10001 with NEW YORK, NY, MAIN is listed, so the same licence at 10002 is
            // reported as not listed.
            HomeActivity.dbConnection.Insert(new ValidLocation { Zipcode = "10001", City = "NEW YORK", State = "NY", Address = "MAIN" });
            Assert.Contains("-- dialog: Address listed --", AppHost.Run(Adult()));
            Assert.Contains("-- dialog: Address Not listed --", AppHost.Run("dialog positive", "wait 2", Adult("ROE", "10002")));
        }

        [Fact]
        public void GrandfatherClause_PassesOnlyThoseBornBeforeTheCutoff()
        {
            // Tobacco checking is off. The primary-age grandfather rule is on, with a cutoff one
            // year ago and age 18.
            Open(d => (d.TobaccoAgeCheck, d.PrimaryAgeGrandfatherEnabled, d.PrimaryAgeGrandfatherDate, d.PrimaryAgeGrandfatherAge) = ("false", true, Today.AddYears(-1), 18));

            // OLDER turned 18 about two years ago, before the cutoff, and passes with the
            // grandfather icon.
            string before = AppHost.Run(Ansi("OLDER", Today.AddYears(-20).AddDays(-5), Today.AddYears(1)));
            Assert.Contains("ivAlcoholIcon ImageView img=infograndfather", before);
            Assert.Contains("tvStatusMessage TextView \"ID Format OK\"", before);
            // YOUNGER turned 18 about two months ago, after the cutoff, and is held to the alcohol
            // age.
            string after = AppHost.Run("wait 2", Ansi("YOUNGER", Today.AddYears(-18).AddMonths(-2).AddDays(-2), Today.AddYears(1)));
            Assert.Contains("ivAlcoholIcon ImageView img=infoalcohol", after);
            Assert.Contains("tvStatusMessage TextView \"Under Alcohol Age\"", after);
        }

        [Fact]
        public void GpsStamp_StartsTheLocationManager_NoFixLeavesTheStampEmpty()
        {
            Assert.Contains("Toast: Initializing Location", Open(d => d.GetLocation = "true"));
            AppHost.Run(Adult());
            // With no location fix the scan is still kept, with ScanLocation empty.
            Assert.Equal("", Scans().Single().ScanLocation);
        }

        [Fact]
        public void ContinuousScan_TakesEveryRead_TimesOutToClickToScan_AndAutoClearClears()
        {
            // Continuous mode is on and not limited to a flipped device, with a 1 timeout and
            // auto-clear.
            Open(d => (d.ContinuousScanMode, d.OnlyContinuousScanWhenFlipped, d.ReScanDelay, d.ContinuousTimeOut, d.AutoClearScreen) = (true, false, 300, 1, 1));
            var banner = AppHost.Current<ContactDetailsActivity>().FindViewById<LinearLayout>(Resource.Id.clickToScanLayout);
            // A layout weight of 12.5 shows the click-to-scan banner; 0 hides it.
            Assert.Equal(12.5f, ((LinearLayout.LayoutParams)banner.LayoutParameters).Weight);

            // After the banner is tapped, two reads with no wait between them are both kept,
            // because they are different customers.
            AppHost.Run("tap clickToScanLayout", Adult(), Adult("ROE"));
            Assert.Equal(0f, ((LinearLayout.LayoutParams)banner.LayoutParameters).Weight);
            Assert.Equal(2, Scans().Count);

            // After the timeout passes, the screen returns to Ready To Scan and the banner comes
            // back.
            Assert.Contains("tvStatusMessage TextView \"Ready To Scan\"", AppHost.Run("wait 3"));
            Assert.Equal(12.5f, ((LinearLayout.LayoutParams)banner.LayoutParameters).Weight);
        }

        [Fact]
        public void ScanCounter_PlusAndMinus_NeverBelowZero()
        {
            Open();
            Assert.Contains("tvCount TextView \"1\"", AppHost.Run("tap btnAddCount"));
            // Two taps on minus from 1 stop at 0, and that 0 is saved as the device's CardCount.
            Assert.Contains("tvCount TextView \"0\"", AppHost.Run("tap btnSubtractCount", "tap btnSubtractCount"));
            Assert.Equal(0, HomeActivity.dbConnection.Table<Device>().First().CardCount);
        }
    }
}
