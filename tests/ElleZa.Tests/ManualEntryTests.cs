/*
 * Drives the scan screen's Manual flow through AppHost with Launcher commands, then checks the
 * screens shown and the CustStatus and Customer rows that result. EnterJohnSmith is a fixed list
 * of commands for the four steps. Replaying it enters the same person twice, which leads to
 * MatchingPairActivity. There, choosing the stored match or adding a new customer decides whether
 * CustStatus gains a second row. The editor test reaches ManualEntryEditActivity through the
 * manual icon.
 */
using System;
using System.Linq;
using Xunit;

namespace ElleZa.Tests
{
    // Manual ID entry from the scan screen: ManualEntryActivity, MatchingPairActivity, ManualEntryEditActivity.
    public class ManualEntryTests
    {
        /// <summary>
        /// Reaches the scan screen by declining its agreement; internal so other test classes can
        /// reuse these lists.
        /// </summary>
        internal static readonly string[] ScanScreen = { "start ContactDetailsActivity", "tap btnIDSentryEULADecline" };

        // The Manual button's four steps: JOHN SMITH, born 03/07/1986, ID expiring 01/01/2031.
        internal static readonly string[] EnterJohnSmith = {
            "tap btnManual", "type ValueEditText John", "tap NextButton", "type ValueEditText Smith", "tap NextButton",
            "select spinnerDay 6", "select spinnerMonth 2", "select spinnerYear " + (DateTime.Now.Year - 1986), "tap NextButton",
            "select spinnerYear " + (DateTime.Now.Year + 30 - 2031), "tap NextButton" };

        static string StartWithJohnSmith()
        {
            AppHost.Start(opendb: true);
            // EnterJohnSmith's spinner picks are indexes: day 6 is the 7th and month 2 is March,
            // giving 03/07. The birth year counts back from this year, so in 2025 index 39 picks
            // 1986. The expiry list starts 30 years ahead, so Now.Year + 30 - 2031 gives 24 in
            // 2025 and picks 2031.
            return AppHost.Run(ScanScreen.Concat(EnterJohnSmith).ToArray());
        }

        [Fact]
        public void NewPerson_IsShownAndKeptAsAManualEntry()
        {
            string screen = StartWithJohnSmith();
            // The manual_icon on ivAlert marks the scan as typed in, not read.
            Assert.Contains("ivAlert ImageView img=manual_icon", screen);
            Assert.Contains("tvDOB TextView \"03/07/1986\"", screen);
            var customer = Assert.Single(HomeActivity.dbConnection.Table<CustStatus>().ToList());
            // The ID begins with the last name, first name and MMddyyyy birth date in upper case;
            // StartsWith leaves anything after that unchecked.
            Assert.StartsWith("SMITHJOHN03071986", customer.CustomerID);
            // The 2031 expiry is stored as 20310101.
            Assert.Equal(("20310101", true), (customer.DLExpiration, customer.ManualEntry));
            // The Customer scan row carries the same ID as the CustStatus row.
            Assert.Equal(customer.CustomerID, HomeActivity.dbConnection.Table<Customer>().First().CustomerID);
        }

        [Fact]
        public void SameNameAndBirthDate_OffersTheStoredCustomer_PickingItReusesTheRecord()
        {
            StartWithJohnSmith();
            // The same name and birth date a second time bring up the match list instead of a new
            // customer.
            string screen = AppHost.Run(EnterJohnSmith);
            Assert.Contains("== MatchingPairActivity ==", screen);
            Assert.Contains("row_name TextView \"Name: JOHN SMITH\"", screen);

            // Picking row 0 and confirming reuses the stored person: visit count 2, one CustStatus
            // row and two Customer scans.
            screen = AppHost.Run("item listMatchingPairs 0", "dialog positive");
            Assert.Contains("tvVisitCount TextView \"2\"", screen);
            Assert.Contains("ivAlert ImageView img=manual_icon", screen);
            Assert.Single(HomeActivity.dbConnection.Table<CustStatus>().ToList());
            Assert.Equal(2, HomeActivity.dbConnection.Table<Customer>().Count());
        }

        [Fact]
        public void MatchingPair_AddCustomer_KeepsTheTypedPersonAsASecondCustomer()
        {
            StartWithJohnSmith();
            AppHost.Run(EnterJohnSmith);
            // Add Customer keeps the typed person as new despite the match.
            AppHost.Run("tap buttonAddCustomer");
            Assert.Equal(2, HomeActivity.dbConnection.Table<CustStatus>().Count());
        }

        [Fact]
        public void ManualIcon_OpensTheEditor_WhoseFieldsUpdateCustStatusAndCustomer()
        {
            StartWithJohnSmith();
            // The fields are typed and saved, and the flow returns to the scan screen with the new
            // city shown.
            string screen = AppHost.Run("tap ivAlert", "type editTextDLNumber D1234567", "type editTextState CA",
                "type editTextMiddleName Q", "type editTextSex M", "type editTextAddress 1 Main St",
                "type editTextCity Fresno", "type editTextZip 93650", "tap saveButton");
            Assert.Contains("dl_city TextView \"Fresno\"", screen);
            var c = HomeActivity.dbConnection.Table<CustStatus>().First();
            Assert.Equal(("D1234567", "CA", "Q", "M", "1 Main St", "Fresno", "93650"), (c.DLNumber, c.State, c.Middle, c.Sex, c.Address1, c.City, c.Zip));
            var scan = HomeActivity.dbConnection.Table<Customer>().First();
            // The edit reaches the Customer scan as well as CustStatus; three of its fields are
            // checked.
            Assert.Equal(("D1234567", "Fresno", "93650"), (scan.DLNumber, scan.City, scan.Zip));
        }

        [Fact]
        public void EmptyName_IsRefused()
        {
            AppHost.Start(opendb: true);
            // Next pressed with the name box still empty.
            string screen = AppHost.Run(ScanScreen.Concat(new[] { "tap btnManual", "tap NextButton" }).ToArray());
            Assert.Contains("Toast: Please enter a value in the textbox.", screen);
            // The flow stays on step 1: no "Step 2 of 4" text is printed.
            Assert.DoesNotContain("Step 2 of 4", screen);
        }
    }
}
