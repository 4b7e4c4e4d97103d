// Stand-in for the SBIS (Saby Docs) JSON-RPC service that part 021 (RENBERIO.QuasaNex.SbisApi, SbisApiFactory)
// calls at https://online.sbis.ru/auth/service/ and https://online.sbis.ru/service/?srv=1.
// SbisApiFactory builds its HttpClient on the system proxy (WebRequest.GetSystemWebProxy, under Mono the
// http_proxy variable), so this server is that proxy: a TcpListener on 127.0.0.1 that answers CONNECT for the
// SBIS host with TLS under its own certificate (made at the first start: <folder>/tls/, the .pem is the one to
// trust, e.g. `cert-sync --user <folder>/tls/sbis-standin.pem`) and serves the requests inside; plain requests
// are served too.
// The folder:
//   accounts.txt                         "login;password" lines, who may log in (СБИС.Аутентифицировать)
//   certs/*.cer                          certificates registered for log-in by certificate
//   orgs/<INN>_<KPP>/name.txt            one of our organizations (a 12-digit INN alone: a private person)
//   orgs/<org>/departments.txt           "code;name" lines, its departments
//   orgs/<org>/docs/<id>/card.json       the card of a document, in the service's own field names (Название,
//                                        Номер, Дата, Сумма, Тип, Направление, Контрагент, Состояние, ...)
//   orgs/<org>/docs/<id>/files/*         its files: the attachments (a ".sgn" file is the signature of the file
//                                        of the same name) and the archive that СсылкаНаАрхив returns zipped
// A document's event is the latest change of its folder (unless card.json lists "Событие").
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SbisService
{
    /// <summary>
    /// Serves SBIS calls from the folder alone, with no outside connection. Organizations,
    /// documents and events are read from disk on each request, and the JSON-RPC answers carry only
    /// the fields this code builds.
    /// </summary>
    public class SbisServer : IDisposable
    {
        const string DateTimeFormat = "dd.MM.yyyy HH.mm.ss";
        readonly string store;
        readonly TcpListener listener;
        readonly X509Certificate2 tlsCert;
        /// <summary>
        /// Sessions are kept only in memory until the process stops and are never removed, so the
        /// expiry named in the 401 message never happens here.
        /// </summary>
        readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();

        public SbisServer(string store, int port, string host = "online.sbis.ru")
        {
            this.store = Path.GetFullPath(store);
            listener = new TcpListener(IPAddress.Loopback, port);
            tlsCert = TlsCertificate.Load(Path.Combine(this.store, "tls"), host);
        }

        /// <summary>The PEM file of the certificate the server shows for the SBIS host.</summary>
        public string CertificatePem => Path.Combine(store, "tls", "sbis-standin.pem");

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); } catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Connection(client));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { listener.Stop(); }

        void Connection(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    string scheme = "http", host = null;
                    while (true)
                    {
                        var req = Request.Read(stream);
                        if (req == null) return;
                        if (req.Method == "CONNECT")
                        {
                            // Every CONNECT is answered here and never tunnelled on. Whatever host
                            // it names, the client gets TLS under the one certificate made for the
                            // SBIS host, where a real proxy would connect to that host.
                            host = req.Target.Split(':')[0];
                            var hello = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                            stream.Write(hello, 0, hello.Length);
                            var ssl = new SslStream(stream);
                            ssl.AuthenticateAsServer(tlsCert, false, SslProtocols.Tls12, false);
                            stream = ssl;
                            scheme = "https";
                            continue;
                        }
                        var uri = req.Target.StartsWith("http") ? new Uri(req.Target) : new Uri(scheme + "://" + (host ?? req.Header("Host")) + req.Target);
                        var (status, type, body) = Handle(req, uri);
                        var head = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: keep-alive\r\n\r\n",
                            status, status == 200 ? "OK" : "Error", type, body.Length));
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                        stream.Flush();
                    }
                }
                catch (IOException) { }
                catch (Exception e) { Console.Error.WriteLine(e); }
            }
        }

        (int, string, byte[]) Handle(Request req, Uri uri)
        {
            var baseUrl = uri.GetLeftPart(UriPartial.Authority);
            var path = uri.AbsolutePath.TrimEnd('/');
            if (req.Method == "GET" && (path.StartsWith("/archive/") || path.StartsWith("/file/")))
            {
                if (!sessions.ContainsKey(req.Header("X-SBISSessionID") ?? "")) return (401, "text/plain", Encoding.UTF8.GetBytes("Unauthorized"));
                var parts = path.Split('/').Skip(2).Select(Uri.UnescapeDataString).ToArray();
                var doc = FindDoc(parts[0]);
                if (doc == null) return (404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                if (parts.Length > 1)
                {
                    var file = Path.Combine(doc.Dir, "files", Path.GetFileName(parts[1]));
                    return File.Exists(file) ? (200, "application/octet-stream", File.ReadAllBytes(file)) : (404, "text/plain", new byte[0]);
                }
                return (200, "application/zip", Zip(Path.Combine(doc.Dir, "files")));
            }
            JObject call;
            try { call = JObject.Parse(Encoding.UTF8.GetString(req.Body)); }
            catch { return Reply(400, null, "Запрос не является JSON-RPC"); }
            var method = (string)call["method"];
            var prm = call["params"] as JObject ?? new JObject();
            try
            {
                if (path == "/auth/service") return Reply(200, Auth(method, prm), null);
                if (path != "/service") return Reply(404, null, "Нет такого адреса: " + path);
                if (!sessions.ContainsKey(req.Header("X-SBISSessionID") ?? "")) return Reply(401, null, "Сессия не найдена или истекла. Выполните вход.");
                switch (method)
                {
                    case "СБИС.СписокНашихОрганизаций":
                        return Reply(200, new JObject { ["НашаОрганизация"] = new JArray(Orgs().Select(o => o.Card())), ["Навигация"] = new JObject { ["ЕстьЕще"] = "Нет" } }, null);
                    case "СБИС.СписокПодразделений":
                        var org = FindOrg(prm["Параметр"]?["Фильтр"]?["Организация"]) ?? throw new RpcException("Организация не найдена");
                        return Reply(200, new JObject
                        {
                            ["Подразделение"] = new JArray(Lines(Path.Combine(org.Dir, "departments.txt")).Select(l => l.Split(';'))
                                .Select(p => new JObject { ["Код"] = p[0], ["Название"] = p.Length > 1 ? p[1] : p[0], ["Идентификатор"] = org.Inn + "-" + p[0] }))
                        }, null);
                    case "СБИС.ИнформацияОКонтрагенте":
                        var who = prm["Участник"];
                        var inn = (string)(who?["СвЮЛ"]?["ИНН"] ?? who?["СвФЛ"]?["ИНН"]);
                        var kpp = (string)who?["СвЮЛ"]?["КПП"];
                        var found = Orgs().SelectMany(o => o.Docs()).Select(d => d.Card["Контрагент"]).Where(c => c != null)
                            .FirstOrDefault(c => (string)(c["СвЮЛ"]?["ИНН"] ?? c["СвФЛ"]?["ИНН"]) == inn && (kpp == null || (string)c["СвЮЛ"]?["КПП"] == kpp));
                        return Reply(200, found ?? throw new RpcException("Контрагент не найден: " + inn), null);
                    case "СБИС.СписокИзменений":
                        return Reply(200, Changes(prm["Фильтр"], baseUrl), null);
                    case "СБИС.ПрочитатьДокумент":
                        var d = FindDoc((string)prm["Документ"]?["Идентификатор"]) ?? throw new RpcException("Документ не найден");
                        return Reply(200, d.Json(baseUrl), null);
                    default:
                        return Reply(200, null, "Метод не поддерживается: " + method);
                }
            }
            catch (RpcException e) { return Reply(200, null, e.Message); }
        }

        JToken Auth(string method, JObject prm)
        {
            switch (method)
            {
                case "СБИС.Аутентифицировать":
                    var login = (string)prm["Параметр"]?["Логин"];
                    var password = (string)prm["Параметр"]?["Пароль"];
                    if (!Lines(Path.Combine(store, "accounts.txt")).Select(l => l.Split(';')).Any(p => p[0] == login && p.Length > 1 && p[1] == password))
                        throw new RpcException("Неверный логин или пароль.");
                    return NewSession(login);
                case "СБИС.СписокСертификатовДляАутентификации":
                    var known = Registered();
                    return new JObject
                    {
                        ["Сертификат"] = new JArray((prm["Параметр"]?["Данные"] as JArray ?? new JArray()).Select(c => new JObject
                        {
                            ["Отпечаток"] = c["Отпечаток"],
                            ["Аутентификация"] = new JObject { ["Зарегистрирован"] = known.Contains(((string)c["Отпечаток"] ?? "").ToUpperInvariant()) ? "Да" : "Нет" }
                        }))
                    };
                case "СБИС.АутентифицироватьПоСертификату":
                    var cert = new X509Certificate2(Convert.FromBase64String((string)prm["Данные"]?["ДвоичныеДанные"] ?? ""));
                    if (!Registered().Contains(cert.Thumbprint)) throw new RpcException("Сертификат не зарегистрирован для входа.");
                    // The session goes back encrypted to the certificate's owner.
                    var cms = new EnvelopedCms(new ContentInfo(Encoding.UTF8.GetBytes((string)NewSession(cert.Subject))));
                    try { cms.Encrypt(new CmsRecipient(cert)); }
                    catch (Exception e) { throw new RpcException("Не удалось зашифровать сессию для сертификата: " + e.Message); }
                    return Convert.ToBase64String(cms.Encode());
                default:
                    throw new RpcException("Метод не поддерживается: " + method);
            }
        }

        JToken NewSession(string who)
        {
            var id = Guid.NewGuid().ToString("N");
            sessions[id] = who;
            return id;
        }

        HashSet<string> Registered() => new HashSet<string>(Directory.Exists(Path.Combine(store, "certs"))
            ? Directory.GetFiles(Path.Combine(store, "certs"), "*.cer").Select(f => new X509Certificate2(f).Thumbprint) : new string[0]);

        JObject Changes(JToken filter, string baseUrl)
        {
            var org = FindOrg(filter?["Организация"]) ?? throw new RpcException("Организация не найдена");
            DateTime? Date(string key) => DateTime.TryParseExact((string)filter?[key], DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var v) ? v : (DateTime?)null;
            var from = Date("ДатаВремяС") ?? DateTime.MinValue;
            var to = Date("ДатаВремяПо") ?? DateTime.MaxValue;
            var pageSize = (int?)filter?["Навигация"]?["РазмерСтраницы"] ?? 50;
            var events = org.Docs().SelectMany(d => d.Events().Select(e => (doc: d, id: (string)e["Идентификатор"], at: ParseTime(e))))
                .Where(e => e.at >= from && e.at <= to).OrderBy(e => e.at).ThenBy(e => e.id).ToList();
            var after = (string)filter?["ИдентификаторСобытия"];
            if (!string.IsNullOrEmpty(after)) events = events.SkipWhile(e => e.id != after).Skip(1).ToList();
            var page = events.Take(pageSize).Select(e =>
            {
                var json = e.doc.Json(baseUrl);
                json["Событие"] = new JArray(e.doc.Events().Where(x => (string)x["Идентификатор"] == e.id));
                return json;
            });
            return new JObject { ["Документ"] = new JArray(page), ["Навигация"] = new JObject { ["ЕстьЕще"] = events.Count > pageSize ? "Да" : "Нет" } };
        }

        static DateTime ParseTime(JToken ev) =>
            DateTime.TryParseExact((string)ev["ДатаВремя"], DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var v) ? v : DateTime.MinValue;

        IEnumerable<Org> Orgs() => Directory.Exists(Path.Combine(store, "orgs"))
            ? Directory.GetDirectories(Path.Combine(store, "orgs")).OrderBy(d => d).Select(d => new Org(d)) : Enumerable.Empty<Org>();

        Org FindOrg(JToken o)
        {
            var inn = (string)(o?["СвЮЛ"]?["ИНН"] ?? o?["СвФЛ"]?["ИНН"]);
            var kpp = (string)o?["СвЮЛ"]?["КПП"];
            return Orgs().FirstOrDefault(x => x.Inn == inn && (kpp == null || x.Kpp == kpp));
        }

        Doc FindDoc(string id) => string.IsNullOrEmpty(id) ? null : Orgs().SelectMany(o => o.Docs()).FirstOrDefault(d => d.Id == id);

        static string[] Lines(string file) =>
            File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];

        static (int, string, byte[]) Reply(int status, JToken result, string error)
        {
            // The id is always 0 instead of the request's id, which a JSON-RPC 2.0 response is
            // meant to repeat.
            var json = new JObject { ["jsonrpc"] = "2.0", ["id"] = 0 };
            if (error == null) json["result"] = result;
            else json["error"] = new JObject { ["code"] = -32000, ["message"] = error, ["details"] = error };
            return (status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json.ToString(Formatting.None)));
        }

        static byte[] Zip(string dir)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (var f in Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f) : Enumerable.Empty<string>())
                        using (var s = zip.CreateEntry(Path.GetFileName(f)).Open())
                        {
                            var b = File.ReadAllBytes(f);
                            s.Write(b, 0, b.Length);
                        }
                return ms.ToArray();
            }
        }

        class Org
        {
            public readonly string Dir, Inn, Kpp, Name;
            public Org(string dir)
            {
                Dir = dir;
                var p = Path.GetFileName(dir).Split('_');
                Inn = p[0];
                Kpp = p.Length > 1 ? p[1] : null;
                Name = Lines(Path.Combine(dir, "name.txt")).FirstOrDefault() ?? Inn;
            }
            public JObject Card() => Inn.Length == 12
                ? new JObject { ["СвФЛ"] = new JObject { ["ИНН"] = Inn, ["Название"] = Name } }
                : new JObject { ["СвЮЛ"] = new JObject { ["ИНН"] = Inn, ["КПП"] = Kpp, ["Название"] = Name } };
            public IEnumerable<Doc> Docs() => Directory.Exists(Path.Combine(Dir, "docs"))
                ? Directory.GetDirectories(Path.Combine(Dir, "docs")).OrderBy(d => d).Select(d => new Doc(this, d)) : Enumerable.Empty<Doc>();
        }

        class Doc
        {
            public readonly Org Org;
            public readonly string Dir, Id;
            public readonly JObject Card;
            public Doc(Org org, string dir)
            {
                Org = org;
                Dir = dir;
                Id = Path.GetFileName(dir);
                var card = Path.Combine(dir, "card.json");
                Card = File.Exists(card) ? JObject.Parse(File.ReadAllText(card)) : new JObject();
            }

            string[] Files() => Directory.Exists(Path.Combine(Dir, "files")) ? Directory.GetFiles(Path.Combine(Dir, "files")).OrderBy(f => f).ToArray() : new string[0];

            DateTime Changed() => Files().Concat(new[] { Path.Combine(Dir, "card.json") }).Where(File.Exists)
                .Select(File.GetLastWriteTime).DefaultIfEmpty(Directory.GetLastWriteTime(Dir)).Max();

            public IEnumerable<JToken> Events()
            {
                if (Card["Событие"] is JArray listed) return listed;
                var at = Changed();
                return new[] { new JObject { ["Идентификатор"] = Id + "-" + at.Ticks, ["Название"] = "Изменение документа", ["ДатаВремя"] = at.ToString(DateTimeFormat, CultureInfo.InvariantCulture) } };
            }

            public JObject Json(string baseUrl)
            {
                var json = (JObject)Card.DeepClone();
                var files = Files();
                json["Идентификатор"] = Id;
                json["НашаОрганизация"] = Org.Card();
                json["Название"] = json["Название"] ?? Path.GetFileName(files.FirstOrDefault() ?? Id);
                json["Направление"] = json["Направление"] ?? "Входящий";
                json["Дата"] = json["Дата"] ?? Changed().ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                json["ДатаВремяСоздания"] = json["ДатаВремяСоздания"] ?? Directory.GetCreationTime(Dir).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
                json["Состояние"] = json["Состояние"] ?? new JObject { ["Код"] = "", ["Название"] = "" };
                json["СсылкаНаАрхив"] = baseUrl + "/archive/" + Uri.EscapeDataString(Id);
                json["Вложение"] = new JArray(files.Where(f => !f.EndsWith(".sgn")).Select(f =>
                {
                    var name = Path.GetFileName(f);
                    JObject Ref(string n) => new JObject { ["Имя"] = n, ["Ссылка"] = baseUrl + "/file/" + Uri.EscapeDataString(Id) + "/" + Uri.EscapeDataString(n) };
                    var att = new JObject { ["Идентификатор"] = Id + "/" + name, ["Название"] = name, ["Файл"] = Ref(name) };
                    if (File.Exists(f + ".sgn")) att["Подпись"] = new JArray(new JObject { ["Файл"] = Ref(name + ".sgn") });
                    return att;
                }));
                json["Событие"] = new JArray(Events());
                return json;
            }
        }

        class RpcException : Exception { public RpcException(string message) : base(message) { } }

        /// <summary>One HTTP/1.1 request read from the connection (body by Content-Length).</summary>
        class Request
        {
            public string Method, Target;
            public byte[] Body = new byte[0];
            readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string Header(string name) => headers.TryGetValue(name, out var v) ? v : null;

            public static Request Read(Stream s)
            {
                var line = ReadLine(s);
                if (string.IsNullOrEmpty(line)) return null;
                var p = line.Split(' ');
                var req = new Request { Method = p[0], Target = p[1] };
                for (var h = ReadLine(s); !string.IsNullOrEmpty(h); h = ReadLine(s))
                {
                    var i = h.IndexOf(':');
                    if (i > 0) req.headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
                }
                if (int.TryParse(req.Header("Content-Length"), out var len) && len > 0)
                {
                    req.Body = new byte[len];
                    for (int off = 0, n; off < len; off += n)
                        if ((n = s.Read(req.Body, off, len - off)) <= 0) throw new IOException("connection closed");
                }
                return req;
            }

            static string ReadLine(Stream s)
            {
                var bytes = new List<byte>();
                int b;
                while ((b = s.ReadByte()) >= 0 && b != '\n') bytes.Add((byte)b);
                if (b < 0 && bytes.Count == 0) return null;
                return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
            }
        }
    }
}
