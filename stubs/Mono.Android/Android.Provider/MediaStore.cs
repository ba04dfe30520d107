// Stand-in for the Android host (Mono.Android): Android.Provider.MediaStore, the images of the device's Pictures and DCIM folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Database;
using Uri = Android.Net.Uri;

namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public sealed class Audio : Java.Lang.Object
        {
            public sealed class Media : Java.Lang.Object { }
        }

        public sealed class Images : Java.Lang.Object
        {
            public sealed class Media : Java.Lang.Object
            {
                static Uri externalContentUri;

                public static Uri ExternalContentUri => externalContentUri ??= Uri.Parse("content://media/external/images/media");

                public sealed class InterfaceConsts
                {
                    public const string Id = "_id";
                    public const string Data = "_data";
                    public const string DisplayName = "_display_name";
                    public const string DateTaken = "datetaken";
                    public const string Size = "_size";
                }

                // ContentResolver.Query answers with this: for ExternalContentUri one row an image (jpg, jpeg, png)
                // under external storage's Pictures and DCIM, ids in order of the files' times; null for other uris.
                // The selection may be null or "column op ?" (op: = != < <= > >=); the order "column [ASC|DESC]".
                internal static ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
                {
                    // Uris are matched on their whole text, so an item Uri ending in an id also
                    // gives null, unlike Android, which answers with that row.
                    if (uri?.ToString() != ExternalContentUri.ToString()) return null;
                    string root = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                    var files = new[] { "Pictures", "DCIM" }
                        .Select(name => new DirectoryInfo(System.IO.Path.Combine(root, name)))
                        .Where(dir => dir.Exists)
                        .SelectMany(dir => dir.EnumerateFiles("*", SearchOption.AllDirectories))
                        .Where(f => new[] { ".jpg", ".jpeg", ".png" }.Contains(f.Extension.ToLowerInvariant()))
                        .OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.FullName, StringComparer.Ordinal)
                        .ToList();
                    string[] columns = { InterfaceConsts.Id, InterfaceConsts.Data, InterfaceConsts.DisplayName, InterfaceConsts.DateTaken, InterfaceConsts.Size };
                    IEnumerable<object[]> rows = files.Select((f, i) => new object[]
                    {
                        (long)(i + 1), f.FullName, f.Name, new DateTimeOffset(f.LastWriteTimeUtc).ToUnixTimeMilliseconds(), f.Length,
                    });

                    if (selection != null)
                    {
                        Match m = Regex.Match(selection, @"^\s*(\w+)\s*(>=|<=|!=|=|>|<)\s*\?\s*$");
                        // Android hands the selection to SQLite as a whole WHERE clause; here
                        // anything but one comparison with one ? throws, and only selectionArgs[0]
                        // is read.
                        if (!m.Success) throw new NotSupportedException("selection not supported by the stand-in: " + selection);
                        int col = Column(columns, m.Groups[1].Value);
                        string op = m.Groups[2].Value, arg = selectionArgs[0];
                        rows = rows.Where(r =>
                        {
                            int c = Compare(r[col], arg);
                            return op == "=" ? c == 0 : op == "!=" ? c != 0 : op == "<" ? c < 0 : op == "<=" ? c <= 0 : op == ">" ? c > 0 : c >= 0;
                        });
                    }
                    if (sortOrder != null)
                    {
                        string[] parts = sortOrder.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        int col = Column(columns, parts[0]);
                        bool desc = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                        // Only one column and an optional ASC or DESC are read; Android passes any
                        // SQL ORDER BY on.
                        rows = desc ? rows.OrderByDescending(r => r[col]) : rows.OrderBy(r => r[col]);
                    }
                    string[] shown = projection ?? columns;
                    int[] picks = shown.Select(name => Column(columns, name)).ToArray();
                    return new ListCursor(shown, rows.Select(r => picks.Select(i => r[i]).ToArray()).ToList());
                }

                static int Column(string[] columns, string name)
                {
                    int index = Array.IndexOf(columns, name);
                    if (index < 0) throw new ArgumentException("no such column: " + name);
                    return index;
                }

                // As SQLite compares: numbers with numbers, and a number below any text.
                static int Compare(object value, string arg)
                {
                    if (value is long number)
                        return long.TryParse(arg, out long other) ? number.CompareTo(other) : -1;
                    return string.CompareOrdinal((string)value, arg);
                }
            }
        }
    }
}
