// Stand-in for the Diadoc SDK (Diadoc.Api): DiadocApi and DiadocHttpApi with the calls the parts make, the HttpClient
// they are built with and the crypto API. The Diadoc service can't be reached: every call works on the local store
// (see DiadocStore), so what one box posts comes back in the lists and events of the other box.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Diadoc.Api.Cryptography;
using Diadoc.Api.Http;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Certificates;
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Documents.Types;
using Diadoc.Api.Proto.Employees;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using Diadoc.Api.Proto.PowersOfAttorney;

namespace Diadoc.Api.Http
{
    /// <summary>Holds the service address; the stand-in takes its store folder from it when it is a local path.</summary>
    public class HttpClient
    {
        public HttpClient(string baseUrl) { BaseUrl = baseUrl; }
        public string BaseUrl { get; }
        public bool UseSystemProxy { get; set; }
    }

    /// <summary>A refused call; the message starts with the HTTP status name, as callers look for it in the text.</summary>
    public class HttpClientException : Exception
    {
        public HttpClientException(string status, string message) : base(status + ": " + message) { }
    }
}

namespace Diadoc.Api.Cryptography
{
    public interface ICrypt
    {
        byte[] Sign(byte[] content, byte[] signerCertificateBytes);
    }

    /// <summary>
    /// Detached CMS signature made with the private key of the given certificate: looked up in the CurrentUser and
    /// LocalMachine "My" stores, else in the stand-in store's keys/ folder as &lt;thumbprint&gt;.pfx with an empty password
    /// (Mono's store keeps no private keys).
    /// </summary>
    public class WinApiCrypt : ICrypt
    {
        public byte[] Sign(byte[] content, byte[] signerCertificateBytes)
        {
            var thumbprint = new X509Certificate2(signerCertificateBytes).Thumbprint;
            var cert = FindWithKey(thumbprint) ?? throw new CryptographicException("Не найден закрытый ключ сертификата " + thumbprint);
            // The detached signature is made by SignedCms with whatever algorithm .NET picks for
            // the key, not through the Windows CryptoAPI calls that Diadoc's WinApiCrypt makes.
            var cms = new SignedCms(new ContentInfo(content), true);
            cms.ComputeSignature(new CmsSigner(cert));
            return cms.Encode();
        }

        private static X509Certificate2 FindWithKey(string thumbprint)
        {
            foreach (var location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var store = new X509Store(StoreName.My, location);
                try
                {
                    store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                    var found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false).Cast<X509Certificate2>().FirstOrDefault(c => c.HasPrivateKey);
                    if (found != null) return found;
                }
                catch (CryptographicException) { }
                finally { store.Close(); }
            }
            var pfx = Path.Combine(DiadocStore.DefaultRoot(null), "keys", thumbprint + ".pfx");
            return File.Exists(pfx) ? new X509Certificate2(pfx, string.Empty, X509KeyStorageFlags.Exportable) : null;
        }
    }
}

namespace Diadoc.Api
{
    /// <summary>The client id, address and crypto a DiadocApi is built from.</summary>
    public class DiadocHttpApi
    {
        public DiadocHttpApi(string apiClientId, HttpClient httpClient, ICrypt crypt)
        {
            ApiClientId = apiClientId; HttpClient = httpClient; Crypt = crypt;
        }
        public string ApiClientId { get; }
        public HttpClient HttpClient { get; }
        public ICrypt Crypt { get; }
    }

    /// <summary>The bytes of a generated print form.</summary>
    public class PrintFormContent
    {
        public byte[] Bytes { get; set; }
        public void SaveToFile(string path) => File.WriteAllBytes(path, Bytes);
    }

    public class PrintFormResult
    {
        public bool HasContent => Content != null;
        public PrintFormContent Content { get; set; }
        public int RetryAfter { get; set; }
    }

    public class DiadocApi
    {
        private readonly DiadocStore store;

        public DiadocApi(string apiClientId, string apiUrl, ICrypt crypt) : this(new DiadocHttpApi(apiClientId, new HttpClient(apiUrl), crypt)) { }

