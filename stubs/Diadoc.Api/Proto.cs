// Stand-in for the Diadoc SDK (Diadoc.Api): the Proto data classes that the parts use, written as plain classes
// with only the members the callers touch (the real SDK's are protobuf classes). They are also the JSON of the local store.
using System;
using System.Collections.Generic;
using Diadoc.Api.Proto.Documents;
using Newtonsoft.Json;

namespace Diadoc.Api.Proto
{
    public class Box
    {
        public string BoxId { get; set; }
        private string boxIdGuid;
        /// <summary>The box id without its "@domain" part when the store gives none.</summary>
        public string BoxIdGuid { get => boxIdGuid ?? BoxId?.Split('@')[0]; set => boxIdGuid = value; }
        public string Title { get; set; }
    }

    public class Organization
    {
        public string OrgId { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string FullName { get; set; }
        public string ShortName { get; set; }
        public string Ogrn { get; set; }
        public string FnsParticipantId { get; set; }
        public bool IsRoaming { get; set; }
        public List<Box> Boxes { get; set; } = new List<Box>();
        public List<OrganizationDepartment> Departments { get; set; } = new List<OrganizationDepartment>();
    }

    /// <summary>A department as listed inside an organization.</summary>
    public class OrganizationDepartment
    {
        public string DepartmentId { get; set; }
        public string ParentDepartmentId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Kpp { get; set; }
    }

    public class OrganizationList
    {
        public List<Organization> Organizations { get; set; } = new List<Organization>();
    }

    public enum CounteragentStatus { UnknownCounteragentStatus, IsMyCounteragent, InvitesMe, IsInvitedByMe, RejectsMe, IsRejectedByMe, NotInCounteragentList }

    public class Counteragent
    {
        public string IndexKey { get; set; }
        public Organization Organization { get; set; }
        public CounteragentStatus CurrentStatus { get; set; }
    }

    public class CounteragentList
    {
        public int TotalCount { get; set; }
        public List<Counteragent> Counteragents { get; set; } = new List<Counteragent>();
    }

    public class Timestamp
    {
        public Timestamp() { }
        public Timestamp(long ticks) { Ticks = ticks; }
        public Timestamp(DateTime dateTime) { Ticks = dateTime.Ticks; }
        public long Ticks { get; set; }
        [JsonIgnore] public DateTime DateTime => new DateTime(Ticks);
        public DateTime ToDateTime() => new DateTime(Ticks);
    }

    public class TimeBasedFilter
    {
        public Timestamp FromTimestamp { get; set; }
        public Timestamp ToTimestamp { get; set; }
    }

    /// <summary>Equal by value, so callers can group and de-duplicate events by document.</summary>
    public class DocumentId
    {
        public string MessageId { get; set; }
        public string EntityId { get; set; }
        public override bool Equals(object obj) => obj is DocumentId other && other.MessageId == MessageId && other.EntityId == EntityId;
        public override int GetHashCode() => (MessageId + "/" + EntityId).GetHashCode();
    }

    public enum DocumentDirection { UnknownDocumentDirection, Inbound, Outbound, Internal }

    public enum DocumentType
    {
        UnknownDocumentType, Nonformalized, Invoice, InvoiceCorrection, InvoiceCorrectionRevision, InvoiceCorrectionRevisionCorrection,
        XmlTorg12, XmlAcceptanceCertificate, XmlUniversalTransferDocument, XmlUniversalCorrectionDocument, XmlSchfDopPrMarking
    }

    /// <summary>Bytes of an entity or document; Size is their length.</summary>
    public class Content
    {
        public byte[] Data { get; set; }
        public int Size { get; set; }
    }

    /// <summary>The status of a document's docflow, worked out by the store from the message and its patches.</summary>
    public class DocflowStatus
    {
        public DocflowStatusItem PrimaryStatus { get; set; }
        public DocflowStatusItem PowerOfAttorneyGeneralStatus { get; set; }
    }

    public class DocflowStatusItem
    {
        public string Severity { get; set; }
        public string StatusText { get; set; }
    }
}

namespace Diadoc.Api.Proto.Departments
{
    public class Department
    {
        public string Id { get; set; }
        public string ParentDepartmentId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Carries the list for <see cref="Departments"/>: a class may not declare a member named like itself.</summary>
    public class DepartmentListBase
    {
        public List<Department> Departments { get; set; } = new List<Department>();
        public int TotalCount { get; set; }
    }

