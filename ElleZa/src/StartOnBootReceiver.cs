/*
 * Starts LoginActivity when the device finishes booting; the static helper reports whether any
 * running task's top activity belongs to this app's package.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElleZa
{
    [BroadcastReceiver]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    [Android.App.Activity(Label = "StartOnBootReceiver")]
    public class StartOnBootReceiver : BroadcastReceiver
    {

  
        public override void OnReceive(Context context, Intent intent)
        {
                Intent i = new Intent(context, typeof(LoginActivity));
                // NewTask is needed because the receiver's Context is not an Activity, so the
                // login screen must start in a new task.
                i.AddFlags(ActivityFlags.NewTask);
                context.StartActivity(i);
        }


        public static bool isAppRunning(Context context)
        {
            ActivityManager activityManager = (ActivityManager)context.GetSystemService(Context.ActivityService);
            // int.MaxValue asks for every running task the system will report; the first match
            // returns true, and no match gives false.
            List<ActivityManager.RunningTaskInfo> procInfos = activityManager.GetRunningTasks(int.MaxValue).ToList();
            for (int i = 0; i < procInfos.Count; i++)
            {
                if (procInfos.ElementAt(i).TopActivity.PackageName.Equals(context.PackageName.ToString()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
