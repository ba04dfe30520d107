/*
 * Shows a dialog of five checkboxes for the tag matching rules stored on the Device table, and
 * saves them. OnCreateDialog inflates the layout, loads the first Device row's flags into the
 * boxes and attaches Save and Cancel. Save runs updateEditTagMatching, which inserts a Device row
 * if the table is empty and otherwise updates the flag columns, then dismisses. Database failures
 * in either step are shown as a long toast rather than thrown.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SQLite.Net;
using System;
using System.Linq;

namespace ElleZa
{
    public class EditTagMatchingFragment : DialogFragment
    {
        Device newDevice;

        CheckBox cbFirstLastDOB;
        CheckBox cbLastNameIDNumber;
        CheckBox cbFirstLastName;
        CheckBox cbIDNumber;
        CheckBox cbLastNameDOB;
        private bool initialSetupDone = true;

        /// <summary>
        /// Takes no arguments and puts nothing in Arguments, so all state comes from the database
        /// when the dialog is created.
        /// </summary>
        public static EditTagMatchingFragment NewInstance()
        {
            var frag = new EditTagMatchingFragment();
           
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);
           
            // Get the layout inflater
            LayoutInflater inflater = Activity.LayoutInflater;
            // Inflate and set the layout for the dialog 
            // Pass null as the parent view because its going in the dialog layout
            View view = inflater.Inflate(Resource.Layout.EditTagMatching, null);
            // If inflation returns null, the dialog is built with no view and no buttons.
            if (view != null)
            {
                cbFirstLastDOB = view.FindViewById<CheckBox>(Resource.Id.firstLastDOBCheckBox);
                cbLastNameIDNumber = view.FindViewById<CheckBox>(Resource.Id.lastNameIDNumberCheckBox);
                cbFirstLastName = view.FindViewById<CheckBox>(Resource.Id.firstLastNameCheckBox);
                cbIDNumber = view.FindViewById<CheckBox>(Resource.Id.idNumberCheckBox);
                cbLastNameDOB = view.FindViewById<CheckBox>(Resource.Id.lastNameDOBCheckBox);
              
                try
                {
                    TableQuery<Device> query = HomeActivity.dbConnection.Table<Device>();
                    newDevice = null;
                    // With no Device row, the checkboxes keep their layout defaults and newDevice
                    // stays null; Save will then insert a new row.
                    if (query.Count() > 0)
                    {
                        newDevice = query.ElementAt(0);
                        // Box-to-column mapping: last name plus ID uses TagMatchIDLast, and first
                        // plus last name uses TagMatchFirstLast; the same pairing is used when
                        // saving.
                        cbFirstLastDOB.Checked = newDevice.TagMatchFirstLastDOB;
                        cbLastNameIDNumber.Checked = newDevice.TagMatchIDLast;
                        cbFirstLastName.Checked = newDevice.TagMatchFirstLast;
                        cbIDNumber.Checked = newDevice.TagMatchID;
                        cbLastNameDOB.Checked = newDevice.TagMatchLastDOB;
                    }
                    
                }
                catch(Exception ex)
                {
                    Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
                }

                builder.SetView(view)
                .SetPositiveButton("Save", new System.EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick))
                .SetNegativeButton("Cancel", new System.EventHandler<DialogClickEventArgs>(HandleNegativeButtonClick));

            }

            AlertDialog dialog = builder.Create();

            return dialog;

        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alertDialog = (AlertDialog)sender;
            AlertCode alert = new AlertCode();
            updateEditTagMatching();
            // Dismissal happens after the save, even if the save failed and showed a toast.
            alertDialog.Dismiss();
        }
        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alertDialog = (AlertDialog)sender;
            alertDialog.Dismiss();
            
        }

        public void updateEditTagMatching()
        {
            try
            {
                TableQuery<Device> query = HomeActivity.dbConnection.Table<Device>();
                // Counted fresh at save time, so a row added since the dialog opened is updated
                // rather than duplicated.
                if (query.Count() == 0)
                {
                    newDevice = new Device
                    {
                        TagMatchFirstLastDOB = cbFirstLastDOB.Checked,
                        TagMatchIDLast = cbLastNameIDNumber.Checked,
                        TagMatchFirstLast = cbFirstLastName.Checked,
                        TagMatchID = cbIDNumber.Checked,
                        TagMatchLastDOB = cbLastNameDOB.Checked
                    };
                    HomeActivity.dbConnection.Insert(newDevice);
                }
                else
                {
                    // This local newDevice hides the field of the same name, so the field keeps
                    // whatever OnCreateDialog loaded.
                    Device newDevice = query.ElementAt(0);
                    newDevice.TagMatchFirstLastDOB = cbFirstLastDOB.Checked;
                    newDevice.TagMatchIDLast = cbLastNameIDNumber.Checked;
                    newDevice.TagMatchFirstLast = cbFirstLastName.Checked;
                    newDevice.TagMatchID = cbIDNumber.Checked;
                    newDevice.TagMatchLastDOB = cbLastNameDOB.Checked;

                    // The UPDATE has no WHERE clause, so it sets these five columns on every
                    // Device row, not just the first one read above.
                    HomeActivity.dbConnection.Execute("UPDATE Device SET TagMatchFirstLastDOB = ?, TagMatchIDLast = ?, TagMatchFirstLast = ?, TagMatchID = ?, TagMatchLastDOB = ?",
                        newDevice.TagMatchFirstLastDOB, newDevice.TagMatchIDLast, newDevice.TagMatchFirstLast, newDevice.TagMatchID, newDevice.TagMatchLastDOB);
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
            }
        }

    }
}