    public class Departments : DepartmentListBase { }
}

namespace Diadoc.Api.Proto.Documents
{
    public class Document
    {
        public string IndexKey { get; set; }
        public string MessageId { get; set; }
        public string EntityId { get; set; }
        public string PacketId { get; set; }
        public string CounteragentBoxId { get; set; }
        public DocumentType DocumentType { get; set; }
        [JsonIgnore] public DocumentType Type => DocumentType;
        public DocumentDirection DocumentDirection { get; set; }
        public string TypeNamedId { get; set; }
        public string Function { get; set; }
        public string Version { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }
        public string DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public string DepartmentId { get; set; }
        public string FromDepartmentId { get; set; }
        public string ToDepartmentId { get; set; }
        public bool NeedRecipientSignature { get; set; }
        public bool IsDeleted { get; set; }
        public RevocationStatus RevocationStatus { get; set; } = RevocationStatus.RevocationStatusNone;
        public RoamingNotificationStatus RoamingNotificationStatus { get; set; } = RoamingNotificationStatus.RoamingNotificationStatusNone;
        public RecipientResponseStatus RecipientResponseStatus { get; set; }
        public SenderSignatureStatus SenderSignatureStatus { get; set; }
        public DateTime CreationTimestamp { get; set; }
        public DateTime SendTimestamp { get; set; }
        public DateTime LastModificationTimestamp { get; set; }
        public DocflowStatus DocflowStatus { get; set; }
        public List<Events.MetadataItem> Metadata { get; set; } = new List<Events.MetadataItem>();
        public Content Content { get; set; }
    }

    public enum RevocationStatus { UnknownRevocationStatus, RevocationStatusNone, RevocationIsRequestedByMe, RequestsMyRevocation, RevocationAccepted, RevocationRejected }

    public enum RoamingNotificationStatus { UnknownRoamingNotificationStatus, RoamingNotificationStatusNone, RoamingNotificationStatusSuccess, RoamingNotificationStatusError }

    public enum RecipientResponseStatus { RecipientResponseStatusUnknown, RecipientResponseStatusNotAcceptable, WaitingForRecipientSignature, WithRecipientSignature }

    public enum SenderSignatureStatus { UnknownSenderSignatureStatus, SenderSignatureUnchecked, SenderSignatureCheckedAndValid, SenderSignatureCheckedAndInvalid }

    public class DocumentList
    {
        public int TotalCount { get; set; }
        public List<Document> Documents { get; set; } = new List<Document>();
    }

    public class DocumentZipGenerationResult
    {
        public string ZipFileNameOnShelf { get; set; }
    }
}

namespace Diadoc.Api.Proto.Documents.Types
{
    public class DocumentTypeDescriptionV2
    {
        public string Name { get; set; }
        public string Title { get; set; }
    }

    public class GetDocumentTypesResponseV2
    {
        public List<DocumentTypeDescriptionV2> DocumentTypes { get; set; } = new List<DocumentTypeDescriptionV2>();
    }
}

namespace Diadoc.Api.Proto.Events
{
    public enum EntityType { UnknownEntityType, Attachment, Signature }

    public enum AttachmentType
    {
        UnknownAttachmentType, Nonformalized, Invoice, InvoiceReceipt, InvoiceCorrectionRequest, XmlTorg12, XmlAcceptanceCertificate,
        Title, Receipt, ManagementReceiptPowerOfAttorney
    }

    public class MetadataItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class Entity
    {
        public string EntityId { get; set; }
        public string ParentEntityId { get; set; }
        public EntityType EntityType { get; set; }
        public AttachmentType AttachmentType { get; set; }
        public string FileName { get; set; }
        public bool NeedRecipientSignature { get; set; }
        public bool SignByAttorney { get; set; }
        public DateTime CreationTime { get; set; }
        public Content Content { get; set; }
        /// <summary>Set on document entities: the document as listed in the boxes.</summary>
        public Document DocumentInfo { get; set; }
    }

    public class Message
    {
        public string MessageId { get; set; }
        public DateTime Timestamp { get; set; }
        public string FromBoxId { get; set; }
        public string FromTitle { get; set; }
        public string ToBoxId { get; set; }
        public string ToTitle { get; set; }
        public string FromDepartmentId { get; set; }
        public string ToDepartmentId { get; set; }
        public bool IsInternal { get; set; }
        public List<Entity> Entities { get; set; } = new List<Entity>();
    }

