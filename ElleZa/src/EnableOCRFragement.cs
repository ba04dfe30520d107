/*
 * Shows a one-button dialog about enabling OCR scanning, with a don't-remind checkbox. Pressing
 * the button first reports true through the callback passed to the constructor. Then, if the box
 * is checked, it stores DontShowOCRGuide on the Device table, and finally it dismisses. The class
 * is marked Obsolete, so code that uses it gets a deprecation warning.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using SQLite.Net;

namespace ElleZa
{
    [Obsolete]
    public class EnableOCRFragement : DialogFragment
    {

        Button okayButton;
        protected CheckBox cbDontRemind;
        private Action<bool> m_DialogResultAction;
        private Context context;
        private Dialog thisDialog;
        static string message = "";

        /// <summary>
        /// The parameterless constructor leaves the callback null, and the null-conditional Invoke
        /// then skips it.
        /// </summary>
        public EnableOCRFragement()
        {
        }

        public EnableOCRFragement(Context c, Action<bool> dialogResultAction)
        {
            m_DialogResultAction = dialogResultAction;
            context = c;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            // Get the layout inflater
            LayoutInflater inflater = Activity.LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.EnableOCRScan, null);
            if (view != null)
            {
                cbDontRemind = view.FindViewById<CheckBox>(Resource.Id.dontRemindCheckbox);

                builder.SetView(view)
                .SetPositiveButton("Thank you!", new System.EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
            }
            thisDialog = builder.Create();
            return thisDialog;
        }

        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog alertDialog = (AlertDialog)sender;
            m_DialogResultAction?.Invoke(true);
            if (cbDontRemind.Checked == true)
            {
                TableQuery<Device> query = HomeActivity.dbConnection.Table<Device>();
                // Writes only when at least one Device row exists, and then sets DontShowOCRGuide
                // on every row since the UPDATE has no WHERE; with an empty table the choice is
                // not saved.
                if (query.Count() > 0)
                {
                    HomeActivity.dbConnection.Execute($"UPDATE Device SET DontShowOCRGuide = ?", cbDontRemind.Checked);
                }
            }
            alertDialog.Dismiss();
        }
    }
}
