// Stand-in for the Android host (Mono.Android): Android.Graphics.YuvImage (NV21 camera frames to JPEG), Rect, Format and PixelFormat.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
    }

    public enum Format { Unknown = 0 }

    public class PixelFormat : Java.Lang.Object { }

    public class YuvImage : Java.Lang.Object
    {
        readonly byte[] data;
        readonly int width, chromaStart;

        // The format is an int (17 = NV21), as the app's callers pass it; strides are not used.
        public YuvImage(byte[] yuv, int format, int width, int height, int[] strides)
        {
            data = yuv;
            this.width = width;
            chromaStart = width * height;
        }

        public bool CompressToJpeg(Rect rectangle, int quality, Stream stream)
        {
            // Android checks that the rectangle lies inside the image; here one running past the
            // data fails on an array index, and every frame is read as NV21 whatever the format.
            using var bitmap = new SKBitmap(rectangle.Right - rectangle.Left, rectangle.Bottom - rectangle.Top);
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    int px = rectangle.Left + x, py = rectangle.Top + y;
                    int lum = data[py * width + px], vu = chromaStart + py / 2 * width + (px & ~1);
                    int v = data[vu] - 128, u = data[vu + 1] - 128;
                    bitmap.SetPixel(x, y, new SKColor(Clamp(lum + 1.402 * v), Clamp(lum - 0.344 * u - 0.714 * v), Clamp(lum + 1.772 * u)));
                }
            return bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, quality);
        }

        static byte Clamp(double value) => (byte)Math.Clamp((int)value, 0, 255);
    }
}
