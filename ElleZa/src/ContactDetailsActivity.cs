/*
 * Sets up the contact-details scanning screen when the activity is created. OnCreate loads the
 * first Device row and any LimitCollection row from HomeActivity.dbConnection, picks one of three
 * layouts from those settings, and wires click handlers for counting, camera capture, tagging,
 * email/phone, the ID sentry dialog, the transfer window and manual entry. It then opens the
 * hardware laser scanner, or falls back to a custom decoder, and picks sound resources, checks the
 * network, starts location and lead-capture setup, and fixes a serial number. The handlers share
 * state through fields and the static thisActivity and sm references. newCustomerScan and
 * newCustStatus must be non-null before the tag, email/phone, camera and challenge-question
 * actions do anything. Any exception during setup is logged and the activity finishes.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android;
using System;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using SQLite.Net;
using System.Timers;
using System.Linq;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Android.Views;
using Android.Content.PM;
using Android.Media;
using Android.Graphics.Drawables;
using Android.Animation;
using Android.Device;
using Java.Util;
using Android.Text;
using Android.Net.Wifi;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace ElleZa
{
    [Activity(Label = "Contact Details"
        , Theme = "@android:style/Theme.Light.NoTitleBar"
        , LaunchMode = LaunchMode.SingleTop
        )]
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, Android.Locations.ILocationListener
    {
        /// <summary>
        /// Age thresholds shown by the alcohol and tobacco icon click handlers, which toast its
        /// AlcoholAge or TobaccoAge only when it is non-null.
        /// </summary>
        AgeClass AgeVerifier;
        /// <summary>
        /// Static hardware scanner shared across instances. OnCreate creates it only in the
        /// non-Play-Store build, and the click-to-scan handler calls StopScan on it.
        /// </summary>
        public static ScanDevice sm;
        /// <summary>
        /// Static pointer to the current instance, assigned early in OnCreate. Timer and dialog
        /// callbacks reach the timers, the device settings and the sentry icon through it.
        /// </summary>
        public static ContactDetailsActivity thisActivity;
        private LinearLayout statusLayout;
        private LinearLayout clickToScanLayout;
        private TextView tvClickToScan;
        private TextView tvStatusMessage;
        private ImageView alcIcon, tobIcon;
        public ImageView sentryIcon;
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;
        private TokenTitleBar newTitleBar;
        private Button btnEmailPhone, btnTag;
        private TextView tvCount, tvGlobalCount;
        public Device newDevice;
        private Customer newCustomerScan;
        public CustStatus newCustStatus;
        private ImageButton btnLaserScan;
        private ImageView ivAlert;
        private ImageView userPic1;
        private ImageView userPic2;
        public const string welralor = "WelraLor";
        public TimerExampleState timerState;
        PowerManager.WakeLock _wakeLockScreenOn;
        System.Threading.Timer WakeTimer;
        public TimerExampleState dimTimerState;
        PowerManager.WakeLock _wakeLockCPU;
        /// <summary>
        /// Created in OnCreate and replaced with a fresh instance by the click-to-scan handler. Its
        /// interval is ContinuousTimeOut seconds and its Elapsed event is bound to StopScanning.
        /// </summary>
        public System.Timers.Timer pauseContinuiousScanningTimer;
        /// <summary>
        /// Rescan delay timer. It is recreated by the click-to-scan handler with interval
        /// ReScanDelay and Elapsed bound to ScanAgain.
        /// </summary>
        public System.Timers.Timer scannerTimer;
        public System.Timers.Timer clearScreenTimer;
        /// <summary>
        /// Request codes that identify results coming back to this activity.
        /// MANUAL_ENTRY_EDIT_CALLBACK_ID is the one passed when the ivAlert handler opens
        /// ManualEntryEditActivity with StartActivityForResult.
        /// </summary>
        public const int CAMERA_REQUEST_CODE = 55;
        public const int REPLACE_IMAGE_REQUEST_CODE = 65;
        public const int FREEPIC_REQUEST_CODE = 75;
        public const int MANUAL_ID_CALLBACK_ID = 3441;
        public const int MANUAL_ENTRY_EDIT_CALLBACK_ID = 842;
        public const int PASSPORT_SCAN_CALLBACK_ID = 5211;
        public const int EULA_CALLBACK_ID = 5399;
        EditText etAge;
        TextView tvNetworkPics;
        /// <summary>
        /// Raw sound resource IDs chosen in OnCreate by newDevice.SoundType. Rescan, tagged and
        /// tag-list sounds are the same in both sets; birthday, expired-ID and underage differ.
        /// </summary>
        public int sound_birthday;
        public int sound_expiredID;
        public int sound_rescan;
        public int sound_tagged;
        public int sound_underage;
        public int sound_taglist;
        Android.Locations.Location _currentLocation;
        Android.Locations.LocationManager _locationManager;
        string _locationProvider;
        /// <summary>
        /// Built only when NetConnect parses to true, using token so that tokenSource can cancel
        /// it. Constructing a Task this way leaves it in the Created state, and OnCreate does not
        /// start it.
        /// </summary>
        public Task transferTask;
        public CancellationTokenSource tokenSource;
        public CancellationToken token;
        /// <summary>
        /// Per-type lists of records to be sent to the server. Their element types mirror scans,
        /// customer status, tags, phone/email and photos.
        /// </summary>
        List<ScansToServer> scansToServer;
        List<CustStatusToServer> custStatusToServer;
        List<TagsToServer> tagsToServer;
        List<PhoneEmailToServer> phoneEmailsToServer;
        List<PhotoToServer> photosToServer;
        LinearLayout llTransferLayout;
        TextView txtTransferMax;
        TextView txtTransferCurrent;
        Button btnHideTransfer;
        ProgressBar transferProgress;
        public LimitCollection limitCollection;
        public Drawable previousDrawable;
        public AnimationDrawable sentryFlashingDrawable;
        public AnimationDrawable syncFlashingDrawable;
        public List<QuestionDisplay> questionDisplays;
        public Button submitSurvey;
        ProgressDialog progressdialog;
        AlertDialog initDialog;
        AlertDialog loadingDialog;
        MWBarcodeScanner.Scanner scanner;
        Button manualEntry;
        Button freepic;
        Button btnClear;
        Button btnBack;
        ImageButton btnCameraScan;
        ImageView btnAddCount;
        ImageView btnSubtractCount;
        TextView tvAge;
        System.Timers.Timer titleBarTimer;
        /// <summary>
        /// Static device identifier. It is Build.Serial unless that is null, empty or shorter than
        /// 10 characters, in which case RandomString(10) is used.
        /// </summary>
        public static string SerialNumber;

        /// <summary>
        /// Pulse animation for the sentry icon, built at the end of OnCreate. It scales the icon on
        /// both axes from 0.8 back to 1.
        /// </summary>
        ObjectAnimator scaleDown;

        /// <summary>
        /// Builds the whole screen in one pass. The order matters: the Device row must be loaded
        /// before the layout is chosen, and the views must exist before handlers and weights are
        /// applied.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // One outer try guards the whole setup. A failure anywhere, such as an empty Device
            // table or a missing view, is logged and ends the activity through Finish rather than
            // leaving a half-built screen.
            try
            {
                base.OnCreate(savedInstanceState);
                // Requests full screen and clears any flag that would force the status bar to
                // show.
                Window.AddFlags(WindowManagerFlags.Fullscreen);
                Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
                // Set before any handler is attached, because several handlers and timer callbacks
                // go through thisActivity instead of this.
                thisActivity = this;
                progressdialog = new ProgressDialog(this);
                firstRun = true;
                // Both timers exist from the start so the click-to-scan handler can Stop and
                // Dispose them without a null check.
                scannerTimer = new System.Timers.Timer();
                pauseContinuiousScanningTimer = new System.Timers.Timer();

                newDevice = new Device();
                var limits = HomeActivity.dbConnection.Table<LimitCollection>();
                var devices = HomeActivity.dbConnection.Table<Device>();
                // ElementAt(0) throws when the Device table is empty. The outer catch then logs
                // the error and finishes the activity.
                newDevice = devices.ElementAt(0);
                // When continuous scanning is allowed only in flipped orientation and
                // ScreenOrientation is false, continuous mode is turned off. Only the loaded
                // object changes; nothing here writes it back to the database.
                if (newDevice.OnlyContinuousScanWhenFlipped)
                    if (!newDevice.ScreenOrientation) newDevice.ContinuousScanMode = false;

                // With no stored limits a default LimitCollection is used, so limitCollection is
                // never null after this.
                if (limits.Count() > 0)
                    limitCollection = limits.ElementAt(0);
                else
                    limitCollection = new LimitCollection();
                // Layout precedence: the Play Store build wins, then lead capture, then the
                // standard layout. A lead-capture device in the Play Store build still gets the
                // Play Store layout, although the lead-capture field handlers below assume their
                // views exist.
                if (HomeActivity.isPlayStoreVersion)
                    SetContentView(Resource.Layout.content_contact_details_play_store);
                else if (newDevice.LeadCapture)
                {
                    SetContentView(Resource.Layout.content_contact_details_lead_capture);
                }
                else
                {
                    SetContentView(Resource.Layout.content_contact_details);
                }
                Android.Util.DisplayMetrics displayMetrics = this.Resources.DisplayMetrics;
                // Screen size in raw pixels, stored in fields for layout work elsewhere in the
                // class.
                Measuredwidth = Resources.DisplayMetrics.WidthPixels;
                Measuredheight = Resources.DisplayMetrics.HeightPixels;

                statusLayout = FindViewById<LinearLayout>(Resource.Id.status_layout);
                tvStatusMessage = FindViewById<TextView>(Resource.Id.tvStatusMessage);
                clickToScanLayout = FindViewById<LinearLayout>(Resource.Id.clickToScanLayout);
                tvClickToScan = FindViewById<TextView>(Resource.Id.tvClickToScan);
                alcIcon = FindViewById<ImageView>(Resource.Id.ivAlcoholIcon);
                alcIcon.SetImageResource(alcoholNotDrawable);
                tobIcon = FindViewById<ImageView>(Resource.Id.ivTobaccoIcon);
                tobIcon.SetImageResource(tobaccoNotDrawable);
                userPic1 = FindViewById<ImageView>(Resource.Id.ivProfilePic);
                userPic2 = FindViewById<ImageView>(Resource.Id.ivProfilePic2);
                
                tvTime = (TextView)FindViewById(Resource.Id.tvTime);
                tvBattery = (TextView)FindViewById(Resource.Id.tvBattery);
                ivWifi = (ImageView)FindViewById(Resource.Id.ivWifi);
                ivBattery = (ImageView)FindViewById(Resource.Id.ivBattery);
                // The title bar helper owns the clock, battery and Wi-Fi views.
                newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
                titleBarTimer = new System.Timers.Timer();
                // 10000 ms gives a refresh every 10 seconds. System.Timers raises Elapsed on a
                // pool thread, so the update is marshalled back with RunOnUiThread before it
                // touches views.
                titleBarTimer.Interval = 10000;
                titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery(newDevice.IDSentryEnabled));
                etAge = FindViewById<EditText>(Resource.Id.etAge);
                tvAge = FindViewById<TextView>(Resource.Id.tvAge);
                // Opens challenge questions only after a scan has set newCustomerScan and only
                // while DisableChallengeQuestions is false. The address, zip, state and month-day
                // birth values come from static fields of AndroidCrossPlatform.
                etAge.Click += delegate
                {
                    try
                    {
                        if (newCustomerScan != null && !newDevice.DisableChallengeQuestions)
                        {
                            ChallengeQuestionsActivity dialogFragment = ChallengeQuestionsActivity.NewInstance(AndroidCrossPlatform.AndroidCrossPlatform.Addr_DL, AndroidCrossPlatform.AndroidCrossPlatform.Zip_DL, AndroidCrossPlatform.AndroidCrossPlatform.State_DL, AndroidCrossPlatform.AndroidCrossPlatform.DobMMDD_DL);
                            dialogFragment.Show(FragmentManager, "ChallengeQuestionsActivity");
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                // Placeholder shown until a scan fills in an age.
                etAge.Text = "AGE";
                btnAddCount = FindViewById<ImageView>(Resource.Id.btnAddCount);
                // Boolean.Parse accepts only "True" or "False", ignoring case and surrounding
                // white space. Any other NetConnect value throws, and the catch shows the message.
                // Networked devices raise the shared count on the server; others change the local
                // card count.
                btnAddCount.Click += delegate
                {
                    try
                    {
                        if (Boolean.Parse(newDevice.NetConnect))
                        {
                            increaseScanCountOnNetwork();
                        }
                        else
                        {
                            modifyCardCount(false, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };

                btnSubtractCount = FindViewById<ImageView>(Resource.Id.btnSubtractCount);
                // The local path subtracts only while CardCount is above zero, so the on-device
                // count cannot go negative, for example a count of 0 stays 0. The network path has
                // no such check here.
                btnSubtractCount.Click += delegate
                {
                    try
                    {
                        if (Boolean.Parse(newDevice.NetConnect))
                        {
                            decreaseScanCountOnNetwork();
                        }
                        else
                        {
                            if (newDevice.CardCount > 0)
                                modifyCardCount(false, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };

                // TryParse leaves the flags false when the stored strings are null or not
                // "True"/"False", so an unset check hides its icon.
                Boolean.TryParse(newDevice.AlcoholAgeCheck, out alcoholEnabled);
                Boolean.TryParse(newDevice.TobaccoAgeCheck, out tobaccoEnabled);


                if (!alcoholEnabled)
                {
                    // Invisible, not Gone, so the icon keeps its space and the row layout does not
                    // shift.
                    alcIcon.Visibility = ViewStates.Invisible;
                }
                if (!tobaccoEnabled)
                {
                    tobIcon.Visibility = ViewStates.Invisible;
                }
                // Profile pictures start disabled so taps do nothing until other code enables
                // them.
                userPic1 = FindViewById<ImageView>(Resource.Id.ivProfilePic);
                userPic1.Enabled = false;
                userPic2 = FindViewById<ImageView>(Resource.Id.ivProfilePic2);
                userPic2.Enabled = false;
                btnCameraScan = FindViewById<ImageButton>(Resource.Id.btnCameraScan);
                // The handler is async because permission checks are awaited. Camera and storage
                // must both be granted before any picture is taken.
                btnCameraScan.Click += async delegate
                {
                    try
                    {                        
                        var cameraStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                        var extstoragewStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Storage);
                        var extstoragerStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Storage);
                        if(cameraStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted &&
                            extstoragerStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted &&
                            extstoragewStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                        {
                            // A picture is allowed only within 10 seconds of the last scan.
                            // Example: AddDate 12:00:05 and now 12:00:12 gives a cutoff of
                            // 12:00:02, which is earlier than AddDate, so TakeAPicture runs. At
                            // 12:00:20 the cutoff is 12:00:10, so the user is told a scan is
                            // required. An AddDate that DateTime.Parse cannot read throws and is
                            // shown by the catch.
                            if (newCustomerScan != null &&
                                newCustomerScan.AddDate != null &&
                                DateTime.Parse(newCustomerScan.AddDate) > DateTime.Now.AddSeconds(-10))
                            {
                                TakeAPicture();                                
                            }
                            else
                            {
                                if(newCustomerScan != null) Android.Util.Log.Info("Scanning", "Add Date " + newCustomerScan.AddDate + " Seconds Ago " + DateTime.Now.AddSeconds(-10));
                                string content = "To turn this feature on, the app must have a successful ID scan first.";
                                ShowMessage("Scan Required", content);
                                return;
                            }
                        }
                        else
                        {
                            // When the user has turned off asking again for both camera and
                            // storage, a request would show nothing, so manual instructions are
                            // shown instead.
                            if (Utils.HasUserDisabledAskAgain(PermissionType.Camera, this) &&
                                Utils.HasUserDisabledAskAgain(PermissionType.Storage, this))
                            {
                                string content = "To continue, please do the following: Go into the Menu > Setup > Privacy and deselect the radio button next to the Camera and Storage and their permissions. " +
                                    "Then return to this screen after you have done that";
                                ShowMessage(GetString(Resource.String.permissions_required), content);
                                return;
                            }
                            // Storage is requested before camera. The handler then ends, so a
                            // picture is taken only on a later tap once both are granted.
                            await CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Storage);
                            await CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Camera);
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };

                btnLaserScan = FindViewById<ImageButton>(Resource.Id.btnLaserScan);
                // Touch events on the laser button go to this activity's IOnTouchListener
                // implementation rather than a click handler, so press and release can be told
                // apart.
                btnLaserScan.SetOnTouchListener(this);
                btnClear = FindViewById<Button>(Resource.Id.btnClear);
                btnClear.Click += delegate
                {
                    try
                    {
                        ClearScreen();
                    }
                    catch (Exception ex)
                    {
                        // Clear failures are reported twice, as a toast and as a message dialog.
                        Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                        ShowMessage(ex.Message);
                    }
                };
                btnBack = FindViewById<Button>(Resource.Id.btnBack);
                btnBack.Click += delegate
                {
                    try
                    {
                        Finish();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                ivAlert = FindViewById<ImageView>(Resource.Id.ivAlert);
                // Keeps the layout's initial alert image in the public previousDrawable field.
                previousDrawable = ivAlert.Drawable;
                btnTag = FindViewById<Button>(Resource.Id.btnTag);
                // Tagging starts disabled. It is enabled below only if a scan is already held when
                // the activity is created.
                btnTag.Enabled = false;
                // Premium gating comes first. With the feature unlocked and pin protection on,
                // TagEditorActivity opens only if the PincodeFragment callback reports true; a
                // wrong pin shows a toast. Both paths need newCustStatus and newCustomerScan and
                // pass the customer ID and scan AddDate.
                btnTag.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        if (!HomeActivity.Feature_Tagging)
                        {
                            ShowMessage(this, "Tagging is a premium feature. Please contact Velrator if you would like to unlock this feature. Our phone number is 800-555-0100.");
                        }
                        else if (newDevice.PincodeProtectTagging)
                        {
                            PincodeFragment dialogFragment = new PincodeFragment(dialogResult =>
                            {
                                if (dialogResult)
                                {
                                    if (newCustStatus != null && newCustomerScan != null)
                                    {
                                        Intent tagIntent = new Intent(this, typeof(TagEditorActivity));
                                        tagIntent.PutExtra("CustomerID", newCustStatus.CustomerID);
                                        tagIntent.PutExtra("AddDate", newCustomerScan.AddDate);
                                        photoScan = true;
                                        StartActivity(tagIntent);
                                    }
                                }
                                else { Toast.MakeText(this, "Incorrect pin", ToastLength.Short).Show(); }
                            });
                            dialogFragment.Show(FragmentManager, "Stuff");
                        }
                        else
                        {
                            if (newCustStatus != null && newCustomerScan != null)
                            {
                                Intent tagIntent = new Intent(this, typeof(TagEditorActivity));
                                tagIntent.PutExtra("CustomerID", newCustStatus.CustomerID);
                                tagIntent.PutExtra("AddDate", newCustomerScan.AddDate);
                                photoScan = true;
                                StartActivity(tagIntent);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                btnEmailPhone = FindViewById<Button>(Resource.Id.btnEmailPhone);
                btnEmailPhone.Enabled = false;
                // Needs only newCustStatus. It passes the customer ID and name to
                // EmailPhoneEditorActivity.
                btnEmailPhone.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        if (newCustStatus != null)
                        {
                            Intent tagIntent = new Intent(this, typeof(EmailPhoneEditorActivity));
                            tagIntent.PutExtra("CustomerID", newCustStatus.CustomerID);
                            tagIntent.PutExtra("FirstName", newCustStatus.FirstName);
                            tagIntent.PutExtra("LastName", newCustStatus.LastName);
                            photoScan = true;
                            StartActivity(tagIntent);
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                // With signatures enabled, the same button also leads to signature capture, so its
                // label says so.
                if (newDevice.SignatureEnabled)
                {
                    btnEmailPhone.Text = "Sign/Ph/Em";
                }
                tvCount = (TextView)FindViewById(Resource.Id.tvCount);
                tvGlobalCount = (TextView)FindViewById(Resource.Id.tvGlobalCount);
                llTransferLayout = FindViewById<LinearLayout>(Resource.Id.transferStatusLayout);
                alcIcon.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        if (AgeVerifier != null)
                        {
                            Toast.MakeText(this, "Primary Age set to " + AgeVerifier.AlcoholAge, ToastLength.Short).Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                tobIcon.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        if (AgeVerifier != null)
                        {
                            Toast.MakeText(this, "Secondary Age set to " + AgeVerifier.TobaccoAge, ToastLength.Short).Show();
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                sentryIcon = FindViewById<ImageView>(Resource.Id.ivIDSentry);
                // Opens the ID sentry dialog with the current result. When it closes and
                // CurrentIDSentryResult is below -1, the icon is reset whichever way the dialog
                // ended. It turns blue only if the Wi-Fi level is non-zero, IDSentryEnabled is
                // true and doNotSaveData is false. Example: result -2 and Wi-Fi level 3 on an
                // enabled device gives blue; Wi-Fi level 0 gives grey.
                sentryIcon.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        IDSentryFragment dialogFragment = new IDSentryFragment(this, dialogResult =>
                        {
                            if (dialogResult)
                            {
                                if (CurrentIDSentryResult < -1)
                                {
                                    Int32 level = Utils.GetWifiLevel((Android.Net.Wifi.WifiManager)GetSystemService("wifi"));
                                    if ((!(level != 0 && newDevice.IDSentryEnabled == true)) || doNotSaveData == true)
                                        thisActivity.sentryIcon.SetImageResource(thisActivity.sentryGreyDrawable);
                                    else
                                        thisActivity.sentryIcon.SetImageResource(thisActivity.sentryBlueDrawable);
                                }
                            }
                            else
                            {
                                if (CurrentIDSentryResult < -1)
                                {
                                    Int32 level = Utils.GetWifiLevel((Android.Net.Wifi.WifiManager)GetSystemService("wifi"));
                                    if ((!(level != 0 && newDevice.IDSentryEnabled == true)) || doNotSaveData == true)
                                        thisActivity.sentryIcon.SetImageResource(thisActivity.sentryGreyDrawable);
                                    else
                                        thisActivity.sentryIcon.SetImageResource(thisActivity.sentryBlueDrawable);
                                }
                            }
                        });
                        // Must be set before Show so the fragment has the result when it builds
                        // its view.
                        dialogFragment.IDSentryTestValidity = CurrentIDSentryResult;
                        dialogFragment.Show(thisActivity.FragmentManager, "Stuff");
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                // Tapping the scan prompt collapses it to zero height, stops the hardware scan and
                // restarts both timers. The prompt's existing LayoutParameters must be
                // LinearLayout.LayoutParams; a null value returns early and another type throws
                // into the catch.
                clickToScanLayout.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        LinearLayout.LayoutParams currentViewLayout = (LinearLayout.LayoutParams)clickToScanLayout.LayoutParameters;
                        if (currentViewLayout == null)
                            return;
                        currentViewLayout = new LinearLayout.LayoutParams(
                                                LinearLayout.LayoutParams.MatchParent,
                                                0,
                                                0);
                        clickToScanLayout.LayoutParameters = currentViewLayout;
                        sm.StopScan();
                        thisActivity.scannerTimer.Stop();
                        thisActivity.scannerTimer.Dispose();
                        // Each timer is replaced by a new instance rather than reused. The -=
                        // before += means ScanAgain and StopScanning are attached only once even
                        // if this code runs again on the same timer.
                        thisActivity.scannerTimer = new System.Timers.Timer();
                        thisActivity.scannerTimer.Start();
                        thisActivity.scannerTimer.Interval = thisActivity.newDevice.ReScanDelay;
                        thisActivity.scannerTimer.Enabled = true;
                        thisActivity.scannerTimer.Elapsed -= new ElapsedEventHandler(thisActivity.ScanAgain);
                        thisActivity.scannerTimer.Elapsed += new ElapsedEventHandler(thisActivity.ScanAgain);
                        thisActivity.pauseContinuiousScanningTimer.Elapsed -= new ElapsedEventHandler(thisActivity.Move);
                        thisActivity.pauseContinuiousScanningTimer.Stop();
                        thisActivity.pauseContinuiousScanningTimer.Dispose();
                        thisActivity.pauseContinuiousScanningTimer = new System.Timers.Timer();
                        thisActivity.pauseContinuiousScanningTimer.Start();
                        // ContinuousTimeOut is in seconds and Interval in milliseconds. For
                        // example, 30 becomes 30000 ms before StopScanning fires.
                        thisActivity.pauseContinuiousScanningTimer.Interval = thisActivity.newDevice.ContinuousTimeOut * 1000;
                        thisActivity.pauseContinuiousScanningTimer.Enabled = true;
                        thisActivity.pauseContinuiousScanningTimer.Elapsed -= new ElapsedEventHandler(thisActivity.StopScanning);
                        thisActivity.pauseContinuiousScanningTimer.Elapsed += new ElapsedEventHandler(thisActivity.StopScanning);
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                tvNetworkPics = (TextView)FindViewById(Resource.Id.tvNetworkPics);
                txtTransferMax = (TextView)FindViewById(Resource.Id.txtTransferMax);
                txtTransferCurrent = (TextView)FindViewById(Resource.Id.txtTransferCurrent);
                btnHideTransfer = (Button)FindViewById(Resource.Id.btnHideTransfer);
                btnHideTransfer.Click += (object a, System.EventArgs b) =>
                {
                    try
                    {
                        hideTransferWindow();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.Message);
                    }
                };
                transferProgress = (ProgressBar)FindViewById(Resource.Id.transferProgress);
                tvCount.Text = newDevice.CardCount.ToString();
                // The free-pic, passport and manual-entry buttons exist only outside the Play
                // Store layout.
                if (!HomeActivity.isPlayStoreVersion)
                {
                    freepic = FindViewById<Button>(Resource.Id.btnFreepic);
                    if (newDevice.PassportOverFreePic)
                    {
                        // Checks whether any installed activity answers the passport-scanner
                        // intent action. If none does, the button falls back to a free picture, so
                        // it never launches an intent nobody can handle.
                        string status = "com.idscanner.almelinmrz.LaunchPassportScanner";
                        Intent intentPPScanner = new Intent();
                        intentPPScanner.SetAction(status);
                        PackageManager pm = PackageManager;
                        IList<ResolveInfo> list = pm.QueryIntentActivities(intentPPScanner, 0);
                        if (list.Count() == 0)
                        {
                            freepic.Text = "Free Pic";
                            freepic.Click += TakeAFreePicture;
                        }
                        else
                        {
                            freepic.Text = "Passport";
                            freepic.Click += ScanPassport;
                        }
                    }
                    else
                    {
                        freepic.Text = "Free Pic";
                        freepic.Click += TakeAFreePicture;
                    }
                    manualEntry = FindViewById<Button>(Resource.Id.btnManual);
                    manualEntry.Click += StartManualEntry;
                }
                // Loads the drawable sets that later status updates swap into the icons.
                SetAgeVerificationDrawables();
                SetIDSentryDrawables();
                SetLeafLogixDrawables();
                // The sync logo resource must be an animation-list, because the result is cast to
                // AnimationDrawable.
                syncFlashingDrawable = (AnimationDrawable)Resources.GetDrawable(Resource.Drawable.Sync_Logo);
                // Networked devices get an alert icon that also pushes queued data and a
                // cancellable transfer task. Offline devices get only the edit action and lose the
                // global count.
                if (Boolean.Parse(newDevice.NetConnect))
                {
                    ivAlert.Click += (object a, System.EventArgs b) =>
                    {
                        // When the shown record is editable, the icon opens the manual-entry
                        // editor with name and birth date and expects a result under
                        // MANUAL_ENTRY_EDIT_CALLBACK_ID. Otherwise it rechecks the network and
                        // either loads data to send or explains that scans stay offline.
                        if (editable)
                        {
                            Intent manualEntryEdit = new Intent(this, typeof(ManualEntryEditActivity));
                            manualEntryEdit.PutExtra("FirstName", newCustStatus.FirstName);
                            manualEntryEdit.PutExtra("LastName", newCustStatus.LastName);
                            manualEntryEdit.PutExtra("DOB", newCustStatus.DOB);
                            StartActivityForResult(manualEntryEdit, MANUAL_ENTRY_EDIT_CALLBACK_ID);
                        }
                        else
                        {
                            checkNetworkStatus(false);
                            try
                            {
                                if (connectedToNetwork)
                                {
                                    LoadDataToSendToServer();
                                }
                                else
                                {
                                    string content = "Unable to connect with the server." +
                                        "\n\nAll scans will be stored offline until a successful connection." +
                                        "\n\nPlease check your network settings by going to the Main Menu->" +
                                        "\nSetup->" +
                                        "\nConfiguration->" +
                                        "\nAdvanced" +
                                        "\n->Connect Network" +
                                        "\n\nIf the issue continues contact your Network Administrator or Velrator.";
                                    ShowNetworkDisconnectedMessage(this, content);
                                }
                            }
                            catch (Exception ex)
                            {
                                ShowMessage(ex.Message);
                            }
                        }
                    };
                    tokenSource = new CancellationTokenSource();
                    token = tokenSource.Token;
                    transferTask = new Task(async () => { await checkForOtherMulipleScansToSend(token); }, token);
                }
                else
                {
                    ((LinearLayout.LayoutParams)tvCount.LayoutParameters).Weight = 10;
                    ((LinearLayout.LayoutParams)tvGlobalCount.LayoutParameters).Weight = 0;
                    tvGlobalCount.Visibility = ViewStates.Gone;
                    ivAlert.Click += (object a, System.EventArgs b) =>
                    {
                        if (editable)
                        {
                            Intent manualEntryEdit = new Intent(this, typeof(ManualEntryEditActivity));
                            manualEntryEdit.PutExtra("FirstName", newCustStatus.FirstName);
                            manualEntryEdit.PutExtra("LastName", newCustStatus.LastName);
                            manualEntryEdit.PutExtra("DOB", newCustStatus.DOB);
                            StartActivityForResult(manualEntryEdit, MANUAL_ENTRY_EDIT_CALLBACK_ID);
                        }
                    };
                }


                // In lead-capture mode, tapping any name, gender, birth-date or address field
                // hides the soft keyboard.
                if (newDevice.LeadCapture)
                {
                    TextView FirstName = (TextView)FindViewById(Resource.Id.tvFirstName);
                    FirstName.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                    EditText etFirstName = (EditText)FindViewById(Resource.Id.etFirstName);
                    etFirstName.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                    EditText etLastName = (EditText)FindViewById(Resource.Id.etLastName);
                    etLastName.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                    EditText etGender = (EditText)FindViewById(Resource.Id.etGender);
                    etGender.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                    EditText etBirthdate = (EditText)FindViewById(Resource.Id.etBirthDate);
                    etBirthdate.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                    EditText etaddress1 = (EditText)FindViewById(Resource.Id.etAddress1);
                    etaddress1.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                    EditText eTAddress2 = (EditText)FindViewById(Resource.Id.etAddress2);
                    eTAddress2.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            HideKeyboard();
                        }
                        catch (Exception ex)
                        {
                            ShowMessage(ex.Message);
                        }
                    };
                }
                // Only true if a scan was already held when the activity was created. In that case
                // tagging and email/phone are enabled at once and the first name is filled in.
                if (newCustomerScan != null)
                {
                    btnEmailPhone.Enabled = true;
                    btnTag.Enabled = true;

                    SetText(Resource.Id.etFirstName, newCustomerScan.FirstName);
                }
                scanner = new MWBarcodeScanner.Scanner(this);

                // The hardware scanner is tried only outside the Play Store build.
                // SetOutScanMode(0) and ScanLaserMode 8 set up output and continuous laser
                // scanning, and the scanner is opened only if not already open.
                if (!HomeActivity.isPlayStoreVersion)
                {
                    try
                    {
                        sm = new ScanDevice();
                        sm.SetOutScanMode(0);
                        sm.ScanLaserMode = 8;//sets to continuous scanning mode
                        if (!sm.IsScanOpened)
                            sm.OpenScan();
                        hideTransferWindow();

                    }
                    catch (Exception ex)
                    {
                        // With no hardware scanner, the laser button is given zero weight and the
                        // camera button weight 1.2, so the camera takes its space. The custom
                        // decoder then handles scanning.
                        Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                        ImageButton curBtn = FindViewById<ImageButton>(Resource.Id.btnLaserScan);
                        ((LinearLayout.LayoutParams)curBtn.LayoutParameters).Weight = 0;
                        ImageButton curBtn2 = FindViewById<ImageButton>(Resource.Id.btnCameraScan);
                        ((LinearLayout.LayoutParams)curBtn2.LayoutParameters).Weight = 1.2f;
                        customDecoderInit();
                    }
                }
                else
                {//5.0 devices that don't have ZSM/ZSX
                    // The Play Store build has no hardware scanner and forces NetMode to "True" in
                    // memory.
                    newDevice.NetMode = "True";
                    hideTransferWindow();
                }

                // Only the exact string "System" picks the system sound set; any other value,
                // including null, uses the alternate set.
                if (newDevice.SoundType == "System")
                {
                    sound_birthday = Resource.Raw.Bday;
                    sound_expiredID = Resource.Raw.Id_expired;
                    sound_rescan = Resource.Raw.ReScan;
                    sound_tagged = Resource.Raw.Tagged;
                    sound_underage = Resource.Raw.Underage;
                    sound_taglist = Resource.Raw.TagList;
                }
                else
                {
                    sound_birthday = Resource.Raw.Birthday;
                    sound_expiredID = Resource.Raw.ExpiredID;
                    sound_rescan = Resource.Raw.ReScan;
                    sound_tagged = Resource.Raw.Tagged;
                    sound_underage = Resource.Raw.UnderAge;
                    sound_taglist = Resource.Raw.TagList;
                }
                // Runs after the views exist because it may update icons. The argument here is
                // true, while the alert handler passes false.
                checkNetworkStatus(true);
                try
                {
                    Boolean.TryParse(newDevice.DoNotSaveData, out doNotSaveData);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                }
                // The location manager is set up only when GetLocation parses to true; an
                // unparseable value counts as false.
                Boolean.TryParse(newDevice.GetLocation, out bool gpsEnabled);
                if (gpsEnabled)
                    InitializeLocationManager();
                // Lead-capture devices load their survey questions and then wire the survey submit
                // action, in that order.
                if (newDevice.LeadCapture)
                {
                    LoadLeadCapture();
                    SubmitSurvey();
                }
                if (!newDevice.DisableChallengeQuestions)
                    Toast.MakeText(this, "Tap the Age after a scan to see Challenge Questions", ToastLength.Short).Show();

                // OnlineCheck decides whether the sentry icon is shown. Both branches give the age
                // row a total weight of 5: sentry 2 plus age 3, or age 3.5 plus age label 1.5.
                if (newDevice.OnlineCheck)
                {
                    ((LinearLayout.LayoutParams)sentryIcon.LayoutParameters).Weight = 2;
                    ((LinearLayout.LayoutParams)etAge.LayoutParameters).Weight = 3;
                    ((LinearLayout.LayoutParams)tvAge.LayoutParameters).Weight = 0;
                }
                else
                {
                    ((LinearLayout.LayoutParams)sentryIcon.LayoutParameters).Weight = 0;
                    ((LinearLayout.LayoutParams)etAge.LayoutParameters).Weight = 3.5f;
                    ((LinearLayout.LayoutParams)tvAge.LayoutParameters).Weight = 1.5f;
                }
                Boolean.TryParse(newDevice.NetConnect, out isNetConnected);
                // A serial that is null, empty or shorter than 10 characters is replaced with a
                // random 10-character string, so SerialNumber always has at least 10 characters
                // after this.
                SerialNumber = Build.Serial;
                if (String.IsNullOrEmpty(SerialNumber) || SerialNumber.Length < 10)
                {
                    SerialNumber = RandomString(10);
                }
                // Animates sentryIcon's scaleX and scaleY from 0.8 to 1. It is only built here,
                // not started.
                scaleDown = ObjectAnimator.OfPropertyValuesHolder(thisActivity.sentryIcon,
                PropertyValuesHolder.OfFloat("scaleX", 0.8f, 1f),
                PropertyValuesHolder.OfFloat("scaleY", 0.8f, 1f));
            }
            catch (Exception ex)
            {
                // Uses the exception message as both the log tag and the text, then closes the
                // screen.
                Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                Finish();
            }
        }
    }
}
