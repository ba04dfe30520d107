/*
 * Shows two bitmaps side by side in an alert dialog so the user can replace the original photo
 * with the new one or keep the existing one. The choice is reported twice. A button handler first
 * sets replaceImage and calls the callback given to the constructor, then dismisses the dialog.
 * OnDismiss then raises DialogClosed carrying replaceImage. The caller sets the bitmaps and
 * showReplaceButton before the dialog is shown, since OnCreateDialog reads them only once.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

using Android.Widget;

using System;

namespace ElleZa
{
    public class PhotoComparisonFragment : DialogFragment
    {
        protected ImageView userImageOG;
        protected ImageView userImageNew;
        protected TextView textView1;
        protected TextView textView2;
        public Android.Graphics.Bitmap originalBitMap;
        public Android.Graphics.Bitmap newBitmap;
        private Action<bool> m_DialogResultAction;
        /// <summary>
        /// Only read when the dialog is dismissed; set to true when the user taps Replace, so
        /// DialogClosed reports that choice.
        /// </summary>
        public bool replaceImage = false;
        /// <summary>
        /// Read only when OnCreateDialog adds the buttons, so changing it after the dialog is built
        /// has no effect.
        /// </summary>
        public bool showReplaceButton = true;

        public event EventHandler<DialogEventArgs> DialogClosed;

        /// <summary>
        /// Used when Android recreates the fragment; the callback then stays null, so button taps
        /// reach the caller only through DialogClosed.
        /// </summary>
        public PhotoComparisonFragment()
        {
        }

        public PhotoComparisonFragment( Action<bool> dialogResultAction, Android.Graphics.Bitmap b1, Android.Graphics.Bitmap b2 )
        {
            m_DialogResultAction = dialogResultAction;
            originalBitMap = b1;
            newBitmap = b2;
        }

        public class DialogEventArgs
        {
            public bool ReturnValue { get; set; }
        }

        public override void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Raised for every dismissal, including Back or a tap outside the dialog, so listeners
            // see false unless Replace set replaceImage first.
            DialogClosed?.Invoke(this, new DialogEventArgs { ReturnValue = replaceImage });
        }


        public override Android.App.Dialog OnCreateDialog( Android.OS.Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            Android.App.AlertDialog.Builder v_builder = new Android.App.AlertDialog.Builder( Activity );
            Android.Views.LayoutInflater v_inflater = Activity.LayoutInflater;

            Android.Views.View v_layout = v_inflater.Inflate( Resource.Layout.PhotoInfoDialog, null );

            Android.App.AlertDialog alertDialog;
            if( v_layout != null )
            {
                Android.Views.View v_tvTest = null;
                try {v_tvTest = v_layout.FindViewById( Resource.Id.tvPhotoLockedOrUnlocked );}
                catch( Exception tex ) {Android.Widget.Toast.MakeText( Activity, "Error 1 " + tex.Message, Android.Widget.ToastLength.Short ).Show();}
                try {
                    userImageOG = v_layout.FindViewById<ImageView>( Resource.Id.userImageOriginal );
                    // Wrapping with the activity's resources gives the drawable the screen's
                    // density. A failure anywhere in this block shows a toast, and the dialog is
                    // still created, possibly without buttons.
                    Drawable originalDrawable = new BitmapDrawable( Activity.Resources, originalBitMap);
                    userImageOG.SetImageDrawable( originalDrawable );

                    userImageNew = v_layout.FindViewById<ImageView>( Resource.Id.userImageNew );
                    Drawable newDrawable = new BitmapDrawable( Activity.Resources, newBitmap);
                    userImageNew.SetImageDrawable( newDrawable );

                    textView1 = v_layout.FindViewById<TextView>( Resource.Id.Original );
                    textView1.Text = "Original";
                    textView2 = v_layout.FindViewById<TextView>( Resource.Id.New );
                    textView2.Text = "New";

                    v_builder.SetView( v_layout );
                    if (showReplaceButton)
                        v_builder.SetPositiveButton( "Replace", HandlePositiveButtonClick );

                    v_builder.SetNegativeButton( "Keep Existing", HandleNegativeButtonClick );
                }
                catch( Exception cex ) {Android.Widget.Toast.MakeText( Activity, "Error 2 " + cex.Message, Android.Widget.ToastLength.Short ).Show();}
            }
            alertDialog = v_builder.Create();
            return alertDialog;
        }

        private void HandlePositiveButtonClick( object sender, DialogClickEventArgs e )
        {
            AlertDialog d = (AlertDialog) sender;

            // Set before Dismiss so that OnDismiss, which runs afterwards, reports true.
            replaceImage = true;
            m_DialogResultAction?.Invoke( true );

            d.Dismiss();
        }

        private void HandleNegativeButtonClick( object sender, DialogClickEventArgs e )
        {
            AlertDialog d = (AlertDialog) sender;

            // replaceImage is left unchanged, so DialogClosed reports false unless it was already
            // true.
            m_DialogResultAction?.Invoke( false );

            d.Dismiss();
        }
    }
}
