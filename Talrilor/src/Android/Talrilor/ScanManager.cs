/*
 * Exposes the Java class android/talrilor/ScanManager to C# through JNI. The instance members look
 * up a Java method ID on first use and cache it against class_ref, pack their arguments into
 * stack-allocated JValue slots, and call into the Java object behind Handle. On the way they
 * convert strings, int arrays and lists across the boundary and free the local references they
 * create. Calls are virtual when the instance is exactly ScanManager and nonvirtual on
 * ThresholdClass when it is a managed subclass. The static handler and n_ pairs work in the other
 * direction: they give the runtime delegates so Java can call into overridden managed members.
 * Instances come from GetDefaultInstance or from the runtime through the handle constructor.
 */
using System;
using Android.Runtime;

namespace Android.Talrilor
{
	// Metadata.xml XPath class reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']"
	[global::Android.Runtime.Register ("android/talrilor/ScanManager", DoNotGenerateAcw=true)]
	public class ScanManager : global::Java.Lang.Object {
	
		/// <summary>
		/// Cached JNI reference to the Java class. It starts as IntPtr.Zero and is filled in by the
		/// first FindClass call made through class_ref; it is shared by all instances because it is
		/// static.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Passing java_class_handle by ref lets FindClass resolve the class once and hand back the
		/// stored handle on later reads. The method-ID lookups and the static GetDefaultInstance
		/// call all resolve against this reference.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("android/talrilor/ScanManager", ref java_class_handle);
			}
		}
	
		/// <summary>
		/// Gives the runtime the Java class these members are bound to. The call paths below also
		/// use it as the class for nonvirtual calls, so a managed subclass still reaches the Java
		/// ScanManager implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
	
		/// <summary>
		/// Compared with GetType() in each member to choose between virtual and nonvirtual JNI
		/// calls. Only an instance whose runtime type is exactly ScanManager takes the virtual
		/// path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ScanManager); }
		}
	
		/// <summary>
		/// Wraps an existing Java object instead of creating one. The runtime uses it, for example
		/// from GetObject in GetDefaultInstance. transfer says whether the wrapper takes over the
		/// given reference or copies it, so passing the wrong ownership value can leak the
		/// reference or free it twice.
		/// </summary>
		protected ScanManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	
		/// <summary>
		/// Holds the delegate created by GetGetBroadcastActionHandler so that repeated
		/// registrations reuse one object. The other cb_ fields in this class follow the same
		/// lazy-cache rule.
		/// </summary>
		static Delegate cb_getBroadcastAction;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on the BroadcastAction getter. The
		/// runtime calls it when it registers native methods for a managed subclass, and gets back
		/// a delegate that routes Java calls to n_GetBroadcastAction.
		/// JNINativeWrapper.CreateDelegate wraps the target so managed exceptions are handled at
		/// the JNI boundary.
		/// </summary>
		static Delegate GetGetBroadcastActionHandler ()
		{
			if (cb_getBroadcastAction == null)
				cb_getBroadcastAction = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBroadcastAction);
			return cb_getBroadcastAction;
		}

		/// <summary>
		/// Entry point when Java calls getBroadcastAction on a managed subclass. native__this is a
		/// reference borrowed from the JNI frame, which is why DoNotTransfer is used. The virtual
		/// property read that follows lets a C# override supply the value.
		/// </summary>
		static IntPtr n_GetBroadcastAction (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed string into a new Java string and returns its local reference
			// to Java as the method result; the local reference is not deleted here.
			return JNIEnv.NewString (__this.BroadcastAction);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setBroadcastAction callback, created on first request by the
		/// handler below.
		/// </summary>
		static Delegate cb_setBroadcastAction_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the BroadcastAction setter. Its delegate has the (env, this, string
		/// handle) shape that matches the Java signature (Ljava/lang/String;)V.
		/// </summary>
		static Delegate GetSetBroadcastAction_Ljava_lang_String_Handler ()
		{
			if (cb_setBroadcastAction_Ljava_lang_String_ == null)
				cb_setBroadcastAction_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBroadcastAction_Ljava_lang_String_);
			return cb_setBroadcastAction_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for setBroadcastAction. The Java string arrives as a handle, is
		/// read into a managed string, and is assigned through the virtual property, so a C#
		/// override of the setter receives it.
		/// </summary>
		static void n_SetBroadcastAction_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the argument reference with the JNI caller. Deleting it here
			// would free a reference that Java still owns.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BroadcastAction = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method IDs for the Java getter and setter. Each one is IntPtr.Zero until its first use
		/// and is then reused for virtual calls.
		/// </summary>
		static IntPtr id_getBroadcastAction;
		static IntPtr id_setBroadcastAction_Ljava_lang_String_;
		/// <summary>
		/// Reads and writes the string held by the Java object through getBroadcastAction and
		/// setBroadcastAction. It is virtual so a managed subclass can override it, and that
		/// override is reached from Java through the n_ callbacks above.
		/// </summary>
		public virtual unsafe string BroadcastAction {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getBroadcastAction' and count(parameter)=0]"
			[Register ("getBroadcastAction", "()Ljava/lang/String;", "GetGetBroadcastActionHandler")]
			get {
				// Lazy lookup: the first read resolves the ID against class_ref and later reads
				// skip GetMethodID.
				if (id_getBroadcastAction == IntPtr.Zero)
					id_getBroadcastAction = JNIEnv.GetMethodID (class_ref, "getBroadcastAction", "()Ljava/lang/String;");
				// Example: on a plain ScanManager wrapper GetType() equals ThresholdType, so
				// CallObjectMethod dispatches virtually through the Java object. For a managed
				// subclass whose override calls base.BroadcastAction, a virtual call would land in
				// the Java override and come back into the same C# override, so the else branch
				// calls the ScanManager Java method nonvirtually. That branch looks up its method
				// ID on each call, against ThresholdClass.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBroadcastAction), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBroadcastAction", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setBroadcastAction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setBroadcastAction", "(Ljava/lang/String;)V", "GetSetBroadcastAction_Ljava_lang_String_Handler")]
			set {
				// The setter caches its own ID separately from the getter, because the two Java
				// methods have different signatures.
				if (id_setBroadcastAction_Ljava_lang_String_ == IntPtr.Zero)
					id_setBroadcastAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBroadcastAction", "(Ljava/lang/String;)V");
				// NewString creates a local reference for the duration of this call. The
				// try/finally that follows releases it even if the Java call throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// One argument slot on the stack is enough because the Java method takes a
					// single String. stackalloc is the reason the property is marked unsafe.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setBroadcastAction_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBroadcastAction", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Frees the local string reference. Without this, repeated sets on a
					// long-running thread would keep adding references to the JNI local reference
					// table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached connector delegate for the getBroadcastKey callback. It is filled on first
		/// request by the handler below.
		/// </summary>
		static Delegate cb_getBroadcastKey;
#pragma warning disable 0169
		static Delegate GetGetBroadcastKeyHandler ()
		{
			if (cb_getBroadcastKey == null)
				cb_getBroadcastKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBroadcastKey);
			return cb_getBroadcastKey;
		}

		/// <summary>
		/// Called from Java for getBroadcastKey on a managed subclass. It reads the virtual
		/// BroadcastKey property and returns a new Java string local reference as the result.
		/// </summary>
		static IntPtr n_GetBroadcastKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BroadcastKey);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached connector delegate for setBroadcastKey. It is created lazily, just like the
		/// getter's.
		/// </summary>
		static Delegate cb_setBroadcastKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetBroadcastKey_Ljava_lang_String_Handler ()
		{
			if (cb_setBroadcastKey_Ljava_lang_String_ == null)
				cb_setBroadcastKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBroadcastKey_Ljava_lang_String_);
			return cb_setBroadcastKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed setter path for setBroadcastKey. The borrowed string handle is copied
		/// into a managed string before it is assigned through the virtual property.
		/// </summary>
		static void n_SetBroadcastKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BroadcastKey = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getBroadcastKey;
		static IntPtr id_setBroadcastKey_Ljava_lang_String_;
		/// <summary>
		/// String property backed by the Java getBroadcastKey and setBroadcastKey methods. It is
		/// marshalled the same way as BroadcastAction: a new Java string on set and a transferred
		/// local reference on get.
		/// </summary>
		public virtual unsafe string BroadcastKey {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getBroadcastKey' and count(parameter)=0]"
			[Register ("getBroadcastKey", "()Ljava/lang/String;", "GetGetBroadcastKeyHandler")]
			get {
				if (id_getBroadcastKey == IntPtr.Zero)
					id_getBroadcastKey = JNIEnv.GetMethodID (class_ref, "getBroadcastKey", "()Ljava/lang/String;");
				// TransferLocalRef in both branches hands the returned local reference to
				// GetString, which frees it after copying the characters into a managed string.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getBroadcastKey), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBroadcastKey", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setBroadcastKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setBroadcastKey", "(Ljava/lang/String;)V", "GetSetBroadcastKey_Ljava_lang_String_Handler")]
			set {
				if (id_setBroadcastKey_Ljava_lang_String_ == IntPtr.Zero)
					id_setBroadcastKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setBroadcastKey", "(Ljava/lang/String;)V");
				// The new Java string created here belongs to this call and is deleted in the
				// finally block below.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setBroadcastKey_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBroadcastKey", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Runs whether or not the Java call succeeds, so the local reference does not
					// outlive the setter.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getContinueScan callback. Its Func returns bool directly, so no
		/// handle is created when the value crosses back to Java.
		/// </summary>
		static Delegate cb_getContinueScan;
#pragma warning disable 0169
		static Delegate GetGetContinueScanHandler ()
		{
			if (cb_getContinueScan == null)
				cb_getContinueScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetContinueScan);
			return cb_getContinueScan;
		}

		/// <summary>
		/// A boolean result needs no reference management: the value from the virtual ContinueScan
		/// property is returned to Java as is.
		/// </summary>
		static bool n_GetContinueScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ContinueScan;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setContinueScan. Its shape is (env, this, bool), matching the Java
		/// signature (Z)V.
		/// </summary>
		static Delegate cb_setContinueScan_Z;
#pragma warning disable 0169
		static Delegate GetSetContinueScan_ZHandler ()
		{
			if (cb_setContinueScan_Z == null)
				cb_setContinueScan_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetContinueScan_Z);
			return cb_setContinueScan_Z;
		}

		/// <summary>
		/// Passes the Java boolean straight to the virtual ContinueScan setter. Unlike the string
		/// setters, there is no handle to convert.
		/// </summary>
		static void n_SetContinueScan_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ContinueScan = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getContinueScan;
		static IntPtr id_setContinueScan_Z;
		/// <summary>
		/// Boolean property that forwards to the Java getContinueScan and setContinueScan methods.
		/// The Java side decides what the value means.
		/// </summary>
		public virtual unsafe bool ContinueScan {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getContinueScan' and count(parameter)=0]"
			[Register ("getContinueScan", "()Z", "GetGetContinueScanHandler")]
			get {
				if (id_getContinueScan == IntPtr.Zero)
					id_getContinueScan = JNIEnv.GetMethodID (class_ref, "getContinueScan", "()Z");
				// Uses the same exact-type test as the other members. CallBooleanMethod returns
				// the jboolean already converted to a C# bool.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getContinueScan);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getContinueScan", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setContinueScan' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setContinueScan", "(Z)V", "GetSetContinueScan_ZHandler")]
			set {
				if (id_setContinueScan_Z == IntPtr.Zero)
					id_setContinueScan_Z = JNIEnv.GetMethodID (class_ref, "setContinueScan", "(Z)V");
				// A single primitive argument needs no try/finally, because nothing is allocated
				// on the Java heap for it.
				JValue* __args = stackalloc JValue [1];
				// JValue's bool constructor stores the value as a jboolean, which matches the Z in
				// the signature.
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setContinueScan_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setContinueScan", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getDecodeMode callback. It returns an int to Java.
		/// </summary>
		static Delegate cb_getDecodeMode;
#pragma warning disable 0169
		static Delegate GetGetDecodeModeHandler ()
		{
			if (cb_getDecodeMode == null)
				cb_getDecodeMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDecodeMode);
			return cb_getDecodeMode;
		}

		/// <summary>
		/// Returns the managed DecodeMode value as a Java int. The range of values it can take is
		/// decided by the Java class and any override, not by this wrapper.
		/// </summary>
		static int n_GetDecodeMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DecodeMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setDecodeMode. Its shape is (env, this, int), matching the Java
		/// signature (I)V.
		/// </summary>
		static Delegate cb_setDecodeMode_I;
#pragma warning disable 0169
		static Delegate GetSetDecodeMode_IHandler ()
		{
			if (cb_setDecodeMode_I == null)
				cb_setDecodeMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDecodeMode_I);
			return cb_setDecodeMode_I;
		}

		/// <summary>
		/// Forwards the int from Java to the virtual setter unchanged; no range check is applied
		/// here.
		/// </summary>
		static void n_SetDecodeMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DecodeMode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getDecodeMode;
		static IntPtr id_setDecodeMode_I;
		/// <summary>
		/// Integer property backed by getDecodeMode and setDecodeMode. The wrapper passes the
		/// number through without checking or converting it.
		/// </summary>
		public virtual unsafe int DecodeMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getDecodeMode' and count(parameter)=0]"
			[Register ("getDecodeMode", "()I", "GetGetDecodeModeHandler")]
			get {
				if (id_getDecodeMode == IntPtr.Zero)
					id_getDecodeMode = JNIEnv.GetMethodID (class_ref, "getDecodeMode", "()I");
				// CallIntMethod and CallNonvirtualIntMethod return the Java int as a C# int, with
				// no reference to free.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getDecodeMode);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDecodeMode", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setDecodeMode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDecodeMode", "(I)V", "GetSetDecodeMode_IHandler")]
			set {
				if (id_setDecodeMode_I == IntPtr.Zero)
					id_setDecodeMode_I = JNIEnv.GetMethodID (class_ref, "setDecodeMode", "(I)V");
				// The int value goes into the single JValue slot that setDecodeMode's (I)V
				// signature expects.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDecodeMode_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDecodeMode", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getDecodeTimeout callback. It is created on first request by the
		/// handler below.
		/// </summary>
		static Delegate cb_getDecodeTimeout;
#pragma warning disable 0169
		static Delegate GetGetDecodeTimeoutHandler ()
		{
			if (cb_getDecodeTimeout == null)
				cb_getDecodeTimeout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDecodeTimeout);
			return cb_getDecodeTimeout;
		}

		/// <summary>
		/// Returns the managed DecodeTimeout value as a Java int. The unit and any limits come from
		/// the Java class, not from this wrapper.
		/// </summary>
		static int n_GetDecodeTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DecodeTimeout;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setDecodeTimeout. Its signature is (env, this, int).
		/// </summary>
		static Delegate cb_setDecodeTimeout_I;
#pragma warning disable 0169
		static Delegate GetSetDecodeTimeout_IHandler ()
		{
			if (cb_setDecodeTimeout_I == null)
				cb_setDecodeTimeout_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDecodeTimeout_I);
			return cb_setDecodeTimeout_I;
		}

		/// <summary>
		/// Passes the Java int through to the virtual setter. Zero or negative values are not
		/// filtered here.
		/// </summary>
		static void n_SetDecodeTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DecodeTimeout = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getDecodeTimeout;
		static IntPtr id_setDecodeTimeout_I;
		/// <summary>
		/// Integer property that forwards to the Java getDecodeTimeout and setDecodeTimeout
		/// methods.
		/// </summary>
		public virtual unsafe int DecodeTimeout {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getDecodeTimeout' and count(parameter)=0]"
			[Register ("getDecodeTimeout", "()I", "GetGetDecodeTimeoutHandler")]
			get {
				if (id_getDecodeTimeout == IntPtr.Zero)
					id_getDecodeTimeout = JNIEnv.GetMethodID (class_ref, "getDecodeTimeout", "()I");
				// The ID was cached just above for the virtual branch. The nonvirtual branch
				// resolves its own ID against ThresholdClass on each call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getDecodeTimeout);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDecodeTimeout", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setDecodeTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDecodeTimeout", "(I)V", "GetSetDecodeTimeout_IHandler")]
			set {
				if (id_setDecodeTimeout_I == IntPtr.Zero)
					id_setDecodeTimeout_I = JNIEnv.GetMethodID (class_ref, "setDecodeTimeout", "(I)V");
				// Packs the timeout into one JValue. The stack slot lives only until this setter
				// returns.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDecodeTimeout_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDecodeTimeout", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getDecoderStatus callback. There is no setter counterpart
		/// because the property is read-only.
		/// </summary>
		static Delegate cb_getDecoderStatus;
#pragma warning disable 0169
		/// <summary>
		/// Marked obsolete together with its property, so code that registers this connector also
		/// compiles against the deprecated member.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetGetDecoderStatusHandler ()
		{
			if (cb_getDecoderStatus == null)
				cb_getDecoderStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDecoderStatus);
			return cb_getDecoderStatus;
		}

		/// <summary>
		/// Reads the obsolete DecoderStatus property on behalf of a Java caller. A managed override
		/// of the getter is reached through this path.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static bool n_GetDecoderStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DecoderStatus;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getDecoderStatus. It is the only ID this property needs because the
		/// property has no setter.
		/// </summary>
		static IntPtr id_getDecoderStatus;
		/// <summary>
		/// Read-only boolean from the Java getDecoderStatus method. It is marked obsolete, so
		/// callers get a compiler warning; IsDecoderConnected is another boolean read in this
		/// class, backed by a different Java method.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		public virtual bool DecoderStatus {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getDecoderStatus' and count(parameter)=0]"
			[Register ("getDecoderStatus", "()Z", "GetGetDecoderStatusHandler")]
			get {
				if (id_getDecoderStatus == IntPtr.Zero)
					id_getDecoderStatus = JNIEnv.GetMethodID (class_ref, "getDecoderStatus", "()Z");
				// Follows the same virtual or nonvirtual choice as the other getters, so a managed
				// override calling base still reaches the Java implementation.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getDecoderStatus);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDecoderStatus", "()Z"));
			}
		}

		/// <summary>
		/// Cached delegate for the getDisableSameBarcode callback.
		/// </summary>
		static Delegate cb_getDisableSameBarcode;
#pragma warning disable 0169
		static Delegate GetGetDisableSameBarcodeHandler ()
		{
			if (cb_getDisableSameBarcode == null)
				cb_getDisableSameBarcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDisableSameBarcode);
			return cb_getDisableSameBarcode;
		}

		/// <summary>
		/// Returns the virtual DisableSameBarcode value to Java as a jboolean.
		/// </summary>
		static bool n_GetDisableSameBarcode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisableSameBarcode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setDisableSameBarcode. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_setDisableSameBarcode_Z;
#pragma warning disable 0169
		static Delegate GetSetDisableSameBarcode_ZHandler ()
		{
			if (cb_setDisableSameBarcode_Z == null)
				cb_setDisableSameBarcode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisableSameBarcode_Z);
			return cb_setDisableSameBarcode_Z;
		}

		/// <summary>
		/// Applies the Java caller's boolean to the virtual setter, so an override sees every call
		/// made from Java.
		/// </summary>
		static void n_SetDisableSameBarcode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisableSameBarcode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getDisableSameBarcode;
		static IntPtr id_setDisableSameBarcode_Z;
		/// <summary>
		/// Boolean property over the Java getDisableSameBarcode and setDisableSameBarcode methods.
		/// Whatever the flag controls is implemented on the Java side.
		/// </summary>
		public virtual unsafe bool DisableSameBarcode {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getDisableSameBarcode' and count(parameter)=0]"
			[Register ("getDisableSameBarcode", "()Z", "GetGetDisableSameBarcodeHandler")]
			get {
				if (id_getDisableSameBarcode == IntPtr.Zero)
					id_getDisableSameBarcode = JNIEnv.GetMethodID (class_ref, "getDisableSameBarcode", "()Z");
				// The getter ID is cached in id_getDisableSameBarcode and the setter ID in
				// id_setDisableSameBarcode_Z. The two are resolved independently on first use.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getDisableSameBarcode);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDisableSameBarcode", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setDisableSameBarcode' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDisableSameBarcode", "(Z)V", "GetSetDisableSameBarcode_ZHandler")]
			set {
				if (id_setDisableSameBarcode_Z == IntPtr.Zero)
					id_setDisableSameBarcode_Z = JNIEnv.GetMethodID (class_ref, "setDisableSameBarcode", "(Z)V");
				// One stack slot holds the boolean for the (Z)V call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDisableSameBarcode_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDisableSameBarcode", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getEndMark callback. It returns an int to Java.
		/// </summary>
		static Delegate cb_getEndMark;
#pragma warning disable 0169
		static Delegate GetGetEndMarkHandler ()
		{
			if (cb_getEndMark == null)
				cb_getEndMark = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetEndMark);
			return cb_getEndMark;
		}

		/// <summary>
		/// Reads the virtual EndMark property for a Java caller. The value crosses the boundary as
		/// a plain int.
		/// </summary>
		static int n_GetEndMark (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EndMark;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setEndMark. Its signature is (env, this, int).
		/// </summary>
		static Delegate cb_setEndMark_I;
#pragma warning disable 0169
		static Delegate GetSetEndMark_IHandler ()
		{
			if (cb_setEndMark_I == null)
				cb_setEndMark_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetEndMark_I);
			return cb_setEndMark_I;
		}

		/// <summary>
		/// Forwards the int from Java to the virtual EndMark setter without converting it.
		/// </summary>
		static void n_SetEndMark_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EndMark = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getEndMark;
		static IntPtr id_setEndMark_I;
		/// <summary>
		/// Integer property over getEndMark and setEndMark. The meaning of each number is defined
		/// by the Java class and is not encoded in this wrapper.
		/// </summary>
		public virtual unsafe int EndMark {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getEndMark' and count(parameter)=0]"
			[Register ("getEndMark", "()I", "GetGetEndMarkHandler")]
			get {
				if (id_getEndMark == IntPtr.Zero)
					id_getEndMark = JNIEnv.GetMethodID (class_ref, "getEndMark", "()I");
				// A plain ScanManager makes a virtual call, while a subclass makes a nonvirtual
				// call on ThresholdClass so that a base call does not loop back into its own
				// override.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getEndMark);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getEndMark", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setEndMark' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setEndMark", "(I)V", "GetSetEndMark_IHandler")]
			set {
				if (id_setEndMark_I == IntPtr.Zero)
					id_setEndMark_I = JNIEnv.GetMethodID (class_ref, "setEndMark", "(I)V");
				// The value is copied into the JValue before the call. Later changes to value in
				// this method would not affect what Java received.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setEndMark_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setEndMark", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getFilter callback. It returns a Java string handle.
		/// </summary>
		static Delegate cb_getFilter;
#pragma warning disable 0169
		static Delegate GetGetFilterHandler ()
		{
			if (cb_getFilter == null)
				cb_getFilter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFilter);
			return cb_getFilter;
		}

		/// <summary>
		/// Builds a new Java string from the managed Filter value and returns its local reference
		/// to Java.
		/// </summary>
		static IntPtr n_GetFilter (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Filter);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setFilter. Its signature is (env, this, string handle).
		/// </summary>
		static Delegate cb_setFilter_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetFilter_Ljava_lang_String_Handler ()
		{
			if (cb_setFilter_Ljava_lang_String_ == null)
				cb_setFilter_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFilter_Ljava_lang_String_);
			return cb_setFilter_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the borrowed Java string into managed memory, then assigns it through the virtual
		/// Filter setter.
		/// </summary>
		static void n_SetFilter_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Filter = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getFilter;
		static IntPtr id_setFilter_Ljava_lang_String_;
		/// <summary>
		/// String property over getFilter and setFilter. Each get returns a fresh managed copy of
		/// the Java string, so changing that copy does not affect the Java object.
		/// </summary>
		public virtual unsafe string Filter {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getFilter' and count(parameter)=0]"
			[Register ("getFilter", "()Ljava/lang/String;", "GetGetFilterHandler")]
			get {
				if (id_getFilter == IntPtr.Zero)
					id_getFilter = JNIEnv.GetMethodID (class_ref, "getFilter", "()Ljava/lang/String;");
				// The local reference returned by the Java call is handed to GetString with
				// TransferLocalRef, so no separate DeleteLocalRef is needed on this path.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getFilter), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFilter", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setFilter' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setFilter", "(Ljava/lang/String;)V", "GetSetFilter_Ljava_lang_String_Handler")]
			set {
				if (id_setFilter_Ljava_lang_String_ == IntPtr.Zero)
					id_setFilter_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setFilter", "(Ljava/lang/String;)V");
				// Allocates the Java string argument before the try, so the finally block below
				// has a handle to release.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setFilter_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFilter", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Frees the argument reference once setFilter has returned or thrown.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getHandleKey callback.
		/// </summary>
		static Delegate cb_getHandleKey;
#pragma warning disable 0169
		static Delegate GetGetHandleKeyHandler ()
		{
			if (cb_getHandleKey == null)
				cb_getHandleKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHandleKey);
			return cb_getHandleKey;
		}

		/// <summary>
		/// Returns the virtual HandleKey value to Java. A bool needs no reference handling.
		/// </summary>
		static bool n_GetHandleKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HandleKey;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setHandleKey. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_setHandleKey_Z;
#pragma warning disable 0169
		static Delegate GetSetHandleKey_ZHandler ()
		{
			if (cb_setHandleKey_Z == null)
				cb_setHandleKey_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHandleKey_Z);
			return cb_setHandleKey_Z;
		}

		/// <summary>
		/// Hands the boolean from Java to the virtual HandleKey setter.
		/// </summary>
		static void n_SetHandleKey_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HandleKey = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getHandleKey;
		static IntPtr id_setHandleKey_Z;
		/// <summary>
		/// Boolean property backed by the Java getHandleKey and setHandleKey methods.
		/// </summary>
		public virtual unsafe bool HandleKey {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getHandleKey' and count(parameter)=0]"
			[Register ("getHandleKey", "()Z", "GetGetHandleKeyHandler")]
			get {
				if (id_getHandleKey == IntPtr.Zero)
					id_getHandleKey = JNIEnv.GetMethodID (class_ref, "getHandleKey", "()Z");
				// CallBooleanMethod is used because the signature ()Z declares a boolean return.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getHandleKey);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getHandleKey", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setHandleKey' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setHandleKey", "(Z)V", "GetSetHandleKey_ZHandler")]
			set {
				if (id_setHandleKey_Z == IntPtr.Zero)
					id_setHandleKey_Z = JNIEnv.GetMethodID (class_ref, "setHandleKey", "(Z)V");
				// The boolean is wrapped in one JValue for the (Z)V setter call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setHandleKey_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHandleKey", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getIntervalTime callback. There is no property-setter delegate
		/// for it; see SetIntervalTime further down.
		/// </summary>
		static Delegate cb_getIntervalTime;
#pragma warning disable 0169
		static Delegate GetGetIntervalTimeHandler ()
		{
			if (cb_getIntervalTime == null)
				cb_getIntervalTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetIntervalTime);
			return cb_getIntervalTime;
		}

		/// <summary>
		/// Returns the virtual IntervalTime value to Java as an int.
		/// </summary>
		static int n_GetIntervalTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IntervalTime;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getIntervalTime. The matching setter lives in SetIntervalTime, which has
		/// its own id_setIntervalTime_I.
		/// </summary>
		static IntPtr id_getIntervalTime;
		/// <summary>
		/// Read-only here because the Java setIntervalTime returns a boolean, as its signature (I)Z
		/// shows, and a C# property setter cannot return a value. Writing is done through the
		/// SetIntervalTime method and its result.
		/// </summary>
		public virtual int IntervalTime {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getIntervalTime' and count(parameter)=0]"
			[Register ("getIntervalTime", "()I", "GetGetIntervalTimeHandler")]
			get {
				if (id_getIntervalTime == IntPtr.Zero)
					id_getIntervalTime = JNIEnv.GetMethodID (class_ref, "getIntervalTime", "()I");
				// Same dispatch rule as the other getters: virtual for the exact type, nonvirtual
				// on ThresholdClass for subclasses.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getIntervalTime);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIntervalTime", "()I"));
			}
		}

		/// <summary>
		/// Cached delegate for the isDecoderConnected callback.
		/// </summary>
		static Delegate cb_isDecoderConnected;
#pragma warning disable 0169
		static Delegate GetIsDecoderConnectedHandler ()
		{
			if (cb_isDecoderConnected == null)
				cb_isDecoderConnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDecoderConnected);
			return cb_isDecoderConnected;
		}

		/// <summary>
		/// Reads the virtual IsDecoderConnected property so a managed subclass can answer the Java
		/// query.
		/// </summary>
		static bool n_IsDecoderConnected (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsDecoderConnected;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isDecoderConnected, filled in on the first read.
		/// </summary>
		static IntPtr id_isDecoderConnected;
		/// <summary>
		/// Read-only boolean from the Java isDecoderConnected method. Each read makes a fresh JNI
		/// call, so the value is not cached on the managed side.
		/// </summary>
		public virtual bool IsDecoderConnected {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='isDecoderConnected' and count(parameter)=0]"
			[Register ("isDecoderConnected", "()Z", "GetIsDecoderConnectedHandler")]
			get {
				if (id_isDecoderConnected == IntPtr.Zero)
					id_isDecoderConnected = JNIEnv.GetMethodID (class_ref, "isDecoderConnected", "()Z");
				// Returns whatever the Java method reports at the moment of the call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isDecoderConnected);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDecoderConnected", "()Z"));
			}
		}

		/// <summary>
		/// Cached delegate for the isScannerConflicted callback.
		/// </summary>
		static Delegate cb_isScannerConflicted;
#pragma warning disable 0169
		static Delegate GetIsScannerConflictedHandler ()
		{
			if (cb_isScannerConflicted == null)
				cb_isScannerConflicted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsScannerConflicted);
			return cb_isScannerConflicted;
		}

		/// <summary>
		/// Forwards the Java query to the virtual IsScannerConflicted property.
		/// </summary>
		static bool n_IsScannerConflicted (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsScannerConflicted;
		}
#pragma warning restore 0169

		static IntPtr id_isScannerConflicted;
		/// <summary>
		/// Read-only boolean from the Java isScannerConflicted method. It has no setter, so only
		/// one method ID is kept.
		/// </summary>
		public virtual bool IsScannerConflicted {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='isScannerConflicted' and count(parameter)=0]"
			[Register ("isScannerConflicted", "()Z", "GetIsScannerConflictedHandler")]
			get {
				if (id_isScannerConflicted == IntPtr.Zero)
					id_isScannerConflicted = JNIEnv.GetMethodID (class_ref, "isScannerConflicted", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isScannerConflicted);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isScannerConflicted", "()Z"));
			}
		}

		/// <summary>
		/// Cached delegate for the isScannerOpen callback.
		/// </summary>
		static Delegate cb_isScannerOpen;
#pragma warning disable 0169
		static Delegate GetIsScannerOpenHandler ()
		{
			if (cb_isScannerOpen == null)
				cb_isScannerOpen = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsScannerOpen);
			return cb_isScannerOpen;
		}

		/// <summary>
		/// Returns the virtual IsScannerOpen value to a Java caller.
		/// </summary>
		static bool n_IsScannerOpen (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsScannerOpen;
		}
#pragma warning restore 0169

		static IntPtr id_isScannerOpen;
		/// <summary>
		/// Read-only boolean from the Java isScannerOpen method. The state it reports changes as a
		/// result of Java calls such as openScanner and closeScanner rather than through this
		/// property.
		/// </summary>
		public virtual bool IsScannerOpen {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='isScannerOpen' and count(parameter)=0]"
			[Register ("isScannerOpen", "()Z", "GetIsScannerOpenHandler")]
			get {
				if (id_isScannerOpen == IntPtr.Zero)
					id_isScannerOpen = JNIEnv.GetMethodID (class_ref, "isScannerOpen", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isScannerOpen);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isScannerOpen", "()Z"));
			}
		}

		/// <summary>
		/// Cached delegate for the getLiftToStop callback.
		/// </summary>
		static Delegate cb_getLiftToStop;
#pragma warning disable 0169
		static Delegate GetGetLiftToStopHandler ()
		{
			if (cb_getLiftToStop == null)
				cb_getLiftToStop = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetLiftToStop);
			return cb_getLiftToStop;
		}

		/// <summary>
		/// Returns the virtual LiftToStop value to Java as a jboolean.
		/// </summary>
		static bool n_GetLiftToStop (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LiftToStop;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setLiftToStop. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_setLiftToStop_Z;
#pragma warning disable 0169
		static Delegate GetSetLiftToStop_ZHandler ()
		{
			if (cb_setLiftToStop_Z == null)
				cb_setLiftToStop_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetLiftToStop_Z);
			return cb_setLiftToStop_Z;
		}

		/// <summary>
		/// Passes the boolean from Java to the virtual LiftToStop setter.
		/// </summary>
		static void n_SetLiftToStop_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LiftToStop = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getLiftToStop;
		static IntPtr id_setLiftToStop_Z;
		/// <summary>
		/// Boolean property backed by the Java getLiftToStop and setLiftToStop methods.
		/// </summary>
		public virtual unsafe bool LiftToStop {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getLiftToStop' and count(parameter)=0]"
			[Register ("getLiftToStop", "()Z", "GetGetLiftToStopHandler")]
			get {
				if (id_getLiftToStop == IntPtr.Zero)
					id_getLiftToStop = JNIEnv.GetMethodID (class_ref, "getLiftToStop", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getLiftToStop);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLiftToStop", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setLiftToStop' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setLiftToStop", "(Z)V", "GetSetLiftToStop_ZHandler")]
			set {
				if (id_setLiftToStop_Z == IntPtr.Zero)
					id_setLiftToStop_Z = JNIEnv.GetMethodID (class_ref, "setLiftToStop", "(Z)V");
				// One JValue carries the flag; the call needs no cleanup because no reference is
				// created.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setLiftToStop_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLiftToStop", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getMultiDecode callback.
		/// </summary>
		static Delegate cb_getMultiDecode;
#pragma warning disable 0169
		static Delegate GetGetMultiDecodeHandler ()
		{
			if (cb_getMultiDecode == null)
				cb_getMultiDecode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetMultiDecode);
			return cb_getMultiDecode;
		}

		/// <summary>
		/// Reads the virtual MultiDecode property for Java.
		/// </summary>
		static bool n_GetMultiDecode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MultiDecode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setMultiDecode. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_setMultiDecode_Z;
#pragma warning disable 0169
		static Delegate GetSetMultiDecode_ZHandler ()
		{
			if (cb_setMultiDecode_Z == null)
				cb_setMultiDecode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetMultiDecode_Z);
			return cb_setMultiDecode_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the virtual MultiDecode setter.
		/// </summary>
		static void n_SetMultiDecode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MultiDecode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getMultiDecode;
		static IntPtr id_setMultiDecode_Z;
		/// <summary>
		/// Boolean property over getMultiDecode and setMultiDecode. It is separate from
		/// MultiReadNumber, which is an int property backed by other Java methods.
		/// </summary>
		public virtual unsafe bool MultiDecode {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getMultiDecode' and count(parameter)=0]"
			[Register ("getMultiDecode", "()Z", "GetGetMultiDecodeHandler")]
			get {
				if (id_getMultiDecode == IntPtr.Zero)
					id_getMultiDecode = JNIEnv.GetMethodID (class_ref, "getMultiDecode", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getMultiDecode);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMultiDecode", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setMultiDecode' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setMultiDecode", "(Z)V", "GetSetMultiDecode_ZHandler")]
			set {
				if (id_setMultiDecode_Z == IntPtr.Zero)
					id_setMultiDecode_Z = JNIEnv.GetMethodID (class_ref, "setMultiDecode", "(Z)V");
				// The stack slot is sized for the single boolean argument of setMultiDecode.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setMultiDecode_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMultiDecode", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getMultiReadNumber callback.
		/// </summary>
		static Delegate cb_getMultiReadNumber;
#pragma warning disable 0169
		static Delegate GetGetMultiReadNumberHandler ()
		{
			if (cb_getMultiReadNumber == null)
				cb_getMultiReadNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMultiReadNumber);
			return cb_getMultiReadNumber;
		}

		/// <summary>
		/// Returns the virtual MultiReadNumber value to Java as an int.
		/// </summary>
		static int n_GetMultiReadNumber (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MultiReadNumber;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setMultiReadNumber. Its signature is (env, this, int).
		/// </summary>
		static Delegate cb_setMultiReadNumber_I;
#pragma warning disable 0169
		static Delegate GetSetMultiReadNumber_IHandler ()
		{
			if (cb_setMultiReadNumber_I == null)
				cb_setMultiReadNumber_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMultiReadNumber_I);
			return cb_setMultiReadNumber_I;
		}

		/// <summary>
		/// Hands the int from Java to the virtual MultiReadNumber setter unchanged.
		/// </summary>
		static void n_SetMultiReadNumber_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MultiReadNumber = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getMultiReadNumber;
		static IntPtr id_setMultiReadNumber_I;
		/// <summary>
		/// Integer property over getMultiReadNumber and setMultiReadNumber. No bounds are applied
		/// on the C# side; any check would happen in the Java setter.
		/// </summary>
		public virtual unsafe int MultiReadNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getMultiReadNumber' and count(parameter)=0]"
			[Register ("getMultiReadNumber", "()I", "GetGetMultiReadNumberHandler")]
			get {
				if (id_getMultiReadNumber == IntPtr.Zero)
					id_getMultiReadNumber = JNIEnv.GetMethodID (class_ref, "getMultiReadNumber", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getMultiReadNumber);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMultiReadNumber", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setMultiReadNumber' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setMultiReadNumber", "(I)V", "GetSetMultiReadNumber_IHandler")]
			set {
				if (id_setMultiReadNumber_I == IntPtr.Zero)
					id_setMultiReadNumber_I = JNIEnv.GetMethodID (class_ref, "setMultiReadNumber", "(I)V");
				// The count is copied into one JValue for the (I)V call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setMultiReadNumber_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMultiReadNumber", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getOPMode callback.
		/// </summary>
		static Delegate cb_getOPMode;
#pragma warning disable 0169
		static Delegate GetGetOPModeHandler ()
		{
			if (cb_getOPMode == null)
				cb_getOPMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOPMode);
			return cb_getOPMode;
		}

		/// <summary>
		/// Reads the virtual OPMode property and returns it to Java as an int.
		/// </summary>
		static int n_GetOPMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OPMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setOPMode. Its signature is (env, this, int).
		/// </summary>
		static Delegate cb_setOPMode_I;
#pragma warning disable 0169
		static Delegate GetSetOPMode_IHandler ()
		{
			if (cb_setOPMode_I == null)
				cb_setOPMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetOPMode_I);
			return cb_setOPMode_I;
		}

		/// <summary>
		/// Forwards the Java int to the virtual OPMode setter.
		/// </summary>
		static void n_SetOPMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OPMode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getOPMode;
		static IntPtr id_setOPMode_I;
		/// <summary>
		/// Integer property backed by the Java getOPMode and setOPMode methods. The wrapper does
		/// not map the numbers to named values.
		/// </summary>
		public virtual unsafe int OPMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getOPMode' and count(parameter)=0]"
			[Register ("getOPMode", "()I", "GetGetOPModeHandler")]
			get {
				if (id_getOPMode == IntPtr.Zero)
					id_getOPMode = JNIEnv.GetMethodID (class_ref, "getOPMode", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getOPMode);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOPMode", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setOPMode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setOPMode", "(I)V", "GetSetOPMode_IHandler")]
			set {
				if (id_setOPMode_I == IntPtr.Zero)
					id_setOPMode_I = JNIEnv.GetMethodID (class_ref, "setOPMode", "(I)V");
				// The mode value fills the single argument slot.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOPMode_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOPMode", "(I)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getPlaySound callback.
		/// </summary>
		static Delegate cb_getPlaySound;
#pragma warning disable 0169
		static Delegate GetGetPlaySoundHandler ()
		{
			if (cb_getPlaySound == null)
				cb_getPlaySound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPlaySound);
			return cb_getPlaySound;
		}

		/// <summary>
		/// Returns the virtual PlaySound value to Java.
		/// </summary>
		static bool n_GetPlaySound (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PlaySound;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setPlaySound. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_setPlaySound_Z;
#pragma warning disable 0169
		static Delegate GetSetPlaySound_ZHandler ()
		{
			if (cb_setPlaySound_Z == null)
				cb_setPlaySound_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPlaySound_Z);
			return cb_setPlaySound_Z;
		}

		/// <summary>
		/// Passes the boolean from Java to the virtual PlaySound setter.
		/// </summary>
		static void n_SetPlaySound_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PlaySound = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getPlaySound;
		static IntPtr id_setPlaySound_Z;
		/// <summary>
		/// Boolean property over the Java getPlaySound and setPlaySound methods.
		/// </summary>
		public virtual unsafe bool PlaySound {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getPlaySound' and count(parameter)=0]"
			[Register ("getPlaySound", "()Z", "GetGetPlaySoundHandler")]
			get {
				if (id_getPlaySound == IntPtr.Zero)
					id_getPlaySound = JNIEnv.GetMethodID (class_ref, "getPlaySound", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getPlaySound);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPlaySound", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setPlaySound' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setPlaySound", "(Z)V", "GetSetPlaySound_ZHandler")]
			set {
				if (id_setPlaySound_Z == IntPtr.Zero)
					id_setPlaySound_Z = JNIEnv.GetMethodID (class_ref, "setPlaySound", "(Z)V");
				// One stack slot holds the flag for the setter call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setPlaySound_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPlaySound", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getPrefix callback. It returns a Java string handle.
		/// </summary>
		static Delegate cb_getPrefix;
#pragma warning disable 0169
		static Delegate GetGetPrefixHandler ()
		{
			if (cb_getPrefix == null)
				cb_getPrefix = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPrefix);
			return cb_getPrefix;
		}

		/// <summary>
		/// Creates a new Java string from the managed Prefix value and returns its local reference
		/// as the Java result.
		/// </summary>
		static IntPtr n_GetPrefix (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Prefix);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setPrefix. Its signature is (env, this, string handle).
		/// </summary>
		static Delegate cb_setPrefix_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetPrefix_Ljava_lang_String_Handler ()
		{
			if (cb_setPrefix_Ljava_lang_String_ == null)
				cb_setPrefix_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPrefix_Ljava_lang_String_);
			return cb_setPrefix_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the borrowed Java string into managed memory before assigning it through the
		/// virtual Prefix setter.
		/// </summary>
		static void n_SetPrefix_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Prefix = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getPrefix;
		static IntPtr id_setPrefix_Ljava_lang_String_;
		/// <summary>
		/// String property over getPrefix and setPrefix. It is marshalled like Suffix: a new Java
		/// string is created on set, and on get the returned reference is converted and released.
		/// </summary>
		public virtual unsafe string Prefix {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getPrefix' and count(parameter)=0]"
			[Register ("getPrefix", "()Ljava/lang/String;", "GetGetPrefixHandler")]
			get {
				if (id_getPrefix == IntPtr.Zero)
					id_getPrefix = JNIEnv.GetMethodID (class_ref, "getPrefix", "()Ljava/lang/String;");
				// GetString with TransferLocalRef converts the returned Java string and releases
				// its reference in one step.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPrefix), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPrefix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setPrefix' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPrefix", "(Ljava/lang/String;)V", "GetSetPrefix_Ljava_lang_String_Handler")]
			set {
				if (id_setPrefix_Ljava_lang_String_ == IntPtr.Zero)
					id_setPrefix_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPrefix", "(Ljava/lang/String;)V");
				// The Java copy of the new prefix is created here and is owned by this setter
				// until the finally block runs.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setPrefix_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPrefix", "(Ljava/lang/String;)V"), __args);
				} finally {
					// Deleting the local reference after the call is safe for Java because the
					// Java method has received the string object, not this reference.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getScannerType callback.
		/// </summary>
		static Delegate cb_getScannerType;
#pragma warning disable 0169
		static Delegate GetGetScannerTypeHandler ()
		{
			if (cb_getScannerType == null)
				cb_getScannerType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetScannerType);
			return cb_getScannerType;
		}

		/// <summary>
		/// Returns the virtual ScannerType value to Java as an int.
		/// </summary>
		static int n_GetScannerType (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScannerType;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getScannerType. No setter ID exists because the property is read-only.
		/// </summary>
		static IntPtr id_getScannerType;
		/// <summary>
		/// Read-only integer from the Java getScannerType method. Any mapping from the number to a
		/// device type lives outside this wrapper.
		/// </summary>
		public virtual int ScannerType {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getScannerType' and count(parameter)=0]"
			[Register ("getScannerType", "()I", "GetGetScannerTypeHandler")]
			get {
				if (id_getScannerType == IntPtr.Zero)
					id_getScannerType = JNIEnv.GetMethodID (class_ref, "getScannerType", "()I");
				// The exact-type test picks a virtual or nonvirtual call, just as for the other
				// getters.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getScannerType);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getScannerType", "()I"));
			}
		}

		/// <summary>
		/// Cached delegate for the getSuffix callback. It returns a Java string handle.
		/// </summary>
		static Delegate cb_getSuffix;
#pragma warning disable 0169
		static Delegate GetGetSuffixHandler ()
		{
			if (cb_getSuffix == null)
				cb_getSuffix = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSuffix);
			return cb_getSuffix;
		}

		/// <summary>
		/// Returns a new Java string built from the managed Suffix value.
		/// </summary>
		static IntPtr n_GetSuffix (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Suffix);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setSuffix. Its signature is (env, this, string handle).
		/// </summary>
		static Delegate cb_setSuffix_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetSuffix_Ljava_lang_String_Handler ()
		{
			if (cb_setSuffix_Ljava_lang_String_ == null)
				cb_setSuffix_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSuffix_Ljava_lang_String_);
			return cb_setSuffix_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the borrowed Java string into a managed string and assigns it through the virtual
		/// Suffix setter.
		/// </summary>
		static void n_SetSuffix_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Suffix = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getSuffix;
		static IntPtr id_setSuffix_Ljava_lang_String_;
		/// <summary>
		/// String property backed by the Java getSuffix and setSuffix methods.
		/// </summary>
		public virtual unsafe string Suffix {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getSuffix' and count(parameter)=0]"
			[Register ("getSuffix", "()Ljava/lang/String;", "GetGetSuffixHandler")]
			get {
				if (id_getSuffix == IntPtr.Zero)
					id_getSuffix = JNIEnv.GetMethodID (class_ref, "getSuffix", "()Ljava/lang/String;");
				// The returned local reference is consumed by GetString, so it is not deleted
				// separately.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSuffix), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSuffix", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setSuffix' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setSuffix", "(Ljava/lang/String;)V", "GetSetSuffix_Ljava_lang_String_Handler")]
			set {
				if (id_setSuffix_Ljava_lang_String_ == IntPtr.Zero)
					id_setSuffix_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSuffix", "(Ljava/lang/String;)V");
				// The argument string is created here and released in the finally block below,
				// even when the Java call throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setSuffix_Ljava_lang_String_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSuffix", "(Ljava/lang/String;)V"), __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getSymbologyList callback. It returns a Java object handle for
		/// an ArrayList.
		/// </summary>
		static Delegate cb_getSymbologyList;
#pragma warning disable 0169
		static Delegate GetGetSymbologyListHandler ()
		{
			if (cb_getSymbologyList == null)
				cb_getSymbologyList = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSymbologyList);
			return cb_getSymbologyList;
		}

		/// <summary>
		/// Java-to-managed path for getSymbologyList. It reads the virtual SymbologyList property
		/// and turns the managed list into a Java local reference for the return value.
		/// </summary>
		static IntPtr n_GetSymbologyList (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle produces a Java object reference that Java can use as the ArrayList
			// result. The local reference is returned, not deleted here.
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.SymbologyList);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getSymbologyList, whose signature declares a java.util.ArrayList return.
		/// </summary>
		static IntPtr id_getSymbologyList;
		/// <summary>
		/// Read-only list from the Java getSymbologyList method. The non-generic IList type means
		/// elements come back as objects that the caller must cast.
		/// </summary>
		public virtual global::System.Collections.IList SymbologyList {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getSymbologyList' and count(parameter)=0]"
			[Register ("getSymbologyList", "()Ljava/util/ArrayList;", "GetGetSymbologyListHandler")]
			get {
				if (id_getSymbologyList == IntPtr.Zero)
					id_getSymbologyList = JNIEnv.GetMethodID (class_ref, "getSymbologyList", "()Ljava/util/ArrayList;");
				// FromJniHandle wraps the returned ArrayList reference in a JavaList and takes
				// ownership of the local reference through TransferLocalRef. The wrapped list
				// refers to the Java list object rather than to a managed copy.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getSymbologyList), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSymbologyList", "()Ljava/util/ArrayList;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the getVibrate callback.
		/// </summary>
		static Delegate cb_getVibrate;
#pragma warning disable 0169
		static Delegate GetGetVibrateHandler ()
		{
			if (cb_getVibrate == null)
				cb_getVibrate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetVibrate);
			return cb_getVibrate;
		}

		/// <summary>
		/// Returns the virtual Vibrate value to Java.
		/// </summary>
		static bool n_GetVibrate (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Vibrate;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setVibrate. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_setVibrate_Z;
#pragma warning disable 0169
		static Delegate GetSetVibrate_ZHandler ()
		{
			if (cb_setVibrate_Z == null)
				cb_setVibrate_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetVibrate_Z);
			return cb_setVibrate_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the virtual Vibrate setter.
		/// </summary>
		static void n_SetVibrate_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Vibrate = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getVibrate;
		static IntPtr id_setVibrate_Z;
		/// <summary>
		/// Boolean property over the Java getVibrate and setVibrate methods.
		/// </summary>
		public virtual unsafe bool Vibrate {
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getVibrate' and count(parameter)=0]"
			[Register ("getVibrate", "()Z", "GetGetVibrateHandler")]
			get {
				if (id_getVibrate == IntPtr.Zero)
					id_getVibrate = JNIEnv.GetMethodID (class_ref, "getVibrate", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_getVibrate);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVibrate", "()Z"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setVibrate' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setVibrate", "(Z)V", "GetSetVibrate_ZHandler")]
			set {
				if (id_setVibrate_Z == IntPtr.Zero)
					id_setVibrate_Z = JNIEnv.GetMethodID (class_ref, "setVibrate", "(Z)V");
				// The boolean is packed into one JValue for the (Z)V call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setVibrate_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setVibrate", "(Z)V"), __args);
			}
		}

		/// <summary>
		/// Cached delegate for the DecoderConnect callback. Java's method name starts with a
		/// capital letter here, unlike the other bound methods.
		/// </summary>
		static Delegate cb_DecoderConnect;
#pragma warning disable 0169
		/// <summary>
		/// The connector carries the same obsolete marking as DecoderConnect itself.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetDecoderConnectHandler ()
		{
			if (cb_DecoderConnect == null)
				cb_DecoderConnect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DecoderConnect);
			return cb_DecoderConnect;
		}

		/// <summary>
		/// Called from Java when a managed subclass overrides DecoderConnect. It runs the virtual
		/// C# method and returns nothing.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static void n_DecoderConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DecoderConnect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java DecoderConnect method with signature ()V.
		/// </summary>
		static IntPtr id_DecoderConnect;
		/// <summary>
		/// Obsolete: calls the Java DecoderConnect method with no arguments and no result. The
		/// compiler warns callers because of the Obsolete attribute.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[Register ("DecoderConnect", "()V", "GetDecoderConnectHandler")]
		public virtual void DecoderConnect ()
		{
			if (id_DecoderConnect == IntPtr.Zero)
				id_DecoderConnect = JNIEnv.GetMethodID (class_ref, "DecoderConnect", "()V");
			// A void call has no return value to convert, so only the choice between a virtual and
			// a nonvirtual call remains.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_DecoderConnect);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "DecoderConnect", "()V"));
		}

		/// <summary>
		/// Cached delegate for the DecoderDisconnect callback.
		/// </summary>
		static Delegate cb_DecoderDisconnect;
#pragma warning disable 0169
		[global::System.Obsolete ("deprecated")]
		static Delegate GetDecoderDisconnectHandler ()
		{
			if (cb_DecoderDisconnect == null)
				cb_DecoderDisconnect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DecoderDisconnect);
			return cb_DecoderDisconnect;
		}

		/// <summary>
		/// Runs the virtual DecoderDisconnect when Java calls it on a managed subclass.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static void n_DecoderDisconnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DecoderDisconnect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java DecoderDisconnect method.
		/// </summary>
		static IntPtr id_DecoderDisconnect;
		/// <summary>
		/// Obsolete counterpart of DecoderConnect. It calls Java DecoderDisconnect with no
		/// arguments and gets no result back.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		[Register ("DecoderDisconnect", "()V", "GetDecoderDisconnectHandler")]
		public virtual void DecoderDisconnect ()
		{
			if (id_DecoderDisconnect == IntPtr.Zero)
				id_DecoderDisconnect = JNIEnv.GetMethodID (class_ref, "DecoderDisconnect", "()V");
			// Virtual dispatch for the exact type and a nonvirtual call on ThresholdClass
			// otherwise, so a subclass calling base does not recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_DecoderDisconnect);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "DecoderDisconnect", "()V"));
		}

		/// <summary>
		/// Cached delegate for the closeScanner callback. It returns a bool to Java.
		/// </summary>
		static Delegate cb_closeScanner;
#pragma warning disable 0169
		static Delegate GetCloseScannerHandler ()
		{
			if (cb_closeScanner == null)
				cb_closeScanner = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CloseScanner);
			return cb_closeScanner;
		}

		/// <summary>
		/// Returns the result of the virtual CloseScanner to the Java caller.
		/// </summary>
		static bool n_CloseScanner (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CloseScanner ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for closeScanner, whose signature ()Z declares a boolean result.
		/// </summary>
		static IntPtr id_closeScanner;
		/// <summary>
		/// Calls the Java closeScanner method and returns its boolean. Whether false means failure
		/// is decided by the Java implementation.
		/// </summary>
		[Register ("closeScanner", "()Z", "GetCloseScannerHandler")]
		public virtual bool CloseScanner ()
		{
			if (id_closeScanner == IntPtr.Zero)
				id_closeScanner = JNIEnv.GetMethodID (class_ref, "closeScanner", "()Z");
			// The Java boolean is returned directly, with no conversion or reference cleanup.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_closeScanner);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "closeScanner", "()Z"));
		}

		/// <summary>
		/// Cached delegate for the enableAllSYM callback. Its signature is (env, this, bool).
		/// </summary>
		static Delegate cb_enableAllSYM_Z;
#pragma warning disable 0169
		static Delegate GetEnableAllSYM_ZHandler ()
		{
			if (cb_enableAllSYM_Z == null)
				cb_enableAllSYM_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_EnableAllSYM_Z);
			return cb_enableAllSYM_Z;
		}

		/// <summary>
		/// Forwards the Java boolean to the virtual EnableAllSYM so a managed override sees it.
		/// </summary>
		static void n_EnableAllSYM_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableAllSYM (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableAllSYM, signature (Z)V.
		/// </summary>
		static IntPtr id_enableAllSYM_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='enableAllSYM' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableAllSYM", "(Z)V", "GetEnableAllSYM_ZHandler")]
		public virtual unsafe void EnableAllSYM (bool p0)
		{
			// The ID is resolved against class_ref on the first call and reused afterwards on the
			// virtual path.
			if (id_enableAllSYM_Z == IntPtr.Zero)
				id_enableAllSYM_Z = JNIEnv.GetMethodID (class_ref, "enableAllSYM", "(Z)V");
			// One slot carries the flag; p0 keeps the name it has in the Java parameter list.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableAllSYM_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableAllSYM", "(Z)V"), __args);
		}

		/// <summary>
		/// Cached delegate for the enableSYM1D callback.
		/// </summary>
		static Delegate cb_enableSYM1D_Z;
#pragma warning disable 0169
		static Delegate GetEnableSYM1D_ZHandler ()
		{
			if (cb_enableSYM1D_Z == null)
				cb_enableSYM1D_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_EnableSYM1D_Z);
			return cb_enableSYM1D_Z;
		}

		/// <summary>
		/// Passes the Java boolean to the virtual EnableSYM1D.
		/// </summary>
		static void n_EnableSYM1D_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableSYM1D (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableSYM1D, signature (Z)V.
		/// </summary>
		static IntPtr id_enableSYM1D_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='enableSYM1D' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableSYM1D", "(Z)V", "GetEnableSYM1D_ZHandler")]
		public virtual unsafe void EnableSYM1D (bool p0)
		{
			// Resolved on first use, as for EnableAllSYM, and cached separately because it is a
			// different Java method.
			if (id_enableSYM1D_Z == IntPtr.Zero)
				id_enableSYM1D_Z = JNIEnv.GetMethodID (class_ref, "enableSYM1D", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableSYM1D_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableSYM1D", "(Z)V"), __args);
		}

		/// <summary>
		/// Cached delegate for the enableSYM2D callback.
		/// </summary>
		static Delegate cb_enableSYM2D_Z;
#pragma warning disable 0169
		static Delegate GetEnableSYM2D_ZHandler ()
		{
			if (cb_enableSYM2D_Z == null)
				cb_enableSYM2D_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_EnableSYM2D_Z);
			return cb_enableSYM2D_Z;
		}

		/// <summary>
		/// Passes the Java boolean to the virtual EnableSYM2D.
		/// </summary>
		static void n_EnableSYM2D_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableSYM2D (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableSYM2D, signature (Z)V.
		/// </summary>
		static IntPtr id_enableSYM2D_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='enableSYM2D' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableSYM2D", "(Z)V", "GetEnableSYM2D_ZHandler")]
		public virtual unsafe void EnableSYM2D (bool p0)
		{
			if (id_enableSYM2D_Z == IntPtr.Zero)
				id_enableSYM2D_Z = JNIEnv.GetMethodID (class_ref, "enableSYM2D", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableSYM2D_Z, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableSYM2D", "(Z)V"), __args);
		}

		/// <summary>
		/// Cached delegate for the two-argument enableSYM callback. Its shape is (env, this, bool,
		/// int).
		/// </summary>
		static Delegate cb_enableSYM_ZI;
#pragma warning disable 0169
		static Delegate GetEnableSYM_ZIHandler ()
		{
			// The delegate type lists the parameters in Java order: the boolean first, then the
			// int.
			if (cb_enableSYM_ZI == null)
				cb_enableSYM_ZI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, int>) n_EnableSYM_ZI);
			return cb_enableSYM_ZI;
		}

		/// <summary>
		/// Java-to-managed path for enableSYM. Both primitive arguments arrive by value and go to
		/// the virtual method in the same order.
		/// </summary>
		static void n_EnableSYM_ZI (IntPtr jnienv, IntPtr native__this, bool p0, int p1)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableSYM (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_enableSYM_ZI;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='enableSYM' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int']]"
		[Register ("enableSYM", "(ZI)V", "GetEnableSYM_ZIHandler")]
		public virtual unsafe void EnableSYM (bool p0, int p1)
		{
			if (id_enableSYM_ZI == IntPtr.Zero)
				id_enableSYM_ZI = JNIEnv.GetMethodID (class_ref, "enableSYM", "(ZI)V");
			// Two stack slots, one for each Java parameter.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// Slot 1 holds the int. For example, EnableSYM(true, 7) fills slot 0 with a jboolean
			// true and slot 1 with 7; swapping the slots would pass wrongly typed values to the
			// Java method.
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableSYM_ZI, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableSYM", "(ZI)V"), __args);
		}

		/// <summary>
		/// Static method ID for getDefaultInstance. It is looked up with GetStaticMethodID because
		/// the Java method is static.
		/// </summary>
		static IntPtr id_getDefaultInstance_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getDefaultInstance' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDefaultInstance", "(Landroid/content/Context;)Landroid/talrilor/ScanManager;", "")]
		public static unsafe global::Android.Talrilor.ScanManager GetDefaultInstance (global::Android.Content.Context p0)
		{
			// No GetType check here: a static call has no instance to dispatch on, so it always
			// goes to class_ref.
			if (id_getDefaultInstance_Landroid_content_Context_ == IntPtr.Zero)
				id_getDefaultInstance_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getDefaultInstance", "(Landroid/content/Context;)Landroid/talrilor/ScanManager;");
			JValue* __args = stackalloc JValue [1];
			// The Context is passed through its Java handle in the single argument slot.
			__args [0] = new JValue (p0);
			// GetObject with TransferLocalRef takes over the returned local reference and returns
			// a ScanManager wrapper for it, reusing one already registered for that Java object or
			// creating one through the handle constructor. A null Java result gives a null
			// wrapper.
			global::Android.Talrilor.ScanManager __ret = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getDefaultInstance_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for the getSYMValueInts callback. Its shape is (env, this, int[] handle)
		/// returning an int[] handle.
		/// </summary>
		static Delegate cb_getSYMValueInts_arrayI;
#pragma warning disable 0169
		static Delegate GetGetSYMValueInts_arrayIHandler ()
		{
			if (cb_getSYMValueInts_arrayI == null)
				cb_getSYMValueInts_arrayI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetSYMValueInts_arrayI);
			return cb_getSYMValueInts_arrayI;
		}

		/// <summary>
		/// Java-to-managed path for getSYMValueInts. The incoming Java array is copied into a
		/// managed int[], the virtual method runs on that copy, and changes are copied back so the
		/// Java caller sees them.
		/// </summary>
		static IntPtr n_GetSYMValueInts_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the argument array reference with the Java caller, so it is not
			// deleted here.
			int[] p0 = (int[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			// The managed result is turned into a new Java array, and that local reference becomes
			// the Java return value.
			IntPtr __ret = JNIEnv.NewArray (__this.GetSYMValueInts (p0));
			// The copy-back is skipped when Java passed null, since there is no managed array to
			// copy from.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getSYMValueInts, signature ([I)[I: it takes an int array and returns an
		/// int array.
		/// </summary>
		static IntPtr id_getSYMValueInts_arrayI;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='getSYMValueInts' and count(parameter)=1 and parameter[1][@type='int[]']]"
		[Register ("getSYMValueInts", "([I)[I", "GetGetSYMValueInts_arrayIHandler")]
		public virtual unsafe int[] GetSYMValueInts (int[] p0)
		{
			if (id_getSYMValueInts_arrayI == IntPtr.Zero)
				id_getSYMValueInts_arrayI = JNIEnv.GetMethodID (class_ref, "getSYMValueInts", "([I)[I");
			// Copies the managed p0 into a new Java int array so the Java method can read it and
			// write to it.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				int[] __ret;
				// The returned Java array is copied into a new managed int[] and its local
				// reference released through TransferLocalRef. The result is a separate array from
				// p0.
				if (GetType () == ThresholdType)
					__ret = (int[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getSYMValueInts_arrayI, __args), JniHandleOwnership.TransferLocalRef, typeof (int));
				else
					__ret = (int[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSYMValueInts", "([I)[I"), __args), JniHandleOwnership.TransferLocalRef, typeof (int));
				return __ret;
			} finally {
				// Copy-back and cleanup happen only when p0 was supplied. With a null p0 there is
				// no managed array to update.
				if (p0 != null) {
					// Copies the Java array back into p0, so writes made by the Java method reach
					// the caller. Example: p0 = {3, 5}; if Java sets element 0 to 9, p0 reads {9,
					// 5} after the call returns.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the initSymbologySettings callback.
		/// </summary>
		static Delegate cb_initSymbologySettings;
#pragma warning disable 0169
		static Delegate GetInitSymbologySettingsHandler ()
		{
			if (cb_initSymbologySettings == null)
				cb_initSymbologySettings = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InitSymbologySettings);
			return cb_initSymbologySettings;
		}

		/// <summary>
		/// Runs the virtual InitSymbologySettings when Java calls it on a managed subclass.
		/// </summary>
		static void n_InitSymbologySettings (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitSymbologySettings ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for initSymbologySettings, signature ()V.
		/// </summary>
		static IntPtr id_initSymbologySettings;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='initSymbologySettings' and count(parameter)=0]"
		[Register ("initSymbologySettings", "()V", "GetInitSymbologySettingsHandler")]
		public virtual void InitSymbologySettings ()
		{
			// Lazy ID lookup, followed by a call that takes no arguments and returns nothing.
			if (id_initSymbologySettings == IntPtr.Zero)
				id_initSymbologySettings = JNIEnv.GetMethodID (class_ref, "initSymbologySettings", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_initSymbologySettings);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initSymbologySettings", "()V"));
		}

		/// <summary>
		/// Cached delegate for the isSYMEnabled callback. Its shape is (env, this, int) returning
		/// bool.
		/// </summary>
		static Delegate cb_isSYMEnabled_I;
#pragma warning disable 0169
		static Delegate GetIsSYMEnabled_IHandler ()
		{
			if (cb_isSYMEnabled_I == null)
				cb_isSYMEnabled_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsSYMEnabled_I);
			return cb_isSYMEnabled_I;
		}

		/// <summary>
		/// Passes the Java int to the virtual IsSYMEnabled and returns its answer.
		/// </summary>
		static bool n_IsSYMEnabled_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSYMEnabled (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isSYMEnabled, signature (I)Z.
		/// </summary>
		static IntPtr id_isSYMEnabled_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='isSYMEnabled' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isSYMEnabled", "(I)Z", "GetIsSYMEnabled_IHandler")]
		public virtual unsafe bool IsSYMEnabled (int p0)
		{
			if (id_isSYMEnabled_I == IntPtr.Zero)
				id_isSYMEnabled_I = JNIEnv.GetMethodID (class_ref, "isSYMEnabled", "(I)Z");
			JValue* __args = stackalloc JValue [1];
			// The int argument is passed as is; any check that it is a known value happens on the
			// Java side.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_isSYMEnabled_I, __args);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isSYMEnabled", "(I)Z"), __args);
		}

		/// <summary>
		/// Cached delegate for the isSYMSupported callback. It has the same shape as
		/// isSYMEnabled's.
		/// </summary>
		static Delegate cb_isSYMSupported_I;
#pragma warning disable 0169
		static Delegate GetIsSYMSupported_IHandler ()
		{
			if (cb_isSYMSupported_I == null)
				cb_isSYMSupported_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_IsSYMSupported_I);
			return cb_isSYMSupported_I;
		}

		/// <summary>
		/// Returns the virtual IsSYMSupported result for the int supplied by Java.
		/// </summary>
		static bool n_IsSYMSupported_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSYMSupported (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isSYMSupported, signature (I)Z. It is kept apart from isSYMEnabled because
		/// the two are different Java methods.
		/// </summary>
		static IntPtr id_isSYMSupported_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='isSYMSupported' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isSYMSupported", "(I)Z", "GetIsSYMSupported_IHandler")]
		public virtual unsafe bool IsSYMSupported (int p0)
		{
			if (id_isSYMSupported_I == IntPtr.Zero)
				id_isSYMSupported_I = JNIEnv.GetMethodID (class_ref, "isSYMSupported", "(I)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_isSYMSupported_I, __args);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isSYMSupported", "(I)Z"), __args);
		}

		/// <summary>
		/// Cached delegate for the openScanner callback.
		/// </summary>
		static Delegate cb_openScanner;
#pragma warning disable 0169
		static Delegate GetOpenScannerHandler ()
		{
			if (cb_openScanner == null)
				cb_openScanner = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_OpenScanner);
			return cb_openScanner;
		}

		/// <summary>
		/// Returns the result of the virtual OpenScanner to Java.
		/// </summary>
		static bool n_OpenScanner (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OpenScanner ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for openScanner, signature ()Z.
		/// </summary>
		static IntPtr id_openScanner;
		[Register ("openScanner", "()Z", "GetOpenScannerHandler")]
		public virtual bool OpenScanner ()
		{
			if (id_openScanner == IntPtr.Zero)
				id_openScanner = JNIEnv.GetMethodID (class_ref, "openScanner", "()Z");
			// The boolean from the Java method is returned to the caller unchanged; IsScannerOpen
			// is a separate query that reads state through getter calls.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_openScanner);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "openScanner", "()Z"));
		}

		/// <summary>
		/// Cached delegate for the resetScan callback.
		/// </summary>
		static Delegate cb_resetScan;
#pragma warning disable 0169
		static Delegate GetResetScanHandler ()
		{
			if (cb_resetScan == null)
				cb_resetScan = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetScan);
			return cb_resetScan;
		}

		/// <summary>
		/// Runs the virtual ResetScan for a Java caller.
		/// </summary>
		static void n_ResetScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetScan ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for resetScan, signature ()V.
		/// </summary>
		static IntPtr id_resetScan;
		[Register ("resetScan", "()V", "GetResetScanHandler")]
		public virtual void ResetScan ()
		{
			if (id_resetScan == IntPtr.Zero)
				id_resetScan = JNIEnv.GetMethodID (class_ref, "resetScan", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_resetScan);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "resetScan", "()V"));
		}

		/// <summary>
		/// Cached delegate for the setIntervalTime callback. It returns a bool, unlike the
		/// property-setter delegates, which return nothing.
		/// </summary>
		static Delegate cb_setIntervalTime_I;
#pragma warning disable 0169
		static Delegate GetSetIntervalTime_IHandler ()
		{
			if (cb_setIntervalTime_I == null)
				cb_setIntervalTime_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_SetIntervalTime_I);
			return cb_setIntervalTime_I;
		}

		/// <summary>
		/// Forwards the Java int to the virtual SetIntervalTime and returns its boolean to Java.
		/// </summary>
		static bool n_SetIntervalTime_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetIntervalTime (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setIntervalTime, signature (I)Z. The Z return is what makes this a method
		/// rather than a setter on IntervalTime.
		/// </summary>
		static IntPtr id_setIntervalTime_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setIntervalTime' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setIntervalTime", "(I)Z", "GetSetIntervalTime_IHandler")]
		public virtual unsafe bool SetIntervalTime (int p0)
		{
			// Resolved on first use and cached separately from id_getIntervalTime.
			if (id_setIntervalTime_I == IntPtr.Zero)
				id_setIntervalTime_I = JNIEnv.GetMethodID (class_ref, "setIntervalTime", "(I)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Returns the Java boolean result; the new value can be read back through
			// IntervalTime.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_setIntervalTime_I, __args);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIntervalTime", "(I)Z"), __args);
		}

		/// <summary>
		/// Cached delegate for the setSYMValueInts callback. It takes two Java int-array handles.
		/// </summary>
		static Delegate cb_setSYMValueInts_arrayIarrayI;
#pragma warning disable 0169
		static Delegate GetSetSYMValueInts_arrayIarrayIHandler ()
		{
			if (cb_setSYMValueInts_arrayIarrayI == null)
				cb_setSYMValueInts_arrayIarrayI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSYMValueInts_arrayIarrayI);
			return cb_setSYMValueInts_arrayIarrayI;
		}

		/// <summary>
		/// Java-to-managed path for setSYMValueInts. Both Java arrays are copied into managed
		/// arrays, the virtual method runs, and each managed array is copied back into its Java
		/// array.
		/// </summary>
		static void n_SetSYMValueInts_arrayIarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads each Java array into a fresh managed int[] while leaving the argument
			// references with the caller.
			int[] p0 = (int[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (int));
			int[] p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			__this.SetSYMValueInts (p0, p1);
			// Each copy-back is guarded separately, so one null argument does not stop the other
			// array from being updated.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setSYMValueInts, signature ([I[I)V: two int arrays and no result.
		/// </summary>
		static IntPtr id_setSYMValueInts_arrayIarrayI;
		// Metadata.xml XPath method reference: path="/api/package[@name='android.talrilor']/class[@name='ScanManager']/method[@name='setSYMValueInts' and count(parameter)=2 and parameter[1][@type='int[]'] and parameter[2][@type='int[]']]"
		[Register ("setSYMValueInts", "([I[I)V", "GetSetSYMValueInts_arrayIarrayIHandler")]
		public virtual unsafe void SetSYMValueInts (int[] p0, int[] p1)
		{
			if (id_setSYMValueInts_arrayIarrayI == IntPtr.Zero)
				id_setSYMValueInts_arrayIarrayI = JNIEnv.GetMethodID (class_ref, "setSYMValueInts", "([I[I)V");
			// Both managed arrays are copied into new Java arrays before the call, in parameter
			// order.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// The finally block below copies both Java arrays back and releases them, whether or
			// not the call succeeds.
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSYMValueInts_arrayIarrayI, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSYMValueInts", "([I[I)V"), __args);
			} finally {
				// Copies Java-side changes back into p0 and then frees its local reference.
				// Nothing is done when p0 was null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Does the same for p1, independently of p0.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the startDecode callback.
		/// </summary>
		static Delegate cb_startDecode;
#pragma warning disable 0169
		static Delegate GetStartDecodeHandler ()
		{
			if (cb_startDecode == null)
				cb_startDecode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_StartDecode);
			return cb_startDecode;
		}

		/// <summary>
		/// Returns the result of the virtual StartDecode to Java.
		/// </summary>
		static bool n_StartDecode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StartDecode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for startDecode, signature ()Z.
		/// </summary>
		static IntPtr id_startDecode;
		[Register ("startDecode", "()Z", "GetStartDecodeHandler")]
		public virtual bool StartDecode ()
		{
			if (id_startDecode == IntPtr.Zero)
				id_startDecode = JNIEnv.GetMethodID (class_ref, "startDecode", "()Z");
			// Virtual call for the exact type, nonvirtual on ThresholdClass for a subclass; the
			// boolean comes back from Java unchanged.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_startDecode);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startDecode", "()Z"));
		}

		/// <summary>
		/// Cached delegate for the stopDecode callback.
		/// </summary>
		static Delegate cb_stopDecode;
#pragma warning disable 0169
		static Delegate GetStopDecodeHandler ()
		{
			if (cb_stopDecode == null)
				cb_stopDecode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_StopDecode);
			return cb_stopDecode;
		}

		/// <summary>
		/// Returns the result of the virtual StopDecode to Java.
		/// </summary>
		static bool n_StopDecode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Talrilor.ScanManager __this = global::Java.Lang.Object.GetObject<global::Android.Talrilor.ScanManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StopDecode ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for stopDecode, signature ()Z.
		/// </summary>
		static IntPtr id_stopDecode;
		[Register ("stopDecode", "()Z", "GetStopDecodeHandler")]
		public virtual bool StopDecode ()
		{
			if (id_stopDecode == IntPtr.Zero)
				id_stopDecode = JNIEnv.GetMethodID (class_ref, "stopDecode", "()Z");
			// Uses the same dispatch as StartDecode; the two calls are independent JNI calls with
			// no state held between them on the managed side.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_stopDecode);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopDecode", "()Z"));
		}
	}
}
