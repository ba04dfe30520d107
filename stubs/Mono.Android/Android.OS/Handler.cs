// Stand-in for the Android host (Mono.Android): Looper and Handler, posting to the UI thread.
using System;
using HostRuntime;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper) { }
        public bool Post(Action action) { Host.Post(action); return true; }
    }
}
