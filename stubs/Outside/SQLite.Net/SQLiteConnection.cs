// Stand-in for SQLite.Net-PCL (SQLite.Net): the connection, TableQuery and SQLiteCommand the app calls, handed on to sqlite-net-pcl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using SQLite.Net.Platform.SQLCipher.XamarinAndroid;

namespace SQLite.Net
{
    public class SQLiteConnection : IDisposable
    {
        readonly SQLite.SQLiteConnection db;
        readonly HashSet<SQLite.TableMapping> keyed = new HashSet<SQLite.TableMapping>();

        public SQLiteConnection(SQLitePlatformAndroid platform, string databasePath, bool storeDateTimeAsTicks)
        {
            // This SQLite has no cipher: a keyed (SQLCipher) database can't be read, as plain SQLite can't read one.
            if (!string.IsNullOrEmpty(platform.Key))
                throw SQLite.SQLiteException.New(SQLite.SQLite3.Result.NonDBFile, "file is not a database (no SQLCipher here to open a keyed database)");
            db = new SQLite.SQLiteConnection(databasePath, storeDateTimeAsTicks);
        }

        // The last four (blob serializer, table mappings, extra type mappings, contract resolver) are always null in the app.
        public SQLiteConnection(SQLitePlatformAndroid platform, string databasePath, bool storeDateTimeAsTicks,
            object serializer, object tableMappings, object extraTypeMappings, object resolver)
            : this(platform, databasePath, storeDateTimeAsTicks) { }

        public class ColumnInfo
        {
            public string Name { get; set; }
        }

        // Plain SQLite would attach a plain file for ATTACH … KEY; with no cipher here it is refused instead.
        public int Execute(string query, params object[] args) =>
            Regex.IsMatch(query, @"^\s*ATTACH\b.*\bKEY\b", RegexOptions.IgnoreCase | RegexOptions.Singleline)
                ? throw SQLite.SQLiteException.New(SQLite.SQLite3.Result.Error, "ATTACH … KEY needs SQLCipher, which this SQLite lacks")
                : db.Execute(query, args);
        public T ExecuteScalar<T>(string query, params object[] args) => db.ExecuteScalar<T>(query, args);
        // sqlite-net can't map object itself; as SQLite.Net-PCL, Query<object> gives a bare object per row.
        public List<T> Query<T>(string query, params object[] args) where T : new() =>
            typeof(T) == typeof(object) ? db.Query<NoColumns>(query, args).Select(_ => new T()).ToList() : db.Query<T>(query, args);
        public SQLiteCommand CreateCommand(string cmdText, params object[] args) => new SQLiteCommand(db.CreateCommand(cmdText, args));
        /// <summary>
        /// The result is sqlite-net's CreateTableResult cast to int, not the count of schema
        /// entries added that SQLite.Net-PCL's CreateTable returns.
        /// </summary>
        public int CreateTable<T>() => (int)db.CreateTable(Keyed(typeof(T)).MappedType);
        public TableQuery<T> Table<T>() where T : new() => new TableQuery<T>(db.Table<T>());
        /// <summary>
        /// A null object throws here at GetType, unlike SQLite.Net-PCL, where Insert and Update of
        /// null return 0.
        /// </summary>
        public int Insert(object obj) => db.Insert(obj, Keyed(obj.GetType()).MappedType);
        public int Update(object obj) => db.Update(obj, Keyed(obj.GetType()).MappedType);
        public int Delete<T>(object primaryKey) => db.Delete(primaryKey, Keyed(typeof(T)));
        public int DeleteAll<T>() => db.DeleteAll<T>();
        public T Get<T>(object pk) where T : new() => (T)db.Get(pk, Keyed(typeof(T)));
        public T Find<T>(object pk) where T : new() => (T)db.Find(pk, Keyed(typeof(T)));

        public int Delete(object objectToDelete)
        {
            Keyed(objectToDelete.GetType());
            return db.Delete(objectToDelete);
        }

