// Stand-in for the outside servers the app calls at fixed placeholder hosts (*.example, worldtimeapi.org): an HTTP proxy on 127.0.0.1 that answers for those hosts itself, over https with certificates from its own CA.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ServiceProxy
{
    public sealed class ProxyServer : IDisposable
    {
        // One CA per process, so that a process which trusted it once keeps trusting every proxy it starts.
        static readonly Lazy<X509Certificate2> Ca = new Lazy<X509Certificate2>(() =>
        {
            var req = new CertificateRequest("CN=ServiceProxy CA", ECDsa.Create(ECCurve.NamedCurves.nistP256), HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            return req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(10));
        });
        static readonly ConcurrentDictionary<string, X509Certificate2> HostCerts = new ConcurrentDictionary<string, X509Certificate2>();

        readonly TcpListener listener;
        readonly Services services;

        public int Port { get; }
        public string CaPemPath { get; }
        public string Url => "http://127.0.0.1:" + Port;

        ProxyServer(Dictionary<string, string> options)
        {
            services = new Services(options);
            CaPemPath = options.TryGetValue("ca-out", out var ca) ? ca : Path.Combine(Path.GetTempPath(), "serviceproxy-ca-" + Environment.ProcessId + ".pem");
            File.WriteAllText(CaPemPath, Ca.Value.ExportCertificatePem() + "\n");
            listener = new TcpListener(IPAddress.Loopback, options.TryGetValue("port", out var p) ? int.Parse(p) : 8888);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = AcceptLoop();
        }

        // Options: --port N (0: any free port), --ca-out FILE, --version N, --banned SERIAL[,SERIAL...], --apk FILE.
        public static ProxyServer Start(params string[] args) => new ProxyServer(Options(args));

        static Dictionary<string, string> Options(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];
            return options;
        }

        public static void Main(string[] args)
        {
            // The DL-check subscription answers unpaid: a started proxy allows no calls (only a test's own Start sets calls).
            var options = Options(args);
            options.Remove("calls");
            using var server = new ProxyServer(options);
            Console.WriteLine("ServiceProxy listening on " + server.Url + ", CA certificate in " + server.CaPemPath);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() => listener.Stop();

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    var req = await Read(stream);
                    if (req == null) return;
                    if (req.Method == "CONNECT")
                    {
                        string host = req.Target.Split(':')[0].ToLowerInvariant();
                        if (!services.Serves(host))
                        {
                            await Write(stream, Services.Text(502, "ServiceProxy does not serve " + host));
                            return;
                        }
                        await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n"));
                        var ssl = new SslStream(stream);
                        await ssl.AuthenticateAsServerAsync(HostCerts.GetOrAdd(host, IssueFor));
                        stream = ssl;
                        req = await Read(stream);
                        if (req == null) return;
                        req.Host = host;
                    }
                    else
                    {
                        var uri = new Uri(req.Target);
                        req.Host = uri.Host.ToLowerInvariant();
                        req.Target = uri.PathAndQuery;
                    }
                    Reply reply = services.Serves(req.Host) ? services.Handle(req) : Services.Text(502, "ServiceProxy does not serve " + req.Host);
                    Console.WriteLine("ServiceProxy: " + req.Method + " " + req.Host + req.Target + " -> " + reply.Status);
                    await Write(stream, reply);
                }
                catch (Exception e)
                {
                    Console.WriteLine("ServiceProxy: " + e.Message);
                }
            }
        }

        static X509Certificate2 IssueFor(string host)
        {
            var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var req = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256);
            var san = new SubjectAlternativeNameBuilder();
            san.AddDnsName(host);
            req.CertificateExtensions.Add(san.Build());
            req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            byte[] serial = RandomNumberGenerator.GetBytes(12);
            serial[0] &= 0x7f;
            using var cert = req.Create(Ca.Value, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1), serial);
            return cert.CopyWithPrivateKey(key);
        }

        // Reads one HTTP/1.1 request: request line, headers, and a body of Content-Length bytes.
        static async Task<Request> Read(Stream s)
        {
            string line = await ReadLine(s);
            if (string.IsNullOrEmpty(line)) return null;
            string[] parts = line.Split(' ');
            var req = new Request { Method = parts[0], Target = parts[1] };
            while (!string.IsNullOrEmpty(line = await ReadLine(s)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) req.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            if (req.Headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                await s.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            // A chunked request body, which HTTP/1.1 servers must accept, is not read here:
            // without Content-Length the body is taken as empty.
            req.Body = new byte[req.Headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
            await s.ReadExactlyAsync(req.Body);
            return req;
        }

        static async Task<string> ReadLine(Stream s)
        {
            var bytes = new List<byte>();
            var one = new byte[1];
            while (await s.ReadAsync(one) == 1 && one[0] != '\n')
                if (one[0] != '\r') bytes.Add(one[0]);
            return Encoding.Latin1.GetString(bytes.ToArray());
        }

        static async Task Write(Stream s, Reply reply)
        {
            // The reason phrase is the HttpStatusCode name, such as NotFound for 404 or
            // NotAcceptable for 406, not the standard wording. Every reply also closes the
            // connection, so each connection or CONNECT tunnel carries only one request.
            string head = "HTTP/1.1 " + reply.Status + " " + (HttpStatusCode)reply.Status + "\r\nContent-Type: " + reply.Type
                + "\r\nContent-Length: " + reply.Body.Length + "\r\nConnection: close\r\n\r\n";
            await s.WriteAsync(Encoding.ASCII.GetBytes(head));
            await s.WriteAsync(reply.Body);
            await s.FlushAsync();
        }
    }
}
