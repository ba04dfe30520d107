/*
 * Shows one customer's stored record, their signature history and up to two photos, and lets the
 * user take or replace those photos with the camera. OnCreate reads the customer ID from the
 * intent, then fills the text fields, the two photo slots and the signature list from the shared
 * HomeActivity database connection. Tapping a photo slot either starts a capture (TakeAPicture) or
 * opens a dialog that can lead to a replacement (ShowAPicture, then OnDialogClosed, then
 * ReplaceAPicture). OnActivityResult completes both flows by writing the Photo row and refreshing
 * the tapped slot. The senderID field carries which slot (1 or 2) was acted on from the tap to the
 * later result callback.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Widget;
using SQLite.Net;
using Java.IO;
using Android.Telephony;
using Android.Runtime;
using System.Linq;
using Android.Database;
using Android.Provider;
using AndroidX.Core.Content;
using Android.Util;
using Android.Hardware;
using Android.Media;
using Android.Icu.Text;
using Java.Util;
using Java.Lang;
using Android.Views;

namespace ElleZa
{
    [Activity(Label = "CustomerPageActivity", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class CustomerPageActivity : Activity
    {
        #region Globals

        /// <summary>
        /// Display names of every image in the device's external media store, rebuilt by
        /// FillPhotoList before each capture.
        /// </summary>
        public List<string> GalleryList = new List<string>();

        /// <summary>
        /// Request code that routes a camera result for a new photo to the insert branch of
        /// OnActivityResult; it must differ from the replace code.
        /// </summary>
        public const int CAMERA_REQUEST_CODE = 55;
        /// <summary>
        /// Request code that routes a camera result to the branch that overwrites an existing Photo
        /// row.
        /// </summary>
        public const int REPLACE_IMAGE_REQUEST_CODE = 65;

        LinearLayout llBody;
        Button btnBack;
        TextView tvTime, tvBattery;
        ImageView ivWifi, ivBattery;
        TokenTitleBar newTitleBar;

        /// <summary>
        /// Stays null if no CustStatus row matches customerID; in that case loadTableData is never
        /// called.
        /// </summary>
        CustStatus currentCustomer;

        ImageView userPic1, userPic2;
        private int scanPageNumber = 0;
        /// <summary>
        /// Photo slot being acted on: 1 for userPic1, 2 for userPic2. It is set by the click
        /// handlers and read later by OnDialogClosed and OnActivityResult, after the camera
        /// activity returns.
        /// </summary>
        private int senderID = 0;
        private string customerID;
        TextView tvUserPic1FileName;
        TextView tvUserPic2FileName;
        /// <summary>
        /// Assigned only in loadTableData; the capture methods build photo file names from this
        /// field and tvFirstName.
        /// </summary>
        TextView tvLastName;
        TextView tvFirstName;
        ListView lvSignatureItems;

        /// <summary>
        /// Taken from the "RequestingPhoto" intent extra; when true, loadTableData scrolls the page
        /// to its bottom.
        /// </summary>
        private bool photoRequest = false;
        /// <summary>
        /// Number of photo slots filled in OnCreate (0, 1 or 2); it decides which click handler
        /// each slot receives.
        /// </summary>
        private int photoCounter = 0;
        // We’ll reference the timer throughout the life of our activity,
        // so this needs to be a member variable
        private System.Timers.Timer titleBarTimer;

        // This list will hold the signature records
        List<SignatureData> items;
        SignatureListItemAdapter signatureListItemAdapter;
        #endregion

        #region Lifecycle Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Window flags are set after the base call and before SetContentView, so the layout is
            // inflated into a full-screen window.
            base.OnCreate(savedInstanceState);

            //Used for full screen mode, without title bar
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            customerID = Intent.GetStringExtra("CustomerID");
            photoRequest = Intent.GetBooleanExtra("RequestingPhoto", false);
            currentCustomer = null;
            // Every FindViewById call below depends on this layout having been set first.
            SetContentView(Resource.Layout.customer_page);

            tvTime = FindViewById<TextView>(Resource.Id.tvTime);
            tvBattery = FindViewById<TextView>(Resource.Id.tvBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivWifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

            // The timer is only created here; OnResume starts it, OnPause stops it and OnDestroy
            // disposes it, so it never ticks while the activity is in the background.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            // Elapsed fires on a thread-pool thread, so the title bar update is marshalled onto
            // the UI thread before it touches any views. The interval is 10,000 ms, so it
            // refreshes every ten seconds.
            titleBarTimer.Elapsed += (sender, e) => RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnBack.Click += (a, b) =>
            {
                Finish();
            };

            // Load information about the current customer
            try
            {
                // Parameterised query on CustomerID; only the first matching row is used if there
                // are several.
                List<CustStatus> custStatusCount = HomeActivity.dbConnection.Query<CustStatus>("SELECT * FROM CustStatus WHERE CustomerID=?", customerID);
                if (custStatusCount.Count() > 0)
                {
                 
                    currentCustomer = custStatusCount[0];
                    loadTableData(currentCustomer);
                }

            }

            
            catch (System.Exception ex)
            {
                // A database failure here shows the message in a dialog, and OnCreate continues
                // with the text fields left empty.
                ShowMessage(ex.Message);
            }
            tvUserPic1FileName = FindViewById<TextView>(Resource.Id.UserPic1FileName);
            userPic1 = FindViewById<ImageView>(Resource.Id.UserPic1);
            tvUserPic2FileName = FindViewById<TextView>(Resource.Id.UserPic2FileName);
            userPic2 = FindViewById<ImageView>(Resource.Id.UserPic2);



            // When photos are disabled, the slots are never loaded and tapping either one only
            // shows the premium notice.
            if (HomeActivity.Feature_Photos == true)
            {
                #region Load photos TA from orig scan on phone
                try
                {
                    // The query is not run yet; each Count() and ElementAt() call below runs it
                    // again against the Photo table.
                    var scanQuery = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(customerID));

                    photoCounter = 0;

                    // Fills at most two slots, in the order the table returns the rows. For
                    // example, three stored photos give two passes, and one stored photo gives one
                    // pass.
                    while ((photoCounter < scanQuery.Count()) && (photoCounter < 2))
                    {
                        // App._file and App.bitmap are shared static state, and the stored
                        // PhotoFilename is a path relative to App._dir.
                        App._file = new File(App._dir, scanQuery.ElementAt(photoCounter).PhotoFilename);
                        Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                        var contentUri = Android.Net.Uri.FromFile(App._file);

                   

                        // Fixed target size for the small thumbnail in each slot.
                        int screenHeight = 80;
                        int screenWidth = 200;

                        App.bitmap = BitmapHelpers.LoadAndResizeBitmap(App._file.Path, screenWidth, screenHeight);
                        // If the file cannot be decoded, the slot keeps its default image and
                        // label, but photoCounter still advances. The slot then gets ShowAPicture
                        // even though no picture is shown.
                        if (App.bitmap != null)
                        {
                            if (photoCounter == 0)
                            {
                                tvUserPic1FileName.Text = scanQuery.ElementAt(photoCounter).PhotoFilename;
                            userPic1.SetImageBitmap(App.bitmap);
                            }
                            else if (photoCounter == 1)
                            {
                                tvUserPic2FileName.Text = scanQuery.ElementAt(photoCounter).PhotoFilename;
                                userPic2.SetImageBitmap(App.bitmap);

                            }
                            // The static reference is cleared so that later loads do not reuse
                            // this bitmap.
                            App.bitmap = null;
                        }


                        photoCounter++;
                    }

                    // Removing a handler that was never added is a no-op in C#, so each branch
                    // leaves each slot with exactly one of TakeAPicture or ShowAPicture. With one
                    // photo, for example, slot 1 shows that photo and slot 2 starts a capture.
                    if (photoCounter == 0)
                    {
                        userPic1.Click += TakeAPicture;
                        userPic2.Click += TakeAPicture;
                        userPic1.Click -= ShowAPicture;
                        userPic2.Click -= ShowAPicture;
                    }
                    else if (photoCounter == 1)
                    {
                        userPic1.Click -= TakeAPicture;
                        userPic2.Click += TakeAPicture;
                        userPic1.Click += ShowAPicture;
                        userPic2.Click -= ShowAPicture;
                    }
                    else if (photoCounter == 2)
                    {
                        userPic1.Click -= TakeAPicture;
                        userPic2.Click -= TakeAPicture;
                        userPic1.Click += ShowAPicture;
                        userPic2.Click += ShowAPicture;
                    }

                    

                }
                catch (System.Exception ex)
                {
                    ShowMessage(ex.Message);
                }

                #endregion
            }
            else
            {
                // Only this handler is attached, so neither slot can start the camera while
                // Feature_Photos is off.
                userPic1.Click += ShowMessageAboutPremiumImages;
                userPic2.Click += ShowMessageAboutPremiumImages;
            }

            // Runs whether or not the customer row was found; it issues its own query by
            // customerID.
            loadList();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // A false device setting locks the screen to portrait, and true locks it to reverse
            // portrait.
            if (HomeActivity.device.ScreenOrientation == false)
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }
            // Refreshes the title bar at once, so the first timer tick, ten seconds later, is not
            // the first update.
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stops the ticks while the activity is not visible; OnResume starts them again.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
        }

        /// <summary>
        /// Click handler used for both photo slots when the photo feature is off; it shows a single
        /// OK dialog.
        /// </summary>
        private void ShowMessageAboutPremiumImages(object sender, EventArgs eventArgs)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetMessage("Photos are a premium feature." +
                "Please contact Velrator if you " +
                "would like to unlock this feature. " +
                "Our phone number is 800-555-0100.");
            dialog.SetPositiveButton("OK", (a, b) =>
            {
            });
            dialog.Show();
        }

        #endregion

        #region UI Methods

        /// <summary>
        /// Copies each field of the CustStatus row into its TextView as is. Date and count values
        /// are converted with ToString(), so their format follows the current culture.
        /// </summary>
        private void loadTableData(CustStatus scan)
        {
            TextView tvLastScan = FindViewById<TextView>(Resource.Id.LastScan);
            tvLastScan.Text = scan.RecordAddDate.ToString();

            tvLastName = FindViewById<TextView>(Resource.Id.LastName);
            tvLastName.Text = scan.LastName;

            tvFirstName = FindViewById<TextView>(Resource.Id.FirstName);
            tvFirstName.Text = scan.FirstName;

            TextView tvMiddleInitial = FindViewById<TextView>(Resource.Id.MiddleInitial);
            tvMiddleInitial.Text = scan.Middle;

            TextView tvCustomerID = FindViewById<TextView>(Resource.Id.CustomerID);
            tvCustomerID.Text = scan.CustomerID;

            TextView tvTitle = FindViewById<TextView>(Resource.Id.Title);
            tvTitle.Text = scan.Title;

            TextView tvAddress1 = FindViewById<TextView>(Resource.Id.Address1);
            tvAddress1.Text = scan.Address1;

            TextView tvAddress2 = FindViewById<TextView>(Resource.Id.Address2);
            tvAddress2.Text = scan.Address2;

            TextView tvCity = FindViewById<TextView>(Resource.Id.City);
            tvCity.Text = scan.City;

            TextView tvState = FindViewById<TextView>(Resource.Id.State);
            tvState.Text = scan.State;

            TextView tvZip = FindViewById<TextView>(Resource.Id.Zip);
            tvZip.Text = scan.Zip;

            TextView tvDLNumber = FindViewById<TextView>(Resource.Id.DLNumber);
            tvDLNumber.Text = scan.DLNumber;

            TextView tvBDay = FindViewById<TextView>(Resource.Id.BirthDay);
            tvBDay.Text = scan.DOB;

            TextView tvSex = FindViewById<TextView>(Resource.Id.DLSex);
            tvSex.Text = scan.Sex;

            TextView tvDLExpiration = FindViewById<TextView>(Resource.Id.DLExpiration);
            tvDLExpiration.Text = scan.DLExpiration;

            TextView tvOptIn = FindViewById<TextView>(Resource.Id.OptIn);
            tvOptIn.Text = scan.OptIn;

            TextView tvPhone = FindViewById<TextView>(Resource.Id.Phone);
            tvPhone.Text = scan.Phone;

            TextView tvVstCount = FindViewById<TextView>(Resource.Id.VstCount);
            tvVstCount.Text = scan.VisitCount.ToString();

            TextView tvLastVisit = FindViewById<TextView>(Resource.Id.LastVisit);
            tvLastVisit.Text = scan.LastVisit.ToString();

            TextView tvScanLast = FindViewById<TextView>(Resource.Id.ScanLast);
            tvScanLast.Text = scan.LastScan.ToString();

            TextView tvScanCount = FindViewById<TextView>(Resource.Id.ScanCount);
            tvScanCount.Text = scan.ScanCount.ToString();

            TextView tvTagCode = FindViewById<TextView>(Resource.Id.TagCode);
            tvTagCode.Text = scan.TagCode;

            TextView tvTagMessage = FindViewById<TextView>(Resource.Id.TagMessage);
            tvTagMessage.Text = scan.TagMessage;

            TextView tvNote = FindViewById<TextView>(Resource.Id.Note);
            tvNote.Text = scan.TagNote;

            // The posted runnable runs after the pending layout pass, so FullScroll sees the final
            // content height. The direct ScrollTo below runs immediately instead.
            if (photoRequest)
            {
                ScrollView scScrolling = FindViewById<ScrollView>(Resource.Id.scCustomerPage);

                RunOnUiThread(() =>
                {
                    scScrolling.Post(new Java.Lang.Runnable(() => {

                        ScrollView scroll;
                        scroll = (ScrollView)FindViewById(Resource.Id.scCustomerPage);                      
                        scroll.FullScroll(FocusSearchDirection.Down);
                    }));
                });                
                scScrolling.ScrollTo(0, scScrolling.Bottom);
            }

        }

        /// <summary>
        /// Sets up a listview adapter to display images of signatures
        /// captured during past driver's license scans.
        /// </summary>
        private void loadList()
        {
            try
            {

                lvSignatureItems = FindViewById<ListView>(Resource.Id.lvSignatures);
                // A new list is created, so calling this method again does not duplicate rows.
                items = new List<SignatureData>(); // Reset the items each time this function is called

                // Pull the list of signatures for this customer from the DB,
                // most recent first
                List<SignatureData> signatureList = HomeActivity.dbConnection.Query<SignatureData>(
                    "SELECT * FROM SignatureData WHERE CustomerID = ? ORDER BY TimeSubmitted DESC",
                    customerID);

                // Copies the query result in order, so the newest signature (by TimeSubmitted
                // DESC) stays first.
                for (int i = 0; i < signatureList.Count; i++)
                {
                    // Load array of items
                    items.Add(signatureList.ElementAt(i));
                }

                // Instantiate the signature list adapter:
                signatureListItemAdapter = new SignatureListItemAdapter(this, items);
                // The adapter is created with the filled list and attached on the next line, so
                // the ListView shows these rows as soon as the assignment runs.
                RunOnUiThread(() => signatureListItemAdapter.NotifyDataSetChanged());

                lvSignatureItems.Adapter = signatureListItemAdapter;
            }
            catch (System.Exception ex)
            {
                // On a query failure the list view keeps whatever adapter it had before, or none
                // at all.
                ShowMessage(ex.Message);
            }
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Shared error display: a modal dialog with the text and a single OK button that only
        /// dismisses it.
        /// </summary>
        private void ShowMessage(string message)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetMessage(message);
            dialog.SetPositiveButton("OK", (a, b) =>
            {
            });
            dialog.Show();
        }


        /// <summary>
        /// Handler for a slot that already holds a photo. It maps userPic1 to the first Photo row
        /// and userPic2 to the second, which is the same order OnCreate used to fill them.
        /// </summary>
        private void ShowAPicture(object sender, EventArgs eventArgs)
        {


            var scanQuery = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(customerID));
            string PhotoFilename = "";
            // senderID is recorded here so that OnDialogClosed knows which slot to replace after
            // the dialog returns.
            if (sender == userPic1)
            {
                senderID = 1;
                PhotoFilename = scanQuery.ElementAt(0).PhotoFilename;

            }
            else if (sender == userPic2)
            {
                senderID = 2;
                PhotoFilename = scanQuery.ElementAt(1).PhotoFilename;
            }

            // The tapped photo is published through the shared App._file, where the picture dialog
            // can pick it up.
            App._file = new File(App._dir, PhotoFilename);
  
            if (App._file != null)
            {
                try
                {
                    var dialog = UserPictureFragment.NewInstance();
                    // The replace flow continues in OnDialogClosed when the dialog reports its
                    // result.
                    dialog.DialogClosed += OnDialogClosed;
                    dialog.Show(FragmentManager, "dialog");


                    if (dialog.replaceImage)
                    {
                        if (senderID == 1)
                        {
                            ReplaceAPicture(userPic1, new EventArgs());
                        }
                        else if (senderID == 2)
                        {
                            ReplaceAPicture(userPic2, new EventArgs());
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                }
            }
        }

        /// <summary>
        /// A true ReturnValue starts a camera capture that overwrites the photo in the slot last
        /// tapped (senderID). Any other value closes the dialog without changes.
        /// </summary>
        private void OnDialogClosed(object sender, UserPictureFragment.DialogEventArgs e)
        {
            if (e.ReturnValue == true)
            {
                if (senderID == 1)
                {
                    ReplaceAPicture(userPic1, new EventArgs());
                }
                else if (senderID == 2)
                {
                    ReplaceAPicture(userPic2, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Starts a camera capture for an empty slot; OnActivityResult with CAMERA_REQUEST_CODE
        /// completes it.
        /// </summary>
        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            FillPhotoList();
            if (sender == userPic1)
            {
                senderID = 1;
            }
            else if (sender == userPic2)
            {
                senderID = 2;
            }
            // A SecurityException from reading DeviceId is caught, so a missing phone-state
            // permission does not stop the capture.
            TelephonyManager manager = (TelephonyManager)GetSystemService(Android.Content.Context.TelephonyService);
            string imei = "";
            try
            {
                imei = manager.DeviceId;
            }
            catch (Java.Lang.SecurityException)
            {
            }

            // all pics will go to a folder per date. Makes it easier to browse to the pics via device explorer

            string sDateSubdirPart = System.DateTime.Now.ToString("yyyy-MM-dd");

            // if date specific dir doesnt exist create it
            if (!System.IO.Directory.Exists(App._dir + File.Separator + sDateSubdirPart))
                System.IO.Directory.CreateDirectory(App._dir + File.Separator + sDateSubdirPart);

            // The new file lives at App._dir/<date folder>/LastName-FirstName-<timestamp>.jpg. The
            // timestamp ends with hours, minutes and four fractional-second digits (ffff), so
            // repeated captures get distinct names.
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            App._file = new File(App._dir, sDateSubdirPart + File.Separator + string.Format("{0}.jpg", tvLastName.Text + "-" + tvFirstName.Text + "-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff")));
            // The date folder is stored in a static field because OnActivityResult needs it to
            // build the relative path saved in the database.
            App._subdir = sDateSubdirPart;

            // The camera app receives a content URI from the FileProvider registered under
            // "<package>.provider", rather than a raw file path.
            var photoURI = FileProvider.GetUriForFile(
                this,
                ApplicationContext.PackageName + ".provider",
                App._file);
            intent.PutExtra(MediaStore.ExtraOutput, photoURI);

            Toast.MakeText(this, "Tap on screen to focus.\n\nPress triple dots to access flash.", ToastLength.Short).Show();

            StartActivityForResult(intent, CAMERA_REQUEST_CODE);

        }

        /// <summary>
        /// Rebuilds GalleryList from the DisplayName column of external images. If the URI or
        /// cursor is null, or the cursor is empty, the list stays empty.
        /// </summary>
        private void FillPhotoList()
        {
            GalleryList.Clear();
            string[] columns = { Android.Provider.MediaStore.Images.Media.InterfaceConsts.DisplayName };
            ICursor cursor = null;
            Android.Net.Uri contentUriImages = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
            if (contentUriImages != null)
            {
                cursor = ManagedQuery(contentUriImages, columns, null, null, null);
            }

            if (cursor != null && cursor.MoveToFirst())
            {
                do
                {
                    // Column 0 is the only column requested, the display name.
                    GalleryList.Add(cursor.GetString(0));
                } while (cursor.MoveToNext());
            }
        }

        /// <summary>
        /// Same capture setup as TakeAPicture, but it is completed by the
        /// REPLACE_IMAGE_REQUEST_CODE branch, which overwrites an existing row instead of inserting
        /// one.
        /// </summary>
        private void ReplaceAPicture(object sender, EventArgs eventArgs)
        {
            FillPhotoList();
            if (sender == userPic1)
            {
                senderID = 1;
            }
            else if (sender == userPic2)
            {
                senderID = 2;
            }
            TelephonyManager manager = (TelephonyManager)GetSystemService(Android.Content.Context.TelephonyService);
            string deviceId = "";
            try
            {
                deviceId = manager.DeviceId;
            }
            catch (Java.Lang.SecurityException)
            {
            }

            // all pics will go to a folder per date. Makes it easier to browse to the pics via device explorer

            string sDateSubdirPart = System.DateTime.Now.ToString("yyyy-MM-dd");

            // if date specific dir doesnt exist create it
            if (!System.IO.Directory.Exists(App._dir + File.Separator + sDateSubdirPart))
                System.IO.Directory.CreateDirectory(App._dir + File.Separator + sDateSubdirPart);

            Intent intent = new Intent(MediaStore.ActionImageCapture);
            App._file = new File(App._dir, sDateSubdirPart + File.Separator + string.Format("{0}.jpg", tvLastName.Text + "-" + tvFirstName.Text + "-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ffff")));

            App._subdir = sDateSubdirPart;
            intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(App._file));

            Toast.MakeText(this, "Tap on screen to focus.\n\nPress triple dots to access flash.", ToastLength.Short).Show();

            try
            {
                // Installs an empty process-wide VM policy, so StrictMode's file-URI-exposure
                // check no longer applies when the intent above starts the camera.
                StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
                StrictMode.SetVmPolicy(builder.Build());
            }
            catch (System.Exception)
            {
            }
            StartActivityForResult(intent, REPLACE_IMAGE_REQUEST_CODE);

        }

        /// <summary>
        /// Both branches act only on Result.Ok and rely on App._file and App._subdir still holding
        /// the values set before the camera started.
        /// </summary>
        protected override void OnActivityResult([GeneratedEnum] int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            switch (requestCode)
            {
                case CAMERA_REQUEST_CODE:
                    {
                        if (resultCode == Android.App.Result.Ok)
                        {
                            // Broadcasts the new file to the media scanner so it appears in the
                            // device gallery.
                            Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                            var contentUri = Android.Net.Uri.FromFile(App._file);
                            mediaScanIntent.SetData(contentUri);
                            SendBroadcast(mediaScanIntent);

                            // Record the new photo for this customer in the database
                            try
                            {
                                string sDateSubdirPart = App._subdir;
                                // The stored path is relative (date folder plus file name),
                                // matching how OnCreate and ShowAPicture rebuild it with App._dir.
                                // The first argument, 0, fills the same position that the replace
                                // branch uses for ScanId.
                                Photo photodb = new Photo(0, customerID, System.DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), sDateSubdirPart+ File.Separator + App._file.Name, "" ,"");
                                HomeActivity.dbConnection.Insert(photodb);
                                // The slot is chosen by the customer's photo count after the
                                // insert, not by the slot that was tapped. For example, with no
                                // earlier photos the count is 1, so the image goes into userPic1
                                // even if userPic2 was tapped; any count above 2 maps to 2.
                                senderID = System.Math.Min(HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(customerID)).Count(), 2);

                            }
                            catch (System.Exception ex)
                            {
                                Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                            }

                            int screenHeight = Resources.DisplayMetrics.HeightPixels;
                            // The width argument is taken from userPic1's current height.
                            int screenWidth = userPic1.Height;

                            App.bitmap = BitmapHelpers.LoadAndResizeBitmap(App._file.Path, screenWidth, screenHeight);
                            if (App.bitmap != null)
                            {
                                if (senderID == 1)
                                {
                                    userPic1.SetImageBitmap(App.bitmap);
                                    // Once filled, the slot swaps handlers, so its next tap opens
                                    // the viewer instead of starting another capture.
                                    userPic1.Click += ShowAPicture;
                                    userPic1.Click -= TakeAPicture;
                                }
                                else if (senderID == 2)
                                {
                                    userPic2.SetImageBitmap(App.bitmap);
                                    userPic2.Click += ShowAPicture;
                                    userPic2.Click -= TakeAPicture;
                                }
                                App.bitmap = null;

                            }

                            // Dispose of the Java side bitmap
                            System.GC.Collect();
                        }
                        else
                            Toast.MakeText(this, "Photo not saved. After taking picture, press checkmark to save photo.", ToastLength.Short).Show();
                        break;
                    }
                case REPLACE_IMAGE_REQUEST_CODE:
                    {
                        if (resultCode == Android.App.Result.Ok)
                        {
                            Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                            var contentUri = Android.Net.Uri.FromFile(App._file);
                            mediaScanIntent.SetData(contentUri);
                            SendBroadcast(mediaScanIntent);

                            // Rows are indexed in the same order used to fill the slots, so
                            // senderID 1 selects the first row and 2 the second.
                            var scanQuery = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(customerID));
                            string oldPhotoFilename = "";
                            int tempPhotoId = 0;
                            string sDateSubdirPart = App._subdir;
                            if (senderID == 1)
                            {
                                oldPhotoFilename = scanQuery.ElementAt(0).PhotoFilename;
                                tempPhotoId = scanQuery.ElementAt(0).PhotoId;

                                // Builds a copy of the old row with a new timestamp and file path,
                                // keeping ScanId, CustomerID, PhotoType and Encode.
                                Photo newTagDetailRecord = new Photo(scanQuery.ElementAt(0).ScanId, scanQuery.ElementAt(0).CustomerID, System.DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), sDateSubdirPart + File.Separator + App._file.Name, scanQuery.ElementAt(0).PhotoType, scanQuery.ElementAt(0).Encode);
                                // Reusing the old PhotoId makes Update overwrite the existing row
                                // instead of adding a new one.
                                newTagDetailRecord.PhotoId = tempPhotoId;
                                HomeActivity.dbConnection.Update(newTagDetailRecord);
                            }
                            else if (senderID == 2)
                            {
                                oldPhotoFilename = scanQuery.ElementAt(1).PhotoFilename;
                                tempPhotoId = scanQuery.ElementAt(1).PhotoId;
                                Photo newTagDetailRecord = new Photo(scanQuery.ElementAt(1).ScanId, scanQuery.ElementAt(1).CustomerID, System.DateTime.Now.ToString(ContactDetailsActivity.dateTimeFormat), sDateSubdirPart + File.Separator + App._file.Name, scanQuery.ElementAt(1).PhotoType, scanQuery.ElementAt(1).Encode);
                                newTagDetailRecord.PhotoId = tempPhotoId;
                                HomeActivity.dbConnection.Update(newTagDetailRecord);
                            }

                            // The old image file is deleted only after the row points at the new
                            // file. If senderID is neither 1 nor 2, oldPhotoFilename is empty, and
                            // the File then points at App._dir itself.
                            File fOld = new File(App._dir, oldPhotoFilename);
                            fOld.Delete();


                            int screenHeight = Resources.DisplayMetrics.HeightPixels;
                            int screenWidth = userPic1.Height;
                            App.bitmap = BitmapHelpers.LoadAndResizeBitmap(App._file.Path, screenWidth, screenHeight);
                            if (App.bitmap != null)
                            {
                                // Only the image changes here; the slot already has ShowAPicture
                                // attached from before.
                                if (senderID == 1)
                                    userPic1.SetImageBitmap(App.bitmap);
                                else if (senderID == 2)
                                    userPic2.SetImageBitmap(App.bitmap);
                                App.bitmap = null;
                            }

                            // Dispose of the Java side bitmap
                            System.GC.Collect();
                        }
                        else
                            Toast.MakeText(this, "Photo not saved. After taking picture, press checkmark to save photo.", ToastLength.Short).Show();
                        break;
                    }


            }
        }
        #endregion
    }
}