        public DiadocApi(DiadocHttpApi diadocHttpApi)
        {
            if (string.IsNullOrEmpty(diadocHttpApi.ApiClientId)) throw new ArgumentNullException("apiClientId");
            store = new DiadocStore(DiadocStore.DefaultRoot(diadocHttpApi.HttpClient?.BaseUrl));
            Docflow = new DocflowApi(store);
        }

        public DocflowApi Docflow { get; }

        // Sign-in: any login or certificate gets a token naming it; the token decides which organizations are "mine".
        public string Authenticate(string login, string password) =>
            string.IsNullOrEmpty(login) ? throw new HttpClientException("Unauthorized", "login is empty") : DiadocStore.MakeToken("login", login);

        public string Authenticate(byte[] certificateBytes, bool useLocalSystemStorage = false)
        {
            // No private key is needed: Diadoc's certificate sign-in makes the caller decrypt a
            // challenge with the key, while here the token carries the subject's INN (empty when
            // none of the listed keys matches) and the thumbprint.
            var cert = new X509Certificate2(certificateBytes);
            var inn = new[] { @"(?:OID\.)?1\.2\.643\.100\.4", "INNLE", "ИНН ЮЛ", "ИНН ФЛ", "ИНН", @"(?:OID\.)?1\.2\.643\.3\.131\.1\.1", "INN" }
                .Select(k => Regex.Match(cert.Subject, @"(?:^|,\s*)" + k + @"=""?(\d+)")).FirstOrDefault(m => m.Success)?.Groups[1].Value;
            return DiadocStore.MakeToken("cert", inn ?? string.Empty, cert.Thumbprint);
        }

        /// <summary>
        /// autoRegister is ignored; the list comes from the store according to the token alone.
        /// </summary>
        public OrganizationList GetMyOrganizations(string authToken, bool autoRegister = true) =>
            new OrganizationList { Organizations = store.MyOrganizations(authToken) };

        public Task<OrganizationList> GetMyOrganizationsAsync(string authToken, bool autoRegister = true) => Task.Run(() => GetMyOrganizations(authToken, autoRegister));

        public Box GetBox(string boxId) => store.FindBox(boxId).box;

        public Organization GetOrganizationByBoxId(string boxId) => store.FindBox(boxId).org;

        public Task<Organization> GetOrganizationByInnKppAsync(string inn, string kpp) => Task.Run(() =>
            store.Organizations().FirstOrDefault(o => o.Inn == inn && (string.IsNullOrEmpty(kpp) || o.Kpp == kpp))
            ?? throw new HttpClientException("NotFound", $"organization {inn}/{kpp} not found"));

        public Proto.Departments.Departments GetDepartments(string authToken, string boxId)
        {
            var list = store.MyBox(authToken, boxId).org.Departments.Select(d => new Proto.Departments.Department
            { Id = d.DepartmentId, ParentDepartmentId = d.ParentDepartmentId, Name = d.Name }).ToList();
            return new Proto.Departments.Departments { Departments = list, TotalCount = list.Count };
        }

        public CounteragentList GetCounteragentsV3(string authToken, string myBoxId, string counteragentStatus, string afterIndexKey)
        {
            var all = store.Counteragents(store.MyBox(authToken, myBoxId).box.BoxId)
                .Where(c => string.IsNullOrEmpty(counteragentStatus) || c.CurrentStatus.ToString() == counteragentStatus).ToList();
            var page = all.Where(c => string.IsNullOrEmpty(afterIndexKey) || string.CompareOrdinal(c.IndexKey, afterIndexKey) > 0).Take(100).ToList();
            return new CounteragentList { TotalCount = all.Count, Counteragents = page };
        }

        public Counteragent GetCounteragentV3(string authToken, string myBoxId, string counteragentBoxId) =>
            store.Counteragents(store.MyBox(authToken, myBoxId).box.BoxId).FirstOrDefault(c => c.Organization.Boxes.Any(b => b.BoxId == counteragentBoxId || b.BoxIdGuid == counteragentBoxId))
            ?? throw new HttpClientException("NotFound", "counteragent " + counteragentBoxId + " not found");

