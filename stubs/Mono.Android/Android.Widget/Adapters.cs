// Stand-in for the Android host (Mono.Android): Android.Widget adapters (BaseAdapter, ArrayAdapter) feeding list and spinner views.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal readonly List<AdapterView> Observers = new List<AdapterView>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            foreach (AdapterView view in Observers) view.DataChanged();
        }

        /// <summary>
        /// Treated as a plain data change; Android instead reports the data as invalid to its
        /// observers.
        /// </summary>
        public void NotifyDataSetInvalidated() => NotifyDataSetChanged();

        // A .NET item as the Java object the real binding would hand back (its ToString is the item's).
        internal static Java.Lang.Object ToJava(object item) => item == null ? null : item as Java.Lang.Object ?? new Boxed(item);

        internal static object FromJava(Java.Lang.Object item) => item is Boxed boxed ? boxed.Value : item;

        sealed class Boxed : Java.Lang.Object
        {
            public readonly object Value;
            public Boxed(object value) { Value = value; }
            public override string ToString() => Value.ToString();
            public override bool Equals(object obj) => Equals(Value, obj is Boxed b ? b.Value : obj);
            public override int GetHashCode() => Value.GetHashCode();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => ToJava(this[position]);
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource;
        readonly int textViewResourceId;
        internal readonly List<object> Items;

        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects) { }

        internal ArrayAdapter(Context context, int resource, int textViewResourceId, IEnumerable objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            Items = objects.Cast<object>().ToList();
        }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(context, textViewResId, HostRuntime.AppResources.GetStringArray(textArrayResId));

        public override int Count => Items.Count;

        public override Java.Lang.Object GetItem(int position) => ToJava(Items[position]);

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            var text = textViewResourceId == 0 ? (TextView)view : view.FindViewById<TextView>(textViewResourceId);
            text.Text = Items[position]?.ToString();
            return view;
        }

        public int GetPosition(Java.Lang.Object item)
        {
            object value = FromJava(item);
            // A string entry also matches by the item's text, which Android's equality lookup does
            // not do.
            return Items.FindIndex(x => Equals(x, value) || (x is string s && value != null && s == value.ToString()));
        }

        /// <summary>
        /// Ignored, so the open list uses the same row layout; Android stores this layout for the
        /// drop-down rows.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection collection)
        {
            Items.AddRange(collection.Cast<object>());
            NotifyDataSetChanged();
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, 0, objects) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects) { }

        public new T GetItem(int position) => (T)Items[position];

        public int GetPosition(T item) => Items.IndexOf(item);
    }
}
