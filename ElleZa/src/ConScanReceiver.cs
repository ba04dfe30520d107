/*
 * Handles each scan broadcast from the scanner. It first either debounces the scan or restarts the
 * continuous-scan timers, depending on the device's scan mode. It then turns the intent's byte
 * payload into hex and text copies, which it keeps as static state on ContactDetailsActivity. Text
 * that starts with a document-type letter is split into fixed-width lines and parsed as MRZ data
 * into a PassportData record; any other payload is treated as a barcode and checked locally. When
 * both online checking and ID Sentry are on, the raw hex is sent for analysis on a pool thread,
 * and the result sets a coloured status icon on the UI thread. Successful paths end in
 * loadDataFromXMLintoForm, which a local flag limits to at most one call per broadcast.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.App;
using Java.Util;
using System.IO;
using ElleZa;
using System.Security.Cryptography;
using Android.Util;
using System.Net;
using static Android.Icu.Text.ListFormatter;
using BrabeNex;
using System.Threading;
using AndroidCrossPlatform;
using static Android.Provider.Telephony;
using Newtonsoft.Json;
using System.Security.Policy;
using System.ServiceModel;
using SkiaSharp;
using System.Net.NetworkInformation;
using System.Net.Http;
using Auth0.OidcClient;
using System.Linq;
using static Java.Net.Proxy;
using Android.Net.Wifi;
using AndroidX.Core.Content;
using Java.Lang;
using IdentityModel.OidcClient;
using Android.Graphics.Drawables;

namespace ElleZa
{
    /// <summary>
    /// Reads and writes ContactDetailsActivity's static members and its thisActivity instance, so
    /// that activity's instance must exist before any scan broadcast arrives.
    /// </summary>
    [BroadcastReceiver]
    class ScanReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Runs on the main thread for each broadcast. runAlready is a local, so the one-form-load
        /// limit starts fresh with every scan. The pool-thread and UI-thread lambdas below capture
        /// it, so form loads that happen late also respect it.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            bool runAlready = false;
            // Both counters are zeroed on every broadcast, before the sm check, so even an ignored
            // broadcast restarts these counts.
            ContactDetailsActivity.thisActivity.dimTimerState.counter = 0;
            ContactDetailsActivity.thisActivity.timerState.counter = 0;

            // If sm is null the broadcast is dropped with no message, after the counters above
            // were already reset.
            if (null == ContactDetailsActivity.sm) return;

            // Laser mode 4 or a non-continuous device takes the debounce path; continuous mode
            // instead stops the scan and rebuilds both scanning timers.
            if (ContactDetailsActivity.sm.ScanLaserMode == 4
                || !ContactDetailsActivity.thisActivity.newDevice.ContinuousScanMode)
            {
                // A repeat within 1.25 s is dropped and also moves lastScanTime forward. For
                // example, reads at 0 s, 1.0 s and 2.0 s: the one at 0 s is processed, and the
                // later two are each dropped because each is measured from the one before it.
                if (DateTime.Now - ContactDetailsActivity.thisActivity.lastScanTime < new TimeSpan(0, 0, 0, 1, 250))
                {
                    ContactDetailsActivity.thisActivity.lastScanTime = DateTime.Now;
                    Console.WriteLine("Double scan.");
                    return;
                }
                // An accepted scan stamps the time, so the next read is measured from here.
                ContactDetailsActivity.thisActivity.lastScanTime = DateTime.Now;
            }
            else
            {
                //needed to show device controls in "stand by" instead of "reading"
                ContactDetailsActivity.sm.StopScan();

                // The old timer is stopped and disposed before it is replaced, so a previously
                // scheduled ScanAgain cannot fire alongside the new one. Setting Interval after
                // Start resets the countdown, so the first ScanAgain comes ReScanDelay
                // milliseconds after this block. AutoReset keeps its default, so ScanAgain then
                // repeats at that interval until the next scan replaces the timer.
                ContactDetailsActivity.thisActivity.scannerTimer.Stop();
                ContactDetailsActivity.thisActivity.scannerTimer.Dispose();
                ContactDetailsActivity.thisActivity.scannerTimer = new System.Timers.Timer();
                ContactDetailsActivity.thisActivity.scannerTimer.Start();
                ContactDetailsActivity.thisActivity.scannerTimer.Interval = ContactDetailsActivity.thisActivity.newDevice.ReScanDelay;
                ContactDetailsActivity.thisActivity.scannerTimer.Enabled = true;
                // Removing the handler before adding it leaves exactly one ScanAgain subscription
                // on this timer.
                ContactDetailsActivity.thisActivity.scannerTimer.Elapsed -= ContactDetailsActivity.thisActivity.ScanAgain;
                ContactDetailsActivity.thisActivity.scannerTimer.Elapsed += ContactDetailsActivity.thisActivity.ScanAgain;

                // This timer is rebuilt on every continuous-mode scan, so StopScanning runs only
                // after ContinuousTimeOut passes with no new read.
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Stop();
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Dispose();
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer = new System.Timers.Timer();
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Start();
                // ContinuousTimeOut is in seconds and is converted to milliseconds: a value of 30
                // gives 30000 ms.
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Interval = ContactDetailsActivity.thisActivity.newDevice.ContinuousTimeOut * 1000;
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Enabled = true;
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Elapsed -= ContactDetailsActivity.thisActivity.StopScanning;
                ContactDetailsActivity.thisActivity.pauseContinuiousScanningTimer.Elapsed += ContactDetailsActivity.thisActivity.StopScanning;
            }

            var thing = "";
            var rawDataInReadable = "";
            var rawData = "";
            try
            {
                // get Data from intent 
                byte[] barocode = intent.GetByteArrayExtra("barocode");
                // The length extra defaults to 0 when it is missing. It is used only to pick out
                // 12-byte payloads below; all parsing works on the whole byte array.
                int barocodeLen = intent.GetIntExtra("length", 0);
                byte temp = (byte)intent.GetByteExtra("barcodeType", 0);
                // The hex form is what is stored as currentRawData and, on the online path, what
                // is sent for analysis.
                rawDataInReadable = Utils.ByteArrayToHexString(barocode);
                rawData = Convert.ToString(rawDataInReadable);
                thing = Convert.ToBase64String(ContactDetailsActivity.HexStringToByteArray(rawDataInReadable));
                ContactDetailsActivity.currentRawData = rawData;
                // Encoding.Default turns the bytes into the text used for the MRZ test and the
                // line splitting below.
                ContactDetailsActivity.currentReadableData = System.Text.Encoding.Default.GetString(barocode);

                try
                {
                    // The screen is cleared before parsing, so a rejected scan leaves it empty
                    // apart from any message shown.
                    ContactDetailsActivity.thisActivity.ClearScreen();

                    // isBarcode marks the non-MRZ path. Only when it is true do the later branches
                    // load the form without passport data.
                    bool isBarcode = false;
                    // A 12-byte payload takes neither parsing path: isBarcode stays false, so no
                    // form load follows. Otherwise, text that starts with I, P, V, A or C and is 2
                    // to 119 characters long goes to MRZ parsing. The first character is indexed
                    // before the length is tested, so empty text throws and lands in the catch
                    // that reports an unrecognized format.
                    if (barocodeLen == 12)
                    {
                    }
                    else if ((ContactDetailsActivity.currentReadableData[0] == 'I' || ContactDetailsActivity.currentReadableData[0] == 'P' || ContactDetailsActivity.currentReadableData[0] == 'V' || ContactDetailsActivity.currentReadableData[0] == 'A' || ContactDetailsActivity.currentReadableData[0] == 'C')
                        && ContactDetailsActivity.currentReadableData.Length > 1 && ContactDetailsActivity.currentReadableData.Length < 120)
                    {
                        // Feature_Passports gates MRZ parsing; when it is false the user sees only
                        // a message.
                        if (HomeActivity.Feature_Passports == false)
                            ContactDetailsActivity.ShowMessage(context, "Passport scanning locked.");
                        else
                        {
                            var mrzInfo = new MRZInfo();

                            // The line width comes from the document-type prefix. A width of zero
                            // or less ends the whole receive at the return below, with no message.
                            var lineWidth = mrzInfo.GetDocTypeLineWidth(ContactDetailsActivity.currentReadableData);

                            string[] lines;
                            int numberOfLines;

                            if (lineWidth > 0)
                            {
                                // Integer division drops any partial trailing line: 91 characters
                                // at width 30 give 3 lines of 30, and the last character is
                                // ignored.
                                numberOfLines = ContactDetailsActivity.currentReadableData.Length / lineWidth;

                                lines = new string[numberOfLines];

                                for (int i = 0; i < numberOfLines; i++)
                                {
                                    lines[i] = ContactDetailsActivity.currentReadableData.Substring(i * lineWidth, lineWidth);
                                }
                            }
                            else
                                return;
                            // MRZFactory builds the document from the split lines, and IsValid
                            // decides between an error message and filling in PassportData.
                            var mrz = MRZFactory.Create(lines);

                            if (!mrz.IsValid)
                            {
                                ContactDetailsActivity.ShowMessage(context, "Problem reading MRZ data. Examine the ID and try again.");
                            }
                            else
                            {
                                PassportData passportData = new PassportData();

                                passportData.FirstName = mrz.GivenNames;
                                // MiddleName and DateOfIssue are set blank because no MRZ field is
                                // mapped to them. PlaceOfIssue takes the MRZ country code.
                                passportData.MiddleName = "";
                                passportData.LastName = mrz.Surname;
                                passportData.DateOfBirth = mrz.BirthDate;
                                passportData.ExpirationDate = mrz.ExpiryDate;
                                passportData.DateOfIssue = "";
                                passportData.Sex = mrz.Gender;
                                passportData.Nationality = mrz.Nationality;
                                passportData.PassportNumber = mrz.DocumentNumber;
                                passportData.PlaceOfIssue = mrz.CountryCode;
                                passportData.DocumentClassCode = mrz.DocumentType;

                                // A valid MRZ whose given names and surname are both empty is
                                // still rejected, with the same message as an invalid one.
                                if (!string.IsNullOrEmpty(passportData.FirstName)
                                    || !string.IsNullOrEmpty(passportData.LastName))

                                {
                                    if (!runAlready)
                                    {
                                        runAlready = true;

                                        // The passport record is passed as the last argument here;
                                        // the barcode paths pass null in its place.
                                        ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, passportData);
                                    }
                                }
                                else
                                    ContactDetailsActivity.ShowMessage(context, "Problem reading MRZ data. Examine the ID and try again.");
                            }
                        }
                    }
                    else
                    {
                        barocode = intent.GetByteArrayExtra("barocode");

                        // The barcode bytes go through AndroidOSInitialization and then
                        // CheckPDF_Fake. AndroidCrossPlatform.IsoBin_DL is tested further down to
                        // decide whether online analysis runs.
                        int fakeCheck = AndroidCrossPlatform.AndroidCrossPlatform.AndroidOSInitialization(barocode);
                        isBarcode = true;

                        ContactDetailsActivity.CheckPDF_Fake(barocode);

                        // Without online checking the form loads right away. With it, loading
                        // waits for the online branch below.
                        if (!ContactDetailsActivity.thisActivity.newDevice.OnlineCheck && !runAlready)
                        {
                            runAlready = true;
                            ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                        }
                    }


                    // Online analysis needs both OnlineCheck and IDSentryEnabled. If only
                    // OnlineCheck is on, the final else loads the form for barcodes.
                    if (ContactDetailsActivity.thisActivity.newDevice.OnlineCheck && ContactDetailsActivity.thisActivity.newDevice.IDSentryEnabled)
                    {
                        bool doNotSaveData = false;
                        try
                        {
                            // If DoNotSaveData cannot be converted, the form is loaded at once,
                            // the error is logged, and analysis still proceeds as if saving were
                            // allowed.
                            doNotSaveData = Convert.ToBoolean(ContactDetailsActivity.thisActivity.newDevice.DoNotSaveData);
                        }
                        catch (System.Exception ex)
                        {
                            if (isBarcode && !runAlready)
                            {
                                runAlready = true;
                                ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                            }
                            Android.Util.Log.Error(ex.Message, ex.Message.ToString());
                            doNotSaveData = false;
                        }

                        // Analysis runs only for barcodes, only when saving is allowed and only
                        // when IsoBin_DL is non-empty. The single & evaluates both sides but gives
                        // the same result as &&.
                        if (!doNotSaveData & isBarcode && !string.IsNullOrEmpty(AndroidCrossPlatform.AndroidCrossPlatform.IsoBin_DL))
                        {
                            // The blocking request runs on a pool thread so OnReceive can return.
                            // Every view change and every form load is posted back with
                            // RunOnUiThread, so runAlready is only tested and set on the UI
                            // thread.
                            ThreadPool.QueueUserWorkItem(state =>
                            {
                                try
                                {
                                    ContactDetailsActivity.thisActivity.RunOnUiThread(() =>
                                    {
                                        // The icon flashes while the request is outstanding. Each
                                        // outcome below stops the animation and sets a final icon.
                                        ContactDetailsActivity.thisActivity.sentryIcon.SetImageDrawable(ContactDetailsActivity.thisActivity.sentryFlashingDrawable);
                                        ContactDetailsActivity.thisActivity.sentryFlashingDrawable.Start();
                                    });

                                    // This is a blocking call. A null result
                                    // means the request failed, and it is shown with the blue
                                    // icon.
                                    var response = SendRawDataForAnalysis(rawDataInReadable, ContactDetailsActivity.SerialNumber);

                                    if (null != response)
                                    {
                                        ContactDetailsActivity.thisActivity.RunOnUiThread(() =>
                                        {
                                            ContactDetailsActivity.thisActivity.sentryFlashingDrawable.Stop();

                                            // Red (-1) when TestValidity is -1, when the issuing
                                            // state is missing, or when a reported crypto test
                                            // failed. Yellow (0) when TestValidity is 0. Green (1)
                                            // otherwise. For example, TestValidity 1 with
                                            // CryptoTestResultSpecified true and CryptoTestResult
                                            // false gives red.
                                            if ((response.TestValidity != -1 && !response.IssuingStateMissing) == false
                                            || response.CryptoTestResultSpecified && !response.CryptoTestResult)
                                            {
                                                ContactDetailsActivity.CurrentIDSentryResult = -1;
                                                ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryRedDrawable);
                                            }
                                            else if (response.TestValidity == 0)
                                            {
                                                ContactDetailsActivity.CurrentIDSentryResult = 0;
                                                ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryYellowDrawable);
                                            }
                                            else
                                            {
                                                ContactDetailsActivity.CurrentIDSentryResult = 1;
                                                ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryGreenDrawable);
                                            }

                                            // The deferred form load runs only after
                                            // CurrentIDSentryResult and the icon are set.
                                            if (isBarcode && !runAlready)
                                            {
                                                runAlready = true;
                                                ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                                            }
                                        });
                                    }
                                    else
                                    {
                                        ContactDetailsActivity.thisActivity.RunOnUiThread(() =>
                                        {
                                            ContactDetailsActivity.thisActivity.sentryFlashingDrawable.Stop();
                                            ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryBlueDrawable);

                                            if (isBarcode && !runAlready)
                                            {
                                                runAlready = true;
                                                ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                                            }
                                        });
                                    }
                                }
                                catch (System.Exception)
                                {
                                    // Grey marks an exception thrown in this work item itself.
                                    // SendRawDataForAnalysis returns null instead of throwing, so
                                    // a failed request shows blue rather than grey.
                                    ContactDetailsActivity.thisActivity.RunOnUiThread(() =>
                                    {
                                        ContactDetailsActivity.thisActivity.sentryFlashingDrawable.Stop();
                                        ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryGreyDrawable);

                                        if (isBarcode && !runAlready)
                                        {
                                            runAlready = true;
                                            ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                                        }
                                    });
                                }
                            });
                        }
                        else
                        {
                            // When analysis is skipped, barcode scans load the form here.
                            if (isBarcode && !runAlready)
                            {
                                runAlready = true;
                                ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                            }
                        }
                    }
                    else
                    {
                        if (isBarcode && !runAlready)
                        {
                            runAlready = true;
                            ContactDetailsActivity.loadDataFromXMLintoForm("", false, false, null, false, null, null);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure during parsing, such as empty text or an exception from MRZ
                    // parsing, shows this message with the exception text appended.
                    // insertOtherData then runs, and its own failures are only logged.
                    ContactDetailsActivity.ShowMessage(context, "Unrecognized barcode format. Examine the card and try again.\n\nIf this is a passport with a 2D barcode, please cover the barcode before scanning the MRZ code." + ex.Message);
                    try
                    {
                        ContactDetailsActivity.insertOtherData();
                    }
                    catch (System.Exception ex2)
                    {
                        Android.Util.Log.Error(ex2.Message, ex2.Message.ToString());
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures outside the inner try, such as reading or converting the intent extras,
                // are only logged, with the exception message used as the log tag.
                Android.Util.Log.Error(ex.Message, "");
            }
        }

        /// <summary>
        /// Sends the hex payload and the device serial through RunTestSync and waits for the
        /// result. Any exception, whether from setup or from the call itself, makes it return null.
        /// </summary>
        private static TestedID SendRawDataForAnalysis(string rawData, string deviceID)
        {
            try
            {
                // ServicePointManager.SecurityProtocol is process-wide, so this also sets the
                // allowed TLS versions for every later ServicePointManager-based connection in the
                // app.
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(
                            SecurityProtocolType.Tls
                            | SecurityProtocolType.Tls11
                            | SecurityProtocolType.Tls12);

                var _client = new BrabeNex.BrabeNex("YOUR_IDSENTRY_KEY");

                TestedID response = _client.RunTestSync(rawData, deviceID);

                return response;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces characters through convertMap in one pass over the first maxSymbolsToFix
        /// positions, or over the whole string when that argument is negative. Each character is
        /// looked up once, so replacements don't chain: with 'O' mapped to '0' and '0' mapped to
        /// 'D', "O0" becomes "0D". With only 'O' mapped to '0' and a limit of 2, "O5O" becomes
        /// "05O". A limit longer than the string makes the StringBuilder indexer throw.
        /// </summary>
        protected string FixSymbols(string field, System.Collections.Generic.Dictionary<char, char> convertMap, int maxSymbolsToFix = -1)
        {
            var converted = new System.Text.StringBuilder(field);

            if (maxSymbolsToFix < 0)
            {
                maxSymbolsToFix = converted.Length;
            }

            for (int i = 0; i < maxSymbolsToFix; i++)
            {
                if (convertMap.ContainsKey(converted[i]))
                {
                    converted[i] = convertMap[converted[i]];
                }
            }

            return converted.ToString();
        }
    }

    /// <summary>
    /// Pairs a counter with a System.Threading.Timer reference; nothing in this class starts or
    /// stops the timer.
    /// </summary>
    public class TimerExampleState
    {
        public int counter = 0;
        public System.Threading.Timer tmr;
    }
}