        public GetDocumentTypesResponseV2 GetDocumentTypesV2(string authToken, string boxId)
        {
            store.MyBox(authToken, boxId);
            return new GetDocumentTypesResponseV2 { DocumentTypes = store.Load<List<DocumentTypeDescriptionV2>>("documenttypes.json") };
        }

        /// <summary>The certificate the token was issued for, when it is in a certificate store of this machine.</summary>
        public CertificateList GetMyCertificates(string authToken, string boxId, bool onlyValid = false)
        {
            store.MyBox(authToken, boxId);
            var list = new CertificateList();
            var token = DiadocStore.ReadToken(authToken);
            // A token from a login sign-in gives an empty list, and only the CurrentUser store is
            // searched, whereas Diadoc lists the user's registered certificates either way.
            if (token.kind != "cert") return list;
            var store2 = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store2.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 c in store2.Certificates.Find(X509FindType.FindByThumbprint, token.thumbprint, onlyValid))
                list.Certificates.Add(new CertificateInfo { Thumbprint = c.Thumbprint, RawCertificateData = c.RawData });
            store2.Close();
            return list;
        }

        /// <summary>
        /// Events after afterEventId/afterIndexKey that match the filters (messageTypes and orderBy are not applied); TotalCount
        /// counts them all, so a caller paging by IndexKey gets 0 once it has read them.
        /// </summary>
        public BoxEventList GetNewEventsV8(string authToken, string boxId, string afterEventId = null, string afterIndexKey = null, string departmentId = null,
            string[] messageTypes = null, string[] typeNamedIds = null, string[] documentDirections = null, long? timestampFromTicks = null,
            long? timestampToTicks = null, string counteragentBoxId = null, string orderBy = null, int? limit = null)
        {
            var box = store.MyBox(authToken, boxId).box.BoxId;
            var events = store.Events(box);
            var messages = events.Select(e => e.MessageId).Distinct().ToDictionary(id => id, id => store.Message(id).Message);
            counteragentBoxId = counteragentBoxId == null ? null : store.BoxIdOf(counteragentBoxId);
            if (!string.IsNullOrEmpty(afterEventId))
                afterIndexKey = (events.FirstOrDefault(e => e.EventId == afterEventId) ?? throw new HttpClientException("NotFound", "event " + afterEventId)).IndexKey;
            var matching = events.Where(e => (afterIndexKey == null || string.CompareOrdinal(e.IndexKey, afterIndexKey) > 0)
                && (timestampFromTicks == null || e.Timestamp.Ticks >= timestampFromTicks) && (timestampToTicks == null || e.Timestamp.Ticks < timestampToTicks)
                && (typeNamedIds == null || typeNamedIds.Length == 0 || e.Entities.Any(en => typeNamedIds.Contains(en.DocumentInfo?.TypeNamedId)))
                && (departmentId == null || messages[e.MessageId].FromDepartmentId == departmentId || messages[e.MessageId].ToDepartmentId == departmentId)
                && (counteragentBoxId == null || DiadocStore.Counterpart(messages[e.MessageId], box) == counteragentBoxId)
                && (documentDirections == null || documentDirections.Length == 0 || documentDirections.Contains(DiadocStore.Direction(messages[e.MessageId], box).ToString())))
                .ToList();
            return new BoxEventList { TotalCount = matching.Count, Events = matching.Take(limit ?? 100).ToList() };
        }

        public BoxEvent GetEventV3(string authToken, string boxId, string eventId) =>
            store.Events(store.MyBox(authToken, boxId).box.BoxId).FirstOrDefault(e => e.EventId == eventId) ?? throw new HttpClientException("NotFound", "event " + eventId);

