/*
 * Uploads the photo file most recently captured by the app (located through App._dir, App._subdir
 * and App._file) to the device's configured server, for the customer this activity shows. Each
 * method builds a SendDataToServer client from the device's NetAddress, NetLog and NetKey, and a
 * PhotoToServer record that holds the relative path. It decodes the file into a bitmap and awaits
 * the upload. When the upload or response handling fails, the record is inserted into
 * HomeActivity.dbConnection. A failure before the upload starts only logs and toasts.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BrabeNex;
using Newtonsoft.Json;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {
        /// <summary>
        /// Being async void, callers cannot await this or observe its exceptions, so every failure
        /// path must be handled inside, which the nested try blocks do.
        /// </summary>
        private async void SendPhoto()
        {
            try
            {
                SendDataToServer sendData = new SendDataToServer (
                    thisActivity.newDevice.NetAddress,
                    thisActivity.newDevice.NetLog,
                    thisActivity.newDevice.NetKey);
                // The record stores the path relative to App._dir; for example, subdir "s" and
                // file "p.jpg" give "s/p.jpg", while the decode below reads "<_dir>/s/p.jpg".
                PhotoToServer pts = new PhotoToServer(
                        thisActivity.newCustStatus.CustomerID,
                        App._subdir + Java.IO.File.Separator + App._file.Name,
                        newDevice.NetLog,
                        "",
                        DateTime.Now);
                // Decoding happens inside the outer try, so an unreadable file ends in the outer
                // catch and no record is stored.
                var bitmapToSend = Android.Graphics.BitmapFactory.DecodeFile(App._dir + Java.IO.File.Separator + App._subdir + Java.IO.File.Separator + App._file.Name);
                try
                {
                    await sendData.UploadBitmapAsync(bitmapToSend, pts);
                    if (sendData.responseSuccess == true)
                    {
                        try
                        {
                            // Toasts are posted through RunOnUiThread so they appear on the UI
                            // thread whichever thread the await resumed on.
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Photo successfully sent to server", ToastLength.Short).Show());
                            // The success toast is shown before parsing, so a malformed response
                            // shows both the success toast and message 1, and the record is still
                            // stored.
                            PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
                        }
                        catch (Exception e)
                        {
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 1: " + e.Message, ToastLength.Short).Show());
                            // Storing pts keeps the photo record locally when the response cannot
                            // be parsed.
                            HomeActivity.dbConnection.Insert(pts);
                        }
                    }
                    else
                    {
                        // Reached when the call completed but responseSuccess was not true.
                        thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 2: ", ToastLength.Short).Show());
                        HomeActivity.dbConnection.Insert(pts);
                    }
                }
                catch (Exception e)
                {
                    // Message 3 covers exceptions thrown by the upload itself; pts exists here, so
                    // it can be stored.
                    Android.Util.Log.Error(e.Message, e.Message.ToString());
                    thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
                    HomeActivity.dbConnection.Insert(pts);
                }
            }
            catch (Exception e)
            {
                // Only setup failures land here (client, record or bitmap creation), and pts may
                // not exist, so nothing is inserted.
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 4: ", ToastLength.Short).Show());
            }
        }
        /// <summary>
        /// Runs the same steps as SendPhoto with the same paths, record and fallback storage.
        /// </summary>
        private async void SendPhotoScreen()
        {
            try
            {
                SendDataToServer sendData = new SendDataToServer(
                    thisActivity.newDevice.NetAddress,
                    thisActivity.newDevice.NetLog,
                    thisActivity.newDevice.NetKey);
                PhotoToServer pts = new PhotoToServer(
                        thisActivity.newCustStatus.CustomerID,
                        App._subdir + Java.IO.File.Separator + App._file.Name,
                        newDevice.NetLog,
                        "",
                        DateTime.Now);
                var bitmapToSend = Android.Graphics.BitmapFactory.DecodeFile(App._dir + Java.IO.File.Separator + App._subdir + Java.IO.File.Separator + App._file.Name);
                try
                {
                    await sendData.UploadBitmapAsync(bitmapToSend, pts);
                    if (sendData.responseSuccess == true)
                    {
                        try
                        {
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Photo successfully sent to server", ToastLength.Short).Show());
                            PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
                        }
                        catch (Exception e)
                        {
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 1: " + e.Message, ToastLength.Short).Show());
                            HomeActivity.dbConnection.Insert(pts);
                        }
                    }
                    else
                    {
                        thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 2: ", ToastLength.Short).Show());
                        HomeActivity.dbConnection.Insert(pts);
                    }
                }
                catch (Exception e)
                {
                    Android.Util.Log.Error(e.Message, e.Message.ToString());
                    thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
                    HomeActivity.dbConnection.Insert(pts);
                }
            }
            catch (Exception e)
            {
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                // Here the setup-failure message reuses the number 3, so the toast alone does not
                // tell a setup failure from an upload failure.
                thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
            }
        }
    }
}
