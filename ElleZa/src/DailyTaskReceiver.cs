/*
 * Runs a maintenance pass each time its broadcast arrives, with OnReceive calling the steps in a
 * fixed order. First it calls ExportDB unless a backup under 24 hours old exists, then deletes the
 * oldest backups while their total size exceeds a cap. Next it trims untagged rows from oversized
 * tables, deletes aged rows if auto-delete is enabled, and finally starts any exports that are
 * due. Settings come from the first Device row, and all database work goes through
 * HomeActivity.dbConnection. Most steps catch their own exceptions; CheckForFullDatabase has no
 * catch, so an exception there ends OnReceive before auto-delete and auto-export run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace ElleZa
{
    [BroadcastReceiver]
    public class DailyTaskReceiver : BroadcastReceiver
    {
        /// <summary>
        /// A byte limit compared with the summed FileInfo.Length values; 3000000000 exceeds the int
        /// range, hence long.
        /// </summary>
        public long maxTotalBackupSize = 3000000000;
        /// <summary>
        /// Trimming starts only when a count exceeds its limit plus buffer, e.g. more than 75,500
        /// Customer rows or 50,500 CustStatus rows.
        /// </summary>
        public int maxScans = 75000;
        public int maxCustomers = 50000;
        /// <summary>
        /// One trim removes at most 500 untagged rows, so 75,501 scans drop to 75,001, which is
        /// under the 75,500 trigger, and the next run trims nothing.
        /// </summary>
        public int buffer = 500;
        public override void OnReceive(Context context, Intent intent)
        {
            System.Console.WriteLine("alarm fired");
            CreateDailyBackup(context, intent);
            CheckForTooManyBackups(context, intent);
            CheckForFullDatabase(context, intent);
            CheckForAutoDelete(context, intent);
            CheckForAutoExport(context, intent);
        }

        /// <summary>
        /// A file counts as a backup if its name contains 'dbcopy' and either '.sqlite' or '.db'.
        /// ExportDB is called only when none of them was created within the last 24 hours.
        /// </summary>
        private void CreateDailyBackup( Context context, Intent intent )
        {
            try
            {
                IList<FileSystemInfo> backupDBList = new List<FileSystemInfo>();

                var d = new DirectoryInfo(HomeActivity.getDirectoryPath());

                // Only entries that Helpers.IsVisible accepts are considered, here and in the size
                // check.
                foreach (var file in d.GetFileSystemInfos().Where(item => Helpers.IsVisible(item)))
                {
                    if ((file.Name.Contains(".sqlite") || file.Name.Contains(".db")) && file.Name.Contains("dbcopy"))
                    {
                        backupDBList.Add(file);
                    }
                }

                bool isFileCreatedToday = false;
                string fileCreated = "";
                foreach (FileSystemInfo f in backupDBList)
                {
                    // Age is elapsed time from CreationTime, not the calendar day: a backup made
                    // 23 hours ago still blocks a new one today.
                    var worked = DateTime.Now - f.CreationTime;
                    if (worked.TotalHours < 24)
                    {
                        isFileCreatedToday = true;
                        fileCreated = worked.Hours + " " + f.Name;
                    }
                }

                if (!isFileCreatedToday)
                {
                    ManageDatabaseActivity.ExportDB(context);
                }
            }
            catch (System.Exception ex)
            {
                // Errors surface as a long toast instead of stopping OnReceive, so the later steps
                // still run.
                Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Deletes the oldest backups one at a time, relisting the folder after each delete, until
        /// the total is back under maxTotalBackupSize.
        /// </summary>
        private void CheckForTooManyBackups(Context context, Intent intent)
        {
            try {
                IList<FileInfo> backupDBList = new List<FileInfo>();
                DirectoryInfo d = new DirectoryInfo(HomeActivity.getDirectoryPath());
                long totalBackupSize = 0;

                foreach (FileInfo file in d.GetFiles().Where(item => Helpers.IsVisible(item)))
                {
                    // Unlike CreateDailyBackup, only names containing '.db' count here, so a
                    // dbcopy file named with '.sqlite' but not '.db' is never counted or pruned.
                    if (file.Name.Contains(".db") && file.Name.Contains("dbcopy"))
                    {
                        backupDBList.Add(file);
                        totalBackupSize += file.Length;
                    }
                }

                // Ascending CreationTime puts the oldest backup at index 0, which is the one
                // deleted first.
                backupDBList = backupDBList.OrderBy(x => x.CreationTime).ToList();

                int numberOfBackupsRemoved = 0;
                if (totalBackupSize > maxTotalBackupSize)
                {
                    // Each pass deletes one file, then rebuilds the list and total from a fresh
                    // listing. For example, four backups of 1,000,000,000 bytes total
                    // 4,000,000,000; after one delete, the 3,000,000,000 left is not over the cap,
                    // so the loop stops.
                    while (totalBackupSize > maxTotalBackupSize) {
                        totalBackupSize = 0;
                        if (backupDBList.Count > 0)
                        {
                            backupDBList[0].Delete();
                            numberOfBackupsRemoved++;
                        }
                        backupDBList = new List<FileInfo>();
                        foreach (FileInfo file in d.GetFiles().Where(item => Helpers.IsVisible(item)))
                        {
                            if (file.Name.Contains(".db") && file.Name.Contains("dbcopy"))
                            {
                                backupDBList.Add(file);
                                totalBackupSize += file.Length;
                            }
                        }
                        backupDBList = backupDBList.OrderBy(x => x.CreationTime).ToList();
                    }
                }
                if (numberOfBackupsRemoved > 0)
                {
                    Toast.MakeText(context, numberOfBackupsRemoved.ToString() + " backups removed due to too many backups on the system", ToastLength.Short).Show();
                }
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error(ex.Message,ex.Message.ToString());
            }

        }

        private void CheckForFullDatabase(Context context, Intent intent)
        {
            // Counts cover all rows, tagged or not, but the clear methods delete only untagged
            // ones.
            var customers = HomeActivity.dbConnection.Table<Customer>();
            if(customers.Count() > maxScans + buffer)
            {
                clear500Scans();
            }

            var customerstatus = HomeActivity.dbConnection.Table<CustStatus>();
            if (customerstatus.Count() > maxCustomers + buffer)
            {
                clear500Customers();
            }
        }

        private void clear500Customers()
        {
            // Deletes the 500 untagged CustStatus rows with the lowest ROWIDs; tagged rows are
            // never touched.
            HomeActivity.dbConnection.Execute("DELETE FROM CustStatus WHERE ROWID IN(SELECT ROWID FROM CustStatus WHERE TagCode IS NULL OR TagCode = '' ORDER BY ROWID ASC LIMIT 500)");
        }

        private void clear500Scans()
        {
            HomeActivity.dbConnection.Execute("DELETE FROM Customer WHERE ROWID IN(SELECT ROWID FROM Customer WHERE TagCode IS NULL OR TagCode = '' ORDER BY ROWID ASC LIMIT 500)");
        }

        private void CheckForAutoDelete(Context context, Intent intent)
        {
            var device = HomeActivity.dbConnection.Table<Device>();
            if (device.Count() > 0)
            {
                Boolean boolValue = false;
                // AutoDelete is text; TryParse accepts only 'true' or 'false' in any letter case,
                // so any other value, such as 'yes', leaves auto-delete off.
                Boolean.TryParse(device.ElementAt(0).AutoDelete, out boolValue);
                if (boolValue)
                {
                    try
                    {
                        // Builds an SQLite date modifier: AutoDeleteDays 30 gives '-30 days', and
                        // date('now', '-30 days') is the YYYY-MM-DD text of the UTC day 30 days
                        // back.
                        string dateModifier = "-" + device.ElementAt(0).AutoDeleteDays.ToString() + " days";
                        // Scan rows are removed by age alone, tagged or not; only the CustStatus
                        // deletes below consider TagCode.
                        HomeActivity.dbConnection.Execute("DELETE FROM Customer WHERE AddDate <= date('now', ?)", dateModifier);
                        // Without AutoDeleteTaggedCustomers, only old customers with an empty
                        // or NULL TagCode are removed.
                        if (device.ElementAt(0).AutoDeleteCustomers && device.ElementAt(0).AutoDeleteTaggedCustomers)
                            HomeActivity.dbConnection.Execute("DELETE FROM CustStatus WHERE LastScan <= date('now', ?)", dateModifier);
                        else if (device.ElementAt(0).AutoDeleteCustomers)
                            HomeActivity.dbConnection.Execute("DELETE FROM CustStatus WHERE LastScan <= date('now', ?) AND (TagCode IS NULL OR TagCode='')", dateModifier);
                    }
                    catch (System.Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                    }
                }
            }
        }
        /// <summary>
        /// Scans and customers follow the same rule independently. An interval of 1, 7 or 30
        /// triggers the export once at least that many whole days have passed since the last
        /// completion, and the stamp is then reset to now. Any other interval value never triggers
        /// an export.
        /// </summary>
        private void CheckForAutoExport(Context context, Intent intent)
        {
            var device = HomeActivity.dbConnection.Table<Device>();
            if (device.Count() > 0)
            {
                Device device1 = device.ElementAt(0);
                if (device1.AutoExportScans)
                {
                    try {
                        DateTime now = DateTime.Now;
                        // ts.Days counts whole days only: 6 days 23 hours gives 6, so a weekly
                        // export waits for a later run.
                        TimeSpan ts = now - device1.AutoExportScansLastCompleted;

                        if (device1.AutoExportScansTime == 1 && ts.Days >= 1)
                        {
                            ManageDatabaseActivity.SetupScanExportAsync(context);
                            // The stamp is written as soon as the call returns; this UPDATE has no
                            // WHERE, so every Device row gets it.
                            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportScansLastCompleted = ?", DateTime.Now);
                        }
                        else if (device1.AutoExportScansTime == 7 && ts.Days >= 7)
                        {
                            ManageDatabaseActivity.SetupScanExportAsync(context);
                            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportScansLastCompleted = ?", DateTime.Now);
                        }
                        else if (device1.AutoExportScansTime == 30 && ts.Days >= 30)
                        {
                            ManageDatabaseActivity.SetupScanExportAsync(context);
                            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportScansLastCompleted = ?", DateTime.Now);
                        }
                    } catch(System.Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                    }
                }

                if (device1.AutoExportCustomers)
                {
                    try {
                        DateTime now = DateTime.Now;
                        TimeSpan ts = now - device1.AutoExportCustomersLastCompleted;

                        if (device1.AutoExportCustomersTime == 1 && ts.Days >= 1)
                        {
                            ManageDatabaseActivity.SetupCustomerExportAsync(context);
                            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportCustomersLastCompleted = ?", DateTime.Now);
                        }
                        else if (device1.AutoExportCustomersTime == 7 && ts.Days >= 7)
                        {
                            ManageDatabaseActivity.SetupCustomerExportAsync(context);
                            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportCustomersLastCompleted = ?", DateTime.Now);
                        }
                        else if (device1.AutoExportCustomersTime == 30 && ts.Days >= 30)
                        {
                            ManageDatabaseActivity.SetupCustomerExportAsync(context);
                            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportCustomersLastCompleted = ?", DateTime.Now);
                        }
                    } catch(System.Exception ex)
                    {
                        Toast.MakeText(context, ex.Message, ToastLength.Long).Show();
                    }
                }
            }
        }
    }
}
