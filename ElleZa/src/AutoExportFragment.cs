/*
 * Edits the automatic export settings for scans and customers in a dialog and saves them to the
 * Device table. OnCreateDialog starts from a fresh Device, replaces it with the first stored row
 * if one exists, and sets the two on/off toggles and the two period spinners from it.
 * updateAutoExport, called from the Save handler, maps the spinner positions back to day counts
 * and then either inserts the dialog's Device or updates the stored settings. Cancel dismisses
 * without saving, and errors are shown as a long toast.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    public class AutoExportFragment : DialogFragment
    {
        private Device newDevice;
        private Spinner spinnerScansTime;
        private Spinner spinnerCustomersTime;
        private ToggleButton btnAutoExportScans;
        private ToggleButton btnAutoExportCustomers;

        public static AutoExportFragment NewInstance()
        {
            var frag = new AutoExportFragment();
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Resource.Style.CustomAlertDialogStyle);
            LayoutInflater inflater = Activity.LayoutInflater;
            View dialogView = inflater.Inflate(Resource.Layout.autoexport, null);

            if (dialogView != null)
            {
                // A fresh Device is kept when the table is empty, so the field reads below and the
                // insert in updateAutoExport have an object to work on.
                newDevice = new Device();
                var result = HomeActivity.dbConnection.Table<Device>();
                // Only the first Device row is read; any further rows are ignored.
                if (result.Count() > 0)
                {
                    newDevice = result.ElementAt(0);
                }

                spinnerScansTime = dialogView.FindViewById<Spinner>(Resource.Id.autoexportScanSpinner);
                var adapterExportScansTime = ArrayAdapter.CreateFromResource(Activity, Resource.Array.AutoExportScansArrays, Android.Resource.Layout.SimpleSpinnerItem);
                adapterExportScansTime.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerScansTime.Adapter = adapterExportScansTime;

                // Day counts map to spinner positions: 1 to position 0, 7 to position 1, and any
                // other value to position 2. A stored 14 therefore shows position 2 and is saved
                // back as 30.
                if (newDevice.AutoExportScansTime == 1)
                {
                    spinnerScansTime.SetSelection(0);
                }
                else if (newDevice.AutoExportScansTime == 7)
                {
                    spinnerScansTime.SetSelection(1);
                }
                else
                {
                    spinnerScansTime.SetSelection(2);
                }

                spinnerCustomersTime = dialogView.FindViewById<Spinner>(Resource.Id.autoexportCustomersSpinner);
                // Both spinners are filled from the same AutoExportScansArrays resource, so their
                // positions stand for the same periods.
                var adapterExportCustomersTime = ArrayAdapter.CreateFromResource(Activity, Resource.Array.AutoExportScansArrays, Android.Resource.Layout.SimpleSpinnerItem);
                adapterExportCustomersTime.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinnerCustomersTime.Adapter = adapterExportCustomersTime;

                if (newDevice.AutoExportCustomersTime == 1)
                {
                    spinnerCustomersTime.SetSelection(0);
                }
                else if (newDevice.AutoExportCustomersTime == 7)
                {
                    spinnerCustomersTime.SetSelection(1);
                }
                else
                {
                    spinnerCustomersTime.SetSelection(2);
                }

                btnAutoExportScans = dialogView.FindViewById<ToggleButton>(Resource.Id.autoexportSwitchScans);
                btnAutoExportCustomers = dialogView.FindViewById<ToggleButton>(Resource.Id.autoexportSwitchCustomers);

                try
                {
                    bool exportScans = newDevice.AutoExportScans;
                    bool exportCustomers = newDevice.AutoExportCustomers;

                    // The toggles are only switched on here; a false value leaves each one at its
                    // layout default.
                    if (exportScans)
                    {
                        btnAutoExportScans.Checked = true;
                    }

                    if (exportCustomers)
                    {
                        btnAutoExportCustomers.Checked = true;
                    }

                }
                catch (Exception ex)
                {
                    Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
                }

                builder.SetView(dialogView);
                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);
            }
            var dialog = builder.Create();
            return dialog;
        }

        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dialog = (AlertDialog)sender;
            var box = new AlertCode();
            // updateAutoExport reads the toggles and spinners directly, so it relies on
            // OnCreateDialog having assigned them.
            updateAutoExport();
            dialog.Dismiss();
        }

        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var dialog = (AlertDialog)sender;
            dialog.Dismiss();
        }

        private bool initialSetupDone = true;

        public void updateAutoExport()
        {
            try
            {
                var result = HomeActivity.dbConnection.Table<Device>();

                // On an empty table the Device built in OnCreateDialog receives the control
                // values and is inserted.
                bool isEmpty = result.Count() == 0;
                var device = isEmpty ? newDevice : result.ElementAt(0);

                device.AutoExportScans = btnAutoExportScans.Checked;
                device.AutoExportCustomers = btnAutoExportCustomers.Checked;

                // SelectedItemPosition is the zero-based index of the chosen entry.
                int customersTime = spinnerCustomersTime.SelectedItemPosition;
                int scansTime = spinnerScansTime.SelectedItemPosition;

                // This reverses the load mapping: position 0 becomes 1 day, position 1 becomes 7
                // days, and anything else becomes 30 days.
                if (customersTime == 0)
                {
                    device.AutoExportCustomersTime = 1;
                }
                else if (customersTime == 1)
                {
                    device.AutoExportCustomersTime = 7;
                }
                else
                {
                    device.AutoExportCustomersTime = 30;
                }

                // Scans use the same position-to-days mapping as customers.
                if (scansTime == 0)
                {
                    device.AutoExportScansTime = 1;
                }
                else if (scansTime == 1)
                {
                    device.AutoExportScansTime = 7;
                }
                else
                {
                    device.AutoExportScansTime = 30;
                }

                if (isEmpty)
                {
                    HomeActivity.dbConnection.Insert(device);
                }
                else
                {
                    // The UPDATE has no WHERE clause, so the four export columns change on every
                    // Device row; other columns keep their stored values.
                    HomeActivity.dbConnection.Execute("UPDATE Device SET AutoExportScans = ?, AutoExportCustomers = ?, AutoExportScansTime = ?, AutoExportCustomersTime = ?", device.AutoExportScans, device.AutoExportCustomers, device.AutoExportScansTime, device.AutoExportCustomersTime);
                }

            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
            }
        }
    }
}
