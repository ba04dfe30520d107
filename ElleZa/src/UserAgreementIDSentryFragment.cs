/*
 * Shows a modal agreement prompt for the ID-sentry text, read from the asset
 * idsentryuseragreement.txt, with the same button and checkbox rules as UserAgreementFragment.
 * Every instance comes from a constructor that supplies the context used to open the asset and the
 * callback that receives true for Agree or OK and false for Decline. Unlike UserAgreementFragment,
 * it keeps nothing in the saved-instance bundle and calls the callback without a null check, so a
 * callback must be passed. On the positive path, a ticked checkbox sets AgreementEnabled on all
 * Device rows through HomeActivity.dbConnection.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using SQLite.Net;

namespace ElleZa
{
    public class UserAgreementIDSentryFragment : DialogFragment
    {
        protected TextView tvContent;
        protected CheckBox cbDontRemind;

        private Action<bool> m_DialogResultAction;
        private Android.Content.Context context;
        /// <summary>
        /// Read only in OnCreateDialog; true gives the OK-only form.
        /// </summary>
        private bool hideDisagree = false;

        public UserAgreementIDSentryFragment(Android.Content.Context c, Action<bool> dialogResultAction)
        {
            m_DialogResultAction = dialogResultAction;
            context = c;
        }
        public UserAgreementIDSentryFragment(Android.Content.Context c, bool hideD, Action<bool> dialogResultAction)
        {
            m_DialogResultAction = dialogResultAction;
            hideDisagree = hideD;
            context = c;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, 16974394);

            LayoutInflater inflater = this.Activity.LayoutInflater;

            View dialogView = inflater.Inflate(Resource.Layout.UserAgreementIDSentryDialog, null);

            if (dialogView != null)
            {
                string fileContent = "";
                try
                {
                    string fileName = "idsentryuseragreement.txt";
                    var assets = context.Assets;
                    using (StreamReader sr = new StreamReader(assets.Open(fileName)))
                    {
                        fileContent = sr.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    // A missing or unreadable asset is reported in a toast, and the dialog opens
                    // with empty text.
                    Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                }

                tvContent = dialogView.FindViewById<TextView>(Resource.Id.content);
                tvContent.Text = fileContent;

                cbDontRemind = dialogView.FindViewById<CheckBox>(Resource.Id.cbDontRemind);

                builder.SetView(dialogView);

                if (hideDisagree)
                {
                    builder.SetPositiveButton("OK", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                    // Hidden in OK-only mode, so the positive handler then finds it unticked
                    // unless the layout ticks it.
                    cbDontRemind.Visibility = ViewStates.Gone;

                }
                else
                {
                    builder.SetPositiveButton("Agree", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                    builder.SetNegativeButton("Decline", new EventHandler<DialogClickEventArgs>(HandleNegativeButtonClick));
                }
            }

            AlertDialog dialog = builder.Create();
            return dialog;
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            // Invoked directly, so a null callback throws here, before the database write and the
            // dismissal.
            m_DialogResultAction(true);

            if (cbDontRemind.Checked)
            {
                var table = HomeActivity.dbConnection.Table<Device>();
                if (table.Count() > 0)
                {
                    // Applies to every Device row with no WHERE clause; the value is always true
                    // inside this branch.
                    HomeActivity.dbConnection.Execute("UPDATE Device SET AgreementEnabled = ?", cbDontRemind.Checked);
                }
            }

            dlg.Dismiss();
        }

        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            m_DialogResultAction(false);
            dlg.Dismiss();
        }
    }
}
