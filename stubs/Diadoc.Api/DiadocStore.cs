// Stand-in for the Diadoc service behind the Diadoc SDK (Diadoc.Api): a folder of JSON files that DiadocApi reads and writes.
// Folder: a file:// or local path given as the API address, else the DIADOC_STUB_STORE environment variable, else the
// appSettings key "DiadocStubStore", else %LOCALAPPDATA%\DiadocStub. Layout:
//   organizations.json     [Organization] with their Boxes and Departments (seeded by hand or by tests)
//   counteragents.json     [{ BoxId, CounteragentBoxId, CurrentStatus }]: a link serves both boxes
//   employees.json         { "<box id>": [Employee] }; a login signs in to the organizations whose employees have that User.Login
//   documenttypes.json     [{ Name, Title }]        powersofattorney.json  [{ MessageId, EntityId, PowerOfAttorney }]
//   messages/<id>.json     posted messages with their entities (content inline) and patches
//   shelf/, printforms/    generated zips and print forms;   keys/<thumbprint>.pfx  private keys for WinApiCrypt
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Diadoc.Api.Http;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Employees;
using Diadoc.Api.Proto.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Diadoc.Api
{
    internal class DiadocStore
    {
        private static readonly object Gate = new object();
        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        { Formatting = Formatting.Indented, NullValueHandling = NullValueHandling.Ignore, Converters = { new StringEnumConverter() } };

        public class CounteragentLink
        {
            public string BoxId { get; set; }
            public string CounteragentBoxId { get; set; }
            public CounteragentStatus CurrentStatus { get; set; } = CounteragentStatus.IsMyCounteragent;
        }

        public class StoredMessage
        {
            public Message Message { get; set; }
            public List<MessagePatch> Patches { get; set; } = new List<MessagePatch>();
        }

        public class StoredPowerOfAttorney
        {
            public string MessageId { get; set; }
            public string EntityId { get; set; }
            public Proto.PowersOfAttorney.PowerOfAttorney PowerOfAttorney { get; set; }
        }

        public DiadocStore(string root) { Root = root; }

        public string Root { get; }

        public static string DefaultRoot(string apiUrl)
        {
            if (!string.IsNullOrEmpty(apiUrl) && Uri.TryCreate(apiUrl, UriKind.Absolute, out var uri) && uri.IsFile) return uri.LocalPath;
            var env = Environment.GetEnvironmentVariable("DIADOC_STUB_STORE");
            var setting = ConfigurationManager.AppSettings["DiadocStubStore"];
            return !string.IsNullOrEmpty(env) ? env : !string.IsNullOrEmpty(setting) ? Environment.ExpandEnvironmentVariables(setting)
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DiadocStub");
        }

        public string PathOf(params string[] parts) => Path.Combine(new[] { Root }.Concat(parts).ToArray());

        public T Load<T>(string name) where T : new()
        {
            lock (Gate)
            {
                var path = PathOf(name);
                return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Json) ?? new T() : new T();
            }
        }

        public void Save(string name, object value)
        {
            lock (Gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PathOf(name)));
                File.WriteAllText(PathOf(name), JsonConvert.SerializeObject(value, Json));
            }
        }

        private static T Clone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, Json), Json);

        // Tokens name who signed in: "login" with the login, or "cert" with the certificate's INN and thumbprint.
        public static string MakeToken(string kind, string value, string thumbprint = null) =>
            "stub." + Convert.ToBase64String(Encoding.UTF8.GetBytes(kind + "\n" + value + "\n" + thumbprint));

        public static (string kind, string value, string thumbprint) ReadToken(string token)
        {
            var parts = token != null && token.StartsWith("stub.") ? Encoding.UTF8.GetString(Convert.FromBase64String(token.Substring(5))).Split('\n') : null;
            return parts?.Length == 3 ? (parts[0], parts[1], parts[2]) : throw new HttpClientException("Unauthorized", "no valid authorization token");
        }

        public List<Organization> Organizations() => Load<List<Organization>>("organizations.json");

        /// <summary>The box id as the store writes it, for an id given either way; an unknown id as it is.</summary>
        public string BoxIdOf(string boxId) => Organizations().SelectMany(o => o.Boxes).FirstOrDefault(b => b.BoxId == boxId || b.BoxIdGuid == boxId)?.BoxId ?? boxId;

        public (Organization org, Box box) FindBox(string boxId)
        {
            foreach (var org in Organizations())
                foreach (var box in org.Boxes)
                    if (box.BoxId == boxId || box.BoxIdGuid == boxId) return (org, box);
            throw new HttpClientException("NotFound", "box " + boxId + " not found");
        }

        public List<Organization> MyOrganizations(string token)
        {
            var (kind, value, _) = ReadToken(token);
            var employees = Load<Dictionary<string, List<Employee>>>("employees.json");
            return Organizations().Where(o => kind == "cert" ? !string.IsNullOrEmpty(value) && o.Inn == value
                : o.Boxes.Any(b => Employees(b, employees).Any(e => string.Equals(e.User?.Login, value, StringComparison.OrdinalIgnoreCase)))).ToList();
        }

        /// <summary>A box of one of the signed-in user's organizations; another box is Forbidden.</summary>
        public (Organization org, Box box) MyBox(string token, string boxId)
        {
            var found = FindBox(boxId);
            return MyOrganizations(token).Any(o => o.OrgId == found.org.OrgId) ? found : throw new HttpClientException("Forbidden", "no access to box " + boxId);
        }

        public List<Counteragent> Counteragents(string boxId) =>
            Load<List<CounteragentLink>>("counteragents.json")
                .Select(l => FindBox(l.BoxId).box.BoxId == boxId ? (l, other: l.CounteragentBoxId) : FindBox(l.CounteragentBoxId).box.BoxId == boxId ? (l, other: l.BoxId) : (l, other: null))
                .Where(x => x.other != null)
                .Select(x => (x.l, found: FindBox(x.other)))
                .Select(x => new Counteragent { IndexKey = x.found.box.BoxId, Organization = x.found.org, CurrentStatus = x.l.CurrentStatus })
                .OrderBy(c => c.IndexKey, StringComparer.Ordinal).ToList();

        private static List<Employee> Employees(Box box, Dictionary<string, List<Employee>> all) =>
            all.TryGetValue(box.BoxId, out var list) || all.TryGetValue(box.BoxIdGuid, out list) ? list : new List<Employee>();

        public List<Employee> Employees(string boxId) => Employees(FindBox(boxId).box, Load<Dictionary<string, List<Employee>>>("employees.json"));

        public Employee ChangeEmployee(string boxId, string userId, Action<List<Employee>, Employee> change)
        {
            lock (Gate)
            {
                var all = Load<Dictionary<string, List<Employee>>>("employees.json");
                var list = Employees(FindBox(boxId).box, all);
                var employee = list.FirstOrDefault(e => e.User?.UserId == userId) ?? throw new HttpClientException("NotFound", "employee " + userId);
                change(list, employee);
                Save("employees.json", all);
                return employee;
            }
        }

        // Messages, events and documents.
        public StoredMessage Message(string messageId)
        {
            var name = Path.Combine("messages", Path.GetFileName(messageId ?? string.Empty) + ".json");
            return File.Exists(PathOf(name)) ? Load<StoredMessage>(name) : null;
        }

        private IEnumerable<StoredMessage> Messages(string boxId)
        {
            var dir = PathOf("messages");
            return (Directory.Exists(dir) ? Directory.GetFiles(dir, "*.json") : new string[0])
                .Select(f => Message(Path.GetFileNameWithoutExtension(f)))
                .Where(m => m.Message.FromBoxId == boxId || m.Message.ToBoxId == boxId);
        }

        private static string Key(DateTime time, string id) => time.Ticks.ToString("D19") + id;

        public static DocumentDirection Direction(Message m, string boxId) =>
            m.IsInternal ? DocumentDirection.Internal : m.FromBoxId == boxId ? DocumentDirection.Outbound : DocumentDirection.Inbound;

        public static string Counterpart(Message m, string boxId) => m.FromBoxId == boxId ? m.ToBoxId : m.FromBoxId;

        /// <summary>One event for each message and each patch of the box, in IndexKey order.</summary>
        public List<BoxEvent> Events(string boxId) =>
            Messages(boxId).SelectMany(s => new[] { new BoxEvent { EventId = s.Message.MessageId, MessageId = s.Message.MessageId, Timestamp = s.Message.Timestamp, IndexKey = Key(s.Message.Timestamp, s.Message.MessageId), Message = MessageView(s, boxId) } }
                .Concat(s.Patches.Select(p => new BoxEvent { EventId = p.PatchId, MessageId = p.MessageId, Timestamp = p.Timestamp, IndexKey = Key(p.Timestamp, p.PatchId), Patch = p })))
            .OrderBy(e => e.IndexKey, StringComparer.Ordinal).ToList();

        private static bool IsDocument(Entity e) => e.EntityType == EntityType.Attachment && e.ParentEntityId == null;

        /// <summary>The message with each document entity's DocumentInfo as the box sees it.</summary>
        public Message MessageView(StoredMessage s, string boxId)
        {
            foreach (var e in s.Message.Entities.Where(IsDocument)) e.DocumentInfo = DocumentView(s, e, boxId);
            return s.Message;
        }

        /// <summary>Each document entity of the box's messages as that box sees it, in IndexKey order.</summary>
        public List<Document> Documents(string boxId) =>
            Messages(boxId).SelectMany(s => s.Message.Entities.Where(IsDocument).Select(e => DocumentView(s, e, boxId))).OrderBy(d => d.IndexKey, StringComparer.Ordinal).ToList();

        private static Document DocumentView(StoredMessage s, Entity e, string boxId)
        {
            var m = s.Message;
            var d = Clone(e.DocumentInfo ?? new Document());
            d.IndexKey = Key(m.Timestamp, e.EntityId);
            d.MessageId = d.PacketId = m.MessageId;
            d.EntityId = e.EntityId;
            d.CounteragentBoxId = Counterpart(m, boxId);
            d.DocumentDirection = Direction(m, boxId);
            d.DepartmentId = m.FromBoxId == boxId ? m.FromDepartmentId : m.ToDepartmentId;
            d.FromDepartmentId = m.FromDepartmentId;
            d.ToDepartmentId = m.ToDepartmentId;
            d.CreationTimestamp = d.SendTimestamp = m.Timestamp;
            var replies = s.Patches.Where(p => p.Entities.Any(c => c.ParentEntityId == e.EntityId)).ToList();
            d.LastModificationTimestamp = replies.Select(p => p.Timestamp).DefaultIfEmpty(m.Timestamp).Max();
            var correction = replies.Any(p => p.Entities.Any(c => c.AttachmentType == AttachmentType.InvoiceCorrectionRequest));
            // The status comes only from correction requests and NeedRecipientSignature. A receipt
            // or any other reply leaves it unchanged, so in this stub a document that needs a
            // signature never becomes finished, unlike the Diadoc service, where the recipient's
            // signature completes the docflow.
            d.DocflowStatus = new DocflowStatus
            {
                PrimaryStatus = correction ? new DocflowStatusItem { Severity = "Warning", StatusText = "Запрошено уточнение" }
                    : !d.NeedRecipientSignature ? new DocflowStatusItem { Severity = "Success", StatusText = "Документооборот завершен" }
                    : new DocflowStatusItem { Severity = "Info", StatusText = d.DocumentDirection == DocumentDirection.Inbound ? "Требуется подписать" : "Ожидается подпись получателя" }
            };
            d.RecipientResponseStatus = d.NeedRecipientSignature ? RecipientResponseStatus.WaitingForRecipientSignature : RecipientResponseStatus.RecipientResponseStatusNotAcceptable;
            d.SenderSignatureStatus = SenderSignatureStatus.SenderSignatureUnchecked;
            d.Content = e.Content;
            return d;
        }

        public DocumentWithDocflowV5 Docflow(string boxId, Document d)
        {
            var last = Events(boxId).Last(ev => ev.Entities.Any(en => en.EntityId == d.EntityId || en.ParentEntityId == d.EntityId));
            return new DocumentWithDocflowV5
            {
                DocumentId = new DocumentId { MessageId = d.MessageId, EntityId = d.EntityId },
                LastEvent = new DocflowLastEvent { EventId = last.EventId },
                DocumentInfo = d,
                Docflow = new DocflowV3
                {
                    DocflowStatus = d.DocflowStatus,
                    Titles = { new TitleDocflow { ParticipantDocflows = { new ParticipantDocflow { TitleDelivery = new TitleDelivery { Confirmation = new DeliveryConfirmation { ConfirmedAt = new Timestamp(d.SendTimestamp) } } } } } }
                }
            };
        }

        // Posting.
        private static IEnumerable<Entity> Pair(Entity entity, SignedContent signed)
        {
            // Content and signature are only checked for presence. The signature is stored as a
            // child entity and is never verified, which is why SenderSignatureStatus stays
            // Unchecked. The Diadoc service checks signatures and rejects invalid ones.
            if (signed?.Content == null) throw new HttpClientException("BadRequest", "content of " + entity.FileName + " is missing");
            if (signed.Signature == null || signed.Signature.Length == 0) throw new HttpClientException("BadRequest", "signature of " + entity.FileName + " is missing");
            entity.EntityId = Guid.NewGuid().ToString();
            entity.EntityType = EntityType.Attachment;
            entity.SignByAttorney = signed.SignByAttorney;
            entity.Content = new Content { Data = signed.Content, Size = signed.Content.Length };
            yield return entity;
            yield return new Entity
            {
                EntityId = Guid.NewGuid().ToString(), ParentEntityId = entity.EntityId, EntityType = EntityType.Signature, FileName = entity.FileName + ".sgn",
                CreationTime = entity.CreationTime, Content = new Content { Data = signed.Signature, Size = signed.Signature.Length }
            };
        }

        /// <summary>A document entity; a formalized one takes its file name, number, date, function and version from its XML.</summary>
        private static Entity DocumentEntity(string typeNamedId, AttachmentType type, string fileName, bool needSignature, SignedContent signed, DateTime now)
        {
            // The XML of a formalized document is parsed only to read a few attributes. Content
            // that is not XML is still accepted, with a null Function and Version, whereas the
            // Diadoc service checks formalized documents against their format.
            var xml = typeNamedId != "Nonformalized" ? TryParseXml(signed?.Content) : null;
            fileName = fileName ?? (xml?.Root?.Attribute("ИдФайл")?.Value ?? typeNamedId) + ".xml";
            string Attr(params string[] names) => xml?.Descendants().SelectMany(el => el.Attributes()).FirstOrDefault(a => names.Contains(a.Name.LocalName))?.Value;
            string number = Attr("НомерСчФ", "НомерДок", "НомДок", "НомерКСчФ"), date = Attr("ДатаСчФ", "ДатаДок", "ДатаКСчФ");
            var documentType = typeNamedId == "Nonformalized" ? DocumentType.Nonformalized : typeNamedId.StartsWith("UniversalTransferDocument") ? DocumentType.XmlUniversalTransferDocument
                : typeNamedId.StartsWith("UniversalCorrectionDocument") ? DocumentType.XmlUniversalCorrectionDocument
                : Enum.TryParse(typeNamedId, out DocumentType parsed) ? parsed : DocumentType.UnknownDocumentType;
            return new Entity
            {
                AttachmentType = type, FileName = fileName, NeedRecipientSignature = needSignature, CreationTime = now,
                DocumentInfo = new Document
                {
                    TypeNamedId = typeNamedId, DocumentType = documentType, Function = Attr("Функция"), Version = xml?.Root?.Attribute("ВерсФорм")?.Value, FileName = fileName,
                    Title = number != null ? $"{typeNamedId} № {number}" + (date != null ? " от " + date : "") : Path.GetFileNameWithoutExtension(fileName),
                    DocumentNumber = number, DocumentDate = date, NeedRecipientSignature = needSignature
                }
            };
        }

        public Message Post(string token, MessageToPost post)
        {
            var from = MyBox(token, post.FromBoxId);
            var to = post.IsInternal ? from : FindBox(post.ToBoxId ?? throw new HttpClientException("BadRequest", "ToBoxId is empty"));
            var now = DateTime.Now;
            // Only nonformalized documents, DocumentAttachments, acceptance certificate titles and
            // Torg12 seller titles are read. Any other list of MessageToPost, such as Invoices, is
            // ignored, unlike the Diadoc service, which posts them as documents.
            var entities = post.NonformalizedDocuments.SelectMany(a => Pair(DocumentEntity("Nonformalized", AttachmentType.Nonformalized, a.FileName, a.NeedRecipientSignature, a.SignedContent, now), a.SignedContent))
                .Concat(post.DocumentAttachments.SelectMany(a => Pair(DocumentEntity(a.TypeNamedId ?? "Nonformalized", AttachmentType.Title, null, false, a.SignedContent, now), a.SignedContent)))
                .Concat(post.XmlAcceptanceCertificateSellerTitles.SelectMany(a => Pair(DocumentEntity("XmlAcceptanceCertificate", AttachmentType.XmlAcceptanceCertificate, null, false, a.SignedContent, now), a.SignedContent)))
                .Concat(post.XmlTorg12SellerTitles.SelectMany(a => Pair(DocumentEntity("XmlTorg12", AttachmentType.XmlTorg12, null, false, a.SignedContent, now), a.SignedContent)))
                .ToList();
            if (entities.Count == 0) throw new HttpClientException("BadRequest", "the message holds no documents");
            var message = new Message
            {
                MessageId = Guid.NewGuid().ToString(), Timestamp = now, FromBoxId = from.box.BoxId, FromTitle = from.box.Title, ToBoxId = to.box.BoxId, ToTitle = to.box.Title,
                FromDepartmentId = post.FromDepartmentId, ToDepartmentId = post.ToDepartmentId, IsInternal = post.IsInternal, Entities = entities
            };
            Save(Path.Combine("messages", message.MessageId + ".json"), new StoredMessage { Message = message });
            return message;
        }

        public MessagePatch PostPatch(string token, MessagePatchToPostV2 patch)
        {
            lock (Gate)
            {
                var box = MyBox(token, patch.BoxId).box.BoxId;
                var stored = Message(patch.MessageId);
                if (stored == null || (stored.Message.FromBoxId != box && stored.Message.ToBoxId != box)) throw new HttpClientException("NotFound", "message " + patch.MessageId);
                var now = DateTime.Now;
                Entity Child(string parent, AttachmentType type) => stored.Message.Entities.Any(e => e.EntityId == parent && e.EntityType == EntityType.Attachment)
                    ? new Entity { ParentEntityId = parent, AttachmentType = type, FileName = type + "_" + parent + ".xml", CreationTime = now }
                    : throw new HttpClientException("BadRequest", "entity " + parent + " is not in message " + patch.MessageId);
                // Only receipts and correction requests become reply entities. Other lists of
                // MessagePatchToPostV2, such as Signatures, are ignored, so a patch that holds
                // only those fails below as empty, where the Diadoc service would accept it.
                var entities = patch.Receipts.SelectMany(r => Pair(Child(r.ParentEntityId, AttachmentType.InvoiceReceipt), r.SignedContent))
                    .Concat(patch.CorrectionRequests.SelectMany(r => Pair(Child(r.ParentEntityId, AttachmentType.InvoiceCorrectionRequest), r.SignedContent))).ToList();
                if (entities.Count == 0) throw new HttpClientException("BadRequest", "the patch holds nothing");
                // Pair gives the reply entity a new id; its ParentEntityId stays the document's.
                var result = new MessagePatch { MessageId = patch.MessageId, PatchId = Guid.NewGuid().ToString(), Timestamp = now, Entities = entities };
                stored.Patches.Add(result);
                Save(Path.Combine("messages", patch.MessageId + ".json"), stored);
                return result;
            }
        }

        /// <summary>A receipt or correction request for a document of the store, with the signer's XML inside.</summary>
        public GeneratedFile ReplyFile(string token, string boxId, string kind, string messageId, string attachmentId, byte[] signerContent, string errorMessage)
        {
            var box = MyBox(token, boxId).box.BoxId;
            var document = Documents(box).FirstOrDefault(d => d.MessageId == messageId && d.EntityId == attachmentId)
                ?? throw new HttpClientException("NotFound", $"document {messageId}/{attachmentId}");
            var xml = new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(kind,
                new XAttribute("MessageId", messageId), new XAttribute("AttachmentId", attachmentId), new XAttribute("FileName", document.FileName ?? ""),
                new XAttribute("BoxId", box), new XAttribute("DateTime", DateTime.Now.ToString("s")),
                errorMessage == null ? null : new XElement("ErrorMessage", errorMessage), TryParseXml(signerContent)?.Root));
            using (var stream = new MemoryStream())
            {
                xml.Save(stream);
                return new GeneratedFile(kind + "_" + attachmentId + ".xml", stream.ToArray());
            }
        }

        /// <summary>Puts the document with its signatures (and with fullDocflow its replies) into shelf/&lt;name&gt;.zip.</summary>
        public string MakeZip(Message message, string documentId, bool fullDocflow)
        {
            var document = message.Entities.FirstOrDefault(e => e.EntityId == documentId && e.EntityType == EntityType.Attachment)
                ?? throw new HttpClientException("NotFound", "document " + documentId);
            var folder = string.Concat(Path.GetFileNameWithoutExtension(document.FileName).Split(Path.GetInvalidFileNameChars()));
            var files = new[] { document }.Concat(fullDocflow ? message.Entities.Where(e => e.ParentEntityId == documentId && e.EntityType == EntityType.Attachment) : new Entity[0])
                .SelectMany(e => new[] { e }.Concat(message.Entities.Where(s => s.ParentEntityId == e.EntityId && s.EntityType == EntityType.Signature))).ToList();
            var name = Guid.NewGuid() + ".zip";
            Directory.CreateDirectory(PathOf("shelf"));
            using (var zip = ZipFile.Open(PathOf("shelf", name), ZipArchiveMode.Create))
                foreach (var group in files.GroupBy(f => f.FileName))
                    foreach (var (file, i) in group.Select((f, i) => (f, i)))
                        using (var entry = zip.CreateEntry(folder + "/" + (i == 0 ? file.FileName : i + "_" + file.FileName)).Open())
                            entry.Write(file.Content.Data, 0, file.Content.Data.Length);
            return name;
        }

        // XML helpers.
        private static XDocument TryParseXml(byte[] content)
        {
            try { return content == null ? null : XDocument.Load(new MemoryStream(content)); }
            catch (System.Xml.XmlException) { return null; }
        }

        public static XDocument ParseXml(byte[] content) => TryParseXml(content) ?? throw new HttpClientException("BadRequest", "the content is not XML");

        public static byte[] CheckXml(byte[] content) => ParseXml(content) != null ? content : null;

        /// <summary>The title as posted: the seller's own XML bytes, named by its ИдФайл.</summary>
        public static GeneratedFile TitleFile(byte[] content, string typeNamedId) =>
            new GeneratedFile((ParseXml(content).Root?.Attribute("ИдФайл")?.Value ?? typeNamedId) + ".xml", content);
    }
}
