/*
 * Builds a reusable dialog with a message, a text box, and two or three buttons whose labels come
 * from static fields set by the factory methods. Each button handler records a choice in keepGoing
 * or clearList and then dismisses. OnDismiss then raises DialogClosed with the typed text and both
 * flags. Because the texts are static, the factory must run just before the dialog is shown, and a
 * later factory call changes the texts of any instance not yet created.
 */
using System;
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
    public class GenericFragment : DialogFragment
    {

        //no turned to true if keepGoing was set to true from the confirm tag alert
        public bool keepGoing = false;

        /// <summary>
        /// Set to true only by the neutral button, and never reset by this class, so it stays true
        /// for the life of the instance.
        /// </summary>
        public bool clearList = false;

        static string message = "";
        
        static string button1Text = "";
        static string button2Text = "";
        /// <summary>
        /// The two-button factory resets this to empty, so a third-button text left by an earlier
        /// three-button call does not appear.
        /// </summary>
        static string button3Text = "";

        //Will be set to true if this is a generic dialog
        static bool generic = false;
        
        protected TextView tvNextIndex;
        protected EditText etMessage;
        protected Button btnSave;
        protected Button btnNeutral;

        public static GenericFragment NewInstanceGeneric(string mess, string but1, string but2)
        {
            GenericFragment frag = new GenericFragment();
            message = mess;
            generic = true;
            button1Text = but1;
            button2Text = but2;
            button3Text = "";
            return frag;
        }

        /// <summary>
        /// Works like the two-button factory, but a non-empty but3 adds a neutral button, and a
        /// null or empty but3 gives the two-button form.
        /// </summary>
        public static GenericFragment NewInstanceGeneric(string mess, string but1, string but2, string but3)
        {
            GenericFragment frag = new GenericFragment();
            message = mess;
            generic = true;
            button1Text = but1;
            button2Text = but2;
            button3Text = but3;
            return frag;
        }


        public event EventHandler<GenericFragmentDialogEventArgs> DialogClosed;

        /// <summary>
        /// Runs on every dismissal, including back or a touch outside, where keepGoing and
        /// clearList keep whatever values they had, false by default. etMessage.Text is read at
        /// this point, so the event carries what was typed when the dialog closed.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            if (DialogClosed != null)
            {
                DialogClosed(this, new GenericFragmentDialogEventArgs(
                    etMessage.Text,
                    keepGoing,
                    clearList
                ));
            }
        }


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            LayoutInflater inflater = Activity.LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.generic_message, null);
            if (view != null)
            {

                tvNextIndex = view.FindViewById<TextView>(Resource.Id.tvMessageTitle);
                etMessage = view.FindViewById<EditText>(Resource.Id.etMessage);

                // The title view shows the static message set by the last factory call.
                tvNextIndex.Text = message;

                builder.SetView(view);
                builder.SetPositiveButton(button1Text, HandlePositiveButtonClick);
                builder.SetNegativeButton(button2Text, HandleNegativeButtonClick);
                if (!String.IsNullOrEmpty(button3Text))
                    builder.SetNeutralButton(button3Text, HandleNeutralButtonClick);
            }

            var dialog = builder.Create();
            return dialog;

        }

        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;
            keepGoing = true; //this is a confirm and say ok to continue
            d.Dismiss();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;
            // Set explicitly, so a negative press always reports false even after an earlier
            // positive press.
            keepGoing = false;
            d.Dismiss();
        }

        void HandleNeutralButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;
            // keepGoing is left as it is, so a neutral press reports ClearList true with
            // ContinueWithMore still false unless it was set earlier.
            clearList = true;
            d.Dismiss();
        }

    }//end of GenericFragment class

    public class GenericFragmentDialogEventArgs
    {
        public string ReturnValue { get; set; }
        public bool ContinueWithMore { get; set; }

        public bool ClearList { get; set; }

        /// <summary>
        /// a is the typed text, b becomes ContinueWithMore and c becomes ClearList, which matches
        /// the order in which OnDismiss passes them.
        /// </summary>
        public GenericFragmentDialogEventArgs(string a, bool b, bool c)
        {
            ReturnValue = a;
            ContinueWithMore = b;
            ClearList = c;
        }
    }
}
