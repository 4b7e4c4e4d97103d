/*
 * The base document row shared by the typed document kinds. It holds a type code, organisation and
 * counteragent ids, load and document dates, scheme, comment, archive and storage fields, and user
 * references. DiadocFlow and DocFlowArchiveFlow derive from it, and the typed navigations only
 * cast this object; they load nothing. The constructor starts every related collection empty, so
 * callers can add metadata, media, certificates, tags, deal entries and other links to a new
 * document without null checks.
 */
using System;
using System.Collections.Generic;
using RalleRo.Data.Items.KIAS;

namespace RalleRo.Data
{
    public class DocFlow
    {
        /// <summary>
        /// A subtype constructor such as DiadocFlow's runs after this one and adds its own
        /// collection on top of these.
        /// </summary>
        public DocFlow()
        {
            InterMedia = new HashSet<InterMedia>();
            NomenclatureStory = new HashSet<NomenclatureStory>();
            DocFlowMetadata = new HashSet<DocFlowMetadata>();
            CpArchDocFlow = new HashSet<CpArchDocFlow>();
            DocFlowMRPoA = new HashSet<DocFlowMRPoA>();
            DocflowCertificate = new HashSet<DocflowCertificate>();
            ArchiveInterDoc = new HashSet<ArchiveInterDoc>();
            TagRelDocument = new HashSet<TagRelDocument>();
            DealStory = new HashSet<DealStory>();
            AssociationDocFlowRel = new HashSet<AssociationDocFlowRel>();
            TaxComContainers = new HashSet<TaxComContainer>();
            ObjectDocs = new HashSet<ObjectDocs>();
            KiasDocStatuses = new HashSet<KiasDocStatus>();
        }

        public long Id { get; set; }
        public short? FlowType { get; set; }
        public int? OrganiztionId { get; set; }
        public int? CounteragentId { get; set; }
        public DateTime? LoadDate { get; set; }
        public string Scheme { get; set; }
        public DateTime? DocFlowDate { get; set; } // Дата документа
        public string Comment { get; set; }
        public bool IsArchive { get; set; }
        public DateTime? StorageDate { get; set; } // Срок хранения
        public string StorageReason { get; set; } // Основание срока хранения
        public bool HasMRPoA { get; set; } // признак наличия доверенности
        public int? DocTypeGenId { get; set; }
        public int? UserId { get; set; }
        public bool? IsModificated { get; set; } // признак того, что документ обновлялся
        public bool IsRiched { get; set; }
        public int? LoadUserId { get; set; }

        // The typed rows are subtypes of DocFlow: each DocFlow_* navigation is the flow itself
        // seen as that type, or null for a flow of another type.
        public DiadocFlow DocFlow_DiadocFlow => this as DiadocFlow;
        public virtual Subjects Subjects { get; set; }
        public virtual Subjects Subjects1 { get; set; }
        public FnsFlow DocFlow_FnsFlow => this as FnsFlow;
        public ScanFlow DocFlow_ScanFlow => this as ScanFlow;
        public virtual ICollection<InterMedia> InterMedia { get; set; }
        public SbisFlow DocFlow_SbisFlow => this as SbisFlow;
        public virtual ICollection<NomenclatureStory> NomenclatureStory { get; set; }
        /// <summary>
        /// Alias/Value rows that point back to this document through FlowDocId.
        /// </summary>
        public virtual ICollection<DocFlowMetadata> DocFlowMetadata { get; set; }
        public virtual ICollection<CpArchDocFlow> CpArchDocFlow { get; set; }
        public virtual ICollection<DocFlowMRPoA> DocFlowMRPoA { get; set; }
        /// <summary>
        /// Certificates are reached through DocflowCertificate link rows, so one certificate can
        /// serve many documents and one document can carry many certificates.
        /// </summary>
        public virtual ICollection<DocflowCertificate> DocflowCertificate { get; set; }
        /// <summary>
        /// ArchiveInterDoc rows link this document to archive flows. Separately, a document that is
        /// a DocFlowArchiveFlow is tied to one ArchiveFlow through its own ArchiveFlowId.
        /// </summary>
        public virtual ICollection<ArchiveInterDoc> ArchiveInterDoc { get; set; }
        /// <summary>
        /// DocFlowArchiveFlow, TaxComDocFlow, KiasDocument and DocFlow_CabinetCB follow the same
        /// cast rule: the same object, or null for a document of another type.
        /// </summary>
        public DocFlowArchiveFlow DocFlowArchiveFlow => this as DocFlowArchiveFlow;
        public virtual ICollection<TagRelDocument> TagRelDocument { get; set; }
        public virtual DocTypesGeneral DocTypesGeneral { get; set; }
        public virtual ICollection<DealStory> DealStory { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<AssociationDocFlowRel> AssociationDocFlowRel { get; set; }
        public virtual ICollection<TaxComContainer> TaxComContainers { get; set; }
        public TaxComDocFlow TaxComDocFlow => this as TaxComDocFlow;
        public virtual ICollection<ObjectDocs> ObjectDocs { get; set; }
        public KiasDocument KiasDocument => this as KiasDocument;
        public virtual ICollection<KiasDocStatus> KiasDocStatuses { get; set; }
        public virtual User User1 { get; set; }
        public DocFlow_CabinetCB DocFlow_CabinetCB => this as DocFlow_CabinetCB;
    }
}
