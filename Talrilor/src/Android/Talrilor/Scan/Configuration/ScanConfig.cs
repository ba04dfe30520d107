using System;
using Android.Runtime;
using Java.Lang;

namespace Android.Talrilor.Scan.Configuration
{
	/// <summary>
	/// Binds the Java class of the same name; DoNotGenerateAcw means no Java wrapper is generated,
	/// so the class must already exist on the device.
	/// </summary>
	[Register ("android/talrilor/scan/configuration/ScanConfig", DoNotGenerateAcw=true)]
	public class ScanConfig : Java.Lang.Object
	{
		/// <summary>
		/// Cached JNI class reference, filled on first lookup by FindClass through the ref
		/// parameter and reused after.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("android/talrilor/scan/configuration/ScanConfig", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding stops at when dispatching members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ScanConfig); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer decides whether this
		/// wrapper takes ownership of the JNI reference.
		/// </summary>
		protected ScanConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;

		/// <summary>
		/// Maps the Java no-argument constructor with signature "()V".
		/// </summary>
		[Register (".ctor", "()V", "")]
		public ScanConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means the Java object exists, so creating another would leak
			// one.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object is created from the subclass type so its own
			// overrides are reached from Java.
			if (GetType () != typeof (ScanConfig)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Looks up the constructor method ID once and caches it in a static field for later
			// calls.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// TransferLocalRef hands the new local reference to this wrapper, which then owns and
			// releases it.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		[Register ("ACTION_GEEK_GET_SCANDATA")]
		public const string ActionGeekGetScandata = (string) "com.geenk.action.GET_SCANDATA";

		[Register ("ACTION_SCAN_ENABLED")]
		public const string ActionScanEnabled = (string) "android.talrilor.scan.action.ENABLED";

		/// <summary>
		/// Obsolete constants remain so code still compiling against them keeps working; new code
		/// should use the android.talrilor.scan actions.
		/// </summary>
		[Register ("ACTION_SCAN_EXT_SETTINGS")]
		[System.Obsolete("deprecated")]
		public const string ActionScanExtSettings = (string) "com.android.scan.ExtSettings";

		[Register ("ACTION_SCAN_PARAMETER_SETTINGS")]
		public const string ActionScanParameterSettings = (string) "android.talrilor.scan.action.PARAM_SETTINGS";

		[Register ("ACTION_SCAN_RCV_ENTER")]
		[System.Obsolete("deprecated")]
		public const string ActionScanRcvEnter = (string) "scan.rcv.enter";

		[Register ("ACTION_SCAN_RCV_MSG")]
		[System.Obsolete("deprecated")]
		public const string ActionScanRcvMsg = (string) "scan.rcv.message";

		[Register ("ACTION_SCAN_RESULT_BROADCAST")]
		public const string ActionScanResultBroadcast = (string) "android.talrilor.scan.action.RESULT_BROADCAST";

		[Register ("ACTION_SCAN_RESULT_INPUT")]
		public const string ActionScanResultInput = (string) "android.talrilor.scan.action.RESULT_INPUT";

		[Register ("ACTION_SCAN_SERVICE_CLOSE")]
		public const string ActionScanServiceClose = (string) "android.talrilor.scan.action.CLOSE";

		[Register ("ACTION_SCAN_SERVICE_ENABLE_SETTINGS")]
		public const string ActionScanServiceEnableSettings = (string) "android.talrilor.scan.action.ENABLE_SETTINGS";

		[Register ("ACTION_SCAN_SERVICE_EXIT_CAMERA_BY_HOME")]
		public const string ActionScanServiceExitCameraByHome = (string) "android.talrilor.scan.action.EXIT_CAMERA_BY_HOME";

		[Register ("ACTION_SCAN_SERVICE_EX_SETTINGS")]
		public const string ActionScanServiceExSettings = (string) "android.talrilor.scan.action.SERVICE_EX_SETTINGS";

		/// <summary>
		/// ACTION_SCAN_SERVICE_INIT_CLASS and ACTION_SCAN_SERVICE_INIT_PKG hold a receiver class
		/// name and a package name, not intent action strings.
		/// </summary>
		[Register ("ACTION_SCAN_SERVICE_INIT_CLASS")]
		public const string ActionScanServiceInitClass = (string) "android.talrilor.scanservices.receiver.ScanReceiver";

		[Register ("ACTION_SCAN_SERVICE_INIT_PKG")]
		public const string ActionScanServiceInitPkg = (string) "android.talrilor.scanservices";

		[Register ("ACTION_SCAN_SERVICE_INPUT_KEYBOARD")]
		public const string ActionScanServiceInputKeyboard = (string) "android.talrilor.scan.action.INPUT_KEYBOARD";

		[Register ("ACTION_SCAN_SERVICE_SETTINGS")]
		public const string ActionScanServiceSettings = (string) "android.talrilor.scan.action.SERVICE_SETTINGS";

		[Register ("ACTION_SCAN_SERVICE_START")]
		public const string ActionScanServiceStart = (string) "android.talrilor.scan.action.START";

		[Register ("ACTION_SCAN_SETTINGS")]
		[System.Obsolete("deprecated")]
		public const string ActionScanSettings = (string) "com.android.scan.Settings";

		[Register ("BARCODE_AIMID")]
		public const string BarcodeAimid = (string) "aimId";

		[Register ("BARCODE_AIM_MODIFIER")]
		public const string BarcodeAimModifier = (string) "aimModifier";

		/// <summary>
		/// The value is spelled "barocode"; it must match the key the service puts in the intent
		/// exactly, so it stays as written.
		/// </summary>
		[Register ("BARCODE_BYTE_DATA")]
		public const string BarcodeByteData = (string) "barocode";

		[Register ("BARCODE_DATA")]
		public const string BarcodeData = (string) "barcodeData";

		[Register ("BARCODE_DATA_LEN")]
		public const string BarcodeDataLen = (string) "length";

		[Register ("BARCODE_ID")]
		public const string BarcodeId = (string) "codeId";

		[Register ("BARCODE_TYPE")]
		public const string BarcodeType = (string) "barcodeType";

		/// <summary>
		/// END_MARK_*_MODE values choose the character appended after scanned data: 0 adds nothing,
		/// 1 adds '\n', 2 adds '\t'.
		/// </summary>
		[Register ("END_MARK_LINEFEEDS")]
		public const char EndMarkLinefeeds = '\n';

		[Register ("END_MARK_LINEFEEDS_MODE")]
		public const int EndMarkLinefeedsMode = (int) 1;

		[Register ("END_MARK_NONE_MODE")]
		public const int EndMarkNoneMode = (int) 0;

		[Register ("END_MARK_TABCHARACTER")]
		public const char EndMarkTabcharacter = '\t';

		[Register ("END_MARK_TABCHARACTER_MODE")]
		public const int EndMarkTabcharacterMode = (int) 2;

		[Register ("GEEK_BARCODE_BYTE_DATA")]
		public const string GeekBarcodeByteData = (string) "data";

		[Register ("INPUT_DATA")]
		public const string InputData = (string) "codestr";

		[Register ("INPUT_ENCODE_MODE")]
		public const string InputEncodeMode = (string) "codemode";

		[Register ("INPUT_KEY_MODE")]
		public const string InputKeyMode = (string) "keymode";

		[Register ("INPUT_OUTPUT_MODE")]
		public const string InputOutputMode = (string) "output";

		[Register ("LC_ACTION_SCREEN_OFF")]
		public const string LcActionScreenOff = (string) "android.intent.action.LC_SCREEN_OFF";

		[Register ("LC_ACTION_SCREEN_ON")]
		public const string LcActionScreenOn = (string) "android.intent.action.LC_SCREEN_ON";

		[Register ("SCAN_ENABLED")]
		public const string ScanEnabled = (string) "enabled";

		[Register ("SCAN_ENCODE_ASCII")]
		public const string ScanEncodeAscii = (string) "ASCII";

		[Register ("SCAN_ENCODE_GB18030")]
		public const string ScanEncodeGb18030 = (string) "GB18030";

		[Register ("SCAN_ENCODE_GB2312")]
		public const string ScanEncodeGb2312 = (string) "GB2312";

		[Register ("SCAN_ENCODE_GBK")]
		public const string ScanEncodeGbk = (string) "GBK";

		[Register ("SCAN_ENCODE_ISO88591")]
		public const string ScanEncodeIso88591 = (string) "ISO-8859-1";

		/// <summary>
		/// Encode mode numbers are not in list order: UTF-8 is 0, ASCII 1, GBK 2, GB2312 3, GB18030
		/// 4, UTF-16 5, ISO-8859-1 6. Each pairs with the SCAN_ENCODE_* name string of the same
		/// suffix.
		/// </summary>
		[Register ("SCAN_ENCODE_MODE_ASCII")]
		public const int ScanEncodeModeAscii = (int) 1;

		[Register ("SCAN_ENCODE_MODE_GB18030")]
		public const int ScanEncodeModeGb18030 = (int) 4;

		[Register ("SCAN_ENCODE_MODE_GB2312")]
		public const int ScanEncodeModeGb2312 = (int) 3;

		[Register ("SCAN_ENCODE_MODE_GBK")]
		public const int ScanEncodeModeGbk = (int) 2;

		[Register ("SCAN_ENCODE_MODE_ISO88591")]
		public const int ScanEncodeModeIso88591 = (int) 6;

		[Register ("SCAN_ENCODE_MODE_UTF16")]
		public const int ScanEncodeModeUtf16 = (int) 5;

		[Register ("SCAN_ENCODE_MODE_UTF8")]
		public const int ScanEncodeModeUtf8 = (int) 0;

		[Register ("SCAN_ENCODE_UTF16")]
		public const string ScanEncodeUtf16 = (string) "UTF-16";

		[Register ("SCAN_ENCODE_UTF8")]
		public const string ScanEncodeUtf8 = (string) "UTF-8";

		/// <summary>
		/// Output mode numbers range from 0 to 4: broadcast 0, input 1, keyboard 2, single input 3,
		/// clipboard 4.
		/// </summary>
		[Register ("SCAN_OUTPUTMODE_BROADCAST")]
		public const int ScanOutputmodeBroadcast = (int) 0;

		[Register ("SCAN_OUTPUTMODE_CLIPBOARD")]
		public const int ScanOutputmodeClipboard = (int) 4;

		[Register ("SCAN_OUTPUTMODE_INPUT")]
		public const int ScanOutputmodeInput = (int) 1;

		[Register ("SCAN_OUTPUTMODE_INPUT_SINGLE")]
		public const int ScanOutputmodeInputSingle = (int) 3;

		[Register ("SCAN_OUTPUTMODE_KEYBOARD")]
		public const int ScanOutputmodeKeyboard = (int) 2;

		[Register ("SCAN_PARAMETER_ID")]
		public const string ScanParameterId = (string) "paramID";

		[Register ("SCAN_PARAMETER_VALUE")]
		public const string ScanParameterValue = (string) "paramValue";

		[Register ("SCAN_SERVICE_CLOSE")]
		[System.Obsolete("deprecated")]
		public const string ScanServiceClose = (string) "scan.service.close";

		[Register ("SCAN_SERVICE_START")]
		[System.Obsolete("deprecated")]
		public const string ScanServiceStart = (string) "scan.service.startup";

		[Register ("SERVICE_BARCODE_BROADCAST_KEY")]
		public const string ServiceBarcodeBroadcastKey = (string) "barcodeBroadcastKey";

		[Register ("SERVICE_BARCODE_BROADCAST_NAME")]
		public const string ServiceBarcodeBroadcastName = (string) "barcodeBroadcastName";

		[Register ("SERVICE_BARCODE_DECODE_MODE")]
		public const string ServiceBarcodeDecodeMode = (string) "barcodeDecodeMode";

		[Register ("SERVICE_BARCODE_OUTPUT_MODE")]
		public const string ServiceBarcodeOutputMode = (string) "barcodeOutputMode";

		[Register ("SERVICE_END_CHAR")]
		public const string ServiceEndChar = (string) "endChar";

		[Register ("SERVICE_FILTER")]
		public const string ServiceFilter = (string) "filter";

		[Register ("SERVICE_INPUT_KEYBOARD")]
		public const string ServiceInputKeyboard = (string) "input_keyboard";

		[Register ("SERVICE_PREFIX")]
		public const string ServicePrefix = (string) "prefix";

		[Register ("SERVICE_SCAN_CONTINUE")]
		public const string ServiceScanContinue = (string) "scanContinue";

		[Register ("SERVICE_SCAN_HANDLE_KEY")]
		public const string ServiceScanHandleKey = (string) "handleKey";

		[Register ("SERVICE_SCAN_INTERVAL")]
		public const string ServiceScanInterval = (string) "interval";

		[Register ("SERVICE_SCAN_LIFT_TO_STOP")]
		public const string ServiceScanLiftToStop = (string) "liftToStop";

		[Register ("SERVICE_SCAN_MULTIPLE")]
		public const string ServiceScanMultiple = (string) "scanMultiple";

		/// <summary>
		/// The key "scanMultiplenNum" includes the extra "n"; it is matched as a literal string and
		/// must stay as written.
		/// </summary>
		[Register ("SERVICE_SCAN_MULTIPLE_NUM")]
		public const string ServiceScanMultipleNum = (string) "scanMultiplenNum";

		[Register ("SERVICE_SCAN_SAME_BARCODE")]
		public const string ServiceScanSameBarcode = (string) "scanSameBarcode";

		[Register ("SERVICE_SCAN_TIMEOUT")]
		public const string ServiceScanTimeout = (string) "scanTimeout";

		[Register ("SERVICE_SOUND")]
		public const string ServiceSound = (string) "sound";

		[Register ("SERVICE_SUFFIX")]
		public const string ServiceSuffix = (string) "suffix";

		[Register ("SERVICE_VIBRATE")]
		public const string ServiceVibrate = (string) "vibrate";

		/// <summary>
		/// SOUND_* has no zero value shown here; fail is 1 and duplicate is 2.
		/// </summary>
		[Register ("SOUND_DUPLICATE")]
		public const int SoundDuplicate = (int) 2;

		[Register ("SOUND_FAIL")]
		public const int SoundFail = (int) 1;

		/// <summary>
		/// TYPE_PARAMETER_VALUE and VALUE both equal "value", so an intent carrying both keys holds
		/// only one entry.
		/// </summary>
		[Register ("TYPE")]
		public const string Type = (string) "type";

		[Register ("TYPE_PARAMETER_NUMBER")]
		public const string TypeParameterNumber = (string) "number";

		[Register ("TYPE_PARAMETER_VALUE")]
		public const string TypeParameterValue = (string) "value";

		[Register ("VALUE")]
		public const string Value = (string) "value";
	}
}