    public class MessagePatch
    {
        public string MessageId { get; set; }
        public string PatchId { get; set; }
        public DateTime Timestamp { get; set; }
        public List<Entity> Entities { get; set; } = new List<Entity>();
    }

    public class BoxEvent
    {
        public string EventId { get; set; }
        public string MessageId { get; set; }
        public string IndexKey { get; set; }
        public DateTime Timestamp { get; set; }
        public Message Message { get; set; }
        public MessagePatch Patch { get; set; }
        public bool HasMessage => Message != null;
        public bool HasPatch => Patch != null;
        /// <summary>The entities of the message or of the patch that the event carries.</summary>
        public List<Entity> Entities => Message?.Entities ?? Patch?.Entities ?? new List<Entity>();
    }

    public class BoxEventList
    {
        public int TotalCount { get; set; }
        public List<BoxEvent> Events { get; set; } = new List<BoxEvent>();
    }

    public class SignedContent
    {
        public byte[] Content { get; set; }
        public byte[] Signature { get; set; }
        public bool SignByAttorney { get; set; }
    }

    public class NonformalizedAttachment
    {
        public string FileName { get; set; }
        public bool NeedRecipientSignature { get; set; }
        public SignedContent SignedContent { get; set; }
    }

    public class DocumentAttachment
    {
        public string TypeNamedId { get; set; }
        public SignedContent SignedContent { get; set; }
    }

    public class XmlDocumentAttachment
    {
        public SignedContent SignedContent { get; set; }
    }

    public class MessageToPost
    {
        public string FromBoxId { get; set; }
        public string ToBoxId { get; set; }
        public string FromDepartmentId { get; set; }
        public string ToDepartmentId { get; set; }
        public bool IsInternal { get; set; }
        public List<NonformalizedAttachment> NonformalizedDocuments { get; set; } = new List<NonformalizedAttachment>();
        public List<DocumentAttachment> DocumentAttachments { get; set; } = new List<DocumentAttachment>();
        public List<XmlDocumentAttachment> XmlAcceptanceCertificateSellerTitles { get; set; } = new List<XmlDocumentAttachment>();
        public List<XmlDocumentAttachment> XmlTorg12SellerTitles { get; set; } = new List<XmlDocumentAttachment>();
    }

    public class ReceiptAttachment
    {
        public string ParentEntityId { get; set; }
        public SignedContent SignedContent { get; set; }
    }

    public class CorrectionRequestAttachment
    {
        public string ParentEntityId { get; set; }
        public SignedContent SignedContent { get; set; }
    }

    public class MessagePatchToPostV2
    {
        public string BoxId { get; set; }
        public string MessageId { get; set; }
        public List<ReceiptAttachment> Receipts { get; set; } = new List<ReceiptAttachment>();
        public List<CorrectionRequestAttachment> CorrectionRequests { get; set; } = new List<CorrectionRequestAttachment>();
    }

    public class GeneratedFile
    {
        public GeneratedFile() { }
        public GeneratedFile(string fileName, byte[] content) { FileName = fileName; Content = content; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }
}

namespace Diadoc.Api.Proto.Invoicing
{
    public class ReceiptGenerationRequestV2
    {
        public string MessageId { get; set; }
        public string AttachmentId { get; set; }
        public byte[] SignerContent { get; set; }
    }

    public class InvoiceCorrectionRequestGenerationRequestV2
    {
        public string MessageId { get; set; }
        public string AttachmentId { get; set; }
        public string ErrorMessage { get; set; }
        public byte[] SignerContent { get; set; }
    }

    /// <summary>A seller title read from its XML file; generation writes it back as the title.</summary>
    public class AcceptanceCertificateSellerTitleInfo
    {
        internal byte[] Content { get; set; }
    }

    public class Torg12SellerTitleInfo
    {
        internal byte[] Content { get; set; }
    }
}

namespace Diadoc.Api.Proto.Docflow
{
    public class GetDocflowRequest
    {
        public DocumentId DocumentId { get; set; }
        public bool InjectEntityContent { get; set; }
    }

    public class GetDocflowBatchRequest
    {
        public List<GetDocflowRequest> Requests { get; set; } = new List<GetDocflowRequest>();
    }

