// Stand-in for the Taxcom operator's exchange web service (the server that part 016, RENBERIO.QuasaNex.Taxcom
// Engine/TaxComApi, calls): an HttpListener on 127.0.0.1 over a folder of containers.
// The folder holds ingoing/*.zip and outgoing/*.zip, each a container as the operator hands it out (meta.xml,
// card.xml and the document files); a container's time is the last write time of its file.
// Answers (under any path prefix of the client's WebServerURL):
//   GET  Login?edxClientId=..&login=..&password=..   a new token as text (401 when Login/Password are set and differ)
//   POST CertificateLogin (body: a DER certificate)   a new token, PKCS#7 enveloped for that certificate
//   GET  GetMessageList?date=..[&direction=outgoing]  the containers later than date, oldest first, PageSize a page
//   GET  GetMessage/{InternalId}                      the container whose card has that InternalId (or file name)
// All but the logins need the Assistant-Key header holding an issued token.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace TaxcomService
{
    public class TaxcomServer : StandIns.ListenerServer
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public readonly string Store;
        readonly string login, password;
        readonly int pageSize;
        readonly ConcurrentDictionary<string, bool> tokens = new ConcurrentDictionary<string, bool>();

        public TaxcomServer(string store, int port, string login = null, string password = null, int pageSize = 100) : base(port)
        {
            Store = Path.GetFullPath(store);
            this.login = login;
            this.password = password;
            this.pageSize = pageSize;
        }

        protected override void Serve(HttpListenerContext ctx)
        {
            var rq = ctx.Request;
            int status = 200;
            byte[] body = new byte[0];
            try
            {
                var path = Uri.UnescapeDataString(rq.Url.AbsolutePath).Split('/').Select(s => s.Trim()).ToList();
                int i = path.FindLastIndex(s => s == "Login" || s == "CertificateLogin" || s == "GetMessageList" || s == "GetMessage");
                string cmd = i < 0 ? null : path[i];
                if (cmd == "Login")
                {
                    if (!string.IsNullOrEmpty(login) && (rq.QueryString["login"] != login || rq.QueryString["password"] != password)) status = 401;
                    else body = Encoding.ASCII.GetBytes(NewToken());
                }
                else if (cmd == "CertificateLogin")
                {
                    var der = new MemoryStream();
                    rq.InputStream.CopyTo(der);
                    var cms = new EnvelopedCms(new ContentInfo(Encoding.ASCII.GetBytes(NewToken())));
                    cms.Encrypt(new CmsRecipient(new X509Certificate2(der.ToArray())));
                    body = cms.Encode();
                }
                else if (cmd == null) status = 404;
                else if (!tokens.ContainsKey(rq.Headers["Assistant-Key"] ?? "")) status = 401;
                else if (cmd == "GetMessageList")
                    body = Encoding.UTF8.GetBytes(MessageList(rq.QueryString["direction"] == "outgoing" ? "outgoing" : "ingoing", rq.QueryString["date"]));
                else
                {
                    string id = i + 1 < path.Count ? path[i + 1] : "";
                    var file = Containers("ingoing").Concat(Containers("outgoing")).FirstOrDefault(c => c.InternalId == id)?.File;
                    if (file == null) status = 404;
                    else body = File.ReadAllBytes(file);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(ex.Message);
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        string NewToken()
        {
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = true;
            return token;
        }

        class Container
        {
            public string File, DocFlowId, InternalId, ReglamentCode, TransactionCode, TypeName, ResignRequired;
            public DateTime Time;
        }

        Container[] Containers(string direction)
        {
            var dir = Path.Combine(Store, direction);
            if (!Directory.Exists(dir)) return new Container[0];
            return Directory.GetFiles(dir, "*.zip").Select(f =>
            {
                using (var zip = ZipFile.OpenRead(f))
                {
                    XDocument meta = Xml(zip, "meta.xml"), card = Xml(zip, "card.xml");
                    var doc = El(meta, "Document");
                    var type = El(card, "Type");
                    var ticks = File.GetLastWriteTime(f).Ticks;
                    return new Container
                    {
                        File = f,
                        Time = new DateTime(ticks - ticks % TimeSpan.TicksPerMillisecond),
                        DocFlowId = At(El(meta, "DocFlow"), "Id"),
                        ReglamentCode = At(doc, "ReglamentCode"),
                        TransactionCode = At(doc, "TransactionCode"),
                        InternalId = At(El(card, "Identifiers"), "InternalId") ?? Path.GetFileNameWithoutExtension(f),
                        TypeName = At(type, "Name"),
                        ResignRequired = At(type, "ResignRequired")
                    };
                }
            }).OrderBy(c => c.Time).ToArray();
        }

        static XDocument Xml(ZipArchive zip, string name)
        {
            var entry = zip.Entries.FirstOrDefault(e => e.Name.ToLowerInvariant().EndsWith(name));
            if (entry == null) return new XDocument();
            using (var s = entry.Open()) return XDocument.Load(s);
        }

        static XElement El(XDocument d, string name) =>
            d.Descendants().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));

        static string At(XElement e, string name) =>
            e?.Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value;

        /// <summary>
        /// One page of the containers later than date; an empty page repeats date as its last record time,
        /// so the client's next request starts from the same moment.
        /// </summary>
        string MessageList(string direction, string date)
        {
            DateTime from;
            if (!DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out from)) from = DateTime.MinValue;
            var later = Containers(direction).Where(c => c.Time > from).ToArray();
            var page = later.Take(pageSize).ToArray();
            var last = page.Length > 0 ? page.Last().Time : from;
            var root = new XElement("ContainerDescription",
                new XAttribute("IsLast", later.Length <= pageSize ? "true" : "false"),
                new XAttribute("RequestDateTime", DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XAttribute("LastRecordDateTime", last.ToString(DateFormat, CultureInfo.InvariantCulture)),
                page.Select(c => new XElement("DocFlow", new XAttribute("Id", c.DocFlowId ?? ""),
                    new XElement("Documents", new XElement("Document",
                        new XAttribute("ReglamentCode", c.ReglamentCode ?? ""), new XAttribute("TransactionCode", c.TransactionCode ?? ""),
                        new XElement("Definition",
                            new XElement("Identifiers", new XAttribute("InternalId", c.InternalId)),
                            new XElement("Type", new XAttribute("Name", c.TypeName ?? ""), new XAttribute("ResignRequired", c.ResignRequired ?? ""))))))));
            return new XDocument(new XDeclaration("1.0", "utf-8", null), root).ToString();
        }
    }
}
