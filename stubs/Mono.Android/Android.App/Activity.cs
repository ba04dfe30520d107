// Stand-in for the Android host (Mono.Android): Activity; its start, results and lifecycle run in HostRuntime.Host.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using HostRuntime;

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        internal Activity Caller;
        internal Fragment CallerFragment;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool Resumed, Stopped, Finishing;
        internal View Content;
        FragmentManager fragmentManager;
        Window window;

        public Intent Intent { get; set; }
        public Application Application => Application.Instance;
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        public ScreenOrientation RequestedOrientation { get; set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public Window Window => window ??= new Window();
        public View CurrentFocus => Content?.FindFocus();

        public View FindViewById(int id) => Content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);
        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public void SetContentView(View view) { Content = view; }

        public void RunOnUiThread(Action action)
        {
            if (Host.IsUiThread) action(); else Host.Post(action);
        }

        public override void StartActivity(Intent intent) => Host.StartActivity(this, intent, -1, null);
        public void StartActivityForResult(Intent intent, int requestCode) => Host.StartActivity(this, intent, requestCode, null);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public void Finish() => Host.Finish(this);
        public void FinishAffinity() => Host.FinishAffinity();
        public void SetFinishOnTouchOutside(bool finish) { }
        // Nothing is ever denied, so no rationale is due.
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public Android.Database.ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);

        // Every permission is granted when asked.
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Host.Post(() => OnRequestPermissionsResult(requestCode, permissions, Host.Granted(permissions)));

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnUserInteraction() { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        internal void PerformCreate() { OnCreate(null); OnPostCreate(null); }
        internal void PerformResume() { if (Resumed) return; Resumed = true; Stopped = false; OnResume(); OnPostResume(); }
        internal void PerformPause() { if (!Resumed) return; Resumed = false; OnPause(); }
        internal void PerformStop() { if (Stopped) return; Stopped = true; OnStop(); }
        internal void PerformDestroy() => OnDestroy();
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
        public string Icon { get; set; }
        public string Label { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataScheme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    public class Application : ContextWrapper
    {
        internal static Application Instance;
        public static Context Context => Instance;
        internal static void Create() { Instance = new Application(); }
    }

    public class Service : ContextWrapper
    {
    }
}
