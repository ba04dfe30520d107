/*
 * Shows one stored scan of a customer, picked by the CustomerID and DateTime intent extras, and
 * lets the user open editors for the tag, email/phone and photo. OnCreate wires up the title bar
 * and buttons. OnResume reloads the matching Customer row from HomeActivity.dbConnection, applies
 * the orientation setting and starts a 10-second title bar timer; OnPause stops that timer and
 * OnDestroy disposes it. When the tag or email/phone editor returns Ok, OnActivityResult reads the
 * first CustStatus row for the customer and copies its values into the matching scan row.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Timers;
using Android.Content;
using Android.Provider;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Views;
using Android.Util;
using Android.Media;
using Android.Content.Res;
using Java.Lang;
using Java.Net;
using Java.IO;
using Newtonsoft.Json;
using Xamarin.Essentials;
using BrabeNex;
using Plugin.Permissions;

namespace ElleZa
{
    [Activity(Label = "CustomerPageActivity", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class CustomerScanPageActivity : Activity
    {
        private LinearLayout llBody;
        private int scanPageNumber = 0;
        private Button btnBack, btnTag, btnEmailPhone, btnPhoto;
        private TextView tvTime, tvBattery;
        private ImageView ivWifi, ivBattery;
        private TokenTitleBar newTitleBar;
        /// <summary>
        /// Null until OnResume finds a row whose AddDate text equals addDateTime.
        /// </summary>
        private Customer currentCustomerScan;
        private System.Timers.Timer titleBarTimer;

        /// <summary>
        /// Both are overwritten from the intent in OnCreate; if an extra is missing, GetStringExtra
        /// returns null and no scan will match.
        /// </summary>
        private string customerID = "", addDateTime = DateTime.Now.ToString();

        /// <summary>
        /// Request codes for StartActivityForResult, checked in OnActivityResult; the two only need
        /// to differ.
        /// </summary>
        public const int TAG_CALLBACK_ID = 203;
        public const int EMAIL_CALLBACK_ID = 5154;

        /// <summary>
        /// Builds views and handlers only; data loading happens in OnResume, which also runs again
        /// after returning from an editor.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Clearing ForceNotFullscreen keeps that flag from overriding the Fullscreen flag set
            // just before.
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            customerID = Intent.GetStringExtra("CustomerID");
            addDateTime = Intent.GetStringExtra("DateTime");
            currentCustomerScan = null;

            SetContentView(Resource.Layout.customerscanpage);

            tvTime = FindViewById<TextView>(Resource.Id.textViewTime);
            tvBattery = FindViewById<TextView>(Resource.Id.textViewBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.imageViewWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.imageViewBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new System.Timers.Timer();
            // Interval is in milliseconds, so the bar refreshes every 10 seconds once OnResume
            // starts the timer.
            titleBarTimer.Interval = 10000;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the view update is
            // posted to the UI thread.
            titleBarTimer.Elapsed += delegate
            {
                RunOnUiThread(delegate
                {
                    newTitleBar.updateTimeandBattery();
                });
            };

            btnTag = FindViewById<Button>(Resource.Id.customerscanpage_btn_editTag);
            btnTag.Click += delegate
            {

                Intent intent = new Intent(this, typeof(TagEditorActivity));
                intent.PutExtra("CustomerID", customerID);
                // The editor's result arrives in OnActivityResult under TAG_CALLBACK_ID.
                StartActivityForResult(intent, TAG_CALLBACK_ID);
            };

            btnEmailPhone = FindViewById<Button>(Resource.Id.customerscanpage_btn_editEmailPhone);
            // currentCustomerScan is still null if OnResume found no matching scan, so the names
            // are passed as null in that case.
            btnEmailPhone.Click += delegate
            {

                Intent intent = new Intent(this, typeof(EmailPhoneEditorActivity));
                intent.PutExtra("CustomerID", customerID);
                intent.PutExtra("LastName", currentCustomerScan?.LastName);
                intent.PutExtra("FirstName", currentCustomerScan?.FirstName);
                StartActivityForResult(intent, EMAIL_CALLBACK_ID);
            };
            
            btnPhoto = FindViewById<Button>(Resource.Id.customerscanpage_btn_Photo);
            // Opened with StartActivity, not for a result, so closing the photo screen triggers no
            // database update here.
            btnPhoto.Click += delegate
            {

                Intent intent = new Intent(this, typeof(CustomerPageActivity));
                intent.PutExtra("CustomerID", customerID);
                intent.PutExtra("RequestingPhoto", true);
                this.StartActivity(intent);
            };

            btnBack = FindViewById<Button>(Resource.Id.customerscanpage_btn_back);
            // Finish closes only this page and returns to the screen that started it.
            btnBack.Click += delegate
            {
                this.Finish();
            };
        }

        /// <summary>
        /// Android calls OnActivityResult before OnResume when an editor returns, so the row
        /// reloaded here already holds the values just written.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                //Get Customer from Database
                List<Customer> scans = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM Customer WHERE CustomerID=?", customerID);

                // A CustomerID can have several rows; the loop keeps the first whose AddDate text
                // equals addDateTime. With no match, nothing is loaded and the labels keep their
                // earlier text.
                if (scans.Count() > 0)
                {
                    foreach (Customer scan in scans)
                    {
                        // Ordinal, case-sensitive string equality, so the same moment written in
                        // another format does not match.
                        if (scan.AddDate.ToString().Equals(addDateTime))
                        {
                            currentCustomerScan = scan;
                            loadTableData(currentCustomerScan);
                            break;
                        }
                    }
                }

                // A true ScreenOrientation setting turns the page upside down; false keeps normal
                // portrait.
                if (HomeActivity.device.ScreenOrientation)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }

                // Refresh immediately, since the timer's first tick comes only 10 seconds after
                // Start.
                newTitleBar.updateTimeandBattery();
                titleBarTimer.Start();
            }
            catch (System.Exception ex)
            {
                // A failure in the query or in loadTableData skips the orientation and timer steps
                // and is shown in a dialog instead.
                this.ShowMessage(ex.Message);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Matches Start in OnResume, so the timer does not tick while the page is hidden.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disposal is final; OnResume never runs after OnDestroy, so the timer is not started
            // again.
            titleBarTimer.Dispose();
        }

        /// <summary>
        /// Fills each label from the chosen scan by resource ID without touching the database. A
        /// label missing from the layout makes FindViewById return null and the assignment throw,
        /// which OnResume catches.
        /// </summary>
        void loadTableData(Customer scan)
        {
            //Load Data into labels
            TextView addDate = FindViewById<TextView>(Resource.Id.customerscanpage_scandatetime);
            addDate.Text = scan.AddDate.ToString();

            TextView lastname = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerLastName);
            lastname.Text = scan.LastName;

            TextView firstname = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerFirstName);
            firstname.Text = scan.FirstName;

            TextView middle = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerMiddleName);
            middle.Text = scan.Middle;

            TextView id = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerId);
            id.Text = scan.CustomerID;

            TextView title = FindViewById<TextView>(Resource.Id.customerinfo_tv_TitleCrown);
            title.Text = scan.Title;

            TextView home = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerAddress1);
            home.Text = scan.Address1;

            TextView home2 = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerAddress2);
            home2.Text = scan.Address2;

            TextView city = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerCity);
            city.Text = scan.City;

            TextView state = FindViewById<TextView>(Resource.Id.customerinfo_tv_ustomerState);
            state.Text = scan.State;

            Android.Widget.TextView zip = (Android.Widget.TextView)FindViewById(Resource.Id.customerinfo_tv_customerZipCode);
            zip.Text = scan.Zip;

            Android.Widget.TextView licenseNumber = (Android.Widget.TextView)FindViewById(Resource.Id.customerinfo_tv_customerLicenseNumber);
            licenseNumber.Text = scan.DLNumber;

            TextView dateOfBirth = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerBirthdate);
            dateOfBirth.Text = scan.DOB;

            TextView race = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerSex);
            race.Text = scan.Sex;

            TextView expDate = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerExpDate);
            expDate.Text = scan.DocExpDate;

            TextView optIn = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerOptIn);
            optIn.Text = scan.OptIn;

            TextView phone = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerPhone);
            phone.Text = scan.Phone;

            TextView email = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerEmail);
            email.Text = scan.Email;

            TextView dlType = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerLicenseClass);
            dlType.Text = scan.DLClass;

            TextView restrictions = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerRestrictions);
            restrictions.Text = scan.DLRestriction;

            TextView endorse = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerLicenseEndorsement);
            endorse.Text = scan.DLEndorsement;

            TextView height = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerHeight);
            height.Text = scan.Height;

            TextView eyes = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerEyeColor);
            eyes.Text = scan.EyeColor;

            TextView hair = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerHairColor);
            hair.Text = scan.HairColor;

            TextView numberOfScans = FindViewById<TextView>(Resource.Id.customerinfo_tv_customerNumberScans);
            // ReadStatus fills the scan-count label; OnActivityResult appends tag-change notes to
            // this same text.
            numberOfScans.Text = scan.ReadStatus;

            TextView tagCode = FindViewById<TextView>(Resource.Id.customerinfo_tv_TagCode);
            tagCode.Text = scan.TagCode;

            TextView tagMessage = FindViewById<TextView>(Resource.Id.customerinfo_tv_TagMessage);
            tagMessage.Text = scan.TagMessage;

            TextView tagNote = FindViewById<TextView>(Resource.Id.customerinfo_tv_TagNote);
            tagNote.Text = scan.TagNote;
        }

        /// <summary>
        /// Acts only on Result.Ok, so a cancelled editor changes nothing. Each branch reads the
        /// first CustStatus row with this CustomerID and copies its values into the scan row
        /// matching addDateTime.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case TAG_CALLBACK_ID:
                    if (resultCode == Result.Ok)
                    {
                        try
                        {
                            // ElementAt(0) throws when no CustStatus row matches; the catch only
                            // logs, so the scan row stays unchanged.
                            CustStatus newTag = HomeActivity.dbConnection.Table<CustStatus>().Where(v => v.CustomerID.Equals(customerID)).ElementAt(0);
                            List<Customer> scans = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM Customer WHERE CustomerID=?", customerID);

                            if (scans.Count() > 0)
                            {
                                foreach (Customer scan in scans)
                                {
                                    if (scan.AddDate.ToString().Equals(addDateTime))
                                    {
                                        string readStatus = scan.ReadStatus;
                                        // Appends instead of replacing: ReadStatus 'X' with
                                        // TagMessage 'VIP' becomes 'X* Tag Modified VIP*', and
                                        // each later edit adds another note.
                                        readStatus += "* Tag Modified " + newTag.TagMessage + "*";

                                        // Filtering on both CustomerID and AddDate limits the
                                        // update to this scan; other scans of the customer keep
                                        // their old tag values.
                                        HomeActivity.dbConnection.Execute("UPDATE Customer SET ReadStatus = ?, TagCode= ?, TagMessage= ?, TagNote= ? Where CustomerID= ? AND AddDate = ?",
                                               new object[] { readStatus, newTag.TagCode, newTag.TagMessage, newTag.TagNote, scan.CustomerID, scan.AddDate });
                                        // Stopping after the first match is enough, because the
                                        // UPDATE already covers every row sharing this CustomerID
                                        // and AddDate.
                                        break;
                                    }
                                }
                            }
                        }
                        catch (System.Exception e)
                        {
                            // Failures go only to the log; the user sees no message and the row
                            // stays as it was.
                            Log.Error("CustomerScanPageActivity.OnActivityResult", e.Message);
                        }
                    }
                    break;
                case EMAIL_CALLBACK_ID:
                    if (resultCode == Result.Ok)
                    {
                        try
                        {
                            CustStatus newTag = HomeActivity.dbConnection.Table<CustStatus>().Where(v => v.CustomerID.Equals(customerID)).ElementAt(0);
                            List<Customer> scans = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM Customer WHERE CustomerID=?", customerID);

                            if (scans.Count() > 0)
                            {
                                foreach (Customer scan in scans)
                                {
                                    if (scan.AddDate.ToString().Equals(addDateTime))
                                    {
                                        // Only Email and Phone are copied here; the tag columns
                                        // stay as they were and ReadStatus gains no note.
                                        HomeActivity.dbConnection.Execute("UPDATE Customer SET Email = ?, Phone= ? Where CustomerID= ? AND AddDate = ?",
                                               new object[] { newTag.Email, newTag.Phone, scan.CustomerID, scan.AddDate });
                                        break;
                                    }
                                }
                            }
                        }
                        catch (System.Exception e)
                        {
                            Log.Error("CustomerScanPageActivity.OnActivityResult", e.Message);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The OK handler is empty; pressing it just closes the dialog.
        /// </summary>
        void ShowMessage(string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (a, b) => { });
            builder.Show();
        }
    }
}
