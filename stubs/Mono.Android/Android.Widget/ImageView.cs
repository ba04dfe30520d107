// Stand-in for the Android host (Mono.Android): Android.Widget.ImageView and ImageButton, holding the image they show.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(null, bm);

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : Drawable.FromResource(resId);

        /// <summary>
        /// Ignored here; Android stores the scale type and scales the image by it.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            ScaleType() { }
            public static ScaleType CenterCrop { get; } = new ScaleType();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }
}
