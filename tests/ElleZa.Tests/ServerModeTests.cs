/*
 * Runs the app host against a local sync server started from a temporary JSON config, to check
 * network login and what the scan screen sends to the server and shows from it. Tests build their
 * server through StartServer, most of them via InServerMode, which logs in, saves and opens the
 * scan screen. xUnit makes a new instance for each test and calls Dispose afterwards, which stops
 * that test's server. Rows the app could not send wait in queue tables, one per kind, which Queued
 * counts and UntilSent polls until they are empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ElleZa.Tests
{
    // The sync server's jobs: network login, and the scan screen in server mode against the replacement server.
    public class ServerModeTests : IDisposable
    {
        // Jane Smith's licence (the ANSI test vector of BarcodeParserTests), in the Launcher's escapes.
        const string License = @"\x40\n\x1e\rANSI 636041040002DL00410227ZM02680007DLDAQ1234567\nDCSSMITH\nDDEN\nDACJANE\nDDFN\nDADL\nDDGN\nDCAC\nDCBB\nDCDNONE\nDBD03262018\nDBB04111949\nDBA04112022\nDBC2\nDAU064 in\nDAYHZ \nDAG8 EXAMPLE STREET\nDAIANYTOWN\nDAJME\nDAK049010000  \nDCFNONE\nDCGUSA\nDAW155\nDAZBR\nDCKF1808812345670101\rZMZMAN\r";
        /// <summary>
        /// Set by StartServer and replaced on a restart, and null until then, hence the null check
        /// in Dispose.
        /// </summary>
        SyncServer.Server server;

        public void Dispose() => server?.Dispose();

        // Network login from Advanced options: the settings are tested against the server and saved.
        static string Login(string url, string password) => AppHost.Run("start AdvancedOptionsActivity", "tap toggleNetworkConnect",
            "tap tbServerType", "type etUserName demo", "type etPassword " + password, "type etAddress " + url, "tap testButton");

        void StartServer(string settings, int port = 0)
        {
            // The config gives the server the caller's settings, one tag code (0, Banned) and one
            // active multiple-choice questionnaire, which later tests look for on screen.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "{ \"settings\": { " + settings + " }, \"tagCodes\": [ { \"Code\": 0, \"Message\": \"Banned\" } ], " +
                "\"questionnaires\": [ { \"ID\": 1, \"Prompt\": \"Heard of us?\", \"QuestionType\": \"Multiple Choice\", \"QuestionChoices\": \"Friend,Web\", \"Active\": true } ] }");
            // The account demo:demo matches the user name and password that Login and the tests
            // type.
            server = SyncServer.Server.Start(port, "--account", "demo:demo", "--config", config);
            // Only a fresh start on port 0 restarts the app with its database open; a restart on a
            // known port keeps the app and its queued rows, as the down-then-back test needs.
            if (port == 0) AppHost.Start(opendb: true);
        }

        // The server started with these settings; the device logged in, back at Home (opendb), then on the scan screen.
        string InServerMode(string settings = "\"EnablePassback\": true")
        {
            // Passback is on by default; tests that need other settings pass their own JSON
            // fragment, which replaces it.
            StartServer(settings);
            Login(server.Url, "demo");
            AppHost.Run("tap saveButton", "opendb", "start ContactDetailsActivity");
            // Returns the scan screen once it reports its settings loaded, so the caller can check
            // what the server's settings put there.
            return AppHost.Until("Settings Initialized");
        }

        // The app sends on background tasks: waits until the output so far (or the screen now) shows the text; returns the screen.
        static int Queued<T>() where T : new() => HomeActivity.dbConnection.Table<T>().Count();

        static void UntilSent<T>() where T : new()
        {
            // Polls at most 50 times at 100 ms, about 5 s, and returns quietly if rows remain; the
            // asserts that follow then show it.
            for (int i = 0; i < 50 && Queued<T>() > 0; i++) Thread.Sleep(100);
        }

        static string Scan()
        {
            Thread.Sleep(2000); // a read within 1.25 s of the last one is a double scan
            return AppHost.Run("scan " + License);
        }

        [Fact]
        public void NetworkLogin_RefusesAWrongPassword_TestsAndSavesARightOne_CopyingTheServerSettings()
        {
            StartServer("\"PrimaryAge\": 21, \"SecondaryAge\": 18");
            // A wrong password is reported and Save stays disabled, so nothing is written.
            Assert.Contains("Error 101  Invalid username or password", Login(server.Url, "wrong"));
            Assert.Contains("saveButton Button \"Save\" disabled", AppHost.Run("screen"));
            // The other fields stay filled from Login, so only the password is typed again.
            AppHost.Run("type etPassword demo", "tap testButton", "tap saveButton");
            Device device = HomeActivity.dbConnection.Table<Device>().First();
            // NetConnect is stored as the string "True"; the two ages come from PrimaryAge and
            // SecondaryAge in the server's config.
            Assert.Equal(("demo", "demo", server.Url, "True", 21, 18), (device.NetLog, device.NetKey, device.NetAddress, device.NetConnect, device.AlcoholAge, device.TobaccoAge));
        }

        [Fact]
        public void ServerMode_ScanIsSentAndTheServersVerdictShown()
        {
            InServerMode();
            Scan();
            // Waiting for the pictures line means the server's reply to the first scan has been
            // handled.
            Assert.Contains("tvGlobalCount TextView \"1\"", AppHost.Until("Network Pictures: 0"));
            Scan();
            string screen = AppHost.Until("ID scanned 1 time(s)");
            Assert.Contains("tvCount TextView \"2\"", screen);
            // Both scans went straight to the server, so nothing is left queued.
            Assert.Equal(0, Queued<ScansToServer>());
        }

        [Fact]
        public void ServerMode_ScanCounterPlusAndMinusReachTheServer()
        {
            InServerMode();
            AppHost.Run("tap btnAddCount");
            AppHost.Run("tap btnAddCount");
            Assert.Contains("tvCount TextView \"2\"", AppHost.Until("tvCount TextView \"2\""));
            AppHost.Run("tap btnSubtractCount");
            // Two plus taps and one minus leave a global count of 1; onScreen waits on the current
            // screen rather than on the output so far.
            Assert.Contains("tvGlobalCount TextView \"1\"", AppHost.Until("tvGlobalCount TextView \"1\"", onScreen: true));
        }

        [Fact]
        public void ServerMode_TagGoesToTheServer_AndTheNextScanShowsIt()
        {
            InServerMode();
            // Tagging is switched on after the screen opened and before the scan that the tag
            // applies to.
            HomeActivity.Feature_Tagging = true;
            Scan();
            AppHost.Until("Network Pictures: 0");
            AppHost.Run("tap btnTag");
            AppHost.Until("0 - Banned");
            // Spinner index 1 selects the config's only tag code, listed as "0 - Banned".
            AppHost.Run("select spinnerTagEditTag 1", "type etTagEditNote fights", "tap btnSave");
            UntilSent<TagsToServer>();
            Scan();
            // The later scan gets the tag back from the server; the screen dump writes the note's
            // line break as a backslash followed by n.
            Assert.Contains("Tag: Banned\\nNote: fights", AppHost.Until("Confirmed Tags: 1"));
        }

        [Fact]
        public void ServerMode_EmailAndPhoneGoToTheServer()
        {
            InServerMode();
            Scan();
            AppHost.Until("Network Pictures: 0");
            AppHost.Run("tap btnEmailPhone", "type etPhone 5550100", "type etEmail jane@example.com", "tap saveButton");
            UntilSent<PhoneEmailToServer>();
            Assert.Equal(0, Queued<PhoneEmailToServer>()); // taken off the queue once the server has it
        }

        [Fact]
        public void ServerMode_PhotoIsUploaded()
        {
            InServerMode();
            HomeActivity.Feature_Photos = true;
            string camera = Path.Combine(Path.GetTempPath(), "elleza-test", "server-camera.jpg");
            // A 300 by 400 JPEG at quality 90 is written where the camera command hands it to the
            // app as the next picture.
            using (var bitmap = Android.Graphics.Bitmap.CreateBitmap(300, 400, Android.Graphics.Bitmap.Config.Argb8888))
            using (var file = File.Create(camera))
                bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 90, file);
            Scan();
            AppHost.Until("Network Pictures: 0");
            AppHost.Run("camera " + camera, "tap ivProfilePic");
            AppHost.Until("Photo successfully");
            Assert.Contains("Toast: Photo successfully sent to server", AppHost.Output.ToString());
            // The upload leaves no photo row queued.
            Assert.Equal(0, Queued<PhotoToServer>());
        }

        [Fact]
        public void ServerMode_QuantityGoesToTheServer_AndTheNextScanShowsTheTotal()
        {
            InServerMode("\"TrackQuantity\": true");
            Scan();
            // With TrackQuantity on, the scan asks for a quantity, and 3 is entered and confirmed.
            AppHost.Until("Enter quantity.");
            AppHost.Run("type quantity_given 3", "dialog positive");
            UntilSent<QuantityTrackerToServer>();
            Scan();
            // The next scan shows the server's total for the time frame, the 3 just sent.
            Assert.Contains("user_info TextView \"Quantity last 1 hour(s):3\"", AppHost.Until("hour(s):3"));
        }

        [Fact]
        public void ServerMode_QuestionnaireAnswersGoToTheServer()
        {
            // LeadCapture puts the config's questionnaire on the scan screen that InServerMode
            // returns.
            Assert.Contains("Heard of us?", InServerMode("\"LeadCapture\": true"));
            Scan();
            AppHost.Run("tap btnSubmitSurvey");
            AppHost.Until("Responses successfully submitted");
            // The answer stays in the local response table while its send queue is emptied.
            Assert.Equal((1, 0), (Queued<QuestionnaireResponse>(), Queued<QuestionnaireResponseToServer>()));
        }

        [Fact]
        public void ServerMode_RowsQueuedWhileTheServerIsDown_AreSentWhenItIsBack()
        {
            InServerMode();
            HomeActivity.Feature_Tagging = true;
            // The port is kept so the server can come back at the address the device saved.
            int port = new Uri(server.Url).Port;
            server.Dispose();
            Scan();
            AppHost.Until("Scan not sent to server");
            AppHost.Run("tap btnTag");
            AppHost.Until("0 - Banned");
            AppHost.Run("select spinnerTagEditTag 1", "tap btnSave");
            // With the server down, the scan, the customer status and the tag each wait as one
            // queued row.
            Assert.Equal((1, 1, 1), (Queued<ScansToServer>(), Queued<CustStatusToServer>(), Queued<TagsToServer>()));
            StartServer("\"EnablePassback\": true", port);
            Scan(); // sent at once; the server's reply starts the sync of the queue
            UntilSent<TagsToServer>();
            Assert.Equal((0, 0), (Queued<ScansToServer>(), Queued<CustStatusToServer>()));
            Scan();
            // The count of 3 takes in the queued scan, the one at reconnection and this one, and
            // the queued tag has come through as well.
            Assert.Contains("tvCount TextView \"3\"", AppHost.Until("Confirmed Tags: 1"));
        }

        [Fact]
        public void ClearAndSave_LeavesServerMode()
        {
            InServerMode();
            // Back leaves the scan screen first; Clear empties the connection fields and Save
            // writes them, leaving server mode.
            AppHost.Run("back", "start AdvancedOptionsActivity", "tap toggleNetworkConnect", "tap clearButton", "tap saveButton");
            Assert.Contains("toggleNetworkConnect ToggleButton [ ]", AppHost.Run("screen"));
            Device device = HomeActivity.dbConnection.Table<Device>().First();
            // NetConnect returns to the string "False", and the cleared fields are stored empty
            // rather than null.
            Assert.Equal(("False", "", ""), (device.NetConnect, device.NetLog, device.NetAddress));
        }
    }
}
