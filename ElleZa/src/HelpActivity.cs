/*
 * Provides a help and settings screen: it shows fixed help texts, an about box with licence and
 * feature status, a remote update check, a feature-upgrade flow and a hidden code-entry dialog
 * that runs maintenance actions. OnCreate wires every button, and each click handler catches its
 * own exceptions and shows them through ShowMessage. A timer refreshes the title bar clock and
 * battery every ten seconds, started in OnResume and stopped in OnPause. Codes typed into
 * ShowCodeWindow are compared with a date-derived reset code and fixed phrases and dispatch to the
 * Prepare*DataToSend methods. Those methods read the SQLite tables behind
 * HomeActivity.dbConnection on a worker thread, pass rows to SendDataToServer and report counts in
 * a dialog, reusing the single progressdialog field.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using SQLite.Net;
using System.Xml.XPath;
using Android.Graphics;
using Android.Hardware;
using Android.Telephony;
using Android.Net.Wifi;
using System.IO;
using Android.Net;
using SkiaSharp;
using Android.Text;
using System.Timers;
using Android.Util;
using Android.Talrilor;
using Xamarin.Essentials;
using Android.Views.InputMethods;
using System.Net.Http;
using System.Xml.Serialization;
using Android.Bluetooth;

namespace ElleZa
{
    /// <summary>
    /// Full-screen activity without a title bar, laid out by Resource.Layout.Help.
    /// </summary>
    [Activity(Label = "Help Topics", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class HelpActivity : Activity
    {
        /// <summary>
        /// Title-bar views found in OnCreate and handed to TokenTitleBar, which redraws them.
        /// </summary>
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;
        private TokenTitleBar newTitleBar;
        /// <summary>
        /// Shared by every progress spinner in this class. Each Prepare method and
        /// TestScannerManager replace it with a new dialog, so the later Hide and Dismiss act on
        /// whichever dialog was created last.
        /// </summary>
        private ProgressDialog progressdialog = null;
        /// <summary>
        /// Fires on a thread-pool thread, so its handler marshals back to the UI thread before
        /// touching views.
        /// </summary>
        private System.Timers.Timer titleBarTimer;

        /// <summary>
        /// Help bodies. exportingText, historyText and scanningText are shown by their info buttons
        /// through ShowHelpMessage.
        /// </summary>
        private string chargingText = "Charge the unit in the standing base station lower the unit into the front of the base station. Plug the Micro USB charger into the back of the base station. \n\nTo charge the unit without the standing base station, open the compartment on the top-right of the device and plug in a Micro USB charger.";
        private string historyText = "To view the History Options click Scanned Data in the Main Menu. \n \nYou can also search for customers by clicking the Search button on the Main Menu.";
        private string exportingText = "To export customer and scan data go to Setup and then Database.  Click Go next to the items you want to export. After the export is complete you will be given the option to send the export data by WiFi through Gmail or another app. The exported file will also be saved on the device in the Documents/ElleZa folder.";
        private string emailphoneText = "To enter a customers email and phone number, click on the Email/Tel button after a scan and enter their information. You can also enter in a customers Email/Phone number by searching for them and then pressing the Email button.";
        private string scanningText = "To scan an ID, click on ID Scanner in the main menu. You will then be brought to the scanning page. You can press the Scan button on the device, one of the side scan buttons, or press the on screen scan button. \n\nAfter the ID is successfully read you will hear a confirmation beep.\n\nThe information from the ID will display within about one second.";
        private string photoText = "To take a photo, scan an ID and then press one of the camera icons at the bottom of the screen. The camera will appear for you to take the picture. You can view the photo after it has been taken by clicking on the small icon on the scanning page. \n\nYou can also view the photos by searching for the customer through the Search feature and clicking on \"More Info\"";
        private string passportText = "To scan a passport, point the laser scanner at the MRZ code on the passport. The MRZ code looks like P<NAMEIS<<IS<<HERE<<<<<<<<<<. This is a premium feature and must be purchased";

        /// <summary>
        /// Codes compared with user input in ShowCodeWindow. They are assigned at the end of
        /// OnCreate, and ShowCodeWindow is only reachable from a button wired there.
        /// </summary>
        private string pincodeReset = "";
        private string setupAllOnlineSend = "";
        private string setupOnlineTagSend = "";
        private string setupOnlineDateSend = "";
        private string setupOnlinePhotoSend = "";

        /// <summary>
        /// Builds the screen, attaches all click handlers in order and derives the hidden codes
        /// last. It does not start the title-bar timer; OnResume does that.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Forces full screen by adding Fullscreen and clearing ForceNotFullscreen, which would
            // otherwise override it.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.Help);

            // Gives the field a non-null dialog before any Prepare method replaces it.
            progressdialog = new Android.App.ProgressDialog(this);

            tvTime = FindViewById<TextView>(Resource.Id.txtTime);
            tvBattery = FindViewById<TextView>(Resource.Id.txtBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            // TokenTitleBar keeps references to the four views and updates them when
            // updateTimeandBattery is called.
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // 10000 ms interval. The Elapsed handler posts updateTimeandBattery to the UI thread
            // because Android views may only be changed there.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += delegate (object sender, ElapsedEventArgs e) {
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());
            };

            // Return closes this activity. Any exception is shown in an alert instead of crashing.
            Button retButton = FindViewById<Button>(Resource.Id.returnbutton1);
            retButton.Click += delegate {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Opens the about box, which builds its own text and catches its own errors as a
            // toast.
            Button aboutbutton = FindViewById<Button>(Resource.Id.aboutbutton);
            aboutbutton.Click += delegate {
                try
                {
                    ShowAboutWindow();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Runs the update check synchronously inside the click. Its own catch turns network or
            // parse failures into a toast, so this outer catch sees little.
            Button checkUpdatesbutton = FindViewById<Button>(Resource.Id.checkUpdatesbutton);
            checkUpdatesbutton.Click += delegate {
                try
                {
                    CheckForUpdates();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Shows the non-cancelable agreement dialog; declining it closes this activity.
            Button EULAbutton = FindViewById<Button>(Resource.Id.EULAbutton);
            EULAbutton.Click += delegate {
                try
                {
                    ViewEULA();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };
            // Opens the IDSentryEULA activity.
            Button IDSentryEULAbutton = FindViewById<Button>(Resource.Id.IDSentryEULAbutton);
            IDSentryEULAbutton.Click += delegate {
                try
                {
                    ViewIDSentryEULA();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Hides the soft keyboard first. Null makes HideKeyboard fall back to the focused view
            // or a temporary view.
            Button idsentryintrobutton = FindViewById<Button>(Resource.Id.idsentryintrobutton);
            idsentryintrobutton.Click += delegate {
                try
                {
                    HideKeyboard(null);
                    Intent intent = new Intent(this, typeof(IDSentryIntro));
                    StartActivity(intent);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            }; 

            // Shows the passport info dialog fragment under the tag "dialog".
            Button passportInfoButton = FindViewById<Button>(Resource.Id.passportInfoButton);
            passportInfoButton.Click += delegate {
                try
                {
                    PassportInfoFragment fm = PassportInfoFragment.NewInstance();
                    fm.Show(FragmentManager, "dialog");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Handler for the OCR entry. The view is set invisible further down, so the handler is
            // only reached if visibility changes.
            TextView enableOCR = FindViewById<TextView>(Resource.Id.enableOCR);
            enableOCR.Click += delegate {
                try
                {
                    // The callback receives the dialog's result. A false result finishes the whole
                    // help activity, not just the dialog.
                    EnableOCRFragement fm = new EnableOCRFragement(this, dialogResult =>
                    {
                        if (!dialogResult)
                        {
                            Finish();
                        }
                    });
                    fm.Cancelable = false;
                    fm.Show(FragmentManager, "OCRFragment");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Takes the hardware serial. If it is null, empty or shorter than 10 characters, a
            // 10-character random string from ContactDetailsActivity.RandomString is used instead.
            string deviceAddress = Build.Serial;
            if (string.IsNullOrEmpty(deviceAddress) || deviceAddress.Length < 10)
            {
                deviceAddress = ContactDetailsActivity.RandomString(10);
            }

            // Hides the OCR entry while keeping its click handler attached.
            enableOCR.Visibility = ViewStates.Invisible;
            
            // Shows the export help text in the styled help dialog.
            Button exportInfoButton = FindViewById<Button>(Resource.Id.exportInfoButton);
            exportInfoButton.Click += delegate {
                try
                {
                    ShowHelpMessage(exportingText, "About Exporting Data");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Shows the history help text.
            Button historyInfoButton = FindViewById<Button>(Resource.Id.historyInfoButton);
            historyInfoButton.Click += delegate {
                try
                {
                    ShowHelpMessage(historyText, "About History");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // TestScannerManager is async void and returns at its first await. The help dialog
            // therefore appears at once while scanner configuration and its spinner continue in
            // the background.
            Button scanInfoButton = FindViewById<Button>(Resource.Id.scanInfoButton);
            scanInfoButton.Click += delegate {
                try
                {
                    TestScannerManager();
                    ShowHelpMessage(scanningText, "About Scanning");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Opens the registration/update info screen.
            Button updateInfoButton = FindViewById<Button>(Resource.Id.updateInfoButton);
            updateInfoButton.Click += delegate {
                try
                {
                    StartActivity(typeof(UpdateInfoActivity));
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Upgrades need a registered customer. The licence email must be non-empty and not the
            // literal "None", otherwise the register prompt is shown.
            Button upgradeButton = FindViewById<Button>(Resource.Id.upgradeButton);
            upgradeButton.Click += delegate {
                try
                {
                    if (!string.IsNullOrEmpty(QlmUpgradeActivity.qlmLicense.Customer.UserEmail) && QlmUpgradeActivity.qlmLicense.Customer.UserEmail != "None")
                    {
                        // Clears the RefreshLicense flag in the private "Key" preferences. Apply
                        // writes asynchronously, so the value is visible in memory immediately but
                        // reaches disk later.
                        ISharedPreferences storedVariables = Android.App.Application.Context.GetSharedPreferences("Key", FileCreationMode.Private);
                        ISharedPreferencesEditor editor = storedVariables.Edit();
                        editor.PutBoolean("RefreshLicense", false);
                        editor.Apply();

                        // If any of the four feature flags is still false, the purchase dialog
                        // lists each feature's status. Otherwise it only confirms with a toast.
                        bool hasLockedFeatures = HasLockedFeatures();
                        if (hasLockedFeatures)
                        {
                            UpgradeFeatures("You can unlock additional features. Please select how you would like to purchase access to all the features.\n\n" + GetFeatureStatus() + "\n\nPlease restart the application after purchasing new features.");
                        }
                        else
                        {
                            Toast.MakeText(this, "All features unlocked", ToastLength.Short).Show();
                        }
                    }
                    else
                    {
                        // Unregistered path: "Register" opens UpdateInfoActivity, and "Later" does
                        // nothing.
                        AlertDialog.Builder alert = new AlertDialog.Builder(this, 16973935);
                        alert.SetMessage("You first must register your scanner before you purchase additional features.");
                        alert.SetPositiveButton("Register", (senderAlert, args) =>
                        {
                            StartActivity(typeof(UpdateInfoActivity));
                        });
                        alert.SetNegativeButton("Later", (senderAlert, args) =>
                        {
                        });
                        alert.Show();
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            Button photoInfoButton = FindViewById<Button>(Resource.Id.photoInfoButton);
            photoInfoButton.Click += delegate {
                try
                {
                    PhotoInfoFragment fm = PhotoInfoFragment.NewInstance();
                    fm.Show(FragmentManager, "dialog");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Two-digit year, month and day of the current local date.
            string DateInformation = DateTime.Now.ToString("yy");
            string MonthInformation = DateTime.Now.ToString("MM");
            string DayInformation = DateTime.Now.ToString("dd");
            // Interleaves the digits as month, day, year first digits, then month, day, year
            // second digits. Month M1M2, day D1D2 and year Y1Y2 give M1 D1 Y1 M2 D2 Y2, so the
            // code changes daily.
            pincodeReset = MonthInformation[0].ToString() + DayInformation[0].ToString() + DateInformation[0].ToString() + MonthInformation[1].ToString() + DayInformation[1].ToString() + DateInformation[1].ToString();
            
            // Fixed phrases that ShowCodeWindow maps to the all-data, tag, date and photo
            // preparation actions.
            setupAllOnlineSend = "prepare all data";
            setupOnlineTagSend = "prepare tag data";
            setupOnlineDateSend = "prepare date data";
            setupOnlinePhotoSend = "prepare photo data";
        }

        /// <summary>
        /// Restores orientation from the shared device settings and resumes the title-bar refresh.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // False selects Portrait, true selects ReversePortrait (the screen turned upside
            // down).
            if (!HomeActivity.device.ScreenOrientation)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }
            // Refreshes once immediately so the bar is current before the first 10-second tick.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stops ticks while the activity is not visible. OnResume starts the timer again.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases the timer when the activity is destroyed. Stop has already run in OnPause.
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Plain alert with an OK button. Every click handler in OnCreate routes caught exception
        /// messages here.
        /// </summary>
        private void ShowMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this, 16973935);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
                //Do nothing
            });
            alert.Show();
        }

        /// <summary>
        /// Offered when no newer version exists. "Yes - Reinstall" opens DownloadUpdateActivity,
        /// the same screen used for a real update.
        /// </summary>
        private void ShowReinstallMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetMessage(message);
            alert.SetPositiveButton("Yes - Reinstall", (senderAlert, args) =>
            {
                var intent = new Intent(this, typeof(DownloadUpdateActivity));
                StartActivity(intent);
            });
            alert.SetNegativeButton("No", (senderAlert, args) =>
            {
                //Nothing
            });
            alert.Show();
        }

        /// <summary>
        /// Purchase choices: open the shop page with the licence activation key appended as a query
        /// parameter, ask for the key by email, or cancel.
        /// </summary>
        private void UpgradeFeatures(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetMessage(message);
            alert.SetPositiveButton("Open Website", (senderAlert, args) =>
            {
                var uri = Android.Net.Uri.Parse("https://shop.example/product/idvsr_smart-software-upgrade/?qlm_activation_key=" + QlmUpgradeActivity.qlmLicense.ActivationKey);
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            });
            alert.SetNeutralButton("Send Email", (sender, e) =>
            {
                // SendEmail only shows the address dialog. This toast appears before the user
                // confirms, and the real result comes as a later toast.
                SendEmail();
                Toast.MakeText(this, "Email will be sent", ToastLength.Short).Show();
            });
            alert.SetNegativeButton("Cancel", (senderAlert, args) =>
            {
            });
            alert.Show();
        }

        /// <summary>
        /// Asks for a destination address, prefilled with the licence email, and posts it with the
        /// activation key to the reporting service.
        /// </summary>
        private void SendEmail()
        {
            EditText editText = new EditText(this);
            editText.InputType = InputTypes.TextVariationEmailAddress;
            editText.Text = QlmUpgradeActivity.qlmLicense.Customer.UserEmail;

            AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
            alert.SetTitle("Enter Email");
            alert.SetView(editText);
            alert.SetPositiveButton("Send", (sender, e) =>
            {
                // Key and address are read on the UI thread when Send is pressed, before the
                // background work starts, so the worker never touches the EditText.
                string avKey = QlmUpgradeActivity.qlmLicense.ActivationKey;
                string email = editText.Text;

                // An async lambda given to the Task constructor runs as an Action. Start only
                // launches it, and the outcome is reported only through the toasts below.
                var task = new System.Threading.Tasks.Task(async () =>
                {
                    try
                    {
                        using (var httpClient = new HttpClient(new HttpClientHandler()))
                        {
                            SendEmailForFeaturesReceiveObject sendEmailForFeaturesReceiveObject = new SendEmailForFeaturesReceiveObject();
                            sendEmailForFeaturesReceiveObject.email = email;
                            sendEmailForFeaturesReceiveObject.avKey = avKey;

                            // Requests that take longer than 15 seconds are abandoned and end in
                            // one of the catch blocks.
                            httpClient.Timeout = new TimeSpan(0, 0, 15); //15 seconds

                            string resourceAddress = "https://reporting.example/api/identifakereport/SendEmailForFeatureRegistration";

                            // The request object is serialised to JSON by
                            // SendDataToServer.JsonSerializer and sent as the POST body.
                            string postBody = SendDataToServer.JsonSerializer(sendEmailForFeaturesReceiveObject);
                            var wcfResponse = await httpClient.PostAsync(resourceAddress, new StringContent(postBody));

                            // Only a 2xx status counts as sent. Any other status shows "Email not
                            // sent".
                            if (wcfResponse.IsSuccessStatusCode)
                            {
                                RunOnUiThread(() =>
                                {
                                    Toast.MakeText(this, "Email sent", ToastLength.Short).Show();
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                                });
                            }
                        }
                    }
                    catch (HttpRequestException ex)
                    {
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                        });
                    }
                    catch (Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, "Email not sent", ToastLength.Short).Show();
                        });
                    }
                });
                task.Start();
            });
            alert.SetNegativeButton("Not now", (senderAlert, args) =>
            {
            });
            alert.Show();
        }

        /// <summary>
        /// Reads the first line of a remote text file as an integer version and compares it with
        /// the installed HomeActivity.VersionCode.
        /// </summary>
        public void CheckForUpdates()
        {
            int version = HomeActivity.VersionCode;

            try
            {
                using (WebClient wc = new WebClient())
                using (Stream stream = wc.OpenRead("http://updates.example/elleza/elleza_update_version.txt"))
                using (StreamReader sr = new StreamReader(stream))
                {
                    string line;
                    // An empty remote file makes ReadLine return null, and then no message is
                    // shown at all.
                    if ((line = sr.ReadLine()) != null)
                    {
                        // int.Parse throws on non-numeric text, which drops into the catch and
                        // shows the WiFi toast.
                        int latestVersion = int.Parse(line);
                        // Example: remote 42 and installed 40 lead to the update dialog. Remote 40
                        // or lower leads to the reinstall offer.
                        if (latestVersion > version)
                        {
                            Toast.MakeText(this, "Newer version online", ToastLength.Short).Show();
                            ShowUpdateDialog();
                        }
                        else
                        {
                            ShowReinstallMessage("Newest version currently installed. Would you like to re-install the application?");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logs with the exception message as both tag and text, then tells the user to
                // connect to WiFi.
                Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                Toast.MakeText(this, "Unable to check for updates. Please connect to a WiFi network.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Shows the agreement as a non-cancelable dialog. A false result from its callback closes
        /// this activity.
        /// </summary>
        public void ViewEULA()
        {
            UserAgreementFragment fm = new UserAgreementFragment(this, true, dialogResult =>
            {
                if (!dialogResult)
                {
                    Finish();
                }
            });
            fm.Cancelable = false;
            fm.Show(FragmentManager, "Stuff");
        }

        /// <summary>
        /// Opens the separate IDSentry agreement screen.
        /// </summary>
        public void ViewIDSentryEULA()
        {
            Intent intent = new Intent(this, typeof(IDSentryEULA));
            StartActivity(intent);
        }

        /// <summary>
        /// "Update" starts DownloadUpdateActivity; "Not now" just closes the dialog.
        /// </summary>
        private void ShowUpdateDialog()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetMessage("There is a newer version of ElleZa available for download. \n\nWould you like to download and install now?");
            alert.SetPositiveButton("Update", (senderAlert, args) =>
            {
                var intent = new Intent(this, typeof(DownloadUpdateActivity));
                StartActivity(intent);
            });
            alert.SetNegativeButton("Not now", (senderAlert, args) =>
            {
                //Nothing
            });
            alert.Show();
        }

        /// <summary>
        /// Titled dialog with a single OK button, used for the static help texts.
        /// </summary>
        public void ShowHelpMessage(string message, string title)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
            alert.SetMessage(message);
            alert.SetTitle(title);
            alert.SetPositiveButton("OK", (senderAlert, args) =>
            {
                //Nothing
            });
            alert.Show();
        }

        /// <summary>
        /// Collects device and licence details into one message and shows it with OK, Enter Code
        /// and, when applicable, Download MRZ buttons.
        /// </summary>
        private void ShowAboutWindow()
        {
            try
            {
                string mymessage = "";
                string DeviceIDDevices = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                TelephonyManager telManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
                string IMEINumber = "";
                // Reading DeviceId throws a SecurityException without the phone-state permission.
                // That case is swallowed and the value stays empty.
                try
                {
                    IMEINumber = telManager.DeviceId;
                }
                catch (Java.Lang.SecurityException)
                {
                }
                WifiManager wifiManager = (WifiManager)GetSystemService(Context.WifiService);
                string MACAddress = wifiManager.ConnectionInfo.MacAddress;
                string serialNum = "";
                // On SDK 26 and below the Build.Serial field is read. Newer versions call
                // Build.GetSerial(), and any exception from it reaches the outer catch and aborts
                // the whole dialog with a toast.
                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    serialNum = Build.Serial;
                }
                else
                {
                    serialNum = Build.GetSerial();
                }
                string mytitle = "About Scanner";
                mymessage = "";
                mymessage += "Device Name: ElleZa";
                mymessage += "\n";
                mymessage += "(c) Copyright 2011-2021";
                mymessage += "\n";
                mymessage += "by VelraTor, Inc.";
                mymessage += "\n";
                mymessage += "All Rights Reserved.";
                mymessage += "\n";
                // Shows the package's version name, while the next line shows the numeric version
                // code from HomeActivity.
                mymessage += "Version: " + PackageManager.GetPackageInfo(PackageName, 0).VersionName;
                mymessage += "\n";
                mymessage += "Number: " + HomeActivity.VersionCode.ToString();
                mymessage += "\n";
                mymessage += "\n";
                mymessage += "S/N: " + serialNum;
                mymessage += "\n";
                mymessage += "\n";
                // Activation key of the current licence from QlmUpgradeActivity.
                mymessage += "Activation Code: \n" + QlmUpgradeActivity.qlmLicense.ActivationKey;
                mymessage += "\n";
                mymessage += "\n";
                // GetFeatureStatus ends every line with a newline, so the web address follows
                // directly without an extra separator.
                mymessage += GetFeatureStatus();
                mymessage += "https://www.velrator.example";
                mymessage += "\n";
                mymessage += "https://shop.example";
                AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
                alert.SetTitle(mytitle);
                alert.SetMessage(mymessage);
                alert.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    //Do nothing
                });
                // "Enter Code" opens the hidden code dialog once this alert closes.
                alert.SetNegativeButton("Enter Code", (senderAlert, args) =>
                {
                    ShowCodeWindow();
                });
                // The Download MRZ button is added only when the passport feature is unlocked and
                // at least one installed activity answers the given intent action.
                if (HomeActivity.Feature_Passports)
                {
                    string mrzApplicationIntentFilter = "com.idscanner.almelinmrz.LaunchPassportScanner";
                    Intent mrzIntent = new Intent();
                    mrzIntent.SetAction(mrzApplicationIntentFilter);
                    PackageManager packageManager = PackageManager;
                    IList<ResolveInfo> activities = packageManager.QueryIntentActivities(mrzIntent, 0);
                    if (activities.Count() != 0)
                    {
                        alert.SetNeutralButton("Download MRZ", (sender, e) =>
                        {
                            var intent = new Intent(this, typeof(DownloadMRZActivity));
                            StartActivity(intent);
                        });
                    }
                }
                alert.Show();
            }
            catch (Exception e)
            {
                var toast = Toast.MakeText(this, e.Message, ToastLength.Short);
                toast.Show();
            }
        }

        /// <summary>
        /// Reads a typed code and runs the first matching action. Checks run top to bottom, so if
        /// two codes happened to be equal the earlier branch would win.
        /// </summary>
        private void ShowCodeWindow()
        {
            try
            {
                EditText userInput = new EditText(this);
                string customerID = string.Empty;
                AlertDialog.Builder alert = new AlertDialog.Builder(this, 16974394);
                alert.SetTitle("Enter Code");
                alert.SetMessage("Please enter code in the box below to unlock additional features:");
                alert.SetView(userInput);
                alert.SetPositiveButton("Enter", (senderAlert, args) =>
                {
                    // Matches the daily code built in OnCreate.
                    if (userInput.Text == pincodeReset)
                    {
                        // Sets AdminPinCode on every row of the Admin table to a fixed value, with
                        // no WHERE clause.
                        HomeActivity.dbConnection.Execute("UPDATE Admin SET AdminPinCode = ?", "5678");
                        Toast.MakeText(this, "Pincode reset", ToastLength.Short).Show();
                    }
                    else if (userInput.Text == setupAllOnlineSend)
                    {
                        PrepareAllDataToSend();
                    }
                    else if (userInput.Text == setupOnlineTagSend)
                    {
                        PrepareTagDataToSend();
                    }
                    else if (userInput.Text == setupOnlineDateSend)
                    {
                        PrepareDateDataToSend();
                    }
                    else if (userInput.Text == HomeActivity.unlockIDSentryCode)
                    {
                        ToggleIDSentry(true);
                    }
                    else if (userInput.Text == HomeActivity.lockIDSentryCode)
                    {
                        ToggleIDSentry(false);
                    }
                    else if (userInput.Text == setupOnlinePhotoSend)
                    {
                        PreparePhotoDataToSend();
                    }
                    else if (userInput.Text == "download old mrz")
                    {
	                    var intent = new Intent(this, typeof(DownloadMRZActivity));
	                    StartActivity(intent);
                    }
                    else if (userInput.Text == "features")
                    {
                        // Shows the raw boolean of each of the four feature flags as True or
                        // False.
                        string myString = "Status of Features:\n\n";
                        myString += "Tagging: " + HomeActivity.Feature_Tagging.ToString() + "\n";
                        myString += "Anti-Passback: " + HomeActivity.Feature_Passback.ToString() + "\n";
                        myString += "Photos: " + HomeActivity.Feature_Photos.ToString() + "\n";
                        myString += "Passport: " + HomeActivity.Feature_Passports.ToString() + "\n";
                        ShowMessage(myString);
                    }
                    else if (userInput.Text == "config")
                    {
                        // Runs the same scanner reconfiguration as the scan info button, without
                        // the help text.
                        TestScannerManager();
                    }
                    else if (userInput.Text == DateTime.Now.ToString(HomeActivity.featuresSettingsCode))
                    {
                        LoadFeaturesWindow();
                    }
                    else
                    {
                        // Anything else, including empty input, is rejected with a toast.
                        Toast.MakeText(this, "Not a valid code", ToastLength.Short).Show();
                    }
                });
                alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                {
                    // Cancel hides the keyboard using the input box's window token.
                    HideKeyboard(userInput);
                });
                alert.Show();

                // Runs after Show: the input type is set, the box takes focus and the soft
                // keyboard is toggled open so typing can start at once.
                InputMethodManager imm = (InputMethodManager)ApplicationContext.GetSystemService(Context.InputMethodService);
                userInput.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
                userInput.RequestFocus();
                imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
            }
            catch (System.Exception e)
            {
                var toast = Toast.MakeText(this, e.Message, ToastLength.Short);
                toast.Show();
            }
        }

        /// <summary>
        /// Hides the soft keyboard using the window token of the given view. Without one it uses
        /// the focused view, and if nothing has focus a new View created just for the call.
        /// </summary>
        private void HideKeyboard(View editText = null)
        {
            InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
            View view = CurrentFocus;
            if (editText != null)
                view = editText;
            else if (view == null)
            {
                view = new View(this);
            }
            imm.HideSoftInputFromWindow(view.WindowToken, 0);
        }

        /// <summary>
        /// Returns true when at least one of the four feature flags is false. It is false only when
        /// passback, tagging, photos and passports are all unlocked.
        /// </summary>
        public bool HasLockedFeatures()
        {
            bool hasLockedFeatures = false;
            if (!HomeActivity.Feature_Passback)
            {
                hasLockedFeatures = true;
            }
            if (!HomeActivity.Feature_Tagging)
            {
                hasLockedFeatures = true;
            }
            if (!HomeActivity.Feature_Photos)
            {
                hasLockedFeatures = true;
            }
            if (!HomeActivity.Feature_Passports)
            {
                hasLockedFeatures = true;
            }
            return hasLockedFeatures;
        }

        /// <summary>
        /// async void: it returns to the caller at the await. Its body runs on a worker thread and
        /// posts only UI work back with RunOnUiThread.
        /// </summary>
        private async void PrepareAllDataToSend()
        {
            await Task.Run(() =>
            {
                // Both posts come from the same worker thread in order, so the spinner is shown
                // before the later Hide and Dismiss run.
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, 16974394);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Getting data ready...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });

                Device device = new Device();
                TableQuery<Device> deviceTable = HomeActivity.dbConnection.Table<Device>();
                // Uses the first Device row for the server address, login and key. The table must
                // contain at least one row, otherwise ElementAt throws.
                device = deviceTable.ElementAt(0);
                SendDataToServer sendData = new SendDataToServer(device.NetAddress, device.NetLog, device.NetKey);

                // Begin and Commit enclose both loops on the shared connection, so the Customer
                // and CustStatus passes run inside one transaction.
                HomeActivity.dbConnection.BeginTransaction();
                List<Customer> scans = HomeActivity.dbConnection.Table<Customer>().ToList();
                for (int i = 0; i < scans.Count(); i++)
                {
                    // Each scan is tagged with the device login before it is handed to
                    // DbAddTempScanToServer. The CustStatus loop below does the same with
                    // ScanDeviceID.
                    scans[i].DeviceName = device.NetLog;
                    sendData.DbAddTempScanToServer(scans[i]);
                }
                List<CustStatus> custStatuses = HomeActivity.dbConnection.Table<CustStatus>().ToList();
                for (int i = 0; i < custStatuses.Count(); i++)
                {
                    custStatuses[i].ScanDeviceID = device.NetLog;
                    sendData.DbAddTempCustStatusToServer(custStatuses[i]);
                }
                HomeActivity.dbConnection.Commit();

                RunOnUiThread(() =>
                {
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    // Reports how many scan rows and customer-status rows were passed on, for
                    // example "Scans: 12" and "Customers: 5".
                    string messageString = "Data prepared to send to your Sync account: \n\nScans: " + scans.Count.ToString() + "\n\nCustomers: " + custStatuses.Count.ToString();
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(messageString);
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {
                        //Nothing
                    });
                    alert.Show();
                });
            });
        }

        /// <summary>
        /// Same pattern as the all-data pass, but only customers whose TagCode is neither empty nor
        /// null are turned into tag records. No transaction is opened here.
        /// </summary>
        private async void PrepareTagDataToSend()
        {
            await Task.Run(() =>
            {
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, 16974394);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Getting data ready...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });

                Device device = new Device();
                TableQuery<Device> deviceTable = HomeActivity.dbConnection.Table<Device>();
                device = deviceTable.ElementAt(0);
                SendDataToServer sendData = new SendDataToServer(device.NetAddress, device.NetLog, device.NetKey);

                List<CustStatus> custStatuses = HomeActivity.dbConnection.Table<CustStatus>().Where(t => t.TagCode != "" && t.TagCode != null).ToList();
                for (int i = 0; i < custStatuses.Count(); i++)
                {
                    // Default expiry is now plus 365000 days, roughly a thousand years, used when
                    // the stored value cannot be read.
                    DateTime tempDate1 = DateTime.Now + new TimeSpan(365000, 0, 0, 0);
                    long longExpiration = tempDate1.Ticks;
                    // TagExpiration is stored as tick text. TryParse sets the out value to 0 on
                    // failure, so the default is assigned again. Example: "abc" gives the default
                    // date, and a valid tick string gives that exact DateTime.
                    if (!long.TryParse(custStatuses[i].TagExpiration, out longExpiration))
                    {
                        longExpiration = tempDate1.Ticks;
                    }
                    tempDate1 = new DateTime(longExpiration);
                    // The current time is passed as the tag's date, along with the customer's
                    // name, licence number, birth date, note and message.
                    TagsToServer tagsToServer = new TagsToServer(custStatuses[i].CustomerID, custStatuses[i].FirstName, custStatuses[i].LastName, custStatuses[i].TagCode, device.NetLog, DateTime.Now, custStatuses[i].TagNote, tempDate1, custStatuses[i].TagMessage, custStatuses[i].DLNumber, custStatuses[i].DOB);
                    sendData.DbSetUpTagsToServerValues(tagsToServer);
                }

                RunOnUiThread(() =>
                {
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    string messageString = "Data prepared to send to your Sync account: \n\nTags: " + custStatuses.Count.ToString();
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(messageString);
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {
                        //Nothing
                    });
                    alert.Show();
                });
            });
        }

        /// <summary>
        /// Resets the barcode scanner, then disables all symbologies and sets two parameters, one
        /// at a time, behind a spinner. Devices without the scanner service end in the catch with a
        /// toast.
        /// </summary>
        private async void TestScannerManager()
        {
            try
            {
                ScanManager scanManager = ScanManager.GetDefaultInstance(this);
                // Await happens inside the try, so exceptions from the worker are rethrown here
                // and caught below.
                await Task.Run(async () =>
                {
                    scanManager.ResetScan();
                    RunOnUiThread(() =>
                    {
                        progressdialog = new ProgressDialog(this, 16974394);
                        progressdialog.SetCancelable(false);
                        progressdialog.Indeterminate = true;
                        progressdialog.SetMessage("Configuring barcode scanner...");
                        progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                        progressdialog.Show();
                    });

                    // The 4-second wait separates the reset from the reconfiguration, and 500 ms
                    // pauses separate each following command.
                    await Task.Delay(4000);
                    scanManager.EnableAllSYM(false);
                    await Task.Delay(500);
                    // Parameter IDs and values are passed as parallel arrays, so each ID pairs
                    // with the value at the same index.
                    int[] paramIDList = { 740 };
                    int[] symValue = { 1 };
                    scanManager.SetSYMValueInts(paramIDList, symValue);
                    await Task.Delay(500);
                    int[] paramIDList2 = { 820 };
                    int[] symValue2 = { 1 };
                    scanManager.SetSYMValueInts(paramIDList2, symValue2);
                    RunOnUiThread(() =>
                    {
                        progressdialog.Hide();
                        progressdialog.Dismiss();
                    });
                });
            }
            catch (Exception e)
            {
                Toast.MakeText(this, "Command not compatible with this device.", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Sends one record per row of the Photo table, with customer ID, file name, device login
        /// and the parsed photo date.
        /// </summary>
        private async void PreparePhotoDataToSend()
        {
            await Task.Run(() =>
            {
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, 16974394);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Getting data ready...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });

                Device device = new Device();
                TableQuery<Device> deviceTable = HomeActivity.dbConnection.Table<Device>();
                device = deviceTable.ElementAt(0);
                SendDataToServer sendData = new SendDataToServer(device.NetAddress, device.NetLog, device.NetKey);

                List<Photo> photos = HomeActivity.dbConnection.Table<Photo>().ToList();
                for (int i = 0; i < photos.Count; i++)
                {
                    DateTime photoDate = DateTime.Now;
                    // The stored PhotoDate text is parsed into the DateTime sent with the record.
                    DateTime.TryParse(photos[i].PhotoDate, out photoDate);
                    PhotoToServer tagsToServer = new PhotoToServer(photos[i].CustomerID, photos[i].PhotoFilename, device.NetLog, "Smart", photoDate);
                    sendData.DbSetUpPhotoToServerValues(tagsToServer);
                }

                RunOnUiThread(() =>
                {
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    string messageString = "Data prepared to send to your Sync account: \n\nPhotos: " + photos.Count.ToString();
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(messageString);
                    alert.SetPositiveButton("OK", (senderAlert, args) =>
                    {
                        //Nothing
                    });
                    alert.Show();
                });
            });
        }

        /// <summary>
        /// Only opens the date picker. The data work happens in OnDateSet after the user picks a
        /// day.
        /// </summary>
        private async void PrepareDateDataToSend()
        {
            await Task.Run(() =>
            {
                RunOnUiThread(() =>
                {
                    // Android date pickers count months from 0, hence Month - 1. The picker opens
                    // on today's date.
                    DatePickerDialog dialog = new DatePickerDialog(this, 16974394, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    dialog.Show();
                });
            });
        }

        /// <summary>
        /// Runs as the picker's callback on the UI thread. RunOnUiThread then executes immediately,
        /// and the database reads that follow also run on the UI thread.
        /// </summary>
        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            RunOnUiThread(() =>
            {
                progressdialog = new ProgressDialog(this, 16974394);
                progressdialog.SetCancelable(false);
                progressdialog.Indeterminate = true;
                progressdialog.SetMessage("Getting data ready...");
                progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressdialog.Show();
            });

            Device device = new Device();
            TableQuery<Device> deviceTable = HomeActivity.dbConnection.Table<Device>();
            device = deviceTable.ElementAt(0);
            SendDataToServer sendData = new SendDataToServer(device.NetAddress, device.NetLog, device.NetKey);

            // Zero-padded day key. The 5th day of the third month becomes "YYYY-03-05" with the
            // four-digit year, which is matched as a substring of the stored date text.
            string dateString = e.Date.ToString("yyyy-MM-dd");

            // Scans are chosen by AddDate. Customers match when either RecordAddDate or LastScan
            // contains the picked day.
            List<Customer> scans = HomeActivity.dbConnection.Table<Customer>().Where(t => t.AddDate.Contains(dateString)).ToList();
            for (int i = 0; i < scans.Count(); i++)
            {
                scans[i].DeviceName = device.NetLog;
                sendData.DbAddTempScanToServer(scans[i]);
            }

            List<CustStatus> custStatuses = HomeActivity.dbConnection.Table<CustStatus>().Where(t => t.RecordAddDate.Contains(dateString) || t.LastScan.Contains(dateString)).ToList();
            for (int i = 0; i < custStatuses.Count(); i++)
            {
                custStatuses[i].ScanDeviceID = device.NetLog;
                sendData.DbAddTempCustStatusToServer(custStatuses[i]);
            }

            RunOnUiThread(() =>
            {
                progressdialog.Hide();
                progressdialog.Dismiss();
                string messageString = "Data prepared to send to your Sync account: \n\nScans: " + scans.Count.ToString() + "\n\nCustomers: " + custStatuses.Count.ToString();
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage(messageString);
                alert.SetPositiveButton("OK", (senderAlert, args) =>
                {
                    //Nothing
                });
                alert.Show();
            });
        }

        /// <summary>
        /// Sets PassportOverFreePic to true on every Device row.
        /// </summary>
        public void updatePassportOverFreePic()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            HomeActivity.dbConnection.Execute("UPDATE Device SET PassportOverFreePic = ?", true);
        }

        /// <summary>
        /// Writes the flag to every Device row. ShowCodeWindow calls it with true for the unlock
        /// code and false for the lock code.
        /// </summary>
        public void ToggleIDSentry(bool enableIDSentry)
        {
            HomeActivity.dbConnection.Execute("UPDATE Device SET IDSentryEnabled = ?", enableIDSentry);
        }
        
        public void AddDataToSendToServer()
        {

        }

        /// <summary>
        /// Shows the feature settings dialog, reached only through the time-based code in
        /// ShowCodeWindow.
        /// </summary>
        public void LoadFeaturesWindow()
        {
            FeatureSettingsFragment fm = FeatureSettingsFragment.NewInstance();
            fm.Show(FragmentManager, "dialog");
        }

        /// <summary>
        /// Builds four newline-terminated lines in a fixed order: passback, tagging, pictures,
        /// passport. Example: only tagging unlocked gives "Tagging: Unlocked" and "Locked" for the
        /// other three.
        /// </summary>
        public string GetFeatureStatus()
        {
            string message = "";
            if (HomeActivity.Feature_Passback)
            {
                message += "Anti-Passback: Unlocked\n";
            }
            else
            {
                message += "Anti-Passback: Locked\n";
            }
            if (HomeActivity.Feature_Tagging)
            {
                message += "Tagging: Unlocked\n";
            }
            else
            {
                message += "Tagging: Locked\n";
            }
            if (HomeActivity.Feature_Photos)
            {
                message += "Pictures: Unlocked\n";
            }
            else
            {
                message += "Pictures: Locked\n";
            }
            if (HomeActivity.Feature_Passports)
            {
                message += "Passport: Unlocked\n";
            }
            else
            {
                message += "Passport: Locked\n";
            }
            return message;
        }
    }
}
