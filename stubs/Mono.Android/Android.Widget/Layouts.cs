// Stand-in for the Android host (Mono.Android): Android.Widget layouts (LinearLayout, RadioGroup, TableLayout, ScrollView...) and DatePicker.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        internal override ViewGroup.LayoutParams NewLayoutParams(int width, int height, float weight) => new LayoutParams(width, height, weight);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public float Weight { get; set; }
        }
    }

    // Its RadioButtons are one choice: checking one unchecks the others (RadioButton does it).
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }

        internal override ViewGroup.LayoutParams NewLayoutParams(int width, int height, float weight) => new LayoutParams(width, height) { Weight = weight };

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }

        /// <summary>
        /// Always reports true and scrolls nothing; Android's fullScroll returns whether it
        /// scrolled.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }

        public DateTime DateTime { get; set; } = DateTime.Today;
    }
}
