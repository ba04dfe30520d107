// Stand-in for the Android host (Java.Interop): JniPeerMembers and the types it hands out, as far as the
// scanner bindings call them; calls go to the stand-in's JNI table.
using System;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }

        public IntPtr Handle { get; }
    }

    public sealed class JniType
    {
        internal JniType(string name) { PeerReference = new JniObjectReference(JniTable.Class(name)); }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(jniPeerTypeName);
        }

        public JniType JniPeerType { get; }
        public Type ManagedPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }

        // An id is "name.signature" for a method, the signature alone for a constructor.
        public sealed unsafe class JniInstanceMethods
        {
            readonly string cls;

            internal JniInstanceMethods(string cls) { this.cls = cls; }

            object Invoke(string id, IJavaPeerable self, JniArgumentValue* args)
            {
                int dot = id.IndexOf(".(", StringComparison.Ordinal);
                return JniTable.Call(self.PeerReference.Handle, cls, id.Substring(0, dot), id.Substring(dot + 1), args);
            }

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
                new JniObjectReference(JniTable.New(JniTable.Class(cls)));

            // The Java object is made whole by StartCreateInstance; nothing is left to finish.
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }

            public bool InvokeVirtualBooleanMethod(string id, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(id, self, parameters) is true;

            public int InvokeVirtualInt32Method(string id, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(id, self, parameters) is int i ? i : 0;

            public void InvokeVirtualVoidMethod(string id, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(id, self, parameters);

            public JniObjectReference InvokeVirtualObjectMethod(string id, IJavaPeerable self, JniArgumentValue* parameters) =>
                new JniObjectReference(JniTable.Add(Invoke(id, self, parameters)));
        }
    }
}
