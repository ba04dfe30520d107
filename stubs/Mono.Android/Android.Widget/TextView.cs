// Stand-in for the Android host (Mono.Android): Android.Widget text views and buttons (TextView, EditText, Button, check boxes, toggles).
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        IInputFilter[] filters = new IInputFilter[0];
        internal string Hint;
        internal Color? TextColor;

        public TextView(Context context) : base(context) { }

        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                // Only length filters are applied; Android runs each filter's own filter method on
                // the text.
                foreach (IInputFilter filter in filters)
                    if (filter is InputFilterLengthFilter length && text.Length > length.Max) text = text.Substring(0, length.Max);
            }
        }

        public InputTypes InputType { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public float TextSize { get; set; }

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetText(string text, BufferType type) => Text = text;

        public void SetFilters(IInputFilter[] filters)
        {
            this.filters = filters ?? new IInputFilter[0];
            Text = text;
        }

        public void SetTextColor(Color color) => TextColor = color;

        /// <summary>
        /// The unit is ignored and the number kept as given; Android converts it to pixels by that
        /// unit.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        // The keyboard's action key (Done, ...) pressed in this view.
        public void OnEditorAction(ImeAction actionCode) =>
            EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode, null));

        public sealed class BufferType : Java.Lang.Object
        {
            BufferType() { }
            public static BufferType Normal { get; } = new BufferType();
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        // In a RadioGroup, checking this button unchecks the group's other buttons.
        public RadioButton(Context context) : base(context)
        {
            CheckedChange += (sender, e) =>
            {
                if (e.IsChecked && ParentGroup is RadioGroup group)
                    foreach (View other in group.Children) if (other != this && other is RadioButton button) button.Checked = false;
            };
        }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
    }
}
