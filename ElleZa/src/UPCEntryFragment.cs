/*
 * Shows the UPC_Entry layout as a dialog with "Complete Transaction" and "VOID" buttons and
 * reports the choice through the callback passed to the constructor, true for Complete Transaction
 * and false for VOID. With the parameterless constructor the callback is null, and both buttons
 * only close the dialog.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using Android.Widget;
using SQLite.Net;
using Newtonsoft.Json.Linq;

namespace ElleZa
{
    public class UPCEntryFragment : DialogFragment
    {
        /// <summary>
        /// Receives true or false when a button is pressed; null when the parameterless constructor
        /// was used.
        /// </summary>
        Action<bool> m_DialogResultAction;
        TextView type1Info;
        TextView type1Data;
        TextView type2Info;
        TextView type2Data;
        public string Extra1 = "";
        public string Extra2 = "";

        string targetPincode = "5678";
        bool networkConnect = false;
        int activityCode = 0;

        public UPCEntryFragment()
        {
        }

        public UPCEntryFragment(Action<bool> dialogResultAction)
        {
            //this manages the response of the dialog
            m_DialogResultAction = dialogResultAction;
        }

        public override void Show(FragmentManager manager, string tag)
        {
            base.Show(manager, tag);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            Android.Views.LayoutInflater inflater = Activity.LayoutInflater;
            Android.Views.View dialogLayout = inflater.Inflate(ElleZa.Resource.Layout.UPC_Entry, null);

            // If inflation returned null, the dialog is built with neither the layout nor the
            // buttons.
            if (dialogLayout != null)
            {
                builder.SetView(dialogLayout);

                builder.SetPositiveButton("Complete Transaction", HandlePositiveButtonClick);
                builder.SetNegativeButton("VOID", HandleNegativeButtonClick);

            }


            var dialog = builder.Create();
            return dialog;
        }

        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog dialog = (AlertDialog)sender;



            // Do Positive stuff              
            m_DialogResultAction?.Invoke(true);


            // The callback runs before the dialog is dismissed.
            dialog.Dismiss();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog dialog = (AlertDialog)sender;


            // Do Negative Stuff                
            m_DialogResultAction?.Invoke(false);

            dialog.Dismiss();
        }
    }
}
