/*
 * Shows a form that takes an email address and submits it through
 * SendDataToServer.SendCustomerLeadRequest. The submit handler creates a spinner and starts a
 * background task. That task shows the spinner on the UI thread and awaits the request. Back on
 * the UI thread, it toasts the outcome, closes the spinner and dismisses the dialog. The Ok button
 * only dismisses.
 */
using Android.App;
using Android.Widget;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Content;
using Android.OS;
using Android.Views;
using System.Threading.Tasks;
using System;
using System.Diagnostics;


namespace ElleZa
{
    public class IDSentryInfoRequestFragment : DialogFragment
    {
        public event EventHandler<DialogEventArgs> DialogClosed;

        public IDSentryInfoRequestFragment(Action<bool> dialogResultAction)
        {
            
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Android.Resource.Style.ThemeDeviceDefault);
            LayoutInflater inflater = Activity.LayoutInflater;
            View layout = null;
            // The lookups below are used without null checks, so this layout must contain
            // btnIDSentryOk, idsentry_ir_Email and idsentry_ir_btn_submit.
            layout = inflater.Inflate(Resource.Layout.IDSentry_InfoRequest, null);


            Button cancelButton = layout.FindViewById<Button>(Resource.Id.btnIDSentryOk);
            cancelButton.Click += (a, b) =>
            {
                Dismiss();

            };


            EditText emailAddress = layout.FindViewById<EditText>(Resource.Id.idsentry_ir_Email);
            Button submitButton = layout.FindViewById<Button>(Resource.Id.idsentry_ir_btn_submit);
            submitButton.Click += (a, b) =>
            {

                // The text is read on the UI thread at click time, before the background task
                // starts. It is sent as typed, with no format check here.
                string email = emailAddress.Text;

                //show spinner
                ProgressDialog progressdialog = new ProgressDialog(Activity, Android.Resource.Style.ThemeDeviceDefault);


                // Start below runs this on the thread pool. Since the Task wraps an async lambda
                // as an Action, it counts as complete at the first await, and nothing waits for
                // the request itself.
                Task taskk = new Task(async () =>
                {



                    // This code runs off the UI thread, so every spinner, toast and Dismiss call
                    // is posted through RunOnUiThread.
                    Activity.RunOnUiThread(() =>
                    {


                        progressdialog.SetCancelable(false);
                        progressdialog.Indeterminate = true;
                        progressdialog.SetMessage("Submitting Request...");
                        progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progressdialog.Show();

                    });

                    SendDataToServer sendData1 = new SendDataToServer();
                    // After the await, responseSuccess on this same SendDataToServer instance
                    // decides which branch runs.
                    await sendData1.SendCustomerLeadRequest(email);

                    if (sendData1.responseSuccess == true)
                    {
                        try
                        {


                            Activity.RunOnUiThread(() =>
                            {
                                // On success, one UI-thread callback toasts, closes the spinner
                                // and dismisses the form.
                                Toast.MakeText(Activity, "Success", ToastLength.Long).Show();
                                //close spinner
                                progressdialog.Hide();
                                progressdialog.Dismiss();
                                Dismiss();
                            });
                        }
                        catch (Exception exx)
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                Toast.MakeText(Activity, "Error in something : " + exx.Message, ToastLength.Long).Show();
                                //close spinner
                                progressdialog.Hide();
                                progressdialog.Dismiss();
                                Dismiss();
                            });

                        }
                    }//end if sucsss
                    else
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            // The form is dismissed on failure as well, so the typed email is not
                            // kept for a retry.
                            Toast.MakeText(Activity, "Failure in sending", ToastLength.Long).Show();
                            //close spinner
                            progressdialog.Hide();
                            progressdialog.Dismiss();
                            Dismiss();

                        });
                    }
                });
                taskk.Start();


            };//end sbmit click


            if (layout != null)
            {
                builder.SetView(layout);

            }
            var dialog = builder.Create();

            return dialog;


        }//end onCreateDialog


        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog dialog = (AlertDialog)sender;
            dialog.Dismiss();
        }//end HandleNegativeButtonClick

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        public class DialogEventArgs
        {
            public int ReturnValue { get; set; }
        }

    }//end FragmentClass
}
