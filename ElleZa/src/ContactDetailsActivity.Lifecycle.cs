/*
 * Runs the activity's lifecycle around a handheld ID scanner. OnResume registers a broadcast
 * receiver for SCAN_ACTION, reopens the scanner, starts the title-bar timer and sets the sentry
 * icon to match Wi-Fi and device settings. OnPause and OnDestroy undo that registration and
 * release the timers and wake locks. The flags firstRun, photoScan and manualEntryCalled decide
 * which branch each resume takes. ClearScreen resets the result view between scans, and the
 * network helpers run server calls on background tasks. UI changes from those tasks or timers go
 * back through RunOnUiThread.
 */
using System;
using System.ServiceModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using System.IO;
using System.Timers;
using Android.Graphics;

using Android.Locations;
using Android.Graphics.Drawables;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                // Set only on the first resume and acted on at the very end, after the title bar
                // and icons are set up, by opening the IDSentryEULA activity.
                bool showSentryMessage = false;
                // A new receiver is created and registered on every resume. OnPause unregisters
                // it, so the two calls must stay paired.
                mScanReceiver = new ScanReceiver();
                IntentFilter filter = new IntentFilter();
                filter.AddAction(SCAN_ACTION);
                RegisterReceiver(mScanReceiver, filter);

                timerState = new TimerExampleState();
                dimTimerState = new TimerExampleState();

                AgeVerifier = new AgeClass(newDevice.AlcoholAge, newDevice.TobaccoAge);

                // The scan trigger is not broadcast on Play Store builds or when returning from a
                // passport scan.
                if (!HomeActivity.isPlayStoreVersion)
                    if (!photoScan)
                        SendBroadcast(new Intent(SCAN_ACTION));

                // The && chain short-circuits, so bool.Parse(NetConnect) is evaluated only on
                // later, non-photo resumes. A value other than "True" or "False" throws
                // FormatException, which the outer catch handles by finishing the activity.
                if (!firstRun && !photoScan && bool.Parse(newDevice.NetConnect) && !manualEntryCalled)
                {
                    initializeTransferProgressBar();
                }
                else if (firstRun)
                {
                    // Cleared at once so that this block runs once per activity instance.
                    firstRun = false;

                    int wifiSignalLevel = Utils.GetWifiLevel((Android.Net.Wifi.WifiManager)GetSystemService(Context.WifiService));

                    // Example: Wi-Fi level 3, OnlineCheck on, IDSentryEnabled off and no network
                    // connection gives showSentryMessage = true. Any Wi-Fi level of 0 leaves it
                    // false.
                    if (wifiSignalLevel != 0 && newDevice.OnlineCheck && !newDevice.IDSentryEnabled && !isNetConnected)
                    {
                        showSentryMessage = true;
                    }
                }
                else if (photoScan)
                {
                    // Returning from the passport scanner only clears the flag, so the next resume
                    // takes the normal path again.
                    photoScan = false;
                }

                try
                {
                    // Reopens the scanner when it is closed, for example after ScanPassport closed
                    // a scan device before starting the passport activity.
                    if (!sm.IsScanOpened)
                    {
                        sm.OpenScan();
                    }
                }
                catch (Exception e) { }

                // ScreenOrientation is a bool: false locks portrait and true locks landscape.
                if (!newDevice.ScreenOrientation)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }

                AlertDialog.Builder build = new AlertDialog.Builder(this);
                AlertDialog customDialog = build.Create();
                
                customDialog.Show();
                customDialog.Cancel();

                newTitleBar.updateTimeandBattery();
                titleBarTimer.Start();

                // If the click-to-scan layout has no LinearLayout parameters, the method returns
                // here. The title-bar sentry update, the sentry icon, the clock check and the EULA
                // launch are then all skipped.
                LinearLayout.LayoutParams childLayout = (LinearLayout.LayoutParams)clickToScanLayout.LayoutParameters;

                if (childLayout == null)
                    return;

                // A non-zero weight is replaced by full width, zero height and zero weight, which
                // collapses the click-to-scan area. The parameters are only replaced when they
                // differ.
                if (!(childLayout.Weight == 0f))
                {
                    childLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0);
                    clickToScanLayout.LayoutParameters = childLayout;
                }

                newTitleBar.updateTimeandBattery(newDevice.IDSentryEnabled);

                if (newDevice.OnlineCheck)
                {
                    // Each cycle lasts 310 ms, and reverse mode with 10 repeats makes the icon
                    // pulse back and forth eleven times in all.
                    scaleDown.SetDuration(310);
                    scaleDown.RepeatCount = 10;
                    scaleDown.RepeatMode = Android.Animation.ValueAnimatorRepeatMode.Reverse;
                    scaleDown.Start();

                    int wifiSignalLevel = Utils.GetWifiLevel((Android.Net.Wifi.WifiManager)GetSystemService(Context.WifiService));

                    // The icon turns grey when there is no Wi-Fi, when ID Sentry is off, or when
                    // doNotSaveData is set. Otherwise it keeps its current image.
                    if (!(wifiSignalLevel != 0 && newDevice.IDSentryEnabled) || doNotSaveData)
                        thisActivity.sentryIcon.SetImageResource(thisActivity.sentryGreyDrawable);

                    if (wifiSignalLevel == 0)
                    {
                        // A decoded resource bitmap can be immutable, so it is copied into a new
                        // bitmap of the same size and config before the Canvas draws on it.
                        var bm = BitmapFactory.DecodeResource(this.Resources, thisActivity.sentryGreyDrawable);
                        Bitmap.Config conf = bm.GetConfig();    
                        int x = bm.Width;
                        int y = bm.Height;
                        Bitmap bm2 = Bitmap.CreateBitmap(x, y, conf);
                        Canvas canvas = new Canvas(bm2);
                        canvas.DrawBitmap(bm, 0, 0, null);
                        Paint textPaint = new Paint();
                        textPaint.Color = Color.Red;
                        textPaint.SetStyle(Paint.Style.Fill);
                        textPaint.TextSize = 100;
                        // Red text, 100 px high, is drawn from x = 0 with its baseline at y = 250
                        // over the grey icon. Text beyond the bitmap's width or height is clipped.
                        canvas.DrawText("No WiFi", 0, 250, textPaint);

                        thisActivity.sentryIcon.SetImageBitmap(bm2);
                    }
                }
                else
                {
                    thisActivity.sentryIcon.SetImageResource(thisActivity.sentryGreyDrawable);
                }

                // earliestPossibleTime later than the device clock means the clock is behind, so
                // age results could be wrong. The user can open the system date settings or ignore
                // the warning.
                if (earliestPossibleTime > DateTime.Now)
                {
                    //The time on the phone is wrong
                    var alert = new Android.App.AlertDialog.Builder(this);
                    alert.SetTitle("Time Incorrect!");
                    alert.SetMessage("Your current time is incorrect. Ages will not bne calculated correctly when the date is incorrect.");

                    alert.SetPositiveButton("Change Time", (senderAlert, args) =>
                    {
                        try
                        {
                            // Any failure to start the settings screen is shown as a toast and
                            // does not end the activity.
                            StartActivity(new Intent(Android.Provider.Settings.ActionDateSettings));
                        }
                        catch (Exception e)
                        {
                            Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                        }
                    });

                    alert.SetNegativeButton("Ignore", (senderAlert, args) =>
                    {

                    });

                    alert.Show();
                }

                if (showSentryMessage)
                {
                    Intent i = new Intent(this, typeof(IDSentryEULA));
                    StartActivityForResult(i, EULA_CALLBACK_ID);
                }
            }
            catch (Exception e)
            {
                // Any failure during resume is logged, with the message used as the log tag too,
                // and the activity is closed.
                Log.Error(e.Message, e.Message.ToString());
                Finish();
                return;
            }

        }


        protected override void OnStop()
        {
            base.OnStop();
            // Counts every stop of this activity instance. The auto-clear timer is stopped so it
            // cannot fire ClearScreen while the activity is not visible.
            timesStoppedCounter++;
            if (clearScreenTimer != null)
            {
                clearScreenTimer.Stop();
                clearScreenTimer.Dispose();
            }

        }

        protected override void OnPause()
        {
            base.OnPause();
            

            // Cancels the running transfer through its token and clears the flag, so a later
            // resume does not treat the transfer as still running.
            if (transferTaskRunning)
            {
                tokenSource.Cancel();
                transferTaskRunning = false;
            }
            
            if (_locationManager != null)
                _locationManager.RemoveUpdates(this);

            // Undoes the registration made in OnResume. The title-bar timer started there is
            // stopped here.
            UnregisterReceiver(mScanReceiver);

            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            try { 
                // Marks the instance as destroyed before its timers and wake locks are released.
                activityDestroyed = true;

                if (WakeTimer != null)
                    WakeTimer.Dispose();

                // The CPU wake lock is released while it is still held, and only then disposed;
                // any exception here is caught by the handler at the end and shown as a toast.
                if (_wakeLockCPU != null)
                {
                    if (_wakeLockCPU.IsHeld)
                        _wakeLockCPU.Release();
                    _wakeLockCPU.Dispose();
                }

                if (_wakeLockScreenOn != null)
                {
                    _wakeLockScreenOn.Release();
                }

                if (scannerTimer != null)
                {
                    scannerTimer.Stop();
                    scannerTimer.Dispose();
                }

                titleBarTimer.Dispose();

                // -2 is also the value ClearScreen writes, so the sentry result starts from the
                // same reset state.
                CurrentIDSentryResult = -2;
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Builds a dialog that cannot be cancelled, showing the Loading layout under the given
        /// title. It is returned so the caller can dismiss it when its work ends.
        /// </summary>
        protected AlertDialog showDialog(String msg)
        {

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            View customView = LayoutInflater.Inflate(Resource.Layout.Loading, null);

            builder.SetTitle(msg);
            builder.SetView(customView);
            builder.SetCancelable(false);
            AlertDialog dialog = builder.Show();
            return dialog;


        }

        private async void LoadDataToSendToServer()
        {
            // The count queries run on a background task, and the progress dialog is shown and
            // dismissed through RunOnUiThread before and after them.
            await Task.Run((() => {

                RunOnUiThread(() => {
                    progressdialog = new ProgressDialog(this);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Checking offline data...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });

                string returnedmessage = "You have successfully connected with the network. The offline data not sent to the server is detailed below: \n\nRecords: ";
                // Each queue table is counted once, and the seven counts are added into one record
                // total.
                int scansCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM ScansToServer");
                int custcount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM CustStatusToServer");
                int tagcount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM TagsToServer");
                int emailphonecount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM PhoneEmailToServer");
                int photocount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM PhotoToServer");
                int quantitycount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM QuantityTrackerToServer");
                int responsescount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM QuestionnaireResponseToServer");

                // Example: 3 scans, 2 tags and 1 photo waiting give "Records: 6". The scanner name
                // is taken from NetLog.
                int totalrecords = scansCount + custcount + tagcount + emailphonecount + photocount + quantitycount + responsescount;
                returnedmessage += totalrecords.ToString();

                returnedmessage += "\n\nScanner Name: " + newDevice.NetLog;
                // The pending-data counter is reset to 0 once the summary has been built.
                dataToBeSentToServer = 0;


                RunOnUiThread(() => {
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    ShowNetworkConnectedMessage(this, returnedmessage);
                });

            }));
        }
       



        private void ScanPassport(object sender, EventArgs e)
		{
            // Marks that a passport scan is in progress, so the next OnResume does not broadcast
            // SCAN_ACTION or start the transfer progress bar, and clears the flag instead.
            photoScan = true;
            string action = "com.idscanner.almelinmrz.LaunchPassportScanner";

            Intent scan = new Intent();
            scan.SetAction(action);

            try
            {
                // The scan device is closed before the passport activity starts, and any error
                // from closing it is ignored. OnResume reopens the scanner through sm.
                Android.Device.ScanDevice scanDevice = new Android.Device.ScanDevice();
                if (scanDevice.IsScanOpened) scanDevice.CloseScan();
            }
            catch (Exception ex) { }

            // The result comes back to the activity's result handler under
            // PASSPORT_SCAN_CALLBACK_ID.
            StartActivityForResult(scan, PASSPORT_SCAN_CALLBACK_ID);

        }

        private void SetAgeVerificationDrawables()
        {
            // PrimaryAgeType sets the alcohol* fields and SecondaryAgeType sets the tobacco*
            // fields, whatever product types they name. Each field gets an OK icon and a
            // not-verified icon.
            alcoholType = newDevice.PrimaryAgeType;
            tobaccoType = newDevice.SecondaryAgeType;

            // Matching is exact and case-sensitive. Any other value, including null, falls to the
            // generic scan icons.
            if (newDevice.PrimaryAgeType == "Alcohol")
            {
                alcoholOKDrawable = Resource.Drawable.okalcohol;
                alcoholNotDrawable = Resource.Drawable.infoalcohol;
            }
            else if (newDevice.PrimaryAgeType == "Tobacco")
            {
                alcoholOKDrawable = Resource.Drawable.oktobacco;
                alcoholNotDrawable = Resource.Drawable.infotobacco;
            }
            else if (newDevice.PrimaryAgeType == "Dispensary")
            {
                alcoholOKDrawable = Resource.Drawable.okdispensary;
                alcoholNotDrawable = Resource.Drawable.infodispensary;
            }
            else if (newDevice.PrimaryAgeType == "Vape")
            {
                alcoholOKDrawable = Resource.Drawable.okvape;
                alcoholNotDrawable = Resource.Drawable.infovape;
            }
            else if (newDevice.PrimaryAgeType == "Cards")
            {
                alcoholOKDrawable = Resource.Drawable.okcards;
                alcoholNotDrawable = Resource.Drawable.infocards;
            }
            else if (newDevice.PrimaryAgeType == "Slots")
            {
                alcoholOKDrawable = Resource.Drawable.okslots;
                alcoholNotDrawable = Resource.Drawable.infoslots;
            }
            else
            {
                alcoholOKDrawable = Resource.Drawable.okscan;
                alcoholNotDrawable = Resource.Drawable.infoscan;
            }

            // Same mapping for the second age check. For example, "Vape" gives tobaccoOKDrawable =
            // okvape and tobaccoNotDrawable = infovape.
            if (newDevice.SecondaryAgeType == "Alcohol")
            {
                tobaccoOKDrawable = Resource.Drawable.okalcohol;
                tobaccoNotDrawable = Resource.Drawable.infoalcohol;
            }
            else if (newDevice.SecondaryAgeType == "Tobacco")
            {
                tobaccoOKDrawable = Resource.Drawable.oktobacco;
                tobaccoNotDrawable = Resource.Drawable.infotobacco;
            }
            else if (newDevice.SecondaryAgeType == "Dispensary")
            {
                tobaccoOKDrawable = Resource.Drawable.okdispensary;
                tobaccoNotDrawable = Resource.Drawable.infodispensary;
            }
            else if (newDevice.SecondaryAgeType == "Vape")
            {
                tobaccoOKDrawable = Resource.Drawable.okvape;
                tobaccoNotDrawable = Resource.Drawable.infovape;
            }
            else if (newDevice.SecondaryAgeType == "Cards")
            {
                tobaccoOKDrawable = Resource.Drawable.okcards;
                tobaccoNotDrawable = Resource.Drawable.infocards;
            }
            else if (newDevice.SecondaryAgeType == "Slots")
            {
                tobaccoOKDrawable = Resource.Drawable.okslots;
                tobaccoNotDrawable = Resource.Drawable.infoslots;
            }
            else
            {
                tobaccoOKDrawable = Resource.Drawable.okscan;
                tobaccoNotDrawable = Resource.Drawable.infoscan;
            }

            grandfatherClauseDrawable = Resource.Drawable.infograndfather;
        }

        public void SetIDSentryDrawables()
        {

            // These fields hold resource ids for the sentry icon states. The flashing state is
            // kept as a loaded AnimationDrawable object instead.
            sentryBlueDrawable = Resource.Drawable.sentryblue;
            sentryGreenDrawable = Resource.Drawable.sentrygreen;
            sentryRedDrawable = Resource.Drawable.sentryred;
            sentryYellowDrawable = Resource.Drawable.sentryyellow;
            sentryGreyDrawable = Resource.Drawable.sentrygrey;

            sentryFlashingDrawable = (AnimationDrawable)Resources.GetDrawable(Resource.Drawable.animationflashingsentry);

        }

        public void SetLeafLogixDrawables()
        {

            // Resource ids for the three customer-status icons used with the API results.
            api_returning_customer_Drawable = Resource.Drawable.llreturningcustomer120;
            api_new_customer_Drawable = Resource.Drawable.llnewcustomer120;
            api_not_sent_Drawable = Resource.Drawable.llupdatenotset120;
            
        }

        public void ClearScreen()
        {
            // Blanks each result text field. SetText throws if an id has no TextView in the
            // current layout.
            SetText(Resource.Id.txtFullName, "");
            SetText(Resource.Id.txtStreet, "");
            SetText(Resource.Id.txtCity, "");
            SetText(Resource.Id.txtState, "");
            SetText(Resource.Id.txtZip, "");
            SetText(Resource.Id.txtCountry, "");
            SetText(Resource.Id.txtDocNumber, "");
            SetText(Resource.Id.txtDocType, "");
            SetText(Resource.Id.txtSex, "");
            SetText(Resource.Id.txtAge, "");
            SetText(Resource.Id.txtHeight, "");
            SetText(Resource.Id.txtWeight, "");
            // Clears the last ID Sentry result back to -2.
            CurrentIDSentryResult = -2;

            // The blue icon is set only when online checks and ID Sentry are both on and data may
            // be saved. Otherwise the icon keeps its current image.
            if (newDevice.OnlineCheck && newDevice.IDSentryEnabled && !doNotSaveData)
                thisActivity.sentryIcon.SetImageResource(thisActivity.sentryBlueDrawable);

            if (thisActivity.scaleDown.IsRunning)
                thisActivity.scaleDown.Cancel();
            // Removing a handler that was never added does nothing, so both photo handlers are
            // removed from both views whichever one is attached.
            thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
            thisActivity.userPic2.Click -= thisActivity.TakeAPicture;
            thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
            thisActivity.userPic2.Click -= thisActivity.ShowAPicture;

            userPic1.SetImageResource(Resource.Drawable.placeholder);
            userPic2.SetImageResource(Resource.Drawable.placeholder);
            manualEntryCalled = false;

            // Puts back the alert image stored when a server call failed, and turns off editing.
            if (previousDrawable != null)
            {
                thisActivity.ivAlert.SetImageDrawable(thisActivity.previousDrawable);
                thisActivity.editable = false;
            }

            // The passport bitmaps are disposed and set to null, so the next scan starts without
            // them and a second clear skips them.
            if (passportPhotoFace != null)
            {
                passportPhotoFace.Dispose();
                passportPhotoFace = null;
            }
            if (passportPhotoFull != null)
            {
                passportPhotoFull.Dispose();
                passportPhotoFull = null;
            }
            // Both age icons go back to their not-verified images chosen in
            // SetAgeVerificationDrawables.
            alcIcon.SetImageResource(thisActivity.alcoholNotDrawable);
            tobIcon.SetImageResource(thisActivity.tobaccoNotDrawable);
            
            thisActivity.statusLayout.SetBackgroundColor(Color.White);

            thisActivity.tvStatusMessage.Text = "Ready To Scan";
            btnTag.Enabled = false;
            btnEmailPhone.Enabled = false;
            

            // With lead capture on, fill-in answers are emptied and multiple-choice answers go
            // back to option 0, and the form scrolls back to the top.
            if (newDevice.LeadCapture)
            {
                foreach (var item in questionDisplays)
                {
                    if (item.questionType == "Fill-in")
                    {
                        item.questionResponse.Text = "";
                    }
                    else if (item.questionType == "Multiple Choice")
                    {
                        item.questionOptions.SetSelection(0);
                    }
                }
                ScrollView s = FindViewById<ScrollView>(Resource.Id.mainConstraintLayout);

                s.ScrollY = 0;
            }
        }

        /// <summary>
        /// The timer raises Elapsed off the UI thread, so ClearScreen is posted to the UI thread.
        /// </summary>
        private void AutoClearScreen(object sender, ElapsedEventArgs e)
        {
            RunOnUiThread(() => {
                ClearScreen();
            });
        }

        static public System.ServiceModel.BasicHttpBinding CreateBasicHttp()
        {
            // Both the buffer and received-message limits are set to the Int32 maximum,
            // 2147483647.
            var returnValue = new System.ServiceModel.BasicHttpBinding
            {
                Name = "basicHttpBinding",
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = 2147483647
            };

            // The send, open and receive timeouts are each set to the same 30 seconds.
            TimeSpan timeout = new TimeSpan(0, 0, 30);
            returnValue.SendTimeout = timeout;
            returnValue.OpenTimeout = timeout;
            returnValue.ReceiveTimeout = timeout;

            return returnValue;
        }

        static private void turnOffScreenFlag(Object state)
        {
            // Called with a shared counter that grows by one on each call. The screen wake lock is
            // released only on the call where it reaches exactly 10, and only if it is still held.
            TimerExampleState ss = (TimerExampleState)state;
            ss.counter++;

            if (ss.counter == 10)
            {
                if (thisActivity._wakeLockScreenOn != null)
                    if (thisActivity._wakeLockScreenOn.IsHeld)
                        thisActivity._wakeLockScreenOn.Release();
            }
        }
        static private void turnOffDim(Object state)
        {
            TimerExampleState ss = (TimerExampleState)state;

            // The count only grows while a screen wake lock exists and is not held, so the 10
            // calls start once the screen lock is gone. The CPU lock is then released only if it
            // is still held.
            if (thisActivity._wakeLockScreenOn != null)
                if (!thisActivity._wakeLockScreenOn.IsHeld)
                    ss.counter++;

            try
            {
                if (ss.counter == 10)
                {
                    if (thisActivity._wakeLockCPU != null)
                        if (thisActivity._wakeLockCPU.IsHeld)
                            thisActivity._wakeLockCPU.Release();
                }
            }
            catch (Exception e)
            {
                // A failure releasing the CPU lock is shown as a toast.
                Toast.MakeText(thisActivity, e.Message.ToString(), ToastLength.Short).Show();
            }
        }

        private void increaseScanCountOnNetwork()
        {
            try
            {
                // The server is called only when NetConnect parses as true. The catch handles
                // failures before the task starts, such as an unparseable NetConnect value.
                if (bool.Parse(newDevice.NetConnect))
                {
                    SendDataToServer putdata = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);

                    // The task awaits the counter update and then shows the returned counts
                    // through ShowServerCounts.
                    var updateAlmeLinWebProfile = new Task(async () =>
                    {
                        await putdata.IncreaseScanCount();
                        ShowServerCounts(putdata);
                    });
                    updateAlmeLinWebProfile.Start();
                }
            }
            catch (Exception e)
            {
                // On failure, the red alert image is stored in previousDrawable, so ClearScreen
                // shows it again on the next reset.
                connectedToNetwork = false;
                RunOnUiThread(() => {
                    ivAlert.SetImageResource(Resource.Drawable.redalert);
                    previousDrawable = ivAlert.Drawable;
                    Toast.MakeText(this, "Unable to connect to server -" + e.Message, ToastLength.Short).Show();
                });

            }
        }

        private void decreaseScanCountOnNetwork()
        {
            try
            {
                // Mirrors increaseScanCountOnNetwork, calling DecreaseScanCount instead.
                if (bool.Parse(newDevice.NetConnect))
                {
                    SendDataToServer putdata = new SendDataToServer(newDevice?.NetAddress, newDevice?.NetLog, newDevice?.NetKey);

                    var updateAlmeLinWebProfile = new Task(async () =>
                    {
                        await putdata.DecreaseScanCount();
                        ShowServerCounts(putdata);
                    });
                    updateAlmeLinWebProfile.Start();
                }
            }
            catch (Exception e)
            {
                connectedToNetwork = false;
                RunOnUiThread(() => {
                    ivAlert.SetImageResource(Resource.Drawable.redalert);
                    previousDrawable = ivAlert.Drawable;
                    Toast.MakeText(this, "Unable to connect to server -" + e.Message, ToastLength.Short).Show();
                });

            }
        }

        // The counter calls answer with the server's counts, shown as the scan's reply shows them.
        private void ShowServerCounts(SendDataToServer putdata)
        {
            // Nothing changes when the call failed. Otherwise the reply is read as a
            // LoginReturnObject, its response gives the scanner and global counts, and these are
            // set on the UI thread.
            if (!putdata.responseSuccess)
                return;
            LoginResponse counts = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginReturnObject>(putdata.ResponseFromServer).response;
            RunOnUiThread(() =>
            {
                tvCount.Text = counts.ScannerScanCount.ToString();
                tvGlobalCount.Text = counts.GlobalScanCount.ToString();
            });
        }

        private void checkNetworkStatus(bool populateCachedTagData)
        {
            try
            {
                // Builds a SettingsSyncScope with the server client and a gt carrying this
                // activity and the flag, then runs its SendData on a background task.
                if (bool.Parse(newDevice.NetConnect))
                {
                    SendDataToServer putdata = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);

                    var updateAlmeLinWebProfile = new Task(() =>
                    {
                        new SettingsSyncScope { sendData = putdata, bme = new gt { blv = this, populateCachedTagData = populateCachedTagData } }.SendData();
                    });
                    updateAlmeLinWebProfile.Start();
                }
            }
            catch (Exception e)
            {
                // Same failure handling as the scan-count calls: the connection flag is cleared,
                // the red alert is stored and a toast is shown.
                connectedToNetwork = false;
                RunOnUiThread(() => {
                    ivAlert.SetImageResource(Resource.Drawable.redalert);
                    previousDrawable = ivAlert.Drawable;
                    Toast.MakeText(this, "Unable to connect to server -" + e.Message, ToastLength.Short).Show();
                });

            }
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Static so that static callbacks can use it. It looks up the view through the shared
        /// thisActivity reference, not an instance of its own.
        /// </summary>
        static private void SetText(int resourceID, string value)
        {
            TextView tv = thisActivity.FindViewById<TextView>(resourceID);
            tv.Text = value;
        }
    }
}
