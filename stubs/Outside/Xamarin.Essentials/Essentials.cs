// Stand-in for Xamarin.Essentials: Platform.Init, Connectivity from this machine's real network state, and Clipboard.
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        // Nothing the app uses needs the activity.
        public static void Init(Activity activity, Bundle bundle) { }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        // Internet when a non-loopback interface is up with a gateway, Local when one is up without, else None.
        public static NetworkAccess NetworkAccess
        {
            get
            {
                var up = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .ToList();
                if (up.Count == 0) return NetworkAccess.None;
                return up.Any(n => n.GetIPProperties().GatewayAddresses.Count > 0) ? NetworkAccess.Internet : NetworkAccess.Local;
            }
        }
    }

    public static class Clipboard
    {
        public static string Text { get; private set; }

        public static Task SetTextAsync(string text)
        {
            Text = text;
            HostRuntime.Host.Print("clipboard: " + text);
            return Task.CompletedTask;
        }
    }
}
