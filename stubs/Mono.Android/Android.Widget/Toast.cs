// Stand-in for the Android host (Mono.Android): Android.Widget.Toast, printed to the host's output when shown.
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => HostRuntime.Host.Print("Toast: " + text);
    }
}
