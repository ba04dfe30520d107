/*
 * Edits the settings held in the first Device row of the shared database connection, one control
 * per column. OnCreate loads that row into newDevice, sets each toggle, spinner and seek bar from
 * it, and wires handlers that copy the new control value into newDevice and then call a matching
 * update helper. Each helper inserts the whole object when the Device table is empty and otherwise
 * runs an UPDATE for that single column with no WHERE clause, so every Device row gets the value.
 * OnResume reloads the row, relabels the age controls, locks the settings in server mode and
 * starts the title bar timer; OnPause stops the timer and OnDestroy disposes it. Flags are stored
 * as the text "True" or "False" from bool.ToString and read back through ParseFlag.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using System.Linq;
using Android.Content.PM;

namespace ElleZa
{
    [Activity(Label = "Basic Configuration", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class ConfigurationBasicActivity : Activity
    {
        private ToggleButton toggleTagCheck;
        private ToggleButton toggleEnableTagEdit;
        private ToggleButton toggleEnableAntiPassback;
        private Spinner spinnerTimeAntiPassback;
        private ToggleButton toggleAlcAgeCheck;
        private Spinner spinnerAlcAge;
        private ToggleButton toggleTobAgeCheck;
        private Spinner spinnerTobAge;
        private Button btnChangeDimTime;
        private Button btnBack;
        private ToggleButton toggleEnableDoNotSave;
        private Button btnAdvanced;
        /// <summary>
        /// Set in OnResume from newDevice.NetConnect. It stays false when that text is null or not
        /// a boolean.
        /// </summary>
        private bool isNetConnected = false;

        private SeekBar volumeBar;
        private Button emailButton;
        TextView tvTime, tvBattery;
        ImageView ivWifi, ivBattery;
        TokenTitleBar newTitleBar;
        private TableLayout tableLayout;

        /// <summary>
        /// In-memory copy of the first Device row. It stays a new default Device when the table is
        /// empty, so the first write through any helper inserts it.
        /// </summary>
        private Device newDevice;
        /// <summary>
        /// Created in OnCreate and only started in OnResume. It raises Elapsed off the UI thread,
        /// which is why the handler marshals the title bar update through RunOnUiThread.
        /// </summary>
        private System.Timers.Timer titleBarTimer;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            
            SetContentView(Resource.Layout.ConfigurationBasic);

            tvTime = FindViewById<TextView>(Resource.Id.timeText);
            tvBattery = FindViewById<TextView>(Resource.Id.batteryText);
            ivWifi = FindViewById<ImageView>(Resource.Id.imageView1);
            ivBattery = FindViewById<ImageView>(Resource.Id.batteryImage);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            // 10000 ms gives a title bar refresh every 10 seconds while the activity is resumed.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            newDevice = new Device();
            try
            {
                // Only the first row is loaded. Any later rows are never shown here, but the
                // column UPDATEs in the helpers still overwrite them.
                var dataCount = HomeActivity.dbConnection.Table<Device>();
                if (dataCount.Count() > 0)
                {
                    newDevice = dataCount.ElementAt(0);
                }

                toggleTagCheck = FindViewById<ToggleButton>(Resource.Id.tgEnableTagCheck);
                // ParseFlag accepts "True" or "False", ignoring case, and reads null or any other
                // text as false. Any exception in this block goes to the outer catch, and every
                // control after the failing line is then left without its handler.
                toggleTagCheck.Checked = ParseFlag(newDevice.TagEnable);

                // By the time Click runs, the ToggleButton has already flipped, so Checked holds
                // the new state that is copied into newDevice.
                toggleTagCheck.Click += (a, b) =>
                {
                    try
                    {
                        // The toggle is also disabled below when this feature is off, so this
                        // branch is a second guard. On this path neither newDevice nor the
                        // database is changed.
                        if (!HomeActivity.Feature_Tagging)
                        {
                            ShowMessage("Tagging is a premium feature. Please contact Examplesoft if you would like to unlock this feature. Our phone number is 800-555-0100.");
                        }
                        else
                        {
                            // Stores "True" or "False", the form ParseFlag reads back.
                            newDevice.TagEnable = toggleTagCheck.Checked.ToString();
                            updateTagEnable();
                        }
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };
                if (!HomeActivity.Feature_Tagging)
                {
                    toggleTagCheck.Enabled = false;
                }
                toggleEnableAntiPassback = FindViewById<ToggleButton>(Resource.Id.tgEnableAntiPassback);
                toggleEnableAntiPassback.Checked = ParseFlag(newDevice.AntipassbackEnable);

                toggleEnableAntiPassback.Click += (a, b) =>
                {
                    try
                    {
                        if (!HomeActivity.Feature_Passback)
                        {
                            ShowMessage("Anti Passback is a premium feature. Please contact Examplesoft if you would like to unlock this feature. Our phone number is 800-555-0100.");
                        }
                        else
                        {
                            newDevice.AntipassbackEnable = toggleEnableAntiPassback.Checked.ToString();
                            updateEnableAntiPassback();
                        }
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };

                // ItemSelected is attached before the adapter and the initial SetSelection.
                // Android reports the initial selection once layout is done, so opening the screen
                // runs the handler, which writes the shown value back to the database.
                spinnerTimeAntiPassback = FindViewById<Spinner>(Resource.Id.spinnerTimeAntiPassback);
                if (!HomeActivity.Feature_Passback)
                {
                    toggleEnableAntiPassback.Enabled = false;
                    spinnerTimeAntiPassback.Enabled = false;
                }
                spinnerTimeAntiPassback.ItemSelected += spinnerTimeAntiPassback_ItemSelected;
                var adapter1 = ArrayAdapter.CreateFromResource(this, Resource.Array.set_passback_times, Android.Resource.Layout.SimpleSpinnerItem);
                adapter1.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerTimeAntiPassback.Adapter = adapter1;
                // The stored int is matched by its text, for example 30 becomes "30". If that text
                // is not an entry of the array, GetPosition returns -1.
                var position = adapter1.GetPosition(newDevice.AntipassbackTime.ToString());
                spinnerTimeAntiPassback.SetSelection(position);



                toggleAlcAgeCheck = FindViewById<ToggleButton>(Resource.Id.tgEnableAlcAge);
                toggleAlcAgeCheck.Checked = ParseFlag(newDevice.AlcoholAgeCheck);

                toggleAlcAgeCheck.Click += (a, b) =>
                {
                    try
                    {
                        newDevice.AlcoholAgeCheck = toggleAlcAgeCheck.Checked.ToString();
                        updateAlcAgeCheck();
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };

                // Same pattern as the anti-passback spinner, backed by the age_alc_req array and
                // the AlcoholAge column.
                spinnerAlcAge = FindViewById<Spinner>(Resource.Id.spinnerAlcAge);
                spinnerAlcAge.ItemSelected += spinnerAlcAge_ItemSelected;
                var adapter2 = ArrayAdapter.CreateFromResource(this, Resource.Array.age_alc_req, Android.Resource.Layout.SimpleSpinnerItem);
                adapter2.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerAlcAge.Adapter = adapter2;
                var position2 = adapter2.GetPosition(newDevice.AlcoholAge.ToString());
                spinnerAlcAge.SetSelection(position2);


                toggleTobAgeCheck = FindViewById<ToggleButton>(Resource.Id.tgEnableTobAge);
                toggleTobAgeCheck.Checked = ParseFlag(newDevice.TobaccoAgeCheck);

                toggleTobAgeCheck.Click += (a, b) =>
                {
                    try
                    {
                        newDevice.TobaccoAgeCheck = toggleTobAgeCheck.Checked.ToString();
                        updateTobAgeCheck();
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };

                // Same pattern again, backed by the age_tob_req array and the TobaccoAge column.
                spinnerTobAge = FindViewById<Spinner>(Resource.Id.spinnerTobAge);
                spinnerTobAge.ItemSelected += spinnerTobAge_ItemSelected;
                var adapter3 = ArrayAdapter.CreateFromResource(this, Resource.Array.age_tob_req, Android.Resource.Layout.SimpleSpinnerItem);
                adapter3.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerTobAge.Adapter = adapter3;
                var position3 = adapter3.GetPosition(newDevice.TobaccoAge.ToString());
                spinnerTobAge.SetSelection(position3);





                // Opens the system display settings. This screen stores nothing for that setting.
                btnChangeDimTime = FindViewById<Button>(Resource.Id.btnChangeDimTime);
                btnChangeDimTime.Click += (a, b) =>
                {
                    try
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionDisplaySettings);
                        StartActivity(intent);
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };

                toggleEnableDoNotSave = FindViewById<ToggleButton>(Resource.Id.tgEnableDoNotSave);
                toggleEnableDoNotSave.Checked = ParseFlag(newDevice.DoNotSaveData);

                toggleEnableDoNotSave.Click += (a, b) =>
                {
                    try
                    {
                        newDevice.DoNotSaveData = toggleEnableDoNotSave.Checked.ToString();
                        updateDoNotSave();
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };

                // Returning from the advanced screen runs OnResume, which reloads the row, so
                // changes written there show up here.
                btnAdvanced = FindViewById<Button>(Resource.Id.btnAdvanced);

                btnAdvanced.Click += (a, b) =>
                {
                    try
                    {
                        Intent intent = new Intent(this, typeof(AdvancedOptionsActivity));
                        StartActivity(intent);
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };


                // Progress is set before the handler is attached, so loading the stored volume
                // does not write it back. While dragging, ProgressChanged fires once for each
                // step, and each step issues an UPDATE.
                volumeBar = FindViewById<SeekBar>(Resource.Id.volumeBar);
                volumeBar.Progress = newDevice.Volume;
                volumeBar.ProgressChanged += updateVolume;

                btnBack = FindViewById<Button>(Resource.Id.btnBack);

                btnBack.Click += (a, b) =>
                {
                    try
                    {
                        // Leaving the activity runs OnPause and OnDestroy, which stop and dispose
                        // the title bar timer.
                        Finish();
                    }
                    catch (Exception e)
                    {
                        Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                    }
                };
            }
            catch (Exception e)
            {
                ShowMessage(e.Message);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloads the row so that values changed by other activities replace what OnCreate
            // loaded. This reload is not inside a try.
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() > 0)
            {
                newDevice = dataCount.ElementAt(0);
            }

            // The labels and prompts take their names from the row. For example, a PrimaryAgeType
            // of "X" gives "X Age Check", "X Age" and "Set Age for X Alerts".
            TextView tvAlcoholAgeLabel = (TextView)FindViewById(Resource.Id.tvSettingAgeAlcText);
            tvAlcoholAgeLabel.Text = newDevice.PrimaryAgeType + " Age Check";
            TextView tvAlcoholAge = (TextView)FindViewById(Resource.Id.tvAlcoholAge);
            tvAlcoholAge.Text = newDevice.PrimaryAgeType + " Age";
            TextView tvTobaccoAgeLabel = (TextView)FindViewById(Resource.Id.tvSettingAgeTobText);
            tvTobaccoAgeLabel.Text = newDevice.SecondaryAgeType + " Age Check";
            TextView tvTobaccoAge = (TextView)FindViewById(Resource.Id.tvTobaccoAge);
            tvTobaccoAge.Text = newDevice.SecondaryAgeType + " Age";
            spinnerAlcAge.Prompt = "Set Age for " + newDevice.PrimaryAgeType + " Alerts";
            spinnerTobAge.Prompt = "Set Age for " + newDevice.SecondaryAgeType + " Alerts";

            bool.TryParse(newDevice.NetConnect, out isNetConnected);
            // Server mode disables every settings control except the volume bar and the navigation
            // buttons. Nothing in this class sets Enabled back to true.
            if (isNetConnected)
            {
                toggleAlcAgeCheck.Enabled = false;
                toggleTobAgeCheck.Enabled = false;
                spinnerTobAge.Enabled = false;
                spinnerAlcAge.Enabled = false;
                toggleTagCheck.Enabled = false;
                toggleEnableAntiPassback.Enabled = false;
                spinnerTimeAntiPassback.Enabled = false;
                toggleEnableDoNotSave.Enabled = false;
                Toast.MakeText(this, "Settings disabled when in Server mode.", ToastLength.Short).Show();
            }
            // This reads HomeActivity.device, not newDevice. A false value gives Portrait and a
            // true value gives ReversePortrait, which is portrait turned 180 degrees.
            if (!HomeActivity.device.ScreenOrientation)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }

            var alert = new AlertDialog.Builder(this);
            AlertDialog alertDialog = alert.Create();
            alertDialog.Show();
            alertDialog.Cancel();
            // Refreshes the title bar at once instead of waiting the first 10 seconds for the
            // timer.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here prevents title bar updates while the screen is not visible. OnResume
            // starts the timer again.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Writes the whole newDevice object through the connection's Update, unlike the
        /// single-column helpers below.
        /// </summary>
        private void updateRowToBringAnyNewColumnsIn()
        {
            HomeActivity.dbConnection.Update(newDevice);
        }

        private void spinnerTimeAntiPassback_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            // Every entry of set_passback_times must be integer text. int.Parse throws on anything
            // else, and this handler has no catch.
            Spinner spinner = (Spinner)sender;
            newDevice.AntipassbackTime = int.Parse(spinner.GetItemAtPosition(e.Position).ToString());

            var dataCount = HomeActivity.dbConnection.Table<Device>();
            // With an empty table, the whole newDevice is inserted, and it already carries the new
            // time. Otherwise only AntipassbackTime changes, on every row, with the value bound to
            // the ? parameter.
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AntipassbackTime = ?", newDevice.AntipassbackTime);
            }
        }
        private void spinnerAlcAge_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            // The entries of age_alc_req must be integer text for int.Parse. The write follows the
            // same insert-or-update rule as the anti-passback time.
            Spinner spinner = (Spinner)sender;
            newDevice.AlcoholAge = int.Parse(spinner.GetItemAtPosition(e.Position).ToString());

            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AlcoholAge = ?", newDevice.AlcoholAge);
            }
        }
        private void spinnerTobAge_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

            // The entries of age_tob_req must be integer text for int.Parse. The write follows the
            // same insert-or-update rule.
            Spinner spinner = (Spinner)sender;
            newDevice.TobaccoAge = int.Parse(spinner.GetItemAtPosition(e.Position).ToString());

            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TobaccoAge = ?", newDevice.TobaccoAge);
            }
        }
        /// <summary>
        /// The Count is taken again on each call, so the first write made after the table is
        /// emptied becomes an insert of the full object. Every later write updates only TagEnable.
        /// </summary>
        public void updateTagEnable()
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TagEnable = ?", newDevice.TagEnable);
            }
        }
        /// <summary>
        /// Writes newDevice.TagEditEnable. No handler in this class assigns that field first, so it
        /// writes whatever value the loaded row held.
        /// </summary>
        public void updateEnableTagEdit()
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TagEditEnable = ?", newDevice.TagEditEnable);
            }
        }
        /// <summary>
        /// Called from the anti-passback toggle only after the feature flag check passes.
        /// </summary>
        public void updateEnableAntiPassback()
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AntipassbackEnable = ?", newDevice.AntipassbackEnable);
            }
        }
        /// <summary>
        /// Same insert-or-update rule as the other helpers, applied to AlcoholAgeCheck.
        /// </summary>
        public void updateAlcAgeCheck()
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AlcoholAgeCheck = ?", newDevice.AlcoholAgeCheck);
            }
        }
        /// <summary>
        /// Same rule, applied to TobaccoAgeCheck.
        /// </summary>
        public void updateTobAgeCheck()
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TobaccoAgeCheck = ?", newDevice.TobaccoAgeCheck);
            }
        }
        /// <summary>
        /// Same rule, applied to DoNotSaveData.
        /// </summary>
        public void updateDoNotSave()
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET DoNotSaveData = ?", newDevice.DoNotSaveData);
            }
        }
        /// <summary>
        /// The update branch writes e.Progress directly. newDevice.Volume is not changed here, so
        /// the insert branch stores whatever Volume the object already held.
        /// </summary>
        public void updateVolume(Object sender, SeekBar.ProgressChangedEventArgs e)
        {
            var dataCount = HomeActivity.dbConnection.Table<Device>();
            if (dataCount.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET Volume = ?", e.Progress);
            }
        }
        /// <summary>
        /// Reads a stored flag column; null or any text that is not a boolean reads as false.
        /// </summary>
        private static bool ParseFlag(string value)
        {
            bool result;
            bool.TryParse(value, out result);
            return result;
        }
        /// <summary>
        /// The OK handler is empty. Tapping the positive button dismisses the dialog, and nothing
        /// else happens.
        /// </summary>
        private void ShowMessage(string message)
        {
            var alert = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
            });
            alert.Show();
        }
    }
}
