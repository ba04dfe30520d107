/*
 * Shows a delete-options dialog whose prompt depends on deleteType, which the caller must set
 * before the dialog is created. It reports the outcome through DialogClosed once the dialog is
 * dismissed. Each button stores a code in valueToReturn and dismisses the dialog. OnDismiss then
 * reads the day count and the three checkboxes and raises the event. The event carries the parsed
 * number of days after Delete, and the stored code otherwise.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;
using Android.Graphics;
using Android.Util;

namespace ElleZa
{
    public class ClearScanDataFragment : DialogFragment
    {
        protected EditText daysToDeleteEditText = null;
        protected CheckBox deleteScansCheckbox = null;
        protected CheckBox deleteCustomersCheckbox = null;
        protected CheckBox deleteTaggedCustomersCheckbox = null;
        protected Button btnDelete = null;
        protected Button btnCancel = null;
        public event EventHandler<DialogEventArgs> DialogClosed;
        /// <summary>
        /// Checked against "Scans", "Backups" and "Photos" when the dialog is built. Any other
        /// value keeps the layout's own prompt text and also hides the checkboxes.
        /// </summary>
        public string deleteType = "Scans";
        public string whichOptionIsCheck = "";
        public bool deleteScans = false;
        public bool deleteCustomers = false;
        public bool deleteTaggedCustomers = false;
        /// <summary>
        /// -2 means cancelled and -1 means Delete. Because the initial value is -2, closing the
        /// dialog without pressing either button reports a cancel.
        /// </summary>
        public int valueToReturn = -2;

        public class DialogEventArgs
        {
            public int ReturnValue { get; set; }
            public bool DeleteScans { get; set; }
            public bool DeleteCustomers { get; set; }
            public bool DeleteTaggedCustomers { get; set; }
            public bool DialogCancelled { get; set; }
            public bool IsSuccessful { get; set; }
        }

        public static ClearScanDataFragment NewInstance()
        {
            var frag = new ClearScanDataFragment();
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var builder = new AlertDialog.Builder(Activity, 16974394);
            var inflater = Activity.LayoutInflater;
            var view = inflater.Inflate(Resource.Layout.clear_scan_data, null);

            if (view != null) {
                

                var promptText = view.FindViewById<TextView>(Resource.Id.promptText);
                if (deleteType == "Scans") {
                    promptText.Text = "Scan Deletion Options";
                }
                else if (deleteType == "Backups") {
                    promptText.Text = "Backup Deletion Options";
                }
                else if (deleteType == "Photos") {
                    promptText.Text = "Photo Deletion Options";
                }
                deleteScansCheckbox = view.FindViewById<CheckBox>(Resource.Id.deleteScanCheck);
                deleteCustomersCheckbox = view.FindViewById<CheckBox>(Resource.Id.deleteCustomerCheck);
                deleteTaggedCustomersCheckbox = view.FindViewById<CheckBox>(Resource.Id.deleteTaggedCustomerCheck);
                // Hidden checkboxes are still read in OnDismiss, so their checked states go into
                // the event for every delete type.
                if (deleteType != "Scans") {
                    deleteScansCheckbox.Visibility = ViewStates.Gone;
                    deleteCustomersCheckbox.Visibility = ViewStates.Gone;
                    deleteTaggedCustomersCheckbox.Visibility = ViewStates.Gone;
                }

                daysToDeleteEditText = view.FindViewById<EditText>(Resource.Id.daysToDelete);
                daysToDeleteEditText.Text = "365";
                builder.SetView(view);
                builder.SetPositiveButton("Delete", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);

            }
            AlertDialog theDialog = builder.Create();
            return theDialog;
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog theDialog = (AlertDialog)sender;
            valueToReturn = -1;
            theDialog.Dismiss();

        }
        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog theDialog = (AlertDialog)sender;
            valueToReturn = -2;
            theDialog.Dismiss();
        }
        

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            int iValue = 365;
            // TryParse overwrites the 365 default and writes 0 on failure, so that default never
            // reaches the event; a failed parse takes the first branch instead.
            bool bTest = Int32.TryParse(daysToDeleteEditText.Text, out iValue);
            deleteScans = deleteScansCheckbox.Checked;
            deleteCustomers = deleteCustomersCheckbox.Checked;
            deleteTaggedCustomers = deleteTaggedCustomersCheckbox.Checked;

            // Cases: Cancel or no button gives ReturnValue -2. Delete with unparsable text gives
            // -1. Delete with text such as 90 gives 90. The checkbox states are sent in every
            // case.
            if (!bTest || valueToReturn == -2)
            {
                DialogClosed(this, new DialogEventArgs() { ReturnValue = this.valueToReturn, DeleteCustomers = deleteCustomers, DeleteScans = deleteScans , DeleteTaggedCustomers = deleteTaggedCustomers });
            }
            else
            {
                if(DialogClosed != null) {
                DialogClosed(this, new DialogEventArgs(){ ReturnValue = iValue, DeleteCustomers = deleteCustomers, DeleteScans = deleteScans, DeleteTaggedCustomers = deleteTaggedCustomers });
                }
			}
		}
    }
}
