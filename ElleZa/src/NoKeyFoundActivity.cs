/*
 * Shows a dialog-styled screen with the device serial number and two exits: end the process, or
 * ask for an activation code. The request button opens ActivationCodeRequestFragment. When that
 * fragment closes with RequestSend set, OnDialogClosed copies the entered details and the shown
 * serial number into a SendEmailForRegistrationReceiveObject, serializes it and POSTs it from a
 * background task. The spinner, the result dialog and the error toasts are all pushed back to the
 * UI thread with RunOnUiThread. Pressing OK on the success message calls FinishAffinity, which
 * closes this activity and the ones below it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using System.Security.Cryptography;

namespace ElleZa
{
    /// <summary>
    /// NoHistory drops the activity from the back stack once the user leaves it; together with the
    /// empty OnBackPressed and SetFinishOnTouchOutside(false), back presses and outside taps do
    /// nothing here.
    /// </summary>
    [Activity(Label = "NoKeyFoundActivity", NoHistory = true, Theme = "@android:style/Theme.DeviceDefault.Dialog.NoActionBar")]
    public class NoKeyFoundActivity : Activity
    {
        TextView tvSerialNumber;
        /// <summary>
        /// Replaced by a themed dialog each time a request is submitted, so the later Hide and
        /// Dismiss calls act on that newest dialog.
        /// </summary>
        ProgressDialog progressdialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_no_key_found);

            progressdialog = new ProgressDialog(this);

            tvSerialNumber = FindViewById<TextView>(Resource.Id.tvSerialNumber);
            // OnDialogClosed reads the serial number back from this TextView, so the sent value is
            // exactly what is displayed.
            tvSerialNumber.Text = QlmUpgradeActivity.GetSN(this);

            var closeAppButton = FindViewById<Button>(Resource.Id.outofapp);
            closeAppButton.Click += delegate
            {
                ExitApp();
            };

            var btnSendEmail = FindViewById<Button>(Resource.Id.button_send_request);
            btnSendEmail.Click += delegate
            {
                SendEmailToRequestActivationCode();
            };

            SetFinishOnTouchOutside(false);
        }

        /// <summary>
        /// Kills the whole process at once instead of finishing the activity, so lifecycle
        /// callbacks such as OnDestroy do not run.
        /// </summary>
        private void ExitApp()
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        private void SendEmailToRequestActivationCode()
        {
            var fragment = ActivationCodeRequestFragment.NewInstance();
            // The handler is attached before Show so the fragment's close result reaches
            // OnDialogClosed.
            fragment.DialogClosed += OnDialogClosed;
            fragment.Show(FragmentManager, "dialog");
        }

        /// <summary>
        /// The empty override swallows the back key, so the dialog cannot be left that way.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        /// <summary>
        /// Does nothing unless the fragment reports RequestSend; the form values are copied into
        /// locals on the UI thread before the background work starts.
        /// </summary>
        private void OnDialogClosed(object sender, ActivationCodeRequestFragment.ActivationCodeEventArgs e)
        {
            if (e.RequestSend)
            {
                var serialNumber = tvSerialNumber.Text;
                var name = e.CustomerName;
                var company = e.CompanyName;
                var email = e.Email;
                var phone = e.Phone;

                // The async lambda binds to an Action, so the Task counts as complete at its first
                // await and nothing observes its outcome; every error has to be handled by the
                // catch blocks inside.
                var task = new Task(async () =>
                {
                    try
                    {
                        // This call posts the spinner without waiting for it, so the request may
                        // already be under way when the spinner appears.
                        RunOnUiThread(() =>
                        {
                            progressdialog = new ProgressDialog(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
                            progressdialog.SetCancelable(false);
                            progressdialog.Indeterminate = true;
                            progressdialog.SetMessage("Submitting Activation Code Request...");
                            progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                            progressdialog.Show();
                        });

                        using (HttpClient client = new HttpClient())
                        {
                            SendEmailForRegistrationReceiveObject emailObject = new SendEmailForRegistrationReceiveObject();
                            emailObject.email = email;
                            emailObject.name = name;
                            emailObject.company = company;
                            emailObject.phone = phone;
                            emailObject.avKey = "";
                            emailObject.serialnumber = serialNumber;

                            // A 15-second timeout surfaces as a TaskCanceledException, which falls
                            // to the general catch below.
                            client.Timeout = new TimeSpan(0, 0, 15);

                            string sendURI = "https://reporting.example/api/report/SendEmailForSmartActivationCode";
                            string payload = SendDataToServer.JsonSerializer(emailObject);

                            // StringContent without a media type is sent as text/plain in UTF-8.
                            var response = await client.PostAsync(new Uri(sendURI), new StringContent(payload));

                            if (response.IsSuccessStatusCode)
                            {
                                RunOnUiThread(() =>
                                {
                                    ShowMessage("Your request for an activation code has been submitted.\n\nWe will check our purchase records and update our server with your details.\n\nThis will take less than 6 hours M - F 9am - 5pm EST and 12 hrs after hours.\n\nIf you purchased this scanner from VelraTor or VelraTor store on Amazon, you'll receive another confirmation email and be able to relaunch the application while on WiFi to activate the software.", true);
                                });
                            }
                            else
                            {
                                // On a non-success status, closeApp is false, so the user stays on
                                // this screen and can try again.
                                RunOnUiThread(() =>
                                {
                                    ShowMessage("Unable to send request for activation code. Please check your Internet connection and try again.", false);
                                });
                            }

                            // The spinner is removed only after the result dialog has been queued;
                            // the catch blocks remove it on failure.
                            RunOnUiThread(() =>
                            {
                                progressdialog.Hide();
                                progressdialog.Dismiss();
                            });
                        }
                    }
                    catch (HttpRequestException)
                    {
                        RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                            Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                        });
                    }
                    catch (Exception)
                    {
                        RunOnUiThread(() =>
                        {
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                            Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                        });
                    }
                });

                task.Start();
            }
        }

        /// <summary>
        /// With closeApp true, OK calls FinishAffinity, closing this activity and the ones below it
        /// in the same task; with false, OK only closes the alert.
        /// </summary>
        public void ShowMessage(string message, bool closeApp)
        {
            AlertDialog.Builder errorDialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            AlertDialog errorDialogCreate;

            errorDialog.SetMessage(message);
            errorDialog.SetPositiveButton("OK", delegate
            {
                if (closeApp == true)
                {
                    FinishAffinity();
                }
            });

            errorDialogCreate = errorDialog.Create();
            errorDialogCreate.Show();
        }
    }
}
