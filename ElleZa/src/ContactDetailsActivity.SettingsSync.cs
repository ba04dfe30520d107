/*
 * Synchronises a scanner's device settings and cached tag data with a server for
 * ContactDetailsActivity. SettingsSyncScope.SendData logs in through SendDataToServer and
 * deserializes the JSON reply. It copies each changed setting into blv.newDevice, and some into
 * HomeActivity.device, calls the matching Update method, then queues
 * LoginResultScope.ShowLoginResult on the UI thread; a failed login marks the activity offline
 * instead. When online and gt.populateCachedTagData is set, it then replaces the locally stored
 * tag lists and tag codes with the server's inside database transactions. The small scope classes
 * carry state into parameterless methods handed to RunOnUiThread, which is where UI widgets are
 * changed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Media;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {
        partial class SettingsSyncScope
        {
            /// <summary>
            /// Must be set, with its blv activity, before SendData runs; every setting write and UI
            /// call in SendData goes through bme.blv.
            /// </summary>
            public gt bme;
            /// <summary>
            /// Performs the requests; its responseSuccess and ResponseFromServer are read straight
            /// after each awaited call, before the next request is made.
            /// </summary>
            public SendDataToServer sendData;

            /// <summary>
            /// async void, so callers cannot await it or catch its exceptions. The steps run in
            /// order: login, settings sync, then the optional tag list and tag code downloads, each
            /// awaited before the next starts.
            /// </summary>
            public async void SendData()
            {
                await sendData.CheckLogin();
                if(sendData.responseSuccess)
                {
                    // The back reference lets ShowLoginResult reach bme.blv when it later runs on
                    // the UI thread.
                    LoginResultScope loginResult = new LoginResultScope();
                    loginResult.serverSync = this;
                    // Set true here and false in the else branch, so the tag download check
                    // further down depends on this login result.
                    bme.blv.connectedToNetwork = true;
                    LoginReturnObject deserializedProduct = JsonConvert.DeserializeObject<LoginReturnObject>(sendData.ResponseFromServer);
                    loginResult.deserializedProduct = deserializedProduct;

                    // Each setting is compared with the stored value and is written, with its
                    // Update call, only when it differs, so an unchanged setting triggers no
                    // update.
                    if(bme.blv.newDevice.AlcoholAge != deserializedProduct.response.PrimaryAge)
                    {
                        bme.blv.newDevice.AlcoholAge = deserializedProduct.response.PrimaryAge;
                        bme.blv.UpdatePrimaryAge();
                    }
                    if(bme.blv.newDevice.TobaccoAge != deserializedProduct.response.SecondaryAge)
                    {
                        bme.blv.newDevice.TobaccoAge = deserializedProduct.response.SecondaryAge;
                        bme.blv.UpdateSecondaryAge();
                    }
                    // Boolean settings are stored as strings. bool.Parse accepts only true/false
                    // text in any case, such as the "True" that ToString writes below, and throws
                    // on anything else, including null.
                    if(bool.Parse(bme.blv.newDevice.AntipassbackEnable) != deserializedProduct.response.EnablePassback)
                    {
                        bme.blv.newDevice.AntipassbackEnable = deserializedProduct.response.EnablePassback.ToString();
                        bme.blv.UpdateAntiPassbackEnable();
                    }
                    if(bool.Parse(bme.blv.newDevice.TagEnable) != deserializedProduct.response.EnableTagging)
                    {
                        bme.blv.newDevice.TagEnable = deserializedProduct.response.EnableTagging.ToString();
                        bme.blv.UpdateTagEnable();
                    }
                    if(bme.blv.newDevice.AntipassbackTime != deserializedProduct.response.PassbackTime)
                    {
                        bme.blv.newDevice.AntipassbackTime = deserializedProduct.response.PassbackTime;
                        bme.blv.UpdatePassbackTime();
                    }
                    if(bool.Parse(bme.blv.newDevice.DoNotSaveData) != deserializedProduct.response.DoNotSaveData)
                    {
                        bme.blv.newDevice.DoNotSaveData = deserializedProduct.response.DoNotSaveData.ToString();
                        bme.blv.UpdateDoNotSaveData();
                    }
                    // Compared as strings against the bool's ToString, e.g. "True". The new value
                    // is also mirrored into HomeActivity.device and into the bool field
                    // alcoholEnabled.
                    if(bme.blv.newDevice.AlcoholAgeCheck != deserializedProduct.response.PrimaryAgeCheck.ToString())
                    {
                        bme.blv.newDevice.AlcoholAgeCheck = deserializedProduct.response.PrimaryAgeCheck.ToString();
                       HomeActivity.device.AlcoholAgeCheck = bme.blv.newDevice.AlcoholAgeCheck;
                       bme.blv.alcoholEnabled = deserializedProduct.response.PrimaryAgeCheck;
                       bme.blv.UpdateAlcoholAgeCheck();
                     }
                    if (bme.blv.newDevice.TobaccoAgeCheck != deserializedProduct.response.SecondaryAgeCheck.ToString())
                    {
                        bme.blv.newDevice.TobaccoAgeCheck = deserializedProduct.response.SecondaryAgeCheck.ToString();
                        HomeActivity.device.TobaccoAgeCheck = bme.blv.newDevice.TobaccoAgeCheck;
                        bme.blv.tobaccoEnabled = deserializedProduct.response.SecondaryAgeCheck;
                        bme.blv.UpdateTobaccoAgeCheck();
                    }
                    // A null or empty age type from the server is ignored and the current type is
                    // kept.
                    if(bme.blv.newDevice.PrimaryAgeType != deserializedProduct.response.PrimaryAgeType && !String.IsNullOrEmpty(deserializedProduct.response.PrimaryAgeType))
                    {
                        bme.blv.newDevice.PrimaryAgeType = deserializedProduct.response.PrimaryAgeType;
                        HomeActivity.device.PrimaryAgeType = bme.blv.newDevice.PrimaryAgeType;
                        bme.blv.UpdatePrimaryAgeType();
                    }

                    if(bme.blv.newDevice.SecondaryAgeType != deserializedProduct.response.SecondaryAgeType && !String.IsNullOrEmpty(deserializedProduct.response.SecondaryAgeType))
                    {
                        bme.blv.newDevice.SecondaryAgeType = deserializedProduct.response.SecondaryAgeType;
                        HomeActivity.device.SecondaryAgeType = bme.blv.newDevice.SecondaryAgeType;
                        bme.blv.UpdateSecondaryAgeType();
                    }

                    // OnlineCheck drives both OnlineCheck and IDSentryEnabled, locally and in
                    // HomeActivity.device, so the two hold the same value after a change.
                    if(bme.blv.newDevice.OnlineCheck != deserializedProduct.response.OnlineCheck)
                    {
                        bme.blv.newDevice.OnlineCheck = deserializedProduct.response.OnlineCheck;
                        bme.blv.newDevice.IDSentryEnabled = deserializedProduct.response.OnlineCheck;
                        HomeActivity.device.OnlineCheck = bme.blv.newDevice.OnlineCheck;
                        HomeActivity.device.IDSentryEnabled = bme.blv.newDevice.IDSentryEnabled;
                        bme.blv.UpdateOnlineCheck();
                    }


                    if(bool.Parse(bme.blv.newDevice.AutoDelete) != deserializedProduct.response.AutoDelete)
                    {
                        bme.blv.newDevice.AutoDelete = deserializedProduct.response.AutoDelete.ToString();
                        bme.blv.UpdateAutoDelete();
                    }

                    if(bme.blv.newDevice.AutoDeleteTiming != deserializedProduct.response.AutoDeleteTiming)
                    {
                        bme.blv.newDevice.AutoDeleteTiming = deserializedProduct.response.AutoDeleteTiming;
                        // Known labels map to day counts: "1 Day" to 1, "7 Days" to 7 and "30
                        // Days" to 30. Any other text is tried as a plain integer, so "14" gives
                        // 14, while non-numeric text leaves AutoDeleteDays unchanged.
                        // UpdateAutoDeleteTiming runs in every case.
                        if (deserializedProduct.response.AutoDeleteTiming == "1 Day")
                            bme.blv.newDevice.AutoDeleteDays = 1;
                        else if (deserializedProduct.response.AutoDeleteTiming == "7 Days")
                            bme.blv.newDevice.AutoDeleteDays = 7;
                        else if (deserializedProduct.response.AutoDeleteTiming == "30 Days")
                            bme.blv.newDevice.AutoDeleteDays = 30;
                        else 
                        {
                            int AutoDeleteDays = 30;
                            bool isNumeric = Int32.TryParse(deserializedProduct.response.AutoDeleteTiming, out AutoDeleteDays);
                            if(isNumeric)
                            {
                                bme.blv.newDevice.AutoDeleteDays = AutoDeleteDays;
                            }
                        }
                        bme.blv.UpdateAutoDeleteTiming();
                    }

                    if(bme.blv.newDevice.DisableChallengeQuestions != deserializedProduct.response.DisableChallengeQuestions)
                    {
                        bme.blv.newDevice.DisableChallengeQuestions = deserializedProduct.response.DisableChallengeQuestions;
                        bme.blv.UpdateDisableChallengeQuestions();
                    }

                    // Unlike the settings above, limit collection and the passphrase are written,
                    // and their Update methods called, on every successful sync with no comparison
                    // first.
                    bme.blv.newDevice.LimitCollection = deserializedProduct.response.LimitCollection.ToString();
                    bme.blv.UpdateLimitCollection();
                    bme.blv.UpdateLimitCollectionData(deserializedProduct.response.LimitCollectionData);
                    bme.blv.limitCollection = deserializedProduct.response.LimitCollectionData;

                    bme.blv.UpdatePassphrase(deserializedProduct.response.Passphrase); 

                    if(bme.blv.newDevice.EnableLocationChecker != deserializedProduct.response.EnableLocationChecker)
                    {
                        bme.blv.newDevice.EnableLocationChecker = deserializedProduct.response.EnableLocationChecker;
                        bme.blv.UpdateEnableLocationChecker(bme.blv.newDevice.EnableLocationChecker);
                    }


                    if (bme.blv.newDevice.TrackQuantity != deserializedProduct.response.TrackQuantity)
                    {
                        bme.blv.newDevice.TrackQuantity = deserializedProduct.response.TrackQuantity;
                        bme.blv.UpdateTrackQuantity(bme.blv.newDevice.TrackQuantity);
                    }
                    if (bme.blv.newDevice.LeadCapture != deserializedProduct.response.LeadCapture)
                    {
                        bme.blv.newDevice.LeadCapture = deserializedProduct.response.LeadCapture;
                        bme.blv.UpdateLeadCapture(bme.blv.newDevice.LeadCapture);
                    }

                    // Counts, the online icon and any clock warning are shown on the UI thread
                    // after all settings have been applied.
                    bme.blv.RunOnUiThread(loginResult.ShowLoginResult);
                }
                else
                {
                    // Login failed, so the tag download block below is skipped.
                    bme.blv.connectedToNetwork = false;

                    bme.blv.RunOnUiThread(() =>
                        {
                            bme.blv.ivAlert.SetImageResource(Resource.Drawable.Offline);
                           // previousDrawable records the icon now shown, as ShowLoginResult and
                           // ShowConnectionError also do.
                           bme.blv.previousDrawable = bme.blv.ivAlert.Drawable;
                            Toast.MakeText(bme.blv, "Not Connected to Network", ToastLength.Short).Show();
                        });
                }
                //get tag list
                if (bme.blv.connectedToNetwork && bme.populateCachedTagData)
                {
                    // Reached only after a successful login with populateCachedTagData set.
                    await sendData.GetTagList();
                    if (sendData.responseSuccess)
                    {
                        TagListsReturnObject tagDataFromServer = JsonConvert.DeserializeObject<TagListsReturnObject>(sendData.ResponseFromServer);
                        try
                        {
                            // DeleteAll runs inside the transaction. If an insert fails, the
                            // transaction is rolled back and the old tag lists are kept.
                            HomeActivity.dbConnection.BeginTransaction();
                            HomeActivity.dbConnection.DeleteAll<TagListFromServer>();
                            // An empty tagLists leaves the table empty once the transaction
                            // commits.
                            for(int i =0; i < tagDataFromServer.response.tagLists.Count; ++i)
                            {
                                HomeActivity.dbConnection.Insert(tagDataFromServer.response.tagLists[i]);
                            }
                            HomeActivity.dbConnection.Commit();
                            // The progress bar is set up through the static thisActivity rather
                            // than bme.blv, once the new tag lists are committed.
                            ContactDetailsActivity.thisActivity.RunOnUiThread(() =>
                            {
                                ContactDetailsActivity.thisActivity.initializeTransferProgressBar();
                            });
                        }
                        catch(Exception e)
                        {
                            // Rollback is called only when a transaction is still open, for
                            // example when BeginTransaction itself failed.
                            if (HomeActivity.dbConnection.IsInTransaction)
                                HomeActivity.dbConnection.Rollback();
                            // The toast built from this scope shows the exception message followed
                            // by the last server response.
                            TagListErrorScope tagListError = new TagListErrorScope();
                            tagListError.serverSync = this;
                            tagListError.e = e;
                            bme.blv.RunOnUiThread(tagListError.ShowTagListError);
                        }
                    }
                    else
                    {
                        bme.blv.RunOnUiThread(() =>
                        {
                            Toast.MakeText(bme.blv, "Unable to retreive tag list from server.", ToastLength.Short).Show();
                        });
                    }
                    // Tag codes are requested even when the tag list request failed, provided the
                    // outer connection and flag check passed.
                    await sendData.GetTagCodes();
                    if(sendData.responseSuccess == true)
                    {
                        CachedTagCodesReturnObject t = JsonConvert.DeserializeObject<CachedTagCodesReturnObject>(sendData.ResponseFromServer);
                        List<TagCodeFromServer> tcfs = t.response.tagCodes;
                        // As with tag lists, the old codes are deleted inside the transaction, so
                        // a failure part way through commits nothing and the old codes stay.
                        HomeActivity.dbConnection.BeginTransaction();
                        HomeActivity.dbConnection.DeleteAll<TagCodeFromServer>();
                        for(int i=0; i < tcfs.Count; ++i)
                        {
                            HomeActivity.dbConnection.Insert(tcfs[i]);
                        }
                        HomeActivity.dbConnection.Commit();
                        bme.blv.RunOnUiThread(() =>
                        {
                            Toast.MakeText(bme.blv, "Settings Initialized", ToastLength.Short).Show();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Holds the parsed login reply and the sync object so ShowLoginResult can be handed to
        /// RunOnUiThread as a parameterless method.
        /// </summary>
        class LoginResultScope
        {
            public LoginReturnObject deserializedProduct;
            public SettingsSyncScope serverSync;
            public void ShowLoginResult()
            {
                serverSync.bme.blv.tvCount.Text = deserializedProduct.response.ScannerScanCount.ToString();
                serverSync.bme.blv.tvGlobalCount.Text = deserializedProduct.response.GlobalScanCount.ToString();

                // Positive when the scanner clock is ahead of the server. Math.Abs lets a gap in
                // either direction raise the alert, and activityDestroyed stops a dialog being
                // built for a destroyed activity.
                TimeSpan timeDifference = DateTime.Now - deserializedProduct.response.CurrentDateTime;
                if (Math.Abs(timeDifference.TotalMinutes) > 1 && !serverSync.bme.blv.activityDestroyed)
                {
                    //more than 1 minute set time difference
                    AlertDialog.Builder alert = new AlertDialog.Builder(serverSync.bme.blv);
                    alert.SetTitle("Time Mismatch!");
                    // Splits the gap into whole minutes and leftover seconds. Example: a 150
                    // second gap gives TotalMinutes 2.5, shown as 2 minutes, and 150 - 2*60 = 30
                    // seconds.
                    alert.SetMessage("There is a " + ((int)Math.Abs(timeDifference.TotalMinutes)).ToString() + " minute, " + ((int)(Math.Abs(timeDifference.TotalSeconds) - ((int)Math.Abs(timeDifference.TotalMinutes)) * 60)).ToString() + "second  difference between the server time and this scanners time." + "\n\nTime on Server: " + deserializedProduct.response.CurrentDateTime.ToString() + "\n\nTime on Scanner: " + DateTime.Now.ToString());


                    alert.SetPositiveButton("Change Time", (sender, e) =>
                    {
                        try
                        {
                            // Opens the system date settings; if the activity cannot be started,
                            // the exception message is shown as a toast instead of propagating.
                            serverSync.bme.blv.StartActivity(new Intent(Android.Provider.Settings.ActionDateSettings));
                        }
                        catch(Exception ex)
                        {
                            Toast.MakeText(serverSync.bme.blv, ex.Message, ToastLength.Short).Show();
                        }
                    });
                    // Ignore only closes the dialog and leaves the clock as it is.
                    alert.SetNegativeButton("Ignore", (sender, e) => { });
                    alert.Show();
                }


                // The online icon and toast are set whether or not the time dialog was shown.
                serverSync.bme.blv.ivAlert.SetImageResource(Resource.Drawable.Online);
                Toast.MakeText(serverSync.bme.blv, "Connected to Network - Initializing Settings", ToastLength.Short).Show();
                serverSync.bme.blv.previousDrawable = serverSync.bme.blv.ivAlert.Drawable;

                //hide User Picture and Show Network pics
                serverSync.bme.blv.userPic2.Visibility = ViewStates.Gone;
                serverSync.bme.blv.tvNetworkPics.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Carries the caught exception to the UI thread so it can be reported there.
        /// </summary>
        class TagListErrorScope
        {
            public Exception e;
            public SettingsSyncScope serverSync;
            public void ShowTagListError()
            {
                Toast.MakeText(serverSync.bme.blv, e.Message + " " + serverSync.sendData.ResponseFromServer, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Sets the offline icon and shows the exception message on the UI thread; it reaches the
        /// activity through a gt rather than a SettingsSyncScope.
        /// </summary>
        class ConnectionErrorScope
        {
            public Exception e;
            public gt owner;
            public void ShowConnectionError()
            {
                owner.blv.ivAlert.SetImageResource(Resource.Drawable.Offline);
                owner.blv.previousDrawable = owner.blv.ivAlert.Drawable;
                Toast.MakeText(owner.blv, "Unable to connect to server -" + e.Message, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Links a sync to its ContactDetailsActivity (blv) and says whether cached tag lists and
        /// tag codes are downloaded after login.
        /// </summary>
        class gt
        {
            public ContactDetailsActivity blv;
            public bool populateCachedTagData;
        }

        partial class CustomerCaptureScope
        {
            /// <summary>
            /// Groups a customer's identity and address fields with feedback settings (volume,
            /// media players, vibrate) and a status, so one object carries them all together.
            /// </summary>
            public string tempString;
            public float currentVolume;
            public List<MediaPlayer> mediaPlayers;
            public string customerID, firstName, lastName, id, birthDate;
            public List<Customer> customerScans;
            public bool vibrate;
            public CustStatus custStatus;
            public string address, zipCode, city, state;
        }
    }
}