        /// <summary>
        /// filterCategory is "&lt;type or Any&gt;.&lt;Inbound|Outbound|Internal&gt;[NotRevoked...]". TotalCount counts the documents
        /// that match after afterIndexKey, so a caller paging by IndexKey gets 0 once it has read them all.
        /// </summary>
        public DocumentList GetDocuments(string authToken, string boxId, string filterCategory, string counteragentBoxId, DateTime? timestampFrom, DateTime? timestampTo,
            string fromDocumentDate, string toDocumentDate, string departmentId, bool excludeSubdepartments, string afterIndexKey, int? count = null)
        {
            var box = store.MyBox(authToken, boxId).box.BoxId;
            counteragentBoxId = counteragentBoxId == null ? null : store.BoxIdOf(counteragentBoxId);
            // Only the direction is taken from the second part of filterCategory:
            // "Any.InboundNotRevoked" keeps every inbound document, because "InboundNotRevoked"
            // starts with "Inbound"; Diadoc also applies the status named after the direction.
            var parts = (filterCategory ?? "Any").Split('.');
            DateTime? DocDate(string s) => DateTime.TryParse(s, out var d) ? d : (DateTime?)null;
            // departmentId must equal the document's own department and excludeSubdepartments is
            // ignored, so documents of subdepartments never come back, whereas Diadoc includes
            // them unless that flag is set.
            var matching = store.Documents(box).Where(d => (parts[0] == "Any" || parts[0] == d.TypeNamedId || parts[0] == d.DocumentType.ToString())
                && (parts.Length < 2 || parts[1].StartsWith(d.DocumentDirection.ToString()))
                && (counteragentBoxId == null || d.CounteragentBoxId == counteragentBoxId)
                && (timestampFrom == null || d.CreationTimestamp >= timestampFrom) && (timestampTo == null || d.CreationTimestamp < timestampTo)
                && (fromDocumentDate == null || DocDate(d.DocumentDate) >= DocDate(fromDocumentDate)) && (toDocumentDate == null || DocDate(d.DocumentDate) <= DocDate(toDocumentDate))
                && (departmentId == null || d.DepartmentId == departmentId)
                && (afterIndexKey == null || string.CompareOrdinal(d.IndexKey, afterIndexKey) > 0)).ToList();
            var page = matching.Take(count ?? 100).ToList();
            return new DocumentList { TotalCount = matching.Count, Documents = page };
        }

        public Task<DocumentList> GetDocumentsAsync(string authToken, string boxId, string filterCategory, string counteragentBoxId, DateTime? timestampFrom, DateTime? timestampTo,
            string fromDocumentDate, string toDocumentDate, string departmentId, bool excludeSubdepartments, string afterIndexKey, int? count = null) =>
            Task.Run(() => GetDocuments(authToken, boxId, filterCategory, counteragentBoxId, timestampFrom, timestampTo, fromDocumentDate, toDocumentDate, departmentId, excludeSubdepartments, afterIndexKey, count));

        public Document GetDocument(string authToken, string boxId, string messageId, string entityId) =>
            store.Documents(store.MyBox(authToken, boxId).box.BoxId).FirstOrDefault(d => d.MessageId == messageId && d.EntityId == entityId)
            ?? throw new HttpClientException("NotFound", $"document {messageId}/{entityId}");

        /// <summary>The message with the entities of all its patches.</summary>
        public Message GetMessageV6(string authToken, string boxId, string messageId, string entityId = null, bool originalSignature = false, bool injectEntityContent = false)
        {
            var box = store.MyBox(authToken, boxId).box.BoxId;
            var stored = store.Message(messageId);
            if (stored == null || (stored.Message.FromBoxId != box && stored.Message.ToBoxId != box)) throw new HttpClientException("NotFound", "message " + messageId);
            var message = store.MessageView(stored, box);
            message.Entities.AddRange(stored.Patches.SelectMany(p => p.Entities));
            return message;
        }

        public Message PostMessage(string authToken, MessageToPost messageToPost) => store.Post(authToken, messageToPost);

        public MessagePatch PostMessagePatchV4(string authToken, MessagePatchToPostV2 patch) => store.PostPatch(authToken, patch);

        public DocumentZipGenerationResult GenerateDocumentZip(string authToken, string boxId, string messageId, string documentId, bool fullDocflow) =>
            new DocumentZipGenerationResult { ZipFileNameOnShelf = store.MakeZip(GetMessageV6(authToken, boxId, messageId), documentId, fullDocflow) };

        public byte[] GetFileFromShelfV2(string authToken, string nameOnShelf)
        {
            DiadocStore.ReadToken(authToken);
            var path = store.PathOf("shelf", Path.GetFileName(nameOnShelf));
            return File.Exists(path) ? File.ReadAllBytes(path) : throw new HttpClientException("NotFound", "shelf file " + nameOnShelf);
        }

