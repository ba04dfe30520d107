using Android.Graphics;

namespace ElleZa
{
    // Holds the photo workflow's state: the picture folders, the current photo file and the last
    // bitmap loaded for display.
    public static class App
    {
        public static Java.IO.File _file;
        public static Java.IO.File _dir;
        public static Java.IO.File _freepicdir;
        public static string _subdir;
        public static Bitmap bitmap;
    }
}
