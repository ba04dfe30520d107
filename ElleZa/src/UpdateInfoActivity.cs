/*
 * Lets the user edit registration details and sends them to the license server, then activates the
 * license again and fires a background request that triggers a confirmation e-mail. OnCreate
 * prefills name, company and e-mail from QlmUpgradeActivity.qlmLicense; phone starts empty.
 * UpdateUserInfo checks the connection and the inputs and calls GetServiceResponse on the calling
 * thread, showing whatever text it returns. Only when that text is the exact success string does
 * it set the UserUpdate preference to false and close the screen.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Net.Http;
using SQLite.Net;
using System.Linq;
using System.IO;

namespace ElleZa
{
    [Activity(Label = "UpdateInfoActivity")]
    public class UpdateInfoActivity : Activity
    {
        TextView tvUserStatus;

        //to be included for user changes
        EditText etName;
        EditText etCompany;
        EditText etEmail;
        EditText etPhone;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.qlm_UpdateInfo);
            Button btnRegister = FindViewById<Button>(Resource.Id.btnRegister4);
            btnRegister.Click += (o, a) =>
            {
                UpdateUserInfo();
               
            };
            etName = FindViewById<EditText>(Resource.Id.edtName);
            etCompany = FindViewById<EditText>(Resource.Id.edtCompany);
            etEmail = FindViewById<EditText>(Resource.Id.edtEmail);
            etPhone = FindViewById<EditText>(Resource.Id.edtPhone);
            tvUserStatus = FindViewById<TextView>(Resource.Id.txtUserStatus);

            etName.Text = QlmUpgradeActivity.qlmLicense.Customer.UserFullName;
            etCompany.Text = QlmUpgradeActivity.qlmLicense.Customer.UserCompany;
            etEmail.Text = QlmUpgradeActivity.qlmLicense.Customer.UserEmail;
        }

        private void UpdateUserInfo()
        {
           

            HideKeyboard(etName);
            HideKeyboard(etCompany);
            HideKeyboard(etEmail);
            HideKeyboard(etPhone);

            // The activation key comes from the "Key" preferences under "AVKey", or an empty
            // string if it is absent.
            var prefs = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);
            var avkey = prefs.GetString("AVKey", "");
            string Name = etName.Text;
            string Company = etCompany.Text;
            string Email = etEmail.Text;
            string Phone = etPhone.Text;

            // InternetCheck runs before QlmUpgradeActivity.Internet is read on the next line.
            QlmUpgradeActivity.InternetCheck();

            if (QlmUpgradeActivity.Internet == false)
            {
                tvUserStatus.Text = "No Internet Connection; Please Connect to Internet to Update";
            }
            else
            {
                // Name and e-mail are required and the e-mail only has to contain "@", so "a@"
                // passes; company and phone may be empty.
                if (Name == null || Name == "")
                {
                    tvUserStatus.Text = "Name Required";
                }
                else if (Email == null || Email == "")
                {
                    tvUserStatus.Text = "Email Required";
                }
                else if (!Email.Contains("@"))
                {
                    tvUserStatus.Text = "Invalid Email";
                }
                else
                {
                    tvUserStatus.Text = GetServiceResponse(QlmUpgradeActivity.licenseServerUrl, QlmUpgradeActivity.vendor, QlmUpgradeActivity.user, QlmUpgradeActivity.pwd, avkey, Name, Company, Email, Phone);
                    // Success is detected by comparing the status text with the exact string
                    // GetServiceResponse returns on success.
                    if (tvUserStatus.Text == "User Information has been Updated")
                    {
                        var sharedPref = Android.App.Application.Context.GetSharedPreferences("UserUpdate", FileCreationMode.Private);
                        var editor = sharedPref.Edit();
                        editor.PutBoolean("UserUpdate", false);
                        editor.Apply();
                        Toast.MakeText(this, "Registration Information Submitted", ToastLength.Long).Show();
                        Finish();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the UpdateUserInformation query from the non-empty arguments, appending each
        /// value as given, and issues a blocking GET. Vendor "v", an empty User and Name "Ann" give
        /// "is_vendor=v&amp;name=Ann"; with Vendor empty the query starts with "&amp;". If no
        /// argument is set, the URL is used without the endpoint path.
        /// </summary>
        private string GetServiceResponse(string url, string Vendor, string User, string Pass, string activationKey, string Name, string Company, string Email, string Phone)
        {
            string requestResponse = string.Empty;
            string reqPara = string.Empty;

            if (!string.IsNullOrEmpty(Vendor))
            {
                reqPara = reqPara + "is_vendor=" + Vendor;
            }
            if (!string.IsNullOrEmpty(User))
            {
                reqPara = reqPara + "&is_user=" + User;
            }
            if (!string.IsNullOrEmpty(Pass))
            {
                reqPara = reqPara + "&is_pwd=" + Pass;
            }
            if (!string.IsNullOrEmpty(activationKey))
            {
                reqPara = reqPara + "&is_avkey=" + activationKey;
            }
            if (!string.IsNullOrEmpty(Name))
            {
                reqPara = reqPara + "&name=" + Name;
            }
            if (!string.IsNullOrEmpty(Company))
            {
                reqPara = reqPara + "&company=" + Company;
            }
            if (!string.IsNullOrEmpty(Email))
            {
                reqPara = reqPara + "&email=" + Email;
            }
            if (!string.IsNullOrEmpty(Phone))
            {
                reqPara = reqPara + "&phone=" + Phone;
            }

            if (!string.IsNullOrEmpty(reqPara))
            {
                url = url + "/UpdateUserInformation?" + reqPara;
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Sends the default network credentials with the request.
            request.Credentials = CredentialCache.DefaultCredentials;

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            if (response != null)
            {

                StreamReader stream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8);
                requestResponse = stream.ReadToEnd();
                stream.Close();

                // Any non-empty body counts as success: the body is not inspected, and the caller
                // receives the fixed success text instead.
                if (!string.IsNullOrEmpty(requestResponse))
                {
                    // Reloads the license object, then activates it again with the same activation
                    // key and device identifiers before the e-mail request.
                    QlmUpgradeActivity.InitQlmLicense(this);
                    bool activationResult = QlmUpgradeActivity.qlmLicense.ActivateLicense(QlmUpgradeActivity.licenseServerUrl, activationKey, QlmUpgradeActivity.qlmLicense.ComputerKey, QlmUpgradeActivity.androidID, QlmUpgradeActivity.productID, QlmUpgradeActivity.majorVersion, QlmUpgradeActivity.minorVersion);
                    SendEmail();
                    return "User Information has been Updated";
                }
                else
                {
                    return "Web Request Recieved. No Response Provided";
                }
            }
            else
            {
                return "Could not Process; Try Again";
            }

        }
        /// <summary>
        /// Reads the key, e-mail text and serial on the calling thread, so the background task
        /// works only on captured values and never reads the views.
        /// </summary>
        private void SendEmail()
        {
            //Need to set so it doesn't hang on main thread.
            var avKey = QlmUpgradeActivity.qlmLicense.ActivationKey;
            var email = etEmail.Text;
            var serialNumber = "";
            if (Build.VERSION.SdkInt > BuildVersionCodes.O)
            {
                serialNumber = Build.GetSerial();
            }
            else
            {
                serialNumber = Build.Serial;
            }

            //don't wait for the response
            Task t = new Task(async () =>

            {

                try
                {
                    var httpClientHandler = new HttpClientHandler();

                    // false leaves the handler undisposed when the client is disposed.
                    using (var httpClient = new HttpClient(httpClientHandler, false))
                    {
                        var sendEmailForFeaturesReceiveObject = new SendEmailForRegistrationReceiveObject();

                        sendEmailForFeaturesReceiveObject.email = email;
                        sendEmailForFeaturesReceiveObject.avKey = avKey;
                        sendEmailForFeaturesReceiveObject.serialnumber = serialNumber;


                        // A request that exceeds 15 seconds is cancelled, and the general catch
                        // below reports "Email not sent".
                        httpClient.Timeout = new TimeSpan(0, 0, 15); //wait 15 seconds

                        string resourceAddress = @"https://reporting.example/api/report/SendEmailForUserRegistration";

                        // The object is serialized to JSON; StringContent sends it as text/plain
                        // in UTF-8.
                        string postBody = SendDataToServer.JsonSerializer(sendEmailForFeaturesReceiveObject);

                        //Service call now
                        var wcfResponse = await httpClient.PostAsync(resourceAddress, new StringContent(postBody));
                        if (wcfResponse.IsSuccessStatusCode)
                        {
                            // Toasts must be shown on the UI thread, so each outcome is posted
                            // there.
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Email sent", ToastLength.Short).Show();

                            });
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();

                            });
                        }
                    }
                }
                catch (HttpRequestException)
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();

                    });
                }
                catch (Exception)
                {
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();

                    });
                }
            });

            t.Start();

        }

        /// <summary>
        /// Uses the given view, or else the focused view, or else a new View, and asks the input
        /// method manager to hide the keyboard for that view's window token.
        /// </summary>
        private void HideKeyboard(View editText = null)
        {
            var inputManager = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Context.InputMethodService);
            //try to get view if view is null then make new view
            var view = CurrentFocus;
            if (editText != null)
                view = editText;
            else if (view == null)
            {
                view = new View(this);
            }
            //force to close keyboard
            inputManager.HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
        }
    }
}
