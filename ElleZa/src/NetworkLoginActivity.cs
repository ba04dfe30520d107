/*
 * Lets the user enter, test and save the login for the scanner's sync server. It also copies the
 * settings returned by a successful login test into the local SQLite tables. OnCreate loads the
 * first Device row into newDevice and the form, then wires every control. Test sends the entered
 * credentials through SendDataToServer, compares each returned setting with newDevice, and calls
 * the matching Update method to persist each changed column. Save writes the login fields to every
 * Device row and returns Ok, or blanks them and returns Canceled if Clear was pressed since the
 * last successful test. A ten-second timer keeps the title bar's time and battery current while
 * the screen is in the foreground.
 */
using System;
using System.Net.Http;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Hardware;
using Android.Content;
using SQLite.Net;
using System.Linq;
using Android.Runtime;
using Android.Media;
using static Android.Graphics.Bitmap;
using Activity = Android.App.Activity;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Locations;
using Android.Bluetooth;
using Android.Preferences;
using Newtonsoft.Json;

namespace ElleZa
{
    /// <summary>
    /// The caller reads the result set by Save or Cancel, and passes "isConnectedToNetwork" in the
    /// intent to decide what Cancel reports.
    /// </summary>
    [Activity(Label = "Network Login", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class NetworkLoginActivity : Activity
    {
        /// <summary>
        /// These four title bar views are handed to TokenTitleBar, which redraws them on each timer
        /// tick and on resume.
        /// </summary>
        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        TokenTitleBar newTitleBar;

        /// <summary>
        /// Save starts disabled in OnCreate and is enabled only by a successful Test or by Clear.
        /// </summary>
        Button saveButton;
        Button testButton;
        Button cancelButton;
        Button hideKeyboardButton;
        Button clearButton;
        Button showPasswordButton;

        EditText etUserName;
        EditText etPassword;
        EditText etAddress;
        TextView tvServerType;
        ToggleButton tbServerType;
        TextView tvServerName;

        /// <summary>
        /// Holds either a copy of the first Device row or a blank Device when the table is empty.
        /// The Update methods read the values to persist from this object, and the Device-count
        /// ones insert it whole when no row exists.
        /// </summary>
        Device newDevice;


        /// <summary>
        /// Created in OnCreate, started in OnResume, stopped in OnPause and disposed in OnDestroy.
        /// </summary>
        System.Timers.Timer titleBarTimer;

        /// <summary>
        /// True when the stored server type was remote at load time; the toggle handler uses it to
        /// decide which side gets the saved address back.
        /// </summary>
        bool originallyRemote = false;
        /// <summary>
        /// The stored address as shown to the user, with the remote prefix and suffix removed when
        /// the server is remote; restored when the toggle returns to its original side.
        /// </summary>
        string addressOriginalContents = "";
        /// <summary>
        /// Set by Clear so that the next Save blanks the stored login instead of saving the form;
        /// reset to false after every successful Test.
        /// </summary>
        bool clearButtonPressed = false;
        /// <summary>
        /// Copied from the launching intent, defaulting to false when the extra is absent; only
        /// Cancel reads it.
        /// </summary>
        bool isConnectedToNetwork = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The window flags below make the screen fullscreen even though the theme already
            // hides the title bar.
            base.OnCreate(savedInstanceState);
			
			Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            // Read before the layout is set because the Cancel handler captures the field, not the
            // intent.
            isConnectedToNetwork = Intent.GetBooleanExtra("isConnectedToNetwork", false);

            // Create your application here
            SetContentView(Resource.Layout.NetworkLoginLayout);

            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            // TokenTitleBar receives the activity and the four views, and updateTimeandBattery is
            // the only member called here.
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);
            //timer used to refresh battery strength and other title bar items regardless of if a scan has occured
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000; // 10 seconds
            // System.Timers.Timer raises Elapsed on a pool thread, so the title bar update is
            // marshalled to the UI thread before touching views.
            titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            //initialize layout elements
            etUserName = FindViewById<EditText>(Resource.Id.etUserName);
            etUserName.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            // On the Done key the keyboard is hidden. Any other editor action sets Handled to
            // false so the system's default handling still runs. The same pattern is repeated for
            // the password and address fields.
            etUserName.EditorAction += (sender, e) =>
            {
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
                {
                    HideKeyboard();
                }
                else
                {
                    e.Handled = false;
                }
            };
            etPassword = FindViewById<EditText>(Resource.Id.etPassword);
            // ClassText combined with TextVariationPassword masks the characters; the Show/Hide
            // button swaps this value at runtime.
            etPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            etPassword.EditorAction += (sender, e) =>
            {
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
                {
                    HideKeyboard();
                }
                else
                {
                    e.Handled = false;
                }
            };
            etAddress = FindViewById<EditText>(Resource.Id.etAddress);
            etAddress.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            etAddress.EditorAction += (sender, e) =>
            {
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
                {
                    HideKeyboard();
                }
                else
                {
                    e.Handled = false;
                }
            };
            tvServerType = FindViewById<TextView>(Resource.Id.tvServerType);
            tbServerType = FindViewById<ToggleButton>(Resource.Id.tbServerType);
            tvServerName = FindViewById<TextView>(Resource.Id.tvServerName);

            //initialize the database table access
            var query = HomeActivity.dbConnection.Table<Device>();
            // A fresh Device is kept when the table has no rows, so later Update calls have an
            // object to insert.
            newDevice = new Device();
            if (query.Count() > 0)
            {
                // Only the first row is read, while Save later updates every Device row.
                newDevice = query.ElementAt(0);
                etUserName.Text = newDevice.NetLog;
                etPassword.Text = newDevice.NetKey;
                etAddress.Text = newDevice.NetAddress;
                // NetType is stored as bool text ("True"/"False", written by Save below);
                // Boolean.Parse throws on any other text, including null.
                tbServerType.Checked = Boolean.Parse(newDevice.NetType);
            }

            //set the server name text value to that of the toggle button setting and then
            //populate the remaining EditTexts appropriately
            if (tbServerType.Checked)
            {
                //remote server setup
                tvServerName.Text = "Server Name:";
                originallyRemote = true;
                //strip out the address part that we add for presentation to the user.  Easier this way and a bit
                //more secure.
                addressOriginalContents = etAddress.Text.Replace("https://", "");
                addressOriginalContents = addressOriginalContents.Replace(".azurewebsites.net", "");
                etAddress.Text = addressOriginalContents;
            }
            else
            {
                //local server setup
                tvServerName.Text = "Server Address";
                originallyRemote = false;
                // A local address is stored and shown as typed, with no prefix or suffix handling.
                addressOriginalContents = etAddress.Text;
            }

            // The toggle has already flipped when Click runs, so Checked is the new state.
            // Returning to the original side restores the remembered address. Moving away from it
            // clears the field, so a remote name is never reused as a local address or the
            // reverse.
            tbServerType.Click += delegate (object a, EventArgs b)
            {
                try
                {
                    if (tbServerType.Checked)
                    {
                        //switching to remote            
                        tvServerName.Text = "Server Name:";

                        //did the user originally switch the toggle?
                        if (originallyRemote)//yes
                        {
                            //user original switched to remote set to the remote
                            etAddress.Text = addressOriginalContents;
                        }
                        else//no
                        {
                            //clear the text field on a switch
                            etAddress.Text = "";
                        }

                    }
                    else
                    {
                        //switching to local; switch the name of UI element
                        tvServerName.Text = "Server Address";

                        //did the user originally switch the toggle?
                        if (originallyRemote)//yes
                        {
                            //clear the text field on a switch
                            etAddress.Text = "";
                        }
                        else//no
                        {
                            //user originally switched to local set to the orig setting
                            etAddress.Text = addressOriginalContents;
                        }
                    }
                }
                catch (Exception h)
                {
                    // Errors here are shown to the user as a toast rather than only logged.
                    Toast.MakeText(this, h.Message, ToastLength.Short).Show();
                }
            };

            saveButton = FindViewById<Button>(Resource.Id.saveButton);
            saveButton.Enabled = false;
            saveButton.Click += delegate (object a, EventArgs b)
            {
                try
                {
                    // When Clear has been pressed since the last successful Test, the form
                    // contents are ignored and the stored login is wiped instead.
                    if (!clearButtonPressed)
                    {
                        string netAddress = string.Empty;
                        // Unchecked means local: the address is saved as typed. Checked means
                        // remote: the bare server name is wrapped back into the full URL that
                        // OnCreate stripped.
                        if (!tbServerType.Checked)
                        {
                            netAddress = etAddress.Text;
                        }
                        else
                        {
                            netAddress = "https://" + etAddress.Text + ".azurewebsites.net";
                        }

                        // The UPDATE has no WHERE clause, so every Device row gets these values.
                        // NetType is written with bool.ToString so the Boolean.Parse in OnCreate
                        // can read it back.
                        HomeActivity.dbConnection.Execute("UPDATE Device SET NetLog = ?, NetKey = ?, NetAddress = ?, NetType = ?", etUserName.Text, etPassword.Text, netAddress, tbServerType.Checked.ToString());
                        // Ok tells the caller that new login settings were stored.
                        SetResult(Result.Ok, null);
                    }
                    else
                    {
                        // The clear path blanks login, key and address but leaves NetType as it
                        // was, and returns Canceled.
                        HomeActivity.dbConnection.Execute("UPDATE Device SET NetLog = ?, NetKey = ?, NetAddress = ?", "", "", "");
                        SetResult(Result.Canceled, null);
                    };

                    // Finish runs after either branch; if the database call throws, the activity
                    // stays open and the error is only logged.
                    Finish();
                }
                catch (Exception e)
                {
                    // The exception message is used as both the log tag and the log text.
                    Log.Error(e.Message, e.Message.ToString());
                }
                
            };
            
            clearButton = FindViewById<Button>(Resource.Id.clearButton);
            clearButton.Click += delegate (object a, EventArgs b)
            {
                try
                {
                    // Clearing also enables Save, so the blanking can be stored without running a
                    // successful Test first.
                    this.clearButtonPressed = true;
                    saveButton.Enabled = true;
                    etAddress.Text = "";
                    etUserName.Text = "";
                    etPassword.Text = "";
                }
                catch (Exception f)
                {
                    Log.Error(f.Message, f.Message.ToString());
                }
            };

            showPasswordButton = FindViewById<Button>(Resource.Id.showPasswordButton);
            showPasswordButton.Click += delegate (object a, EventArgs b)
            {
                try
                {
                    // The button's own text is the show/hide state, so the layout's initial text
                    // must be "Show" for the first press to reveal the password.
                    if (showPasswordButton.Text == "Show")
                    {
                        showPasswordButton.Text = "Hide";
                        // TextVariationVisiblePassword shows the characters in clear; the else
                        // branch restores the masked type.
                        etPassword.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
                    }
                    else
                    {
                        showPasswordButton.Text = "Show";
                        etPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                    }
                }
                catch (Exception g)
                {
                    Log.Error(g.Message, g.Message.ToString());
                }
            };

            hideKeyboardButton = FindViewById<Button>(Resource.Id.hideKeyboardButton);
            hideKeyboardButton.Click += delegate (object a, EventArgs b)
            {
                try
                {
                    HideKeyboard();
                }
                catch (Exception c)
                {
                    Log.Error(c.Message, c.Message.ToString());
                }
            };
            
            testButton = FindViewById<Button>(Resource.Id.testButton);
            // Async handler: the form values are read before the await, and the response handling
            // is pushed to the UI thread.
            testButton.Click += async delegate (object sender, EventArgs e)
            {
                // Builds the address the same way as Save, so a test checks exactly what Save
                // would store.
                string netAddress = string.Empty;
                if (!tbServerType.Checked)
                {
                    netAddress = etAddress.Text;
                }
                else
                {
                    netAddress = "https://" + etAddress.Text + ".azurewebsites.net";
                }
                string username = etUserName.Text;
                string password = etPassword.Text;

                try
                {
                    // Inputs and Test are disabled while the request runs. Only the failure branch
                    // turns them back on; after a success they stay disabled and Save becomes the
                    // next step.
                    RunOnUiThread(() =>
                    {
                        etAddress.Enabled = false;
                        etPassword.Enabled = false;
                        etUserName.Enabled = false;
                        testButton.Enabled = false;
                        Toast.MakeText(this, "Checking login. Please wait for confirmation", ToastLength.Short).Show();
                    });

                    SendDataToServer sendData = new SendDataToServer(netAddress, username, password); // instantiate new sendData object
                    // CheckLogin fills responseSuccess and ResponseFromServer on sendData; those
                    // two fields are all this handler reads afterwards.
                    await sendData.CheckLogin();
                    if (sendData.responseSuccess)
                    {
                        // On success the response body is JSON for LoginReturnObject, whose
                        // response member carries every server-side setting compared below.
                        LoginReturnObject deserializedProduct = JsonConvert.DeserializeObject<LoginReturnObject>(sendData.ResponseFromServer);
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, "Success", ToastLength.Short).Show();

                            //check the values on the response and see if the setting has been changed
                            //and apply them if so
                            if (newDevice.AlcoholAge != deserializedProduct.response.PrimaryAge)
                            {
                                newDevice.AlcoholAge = deserializedProduct.response.PrimaryAge;
                                UpdatePrimaryAge();
                            }

                            if (newDevice.TobaccoAge != deserializedProduct.response.SecondaryAge)
                            {
                                newDevice.TobaccoAge = deserializedProduct.response.SecondaryAge;
                                UpdateSecondaryAge();
                            }

                            // The Device stores these flags as bool text, so they are parsed for
                            // comparison and written back with ToString; the same holds for
                            // DoNotSaveData and AutoDelete.
                            if (Boolean.Parse(newDevice.AntipassbackEnable) != deserializedProduct.response.EnablePassback)
                            {
                                newDevice.AntipassbackEnable = deserializedProduct.response.EnablePassback.ToString();
                                UpdateAntiPassbackEnable();
                            }

                            if (Boolean.Parse(newDevice.TagEnable) != deserializedProduct.response.EnableTagging)
                            {
                                newDevice.TagEnable = deserializedProduct.response.EnableTagging.ToString();
                                UpdateTagEnable();
                            }

                            if (newDevice.AntipassbackTime != deserializedProduct.response.PassbackTime)
                            {
                                newDevice.AntipassbackTime = deserializedProduct.response.PassbackTime;
                                UpdatePassbackTime();
                            }

                            if (Boolean.Parse(newDevice.DoNotSaveData) != deserializedProduct.response.DoNotSaveData)
                            {
                                newDevice.DoNotSaveData = deserializedProduct.response.DoNotSaveData.ToString();
                                UpdateDoNotSaveData();
                            }

                            if (Boolean.Parse(newDevice.AutoDelete) != deserializedProduct.response.AutoDelete)
                            {
                                newDevice.AutoDelete = deserializedProduct.response.AutoDelete.ToString();
                                UpdateAutoDelete();
                            }

                            if (newDevice.AutoDeleteTiming != deserializedProduct.response.AutoDeleteTiming)
                            {
                                newDevice.AutoDeleteTiming = deserializedProduct.response.AutoDeleteTiming;

                                // The server sends a label. Example: "7 Days" sets AutoDeleteDays
                                // to 7. Any other text is tried as a plain integer, so "14" gives
                                // 14. If parsing fails, AutoDeleteDays keeps its previous value.
                                // Either way AutoDeleteTiming itself has already been copied.
                                if (deserializedProduct.response.AutoDeleteTiming == "1 Day")
                                {
                                    newDevice.AutoDeleteDays = 1;
                                }
                                else if (deserializedProduct.response.AutoDeleteTiming == "7 Days")
                                {
                                    newDevice.AutoDeleteDays = 7;
                                }
                                else if (deserializedProduct.response.AutoDeleteTiming == "30 Days")
                                {
                                    newDevice.AutoDeleteDays = 30;
                                }
                                else
                                {
                                    //just in case, do this
                                    int parsedValue = 30;
                                    var success = Int32.TryParse(deserializedProduct.response.AutoDeleteTiming, out parsedValue);
                                    // TryParse sets parsedValue to 0 on failure, which is why the
                                    // value is used only when success is true.
                                    if (success) { newDevice.AutoDeleteDays = parsedValue; };
                                }
                                //otherwise, unknown value, ignore it to make sure no exceptions are thrown by our code
                                UpdateAutoDeleteTiming();
                            }

                            // These three bool settings are passed to their Update methods as
                            // arguments, unlike the others, which read from newDevice.
                            if (newDevice.EnableLocationChecker != deserializedProduct.response.EnableLocationChecker)
                            {
                                newDevice.EnableLocationChecker = deserializedProduct.response.EnableLocationChecker;
                                UpdateEnableLocationChecker(newDevice.EnableLocationChecker);
                            }

                            if (newDevice.TrackQuantity != deserializedProduct.response.TrackQuantity)
                            {
                                newDevice.TrackQuantity = deserializedProduct.response.TrackQuantity;
                                UpdateTrackQuantity(newDevice.TrackQuantity);
                            }

                            if (newDevice.LeadCapture != deserializedProduct.response.LeadCapture)
                            {
                                newDevice.LeadCapture = deserializedProduct.response.LeadCapture;
                                UpdateLeadCapture(newDevice.LeadCapture);
                            }

                            // The age-check flags are stored as text, so the server's value is
                            // turned into a string before comparing.
                            if (newDevice.AlcoholAgeCheck != deserializedProduct.response.PrimaryAgeCheck.ToString())
                            {
                                newDevice.AlcoholAgeCheck = deserializedProduct.response.PrimaryAgeCheck.ToString();
                                UpdateAlcoholAgeCheck();
                            }

                            if (newDevice.TobaccoAgeCheck != deserializedProduct.response.SecondaryAgeCheck.ToString())
                            {
                                newDevice.TobaccoAgeCheck = deserializedProduct.response.SecondaryAgeCheck.ToString();
                                UpdateTobaccoAgeCheck();
                            }

                            // An empty or null age type from the server is ignored, so a missing
                            // value never overwrites the local one.
                            if ((newDevice.PrimaryAgeType != deserializedProduct.response.PrimaryAgeType) && (!String.IsNullOrEmpty(deserializedProduct.response.PrimaryAgeType)))
                            {
                                newDevice.PrimaryAgeType = deserializedProduct.response.PrimaryAgeType;
                                UpdatePrimaryAgeType();
                            }

                            if ((newDevice.SecondaryAgeType != deserializedProduct.response.SecondaryAgeType) && (!String.IsNullOrEmpty(deserializedProduct.response.SecondaryAgeType)))
                            {
                                newDevice.SecondaryAgeType = deserializedProduct.response.SecondaryAgeType;
                                UpdateSecondaryAgeType();
                            }

                            if (newDevice.OnlineCheck != deserializedProduct.response.OnlineCheck)
                            {
                                newDevice.OnlineCheck = deserializedProduct.response.OnlineCheck;
                                UpdateOnlineCheck();
                            }

                            // LimitCollection and DisableChallengeQuestions are written on every
                            // successful test, with no comparison first.
                            newDevice.LimitCollection = deserializedProduct.response.LimitCollection.ToString();
                            UpdateLimitCollection();

                            newDevice.DisableChallengeQuestions = deserializedProduct.response.DisableChallengeQuestions;
                            UpdateDisableChallengeQuestions();

                            //the values below should just be overwritten because there is no visibility for this data
                            //on our devices.
                            UpdateLimitCollectionData(deserializedProduct.response.LimitCollectionData);
                            // The server passphrase replaces the admin configuration PIN on each
                            // successful test.
                            UpdatePassphrase(deserializedProduct.response.Passphrase);


                            // Save is enabled only after all settings above have been applied.
                            saveButton.Enabled = true;


                            // Positive when the scanner clock is ahead of the server. The absolute
                            // value is used, so either direction beyond one minute triggers the
                            // warning.
                            TimeSpan difference = DateTime.Now - deserializedProduct.response.CurrentDateTime;

                            if (Math.Abs(difference.TotalMinutes) > 1)
                            {
                                //show a warning message and offer to open time configuration
                                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                                builder.SetTitle("Time Mismatch!");
                                // The seconds part is the total seconds minus the whole minutes
                                // times 60. Example: a 125-second gap gives TotalMinutes 2.08,
                                // shown as 2 minutes and 125 - 120 = 5 seconds.
                                builder.SetMessage("There is a " + ((int)Math.Abs(difference.TotalMinutes)).ToString() + " minute, " +
                                    ((int)(Math.Abs(difference.TotalSeconds) - ((int)Math.Abs(difference.TotalMinutes) * 60))).ToString() + "second " +
                                    " difference between the server time and this scanners time.\n\nTime on Server: " + deserializedProduct.response.CurrentDateTime.ToString() +
                                    "\n\nTime on Scanner: " + DateTime.Now.ToString());
                                builder.SetPositiveButton("Change Time", delegate (object a, DialogClickEventArgs b)
                                {
                                    try
                                    {
                                        // Opens the system date and time settings screen; a
                                        // failure to start it is shown as a toast.
                                        StartActivity(new Intent(Android.Provider.Settings.ActionDateSettings));
                                    }
                                    catch (Exception ex)
                                    {
                                        Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
                                    }

                                });
                                // Ignore only closes the dialog; the settings above are already
                                // saved.
                                builder.SetNegativeButton("Ignore", delegate (object a, DialogClickEventArgs b)
                                {
                                    //do nothing
                                });
                                builder.Show();
                            }

                            //restore to false so it doesn't happen unless it is forced on a user
                            clearButtonPressed = false;

                        });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            // The server's response text is appended so the user sees why the
                            // login was rejected.
                            Toast.MakeText(this, "Unable to connect with network: Error 101  " + sendData.ResponseFromServer, ToastLength.Short).Show();
                            etAddress.Enabled = true;
                            etPassword.Enabled = true;
                            etUserName.Enabled = true;
                            testButton.Enabled = true;
                        });
                    }

                }
                catch (Exception ex)
                {
                    // An exception leaves the inputs disabled, since only the
                    // unsuccessful-response branch re-enables them.
                    RunOnUiThread(() => Toast.MakeText(this, "Unable to connect with network: Error 108 " + ex.Message, ToastLength.Short).Show());
                }


            };

            cancelButton = FindViewById<Button>(Resource.Id.cancelButton);
            cancelButton.Click += delegate (object a, EventArgs b)
            {
                try
                {
                    // Cancel never writes to the database. It reports Ok when the caller said a
                    // network connection was already set up, and Canceled otherwise.
                    if (!isConnectedToNetwork)
                    {
                        SetResult(Result.Canceled, null);
                        this.Finish();
                    }
                    else
                    {
                        SetResult(Result.Ok, null);
                        this.Finish();

                    }
                }
                catch (Exception d)
                {
                    Log.Error(d.Message, d.Message.ToString());
                }
            };

            // The instructions are set in code, so this text replaces whatever the layout holds.
            TextView tvInstructions = FindViewById<TextView>(Resource.Id.tvInstructions);
            tvInstructions.Text = "Only use this option if you have an activate AlmeLin Sync subscription.\n\nEnter the Username, Password, and Server Name for the scanner. Select server type Local if you are hosting your own AlmeLin Sync server, otherwise, select Remote.\nPress test to confirm that the settings are correct. Press Save once you confirm.";
        }

        protected override void OnResume()
        {
            base.OnResume();
            
            // The shared device setting picks the orientation: false gives Portrait, true gives
            // ReversePortrait. It is re-applied on every resume so changes made elsewhere take
            // effect.
            if (!HomeActivity.device.ScreenOrientation)
                RequestedOrientation = ScreenOrientation.Portrait;
            else
                RequestedOrientation = ScreenOrientation.ReversePortrait;     

            // One immediate refresh means the title bar does not wait ten seconds for the first
            // timer tick.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping the timer on pause keeps ticks from queuing UI updates while the activity
            // is in the background.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disposed after base.OnDestroy; OnCreate builds a new timer for any new instance.
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// The Device-count update pattern: if the Device table is empty, the whole newDevice is
        /// inserted, carrying every value already copied into it. Otherwise one column is updated
        /// on every Device row. The next eight methods repeat this with a different column.
        /// </summary>
        void UpdatePrimaryAge()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            // The count is taken fresh on each call, so after the first insert, later calls in the
            // same test take the update path.
            if (query.Count() == 0)
            {
                //insert new deivce record
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                //alter the existing records
                HomeActivity.dbConnection.Execute("UPDATE Device SET AlcoholAge = ?", newDevice.AlcoholAge);
            }
        }

        void UpdateSecondaryAge()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TobaccoAge = ?", newDevice.TobaccoAge);
            }
        }

        void UpdateAntiPassbackEnable()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AntipassbackEnable = ?", newDevice.AntipassbackEnable);
            }
        }

        void UpdateTagEnable()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TagEnable = ?", newDevice.TagEnable);
            }
        }

        void UpdatePassbackTime()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AntipassbackTime = ?", newDevice.AntipassbackTime);
            }
        }

        void UpdateDoNotSaveData()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET DoNotSaveData = ?", newDevice.DoNotSaveData);
            }
        }

        void UpdateAutoDelete()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDelete = ?", newDevice.AutoDelete);
            }
        }

        /// <summary>
        /// Only the AutoDeleteTiming column is written here; the AutoDeleteDays value set on
        /// newDevice is stored only if this call takes the insert path.
        /// </summary>
        void UpdateAutoDeleteTiming()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDeleteTiming = ?", newDevice.AutoDeleteTiming);
            }
        }

        void UpdateLimitCollection()
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<Device>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(newDevice);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET LimitCollection = ?", newDevice.LimitCollection);
            }
        }

        /// <summary>
        /// Stores the server's collection field set. If the LimitCollection table is empty the
        /// received object is inserted; otherwise its fifteen fields overwrite every row.
        /// </summary>
        void UpdateLimitCollectionData(LimitCollection lC)
        {
            //check the db, if exists overwrite, else insert
            var query = HomeActivity.dbConnection.Table<LimitCollection>();

            if (query.Count() == 0)
            {
                HomeActivity.dbConnection.Insert(lC);
            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Address1=?,Address2=?,City=?,State=?,Zip=?,DLNumber=?,DOB=?,DocExpDate=?,DLClass=?,DLRestriction=?,DLEndorsement=?,Sex=?,Height=?,HairColor=?,EyeColor=?", lC.Address1, lC.Address2, lC.City, lC.State, lC.Zip, lC.DLNumber, lC.DOB, lC.DocExpDate, lC.DLClass, lC.DLRestriction, lC.DLEndorsement, lC.Sex, lC.Height, lC.HairColor, lC.EyeColor);
            }
        }

        /// <summary>
        /// The Admin-count pattern: nothing is written unless the Admin table has at least one row,
        /// and nothing is ever inserted. The next seven methods check Admin the same way.
        /// </summary>
        void UpdatePassphrase(string newPincode)
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Admin SET ConfigPinCode = ?", newPincode);
            }
        }

        /// <summary>
        /// The guard counts Admin rows, but the UPDATE changes the Device table, again on every
        /// row. UpdateTrackQuantity, UpdateLeadCapture and the other Device-column methods below
        /// use the same pairing.
        /// </summary>
        void UpdateEnableLocationChecker(bool newSetting)
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET EnableLocationChecker = ?", newSetting);
            }
        }

        void UpdateTrackQuantity(bool newSetting)
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TrackQuantity = ?", newSetting);
            }
        }

        void UpdateLeadCapture(bool newSetting)
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET LeadCapture = ?", newSetting);
            }
        }

        void UpdateDisableChallengeQuestions()
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET DisableChallengeQuestions = ?", newDevice.DisableChallengeQuestions);
            }
        }

        void UpdateAlcoholAgeCheck()
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET AlcoholAgeCheck = ?", newDevice.AlcoholAgeCheck);
            }
        }

        void UpdateTobaccoAgeCheck()
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TobaccoAgeCheck = ?", newDevice.TobaccoAgeCheck);
            }
        }

        void UpdatePrimaryAgeType()
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET PrimaryAgeType = ?", newDevice.PrimaryAgeType);
            }
        }

        void UpdateSecondaryAgeType()
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if(query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET SecondaryAgeType = ?", newDevice.SecondaryAgeType);
            }
        }

        void UpdateOnlineCheck()
        {
            var query = HomeActivity.dbConnection.Table<Admin>();

            if (query.Count() > 0)
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET OnlineCheck = ?", newDevice.OnlineCheck);
                // The second UPDATE writes whatever IDSentryEnabled newDevice already holds; the
                // server response does not change it in this file.
                HomeActivity.dbConnection.Execute("UPDATE Device SET IDSentryEnabled = ?", newDevice.IDSentryEnabled);
            }
        }


        /// <summary>
        /// Gives the view focus, then forces the soft keyboard open with ShowSoftInput and
        /// ToggleSoftInput.
        /// </summary>
        private void ShowKeyboard(View pView)
        {
            pView.RequestFocus();
            InputMethodManager lInputMethodManager = this.GetSystemService(Context.InputMethodService) as InputMethodManager;
            lInputMethodManager.ShowSoftInput(pView, ShowFlags.Forced);
            lInputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }

        private void HideKeyboard()
        {
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // CurrentFocus is null when no view holds focus.
            var focus = CurrentFocus;

            // Falls back to a new View so there is always an object to read a window token from.
            if (focus == null)
                focus = new View(this);

            // Hides the soft keyboard attached to the window of the view whose token is passed.
            inputManager.HideSoftInputFromWindow(focus.WindowToken, HideSoftInputFlags.None);
        }
    }
}
