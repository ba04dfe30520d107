// Stand-in for the Android host: the package as its manifest gives it, and Android paths mapped into the device folder.
using System.IO;
using System.Xml.Linq;

namespace HostRuntime
{
    public static partial class Host
    {
        static XElement manifest;
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        static XElement Manifest
        {
            get
            {
                if (manifest != null) return manifest;
                var path = AppProjectDir == null ? null : Path.Combine(AppProjectDir, "Properties", "AndroidManifest.xml");
                return manifest = path != null && File.Exists(path) ? XDocument.Load(path).Root : new XElement("manifest");
            }
        }

        public static string PackageName => (string)Manifest.Attribute("package") ?? AppAssembly?.GetName().Name.ToLowerInvariant();
        public static string VersionName => (string)Manifest.Attribute(android + "versionName") ?? "1.0";
        public static int VersionCode => int.TryParse((string)Manifest.Attribute(android + "versionCode"), out var v) ? v : 1;

        /// <summary>An Android path on this machine: external storage is &lt;device&gt;/sdcard, the app's data &lt;device&gt;/data.</summary>
        public static string MapPath(string path)
        {
            if (path == null || DeviceDir == null || !path.StartsWith("/") || path.StartsWith(DeviceDir)) return path;
            foreach (var root in new[] { "/storage/emulated/0", "/sdcard", "/mnt/sdcard" })
                if (path == root || path.StartsWith(root + "/")) return SdcardDir + path.Substring(root.Length);
            foreach (var root in new[] { "/data/data/" + PackageName, "/data/user/0/" + PackageName })
                if (path == root || path.StartsWith(root + "/")) return DataDir + path.Substring(root.Length);
            return path;
        }
    }
}
