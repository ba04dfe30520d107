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

        // The package name and version in an archive's AndroidManifest.xml (binary, as built, or text); null when the file is no package.
        public PackageInfo GetPackageArchiveInfo(string archiveFilePath, PackageInfoFlags flags)
        {
            try
            {
                using var zip = System.IO.Compression.ZipFile.OpenRead(Host.MapPath(archiveFilePath));
                using var stream = new System.IO.MemoryStream();
                using (var entry = zip.GetEntry("AndroidManifest.xml")?.Open()) { if (entry == null) return null; entry.CopyTo(stream); }
                byte[] b = stream.ToArray();
                var attrs = new Dictionary<string, string>();
                if (b.Length > 8 && BitConverter.ToUInt16(b, 0) == 3)
                    ReadBinaryManifest(b, attrs);
                else
                    foreach (var a in System.Xml.Linq.XDocument.Load(new System.IO.MemoryStream(b)).Root.Attributes())
                        attrs[a.Name.LocalName] = a.Value;
                if (!attrs.TryGetValue("package", out var package)) return null;
                attrs.TryGetValue("versionName", out var versionName);
                return new PackageInfo { PackageName = package, VersionName = versionName, VersionCode = int.TryParse(attrs.GetValueOrDefault("versionCode"), out var v) ? v : 0 };
            }
            catch (Exception e) when (e is System.IO.IOException || e is System.IO.InvalidDataException || e is System.Xml.XmlException || e is ArgumentException)
            {
                return null;
            }
        }

        // Android's binary XML: the string pool, then the attributes of the first element (<manifest>).
        static void ReadBinaryManifest(byte[] b, Dictionary<string, string> attrs)
        {
            var strings = new List<string>();
            for (int at = 8; at + 8 <= b.Length; at += BitConverter.ToInt32(b, at + 4))
            {
                int type = BitConverter.ToUInt16(b, at), header = BitConverter.ToUInt16(b, at + 2);
                if (type == 0x0001)
                {
                    int count = BitConverter.ToInt32(b, at + 8), start = at + BitConverter.ToInt32(b, at + 20);
                    bool utf8 = (BitConverter.ToInt32(b, at + 16) & 0x100) != 0;
                    for (int i = 0; i < count; i++)
                    {
                        int p = start + BitConverter.ToInt32(b, at + header + 4 * i);
                        if (utf8)
                        {
                            p += (b[p] & 0x80) != 0 ? 2 : 1;
                            int n = (b[p] & 0x80) != 0 ? ((b[p] & 0x7f) << 8) | b[p + 1] : b[p];
                            p += (b[p] & 0x80) != 0 ? 2 : 1;
                            strings.Add(System.Text.Encoding.UTF8.GetString(b, p, n));
                        }
                        else
                        {
                            int n = BitConverter.ToUInt16(b, p);
                            if ((n & 0x8000) != 0) { n = ((n & 0x7fff) << 16) | BitConverter.ToUInt16(b, p + 2); p += 2; }
                            strings.Add(System.Text.Encoding.Unicode.GetString(b, p + 2, 2 * n));
                        }
                    }
                }
                else if (type == 0x0102)
                {
                    int attrStart = at + 16 + BitConverter.ToUInt16(b, at + 24), size = BitConverter.ToUInt16(b, at + 26), count = BitConverter.ToUInt16(b, at + 28);
                    for (int i = 0, p = attrStart; i < count; i++, p += size)
                    {
                        int raw = BitConverter.ToInt32(b, p + 8), data = BitConverter.ToInt32(b, p + 16);
                        attrs[strings[BitConverter.ToInt32(b, p + 4)]] = raw >= 0 ? strings[raw] : data.ToString();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// The flags, data, type and explicit component are ignored in this stub. Android matches
        /// on all of them, and with MatchDefaultOnly keeps only filters that carry the default
        /// category.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var found = new List<ResolveInfo>();
            foreach (var t in Host.AppAssembly?.GetTypes() ?? Type.EmptyTypes)
                if (componentStates.TryGetValue(t.FullName, out bool on) ? on : t.GetCustomAttribute<ActivityAttribute>()?.Enabled != false)
                foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>())
                    if (f.Actions.Contains(intent.Action) && intent.Categories.All(c => f.Categories?.Contains(c) == true))
                        found.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = Host.PackageName, Name = t.FullName } });
            if (intent.Action != null && Host.OtherApps.Contains(intent.Action))
                found.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = intent.Action, Name = intent.Action } });
            return found;
        }

        // The app's activities when one answers, else the system's resolver (as when no default is set).
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) =>
            QueryIntentActivities(intent, flags).FirstOrDefault()
            ?? new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = "android", Name = "com.android.internal.app.ResolverActivity" } };

        /// <summary>
        /// Does nothing in this stub, unlike Android, which clears the preferred activities set for
        /// the package.
        /// </summary>
        public void ClearPackagePreferredActivities(string packageName) { }
        /// <summary>
        /// Does nothing in this stub, unlike Android, which sets the enabled state of the whole
        /// application.
        /// </summary>
        public void SetApplicationEnabledSetting(string packageName, ComponentEnabledState newState, ComponentEnableOption flags) { }
        // A component's state set by the app; others follow their [Activity(Enabled)]. Cleared when the host starts.
        internal static readonly Dictionary<string, bool> componentStates = new Dictionary<string, bool>();
        public void SetComponentEnabledSetting(ComponentName componentName, ComponentEnabledState newState, ComponentEnableOption flags)
        {
            if (newState == ComponentEnabledState.Default) componentStates.Remove(componentName.ClassName);
            else componentStates[componentName.ClassName] = newState == ComponentEnabledState.Enabled;
        }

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
