/*
 * The home screen of a scanning app: it wires the menu buttons, several of which ask for a correct
 * pin through PincodeFragment before starting another activity, and it owns the static SQLCipher
 * connection and Device row that other screens read. OnCreate builds the UI, copies the bundled
 * SQLite asset into the documents folder, exports it once into an encrypted database and then
 * hands off to ApplyUpdatesTask. That task runs database updates and an optional zip-code import
 * on a pool thread, then calls AfterDatabaseUpdaterCheck on the UI thread, which seeds default
 * rows, shows the user agreement, applies the kiosk launcher rules and enforces the license. The
 * version check, the banned-serial sync and the license refresh run on pool threads and post any
 * UI work back through RunOnUiThread. OnResume reloads the Device row and reapplies orientation
 * and layout visibility, and the title-bar timer runs only between OnResume and OnPause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Media;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Util;
using SQLite.Net;
using AndroidX.Core.Content;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using Java.Net;
using AndroidCrossPlatform;
using MWBarcodeScanner;
using System.Threading.Tasks;
using System.IO;
using Log = Android.Util.Log;

namespace ElleZa
{
    [Activity(Label = "Home", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@android:style/Theme.Light.NoTitleBar", LaunchMode = Android.Content.PM.LaunchMode.SingleInstance)]
    public class HomeActivity : Activity
    {
        /// <summary>
        /// Shared SQLCipher connection that every database call in this class goes through, and
        /// which other classes can reach statically. It stays null until the second try block of
        /// OnCreate opens it, so OnResume and AfterDatabaseUpdaterCheck depend on that having
        /// succeeded.
        /// </summary>
        public static SQLiteConnection dbConnection = null;

        public static string EXTRASCANS = "ExtraScans";
        public static string DAILYSCANS = "DailyScans";
        public static string SUBSCRIPTION = "Subscription";

        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        private TokenTitleBar newTitleBar;
        TableLayout tableLayout;

        /// <summary>
        /// Installed version number. checkForUpdates compares it with the integer on the first line
        /// of the remote version file and offers an update only when the remote value is strictly
        /// greater.
        /// </summary>
        public static int VersionCode = 82;
        /// <summary>
        /// Gates many branches. When true, the update check and the banned-device check are
        /// skipped, the pin prompts on history, search, decode and quit are bypassed, and OnResume
        /// swaps which button rows are visible.
        /// </summary>
        public static bool isPlayStoreVersion = false;
        /// <summary>
        /// Request codes that OnActivityResult switches on. Each must stay distinct from the others
        /// so that a returning activity is routed to the right case.
        /// </summary>
        public const int PINCODE_REQUEST_Code = 224;
        public const int FREEPIC_REQUEST_CODE = 125;
        public const int PASSPORT_RETURN = 382;
        public const int PickImageId = 1000;
        public const int ScanDetailRequest = 1001;

        public static int DefaultHeight = 800;
        public static string ScannedData = string.Empty;
        public static string IDValue1 = string.Empty;
        public static string XUKE1 = string.Empty;
        /// <summary>
        /// Snapshot of MediaStore image display names, taken by FillPhotoList before the camera
        /// opens. FillNewPhotoList later treats any name missing from this list as new.
        /// </summary>
        public List<string> GalleryList = new List<string>();
        /// <summary>
        /// When true, ApplyUpdatesTask imports the bundled zip-code CSV after the database updater
        /// has run. Nothing in this class sets it to true.
        /// </summary>
        public static bool PopulateZipcodes = false;
        public static string dbPath = "";
        int counter = 0;
        bool sIsInitialized = false;
        /// <summary>
        /// Compared against MediaStore paths and ids in deleteLargestNewestPhoto. This class
        /// assigns it no value other than the empty default.
        /// </summary>
        string capturePath = "";
        private readonly string LICENSE_KEY = "YOUR_LICENSE_KEY";

        public static string unlockIDSentryCode;
        public static string lockIDSentryCode;
        public static string featuresSettingsCode;

        Dictionary<string, string> subscriptionIdToName = new Dictionary<string, string>();

        public static byte[] publicCertification = null;

        /// <summary>
        /// Current Device row. OnCreate starts it as a fresh Device, and OnResume and
        /// AfterDatabaseUpdaterCheck replace it with the first row of the Device table when that
        /// table is not empty.
        /// </summary>
        public static Device device;
        /// <summary>
        /// License feature flags. They stay false until InitFeatureStatus reads them from the
        /// license, and that method does nothing during the grace period.
        /// </summary>
        public static bool Feature_Passback = false;
        public static bool Feature_Tagging = false;
        public static bool Feature_Photos = false;
        public static bool Feature_Passports = false;

        public static string MacAddress = "";

        /// <summary>
        /// Parsed from the Device row's NetConnect string in OnResume. When that string does not
        /// parse as a bool, TryParse sets it to false.
        /// </summary>
        public static bool ConnectToNetwork = false;

        Button btnGetSubscriptions;
        Button btnGetMoreScans;
        private Button freepic;
        private Button leadCapture;
        ProgressDialog progressdialog;
        ImageView ivFlip;
        /// <summary>
        /// Ten-second timer that refreshes the clock and battery display. It is started in
        /// OnResume, stopped in OnPause and disposed in OnDestroy, so it ticks only while the
        /// screen is in the foreground.
        /// </summary>
        System.Timers.Timer titleBarTimer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Wires the UI. If any step throws, a message is shown and execution continues into
            // the database setup below, so later buttons may be left without handlers.
            try
            {
                base.OnCreate(savedInstanceState);
                // Set from the "LockAll" intent extra, which defaults to false when the extra is
                // absent.
                lockAll = Intent.GetBooleanExtra("LockAll", false);
                SetContentView(Resource.Layout.ScanHome);
                btnGetSubscriptions = FindViewById<Button>(Resource.Id.btnGetSubscription);
                btnGetMoreScans = FindViewById<Button>(Resource.Id.btnGetMoreScans);
                progressdialog = new ProgressDialog(this);
                // The subscription and extra-scan buttons are made invisible rather than gone, so
                // they still take up layout space outside the Play Store build.
                if (!isPlayStoreVersion)
                {
                    btnGetMoreScans.Visibility = ViewStates.Invisible;
                    btnGetSubscriptions.Visibility = ViewStates.Invisible;
                }
                // Combines the SecurityProtocolType flags for TLS 1.1 (0x300) and TLS 1.2 (0xC00),
                // so that WebClient requests made through ServicePointManager can negotiate either
                // version.
                System.Net.ServicePointManager.SecurityProtocol = (SecurityProtocolType)(0x300 | 0xc00);

                // Adds the full-screen flag and clears the flag that forces a non-full-screen
                // window, so the status bar stays hidden while the app draws its own time and
                // battery bar.
                Window.AddFlags(WindowManagerFlags.Fullscreen);
                Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
                tvTime = (TextView)FindViewById(Resource.Id.tvTime);
                tvBattery = (TextView)FindViewById(Resource.Id.tvBattery);
                ivWifi = (ImageView)FindViewById(Resource.Id.ivWifi);
                ivBattery = (ImageView)FindViewById(Resource.Id.ivBattery);

                newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

                // Elapsed fires on a thread-pool thread, so the handler posts the view update with
                // RunOnUiThread. Touching the TextViews directly from that thread would throw.
                titleBarTimer = new System.Timers.Timer();
                titleBarTimer.Interval = 10000;
                titleBarTimer.Elapsed += ((Object sender, System.Timers.ElapsedEventArgs e) =>
                {
                    RunOnUiThread(() =>
                    {
                        newTitleBar.updateTimeandBattery();
                    });
                });

                // Starts the version check on a pool thread right away. It returns without any
                // work in the Play Store build.
                checkForUpdates();

                // Placeholder Device so that click handlers and OnResume have a non-null object
                // before any database row is loaded.
                device = new Device();
                // Scan Labels
                Button buttonScan = (Button)FindViewById(Resource.Id.buttonID);
                buttonScan.Click += (a, b) => {
                    // initiate scan

                    try
                    {
                        // Routes the scan button. The intro screen is shown only when both
                        // ShowIDSentryIntro and OnlineCheck are set on the device row; otherwise
                        // the contact details screen opens directly.
                        if (device.ShowIDSentryIntro && device.OnlineCheck)
                        {
                            Intent nextScreen = new Intent(this, typeof(IDSentryIntro));
                            this.StartActivity(nextScreen);

                        }
                        else
                        {
                            Intent nextScreen = new Intent(this, typeof(ContactDetailsActivity));
                            this.StartActivity(nextScreen);
                        }
                    }
                    catch (System.Exception exxx)
                    {


                        this.ShowMessage(exxx.Message);
                    }
                };

                Android.Util.DisplayMetrics dm = this.Resources.DisplayMetrics;

                // History
                Button buttonHistory = (Button)FindViewById(Resource.Id.buttonHistory);
                buttonHistory.Click += (a, b) =>
                {
                    try
                    {
                        // History is gated by the pin dialog only when the device row asks for
                        // pin-protected data and this is not the Play Store build.
                        if (device.PincodeProtectData && !isPlayStoreVersion)
                        {
                            // The fragment calls back with true for a correct pin. Only then is
                            // the activity started; a false result just shows a toast.
                            PincodeFragment onetimepin = new PincodeFragment((dialogResult) =>
                            {
                                if (dialogResult)
                                {
                                    Intent nextScreen = new Intent(this, typeof(HistoryActivity));
                                    this.StartActivity(nextScreen);
                                }
                                else
                                {
                                    Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                                }

                            });
                            onetimepin.Show(FragmentManager, "Stuff");
                        }
                        else
                        {
                            Intent nextScreen = new Intent(this, typeof(HistoryActivity));
                            this.StartActivity(nextScreen);
                        }
                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }
                };

                // Search
                Button buttonSearch = (Button)FindViewById(Resource.Id.buttonSearch);
                buttonSearch.Click += (a, b) =>
                {
                    try
                    {
                        if (device.PincodeProtectData && !isPlayStoreVersion)
                        {
                            PincodeFragment onetimepin = new PincodeFragment((dialogResult) =>
                            {
                                if (dialogResult)
                                {
                                    Intent nextScreen = new Intent(this, typeof(SearchActivity));
                                    this.StartActivity(nextScreen);
                                }
                                else
                                {
                                    Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                                }
                            });
                            onetimepin.Show(FragmentManager, "Stuff");
                        }
                        else
                        {
                            Intent nextScreen = new Intent(this, typeof(SearchActivity));
                            this.StartActivity(nextScreen);
                        }
                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }
                };

                // Setup
                Button buttonSetup = (Button)FindViewById(Resource.Id.buttonSetup);
                buttonSetup.Click += (a, b) =>
                {
                    try
                    {

                        Intent nextScreen = new Intent(this, typeof(SetupActivity));
                        this.StartActivity(nextScreen);

                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }
                };

                ivFlip = (ImageView)FindViewById(Resource.Id.ivFlip);
                ivFlip.Click += (a, b) =>
                {
                    try
                    {
                        // Orientation mapping: a ScreenOrientation value of false means normal
                        // portrait and true means reverse portrait, which matches OnResume. The
                        // tap applies the opposite of the current value.
                        if (!device.ScreenOrientation)
                        {
                            this.RequestedOrientation = ScreenOrientation.ReversePortrait;
                        }
                        else
                        {
                            this.RequestedOrientation = ScreenOrientation.Portrait;
                        }

                        // The inverted value is written to every Device row and mirrored in the
                        // static device, so OnResume restores the flipped orientation after the
                        // activity is recreated.
                        updateScreenOrientation(!device.ScreenOrientation); //Flip the state for database
                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }
                };


                Button buttonAbout = (Button)FindViewById(Resource.Id.buttonAbout);
                buttonAbout.Click += (a, b) =>
                {
                    try
                    {
                        Intent nextScreen = new Intent(this, typeof(HelpActivity));
                        this.StartActivity(nextScreen);
                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }
                };

                Button decode = (Button)FindViewById(Resource.Id.buttonDecode);
                decode.Click += (a, b) =>
                {
                    try
                    {

                        if (device.PincodeProtectData && !isPlayStoreVersion)
                        {



                            PincodeFragment onetimepin = new PincodeFragment((dialogResult) =>
                            {
                                if (dialogResult)
                                {
                                    // Replaces the activity's own Intent property with a new
                                    // content request. Any extras the activity was started with,
                                    // such as LockAll, are no longer readable through Intent after
                                    // this.
                                    Intent = new Intent();
                                    Intent.SetAction(Intent.ActionGetContent);
                                    Android.Net.Uri uri = Android.Net.Uri.Parse(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
                                    Intent.SetDataAndType(uri, "image/*");
                                    // Opens the system chooser filtered to images. The picked URI
                                    // comes back in OnActivityResult under PickImageId.
                                    StartActivityForResult(Intent.CreateChooser(Intent, "Select Picture"), PickImageId);
                                }
                                else
                                {
                                    Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                                }

                            });
                            onetimepin.Show(FragmentManager, "Stuff");
                        }
                        else
                        {
                            Intent = new Intent();
                            Intent.SetAction(Intent.ActionGetContent);
                            Android.Net.Uri uri = Android.Net.Uri.Parse(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
                            Intent.SetDataAndType(uri, "image/*");
                            StartActivityForResult(Intent.CreateChooser(Intent, "Select Picture"), PickImageId);
                        }
                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }
                };

                //Take a Photo                
                freepic = (Button)FindViewById(Resource.Id.buttonFreeScan);

                // The photo button uses a named handler, which checks the Feature_Photos license
                // flag before starting the camera.
                freepic.Click += TakeAFreePicture;

                // Lead Capture
                leadCapture = (Button)FindViewById(Resource.Id.buttonLeadCapture);
                leadCapture.Click += (a, b) =>
                {
                    // Unlike history and search, lead capture always asks for the pin, whatever
                    // the build or device setting.
                    PincodeFragment onetimepin = new PincodeFragment((dialogResult) =>
                    {
                        if (dialogResult)
                        {
                            Intent nextScreen = new Intent(this, typeof(LeadCaptureActivity));
                            this.StartActivity(nextScreen);
                        }
                        else
                        {
                            Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                        }
                    });
                    onetimepin.Show(FragmentManager, "Stuff");
                };

                Button buttonQuit = (Button)FindViewById(Resource.Id.buttonQuit);
                buttonQuit.Click += (a, b) =>
                {
                    try
                    {
                        // Outside the Play Store build, leaving the app needs a correct pin; in
                        // the Play Store build Finish runs at once.
                        if (!isPlayStoreVersion)
                        {
                            PincodeFragment onetimepin = new PincodeFragment((dialogResult) =>
                            {
                                if (dialogResult)
                                {
                                    Finish();
                                }
                                else
                                {
                                    Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                                }
                            });
                            onetimepin.Show(FragmentManager, "Stuff");

                        }
                        else
                        {
                            Finish();
                        }


                    }
                    catch (System.Exception exxx)
                    {

                        this.ShowMessage(exxx.Message);
                    }

                };

            }
            catch (System.Exception exxx)
            {

                // Any wiring failure is reported in a dialog, but the database setup below still
                // runs.
                this.ShowMessage(exxx.Message);
            }
            try
            {
                // Feature flags are read from the license before the database is opened, so they
                // are already set when later steps check Feature_Passports and Feature_Photos.
                InitFeatureStatus();
                CreateDirectoryForFiles();
                CreateDirectoryForPictures();
                String strDBName = "IDScanner.sqlite";
                String path = getDirectoryPath();
                String tempFullPath = System.IO.Path.Combine(path, strDBName);
                // First run only: the plain database bundled as an asset is copied to the
                // documents folder. An existing copy is never overwritten.
                if (!(System.IO.File.Exists(tempFullPath)))
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(Assets.Open(strDBName)))
                    {
                        using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(new System.IO.FileStream(tempFullPath, FileMode.Create)))
                        {
                            // Copies in 2048-byte chunks until Read returns 0 at the end of the
                            // asset stream.
                            byte[] buffer = new byte[2048];
                            int length = 0;
                            while ((length = br.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                bw.Write(buffer, 0, length);
                            }
                        }
                    }
                }

                // The encrypted database lives next to the plain copy in the same folder.
                dbPath = System.IO.Path.Combine(path, "sqlcipher.db");

                // The encrypted file is created only when it is missing, from whatever plain copy
                // is present at that moment. Later schema changes go through DatabaseUpdater and
                // not through this export.
                if (!(System.IO.File.Exists(dbPath)))
                {
                    using (SQLite.Net.SQLiteConnection sqLiteUnencrypted = new SQLite.Net.SQLiteConnection(new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(""), tempFullPath, true, null, null, null, null))
                    {
                        // SQLCipher pattern: the plain database attaches a new encrypted file
                        // under the alias "encrypted", keyed with the value from PinHandler.
                        sqLiteUnencrypted.Execute(string.Format("ATTACH DATABASE '{0}' AS encrypted KEY '{1}'", dbPath, PinHandler.GetSVal()));
                        // sqlcipher_export copies every schema object and row from the main
                        // database into the attached encrypted one.
                        sqLiteUnencrypted.Query<Object>("SELECT sqlcipher_export('encrypted')");
                        // Detaching closes the encrypted file before the using block disposes the
                        // plain connection.
                        sqLiteUnencrypted.Execute("DETACH DATABASE encrypted;");
                    }
                }

                // Opens the long-lived connection with the same PinHandler key used for the
                // export. A different key would make the file unreadable.
                dbConnection = new SQLite.Net.SQLiteConnection(new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(PinHandler.GetSVal()), dbPath, true, null, null, null, null);

                DatabaseUpdater dataUp = new DatabaseUpdater();
                // Fire-and-forget async call. OnCreate returns before the updates finish, so
                // AfterDatabaseUpdaterCheck runs later on the UI thread.
                ApplyUpdatesTask(dataUp);
            }
            catch (System.Exception ex)
            {
                // Any failure in directory, copy, export or open shows the error and finishes the
                // activity.
                this.ShowMessage("Error checking database\n" + ex.Message + "\n" + ex.Message);
                Finish();
            }

            // Grab a reference to the alarm manager

            var alarmIntent = new Intent(this,
                                   typeof(DailyTaskReceiver));
            // Extras carried to DailyTaskReceiver when the alarm fires.
            alarmIntent.PutExtra("title", "ElleZa");
            alarmIntent.PutExtra("message", "Daily Backup Complete");
            var pendingIntent =
                PendingIntent.GetBroadcast(this, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);

            var alarmManager = this.GetSystemService(Context.AlarmService).JavaCast<AlarmManager>();

            // Wakes the device about one second from now and then repeats every 1000*60*60*24 =
            // 86,400,000 ms, which is one day.
            alarmManager.SetRepeating(
                AlarmType.RtcWakeup,
                Java.Lang.JavaSystem.CurrentTimeMillis() +
                1015,
                1000 * 60 * 60 * 24 * 1, // 24 hour
                pendingIntent);

            StatFs stat = new StatFs(Android.OS.Environment.ExternalStorageDirectory.Path);
            // Sizes are cast to long before multiplying, so large volumes do not overflow int.
            long bytesAvailable = (long)stat.BlockSize * (long)stat.AvailableBlocks;
            // Dividing by 1073741824 (2^30) gives gibibytes. For example, 8,589,934,592 available
            // bytes gives 8.0.
            float megAvailable = bytesAvailable / 1073741824f;

            long bytestotal = (long)stat.BlockSize * (long)stat.BlockCount;
            float total = bytestotal / 1073741824f;

            // Formats with at most two decimals and no trailing zeros, so 7.5 becomes "7.5" and
            // 12.3456 becomes "12.35".
            string Decimal1 = string.Format("{0:0.##}", total);
            string Decimal2 = string.Format("{0:0.##}", megAvailable);

            // Two free-space thresholds. Below a third free, old backups are pruned; below a
            // quarter, the low-storage dialog is shown as well. For example, 7 free of 32 gives
            // 0.219, so both run.
            if ((megAvailable / total) < .33f)
            {
                DeleteOlderBackups();
            }

            if ((megAvailable / total) < .25f)
            {
                ShowFullStorageDialog(Decimal2);
            }

            // The license refresh runs only when the internet check passes and the app is not in
            // the grace period.
            if (QlmUpgradeActivity.InternetCheck() && !LoginActivity.GracePeriod) RefreshLicenseFile();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Reloads the device row each time the screen comes forward, so settings changed in
            // other activities apply. An empty table keeps the previous object.
            var devices = dbConnection.Table<Device>();
            if ((devices.Count() > 0))
            {
                device = devices.First();
            }

            bool.TryParse(device.NetConnect, out ConnectToNetwork);

            // The same false-to-portrait, true-to-reverse mapping that the flip button uses.
            if (!device.ScreenOrientation)
            {
                this.RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                this.RequestedOrientation = ScreenOrientation.ReversePortrait;
            }

            // The flip icon is removed from the layout entirely when orientation switching is
            // disabled.
            if (!device.EnableScreenOrientation)
            {
                ivFlip.Visibility = ViewStates.Gone;
            }
            else
            {
                ivFlip.Visibility = ViewStates.Visible;
            }

            // The Play Store build hides two button rows and shows two others. The other build
            // does the reverse and also decides whether lead capture is visible.
            if (HomeActivity.isPlayStoreVersion)
            {
                LinearLayout linearLayout1 = (LinearLayout)FindViewById(Resource.Id.linearLayout4);
                linearLayout1.Visibility = ViewStates.Gone;
                LinearLayout linearLayout2 = (LinearLayout)FindViewById(Resource.Id.linearLayout5);
                linearLayout2.Visibility = ViewStates.Gone;
                LinearLayout linearlayout3 = (LinearLayout)FindViewById(Resource.Id.pimpk);
                linearlayout3.Visibility = ViewStates.Visible;
                LinearLayout linearlayout4 = (LinearLayout)FindViewById(Resource.Id.pimp2);
                linearlayout4.Visibility = ViewStates.Visible;
            }
            else
            {
                LinearLayout linearLayout1 = (LinearLayout)FindViewById(Resource.Id.linearLayout4);
                linearLayout1.Visibility = ViewStates.Visible;
                LinearLayout linearLayout2 = (LinearLayout)FindViewById(Resource.Id.linearLayout5);
                linearLayout2.Visibility = ViewStates.Visible;
                // Lead capture is made invisible rather than gone, so the button keeps its slot in
                // the row.
                if (device.LeadCapture)
                {
                    leadCapture.Visibility = ViewStates.Visible;
                }
                else
                {
                    leadCapture.Visibility = ViewStates.Invisible;
                }
            }

            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            var dialog = alert.Create();
            dialog.Show();
            dialog.Cancel();

            // Refreshes the title bar at once, so the display is current before the first
            // ten-second tick.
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

        // THREAD
        private async void ApplyUpdatesTask(DatabaseUpdater dataUp)
        {
            // The body runs on a pool thread. UI work inside it is posted back with RunOnUiThread,
            // and database access uses the shared connection.
            await Task.Run(async () =>
            {
                // A non-cancelable spinner stays up for the whole update and is removed in the
                // final RunOnUiThread block.
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Applying updates. DO NOT restart the application. This may take a few minutes depending on the size of your database.");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });


                // Database schema and content updates must finish before the zip-code import and
                // before AfterDatabaseUpdaterCheck reads any tables.
                await dataUp.CheckDatabaseUpdater();

                #region ParseZipCodeDatabase
                if (PopulateZipcodes)
                {
                    // All zip-code inserts share one transaction, which is much faster than
                    // committing each row.
                    dbConnection.BeginTransaction();

                    string inrec = "";

                    string Zipcode = "00000";
                    string ZipcodeType = "";
                    string Cities = "";
                    string County = "";
                    string State = "";
                    string Areacodes = "";
                    string Population = "";
                    int PopulationInt = 0;

                    int linenumber = 0;
                    int numParsed = 0;
                    int reccount = 0;
                    int rejectcount = 0;
                    bool bParseOK = true;

                    string zipCode = "zipcodedatabase.csv";

                    var assets = this.Assets;

                    using (var reader = new StreamReader(assets.Open(zipCode)))
                    {
                        try
                        {
                            // Skips the CSV header line.
                            reader.ReadLine();


                            // Each pass resets the fields and reads one line. The loop ends after
                            // ReadLine returns null at end of file.
                            do
                            {
                                Zipcode = "00000";
                                ZipcodeType = "";
                                Cities = "";
                                County = "";
                                State = "";
                                Areacodes = "";
                                Population = "";
                                bParseOK = true;

                                inrec = reader.ReadLine();
                                linenumber++;

                                int i = 0;

                                // Blank lines and the final null read insert nothing.
                                if ((inrec != null) && (inrec != ""))
                                {
                                    // Fields are taken purely by position after splitting on
                                    // commas, using the indices in ZipcodeFields.
                                    string[] strParsed = inrec.Split(',');
                                    numParsed = strParsed.Length;
                                    //zipcode,ziptype,primary_city,acceptable_cities,unacceptable_cities,state,county,timezone,area_codes,latitude,longitude,world_region,country,decommissioned,estimated_population,notes

                                    for (i = 0; i < strParsed.Length; i++)
                                    {
                                        // The switch runs once per field present. A short line
                                        // leaves the later fields at their reset defaults.
                                        switch (i)
                                        {
                                            case ((int)ZipcodeFields.Zipcode):
                                                Zipcode = strParsed[(int)ZipcodeFields.Zipcode];
                                                break;
                                            case ((int)ZipcodeFields.ZipcodeType):
                                                ZipcodeType = strParsed[(int)ZipcodeFields.ZipcodeType];
                                                break;
                                            case ((int)ZipcodeFields.PrimaryCity):
                                                Cities = strParsed[(int)ZipcodeFields.PrimaryCity];
                                                break;
                                            // Acceptable cities are appended to the primary city
                                            // with ";" between them. For example, "Springfield"
                                            // and "Riverton" give "Springfield;Riverton".
                                            case ((int)ZipcodeFields.AcceptableCities):
                                                if (String.IsNullOrEmpty(Cities))
                                                    Cities = strParsed[(int)ZipcodeFields.AcceptableCities];
                                                else
                                                    Cities += ";" + strParsed[(int)ZipcodeFields.AcceptableCities];
                                                break;
                                            case ((int)ZipcodeFields.State):
                                                State = strParsed[(int)ZipcodeFields.State];
                                                break;
                                            case ((int)ZipcodeFields.County):
                                                County = strParsed[(int)ZipcodeFields.County];
                                                break;
                                            // Area codes are cut into three-character pieces, each
                                            // followed by ";". For example, "201973" becomes
                                            // "201;973;".
                                            case ((int)ZipcodeFields.AreaCode):
                                                Areacodes = strParsed[(int)ZipcodeFields.AreaCode];
                                                IEnumerable<string> codes = SplitByLength(Areacodes, 3);
                                                Areacodes = "";
                                                for (int j = 0; j < codes.Count(); j++)
                                                    Areacodes += codes.ElementAt(j) + ";";
                                                break;
                                            // A population that does not parse as an integer is
                                            // stored as 0.
                                            case ((int)ZipcodeFields.EstimatedPopulation):
                                                Population = strParsed[(int)ZipcodeFields.EstimatedPopulation];
                                                PopulationInt = 0;
                                                int.TryParse(Population, out PopulationInt);
                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                    // bParseOK is set to true on every pass and nothing in the
                                    // loop sets it to false, so each non-blank line is inserted.
                                    if (bParseOK)
                                    {
                                        ZipcodeLookup zip = new ZipcodeLookup(Zipcode, ZipcodeType, Cities, County, State, Areacodes, PopulationInt);
                                        dbConnection.Insert(zip);
                                        reccount++;
                                    }
                                    else
                                    {
                                        rejectcount++;
                                    }


                                }
                            } while (inrec != null);

                        }
                        catch (Exception exx)
                        {

                        }

                    }

                    // Rows read before any exception are still committed, because the catch above
                    // swallows the error and control reaches this Commit.
                    dbConnection.Commit();
                }
                #endregion

                // Back on the UI thread, the spinner is closed and the post-update checks run.
                RunOnUiThread(() =>
                {
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    AfterDatabaseUpdaterCheck();
                });
            });            
        }

        /// <summary>
        /// Runs once the database updates are done. It collects hardware identifiers, starts the
        /// banned-device check, seeds default rows, shows the user agreement, reacts to the kiosk
        /// and passport settings, and ends the app when there is no license, or opens the user-info
        /// screen when the license has no usable email.
        /// </summary>
        public void AfterDatabaseUpdaterCheck()
        {
            Device pd0 = new Device();

            String android_id = Android.Provider.Settings.Secure.GetString(ContentResolver,
                               Android.Provider.Settings.Secure.AndroidId);
            TelephonyManager t;
            t = (TelephonyManager)GetSystemService(Context.TelephonyService);
            // Reads the device id through TelephonyManager; it is stored as the serial number when
            // the first Device row is created.
            String IMEI = t.DeviceId;

            WifiManager wifiManager = (WifiManager)GetSystemService(Context.WifiService);

            // Fills the static MacAddress, which the first-run branch below stores in the Device
            // row's IPAddress field.
            MacAddress = GetMacAdress(this);
            BluetoothAdapter mBluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            // When the device has no Bluetooth adapter, the literal "BLUETOOTHADAPTER" is stored
            // in place of an address.
            String BTMacAddress = "BLUETOOTHADAPTER";
            if (mBluetoothAdapter != null)
                BTMacAddress = mBluetoothAdapter.Address;

            unlockIDSentryCode = "UNLOCK_CODE_PLACEHOLDER";
            lockIDSentryCode = "-UNLOCK_CODE_PLACEHOLDER";
            featuresSettingsCode = "FEATURES_CODE_PLACEHOLDER";

            // Returns at once; the download and comparison happen on a pool thread, and any ban
            // dialog appears later.
            checkForBannedDevices();


            checkToSeeIfAlertsAreSetup();

            // An existing row means this is not the first run, so the agreement is shown only when
            // the row's AgreementEnabled string parses as true.
            var query = dbConnection.Table<Device>();
            if (query.Count() > 0)
            {
                device = query.First();
                bool.TryParse(query.ElementAt(0).AgreementEnabled, out bool agreementEnabled);
                if (agreementEnabled)
                {
                    UserAgreementFragment userAgreement = new UserAgreementFragment(this, (dialogResult) =>
                    {
                        // Declining the agreement finishes the activity. The fragment cannot be
                        // dismissed any other way because Cancelable is false.
                        if (dialogResult == false)
                        {
                            Finish();
                        }
                    });
                    userAgreement.Cancelable = false;
                    userAgreement.Show(FragmentManager, "Stuff");
                }
            }
            else
            {
                // First run: a Device row is built from the collected identifiers and inserted,
                // and the agreement is always shown.
                pd0.SerialNo = IMEI;
                pd0.Model = Android.OS.Build.Manufacturer + " " + Android.OS.Build.Model;
                pd0.BtAddress = BTMacAddress;
                pd0.IPAddress = MacAddress;
                pd0.ScannerNo = android_id;
                int retVal = dbConnection.Insert(pd0);

                UserAgreementFragment userAgreement = new UserAgreementFragment(this, (dialogResult) =>
                {
                    if (dialogResult == false)
                    {
                        Finish();
                    }
                });
                userAgreement.Cancelable = false;
                userAgreement.Show(FragmentManager, "Stuff");
            }

            // Seeds one Admin row when the table is empty.
            var query2 = dbConnection.Table<Admin>();
            if (query2.Count() == 0)
            {
                Admin admn = new Admin("5678");
                dbConnection.Insert(admn);
            }

            // The table query is evaluated again here, so in the first-run branch it sees the row
            // just inserted. It would throw only if the table were still empty.
            bool.TryParse(query.ElementAt(0).AutoCheckBannedVIP, out bool doubleCheck);
            if (doubleCheck)
            {
                Toast.MakeText(this, "Checking for updates to Banned_VIP.csv...", ToastLength.Short).Show();
                // When the AutoCheckBannedVIP setting parses as true, the ban list import runs on
                // each start.
                AdvancedOptionsActivity.ImportBanList(this);
            }
            CheckForMRZVersion();
            // When a second process with this package name is running, this activity finishes.
            bool alreadyRunning = isAppRunning(this);
            if (alreadyRunning) Finish();

            // In kiosk mode the app wants to be the default home screen. API 21 and above opens
            // the system home settings; older versions open LorvazoActivity instead.
            if (device.KioskMode)
            {
                if (!isMyLauncherDefault())
                {
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionHomeSettings);
                        this.StartActivity(intent);
                    }
                    else
                    {
                        Intent nextScreen = new Intent(this, typeof(LorvazoActivity));
                        this.StartActivity(nextScreen);
                    }
                }
            }
            else
            {
                if (isMyLauncherDefault())
                {
                    // Outside kiosk mode, if the app is still the default home, its
                    // preferred-activity entries are cleared so the system stops launching it as
                    // home.
                    PackageManager.ClearPackagePreferredActivities(PackageName);
                }
            }
            string seral = Android.OS.Build.Serial;
            if (String.IsNullOrEmpty(seral) || seral.Length < 10)
            {
                seral = ContactDetailsActivity.RandomString(10);
            }
            // With no license or no customer in it, and outside the grace period, a toast explains
            // the need for internet and FinishAffinity closes every activity in the task.
            if ((QlmUpgradeActivity.qlmLicense == null || QlmUpgradeActivity.qlmLicense.Customer == null) && !LoginActivity.GracePeriod)
            {
                // If no license contact licence serever via internet
                Toast.MakeText(this, "The license cannot be found. You need to connect to the Interent for a license to be created. This only needs to occur one time. If you are behind a Firewall, please allow access to the web address: licenseserver.example", ToastLength.Long).Show();
                FinishAffinity();

            }
            else if (!LoginActivity.GracePeriod && (string.IsNullOrEmpty(QlmUpgradeActivity.qlmLicense.Customer.UserEmail) || QlmUpgradeActivity.qlmLicense.Customer.UserEmail == "None"))
            {
                // A license whose user email is empty or the string "None" sends the user to
                // UserInfoDialog to fill it in.
                StartActivity(typeof(UserInfoDialog));
            }
        }


        /// <summary>
        /// Resolves the default handler for MAIN/HOME with MatchDefaultOnly and compares its
        /// package name with this app's.
        /// </summary>
        private bool isMyLauncherDefault()
        {
            PackageManager localPackageManager = PackageManager;
            Intent intent = new Intent("android.intent.action.MAIN");
            intent.AddCategory("android.intent.category.HOME");
            String strPackageName = localPackageManager.ResolveActivity(intent, PackageInfoFlags.MatchDefaultOnly).ActivityInfo.PackageName;
            return strPackageName.Equals(PackageName);
        }

        /// <summary>
        /// Offers the passport-reader update only when the stored MRZVersion is 3 or lower,
        /// passport scanning replaces free pictures, the passport feature is licensed, and some
        /// installed activity handles the passport scanner action.
        /// </summary>
        public void CheckForMRZVersion()
        {
            if (device.MRZVersion <= 3 && device.PassportOverFreePic && Feature_Passports)
            {
                string launchPassportScanner = "com.idscanner.almelinmrz.LaunchPassportScanner";
                Intent launchPassport = new Intent();
                launchPassport.SetAction(launchPassportScanner);
                var packageManager = PackageManager;
                var resolveIntent = packageManager.QueryIntentActivities(launchPassport, 0);

                // An empty result means no passport scanner is installed, so no prompt is shown.
                if (resolveIntent.Count() != 0)
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetMessage("The passport reader needs to update. Please press the Update button to start the update. The MRZ will stop working soon if you do not update.\n\nIf you already updated the passport feature after 2/8/2022 then you do not need to update again.");
                    builder.SetPositiveButton("Update", (s, e) =>
                    {
                        Intent downloadMRZActivity = new Intent(this, typeof(DownloadMRZActivity));
                        StartActivity(downloadMRZActivity);
                    });
                    builder.SetNeutralButton("Already Done", (s, e) =>
                    {
                        // "Already Done" writes MRZVersion 3 to the database; "Later" leaves it
                        // unchanged.
                        updatePassportVersion();
                    });
                    builder.SetNegativeButton("Later", (s, e) =>
                    {

                    });
                    builder.Show();
                }

            }
        }

        /// <summary>
        /// The UPDATE has no WHERE clause, so every Device row gets MRZVersion 3. The static device
        /// object is not changed.
        /// </summary>
        public void updatePassportVersion()
        {
            var getDevice = dbConnection.Table<Device>();
            dbConnection.Execute("UPDATE Device SET MRZVersion = ?", 3);
        }

        /// <summary>
        /// Yields consecutive pieces of at most maxLength characters, the last one shorter when
        /// needed. For example, "12345" with 3 gives "123" and "45", and an empty string yields
        /// nothing. As an iterator, a null str throws only when the result is enumerated.
        /// </summary>
        public IEnumerable<string> SplitByLength(string str, int maxLength)
        {
            for (int index = 0; index < str.Length; index += maxLength)
            {
                yield return str.Substring(index, Math.Min(maxLength, str.Length - index));
            }
        }

        /// <summary>
        /// Handles the results of the pin check, the camera, the image picker and the passport
        /// scanner, each keyed by the request code its launcher used.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                // A correct pin from the pin activity finishes this activity.
                case PINCODE_REQUEST_Code:
                    if (resultCode == Result.Ok)
                    {
                        Finish();
                    }
                    else
                    {
                        Toast.MakeText(this, "Incorrect Pincode", ToastLength.Short).Show();
                    }
                    break;

                // The camera returns Ok only after the user accepts the shot. The photo is then
                // written to App._file by the camera app.
                case FREEPIC_REQUEST_CODE:
                    if (resultCode == Result.Ok)
                    {
                        // Broadcasts a media scan for the new file so that MediaStore indexes it.
                        Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                        Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE", contentUri);
                        SendBroadcast(mediaScanIntent);
                        // Deletes each MediaStore image whose display name was not in the snapshot
                        // FillPhotoList took before the camera opened.
                        FillNewPhotoList();
                        string imageFileName = String.Format("{0}.jpg", "most_recent_pic");
                        String updatedPath = App._freepicdir + Java.IO.File.Separator + imageFileName;
                        // Writes an 800 by 1200 resized copy named most_recent_pic.jpg into the
                        // free-picture folder, replacing the previous one.
                        ContactDetailsActivity.ResizeImage(App._file.Path, updatedPath, 800, 1200);
                        // Removes the newest file in DCIM/Camera, which is where some camera apps
                        // save an extra copy.
                        deleteLastFromDCIM();
                        GC.Collect();
                    }
                    else
                        Toast.MakeText(this, "Photo not saved. After taking picture, press checkmark to save photo.", ToastLength.Short).Show();
                    break;

                case PickImageId:
                {
                    // A cancelled picker or a missing Data URI is ignored silently.
                    if ((resultCode == Result.Ok) && (data != null))
                    {
                        Android.Net.Uri uri = data.Data;                        
                        var filename = getFileName(uri);
                        string picturePath = GetPathToImage(uri);

                        // The match is a substring test, so a picked "pic.jpg" also matches a
                        // stored "oldpic.jpg".
                        List<Photo> Photo = dbConnection.Table<Photo>().Where(v => v.PhotoFilename.Contains(filename)).ToList();
                        if (Photo.Count == 0)
                        {
                            try
                            {
                                // No stored photo matched: the picked file becomes App._file and
                                // the picture dialog opens, without its replace button.
                                App._file = new Java.IO.File(picturePath);
                                if (App._file != null)
                                {
                                    Toast.MakeText(this, $"Directory: {picturePath}", ToastLength.Long).Show();
                                    Toast.MakeText(this, $"Filename: {filename}", ToastLength.Long).Show();
                                    var dialog = UserPictureFragment.NewInstance();
                                    dialog.showReplaceButton = false;
                                    dialog.Show(FragmentManager, "dialog");
                                }
                            }
                            catch (Exception exc)
                            {
                                Toast.MakeText(this, "101 + " + exc.Message, ToastLength.Short).Show();
                            }
                        }
                        else
                        {
                            // A matching photo opens the customer page for the first match's
                            // CustomerID.
                            var intent = new Intent(this, typeof(CustomerPageActivity));
                            intent.PutExtra("CustomerID", Photo[0].CustomerID);
                            StartActivity(intent);
                        }
                    }
                    break;
                }

                // The passport scanner's "Data" extra is shown as a toast whatever the result
                // code.
                case PASSPORT_RETURN:
                    if (data != null)
                        Toast.MakeText(this, data.GetStringExtra("Data"), ToastLength.Short).Show();
                    break;
            }
        }
        /// <summary>
        /// Resolves a document URI to a file path in two steps. It reads the first column of the
        /// document row, keeps the part after its last colon as an id (for example "image:42" gives
        /// "42"), and then looks up that _id in external MediaStore images to read the Data path.
        /// </summary>
        private string GetPathToImage(Android.Net.Uri uri)
        {
            var cursor = ContentResolver.Query(uri, null, null, null, null);
            cursor.MoveToFirst();
            var document_id = cursor.GetString(0);
            var document_parts = document_id.Split(':');
            document_id = document_parts[document_parts.Length - 1];
            cursor.Close();

            cursor = ContentResolver.Query(
            MediaStore.Images.Media.ExternalContentUri, null, "_id = ? ", new[] { document_id }, null);
            cursor.MoveToFirst();
            var path = cursor.GetString(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Data));
            cursor.Close();

            return path;
        }

        /// <summary>
        /// Prefers the DisplayName column for content URIs; otherwise falls back to the last path
        /// segment, so "/storage/x/photo.jpg" gives "photo.jpg".
        /// </summary>
        public string getFileName(Android.Net.Uri uri)
        {
            String result = null;
            if (uri.Scheme.Equals("content"))
            {
                var cursor = ContentResolver.Query(uri, null, null, null, null);
                try
                {
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        result = cursor.GetString(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.DisplayName));
                    }
                }
                finally
                {
                    cursor.Close();
                }
            }
            // Also reached when a content query returns no row. A path with no '/' is returned
            // unchanged.
            if (result == null)
            {
                result = uri.Path;
                int cut = result.LastIndexOf('/');
                if (cut != -1)
                {
                    result = result.Substring(cut + 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the first line of a remote text file on a pool thread and shows the update dialog
        /// on the UI thread when it holds a larger version number. It does nothing in the Play
        /// Store build.
        /// </summary>
        private void checkForUpdates()
        {
            if (HomeActivity.isPlayStoreVersion)
            {
                return;
            }

            ThreadPool.QueueUserWorkItem(state =>
            {
                int versionNumberInstalled = VersionCode;
                try
                {
                    using (var client = new System.Net.WebClient())
                    {
                        using (Stream stream = client.OpenRead("http://updates.example/ElleZa/elleza_update_version.txt"))
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                String content;

                                if ((content = reader.ReadLine()) != null)
                                {
                                    // int.Parse throws on non-numeric text, and that case lands in
                                    // the catch with the same "Unable to check" toast as a network
                                    // failure.
                                    int versionNumberOnline = int.Parse(content);

                                    RunOnUiThread(() =>
                                    {
                                        // For example, "83" online against the installed 82
                                        // triggers the toast and dialog, while "82" does nothing.
                                        if (versionNumberOnline > versionNumberInstalled)
                                        {
                                            //Compare version number. If downloaded one is newer
                                            //then download
                                            Toast.MakeText(this, "Newer version online", ToastLength.Short).Show();
                                            ShowUpdateDialog();
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        Log.Error(ex.Message, ex.Message.ToString());
                        Toast.MakeText(this, "Unable to check for updates. Please connect to a WiFi network.", ToastLength.Short).Show();
                    });
                }
            });
        }
        /// <summary>
        /// On a pool thread, compares internet time with the device clock. A gap of more than two
        /// days blocks with the date dialog; otherwise it reactivates the license.
        /// </summary>
        private void RefreshLicenseFile()
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    DateTime internetTime = QlmUpgradeActivity.CheckInternetTime();
                    // The absolute difference is used, so the device clock being 3 days ahead or 3
                    // days behind both show the dialog, while 1.5 days goes on to activation.
                    if (Math.Abs((DateTime.UtcNow - internetTime).TotalDays) > 2)
                    {
                        RunOnUiThread(() =>
                        {
                            ShowTimeDifferenceMessage();
                        });
                    }
                    else
                    {
                        ActivateLicense();
                    }
                    
                }
                catch (System.Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        Log.Error(ex.Message, ex.Message.ToString());
                        Toast.MakeText(this, "Unable to refresh license file.", ToastLength.Short).Show();
                    });
                }
            });
        }

        /// <summary>
        /// Activates the license against the license server using the server auth code stored in
        /// preferences. On success it saves the license file and reloads the feature flags; on
        /// failure, including an exception, FinishAffinity closes the app.
        /// </summary>
        private bool ActivateLicense()
        {
            bool RV = false;
            // The auth code is read from the "Key" preferences under "AVKey", with an empty string
            // when it was never stored.
            ISharedPreferences pref = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);
            string ServerAuthCode = pref.GetString("AVKey", "");
            try
            {
                RV = QlmUpgradeActivity.qlmLicense.ActivateLicense(QlmUpgradeActivity.licenseServerUrl, ServerAuthCode, QlmUpgradeActivity.qlmLicense.ComputerKey, QlmUpgradeActivity.androidID, QlmUpgradeActivity.productID, QlmUpgradeActivity.majorVersion, QlmUpgradeActivity.minorVersion);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
            }

            if (RV)
            {
                // The new license file must be stored before InitFeatureStatus runs, because the
                // flags are read from the license object.
                QlmUpgradeActivity.settingsManager.SetLicenseFile(QlmUpgradeActivity.qlmLicense.LicenseFile);

                //Check features
                InitFeatureStatus();
            }
            else
            {
                FinishAffinity();
            }

            return RV;
        }

        /// <summary>
        /// Non-cancelable dialog whose only button opens the system date settings and closes every
        /// activity in the task, so the app must be started again after the clock is corrected.
        /// </summary>
        public void ShowTimeDifferenceMessage()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this, 5);
            builder.SetMessage("The date on the device is very wrong. Please correct the date and re-launch ElleZa");
            builder.SetTitle("Incorrect Date and Time!");
            builder.SetCancelable(false);
            builder.SetPositiveButton("Change Date", (s, e) =>
            {
                StartActivity(new Intent(Android.Provider.Settings.ActionDateSettings));
                FinishAffinity();
            });
            builder.Show();
        }

        /// <summary>
        /// Syncs a local BannedDevice table with a remote list of serial numbers, then blocks this
        /// device with a dialog when its serial is on the list. Without network, the stored table
        /// is still checked. It does nothing in the Play Store build.
        /// </summary>
        private void checkForBannedDevices()
        {
            if (HomeActivity.isPlayStoreVersion)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(state =>
            {
                List<string> bannedFromFile = new List<string>();
                int versionNumberInstalled = VersionCode;
                try
                {
                    using (var client = new System.Net.WebClient())
                    {
                        using (Stream stream = client.OpenRead("http://updates.example/ElleZa/problemserialnumbers.txt"))
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                String content;

                                // Each line of the remote file is taken as one serial number.
                                while ((content = reader.ReadLine()) != null)
                                {
                                    bannedFromFile.Add(content);
                                }
                            }
                        }
                    }

                    // Snapshot taken before any inserts, so serials inserted below are not seen as
                    // stale by the delete loop.
                    var getBannedIds = dbConnection.Table<BannedDevice>().ToList();
                    for (int a = 0; a < bannedFromFile.Count; a++)
                    {
                        bool idAlreadyLoggedIn = false;
                        for (int b = 0; b < getBannedIds.Count; b++)
                        {
                            if (getBannedIds[b].SerialNumber == bannedFromFile[a])
                            {
                                idAlreadyLoggedIn = true;
                            }
                        }
                        if (idAlreadyLoggedIn == false)
                        {
                            BannedDevice bannedDevice = new BannedDevice();
                            bannedDevice.SerialNumber = bannedFromFile[a];
                            dbConnection.Insert(bannedDevice);
                        }
                    }

                    // Stored serials no longer in the remote list are deleted. For example, file
                    // [A, B] against table [B, C] inserts A and deletes C.
                    for (int x = 0; x < getBannedIds.Count; x++)
                    {
                        if (!bannedFromFile.Contains(getBannedIds[x].SerialNumber))
                        {
                            dbConnection.Delete(getBannedIds[x]);
                        }
                    }

                    // Reloads the table after the sync so that the comparison uses the merged
                    // list.
                    getBannedIds = dbConnection.Table<BannedDevice>().ToList();
                    bool isBanned = false;
                    string serialNumber = "";
                    BuildVersionCodes sdkVersion = Android.OS.Build.VERSION.SdkInt;
                    // Build.Serial is read up to Android O, and Build.GetSerial on later versions.
                    if (sdkVersion <= BuildVersionCodes.O)
                    {
                        serialNumber = Android.OS.Build.Serial;
                    }
                    else
                    {
                        serialNumber = Android.OS.Build.GetSerial();
                    }
                    for (int y = 0; y < getBannedIds.Count; y++)
                    {
                        if (serialNumber == getBannedIds[y].SerialNumber)
                        {
                            isBanned = true;
                        }
                    }
                    // The ban dialog cannot be cancelled; its only button finishes the activity.
                    if (isBanned)
                    {
                        RunOnUiThread(() =>
                        {
                            AlertDialog.Builder builder = new AlertDialog.Builder(this);
                            builder.SetMessage("Error Code: 68 \n\nSerial Number: " + Android.OS.Build.Serial + "\n\nThere is a problem with this device. Please contact Velrator at:\n\n800-555-0100\n\nMonday-Friday 9AM-5PM.");
                            builder.SetPositiveButton("OK", (s, e) =>
                            {
                                Finish();
                            });
                            builder.SetCancelable(false);
                            builder.Show();
                        });
                    }

                }
                catch (System.Exception ex)
                {
                    // On any failure, such as no network, the last stored list is checked against
                    // Build.Serial on the UI thread.
                    RunOnUiThread(() =>
                    {

                        var getBannedIds = dbConnection.Table<BannedDevice>().ToList();
                        bool isBanned = false;
                        for (int y = 0; y < getBannedIds.Count; y++)
                        {
                            if (Android.OS.Build.Serial == getBannedIds[y].SerialNumber)
                            {
                                isBanned = true;
                            }
                        }
                        if (isBanned)
                        {
                            AlertDialog.Builder builder = new AlertDialog.Builder(this);
                            builder.SetMessage("Error Code: 68 \n\nSerial Number: " + Android.OS.Build.Serial + "\n\nThere is a problem with this device. Please contact Velrator at:\n\n800-555-0100\n\nMonday-Friday 9AM-5PM.");
                            builder.SetPositiveButton("OK", (s, e) =>
                            {
                                Finish();
                            });
                            builder.SetCancelable(false);
                            builder.Show();
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Counts running processes whose name equals the package name exactly, so processes with a
        /// suffix such as ":remote" are not counted.
        /// </summary>
        public static bool isAppRunning(Android.Content.Context context)
        {
            ActivityManager am = (ActivityManager)context.GetSystemService(Context.ActivityService);
            List<ActivityManager.RunningAppProcessInfo> runningPackages = am.RunningAppProcesses.ToList();
            int runningCount = 0;
            for (int i = 0; i < runningPackages.Count; i++)
            {
                if (runningPackages.ElementAt(i).ProcessName.Equals(context.PackageName.ToString()))
                {
                    // True on the second match. For example, processes [pkg, other, pkg] return
                    // true at the third entry after a toast, while a single pkg entry returns
                    // false.
                    if (runningCount == 1)
                    {
                        Toast.MakeText(context, "App Already Running", ToastLength.Short).Show();

                        return true;
                    }
                    runningCount++;
                }
            }

            return false;
        }

        private void showHistory()
        {
            try
            {
                Intent nextScreen = new Intent(this, typeof(HistoryActivity));
                this.StartActivity(nextScreen);
            }
            catch (System.Exception exxx)
            {

                this.ShowMessage(exxx.Message);
            }
        }

        /// <summary>
        /// Simple dialog with an OK button that only closes it.
        /// </summary>
        private void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (s, e) =>
            {

            });
            builder.Show();
        }

        /// <summary>
        /// Low-storage dialog. "Manage Data" still needs a correct pin before the database
        /// management screen opens.
        /// </summary>
        private void ShowFullStorageDialog(string amountFree)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage("Storage is running low. Only " + amountFree + " gigabits remaining.\n\nManage data to free storage space.");
            builder.SetPositiveButton("Manage Data", (s, e) =>
            {
                PincodeFragment onetimepin = new PincodeFragment((dialogResult) =>
                {
                    if (dialogResult)
                    {
                        Intent nextScreen = new Intent(this, typeof(ManageDatabaseActivity));
                        this.StartActivity(nextScreen);
                    }
                    else
                    {
                        Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show();
                    }
                });
                onetimepin.Show(FragmentManager, "Stuff");

            });
            builder.SetNegativeButton("Not now", (s, e) =>
            {
            });
            builder.Show();
        }

        /// <summary>
        /// Deletes backup files in the documents ElleZa folder whose names contain "dbcopy" and
        /// whose last-modified time is more than 90 days ago. The folder is created when it is
        /// missing.
        /// </summary>
        public void DeleteOlderBackups()
        {
            var dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "ElleZa");
            if (!dir.Exists())
            {
                dir.Mkdirs();
            }

            Java.IO.File[] files = dir.ListFiles();
            List<Java.IO.File> dirFiles = new List<Java.IO.File>();
            for (int i = 0; i < files.Length; i++)
            {
                if (files[i].Name.Contains("dbcopy"))
                {
                    dirFiles.Add(files[i]);
                    string timsStamp = Convert.ToString(files[i].LastModified());
                }
            }

            // The 90-day cutoff is measured back from the current local time.
            DateTime ninetyDateBack = DateTime.Now - new TimeSpan(90, 0, 0, 0);

            foreach (Java.IO.File file in dirFiles)
            {
                // LastModified is in milliseconds since the Unix epoch and is converted to a
                // DateTime before the comparison.
                if (ninetyDateBack > ConvertUnixTimeStamp(file.LastModified().ToString()))
                {
                    bool deleteSuccessful = file.Delete();
                }

                string timeStampTest = Convert.ToString(file.LastModified());
            }
        }
        public static DateTime? ConvertUnixTimeStamp(string unixTimeStamp)
        {
            return new DateTime(1970, 1, 01, 0, 0, 0, 0).AddMilliseconds(Convert.ToDouble(unixTimeStamp));
        }

        /// <summary>
        /// Deletes the most recently modified file in DCIM/Camera and returns whether the delete
        /// succeeded. A missing or empty folder causes an exception and returns false.
        /// </summary>
        private bool deleteLastFromDCIM()
        {
            bool toReturn = false;
            try
            {
                Java.IO.File dir = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + Java.IO.File.Separator + "DCIM/Camera");
                Java.IO.File[] files = dir.ListFiles();
                Java.IO.File newestFile = files[0];
                for (int i = 1; i < files.Length; i++)
                {
                    if (files[i].LastModified() > newestFile.LastModified())
                    {
                        newestFile = files[i];
                    }


                }

                toReturn = newestFile.AbsoluteFile.Delete();
                return toReturn;
            }
            catch (Exception exc)
            {
                return toReturn;
            }
        }
        /// <summary>
        /// Offers the update; "Update" opens DownloadUpdateActivity and "Not now" just closes the
        /// dialog.
        /// </summary>
        private void ShowUpdateDialog()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage("There is a newer version of ElleZa available for download. \n\nWould you like to download and install now?");
            builder.SetPositiveButton("Update", (s, e) =>
            {
                Intent downloadUpdateActivity = new Intent(this, typeof(DownloadUpdateActivity));
                this.StartActivity(downloadUpdateActivity);
            });
            builder.SetNegativeButton("Not now", (s, e) =>
            {
            });
            builder.Show();

        }

        private void DownloadNewerAPK()
        {
            try
            {
                string downloadPath = getDirectoryPath() + "/IDVL_Upgrade.apk";
            }
            catch (Exception exc)
            {

                Log.Error(exc.Message, exc.Message.ToString());
            }
        }

        /// <summary>
        /// Drops spaces, then reads two hex digits per byte. For example, "0A FF" gives {10, 255}.
        /// Odd-length input throws on the last Substring, and non-hex digits throw in
        /// Convert.ToByte.
        /// </summary>
        public static byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
            {
                buffer[i / 2] = (byte)Convert.ToByte(s.Substring(i, 2), 16);
            }
            return buffer;
        }

        /// <summary>
        /// Rebuilds GalleryList with the display name of every external MediaStore image. It must
        /// run before the camera opens so that FillNewPhotoList can tell new images apart.
        /// </summary>
        private void FillPhotoList()
        {
            GalleryList.Clear();
            //this is the list of columns that will be returned in the cursor
            String[] projection = { MediaStore.Images.Media.InterfaceConsts.DisplayName };

            // create the basic cursor
            ICursor cursor = null;

            //Specify the source of the content:
            Android.Net.Uri source_uri = MediaStore.Images.Media.ExternalContentUri;

            if (source_uri != null)
            {
                cursor = ManagedQuery(source_uri, projection, null, null, null);
            }
            // if we get no items in the cursor, there are no images
            if ((cursor != null) && cursor.MoveToFirst())
            {
                do
                {
                    GalleryList.Add(cursor.GetString(0));
                } while (cursor.MoveToNext());
            }
        }
        /// <summary>
        /// Returns the display names that are not in GalleryList and deletes each such image file
        /// from disk when it exists.
        /// </summary>
        private List<String> FillNewPhotoList()
        {
            List<String> toRet = new List<String>();
            //this is the list of columns that will be returned in the cursor
            String[] projection = { MediaStore.Images.Media.InterfaceConsts.DisplayName, MediaStore.Images.Media.InterfaceConsts.Data };

            // create the basic cursor
            ICursor cursor = null;

            //Specify the source of the content:
            Android.Net.Uri source_uri = MediaStore.Images.Media.ExternalContentUri;

            if (source_uri != null)
            {
                cursor = ManagedQuery(source_uri, projection, null, null, null);
            }
            // if we get no items in the cursor, there are no images
            if ((cursor != null) && cursor.MoveToFirst())
            {
                do
                {
                    if (!GalleryList.Contains(cursor.GetString(0)))
                    {
                        int ndx = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                        string imgName = cursor.GetString(ndx);
                        Java.IO.File file = new Java.IO.File(imgName);
                        if (file.Exists())
                        {
                            file.Delete();
                        }
                        toRet.Add(cursor.GetString(0));
                    }
                } while (cursor.MoveToNext());
            }
            return toRet;
        }

        /// <summary>
        /// Seeds ten alert codes, "0" to "9", only when the AlertCode table is empty.
        /// </summary>
        public void checkToSeeIfAlertsAreSetup()
        {
            List<AlertCode> listAlertCode = dbConnection.Query<AlertCode>("SELECT * FROM AlertCode");
            if (listAlertCode.Count == 0)
            {
                // The expiry is 365000 days (about a thousand years) ahead, so these default codes
                // do not lapse in practice.
                dbConnection.Insert(new AlertCode("0", "Banned", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("1", "VIP", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("2", "CheckID", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("3", "911", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("4", "Barstaff", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("5", "S.O.S", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("6", "Member", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("7", "Owes $", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("8", "User 1", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
                dbConnection.Insert(new AlertCode("9", "User 2", "", DateTime.Now + new TimeSpan(365000, 0, 0, 0), 0));
            }
        }

        /// <summary>
        /// Ensures the documents ElleZa folder exists before OnCreate copies the database into it.
        /// </summary>
        private void CreateDirectoryForFiles()
        {
            var dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "ElleZa");
            if (!dir.Exists())
            {
                dir.Mkdirs();
            }
        }

        /// <summary>
        /// Returns the documents ElleZa path without creating the folder; callers rely on
        /// CreateDirectoryForFiles having run first.
        /// </summary>
        public static String getDirectoryPath()
        {
            var dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "ElleZa");

            return dir.Path;
        }

        /// <summary>
        /// SHA-256 over the ASCII bytes, where non-ASCII characters become '?'. The 32 hash bytes
        /// are decoded as UTF-16, which gives a 16-character string instead of hex text.
        /// </summary>
        public static string makeHash(string stringToHash)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(stringToHash);
            byte[] hash;
            SHA256 shaM = new SHA256Managed();
            hash = shaM.ComputeHash(bytes);
            String strHash = Encoding.Unicode.GetString(hash);
            return strHash;
        }


        public void PerformDailyMaintenance()
        {
        }

        /// <summary>
        /// Empty override without a base call, so the back key does not close the home screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }
        public override bool OnKeyDown(Keycode keyCode, Android.Views.KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Static variant for any context, such as other activities.
        /// </summary>
        public static void ShowMessage(Android.Content.Context context, string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (s, e) =>
            {
                // User clicked OK button
            });
            builder.Show();
        }

        /// <summary>
        /// Free-picture handler. Without the photo feature it shows a message; otherwise it
        /// snapshots the gallery, creates a dated subfolder, points App._file at a new timestamped
        /// JPEG and starts the camera for FREEPIC_REQUEST_CODE.
        /// </summary>
        void TakeAFreePicture(object sender, EventArgs eventArgs)
        {
            if (!Feature_Photos)
            {
                ShowMessage(this, "Photos are a premium feature. Please contact Velrator if you would like to unlock this feature. Our phone number is 800-555-0100.");
            }
            else
            {
                // The snapshot is taken before the camera opens, so OnActivityResult can detect
                // images that the capture added.
                FillPhotoList();
                // start the image capture Intent
                String strDate = DateTime.Now.ToString("yyyy-MM-dd");
                if (!System.IO.Directory.Exists(App._freepicdir + Java.IO.File.Separator + strDate))
                    System.IO.Directory.CreateDirectory(App._freepicdir + Java.IO.File.Separator + strDate);
                Intent intent = new Intent(MediaStore.ActionImageCapture);
                App._subdir = strDate;
                // The name uses "ffff", which is ten-thousandths of a second, so two shots in the
                // same minute still get different names.
                App._file = new Java.IO.File(App._freepicdir, strDate + Java.IO.File.Separator + String.Format("{0}.jpg", DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff")));
                // The authority is the package name plus ".provider", which must match the
                // FileProvider declared for this app for the camera to write the file.
                Android.Net.Uri outputFileUri = FileProvider.GetUriForFile(this, ApplicationContext.PackageName + ".provider", App._file);
                intent.PutExtra(MediaStore.ExtraOutput, outputFileUri);
                Toast.MakeText(this, "Tap on screen to focus.\n\nPress triple dots to access flash.", ToastLength.Short).Show();
                StartActivityForResult(intent, FREEPIC_REQUEST_CODE);
            }
        }

        /// <summary>
        /// Returns the highest _id among external MediaStore images, or 0 when there are none.
        /// </summary>
        private int getLastImageId()
        {
            String[] projection = { MediaStore.Images.Media.InterfaceConsts.Id };
            string orderBy = MediaStore.Images.Media.InterfaceConsts.Id + " DESC";
            string selectWhere = null;
            String[] selectWhereParams = null;
            ICursor cursor = ManagedQuery(MediaStore.Images.Media.ExternalContentUri, projection, selectWhere, selectWhereParams, orderBy);

            if (cursor.MoveToFirst())
            {
                int imageId = cursor.GetInt(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Id));
                cursor.Close();
                return imageId; //Index for the most recent photo in image database
            }
            else
            {
                return 0; // No index found, no photo available in database and returns zero
            }
        }
        /// <summary>
        /// Walks MediaStore images with an _id above capturePath, newest first, and stops at the
        /// row whose path equals capturePath.
        /// </summary>
        public void deleteLargestNewestPhoto()
        {
            String[] projection = { MediaStore.Images.Media.InterfaceConsts.Data, MediaStore.Images.Media.InterfaceConsts.DateTaken, MediaStore.Images.Media.InterfaceConsts.Size, MediaStore.Images.Media.InterfaceConsts.Id };
            string orderBy = MediaStore.Images.Media.InterfaceConsts.Id + " DESC";
            string selectWhere = "_id>?";
            String[] selectWhereParams = { capturePath.ToString() };
            ICursor cursor = ManagedQuery(MediaStore.Images.Media.ExternalContentUri, projection, selectWhere, selectWhereParams, orderBy);
            if (cursor.Count > 1)
            {
                while (cursor.MoveToNext())
                {
                    int imageId = cursor.GetInt(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Id));

                    string fullImagePath = cursor.GetString(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Data));
                    long sTaken = cursor.GetLong(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.DateTaken));
                    long size = cursor.GetLong(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Size));

                    if (fullImagePath.Equals(capturePath))
                    {
                        break;
                    }
                }
            }
            cursor.Close();
        }

        /// <summary>
        /// Reads the Wi-Fi MAC from WifiManager and uppercases it. Recent Android versions report
        /// the fixed value "02:00:00:00:00:00" here.
        /// </summary>
        public string GetMacAddressLegacy(Android.Content.Context context)
        {
            string result = "02:00:00:00:00:00";
            WifiManager wifiManager = (WifiManager)context.GetSystemService(Context.WifiService);
            result = wifiManager.ConnectionInfo.MacAddress;
            if (!string.IsNullOrWhiteSpace(result)) result = result.Trim().ToUpper();
            return result;
        }
        /// <summary>
        /// Falls back to network interfaces when the legacy call reports "02:00:00:00:00:00",
        /// returning the first interface that has a hardware address.
        /// </summary>
        public string GetMacAdress(Android.Content.Context context)
        {
            string mac = GetMacAddressLegacy(context);
            if (mac == "02:00:00:00:00:00")
            {
                System.Collections.IList all = Collections.List(NetworkInterface.NetworkInterfaces);
                foreach (var item in all)
                {
                    byte[] macBytes = (item as NetworkInterface).GetHardwareAddress();

                    if (macBytes == null)
                    {
                        continue;
                    }

                    StringBuilder res1 = new StringBuilder();
                    foreach (byte b in macBytes)
                    {
                        // Each byte becomes two uppercase hex digits followed by ':', so the
                        // result keeps a trailing colon. For example, {0x1A, 0x2B} gives "1A:2B:".
                        res1.Append(b.ToString("X2") + ":");
                    }
                    return res1.ToString();

                }
            }
            return mac;
        }

        /// <summary>
        /// Creates documents/ElleZaPics and its FreePics subfolder and stores both in App, where
        /// TakeAFreePicture and OnActivityResult read them.
        /// </summary>
        public static void CreateDirectoryForPictures()
        {
            App._dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments), "ElleZaPics");

            if (!App._dir.Exists())
            {
                App._dir.Mkdirs();
            }

            App._freepicdir = new Java.IO.File(App._dir, "FreePics");
            if (!App._freepicdir.Exists())
            {
                App._freepicdir.Mkdirs();
            }
        }

        /// <summary>
        /// Persists the orientation flag. With no Device row, a default row is inserted instead and
        /// newValue is not stored. Errors are swallowed, so a failed write leaves the setting
        /// unchanged.
        /// </summary>
        public void updateScreenOrientation(bool newValue)
        {
            try
            {
                Device pd0 = new Device();
                var query = dbConnection.Table<Device>();
                if (query.Count() == 0)
                {
                    int retVal = dbConnection.Insert(pd0);
                }
                else
                {
                    // The UPDATE has no WHERE clause, so every Device row gets the new value,
                    // which is then mirrored in the static device.
                    int retVal = dbConnection.Execute("UPDATE Device SET ScreenOrientation = ?", newValue);
                    device.ScreenOrientation = newValue;
                }
            }
            catch (Exception exc)
            {

            }
        }

        //For PDF417 2D barcode license
        public async void barcodeCameraTest(object sender, EventArgs e)
        {
            // The overlay line is pure green (RGB 0x00ff00) and 3 units wide.
            MWBarcodeScanner.MWOverlay.blinkingLineColor = 0x00ff00;
            MWBarcodeScanner.MWOverlay.blinkingLineWidth = 3;

            // usage of async version 
            Scanner sc = new Scanner(this);

            // The scanner closes itself after a decode and uses the high-resolution mode. Scan is
            // awaited, so the handler resumes on the caller's context after the scanner closes.
            sc.closeScannerOnDecode = true;
            sc.initDecoder();
            sc.useHiRes = true;

            ScannerResult r = await sc.Scan();

            // A null result or a result without bytes falls through to the "empty" message.
            if (r != null && r.bytes != null)
            {
                byte[] rawResult = r.bytes;

                MWBarcodeScanner.CameraManager cmr = MWBarcodeScanner.CameraManager.get();
                string rawData = System.Convert.ToBase64String(HexStringToByteArray(Utils.ByteArrayToHexString(rawResult)));

                try
                {
                    // Outside the Play Store build, the raw bytes go to AndroidOSInitialization
                    // and the contact form is then reloaded. Any exception is reported as an
                    // unrecognized barcode.
                    if (!isPlayStoreVersion)
                    {
                        int result = AndroidCrossPlatform.AndroidCrossPlatform.AndroidOSInitialization(r.bytes);
                        ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                    }
                }
                catch (Exception ex)
                {
                    ContactDetailsActivity.ShowMessage(this, "Unrecognized barcode format. Examine the card and try again. " + ex.Message);
                }
            }
            else
            {
                try
                {
                    ShowMessage(this, "empty");
                }
                catch (Exception eeee)
                {
                }
            }
        }

        /// <summary>
        /// Configures the barcode decoder for PDF417 only: it registers the license, scans
        /// horizontally over the full rectangle at decoding level 2, and prints the library
        /// version.
        /// </summary>
        public static void customDecoderInit()
        {
            System.Console.WriteLine("Decoder initialization");

            // Register your keys here
            BarcodeConfig.MWB_registerCode(BarcodeConfig.MWB_CODE_MASK_PDF, "YOUR_MWB_USER_NAME", "YOUR_MWB_LICENSE_KEY");

            // You can select any of the barcode format listed in BarcodeFormat class.
            BarcodeConfig.MWB_setActiveCodes(BarcodeConfig.MWB_CODE_MASK_PDF);

            // Scan direction. directions are specified in BarcodeType class.
            // MWB_SCANDIRECTION_HORIZONTAL = only horizontal.
            // MWB_SCANDIRECTION_VERTICAL = only vertical.
            // MWB_SCANDIRECTION_OMNI = horizontal and vertical.
            // MWB_SCANDIRECTION_AUTODETECT = automatically switches between horizontal and vertical.
            BarcodeConfig.MWB_setDirection(BarcodeConfig.MWB_SCANDIRECTION_HORIZONTAL);

            // Assign percent values for top, left, width, height to MWBsetScanningRect to specify the scanning area.
            BarcodeConfig.MWBsetScanningRect(BarcodeConfig.MWB_CODE_MASK_PDF, ContactDetailsActivity.RECT_FULL_1D);

            // The fastest and weakest decoding. Can returns false detections.
            BarcodeConfig.MWB_setLevel(2);

            // get decoder version and show it in the console
            int intVersion = BarcodeConfig.MWB_getLibVersion();
            // The version is packed into one int: major in bits 16 and up, minor in bits 8 to 15,
            // release in the low byte. For example, 0x030201 prints "3.2.1".
            int intVMajor = intVersion >> 16;
            int intVMinor = (intVersion >> 8) & 0xff;
            int intVRelease = intVersion & 0xff;

            string version = intVMajor.ToString() + '.' +
                intVMinor.ToString() + '.' + intVRelease.ToString();
            System.Console.WriteLine("Lib version: " + version);
        }

        /// <summary>
        /// Sets each flag from a separate bit (1, 2, 4 and 8) of the license's feature set 0.
        /// During the grace period it returns first, leaving the flags as they were.
        /// </summary>
        public void InitFeatureStatus()
        {
            if (LoginActivity.GracePeriod) return;
            Feature_Passback = QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 1);
            Feature_Tagging = QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 2);
            Feature_Photos = QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 4);
            Feature_Passports = QlmUpgradeActivity.qlmLicense.IsFeatureEnabled(0, 8);
        }

        /// <summary>
        /// Closes the scan device when it is open, then launches the passport scanner action; its
        /// result comes back under PASSPORT_RETURN.
        /// </summary>
        public void InitializeRegulaSDKLicense()
        {
            string launchPassportScanner = "com.regula.documentreader.demo.LaunchPassportScanner";
            Intent launchPassport = new Intent();
            launchPassport.SetAction(launchPassportScanner);

            Android.Device.ScanDevice sd = new Android.Device.ScanDevice();
            if (sd.IsScanOpened) sd.CloseScan();

            StartActivityForResult(launchPassport, PASSPORT_RETURN);
        }
        /// <summary>
        /// Read from the "LockAll" intent extra at the start of OnCreate.
        /// </summary>
        bool lockAll = false;
    }
}
