// Stand-in for the Android host (Mono.Android): PackageManager and its infos, read from the app's
// Properties/AndroidManifest.xml and the [Activity]/[IntentFilter] attributes of the app assembly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using HostRuntime;

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Host.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = Host.PackageName, VersionName = Host.VersionName, VersionCode = Host.VersionCode };
        }

        // There is no package file to read on this host.
        public PackageInfo GetPackageArchiveInfo(string archiveFilePath, PackageInfoFlags flags) => null;

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var found = new List<ResolveInfo>();
            foreach (var t in Host.AppAssembly?.GetTypes() ?? Type.EmptyTypes)
                foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>())
                    if (f.Actions.Contains(intent.Action) && intent.Categories.All(c => f.Categories?.Contains(c) == true))
                        found.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = Host.PackageName, Name = t.FullName } });
            return found;
        }

        // The app's activities when one answers, else the system's resolver (as when no default is set).
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) =>
            QueryIntentActivities(intent, flags).FirstOrDefault()
            ?? new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = "android", Name = "com.android.internal.app.ResolverActivity" } };

        public void ClearPackagePreferredActivities(string packageName) { }
        public void SetApplicationEnabledSetting(string packageName, ComponentEnabledState newState, ComponentEnableOption flags) { }
        public void SetComponentEnabledSetting(ComponentName componentName, ComponentEnabledState newState, ComponentEnableOption flags) { }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageItemInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string Name { get; set; }
    }

    public class ComponentInfo : PackageItemInfo { }
    public class ActivityInfo : ComponentInfo { }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    [Flags]
    public enum PackageInfoFlags { MatchDefaultOnly = 0x10000 }

    public enum ComponentEnableOption { DontKillApp = 1 }
    public enum ComponentEnabledState { Default = 0, Enabled = 1 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum Permission { Denied = -1, Granted = 0 }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorLandscape = 6,
        ReversePortrait = 9,
    }
}
