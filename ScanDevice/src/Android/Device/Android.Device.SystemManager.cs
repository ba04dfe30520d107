/*
 * Exposes a Java class to managed code through JNI so callers can read and set five boolean flags
 * on it and call its APN, NFC-selection and system-time methods. Each Java member has two halves:
 * a public virtual property or method that calls Java by a "name.signature" key through the shared
 * static _members table, and a static n_ callback reached through a lazily cached delegate that
 * Java uses to call a managed override. String arguments become JNI local references that finally
 * blocks release, and returned Java strings are copied into managed strings. The parameterless
 * constructor creates the Java object unless a handle is already attached.
 */
using System;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Android.Device {
	/// <summary>
	/// Binds this managed type to the Java class name; DoNotGenerateAcw stops an Android callable
	/// wrapper from being produced for this type.
	/// </summary>
	[global::Android.Runtime.Register ("android/device/SystemManager", DoNotGenerateAcw=true)]
	public class SystemManager : global::Java.Lang.Object {
		/// <summary>
		/// Reads the JNI class handle from _members, so it relies on the static _members
		/// initializer having run before first use.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Holds the callback delegate once built; it stays null until GetGetForbiddenBackHandler
		/// is first called, and the static field keeps it reachable while Java holds it.
		/// </summary>
		private static Delegate cb_getForbiddenBack;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the ForbiddenBack getter; builds the wrapped delegate
		/// on first call and returns the same cached instance after that.
		/// </summary>
		static Delegate GetGetForbiddenBackHandler ()
		{
			if (cb_getForbiddenBack == null)
				cb_getForbiddenBack = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetForbiddenBack);
			return cb_getForbiddenBack;
		}

		/// <summary>
		/// Entry point for Java calls: finds the managed peer for the Java this without taking
		/// ownership of its reference, then reads the virtual property so a managed subclass
		/// override is the one that answers.
		/// </summary>
		static bool n_GetForbiddenBack (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ForbiddenBack;
		}
#pragma warning restore 0169

		static Delegate cb_setForbiddenBack_Z;
#pragma warning disable 0169
		static Delegate GetSetForbiddenBack_ZHandler ()
		{
			if (cb_setForbiddenBack_Z == null)
				cb_setForbiddenBack_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetForbiddenBack_Z);
			return cb_setForbiddenBack_Z;
		}

		/// <summary>
		/// Called from Java with the new flag value; it routes through the managed setter, which a
		/// subclass can override.
		/// </summary>
		static void n_SetForbiddenBack_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ForbiddenBack = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter and setter each make one virtual Java call; the setter's single argument travels
		/// in a one-slot stack buffer.
		/// </summary>
		public virtual unsafe bool ForbiddenBack {
			[Register ("getForbiddenBack", "()Z", "GetGetForbiddenBackHandler")]
			get {
				try {
					// No arguments, so null is passed for the argument pointer; virtual dispatch
					// lets a Java subclass override decide the result.
					bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getForbiddenBack.()Z", this, null);
					return __ret;
				} finally {
				}
			}
			[Register ("setForbiddenBack", "(Z)V", "GetSetForbiddenBack_ZHandler")]
			set {
				try {
					// The stack buffer lives only for this call frame, so nothing needs to be
					// freed afterwards.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setForbiddenBack.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same lazy delegate cache as the ForbiddenBack pair, here for the ForbiddenEnter getter.
		/// </summary>
		static Delegate cb_getForbiddenEnter;
#pragma warning disable 0169
		static Delegate GetGetForbiddenEnterHandler ()
		{
			if (cb_getForbiddenEnter == null)
				cb_getForbiddenEnter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetForbiddenEnter);
			return cb_getForbiddenEnter;
		}

		/// <summary>
		/// Resolves the peer without taking ownership and reads ForbiddenEnter, so a managed
		/// override runs.
		/// </summary>
		static bool n_GetForbiddenEnter (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ForbiddenEnter;
		}
#pragma warning restore 0169

		static Delegate cb_setForbiddenEnter_Z;
#pragma warning disable 0169
		static Delegate GetSetForbiddenEnter_ZHandler ()
		{
			if (cb_setForbiddenEnter_Z == null)
				cb_setForbiddenEnter_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetForbiddenEnter_Z);
			return cb_setForbiddenEnter_Z;
		}

		static void n_SetForbiddenEnter_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ForbiddenEnter = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Mirrors ForbiddenBack: one Java call per access, with the setter passing one boolean
		/// argument.
		/// </summary>
		public virtual unsafe bool ForbiddenEnter {
			[Register ("getForbiddenEnter", "()Z", "GetGetForbiddenEnterHandler")]
			get {
				try {
					bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getForbiddenEnter.()Z", this, null);
					return __ret;
				} finally {
				}
			}
			[Register ("setForbiddenEnter", "(Z)V", "GetSetForbiddenEnter_ZHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setForbiddenEnter.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the ForbiddenHome getter callback, created on first request.
		/// </summary>
		static Delegate cb_getForbiddenHome;
#pragma warning disable 0169
		static Delegate GetGetForbiddenHomeHandler ()
		{
			if (cb_getForbiddenHome == null)
				cb_getForbiddenHome = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetForbiddenHome);
			return cb_getForbiddenHome;
		}

		static bool n_GetForbiddenHome (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ForbiddenHome;
		}
#pragma warning restore 0169

		static Delegate cb_setForbiddenHome_Z;
#pragma warning disable 0169
		static Delegate GetSetForbiddenHome_ZHandler ()
		{
			if (cb_setForbiddenHome_Z == null)
				cb_setForbiddenHome_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetForbiddenHome_Z);
			return cb_setForbiddenHome_Z;
		}

		/// <summary>
		/// Writes the Java-supplied value through the virtual ForbiddenHome setter.
		/// </summary>
		static void n_SetForbiddenHome_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ForbiddenHome = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same shape as ForbiddenBack, bound to the Java getForbiddenHome and setForbiddenHome
		/// methods.
		/// </summary>
		public virtual unsafe bool ForbiddenHome {
			[Register ("getForbiddenHome", "()Z", "GetGetForbiddenHomeHandler")]
			get {
				try {
					bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getForbiddenHome.()Z", this, null);
					return __ret;
				} finally {
				}
			}
			[Register ("setForbiddenHome", "(Z)V", "GetSetForbiddenHome_ZHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setForbiddenHome.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the HideRecentApps getter callback delegate.
		/// </summary>
		static Delegate cb_getHideRecentApps;
#pragma warning disable 0169
		static Delegate GetGetHideRecentAppsHandler ()
		{
			if (cb_getHideRecentApps == null)
				cb_getHideRecentApps = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHideRecentApps);
			return cb_getHideRecentApps;
		}

		static bool n_GetHideRecentApps (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HideRecentApps;
		}
#pragma warning restore 0169

		static Delegate cb_setHideRecentApps_Z;
#pragma warning disable 0169
		static Delegate GetSetHideRecentApps_ZHandler ()
		{
			if (cb_setHideRecentApps_Z == null)
				cb_setHideRecentApps_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHideRecentApps_Z);
			return cb_setHideRecentApps_Z;
		}

		/// <summary>
		/// Passes the Java-supplied flag to the managed HideRecentApps setter.
		/// </summary>
		static void n_SetHideRecentApps_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.HideRecentApps = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes the Java-side flag with one JNI call per access; nothing is cached on
		/// the managed side.
		/// </summary>
		public virtual unsafe bool HideRecentApps {
			[Register ("getHideRecentApps", "()Z", "GetGetHideRecentAppsHandler")]
			get {
				try {
					bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getHideRecentApps.()Z", this, null);
					return __ret;
				} finally {
				}
			}
			[Register ("setHideRecentApps", "(Z)V", "GetSetHideRecentApps_ZHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setHideRecentApps.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the HideSlideStatusBar getter callback delegate.
		/// </summary>
		static Delegate cb_getHideSlideStatusBar;
#pragma warning disable 0169
		static Delegate GetGetHideSlideStatusBarHandler ()
		{
			if (cb_getHideSlideStatusBar == null)
				cb_getHideSlideStatusBar = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetHideSlideStatusBar);
			return cb_getHideSlideStatusBar;
		}

		static bool n_GetHideSlideStatusBar (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.HideSlideStatusBar;
		}
#pragma warning restore 0169

		static Delegate cb_setHideSlideStatusBar_Z;
#pragma warning disable 0169
		static Delegate GetSetHideSlideStatusBar_ZHandler ()
		{
			if (cb_setHideSlideStatusBar_Z == null)
				cb_setHideSlideStatusBar_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHideSlideStatusBar_Z);
			return cb_setHideSlideStatusBar_Z;
		}

		/// <summary>
		/// Forwards the Java-supplied value to the virtual HideSlideStatusBar setter.
		/// </summary>
		static void n_SetHideSlideStatusBar_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.HideSlideStatusBar = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern as the other flags; each read goes to Java, so two reads can differ if Java
		/// changes the value in between.
		/// </summary>
		public virtual unsafe bool HideSlideStatusBar {
			[Register ("getHideSlideStatusBar", "()Z", "GetGetHideSlideStatusBarHandler")]
			get {
				try {
					bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("getHideSlideStatusBar.()Z", this, null);
					return __ret;
				} finally {
				}
			}
			[Register ("setHideSlideStatusBar", "(Z)V", "GetSetHideSlideStatusBar_ZHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setHideSlideStatusBar.(Z)V", this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the DeleteAPN callback, whose delegate takes the string as a raw JNI handle.
		/// </summary>
		static Delegate cb_deleteAPN_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetDeleteAPN_Ljava_lang_String_Handler ()
		{
			if (cb_deleteAPN_Ljava_lang_String_ == null)
				cb_deleteAPN_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_DeleteAPN_Ljava_lang_String_);
			return cb_deleteAPN_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the Java string argument into a managed string without taking ownership of the
		/// caller's reference, then returns the managed override's result to Java.
		/// </summary>
		static bool n_DeleteAPN_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.DeleteAPN (p0);
			return __ret;
		}
#pragma warning restore 0169

		[Register ("deleteAPN", "(Ljava/lang/String;)Z", "GetDeleteAPN_Ljava_lang_String_Handler")]
		public virtual unsafe bool DeleteAPN (string? p0)
		{
			// Makes a JNI local reference holding a copy of p0 for the call; the finally block
			// below releases it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				bool __ret = _members.InstanceMethods.InvokeVirtualBooleanMethod ("deleteAPN.(Ljava/lang/String;)Z", this, __args);
				return __ret;
			} finally {
				// Runs even when the Java call throws, so repeated calls do not build up local
				// references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_queryAPN_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetQueryAPN_Ljava_lang_String_Handler ()
		{
			if (cb_queryAPN_Ljava_lang_String_ == null)
				cb_queryAPN_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_QueryAPN_Ljava_lang_String_);
			return cb_queryAPN_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the managed result to a new Java string and hands that reference back to the
		/// JNI caller as the return value.
		/// </summary>
		static IntPtr n_QueryAPN_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.QueryAPN (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Follows the same argument handling as DeleteAPN, but Java returns a string instead of a
		/// boolean.
		/// </summary>
		[Register ("queryAPN", "(Ljava/lang/String;)Ljava/lang/String;", "GetQueryAPN_Ljava_lang_String_Handler")]
		public virtual unsafe string QueryAPN (string? p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("queryAPN.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// TransferLocalRef lets GetString take ownership of the returned reference and
				// release it once the text is copied.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for the SetSelecteNfc callback delegate.
		/// </summary>
		static Delegate cb_setSelecteNfc_Z;
#pragma warning disable 0169
		static Delegate GetSetSelecteNfc_ZHandler ()
		{
			if (cb_setSelecteNfc_Z == null)
				cb_setSelecteNfc_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSelecteNfc_Z);
			return cb_setSelecteNfc_Z;
		}

		static void n_SetSelecteNfc_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSelecteNfc (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a single boolean to the Java setSelecteNfc method.
		/// </summary>
		[Register ("setSelecteNfc", "(Z)V", "GetSetSelecteNfc_ZHandler")]
		public virtual unsafe void SetSelecteNfc (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelecteNfc.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cache for the SetSelectedApn callback, which receives the string as a raw handle.
		/// </summary>
		static Delegate cb_setSelectedApn_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetSelectedApn_Ljava_lang_String_Handler ()
		{
			if (cb_setSelectedApn_Ljava_lang_String_ == null)
				cb_setSelectedApn_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedApn_Ljava_lang_String_);
			return cb_setSelectedApn_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string without taking ownership and calls the managed override.
		/// </summary>
		static void n_SetSelectedApn_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectedApn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same local-reference lifetime as DeleteAPN; Java returns nothing.
		/// </summary>
		[Register ("setSelectedApn", "(Ljava/lang/String;)V", "GetSetSelectedApn_Ljava_lang_String_Handler")]
		public virtual unsafe void SetSelectedApn (string? p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSelectedApn.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cache for the six-int SetSysTime callback delegate.
		/// </summary>
		static Delegate cb_setSysTime_IIIIII;
#pragma warning disable 0169
		static Delegate GetSetSysTime_IIIIIIHandler ()
		{
			if (cb_setSysTime_IIIIII == null)
				cb_setSysTime_IIIIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, int, int, int>) n_SetSysTime_IIIIII);
			return cb_setSysTime_IIIIII;
		}

		/// <summary>
		/// Forwards all six ints to the managed override in the order Java supplied them.
		/// </summary>
		static void n_SetSysTime_IIIIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3, int p4, int p5)
		{
			global::Android.Device.SystemManager __this = global::Java.Lang.Object.GetObject<global::Android.Device.SystemManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetSysTime (p0, p1, p2, p3, p4, p5);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each parameter fills the matching slot, p0 into slot 0 through p5 into slot 5, so the
		/// order must match the "(IIIIII)V" signature; a call with (1,2,3,4,5,6) reaches Java as
		/// those six values in that order.
		/// </summary>
		[Register ("setSysTime", "(IIIIII)V", "GetSetSysTime_IIIIIIHandler")]
		public virtual unsafe void SetSysTime (int p0, int p1, int p2, int p3, int p4, int p5)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSysTime.(IIIIII)V", this, __args);
			} finally {
			}
		}
		
		/// <summary>
		/// Per-type lookup table for the Java class; every property and method above resolves its
		/// Java method through it by its "name.signature" key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("android/device/SystemManager", typeof (SystemManager));
		/// <summary>
		/// Gives the Java.Lang.Object base this type's member table instead of a generic one.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the base class which Java class this binding represents.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports this binding's managed type to the base class, which can compare it with the
		/// runtime type of a subclass instance.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the passed
		/// reference.
		/// </summary>
		protected SystemManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Starts with no handle and creates the Java object only when the base constructor left
		/// none attached.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe SystemManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and is bound, so creating
			// another would make a second, orphaned Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Passes the runtime type so a subclass instance is created for the right Java
				// class; SetHandle binds the new reference before FinishCreateInstance runs the
				// Java constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
