/*
 * Maps between six-digit code strings and two-letter codes, and runs an Android screen where a
 * user enters an activation key or asks for one. On Activate, KeyEntry checks connectivity and
 * activates the key through static state on QlmUpgradeActivity. On success it saves the key in the
 * "Key" preferences, hands the license file to the settings manager and opens MainActivity. The
 * request button opens ActivationCodeRequestFragment. When that dialog closes with a send request,
 * its contact details and the serial number are posted as JSON in a background task, which shows a
 * spinner and then an alert with the outcome.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    /// <summary>
    /// Two switch tables that mirror each other; a change to one mapping must be made in both
    /// methods, or the round trip between them breaks.
    /// </summary>
    public static class IsoBin
    {
        /// <summary>
        /// Matches the whole string exactly and case-sensitively, so " 636014" or a longer string
        /// falls to the default. For example "636014" returns "CA". Both "604425" and "604426"
        /// return "PE".
        /// </summary>
        public static string Lookup(string isoNumber)
        {
            switch (isoNumber)
            {
                case "636033":
                    return "AL";
                case "636059":
                    return "AK";
                case "636026":
                    return "AZ";
                case "636021":
                    return "AR";
                case "636028":
                    return "BC";
                case "636014":
                    return "CA";
                case "636056":
                    return "CH";
                case "636020":
                    return "CO";
                case "636006":
                    return "CT";
                case "636043":
                    return "DC";
                case "636011":
                    return "DE";
                case "636010":
                    return "FL";
                case "636055":
                    return "GA";
                case "636019":
                    return "GU";
                case "636047":
                    return "HI";
                case "636057":
                    return "HG";
                case "636050":
                    return "ID";
                case "636035":
                    return "IL";
                case "636037":
                    return "IN";
                case "636018":
                    return "IA";
                case "636022":
                    return "KS";
                case "636046":
                    return "KY";
                case "636007":
                    return "LA";
                case "636041":
                    return "ME";
                case "636048":
                    return "MB";
                case "636003":
                    return "MD";
                case "636002":
                    return "MA";
                case "636032":
                    return "MI";
                case "636038":
                    return "MN";
                case "636051":
                    return "MS";
                case "636030":
                    return "MO";
                case "636008":
                    return "MT";
                case "636054":
                    return "NE";
                case "636049":
                    return "NV";
                case "636017":
                    return "NB";
                case "636039":
                    return "NH";
                case "636036":
                    return "NJ";
                case "636009":
                    return "NM";
                case "636001":
                    return "NY";
                case "636016":
                    return "NL";
                case "636004":
                    return "NC";
                case "636034":
                    return "ND";
                case "636013":
                    return "NS";
                case "636023":
                    return "OH";
                case "636058":
                    return "OK";
                case "636012":
                    return "ON";
                case "636029":
                    return "OR";
                case "636025":
                    return "PA";
                case "604425":
                    return "PE";
                case "636052":
                    return "RI";
                case "636044":
                    return "SK";
                case "636005":
                    return "SC";
                case "636042":
                    return "SD";
                case "636053":
                    return "TN";
                case "636027":
                    return "US";
                case "636015":
                    return "TX";
                case "636062":
                    return "VI";
                case "636040":
                    return "UT";
                case "636024":
                    return "VT";
                case "636000":
                    return "VA";
                case "636045":
                    return "WA";
                case "636061":
                    return "WV";
                case "636031":
                    return "WI";
                case "636060":
                    return "WY";
                case "604432":
                    return "AB";
                case "604427":
                    return "AS";
                case "604430":
                    return "MP";
                case "604433":
                    return "NU";
                case "604426":
                    return "PE";
                case "604431":
                    return "PR";
                case "604428":
                    return "QC";
                case "604429":
                    return "YT";
                // Unknown input, including null (a string switch with no null case goes to
                // default), yields an empty string, never null, so callers test for "" rather than
                // null.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reverse of Lookup, also exact and case-sensitive, so "ca" returns "". Because two codes
        /// share "PE" in Lookup, LookupIsoBin(Lookup("604426")) gives "604425", not "604426". Every
        /// other listed pair round-trips both ways.
        /// </summary>
        public static string LookupIsoBin(string state)
        {
            switch (state)
            {
                case "AL":
                    return "636033";
                case "AK":
                    return "636059";
                case "AZ":
                    return "636026";
                case "AR":
                    return "636021";
                case "BC":
                    return "636028";
                case "CA":
                    return "636014";
                case "CH":
                    return "636056";
                case "CO":
                    return "636020";
                case "CT":
                    return "636006";
                case "DC":
                    return "636043";
                case "DE":
                    return "636011";
                case "FL":
                    return "636010";
                case "GA":
                    return "636055";
                case "GU":
                    return "636019";
                case "HI":
                    return "636047";
                case "HG":
                    return "636057";
                case "ID":
                    return "636050";
                case "IL":
                    return "636035";
                case "IN":
                    return "636037";
                case "IA":
                    return "636018";
                case "KS":
                    return "636022";
                case "KY":
                    return "636046";
                case "LA":
                    return "636007";
                case "ME":
                    return "636041";
                case "MB":
                    return "636048";
                case "MD":
                    return "636003";
                case "MA":
                    return "636002";
                case "MI":
                    return "636032";
                case "MN":
                    return "636038";
                case "MS":
                    return "636051";
                case "MO":
                    return "636030";
                case "MT":
                    return "636008";
                case "NE":
                    return "636054";
                case "NV":
                    return "636049";
                case "NB":
                    return "636017";
                case "NH":
                    return "636039";
                case "NJ":
                    return "636036";
                case "NM":
                    return "636009";
                case "NY":
                    return "636001";
                case "NL":
                    return "636016";
                case "NC":
                    return "636004";
                case "ND":
                    return "636034";
                case "NS":
                    return "636013";
                case "OH":
                    return "636023";
                case "OK":
                    return "636058";
                case "ON":
                    return "636012";
                case "OR":
                    return "636029";
                case "PA":
                    return "636025";
                case "PE":
                    // Of the two codes that map to "PE", only "604425" comes back from this
                    // direction.
                    return "604425";
                case "RI":
                    return "636052";
                case "SK":
                    return "636044";
                case "SC":
                    return "636005";
                case "SD":
                    return "636042";
                case "TN":
                    return "636053";
                case "US":
                    return "636027";
                case "TX":
                    return "636015";
                case "VI":
                    return "636062";
                case "UT":
                    return "636040";
                case "VT":
                    return "636024";
                case "VA":
                    return "636000";
                case "WA":
                    return "636045";
                case "WV":
                    return "636061";
                case "WI":
                    return "636031";
                case "WY":
                    return "636060";
                case "AB":
                    return "604432";
                case "AS":
                    return "604427";
                case "MP":
                    return "604430";
                case "NU":
                    return "604433";
                case "PR":
                    return "604431";
                case "QC":
                    return "604428";
                case "YT":
                    return "604429";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// NoHistory removes this activity from the back stack once the user leaves it, so pressing
    /// back from MainActivity after activation does not return to the key screen.
    /// </summary>
    [Activity(Label = "KeyEntry", Theme = "@android:style/Theme.DeviceDefault.NoActionBar", NoHistory = true)]
    public class KeyEntry : Activity
    {
        /// <summary>
        /// Kept as a field because OnDialogClosed reads its text as the serial number sent with an
        /// activation-code request.
        /// </summary>
        TextView tvSerialNumber;

        /// <summary>
        /// Replaced with a freshly themed dialog on every request send in OnDialogClosed. The
        /// instance built in OnCreate is not shown by this class.
        /// </summary>
        private Android.App.ProgressDialog progressdialog;

        /// <summary>
        /// Opened at field initialisation through Application.Context, so it is usable before
        /// OnCreate runs. ActivateLicense stores the accepted key here under "AVKey".
        /// </summary>
        private Android.Content.ISharedPreferences pref = Application.Context.GetSharedPreferences("Key", Android.Content.FileCreationMode.Private);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the key entry layout resource
            SetContentView(Resource.Layout.UpgradeKeyEntry);

            progressdialog = new Android.App.ProgressDialog(this);

            tvSerialNumber = FindViewById<TextView>(Resource.Id.upTvIDvKEserialNo);
            // The serial number comes from QlmUpgradeActivity.GetSN, so that code must be able to
            // produce it from this activity's context.
            tvSerialNumber.Text = QlmUpgradeActivity.GetSN(this);

            //Get our button from the layout resource,
            //and attach an event to it
            Button btn = FindViewById<Button>(Resource.Id.upActivateButton);

            btn.Click += delegate
            {
                Activate();
            };

            Button btnRequest = FindViewById<Button>(Resource.Id.upRequestActivationCodeButton);

            btnRequest.Click += delegate
            {
                SendEmailToRequestActivationCode();
            };
        }

        /// <summary>
        /// Reads the key as typed, with no trimming or empty check, so an empty field is still sent
        /// for activation. MainActivity is started only when ActivateLicense reports success. On
        /// failure the user stays here with the message that ActivateLicense wrote.
        /// </summary>
        private void Activate()
        {
            EditText v1 = FindViewById<EditText>(Resource.Id.upActivateCode);

            var activationKey = v1.Text;

            // Called before the static Internet flag is read, so the check below uses the result
            // of this call rather than an earlier one.
            QlmUpgradeActivity.InternetCheck();

            if (QlmUpgradeActivity.Internet)
            {
                if (ActivateLicense(activationKey))
                {
                    StartActivity(typeof(MainActivity));
                }
            }
            else
            {
                // The same message view is also used by ActivateLicense, so it shows either this
                // connectivity text or the activation result.
                TextView tv = FindViewById<TextView>(Resource.Id.upKeyMessage);
                tv.Text = "No Internet Connection; Please Connect to Internet to Activate";
            }

        }

        /// <summary>
        /// Returns true only when the license library accepts the key. An exception puts its
        /// message on screen and returns false before anything is saved. Otherwise the validation
        /// result text is shown whether activation succeeded or not.
        /// </summary>
        private bool ActivateLicense(string activationKey)
        {
            var success = false;

            TextView message = FindViewById<TextView>(Resource.Id.upKeyMessage);

            Toast.MakeText(this, "Activating " + activationKey, ToastLength.Long).Show();

            try
            {
                // Passes the server URL, the key, an empty string, the device id, the product id
                // and the major and minor version, all taken from static fields on
                // QlmUpgradeActivity that must be set before this screen is used.
                success = QlmUpgradeActivity.qlmLicense.ActivateLicense(QlmUpgradeActivity.licenseServerUrl, activationKey, string.Empty, QlmUpgradeActivity.androidID, QlmUpgradeActivity.productID, QlmUpgradeActivity.majorVersion, QlmUpgradeActivity.minorVersion);
            }
            catch (Exception exc)
            {
                message.Text = exc.Message;
                return false;
            }

            if (success)
            {
                //write activation key to settings for next times use
                var editor = pref.Edit();

                // Stored only after a successful activation, so the preferences never hold a
                // rejected key.
                editor.PutString("AVKey", activationKey);
                // Apply writes asynchronously, so the value is in memory at once but may reach
                // disk after MainActivity has started.
                editor.Apply();

                // Passes the license file that the library produced during activation to the
                // settings manager.
                QlmUpgradeActivity.settingsManager.SetLicenseFile(QlmUpgradeActivity.qlmLicense.LicenseFile);
            }

            // Read after the activation call so it reflects that attempt's outcome, including
            // failures that did not throw.
            message.Text = QlmUpgradeActivity.qlmLicense.ValidationResult.result;
            return success;
        }

        /// <summary>
        /// Each tap creates a new fragment instance and subscribes OnDialogClosed to it, so each
        /// dialog reports back once, through its own instance.
        /// </summary>
        private void SendEmailToRequestActivationCode()
        {
            ActivationCodeRequestFragment dialogFragment = ActivationCodeRequestFragment.NewInstance();
            dialogFragment.DialogClosed += OnDialogClosed;
            dialogFragment.Show(FragmentManager, "dialog");
        }

        /// <summary>
        /// Does nothing when the dialog was closed without a send request. The fragment's values
        /// and the serial number text are copied into locals before the background task starts, so
        /// the task does not read the views itself.
        /// </summary>
        private void OnDialogClosed(object sender, ActivationCodeRequestFragment.ActivationCodeEventArgs e)
        {
            var requestSend = e.RequestSend;

            if (requestSend)
            {
                //attempt to send email
                var email = e.Email;
                var name = e.CustomerName;
                var company = e.CompanyName;
                var phone = e.Phone;
                var serialNumber = tvSerialNumber.Text;


                // The lambda is asynchronous, so sendEmail counts as finished at the first await.
                // The rest runs as a continuation, and only the catch blocks inside it handle
                // later errors; nothing waits on the task.
                Task sendEmail = new Task(async () =>
                {
                    try
                    {
                        // Views and dialogs must be touched on the UI thread. This is only posted
                        // there, so the spinner may appear after the HTTP request has already
                        // started.
                        RunOnUiThread(() =>
                        {
                            progressdialog = new Android.App.ProgressDialog(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
                            // Not cancelable, so the user cannot dismiss the spinner. It closes
                            // only through one of the Hide/Dismiss calls below.
                            progressdialog.SetCancelable(false);
                            progressdialog.Indeterminate = true;
                            progressdialog.SetMessage("Submitting Activation Code Request...");
                            progressdialog.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                            progressdialog.Show();

                        });

                        using (HttpClient client = new HttpClient())
                        {
                            // The serial number is sent with the contact details so the request
                            // can be matched to this device.
                            SendEmailForRegistrationReceiveObject registrationObject = new SendEmailForRegistrationReceiveObject();
                            registrationObject.email = email;
                            registrationObject.name = name;
                            registrationObject.company = company;
                            registrationObject.phone = phone;
                            // Empty because no activation key exists yet when a code is being
                            // requested.
                            registrationObject.avKey = "";
                            registrationObject.serialnumber = serialNumber;

                            // A 15-second limit. A timeout throws a cancellation exception, which
                            // the general catch below handles like any other failure.
                            client.Timeout = new TimeSpan(0, 0, 15);
                            var requestUri = "https://reporting.example/api/report/SendEmailForSmartActivationCode";
                            // The serializer is defined elsewhere. StringContent built from a
                            // string alone is sent as UTF-8 plain text, not as a JSON media type.
                            string payload = SendDataToServer.JsonSerializer(registrationObject);
                            HttpResponseMessage response1 = await client.PostAsync(requestUri, new StringContent(payload));

                            // Only a 2xx status counts as sent. On success the alert closes the
                            // app when dismissed, while on failure the alert leaves the user on
                            // this screen to retry.
                            if (response1.IsSuccessStatusCode)
                            {
                                RunOnUiThread(() =>
                                {
                                    ShowMessage("Your request for an activation code has been submitted.\n\nWe will check our purchase records and update our server with your details.\n\nThis will take less than 6 hours M - F 9am - 5pm EST and 12 hrs after hours.\n\nIf you purchased this scanner from VelraTor or VelraTor store on Amazon, you'll receive another confirmation email and be able to relaunch the application while on WiFi to activate the software.", true);
                                });

                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    ShowMessage("Unable to send request for activation code. Please check your Internet connection and try again.", false);

                                });
                            }

                            // Queued after the message alert, so the spinner closes once the
                            // outcome alert has been posted. It runs for both success and failure
                            // statuses.
                            RunOnUiThread(() =>
                            {
                                progressdialog.Hide();
                                progressdialog.Dismiss();

                            });
                        }

                    }
                    catch (HttpRequestException exHTTPRequest)
                    {
                        // Network-level failures end the same way as other exceptions: the spinner
                        // closes and a short toast appears, with no detail about the cause.
                        RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                            Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                        });
                    }
                    catch (Exception exception)
                    {
                        // Also catches timeouts and serialization errors. The exception is not
                        // shown or logged, only the same toast.
                        RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                            Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                        });
                    }
                });

                sendEmail.Start();

            }
        }

        /// <summary>
        /// Shows a themed alert with a single OK button. With closeApp true, pressing OK calls
        /// FinishAffinity, which finishes this activity and those below it in the same task. With
        /// false, OK only closes the alert.
        /// </summary>
        public void ShowMessage(string message, bool closeApp)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", delegate
            {
                if (closeApp)
                {
                    FinishAffinity();
                }
            });

            var dialog = builder.Create();
            dialog.Show();
        }
    }
}
