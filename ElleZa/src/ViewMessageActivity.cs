/*
 * Full-screen activity that shows one message's date, sender and body, taken from the Intent
 * extras "DateReceived", "Sender" and "MessageBody", with a back button that closes it. A
 * TokenTitleBar fills the time, battery and Wi-Fi views, and a 10-second timer refreshes it while
 * the activity is in the foreground. The timer is started in OnResume, stopped in OnPause and
 * disposed in OnDestroy. OnResume also sets portrait or reverse portrait from
 * HomeActivity.device.ScreenOrientation.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using ElleZa;
using MWBarcodeScanner;
using Newtonsoft.Json;
using Java.Lang;
using IdentityModel.OidcClient;

namespace ElleZa
{
    [Activity(Label = "ViewMessageActivity")]
    public class ViewMessageActivity : Activity
    {
        LinearLayout llBody;
        Button btnBack;
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;


        string DateReceived = "";
        string Sender = "";
        string MessageBody = "";

        TokenTitleBar newTitleBar;
        System.Timers.Timer titleBarTimer;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            DateReceived = Intent.GetStringExtra("DateReceived");
            Sender = Intent.GetStringExtra("Sender");
            MessageBody = Intent.GetStringExtra("MessageBody");

            // Create your application here
            SetContentView(Resource.Layout.ViewMessage);
            FindViewById<TextView>(Resource.Id.FeatureView1).Text = DateReceived;
            FindViewById<TextView>(Resource.Id.FeatureView2).Text = Sender;
            FindViewById<TextView>(Resource.Id.FeatureView3).Text = MessageBody;

            tvTime = FindViewById<TextView>(Resource.Id.tv_time);


            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifiLevel);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            
            // Created here but started only in OnResume, so the title bar is never refreshed
            // before the screen is visible.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += delegate {
                // Elapsed fires on a thread-pool thread, so the update is posted to the UI thread,
                // the only thread allowed to touch views.
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            btnBack = FindViewById<Button>(Resource.Id.back);
            btnBack.Click += delegate {
                this.Finish();
            };
            
        }

        protected override void OnResume()
        {
            base.OnResume();
            // False gives portrait and true gives reverse portrait; the setting is reapplied on
            // every resume.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
            // Refreshes at once so the bar is current before the first tick 10 seconds later.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }


        /// <summary>
        /// Fills the same three fields from a Customer record instead: add date, last name and
        /// first name.
        /// </summary>
        private void loadTableData(Customer scan)
        {
            TextView DateView = (TextView)FindViewById(Resource.Id.FeatureView1);

            DateView.Text = scan.AddDate.ToString();

            TextView lastNameView = (TextView)FindViewById(Resource.Id.FeatureView2);
            lastNameView.Text = scan.LastName;

            TextView fnameView = (TextView)FindViewById(Resource.Id.FeatureView3);
            fnameView.Text = scan.FirstName;


        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping while paused keeps the timer from posting updates to a hidden screen;
            // OnResume restarts it.
            titleBarTimer.Stop();
            
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Shows a plain alert whose OK button only closes it.
        /// </summary>
        private void ShowMessage(string message)
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (senderAlert, args) => {

            });
            alert.Show();
        }
    }
}
