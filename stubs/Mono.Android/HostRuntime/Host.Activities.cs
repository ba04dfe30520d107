// Stand-in for the Android host: the activity back stack, activity results, dialogs and intents for other apps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;

namespace HostRuntime
{
    public static partial class Host
    {
        /// <summary>The activities, bottom first; the last one is on the screen.</summary>
        public static readonly List<Activity> Stack = new List<Activity>();
        /// <summary>The dialogs shown, the last one on top.</summary>
        public static readonly List<Dialog> Dialogs = new List<Dialog>();

        public static Activity CurrentActivity => Stack.Count > 0 ? Stack[Stack.Count - 1] : null;
        /// <summary>The top dialog of the activity on the screen (a dialog of an activity behind it is hidden with it).</summary>
        public static Dialog CurrentDialog
        {
            get { lock (Dialogs) return Dialogs.LastOrDefault(d => d.Context == CurrentActivity || !(d.Context is Activity)); }
        }

        /// <summary>The view an activity set with SetContentView, or null.</summary>
        public static Android.Views.View ContentView(Activity activity) => activity?.Content;

        static void Reset()
        {
            Stack.Clear();
            lock (Dialogs) Dialogs.Clear();
            lock (receivers) receivers.Clear();
            lock (alarms) alarms.Clear();
            lock (Crashes) Crashes.Clear();
            Interlocked.Exchange(ref asyncOps, 0);
            Android.Content.SharedPreferences.CloseAll();
            OtherApps.Clear();
            Android.Content.PM.PackageManager.componentStates.Clear();
            manifest = null;
        }

        /// <summary>Starts the activity marked MainLauncher, as the phone's launcher does.</summary>
        public static void StartMain()
        {
            var main = AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("no activity is marked MainLauncher");
            StartActivity(Application.Context, new Intent(Application.Context, main), -1, null);
        }

        /// <summary>The app's activity class of that name (simple or full), or null.</summary>
        public static Type FindActivity(string name) =>
            AppAssembly.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (t.Name == name || t.FullName == name));

        internal static void StartActivity(Context from, Intent intent, int requestCode, Fragment fragment) =>
            Post(() => Launch(from as Activity, intent, requestCode, fragment));

