/*
 * Exposes the numeric constants of a Java scanner-decoder configuration API to C#, grouped into
 * nested classes that each mirror one nested Java class: engine IDs and kinds, lighting and OCR
 * modes, OCR templates, parameter IDs, postal configurations, symbology flag bits and symbology
 * IDs. Every value is a C# const int, so callers read it at compile time and never cross into Java
 * to get it; the Register attributes only record the matching Java names. Each class also carries
 * the JNI plumbing the Android runtime needs to wrap a Java instance of it: a lazily cached class
 * handle, the ThresholdClass and ThresholdType overrides, and an internal constructor that adopts
 * an existing reference. ParamID and PostalConfig also have a public no-argument constructor,
 * which allocates the Java object, binds its handle to the wrapper, then runs the Java
 * constructor.
 */
using System;
using Android.Runtime;

namespace Android.Talrilor.Scan.Configuration {


	/// <summary>
	/// Register binds this class to the named Java class. DoNotGenerateAcw=true tells the
	/// Xamarin.Android build to emit no Java callable wrapper, because this type only wraps a Java
	/// class that already exists. The class is sealed and its only constructor is internal, so it
	/// cannot be subclassed or created from outside the assembly; the runtime uses that constructor
	/// to wrap instances that Java hands back.
	/// </summary>
	[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues", DoNotGenerateAcw=true)]
	public sealed class DecoderConfigValues : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference. It starts as IntPtr.Zero and is filled on the first read
		/// of class_ref. The new modifier gives this class its own cache, kept apart from any
		/// static of the same name in the base type, so one class never reuses another class's
		/// handle.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// FindClass with a ref field does the JNI lookup only while the field is still
				// zero and stores the result there. Later reads return the cached handle with no
				// new lookup. A missing or misspelled Java class therefore fails on the first read
				// of this property, not when the managed type loads.
				return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java.Lang.Object consults this pair of overrides when it dispatches calls into Java, to
		/// tell whether the object is exactly this class. Returning class_ref means the class
		/// lookup runs at most once, however often the base asks.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Must name the same type that class_ref resolves to in Java. If either side is renamed,
		/// update both so the pair stays matched.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (DecoderConfigValues); }
		}

		/// <summary>
		/// Adopts an existing Java object. javaReference is its JNI handle, and transfer says
		/// whether this wrapper takes the reference over (TransferLocalRef lets the base keep its
		/// own reference and release the local one) or only borrows it (DoNotTransfer). The base
		/// constructor does all the binding, so the body is empty.
		/// </summary>
		internal DecoderConfigValues (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Engine model identifiers, where None is 0 and Unknown is -1. The values do not follow
		/// the declaration order: ImagerN5603Engine is 12, ImagerN5600Engine is 13 and
		/// ImagerN3601Engine is 16. Compare against the named constants rather than assuming ranges
		/// or ordering.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$EngineID", DoNotGenerateAcw=true)]
		public sealed class EngineID : global::Java.Lang.Object {

			/// <summary>
			/// An Obsolete constant still compiles and keeps its value, but every reference to it
			/// raises compiler warning CS0618 with the text "deprecated". The same holds for each
			/// Obsolete constant in this file.
			/// </summary>
			[global::Android.Runtime.Register ("IMAGER_4200_ENGINE")]
			[System.Obsolete ("deprecated")]
			public const int Imager4200Engine = (int) 1;

			[global::Android.Runtime.Register ("IMAGER_IT4000_ENGINE")]
			[System.Obsolete ("deprecated")]
			public const int ImagerIt4000Engine = (int) 5;

			[global::Android.Runtime.Register ("IMAGER_IT4100_ENGINE")]
			[System.Obsolete ("deprecated")]
			public const int ImagerIt4100Engine = (int) 6;

			[global::Android.Runtime.Register ("IMAGER_IT4300_ENGINE")]
			[System.Obsolete ("deprecated")]
			public const int ImagerIt4300Engine = (int) 7;

			[global::Android.Runtime.Register ("IMAGER_IT5100_ENGINE")]
			public const int ImagerIt5100Engine = (int) 8;

			[global::Android.Runtime.Register ("IMAGER_IT5300_ENGINE")]
			public const int ImagerIt5300Engine = (int) 9;

			[global::Android.Runtime.Register ("IMAGER_N3601_ENGINE")]
			public const int ImagerN3601Engine = (int) 16;

			[global::Android.Runtime.Register ("IMAGER_N5600_ENGINE")]
			public const int ImagerN5600Engine = (int) 13;

			[global::Android.Runtime.Register ("IMAGER_N5603_ENGINE")]
			public const int ImagerN5603Engine = (int) 12;

			[global::Android.Runtime.Register ("IMAGER_N6700_ENGINE")]
			public const int ImagerN6700Engine = (int) 17;

			[global::Android.Runtime.Register ("IMAGER_N6703_ENGINE")]
			public const int ImagerN6703Engine = (int) 18;

			[global::Android.Runtime.Register ("LASER_SE1200_ENGINE")]
			[System.Obsolete ("deprecated")]
			public const int LaserSe1200Engine = (int) 2;

			[global::Android.Runtime.Register ("LASER_SE1223_ENGINE")]
			[System.Obsolete ("deprecated")]
			public const int LaserSe1223Engine = (int) 3;

			/// <summary>
			/// Zero is None, so an int field left at its default reads as "no engine" rather than
			/// as a real model.
			/// </summary>
			[global::Android.Runtime.Register ("NONE")]
			public const int None = (int) 0;

			/// <summary>
			/// The only negative engine ID. It stays distinct from None, so code can tell an engine
			/// that could not be identified from no engine at all.
			/// </summary>
			[global::Android.Runtime.Register ("UNKNOWN")]
			public const int Unknown = (int) -1;

			/// <summary>
			/// This nested class keeps its own handle cache, separate from the outer class and its
			/// siblings, so each one resolves only its own Java class.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					// The $ is the JNI spelling of a nested Java class, so the path must keep it
					// exactly.
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$EngineID", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (EngineID); } }

			/// <summary>
			/// Only the runtime uses this constructor, to wrap an EngineID object that Java
			/// returns. The constants themselves need no instance.
			/// </summary>
			internal EngineID (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Broad engine kinds, with the same convention as EngineID: None is 0 and Unknown is -1.
		/// These numbers form a separate space. Imager here is 1, and so is
		/// EngineID.Imager4200Engine, so never compare an EngineType value against EngineID
		/// constants.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$EngineType", DoNotGenerateAcw=true)]
		public sealed class EngineType : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("IMAGER")]
			public const int Imager = (int) 1;

			[global::Android.Runtime.Register ("LASER")]
			public const int Laser = (int) 2;

			/// <summary>
			/// Zero again means "none", so an uninitialized engine-kind int reads as no engine
			/// rather than as Imager or Laser.
			/// </summary>
			[global::Android.Runtime.Register ("NONE")]
			public const int None = (int) 0;

			[global::Android.Runtime.Register ("UNKNOWN")]
			public const int Unknown = (int) -1;

			/// <summary>
			/// Per-class cache, filled on first use by the class_ref getter below, the same way as
			/// in the other nested classes.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$EngineType", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (EngineType); } }

			/// <summary>
			/// Only the runtime calls this, when it wraps an EngineType object passed from Java.
			/// </summary>
			internal EngineType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Lighting choices numbered 0 through 4. The constants are declared in alphabetical order
		/// of their Java names, not in order of value. Numerically, IllumAimOn (3) equals AimerOnly
		/// | IllumOnly (1 | 2).
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$LightsMode", DoNotGenerateAcw=true)]
		public sealed class LightsMode : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("AIMER_ONLY")]
			public const int AimerOnly = (int) 1;

			[global::Android.Runtime.Register ("CONCURRENT")]
			public const int Concurrent = (int) 4;

			/// <summary>
			/// Zero, so an int left at its default selects this mode.
			/// </summary>
			[global::Android.Runtime.Register ("ILLUM_AIM_OFF")]
			public const int IllumAimOff = (int) 0;

			[global::Android.Runtime.Register ("ILLUM_AIM_ON")]
			public const int IllumAimOn = (int) 3;

			[global::Android.Runtime.Register ("ILLUM_ONLY")]
			public const int IllumOnly = (int) 2;

			/// <summary>
			/// Cache for the LightsMode Java class handle, kept separate from the ParamID constant
			/// that shares the name LightsMode.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$LightsMode", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (LightsMode); } }

			/// <summary>
			/// Runtime-only wrapping constructor, as in the sibling classes.
			/// </summary>
			internal LightsMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// OCR video modes. OcrOff is 0, so an unset value means OCR is off. Numerically, OcrBoth
		/// (3) equals OcrNormalVideo | OcrInverse (1 | 2).
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$OCRMode", DoNotGenerateAcw=true)]
		public sealed class OCRMode : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("OCR_BOTH")]
			public const int OcrBoth = (int) 3;

