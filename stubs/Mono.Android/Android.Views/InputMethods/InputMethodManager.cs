// Stand-in for the Android host (Mono.Android): Android.Views.InputMethods; there is no soft keyboard, so its calls succeed and do nothing.
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
    public enum ImeAction { ImeNull = 0, Done = 6 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }

    [Flags]
    public enum ShowFlags { Forced = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;

        public bool ShowSoftInput(View view, ShowFlags flags) => true;

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}
