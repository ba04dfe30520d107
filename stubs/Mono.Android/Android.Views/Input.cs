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
        internal MotionEvent(MotionEventActions action) { Action = action; }

        public MotionEventActions Action { get; set; }
        public int PointerCount => 1;

        public float GetX(int pointerIndex) => 0;
        public float GetY(int pointerIndex) => 0;
    }
}
