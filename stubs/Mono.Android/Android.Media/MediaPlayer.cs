// Stand-in for the Android host (Mono.Android): Android.Media.MediaPlayer, which prints the sound it would play.
using System;
using Android.Content;
using HostRuntime;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        readonly int resId;
        MediaPlayer next;

        MediaPlayer(int resId) { this.resId = resId; }

        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer(resid);

        public event EventHandler Completion;

        bool IsPlaying;

        // The sound is printed at once and ends on the UI thread's next turn; then the next player starts.
        public void Start()
        {
            IsPlaying = true;
            Host.Output.WriteLine("sound: " + (AppResources.NameOf("Raw", resId) ?? resId.ToString()));
            Host.Post(() =>
            {
                if (!IsPlaying) return;
                IsPlaying = false;
                MediaPlayer then = next;
                Completion?.Invoke(this, EventArgs.Empty);
                then?.Start();
            });
        }

        public void Release()
        {
            IsPlaying = false;
            next = null;
        }

        public void SetVolume(float leftVolume, float rightVolume) { }

        public void SetNextMediaPlayer(MediaPlayer next) => this.next = next;
    }
}
