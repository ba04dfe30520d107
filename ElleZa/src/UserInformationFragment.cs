/*
 * Dialog that collects a name and phone number and prefixes them onto the deviceInfo text passed
 * to its constructor. Send rebuilds deviceInfo first and then calls the callback with true, so the
 * caller can read the public field from inside the callback. Cancel calls the callback with false
 * and leaves deviceInfo as it was. Both buttons dismiss the dialog after the callback returns.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite.Net;
using Newtonsoft.Json;
using System.Net.Http;
using System.IdentityModel.Tokens.Jwt;

namespace ElleZa
{
    [Activity(Label = "UserInformationFragment")]
    public class UserInformationFragment : Android.App.DialogFragment
    {
        protected EditText name;
        protected EditText phone;

        private Action<bool> m_DialogResultAction;
        private Android.Content.Context context;

        /// <summary>
        /// Holds the constructor's text until Send, then the combined text; it is public so the
        /// owner can read the result.
        /// </summary>
        public string deviceInfo;

        public UserInformationFragment(Android.Content.Context c, Action<bool> dialogResultAction, string dInfo)
        {
            m_DialogResultAction = dialogResultAction;
            context = c;
            deviceInfo = dInfo;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            LayoutInflater inflater = this.Activity.LayoutInflater;

            View dialogView = inflater.Inflate(Resource.Layout.UserInformation, null);

            if (dialogView != null)
            {
                name = dialogView.FindViewById<EditText>(Resource.Id.name);
                phone = dialogView.FindViewById<EditText>(Resource.Id.phone);

                builder.SetView(dialogView);

                builder.SetPositiveButton("Send", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                builder.SetNegativeButton("Cancel", new EventHandler<DialogClickEventArgs>(HandleNegativeButtonClick));
            }

            AlertDialog dialog = builder.Create();
            return dialog;
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;

            Intent i = new Intent(Intent.ActionSend);

            string preDeviceInfo = "Name: " + name.Text + "\n";
            preDeviceInfo = preDeviceInfo + "Phone: " + phone.Text + "\n";
            // Example: name "abc", phone "123" and deviceInfo "X" give "Name: abc\nPhone: 123\nX".
            // Empty fields still add their labels and line breaks.
            deviceInfo = preDeviceInfo + deviceInfo;

            // Called without a null check, so the constructor must receive a callback.
            m_DialogResultAction(true);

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
