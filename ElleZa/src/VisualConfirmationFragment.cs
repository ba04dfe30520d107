/*
 * Dialog that shows two labeled values, "Full Name" from Extra1 and "Address" from Extra2. It
 * reports Confirm as true or VOID as false through the constructor callback. Both Extra fields
 * must be set before the dialog is created, because OnCreateDialog copies them into the views
 * once. The callback is invoked with a null check. An instance made with the parameterless
 * constructor, as Android does on recreation, therefore shows empty values and only dismisses on
 * either button.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    public class VisualConfirmationFragment : Android.App.DialogFragment
    {
        private Action<bool> m_DialogResultAction;
        private TextView type1Info, type1Data;
        private TextView type2Info, type2Data;

        /// <summary>
        /// Set by the owner after construction and before showing; displayed as the "Full Name"
        /// value.
        /// </summary>
        public string Extra1 = "";
        /// <summary>
        /// Displayed as the "Address" value.
        /// </summary>
        public string Extra2 = "";

        private string targetPincode = "5678";
        private bool networkConnect = false;
        private int activityCode = 0;
        public VisualConfirmationFragment()
        {
        }
        public VisualConfirmationFragment(Action<bool> dialogResultAction)
        {
            m_DialogResultAction = dialogResultAction;
        }
        public override void Show(Android.App.FragmentManager manager, string tag)
        {
            base.Show(manager, tag);
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            LayoutInflater inflater = this.Activity.LayoutInflater;

            View dialogView = inflater.Inflate(Resource.Layout.VisualConfirmation, null);

            if (dialogView != null)
            {
                type1Info = dialogView.FindViewById<TextView>(Resource.Id.tv_type1_info);
                type1Data = dialogView.FindViewById<TextView>(Resource.Id.tv_type1_data);
                type2Info = dialogView.FindViewById<TextView>(Resource.Id.tv_type2_info);
                type2Data = dialogView.FindViewById<TextView>(Resource.Id.tv_type2_data);

                type1Info.Text = "Full Name";
                type2Info.Text = "Address";
                type1Data.Text = Extra1;
                type2Data.Text = Extra2;

                builder.SetView(dialogView);

                builder.SetPositiveButton("Confirm", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                builder.SetNegativeButton("VOID", new EventHandler<DialogClickEventArgs>(HandleNegativeButtonClick));
            }

            AlertDialog dialog = builder.Create();
            return dialog;
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            // Callback first, then dismissal; both buttons close the dialog.
            m_DialogResultAction?.Invoke(true);
            dlg.Dismiss();
        }
        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            m_DialogResultAction?.Invoke(false);
            dlg.Dismiss();
        }
    }
}
