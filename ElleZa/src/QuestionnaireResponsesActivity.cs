/*
 * Shows stored questionnaire responses as one list entry per submission and exports them to a CSV
 * file that can then be emailed. refreshLeadCaptureQuestionList reads every QuestionnaireResponse
 * row and groups the rows that share a WholeResponseID into one QuestionnaireFullResponse holding
 * its prompt/answer pairs. It sorts the groups newest first and binds them through
 * QuestionnaireFullResponseListItemAdapter. The item-click handler and ExportResponses both read
 * that same list, so both rely on a refresh having run first. ExportResponses writes the file on a
 * background task, with columns chosen by the stored QuestionnaireOptions, then returns to the UI
 * thread to announce the file and offer to email it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;

namespace ElleZa
{
    /// <summary>
    /// Full-screen activity whose lifecycle methods start and stop the title bar timer. Its buttons
    /// close the screen, export, open the export options, or delete every response behind a pin and
    /// a confirmation.
    /// </summary>
    [Activity(Label = "Lead Capture Responses", Theme="@android:style/Theme.Light.NoTitleBar")]
    public class QuestionnaireFullResponseActivity : Activity
    {
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi,ivBattery;
        TokenTitleBar newTitleBar;
        /// <summary>
        /// Grouped responses, newest first. A refresh replaces this list, and the adapter, the
        /// click handler and the export all index into it.
        /// </summary>
        List<QuestionnaireFullResponse> questionnaireFullResponses = new List<QuestionnaireFullResponse>();
        ListView lvListofQuestions;
        Button btnExportResponses, btnDeleteResponses, btnExportOptions;
        /// <summary>
        /// Replaced by the export with a new dialog each run; the export's catch block dismisses
        /// whatever instance this field holds at that moment.
        /// </summary>
        ProgressDialog progressdialog;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, so the handler below has
        /// to marshal the title bar update onto the UI thread.
        /// </summary>
        System.Timers.Timer titleBarTimer;

        /// <summary>
        /// Request code checked in OnActivityResult; only a result coming back under this code with
        /// Result.Ok triggers a list refresh.
        /// </summary>
        public const int ADDQUESTION_CALLBACK = 36230;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Requests full-screen and clears any forced non-full-screen flag before the layout is
            // set, so the status bar stays hidden behind the custom title bar.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            this.Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.leadcapture_view_responses);

            progressdialog = new ProgressDialog(this);

            //Title bar
            tvTime = FindViewById<TextView>(Resource.Id.tvClock);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBatteryLevel);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new System.Timers.Timer();
            // Interval is in milliseconds, so the clock and battery readout update every ten
            // seconds; OnResume starts the timer.
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += delegate
            {

                RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            };
            //Close button
            Button btn = FindViewById<Button>(Resource.Id.btn_close);
            btn.Click += delegate
            {
                try
                {
                    this.Finish();
                }
                catch (Exception er)
                {
                    ShowMessage(er.Message);
                }

            };

            //Export button
            btnExportResponses = FindViewById<Button>(Resource.Id.btnExportResponses);
            btnExportResponses.Click += delegate
            {
                try
                {
                    ExportResponses();
                }
                catch (Exception er)
                {
                    ShowMessage(er.Message);
                }

            };

            btnExportOptions = FindViewById<Button>(Resource.Id.btnExportOptions);
            btnExportOptions.Click += delegate
            {
                try
                {
                    Intent nextActivity = new Intent(this, typeof(QuestionnaireOptionsActivity));
                    this.StartActivity(nextActivity);
                }
                catch (Exception er)
                {
                    ShowMessage(er.Message);
                }

            };

            //Delete button
            btnDeleteResponses = FindViewById<Button>(Resource.Id.btnDeleteResponses);
            btnDeleteResponses.Click += delegate
            {
                try
                {
                    // The pin dialog reports a bool. On true, DeleteResponses only shows a second
                    // confirmation and nothing is removed yet; on false, a toast is shown instead.
                    PincodeFragment _pincodeFragment = new PincodeFragment((dialogResult) =>
                    {
                        if (dialogResult == true) { DeleteResponses(); }
                        else { Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show(); }

                    });
                    _pincodeFragment.Show(FragmentManager, "Stuff");
                }
                catch (Exception er)
                {
                    ShowMessage(er.Message);
                }

            };

            //Activity controls
            lvListofQuestions = FindViewById<ListView>(Resource.Id.lvResponses);

            // Runs on the UI thread during creation, so the list is populated before the activity
            // first appears.
            refreshLeadCaptureQuestionList();
        }

        

        protected override void OnResume()
        {
            base.OnResume();

            // The negation binds to ScreenOrientation before the comparison. A false setting gives
            // portrait, and a true setting gives reverse portrait.
            if (!HomeActivity.device.ScreenOrientation == true)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
                RequestedOrientation = ScreenOrientation.ReversePortrait;

            // Refreshes once immediately, because the timer's first tick only comes ten seconds
            // after Start.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here means no ticks post UI work while the activity is in the background;
            // OnResume restarts the timer.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Called last in the lifecycle; after this the timer must not be started again.
            titleBarTimer.Dispose();

        }

        //Update questionnaire list
        public void refreshLeadCaptureQuestionList()
        {
            try
            {
                // Starts from an empty list, so a refresh after a delete or edit never keeps stale
                // groups.
                questionnaireFullResponses = new List<QuestionnaireFullResponse>();
                List<QuestionnaireResponse> queryResponses = (HomeActivity.dbConnection.Query<QuestionnaireResponse>("SELECT * FROM QuestionnaireResponse"));
                
                foreach(var item in queryResponses)
                {
                    // Linear search by WholeResponseID, so grouping cost grows with responses
                    // times rows. Example: rows with IDs A, A, B produce two groups, A with
                    // NumberOfResponses 2 and two pairs, and B with 1.
                    QuestionnaireFullResponse response = questionnaireFullResponses.Find(o => o.WholeResponseID == item.WholeResponseID);
                    if(response == null)
                    {
                        // The first row seen for an ID supplies the submission time and the
                        // personal fields; later rows with the same ID only add their
                        // prompt/answer pair.
                        response = new QuestionnaireFullResponse();
                        response.DateSubmitted = item.TimeSubmitted;
                        response.FirstName = item.FirstName;
                        response.LastName = item.LastName;
                        response.IDNumber = item.IDNumber;
                        response.Address = item.Address;
                        response.City = item.City;
                        response.State = item.State;
                        response.Zipcode = item.Zipcode;
                        response.DOB = item.DOB;
                        response.Expiration = item.Expiration;
                        response.Sex = item.Sex;
                        response.NumberOfResponses = 1;
                        response.WholeResponseID = item.WholeResponseID;

                        response.QuestionAnswers.Add(new QuestionAnswer(item.QuestionnairePrompt, item.QuestionnaireAnswer));

                        questionnaireFullResponses.Add(response);

                    }
                    else
                    {
                        response.NumberOfResponses++;
                        response.QuestionAnswers.Add(new QuestionAnswer(item.QuestionnairePrompt, item.QuestionnaireAnswer));

                    }
                }
                
                // OrderBy sorts oldest first and Reverse flips the list to newest first. Groups
                // with equal times therefore end up in reverse of their query order.
                questionnaireFullResponses = questionnaireFullResponses.OrderBy(o => o.DateSubmitted).ToList();
                questionnaireFullResponses.Reverse();

                var questionnaireListAdapter = new QuestionnaireFullResponseListItemAdapter(this, questionnaireFullResponses);

                // Already on the UI thread when called from OnCreate or a dialog button, in which
                // case RunOnUiThread runs the block at once.
                RunOnUiThread(() =>
                {
                    questionnaireListAdapter.NotifyDataSetChanged();
                    this.lvListofQuestions.Adapter = questionnaireListAdapter;
                    // Removing the handler before adding it keeps exactly one subscription,
                    // however many times the list is refreshed.
                    this.lvListofQuestions.ItemClick -= new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(this.QuestionnaireItemClicked);
                    this.lvListofQuestions.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(this.QuestionnaireItemClicked);
                });
            }
            catch (Exception er)
            {
                ShowMessage(er.Message);
            }

        }

        /// <summary>
        /// Dialog-closed handler that rebuilds the list so any change made in the dialog is shown.
        /// </summary>
        private void OnDialogClosed(object sender, DialogEventArgs1 e)
        {
            refreshLeadCaptureQuestionList();
        }


        /// <summary>
        /// Simple one-button alert used by every catch block here to show the exception message.
        /// </summary>
        void ShowMessage(String message)
        {

            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (c, ev) =>
            {
                // Ok button click task
            });
            builder.Show();

        }

        void DeleteResponses()
        {

            var builder = new AlertDialog.Builder(this);
            builder.SetMessage("Are you sure you want to delete all responses? This cannot be reversed.");
            builder.SetPositiveButton("Yes - Delete", (c, ev) =>
            {
                // Removes every response row with no filter, then rebuilds the now-empty list.
                HomeActivity.dbConnection.Execute("DELETE FROM QuestionnaireResponse");
                refreshLeadCaptureQuestionList();
            });
            builder.SetNegativeButton("No", (c, ev) =>
            {
            });
            builder.Show();

        }

        /// <summary>
        /// Encodes the text as UTF-8 and writes it straight to the stream. The constructor flag
        /// only affects GetPreamble, which isn't called, so no byte-order mark is written.
        /// </summary>
        private static void AddText(FileStream fs, string value)
        {
            byte[] info = new System.Text.UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        /// <summary>
        /// CSV quoting: a value with no comma, quote, CR or LF, or a null value, is returned
        /// unchanged; otherwise inner quotes are doubled and the whole value is wrapped. Example:
        /// 12 "B", Main becomes "12 ""B"", Main". A null passed on to StringBuilder.Append adds
        /// nothing, leaving an empty cell.
        /// </summary>
        internal static string CsvField(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private async void ExportResponses()
        {
            // This is an async void method, so an exception thrown inside the Task is not caught
            // by the try/catch around the button's ExportResponses call; it is caught here.
            try
            {
            await Task.Run(() =>

            {

                // Posted from the background thread, so the dialog appears asynchronously while
                // the export continues. Later posts go to the same UI queue in order, so the
                // dismiss below runs after this creation.
                RunOnUiThread(() => {
                    progressdialog = new ProgressDialog(this);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Exporting Customers...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });

                // Uses the first stored options row. If the table is empty, a default-constructed
                // row is inserted and those defaults drive this export.
                QuestionnaireOptions questionnaireOptions = new QuestionnaireOptions();
                var questionnaireOptionsQuery = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
                if (questionnaireOptionsQuery.Count() > 0)
                    questionnaireOptions = questionnaireOptionsQuery.ElementAt(0);
                else
                {
                    HomeActivity.dbConnection.Insert(questionnaireOptions);
                }

                // The file name is the export directory, then Survey_, the device serial and the
                // current local time formatted yyyy-MM-dd_H-mm-ss (hour without a leading zero),
                // then .csv. FileMode.Create overwrites a file of the same name.
                string fileName = HomeActivity.getDirectoryPath() + System.IO.Path.DirectorySeparatorChar + "Survey_" + Build.Serial.ToString() + "_" + DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss") + ".csv";
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    StringBuilder sb = new StringBuilder();
                    // Each header and data cell is followed by a comma, so every line ends with a
                    // trailing comma. Address, answer and other free-text values that contain a
                    // comma, quote or line break are quoted so the columns stay aligned. Header columns and data
                    // columns must be checked by the same option flags, in the same order, or the
                    // columns will not line up.
                    if (questionnaireOptions.IncludeHeaders == true)
                    {
                        sb.Append("Response Date/Time");
                        sb.Append(",");
                        if (questionnaireOptions.ExportLastName == true)
                        {
                            sb.Append("Last Name");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportFirstName == true)
                        {
                            sb.Append("First Name");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportIDNumber == true)
                        {
                            sb.Append("ID Number");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportAddress == true)
                        {
                            sb.Append("Address");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportCity == true)
                        {
                            sb.Append("City");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportState == true)
                        {
                            sb.Append("State");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportZipcode == true)
                        {
                            sb.Append("Zip code");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportDOB == true)
                        {
                            sb.Append("DOB");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportExpiration == true)
                        {
                            sb.Append("Expiration");
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportSex == true)
                        {
                            sb.Append("Sex");
                            sb.Append(",");
                        }
                        // Question columns follow the last list entry, which after the
                        // newest-first sort is the earliest submission; an empty list writes no
                        // question columns. Example: three pairs with IncludeQuestionsInRow give
                        // six columns (Prompt 1, Response 1, up to Response 3); without it, three
                        // columns named after the questions.
                        for (int i = 0; questionnaireFullResponses.Count > 0 && i < questionnaireFullResponses[questionnaireFullResponses.Count - 1].QuestionAnswers.Count; i++)
                        {
                            if (questionnaireOptions.IncludeQuestionsInRow == true)
                            {
                                sb.Append("Prompt " + (i + 1).ToString());
                                sb.Append(",");
                                sb.Append("Response " + (i + 1).ToString());
                                sb.Append(",");
                            }
                            else
                            {
                                sb.Append(questionnaireFullResponses[questionnaireFullResponses.Count - 1].QuestionAnswers[i].Question);
                                sb.Append(",");
                            }
                        }
                        AddText(fs, sb.ToString());
                        AddNewLine(fs);
                    }

                    // One line per grouped response, in the same newest-first order as the
                    // on-screen list.
                    for (int i = 0; i < questionnaireFullResponses.Count; i++)
                    {
                        sb = new StringBuilder();
                        QuestionnaireFullResponse current = questionnaireFullResponses[i];
                        DateTime localDate = current.DateSubmitted;
                        TimeZoneInfo cstZone = TimeZoneInfo.Local;
                        System.TimeSpan cstOffset = cstZone.GetUtcOffset(localDate);
                        // Adds the device's current UTC offset for that moment to the stored time.
                        // Example: a stored 15:00 with an offset of minus five hours is written as
                        // 10:00.
                        System.DateTime cstTime = localDate + cstOffset;
                        sb.Append(cstTime.ToString());
                        sb.Append(",");
                        if (questionnaireOptions.ExportLastName == true)
                        {
                            sb.Append(current.LastName);
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportFirstName == true)
                        {
                            sb.Append(current.FirstName);
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportIDNumber == true)
                        {
                            sb.Append(current.IDNumber);
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportAddress == true)
                        {
                            sb.Append(CsvField(current.Address));
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportCity == true)
                        {
                            sb.Append(CsvField(current.City));
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportState == true)
                        {
                            sb.Append(CsvField(current.State));
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportZipcode == true)
                        {
                            sb.Append(CsvField(current.Zipcode));
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportDOB == true)
                        {
                            sb.Append(CsvField(current.DOB));
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportExpiration == true)
                        {
                            sb.Append(CsvField(current.Expiration));
                            sb.Append(",");
                        }
                        if (questionnaireOptions.ExportSex == true)
                        {
                            sb.Append(CsvField(current.Sex));
                            sb.Append(",");
                        }
                        // Mirrors the header layout: in-row mode writes prompt then answer for
                        // each pair, otherwise only the answer, under the header cell that carries
                        // the question text.
                        for (int q = 0; q < current.QuestionAnswers.Count; q++)
                        {
                            if (questionnaireOptions.IncludeQuestionsInRow == true)
                            {
                                sb.Append(CsvField(current.QuestionAnswers[q].Question));
                                sb.Append(",");
                            }
                            sb.Append(CsvField(current.QuestionAnswers[q].Answer));
                            sb.Append(",");
                        }

                        AddText(fs, sb.ToString());
                        AddNewLine(fs);

                    }
                }
                // Runs after the using block has closed the stream, so the media scan and the
                // email offer see the complete file.
                RunOnUiThread(() =>
                {
                    Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                    Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(fileName));
                    mediaScanIntent.SetData(contentUri);
                    // Asks the media scanner to index the new file so it shows up in file browsers
                    // and when the device is connected over USB.
                    this.SendBroadcast(mediaScanIntent);

                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    // The email prompt is shown only if the file is present on disk.
                    if(System.IO.File.Exists(fileName)) SendEmailMessage(fileName + " successfully saved in Documents/ElleZa folder.\n\nWould you like to send this file?", fileName, "AlmeLin Customer Export");
                });

            });
            }
            catch (Exception er)
            {
                // An exception inside Task.Run comes back through the await and lands here. The
                // dialog is dismissed first so the error alert isn't hidden behind the spinner.
                progressdialog.Dismiss();
                ShowMessage(er.Message);
            }
        }

        /// <summary>
        /// Writes Environment.NewLine encoded as ASCII after each header or data line.
        /// </summary>
        void AddNewLine(FileStream fs)
        {
            // Add some text to file    
            Byte[] newline = System.Text.Encoding.ASCII.GetBytes(System.Environment.NewLine);
            fs.Write(newline, 0, newline.Length);
        }

        /// <summary>
        /// Yes/No prompt; only Yes opens the mail chooser with the file attached.
        /// </summary>
        void SendEmailMessage(String message, String filePath, String emailTitle)
        {

            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("Yes", (c, ev) =>
            {
                sendEmailWithAttachment(filePath, emailTitle);
            });
            builder.SetNegativeButton("No", (c, ev) =>
            {
            });
            builder.Show();

        }

        public void sendEmailWithAttachment(String filePath, String emailTitle)
        {
            Intent emailIntent = new Intent(Intent.ActionSend);
            var file = new Java.IO.File(filePath);
            var uri = Android.Net.Uri.FromFile(file);
            // The file is made readable by everyone, not just this app, so the chosen mail app can
            // open it through the file URI.
            file.SetReadable(true, false);
            emailIntent.PutExtra(Intent.ExtraSubject, emailTitle);
            emailIntent.PutExtra(Intent.ExtraStream, uri);
            // The message/rfc822 type narrows the chooser to apps that handle email.
            emailIntent.SetType("message/rfc822");
            // The file URI may leave the app only with the VM policy reset, as ManageDatabaseActivity does.
            Android.OS.StrictMode.SetVmPolicy(new Android.OS.StrictMode.VmPolicy.Builder().Build());
            this.StartActivity(Intent.CreateChooser(emailIntent, "Send mail..."));
        }

        /// <summary>
        /// e.Position indexes the same list that was given to the adapter, so it points to the
        /// tapped group. Its WholeResponseID is passed under the key WholeResponseID.
        /// </summary>
        public void QuestionnaireItemClicked(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {

            Intent nextActivity = new Intent(this, typeof(LeadCaptureViewSingleResponse));
            nextActivity.PutExtra("WholeResponseID", questionnaireFullResponses[e.Position].WholeResponseID);
            this.StartActivity(nextActivity);

        }

        /// <summary>
        /// Confirmation dialog; YES runs a parameterized delete of the AlertCode row with this ID
        /// and then refreshes the list.
        /// </summary>
        public void QuestionnaireDeleteWarning(Int32 id)
        {

            var builder = new AlertDialog.Builder(this);
            builder.SetMessage("Do you want to delete this item? \nWarning!!");
            builder.SetPositiveButton("YES", (c, ev) =>
            {
                HomeActivity.dbConnection.Execute("DELETE FROM AlertCode WHERE ID=?", id);
                refreshLeadCaptureQuestionList();
            });
            builder.SetNegativeButton("NO", (c, ev) =>
            {
            });
            builder.Show();

        }

        //Modify question prompt
        public void QuestionnaireModifyAlertMessage(Int32 id, String questionText)
        {
            var builder = new AlertDialog.Builder(this);
            EditText userInput = new EditText(this);

            String promptText = "Enter new name below";

            userInput.Text = questionText;
            builder.SetTitle(promptText);
            builder.SetView(userInput);
            builder.SetPositiveButton("Submit", (c, ev) =>
            {
                // Save button click task
                HomeActivity.dbConnection.Execute("UPDATE Questionnaire SET Prompt = ? Where ID= ?", userInput.Text, id);
                refreshLeadCaptureQuestionList();
            });
            builder.SetNegativeButton("Cancel", (c, ev) =>
            {
                // Cancel button click task
            });
            builder.Show();

        }

        /// <summary>
        /// Other request codes and non-Ok results are ignored.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case ADDQUESTION_CALLBACK:
                    if (resultCode == Result.Ok)
                    {
                        refreshLeadCaptureQuestionList();
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Focuses the field and forces the soft keyboard on.
        /// </summary>
        void ShowKeyboard(EditText userInput)
        {
            userInput.RequestFocus();
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInput(ShowFlags.Forced, 0);
        }

        /// <summary>
        /// Hides the keyboard using the window token of the given field.
        /// </summary>
        void HideKeyboard(EditText userInput)
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(userInput.WindowToken, 0);
        }


    }

    /// <summary>
    /// Adapter over the grouped responses. Item IDs are simply list positions, so they change
    /// whenever the list is rebuilt.
    /// </summary>
    class QuestionnaireFullResponseListItemAdapter : BaseAdapter<QuestionnaireFullResponse>
    {
        /// <summary>
        /// These view fields only hold the views from the latest GetView call and are overwritten
        /// for each row.
        /// </summary>
        Android.Widget.CheckBox activeCheckBox;
        TextView questionPrompt;
        TextView questionOptions;
        Android.App.Activity context = null;
        List<QuestionnaireFullResponse> items = new List<QuestionnaireFullResponse>();
        public QuestionnaireFullResponseListItemAdapter(Activity context, List<QuestionnaireFullResponse> items) : base()
        {

            this.context = context;
            this.items = items;
        }
        public override QuestionnaireFullResponse this[int position]
        {
            get { return items[position]; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                QuestionnaireFullResponse item = items[position];
                // Reuses convertView when there is one, otherwise inflates the row layout. The
                // as-cast yields null if the root isn't a LinearLayout, and null is then returned.
                View view = (convertView ?? context.LayoutInflater.Inflate(Resource.Layout.questionnaire_full_response_list_item, parent, false)) as LinearLayout;
                if (view != null)
                {
                    DateTime localDate = item.DateSubmitted;
                    TimeZoneInfo cstZone = TimeZoneInfo.Local;
                    // Adds the local UTC offset in the same way as the CSV export, so the list and
                    // the file show the same time.
                    System.TimeSpan cstOffset = cstZone.GetUtcOffset(item.DateSubmitted);
                    System.DateTime cstTime = localDate + cstOffset;
                    questionPrompt = view.FindViewById<TextView>(Resource.Id.lblQuestion_DateTime);
                    questionPrompt.SetText(cstTime.ToString(), TextView.BufferType.Normal);
                    // The name and question-count line is set only when both names are present and
                    // the count is nonzero. Otherwise the line is cleared so a recycled view
                    // shows nothing stale.
                    if (item.FirstName != null && item.LastName != null && item.NumberOfResponses != 0)
                    {
                        questionOptions = view.FindViewById<TextView>(Resource.Id.lblQuestionnaireOptions);
                        questionOptions.SetText(item.FirstName + " " + item.LastName + "\nNumber of Questions: " + item.NumberOfResponses.ToString(), TextView.BufferType.Normal);
                    }
                    else
                    {
                        view.FindViewById<TextView>(Resource.Id.lblQuestionnaireOptions).SetText("", TextView.BufferType.Normal);
                    }

                    activeCheckBox = view.FindViewById<Android.Widget.CheckBox>(Resource.Id.cbOptionsActive);
                    // The checkbox in the row layout is hidden for every row.
                    activeCheckBox.Visibility = ViewStates.Gone;
                }
                return view;
            }

            catch (Exception exc)
            {
                // Any failure while binding a row shows a toast and returns null in place of a
                // view.
                Toast.MakeText(context, exc.Message, ToastLength.Long).Show();
                return null;
            }
        }

    }

    /// <summary>
    /// One submission, made by grouping QuestionnaireResponse rows that share WholeResponseID.
    /// After a refresh, NumberOfResponses equals QuestionAnswers.Count, and
    /// refreshLeadCaptureQuestionList fills every property except CustomerID.
    /// </summary>
    public class QuestionnaireFullResponse
    {
        public String WholeResponseID { get; set; }
        public String CustomerID { get; set; }
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String IDNumber { get; set; }
        public String Address { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Zipcode { get; set; }
        public String DOB { get; set; }
        public String Expiration { get; set; }
        public String Sex { get; set; }
        public DateTime DateSubmitted { get; set; }
        public Int32 NumberOfResponses { get; set; }
        public List<QuestionAnswer> QuestionAnswers { get; set; }

        public QuestionnaireFullResponse()
        {
            // Created empty here so that grouping can call Add without checking for null.
            QuestionAnswers = new List<QuestionAnswer>();
        }
    }

    /// <summary>
    /// One prompt and its answer, taken from a single QuestionnaireResponse row.
    /// </summary>
    public class QuestionAnswer
    {
        public String Question { get; set; }
        public String Answer { get; set; }
        
        public QuestionAnswer(String q, String a)
        {
            this.Question = q;
            this.Answer = a;
        }

    }

}
