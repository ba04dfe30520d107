/*
 * Downloads an update APK to local storage, shows the progress, and lets the user install it.
 * OnCreate wires the UI, then asks the server for the file size on a background task and starts an
 * asynchronous WebClient download to path from the UI thread. ProgressChanged turns the received
 * bytes into a percentage using totalBytes from that first request. Completed enables Install only
 * when progress reached 100% and the APK's package name matches this app. A timer refreshes the
 * title bar every 10 seconds while the activity is resumed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Net;
using Android.Widget;
using Android.Views;
using System.Timers;

namespace ElleZa
{
    [Activity(Label = "DownloadUpdateActivity", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class DownloadUpdateActivity : Activity
    {
        private ProgressBar _progressBar;
        private TextView tvProgress;
        private Button btnInstall;
        private Button btnCancel;
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        private TokenTitleBar newTitleBar;
        private Timer titleBarTimer;
        private float bytesReceived = 0;

        /// <summary>
        /// Target file of the download, set in OnCreate and read by the install handler and
        /// Completed.
        /// </summary>
        string path = "";
        /// <summary>
        /// Filled by the background header request and used as the divisor for the progress
        /// percentage.
        /// </summary>
        long totalBytes = 0;
        long totalBytesReceived = 0;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set our view from the "DownloadUpdate" layout resource
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.DownloadUpdate);

            tvTime = (TextView)FindViewById(Resource.Id.tvTime);
            tvBattery = (TextView)FindViewById(Resource.Id.tvBatteryPercent);
            ivWifi = (ImageView)FindViewById(Resource.Id.ivWifi);
            ivBattery = (ImageView)FindViewById(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // Ticks every 10 seconds; it is started in OnResume, stopped in OnPause and disposed
            // in OnDestroy.
            titleBarTimer = new Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed fires off the UI thread, so the title-bar update is posted through
            // RunOnUiThread.
            titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            _progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            tvProgress = FindViewById<TextView>(Resource.Id.tvProgress);

            _progressBar.Max = 100;
            _progressBar.Progress = 0;

            btnInstall = FindViewById<Button>(Resource.Id.installButton);
            btnInstall.Click += (a, b) => {
                try
                {
                    if ((int)Build.VERSION.SdkInt >= 24)
                    {
                        Intent intent = new Intent(Intent.ActionView);
                        // The authority is this package name plus ".provider" and has to match a
                        // provider declared for the app.
                        Android.Net.Uri apkUri = AndroidX.Core.Content.FileProvider.GetUriForFile(this, ApplicationContext.PackageName + ".provider", new Java.IO.File(path));
                        intent.SetDataAndType(apkUri, "application/vnd.android.package-archive");
                        intent.SetFlags(ActivityFlags.NewTask);
                        intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                        StartActivity(intent);
                    }
                    else
                    {
                        Intent intent = new Intent(Intent.ActionView);
                        Java.IO.File file = new Java.IO.File(path);
                        intent.SetDataAndType(Android.Net.Uri.FromFile(file), "application/vnd.android.package-archive");
                        intent.SetFlags(ActivityFlags.NewTask);
                        StartActivity(intent);
                    }

                }
                catch (Exception e)
                {
                    Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                }

            };
            // Stays disabled until Completed has checked the downloaded file.
            btnInstall.Enabled = false;

            btnCancel = FindViewById<Button>(Resource.Id.cancelButton);
            btnCancel.Click += (a, b) => {
                try
                {
                    Finish();
                }
                catch (Exception e)
                {
                    Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                }

            };

            // The APK is saved under the directory from HomeActivity.getDirectoryPath().
            path = HomeActivity.getDirectoryPath() + "/IDVL_Upgrade.apk";
            // A separate connection is opened only to read Content-Length. This runs off the UI
            // thread because OpenRead blocks.
            System.Threading.Tasks.Task.Run(() =>
            {
                using (WebClient headerClient = new WebClient())
                using (headerClient.OpenRead("http://downloads.example/app/app.apk"))
                {
                    // Convert.ToInt64 gives 0 when the header is absent.
                    totalBytes = Convert.ToInt64(headerClient.ResponseHeaders["Content-Length"]);
                }

                RunOnUiThread(() =>
                {
                    using (WebClient client = new WebClient())
                    {
                        client.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                        client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);

                        // DownloadFileAsync returns at once; progress and completion arrive
                        // through the two handlers attached above.
                        client.DownloadFileAsync(new System.Uri("http://downloads.example/app/app.apk"), path);
                    }
                });
            });
        }
        protected override void OnResume()
        {
            base.OnResume();
            // The orientation comes from the shared device setting: false means portrait, true
            // means landscape.
            if (!HomeActivity.device.ScreenOrientation)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
            // Refreshes the title bar immediately instead of waiting up to 10 seconds for the
            // first tick.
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

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            totalBytesReceived = e.BytesReceived;
            // Percentage of the expected size: 5,000,000 of 20,000,000 bytes gives 0.25 × 100 =
            // 25.
            _progressBar.Progress = (int)((float)totalBytesReceived / (float)totalBytes * 100);
            tvProgress.Text = _progressBar.Progress.ToString() + "%";
        }

        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // Both a full 100% and a matching package name are required; anything else resets the
            // bar and reports failure.
            if (_progressBar.Progress == 100 && IsUpdateForThisApp(path))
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

        private bool IsUpdateForThisApp(string apkPath)
        {
            try
            {
                // Reads the manifest of the downloaded archive; a null result or any exception
                // counts as not for this app.
                Android.Content.PM.PackageInfo info = PackageManager.GetPackageArchiveInfo(apkPath, (Android.Content.PM.PackageInfoFlags)0);
                return info != null && info.PackageName == PackageName;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
