// Stand-in for the Android host (Mono.Android): Fragment, DialogFragment and FragmentManager.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using HostRuntime;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public Fragment ParentFragment { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnResume() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        public void StartActivity(Intent intent) => Host.StartActivity(Activity, intent, -1, null);
        public void StartActivityForResult(Intent intent, int requestCode) => Host.StartActivity(Activity, intent, requestCode, this);
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; internal set; }
        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void OnDismiss(IDialogInterface dialog) { }
        /// <summary>
        /// The tag is ignored in this stub, unlike Android, which records it so the fragment can be
        /// found by tag.
        /// </summary>
        public virtual void Show(FragmentManager manager, string tag) => Host.ShowFragment(this, manager);
        public void Dismiss() => Dialog?.Dismiss();
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(Activity activity) { Activity = activity; }
        internal Activity Activity { get; }
    }
}
