// Stand-in for the Android host: the Java side of the bound classes, held by the stand-in's JNI table.
// A Java object keeps what its setters are given and answers its getters; classes with more to do
// (the scanners) say so in their own Invoke.
using System;
using System.Collections.Concurrent;

namespace HostRuntime.ScannerDevices
{
    internal class JavaObject
    {
        internal IntPtr Handle;
        protected readonly ConcurrentDictionary<string, object> Fields;
        readonly string className;

        internal JavaObject(string className, ConcurrentDictionary<string, object> fields = null)
        {
            this.className = className;
            Fields = fields ?? new ConcurrentDictionary<string, object>();
        }

        // setX(v) keeps v (and answers true); getX() and isX() give back what was kept.
        internal virtual object Invoke(string name, object[] args)
        {
            if (name.StartsWith("set") && args.Length == 1) {
                Fields[name.Substring(3)] = args[0];
                return true;
            }
            if ((name.StartsWith("get") || name.StartsWith("is")) && args.Length == 0)
                return Fields.TryGetValue(name.Substring(name[0] == 'g' ? 3 : 2), out var v) ? v : null;
            throw new MissingMethodException(className, name);
        }
    }

    internal static class JavaClasses
    {
        internal static JavaObject New(string className) => className switch {
            "android/device/ScanDevice" => new ScanDevice(),
            _ => new JavaObject(className),
        };

        internal static object CallStatic(string className, string name, object[] args) => (className, name) switch {
            ("android/talrilor/ScanManager", "getDefaultInstance") => ScanManager.Default,
            _ => throw new MissingMethodException(className, name),
        };
    }
}
