/*
 * Shows a user agreement and records whether the user accepts it. OnCreate picks a layout by API
 * level (a WebView above level 22, a plain TextView otherwise), wires the title-bar refresh timer
 * and the two buttons, then loads the text through openURL. Accept and Decline both save the
 * choice through updateSentryEnable. They then return an Intent whose "Result" extra is "Accept"
 * or "Decline", with Result.Ok or Result.Canceled, and finish. A caller that used
 * StartActivityForResult receives this result. The timer starts at the end of OnCreate, stops in
 * OnPause and is disposed in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Timers;
using Debug = System.Diagnostics.Debug;
using Uri = System.Uri;

namespace ElleZa
{
    [Activity(Label="User Agreement IDSentry", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class IDSentryEULA : Activity
    {
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;

        private TokenTitleBar newTitleBar;
        private Timer titleBarTimer;
        private WebView webview;
        private TextView textViewAlt;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Adding Fullscreen and clearing ForceNotFullscreen together lets the window cover the
            // system status bar.
            Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            // Only one of webview and textViewAlt is assigned here. openURL repeats the same API
            // test, so it touches only the one that exists.
            if ((int)Build.VERSION.SdkInt > 22)
            {
                SetContentView(Resource.Layout.IDSentryEULA22);
                webview = FindViewById<WebView>(Resource.Id.wvIDSentryEULA);
                webview.SetWebViewClient(new MyWebViewClient());
            } else
            {
                SetContentView(Resource.Layout.IDSentryEULA16);
                textViewAlt = FindViewById<TextView>(Resource.Id.tvIDSentryEULA);
            }

            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000;
            // The Elapsed event of System.Timers.Timer runs on a pool thread every 10000 ms (10
            // s), so the view update is posted back with RunOnUiThread.
            titleBarTimer.Elapsed += delegate { RunOnUiThread(() => newTitleBar.updateTimeandBattery()); };

            // This must run after the views above are found, because it reads webview or
            // textViewAlt.
            openURL();


            Button btnAccept = FindViewById<Button>(Resource.Id.btnIDSentryEULAAccept);
            btnAccept.Click += (a, b) =>
            {
                // The choice is saved before Finish, so the database and shared Device objects
                // already hold it when the caller handles the result.
                updateSentryEnable(true);

                Intent i = new Intent();
                i.PutExtra("Result", "Accept");
                SetResult(Result.Ok, i);
                Finish();
            };

            Button btnDecline = FindViewById<Button>(Resource.Id.btnIDSentryEULADecline);
            btnDecline.Click += (a, b) =>
            {
                updateSentryEnable(false);

                Intent i = new Intent();
                i.PutExtra("Result", "Decline");
                SetResult(Result.Canceled, i);
                Finish();
            };

            // OnResume does not restart the timer; it calls updateTimeandBattery once itself.
            titleBarTimer.Start();
        }

        protected override void OnResume()
        {
            base.OnResume();
            newTitleBar.updateTimeandBattery();

            // A false ScreenOrientation flag on the shared device record means normal portrait;
            // true means upside-down portrait.
            if (!HomeActivity.device.ScreenOrientation)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }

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

        protected class MyWebViewClient : WebViewClient
        {
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // Every link is loaded inside this WebView instead of another app. Returning true
                // tells the WebView the load is already handled.
                view.LoadUrl(url);
                return true;
            }
        }

        private async void openURL()
        {
            if ((int)Build.VERSION.SdkInt > 22)
            {
                webview.LoadUrl("https://terms.example/files/eula_privacy.html");
            }
            else
            {
                try
                {
                    // This download runs without blocking the UI thread; the text is shown when it
                    // arrives, and a failure is only toasted.
                    using (var client = new WebClient())
                    {
                        // Add with a single "Name: value" string sets the User-Agent header to
                        // "Other".
                        client.Headers.Add("User-Agent: Other");
                        textViewAlt.Text = await client.DownloadStringTaskAsync("https://www.terms.example/files/eula_privacy.txt");
                    }
                }
                catch (System.Exception e)
                {
                    Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                }
            }
        }

        /// <summary>
        /// Writes the choice into every Device row. It then copies it into HomeActivity.device and,
        /// when ContactDetailsActivity.thisActivity is set, into its newDevice, so the in-memory
        /// copies match the table. With no Device rows, neither the table nor the in-memory flags
        /// change.
        /// </summary>
        public void updateSentryEnable(bool enableIDSentry)
        {
            //update database
            List<Device> device = HomeActivity.dbConnection.Table<Device>().ToList();

            if (device.Count != 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET IDSentryEnabled = ?", enableIDSentry);
                HomeActivity.device.IDSentryEnabled = enableIDSentry;
                if (ContactDetailsActivity.thisActivity != null)
                    ContactDetailsActivity.thisActivity.newDevice.IDSentryEnabled = enableIDSentry;
            }
        }//end updateSentryEnable
    }
}
