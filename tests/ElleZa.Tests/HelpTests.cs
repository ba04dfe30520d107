/*
 * Drives the app's screens through AppHost, which runs scripted commands (start, tap, type,
 * dialog, scan, push) and returns the printed screen output that the assertions search. Every test
 * begins with AppHost.Start, most with the database open. Several tests reach past the UI to read
 * or write the database through HomeActivity.dbConnection, or set static fields such as
 * HomeActivity.Feature_Tagging, to reach a state the screens alone would not give.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using HostRuntime;
using Xunit;

namespace ElleZa.Tests
{
    // Help, about and hidden codes, the ID-check information screens, and the remaining screens and services.
    public class HelpTests
    {
        /// <summary>
        /// Opens About, takes its negative button to reach the code prompt, types into the prompt's
        /// unnamed field (the "-" target) and confirms. It returns the output of that whole run, so
        /// callers can look for the toast it produced.
        /// </summary>
        static string EnterCode(string code) => AppHost.Run("tap aboutbutton", "dialog negative", "type - " + code, "dialog positive");

        [Fact]
        public void HelpTopics_TextsAgreementAndLink()
        {
            AppHost.Start(opendb: true);
            AppHost.Run("start HelpActivity");
            Assert.Contains("-- dialog: About Exporting Data --", AppHost.Run("tap exportInfoButton"));
            // Each information dialog is closed with its positive button before the next help
            // button is tapped.
            Assert.Contains("User agreement", AppHost.Run("dialog positive", "tap EULAbutton"));
            // One run chains the passport help, its learn-more link and the outgoing VIEW intent,
            // so both the locked status and the link appear in the same output.
            var link = AppHost.Run("dialog positive", "tap passportInfoButton", "tap tvLearnMorePassports");
            Assert.Contains("tvPassportLockedStatus TextView \"This feature is currently locked.\"", link);
            Assert.Contains("[intent for another app] Intent { act=android.intent.action.VIEW dat=https://www.vendor.example/knowledge-base/how-to-scan-a-passport/", link);
        }

        [Fact]
        public void UserAgreement_DeclineReportsFalse_DontRemindStopsTheReminder()
        {
            AppHost.Start(opendb: true);
            AppHost.Run("start HelpActivity");
            bool? agreed = null;
            // Each call builds a fresh agreement fragment on the UI thread; its callback stores
            // the user's answer in agreed, which the asserts read after a dialog button is
            // pressed.
            void Show() => Host.RunOnUi(() => new UserAgreementFragment(Host.CurrentActivity, r => agreed = r).Show(Host.CurrentActivity.FragmentManager, "a"));
            Show();
            AppHost.Run("dialog negative");
            Assert.False(agreed);
            Show();
            // Checking don't-remind before accepting both reports true and writes the device
            // setting that the last assert reads.
            AppHost.Run("check cbDontRemind", "dialog positive");
            Assert.True(agreed);
            // HomeActivity shows the agreement while Device.AgreementEnabled parses as true.
            Assert.False(bool.TryParse(HomeActivity.dbConnection.Table<Device>().First().AgreementEnabled, out bool remind) && remind);
        }

        [Fact]
        public void About_ShowsSerialVersionAndFeatures_InvalidCodeRefused()
        {
            AppHost.Start(opendb: true);
            AppHost.LaunchMain(); // the licence check, refused, as the app starts
            // Set directly so About reports Tagging as unlocked, while Passport, never set here,
            // stays locked.
            HomeActivity.Feature_Tagging = true;
            var about = AppHost.Run("start HelpActivity", "tap aboutbutton");
            Assert.Contains("S/N: " + Android.OS.Build.Serial, about);
            Assert.Contains("Version: " + Host.VersionName, about);
            Assert.Contains("Tagging: Unlocked", about);
            Assert.Contains("Passport: Locked", about);
            // Negative on About opens the code prompt; text that matches no code is refused with a
            // toast.
            Assert.Contains("Toast: Not a valid code", AppHost.Run("dialog negative", "type - nothing", "dialog positive"));
        }

        [Fact]
        public void EnterCode_PinResetAndPrepareAllData()
        {
            AppHost.Start(opendb: true);
            // A known starting PIN, so the change to 5678 after the reset shows that the code took
            // effect.
            HomeActivity.dbConnection.Execute("UPDATE Admin SET AdminPinCode = ?", "1111");
            HomeActivity.dbConnection.Insert(new CustStatus { CustomerID = "A1", LastName = "ADAMS", TagCode = "1" });
            // AddDate uses the app's own format so the prepare step can read it back; these single
            // rows make every count below equal one.
            HomeActivity.dbConnection.Insert(new Customer { CustomerID = "A1", LastName = "ADAMS", AddDate = DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat) });
            AppHost.LaunchMain();
            AppHost.Run("start HelpActivity");
            var now = DateTime.Now;
            // The reset code interleaves the current date's digits: month M1M2, day D1D2 and year
            // Y1Y2 give M1 D1 Y1 M2 D2 Y2, so it only matches on the day the test runs.
            string m = now.ToString("MM"), d = now.ToString("dd"), y = now.ToString("yy");
            Assert.Contains("Toast: Pincode reset", EnterCode("" + m[0] + d[0] + y[0] + m[1] + d[1] + y[1]));
            Assert.Equal("5678", HomeActivity.dbConnection.Table<Admin>().First().AdminPinCode);
            EnterCode("prepare all data");
            // Preparing runs off the UI thread, so the test waits for the summary text instead of
            // reading it at once.
            AppHost.Until("Scans: 1\n\nCustomers: 1");
            Assert.Equal(1, HomeActivity.dbConnection.Table<ScansToServer>().Count());
            Assert.Equal(1, HomeActivity.dbConnection.Table<CustStatusToServer>().Count());
            // The summary dialog is closed first, so the next code entry can reach the About
            // button.
            AppHost.Run("dialog positive");
            EnterCode("prepare tag data");
            AppHost.Until("Tags: 1");
            Assert.Equal(1, HomeActivity.dbConnection.Table<TagsToServer>().Count());
        }

        [Fact]
        public void EnterCode_Config_ReconfiguresTheScanner()
        {
            AppHost.Start(opendb: true);
            AppHost.LaunchMain();
            AppHost.Run("start HelpActivity");
            Assert.Contains("Configuring barcode scanner...", EnterCode("config"));
            // Configuring shows a progress dialog; once the host is idle, waiting up to 10000 ms,
            // no dialog may remain on screen.
            Host.WaitIdle(10000);
            Assert.DoesNotContain("-- dialog", AppHost.Run("screen"));
        }

        [Fact]
        public void IDSentryEula_AcceptAndDeclineWriteTheDeviceSetting()
        {
            AppHost.Start(opendb: true);
            // Each button is pressed on a freshly started EULA screen and writes the Device row's
            // IDSentryEnabled: true for accept, false for decline.
            AppHost.Run("start IDSentryEULA", "tap btnIDSentryEULAAccept");
            Assert.True(HomeActivity.dbConnection.Table<Device>().First().IDSentryEnabled);
            AppHost.Run("start IDSentryEULA", "tap btnIDSentryEULADecline");
            Assert.False(HomeActivity.dbConnection.Table<Device>().First().IDSentryEnabled);
        }

        [Fact]
        public void IDSentryFragment_FirstTimeAndResultViews_LeadToIntroAndSpotFake()
        {
            AppHost.Start(opendb: true);
            // The contact screen opens with the EULA; declining it leaves the screen usable for
            // the icon taps below.
            AppHost.Run("start ContactDetailsActivity", "tap btnIDSentryEULADecline");
            // With no check result yet, the icon shows the getting-started view, which links to
            // the intro.
            Assert.Contains("tvIDSentryInfo TextView \"Getting started", AppHost.Run("tap ivIDSentry"));
            Assert.Contains("== IDSentryIntro ==", AppHost.Run("tap btnIDHowToSpot"));
            AppHost.Run("back", "tap btnIDSentryOk");
            // A stored result of 0 makes the icon open the result view instead, whose spot button
            // loads a page in a WebView.
            ContactDetailsActivity.CurrentIDSentryResult = 0;
            var spot = AppHost.Run("tap ivIDSentry", "tap btnIDSentryMainSpot");
            Assert.Contains("== MethodToSpotFake ==", spot);
            Assert.Contains("webView WebView page=", spot);
        }

        [Fact]
        public void CameraScreens_BarcodeTestTakesTheCode_PassportScreenOpensTheCamera()
        {
            AppHost.Start(opendb: true);
            // The scan is queued before the barcode-test screen starts; Pending being null
            // afterwards means that screen consumed it.
            AppHost.Run("scan 12345", "start MainActivity");
            Assert.Null(Scanner.Pending);
            var passport = AppHost.Run("start PassportScanActivity", "tap surfaceView1", "back");
            // Only the output between the tap and the back is checked, so a tap message printed at
            // any other point doesn't count.
            Assert.DoesNotContain("tvTapMessageBar", passport.Split("> back")[0].Split("> tap surfaceView1")[1]);
            Assert.DoesNotContain("Toast:", passport);
        }

        [Fact]
        public void PhotoGallery_ListsFreePicsThenSwitchesToPhotos()
        {
            AppHost.Start(opendb: true);
            // A tiny real JPEG in the free-pic folder gives the gallery exactly one free picture
            // to count.
            using (var picture = new SkiaSharp.SKBitmap(4, 4))
                File.WriteAllBytes(Path.Combine(App._freepicdir.AbsolutePath, "free1.jpg"), picture.Encode(SkiaSharp.SKEncodedImageFormat.Jpeg, 80).ToArray());
            Assert.Contains("tvNumberOfRecords TextView \"Free Pics: 1\"", AppHost.Run("start PhotoGalleryActivity"));
            Assert.Contains("tvNumberOfRecords TextView \"Photos: 0\"", AppHost.Run("tap btnSwitch"));
        }

        [Fact]
        public void PushMessage_ToastShown_MessageScreenOpens()
        {
            AppHost.Start(opendb: true);
            // The quoted first word is the sender; the toast joins sender and body with a spaced
            // colon.
            Assert.Contains("Toast: Door 2  :  Shift at 8", AppHost.Run("push \"Door 2\" Shift at 8"));
            string message = AppHost.Run("start ViewMessageActivity Sender=office MessageBody=hi");
            Assert.Contains("FeatureView2 TextView \"office\"", message);
            Assert.Contains("FeatureView3 TextView \"hi\"", message);
            // Back finishes the message screen, and with nothing under it no activity remains.
            Assert.Contains("== (no activity) ==", AppHost.Run("tap back"));
        }

        [Fact]
        public void KioskHomeAlias_StartsTheLogin()
        {
            // Started without the database, the kiosk alias still reaches the key entry login.
            AppHost.Start();
            Assert.Contains("== KeyEntry ==", AppHost.Run("start LorvazoActivity"));
        }

        [Fact]
        public void PassportButton_LaunchesTheMrzAppItCheckedFor()
        {
            AppHost.Start(opendb: true);
            const string mrzApp = "com.idscanner.almelinmrz.LaunchPassportScanner";
            // Registering the package makes the app's check for the MRZ app succeed, and
            // PassportOverFreePic turns the free-pic button into a Passport button that launches
            // that app.
            Host.OtherApps.Add(mrzApp);
            HomeActivity.dbConnection.Execute("UPDATE Device SET PassportOverFreePic = ?", true);
            var screen = AppHost.Run("start ContactDetailsActivity", "tap btnIDSentryEULADecline", "tap btnFreepic");
            Assert.Contains("btnFreepic Button \"Passport\"", screen);
            Assert.Contains("[intent for another app] Intent { act=" + mrzApp, screen);
        }
    }
}
