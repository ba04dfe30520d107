/*
 * Exercises tag codes, tagged customers, the imported Banned/VIP list and valid-location checks
 * through AppHost scripts with the database open. Tests reuse the scan-screen and manual-entry
 * scripts from ManualEntryTests, chained by Then, and write import CSVs into
 * HomeActivity.getDirectoryPath(). Asserts read both the screen dump and HomeActivity.dbConnection
 * tables directly. Some tests set the Device row or HomeActivity.Feature_Tagging themselves to
 * reach states the UI gates.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ElleZa.Tests
{
    // Tag administration: tag codes, tagged customers, the Banned/VIP import list, valid addresses.
    public class TagAdminTests
    {
        /// <summary>
        /// Appends script steps in order: Then(["a"], "b", "c") gives ["a", "b", "c"]. Nested calls
        /// build one script.
        /// </summary>
        static string[] Then(string[] first, params string[] more) => first.Concat(more).ToArray();

        /// <summary>
        /// Import files go in the folder the import buttons read from, and an existing file of that
        /// name is replaced.
        /// </summary>
        static void WriteDocument(string name, string text) =>
            File.WriteAllText(Path.Combine(HomeActivity.getDirectoryPath(), name), text);

        // Tags JOHN SMITH from the scan screen, behind the tagging gate as an enabled licence would open it.
        static void StartWithTaggedJohnSmith(int tagRow)
        {
            AppHost.Start(opendb: true);
            // The first tap meets the premium dialog because Feature_Tagging is still off.
            string screen = AppHost.Run(Then(Then(ManualEntryTests.ScanScreen, ManualEntryTests.EnterJohnSmith), "tap btnTag"));
            Assert.Contains("Tagging is a premium feature", screen);
            // Setting the static flag opens the gate, so the second tap reaches the tag editor.
            // tagRow picks the spinner row: row 9 turns out to tag with code 8, and row 2 lists as
            // "VIP".
            HomeActivity.Feature_Tagging = true;
            AppHost.Run("dialog positive", "tap btnTag", "select spinnerTagEditTag " + tagRow, "type etTagEditNote Regular guest", "tap btnSave");
        }

        [Fact]
        public void SetupTagList_ShowsTheTenDefaults_AddsRenamesAndDeletesACode()
        {
            AppHost.Start(opendb: true);
            string screen = AppHost.Run("start SetupActivity", "tap btnSendLogs", "type etPincode 5678", "dialog positive");
            // The tag list opens from Setup through the send-logs button and pincode 5678, and
            // starts with ten default codes.
            Assert.Contains("lvListofTags ListView 10 rows", screen);
            Assert.Contains("tvMessage TextView \"Owes $\"", screen);

            // The added code becomes row 10 with Code "10". The rename step then leaves its
            // Message as "Regulars".
            AppHost.Run("tap btnADD", "type etMessage Regular", "dialog positive", "item lvListofTags 10", "dialog positive", "type - Regulars", "dialog positive");
            Assert.Equal("Regulars", HomeActivity.dbConnection.Table<AlertCode>().ToList().Single(a => a.Code == "10").Message);

            // Neutral then positive deletes the code, returning the list to ten rows.
            screen = AppHost.Run("item lvListofTags 10", "dialog neutral", "dialog positive");
            Assert.Contains("lvListofTags ListView 10 rows", screen);
        }

        [Fact]
        public void LockedCodesAndSyncMode_RefuseChanges_DeletingACodeUntagsItsCustomers()
        {
            StartWithTaggedJohnSmith(9);
            string screen = AppHost.Run("start TagListActivity", "item lvListofTags 7");
            // Rows 0 to 7 are locked and refuse any change.
            Assert.Contains("Unable to modify tags 0 through 7.", screen);

            // NetConnect is stored as the text "True"; setting it directly puts the device in sync
            // mode without the UI.
            HomeActivity.dbConnection.Execute("UPDATE Device SET NetConnect = ?", "True");
            Assert.Contains("Unable to modify tags when connected to Sync network.", AppHost.Run("dialog positive", "item lvListofTags 8"));

            HomeActivity.dbConnection.Execute("UPDATE Device SET NetConnect = ?", "False");
            // With sync mode off, deleting code 8 succeeds. The asserts show it also clears that
            // code from the tagged customer.
            AppHost.Run("dialog positive", "item lvListofTags 8", "dialog neutral", "dialog positive");
            // There is only one customer, so First() is the tagged one.
            Assert.Equal("", HomeActivity.dbConnection.Table<CustStatus>().First().TagCode);
            Assert.DoesNotContain(HomeActivity.dbConnection.Table<AlertCode>().ToList(), a => a.Code == "8");
        }

        [Fact]
        public void TaggedCustomers_AreListed_AndExportedToDocuments()
        {
            StartWithTaggedJohnSmith(2);
            string screen = AppHost.Run("start TagListActivity", "tap btnViewTaggedCustomers");
            Assert.Contains("tvListItem2 TextView \"SMITH, JOHN\"", screen);
            Assert.Contains("tvListItem4 TextView \"Tag Name: VIP\"", screen);

            screen = AppHost.Run("back", "tap btnExportTaggedCustomers", "dialog positive");
            Assert.Contains("act=android.intent.action.SEND", screen);
            // The export name joins the serial and today's date as yyyyMMdd.
            string file = Path.Combine(HomeActivity.getDirectoryPath(), "BannedVIP_" + Android.OS.Build.Serial + "_" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
            // One line per tagged customer: last name, first name, an empty field, date of birth
            // as MMddyyyy, then a final flag.
            Assert.Equal("SMITH,JOHN,,03071986,1" + Environment.NewLine, File.ReadAllText(file));
        }

        [Fact]
        public void BannedVipImport_StopsAtAMalformedLine_ListDeletesOneOrAll()
        {
            AppHost.Start(opendb: true);
            // The third line has two fields, so the import throws an index error and stops. The
            // two lines before it are kept and the line after is not. The date 1151990 is padded
            // to 01151990, and the ID is uppercased.
            WriteDocument("Banned_VIP.csv", "Doe,Jane,d7654321,1151990,0\nRoe,Rick,R1112223,02021985,1\nBad,Line\nLast,After,X1,01011970,1\n");
            string screen = AppHost.Run("start AdvancedOptionsActivity", "tap importTagListButton", "dialog positive", "tap viewTaggedUsersButton");
            Assert.Contains("Toast: Index was outside the bounds of the array.", screen);
            Assert.Contains("tvListItem1 TextView \"DOB: 01151990\"", screen);
            Assert.Contains("tvListItem3 TextView \"D7654321\"", screen);
            Assert.Contains("tvNumberOfRecords TextView \"2\"", screen);

            // Deleting one row leaves 1 record; clearing all leaves an empty list.
            Assert.Contains("tvNumberOfRecords TextView \"1\"", AppHost.Run("item lvItems 0", "dialog positive"));
            Assert.Contains("lvItems ListView 0 rows", AppHost.Run("tap btnClearAllImports", "dialog positive"));
        }

        [Fact]
        public void TagMatchingRules_AreSaved_AndAnEntryOfAListedPersonAlerts()
        {
            AppHost.Start(opendb: true);
            // The date 3071986 is padded to 03071986, which matches the manual entry.
            WriteDocument("Banned_VIP.csv", "Smith,John,X1,3071986,0\n");
            AppHost.Run("start AdvancedOptionsActivity", "tap importTagListButton", "dialog positive",
                "tap btnEditTagMatching", "check firstLastDOBCheckBox", "dialog positive");
            // The checkbox is saved straight into Device.TagMatchFirstLastDOB.
            Assert.True(HomeActivity.dbConnection.Table<Device>().First().TagMatchFirstLastDOB);

            string screen = AppHost.Run(Then(ManualEntryTests.ScanScreen, ManualEntryTests.EnterJohnSmith));
            Assert.Contains("-- dialog: Confirmed Import List Match(es): 1 --", screen);
            // The match dialog lists the imported row with its flag 0 shown as Banned.
            Assert.Contains("JOHN SMITH X1 03071986 0 Banned", screen);
        }

        [Fact]
        public void ValidAddresses_AreImportedAndDeleted_AndTheEntryAddressIsCheckedAgainstThem()
        {
            AppHost.Start(opendb: true);
            // The first line carries zip, city and state; the second has only a zip. Both count,
            // giving 2, and the city is uppercased.
            WriteDocument("Valid_Locations.csv", "04901,anytown,me\n93650\n");
            string screen = AppHost.Run("start AdvancedOptionsActivity", "check toggleEnableLocationChecker", "tap btnImportList", "dialog positive");
            Assert.Contains("Toast: Successfully Imported/Updated 2 Locations", screen);
            Assert.Contains("tvCity TextView \"ANYTOWN\"", screen);
            // Deleting row 0 leaves one listed location.
            Assert.Contains("lvListofLocations ListView 1 rows", AppHost.Run("item lvListofLocations 0", "dialog positive", "dialog positive"));

            screen = AppHost.Run(Then(ManualEntryTests.ScanScreen, ManualEntryTests.EnterJohnSmith));
            // The manual entry's address is not among the remaining locations.
            Assert.Contains("-- dialog: Address Not listed --", screen);

            // Changing the zip to 93650, which stays listed after the deletion, then re-entering
            // and picking the first matching pair gives the listed result.
            AppHost.Run("dialog positive", "tap ivAlert", "type editTextZip 93650", "tap saveButton", "tap btnClear");
            screen = AppHost.Run(Then(ManualEntryTests.EnterJohnSmith, "item listMatchingPairs 0", "dialog positive"));
            Assert.Contains("-- dialog: Address listed --", screen);
        }
    }
}
