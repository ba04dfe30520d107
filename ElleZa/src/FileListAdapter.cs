/*
 * Shows a list of files and folders, one row each with the name, a folder or file icon and the
 * creation time. AddDirectoryContents replaces the whole list, and GetView reuses recycled rows
 * through a view holder stored in each row's Tag.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ElleZa
{
    public class FileListAdapter : ArrayAdapter<FileSystemInfo>
    {
        private readonly Context _context;
        public FileListAdapter(Context context, IList<FileSystemInfo> fsi) : base(context, Resource.Layout.FileSelectorViewLayout, Android.Resource.Id.Text1, fsi)
        {
            _context = context;
        }

        /// <summary>
        /// Clears the list first, so the adapter only ever holds the latest directory listing.
        /// </summary>
        public void AddDirectoryContents(IEnumerable<FileSystemInfo> directoryContents)
        {
            Clear();
            // With new items the list is told its data changed; with none it is marked invalid, so
            // the list shows no stale rows.
            if (directoryContents.Any())
            {
                AddAll(directoryContents.ToArray());
                NotifyDataSetChanged();
            }
            else
            {
                NotifyDataSetInvalidated();
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var fsi = GetItem(position);
            FileListRowViewHolder viewHolder;
            View viewToUse;

            // A new row is inflated only when there is none to recycle. Its view holder is stored
            // in Tag so later reuse skips the FindViewById lookups.
            if (convertView == null)
            {
                viewToUse = Helpers.GetLayoutInflater(_context).Inflate(Resource.Layout.FileSelectorViewLayout, parent, false);
                viewHolder = new FileListRowViewHolder(viewToUse.FindViewById<TextView>(Resource.Id.filenametextView), viewToUse.FindViewById<ImageView>(Resource.Id.filetypeimageView), viewToUse.FindViewById<TextView>(Resource.Id.subfileoridrtextView));
                viewToUse.Tag = viewHolder;
            }
            else
            {
                viewToUse = convertView;
                viewHolder = (FileListRowViewHolder)viewToUse.Tag;
            }

            // Helpers.IsDirectory chooses the folder or file icon. The third text is the item's
            // CreationTime in the current culture's default format.
            viewHolder.Update(fsi.Name, Helpers.IsDirectory(fsi) ? Resource.Drawable.ic_folder_white_24dp : Resource.Drawable.ic_insert_drive_file_white_18dp,fsi.CreationTime.ToString());

            return viewToUse;
        }
    }
}
