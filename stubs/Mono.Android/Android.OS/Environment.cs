// Stand-in for the Android host (Mono.Android): Environment; external storage is <device folder>/sdcard.
using System.IO;
using HostRuntime;

namespace Android.OS
{
    public static class Environment
    {
        public static string DirectoryDocuments { get; set; } = "Documents";
        public static string DirectoryMusic { get; set; } = "Music";
        public static string DirectoryPictures { get; set; } = "Pictures";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Host.SdcardDir);
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Path.Combine(Host.SdcardDir, type));
    }

    public class StatFs : Java.Lang.Object
    {
        readonly DriveInfo drive;
        public StatFs(string path) { drive = new DriveInfo(Path.GetFullPath(path)); }
        /// <summary>
        /// Fixed at 4096 here; Android reports the file system's own block size.
        /// </summary>
        public int BlockSize => 4096;
        public int AvailableBlocks => (int)System.Math.Min(int.MaxValue, drive.AvailableFreeSpace / BlockSize);
        public int BlockCount => (int)System.Math.Min(int.MaxValue, drive.TotalSize / BlockSize);
    }
}
