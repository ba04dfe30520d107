// Stand-in for the Android host (Mono.Android): Android.Animation animators, which only keep time (nothing is drawn).
using System;

namespace Android.Animation
{
    public enum ValueAnimatorRepeatMode { Reverse = 2 }

    public abstract class Animator : Java.Lang.Object
    {
        public abstract void Start();
        public abstract void End();
        public abstract void Cancel();
    }

    public class ValueAnimator : Animator
    {
        DateTime? started;
        long duration = 300;

        public int RepeatCount { get; set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; }

        public bool IsRunning => started != null
            && (RepeatCount < 0 || DateTime.UtcNow - started.Value < TimeSpan.FromMilliseconds(duration * (RepeatCount + 1L)));

        public Animator SetDuration(long duration)
        {
            this.duration = duration;
            return this;
        }

        public override void Start() => started = DateTime.UtcNow;
        public override void End() => started = null;
        public override void Cancel() => started = null;
    }

    public sealed class PropertyValuesHolder : Java.Lang.Object
    {
        PropertyValuesHolder() { }

        public static PropertyValuesHolder OfFloat(string propertyName, params float[] values) => new PropertyValuesHolder();
    }

    public sealed class ObjectAnimator : ValueAnimator
    {
        ObjectAnimator() { }

        public static ObjectAnimator OfPropertyValuesHolder(Java.Lang.Object target, params PropertyValuesHolder[] values) => new ObjectAnimator();
    }
}
