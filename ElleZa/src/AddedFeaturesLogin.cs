/*
 * An Android activity that signs the user in through Auth0, keeps the access token and its subject
 * in the local TokenHolder table, and asks an account server how many calls the "DL Check Service"
 * product still allows. It also opens a hardware scanner and, while resumed, listens for scan
 * broadcasts. ParseHexString turns hex card data into form fields, and PopulateDataFromForm builds
 * a driversLicense object from values such as First_DL. ProcessAAMVATransactionExternalRequest
 * sends that object to a transaction server and colours each field by the returned match flags.
 * Instance fields carry state between steps, so an account request must succeed before a
 * transaction can use userDetailsO and pca.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Auth0.OidcClient;
using IdentityModel.OidcClient;
using Android.Graphics;
using static AndroidCrossPlatform.AndroidCrossPlatform;
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Linq;
using System;
using Newtonsoft.Json.Linq;
using Android.Text.Method;
using System.Net.Http;
using System.Net;
using System.IdentityModel.Tokens.Jwt;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace ElleZa
{
    /// <summary>
    /// SingleTask keeps one instance of the activity, so the browser redirect is delivered to
    /// OnNewIntent on it rather than to a new activity. The filter matches the elleza.elleza
    /// scheme, the host taken from the auth0_domain string resource, and the
    /// /android/elleza.elleza/callback path prefix.
    /// </summary>
    [Activity(Label = "AddedFeaturesLogin", LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    [IntentFilter(
        new[] { Android.Content.Intent.ActionView },
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataScheme = "elleza.elleza",
        DataHost = "@string/auth0_domain",
        DataPathPrefix = "/android/" + "elleza.elleza" + "/callback"
    )]
    public class AddedFeaturesLogin : Auth0ClientActivity
    {
        // Parsed JSON from the last successful account response, set in ProcessUserAccountRequest
        // and passed to both transaction requests. It is null until that request has succeeded.
        private JObject userDetailsO = null;
        // Set by a login or restored from the TokenHolder table in OnCreate, and sent with every
        // server call. LogoutButtonOnClick empties it.
        private string accountToken = "";
        // Subject claim of the access token, used to name the user in account requests and in the
        // Users/{id} URL.
        private string auth0UserID = "";

        // Makes DisplayResult's logout-and-login retry run at most once for the life of the
        // activity.
        private bool triedLoggingOut = false;

        private string Domain = "login.example";
        private string ClientId = "YOUR_AUTH0_CLIENT_ID";

        // Created in OnCreate with this activity as host. LoginAsync and LogoutAsync both run
        // through it.
        private Auth0Client _auth0Client;

        private string stripeClientDetails;

        // Bound in OnCreate; writeLine appends a line to _userDetailsTextView and clearText
        // empties it, so neither can be called before OnCreate.
        private Action<string> writeLine;
        private Action clearText;

        private TextView _userDetailsTextView;

        private string accessToken;

        public Button LoginButton;

        public Button LogoutButton;

        public Button UserButton;

        public Button TestButton;

        public Button ClearButton;

        // Shown when a login or request starts, and hidden again on each completion path of the
        // request methods.
        private ProgressBar progressdialog;

        // Scanner 
        public static Android.Device.ScanDevice sm;

        // Intent action mScanReceiver is registered for in OnResume.
        private static string SCAN_ACTION = "scan.rcv.message";
        // OnResume replaces this with a fresh receiver each time, and OnPause unregisters
        // whichever instance was registered last.
        private ScanTestReceiver mScanReceiver = new ScanTestReceiver();

        // PopulateDataFromForm replaces this each time it runs, and it is serialized to JSON for
        // the transaction request.
        private AamvaHandler.DriversLicense driversLicense = new AamvaHandler.DriversLicense();

        // Parser
        public static AddedFeaturesLogin thisActivity;
        public static string currentRawData = "";
        public static string currentReadableData = "";
        // Form fields for the parsed card values; ProcessDMVScanFeedback colours them green,
        // yellow or red, and ClearText resets them to white.
        private EditText etID;
        private EditText etExpiration;
        private EditText etDOB;
        private EditText etZip;
        private EditText etState;
        private EditText etCity;
        private EditText etAddress;
        private EditText etLastName;
        private EditText etSex;
        private EditText etFirstName;
        // Show the account-wide and per-user call allowances, either from pca or from a
        // transaction response's serviceSubscriptionData.
        private EditText etAccountTotal;
        private EditText etUserTotal;
        // The first ProductCallsStatus entry whose name matches "DL Check Service", ignoring case,
        // from the last account response. It is passed to the AAMVA transaction and is null when
        // no entry matched.
        private ProductCallsStatus pca = null;

        // Hex text parsed in place of scanned data when the text view holds too little or etID is
        // empty.
        private string defaultHex = "40 0A 1E 0D 41 4E 53 49 20 36 33 36 30 34 31 30 34 30 30 30 32 44 4C 30 30 34 31 30 32 32 37 5A 4D 30 32 36 38 30 30 30 37 44 4C 44 41 51 31 32 33 34 35 36 37 0A 44 43 53 53 4D 49 54 48 0A 44 44 45 4E 0A 44 41 43 4A 41 4E 45 0A 44 44 46 4E 0A 44 41 44 4C 0A 44 44 47 4E 0A 44 43 41 43 0A 44 43 42 42 0A 44 43 44 4E 4F 4E 45 0A 44 42 44 30 33 32 36 32 30 31 38 0A 44 42 42 30 34 31 31 31 39 34 39 0A 44 42 41 30 34 31 31 32 30 32 32 0A 44 42 43 32 0A 44 41 55 30 36 34 20 69 6E 0A 44 41 59 48 5A 20 0A 44 41 47 38 20 45 58 41 4D 50 4C 45 20 53 54 52 45 45 54 0A 44 41 49 41 4E 59 54 4F 57 4E 0A 44 41 4A 4D 45 0A 44 41 4B 30 34 39 30 31 30 30 30 30 20 20 0A 44 43 46 4E 4F 4E 45 0A 44 43 47 55 53 41 0A 44 41 57 31 35 35 0A 44 41 5A 42 52 0A 44 43 4B 46 31 38 30 38 38 31 32 33 34 35 36 37 30 31 30 31 0D 5A 4D 5A 4D 41 4E 0D";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set before anything else so that code reaching the activity through the static
            // field, such as ParseHexString, finds this instance.
            thisActivity = this;

            // The client gets the activity so it can launch the browser sign-in; the domain and
            // client ID come from string resources.
            _auth0Client = new Auth0Client(new Auth0ClientOptions
            {
                Domain = GetString(Resource.String.auth0_domain),
                ClientId = GetString(Resource.String.auth0_client_id)
            }, this);

            // Set our view from the layout resource
            SetContentView(Resource.Layout.activity_login);

            progressdialog = FindViewById<ProgressBar>(Resource.Id.progressdialog);

            LoginButton = FindViewById<Button>(Resource.Id.LoginButton);
            LogoutButton = FindViewById<Button>(Resource.Id.LogoutButton);
            UserButton = FindViewById<Button>(Resource.Id.UserButton);
            TestButton = FindViewById<Button>(Resource.Id.TestButton);
            ClearButton = FindViewById<Button>(Resource.Id.ClearButton);

            etID = FindViewById<EditText>(Resource.Id.etID);
            etExpiration = FindViewById<EditText>(Resource.Id.etExpiration);
            etDOB = FindViewById<EditText>(Resource.Id.etDOB);
            etZip = FindViewById<EditText>(Resource.Id.etZip);
            etState = FindViewById<EditText>(Resource.Id.etState);
            etCity = FindViewById<EditText>(Resource.Id.etCity);
            etAddress = FindViewById<EditText>(Resource.Id.etAddress);
            etLastName = FindViewById<EditText>(Resource.Id.etLastName);
            etSex = FindViewById<EditText>(Resource.Id.etSex);
            etFirstName = FindViewById<EditText>(Resource.Id.etFirstName);
            etAccountTotal = FindViewById<EditText>(Resource.Id.etAccountTotal);
            etUserTotal = FindViewById<EditText>(Resource.Id.etUserTotal);


            LoginButton.Click += LoginButtonOnClick;
            LogoutButton.Click += LogoutButtonOnClick;
            UserButton.Click += UserButtonOnClick;
            TestButton.Click += TestButtonOnClick;
            ClearButton.Click += ClearButtonOnClick;

            _userDetailsTextView = FindViewById<TextView>(Resource.Id.userDetailsTextView);
            _userDetailsTextView.MovementMethod = new ScrollingMovementMethod();

            _userDetailsTextView.Click += _userDetailsTextViewOnClick;

            // Each call appends the text plus a newline, so successive messages stack in the
            // scrolling view.
            writeLine = s => _userDetailsTextView.Text += s + "\n";
            clearText = () => _userDetailsTextView.Text = "";

            // The spinner stays hidden until a login or request starts.
            progressdialog.Visibility = ViewStates.Invisible;

            // Check if user is already logged in
            var accountTokens = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.AccountToken)).ToList();
            // Only the first stored AccountToken row is used. Its value is restored whether or not
            // it has expired, but the Login button is hidden only while it is still valid.
            if (accountTokens.Count > 0)
            {
                accountToken = accountTokens[0].Value;

                if (accountTokens[0].ExpirationDateTime > DateTime.Now)
                {
                    LoginButton.Visibility = ViewStates.Invisible;
                }
            }

            // Runs after the account token check, so an expired user ID row makes Login visible
            // again even when a valid account token hid it.
            var auth0Tokens = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.Auth0UserIDToken)).ToList();
            if (auth0Tokens.Count > 0)
            {
                auth0UserID = auth0Tokens[0].Value; ;

                if (auth0Tokens[0].ExpirationDateTime <= DateTime.Now)
                {
                    LoginButton.Visibility = ViewStates.Visible;
                }
            }

            // Try scanner initialization if on
            try
            {
                // All scanner setup sits in a try block whose catch does nothing. On a device
                // where ScanDevice cannot be created, sm keeps its earlier value, null on first
                // launch, and OnResume's inner catch absorbs the resulting error.
                sm = new Android.Device.ScanDevice();
                sm.SetOutScanMode(0);
                sm.ScanLaserMode = 8;

                // OpenScan is called only when the scanner reports it is not already open, which
                // avoids a second open on the shared static instance.
                if (!sm.IsScanOpened)
                {
                    sm.OpenScan();
                }
            }
            catch (Exception e)
            {

            }
        }

        // Registers the scan receiver each time the activity returns to the foreground, pairing
        // with the unregister in OnPause.
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                mScanReceiver = new ScanTestReceiver();
                var Sfilter = new IntentFilter();
                Sfilter.AddAction(SCAN_ACTION);
                RegisterReceiver(mScanReceiver, Sfilter);


                // This nested try keeps a scanner failure, including a null sm, from reaching the
                // outer catch, which would finish the activity.
                try
                {
                    if (!sm.IsScanOpened)
                    {
                        sm.OpenScan();
                    }
                }
                catch (Exception ex)
                {

                }
            }

            catch (Exception e)
            {
                // Reached only when receiver setup itself fails. The error is logged with the
                // message as its tag, and the activity closes.
                Android.Util.Log.Error(e.Message, e.Message.ToString());
                this.Finish();
            }
        }
        // Unregisters the receiver added in OnResume; an exception, such as when registration had
        // failed, is ignored.
        protected override void OnPause()
        {
            base.OnPause();
            try
            {
                this.UnregisterReceiver(mScanReceiver);
            }
            catch (Exception ex)
            {
            }
        }

        // The spinner is shown here; GetAccountsToken hides it on a login error, and
        // ProcessUserAccountRequest hides it on its completion paths.
        async void LoginButtonOnClick(object sender, EventArgs eventArgs)
        {
            clearText();

            writeLine("Starting login...");

            progressdialog.Visibility = ViewStates.Visible;

            await GetAccountsToken();
        }

        // Signs in, stores the token and user ID, fetches the account's allowances without running
        // a transaction, then signs in again and passes that result to DisplayResult.
        async public Task GetAccountsToken()
        {
            // The anonymous object adds an audience parameter to the authorize request, asking for
            // an access token meant for that API.
            var loginResult = await _auth0Client.LoginAsync(new { audience = "https://api.example" });

            if (loginResult.IsError)
            {
                writeLine(loginResult.Error);
                progressdialog.Visibility = ViewStates.Invisible;
                return;
            }

            // The token is only decoded here, to read its Subject (the sub claim) as the user ID.
            var jwtSecurityTokenHandler = new JwtSecurityTokenHandler();
            var jwtSecurityToken = jwtSecurityTokenHandler.ReadJwtToken(loginResult.AccessToken);

            accountToken = loginResult.AccessToken;
            auth0UserID = jwtSecurityToken.Subject;

            // Keeps one row per service name: the first AccountToken row is updated if present,
            // otherwise a new one is inserted. Its expiry comes from the login result, converted
            // to UTC.
            var accountTokenList = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.AccountToken)).ToList();
            if (accountTokenList.Count == 0)
            {
                TokenHolder accountTokenObj = new TokenHolder();
                accountTokenObj.ServiceName = nameof(JwtTokenName.AccountToken);
                accountTokenObj.Value = accountToken;
                accountTokenObj.CreatedDateTime = DateTime.Now;
                accountTokenObj.ExpirationDateTime = loginResult.AccessTokenExpiration.UtcDateTime;
                HomeActivity.dbConnection.Insert(accountTokenObj);
                // This toast appears only on the insert path, that is, the first time a token is
                // stored.
                Toast.MakeText(this, accountToken, ToastLength.Short).Show();
            }
            else
            {
                accountTokenList[0].Value = accountToken;
                accountTokenList[0].CreatedDateTime = DateTime.Now;
                accountTokenList[0].ExpirationDateTime = loginResult.AccessTokenExpiration.UtcDateTime;
                HomeActivity.dbConnection.Update(accountTokenList[0]);
            }

            // The user ID row follows the same insert-or-update rule, but its expiry is the JWT's
            // ValidTo instead of the login result's expiry.
            var auth0UserIDList = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.Auth0UserIDToken)).ToList();
            if (auth0UserIDList.Count == 0)
            {
                TokenHolder auth0UserIDObj = new TokenHolder();
                auth0UserIDObj.ServiceName = nameof(JwtTokenName.Auth0UserIDToken);
                auth0UserIDObj.Value = auth0UserID;
                auth0UserIDObj.CreatedDateTime = DateTime.Now;
                auth0UserIDObj.ExpirationDateTime = jwtSecurityToken.ValidTo;
                HomeActivity.dbConnection.Insert(auth0UserIDObj);
                Toast.MakeText(this, auth0UserID, ToastLength.Short).Show();
            }
            else
            {
                auth0UserIDList[0].Value = auth0UserID;
                auth0UserIDList[0].CreatedDateTime = DateTime.Now;
                auth0UserIDList[0].ExpirationDateTime = jwtSecurityToken.ValidTo;
                HomeActivity.dbConnection.Update(auth0UserIDList[0]);
            }

            // false fills etUserTotal and etAccountTotal without spending a transaction, so a user
            // with no checks run yet can still see the account figures.
            await ProcessUserAccountRequest(false);

            // This second sign-in result, not the first, sets the button states and triggers the
            // one-time retry in DisplayResult.
            var loginResult2 = await _auth0Client.LoginAsync(new { audience = "https://api.example" });

            DisplayResult(loginResult2);
        }

        // Deletes only the first row for each of AccountToken, ProductToken and TransactionToken.
        // The Auth0UserIDToken row is kept.
        public void ClearTokens()
        {
            List<TokenHolder> tokensAccount = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.AccountToken)).ToList();
            if (tokensAccount.Count != 0)
            {
                HomeActivity.dbConnection.Delete(tokensAccount[0]);
            }

            List<TokenHolder> tokensProduct = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.ProductToken)).ToList();
            if (tokensProduct.Count != 0)
            {
                HomeActivity.dbConnection.Delete(tokensProduct[0]);
            }

            List<TokenHolder> tokensTransaction = HomeActivity.dbConnection.Table<TokenHolder>().Where(t => t.ServiceName == nameof(JwtTokenName.TransactionToken)).ToList();
            if (tokensTransaction .Count != 0)
            {
                HomeActivity.dbConnection.Delete(tokensTransaction[0]);
            }
        }

        async void LogoutButtonOnClick(object sender, EventArgs e)
        {
            clearText();

            writeLine("Starting logout...");

            // Local tokens are removed before awaiting LogoutAsync, so they are gone even if the
            // browser logout does not complete.
            ClearTokens();
            accountToken = "";

            var result = await _auth0Client.LogoutAsync();

            accessToken = null;

            writeLine(result.ToString());
        }

        // The button hides itself to stop repeat taps. A successful transaction response shows it
        // again, and so does UserButtonOnClick when the check returns Untested.
        async void TestButtonOnClick(object sender, EventArgs e)
        {
            TestButton.Visibility = ViewStates.Invisible;
            progressdialog.Visibility = ViewStates.Visible;
            await ProcessUserAccountRequest(true);
        }

        // Works as a two-step clear. With a first name in the form, it only clears the form. With
        // etFirstName empty, it deletes every TokenHolder row for every service, including the
        // user ID.
        async void ClearButtonOnClick(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(etFirstName.Text))
            {
                List<TokenHolder> tokensTransaction = HomeActivity.dbConnection.Table<TokenHolder>().ToList();
                for (int i = 0; i < tokensTransaction.Count; i++)
                {
                    HomeActivity.dbConnection.Delete(tokensTransaction[i]);
                }
            }
            else
            {
                ClearText();
            }
        }

        // Text longer than 20 characters is offered for sharing; the message/rfc822 type limits
        // the chooser to email-capable apps.
        async void _userDetailsTextViewOnClick(object sender, EventArgs e)
        {
            if (_userDetailsTextView.Text.Length > 20)
            {
                var email = new Intent(Intent.ActionSend);
                email.PutExtra(Intent.ExtraSubject, "Raw Data");
                email.PutExtra(Intent.ExtraText, string.Join("", new string[] { _userDetailsTextView.Text }));
                email.SetType("message/rfc822");
                this.StartActivity(Intent.CreateChooser(email, "Send email..."));
            }
        }

        // Makes a blocking WebClient GET to Users/{auth0UserID} with the account token as a Bearer
        // header. It then parses the productCallsStatus array, so it should not run on the UI
        // thread.
        public void GetUserDetails()
        {
            WebClient client = new WebClient();

            client.Headers.Clear();

            client.Headers.Add(HttpRequestHeader.Authorization, string.Format("Bearer {0}", accountToken));

            string strJSON = client.DownloadString(String.Format("https://api.example/Users/{0}", auth0UserID));

            JObject userDetailsJO = JObject.Parse(strJSON);

            ProductCallsStatus[] allowedCalls = JsonConvert.DeserializeObject<ProductCallsStatus[]>(userDetailsJO["productCallsStatus"].ToString());

            string product = "DL Check Service";

            if (allowedCalls != null)
            {
            }
        }

        // Resets the ten card fields to empty text and a white background. etAccountTotal and
        // etUserTotal are left as they are.
        public void ClearText()
        {
            etID.Text = "";
            etExpiration.Text = "";
            etDOB.Text = "";
            etZip.Text = "";
            etState.Text = "";
            etCity.Text = "";
            etAddress.Text = "";
            etLastName.Text = "";
            etSex.Text = "";
            etFirstName.Text = "";

            etID.SetBackgroundColor(Android.Graphics.Color.White);
            etExpiration.SetBackgroundColor(Android.Graphics.Color.White);
            etDOB.SetBackgroundColor(Android.Graphics.Color.White);
            etZip.SetBackgroundColor(Android.Graphics.Color.White);
            etState.SetBackgroundColor(Android.Graphics.Color.White);
            etCity.SetBackgroundColor(Android.Graphics.Color.White);
            etAddress.SetBackgroundColor(Android.Graphics.Color.White);
            etLastName.SetBackgroundColor(Android.Graphics.Color.White);
            etSex.SetBackgroundColor(Android.Graphics.Color.White);
            etFirstName.SetBackgroundColor(Android.Graphics.Color.White);
        }


        // On an error it writes the message and, once per activity, calls the logout and login
        // handlers. Both are async void and not awaited, so the login starts before the logout has
        // finished.
        void DisplayResult(LoginResult loginResult)
        {
            if (loginResult.IsError)
            {
                writeLine(loginResult.Error);
                if (!triedLoggingOut)
                {
                    LogoutButtonOnClick(null, null);
                    LoginButtonOnClick(null, null);
                    triedLoggingOut = true;
                }
                return;
            }

            // A successful sign-in swaps Login for Logout and refreshes the token and user ID from
            // this result.
            LoginButton.Visibility = ViewStates.Invisible;
            LogoutButton.Visibility = ViewStates.Visible;

            var jwtSecurityTokenHandler = new JwtSecurityTokenHandler();
            var jwtSecurityToken = jwtSecurityTokenHandler.ReadJwtToken(loginResult.AccessToken);

            accountToken = loginResult.AccessToken;
            auth0UserID = jwtSecurityToken.Subject;
        }

        // This overload just replaces the text view with the given text, which ParseHexString uses
        // to show the hex it parsed.
        public void DisplayResult(string hexText)
        {
            _userDetailsTextView.Text = hexText;
        }

        // The text view content is sent as the raw data. Empty text or fewer than 90 characters
        // falls back to defaultHex, which is parsed first to fill the form. For example, "Starting
        // login..." (17 characters) is replaced, while a long account response would be sent as
        // is.
        async void UserButtonOnClick(object sender, EventArgs e)
        {
            string rawData = _userDetailsTextView.Text;

            if (String.IsNullOrEmpty(rawData) || rawData.Length < 90)
            {
                rawData = defaultHex;
                ParseHexString(rawData);
            }

            SendDataToServer sendData = new SendDataToServer();
            SendDataToServer.DMVCheckValidity returnValue = await sendData.DMVCheckStatus(rawData);

            // When the response succeeded, TestButton becomes visible only for Untested. Tested,
            // Invalid and any other value hide it. When it did not succeed, the same toasts appear
            // but the button is left as it was.
            if (sendData.responseSuccess)
            {
                RunOnUiThread(() => {

                    if (returnValue == SendDataToServer.DMVCheckValidity.Tested)
                    {
                        TestButton.Visibility = ViewStates.Invisible;
                        Toast.MakeText(this, "Existing", ToastLength.Long).Show();
                    }
                    else if (returnValue == SendDataToServer.DMVCheckValidity.Untested)
                    {
                        TestButton.Visibility = ViewStates.Visible;
                        Toast.MakeText(this, "New", ToastLength.Long).Show();
                    }
                    else if (returnValue == SendDataToServer.DMVCheckValidity.Invalid)
                    {
                        TestButton.Visibility = ViewStates.Invisible;
                        Toast.MakeText(this, "Unsupported", ToastLength.Long).Show();
                    }
                    else
                    {
                        TestButton.Visibility = ViewStates.Invisible;
                        Toast.MakeText(this, "Error", ToastLength.Long).Show();
                    }
                });
            }
            else
            {
                RunOnUiThread(() => {
                    if (returnValue == SendDataToServer.DMVCheckValidity.Tested)
                    {
                        Toast.MakeText(this, "Existing", ToastLength.Long).Show();
                    }
                    else if (returnValue == SendDataToServer.DMVCheckValidity.Untested)
                    {
                        Toast.MakeText(this, "New", ToastLength.Long).Show();
                    }
                    else if (returnValue == SendDataToServer.DMVCheckValidity.Invalid)
                    {
                        Toast.MakeText(this, "Unsupported", ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(this, "Error", ToastLength.Long).Show();
                    }
                });
            }
        }

        // Hands the redirect URI to ActivityMediator, which the Auth0 browser flow listens on to
        // complete a pending LoginAsync or LogoutAsync.
        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ActivityMediator.Instance.Send(intent.DataString);
        }

        // run transaction is true if user checks DL ... needed to allow first time invalid user to be able to see account details. 
        public async Task ProcessUserAccountRequest(bool runTransaction)
        {
            // Fetches the account for the current token and user ID. On failure it only toasts the
            // server text and hides the spinner.
            SendDataToSubscription sendData = new SendDataToSubscription();
            await sendData.GetUserAccountInfo(accountToken, auth0UserID);

            if (sendData.responseSuccess)
            {
                RunOnUiThread(() =>
                    _userDetailsTextView.Text = "Successful Response from Account Server : \n\n" + sendData.ResponseFromServer

                );

                // Check whether they can run this product

                userDetailsO = JObject.Parse(sendData.ResponseFromServer);

                ProductCallsStatus[] allowedCalls = JsonConvert.DeserializeObject<ProductCallsStatus[]>(userDetailsO["productCallsStatus"].ToString());

                string product = "DL Check Service";
                if (allowedCalls != null)
                {
                    // Array.Find returns the first case-insensitive name match, or null, which
                    // skips the allowance check.
                    pca = Array.Find(allowedCalls, p => p.ProductName.Equals(product, StringComparison.InvariantCultureIgnoreCase));

                    if (pca != null)
                    {
                        // Either allowance above zero lets the request go on. For example, a null
                        // user limit with an account limit of 5 passes, while 0 and 0 (or null and
                        // 0) neither run a transaction nor update the totals.
                        if ((pca.UserMaxAllowedCalls.HasValue && pca.UserMaxAllowedCalls.Value > 0) || (pca.AccountMaxAllowedCalls.HasValue && pca.AccountMaxAllowedCalls.Value > 0))
                        {
                            // run subscription transaction for account / product validity
                            if (runTransaction) await ProcessAAMVATransactionExternalRequest();
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    if (pca.UserMaxAllowedCalls.HasValue) etUserTotal.Text = pca.UserMaxAllowedCalls.Value.ToString();
                                    if (pca.AccountMaxAllowedCalls.HasValue) etAccountTotal.Text = pca.AccountMaxAllowedCalls.Value.ToString();
                                    
                                    progressdialog.Visibility = ViewStates.Invisible;
                                });
                            }
                        }
                    }
                }
                // Runs in every success case, so the response text is shown and the spinner hidden
                // even when no product matched or the allowances were zero.
                RunOnUiThread(() =>
                {
                    _userDetailsTextView.Text = "Successful Response from Account Server : \n\n" + sendData.ResponseFromServer;
                    progressdialog.Visibility = ViewStates.Invisible;
                });
            }
            else
            {
                RunOnUiThread(() => {
                    Toast.MakeText(this, "User Account Error : " + sendData.ResponseFromServer , ToastLength.Short).Show();
                    progressdialog.Visibility = ViewStates.Invisible;
                });
            }
        }

        // Sends userDetailsO as-is, so it carries null unless ProcessUserAccountRequest succeeded
        // earlier. Success and failure each end in a toast only.
        public async Task ProcessEVSTransactionExternalRequest()
        {
            SendDataToSubscription sendData = new SendDataToSubscription();
            await sendData.SendEVSTransactionExternalRequest(accountToken, userDetailsO);

            if (sendData.responseSuccess)
            {
                RunOnUiThread(() => {
                    Toast.MakeText(this, "Successful Response from TransactionServer : \n\n" + sendData.ResponseFromServer, ToastLength.Short).Show();
                });
            }
            else
            {
                RunOnUiThread(() => {
                    Toast.MakeText(this, "Transaction Error : " + sendData.ResponseFromServer, ToastLength.Short).Show();
                });
                
            }
        }

        // Runs one card check: fill the form, serialize the license, send it with the account
        // details and pca, then show the per-field results.
        public async Task ProcessAAMVATransactionExternalRequest()
        {
            SendDataToSubscription sendData = new SendDataToSubscription();

            // An empty etID means no card has been parsed yet, so the sample hex is parsed to give
            // the request something to send.
            if (String.IsNullOrEmpty(etID.Text))
            {
                ParseHexString(defaultHex);
            }
            // Rebuilds driversLicense from the parsed values, not from the EditTexts, so edits
            // typed into the form are not sent. The assignments happen before its first await, so
            // the object is complete by the time it is serialized below.
            PopulateDataFromForm("");

            

            string strDL = JsonConvert.SerializeObject(driversLicense);
            _userDetailsTextView.Text = strDL;

            await sendData.SendAAMVATransactionExternalRequest(accountToken, userDetailsO, strDL,pca);

            if (sendData.responseSuccess)
            {
                // This substring check comes before deserializing, so a response containing it
                // returns after a toast and the spinner stays visible.
                if (sendData.ResponseFromServer.Contains("Not supported state"))
                {
                    Toast.MakeText(this, "Not supported State", ToastLength.Long).Show();
                    return;
                }
                else
                {
                    // The result and allowance updates run on the UI thread. The spinner is hidden
                    // and TestButton shown again so another check can be run.
                    DMVScanReturnHolder drsHolder = (DMVScanReturnHolder)JsonConvert.DeserializeObject<DMVScanReturnHolder>(sendData.ResponseFromServer);
                    RunOnUiThread(() => {
                        ProcessDMVScanFeedback(drsHolder.checkResult);


                        if (drsHolder.serviceSubscriptionData != null)
                        {
                            if (drsHolder.serviceSubscriptionData.userMaxAllowedCalls.HasValue) etUserTotal.Text = drsHolder.serviceSubscriptionData.userMaxAllowedCalls.Value.ToString();
                            if (drsHolder.serviceSubscriptionData.accountMaxAllowedCalls.HasValue) etAccountTotal.Text = drsHolder.serviceSubscriptionData.accountMaxAllowedCalls.Value.ToString();
                        }

                        if (drsHolder.checkResult != null) Toast.MakeText(this, drsHolder.checkResult.numberOfRepeats.ToString() + " Successful Response from TransactionServer : \n\n" + sendData.ResponseFromServer, ToastLength.Short).Show();
                        progressdialog.Visibility = ViewStates.Invisible;
                        TestButton.Visibility = ViewStates.Visible;

                    });
                }


            }
            else
            {
                RunOnUiThread(() => {
                    Toast.MakeText(this, "Transaction Error : " + sendData.ResponseFromServer, ToastLength.Short).Show();
                    progressdialog.Visibility = ViewStates.Invisible;
                });

            }
        }

        // A null result only shows a toast and leaves the field colours unchanged. Otherwise each
        // flag colours its field green when true and red when false or null.
        public void ProcessDMVScanFeedback(DMVScanResult scanResult)
        {
            if (scanResult == null)
            {
                Toast.MakeText(this, "Unable to successfully run card.", ToastLength.Short).Show();
                return;
            }

            // nulls no flag given.
            if (scanResult.driversLicenseNumberMatchIndicator.HasValue && scanResult.driversLicenseNumberMatchIndicator.Value == true) etID.SetBackgroundColor(Android.Graphics.Color.Green);
            else etID.SetBackgroundColor(Android.Graphics.Color.Red);

            if (scanResult.driversLicenseExpirationDateMatchIndicator.HasValue && scanResult.driversLicenseExpirationDateMatchIndicator.Value == true) etExpiration.SetBackgroundColor(Android.Graphics.Color.Green);
            else etExpiration.SetBackgroundColor(Android.Graphics.Color.Red);

            if (scanResult.personBirthDateMatchIndicator.HasValue && scanResult.personBirthDateMatchIndicator.Value == true) etDOB.SetBackgroundColor(Android.Graphics.Color.Green);
            else etDOB.SetBackgroundColor(Android.Graphics.Color.Red);

            if (scanResult.addressZip5MatchIndicator.HasValue && scanResult.addressZip5MatchIndicator.Value == true) etZip.SetBackgroundColor(Android.Graphics.Color.Green);
            else etZip.SetBackgroundColor(Android.Graphics.Color.Red);

            if (scanResult.addressStateCodeMatchIndicator.HasValue && scanResult.addressStateCodeMatchIndicator.Value == true) etState.SetBackgroundColor(Android.Graphics.Color.Green);
            else etState.SetBackgroundColor(Android.Graphics.Color.Red);

            if (scanResult.addressCityMatchIndicator.HasValue && scanResult.addressCityMatchIndicator.Value == true) etCity.SetBackgroundColor(Android.Graphics.Color.Green);
            else etCity.SetBackgroundColor(Android.Graphics.Color.Red);

            if (scanResult.addressLine1MatchIndicator.HasValue && scanResult.addressLine1MatchIndicator.Value == true) etAddress.SetBackgroundColor(Android.Graphics.Color.Green);
            else etAddress.SetBackgroundColor(Android.Graphics.Color.Red);

            // Names are checked in two passes: fuzzy true gives yellow and anything else red, then
            // exact true overrides with green. Fuzzy false with exact true ends green, and fuzzy
            // true with exact false stays yellow.
            if (scanResult.personFirstNameFuzzyPrimaryMatchIndicator.HasValue && scanResult.personFirstNameFuzzyPrimaryMatchIndicator.Value == true) etFirstName.SetBackgroundColor(Android.Graphics.Color.Yellow);
            else etFirstName.SetBackgroundColor(Android.Graphics.Color.Red);
            if (scanResult.personFirstNameExactMatchIndicator.HasValue && scanResult.personFirstNameExactMatchIndicator.Value == true) etFirstName.SetBackgroundColor(Android.Graphics.Color.Green);

            if (scanResult.personLastNameFuzzyPrimaryMatchIndicator.HasValue && scanResult.personLastNameFuzzyPrimaryMatchIndicator.Value == true) etLastName.SetBackgroundColor(Android.Graphics.Color.Yellow);
            else etLastName.SetBackgroundColor(Android.Graphics.Color.Red);
            if (scanResult.personLastNameExactMatchIndicator.HasValue && scanResult.personLastNameExactMatchIndicator.Value == true) etLastName.SetBackgroundColor(Android.Graphics.Color.Green);

            if (scanResult.personSexCodeMatchIndicator.HasValue && scanResult.personSexCodeMatchIndicator.Value == true) etSex.SetBackgroundColor(Android.Graphics.Color.Green);
            else etSex.SetBackgroundColor(Android.Graphics.Color.Red);
        }

        // Copies values such as First_DL and Dl_DL into a fresh license object, then writes ten of
        // them to the form.
        public async void PopulateDataFromForm(string rawData)
        {
            driversLicense = new AamvaHandler.DriversLicense();

            driversLicense.FirstName = First_DL;
            driversLicense.MiddleName = Mid_DL;
            driversLicense.LastName = Last_DL;
            driversLicense.Address = Addr_DL;
            driversLicense.Address2 = Addr2_DL;
            driversLicense.Expiration = Exp_DL;
            driversLicense.DocumentIssueDate = DocIssDate_DL;
            driversLicense.DLNumber = Dl_DL;
            driversLicense.City = City_DL;
            driversLicense.ZipCode = Zip_DL;
            driversLicense.AddressState = State_DL;

            // The issuing state comes from IsoBin.Lookup on IsoBin_DL, while AddressState is
            // copied directly.
            string issuedState = IsoBin.Lookup(IsoBin_DL);

            driversLicense.IssuedState = issuedState;
            // Year and month-day strings are joined with no separator. For example, "1980" and
            // "0412" give "19800412".
            driversLicense.DateOfBirth = DobYear_DL + DobMMDD_DL;
            driversLicense.EyeColor = Eye_DL;
            driversLicense.Height = Height_DL;
            driversLicense.Weight = Wt_DL;
            driversLicense.Title = Title_DL;
            driversLicense.Sex = Sex_DL;

            etID.Text = driversLicense.DLNumber;
            etExpiration.Text = driversLicense.Expiration;
            etDOB.Text = driversLicense.DateOfBirth;
            etZip.Text = driversLicense.ZipCode;
            etState.Text = driversLicense.AddressState;
            etCity.Text = driversLicense.City;
            etAddress.Text = driversLicense.Address;
            etLastName.Text = driversLicense.LastName;
            etSex.Text = driversLicense.Sex;
            etFirstName.Text = driversLicense.FirstName;
            // Awaited last, after the form is filled, and it copies whatever rawData was passed to
            // the clipboard, which is an empty string when called from the transaction path.
            await Clipboard.SetTextAsync(rawData);
        }
        // Turns space-separated hex into bytes, passes them to AndroidOSInitialization, then
        // clears and refills the form and shows the hex text.
        public void ParseHexString(string rawData)
        {
            byte[] buffer = new byte[2000];
            string AAAA;

            byte[] rawByteData = ContactDetailsActivity.HexStringToByteArray(rawData);

            // The 2000-byte buffer is resized to the exact decoded length before the copy, so
            // AndroidOSInitialization gets no trailing zero bytes.
            Array.Resize(ref buffer, rawByteData.Length);

            Array.Copy(rawByteData, buffer, rawByteData.Length);

            AAAA = ContactDetailsActivity.To_ASCII_Str_Null2Space(rawByteData);

            // Runs on the byte copy before the form is cleared and refilled.
            int intReturn = AndroidOSInitialization(buffer);

            // These calls go through the static thisActivity, the most recently created instance,
            // rather than through this.
            thisActivity.ClearText();
            thisActivity.PopulateDataFromForm(rawData);

            // Leaves the hex in the text view, so a later UserButton click (90 or more characters)
            // sends this same hex.
            thisActivity.DisplayResult(rawData);
        }
    }
}
