/*
 * Receives barcode broadcasts and passes the scanned bytes to the AddedFeaturesLogin screen. It
 * returns early when AddedFeaturesLogin.sm is null. In ScanLaserMode 4, it drops scans that arrive
 * within 1.25 seconds of the previous one, using the timestamp kept on
 * ContactDetailsActivity.thisActivity. The bytes are stored on AddedFeaturesLogin as hex and as
 * decoded text, then processed and shown. A processing failure shows a message and falls back to
 * ContactDetailsActivity.insertOtherData.
 */
using Android.App;
using Android.Content;
using BrabeNex;
using System;
using Android.Util;
using Android.Runtime;
using IdentityModel.OidcClient.Results;
using IdentityModel.OidcClient;
using Auth0.OidcClient;
using Newtonsoft.Json;
using Java.IO;
using Android.OS;
using Android.Widget;
using Android.Telephony;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Android.Content.Res;
using AL = Android.Resource.Layout;
using Console = System.Console;
using AndroidX.Core.Content;
using AndroidX.Legacy.App;
using Android;
using Android.Content.PM;
using System.Security.Principal;
using Android.Provider;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Firebase.Iid;
using SQLite.Net;

namespace ElleZa
{
    [BroadcastReceiver]
    class ScanTestReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (AddedFeaturesLogin.sm == null)
            {
                return;
            }

            if (AddedFeaturesLogin.sm.ScanLaserMode == 4) // Continuous Mode
            {
                //scans too quickly need to wait x seconds.
                if (DateTime.Now - ContactDetailsActivity.thisActivity.lastScanTime < new TimeSpan(0, 0, 0, 1, 250))
                {
                    ContactDetailsActivity.thisActivity.lastScanTime = DateTime.Now;
                    Console.WriteLine("Double scan.");
                    return;
                }
                ContactDetailsActivity.thisActivity.lastScanTime = DateTime.Now;
            }
            else
            {
                // in other scanning types the app doesn't trigger automatically after taking a barcode image
            }

            string barcode = "";
            string hex = "";
            string orginalBarcode = "";
            try
            {
                var barcodeData = (byte[])intent.GetByteArrayExtra("barocode");
                var length = intent.GetIntExtra("length", 0); // length
                Byte val = (Byte)intent.GetByteExtra("barcodeType", 00); //barcode type
                
                // The barcode is kept three ways: as a hex string, as the same bytes re-encoded in
                // Base64 for PopulateDataFromForm, and as text decoded with Encoding.Default.
                hex = Utils.ByteArrayToHexString(barcodeData);
                orginalBarcode = Convert.ToString(hex);
                barcode = Convert.ToBase64String(ContactDetailsActivity.HexStringToByteArray(hex));
                AddedFeaturesLogin.currentRawData = orginalBarcode;
                AddedFeaturesLogin.currentReadableData = System.Text.Encoding.Default.GetString(barcodeData);
                
                try
                {
                    // The byte array is read from the intent again before AndroidOSInitialization
                    // gets it. An exception there or in any of the three screen calls lands in the
                    // catch below.
                    barcodeData = (byte[])intent.GetByteArrayExtra("barocode");

                    int result = AndroidCrossPlatform.AndroidCrossPlatform.AndroidOSInitialization(barcodeData);

                    AddedFeaturesLogin.thisActivity.ClearText();
                    AddedFeaturesLogin.thisActivity.PopulateDataFromForm(barcode);
                    AddedFeaturesLogin.thisActivity.DisplayResult(hex);

                }
                catch (Exception exc)
                {
                    // The user sees the exception message appended to the guidance text.
                    // insertOtherData then runs inside its own try, so its failure is only logged.
                    ContactDetailsActivity.ShowMessage(context, "Unrecognized barcode format. Examine the card and try again.\n\n" +
                        "If this is a passport with a 2D barcode, please cover the barcode before scanning the MRZ code." + exc.Message);
                    try
                    {
                        ContactDetailsActivity.insertOtherData();

                    }
                    catch (Exception ex3)
                    {
                        Log.Error(ex3.Message, ex3.Message.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Errors while reading or converting the extras are logged with an empty message
                // body, and nothing is shown to the user.
                Log.Error(e.Message, "");
            }
        }
    }
}
