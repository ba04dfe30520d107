/*
 * Offers the lowest unused numeric code for a new AlertCode row and saves it with the message the
 * user types. OnCreateDialog reads every AlertCode row through HomeActivity.dbConnection, sorts
 * the rows by Code parsed as an integer, and shows the first gap in that sequence in the title
 * text view. The positive button inserts a row built from that text view and the edit box, then
 * dismisses. Any dismissal raises DialogClosed. The static fields belong to the class, so all
 * instances share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Legacy.App;
using static Android.Provider.UserDictionary;

namespace ElleZa
{
    public class AddTagDialogFragment : DialogFragment
    {

        static string message = "";

        static string button1Text = "";
        static string button2Text = "";

        //Will be set to true if this is a generic dialog
        static bool generic = false;

        protected TextView tvNextIndex;
        protected EditText etMessage;
        protected Button btnSave;
        protected Button btnCancel;



        public static AddTagDialogFragment NewInstance()
        {
            var frag = new AddTagDialogFragment();
            return frag;
        }

        public static AddTagDialogFragment NewInstanceGeneric(string mess, string but1, string but2)
        {
            AddTagDialogFragment frag = new AddTagDialogFragment();
                    // These statics belong to the class, so the values set here apply to every
                    // instance and not just to frag.
                    generic = true;
            button1Text = but1;
            button2Text = but2;
            return frag;
        }

        public event EventHandler<DialogEventArgs1> DialogClosed;

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            if (DialogClosed != null)
            {
                // ReturnValue is always empty here, so listeners learn only that the dialog
                // closed, whether through Add Tag or Cancel.
                DialogClosed(this, new DialogEventArgs1() { ReturnValue = "" });
            }
        }



        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);
            LayoutInflater inflater = Activity.LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.add_tag, null);
            if (view != null)
            {

                tvNextIndex = view.FindViewById<TextView>(Resource.Id.tvMessageTitle);
                etMessage = view.FindViewById<EditText>(Resource.Id.etMessage);

                // Int32.Parse on the next line throws FormatException if any stored Code is not an
                // integer, and the dialog is then not built.
                List<AlertCode> arrAll = HomeActivity.dbConnection.Query<AlertCode>("SELECT * FROM AlertCode", new object[] { });
                arrAll = arrAll.OrderBy(o => Int32.Parse(o.Code)).ToList();
                int nextIndex = arrAll.Count; //the max index
                //Scan the array to find the first gap in the sequence
                for (int i = 0; i < arrAll.Count; i++)
                {
                    //if the alert code + 1 is greater than the current arrayindex then there is a gap!
                    if (Int32.Parse(arrAll[i].Code) > i)
                    {
                        // Example: sorted codes 0, 1, 3 pass at i = 0 and 1, then 3 > 2 stops the
                        // loop with 2; codes 0, 1, 2 have no gap and keep the default of 3.
                        nextIndex = i;
                        break;
                    }
                }

                tvNextIndex.Text = nextIndex.ToString();

                builder.SetView(view);
                builder.SetPositiveButton("Add Tag", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);
            }

            var dialog = builder.Create();
            return dialog;

        }

        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;

            string msg = etMessage.Text;
            // The index is read back from the text view as the string written at creation, so the
            // inserted Code matches what the user saw.
            string index = tvNextIndex.Text;

            // The expiry is 365000 days, about a thousand years, from now, and the third field is
            // left empty.
            HomeActivity.dbConnection.Insert(new AlertCode(
                    index,
                    msg,
                    "",
                    DateTime.Now + new TimeSpan(365000, 0, 0, 0, 0), //expiration date
                    0 //precedence. Doesn't Matter.
                ));

            // Dismiss leads to OnDismiss, so DialogClosed fires only after the insert has
            // returned.
            d.Dismiss();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;
            d.Dismiss();
        }

    }//end of AddTagDialogFragment class

    public class DialogEventArgs1
    {
        public string ReturnValue { get; set; }
    }

}
