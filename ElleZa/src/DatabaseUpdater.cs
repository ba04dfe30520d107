/*
 * Brings the app's SQLite schema up to date through the shared static HomeActivity.dbConnection. A
 * single row in the Version table holds the schema level as a string. CheckDatabaseUpdater reads
 * that row; when the table is empty it runs the base column and table checks and records level
 * "20". It then walks steps 20 to 50 in order: each step runs its checkForVersionNNUpdates method
 * and then writes the next number, so an older database climbs to "51" in one call. Most steps
 * read a table's column list and add only the columns that are missing. The two TableExists
 * helpers look tables up in sqlite_master.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrabeNex;
using SQLite.Net;

namespace ElleZa
{
   /// <summary>
   /// Holds no state of its own: every method works on the static HomeActivity.dbConnection, which
   /// has to be set before any call. The methods are public, but CheckDatabaseUpdater is the one
   /// that puts them in order and keeps the version row in step with the schema.
   /// </summary>
   public class DatabaseUpdater                           
   {
      public DatabaseUpdater()                                       
      {
         
      }

      /// <summary>
      /// Declared async but contains no await, so the whole upgrade runs synchronously on the
      /// caller's thread and the returned task is already complete. An exception from any step ends
      /// up in that task. Each step's version bump comes only after its method returns, so a failed
      /// step leaves the stored level unchanged and that step is tried again on the next call.
      /// </summary>
      public async Task CheckDatabaseUpdater()            
      {
         // Query maps each Version row to a Version object, and an empty list is the signal for
         // the base upgrade below. Nothing here creates the Version table, so it has to exist
         // already.
         List<Version> version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
                
         // An empty Version table is treated as a database below level 20. Each of the nine base
         // checks probes before it alters, so running them on a database that already has some or
         // all of these columns or tables only adds what is missing.
         if (version.Count == 0)
         {
            // The Device, CustStatus, Customer and BannedVIP checks alter tables that must exist
            // before this point. ALTER TABLE on a missing table throws, which ends the upgrade
            // before "20" is recorded.
            checkForAdditionalDeviceColumns();
            checkForAdditionalCustStatusColumns();
            checkForAdditionalCustomerColumns();
            checkForAdditionalBannedVIPColumns();
            // Creates ScansToServer and CustStatusToServer among other tables, so it must run
            // before the column checks for those two tables further down. On a table that
            // CreateTable has just built, the later probes skip any column the mapped class
            // already declares.
            checkForNetworkTables();
            checkForAdditionalScansToServerColumns();
            // Must come before checkForAdditionalLimitCollectionColumns, which reads
            // LimitCollection's columns and issues ALTER TABLE against it.
            checkForLimitCollectionTable();
            checkForAdditionalCustStatusToServerColumns();
            checkForAdditionalLimitCollectionColumns();
            // Seeds level "20" rather than "21", so the version-20 block right below still runs on
            // a database that has just come through the base checks.
            Version newVersion = new Version();
            newVersion.DBVersion = "20";
            
            HomeActivity.dbConnection.Insert(newVersion);
         }

         // Re-reading before each block is what lets one call chain through several steps. After
         // block N writes N+1, the next query sees the new value and block N+1 runs. Example: a
         // database stored at "33" fails every test until the "33" block, then runs steps 33
         // through 50 in turn and ends at "51".
         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         // Only the first row is compared, and by exact string equality. A value such as "020"
         // matches no block, and a database already at "51" passes straight through with nothing
         // run. The Count check keeps an empty table from indexing past the end of the list.
         if ((version.Count > 0) && (version[0].DBVersion == "20"))
         {
            checkForVersion20Updates();
            // The UPDATE has no WHERE clause, so every row in Version receives the new level. It
            // runs only after checkForVersion20Updates has returned without throwing.
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "21" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "21"))
         {
            checkForVersion21Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "22" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "22"))
         {
            checkForVersion22Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "23" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "23"))
         {
            checkForVersion23Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "24" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "24"))
         {
            checkForVersion24Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "25" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "25"))
         {
            checkForVersion25Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "26" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "26"))
         {
            checkForVersion26Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "27" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "27"))
         {
            checkForVersion27Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "28" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "28"))
         {
            checkForVersion28Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "29" });
         }
         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "29"))
         {
            checkForVersion29Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "30" });
         }
         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "30"))
         {
            // Step 30 rebuilds three tables inside a transaction. If that work rolls back and
            // rethrows, DBVersion stays at "30", the steps after it are not reached, and the
            // rebuild starts over on the next call.
            checkForVersion30Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "31" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "31"))
         {
            checkForVersion31Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "32" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "32"))
         {
            checkForVersion32Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "33" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "33"))
         {
            checkForVersion33Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "34" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "34"))
         {
            checkForVersion34Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "35" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "35"))
         {
            checkForVersion35Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "36" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "36"))
         {
            checkForVersion36Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "37" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "37"))
         {
            checkForVersion37Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "38" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "38"))
         {
            checkForVersion38Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "39" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "39"))
         {
            checkForVersion39Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "40" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "40"))
         {
            checkForVersion40Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "41" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "41"))
         {
            checkForVersion41Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "42" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "42"))
         {
            checkForVersion42Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "43" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "43"))
         {
            checkForVersion43Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "44" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "44"))
         {
            checkForVersion44Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "45" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "45"))
         {
            checkForVersion45Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "46" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "46"))
         {
            checkForVersion46Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "47" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "47"))
         {
            checkForVersion47Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "48" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "48"))
         {
            checkForVersion48Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "49" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "49"))
         {
            checkForVersion49Updates();
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "50" });
         }

         version = HomeActivity.dbConnection.Query<Version>("SELECT * FROM Version", new object[0]);
         if ((version.Count > 0) && (version[0].DBVersion == "50"))
         {
            checkForVersion50Updates();
            // The final step leaves the stored level at "51". A new step follows the same pattern:
            // re-query, compare against "51", run its method, then write "52".
            HomeActivity.dbConnection.Execute("UPDATE Version SET DBVersion = ?", new object[] { "51" });
         }
         
      }

      /// <summary>
      /// Adds nine Device columns that older databases lack. It reads the column list once, sets
      /// one flag per wanted name while scanning, and afterwards issues ALTER TABLE only for the
      /// names it did not see. Calling it again on an up-to-date table therefore runs no
      /// statements. Names are matched with case-sensitive C# string equality.
      /// </summary>
      public void checkForAdditionalDeviceColumns()
      {
         // GetTableInfo gives one entry per column of Device, with names as they are stored in the
         // schema.
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool columnExists = false;
         bool getLocationExists = false;
         bool netLogExists = false;
         bool netKeyExists = false;
         bool netConnectExists = false;
         bool netAddressExists = false;
         bool AutoCheckBannedVIPExists = false;
         bool NetTypeExists = false;
         bool LimitCollectionExists = false;

         // Every column is tested against every wanted name with no early exit, so the flags come
         // out complete whatever order the columns arrive in.
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            // columnExists stands for the SoundType column.
            if (ci.Name == "SoundType")                                               
               columnExists = true;

            if (ci.Name == "GetLocation")                                            
               getLocationExists = true;
            
            if (ci.Name == "NetLog")
               netLogExists = true;

            if (ci.Name == "NetKey")
               netKeyExists = true;

            if (ci.Name == "NetConnect")
               netConnectExists = true;

            if (ci.Name == "NetAddress")
               netAddressExists = true;

            if (ci.Name == "AutoCheckBannedVIP")
               AutoCheckBannedVIPExists = true;

            if (ci.Name == "NetType")
               NetTypeExists = true;

            if (ci.Name == "LimitCollection")
               LimitCollectionExists = true;
         }
         // In SQLite, ADD COLUMN with a DEFAULT gives every existing row that default value.
         // Current Device rows therefore read 'System' here and the text 'false' for the flag
         // columns below. SQLite does not enforce the NVARCHAR length; it treats the type as TEXT
         // affinity.
         if (!columnExists)                                                 
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SoundType NVARCHAR(5) DEFAULT 'System'", new object[0]);

         if (!getLocationExists)                                            
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN GetLocation NVARCHAR(5) DEFAULT 'false'", new object[0]);

         // NetLog, NetKey and NetAddress get no DEFAULT, so existing rows hold NULL in them until
         // something writes a value.
         if (!netLogExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN NetLog NVARCHAR(40)", new object[0]);

         if (!netKeyExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN NetKey NVARCHAR(40)", new object[0]);

         if (!netAddressExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN NetAddress NVARCHAR(40)", new object[0]);

         if (!netConnectExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN NetConnect NVARCHAR(5) DEFAULT 'false'", new object[0]);

         if (!AutoCheckBannedVIPExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoCheckBannedVIP NVARCHAR(5) DEFAULT 'false'", new object[0]);

         // NetType and LimitCollection, like GetLocation and NetConnect, take the text 'false' as
         // their default rather than a numeric 0.
         if (!NetTypeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN NetType NVARCHAR(5) DEFAULT 'false'", new object[0]);

         if (!LimitCollectionExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN LimitCollection NVARCHAR(5) DEFAULT 'false'", new object[0]);
      }

      /// <summary>
      /// Adds eleven text columns to CustStatus, using the same scan-then-alter pattern. None of
      /// them has a DEFAULT, so rows already in the table get NULL in each new column.
      /// </summary>
      public void checkForAdditionalCustStatusColumns()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("CustStatus");
         bool firstScanLocationExists = false;
         bool lastScanLocationExists = false;
         bool DLIssueDateExists = false;
         bool HairExists = false;
         bool EyeExists = false;
         bool ClassExists = false;
         bool RestrictionsExists = false;
         bool EndorsExists = false;
         bool RankExists = false;
         bool HeightExists = false;
         bool WeightExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "FirstScanLocation")
               firstScanLocationExists = true;

            if (ci.Name == "LastScanLocation")
               lastScanLocationExists = true;

            if (ci.Name == "DLIssueDate")
               DLIssueDateExists = true;

            if (ci.Name == "Hair")
               HairExists = true;

            if (ci.Name == "Eye")
               EyeExists = true;

            if (ci.Name == "Class")
               ClassExists = true;

            if (ci.Name == "Restrictions")
               RestrictionsExists = true;

            if (ci.Name == "Endors")
               EndorsExists = true;

            if (ci.Name == "Rank")
               RankExists = true;

            if (ci.Name == "Height")
               HeightExists = true;

            if (ci.Name == "Weight")
               WeightExists = true;

         }
         if (!firstScanLocationExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN FirstScanLocation NVARCHAR(80)", new object[0]);

         if (!lastScanLocationExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN LastScanLocation NVARCHAR(80)", new object[0]);

         if (!DLIssueDateExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN DLIssueDate NVARCHAR(20)", new object[0]);

         if (!HairExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Hair NVARCHAR(12)", new object[0]);

         if (!EyeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Eye NVARCHAR(12)", new object[0]);

         if (!ClassExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Class NVARCHAR(12)", new object[0]);

         if (!RestrictionsExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Restrictions NVARCHAR(12)", new object[0]);

         if (!EndorsExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Endors NVARCHAR(12)", new object[0]);

         if (!RankExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Rank NVARCHAR(12)", new object[0]);

         if (!HeightExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Height NVARCHAR(12)", new object[0]);

         if (!WeightExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN Weight NVARCHAR(12)", new object[0]);

      }

      /// <summary>
      /// Adds four Customer columns: Age is declared INT and the other three are text. None has a
      /// DEFAULT, so existing customers hold NULL in all four.
      /// </summary>
      public void checkForAdditionalCustomerColumns()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Customer");
         bool scanLocationExists = false;
         bool ageExists = false;
         bool deviceNameExists = false;
         bool DLIssueDateExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {

            if (ci.Name == "ScanLocation")
               scanLocationExists = true;

            if (ci.Name == "Age")
               ageExists = true;

            if (ci.Name == "DeviceName")
               deviceNameExists = true;

            if (ci.Name == "DLIssueDate")
               DLIssueDateExists = true;

         }

         if (!scanLocationExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Customer ADD COLUMN ScanLocation NVARCHAR(80)", new object[0]);

         if (!ageExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Customer ADD COLUMN Age INT", new object[0]);

         if (!deviceNameExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Customer ADD COLUMN DeviceName NVARCHAR(80)", new object[0]);

         if (!DLIssueDateExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Customer ADD COLUMN DLIssueDate NVARCHAR(20)", new object[0]);
      }

      /// <summary>
      /// Adds the DOB text column to BannedVIP when it is absent; existing rows get NULL.
      /// </summary>
      public void checkForAdditionalBannedVIPColumns()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("BannedVIP");
         bool dobExists = false;
         

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "DOB")
               dobExists = true;

         }
         if (!dobExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE BannedVIP ADD COLUMN DOB NVARCHAR(20)", new object[0]);

      }

      /// <summary>
      /// Creates each of seven tables from its mapped class when TableExists reports it missing. An
      /// existing table is left as it is, even if its columns differ from the class.
      /// TableExists&lt;T&gt; searches by the class name, so each class needs a table named exactly
      /// like it.
      /// </summary>
      public void checkForNetworkTables()
      {
         bool hasChanges = false;
         if (!TableExists<CustStatusToServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<CustStatusToServer>();
            hasChanges = true;
         }
         if (!TableExists<ScansToServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<ScansToServer>();
            hasChanges = true;
         }
         if (!TableExists<PhoneEmailToServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<PhoneEmailToServer>();
            hasChanges = true;
         }
         if (!TableExists<TagsToServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<TagsToServer>();
            hasChanges = true;
         }
         if (!TableExists<PhotoToServer>(HomeActivity.dbConnection))       
         {
            HomeActivity.dbConnection.CreateTable<PhotoToServer>();
            hasChanges = true;
         }
         if (!TableExists<TagListFromServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<TagListFromServer>();
            hasChanges = true;
         }
         if (!TableExists<TagCodeFromServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<TagCodeFromServer>();
            hasChanges = true;
         }

      }

      /// <summary>
      /// Adds Age, DeviceName and DLIssueDate to ScansToServer, the same names and types used for
      /// Customer. It relies on checkForNetworkTables having created the table first.
      /// </summary>
      public void checkForAdditionalScansToServerColumns()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("ScansToServer");
         bool ageExists = false;
         bool deviceExists = false;
         bool DlIssueDateExists = false;
          foreach (SQLiteConnection.ColumnInfo ci in x)
         {

            if (ci.Name == "Age")
               ageExists = true;

            if (ci.Name == "DeviceName")
               deviceExists = true;

            if (ci.Name == "DLIssueDate")
               DlIssueDateExists = true;
         }

         if (!ageExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE ScansToServer ADD COLUMN Age INT", new object[0]);

         if (!deviceExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE ScansToServer ADD COLUMN DeviceName NVARCHAR(80)", new object[0]);

         if (!DlIssueDateExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE ScansToServer ADD COLUMN DLIssueDate NVARCHAR(20)", new object[0]);
      }

      /// <summary>
      /// Adds to CustStatusToServer the nine columns that checkForAdditionalCustStatusColumns adds
      /// to CustStatus, with the same names and sizes. Only the two location columns from that set
      /// are left out here.
      /// </summary>
      public void checkForAdditionalCustStatusToServerColumns()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("CustStatusToServer");
         bool DLIssueDateExists = false;
         bool HairExists = false;
         bool EyeExists = false;
         bool ClassExists = false;
         bool RestrictionsExists = false;
         bool EndorsExists = false;
         bool RankExists = false;
         bool HeightExists = false;
         bool WeightExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {

            if (ci.Name == "DLIssueDate")
               DLIssueDateExists = true;

            if (ci.Name == "Hair")
               HairExists = true;

            if (ci.Name == "Eye")
               EyeExists = true;

            if (ci.Name == "Class")
               ClassExists = true;

            if (ci.Name == "Restrictions")
               RestrictionsExists = true;

            if (ci.Name == "Endors")
               EndorsExists = true;

            if (ci.Name == "Rank")
               RankExists = true;

            if (ci.Name == "Height")
               HeightExists = true;

            if (ci.Name == "Weight")
               WeightExists = true;

         }
         if (!DLIssueDateExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN DLIssueDate NVARCHAR(20)", new object[0]);

         if (!HairExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Hair NVARCHAR(12)", new object[0]);

         if (!EyeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Eye NVARCHAR(12)", new object[0]);

         if (!ClassExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Class NVARCHAR(12)", new object[0]);

         if (!RestrictionsExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Restrictions NVARCHAR(12)", new object[0]);

         if (!EndorsExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Endors NVARCHAR(12)", new object[0]);

         if (!RankExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Rank NVARCHAR(12)", new object[0]);

         if (!HeightExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Height NVARCHAR(12)", new object[0]);

         if (!WeightExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN Weight NVARCHAR(12)", new object[0]);
      }

      /// <summary>
      /// Adds three flag columns to LimitCollection, each with DEFAULT 1, so every LimitCollection
      /// row already stored reads these flags as true after the upgrade. A table created fresh by
      /// checkForLimitCollectionTable gets its columns from the class instead, and the probes then
      /// skip them.
      /// </summary>
      public void checkForAdditionalLimitCollectionColumns()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("LimitCollection");
         bool DLIssueDateExists = false;
         bool WeightExists = false;
         bool RankExists = false;
         
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "DLIssueDate")
               DLIssueDateExists = true;

            if (ci.Name == "Weight")
               WeightExists = true;

            if (ci.Name == "Rank")
               RankExists = true;
         }
         if (!WeightExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE LimitCollection ADD COLUMN Weight bit Default 1", new object[0]);
      
         if (!DLIssueDateExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE LimitCollection ADD COLUMN DLIssueDate bit Default 1", new object[0]);

         if (!RankExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE LimitCollection ADD COLUMN Rank bit Default 1", new object[0]);
      }

     /// <summary>
     /// Creates LimitCollection from the mapped class only when the table is missing. An existing
     /// table is not altered here; checkForAdditionalLimitCollectionColumns handles that.
     /// </summary>
     public void checkForLimitCollectionTable()
      {
         if (!TableExists<LimitCollection>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<LimitCollection>();
         }
      }

      /// <summary>
      /// Adds a ManualEntry column with default 0 to four tables in turn: CustStatusToServer,
      /// CustStatus, Customer and ScansToServer. Each table has its own column list and its own
      /// flag, so one table already having the column does not stop it being added to the others.
      /// </summary>
      public void checkForVersion20Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("CustStatusToServer");
         bool manualEntryExists = false;

         //Add to CustStatusToServer
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "ManualEntry")
               manualEntryExists = true;
         }
         if (!manualEntryExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatusToServer ADD COLUMN ManualEntry bit Default 0", new object[0]);

         //Add to CustStatus
         List<SQLiteConnection.ColumnInfo> y = HomeActivity.dbConnection.GetTableInfo("CustStatus");
         bool manualEntryExists2 = false;
         foreach (SQLiteConnection.ColumnInfo ci in y)
         {
            if (ci.Name == "ManualEntry")
               manualEntryExists2 = true;
         }
         if (!manualEntryExists2)
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus ADD COLUMN ManualEntry bit Default 0", new object[0]);

         //Add to Customer
         List<SQLiteConnection.ColumnInfo> z = HomeActivity.dbConnection.GetTableInfo("Customer");
         bool manualEntryExists3 = false;
         foreach (SQLiteConnection.ColumnInfo ci in z)
         {
            if (ci.Name == "ManualEntry")
               manualEntryExists3 = true;
         }
         if (!manualEntryExists3)
            HomeActivity.dbConnection.Execute("ALTER TABLE Customer ADD COLUMN ManualEntry bit Default 0", new object[0]);

         //Add to ScansToServer
         List<SQLiteConnection.ColumnInfo> i = HomeActivity.dbConnection.GetTableInfo("ScansToServer");
         bool manualEntryExists4 = false;
         foreach (SQLiteConnection.ColumnInfo ci in i)
         {
            if (ci.Name == "ManualEntry")
               manualEntryExists4 = true;
         }
         if (!manualEntryExists4)
            HomeActivity.dbConnection.Execute("ALTER TABLE ScansToServer ADD COLUMN ManualEntry bit Default 0", new object[0]);
      }
      /// <summary>
      /// Adds PincodeProtectData to Device with default 0, so existing devices start at 0.
      /// </summary>
      public void checkForVersion21Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");

         bool pincodeProtectDataExists = false;
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "PincodeProtectData")
               pincodeProtectDataExists = true;
         }
         if (!pincodeProtectDataExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PincodeProtectData bit Default 0", new object[0]);
      }

      /// <summary>
      /// Creates the ActivityLogFile table when it is missing; no rows are inserted.
      /// </summary>
      public void checkForVersion22Updates()
      {
         if (!TableExists<ActivityLogFile>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<ActivityLogFile>();
         }
      }

      /// <summary>
      /// Adds five Device columns and then creates four questionnaire tables. OnlineCheck is the
      /// only flag here with default 1. The two age-type columns default to the texts 'Alcohol' and
      /// 'Tobacco', and every existing Device row receives those values.
      /// </summary>
      public void checkForVersion23Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool PassportOverFreePicExists = false;
         bool leadCaptureExists = false;
         bool onlineCheckExists = false;
         bool primaryAgeTypeExists = false;
         bool secondaryAgeTypeExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "PassportOverFreePic")
               PassportOverFreePicExists = true;

            if (ci.Name == "LeadCapture")
               leadCaptureExists = true;

            if (ci.Name == "OnlineCheck")
               onlineCheckExists = true;

            if (ci.Name == "PrimaryAgeType")
               primaryAgeTypeExists = true;

            if (ci.Name == "SecondaryAgeType")
               secondaryAgeTypeExists = true;
         }
         if (!PassportOverFreePicExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PassportOverFreePic bit Default 0", new object[0]);

         if (!leadCaptureExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN LeadCapture bit Default 0", new object[0]);

         if (!onlineCheckExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN OnlineCheck bit Default 1", new object[0]);

         if (!primaryAgeTypeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PrimaryAgeType NVARCHAR(20) Default 'Alcohol'", new object[0]);

         if (!secondaryAgeTypeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SecondaryAgeType NVARCHAR(20) Default 'Tobacco'", new object[0]);

         // Each table is checked and created on its own, so a rerun after a partial failure
         // creates only the ones still missing. Step 41 later alters all four of these tables,
         // which depends on them existing by then.
         if (!TableExists<Questionnaire>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<Questionnaire>();
         }
         if (!TableExists<QuestionnaireFromServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<QuestionnaireFromServer>();
         }
         if (!TableExists<QuestionnaireResponse>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<QuestionnaireResponse>();
         }
         if (!TableExists<QuestionnaireResponseToServer>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<QuestionnaireResponseToServer>();
         }
      }

      /// <summary>
      /// Adds auto-export settings to Device: two flags with default 0, two INT columns with
      /// default 30, and two DATETIME last-completed columns with no default.
      /// </summary>
      public void checkForVersion24Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool autoExportScansExists = false;
         bool autoExportCustomersExists = false;
         bool autoExportScansTimeExists = false;
         bool autoExportCustomersTimeExists = false;
         bool autoExportScansLastCompletedExists = false;
         bool autoExportCustomersLastCompletedExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "AutoExportScans")
               autoExportScansExists = true;

            if (ci.Name == "AutoExportCustomers")
               autoExportCustomersExists = true;

            if (ci.Name == "AutoExportScansTime")
               autoExportScansTimeExists = true;

            if (ci.Name == "AutoExportCustomersTime")
               autoExportCustomersTimeExists = true;

            if (ci.Name == "AutoExportScansLastCompleted")
               autoExportScansLastCompletedExists = true;

            if (ci.Name == "AutoExportCustomersLastCompleted")
               autoExportCustomersLastCompletedExists = true;

         }
         if (!autoExportScansExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoExportScans bit Default 0", new object[0]);

         if (!autoExportCustomersExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoExportCustomers bit Default 0", new object[0]);

         if (!autoExportScansTimeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoExportScansTime INT Default 30", new object[0]);

         if (!autoExportCustomersTimeExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoExportCustomersTime INT Default 30", new object[0]);

         // A last-completed column is stamped with DateTime.Now only right after it is added, so
         // existing devices get the upgrade time instead of NULL. A rerun where the column already
         // exists leaves the stored time untouched. The UPDATE has no WHERE, so every Device row
         // gets the same time.
         if (!autoExportScansLastCompletedExists)
         {
            // Running the ALTER through an explicit command and ExecuteNonQuery executes the
            // statement just as the Execute call used for the customers column below does.
            SQLite.Net.SQLiteCommand command = HomeActivity.dbConnection.CreateCommand("ALTER TABLE Device ADD COLUMN AutoExportScansLastCompleted DATETIME", new object[0]);
            command.ExecuteNonQuery();
            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportScansLastCompleted = ?", new object[] { DateTime.Now });
         }  

         if (!autoExportCustomersLastCompletedExists)
         {
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoExportCustomersLastCompleted DATETIME", new object[0]);
            HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportCustomersLastCompleted = ?", new object[] { DateTime.Now });
         }
      }
      
      /// <summary>
      /// Adds three indexes with no existence check. Index names share one namespace across the
      /// whole database, so any later index needs a name other than those used in steps 25, 28 and
      /// 29. These statements run once because the version row moves past "25" as soon as this
      /// method returns.
      /// </summary>
      public void checkForVersion25Updates()
      {
          HomeActivity.dbConnection.Execute("CREATE INDEX i1 ON CustStatus(TagCode);", new object[0]);
          HomeActivity.dbConnection.Execute("CREATE INDEX i2 ON CustStatus(CustomerID);", new object[0]);
          HomeActivity.dbConnection.Execute("CREATE INDEX i4 ON Customer(CustomerID);", new object[0]);

      }

      /// <summary>
      /// Sets AgreementEnabled to the text 'true' on every Device row, whatever value it held
      /// before; step 48 runs the same UPDATE again. No method here adds this column, so it must
      /// already be part of Device.
      /// </summary>
      public void checkForVersion26Updates()
      {
         HomeActivity.dbConnection.Execute("UPDATE Device SET AgreementEnabled = ?", new object[] { "true" });
      }

      /// <summary>
      /// Overwrites EID with an empty string on every SysInfo row. There is no WHERE clause and no
      /// probe, so SysInfo and its EID column must already exist.
      /// </summary>
      public void checkForVersion27Updates()
      {
         HomeActivity.dbConnection.Execute("UPDATE SysInfo SET EID = ?", new object[] { "" });
      }

      /// <summary>
      /// Creates four tables when they are missing, adds three Device columns behind probes, then
      /// builds an index on Customer.AddDate. QuantityTimeFrame defaults to 24 and the two flags
      /// default to 0.
      /// </summary>
      public void checkForVersion28Updates()
      {
         if (!TableExists<QuantityTracker>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<QuantityTracker>();
         }
         if (!TableExists<QuantityTrackerToServer>(HomeActivity.dbConnection))       
         {
            HomeActivity.dbConnection.CreateTable<QuantityTrackerToServer>();
         }
         if (!TableExists<ValidLocation>(HomeActivity.dbConnection))      
         {
            HomeActivity.dbConnection.CreateTable<ValidLocation>();
         }
         if (!TableExists<ValidLocationFromServer>(HomeActivity.dbConnection))       
         {
            HomeActivity.dbConnection.CreateTable<ValidLocationFromServer>();
         }

         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool TrackQuantityExists = false;
         bool QuantityTimeFrameExists = false;
         bool EnableLocationCheckerExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "TrackQuantity")
               TrackQuantityExists = true;

            if (ci.Name == "QuantityTimeFrame")
               QuantityTimeFrameExists = true;

            if (ci.Name == "EnableLocationChecker")
               EnableLocationCheckerExists = true;
         }
         if (!TrackQuantityExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN TrackQuantity bit Default 0", new object[0]);

         if (!QuantityTimeFrameExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN QuantityTimeFrame int Default 24", new object[0]);

         if (!EnableLocationCheckerExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN EnableLocationChecker bit Default 0", new object[0]);

         // The index statement runs without a check after the probed steps. If it throws, the
         // tables and columns already added stay and the level remains "28". On the next call the
         // probes skip what already exists, and the index is attempted again.
         HomeActivity.dbConnection.Execute("CREATE INDEX i5 ON Customer(AddDate);", new object[0]);
      }

      /// <summary>
      /// Indexes ScansToServer and CustStatusToServer by customer and by add date. Both tables come
      /// from checkForNetworkTables in the base block.
      /// </summary>
      public void checkForVersion29Updates()
      {
         HomeActivity.dbConnection.Execute("CREATE INDEX i6 ON ScansToServer(CustomerID);", new object[0]);            
         HomeActivity.dbConnection.Execute("CREATE INDEX i7 ON ScansToServer(AddDate);", new object[0]);
         HomeActivity.dbConnection.Execute("CREATE INDEX i8 ON CustStatusToServer(CustomerID);", new object[0]);
         HomeActivity.dbConnection.Execute("CREATE INDEX i9 ON CustStatusToServer(RecordAddDate);", new object[0]);
      }
      /// <summary>
      /// Rebuilds CustStatus, Customer and Photo so each matches its current mapped class. For each
      /// table it reads all rows through the mapper, renames the table to its _old name, creates a
      /// fresh table with CreateTable, reinserts the rows and drops the _old copy. Because rows
      /// pass through the class, any column in the old table that the class does not declare is
      /// lost.
      /// </summary>
      public void checkForVersion30Updates()
      {
         // The CustStatus rows are read before BeginTransaction and held in memory all at once.
         // Only the columns the CustStatus class declares carry over into the rebuilt table.
         List<CustStatus> custStatusList = HomeActivity.dbConnection.Table<CustStatus>().ToList();
         // From here to Commit, every rename, create, insert and drop belongs to one transaction,
         // so a failure partway through restores all three original tables.
         HomeActivity.dbConnection.BeginTransaction();
         try
         {

         // The rename is skipped when CustStatus_old already exists. The DROP below removes that
         // name again, so after a successful run no _old table remains.
         if (!TableExists(HomeActivity.dbConnection, "CustStatus_old"))
         {
            HomeActivity.dbConnection.Execute("ALTER TABLE CustStatus RENAME TO CustStatus_old;", new object[0]);
         }

         if (!TableExists<CustStatus>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<CustStatus>();
         }

         // Rows are inserted one at a time inside the open transaction. A failure here is not
         // caught locally, so it aborts the whole rebuild through the outer catch.
         for (int i = 0; i < custStatusList.Count; i++)
         {
            HomeActivity.dbConnection.Insert(custStatusList[i]);
         }

        custStatusList.Clear();

        // The old table is dropped only after every row has been copied; until this point the rows
        // exist in both tables.
        HomeActivity.dbConnection.Execute("DROP TABLE CustStatus_old;", new object[0]);

        //CustomerTable
        List<Customer> customerList = HomeActivity.dbConnection.Table<Customer>().ToList();

        // Customer goes through the same rename, create, copy and drop sequence, but its rows are
        // read inside the transaction.
        if (!TableExists(HomeActivity.dbConnection, "Customer_old"))
        {
           HomeActivity.dbConnection.Execute("ALTER TABLE Customer RENAME TO Customer_old;", new object[0]);
        }

        if (!TableExists<Customer>(HomeActivity.dbConnection))
        {
           HomeActivity.dbConnection.CreateTable<Customer>();
        }

        for (int i = 0; i < customerList.Count; i++)
        {
           // Unlike CustStatus and Photo, each Customer insert has its own catch that discards the
           // exception. A row the new table refuses is left out and the rebuild continues.
           // Customer_old is still dropped afterwards, so that row is kept nowhere.
           try
           {
              HomeActivity.dbConnection.Insert(customerList[i]);
           }
           catch (Exception)
           {

           }          
        }

        customerList.Clear();

        HomeActivity.dbConnection.Execute("DROP TABLE Customer_old;", new object[0]);

        //PhotoTable
        List<Photo> photoList = HomeActivity.dbConnection.Table<Photo>().ToList();

        if (!TableExists(HomeActivity.dbConnection, "Photo_old"))
        {
           HomeActivity.dbConnection.Execute("ALTER TABLE Photo RENAME TO Photo_old;", new object[0]);
        }

        if (!TableExists<Photo>(HomeActivity.dbConnection))
        {
           HomeActivity.dbConnection.CreateTable<Photo>();
        }

        for (int i = 0; i < photoList.Count; i++)
        {
           HomeActivity.dbConnection.Insert(photoList[i]);
        }

        photoList.Clear();

        HomeActivity.dbConnection.Execute("DROP TABLE Photo_old;", new object[0]);
        // Commit makes the three rebuilt tables permanent together. Only after this returns does
        // CheckDatabaseUpdater write "31".
        HomeActivity.dbConnection.Commit();
         }
         catch (Exception)
         {
            // Rollback undoes every statement since BeginTransaction. The bare throw then rethrows
            // the same exception with its stack, so the caller still sees the failure and the
            // stored level stays "30".
            HomeActivity.dbConnection.Rollback();
            throw;
         }
      }
      /// <summary>
      /// Adds the POSModeWhenPluggedIn flag to Device with default 0.
      /// </summary>
      public void checkForVersion31Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool POSModeWhenPluggedInExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "POSModeWhenPluggedIn")
               POSModeWhenPluggedInExists = true;

         }
         if (!POSModeWhenPluggedInExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN POSModeWhenPluggedIn bit Default 0", new object[0]);

      }

      /// <summary>
      /// Adds two auto-delete flags to Device; each has default 0 and is probed separately.
      /// </summary>
      public void checkForVersion32Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool AutoDeleteCustomersExists = false;
         bool AutoDeleteTaggedCustomersExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "AutoDeleteCustomers")
               AutoDeleteCustomersExists = true;

            if (ci.Name == "AutoDeleteTaggedCustomers")
               AutoDeleteTaggedCustomersExists = true;
         }
         if (!AutoDeleteCustomersExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoDeleteCustomers bit Default 0", new object[0]); 

         if (!AutoDeleteTaggedCustomersExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoDeleteTaggedCustomers bit Default 0", new object[0]); 

      }

      /// <summary>
      /// Adds eight Device columns, then creates SignatureData when it is missing. The flags
      /// default to 0, the two age columns to 18 and the two date columns to a fixed text
      /// timestamp, and existing devices receive those values.
      /// </summary>
      public void checkForVersion33Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool primaryAgeGrandfatherEnabled = false;
         bool primaryAgeGrandfatherDate = false;
         bool primaryAgeGrandfatherAge = false;
         bool secondaryAgeGrandfatherEnabled = false;
         bool secondaryAgeGrandfatherDate = false;
         bool secondaryAgeGrandfatherAge = false;
         bool signatureEnabled = false;             
         bool signaturePrompt = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "PrimaryAgeGrandfatherEnabled")
               primaryAgeGrandfatherEnabled = true;

            if (ci.Name == "PrimaryAgeGrandfatherDate")
               primaryAgeGrandfatherDate = true;

            if (ci.Name == "PrimaryAgeGrandfatherAge")
               primaryAgeGrandfatherAge = true;

            if (ci.Name == "SecondaryAgeGrandfatherEnabled")
               secondaryAgeGrandfatherEnabled = true;

            if (ci.Name == "SecondaryAgeGrandfatherDate")
               secondaryAgeGrandfatherDate = true;

            if (ci.Name == "SecondaryAgeGrandfatherAge")
               secondaryAgeGrandfatherAge = true;

            if (ci.Name == "SignatureEnabled")
               signatureEnabled = true;

            if (ci.Name == "SignaturePrompt")
               signaturePrompt = true;
         }
         if (!primaryAgeGrandfatherEnabled)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PrimaryAgeGrandfatherEnabled bit Default 0", new object[0]);

         // DATETIME gives the column NUMERIC affinity in SQLite. A text default that does not read
         // as a number is stored as text, exactly as written.
         if (!primaryAgeGrandfatherDate)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PrimaryAgeGrandfatherDate DATETIME DEFAULT '2019-01-01 0:00:00'", new object[0]);

         if (!primaryAgeGrandfatherAge)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PrimaryAgeGrandfatherAge INT DEFAULT 18", new object[0]);

         if (!secondaryAgeGrandfatherEnabled)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SecondaryAgeGrandfatherEnabled bit Default 0", new object[0]);

         if (!secondaryAgeGrandfatherDate)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SecondaryAgeGrandfatherDate DATETIME DEFAULT '2019-01-01 0:00:00' ", new object[0]);

         if (!secondaryAgeGrandfatherAge)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SecondaryAgeGrandfatherAge INT DEFAULT 18", new object[0]);

         if (!signatureEnabled)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SignatureEnabled bit Default 0", new object[0]);

         // SignaturePrompt is declared TEXT with a literal default, so existing rows hold that
         // value rather than NULL.
         if (!signaturePrompt)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SignaturePrompt TEXT DEFAULT ''", new object[0]);

         if (!TableExists<SignatureData>(HomeActivity.dbConnection))    
         {
            HomeActivity.dbConnection.CreateTable<SignatureData>();
         }
      }
      /// <summary>
      /// Creates ZipcodeLookup when it is missing, and only in that case sets the static
      /// HomeActivity.PopulateZipcodes flag. A database that already has the table, whether filled
      /// or not, leaves the flag as it was. No zipcode rows are inserted here.
      /// </summary>
      public void checkForVersion34Updates()
      { 
         if (!TableExists<ZipcodeLookup>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<ZipcodeLookup>();
            HomeActivity.PopulateZipcodes = true;
         }

      }
      /// <summary>
      /// The default 0 of the added column leaves challenge questions on.
      /// </summary>
      public void checkForVersion35Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool disableChallengeQuestionsExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "DisableChallengeQuestions")
               disableChallengeQuestionsExists = true;

         }
         if (!disableChallengeQuestionsExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN DisableChallengeQuestions BIT DEFAULT 0", new object[0]);
      }
      /// <summary>
      /// Creates BannedDevice and inserts three fixed entries, each passed to the BannedDevice
      /// constructor as a string. The inserts sit inside the existence check, so they happen only
      /// when the table is created and a rerun adds no duplicates.
      /// </summary>
      public void checkForVersion36Updates()
      {
         if (!TableExists<BannedDevice>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<BannedDevice>();
            BannedDevice bd1 = new BannedDevice("880618113000");
            BannedDevice bd2 = new BannedDevice("880618112976");
            BannedDevice bd3 = new BannedDevice("910619071194");
            HomeActivity.dbConnection.Insert(bd1);
            HomeActivity.dbConnection.Insert(bd2);
            HomeActivity.dbConnection.Insert(bd3);
         }
      }
      /// <summary>
      /// Each probe checks the same column name its ALTER adds, so a rerun skips columns that
      /// already exist.
      /// </summary>
      public void checkForVersion37Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool updateMRZExists = false;
         bool saveMRZFaceExists = false;
         bool saveMRZEntirePicExists = false;
         bool pincodeProtectTaggingExists = false;
         bool kioskModeExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            // updateMRZExists stands for the MRZVersion column, which is added below as INT with
            // default 1.
            if (ci.Name == "MRZVersion")
               updateMRZExists = true;

            if (ci.Name == "SaveMRZFace")
               saveMRZFaceExists = true;

            if (ci.Name == "SaveMRZEntirePic")
               saveMRZEntirePicExists = true;

            if (ci.Name == "PincodeProtectTagging")
               pincodeProtectTaggingExists = true;

            if (ci.Name == "KioskMode")
               kioskModeExists = true;
         }
         if (!updateMRZExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN MRZVersion INT Default 1", new object[0]);

         if (!saveMRZFaceExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SaveMRZFace bit Default 0", new object[0]);

         if (!saveMRZEntirePicExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN SaveMRZEntirePic bit Default 0", new object[0]);

         if (!pincodeProtectTaggingExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN PincodeProtectTagging bit Default 0", new object[0]);

         if (!kioskModeExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN KioskMode bit Default 0", new object[0]);

      }
      /// <summary>
      /// Moves the text AutoDeleteTiming setting into a numeric AutoDeleteDays column. The
      /// conversion runs only when the column is being added, so it happens once. After that,
      /// AutoDeleteDays is not changed here even if AutoDeleteTiming later changes.
      /// </summary>
      public void checkForVersion38Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool autoDeleteExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "AutoDeleteDays")
               autoDeleteExists = true;
         }
         if (!autoDeleteExists)
         {
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoDeleteDays INT Default 30", new object[0]);
            // Table<Device>() only builds a query. Count() and ElementAt(0) each run against the
            // database, and with no ordering given, ElementAt(0) takes whichever row SQLite
            // returns first.
            TableQuery<Device> items = HomeActivity.dbConnection.Table<Device>();
            Device device = null;
            if (items.Count() > 0)
            {
               device = items.ElementAt(0);

               // Maps the first row's text onto a number of days: "1 Day" gives 1, "7 Days" gives
               // 7 and "30 Days" gives 30. Any other text, including null, matches no branch and
               // keeps the column default of 30. The value comes from one row, but the UPDATE has
               // no WHERE, so every Device row receives it.
               if (device.AutoDeleteTiming == "1 Day")
               {
                  device.AutoDeleteDays = 1;
                  HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDeleteDays = ?", new object[] { device.AutoDeleteDays });
               }
               else if (device.AutoDeleteTiming == "7 Days")
               {
                  device.AutoDeleteDays = 7;
                  HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDeleteDays = ?", new object[] { device.AutoDeleteDays });
               }
               else if (device.AutoDeleteTiming == "30 Days")
               {
                  device.AutoDeleteDays = 30;
                  HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDeleteDays = ?", new object[] { device.AutoDeleteDays });
               }
            }
         }
      }

      /// <summary>
      /// Adds two screen-orientation flags to Device, both with default 0.
      /// </summary>
      public void checkForVersion39Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool screenOrientationExists = false;
         bool enableScreenOrientationExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "ScreenOrientation")
               screenOrientationExists = true;

            if (ci.Name == "EnableScreenOrientation")
               enableScreenOrientationExists = true;
         }
         if (!screenOrientationExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN ScreenOrientation bit Default 0", new object[0]);

         if (!enableScreenOrientationExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN EnableScreenOrientation bit Default 0", new object[0]);

      }
      /// <summary>
      /// Adds three continuous-scan settings to Device: one flag with default 0 and two INT
      /// settings whose defaults are written into every existing row.
      /// </summary>
      public void checkForVersion40Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool continuousScanModeExists = false;
         bool reScanDelayExists = false;
         bool continuousTimeOutExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "ContinuousScanMode")
               continuousScanModeExists = true;

            if (ci.Name == "ReScanDelay")
               reScanDelayExists = true;

            if (ci.Name == "ContinuousTimeOut")
               continuousTimeOutExists = true;
         }
         if (!continuousScanModeExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN ContinuousScanMode bit Default 0", new object[0]);

         if (!reScanDelayExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN ReScanDelay INT Default 2000", new object[0]);

         if (!continuousTimeOutExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN ContinuousTimeOut INT Default 30", new object[0]);


      }
      /// <summary>
      /// Adds four text columns to QuestionnaireResponse and to QuestionnaireResponseToServer, and
      /// three columns to Questionnaire and to QuestionnaireFromServer. It then creates
      /// QuestionnaireOptions with one seeded row. All four column lists are read before any ALTER
      /// runs. Flags ending in 2 belong to the ToServer or FromServer copy of a table.
      /// </summary>
      public void checkForVersion41Updates()
      {
         List<SQLiteConnection.ColumnInfo> QuestionnaireResponse = HomeActivity.dbConnection.GetTableInfo("QuestionnaireResponse");
         List<SQLiteConnection.ColumnInfo> QuestionnaireResponseToServer = HomeActivity.dbConnection.GetTableInfo("QuestionnaireResponseToServer");
         bool iDNumberExists = false;
         bool addressExists = false;
         bool expirationExists = false;
         bool sexExists = false; 

         bool iDNumberExists2 = false;
         bool addressExists2 = false;
         bool expirationExists2 = false;
         bool sexExists2 = false;

         List<SQLiteConnection.ColumnInfo> Questionnaire = HomeActivity.dbConnection.GetTableInfo("Questionnaire");
         List<SQLiteConnection.ColumnInfo> QuestionnaireFromServer = HomeActivity.dbConnection.GetTableInfo("QuestionnaireFromServer");
         bool requiredExists = false;
         bool inputTypeExists = false;
         bool orderNumberExists = false;

         bool requiredExists2 = false;
         bool inputTypeExists2 = false;
         bool orderNumberExists2 = false;

         foreach (SQLiteConnection.ColumnInfo ci in QuestionnaireResponse)
         {
            if (ci.Name == "IDNumber")
               iDNumberExists = true;

            if (ci.Name == "Address")
               addressExists = true;

            if (ci.Name == "Expiration")
               expirationExists = true;

            if (ci.Name == "Sex")
               sexExists = true;
         }

         foreach (SQLiteConnection.ColumnInfo ci in QuestionnaireResponseToServer)
         {
            if (ci.Name == "IDNumber")
               iDNumberExists2 = true;

            if (ci.Name == "Address")
               addressExists2 = true;

            if (ci.Name == "Expiration")
               expirationExists2 = true;

            if (ci.Name == "Sex")
               sexExists2 = true;
         }

         foreach (SQLiteConnection.ColumnInfo ci in Questionnaire)
         {
            if (ci.Name == "Required")
               requiredExists = true;

            if (ci.Name == "InputType")
               inputTypeExists = true;

            if (ci.Name == "OrderNumber")
               orderNumberExists = true;
         }
         foreach (SQLiteConnection.ColumnInfo ci in QuestionnaireFromServer)
         {
            if (ci.Name == "Required")
               requiredExists2 = true;

            if (ci.Name == "InputType")
               inputTypeExists2 = true;

            if (ci.Name == "OrderNumber")
               orderNumberExists2 = true;
         }

         if (!iDNumberExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponse ADD COLUMN IDNumber TEXT DEFAULT ''", new object[0]);

         if (!addressExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponse ADD COLUMN Address TEXT DEFAULT ''", new object[0]);

         if (!expirationExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponse ADD COLUMN Expiration TEXT DEFAULT ''", new object[0]);

         if (!sexExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponse ADD COLUMN Sex TEXT DEFAULT ''", new object[0]);

         if (!iDNumberExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponseToServer ADD COLUMN IDNumber TEXT DEFAULT ''", new object[0]);

         if (!addressExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponseToServer ADD COLUMN Address TEXT DEFAULT ''", new object[0]);

         if (!expirationExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponseToServer ADD COLUMN Expiration TEXT DEFAULT ''", new object[0]);

         if (!sexExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireResponseToServer ADD COLUMN Sex TEXT DEFAULT ''", new object[0]);

         if (!requiredExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Questionnaire ADD COLUMN Required BIT DEFAULT 0", new object[0]);

         if (!inputTypeExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Questionnaire ADD COLUMN InputType TEXT DEFAULT ''", new object[0]);

         if (!orderNumberExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Questionnaire ADD COLUMN OrderNumber INT DEFAULT 1", new object[0]);

         if (!requiredExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireFromServer ADD COLUMN Required BIT DEFAULT 0", new object[0]);

         if (!inputTypeExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireFromServer ADD COLUMN InputType TEXT DEFAULT ''", new object[0]);

         if (!orderNumberExists2)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE QuestionnaireFromServer ADD COLUMN OrderNumber INT DEFAULT 1", new object[0]);

         // The options row is inserted only when the table is created here, so a first run leaves
         // exactly this one row and a rerun leaves the table alone.
         if (!TableExists<QuestionnaireOptions>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<QuestionnaireOptions>();

            QuestionnaireOptions qo = new QuestionnaireOptions();
            qo.ExportFirstName = true;
            qo.ExportLastName = true;
            qo.ExportIDNumber = true;
            qo.ExportAddress = true;
            qo.ExportCity = true;
            qo.ExportState = true;
            qo.ExportZipcode = true;
            qo.ExportDOB = true;
            qo.ExportExpiration = true;
            qo.ExportSex = true;

            // Every Export flag is set true, headers are turned off and questions-in-row is turned
            // on. Any QuestionnaireOptions property not set here is inserted with its C# default.
            qo.IncludeHeaders = false;
            qo.IncludeQuestionsInRow = true;
            
            HomeActivity.dbConnection.Insert(qo);
         }
      }
      /// <summary>
      /// Adds DontShowOCRGuide to Device with default 0.
      /// </summary>
      public void checkForVersion42Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool showExists = false;
         
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "DontShowOCRGuide")
               showExists = true;
         }

         if (!showExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN DontShowOCRGuide bit Default 0", new object[0]);
      }

      /// <summary>
      /// Adds DontPlayHappyBirthday to Device with default 0; its flag variable uses a different
      /// name from the column.
      /// </summary>
      public void checkForVersion43Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool dontPlaySongExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "DontPlayHappyBirthday")
               dontPlaySongExists = true;
         }

         if (!dontPlaySongExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN DontPlayHappyBirthday bit Default 0", new object[0]);
      }

      /// <summary>
      /// Creates TokenHolder when it is missing; no rows are added.
      /// </summary>
      public void checkForVersion44Updates()
      {
         if (!TableExists<TokenHolder>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<TokenHolder>();
         }
      }
      /// <summary>
      /// Repeats step 44's check: TokenHolder is created here only if it is still absent. On a
      /// database that completed step 44, this runs one lookup and changes nothing.
      /// </summary>
      public void checkForVersion45Updates()
      {
        if (!TableExists<TokenHolder>(HomeActivity.dbConnection))
         {
            HomeActivity.dbConnection.CreateTable<TokenHolder>();
         }
      }

      /// <summary>
      /// Adds IDSentryEnabled to Device with default 0. Step 48 writes to this column, and the
      /// version chain ensures this step has already run by then.
      /// </summary>
      public void checkForVersion46Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool enabledExists = false;
     
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "IDSentryEnabled")
               enabledExists = true;
         }
         
         if (!enabledExists)                                             
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN IDSentryEnabled bit Default 0", new object[0]);
      }

      /// <summary>
      /// Adds OnlyContinuousScanWhenFlipped to Device with default 1, so existing devices start
      /// with it set.
      /// </summary>
      public void checkForVersion47Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool optionExists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "OnlyContinuousScanWhenFlipped")
               optionExists = true;
         }

         if (!optionExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN OnlyContinuousScanWhenFlipped bit Default 1", new object[0]);
      }

      /// <summary>
      /// Sets AgreementEnabled to 'true' on every Device row and adds ShowIDSentryIntro with
      /// default 1. It then reads the first Device row, and when that row's NetConnect text parses
      /// as true, writes 'false' into IDSentryEnabled and OnlineCheck.
      /// </summary>
      public void checkForVersion48Updates()
      {
         HomeActivity.dbConnection.Execute("UPDATE Device SET AgreementEnabled = ?", new object[] { "true" });

         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool showIDSEntryExists = false;
        
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "ShowIDSentryIntro")
               showIDSEntryExists = true;
         }

         if (!showIDSEntryExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN ShowIDSentryIntro bit Default 1", new object[0]);

         // Count() guards First(), which throws on an empty table. With no Device row, the rest of
         // the step is skipped.
         TableQuery<Device> devices = HomeActivity.dbConnection.Table<Device>();
         if (devices.Count() > 0)
         {
            Device dev = devices.First();
            bool addRem = false;
            // bool.TryParse accepts "true" or "false" in any letter case, with surrounding spaces.
            // Null or any other text leaves addRem false. NetConnect was added with the default
            // text 'false', so a device that never changed it is left alone.
            bool.TryParse(dev.NetConnect, out addRem);
            if (addRem)
            {
               // Neither UPDATE has a WHERE clause, so every Device row changes, even though only
               // the first row's NetConnect was checked.
               HomeActivity.dbConnection.Execute("UPDATE Device SET IDSentryEnabled = ?", new object[] { "false" });
               HomeActivity.dbConnection.Execute("UPDATE Device SET OnlineCheck = ?", new object[] { "false" });
            }
         }
      }

      /// <summary>
      /// Adds AutoClearScreen to Device as INT with default 0.
      /// </summary>
      public void checkForVersion49Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool clearScreenExists = false;
        
         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "AutoClearScreen")
               clearScreenExists = true;
         }

         if (!clearScreenExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN AutoClearScreen INT Default 0", new object[0]);
      }

      /// <summary>
      /// Adds five tag-matching flags to Device, each with default 1, so every existing device
      /// starts with all five set.
      /// </summary>
      public void checkForVersion50Updates()
      {
         List<SQLiteConnection.ColumnInfo> x = HomeActivity.dbConnection.GetTableInfo("Device");
         bool firstLastExists = false;
         bool idLastExists = false;
         bool firstLastDOBExists = false;
         bool idExists = false;   
         bool lastDoexists = false;

         foreach (SQLiteConnection.ColumnInfo ci in x)
         {
            if (ci.Name == "TagMatchFirstLast")
               firstLastExists = true;

            if (ci.Name == "TagMatchIDLast")
               idLastExists = true;

            if (ci.Name == "TagMatchFirstLastDOB")
               firstLastDOBExists = true;

            if (ci.Name == "TagMatchID")
               idExists = true;

            if (ci.Name == "TagMatchLastDOB")
               lastDoexists = true;

         }
         if (!firstLastExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN TagMatchFirstLast BIT Default 1", new object[0]);
      
         if (!idLastExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN TagMatchIDLast BIT Default 1", new object[0]);

         if (!firstLastDOBExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN TagMatchFirstLastDOB BIT Default 1", new object[0]);

         if (!idExists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN TagMatchID BIT Default 1", new object[0]);

         if (!lastDoexists)
            HomeActivity.dbConnection.Execute("ALTER TABLE Device ADD COLUMN TagMatchLastDOB BIT Default 1", new object[0]);

      }

      /// <summary>
      /// Looks a table up in sqlite_master by the CLR class name, so it matches only when the class
      /// maps to a table of exactly that name. The = comparison is case-sensitive, so the stored
      /// name must also match the class name's letter case. The type='table' filter keeps views,
      /// indexes and triggers from counting.
      /// </summary>
      public static bool TableExists<T>(SQLiteConnection connection)
      {
         SQLiteCommand cmd = connection.CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=?", typeof(T).Name);
         // ExecuteScalar<string> yields null when the query returns no row, which is the
         // missing-table case.
         return cmd.ExecuteScalar<string>() != null;
      }
      /// <summary>
      /// Does the same lookup for an explicit name. Step 30 uses it for the _old tables, which have
      /// no mapped class.
      /// </summary>
      public static bool TableExists(SQLiteConnection connection, string tableName)
      {
         SQLiteCommand cmd = connection.CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=?", tableName);
         return cmd.ExecuteScalar<string>() != null;
      }
    }
}
