/*
 * Holds license settings and shared license state as static members used across activities: the
 * server URL, product and version numbers, public key and account fields. It also holds the loaded
 * QlmLicense, the SettingsManager and the device serial. InitQlmLicense has to run before code
 * that reads qlmLicense or settingsManager, since both start null. The helpers report network
 * access, fetch the current UTC time with a device-clock fallback, and compute HMAC-SHA256 hex
 * digests.
 */
using System;
using System.IO;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using QlmXamLicenseLib;
using SQLite.Net;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.OS;
using System.ServiceModel;
using Android.Widget;
using Xamarin.Essentials;
using Task = System.Threading.Tasks.Task;


namespace ElleZa
{
    public class QlmUpgradeActivity
    {
        public static string licenseServerUrl = "https://licenseserver.velrator.example/qlmservice.asmx";
        public static int productID = 13;
        public static int majorVersion = 1; // Increment this value when a major change is made to your software.
        public static int minorVersion = 0; // Increment this value when a minor change is made to your software.
        /// <summary>
        /// RSA public key in XML form, passed to QlmLicense.LoadLicense together with the license
        /// file.
        /// </summary>
        private static string publicKey = "<RSAKeyValue><Modulus>0o8N7EMXXbGFpLotWrStLDbttid/dmcP4sQMvwCK1Ks0sOZEwLyhzJ3li9mNZw9mI9Fqa4YDyTx9Al8rQmIRtNxlnYW044VL+JclJftYBnq+XxlrRaQckWkZLAxuGw2CRdTDUryOavy7wIuauu1uuvuM6pkfxmApqkUzQ19cynU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public static bool Internet = false;
        

        /// <summary>
        /// Reads the hardware serial into both androidID and id: Build.Serial on API level 26 and
        /// below, Build.GetSerial above it, requesting READ_PHONE_STATE first when it is not
        /// granted.
        /// </summary>
        public static string GetSN(Activity activity)
        {
            BuildVersionCodes sdkVersion = Build.VERSION.SdkInt;
            // BuildVersionCodes.O is API level 26, and Build.Serial is used up to and including
            // it.
            if (sdkVersion <= BuildVersionCodes.O)
            {
                androidID = Build.Serial;
                id = androidID;
                return androidID;
            }
            if (activity.CheckSelfPermission(Android.Manifest.Permission.ReadPhoneState) == Permission.Granted)
            {
                androidID = Build.GetSerial();
                id = androidID;
            }
            else
            {
                //Only ask for these permissions on runtime when absolutely necessary
                AndroidX.Core.App.ActivityCompat.RequestPermissions(activity, new[] { Android.Manifest.Permission.ReadPhoneState }, 0);
                androidID = Build.GetSerial();
                id = androidID;
            }

            return androidID;
        }
        public static string vendor = "Bluesnap";
        public static string user = "LICENSE_USER_PLACEHOLDER";
        public static string pwd = "LICENSE_PASSWORD_PLACEHOLDER";

        public static string vendorRetrieve = "Regnow";

        public static string userRetrieve = "RETRIEVE_USER_PLACEHOLDER";

        public static string pwdRetrieve = "RETRIEVE_PASSWORD_PLACEHOLDER";

        public static string apiKeyRetrieve = "API_KEY_PLACEHOLDER";


        /// <summary>
        /// Default license file name, which InitQlmLicense replaces with the value from
        /// SettingsManager.
        /// </summary>
        public static string licenseFile = "qlmLicense.xml";

        public static QlmLicense qlmLicense = null;
        public static SettingsManager settingsManager = null;
        public static string androidID = string.Empty;
        public static string id = string.Empty;

        /// <summary>
        /// Creates settingsManager once and refreshes the serial by the same API-level split as
        /// GetSN, but without a permission check. It then loads the stored license file bound to
        /// that serial. Any exception is shown as a toast and leaves qlmLicense as it was, possibly
        /// null.
        /// </summary>
        public static void InitQlmLicense(Context context)
        {
            try
            {
                if (settingsManager == null)
                {
                    settingsManager = new SettingsManager(context);
                }
                BuildVersionCodes sdkVersion = Build.VERSION.SdkInt;
                if (sdkVersion <= BuildVersionCodes.O)
                {
                    androidID = Build.Serial;
                    id = androidID;
                }
                else
                {
                    androidID = Build.GetSerial();
                    id = androidID;
                }

                licenseFile = settingsManager.GetLicenseFile();

                qlmLicense = QlmLicense.LoadLicense(licenseFile, publicKey, androidID);
            }
            catch (System.Exception ex)
            {
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
            }

        }
        /// <summary>
        /// Updates the shared Internet flag on every call as well as returning it.
        /// </summary>
        public static bool InternetCheck()
        {

            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                QlmUpgradeActivity.Internet = true;
            }

            else
            {
                QlmUpgradeActivity.Internet = false;
            }

            return QlmUpgradeActivity.Internet;
        }

        /// <summary>
        /// Fetches the current time from a public time API, reads its utc_datetime field, and
        /// converts that offset-bearing text to a UTC DateTime. Any failure (network, HTTP status,
        /// JSON or parsing) returns the device's DateTime.UtcNow instead.
        /// </summary>
        public static DateTime CheckInternetTime()
        {
            try
            {
                // Create request to server.
                string url = "http://worldtimeapi.org/api/timezone/Etc/UTC";
                HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(url);
                HttpWebResponse HttpWResp = (HttpWebResponse)HttpWReq.GetResponse();
                var responseString = string.Empty;
                StreamReader reader = new StreamReader(HttpWResp.GetResponseStream(), Encoding.UTF8);
                responseString = reader.ReadToEnd();
                JObject json = JObject.Parse(responseString);
                string dt = json["utc_datetime"].ToString();
                reader.Close();

                string dt2 = dt;

                DateTime dt3 = DateTimeOffset.Parse(dt2).UtcDateTime;


                return dt3;

            }
            catch (System.Exception)
            {
                return DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Reads the key as ASCII and the message as UTF-8; the 32-byte digest is written as 64
        /// lowercase hex characters.
        /// </summary>
        public static string CalcHMACSHA256Hash(string message, string sharedKey)
        {
            var key = Encoding.ASCII.GetBytes(sharedKey);
            HMACSHA256 hasher = new HMACSHA256(key);
            byte[] bytes = hasher.ComputeHash(Encoding.UTF8.GetBytes(message));
            return string.Join("", bytes.ToList().Select(item => item.ToString("x2")).ToArray());
        }

        public static string avKeyTxtPath = "";
    }
}
