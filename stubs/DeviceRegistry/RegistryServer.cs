/*
 * Stand-in for the device registry web service (device look-up by DI or UDI, a device's SNOMED
 * concepts) and its login service (API key -> ticket-granting ticket -> single-use service
 * ticket): a small HTTP server on 127.0.0.1 that answers from a data file of devices.
 *
 *   POST /cas/v1/api-key            apikey=KEY       -> 201, HTML form whose action is the TGT URL
 *   POST /cas/v1/api-key/TGT-...    service=...      -> a service ticket ST-... (text)
 *   GET  /api/v2/devices/lookup.json?di=DI | ?udi=UDI -> {gudid, productCodes[, udi]} or 404
 *   GET  /api/v2/devices/snomed?ticket=ST-...&di=DI   -> {concepts} (401 for a bad ticket)
 *
 * Data file (JSON): { "apiKeys": [...], "devices": [ { "gudid": { "device": {...} },
 * "productCodes": [...], "concepts": [...] } ] }, the device in the registry's own field names.
 * A UDI is matched by the DI it contains; GS1 application identifiers (01) DI, (11) made,
 * (17) expires, (10) lot, (21) serial are read from a "(nn)value" UDI; a lot or serial it lacks
 * is null.
 *
 * Usage: DeviceRegistry.exe [--port 8089] [--data devices.json]
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace DeviceRegistry
{
    /// <summary>
    /// Each request is accepted in OnRequest, which arms the next accept before answering, and is
    /// answered by Answer under a lock on the parsed data, so the two ticket sets change one
    /// request at a time. A granting ticket is stored as the full URL it was issued under and is
    /// kept for the life of the server. A service ticket is removed when the snomed path checks it,
    /// so a second use gives 401. A device is the first one with an identifier equal to the di
    /// query or contained in the udi query, and ParseUdi then rebuilds the identifiers from that
    /// udi.
    /// </summary>
    public class RegistryServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject data;
        private readonly HashSet<string> grantingTickets = new HashSet<string>();
        private readonly HashSet<string> serviceTickets = new HashSet<string>();

        /// <summary>"http://127.0.0.1:port" — the value for RenbeLia's registry settings.</summary>
        public string BaseAddress { get; }

        public RegistryServer(int port, string dataFile)
        {
            data = JObject.Parse(File.ReadAllText(dataFile));
            BaseAddress = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseAddress + "/");
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public static void Main(string[] args)
        {
            int port = 8089;
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "devices.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") file = args[i + 1];
            }
            using (RegistryServer server = new RegistryServer(port, file))
            {
                Console.WriteLine("Device registry listening on " + server.BaseAddress + " (Ctrl+C stops)");
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.EndGetContext(ar);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            int status = 200;
            string body, type = "application/json";
            lock (data)
                body = Answer(ctx.Request, ref status, ref type);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private string Answer(HttpListenerRequest request, ref int status, ref string type)
        {
            string path = request.Url.AbsolutePath;
            string form = request.HasEntityBody ? new StreamReader(request.InputStream).ReadToEnd() : "";
            if (request.HttpMethod == "POST" && path == "/cas/v1/api-key")
            {
                string key = Field(form, "apikey");
                if (!data["apiKeys"].Values<string>().Contains(key))
                    return Error(ref status, 401, "Invalid API key");
                string tgt = BaseAddress + path + "/TGT-" + Guid.NewGuid().ToString("N");
                grantingTickets.Add(tgt);
                status = 201;
                type = "text/html";
                return "<html><body><form action=\"" + tgt + "\" method=\"POST\"><input type=\"text\" name=\"service\"/></form></body></html>";
            }
            if (request.HttpMethod == "POST" && path.StartsWith("/cas/v1/api-key/TGT-"))
            {
                if (!grantingTickets.Contains(BaseAddress + path) || Field(form, "service") == "")
                    return Error(ref status, 401, "Invalid ticket-granting ticket");
                string st = "ST-" + Guid.NewGuid().ToString("N");
                serviceTickets.Add(st);
                type = "text/plain";
                return st;
            }
            if (request.HttpMethod != "GET")
                return Error(ref status, 405, "Method not allowed");
            string di = request.QueryString["di"], udi = request.QueryString["udi"];
            JObject device = data["devices"].Children<JObject>().FirstOrDefault(d => d.SelectTokens("gudid.device.identifiers.identifier[*].deviceId")
                .Any(id => (string)id == di || (udi != null && udi.Contains((string)id))));
            if (path == "/api/v2/devices/snomed")
            {
                if (!serviceTickets.Remove(request.QueryString["ticket"] ?? ""))
                    return Error(ref status, 401, "Invalid service ticket");
                return device == null ? Error(ref status, 404, "Device not found")
                                      : new JObject(new JProperty("concepts", device["concepts"] ?? new JArray())).ToString();
            }
            if (path != "/api/v2/devices/lookup.json")
                return Error(ref status, 404, "Not found");
            if (device == null)
                return Error(ref status, 404, "Device not found");
            JObject reply = new JObject(new JProperty("gudid", device["gudid"]), new JProperty("productCodes", device["productCodes"]));
            if (udi != null)
                reply["udi"] = ParseUdi(udi, device);
            return reply.ToString();
        }

        /// <summary>The udi section: the identifiers of a GS1 "(nn)value" UDI, dates as yyyy-MM-dd.</summary>
        private static JObject ParseUdi(string udi, JObject device)
        {
            Dictionary<string, string> ai = Regex.Matches(udi, @"\((\d\d)\)([^(]*)").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            Func<string, string> get = k => ai.ContainsKey(k) ? ai[k] : null;
            Func<string, string> date = k =>
            {
                DateTime d;
                return DateTime.TryParseExact(get(k), "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d.ToString("yyyy-MM-dd") : "";
            };
            JToken id = device.SelectTokens("gudid.device.identifiers.identifier[*]").First(i => udi.Contains((string)i["deviceId"]));
            return new JObject(new JProperty("udi", udi), new JProperty("issuingAgency", id["deviceIdIssuingAgency"]),
                new JProperty("di", id["deviceId"]), new JProperty("lotNumber", get("10")), new JProperty("serialNumber", get("21")),
                new JProperty("manufacturingDate", date("11")), new JProperty("expirationDate", date("17")));
        }

        private static string Field(string form, string name)
        {
            foreach (string pair in form.Split('&'))
                if (pair.StartsWith(name + "="))
                    return WebUtility.UrlDecode(pair.Substring(name.Length + 1));
            return "";
        }

        private static string Error(ref int status, int code, string message)
        {
            status = code;
            return new JObject(new JProperty("error", message)).ToString();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
