// Stand-in for SQLite.Net.Platform.SQLCipher.XamarinAndroid: the platform object, which carries the SQLCipher key.
namespace SQLite.Net.Platform.SQLCipher.XamarinAndroid
{
    public class SQLitePlatformAndroid
    {
        internal readonly string Key;

        public SQLitePlatformAndroid(string key)
        {
            Key = key;
        }
    }
}
