/*
 * Shows the image stored at App._file in a dialog with an optional Replace button and a Back
 * button. The DialogClosed event tells the owner whether Replace was chosen. OnCreateDialog loads
 * and resizes the file into the shared App.bitmap, wraps it in a GestureRecognizerView, and adds
 * that view inside the layout's scrollView1 container. Replace sets replaceImage before
 * dismissing, and OnDismiss raises DialogClosed with that flag, so any other way of closing
 * reports false. showReplaceButton is read only in OnCreateDialog, so it must be set before the
 * dialog is shown.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace ElleZa
{
    public class UserPictureFragment : Android.App.DialogFragment
    {
        // fields
        protected ImageView userImage;
        /// <summary>
        /// Event payload; ReturnValue carries replaceImage as it stands at dismissal.
        /// </summary>
        public class DialogEventArgs
        {
            public bool ReturnValue { get; set; }
        }

        // events
        public event EventHandler<DialogEventArgs> DialogClosed;

        // static method to create a new instance of the dialog fragment and show it
        public static UserPictureFragment NewInstance()
        {
            // Returns an instance with default flags; the caller sets showReplaceButton and
            // subscribes to DialogClosed before showing it.
            var dialogFragment = new UserPictureFragment();
            return dialogFragment;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            // Raised after the base dismissal handling, and only when a handler is attached.
            if (DialogClosed != null)
            {
                DialogClosed(this, new DialogEventArgs() { ReturnValue = replaceImage });
            }
        }

        // override the OnCreateDialog lifecyle method to customize and supply the Dialog that is displayed by the fragment
        public bool replaceImage = false;
        /// <summary>
        /// When false, only Back is offered, so DialogClosed always reports false.
        /// </summary>
        public bool showReplaceButton = true;

        public UserPictureFragment() { }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

            LayoutInflater inflater = this.Activity.LayoutInflater;

            View dialogView = inflater.Inflate(Resource.Layout.UserPicture, null);

            int finalWidth = 512;
            int finalHeight = 288;
            // Overwrites App.bitmap for the whole app, passing height before width to
            // LoadAndResizeBitmap.
            ElleZa.App.bitmap = ElleZa.BitmapHelpers.LoadAndResizeBitmap(ElleZa.App._file.Path, finalHeight, finalWidth); //256x144, 512x288
            Drawable userImageD = new Android.Graphics.Drawables.BitmapDrawable(this.Activity.Resources, ElleZa.App.bitmap);

            if (dialogView != null)
            {
                View scropView = null;

                try
                {
                    scropView = dialogView.FindViewById(Resource.Id.scrollView1);
                }
                catch (Exception e)
                {
                    Toast.MakeText(Activity, "Error 1 " + e.Message, ToastLength.Short).Show();
                }
                

                try
                {
                    // If scrollView1 was not found, the cast or AddView throws and the catch below
                    // shows "Error 2". In that case the builder gets no view and no buttons.
                    View scrollView2 = new GestureRecognizerView(this.Activity, userImageD);
                    scrollView2.LayoutParameters = new LinearLayout.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

                    ((ViewGroup)scropView).AddView(scrollView2);

                    builder.SetView(dialogView);

                    if( showReplaceButton)
                        builder.SetPositiveButton("Replace", new EventHandler<DialogClickEventArgs>(HandlePositiveButtonClick));
                    builder.SetNegativeButton("Back", new EventHandler<DialogClickEventArgs>(HandleNegativeButtonClick));
                }
                catch (Exception e)
                {
                    Toast.MakeText(Activity, "Error 2 " + e.Message, ToastLength.Short).Show();
                }
            }

            AlertDialog dialog = builder.Create();
            return dialog;
        }
        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            // Set before Dismiss, so OnDismiss reads true.
            replaceImage = true;
            dlg.Dismiss();
        }

        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var dlg = (AlertDialog)sender;
            dlg.Dismiss();
        }
    }

}
