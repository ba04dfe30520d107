// Stand-in for the Android host (Mono.Android): ActivityManager, AlarmManager and PendingIntent.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using HostRuntime;

namespace Android.App
{
    public class ActivityManager : Java.Lang.Object
    {
        public IList<RunningAppProcessInfo> RunningAppProcesses =>
            new List<RunningAppProcessInfo> { new RunningAppProcessInfo { ProcessName = Host.PackageName } };

        public IList<RunningTaskInfo> GetRunningTasks(int maxNum) =>
            Host.Stack.AsEnumerable().Reverse().Take(maxNum)
                .Select(a => new RunningTaskInfo { TopActivity = new ComponentName(a, Java.Lang.Class.FromType(a.GetType())) }).ToList();

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public string ProcessName { get; set; }
        }

        public class RunningTaskInfo : TaskInfo
        {
        }
    }

    public class TaskInfo : Java.Lang.Object
    {
        public ComponentName TopActivity { get; set; }
    }

    public class AlarmManager : Java.Lang.Object
    {
        // The alarm is kept; HostRuntime.Host.FireAlarms() fires it.
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            Host.SetAlarm(operation);
    }

    public enum AlarmType { RtcWakeup = 0 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal Intent Intent;
        internal int RequestCode;

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Intent = intent, RequestCode = requestCode };
    }

    [System.Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000 }
}
