// Stand-in for the Android host (Mono.Android): JavaCast, a checked cast in the stand-in.
namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject =>
            instance == null ? null : (TResult)instance;
    }
}
