/*
 * Fills the contact details screen from one identity document and records the scan.
 * loadDataFromXMLintoForm first picks a data source: online licence data, manual-entry intent
 * extras, a stored CustStatus row, passport data, or the static fields of AndroidCrossPlatform. It
 * then normalises dates, builds a customer id and blanks any field the device's limit-collection
 * settings exclude. Next it runs age and expiry checks through thisActivity.AgeVerifier, sets the
 * status text, colour and icons, queues MediaPlayer sounds, loads up to two stored photos and
 * inserts or updates Customer and CustStatus rows through HomeActivity.dbConnection. Device flags
 * then decide the follow-up steps: ban-list and tag checks, anti-passback, a background send to
 * the server, a quantity prompt and a location check, before the connection is committed. All
 * screen and record state lives on the static thisActivity, so the activity must be set up before
 * this is called.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.Collections.Generic;
using SQLite.Net;
using System;
using System.Linq;
using Java.IO;
using Android.OS.Storage;
using Android;
using System.Globalization;
using Android.Views.InputMethods;
using System.Timers;
using System.Threading.Tasks;
using Auth0.OidcClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Android.Telephony;
using System.Security;
using System.Security.Cryptography;
using AndroidCrossPlatform;
using SkiaSharp;
using Android.Graphics.Drawables;
using Android.Locations;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.Legacy.App;
using AndroidX.Core.App;
using QlmXamLicenseLib;
using Android.Media;
using Access = Android.Provider.MediaStore.Audio.Media;
using Android.Content.Res;
using Android.Renderscripts;
using Android.Animation;
using System.Xml.Serialization;

namespace ElleZa
{
    public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
    {


        /// <summary>
        /// Static entry point; every screen change goes through thisActivity. The flags pick the
        /// field source in a fixed order. online wins first. Then manualEntry with matchedPair
        /// false reads intent extras, and manualEntry with matchedPair true reloads the stored
        /// CustStatus. Next comes a non-null ppData, and otherwise the AndroidCrossPlatform statics
        /// are used. dlData must be non-null when online is true, and data must be non-null when
        /// manualEntry is true.
        /// </summary>
        public static void loadDataFromXMLintoForm(string xml, bool online, bool manualEntry, Intent data, bool matchedPair, DriverLicense dlData, PassportData ppData)
        {
           
                // An AutoClearScreen of 0 leaves any running timer alone; any other value is a
                // number of seconds after which the screen clears itself.
                if (thisActivity.newDevice.AutoClearScreen != 0)
                {
                    // Each load replaces the previous countdown, so the old timer is stopped and
                    // disposed first and cannot fire against this record.
                    if (thisActivity.clearScreenTimer != null)
                    {
                        thisActivity.clearScreenTimer.Stop();
                        thisActivity.clearScreenTimer.Dispose();
                    }
                    thisActivity.clearScreenTimer = new System.Timers.Timer();
                    thisActivity.clearScreenTimer.Start();
                    // Seconds are turned into milliseconds: an AutoClearScreen of 15 gives an
                    // interval of 15000.
                    thisActivity.clearScreenTimer.Interval = thisActivity.newDevice.AutoClearScreen * 1000;
                    thisActivity.clearScreenTimer.Enabled = true;
                    // Removing the handler before adding it keeps a single AutoClearScreen
                    // subscription; with AutoReset false the timer fires once per load.
                    thisActivity.clearScreenTimer.Elapsed -= thisActivity.AutoClearScreen;
                    thisActivity.clearScreenTimer.Elapsed += thisActivity.AutoClearScreen;
                    thisActivity.clearScreenTimer.AutoReset = false;
                }

            // Every field starts as an empty string, so any field a branch does not set shows and
            // saves as empty text.
            string address = "", address_2 = "", birthDate = "", city = "", ClassType = "", country = "", endorsements = "", expirationDate = "", expExpirationDate = "", eyeColor = "", firstName = "", fullName = "", hairColor = "", height = "", id = "", idIssueDate = "", issuedBy = "", lastName = "", middleName = "", parsingResult = "", parsingResultDetails = "", race = "", rank = "", restrictions = "", sex = "", state = "", title = "", weight = "", zipCode = "";

            // ReadStatus is rebuilt for each load; later steps append notes such as tag, ban-list
            // or passback markers to it.
            thisActivity.ReadStatus = "";
            string uID = "";
            // isManualEntry is set by the unmatched manual branch, or copied from the stored
            // record's ManualEntry flag for a matched pair; together with manualEntry it decides
            // the alert icon below.
            bool isManualEntry = false;

            // Online results arrive already split into fields in dlData, so they are copied one to
            // one.
            if (online)
            {
                address = dlData.Address;
                address_2 = dlData.Address2;
                birthDate = dlData.BirthDate;
                city = dlData.City;
                ClassType = dlData.Class;
                country = dlData.Country;
                endorsements = dlData.EndorsementsCode;
                expirationDate = dlData.Exp;
                expExpirationDate = dlData.ExpirationDate;
                eyeColor = dlData.EyeColor;
                firstName = dlData.FirstName;
                fullName = dlData.FullName;
                hairColor = dlData.HairColor;
                height = dlData.Height;
                id = dlData.ID;
                idIssueDate = dlData.IssueDate;
                issuedBy = dlData.IssuedBy;
                lastName = dlData.LastName;
                middleName = dlData.MiddleName;
                parsingResult = dlData.ParsingResult;
                parsingResultDetails = dlData.ParsingResultDetails;
                race = dlData.Race;
                rank = dlData.Rank;
                restrictions = dlData.RestrictionCode;
                sex = dlData.Sex;
                state = dlData.State;
                title = dlData.Title;
                weight = dlData.Weight;
                zipCode = dlData.ZipCode;
            }
            else if (manualEntry && !matchedPair)
            {
                // Unmatched manual entry supplies only name, birth date and expiry; the EXP extra
                // fills both expiry fields and every other field stays empty.
                firstName = data.GetStringExtra("FirstName");
                lastName = data.GetStringExtra("LastName");
                birthDate = data.GetStringExtra("DOB");
                expirationDate = data.GetStringExtra("EXP");
                expExpirationDate = data.GetStringExtra("EXP");
                isManualEntry = true;
            }
            else if (manualEntry && matchedPair)
            {
                // A matched pair reloads a customer already stored under the id in the CustomerID
                // extra; a CustStatus row must exist for it, because its fields are read straight
                // away.
                uID = data.GetStringExtra("CustomerID");
                CustStatus csd = HomeActivity.dbConnection.Find<CustStatus>(uID);
                address = csd.Address1;
                address_2 = csd.Address2;
                birthDate = csd.DOB;
                city = csd.City;
                ClassType = csd.Class;
                country = "";
                endorsements = csd.Endors;
                expirationDate = csd.DLExpiration;
                expExpirationDate = csd.DLExpiration;
                eyeColor = csd.Eye;
                firstName = csd.FirstName;
                // fullName joins first, middle and last with single spaces, so an empty middle
                // name leaves two spaces between the other parts.
                fullName = csd.FirstName + " " + csd.Middle + " " + csd.LastName;
                hairColor = csd.Hair;
                height = csd.Height;
                id = csd.DLNumber;
                idIssueDate = csd.DLIssueDate;
                issuedBy = "";
                lastName = csd.LastName;
                middleName = csd.Middle;
                parsingResult = "";
                parsingResultDetails = "";
                race = "";
                rank = csd.Rank;
                restrictions = csd.Restrictions;
                sex = csd.Sex;
                state = csd.State;
                title = csd.Title;
                weight = csd.Weight;
                zipCode = csd.Zip;
                isManualEntry = csd.ManualEntry;
            }
            else if (ppData != null)
            {
                address = "";
                address_2 = "";
                // Passport birth dates arrive either as three slash-separated parts or as six
                // digits, and both paths put month and day first and the four-digit year last. Any
                // other shape, such as two slash parts, leaves birthDate empty.
                string[] t = ppData.DateOfBirth.Split('/');
                if (t.Length > 2)
                {
                    // A two-digit year is widened with a sliding pivot: years below
                    // DateTime.Now.Year - 2000 become 20xx and the rest become 19xx. With that
                    // difference at 25, "08" becomes 2008 and "85" becomes 1985.
                    if (t[2].Length == 2)
                    {
                        int n = 0;
                        bool p = int.TryParse(t[2], out n);
                        if (p)
                        {
                            if (n < (DateTime.Now.Year - 2000))
                            {
                                t[2] = "20" + t[2];
                            }
                            else
                            {
                                t[2] = "19" + t[2];
                            }

                        }
                    }
                    // Single-digit parts get a leading zero, so "3/7/1985" gives "03071985", the
                    // mmddyyyy order the age parsing below expects.
                    if (t[1].Length == 1)
                    {
                        t[1] = "0" + t[1];
                    }
                    if (t[0].Length == 1)
                    {
                        t[0] = "0" + t[0];
                    }
                    birthDate = t[0] + t[1] + t[2];
                }
                else if (t.Length == 1)
                {
                    // The six-digit form is read as yymmdd. The first two digits are the year,
                    // widened with the same pivot as above, and the last four are month and day,
                    // which are moved to the front. With a pivot of 25, "850307" gives "0307" +
                    // "1985" = "03071985".
                    if (ppData.DateOfBirth.Length == 6)
                    {
                        string tmp = ppData.DateOfBirth.Substring(0, 2);
                        int n = -1;
                        string birthYear = "";
                        int.TryParse(tmp, out n);
                        if (n != -1)
                        {
                            if (n < (DateTime.Now.Year - 2000))
                            {
                                birthYear = "20" + tmp;
                            }
                            else
                            {
                                birthYear = "19" + tmp;
                            }
                        }

                        string monthDay = ppData.DateOfBirth.Substring(2, 4);
                        birthDate = monthDay + birthYear;
                    }

                }
                city = "";
                ClassType = ppData.DocumentClassCode;
                country = ppData.Nationality;
                endorsements = "";
                // Expiry dates use the same two shapes but are rebuilt as yyyymmdd, the order
                // ConvertExpirationYYYYMMDD reads later. The pivot here is fixed: two-digit years
                // above 70 become 19xx and the rest become 20xx.
                string[] e = ppData.ExpirationDate.Split('/');
                if (e.Length > 2)
                {
                    if (e[2].Length == 2)
                    {
                        int k = 0;
                        bool p = int.TryParse(e[2], out k);
                        if (p)
                        {
                            if (k > 70)
                            {
                                e[2] = "19" + e[2];
                            }
                            else
                            {
                                e[2] = "20" + e[2];
                            }

                        }
                    }
                    if (e[1].Length == 1)
                    {
                        e[1] = "0" + e[1];
                    }
                    if (e[0].Length == 1)
                    {
                        e[0] = "0" + e[0];
                    }
                    // Slash parts are taken as month, day and year, and the year moves to the
                    // front: "6/5/30" becomes "06", "05", "2030" and then "20300605".
                    expirationDate = e[2] + e[0] + e[1];
                }
                else if (e.Length == 1)
                {
                    // Six-digit expiries are already year-first, so only the year is widened (70
                    // or below gives 20xx) and joined back to the month and day: "300605" gives
                    // "20300605".
                    if (ppData.ExpirationDate.Length == 6)
                    {
                        string tmp = ppData.ExpirationDate.Substring(0, 2);
                        int n = -1;
                        string expiryYear = "";
                        int.TryParse(tmp, out n);
                        if (n != -1)
                        {
                            if (n <= 70)
                            {
                                expiryYear = "20" + tmp;
                            }
                            else
                            {
                                expiryYear = "19" + tmp;
                            }
                        }

                        string monthDay = ppData.ExpirationDate.Substring(2, 4);
                        expirationDate = expiryYear + monthDay;
                    }

                }
                // Passports carry a single expiry, so both expiry fields hold the normalised
                // value.
                expExpirationDate = expirationDate;
                eyeColor = "";
                firstName = ppData.FirstName;
                fullName = ppData.FirstName + " " + ppData.LastName;
                hairColor = "";
                height = "";
                id = ppData.PassportNumber;
                idIssueDate = ppData.DateOfIssue;
                issuedBy = ppData.PlaceOfIssue;
                lastName = ppData.LastName;
                middleName = ppData.MiddleName;
                parsingResult = "";
                parsingResultDetails = "";
                race = "";
                rank = "";
                restrictions = "";
                sex = ppData.Sex;
                // PlaceOfIssue fills both issuedBy and state; state also feeds the customer id
                // built below.
                state = ppData.PlaceOfIssue;
                title = "";
                weight = "";
                zipCode = "";
            }
            else
            {

                // This fallback runs when no other source applies. Fields come from the static
                // values on AndroidCrossPlatform, and the birth date is assembled as the month-day
                // part followed by the year part.
                address = AndroidCrossPlatform.AndroidCrossPlatform.Addr_DL;
                address_2 = AndroidCrossPlatform.AndroidCrossPlatform.Addr2_DL;
                birthDate = AndroidCrossPlatform.AndroidCrossPlatform.DobMMDD_DL + AndroidCrossPlatform.AndroidCrossPlatform.DobYear_DL;
                city = AndroidCrossPlatform.AndroidCrossPlatform.City_DL;
                ClassType = AndroidCrossPlatform.AndroidCrossPlatform.Class_DL;
                country = AndroidCrossPlatform.AndroidCrossPlatform.Country_DL;
                endorsements = AndroidCrossPlatform.AndroidCrossPlatform.Endr_DL;
                expirationDate = AndroidCrossPlatform.AndroidCrossPlatform.Exp_DL;
                expExpirationDate = AndroidCrossPlatform.AndroidCrossPlatform.Exp_DL;
                eyeColor = AndroidCrossPlatform.AndroidCrossPlatform.Eye_DL;
                firstName = AndroidCrossPlatform.AndroidCrossPlatform.First_DL;
                fullName = AndroidCrossPlatform.AndroidCrossPlatform.First_DL + " " + AndroidCrossPlatform.AndroidCrossPlatform.Mid_DL + " " + AndroidCrossPlatform.AndroidCrossPlatform.Last_DL;
                hairColor = AndroidCrossPlatform.AndroidCrossPlatform.Hair_DL;
                height = AndroidCrossPlatform.AndroidCrossPlatform.Height_DL;
                id = AndroidCrossPlatform.AndroidCrossPlatform.Dl_DL;
                idIssueDate = AndroidCrossPlatform.AndroidCrossPlatform.DocIssDate_DL;
                issuedBy = "";
                lastName = AndroidCrossPlatform.AndroidCrossPlatform.Last_DL;
                middleName = AndroidCrossPlatform.AndroidCrossPlatform.Mid_DL;
                parsingResult = "";
                parsingResultDetails = "";
                race = "";
                rank = AndroidCrossPlatform.AndroidCrossPlatform.Rank_DL;
                restrictions = AndroidCrossPlatform.AndroidCrossPlatform.Rest_DL;
                sex = AndroidCrossPlatform.AndroidCrossPlatform.Sex_DL;
                state = AndroidCrossPlatform.AndroidCrossPlatform.State_DL;
                title = AndroidCrossPlatform.AndroidCrossPlatform.Title_DL;
                weight = AndroidCrossPlatform.AndroidCrossPlatform.Wt_DL;
                zipCode = AndroidCrossPlatform.AndroidCrossPlatform.Zip_DL;
            }

            // The customer id is the key shared by CustStatus, Customer, Photo and QuantityTracker
            // rows. Scanned documents key on document number plus issuing state, so id "D1234567"
            // with state "CA" gives "D1234567CA".
            string customerId = "";

            // Get the customer's id
            if (manualEntry && !matchedPair)
            {
                // Typed entries have no document number, so the id is last name, first name and
                // birth date followed by ten characters from RandomString.
                customerId = lastName + firstName + birthDate + RandomString(10);
            }
            else if (manualEntry && matchedPair)
            {
                customerId = uID;
            }
            else

                customerId = id + state;


            // The manual icon is shown only when the data really was typed in. The icon it
            // replaces is kept in previousDrawable, so a later non-manual load can put it back.
            // Only typed records are marked editable.
            if (manualEntry && isManualEntry)
            {
                Drawable tmpDrawable = thisActivity.ivAlert.Drawable;
                thisActivity.ivAlert.SetImageResource(Resource.Drawable.manual_icon);
                if (tmpDrawable != thisActivity.previousDrawable)
                {
                    thisActivity.previousDrawable = tmpDrawable;
                }
                thisActivity.editable = true;
            }
            else
            {
                thisActivity.ivAlert.SetImageDrawable(thisActivity.previousDrawable);
                thisActivity.editable = false;
            }

            bool limitData = false;
            // LimitCollection is stored as text; any value that does not parse as a boolean counts
            // as false, and then no field is blanked.
            Boolean.TryParse(thisActivity.newDevice.LimitCollection, out limitData);

            try
            {
                if (limitData == true)
                {
                    // Hashing happens before id and state are cleared, because customerId was
                    // built from them. If either of those fields may not be kept, the stored key
                    // becomes the GetSHA512HashData result instead of the readable id.
                    if (thisActivity.limitCollection.State == false || thisActivity.limitCollection.DLNumber == false)
                    {
                        customerId = GetSHA512HashData(customerId);
                    }
                    // Each limitCollection flag that is false blanks one field before it is shown
                    // or saved. DOB is not handled here; it is checked where the age is worked
                    // out.
                    if (thisActivity.limitCollection.Address1 == false)
                        address = "";
                    if (thisActivity.limitCollection.Address2 == false)
                        address_2 = "";
                    if (thisActivity.limitCollection.City == false)
                        city = "";
                    if (thisActivity.limitCollection.State == false)
                        state = "";
                    if (thisActivity.limitCollection.Zip == false)
                        zipCode = "";
                    if (thisActivity.limitCollection.DLNumber == false)
                        id = "";
                    if (thisActivity.limitCollection.DocExpDate == false)
                        expirationDate = "";
                    if (thisActivity.limitCollection.DLClass == false)
                        ClassType = "";
                    if (thisActivity.limitCollection.DLRestriction == false)
                        restrictions = "";
                    if (thisActivity.limitCollection.DLEndorsement == false)
                        endorsements = "";
                    if (thisActivity.limitCollection.Sex == false)
                        sex = "";
                    if (thisActivity.limitCollection.Height == false)
                        height = "";
                    if (thisActivity.limitCollection.HairColor == false)
                        hairColor = "";
                    if (thisActivity.limitCollection.EyeColor == false)
                        eyeColor = "";
                    if (thisActivity.limitCollection.Weight == false)
                        weight = "";
                    if (thisActivity.limitCollection.Rank == false)
                        rank = "";
                    if (thisActivity.limitCollection.DocIssueDate == false)
                        idIssueDate = "";
                }
            }
            catch (Exception ex)
            {
                // Any exception while applying the limit settings shows its message and ends the
                // load, before any field is shown or any row is saved.
                thisActivity.ShowMessage(ex.Message);
                return;
            }
            // Device volume is a percentage turned into the 0 to 1 MediaPlayer scale, so 75 gives
            // 0.75. Every sound queued below uses this value for both channels.
            float currentVolume = ((float)(thisActivity.newDevice.Volume) / 100);


            // The gender view gets sex as read; the one-character rule further down applies only
            // to the copy that is saved.
            SetText(Resource.Id.tvIDGender, sex);

            bool vibrate = false;
            bool expiredID = false;
            // Sounds are collected rather than played at once, so several results can be chained
            // in order at the end or handed to the server task.
            List<MediaPlayer> mediaPlayers = new List<MediaPlayer>();

            //Set Fields From Customers
            SetText(Resource.Id.tvFirstName, firstName);
            SetText(Resource.Id.tvLastName, lastName);
            SetText(Resource.Id.tvDLNumber, id);
            SetText(Resource.Id.tvAddress, address);
            SetText(Resource.Id.tvCity, city);
            SetText(Resource.Id.tvIDState, state);
            SetText(Resource.Id.tvZipCode, zipCode);

            //Clears age field and sets it to 0
            bool yearCheck = false;
            // Age_Year is reset so that a failed or skipped check cannot leave the previous
            // customer's age in the verifier.
            thisActivity.AgeVerifier.Age_Year = 0;
            string dobMonthDay = "";

            // The age and expiry checks run only when the birth date may be collected. Otherwise
            // yearCheck is set, the birth date is cleared, and every age-based status below is
            // skipped.
            if (limitData == false || thisActivity.limitCollection.DOB == true)
            {
                string dobYear = "";

                // On success ConvertExpirationYYYYMMDD fills ID_EXP_Month, ID_EXP_Day and
                // ID_EXP_Year, which are shown as mm/dd/yyyy. An expiry it cannot convert is shown
                // as None and cleared, so it is neither checked nor saved.
                if (thisActivity.AgeVerifier.ConvertExpirationYYYYMMDD(expirationDate) == true)
                {

                    string cMonth = thisActivity.AgeVerifier.ID_EXP_Month.ToString("00");
                    string cDay = thisActivity.AgeVerifier.ID_EXP_Day.ToString("00");
                    string cYear = thisActivity.AgeVerifier.ID_EXP_Year.ToString("0000");
                    string cExp = cMonth + "/" + cDay + "/" + cYear;
                    SetText(Resource.Id.tvExpirationDate, cExp);
                }
                else
                {
                    SetText(Resource.Id.tvExpirationDate, "None");
                    expirationDate = "";
                }

                // birthDate must hold at least eight digits here, in mmddyyyy or yyyymmdd order.
                // The first two digits are parsed only to tell the two orders apart.
                int m_birthday = int.Parse(birthDate.Substring(0, 2));

                // A leading pair of 12 or less is taken to be a month, which means the date is
                // mmddyyyy. Otherwise the string is yyyymmdd. dobMonthDay always ends up as the
                // mmdd part and dobYear as the year.
                if (m_birthday < 13)
                {
                    dobMonthDay = birthDate.Substring(0, 4);
                    dobYear = birthDate.Substring(4, 4);
                }
                else
                {
                    dobYear = birthDate.Substring(0, 4);
                    dobMonthDay = birthDate.Substring(4, 4);
                }

                // CheckAge receives the date split into its mmdd and yyyy parts, plus the possibly
                // cleared expiry. On success it sets Age_Year and the ID_DOB fields shown next.
                bool check = thisActivity.AgeVerifier.CheckAge(dobMonthDay, dobYear, expirationDate);

                if (check == true)
                {
                    // The "###" format prints the age without padding, so an age of 0 prints as
                    // empty text.
                    SetText(Resource.Id.tvAge, thisActivity.AgeVerifier.Age_Year.ToString("###"));

                    // Shown as mm/dd/yyyy.
                    string cMonth = thisActivity.AgeVerifier.ID_DOB_Month.ToString("00");
                    string cDay = thisActivity.AgeVerifier.ID_DOB_Day.ToString("00");
                    string cYear = thisActivity.AgeVerifier.ID_DOB_Year.ToString("0000");
                    string cDob = cMonth + "/" + cDay + "/" + cYear;
                    SetText(Resource.Id.tvDOB, cDob);

                }
                else
                {
                    // A failed age check ends the load. The screen is cleared, and the underage
                    // sound starts at once because it is the only player in the list. The return
                    // then skips saving, the network steps and the final Commit.
                    thisActivity.ClearScreen();
                    string message = "Unexpected Age! Scan again.";
                    thisActivity.statusLayout.SetBackgroundColor(Color.IndianRed);

                    SetText(Resource.Id.tvAge, "0");

                    MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_underage);
                    player.SetVolume(currentVolume, currentVolume);
                    mediaPlayers.Add(player);
                    mediaPlayers[0].Start();

                    SetText(Resource.Id.tvStatusMessage, message);

                    return;
                }
            }
            else
            {
                birthDate = "";
                SetText(Resource.Id.tvAge, "");
                SetText(Resource.Id.tvDOB, "");
                yearCheck = true;
            }



            // Only single-character sex codes are stored; a longer value such as "Male" is saved
            // as empty.
            if (sex.Length > 1)
                sex = "";

            // Expiry status is worked out only when the birth date was checked.
            if (yearCheck == false)
            {
                // ID_EXP_Year stays 0 when the expiry could not be converted, which leads to the
                // no-expiration branch below.
                if (thisActivity.AgeVerifier.ID_EXP_Year != 0)
                {

                    // A true result marks the document as past its expiry: the bar turns yellow,
                    // the expired sound is queued and a vibration is requested.
                    expiredID = thisActivity.AgeVerifier.CalculateAgeStatusWDayExpiration();
                    if (expiredID == true)
                    {
                        thisActivity.statusLayout.SetBackgroundColor(Color.Yellow);

                        thisActivity.tvStatusMessage.Text = "ID Expired!";

                        MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_expiredID);
                        player.SetVolume(currentVolume, currentVolume);
                        mediaPlayers.Add(player);
                        vibrate = true;
                        // A CurrentIDSentryResult of 0 adds the prompt to tap the icon and keeps
                        // the bar yellow.
                        if (CurrentIDSentryResult == 0)
                        {
                            thisActivity.tvStatusMessage.Text += " Tap IDSentry Icon!";
                            thisActivity.statusLayout.SetBackgroundColor(Color.Yellow);
                        }
                    }
                    else
                    {
                        // Green and the match sound are given only when the expiry passed and
                        // CurrentIDSentryResult is not 0; a result of -1 is overridden further
                        // down.
                        if (CurrentIDSentryResult == 0)
                        {
                            thisActivity.tvStatusMessage.Text = "Tap IDSentry Icon!";
                            thisActivity.statusLayout.SetBackgroundColor(Color.Yellow);
                        }
                        else
                        {
                            thisActivity.statusLayout.SetBackgroundColor(Color.LightGreen);
                            thisActivity.tvStatusMessage.Text = "ID Format OK";
                            var player = MediaPlayer.Create(thisActivity, Resource.Raw.match);
                            player.SetVolume(currentVolume, currentVolume);
                            mediaPlayers.Add(player);
                            // dobMonthDay is in mmdd form, so comparing it with today's "MMdd"
                            // detects a birthday whatever the birth year.
                            if (dobMonthDay == DateTime.Now.ToString("MMdd") && thisActivity.newDevice.DontPlayHappyBirthday == false)
                            {
                                var player2 = MediaPlayer.Create(thisActivity, thisActivity.sound_birthday);
                                player2.SetVolume(currentVolume, currentVolume);
                                mediaPlayers.Add(player2);
                                thisActivity.tvStatusMessage.Text += ". Happy Birthday!";
                            }
                        }
                    }
                }

                else
                {
                    // With no usable expiry the scan is handled as a warning, with vibration and
                    // the expired sound, and the verifier's no-expiration calculation runs in
                    // place of the dated one.
                    vibrate = true;
                    MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_expiredID);
                    player.SetVolume(currentVolume, currentVolume);
                    mediaPlayers.Add(player);
                    thisActivity.AgeVerifier.CalculateAgeStatusWhenNoExpiration();
                    if (CurrentIDSentryResult == 0)
                    {
                        thisActivity.tvStatusMessage.Text += " Tap IDSentry Icon!";
                        thisActivity.statusLayout.SetBackgroundColor(Color.Yellow);
                    }
                }
            }

            // The two results feed the messages below: ageCheck false names tobaccoType, and
            // aCheck false names alcoholType.
            bool ageCheck = VerifyTAge(thisActivity.AgeVerifier);
            bool aCheck = VerifyAAge(thisActivity.AgeVerifier);
            // The following branches overwrite the status text set above, in priority order: the
            // FakeID flag first, then a CurrentIDSentryResult of -1, then the age limits. The
            // first two also set both not-allowed icons, show an age of 0, vibrate and queue the
            // underage sound.
            if (FakeID == true)
            {
                thisActivity.tvStatusMessage.Text = "FakeID by WelraLor";
                SetText(Resource.Id.tvAge, "0");
                thisActivity.statusLayout.SetBackgroundColor(Color.Yellow);

                vibrate = true;

                thisActivity.alcIcon.SetImageResource(thisActivity.alcoholNotDrawable);
                thisActivity.tobIcon.SetImageResource(thisActivity.tobaccoNotDrawable);

                MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_underage);
                player.SetVolume(currentVolume, currentVolume);
                mediaPlayers.Add(player);


            }
            else if (CurrentIDSentryResult == -1)
            {
                // A result of -1 takes precedence over any age-limit message and turns the bar red
                // instead of yellow.
                thisActivity.tvStatusMessage.Text = "Alert! Tap IDSentry Icon!";
                SetText(Resource.Id.tvAge, "0");
                thisActivity.statusLayout.SetBackgroundColor(Color.Red);

                vibrate = true;

                thisActivity.alcIcon.SetImageResource(thisActivity.alcoholNotDrawable);
                thisActivity.tobIcon.SetImageResource(thisActivity.tobaccoNotDrawable);

                MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_underage);
                player.SetVolume(currentVolume, currentVolume);
                mediaPlayers.Add(player);

            }
            else if ((!ageCheck || !aCheck)
                && !yearCheck && thisActivity.newDevice.LeadCapture == false)
            {

                // Age-limit messages appear only when the birth date was checked and LeadCapture
                // is off. Failing both limits names both types, for example "Under <alcoholType> &
                // <tobaccoType> Age".
                if (!ageCheck && !aCheck)
                {
                    thisActivity.tvStatusMessage.Text = "Under " + thisActivity.alcoholType + " & " + thisActivity.tobaccoType + " Age";
                }
                else if (!aCheck)
                {
                    thisActivity.tvStatusMessage.Text = "Under " + thisActivity.alcoholType + " Age";
                }
                else if (!ageCheck)
                {
                    thisActivity.tvStatusMessage.Text = "Under " + thisActivity.tobaccoType + " Age";
                }
                // Any failed age limit turns the bar IndianRed, vibrates and queues the underage
                // sound.
                thisActivity.statusLayout.SetBackgroundColor(Color.IndianRed);

                vibrate = true;

                MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_underage);
                player.SetVolume(currentVolume, currentVolume);
                mediaPlayers.Add(player);

            }

            // Photos are looked up by the final customer id, so a hashed id finds only photos
            // saved under that same hash.
            string tempString = customerId;

            //Get Passport Picture
            var query = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(tempString));
            int i = 0;
            // At most the first two photos are shown, the first in userPic1 and the second in
            // userPic2. Afterwards i holds the smaller of the photo count and 2, which drives the
            // click wiring below.
            while (i < query.Count() && i < 2)
            {
                // App._file and App.bitmap are shared statics reused for each photo in turn.
                App._file = new File(App._dir, query.ElementAt(i).PhotoFilename);

                var mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);

                // Display the current fragment's bitmap in an ImageView
                int screenHeight = thisActivity.Resources.DisplayMetrics.HeightPixels;
                int bmHeight = thisActivity.userPic1.Height;

                // The bitmap is scaled from the image view's current height and the screen height.
                // A null result leaves that view unchanged, and after a successful hand-off
                // App.bitmap is cleared so the static no longer holds it.
                App.bitmap = BitmapHelpers.LoadAndResizeBitmap(App._file.Path, bmHeight, screenHeight);
                if (App.bitmap != null)
                {
                    if (i == 0)
                        thisActivity.userPic1.SetImageBitmap(App.bitmap);
                    else if (i == 1)
                        thisActivity.userPic2.SetImageBitmap(App.bitmap);
                    App.bitmap = null;
                }

                i++;
            }


            // Two records are built. newCustStatus is the single per-customer row that holds
            // running counts, and newCustomerScan is one row per scan. VisitCount and ScanCount
            // start at 0 and are raised only when the status row is inserted for the first time.
            thisActivity.newCustStatus = new CustStatus
            {
                CustomerID = customerId,
                FirstName = firstName,
                Middle = middleName,
                LastName = lastName,
                Title = title,
                Address1 = address,
                Address2 = address_2,
                City = city,
                State = state,
                Zip = zipCode,
                DLNumber = id,
                DOB = birthDate,
                DLExpiration = expirationDate,
                Sex = sex,
                TagCode = "",
                TagMessage = "",
                TagNote = "",
                VisitCount = 0, 
                LastVisit = DateTime.Now.ToString(dateTimeFormat),
                LastScan = DateTime.Now.ToString(dateTimeFormat),
                ScanCount = 0,
                RecordAddDate = DateTime.Now.ToString(dateTimeFormat),
                FirstScanLocation = thisActivity.currentLocationString,
                LastScanLocation = thisActivity.currentLocationString,
                Weight = weight,
                DLIssueDate = idIssueDate,
                Rank = rank,
                ManualEntry = manualEntry,
            };


            // The scan row copies the status text as it stands now and the verifier's age; a
            // skipped age check leaves Age at 0 from the reset above.
            thisActivity.newCustomerScan = new Customer
            {
                CustomerID = customerId,
                FirstName = firstName,
                Middle = middleName,
                LastName = lastName,
                Title = title,
                Address1 = address,
                Address2 = address_2,
                City = city,
                State = state,
                Zip = zipCode,
                DLNumber = id,
                DOB = birthDate,
                DocExpDate = expirationDate,
                OptIn = "",
                Phone = "",
                Email = "",
                DLClass = ClassType,
                DLRestriction = restrictions,
                DLEndorsement = endorsements,
                Sex = sex,
                Height = height,
                HairColor = hairColor,
                EyeColor = eyeColor,
                AddDate = DateTime.Now.ToString(dateTimeFormat),
                ReadStatus = thisActivity.tvStatusMessage.Text,
                TagCode = "",
                TagMessage = "",
                TagNote = "",
                ScanLocation = thisActivity.currentLocationString,
                Age = thisActivity.AgeVerifier.Age_Year,
                DeviceName = thisActivity.newDevice.NetLog,
                DLIssueDate = idIssueDate,
                ManualEntry = manualEntry,
            };

            // ReadStatus starts equal to the saved status text. If later steps append notes, the
            // Customer row is updated to match near the end.
            thisActivity.ReadStatus = thisActivity.tvStatusMessage.Text;

            // picCheck values of 1 and 2 keep the existing handlers of userPic1 and userPic2 from
            // being removed; any other value clears both handlers from that view before the
            // rewiring below.
            int picCheck = HandlePassportPhotos(query);

            List<Customer> dbScanList = new List<Customer>();
            CustStatus custStatus = new CustStatus();
            //Add to both phone and tablet
            if (thisActivity.doNotSaveData == false)
            {
                if (picCheck != 1)
                {
                    thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                    thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
                }
                if (picCheck != 2)
                {
                    thisActivity.userPic2.Click -= thisActivity.TakeAPicture;
                    thisActivity.userPic2.Click -= thisActivity.ShowAPicture;
                }
                // Removing before adding keeps at most one handler of each kind on each view. With
                // no photos, both views take a picture and show the placeholder drawable. With one
                // photo, the first view opens it and the second takes a new one. With two photos,
                // both views open their photo.
                if (i == 0) // no pics taken for customer
                {

                    thisActivity.userPic1.Click += thisActivity.TakeAPicture;
                    thisActivity.userPic1.Click -= thisActivity.ShowAPicture;
                    thisActivity.userPic1.SetImageResource(Resource.Drawable.almelin_logo);
                    thisActivity.userPic2.Click += thisActivity.TakeAPicture;
                    thisActivity.userPic2.Click -= thisActivity.ShowAPicture;
                    thisActivity.userPic2.SetImageResource(Resource.Drawable.almelin_logo);
                }
                else if (i == 1)    //one customer pic on file
                {
                    thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                    thisActivity.userPic1.Click += thisActivity.ShowAPicture;
                    thisActivity.userPic2.SetImageResource(Resource.Drawable.almelin_logo);
                    thisActivity.userPic2.Click += thisActivity.TakeAPicture;
                    thisActivity.userPic2.Click -= thisActivity.ShowAPicture;
                }
                else if (i == 2)    // 2 customer pics on file
                {
                    thisActivity.userPic1.Click -= thisActivity.TakeAPicture;
                    thisActivity.userPic1.Click += thisActivity.ShowAPicture;

                    thisActivity.userPic2.Click -= thisActivity.TakeAPicture;
                    thisActivity.userPic2.Click += thisActivity.ShowAPicture;
                }
                thisActivity.btnTag.Enabled = true;
                thisActivity.btnEmailPhone.Enabled = true;
                thisActivity.userPic1.Enabled = true;
                thisActivity.userPic2.Enabled = true;


                // This lookup decides between a first visit, which inserts new rows, and a return
                // visit, which updates the counts on the stored row.
                List<CustStatus> nextCustomer = HomeActivity.dbConnection.Query<CustStatus>("SELECT * FROM CustStatus WHERE CustomerID = ?", new object[] { thisActivity.newCustStatus.CustomerID });
                if (nextCustomer.Count() == 0)
                {
                    // A first visit counts as one visit and one scan before the insert, so the
                    // stored row starts at 1 and 1.
                    thisActivity.newCustStatus.VisitCount++;
                    thisActivity.newCustStatus.ScanCount++;
                    HomeActivity.dbConnection.Insert(thisActivity.newCustStatus);
                    HomeActivity.dbConnection.Insert(thisActivity.newCustomerScan);

                    custStatus = thisActivity.newCustStatus;
                    // TagEnable and the other device flags are stored as text and read with
                    // bool.Parse, so they must hold a boolean word. An empty document number is
                    // replaced with a run of X characters before the ban-list check.
                    if (bool.Parse(thisActivity.newDevice.TagEnable))
                    {
                        if (String.IsNullOrEmpty(id))
                            id = "XXXXXXXXXXXXXX";
                        bool match = checkForMatchOnBanList(thisActivity.newCustomerScan.CustomerID, lastName, firstName, id, birthDate);
                        if (match)
                        {
                            MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_taglist);
                            player.SetVolume(currentVolume, currentVolume);
                            mediaPlayers.Add(player);
                        }
                    }

                    SetText(Resource.Id.tvVisitCount, thisActivity.newCustStatus.VisitCount.ToString());
                    modifyCardCount(false);
                }
                else
                {
                    custStatus = nextCustomer.ElementAt(0);

                    // Offline, a tag stored on the local record is enforced here. TagExpiration
                    // may be empty, which never expires, or a tick count, or a date string. The
                    // tag is shown while the current time is before whichever form parsed.
                    if (thisActivity.connectedToNetwork == false && bool.Parse(thisActivity.newDevice.TagEnable)
                        && custStatus.TagCode != null
                        && custStatus.TagCode.Equals("") == false)
                    {
                        bool durationLong = false;
                        long lvalue = 0;
                        durationLong = Int64.TryParse(custStatus.TagExpiration, out lvalue);

                        bool durationDate = false;
                        DateTime dateTime = new DateTime();
                        durationDate = DateTime.TryParse(custStatus.TagExpiration, out dateTime);

                        if (String.IsNullOrEmpty(custStatus.TagExpiration)
                            || (durationLong && DateTime.Now < new DateTime(Int64.Parse(custStatus.TagExpiration)))
                            || (durationDate && DateTime.Now < dateTime)
                            )
                        {
                            vibrate = true;
                            MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_tagged);
                            player.SetVolume(currentVolume, currentVolume);
                            mediaPlayers.Add(player);

                            // The expiry shown comes from whichever form was parsed. An empty
                            // expiry is shown as never expiring.
                            thisActivity.ShowTagAlertMessage(custStatus.TagMessage, custStatus.TagNote, durationLong ? new DateTime(lvalue) : (durationDate ? dateTime : DateTime.MaxValue));
                            thisActivity.ReadStatus += "*" + custStatus.TagMessage + " Tag Displayed*";

                            // The tag details are copied onto the scan row before that row is
                            // inserted below, so they are saved with this scan.
                            thisActivity.newCustomerScan.TagCode = custStatus.TagCode;
                            thisActivity.newCustomerScan.TagMessage = custStatus.TagMessage;
                            thisActivity.newCustomerScan.TagNote = custStatus.TagNote;
                        }
                    }
                    else if (bool.Parse(thisActivity.newDevice.TagEnable))
                    {
                        if (String.IsNullOrEmpty(id))
                            id = "XXXXXXXXXXXXXX";
                        bool match = checkForMatchOnBanList(thisActivity.newCustomerScan.CustomerID, lastName, firstName, id, birthDate);
                        if (match)
                        {
                            MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_taglist);
                            player.SetVolume(currentVolume, currentVolume);
                            mediaPlayers.Add(player);
                            thisActivity.ReadStatus += "*Match On Banlist Found & Displayed*";
                        }
                    }

                    // Anti-passback needs both the account feature and the device setting. The
                    // query finds earlier scans of this id within the last AntipassbackTime hours
                    // using SQLite datetime with a modifier; for example, 4 gives "-4 hours". It
                    // runs before the current scan is inserted, so this scan is never counted.
                    if (HomeActivity.Feature_Passback && bool.Parse(thisActivity.newDevice.AntipassbackEnable))
                    {
                        CultureInfo cul = new CultureInfo("en-US");

                        DateTime timeToCheck = DateTime.Now - new System.TimeSpan(thisActivity.newDevice.AntipassbackTime, 0, 0);
                        dbScanList = HomeActivity.dbConnection.Query<Customer>("SELECT * FROM Customer WHERE CustomerID = ? AND AddDate >= datetime('now',?, 'localtime')", new object[] { thisActivity.newCustomerScan.CustomerID, "-" + thisActivity.newDevice.AntipassbackTime.ToString() + " hours" });

                        HomeActivity.dbConnection.Insert(thisActivity.newCustomerScan);
                        // With no recent scan, a new visit and scan are counted. With a recent
                        // scan while offline, only a scan is counted and the passback message
                        // lists the recent rows. When online with a recent scan, the counts stay
                        // as they are here and the rows go to the server task.
                        if (dbScanList.Count == 0)
                        {
                            SetText(Resource.Id.tvVisitCount, thisActivity.newCustStatus.VisitCount.ToString());
                            custStatus.LastVisit = thisActivity.newCustomerScan.AddDate;
                            custStatus.LastScan = thisActivity.newCustomerScan.AddDate;
                            custStatus.VisitCount++;
                            custStatus.ScanCount++;

                            modifyCardCount(false);

                        }
                        else if (thisActivity.connectedToNetwork == false)
                        {
                            vibrate = true;
                            MediaPlayer player = MediaPlayer.Create(thisActivity, thisActivity.sound_rescan);
                            player.SetVolume(currentVolume, currentVolume);
                            mediaPlayers.Add(player);
                            thisActivity.ShowAntiPassbackMessage(dbScanList, thisActivity.newDevice.AntipassbackTime);
                            custStatus.ScanCount++;
                            custStatus.LastScan = thisActivity.newCustomerScan.AddDate;
                            thisActivity.ReadStatus += "*Passback Message Displayed*";
                        }
                    }
                    else
                    {
                        HomeActivity.dbConnection.Insert(thisActivity.newCustomerScan);
                        custStatus.LastVisit = thisActivity.newCustomerScan.AddDate;
                        custStatus.LastScan = thisActivity.newCustomerScan.AddDate;
                        custStatus.VisitCount++;
                        custStatus.ScanCount++;

                        modifyCardCount(false);
                    }

                    // Only the visit and scan fields and the location are written back, so a
                    // return visit does not change the stored name or document fields.
                    custStatus.LastScanLocation = thisActivity.currentLocationString;

                    HomeActivity.dbConnection.Execute("UPDATE CustStatus SET LastVisit = ?, LastScan= ?, VisitCount= ?, ScanCount= ?, LastScanLocation = ? Where CustomerID= ?", new object[] { custStatus.LastVisit, custStatus.LastScan, custStatus.VisitCount, custStatus.ScanCount, custStatus.LastScanLocation, custStatus.CustomerID });
                    SetText(Resource.Id.tvVisitCount, custStatus.VisitCount.ToString());
                }
            }
            else
            {
                // With saving turned off, no rows are written and only the card count is updated.
                modifyCardCount(false);
            }

            // A CurrentIDSentryResult of 0 or -1 pulses the scaleDown animation: 310 ms per pass,
            // reversing back and forth for up to 1000 repeats.
            if (CurrentIDSentryResult == -1 || CurrentIDSentryResult == 0)
            {
                thisActivity.scaleDown.SetDuration(310);
                thisActivity.scaleDown.RepeatCount = 1000;
                thisActivity.scaleDown.RepeatMode = ValueAnimatorRepeatMode.Reverse;

                thisActivity.scaleDown.Start();
            }

            // Offline devices that are set to connect and use tags also check the locally cached
            // ban list.
            if (thisActivity.connectedToNetwork == false && bool.Parse(thisActivity.newDevice.NetConnect) && bool.Parse(thisActivity.newDevice.TagEnable))
            {
                if (String.IsNullOrEmpty(id))
                    id = "XXXXXXXXXXXXXX";
                checkForMatchOnCachedBanlist(thisActivity.newCustomerScan.CustomerID, lastName, firstName, id, birthDate);
            }

            // A mismatch between the device's NetConnect setting and HomeActivity.ConnectToNetwork
            // is reported on the UI thread.
            if (bool.Parse(thisActivity.newDevice.NetConnect) != HomeActivity.ConnectToNetwork)
            {
                thisActivity.RunOnUiThread(() => thisActivity.ShowMessage("There is an issue with your connectivity. Please restart your device."));
            }


            if (bool.Parse(thisActivity.newDevice.NetConnect))
            {
                // When NetConnect is on, the send runs on a background Task. It gets a
                // CustomerCaptureScope holding the values it needs along with the queued sounds,
                // and local playback below is skipped in this case.
                Task task = new Task(() =>
                {
                    new CustomerCaptureScope { currentVolume = currentVolume, mediaPlayers = mediaPlayers, customerID = customerId, firstName = firstName, lastName = lastName, id = id, birthDate = birthDate, customerScans = dbScanList, custStatus = custStatus }.SendScanToServer();

                });

                task.Start();
            }

            if (bool.Parse(thisActivity.newDevice.NetConnect) == false)
            {
                // Offline, the queued sounds play one after another. Only the first is started,
                // each player is chained to the next with SetNextMediaPlayer, and
                // mediaPlayer_Completion is attached to the first. With three players, 0 starts,
                // then 1 plays, then 2.
                for (int m = 0; m < mediaPlayers.Count; m++)
                {
                    if (m == 0)
                    {
                        mediaPlayers[m].Completion += thisActivity.mediaPlayer_Completion;
                        mediaPlayers[m].Start();
                    }
                    if (m < mediaPlayers.Count - 1)
                    {
                        mediaPlayers[m].SetNextMediaPlayer(mediaPlayers[m + 1]);
                    }
                }
            }

            if (vibrate == true)
            {
                Vibrator v = (Vibrator)thisActivity.GetSystemService(Context.VibratorService);
                // The pattern starts at once and buzzes for 300 ms with 700 ms gaps, three times.
                long[] mVibratePattern = new long[] { 0, 300, 700, 300, 700, 300, 700 };
                // Only perform this pattern one time (-1 means "do not repeat")
                v.Vibrate(mVibratePattern, -1);
            }



            // CheckForManualMatch runs only for scanned data, not for typed entries.
            if (manualEntry == false)
                CheckForManualMatch();

            // The scan row was saved with the original status text. If ReadStatus has gained notes
            // since then, that row, found by CustomerID and AddDate, gets the longer text.
            if (thisActivity.ReadStatus != thisActivity.tvStatusMessage.Text)
            {
                HomeActivity.dbConnection.Execute("UPDATE Customer SET ReadStatus = ? Where CustomerID= ? AND AddDate = ?", new object[] { thisActivity.ReadStatus, thisActivity.newCustomerScan.CustomerID, thisActivity.newCustomerScan.AddDate });
            }

            //Sets up the alert to check quantity of a Purchase, if the user account has this feature.
            bool connectToNetworkBool = false;
            Boolean.TryParse(thisActivity.newDevice.NetConnect, out connectToNetworkBool);
            // Quantity tracking runs only on offline devices. Earlier amounts for this customer
            // within the last QuantityTimeFrame hours are summed and shown above the input; for
            // example, entries of 2 and 1.5 give 3.5.
            if (thisActivity.newDevice.TrackQuantity == true && connectToNetworkBool == false)
            {

                DateTime timeToCheck = DateTime.Now - new System.TimeSpan(thisActivity.newDevice.QuantityTimeFrame, 0, 0);
                List<QuantityTracker> quantityGiven = HomeActivity.dbConnection.Table<QuantityTracker>().Where(v => v.CustomerID.Equals(thisActivity.newCustStatus.CustomerID) && v.AddTime > timeToCheck).ToList();
                float quantityTotalGiven = 0;
                for (int c = 0; c < quantityGiven.Count(); c++)
                {
                    quantityTotalGiven += quantityGiven[c].Quantity;
                }

                LayoutInflater layoutInflater = LayoutInflater.From(thisActivity);
                View promptView = layoutInflater.Inflate(Resource.Layout.quantity_prompt, null);
                AlertDialog.Builder alertbuilder = new AlertDialog.Builder(thisActivity);
                alertbuilder.SetView(promptView);

                var userdata = promptView.FindViewById<EditText>(Resource.Id.quantity_given);
                var appinfo = promptView.FindViewById<TextView>(Resource.Id.app_info);
                var userinfo = promptView.FindViewById<TextView>(Resource.Id.user_info);
                userinfo.Text = "Quantity last " + thisActivity.newDevice.QuantityTimeFrame + " hour(s):" + quantityTotalGiven.ToString();
                appinfo.Text = "Enter quantity.";
                // The dialog cannot be dismissed by tapping outside it. Submit parses the typed
                // text with float.TryParse, so empty or non-numeric input is not recorded.
                alertbuilder.SetCancelable(false);
                alertbuilder.SetPositiveButton("Submit", delegate
                {
                    float quantity;
                    if (!float.TryParse(userdata.Text, out quantity))
                        return;
                    thisActivity.ReadStatus += "*Added " + userdata.Text + " to quantity tracker.*";
                    // A valid amount is saved with both a formatted AddDate and the DateTime
                    // AddTime that the window query above filters on.
                    HomeActivity.dbConnection.Insert(new QuantityTracker
                    {
                        CustomerID = thisActivity.newCustStatus.CustomerID,
                        AddDate = DateTime.Now.ToString(dateTimeFormat),
                        AddTime = DateTime.Now,
                        Quantity = quantity
                    });
                });
                alertbuilder.SetNegativeButton("Cancel", delegate
                {

                });
                AlertDialog alert = alertbuilder.Create();
                alert.Show();
            }

            // The location check keeps ValidLocation rows whose stored address, zip code, city and
            // state each appear inside the matching field read from the ID.
            if(thisActivity.newDevice.EnableLocationChecker)
            {
                List<ValidLocation> nextValidLocation = HomeActivity.dbConnection.Table<ValidLocation>().Where(v => address.Contains(v.Address) && zipCode.Contains(v.Zipcode) && city.Contains(v.City) && state.Contains(v.State)).ToList();
                var message = "";
                var dialogTitle = "";
                var tag = 0;
                // Only the first matching row is shown, listing zip code, city, state and address
                // each on its own line, and leaving out any part that is empty.
                if (nextValidLocation.Count > 0)
                {
                    dialogTitle = "Address listed";
                    var correctAddress = "";
                    correctAddress +=  "ID Address matches a listed address:\n";
                    if (!String.IsNullOrEmpty(nextValidLocation[0].Zipcode))
                        correctAddress += nextValidLocation[0].Zipcode + "\n";
                    if (!String.IsNullOrEmpty(nextValidLocation[0].City))
                        correctAddress += nextValidLocation[0].City + "\n";
                    if (!String.IsNullOrEmpty(nextValidLocation[0].State))
                        correctAddress += nextValidLocation[0].State + "\n";
                    if (!String.IsNullOrEmpty(nextValidLocation[0].Address))
                        correctAddress += nextValidLocation[0].Address;
                    message = correctAddress;
                    tag = Resource.Drawable.check;
                }
                else
                {
                    message = "Unable to match ID address with listed address.";
                    dialogTitle = "Address Not listed";
                    tag = Resource.Drawable.alert;
                }

                var builder = new AlertDialog.Builder(thisActivity, 5);
                builder.SetMessage(message);
                builder.SetTitle(dialogTitle);
                builder.SetIcon(tag);
                builder.SetPositiveButton("OK", (a, b) => {

                });
                builder.Show();
            }

            // Commit is reached only by loads that pass both the limit-settings step and the age
            // check, because the earlier returns skip it.
            HomeActivity.dbConnection.Commit();
        }
    }
}