        /// <summary>Renders the attachment at once into the store's printforms/ folder and returns the id to fetch it by.</summary>
        public string GeneratePrintFormFromAttachment(string authToken, string documentType, byte[] content, string fromBoxId = null)
        {
            DiadocStore.ReadToken(authToken);
            var id = Guid.NewGuid().ToString();
            Directory.CreateDirectory(store.PathOf("printforms"));
            File.WriteAllBytes(store.PathOf("printforms", id + ".pdf"), PrintForm.Render(documentType, content));
            return id;
        }

        public PrintFormResult GetGeneratedPrintForm(string authToken, string printFormId)
        {
            DiadocStore.ReadToken(authToken);
            var path = store.PathOf("printforms", Path.GetFileName(printFormId) + ".pdf");
            // Diadoc may answer with no content and a RetryAfter delay while the form is still
            // being made; here the content is either present at once or the call fails with
            // NotFound, and RetryAfter stays 0.
            return File.Exists(path)
                ? new PrintFormResult { Content = new PrintFormContent { Bytes = File.ReadAllBytes(path) } }
                : throw new HttpClientException("NotFound", "print form " + printFormId);
        }

        public EmployeeList GetEmployees(string authToken, string boxId, int? page = null, int? count = null)
        {
            var all = store.Employees(store.MyBox(authToken, boxId).box.BoxId);
            int size = count ?? 20, skip = ((page ?? 1) - 1) * size;
            return new EmployeeList { TotalCount = all.Count, Employees = all.Skip(skip).Take(size).ToList() };
        }

        public void DeleteEmployee(string authToken, string boxId, string userId) =>
            store.ChangeEmployee(store.MyBox(authToken, boxId).box.BoxId, userId, (list, employee) => list.Remove(employee));

        public Employee UpdateEmployee(string authToken, string boxId, string userId, EmployeeToUpdate employeeToUpdate) =>
            store.ChangeEmployee(store.MyBox(authToken, boxId).box.BoxId, userId, (list, employee) =>
            {
                // Only IsBlocked and Comment of the authorization permission are applied and every
                // other field of EmployeeToUpdate is ignored, where Diadoc updates all fields
                // given; a null permission patch leaves the employee as it was.
                var patch = employeeToUpdate.Permissions?.AuthorizationPermission;
                if (patch != null) employee.Permissions.AuthorizationPermission = new AuthorizationPermission { IsBlocked = patch.IsBlocked, Comment = patch.Comment };
            });

        /// <summary>Read from the store's powersofattorney.json, a list of { MessageId, EntityId, PowerOfAttorney }.</summary>
        public PowerOfAttorney GetPowerOfAttorneyInfo(string authToken, string boxId, string messageId, string entityId)
        {
            store.MyBox(authToken, boxId);
            return store.Load<List<DiadocStore.StoredPowerOfAttorney>>("powersofattorney.json").FirstOrDefault(p => p.MessageId == messageId && p.EntityId == entityId)?.PowerOfAttorney
                ?? throw new HttpClientException("NotFound", "power of attorney " + entityId);
        }

        // Titles: the seller's file is already in the format's XML, so parsing checks it is XML and generation hands it back.
        public byte[] ParseTitleXml(string authToken, string boxId, string documentTypeNamedId, string documentFunction, string documentVersion, int titleIndex, byte[] content)
        {
            store.MyBox(authToken, boxId);
            return DiadocStore.CheckXml(content);
        }

        public GeneratedFile GenerateTitleXml(string authToken, string boxId, string documentTypeNamedId, string documentFunction, string documentVersion, int titleIndex,
            byte[] userContractData, bool disableValidation = false, string editingSettingId = null, string letterId = null, string documentId = null)
        {
            store.MyBox(authToken, boxId);
            return DiadocStore.TitleFile(userContractData, documentTypeNamedId);
        }

        public AcceptanceCertificateSellerTitleInfo ParseAcceptanceCertificateSellerTitleXml(byte[] sellerTitleXmlContent) =>
            new AcceptanceCertificateSellerTitleInfo { Content = DiadocStore.CheckXml(sellerTitleXmlContent) };

