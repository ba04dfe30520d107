/*
 * Adds extension helpers and a row holder for a file list. GetLayoutInflater fetches the inflater
 * system service from any Context. IsDirectory, IsFile and IsVisible each return false for a null
 * or nonexistent entry before checking its attributes. FileListRowViewHolder keeps a row's name,
 * icon and date views so Update can refill them without looking them up again.
 */
using System;
using System.IO;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.IO;

namespace ElleZa
{
    public static class Helpers
    {
        public static LayoutInflater GetLayoutInflater(this Context context)
        {
            return context.GetSystemService("layout_inflater").JavaCast<LayoutInflater>();
        }

        public static bool IsDirectory(this FileSystemInfo fsi)
        {
            if (fsi == null || !fsi.Exists)
            {
                return false;
            }
            return ((fsi.Attributes & FileAttributes.Directory) == FileAttributes.Directory);
        }

        public static bool IsFile(this FileSystemInfo fsi)
        {
            if (fsi == null || !fsi.Exists)
            {
                return false;
            }
            // True only for an existing entry that lacks the Directory attribute.
            return !(fsi.IsDirectory());
        }

        public static bool IsVisible(this FileSystemInfo fsi)
        {
            if (fsi == null || !fsi.Exists)
            {
                return false;
            }
            // Visible means the entry exists and does not have the Hidden attribute.
            var isHidden = ((fsi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden);
            return !(isHidden);
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be passed to Android APIs that take a Java object.
    /// </summary>
    public class FileListRowViewHolder : Java.Lang.Object
    {
        public ImageView ImageView { get; private set; }

        public TextView TextView { get; private set; }

        public TextView DateView { get; private set; }

        public FileListRowViewHolder(TextView textView, ImageView imageView, TextView dateView)
        {
            TextView = textView;
            ImageView = imageView;
            DateView = dateView;
        }

        public void Update(string fileName, int fileImageResourceId, string dateString)
        {
            TextView.Text = fileName;
            ImageView.SetImageResource(fileImageResourceId);
            DateView.Text = dateString;
        }
    }
}
