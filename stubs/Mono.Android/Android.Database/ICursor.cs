// Stand-in for the Android host (Mono.Android): Android.Database.ICursor, and a cursor over a list of rows.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Database
{
    /// <summary>
    /// ICursor is served by ListCursor, a cursor over in-memory rows whose position stops one past
    /// the last row.
    /// </summary>
    public interface ICursor : IJavaObject
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        string GetString(int columnIndex);
        void Close();
    }

    // The rows are read as they are given; the position starts before the first row.
    internal sealed class ListCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows;
        int position = -1;

        internal ListCursor(string[] columns, List<object[]> rows)
        {
            this.columns = columns;
            this.rows = rows;
        }

        public int Count => rows.Count;

        public bool MoveToFirst() => Move(0);
        public bool MoveToNext() => Move(position + 1);

        bool Move(int to)
        {
            position = Math.Min(to, rows.Count);
            return position < rows.Count;
        }

        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);

        public int GetColumnIndexOrThrow(string columnName)
        {
            int index = GetColumnIndex(columnName);
            if (index < 0) throw new ArgumentException("column '" + columnName + "' does not exist");
            return index;
        }

        public int GetInt(int columnIndex) => Convert.ToInt32(rows[position][columnIndex]);
        public long GetLong(int columnIndex) => Convert.ToInt64(rows[position][columnIndex]);
        public string GetString(int columnIndex) => rows[position][columnIndex]?.ToString();

        /// <summary>
        /// Does nothing, so the rows stay readable after closing.
        /// </summary>
        public void Close() { }
    }
}
