/*
 * Lists every stored questionnaire response row, lets the user edit a row's question prompt or
 * delete the row, and exports the loaded rows to a CSV file that can then be emailed. OnCreate
 * wires the buttons and calls refreshLeadCaptureQuestionList, which reloads the
 * questionnaireResponses field from the database and rebinds the list. The export and the
 * item-click dialogs all read that same field by position, so it must match what the list shows.
 * Returning from the add-question screen with Ok, or from the full responses screen with any
 * result, triggers another reload. A ten-second timer updates the clock and battery bar while the
 * activity is in the foreground.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SQLite.Net;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using Java.IO;

namespace ElleZa
{
    [Activity(Label = "Lead Capture Responses", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class LeadCaptureResponsesActivity : Activity
    {
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        TokenTitleBar newTitleBar;
        ListView lvListofQuestions;
        Button btnExportQuestions;
        Button btnAddQuestion;
        Button btnResponses;

        /// <summary>
        /// Request code for the add-question screen; OnActivityResult reloads the list only when
        /// that screen returns Result.Ok.
        /// </summary>
        public const int ADDQUESTION_CALLBACK = 36230;
        /// <summary>
        /// Request code for the full responses screen, whose deletes the list reloads on return.
        /// </summary>
        public const int RESPONSES_CALLBACK = 36232;

        /// <summary>
        /// Fires every ten seconds on a thread-pool thread once started; OnResume starts it,
        /// OnPause stops it and OnDestroy disposes it.
        /// </summary>
        System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hides the system status bar, so the custom title bar built below shows the clock and
            // battery instead.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            SetContentView(Resource.Layout.LeadCaptureResponses_layout);

            this.tvTime = (TextView)FindViewById(Resource.Id.textViewClockTime);
            this.tvBattery = (TextView)FindViewById(Resource.Id.textViewBatteryTime);
            this.ivWifi = (ImageView)FindViewById(Resource.Id.imageViewWifi);
            this.ivBattery = (ImageView)FindViewById(Resource.Id.imageViewBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed runs off the UI thread, so the view update is posted back with
            // RunOnUiThread.
            titleBarTimer.Elapsed += delegate
            {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            //Setup Add Question button
            btnAddQuestion = (Button)FindViewById(Resource.Id.btnAddQuestion);
            btnAddQuestion.Click += delegate
            {
                try
                {
                    Intent intent = new Intent(this, typeof(AddQuestionActivity));
                    this.StartActivityForResult(intent, ADDQUESTION_CALLBACK);
                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                }
            };

            //Setup Finish button
            Button btnFinish = (Button)FindViewById(Resource.Id.btnFinish);
            btnFinish.Click += delegate
            {
                try
                {
                    Finish();

                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                }
            };

            //Setup Export Questions button
            btnExportQuestions = (Button)FindViewById(Resource.Id.btnExportResponses);
            btnExportQuestions.Click += delegate
            {
                try
                {
                    // Builds the name from the device serial and the current time, ending for
                    // example in "_9-05-00.csv"; the hour pattern H is unpadded while minutes and
                    // seconds have two digits. FileMode.Create overwrites a file that has the same
                    // name.
                    string fileName = HomeActivity.getDirectoryPath() + System.IO.Path.DirectorySeparatorChar + "Survey_" + Build.Serial + "_" + DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss") + ".csv";
                    // Writes one line per row of questionnaireResponses as loaded by the last
                    // refresh, and with no rows the file is created empty. Only the prompt and
                    // answer pass through CsvField, the time and names are written as they are,
                    // and each line ends with a trailing comma.
                    using (FileStream fs = new FileStream(fileName, FileMode.Create))
                        foreach (QuestionnaireResponse r in questionnaireResponses)
                        {
                            AddText(fs, r.TimeSubmitted + "," + r.LastName + "," + r.FirstName + "," + QuestionnaireFullResponseActivity.CsvField(r.QuestionnairePrompt) + "," + QuestionnaireFullResponseActivity.CsvField(r.QuestionnaireAnswer) + ",");
                            AddNewLine(fs);
                        }
                    // The send prompt appears only after the using block has closed the stream, so
                    // the attachment is fully written.
                    SendEmailMessage(fileName + " successfully saved in Documents/ElleZa folder.\n\nWould you like to send this file?", fileName, "AlmeLin Customer Export");
                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                }
            };

            //Setup Responses button
            btnResponses = (Button)FindViewById(Resource.Id.btnViewResponses);
            btnResponses.Click += delegate
            {
                try
                {
                    // Started for a result so OnActivityResult can reload this list after rows are
                    // deleted on that screen.
                    StartActivityForResult(new Intent(this, typeof(QuestionnaireFullResponseActivity)), RESPONSES_CALLBACK);
                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                }
            };

            this.lvListofQuestions = (ListView)FindViewById(Resource.Id.lvQuestions);

            refreshLeadCaptureQuestionList();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // false selects normal portrait and true the upside-down ReversePortrait, applied
            // again on every resume.
            if (HomeActivity.device.ScreenOrientation == false)
                this.RequestedOrientation = ScreenOrientation.Portrait;
            else
                this.RequestedOrientation = ScreenOrientation.ReversePortrait;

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
        /// Backing list for the ListView. It is replaced on each refresh, and the click handlers
        /// index it by e.Position, so it must be the same list given to the adapter.
        /// </summary>
        private List<QuestionnaireResponse> questionnaireResponses = new List<QuestionnaireResponse>();

        /// <summary>
        /// Reloads every QuestionnaireResponse row, sorts the rows by ID in memory and binds a
        /// fresh adapter. Any exception is shown in a dialog instead of propagating.
        /// </summary>
        public void refreshLeadCaptureQuestionList()
        {
            try
            {
                QuestionnaireResponseListItemAdapter questionnaireListAdapter = null;

                questionnaireResponses = new List<QuestionnaireResponse>();
                questionnaireResponses = HomeActivity.dbConnection.Query<QuestionnaireResponse>("SELECT * FROM QuestionnaireResponse");

                // Sorting here fixes the row order that both the export and the position-based
                // click handlers rely on.
                questionnaireResponses = questionnaireResponses.OrderBy(o => o.ID).ToList();

                questionnaireListAdapter = new QuestionnaireResponseListItemAdapter(this, questionnaireResponses);


                RunOnUiThread(() =>
                {
                    questionnaireListAdapter.NotifyDataSetChanged();
                    lvListofQuestions.Adapter = questionnaireListAdapter;

                    // Removing before adding keeps exactly one ItemClick handler, since each
                    // refresh runs this block again.
                    this.lvListofQuestions.ItemClick -= QuestionnaireItemClicked;
                    this.lvListofQuestions.ItemClick += QuestionnaireItemClicked;

                });

            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the list when a dialog reports that it has closed.
        /// </summary>
        void OnDialogClosed(object sender, DialogEventArgs1 e)
        {
            refreshLeadCaptureQuestionList();
        }

        /// <summary>
        /// Shows the text in a dialog whose OK button only dismisses it.
        /// </summary>
        private void ShowMessage(string message)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
            });
            alert.Show();
        }

        private static void AddText(FileStream fs, string value)
        {
            // GetBytes emits no byte-order mark, so the UTF-8 text goes into the file without a
            // preamble.
            byte[] info = new UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        private void AddNewLine(FileStream fs)
        {
            // Environment.NewLine is "\n" on Android, so this writes a single byte.
            byte[] info = Encoding.ASCII.GetBytes(System.Environment.NewLine);
            fs.Write(info, 0, info.Length);
        }

        /// <summary>
        /// Asks whether to send the exported file; only Yes goes on to sendEmailWithAttachment.
        /// </summary>
        private void SendEmailMessage(string message, string filePath, string emailTitle)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            alert.SetMessage(message);
            alert.SetPositiveButton("Yes", (senderAlert, args) =>
            {
                sendEmailWithAttachment(filePath, emailTitle);
            });
            alert.SetNegativeButton("No", (senderAlert, args) =>
            {
            });
            alert.Show();

        }

        public void sendEmailWithAttachment(string filePath, string emailTitle)
        {
            Intent emailIntent = new Intent(Android.Content.Intent.ActionSend);

            // SetReadable(true, false) grants read access to all apps and not only the owner, so
            // the receiving mail app can open the file URI.
            Java.IO.File csvFile = new Java.IO.File(filePath);
            Android.Net.Uri uri = Android.Net.Uri.FromFile(csvFile);
            csvFile.SetReadable(true, false);

            emailIntent.PutExtra(Android.Content.Intent.ExtraSubject, emailTitle);
            emailIntent.PutExtra(Android.Content.Intent.ExtraStream, uri);
            // The rfc822 type limits the chooser to apps that handle mail.
            emailIntent.SetType("message/rfc822");
            // The file URI may leave the app only with the VM policy reset, as ManageDatabaseActivity does.
            Android.OS.StrictMode.SetVmPolicy(new Android.OS.StrictMode.VmPolicy.Builder().Build());

            this.StartActivity(Intent.CreateChooser(emailIntent, "Send mail..."));
        }

        /// <summary>
        /// Offers Modify, Delete or Cancel for the tapped row. Each button reads
        /// questionnaireResponses[e.Position] at the moment it is pressed.
        /// </summary>
        public void QuestionnaireItemClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
                TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
                Device device = devices.ElementAt(0);

                Android.App.AlertDialog.Builder alertEmail = new Android.App.AlertDialog.Builder(this);
                alertEmail.SetMessage("Do you want to MODIFY or DELETE this question?");
                alertEmail.SetPositiveButton("Modify", (senderAlert, args) =>
                {

                    string qText = questionnaireResponses[e.Position].QuestionnairePrompt;
                    // Modify passes QuestionnaireID, the question's own ID, while Delete passes
                    // the response row's ID.
                    int id = questionnaireResponses[e.Position].QuestionnaireID;
                    QuestionnaireModifyAlertMessage(id, qText);
                });
                alertEmail.SetNeutralButton("Delete", (senderAlert, args) =>
                {
                    int id = questionnaireResponses[e.Position].ID;
                    QuestionnaireDeleteWarning(id);

                });
                alertEmail.SetNegativeButton("Cancel", (senderAlert, args) =>
                {

                });
                alertEmail.Show();
        }

        /// <summary>
        /// Asks for confirmation, then deletes one QuestionnaireResponse row by its ID and reloads
        /// the list; NO leaves the data untouched.
        /// </summary>
        public void QuestionnaireDeleteWarning(int id)
        {
            Android.App.AlertDialog.Builder warning = new Android.App.AlertDialog.Builder(this);
            warning.SetMessage("Do you want to delete this item? \nWarning!!");
            warning.SetPositiveButton("YES", (senderAlert, args) =>
            {

                HomeActivity.dbConnection.Execute("DELETE FROM QuestionnaireResponse WHERE ID=?", new object[] { id });
                this.refreshLeadCaptureQuestionList();

            });
            warning.SetNegativeButton("NO", (senderAlert, args) =>
            {

            });
            warning.Show();
        }

        /// <summary>
        /// Prompts with the current text already filled in; Submit rewrites the Prompt of the
        /// Questionnaire row with that ID, then reloads this list.
        /// </summary>
        public void QuestionnaireModifyAlertMessage(int id, string questionText)
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
            EditText userInput = new EditText(this);

            string title = "Enter new name below";

            userInput.Text = questionText;

            alert.SetTitle(title);
            alert.SetView(userInput);

            alert.SetPositiveButton("Submit", (senderAlert, args) =>
            {
                // The entered text is bound as a parameter, so quotes in it need no escaping.
                HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET Prompt = ? Where ID= ?", new object[] { userInput.Text, id });
                this.refreshLeadCaptureQuestionList();

            });

            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
            });

            alert.Show();
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any other request code is ignored.
            switch (requestCode)
            {
                case ADDQUESTION_CALLBACK://----------------UPDATE ITEMS FROM ADD QUESTION
                    if (resultCode == Result.Ok)
                    {
                        this.refreshLeadCaptureQuestionList();
                    }
                    break;
                case RESPONSES_CALLBACK:
                    this.refreshLeadCaptureQuestionList();
                    break;
            }
        }

        /// <summary>
        /// Focuses the field and toggles the soft keyboard with the Forced flag.
        /// </summary>
        private void ShowKeyboard(EditText userInput)
        {
            userInput.RequestFocus();
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Hides the soft keyboard attached to the field's window token.
        /// </summary>
        private void HideKeyboard(EditText userInput)
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(userInput.WindowToken, 0);
        }
    }
}