			[global::Android.Runtime.Register ("OCR_INVERSE")]
			public const int OcrInverse = (int) 2;

			[global::Android.Runtime.Register ("OCR_NORMAL_VIDEO")]
			public const int OcrNormalVideo = (int) 1;

			/// <summary>
			/// The zero member, matched by any int that was never assigned.
			/// </summary>
			[global::Android.Runtime.Register ("OCR_OFF")]
			public const int OcrOff = (int) 0;

			/// <summary>
			/// Cache for this Java class's handle, read through class_ref.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$OCRMode", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (OCRMode); } }

			/// <summary>
			/// Runtime-only wrapping constructor.
			/// </summary>
			internal OCRMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Each template value is a distinct power of two (1, 2, 4, 8, 16), so several fit in one
		/// int without colliding. For example, Passport | Isbn is 6, and (6 &amp; Isbn) != 0
		/// detects Isbn. There is no zero member, so an unset value matches no template.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$OCRTemplate", DoNotGenerateAcw=true)]
		public sealed class OCRTemplate : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("ISBN")]
			public const int Isbn = (int) 4;

			[global::Android.Runtime.Register ("MICRE13B")]
			public const int Micre13b = (int) 16;

			[global::Android.Runtime.Register ("PASSPORT")]
			public const int Passport = (int) 2;

			[global::Android.Runtime.Register ("PRICE_FIELD")]
			public const int PriceField = (int) 8;

			[global::Android.Runtime.Register ("USER")]
			public const int User = (int) 1;

			/// <summary>
			/// Per-class handle cache, read through class_ref.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$OCRTemplate", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (OCRTemplate); } }

			/// <summary>
			/// Runtime-only wrapping constructor.
			/// </summary>
			internal OCRTemplate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Parameter IDs in one int space. The settings of one symbology usually sit together in a
		/// block, such as Code39 at 230–238 and Aztec at 690–692. Offsets inside a block are not
		/// uniform: Aztec's MinLen and MaxLen are 691 and 692, Telepen's are 382 and 383, and Micro
		/// QR's are 902 and 903. Look up each constant instead of computing it from an enable ID.
		/// Unlike most sibling classes, this one has a public constructor.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$ParamID", DoNotGenerateAcw=true)]
		public sealed class ParamID : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("AIM_ENABLE")]
			public const int AimEnable = (int) 910;

			[global::Android.Runtime.Register ("AIM_MODE")]
			public const int AimMode = (int) 110;

			[global::Android.Runtime.Register ("ALL_1D_SET")]
			public const int All1dSet = (int) 115;

			[global::Android.Runtime.Register ("ALL_2D_SET")]
			public const int All2dSet = (int) 116;

			[global::Android.Runtime.Register ("AUSPOST_ALPHANUMERIC_C_TABLE")]
			public const int AuspostAlphanumericCTable = (int) 474;

			[global::Android.Runtime.Register ("AUSPOST_BAR_OUTPUT_ENBLE")]
			public const int AuspostBarOutputEnble = (int) 471;

			[global::Android.Runtime.Register ("AUSPOST_COMBINATION_N_AND_C_TABLES")]
			public const int AuspostCombinationNAndCTables = (int) 475;

			[global::Android.Runtime.Register ("AUSPOST_ENABLE")]
			public const int AuspostEnable = (int) 470;

			[global::Android.Runtime.Register ("AUSPOST_INTERPRET_MODE")]
			public const int AuspostInterpretMode = (int) 472;

			[global::Android.Runtime.Register ("AUSPOST_NUMERIC_N_TABLE")]
			public const int AuspostNumericNTable = (int) 473;

			[global::Android.Runtime.Register ("AZTEC_ENABLE")]
			public const int AztecEnable = (int) 690;

			[global::Android.Runtime.Register ("AZTEC_MAX_LEN")]
			public const int AztecMaxLen = (int) 692;

			[global::Android.Runtime.Register ("AZTEC_MIN_LEN")]
			public const int AztecMinLen = (int) 691;

			[global::Android.Runtime.Register ("BPO_ENABLE")]
			public const int BpoEnable = (int) 468;

			[global::Android.Runtime.Register ("CANPOST_ENABLE")]
			public const int CanpostEnable = (int) 469;

			[global::Android.Runtime.Register ("CHINAPOST_ENABLE")]
			public const int ChinapostEnable = (int) 440;

			[global::Android.Runtime.Register ("CHINAPOST_MAX_LEN")]
			public const int ChinapostMaxLen = (int) 442;

			[global::Android.Runtime.Register ("CHINAPOST_MIN_LEN")]
			public const int ChinapostMinLen = (int) 441;

			[global::Android.Runtime.Register ("CODABAR_CHECK_ENABLE")]
			public const int CodabarCheckEnable = (int) 201;

			[global::Android.Runtime.Register ("CODABAR_CHECK_OUTPUT")]
			public const int CodabarCheckOutput = (int) 207;

			[global::Android.Runtime.Register ("CODABAR_CHECK_SEND")]
			public const int CodabarCheckSend = (int) 202;

			[global::Android.Runtime.Register ("CODABAR_CONCATENATE")]
			public const int CodabarConcatenate = (int) 204;

			[global::Android.Runtime.Register ("CODABAR_ENABLE")]
			public const int CodabarEnable = (int) 200;

			[global::Android.Runtime.Register ("CODABAR_MAX_LEN")]
			public const int CodabarMaxLen = (int) 206;

			[global::Android.Runtime.Register ("CODABAR_MIN_LEN")]
			public const int CodabarMinLen = (int) 205;

			[global::Android.Runtime.Register ("CODABAR_START_STOP_SEND")]
			public const int CodabarStartStopSend = (int) 203;

			[global::Android.Runtime.Register ("CODABLOCK_ENABLE")]
			public const int CodablockEnable = (int) 700;

			[global::Android.Runtime.Register ("CODABLOCK_MAX_LEN")]
			public const int CodablockMaxLen = (int) 702;

			[global::Android.Runtime.Register ("CODABLOCK_MIN_LEN")]
			public const int CodablockMinLen = (int) 701;

			[global::Android.Runtime.Register ("CODE11_CHECK_ENABLE")]
			public const int Code11CheckEnable = (int) 211;

			[global::Android.Runtime.Register ("CODE11_CHECK_SEND")]
			public const int Code11CheckSend = (int) 214;

			[global::Android.Runtime.Register ("CODE11_ENABLE")]
			public const int Code11Enable = (int) 210;

			[global::Android.Runtime.Register ("CODE11_MAX_LEN")]
			public const int Code11MaxLen = (int) 213;

			[global::Android.Runtime.Register ("CODE11_MIN_LEN")]
			public const int Code11MinLen = (int) 212;

			[global::Android.Runtime.Register ("CODE128_ENABLE")]
			public const int Code128Enable = (int) 250;

			[global::Android.Runtime.Register ("CODE128_MAX_LEN")]
			public const int Code128MaxLen = (int) 252;

			[global::Android.Runtime.Register ("CODE128_MIN_LEN")]
			public const int Code128MinLen = (int) 251;

			[global::Android.Runtime.Register ("CODE32_ENABLE")]
			public const int Code32Enable = (int) 220;

			[global::Android.Runtime.Register ("CODE39_APPEND_ENABLE")]
			public const int Code39AppendEnable = (int) 234;

			[global::Android.Runtime.Register ("CODE39_CHECK_ENABLE")]
			public const int Code39CheckEnable = (int) 231;

			[global::Android.Runtime.Register ("CODE39_CHECK_OUTPUT")]
			public const int Code39CheckOutput = (int) 238;

			[global::Android.Runtime.Register ("CODE39_CHECK_SEND")]
			public const int Code39CheckSend = (int) 232;

			[global::Android.Runtime.Register ("CODE39_ENABLE")]
			public const int Code39Enable = (int) 230;

			[global::Android.Runtime.Register ("CODE39_FULL_ASCII")]
			public const int Code39FullAscii = (int) 235;

			[global::Android.Runtime.Register ("CODE39_MAX_LEN")]
			public const int Code39MaxLen = (int) 237;

			[global::Android.Runtime.Register ("CODE39_MIN_LEN")]
			public const int Code39MinLen = (int) 236;

			[global::Android.Runtime.Register ("CODE39_START_STOP_SEND")]
			public const int Code39StartStopSend = (int) 233;

			[global::Android.Runtime.Register ("CODE93_CHECK_OUTPUT")]
			public const int Code93CheckOutput = (int) 243;

			[global::Android.Runtime.Register ("CODE93_ENABLE")]
			public const int Code93Enable = (int) 240;

			[global::Android.Runtime.Register ("CODE93_MAX_LEN")]
			public const int Code93MaxLen = (int) 242;

			[global::Android.Runtime.Register ("CODE93_MIN_LEN")]
			public const int Code93MinLen = (int) 241;

			[global::Android.Runtime.Register ("COMPOSITE_ENABLE")]
			public const int CompositeEnable = (int) 310;

			[global::Android.Runtime.Register ("COMPOSITE_MAX_LEN")]
			public const int CompositeMaxLen = (int) 313;

			[global::Android.Runtime.Register ("COMPOSITE_MIN_LEN")]
			public const int CompositeMinLen = (int) 312;

			[global::Android.Runtime.Register ("COMPOSITE_UPC")]
			public const int CompositeUpc = (int) 311;

			[global::Android.Runtime.Register ("COUPONCODE_ENABLE")]
			public const int CouponcodeEnable = (int) 370;

			[global::Android.Runtime.Register ("DATAMATRIX_ENABLE")]
			public const int DatamatrixEnable = (int) 710;

			[global::Android.Runtime.Register ("DATAMATRIX_INVERSE")]
			public const int DatamatrixInverse = (int) 713;

			[global::Android.Runtime.Register ("DATAMATRIX_MAX_LEN")]
			public const int DatamatrixMaxLen = (int) 712;

			[global::Android.Runtime.Register ("DATAMATRIX_MIN_LEN")]
			public const int DatamatrixMinLen = (int) 711;

			[global::Android.Runtime.Register ("DATAMATRIX_MIRROR")]
			public const int DatamatrixMirror = (int) 715;

			[global::Android.Runtime.Register ("DATAMATRIX_RECTCODE")]
			public const int DatamatrixRectcode = (int) 714;

			/// <summary>
			/// The decode window takes six IDs in a row: enable 130, mode 131, then one coordinate
			/// each at 132–135. Setting coordinates without the enable ID leaves the window itself
			/// unchanged in this int space.
			/// </summary>
			[global::Android.Runtime.Register ("DECODE_WINDOW_ENABLE")]
			public const int DecodeWindowEnable = (int) 130;

			[global::Android.Runtime.Register ("DECODE_WINDOW_LEFTX")]
			public const int DecodeWindowLeftx = (int) 132;

			[global::Android.Runtime.Register ("DECODE_WINDOW_LEFTY")]
			public const int DecodeWindowLefty = (int) 133;

			[global::Android.Runtime.Register ("DECODE_WINDOW_MODE")]
			public const int DecodeWindowMode = (int) 131;

			[global::Android.Runtime.Register ("DECODE_WINDOW_RIGHTX")]
			public const int DecodeWindowRightx = (int) 134;

			[global::Android.Runtime.Register ("DECODE_WINDOW_RIGHTY")]
			public const int DecodeWindowRighty = (int) 135;

			[global::Android.Runtime.Register ("DIGIMARC_COMPATIBLE_ENABLE")]
			public const int DigimarcCompatibleEnable = (int) 811;

			[global::Android.Runtime.Register ("DIGIMARC_ENABLE")]
			public const int DigimarcEnable = (int) 810;

			[global::Android.Runtime.Register ("DIGIMARC_ENHANCED_ENABLE")]
			public const int DigimarcEnhancedEnable = (int) 812;

			[global::Android.Runtime.Register ("DIGIMARC_MODE_ENABLE")]
			public const int DigimarcModeEnable = (int) 815;

			[global::Android.Runtime.Register ("DIGIMARC_NATIVE_ENABLE")]
			public const int DigimarcNativeEnable = (int) 813;

			[global::Android.Runtime.Register ("DIGIMARC_PAYLOAD_ENABLE")]
			public const int DigimarcPayloadEnable = (int) 814;

			[global::Android.Runtime.Register ("DOTCODE_ENABLE")]
			public const int DotcodeEnable = (int) 770;

			[global::Android.Runtime.Register ("DUTCHPOST_ENABLE")]
			public const int DutchpostEnable = (int) 464;

			/// <summary>
			/// EAN-13, EAN-8, UPC-A and UPC-E each have separate addenda IDs (2-digit, 5-digit,
			/// required, separator) at different values. EAN-13 uses 272–275 and EAN-8 uses
			/// 262–265, so an addenda setting for one symbology does not carry over to another.
			/// </summary>
			[global::Android.Runtime.Register ("EAN13_2_DIGIT_ADDENDA")]
			public const int Ean132DigitAddenda = (int) 273;

			[global::Android.Runtime.Register ("EAN13_5_DIGIT_ADDENDA")]
			public const int Ean135DigitAddenda = (int) 274;

			[global::Android.Runtime.Register ("EAN13_ADDENDA_REQUIRED")]
			public const int Ean13AddendaRequired = (int) 275;

			[global::Android.Runtime.Register ("EAN13_ADDENDA_SEPARATOR")]
			public const int Ean13AddendaSeparator = (int) 272;

			[global::Android.Runtime.Register ("EAN13_CHECK_SEND")]
			public const int Ean13CheckSend = (int) 271;

			[global::Android.Runtime.Register ("EAN13_ENABLE")]
			public const int Ean13Enable = (int) 270;

			[global::Android.Runtime.Register ("EAN8_2_DIGIT_ADDENDA")]
			public const int Ean82DigitAddenda = (int) 263;

			[global::Android.Runtime.Register ("EAN8_5_DIGIT_ADDENDA")]
			public const int Ean85DigitAddenda = (int) 264;

			[global::Android.Runtime.Register ("EAN8_ADDENDA_REQUIRED")]
			public const int Ean8AddendaRequired = (int) 265;

			[global::Android.Runtime.Register ("EAN8_ADDENDA_SEPARATOR")]
			public const int Ean8AddendaSeparator = (int) 262;

			[global::Android.Runtime.Register ("EAN8_CHECK_SEND")]
			public const int Ean8CheckSend = (int) 261;

			[global::Android.Runtime.Register ("EAN8_ENABLE")]
			public const int Ean8Enable = (int) 260;

			[global::Android.Runtime.Register ("EAN8_EXPAND_TO_EAN13")]
			public const int Ean8ExpandToEan13 = (int) 266;

			[global::Android.Runtime.Register ("EAN8_MAX_LEN")]
			public const int Ean8MaxLen = (int) 268;

			[global::Android.Runtime.Register ("EAN8_MIN_LEN")]
			public const int Ean8MinLen = (int) 267;

			[global::Android.Runtime.Register ("EXPOSURE_MODE")]
			public const int ExposureMode = (int) 113;

			[global::Android.Runtime.Register ("GRIDMATRIX_ENABLE")]
			public const int GridmatrixEnable = (int) 780;

			[global::Android.Runtime.Register ("GRIDMATRIX_MAX_LEN")]
			public const int GridmatrixMaxLen = (int) 782;

			[global::Android.Runtime.Register ("GRIDMATRIX_MIN_LEN")]
			public const int GridmatrixMinLen = (int) 781;

			[global::Android.Runtime.Register ("GS1_128_ENABLE")]
			public const int Gs1128Enable = (int) 390;

			[global::Android.Runtime.Register ("GS1_128_MAX_LEN")]
			public const int Gs1128MaxLen = (int) 392;

			[global::Android.Runtime.Register ("GS1_128_MIN_LEN")]
			public const int Gs1128MinLen = (int) 391;

			[global::Android.Runtime.Register ("HANXIN_ENABLE")]
			public const int HanxinEnable = (int) 760;

			[global::Android.Runtime.Register ("HANXIN_MAX_LEN")]
			public const int HanxinMaxLen = (int) 762;

			[global::Android.Runtime.Register ("HANXIN_MIN_LEN")]
			public const int HanxinMinLen = (int) 761;

			[global::Android.Runtime.Register ("HK25_ENABLE")]
			public const int Hk25Enable = (int) 920;

			[global::Android.Runtime.Register ("IATA25_ENABLE")]
			public const int Iata25Enable = (int) 340;

			[global::Android.Runtime.Register ("IATA25_MAX_LEN")]
			public const int Iata25MaxLen = (int) 342;

			[global::Android.Runtime.Register ("IATA25_MIN_LEN")]
			public const int Iata25MinLen = (int) 341;

			[global::Android.Runtime.Register ("IDTAG_ENABLE")]
			public const int IdtagEnable = (int) 467;

			[global::Android.Runtime.Register ("INDUSTRIAL25_CHECK_OUTPUT")]
			public const int Industrial25CheckOutput = (int) 891;

			[global::Android.Runtime.Register ("INDUSTRIAL25_ENABLE")]
			public const int Industrial25Enable = (int) 890;

			[global::Android.Runtime.Register ("INT25_CHECK_ENABLE")]
			public const int Int25CheckEnable = (int) 321;

			[global::Android.Runtime.Register ("INT25_CHECK_OUTPUT")]
			public const int Int25CheckOutput = (int) 325;

			[global::Android.Runtime.Register ("INT25_CHECK_SEND")]
			public const int Int25CheckSend = (int) 322;

			[global::Android.Runtime.Register ("INT25_ENABLE")]
			public const int Int25Enable = (int) 320;

			[global::Android.Runtime.Register ("INT25_MAX_LEN")]
			public const int Int25MaxLen = (int) 324;

			[global::Android.Runtime.Register ("INT25_MIN_LEN")]
			public const int Int25MinLen = (int) 323;

			[global::Android.Runtime.Register ("INT25_OUTPUT_PRE_ZERO")]
			public const int Int25OutputPreZero = (int) 326;

			[global::Android.Runtime.Register ("INVERSE_VIDEO")]
			public const int InverseVideo = (int) 119;

			[global::Android.Runtime.Register ("ISBN_CHOOSE_FORMAT")]
			public const int IsbnChooseFormat = (int) 851;

			[global::Android.Runtime.Register ("ISBN_ENABLE")]
			public const int IsbnEnable = (int) 850;

			[global::Android.Runtime.Register ("ISBT_ENABLE")]
			public const int IsbtEnable = (int) 400;

			[global::Android.Runtime.Register ("ISSN_ENABLE")]
			public const int IssnEnable = (int) 845;

			[global::Android.Runtime.Register ("ITF14_ENABLE")]
			public const int Itf14Enable = (int) 865;

			[global::Android.Runtime.Register ("ITF6_ENABLE")]
			public const int Itf6Enable = (int) 860;

			[global::Android.Runtime.Register ("JAPOST_ENABLE")]
			public const int JapostEnable = (int) 462;

			[global::Android.Runtime.Register ("KOREAPOST_ENABLE")]
			public const int KoreapostEnable = (int) 450;

			[global::Android.Runtime.Register ("KOREAPOST_MAX_LEN")]
			public const int KoreapostMaxLen = (int) 452;

			[global::Android.Runtime.Register ("KOREAPOST_MIN_LEN")]
			public const int KoreapostMinLen = (int) 451;

			/// <summary>
			/// LED_MODE (111) has the same number as SymbologyID.DecodeWindow. Ints from the two
			/// classes carry no tag saying which class they came from.
			/// </summary>
			[global::Android.Runtime.Register ("LED_MODE")]
			public const int LedMode = (int) 111;

			/// <summary>
			/// Inside ParamID, this const hides the nested class DecoderConfigValues.LightsMode of
			/// the same name. Code written within ParamID must therefore spell out
			/// DecoderConfigValues.LightsMode to reach that class's constants.
			/// </summary>
			[global::Android.Runtime.Register ("LIGHTS_MODE")]
			public const int LightsMode = (int) 112;

			[global::Android.Runtime.Register ("MATRIX25_CHECK_OUTPUT")]
			public const int Matrix25CheckOutput = (int) 353;

			[global::Android.Runtime.Register ("MATRIX25_ENABLE")]
			public const int Matrix25Enable = (int) 350;

			[global::Android.Runtime.Register ("MATRIX25_MAX_LEN")]
			public const int Matrix25MaxLen = (int) 352;

			[global::Android.Runtime.Register ("MATRIX25_MIN_LEN")]
			public const int Matrix25MinLen = (int) 351;

			[global::Android.Runtime.Register ("MAXICODE_ENABLE")]
			public const int MaxicodeEnable = (int) 720;

			[global::Android.Runtime.Register ("MAXICODE_MAX_LEN")]
			public const int MaxicodeMaxLen = (int) 722;

			[global::Android.Runtime.Register ("MAXICODE_MIN_LEN")]
			public const int MaxicodeMinLen = (int) 721;

			[global::Android.Runtime.Register ("MICROPDF_ENABLE")]
			public const int MicropdfEnable = (int) 730;

			[global::Android.Runtime.Register ("MICROPDF_MAX_LEN")]
			public const int MicropdfMaxLen = (int) 732;

			[global::Android.Runtime.Register ("MICROPDF_MIN_LEN")]
			public const int MicropdfMinLen = (int) 731;

			[global::Android.Runtime.Register ("MICRO_QR_ENABLE")]
			public const int MicroQrEnable = (int) 900;

			[global::Android.Runtime.Register ("MICRO_QR_MAX_LEN")]
			public const int MicroQrMaxLen = (int) 903;

			[global::Android.Runtime.Register ("MICRO_QR_MIN_LEN")]
			public const int MicroQrMinLen = (int) 902;

			[global::Android.Runtime.Register ("MICRO_QR_MIRROR")]
			public const int MicroQrMirror = (int) 901;

			[global::Android.Runtime.Register ("MSI_CHECK_SEND")]
			public const int MsiCheckSend = (int) 421;

			[global::Android.Runtime.Register ("MSI_ENABLE")]
			public const int MsiEnable = (int) 420;

			[global::Android.Runtime.Register ("MSI_MAX_LEN")]
			public const int MsiMaxLen = (int) 423;

			[global::Android.Runtime.Register ("MSI_MIN_LEN")]
			public const int MsiMinLen = (int) 422;

			[global::Android.Runtime.Register ("OCR_ENABLE")]
			public const int OcrEnable = (int) 820;

			[global::Android.Runtime.Register ("OCR_MODE")]
			public const int OcrMode = (int) 821;

			[global::Android.Runtime.Register ("OCR_TEMPLATE")]
			public const int OcrTemplate = (int) 822;

			[global::Android.Runtime.Register ("OCR_USER_TEMPLATE")]
			public const int OcrUserTemplate = (int) 823;

			[global::Android.Runtime.Register ("PDF417_ENABLE")]
			public const int Pdf417Enable = (int) 740;

			[global::Android.Runtime.Register ("PDF417_MAX_LEN")]
			public const int Pdf417MaxLen = (int) 742;

			[global::Android.Runtime.Register ("PDF417_MIN_LEN")]
			public const int Pdf417MinLen = (int) 741;

			[global::Android.Runtime.Register ("PHAMACODE_ENABLE")]
			public const int PhamacodeEnable = (int) 930;

			[global::Android.Runtime.Register ("PHAMACODE_MAX_LEN")]
			public const int PhamacodeMaxLen = (int) 932;

			[global::Android.Runtime.Register ("PHAMACODE_MIN_LEN")]
			public const int PhamacodeMinLen = (int) 931;

			[global::Android.Runtime.Register ("PLANET_ENABLE")]
			public const int PlanetEnable = (int) 463;

			[global::Android.Runtime.Register ("PLESSEY_CHECK_OUTPUT")]
			public const int PlesseyCheckOutput = (int) 871;

			[global::Android.Runtime.Register ("PLESSEY_ENABLE")]
			public const int PlesseyEnable = (int) 870;

			[global::Android.Runtime.Register ("POSTALS_ENABLE")]
			public const int PostalsEnable = (int) 800;

			[global::Android.Runtime.Register ("POSTALS_MAX_LEN")]
			public const int PostalsMaxLen = (int) 802;

			[global::Android.Runtime.Register ("POSTALS_MIN_LEN")]
			public const int PostalsMinLen = (int) 801;

			[global::Android.Runtime.Register ("POSTAL_SYM_CONFIG")]
			public const int PostalSymConfig = (int) 117;

			[global::Android.Runtime.Register ("POSTNET_CHECK_SEND")]
			public const int PostnetCheckSend = (int) 461;

			[global::Android.Runtime.Register ("POSTNET_ENABLE")]
			public const int PostnetEnable = (int) 460;

			[global::Android.Runtime.Register ("QR_ENABLE")]
			public const int QrEnable = (int) 750;

			[global::Android.Runtime.Register ("QR_MAX_LEN")]
			public const int QrMaxLen = (int) 752;

			[global::Android.Runtime.Register ("QR_MIN_LEN")]
			public const int QrMinLen = (int) 751;

			[global::Android.Runtime.Register ("RSS14_ENABLE")]
			public const int Rss14Enable = (int) 830;

			[global::Android.Runtime.Register ("RSS14_OUTPUT_AI")]
			public const int Rss14OutputAi = (int) 831;

			[global::Android.Runtime.Register ("RSSEXPAND_ENABLE")]
			public const int RssexpandEnable = (int) 840;

			/// <summary>
			/// RSS has two sets of IDs here: 410–414 and 830–840. They are distinct numbers, and
			/// nothing in this class makes one set an alias of the other.
			/// </summary>
			[global::Android.Runtime.Register ("RSS_ENABLE")]
			public const int RssEnable = (int) 410;

			[global::Android.Runtime.Register ("RSS_EXPANDED_ENABLE")]
			public const int RssExpandedEnable = (int) 412;

			[global::Android.Runtime.Register ("RSS_LIMITED_ENABLE")]
			public const int RssLimitedEnable = (int) 411;

			[global::Android.Runtime.Register ("RSS_MAX_LEN")]
			public const int RssMaxLen = (int) 414;

			[global::Android.Runtime.Register ("RSS_MIN_LEN")]
			public const int RssMinLen = (int) 413;

			[global::Android.Runtime.Register ("RSSlIMITED_ENABLE")]
			public const int RSSlIMITEDENABLE = (int) 835;

			[global::Android.Runtime.Register ("RSSlIMITED_OUTPUT_AI")]
			public const int RSSlIMITEDOUTPUTAI = (int) 836;

			[global::Android.Runtime.Register ("SENSITIVITY")]
			public const int Sensitivity = (int) 118;

			[global::Android.Runtime.Register ("STANDARD25_CHECK_OUTPUT")]
			public const int Standard25CheckOutput = (int) 881;

			[global::Android.Runtime.Register ("STANDARD25_ENABLE")]
			public const int Standard25Enable = (int) 880;

			[global::Android.Runtime.Register ("STRT25_ENABLE")]
			public const int Strt25Enable = (int) 790;

			[global::Android.Runtime.Register ("STRT25_MAX_LEN")]
			public const int Strt25MaxLen = (int) 792;

			[global::Android.Runtime.Register ("STRT25_MIN_LEN")]
			public const int Strt25MinLen = (int) 791;

			/// <summary>
			/// ParamID.SymAll is 114, which differs from SymbologyID.SymAll (100) and from
			/// SymAllEnable (1000). Mixing them up passes a valid-looking int that means something
			/// else.
			/// </summary>
			[global::Android.Runtime.Register ("SYM_ALL")]
			public const int SymAll = (int) 114;

			[global::Android.Runtime.Register ("SYM_ALL_ENABLE")]
			public const int SymAllEnable = (int) 1000;

			[global::Android.Runtime.Register ("TELEPEN_ENABLE")]
			public const int TelepenEnable = (int) 380;

			[global::Android.Runtime.Register ("TELEPEN_MAX_LEN")]
			public const int TelepenMaxLen = (int) 383;

			[global::Android.Runtime.Register ("TELEPEN_MIN_LEN")]
			public const int TelepenMinLen = (int) 382;

			[global::Android.Runtime.Register ("TELEPEN_OLD_STYLE")]
			public const int TelepenOldStyle = (int) 381;

			[global::Android.Runtime.Register ("TLCODE39_ENABLE")]
			public const int Tlcode39Enable = (int) 360;

			[global::Android.Runtime.Register ("TRIOPTIC_ENABLE")]
			public const int TriopticEnable = (int) 430;

			[global::Android.Runtime.Register ("UPCA_2_DIGIT_ADDENDA")]
			public const int Upca2DigitAddenda = (int) 284;

			[global::Android.Runtime.Register ("UPCA_5_DIGIT_ADDENDA")]
			public const int Upca5DigitAddenda = (int) 285;

			[global::Android.Runtime.Register ("UPCA_ADDENDA_REQUIRED")]
			public const int UpcaAddendaRequired = (int) 286;

			[global::Android.Runtime.Register ("UPCA_ADDENDA_SEPARATOR")]
			public const int UpcaAddendaSeparator = (int) 283;

			[global::Android.Runtime.Register ("UPCA_CHECK_SEND")]
			public const int UpcaCheckSend = (int) 281;

			[global::Android.Runtime.Register ("UPCA_ENABLE")]
			public const int UpcaEnable = (int) 280;

			[global::Android.Runtime.Register ("UPCA_NUM_SYS_SEND")]
			public const int UpcaNumSysSend = (int) 282;

			[global::Android.Runtime.Register ("UPCA_OUTPUT_PRE_ZERO")]
			public const int UpcaOutputPreZero = (int) 288;

			[global::Android.Runtime.Register ("UPCA_TO_EAN13")]
			public const int UpcaToEan13 = (int) 287;

			[global::Android.Runtime.Register ("UPCE1_ENABLE")]
			public const int Upce1Enable = (int) 300;

			[global::Android.Runtime.Register ("UPCE_2_DIGIT_ADDENDA")]
			public const int Upce2DigitAddenda = (int) 295;

			[global::Android.Runtime.Register ("UPCE_5_DIGIT_ADDENDA")]
			public const int Upce5DigitAddenda = (int) 296;

			[global::Android.Runtime.Register ("UPCE_ADDENDA_REQUIRED")]
			public const int UpceAddendaRequired = (int) 297;

			[global::Android.Runtime.Register ("UPCE_ADDENDA_SEPARATOR")]
			public const int UpceAddendaSeparator = (int) 294;

			[global::Android.Runtime.Register ("UPCE_CHECK_SEND")]
			public const int UpceCheckSend = (int) 292;

			[global::Android.Runtime.Register ("UPCE_ENABLE")]
			public const int UpceEnable = (int) 290;

			[global::Android.Runtime.Register ("UPCE_EXPANDED")]
			public const int UpceExpanded = (int) 291;

			[global::Android.Runtime.Register ("UPCE_NUM_SYS_SEND")]
			public const int UpceNumSysSend = (int) 293;

			[global::Android.Runtime.Register ("UPCE_TO_UPCA")]
			public const int UpceToUpca = (int) 298;

			[global::Android.Runtime.Register ("UPCE_TRANSFER_SYSCHAR")]
			public const int UpceTransferSyschar = (int) 299;

			[global::Android.Runtime.Register ("USPS4CB_ENABLE")]
			public const int Usps4cbEnable = (int) 466;

			[global::Android.Runtime.Register ("US_POSTALS1_ENABLE")]
			public const int UsPostals1Enable = (int) 465;

			/// <summary>
			/// Handle cache for the ParamID Java class, which the public constructor below also
			/// reads through class_ref.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$ParamID", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (ParamID); } }

			/// <summary>
			/// Runtime-only wrapping constructor, used when Java passes an existing ParamID object.
			/// </summary>
			internal ParamID (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Caches the JNI method ID of the Java no-argument constructor, shared by all
			/// instances. It stays zero until the first construction looks it up.
			/// </summary>
			static IntPtr id_ctor;
			/// <summary>
			/// Maps this constructor to Java's &lt;init&gt; with JNI signature ()V, which means no
			/// arguments and a void return.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public ParamID () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call passes IntPtr.Zero, so Handle is normally still zero here. It is
				// already set when the runtime builds this managed object as the peer of a Java
				// object that Java itself constructed. In that case no second Java instance may be
				// created, hence the early return.
				if (Handle != IntPtr.Zero)
					return;

				try {
					if (GetType () != typeof (ParamID)) {
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "()V"),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "()V");
						return;
					}

					// Fetch the constructor ID once and reuse it. Reading class_ref here also
					// resolves the class handle on first use.
					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					// StartCreateInstance allocates the Java object without running its
					// constructor and returns a local reference. TransferLocalRef lets SetHandle
					// take ownership of that reference, which leaves this wrapper bound to the new
					// object.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor),
							JniHandleOwnership.TransferLocalRef);
					// The Java constructor runs only now, on the handle that is already bound.
					// Java code it runs can therefore reach this managed peer through its handle.
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				} finally {
				}
			}
		}

		/// <summary>
		/// Postal configuration IDs: 1, 3–7, 9, 10, 29 and 30. There is no zero member, so an unset
		/// int matches no configuration. Like ParamID, this class has a public constructor,
		/// although every value can be read as a constant without an instance.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$PostalConfig", DoNotGenerateAcw=true)]
		public sealed class PostalConfig : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("AUS_POST")]
			public const int AusPost = (int) 1;

			[global::Android.Runtime.Register ("CANADIAN")]
			public const int Canadian = (int) 30;

			[global::Android.Runtime.Register ("JAPAN_POST")]
			public const int JapanPost = (int) 3;

			[global::Android.Runtime.Register ("KIX")]
			public const int Kix = (int) 4;

			[global::Android.Runtime.Register ("PLANETCODE")]
			public const int Planetcode = (int) 5;

			[global::Android.Runtime.Register ("POSTNET")]
			public const int Postnet = (int) 6;

			[global::Android.Runtime.Register ("ROYAL_MAIL")]
			public const int RoyalMail = (int) 7;

			[global::Android.Runtime.Register ("UPU_4_STATE")]
			public const int Upu4State = (int) 9;

			[global::Android.Runtime.Register ("USPS_4_STATE")]
			public const int Usps4State = (int) 10;

			[global::Android.Runtime.Register ("US_POSTALS")]
			public const int UsPostals = (int) 29;

			/// <summary>
			/// Handle cache for the PostalConfig Java class, filled through class_ref.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$PostalConfig", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (PostalConfig); } }

			/// <summary>
			/// Runtime-only wrapping constructor for objects that come from Java.
			/// </summary>
			internal PostalConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Caches the Java no-argument constructor ID, looked up on the first public
			/// construction.
			/// </summary>
			static IntPtr id_ctor;
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public PostalConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means the runtime is already binding this object to a Java
				// instance, so nothing more may be created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					if (GetType () != typeof (PostalConfig)) {
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "()V"),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "()V");
						return;
					}

					// The method ID lookup runs only while id_ctor is still zero. Later
					// constructions skip it.
					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					// Allocation and binding come first: the new local reference passes to the
					// wrapper before any constructor code runs.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor),
							JniHandleOwnership.TransferLocalRef);
					// This runs the Java <init> on the object that SetHandle just bound.
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				} finally {
				}
			}
		}

		/// <summary>
		/// Option bits that combine with OR into one int. The low bits hold the basic switches:
		/// SymbologyEnable 1, SymbologyCheckEnable 2, SymbologyCheckTransmit 4 and
		/// SymbologyStartStopXmit 8. For example, 1 | 2 | 4 = 7 sets all three of the first, and (7
		/// &amp; SymbologyCheckTransmit) != 0 tests the last. Several higher bits are shared by
		/// constants with different names, as noted below, so a bit test alone cannot say which
		/// name was meant.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$SymbologyFlags", DoNotGenerateAcw=true)]
		public sealed class SymbologyFlags : global::Java.Lang.Object {

			/// <summary>
			/// 524288 is bit 19. Because the constant is Obsolete, referring to it draws a compiler
			/// warning, but the bit can still be set.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_128_APPEND")]
			[System.Obsolete ("deprecated")]
			public const int Symbology128Append = (int) 524288;

			[global::Android.Runtime.Register ("SYMBOLOGY_2_DIGIT_ADDENDA")]
			public const int Symbology2DigitAddenda = (int) 128;

			[global::Android.Runtime.Register ("SYMBOLOGY_5_DIGIT_ADDENDA")]
			public const int Symbology5DigitAddenda = (int) 256;

			[global::Android.Runtime.Register ("SYMBOLOGY_ADDENDA_REQUIRED")]
			public const int SymbologyAddendaRequired = (int) 512;

			[global::Android.Runtime.Register ("SYMBOLOGY_ADDENDA_SEPARATOR")]
			public const int SymbologyAddendaSeparator = (int) 1024;

			[global::Android.Runtime.Register ("SYMBOLOGY_AUSTRALIAN_BAR_WIDTH")]
			public const int SymbologyAustralianBarWidth = (int) 65536;

			/// <summary>
			/// Shares 2097152 (bit 21) with SymbologyUpcaTranslateToEan13. The AusPost numeric N
			/// table (1048576, bit 20) and combination (4194304, bit 22) take the neighbouring
			/// bits.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_AUS_POST_ALPHANUMERIC_C_TABLE")]
			public const int SymbologyAusPostAlphanumericCTable = (int) 2097152;

			[global::Android.Runtime.Register ("SYMBOLOGY_AUS_POST_COMBINATION_N_AND_C_TABLES")]
			public const int SymbologyAusPostCombinationNAndCTables = (int) 4194304;

			[global::Android.Runtime.Register ("SYMBOLOGY_AUS_POST_NUMERIC_N_TABLE")]
			public const int SymbologyAusPostNumericNTable = (int) 1048576;

			[global::Android.Runtime.Register ("SYMBOLOGY_CHECK_ENABLE")]
			public const int SymbologyCheckEnable = (int) 2;

			[global::Android.Runtime.Register ("SYMBOLOGY_CHECK_TRANSMIT")]
			public const int SymbologyCheckTransmit = (int) 4;

			/// <summary>
			/// 536870912 is bit 29, the highest single bit this class uses.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_CODABAR_CONCATENATE")]
			public const int SymbologyCodabarConcatenate = (int) 536870912;

			[global::Android.Runtime.Register ("SYMBOLOGY_COMPOSITE_UPC")]
			public const int SymbologyCompositeUpc = (int) 8192;

			/// <summary>
			/// Because it is zero, ORing it in sets no bit, and (flags &amp; it) is always zero. It
			/// can only be matched by comparing (flags &amp; SymbologyDigimarcMode) against it,
			/// which holds when neither the Enhanced nor the Native bit is set.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_DIGIMARC_COMPATIBLE")]
			public const int SymbologyDigimarcCompatible = (int) 0;

			/// <summary>
			/// 16777216 is bit 24, the same value as SymbologyRslEnable.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_DIGIMARC_ENHANCED")]
			public const int SymbologyDigimarcEnhanced = (int) 16777216;

			/// <summary>
			/// 50331648 is 16777216 | 33554432, the Enhanced and Native bits together. So (flags
			/// &amp; SymbologyDigimarcMode) isolates those two bits. For example, flags 16777217
			/// (Enable plus Enhanced) masks to 16777216, which equals SymbologyDigimarcEnhanced.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_DIGIMARC_MODE")]
			public const int SymbologyDigimarcMode = (int) 50331648;

			/// <summary>
			/// 33554432 is bit 25, the same value as SymbologyRssEnable.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_DIGIMARC_NATIVE")]
			public const int SymbologyDigimarcNative = (int) 33554432;

			/// <summary>
			/// Has the same value as SymbologyDigimarcMode, so the two names are numerically
			/// interchangeable and cannot be told apart in a flags int.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_DIGIMARC_PAYLOAD")]
			public const int SymbologyDigimarcPayload = (int) 50331648;

			/// <summary>
			/// Bit 0. Its value equals SymMaskFlags, but the two belong to different groups.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_ENABLE")]
			public const int SymbologyEnable = (int) 1;

			[global::Android.Runtime.Register ("SYMBOLOGY_ENABLE_APPEND_MODE")]
			[System.Obsolete ("deprecated")]
			public const int SymbologyEnableAppendMode = (int) 16;

			[global::Android.Runtime.Register ("SYMBOLOGY_ENABLE_FULLASCII")]
			public const int SymbologyEnableFullascii = (int) 32;

			[global::Android.Runtime.Register ("SYMBOLOGY_EXPANDED_UPCE")]
			public const int SymbologyExpandedUpce = (int) 2048;

			[global::Android.Runtime.Register ("SYMBOLOGY_NUM_SYS_TRANSMIT")]
			public const int SymbologyNumSysTransmit = (int) 64;

			[global::Android.Runtime.Register ("SYMBOLOGY_POSICODE_LIMITED_1")]
			[System.Obsolete ("deprecated")]
			public const int SymbologyPosicodeLimited1 = (int) 134217728;

			[global::Android.Runtime.Register ("SYMBOLOGY_POSICODE_LIMITED_2")]
			[System.Obsolete ("deprecated")]
			public const int SymbologyPosicodeLimited2 = (int) 268435456;

			/// <summary>
			/// Bits 23, 24 and 25 (8388608, 16777216 and 33554432) are the three RSS enable flags
			/// that SymbologyRsxEnableMask gathers.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_RSE_ENABLE")]
			public const int SymbologyRseEnable = (int) 8388608;

			[global::Android.Runtime.Register ("SYMBOLOGY_RSL_ENABLE")]
			public const int SymbologyRslEnable = (int) 16777216;

			[global::Android.Runtime.Register ("SYMBOLOGY_RSS_ENABLE")]
			public const int SymbologyRssEnable = (int) 33554432;

			/// <summary>
			/// 58720256 = 8388608 + 16777216 + 33554432, the Rse, Rsl and Rss bits. So (flags &amp;
			/// mask) != 0 when any of the three is set, and it equals the mask only when all three
			/// are set.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_RSX_ENABLE_MASK")]
			public const int SymbologyRsxEnableMask = (int) 58720256;

			[global::Android.Runtime.Register ("SYMBOLOGY_START_STOP_XMIT")]
			public const int SymbologyStartStopXmit = (int) 8;

			[global::Android.Runtime.Register ("SYMBOLOGY_TELEPEN_OLD_STYLE")]
			public const int SymbologyTelepenOldStyle = (int) 67108864;

			/// <summary>
			/// Shares bit 21 (2097152) with SymbologyAusPostAlphanumericCTable.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGY_UPCA_TRANSLATE_TO_EAN13")]
			public const int SymbologyUpcaTranslateToEan13 = (int) 2097152;

			[global::Android.Runtime.Register ("SYMBOLOGY_UPCE1_ENABLE")]
			public const int SymbologyUpce1Enable = (int) 4096;

			/// <summary>
			/// The SymMask constants form a separate group: Flags 1, MinLen 2 and MaxLen 4, with
			/// SymMaskAll = 1 | 2 | 4 = 7. Their values coincide with SymbologyEnable,
			/// SymbologyCheckEnable and SymbologyCheckTransmit, so keep the two groups in separate
			/// variables.
			/// </summary>
			[global::Android.Runtime.Register ("SYM_MASK_ALL")]
			public const int SymMaskAll = (int) 7;

			[global::Android.Runtime.Register ("SYM_MASK_FLAGS")]
			public const int SymMaskFlags = (int) 1;

			[global::Android.Runtime.Register ("SYM_MASK_MAX_LEN")]
			public const int SymMaskMaxLen = (int) 4;

			[global::Android.Runtime.Register ("SYM_MASK_MIN_LEN")]
			public const int SymMaskMinLen = (int) 2;

			/// <summary>
			/// Handle cache for the SymbologyFlags Java class, filled through class_ref.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$SymbologyFlags", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (SymbologyFlags); } }

			/// <summary>
			/// Runtime-only wrapping constructor; the flag values themselves need no instance.
			/// </summary>
			internal SymbologyFlags (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}

		/// <summary>
		/// Symbology identifiers. Apart from SymAll 100, SymCommon 110 and DecodeWindow 111, every
		/// value lies between 0 and 68. SymAztec is 0, so an int left at its default already names
		/// a real symbology rather than none. This is a different space from ParamID:
		/// SymbologyID.DecodeWindow and ParamID.LedMode are both 111.
		/// </summary>
		[global::Android.Runtime.Register ("android/talrilor/scan/configuration/DecoderConfigValues$SymbologyID", DoNotGenerateAcw=true)]
		public sealed class SymbologyID : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("DECODE_WINDOW")]
			public const int DecodeWindow = (int) 111;

			/// <summary>
			/// 68 is one more than SymPhamacode (67), the largest of the other IDs below 100.
			/// </summary>
			[global::Android.Runtime.Register ("SYMBOLOGIES")]
			public const int Symbologies = (int) 68;

			[global::Android.Runtime.Register ("SYM_AIM")]
			public const int SymAim = (int) 65;

			[global::Android.Runtime.Register ("SYM_ALL")]
			public const int SymAll = (int) 100;

			[global::Android.Runtime.Register ("SYM_AUSPOST")]
			public const int SymAuspost = (int) 25;

			/// <summary>
			/// Zero, so an uninitialized symbology int selects Aztec rather than failing to match.
			/// </summary>
			[global::Android.Runtime.Register ("SYM_AZTEC")]
			public const int SymAztec = (int) 0;

			[global::Android.Runtime.Register ("SYM_BPO")]
			public const int SymBpo = (int) 23;

			[global::Android.Runtime.Register ("SYM_CANPOST")]
			public const int SymCanpost = (int) 24;

			[global::Android.Runtime.Register ("SYM_CHINAPOST")]
			public const int SymChinapost = (int) 38;

			[global::Android.Runtime.Register ("SYM_CODABAR")]
			public const int SymCodabar = (int) 1;

			[global::Android.Runtime.Register ("SYM_CODABLOCK")]
			public const int SymCodablock = (int) 27;

			[global::Android.Runtime.Register ("SYM_CODE11")]
			public const int SymCode11 = (int) 2;

			[global::Android.Runtime.Register ("SYM_CODE128")]
			public const int SymCode128 = (int) 3;

			[global::Android.Runtime.Register ("SYM_CODE16K")]
			[System.Obsolete ("deprecated")]
			public const int SymCode16k = (int) 41;

			[global::Android.Runtime.Register ("SYM_CODE32")]
			public const int SymCode32 = (int) 34;

			[global::Android.Runtime.Register ("SYM_CODE39")]
			public const int SymCode39 = (int) 4;

			[global::Android.Runtime.Register ("SYM_CODE49")]
			[System.Obsolete ("deprecated")]
			public const int SymCode49 = (int) 5;

			[global::Android.Runtime.Register ("SYM_CODE93")]
			public const int SymCode93 = (int) 6;

			[global::Android.Runtime.Register ("SYM_COMMON")]
			public const int SymCommon = (int) 110;

			[global::Android.Runtime.Register ("SYM_COMPOSITE")]
			public const int SymComposite = (int) 7;

			[global::Android.Runtime.Register ("SYM_COUPONCODE")]
			public const int SymCouponcode = (int) 43;

			[global::Android.Runtime.Register ("SYM_DATAMATRIX")]
			public const int SymDatamatrix = (int) 8;

			[global::Android.Runtime.Register ("SYM_DIGIMARC")]
			public const int SymDigimarc = (int) 53;

			[global::Android.Runtime.Register ("SYM_DOTCODE")]
			public const int SymDotcode = (int) 52;

			[global::Android.Runtime.Register ("SYM_DUTCHPOST")]
			public const int SymDutchpost = (int) 30;

			[global::Android.Runtime.Register ("SYM_EAN13")]
			public const int SymEan13 = (int) 10;

			[global::Android.Runtime.Register ("SYM_EAN8")]
			public const int SymEan8 = (int) 9;

			[global::Android.Runtime.Register ("SYM_GRIDMATRIX")]
			public const int SymGridmatrix = (int) 49;

			[global::Android.Runtime.Register ("SYM_GS1_128")]
			public const int SymGs1128 = (int) 47;

			[global::Android.Runtime.Register ("SYM_HANXIN")]
			public const int SymHanxin = (int) 48;

			[global::Android.Runtime.Register ("SYM_HK25")]
			public const int SymHk25 = (int) 66;

			[global::Android.Runtime.Register ("SYM_IATA25")]
			public const int SymIata25 = (int) 26;

			[global::Android.Runtime.Register ("SYM_IDTAG")]
			public const int SymIdtag = (int) 45;

			[global::Android.Runtime.Register ("SYM_INDUSTRIAL25")]
			public const int SymIndustrial25 = (int) 63;

			[global::Android.Runtime.Register ("SYM_INT25")]
			public const int SymInt25 = (int) 11;

			[global::Android.Runtime.Register ("SYM_ISBN")]
			public const int SymIsbn = (int) 58;

			[global::Android.Runtime.Register ("SYM_ISBT")]
			public const int SymIsbt = (int) 22;

			[global::Android.Runtime.Register ("SYM_ISSN")]
			public const int SymIssn = (int) 57;

			[global::Android.Runtime.Register ("SYM_ITF14")]
			public const int SymItf14 = (int) 60;

			[global::Android.Runtime.Register ("SYM_ITF6")]
			public const int SymItf6 = (int) 59;

			[global::Android.Runtime.Register ("SYM_JAPOST")]
			public const int SymJapost = (int) 28;

			[global::Android.Runtime.Register ("SYM_KOREAPOST")]
			public const int SymKoreapost = (int) 39;

			[global::Android.Runtime.Register ("SYM_LABEL")]
			[System.Obsolete ("deprecated")]
			public const int SymLabel = (int) 46;

			[global::Android.Runtime.Register ("SYM_MATRIX25")]
			public const int SymMatrix25 = (int) 36;

			[global::Android.Runtime.Register ("SYM_MAXICODE")]
			public const int SymMaxicode = (int) 12;

			[global::Android.Runtime.Register ("SYM_MICROPDF")]
			public const int SymMicropdf = (int) 13;

			[global::Android.Runtime.Register ("SYM_MICRO_QR")]
			public const int SymMicroQr = (int) 64;

			[global::Android.Runtime.Register ("SYM_MSI")]
			public const int SymMsi = (int) 31;

			[global::Android.Runtime.Register ("SYM_OCR")]
			[System.Obsolete ("deprecated")]
			public const int SymOcr = (int) 14;

			[global::Android.Runtime.Register ("SYM_PDF417")]
			public const int SymPdf417 = (int) 15;

			[global::Android.Runtime.Register ("SYM_PHAMACODE")]
			public const int SymPhamacode = (int) 67;

			[global::Android.Runtime.Register ("SYM_PLANET")]
			public const int SymPlanet = (int) 29;

			[global::Android.Runtime.Register ("SYM_PLESSEY")]
			[System.Obsolete ("deprecated")]
			public const int SymPlessey = (int) 37;

			[global::Android.Runtime.Register ("SYM_POSICODE")]
			[System.Obsolete ("deprecated")]
			public const int SymPosicode = (int) 42;

			[global::Android.Runtime.Register ("SYM_POSTALS")]
			public const int SymPostals = (int) 50;

			[global::Android.Runtime.Register ("SYM_POSTNET")]
			[System.Obsolete ("deprecated")]
			public const int SymPostnet = (int) 16;

			[global::Android.Runtime.Register ("SYM_QR")]
			public const int SymQr = (int) 17;

			[global::Android.Runtime.Register ("SYM_RSS")]
			public const int SymRss = (int) 18;

			[global::Android.Runtime.Register ("SYM_RSS14")]
			public const int SymRss14 = (int) 54;

			[global::Android.Runtime.Register ("SYM_RSSEXPAND")]
			public const int SymRssexpand = (int) 56;

			[global::Android.Runtime.Register ("SYM_RSSLIMITED")]
			public const int SymRsslimited = (int) 55;

			[global::Android.Runtime.Register ("SYM_STANDARD25")]
			public const int SymStandard25 = (int) 62;

			[global::Android.Runtime.Register ("SYM_STRT25")]
			public const int SymStrt25 = (int) 35;

			[global::Android.Runtime.Register ("SYM_TELEPEN")]
			public const int SymTelepen = (int) 40;

			[global::Android.Runtime.Register ("SYM_TLCODE39")]
			public const int SymTlcode39 = (int) 32;

			[global::Android.Runtime.Register ("SYM_TRIOPTIC")]
			public const int SymTrioptic = (int) 33;

			[global::Android.Runtime.Register ("SYM_UPCA")]
			public const int SymUpca = (int) 19;

			/// <summary>
			/// SymUpce (61), SymUpce0 (20) and SymUpce1 (21) are three distinct IDs, so selecting
			/// one does not select the others.
			/// </summary>
			[global::Android.Runtime.Register ("SYM_UPCE")]
			public const int SymUpce = (int) 61;

			[global::Android.Runtime.Register ("SYM_UPCE0")]
			public const int SymUpce0 = (int) 20;

			[global::Android.Runtime.Register ("SYM_UPCE1")]
			public const int SymUpce1 = (int) 21;

			[global::Android.Runtime.Register ("SYM_USPS4CB")]
			public const int SymUsps4cb = (int) 44;

			[global::Android.Runtime.Register ("SYM_US_POSTALS1")]
			public const int SymUsPostals1 = (int) 51;

			/// <summary>
			/// Handle cache for the SymbologyID Java class, filled through class_ref on first use.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("android/talrilor/scan/configuration/DecoderConfigValues$SymbologyID", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass { get { return class_ref; } }

			protected override global::System.Type ThresholdType { get { return typeof (SymbologyID); } }

			/// <summary>
			/// Runtime-only wrapping constructor, used when Java returns a SymbologyID object.
			/// </summary>
			internal SymbologyID (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

		}
	}
}
