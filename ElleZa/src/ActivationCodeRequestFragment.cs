/*
 * Shows a dialog that collects a customer name, company name, email and phone, and passes them to
 * a listener when the dialog closes. OnCreateDialog inflates the form and keeps references to its
 * four EditText fields. The Submit and Cancel handlers only set the requestSend flag and dismiss
 * the dialog. OnDismiss then copies the field text into the public string fields and raises
 * DialogClosed, so a subscriber must attach to DialogClosed before the dialog is shown and read
 * the outcome from the event arguments.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Provider;

namespace ElleZa
{
    [Obsolete]
    public class ActivationCodeRequestFragment : DialogFragment
    {
        private EditText etCustomerName;
        private EditText etCompanyName;
        private EditText etEmail;
        private EditText etPhone;
        public string customerName;
        public string companyName;
        public string email;
        public string phone;

        public event EventHandler<ActivationCodeEventArgs> DialogClosed;

        /// <summary>
        /// Carries the outcome: RequestSend is true only when Submit closed the dialog, and the
        /// four strings hold whatever text the fields had, which may be empty.
        /// </summary>
        public class ActivationCodeEventArgs
        {
            public bool RequestSend { get; set; }
            public string CustomerName { get; set; }
            public string CompanyName { get; set; }
            public string Email { get; set; }
            public string Phone { get; set; }
        }

        public static ActivationCodeRequestFragment NewInstance()
        {
            var frag = new ActivationCodeRequestFragment();
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Resource.Style.CustomAlertDialogStyle);
            LayoutInflater inflater = Activity.LayoutInflater;
            View dialogView = inflater.Inflate(Resource.Layout.activation_code_request, null);

            if (dialogView != null)
            {
                etCustomerName = dialogView.FindViewById<EditText>(Resource.Id.etCustomerName);
                etCompanyName = dialogView.FindViewById<EditText>(Resource.Id.etCompanyName);
                etEmail = dialogView.FindViewById<EditText>(Resource.Id.etEmail);
                etPhone = dialogView.FindViewById<EditText>(Resource.Id.etPhone);

                builder.SetView(dialogView);
                builder.SetPositiveButton("Submit", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);
            }
            var dialog = builder.Create();
            return dialog;
        }

        /// <summary>
        /// Starts false, so a dismissal through neither button, such as the back key, reports
        /// RequestSend as false.
        /// </summary>
        private bool requestSend = false;

        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dialog = (AlertDialog)sender;
            requestSend = true;
            dialog.Dismiss();
        }

        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            requestSend = false;
            var dialog = (AlertDialog)sender;
            dialog.Dismiss();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            // Runs on every dismissal, whichever button was pressed, so the entered text is
            // reported even after Cancel.
            customerName = etCustomerName.Text;
            companyName = etCompanyName.Text;
            email = etEmail.Text;
            phone = etPhone.Text;

            DialogClosed(this, new ActivationCodeEventArgs() { RequestSend = requestSend, CustomerName = customerName, CompanyName = companyName, Email = email, Phone = phone });
        }
    }
}
