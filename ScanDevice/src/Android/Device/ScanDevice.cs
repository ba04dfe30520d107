/*
 * Lets C# code drive the Java class android/device/ScanDevice through a managed peer: it opens,
 * starts, stops, resets and configures the device and reads its last scanned value. Each managed
 * member builds an id of the form "name.signature", such as "startScan.()Z", and passes it to
 * _members.InstanceMethods, which calls the Java method on this object's handle. Calls from Java
 * come back the other way: each Get…Handler builds and caches a delegate to a static n_ method,
 * which finds the managed wrapper and calls the matching virtual member. All members share the
 * static _members table, and the constructor has to attach a Java handle before any instance call
 * works.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Android.Device {
	// Metadata.xml XPath class reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']"
	[global::Android.Runtime.Register ("android/device/ScanDevice", DoNotGenerateAcw=true)]
	public partial class ScanDevice : global::Java.Lang.Object {
		/// <summary>
		/// Gives the JNI class handle of android/device/ScanDevice, taken from the shared _members
		/// table; it is the same value that ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the static _members table, so every instance resolves
		/// its method ids against the one android/device/ScanDevice class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this class's Java class handle and managed type
		/// (from _members.ManagedPeerType) to the base object machinery.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one; transfer tells the base
		/// class whether this wrapper takes over javaReference or only borrows it.
		/// </summary>
		protected ScanDevice (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One static table shared by every instance and by both call directions, keyed by the JNI
		/// class name; it looks up the method ids named by the __id strings below and keeps them.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("android/device/ScanDevice", typeof (ScanDevice));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/constructor[@name='ScanDevice' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ScanDevice ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor with no arguments and a void return.
			const string __id = "()V";

			// A nonzero handle means a Java object is already attached to this wrapper, so
			// creating another one here would leave two Java objects for one managed peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed rather than typeof(ScanDevice), so a managed subclass is
				// created with its own type; the result is a local reference to the new Java
				// object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				// TransferLocalRef makes this wrapper take over the local reference from
				// StartCreateInstance. The handle has to be set first, because
				// FinishCreateInstance works on this object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getIndicatorLightMode path; it stays null until
		/// the handler named in the Register attribute is first asked for.
		/// </summary>
		static global::System.Delegate cb_getIndicatorLightMode;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the same cached instance on every
		/// later one.
		/// </summary>
		static Delegate GetGetIndicatorLightModeHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetIndicatorLightMode so an exception thrown
			// in managed code is dealt with before control returns to Java.
			if (cb_getIndicatorLightMode == null)
				cb_getIndicatorLightMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetIndicatorLightMode);
			return cb_getIndicatorLightMode;
		}

		/// <summary>
		/// Runs when Java calls getIndicatorLightMode on a managed subclass. It gets the managed
		/// wrapper for native__this without taking ownership (DoNotTransfer) and reads the virtual
		/// property, so an override is used.
		/// </summary>
		static int n_GetIndicatorLightMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IndicatorLightMode;
		}
#pragma warning restore 0169

		static global::System.Delegate cb_setIndicatorLightMode_I;
#pragma warning disable 0169
		static Delegate GetSetIndicatorLightMode_IHandler ()
		{
			if (cb_setIndicatorLightMode_I == null)
				cb_setIndicatorLightMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetIndicatorLightMode_I);
			return cb_setIndicatorLightMode_I;
		}

		/// <summary>
		/// Java-to-managed path for setIndicatorLightMode: it finds the wrapper for native__this
		/// and assigns p0 through the virtual setter.
		/// </summary>
		static void n_SetIndicatorLightMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.IndicatorLightMode = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads and writes the Java int through getIndicatorLightMode and setIndicatorLightMode.
		/// The Java side decides which values are valid; no range is checked here.
		/// </summary>
		public unsafe virtual int IndicatorLightMode {
			[global::Android.Runtime.Register ("getIndicatorLightMode", "()I", "GetGetIndicatorLightModeHandler")]
			get {
				// "()I" means no arguments and an int result, which is why the call goes through
				// InvokeVirtualInt32Method.
				const string __id = "getIndicatorLightMode.()I";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setIndicatorLightMode", "(I)V", "GetSetIndicatorLightMode_IHandler")]
			set {
				const string __id = "setIndicatorLightMode.(I)V";
				try {
					// Room for one JNI argument on the stack. That is enough because the value
					// lives only for this synchronous call, and the slot order has to follow the
					// "(I)V" signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static global::System.Delegate cb_isScanOpened;
#pragma warning disable 0169
		static Delegate GetIsScanOpenedHandler ()
		{
			if (cb_isScanOpened == null)
				cb_isScanOpened = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsScanOpened);
			return cb_isScanOpened;
		}

		/// <summary>
		/// Java-to-managed path for isScanOpened; the boolean comes back from the virtual
		/// IsScanOpened property of the recovered wrapper.
		/// </summary>
		static bool n_IsScanOpened (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsScanOpened;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only: only isScanOpened is registered. Its value comes from the Java object each
		/// time and is never cached on the managed side.
		/// </summary>
		public unsafe virtual bool IsScanOpened {
			[global::Android.Runtime.Register ("isScanOpened", "()Z", "GetIsScanOpenedHandler")]
			get {
				const string __id = "isScanOpened.()Z";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static global::System.Delegate cb_getOutScanMode;
#pragma warning disable 0169
		static Delegate GetGetOutScanModeHandler ()
		{
			if (cb_getOutScanMode == null)
				cb_getOutScanMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetOutScanMode);
			return cb_getOutScanMode;
		}

		/// <summary>
		/// Java-to-managed path for getOutScanMode; it returns the virtual OutScanMode of the
		/// wrapper found for native__this.
		/// </summary>
		static int n_GetOutScanMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OutScanMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only here. The value is changed through SetOutScanMode, which calls setOutScanMode
		/// and returns a bool instead of being a property setter.
		/// </summary>
		public unsafe virtual int OutScanMode {
			[global::Android.Runtime.Register ("getOutScanMode", "()I", "GetGetOutScanModeHandler")]
			get {
				const string __id = "getOutScanMode.()I";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static global::System.Delegate cb_getScanBeepState;
#pragma warning disable 0169
		static Delegate GetGetScanBeepStateHandler ()
		{
			if (cb_getScanBeepState == null)
				cb_getScanBeepState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetScanBeepState);
			return cb_getScanBeepState;
		}

		/// <summary>
		/// Java-to-managed path for getScanBeepState, read through the virtual ScanBeepState
		/// property.
		/// </summary>
		static bool n_GetScanBeepState (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScanBeepState;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only. It is changed only through the separate SetScanBeep and SetScanUnBeep calls,
		/// so a later read shows what those calls left in place.
		/// </summary>
		public unsafe virtual bool ScanBeepState {
			[global::Android.Runtime.Register ("getScanBeepState", "()Z", "GetGetScanBeepStateHandler")]
			get {
				const string __id = "getScanBeepState.()Z";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static global::System.Delegate cb_getScanCodeValue;
#pragma warning disable 0169
		static Delegate GetGetScanCodeValueHandler ()
		{
			if (cb_getScanCodeValue == null)
				cb_getScanCodeValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetScanCodeValue);
			return cb_getScanCodeValue;
		}

		/// <summary>
		/// Turns the managed string from ScanCodeValue into a new Java string reference with
		/// JNIEnv.NewString, because Java expects a jstring and not a managed object.
		/// </summary>
		static IntPtr n_GetScanCodeValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ScanCodeValue);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read asks the Java object again with getScanCodeValue and builds a new managed
		/// string; repeated reads are not cached.
		/// </summary>
		public unsafe virtual string ScanCodeValue {
			[global::Android.Runtime.Register ("getScanCodeValue", "()Ljava/lang/String;", "GetGetScanCodeValueHandler")]
			get {
				const string __id = "getScanCodeValue.()Ljava/lang/String;";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString convert the returned java/lang/String and
					// release its local reference, so repeated reads do not pile up local
					// references.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static global::System.Delegate cb_getScanLaserMode;
#pragma warning disable 0169
		static Delegate GetGetScanLaserModeHandler ()
		{
			if (cb_getScanLaserMode == null)
				cb_getScanLaserMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetScanLaserMode);
			return cb_getScanLaserMode;
		}

		/// <summary>
		/// Java-to-managed path for getScanLaserMode, through the virtual ScanLaserMode property.
		/// </summary>
		static int n_GetScanLaserMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScanLaserMode;
		}
#pragma warning restore 0169

		static global::System.Delegate cb_setScanLaserMode_I;
#pragma warning disable 0169
		static Delegate GetSetScanLaserMode_IHandler ()
		{
			if (cb_setScanLaserMode_I == null)
				cb_setScanLaserMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetScanLaserMode_I);
			return cb_setScanLaserMode_I;
		}

		/// <summary>
		/// Java-to-managed path for setScanLaserMode; p0 is assigned through the virtual setter, so
		/// an override sees every write from Java.
		/// </summary>
		static void n_SetScanLaserMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ScanLaserMode = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Readable and writable int that maps to getScanLaserMode and setScanLaserMode. Like
		/// IndicatorLightMode, its valid values come only from the Java side.
		/// </summary>
		public unsafe virtual int ScanLaserMode {
			[global::Android.Runtime.Register ("getScanLaserMode", "()I", "GetGetScanLaserModeHandler")]
			get {
				const string __id = "getScanLaserMode.()I";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[global::Android.Runtime.Register ("setScanLaserMode", "(I)V", "GetSetScanLaserMode_IHandler")]
			set {
				// "(I)V": one int argument and no result, so the setter cannot report whether the
				// Java side accepted the value.
				const string __id = "setScanLaserMode.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static global::System.Delegate cb_getScanVibrateState;
#pragma warning disable 0169
		static Delegate GetGetScanVibrateStateHandler ()
		{
			if (cb_getScanVibrateState == null)
				cb_getScanVibrateState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetScanVibrateState);
			return cb_getScanVibrateState;
		}

		/// <summary>
		/// Java-to-managed path for getScanVibrateState, through the virtual ScanVibrateState
		/// property.
		/// </summary>
		static bool n_GetScanVibrateState (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ScanVibrateState;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only. It is toggled by SetScanVibrate and SetScanUnVibrate, which take no argument,
		/// so each call sets one fixed state instead of passing a flag.
		/// </summary>
		public unsafe virtual bool ScanVibrateState {
			[global::Android.Runtime.Register ("getScanVibrateState", "()Z", "GetGetScanVibrateStateHandler")]
			get {
				const string __id = "getScanVibrateState.()Z";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Unlike the other Java names here, the registered Java method name is "SetParam" with a
		/// capital S; the __id and the Register name must keep that exact spelling or the lookup
		/// fails.
		/// </summary>
		static global::System.Delegate cb_SetParam_II;
#pragma warning disable 0169
		static Delegate GetSetParam_IIHandler ()
		{
			if (cb_SetParam_II == null)
				cb_SetParam_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, bool>) n_SetParam_II);
			return cb_SetParam_II;
		}

		/// <summary>
		/// Java-to-managed path for SetParam; p0 and p1 are forwarded in the same order to the
		/// virtual method.
		/// </summary>
		static bool n_SetParam_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetParam (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='SetParam' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("SetParam", "(II)Z", "GetSetParam_IIHandler")]
		public unsafe virtual bool SetParam (int p0, int p1)
		{
			const string __id = "SetParam.(II)Z";
			try {
				// Two slots filled in signature order: "(II)Z" expects p0 first and p1 second, and
				// swapping them would silently change the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_closeScan;
#pragma warning disable 0169
		static Delegate GetCloseScanHandler ()
		{
			if (cb_closeScan == null)
				cb_closeScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CloseScan);
			return cb_closeScan;
		}

		/// <summary>
		/// Java-to-managed path for closeScan through the virtual CloseScan.
		/// </summary>
		static bool n_CloseScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CloseScan ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='closeScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("closeScan", "()Z", "GetCloseScanHandler")]
		public unsafe virtual bool CloseScan ()
		{
			const string __id = "closeScan.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_openScan;
#pragma warning disable 0169
		static Delegate GetOpenScanHandler ()
		{
			if (cb_openScan == null)
				cb_openScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_OpenScan);
			return cb_openScan;
		}

		/// <summary>
		/// Java-to-managed path for openScan through the virtual OpenScan.
		/// </summary>
		static bool n_OpenScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OpenScan ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='openScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("openScan", "()Z", "GetOpenScanHandler")]
		public unsafe virtual bool OpenScan ()
		{
			const string __id = "openScan.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_resetScan;
#pragma warning disable 0169
		static Delegate GetResetScanHandler ()
		{
			if (cb_resetScan == null)
				cb_resetScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ResetScan);
			return cb_resetScan;
		}

		/// <summary>
		/// Java-to-managed path for resetScan through the virtual ResetScan.
		/// </summary>
		static bool n_ResetScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResetScan ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='resetScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("resetScan", "()Z", "GetResetScanHandler")]
		public unsafe virtual bool ResetScan ()
		{
			const string __id = "resetScan.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_setOutScanMode_I;
#pragma warning disable 0169
		/// <summary>
		/// Unlike the property setters, this delegate type returns a bool, which matches the "(I)Z"
		/// signature of setOutScanMode.
		/// </summary>
		static Delegate GetSetOutScanMode_IHandler ()
		{
			if (cb_setOutScanMode_I == null)
				cb_setOutScanMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool>) n_SetOutScanMode_I);
			return cb_setOutScanMode_I;
		}

		static bool n_SetOutScanMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetOutScanMode (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='setOutScanMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setOutScanMode", "(I)Z", "GetSetOutScanMode_IHandler")]
		public unsafe virtual bool SetOutScanMode (int p0)
		{
			const string __id = "setOutScanMode.(I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_setScanBeep;
#pragma warning disable 0169
		static Delegate GetSetScanBeepHandler ()
		{
			if (cb_setScanBeep == null)
				cb_setScanBeep = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SetScanBeep);
			return cb_setScanBeep;
		}

		/// <summary>
		/// Java-to-managed path for setScanBeep through the virtual SetScanBeep.
		/// </summary>
		static bool n_SetScanBeep (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetScanBeep ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='setScanBeep' and count(parameter)=0]"
		[global::Android.Runtime.Register ("setScanBeep", "()Z", "GetSetScanBeepHandler")]
		public unsafe virtual bool SetScanBeep ()
		{
			const string __id = "setScanBeep.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_setScanUnBeep;
#pragma warning disable 0169
		static Delegate GetSetScanUnBeepHandler ()
		{
			if (cb_setScanUnBeep == null)
				cb_setScanUnBeep = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SetScanUnBeep);
			return cb_setScanUnBeep;
		}

		/// <summary>
		/// Java-to-managed path for setScanUnBeep through the virtual SetScanUnBeep.
		/// </summary>
		static bool n_SetScanUnBeep (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetScanUnBeep ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='setScanUnBeep' and count(parameter)=0]"
		[global::Android.Runtime.Register ("setScanUnBeep", "()Z", "GetSetScanUnBeepHandler")]
		public unsafe virtual bool SetScanUnBeep ()
		{
			const string __id = "setScanUnBeep.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_setScanUnVibrate;
#pragma warning disable 0169
		static Delegate GetSetScanUnVibrateHandler ()
		{
			if (cb_setScanUnVibrate == null)
				cb_setScanUnVibrate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SetScanUnVibrate);
			return cb_setScanUnVibrate;
		}

		/// <summary>
		/// Java-to-managed path for setScanUnVibrate through the virtual SetScanUnVibrate.
		/// </summary>
		static bool n_SetScanUnVibrate (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetScanUnVibrate ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='setScanUnVibrate' and count(parameter)=0]"
		[global::Android.Runtime.Register ("setScanUnVibrate", "()Z", "GetSetScanUnVibrateHandler")]
		public unsafe virtual bool SetScanUnVibrate ()
		{
			const string __id = "setScanUnVibrate.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_setScanVibrate;
#pragma warning disable 0169
		static Delegate GetSetScanVibrateHandler ()
		{
			if (cb_setScanVibrate == null)
				cb_setScanVibrate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_SetScanVibrate);
			return cb_setScanVibrate;
		}

		/// <summary>
		/// Java-to-managed path for setScanVibrate through the virtual SetScanVibrate.
		/// </summary>
		static bool n_SetScanVibrate (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SetScanVibrate ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='setScanVibrate' and count(parameter)=0]"
		[global::Android.Runtime.Register ("setScanVibrate", "()Z", "GetSetScanVibrateHandler")]
		public unsafe virtual bool SetScanVibrate ()
		{
			const string __id = "setScanVibrate.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_startScan;
#pragma warning disable 0169
		static Delegate GetStartScanHandler ()
		{
			if (cb_startScan == null)
				cb_startScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_StartScan);
			return cb_startScan;
		}

		/// <summary>
		/// Java-to-managed path for startScan through the virtual StartScan.
		/// </summary>
		static bool n_StartScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StartScan ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='startScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("startScan", "()Z", "GetStartScanHandler")]
		public unsafe virtual bool StartScan ()
		{
			const string __id = "startScan.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_stopScan;
#pragma warning disable 0169
		static Delegate GetStopScanHandler ()
		{
			if (cb_stopScan == null)
				cb_stopScan = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_StopScan);
			return cb_stopScan;
		}

		/// <summary>
		/// Java-to-managed path for stopScan through the virtual StopScan.
		/// </summary>
		static bool n_StopScan (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Device.ScanDevice __this = global::Java.Lang.Object.GetObject<global::Android.Device.ScanDevice> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StopScan ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='android.device']/class[@name='ScanDevice']/method[@name='stopScan' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stopScan", "()Z", "GetStopScanHandler")]
		public unsafe virtual bool StopScan ()
		{
			const string __id = "stopScan.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

	}
}
