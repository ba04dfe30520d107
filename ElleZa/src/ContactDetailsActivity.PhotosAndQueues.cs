/*
 * Saves a customer's passport ("_Full") and face ("_Face") photos, then drains the local outbound
 * queues to the server. Each new bitmap either becomes a new Photo row with a JPEG under a per-day
 * folder, or, after the user confirms in a PhotoComparisonFragment, replaces an existing row and
 * its file. A TaskCompletionSource for each photo links that save, whether immediate or inside the
 * dialog callback, to a background upload. When an upload does not succeed, a PhotoToServer row is
 * queued instead. The check methods then run as one chain: scans (single or batches of 50),
 * customer statuses, tags, phone/email, photos, then quantities, sharing counters that drive the
 * transfer progress views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.IO;
using System.Threading.Tasks;
using System.Threading;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Android.Content.PM;
using Android.Locations;
using Android.Net;
using Java.IO;
using SQLite.Net;

using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Essentials;
using System.Data.Common;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {
        /// <summary>
        /// Returns 1 or 2 only when a passport photo is saved as new: 1 when no photo rows existed
        /// and it goes into userPic1, 2 when one existed and it goes into userPic2. The face branch
        /// never changes the result.
        /// </summary>
        private static int HandlePassportPhotos(TableQuery<Photo> photoResults)
        {
            // The count is taken before any insert; both branches decide from this snapshot, while
            // the face branch's slot check and ElementAt run the query again and see rows added here.
            int existingCount = photoResults.Count();
            // Stays 0 when there is no passport bitmap, and also when the passport path opens the
            // comparison dialog.
            int returnValue = 0;
            if (thisActivity.passportPhotoFull != null)  //Passport photo
            {
                // Carries the saved file to the upload task, or null when the user declines.
                // RunContinuationsAsynchronously keeps the upload's code after its await from
                // running inline inside TrySetResult on the calling thread.
                TaskCompletionSource<Java.IO.File> passportFileReady = new TaskCompletionSource<Java.IO.File>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Handle passport photo results
                if (existingCount <= 1) // There is no existing picture, or there's 1
                {
                    // Save it as new
                    var dbdatetime = DateTime.Now.ToString("yyyy-MM-dd");
                    // Photos are grouped in a folder under App._dir named by the current date in
                    // yyyy-MM-dd form. The row stores that folder name plus the file name as a
                    // relative path.
                    if (!Directory.Exists(App._dir + Java.IO.File.Separator + dbdatetime)) Directory.CreateDirectory(App._dir + Java.IO.File.Separator + dbdatetime);
                    // App._file is shared static state, and the face branch assigns it again
                    // later. The passport file is therefore handed to passportFileReady below,
                    // before the face branch runs.
                    App._file = new Java.IO.File(App._dir, dbdatetime + Java.IO.File.Separator + string.Format("{0}.jpg", thisActivity.pictureFileNameFormat() + "_Full"));
                    // A new row is inserted with id 0. It gets the customer id, a timestamp in
                    // dateTimeFormat, the relative path, and empty strings for the last two
                    // fields.
                    Photo newPhoto = new Photo(0, thisActivity.newCustStatus.CustomerID, DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), dbdatetime + Java.IO.File.Separator + App._file.Name, "", "");
                    HomeActivity.dbConnection.Insert(newPhoto);

                    try
                    {
                        // The bitmap is written inside this using block, so the stream is closed
                        // before the file is uploaded.
                        using (FileStream fs = new FileStream(App._file.AbsolutePath, FileMode.OpenOrCreate))
                        {
                            if(thisActivity.passportPhotoFull != null)
                            { 
                                // Compresses a mutable copy of the bitmap at JPEG quality 95. The
                                // original stays displayed in the image view.
                                Bitmap bmp = thisActivity.passportPhotoFull.Copy(thisActivity.passportPhotoFull.GetConfig(), true);
                                bmp.Compress(Bitmap.CompressFormat.Jpeg, 95, fs);
                            }
                            // Asks the media scanner to index the new file so it shows up to other
                            // apps.
                            Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                            Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                            mediaScanIntent.SetData(contentUri);
                            thisActivity.SendBroadcast(mediaScanIntent);

                            // Picks the slot from the snapshot: 0 existing rows puts the photo in
                            // userPic1, 1 existing row puts it in userPic2.
                            if (existingCount == 0)
                            {
                                // Both handlers are removed before ShowAPicture is added back.
                                // Removing a handler that is not subscribed does nothing, so the
                                // view ends up with exactly one ShowAPicture handler however often
                                // this runs.
                                thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                                thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
                                thisActivity.userPic1.Click += thisActivity.ShowAPicture;
                                thisActivity.userPic1.SetImageBitmap(thisActivity.passportPhotoFull);
                                returnValue = 1;
                            }
                            else
                            {
                                thisActivity.userPic2.Click -= thisActivity.TakeAPicture;
                                thisActivity.userPic2.Click -= thisActivity.ShowAPicture;
                                thisActivity.userPic2.Click += thisActivity.ShowAPicture;
                                thisActivity.userPic2.SetImageBitmap(thisActivity.passportPhotoFull);
                                returnValue = 2;
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Runs after the try/catch, so the upload task still starts when writing the
                    // file threw.
                    passportFileReady.TrySetResult(App._file);
                }
                else
                {
                    // Only reached when at least two photos exist, so index 0 is the first row
                    // the query returns; the passport branch always compares against and replaces
                    // that row.
                    Photo existingPhoto = photoResults.ElementAt(0); // Query matches 0 and 1, but 0 should always be the passport picture, so we'll use it to compare
                    Bitmap iBitmap = BitmapFactory.DecodeFile(existingPhoto.PhotoFilename);

                    // Opens the stored relative path under App._dir to show the current photo next
                    // to the new one in the comparison dialog.
                    Java.IO.File _file = new Java.IO.File(App._dir, existingPhoto.PhotoFilename);
                    Bitmap bitmap = BitmapFactory.DecodeFile(_file.AbsolutePath);

                    // The replace work runs in this callback, after the dialog closes, so
                    // returnValue is already returned by then; the value 1 set inside the callback
                    // never reaches the caller.
                    PhotoComparisonFragment photoCompFragment = new PhotoComparisonFragment((dialogResult) =>
                    {
                        // Runs when the user confirms the replacement. On any other answer, only
                        // the null result below is set.
                        if (dialogResult == true)
                        {
                            string dir = DateTime.Now.ToString("yyyy-MM-dd");
                            if (!Directory.Exists(App._dir.ToString() + Java.IO.File.Separator + dir)) Directory.CreateDirectory(App._dir.ToString() + Java.IO.File.Separator + dir);
                            App._file = new Java.IO.File(App._dir, dir + Java.IO.File.Separator + string.Format("{0}.jpg", thisActivity.pictureFileNameFormat() + "_Full"));
                            string photoFileToBeDeleted = "";
                            int existingPhotoId = 0;
                            photoFileToBeDeleted = existingPhoto.PhotoFilename;
                            existingPhotoId = existingPhoto.PhotoId;
                            // The replacement keeps ScanId, CustomerID, PhotoType and Encode from
                            // the existing row and takes a new timestamp and path. Assigning
                            // PhotoId next makes Update overwrite that same row.
                            Photo replacePhoto = new Photo(existingPhoto.ScanId, existingPhoto.CustomerID, DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), dir + Java.IO.File.Separator + App._file.Name, existingPhoto.PhotoType, existingPhoto.Encode);
                            replacePhoto.PhotoId = existingPhotoId;
                            HomeActivity.dbConnection.Update(replacePhoto);

                            // The previous file is deleted after the row points at the new path
                            // and before the new JPEG is written.
                            Java.IO.File deletePhotoFile2 = new Java.IO.File(App._dir, photoFileToBeDeleted);
                            deletePhotoFile2.Delete();

                            try
                            {
                                using (FileStream fs = new FileStream(App._file.AbsolutePath, FileMode.OpenOrCreate))
                                {
                                    Bitmap bmp = thisActivity.passportPhotoFull.Copy(thisActivity.passportPhotoFull.GetConfig(), true);
                                    bmp.Compress(Bitmap.CompressFormat.Jpeg, 95, fs);

                                    Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                                    Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                                    mediaScanIntent.SetData(contentUri);
                                    thisActivity.SendBroadcast(mediaScanIntent);

                                    thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                                    thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
                                    thisActivity.userPic1.Click += thisActivity.ShowAPicture;
                                    thisActivity.userPic1.SetImageBitmap(thisActivity.passportPhotoFull);
                                    returnValue = 1;
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Sets the confirmed file as the result.
                            passportFileReady.TrySetResult(App._file);

                        }
                        // On a confirmed replacement, the result is already the file, so this
                        // TrySetResult does nothing. On a declined one, it sets null, and the
                        // upload task returns without sending.
                        passportFileReady.TrySetResult(null);
                    }, bitmap, thisActivity.passportPhotoFull);
                    // Show does not block. The method goes on to start the upload task and returns
                    // before the user answers.
                    photoCompFragment.Show(thisActivity.FragmentManager, "PhotoComparisonFragment");
                }

                // This upload waits for the saved file or the comparison dialog's answer, and sends
                // nothing when the replacement is declined.
                if (bool.Parse(thisActivity.newDevice.NetConnect))
                {
                    // Start runs the async lambda on the thread pool and nothing here awaits it.
                    // The upload can finish after this method has returned.
                    Task TaskSendData = new Task(async () =>
                    {
                        try
                        {
                            SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
                            Java.IO.File fileToSend = await passportFileReady.Task;
                            if (fileToSend == null) return;
                            // Builds the queue entry before the upload. It uses App._subdir plus
                            // the file name, the same relative form checkForPhotoToSend later
                            // joins with App._dir. The same object is inserted into the queue on
                            // every failure path below.
                            PhotoToServer pts = new PhotoToServer(thisActivity.newCustStatus.CustomerID, App._subdir + Java.IO.File.Separator + fileToSend.Name, thisActivity.newDevice.NetLog, "", DateTime.Now);
                            Bitmap bitmapToSend = BitmapFactory.DecodeFile(fileToSend.AbsolutePath);
                            //Upload
                            try
                            {
                                await sendData.UploadBitmapAsync(bitmapToSend, pts);
                                // On success, a toast is posted first and then the response is
                                // parsed. If parsing throws, the photo is still queued for a later
                                // retry.
                                if (sendData.responseSuccess)
                                {
                                    try
                                    {
                                        thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Photo successfully sent to server", ToastLength.Short).Show());
                                        PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
                                    }
                                    catch (Exception)
                                    {
                                        HomeActivity.dbConnection.Insert(pts);
                                    }
                                }
                                else
                                {
                                    // The server answered without success, so the photo waits in
                                    // the queue for checkForPhotoToSend.
                                    HomeActivity.dbConnection.Insert(pts);
                                }
                            }
                            catch (Exception exx)
                            {
                                Android.Util.Log.Error(exx.Message, exx.Message.ToString());
                                thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
                                // Any exception during the upload logs the message, shows a toast
                                // and queues the photo.
                                HomeActivity.dbConnection.Insert(pts);
                            }
                        }
                        catch (Exception exx)
                        {
                            // Failures before the upload, such as creating the sender or decoding
                            // the file, are logged and shown but queue nothing.
                            Android.Util.Log.Error(exx.Message, exx.Message.ToString());
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 4: ", ToastLength.Short).Show());
                        }
                    }
                    );
                    TaskSendData.Start();
                }
            }

            // Runs after the passport branch, so the query can now also return a passport row
            // inserted above.
            if (thisActivity.passportPhotoFace != null)  //Face Photo
            {
                // Has the same role for the face photo as passportFileReady has for the passport.
                TaskCompletionSource<Java.IO.File> faceFileReady = new TaskCompletionSource<Java.IO.File>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Handle passport photo results
                if ((existingCount == 0) || ((existingCount == 1) && thisActivity.passportPhotoFull == null)) // You're saving a face pic and there are either no pictures, or there is 1 picture, the passport one, which means we have to insert a face pic
                {
                    // Save it as new
                    var dbdatetime = DateTime.Now.ToString("yyyy-MM-dd");
                    if (!Directory.Exists(App._dir + Java.IO.File.Separator + dbdatetime)) Directory.CreateDirectory(App._dir + Java.IO.File.Separator + dbdatetime);
                    // Same per-day folder as the passport, with the "_Face" suffix. App._file now
                    // points at the face file.
                    App._file = new Java.IO.File(App._dir, dbdatetime + Java.IO.File.Separator + string.Format("{0}.jpg", thisActivity.pictureFileNameFormat() + "_Face"));
                    Photo newPhoto = new Photo(0, thisActivity.newCustStatus.CustomerID, DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), dbdatetime + Java.IO.File.Separator + App._file.Name, "", "");
                    // Inserted the same way as a new passport row.
                    HomeActivity.dbConnection.Insert(newPhoto);

                    try
                    {
                        using (FileStream fs = new FileStream(App._file.AbsolutePath, FileMode.OpenOrCreate))
                        {
                            // Unlike the passport path, the face bitmap is compressed directly,
                            // without making a copy first.
                            thisActivity.passportPhotoFace.Compress(Bitmap.CompressFormat.Jpeg, 95, fs);

                            Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                            Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                            mediaScanIntent.SetData(contentUri);
                            thisActivity.SendBroadcast(mediaScanIntent);
                            // Count() runs the query again, so a passport row inserted above
                            // counts here. Example: 0 rows before, with a new passport: the
                            // passport row is inserted, Count() is 1, and the face goes to
                            // userPic2. With no passport, Count() is 0 and the face goes to
                            // userPic1.
                            if (photoResults.Count() == 0 && thisActivity.passportPhotoFull == null)
                            {
                                thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                                thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
                                thisActivity.userPic1.Click += thisActivity.ShowAPicture;
                                thisActivity.userPic1.SetImageBitmap(thisActivity.passportPhotoFace);
                            }
                            else
                            {
                                thisActivity.userPic2.Click -= thisActivity.TakeAPicture;
                                thisActivity.userPic2.Click -= thisActivity.ShowAPicture;
                                thisActivity.userPic2.Click += thisActivity.ShowAPicture;
                                thisActivity.userPic2.SetImageBitmap(thisActivity.passportPhotoFace);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Hands the face file to the face upload. The passport's result was already
                    // set with its own file.
                    faceFileReady.TrySetResult(App._file);
                }
                else
                {
                    int indexForPhoto = 0;
                    // With one row before this call and a new passport photo, that row is the one
                    // compared and replaced, so the face photo takes the first slot.
                    if ((existingCount == 1) && (thisActivity.passportPhotoFull != null)) // Face doesn't exist, Passport Full does - passport full is the first entry
                    {
                        indexForPhoto = 0;
                    }
                    else // There are two - passport is already there, so we get face
                    {
                        indexForPhoto = 1;
                    }

                    // ElementAt runs the query again and picks the row chosen above for comparison
                    // and replacement.
                    Photo existingPhoto = photoResults.ElementAt(indexForPhoto);

                    Bitmap iBitmap = BitmapFactory.DecodeFile(existingPhoto.PhotoFilename);

                    Java.IO.File _file = new Java.IO.File(App._dir, existingPhoto.PhotoFilename);
                    // The stored file is decoded so the dialog can show the old face photo next to
                    // the new one.
                    Bitmap bitmap = BitmapFactory.DecodeFile(_file.AbsolutePath);

                    // The callback follows the passport flow: update the row in place, delete the
                    // old file, write the new JPEG, then resolve faceFileReady.
                    PhotoComparisonFragment photoCompFragment = new PhotoComparisonFragment((dialogResult) =>
                    {
                        if (dialogResult == true)
                        {
                            string dir = DateTime.Now.ToString("yyyy-MM-dd");
                            if (!Directory.Exists(App._dir.ToString() + Java.IO.File.Separator + dir)) Directory.CreateDirectory(App._dir.ToString() + Java.IO.File.Separator + dir);
                            App._file = new Java.IO.File(App._dir, dir + Java.IO.File.Separator + string.Format("{0}.jpg", thisActivity.pictureFileNameFormat() + "_Face"));
                            string photoFileToBeDeleted = "";
                            int existingPhotoId = 0;
                            photoFileToBeDeleted = existingPhoto.PhotoFilename;
                            existingPhotoId = existingPhoto.PhotoId;
                            // Keeps the existing row's ScanId, CustomerID, PhotoType and Encode,
                            // and gives the row a new timestamp and relative path.
                            Photo replacePhoto = new Photo(existingPhoto.ScanId, existingPhoto.CustomerID, DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), dir + Java.IO.File.Separator + App._file.Name, existingPhoto.PhotoType, existingPhoto.Encode);
                            replacePhoto.PhotoId = existingPhotoId;
                            HomeActivity.dbConnection.Update(replacePhoto);

                            Java.IO.File deletePhotoFile2 = new Java.IO.File(App._dir, photoFileToBeDeleted);
                            // Deletes the old face file once the row points at the new path.
                            deletePhotoFile2.Delete();

                            try
                            {

                                using (FileStream fs = new FileStream(App._file.AbsolutePath, FileMode.OpenOrCreate))
                                {
                                    thisActivity.passportPhotoFace.Compress(Bitmap.CompressFormat.Jpeg, 95, fs);

                                    Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                                    Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                                    mediaScanIntent.SetData(contentUri);
                                    thisActivity.SendBroadcast(mediaScanIntent);

                                    // Index 0 means the replaced row is shown in the first slot,
                                    // index 1 means the second slot.
                                    if (indexForPhoto == 0)
                                    {
                                        thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                                        thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
                                        thisActivity.userPic1.Click += thisActivity.ShowAPicture;
                                        thisActivity.userPic1.SetImageBitmap(thisActivity.passportPhotoFace);
                                    }
                                    else
                                    {
                                        thisActivity.userPic2.Click -= thisActivity.TakeAPicture;
                                        thisActivity.userPic2.Click -= thisActivity.ShowAPicture;
                                        thisActivity.userPic2.Click += thisActivity.ShowAPicture;
                                        thisActivity.userPic2.SetImageBitmap(thisActivity.passportPhotoFace);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            faceFileReady.TrySetResult(App._file);
                        }
                        // Does nothing after a confirmed replacement. On a declined one, it sets
                        // null so the upload exits.
                        faceFileReady.TrySetResult(null);
                    }, bitmap, thisActivity.passportPhotoFace);
                    photoCompFragment.Show(thisActivity.FragmentManager, "PhotoComparisonFragment");
                }

                // Like the passport upload, this waits for the saved file or the dialog's answer,
                // and sends nothing when the replacement is declined.
                if (bool.Parse(thisActivity.newDevice.NetConnect))
                {
                    // Runs on the thread pool like the passport upload. It waits on faceFileReady
                    // and sends the face file independently of the passport upload.
                    Task TaskSendData = new Task(async () =>
                    {
                        try
                        {
                            SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
                            Java.IO.File fileToSend = await faceFileReady.Task;
                            if (fileToSend == null) return;
                            // Queue entry for the face photo. It is inserted on every failure path
                            // so checkForPhotoToSend can retry it.
                            PhotoToServer pts = new PhotoToServer(thisActivity.newCustStatus.CustomerID, App._subdir + Java.IO.File.Separator + fileToSend.Name, thisActivity.newDevice.NetLog, "", DateTime.Now);
                            Bitmap bitmapToSend = BitmapFactory.DecodeFile(fileToSend.AbsolutePath);
                            //Upload
                            try
                            {
                                await sendData.UploadBitmapAsync(bitmapToSend, pts);
                                // Same handling as the passport upload: a toast and a parse on
                                // success, and the photo is queued if parsing fails or the server
                                // reports no success.
                                if (sendData.responseSuccess)
                                {
                                    try
                                    {
                                        thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Photo successfully sent to server", ToastLength.Short).Show());
                                        PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
                                    }
                                    catch (Exception)
                                    {
                                        HomeActivity.dbConnection.Insert(pts);
                                    }
                                }
                                else
                                {
                                    HomeActivity.dbConnection.Insert(pts);
                                }
                            }
                            catch (Exception exx)
                            {
                                Android.Util.Log.Error(exx.Message, exx.Message.ToString());
                                thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
                                HomeActivity.dbConnection.Insert(pts);
                            }
                        }
                        catch (Exception exx)
                        {
                            Android.Util.Log.Error(exx.Message, exx.Message.ToString());
                            thisActivity.RunOnUiThread(() => Toast.MakeText(thisActivity, "Picture not sent 4: ", ToastLength.Short).Show());
                        }
                    }
                    );
                    TaskSendData.Start();
                }
            }

            // The result is already fixed by the time the comparison dialogs answer.
            return returnValue;
        }//Handle Passport & Face

        /// <summary>
        /// Sends queued scans one at a time. Each successful send removes the row, increases the
        /// progress count and calls this method again. When scansToServerCount is 0, it moves on to
        /// customer statuses. An unsuccessful response or a parse error ends the chain without
        /// sending anything further.
        /// </summary>
        public async Task checkForOtherScansToSend(CancellationToken ct)
        {
            if (scansToServerCount > 0)
            {
                // Cancellation is checked once per item, so a cancel takes effect between sends.
                // The OperationCanceledException propagates to whoever awaits the chain.
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
                // Takes the first row of the local ScansToServer table as the next scan to send.
                ScansToServer sts = HomeActivity.dbConnection.Table<ScansToServer>().First();
                if (sts != null)  await sendData.SendCustomerData(sts);
                else
                {
                    scansToServerCount = 0;
                }
                if (sendData.responseSuccess)
                {
                    try
                    {
                        // Parsing acts as a check on the response; the parsed object itself is not
                        // read. If parsing throws, the row stays queued, the error is logged, and
                        // the chain stops here.
                        ScanSimpleResponse deserializedProduct = JsonConvert.DeserializeObject<ScanSimpleResponse>(sendData.ResponseFromServer);
                        sendData.DbRemoveTempScanInServer(sts);
                        currentTransferCount++;
                        scansToServerCount--;
                        // Marshalled to the UI thread because this chain can resume on other
                        // threads after its awaits.
                        RunOnUiThread(() =>
                        {
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            transferProgress.Progress = currentTransferCount;
                        });
                        // Each sent item adds one nested await, so the queue is drained in order
                        // until the counter reaches 0.
                        await checkForOtherScansToSend(ct);
                    }
                    catch (Exception e)
                    {
                        Android.Util.Log.Error(e.Message, e.Message.ToString());
                    }
                }
            }
            else
                await checkForOtherCustStatusToSend(ct);
        }

        /// <summary>
        /// Batched form of the scan sender, moving up to 50 rows per request. Example: 120 queued
        /// scans go out as 50, 50 and 20, and then the counter is 0 and the chain moves to batched
        /// customer statuses. A batch without success falls back to single-scan sending.
        /// </summary>
        public async Task checkForOtherMulipleScansToSend(CancellationToken ct)
        {
            if (scansToServerCount > 0)
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);

                //---------------MULTIPLE ENTRIES HANDLING
                int countToGet = 0;
                // Batch size is the smaller of the remaining count and 50.
                if(scansToServerCount < 50) countToGet = scansToServerCount;
                else countToGet = 50;

                // Take reads the first countToGet rows, the same rows the single sender would pick
                // first.
                List<ScansToServer> sts = HomeActivity.dbConnection.Table<ScansToServer>().Take(countToGet).ToList();
                if (sts != null) await sendData.SendMultipleCustomerData(sts);
                else
                {
                    scansToServerCount = 0;
                }
                if (sendData.responseSuccess)
                {
                    try
                    {
                        // Every row of the sent batch is removed locally, and each one changes
                        // both counters by one. A full batch moves the progress bar by 50.
                        for (int i = 0; i < countToGet; i++ )
                        {
                            sendData.DbRemoveTempScanInServer(sts[i]);
                            currentTransferCount++;
                            scansToServerCount--;
                        }
                        // The progress views are refreshed once per batch rather than once per
                        // row.
                        RunOnUiThread(() =>
                        {
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            transferProgress.Progress = currentTransferCount;
                        });
                        await checkForOtherMulipleScansToSend(ct);
                    }
                    catch (Exception e)
                    {
                        Android.Util.Log.Error(e.Message, e.Message.ToString());
                    }
                }
                else
                {
                    // Retries the queue one scan at a time. That path continues with single
                    // customer-status sending, not the batched one.
                    await checkForOtherScansToSend(ct);
                }
            }
            else
                await checkForOtherMultipleCustStatusToSend(ct);
        }

        /// <summary>
        /// Sends queued customer statuses one at a time, in the same pattern as the scans. When the
        /// counter reaches 0, it continues with tags.
        /// </summary>
        public async Task checkForOtherCustStatusToSend(CancellationToken ct)
        {
            if (customersToServerCount > 0)
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);
                // Takes the first queued status row.
                CustStatusToServer csts = HomeActivity.dbConnection.Table<CustStatusToServer>().First();
                if (csts != null) await sendData.SendCustStatusData(csts);
                else customersToServerCount = 0;
                if (sendData.responseSuccess)
                {
                    try
                    {
                        // A parse error here leaves the row queued and stops the chain after
                        // logging.
                        CustStatusSimpleResponse deserializedProduct = JsonConvert.DeserializeObject<CustStatusSimpleResponse>(sendData.ResponseFromServer);
                        sendData.DbRemoveTempCustStatusInServer(csts);
                        customersToServerCount--;
                        currentTransferCount++;
                        RunOnUiThread(() =>
                        {
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            transferProgress.Progress = currentTransferCount;
                        });
                        await checkForOtherCustStatusToSend(ct);
                    }
                    catch (Exception e)
                    {
                        Android.Util.Log.Error(e.Message, e.Message.ToString());
                    }
                }
            }
            else
                await checkForOtherTagsToSend(ct);
        }

        /// <summary>
        /// Batched customer-status sender, with the same 50-row batches as the scan batches. A
        /// batch without success falls back to single status sending. When nothing is left, the
        /// chain continues with tags.
        /// </summary>
        public async Task checkForOtherMultipleCustStatusToSend(CancellationToken ct)
        {
            if (customersToServerCount > 0)
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                SendDataToServer sendData = new SendDataToServer(thisActivity.newDevice.NetAddress, thisActivity.newDevice.NetLog, thisActivity.newDevice.NetKey);

                                //---------------MULTIPLE ENTRIES HANDLING
                int custStatusCountToGet = 0;
                // Example: 73 queued statuses give a batch of 50, then a batch of 23.
                if (customersToServerCount < 50) custStatusCountToGet = customersToServerCount;
                else custStatusCountToGet = 50;

                List<CustStatusToServer> csts = HomeActivity.dbConnection.Table<CustStatusToServer>().Take(custStatusCountToGet).ToList();
                if (csts != null) await sendData.SendMultipleCustStatusesData(csts);
                else customersToServerCount = 0;
                if (sendData.responseSuccess)
                {
                    try
                    {
                        // Removes each row of the accepted batch and updates both counters per
                        // row.
                        for (int i = 0; i < custStatusCountToGet; i++)
                        {
                            sendData.DbRemoveTempCustStatusInServer(csts[i]);
                            customersToServerCount--;
                            currentTransferCount++;
                        }
                        RunOnUiThread(() =>
                        {
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            transferProgress.Progress = currentTransferCount;
                        });
                        await checkForOtherMultipleCustStatusToSend(ct);
                    }
                    catch (Exception e)
                    {
                        Android.Util.Log.Error(e.Message, e.Message.ToString());
                    }
                }
                else
                {
                    // Falls back to sending statuses one at a time. That path also ends up at the
                    // tag sender.
                    await checkForOtherCustStatusToSend(ct);
                }
            }
            else
                await checkForOtherTagsToSend(ct);
        }

        /// <summary>
        /// Sends queued tags one at a time. The whole step is inside a try, so any failure shows a
        /// numbered toast and ends the chain. When the counter is 0, it continues with phone/email
        /// entries.
        /// </summary>
        public async Task checkForOtherTagsToSend(CancellationToken ct)
        {
            if (tagsToServerCount > 0)
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                try
                {
                    // Reads the connection settings from this instance's newDevice, whereas the
                    // earlier steps go through thisActivity.
                    SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
                    TagsToServer tts = HomeActivity.dbConnection.Table<TagsToServer>().First();
                    if (tts != null) await sendData.SendTagData(tts);
                    else tagsToServerCount = 0;
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            // If the response does not parse as TagReturnObject, the row stays
                            // queued and error toast 351 is shown.
                            TagReturnObject deserializedProduct = JsonConvert.DeserializeObject<TagReturnObject>(sendData.ResponseFromServer);
                            sendData.DbRemoveTempTagsToServer(tts);
                            tagsToServerCount--;
                            currentTransferCount++;
                            RunOnUiThread(() =>
                            {
                                txtTransferCurrent.Text = currentTransferCount.ToString();
                                transferProgress.Progress = currentTransferCount;
                            });
                            await checkForOtherTagsToSend(ct);
                        }
                        catch (Exception exx)
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Error - 351 : Unable to Connect to Network - " + exx.Message, ToastLength.Short).Show();
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    // Covers failures from creating the sender, reading the queue or sending. They
                    // show toast 361 and the chain stops.
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Error - 361 : Unable to Connect to Network - " + e.Message, ToastLength.Short).Show();
                    });
                }
            }
            else
                await checkForOtherPhoneEmailToSend(ct);
        }

        /// <summary>
        /// Sends queued phone/email entries one at a time. Each success removes the row and
        /// continues with the next one. When the counter reaches 0, it moves on to photos.
        /// </summary>
        public async Task checkForOtherPhoneEmailToSend(CancellationToken ct)
        {
            if (emailsToServerCount > 0)
            {
                if (ct.IsCancellationRequested)
                {
                    ct.ThrowIfCancellationRequested();
                }
                SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
                PhoneEmailToServer pets = HomeActivity.dbConnection.Table<PhoneEmailToServer>().First();
                if (pets != null) await sendData.SendPhoneEmailData(pets);
                else emailsToServerCount = 0;
                if (sendData.responseSuccess)
                {
                    try
                    {
                        // A parse failure shows toast 237, leaves the row queued and stops the
                        // chain.
                        PhoneEmailReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhoneEmailReturnObject>(sendData.ResponseFromServer);
                        sendData.DbRemoveTempPhoneEmailToServer(pets);
                        emailsToServerCount--;
                        currentTransferCount++;
                        RunOnUiThread(() =>
                        {
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            transferProgress.Progress = currentTransferCount;
                        });
                        await checkForOtherPhoneEmailToSend(ct);
                    }
                    catch (Exception exx)
                    {
                        RunOnUiThread(() =>
                        {
                            Toast.MakeText(this, "Not Connected to Network - Error: 237 - " + exx.Message, ToastLength.Short).Show();
                        });
                    }
                }
            }
            else
                await checkForPhotoToSend(ct);
        }

        /// <summary>
        /// Uploads queued photos one at a time from App._dir plus the stored relative filename.
        /// Rows whose file is gone are dropped and counted as transferred. An unsuccessful response
        /// is also treated as done when its text contains "updating the entries". When the counter
        /// reaches 0, it moves on to quantities.
        /// </summary>
        public async Task checkForPhotoToSend(CancellationToken ct)
        {
            if (photosToServerCount > 0)
            {
                try
                {
                    if (ct.IsCancellationRequested)
                    {
                        ct.ThrowIfCancellationRequested();
                    }
                    SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
                    // FirstOrDefault returns null on an empty table, which the else branch below
                    // handles.
                    PhotoToServer pts = HomeActivity.dbConnection.Table<PhotoToServer>().FirstOrDefault();
                    if (pts != null)
                    {
                        string resizedImagePath = App._dir + Java.IO.File.Separator + pts.Filename;
                        // Example: a row names a file that no longer exists on disk. The row is
                        // deleted, both counters move by one, and the next photo is tried without
                        // any network call.
                        if (!System.IO.File.Exists(resizedImagePath))
                        {
                            // Remove it and move on.
                            sendData.DbRemoveTempPhotoToServer(pts);
                            photosToServerCount--;
                            currentTransferCount++;
                            RunOnUiThread(() =>
                            {
                                txtTransferCurrent.Text = currentTransferCount.ToString();
                                transferProgress.Progress = currentTransferCount;
                            });
                            await checkForPhotoToSend(ct);
                            return; // Skips the upload when the file does not exist
                        }
                        // The file is decoded into a bitmap only after it is known to exist.
                        Bitmap bitmapToSend = BitmapFactory.DecodeFile(resizedImagePath);
                        await sendData.UploadBitmapAsync(bitmapToSend, pts);
                    }
                    else
                    {
                        // The table is empty while the counter is still above 0. Each pass lowers
                        // the counter by one until it reaches 0 and the chain moves to quantities.
                        photosToServerCount--;
                        currentTransferCount++;
                        RunOnUiThread(() =>
                        {
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            transferProgress.Progress = currentTransferCount;
                        });
                        await checkForPhotoToSend(ct);
                        return;
                    }
                    if (sendData.responseSuccess)
                    {
                        try
                        {
                            // On a successful upload, the response is parsed as PhotoReturnObject
                            // before the queue row is removed. A parse failure shows toast 1705
                            // and leaves the row queued.
                            PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
                            sendData.DbRemoveTempPhotoToServer(pts);
                            photosToServerCount--;
                            currentTransferCount++;
                            RunOnUiThread(() =>
                            {
                                txtTransferCurrent.Text = currentTransferCount.ToString();
                                transferProgress.Progress = currentTransferCount;
                            });
                            await checkForPhotoToSend(ct);
                        }
                        catch (Exception exx)
                        {
                            RunOnUiThread(() =>
                            {
                                Toast.MakeText(this, "Not Connected to Network - Error: 1705 - " + exx.Message, ToastLength.Short).Show();
                            });
                        }
                    }
                    else
                    {
                        // This server reply is handled like a success: the row is removed and
                        // sending continues with the next photo.
                        if(sendData.ResponseFromServer.Contains("updating the entries"))
                        {
                            sendData.DbRemoveTempPhotoToServer(pts);
                            photosToServerCount--;
                            currentTransferCount++;
                            RunOnUiThread(() =>
                            {
                                txtTransferCurrent.Text = currentTransferCount.ToString();
                                transferProgress.Progress = currentTransferCount;
                            });
                            await checkForPhotoToSend(ct);
                        }
                        else
                        {
                            // With any other unsuccessful reply, the row stays queued and the
                            // photo step ends without recursing.
                            tagsToServerCount = 0;
                        }
                    }
                }
                catch (Exception exx)
                {
                    // Cancellation, decoding or upload exceptions end the chain here with toast
                    // 1707.
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, "Not Connected to Network - Error: 1707 - " + exx.Message, ToastLength.Short).Show();
                    });
                }
            }
            else
            {
                // Quantities are the next step once no photos remain to send.
                await checkForQuantityToSend(ct);
            }
        }
    }
}
