/*
 * Shows a screen of toggle buttons, each mirroring one boolean column of the QuestionnaireOptions
 * table, plus a Done button that closes the screen. OnCreate loads the first row of that table, or
 * inserts a default one if the table is empty, and sets every toggle from it. It also wires each
 * toggle's click to update both the in-memory options object and the matching database column at
 * once. A title bar showing time and battery is refreshed every ten seconds by a timer that
 * OnResume starts, OnPause stops and OnDestroy disposes. OnResume also locks the screen to
 * portrait or reverse portrait according to a flag on HomeActivity.device.
 */
using System;
using Android.App;
using IdentityModel.OidcClient;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Net;
using Android.Media;
using SQLite.Net;
using SQLite.Net.Attributes;
using System.Timers;

namespace ElleZa
{
    [Activity(Label = "Questionnaire Options", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class QuestionnaireOptionsActivity : Activity
    {
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        /// <summary>
        /// Built from the four title bar views; its updateTimeandBattery is called both from the
        /// timer and directly from OnResume.
        /// </summary>
        TokenTitleBar newTitleBar;
        /// <summary>
        /// The one options record edited here. Each click sets its property before the database
        /// write, so a re-insert carries the new value.
        /// </summary>
        QuestionnaireOptions questionnaireOptions;
        /// <summary>
        /// Created in OnCreate but only started in OnResume.
        /// </summary>
        Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Hides the notification bar of the device
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // Clearing ForceNotFullscreen keeps that flag from overriding the Fullscreen flag just
            // added.
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            
            // Set this activity's view from the layout resource
            SetContentView(Resource.Layout.QuestionnaireOptions);

            // Initialize the title bar variables
            tvTime = (TextView)FindViewById(Resource.Id.textViewTime);
            tvBattery = (TextView)FindViewById(Resource.Id.textViewBattery);
            ivWifi = (ImageView)FindViewById(Resource.Id.imageViewWifi);
            ivBattery = (ImageView)FindViewById(Resource.Id.imageViewBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // Initialize the title bar timer
            titleBarTimer = new Timer();
            // 10000 ms, so the title bar is refreshed every ten seconds while the timer runs.
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += (sender, e) =>
            {
                // Elapsed is raised on a thread pool thread, so the view update is posted to the
                // UI thread.
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            // Get questionnaire options
            questionnaireOptions = new QuestionnaireOptions();
            // An exception in this block is only logged, and any toggles not yet wired are left
            // without handlers. The title bar and timer set up above are unaffected.
            try
            {
                TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
                // Only the first row is used. If the table is empty, a new QuestionnaireOptions
                // with its default values is inserted, so later UPDATE statements have a row to
                // change.
                if (questionnaireOptionsTable.Count() > 0)
                {
                    questionnaireOptions = questionnaireOptionsTable.ElementAt(0);
                }
                else
                {
                    HomeActivity.dbConnection.Insert(questionnaireOptions);
                }

                // First Name
                ToggleButton nameFront = (ToggleButton)FindViewById(Resource.Id.nameFront);
                // Toggles are set from stored values before handlers are attached. Click, unlike a
                // checked-change event, fires only on a user tap, so this initial set writes
                // nothing.
                nameFront.Checked = questionnaireOptions.ExportFirstName;
                // A ToggleButton flips its state before its Click handler runs, so Checked here is
                // already the new value.
                nameFront.Click += (a, b) =>
                {
                    try
                    {
                        // The property is set before the write so that, if the table has been
                        // emptied meanwhile, the insert in the update method stores the new value.
                        questionnaireOptions.ExportFirstName = nameFront.Checked;
                        updateFirstNameExport(nameFront.Checked);
                    }
                    catch (Exception exception)
                    {
                        // A failed write is only reported in a toast; the toggle and the in-memory
                        // property keep the new value.
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Last Name
                ToggleButton nameLast = (ToggleButton)FindViewById(Resource.Id.nameLast);
                nameLast.Checked = questionnaireOptions.ExportLastName;
                // Same pattern as the first-name toggle, for ExportLastName.
                nameLast.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportLastName = nameLast.Checked;
                        updateLastNameExport(nameLast.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // ID Number
                ToggleButton idNumber = (ToggleButton)FindViewById(Resource.Id.idNumber);
                idNumber.Checked = questionnaireOptions.ExportIDNumber;
                // Same pattern, for ExportIDNumber.
                idNumber.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportIDNumber = idNumber.Checked;
                        updateIDNumberExport(idNumber.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Address
                ToggleButton address = (ToggleButton)FindViewById(Resource.Id.address);
                address.Checked = questionnaireOptions.ExportAddress;
                address.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportAddress = address.Checked;
                        updateAddressExport(address.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // City
                ToggleButton city = (ToggleButton)FindViewById(Resource.Id.city);
                city.Checked = questionnaireOptions.ExportCity;
                city.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportCity = city.Checked;
                        updateCityExport(city.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // State
                ToggleButton state = (ToggleButton)FindViewById(Resource.Id.state);
                state.Checked = questionnaireOptions.ExportState;
                state.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportState = state.Checked;
                        updateStateExport(state.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Zipcode
                ToggleButton zipcode = (ToggleButton)FindViewById(Resource.Id.zipcode);
                zipcode.Checked = questionnaireOptions.ExportZipcode;
                zipcode.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportZipcode = zipcode.Checked;
                        updateZipcodeExport(zipcode.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // DOB
                ToggleButton DOB = (ToggleButton)FindViewById(Resource.Id.dob);
                DOB.Checked = questionnaireOptions.ExportDOB;
                DOB.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportDOB = DOB.Checked;
                        updateDOBExport(DOB.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Expiration
                ToggleButton expiration = (ToggleButton)FindViewById(Resource.Id.expiration);
                expiration.Checked = questionnaireOptions.ExportExpiration;
                expiration.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportExpiration = expiration.Checked;
                        updateExpirationExport(expiration.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Sex
                ToggleButton sex = (ToggleButton)FindViewById(Resource.Id.sex);
                sex.Checked = questionnaireOptions.ExportSex;
                sex.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.ExportSex = sex.Checked;
                        updateSexExport(sex.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Include Headers
                ToggleButton includeHeaders = (ToggleButton)FindViewById(Resource.Id.includeHeaders);
                // IncludeHeaders and IncludeQuestionsInRow are stored in the same row, by the same
                // pattern as the export flags.
                includeHeaders.Checked = questionnaireOptions.IncludeHeaders;
                includeHeaders.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.IncludeHeaders = includeHeaders.Checked;
                        updateIncludeHeaders(includeHeaders.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Include Questions In Row
                ToggleButton includeQuestionsInRow = (ToggleButton)FindViewById(Resource.Id.includeQuestionsInRow);
                includeQuestionsInRow.Checked = questionnaireOptions.IncludeQuestionsInRow;
                includeQuestionsInRow.Click += (a, b) =>
                {
                    try
                    {
                        questionnaireOptions.IncludeQuestionsInRow = includeQuestionsInRow.Checked;
                        updateIncludeQuestionsInRow(includeQuestionsInRow.Checked);
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };

                // Done Button
                Button saveOptionsButton = (Button)FindViewById(Resource.Id.saveOptionsButton);
                saveOptionsButton.Click += (a, b) =>
                {
                    try
                    {
                        // Every change is already saved on each click, so Done only closes the
                        // activity.
                        Finish();
                    }
                    catch (Exception exception)
                    {
                        Toast.MakeText(this, exception.Message, ToastLength.Short).Show();
                    }
                };
            }
            catch (Exception ex)
            {
                // The exception message serves as both the log tag and the log text.
                Log.Error(ex.Message, ex.Message.ToString());
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // false selects portrait and true selects reverse portrait; this is applied again on
            // every resume.
            if (HomeActivity.device.ScreenOrientation == false)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
            // Updates once right away so the bar is current without waiting ten seconds for the
            // first tick.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopped while paused, so no further ticks are raised until OnResume starts it again.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the timer; it is not started again after this.
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Static helper that shows a titled alert with a single OK button. The OK handler is
        /// empty, so pressing it only dismisses the dialog.
        /// </summary>
        public static void ShowMessage(Context context, string message, string title)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(context);
            alert.SetMessage(message);
            alert.SetTitle(title);
            alert.SetPositiveButton("OK", (sender, e) =>
            {

            });
            alert.Show();
        }

        /// <summary>
        /// Each update method counts the rows again. On an empty table it inserts the whole
        /// in-memory options object, which already holds the new value. Otherwise it runs an UPDATE
        /// with no WHERE clause, so the column changes in every row of the table, not just the
        /// first row that OnCreate reads.
        /// </summary>
        private void updateFirstNameExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            // Count() runs a query on each call, so a table emptied since OnCreate is noticed on
            // the next click.
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportFirstName = ?", set);
            }
        }

        /// <summary>
        /// Same pattern as updateFirstNameExport, for the ExportLastName column.
        /// </summary>
        private void updateLastNameExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportLastName = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportIDNumber column.
        /// </summary>
        private void updateIDNumberExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportIDNumber = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportAddress column.
        /// </summary>
        private void updateAddressExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportAddress = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportCity column.
        /// </summary>
        private void updateCityExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportCity = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportState column.
        /// </summary>
        private void updateStateExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportState = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportZipcode column.
        /// </summary>
        private void updateZipcodeExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportZipcode = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportDOB column.
        /// </summary>
        private void updateDOBExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportDOB = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportExpiration column.
        /// </summary>
        private void updateExpirationExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportExpiration = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the ExportSex column.
        /// </summary>
        private void updateSexExport(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET ExportSex = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the IncludeHeaders column.
        /// </summary>
        private void updateIncludeHeaders(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET IncludeHeaders = ?", set);
            }
        }

        /// <summary>
        /// Same pattern, for the IncludeQuestionsInRow column.
        /// </summary>
        private void updateIncludeQuestionsInRow(bool set)
        {
            TableQuery<QuestionnaireOptions> questionnaireOptionsTable = HomeActivity.dbConnection.Table<QuestionnaireOptions>();
            if (questionnaireOptionsTable.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(questionnaireOptions);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE QuestionnaireOptions SET IncludeQuestionsInRow = ?", set);
            }
        }
    }
}
