/*
 * Runs the database maintenance screen. Button handlers export the scan and customer tables to
 * CSV, copy the raw database file, restore a chosen backup, show table counts with free storage,
 * send a diagnostic file by email, and delete scans, backups or photos by age. Long jobs run
 * inside Task.Run and post their UI work back with RunOnUiThread, so they share the one
 * progressdialog field and the static HomeActivity.dbConnection. Several jobs close that
 * connection and open a new one, which every other screen then uses. Deletion has three steps: a
 * delete button sets currentDeleteOption and opens ClearScanDataFragment, OnDialogClosed reads the
 * number of days, and confirmDeletion uses the stored option to choose which deletion runs.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ElleZa
{
    /// <summary>
    /// A full-screen activity that sets its orientation when it resumes and keeps a custom title
    /// bar showing the time and battery state up to date while it is in the foreground.
    /// </summary>
    [Activity(Label = "Manage Database", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class ManageDatabaseActivity : Activity
    {
        /// <summary>
        /// Holds "Scans", "Backups" or "Photos" once a delete button is pressed. confirmDeletion
        /// reads it later to choose its branch, so it must be set before the days dialog closes.
        /// </summary>
        public string currentDeleteOption = "";

        TextView tvTime;
        TextView tvBattery;
        ImageView ivWifi;
        ImageView ivBattery;
        TokenTitleBar newTitleBar;
        public const int EMAIL_REQUEST_CODE = 111;

        /// <summary>
        /// Request code for FilePickerActivity. OnActivityResult matches it to start the restore
        /// confirmation.
        /// </summary>
        public const int FILE_LIST_ID = 134;

        /// <summary>
        /// Shared by the delete, export and stats jobs. Each job replaces it with a new spinner
        /// dialog, and that job's final UI step hides and dismisses whichever dialog the field
        /// holds at that moment.
        /// </summary>
        ProgressDialog progressdialog;
        /// <summary>
        /// Fires every 10 seconds while the activity is resumed. Created in OnCreate, started in
        /// OnResume, stopped in OnPause and disposed in OnDestroy.
        /// </summary>
        private System.Timers.Timer titleBarTimer;
        /// <summary>
        /// Written on the UI thread by CheckDBStats and read by a later UI post in the same method
        /// to fill the stats dialog.
        /// </summary>
        string statsString = "";

        /// <summary>
        /// Builds the views, sets up the title bar timer and connects every button. Each handler
        /// wraps its call in try/catch so that an exception thrown while the call starts is shown
        /// in an alert instead of ending the activity.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Requests full screen and clears the flag that would force the status bar back on, so
            // the layout's own time and battery views take the place of the system bar.
            Window.AddFlags(Android.Views.WindowManagerFlags.Fullscreen);
            Window.ClearFlags(Android.Views.WindowManagerFlags.ForceNotFullscreen);

            SetContentView(Resource.Layout.activity_manage_database);

            // A plain dialog so the field is never null. Each background job replaces it with a
            // styled spinner before showing it.
            progressdialog = new ProgressDialog(this);

            tvTime = FindViewById<TextView>(Resource.Id.date);
            tvBattery = FindViewById<TextView>(Resource.Id.txtBattery);
            ivWifi = FindViewById<ImageView>(Resource.Id.ivwifi);
            ivBattery = FindViewById<ImageView>(Resource.Id.ivBattery);

            // TokenTitleBar gets the four status views and updates them itself through
            // updateTimeandBattery.
            newTitleBar = new TokenTitleBar(this,tvTime,tvBattery,ivWifi,ivBattery);

            // System.Timers.Timer raises Elapsed on a thread-pool thread. Views may only be
            // touched on the UI thread, so the handler marshals the update across.
            titleBarTimer = new System.Timers.Timer();
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += new System.Timers.ElapsedEventHandler((sender, e) =>
            {
                // Without RunOnUiThread the view updates would run off the main thread, and
                // Android throws when a view is changed from another thread.
                RunOnUiThread(() => newTitleBar.updateTimeandBattery());

            });


            // Exports the Customer table to CSV through ExportScansTask, which handles its own
            // errors and offers to email the file.
            var btnexportscans = FindViewById<Button>(Resource.Id.btnexportscans);
            btnexportscans.Click += (a, b) =>
            {
                try
                {
                    ExportScansTask();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Exports the CustStatus table to CSV through ExportCustomersTask.
            var btnexportcusts = FindViewById<Button>(Resource.Id.btnexportcustomers);
            btnexportcusts.Click += (a, b) =>
            {
                try
                {
                    ExportCustomersTask();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // This button makes a byte-for-byte copy of the database file with ExportDB and shows
            // its path in a toast.
            var btnback = FindViewById<Button>(Resource.Id.btnback);
            btnback.Click += (a, b) =>
            {
                try
                {
                    ExportDB(this);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Opens FilePickerActivity for a result. The chosen file name comes back in
            // OnActivityResult under FILE_LIST_ID.
            var btnrestore = FindViewById<Button>(Resource.Id.btnrestore);
            btnrestore.Click += (a, b) =>
            {
                try
                {
                    Intent intent = new Intent(this, typeof(FilePickerActivity));
                    StartActivityForResult(intent, FILE_LIST_ID);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            var btncheckdb = FindViewById<Button>(Resource.Id.btncheckdbstats);
            // The handler is async and awaits CheckDBStats, which returns a Task, so exceptions
            // from its background work come back here and are shown in an alert.
            btncheckdb.Click += async (a, b) =>
            {
                try
                {
                    await CheckDBStats();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Asks for confirmation before building and emailing the diagnostic raw-data file.
            var btnTokenSupport = FindViewById<Button>(Resource.Id.btntokensupport);
            btnTokenSupport.Click += (a, b) =>
            {
                try
                {
                    ShowReportDatabaseMessage();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }
            };

            // Each of the three delete buttons only records which kind of data to delete and opens
            // the days dialog. Nothing is deleted until confirmDeletion's Yes button is pressed.
            var btnDeleteAll = FindViewById<Button>(Resource.Id.btndeleteall);
            btnDeleteAll.Click += (a, b) =>
            {
                try
                {
                    DeleteAllMessage("Are you sure you want to delete scan data?");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            };

            var btnDeleteBackups = FindViewById<Button>(Resource.Id.btndeletebackups);
            btnDeleteBackups.Click += (a, b) =>
            {
                try
                {
                    DeleteBackupsMessage("Are you sure you want to delete backup data?");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            };

            var btnDeletePhotos = FindViewById<Button>(Resource.Id.btndeletephotos);
            btnDeletePhotos.Click += (a, b) =>
            {
                try
                {
                    DeletePhotosMessage("Are you sure you want to delete photo data?");
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            };

            // Closes the screen without changing anything.
            var btnCancel = FindViewById<Button>(Resource.Id.btncancelmanage);
            btnCancel.Click += (a, b) =>
            {
                try
                {
                    Finish();
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message);
                }

            };
        }

        /// <summary>
        /// Sets the orientation from HomeActivity.device.ScreenOrientation, where false gives
        /// portrait and true gives upside-down portrait. It then refreshes the title bar at once so
        /// it is not stale until the first tick 10 seconds later.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!HomeActivity.device.ScreenOrientation)// Portrait
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = ScreenOrientation.ReversePortrait;
            }
            newTitleBar.updateTimeandBattery();
            titleBarTimer.Start();
        }

        /// <summary>
        /// Stops the timer so no title bar updates are posted while the activity is not in the
        /// foreground.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            titleBarTimer.Stop();
        }

        /// <summary>
        /// Releases the timer. OnPause has already stopped it, because Android calls OnPause before
        /// OnDestroy.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
        }

        #region DELETE OPTIONS

        /// <summary>
        /// Deletes data on a background thread. dataToDelete is an age in days: a non-zero value
        /// deletes only rows older than that many days from Customer and CustStatus, and 0 clears
        /// the chosen tables along with OtherData and the matching photos. Tagged customers (a
        /// non-empty TagCode) survive unless deleteTaggedCustomers is true. The connection is
        /// reopened and vacuumed at the end.
        /// </summary>
        private async void DeleteTask(int dataToDelete, bool deleteScans, bool deleteCustomers, bool deleteTaggedCustomers)
        {
            await Task.Run(() =>
            {
                // Posted to the UI thread, so the spinner may appear a moment after the deletes
                // below have started.
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Clearing Data...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });


                // Age-based path. It touches only Customer and CustStatus, and leaves photos and
                // OtherData alone.
                if (dataToDelete != 0)
                {
                    if (deleteScans)
                    {
                        // The day count is built into SQLite's date modifier. For 30 the text is
                        // date('now','-30 days'), the UTC calendar date 30 days ago, and every
                        // Customer row whose AddDate is on or before it is removed.
                        HomeActivity.dbConnection.Execute("DELETE FROM Customer WHERE AddDate <= date('now','-" + dataToDelete.ToString() + " days')");

                    }
                    // Tagged and untagged customers go together here. The else branch keeps rows
                    // whose TagCode holds a value and deletes only those where it is NULL or
                    // empty.
                    if (deleteCustomers && deleteTaggedCustomers)
                    {
                        HomeActivity.dbConnection.Execute("DELETE FROM CustStatus WHERE LastScan <= date('now','-" + dataToDelete.ToString() + " days')");
                    }
                    else if (deleteCustomers)
                    {
                        HomeActivity.dbConnection.Execute("DELETE FROM CustStatus WHERE LastScan <= date('now','-" + dataToDelete.ToString() + " days') AND (TagCode IS NULL OR TagCode='')");
                    }
                }
                else
                {
                    // The untagged rows are read before they are deleted, because their
                    // CustomerIDs are needed further down to find their photos. If untagged
                    // customers are not being deleted this is an empty list, so no photos match.
                    var untaggedStatuses = deleteCustomers && !deleteTaggedCustomers ? HomeActivity.dbConnection.Query<CustStatus>("SELECT * FROM CustStatus WHERE TagCode IS NULL OR TagCode=''") : new List<CustStatus>();
                    if (deleteScans)
                    {
                        HomeActivity.dbConnection.DeleteAll<Customer>();
                    }
                    if (deleteCustomers && deleteTaggedCustomers)
                    {
                        HomeActivity.dbConnection.DeleteAll<CustStatus>();
                    }
                    else if (deleteCustomers)
                    {
                        HomeActivity.dbConnection.Execute("DELETE FROM CustStatus WHERE TagCode IS NULL OR TagCode=''");
                    }
                    // OtherData is cleared on every run of the 0-day path, whatever flags were
                    // passed.
                    HomeActivity.dbConnection.DeleteAll<OtherData>();

                    var documentsPath =
                  Android.OS.Environment.GetExternalStoragePublicDirectory(
                      Android.OS.Environment.DirectoryDocuments);
                    // The photo folder under the public Documents directory is created if it is
                    // missing, so the File objects below always have a parent. Deleting a file
                    // that is not there returns false and does not throw.
                    var filePath = new Java.IO.File(documentsPath, "ElleZaPics");
                    if (!filePath.Exists())
                    {
                        filePath.Mkdirs();
                    }

                    var photos = HomeActivity.dbConnection.Table<Photo>().ToList();
                    // With every customer going, every photo file and every Photo row is removed,
                    // whichever customer it belongs to.
                    if (deleteCustomers && deleteTaggedCustomers)
                    {
                        //Delete all Photos
                        for (int i = 0; i < photos.Count(); i++)
                        {
                            Java.IO.File fileName = new Java.IO.File(filePath, photos.ElementAt(i).PhotoFilename);
                            bool fileDelete = fileName.Delete();
                        }
                        HomeActivity.dbConnection.DeleteAll<Photo>();
                    }
                    else
                    {
                        // Otherwise only photos whose CustomerID belongs to a customer deleted
                        // above lose their file and their Photo row. Photos of tagged customers
                        // stay.
                        var allStatuses = untaggedStatuses;
                        List<string> untaggedCustIDs = new List<string>();
                        for (int i = 0; i < allStatuses.Count; i++)
                            untaggedCustIDs.Add(allStatuses[i].CustomerID);

                        for (int i = 0; i < photos.Count(); i++)
                        {


                            if (untaggedCustIDs.Contains(photos.ElementAt(i).CustomerID))
                            {
                                //Delete photo



                                Java.IO.File fileName = new Java.IO.File(filePath, photos.ElementAt(i).PhotoFilename);
                                bool fileDelete = fileName.Delete();
                                HomeActivity.dbConnection.Delete(photos.ElementAt(i));
                            }
                        }
                    }
                }
                // The shared static connection is closed and replaced with a new one on the same
                // path, passing the value from PinHandler.GetSVal() to the SQLCipher platform.
                // Other screens use the new object from here on.
                HomeActivity.dbConnection.Close();
                HomeActivity.dbConnection = new SQLite.Net.SQLiteConnection(
                new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(PinHandler.GetSVal()),
              HomeActivity.dbPath, true);
                // VACUUM rebuilds the database file so the pages freed by the deletes are returned
                // and the file shrinks.
                HomeActivity.dbConnection.Query<object>("VACUUM");

                // Runs after all the work, so the spinner stays up until the vacuum has finished.
                RunOnUiThread(() =>
                {
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                });

            });
        }
        #endregion

        #region EXPORT BUTTONS
        //Export as CSV
        private async void ExportScansTask()
        {
            // An exception inside Task.Run comes back at the await and lands in the catch below,
            // which dismisses the spinner and shows the message.
            try
            {
            await Task.Run(() =>
            {
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Exporting Scans...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });
                // Table<Customer>() is a query that is only run when the foreach below enumerates
                // it, so the rows are read while the file is being written.
                var customers = HomeActivity.dbConnection.Table<Customer>();
                string serialNo = "";
                // API 26 and below read the Build.Serial field. Newer levels call
                // Build.GetSerial(), which throws SecurityException when the phone-state
                // permission has not been granted, and the catch below then reports it.
                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    serialNo = Build.Serial;
                }
                else
                {
                    serialNo = Build.GetSerial();
                }
                // For example, serial ABC123 exporting on 5 March at 14:07:09 gives
                // CustomerScans_ABC123_<yyyyMMdd>_140709.csv in the directory from
                // HomeActivity.getDirectoryPath().
                string fileName = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "CustomerScans_" + serialNo + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                using (var fs = new FileStream(fileName, FileMode.Create))
                {

                    // The header row is every column name from the table schema, each followed by
                    // a comma, so the line ends with a trailing comma.
                    var cs = HomeActivity.dbConnection.GetTableInfo("Customer");

                    StringBuilder sb = new StringBuilder();
                    foreach (var c in cs)
                    {
                        sb.Append(c.Name);
                        sb.Append(",");
                    }
                    AddText(fs, sb.ToString());
                    AddNewLine(fs);
                    foreach (var customer in customers)
                    {
                        // Each row is written by hand in a fixed field order and is not derived
                        // from the header. Values are appended as they are, with no quoting, so a
                        // comma inside a value adds a field. In this export the first and eleventh
                        // fields are left empty.
                        sb = new StringBuilder();
                        sb.Append("");
                        sb.Append(",");
                        sb.Append(customer.FirstName);
                        sb.Append(",");
                        sb.Append(customer.Middle);
                        sb.Append(",");
                        sb.Append(customer.LastName);
                        sb.Append(",");
                        sb.Append(customer.Title);
                        sb.Append(",");
                        sb.Append(customer.Address1);
                        sb.Append(",");
                        sb.Append(customer.Address2);
                        sb.Append(",");
                        sb.Append(customer.City);
                        sb.Append(",");
                        sb.Append(customer.State);
                        sb.Append(",");
                        sb.Append(customer.Zip);
                        sb.Append(",");
                        sb.Append("");
                        sb.Append(",");
                        sb.Append(customer.DOB);
                        sb.Append(",");
                        sb.Append(customer.DocExpDate);
                        sb.Append(",");
                        sb.Append(customer.OptIn);
                        sb.Append(",");
                        sb.Append(customer.Phone);
                        sb.Append(",");
                        sb.Append(customer.Email);
                        sb.Append(",");
                        sb.Append(customer.DLClass);
                        sb.Append(",");
                        sb.Append(customer.DLRestriction);
                        sb.Append(",");
                        sb.Append(customer.DLEndorsement);
                        sb.Append(",");
                        sb.Append(customer.Sex);
                        sb.Append(",");
                        sb.Append(customer.Height);
                        sb.Append(",");
                        sb.Append(customer.HairColor);
                        sb.Append(",");
                        sb.Append(customer.EyeColor);
                        sb.Append(",");
                        sb.Append(customer.AddDate);
                        sb.Append(",");
                        sb.Append(customer.ReadStatus);
                        sb.Append(",");
                        sb.Append(customer.TagCode);
                        sb.Append(",");
                        sb.Append(customer.TagMessage);
                        sb.Append(",");
                        sb.Append(customer.TagNote);
                        sb.Append(",");
                        sb.Append(customer.TagExpiration);
                        sb.Append(",");
                        sb.Append(customer.ScanLocation);
                        sb.Append(",");
                        sb.Append(customer.ScanLocation);
                        sb.Append(",");
                        sb.Append(customer.ScanLocation);
                        sb.Append(",");
                        sb.Append(customer.Age);
                        sb.Append(",");
                        sb.Append(customer.DeviceName);
                        AddText(fs, sb.ToString());
                        AddNewLine(fs);
                    }
                }
                RunOnUiThread(() =>
                {
                    // Broadcasting a media scan of the new file makes it visible to file browsers
                    // and USB transfer without a device restart.
                    Intent mediaScanIntent = new Intent(
                Intent.ActionMediaScannerScanFile);
                    Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(fileName));
                    mediaScanIntent.SetData(contentUri);
                    this.SendBroadcast(mediaScanIntent);
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    // The email offer only appears if the file really exists on disk.
                    if (System.IO.File.Exists(fileName))
                        SendEmailMessage("File successfully saved in Documents/ElleZa folder.\n" +
                    "Would you like to send this file?", fileName, "AlmeLin Scan Export");
                });
            });
            }
            catch (Exception ex)
            {
                // Also reached when the background work fails after the spinner was posted.
                // Dismiss closes whichever dialog the shared field holds at that moment.
                progressdialog.Dismiss();
                ShowMessage(ex.Message);
            }
        }

        //Export Customers as CSV
        private async void ExportCustomersTask()
        {
            try
            {
            // Same flow as the scans export, but it reads CustStatus and writes
            // Customers_<serial>_<timestamp>.csv.
            await Task.Run(() =>
            {
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Exporting Customers...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });
                var customers = HomeActivity.dbConnection.Table<CustStatus>();
                string serialNo = "";
                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    serialNo = Build.Serial;
                }
                else
                {
                    serialNo = Build.GetSerial();
                }
                string fileName = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "Customers_" + serialNo + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                using (var fs = new FileStream(fileName, FileMode.Create))
                {

                    var cs = HomeActivity.dbConnection.GetTableInfo("CustStatus");

                    var sb = new StringBuilder();
                    foreach (var c in cs)
                    {
                        sb.Append(c.Name);
                        sb.Append(",");
                    }
                    AddText(fs, sb.ToString());
                    AddNewLine(fs);
                    foreach (var customer in customers)
                    {
                        // The CustStatus row layout also leaves its first and eleventh fields
                        // empty, and it adds the address-change, tag, visit, scan and
                        // record-change columns in a fixed order.
                        sb = new StringBuilder();
                        sb.Append("");
                        sb.Append(",");
                        sb.Append(customer.FirstName);
                        sb.Append(",");
                        sb.Append(customer.Middle);
                        sb.Append(",");
                        sb.Append(customer.LastName);
                        sb.Append(",");
                        sb.Append(customer.Title);
                        sb.Append(",");
                        sb.Append(customer.Address1);
                        sb.Append(",");
                        sb.Append(customer.Address2);
                        sb.Append(",");
                        sb.Append(customer.City);
                        sb.Append(",");
                        sb.Append(customer.State);
                        sb.Append(",");
                        sb.Append(customer.Zip);
                        sb.Append(",");
                        sb.Append("");
                        sb.Append(",");
                        sb.Append(customer.DOB);
                        sb.Append(",");
                        sb.Append(customer.DLExpiration);
                        sb.Append(",");
                        sb.Append(customer.Sex);
                        sb.Append(",");
                        sb.Append(customer.OptIn);
                        sb.Append(",");
                        sb.Append(customer.Phone);
                        sb.Append(",");
                        sb.Append(customer.Email);
                        sb.Append(",");
                        sb.Append(customer.AddrChangeBy);
                        sb.Append(",");
                        sb.Append(customer.AddrChangeDate);
                        sb.Append(",");
                        sb.Append(customer.TagCode);
                        sb.Append(",");
                        sb.Append(customer.TagMessage);
                        sb.Append(",");
                        sb.Append(customer.TagNote);
                        sb.Append(",");
                        sb.Append(customer.TagDate);
                        sb.Append(",");
                        sb.Append(customer.TagExpiration);
                        sb.Append(",");
                        sb.Append(customer.TagChangeBy);
                        sb.Append(",");
                        sb.Append(customer.TagChangeDate);
                        sb.Append(",");
                        sb.Append(customer.VisitCount);
                        sb.Append(",");
                        sb.Append(customer.LastVisit);
                        sb.Append(",");
                        sb.Append(customer.LastScan);
                        sb.Append(",");
                        sb.Append(customer.ScanCount);
                        sb.Append(",");
                        sb.Append(customer.ScanDeviceID);
                        sb.Append(",");
                        sb.Append(customer.RecordAddDate);
                        sb.Append(",");
                        sb.Append(customer.RecordAddDevice);
                        sb.Append(",");
                        sb.Append(customer.RecordChangeDate);
                        sb.Append(",");
                        sb.Append(customer.RecordChangeDevice);
                        AddText(fs, sb.ToString());
                        AddNewLine(fs);
                    }
                }
                RunOnUiThread(() =>
                {
                    Intent mediaScanIntent = new Intent(
                Intent.ActionMediaScannerScanFile);
                    Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(fileName));
                    mediaScanIntent.SetData(contentUri);
                    this.SendBroadcast(mediaScanIntent);
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                    if (System.IO.File.Exists(fileName))
                        SendEmailMessage("File successfully saved in Documents/ElleZa folder.\n" +
                    "Would you like to send this file?", fileName, "AlmeLin Customer Export");
                });
            });
            }
            catch (Exception ex)
            {
                progressdialog.Dismiss();
                ShowMessage(ex.Message);
            }
        }
        #endregion

        #region DB CHECKS
        /// <summary>
        /// Counts rows in the main and queued tables and measures external storage on a background
        /// thread, then reopens and vacuums the database and shows the results in a dialog. It
        /// returns a Task so the click handler can await it and catch its errors.
        /// </summary>
        private async Task CheckDBStats()
        {
            await Task.Run(() =>
            {
                RunOnUiThread(() =>
                {
                    progressdialog = new ProgressDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
                    progressdialog.SetCancelable(false);
                    progressdialog.Indeterminate = true;
                    progressdialog.SetMessage("Analyzing Database...");
                    progressdialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progressdialog.Show();
                });
                // ExecuteScalar<int> returns the single COUNT(*) value from each query. The tagged
                // count treats NULL and '' the same as no tag.
                int CustomerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM Customer");
                int CustStatusCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM CustStatus");
                int PhotosCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM Photo");
                int TagsCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM CustStatus WHERE TagCode IS NOT NULL AND TagCode<>''");
                int ScansToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM ScansToServer");
                int CustStatusToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM CustStatusToServer");
                int TagsToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM TagsToServer");
                int PhoneEmailToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM PhoneEmailToServer");
                int PhotoToServerCount = HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM PhotoToServer");


                // The "Cached data" figure is the total of the five ToServer tables. For example 4
                // scans, 2 statuses, 0 tags, 1 phone or email and 3 photos gives 10.
                int count = ScansToServerCount + CustStatusToServerCount + TagsToServerCount + PhoneEmailToServerCount + PhotoToServerCount;
                // StatFs reports block counts and block size. The long casts make sure each
                // multiplication is done in 64 bits and cannot overflow int.
                StatFs stat = new StatFs(Android.OS.Environment.ExternalStorageDirectory.Path);
                long bytesAvailable = (long)stat.AvailableBlocks * (long)stat.BlockSize;
                // 1073741824 is 2^30 bytes. For example 3,000,000 free blocks of 4096 bytes is
                // 12,288,000,000 bytes, which is about 11.444 and prints as "11.44" with the 0.##
                // format. Whole values print without decimals, so 8.0 prints as "8".
                float gigaAvailable = bytesAvailable / 1073741824f;

                long total = (long)stat.BlockSize * (long)stat.BlockCount;
                float gbTotal = total / 1073741824f;
                string storageTotal = String.Format("{0:0.##}", gbTotal);
                string storageAvailable = String.Format("{0:0.##}", gigaAvailable);
                // statsString is built in one UI post and read in a later one. Posts from the same
                // background thread run in order on the main looper, so the string is always ready
                // before the dialog reads it.
                RunOnUiThread(() =>
                {
                    var checkStats = new StringBuilder();
                    checkStats.Append("Database Stats");
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append("Number of Scans: ");
                    checkStats.Append(CustomerCount.ToString());
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append("Number of Customers: ");
                    checkStats.Append(CustStatusCount.ToString());
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append("Number of Photos: ");
                    checkStats.Append(PhotosCount.ToString());
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append("Tagged Customers: ");
                    checkStats.Append(TagsCount.ToString());
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append("Cached data: ");
                    checkStats.Append(count.ToString());
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append("Free Storage(Gigabytes):");
                    checkStats.Append(System.Environment.NewLine);
                    checkStats.Append(storageAvailable + " / " + storageTotal);
                    checkStats.Append(System.Environment.NewLine);
                    statsString = checkStats.ToString();
                });
                // Like DeleteTask, this replaces the shared connection with a new one and runs
                // VACUUM, so checking the stats also compacts the file.
                HomeActivity.dbConnection.Close();
                HomeActivity.dbConnection = new SQLite.Net.SQLiteConnection(
                new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(PinHandler.GetSVal()),
              HomeActivity.dbPath, true);
                HomeActivity.dbConnection.Query<object>("VACUUM");

                // The stats dialog is shown and the spinner is removed in one UI step, after the
                // vacuum has finished.
                RunOnUiThread(() =>
                {
                    AlertDialog.Builder dialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
                    dialog.SetMessage(statsString);
                    dialog.SetPositiveButton("OK", (a, b) => { });
                    dialog.Show();
                    progressdialog.Hide();
                    progressdialog.Dismiss();
                });
            });
        }

        #endregion

        #region RESTORE DB
        /// <summary>
        /// Handles the result of the file picker. On Result.Ok it reads the chosen name from the
        /// FileListFragment.FILELIST extra and asks for confirmation before restoring. A cancelled
        /// picker changes nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            switch (requestCode)
            {
                case FILE_LIST_ID:
                    if (resultCode == Result.Ok)
                    {
                        string folderLoc = data.GetStringExtra(FileListFragment.FILELIST);
                        //call confirm restore message
                        ConfirmRestoreMessage(folderLoc);
                    }
                    break;
                case EMAIL_REQUEST_CODE:
                    if (resultCode == Result.Ok)
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Waits 10 seconds without blocking a thread, then returns 1.
        /// </summary>
        public async Task<int> LongRunningOperationAsync()
        {
            await Task.Delay(10000);
            return 1;
        }
        #endregion

        #region STATIC METHODS
        /// <summary>
        /// Writes the Customer table to a timestamped CSV without any UI, so any Context can call
        /// it. The lambda returns the file name, so the task is really a Task&lt;string&gt; even
        /// though it is declared as Task.
        /// </summary>
        public static Task SetupScanExportAsync(Context sender)
        {
            return Task.Run(() =>
            {
                var customers = HomeActivity.dbConnection.Table<Customer>();
                string serialNo = "";
                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    serialNo = Build.Serial;
                }
                else
                {
                    serialNo = Build.GetSerial();
                }
                string fileName = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "CustomerScans_" + serialNo + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                using (var fs = new FileStream(fileName, FileMode.Create))
                {

                    var cs = HomeActivity.dbConnection.GetTableInfo("Customer");

                    StringBuilder sb = new StringBuilder();
                    foreach (var c in cs)
                    {
                        sb.Append(c.Name);
                        sb.Append(",");
                    }
                    AddText(fs, sb.ToString());
                    AddNewLine(fs);
                    foreach (var customer in customers)
                    {
                        sb = new StringBuilder();
                        // Unlike the instance export, this row starts with CustomerID and puts
                        // DLNumber in the eleventh field. The other fields follow the same order.
                        sb.Append(customer.CustomerID);
                        sb.Append(",");
                        sb.Append(customer.FirstName);
                        sb.Append(",");
                        sb.Append(customer.Middle);
                        sb.Append(",");
                        sb.Append(customer.LastName);
                        sb.Append(",");
                        sb.Append(customer.Title);
                        sb.Append(",");
                        sb.Append(customer.Address1);
                        sb.Append(",");
                        sb.Append(customer.Address2);
                        sb.Append(",");
                        sb.Append(customer.City);
                        sb.Append(",");
                        sb.Append(customer.State);
                        sb.Append(",");
                        sb.Append(customer.Zip);
                        sb.Append(",");
                        sb.Append(customer.DLNumber);
                        sb.Append(",");
                        sb.Append(customer.DOB);
                        sb.Append(",");
                        sb.Append(customer.DocExpDate);
                        sb.Append(",");
                        sb.Append(customer.OptIn);
                        sb.Append(",");
                        sb.Append(customer.Phone);
                        sb.Append(",");
                        sb.Append(customer.Email);
                        sb.Append(",");
                        sb.Append(customer.DLClass);
                        sb.Append(",");
                        sb.Append(customer.DLRestriction);
                        sb.Append(",");
                        sb.Append(customer.DLEndorsement);
                        sb.Append(",");
                        sb.Append(customer.Sex);
                        sb.Append(",");
                        sb.Append(customer.Height);
                        sb.Append(",");
                        sb.Append(customer.HairColor);
                        sb.Append(",");
                        sb.Append(customer.EyeColor);
                        sb.Append(",");
                        sb.Append(customer.AddDate);
                        sb.Append(",");
                        sb.Append(customer.ReadStatus);
                        sb.Append(",");
                        sb.Append(customer.TagCode);
                        sb.Append(",");
                        sb.Append(customer.TagMessage);
                        sb.Append(",");
                        sb.Append(customer.TagNote);
                        sb.Append(",");
                        sb.Append(customer.TagExpiration);
                        sb.Append(",");
                        sb.Append(customer.ScanLocation);
                        sb.Append(",");
                        sb.Append(customer.ScanLocation);
                        sb.Append(",");
                        sb.Append(customer.ScanLocation);
                        sb.Append(",");
                        sb.Append(customer.Age);
                        sb.Append(",");
                        sb.Append(customer.DeviceName);
                        AddText(fs, sb.ToString());
                        AddNewLine(fs);
                    }
                }
                // The media scan broadcast goes through the Context the caller passes in, because
                // a static method has no activity of its own to send it from.
                Intent mediaScanIntent = new Intent(
            Intent.ActionMediaScannerScanFile);
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(fileName));
                mediaScanIntent.SetData(contentUri);
                sender.SendBroadcast(mediaScanIntent);

                return fileName;
            });
        }

        /// <summary>
        /// The CustStatus version of the static export. It writes
        /// Customers_&lt;serial&gt;_&lt;timestamp&gt;.csv and the task's result is the file name.
        /// </summary>
        public static Task SetupCustomerExportAsync(Context sender)
        {
            return Task.Run(() =>
            {
                var customers = HomeActivity.dbConnection.Table<CustStatus>();
                string serialNo = "";
                if ((int)Build.VERSION.SdkInt <= 26)
                {
                    serialNo = Build.Serial;
                }
                else
                {
                    serialNo = Build.GetSerial();
                }
                string fileName = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "Customers_" + serialNo + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".csv";
                using (var fs = new FileStream(fileName, FileMode.Create))
                {

                    var cs = HomeActivity.dbConnection.GetTableInfo("CustStatus");

                    var sb = new StringBuilder();
                    foreach (var c in cs)
                    {
                        sb.Append(c.Name);
                        sb.Append(",");
                    }
                    AddText(fs, sb.ToString());
                    AddNewLine(fs);
                    foreach (var customer in customers)
                    {
                        sb = new StringBuilder();
                        sb.Append(customer.CustomerID);
                        sb.Append(",");
                        sb.Append(customer.FirstName);
                        sb.Append(",");
                        sb.Append(customer.Middle);
                        sb.Append(",");
                        sb.Append(customer.LastName);
                        sb.Append(",");
                        sb.Append(customer.Title);
                        sb.Append(",");
                        sb.Append(customer.Address1);
                        sb.Append(",");
                        sb.Append(customer.Address2);
                        sb.Append(",");
                        sb.Append(customer.City);
                        sb.Append(",");
                        sb.Append(customer.State);
                        sb.Append(",");
                        sb.Append(customer.Zip);
                        sb.Append(",");
                        sb.Append(customer.DLNumber);
                        sb.Append(",");
                        sb.Append(customer.DOB);
                        sb.Append(",");
                        sb.Append(customer.DLExpiration);
                        sb.Append(",");
                        sb.Append(customer.Sex);
                        sb.Append(",");
                        sb.Append(customer.OptIn);
                        sb.Append(",");
                        sb.Append(customer.Phone);
                        sb.Append(",");
                        sb.Append(customer.Email);
                        sb.Append(",");
                        sb.Append(customer.AddrChangeBy);
                        sb.Append(",");
                        sb.Append(customer.AddrChangeDate);
                        sb.Append(",");
                        sb.Append(customer.TagCode);
                        sb.Append(",");
                        sb.Append(customer.TagMessage);
                        sb.Append(",");
                        sb.Append(customer.TagNote);
                        sb.Append(",");
                        sb.Append(customer.TagDate);
                        sb.Append(",");
                        sb.Append(customer.TagExpiration);
                        sb.Append(",");
                        sb.Append(customer.TagChangeBy);
                        sb.Append(",");
                        sb.Append(customer.TagChangeDate);
                        sb.Append(",");
                        sb.Append(customer.VisitCount);
                        sb.Append(",");
                        sb.Append(customer.LastVisit);
                        sb.Append(",");
                        sb.Append(customer.LastScan);
                        sb.Append(",");
                        sb.Append(customer.ScanCount);
                        sb.Append(",");
                        sb.Append(customer.ScanDeviceID);
                        sb.Append(",");
                        sb.Append(customer.RecordAddDate);
                        sb.Append(",");
                        sb.Append(customer.RecordAddDevice);
                        sb.Append(",");
                        sb.Append(customer.RecordChangeDate);
                        sb.Append(",");
                        sb.Append(customer.RecordChangeDevice);
                        AddText(fs, sb.ToString());
                        AddNewLine(fs);
                    }
                }
                Intent mediaScanIntent = new Intent(
            Intent.ActionMediaScannerScanFile);
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(new Java.IO.File(fileName));
                mediaScanIntent.SetData(contentUri);
                sender.SendBroadcast(mediaScanIntent);

                return fileName;
            });
        }

        /// <summary>
        /// Writes a string as UTF-8 bytes. GetBytes never includes a byte-order mark, even though
        /// the encoding is built with one enabled, so no BOM is written at the start of the file.
        /// </summary>
        private static void AddText(FileStream fs, string value)
        {
            byte[] info = new System.Text.UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }
        /// <summary>
        /// Writes Environment.NewLine as ASCII bytes. This is "\n" on Android.
        /// </summary>
        private static void AddNewLine(FileStream fs)
        {
            byte[] newline = System.Text.Encoding.ASCII.GetBytes(System.Environment.NewLine);
            fs.Write(newline, 0, newline.Length);
        }

        #endregion

        #region  RAW DB TRANSFER FUNCTIONS

        //Backup DB
        public static void ExportDB(Context context)
        {

            // Copies the live database file byte for byte into dbcopy<yyyyMMdd_HHmmss>.db in the
            // export directory. The backup deletion later selects files by the "dbcopy" part of
            // that name, and restoreDB sends any name without ".sqlite" straight to File.Replace.
            Java.IO.File file = new Java.IO.File(HomeActivity.dbPath);
            Java.IO.FileInputStream fis = new Java.IO.FileInputStream(file);

            DateTime now = DateTime.Now;
            String extFile = HomeActivity.getDirectoryPath() + "/dbcopy" + now.ToString("yyyyMMdd_HHmmss") + ".db";
            Java.IO.FileOutputStream fos = new Java.IO.FileOutputStream(extFile);
            byte[] buffer = new byte[1024];
            int length;
            // Read returns the number of bytes read, and -1 at end of file, so the loop writes
            // each chunk of up to 1024 bytes and stops when no bytes come back.
            while ((length = fis.Read(buffer)) > 0)
            {
                fos.Write(buffer, 0, length);
            }

            fos.Flush();
            fos.Close();
            fis.Close();
            // The toast shows the full path so the user can find the backup file.
            Toast.MakeText(context, "Database successfully backed up as " + extFile, ToastLength.Short).Show();

        }

        //Copy DB
        public string copy(string filePath)
        {
            // Copies a file to rawdata.txt in the app's Personal folder, deleting any earlier copy
            // first. It returns the new path, or the original path if anything fails, in which
            // case a toast shows the error.
            try
            {
                Java.IO.File file = new Java.IO.File(filePath);
                Java.IO.FileInputStream fis = new Java.IO.FileInputStream(file);

                string extFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "/rawdata.txt";

                Java.IO.File existsFile = new Java.IO.File(extFile);
                if (existsFile.Exists())
                {
                    existsFile.Delete();
                }


                Java.IO.FileOutputStream fos = new Java.IO.FileOutputStream(extFile);
                byte[] buffer = new byte[1024];
                int length;
                while ((length = fis.Read(buffer)) > 0)
                {
                    fos.Write(buffer, 0, length);
                }

                fos.Flush();
                fos.Close();
                fis.Close();

                return extFile;
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Error 235: " + ex.Message, ToastLength.Short).Show();
            }
            return filePath;
        }


        public void restoreDB(string replacement)
        {
            // Swaps in a backup as the live database. The connection is closed first so the file
            // is not in use while it is replaced. A name containing ".sqlite" is first converted
            // into a database keyed with the PinHandler value. The old file is kept as
            // replacement_backup<filetime>.db, and a new connection is opened in both the success
            // and the failure path.
            try
            {
                HomeActivity.dbConnection.Close();
                DateTime now = DateTime.Now;
                // The replacement is a name relative to getDirectoryPath(), as the picker returns
                // it, not a full path.
                if (replacement.Contains(".sqlite"))
                {
                    // ToFileTime() gives the time as a 64-bit count of 100-nanosecond intervals,
                    // so two restores made at different moments get different temporary and backup
                    // names.
                    string encryptTemi = HomeActivity.getDirectoryPath() + "/backup_encrypt" + now.ToFileTime().ToString() + ".db";
                    string extFile = HomeActivity.getDirectoryPath() + "/" + replacement;
                    // The selected file is opened with an empty string rather than the PinHandler
                    // value.
                    using (var db = new SQLite.Net.SQLiteConnection(new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(""), extFile, true))
                    {
                        // Attaches a new database file under the name encrypted with the
                        // PinHandler value as its key. sqlcipher_export copies the whole schema
                        // and data into it, and it is detached before the connection is disposed
                        // so the file is complete.
                        db.Execute("ATTACH DATABASE ? AS encrypted KEY ?", encryptTemi, PinHandler.GetSVal());
                        db.Query<object>("SELECT sqlcipher_export('encrypted')");
                        db.Execute("DETACH DATABASE encrypted;");
                    }

                    string backupDB = HomeActivity.getDirectoryPath() + "/replacement_backup" + now.ToFileTime().ToString() + ".db";
                    // File.Replace moves the converted file onto dbPath and first moves the old
                    // database to backupDB, so the previous data stays on disk.
                    System.IO.File.Replace(encryptTemi, HomeActivity.dbPath, backupDB);
                }
                else
                {
                    string backupDB = HomeActivity.getDirectoryPath() + "/replacement_backup" + now.ToFileTime().ToString() + ".db";
                    string extFile = HomeActivity.getDirectoryPath() + "/" + replacement;
                    // Files without ".sqlite" are used as they are. The picked file itself is
                    // moved into place, so it no longer exists under its old name afterwards.
                    System.IO.File.Replace(extFile, HomeActivity.dbPath, backupDB);
                    Toast.MakeText(this, "Successfully Restored DB", ToastLength.Long).Show();
                }
                // Reopens the shared connection with the PinHandler value so the rest of the app
                // sees the restored data.
                HomeActivity.dbConnection = new SQLite.Net.SQLiteConnection(new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(PinHandler.GetSVal()), HomeActivity.dbPath, true);
            }
            catch (Exception ex)
            {
                // After showing the error it tries to reopen the shared connection, so the app is
                // not left with a closed one. A second failure is ignored.
                ShowMessage(ex.Message);
                try
                {
                    HomeActivity.dbConnection = new SQLite.Net.SQLiteConnection(new SQLite.Net.Platform.SQLCipher.XamarinAndroid.SQLitePlatformAndroid(PinHandler.GetSVal()), HomeActivity.dbPath, true);
                }
                catch (Exception)
                {
                }
            }

        }

        //Send email with file attachment
        public void sendEmailWithAttachment(string filePath, string emailTitle)
        {
            Intent messageIntent = new Intent(Intent.ActionSend);
            Java.IO.File file = new Java.IO.File(filePath);
            Android.Net.Uri uri = Android.Net.Uri.FromFile(file);
            // Makes the file readable by everyone (ownerOnly false), so the receiving mail app can
            // open it through the file URI.
            file.SetReadable(true, false);
            //Extras
            messageIntent.PutExtra(Android.Content.Intent.ExtraSubject, emailTitle);
            messageIntent.PutExtra(Intent.ExtraStream, uri);

            // The message/rfc822 type limits the chooser mostly to email apps.
            messageIntent.SetType("message/rfc822");
            this.StartActivity(Intent.CreateChooser(messageIntent, "Send mail..."));
        }
        #endregion

        #region MESSAGES/DIALOGS

        /// <summary>
        /// Shows a single OK alert in the device default light theme. It is used for every error
        /// message on this screen.
        /// </summary>
        private void ShowMessage(string message)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
            dialog.SetMessage(message);
            dialog.SetPositiveButton("OK", (a, b) => { });
            dialog.Show();
        }

        /// <summary>
        /// Asks whether to email the exported file, and on Yes hands it to sendEmailWithAttachment
        /// with the given subject.
        /// </summary>
        private void SendEmailMessage(string message, string filePath, string emailTitle)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
            dialog.SetMessage(message);
            dialog.SetPositiveButton("Yes", (a, b) =>
            {
                try
                {
                    var builder = new Android.OS.StrictMode.VmPolicy.Builder();
                    Android.OS.StrictMode.SetVmPolicy(builder.Build());


                }
                catch (Exception)
                {
                }
                sendEmailWithAttachment(filePath, emailTitle);
            });
            dialog.SetNegativeButton("No", (a, b) => { });
            dialog.Show();
        }

        /// <summary>
        /// Sets the option to "Scans" and opens ClearScanDataFragment with the same deleteType. Its
        /// DialogClosed event passes the chosen days and flags to OnDialogClosed.
        /// </summary>
        private void DeleteAllMessage(string message)
        {

            currentDeleteOption = "Scans";
            ClearScanDataFragment clearScanDataFragment = ClearScanDataFragment.NewInstance();
            clearScanDataFragment.deleteType = currentDeleteOption;
            clearScanDataFragment.DialogClosed += OnDialogClosed;
            clearScanDataFragment.Show(FragmentManager, "dialog");
        }

        /// <summary>
        /// Same as the scans path with the "Backups" option, which makes confirmDeletion remove
        /// dbcopy files by age.
        /// </summary>
        private void DeleteBackupsMessage(string message)
        {

            currentDeleteOption = "Backups";
            ClearScanDataFragment clearScanDataFragment = ClearScanDataFragment.NewInstance();
            clearScanDataFragment.deleteType = currentDeleteOption;
            clearScanDataFragment.DialogClosed += OnDialogClosed;
            clearScanDataFragment.Show(FragmentManager, "dialog");
        }

        /// <summary>
        /// Same as the scans path with the "Photos" option, which makes confirmDeletion remove
        /// photo rows and image files by age.
        /// </summary>
        private void DeletePhotosMessage(string message)
        {

            currentDeleteOption = "Photos";
            ClearScanDataFragment clearScanDataFragment = ClearScanDataFragment.NewInstance();
            clearScanDataFragment.deleteType = currentDeleteOption;
            clearScanDataFragment.DialogClosed += OnDialogClosed;
            clearScanDataFragment.Show(FragmentManager, "dialog");
        }

        // Handle the popup dialog returning a value
        private void OnDialogClosed(object sender, ClearScanDataFragment.DialogEventArgs e)
        {
            // Reads the days and the three flags from the dialog. A value of 0 or more asks for a
            // final confirmation, -1 shows an invalid-input toast, and any other negative value
            // does nothing.
            int returnValue = e.ReturnValue;
            bool deleteCustomers = e.DeleteCustomers;
            bool deleteScans = e.DeleteScans;
            bool deleteTaggedCustomers = e.DeleteTaggedCustomers;
            if (returnValue >= 0)
            {
                string message = "Are you sure you want to delete all scans older than " + returnValue.ToString() + "  day(s)?";
                confirmDeletion(returnValue, message, deleteScans, deleteCustomers, deleteTaggedCustomers);
            }
            else if (returnValue == -1)
                Toast.MakeText(this, "Not a valid days to delete", ToastLength.Short).Show();
            return;
        }

        /// <summary>
        /// Shows a Yes/No warning and, on Yes, runs the deletion chosen by currentDeleteOption.
        /// Scans run in the background through DeleteTask. Backup and photo deletion run right here
        /// on the UI thread inside the click handler.
        /// </summary>
        public void confirmDeletion(int dataToDelete, string message, bool deleteScans, bool deleteCustomers, bool deleteTaggedCustomers)
        {

            AlertDialog.Builder dialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
            dialog.SetMessage(message + "\n\nWARNING: This action cannot be undone.");
            dialog.SetPositiveButton("Yes", (a, b) => {

                // The three flags only matter for the Scans option. The Backups and Photos
                // branches use the day count alone.
                if (currentDeleteOption == "Scans")
                {
                    DeleteTask(dataToDelete, deleteScans, deleteCustomers, deleteTaggedCustomers);
                }
                else if (currentDeleteOption == "Backups")
                {
                    var documentsPath =
                          Android.OS.Environment.GetExternalStoragePublicDirectory(
                              Android.OS.Environment.DirectoryDocuments);
                    // The backup folder under public Documents is created if it is missing, so
                    // ListFiles returns an array and not null.
                    var filePath = new Java.IO.File(documentsPath, "ElleZa");
                    if (!filePath.Exists())
                    {
                        filePath.Mkdirs();
                    }

                    Java.IO.File[] all = filePath.ListFiles();
                    List<Java.IO.File> insPics = new List<Java.IO.File>();

                    DateTime dtCompare;

                    for (var i = 0; i < all.Length; i++)
                    {
                        // Only names containing "dbcopy", the prefix ExportDB writes, count as
                        // backups. Other files in the folder are never touched.
                        if (all[i].Name.Contains("dbcopy"))
                        {
                            insPics.Add(all[i]);
                            long fileModTime = all[i].LastModified();


                        }

                    }

                    // The cutoff is now minus the given days. With 7 days on the 10th at noon,
                    // every backup last modified before noon on the 3rd is deleted, and with 0
                    // days every backup older than this moment goes.
                    dtCompare = DateTime.Now - new TimeSpan(dataToDelete, 0, 0, 0);
                    foreach (var file in insPics)
                    {
                        DateTime tester = dtCompare;

                        // LastModified() is milliseconds since the Unix epoch, which
                        // ConvertUnixTimeStamp turns into local time before the comparison.
                        if (tester > ConvertUnixTimeStamp(file.LastModified().ToString()))
                        {

                            bool fileDelete = file.Delete();
                        }
                        long lm = file.LastModified();
                    }
                }
                else if (currentDeleteOption == "Photos")
                {


                    var documentsPath =
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryDocuments);
                    // Photo rows come first. Each row's PhotoDate is parsed, and a row older than
                    // the cutoff loses its image file from the photo folder and its row in the
                    // Photo table.
                    var filePath = new Java.IO.File(documentsPath, "ElleZaPics");
                    if (!filePath.Exists())
                    {
                        filePath.Mkdirs();
                    }

                    var photos = HomeActivity.dbConnection.Table<Photo>();
                    var notDeleted = photos.ToList();
                    DateTime dtCompare = DateTime.Now - new TimeSpan(dataToDelete, 0, 0, 0);
                    for (int i = 0; i < notDeleted.Count(); i++)
                    {


                        DateTime dtPhotoDate = DateTime.Now;
                        // When PhotoDate does not parse, TryParse sets the out value to
                        // DateTime.MinValue, which is earlier than any cutoff, so that photo is
                        // deleted.
                        bool dtSuccess = DateTime.TryParse(notDeleted.ElementAt(i).PhotoDate, out dtPhotoDate);
                        if (dtPhotoDate < dtCompare)
                        {
                            Java.IO.File fileName = new Java.IO.File(filePath, notDeleted.ElementAt(i).PhotoFilename);
                            bool fileDelete = fileName.Delete();
                            HomeActivity.dbConnection.Delete(notDeleted[i]);
                        }


                    }
                    // After the table-driven pass, image files on disk are cleared by modification
                    // time: first those in FreePics subfolders, then the .jpg files directly in
                    // the photo folder, whether or not a Photo row refers to them.
                    deleteFreePics(dataToDelete);
                    deletePics(dataToDelete);
                }
            });
            dialog.SetNegativeButton("No!", (a, b) => { });
            dialog.Show();
        }

        /// <summary>
        /// Looks one level into the FreePics folder. In each subfolder it deletes files whose name
        /// contains ".jpg" and that were last modified before now minus the given days. Files lying
        /// directly in FreePics and deeper folders are not examined.
        /// </summary>
        public void deleteFreePics(int dataToDelete)
        {
            var documentsPath =
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryDocuments);
            // Path.Combine builds the nested folder name, and Mkdirs creates both levels if needed
            // so ListFiles returns an array.
            var filePath = new Java.IO.File(documentsPath, Path.Combine("ElleZaPics","FreePics"));
            if (!filePath.Exists())
            {
                filePath.Mkdirs();
            }

            Java.IO.File[] all = filePath.ListFiles();

            for (var a = 0; a < all.Length; a++)
            {
                if (all[a].IsDirectory)
                {
                    Java.IO.File[] photos = all[a].ListFiles();
                    List<Java.IO.File> insPics = new List<Java.IO.File>();
                    for (var i = 0; i < photos.Length; i++)
                    {
                        if (photos[i].Name.Contains(".jpg"))
                        {
                            insPics.Add(photos[i]);
                            long fileModTime = photos[i].LastModified();


                        }

                    }
                    // For example, with 30 days a picture saved 31 days ago is older than the
                    // cutoff and is deleted, and one saved 29 days ago stays.
                    DateTime dtCompare = DateTime.Now - new TimeSpan(dataToDelete, 0, 0, 0);
                    foreach (var file in insPics)
                    {
                        DateTime tester = ConvertUnixTimeStamp(file.LastModified().ToString()).Value;
                        if (dtCompare > tester)
                        {

                            bool fileDelete = file.Delete();
                        }
                        long lm = file.LastModified();
                    }
                }
            }

        }

        /// <summary>
        /// Deletes the .jpg files lying directly in the photo folder that were last modified before
        /// now minus the given days. Subfolders such as FreePics are skipped because their names
        /// have no ".jpg".
        /// </summary>
        public void deletePics(int dataToDelete)
        {
            var documentsPath =
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryDocuments);
            var filePath = new Java.IO.File(documentsPath, "ElleZaPics");
            if (!filePath.Exists())
            {
                filePath.Mkdirs();
            }

            Java.IO.File[] all = filePath.ListFiles();

            List<Java.IO.File> insPics = new List<Java.IO.File>();

            for (var i = 0; i < all.Length; i++)
            {
                if (all[i].Name.Contains(".jpg"))
                {
                    insPics.Add(all[i]);
                    long fileModTime = all[i].LastModified();


                }

            }
            DateTime dtCompare = DateTime.Now - new TimeSpan(dataToDelete, 0, 0, 0);
            foreach (var file in insPics)
            {
                DateTime tester = dtCompare;

                if (tester > ConvertUnixTimeStamp(file.LastModified().ToString()))
                {

                    bool fileDelete = file.Delete();
                }
                long lm = file.LastModified();
            }

        }
        public static DateTime? ConvertUnixTimeStamp(string unixTimeStamp)
        {
            double unixTimeStampInTicks = Convert.ToDouble(unixTimeStamp);
            DateTime unixStart = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            unixStart = unixStart.AddMilliseconds(unixTimeStampInTicks).ToLocalTime();
            return unixStart;
        }

        /// <summary>
        /// Shows the chosen backup file name and calls restoreDB with that name only if the user
        /// presses OK.
        /// </summary>
        private void ConfirmRestoreMessage(string fileLoc)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
            dialog.SetMessage("Are you sure you want to replace the current data with the selected backup?\n\nFile:" + fileLoc);
            dialog.SetPositiveButton("OK", (a, b) =>
            {
                restoreDB(fileLoc);
            });
            dialog.SetNegativeButton("Cancel", (a, b) => { });
            dialog.Show();
        }

        /// <summary>
        /// Warns the user before building and emailing the diagnostic file, and only proceeds on
        /// OK.
        /// </summary>
        private void ShowReportDatabaseMessage()
        {
            string message = "";
            message = "Would you like to send your data to Velrator support? Please only use this feature if there has been a specific issue with an ID not correctly scanning.";
            StringBuilder sb = new StringBuilder();
            sb.Append(message);
            AlertDialog.Builder dialog = new AlertDialog.Builder(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
            dialog.SetMessage(sb.ToString());
            dialog.SetPositiveButton("OK", (a, b) =>
            {
                sendDataToVelrator();
            });
            dialog.SetNegativeButton("Cancel", (a, b) => { });
            dialog.Show();
        }

        // Customer Support Function
        private void sendDataToVelrator()
        {
            //get all async scans and append them to text file
            string fileName = HomeActivity.getDirectoryPath() + Java.IO.File.Separator + "garsavex.inx";
            // Writes a text file whose header lists device identifiers, followed by every
            // OtherData row's scan time, ASCII and Hex values, with "\n\r" between the parts. It
            // copies the file to the Personal folder and then opens the email chooser with the
            // file from the export directory attached.
            string fileCopied;

            try
            {
                var scans = HomeActivity.dbConnection.Table<OtherData>();
                using (var fs = new FileStream(fileName, FileMode.Create))
                {
                    // Settings.Secure.AndroidId gives the per-device id shown on the first line.
                    var idWithoutHyphens = Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                    TelephonyManager telephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
                    var uuid = "";
                    try
                    {
                        // Reading DeviceId needs the phone-state permission. Without it a
                        // SecurityException is thrown and swallowed, and UUID is written empty.
                        uuid = telephonyManager.DeviceId;
                    }
                    catch (Java.Lang.SecurityException)
                    {
                    }
                    var wifiManager = (Android.Net.Wifi.WifiManager)GetSystemService(Context.WifiService);
                    var macAddress = wifiManager.ConnectionInfo.MacAddress;
                    var bt = BluetoothAdapter.DefaultAdapter;
                    var btAdd = bt.Address;

                    StringBuilder sb = new StringBuilder();
                    sb.Append("ID: " + idWithoutHyphens);
                    sb.Append('\n');
                    sb.Append("UUID: " + uuid);
                    sb.Append('\n');
                    sb.Append("MAC: " + macAddress);
                    sb.Append('\n');
                    sb.Append("BT: " + btAdd);
                    sb.Append('\n');
                    sb.Append("Device: " + Build.Manufacturer + " " + Build.Model);
                    sb.Append('\n');
                    sb.Append("S/N: " + Build.Serial);
                    sb.Append('\n');
                    AddText(fs, sb.ToString());
                    // Each OtherData row becomes four parts separated by "\n\r": the ScanTime
                    // text, the ASCII value, the Hex value and a blank separator.
                    foreach (var scan in scans)
                    {
                        sb = new StringBuilder();
                        sb.Append(scan.ScanTime.ToString());
                        sb.Append("\n\r");
                        sb.Append(scan.ASCII);
                        sb.Append("\n\r");
                        sb.Append(scan.Hex);
                        sb.Append("\n\r");
                        sb.Append("\n\r");
                        AddText(fs, sb.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while writing is only shown as a toast, so the copy and the email
                // below still run with whatever was written.
                Toast.MakeText(this, "Error 546: " + ex.Message, ToastLength.Short).Show();
            }


            // copy puts rawdata.txt in the Personal folder and returns its path. The attachment
            // below still uses fileName from the export directory.
            fileCopied = copy(fileName);

            try
            {
                var builder = new Android.OS.StrictMode.VmPolicy.Builder();
                Android.OS.StrictMode.SetVmPolicy(builder.Build());


            }
            catch (Exception)
            {
            }
            sendEmailWithAttachment(fileName, "ElleZa Diagnostic Raw Data");


        }

        /// <summary>
        /// Waits the given number of milliseconds without blocking a thread, then deletes the named
        /// file. Whether the delete succeeded is not checked.
        /// </summary>
        public static async Task SleepDelete(int ms, string fileName)
        {
            await Task.Delay(ms);
            Java.IO.File tempFile = new Java.IO.File(fileName);
            bool deleted = tempFile.Delete();
        }

        private void ShowDatabaseStats()
        {



        }

        #endregion
    }
}
