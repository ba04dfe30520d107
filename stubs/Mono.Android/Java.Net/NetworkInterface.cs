// Stand-in for the Android host (Mono.Android): Java.Net.NetworkInterface over this machine's interfaces, and Proxy.
using System.Linq;
using Java.Util;

namespace Java.Net
{
    public sealed class NetworkInterface : Java.Lang.Object
    {
        readonly System.Net.NetworkInformation.NetworkInterface nic;
        NetworkInterface(System.Net.NetworkInformation.NetworkInterface nic) { this.nic = nic; }

        public static IEnumeration NetworkInterfaces =>
            new Enumeration(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Select(n => new NetworkInterface(n)));

        public byte[] GetHardwareAddress()
        {
            var bytes = nic.GetPhysicalAddress().GetAddressBytes();
            return bytes.Length == 0 ? null : bytes;
        }
    }

    public class Proxy : Java.Lang.Object { }
}
