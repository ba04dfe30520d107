// Stand-in for the Android host (Mono.Android): JNINativeWrapper and JavaList, as the scanner bindings call them.
using System;
using System.Collections;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        // No Java code calls back into managed code in the stand-in, so the delegate is used as it is.
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JavaList
    {
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var list = (IList)JniTable.Get(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JniTable.Delete(handle);
            return list == null ? null : new ArrayList(list);
        }

        public static IntPtr ToLocalJniHandle(IList list) => JniTable.Add(list == null ? null : new ArrayList(list));
    }
}
