/*
 * Shows a custom alert dialog with a message, a title and an OK button that dismisses it.
 * NewInstance stores the text and a network flag in static fields, and OnCreateDialog reads them
 * when it builds the view. A dialog therefore shows whatever the latest NewInstance call set. When
 * the flag is true, "Sync " is put in front of the layout's title.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using static Android.Views.ViewGroup;
using Android.Views.InputMethods;

namespace ElleZa
{
    public class PassbackAlertFragmentcs : DialogFragment
    {
        TextView tvMessage;
        Button okayButton;
        Dialog thisDialog;

        /// <summary>
        /// These fields are static and shared by every instance, so a dialog that is rebuilt later
        /// shows the values from the most recent NewInstance call.
        /// </summary>
        static string message = "";
        static bool fromNetwork = false;

        public static PassbackAlertFragmentcs NewInstance(string mess, bool sourceNetwork)
        {
            PassbackAlertFragmentcs frag = new PassbackAlertFragmentcs();
            message = mess;
            fromNetwork = sourceNetwork;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            LayoutInflater inflater = Activity.LayoutInflater;
            var view = inflater.Inflate(Resource.Layout.customer_error_dialog, null);

            if (view != null)
            {
                TextView tvTitle = view.FindViewById<TextView>(Resource.Id.tvTitle);

                // If the layout's title read "Alert", it would show "Sync Alert" for a
                // network-sourced message.
                if (fromNetwork) tvTitle.Text = "Sync " + tvTitle.Text;

                tvMessage = view.FindViewById<TextView>(Resource.Id.tvMsg);
                tvMessage.Text = message;

                okayButton = view.FindViewById<Button>(Resource.Id.btnOK);
                // thisDialog is assigned below before the dialog can be shown, so it is set by the
                // time the button is clicked; any exception from Dismiss is ignored.
                okayButton.Click += (a, b) =>
                {
                    try
                    {
                        thisDialog.Dismiss();
                    }
                    catch (Exception)
                    {
                    }
                };

                builder.SetView(view);
            }

            // If inflation returned null, the builder has no custom view and an empty dialog is
            // created.
            thisDialog = builder.Create();
            return thisDialog;
        }
    }
}
