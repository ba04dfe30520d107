// Stand-in for the Android host (Mono.Android): Android.Graphics.Matrix, a SkiaSharp transform.
using SkiaSharp;

namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Sk = SKMatrix.Identity;

        public bool PostTranslate(float dx, float dy)
        {
            Sk = Sk.PostConcat(SKMatrix.CreateTranslation(dx, dy));
            return true;
        }

        public bool PreScale(float sx, float sy)
        {
            Sk = Sk.PreConcat(SKMatrix.CreateScale(sx, sy));
            return true;
        }
    }
}
