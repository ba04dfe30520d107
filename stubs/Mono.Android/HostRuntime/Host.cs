// Stand-in for the Android host: the host's own state, which the Launcher and the tests set up.
// It is not part of the Android API; the app never calls it.
using System;
using System.IO;
using System.Reflection;

namespace HostRuntime
{
    public static partial class Host
    {
        /// <summary>The app's assembly (its Activities, receivers and its Resource class).</summary>
        public static Assembly AppAssembly;

        /// <summary>The app's project folder, holding Resources/, Assets/ and Properties/AndroidManifest.xml.</summary>
        public static string AppProjectDir;

        /// <summary>The device folder: external storage, the app's files and its SharedPreferences.</summary>
        public static string DeviceDir;

        /// <summary>Where the host prints what a phone would show outside the app's views
        /// (toasts, intents for other apps, sounds).</summary>
        public static TextWriter Output = TextWriter.Null;
    }
}
