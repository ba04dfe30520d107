using System;
using Android.Runtime;
using Java.Lang;

namespace Android.Talrilor.Scan.Configuration
{
	/// <summary>
	/// Binds the Java class holding the numeric IDs for scanner engine models; the Java class must
	/// already exist on the device, since DoNotGenerateAcw suppresses a generated wrapper.
	/// </summary>
	[Register ("android/talrilor/scan/configuration/ScannerType", DoNotGenerateAcw=true)]
	public class ScannerType : Java.Lang.Object
	{
		/// <summary>
		/// Cached JNI class reference, filled on first lookup and reused after.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("android/talrilor/scan/configuration/ScannerType", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ScannerType); }
		}

		/// <summary>
		/// Wraps an existing Java object; the transfer argument decides who owns the JNI reference.
		/// </summary>
		protected ScannerType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;

		[Register (".ctor", "()V", "")]
		public ScannerType () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a handle already exists, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass gets its own Java instance built from its runtime type.
			if (GetType () != typeof (ScannerType)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The constructor method ID is looked up once and cached.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// IDs form separate ranges: 0 means no scanner, 1 to 9 are engine models, 16 and 17 are
		/// serial-rate variants, and 33 to 36 are further models. Compare against these constants,
		/// not against the order they appear in.
		/// </summary>
		[Register ("SCAN_TYPE_ID_B115200")]
		public const int ScanTypeIdB115200 = (int) 17;

		[Register ("SCAN_TYPE_ID_B9600")]
		public const int ScanTypeIdB9600 = (int) 16;

		[Register ("SCAN_TYPE_ID_CM60")]
		public const int ScanTypeIdCm60 = (int) 35;

		[Register ("SCAN_TYPE_ID_EM1300")]
		public const int ScanTypeIdEm1300 = (int) 6;

		[Register ("SCAN_TYPE_ID_EM1365")]
		public const int ScanTypeIdEm1365 = (int) 9;

		[Register ("SCAN_TYPE_ID_EM1395")]
		public const int ScanTypeIdEm1395 = (int) 7;

		[Register ("SCAN_TYPE_ID_EM3090")]
		public const int ScanTypeIdEm3090 = (int) 8;

		[Register ("SCAN_TYPE_ID_EM3096")]
		public const int ScanTypeIdEm3096 = (int) 5;

		[Register ("SCAN_TYPE_ID_HIK")]
		public const int ScanTypeIdHik = (int) 36;

		[Register ("SCAN_TYPE_ID_IA181S")]
		public const int ScanTypeIdIa181s = (int) 34;

		[Register ("SCAN_TYPE_ID_N3680")]
		public const int ScanTypeIdN3680 = (int) 4;

		[Register ("SCAN_TYPE_ID_N4313")]
		public const int ScanTypeIdN4313 = (int) 3;

		[Register ("SCAN_TYPE_ID_N6603")]
		public const int ScanTypeIdN6603 = (int) 33;

		[Register ("SCAN_TYPE_ID_NONE")]
		public const int ScanTypeIdNone = (int) 0;

		[Register ("SCAN_TYPE_ID_SE955")]
		public const int ScanTypeIdSe955 = (int) 2;

		[Register ("SCAN_TYPE_ID_UE966")]
		public const int ScanTypeIdUe966 = (int) 1;
	}
}
