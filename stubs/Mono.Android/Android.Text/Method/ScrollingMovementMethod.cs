// Stand-in for the Android host (Mono.Android): Android.Text.Method movement methods (plain markers on a text view).
namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class BaseMovementMethod : Java.Lang.Object, IMovementMethod { }

    public class ScrollingMovementMethod : BaseMovementMethod { }
}
