/*
 * Lists every BannedVIP row sorted by last name, along with their count. Tapping a row deletes the
 * matching entry after a yes/no prompt, and a button clears the whole table after confirmation.
 * The list loads in OnCreate and again after each deletion, not on resume. OnResume sets the
 * orientation and starts a ten-second timer that refreshes the clock and battery bar. OnPause
 * stops that timer and OnDestroy disposes it. TaggedUsersListItemAdapter draws each row using the
 * tagged customers row layout.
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
    [Activity(Label = "TaggedUsers", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class TaggedUsersActivity : Activity
    {
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;
        private TokenTitleBar newTitleBar;
	    TextView tvNumberOfRecords;
	    Button btnHistoryBack, btnClearAllImports;
        ListView lvHistoryItems;
        /// <summary>
        /// Mirrors the rows on screen in display order, so a tap position indexes straight into it.
        /// </summary>
        private List<BannedVIP> items;
        TaggedUsersListItemAdapter historyListItemAdapter;
        System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            this.SetContentView(Resource.Layout.TaggedUsers);

            tvTime = FindViewById<TextView>(Resource.Id.clockTV);
            tvBattery = FindViewById<TextView>(Resource.Id.batteryTV);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed fires on a timer thread; RunOnUiThread moves the title bar update onto the
            // UI thread.
            titleBarTimer.Elapsed += delegate (object sender, ElapsedEventArgs e)
            {
                this.RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            tvNumberOfRecords = FindViewById<TextView>(Resource.Id.tvNumberOfRecords);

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

            btnClearAllImports = FindViewById<Button>(Resource.Id.btnClearAllImports);
            btnClearAllImports.Click += delegate
            {
                try
                {
                    ConfirmClear();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            // Loaded once here. OnResume does not reload, so rows added elsewhere appear only when
            // this activity is recreated or a delete reloads it.
            loadList();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // A false setting gives portrait and true gives landscape.
            if (!HomeActivity.device.ScreenOrientation)
                RequestedOrientation = ScreenOrientation.Portrait;
            else
                RequestedOrientation = ScreenOrientation.Landscape;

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
                items = new List<BannedVIP>();

                // There is no paging here: all rows are read at once.
                var result = HomeActivity.dbConnection.Query<BannedVIP>("SELECT * FROM BannedVIP ORDER BY LastName ASC");
				// The record label shows only the total count, for example "37".
				tvNumberOfRecords.Text = result.Count().ToString();

                for (int i = 0; i < result.Count(); i++)
                {
                    items.Add(result.ElementAt(i));
                }

                // A fresh adapter replaces the old one on every load, including the reloads after
                // a delete.
                historyListItemAdapter = new TaggedUsersListItemAdapter(this, items);
                this.RunOnUiThread(() => historyListItemAdapter.NotifyDataSetChanged());
                lvHistoryItems.Adapter = historyListItemAdapter;

                //This is to prevent the event from being assigned multiple times
                lvHistoryItems.ItemClick -= confirmDeleteEntry;
                if (lvHistoryItems != null)
                {
                    lvHistoryItems.ItemClick += confirmDeleteEntry;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message + "1234");
            }
        }

        /// <summary>
        /// Asks for confirmation and then deletes the tapped entry.
        /// </summary>
        public void confirmDeleteEntry(object sender, AdapterView.ItemClickEventArgs e)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage("Do you want to delete this item?");

            builder.SetPositiveButton("YES", (a, b) =>
            {
                // The row's values are read when YES is pressed, before loadList replaces items,
                // so they belong to the row that was tapped.
                var lastName = items[e.Position].LastName; 
                var firstName = items[e.Position].FirstName; 
                var dlNumber = items[e.Position].DLNumber;
                var dob = items[e.Position].DOB;
                var code = items[e.Position].Code;

                // Rows are matched on all five columns, so exact duplicates are removed together.
                // "IS ?" is used so that a NULL in any of these columns matches a NULL value.
                HomeActivity.dbConnection.Execute("DELETE FROM BannedVIP WHERE LastName IS ? AND FirstName IS ? AND DLNumber IS ? AND DOB IS ? AND Code IS ?", lastName, firstName, dlNumber, dob, code);

                // Reloading refreshes both the list and the count label after the delete.
                loadList();
            });

            builder.SetNegativeButton("NO", (a, b) =>
            {

            });

            builder.Show();
        }

        void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (a, b) =>
            {

            });
            builder.Show();
        }

        void ConfirmClear()
        {
            // Confirms before wiping the table; Cancel does nothing.
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage("Are you sure you want to delete all imported tags? You will no longer receive notifications once this list is cleared.");

            builder.SetPositiveButton("Confirm", (a, b) =>
            {
                // The statement has no WHERE clause, so it removes every row in BannedVIP.
                HomeActivity.dbConnection.Execute("DELETE FROM BannedVIP");
                loadList();
            });

            builder.SetNegativeButton("Cancel", (a, b) =>
            {

            });

            builder.Show();
        }
    }
    /// <summary>
    /// Shows one BannedVIP row per line: DOB, "Last, First", the DL number and the code.
    /// </summary>
    public class TaggedUsersListItemAdapter : BaseAdapter<BannedVIP>
    {
        Activity context = null;
        List<BannedVIP> items = new List<BannedVIP>();
        public TaggedUsersListItemAdapter(Activity context, List<BannedVIP> items)
        {
            this.context = context;
            this.items = items;
        }

        public override BannedVIP this[int position]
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
                BannedVIP item = items[position];
                // Reuses the tagged customers row layout, so the same four text views hold
                // different fields here.
                var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TaggedCustomersListItem, parent, false);
                var currentView = view as LinearLayout;
                if (currentView != null)
                {
                    if (item.DOB != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem1).SetText("DOB: " + item.DOB, TextView.BufferType.Normal);
                    else
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem1).SetText("DOB: ", TextView.BufferType.Normal);
                    // The name line is blank unless both the last and first name are present.
                    if (item.LastName != null && item.FirstName != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem2).SetText(item.LastName + ", " + item.FirstName, TextView.BufferType.Normal);
                    else
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem2).SetText("", TextView.BufferType.Normal);
                    // Null values set empty text, so a recycled row does not keep the previous
                    // entry's number.
                    if (item.DLNumber != null)
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem3).SetText(item.DLNumber, TextView.BufferType.Normal);
					else
                        currentView.FindViewById<TextView>(Resource.Id.tvListItem3).SetText("", TextView.BufferType.Normal);
					// The "TagCode: " label is always written, even when the code is null.
					if (item.Code != null)
						currentView.FindViewById<TextView>(Resource.Id.tvListItem4).SetText("TagCode: " + item.Code, TextView.BufferType.Normal);
					else
						currentView.FindViewById<TextView>(Resource.Id.tvListItem4).SetText("TagCode: ", TextView.BufferType.Normal);
				}
                return currentView;
            }
            catch (Exception ex)
            {
                // On any error a long toast is shown, and the row is returned as null.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;
            }
        }
    }
}
