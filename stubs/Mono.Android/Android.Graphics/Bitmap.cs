// Stand-in for the Android host (Mono.Android): Android.Graphics.Bitmap, whose pixels are held by a SkiaSharp bitmap.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// A Bitmap wraps a SkiaSharp bitmap and keeps its size after Recycle frees the pixels.
    /// </summary>
    public struct AndroidBitmapInfo
    {
        public uint Width { get; set; }
        public uint Height { get; set; }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        // The pixels; null once recycled (the size is kept).
        internal SKBitmap Sk;

        internal Bitmap(SKBitmap sk)
        {
            Sk = sk;
            Width = sk.Width;
            Height = sk.Height;
        }

        public int Width { get; }
        public int Height { get; }

        public AndroidBitmapInfo GetBitmapInfo() => new AndroidBitmapInfo { Width = (uint)Width, Height = (uint)Height };

        /// <summary>
        /// Always Argb8888, whatever the pixels hold.
        /// </summary>
        public Config GetConfig() => Config.Argb8888;

        /// <summary>
        /// Both arguments are ignored, and the copy keeps the source's pixel format.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable) => new Bitmap(Sk.Copy());

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            var sk = new SKBitmap(width, height);
            sk.Erase(SKColors.Transparent);
            return new Bitmap(sk);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var sampling = filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default;
            return new Bitmap(src.Sk.Resize(new SKImageInfo(dstWidth, dstHeight), sampling));
        }

        public bool Compress(CompressFormat format, int quality, Stream stream) => Sk.Encode(stream, format.Sk, quality);

        public void Recycle()
        {
            Sk?.Dispose();
            Sk = null;
        }

        protected override void Dispose(bool disposing) => Recycle();

        public sealed class CompressFormat : Java.Lang.Object
        {
            internal readonly SKEncodedImageFormat Sk;
            CompressFormat(SKEncodedImageFormat sk) { Sk = sk; }
            public static CompressFormat Jpeg { get; } = new CompressFormat(SKEncodedImageFormat.Jpeg);
            public static CompressFormat Png { get; } = new CompressFormat(SKEncodedImageFormat.Png);
        }

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static Config Argb8888 { get; } = new Config();
        }
    }
}
