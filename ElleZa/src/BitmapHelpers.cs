using Android.Graphics;

namespace ElleZa
{
    public static class BitmapHelpers
    {
        // Decodes the picture and scales it down, keeping its proportions, to fit within
        // width x height; a smaller picture is returned as it is. Null when the file can't be read.
        public static Bitmap LoadAndResizeBitmap(string fileName, int width, int height)
        {
            Bitmap bitmap = BitmapFactory.DecodeFile(fileName);
            if (bitmap == null || width <= 0 || height <= 0 || (bitmap.Width <= width && bitmap.Height <= height))
                return bitmap;
            float scale = System.Math.Min((float)width / bitmap.Width, (float)height / bitmap.Height);
            Bitmap resized = Bitmap.CreateScaledBitmap(bitmap, System.Math.Max(1, (int)(bitmap.Width * scale)), System.Math.Max(1, (int)(bitmap.Height * scale)), true);
            bitmap.Recycle();
            return resized;
        }
    }
}
