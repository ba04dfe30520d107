// Rules the SQLite.Net stand-in rests on: SQLite.Net's key attributes take effect in sqlite-net-pcl, table info, transactions.
using System;
using System.IO;
using System.Linq;
using SQLite.Net;
using SQLite.Net.Attributes;
using SQLite.Net.Platform.SQLCipher.XamarinAndroid;
using Xunit;

namespace ElleZa.Tests
{
    public class OutsideTests : IDisposable
    {
        public class Visit
        {
            [PrimaryKey, AutoIncrement]
            public int ID { get; set; }
            [Indexed]
            public string CustomerID { get; set; }
            public DateTime AddTime { get; set; }
        }

        public class Zip
        {
            [PrimaryKey]
            public string Zipcode { get; set; }
            public string City { get; set; }
        }

        readonly string path = Path.Combine(Path.GetTempPath(), "outside-" + Guid.NewGuid().ToString("N") + ".db");
        readonly SQLiteConnection db;

        public OutsideTests()
        {
            db = new SQLiteConnection(new SQLitePlatformAndroid(""), path, true);
            db.CreateTable<Visit>();
            db.CreateTable<Zip>();
        }

        public void Dispose()
        {
            db.Close();
            File.Delete(path);
        }

        [Fact]
        public void AutoIncrementKeysAreWrittenBackAndUpdateDeleteGetUseThem()
        {
            var a = new Visit { CustomerID = "A1", AddTime = new DateTime(2024, 5, 1, 8, 30, 0) };
            var b = new Visit { CustomerID = "B2" };
            db.Insert(a);
            db.Insert(b);
            Assert.Equal(new[] { 1, 2 }, new[] { a.ID, b.ID });

            a.CustomerID = "A9";
            Assert.Equal(1, db.Update(a));
            Assert.Equal("A9", db.Get<Visit>(1).CustomerID);
            Assert.Equal(a.AddTime, db.Get<Visit>(1).AddTime);
            Assert.Equal(1, db.Delete(b));
            Assert.Equal(1, db.Delete<Visit>(1));
            Assert.Equal(0, db.Table<Visit>().Count());
        }

        [Fact]
        public void TextKeysWorkForGetFindAndUpdate()
        {
            db.Insert(new Zip { Zipcode = "04901", City = "Waterville" });
            Assert.ThrowsAny<Exception>(() => db.Insert(new Zip { Zipcode = "04901" }));
            db.Update(new Zip { Zipcode = "04901", City = "Anytown" });
            Assert.Equal("Anytown", db.Get<Zip>("04901").City);
            Assert.Null(db.Find<Zip>("00000"));
            Assert.Throws<InvalidOperationException>(() => db.Get<Zip>("00000"));
        }

        [Fact]
        public void TableInfoListsColumnsAndIndexedMakesAnIndex()
        {
            Assert.Equal(new[] { "ID", "CustomerID", "AddTime" }, db.GetTableInfo("Visit").Select(c => c.Name));
            Assert.Empty(db.GetTableInfo("NoSuchTable"));
            var index = db.CreateCommand("SELECT name FROM sqlite_master WHERE type='index' AND tbl_name=?", "Visit").ExecuteScalar<string>();
            Assert.Equal("Visit_CustomerID", index);
            Assert.Equal(1L, db.ExecuteScalar<long>("SELECT pk FROM pragma_table_info('Zip') WHERE name='Zipcode'"));
        }

        [Fact]
        public void CommittedTransactionIsSeenByAnotherConnection()
        {
            db.BeginTransaction();
            db.Insert(new Zip { Zipcode = "10001", City = "New York" });
            db.Execute("UPDATE Zip SET City = ? WHERE Zipcode = ?", "NYC", "10001");
            db.Commit();
            Assert.Empty(db.Query<object>("VACUUM"));
            using (var other = new SQLiteConnection(new SQLitePlatformAndroid(""), path, true))
                Assert.Equal("NYC", other.Table<Zip>().Where(z => z.Zipcode == "10001").First().City);
        }

        [Fact]
        public void KeyedDatabaseIsRefusedForWantOfACipher()
        {
            Assert.ThrowsAny<Exception>(() => new SQLiteConnection(new SQLitePlatformAndroid("k"), path, true));
            Assert.ThrowsAny<Exception>(() => db.Execute("ATTACH DATABASE ? AS encrypted KEY ?", path + ".enc", "k"));
            Assert.False(File.Exists(path + ".enc"));
        }
    }
}
