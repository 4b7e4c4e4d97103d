// Stand-in for the KIAS document service (the server part 013's Kias1 form calls at Kias_Connect_String_Test/_Work):
// an HttpListener on 127.0.0.1 over a folder holding one <docId>.json per document, as KIAS hands it out
// (docId, docNo, docDate, docCreateDate, docSignDate, dept, docType, fileName, subjectId, subjectName, actNo, actDate,
// acc, validateSign, docStatus; doc and docSign: the file and its signature in Base64).
// Answers:
//   GET  /getdocs           JSON array of the ids of the documents whose docStatus is neither "loaded" nor "revoked"
//   GET  /getdocbyid?id=..  the document's JSON (404 when there is none)
//   GET  /getrevokedocs     JSON array of the ids of the documents whose docStatus is "revoked"
//   POST /setdocstatus      body {"id":..,"status":..,"errorCode":..,"error":..}: writes status into the document's docStatus
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace KiasService
{
    public class KiasServer : StandIns.ListenerServer
    {
        public readonly string Store;
        readonly object sync = new object();

        public KiasServer(string store, int port) : base(port)
        {
            Store = Path.GetFullPath(store);
            Directory.CreateDirectory(Store);
        }

        protected override void Serve(HttpListenerContext ctx)
        {
            var rq = ctx.Request;
            int status = 200;
            string body = "";
            try
            {
                lock (sync)
                    switch (rq.Url.AbsolutePath.TrimEnd('/').Split('/').Last())
                    {
                        case "getdocs": body = Ids(s => s != "loaded" && s != "revoked"); break;
                        case "getrevokedocs": body = Ids(s => s == "revoked"); break;
                        case "getdocbyid":
                            var doc = Find(rq.QueryString["id"]);
                            if (doc == null) status = 404; else body = File.ReadAllText(doc, Encoding.UTF8);
                            break;
                        case "setdocstatus":
                            JObject set;
                            using (var r = new StreamReader(rq.InputStream, Encoding.UTF8)) set = JObject.Parse(r.ReadToEnd());
                            var file = Find((string)set["id"]);
                            if (file == null) { status = 404; break; }
                            var json = JObject.Parse(File.ReadAllText(file, Encoding.UTF8));
                            json["docStatus"] = set["status"];
                            File.WriteAllText(file, json.ToString(Formatting.None), Encoding.UTF8);
                            break;
                        default: status = 404; break;
                    }
            }
            catch (Exception ex)
            {
                status = 500;
                body = ex.Message;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json;charset=UTF-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        string Find(string id) => Guid.TryParse(id, out var g) ? Directory.GetFiles(Store, "*.json")
            .FirstOrDefault(f => Guid.TryParse((string)JObject.Parse(File.ReadAllText(f, Encoding.UTF8))["docId"], out var d) && d == g) : null;

        string Ids(Func<string, bool> status) => JsonConvert.SerializeObject(Directory.GetFiles(Store, "*.json").OrderBy(f => f)
            .Select(f => JObject.Parse(File.ReadAllText(f, Encoding.UTF8))).Where(j => status((string)j["docStatus"] ?? ""))
            .Select(j => (string)j["docId"]).ToArray());
    }
}
