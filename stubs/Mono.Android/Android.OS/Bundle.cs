// Stand-in for the Android host (Mono.Android): Bundle (activities are created without saved state), IBinder, IParcelable.
using Android.Runtime;

namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object { }
    public sealed class Bundle : BaseBundle
    {
        readonly System.Collections.Generic.Dictionary<string, bool> booleans = new System.Collections.Generic.Dictionary<string, bool>();
        public void PutBoolean(string key, bool value) => booleans[key] = value;
        public bool GetBoolean(string key, bool defaultValue) => booleans.TryGetValue(key, out bool value) ? value : defaultValue;
    }
    public interface IBinder : IJavaObject { }
    public interface IParcelable : IJavaObject { }
}
