// Stand-in for the Android host (Mono.Android): Context and ContextWrapper, answered by HostRuntime.Host.
using System;
using Android.Content.PM;
using Android.Content.Res;
using HostRuntime;

namespace Android.Content
{
    /// <summary>
    /// Context hands receivers, broadcasts, activities and system services to the host, and
    /// preferences to SharedPreferences.
    /// </summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string TelephonyService = "phone";
        public const string VibratorService = "vibrator";
        public const string WifiService = "wifi";

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Open(name);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => Host.RegisterReceiver(this, receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Host.UnregisterReceiver(receiver);
        public virtual Java.Lang.Object GetSystemService(string name) => Host.GetSystemService(this, name);
        public string GetString(int resId) => Resources.GetString(resId);
        public virtual void SendBroadcast(Intent intent) => Host.SendBroadcast(intent);
        public virtual void StartActivity(Intent intent) => Host.StartActivity(this, intent, -1, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        /// <summary>
        /// Always Granted here, while on Android the result depends on what the app holds.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;
        public AssetManager Assets => new AssetManager();
        public string PackageName => Host.PackageName;
        public ContentResolver ContentResolver => new ContentResolver();
        public Context ApplicationContext => Android.App.Application.Context;
        public PackageManager PackageManager => new PackageManager();
        public Resources Resources => new Resources();
    }

    public class ContextWrapper : Context
    {
    }
}

namespace Android.Views
{
    // The base of Activity (declared with Context, whose chain it belongs to).
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
    }
}
