// Stand-in for the Android host (Mono.Android): Android.Views.Window (the flags an activity sets on its window).
using System;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 0x2,
        KeepScreenOn = 0x80,
        Fullscreen = 0x400,
        ForceNotFullscreen = 0x800,
        TurnScreenOn = 0x200000,
    }

    [Flags]
    public enum SoftInput { StateVisible = 0x4 }

    public class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }
}