        public void BeginTransaction() => db.BeginTransaction();
        public void Commit() => db.Commit();
        public void Rollback() => db.Rollback();
        public bool IsInTransaction => db.IsInTransaction;
        public void Close() => db.Close();
        public void Dispose() => db.Dispose();

        public List<ColumnInfo> GetTableInfo(string tableName) =>
            db.GetTableInfo(tableName).Select(c => new ColumnInfo { Name = c.Name }).ToList();

        sealed class NoColumns { }

        // sqlite-net reads only its own attributes: its (cached) mapping of a type is given the meaning of
        // SQLite.Net's [PrimaryKey], [AutoIncrement] and [Indexed] before the first call that needs the keys.
        SQLite.TableMapping Keyed(Type type)
        {
            var map = db.GetMapping(type);
            lock (keyed)
                if (keyed.Add(map))
                    ApplyKeys(map);
            return map;
        }

        /// <summary>
        /// Only PrimaryKey, AutoIncrement and Indexed are carried over, so other SQLite.Net
        /// attributes such as Ignore, Column or Unique have no effect here, unlike in
        /// SQLite.Net-PCL, which honours them.
        /// </summary>
        static void ApplyKeys(SQLite.TableMapping map)
        {
            foreach (var col in map.Columns)
            {
                var p = col.PropertyInfo;
                if (p == null) continue;
                bool pk = p.IsDefined(typeof(Attributes.PrimaryKeyAttribute), true);
                bool inc = p.IsDefined(typeof(Attributes.AutoIncrementAttribute), true);
                // The name, order and Unique of an Indexed attribute are dropped, so each marked
                // column gets its own plain index, whereas SQLite.Net-PCL builds one index from
                // the columns that share an index name.
                if (p.IsDefined(typeof(Attributes.IndexedAttribute), true))
                    Set(col, "<Indices>k__BackingField", new[] { new SQLite.IndexedAttribute() });
                if (!pk && !inc) continue;
                Set(col, "<IsPK>k__BackingField", pk);
                Set(col, "<IsAutoInc>k__BackingField", inc);
                Set(col, "<IsNullable>k__BackingField", !pk);
                if (!pk) continue;
                Set(map, "<PK>k__BackingField", col);
                Set(map, "<GetByPrimaryKeySql>k__BackingField", $"select * from \"{map.TableName}\" where \"{col.Name}\" = ?");
                if (!inc) continue;
                Set(map, "_autoPk", col);
                Set(map, "<HasAutoIncPK>k__BackingField", true);
            }
            Set(map, "_insertColumns", map.Columns.Where(c => !c.IsAutoInc).ToArray());
        }

        // Fields of sqlite-net-pcl 1.11.285 (the version pinned in the csproj); a missing one fails loudly.
        static void Set(object target, string field, object value)
        {
            var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(target.GetType().FullName, field);
            f.SetValue(target, value);
        }
    }

    public class TableQuery<T> : IEnumerable<T>
    {
        readonly SQLite.TableQuery<T> query;

        internal TableQuery(SQLite.TableQuery<T> query)
        {
            this.query = query;
        }

        public TableQuery<T> Where(Expression<Func<T, bool>> predExpr) => new TableQuery<T>(query.Where(predExpr));
        public TableQuery<T> Take(int n) => new TableQuery<T>(query.Take(n));
        public int Delete(Expression<Func<T, bool>> predExpr) => query.Delete(predExpr);
        public int Count() => query.Count();
        public T First() => query.First();
        public T FirstOrDefault() => query.FirstOrDefault();
        public T ElementAt(int index) => query.ElementAt(index);
        public IEnumerator<T> GetEnumerator() => query.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SQLiteCommand
    {
        readonly SQLite.SQLiteCommand command;

        internal SQLiteCommand(SQLite.SQLiteCommand command)
        {
            this.command = command;
        }

        public int ExecuteNonQuery() => command.ExecuteNonQuery();
        public T ExecuteScalar<T>() => command.ExecuteScalar<T>();
    }
}
