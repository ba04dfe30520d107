/*
 * Checks the settings screens through the app host: each test starts the app with its database
 * open, drives screens with text commands, then reads the Device row or another table to see what
 * a control wrote. Scan then shows how the saved settings change the scan screen and what gets
 * stored. The command "check" flips a toggle rather than setting it, so several asserts expect
 * False after a check on a control that starts on. Some Device fields are strings holding "True"
 * or "False" and others are bools, so the expected tuples mix both.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ElleZa.Tests
{
    // Settings: the PIN gate, basic configuration, advanced options, kept fields, setup utilities, server mode.
    public class SettingsTests
    {
        // Jane Smith (Maine, born 1949), valid until 2032, in the Launcher's escapes.
        const string License = @"\x40\n\x1e\rANSI 636041040002DL00410227ZM02680007DLDAQ1234567\nDCSSMITH\nDDEN\nDACJANE\nDDFN\nDADL\nDDGN\nDCAC\nDCBB\nDCDNONE\nDBD03262018\nDBB04111949\nDBA04112032\nDBC2\nDAU064 in\nDAYHZ \nDAG8 EXAMPLE STREET\nDAIANYTOWN\nDAJME\nDAK049010000  \nDCFNONE\nDCGUSA\nDAW155\nDAZBR\nDCKF1808812345670101\rZMZMAN\r";

        /// <summary>
        /// Reads the first Device row again on each call, so it sees writes made since the last
        /// read.
        /// </summary>
        static Device Device() => HomeActivity.dbConnection.Table<Device>().First();

        // A scan on the scan screen; the scan is kept by a task of its own, given time to finish.
        static string Scan()
        {
            // The EULA is accepted first so the scan screen is ready for the read.
            AppHost.Run("start ContactDetailsActivity", "tap btnIDSentryEULAAccept");
            Thread.Sleep(2000); // a read within 1.25 s of the screen's own is a double scan
            AppHost.Run("scan " + License);
            // Waits at most 40 times at 50 ms, about 2 s, for the first Customer row; when data is
            // not saved it runs the whole time and returns anyway.
            for (int i = 0; i < 40 && HomeActivity.dbConnection.Table<Customer>().Count() == 0; i++) Thread.Sleep(50);
            return AppHost.Run("screen");
        }

        /// <summary>
        /// Opens the setup screen on each call, so a refused PIN leaves the next call starting from
        /// the same place.
        /// </summary>
        static string Pin(string button, string pin) => AppHost.Run("start SetupActivity", "tap " + button, "type etPincode " + pin, "dialog positive");

        [Fact]
        public void PinGate_RefusesAWrongPin_ChangedPinOpens()
        {
            AppHost.Start(opendb: true);
            // The starting PIN is 5678; 1111 is refused with a toast.
            Assert.Contains("Toast: Incorrect pin", Pin("btnChangeConfiguration", "1111"));
            Assert.Contains("== ConfigurationBasicActivity ==", Pin("btnChangeConfiguration", "5678"));

            const string change = "tap changePincodeButton";
            // The change dialog checks the current PIN first, then refuses a mismatched repeat
            // even when the current PIN is right.
            Assert.Contains("Current pincode is incorrect", AppHost.Run("start AdvancedOptionsActivity", change, "type currentPincode 1111", "type newPincode 1234", "type reenterPincode 1234", "dialog positive"));
            Assert.Contains("New pincodes do not match", AppHost.Run(change, "type currentPincode 5678", "type newPincode 1234", "type reenterPincode 4321", "dialog positive"));
            Assert.Contains("Pincode changed", AppHost.Run(change, "type currentPincode 5678", "type newPincode 1234", "type reenterPincode 1234", "dialog positive"));
            // The old PIN no longer opens the gated screens, and the new one does.
            Assert.Contains("Toast: Incorrect pin", Pin("btnUpdateDatabase", "5678"));
            Assert.Contains("== ManageDatabaseActivity ==", Pin("btnUpdateDatabase", "1234"));
        }

        [Fact]
        public void BasicConfiguration_EachControlWritesDevice_AndTheScanScreenFollows()
        {
            AppHost.Start(opendb: true);
            // The alcohol toggle, flipped once, ends off; the tobacco one, flipped twice, ends on.
            // Spinner indexes 0 and 1 give ages 18 and 19.
            AppHost.Run("start ConfigurationBasicActivity", "check tgEnableAlcAge", "select spinnerAlcAge 0", "check tgEnableTobAge", "check tgEnableTobAge",
                "select spinnerTobAge 1", "check tgEnableDoNotSave", "type volumeBar 40", "tap btnChangeDimTime");
            Device device = Device();
            Assert.Equal(("False", 18, "True", 19, "True", 40), (device.AlcoholAgeCheck, device.AlcoholAge, device.TobaccoAgeCheck, device.TobaccoAge, device.DoNotSaveData, device.Volume));
            // The dim-time button opens the system display settings instead of a screen of the
            // app.
            Assert.Contains("act=android.settings.DISPLAY_SETTINGS", AppHost.Output.ToString());

            string screen = Scan();
            // With the alcohol check off its icon is absent, and with do-not-save on no Customer
            // row is kept.
            Assert.DoesNotContain("ivAlcoholIcon", screen);
            Assert.Contains("ivTobaccoIcon ImageView img=oktobacco", screen);
            Assert.Equal(0, HomeActivity.dbConnection.Table<Customer>().Count());
        }

        [Fact]
        public void TaggingAndAntiPassback_LockedWithoutTheLicence_WriteDeviceBehindIt()
        {
            AppHost.Start(opendb: true);
            string locked = AppHost.Run("start ConfigurationBasicActivity");
            // Without the feature flags both toggles show on but disabled.
            Assert.Contains("tgEnableTagCheck ToggleButton [x] disabled", locked);
            Assert.Contains("tgEnableAntiPassback ToggleButton [x] disabled", locked);

            HomeActivity.Feature_Tagging = HomeActivity.Feature_Passback = true;
            AppHost.Run("start ConfigurationBasicActivity", "check tgEnableTagCheck", "check tgEnableAntiPassback", "select spinnerTimeAntiPassback 5");
            Device device = Device();
            // With the flags set, each check flips its toggle off, and spinner index 5 gives a
            // passback time of 24.
            Assert.Equal(("False", "False", 24), (device.TagEnable, device.AntipassbackEnable, device.AntipassbackTime));
        }

        [Fact]
        public void AdvancedOptions_EachControlAndDialogWritesDevice()
        {
            AppHost.Start(opendb: true);
            // One chain sets auto-delete and auto-export in their dialogs, then enters a re-read
            // delay that does not parse; its output is kept to look for the home chooser later.
            string shown = AppHost.Run("start ConfigurationBasicActivity", "tap btnAdvanced",
                "tap autoDeleteButton", "check enableAutoDelete", "type autodeleteSpan 30", "check deleteCustomersCheckbox", "dialog positive",
                "tap autoExportButton", "check autoexportSwitchScans", "select autoexportScanSpinner 1", "dialog positive",
                "check toggleContinuousScanMode", "type etReReadDelay x");
            // Continuous scan stays off while its settings don't parse.
            Assert.Contains("toggleContinuousScanMode ToggleButton [ ]", AppHost.Run("dialog positive"));
            // With a delay that parses, the same dialog now turns continuous scan on with 5 and
            // 20.
            shown += AppHost.Run("check toggleContinuousScanMode", "type etReReadDelay 5", "type etContinuousScanTimeout 20", "dialog positive",
                "check toggleGrandfatherPrimaryAge", "type age 18", "dialog positive",
                "check toggleSignatureEnabled", "type etSignature Sign here", "dialog positive",
                "check soundTypeToggle", "check toggleKioskMode", "check toggleEnableScreenFlip", "check toggleUseEnhancedOnlineCheck",
                "select primaryAgeType 2", "select secondaryAgeType 3", "select spinnerClearScreen 2", "check toggleDontPlayHappyBirthday",
                "check toggleAutoUpdateBannedVIP", "check togglePincodeProtectData", "check toggleEnableCamera", "check toggleGetLocation", "check toggleUseForLeadCapture",
                "check toggleDisableChallengeQuestions", "check toggleSaveMRZEntirePic", "check togglePincodeProtectTagging", "check toggleOnlyContinuousScanWhenFlipped");
            Device d = Device();
            // Auto-delete keeps 30 days and customers, while tagged customers stay off.
            Assert.Equal(("True", 30, true, false), (d.AutoDelete, d.AutoDeleteDays, d.AutoDeleteCustomers, d.AutoDeleteTaggedCustomers));
            // Scan-export index 1 gives 7; the customer export, never touched, keeps false and 30.
            Assert.Equal((true, 7, false, 30), (d.AutoExportScans, d.AutoExportScansTime, d.AutoExportCustomers, d.AutoExportCustomersTime));
            Assert.Equal((true, 5, 20), (d.ContinuousScanMode, d.ReScanDelay, d.ContinuousTimeOut));
            Assert.Equal((true, 18, true, "Sign here"), (d.PrimaryAgeGrandfatherEnabled, d.PrimaryAgeGrandfatherAge, d.SignatureEnabled, d.SignaturePrompt));
            // The sound toggle switches the type to Voice; the online check, on before, is flipped
            // off.
            Assert.Equal(("Voice", true, true, false), (d.SoundType, d.KioskMode, d.EnableScreenOrientation, d.OnlineCheck));
            // Age-type indexes 2 and 3 give Dispensary and Vape, and clear-screen index 2 gives
            // 10.
            Assert.Equal(("Dispensary", "Vape", 10, true), (d.PrimaryAgeType, d.SecondaryAgeType, d.AutoClearScreen, d.DontPlayHappyBirthday));
            Assert.Equal(("True", true, "True", "True", true), (d.AutoCheckBannedVIP, d.PincodeProtectData, d.NetMode, d.GetLocation, d.LeadCapture));
            Assert.Equal((true, true, true, false), (d.DisableChallengeQuestions, d.SaveMRZEntirePic, d.PincodeProtectTagging, d.OnlyContinuousScanWhenFlipped));
            // Kiosk mode opens the home chooser.
            Assert.Contains("[intent for another app] Intent { act=android.intent.action.MAIN cat=[android.intent.category.HOME] }", shown);
            // The basic screen, reached by back, titles its primary check with the new age type.
            Assert.Contains("Dispensary Age Check", AppHost.Run("back"));
        }

        [Fact]
        public void QuantityTracker_SaveSetsTheTimeFrame_CancelTurnsItOff_OptionsExportAndDelete()
        {
            AppHost.Start(opendb: true);
            // Saving the dialog with spinner index 2 turns tracking on with a time frame of 4.
            AppHost.Run("start AdvancedOptionsActivity", "check toggleEnableQuantityTracker", "select quantityTrackerSpinner 2", "dialog positive");
            Assert.Equal((true, 4), (Device().TrackQuantity, Device().QuantityTimeFrame));
            // This check turns tracking off; the next turns it on again and its dialog is
            // cancelled.
            AppHost.Run("check toggleEnableQuantityTracker");
            Assert.Contains("toggleEnableQuantityTracker ToggleButton [ ]", AppHost.Run("check toggleEnableQuantityTracker", "dialog negative"));
            Assert.False(Device().TrackQuantity);

            HomeActivity.dbConnection.Insert(new QuantityTracker { LastName = "SMITH", FirstName = "JANE", Quantity = 3, Note = "n", CustomerID = "ME1234567" });
            // Options followed by positive twice exports the tracker rows to a CSV file in the app
            // directory.
            Assert.Contains("AlmeLin Quantity Tracker Export", AppHost.Run("tap btnQuantityOptions", "dialog positive", "dialog positive"));
            // Single fails unless exactly one export file exists.
            string csv = Directory.GetFiles(HomeActivity.getDirectoryPath(), "QuantityTracker_*.csv").Single();
            // Each exported row starts with last name, then first name.
            Assert.StartsWith("SMITH,JANE,", File.ReadAllText(csv));
            // Neutral opens the delete prompt, where negative keeps the row and positive deletes
            // it.
            AppHost.Run("tap btnQuantityOptions", "dialog neutral", "dialog negative");
            Assert.Equal(1, HomeActivity.dbConnection.Table<QuantityTracker>().Count());
            AppHost.Run("tap btnQuantityOptions", "dialog neutral", "dialog positive");
            Assert.Equal(0, HomeActivity.dbConnection.Table<QuantityTracker>().Count());
        }

        [Fact]
        public void KeptFields_TogglesWriteLimitCollection_AndTheNextScanKeepsOnlyThose()
        {
            AppHost.Start(opendb: true);
            // Turning limit collection on first shows a warning, which is accepted just below.
            Assert.Contains("WARNING!", AppHost.Run("start AdvancedOptionsActivity", "check toggleLimitCollection"));
            AppHost.Run("dialog positive", "check toggle_address", "check toggle_dob", "check toggle_hair", "check toggle_dl_issue");
            LimitCollection kept = HomeActivity.dbConnection.Table<LimitCollection>().First();
            // Each check flips a kept field off, while city, untouched, stays kept.
            Assert.Equal((false, false, false, false, true), (kept.Address1, kept.DOB, kept.HairColor, kept.DocIssueDate, kept.City));
            Assert.Equal("True", Device().LimitCollection);

            string screen = Scan();
            Assert.Contains("tvCity TextView \"ANYTOWN\"", screen);
            // A field that is not kept shows as an empty line in the screen dump.
            Assert.Contains("tvAddress TextView\n", screen);
            Assert.Contains("tvAge TextView\n", screen);
            CustStatus customer = HomeActivity.dbConnection.Table<CustStatus>().First();
            // Fields that are not kept are stored as empty strings in both the customer status and
            // the scan record, while kept ones such as city and eye colour are saved.
            Assert.Equal(("", "ANYTOWN", ""), (customer.Address1, customer.City, customer.DOB));
            Customer scan = HomeActivity.dbConnection.Table<Customer>().First();
            Assert.Equal(("", "", "HZ"), (scan.HairColor, scan.DLIssueDate, scan.EyeColor));
        }

        [Fact]
        public void SetupUtilities_OpenTheSystemSettings_AndResetTheCounterAfterConfirming()
        {
            AppHost.Start(opendb: true);
            // The counter is set through SQL so the reset has a value to clear.
            HomeActivity.dbConnection.Execute("UPDATE Device SET CardCount = ?", 7);
            // The update-tag button opens the Wi-Fi settings, and the cancelled reset leaves the
            // counter at 7.
            string shown = AppHost.Run("start SetupActivity", "tap btnDateTimeSettings", "tap btnUpdateTag", "tap btnResetScanCounter", "dialog negative");
            Assert.Contains("act=android.settings.DATE_SETTINGS", shown);
            Assert.Contains("act=android.settings.WIFI_SETTINGS", shown);
            Assert.Equal(7, Device().CardCount);
            // Tapping reset asks for confirmation before anything is cleared.
            Assert.Contains("Are you sure you want to clear the scan counter?", AppHost.Run("tap btnResetScanCounter"));
            AppHost.Run("dialog positive");
            Assert.Equal(0, Device().CardCount);
        }

        [Fact]
        public void ServerMode_LocksTheControlsItSetsAndSaysSo()
        {
            // The using block stops the server; only the account is passed, with no config.
            using (var server = SyncServer.Server.Start(0, "--account", "demo:demo"))
            {
                AppHost.Start(opendb: true);
                // The login runs from the basic screen through Advanced, so back returns to the
                // basic screen below.
                AppHost.Run("start ConfigurationBasicActivity", "tap btnAdvanced", "tap toggleNetworkConnect", "tap tbServerType",
                    "type etUserName demo", "type etPassword demo", "type etAddress " + server.Url, "tap testButton", "tap saveButton");
                string advanced = AppHost.Run("screen");
                // In server mode these toggles show off and disabled.
                Assert.Contains("toggleLimitCollection ToggleButton [ ] disabled", advanced);
                Assert.Contains("toggleEnableQuantityTracker ToggleButton [ ] disabled", advanced);
                string basic = AppHost.Run("back");
                // Back on the basic screen, a toast says settings are locked, and the do-not-save
                // and alcohol toggles show disabled in their current states.
                Assert.Contains("Toast: Settings disabled when in Server mode.", basic);
                Assert.Contains("tgEnableDoNotSave ToggleButton [ ] disabled", basic);
                Assert.Contains("tgEnableAlcAge ToggleButton [x] disabled", basic);
            }
        }
    }
}
