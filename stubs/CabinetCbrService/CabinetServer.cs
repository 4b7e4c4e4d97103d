// Stand-in for the Bank of Russia personal cabinet REST service (portal ".../back/rapi2/") that part 011
// (RENBERIO.QuasaNex.CabinetCBR, Engine/Reglament) calls: an HttpListener on 127.0.0.1 over a folder.
// The folder mirrors the request paths:
//   messages/<messageId>/message.json                           a message, as the portal lists it
//   messages/<messageId>/files/<fileId>                         a file of the message
//   messages/<messageId>/receipts/<receiptId>/files/<fileId>    a file of a receipt
//   profile/users.json                                          the profile's users
// Answers: GET messages[?MinDateTime=..&MaxDateTime=..] (ascending by CreationDate, both bounds inclusive),
// GET messages/{id}, GET .../files/{fileId}/download, GET profile/users; every request needs Basic authentication.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace CabinetCbrService
{
    public class CabinetServer : StandIns.ListenerServer
    {
        readonly string store, login, password;

        public CabinetServer(string store, int port, string login = null, string password = null) : base(port)
        {
            this.store = Path.GetFullPath(store);
            this.login = login;
            this.password = password;
        }

        protected override void Serve(HttpListenerContext ctx)
        {
            int status = 500;
            try
            {
                byte[] body = null;
                if (!Authorized(ctx.Request.Headers["Authorization"]))
                {
                    status = 401;
                    ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"cabinet\"");
                }
                else
                {
                    body = Answer(ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, ctx.Request.QueryString["MinDateTime"], ctx.Request.QueryString["MaxDateTime"]);
                    status = body == null ? 404 : 200;
                }
                ctx.Response.StatusCode = status;
                if (body != null)
                {
                    ctx.Response.ContentType = ctx.Request.Url.AbsolutePath.EndsWith("/download") ? "application/octet-stream" : "application/json; charset=utf-8";
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { ctx.Response.StatusCode = status = 500; } catch { }
            }
            finally
            {
                Console.WriteLine("{0} {1} -> {2}", ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery, status);
                ctx.Response.Close();
            }
        }

        bool Authorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ")) return false;
            string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            return string.IsNullOrEmpty(login) ? pair[0].Length > 0 : pair[0] == login && pair.Length == 2 && pair[1] == (password ?? "");
        }

        /// <summary>The body for a request, or null when there is nothing at that path.</summary>
        byte[] Answer(string method, string path, string min, string max)
        {
            if (method != "GET") return null;
            Match m;
            if (Regex.IsMatch(path, "/messages/?$"))
                return Encoding.UTF8.GetBytes("[" + string.Join(",", ListMessages(Bound(min), Bound(max))) + "]");
            if ((m = Regex.Match(path, "/(messages/[^/]+)/?$")).Success)
                return Read(Path.Combine(m.Groups[1].Value, "message.json"));
            if ((m = Regex.Match(path, "/(messages/[^/]+/(receipts/[^/]+/)?files/[^/]+)/download$")).Success)
                return Read(m.Groups[1].Value);
            if ((m = Regex.Match(path, "/(profile/users)/?$")).Success)
                return Read(m.Groups[1].Value + ".json");
            return null;
        }

        static DateTimeOffset? Bound(string s)
        {
            return string.IsNullOrEmpty(s) ? (DateTimeOffset?)null : DateTimeOffset.Parse(s, CultureInfo.InvariantCulture);
        }

        IEnumerable<string> ListMessages(DateTimeOffset? min, DateTimeOffset? max)
        {
            string dir = Path.Combine(store, "messages");
            if (!Directory.Exists(dir)) return Enumerable.Empty<string>();
            return Directory.GetDirectories(dir).Select(d => Path.Combine(d, "message.json")).Where(File.Exists)
                .Select(f => File.ReadAllText(f, Encoding.UTF8))
                .Select(json => new { json, dt = Created(json) })
                .Where(x => (min == null || x.dt >= min) && (max == null || x.dt <= max))
                .OrderBy(x => x.dt).Select(x => x.json.Trim());
        }

        static DateTimeOffset? Created(string json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                JsonElement e;
                return doc.RootElement.TryGetProperty("CreationDate", out e) && e.ValueKind == JsonValueKind.String ? e.GetDateTimeOffset() : (DateTimeOffset?)null;
            }
        }

        byte[] Read(string relative)
        {
            string file = Path.GetFullPath(Path.Combine(store, relative.Replace('/', Path.DirectorySeparatorChar)));
            return file.StartsWith(store) && File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }
}
