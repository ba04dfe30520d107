/*
 * Runs the contact screen's laser-scan button, its continuous-scan timers, its customer photo
 * slots and its saved settings. A press on the scan button starts a scan. In continuous mode it
 * also builds two timers: one repeats the scan through ScanAgain, and one ends the cycle through
 * StopScanning. StopScanning then shows a tap-to-scan overlay that Move keeps shifting to random
 * spots. The photo methods share App._file, App._dir and senderID, so ShowAPicture, OnDialogClosed
 * and ReplaceAPicture must agree on which slot is active. The Update methods write single columns
 * of the Device, Admin or LimitCollection tables through HomeActivity.dbConnection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Java.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite.Net;
using SQLite.Net.Attributes;


using Newtonsoft.Json.Serialization;
using System.Threading;
using System.Net.Http;
using System.Timers;
using Android.Graphics.Drawables;
using Android.Hardware;
using static Android.Icu.Text.Transliterator;
using Android.Renderscripts;


using SkiaSharp;

using View = Android.Views.View;
using static Android.Renderscripts.ScriptIntrinsicBlur;
using System.Security.Policy;
using BrabeNex;
using AamvaHandler;

using Android.Provider;
using MWBarcodeScanner;
using Xamarin.Essentials;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {

        /// <summary>
        /// Shows a dialog with only a message and an OK button that does nothing but close it.
        /// </summary>
        void ShowMessage(string message)
        {
            var dialog = new AlertDialog.Builder(this);

            dialog.SetMessage(message);

            dialog.SetPositiveButton("OK", delegate { });

            // Show the alert dialog to the user.
            dialog.Show();
        }

        /// <summary>
        /// Same as the one-argument overload, but also sets a title above the message.
        /// </summary>
        void ShowMessage(string title, string message)
        {
            var dialog = new AlertDialog.Builder(this);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.SetPositiveButton("OK", delegate { });
            dialog.Show();
        }

        /// <summary>
        /// Asks before resetting the scan counter; only the Clear button reaches
        /// modifyCardCount(true).
        /// </summary>
        private void ConfirmCounterClear()
        {
            var dialog = new AlertDialog.Builder(this);

            dialog.SetMessage("Are you sure you want to clear the scan counter? (This does not remove scan data)");

            // The anonymous delegate defers the call, so modifyCardCount runs only when Clear is
            // tapped, not while the dialog is being built.
            dialog.SetPositiveButton("Clear", delegate { modifyCardCount(true); });
            dialog.SetNegativeButton("Cancel", delegate { });


            // Show the alert dialog to the user.
            dialog.Show();
        }

        /// <summary>
        /// Handles touches for every view that registers this listener, but acts only on
        /// btnLaserScan.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            // Views are matched by Id, so any view sharing btnLaserScan's Id takes this branch
            // too.
            if (btnLaserScan.Id == v.Id)
            {

                // Only the Down action is handled; Up, Move and Cancel fall through with no case.
                switch (e.Action)
                {

                    case MotionEventActions.Down:
                        v.Pressed = true;

                        // In continuous mode each press replaces both timers, so an earlier
                        // press's timers are stopped and disposed rather than left running beside
                        // the new ones.
                        if (newDevice.ContinuousScanMode == true)
                        {
                            scannerTimer.Stop();
                            scannerTimer.Dispose();
                            scannerTimer = new System.Timers.Timer();
                            scannerTimer.Start();
                            // ReScanDelay is used directly as the millisecond Interval, for
                            // example 2000 gives a rescan every two seconds.
                            scannerTimer.Interval = newDevice.ReScanDelay;
                            scannerTimer.Enabled = true;
                            // The new timer has no handlers yet, so removing first and then adding
                            // leaves exactly one ScanAgain subscription.
                            scannerTimer.Elapsed -= new ElapsedEventHandler(ScanAgain);
                            scannerTimer.Elapsed += new ElapsedEventHandler(ScanAgain);

                            pauseContinuiousScanningTimer.Stop();
                            pauseContinuiousScanningTimer.Dispose();
                            pauseContinuiousScanningTimer = new System.Timers.Timer();
                            pauseContinuiousScanningTimer.Start();
                            // ContinuousTimeOut is converted from seconds to milliseconds, so a
                            // value of 30 makes StopScanning fire after 30000 ms.
                            pauseContinuiousScanningTimer.Interval = (newDevice.ContinuousTimeOut * 1000);
                            pauseContinuiousScanningTimer.Enabled = true;
                            pauseContinuiousScanningTimer.Elapsed -= new ElapsedEventHandler(StopScanning);
                            pauseContinuiousScanningTimer.Elapsed += new ElapsedEventHandler(StopScanning);
                        }
                        // StartScan on sm is called on every Down press, whether or not continuous
                        // mode is on.
                        sm.StartScan();

                        break;
                }

            }

            
            // Returns true for every view and every action, so the touch is always reported as
            // handled.
            return true;
        }

        public void OnClick(View v)
        {

        }

#pragma warning disable CA1416
        /// <summary>
        /// Timer callback in continuous mode. System.Timers.Timer raises Elapsed on a thread-pool
        /// thread, so this method touches no views.
        /// </summary>
        public void ScanAgain(Object sender, ElapsedEventArgs e)
        {
            // Throws away the timer that just fired and builds a fresh one with the current
            // ReScanDelay, so a changed delay takes effect on the next cycle.
            scannerTimer.Stop();
            scannerTimer.Dispose();
            scannerTimer = new System.Timers.Timer();
            scannerTimer.Start();
            scannerTimer.Interval = newDevice.ReScanDelay;
            scannerTimer.Enabled = true;
            scannerTimer.Elapsed -= new ElapsedEventHandler(ScanAgain);
            scannerTimer.Elapsed += new ElapsedEventHandler(ScanAgain);

            // Each elapse ends in another StartScan call on sm, so scans repeat every ReScanDelay
            // ms until StopScanning detaches this handler.
            sm.StartScan();
        }

        /// <summary>
        /// Fires once the continuous timeout passes. It ends the scan cycle, then switches the
        /// tap-to-scan overlay in or out on the UI thread.
        /// </summary>
        public void StopScanning(Object sender, ElapsedEventArgs e)
        {
            // The flag is set before the timers are torn down.
            pauseContinuiousScanning = true;
            scannerTimer.Elapsed -= new ElapsedEventHandler(ScanAgain);
            scannerTimer.Stop();
            scannerTimer.Dispose();

            pauseContinuiousScanningTimer.Elapsed -= new ElapsedEventHandler(StopScanning);
            pauseContinuiousScanningTimer.Stop();
            pauseContinuiousScanningTimer.Dispose();

            // Layout changes must run on the UI thread because this method is invoked from a timer
            // thread.
            thisActivity.RunOnUiThread(() =>
            {
                // The cast assumes clickToScanLayout sits in a LinearLayout; the null check covers
                // a view that has no layout parameters yet.
                var clickToScanParams = (LinearLayout.LayoutParams)clickToScanLayout.LayoutParameters;

                if (clickToScanParams != null)
                {
                    // Weight is used as a toggle: 0 means the overlay is collapsed and gets
                    // expanded here; any other weight sends control to the else branch, which
                    // collapses it.
                    if (clickToScanParams.Weight == 0)
                    {
                        // A height of 0 with weight 12.5 lets the LinearLayout size the overlay by
                        // its share of the parent's total weight.
                        clickToScanParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 12.5f);
                        clickToScanLayout.LayoutParameters = clickToScanParams;

                        Random rnd = new Random();
                        // The offsets leave room for the label: x is in [0, Measuredwidth - 250)
                        // and y in [0, Measuredheight - 150). Random.Next throws if the width is
                        // below 250 or the height below 150.
                        int x = rnd.Next(0, Measuredwidth - 250);
                        int y = rnd.Next(0, Measuredheight - 150);

                        LinearLayout.LayoutParams clickToScanWidgetParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                        clickToScanWidgetParams.SetMargins(x, y, 0, 0);

                        tvClickToScan.LayoutParameters = clickToScanWidgetParams;

                    // pauseContinuiousScanningTimer is reused here as the overlay's move timer.
                    // Its AutoReset defaults to true, so Move fires every ReScanDelay ms until the
                    // timer is replaced or disposed.
                    thisActivity.pauseContinuiousScanningTimer = new System.Timers.Timer();
                    thisActivity.pauseContinuiousScanningTimer.Start();
                    thisActivity.pauseContinuiousScanningTimer.Interval = thisActivity.newDevice.ReScanDelay;
                    thisActivity.pauseContinuiousScanningTimer.Enabled = true;
                    thisActivity.pauseContinuiousScanningTimer.Elapsed -= new ElapsedEventHandler(thisActivity.Move);
                    thisActivity.pauseContinuiousScanningTimer.Elapsed += new ElapsedEventHandler(thisActivity.Move);
                }
                else
                {
                            // Collapses the overlay by giving it zero weight alongside its zero
                            // height.
                            clickToScanParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0f);
                    clickToScanLayout.LayoutParameters = clickToScanParams;
                }
                }
            });
        }
        /// <summary>
        /// Moves the tap-to-scan label to a new random spot on each tick, with the same bounds
        /// StopScanning uses.
        /// </summary>
        public void Move(Object sender, ElapsedEventArgs e)
        {
            thisActivity.RunOnUiThread(() =>
            {
                // A new Random is created on each tick; the margins are recomputed from
                // Measuredwidth and Measuredheight each time, so a changed size is picked up.
                Random rnd = new Random();
                int x = rnd.Next(0, Measuredwidth - 250);
                int y = rnd.Next(0, Measuredheight - 150);

                LinearLayout.LayoutParams clickToScanWidgetParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                clickToScanWidgetParams.SetMargins(x, y, 0, 0);

                tvClickToScan.LayoutParameters = clickToScanWidgetParams;
            });

        }

        /// <summary>
        /// Reports whether any installed activity can handle an image-capture intent.
        /// </summary>
        private bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            // MatchDefaultOnly limits the query to activities that accept the default category,
            // which is what an implicit StartActivity needs.
            IList<ResolveInfo> availableActivities = PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);

            return availableActivities != null && availableActivities.Count > 0;
        }

        //picture functions
        private void ShowAPicture(object sender, EventArgs eventArgs)
        {
            string filename = "";
            // The query is lazy: each Count() and ElementAt() below runs against the Photo table
            // again for this customer.
            SQLite.Net.TableQuery<Photo> result = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(newCustomerScan.CustomerID));

            // Slot 1 always shows the first photo row. ElementAt throws if the customer has no
            // photo rows.
            if (sender == userPic1)
            {
                senderID = 1;
                filename = result.ElementAt(0).PhotoFilename;
            }
            else if (sender == userPic2)
            {
                // Slot 2 shows the second row only when there are exactly two rows; otherwise it
                // falls back to the first, for example a customer with one photo sees the same
                // image in both slots.
                senderID = 2;
                if(result.Count() == 2)
                    filename = result.ElementAt(1).PhotoFilename;
                else
                    filename = result.ElementAt(0).PhotoFilename;
            }

            // Sets the shared App._file that the picture fragment and later camera calls read.
            App._file = new Java.IO.File(App._dir, filename);

            // An existing file opens the picture dialog; a missing file leads to the else branch,
            // which deletes the stale row.
            if (App._file != null && System.IO.File.Exists(App._file.Path))
            {
                try
                {

                    UserPictureFragment userPictureFragment = UserPictureFragment.NewInstance();
                    // Subscribing before Show lets OnDialogClosed pick the slot recorded in
                    // senderID when the user asks to replace the image.
                    userPictureFragment.DialogClosed += OnDialogClosed;
                    userPictureFragment.Show(FragmentManager, "dialog");
                    // replaceImage is read right after Show, which returns before the user
                    // answers, so the DialogClosed handler is the path that acts on the user's
                    // choice.
                    if (userPictureFragment.replaceImage)
                    {
                        if (senderID == 1)
                        {
                            ReplaceAPicture(userPic1, new EventArgs());
                        }
                        else if (senderID == 2)
                        {
                            ReplaceAPicture(userPic2, new EventArgs());
                        }

                    };
                }
                catch (Exception e)
                {
                    // Any exception from creating or showing the fragment is shown as a short
                    // toast instead of being thrown.
                    Toast.MakeText(this, e.Message, ToastLength.Short).Show();
                }
            }
            else if (App._file != null && !System.IO.File.Exists(App._file.Path))
            {
                // Finds the row whose filename matches the missing file, so only that photo's
                // record is deleted.
                SQLite.Net.TableQuery<Photo> temp = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(newCustomerScan.CustomerID) && v.PhotoFilename == filename);
                Photo newPhoto = temp.FirstOrDefault();
                // FirstOrDefault gives null when no row matches, and newPhoto.PhotoId is then read
                // without a check.
                HomeActivity.dbConnection.Delete<Photo>(newPhoto.PhotoId);
                HomeActivity.dbConnection.Commit();
                // After the stale row is removed, the slot's click handler is switched from
                // viewing to capturing, and the camera is opened at once.
                if (sender == userPic1)
                {
                    userPic1.Click -= ShowAPicture;
                    userPic1.Click += TakeAPicture;
                    TakeAPicture(sender, eventArgs);
                }
                else if (sender == userPic2)
                {
                    userPic2.Click -= ShowAPicture;
                    userPic2.Click += TakeAPicture;
                    TakeAPicture(sender, eventArgs);
                }
            }
        }

        //db functions

        private void UpdatePrimaryAge()
        {
            // Upsert pattern shared by the Device setters below: an empty table gets the whole
            // newDevice inserted; otherwise only one column is written from newDevice.
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                // The UPDATE has no WHERE clause, so it sets AlcoholAge on every Device row.
                HomeActivity.dbConnection.Execute("UPDATE Device SET AlcoholAge = ?", newDevice.AlcoholAge);
            }


        }

        private void UpdateSecondaryAge()
        {
            // Same empty-table insert as UpdatePrimaryAge, but the update path writes only
            // TobaccoAge.
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TobaccoAge = ?", newDevice.TobaccoAge);
            }


        }

        private void UpdateAntiPassbackEnable()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                // Writes only AntipassbackEnable; on an empty table the insert stores every
                // newDevice field instead.
                HomeActivity.dbConnection.Execute("UPDATE Device SET AntipassbackEnable = ?", newDevice.AntipassbackEnable);
            }


        }

        private void UpdateTagEnable()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET TagEnable = ?", newDevice.TagEnable);
            }


        }

        private void UpdatePassbackTime()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                // AntipassbackTime is stored as newDevice holds it; no unit conversion happens
                // here.
                HomeActivity.dbConnection.Execute("UPDATE Device SET AntipassbackTime = ?", newDevice.AntipassbackTime);
            }


        }

        private void UpdateDoNotSaveData()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET DoNotSaveData = ?", newDevice.DoNotSaveData);
            }


        }

        private void UpdateAutoDelete()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                // Like the other setters, the update path writes one column, AutoDelete, to every
                // Device row.
                HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDelete = ?", newDevice.AutoDelete);
            }
        }

        private void UpdateAutoDeleteTiming()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                // Stores AutoDeleteTiming unchanged; its range is not checked here.
                HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDeleteTiming = ?", newDevice.AutoDeleteTiming);
            }
        }

        private void UpdateLimitCollection()
        {
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(newDevice);

            }
            else
            {
                HomeActivity.dbConnection.Execute("UPDATE Device SET LimitCollection = ?", newDevice.LimitCollection);
            }
        }

        private void UpdateLimitCollectionData(LimitCollection lC)
        {
            // Same upsert for the LimitCollection table, using the passed object instead of
            // newDevice.
            SQLite.Net.TableQuery<LimitCollection> userProfile = HomeActivity.dbConnection.Table<LimitCollection>();
            //if table empty insert
            if ((userProfile.Count() == 0))
            {
                HomeActivity.dbConnection.Insert(lC);

            }
            else
            {
                // Fifteen placeholders match fifteen arguments in the same order; the statement
                // has no WHERE clause, so every LimitCollection row takes these values.
                HomeActivity.dbConnection.Execute("UPDATE LimitCollection SET Address1=?,Address2=?,City=?,State=?,Zip=?,DLNumber=?,DOB=?,DocExpDate=?,DLClass=?,DLRestriction=?,DLEndorsement=?,Sex=?,Height=?,HairColor=?,EyeColor=?", lC.Address1, lC.Address2, lC.City, lC.State, lC.Zip, lC.DLNumber, lC.DOB, lC.DocExpDate, lC.DLClass, lC.DLRestriction, lC.DLEndorsement, lC.Sex, lC.Height, lC.HairColor, lC.EyeColor);
            }
        }

        /// <summary>
        /// Changes the configuration pin only when an Admin row already exists; with none, nothing
        /// is written and nothing is inserted.
        /// </summary>
        private void UpdatePassphrase(string newPincode)
        {
            SQLite.Net.TableQuery<Admin> userProfile = HomeActivity.dbConnection.Table<Admin>();
            if ((userProfile.Count() > 0))
            {
                HomeActivity.dbConnection.Execute("UPDATE Admin SET ConfigPinCode = ?", newPincode);
            }
        }

        private void UpdateEnableLocationChecker(bool newSetting)
        {
            // Unlike the upsert setters, these boolean setters skip the write entirely when Device
            // is empty.
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET EnableLocationChecker = ?", newSetting);
            }
        }

        private void UpdateTrackQuantity(bool newSetting)
        {
            // TrackQuantity is written from the argument, not from newDevice.
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET TrackQuantity = ?", newSetting);
            }
        }

        private void UpdateLeadCapture(bool newSetting)
        {
            // LeadCapture is taken from the argument and written to every Device row.
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET LeadCapture = ?", newSetting);


            }
        }

        private void UpdateDisableChallengeQuestions()
        {
            // Update-only; the value comes from newDevice.DisableChallengeQuestions.
            SQLite.Net.TableQuery<Device> userProfile = HomeActivity.dbConnection.Table<Device>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET DisableChallengeQuestions = ?", newDevice.DisableChallengeQuestions);


            }
        }

        private void UpdateAlcoholAgeCheck()
        {
            // The guard counts Admin rows, while the statement updates Device, so the write
            // happens only when Admin has at least one row.
            SQLite.Net.TableQuery<Admin> userProfile = HomeActivity.dbConnection.Table<Admin>();
            if ((userProfile.Count() > 0))
            {
                // found  update

                HomeActivity.dbConnection.Execute("UPDATE Device SET AlcoholAgeCheck = ?", newDevice.AlcoholAgeCheck);



            }
        }

        private void UpdateTobaccoAgeCheck()
        {
            // Same Admin-count guard as UpdateAlcoholAgeCheck, writing TobaccoAgeCheck on Device.
            SQLite.Net.TableQuery<Admin> userProfile = HomeActivity.dbConnection.Table<Admin>();
            if ((userProfile.Count() > 0))
            {
                // found  update

                HomeActivity.dbConnection.Execute("UPDATE Device SET TobaccoAgeCheck = ?", newDevice.TobaccoAgeCheck);



            }
        }

        private void UpdatePrimaryAgeType()
        {
            // Admin-count guard again; PrimaryAgeType is written to every Device row.
            SQLite.Net.TableQuery<Admin> userProfile = HomeActivity.dbConnection.Table<Admin>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET PrimaryAgeType = ?", newDevice.PrimaryAgeType);
            }
        }

        private void UpdateSecondaryAgeType()
        {
            // Admin-count guard again; SecondaryAgeType is written to every Device row.
            SQLite.Net.TableQuery<Admin> userProfile = HomeActivity.dbConnection.Table<Admin>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET SecondaryAgeType = ?", newDevice.SecondaryAgeType);



            }
        }

        private void UpdateOnlineCheck()
        {
            // Writes two Device columns as separate statements under one Admin-count guard.
            SQLite.Net.TableQuery<Admin> userProfile = HomeActivity.dbConnection.Table<Admin>();
            if ((userProfile.Count() > 0))
            {
                // found  update
                HomeActivity.dbConnection.Execute("UPDATE Device SET OnlineCheck = ?", newDevice.OnlineCheck);
                // IDSentryEnabled is written in the same call, so changing OnlineCheck also stores
                // the current IDSentryEnabled value.
                HomeActivity.dbConnection.Execute("UPDATE Device SET IDSentryEnabled = ?", newDevice.IDSentryEnabled);



            }
        }

        /// <summary>
        /// Handles the picture dialog's close. Only a true ReturnValue starts a replacement.
        /// </summary>
        void OnDialogClosed(object sender, UserPictureFragment.DialogEventArgs e)
        {
            if (e.ReturnValue == true)
            {
                // senderID was set by ShowAPicture, so the replacement targets the slot that
                // opened the dialog; any other value does nothing.
                if (senderID == 1)
                {
                    ReplaceAPicture(userPic1, new System.EventArgs());
                }
                else if (senderID == 2)
                {
                    ReplaceAPicture(userPic2, new System.EventArgs());
                }

            }
        }


        /// <summary>
        /// Opens the manual entry screen and expects a result tagged MANUAL_ID_CALLBACK_ID.
        /// </summary>
        private void StartManualEntry(object sender, EventArgs eventArgs)
        {

            Intent intent = new Intent(this, typeof(ManualEntryActivity));



            // The flag is set before the activity is launched, so it is already true while the
            // result is pending.
            manualEntryCalled = true;

            StartActivityForResult(intent, MANUAL_ID_CALLBACK_ID);



        }

        /// <summary>
        /// Passes the customer ID and the current networkImageCount as extras; no result is
        /// requested.
        /// </summary>
        public void LoadNetworkGallery(object sender, EventArgs eventArgs)
        {
            Intent intent = new Intent(this, typeof(NetworkGalleryActivity));
            intent.PutExtra("CustomerID", newCustStatus.CustomerID);
            intent.PutExtra("ImageCount", networkImageCount);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Captures a photo not tied to any customer, stored under App._freepicdir in a folder per
        /// day.
        /// </summary>
        private void TakeAFreePicture(object sender, EventArgs eventArgs)
        {
            // When the photo feature is off, only a message is shown and no folder or file is
            // created.
            if (HomeActivity.Feature_Photos == false)
            {
                ShowMessage(this, "Photos are a premium feature. Please contact Velrator if you would like to unlock this feature. Our phone number is 800-555-0100.");
            }
            else
            {
                FillPhotoList();
                // The yyyy-MM-dd folder name groups each day's pictures; the folder is created on
                // first use that day.
                string dt = System.DateTime.Now.ToString("yyyy-MM-dd");

                if (!System.IO.Directory.Exists(App._freepicdir + Java.IO.File.Separator + dt))
                    System.IO.Directory.CreateDirectory(App._freepicdir + Java.IO.File.Separator + dt);
                Intent intent = new Intent(MediaStore.ActionImageCapture);


                App._subdir = dt;
                // The name has no seconds field: HH-mm is followed by ffff, the ten-thousandths of
                // a second, so two shots in the same minute get different names only through that
                // fraction.
                App._file = new Java.IO.File(App._freepicdir, dt + Java.IO.File.Separator +
                    String.Format("{0}.jpg", System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff")));

                // The content URI comes from the FileProvider registered under the package name
                // plus ".provider", so the camera app can write to a file private to this app.
                Android.Net.Uri photoURI = AndroidX.Core.Content.FileProvider.GetUriForFile(
                    this,
                    ApplicationContext.PackageName + ".provider",
                    App._file);

                intent.PutExtra(MediaStore.ExtraOutput,
                  photoURI);

                // The toast is shown before the camera opens; the result comes back under
                // FREEPIC_REQUEST_CODE.
                Android.Widget.Toast.MakeText(this, "Tap on screen to focus.\n\nPress triple dots to access flash.", ToastLength.Short).Show();
                StartActivityForResult(intent, FREEPIC_REQUEST_CODE);


            }
        }

        /// <summary>
        /// Builds a base name from the current customer, such as last "A" and first "B" giving
        /// "A-B-" followed by the timestamp; the caller adds ".jpg".
        /// </summary>
        public string pictureFileNameFormat()
        {
            return thisActivity.newCustStatus.LastName + "-" + thisActivity.newCustStatus.FirstName + "-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff");
        }

        /// <summary>
        /// Same pattern as pictureFileNameFormat, but with names passed in rather than read from
        /// newCustStatus.
        /// </summary>
        public string pictureFileNameFormatWithInfo(string last, string first)
        {
            return last + "-" + first + "-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff");
        }

        /// <summary>
        /// The camera button's photo goes to the first picture slot the customer has no photo in.
        /// </summary>
        private void TakeAPicture()
        {
            string customerID = newCustStatus.CustomerID;
            // Any photo row for this customer counts, so a customer with one or more photos is
            // routed to userPic2.
            bool hasPhoto = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(customerID)).Count() > 0;
            TakeAPicture(hasPhoto ? userPic2 : userPic1, EventArgs.Empty);
        }

        /// <summary>
        /// Captures a photo for a customer slot, named after the customer and saved under App._dir
        /// in a folder per day.
        /// </summary>
        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            if (HomeActivity.Feature_Photos == false)
            {
                ShowMessage(this, "Photos are a premium feature. Please contact Velrator if you would like to unlock this feature. Our phone number is 800-555-0100.");
            }
            else
            {
                FillPhotoList();
                if (sender == userPic1)
                {
                    // senderID keeps its previous value when the sender is neither slot, for
                    // example the parameterless overload's pick always matches one of them.
                    senderID = 1;
                }
                else if (sender == userPic2)
                {
                    senderID = 2;
                }

                // The scan session on sm is closed through CloseScan when it reports open, before
                // the camera intent is built.
                if (sm != null && sm.IsScanOpened)
                {
                    sm.CloseScan();
                }


                string dt = System.DateTime.Now.ToString("yyyy-MM-dd");

                if (!System.IO.Directory.Exists(App._dir + Java.IO.File.Separator + dt))
                    System.IO.Directory.CreateDirectory(App._dir + Java.IO.File.Separator + dt);
                Intent intent = new Intent(MediaStore.ActionImageCapture);


                // Same per-day folder scheme as TakeAFreePicture, under App._dir, with App._subdir
                // recording the folder name.
                App._file = new Java.IO.File(App._dir, dt + Java.IO.File.Separator +
                    String.Format("{0}.jpg", pictureFileNameFormat()));
                App._subdir = dt;

                Android.Net.Uri photoURI = AndroidX.Core.Content.FileProvider.GetUriForFile(
                    this,
                    ApplicationContext.PackageName + ".provider",
                    App._file);

                intent.PutExtra(MediaStore.ExtraOutput,
                  photoURI);

                Android.Widget.Toast.MakeText(this, "Tap on screen to focus.\n\nPress triple dots to access flash.", ToastLength.Short).Show();
                // The captured file is expected back under CAMERA_REQUEST_CODE.
                StartActivityForResult(intent, CAMERA_REQUEST_CODE);

            }
        }

        /// <summary>
        /// Re-captures the picture for a slot, writing a new timestamped file rather than
        /// overwriting the old one.
        /// </summary>
        private void ReplaceAPicture(object sender, EventArgs eventArgs)
        {
            FillPhotoList();
            if (sender == userPic1)
            {
                senderID = 1;
            }
            else if (sender == userPic2)
            {
                senderID = 2;
            }
            string dt = System.DateTime.Now.ToString("yyyy-MM-dd");
            if (!System.IO.Directory.Exists(App._dir + Java.IO.File.Separator + dt))
                System.IO.Directory.CreateDirectory(App._dir + Java.IO.File.Separator + dt);
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            App._file = new Java.IO.File(App._dir, dt + Java.IO.File.Separator +
                String.Format("{0}.jpg", pictureFileNameFormat()));
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));
            Android.Widget.Toast.MakeText(this, "Tap on screen to focus.\n\nPress triple dots to access flash.", ToastLength.Short).Show();

            try
            {
                // Installs a VM policy built from a blank builder, which replaces the current
                // policy and its detectors before the file URI is handed to another app.
                StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
                StrictMode.SetVmPolicy(builder.Build());
            }
            catch (Exception)
            {
            }

            // Any exception from the StrictMode change is ignored, and the camera is started
            // either way under REPLACE_IMAGE_REQUEST_CODE.
            StartActivityForResult(intent, REPLACE_IMAGE_REQUEST_CODE);
        }

    }
}
