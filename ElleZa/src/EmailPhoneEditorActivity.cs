/*
 * Edits one customer's email and phone, lists that customer's past signatures, and can open
 * signature capture. OnCreate loads the customer row and the first Device row from the local
 * database, fills the fields, and wires Save, Cancel, the domain spinner and the signature button.
 * When the device says it is networked, OnCreate also fetches the current values from the server
 * and overwrites the fields. Save then sends the new values to the server in the background,
 * writes them to the local CustStatus table, and returns the customer ID to the caller. Touching
 * any non-input view hides the keyboard, set up by a recursive walk of the layout.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using System.Collections.Generic;
using Android.Views;
using System.Timers;
using System.Linq;
using System.Threading.Tasks;

namespace ElleZa
{
    [Activity(Label = "Edit/Add Email & Phone", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class EmailPhoneEditorActivity : Activity
    {
        /// <summary>
        /// Key of the extra that carries the customer ID back to the calling activity on Save.
        /// </summary>
        public static string CUSTOMER_ID = "CUSTOMER_ID";
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        private TokenTitleBar newTitleBar;
        private String customerID = "";
        private String LastName = "";
        private String FirstName = "";
        CustStatus custStatus;
        EditText etPhone;
        EditText etEmail;
        Spinner spinnerEmailDomains;
        /// <summary>
        /// Set by the first user interaction and never reset; it keeps the spinner's initial
        /// selection from appending a domain.
        /// </summary>
        private bool userIsInteracting = false;
        LinearLayout llBody;
        private Device newDevice;
        /// <summary>
        /// True only when a Device row exists and its NetConnect parses as true, so the network
        /// methods can rely on newDevice.
        /// </summary>
        private bool ConnectedToNetwork = false;
        ListView lvSignatureItems;
        List<SignatureData> items;
        SignatureListItemAdapter signatureListItemAdapter;
        ProgressDialog progressdialog;
        private System.Timers.Timer titleBarTimer;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Missing extras become empty strings, so the queries below never receive null.
            customerID = Intent.GetStringExtra("CustomerID") ?? "";
            LastName = Intent.GetStringExtra("LastName") ?? "";
            FirstName = Intent.GetStringExtra("FirstName") ?? "";

            custStatus = null;

            var custCounter = HomeActivity.dbConnection.Table<CustStatus>();
            var resultQueryCustomer = custCounter.Where(v => v.CustomerID.Equals(customerID));

            // A record is used only when exactly one row matches; zero or several matches leave
            // custStatus null and the fields empty.
            if (resultQueryCustomer.Count() == 1)
            {
                custStatus = resultQueryCustomer.ElementAt(0);
            }

            // Hide status bar
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.FlaggedRecordEmailPhoneEditor);

            tvTime = (TextView)FindViewById(Resource.Id.tvTime);
            tvBattery = (TextView)FindViewById(Resource.Id.tvBatteryPercent);
            ivWifi = (ImageView)FindViewById(Resource.Id.ivWifi);
            ivBattery = (ImageView)FindViewById(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            // Only the first Device row is used. bool.Parse throws on any NetConnect text other
            // than true or false in any letter case.
            var deviceData = HomeActivity.dbConnection.Table<Device>();
            if (deviceData.Count() > 0)
            {
                newDevice = deviceData.ElementAt(0);
                if (bool.Parse(newDevice.NetConnect))
                {
                    ConnectedToNetwork = true;
                }
            }

            etPhone = (EditText)FindViewById(Resource.Id.etPhone);
            etEmail = (EditText)FindViewById(Resource.Id.etEmail);

            Button btnSave = (Button)FindViewById(Resource.Id.saveButton);
            btnSave.Click += (a, b) =>
            {
                try
                {
                    ElleZa.EmailPhoneEditorActivity.hideSoftKeyboard(this);
                    // The server send runs in the background and does not stop the local save
                    // below.
                    if (ConnectedToNetwork)
                    {
                        this.SaveEmailAndPhoneToNetwork();
                    }
                    // The local row is updated whether or not the device is networked; if no row
                    // matches, nothing is written.
                    HomeActivity.dbConnection.Execute("UPDATE CustStatus SET Email = ?, Phone= ? Where CustomerID= ?", etEmail.Text, etPhone.Text, customerID);

                    Intent i = new Intent();
                    i.PutExtra(CUSTOMER_ID, customerID);
                    // Returns Ok with the customer ID under CUSTOMER_ID so the caller can tell
                    // which record changed.
                    SetResult(Result.Ok, i);
                    Finish();
                }
                catch (Exception e)
                {
                    ShowMessage(e.Message);
                }
            };
            Button btnCancel = (Button)FindViewById(Resource.Id.cancelButton);
            btnCancel.Click += (a, b) =>
            {
                try
                {
                    ElleZa.EmailPhoneEditorActivity.hideSoftKeyboard(this);
                    Finish();
                }
                catch (Exception e)
                {
                    ShowMessage(e.Message);
                }
            };

            spinnerEmailDomains = (Spinner)FindViewById(Resource.Id.spinnerEmailDomain);
            // Each user selection appends the chosen item's text to the email field.
            spinnerEmailDomains.ItemSelected += spinnerDomains_ItemSelected;

            var domainAdapter = ArrayAdapter.CreateFromResource(
                    this, Resource.Array.email_domains, Android.Resource.Layout.SimpleSpinnerItem);

            domainAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerEmailDomains.Adapter = domainAdapter;

            Button btnSignature = (Button)FindViewById(Resource.Id.btnSignature);

            // The signature button works only with a Device row that has signatures enabled;
            // otherwise it is removed from the layout.
            if (newDevice != null && newDevice.SignatureEnabled)
            {
                btnSignature.Click += (s, f) =>
                {
                    try
                    {
                        ElleZa.EmailPhoneEditorActivity.hideSoftKeyboard(this);
                        Intent signatureLayout = new Intent(this, typeof(SignatureCaptureLayout));
                        signatureLayout.PutExtra("CustomerID", customerID);
                        signatureLayout.PutExtra("FirstName", FirstName);
                        signatureLayout.PutExtra("LastName", LastName);
                        this.StartActivity(signatureLayout);
                    }
                    catch (Exception e)
                    {
                        ShowMessage(e.Message);
                    }
                };
            }
            else
            {
                btnSignature.Visibility = ViewStates.Gone;
            }

            // Prefills from the local record; a later network fetch may replace these values.
            if (custStatus != null)
            {
                etEmail.Text = custStatus.Email;
                etPhone.Text = custStatus.Phone;
            }

            //Setup keyboard hide:
            llBody = (LinearLayout)FindViewById(Resource.Id.baseLayout);
            // Runs after SetContentView so the whole inflated tree gets the keyboard-hiding
            // handlers.
            setupUI(llBody);

            loadList();

            if (ConnectedToNetwork)
            {
                // Runs last, so server values override the local prefill once they arrive.
                RetreiveEmailAndPhoneFromNetwork();
            }
        }
        protected override void OnResume()
        {
            base.OnResume();
            if (!HomeActivity.device.ScreenOrientation)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }
        protected override void OnPause()
        {
            base.OnPause();
            titleBarTimer.Stop();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Loads this customer's signatures, newest first by TimeSubmitted, into items and binds
        /// them to the list through a new adapter.
        /// </summary>
        private void loadList()
        {
            try
            {
                lvSignatureItems = FindViewById<ListView>(Resource.Id.lvPreviousSignatures);

                items = new List<SignatureData>();
                List<SignatureData> newList = HomeActivity.dbConnection.Query<SignatureData>("SELECT * FROM SignatureData WHERE CustomerID = ? ORDER BY TimeSubmitted DESC", customerID);
                for (int i = 0; i < newList.Count; i++)
                {
                    items.Add(newList.ElementAt(i));
                }


                signatureListItemAdapter = new SignatureListItemAdapter(this, items);
                RunOnUiThread(() => signatureListItemAdapter.NotifyDataSetChanged());

                lvSignatureItems.Adapter = signatureListItemAdapter;
            }
            catch (Exception e)
            {
                ShowMessage(e.Message);
            }
        }

        /// <summary>
        /// Called by Android on any touch or key event; it lets the spinner handler tell real picks
        /// from the automatic first selection.
        /// </summary>
        public override void OnUserInteraction()
        {
            base.OnUserInteraction();
            userIsInteracting = true;
        }

        void spinnerDomains_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            string domain = spinner.GetItemAtPosition(e.Position).ToString();
            // Appends rather than replaces: with "jane" typed and an item text of "D", the field
            // becomes "janeD".
            if (userIsInteracting) etEmail.Text = etEmail.Text + domain;
        }

        /// <summary>
        /// Stores the payload through DbSetUpPhoneEmailToServerValues before sending. It removes
        /// that stored copy only when the server answers successfully and the reply deserializes.
        /// Errors thrown while setting up are ignored.
        /// </summary>
        public void SaveEmailAndPhoneToNetwork()
        {
            try
            {
                PhoneEmailToServer pets = new PhoneEmailToServer(customerID, etPhone.Text, etEmail.Text);
                SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress,
                                                                      newDevice.NetLog,
                                                                      newDevice.NetKey);
                sendData.DbSetUpPhoneEmailToServerValues(pets);
                // The lambda runs on a thread-pool thread, so any UI work inside it is posted
                // through RunOnUiThread.
                Task newTask = new Task(async () =>
                {
                    await sendData.SendPhoneEmailData(pets);
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            // The parsed object is not used further; a successful parse is what
                            // allows the stored copy to be removed.
                            PhoneEmailReturnObject deserializedProduct = Newtonsoft.Json.JsonConvert.DeserializeObject<PhoneEmailReturnObject>(sendData.ResponseFromServer);
                            sendData.DbRemoveTempPhoneEmailToServer(pets);
                        }
                        catch (Exception exx)
                        {

                            // On a parse failure the stored payload is kept and a short message is
                            // shown.
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Not Connected to Network - Error: 194 - " + exx.Message, ToastLength.Short).Show();
                            });
                        }

                    }
                });
                newTask.Start();
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Shows a non-cancelable progress dialog, asks the server for the customer's phone and
        /// email, and writes the reply into the fields. The dialog is dismissed once the request is
        /// done.
        /// </summary>
        public void RetreiveEmailAndPhoneFromNetwork()
        {
            try
            {

                // Only the customer ID is sent; phone and email are left empty for the server to
                // fill in.
                PhoneEmailToServer pets = new PhoneEmailToServer(customerID, "", "");
                SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress,
                                                                      newDevice.NetLog,
                                                                      newDevice.NetKey);
                Task newTask = new Task(async () =>
                {
                    // The dialog must be created on the UI thread because this code runs on a
                    // background thread.
                    RunOnUiThread(() =>
                    {
                        progressdialog = new ProgressDialog(this);
                        progressdialog.SetCancelable(false); // prevent the dialog box from being cancelled on outside touch
                        progressdialog.Indeterminate = true;
                        progressdialog.SetMessage("Applying updates. DO NOT restart the application. This may take a few minutes depending on the size of your database.");
                        progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progressdialog.Show();
                    });
                    await sendData.RetreivePhoneEmailData(pets);
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            PhoneEmailReturnObject deserializedProduct = Newtonsoft.Json.JsonConvert.DeserializeObject<PhoneEmailReturnObject>(sendData.ResponseFromServer);
                            // Field updates are posted to the UI thread because the response
                            // arrives on the background thread.
                            RunOnUiThread(() =>
                            {
                                etPhone.Text = deserializedProduct.response.Phone;
                                etEmail.Text = deserializedProduct.response.Email;
                            });
                        }
                        catch (Exception exx)
                        {

                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Not Connected to Network - Error: 194 - " + exx.Message, ToastLength.Short).Show();
                                progressdialog.Hide();
                                progressdialog.Dismiss();
                            });
                        }

                    }
                    // Runs after both success and failure, so the dialog is dismissed either way.
                    RunOnUiThread(() =>
                    {
                        progressdialog.Hide();
                        progressdialog.Dismiss();
                    });
                });
                newTask.Start();
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Shows a modal alert with one OK button that only closes it.
        /// </summary>
        private void ShowMessage(String message)
        {
            Android.App.AlertDialog.Builder alert = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultDialog);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
            });
            alert.Show();
        }

        /// <summary>
        /// Uses the focused view's window token; when nothing has focus, a new unattached View
        /// supplies the token instead.
        /// </summary>
        public static void hideSoftKeyboard(Activity activity)
        {
            //hide the software keyboard on the phone
            InputMethodManager inputMethodManager = (InputMethodManager)activity.GetSystemService(Activity.InputMethodService);
            View focus = activity.CurrentFocus;
            if (focus == null)
            {
                focus = new View(activity);
            }
            inputMethodManager.HideSoftInputFromWindow(focus.WindowToken, 0);
        }

        /// <summary>
        /// Adds a touch handler to every view that is not an EditText, Button or Spinner, so a
        /// touch there hides the keyboard. It then repeats this for every child of a ViewGroup.
        /// </summary>
        public void setupUI(View view)
        {
            // Set up touch listener for non-text box views to hide keyboard.
            if (!(view is EditText) && !(view is Button) && !(view is Spinner))
            {
                view.Touch += (s, e) =>
                {
                    //hide the soft keyboard
                    bool handled = false;
                    // Down and Up are marked handled; Down also hides the keyboard. Other actions
                    // are left to the view.
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        ElleZa.EmailPhoneEditorActivity.hideSoftKeyboard(this);
                        handled = true;
                    }
                    else if (e.Event.Action == MotionEventActions.Up)
                    {
                        handled = true;
                    }
                    e.Handled = handled;
                };
            }

            //If this is a view group, recursively call this function for inner views.
            if (view is ViewGroup)
            {
                // The recursion covers the whole subtree, including nested ViewGroups.
                for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
                {
                    View innerView = ((ViewGroup)view).GetChildAt(i);
                    setupUI(innerView);
                }
            }
        }
    }
}
