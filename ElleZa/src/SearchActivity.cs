/*
 * Lets the user look up stored customer records by ID number, last name or first name, and page
 * through the matches one record at a time. A Search click saves the typed terms. searchForResults
 * then runs one parameterised LIKE query against the CustStatus table through
 * HomeActivity.dbConnection and keeps the rows in customers. loadDataIntoPage copies the row at
 * currentPage back into the same edit fields and sets which buttons are enabled. The tag and email
 * buttons open editor screens for the shown record, and when one returns Ok, OnActivityResult
 * reruns the saved search without moving back to the first match.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SQLite.Net;
using Android.Content.PM;
using Android.Net;
using Android.Net.Wifi;
using Android.Locations;
using Android.Text;
using Xamarin.Essentials;
using Android.Graphics;
using Timer = System.Timers.Timer;
using Android.Provider;
using Auth0.OidcClient;
using AndroidX.Core.Content;

namespace ElleZa
{
    /// <summary>
    /// The edit fields serve as both input and output: before a search they hold the terms, and
    /// after one they show the values of the current record.
    /// </summary>
    [Activity(Label = "Search for Customers and Scans", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class SearchActivity : Activity
    {
        #region declarecontrols
        //TextView
        TextView tvTime, tvBattery;
        ImageView ivWifi, ivBattery;
        /// <summary>
        /// Refreshes the time, battery and Wi-Fi views it was given; both the timer and OnResume
        /// call it.
        /// </summary>
        TokenTitleBar newTitleBar;
        EditText etSearchIDNumber, etSearchFirst, etSearchLastName, etSearchState, etSearchTag, etSearchEmail;
        TextView tvFeedback;
        /// <summary>
        /// Holds the feedback text from the layout, captured once at create time so Clear can put
        /// it back after a result count has replaced it.
        /// </summary>
        String originalFeedback = "";

        Button btnSearchNext;
        Button btnSearchPrevious;
        Button btnSearchMoreInfo;
        Button btnSearchTag;
        Button btnSearchEmail;
        /// <summary>
        /// Zero-based index into customers of the record on screen; the Previous and Next guards
        /// keep it between 0 and customers.Count - 1.
        /// </summary>
        private int currentPage = 0;
        /// <summary>
        /// The terms are saved at Search time because loadDataIntoPage overwrites the edit fields
        /// with the record's own values. searchForResults reads these fields rather than the views,
        /// so a rerun after an editor returns repeats the same search.
        /// </summary>
        public String originalSearchIDNumber = "";
        public String originalSearchFirstName = "";
        public String originalSearchLastName = "";
        /// <summary>
        /// Rows from the last query that ran; the list is replaced as a whole, never appended to,
        /// and currentPage indexes into it.
        /// </summary>
        private List<CustStatus> customers;
        #endregion

        /// <summary>
        /// Request codes that tell OnActivityResult which editor screen has returned.
        /// </summary>
        public const int TAG_CALLBACK_ID = 203;
        public const int EMAIL_CALLBACK_ID = 5154;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
        /// hands the title bar update to RunOnUiThread.
        /// </summary>
        Timer titleBarTimer;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            customers = new List<CustStatus>();
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            SetContentView(Resource.Layout.search_event);
            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);
            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            titleBarTimer = new Timer();
            // 10000 ms, so the title bar refreshes every 10 seconds while the timer runs between
            // OnResume and OnPause.
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += delegate { RunOnUiThread(() => newTitleBar.updateTimeandBattery()); };


            etSearchIDNumber = FindViewById<EditText>(Resource.Id.etSearchIDNumber);                                etSearchIDNumber.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            etSearchFirst = FindViewById<EditText>(Resource.Id.etSearchFirstName);                                  etSearchFirst.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            etSearchLastName = FindViewById<EditText>(Resource.Id.etSearchLastName);                                etSearchLastName.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            etSearchState = FindViewById<EditText>(Resource.Id.etSearchStateBirth);                                 etSearchState.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            etSearchTag = FindViewById<EditText>(Resource.Id.etSearchTag);                                          etSearchTag.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            etSearchEmail = FindViewById<EditText>(Resource.Id.etSearchEmail);                                      etSearchEmail.InputType = Android.Text.InputTypes.TextVariationVisiblePassword;
            // The State, Tag and Email fields take no part in the query and only display record
            // values, so tapping them just hides the keyboard.
            etSearchState.Click += (a, b) =>
            {
                hideSoftKeyboard(this);
            };

            etSearchTag.Click += (a, b) =>
            {
                hideSoftKeyboard(this);
            };

            etSearchEmail.Click += (a, b) =>
            {
                hideSoftKeyboard(this);
            };

            tvFeedback = FindViewById<TextView>(Resource.Id.tvSearchTagFeedback);
            originalFeedback = tvFeedback.Text;
            Button btnSearch = FindViewById<Button>(Resource.Id.btnSearch);
            btnSearch.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    originalSearchFirstName = etSearchFirst.Text;
                    originalSearchLastName = etSearchLastName.Text;
                    originalSearchIDNumber = etSearchIDNumber.Text;

                    // true sends the pager back to the first match of the new search.
                    searchForResults(true);
                }
                catch (Exception ex)
                {

                    ShowMessage(ex.Message);
                }
            };

            Button btnSearchHome = FindViewById<Button>(Resource.Id.btnSearchHome);
            btnSearchHome.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    Finish();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            Button btnSearchClear = FindViewById<Button>(Resource.Id.btnSearchClear);
            btnSearchClear.Click += (a, b) => {
                try
                {
                    // Clear disables every record button before it empties the list, so nothing
                    // can act on a record that is gone. The saved search terms are left as they
                    // were.
                    btnSearchEmail.Enabled = false;
                    btnSearchTag.Enabled = false;
                    btnSearchMoreInfo.Enabled = false;
                    btnSearchNext.Enabled = false;
                    btnSearchPrevious.Enabled = false;

                    hideSoftKeyboard(this);
                    etSearchIDNumber.Text = "";
                    etSearchFirst.Text = "";
                    etSearchLastName.Text = "";
                    etSearchState.Text = "";
                    etSearchTag.Text = "";
                    etSearchEmail.Text = "";
                    // currentPage is not reset here; the next Search click resets it through
                    // searchForResults(true).
                    customers = new List<CustStatus>();
                    tvFeedback.Text = originalFeedback;
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            btnSearchPrevious = FindViewById<Button>(Resource.Id.btnSearchPrevious);
            btnSearchPrevious.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    // Previous stops at index 0.
                    if(currentPage > 0)
                    {
                        currentPage -= 1;
                        loadDataIntoPage();
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };
            btnSearchPrevious.Enabled = false;

            btnSearchNext = FindViewById<Button>(Resource.Id.btnSearchNext);
            btnSearchNext.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    // Next stops at the last index; with 3 matches, currentPage can reach 2 at
                    // most.
                    if (currentPage < customers.Count - 1)
                    {
                        currentPage += 1;
                        loadDataIntoPage();
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };
            btnSearchNext.Enabled = false;

            btnSearchTag = FindViewById<Button>(Resource.Id.btnSearchTag);
            btnSearchTag.Enabled = false;
            btnSearchTag.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    // The count check stops the editor from opening with an index that is out of
                    // range once the list has been emptied.
                    if(customers.Count > currentPage)
                    {
                        var intent = new Intent(this, typeof(TagEditorActivity));
                        intent.PutExtra("CustomerID", customers[currentPage].CustomerID);
                        StartActivityForResult(intent, TAG_CALLBACK_ID);
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            btnSearchEmail = FindViewById<Button>(Resource.Id.btnSearchEmail);
            btnSearchEmail.Enabled = false;
            btnSearchEmail.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    if (customers.Count > currentPage)
                    {
                        var intent = new Intent(this, typeof(EmailPhoneEditorActivity));
                        // The editor gets the shown record's ID and names as extras under these
                        // keys.
                        intent.PutExtra("CustomerID", customers[currentPage].CustomerID);
                        intent.PutExtra("LastName", customers[currentPage].LastName);
                        intent.PutExtra("FirstName", customers[currentPage].FirstName);
                        StartActivityForResult(intent, EMAIL_CALLBACK_ID);
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            btnSearchMoreInfo = FindViewById<Button>(Resource.Id.btnSearchMoreInfo);
            btnSearchMoreInfo.Enabled = false;
            btnSearchMoreInfo.Click += (a, b) => {
                try
                {
                    hideSoftKeyboard(this);
                    // No count check is needed here because only loadDataIntoPage enables this
                    // button, and it runs only with a non-empty list; Clear and an empty result
                    // disable the button again.
                    var intent = new Intent(this, typeof(CustomerPageActivity));
                    intent.PutExtra("CustomerID", customers[currentPage].CustomerID);

                    this.StartActivity(intent);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Starts from the root layout so that every non-input view below it hides the keyboard
            // when touched.
            setupUI(this.FindViewById(Resource.Id.main));
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The orientation setting is read on every resume, so a value changed on another
            // screen takes effect when the user returns here.
            if (HomeActivity.device.ScreenOrientation == false)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }
            newTitleBar.updateTimeandBattery();
            // The immediate update shows current values at once instead of waiting 10 seconds for
            // the first timer tick.
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping on pause means no title bar updates are queued while the screen is hidden;
            // the timer is disposed only in OnDestroy.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch(requestCode)
            {
                case TAG_CALLBACK_ID:
                    if (resultCode == Result.Ok)
                    {
                        // false keeps currentPage, so after an edit the same position is shown
                        // again with the freshly read row.
                        searchForResults(false);
                    }
                    break;
                case EMAIL_CALLBACK_ID:
                    if (resultCode == Result.Ok) {
                        String customerID = data.GetStringExtra(EmailPhoneEditorActivity.CUSTOMER_ID);
                        searchForResults(false);
                    }                    
                    break;
            }
        }

        void ShowMessage(string message)
        {
            // Every click handler's catch block uses this to show the exception message in a
            // dialog with a single OK button.
            var dialogBuilder = new AlertDialog.Builder(this, 16974394);
            dialogBuilder.SetMessage(message);

            dialogBuilder.SetPositiveButton("OK", (a, b) =>
            {
            });

            dialogBuilder.Show();
        }

        /// <summary>
        /// Builds and runs the query from the saved terms, then shows either the record at
        /// currentPage or an empty state.
        /// </summary>
        public void searchForResults(Boolean updatePagination)
        {
            //make everything uppercase
            String lastName = originalSearchLastName.ToUpper();
            String dlNumber = originalSearchIDNumber.ToUpper();
            String firstName = originalSearchFirstName.ToUpper();


            
            // Wrapping in % makes each term a substring match; for example, the last name "smith"
            // becomes "%SMITH%" and is compared against UPPER(LastName).
            lastName = "%" + lastName + "%";
            dlNumber = "%" + dlNumber + "%";
            firstName = "%" + firstName + "%";

            Boolean executeQuery = false;
            List<object> queryArgs = new List<object>();
            
            String statement = "SELECT * FROM CustStatus WHERE";
            // Because this is an else-if chain, only one criterion is used, with ID number first,
            // then last name, then first name. For example, an empty ID, last name "smith" and
            // first name "jo" give "SELECT * FROM CustStatus WHERE UPPER(LastName) LIKE ?" with a
            // single argument, and the first name is ignored.
            if (!originalSearchIDNumber.Equals(""))
            {
                statement += " DLNumber LIKE ?";
                queryArgs.Add(dlNumber);
                executeQuery = true;
            }
            else if (!originalSearchLastName.Equals(""))
            {
                if (executeQuery == false)
                    statement += " UPPER(LastName) LIKE ?";
                else
                    statement += " AND UPPER(LastName) LIKE ?";
                queryArgs.Add(lastName);
                executeQuery = true;
            }
            else if (!originalSearchFirstName.Equals(""))
            {
                if (executeQuery == false)
                    statement += " UPPER(FirstName) LIKE ?";
                else
                    statement += " AND UPPER(FirstName) LIKE ?";
                queryArgs.Add(firstName);
                executeQuery = true;
            }


            // With no term entered, the query is skipped and customers keeps its previous rows, so
            // the block below shows the old results again.
            if (executeQuery)
            {
                customers = HomeActivity.dbConnection.Query<CustStatus>(statement, queryArgs.ToArray());
            }
            else
                Toast.MakeText(this, "Must Enter First Name, Last Name, or ID to do a search", ToastLength.Short).Show();

            if (customers.Count > 0)
            {
                // Only a fresh search resets the page; a rerun from OnActivityResult keeps the
                // current position.
                if(updatePagination)
                    currentPage = 0;

                loadDataIntoPage();
            }
            else
            {
                // Only an empty result reaches this branch, so the feedback reads "0 results". The
                // record buttons are disabled and the fields go back to the searched terms.
                btnSearchEmail.Enabled = false;
                btnSearchTag.Enabled = false;
                btnSearchMoreInfo.Enabled = false;
                btnSearchNext.Enabled = false;
                btnSearchPrevious.Enabled = false;
                etSearchIDNumber.Text = originalSearchIDNumber;
                etSearchFirst.Text = originalSearchFirstName;
                etSearchLastName.Text = originalSearchLastName;
                etSearchState.Text = "";
                etSearchTag.Text = "";
                etSearchEmail.Text = "";
                tvFeedback.Text = customers.Count.ToString() + " results";
            }
        }

        /// <summary>
        /// Expects customers to be non-empty and currentPage to be a valid index, which
        /// searchForResults and the pager guards ensure.
        /// </summary>
        public void loadDataIntoPage()
        {
            btnSearchEmail.Enabled = true;
            btnSearchTag.Enabled = true;
            btnSearchMoreInfo.Enabled = true;

            etSearchIDNumber.Text = customers[currentPage].DLNumber;
            etSearchFirst.Text = customers[currentPage].FirstName;
            etSearchLastName.Text = customers[currentPage].LastName;
            etSearchState.Text = customers[currentPage].State;
            // The tag message and tag note are shown together in one field, separated by a space.
            etSearchTag.Text = customers[currentPage].TagMessage + " " + customers[currentPage].TagNote;
            etSearchEmail.Text = customers[currentPage].Email;

            //Disable/enable previous button
            if (currentPage == 0)
                btnSearchPrevious.Enabled = false;
            else
                btnSearchPrevious.Enabled = true;
            //Disable/enable next button
            if (currentPage >= customers.Count - 1)
                btnSearchNext.Enabled = false;
            else
                btnSearchNext.Enabled = true;

            tvFeedback.Text = (currentPage + 1).ToString() + " of " + customers.Count.ToString() + " results";
        }

        /// <summary>
        /// If no view has focus, a new, unattached View stands in so the call still has a view to
        /// take a window token from.
        /// </summary>
        public static void hideSoftKeyboard(Activity activity)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)activity.GetSystemService(Activity.InputMethodService);
            View view = activity.CurrentFocus;
            if (view == null)
            {
                view = new View(activity);
            }
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, 0);
        }

        /// <summary>
        /// Walks the view tree from the given root, attaching a touch handler to every view that is
        /// not an EditText or Button, including layout containers.
        /// </summary>
        public void setupUI(View view)
        {
            // Set up touch listener for non-text box views to hide keyboard.
            if (!(view is EditText) && !(view is Button))
            {
                view.Touch += delegate (Object s, View.TouchEventArgs e)
                {
                    // Hide soft keyboard.
                    bool retVal = false;

                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        hideSoftKeyboard(this);
                        retVal = true;
                    }
                    else if (e.Event.Action == MotionEventActions.Up)
                    {
                        retVal = true;
                    }

                    // Must mark event as handled or the underlying views don't 
                    // respond to events. Also means the keyboard is not hidden if 
                    // event is not handled here.
                    e.Handled = retVal;
                };
            }

            // If a layout container, iterate over children and seed recursion.
            if (view is ViewGroup)
            {
                // Recursion goes through every container, so EditTexts and Buttons nested at any
                // depth are reached and skipped.
                for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
                {
                    View innerView = ((ViewGroup)view).GetChildAt(i);
                    // Recursive call.
                    setupUI(innerView);
                }
            }
        }

    }
}
