// Stand-in for the Android host (Mono.Android): the permission names of Android.Manifest.
namespace Android
{
    public sealed class Manifest : Java.Lang.Object
    {
        public sealed class Permission : Java.Lang.Object
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string Camera = "android.permission.CAMERA";
            public const string CaptureVideoOutput = "android.permission.CAPTURE_VIDEO_OUTPUT";
            public const string ChangeWifiState = "android.permission.CHANGE_WIFI_STATE";
            public const string DevicePower = "android.permission.DEVICE_POWER";
            public const string Flashlight = "android.permission.FLASHLIGHT";
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string ReceiveBootCompleted = "android.permission.RECEIVE_BOOT_COMPLETED";
            public const string SetAlarm = "com.android.alarm.permission.SET_ALARM";
            public const string Vibrate = "android.permission.VIBRATE";
            public const string WakeLock = "android.permission.WAKE_LOCK";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
