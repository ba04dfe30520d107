/*
 * Registered for the MAIN action with the HOME and DEFAULT categories, so once enabled it can be
 * picked as a home screen. It is declared disabled. When started, it opens LoginActivity and then
 * finishes itself, so it never stays on the back stack.
 */
using Android.App;
using Android.OS;

namespace ElleZa
{
    [Activity(Label = "ElleZa", Enabled = false)]
    [Android.App.IntentFilter(new string[] { "android.intent.action.MAIN" }, Categories = new string[] { "android.intent.category.HOME", "android.intent.category.DEFAULT" })]

    public class LorvazoActivity : Activity
    {

        #region Protected Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var LoginActivity = new Android.Content.Intent(this, typeof(LoginActivity));
            this.StartActivity(LoginActivity);
            Finish();

        }
        #endregion
    }
}
