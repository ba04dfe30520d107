// Stand-in for the Android host (Mono.Android): Build, BuildVersionCodes and BatteryManager's extras.
namespace Android.OS
{
    public static class Build
    {
        public static string Serial => "HOST0000001";
        public static string Model => "HostRuntime";
        public static string Manufacturer => "ElleZa host";
        public static string GetSerial() => Serial;

        public static class VERSION
        {
            /// <summary>
            /// Always O (26) here; on Android it is the device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }

    public enum BuildVersionCodes { O = 26 }

    public class BatteryManager : Java.Lang.Object
    {
        public const string ExtraLevel = "level";
        public const string ExtraPlugged = "plugged";
        public const string ExtraScale = "scale";
    }
}
