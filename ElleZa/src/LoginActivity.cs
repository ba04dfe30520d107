/*
 * Decides at launch whether the device holds a usable license, then opens the home screen, key
 * entry, an about screen or a no-key screen. OnCreate prepares shared settings and, on API 23 and
 * later, asks for permissions; the permission answer, or a direct call on older systems, runs
 * AfterPermissions. That method validates a stored license file, uses a key saved in a public
 * Documents text file, or asks the license server for a key bound to this device. The methods
 * share state through the static fields of QlmUpgradeActivity and the private "Key" preferences,
 * and a successful key path ends in TestScannerManager, which configures the barcode scanner
 * before opening HomeActivity.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Android.App;
using Android.Talrilor;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Telephony;
using Android.Util;
using Android.Widget;
using Newtonsoft.Json.Linq;
using static Android.Widget.ArrayAdapter;
using Math = System.Math;
using String = System.String;
namespace ElleZa
{
    [Activity(Label = "ElleZa", MainLauncher = true, ScreenOrientation = ScreenOrientation.Landscape, Theme = "@android:style/Theme.Light.NoTitleBar", LaunchMode = LaunchMode.SingleTop)]
    [IntentFilter(new[] { Android.Content.Intent.ActionMain }, Categories = new[] { Android.Content.Intent.CategoryLauncher })]

    public class LoginActivity : Activity
    {
        #region Properties
        public string reactivateUrl = "";
        // Private preferences named "Key" that hold "AVKey" and "RefreshLicense"; the initializer
        // uses the application context, so it already works before OnCreate runs.
        ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);
        // Requested in a single call by GetPermissionAsync; startup continues in
        // OnRequestPermissionsResult whichever of these are granted.
        readonly string[] Permissions =
                       {
                        Android.Manifest.Permission.Flashlight,
                        Android.Manifest.Permission.Internet,
                        Android.Manifest.Permission.WriteExternalStorage,
                        Android.Manifest.Permission.ReadExternalStorage,
                        Android.Manifest.Permission.ReceiveBootCompleted,
                        Android.Manifest.Permission.WakeLock,
                        Android.Manifest.Permission.DevicePower,
                        Android.Manifest.Permission.AccessWifiState,
                        Android.Manifest.Permission.ReadPhoneState,
                        Android.Manifest.Permission.Bluetooth,
                        Android.Manifest.Permission.SetAlarm,
                        Android.Manifest.Permission.ChangeWifiState,
                        Android.Manifest.Permission.Vibrate,
                        Android.Manifest.Permission.AccessCoarseLocation,
                        Android.Manifest.Permission.AccessFineLocation,
                        Android.Manifest.Permission.CaptureVideoOutput,     
                        Android.Manifest.Permission.Camera
                       };
        // Request code for the permission call; only an answer carrying this code continues
        // startup.
        const int RequestLocationId = 0;
        private Android.App.ProgressDialog progressdialog;

        #endregion
        public static bool GracePeriod;
        // Because GetPermissionAsync only issues the request, awaiting it returns at once, and the
        // rest of startup happens later in OnRequestPermissionsResult rather than here.
        protected override async void OnCreate(Bundle bundle)
        {
            // The settings manager is static, so it is created once per process and reused by
            // later instances of this activity.
            if (QlmUpgradeActivity.settingsManager == null)
            {
                QlmUpgradeActivity.settingsManager = new SettingsManager(this);
            }

            base.OnCreate(bundle);
            Xamarin.Essentials.Platform.Init(this, bundle);
            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.ActivationActivity);
            // Runtime permission requests exist from API 23; on older systems permissions are
            // granted at install, so startup goes straight on.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                await GetPermissionAsync();
            }
            else
            {
                AfterPermissions();
            }
        }

        // Every branch leads to another activity: the license-file branch and the failure branches
        // start it and call Finish here, while a successful key path hands off to
        // TestScannerManager, which finishes this activity once the scanner is configured.
        public void AfterPermissions()
        {
            // Both calls run before the static licenseFile is read below.
            QlmUpgradeActivity.GetSN(this);
            QlmUpgradeActivity.InitQlmLicense(this);
            if (!string.IsNullOrEmpty(QlmUpgradeActivity.licenseFile))
            {

                var valid = ValidateType();
                if (valid)
                {
                    StartActivity(typeof(HomeActivity));
                    Finish();
                }
                else
                {
                    StartActivity(typeof(KeyEntry));
                    Finish();
                }
            }
            else
            {
                // Besides reporting whether AVKey.txt exists, this sets the static avKeyTxtPath
                // and copies the file's key into preferences for ActivateLicense to read.
                var avKeyExists = CheckExistingAVKey();
                if (avKeyExists == false)
                {
                    // With no saved key, the server is asked for one tied to this device; true
                    // comes back only if a key arrived and ValidateType then accepted it.
                    var valid = RetrieveRequest(CreateRetrieveUrl());
                    if (valid)
                        TestScannerManager();
                    else
                    {
                        // When the server yields nothing, a device fingerprint saved in default
                        // preferences or in music.txt can still unlock the about screen.
                        if (CheckDeviceActivation())
                        {
                            StartAboutActivity();
                            Finish();
                        }
                        else
                        {
                            StartActivity(typeof(KeyEntry));
                            Finish();
                        }
                    }
                }
                else
                {
                    var valid = ValidateType();
                    if (valid)
                        TestScannerManager();
                    else
                    {
                        StartActivity(typeof(KeyEntry));
                        Finish();
                    }
                }
            }
        }
        // Returns the whole file as text; the reader is disposed before the text is returned.
        string LoadPublicKey(string filename)
        {
            string text;
            using (StreamReader fileStream = new StreamReader(filename))
            {
                text = fileStream.ReadToEnd();
            }

            return text;
        }
        // Activates online when the internet is reachable and "RefreshLicense" is true (it reads
        // as true until ActivateLicense succeeds and writes false); otherwise it checks the local
        // license. If the device clock differs from network time by more than two days it shows a
        // dialog and returns false: a clock 3 days ahead gives |-3| = 3 > 2 and the dialog, while
        // 1.5 days lets activation proceed.
        public bool ValidateType()
        {
            QlmUpgradeActivity.InternetCheck();
            var refresh = pref.GetBoolean("RefreshLicense", true);


            // The InternetCheck call above runs just before Internet is read here.
            if (QlmUpgradeActivity.Internet && refresh)
            {
                //activate
                var NET = QlmUpgradeActivity.CheckInternetTime();
                if (Math.Abs((DateTime.UtcNow - NET).TotalDays) > 2)
                {
                    // The dialog is posted to the UI thread and the method then falls through to
                    // return false.
                    RunOnUiThread(() =>
                    {
                        ShowTimeDifferenceMessage();
                    });
                }
                else
                    return ActivateLicense();
            }
            else
            {
                //local file - sustain gracefully
                return ValidateLicense();
            }
            return false;
        }
        // Re-reads the license and tests it against androidID; on success it shows any non-empty
        // validation text and returns true. An invalid license or any exception opens
        // NoKeyFoundActivity and returns false without finishing, so the caller decides what
        // follows.
        private bool ValidateLicense()
        {
            try
            {
                QlmUpgradeActivity.InitQlmLicense(this);


                if (QlmUpgradeActivity.qlmLicense.IsLicenseValid(QlmUpgradeActivity.androidID))
                {

                    if (QlmUpgradeActivity.qlmLicense != null && QlmUpgradeActivity.qlmLicense.ValidationResult != null && !string.IsNullOrEmpty(QlmUpgradeActivity.qlmLicense.ValidationResult.result))
                    {
                        Toast.MakeText(this, QlmUpgradeActivity.qlmLicense.ValidationResult.result, ToastLength.Long).Show();
                    }
                }
                else
                {
                    StartActivity(typeof(NoKeyFoundActivity));
                    return false;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                StartActivity(typeof(NoKeyFoundActivity));
                return false;
            }
            return true;
        }

        private void StartAboutActivity()
        {
            StartActivity(typeof(QlmAboutActivity));
        }

        private void StartUpdateInfoActivity()
        {
            StartActivity(typeof(UpdateInfoActivity));
        }

        // Sends the stored AVKey (empty if none was ever saved) together with the server URL,
        // computer key, device ID, product and version. An exception is shown as a toast and
        // counts as failure.
        private bool ActivateLicense()
        {
            bool result = false;
            //We need to locally store the avKey.
            string avKey = pref.GetString("AVKey", "");

            try
            {
                QlmUpgradeActivity.InitQlmLicense(this);

                result = QlmUpgradeActivity.qlmLicense.ActivateLicense(
                                                        QlmUpgradeActivity.licenseServerUrl,
                                                        avKey,
                                                        QlmUpgradeActivity.qlmLicense.ComputerKey,
                                                        QlmUpgradeActivity.androidID,
                                                        QlmUpgradeActivity.productID,
                                                        QlmUpgradeActivity.majorVersion,
                                                        QlmUpgradeActivity.minorVersion);
            }
            catch (Exception eX)
            {
                Toast.MakeText(this, eX.Message, ToastLength.Long).Show();

            }
            if (result)
            {
                // On success the license file is kept and RefreshLicense turned off, so later
                // ValidateType calls take the local path.
                QlmUpgradeActivity.settingsManager.SetLicenseFile(QlmUpgradeActivity.qlmLicense.LicenseFile);
                var prefEdit = pref.Edit();
                prefEdit.PutBoolean("RefreshLicense", false);
                prefEdit.Apply();
                pref = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);
                DisplayEnabledFeatures();
            }
            else if (!result)
            {
                // Deleting the saved key file makes the next launch's CheckExistingAVKey return
                // false, so a fresh key is requested from the server.
                if (File.Exists(QlmUpgradeActivity.avKeyTxtPath))
                {
                    Java.IO.File file = new Java.IO.File(QlmUpgradeActivity.avKeyTxtPath);
                    if (file.Exists())
                        file.Delete();
                    Finish();
                }
                else
                {
                    StartActivity(typeof(NoKeyFoundActivity));
                    Finish();
                }
            }
            return result;
        }
        // Checks feature values 1, 2, 4 and 8 of set 0 and appends one CRLF-ended line for each
        // that is enabled; with 1 and 4 on, the text is "Anti-Passback: Enabled\r\nPictures:
        // Enabled\r\n". The label keeps its old text when nothing is enabled or when the current
        // layout has no txtFeat view.
        private void DisplayEnabledFeatures()
        {
            string feats = string.Empty;
            //Anti-Passback: Enable / Disable
            if (QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 1))
            {
                feats += "Anti-Passback: Enabled" + "\r\n";
            }
            //Tagging: Enable / Disable
            if (QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 2))
            {
                feats += "Tagging: Enabled" + "\r\n";
            }
            //Pictures: Enable / Disable
            if (QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 4))
            {
                feats += "Pictures: Enabled" + "\r\n";
            }
            //Passport:Enable / Disable
            if (QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 8))
            {
                feats += "Passport: Enabled" + "\r\n";
            }
            TextView txtFeat = FindViewById<TextView>(Resource.Id.txtFeat);
            if (txtFeat != null)
            {
                if (!string.IsNullOrEmpty(feats))
                {
                    txtFeat.Text = feats;
                }
            }
        }

        private void DisplayAVKey()
        {
        }

        /// <summary>
        /// Continues start-up once the permission request has been answered
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="permissions"></param>
        /// <param name="grantResults"></param>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // grantResults is not inspected, so startup continues even when permissions are
            // denied.
            switch (requestCode)
            {
                case RequestLocationId:
                    {
                        AfterPermissions();
                        break;
                    }
            }
        }
        // Contains no await, so it completes synchronously once the request is issued; the answer
        // arrives later in OnRequestPermissionsResult.
        async Task GetPermissionAsync()
        {
            RequestPermissions(Permissions, RequestLocationId);
        }
        // Sets the static path to Documents/ElleZa/AVKey.txt even when the file is missing, so
        // ActivateLicense can later test and delete it. The file's contents are stored in "AVKey"
        // exactly as read, with no trimming.
        public bool CheckExistingAVKey()
        {
            Java.IO.File external = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments);
            QlmUpgradeActivity.avKeyTxtPath = System.IO.Path.Combine(external.Path, "ElleZa");
            QlmUpgradeActivity.avKeyTxtPath = System.IO.Path.Combine(QlmUpgradeActivity.avKeyTxtPath, "AVKey.txt");

            if (File.Exists(QlmUpgradeActivity.avKeyTxtPath))
            {
                var avKey = File.ReadAllText(QlmUpgradeActivity.avKeyTxtPath);
                var prefEdit = pref.Edit();
                prefEdit.PutString("AVKey", avKey);
                prefEdit.Apply();
                return true;
            }
            return false;
        }

        // Compares the default preference "deviceInfo" (read as "defaultValue" when absent) with a
        // freshly built fingerprint, both with spaces removed; if they differ, music.txt in the
        // public Music folder must match makeMusicInfo exactly.
        public bool CheckDeviceActivation()
        {
            ISharedPreferences preference = PreferenceManager.GetDefaultSharedPreferences(this);
            var deviceInfo = preference.GetString("deviceInfo", "defaultValue");


            string m_androidId = Android.Provider.Settings.Secure.GetString(ContentResolver, "android_id");
            var telManager = (TelephonyManager)this.GetSystemService(Context.TelephonyService);
            string uuid = "";
            try
            {
                // Falls back to a hash of the Android ID when DeviceId is null, and to the raw
                // Android ID when reading it throws, for example without phone-state permission.
                uuid = telManager.DeviceId;
                if (uuid == null)
                    uuid = Utils.HashString(m_androidId);
            }
            catch (Exception ignored)
            {
                uuid = Settings.Secure.GetString(ContentResolver,
                        Settings.Secure.AndroidId);
            }

            // string.Compare returns 0 only when both strings are equal.
            if (string.Compare(deviceInfo.Replace(" ", ""), makeDeviceInfo(m_androidId, uuid).Replace(" ", "")) == 0)
            {
                return true;
            }
            else
            {//license through music files
                var external = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryMusic);
                var musicTxtPath = System.IO.Path.Combine(external.Path, "music.txt");
                if (File.Exists(musicTxtPath))
                {
                    var deviceinfo = File.ReadAllText(musicTxtPath);
                    if (deviceinfo == makeMusicInfo())
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        // Builds the same fingerprint as the static overload but takes DeviceId with no fallback:
        // a null ID concatenates as an empty string, and an exception from DeviceId propagates to
        // the caller.
        public String makeDeviceInfo()
        {
            string m_androidId = Android.Provider.Settings.Secure.GetString(ContentResolver, "android_id");

            TelephonyManager telManager = (TelephonyManager)this.GetSystemService(Context.TelephonyService);
            string uuid = telManager.DeviceId;

            byte[] bytes = Encoding.ASCII.GetBytes(uuid + "5678" + m_androidId);

            byte[] hashBytes;
            using (var sha256 = new SHA256Managed())
            {
                hashBytes = sha256.ComputeHash(bytes);
            }

            // The 32 hash bytes read as UTF-16 give a 16-character string rather than hex, so it
            // is only useful for text comparison.
            string m_szDevIDShort = Encoding.Unicode.GetString(hashBytes);
            return m_szDevIDShort;
        }

        // Uses the same inputs as the device fingerprint but with a different separator and 250
        // chained SHA-256 rounds, each hashing the previous 32-byte digest; music.txt must contain
        // exactly the resulting 16-character string.
        public String makeMusicInfo()
        {
            string m_androidId = Android.Provider.Settings.Secure.GetString(ContentResolver, "android_id");

            TelephonyManager telManager = (TelephonyManager)this.GetSystemService(Context.TelephonyService);
            string uuid = "";
            try
            {
                uuid = telManager.DeviceId;
                if (uuid == null)
                    uuid = Utils.HashString(m_androidId);
            }
            catch (Exception ignored)
            {
                uuid = Settings.Secure.GetString(ContentResolver,
                        Settings.Secure.AndroidId);
            }

            byte[] bytes = Encoding.ASCII.GetBytes(uuid + "5679" + m_androidId);

            using (var sha256 = new SHA256Managed())
            {
                for (int i = 0; i < 250; i++)
                {
                    bytes = sha256.ComputeHash(bytes);
                }
            }

            var hashBytes = Encoding.Unicode.GetString(bytes);

            return hashBytes;
        }
        // The token from Hash is computed over this exact string, so changing the parameter order
        // or text changes the token.
        public string CreateRetrieveUrl()
        {
            string url = QlmUpgradeActivity.licenseServerUrl + "/RetrieveActivationKeyHttp?";
            url += "is_userdata1=" + QlmUpgradeActivity.androidID;
            url += "&is_vendor=" + QlmUpgradeActivity.vendorRetrieve + "&is_user=" + QlmUpgradeActivity.userRetrieve + "&is_pwd=" + QlmUpgradeActivity.pwdRetrieve + "&is_format=xml";
            return url;
        }
        // Returns false straight away without internet. Network UTC time becomes the timestamp
        // header, falling back to the device clock on any error, and a POST carries the HMAC token
        // of the URL. A non-empty ActivationKey in the reply is saved and then validated through
        // ValidateType, whose result is returned.
        public bool RetrieveRequest(string url)
        {
            if (QlmUpgradeActivity.InternetCheck() == false)
            {
                return false;
            }

            DateTime time = DateTime.UtcNow;
            try
            {
                HttpWebRequest requestTime = (HttpWebRequest)WebRequest.Create("http://worldtimeapi.org/api/timezone/Etc/UTC");
                HttpWebResponse response1 = (HttpWebResponse)requestTime.GetResponse();

                StreamReader sr = new StreamReader(response1.GetResponseStream(), Encoding.UTF8);
                //Get Time
                string Info = sr.ReadToEnd();
                JObject dynObj = JObject.Parse(Info);
                var dt = dynObj["utc_datetime"].ToString();
                sr.Close();

                string str = (string)dt;
                // Any offset in the returned text is applied before conversion, so UtcDateTime is
                // true UTC.
                time = DateTimeOffset.Parse(str).UtcDateTime;
            }
            catch (Exception)
            {
                time = DateTime.UtcNow;
            }

            // 24-hour format with no offset or fractional seconds.
            string timestamp = time.ToString("yyyy-MM-dd HH:mm:ss");

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Headers.Add("Qlm-Authentication-Token", Hash(url));
            webRequest.Headers.Add("Qlm-Timestamp", timestamp);
            webRequest.Method = "POST";
            // A non-success status makes GetResponse throw a WebException, which is not caught in
            // this method.
            HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
            string responseValue = string.Empty;

            StreamReader responseStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            responseValue = responseStream.ReadToEnd();
            responseStream.Close();

            string avKey = ReadAVKey(responseValue);
            if (string.IsNullOrEmpty(avKey) == false)
            {

                //Save the AVKey in a txt file in the public documents folder.
                //On the next launch the license can be activated with the AVKey from this text file.
                CreateAndActivate(avKey);
                // RefreshLicense is still true at this point unless an earlier activation wrote
                // false, so with internet up this activates using the key just stored.
                var valid = ValidateType();
                if (valid)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else return false;
        }
        // Delegates to the shared HMAC helper with the retrieval API key over the full URL, query
        // string included.
        public string Hash(string url)
        {
            //Authentication - The API key is combined with the URL to create an HMAC-SHA256 Hash in Base64-encoded format.
            //This hash must be in the HTTP header (Qlm-Authentication-Token). 
            // The key capability: one can authenticate who is making the web call without transmitting the key over the Internet.
            string hash = QlmUpgradeActivity.CalcHMACSHA256Hash(url, QlmUpgradeActivity.apiKeyRetrieve);
            return hash;
        }

        // The XmlResolver is null, so external resources are not resolved while loading. The first
        // ActivationKey element's inner text is returned; malformed XML, or no such element (the
        // indexer yields null and InnerText throws), ends in the catch and returns an empty
        // string.
        public string ReadAVKey(string xml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);
                XmlNodeList nodeAVKEY = xmlDoc.GetElementsByTagName("ActivationKey");
                string avKey = nodeAVKEY[0].InnerText;
                return avKey;
            }
            catch (Exception eX)
            {
                return "";
            }
        }

        // Stores the key in preferences and writes it to Documents/ElleZa/AVKey.txt, creating the
        // folder if needed and overwriting any earlier file, so the next launch's
        // CheckExistingAVKey finds it.
        private void CreateAndActivate(string avKey)
        {
            var prefEdit = pref.Edit();
            prefEdit.PutString("AVKey", avKey);
            prefEdit.Apply();

            Java.IO.File external = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments);
            string avKeyTxtPath = Path.Combine(external.Path,"ElleZa");
            Java.IO.File dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "ElleZa");
            if (!dir.Exists())
            {
                dir.Mkdirs();
            }
            avKeyTxtPath = Path.Combine(avKeyTxtPath, "AVKey.txt");
            using (StreamWriter writer = new StreamWriter(avKeyTxtPath, false))
            {
                writer.Write(avKey);
            }
        }

        // The dialog cannot be dismissed; its only button opens the system date settings and
        // finishes every activity in the task, so the app must be relaunched after the date is
        // corrected.
        public void ShowTimeDifferenceMessage()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this, 5);
            builder.SetMessage("The date on the device is very wrong. Please correct the date and re-launch ElleZa");
            builder.SetTitle("Incorrect Date and Time!");
            builder.SetCancelable(false);
            builder.SetPositiveButton("Change Date", delegate
            {
                this.StartActivity(new Intent("android.settings.DATE_SETTINGS"));
                FinishAffinity();
            });
            builder.Show();
        }

        // SHA-256 over the ASCII bytes of uuid, "5678" and the Android ID, with any non-ASCII
        // character encoded as '?'; the digest is read as UTF-16, as in the instance overload.
        public static string makeDeviceInfo(string m_androidId, string uuid)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(uuid + "5678" + m_androidId);

            byte[] hashBytes;
            using (var sha256 = new SHA256Managed())
            {
                hashBytes = sha256.ComputeHash(bytes);
            }

            string m_szDevIDShort = Encoding.Unicode.GetString(hashBytes);
            return m_szDevIDShort;
        }

        // Resets the scanner on a pool thread, shows a spinner, waits 4 s, disables all
        // symbologies and sets two parameters with 500 ms gaps, then dismisses the spinner and
        // opens HomeActivity, so it takes at least 5 s. An exception from GetDefaultInstance, or
        // one rethrown by awaiting Task.Run, shows a toast and opens HomeActivity the same way.
        private async void TestScannerManager()
        {
            try
            {
                ScanManager scanManager = ScanManager.GetDefaultInstance(this);
                await Task.Run(async () =>
                {
                    scanManager.ResetScan();

                    RunOnUiThread(() =>
                    {
                        // Actions posted with RunOnUiThread run in order on the UI thread, so this
                        // dialog exists before the closing action checks IsShowing.
                        progressdialog = new Android.App.ProgressDialog(this, 16974394);
                        progressdialog.SetCancelable(false);
                        progressdialog.Indeterminate = true;
                        progressdialog.SetMessage("Configuring barcode scanner...");
                        progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progressdialog.Show();
                    });
                    // Gives the reset time to take effect before settings are changed.
                    await Task.Delay(4000);


                    //disable all symbology and enable only two paramters that we need, always
                    scanManager.EnableAllSYM(false);//disable all symbols you need
                    await Task.Delay(500);
                    // Each call sets one parameter ID to the value 1; the ID and value arrays are
                    // parallel and must stay the same length.
                    int[] paramIDList = new int[1] { 740 };
                    int[] symValue = new int[1] { 1 };
                    scanManager.SetSYMValueInts(paramIDList, symValue);

                    await Task.Delay(500);
                    int[] paramIDList2 = new int[1] { 820 };
                    int[] symValue2 = new int[1] { 1 };
                    scanManager.SetSYMValueInts(paramIDList2, symValue2);
                    RunOnUiThread(() =>
                    {
                        if (progressdialog.IsShowing)
                        {
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                        }

                        Intent homeActivity = new Intent(this, typeof(HomeActivity));
                        // The same LockAll value is passed on the exception path below.
                        homeActivity.PutExtra("LockAll", false);
                        this.StartActivity(homeActivity);
                        Finish();
                    });
                }

                );
            }
            catch (Exception)
            {
                Toast.MakeText(this, "Command not compatible with this device.", ToastLength.Short).Show();
                Intent homeActivity = new Intent(this, typeof(HomeActivity));
                homeActivity.PutExtra("LockAll", false);
                this.StartActivity(homeActivity);
                Finish();
            }
        }
    }
}
