/*
 * Edits the device's automatic deletion settings in a dialog and writes them to the Device table.
 * OnCreateDialog reads the first Device row, if there is one, to fill the enable checkbox, the day
 * count and the two customer checkboxes; without a row, the controls keep their layout defaults.
 * The Save handler calls updateAutoDelete, which inserts a new Device row when the table is empty
 * and otherwise updates the stored settings. Cancel only dismisses. Database errors in either
 * place are shown as a long toast instead of being thrown.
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
    [Obsolete]
    public class AutoDeletionFragment : DialogFragment
    {
        private Device newDevice;
        private CheckBox enableAutoDelete;
        private EditText numberOfDays;
        private CheckBox deleteCustomersCheckbox;
        private CheckBox deleteTaggedCustomersCheckbox;


        public static AutoDeletionFragment NewInstance()
        {
            var frag = new AutoDeletionFragment();
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Resource.Style.CustomAlertDialogStyle);
            LayoutInflater inflater = Activity.LayoutInflater;
            View dialogView = inflater.Inflate(Resource.Layout.autodeletion, null);

            if (dialogView != null)
            {
                enableAutoDelete = dialogView.FindViewById<CheckBox>(Resource.Id.enableAutoDelete);
                numberOfDays = dialogView.FindViewById<EditText>(Resource.Id.autodeleteSpan);
                deleteCustomersCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.deleteCustomersCheckbox);
                deleteTaggedCustomersCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.deleteTaggedCustomersCheckbox);

                try
                {
                    // Only the first Device row is used; newDevice stays null when the table is
                    // empty.
                    var result = HomeActivity.dbConnection.Table<Device>();
                    newDevice = null;
                    if (result.Count() > 0)
                    {
                        newDevice = result.ElementAt(0);

                        bool autoDelete;
                        // AutoDelete is stored as text. TryParse accepts "True" or "False" in any
                        // letter case, and anything else leaves autoDelete false, so the box shows
                        // unchecked.
                        Boolean.TryParse(result.ElementAt(0).AutoDelete, out autoDelete);
                        enableAutoDelete.Checked = autoDelete;

                        numberOfDays.Text = newDevice.AutoDeleteDays.ToString();

                        // The checkboxes are only ever set to checked here, so a false stored
                        // value leaves each one at its layout default.
                        if (newDevice.AutoDeleteCustomers)
                        {
                            deleteCustomersCheckbox.Checked = true;
                        }

                        if (newDevice.AutoDeleteTaggedCustomers)
                        {
                            deleteTaggedCustomersCheckbox.Checked = true;
                        }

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
            updateAutoDelete();
            dialog.Dismiss();
        }

        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var dialog = (AlertDialog)sender;
            dialog.Dismiss();
        }

        private bool initialSetupDone = true;

        /// <summary>
        /// Reads the four controls assigned in OnCreateDialog, so it must run after that method has
        /// built the view.
        /// </summary>
        public void updateAutoDelete()
        {
            try
            {
                var result = HomeActivity.dbConnection.Table<Device>();

                if (result.Count() == 0)
                {
                    newDevice = new Device();
                    // Stored as the string "True" or "False", the form that Boolean.TryParse reads
                    // back when the dialog loads.
                    newDevice.AutoDelete = enableAutoDelete.Checked ? "True" : "False";
                    int newDays;
                    // The day count falls back to 365 when the text is not an integer: "30" stores
                    // 30, while an empty box or "abc" stores 365.
                    newDevice.AutoDeleteDays = Int32.TryParse(numberOfDays.Text, out newDays) ? newDays : 365;
                    newDevice.AutoDeleteCustomers = deleteCustomersCheckbox.Checked;
                    newDevice.AutoDeleteTaggedCustomers = deleteTaggedCustomersCheckbox.Checked;
                    HomeActivity.dbConnection.Insert(newDevice);
                }
                else
                {
                    var device = result.ElementAt(0);
                    if (enableAutoDelete.Checked)
                        device.AutoDelete = "True";
                    else
                        device.AutoDelete = "False";
                    // TryParse writes 0 to days on failure, which is why the 365 fallback is
                    // applied again after the call.
                    int days = 365;
                    bool success = Int32.TryParse(numberOfDays.Text, out days);
                    if (!success)
                        days = 365;

                    device.AutoDeleteDays = days;
                    device.AutoDeleteCustomers = deleteCustomersCheckbox.Checked;
                    device.AutoDeleteTaggedCustomers = deleteTaggedCustomersCheckbox.Checked;

                    // The UPDATE has no WHERE clause, so these values are written to every row of
                    // Device, not only the row read above.
                    HomeActivity.dbConnection.Execute("UPDATE Device SET AutoDelete = ?, AutoDeleteDays = ?, AutoDeleteCustomers = ?, AutoDeleteTaggedCustomers = ?", device.AutoDelete, device.AutoDeleteDays, device.AutoDeleteCustomers, device.AutoDeleteTaggedCustomers);
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
            }
        }
    }
}
