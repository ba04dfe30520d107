/*
 * Activity shown as a dialog: OK opens UpdateInfoActivity and closes itself, while Cancel only
 * closes.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite.Net;

namespace ElleZa
{
    [Activity(Label = "UserInfoDialog", Theme = "@android:style/Theme.DeviceDefault.Dialog.NoActionBar")]
    public class UserInfoDialog : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.UserInfoDialog);

            Button btnOk = FindViewById<Button>(Resource.Id.btnOk);
            btnOk.Click += delegate
            {
                StartUpdateInfoActivity();
                // Finishing right after the start removes this prompt from the back stack, so
                // leaving UpdateInfoActivity does not return to it.
                Finish();
            };
            Button btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += delegate
            {
                Finish();
            };
        }

        private void StartUpdateInfoActivity()
        {
            StartActivity(typeof(UpdateInfoActivity));
        }
    }
}
