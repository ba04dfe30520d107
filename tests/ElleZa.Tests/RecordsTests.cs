/*
 * Drives the app through AppHost scripts to test customer records. AppHost.Run takes commands such
 * as start, tap, type, select, item, back, wait and dialog, plus scan or camera inputs, and
 * returns a text dump of the screen. Tests assert on that dump and on rows read straight from
 * HomeActivity.dbConnection. Records come either from a scanned licence (ScanJane) or from rows
 * written directly (Insert). The records are then followed through history, search, tag and email
 * editors, signatures and photos. Photo tests feed a generated 1600 x 2400 JPEG to the camera and
 * measure stored files with BitmapFactory.
 */
using System;
using System.IO;
using System.Linq;
using Android.Graphics;
using Xunit;

namespace ElleZa.Tests
{
    // Customer records: history, search, customer pages, tags, e-mail and phone, signatures and photos.
    [Collection("AndroidCrossPlatform")]
    public class RecordsTests
    {
        // Jane Smith's licence (Maine, ID 1234567), read by the scanner: her CustomerID is 1234567ME.
        const string Jane = @"scan \x40\n\x1e\rANSI 636041040002DL00410227ZM02680007DLDAQ1234567\nDCSSMITH\nDACJANE\nDADL\nDBB04111949\nDBA04112040\nDAG8 EXAMPLE STREET\nDAIANYTOWN\nDAJME\nDAK04901\r";

        // Behind the gates, Jane scanned on the scan screen (after the 1.25 s in which a read counts as a double scan).
        static void ScanJane()
        {
            // The start call opens the database without network. The scan screen needs the licence
            // agreement accepted before it takes a read.
            AppHost.Start(network: false, opendb: true);
            AppHost.Run("start ContactDetailsActivity", "tap btnIDSentryEULAAccept", "wait 2", Jane);
            // A read within 1.25 s of the screen's own is a double scan: on a busy machine the screen's can come late.
            if (HomeActivity.dbConnection.Table<CustStatus>().Count() == 0) AppHost.Run("wait 2", Jane);
            // Back leaves the scan screen, so each test starts its own script from the screen
            // underneath.
            AppHost.Run("back");
        }

        /// <summary>
        /// The lookup is repeated on every call, so each call sees the row as it is after the last
        /// edit. Single also fails the test if the scan left no row or more than one.
        /// </summary>
        static CustStatus JaneStatus() => HomeActivity.dbConnection.Table<CustStatus>().Single(c => c.CustomerID == "1234567ME");

