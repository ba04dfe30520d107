/*
 * Lets the user set, change or clear a tag (an alert code, a note and an optional expiration date)
 * on one customer. OnCreate loads that customer's status row and customer record from the shared
 * SQLite connection on HomeActivity. It then fills the tag spinner either from the local AlertCode
 * table or, when the stored device settings enable the network, from a server request run in a
 * background task. Spinner selection sets currentAlertCode, which Save writes to the local tables
 * and, when networked, also sends to the server. Background tasks post screen work through
 * RunOnUiThread and check exitedActivity first, and a timer refreshes the title bar while the
 * screen is resumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using SQLite.Net;

using Xamarin.Essentials;

using Android.Views;
using Android.Views.InputMethods;
using System.Threading.Tasks;
using System.Timers;
using BrabeNex;
using Newtonsoft.Json;
using Android.Util;

namespace ElleZa
{
	[Activity(Label = "Edit Tag", Theme = "@android:style/Theme.Light.NoTitleBar")]
	public class TagEditorActivity : Activity
	{
		TextView tvTime;
		TextView tvBattery;
		ImageView ivWifi;
		ImageView ivBattery;
		/// <summary>
		/// Read from the "CustomerID" intent extra; it is the key in every CustStatus and Customer
		/// update this screen makes.
		/// </summary>
		string customerID = "";
		/// <summary>
		/// Together with customerID it picks a single Customer row; when it is empty, saves leave
		/// the Customer table untouched.
		/// </summary>
		string addDateTime = "";
		TokenTitleBar newTitleBar;
		Spinner spinnerTagEditTag;
		/// <summary>
		/// Backs the spinner entries: list index i matches spinner position i + 1, because position
		/// 0 always holds a blank entry.
		/// </summary>
		List<AlertCode> alertCodes;
		EditText etTagEditNote;
		CustStatus custStatus;
		Customer customer;
		/// <summary>
		/// Null means the blank entry is selected, so saving clears the tag instead of writing one.
		/// </summary>
		AlertCode currentAlertCode;
		LinearLayout llBody;
		/// <summary>
		/// Set true only when the first Device row's NetConnect parses as true; it decides which
		/// path the Save button takes.
		/// </summary>
		public bool ConnectedToNetwork = false;
		LinearLayout llTagEditorDate;
		RadioButton rbNoExpiration;
		RadioButton rbHasExpiration;
		Button changeExpiration;
		TextView tvExpirationDate;
		/// <summary>
		/// Starts one year ahead; when "no expiration" is chosen, the save methods move it about
		/// 1000 years ahead.
		/// </summary>
		DateTime expirationDate;
		Button btnLastNameTagList;
		/// <summary>
		/// The first Device row, or null when the Device table is empty; the network methods read
		/// its address, login and key.
		/// </summary>
		Device newDevice;
		bool exitedActivity = false;
		/// <summary>
		/// Shared by every background task; each task assigns a new instance before showing it, and
		/// later callbacks hide the one held at that moment.
		/// </summary>
		ProgressDialog progressdialog;
		/// <summary>
		/// Extra key used for the customer id in the result intent returned to the caller.
		/// </summary>
		public static string CUSTOMER_ID = "CUSTOMER_ID";
		private System.Timers.Timer titleBarTimer;

		protected override void OnCreate(Bundle savedInstanceState)
		{

			base.OnCreate(savedInstanceState);
			
			Window.AddFlags(WindowManagerFlags.KeepScreenOn);
			Window.ClearFlags(WindowManagerFlags.DimBehind);

			customerID = Intent.GetStringExtra("CustomerID");
			addDateTime = Intent.GetStringExtra("AddDate");
			custStatus = null;

			// Only an exact single match is used, so zero rows or duplicate rows leave custStatus
			// null.
			var custStatusLoc = HomeActivity.dbConnection.Table<CustStatus>().Where(v => v.CustomerID.Equals(customerID));
			if (custStatusLoc.Count() == 1)
			{
				custStatus = custStatusLoc.ElementAt(0);
			}
			customer = null;
			// Both CustomerID and AddDate must match, and again only a single match is kept.
			var customerLoc = HomeActivity.dbConnection.Table<Customer>().Where(v => v.CustomerID.Equals(customerID) 
			&& v.AddDate.Equals(addDateTime));
			if (customerLoc.Count() == 1)
			{
				customer = customerLoc.ElementAt(0);
			}
			SetContentView(Resource.Layout.activity_tag_editor);

			
			tvTime = FindViewById<TextView>(Resource.Id.tvTime);
			tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
			ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
			ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

			newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

			titleBarTimer = new System.Timers.Timer();
			// This will update the title bar every ten seconds
			titleBarTimer.Interval = 10 * 1000;
			// Elapsed runs on a thread-pool thread, so the update is posted to the UI thread; the
			// timer is started in OnResume, not here.
			titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

			etTagEditNote = FindViewById<EditText>(Resource.Id.etTagEditNote);

			Button btnSave = FindViewById<Button>(Resource.Id.btnSave);
			// The network path calls SaveLocalTag too, so the local tables are written either way.
			btnSave.Click += (a, b) => {
				if (!ConnectedToNetwork)
				{
					SaveLocalTag();
				}
				else {
					try
					{
						SaveTagToNetwork();
					}
					catch (System.Exception ex)
					{
						ShowMessage(ex.Message);
					}
				}
				
			};

			// Closes without setting a result, so nothing is written.
			Button btnClear = FindViewById<Button>(Resource.Id.btnClear);
			btnClear.Click += (a, b) => {
				try
				{
					hideSoftKeyboard(this);
					Finish();
				}
				catch (System.Exception ex)
				{
					ShowMessage(ex.Message);
				}
			};

			Button btnClearTag = FindViewById<Button>(Resource.Id.btnClearTag);
			btnClearTag.Click += (a, b) => {
				try
				{
					hideSoftKeyboard(this);
					// Position 0 is the blank entry; when the selection actually changes,
					// spinnerTag_ItemSelected sees no dash and sets currentAlertCode to null.
					spinnerTagEditTag.SetSelection(0);
					etTagEditNote.Text = "";
				}
				catch (System.Exception ex)
				{
					ShowMessage(ex.Message);
				}
			};

			

			tvExpirationDate = FindViewById<TextView>(Resource.Id.tvExpirationDate);
			// Default expiration: today plus 365 days, for example 03 / 10 of one year becomes 03
			// / 10 of the next (or 03 / 09 across a leap day).
			expirationDate = DateTime.Now + new TimeSpan(365,0,0,0);
			tvExpirationDate.Text = expirationDate.ToString("MM / dd / yyyy");
			changeExpiration = FindViewById<Button>(Resource.Id.changeExpiration);
			changeExpiration.Click += (a, b) => {
				try
				{
					hideSoftKeyboard(this);
					var datePicker = DatePickerFragment.NewInstance(delegate (DateTime time)
					{
						expirationDate = time;
						tvExpirationDate.Text = expirationDate.ToString("MM / dd / yyyy");

					});
					// The picker is given the current expiration before it is shown; its callback
					// writes the chosen date back to the field and the label.
					DatePickerFragment.currently = expirationDate;
					datePicker.Show(FragmentManager, DatePickerFragment.TAG);
				}
				catch (System.Exception ex)
				{
					ShowMessage(ex.Message);
				}
			};
			llTagEditorDate = FindViewById<LinearLayout>(Resource.Id.llTagEditorDate);
			// The date row stays hidden until "has expiration" is picked, or until
			// checkCustomerForExistingTag finds a real expiration.
			llTagEditorDate.Visibility = ViewStates.Gone;
			rbNoExpiration = FindViewById<RadioButton>(Resource.Id.rbNoExpiration);
			rbNoExpiration.Click += (a, b) => {
				try
				{
					hideSoftKeyboard(this);
					llTagEditorDate.Visibility = ViewStates.Gone;
				}
				catch (System.Exception ex)
				{
					ShowMessage(ex.Message);
				}
			};
			rbHasExpiration = FindViewById<RadioButton>(Resource.Id.rbHasExpiration);
			rbHasExpiration.Click += (a, b) => {
				try
				{
					hideSoftKeyboard(this);
					llTagEditorDate.Visibility = ViewStates.Visible;
				}
				catch (System.Exception ex)
				{
					ShowMessage(ex.Message);
				}
			};

			btnLastNameTagList = FindViewById<Button>(Resource.Id.btnLastNameTagList);
			btnLastNameTagList.Click += (a, b) => {
				try
				{
					GetLastNameTagList();
				}
				catch (System.Exception ex)
				{
					ShowMessage(ex.Message);
				}
			};

			alertCodes = new List<AlertCode>();
			spinnerTagEditTag = FindViewById<Spinner>(Resource.Id.spinnerTagEditTag);
			// The handler is attached before any adapter is set, so the selections made while
			// restoring an existing tag also update currentAlertCode.
			spinnerTagEditTag.ItemSelected += spinnerTag_ItemSelected;

			

			var tableCount = HomeActivity.dbConnection.Table<Device>();
			if (tableCount.Count() > 0)
			{
				newDevice = tableCount.ElementAt(0);
				// Boolean.Parse accepts only "true" or "false" text (in any case); other text
				// throws here.
				if (Boolean.Parse(newDevice.NetConnect))
				{

					ConnectedToNetwork = true;
					// Returns at once; the spinner is filled later from the background task.
					GetTagsFromServer();
				}
				else
				{
					

					// Offline: the spinner is filled synchronously and the customer's saved tag is
					// restored into it.
					var adapter = PopulateTagListLocally();
					checkCustomerForExistingTag(adapter);

				}
			}
			else {
				ArrayAdapter<string> adapter = PopulateTagListLocally();
				checkCustomerForExistingTag(adapter);

			}
			

			Boolean connected = false;
			Boolean.TryParse(newDevice?.NetConnect, out connected);
			// Stays hidden until a server reply sets allowLastNameCheck.
			btnLastNameTagList.Visibility = ViewStates.Gone;


			llBody = FindViewById<LinearLayout>(Resource.Id.llBody);
			// Walks the whole layout so that tapping outside an input closes the keyboard.
			setupUI(llBody);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// The device setting picks between normal portrait (false) and upside-down portrait
			// (true).
			if (!HomeActivity.device.ScreenOrientation)
			{
				RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
			}
			else
			{
				RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
				
			}
			// Refreshes at once, because the timer's first tick comes only after ten seconds.
			newTitleBar.updateTimeandBattery();
			titleBarTimer.Start();
		}
		protected override void OnPause()
		{
			base.OnPause();

			// Stops title bar updates while the screen is not in front; OnResume restarts the
			// timer.
			titleBarTimer.Stop();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Background tasks check this flag before touching the UI, so replies that arrive
			// after the screen closes leave the UI alone.
			exitedActivity = true;
			// The timer is disposed here and never restarted, since the activity is finished.
			titleBarTimer.Dispose();

		}
		/// <summary>
		/// Writes the selected tag, or clears it, in CustStatus and, when the add date and customer
		/// record are known, in Customer. On success it returns Ok with the customer id and closes;
		/// any database error is shown in a dialog instead.
		/// </summary>
		private void SaveLocalTag()
		{

			if (rbNoExpiration.Checked)
			{
				// 365000 days is about 1000 years; checkCustomerForExistingTag treats anything
				// 18000 or more days away as having no expiration.
				expirationDate = DateTime.Now + new TimeSpan(365000, 0, 0, 0);
			}
			try
			{
				hideSoftKeyboard(this);
				if (currentAlertCode != null)
				{
					// TagDate is stored as formatted text, while TagExpiration is passed as a
					// DateTime; the restore code accepts either a tick count or parseable date
					// text.
					HomeActivity.dbConnection.Execute("UPDATE CustStatus SET TagCode = ?, TagMessage= ?, TagNote = ?, TagDate = ?, TagExpiration = ? Where CustomerID= ?", currentAlertCode.Code, currentAlertCode.Message, etTagEditNote.Text, DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), expirationDate, customerID);
					if (!String.IsNullOrEmpty(addDateTime) && customer != null)
					{
						string newReadStatus = customer.ReadStatus;
						// Appends a marker to the read status; for example "X" with the message
						// "Hold" becomes "X*Hold Tag Added*".
						newReadStatus = newReadStatus + "*" + currentAlertCode.Message + " Tag Added*";
						HomeActivity.dbConnection.Execute("UPDATE Customer SET TagCode = ?, TagMessage= ?, TagNote = ?, TagExpiration = ?, ReadStatus = ? Where CustomerID= ? AND AddDate = ?", currentAlertCode.Code, currentAlertCode.Message, etTagEditNote.Text, expirationDate, newReadStatus, customerID, addDateTime);
					}
				}
				else
				{
					// Clearing blanks all five tag columns in CustStatus; the Customer row keeps
					// its tag columns and only gets a "*Tag Removed*" marker.
					HomeActivity.dbConnection.Execute("UPDATE CustStatus SET TagCode = ?, TagMessage= ?, TagNote = ?, TagDate = ?, TagExpiration = ? Where CustomerID= ?", "", "", "", "", "", customerID);
					if (!String.IsNullOrEmpty(addDateTime) && customer != null)
					{
						string newReadStatus = customer.ReadStatus;
						newReadStatus = newReadStatus + "*Tag Removed*";
						HomeActivity.dbConnection.Execute("UPDATE Customer SET ReadStatus = ? Where CustomerID= ? AND AddDate = ?", newReadStatus, customerID, addDateTime);
					}
				}



				// The caller receives the customer id back with an Ok result.
				Intent intent = new Intent();
				intent.PutExtra(CUSTOMER_ID, customerID);
				SetResult(Result.Ok, intent);
				Finish();
			}
			catch (System.Exception ex)
			{
				ShowMessage(ex.Message);
			}
		}

		/// <summary>
		/// Restores the customer's saved tag, note and expiration into the controls after a spinner
		/// adapter is in place. It does nothing when custStatus is null.
		/// </summary>
		public void checkCustomerForExistingTag(ArrayAdapter<string> adapter)
		{
			if (custStatus != null)
			{
				if (custStatus.TagCode != "")
				{
					// currentAlertCode is looked up in the local AlertCode table, and only when
					// exactly one row has the code.
					var loc = HomeActivity.dbConnection.Table<AlertCode>().Where(v => v.Code.Equals(custStatus.TagCode));
					if (loc.Count() == 1)
					{

						currentAlertCode = loc.ElementAt(0);
					}
					// The entry text is rebuilt in the spinner's "Code - Message" form, for
					// example "A1 - Hold"; GetPosition returns -1 when no entry matches.
					int spinnerPosition = adapter.GetPosition(custStatus.TagCode + " - " + custStatus.TagMessage);
					spinnerTagEditTag.SetSelection(spinnerPosition);
				}
				if (custStatus.TagNote != "")
				{
					etTagEditNote.Text = custStatus.TagNote;
				}
				if (!String.IsNullOrEmpty(custStatus.TagExpiration))
				{
					Boolean tryLong = false;
					long output = 0;
					// The stored value is tried first as a tick count and then as date text; if
					// neither parses, storedDT stays at now.
					tryLong = long.TryParse(custStatus.TagExpiration, out output);

					Boolean tryDateTime = false;
					DateTime dtTime;
					tryDateTime = DateTime.TryParse(custStatus.TagExpiration, out dtTime);

					DateTime storedDT = DateTime.Now;
					if (tryLong)
						storedDT = new DateTime(output);
					else if (tryDateTime)
						storedDT = dtTime;
					// 18000 days is about 49 years. A date 30 days ahead passes and is shown,
					// while the roughly 1000-year "no expiration" value does not. An unparseable
					// value (now, so about zero) also passes and shows today's date.
					if ((storedDT - DateTime.Now) < new TimeSpan(18000, 0, 0, 0))
					{
						rbHasExpiration.Checked = true;
						expirationDate = storedDT;
						tvExpirationDate.Text = storedDT.ToString("MM / dd / yyyy");
						llTagEditorDate.Visibility = ViewStates.Visible;
					}
				}
			}
		}

		/// <summary>
		/// Loads all local alert codes into alertCodes and into a new spinner adapter with a
		/// leading blank entry. It returns the adapter so the caller can restore the saved
		/// selection into it.
		/// </summary>
		public ArrayAdapter<string> PopulateTagListLocally()
		{
			alertCodes = HomeActivity.dbConnection.Query<AlertCode>("SELECT * FROM AlertCode");

			List<string> tags = new List<string>();
			tags.Add("");
			for (int i = 0; i < alertCodes.Count; i++)
			{
				tags.Add(alertCodes[i].Code + " - " + alertCodes[i].Message);
			}
			var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, tags);
			adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
			spinnerTagEditTag.Adapter = adapter;
			return adapter;
		}

		/// <summary>
		/// Starts a background task that shows a progress dialog and requests tag codes from the
		/// server. On success it loads the returned codes into the spinner; if the reply fails or
		/// cannot be read, it falls back to tags cached in TagCodeFromServer. Start returns
		/// immediately.
		/// </summary>
		public void GetTagsFromServer()
		{
			try
			{
				SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
				Task sendToServer = new Task(async () =>
				{
					if (!exitedActivity)
						RunOnUiThread(() => {

							// Instantiate the progress dialog.
							progressdialog = new ProgressDialog(this);

							// Set progress dialog style spinner.
							progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);

							// Configure the progress dialog text message.
							progressdialog.SetMessage("Getting tags from Sync...");
							progressdialog.SetCancelable(true);

							// Set the progress dialog as indeterminate such that the progress bar 
							// is repeatedly filled and emptied.
							progressdialog.Indeterminate = true;

							// Display the progress dialog.  
							progressdialog.Show();
						});
					// Every step after this await runs off the UI thread, so all view work below
					// goes through RunOnUiThread.
					await sendData.GetTagCodes();
					if (!exitedActivity)
					{
						// A failed reply skips parsing and takes the cached-tags branch below.
						if (sendData.responseSuccess)
						{ 
						try {
								// Parsing happens before the UI action is posted, so its
								// exceptions reach the cached-tags fallback in the surrounding catch.
								TagCodesReturnObject deserializedProduct = JsonConvert.DeserializeObject<TagCodesReturnObject>(sendData.ResponseFromServer);
								var serverTagCodes = deserializedProduct.response.tagCodes;
								if (serverTagCodes == null)
									throw new JsonSerializationException("No tag codes in response");
								RunOnUiThread(() =>
								{

									progressdialog.Hide();
									progressdialog.Dismiss();
									Toast.MakeText(this, "Connected to Network", ToastLength.Short).Show();
									// The server list replaces alertCodes, so later spinner
									// selections resolve against server codes.
									alertCodes = serverTagCodes;
									// Only the server reply can reveal the last-name lookup
									// button.
									if (deserializedProduct.allowLastNameCheck)
									{
										btnLastNameTagList.Visibility = ViewStates.Visible;
									}
									List<string> tags = new List<string>();
									tags.Add("");
									for (int i = 0; i < alertCodes.Count; i++)
									{
										tags.Add(alertCodes[i].Code + " - " + alertCodes[i].Message);
									}
									var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, tags);
									adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
									spinnerTagEditTag.Adapter = adapter;

									// The saved tag is restored only after the new adapter is set,
									// since it searches that adapter's entries.
									checkCustomerForExistingTag(adapter);
								});
							}
							catch (System.Exception ex)
							{
								Log.Error(ex.Message, ex.Message);
								RunOnUiThread(() => {
									progressdialog.Hide();
									progressdialog.Dismiss();
									Toast.MakeText(this, "Not Connected to Network - 1 - Retrieving saved tags", ToastLength.Short).Show();
									List<TagCodeFromServer> tagsFromServer = HomeActivity.dbConnection.Table<TagCodeFromServer>().ToList();
									for (int i = 0; i < tagsFromServer.Count; i++)
									{
										// Appends to alertCodes, which on this path is still the
										// empty list created in OnCreate.
										alertCodes.Add(new AlertCode(tagsFromServer[i]));
									}
									List<string> tags = new List<string>();
									tags.Add("");
									for (int i = 0; i < alertCodes.Count; i++)
									{
										tags.Add(alertCodes[i].Code + " - " + alertCodes[i].Message);
									}
									var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, tags);
									adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
									spinnerTagEditTag.Adapter = adapter;

									checkCustomerForExistingTag(adapter);
								});
							}
						}
						else
						{
						 RunOnUiThread(() =>
						 {
							 progressdialog.Hide();
							 progressdialog.Dismiss();
							 Toast.MakeText(this, "Not Connected to Network - 2 - Retrieving saved tags", ToastLength.Short).Show();

							 List<TagCodeFromServer> tagsFromServer = HomeActivity.dbConnection.Table<TagCodeFromServer>().ToList();
							 for (int i = 0; i < tagsFromServer.Count; i++)
							 {
								 // Same fallback as the parse-failure branch: cached server tags
								 // are turned into AlertCode entries.
								 alertCodes.Add(new AlertCode(tagsFromServer[i]));
							 }
							 List<string> tags = new List<string>();
							 tags.Add("");
							 for (int i = 0; i < alertCodes.Count; i++)
							 {
								 tags.Add(alertCodes[i].Code + " - " + alertCodes[i].Message);
							 }
							 var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, tags);
							 adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
							 spinnerTagEditTag.Adapter = adapter;

							 checkCustomerForExistingTag(adapter);
						 });
						}

					}

				});
				sendToServer.Start();

			}
			catch (System.Exception e)
			{
				// Catches only exceptions thrown before the task starts running, such as from the
				// SendDataToServer constructor. This fallback reads the local AlertCode table
				// rather than the cached server tags.
				if (!exitedActivity)
				{
					RunOnUiThread(() => {
						Toast.MakeText(this, "Unable to Connect to Network - 3 - Retrieving saved tags - " + e.Message, ToastLength.Short).Show();
						ArrayAdapter<string> adapter = PopulateTagListLocally();
						checkCustomerForExistingTag(adapter);
					});
				}
			}
		}

		/// <summary>
		/// Sends the selected tag, or a clear request, to the server in a background task, then
		/// saves locally and closes without waiting for the reply. custStatus and newDevice must be
		/// non-null; a null throws here and the Save handler shows the message.
		/// </summary>
		private void SaveTagToNetwork()
		{
			if (rbNoExpiration.Checked)
			{
				expirationDate = DateTime.Now + new TimeSpan(365000, 0, 0, 0);
			}
			// The expiration is fixed above, before it is copied into the request.
			SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
			
			if (currentAlertCode != null)
			{
				TagsToServer tts = new TagsToServer(custStatus.CustomerID, custStatus.FirstName, 
					custStatus.LastName, currentAlertCode.Code, newDevice.NetLog, DateTime.Now, etTagEditNote.Text,
				 expirationDate,
				 currentAlertCode.Message,
					custStatus.DLNumber, custStatus.DOB);
			    // The request values are handed to sendData before the send starts, and
			    // DbRemoveTempTagsToServer is called only after a successful, parseable reply.
			    sendData.DbSetUpTagsToServerValues(tts);

				Task sendToServer = new Task(async () =>
				{

					if (!exitedActivity)

						RunOnUiThread(() => {

							// Instantiate the progress dialog.
							progressdialog = new ProgressDialog(this);

							// Set progress dialog style spinner.
							progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);

							// Configure the progress dialog text message.
							progressdialog.SetMessage("Saving tag to your Sync network.");
							progressdialog.SetCancelable(true);

							// Set the progress dialog as indeterminate such that the progress bar 
							// is repeatedly filled and emptied.
							progressdialog.Indeterminate = true;

							// Display the progress dialog.  
							progressdialog.Show();
						});

					try
					{
						await sendData.SendTagData(tts);
						// Proceeds while the screen is open, or after it closes if the reply
						// succeeded, so a late successful reply still runs the cleanup.
						if (!exitedActivity || sendData.responseSuccess)
						{
							if (sendData.responseSuccess)
							{
								try
								{
									TagReturnObject newtag = JsonConvert.DeserializeObject<TagReturnObject>(sendData.ResponseFromServer);
									// Runs only after the reply deserializes; a parse exception
									// skips the removal and goes to the catch below.
									sendData.DbRemoveTempTagsToServer(tts);
									newtag = null;
								}
								catch (System.Exception ex)
								{
									if (!exitedActivity)
									RunOnUiThread(() => {
										progressdialog.Hide();
										progressdialog.Dismiss();
										Toast.MakeText(this, "Error - 309 : Unable to Connect to Network - " + ex.Message, ToastLength.Short).Show();
									});
								}
							}
							if (!exitedActivity)
							RunOnUiThread(() => {
								progressdialog.Hide();
								progressdialog.Dismiss();
							});
						}
					}
					catch (System.Exception e)
					{
						if (!exitedActivity)
						{
							RunOnUiThread(() => {
								progressdialog.Hide();
								progressdialog.Dismiss();
								Toast.MakeText(this, "Error - 319 : Unable to Connect to Network - " + e.Message, ToastLength.Short).Show();
							});
						}
					}

				});
				sendToServer.Start();
			}
			else
			{
				// A clear request carries an empty code and message but keeps the note and
				// expiration.
				TagsToServer tts = new TagsToServer(custStatus.CustomerID, custStatus.FirstName, custStatus.LastName, 
					"", newDevice.NetLog, DateTime.Now, etTagEditNote.Text, expirationDate,
				 "",
					custStatus.DLNumber, custStatus.DOB);
				sendData.DbSetUpTagsToServerValues(tts);

				Task sendToServer = new Task(async () =>
				{
					if (!exitedActivity)
					RunOnUiThread(() => {

						// Instantiate the progress dialog.
						progressdialog = new ProgressDialog(this);

						// Set progress dialog style spinner.
						progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);

						// Configure the progress dialog text message.
						progressdialog.SetMessage("Clearing tag...");
						progressdialog.SetCancelable(true);

						// Set the progress dialog as indeterminate such that the progress bar 
						// is repeatedly filled and emptied.
						progressdialog.Indeterminate = true;

						// Display the progress dialog.  
						progressdialog.Show();
					});
					try
					{
						await sendData.ClearTagData(tts);
						if (!exitedActivity || sendData.responseSuccess)
						{
							if (sendData.responseSuccess)
							{
								try
								{
									TagReturnObject newtag = JsonConvert.DeserializeObject<TagReturnObject>(sendData.ResponseFromServer);
									sendData.DbRemoveTempTagsToServer(tts);

									if (!exitedActivity)
									RunOnUiThread(() => {
										progressdialog.Hide();
										progressdialog.Dismiss();
									});


									newtag = null;
								}
								catch (System.Exception ex)
								{
									if (!exitedActivity)
									RunOnUiThread(() => {
										progressdialog.Hide();
										progressdialog.Dismiss();
										Toast.MakeText(this, "Error - 309 : Unable to Connect to Network - " + ex.Message, ToastLength.Short).Show();
									});
								}
							}
							else
							{
								RunOnUiThread(() => {
									progressdialog.Hide();
									progressdialog.Dismiss();
								});
							}
						}
					}
					catch (System.Exception e)
					{
						if (!exitedActivity)
						{
							RunOnUiThread(() => {
								progressdialog.Hide();
								progressdialog.Dismiss();
								Toast.MakeText(this, "Error - 319 : Unable to Connect to Network - " + e.Message, ToastLength.Short).Show();
							});
						}
					}
				});
				sendToServer.Start();
			}
			// Runs immediately after starting the task; SaveLocalTag sets the result and finishes,
			// which raises exitedActivity once the activity is destroyed.
			SaveLocalTag();
			Finish();
		}

		/// <summary>
		/// Asks the server for tags on customers with the same name and shows them in a dialog, one
		/// line per match. It needs custStatus and newDevice to be non-null.
		/// </summary>
		private void GetLastNameTagList()
		{
			SendDataToServer sendData = new SendDataToServer(newDevice.NetAddress, newDevice.NetLog, newDevice.NetKey);
			TagsToServer tts = new TagsToServer(custStatus.CustomerID, custStatus.FirstName, custStatus.LastName);

			Task sendToServer = new Task(async () =>
			{
				try
				{
					if (!exitedActivity)
						RunOnUiThread(() => {

							// Instantiate the progress dialog.
							progressdialog = new ProgressDialog(this);

							// Set progress dialog style spinner.
							progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);

							// Configure the progress dialog text message.
							progressdialog.SetMessage("Checking Sync tag list for tags with matching name");
							progressdialog.SetCancelable(true);

							// Set the progress dialog as indeterminate such that the progress bar 
							// is repeatedly filled and emptied.
							progressdialog.Indeterminate = true;

							// Display the progress dialog.  
							progressdialog.Show();
						});
					await sendData.RequestTagsByLastName(tts);
					if (!exitedActivity)
					{
						if (sendData.responseSuccess)
						{
							try
							{
								List<TagListFromServer> deserializedProduct = JsonConvert.DeserializeObject<List<TagListFromServer>>(sendData.ResponseFromServer);
								RunOnUiThread(() =>
								{
									string showToLocalUsers = "";
									for (int i = 0; i < deserializedProduct.Count; i++)
									{
										// Each match becomes one line; for example first "A", last
										// "B", DOB "D", message "M" and note "N" give "A B-D-M:N".
										showToLocalUsers = showToLocalUsers + deserializedProduct[i].FirstName + " " +
											deserializedProduct[i].LastName + "-" + deserializedProduct[i].DOB + "-" +
											deserializedProduct[i].TagMessage + ":" + deserializedProduct[i].TagNote;
										showToLocalUsers += '\n';
									}
									progressdialog.Hide();
									progressdialog.Dismiss();
									TaggedLocalUserFragment newWindow = TaggedLocalUserFragment.NewInstance(showToLocalUsers);
									newWindow.Show(FragmentManager, TaggedLocalUserFragment.TAG);
								});
							}
							catch (System.Exception ex)
							{
								RunOnUiThread(() => {
									progressdialog.Hide();
									progressdialog.Dismiss();
									Toast.MakeText(this, "Error - 309 : Unable to Connect to Network - " + ex.Message, ToastLength.Short).Show();
								});
							}
						}
						else
						{
							RunOnUiThread(() => {
								progressdialog.Hide();
								progressdialog.Dismiss();
								Toast.MakeText(this, "Unable to send", ToastLength.Short).Show();
							});
						}
					}

				}
				catch (System.Exception e)
				{
					if (!exitedActivity)
					{
						RunOnUiThread(() => {
							progressdialog.Hide();
							progressdialog.Dismiss();
							Toast.MakeText(this, "Error - 319 : Unable to Connect to Network - " + e.Message, ToastLength.Short).Show();
						});
					}
				}
			});
			sendToServer.Start();
		}

		/// <summary>
		/// Shows a modal message; the OK button only closes it.
		/// </summary>
		void ShowMessage(string message)
		{
			AlertDialog.Builder dialog = new AlertDialog.Builder(this);
			dialog.SetMessage(message);
			dialog.SetPositiveButton("OK", (a, b) => {

			});
			dialog.Show();
		}

		/// <summary>
		/// Turns the selected spinner text back into an AlertCode by matching its code part against
		/// alertCodes.
		/// </summary>
		void spinnerTag_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			try
			{
				Spinner spinner = (Spinner)sender;
				String selectedValue = spinner.GetItemAtPosition(e.Position).ToString();

				// The blank entry has no dash, so selecting it clears currentAlertCode.
				if (selectedValue.Contains('-'))
				{
					Toast.MakeText(this, selectedValue, ToastLength.Short).ToString();
					// For "A1 - Hold" the first piece is "A1 ", which is trimmed to "A1".
					String[] tag = selectedValue.Split('-');
					if (tag.Length > 0)
					{
						tag[0] = tag[0].Trim();
						String code = tag[0];
						// If several entries share the code, the last one wins; if none match,
						// currentAlertCode keeps its previous value.
						for (int i = 0; i < alertCodes.Count; i++)
						{
							if (alertCodes[i].Code == code)
							{
								currentAlertCode = alertCodes[i];
							}
						}
					}
				}
				else
				{
					currentAlertCode = null;
				}

			}
			catch (System.Exception ex)
			{
				ShowMessage(ex.Message);
			}
		}

		/// <summary>
		/// Hides the soft keyboard for the focused view. When nothing has focus, a new View
		/// supplies the window token for the call.
		/// </summary>
		public static void hideSoftKeyboard(Activity activity)
		{
			InputMethodManager inputMethodManager = (InputMethodManager)
					activity.GetSystemService(Android.Content.Context.InputMethodService);

			var view = activity.CurrentFocus;
			if (view == null) view = new View(activity);
			inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
		}
		/// <summary>
		/// Recursively attaches a touch handler to every view that is not an EditText, Button or
		/// Spinner. The handler closes the keyboard on touch-down and marks down and up events as
		/// handled.
		/// </summary>
		public void setupUI(View view)
		{
			if (!(view is EditText) && !(view is Button) && !(view is Spinner))
			{
				view.Touch += (s, e) =>
				{
					bool handled = false;
					if (e.Event.Action == MotionEventActions.Down)
					{
						hideSoftKeyboard(this);
						handled = true;

					}
					else if (e.Event.Action == MotionEventActions.Up)
					{
						handled = true;
					}
					e.Handled = handled;        
				};
			}

			//If this is a container control then search for 
			//controls that can hold text inside (ie other containers)
			//and add an event handler recursively
			if (view is ViewGroup)
			{
				// Recursion reaches every descendant, including children of the excluded control
				// types when those are containers.
				for (int i = 0; i < ((ViewGroup)view).ChildCount; i++)
				{
					View innerView = ((ViewGroup)view).GetChildAt(i);
					setupUI(innerView);
				}
			}
		}
	}

}
