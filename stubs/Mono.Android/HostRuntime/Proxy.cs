// Stand-in for the Android host: the device's proxy setting and its user-installed CA certificate, applied to this process's HTTP stack.
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;

namespace HostRuntime
{
    public static partial class Host
    {
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        // HttpClient, WebRequest and WebClient go through the proxy (local addresses direct; none: direct) and trust the CA
        // in the PEM file. Call it before the process's first https request: the trust store is read once, from SSL_CERT_FILE.
        public static void SetDeviceProxy(string proxyUrl, string caPemFile)
        {
            var proxy = proxyUrl == null ? new WebProxy() : new WebProxy(proxyUrl, true);
            HttpClient.DefaultProxy = proxy;
            WebRequest.DefaultWebProxy = proxy;
            if (caPemFile != null) setenv("SSL_CERT_FILE", caPemFile, 1);
        }
    }
}
