/*
 * Builds the app's small modal dialogs and one camera-size comparator. The challenge dialog gets
 * an address, ZIP, state and MMDD birth date through static fields. A spinner then picks which
 * answer fills one text view: the value itself, or a zodiac sign, capital, slogan, county or area
 * code derived from it. The PIN, continuous-scan and signature dialogs read the first Admin or
 * Device row from the shared HomeActivity.dbConnection when they are created, and on Save they
 * write the edits back with SQL. The confirmation dialog asks for camera permission on behalf of
 * its parent fragment, and the scan settings dialog reports whether its save succeeded through an
 * event raised on dismiss.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using AndroidX.Legacy.App;
using System.Linq;
using SQLite.Net;
using Android.Content.Res;
using Android.Preferences;
using System.IO;
using static Android.Provider.ContactsContract.CommonDataKinds;
using ElleZa;

using System.Security.Cryptography;
using System.Xml.Serialization;
using static Android.Icu.Text.CaseMap;
using static Android.Provider.MediaStore.Audio;

namespace ElleZa
{
    /// <summary>
    /// Dialog that shows one answer at a time for a chosen challenge question, computed from the
    /// values handed to NewInstance.
    /// </summary>
    public class ChallengeQuestionsActivity : DialogFragment
    {
        Spinner spinnerChallengeQuestions;
        TextView tvChallengeAnswer;
        Dialog thisDialog;

        /// <summary>
        /// Static, so these hold the last values given to NewInstance and are shared by every
        /// instance of the dialog; displayCounty and displayAreaCode can shorten zipcode in place.
        /// </summary>
        static string address = string.Empty;
        static string zipcode = string.Empty;
        static string state = string.Empty;
        static string dobMMDD = string.Empty;

        /// <summary>
        /// Stores the four inputs in the static fields rather than in the fragment, so a later call
        /// replaces the values any open instance reads. dob is expected as four digits, month then
        /// day, e.g. "0315".
        /// </summary>
        public static ChallengeQuestionsActivity NewInstance(string add, string zip, string st, string dob)
        {
            var frag = new ChallengeQuestionsActivity();

            address = add;
            zipcode = zip;
            state = st;
            dobMMDD = dob;

            return frag;
        }

        /// <summary>
        /// Builds an AlertDialog around the challenge_qa layout; the spinner's initial selection
        /// drives the first answer shown.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var builder = new Android.App.AlertDialog.Builder(Activity);

            LayoutInflater linf = Activity.LayoutInflater;
            // Inflated with no parent; the builder's SetView attaches it to the dialog.
            View view = linf.Inflate(Resource.Layout.challenge_qa, null);

            // If inflation returns null the dialog is still created, just without content.
            if (view != null)
            {
                tvChallengeAnswer = view.FindViewById<TextView>(Resource.Id.tvChallengeAnswer);

                spinnerChallengeQuestions = (Spinner)view.FindViewById(Resource.Id.spinnerChallengeQuestions);
                // The handler is attached before the adapter and the initial selection are set, so
                // that selection reaches it.
                spinnerChallengeQuestions.ItemSelected += spinnerChallengeQuestions_ItemSelected;
                // Item order in the challengeQuestions array must match the position-to-question
                // mapping in spinnerChallengeQuestions_ItemSelected.
                var spinnerAdapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.challengeQuestions, Android.Resource.Layout.SimpleSpinnerItem);
                spinnerAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerChallengeQuestions.Adapter = spinnerAdapter;

                // Position 4 maps to the slogan, so the dialog opens with the state slogan
                // selected.
                int resId = 4;
                spinnerChallengeQuestions.SetSelection(resId);

                builder.SetView(view);
            }

            thisDialog = builder.Create();

            return thisDialog;

        }

        /// <summary>
        /// Routes the selected spinner position to the display method that fills tvChallengeAnswer.
        /// Positions beyond 6 change nothing, and each method's bool result is discarded, so when
        /// an input is empty the text view keeps the previous answer.
        /// </summary>
        private void spinnerChallengeQuestions_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            //Address
            if (e.Position == 0)
            {
                bool addInfo = displayAddress();
            }
            //Zodiac 
            else if (e.Position == 1)
            {
                bool addInfo = displayZodiacSign();
            }
            //State Capital
            else if (e.Position == 2)
            {
                bool addInfo = displayCapital();
            }
            //Zipcode
            else if (e.Position == 3)
            {
                bool addInfo = displayZipcode();
            }
            //Slogan
            else if (e.Position == 4)
            {
                bool addInfo = displaySlogan();
            }
            //County
            else if (e.Position == 5)
            {
                bool addInfo = displayCounty();
            }
            //Area Code
            else if (e.Position == 6)
            {
                bool addInfo = displayAreaCode();
            }
        }

        /// <summary>
        /// Shows the stored address as is; returns false and leaves the text untouched when it is
        /// null or empty.
        /// </summary>
        public bool displayAddress()
        {
            if (!string.IsNullOrEmpty(address))
            {
                tvChallengeAnswer.Text = address;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits dobMMDD into month and day, places it in year 2000, and finds the zodiac range
        /// containing it. Returns true whenever dobMMDD is non-empty, even when its length isn't 4
        /// or it doesn't parse and nothing is displayed.
        /// </summary>
        public bool displayZodiacSign()
        {
            if (!string.IsNullOrEmpty(dobMMDD))
            {
                string subDob = dobMMDD;
                // Any length other than 4, e.g. "315" or "03/15", skips parsing and leaves the
                // answer text as it was.
                if (subDob.Length == 4)
                {
                    string strMM = subDob.Substring(0, 2);
                    string strDD = subDob.Substring(2, 2);

                    int monthNumber = 0;
                    int dayNumber = 0;
                    // Each two-character piece is parsed as a plain integer, so "0315" gives month
                    // 3 and day 15.
                    bool chkMonth = int.TryParse(strMM, out monthNumber);
                    bool chkDay = int.TryParse(strDD, out dayNumber);
                    if (chkMonth && chkDay)
                    {
                        // 2000 is a leap year, so "0229" builds a valid date; an out-of-range
                        // month or day such as "1332" makes the DateTime constructor throw, and
                        // nothing here catches it.
                        DateTime dateEntered = new DateTime(2000, monthNumber, dayNumber);

                        // Ranges are inclusive and checked in calendar order; e.g. "0315" gives 15
                        // March 2000, which is outside Aquarius (20 Jan to 18 Feb) and inside
                        // Pisces (19 Feb to 20 Mar).
                        string zodiacSign = "Unknown";
                        if (dateEntered >= new DateTime(2000, 01, 20) && dateEntered <= new DateTime(2000, 02, 18))
                        {
                            zodiacSign = "Aquarius";
                        }//January 20 to February 18
                        else if (dateEntered >= new DateTime(2000, 02, 19) && dateEntered <= new DateTime(2000, 03, 20))
                        {
                            zodiacSign = "Pisces";
                        } //February 19 to March 20
                        else if (dateEntered >= new DateTime(2000, 03, 21) && dateEntered <= new DateTime(2000, 04, 19))
                        {
                            zodiacSign = "Aries";
                        } //March 21 to April 19
                        else if (dateEntered >= new DateTime(2000, 04, 20) && dateEntered <= new DateTime(2000, 05, 20))
                        {
                            zodiacSign = "Taurus";
                        } //April 20 to May 20
                        else if (dateEntered >= new DateTime(2000, 05, 21) && dateEntered <= new DateTime(2000, 06, 20))
                        {
                            zodiacSign = "Gemini";
                        } //May 21 to June 20
                        else if (dateEntered >= new DateTime(2000, 06, 21) && dateEntered <= new DateTime(2000, 07, 22))
                        {
                            zodiacSign = "Cancer";
                        } //June 21 to July 22
                        else if (dateEntered >= new DateTime(2000, 07, 23) && dateEntered <= new DateTime(2000, 08, 22))
                        {
                            zodiacSign = "Leo";
                        } //July 23 to August 22
                        else if (dateEntered >= new DateTime(2000, 08, 23) && dateEntered <= new DateTime(2000, 09, 22))
                        {
                            zodiacSign = "Virgo";
                        } //August 23 to September 22
                        else if (dateEntered >= new DateTime(2000, 09, 23) && dateEntered <= new DateTime(2000, 10, 22))
                        {
                            zodiacSign = "Libra";
                        } //September 23 to October 22
                        else if (dateEntered >= new DateTime(2000, 10, 23) && dateEntered <= new DateTime(2000, 11, 21))
                        {
                            zodiacSign = "Scorpio";
                        } //October 23 to November 21
                        else if (dateEntered >= new DateTime(2000, 11, 22) && dateEntered <= new DateTime(2000, 12, 21))
                        {
                            zodiacSign = "Sagittarius";
                        } //November 22 to December 21
                        else if ((dateEntered >= new DateTime(2000, 12, 22) && dateEntered <= new DateTime(2000, 12, 31)) ||
                            (dateEntered >= new DateTime(2000, 01, 01) && dateEntered <= new DateTime(2000, 12, 19)))
                        {
                            zodiacSign = "Capricorn";
                        } //December 22 to January 19

                        // Set only after both parts parse; a failed parse leaves the previous
                        // answer in place.
                        tvChallengeAnswer.Text = zodiacSign;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows the capital only for a two-character state code; e.g. "TX" shows "Austin", while
        /// "Texas" shows nothing but still returns true.
        /// </summary>
        public bool displayCapital()
        {
            if (!string.IsNullOrEmpty(state))
            {
                if (state.Length == 2)
                {
                    tvChallengeAnswer.Text = getCapital(state);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Cuts a ZIP+4 value such as "123456789" to "12345" in the shared static field, so the
        /// Zipcode question afterwards shows the five-digit form too. The ZIP is then looked up as
        /// the ZipcodeLookup primary key; when no row matches, the text is left unchanged.
        /// </summary>
        public bool displayCounty()
        {
            if (!string.IsNullOrEmpty(zipcode))
            {
                // Only values longer than 5 are cut; shorter ZIPs such as "1234" are looked up as
                // they are.
                if (zipcode.Length > 5)
                    zipcode = zipcode.Substring(0, 5);

                // HomeActivity.dbConnection is a static connection shared with the rest of the
                // app; Find returns null when the key is absent.
                ZipcodeLookup existingZip = HomeActivity.dbConnection.Find<ZipcodeLookup>(zipcode);
                if (existingZip != null)
                    tvChallengeAnswer.Text = existingZip.County;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Same trimming and lookup as displayCounty, but shows the row's Areacodes value.
        /// </summary>
        public bool displayAreaCode()
        {
            if (!string.IsNullOrEmpty(zipcode))
            {
                if (zipcode.Length > 5)
                    zipcode = zipcode.Substring(0, 5);

                ZipcodeLookup existingZip = HomeActivity.dbConnection.Find<ZipcodeLookup>(zipcode);
                if (existingZip != null)
                    tvChallengeAnswer.Text = existingZip.Areacodes;

                return true;
            }

            return false;
        }


        /// <summary>
        /// Same two-character check as displayCapital, with the text taken from getSlogan.
        /// </summary>
        public bool displaySlogan()
        {
            if (!string.IsNullOrEmpty(state))
            {
                if (state.Length == 2)
                {
                    tvChallengeAnswer.Text = getSlogan(state);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Shows zipcode as currently stored, which is already five characters if the county or
        /// area code was viewed first.
        /// </summary>
        public bool displayZipcode()
        {
            if (!string.IsNullOrEmpty(zipcode))
            {
                tvChallengeAnswer.Text = zipcode;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Maps a two-letter code to slogan text for US states, DC, several territories and the
        /// Canadian provinces and territories. Matching is exact and case-sensitive, so "ca" falls
        /// to the default and the answer shows an empty string.
        /// </summary>
        public string getSlogan(string stateAbbr)
        {
            switch (stateAbbr)
            {
                case "AK":
                    return "Beyond Your Dreams, Within Your Reach; The Last Frontier; on its license plate"; //Alaska
                case "AL":
                    return "Share The Wonder; also (formerly on its license plate) Stars Fell On Alabama and Sweet Home Alabama; (always on its license plate with a heart shape, as required by state law since 1951) Heart of Dixie"; //Alabama
                case "AR":
                    return "The Natural State; formally the land of opportunity"; //Arkansas
                case "AZ":
                    return "The Grand Canyon State; also on its license plate"; //Arizona
                case "CA":
                    return "Eureka! ; The Golden State (On its license plate)"; //California
                case "CO":
                    return "The Centennial State; (formerly) Fresh Air and Fond Memories Served Daily"; //Colorado
                case "CT":
                    return "Still Revolutionary; (formerly) Full of Surprises"; //Connecticut
                case "DC":
                    return "Taxation without Representation"; //Dist Of Columbia
                case "DE":
                    return "The First State ( official state nickname ), Blue Hen state, Tax free state"; //Delaware
                case "FL":
                    return "Sunshine State"; //Florida
                case "GA":
                    return "Peach State"; //Georgia
                case "GU":
                    return "Land of the Chamorros"; //Guam
                case "HI":
                    return "The Islands of Aloha"; //Hawaii
                case "IA":
                    return "Life Changing; Fields of Opportunity"; //Iowa
                case "ID":
                    return "Great Potatoes. Tasty Destinations. (Formerly) Famous Potatoes; also on its license plate"; //Idaho
                case "IL":
                    return "Land of Lincoln"; //Illinois
                case "IN":
                    return "The Crossroads of America, (formerly) Honest-to-Goodness Indiana, Restart your Engines"; //Indiana
                case "KS":
                    return "Kansas, as big as you think, (formerly) Simply Wonderful"; //Kansas
                case "KY":
                    return "Unbridled Spirit; also on its license plate; (formerly) It's That Friendly; (formerly) Where Education Pays"; //Kentucky
                case "LA":
                    return "Fall in love with Louisiana all over again [1]; Come as you are. Leave Different.; Sportsman's Paradise (on its license plate)"; //Louisiana
                case "MA":
                    return "Make It Yours; The Spirit of America (on its license plate)"; //Mass
                case "MD":
                    return "If you're looking for a merry land, go to Maryland!, (formerly) America in Miniature; (formerly) More Than You Can Imagine"; //Maryland
                case "ME":
                    return "It Must Be Maine; The Way Life Should Be; (formerly) Vacationland; also on its license plate"; //Maine
                case "MI":
                    return "Pure Michigan, (formerly) Great Lakes, Great Times; More To See; Water/Winter Wonderland; previously on its license plate"; //Michigan
                case "MN":
                    return "Explore Minnesota; Land of 10,000 Lakes (on its license plate)"; //Minnesota
                case "MO":
                    return "Where the Rivers Run ; Show-Me State (On its license plate)"; //Missouri
                case "MS":
                    return "Feels Like Coming Home; The South's Warmest Welcome; The Magnolia State"; //Mississippi
                case "MT":
                    return "Big Sky Country, The Treasure State"; //Montana
                case "NC":
                    return "A Better Place to Be; First in Flight (on its license plate), First in Freedom (also on its license plate)"; //North Carolina
                case "ND":
                    return "Legendary, Discover the Spirit (on its license plate)"; //North Dakota
                case "NE":
                    return "Nebraska: Honestly, it’s not for everyone; Nebraska Nice; The Good Life"; //Nebraska
                case "NH":
                    return "Live Free or Die"; //New Hampshire
                case "NJ":
                    return "Liberty & Prosperity, also on its license plate; Garden State"; //New Jersey
                case "NM":
                    return "Land of Enchantment; also on its license plate; New Mexico True"; //New Mexico
                case "NV":
                    return "Battle Born ; The Silver State ; A World Within. A State Apart.; Home Means Nevada (On its license plate)"; //Nevada
                case "NY":
                    return "I Love New York, also its state song; The Empire State (on highway welcome signs, and on license plate), State of opportunity"; //New York
                case "OH":
                    return "So Much to Discover; Birthplace of Aviation (on its license plate); (formerly) The Heart of It All"; //Ohio
                case "OK":
                    return "Oklahoma is OK; Native America; also on its license plate"; //Oklahoma
                case "OR":
                    return "We Love Dreamers; Things Look Different Here (1987-2003); Pacific Wonderland (on its license plate 1959–1964)"; //Oregon
                case "PA":
                    return "Pennsylvania. Pursue Your Happiness; (formerly) State of Independence, Memories Last a Lifetime, You've Got a Friend in Pennsylvania, America Starts Here"; //Penn
                case "PR":
                    return "Ready to Enchant; Island of Enchantment"; //Puerto Rico
                case "RI":
                    return "Ocean State"; //Rhode Island
                case "SC":
                    return "While I Breathe, I Hope. (Formally) Smiling Faces. Beautiful Places. Also on one of its two base license plates."; //South Carolina
                case "SD":
                    return "Great Faces. Great Places."; //South Dakota
                case "TN":
                    return "The Volunteer State; The Stage Is Set For You; (formerly)Sounds Good to Me(formerly) Follow Me To Tennessee; also on its license plate"; //Tennessee
                case "TX":
                    return "Don't Mess With Texas, Go Big or Go Home, The Lone Star State, and The Great State of Texas"; //Texas
                case "UT":
                    return "Life Elevated; (formerly) Greatest Snow on Earth, Beehive State ( state seal, highway signs ), and Utah! Where Ideas Connect"; //Utah
                case "VA":
                    return "Virginia is for Lovers; (formerly) Virginia is for history lovers"; //Virginia
                case "VI":
                    return "United in Pride and Hope"; //Virgin Islands
                case "VT":
                    return "The Green Mountain State (license plate), Freedom and Unity"; //Vermont
                case "WA":
                    return "SayWA!; (formerly) Experience Washington; The Evergreen State; also on its license plate as Evergreen State"; //Washington
                case "WV":
                    return "Wild and Wonderful; also on its license plate as Wild, Wonderful; (formerly) Almost Heaven"; //West Virginia
                case "WI":
                    return "Forward; America's Dairyland (on its license plate); You're Among Friends"; //Wisconsin
                case "WY":
                    return "Forever West; (formerly) Like No Place on Earth"; //Wyoming

                //Canada
                case "AB":
                    return "Fortis et liber (strong and free)"; //Alberta
                case "BC":
                    return "Splendor sine occasu (splendour without diminishment)"; //British Columbia
                case "MB":
                    return "Gloriosus et liber (glorious and free)"; //Manitoba
                case "NB":
                    return "Spem reduxit (hope was restored)"; //New Brunswick
                case "NL":
                    return "Quaerite primum regnum dei (seek ye first the kingdom of God)"; //Newfoundland and Labrador
                case "NS":
                    return "Munit haec et altera vincit (one defends and the other conquers)"; //Nova Scotia
                case "NU":
                    return "Nunavut Sanginivut (Our land, our strength)"; //Nunavut
                case "ON":
                    return "Ut incepit fidelis sic permanet (loyal she began thus she remains)"; //Ontario
                case "PE":
                    return "Parva sub ingenti (the small under the protection of the great)"; //Prince Edward Island
                case "QC":
                    return "Je me souviens (I remember)"; //Quebec
                case "SK":
                    return "Multis e gentibus vires (from many peoples, strength)"; //Saskatchewan
                case "NT":
                    return "Explore Canada’s Arctic"; //Northwest Territories
                case "YT":
                    return "The Klondike"; //Yukon
                default:
                    return "";
            }
        }


        /// <summary>
        /// Same codes and same case-sensitive matching as getSlogan; unknown codes return an empty
        /// string, which blanks the answer view.
        /// </summary>
        public string getCapital(string stateAbbr)
        {
            switch (stateAbbr)
            {
                case "AK":
                    return "Juneau";
                case "AL":
                    return "Montgomery";
                case "AR":
                    return "Little Rock";
                case "AZ":
                    return "Phoenix";
                case "CA":
                    return "Sacramento";
                case "CO":
                    return "Denver";
                case "CT":
                    return "Hartford";
                case "DC":
                    return "District of Columbia";
                case "DE":
                    return "Dover";
                case "FL":
                    return "Tallahassee";
                case "GA":
                    return "Atlanta";
                case "GU":
                    return "Hagatna";
                case "HI":
                    return "Honolulu";
                case "IA":
                    return "Des Moines";
                case "ID":
                    return "Boise";
                case "IL":
                    return "Springfield";
                case "IN":
                    return "Indianapolis";
                case "KS":
                    return "Topeka";
                case "KY":
                    return "Frankfort";
                case "LA":
                    return "Baton Rouge";
                case "MA":
                    return "Boston";
                case "MD":
                    return "Annapolis";
                case "ME":
                    return "Augusta";
                case "MI":
                    return "Lansing";
                case "MN":
                    return "St. Paul";
                case "MO":
                    return "Jefferson";
                case "MS":
                    return "Jackson";
                case "MT":
                    return "Helena";
                case "NC":
                    return "Raleigh";
                case "ND":
                    return "Bismarck";
                case "NE":
                    return "Lincoln";
                case "NH":
                    return "Concord";
                case "NJ":
                    return "Trenton";
                case "NM":
                    return "Santa Fe";
                case "NV":
                    return "Carson City";
                case "NY":
                    return "Albany";
                case "OH":
                    return "Columbus";
                case "OK":
                    return "Oklahoma City";
                case "OR":
                    return "Salem";
                case "PA":
                    return "Harrisburg";
                case "PR":
                    return "San Juan";
                case "RI":
                    return "Providence";
                case "SC":
                    return "Columbia";
                case "SD":
                    return "Pierre";
                case "TN":
                    return "Nashville";
                case "TX":
                    return "Austin";
                case "UT":
                    return "Salt Lake City";
                case "VA":
                    return "Richmond";
                case "VI":
                    return "Charlotte Amalie";
                case "VT":
                    return "Montpelier";
                case "WA":
                    return "Olympia";
                case "WV":
                    return "Charleston";
                case "WI":
                    return "Madison";
                case "WY":
                    return "Cheyenne";

                //Canada 
                case "AB":
                    return "Edmonton";
                case "BC":
                    return "Victoria";
                case "MB":
                    return "Winnipeg";
                case "NB":
                    return "Fredericton";
                case "NL":
                    return "St. John's";
                case "NS":
                    return "Halifax";
                case "NU":
                    return "Iqaluit";
                case "ON":
                    return "Toronto";
                case "PE":
                    return "Charlottetown";
                case "QC":
                    return "Quebec City";
                case "SK":
                    return "Regina";
                case "NT":
                    return "Yellowknife";
                case "YT":
                    return "Whitehorse";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Orders Android.Util.Size values by pixel area, as a Java comparator that Java collection
    /// sorting can use.
    /// </summary>
    public class CompareSizesByArea : Java.Lang.Object, Java.Util.IComparator
    {
        public int Compare(Java.Lang.Object lhs, Java.Lang.Object rhs)
        {
            var lhsSize = (Android.Util.Size)lhs;
            var rhsSize = (Android.Util.Size)rhs;

            // Widths are widened to long before multiplying, so the products and their difference
            // can't overflow int; Signum reduces the difference to -1, 0 or 1. Example: 1920x1080
            // (2,073,600) against 1280x720 (921,600) differs by 1,152,000, giving 1.
            return Java.Lang.Long.Signum((long)lhsSize.Width * lhsSize.Height - (long)rhsSize.Width * rhsSize.Height);
        }
    }

    public partial class ChangePincodeFragment : DialogFragment
    {
        TextView currentPincode;
        TextView newPincode;
        TextView reenterPincode;

        /// <summary>
        /// First Admin row when the dialog was built, or null if the table was empty; its pin is
        /// what the current-pin field must match.
        /// </summary>
        Admin adminPins;

        public static ChangePincodeFragment NewInstance()
        {
            var frag = new ChangePincodeFragment();
            return frag;
        }

        /// <summary>
        /// Builds the PIN dialog with Material light alert styling and Save and Cancel buttons; the
        /// stored PIN is loaded once here, not at click time.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var builder = new Android.App.AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);

            LayoutInflater linf = Activity.LayoutInflater;
            View view = linf.Inflate(Resource.Layout.changepincode, null);

            if (view != null)
            {
                currentPincode = view.FindViewById<TextView>(Resource.Id.currentPincode);
                newPincode = view.FindViewById<TextView>(Resource.Id.newPincode);
                reenterPincode = view.FindViewById<TextView>(Resource.Id.reenterPincode);

                // Only the first row is read; any further Admin rows are ignored here.
                var admins = HomeActivity.dbConnection.Table<Admin>();
                adminPins = null;
                if (admins.Count() > 0)
                {
                    adminPins = admins.ElementAt(0);
                }

                builder.SetView(view);
                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);

            }

            return builder.Create();
        }
        /// <summary>
        /// Saves the new admin PIN when the current one is right and the new one is typed the same
        /// twice; otherwise the PIN stays and a toast says why.
        /// </summary>
        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            // With no stored row or a null pin, the expected current pin is empty, so leaving the
            // field blank passes the first check.
            string current = adminPins == null ? "" : adminPins.AdminPinCode ?? "";
            // Plain string comparison, so "0123" against a stored "123", or extra spaces, count as
            // a mismatch.
            if (currentPincode.Text != current)
                Toast.MakeText(Activity, "Current pincode is incorrect", ToastLength.Short).Show();
            else if (newPincode.Text == "" || newPincode.Text != reenterPincode.Text)
                Toast.MakeText(Activity, "New pincodes do not match", ToastLength.Short).Show();
            else
            {
                // Inserts when no Admin row was found at creation; otherwise runs an UPDATE with
                // no WHERE clause, which writes the new pin into every Admin row.
                if (adminPins == null)
                    HomeActivity.dbConnection.Insert(new Admin(newPincode.Text));
                else
                    HomeActivity.dbConnection.Execute("UPDATE Admin SET AdminPinCode = ?", newPincode.Text);
                // The confirmation appears only on this path; both failure toasts return without
                // any write.
                Toast.MakeText(Activity, "Pincode changed", ToastLength.Short).Show();
            }
            ((AlertDialog)sender).Dismiss();
        }
        /// <summary>
        /// Closes the dialog without touching the database.
        /// </summary>
        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alert = (AlertDialog)sender;
            alert.Dismiss();
        }
    }

    /// <summary>
    /// Explains the camera permission request and lets the user grant it or back out.
    /// </summary>
    public class ConfirmationDialog : DialogFragment
    {
        /// <summary>
        /// Static, so it holds the parent of the most recently created instance, and both listeners
        /// read it when clicked.
        /// </summary>
        private static Fragment mParent;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Captured here because the nested listener classes have no reference to this
            // fragment.
            mParent = ParentFragment;

            // The positive and negative buttons use the platform's stock OK and Cancel strings.
            return new AlertDialog.Builder(Activity)
                .SetMessage(Resource.String.request_permission)
                .SetPositiveButton(Android.Resource.String.Ok, new PositiveListener())
                .SetNegativeButton(Android.Resource.String.Cancel, new NegativeListener())
                .Create();
        }

        private class PositiveListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            public void OnClick(IDialogInterface dialog, int which)
            {
                // Requests through the parent fragment so that its permission-result callback
                // receives the answer, tagged with Camera2BasicFragment's request code.
                FragmentCompat.RequestPermissions(mParent,
                    new string[] { Android.Manifest.Permission.Camera },
                    Camera2BasicFragment.REQUEST_CAMERA_PERMISSION);
            }
        }

        private class NegativeListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            public void OnClick(IDialogInterface dialog, int which)
            {
                // Declining closes the hosting activity; the null check covers a parent that is no
                // longer attached.
                Activity activity = mParent.Activity;
                if (activity != null)
                {
                    activity.Finish();
                }
            }
        }
    }


    /// <summary>
    /// Edits the re-scan delay and continuous-scan timeout on the stored Device row, and tells
    /// listeners on dismiss whether the save succeeded.
    /// </summary>
    public class ContinuousScanSettingsFragment : DialogFragment
    {
        /// <summary>
        /// Set only by updateContinuousModeDelete; it stays false on Cancel or when parsing fails,
        /// and OnDismiss reads it.
        /// </summary>
        public bool successfulEntry = false;
        Device newDevice;

        EditText etReReadDelay;
        EditText etContinuousScanTimeout;

        /// <summary>
        /// Reuses ClearScanDataFragment's event args type; IsSuccessful carries successfulEntry.
        /// </summary>
        public event EventHandler<ClearScanDataFragment.DialogEventArgs> DialogClosed;

        public static ContinuousScanSettingsFragment NewInstance()
        {
            var frag = new ContinuousScanSettingsFragment();
            return frag;
        }

        /// <summary>
        /// Runs on every dismissal, whether by Save, Cancel or back, so subscribers get one
        /// DialogClosed call carrying the current successfulEntry.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            if (DialogClosed != null)
            {
                DialogClosed(this, new ClearScanDataFragment.DialogEventArgs() { IsSuccessful = successfulEntry });
            }
        }

        /// <summary>
        /// Same build pattern as the PIN dialog, using the continuousscan_settings layout.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var builder = new Android.App.AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);

            LayoutInflater linf = Activity.LayoutInflater;
            View view = linf.Inflate(Resource.Layout.continuousscan_settings, null);

            if (view != null)
            {
                etReReadDelay = view.FindViewById<EditText>(Resource.Id.etReReadDelay);
                etContinuousScanTimeout = view.FindViewById<EditText>(Resource.Id.etContinuousScanTimeout);

                try
                {
                    // The first Device row fills the fields; with no rows both fields keep their
                    // layout defaults. Database errors show as a long toast and the dialog still
                    // opens.
                    var devices = HomeActivity.dbConnection.Table<Device>();
                    newDevice = null;
                    if (devices.Count() > 0)
                    {
                        newDevice = devices.ElementAt(0);

                        etReReadDelay.Text = newDevice.ReScanDelay.ToString();
                        etContinuousScanTimeout.Text = newDevice.ContinuousTimeOut.ToString();

                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
                }

                builder.SetView(view);
                // The builder calls these handlers with the AlertDialog as sender, which each
                // handler casts back to dismiss it.
                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);


            }

            return builder.Create();
        }

        /// <summary>
        /// Saving runs before Dismiss so that successfulEntry is already set when OnDismiss raises
        /// DialogClosed.
        /// </summary>
        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alert = (AlertDialog)sender;

            updateContinuousModeDelete();

            alert.Dismiss();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alert = (AlertDialog)sender;
            alert.Dismiss();
        }

        /// <summary>
        /// Saves only when both fields parse as integers, e.g. "3" and "10"; "3s" in either field
        /// leaves the database as is and sets successfulEntry to false. The UPDATE has no WHERE
        /// clause, so every Device row gets the new values.
        /// </summary>
        public void updateContinuousModeDelete()
        {
            try
            {
                var devices = HomeActivity.dbConnection.Table<Device>();
                if (devices.Count() == 0)
                {
                    HomeActivity.dbConnection.Insert(newDevice);
                }
                else
                {
                    Device oldDevice = devices.ElementAt(0);

                    // TryParse overwrites these starting values either way; the parsed values are
                    // written only if both parses succeed.
                    int reReadDelay = 2;
                    bool reReadDelaySuccess = int.TryParse(etReReadDelay.Text, out reReadDelay);
                    int contTimeout = 2;
                    bool contTimeoutSuccess = int.TryParse(etContinuousScanTimeout.Text, out contTimeout);
                    if (reReadDelaySuccess && contTimeoutSuccess)
                    {
                        oldDevice.ReScanDelay = reReadDelay;
                        oldDevice.ContinuousTimeOut = contTimeout;

                        // The third parameter sets ContinuousScanMode to true, so saving these
                        // settings also turns continuous scanning on.
                        HomeActivity.dbConnection.Execute("UPDATE Device SET ReScanDelay = ?, ContinuousTimeOut = ?, ContinuousScanMode = ?", oldDevice.ReScanDelay, oldDevice.ContinuousTimeOut, true);
                        successfulEntry = true;
                    }
                    else
                    {
                        successfulEntry = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures show as a toast, and successfulEntry keeps whatever value it already
                // had.
                Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
            }
        }

    }

    /// <summary>
    /// Edits the signature prompt text on the stored Device row.
    /// </summary>
    public class CreateSignatureFragment : DialogFragment
    {
        Device newDevice;
        EditText etSignature;

        public static CreateSignatureFragment NewInstance()
        {
            var frag = new CreateSignatureFragment();
            return frag;
        }

        /// <summary>
        /// Uses the create_signature layout and the same Save and Cancel pattern as the scan
        /// settings dialog.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var builder = new Android.App.AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);

            LayoutInflater linf = Activity.LayoutInflater;
            View view = linf.Inflate(Resource.Layout.create_signature, null);

            if (view != null)
            {
                etSignature = view.FindViewById<EditText>(Resource.Id.etSignature);

                try
                {
                    // The first Device row's SignaturePrompt prefills the field; errors show as a
                    // toast and the dialog opens anyway.
                    var devices = HomeActivity.dbConnection.Table<Device>();
                    newDevice = null;
                    if (devices.Count() > 0)
                    {
                        newDevice = devices.ElementAt(0);
                        etSignature.Text = newDevice.SignaturePrompt;

                    }
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
                }

                builder.SetView(view);
                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);


            }

            return builder.Create();
        }

        /// <summary>
        /// Writes before dismissing; unlike the scan settings dialog, no success flag or event
        /// follows.
        /// </summary>
        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alert = (AlertDialog)sender;

            AlertCode chkLicense = new AlertCode();

            updateCreateSignature();

            alert.Dismiss();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alert = (AlertDialog)sender;
            alert.Dismiss();
        }


        /// <summary>
        /// Writes the field text, empty text included, as SignaturePrompt; errors are shown as a
        /// toast.
        /// </summary>
        public void updateCreateSignature()
        {
            try
            {
                // With no Device rows the typed text is not written; only the else branch stores
                // it.
                var devices = HomeActivity.dbConnection.Table<Device>();
                if (devices.Count() == 0)
                {
                    HomeActivity.dbConnection.Insert(newDevice);
                }
                else
                {
                    Device oldDevice = devices.ElementAt(0);

                    oldDevice.SignaturePrompt = etSignature.Text;

                    // No WHERE clause, so every Device row receives the same prompt.
                    HomeActivity.dbConnection.Execute("UPDATE Device SET SignaturePrompt = ?", oldDevice.SignaturePrompt);
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
            }
        }
    }
}
