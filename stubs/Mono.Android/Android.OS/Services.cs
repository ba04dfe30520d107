// Stand-in for the Android host (Mono.Android): PowerManager, Vibrator, StrictMode.
using HostRuntime;

namespace Android.OS
{
    public class PowerManager : Java.Lang.Object
    {
        public class WakeLock : Java.Lang.Object
        {
            public bool IsHeld { get; private set; }
            public void Release() { IsHeld = false; }
        }
    }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>
        /// Prints the pattern instead of vibrating, and repeat is ignored.
        /// </summary>
        public void Vibrate(long[] pattern, int repeat) => Host.Print("[vibrate] " + string.Join(",", pattern));
    }

    public static class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }
}
