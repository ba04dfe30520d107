/*
 * Runs the app's network jobs (ID checks, problem reports, owner registration, update and MRZ
 * downloads, subscription and DL-check calls) against the ServiceProxy replacement that the host
 * sets as the device proxy. Background jobs print their results later, so most tests wait with
 * AppHost.Until instead of reading the output of the run that started them. A second replacement,
 * started lazily, gives different answers, and UseOffering switches the device to it; tests that
 * never call it keep the default replacement's answers. Dispose clears the customer that two tests
 * place on the static licence, so it does not reach later tests.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AamvaHandler;
using HostRuntime;
using QlmXamLicenseLib;
using Xunit;

namespace ElleZa.Tests
{
    // The jobs that call the outside servers, through their replacement (stubs/ServiceProxy) as the device's proxy.
    public class OutsideServersTests : IDisposable
    {
        // A licence of Maine, expired in 2022 (AddedFeaturesLogin's sample), as the scanner reads it.
        const string ExpiredLicence = "@\n\x1e\rANSI 636041040002DL00410227ZM02680007DLDAQ1234567\nDCSSMITH\nDDEN\nDACJANE\nDDFN\nDADL\nDDGN\nDCAC\nDCBB\nDCDNONE\nDBD03262018\nDBB04111949\nDBA04112022\nDBC2\nDAU064 in\nDAYHZ \nDAG8 EXAMPLE STREET\nDAIANYTOWN\nDAJME\nDAK049010000  \nDCFNONE\nDCGUSA\nDAW155\nDAZBR\nDCKF1808812345670101\rZMZMAN\r";

        // A second replacement offering version 99, this device's serial on the banned list and three DL-check calls
        // (one CA per process, so the device trusts it as it trusts the first).
        static readonly Lazy<ServiceProxy.ProxyServer> Offering = new Lazy<ServiceProxy.ProxyServer>(() =>
            ServiceProxy.ProxyServer.Start("--port", "0", "--version", "99", "--banned", "A1," + Android.OS.Build.Serial, "--calls", "3"));

        // A licence customer set behind the gate goes with the test.
        public void Dispose()
        {
            // qlmLicense is static and outlives the test; clearing its Customer keeps one test's
            // name or e-mail out of the next.
            if (QlmUpgradeActivity.qlmLicense != null) QlmUpgradeActivity.qlmLicense.Customer = null;
        }

        /// <summary>
        /// Points the device at the second replacement, starting it on first use; its URL and CA
        /// path then stay the same for the rest of the process.
        /// </summary>
        static void UseOffering() => Host.SetDeviceProxy(Offering.Value.Url, Offering.Value.CaPemPath);

        // The network work runs off the UI thread: waits until the printed output holds the text.
        static string Scan(string barcode)
        {
            Thread.Sleep(2000); // the scan screen takes one read per 1.25 s, and its resume counts as one
            // Latin-1 maps each char to one byte, so the barcode's control characters reach the
            // file unchanged; the scan command then reads the card from that file.
            File.WriteAllText(Path.Combine(Host.DeviceDir, "card.bin"), barcode, System.Text.Encoding.Latin1);
            return AppHost.Run("scan @" + Path.Combine(Host.DeviceDir, "card.bin"));
        }

        [Fact]
        public void IdCheck_AfterLicenceScan_ShowsTheVerdict_AndSendsAProblemReport()
        {
            AppHost.Start(opendb: true);
            AppHost.Run("start ContactDetailsActivity", "tap btnIDSentryEULAAccept");
            Scan(ExpiredLicence);
            // The check finishes off the UI thread; the yellow icon goes with a stored result of
            // 0.
            Assert.Contains("ivIDSentry ImageView img=sentryyellow", AppHost.Until("img=sentryyellow"));
            Assert.Equal(0, ContactDetailsActivity.CurrentIDSentryResult);

            // A long tap on the test control in the check's view sends the scanned data as a
            // problem report.
            AppHost.Run("tap ivIDSentry", "longtap ivSentryTest");
            AppHost.Until("Toast: Sending data to IDSentry");
        }

        [Fact]
        public void IdCheck_ServerUnreachable_ShowsBlueIconAndStillFillsTheForm()
        {
            // With the network off, the check can't reach its server: the icon turns blue, yet the
            // scanned fields are still filled in.
            AppHost.Start(network: false, opendb: true);
            AppHost.Run("start ContactDetailsActivity", "tap btnIDSentryEULAAccept");
            Scan(ExpiredLicence);
            AppHost.Until("img=sentryblue");
            Assert.Contains("tvLastName TextView \"SMITH\"", AppHost.Until("tvLastName TextView \"SMITH\""));
        }

        [Fact]
        public async Task ProblemReport_IsReceived_AndAnEmptyOneRefused()
        {
            AppHost.Start();
            var send = new SendDataToServer();
            // The same sender is reused, so the empty report has to set responseSuccess back to
            // false after the first call set it true.
            await send.SubmitProblemIdToIDSentry(ExpiredLicence);
            Assert.True(send.responseSuccess);
            Assert.Contains("\"received\":", send.ResponseFromServer);
            await send.SubmitProblemIdToIDSentry("");
            Assert.False(send.responseSuccess);
        }

        [Fact]
        public async Task AamvaRequest_ReadsTheVerdict_AndAFailedReply()
        {
            AppHost.Start();
            // The raw barcode goes with the key; the reply carries the verdict text, the parsed
            // customer and the per-field match results.
            ValidationResponse reply = await new AamvaRequest("key").RequestValidationWithRawData(ExpiredLicence);
            Assert.True(reply.SuccessfulRequest);
            Assert.Equal("Expired", reply.ResponseMessage);
            Assert.Equal(("SMITH", "ME"), (reply.CustomerInfo.LastName, reply.AamvaCheckResult.State));
            Assert.Equal(true, reply.AamvaCheckResult.drivers_license_number_match_indicator);

            // Fields with no birth date come back as Invalid, with the reason listed in Errors.
            ValidationResponse byFields = await new AamvaRequest("key").RequestValidationWithDriversLicense(new DriversLicense { DLNumber = "D1", LastName = "LEE" });
            Assert.StartsWith("Invalid: ", byFields.ResponseMessage);
            Assert.Contains("no valid date of birth", byFields.Errors);

            // An empty key gets a failed reply whose message starts with the not-successful
            // prefix.
            ValidationResponse refused = await new AamvaRequest("").RequestValidationWithRawData(ExpiredLicence);
            Assert.False(refused.SuccessfulRequest);
            Assert.StartsWith("Not Successful - ", refused.ResponseMessage);
        }

        [Fact]
        public void OwnerRegistration_IsSent_AndConfirmed_WhileTheLicenceStaysRefused()
        {
            AppHost.Start(opendb: true);
            // A licence loaded from nothing, whose customer has a name and no e-mail, so the
            // dialog fills in the name and asks for the address.
            QlmUpgradeActivity.qlmLicense = QlmLicense.LoadLicense(null, null, null);
            QlmUpgradeActivity.qlmLicense.Customer = new QlmXamLicenseLib.Customer { UserFullName = "Ann Lee" }; // as a licence with no e-mail would hold
            string screen = AppHost.Run("start UserInfoDialog", "tap btnOk");
            Assert.Contains("edtName EditText \"Ann Lee\"", screen);
            AppHost.Run("type edtEmail ann@bar.test", "tap btnRegister4");
            AppHost.Until("Toast: Registration Information Submitted");
            AppHost.Until("Toast: Email sent");
            // GetBoolean defaults to true here, so false means the submission wrote the UserUpdate
            // flag.
            Assert.False(Android.App.Application.Context.GetSharedPreferences("UserUpdate", Android.Content.FileCreationMode.Private).GetBoolean("UserUpdate", true));
            // Registration sends the owner's details but does not make the licence valid for this
            // serial.
            Assert.False(QlmUpgradeActivity.qlmLicense.IsLicenseValid(Android.OS.Build.Serial));
        }

        [Fact]
        public void FeatureRequest_IsSentFromHelpUpgrade()
        {
            AppHost.Start(opendb: true);
            QlmUpgradeActivity.qlmLicense = QlmLicense.LoadLicense(null, null, null);
            QlmUpgradeActivity.qlmLicense.Customer = new QlmXamLicenseLib.Customer { UserEmail = "ann@bar.test" };
            // With the customer's e-mail set, the upgrade dialog's neutral button opens the
            // address prompt, and confirming it sends the request.
            Assert.Contains("You can unlock additional features", AppHost.Run("start HelpActivity", "tap upgradeButton"));
            Assert.Contains("Enter Email", AppHost.Run("dialog neutral"));
            AppHost.Run("dialog positive");
            AppHost.Until("Toast: Email sent");
        }

        [Fact]
        public void UpdateCheck_OffersOnlyANewerVersion()
        {
            AppHost.Start(opendb: true);
            // The default replacement offers no newer version; after UseOffering it offers 99, so
            // the same button then leads to the download screen.
            Assert.Contains("Newest version currently installed", AppHost.Run("start HelpActivity", "tap checkUpdatesbutton"));
            UseOffering();
            AppHost.Run("dialog negative");
            string screen = AppHost.Run("tap checkUpdatesbutton");
            Assert.Contains("Toast: Newer version online", screen);
            Assert.Contains("There is a newer version of ElleZa available", screen);
            Assert.Contains("== DownloadUpdateActivity ==", AppHost.Run("dialog positive"));
        }

        [Fact]
        public void DownloadUpdate_TakesOnlyThisAppsPackage_ThenStartsTheInstaller()
        {
            AppHost.Start(opendb: true);
            AppHost.Run("start DownloadUpdateActivity");
            // The default download reaches 100% and enables Install, whose intent carries the APK
            // MIME type.
            string screen = AppHost.Until("Toast: Download Complete");
            Assert.Contains("tvProgress TextView \"100%\"", screen);
            Assert.Contains("installButton Button \"Install\"\n", screen.Replace("\r", ""));
            Assert.Contains("application/vnd.android.package-archive", AppHost.Run("tap installButton"));

            // A zip holding only a manifest that names another package is served as the APK by a
            // separate replacement, which the using declaration disposes when the test ends.
            string other = Path.Combine(Host.DeviceDir, "other.apk");
            using (var zip = ZipFile.Open(other, ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("AndroidManifest.xml").Open()))
                w.Write("<manifest package=\"com.example.other\" />");
            using var proxy = ServiceProxy.ProxyServer.Start("--port", "0", "--apk", other);
            Host.SetDeviceProxy(proxy.Url, proxy.CaPemPath);
            AppHost.Run("back", "start DownloadUpdateActivity");
            // A package other than this app's is refused, and Install stays disabled.
            Assert.Contains("installButton Button \"Install\" disabled", AppHost.Until("Toast: Unable To Download"));
        }

        [Fact]
        public void DownloadMrz_DownloadsThenInstallSetsTheMrzVersion()
        {
            AppHost.Start(opendb: true);
            AppHost.Run("start DownloadMRZActivity");
            AppHost.Until("Toast: Download Complete");
            Assert.Contains("application/vnd.android.package-archive", AppHost.Run("tap btnInstall"));
            // Install also records the MRZ app version in the Device row.
            Assert.Equal(4, HomeActivity.dbConnection.Table<Device>().First().MRZVersion);
        }

        [Fact]
        public async Task SubscriptionCalls_AFailedTransactionAfterASuccess_IsNoSuccess()
        {
            AppHost.Start(opendb: true);
            var send = new SendDataToSubscription();
            // One sender makes both calls: the failed transaction must clear the success set by
            // the account call, and its reply holds the 404.
            await send.GetUserAccountInfo("token", "door-user");
            Assert.True(send.responseSuccess);
            await send.SendEVSTransactionExternalRequest("token", new Newtonsoft.Json.Linq.JObject { ["accountId"] = Guid.NewGuid().ToString() });
            Assert.False(send.responseSuccess);
            Assert.Contains("404", send.ResponseFromServer);
        }

        [Fact]
        public void BannedDeviceList_IsStored_AndBlocksThisDevice()
        {
            AppHost.Start();
            UseOffering();
            // The database is opened only after the proxy switch, so the banned list fetched at
            // that point comes from the second replacement.
            AppHost.Run("opendb");
            // Home shows it, which the database gate keeps off the screen.
            bool blocked = false;
            // Polls up to 100 times, 100 ms apart, reading the open dialogs on the UI thread for
            // the blocking error message.
            for (int i = 0; i < 100 && !blocked; i++)
            {
                Thread.Sleep(100);
                Host.RunOnUi(() => blocked = Host.Dialogs.OfType<Android.App.AlertDialog>().Any(d => d.Message?.StartsWith("Error Code: 68") == true));
            }
            Assert.True(blocked);
            // Both serials on the second replacement's list are stored; the stored ones are
            // compared after sorting.
            Assert.Equal(new[] { "A1", Android.OS.Build.Serial }, HomeActivity.dbConnection.Table<BannedDevice>().ToList().Select(b => b.SerialNumber).OrderBy(s => s));
        }

        [Fact]
        public void AddedFeatures_SignIn_DlCheckColoursTheFields_AndDmvStatus()
        {
            AppHost.Start(opendb: true);
            UseOffering();
            // The second replacement grants 3 calls, which the user total shows after sign-in.
            AppHost.Run("start AddedFeaturesLogin", "tap LoginButton");
            AppHost.Until("etUserTotal EditText \"3\"");
            Scan(ExpiredLicence);
            AppHost.Run("tap UserButton");
            // The first lookup of the scanned person reports new; after the check below uses one
            // call, the second scan of the same licence reports existing.
            AppHost.Until("Toast: New");
            AppHost.Run("tap TestButton");
            string screen = AppHost.Until("etUserTotal EditText \"2\"");
            // Green backgrounds (ARGB FF008000) mark the fields the check matched.
            Assert.Contains("etID EditText \"1234567\" bg=#FF008000", screen);
            Assert.Contains("etSex EditText \"F\" bg=#FF008000", screen);
            Scan(ExpiredLicence);
            AppHost.Run("tap UserButton");
            AppHost.Until("Toast: Existing");
        }

        [Fact]
        public void AddedFeatures_NoCallsLeft_RunsNoCheck()
        {
            AppHost.Start(opendb: true);
            AppHost.Run("start AddedFeaturesLogin", "tap LoginButton");
            // The default replacement's account grants no calls, so the check button fills no
            // total and the output never mentions the transaction server.
            AppHost.Until("Successful Response from Account Server");
            string screen = AppHost.Run("tap TestButton", "wait 1");
            Assert.Contains("etUserTotal EditText\n", screen.Replace("\r", ""));
            Assert.DoesNotContain("TransactionServer", AppHost.Output.ToString());
        }
    }
}
