// Stand-in for the Android host (Mono.Android): StorageManager (named only, by `using static`).
namespace Android.OS.Storage
{
    public class StorageManager : Java.Lang.Object { }
}
