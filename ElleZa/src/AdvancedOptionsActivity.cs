/*
 * Shows an advanced settings screen whose toggles, spinners and buttons read and write one Device
 * record through the SQLite connection held in HomeActivity.dbConnection. OnCreate loads the first
 * Device row, or a fresh Device when the table is empty, sets the toggles and spinners from it,
 * and wires handlers that copy each new value into newDevice and then call a matching update
 * method. Each update method inserts the whole newDevice when the table is empty and otherwise
 * runs an UPDATE of its one column. Several toggles also open a dialog fragment or another
 * activity, and the network toggle changes only through the result returned by
 * NetworkLoginActivity. The screen also exports or deletes quantity-tracker rows, imports a tag
 * list from a CSV file, and refreshes the title bar from a timer that runs between OnResume and
 * OnPause.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Android.Content.PM;
using SQLite.Net;
using System.IO;
using System.Net.NetworkInformation;
using static Java.Util.Jar.Attributes;
using BrabeNex;
using Java.IO;
using static Android.Telephony.CarrierConfigManager;
using Java.Util;

namespace ElleZa
{
    /// <summary>
    /// Activity that keeps the working copy of the settings (newDevice) and references to its
    /// views. The persisted values live in the Device table, so the in-memory state only has to
    /// last for one instance of the screen.
    /// </summary>
    [Activity(Label = "Home", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class AdvancedOptionsActivity : Activity
    {
        /// <summary>
        /// Title-bar views. OnCreate hands them to TokenTitleBar, which updates them on resume and
        /// on every timer tick.
        /// </summary>
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        TokenTitleBar newTitleBar;
        /// <summary>
        /// Buttons for the dialogs and for navigation. autoDeleteButton is also enabled or disabled
        /// to follow the network connection state, and changePincodeButton is only looked up when
        /// HomeActivity.isPlayStoreVersion is false, so it stays null in that build.
        /// </summary>
        Button autoDeleteButton;
        Button changePincodeButton;
        Button importTagListButton;
        Button viewTaggedUsersButton;
        Button autoExportButton;
        Button backButton;

        /// <summary>
        /// Opens EditTagMatchingFragment. It has no stored state of its own on this screen.
        /// </summary>
        Button btnEditTagMatching;

        /// <summary>
        /// Spinners for the primary age type, the secondary age type and the auto clear screen
        /// delay. Their selection handlers write straight to the database with no separate save
        /// step.
        /// </summary>
        Spinner primaryAgeType;
        Spinner secondaryAgeType;
        Spinner spinnerClearScreen;
        /// <summary>
        /// Most of these toggles mirror one Device column each. togglePincodeProtectData and
        /// toggleEnableCamera are only found and wired when HomeActivity.isPlayStoreVersion is
        /// false, so they stay null in that build.
        /// </summary>
        ToggleButton toggleAutoUpdateBannedVIP;
        ToggleButton toggleEnableCamera;
        ToggleButton toggleGetLocation;
        ToggleButton toggleLimitCollection;
        ToggleButton toggleNetworkConnect;
        ToggleButton togglePincodeProtectData;
        ToggleButton togglePassportOverFreePic;
        ToggleButton toggleUseForLeadCapture;
        ToggleButton toggleUseEnhancedOnlineCheck;
        ToggleButton toggleEnableLocationChecker;
        ToggleButton toggleEnableQuantityTracker;
        ToggleButton toggleSignatureEnabled;
        ToggleButton toggleGrandfatherPrimaryAge;
        ToggleButton toggleGrandfatherSecondaryAge;
        ToggleButton toggleDisableChallengeQuestions;
        ToggleButton toggleSaveMRZEntirePic;
        ToggleButton togglePincodeProtectTagging;
        ToggleButton toggleKioskMode;
        ToggleButton toggleEnableScreenFlip;
        ToggleButton toggleContinuousScanMode;
        ToggleButton toggleDontPlayHappyBirthday;
        ToggleButton toggleOnlyContinuousScanWhenFlipped;

        /// <summary>
        /// Opens the Export/Delete/Cancel menu for QuantityTracker rows.
        /// </summary>
        Button btnQuantityOptions;
        /// <summary>
        /// Checked stands for SoundType "Voice" and unchecked for "System".
        /// </summary>
        ToggleButton soundTypeToggle;

        /// <summary>
        /// Working copy of the settings. Each handler first changes a field here and then calls an
        /// update method that persists that field, so newDevice must be assigned before any handler
        /// can run.
        /// </summary>
        Device newDevice;

        // Needs to be unique for each event which displays a Fragment
        const int NETWORK_CALLBACK_ID = 2345;

        /// <summary>
        /// Last confirmed connection state. The network click handler puts the toggle back to this
        /// value, so only OnActivityResult changes both it and the toggle.
        /// </summary>
        bool isConnectedToNetwork = false;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread. It is created in OnCreate,
        /// started in OnResume, stopped in OnPause and disposed in OnDestroy.
        /// </summary>
        System.Timers.Timer titleBarTimer;

        /// <summary>
        /// Builds the screen in one pass. It picks the layout, sets up the title bar and the timer,
        /// loads the settings row and then wires each control in turn. Two nested try blocks turn
        /// failures into toasts. An exception in either block skips every step after it, so the
        /// controls that come later stay unwired.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            try
            {
                // The layout is chosen by HomeActivity.isPlayStoreVersion. The same flag later
                // decides whether the pincode button, the pincode data toggle and the camera
                // toggle get wired.
                if (HomeActivity.isPlayStoreVersion)
                    SetContentView(Resource.Layout.Advanced_Options_Activity_Light_PlayStore);
                else
                    SetContentView(Resource.Layout.Advanced_Options_Activity_Light);

                //Initial title bar to updaet time, battery, wifi
                tvTime = (TextView)FindViewById(Resource.Id.tv_time);
                tvBattery = (TextView)FindViewById(Resource.Id.tv_battery);
                ivWifi = (ImageView)FindViewById(Resource.Id.iv_wifi);
                ivBattery = (ImageView)FindViewById(Resource.Id.iv_battery);
                newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

                // The timer is only created here. It does not tick until OnResume starts it.
                titleBarTimer = new System.Timers.Timer();
                titleBarTimer.Interval = 10000; // 10 seconds
                // Views may only be touched on the UI thread and Elapsed runs on a pool thread, so
                // the refresh is posted with RunOnUiThread.
                titleBarTimer.Elapsed += (sender, e) => { RunOnUiThread(() => newTitleBar.updateTimeandBattery()); };

                // Hides the status bar. Clearing ForceNotFullscreen keeps that flag from
                // overriding Fullscreen.
                Window.AddFlags(WindowManagerFlags.Fullscreen);
                Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

                // With an empty table this fresh Device stays the working copy, and the first
                // update method that runs inserts it whole, with its default values for every
                // other column.
                newDevice = new Device();
                try
                {
                    // Only the first row is read. The UPDATE statements in the update methods have
                    // no WHERE clause, so any extra Device rows receive the same column values as
                    // the first.
                    TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
                    if (devices.Count() > 0)
                    {
                        newDevice = devices.ElementAt(0);
                    }

                    // Besides opening the dialog, this button is enabled only while the device is
                    // not connected. The network click handler and OnActivityResult set that
                    // state.
                    autoDeleteButton = (Button)FindViewById(Resource.Id.autoDeleteButton);
                    autoDeleteButton.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            // Each click creates a new fragment instance and shows it under the
                            // tag "autodeletedialog".
                            AutoDeletionFragment pinFragment = AutoDeletionFragment.NewInstance();
                            pinFragment.Show(FragmentManager, "autodeletedialog");
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    autoExportButton = (Button)FindViewById(Resource.Id.autoExportButton);
                    autoExportButton.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            AutoExportFragment pinFragment = AutoExportFragment.NewInstance();
                            pinFragment.Show(FragmentManager, "autoexportialog");
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    btnEditTagMatching = (Button)FindViewById(Resource.Id.btnEditTagMatching);
                    btnEditTagMatching.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            EditTagMatchingFragment tagFragment = EditTagMatchingFragment.NewInstance();
                            tagFragment.Show(FragmentManager, "edittagmatching");
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    toggleEnableLocationChecker = (ToggleButton)FindViewById(Resource.Id.toggleEnableLocationChecker);
                    toggleEnableLocationChecker.Checked = newDevice.EnableLocationChecker;
                    // On a click the new state is persisted before LocationCheckerList opens, so
                    // that activity starts with the setting already stored as on. Turning the
                    // toggle off only persists the change.
                    toggleEnableLocationChecker.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.EnableLocationChecker = toggleEnableLocationChecker.Checked;
                            updateEnableLocationChecker();

                            if (toggleEnableLocationChecker.Checked)
                            {
                                //update locaiton list
                                Intent newActivity = new Intent(this, typeof(LocationCheckerList));
                                this.StartActivity(newActivity);
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    toggleEnableQuantityTracker = (ToggleButton)FindViewById(Resource.Id.toggleEnableQuantityTracker);
                    toggleEnableQuantityTracker.Checked = newDevice.TrackQuantity;
                    toggleEnableQuantityTracker.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            // The value is stored as true before the dialog appears. A cancel then
                            // reverts it, as the comment below describes.
                            newDevice.TrackQuantity = toggleEnableQuantityTracker.Checked;
                            updateEnableQuantityTracker();

                            // If the quantity dialog is cancelled, its Cancel writes false to the
                            // database and OnDialogClosed unchecks the toggle.
                            if (toggleEnableQuantityTracker.Checked)
                            {
                                QuantityFragment fragment = QuantityFragment.NewInstance();
                                // OnDialogClosed is subscribed before Show so that it cannot miss
                                // the close event.
                                fragment.DialogClosed += OnDialogClosed;
                                fragment.Show(FragmentManager, "quantityfragment");
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    btnQuantityOptions = (Button)FindViewById(Resource.Id.btnQuantityOptions);
                    // The menu opens whether or not quantity tracking is enabled. Export and
                    // delete act on the stored rows regardless of the toggle.
                    btnQuantityOptions.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            ShowQuantityOptionsMenu();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    //prevent user from changing pincode for play store version
                    if (!HomeActivity.isPlayStoreVersion)
                    {
                        changePincodeButton = (Button)FindViewById(Resource.Id.changePincodeButton);
                        changePincodeButton.Click += (object a, System.EventArgs b) =>
                        {
                            try
                            {
                                ChangePincodeFragment pincodeFragment = ChangePincodeFragment.NewInstance();
                                pincodeFragment.Show(FragmentManager, "pincodedialog");
                            }
                            catch (Exception err)
                            {
                                Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                            }
                        };
                    }

                    importTagListButton = (Button)FindViewById(Resource.Id.importTagListButton);
                    importTagListButton.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            // The message tells the user where to put the file and what its
                            // columns are. Import calls the static ImportBanList with this
                            // activity as the context for its toasts. Cancel only closes the
                            // dialog.
                            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
                            builder.SetMessage("To import a tag list, place the Banned_VIP.csv file in the Documents/ElleZa folder. The file should have the column format: Last Name, First Name, IDNumber, Date of Birth(MMDDYYYY), Tag Code. Do not put column header names.");
                            builder.SetPositiveButton("Import", delegate {
                                ImportBanList(this);
                            });
                            builder.SetNegativeButton("Cancel", delegate {
                            });
                            builder.Show();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }

                    };

                    viewTaggedUsersButton = (Button)FindViewById(Resource.Id.viewTaggedUsersButton);
                    viewTaggedUsersButton.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            // Opens TaggedUsersActivity as a normal activity and expects no result
                            // back.
                            Intent newActivity = new Intent(this, typeof(TaggedUsersActivity));
                            this.StartActivity(newActivity);
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                    soundTypeToggle = (ToggleButton)FindViewById(Resource.Id.soundTypeToggle);
                    // Any SoundType other than "System", null included, shows the toggle as
                    // checked. After the first click the stored value is always either "Voice" or
                    // "System".
                    if (newDevice.SoundType == "System")
                    {
                        soundTypeToggle.Checked = false;
                    }
                    else
                    {
                        soundTypeToggle.Checked = true;
                    }

                    soundTypeToggle.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            if (soundTypeToggle.Checked)
                            {
                                newDevice.SoundType = "Voice";
                            }
                            else
                            {
                                newDevice.SoundType = "System";
                            }
                            UpdateSoundType();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    // The stored string goes through bool.TryParse, and the out variable is always
                    // overwritten, so the toggle's state from the layout is discarded. "True" or
                    // "true" gives checked, while null, "" or any other text gives unchecked. A
                    // click stores Checked.ToString(), which is "True" or "False".
                    toggleAutoUpdateBannedVIP = (ToggleButton)FindViewById(Resource.Id.toggleAutoUpdateBannedVIP);
                    bool isActiveAB = toggleAutoUpdateBannedVIP.Checked;
                    bool isSaveItemAB = bool.TryParse(newDevice.AutoCheckBannedVIP, out isActiveAB);
                    toggleAutoUpdateBannedVIP.Checked = isActiveAB;
                    toggleAutoUpdateBannedVIP.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.AutoCheckBannedVIP = toggleAutoUpdateBannedVIP.Checked.ToString();
                            updateAutoCheckBannedVIP();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };
                    // The pincode data toggle and the camera toggle are looked up and wired only
                    // for the non-PlayStore build.
                    if (!HomeActivity.isPlayStoreVersion)
                    {
                        togglePincodeProtectData = (ToggleButton)FindViewById(Resource.Id.togglePincodeProtectData);
                        bool isItemPP = togglePincodeProtectData.Checked;
                        // PincodeProtectData is a bool column, so the value is used directly with
                        // no parsing.
                        togglePincodeProtectData.Checked = newDevice.PincodeProtectData;
                        togglePincodeProtectData.Click += (object a, System.EventArgs b) =>
                        {
                            try
                            {
                                newDevice.PincodeProtectData = togglePincodeProtectData.Checked;
                                updatePincodeProtectData();
                            }
                            catch (Exception err)
                            {
                                Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                            }
                        };


                        // This toggle reads and writes the NetMode column. It uses the same
                        // "True"/"False" string round trip as the auto-update toggle above.
                        toggleEnableCamera = (ToggleButton)FindViewById(Resource.Id.toggleEnableCamera);
                        bool isItemNM = toggleEnableCamera.Checked;
                        bool isSaveItem1 = bool.TryParse(newDevice.NetMode, out isItemNM);
                        toggleEnableCamera.Checked = isItemNM;
                        toggleEnableCamera.Click += (object a, System.EventArgs b) =>
                        {
                            try
                            {
                                newDevice.NetMode = toggleEnableCamera.Checked.ToString();
                                updateEnableCamera();
                            }
                            catch (Exception err)
                            {
                                Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                            }
                        };
                    }

                    // GetLocation is stored as a string and parsed the same way: an unparsable or
                    // null value shows unchecked.
                    toggleGetLocation = (ToggleButton)FindViewById(Resource.Id.toggleGetLocation);
                    bool isItemGL = toggleGetLocation.Checked;
                    bool isSaveItem2 = bool.TryParse(newDevice.GetLocation, out isItemGL);
                    toggleGetLocation.Checked = isItemGL;
                    toggleGetLocation.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.GetLocation = toggleGetLocation.Checked.ToString();
                            updateGetLocation();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleLimitCollection = (ToggleButton)FindViewById(Resource.Id.toggleLimitCollection);
                    bool isItemLC = toggleLimitCollection.Checked;
                    bool isSaveItem3 = bool.TryParse(newDevice.LimitCollection, out isItemLC);
                    toggleLimitCollection.Checked = isItemLC;
                    // A click saves the new state first. Turning the toggle on then opens
                    // LimitCollectionActivity, while turning it off only saves.
                    toggleLimitCollection.Click += (object a, System.EventArgs b) =>
                    {
                       try
                        {
                            newDevice.LimitCollection = toggleLimitCollection.Checked.ToString();
                            updateLimitCollection();

                            if (toggleLimitCollection.Checked)
                            {
                                Intent newActivity = new Intent(this, typeof(LimitCollectionActivity));
                                this.StartActivity(newActivity);
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    // The toggle starts from the stored NetConnect string, and
                    // isConnectedToNetwork is seeded with the same value so the click handler can
                    // put it back.
                    toggleNetworkConnect = (ToggleButton)FindViewById(Resource.Id.toggleNetworkConnect);
                    bool isItemNC = toggleNetworkConnect.Checked;
                    bool isSaveItem4 = bool.TryParse(newDevice.NetConnect, out isItemNC);
                    toggleNetworkConnect.Checked = isConnectedToNetwork = isItemNC;
                    toggleNetworkConnect.Click += (object a, System.EventArgs b) =>
                    {
                        // ToggleButton has already flipped Checked when Click fires. Resetting it
                        // here means a click never changes the visible state on its own. For
                        // example, a connected device stays checked while NetworkLoginActivity is
                        // open.
                        try
                        {
                            //prevent user from changing the state directly
                            toggleNetworkConnect.Checked = isConnectedToNetwork;

                            Intent newActivity = new Intent(this, typeof(NetworkLoginActivity));

                            // pass data to the dialog
                            newActivity.PutExtra("isConnectedToNetwork", isConnectedToNetwork);

                            // The request code routes the result to the NETWORK_CALLBACK_ID case
                            // in OnActivityResult, and that case persists the new state.
                            StartActivityForResult(newActivity, NETWORK_CALLBACK_ID);

                            //disable auto delete if it is connected to network
                            autoDeleteButton.Enabled = !toggleNetworkConnect.Checked;
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    togglePassportOverFreePic = (ToggleButton)FindViewById(Resource.Id.togglePassportOverFreePic);
                    // PassportOverFreePic is a bool column, unlike the string-backed toggles
                    // above, so it needs no parsing.
                    bool isitemPOFP = newDevice.PassportOverFreePic;

                    togglePassportOverFreePic.Checked = isitemPOFP;
                    togglePassportOverFreePic.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.PassportOverFreePic = togglePassportOverFreePic.Checked;
                            updatePassportOverFreePic();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    TextView tvPassportDesc = (TextView)FindViewById(Resource.Id.tvPassportDescription);
                    // The toggle and its description are hidden when the passport feature flag is
                    // off, or when no installed activity answers the scanner add-on action.
                    if (!HomeActivity.Feature_Passports)
                    {
                        togglePassportOverFreePic.Visibility = ViewStates.Gone;
                        tvPassportDesc.Visibility = ViewStates.Gone;
                    }
                    else
                    {

                        // Builds an implicit intent that carries only the add-on action. It then
                        // asks the package manager which activities resolve it, and an empty list
                        // means no handler is installed.
                        var scannerAddonIntent = "com.idscanner.almelinmrz.LaunchPassportScanner";
                        Intent addonIntent = new Intent();
                        addonIntent.SetAction(scannerAddonIntent);

                        // Verify that the intent will resolve to an activity
                        Android.Content.PM.PackageManager packageManager = this.PackageManager;
                        IList<ResolveInfo> activities = packageManager.QueryIntentActivities(addonIntent, 0);


                        if (activities.Count() == 0)
                        {
                            togglePassportOverFreePic.Visibility = ViewStates.Gone;
                            tvPassportDesc.Visibility = ViewStates.Gone;
                        }
                    }

                    toggleUseForLeadCapture = (ToggleButton)FindViewById(Resource.Id.toggleUseForLeadCapture);
                    bool isItemLCap = newDevice.LeadCapture;
                    toggleUseForLeadCapture.Checked = isItemLCap;
                    toggleUseForLeadCapture.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.LeadCapture = toggleUseForLeadCapture.Checked;
                            updateLeadCapture();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleUseEnhancedOnlineCheck = (ToggleButton)FindViewById(Resource.Id.toggleUseEnhancedOnlineCheck);
                    bool isItemOnline = newDevice.OnlineCheck;
                    toggleUseEnhancedOnlineCheck.Checked = isItemOnline;
                    toggleUseEnhancedOnlineCheck.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.OnlineCheck = toggleUseEnhancedOnlineCheck.Checked;
                            updateOnlineCheck();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    // ItemSelected is attached before the adapter and before SetSelection. Android
                    // also reports the initial selection once the spinner is laid out, so opening
                    // the screen writes the current value back to the database.
                    primaryAgeType = (Spinner)FindViewById(Resource.Id.primaryAgeType);
                    primaryAgeType.ItemSelected += new System.EventHandler<Android.Widget.AdapterView.ItemSelectedEventArgs>(primaryAgeType_ItemSelected);
                    var primaryAgeTypeadapter = ArrayAdapter.CreateFromResource(this, Resource.Array.age_type_arrays, Android.Resource.Layout.SimpleSpinnerItem);
                    primaryAgeTypeadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    primaryAgeType.Adapter = primaryAgeTypeadapter;

                    // GetPosition looks for the stored PrimaryAgeType text among the entries of
                    // age_type_arrays, so the stored text has to equal an entry exactly to be
                    // preselected.
                    var Pa_age = primaryAgeTypeadapter.GetPosition(newDevice.PrimaryAgeType);
                    primaryAgeType.SetSelection(Pa_age);

                    // Same pattern for the secondary age type, using the entries of
                    // secondary_age_array.
                    secondaryAgeType = (Spinner)FindViewById(Resource.Id.secondaryAgeType);
                    secondaryAgeType.ItemSelected += new System.EventHandler<Android.Widget.AdapterView.ItemSelectedEventArgs>(secondaryAgeType_ItemSelected);
                    var secondaryAgeTypeadapter = ArrayAdapter.CreateFromResource(this, Resource.Array.secondary_age_array, Android.Resource.Layout.SimpleSpinnerItem);
                    secondaryAgeTypeadapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    secondaryAgeType.Adapter = secondaryAgeTypeadapter;

                    var Sa_age = secondaryAgeTypeadapter.GetPosition(newDevice.SecondaryAgeType);
                    secondaryAgeType.SetSelection(Sa_age);

                    spinnerClearScreen = (Spinner)FindViewById(Resource.Id.spinnerClearScreen);
                    spinnerClearScreen.ItemSelected += clearScreen_ItemSelected;
                    var clearScreenSpinnerAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.clearscreen_string_array, Android.Resource.Layout.SimpleSpinnerItem);
                    clearScreenSpinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spinnerClearScreen.Adapter = clearScreenSpinnerAdapter;
                    // A stored 0 selects the first entry without any lookup. Any other value is
                    // looked up by its decimal text, so AutoClearScreen 5 selects the entry "5".
                    var cs = 0;
                    if (newDevice.AutoClearScreen != 0)
                        cs = clearScreenSpinnerAdapter.GetPosition(newDevice.AutoClearScreen.ToString());
                    spinnerClearScreen.SetSelection(cs);

                    toggleSignatureEnabled = (ToggleButton)FindViewById(Resource.Id.toggleSignatureEnabled);
                    bool isItemSigEn = newDevice.SignatureEnabled;
                    toggleSignatureEnabled.Checked = isItemSigEn;
                    // Turning the signature toggle on saves first and then opens
                    // CreateSignatureFragment. Turning it off only saves.
                    toggleSignatureEnabled.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.SignatureEnabled = toggleSignatureEnabled.Checked;
                            updateSignatureEnabled();

                            if (toggleSignatureEnabled.Checked)
                            {
                                CreateSignatureFragment fragment = CreateSignatureFragment.NewInstance();
                                fragment.Show(FragmentManager, "createsignaturedialog");
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleGrandfatherPrimaryAge = (ToggleButton)FindViewById(Resource.Id.toggleGrandfatherPrimaryAge);
                    bool isItemGrandPrim = newDevice.PrimaryAgeGrandfatherEnabled;
                    toggleGrandfatherPrimaryAge.Checked = isItemGrandPrim;
                    // The same fragment type and tag serve both age levels. The primaryAge field
                    // tells the fragment which level it edits: true here, false for the secondary
                    // toggle below.
                    toggleGrandfatherPrimaryAge.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.PrimaryAgeGrandfatherEnabled = toggleGrandfatherPrimaryAge.Checked;
                            updateGrandfatherPrimaryAge();
                            if (toggleGrandfatherPrimaryAge.Checked)
                            {
                                GrandFatherClauseFragment fragment = GrandFatherClauseFragment.NewInstance();
                                fragment.primaryAge = true;
                                fragment.Show(FragmentManager, "grandfatherdialog");
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleGrandfatherSecondaryAge = (ToggleButton)FindViewById(Resource.Id.toggleGrandfatherSecondaryAge);
                    bool isItemGrandSec = newDevice.SecondaryAgeGrandfatherEnabled;
                    toggleGrandfatherSecondaryAge.Checked = isItemGrandSec;
                    // Mirrors the primary handler but sets primaryAge to false, so the fragment
                    // edits the secondary age level.
                    toggleGrandfatherSecondaryAge.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.SecondaryAgeGrandfatherEnabled = toggleGrandfatherSecondaryAge.Checked;
                            updateGrandfatherSecondaryAge();
                            if (toggleGrandfatherSecondaryAge.Checked)
                            {
                                GrandFatherClauseFragment fragment = GrandFatherClauseFragment.NewInstance();
                                fragment.primaryAge = false;
                                fragment.Show(FragmentManager, "grandfatherdialog");
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleDisableChallengeQuestions = (ToggleButton)FindViewById(Resource.Id.toggleDisableChallengeQuestions);
                    bool isItemDRQ = newDevice.DisableChallengeQuestions;
                    toggleDisableChallengeQuestions.Checked = isItemDRQ;
                    // DisableChallengeQuestions is a bool column written directly from the toggle
                    // state.
                    toggleDisableChallengeQuestions.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.DisableChallengeQuestions = toggleDisableChallengeQuestions.Checked;
                            updateDisableChallengeQuestions();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleSaveMRZEntirePic = (ToggleButton)FindViewById(Resource.Id.toggleSaveMRZEntirePic);
                    bool isItemSavEnT = newDevice.SaveMRZEntirePic;
                    toggleSaveMRZEntirePic.Checked = isItemSavEnT;
                    // SaveMRZEntirePic follows the same save-on-click pattern, with no dialog
                    // attached.
                    toggleSaveMRZEntirePic.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.SaveMRZEntirePic = toggleSaveMRZEntirePic.Checked;
                            updateSaveMRZEntirePic();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    togglePincodeProtectTagging = (ToggleButton)FindViewById(Resource.Id.togglePincodeProtectTagging);
                    bool isItemPPtag = newDevice.PincodeProtectTagging;
                    togglePincodeProtectTagging.Checked = isItemPPtag;
                    // PincodeProtectTagging is saved on each click. The toggle is available in
                    // both builds, unlike the pincode data toggle.
                    togglePincodeProtectTagging.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.PincodeProtectTagging = togglePincodeProtectTagging.Checked;
                            updatePincodeProtectTagging();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };


                    toggleKioskMode = (ToggleButton)FindViewById(Resource.Id.toggleKioskMode);
                    bool isItemKisokMode = newDevice.KioskMode;
                    toggleKioskMode.Checked = isItemKisokMode;
                    // Persists KioskMode and then reconciles the home launcher. If this app is the
                    // default and kiosk mode was turned off, its preferred-activity entries are
                    // cleared. If it is not the default and kiosk mode was turned on, the launcher
                    // chooser is opened. The other two combinations need no change.
                    toggleKioskMode.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.KioskMode = toggleKioskMode.Checked;
                            updateKioskMode();

                            if (isMyLauncherDefault() && !newDevice.KioskMode)
                            {
                                this.PackageManager.ClearPackagePreferredActivities(this.PackageName);
                            }

                            if (!isMyLauncherDefault() && newDevice.KioskMode)
                            {
                                resetPreferredLauncherAndOpenChooser();
                            }
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleEnableScreenFlip = (ToggleButton)FindViewById(Resource.Id.toggleEnableScreenFlip);
                    var isEnableScreenFlip = newDevice.EnableScreenOrientation;
                    toggleEnableScreenFlip.Checked = isEnableScreenFlip;
                    // Writes EnableScreenOrientation. The orientation that OnResume applies comes
                    // from HomeActivity.device.ScreenOrientation, a different field on a different
                    // object.
                    toggleEnableScreenFlip.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.EnableScreenOrientation = toggleEnableScreenFlip.Checked;
                            updateEnableScreenOrientation();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleContinuousScanMode = (ToggleButton)FindViewById(Resource.Id.toggleContinuousScanMode);
                    var isEnableContinuousScan = newDevice.ContinuousScanMode;
                    toggleContinuousScanMode.Checked = isEnableContinuousScan;
                    toggleContinuousScanMode.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            // Turning continuous scan on writes nothing here: the settings
                            // fragment is shown, and OnContinuousDialogClosed sets the toggle from
                            // the fragment's result. Turning it off saves false at once.
                            if (toggleContinuousScanMode.Checked)
                            {
                                ContinuousScanSettingsFragment fragment = ContinuousScanSettingsFragment.NewInstance();
                                fragment.DialogClosed += OnContinuousDialogClosed;
                                fragment.Show(FragmentManager, "continuousscansettings");
                            }
                            else
                            {
                                newDevice.ContinuousScanMode = toggleContinuousScanMode.Checked;
                                updateContinuousScanMode();
                            }

                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleDontPlayHappyBirthday = (ToggleButton)FindViewById(Resource.Id.toggleDontPlayHappyBirthday);
                    var isDontPlayHappyBirthday = newDevice.DontPlayHappyBirthday;
                    toggleDontPlayHappyBirthday.Checked = isDontPlayHappyBirthday;
                    // DontPlayHappyBirthday is saved on each click with no dialog attached.
                    toggleDontPlayHappyBirthday.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.DontPlayHappyBirthday = toggleDontPlayHappyBirthday.Checked;
                            updateDontPlayHappyBirthday();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    toggleOnlyContinuousScanWhenFlipped = (ToggleButton)FindViewById(Resource.Id.toggleOnlyContinuousScanWhenFlipped);
                    var isOnlyContinuousScanWhenFlipped = newDevice.OnlyContinuousScanWhenFlipped;
                    toggleOnlyContinuousScanWhenFlipped.Checked = isOnlyContinuousScanWhenFlipped;
                    // OnlyContinuousScanWhenFlipped is saved independently of
                    // toggleContinuousScanMode. Nothing here ties the two together.
                    toggleOnlyContinuousScanWhenFlipped.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            newDevice.OnlyContinuousScanWhenFlipped = toggleOnlyContinuousScanWhenFlipped.Checked;
                            updateOnlyContinuousScanWhenFlipped();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                        }
                    };

                    backButton = (Button)FindViewById(Resource.Id.backButton);
                    // Each change has already been written by its own handler, so leaving the
                    // screen needs no save step.
                    backButton.Click += (object a, System.EventArgs b) =>
                    {
                        try
                        {
                            Finish();
                        }
                        catch (Exception err)
                        {
                            Toast.MakeText(this, err.Message, ToastLength.Long).Show();
                        }
                    };

                }
                catch (Exception err)
                {
                    // Reports failures while loading the Device row or wiring the controls.
                    Toast.MakeText(this, err.Message, ToastLength.Short).Show();
                }
            }
            catch (Exception err)
            {
                // The "1 " prefix tells a failure during layout, title bar or timer setup apart
                // from the inner block's messages.
                Toast.MakeText(this, "1 " + err.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Runs after OnCreate and again on every return to this screen, including returns from
        /// NetworkLoginActivity and the other activities started here. It reads the toggles and the
        /// timer that OnCreate assigned.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // While the device is connected to the network, these five settings cannot be changed.
            if (toggleNetworkConnect.Checked)
            {
                toggleLimitCollection.Enabled = false;
                toggleEnableLocationChecker.Enabled = false;
                toggleEnableQuantityTracker.Enabled = false;
                toggleUseForLeadCapture.Enabled = false;
                toggleDisableChallengeQuestions.Enabled = false;
            }

            // false gives normal portrait and true gives upside-down portrait. The flag comes from
            // HomeActivity.device, not from newDevice.
            if (!HomeActivity.device.ScreenOrientation)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }

            //Load the with light load screen
            AlertDialog.Builder loadDialog = new AlertDialog.Builder(this);
            // The dialog is shown and cancelled straight away, so it never stays on screen.
            AlertDialog dialog = loadDialog.Create();
            dialog.Show();
            dialog.Cancel();

            // Refreshes at once rather than waiting up to ten seconds for the first tick.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            // Stopping the timer while the screen is hidden keeps Elapsed from posting title-bar
            // updates. OnResume starts it again.
            base.OnPause();
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The timer is created once per OnCreate, so it is released here with the activity.
            titleBarTimer.Dispose();
        }

        //Check if my launcher is the default launcher
        private bool isMyLauncherDefault()
        {
            // Returns true only when the activity that the system resolves for the Home intent,
            // matched with MatchDefaultOnly, belongs to this package.
            var res = this.PackageManager;

            Intent i = new Intent(Intent.ActionMain);
            i.AddCategory(Intent.CategoryHome);
            var currresolver = (res.ResolveActivity(i, PackageInfoFlags.MatchDefaultOnly).ActivityInfo).PackageName;
            return currresolver == this.PackageName;
        }

        //reset the device default launcher
        public void resetPreferredLauncherAndOpenChooser()
        {
            // In order, this enables the LorvazoActivity component, launches the Home intent as a
            // new task so the system can show its launcher choice, and then sets the application's
            // enabled state back to Default. DontKillApp keeps this process running through both
            // state changes.
            PackageManager packageManager = this.PackageManager;

            var componentName = new ComponentName(this, Java.Lang.Class.FromType(typeof(LorvazoActivity)));
            packageManager.SetComponentEnabledSetting(componentName, ComponentEnabledState.Enabled, ComponentEnableOption.DontKillApp);

            var selector = new Intent(Intent.ActionMain);
            selector.AddCategory(Intent.CategoryHome);
            selector.SetFlags(ActivityFlags.NewTask);
            StartActivity(selector);

            packageManager.SetApplicationEnabledSetting(componentName.PackageName, ComponentEnabledState.Default, ComponentEnableOption.DontKillApp);
        }




        /// <summary>
        /// Setting Checked in code does not raise Click, so this only corrects the display. A close
        /// that is not a cancel leaves the toggle checked.
        /// </summary>
        private void OnDialogClosed(object sender, ClearScanDataFragment.DialogEventArgs e)
        {
            if (e.DialogCancelled)
                toggleEnableQuantityTracker.Checked = false;
        }

        /// <summary>
        /// Makes the toggle show the continuous-scan dialog's outcome: checked when IsSuccessful is
        /// true, unchecked otherwise. No database write happens here.
        /// </summary>
        private void OnContinuousDialogClosed(object sender, ClearScanDataFragment.DialogEventArgs e)
        {
            if (e.IsSuccessful)
            {
                toggleContinuousScanMode.Checked = true;
            }
            else
            {
                toggleContinuousScanMode.Checked = false;

            }
        }

        /// <summary>
        /// Only the network request code is handled. Canceled means disconnected, and any other
        /// result code counts as connected. Both branches store "True" or "False" in NetConnect,
        /// persist it with updateNetworkConnect and update isConnectedToNetwork, so the next click
        /// restores the new state.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case NETWORK_CALLBACK_ID:
                    {
                        if (resultCode == Result.Canceled)
                        {
                            toggleNetworkConnect.Checked = false;
                            newDevice.NetConnect = toggleNetworkConnect.Checked.ToString();
                            updateNetworkConnect();
                            isConnectedToNetwork = false;
                        }
                        else
                        {
                            toggleNetworkConnect.Checked = true;
                            newDevice.NetConnect = true.ToString();
                            updateNetworkConnect();
                            isConnectedToNetwork = true;
                        }

                        //disable auto delete if it is connected to network
                        autoDeleteButton.Enabled = !toggleNetworkConnect.Checked;
                        break;
                    }
            }
        }

        /// <summary>
        /// Inserts the whole newDevice when the table is empty. Otherwise it sets SoundType on
        /// every Device row. The update methods that follow share this shape and differ only in the
        /// column they write.
        /// </summary>
        public void UpdateSoundType()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SoundType = ?", newDevice.SoundType);
            }
        }

        /// <summary>
        /// Persists the NetMode string set by toggleEnableCamera.
        /// </summary>
        public void updateEnableCamera()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET NetMode = ?", newDevice.NetMode);
            }
        }

        /// <summary>
        /// AutoCheckBannedVIP is bound as the "True"/"False" text the click handler produced.
        /// </summary>
        public void updateAutoCheckBannedVIP()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AutoCheckBannedVIP = ?", newDevice.AutoCheckBannedVIP);
            }
        }


        /// <summary>
        /// A bool parameter is bound by SQLite.Net as the integer 1 or 0.
        /// </summary>
        public void updatePincodeProtectData()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET PincodeProtectData = ?", newDevice.PincodeProtectData);
            }
        }

        public void updateGetLocation()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET GetLocation = ?", newDevice.GetLocation);
            }
        }

        /// <summary>
        /// Called only from OnActivityResult, never directly from a click, because the network
        /// toggle cannot be changed by a click.
        /// </summary>
        public void updateNetworkConnect()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET NetConnect = ?", newDevice.NetConnect);
            }
        }

        public void updatePassportOverFreePic()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET PassportOverFreePic = ?", newDevice.PassportOverFreePic);
            }
        }

        public void updateLeadCapture()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET LeadCapture = ?", newDevice.LeadCapture);
            }
        }

        public void updateOnlineCheck()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET OnlineCheck = ?", newDevice.OnlineCheck);
            }
        }

        /// <summary>
        /// LimitCollection is stored as text, so this writes "True" or "False".
        /// </summary>
        public void updateLimitCollection()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET LimitCollection = ?", newDevice.LimitCollection);
            }
        }

        public void updateEnableLocationChecker()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET EnableLocationChecker = ?", newDevice.EnableLocationChecker);
            }
        }

        public void updateEnableQuantityTracker()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TrackQuantity = ?", newDevice.TrackQuantity);
            }
        }

        public void updateSignatureEnabled()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SignatureEnabled = ?", newDevice.SignatureEnabled);
            }
        }

        /// <summary>
        /// Runs before the launcher reconciliation in the kiosk handler, so the stored flag is
        /// already updated even if that step throws.
        /// </summary>
        public void updateKioskMode()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET KioskMode = ?", newDevice.KioskMode);
            }
        }

        public void updatePincodeProtectTagging()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET PincodeProtectTagging = ?", newDevice.PincodeProtectTagging);
            }
        }

        public void updateSaveMRZEntirePic()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();

            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SaveMRZEntirePic = ?", newDevice.SaveMRZEntirePic);
            }
        }

        public void updateSaveMRZFace()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();

            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SaveMRZFace = ?", newDevice.SaveMRZFace);
            }
        }

        public void updateGrandfatherPrimaryAge()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET PrimaryAgeGrandfatherEnabled = ?", newDevice.PrimaryAgeGrandfatherEnabled);
            }
        }

        public void updateGrandfatherSecondaryAge()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SecondaryAgeGrandfatherEnabled = ?", newDevice.SecondaryAgeGrandfatherEnabled);
            }
        }

        public void updateDisableChallengeQuestions()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET DisableChallengeQuestions = ?", newDevice.DisableChallengeQuestions);
            }
        }

        public void updateEnableScreenOrientation()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET EnableScreenOrientation = ?", newDevice.EnableScreenOrientation);
            }
        }

        /// <summary>
        /// Called only when continuous scan is turned off. Turning it on is not stored by this
        /// activity.
        /// </summary>
        public void updateContinuousScanMode()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET ContinuousScanMode = ?", newDevice.ContinuousScanMode);
            }
        }

        public void updateDontPlayHappyBirthday()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET DontPlayHappyBirthday = ?", newDevice.DontPlayHappyBirthday);
            }
        }

        public void updateOnlyContinuousScanWhenFlipped()
        {
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET OnlyContinuousScanWhenFlipped = ?", newDevice.OnlyContinuousScanWhenFlipped);
            }
        }

        /// <summary>
        /// Takes the chosen entry's text from the spinner and stores it in newDevice and then in
        /// the database with the insert-or-update pattern. It also runs for the initial selection
        /// made in OnCreate.
        /// </summary>
        void primaryAgeType_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            newDevice.PrimaryAgeType = spinner.GetItemAtPosition(e.Position).ToString();
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET PrimaryAgeType = ?", newDevice.PrimaryAgeType);
            }
        }

        void secondaryAgeType_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;

            // Same as the primary handler, for SecondaryAgeType.
            newDevice.SecondaryAgeType = spinner.GetItemAtPosition(e.Position).ToString();
            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SecondaryAgeType = ?", newDevice.SecondaryAgeType);
            }
        }

        private void clearScreen_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            var selection = spinner.GetItemAtPosition(e.Position).ToString();

            // Maps the chosen entry to AutoClearScreen. "Off" gives 0 and numeric text gives its
            // value, so "15" stores 15. Any other text leaves TryParse's 0, which reads back as
            // the first entry in OnCreate.
            if (selection == "Off")
                newDevice.AutoClearScreen = 0;
            else
            {
                var minutes = 0;
                int.TryParse(selection, out minutes);
                newDevice.AutoClearScreen = minutes;
            }

            TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
            if (devices.Count() == 0) {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AutoClearScreen = ?", newDevice.AutoClearScreen);
            }
        }

        /// <summary>
        /// Export writes a CSV and then offers to mail it. Delete asks for confirmation before
        /// removing the rows. Cancel just closes the menu.
        /// </summary>
        void ShowQuantityOptionsMenu()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage("Quantity Tracker Options");
            builder.SetPositiveButton("Export", delegate
            {
                ExportQuantities();
            });
            builder.SetNeutralButton("Delete", delegate
            {
                DeleteQuantities();
            });
            builder.SetNegativeButton("Cancel", delegate
            {
            });
            builder.Show();
        }

        void DeleteQuantities()
        {
            // Every QuantityTracker row is removed only after Yes. The TrackQuantity setting and
            // its toggle stay as they are.
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage("Are you sure you want to delete all quantities?");
            builder.SetPositiveButton("Yes", delegate
            {
                HomeActivity.dbConnection.DeleteAll<QuantityTracker>();
            });
            builder.SetNegativeButton("No", delegate
            {
            });
            builder.Show();
        }

        void ExportQuantities()
        {
            // Reads all QuantityTracker rows and writes one comma-separated line per row, with no
            // header, then offers to email the file. An empty table still produces an empty file.
            List<QuantityTracker> quantites = HomeActivity.dbConnection.Query<QuantityTracker>("SELECT * FROM QuantityTracker");
            // The file name joins "QuantityTracker_", the device serial and the local time
            // formatted as yyyyMMdd_HHmmss, so exports made in different seconds get different
            // names. FileMode.Create overwrites a file with the same name.
            var exportFilePath = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "QuantityTracker_" + Android.OS.Build.Serial + "_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
            using (FileStream fs = new FileStream(exportFilePath, FileMode.Create))
            {
                StringBuilder sb = new StringBuilder();
                foreach (QuantityTracker item in quantites)
                {
                    // A new builder for each row, so each write holds only that row's six fields.
                    sb = new StringBuilder();
                    sb.Append(item.LastName); 
                    sb.Append(","); 
                    sb.Append(item.FirstName); 
                    sb.Append(","); 
                    sb.Append(item.AddTime.ToString()); 
                    sb.Append(","); 
                    sb.Append(item.Quantity); 
                    sb.Append(","); 
                    sb.Append(item.Note); 
                    sb.Append(","); 
                    sb.Append(item.CustomerID); 
                    // Fields are joined exactly as stored, without quoting, and each line ends
                    // with the newline from AddNewLine.
                    AddText(fs, sb.ToString());
                    AddNewLine(fs);
                }
            }
            // Runs after the using block has closed the stream, so the file is complete before it
            // can be attached.
            SendEmailMessage("Would you like to send this file?", exportFilePath, "AlmeLin Quantity Tracker Export");
        }

        private static void AddText(FileStream fs, string value)
        {
            // The true argument only affects GetPreamble. GetBytes returns no byte order mark, so
            // none is written at the start of the file or between rows.
            byte[] info = new UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        private void AddNewLine(FileStream fs)
        {
            // Environment.NewLine on Android is "\n", which becomes a single ASCII byte.
            byte[] nl = System.Text.Encoding.ASCII.GetBytes(System.Environment.NewLine);
            fs.Write(nl, 0, nl.Length);
        }

        private class ImportTagListFragment : Android.App.Fragment
        {
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                base.OnCreateView(inflater, container, savedInstanceState);
                // Inflates ContinuousScanDialog with attachToRoot set to false and returns the
                // view for the fragment system to attach.
                var view = inflater.Inflate(Resource.Layout.ContinuousScanDialog, container, false);
 
                return view;
            }
        }

        void SendEmailMessage(string message, string filePath, string emailTitle)
        {
            // Asks before mailing. Yes passes the path and the subject to sendEmailWithAttachment,
            // and No just closes the dialog.
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage(message);
            builder.SetPositiveButton("Yes", delegate
            {
                sendEmailWithAttachment(filePath, emailTitle);
            });
            builder.SetNegativeButton("No", delegate
            {
            });
            builder.Show();
        }

        public void sendEmailWithAttachment(string filePath, string emailTitle)
        {
            Android.Content.Intent emailIntent = new Android.Content.Intent(Android.Content.Intent.ActionSend);

            Java.IO.File filelocation = new Java.IO.File(filePath);
            Android.Net.Uri path = Android.Net.Uri.FromFile(filelocation);
            filelocation.SetReadable(true, false);

            emailIntent.PutExtra(Intent.ExtraSubject, emailTitle);
            emailIntent.PutExtra(Intent.ExtraStream, path);
            // The message/rfc822 type limits the chooser to apps that handle email.
            emailIntent.SetType("message/rfc822");
            // The file URI may leave the app only with the VM policy reset, as ManageDatabaseActivity does.
            Android.OS.StrictMode.SetVmPolicy(new Android.OS.StrictMode.VmPolicy.Builder().Build());
            // CreateChooser shows the app picker each time rather than going to a default app.
            this.StartActivity(Android.Content.Intent.CreateChooser(emailIntent, "Send mail..."));
        }


        //!!!!!!!!!!!!!!!!DO NOT TOUCH THIS FUNCTION. IMPORTING FORMAT SHOULD NOT BE CHANGED TO MATCH BDL. IF YOU CHANGE IT - IT WILL BREAK ALL IMPORTS AND WE WILL ACCUSE YOU OF SABOTAGE
        public static void ImportBanList(Android.Content.Context context)
        {
            // Static, so any Context can run it; the context is used only for the result toasts.
            // Rows are inserted one by one, so an exception on a later line keeps the rows already
            // added and reports only the error message, not the count.
            try
            {
                // The file name is fixed and the folder comes from
                // HomeActivity.getDirectoryPath(). A missing file throws, and the catch shows the
                // exception message.
                string exportFilePath = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "Banned_VIP.csv";

                var reader = new StreamReader(System.IO.File.OpenRead(exportFilePath));
                int count = 0;

                while (!reader.EndOfStream)
                {
                    string lastName;
                    string firstName;
                    string IDNumber;
                    string DOB;
                    string tagCode;

                    var line = reader.ReadLine();
                    // Split keeps empty fields, and any fields after the fifth are ignored. A line
                    // with fewer than five parts, such as a blank line, throws
                    // IndexOutOfRangeException and ends the import.
                    var values = line.Split(',');

                    lastName = values[0];
                    firstName = values[1];
                    IDNumber = values[2];
                    DOB = values[3];
                    tagCode = values[4];

                    // Names and ID number are uppercased before they are compared and stored. DOB
                    // and tag code are kept exactly as written.
                    lastName = lastName.ToUpper();
                    firstName = firstName.ToUpper();
                    IDNumber = IDNumber.ToUpper();
                    // Adds exactly one leading zero to a short date, so the seven-digit 1151990
                    // becomes 01151990. A six-digit value only reaches seven digits.
                    if (DOB.Length < 8)
                    {
                        DOB = "0" + DOB;
                    }

                    // The duplicate check compares all five values exactly. A line that differs
                    // from a stored row only in tag code is inserted as a separate tag.
                    TableQuery<BannedVIP> bannedVIPs = HomeActivity.dbConnection.Table<BannedVIP>().Where(v => v.LastName.Equals(lastName) && v.FirstName.Equals(firstName) && v.DLNumber.Equals(IDNumber) && v.DOB.Equals(DOB) && v.Code.Equals(tagCode));
                    if (bannedVIPs.Count() == 0)
                    {
                        // count holds only newly inserted rows. Lines that match an existing row
                        // are skipped without being counted.
                        count++;
                        BannedVIP bannedVIP = new BannedVIP(lastName, firstName, IDNumber, DOB, tagCode);
                        HomeActivity.dbConnection.Insert(bannedVIP);
                    }
                }
                // The toast is shown only when the whole file has been read without an exception.
                Toast.MakeText(context, "Successfully Imported/Updated " + count.ToString() + " Tags", ToastLength.Short).Show();
            }
            catch (Exception err)
            {
                Toast.MakeText(context, err.Message, ToastLength.Short).Show();
            }
        }
    }
}
