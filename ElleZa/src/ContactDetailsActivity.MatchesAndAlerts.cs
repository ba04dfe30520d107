/*
 * Handles the list and alert side of a scan: it looks up banned or VIP import-list records that
 * match a scanned ID, raises offline tag and anti-passback alerts with sound and vibration, and
 * starts the background upload of queued records to the server. checkForConfirmedMatches and
 * checkForPossibleMatches query the shared BannedVIP table under the match rules turned on in
 * thisActivity.newDevice, and showMatches lists their results in a dialog whose rows reopen
 * ContactDetailsActivity for the chosen record. CheckForTagAndPassback reads the scan's CustStatus
 * and the Customer table, stores the current scan, then calls the private Show* helpers to display
 * fragments. initializeTransferProgressBar counts the pending rows in seven upload tables before
 * handing off to checkForOtherMulipleScansToSend. All of these work through the static
 * thisActivity and HomeActivity.dbConnection, so those must be set before any method here is
 * called.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Content;
using System.Timers;
using System.Globalization;
using Android.Views;
using System.Threading.Tasks;
using System.Threading;
using System.Text;
using Android.Media;
using BrabeNex;
using System.Xml;
using System.Security.Policy;
using System.Linq;
using Android.Graphics;
using System.IO;
using System.Xml.Serialization;
using IdentityModel.OidcClient;
using Auth0.OidcClient;
using Newtonsoft.Json;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Android.Graphics.Drawables;
using Android.Content.Res;
using QlmXamLicenseLib;
using System.ServiceModel;
using MWBarcodeScanner;
using Android.Locations;
using Plugin.Permissions;
using Microsoft.IdentityModel.Tokens;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {
        /// <summary>
        /// Collects strict matches from two optional rules: last name plus ID number, and first
        /// name, last name plus DOB. Results from both rules go into one list, so a record that
        /// meets both rules appears twice.
        /// </summary>
        public static List<BannedVIP> checkForConfirmedMatches(String lastName, String firstName, String IDNumber, String DOB)
        {
            // To check for banned scan or VIP, get values and if values match, then change the string.
            List<BannedVIP> tags = new List<BannedVIP>();
            // Names are compared case-insensitively, but the stored DLNumber is compared as is
            // against the upper-cased ID, so it must already be stored in upper case. DOB in the
            // other rule is an exact string comparison.
            if (thisActivity.newDevice.TagMatchIDLast)
            {
                var records = HomeActivity.dbConnection.Table<BannedVIP>()
                        .Where(v => v.LastName.ToUpper().Equals(lastName.ToUpper()) &&
                            v.DLNumber.Equals(IDNumber.ToUpper()));

                foreach (BannedVIP v in records)
                {
                    // Each hit is copied into a new BannedVIP from its five fields, so callers get
                    // objects detached from the query results.
                    BannedVIP newTag = new BannedVIP(v.LastName, v.FirstName, v.DLNumber, v.DOB, v.Code);
                    tags.Add(newTag);
                }
            }

            if (thisActivity.newDevice.TagMatchFirstLastDOB)
            {
                var records = HomeActivity.dbConnection.Table<BannedVIP>()
                       .Where(v => v.LastName.ToUpper().Equals(lastName.ToUpper()) &&
                       v.FirstName.ToUpper().Equals(firstName.ToUpper()) &&
                       v.DOB.Equals(DOB));

                foreach (BannedVIP v in records)
                {
                    BannedVIP newTag = new BannedVIP(v.LastName, v.FirstName, v.DLNumber, v.DOB, v.Code);
                    tags.Add(newTag);
                }
            }

            return tags;
        }

        /// <summary>
        /// Collects looser matches from three optional rules: first plus last name, last name plus
        /// DOB, and ID number alone. As in checkForConfirmedMatches, a record that meets several
        /// rules is added once per rule. A failing query shows a toast, and the method still
        /// returns whatever was collected before the failure.
        /// </summary>
        public static List<BannedVIP> checkForPossibleMatches(String lastName, String firstName, String IDNumber, String DOB)
        {
            // To check for banned scan or VIP, get values and if values match, then change the string.
            List<BannedVIP> tags = new List<BannedVIP>();
            try
            {
                if(thisActivity.newDevice.TagMatchFirstLast)
                {
                    // Only the scanned values are upper-cased here, so stored names must already
                    // be upper case to match. For example, a stored "Smith" never matches a
                    // scanned "smith", because the scan becomes "SMITH".
                    var records = HomeActivity.dbConnection.Table<BannedVIP>()
                        .Where(v => v.LastName.Equals(lastName.ToUpper()) &&
                        v.FirstName.Equals(firstName.ToUpper()));

                    foreach (BannedVIP v in records)
                    {
                        BannedVIP newTag = new BannedVIP(v.LastName, v.FirstName, v.DLNumber, v.DOB, v.Code);
                        tags.Add(newTag);
                    }
                }

                if (thisActivity.newDevice.TagMatchLastDOB)
                {
                    var records = HomeActivity.dbConnection.Table<BannedVIP>()
                        .Where( v => v.LastName.Equals(lastName.ToUpper()) &&
                        v.DOB.Equals(DOB));

                    foreach (BannedVIP v in records)
                    {
                        BannedVIP newTag = new BannedVIP(v.LastName, v.FirstName, v.DLNumber, v.DOB, v.Code);
                        tags.Add(newTag);
                    }
                }

                if(thisActivity.newDevice.TagMatchID)
                {
                    // Matches on ID number alone, which can return records whose names differ from
                    // the scanned person.
                    var records = HomeActivity.dbConnection.Table<BannedVIP>()
                        .Where(v => v.DLNumber.Equals(IDNumber.ToUpper()));

                    foreach (BannedVIP v in records)
                    {
                        BannedVIP newTag = new BannedVIP(v.LastName, v.FirstName, v.DLNumber, v.DOB, v.Code);
                        tags.Add(newTag);
                    }
                }         
            }
            catch (Exception ex)
            {
                Toast.MakeText(thisActivity, ex.Message, ToastLength.Short).Show();
            }


            return tags;
        }

        /// <summary>
        /// The "Confirmed" or "Possible" title is picked from hasConfirmedMatches, followed by the
        /// match count. Each row shows the record's fields plus the text of its alert code.
        /// customerID is not used in this method.
        /// </summary>
        public static void showMatches(String customerID, List<BannedVIP> matches, bool hasConfirmedMatches)
        {
            Toast.MakeText(thisActivity, "Tap to connect match", ToastLength.Short).Show();

            // Builds a lookup from alert code to message. Dictionary.Add throws if the AlertCode
            // table holds the same code twice, and the later lookup throws if a match carries a
            // code that is not in the table.
            var data = HomeActivity.dbConnection.Table<AlertCode>();
            Dictionary<String, String> alertCodes = new Dictionary<String, String>();
            foreach (AlertCode a in data)
            {
                alertCodes.Add(a.Code, a.Message);
            }

            AlertDialog.Builder builder = new AlertDialog.Builder(thisActivity, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            String title = "";
            List<String> messages = new List<String>();

            if (hasConfirmedMatches)
            {
                title = "Confirmed Import List Match(es): " + matches.Count;
            }
            else
            {
                title = "Possible Import List Match(es): " + matches.Count;
            }

            for (int i = 0; i < matches.Count; i++)
            {
                messages.Add(matches[i].FirstName + " " + matches[i].LastName + " " + matches[i].DLNumber + " " + matches[i].DOB + " " + matches[i].Code + " " + alertCodes[matches[i].Code]);
            }
            builder.SetTitle(title);
            builder.SetPositiveButton("Cancel", (a, b) => { });
            // b.Which is the tapped row's index. Only rows 0 to 2 open a record, so with four or
            // more matches the rest are listed but tapping them does nothing.
            builder.SetItems(messages.ToArray(), (a, b) =>
            {
                switch (b.Which)
                {
                    case 0:
                        // Opens a new detail screen for the match, filled only with its name, ID
                        // number, DOB and code. The address, email and bill fields get empty or
                        // zero values, and idStatusCode is set to "1".
                        Intent newIntent = new Intent(thisActivity, typeof(ContactDetailsActivity));

                        newIntent.PutExtra("firstName", matches[0].FirstName);
                        newIntent.PutExtra("lastName", matches[0].LastName);
                        newIntent.PutExtra("email", "");
                        newIntent.PutExtra("streetAddress", "");
                        newIntent.PutExtra("city", "");
                        newIntent.PutExtra("state", "");
                        newIntent.PutExtra("zip", "");
                        newIntent.PutExtra("IDNumber", matches[0].DLNumber);
                        newIntent.PutExtra("DOB", matches[0].DOB);
                        newIntent.PutExtra("billAmount", "0.0");
                        newIntent.PutExtra("tableNumber", "0");
                        newIntent.PutExtra("checkNumber", "0");
                        newIntent.PutExtra("idStatusCode", "1");
                        newIntent.PutExtra("almeLinData", matches[0].Code);

                        // The ScanDetailRequest code lets the result come back through the
                        // activity's result handling.
                        thisActivity.StartActivityForResult(newIntent, HomeActivity.ScanDetailRequest);
                        break;
                    case 1:
                        // Row 1 checks the count before indexing. Row 2 doesn't need to, because
                        // that row only exists when there are at least three matches.
                        if (matches.Count > 1)
                        {
                            Intent newIntent2 = new Intent(thisActivity, typeof(ContactDetailsActivity));

                            newIntent2.PutExtra("firstName", matches[1].FirstName);
                            newIntent2.PutExtra("lastName", matches[1].LastName);
                            newIntent2.PutExtra("email", "");
                            newIntent2.PutExtra("streetAddress", "");
                            newIntent2.PutExtra("city", "");
                            newIntent2.PutExtra("state", "");
                            newIntent2.PutExtra("zip", "");
                            newIntent2.PutExtra("IDNumber", matches[1].DLNumber);
                            newIntent2.PutExtra("DOB", matches[1].DOB);
                            newIntent2.PutExtra("billAmount", "0.0");
                            newIntent2.PutExtra("tableNumber", "0");
                            newIntent2.PutExtra("checkNumber", "0");
                            newIntent2.PutExtra("idStatusCode", "1");
                            newIntent2.PutExtra("almeLinData", matches[1].Code);

                            thisActivity.StartActivityForResult(newIntent2, HomeActivity.ScanDetailRequest);
                        }
                        break;
                    case 2:
                        Intent newIntent3 = new Intent(thisActivity, typeof(ContactDetailsActivity));
                        newIntent3.PutExtra("firstName", matches[2].FirstName);
                        newIntent3.PutExtra("lastName", matches[2].LastName);
                        newIntent3.PutExtra("email", "");
                        newIntent3.PutExtra("streetAddress", "");
                        newIntent3.PutExtra("city", "");
                        newIntent3.PutExtra("state", "");
                        newIntent3.PutExtra("zip", "");
                        newIntent3.PutExtra("IDNumber", matches[2].DLNumber);
                        newIntent3.PutExtra("DOB", matches[2].DOB);
                        newIntent3.PutExtra("billAmount", "0.0");
                        newIntent3.PutExtra("tableNumber", "0");
                        newIntent3.PutExtra("checkNumber", "0");
                        newIntent3.PutExtra("idStatusCode", "1");
                        newIntent3.PutExtra("almeLinData", matches[2].Code);

                        thisActivity.StartActivityForResult(newIntent3, HomeActivity.ScanDetailRequest);
                        break;
                    default:
                        break;
                }
            });
            builder.Show();
        }

        /// <summary>
        /// Plain one-button message dialog built on whichever context is passed in.
        /// </summary>
        public static void ShowMessage(Context context, String message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (a, b) => { });
            builder.Show();
        }

        /// <summary>
        /// The positive button starts an upload through initializeTransferProgressBar, which does
        /// nothing if a transfer is already running.
        /// </summary>
        public void ShowNetworkConnectedMessage(Context context, String message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage(message);
            builder.SetPositiveButton("Sync With Server", (a, b) =>
            {
                initializeTransferProgressBar();
            });
            builder.SetNegativeButton("Close", (a, b) => { });
            builder.Show();
        }

        public static void ShowNetworkDisconnectedMessage(Context context, String message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(context, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (a, b) => { });
            builder.Show();
        }

        /// <summary>
        /// Runs after a scan to raise the local tag alert and the anti-passback alert. Each alert
        /// that fires adds a sound to a play chain and turns on vibration. Volume is stored as a
        /// percentage, so a device Volume of 80 gives 0.8 for both channels.
        /// </summary>
        public static void CheckForTagAndPassback(CustStatus custStatus)
        {
            List<MediaPlayer> audioPlayList = new List<MediaPlayer>();
            bool msgAndVibrate = false;
            float audioVolume = thisActivity.newDevice.Volume / 100.0f;

            // The local tag alert is only raised offline, only when TagEnable parses as true, and
            // only when the customer has a non-empty TagCode. Boolean.Parse throws if TagEnable is
            // not "True" or "False".
            if (!thisActivity.connectedToNetwork && Boolean.Parse(thisActivity.newDevice.TagEnable)
                        && custStatus.TagCode != null && !custStatus.TagCode.Equals(""))
            {
                // TagExpiration can be empty, meaning it never expires, a number read as DateTime
                // ticks, or a date string. The tag fires only if it is empty or still in the
                // future under one of those readings.
                bool isExpNumber = false;
                long longExp = 0;
                isExpNumber = Int64.TryParse(custStatus.TagExpiration, out longExp);
                bool isExpDate = false;
                DateTime dateExp = new DateTime();
                isExpDate = DateTime.TryParse(custStatus.TagExpiration, out dateExp);
                if (string.IsNullOrEmpty(custStatus.TagExpiration) ||
                            (isExpNumber && DateTime.Now < new DateTime(Int64.Parse(custStatus.TagExpiration))) ||
                            (isExpDate && DateTime.Now < dateExp))
                {
                    msgAndVibrate = true;
                    MediaPlayer mediaPlayerTag = MediaPlayer.Create(thisActivity, thisActivity.sound_tagged);

                    mediaPlayerTag.SetVolume(audioVolume, audioVolume);
                    audioPlayList.Add(mediaPlayerTag);
                    // Picks the expiration to display: ticks first, then the parsed date, and
                    // otherwise DateTime.MaxValue for an empty value. ShowTagAlertMessage leaves
                    // MaxValue off the message.
                    DateTime tagExpiration = isExpNumber ? new DateTime(longExp) : (isExpDate ? dateExp : DateTime.MaxValue);
                    thisActivity.ShowTagAlertMessage(custStatus.TagMessage, custStatus.TagNote, tagExpiration);

                    // Copies the tag onto the current scan before the passback step inserts that
                    // scan, so the stored row carries the tag.
                    thisActivity.newCustomerScan.TagCode = custStatus.TagCode;
                    thisActivity.newCustomerScan.TagMessage = custStatus.TagMessage;
                    thisActivity.newCustomerScan.TagNote = custStatus.TagNote;
                }
            }

            //Passback
            if (HomeActivity.Feature_Passback && Boolean.Parse(thisActivity.newDevice.AntipassbackEnable))
            {
                CultureInfo enUS = new CultureInfo("en-US");
                DateTime anyDateBefore = DateTime.Now - new TimeSpan(thisActivity.newDevice.AntipassbackTime, 0, 0);
                // Finds this customer's earlier scans from the last AntipassbackTime hours using
                // SQLite's datetime('now', '-N hours', 'localtime'). With AntipassbackTime 4 the
                // modifier is "-4 hours". The query runs before the Insert below, so the current
                // scan is not counted in the results.
                List<Customer> results = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM Customer WHERE CustomerID = ? AND AddDate >= datetime('now',?, 'localtime')", thisActivity.newCustomerScan.CustomerID, "-" + thisActivity.newDevice.AntipassbackTime.ToString() + " hours");
                // The current scan is stored whether or not any alert fires, so each
                // passback-enabled scan becomes history for the next check.
                HomeActivity.dbConnection.Insert(thisActivity.newCustomerScan);

                // The alert needs at least one earlier scan in the window, and it only shows
                // offline; with a network connection the passback result is shown through
                // ShowNetworkPassbackMessage instead.
                if (results.Count > 0 && !thisActivity.connectedToNetwork)
                {
                    msgAndVibrate = true;
                    MediaPlayer mediaPlayerRescan = MediaPlayer.Create(thisActivity, thisActivity.sound_rescan);
                    mediaPlayerRescan.SetVolume(audioVolume, audioVolume);
                    audioPlayList.Add(mediaPlayerRescan);
                    thisActivity.ShowAntiPassbackMessage(results, thisActivity.newDevice.AntipassbackTime);
                }
            }

            // Starts only the first player and links each one to the next with SetNextMediaPlayer.
            // With both alerts, the tag sound plays first and the rescan sound follows
            // automatically.
            int i = 0;
            while (i < audioPlayList.Count)
            {
                if (i == 0)
                {
                    audioPlayList[i].Start();
                }

                if (i < (audioPlayList.Count - 1))
                {
                    audioPlayList[i].SetNextMediaPlayer(audioPlayList[i + 1]);
                }
                i++;
            }

            if (msgAndVibrate)
            {
                Vibrator myVib = (Vibrator)thisActivity.GetSystemService(Context.VibratorService);
                // The pattern starts at once and gives three 300 ms pulses with 700 ms gaps. A
                // repeat index of -1 plays it only once.
                long[] pattern = { 0, 300, 700, 300, 700, 300, 700 };
                myVib.Vibrate(pattern, -1);
            }
        }

        /// <summary>
        /// Strips spaces, then turns each pair of hex digits into one byte. For example, "0A FF"
        /// becomes "0AFF", which gives { 0x0A, 0xFF }. Upper or lower case both work. After spaces
        /// are removed the input must have an even length, because an odd trailing digit makes
        /// Substring throw.
        /// </summary>
        public static byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// Returns the InnerText of the first node that the namespaced XPath selects, or an empty
        /// string when nothing matches, so callers never get null.
        /// </summary>
        private static String GetNodeValue(string xpath, XmlDocument doc, XmlNamespaceManager nmgr)
        {
            var node = doc.SelectSingleNode(xpath, nmgr);
            if (node != null)
                return node.InnerText;
            return string.Empty;
        }

        /**
         * Initializes and sets the progress bar visible.
         */
        public void initializeTransferProgressBar()
        {
            // The transferTaskRunning flag is set before the task starts, which stops a second tap
            // from starting a parallel transfer. In the shown code it is cleared only on the
            // empty-queue and failure paths.
            if(!thisActivity.transferTaskRunning)
            {
                try
                {

                thisActivity.transferTaskRunning = true;
                // A fresh token source is made for each run, so cancelling an old run doesn't
                // affect the new one.
                tokenSource = new CancellationTokenSource();
                token = tokenSource.Token;
                transferTask = new Task(async () =>   //define task to run
                {
                    try
                    {
                    //This is a background thread that cannot execute UI activities.
                    // The RunOnUiThread method will execute a task on the UI thread.
                    thisActivity.RunOnUiThread(() =>
                    {
                        // Shows the transfer window in indeterminate mode while the queue tables
                        // are counted.
                        thisActivity.showTransferWindow();

                         transferProgress.Indeterminate = true;
                        
                    });

                    //Obtain the litmus values
                    scansToServerCount = 0;
                    customersToServerCount = 0;
                    tagsToServerCount = 0;
                    emailsToServerCount = 0;
                    photosToServerCount = 0;
                    // Each table holds records waiting for upload, and their row counts together
                    // set the progress bar's maximum.
                    scansToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM ScansToServer");
                    customersToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM CustStatusToServer");
                    tagsToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM TagsToServer");
                    emailsToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM PhoneEmailToServer");
                    photosToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM PhotoToServer");
                    quantitiesToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM QuantityTrackerToServer");
                    questionnaireResponsesToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM QuestionnaireResponseToServer");

                    //begin the transferring of data to the server
                    maxTransferCount = scansToServerCount + customersToServerCount + tagsToServerCount + emailsToServerCount + photosToServerCount + quantitiesToServerCount + questionnaireResponsesToServerCount;

                    //the previous max is sometimes stored and breaks the count
                    if (currentTransferCount > maxTransferCount)
                    {
                        // Resets a progress value left over from an earlier run, so the bar never
                        // starts past its maximum.
                        currentTransferCount = 0;
                    }

                    //reinitializes the progress bar current and max position
                    if (maxTransferCount > 0)
                    {
                        // The bar and count labels are views, so they are updated on the UI thread
                        // once the real total is known.
                        thisActivity.RunOnUiThread(() =>
                        {
                            transferProgress.Max = maxTransferCount;
                            transferProgress.Progress = currentTransferCount;
                            txtTransferCurrent.Text = currentTransferCount.ToString();
                            txtTransferMax.Text = maxTransferCount.ToString();
                            transferProgress.Indeterminate = false;
                            thisActivity.showTransferWindow();
                        });
                    }
                    else
                    {
                        // Nothing is queued, so the window is closed, the flag is cleared and the
                        // token is cancelled without sending anything.
                        thisActivity.RunOnUiThread(() =>
                        {
                            transferTaskRunning = false;
                            hideTransferWindow();
                            tokenSource.Cancel();
                        });
                        return;
                    }
                    

                    //check for other multiple scans and run the syncs out of that method.
                    await checkForOtherMulipleScansToSend(token);
                    }
                    catch (Exception exSync)
                    {
                        // Any failure inside the task resets the same state as the empty case and
                        // tells the user to try again.
                        thisActivity.RunOnUiThread(() =>
                        {
                            transferTaskRunning = false;
                            hideTransferWindow();
                            tokenSource.Cancel();
                            Toast.MakeText(thisActivity, "Sync with server was cancelled. Press try again.\n" + exSync.Message, ToastLength.Short).Show();
                        });
                    }
                }, token);
                    // The task is created cold and started here. Errors raised while creating it
                    // are handled by the outer catch, which resets the flag and cancels.
                    thisActivity.transferTask.Start();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Cleanup is wrapped in its own try, so a failure while cancelling still
                        // produces a toast instead of an exception.
                        thisActivity.transferTaskRunning = false;
                        thisActivity.tokenSource.Cancel();
                        Toast.MakeText(thisActivity, "Sync with server was cancelled. Press try again.\n" + ex.Message, ToastLength.Short).Show();

                    }
                    catch (Exception ex2)
                    {
                        Toast.MakeText(thisActivity, ex2.Message, ToastLength.Short).Show();
                    }
                }

            }
            else
            {
                //if a transferTask is already running, do not take any actions. Let the network or regular transfer finish
            }
        }

        /// <summary>
        /// Sets up the barcode decoder for PDF417 only: it registers the code, makes it the only
        /// active type, scans horizontally over the full 1D rectangle and sets decoding level 2.
        /// Then it logs the library version.
        /// </summary>
        public static void customDecoderInit()
        {
            Console.WriteLine("Decoder initialization");
            MWBarcodeScanner.BarcodeConfig.MWB_registerCode(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_PDF, "YOUR_MWB_USERNAME", "YOUR_MWB_LICENSE_KEY");
            MWBarcodeScanner.BarcodeConfig.MWB_setActiveCodes(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_PDF);
            
            
            // scan horizontally
            MWBarcodeScanner.BarcodeConfig.MWB_setDirection(MWBarcodeScanner.BarcodeConfig.MWB_SCANDIRECTION_HORIZONTAL);
            MWBarcodeScanner.BarcodeConfig.MWBsetScanningRect(MWBarcodeScanner.BarcodeConfig.MWB_CODE_MASK_PDF, RECT_FULL_1D);

            // scanning level
            MWBarcodeScanner.BarcodeConfig.MWB_setLevel(2);

            //Get the version of the lib
            int libVersion = MWBarcodeScanner.BarcodeConfig.MWB_getLibVersion();
            // The version is packed in one int: major in the bits above 16, minor in bits 8 to 15,
            // and the patch number in the low 8 bits. For example, 0x010203 becomes "1.2.3".
            int versionMajor = libVersion >> 16;
            int versionMinor = (libVersion >> 8) & 255;
            int versionDot = libVersion & 255;
            String version = versionMajor.ToString() + "." + versionMinor.ToString() + "." + versionDot.ToString();
            Console.WriteLine("Lib version: " + version);
        }

        /// <summary>
        /// Unsubscribes itself before releasing the finished player, so the handler doesn't hold on
        /// to the released player.
        /// </summary>
        void mediaPlayer_Completion(object sender, EventArgs e)
        {
            MediaPlayer mediaPlayer = (MediaPlayer)sender;
            mediaPlayer.Completion -= mediaPlayer_Completion;
            mediaPlayer.Release();
        }

        private void ShowTagAlertMessage(String tag, String note, DateTime exp)
        {
            string msg = "Tag Message: " + tag + "\n\n" + "Tag Note: " + note;
            // The expiration line is added only when it falls within 180,000 days from now, which
            // is about 493 years. This keeps DateTime.MaxValue, used for tags with no expiration,
            // off the message.
            if (exp < DateTime.Now + new TimeSpan(180000, 0, 0, 0))
                msg += "\n\n" + "Tag Expiration: " + exp.ToShortDateString();

            // Shown with the activity's FragmentManager under a fixed tag. The caller is already
            // on the UI thread, unlike the network variants below.
            TaggedLocalUserFragment fragment = TaggedLocalUserFragment.NewInstance(msg);
            fragment.Show(FragmentManager, "TaggedLocalUserFragment");
        }

        private void ShowAntiPassbackMessage(List<Customer> scans, int passbackTime)
        {
            // Lists how many earlier scans were found in the window, followed by each one's
            // AddDate on its own line. With two hits and a 4-hour window it begins "ID scanned 2
            // time(s) in the last 4 hour(s).".
            var msg = "ID scanned " + scans.Count + " time(s) in the last " + passbackTime + " hour(s).";
            msg += "\n";
            msg += "\n";
            for (int i = 0; i < scans.Count; i++)
            {
                msg += scans[i].AddDate;
                msg += "\n";
            }
            // Posted to the UI thread. Any exception from showing the fragment is swallowed, so a
            // failed alert never interrupts the scan.
            thisActivity.RunOnUiThread(() =>
            {
                try
                {
                    PassbackAlertFragmentcs fragment = PassbackAlertFragmentcs.NewInstance(msg, false);
                    fragment.Show(FragmentManager, "PassbackAlertFragment");
                }
                catch (Exception) { }
            });
        }

        /// <summary>
        /// Shows a passback message built elsewhere, marking it with true where the local alert
        /// passes false. count is not used here.
        /// </summary>
        private void ShowNetworkPassbackMessage(String body, int count)
        {
            thisActivity.RunOnUiThread(() =>
            {
                PassbackAlertFragmentcs fragment = PassbackAlertFragmentcs.NewInstance(body, true);
                fragment.Show(FragmentManager, "PassbackAlertFragment");
            });
        }

        /// <summary>
        /// Shows a tag message built elsewhere in the same fragment as the local tag alert, on the
        /// UI thread so it can be called from background code.
        /// </summary>
        private void ShowNetworkTags(String body)
        {
            thisActivity.RunOnUiThread(() =>
            {
                TaggedLocalUserFragment fragment = TaggedLocalUserFragment.NewInstance(body);
                fragment.Show(FragmentManager, "TaggedLocalUserFragment");
            });
        }

    }

}
