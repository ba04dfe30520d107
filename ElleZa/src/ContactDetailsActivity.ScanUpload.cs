/*
 * Uploads one captured customer scan and its status to a server, then applies the server's reply
 * to the contact details screen. The flow is a single async method on the nested capture scope. It
 * builds upload objects, flashes a sync icon and awaits the upload. On success it deserializes the
 * reply, updates counters, passback and tag messages, the LeafLogix icon and an optional quantity
 * prompt. On failure or exception it marks the device offline and falls back to the cached banlist
 * and the local antipassback list. Each path appends sounds to the shared mediaPlayers list, and a
 * final step chains and plays them. ScenarioAdapter is a list adapter that highlights one selected
 * row.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Media;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidCrossPlatform;
using Auth0.OidcClient;
using Java.IO;
using MWBarcodeScanner;
using Newtonsoft.Json;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener
    {
        private sealed partial class CustomerCaptureScope
        {
            /// <summary>
            /// Runs the whole upload and reply cycle for the current scan. Because it is async
            /// void, a caller cannot await it or catch its exceptions; failures are handled inside
            /// by the outer try/catch. UI changes go through RunOnUiThread, since the code after
            /// the await may resume off the UI thread. Results leave the method only as side
            /// effects: ReadStatus markers, view updates, connectedToNetwork and queued sounds.
            /// </summary>
            internal async void SendScanToServer()
            {
                try
                {
                    // The sender is built from the device's NetAddress, NetLog and NetKey, so a
                    // changed device configuration takes effect on the next scan.
                    SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
                    // The objects returned here are later passed back to DbRemoveTempScanInServer
                    // and DbRemoveTempCustStatusInServer. Those removals happen only on a
                    // successful, fully processed reply.
                    ScansToServer newScanToServer = sendData.DbAddTempScanToServer(thisActivity.newCustomerScan);
                    CustStatusToServer newCustStatusToServer = sendData.DbAddTempCustStatusToServer(thisActivity.newCustStatus);
                    thisActivity.RunOnUiThread(() =>
                    {
                        // The flashing drawable stays on ivAlert until a success or failure branch
                        // sets another image and stops the animation.
                        thisActivity.ivAlert.SetImageDrawable(thisActivity.syncFlashingDrawable);
                        thisActivity.syncFlashingDrawable.Start();
                    });
                    // The outcome is not returned. It is read afterwards from
                    // sendData.responseSuccess and sendData.ResponseFromServer.
                    await sendData.HandleScanData(newScanToServer, newCustStatusToServer);
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            // Any exception from here to the end of the success block is caught
                            // below and shown as "Error Code: 345". If that happens, the later
                            // removal calls that have not run yet are skipped.
                            HandleScanReturnObject deserializedProduct = JsonConvert.DeserializeObject<HandleScanReturnObject>(sendData.ResponseFromServer);
                            thisActivity.RunOnUiThread(() =>
                            {
                                thisActivity.tvCount.Text = deserializedProduct.scanResponse.ScannerScanCount.ToString();
                                thisActivity.tvGlobalCount.Text = deserializedProduct.scanResponse.GlobalScanCount.ToString();
                                // Each passback entry is a recent scan of the same ID reported by
                                // the server. Only a non-empty list shows the dialog and queues
                                // the rescan sound.
                                if (deserializedProduct.scanResponse.passbacks.Count > 0)
                                {
                                    // Example: with 2 passbacks and AntipassbackTime 4, the body
                                    // starts "ID scanned 2 time(s) in the last 4 hour(s)."
                                    // followed by a blank line. Then comes "1. <location>\nat
                                    // <time>\n" for each entry, numbered from 1.
                                    string body = "ID scanned " + deserializedProduct.scanResponse.passbacks.Count.ToString() + " time(s) in the last " + thisActivity.newDevice.AntipassbackTime.ToString() + " hour(s).\n\n";
                                    int index = 1;
                                    foreach (PassbackStatus passback in deserializedProduct.scanResponse.passbacks)
                                    {
                                        body = body + index.ToString() + ". " + passback.ScanLocation + "\nat " + passback.ScanTime;
                                        body += "\n";
                                        index++;
                                    }
                                    thisActivity.ShowNetworkPassbackMessage(body, deserializedProduct.scanResponse.passbacks.Count);
                                    thisActivity.ReadStatus += "*Network Passback Message Displayed*";
                                    // The player is only queued here; playback starts in the
                                    // chaining step at the end of the method.
                                    MediaPlayer rescanPlayer = MediaPlayer.Create(thisActivity, thisActivity.sound_rescan);
                                    rescanPlayer.SetVolume(currentVolume, currentVolume);
                                    mediaPlayers.Add(rescanPlayer);
                                }
                            });
                            // The scan upload object is removed once the reply is parsed, even
                            // before the customer status part is applied.
                            sendData.DbRemoveTempScanInServer(newScanToServer);
                            thisActivity.RunOnUiThread(() =>
                            {
                                // A view found by numeric resource id receives the visit count
                                // from the customer status reply.
                                SetText(2131296688, deserializedProduct.custStatusResponse.VisitCount.ToString());
                                thisActivity.tvNetworkPics.Text = "Network Pictures: " + deserializedProduct.custStatusResponse.PhotoCount.ToString();
                                // The stored count is kept alongside the label text so other code
                                // in the activity can read the photo count.
                                thisActivity.networkImageCount = deserializedProduct.custStatusResponse.PhotoCount;
                                if (deserializedProduct.custStatusResponse.PhotoCount == 0)
                                {
                                    // With no network photos the gallery handler is detached, so
                                    // tapping the label does nothing.
                                    thisActivity.tvNetworkPics.Click -= thisActivity.LoadNetworkGallery;
                                }
                                else
                                {
                                    // Removing before adding keeps exactly one subscription. This
                                    // matters because the method runs on every scan, and repeated
                                    // += would open the gallery several times per tap.
                                    thisActivity.tvNetworkPics.Click -= thisActivity.LoadNetworkGallery;
                                    thisActivity.tvNetworkPics.Click += thisActivity.LoadNetworkGallery;
                                }
                            });
                            // body1 collects both tag sections. It stays empty when neither list
                            // has entries, and the empty check below then suppresses the tag
                            // dialog.
                            string body1 = "";
                            if (deserializedProduct.custStatusResponse.tags.Count > 0)
                            {
                                body1 = "Confirmed Tags: " + deserializedProduct.custStatusResponse.tags.Count.ToString() + "\n\n";
                                int counter = 1;
                                // ReadStatus receives a marked section. For example, tags A and B
                                // append "*Network Confirmed Tags: A B *".
                                thisActivity.ReadStatus += "*Network Confirmed Tags: ";
                                foreach (TagStatus ps in deserializedProduct.custStatusResponse.tags)
                                {
                                    // Each confirmed tag becomes "n. Tag: <message>\nNote:
                                    // <note>\nLocation: <OwnerID>\n", numbered from 1.
                                    body1 = body1 + counter.ToString() + ". Tag: " + ps.TagMessage + "\nNote: " + ps.TagNote + "\nLocation: " + ps.OwnerID;
                                    body1 += "\n";
                                    counter++;
                                    thisActivity.ReadStatus = thisActivity.ReadStatus + ps.TagMessage + " ";
                                }
                                thisActivity.ReadStatus += "*";
                            }
                            if (deserializedProduct.custStatusResponse.possibleTags.Count > 0)
                            {
                                // Possible tags get their own header after the confirmed ones.
                                // Their lines are unnumbered "<message> : <note> at <OwnerID>".
                                body1 = body1 + "\nPossible Tags: " + deserializedProduct.custStatusResponse.possibleTags.Count.ToString() + "\n\n";
                                thisActivity.ReadStatus += "*Network Possible Tags: ";
                                foreach (TagStatus ps in deserializedProduct.custStatusResponse.possibleTags)
                                {
                                    body1 = body1 + ps.TagMessage + " : " + ps.TagNote + " at " + ps.OwnerID;
                                    body1 += "\n";
                                    thisActivity.ReadStatus = thisActivity.ReadStatus + ps.TagMessage + " ";
                                }
                                thisActivity.ReadStatus += "*";
                            }
                            // The dialog and the tag-list sound are shown only when at least one
                            // confirmed or possible tag was returned.
                            if (!string.IsNullOrEmpty(body1))
                            {
                                thisActivity.RunOnUiThread(() =>
                                {
                                    thisActivity.ShowNetworkTags(body1);
                                    MediaPlayer tagPlayer = MediaPlayer.Create(thisActivity, thisActivity.sound_taglist);
                                    tagPlayer.SetVolume(currentVolume, currentVolume);
                                    mediaPlayers.Add(tagPlayer);
                                });
                            }
                            // The icon is updated only when the server reports LeafLogix as
                            // enabled. NewCustomer and OldCustomer get their own images, and every
                            // other result shows the not-sent image.
                            if (deserializedProduct.custStatusResponse.LeafLogixEnabled)
                            {
                                thisActivity.RunOnUiThread(() =>
                                {
                                    if (deserializedProduct.custStatusResponse.LeafLogixResultFeedback == LeafLogixResult.NewCustomer)
                                    {
                                        thisActivity.tobIcon.SetImageResource(thisActivity.api_new_customer_Drawable);
                                    }
                                    else if (deserializedProduct.custStatusResponse.LeafLogixResultFeedback == LeafLogixResult.OldCustomer)
                                    {
                                        thisActivity.tobIcon.SetImageResource(thisActivity.api_returning_customer_Drawable);
                                    }
                                    else
                                    {
                                        thisActivity.tobIcon.SetImageResource(thisActivity.api_not_sent_Drawable);
                                    }
                                });
                            }
                            // When the device tracks quantity, a dialog asks for an amount after
                            // each successful scan. It also shows the total tracked in the
                            // configured time frame.
                            if (thisActivity.newDevice.TrackQuantity)
                            {
                                thisActivity.RunOnUiThread(() =>
                                {
                                    LayoutInflater inflater = LayoutInflater.From(thisActivity);
                                    // Layout and view ids are numeric resource ids inflated into
                                    // the dialog.
                                    View dialogView = inflater.Inflate(2131492934, null);
                                    AlertDialog.Builder alertbuilder = new AlertDialog.Builder(thisActivity);
                                    alertbuilder.SetView(dialogView);
                                    EditText userdata = dialogView.FindViewById<EditText>(2131296598);
                                    TextView promptText = dialogView.FindViewById<TextView>(2131296600);
                                    TextView historyText = dialogView.FindViewById<TextView>(2131296599);
                                    historyText.Text = "Quantity last " + thisActivity.newDevice.QuantityTimeFrame.ToString() + " hour(s):" + deserializedProduct.custStatusResponse.QuantityTracked.ToString();
                                    promptText.Text = "Enter quantity.";
                                    // Not cancelable, so back or an outside tap cannot dismiss the
                                    // dialog; only Submit or Cancel closes it.
                                    alertbuilder.SetCancelable(false);
                                    alertbuilder.SetPositiveButton("Submit", (sender, args) =>
                                    {
                                        float quantity = 0f;
                                        // The input must parse as a float. Any other text,
                                        // including empty input, shows a "Not a number" toast and
                                        // records nothing.
                                        bool isNumber = float.TryParse(userdata.Text, out quantity);
                                        if (isNumber)
                                        {
                                            // The entry is stored locally with the customer's ID
                                            // and name. A separate QuantityTrackerToServer record
                                            // is inserted so the entry is kept while the upload is
                                            // pending.
                                            QuantityTracker qt = new QuantityTracker();
                                            qt.AddTime = DateTime.Now;
                                            qt.CustomerID = customerID;
                                            qt.Quantity = quantity;
                                            qt.FirstName = firstName;
                                            qt.LastName = lastName;
                                            HomeActivity.dbConnection.Insert(qt);
                                            QuantityTrackerToServer qtts = new QuantityTrackerToServer(qt);
                                            HomeActivity.dbConnection.Insert(qtts);
                                            // The upload runs as a separate started task, so the
                                            // click handler returns without waiting for the
                                            // network.
                                            Task quantityTask = new Task(async () =>
                                            {
                                                SendDataToServer sendData1 = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
                                                await sendData1.InsertQuantity(qt);
                                                if (sendData1.responseSuccess)
                                                {
                                                    try
                                                    {
                                                        // The pending upload record is deleted only after
                                                        // the server accepts the quantity; a failure leaves
                                                        // it in the table.
                                                        sendData.DbRemoveTempQuantityTrackerToServer(qtts);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Log.Error(ex.Message, ex.Message.ToString());
                                                    }
                                                }
                                            });
                                            quantityTask.Start();
                                        }
                                        else
                                        {
                                            Toast.MakeText(thisActivity, "Not a number", ToastLength.Short).Show();
                                        }
                                    });
                                    alertbuilder.SetNegativeButton("Cancel", (sender, args) =>
                                    {
                                        alertbuilder.Dispose();
                                    });
                                    AlertDialog dialog = alertbuilder.Create();
                                    dialog.Show();
                                });
                            }
                            // The customer status upload object is removed only after all reply
                            // handling above has run without throwing.
                            sendData.DbRemoveTempCustStatusInServer(newCustStatusToServer);
                            thisActivity.RunOnUiThread(() =>
                            {
                                // Success marks the device as connected. This flag decides whether
                                // a later failure runs the offline fallback.
                                thisActivity.connectedToNetwork = true;
                                thisActivity.ivAlert.SetImageResource(2131230877);
                                thisActivity.syncFlashingDrawable.Stop();
                                // The current drawable is saved in previousDrawable after the
                                // static image replaces the animation.
                                thisActivity.previousDrawable = thisActivity.ivAlert.Drawable;
                            });
                            thisActivity.RunOnUiThread(() =>
                            {
                                // The transfer progress bar is set up only after a successful
                                // exchange.
                                thisActivity.initializeTransferProgressBar();
                            });
                        }
                        catch (Exception exx)
                        {
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Error Code: 345 - " + exx.Message, ToastLength.Short).Show());
                        }
                    }
                    else
                    {
                        // The offline fallback runs only when the device was connected before this
                        // scan. If it was already offline, only the icon is reset and the fallback
                        // checks are skipped.
                        if (thisActivity.connectedToNetwork)
                        {
                            thisActivity.RunOnUiThread(() =>
                            {
                                thisActivity.connectedToNetwork = false;
                                thisActivity.ivAlert.SetImageResource(2131230956);
                                thisActivity.syncFlashingDrawable.Stop();
                                thisActivity.previousDrawable = thisActivity.ivAlert.Drawable;
                                // After the flag is cleared, the cached banlist is checked only
                                // when both NetConnect and TagEnable hold "true". bool.Parse
                                // requires those stored strings to be valid booleans.
                                if (!thisActivity.connectedToNetwork && bool.Parse(thisActivity.newDevice.NetConnect) && bool.Parse(thisActivity.newDevice.TagEnable))
                                {
                                    // An empty or null id is replaced with a fixed non-empty
                                    // string before the banlist check.
                                    if (string.IsNullOrEmpty(id)) id = "XXXXXXXXXXXXXX";
                                    bool matchFound = checkForMatchOnCachedBanlist(thisActivity.newCustomerScan.CustomerID, lastName, firstName, id, birthDate);
                                    if (matchFound)
                                    {
                                        thisActivity.ReadStatus += "*Match Found on Cached Tag List*";
                                    }
                                }
                                // customerScans is the local scan history, used here in place of
                                // the server's passback list. Any entry triggers the rescan sound,
                                // the vibrate flag, the antipassback message, and an update of the
                                // local scan count and last scan date.
                                if (customerScans.Count > 0)
                                {
                                    vibrate = true;
                                    MediaPlayer rescanPlayer = MediaPlayer.Create(thisActivity, thisActivity.sound_rescan);
                                    rescanPlayer.SetVolume(currentVolume, currentVolume);
                                    mediaPlayers.Add(rescanPlayer);
                                    thisActivity.ShowAntiPassbackMessage(customerScans, thisActivity.newDevice.AntipassbackTime);
                                    custStatus.ScanCount++;
                                    custStatus.LastScan = thisActivity.newCustomerScan.AddDate;
                                }
                            });
                        }
                        else
                        {
                            thisActivity.ivAlert.SetImageResource(2131230956);
                            thisActivity.syncFlashingDrawable.Stop();
                            thisActivity.previousDrawable = thisActivity.ivAlert.Drawable;
                        }
                        // Every failed upload shows the server's response text, whether or not the
                        // device was connected before.
                        thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Scan not sent to server : " + sendData.ResponseFromServer, ToastLength.Short).Show());
                    }
                }
                catch (Exception e)
                {
                    // An exception anywhere in the upload mirrors the offline fallback. It also
                    // runs only when the device was connected, and it adds a toast with "Error
                    // Code: 145".
                    thisActivity.RunOnUiThread(() =>
                    {
                        if (thisActivity.connectedToNetwork)
                        {
                            Toast.MakeText(thisActivity, e.Message + " - Error Code: 145", ToastLength.Short).Show();
                            thisActivity.connectedToNetwork = false;
                            thisActivity.ivAlert.SetImageResource(2131230956);
                            thisActivity.previousDrawable = thisActivity.ivAlert.Drawable;
                            if (!thisActivity.connectedToNetwork && bool.Parse(thisActivity.newDevice.NetConnect) && bool.Parse(thisActivity.newDevice.TagEnable))
                            {
                                if (string.IsNullOrEmpty(id)) id = "XXXXXXXXXXXXXX";
                                // Here the banlist result is not used and no ReadStatus marker is
                                // added.
                                checkForMatchOnCachedBanlist(thisActivity.newCustomerScan.CustomerID, lastName, firstName, id, birthDate);
                            }
                            if (customerScans.Count > 0)
                            {
                                vibrate = true;
                                MediaPlayer rescanPlayer = MediaPlayer.Create(thisActivity, thisActivity.sound_rescan);
                                rescanPlayer.SetVolume(currentVolume, currentVolume);
                                mediaPlayers.Add(rescanPlayer);
                                thisActivity.ShowAntiPassbackMessage(customerScans, thisActivity.newDevice.AntipassbackTime);
                                custStatus.ScanCount++;
                                custStatus.LastScan = thisActivity.newCustomerScan.AddDate;
                            }
                        }
                    });
                }
                // This runs after both branches and after the catch. Because it is queued after
                // the earlier RunOnUiThread calls, it sees every player they added.
                thisActivity.RunOnUiThread(() =>
                {
                    // Example: with three queued players, the first gets the completion handler
                    // and starts, then 0 is linked to 1 and 1 to 2, so they play in order. With
                    // none queued the loop does nothing.
                    for (int index = 0; index < mediaPlayers.Count; index++)
                    {
                        if (index == 0)
                        {
                            mediaPlayers[index].Completion += thisActivity.mediaPlayer_Completion;
                            mediaPlayers[index].Start();
                        }
                        if (index < mediaPlayers.Count - 1)
                        {
                            mediaPlayers[index].SetNextMediaPlayer(mediaPlayers[index + 1]);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// A string adapter that marks one row. SelectedPosition defaults to 0, so the first row is
    /// highlighted until it is set.
    /// </summary>
    internal class ScenarioAdapter : ArrayAdapter<string>
    {
        public int SelectedPosition { get; set; }
        public ScenarioAdapter(Context context, int textViewResourceId, IList<string> objects) : base(context, textViewResourceId, objects) { }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = base.GetView(position, convertView, parent);
            // The base view may be recycled, so non-selected rows are reset to Transparent
            // explicitly. Otherwise a reused view would keep the gray background.
            view.SetBackgroundColor(position == SelectedPosition ? Color.LightGray : Color.Transparent);
            return view;
        }
    }
}
