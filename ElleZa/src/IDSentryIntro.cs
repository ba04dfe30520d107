/*
 * Shows an introductory text screen and stores whether it should be shown again. Above API level
 * 22, the text comes from a raw HTML resource into a WebView; otherwise it comes from an asset
 * text file into a TextView. Both buttons write the ShowIDSentryIntro flag, then open
 * ContactDetailsActivity and finish this screen. btnIDSentryIntroOk writes false and
 * btnIDSentryOkHide writes true. The title-bar timer refreshes every 10 seconds from the end of
 * OnCreate, stops in OnPause and is disposed in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using Uri = System.Uri;

namespace ElleZa
{
    [Activity(Label = "User Agreement IDSentry", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class IDSentryIntro : Activity
    {
        protected bool hideDoNotShow = false;
        protected TextView tvContent;
        private TextView altTextView;
        private WebView webview;
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        private TokenTitleBar newTitleBar;
        private Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            // Only one of webview and altTextView is assigned. openURL branches on the same API
            // test, so it uses only the assigned one.
            if ((int)Build.VERSION.SdkInt > 22)
            {
                SetContentView(Resource.Layout.IDSentryIntro22);
                webview = FindViewById<WebView>(Resource.Id.wvIDSentryEULA);
            }
            else
            {
                SetContentView(Resource.Layout.IDSentryIntro16);
                altTextView = FindViewById<TextView>(Resource.Id.tvIDSentryEULA);
            }

            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed fires on a pool thread, so the title-bar refresh is posted to the UI thread.
            titleBarTimer.Elapsed += delegate { RunOnUiThread(() => newTitleBar.updateTimeandBattery()); };

            openURL();

            Button btnOk = FindViewById<Button>(Resource.Id.btnIDSentryIntroOk);
            btnOk.Click += (a, b) =>
            {
                // Stores exactly the argument, false here, before leaving. The hide button stores
                // true.
                updateShowIDSentryIntro(false);
                // A new ContactDetailsActivity is started and this screen finishes, so Back does
                // not return to the intro.
                Intent i = new Intent(this, typeof(ContactDetailsActivity));
                StartActivity(i);
                Finish();
            };

            Button btnHideOk = FindViewById<Button>(Resource.Id.btnIDSentryOkHide);
            btnHideOk.Click += (a, b) =>
            {
                updateShowIDSentryIntro(true);
                Intent i = new Intent(this, typeof(ContactDetailsActivity));
                StartActivity(i);
                Finish();
            };


            titleBarTimer.Start();
        }

        protected override void OnResume()
        {
            base.OnResume();
            newTitleBar.updateTimeandBattery();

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
                view.LoadUrl(url);
                return true;
            }
        }

        private void openURL()
        {
            string strA = "";
            if ((int)Build.VERSION.SdkInt > 22)
            {
                // This branch has no try/catch, so the raw resource must exist or OnCreate fails.
                using (StreamReader sr = new StreamReader(this.Resources.OpenRawResource(Resource.Raw.newEnhacedDetectionService)))
                {
                    strA = sr.ReadToEnd();
                }

                // The empty base and history URLs mean the string is rendered directly as UTF-8
                // HTML.
                webview.LoadDataWithBaseURL("", strA, "text/html", "UTF-8", "");
                webview.RequestFocus();
            }
            else
            {
                try
                {
                    string strPath = "newenhanceddetectionservice.txt";

                    // Initialize asset manager
                    Android.Content.Res.AssetManager assetManager = this.Assets;


                    // A missing asset is toasted and leaves strA empty, so the TextView below gets
                    // blank text.
                    using (StreamReader sr = new StreamReader(assetManager.Open(strPath)))
                    {
                        strA = sr.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                }

                altTextView.Text = strA;
            }
        }

        /// <summary>
        /// Writes the flag into every Device row when the table has any. HomeActivity.device is not
        /// updated here.
        /// </summary>
        public void updateShowIDSentryIntro(bool showIDSentryIntro)
        {
            //update database
            List<Device> device = HomeActivity.dbConnection.Table<Device>().ToList();

            if (device.Count != 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET ShowIDSentryIntro = ?", showIDSentryIntro);
            }
        }//end updateShowIDSentryIntro
    }


}
