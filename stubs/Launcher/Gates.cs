// The Launcher's way behind the database gate: the state HomeActivity would have prepared, made by the app's own code.
using System.IO;
using System.Linq;
using System.Reflection;
using ElleZa;
using HostRuntime;
using SQLite.Net;
using SQLite.Net.Platform.SQLCipher.XamarinAndroid;

namespace Launcher
{
    public static class Gates
    {
        // HomeActivity copies IDScanner.sqlite from the assets and opens its encrypted copy with the hidden key, which stays
        // hidden: here its unencrypted copy is opened instead, and HomeActivity's own update and first-run code is run on it.
        public static void OpenDatabase()
        {
            Host.RunOnUi(() =>
            {
                var home = new HomeActivity();
                typeof(HomeActivity).GetMethod("CreateDirectoryForFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(home, null);
                HomeActivity.CreateDirectoryForPictures();
                string path = Path.Combine(HomeActivity.getDirectoryPath(), "IDScanner.sqlite");
                if (!File.Exists(path))
                    using (var asset = home.Assets.Open("IDScanner.sqlite"))
                    using (var file = File.Create(path))
                        asset.CopyTo(file);
                HomeActivity.dbConnection?.Close();
                HomeActivity.dbConnection = new SQLiteConnection(new SQLitePlatformAndroid(""), path, true, null, null, null, null);
                HomeActivity.dbPath = path; // the file the connection is on, which backups copy
                HomeActivity.device = new Device();
                typeof(HomeActivity).GetMethod("ApplyUpdatesTask", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(home, new object[] { new DatabaseUpdater() });
            });
            Host.WaitIdle(60000);
            // HomeActivity.OnResume reads the device's settings row and its server mode, which the screens behind it use.
            HomeActivity.device = HomeActivity.dbConnection.Table<Device>().First();
            bool.TryParse(HomeActivity.device.NetConnect, out HomeActivity.ConnectToNetwork);
        }
    }
}
