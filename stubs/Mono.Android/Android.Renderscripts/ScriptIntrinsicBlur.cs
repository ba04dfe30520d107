// Stand-in for the Android host (Mono.Android): Android.Renderscripts.ScriptIntrinsicBlur, named only in a `using static` line.
namespace Android.Renderscripts
{
    public sealed class ScriptIntrinsicBlur : Java.Lang.Object { }
}
