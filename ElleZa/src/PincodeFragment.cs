/*
 * Asks for a PIN in a dialog and tells the caller, through the constructor's callback, whether it
 * matched; Cancel also reports false. OnCreateDialog picks the expected PIN from the first Device
 * and Admin rows. It also sets networkConnect, which decides whether the typed text is compared
 * directly or after PinHandler.GetHexC. The positive handler, reached from Submit or the Enter
 * key, does the comparison. Both handlers hide the keyboard before dismissing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using System.Linq;

namespace ElleZa
{
    public class PincodeFragment : DialogFragment
    {
        private Action<bool> m_DialogResultAction;
        protected EditText etPincode;
        /// <summary>
        /// Kept only when no branch below finds an admin row.
        /// </summary>
        private string targetPincode = "5678";
        private bool networkConnect = false;
        AlertDialog dialog;
        private int activityCode = 0;

        public PincodeFragment()
        {
        }

        public PincodeFragment( Action<bool> dialogResultAction )
        {
            m_DialogResultAction = dialogResultAction;
        }

        public override void Show( FragmentManager manager, string tag )
        {
            base.Show( manager, tag );
        }

        public override Android.App.Dialog OnCreateDialog( Android.OS.Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder( Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert );
            Android.Views.LayoutInflater inflater = Activity.LayoutInflater;

            Android.Views.View view = inflater.Inflate( Resource.Layout.fragment_pin_gallery, null );
            if( view != null )
            {
                // With a device row whose NetConnect parses as true and a non-empty ConfigPinCode,
                // the expected PIN is ConfigPinCode, compared after PinHandler.GetHexC. An empty
                // ConfigPinCode clears networkConnect and falls back to AdminPinCode, compared as
                // typed. NetConnect false or unparsable (TryParse then yields false), or no device
                // row at all, also uses AdminPinCode as typed. Only the first row of each table is
                // read.
                var adminResults = HomeActivity.dbConnection.Table<Admin>();
                var deviceResults = HomeActivity.dbConnection.Table<Device>();

                if( deviceResults.Count() > 0 )
                {
                    Boolean.TryParse( deviceResults.ElementAt( 0 ).NetConnect, out networkConnect );
                    if( networkConnect && adminResults.Count() > 0 )
                    {
                        if( !string.IsNullOrEmpty( adminResults.ElementAt( 0 ).ConfigPinCode ) )
                            targetPincode = adminResults.ElementAt( 0 ).ConfigPinCode;
                        else
                        {
                            networkConnect = false;
                            targetPincode = adminResults.ElementAt( 0 ).AdminPinCode;
                        }
                    }
                    else
                    {
                        // Reached when a device row exists but network is off or there is no admin
                        // row; with no admin row, the default PIN is kept.
                        networkConnect = false;
                        if( adminResults.Count() > 0 )
                            targetPincode = adminResults.ElementAt( 0 ).AdminPinCode;
                    }
                }
                else if( adminResults.Count() > 0 )
                {
                    targetPincode = adminResults.ElementAt( 0 ).AdminPinCode;
                }

                etPincode = view.FindViewById<EditText>( Resource.Id.etPincode );

                builder.SetView( view );

                builder.SetPositiveButton( "Submit", HandlePositiveButtonClick );

                builder.SetNegativeButton( "Cancel", HandleNegativeButtonClick );
            }

            dialog = builder.Create();

            // Android reports ImeNull for the Enter key, so Enter submits through the same
            // handler, with the dialog as sender and null event args, which the handler doesn't
            // read. Other actions are left unhandled for default processing.
            etPincode.EditorAction += ( object sender, TextView.EditorActionEventArgs e ) =>
            {
                if( e.ActionId == ImeAction.ImeNull )
                {
                    HandlePositiveButtonClick( dialog, null );
                }
                else
                {
                    e.Handled = false;
                }
            };

            var inputMgr = Activity.Application.GetSystemService( Context.InputMethodService ) as InputMethodManager;
            // Forced lets the soft keyboard appear even though the user has not tapped the PIN
            // field.
            inputMgr.ShowSoftInput( etPincode, ShowFlags.Forced );
            inputMgr.ToggleSoftInput( ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly );

            etPincode.RequestFocus();

            return dialog;
        }

        private void HandlePositiveButtonClick( object sender, DialogClickEventArgs e )
        {
            AlertDialog d = (AlertDialog) sender;

            InputMethodManager inputMgr = (InputMethodManager) Activity.Application.GetSystemService( Context.InputMethodService );
            // The keyboard is hidden before the dialog is dismissed, while etPincode still has a
            // window token.
            inputMgr.HideSoftInputFromWindow( etPincode.WindowToken, 0 );
            try
            {
                // Equals is ordinal and case sensitive. An exception, for example from
                // PinHandler.GetHexC, is only logged, so the callback may not run while the dialog
                // is still dismissed.
                if( networkConnect )
                {
                    string HexC = PinHandler.GetHexC( etPincode.Text );
                    if( HexC.Equals( targetPincode ) )
                    {
                        m_DialogResultAction?.Invoke( true );
                    }
                    else
                    {
                        m_DialogResultAction?.Invoke( false );
                    }
                }
                else
                {
                    if( etPincode.Text.Equals( targetPincode ) )
                    {
                        m_DialogResultAction?.Invoke( true );
                    }
                    else
                    {
                        m_DialogResultAction?.Invoke( false );
                    }
                }
            }
            catch( Exception ex )
            {
                Android.Util.Log.Error( ex.Message, ex.Message.ToString() );
            }

            d.Dismiss();
        }

        private void HandleNegativeButtonClick( object sender, DialogClickEventArgs e )
        {
            AlertDialog d = (AlertDialog) sender;
            InputMethodManager inputMgr = (InputMethodManager) Activity.Application.GetSystemService( Context.InputMethodService );
            inputMgr.HideSoftInputFromWindow( etPincode.WindowToken, 0 );

            // Cancel reports false whatever was typed.
            m_DialogResultAction?.Invoke( false );

            d.Dismiss();
        }
    }
}