        // A customer kept as a scan keeps it: one CustStatus row and one Customer row a scan.
        static void Insert(string id, string last, string first, DateTime at)
        {
            // DLNumber is set to the id so that an ID-number search can find rows made here.
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = id, LastName = last, FirstName = first, DLNumber = id });
            // AddDate is written in the app's own date format, which the history paging test
            // relies on to order rows by time.
            HomeActivity.dbConnection.Insert(new Customer { CustomerID = id, LastName = last, FirstName = first, AddDate = at.ToString(ContactDetailsActivity.dateTimeFormat) });
        }

        // The picture the camera takes: 1600 x 2400, more than the app keeps.
        static string Camera()
        {
            // The file sits in a fixed temporary folder, so each call overwrites the same
            // camera.jpg.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "elleza-test", "camera.jpg");
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            // A blank ARGB bitmap is enough: the tests only look at the stored size, not the
            // content.
            using (var bitmap = Bitmap.CreateBitmap(1600, 2400, Bitmap.Config.Argb8888))
            using (var file = File.Create(path))
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, file);
            // The returned text is an AppHost command, and tests put it first in a Run call so the
            // camera hands back this file.
            return "camera " + path;
        }

        static (int, int) Size(string path)
        {
            // InJustDecodeBounds reads only the dimensions, without loading the pixels.
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(path, options);
            return (options.OutWidth, options.OutHeight);
        }

        /// <summary>
        /// PhotoFilename is relative to the app's picture folder. A signature's FileName is passed
        /// to Size as it is.
        /// </summary>
        static string PhotoPath(Photo photo) => System.IO.Path.Combine(App._dir.AbsolutePath, photo.PhotoFilename);

        [Fact]
        public void History_AScanOpensItsDetailPage_WithTagEmailAndPhotoButtons_AndStats()
        {
            ScanJane();
            string history = AppHost.Run("start HistoryActivity");
            // One scan gives one record, shown as range 1-1 of a total of 1. The name appears as
            // LAST, FIRST.
            Assert.Contains("tvNumberOfRecords TextView \"1-1 of 1\"", history);
            Assert.Contains("tvHistoryName TextView \"SMITH, JANE\"", history);

            // Item 0 is the newest record. Each tap below opens an editor, and back returns to the
            // scan page before the next tap.
            string page = AppHost.Run("item lvHistoryItems 0");
            Assert.Contains("== CustomerScanPageActivity ==", page);
            Assert.Contains("customerinfo_tv_customerId TextView \"1234567ME\"", page);
            Assert.Contains("customerinfo_tv_customerAddress1 TextView \"8 EXAMPLE STREET\"", page);
            Assert.Contains("customerscanpage_btn_editTag Button", page);
            Assert.Contains("== TagEditorActivity ==", AppHost.Run("tap customerscanpage_btn_editTag"));
            Assert.Contains("== EmailPhoneEditorActivity ==", AppHost.Run("back", "tap customerscanpage_btn_editEmailPhone"));
            Assert.Contains("LastName TextView \"SMITH\"", AppHost.Run("back", "tap customerscanpage_btn_Photo"));
            // Two backs return to the main screen, where the stats button counts today's single
            // scan.
            Assert.Contains("Scans today: 1", AppHost.Run("back", "back", "tap btnStats"));
        }

        [Fact]
        public void History_PagesOf50_NewestFirst()
        {
            AppHost.Start(network: false, opendb: true);
            // Row i is dated i - 60 minutes from now, so LAST0 is the oldest (60 minutes ago) and
            // LAST50 the newest (10 minutes ago).
            for (int i = 0; i < 51; i++) Insert("ID" + i, "LAST" + i, "FIRST", DateTime.Now.AddMinutes(i - 60));

            string first = AppHost.Run("start HistoryActivity");
            // With 51 rows and 50 a page, the first page shows 1-50 and keeps LAST0 back for page
            // two.
            Assert.Contains("tvNumberOfRecords TextView \"1-50 of 51\"", first);
            Assert.Contains("lvHistoryItems ListView 50 rows", first);
            // Row [0] is LAST50, which shows the newest record comes first.
            Assert.Matches("\\[0\\]\\s+tvHistoryDate TextView \"[^\"]+\"\\s+tvHistoryName TextView \"LAST50, FIRST\"", first);
            Assert.Contains("btnPrevious Button \"Previous\" disabled", first);

            string second = AppHost.Run("tap btnNext");
            // The second page holds the one remaining row, 51-51, and Next is disabled because
            // there is no further page.
            Assert.Contains("tvNumberOfRecords TextView \"51-51 of 51\"", second);
            Assert.Contains("tvHistoryName TextView \"LAST0, FIRST\"", second);
            Assert.Contains("btnNext Button \"Next\" disabled", second);
            Assert.Contains("tvNumberOfRecords TextView \"1-50 of 51\"", AppHost.Run("tap btnPrevious"));
        }

        [Fact]
        public void Search_ByLastName_OpensTheCustomerPage()
        {
            ScanJane();
            // The lowercase partial "smi" is enough to find SMITH.
            string found = AppHost.Run("start SearchActivity", "type etSearchLastName smi", "tap btnSearch");
            Assert.Contains("tvSearchTagFeedback TextView \"1 of 1 results\"", found);
            // A match fills the search form with the record's fields: the ID number without its
            // state suffix, and the state ME.
            Assert.Contains("etSearchIDNumber EditText \"1234567\"", found);
            Assert.Contains("etSearchStateBirth EditText \"ME\"", found);

            string page = AppHost.Run("tap btnSearchMoreInfo");
            Assert.Contains("== CustomerPageActivity ==", page);
            Assert.Contains("CustomerID TextView \"1234567ME\"", page);
            // One scan is one visit, and no signature exists yet.
            Assert.Contains("VstCount TextView \"1\"", page);
            Assert.Contains("lvSignatures ListView 0 rows", page);
        }

        [Fact]
        public void Search_UsesTheIdNumberFirst_ThenLastName_ThenFirstName_AnyCase_AndPagesTheResults()
        {
            AppHost.Start(network: false, opendb: true);
            Insert("A100", "ADAMS", "ANN", DateTime.Now);
            Insert("B200", "BAKER", "ANNA", DateTime.Now);

            // When both the ID and last name fields are filled, the ID decides. "b2" finds BAKER,
            // even though "adams" would match the other row.
            string byId = AppHost.Run("start SearchActivity", "type etSearchIDNumber b2", "type etSearchLastName adams", "tap btnSearch");
            Assert.Contains("tvSearchTagFeedback TextView \"1 of 1 results\"", byId);
            Assert.Contains("etSearchLastName EditText \"BAKER\"", byId);

            // With last and first name filled, the last name wins: ADAMS is found although "anna"
            // matches BAKER's first name.
            string byLast = AppHost.Run("tap btnSearchClear", "type etSearchLastName adams", "type etSearchFirstName anna", "tap btnSearch");
            Assert.Contains("etSearchLastName EditText \"ADAMS\"", byLast);

            // "ann" matches both ANN and ANNA, so the result is 1 of 2, and Next steps to 2 of 2.
            string byFirst = AppHost.Run("tap btnSearchClear", "type etSearchFirstName ann", "tap btnSearch");
            Assert.Contains("tvSearchTagFeedback TextView \"1 of 2 results\"", byFirst);
            Assert.Contains("tvSearchTagFeedback TextView \"2 of 2 results\"", AppHost.Run("tap btnSearchNext"));
            // A search that finds none after one that found some leaves no record to open.
            string stale = AppHost.Run("type etSearchIDNumber Z999", "tap btnSearch");
            // The check reads the last btnSearchMoreInfo line in the dump, which is its state
            // after the empty search.
            Assert.EndsWith(" disabled", stale.Split('\n').Last(l => l.StartsWith("btnSearchMoreInfo ")));

            string none = AppHost.Run("tap btnSearchClear", "type etSearchLastName zed", "tap btnSearch");
            // The remaining cases: a search with no match reports "0 results", and a search with
            // every field empty is refused with a message.
            Assert.Contains("tvSearchTagFeedback TextView \"0 results\"", none);
            Assert.Contains("Must Enter First Name, Last Name, or ID", AppHost.Run("tap btnSearchClear", "tap btnSearch"));
        }

        [Fact]
        public void Tag_IsKeptOnCustStatus_ShowsOnTheNextScan_AndIsCleared()
        {
            ScanJane();
            // Spinner index 2 stores TagCode "1" with message VIP. No Expiration is checked before
            // saving.
            string page = AppHost.Run("start HistoryActivity", "item lvHistoryItems 0", "tap customerscanpage_btn_editTag",
                "select spinnerTagEditTag 2", "type etTagEditNote regular guest", "check rbNoExpiration", "tap btnSave");
            Assert.Contains("customerinfo_tv_TagMessage TextView \"VIP\"", page);
            Assert.Contains("customerinfo_tv_TagNote TextView \"regular guest\"", page);
            Assert.Equal(("1", "VIP", "regular guest"), (JaneStatus().TagCode, JaneStatus().TagMessage, JaneStatus().TagNote));

            // The next scan of the same licence must show the tag in a dialog, and the new scan
            // row's ReadStatus records that it was displayed.
            string next = AppHost.Run("back", "back", "start ContactDetailsActivity", "wait 2", Jane);
            Assert.Contains("VIP", next.Substring(next.IndexOf("-- dialog")));
            Assert.Contains("regular guest", next.Substring(next.IndexOf("-- dialog")));
            Assert.EndsWith("*VIP Tag Displayed*", HomeActivity.dbConnection.Table<Customer>().ToList().Last().ReadStatus);

            // Reopened from search to change only its note, it keeps no expiry (about 1,000 years ahead).
            string reopened = AppHost.Run("dialog positive", "back", "start SearchActivity", "type etSearchIDNumber 1234567", "tap btnSearch", "tap btnSearchTag");
            Assert.Contains("rbNoExpiration RadioButton \"No Expiration\" [x]", reopened);
            AppHost.Run("type etTagEditNote at the door", "tap btnSave");
            // TagExpiration is stored as a tick count in a string. "No expiration" is a date more
            // than 900 years ahead.
            Assert.True(new DateTime(long.Parse(JaneStatus().TagExpiration)) > DateTime.Now.AddYears(900));

            // Clear tag then save empties TagCode, TagMessage and TagExpiration. The search form's
            // tag field then shows a single space.
            string cleared = AppHost.Run("tap btnSearchTag", "tap btnClearTag", "tap btnSave");
            Assert.Contains("etSearchTag EditText \" \"", cleared);
            Assert.Equal(("", "", ""), (JaneStatus().TagCode, JaneStatus().TagMessage, JaneStatus().TagExpiration));
        }

        [Fact]
        public void Tag_WithAnExpiry_ReopensWithItsDate()
        {
            ScanJane();
            // Spinner index 1 is the "0 - Banned" tag. Has Expiration saved without a chosen date
            // sets the expiry 365 days from today.
            AppHost.Run("start SearchActivity", "type etSearchIDNumber 1234567", "tap btnSearch", "tap btnSearchTag",
                "select spinnerTagEditTag 1", "check rbHasExpiration", "tap btnSave");
            Assert.Equal(DateTime.Today.AddDays(365), new DateTime(long.Parse(JaneStatus().TagExpiration)).Date);

            string again = AppHost.Run("tap btnSearchTag");
            Assert.Contains("spinnerTagEditTag Spinner \"0 - Banned\"", again);
            Assert.Contains("rbHasExpiration RadioButton \"Has Expiration\" [x]", again);
            Assert.Contains("rbNoExpiration RadioButton \"No Expiration\" [ ]", again);
            // The stored expiry is shown in the form MM / dd / yyyy.
            Assert.Contains("tvExpirationDate TextView \"" + DateTime.Today.AddDays(365).ToString("MM / dd / yyyy") + "\"", again);

            // Saved again without picking a date, the tag keeps the expiry it has.
            string stored = DateTime.Today.AddDays(30).Ticks.ToString();
            // A 30-day expiry is written directly to the row, replacing the 365-day one, so the
            // test can tell whether the save keeps it or rewrites it.
            HomeActivity.dbConnection.Execute("UPDATE CustStatus SET TagExpiration = ?", stored);
            AppHost.Run("back", "tap btnSearch", "tap btnSearchTag", "type etTagEditNote new note", "tap btnSave");
            // Only the note changes; the 30-day tick string comes back unchanged.
            Assert.Equal(("new note", stored), (JaneStatus().TagNote, JaneStatus().TagExpiration));
        }

        [Fact]
        public void EmailAndPhone_AreKeptForTheCustomer_AndOnTheScanTheyWereEditedFrom()
        {
            ScanJane();
            string page = AppHost.Run("start HistoryActivity", "item lvHistoryItems 0", "tap customerscanpage_btn_editEmailPhone",
                "type etPhone 2075550123", "type etEmail jane", "select spinnerEmailDomain 1", "tap saveButton");
            Assert.Contains("customerinfo_tv_customerEmail TextView \"jane@yahoo.com\"", page);
            // The email and phone saved from the scan page land on the CustStatus row as well.
            Assert.Equal(("jane@yahoo.com", "2075550123"), (JaneStatus().Email, JaneStatus().Phone));

            // The editor finds the customer by the id its callers hand on.
            string again = AppHost.Run("back", "back", "start SearchActivity", "type etSearchFirstName jane", "tap btnSearch", "tap btnSearchEmail");
            // Opened from search instead of from the scan page, the editor shows the saved values.
            Assert.Contains("etEmail EditText \"jane@yahoo.com\"", again);
            Assert.Contains("etPhone EditText \"2075550123\"", again);
        }

        [Fact]
        public void Signature_IsWrittenAsAPictureForTheCustomer_AndListedOnItsPage()
        {
            ScanJane();
            // Signatures are turned on in the advanced options with a prompt text, and the prompt
            // change is confirmed before leaving.
            AppHost.Run("start AdvancedOptionsActivity", "check toggleSignatureEnabled", "type etSignature I agree to the house rules", "dialog positive", "back");
            string saved = AppHost.Run("start SearchActivity", "type etSearchIDNumber 1234567", "tap btnSearch", "tap btnSearchEmail",
                "tap btnSignature", "draw signatureView 20,60 220,20 420,60", "tap btnSaveSignature");
            Assert.Contains("Signature saved to the photo gallery.", saved);

            SignatureData signature = HomeActivity.dbConnection.Table<SignatureData>().Single();
            Assert.Equal("1234567ME", signature.CustomerID);
            // The file name starts from the customer's SMITH-JANE name.
            Assert.Contains("SMITH-JANE-Sign-", signature.FileName);
            int width = Size(signature.FileName).Item1;
            Assert.True(width > 100, "the prompt is drawn above the signature");
            Assert.True(width >= 400, "the ink follows the line drawn, 400 px wide");
            // The customer page lists the one saved signature.
            Assert.Contains("lvSignatures ListView 1 rows", AppHost.Run("back", "tap btnSearchMoreInfo"));
        }

        [Fact]
        public void Photos_AreLockedWithoutTheLicenceFeature()
        {
            ScanJane();
            // Without the Photos feature, tapping the customer-page picture slot shows the lock
            // message.
            Assert.Contains("Photos are a premium feature.", AppHost.Run(Camera(), "start SearchActivity", "type etSearchIDNumber 1234567", "tap btnSearch", "tap btnSearchMoreInfo", "tap UserPic1"));
            // The free-picture button on the scan screen is locked the same way, and no Photo row
            // is written by either.
            Assert.Contains("Photos are a premium feature.", AppHost.Run("dialog positive", "start ContactDetailsActivity", "tap btnFreepic"));
            Assert.Empty(HomeActivity.dbConnection.Table<Photo>().ToList());
        }

        [Fact]
        public void CustomerPhoto_IsTakenViewedAndReplaced_OnTheCustomerPage()
        {
            ScanJane();
            // The feature flag is a static field, set here directly instead of through a licence.
            HomeActivity.Feature_Photos = true;
            string taken = AppHost.Run(Camera(), "start SearchActivity", "type etSearchIDNumber 1234567", "tap btnSearch", "tap btnSearchMoreInfo", "tap UserPic1");
            Assert.Contains("[camera] took camera.jpg", taken);
            Photo photo = HomeActivity.dbConnection.Table<Photo>().Single();
            Assert.Equal("1234567ME", photo.CustomerID);
            // A photo taken from the customer page keeps the camera's full 1600 x 2400 size.
            Assert.Equal((1600, 2400), Size(PhotoPath(photo)));

            string viewed = AppHost.Run("tap UserPic1");
            // Tapping a filled slot opens a viewer with Back and Replace instead of taking a new
            // photo.
            Assert.Contains("buttons: negative [Back]  positive [Replace]", viewed);
            AppHost.Run("dialog positive");
            Photo replaced = HomeActivity.dbConnection.Table<Photo>().Single();
            // Replacing keeps the same Photo row and id, points it at a new file name, and deletes
            // the old file.
            Assert.Equal(photo.PhotoId, replaced.PhotoId);
            Assert.NotEqual(photo.PhotoFilename, replaced.PhotoFilename);
            Assert.False(File.Exists(PhotoPath(photo)));
            Assert.True(File.Exists(PhotoPath(replaced)));
        }

        [Fact]
        public void CustomerPhoto_TakenWithTheSecondSlotFirst_IsTheFirstPhotoAndOpens()
        {
            ScanJane();
            HomeActivity.Feature_Photos = true;
            // Starting with the second slot still gives exactly one photo, and the first slot then
            // opens it in the viewer.
            AppHost.Run(Camera(), "start SearchActivity", "type etSearchIDNumber 1234567", "tap btnSearch", "tap btnSearchMoreInfo", "tap UserPic2");
            Assert.Single(HomeActivity.dbConnection.Table<Photo>().ToList());
            Assert.Contains("buttons: negative [Back]  positive [Replace]", AppHost.Run("tap UserPic1"));
        }

        [Fact]
        public void ScanScreenPhotos_AreResizedAndKept_TheSecondSlotToo_AndShownInTheGallery()
        {
            ScanJane();
            HomeActivity.Feature_Photos = true;
            // Both slots on the scan screen are tapped after Jane's scan, giving two Photo rows.
            AppHost.Run(Camera(), "start ContactDetailsActivity", "wait 2", Jane, "tap ivProfilePic", "tap ivProfilePic2");
            var photos = HomeActivity.dbConnection.Table<Photo>().ToList();
            Assert.Equal(2, photos.Count);
            // Scan-screen photos are resized: 1600 x 2400 scaled by a third gives 533.3 x 800,
            // stored as 533 x 800.
            Assert.All(photos, p => Assert.Equal((533, 800), Size(PhotoPath(p))));

            // Replacing the first photo takes a new picture and deletes the old file, but the
            // Photo row count stays at 2.
            string replaced = AppHost.Run("tap ivProfilePic", "dialog positive");
            Assert.Contains("[camera] took camera.jpg", replaced);
            Assert.False(File.Exists(PhotoPath(photos[0])));
            Assert.Equal(2, HomeActivity.dbConnection.Table<Photo>().Count());

            Assert.Contains("tvNumberOfRecords TextView \"Photos: 2\"", AppHost.Run("start PhotoGalleryActivity PhotoType=Customer"));
        }

        [Fact]
        public void FreePicture_IsWrittenUnderFreePicsAndResized_TiedToNoCustomer()
        {
            AppHost.Start(network: false, opendb: true);
            HomeActivity.Feature_Photos = true;
            string taken = AppHost.Run(Camera(), "start ContactDetailsActivity", "tap btnIDSentryEULAAccept", "tap btnFreepic");
            // Free pictures go to a folder named after today's date in yyyy-MM-dd form, under
            // FreePics.
            Assert.Contains("/ElleZaPics/FreePics/" + DateTime.Now.ToString("yyyy-MM-dd") + "/", taken);
            string file = Directory.GetFiles(App._freepicdir.AbsolutePath, "*.jpg", SearchOption.AllDirectories).Single();
            // A free picture gets the same 533 x 800 resize as scan-screen photos, but no Photo
            // row.
            Assert.Equal((533, 800), Size(file));
            Assert.Empty(HomeActivity.dbConnection.Table<Photo>().ToList());
        }
    }
}
