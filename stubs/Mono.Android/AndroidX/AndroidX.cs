// Stand-in for the Android host (AndroidX libraries): ActivityCompat, FileProvider, FragmentActivity, FragmentCompat.
using Android.App;
using Android.Content;
using HostRuntime;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            activity.RequestPermissions(permissions, requestCode);
    }
}

namespace AndroidX.Core.Content
{
    public static class FileProvider
    {
        /// <summary>
        /// Always builds the path from a root segment plus the absolute path, instead of from the
        /// paths the provider's XML configures.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.ForFile("content://" + authority + "/root" + file.AbsolutePath, file.AbsolutePath);
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity { }
}

namespace AndroidX.Legacy.App
{
    public static class FragmentCompat
    {
        public static void RequestPermissions(Android.App.Fragment fragment, string[] permissions, int requestCode) =>
            Host.Post(() => fragment.OnRequestPermissionsResult(requestCode, permissions, Host.Granted(permissions)));
    }
}
