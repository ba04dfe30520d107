using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace ElleZa
{
    // Shows how many scans are kept: today, in the last 7 and 30 days and in all, and how many
    // customers they belong to.
    [Activity(Label = "Statistics", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class StatsActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Stats);

            FindViewById<TextView>(Resource.Id.tvStats).Text =
                "Scans today: " + ScansSince(DateTime.Today) +
                "\nScans in the last 7 days: " + ScansSince(DateTime.Today.AddDays(-6)) +
                "\nScans in the last 30 days: " + ScansSince(DateTime.Today.AddDays(-29)) +
                "\nAll scans: " + ScansSince(DateTime.MinValue) +
                "\nCustomers: " + HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM CustStatus");
            FindViewById<Button>(Resource.Id.btnStatsBack).Click += delegate { Finish(); };
        }

        // AddDate is stored as text in ContactDetailsActivity.dateTimeFormat, which sorts as it reads.
        static int ScansSince(DateTime start)
        {
            return HomeActivity.dbConnection.ExecuteScalar<int>("SELECT COUNT(*) FROM Customer WHERE AddDate >= ?", start.ToString(ContactDetailsActivity.dateTimeFormat));
        }
    }
}
