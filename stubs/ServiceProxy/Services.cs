// Part of the ServiceProxy stand-in for the outside servers: what each placeholder host answers, worked out from the request; accounts and call limits are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AamvaHandler;
using BrabeNex;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServiceProxy
{
    sealed class Request
    {
        public string Method, Target, Host;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body;
        public string Text => Encoding.UTF8.GetString(Body);
        public string Path => Uri.UnescapeDataString(Target.Split('?')[0]);
        public Dictionary<string, string> Query => Target.Contains('?') ? Target.Substring(Target.IndexOf('?') + 1).Split('&')
            .Select(p => p.Split('=', 2)).GroupBy(p => Uri.UnescapeDataString(p[0])).ToDictionary(g => g.Key, g => g.First().Length > 1 ? Uri.UnescapeDataString(g.First()[1]) : "")
            : new Dictionary<string, string>();
    }

    sealed class Reply
    {
        public int Status;
        public string Type;
        public byte[] Body;
    }

    sealed class Services
    {
        const string DlCheckProduct = "DL Check Service";

        sealed class Account
        {
            public Guid AccountId = Guid.NewGuid();
            public string UserId, FirstName, LastName, StripeClientId;
            public int AccountCalls, UserCalls;
        }

        sealed class Seen
        {
            public int Count, RowId;
            public DateTime First, Last;
        }

        static readonly string[] Hosts =
        {
            "verification-service.example", "scanservice.example", "verify-service.example", "reporting.example",
            "leadreporting.example", "licenseserver.velrator.example", "updates.example", "downloads.example",
            "accountsapi.example", "api.example", "productsapi.example", "transactionsapi.example", "dmvcheck.example",
            "worldtimeapi.org"
        };

        readonly object gate = new object();
        readonly string version;
        readonly string[] banned;
        readonly string apkFile;
        readonly int calls;
        readonly Guid productId = Guid.NewGuid();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, Seen> seen = new Dictionary<string, Seen>();
        readonly HashSet<string> dmvChecked = new HashSet<string>();

        public Services(Dictionary<string, string> options)
        {
            version = options.TryGetValue("version", out var v) ? v : "0";
            banned = options.TryGetValue("banned", out var b) ? b.Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            apkFile = options.TryGetValue("apk", out var a) ? a : null;
            calls = options.TryGetValue("calls", out var c) ? int.Parse(c) : 0;
        }

        public bool Serves(string host) => Hosts.Contains(host);

        public Reply Handle(Request r)
        {
            string path = r.Path.ToLowerInvariant();
            string[] seg = r.Path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            bool bearer = r.Headers.TryGetValue("Authorization", out var auth) && auth.StartsWith("Bearer ") && auth.Length > 7;
            lock (gate)
            {
                switch (r.Host + " " + r.Method + " " + path)
                {
                    // The public World Time API answers this with more fields, such as
                    // abbreviation, day_of_week, dst and week_number. Here only these five are
                    // given.
                    case "worldtimeapi.org GET /api/timezone/etc/utc":
                        var now = DateTimeOffset.UtcNow;
                        return Json(200, new JObject
                        {
                            ["datetime"] = now.ToString("yyyy-MM-ddTHH:mm:ss.ffffffzzz"), ["timezone"] = "Etc/UTC",
                            ["unixtime"] = now.ToUnixTimeSeconds(), ["utc_datetime"] = now.ToString("yyyy-MM-ddTHH:mm:ss.ffffffzzz"),
                            ["utc_offset"] = "+00:00"
                        });
                    case "updates.example GET /elleza/elleza_update_version.txt":
                        return Text(200, version + "\n");
                    case "updates.example GET /elleza/problemserialnumbers.txt":
                        return Text(200, string.Concat(banned.Select(s => s + "\n")));
                    case "updates.example GET /mrz/mrzupgrade.apk":
                    case "downloads.example GET /app/app.apk":
                        // Without --apk, the MRZ upgrade download is a line of text sent under the
                        // APK content type.
                        byte[] apk = apkFile != null ? File.ReadAllBytes(apkFile) : r.Host == "downloads.example" ? AppPackage()
                            : Encoding.UTF8.GetBytes("ServiceProxy download " + r.Path + "\n");
                        return new Reply { Status = 200, Type = "application/vnd.android.package-archive", Body = apk };
                    case "reporting.example POST /api/report/sendemailforsmartactivationcode":
                    case "reporting.example POST /api/report/sendemailforuserregistration":
                    case "reporting.example POST /api/identifakereport/sendemailforfeatureregistration":
                    case "leadreporting.example POST /api/leadreport/customerleadsubmission":
                        return Email(r);
                    case "scanservice.example POST /api/idsentrytestapp/pingserver":
                        return Text(200, "ServiceProxy up at " + DateTime.UtcNow.ToString("o"));
                    case "scanservice.example POST /api/idsentrytestapp/sendproblemid":
                        return r.Body.Length == 0 ? Text(400, "No ID data sent")
                            : Json(200, new JObject { ["received"] = r.Body.Length, ["reference"] = Hash(r.Text) });
                }
                if (r.Host == "licenseserver.velrator.example")
                    return Refuse(path, r.Query);
                if (r.Host.EndsWith("service.example") || r.Host.StartsWith("dmvcheck") || r.Host.EndsWith("api.example"))
                {
                    if (!bearer) return Text(401, "Bearer token required");
                    try { return IdAndAccounts(r, path, seg, auth.Substring(7)); }
                    catch (JsonException e) { return Text(400, e.Message); }
                }
                return Text(404, "Not found: " + r.Path);
            }
        }

        Reply IdAndAccounts(Request r, string path, string[] seg, string token)
        {
            switch (r.Host + " " + r.Method + " " + path)
            {
                case "verification-service.example POST /api/torrireltestapp/reviewidinfo":
                    var started = DateTime.UtcNow;
                    var lic = License.FromBarcode(r.Text);
                    var visit = Visit(lic);
                    return Json(200, new TestedID
                    {
                        CustomerID = lic.Number ?? Hash(r.Text), State = lic.IssuingState, FormatTestResult = lic.WellFormed,
                        RegexMatch = lic.WellFormed, IssuingStateMissing = lic.IssuingState == null, TestValidity = lic.Validity,
                        Age = lic.Age, IssueDate = lic.Issued.GetValueOrDefault(), resultTime = DateTime.UtcNow,
                        totalTime = (float)(DateTime.UtcNow - started).TotalSeconds, MatchingTestID = visit.RowId,
                        WithinTestDateRange = lic.Issued <= DateTime.Today && !lic.Expired, EyeColorMatchFound = lic.Eyes != null,
                        DMVCheckFound = dmvChecked.Contains(lic.Key), DMVCheckPassed = dmvChecked.Contains(lic.Key) && lic.Validity == 1
                    });
                case "verify-service.example POST /api/torrirelwebapp/receiverawdata":
                case "verify-service.example POST /api/torrirelwebapp/receiverawdataspoof":
                    return Json(200, Validation(License.FromBarcode(r.Text)));
                case "verify-service.example POST /api/torrirelwebapp/receivedriverslicensedata":
                case "verify-service.example POST /api/torrirelwebapp/receivedriverslicensedataspoof":
                    return Json(200, Validation(License.FromJson(r.Text)));
                case "verify-service.example POST /api/torrirelwebapp/receivedata":
                    var scanned = License.FromBarcode(r.Text);
                    var check = Check(scanned);
                    long fingerprint = check.id_scan_fingerprint;
                    var sendObject = new TorriRelSendObject();
                    sendObject.id_scan.PopulateWithData(fingerprint, null, dmvChecked.Contains(scanned.Key), check.DeclaredReal, DateTime.Now);
                    sendObject.aamva_check_result.PopulateDataAamvaResponse(check, fingerprint);
                    return Json(200, sendObject);
                case "dmvcheck.example GET /api/idsentrywebapp/checkstatus":
                    var status = License.FromBarcode(r.Headers.TryGetValue("RawData", out var raw) ? raw : "");
                    var answer = new JObject { ["CustomerID"] = status.Number, ["State"] = status.IssuingState, ["Errors"] = new JArray(status.Errors) };
                    return Json(!status.WellFormed ? 406 : dmvChecked.Contains(status.Key) ? 201 : 200, answer);
            }
            if (r.Method == "GET" && seg.Length == 2 && seg[0] == "Users" && (r.Host == "accountsapi.example" || r.Host == "api.example"))
            {
                string subject = TokenSubject(token);
                if (subject != null && subject != seg[1]) return Text(403, "The token is not for user " + seg[1]);
                if (!accounts.TryGetValue(seg[1], out var account))
                {
                    var claims = TokenClaims(token);
                    account = accounts[seg[1]] = new Account
                    {
                        UserId = seg[1], AccountCalls = calls, UserCalls = calls,
                        FirstName = (string)claims?["given_name"] ?? "", LastName = (string)claims?["family_name"] ?? ""
                    };
                    account.StripeClientId = "cus_" + account.AccountId.ToString("N").Substring(0, 14);
                }
                return Json(200, AccountJson(account));
            }
            if (r.Method == "GET" && r.Host == "productsapi.example" && seg.Length == 2 && seg[0] == "Customer")
            {
                var account = accounts.Values.FirstOrDefault(a => a.StripeClientId == seg[1]);
                return account == null ? Text(404, "No customer " + seg[1]) : Json(200, AccountJson(account));
            }
            if (r.Method == "POST" && r.Host == "transactionsapi.example" && path == "/externalcalls")
                return Transaction(JObject.Parse(r.Text));
            return Text(404, "Not found: " + r.Path);
        }

        Reply Transaction(JObject call)
        {
            var account = accounts.Values.FirstOrDefault(a => a.AccountId.ToString() == (string)call["AccountId"]);
            if (account == null) return Text(404, "No account " + call["AccountId"]);
            bool dlCheck = (string)call["ServiceCode"] == "AMV";
            if (dlCheck && (string)call["ProductId"] != productId.ToString()) return Text(400, "Unknown product " + call["ProductId"]);
            License lic = dlCheck ? License.FromJson((string)call["Payload"]) : null;
            if (dlCheck && string.IsNullOrEmpty(lic.IssuingState)) return Text(200, "Not supported state");
            bool exceeded = account.UserCalls <= 0 || account.AccountCalls <= 0;
            if (!exceeded)
            {
                account.UserCalls--;
                account.AccountCalls--;
            }
            var limits = new JObject
            {
                ["maxAllowedCalls"] = calls, ["maxAllowedCallsExceeded"] = exceeded,
                ["accountMaxAllowedCalls"] = account.AccountCalls, ["userMaxAllowedCalls"] = account.UserCalls
            };
            if (!dlCheck)
                return Json(200, new JObject { ["TransactionId"] = Guid.NewGuid(), ["ServiceSubscriptionData"] = limits });
            JObject result = null;
            if (!exceeded)
            {
                result = new JObject();
                foreach (var p in JObject.FromObject(Check(lic)).Properties())
                    result[string.Concat(p.Name.Split('_').Select((w, i) => i == 0 ? w : char.ToUpperInvariant(w[0]) + w.Substring(1)))] = p.Value;
                dmvChecked.Add(lic.Key);
            }
            return Json(200, new JObject { ["checkResult"] = result, ["serviceSubscriptionData"] = limits });
        }

        JObject AccountJson(Account a) => new JObject
        {
            ["accountId"] = a.AccountId, ["userId"] = a.UserId, ["firstName"] = a.FirstName, ["lastName"] = a.LastName,
            ["stripeClientId"] = a.StripeClientId,
            ["productCallsStatus"] = new JArray(new JObject
            {
                ["ProductName"] = DlCheckProduct, ["ProductId"] = productId, ["AccountMaxAllowedCalls"] = a.AccountCalls,
                ["UserMaxAllowedCalls"] = a.UserCalls, ["Allowed"] = a.UserCalls > 0 && a.AccountCalls > 0
            })
        };

        // Counts the checks of each licence, for the repeat count and run dates of a check result.
        Seen Visit(License lic)
        {
            if (!seen.TryGetValue(lic.Key, out var s))
                s = seen[lic.Key] = new Seen { RowId = seen.Count + 1, First = DateTime.Now };
            s.Count++;
            s.Last = DateTime.Now;
            return s;
        }

        AamvaCheckResult Check(License lic)
        {
            var visit = Visit(lic);
            var result = new AamvaCheckResult
            {
                CustomerID = lic.Number, State = lic.IssuingState, DeclaredReal = lic.Validity == 1, RealScore = lic.Score(),
                replay = visit.Count > 1, transaction_locator_id = Guid.NewGuid().ToString("N").Substring(0, 20),
                numberOfRepeats = visit.Count, dateFirstRun = visit.First, dateLastRun = visit.Last, RowID = visit.RowId,
                id_scan_fingerprint = BitConverter.ToInt64(SHA256.HashData(Encoding.UTF8.GetBytes(lic.Key))) & 0x1FFFFFFFFFFFFF
            };
            var json = JObject.FromObject(result);
            foreach (var i in lic.Indicators()) json[i.Key] = i.Value;
            return json.ToObject<AamvaCheckResult>();
        }

        ValidationResponse Validation(License lic) => new ValidationResponse
        {
            SuccessfulRequest = true,
            ResponseMessage = lic.Validity == 1 ? "Valid" : lic.Validity == 0 ? "Expired" : "Invalid: " + string.Join("; ", lic.Errors),
            AamvaCheckResult = Check(lic),
            Errors = lic.Errors,
            CustomerInfo = new CustomerInfo
            {
                FirstName = lic.First, LastName = lic.Last, IssuedState = lic.IssuingState, AddressState = lic.State,
                AddressStreet = lic.Street, AddressCity = lic.City, AddressZipcode = lic.Zip
            }
        };

        // The e-mail requests: the request is accepted when it names an e-mail address, and the reply confirms what was sent.
        static Reply Email(Request r)
        {
            JObject sent;
            try { sent = JObject.Parse(r.Text); }
            catch (JsonException) { return Text(400, "The request is not JSON"); }
            string email = (string)sent.GetValue("email", StringComparison.OrdinalIgnoreCase);
            if (email == null || !email.Contains('@')) return Text(400, "No valid e-mail address");
            return Json(200, new JObject { ["sent"] = true, ["to"] = email, ["request"] = r.Path.Split('/').Last(), ["received"] = sent });
        }

        // The licence server always refuses: no activation key is ever handed out.
        static Reply Refuse(string path, Dictionary<string, string> query)
        {
            if (path.EndsWith("/retrieveactivationkeyhttp"))
                return new Reply { Status = 200, Type = "text/xml; charset=utf-8", Body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><QuickLicenseManager><error>No license found for this device.</error></QuickLicenseManager>") };
            if (path.EndsWith("/updateuserinformation"))
            {
                string key = query.TryGetValue("is_avkey", out var k) ? k : null;
                string error = key == null ? "No activation key was given." : "The activation key " + key + " was not found.";
                return new Reply { Status = 200, Type = "text/xml; charset=utf-8", Body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><QuickLicenseManager><error>" + System.Security.SecurityElement.Escape(error) + "</error></QuickLicenseManager>") };
            }
            return Text(403, "The license server refuses this request.");
        }

        // The app's update, unless --apk names a file: a package holding the app's own manifest, with --version as its version code.
        byte[] AppPackage()
        {
            using var manifest = typeof(Services).Assembly.GetManifestResourceStream("AndroidManifest.xml");
            var xml = System.Xml.Linq.XDocument.Load(manifest);
            if (int.TryParse(version, out int code) && code > 0)
                xml.Root.SetAttributeValue(System.Xml.Linq.XNamespace.Get("http://schemas.android.com/apk/res/android") + "versionCode", code);
            using var bytes = new MemoryStream();
            // The package holds only the manifest, as text XML. A real APK stores its manifest in
            // Android's binary XML and also carries code, resources and a signature, none of which
            // are in this package.
            using (var zip = new System.IO.Compression.ZipArchive(bytes, System.IO.Compression.ZipArchiveMode.Create))
            using (var entry = zip.CreateEntry("AndroidManifest.xml").Open())
                xml.Save(entry);
            return bytes.ToArray();
        }

        static JObject TokenClaims(string token)
        {
            string[] parts = token.Split('.');
            if (parts.Length != 3) return null;
            try
            {
                string payload = parts[1].Replace('-', '+').Replace('_', '/');
                return JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '='))));
            }
            catch (Exception) { return null; }
        }

        static string TokenSubject(string token) => (string)TokenClaims(token)?["sub"];

        static string Hash(string s) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).Substring(0, 12);

        public static Reply Text(int status, string text) =>
            new Reply { Status = status, Type = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) };

        static Reply Json(int status, object value) =>
            new Reply { Status = status, Type = "application/json; charset=utf-8", Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)) };
    }
}
