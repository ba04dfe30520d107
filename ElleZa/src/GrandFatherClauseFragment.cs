/*
 * Shows a dialog that edits one grandfather age and date pair stored on the Device table through
 * HomeActivity.dbConnection. The primaryAge field chooses between the primary and secondary pair,
 * and both dialog creation and saving read it. OnCreateDialog fills the picker and age box from
 * the first Device row, if there is one. Save calls updateAutoDelete, which inserts a new Device
 * when the table is empty or runs an UPDATE otherwise. Database errors in either step are shown as
 * a long toast.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SQLite.Net;

namespace ElleZa
{
    public class GrandFatherClauseFragment : DialogFragment
    {
        public static GrandFatherClauseFragment NewInstance()
        {
            GrandFatherClauseFragment frag = new GrandFatherClauseFragment();
            return frag;
        }

        /// <summary>
        /// NewInstance leaves this at true, so a caller editing the secondary pair must set it to
        /// false before the dialog is created.
        /// </summary>
        public bool primaryAge = true;

        /// <summary>
        /// Holds the first Device row read while building the dialog, or the row created on first
        /// save. It stays null when the table is empty.
        /// </summary>
        Device newDevice;
        DatePicker etDate;
        EditText etAge;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Build the dialog
            var builder = new AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);

            // Inflate & set the layout for the dialog
            LayoutInflater inflater = base.Activity.LayoutInflater;
            var dialogView = inflater.Inflate(Resource.Layout.AgeSetup, null);

            // If inflation returns null, the dialog is created with no view and no Save or Cancel
            // buttons.
            if (dialogView != null)
            {
                etDate = dialogView.FindViewById<DatePicker>(Resource.Id.Date1);
                etAge = dialogView.FindViewById<EditText>(Resource.Id.age);

                try
                {
                    TableQuery<Device> res = HomeActivity.dbConnection.Table<Device>();
                    newDevice = null;
                    // Only the first row is used. With an empty table the picker and age box keep
                    // their layout defaults.
                    if (res.Count() > 0)
                    {

                        newDevice = res.ElementAt(0);
                        if (primaryAge)
                        {
                            etDate.DateTime = newDevice.PrimaryAgeGrandfatherDate;
                            etAge.Text = newDevice.PrimaryAgeGrandfatherAge.ToString();
                        }
                        else
                        {
                            etDate.DateTime = newDevice.SecondaryAgeGrandfatherDate;
                            etAge.Text = newDevice.SecondaryAgeGrandfatherAge.ToString();
                        }
                    }
                }
                catch (Exception exc)
                {
                    Toast.MakeText(Activity, exc.Message, ToastLength.Long).Show();
                }

                builder.SetView(dialogView);

                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);
            }

            // Create the dialog and return it
            var dialog = builder.Create();
            return dialog;
        }

        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var alertDialog = (AlertDialog)sender;
            AlertCode alertCode = new AlertCode();
            // The values are written before the dialog is dismissed, while etAge and etDate still
            // hold what the user entered.
            updateAutoDelete();
            alertDialog.Dismiss();
        }


        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var alertDialog = (AlertDialog)sender;
            alertDialog.Dismiss();
        }
        /// <summary>
        /// Reads etAge and etDate, so it only works after OnCreateDialog has found both views. In
        /// either branch, text that isn't an integer writes nothing. For example, an age of "21"
        /// with primaryAge true saves PrimaryAgeGrandfatherAge = 21 and the picker's date.
        /// </summary>
        public void updateAutoDelete()
        {
            try
            {
                TableQuery<Device> dev1 = HomeActivity.dbConnection.Table<Device>();

                if (dev1.Count() == 0)
                {
                    int newAge;
                    if (int.TryParse(etAge.Text, out newAge))
                    {
                        // The new row sets only the chosen pair, and the other pair keeps Device's
                        // defaults.
                        newDevice = new Device();
                        if (primaryAge)
                        {
                            newDevice.PrimaryAgeGrandfatherAge = newAge;
                            newDevice.PrimaryAgeGrandfatherDate = etDate.DateTime;
                        }
                        else
                        {
                            newDevice.SecondaryAgeGrandfatherAge = newAge;
                            newDevice.SecondaryAgeGrandfatherDate = etDate.DateTime;
                        }
                        HomeActivity.dbConnection.Insert(newDevice);
                    }
                }
                else
                {
                    Device device = dev1.ElementAt(0);
                    int parsedAge = 100;
                    // TryParse overwrites parsedAge with 0 when it fails, so the starting 100 is
                    // never used. The tryParse result alone decides whether anything is saved.
                    bool tryParse = int.TryParse(etAge.Text, out parsedAge);

                    if (primaryAge && tryParse)
                    {
                        device.PrimaryAgeGrandfatherAge = parsedAge;
                        device.PrimaryAgeGrandfatherDate = etDate.DateTime;

                        // This UPDATE has no WHERE clause, so it writes the pair to every row in
                        // Device. The changes to device are used only as the parameter values.
                        HomeActivity.dbConnection.Execute("UPDATE Device SET PrimaryAgeGrandfatherAge = ?, PrimaryAgeGrandfatherDate = ?",
                        device.PrimaryAgeGrandfatherAge, device.PrimaryAgeGrandfatherDate);

                    }
                    else if (tryParse)
                    {
                        device.SecondaryAgeGrandfatherAge = parsedAge;
                        device.SecondaryAgeGrandfatherDate = etDate.DateTime;

                        HomeActivity.dbConnection.Execute("UPDATE Device SET SecondaryAgeGrandfatherAge = ?, SecondaryAgeGrandfatherDate = ?",
                                   device.SecondaryAgeGrandfatherAge, device.SecondaryAgeGrandfatherDate);

                    }
                }
            }
            catch (Exception e)
            {
                Toast.MakeText(Activity, e.Message, ToastLength.Long).Show();
            }
        }
    }
}
