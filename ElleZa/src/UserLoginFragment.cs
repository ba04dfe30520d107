/*
 * Prompts for a PIN and reports through the constructor callback whether it matches a target
 * chosen from the local database. OnCreateDialog reads the first Device and Admin rows from
 * HomeActivity.dbConnection to pick that target and to set networkConnect. The Submit handler then
 * uses networkConnect to decide whether the entry is compared directly or after
 * PinHandler.GetHexC. The soft keyboard is forced open when the dialog is built, and either button
 * hides it again before reporting.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    public class UserLoginFragment : Android.App.DialogFragment
    {
        private Action<bool> m_DialogResultAction;
        protected EditText etPincode;

        /// <summary>
        /// Fallback target when the Admin table has no rows; networkConnect stays false then, so it
        /// is compared as plain text.
        /// </summary>
        private string targetPincode = "5678";
        /// <summary>
        /// Chosen in OnCreateDialog and read in the Submit handler: true means the entry is
        /// transformed before comparing.
        /// </summary>
        private bool networkConnect = false;
        private int activityCode = 0;
        public UserLoginFragment(Action<bool> dialogResultAction)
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

            View dialogView = inflater.Inflate(Resource.Layout.UserLogin, null);

            if (dialogView != null)
            {
                var table = HomeActivity.dbConnection.Table<Admin>();
                var table2 = HomeActivity.dbConnection.Table<Device>();
                if (table2.Count() > 0)
                {
                    // TryParse leaves networkConnect false for null or unparsable text; only
                    // "true" in any letter case sets it.
                    bool.TryParse(table2.ElementAt(0).NetConnect, out networkConnect);
                    // Cases: NetConnect true with a non-empty ConfigPinCode gives a transformed
                    // compare against ConfigPinCode; true with an empty ConfigPinCode gives a
                    // plain compare against AdminPinCode. Any other NetConnect value gives a plain
                    // compare against AdminPinCode when an Admin row exists, else against "5678".
                    if (networkConnect && table.Count() > 0)
                    {
                        if (!String.IsNullOrEmpty(table.ElementAt(0).ConfigPinCode))
                            targetPincode = table.ElementAt(0).ConfigPinCode;
                        else
                        {
                            networkConnect = false;
                            targetPincode = table.ElementAt(0).AdminPinCode;
                        }
                    }
                    else
                    {
                        networkConnect = false;
                        if (table.Count() > 0)
                            targetPincode = table.ElementAt(0).AdminPinCode;
                    }
                }
                else if (table.Count() > 0)
                {
                    // With no Device rows networkConnect keeps its false initial value, so
                    // AdminPinCode is compared as plain text.
                    targetPincode = table.ElementAt(0).AdminPinCode;
                }

                etPincode = dialogView.FindViewById<EditText>(Resource.Id.pincode);

                builder.SetView(dialogView);

                builder.SetPositiveButton("Submit", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                builder.SetNegativeButton("Cancel", new EventHandler<DialogClickEventArgs>(HandleNegativeButtonClick));
            }

            AlertDialog dialog = builder.Create();

            // Immediately show keyboard in dialog prompt
            var inputMgr = Activity.Application.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            inputMgr.ShowSoftInput(etPincode, Android.Views.InputMethods.ShowFlags.Forced);
            // The forced toggle follows ShowSoftInput so the keyboard opens even though the dialog
            // window is not yet shown.
            inputMgr.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.ImplicitOnly);

            return dialog;
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;

            // Close input method keyboard
            var inputMgr = Activity.Application.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            inputMgr.HideSoftInputFromWindow(etPincode.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);

            try
            {
                if (networkConnect)
                {
                    // The entry is passed through PinHandler.GetHexC before an exact,
                    // case-sensitive comparison, so ConfigPinCode must be stored in that same
                    // form.
                    var sha256_Of_Entered_PIN = PinHandler.GetHexC(etPincode.Text);

                    if (sha256_Of_Entered_PIN.Equals(targetPincode))
                    {
                        m_DialogResultAction(true);
                    }
                    else
                    {
                        m_DialogResultAction(false);
                    }
                }
                else
                {
                    // Exact, case-sensitive comparison of the typed text with the stored PIN.
                    if (etPincode.Text.Equals(targetPincode))
                    {
                        m_DialogResultAction(true);
                    }
                    else
                    {
                        m_DialogResultAction(false);
                    }

                }
            }
            catch (Exception exception)
            {
                // An exception is only logged; no callback runs for that press, but the dialog is
                // still dismissed below.
                Android.Util.Log.Error(exception.Message, exception.Message.ToString());
            }

            dlg.Dismiss();
        }
        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;

            var inputMgr = Activity.Application.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            // Hides the keyboard before reporting cancel, as Submit does.
            inputMgr.HideSoftInputFromWindow(etPincode.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
            m_DialogResultAction(false);
            dlg.Dismiss();
        }
    }
}
