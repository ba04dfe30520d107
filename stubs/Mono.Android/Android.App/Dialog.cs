// Stand-in for the Android host (Mono.Android): dialogs, shown as HostRuntime.Host's current dialog with
// their title, message, view, items and buttons, which the Launcher or a test can press.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using HostRuntime;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) : this(context) { }

        public Context Context { get; }
        public string Title { get; private set; }
        public bool IsShowing { get; internal set; }
        internal bool Cancelable = true;
        internal DialogFragment Fragment;
        internal IDialogInterfaceOnCancelListener CancelListener;
        /// <summary>The dialog's own view (AlertDialog's SetView, or a DialogFragment's OnCreateView).</summary>
        public View View { get; internal set; }

        public void SetTitle(string title) { Title = title; }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public void Show() => Host.ShowDialog(this);
        public void Hide() => Host.HideDialog(this);
        public void Dismiss() => Host.DismissDialog(this);

        public void Cancel()
        {
            CancelListener?.OnCancel(this);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context) { }

        public string Message { get; private set; }
        /// <summary>Button texts by which (ButtonPositive, ButtonNegative, ButtonNeutral).</summary>
        public readonly SortedDictionary<int, string> Buttons = new SortedDictionary<int, string>();
        public string[] Items { get; internal set; }
        public bool[] CheckedItems { get; internal set; }
        internal readonly Dictionary<int, Action<IDialogInterface, int>> ButtonClicks = new Dictionary<int, Action<IDialogInterface, int>>();
        internal EventHandler<DialogClickEventArgs> ItemClick;
        internal IDialogInterfaceOnMultiChoiceClickListener MultiChoiceClick;

        public void SetMessage(string message) { Message = message; }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) =>
            SetButton(ButtonPositive, text, (d, w) => handler?.Invoke(d, new DialogClickEventArgs(w)));

        internal void SetButton(int which, string text, Action<IDialogInterface, int> click)
        {
            Buttons[which] = text;
            ButtonClicks[which] = click;
        }

        /// <summary>Presses a button as a person would: its listener, then the dialog closes.</summary>
        public void PressButton(int which)
        {
            if (!Buttons.ContainsKey(which)) throw new InvalidOperationException("the dialog has no such button");
            ButtonClicks[which]?.Invoke(this, which);
            Dismiss();
        }

        /// <summary>Presses item N: a multi-choice item toggles; a plain item is chosen and the dialog closes.</summary>
        public void PressItem(int which)
        {
            if (Items == null || which < 0 || which >= Items.Length) throw new InvalidOperationException("the dialog has no such item");
            if (CheckedItems != null)
            {
                CheckedItems[which] = !CheckedItems[which];
                MultiChoiceClick?.OnClick(this, which, CheckedItems[which]);
                return;
            }
            ItemClick?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();
            bool cancelable = true;

            public Builder(Context context) { this.context = context; }
            public Builder(Context context, int themeResId) : this(context) { }

            Builder Step(Action<AlertDialog> step) { steps.Add(step); return this; }
            static Action<IDialogInterface, int> Click(EventHandler<DialogClickEventArgs> h) => (d, w) => h?.Invoke(d, new DialogClickEventArgs(w));
            static Action<IDialogInterface, int> Click(IDialogInterfaceOnClickListener l) => (d, w) => l?.OnClick(d, w);
            string Text(int resId) => context.Resources.GetString(resId);

            public Builder SetCancelable(bool flag) { cancelable = flag; return this; }
            public Builder SetIcon(int iconId) => this;
            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetMessage(int messageId) => SetMessage(Text(messageId));
            public Builder SetView(View view) => Step(d => d.View = view);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => { d.Items = items; d.ItemClick = handler; });
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener) =>
                Step(d => { d.Items = items; d.CheckedItems = checkedItems ?? new bool[items.Length]; d.MultiChoiceClick = listener; });
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => Step(d => d.CancelListener = listener);
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonPositive, text, Click(handler)));
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Step(d => d.SetButton(ButtonPositive, text, Click(listener)));
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) => SetPositiveButton(Text(textId), listener);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNegative, text, Click(handler)));
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener) => Step(d => d.SetButton(ButtonNegative, Text(textId), Click(listener)));
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNeutral, text, Click(handler)));

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                foreach (var step in steps) step(dialog);
                dialog.SetCancelable(cancelable);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context) { }
        public bool Indeterminate { get; set; }
        public void SetProgressStyle(ProgressDialogStyle style) { }
    }

    public enum ProgressDialogStyle { Spinner = 0 }

    public class DatePickerDialog : AlertDialog
    {
        public DateTime Date { get; set; }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : this(context, 0, (s, e) => listener?.OnDateSet(null, e.Date.Year, e.Date.Month - 1, e.Date.Day), year, month, dayOfMonth) { }

        // month counts from 0, as on Android.
        public DatePickerDialog(Context context, int themeResId, EventHandler<DateSetEventArgs> callBack, int year, int month, int dayOfMonth)
            : base(context)
        {
            Date = new DateTime(year, month + 1, dayOfMonth);
            SetButton(ButtonPositive, "OK", (d, w) => callBack?.Invoke(this, new DateSetEventArgs(Date)));
            SetButton(ButtonNegative, "Cancel", null);
        }

        public interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
        }
    }
}
