// Stand-in for the Android host (Mono.Android): Android.Runtime.JNIEnv, as far as the two scanner bindings
// call it; it works on the stand-in's JNI table (JniTable).
using System;
using System.Reflection;
using Java.Interop;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        public static IntPtr NewString(string text) => JniTable.Add(text);

        public static string GetString(IntPtr handle, JniHandleOwnership transfer) => (string)Take(handle, transfer);

        public static void DeleteLocalRef(IntPtr handle) => JniTable.Delete(handle);

        public static IntPtr NewArray(int[] array) => JniTable.Add(array?.Clone());

        public static Array GetArray(IntPtr handle, JniHandleOwnership transfer, Type elementType) => (Array)((Array)Take(handle, transfer))?.Clone();

        public static void CopyArray(int[] source, IntPtr dest) => source.CopyTo((int[])JniTable.Get(dest), 0);

        public static void CopyArray(IntPtr source, int[] dest) => ((int[])JniTable.Get(source)).CopyTo(dest, 0);

        static object Take(IntPtr handle, JniHandleOwnership transfer)
        {
            object value = JniTable.Get(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JniTable.Delete(handle);
            return value;
        }

        public static IntPtr FindClass(string name, ref IntPtr cached)
        {
            if (cached == IntPtr.Zero)
                cached = JniTable.Class(name);
            return cached;
        }

        public static IntPtr GetMethodID(IntPtr klass, string name, string signature) => JniTable.Method(klass, name, signature);

        public static IntPtr GetStaticMethodID(IntPtr klass, string name, string signature) => JniTable.Method(klass, name, signature);

        /// <summary>
        /// The class comes from the type's RegisterAttribute name; the signature and args are
        /// ignored, so no Java constructor runs.
        /// </summary>
        public static IntPtr StartCreateInstance(Type type, string signature, params JValue[] args) =>
            JniTable.New(JniTable.Class(type.GetCustomAttribute<RegisterAttribute>(true).Name));

        public static IntPtr StartCreateInstance(IntPtr klass, IntPtr constructor, params JValue[] args) => JniTable.New(klass);

        // The Java object is made whole by StartCreateInstance; nothing is left to finish.
        public static void FinishCreateInstance(IntPtr handle, string signature, params JValue[] args) { }

        public static void FinishCreateInstance(IntPtr handle, IntPtr klass, IntPtr constructor, params JValue[] args) { }

        static object Call(IntPtr self, IntPtr method, JValue* args) => JniTable.Call(self, method, (JniArgumentValue*)args);

        public static bool CallBooleanMethod(IntPtr self, IntPtr method) => CallBooleanMethod(self, method, null);

        public static bool CallBooleanMethod(IntPtr self, IntPtr method, JValue* args) => Call(self, method, args) is true;

        /// <summary>
        /// The klass argument is ignored in every nonvirtual call here, so dispatch goes as for a
        /// virtual call; JNI's nonvirtual calls run the given class's method.
        /// </summary>
        public static bool CallNonvirtualBooleanMethod(IntPtr self, IntPtr klass, IntPtr method) => CallBooleanMethod(self, method, null);

        public static bool CallNonvirtualBooleanMethod(IntPtr self, IntPtr klass, IntPtr method, JValue* args) => CallBooleanMethod(self, method, args);

        public static int CallIntMethod(IntPtr self, IntPtr method) => Call(self, method, null) is int i ? i : 0;

        public static int CallNonvirtualIntMethod(IntPtr self, IntPtr klass, IntPtr method) => CallIntMethod(self, method);

        public static IntPtr CallObjectMethod(IntPtr self, IntPtr method) => CallObjectMethod(self, method, null);

        public static IntPtr CallObjectMethod(IntPtr self, IntPtr method, JValue* args) => JniTable.Add(Call(self, method, args));

        public static IntPtr CallNonvirtualObjectMethod(IntPtr self, IntPtr klass, IntPtr method) => CallObjectMethod(self, method, null);

        public static IntPtr CallNonvirtualObjectMethod(IntPtr self, IntPtr klass, IntPtr method, JValue* args) => CallObjectMethod(self, method, args);

        /// <summary>
        /// klass is ignored and the call has no self (IntPtr.Zero); the method id alone picks what
        /// runs.
        /// </summary>
        public static IntPtr CallStaticObjectMethod(IntPtr klass, IntPtr method, JValue* args) => CallObjectMethod(IntPtr.Zero, method, args);

        public static void CallVoidMethod(IntPtr self, IntPtr method) => Call(self, method, null);

        public static void CallVoidMethod(IntPtr self, IntPtr method, JValue* args) => Call(self, method, args);

        public static void CallNonvirtualVoidMethod(IntPtr self, IntPtr klass, IntPtr method) => Call(self, method, null);

        public static void CallNonvirtualVoidMethod(IntPtr self, IntPtr klass, IntPtr method, JValue* args) => Call(self, method, args);
    }
}