        static void Launch(Activity caller, Intent intent, int requestCode, Fragment fragment)
        {
            var type = intent.Component;
            if (type == null) { OtherApp(caller, intent, requestCode, fragment); return; }
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            // Only the attribute's launch mode decides reuse; intent flags such as
            // FLAG_ACTIVITY_CLEAR_TOP are not read, while Android honours them.
            var mode = attr?.LaunchMode ?? LaunchMode.Multiple;
            var top = CurrentActivity;
            var existing = mode == LaunchMode.SingleTop ? (top?.GetType() == type ? top : null)
                : mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance ? Stack.LastOrDefault(a => a.GetType() == type)
                : null;
            if (existing != null)
            {
                while (CurrentActivity != existing) Remove(CurrentActivity, false);
                existing.PerformPause();
                existing.PerformNewIntent(intent);
                existing.PerformResume();
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.Caller = caller;
            activity.CallerFragment = fragment;
            activity.RequestCode = requestCode;
            top?.PerformPause();
            Stack.Add(activity);
            activity.PerformCreate();
            if (activity.Finishing) return;
            activity.PerformResume();
            if (top == null) return;
            if (top.Finishing) return;
            top.PerformStop();
            if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Remove(top, false);
        }

        internal static void Finish(Activity activity)
        {
            activity.Finishing = true;
            Post(() => Remove(activity, true));
        }

        internal static void FinishAffinity()
        {
            foreach (var a in Stack) a.Finishing = true;
            Post(() =>
            {
                while (Stack.Count > 0) Remove(CurrentActivity, false);
            });
        }

        static void Remove(Activity activity, bool result)
        {
            if (!Stack.Contains(activity)) return;
            bool top = activity == CurrentActivity;
            activity.Finishing = true;
            activity.PerformPause();
            Stack.Remove(activity);
            // A dialog still up when its activity ends flashes and goes (Android logs a leaked window): it is printed.
            List<Dialog> closed;
            lock (Dialogs) { closed = Dialogs.Where(d => d.Context == activity).ToList(); Dialogs.RemoveAll(closed.Contains); }
            foreach (var d in closed.OfType<AlertDialog>().Where(d => d.Message != null))
                Print("(dialog closed with " + activity.GetType().Name + ": " + d.Message + ")");
            if (result && activity.RequestCode >= 0 && Stack.Contains(activity.Caller))
                DeliverResult(activity.Caller, activity.CallerFragment, activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (top && CurrentActivity != null) CurrentActivity.PerformResume();
            activity.PerformStop();
            activity.PerformDestroy();
            if (Stack.Count == 0) Print("(the app has no screen open)");
        }

        static void DeliverResult(Activity caller, Fragment fragment, int requestCode, Result resultCode, Intent data)
        {
            if (fragment != null) fragment.OnActivityResult(requestCode, resultCode, data);
            else caller.PerformActivityResult(requestCode, resultCode, data);
        }

        // An intent no activity of the app answers goes to another app: it is printed. The camera writes
        // CameraImage to the intent's output file; another app started for a result gives Canceled.
        static void OtherApp(Activity caller, Intent intent, int requestCode, Fragment fragment)
        {
            if (intent.Action == Intent.ActionChooser && intent.GetExtra(Intent.ExtraIntent) is Intent target) intent = target;
            Print("[intent for another app] " + intent);
            var result = Result.Canceled;
            if (intent.Action == MediaStore.ActionImageCapture && CameraImage != null
                && intent.GetExtra(MediaStore.ExtraOutput) is Android.Net.Uri output && output.LocalPath != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(output.LocalPath));
                File.Copy(CameraImage, output.LocalPath, true);
                Print("[camera] took " + Path.GetFileName(CameraImage) + " into " + output.LocalPath);
                result = Result.Ok;
            }
            if (caller != null && requestCode >= 0)
                Post(() => { if (Stack.Contains(caller)) DeliverResult(caller, fragment, requestCode, result, null); });
        }

        /// <summary>The back key: cancels a cancelable dialog, or else goes to the activity.</summary>
        public static void Back()
        {
            var dialog = CurrentDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable) dialog.Cancel();
                return;
            }
            CurrentActivity?.OnBackPressed();
        }

        internal static void ShowDialog(Dialog dialog)
        {
            lock (Dialogs)
            {
                Dialogs.Remove(dialog);
                Dialogs.Add(dialog);
            }
            dialog.IsShowing = true;
        }

        internal static void HideDialog(Dialog dialog)
        {
            lock (Dialogs) Dialogs.Remove(dialog);
            dialog.IsShowing = false;
        }

        internal static void DismissDialog(Dialog dialog)
        {
            bool shown;
            lock (Dialogs) shown = Dialogs.Remove(dialog);
            if (!shown && !dialog.IsShowing) return;
            dialog.IsShowing = false;
            if (dialog.Fragment != null)
            {
                var fragment = dialog.Fragment;
                dialog.Fragment = null;
                fragment.OnDismiss(dialog);
            }
        }

        internal static void ShowFragment(DialogFragment fragment, FragmentManager manager) => Post(() =>
        {
            fragment.Activity = manager.Activity;
            fragment.FragmentManager = manager;
            // Only OnCreate, OnCreateDialog, OnCreateView and OnResume are called; Android's
            // fragment lifecycle also runs OnAttach, OnActivityCreated and OnStart.
            fragment.OnCreate(null);
            var dialog = fragment.OnCreateDialog(null);
            if (dialog == null) return;
            if (dialog.View == null) dialog.View = fragment.OnCreateView(fragment.Activity.LayoutInflater, null, null);
            fragment.Dialog = dialog;
            dialog.Fragment = fragment;
            dialog.SetCancelable(fragment.Cancelable);
            dialog.Show();
            fragment.OnResume();
        });

        /// <summary>
        /// Every permission is granted with no prompt, where Android asks the user, who may deny
        /// it.
        /// </summary>
        internal static Permission[] Granted(string[] permissions) => permissions.Select(p => Permission.Granted).ToArray();
    }
}
