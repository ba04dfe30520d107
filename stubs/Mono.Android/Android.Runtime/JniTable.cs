// Stand-in for the Android host (Mono.Android): the JNI table behind JNIEnv and Java.Interop. Handles stand
// for Java classes, method ids (class + name + signature), Java objects, strings, int arrays and lists;
// calls go to the Java side held in HostRuntime.ScannerDevices.
using System;
using System.Collections.Generic;
using HostRuntime.ScannerDevices;
using Java.Interop;

namespace Android.Runtime
{
    internal static class JniTable
    {
        sealed record JavaClass(string Name);
        sealed record JavaMethod(string Class, string Name, string Signature);

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        static readonly Dictionary<string, IntPtr> keys = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, WeakReference<Java.Lang.Object>> peers = new Dictionary<IntPtr, WeakReference<Java.Lang.Object>>();
        static long next = 0x1000;

        // A Java object, class or method id keeps one handle; a string, array or list gets a new one each time.
        internal static IntPtr Add(object value)
        {
            if (value == null)
                return IntPtr.Zero;
            lock (gate) {
                if (value is JavaObject o && o.Handle != IntPtr.Zero)
                    return o.Handle;
                var h = new IntPtr(next += 8);
                refs[h] = value;
                if (value is JavaObject n)
                    n.Handle = h;
                return h;
            }
        }

        internal static object Get(IntPtr handle)
        {
            lock (gate)
                return refs.TryGetValue(handle, out var v) ? v : null;
        }

        internal static void Delete(IntPtr handle)
        {
            lock (gate)
                if (refs.TryGetValue(handle, out var v) && !(v is JavaObject || v is JavaClass || v is JavaMethod))
                    refs.Remove(handle);
        }

        static IntPtr Key(string key, Func<object> make)
        {
            lock (gate) {
                if (!keys.TryGetValue(key, out var h))
                    keys[key] = h = Add(make());
                return h;
            }
        }

        internal static IntPtr Class(string name) => Key(name, () => new JavaClass(name));

        internal static IntPtr Method(IntPtr klass, string name, string signature)
        {
            string cls = ((JavaClass)Get(klass)).Name;
            return Key(cls + "." + name + signature, () => new JavaMethod(cls, name, signature));
        }

        internal static IntPtr New(IntPtr klass) => Add(JavaClasses.New(((JavaClass)Get(klass)).Name));

        internal static IntPtr NewPeer(Java.Lang.Object peer)
        {
            IntPtr h;
            lock (gate)
                h = new IntPtr(next += 8);
            SetPeer(h, peer);
            return h;
        }

        internal static void SetPeer(IntPtr handle, Java.Lang.Object peer)
        {
            lock (gate)
                peers[handle] = new WeakReference<Java.Lang.Object>(peer);
        }

        internal static Java.Lang.Object Peer(IntPtr handle)
        {
            lock (gate)
                return peers.TryGetValue(handle, out var w) && w.TryGetTarget(out var p) ? p : null;
        }

        // Calls a method id on an object (or, with self zero, on its class) and gives back the Java result.
        internal static unsafe object Call(IntPtr self, IntPtr methodId, JniArgumentValue* args)
        {
            var m = (JavaMethod)Get(methodId);
            return Call(self, m.Class, m.Name, m.Signature, args);
        }

        internal static unsafe object Call(IntPtr self, string cls, string name, string signature, JniArgumentValue* args)
        {
            var a = new List<object>();
            for (int i = 1; signature[i] != ')'; i++) {
                char c = signature[i];
                if (c == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                JniArgumentValue v = args[a.Count];
                a.Add(c == 'Z' ? v.z : c == 'I' ? v.i : Get(v.l));
            }
            if (self == IntPtr.Zero)
                return JavaClasses.CallStatic(cls, name, a.ToArray());
            var target = Get(self) as JavaObject
                ?? throw new InvalidOperationException($"No Java object for {cls}.{name}");
            return target.Invoke(name, a.ToArray());
        }
    }
}
