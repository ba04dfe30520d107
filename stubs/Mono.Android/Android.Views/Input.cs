// Stand-in for the Android host (Mono.Android): Android.Views input events (touches and keys).
namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public enum Keycode { Back = 4 }

    public enum FocusSearchDirection { Down = 130 }

    public abstract class InputEvent : Java.Lang.Object { }

    public sealed class KeyEvent : InputEvent { }

    public sealed class MotionEvent : InputEvent
    {
        readonly float x, y;

        internal MotionEvent(MotionEventActions action, float x = 0, float y = 0) { Action = action; this.x = x; this.y = y; }

        public MotionEventActions Action { get; set; }
        public int PointerCount => 1;

        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;
    }
}
