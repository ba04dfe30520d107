/*
 * Shows the setup menu: its buttons open the system date and Wi-Fi settings, three management
 * screens, and a scan-counter reset, and a back button finishes the activity. When
 * HomeActivity.isPlayStoreVersion is false, each management screen opens only after a
 * PincodeFragment passes true to its callback; otherwise it opens directly. The counter reset goes
 * through a confirmation dialog before resetCounter writes to the Device table. As on the search
 * screen, a System.Timers.Timer refreshes the title bar every ten seconds between OnResume and
 * OnPause.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Xamarin.Essentials;
using Android.Net;
using Android.Net.Wifi;
using Android.Text;
using Uri = Android.Net.Uri;
using Timer = System.Timers.Timer;
using Android.Provider;

namespace ElleZa
{
    /// <summary>
    /// Every button handler catches exceptions and shows the message as a short toast, so a screen
    /// that fails to start leaves this menu open.
    /// </summary>
    [Activity    (Label = "Setup", 
                Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class SetupActivity : Activity
    {
        #region declarecontrols
        TextView tvTime, tvBattery;
        ImageView ivWifi, ivBattery;
        TokenTitleBar newTitleBar;
        #endregion

        Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.setup_layout);
            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed fires on a thread-pool thread, so the view update goes through
            // RunOnUiThread; the interval is 10000 ms, which is 10 seconds.
            titleBarTimer.Elapsed += delegate { RunOnUiThread(() => newTitleBar.updateTimeandBattery()); };

            Button btnDateTime = FindViewById<Button>(Resource.Id.btnDateTimeSettings);
            btnDateTime.Click += (a, b) => {
                try
                {
                    // Opens the platform date and time settings; if no activity handles the
                    // action, StartActivity throws and the toast shows the message.
                    StartActivity(new Intent(Android.Provider.Settings.ActionDateSettings));
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            Button btnUpdateDB = FindViewById<Button>(Resource.Id.btnUpdateDatabase);
            btnUpdateDB.Click += (a, b) => {
                try
                {
                    // Outside the Play Store build, the database screen opens only after the PIN
                    // dialog reports success.
                    if (HomeActivity.isPlayStoreVersion == false)
                    {
                        // The callback receives true to open the screen and false to show
                        // "Incorrect pin"; it runs after the dialog closes, not inside this try
                        // block.
                        PincodeFragment dialogFragment = new PincodeFragment((dialogResult) => {
                            if (dialogResult)
                            {
                                var intent = new Intent(this, typeof(ManageDatabaseActivity));
                                StartActivity(intent);
                            }
                            else
                            {
                                Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                            }
                        });
                        // "Stuff" is the tag under which the fragment manager keeps the dialog.
                        dialogFragment.Show(FragmentManager, "Stuff");
                    }
                    else
                    {
                        var intent = new Intent(this, typeof(ManageDatabaseActivity));
                        StartActivity(intent);
                    }                    
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            // Despite its variable name, this button has the id btnChangeConfiguration and opens
            // ConfigurationBasicActivity behind the same PIN gate.
            Button btnSendStats = FindViewById<Button>(Resource.Id.btnChangeConfiguration);
            btnSendStats.Click += (a, b) => {
                try
                {
                    if (HomeActivity.isPlayStoreVersion == false)
                    {
                        PincodeFragment dialogFragment = new PincodeFragment((dialogResult) => {
                            if (dialogResult)
                            {
                                var intent = new Intent(this, typeof(ConfigurationBasicActivity));
                                StartActivity(intent);
                            }
                            else
                            {
                                Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                            }
                        });
                        dialogFragment.Show(FragmentManager, "Stuff");
                    }
                    else
                    {
                        var intent = new Intent(this, typeof(ConfigurationBasicActivity));
                        StartActivity(intent);
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            // This button has the id btnSendLogs and opens TagListActivity, gated the same way as
            // the other management screens.
            Button btnTagList = FindViewById<Button>(Resource.Id.btnSendLogs);
            btnTagList.Click += (a, b) => {
                try
                {
                    if (HomeActivity.isPlayStoreVersion == false)
                    {
                        PincodeFragment dialogFragment = new PincodeFragment((dialogResult) => {
                            if (dialogResult)
                            {
                                var intent = new Intent(this, typeof(TagListActivity));
                                StartActivity(intent);
                            }
                            else
                            {
                                Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                            }
                        });
                        dialogFragment.Show(FragmentManager, "Stuff");
                    }
                    else
                    {
                        var intent = new Intent(this, typeof(TagListActivity));
                        StartActivity(intent);
                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            // Opens the platform Wi-Fi settings screen, with no PIN gate.
            Button btnUpdateTag = FindViewById<Button>(Resource.Id.btnUpdateTag);
            btnUpdateTag.Click += (a, b) => {
                try
                {                    
                    StartActivity(new Intent (Android.Provider.Settings.ActionWifiSettings)); 
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            // The reset runs only through the confirmation dialog, never directly from the click.
            Button btnResetCardCount = FindViewById<Button>(Resource.Id.btnResetScanCounter);
            btnResetCardCount.Click += (a, b) => {
                try
                {
                    ConfirmCounterClear();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            Button btnSetupBack = FindViewById<Button>(Resource.Id.btnToSetupBack);
            btnSetupBack.Click += (a, b) => {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };
        }

        protected override void OnResume()
        {
            base.OnResume();
            // false requests portrait and true requests reverse portrait; the value is read on
            // every resume.
            if (HomeActivity.device.ScreenOrientation == false)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }

            AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
            AlertDialog alert11 = builder1.Create();
            alert11.Show();
            alert11.Cancel();
            // The title bar is refreshed once now and then every 10 seconds until OnPause stops
            // the timer.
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
            // The timer is disposed only here, since OnPause just stops it so OnResume can start
            // it again.
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Only the Clear button runs the reset; Cancel's empty handler just lets the dialog close.
        /// </summary>
        void ConfirmCounterClear()
        {
            var dialogBuilder = new AlertDialog.Builder(this, 16974394);
            dialogBuilder.SetMessage("Are you sure you want to clear the scan counter? (This does not remove scan data)");

            dialogBuilder.SetPositiveButton("Clear", (a, b) =>
            {
                resetCounter();
            });

            dialogBuilder.SetNegativeButton("Cancel", (a, b) =>
            {
            });

            dialogBuilder.Show();
        }

        /// <summary>
        /// The statement has no WHERE clause, so CardCount becomes 0 on every Device row and no
        /// other column or table is changed. Being static, it can be called without an instance of
        /// this screen.
        /// </summary>
        public static void resetCounter()
        {
            HomeActivity.dbConnection.Execute("UPDATE Device SET CardCount = 0");
        }
    }
}
