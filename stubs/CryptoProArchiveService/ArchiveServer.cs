// Stand-in for the CryptoPro Archive REST service (".../api") that part 020 (RENBERIO.QuasaNex.CryptoProArchive:
// CryptoProArchApiFactory, CryptoProArchApi) calls: an HttpListener on 127.0.0.1 over a folder.
// The folder:
//   sourcesystems.txt                   "id;name" lines, the information systems of the user
//   storages/<id>/name.txt, claims.txt  a container storage: its name and the user's claims (one a line)
//   containers/<guid>/container.json    an uploaded container: storage, save type, name, file, status, history
//   containers/<guid>/content/<file>    the document sent
//   containers/<guid>/signs/<file>      its signatures (GET document/{id}/sign returns them zipped)
// Answers: GET user/sourcesystems, user/storages, user/current; POST document/content (multipart form);
// GET document/{id}, document/{id}/history, document/{id}/sign; DELETE document/{id}.
// Every reply but the zip is {"data":..., "errorCode":..., "errorDescription":...}. The stand-in does not
// enrich signatures: a container is prepared (status 1) as soon as it is stored, and its signatures come
// back as they were sent. Status numbers: 1 prepared, 3 deleted (ContainerStatus of part 002).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CryptoProArchiveService
{
    public class ArchiveServer : StandIns.ListenerServer
    {
        const int Prepared = 1, Deleted = 3;
        readonly string store;
        readonly object sync = new object();

        public ArchiveServer(string store, int port) : base(port, "127.0.0.1")
        {
            this.store = Path.GetFullPath(store);
        }

        protected override void Serve(HttpListenerContext ctx)
        {
            var res = ctx.Response;
            try
            {
                // No credentials are read from the request, so every caller is answered as the one
                // user the folder describes, whereas the real service answers for the user who
                // signed in.
                var path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
                var doc = Regex.Match(path, @"/api/document/([^/]+)(?:/(history|sign))?$");
                byte[] zip = null;
                object data;
                lock (sync)
                {
                    if (path.EndsWith("/api/user/sourcesystems")) data = SourceSystems();
                    else if (path.EndsWith("/api/user/storages")) data = Storages();
                    else if (path.EndsWith("/api/user/current"))
                        data = new JObject
                        {
                            ["sourceSystem"] = SourceSystems().FirstOrDefault() ?? new JObject(),
                            ["storageClaims"] = new JArray(Storages().Select(s => new JObject
                            {
                                ["storage"] = s,
                                ["claims"] = new JArray(ReadLines(Path.Combine(store, "storages", (string)s["id"], "claims.txt")).Cast<object>().ToArray())
                            })),
                            ["isSuperUser"] = File.Exists(Path.Combine(store, "superuser")) ? "true" : "false"
                        };
                    else if (path.EndsWith("/api/document/content") && ctx.Request.HttpMethod == "POST") data = Upload(ctx.Request);
                    else if (doc.Success)
                    {
                        var dir = Path.Combine(store, "containers", doc.Groups[1].Value);
                        var info = File.Exists(Path.Combine(dir, "container.json")) ? JObject.Parse(File.ReadAllText(Path.Combine(dir, "container.json"))) : null;
                        if (info == null) throw new ArchiveException("404", "Контейнер не найден: " + doc.Groups[1].Value);
                        var what = doc.Groups[2].Value;
                        if (ctx.Request.HttpMethod == "DELETE")
                        {
                            if (Directory.Exists(Path.Combine(dir, "signs"))) Directory.Delete(Path.Combine(dir, "signs"), true);
                            Save(dir, info, Deleted, "Удаление", "Контейнер удален");
                            data = true;
                        }
                        else if (what == "history") data = new JObject { ["records"] = info["history"] };
                        else if (what == "sign")
                        {
                            if ((int)info["status"] != Prepared) throw new ArchiveException("409", "Контейнер не готов к выдаче подписей");
                            zip = Zip(Path.Combine(dir, "signs"));
                            Save(dir, info, Prepared, "Выдача подписей", "Подписи выданы");
                            data = null;
                        }
                        else data = new JObject { ["id"] = doc.Groups[1].Value, ["containerName"] = info["containerName"], ["storageId"] = info["storageId"], ["status"] = info["status"], ["error"] = null };
                    }
                    else throw new ArchiveException("404", "Нет метода " + path);
                }
                if (zip != null) Write(res, 200, "application/zip", zip);
                else WriteJson(res, 200, data, null, null);
            }
            catch (ArchiveException e) { WriteJson(res, e.Code == "404" ? 404 : 400, null, e.Code, e.Message); }
            catch (Exception e) { WriteJson(res, 500, null, "500", e.Message); }
        }

        JObject[] SourceSystems() =>
            ReadLines(Path.Combine(store, "sourcesystems.txt")).Select(l => l.Split(';'))
                .Select(p => new JObject { ["id"] = p[0], ["name"] = p.Length > 1 ? p[1] : p[0] }).ToArray();

        JObject[] Storages()
        {
            var dir = Path.Combine(store, "storages");
            if (!Directory.Exists(dir)) return new JObject[0];
            return Directory.GetDirectories(dir).OrderBy(d => d).Select(d => new JObject
            {
                ["id"] = Path.GetFileName(d),
                ["name"] = ReadLines(Path.Combine(d, "name.txt")).FirstOrDefault() ?? Path.GetFileName(d)
            }).ToArray();
        }

        static string[] ReadLines(string file) =>
            File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];

        object Upload(HttpListenerRequest req)
        {
            var parts = Multipart(req);
            string Field(string name) => parts.Where(p => p.Name == name).Select(p => Encoding.UTF8.GetString(p.Data)).FirstOrDefault();
            var storageId = Field("StorageId");
            if (string.IsNullOrEmpty(storageId) || !Directory.Exists(Path.Combine(store, "storages", storageId)))
                throw new ArchiveException("StorageNotFound", "Хранилище не найдено: " + storageId);
            var content = parts.FirstOrDefault(p => p.Name == "Content" && p.FileName != null)
                          ?? throw new ArchiveException("ContentRequired", "Не передан документ");
            var id = Guid.NewGuid().ToString();
            var dir = Path.Combine(store, "containers", id);
            Directory.CreateDirectory(Path.Combine(dir, "content"));
            Directory.CreateDirectory(Path.Combine(dir, "signs"));
            File.WriteAllBytes(Path.Combine(dir, "content", SafeName(content.FileName)), content.Data);
            foreach (var s in parts.Where(p => p.Name == "Signs" && p.FileName != null))
                File.WriteAllBytes(Path.Combine(dir, "signs", SafeName(s.FileName)), s.Data);
            var info = new JObject
            {
                ["storageId"] = storageId, ["saveType"] = Field("SaveType"), ["containerName"] = Field("ContainerName"),
                ["fileName"] = content.FileName, ["history"] = new JArray()
            };
            Save(dir, info, Prepared, "Загрузка", "Загружен документ " + content.FileName + ", подписей: " + Directory.GetFiles(Path.Combine(dir, "signs")).Length);
            return id;
        }

        void Save(string dir, JObject info, int status, string action, string details)
        {
            info["status"] = status;
            ((JArray)info["history"]).Add(new JObject
            {
                ["sourceSystemName"] = SourceSystems().Select(s => (string)s["name"]).FirstOrDefault(),
                ["actionName"] = action, ["actionDetails"] = details, ["actionDate"] = DateTime.Now
            });
            File.WriteAllText(Path.Combine(dir, "container.json"), info.ToString());
        }

        static string SafeName(string name) => string.Join("_", Path.GetFileName(name.Replace('\\', '/')).Split(Path.GetInvalidFileNameChars()));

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

        class Part { public string Name, FileName; public byte[] Data; }

        /// multipart/form-data: the parts' names, file names (plain, RFC 5987 or RFC 2047 encoded) and bytes.
        static List<Part> Multipart(HttpListenerRequest req)
        {
            var boundary = Regex.Match(req.ContentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
            byte[] body;
            using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
            var latin = Encoding.GetEncoding(28591);
            var text = latin.GetString(body);
            var list = new List<Part>();
            foreach (var raw in text.Split(new[] { "--" + boundary }, StringSplitOptions.None).Skip(1))
            {
                var head = raw.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (head < 0) continue;
                var headers = Encoding.UTF8.GetString(latin.GetBytes(raw.Substring(0, head)));
                var data = raw.Substring(head + 4);
                if (data.EndsWith("\r\n")) data = data.Substring(0, data.Length - 2);
                var name = Regex.Match(headers, "name=\"?([^\";\r\n]+)\"?").Groups[1].Value;
                var ext = Regex.Match(headers, @"filename\*=utf-8''([^;\r\n]+)", RegexOptions.IgnoreCase);
                var plain = Regex.Match(headers, "filename=\"?([^\";\r\n]*)\"?");
                string file = ext.Success ? Uri.UnescapeDataString(ext.Groups[1].Value) : plain.Success ? plain.Groups[1].Value : null;
                var mime = file == null ? null : Regex.Match(file, @"^=\?utf-8\?B\?(.+)\?=$", RegexOptions.IgnoreCase);
                if (mime != null && mime.Success) file = Encoding.UTF8.GetString(Convert.FromBase64String(mime.Groups[1].Value));
                list.Add(new Part { Name = name, FileName = file, Data = latin.GetBytes(data) });
            }
            return list;
        }

        static void WriteJson(HttpListenerResponse res, int status, object data, string code, string desc)
        {
            var json = new JObject { ["data"] = data == null ? null : JToken.FromObject(data), ["errorCode"] = code, ["errorDescription"] = desc };
            Write(res, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json.ToString(Formatting.None)));
        }

        static void Write(HttpListenerResponse res, int status, string type, byte[] body)
        {
            try
            {
                res.StatusCode = status;
                res.ContentType = type;
                res.ContentLength64 = body.Length;
                res.OutputStream.Write(body, 0, body.Length);
                res.Close();
            }
            catch { }
        }

        class ArchiveException : Exception
        {
            public readonly string Code;
            public ArchiveException(string code, string message) : base(message) { Code = code; }
        }
    }
}
