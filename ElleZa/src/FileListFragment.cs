using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
    // Shown by FilePickerActivity: lists the database backups (.db, .sqlite) in the app's folder,
    // newest first; picking one returns its file name, under FILELIST, to the screen that asked.
    public class FileListFragment : Fragment
    {
        public const string FILELIST = "FILELIST";

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FileList, container, false);
            DirectoryInfo folder = new DirectoryInfo(HomeActivity.getDirectoryPath());
            List<FileSystemInfo> backups = new List<FileSystemInfo>();
            if (folder.Exists)
                backups.AddRange(folder.GetFiles().Where(f => f.IsVisible() && (f.Name.Contains(".db") || f.Name.Contains(".sqlite"))).OrderByDescending(f => f.LastWriteTime));

            ListView list = view.FindViewById<ListView>(Resource.Id.fileListView);
            list.Adapter = new FileListAdapter(Activity, backups);
            list.ItemClick += (sender, e) =>
            {
                Intent result = new Intent();
                result.PutExtra(FILELIST, backups[e.Position].Name);
                Activity.SetResult(Result.Ok, result);
                Activity.Finish();
            };
            return view;
        }
    }
}
