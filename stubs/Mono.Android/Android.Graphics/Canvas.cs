// Stand-in for the Android host (Mono.Android): Android.Graphics.Canvas, drawing into a bitmap through SkiaSharp.
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Canvas draws through an SKCanvas onto the given bitmap's pixels.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        internal readonly SKCanvas Sk;

        public Canvas(Bitmap bitmap) { Sk = new SKCanvas(bitmap.Sk); }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
            using var image = SKImage.FromBitmap(bitmap.Sk);
            Sk.DrawImage(image, left, top, Paint.Sampling(paint), paint?.Sk);
        }

        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
        {
            Sk.Save();
            Sk.Concat(matrix.Sk);
            DrawBitmap(bitmap, 0, 0, paint);
            Sk.Restore();
        }

        public void DrawColor(Color color) => Sk.DrawColor(new SKColor((uint)color.ToArgb()), SKBlendMode.SrcOver);

        public void DrawRect(float left, float top, float right, float bottom, Paint paint) => Sk.DrawRect(new SKRect(left, top, right, bottom), paint.Sk);

        public void DrawText(string text, float x, float y, Paint paint) => Sk.DrawText(text, x, y, paint.TextAlign.Sk, paint.Font, paint.Sk);

        protected override void Dispose(bool disposing) => Sk.Dispose();
    }
}
