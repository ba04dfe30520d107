/*
 * Shows a blank layout and closes itself as soon as it has resumed, because OnPostResume calls
 * Finish. OnResume adds nothing beyond the base call.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Auth0.OidcClient;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;

namespace ElleZa
{
    [Activity(Label = "BlankActivity")]
    public class BlankActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.blank);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            // Finish runs after every resume, so the activity never stays in the foreground.
            Finish();
        }
    }
}
