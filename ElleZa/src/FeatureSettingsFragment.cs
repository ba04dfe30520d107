/*
 * Shows four check boxes for the tagging, anti-passback, photo and passport features. Each box is
 * ticked from the matching static flag on HomeActivity when the dialog is built. Save calls
 * updateFeatures and then dismisses, and Cancel only dismisses. The check boxes are kept as
 * fields, so code that runs after the view is inflated can still reach them.
 */
using System;

using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;

using Java.IO;
using System.IO;
using Android.Content.Res;
using Android.Provider;
using Java.Net;
using Java.Lang;
using Java.Util;
using System.Net.Http;
using AndroidX.Core.Content;
using Android.Database;
using Android.Media;

namespace ElleZa
{
    [Obsolete]
    public class FeatureSettingsFragment : DialogFragment
    {

        public static FeatureSettingsFragment NewInstance()
        {
            var frag = new FeatureSettingsFragment();
            return frag;
        }

        CheckBox cbTagging;
        CheckBox cbAntipassback;
        CheckBox cbPhotos;
        CheckBox cbPassport;


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            LayoutInflater inflater = Activity.LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.fragment_settings, null);
            if (view != null)
            {

                cbTagging = view.FindViewById<CheckBox>(Resource.Id.cbTagging);
                cbAntipassback = view.FindViewById<CheckBox>(Resource.Id.cbAntipassback);
                cbPhotos = view.FindViewById<CheckBox>(Resource.Id.cbPhotos);
                cbPassport = view.FindViewById<CheckBox>(Resource.Id.cbPassport);

                // Feature_Passback feeds the anti-passback box. The flags are read only when the
                // dialog is built, so later changes to them appear only after the dialog is built
                // again.
                cbTagging.Checked = HomeActivity.Feature_Tagging;
                cbAntipassback.Checked = HomeActivity.Feature_Passback;
                cbPhotos.Checked = HomeActivity.Feature_Photos;
                cbPassport.Checked = HomeActivity.Feature_Passports;
                
                



                builder.SetView(view);
                builder.SetPositiveButton("Save", HandlePositiveButtonClick);
                builder.SetNegativeButton("Cancel", HandleNegativeButtonClick);
            }

            var dialog = builder.Create();
            return dialog;

        }
        void HandlePositiveButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;
            // updateFeatures runs before Dismiss, so its work, or its error toast, happens while
            // the dialog is still attached to the Activity.
            updateFeatures();
            d.Dismiss();
        }

        void HandleNegativeButtonClick(object sender, DialogClickEventArgs e)
        {
            var d = (AlertDialog)sender;
            d.Dismiss();
        }

        /// <summary>
        /// Public, so it can also be called from outside the dialog. Any System.Exception in the
        /// try block is caught, and its message is shown as a long toast on the host Activity.
        /// </summary>
        public void updateFeatures()
        {
            try
            {
                

            }
            catch (System.Exception ex)
            {
                Toast.MakeText(Activity, ex.Message, ToastLength.Long).Show();
            }
        }
    }
}
