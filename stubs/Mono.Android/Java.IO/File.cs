// Stand-in for the Android host (Mono.Android): Java.IO files and streams over System.IO; Android paths
// (/sdcard, /storage/emulated/0, /data/data/<package>) are mapped into the device folder.
using System;
using System.IO;
using System.Linq;
using HostRuntime;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = Host.MapPath(pathname); }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child.TrimStart('/'))) { }
        public File(File parent, string child) : this(parent.Path, child) { }

        public static string Separator => "/";
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public File AbsoluteFile => new File(AbsolutePath);
        public string Name => System.IO.Path.GetFileName(Path.TrimEnd('/'));
        public bool IsDirectory => Directory.Exists(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Path)).ToUnixTimeMilliseconds() : 0;
        /// <summary>
        /// Both arguments are ignored and no permission changes: this stub only reports whether the
        /// path exists, whereas Java's setReadable tries to change the permission.
        /// </summary>
        public bool SetReadable(bool readable, bool ownerOnly) => Exists();

        public bool Mkdirs()
        {
            if (Exists()) return false;
            // A directory that cannot be made makes CreateDirectory throw here, where Java's
            // mkdirs returns false.
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            if (Directory.Exists(Path) && !Directory.EnumerateFileSystemEntries(Path).Any()) { Directory.Delete(Path); return true; }
            return false;
        }

        public File[] ListFiles() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(p => new File(p)).ToArray() : null;

        public override string ToString() => Path;
    }

    public class InputStream : Java.Lang.Object
    {
        internal Stream Stream;
        public int Read(byte[] buffer)
        {
            int n = Stream.Read(buffer, 0, buffer.Length);
            return n == 0 ? -1 : n;
        }
        public void Close() => Stream.Dispose();
    }

    public class OutputStream : Java.Lang.Object
    {
        internal Stream Stream;
        public void Write(byte[] buffer, int offset, int count) => Stream.Write(buffer, offset, count);
        public void Flush() => Stream.Flush();
        public void Close() => Stream.Dispose();
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(File file) { Stream = System.IO.File.OpenRead(file.Path); }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name) { Stream = System.IO.File.Create(Host.MapPath(name)); }
    }
}
