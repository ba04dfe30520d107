/*
 * Shows customers whose TagCode is set, fifty per page sorted by last name, with a range label
 * such as "51-100 of 230", Previous and Next buttons, and a tap that opens that customer's scan
 * page. The total count is read once in OnCreate, and each page load computes its label and button
 * states from it. OnResume reloads the current page and starts a ten-second timer that refreshes
 * the clock and battery bar on the UI thread. OnPause stops that timer and OnDestroy disposes it.
 * TaggedCustomersListItemAdapter renders each CustStatus row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    [Activity(Label = "View Tagged Customers", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class TaggedCustomersActivity : Activity
    {
        /// <summary>
        /// Zero-based page index; page 0 covers rows 1 to 50.
        /// </summary>
        int scanPageNumber = 0;
        private Dictionary<int, string> rowValues = new Dictionary<int, string>();
        /// <summary>
        /// Page size, used both as the query LIMIT and in the range label arithmetic.
        /// </summary>
        private int numberPerPage = 50;
        string totalNumberOfScans = "";
        /// <summary>
        /// Number of tagged rows, set only in OnCreate, so rows tagged while this page is open do
        /// not change the total.
        /// </summary>
        int count = 0;
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;
        private TokenTitleBar newTitleBar;
	    TableLayout tableLayout;
	    TextView tvNumberOfRecords;
	    Button btnNext, btnPrevious, btnHistoryBack;
        ListView lvHistoryItems;
        private List<CustStatus> items;
        TaggedCustomersListItemAdapter historyListItemAdapter;
        System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            this.SetContentView(Resource.Layout.TaggedCustomersPage);

            tvTime = FindViewById<TextView>(Resource.Id.clockTV);
            tvBattery = FindViewById<TextView>(Resource.Id.batteryTV);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // The interval is in milliseconds: 10000 is ten seconds.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed is raised off the UI thread, so the title bar update is marshalled with
            // RunOnUiThread before it touches views.
            titleBarTimer.Elapsed += delegate (object sender, ElapsedEventArgs e)
            {
                this.RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            tvNumberOfRecords = FindViewById<TextView>(Resource.Id.tvNumberOfRecords);
            btnNext = FindViewById<Button>(Resource.Id.Next);
            btnNext.Click += delegate
            {
                try
                {
                    // Next is disabled on the last page, so the index can only move forward while
                    // rows remain.
                    scanPageNumber++;
                    loadList();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };
            btnPrevious = FindViewById<Button>(Resource.Id.Previous);
            btnPrevious.Click += delegate
            {
                try
                {
                    // Previous is disabled on page 0, so the index does not go below zero through
                    // this button.
                    scanPageNumber--;
                    loadList();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            btnHistoryBack = FindViewById<Button>(Resource.Id.btnBack);
            btnHistoryBack.Click += delegate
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

            // Uses the same filter as the page query, so the total matches the rows the pages walk
            // through.
            count = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM CustStatus Where TagCode IS NOT NULL AND TagCode<>''").Count();
            totalNumberOfScans = count.ToString();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // A false ScreenOrientation setting means portrait, and true means landscape.
            if (!HomeActivity.device.ScreenOrientation)
                RequestedOrientation = ScreenOrientation.Portrait;
            else
                RequestedOrientation = ScreenOrientation.Landscape;

            // Loading here rather than in OnCreate means that returning from a customer's page
            // redraws the current page.
            loadList();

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

        void loadList()
        {
            try
            {
                lvHistoryItems = FindViewById<ListView>(Resource.Id.lvItems);
                items = new List<CustStatus>();

                // The OFFSET is the page size times the page index: page 2 skips 100 rows and
                // shows rows 101 to 150.
                var result = HomeActivity.dbConnection.Query<CustStatus>("SELECT * FROM CustStatus Where TagCode IS NOT NULL AND TagCode<>'' ORDER BY LastName ASC LIMIT ? OFFSET ?", numberPerPage, numberPerPage * scanPageNumber);

                // startCount is one-based; page 1 gives 51.
                string startCount = (scanPageNumber * numberPerPage + 1).ToString();
                int endCount = 0;
                // The end of the range is clamped to the total. With 120 rows, page 2 would end at
                // 150, so it shows "101-120 of 120". With no rows, the label reads "1-0 of 0".
                if ((scanPageNumber * numberPerPage + numberPerPage) > count)
                    endCount = count;
                else
                    endCount = scanPageNumber * numberPerPage + numberPerPage;

                tvNumberOfRecords.Text = startCount + "-" + endCount.ToString() + " of " + totalNumberOfScans;

                if (scanPageNumber == 0)
                    btnPrevious.Enabled = false;
                else
                    btnPrevious.Enabled = true;

                // Next turns off once the range reaches the total; with exactly 100 rows, page 1
                // ends at 100 and disables it.
                if (endCount == count)
                    btnNext.Enabled = false;
                else
                    btnNext.Enabled = true;

                // items holds only the current page, which is what the tap handler indexes into.
                for (int i = 0; i < result.Count; i++)
                {
                    items.Add(result.ElementAt(i));
                }

                // A new adapter is built on every load instead of updating the old one, so the
                // list view shows exactly this page.
                historyListItemAdapter = new TaggedCustomersListItemAdapter(this, items);
                this.RunOnUiThread(() => historyListItemAdapter.NotifyDataSetChanged());
                lvHistoryItems.Adapter = historyListItemAdapter;

                //This is to prevent the event from being assigned multiple times
                lvHistoryItems.ItemClick -= loadCustomerPage;
                // Checked after the -= above, which would already have thrown on a null list and
                // been caught below.
                if (lvHistoryItems != null)
                {
                    lvHistoryItems.ItemClick += loadCustomerPage;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// e.Position is relative to the current page, which matches items because items holds only
        /// that page.
        /// </summary>
        public void loadCustomerPage(object sender, AdapterView.ItemClickEventArgs e)
        {
            var activity2 = new Intent(this, typeof(CustomerScanPageActivity));

            activity2.PutExtra("CustomerID", items[e.Position].CustomerID);

            // The last scan time is passed as its ToString text, not as a typed value.
            activity2.PutExtra("DateTime", items[e.Position].LastScan.ToString());
            StartActivity(activity2);
        }

        /// <summary>
        /// Shows errors from loadList in a dialog whose OK button only closes it.
        /// </summary>
        void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            // Add the buttons
            builder.SetPositiveButton("OK", (a, b) =>
            {

            });
            // Create the AlertDialog
            builder.Show();
        }
    }
    /// <summary>
    /// Renders one tagged customer per row: DOB, "Last, First", the tag note and the tag name.
    /// </summary>
    public class TaggedCustomersListItemAdapter : BaseAdapter<CustStatus>
    {
        Activity context = null;
        List<CustStatus> items = new List<CustStatus>();
        public TaggedCustomersListItemAdapter(Activity context, List<CustStatus> items)
        {
            this.context = context;
            this.items = items;
        }

        public override CustStatus this[int position]
        {
            get { return items[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count { get { return items.Count; } }
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                CustStatus item = items[position];
                var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TaggedCustomersListItem, parent, false);
                var currentView = view as LinearLayout;
                if (currentView != null)
                {
                    // Null fields still write their label or an empty string, so a recycled row
                    // does not keep the previous customer's text.
                    if (item.DOB != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem1).SetText("DOB: " + item.DOB, TextView.BufferType.Normal);
                    else
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem1).SetText("DOB: ", TextView.BufferType.Normal);
                    // The name line appears only when both parts are present; a missing first or
                    // last name blanks the whole line.
                    if (item.LastName != null && item.FirstName != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem2).SetText(item.LastName + ", " + item.FirstName, TextView.BufferType.Normal);
                    else
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem2).SetText("", TextView.BufferType.Normal);
                    if (item.TagNote != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem3).SetText(item.TagNote, TextView.BufferType.Normal);
					else
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem3).SetText("", TextView.BufferType.Normal);

                    if (item.TagMessage != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem4).SetText("Tag Name: " + item.TagMessage, TextView.BufferType.Normal);
					else
						currentView.FindViewById<TextView>(Resource.Id.tvListItem4).SetText("Tag Name: ", TextView.BufferType.Normal);
                }
                return currentView;
            }
            catch (Exception ex)
            {
                // On any error a long toast is shown, and the row comes back null.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;
            }
        }
    }
}
