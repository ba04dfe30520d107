/*
 * Rebuilds the candidate list from the customer IDs that ManualEntryActivity passed as extras,
 * loading each record from the database. The records are shown through
 * MatchingPairListItemAdapter. Tapping a row and confirming returns that CustomerID with
 * Result.Ok. The add button returns Result.FirstUser with no data. Back returns Result.Canceled.
 * ManualEntryActivity.OnActivityResult branches on exactly these codes.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using Android.Graphics;
using Android.Content;
using Android.Content.PM;
using Xamarin.Essentials;
using System;
using System.Timers;

namespace ElleZa
{
    [Activity(Theme = "@android:style/Theme.Light.NoTitleBar", Label = "Matching Pairs")]
    public class MatchingPairActivity : Activity
    {
        #region Private Fields

        private TextView tvTime = null;
        private TextView tvBattery = null;
        private ImageView ivWifi = null;
        private ImageView ivBattery = null;
        private TokenTitleBar newTitleBar;

        /// <summary>
        /// Row positions in the list equal indexes in this list; ConfirmMatch relies on that.
        /// </summary>
        private List<CustStatus> matchingPairs = new List<CustStatus>();
        private ListView lvListOfPairs;

        private Timer titleBarTimer;
        #endregion

        #region Protected Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hide the status bar
            this.Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            this.Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            // A missing count reads as 0, which leaves the list empty. Each "Match" key is loaded
            // with one Get call, in order, so the list order follows the IDs as they were sent.
            int numberOfMatches = Intent.GetIntExtra("NumberOfMatches", 0);
            matchingPairs = new List<CustStatus>();
            for (int i=0; i < numberOfMatches; i++)
            {
                string CustomerID = Intent.GetStringExtra("Match" + i.ToString());
                // The record is looked up by the customer ID string passed as its key.
                matchingPairs.Add(HomeActivity.dbConnection.Get<CustStatus>(CustomerID));
            }

            // Create your application here
            SetContentView(Resource.Layout.matching_pair);

            #region Title Bar
            tvTime = FindViewById<TextView>(Resource.Id.tv_time);
            tvBattery = FindViewById<TextView>(Resource.Id.tv_battery);
            ivWifi = FindViewById<ImageView>(Resource.Id.iv_wifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.iv_battery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000; //10 seconds
            titleBarTimer.Elapsed += (sender, e) => {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery()); //dispatch to UI thread
            };
            #endregion

            Button buttonAdd = FindViewById<Button>(Resource.Id.buttonAddCustomer);

            // Sends no data: ManualEntryActivity answers FirstUser by returning its own entered
            // values.
            buttonAdd.Click += delegate
            {
                try
                {
                    SetResult(Result.FirstUser);
                    Finish();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            Button buttonBack = FindViewById<Button>(Resource.Id.buttonBackMatchingPair);
            // Finishing without a result gives Canceled, and ManualEntryActivity then finishes
            // too.
            buttonBack.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch(Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            var instructionsTextView = FindViewById<TextView>(Resource.Id.InstructionsTextView);
            instructionsTextView.Text = "Click the customer's name below to match an existing customer\nClick the button above to add this person as a new customer.";
            instructionsTextView.SetTextColor(Color.Red);

            lvListOfPairs = FindViewById<ListView>(Resource.Id.listMatchingPairs);
            try
            {
                // The adapter gets this same list, so its positions line up with matchingPairs.
                var lvMatchingPairsAdapter = new MatchingPairListItemAdapter(this, this.matchingPairs);
                lvListOfPairs.Adapter = lvMatchingPairsAdapter;
                // Removing first means exactly one ConfirmMatch subscription ends up attached.
                lvListOfPairs.ItemClick -= ConfirmMatch;
                if (lvListOfPairs != null)
                {
                    lvListOfPairs.ItemClick += ConfirmMatch;
                }
            }
            catch(Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        private void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", delegate
            {
            });
            builder.Show();
        }

        private void ConfirmMatch(Object sender, AdapterView.ItemClickEventArgs e)
        {
            // The record is read when the row is tapped. Only CustomerID goes into the result.
            string LastName = matchingPairs[e.Position].LastName;
            string FirstName = matchingPairs[e.Position].FirstName;
            string DLNumber = matchingPairs[e.Position].DLNumber;
            string DOB = matchingPairs[e.Position].DOB;
            string CustomerID = matchingPairs[e.Position].CustomerID;

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage("Are you sure you want to match this customer?");
            // ManualEntryActivity passes this Ok result and its CustomerID on to its own caller.
            builder.SetPositiveButton("Yes", delegate
            {
                Intent customer = new Intent();
                customer.PutExtra("CustomerID", CustomerID);
                SetResult(Result.Ok, customer);
                Finish();
            });
            // No only closes the dialog, so the list stays open for another choice.
            builder.SetNegativeButton("No", delegate
            {
            });
            builder.Show();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // false sets portrait and true sets sensor landscape.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = ScreenOrientation.SensorLandscape;
            }
            // Refreshes now, because the first timer tick comes only after ten seconds.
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
            titleBarTimer.Dispose();
        }
        #endregion

    }
}
