// Stand-in for the Android host (Mono.Android): the framework resources (Android.Resource) the app names.
namespace Android
{
    public sealed class Resource : Java.Lang.Object
    {
        public sealed class Id : Java.Lang.Object
        {
            public const int Text1 = 16908308;
        }

        public sealed class Layout : Java.Lang.Object
        {
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleSpinnerItem = 17367048;
        }

        public sealed class String : Java.Lang.Object
        {
            public const int Cancel = 17039360;
            public const int Ok = 17039370;
        }

        public sealed class Style : Java.Lang.Object
        {
            public const int ThemeDeviceDefault = 16974120;
            public const int ThemeDeviceDefaultDialog = 16974126;
            public const int ThemeDeviceDefaultLightDialogAlert = 16974395;
            public const int ThemeMaterialLightDialogAlert = 16974394;
        }
    }
}
