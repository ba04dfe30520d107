/*
 * Shows the tag codes stored in the AlertCode table as a list, lets the user add, rename or delete
 * them, and exports every customer that carries a tag to a CSV file that can then be e-mailed.
 * OnCreate wires the buttons and loads the list through refreshTagCodeList, which the add-dialog
 * close handler, the rename dialog and the delete dialog all call again so the list follows the
 * database. A timer refreshes the title bar's clock, battery and Wi-Fi views every 10 seconds; it
 * runs only between OnResume and OnPause and is disposed in OnDestroy. Taps on a list row go
 * through AlertCodeItemClicked, which refuses codes below 8 and refuses edits while the device's
 * NetConnect flag is true, then offers the rename or delete dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using SQLite.Net;
using System.Collections.Generic;
using Java.IO;
using Android.Net;
using System.IO;
using System.Text;
using System.Linq;
using Android.Net.Wifi;
using System.Timers;


namespace ElleZa
{
    /// <summary>
    /// The theme has no title bar because the layout supplies its own clock, battery and Wi-Fi
    /// views, driven by TokenTitleBar.
    /// </summary>
    [Activity(Label = "View and Add Tags", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class TagListActivity : Activity
    {
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        /// <summary>
        /// Built in OnCreate from the four status views; both OnResume and the timer call its
        /// update method.
        /// </summary>
        TokenTitleBar newTitleBar;
        ListView lvListofTags;
        Button btnExportTaggedCustomers;

        Button btnViewTaggedCustomers;
        /// <summary>
        /// Rows currently shown, sorted by numeric Code; AlertCodeItemClicked indexes it with the
        /// list position, so it must stay in the same order as the adapter built from it.
        /// </summary>
        List<AlertCode> alertCodes = new List<AlertCode>();

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            //goes fullscreen and hides the systemui
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // Clearing ForceNotFullscreen keeps that flag from overriding the Fullscreen flag set
            // just above.
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.TagListLayout);

            tvTime = FindViewById<TextView>(Resource.Id.txtTime);
            tvBattery = FindViewById<TextView>(Resource.Id.txtBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBat);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // The timer is created here but started only in OnResume, so updates happen only while
            // the screen is visible.
            titleBarTimer = new System.Timers.Timer();
            // 10000 ms, so the clock and battery text refresh every 10 seconds.
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += (sender, e) =>
            {
                // Views may only be changed on the UI thread, so the update is posted there from
                // the timer thread.
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            Button btncreate = (Button)FindViewById(Resource.Id.btnADD);
            btncreate.Click += delegate
            {
                try
                {
                    AddTagDialogFragment dialog = AddTagDialogFragment.NewInstance();
                    // Reloading when the dialog closes is what makes a newly added tag appear in
                    // the list.
                    dialog.DialogClosed += OnDialogClosed;
                    dialog.Show(FragmentManager, "dialog");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }


            };

            Button btnBack = (Button)FindViewById(Resource.Id.btnBack);
            btnBack.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            };

            btnExportTaggedCustomers = (Button)FindViewById(Resource.Id.btnExportTaggedCustomers);
            btnExportTaggedCustomers.Click += delegate
            {
                try
                {
                    ExportedTaggedCustomers();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            btnViewTaggedCustomers = (Button)FindViewById(Resource.Id.btnViewTaggedCustomers);
            btnViewTaggedCustomers.Click += delegate
            {
                try
                {
                    // Opens the screen listing the customers that carry a tag.
                    Intent newIntent = new Intent(this, typeof(TaggedCustomersActivity));
                    this.StartActivity(newIntent);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };
            // Must be assigned before refreshTagCodeList, which sets this ListView's adapter.
            lvListofTags = (ListView)FindViewById(Resource.Id.lvListofTags);
            refreshTagCodeList();
        }


        protected override void OnResume()
        {
            base.OnResume();

            // The stored device flag chooses between normal and upside-down portrait each time the
            // screen resumes.
            if (HomeActivity.device.ScreenOrientation == false)
            {
                //portrait mode
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                //reverse portrait mode
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
            // Refreshes immediately so the title bar is current without waiting for the first
            // 10-second tick.
            newTitleBar.updateTimeandBattery();

            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stopping the timer on pause keeps it from posting view updates while the screen is
            // hidden; OnResume starts it again.
            titleBarTimer.Stop();//stop the timer
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            titleBarTimer.Dispose();//dispose if Activity destroyed (extra safety)
        }

        /// <summary>
        /// Reads every AlertCode row, sorts by the integer value of Code, builds a new adapter and
        /// attaches it with the click handler. Any exception, such as a Code that int.Parse
        /// rejects, is shown as a message and the old list stays on screen.
        /// </summary>
        public void refreshTagCodeList()
        {
            try
            {
                alertCodes = new List<AlertCode>();
                alertCodes = HomeActivity.dbConnection.Query<AlertCode>("SELECT * FROM AlertCode");

                // Numeric sort: codes "10", "2" and "8" come out as 2, 8, 10, where a text sort
                // would give "10", "2", "8".
                alertCodes = alertCodes.OrderBy(o => int.Parse(o.Code)).ToList();
                var tagListAdapter = new TagListItemAdapter(this, alertCodes);
                RunOnUiThread(() =>
                {
                    tagListAdapter.NotifyDataSetChanged();
                    lvListofTags.Adapter = tagListAdapter;

                    // This method runs after every change, so removing the handler before adding
                    // it keeps exactly one subscription; otherwise one tap would open several
                    // dialogs. Removing a handler that was never added does nothing.
                    lvListofTags.ItemClick -= AlertCodeItemClicked; //remove it if it was already added
                    lvListofTags.ItemClick += AlertCodeItemClicked;
                });
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }

        }

        /// <summary>
        /// Runs when the add dialog raises DialogClosed and reloads the list from the database.
        /// </summary>
        void OnDialogClosed(object sender, DialogEventArgs1 e)
        {
            refreshTagCodeList();
        }

        private void ShowMessage(string message)
        {
            // The second argument is a theme resource id; the OK button only closes the dialog.
            AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (Sender, e) =>
            {

            });
            alert.Show();
        }

        /// <summary>
        /// Selects customers whose TagCode is neither NULL nor empty, oldest RecordAddDate first,
        /// and writes one line each as LastName,FirstName,DLNumber,DOB,TagCode with no header row.
        /// When the file is closed it asks whether to e-mail it.
        /// </summary>
        void ExportedTaggedCustomers()
        {
            var customers = HomeActivity.dbConnection.Query<CustStatus>("SELECT * FROM CustStatus Where TagCode IS NOT NULL AND TagCode<>'' ORDER BY RecordAddDate");
            var serialNumber = "";
            // On SDK levels above O, Build.GetSerial is used; on O and below, the Build.Serial
            // field.
            if (Build.VERSION.SdkInt > BuildVersionCodes.O)
            {
                serialNumber = Build.GetSerial();
            }
            else
            {
                serialNumber = Build.Serial;
            }

            // Gives a name such as BannedVIP_<serial>_<yyyyMMdd>.csv; with FileMode.Create a
            // second export on the same day overwrites the first.
            string filePath = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "BannedVIP_" + serialNumber + "_" + DateTime.Now.ToString("yyyyMMdd") + ".csv";

            // The using block closes the stream before the e-mail prompt, so the file is complete
            // when it is attached.
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                StringBuilder newString = new StringBuilder();

                foreach (CustStatus customer in customers)
                {
                    newString = new StringBuilder();
                    newString.Append(customer.LastName); //LastName

                    newString.Append(",");

                    newString.Append(customer.FirstName); //FirstName

                    newString.Append(",");

                    newString.Append(customer.DLNumber); //DLNumber

                    newString.Append(",");

                    var DateOfBirth = "";
                    // An 8-character DOB is kept; any other length gets one leading zero, so
                    // "1231990" becomes "01231990".
                    if (customer.DOB.Length == 8)
                        DateOfBirth = customer.DOB;
                    else
                        DateOfBirth = "0" + customer.DOB;

                    newString.Append(DateOfBirth);//DOB

                    newString.Append(",");

                    newString.Append(customer.TagCode);//TagCode

                    AddText(fs, newString.ToString());
                    // Every record, including the last, ends with the platform newline.
                    AddNewLine(fs);
                }



            }

            // The file stays on disk whether or not the user chooses to send it.
            SendEmailMessage("Would you like to send this file?", filePath, "AlmeLin Customer Export");
        }

        private static void AddText(FileStream fs, string value)
        {
            // The true flag only affects GetPreamble; GetBytes adds no byte-order mark, so each
            // field is plain UTF-8.
            byte[] info = new System.Text.UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        private void AddNewLine(FileStream fs)
        {
            // Environment.NewLine is ASCII, so this writes the same bytes UTF-8 would.
            byte[] info = System.Text.Encoding.ASCII.GetBytes(System.Environment.NewLine);
            fs.Write(info, 0, info.Length);
        }

        /// <summary>
        /// Yes passes the file on to sendEmailWithAttachment; No only closes the dialog.
        /// </summary>
        private void SendEmailMessage(string message, string filePath, string emailTitle)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
            alert.SetMessage(message);
            alert.SetPositiveButton("Yes", (Sender, e) =>
            {
                sendEmailWithAttachment(filePath, emailTitle);

            });
            alert.SetNegativeButton("No", (Sender, e) =>
            {

            });
            alert.Show();
        }

        /// <summary>
        /// Builds an ACTION_SEND intent with the subject and a file URI as the attachment stream;
        /// the message/rfc822 type makes the chooser offer e-mail apps.
        /// </summary>
        public void sendEmailWithAttachment(string filePath, string emailTitle)
        {
            Intent email = new Intent(Intent.ActionSend);


            Java.IO.File emailFile = new Java.IO.File(filePath);
            Android.Net.Uri fileUri = Android.Net.Uri.FromFile(emailFile);
            // Readable by everyone, not only the owner, so the app receiving the intent can open
            // the file.
            emailFile.SetReadable(true, false);
            email.PutExtra(Intent.ExtraSubject, emailTitle);
            email.PutExtra(Intent.ExtraStream, fileUri);
            email.SetType("message/rfc822");
            // The file URI may leave the app only with the VM policy reset, as ManageDatabaseActivity does.
            Android.OS.StrictMode.SetVmPolicy(new Android.OS.StrictMode.VmPolicy.Builder().Build());
            StartActivity(Intent.CreateChooser(email, "Send mail..."));
        }

        /// <summary>
        /// Reads the first Device row, then checks the tapped row's Code and the NetConnect flag
        /// before offering Modify, Delete or Cancel. An empty Device table makes ElementAt throw.
        /// </summary>
        public void AlertCodeItemClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            var deviceQuery = HomeActivity.dbConnection.Table<Device>();
            Device device = deviceQuery.ElementAt(0);
            // Codes 0 to 7 cannot be renamed or deleted.
            if (int.Parse(alertCodes[e.Position].Code) < 8)
            {
                ShowMessage("Unable to modify tags 0 through 7.");
                return;
            }
            // NetConnect is stored as text; Boolean.Parse accepts "True" or "False" in any case
            // and throws on anything else.
            if (Boolean.Parse(device.NetConnect))
            {
                ShowMessage("Unable to modify tags when connected to Sync network.");
                return;
            }
            AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
            alert.SetMessage("Do you want to MODIFY or DELETE this tag?");
            alert.SetPositiveButton("Modify", (Sender, a) =>
            {
                // The button lambdas read alertCodes when pressed, using the position captured
                // from the tap.
                AlertCodeModifyAlertMessage(alertCodes[e.Position].Code, alertCodes[e.Position].Message);
            });
            alert.SetNeutralButton("Delete", (Sender, b) =>
            {
                AlertCodeDeleteWarning(alertCodes[e.Position].Code);

            });
            alert.SetNegativeButton("Cancel", (Sender, c) =>
            {

            });
            alert.Show();
        }

        /// <summary>
        /// Confirms, then clears the tag fields of every customer holding this code before deleting
        /// the code row, so no customer is left pointing at a deleted code, and finally reloads the
        /// list.
        /// </summary>
        public void AlertCodeDeleteWarning(string tagCode)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetMessage("Do you want to delete this item? \nWarning!!\nAny customer who has this tag will no longer be tagged!!");
            alert.SetPositiveButton("YES", (Sender, e) =>
            {
                HomeActivity.dbConnection.Execute("UPDATE CustStatus SET TagCode = ?, TagMessage= ?, TagNote = ?, TagDate = ?, TagExpiration = ? Where TagCode= ?", "", "", "", "", "", tagCode);
                HomeActivity.dbConnection.Execute("DELETE FROM AlertCode WHERE Code=?", tagCode);
                refreshTagCodeList();

            });
            alert.SetNegativeButton("NO", (Sender, e) =>
            {

            });
            alert.Show();
        }

        /// <summary>
        /// Shows a text box prefilled with the current message; Submit stores its text, even empty
        /// text, as the new Message for this Code, then reloads the list. The Code itself never
        /// changes.
        /// </summary>
        public void AlertCodeModifyAlertMessage(string tagCode, string currentMessage)
        {

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            EditText userInput = new EditText(this);
            string EditTextMessage = "Enter new name below";
            userInput.Text = currentMessage as string;
            alert.SetTitle(EditTextMessage);
            alert.SetView(userInput);
            alert.SetPositiveButton("Submit", (Sender, e) =>
            {
                HomeActivity.dbConnection.Execute("UPDATE AlertCode SET Message = ? Where Code= ?", userInput.Text, tagCode);

                refreshTagCodeList();
            });
            alert.SetNegativeButton("Cancel", (Sender, e) =>
            {
            });
            alert.Show();

        }

        /// <summary>
        /// Focuses the box and forces the soft keyboard open; HideKeyboard below closes it for that
        /// box's window.
        /// </summary>
        private void ShowKeyboard(EditText userInput)
        {
            userInput.RequestFocus();
            InputMethodManager IMM = (InputMethodManager)GetSystemService(Context.InputMethodService);
            IMM.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
        }

        private void HideKeyboard(EditText userInput)
        {
            InputMethodManager IMM = (InputMethodManager)GetSystemService(Context.InputMethodService);
            IMM.HideSoftInputFromWindow(userInput.WindowToken, HideSoftInputFlags.None);
        }
    }
}
