/*
 * Shows a modal agreement prompt whose text is read from the app asset agreement.txt into a layout
 * with a "don't remind" checkbox. OnCreateDialog builds either an Agree/Decline pair or, when
 * hideDisagree is set, a lone OK button with the checkbox hidden. The button handlers report the
 * choice through the callback given to the constructor. On the positive path, a ticked checkbox
 * also writes to the Device table through the shared HomeActivity.dbConnection. hideDisagree
 * survives recreation through the saved-instance bundle, while the context and callback do not.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite.Net;

namespace ElleZa
{
    [Activity(Label = "UserAgreementFragment")]
    public class UserAgreementFragment : Android.App.DialogFragment
    {
        protected TextView tvContent;
        protected CheckBox cbDontRemind;

        /// <summary>
        /// Receives true for Agree or OK and false for Decline; it may be null, which the handlers
        /// allow for.
        /// </summary>
        private Action<bool> m_DialogResultAction;
        private Android.Content.Context context;
        private bool hideDisagree = false;

        /// <summary>
        /// Android uses this constructor when it recreates the fragment. Context and callback stay
        /// null, so OnCreateDialog falls back to the host Activity and the button handlers invoke
        /// no callback.
        /// </summary>
        public UserAgreementFragment()
        {
        }
        public UserAgreementFragment(Android.Content.Context c, Action<bool> dialogResultAction)
        {
            m_DialogResultAction = dialogResultAction;
            context = c;
        }
        public UserAgreementFragment(Android.Content.Context c, bool hideD, Action<bool> dialogResultAction)
        {
            m_DialogResultAction = dialogResultAction;
            hideDisagree = hideD;
            context = c;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (context == null)
                context = Activity;
            // Restores the flag written by OnSaveInstanceState, keeping the current value when the
            // key is absent, so a recreated dialog keeps its OK-only or Agree/Decline form.
            if (savedInstanceState != null)
                hideDisagree = savedInstanceState.GetBoolean("hideDisagree", hideDisagree);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, 16974394);

            LayoutInflater inflater = this.Activity.LayoutInflater;

            View dialogView = inflater.Inflate(Resource.Layout.UserAgreementDialog, null);

            if (dialogView != null)
            {
                string fileContent = "";
                try
                {
                    string fileName = "agreement.txt";
                    var assets = context.Assets;
                    using (StreamReader sr = new StreamReader(assets.Open(fileName)))
                    {
                        fileContent = sr.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    // A missing or unreadable asset is only reported in a toast; the dialog still
                    // opens, with empty text.
                    Toast.MakeText(context, ex.Message, ToastLength.Short).Show();
                }

                tvContent = dialogView.FindViewById<TextView>(Resource.Id.content);
                tvContent.Text = fileContent;

                cbDontRemind = dialogView.FindViewById<CheckBox>(Resource.Id.cbDontRemind);

                builder.SetView(dialogView);

                if (hideDisagree)
                {
                    builder.SetPositiveButton("OK", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                    // Hidden in OK-only mode so the user cannot tick it there.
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
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Pairs with the read in OnCreateDialog; the key must match on both sides.
            outState.PutBoolean("hideDisagree", hideDisagree);
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            // The callback runs before the database write and the dismissal.
            m_DialogResultAction?.Invoke(true);

            // The checkbox state is read only on the positive path, so Decline never changes the
            // database.
            if (cbDontRemind.Checked)
            {
                var table = HomeActivity.dbConnection.Table<Device>();
                if (table.Count() > 0)
                {
                    // There is no WHERE clause, so every Device row gets the value, which is
                    // always true here because this branch runs only when the box is ticked. The
                    // count check skips the statement when the table is empty.
                    HomeActivity.dbConnection.Execute("UPDATE Device SET AgreementEnabled = ?", cbDontRemind.Checked);
                }
            }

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
