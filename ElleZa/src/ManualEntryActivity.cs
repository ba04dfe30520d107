/*
 * Runs a four-step manual entry flow: first name, last name, date of birth and expiration date.
 * stepCounter decides what GoToNextStep reads and which fields the three date spinners fill. After
 * the last step it searches CustStatus for customers with the same name and birth date. If any
 * match, it opens MatchingPairActivity and relays that screen's result to its own caller. If none
 * match, it returns the entered values with Result.FirstUser. While resumed, a timer refreshes the
 * custom title bar every ten seconds.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Timers;
using Xamarin.Essentials;

namespace ElleZa
{
    /// <summary>
    /// Portrait is only the starting orientation, because OnResume replaces it from the device
    /// setting. StateVisible shows the soft keyboard as soon as the window opens, so the first name
    /// can be typed at once.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.StateVisible, Theme = "@android:style/Theme.Light.NoTitleBar", Label = "Manual Entry")]
    public class ManualEntryActivity : Activity
    {
        #region Private Fields

        private TextView tvTime = null;
        private TextView tvBattery = null;
        private ImageView ivWifi = null;
        private ImageView ivBattery = null;
        /// <summary>
        /// Fills the time, battery and wifi views found in OnCreate, and is refreshed by
        /// titleBarTimer.
        /// </summary>
        private TokenTitleBar newTitleBar;

        private TextView stepsTextView;
        private TextView categoryDescriptionTextView;
        private TextView instructionsTextView;
        private Button nextButton;
        private EditText valueEditText;
        private Spinner daySpinner;
        private Spinner monthSpinner;
        private Spinner yearSpinner;
        /// <summary>
        /// Step 1 is the first name, 2 the last name, 3 the date of birth and 4 the expiration
        /// date. Only GoToNextStep advances it, and the spinner handlers read it to decide where a
        /// selection goes.
        /// </summary>
        private int stepCounter = 1;
        private int totalSteps = 3;
        private string firstName = "";
        private string lastName = "";
        /// <summary>
        /// DOB is built as month+day+year, so "03"+"07"+"1985" gives "03071985". EXP is built as
        /// year+month+day, so "2030"+"01"+"31" gives "20300131".
        /// </summary>
        private string DOB = "";
        private string EXP = "";
        /// <summary>
        /// The spinner handlers write these parts. The dob parts change only while stepCounter is
        /// 3, and the exp parts change on every selection event.
        /// </summary>
        private string dobDayValue = "";
        private string dobMonthValue = "";
        private string dobYearValue = "";
        private string expDayValue = "";
        private string expMonthValue = "";
        private string expYearValue = "";

        /// <summary>
        /// Newest year first: years runs from the current year (index 0) down to 1900, and expYears
        /// runs from thirty years ahead (index 0) down to 2000.
        /// </summary>
        private List<string> years = new List<string>();
        private List<string> expYears = new List<string>();

        public List<CustStatus> customers;
        /// <summary>
        /// Request code used to start MatchingPairActivity. OnActivityResult acts only on results
        /// that arrive under this code.
        /// </summary>
        public const int MATCHING_PAIR_CALLBACK_ID = 5741;

        private Timer titleBarTimer;
        #endregion

        #region Protected Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hide the status bar
            this.Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            this.Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            // Create your application here
            SetContentView(Resource.Layout.manual_entry);

            #region Title Bar
            tvTime = FindViewById<TextView>(Resource.Id.tv_time);
            tvBattery = FindViewById<TextView>(Resource.Id.tv_battery);
            ivWifi = FindViewById<ImageView>(Resource.Id.iv_wifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.iv_battery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            // The timer is only created here. OnResume starts it, OnPause stops it and OnDestroy
            // disposes it.
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000; //10 seconds
            titleBarTimer.Elapsed += (sender, e) => {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery()); //dispatch to UI thread
            };

            #endregion

            Button buttonBackManualEntry = FindViewById<Button>(Resource.Id.buttonBackManualEntry);
            // Finishing without SetResult hands the caller Result.Canceled and no data.
            buttonBackManualEntry.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch (Exception e)
                {
                    Android.Util.Log.Error(e.Message, e.Message.ToString());
                }
            };

            valueEditText = FindViewById<EditText>(Resource.Id.ValueEditText);
            categoryDescriptionTextView = FindViewById<TextView>(Resource.Id.CategoryDescriptionTextView);
            stepsTextView = FindViewById<TextView>(Resource.Id.StepsTextView);
            instructionsTextView = FindViewById<TextView>(Resource.Id.InstructionsTextView);

            nextButton = FindViewById<Button>(Resource.Id.NextButton);

            nextButton.Click += GoToNextStep;

            List<string> days = new List<string>();
            // Pads to two digits (7 becomes "07"), so each built DOB or EXP string has a fixed
            // width of eight characters.
            for (int i = 1; i < 32; i++)
            {
                if (i < 10)
                    days.Add("0" + i.ToString());
                else
                    days.Add(i.ToString());
            }

            List<string> months = new List<string>();
            for (int i = 1; i < 13; i++)
            {
                if (i < 10)
                    months.Add("0" + i.ToString());
                else
                    months.Add(i.ToString());
            }

            // Counts down so that index 0 holds the current year, which SetSelection(0) picks by
            // default.
            for (int i = DateTime.Now.Year; i >= 1900; i--)
            {
                years.Add(i.ToString());
            }
            // Thirty future years down to 2000. Step 4 later selects index 31 from this list.
            for(int i=(DateTime.Now.Year + 30); i >= 2000; i--)
            {
                expYears.Add(i.ToString());
            }

            // spinnerDay
            daySpinner = FindViewById<Spinner>(Resource.Id.spinnerDay);
            daySpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerDay_ItemSelected);
            var adapterDay = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, days.ToArray());
            adapterDay.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            daySpinner.Adapter = adapterDay;
            daySpinner.SetSelection(0);

            // spinnerMonth
            monthSpinner = FindViewById<Spinner>(Resource.Id.spinnerMonth);
            monthSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerMonth_ItemSelected);
            var adapterMonth = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, months.ToArray());
            adapterMonth.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            monthSpinner.Adapter = adapterMonth;
            monthSpinner.SetSelection(0);

            // spinnerYear
            yearSpinner = FindViewById<Spinner>(Resource.Id.spinnerYear);
            yearSpinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerYear_ItemSelected);
            var adapterYear = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, years.ToArray());
            adapterYear.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            yearSpinner.Adapter = adapterYear;
            yearSpinner.SetSelection(0);

            // The date spinners stay hidden until the step 2 branch shows them and hides the text
            // box.
            yearSpinner.Visibility = Android.Views.ViewStates.Gone;
            monthSpinner.Visibility = Android.Views.ViewStates.Gone;
            daySpinner.Visibility = Android.Views.ViewStates.Gone;

        }

        protected override void OnResume()
        {
            base.OnResume();

            // A false setting means portrait, and true means landscape following the sensor.
            // Because this runs on every resume, a changed setting applies when the user returns
            // here.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = ScreenOrientation.SensorLandscape;
            }
            // Refreshes at once, because the timer's first tick comes only after ten seconds.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stop update title
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The timer was already stopped in OnPause; disposing it releases it for good.
            titleBarTimer.Dispose();
        }
        #endregion

        #region Event handlers
        //Fires when day is selected
        private void spinnerDay_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            // At step 3 one selection sets both the dob and exp parts, so the exp parts hold the
            // birth values until step 4 changes them. At any other step only the exp parts change,
            // so the dob parts keep what step 3 set, or "" if no event arrived then.
            if (stepCounter == 3)
                expDayValue = dobDayValue = spinner.GetItemAtPosition(e.Position).ToString();
            else
                expDayValue = spinner.GetItemAtPosition(e.Position).ToString();

        }
        private void spinnerMonth_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            if (stepCounter == 3)
                expMonthValue = dobMonthValue = spinner.GetItemAtPosition(e.Position).ToString();
            else
                expMonthValue = spinner.GetItemAtPosition(e.Position).ToString();
        }
        private void spinnerYear_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            if (stepCounter == 3)
                expYearValue = dobYearValue = spinner.GetItemAtPosition(e.Position).ToString();
            else
                expYearValue = spinner.GetItemAtPosition(e.Position).ToString();
        }
        #endregion
        #region Private Methods
        private void GoToNextStep(object sender, EventArgs eventArgs)
        {
            // This check still runs at steps 3 and 4, where the box is hidden. The box still holds
            // the last name because the step 2 branch does not clear it, so those steps pass.
            if (string.IsNullOrEmpty(valueEditText.Text))
            {
                Toast.MakeText(this, "Please enter a value in the textbox.", ToastLength.Short).Show();


            }
            else
            {
                if (stepCounter == 1)
                {
                    firstName = valueEditText.Text;
                    // Uppercased so it can be compared with UPPER(FirstName) in the final query.
                    firstName = firstName.ToUpper();
                    stepCounter++;
                    stepsTextView.Text = "Step 2 of 4";
                    categoryDescriptionTextView.Text = "Last Name:";
                    // Cleared so the last-name step starts with an empty box.
                    valueEditText.Text = "";
                    instructionsTextView.Text = "";
                }
                else if (stepCounter == 2)
                {
                    lastName = valueEditText.Text;
                    lastName = lastName.ToUpper();
                    stepCounter++;
                    stepsTextView.Text = "Step 3 of 4";
                    categoryDescriptionTextView.Text = "Date of Birth:";
                    valueEditText.Visibility = Android.Views.ViewStates.Gone;
                    yearSpinner.Visibility = Android.Views.ViewStates.Visible;
                    monthSpinner.Visibility = Android.Views.ViewStates.Visible;
                    daySpinner.Visibility = Android.Views.ViewStates.Visible;
                    // Binds the year spinner to the birth years again and selects index 0, the
                    // current year.
                    var adapterYear = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, years.ToArray());
                    adapterYear.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    yearSpinner.Adapter = adapterYear;
                    yearSpinner.SetSelection(0);

                    daySpinner.Prompt = this.Resources.GetString(Resource.String.DayPrompt);
                    monthSpinner.Prompt = this.Resources.GetString(Resource.String.MonthPrompt);
                    yearSpinner.Prompt = this.Resources.GetString(Resource.String.YearPrompt);
                }
                else if (stepCounter == 3)
                {
                    // Reads the dob parts as they stand when Next is pressed. A part that was
                    // never set adds nothing to the string.
                    DOB = dobMonthValue + dobDayValue + dobYearValue;
                    stepCounter++;
                    // Switches to expYears. Index 0 is the current year plus 30 and index 30 is
                    // the current year, so SetSelection(31) picks the year before the current one.
                    var adapterYear = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, expYears.ToArray());
                    adapterYear.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    yearSpinner.Adapter = adapterYear;
                    yearSpinner.SetSelection(31);
                    stepsTextView.Text = "Step 4 of 4";
                    categoryDescriptionTextView.Text = "Expiration Date:";

                    // stepCounter is already 4 here, so any selection events from these resets
                    // update only the exp parts.
                    daySpinner.SetSelection(0);
                    monthSpinner.SetSelection(0);

                    daySpinner.Prompt = this.Resources.GetString(Resource.String.DayFieldPrompt);
                    monthSpinner.Prompt = this.Resources.GetString(Resource.String.MonthFieldPrompt);
                    yearSpinner.Prompt = this.Resources.GetString(Resource.String.YearFieldPrompt);

                    instructionsTextView.Text = "Next on the Main Screen you can:\n1.Tap Edit icon in bottom-left to add info\n2.Tap Camera icon for pic of ID or person\n3.Tap Tag button to choose a tag";
                    instructionsTextView.SetTextColor(Color.Red);
                }
                else
                {
                    // Unlike DOB, EXP is ordered year, month, day.
                    EXP = expYearValue + expMonthValue + expDayValue;
                    // Parameterized query. The names are uppercased on both sides, so letter case
                    // does not matter. LIKE with no wildcards behaves as equality, except that a %
                    // or _ typed by the user acts as a wildcard. DOB must equal the MMDDYYYY
                    // string exactly.
                    customers = HomeActivity.dbConnection.Query<CustStatus>("SELECT * FROM CustStatus WHERE " +
                        "UPPER(LastName) LIKE ? AND UPPER(FirstName) LIKE ? AND DOB=?", lastName, firstName, DOB);

                    if (customers.Count != 0)
                    {
                        // Passes the match count and the IDs under "Match0" to "MatchN-1".
                        // MatchingPairActivity reads them back with the same keys.
                        var matchingPairActivity = new Intent(this, typeof(MatchingPairActivity));
                        matchingPairActivity.PutExtra("NumberOfMatches", customers.Count);
                        for (int i = 0; i < customers.Count; i++)
                        {
                            matchingPairActivity.PutExtra("Match" + i.ToString(), customers[i].CustomerID);
                        }
                        StartActivityForResult(matchingPairActivity, MATCHING_PAIR_CALLBACK_ID);
                    }
                    else
                    {
                        // With no match, the entered values go back with Result.FirstUser. The
                        // extras are the same as in the FirstUser branch of OnActivityResult, so
                        // the caller sees one format either way.
                        Intent returnIntent = new Intent();
                        returnIntent.PutExtra("FirstName", firstName);
                        returnIntent.PutExtra("LastName", lastName);
                        returnIntent.PutExtra("DOB", DOB);
                        returnIntent.PutExtra("EXP", EXP);
                        SetResult(Result.FirstUser, returnIntent);
                        Finish();
                    }
                    
                }
            }
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Ok means an existing customer was confirmed, and its data holding CustomerID is
            // passed on unchanged. FirstUser means the person is to be added as new. Any other
            // code, such as Canceled from the back button, finishes this screen without a result,
            // so the caller also gets Canceled.
            switch (requestCode)
            {
                case (MATCHING_PAIR_CALLBACK_ID):
                    if (resultCode == Result.Ok)
                    {
                        SetResult(Result.Ok, data);
                        Finish();
                    }
                    else if (resultCode == Result.FirstUser)
                    {
                        Intent returnIntent = new Intent();
                        returnIntent.PutExtra("FirstName", firstName);
                        returnIntent.PutExtra("LastName", lastName);
                        returnIntent.PutExtra("DOB", DOB);
                        returnIntent.PutExtra("EXP", EXP);
                        SetResult(Result.FirstUser, returnIntent);
                        Finish();

                    }
                    else
                    {
                        Finish();
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
