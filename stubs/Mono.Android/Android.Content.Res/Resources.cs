// Stand-in for the Android host (Mono.Android): the app's assets and resources.
using System.IO;
using Android.Graphics.Drawables;
using Android.Util;
using HostRuntime;

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
        // Assets are the files of the app project's Assets folder.
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Host.AppProjectDir, "Assets", fileName));
    }

    public class Resources : Java.Lang.Object
    {
        public string GetString(int id) =>
            id == Android.Resource.String.Ok ? "OK" : id == Android.Resource.String.Cancel ? "Cancel" : AppResources.GetString(id);
        // A raw resource is the file Resources/raw/<name>.* of the app project.
        public Stream OpenRawResource(int id) =>
            File.OpenRead(Directory.GetFiles(Path.Combine(Host.AppProjectDir, "Resources", "raw"), AppResources.NameOf("Raw", id) + ".*")[0]);
        public Drawable GetDrawable(int id) => Drawable.FromResource(id);
        public DisplayMetrics DisplayMetrics => new DisplayMetrics();
    }
}
