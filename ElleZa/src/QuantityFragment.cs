/*
 * Shows a dialog for quantity-tracking settings and saves them into the Device table through
 * HomeActivity.dbConnection. OnCreateDialog loads the first Device row, or a new Device if the
 * table is empty, and preselects its time frame in a spinner filled from quantity_array. Save
 * stores tracking on and Cancel stores it off, both with the selected time frame. Dismissal then
 * raises DialogClosed carrying wasCancelled.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;

namespace ElleZa
{
    public class QuantityFragment : DialogFragment
    {
        bool initialSetupDone = true;
        /// <summary>
        /// Set by the button handlers before they dismiss, so OnDismiss reports which button closed
        /// the dialog; it stays false if the dialog closes another way.
        /// </summary>
        public bool wasCancelled = false;
        public event EventHandler<ClearScanDataFragment.DialogEventArgs> DialogClosed;
        Device newDevice;
        Spinner spinnerQuantityTracker;

        //creates a new instance of the dialog class to be used from icons 
        //when invoked for the first time, no data
        public static QuantityFragment NewInstance()
        {
            QuantityFragment quantityFragment = new QuantityFragment();
            return quantityFragment;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Raised after the base dismissal; listeners get DialogCancelled true only after
            // Cancel.
            DialogClosed?.Invoke(this, new ClearScanDataFragment.DialogEventArgs() { DialogCancelled = wasCancelled });
        }

        //when loading this dialog
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var builder = new AlertDialog.Builder(Activity);
            LayoutInflater inflater = Activity.LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.track_quantity_dialog, null);

            //Load the data
            if (view != null)
            {
                newDevice = new Device();

                //get quantity value from the database
                var dbDevice = HomeActivity.dbConnection.Table<Device>();

                if (dbDevice.Count() > 0)
                {
                    newDevice = dbDevice.ElementAt(0);
                }

                //default setups
                spinnerQuantityTracker = view.FindViewById<Spinner>(Resource.Id.quantityTrackerSpinner);

                ArrayAdapter quantityAdapter = ArrayAdapter.CreateFromResource(Activity, Resource.Array.quantity_array, Android.Resource.Layout.SimpleSpinnerItem);

                quantityAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                spinnerQuantityTracker.Adapter = quantityAdapter;
                // The stored time frame is matched as text against the array entries, so a value
                // of 30 selects the entry "30".
                int spinnerPosition = quantityAdapter.GetPosition(newDevice.QuantityTimeFrame.ToString());
                spinnerQuantityTracker.SetSelection(spinnerPosition);

                builder.SetView(view);
                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);
            }

            Dialog dialog = builder.Create();
            return dialog;
        }

        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            //global var
            wasCancelled = false;

            var alertDialog = (AlertDialog)sender;
            AlertCode ac = new AlertCode();

            updateTrackQuantities(true);

            alertDialog.Dismiss();
        }

        /// <summary>
        /// Cancel still writes to the database: tracking is turned off and the current spinner
        /// value is saved as the time frame.
        /// </summary>
        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            //global var
            wasCancelled = true;

            var alertDialog = (AlertDialog)sender;

            updateTrackQuantities(false);

            alertDialog.Dismiss();
        }

        /// <summary>
        /// Inserts newDevice when the table is empty; otherwise it runs an UPDATE with no WHERE
        /// clause, so every Device row gets the same values. The selected spinner text must parse
        /// as an int. If it does not, or the database call fails, the error is shown as a toast and
        /// nothing is saved.
        /// </summary>
        public void updateTrackQuantities(bool track)
        {
            try
            {
                var dbDevice = HomeActivity.dbConnection.Table<Device>();
                // Re-queries the table rather than reusing the row loaded in OnCreateDialog, so a
                // row added in the meantime is updated instead of inserted again.
                if (dbDevice.Count() == 0)// does not exist
                {
                    newDevice.TrackQuantity = track;
                    newDevice.QuantityTimeFrame = int.Parse(spinnerQuantityTracker.GetItemAtPosition(spinnerQuantityTracker.SelectedItemPosition).ToString());
                    HomeActivity.dbConnection.Insert(newDevice);
                }
                else // exists.
                {
                    Device ud = dbDevice.ElementAt(0);
                    ud.TrackQuantity = track;
                    ud.QuantityTimeFrame = int.Parse(spinnerQuantityTracker.GetItemAtPosition(spinnerQuantityTracker.SelectedItemPosition).ToString());
                    HomeActivity.dbConnection.Execute("UPDATE Device SET TrackQuantity = ?, QuantityTimeFrame = ?", ud.TrackQuantity, ud.QuantityTimeFrame);
                }

            }
            catch (Exception e)
            {
                Toast.MakeText(Activity, e.Message, ToastLength.Long).Show();
            }
        }
    }
}
