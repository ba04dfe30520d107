// Stand-in for the Android host (Mono.Android): Android.Telephony, with a fixed plain device id.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager() { }

        public string DeviceId => "358240051111110";
    }

    public class CarrierConfigManager : Java.Lang.Object { }
}
