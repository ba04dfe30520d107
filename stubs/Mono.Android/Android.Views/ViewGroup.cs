// Stand-in for the Android host (Mono.Android): Android.Views.ViewGroup (a view with children) and its layout params.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => Children.Count;

        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;

        public virtual void AddView(View child)
        {
            // A child that already has a parent is moved here in this stub, unlike Android, whose
            // addView throws IllegalStateException.
            child.ParentGroup?.Children.Remove(child);
            child.LayoutParameters ??= NewLayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent, 0);
            child.ParentGroup = this;
            Children.Add(child);
        }

        public virtual void RemoveAllViews()
        {
            foreach (View child in Children) child.ParentGroup = null;
            Children.Clear();
        }

        // The params a child of this group gets (as generateLayoutParams would make them).
        internal virtual LayoutParams NewLayoutParams(int width, int height, float weight) => new MarginLayoutParams(width, height);

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (View child in Children)
            {
                View found = child.Find(id);
                if (found != null) return found;
            }
            return null;
        }

        public override View FindFocus()
        {
            if (IsFocused) return this;
            foreach (View child in Children)
            {
                View found = child.FindFocus();
                if (found != null) return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }
}
