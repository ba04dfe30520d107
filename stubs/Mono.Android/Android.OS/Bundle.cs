// Stand-in for the Android host (Mono.Android): Bundle (activities are created without saved state), IBinder, IParcelable.
using Android.Runtime;

namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object { }
    public sealed class Bundle : BaseBundle { }
    public interface IBinder : IJavaObject { }
    public interface IParcelable : IJavaObject { }
}
