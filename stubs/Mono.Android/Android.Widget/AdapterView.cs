// Stand-in for the Android host (Mono.Android): Android.Widget adapter views (ListView, GridView, Spinner) whose rows come from GetView.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        IAdapter adapter;
        bool dirty;
        int selected = -1;
        int notified = -1;

        protected AdapterView(Context context) : base(context) { }

        internal IAdapter RawAdapter
        {
            get => adapter;
            set
            {
                (adapter as BaseAdapter)?.Observers.Remove(this);
                adapter = value;
                (adapter as BaseAdapter)?.Observers.Add(this);
                RemoveAllViews(); // rows of another adapter are not recycled
                selected = value != null && value.Count > 0 && this is AbsSpinner ? 0 : -1;
                notified = -1;
                dirty = true;
            }
        }

        public int Count => adapter?.Count ?? 0;
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && selected < Count ? adapter.GetItem(selected) : null;

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public Java.Lang.Object GetItemAtPosition(int position) => adapter == null || position < 0 || position >= Count ? null : adapter.GetItem(position);

        public override void AddView(View child) => throw new NotSupportedException("addView(View) is not supported in AdapterView");

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        internal void DataChanged() => dirty = true;

        internal void Select(int position)
        {
            selected = position;
            dirty = true;
        }

        // The layout pass: rows are (re)made by the adapter when its data changed, the old rows offered for
        // reuse; a spinner shows its selected row and reports a new selection, as on the phone after layout.
        internal void LayoutRows()
        {
            if (!dirty || adapter == null) return;
            dirty = false;
            var old = new List<View>(Children);
            Children.Clear();
            bool spinner = this is AbsSpinner;
            if (spinner && selected >= Count) selected = Count - 1;
            // A list makes a row for every item, where Android's ListView makes only the rows that
            // fit on the screen.
            int rows = spinner ? (selected >= 0 ? 1 : 0) : Count;
            for (int i = 0; i < rows; i++)
            {
                View row = adapter.GetView(spinner ? selected : i, i < old.Count ? old[i] : null, this);
                row.ParentGroup = this;
                Children.Add(row);
            }
            if (spinner && selected >= 0 && selected != notified)
            {
                notified = selected;
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, Children[0], selected, adapter.GetItemId(selected)));
            }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }

        public T Adapter
        {
            get => (T)RawAdapter;
            set => RawAdapter = value;
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }

        public void SetSelection(int position) => Select(position);
    }

    public class Spinner : AbsSpinner, IDialogInterfaceOnClickListener
    {
        public Spinner(Context context) : base(context) { }
        /// <summary>
        /// The attributes are ignored, unlike Android, which applies them from the layout.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// The attributes and default style are ignored, unlike Android, which applies them.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public string Prompt { get; set; }

        /// <summary>
        /// Only sets the selection; Android's Spinner also dismisses the dialog.
        /// </summary>
        public virtual void OnClick(IDialogInterface dialog, int which) => SetSelection(which);
    }
}
