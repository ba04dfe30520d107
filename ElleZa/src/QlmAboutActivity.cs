/*
 * Runs the license activation flow when the screen opens. When online, OnCreate makes sure
 * QlmUpgradeActivity holds a license object. It then sets four feature flags by comparing
 * device-ID hashes with the SysInfo row in the encrypted database, and asks the license server for
 * an activation key built from those flags. That key is stored as AVKey in the "Key" preferences,
 * the license is activated with it, and the barcode scanner is configured before moving to
 * HomeActivity. When offline, or when a server call fails, SetAndCheckQlmCheckDate's stored
 * deadline chooses between the grace-period dialog and KeyEntry.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Telephony;
using Android.Widget;
using AndroidX.Core.App;
using SQLite.Net;
using SQLite.Net.Platform.SQLCipher.XamarinAndroid;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ElleZa
{
    [Activity(Label = "QlmAboutActivity",
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@android:style/Theme.Light.NoTitleBar",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class QlmAboutActivity : Activity
    {
        /// <summary>
        /// Created and shown on the UI thread in TestScannerManager, and dismissed there once
        /// configuration finishes.
        /// </summary>
        private ProgressDialog progressdialog;

        /// <summary>
        /// Builds a GetActivationKey query from QlmUpgradeActivity's product, version and account
        /// fields, and adds a feature list only if some flag is set. Each feature is appended as
        /// "0:&lt;bit&gt;;", so tagging plus images gives "&amp;is_features=0:2;0:4;". The whole
        /// response body is kept as the key.
        /// </summary>
        void CreateKey()
        {
            try
            {
                // Create request to server.
                string url = QlmUpgradeActivity.licenseServerUrl + "/GetActivationKey?is_productid=" + QlmUpgradeActivity.productID.ToString() +
                    "&is_majorversion=" + QlmUpgradeActivity.majorVersion.ToString() + "&is_minorversion=" + QlmUpgradeActivity.minorVersion.ToString() +
                    "&is_vendor=" + QlmUpgradeActivity.vendor + "&is_user=" + QlmUpgradeActivity.user + "&is_pwd=" + QlmUpgradeActivity.pwd;

                if (taggingFeature == true || passbackFeature == true || imagesFeature == true || passportFeature == true)
                    url += "&is_features=";
                if (passbackFeature)
                    url += "0:1;";
                if (taggingFeature)
                    url += "0:2;";
                if (imagesFeature)
                    url += "0:4;";
                if (passportFeature)
                    url += "0:8;";

                // GetResponse blocks the calling thread, which here is the UI thread. It throws
                // WebException on network failure or an error status, which lands in the catch
                // below.
                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse HttpWResp = (HttpWebResponse)HttpWReq.GetResponse();
                var responseString = string.Empty;
                StreamReader reader = new StreamReader(HttpWResp.GetResponseStream(), Encoding.UTF8);
                responseString = reader.ReadToEnd();

                reader.Close();

                string key = responseString;

                ISharedPreferencesEditor editor = pref.Edit();

                editor.PutString("AVKey", key);
                editor.Apply();
            }
            catch (System.Exception)
            {
                // Any failure falls back to the grace check: within the deadline the grace dialog
                // is shown and HomeActivity starts; past it the user is sent to KeyEntry.
                if (SetAndCheckQlmCheckDate()) // returns true while the grace period lasts.
                {
                    BuildGracePeriodDialog(); // needs to build response, alert dialog.
                    StartActivity(typeof(HomeActivity));
                    Finish();

                }
                else
                {
                    StartActivity(typeof(KeyEntry));
                    Finish();

                }
            }
        }

        /// <summary>
        /// Activates with the AVKey that CreateKey stored, or an empty key if none was stored,
        /// binding it to QlmUpgradeActivity.androidID; returns true only when the license call
        /// returns true.
        /// </summary>
        bool ActivateLicense()
        {
            bool result = false;

            // Retrieve AV key from Shared Preferences (pref).
            string key = (pref.GetString("AVKey", ""));

            Toast.MakeText(this, "Activating " + key, ToastLength.Long).Show();

            // Activate License
            try
            {
                // Relies on QlmUpgradeActivity.qlmLicense having been set by InitQlmLicense, which
                // OnCreate calls first when it is null.
                result = QlmUpgradeActivity.qlmLicense.ActivateLicense(QlmUpgradeActivity.licenseServerUrl, key, string.Empty,
                  QlmUpgradeActivity.androidID, QlmUpgradeActivity.productID, QlmUpgradeActivity.majorVersion, QlmUpgradeActivity.minorVersion);
            }
            catch (System.Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                if (SetAndCheckQlmCheckDate())
                {
                    BuildGracePeriodDialog(); // needs to build response, alert dialog.

                    StartActivity(typeof(HomeActivity));
                    Finish();
                }
                else
                {
                    StartActivity(typeof(KeyEntry));
                    Finish();
                }
            }

            // Save the Activation File.
            if (result)
            {
                // Persisting the license file lets InitQlmLicense reload the activated license on
                // a later start through settingsManager.GetLicenseFile.
                QlmUpgradeActivity.settingsManager.SetLicenseFile(QlmUpgradeActivity.qlmLicense.LicenseFile);
            }

            // Inform the user that the Application has been activated
            Toast.MakeText(this, QlmUpgradeActivity.qlmLicense.ValidationResult.result, ToastLength.Long).Show();


            return result;

        }


        /// <summary>
        /// Returns true only for full Internet access, so constrained or local-only access counts
        /// as offline. Unlike QlmUpgradeActivity.InternetCheck, it does not set the shared Internet
        /// flag.
        /// </summary>
        public bool InternetCheck()
        {

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;
            }

            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets each feature flag by comparing a hash of device identifiers with one SysInfo field.
        /// The Android ID, the device ID and both orders of their concatenation each go to a
        /// different field (TID, PID, IID, EID), so a flag is on only when the stored hash for that
        /// exact combination matches.
        /// </summary>
        public void CheckFeatures()
        {
            ISharedPreferences SP = PreferenceManager.GetDefaultSharedPreferences(this);
            string perms = SP.GetString("deviceInfo", "defaultValue");

            string android_id = Settings.Secure.GetString(base.ContentResolver, Settings.Secure.AndroidId);
            TelephonyManager telephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
            string imei = "";
            // The device ID falls back to a hash of the Android ID when it is null, and to the raw
            // Android ID when reading it throws, so the two fallbacks produce different strings
            // and thus different hashes.
            try
            {
                imei = telephonyManager.DeviceId;
                if (imei == null) imei = Utils.HashString(android_id);
            }
            catch (Exception)
            {
                imei = Settings.Secure.GetString(base.ContentResolver, Settings.Secure.AndroidId);
            }





            string mine = HomeActivity.makeHash("+" + android_id);
            string their = HomeActivity.makeHash("+" + imei);


            string mine2 = HomeActivity.makeHash("+" + android_id + imei);
            string their2 = HomeActivity.makeHash("+" + imei + android_id);


            SysInfo currentFeatures = getCurrentFeatures();

            taggingFeature = mine == currentFeatures.TID;
            passbackFeature = their == currentFeatures.PID;
            imagesFeature = mine2 == currentFeatures.IID;
            passportFeature = their2 == currentFeatures.EID;

        }

        /// <summary>
        /// Opens sqlcipher.db under HomeActivity's directory with the password from
        /// PinHandler.GetSVal, reads every SysInfo row, and closes the connection before returning
        /// the first row; a missing file or an empty table yields a new SysInfo.
        /// </summary>
        public SysInfo getCurrentFeatures()
        {
            string dbPath = Path.Combine(HomeActivity.getDirectoryPath(), "sqlcipher.db");

            if (System.IO.File.Exists(dbPath)) //connect to db if it exists
            {
                SQLiteConnection dbPassportConnection = new SQLiteConnection(new SQLitePlatformAndroid(PinHandler.GetSVal()), dbPath, true);
                var results = dbPassportConnection.Table<SysInfo>().ToList();

                dbPassportConnection.Close();

                if (results.Count == 0)
                {
                    return new SysInfo();
                }
                else
                {
                    return results[0];
                }

            }
            return new SysInfo();
        }



        /// <summary>
        /// Declared async void, so callers cannot await it; the await on Task.Run still brings
        /// exceptions from the background steps back into the catch below.
        /// </summary>
        private async void TestScannerManager()
        {

            try
            {
                Android.Talrilor.ScanManager scanManager = Android.Talrilor.ScanManager.GetDefaultInstance(this);
                // The steps run on a worker thread in a fixed order with pauses: reset, show the
                // spinner, wait 4 s, disable all symbologies, wait 0.5 s, set parameter 740 to 1,
                // wait 0.5 s, then set parameter 820 to 1. Dialog and navigation work goes back
                // through RunOnUiThread because Android views can be touched only from the UI
                // thread.
                await Task.Run(async () =>
                {
                    // Clear any previous config
                    scanManager.ResetScan();

                    RunOnUiThread(() =>
                    {
                        progressdialog = new ProgressDialog(this, 16974394);
                        progressdialog.SetCancelable(false);
                        progressdialog.Indeterminate = true;
                        progressdialog.SetMessage("Configuring barcode scanner...");
                        progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progressdialog.Show();
                    });

                    // wait while the scanner is locked
                    await Task.Delay(4000);

                    // Disable all symbologies
                    scanManager.EnableAllSYM(false);

                    // Wait while the configuration of the scanner is done
                    await Task.Delay(500);

                    // Enable the symbology with parameter 740
                    int[] paramIDList = new[] { 740 };
                    int[] symValue = new[] { 0x01 };
                    scanManager.SetSYMValueInts(paramIDList, symValue);

                    // Wait while the scanner is locked
                    await Task.Delay(500);

                    // Enable the setting with parameter 820
                    int[] paramIDList2 = new[] { 820 };
                    int[] symValue2 = new[] { 0x01 };
                    scanManager.SetSYMValueInts(paramIDList2, symValue2);

                    // Go back to home
                    RunOnUiThread(() =>
                    {
                        progressdialog.Hide();
                        progressdialog.Dismiss();
                        Intent homeActivity = new Intent(this, typeof(HomeActivity));
                        homeActivity.PutExtra("LockAll", false);
                        this.StartActivity(homeActivity);
                        Finish();
                    });

                });

            }
            catch (Exception)
            {
                // Whether the scanner manager cannot be obtained or a step throws, the app still
                // goes to HomeActivity with LockAll false, just as on success.
                Toast.MakeText(this, "Command not compatible with this device.", ToastLength.Short).Show();
                Intent homeActivity = new Intent(this, typeof(HomeActivity));
                homeActivity.PutExtra("LockAll", false);
                this.StartActivity(homeActivity);
                Finish();
            }
        }
        /// <summary>
        /// Replaces the shared qlmLicense with a new QlmLicense, then shows a non-cancellable alert
        /// giving the stored deadline date with its time of day cut off. Pressing OK sets
        /// LoginActivity.GracePeriod and moves to HomeActivity.
        /// </summary>
        public void BuildGracePeriodDialog()
        {
            QlmUpgradeActivity.qlmLicense = new QlmXamLicenseLib.QlmLicense();

            string dt = QlmUpgradeActivity.settingsManager.GetQlmCheckDate();
            // DateTime.Parse uses the current culture, matching the culture-dependent ToString
            // that SetAndCheckQlmCheckDate stored; a culture change between the two can make this
            // parse fail.
            DateTime dtS = DateTime.Parse(dt);
            dtS = dtS.Date;

            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            AlertDialog alert = dialog.Create();
            alert.SetCancelable(false);
            alert.SetTitle("Could Not Reach Activation Server");
            alert.SetMessage("VelraTor ElleZa Activation Server Could Not be Reached.\nThis Device Must Connect before " + dtS.ToString() + ".\nIf you have a Firewall in Place, Please Whitelist the following URL: velrator.example");
            alert.SetButton("OK", (c, ev) =>
            {
                //Go to next screen, like home.
                LoginActivity.GracePeriod = true;
                StartActivity(typeof(HomeActivity));
                Finish();
                alert.Cancel();
            });
            alert.Show();
        }


        /// <summary>
        /// Stores a deadline of now plus seven days only when none is stored yet, so later calls
        /// keep the first deadline. It returns true while the current time is strictly before that
        /// deadline. A first call at 10:00 on day D sets the deadline to D+7 at 10:00, and from
        /// that instant on it returns false. The time comes from CheckInternetTime, which can fall
        /// back to the device clock.
        /// </summary>
        public bool SetAndCheckQlmCheckDate()
        {
            DateTime currentDate = QlmUpgradeActivity.CheckInternetTime();

            // if QLMDate does not exist or we are given another 7 day grace period.
            if (!(QlmUpgradeActivity.settingsManager.GetQlmCheckDate() != null && QlmUpgradeActivity.settingsManager.GetQlmCheckDate() != string.Empty) || QlmUpgradeActivity.settingsManager.GetQlmCheckDate() == "")
            {
                // set the QLM checkDate to current date + 7 days
                DateTime newDate = currentDate.AddDays(7);
                string newDateS = newDate.ToString();
                QlmUpgradeActivity.settingsManager.SetQlmCheckDate(newDateS);
            }

            // Get 7 day trigger time and see if it has expired.
            string dt = QlmUpgradeActivity.settingsManager.GetQlmCheckDate();
            DateTime dtS = DateTime.Parse(dt);

            int result = System.DateTime.Compare(currentDate, dtS);

            //-1 if currentDate is before dtS which lets the customer use the app.
            if (result < 0)
            {
                return true;
            }
            return false;// Customer can no longer use the app.

        }

        /// <summary>
        /// Private preferences file "Key" that carries AVKey from CreateKey to ActivateLicense; it
        /// is opened from the application context when the activity object is constructed.
        /// </summary>
        private ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);

        /// <summary>
        /// Feature flags written by CheckFeatures and read by CreateKey to build the is_features
        /// list; all start false.
        /// </summary>
        public bool taggingFeature = false;
        public bool passbackFeature = false;
        public bool imagesFeature = false;
        public bool passportFeature = false;

        // Called when the Activity is first created.
        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Create views and define their layout
            SetContentView(Resource.Layout.QlmAbout);

            // Uses the static check, which also records the result in QlmUpgradeActivity.Internet.
            bool connectedToInternet = QlmUpgradeActivity.InternetCheck();

            if (connectedToInternet)
            {
                ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);

                // Init License
                if (QlmUpgradeActivity.qlmLicense == null)
                {
                    QlmUpgradeActivity.InitQlmLicense(this);
                }

                // Order matters: the flags from CheckFeatures feed the URL in CreateKey, and
                // ActivateLicense reads the AVKey that CreateKey saves.
                CheckFeatures();

                CreateKey();

                // Activate License
                ActivateLicense();

                // Setting up the Driver and PDF417 Symbology
                TestScannerManager();
            }
            else
            {
                // Offline, the grace deadline decides: within it the grace dialog leads to
                // HomeActivity, after it KeyEntry replaces this screen.
                if (SetAndCheckQlmCheckDate())
                {
                    BuildGracePeriodDialog();
                }
                else
                {
                    StartActivity(typeof(KeyEntry));
                    Finish();
                }
            }
        }
    }
}
