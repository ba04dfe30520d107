// Stand-in for the Android host (Mono.Android): Android.Provider.Settings, its intent actions and the secure android_id.
using Android.Content;

namespace Android.Provider
{
    public sealed class Settings : Java.Lang.Object
    {
        public const string ActionDateSettings = "android.settings.DATE_SETTINGS";
        public const string ActionDisplaySettings = "android.settings.DISPLAY_SETTINGS";
        public const string ActionHomeSettings = "android.settings.HOME_SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";

        public sealed class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            // Only android_id has a value: a fixed plain id.
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5e1f0a2b3c4d6e7f" : null;
        }
    }

    // Named only in `using static` lines.
    public sealed class ContactsContract : Java.Lang.Object
    {
        public sealed class CommonDataKinds : Java.Lang.Object { }
    }

    public sealed class Telephony : Java.Lang.Object { }

    public sealed class UserDictionary : Java.Lang.Object { }
}
