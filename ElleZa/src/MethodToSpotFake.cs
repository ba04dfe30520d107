/*
 * Shows a help text screen that depends on the SDK level. On API 23 or later it loads HTML from a
 * raw resource into a WebView. On older levels it reads a text asset into a TextView. The title
 * bar views and timer are set up in the same way as the other screens, and back simply finishes.
 */
using Android.App;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using System;
using IO = System.IO;
using Android.Content;
using Android.Content.PM;
using System.Timers;


namespace ElleZa
{
    [Activity(Theme = "@android:style/Theme.Light.NoTitleBar", Label = "Edit Tag")]
    public class MethodToSpotFake : Activity
    {

        #region Private Fields

        private TextView tvTime = null;
        private TextView tvBattery = null;
        private ImageView ivWifi = null;
        private ImageView ivBattery = null;
        private TokenTitleBar newTitleBar;

        private Timer titleBarTimer;

        private Button btnBack;
        private WebView webview;
        private TextView textViewAlt;

        #endregion

        #region Protected Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Hide the status bar
            this.Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            this.Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            // Check for SDK to see how to scale textview
            if (((int)Android.OS.Build.VERSION.SdkInt) > 22)
            {
                // SdkInt above 22 means API level 23 or later, which uses the WebView layout.
                // Older levels use the TextView layout.
                SetContentView(Resource.Layout.methods_to_spot_fake);
                webview = FindViewById<WebView>(Resource.Id.webView);
                // MyWebViewClient keeps tapped links loading inside this WebView.
                webview.SetWebViewClient(new MyWebViewClient());
            }
            else
            {
                SetContentView(Resource.Layout.methods_to_spot_fake_alt);
                textViewAlt = FindViewById<TextView>(Resource.Id.textViewStore);
            }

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
            // openURL uses webview or textViewAlt, each set above under the same SDK test. The two
            // tests must agree, or openURL would dereference a field that was never assigned.
            openURL();

            Button btnBack = FindViewById<Button>(Resource.Id.buttonBackToLogin);
            btnBack.Click += delegate
            {
                Finish();
            };
        }

        private void openURL()
        {

            if (((int)Android.OS.Build.VERSION.SdkInt) > 22)
            {
                // LoadDataWithBaseURL below starts a new load in this same view, filled with the
                // raw EulaIDVS HTML.
                webview.LoadUrl("https://vendor.example/files/eula_privacy.html");
                string YOUR_HTML_SOURCE_CODE = "";
                using (var streamReader = new IO.StreamReader(Resources.OpenRawResource(Resource.Raw.EulaIDVS)))
                {
                    YOUR_HTML_SOURCE_CODE = streamReader.ReadToEnd();
                }
                // Passes an empty base URL and an empty history URL, and decodes the content as
                // UTF-8 HTML.
                webview.LoadDataWithBaseURL("", YOUR_HTML_SOURCE_CODE, "text/html", "UTF-8", "");
                webview.RequestFocus();
            }
            else
            {
                string workingText = "";
                try
                {
                    // If the asset cannot be opened or read, a toast shows the error and the
                    // TextView gets "".
                    string filename = "methodstospotfake.txt";
                    Android.Content.Res.AssetManager assets = this.Assets;
                    using (IO.StreamReader sr = new IO.StreamReader(assets.Open(filename)))
                    {
                        workingText = sr.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    Toast.MakeText(this, e.Message, ToastLength.Short).Show();

                }
                textViewAlt.Text = workingText;

            }
        }
        #endregion


        protected class MyWebViewClient : WebViewClient
        {
            /// <summary>
            /// Returning true tells the WebView the app handled the URL. Loading it into the same
            /// view keeps navigation inside this activity.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                view.LoadUrl(url);
                return true;
            }
        }


    }
}
