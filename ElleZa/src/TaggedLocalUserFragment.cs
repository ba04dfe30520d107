/*
 * A dialog fragment that shows one message with an OK button that dismisses it. NewInstance stores
 * the message in a static field rather than in the fragment's arguments, so every instance shares
 * it and the last call wins. OnCreateDialog reads that field when it builds the dialog.
 */
using System;
using System.Timers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    public class TaggedLocalUserFragment : DialogFragment
    {
        public const string TAG = "TaggedLocalUserFragment";
        /// <summary>
        /// Static, so one value serves all instances.
        /// </summary>
        static string message = "";
        TextView tvMessage;
        Button okayButton;
        Dialog thisDialog;

        public static TaggedLocalUserFragment NewInstance(string mess)
        {
            var frag = new TaggedLocalUserFragment();
            message = mess;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            LayoutInflater inflater = Activity.LayoutInflater;

            // Inflated with no parent because the AlertDialog supplies the container through
            // SetView.
            View view = inflater.Inflate(Resource.Layout.TaggedLocalUserFragment, null);
            if (view != null)
            {
                tvMessage = view.FindViewById<TextView>(Resource.Id.tvMessage);
				tvMessage.Text = message;

                okayButton = view.FindViewById<Button>(Resource.Id.okayButton);
                okayButton.Click += delegate
                {
                    try
                    {
                        // thisDialog is assigned after this handler is wired but before any click
                        // can happen. Any error from Dismiss is ignored.
                        thisDialog.Dismiss();
                    }
                    catch (Exception)
                    {
                    }
                };
                builder.SetView(view);
            }
            thisDialog = builder.Create();
            return thisDialog;
        }
    }

}
