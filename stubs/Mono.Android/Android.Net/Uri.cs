// Stand-in for the Android host (Mono.Android): Android.Net.Uri (parsing, file Uris).
using System.Linq;
using Android.OS;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;

        Uri(string text, string localPath)
        {
            this.text = text;
            int colon = text.IndexOf(':');
            Scheme = colon > 0 && text.Take(colon).All(c => char.IsLetterOrDigit(c) || c == '+' || c == '-' || c == '.') ? text.Substring(0, colon) : null;
            string rest = Scheme == null ? text : text.Substring(colon + 1);
            int end = rest.IndexOfAny(new[] { '?', '#' });
            if (end >= 0) rest = rest.Substring(0, end);
            // A path not after "//" is kept too, so "mailto:a@b" gets Path "a@b"; Android gives no
            // path for such an opaque Uri.
            if (rest.StartsWith("//"))
            {
                int slash = rest.IndexOf('/', 2);
                rest = slash < 0 ? "" : rest.Substring(slash);
            }
            Path = rest.Length == 0 ? null : System.Uri.UnescapeDataString(rest);
            LocalPath = localPath ?? (Scheme == "file" ? HostRuntime.Host.MapPath(Path) : null);
        }

        public static Uri Parse(string uriString) => new Uri(uriString, null);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath, file.AbsolutePath);
        internal static Uri ForFile(string text, string localPath) => new Uri(text, localPath);

        public string Scheme { get; }
        public string Path { get; }
        /// <summary>The file on this machine behind a file Uri or a FileProvider Uri, else null.</summary>
        internal string LocalPath { get; }

        public override string ToString() => text;
    }
}
