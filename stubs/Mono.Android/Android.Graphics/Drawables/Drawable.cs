// Stand-in for the Android host (Mono.Android): Android.Graphics.Drawables, the images an ImageView shows.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using HostRuntime;

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        // The drawable resource it was made from, if any (0 when made in code).
        internal int ResourceId;

        // The drawable of a resource id: an AnimationDrawable where its XML is an animation-list.
        internal static Drawable FromResource(int id)
        {
            string name = AppResources.NameOf("Drawable", id);
            string resources = Path.Combine(Host.AppProjectDir ?? "", "Resources");
            string xml = name == null || !Directory.Exists(resources) ? null : Directory.GetDirectories(resources, "drawable*")
                .Select(dir => Path.Combine(dir, name + ".xml")).FirstOrDefault(File.Exists);
            Drawable drawable = xml != null && XDocument.Load(xml).Root.Name.LocalName == "animation-list" ? new AnimationDrawable() : new Drawable();
            drawable.ResourceId = id;
            return drawable;
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }
    }

    public class DrawableContainer : Drawable { }

    public class AnimationDrawable : DrawableContainer
    {
        internal bool IsRunning;

        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
    }
}
