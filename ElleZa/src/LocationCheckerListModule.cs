/*
 * Lists the ValidLocation rows from the shared database connection on HomeActivity, imports more
 * rows from a CSV file, and deletes a row the user taps after two confirmations. OnCreate wires
 * the title-bar views, the buttons and the list. A timer refreshes time and battery every ten
 * seconds while the activity is resumed. Each import or delete ends in refreshValidAddressList,
 * which re-reads the whole table into validLocations and builds a new LocationListItemAdapter over
 * that list. A tapped row's position then indexes the same list to find the ID to delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;

namespace ElleZa
{
    [Activity(Label = "Valid Addresses", Theme = "@android:style/Theme.Light.NoTitleBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LocationCheckerList : Activity
    {
        /// <summary>
        /// Replaced on every refresh, and the tap handler indexes it by list position, so it must
        /// stay the same list that was handed to the current adapter.
        /// </summary>
        private List<ValidLocation> validLocations = new List<ValidLocation>();

        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;
        private TokenTitleBar newTitleBar;

        private ListView lvListofLocations;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, which is
        /// why the handler below goes through RunOnUiThread.
        /// </summary>
        private System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Fullscreen hides the system status bar, so time, battery and wifi appear in the
            // layout's own views, driven by TokenTitleBar.
            Window.AddFlags(WindowManagerFlags.Fullscreen); Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.AlmeLin_ValidAddresses);

            tvTime = (TextView)FindViewById(Resource.Id.tvTime);
            tvBattery = (TextView)FindViewById(Resource.Id.tvBattery);
            ivWifi = (ImageView)FindViewById(Resource.Id.ivWifi);
            ivBattery = (ImageView)FindViewById(Resource.Id.ivBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            // 10000 ms is 10 seconds; the timer is only started in OnResume and stopped in
            // OnPause, so it ticks only while the screen is visible.
            titleBarTimer.Interval = 10000;
            // Android views may only be touched on the UI thread, so each tick marshals the update
            // there.
            titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            Button btnImportList = (Button)this.FindViewById(Resource.Id.btnImportList);
            btnImportList.Click += delegate
            {
                try
                {
                    Android.App.AlertDialog.Builder sbuilder = new Android.App.AlertDialog.Builder(this);

                    sbuilder.SetMessage("To import a list of valid locations, place a file named Valid_Locations.csv in the Documents/ElleZa folder. The file should have the column format: Zip, City, State (two letter abbreviation), Address. Do not put column header names. Not all columns are required.");

                    sbuilder.SetPositiveButton("Import", delegate
                    {
                        // Import runs first and the refresh after it, so the list re-reads the
                        // table only once the new rows are inserted.
                        ImportLocationList();
                        refreshValidAddressList();
                    });

                    sbuilder.SetNegativeButton("Cancel", delegate { });

                    sbuilder.Show();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            Button btnExit = (Button)this.FindViewById(Resource.Id.btnExit);
            btnExit.Click += delegate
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

            // Must be assigned before refreshValidAddressList, which sets this view's adapter.
            lvListofLocations = this.FindViewById<ListView>(Resource.Id.lvListofLocations);

            refreshValidAddressList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Updates right away so the bar is current before the first 10-second tick.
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
            // The timer is created in OnCreate, so it is set whenever the activity reaches
            // OnDestroy.
            titleBarTimer.Dispose();
        }

        public void ImportLocationList()
        {
            try
            {
                // The file name is fixed; a missing file makes OpenRead throw, which the catch
                // below shows as a toast.
                string importPath = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "Valid_Locations.csv";

                var reader = new System.IO.StreamReader(System.IO.File.OpenRead(importPath));
                int count = 0;

                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    // Splits on every comma with no quote handling. For example,
                    // "12345,Springfield,il,1 Main St" gives zip "12345", city "SPRINGFIELD",
                    // state "IL" and address "1 MAIN ST" after uppercasing. A line "12345" alone
                    // leaves city, state and address as "".
                    var values = line.Split(',');

                    // Define the values to check for
                    string zip = values[0];
                    string city = values.Length > 1 ? values[1] : "";
                    string state = values.Length > 2 ? values[2] : "";
                    string address = values.Length > 3 ? values[3] : "";

                    // City, state and address are stored uppercase, so "il" and "IL" in the file
                    // match the same stored row in the duplicate check; the zip is compared as
                    // written.
                    city = city.ToUpper();
                    state = state.ToUpper();
                    address = address.ToUpper();

                    //Check if the record already exists then ignore it if it does
                    var existRecord = HomeActivity.dbConnection.Table<ValidLocation>()
                    .Where(v => v.Zipcode.Equals(zip) && v.City.Equals(city) && v.State.Equals(state) && v.Address.Equals(address));

                    //If record does not exist then add it 
                    if (existRecord.Count() == 0)
                    {
                        // Counts only rows actually inserted, not lines read. A line repeated in
                        // the same file is inserted once, because the earlier insert is already
                        // visible to the later query.
                        count++;

                        ValidLocation location = new ValidLocation();
                        location.Address = address;
                        location.City = city;
                        location.State = state;
                        location.Zipcode = zip;

                        HomeActivity.dbConnection.Insert(location);
                    }
                }

                // The reported number is new rows; lines that matched existing records are not
                // counted.
                Toast.MakeText(this, "Successfully Imported/Updated " + count.ToString() + " Locations", ToastLength.Long).Show();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }
        }

        public void refreshValidAddressList()
        {
            try
            {
                validLocations = new List<ValidLocation>();
                // The query result replaces the empty list made on the line above.
                validLocations = HomeActivity.dbConnection.Query<ValidLocation>("SELECT * FROM ValidLocation");

                LocationListItemAdapter locationAdapter = new LocationListItemAdapter(this, validLocations);

                // runOnUiThread runs the action at once when already on the UI thread, as it is
                // from OnCreate and dialog callbacks.
                RunOnUiThread(() =>
                {
                    locationAdapter.NotifyDataSetChanged();
                    lvListofLocations.Adapter = locationAdapter;
                    // Removing before adding keeps exactly one handler attached however many
                    // refreshes happen, so a tap opens one dialog rather than one per refresh.
                    lvListofLocations.ItemClick -= new EventHandler<AdapterView.ItemClickEventArgs>(LocationItemClicked);
                    lvListofLocations.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(LocationItemClicked);
                });
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the list when a dialog reports that it closed.
        /// </summary>
        private void OnDialogClosed(object sender, DialogEventArgs1 e)
        {
            refreshValidAddressList();
        }

        /// <summary>
        /// Shows a simple alert with a single OK button that only dismisses it.
        /// </summary>
        private void ShowMessage(string message)
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);

            builder.SetMessage(message);

            builder.SetPositiveButton("OK", delegate { });

            builder.Show();
        }

        /// <summary>
        /// Blocks deletion while the Device record says the device is connected to the sync
        /// network; otherwise asks before deleting.
        /// </summary>
        public void LocationItemClicked(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            //Check connection status
            var connection = HomeActivity.dbConnection.Table<Device>();
            // Reads the first Device row; ElementAt(0) throws if the table is empty.
            var device = connection.ElementAt(0);
            // NetConnect is text; Boolean.Parse accepts "True" or "false" in any case and throws
            // FormatException on anything else.
            var netconnected = Boolean.Parse(device.NetConnect);

            if (netconnected == true)
            {
                ShowMessage("Unable to modify tags when connected to Sync network.");
            }
            else
            {
                Android.App.AlertDialog.Builder sbuilder = new Android.App.AlertDialog.Builder(this);

                sbuilder.SetMessage("Do you want to DELETE this as a valid address?");

                // e.Position indexes validLocations directly, which lines up because the adapter
                // shows that list in order.
                sbuilder.SetPositiveButton("Delete", delegate { LocationDeleteWarning(validLocations[e.Position].ID); });

                sbuilder.SetNegativeButton("Cancel", delegate { });

                sbuilder.Show();
            }
        }

        /// <summary>
        /// Second confirmation before the delete. The ID is passed as a bound parameter, and the
        /// list is reloaded afterwards so the removed row disappears.
        /// </summary>
        public void LocationDeleteWarning(int id)
        {
            Android.App.AlertDialog.Builder sbuilder = new Android.App.AlertDialog.Builder(this);

            sbuilder.SetMessage("Do you want to delete this item? \nWarning!!\nThis address will no longer be shown as allowed!!");

            sbuilder.SetPositiveButton("YES", delegate
            {
                // Deletes by primary key, so at most the one tapped record is removed.
                HomeActivity.dbConnection.Execute("DELETE FROM ValidLocation WHERE ID=?", id);
                refreshValidAddressList();
            });

            sbuilder.SetNegativeButton("NO", delegate { });

            sbuilder.Show();
        }

        private void ShowKeyboard(EditText userInput)
        {
            userInput.RequestFocus();

            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Forced shows the soft keyboard even if the system would not show it by itself for
            // the focused field.
            inputManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
        }

        private void HideKeyboard(EditText userInput)
        {
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Hides the keyboard by the window token of the given field.
            inputManager.HideSoftInputFromWindow(userInput.WindowToken, HideSoftInputFlags.None);
        }
    }


    /// <summary>
    /// Renders ValidLocation records as rows of Item_AlmeLin_LocationRow, reading from the list
    /// reference passed in rather than its own copy.
    /// </summary>
    class LocationListItemAdapter : BaseAdapter<ValidLocation>
    {
        Activity context = null;

        List<ValidLocation> items = new List<ValidLocation>();

        public LocationListItemAdapter(Activity context, List<ValidLocation> items) :
            base()
        {
            this.context = context;
            this.items = items;
        }

        public override ValidLocation this[int position]
        {
            get { return items[position]; }
        }

        public override long GetItemId(int position)
        {
            // The row ID is the list position, not the database ID.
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
                ValidLocation objRec = items[position];

                // Reuses the recycled row view when ListView supplies one; otherwise inflates a
                // new one without attaching it, since ListView adds it itself.
                var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.Item_AlmeLin_LocationRow, parent, false);

                // If the view is not a LinearLayout, row is null and null is returned.
                LinearLayout row = view as LinearLayout;

                if (row != null)
                {
                    // Null fields are set to empty text so a recycled view does not keep the
                    // previous record's values.
                    if (objRec.Zipcode != null)
                        row.FindViewById<TextView>(Resource.Id.tvZip).SetText("Zip: " + objRec.Zipcode, TextView.BufferType.Normal);
                    else
                        row.FindViewById<TextView>(Resource.Id.tvZip).SetText("", TextView.BufferType.Normal);

                    if (objRec.Address != null)
                        row.FindViewById<TextView>(Resource.Id.tvAddress).SetText(objRec.Address, TextView.BufferType.Normal);
                    else
                        row.FindViewById<TextView>(Resource.Id.tvAddress).SetText("", TextView.BufferType.Normal);

                    if (objRec.City != null)
                        row.FindViewById<TextView>(Resource.Id.tvCity).SetText(objRec.City, TextView.BufferType.Normal);
                    else
                        row.FindViewById<TextView>(Resource.Id.tvCity).SetText("", TextView.BufferType.Normal);

                    if (objRec.State != null)
                        row.FindViewById<TextView>(Resource.Id.tvState).SetText(objRec.State, TextView.BufferType.Normal);
                    else
                        row.FindViewById<TextView>(Resource.Id.tvState).SetText("", TextView.BufferType.Normal);
                }

                return row;
            }
            catch (Exception ex)
            {
                // Any error while binding is shown as a toast, and null is returned for that row.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                return null;
            }
        }
    }
}
