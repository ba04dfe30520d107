/*
 * Runs the app in-process through AppHost and drives Setup's Database screen, the daily alarm
 * task, the database updater and boot with Launcher commands. The results are checked in the
 * database tables, the device folder and the printed output. Most tests start from
 * OpenDatabaseScreen. It opens the database behind the gates, inserts two Customer scans of one
 * ID, one from 2001 and one from now, plus a CustStatus row, and walks to ManageDatabaseActivity
 * with PIN 5678. Several steps end with the database reopen failing on a padding error, so tests
 * run opendb before reading tables again.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using HostRuntime;
using Xunit;

namespace ElleZa.Tests
{
    // Database management: Setup's Database screen, the daily task and the start on boot.
    public class DatabaseTests
    {
        /// <summary>
        /// The app's export folder, where the CSV exports, the dbcopy backups and the diagnostics
        /// file are looked for.
        /// </summary>
        static string Folder => HomeActivity.getDirectoryPath();

        // Behind the gates, with one old and one new scan of the same customer; then Setup → Database after the PIN.
        static string OpenDatabaseScreen()
        {
            // No network: these steps touch only the local database and files.
            AppHost.Start(network: false, opendb: true);
            // opendb's first-run code checks the banned-device list on the thread pool: let it end before a job closes the database.
            Thread.Sleep(2000);
            // Two rows share CustomerID D1: the 2001 row is what the delete-by-days steps remove,
            // and the current one is what survives.
            HomeActivity.dbConnection.Insert(new Customer { CustomerID = "D1", FirstName = "OLD", LastName = "SMITH", AddDate = "2001-01-01 10:00:00" });
            HomeActivity.dbConnection.Insert(new Customer { CustomerID = "D1", FirstName = "NEW", LastName = "SMITH", AddDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            // TagCode is an empty string here, not null; the delete tests set it beside a null tag
            // and a non-empty one.
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = "D1", FirstName = "JANE", LastName = "SMITH", LastScan = "2001-01-01 10:00:00", TagCode = "" });
            // The order matters: the tap opens the PIN dialog, the typed PIN fills it, and the
            // positive button submits it.
            return AppHost.Run("start SetupActivity", "tap btnUpdateDatabase", "type etPincode 5678", "dialog positive");
        }

        [Fact]
        public void Export_WritesScansAndCustomersCsv_ThenTheEmailIntent()
        {
            Assert.Contains("== ManageDatabaseActivity ==", OpenDatabaseScreen());
            // The export's confirmation leads to a SEND intent of type message/rfc822, which shows
            // up in the printed output.
            string scans = AppHost.Run("tap btnexportscans", "dialog positive");
            Assert.Contains("act=android.intent.action.SEND typ=message/rfc822", scans);
            Assert.Contains("SUBJECT=AlmeLin Scan Export", scans);
            // The customers export stops at its question, yet its CSV is read below, so the file
            // is written before the question is answered.
            Assert.Contains("Would you like to send this file?", AppHost.Run("tap btnexportcustomers"));

            string scanCsv = File.ReadAllText(Directory.GetFiles(Folder, "CustomerScans_*.csv").Single());
            // TrimStart drops a byte-order mark if the writer put one first.
            Assert.StartsWith("CustomerID,FirstName,", scanCsv.TrimStart('\uFEFF'));
            // OLD must appear, so scans from 2001 are exported along with the current one.
            Assert.Contains(",OLD,", scanCsv);
            Assert.Contains(",JANE,", File.ReadAllText(Directory.GetFiles(Folder, "Customers_*.csv").Single()));
        }

        [Fact]
        public void Backup_ThenRestorePickedFromTheFileList_EndsAtTheHiddenKey()
        {
            OpenDatabaseScreen();
            // The toast gives the backup's path from the folder and the dbcopy prefix; the rest of
            // the file name is taken from disk next, and Single requires exactly one backup.
            Assert.Contains("Toast: Database successfully backed up as " + Folder + "/dbcopy", AppHost.Run("tap btnback"));
            string backup = Path.GetFileName(Directory.GetFiles(Folder, "dbcopy*.db").Single());

            string picker = AppHost.Run("tap btnrestore");
            Assert.Contains("== FilePickerActivity ==", picker);
            // The picker lists the backup by its file name, and item 0 selects it.
            Assert.Contains("filenametextView TextView \"" + backup + "\"", picker);
            Assert.Contains("File:" + backup, AppHost.Run("item fileListView 0"));

            // The backup replaces the database; reopening it needs the hidden key, which stops it there.
            string restored = AppHost.Run("dialog positive");
            // The success toast and the padding error appear in one run, so the restore completes
            // before the reopen fails.
            Assert.Contains("Toast: Successfully Restored DB", restored);
            Assert.Contains("Padding is invalid", restored);
        }

        [Fact]
        public void Statistics_AreCountedButVacuumNeedsTheHiddenKey()
        {
            OpenDatabaseScreen();
            string stats = AppHost.Run("tap btncheckdbstats");
            Assert.Contains("Padding is invalid", stats);
            // The padding error must show but no FATAL line; passing stats as the message prints
            // the whole output when this fails.
            Assert.True(!stats.Contains("FATAL"), stats);
        }

        [Fact]
        public void DeleteByDays_AfterConfirmation_ScansAndBackupsOlderThanN()
        {
            OpenDatabaseScreen();
            // "x" is not a number of days, so the confirmation is refused with a toast.
            Assert.Contains("Toast: Not a valid days to delete", AppHost.Run("tap btndeleteall", "type daysToDelete x", "dialog positive"));

            // Scans older than 365 days: the rows go, then the reopen (for VACUUM) stops at the hidden key.
            string scans = AppHost.Run("tap btndeleteall", "check deleteScanCheck", "dialog positive");
            // The double space matches the printed text exactly; 365 is the value the dialog holds
            // when no number is typed.
            Assert.Contains("older than 365  day(s)?", scans);
            // Both Customer rows are still there at the question; rows go only after the next
            // positive answer.
            Assert.Equal(2, HomeActivity.dbConnection.Table<Customer>().Count());
            AppHost.Run("dialog positive");
            // The reopen's CryptographicException is collected in Host.Crashes instead of ending
            // the test.
            Assert.Contains(Host.Crashes, e => e is System.Security.Cryptography.CryptographicException);
            AppHost.Run("opendb");
            // After reopening, only the current scan remains, because the 2001 one is older than
            // 365 days.
            Assert.Equal("NEW", HomeActivity.dbConnection.Table<Customer>().Single().FirstName);

            string old = Path.Combine(Folder, "dbcopy20010101_100000.db"), recent = Path.Combine(Folder, "dbcopy_recent.db");
            File.WriteAllText(old, "");
            File.WriteAllText(recent, "");
            // Only old gets a write time past the 30 days typed below; recent keeps the current
            // time.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-40));
            // Two confirmations follow the typed 30 days.
            AppHost.Run("start ManageDatabaseActivity", "tap btndeletebackups", "type daysToDelete 30", "dialog positive", "dialog positive");
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent));
        }

        [Fact]
        public void DeleteAll_CustomersButNotTagged_TakesTheUntaggedCustomersPhotos()
        {
            OpenDatabaseScreen();
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = "D2", LastName = "NULLTAG" });
            // D2 has a null tag and D3 a non-empty one, beside D1's empty-string tag from
            // OpenDatabaseScreen.
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = "D3", LastName = "TAGGED", TagCode = "1" });
            foreach (string id in new[] { "D1", "D1", "D2", "D3" })
            {
                // Each name starts with the customer ID and adds a GUID, so D1's two photos don't
                // collide and the D*.jpg match at the end catches them all.
                string name = id + "-" + Guid.NewGuid().ToString("N") + ".jpg";
                File.WriteAllText(Path.Combine(App._dir.AbsolutePath, name), "");
                HomeActivity.dbConnection.Insert(new Photo(0, id, "", name, "", ""));
            }

            // Zero days with the customer box checked, then opendb to reopen after the delete.
            AppHost.Run("tap btndeleteall", "type daysToDelete 0", "check deleteCustomerCheck", "dialog positive", "dialog positive", "opendb");
            // Only the tagged D3 survives: both the null and the empty tag count as untagged.
            Assert.Equal("D3", HomeActivity.dbConnection.Table<CustStatus>().Single().CustomerID);
            Photo kept = HomeActivity.dbConnection.Table<Photo>().Single();
            Assert.Equal("D3", kept.CustomerID);
            // Files on disk must match the Photo table: only D3's file remains, and the other
            // three go with their rows.
            Assert.Equal(new[] { kept.PhotoFilename }, Directory.GetFiles(App._dir.AbsolutePath, "D*.jpg").Select(Path.GetFileName));
        }

        [Fact]
        public void Diagnostics_WriteTheDeviceIdsAndRawReads_ThenTheEmailIntent()
        {
            OpenDatabaseScreen();
            // An OtherData row stands for a read that gave no usable fields; its ASCII text must
            // reach the diagnostics file.
            HomeActivity.dbConnection.Insert(new OtherData { ASCII = "UNREADABLE-123", Hex = "55 4E" });
            string sent = AppHost.Run("tap btntokensupport", "dialog positive");
            Assert.Contains("SUBJECT=ElleZa Diagnostic Raw Data", sent);
            string file = File.ReadAllText(Path.Combine(Folder, "garsavex.inx"));
            // The file carries the device serial from Android.OS.Build.
            Assert.Contains("S/N: " + Android.OS.Build.Serial, file);
            Assert.Contains("UNREADABLE-123", file);
        }

        [Fact]
        public void DailyTask_FromHomesAlarm_BacksUpAndPrunesBackupsOverTheCap()
        {
            AppHost.Start();
            AppHost.Run("start HomeActivity", "opendb");
            // The first alarm run makes one backup.
            Assert.Contains("(alarms fired: 1)", AppHost.Run("alarm"));
            Assert.Single(Directory.GetFiles(Folder, "dbcopy*.db"));

            // A backup made today: none is made; 3 GB of backups (a sparse file) are over the cap, the oldest go first.
            using (var big = File.Create(Path.Combine(Folder, "dbcopy_big.db"))) big.SetLength(3000000001);
            // The cap counts the sparse file's 3,000,000,001 bytes, so both backups are removed
            // and no dbcopy file is left.
            Assert.Contains("2 backups removed due to too many backups", AppHost.Run("alarm"));
            Assert.Empty(Directory.GetFiles(Folder, "dbcopy*"));
        }

        [Fact]
        public void DailyTask_AutoDeletesByDaysAndAutoExports()
        {
            AppHost.Start(opendb: true);
            HomeActivity.dbConnection.Insert(new Customer { CustomerID = "D1", FirstName = "OLD", AddDate = "2001-01-01 10:00:00" });
            // The same split as in OpenDatabaseScreen: only the 2001 scan is older than the 30
            // auto-delete days.
            HomeActivity.dbConnection.Insert(new Customer { CustomerID = "D1", FirstName = "NEW", AddDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            // Old customers with no tag (NULL) go, tagged ones stay.
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = "D2", LastScan = "2001-01-01 10:00:00" });
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = "D3", LastScan = "2001-01-01 10:00:00", TagCode = "1" });
            // Auto-delete after 30 days, customers included, and an export due every 7 days whose
            // last run was 8 days ago, so one alarm must do both; AutoDelete is set as the string
            // "true".
            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDelete = ?, AutoDeleteDays = ?, AutoDeleteCustomers = ?, AutoExportScans = ?, AutoExportScansTime = ?, AutoExportScansLastCompleted = ?",
                "true", 30, true, true, 7, DateTime.Now.AddDays(-8));
            AppHost.Run("start HomeActivity", "opendb", "alarm");

            Assert.Equal("NEW", HomeActivity.dbConnection.Table<Customer>().Single().FirstName);
            Assert.Equal("D3", HomeActivity.dbConnection.Table<CustStatus>().Single().CustomerID);
            // The run restamps the last-export time to within the last minute.
            Assert.True(DateTime.Now - HomeActivity.dbConnection.Table<Device>().First().AutoExportScansLastCompleted < TimeSpan.FromMinutes(1));
            // The export runs on its own, unawaited.
            for (int i = 0; i < 50 && Directory.GetFiles(Folder, "CustomerScans_*.csv").Length == 0; i++) Thread.Sleep(100);
            // After polling up to 5 s, 50 times 100 ms, exactly one CSV must exist.
            Assert.Single(Directory.GetFiles(Folder, "CustomerScans_*.csv"));
        }

        [Fact]
        public async System.Threading.Tasks.Task DatabaseUpdate_RunAgainFromVersion37_SkipsTheColumnsItHasAndReachesTheLast()
        {
            AppHost.Start(network: false, opendb: true);
            // Setting the stored version to 37 makes the updater replay every later step on a
            // database that already has those columns; it must skip them and end at 51.
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", "37");
            await new DatabaseUpdater().CheckDatabaseUpdater();
            Assert.Equal("51", HomeActivity.dbConnection.Table<Version>().First().DBVersion);
        }

        [Fact]
        public void Boot_StartsTheAppAtLogin()
        {
            AppHost.Start();
            // The boot command's first screen is KeyEntry, the login.
            Assert.Contains("== KeyEntry ==", AppHost.Run("boot"));
        }
    }
}