    public class GetDocflowBatchResponseV5
    {
        public List<DocumentWithDocflowV5> Documents { get; set; } = new List<DocumentWithDocflowV5>();
    }

    public class GetDocflowEventsRequest
    {
        public TimeBasedFilter Filter { get; set; }
        public string AfterIndexKey { get; set; }
        public string CounteragentBoxId { get; set; }
        public bool InjectEntityContent { get; set; }
        public bool PopulateDocuments { get; set; }
        public bool PopulatePreviousDocumentStates { get; set; }
    }

    public class GetDocflowEventsResponseV5
    {
        public int TotalCount { get; set; }
        public List<DocflowEventV5> Events { get; set; } = new List<DocflowEventV5>();
    }

    public class DocflowEventV5
    {
        public string EventId { get; set; }
        public string IndexKey { get; set; }
        public Timestamp Timestamp { get; set; }
        public DocumentId DocumentId { get; set; }
        public DocumentWithDocflowV5 Document { get; set; }
    }

    public class DocumentWithDocflowV5
    {
        public DocumentId DocumentId { get; set; }
        public DocflowLastEvent LastEvent { get; set; }
        public Document DocumentInfo { get; set; }
        public DocflowV3 Docflow { get; set; }
    }

    public class DocflowLastEvent
    {
        public string EventId { get; set; }
    }

    public class DocflowV3
    {
        public DocflowStatus DocflowStatus { get; set; }
        public List<TitleDocflow> Titles { get; set; } = new List<TitleDocflow>();
    }

    public class TitleDocflow
    {
        public List<ParticipantDocflow> ParticipantDocflows { get; set; } = new List<ParticipantDocflow>();
    }

    public class ParticipantDocflow
    {
        public TitleDelivery TitleDelivery { get; set; }
        public ParticipantResponse Response { get; set; }
    }

    public class TitleDelivery { public DeliveryConfirmation Confirmation { get; set; } }
    public class DeliveryConfirmation { public Timestamp ConfirmedAt { get; set; } }
    public class ParticipantResponse { public ResponseSignature Signature { get; set; } }
    public class ResponseSignature { public Timestamp DeliveredAt { get; set; } }
}

namespace Diadoc.Api.Proto.Employees
{
    public class FullName
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
    }

    public class UserV2
    {
        public string UserId { get; set; }
        public string Login { get; set; }
        public FullName FullName { get; set; }
    }

    public class AuthorizationPermission
    {
        public bool IsBlocked { get; set; }
        public string Comment { get; set; }
    }

    public class EmployeePermissions
    {
        public string UserDepartmentId { get; set; }
        public bool IsAdministrator { get; set; }
        public AuthorizationPermission AuthorizationPermission { get; set; } = new AuthorizationPermission();
    }

    public class Employee
    {
        public UserV2 User { get; set; }
        public string Position { get; set; }
        public EmployeePermissions Permissions { get; set; } = new EmployeePermissions();
    }

    public class EmployeeList
    {
        public int TotalCount { get; set; }
        public List<Employee> Employees { get; set; } = new List<Employee>();
    }

    public class AuthorizationPermissionPatch
    {
        public bool IsBlocked { get; set; }
        public string Comment { get; set; }
    }

    public class EmployeePermissionsPatch
    {
        public AuthorizationPermissionPatch AuthorizationPermission { get; set; }
    }

    public class EmployeeToUpdate
    {
        public EmployeePermissionsPatch Permissions { get; set; }
    }
}

namespace Diadoc.Api.Proto.Certificates
{
    public class CertificateInfo
    {
        public string Thumbprint { get; set; }
        public byte[] RawCertificateData { get; set; }
    }

    public class CertificateList
    {
        public List<CertificateInfo> Certificates { get; set; } = new List<CertificateInfo>();
    }
}

namespace Diadoc.Api.Proto.PowersOfAttorney
{
    public class PowerOfAttorneyFullId
    {
        public string RegistrationNumber { get; set; }
        public string IssuerInn { get; set; }
    }

    public class PowerOfAttorneyConfidant
    {
        public string Inn { get; set; }
    }

    public class PowerOfAttorney
    {
        public PowerOfAttorneyFullId FullId { get; set; }
        public Timestamp StartAt { get; set; }
        public Timestamp ExpireAt { get; set; }
        public PowerOfAttorneyConfidant Confidant { get; set; }
        public string System { get; set; }
    }
}
