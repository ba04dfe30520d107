/*
 * Shows stored scans from the local Customer table newest first, in pages of 50. Previous and Next
 * move through the pages, and tapping a row opens CustomerScanPageActivity with that customer's ID
 * and scan time. The total row count is read once at creation and drives both the range label and
 * the button states. A title bar built from the time, battery and Wi-Fi views is refreshed on
 * resume and then every 10 seconds, by a timer started in OnResume, stopped in OnPause and
 * disposed in OnDestroy. loadTableData builds a table layout of the same data instead, 100 rows
 * per page.
 */
using System;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SQLite.Net;
using System.Collections.Generic;
using SQLite.Net.Attributes;
using Android.Icu.Text;
using System.Security.Cryptography;
using SkiaSharp;
using static Java.Util.Jar.Attributes;
using AndroidCrossPlatform;
using Android.Views.InputMethods;
using System.Timers;
using Android.Graphics;

namespace ElleZa
{
    [Activity(Label = "View Scan History", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class HistoryActivity : Activity
    {
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        TokenTitleBar newTitleBar;
        TableLayout tableLayout;
        /// <summary>
        /// Zero-based page index; the buttons change it and loadList turns it into the SQL offset.
        /// </summary>
        private int scanPageNumber = 0;
        TextView tvNumberOfRecords;
        Button btnNext;
        Button btnPrevious;
        Button btnHistoryBack;
        Button btnStats;

        /// <summary>
        /// Maps a table row's view ID to its CustomerID and AddDate joined by %, for the row click
        /// handlers in loadTableData.
        /// </summary>
        Dictionary<int, string> rowValues = new Dictionary<int, string>();

        private ListView lvHistoryItems;
        /// <summary>
        /// Rows per page for loadList; loadTableData uses its own fixed page size of 100.
        /// </summary>
        int numberPerPage = 50;
        /// <summary>
        /// Holds only the current page, so a list click position indexes straight into it.
        /// </summary>
        List<Customer> items;
        HistoryListItemAdapter historyListItemAdapter;
        private string totalNumberOfScans = "";
        /// <summary>
        /// Number of Customer rows, counted once in OnCreate. Scans added while this activity is
        /// open don't change it.
        /// </summary>
        int count = 0;

        System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.AddFlags(WindowManagerFlags.Fullscreen); //hide navigation bar
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            SetContentView(Resource.Layout.activity_history);

            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.iVwifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.imageViewBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            // System.Timers.Timer raises Elapsed on a pool thread, so the view update is posted to
            // the UI thread.
            titleBarTimer.Elapsed += (sender, e) => {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };


            tvNumberOfRecords = FindViewById<TextView>(Resource.Id.tvNumberOfRecords);

            btnNext = FindViewById<Button>(Resource.Id.btnNext);
            btnNext.Click += (a, b) =>
            {
                try
                {
                    // The page index changes before loading. loadList catches its own errors, so a
                    // failed load still keeps the new index.
                    scanPageNumber++;

                    loadList();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            btnPrevious = FindViewById<Button>(Resource.Id.btnPrevious);
            btnPrevious.Click += (a, b) =>
            {
                try
                {
                    // Previous is disabled on page 0, so this decrement never drives the index
                    // below zero through the button.
                    scanPageNumber--;

                    loadList();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            btnStats = FindViewById<Button>(Resource.Id.btnStats);
            btnStats.Click += (a, b) =>
            {
                try
                {
                    Intent newActivity = new Intent(this, typeof(StatsActivity));
                    this.StartActivity(newActivity);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            btnHistoryBack = FindViewById<Button>(Resource.Id.btnHistoryBack);
            btnHistoryBack.Click += (a, b) =>
            {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            // The count and every page query use HomeActivity.dbConnection, which must already be
            // open when this activity is created.
            count = HomeActivity.dbConnection.Table<Customer>().Count();
            totalNumberOfScans = count.ToString();

            loadList();
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (HomeActivity.device.ScreenOrientation == false)
            {
                // A ScreenOrientation of false gives portrait; true turns the screen upside down
                // with reverse portrait.
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }

            // Refreshes at once, because the timer's first tick comes only 10 seconds after Start.
            newTitleBar.updateTimeandBattery();

            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stopping the timer here keeps it from posting title-bar updates while the activity
            // is paused.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        private void loadList()
        {
            try
            {
                lvHistoryItems = FindViewById<ListView>(Resource.Id.lvHistoryItems);
                items = new List<Customer>();

                // The parameters fill LIMIT and then OFFSET. Page 2 with 50 per page skips 100
                // rows and returns rows 101 to 150 in descending AddDate order.
                var all = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM Customer ORDER BY AddDate DESC LIMIT ? OFFSET ?", numberPerPage, numberPerPage * scanPageNumber);

                // The range label is 1-based and capped at the total. With a count of 120, page 2
                // shows 101-120 of 120.
                string start = ((scanPageNumber * numberPerPage) + 1).ToString();
                string end = "";

                if (((scanPageNumber * numberPerPage) + numberPerPage) > count)
                    end = count.ToString();
                else
                    end = ((scanPageNumber * numberPerPage) + numberPerPage).ToString();

                tvNumberOfRecords.Text = start + "-" + end + " of " + totalNumberOfScans;

                // With an empty table the label reads 1-0 of 0, and both buttons are disabled.
                if (scanPageNumber == 0)
                    btnPrevious.Enabled = false;
                else
                    btnPrevious.Enabled = true;

                // Next is disabled once the page end reaches the total. With exactly 100 rows,
                // page 1 ends at 100, so Next turns off.
                if (Convert.ToInt32(end) == count)
                    btnNext.Enabled = false;
                else
                    btnNext.Enabled = true;


                for (int i = 0; i < all.Count; i++)
                {
                    items.Add(all.ElementAt(i));
                }

                // A new adapter is built for every page rather than refilling the old one.
                historyListItemAdapter = new HistoryListItemAdapter(this, items);

                RunOnUiThread(() => historyListItemAdapter.NotifyDataSetChanged());
                lvHistoryItems.Adapter = historyListItemAdapter;

                // Removing the handler before adding it keeps exactly one loadCustomerPage
                // subscription, however many times loadList runs.
                lvHistoryItems.ItemClick -= loadCustomerPage;
                if (null != lvHistoryItems)
                {
                    lvHistoryItems.ItemClick += loadCustomerPage;
                }
            }
            catch (System.Exception ex)
            {
                // Query or view errors are reported in an alert instead of closing the activity.
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// e.Position indexes the current page's items, in the adapter's order. AddDate is passed
        /// as its ToString text.
        /// </summary>
        public void loadCustomerPage(object sender, AdapterView.ItemClickEventArgs e)
        {
            var newActivity = new Intent(this, typeof(CustomerScanPageActivity));
            newActivity.PutExtra("CustomerID", items[e.Position].CustomerID);
            newActivity.PutExtra("DateTime", items[e.Position].AddDate.ToString());

            this.StartActivity(newActivity);
        }

        /// <summary>
        /// Rebuilds tableLayout from scratch: a header row, then the current page's rows, up to
        /// 100, taken from the reversed Customer table, each clickable to open
        /// CustomerScanPageActivity.
        /// </summary>
        private void loadTableData()
        {
            rowValues = new Dictionary<int, string>();

            tableLayout.RemoveAllViews();

            var all = HomeActivity.dbConnection.Table<Customer>();

            TableRow headerRow = new TableRow(this);
            TableLayout.LayoutParams lp = new TableLayout.LayoutParams(TableLayout.LayoutParams.MatchParent, TableLayout.LayoutParams.WrapContent);

            headerRow.LayoutParameters = lp;

            // View IDs come from one running counter shared by the header, the rows and their
            // cells.
            int id = 0;

            TextView scanDateTime = new TextView(this);
            scanDateTime.Id = id;
            scanDateTime.Text = "Scan DateTime";
            headerRow.AddView(scanDateTime);
            id++;

            TextView lastName = new TextView(this);
            lastName.Id = id;
            lastName.Text = "Last Name";
            headerRow.AddView(lastName);
            id++;

            TextView firstName = new TextView(this);
            firstName.Id = id;
            firstName.Text = "First Name";
            headerRow.AddView(firstName);

            tableLayout.AddView(headerRow);

            // Rows are ordered by reversing the table's enumeration order, not by sorting on
            // AddDate.
            IEnumerable<Customer> reversed = all.Reverse();

            // Same range arithmetic as loadList with a page size of 100: 250 rows on page 2 shows
            // 201-250 and disables Next.
            string start = ((scanPageNumber * 100) + 1).ToString();
            string end = "";

            if (((scanPageNumber * 100) + 100) > reversed.Count())
                end = reversed.Count().ToString();
            else
                end = ((scanPageNumber * 100) + 100).ToString();

            string count = reversed.Count().ToString();

            tvNumberOfRecords.Text = start + "-" + end + " of " + count;

            if (scanPageNumber == 0)
                btnPrevious.Enabled = false;
            else
                btnPrevious.Enabled = true;

            if (Convert.ToInt32(end) == reversed.Count())
                btnNext.Enabled = false;
            else
                btnNext.Enabled = true;

            // i runs from the page's first absolute index up to end, and ElementAt picks each row
            // by its position in the reversed sequence.
            for (int i = scanPageNumber * 100; i < Convert.ToInt32(end); i++)
            {
                Customer row = reversed.ElementAt(i);

                TableRow tr = new TableRow(this);
                tr.Id = id;
                // % joins the two values. The click handler needs exactly two parts after
                // splitting, so a % inside either value makes that row's click do nothing.
                rowValues.Add(id, row.CustomerID + "%" + row.AddDate);

                tr.Clickable = true;
                tr.Click += (a, b) => {
                    try
                    {
                        // tr.Id is read when the row is clicked, and it matches the key stored in
                        // rowValues for this row.
                        string[] extracted = rowValues[tr.Id].Split('%');

                        if (extracted.Length == 2)
                        {
                            Intent newActivity = new Intent(this,
                            typeof(CustomerScanPageActivity));
                            newActivity.PutExtra("CustomerID", extracted[0]);
                            newActivity.PutExtra("DateTime", extracted[1]);

                            this.StartActivity(newActivity);
                        }
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                    }
                };

                tr.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.MatchParent);
                id++;

                TextView scanDateTimeCol = new TextView(this);
                scanDateTimeCol.Id = id;
                scanDateTimeCol.Text = row.AddDate.ToString();
                scanDateTimeCol.SetPadding(0, 5, 5, 0);
                scanDateTimeCol.TextSize = 20;
                tr.AddView(scanDateTimeCol);
                id++;

                TextView lastNameCol = new TextView(this);
                lastNameCol.Id = id;
                lastNameCol.Text = row.LastName;
                lastNameCol.SetPadding(0, 5, 5, 0);
                lastNameCol.TextSize = 20;
                tr.AddView(lastNameCol);
                id++;

                TextView firstNameCol = new TextView(this);
                firstNameCol.Id = id;
                firstNameCol.Text = row.FirstName;
                firstNameCol.SetPadding(0, 5, 5, 0);
                firstNameCol.TextSize = 20;
                tr.AddView(firstNameCol);
                id++;

                tableLayout.AddView(tr);
            }
        }

        /// <summary>
        /// Shows an alert whose only button, OK, just dismisses it.
        /// </summary>
        private void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (a, b) => { });
            builder.Show();
        }
    }
}
