/*
 * Builds a dialog about passport scanning. It holds a link that opens a web page through the
 * system's view handler and a line saying whether the passport feature is unlocked. That line
 * reads HomeActivity.Feature_Passports once, when the dialog is built. Only the Back button is
 * attached, and its handler simply dismisses the dialog. The class is marked Obsolete, so any use
 * of it gives callers a warning.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Net.Http;
using Java.Lang;

namespace ElleZa
{    
    [Obsolete]
    public class PassportInfoFragment : DialogFragment
    {
        private TextView tvLearnMoreAboutPassports;
        private TextView tvPassportLockedOrUnlocked;
        private Button btnPassportBack;

        public static PassportInfoFragment NewInstance()
        {
            PassportInfoFragment frag = new PassportInfoFragment();
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);

            LayoutInflater inflater = Activity.LayoutInflater;
            var view = inflater.Inflate(Resource.Layout.passport_information_dialog, null);

            if (view != null)
            {
                tvLearnMoreAboutPassports = view.FindViewById<TextView>(Resource.Id.tvLearnMorePassports);
                // ActionView lets the system choose an app for the URL; if no app can handle it,
                // StartActivity throws ActivityNotFoundException.
                tvLearnMoreAboutPassports.Click += (a, b) =>
                {
                    var uri = Android.Net.Uri.Parse(@"https://www.vendor.example/knowledge-base/how-to-scan-a-passport/");
                    var intent = new Intent(Intent.ActionView, uri);
                    this.StartActivity(intent);
                };

                tvPassportLockedOrUnlocked = view.FindViewById<TextView>(Resource.Id.tvPassportLockedStatus);

                // The flag is read only while the dialog is built, so a later change to it shows
                // up only after the dialog is created again.
                if (HomeActivity.Feature_Passports)
                {
                    tvPassportLockedOrUnlocked.Text = "This feature is unlocked.";
                }
                else if (!HomeActivity.Feature_Passports)
                {
                    tvPassportLockedOrUnlocked.Text = "This feature is currently locked.";
                }
                else
                {
                    tvPassportLockedOrUnlocked.Text = "This feature is unknown.";
                }

                builder.SetView(view);
                // The Back button is added only when the view inflated, so a dialog without the
                // view has no button.
                builder.SetNegativeButton("Back", HandleNegativeButtonClick);
            }
            
            Dialog passportInfodialog = builder.Create();
            return passportInfodialog;
        }

        private void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog d = (AlertDialog)sender;
            d.Dismiss();
        }
        /// <summary>
        /// The sender is the AlertDialog that owns the button, so the cast holds for buttons added
        /// through the builder.
        /// </summary>
        private void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            AlertDialog d = (AlertDialog)sender;
            d.Dismiss();
        }
    }
}
