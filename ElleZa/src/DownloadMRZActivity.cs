/*
 * Downloads an upgrade APK to local storage, shows how far the download has got, and lets the user
 * start the package installer once it finishes. OnCreate sets up the views and buttons. It then
 * reads the Content-Length header on a background task to learn the total size, and starts the
 * file download back on the UI context. ProgressChanged turns the bytes received into a percentage
 * of that total, and Completed enables the install button only when the bar has reached 100. A
 * timer refreshes the title bar's time and battery every ten seconds while the activity is
 * resumed.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Net;
using Android.Graphics.Drawables;
using System.Timers;
using System.Net;
using System.ComponentModel;
using Android.Provider;
using Android.Runtime;
using AndroidX.Core.Content;
using Android.Content.Res;
using Android.Views;
using System.Net.Http;
using Java.IO;
using Android.Views.InputMethods;
using Android.Content.PM;
using static Android.OS.Storage.StorageManager;
using ElleZa;
using SQLite.Net;

namespace ElleZa
{
    [Activity(Label = "DownloadMRZActivity", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class DownloadMRZActivity : Activity
    {
        ProgressBar _progressBar;
        TextView tvProgress;
        Button btnInstall;
        Button btnCancel;
        float bytesReceived = 0;

        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        private TokenTitleBar newTitleBar;
        private System.Timers.Timer titleBarTimer;

        /// <summary>
        /// Target file for the downloaded APK. It is set in OnCreate and read again by the install
        /// handler.
        /// </summary>
        private string path = "";

        /// <summary>
        /// Size taken from the Content-Length header, used as the denominator for the progress
        /// percentage.
        /// </summary>
        private long totalBytes = 0;
        private long totalBytesReceived = 0;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Runs fullscreen, with time, battery and Wi-Fi state shown by the layout's own views
            // through TokenTitleBar.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.DownloadMRZ);
            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            // Elapsed fires on a thread-pool thread, so the update is moved onto the UI thread.
            // The timer is started in OnResume and stopped in OnPause.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000; // 10,000 milliseconds (10 seconds)
            titleBarTimer.Elapsed += (sender, e) =>
            {
                // Use Activity's RunOnUiThread to ensure the UI is updated on the main thread
                this.RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };
            _progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            tvProgress = FindViewById<TextView>(Resource.Id.tvProgress);

            // Progress is tracked as a percentage, so the bar's range is 0 to 100.
            _progressBar.Max = 100;
            _progressBar.Progress = 0;

            btnInstall = FindViewById<Button>(Resource.Id.btnInstall);
            btnInstall.Click += delegate
            {
                try
                {
                    // Update database version(4) : executes when pressing install and the downloaded version is installed
                    updatePassportOverFreePic();

                    // Below API 24 a file URI is passed straight to the installer. From API 24 on,
                    // file URIs can't be shared with other apps, so a FileProvider content URI
                    // under the package name plus ".provider" is used instead.
                    if ((int)Android.OS.Build.VERSION.SdkInt < 24)
                    {

                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(path)),
                                          "application/vnd.android.package-archive");
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }
                    else
                    {
                        Intent promptInstall = new Intent(Intent.ActionView)
                                    .SetDataAndType(AndroidX.Core.Content.FileProvider.GetUriForFile(this, this.ApplicationContext.PackageName + ".provider", new Java.IO.File(path)), "application/vnd.android.package-archive")
                                    .SetFlags(ActivityFlags.NewTask)
                                    .SetFlags(ActivityFlags.GrantReadUriPermission);
                        this.StartActivity(promptInstall);
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception thrown here, including one from the database update, is shown
                    // as a toast.
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };
            // install button always starts disabeled. Only allow when download is complete
            btnInstall.Enabled = false;

            btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += delegate
            {
                try
                {
                    Finish();
                }
                catch (System.Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
            };

            path = HomeActivity.getDirectoryPath() + "/IDVL_Upgrade.apk";

            // web client downloads apk stored in link when launched.
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            // The first request only opens the stream to read Content-Length. The continuation
            // runs on the UI synchronization context, so DownloadFileAsync raises its progress and
            // completion events where the views can be touched.
            System.Threading.Tasks.Task.Run(() =>
            {
                using (webClient.OpenRead("https://updates.example/mrz/MRZUpgrade.apk"))
                {
                    totalBytes = Convert.ToInt64(webClient.ResponseHeaders["Content-Length"]);
                }
            }).ContinueWith(t =>
            {
                using (webClient)
                {
                    webClient.DownloadFileAsync(new System.Uri("https://updates.example/mrz/MRZUpgrade.apk"), path);
                }
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The device setting chooses between normal and upside-down portrait: false gives
            // Portrait, true gives ReversePortrait.
            if (!HomeActivity.device.ScreenOrientation)
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
            // Refreshing at once keeps the title bar current without waiting for the first
            // ten-second tick.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here and restarting in OnResume means the timer doesn't update a paused
            // screen.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // For example, 2,500,000 of 10,000,000 bytes gives 0.25 * 100 = 25, shown as "25%".
            // The int cast truncates, so 99.9 shows as 99.
            totalBytesReceived = e.BytesReceived; // bytes received so far

            // calculated in % to settle accurately
            _progressBar.Progress = (int)((float)totalBytesReceived / (float)totalBytes * 100);
            tvProgress.Text = _progressBar.Progress.ToString() + "%";
        }

        // updated the gets executed when the OCRTest app is updated - this is to turn on the Passport over Free pic
        public void updatePassportOverFreePic()
        {
            // The UPDATE that follows has no WHERE clause, so MRZVersion becomes 4 on every Device
            // row. The value is bound as a parameter.
            TableQuery<Device> query = HomeActivity.dbConnection.Table<Device>();

            // update to allow Passport over Free Pic
            HomeActivity.dbConnection.Execute($"UPDATE Device SET MRZVersion = ?", 4);
        }

        // Notifies user if download isn't successful
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {

            // Success is judged by the progress bar, not by e.Error or e.Cancelled. A bar at 100
            // enables Install, while any other value resets the bar to 0.
            if (_progressBar.Progress == 100)
            {
                btnInstall.Enabled = true;
                _progressBar.Enabled = false;
                Toast.MakeText(this, "Download Complete", ToastLength.Short).Show();
            }
            else
            {
                _progressBar.Progress = 0;
                _progressBar.Enabled = false;
                Toast.MakeText(this, "Unable To Download", ToastLength.Short).Show();
            }
        }
    }
}
