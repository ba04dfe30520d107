// Stand-in for the Android host (Mono.Android): Android.Widget.ProgressBar and SeekBar (whose progress changes raise ProgressChanged).
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        int progress;
        int max = 100;

        public ProgressBar(Context context) : base(context) { }

        public bool Indeterminate { get; set; }

        public int Max
        {
            get => max;
            set { max = Math.Max(0, value); SetProgress(progress, false); }
        }

        public int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        internal void SetProgress(int value, bool fromUser)
        {
            value = Math.Clamp(value, 0, max);
            if (value == progress) return;
            progress = value;
            OnProgressSet(fromUser);
        }

        internal virtual void OnProgressSet(bool fromUser) { }
    }

    public class AbsSeekBar : ProgressBar
    {
        public AbsSeekBar(Context context) : base(context) { }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void OnProgressSet(bool fromUser) =>
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }
}