        public GeneratedFile GenerateAcceptanceCertificateXmlForSeller(string authToken, AcceptanceCertificateSellerTitleInfo info, bool disableValidation = false)
        {
            DiadocStore.ReadToken(authToken);
            return DiadocStore.TitleFile(info.Content, "XmlAcceptanceCertificate");
        }

        public Torg12SellerTitleInfo ParseTorg12SellerTitleXml(byte[] sellerTitleXmlContent) => new Torg12SellerTitleInfo { Content = DiadocStore.CheckXml(sellerTitleXmlContent) };

        public GeneratedFile GenerateTorg12XmlForSeller(string authToken, Torg12SellerTitleInfo info, bool disableValidation = false)
        {
            DiadocStore.ReadToken(authToken);
            return DiadocStore.TitleFile(info.Content, "XmlTorg12");
        }

        public GeneratedFile GenerateReceiptXmlV2(string authToken, string boxId, ReceiptGenerationRequestV2 request) =>
            store.ReplyFile(authToken, boxId, "Receipt", request.MessageId, request.AttachmentId, request.SignerContent, null);

        public GeneratedFile GenerateInvoiceCorrectionRequestXmlV2(string authToken, string boxId, InvoiceCorrectionRequestGenerationRequestV2 request) =>
            store.ReplyFile(authToken, boxId, "CorrectionRequest", request.MessageId, request.AttachmentId, request.SignerContent, request.ErrorMessage);
    }

    /// <summary>The docflow calls (DiadocApi.Docflow).</summary>
    public class DocflowApi
    {
        private readonly DiadocStore store;
        internal DocflowApi(DiadocStore store) { this.store = store; }

        public GetDocflowEventsResponseV5 GetDocflowEventsV5(string authToken, string boxId, GetDocflowEventsRequest request)
        {
            var box = store.MyBox(authToken, boxId).box.BoxId;
            var docs = store.Documents(box).ToDictionary(d => d.EntityId);
            long? from = request.Filter?.FromTimestamp?.Ticks, to = request.Filter?.ToTimestamp?.Ticks;
            var counteragent = request.CounteragentBoxId == null ? null : store.BoxIdOf(request.CounteragentBoxId);
            var matching = store.Events(box)
                .SelectMany(e => e.Entities.Select(en => docs.ContainsKey(en.EntityId) ? en.EntityId : en.ParentEntityId).Where(docs.ContainsKey).Distinct()
                    .Select(id => (ev: e, doc: docs[id], key: e.IndexKey + ":" + id)))
                .Where(x => (from == null || x.ev.Timestamp.Ticks >= from) && (to == null || x.ev.Timestamp.Ticks < to)
                    && (counteragent == null || x.doc.CounteragentBoxId == counteragent)
                    && (request.AfterIndexKey == null || string.CompareOrdinal(x.key, request.AfterIndexKey) > 0))
                .ToList();
            return new GetDocflowEventsResponseV5
            {
                TotalCount = matching.Count,
                Events = matching.Take(100).Select(x => new DocflowEventV5
                {
                    EventId = x.ev.EventId, IndexKey = x.key, Timestamp = new Timestamp(x.ev.Timestamp),
                    DocumentId = new DocumentId { MessageId = x.doc.MessageId, EntityId = x.doc.EntityId },
                    Document = request.PopulateDocuments ? store.Docflow(box, x.doc) : null
                }).ToList()
            };
        }

        public GetDocflowBatchResponseV5 GetDocflowsV5(string authToken, string boxId, GetDocflowBatchRequest request)
        {
            var box = store.MyBox(authToken, boxId).box.BoxId;
            var docs = store.Documents(box);
            return new GetDocflowBatchResponseV5
            {
                Documents = request.Requests.Select(r => store.Docflow(box, docs.FirstOrDefault(d => d.MessageId == r.DocumentId.MessageId && d.EntityId == r.DocumentId.EntityId)
                    ?? throw new HttpClientException("NotFound", "document " + r.DocumentId.EntityId))).ToList()
            };
        }
    }
}
