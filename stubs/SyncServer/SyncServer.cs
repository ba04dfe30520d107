// Stand-in for the app's sync server: the "/api/ScanAPI/..." calls of SendDataToServer, served on 127.0.0.1 and answered from what it was sent (kept in memory).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyncServer
{
    // Arguments: [--port 5080] [--account user:password]... [--config file.json]. The config file may hold
    // "settings" (LoginResponse fields, plus AllowLastNameCheck and QuantityTimeFrame in hours), "tagCodes"
    // (TagCodeFromServer objects) and "questionnaires" (Questionnaire objects).
    public sealed class Server : IDisposable
    {
        readonly WebApplication app;
        readonly object gate = new object();
        readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        readonly JObject settings = new JObject();
        readonly JArray tagCodes = new JArray(), questionnaires = new JArray();
        readonly List<JObject> scans = new List<JObject>(), tags = new List<JObject>(), photos = new List<JObject>(),
            quantities = new List<JObject>(), responses = new List<JObject>();
        readonly Dictionary<string, JObject> statuses = new Dictionary<string, JObject>(), phoneEmails = new Dictionary<string, JObject>();
        readonly Dictionary<string, int> counters = new Dictionary<string, int>();
        int nextTagId = 1;

        public string Url { get; }

        public static void Main(string[] args)
        {
            int i = Array.IndexOf(args, "--port");
            using Server server = Start(i >= 0 ? int.Parse(args[i + 1]) : 5080, args);
            Console.WriteLine("SyncServer on " + server.Url + ", accounts: " + (server.accounts.Count == 0 ? "none (every login is refused)" : string.Join(", ", server.accounts.Keys)));
            server.app.WaitForShutdown();
        }

        // Starts a server on 127.0.0.1:port (0 picks a free port, see Url); Dispose stops it.
        public static Server Start(int port, params string[] args) => new Server(port, args);

        Server(int port, string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--account")
                {
                    string[] a = args[++i].Split(':', 2);
                    accounts[a[0]] = a.Length > 1 ? a[1] : "";
                }
                else if (args[i] == "--config")
                {
                    JObject c = JObject.Parse(File.ReadAllText(args[++i]));
                    if (c["settings"] is JObject s) settings = s;
                    if (c["tagCodes"] is JArray t) tagCodes = t;
                    if (c["questionnaires"] is JArray q) questionnaires = q;
                }
            }
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            app = builder.Build();
            app.MapPost("/api/ScanAPI/{action}", Serve);
            app.StartAsync().GetAwaiter().GetResult();
            Url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
        }

        public void Dispose()
        {
            app.StopAsync().GetAwaiter().GetResult();
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        // The app posts its DataContract JSON as text/plain, so the body is read as text whatever its type.
        async Task Serve(HttpContext ctx)
        {
            (int status, JToken reply, string note) result;
            try
            {
                JObject body = JObject.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync());
                lock (gate) result = Handle((string)ctx.Request.RouteValues["action"], body);
            }
            catch (JsonException e) { result = (400, e.Message, "bad JSON"); }
            catch (Exception e) { result = (500, e.Message, e.GetType().Name + ": " + e.Message); }
            Console.WriteLine(ctx.Request.Method + " " + ctx.Request.Path + " " + result.status + " " + result.note);
            ctx.Response.StatusCode = result.status;
            bool text = result.reply.Type == JTokenType.String;
            ctx.Response.ContentType = text ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(text ? (string)result.reply : result.reply.ToString(Formatting.None));
        }

        (int, JToken, string) Handle(string action, JObject b)
        {
            JObject login = b["loginInfo"] as JObject ?? b;
            string user = Str(login, "username"), device = Str(login, "deviceID");
            if (!accounts.TryGetValue(user, out string password) || password != Str(login, "password"))
                return (401, "Invalid username or password", "login refused for '" + user + "'");
            JObject o;
            JArray list;
            string id;
            switch (action)
            {
                case "VerifyLogin":
                    o = (JObject)settings.DeepClone();
                    o["Feedback"] = "Login successful";
                    o["CurrentDateTime"] = DateTime.Now;
                    Counts(o, device);
                    return Ok(new JObject { ["response"] = o }, user + " on device '" + device + "'");
                case "HandleScan":
                    o = (JObject)b["customer"];
                    id = Str(o, "CustomerID");
                    JArray passbacks = Passbacks(o);
                    AddScan(o, device);
                    PutStatus((JObject)b["custStatus"]);
                    JObject scanResponse = new JObject { ["CustomerID"] = id, ["AddDate"] = o["AddDate"], ["passbacks"] = passbacks };
                    Counts(scanResponse, device);
                    JObject custStatusResponse = CustStatusResponse(o);
                    return Ok(new JObject { ["scanResponse"] = scanResponse, ["custStatusResponse"] = custStatusResponse },
                        id + ": " + passbacks.Count + " passbacks, " + custStatusResponse["tags"].Count() + " tags");
                case "InsertCustomer":
                    o = (JObject)b["customer"];
                    AddScan(o, device);
                    return Ok(new JObject { ["CustomerID"] = Str(o, "CustomerID") }, "scan of " + Str(o, "CustomerID"));
                case "InsertMultipleCustomers":
                    list = (JArray)b["customers"];
                    foreach (JObject s in list) AddScan(s, device);
                    return Ok(new JObject { ["count"] = list.Count }, list.Count + " scans");
                case "InsertCustStatus":
                    id = PutStatus((JObject)b["custStatus"]);
                    return Ok(new JObject { ["CustomerID"] = id }, "status of " + id);
                case "InsertMultipleCustStatuses":
                    list = (JArray)b["custStatuses"];
                    foreach (JObject s in list) PutStatus(s);
                    return Ok(new JObject { ["count"] = list.Count }, list.Count + " statuses");
                case "InsertTag":
                case "ClearTag":
                    o = (JObject)b["tag"];
                    id = Str(o, "CustomerID");
                    tags.RemoveAll(t => Str(t, "CustomerID") == id && Str(t, "OwnerID") == Str(o, "OwnerID"));
                    if (action == "InsertTag")
                    {
                        o["ID"] = nextTagId++;
                        tags.Add(o);
                    }
                    return Ok(new JObject { ["response"] = new JObject { ["CustomerID"] = id } },
                        (action == "InsertTag" ? "tagged " + id + " with '" + Str(o, "TagCode") + "'" : "cleared tag of " + id));
                case "RequestTagData":
                    id = Str((JObject)b["tag"], "CustomerID");
                    return TagLists(ActiveTags().Where(t => Str(t, "CustomerID") == id));
                case "GetTagList":
                    return TagLists(ActiveTags());
                case "TagsByLastName":
                    o = (JObject)b["tag"];
                    list = new JArray(ActiveTags().Where(t => Same(t, o, "LastName")).Select(t => t.DeepClone()));
                    return Ok(list, list.Count + " tags for last name '" + Str(o, "LastName") + "'");
                case "GetTagCodes":
                    // The reply is read both as TagCodeFromServer (ExpirationType, ExpirationDate) and as AlertCode (ExpType, Expiration).
                    list = new JArray();
                    foreach (JObject c in tagCodes)
                    {
                        JObject code = (JObject)c.DeepClone();
                        if (code["ExpirationType"] != null) code["ExpType"] = code["ExpirationType"];
                        if (code["ExpirationDate"] != null) code["Expiration"] = code["ExpirationDate"];
                        list.Add(code);
                    }
                    return Ok(new JObject { ["response"] = new JObject { ["tagCodes"] = list }, ["allowLastNameCheck"] = Flag("AllowLastNameCheck", true) },
                        list.Count + " codes");
                case "InsertPhoneEmail":
                    o = (JObject)b["phoneEmailObject"];
                    id = Str(o, "CustomerID");
                    phoneEmails[id] = o;
                    return Ok(PhoneEmail(o), "phone/e-mail of " + id);
                case "RetreivePhoneEmail":
                    id = Str((JObject)b["phoneEmailObject"], "CustomerID");
                    o = phoneEmails.GetValueOrDefault(id) ?? statuses.GetValueOrDefault(id);
                    if (o == null) return (404, "No phone or e-mail for this customer", "no phone/e-mail for " + id);
                    return Ok(PhoneEmail(o), "phone/e-mail of " + id);
                case "IncreaseScanCounter":
                case "DecreaseScanCounter":
                    counters[device] = Math.Max(0, counters.GetValueOrDefault(device) + (action[0] == 'I' ? 1 : -1));
                    o = new JObject();
                    Counts(o, device);
                    return Ok(new JObject { ["response"] = o }, "device '" + device + "' at " + counters[device]);
                case "UploadPhoto":
                    o = (JObject)b["photoObject"];
                    o["Image"] = b["Image"].ToObject<byte[]>();
                    photos.Add(o);
                    return Ok(new JObject { ["response"] = new JObject { ["successful"] = true, ["CustomerID"] = Str(o, "CustomerID") } },
                        "photo of " + Str(o, "CustomerID") + ", " + ((byte[])o["Image"]).Length + " bytes");
                case "GetOneImage":
                    id = Str(b, "customerID");
                    int index = (int?)b["index"] ?? 0;
                    List<JObject> mine = photos.Where(p => Str(p, "CustomerID") == id).ToList();
                    if (index < 0 || index >= mine.Count) return (404, "No photo " + index + " for this customer", "no photo " + index + " of " + id);
                    return Ok(new JObject { ["customerID"] = id, ["Image"] = mine[index]["Image"] }, "photo " + index + " of " + id);
                case "InsertQuantity":
                    o = (JObject)b["quantityTracker"];
                    if (!Resent(quantities, o, "AddTime")) quantities.Add(o);
                    return Ok(new JObject { ["response"] = new JObject { ["CustomerID"] = Str(o, "CustomerID") } }, "quantity " + o["Quantity"] + " for " + Str(o, "CustomerID"));
                case "PostRequestQuestionnaire":
                    return Ok(new JObject { ["Questionnaires"] = questionnaires }, questionnaires.Count + " questions");
                case "InsertQuestionResponses":
                    list = (JArray)b["QuestionnaireResponses"];
                    foreach (JObject s in list) responses.Add(s);
                    return Ok(new JObject { ["count"] = list.Count }, list.Count + " responses");
                default:
                    return (404, "Unknown call " + action, "unknown call");
            }
        }

        static (int, JToken, string) Ok(JToken reply, string note) => (200, reply, note);

        static (int, JToken, string) TagLists(IEnumerable<JObject> found)
        {
            JArray list = new JArray(found.Select(t => t.DeepClone()));
            return Ok(new JObject { ["response"] = new JObject { ["tagLists"] = list } }, list.Count + " tags");
        }

        static JObject PhoneEmail(JObject o) => new JObject { ["response"] = new JObject { ["Phone"] = Str(o, "Phone"), ["Email"] = Str(o, "Email") } };

        // A scan sent again (same customer and AddDate, as the app's queue identifies it) is kept and counted once.
        void AddScan(JObject scan, string device)
        {
            if (Resent(scans, scan, "AddDate")) return;
            scans.Add(scan);
            counters[device] = counters.GetValueOrDefault(device) + 1;
        }

        string PutStatus(JObject status)
        {
            string id = Str(status, "CustomerID");
            statuses[id] = status;
            return id;
        }

        void Counts(JObject o, string device)
        {
            o["GlobalScanCount"] = counters.Values.Sum();
            o["ScannerScanCount"] = counters.GetValueOrDefault(device);
        }

        // Earlier scans of the customer within PassbackTime hours, when EnablePassback is set.
        JArray Passbacks(JObject scan)
        {
            string id = Str(scan, "CustomerID");
            DateTime since = DateTime.Now.AddHours(-Number("PassbackTime", 8));
            return new JArray(scans.Where(s => Flag("EnablePassback", false) && Str(s, "CustomerID") == id && !JToken.DeepEquals(s["AddDate"], scan["AddDate"]) && Date(s, "AddDate", DateTime.MinValue) > since)
                .Select(s => new JObject { ["ScanTime"] = Date(s, "AddDate", DateTime.MinValue).ToString("yyyy-MM-dd HH:mm:ss"), ["ScanLocation"] = Str(s, "ScanLocation") }));
        }

        JObject CustStatusResponse(JObject scan)
        {
            string id = Str(scan, "CustomerID");
            List<JObject> mine = scans.Where(s => Str(s, "CustomerID") == id).ToList();
            JObject contact = phoneEmails.GetValueOrDefault(id) ?? statuses.GetValueOrDefault(id) ?? scan;
            DateTime since = DateTime.Now.AddHours(-Number("QuantityTimeFrame", 24));
            List<JObject> recent = quantities.Where(q => Str(q, "CustomerID") == id && Date(q, "AddTime", DateTime.MinValue) > since).ToList();
            return new JObject
            {
                ["CustomerID"] = id,
                ["AddDate"] = scan["AddDate"],
                ["tags"] = new JArray(ActiveTags().Where(t => Str(t, "CustomerID") == id).Select(t => t.DeepClone())),
                ["possibleTags"] = new JArray(ActiveTags().Where(t => Str(t, "CustomerID") != id && Same(t, scan, "FirstName") && Same(t, scan, "LastName")).Select(t => t.DeepClone())),
                ["PhotoCount"] = photos.Count(p => Str(p, "CustomerID") == id),
                ["VisitCount"] = mine.Select(s => Date(s, "AddDate", DateTime.MinValue).Date).Distinct().Count(),
                ["ScanCount"] = mine.Count,
                ["QuantityTracked"] = recent.Sum(q => (double?)q["Quantity"] ?? 0),
                ["QuantityTracker"] = new JArray(recent.Select(q => q.DeepClone())),
                ["Phone"] = Str(contact, "Phone"),
                ["Email"] = Str(contact, "Email"),
                ["LeafLogixEnabled"] = false,
            };
        }

        IEnumerable<JObject> ActiveTags() => tags.Where(t => Str(t, "TagCode") != "" && Date(t, "TagExpiration", DateTime.MaxValue) > DateTime.Now);

        bool Flag(string name, bool otherwise) => (bool?)settings[name] ?? otherwise;

        double Number(string name, double otherwise) => (double?)settings[name] ?? otherwise;

        static bool Resent(List<JObject> list, JObject o, string date) =>
            list.Any(x => Str(x, "CustomerID") == Str(o, "CustomerID") && JToken.DeepEquals(x[date], o[date]));

        static string Str(JObject o, string name) => (string)o?[name] ?? "";

        static bool Same(JObject a, JObject b, string name) => Str(a, name) != "" && string.Equals(Str(a, name), Str(b, name), StringComparison.OrdinalIgnoreCase);

        static DateTime Date(JObject o, string name, DateTime otherwise) => o[name] == null || o[name].Type == JTokenType.Null ? otherwise : (DateTime)o[name];
    }
}
