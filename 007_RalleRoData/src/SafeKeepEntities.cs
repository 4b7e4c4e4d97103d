/*
 * Maps the archive's classes onto database tables for Entity Framework 6. The factories open a
 * context through DbContextBuilder for each operation and query its sets with LINQ. The DocFlow
 * set returns flows of every subtype, which the tree view splits with OfType. OnModelCreating runs
 * when the model is first built and supplies the table names, keys and relationships that the
 * conventions can't infer, including the double links from DocFlow to Subjects and to User.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using RalleRo.Data.Items.KIAS;

namespace RalleRo.Data
{
    /// <summary>
    /// The archive's EF6 context. Tables carry the entity names (no pluralising); the typed flows
    /// (DiadocFlow, ScanFlow, ...) are DocFlow subtypes, each in its own table keyed by the DocFlow
    /// Id (the same for ArchiveAnnihilAct under ArchiveFlow).
    /// </summary>
    public class SafeKeepEntities : DbContext
    {
        // A missing database is created from the model with the rows of data\SafeKeepSeed.xml.
        static SafeKeepEntities() { Database.SetInitializer(new SafeKeepInitializer()); }

        /// <summary>
        /// The name= form makes EF look up a connection string called SafeKeepEntities in the
        /// application configuration and fail if it is missing.
        /// </summary>
        public SafeKeepEntities() : base("name=SafeKeepEntities") { }

        /// <summary>
        /// Takes either a full connection string or the name of a configuration entry.
        /// </summary>
        public SafeKeepEntities(string connectionString) : base(connectionString) { }

        public virtual DbSet<AppLicense> AppLicense { get; set; }
        public virtual DbSet<ArchiveFlow> ArchiveFlow { get; set; }
        public virtual DbSet<ArchiveInterDoc> ArchiveInterDoc { get; set; }
        public virtual DbSet<AssociationDocFlow> AssociationDocFlow { get; set; }
        public virtual DbSet<AssociationDocFlowRel> AssociationDocFlowRel { get; set; }
        public virtual DbSet<BackgroundTask> BackgroundTask { get; set; }
        public virtual DbSet<CabinetCB_File> CabinetCB_Files { get; set; }
        public virtual DbSet<CabinetCB_Receipt> CabinetCB_Receipts { get; set; }
        public virtual DbSet<Certificate> Certificate { get; set; }
        public virtual DbSet<CertificateInn> CertificateInn { get; set; }
        public virtual DbSet<CpArchDocFlow> CpArchDocFlow { get; set; }
        public virtual DbSet<CpArchMedia> CpArchMedia { get; set; }
        public virtual DbSet<CustomRegExp> CustomRegExps { get; set; }
        public virtual DbSet<DealSpace> DealSpace { get; set; }
        public virtual DbSet<DealStory> DealStory { get; set; }
        public virtual DbSet<DepartmentGeneral> DepartmentGeneral { get; set; }
        public virtual DbSet<DepartmentLynx> DepartmentLynx { get; set; }
        public virtual DbSet<DiadocBoxes> DiadocBoxes { get; set; }
        public virtual DbSet<DiadocDepartment> DiadocDepartment { get; set; }
        public virtual DbSet<DiadocFlowMetadata> DiadocFlowMetadata { get; set; }
        public virtual DbSet<DiadocMission> DiadocMission { get; set; }
        public virtual DbSet<DiadocUnloading> DiadocUnloading { get; set; }
        /// <summary>
        /// Querying this set returns rows of every subtype, each built as its most derived class;
        /// OfType narrows the result to one subtype's rows.
        /// </summary>
        public virtual DbSet<DocFlow> DocFlow { get; set; }
        public virtual DbSet<DocFlowAuditLog> DocFlowAuditLog { get; set; }
        public virtual DbSet<DocflowCertificate> DocflowCertificate { get; set; }
        public virtual DbSet<DocFlowMetadata> DocFlowMetadata { get; set; }
        public virtual DbSet<DocFlowMRPoA> DocFlowMRPoA { get; set; }
        public virtual DbSet<DocStatus> DocStatus { get; set; }
        public virtual DbSet<DocTypesDiadoc> DocTypesDiadoc { get; set; }
        public virtual DbSet<DocTypesGeneral> DocTypesGeneral { get; set; }
        public virtual DbSet<DocTypesLynx> DocTypesLynx { get; set; }
        public virtual DbSet<DocTypesSbis> DocTypesSbis { get; set; }
        public virtual DbSet<FnsFLowFile> FnsFLowFiles { get; set; }
        public virtual DbSet<InterMedia> InterMedia { get; set; }
        public virtual DbSet<KiasDocument> KiasDocuments { get; set; }
        public virtual DbSet<KiasDocStatus> KiasDocStatuses { get; set; }
        public virtual DbSet<Media> Media { get; set; }
        public virtual DbSet<MRPowerOfAttorney> MRPowerOfAttorney { get; set; }
        public virtual DbSet<Nomenclature> Nomenclature { get; set; }
        public virtual DbSet<NomenclatureAddLink> NomenclatureAddLink { get; set; }
        public virtual DbSet<NomenclatureStory> NomenclatureStory { get; set; }
        public virtual DbSet<NsiKnd> NsiKnd { get; set; }
        public virtual DbSet<ObjectDocs> ObjectDocs { get; set; }
        public virtual DbSet<ObjectFolders> ObjectFolders { get; set; }
        public virtual DbSet<PermBlock> PermBlock { get; set; }
        public virtual DbSet<PermDocType> PermDocType { get; set; }
        public virtual DbSet<PermMultiBlock> PermMultiBlock { get; set; }
        public virtual DbSet<PermNomenclature> PermNomenclature { get; set; }
        public virtual DbSet<PermObject> PermObject { get; set; }
        public virtual DbSet<Role> Role { get; set; }
        public virtual DbSet<SbisDepartment> SbisDepartment { get; set; }
        public virtual DbSet<SbisMediaMetadata> SbisMediaMetadata { get; set; }
        public virtual DbSet<SetScheme> SetScheme { get; set; }
        public virtual DbSet<SetSchemeFillingRules> SetSchemeFillingRules { get; set; }
        public virtual DbSet<Setting> Setting { get; set; }
        public virtual DbSet<Subject_SbisOrg> Subject_SbisOrg { get; set; }
        public virtual DbSet<SubjectProfile> SubjectProfile { get; set; }
        public virtual DbSet<Subjects> Subjects { get; set; }
        public virtual DbSet<Subjects_DiadocOrg> Subjects_DiadocOrg { get; set; }
        public virtual DbSet<TagDocument> TagDocument { get; set; }
        public virtual DbSet<TagRelDocument> TagRelDocument { get; set; }
        public virtual DbSet<TaxComContainer> TaxComContainers { get; set; }
        public virtual DbSet<TaxComContainerMediaLink> TaxComContainerMediaLinks { get; set; }
        public virtual DbSet<TaxComSubject> TaxComSubjects { get; set; }
        public virtual DbSet<User> User { get; set; }
        public virtual DbSet<UserActionLog> UserActionLog { get; set; }
        public virtual DbSet<UserRole> UserRole { get; set; }
        public virtual DbSet<UserSetting> UserSetting { get; set; }
        public virtual DbSet<Values> Values { get; set; }
        public virtual DbSet<Version> Version { get; set; }

        protected override void OnModelCreating(DbModelBuilder mb)
        {
            // Without this, EF6 would pluralise each class's table name, so DocFlow would be
            // sought in a DocFlows table. The ToTable calls below therefore only cover names that
            // differ from the class name.
            mb.Conventions.Remove<PluralizingTableNameConvention>();

            // Keys that the naming conventions do not find.
            mb.Entity<Setting>().HasKey(e => e.Key);
            // VERSION_NUMBER is not named Id or VersionId, so the key must be given; the table
            // name is set in upper case, apart from the class name.
            mb.Entity<Version>().HasKey(e => e.VERSION_NUMBER).ToTable("VERSION");
            // MRPoAId is the key that DocFlowMRPoA's MRPoAGuid points to below, so the two must
            // keep the same type.
            mb.Entity<MRPowerOfAttorney>().HasKey(e => e.MRPoAId);

            // Typed flows: one table per subtype, keyed by the DocFlow Id.
            mb.Entity<DiadocFlow>().ToTable("DocFlow_DiadocFlow");
            // Mapping each subtype to its own table makes the hierarchy table-per-type. A ScanFlow
            // with Id 42 is a DocFlow row 42 plus a DocFlow_ScanFlow row 42, and loading it joins
            // the two.
            mb.Entity<ScanFlow>().ToTable("DocFlow_ScanFlow");
            mb.Entity<SbisFlow>().ToTable("DocFlow_SbisFlow");
            mb.Entity<FnsFlow>().ToTable("DocFlow_FnsFlow");
            mb.Entity<DocFlow_CabinetCB>().ToTable("DocFlow_CabinetCB");
            // The tables from here to the end of the list don't carry the DocFlow_ prefix.
            mb.Entity<TaxComDocFlow>().ToTable("TaxComDocFlow");
            mb.Entity<DocFlowArchiveFlow>().ToTable("DocFlowArchiveFlow");
            mb.Entity<KiasDocument>().ToTable("KiasDocument");
            mb.Entity<ArchiveAnnihilAct>().ToTable("ArchiveAnnihilAct");

            // DocFlow: Subjects is the organisation, Subjects1 the counteragent; User is UserId,
            // User1 the loading user.
            var flow = mb.Entity<DocFlow>();
            // Subjects.DocFlow thus lists flows where the subject is the organisation, and
            // Subjects.DocFlow1 those where it is the counteragent; both keys are optional, so
            // either may be null.
            flow.HasOptional(e => e.Subjects).WithMany(e => e.DocFlow).HasForeignKey(e => e.OrganiztionId);
            flow.HasOptional(e => e.Subjects1).WithMany(e => e.DocFlow1).HasForeignKey(e => e.CounteragentId);
            // The two links to User need separate collections on User: User.DocFlow pairs with
            // UserId and User.DocFlows with LoadUserId.
            flow.HasOptional(e => e.User).WithMany(e => e.DocFlow).HasForeignKey(e => e.UserId);
            flow.HasOptional(e => e.User1).WithMany(e => e.DocFlows).HasForeignKey(e => e.LoadUserId);
            // WithMany() without a lambda gives DocTypesGeneral no collection of flows.
            flow.HasOptional(e => e.DocTypesGeneral).WithMany().HasForeignKey(e => e.DocTypeGenId);
            // EF6 conventions give required one-to-many links cascade delete, so in a database
            // created from this model, deleting a flow deletes these child rows.
            flow.HasMany(e => e.DocFlowMetadata).WithRequired(e => e.DocFlow).HasForeignKey(e => e.FlowDocId);
            flow.HasMany(e => e.DocFlowMRPoA).WithRequired(e => e.DocFlow).HasForeignKey(e => e.DocflowId);
            flow.HasMany(e => e.DocflowCertificate).WithRequired(e => e.DocFlow).HasForeignKey(e => e.DocflowId);
            // The foreign key property here is DocFlow_Id, with an underscore.
            flow.HasMany(e => e.TaxComContainers).WithRequired(e => e.DocFlow).HasForeignKey(e => e.DocFlow_Id);
            // Statuses hang off DocFlow rather than KiasDocument and have no navigation back.
            // KiasDocStatus.DocId is the long flow Id, not the Guid DocId of KiasDocument.
            flow.HasMany(e => e.KiasDocStatuses).WithRequired().HasForeignKey(e => e.DocId);
            mb.Entity<DocFlowMRPoA>().HasRequired(e => e.MRPowerOfAttorney).WithMany(e => e.DocFlowMRPoA).HasForeignKey(e => e.MRPoAGuid);
            // Diadoc metadata links through DocFlowId, separately from the generic DocFlowMetadata
            // rows keyed by FlowDocId.
            mb.Entity<DiadocFlowMetadata>().HasRequired(e => e.DocFlow_DiadocFlow).WithMany(e => e.DiadocFlowMetadata).HasForeignKey(e => e.DocFlowId);
            // The foreign key is spelled DepartamentId; the tree view reads this navigation for
            // the department name of scan rows.
            mb.Entity<ScanFlow>().HasOptional(e => e.DepartmentGeneral).WithMany(e => e.DocFlow_ScanFlow).HasForeignKey(e => e.DepartamentId);

            // Subjects and what hangs off them.
            var subj = mb.Entity<Subjects>();
            // WithOptional links allow rows without a subject, while WithRequired ones make the
            // subject id mandatory.
            subj.HasMany(e => e.SetScheme).WithOptional(e => e.Subjects).HasForeignKey(e => e.MasterId);
            subj.HasMany(e => e.DepartmentGeneral).WithRequired(e => e.Subjects).HasForeignKey(e => e.SubjectId);
            subj.HasMany(e => e.SubjectProfile).WithOptional(e => e.Subjects).HasForeignKey(e => e.SubjectId);
            subj.HasMany(e => e.Subjects_DiadocOrg).WithRequired(e => e.Subjects).HasForeignKey(e => e.SubjectId);
            subj.HasMany(e => e.Nomenclature).WithRequired(e => e.Subjects).HasForeignKey(e => e.SubjectId);
            subj.HasMany(e => e.DealSpace).WithRequired(e => e.Subjects).HasForeignKey(e => e.OrganizationId);
            subj.HasMany(e => e.TaxComSubjects).WithOptional(e => e.Subject).HasForeignKey(e => e.SubjectId);
            // One-to-one link: Subject_SbisOrg is the dependent side and shares its primary key
            // with Subjects, so there is at most one per subject.
            subj.HasOptional(e => e.Subject_SbisOrg).WithRequired(e => e.Subjects);
            // SbisDepartment.SubjectId therefore points at Subject_SbisOrg, whose key is the
            // subject's id.
            mb.Entity<Subject_SbisOrg>().HasMany(e => e.SbisDepartment).WithRequired(e => e.Subject_SbisOrg).HasForeignKey(e => e.SubjectId);
            // Boxes and departments of a Diadoc organisation both key on SubjectDiadocOrgId.
            mb.Entity<Subjects_DiadocOrg>().HasMany(e => e.DiadocBoxes).WithRequired(e => e.Subjects_DiadocOrg).HasForeignKey(e => e.SubjectDiadocOrgId);
            mb.Entity<Subjects_DiadocOrg>().HasMany(e => e.DiadocDepartment).WithRequired(e => e.Subjects_DiadocOrg).HasForeignKey(e => e.SubjectDiadocOrgId);
            mb.Entity<SubjectProfile>().HasMany(e => e.CertificateInn).WithRequired(e => e.SubjectProfile).HasForeignKey(e => e.ProfileId);

            // Departments, nomenclature, deal spaces.
            var dep = mb.Entity<DepartmentGeneral>();
            dep.HasMany(e => e.DepartmentLynx).WithRequired(e => e.DepartmentGeneral).HasForeignKey(e => e.GeneralId);
            dep.HasMany(e => e.Nomenclature).WithOptional(e => e.DepartmentGeneral).HasForeignKey(e => e.DepartmentId);
            // KiasDocument has no navigation to its department; DepartmentId is a nullable int in
            // the KiasDocument table.
            dep.HasMany(e => e.KiasDocuments).WithOptional().HasForeignKey(e => e.DepartmentId);
            dep.HasMany(e => e.DealSpace).WithOptional(e => e.DepartmentGeneral).HasForeignKey(e => e.DepartamentId);
            // Self-reference: NomenclatureAddLink2 is the parent row by ParentId, and
            // NomenclatureAddLink1 holds its children.
            mb.Entity<NomenclatureAddLink>().HasOptional(e => e.NomenclatureAddLink2).WithMany(e => e.NomenclatureAddLink1).HasForeignKey(e => e.ParentId);
            // Values forms a tree through ParentId. getSettingsBySectionName walks from the
            // section row to the organisation rows under it, then to the setting rows under each
            // organisation.
            mb.Entity<Values>().HasMany(e => e.Values1).WithOptional().HasForeignKey(e => e.ParentId);
            // Folder link rows require a folder; GetNomenclatureFolderDocs filters them by
            // ObjectFolderId.
            mb.Entity<ObjectFolders>().HasMany(e => e.ObjectDocs).WithRequired(e => e.ObjectFolders).HasForeignKey(e => e.ObjectFolderId);
            mb.Entity<PermDocType>().HasRequired(e => e.DocTypesGeneral).WithMany().HasForeignKey(e => e.DocTypeId);

            // Media and the other link tables.
            mb.Entity<Media>().HasMany(e => e.TaxComContainerMediaLinks).WithRequired(e => e.Medium).HasForeignKey(e => e.MediaId);
            // TaxComContainerMediaLinks is an explicit link table that joins media and containers
            // many-to-many; each link needs both ends.
            mb.Entity<TaxComContainer>().HasMany(e => e.TaxComContainerMediaLinks).WithRequired(e => e.TaxComContainer).HasForeignKey(e => e.ContainerId);
            mb.Entity<AssociationDocFlow>().HasMany(e => e.AssociationDocFlowRel).WithRequired(e => e.AssociationDocFlow).HasForeignKey(e => e.AssociationId);
            mb.Entity<DiadocMission>().HasMany(e => e.DiadocUnloading).WithRequired(e => e.DiadocMission).HasForeignKey(e => e.MissionId);
            mb.Entity<DocFlow_CabinetCB>().HasMany(e => e.CabinetCB_Files).WithRequired(e => e.DocFlow_CabinetCB).HasForeignKey(e => e.CabinetCB_Id);
            mb.Entity<DocFlow_CabinetCB>().HasMany(e => e.CabinetCB_Receipts).WithRequired(e => e.DocFlow_CabinetCB).HasForeignKey(e => e.CabinetCB_Id);
            // A CabinetCB file always belongs to a CabinetCB flow through CabinetCB_Id and may
            // also belong to a receipt through Receipts_Id.
            mb.Entity<CabinetCB_Receipt>().HasMany(e => e.CabinetCB_Files).WithOptional(e => e.CabinetCB_Receipts).HasForeignKey(e => e.Receipts_Id);
        }
    }
}
