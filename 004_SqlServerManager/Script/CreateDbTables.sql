-- The tables, primary keys and foreign keys of the data part's model SafeKeepEntities (RalleRo.Data, part 007).
create table [dbo].[AppLicense] (
    [Id] [int] not null identity,
    [Gasolene] [varbinary](max) null,
    [LoadDate] [datetime] not null,
    [FileName] [nvarchar](max) null,
    [Info] [nvarchar](max) null,
    [PrevActivityDate] [datetime] null,
    primary key ([Id])
);
create table [dbo].[ArchiveAnnihilAct] (
    [Id] [bigint] not null,
    [Description] [nvarchar](max) null,
    [UserId] [int] null,
    [IsCancel] [bit] not null,
    [CancelDate] [datetime] null,
    [ActContent] [nvarchar](max) null,
    [CancelUserId] [int] null,
    [CancelReason] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[ArchiveFlow] (
    [Id] [bigint] not null identity,
    [FlowNumber] [nvarchar](max) null,
    [FlowDate] [datetime] null,
    [OrgId] [int] null,
    [ArchiveFlowType] [tinyint] not null,
    [ParentId] [bigint] null,
    primary key ([Id])
);
create table [dbo].[ArchiveInterDoc] (
    [Id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [ArchiveFlowId] [bigint] not null,
    primary key ([Id])
);
create table [dbo].[AssociationDocFlow] (
    [Id] [int] not null identity,
    [SetSchemeId] [int] null,
    [Name] [nvarchar](max) null,
    [DocFlowId] [bigint] null,
    primary key ([Id])
);
create table [dbo].[AssociationDocFlowRel] (
    [Id] [int] not null identity,
    [AssociationId] [int] not null,
    [DocFlowId] [bigint] not null,
    primary key ([Id])
);
create table [dbo].[BackgroundTask] (
    [Id] [int] not null identity,
    [TaskName] [nvarchar](max) null,
    [TaskXml] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[CabinetCB_File] (
    [Id] [bigint] not null identity,
    [CabinetCB_Id] [bigint] not null,
    [Receipts_Id] [bigint] null,
    [Id_File] [nvarchar](max) null,
    [Name] [nvarchar](max) null,
    [Description] [nvarchar](max) null,
    [Encrypted] [bit] null,
    [SignedFile] [nvarchar](max) null,
    [Size] [bigint] null,
    [Decrypted] [bit] null,
    [Parent_Id_File] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[CabinetCB_Receipt] (
    [Id] [bigint] not null identity,
    [CabinetCB_Id] [bigint] not null,
    [Receipt_Id] [nvarchar](max) null,
    [ReceiveTime] [datetime] null,
    [StatusTime] [datetime] null,
    [Status] [nvarchar](max) null,
    [Message] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[Certificate] (
    [Id] [int] not null identity,
    [MediaId] [bigint] not null,
    [Thumbprint] [nvarchar](max) null,
    [SerialNumber] [nvarchar](max) null,
    [DateFrom] [datetime] not null,
    [DateTo] [datetime] not null,
    [Subject] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[CertificateInn] (
    [Id] [int] not null identity,
    [ProfileId] [int] not null,
    [Inn] [nvarchar](max) null,
    [SubjectInfo] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[CpArchDocFlow] (
    [Id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [CpArchDocId] [uniqueidentifier] not null,
    [MediaId] [bigint] not null,
    primary key ([Id])
);
create table [dbo].[CpArchMedia] (
    [Id] [uniqueidentifier] not null,
    [CpArchDocId] [uniqueidentifier] not null,
    [MediaName] [nvarchar](max) null,
    [MediaData] [varbinary](max) null,
    [LoadDate] [datetime] not null,
    [MediaType] [smallint] not null,
    [RichTimestamp] [datetime] null,
    primary key ([Id])
);
create table [dbo].[CustomRegExp] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [RegExp] [nvarchar](max) null,
    [Target] [smallint] not null,
    [UserId] [int] null,
    [IsDefault] [bit] not null,
    [AdditionalTerms] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DealSpace] (
    [Id] [int] not null identity,
    [ParentId] [int] null,
    [Name] [nvarchar](max) null,
    [DealIndex] [nvarchar](max) null,
    [OrganizationId] [int] not null,
    [Kind] [smallint] not null,
    [BeginDate] [datetime] null,
    [EndDate] [datetime] null,
    [FillingRules] [nvarchar](max) null,
    [Remark] [nvarchar](max) null,
    [DepartamentId] [int] null,
    primary key ([Id])
);
create table [dbo].[DealStory] (
    [Id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [DealSpaceId] [int] not null,
    [InDate] [datetime] not null,
    [Remark] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DepartmentGeneral] (
    [Id] [int] not null identity,
    [SubjectId] [int] not null,
    [ParentId] [int] null,
    [Name] [nvarchar](max) null,
    [Alias] [nvarchar](max) null,
    [ViewOrder] [int] null,
    [Description] [nvarchar](max) null,
    [FlowAttitude] [smallint] not null,
    primary key ([Id])
);
create table [dbo].[DepartmentLynx] (
    [Id] [int] not null identity,
    [GeneralId] [int] not null,
    [AnotherId] [int] not null,
    [TypeStorage] [tinyint] not null,
    primary key ([Id])
);
create table [dbo].[DiadocBoxes] (
    [id] [int] not null identity,
    [SubjectDiadocOrgId] [int] not null,
    [BoxId] [nvarchar](max) null,
    [BoxIdGuid] [nvarchar](max) null,
    [Title] [nvarchar](max) null,
    primary key ([id])
);
create table [dbo].[DiadocDepartment] (
    [Id] [int] not null identity,
    [SubjectDiadocOrgId] [int] not null,
    [DepartmentId] [nvarchar](max) null,
    [ParentDepartmentId] [nvarchar](max) null,
    [Name] [nvarchar](max) null,
    [Abbreviation] [nvarchar](max) null,
    [Kpp] [nvarchar](max) null,
    [CreationTimestamp] [datetime] null,
    primary key ([Id])
);
create table [dbo].[DiadocFlowMetadata] (
    [id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [Kind] [nvarchar](max) null,
    [Kay] [nvarchar](max) null,
    [Value] [nvarchar](max) null,
    primary key ([id])
);
create table [dbo].[DiadocMission] (
    [Id] [int] not null identity,
    [MissionType] [smallint] not null,
    [InAction] [bit] not null,
    [BeginTime] [datetime] null,
    [EndTime] [datetime] null,
    [Machine] [nvarchar](max) null,
    [Account] [nvarchar](max) null,
    [ResultInfo] [nvarchar](max) null,
    [Application] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DiadocUnloading] (
    [Id] [int] not null identity,
    [MissionId] [int] not null,
    [BoxId] [nvarchar](max) null,
    [StartTime] [datetime] not null,
    [FinishTime] [datetime] not null,
    [LastEventId] [nvarchar](max) null,
    [LastTimestamp] [datetime] null,
    primary key ([Id])
);
create table [dbo].[DocFlow] (
    [Id] [bigint] not null identity,
    [FlowType] [smallint] null,
    [OrganiztionId] [int] null,
    [CounteragentId] [int] null,
    [LoadDate] [datetime] null,
    [Scheme] [nvarchar](max) null,
    [DocFlowDate] [datetime] null,
    [Comment] [nvarchar](max) null,
    [IsArchive] [bit] not null,
    [StorageDate] [datetime] null,
    [StorageReason] [nvarchar](max) null,
    [HasMRPoA] [bit] not null,
    [DocTypeGenId] [int] null,
    [UserId] [int] null,
    [IsModificated] [bit] null,
    [IsRiched] [bit] not null,
    [LoadUserId] [int] null,
    primary key ([Id])
);
create table [dbo].[DocFlow_CabinetCB] (
    [Id] [bigint] not null,
    [LK_CB_DocFlowId] [nvarchar](max) null,
    [CorrelationId] [nvarchar](max) null,
    [GroupId] [nvarchar](max) null,
    [Type] [nvarchar](max) null,
    [Title] [nvarchar](max) null,
    [Text] [nvarchar](max) null,
    [CreationDate] [datetime] null,
    [UpdatedDate] [datetime] null,
    [Status] [nvarchar](max) null,
    [TaskName] [nvarchar](max) null,
    [RegNumber] [nvarchar](max) null,
    [TotalSize] [bigint] null,
    [Sender_Inn] [nvarchar](max) null,
    [Sender_Ogrn] [nvarchar](max) null,
    [Sender_Bik] [nvarchar](max) null,
    [Sender_RegNum] [nvarchar](max) null,
    [Sender_DivisionCode] [nvarchar](max) null,
    [Confidential] [bit] null,
    primary key ([Id])
);
create table [dbo].[DocFlow_DiadocFlow] (
    [Id] [bigint] not null,
    [Type] [nvarchar](max) null,
    [Status] [nvarchar](max) null,
    [StatusRus] [nvarchar](max) null,
    [Direction] [nvarchar](max) null,
    [Filename] [nvarchar](max) null,
    [PathURL] [nvarchar](max) null,
    [Timestamp] [nvarchar](max) null,
    [DocumentNumber] [nvarchar](max) null,
    [DocumentDate] [nvarchar](max) null,
    [XmlData] [nvarchar](max) null,
    [Folder] [nvarchar](max) null,
    [MessageId] [nvarchar](max) null,
    [EntityId] [nvarchar](max) null,
    [CounteragentBoxId] [nvarchar](max) null,
    [DepartmentId] [nvarchar](max) null,
    [FromDepartmentId] [nvarchar](max) null,
    [ToDepartmentId] [nvarchar](max) null,
    [PacketId] [nvarchar](max) null,
    [TypeNamedId] [nvarchar](max) null,
    [Function] [nvarchar](max) null,
    [Title] [nvarchar](max) null,
    [Version] [nvarchar](max) null,
    [SendTimestamp] [datetime] null,
    [DocumentDateTimeStamp] [datetime] null,
    [LastModificationTimestamp] [datetime] null,
    [PowerOfAttorneyStatus] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DocFlow_FnsFlow] (
    [Id] [bigint] not null,
    [Knd] [nvarchar](max) null,
    [TextInfo] [nvarchar](max) null,
    [Type] [nvarchar](max) null,
    [Name] [nvarchar](max) null,
    [Folder] [nvarchar](max) null,
    [Guid] [uniqueidentifier] null,
    [ExternUserAccountId] [uniqueidentifier] null,
    [ExternDocFlowId] [uniqueidentifier] null,
    [Regulator] [nvarchar](max) null,
    [Reciever] [nvarchar](max) null,
    [DocumentName] [nvarchar](max) null,
    [Period] [nvarchar](max) null,
    [Status] [nvarchar](max) null,
    [SendDate] [datetime] null,
    [LastStatusDate] [datetime] null,
    primary key ([Id])
);
create table [dbo].[DocFlow_SbisFlow] (
    [Id] [bigint] not null,
    [DocDate] [datetime] null,
    [DocNumber] [nvarchar](max) null,
    [DocSum] [decimal](18, 2) null,
    [DocTermDate] [datetime] null,
    [DocName] [nvarchar](max) null,
    [Description] [nvarchar](max) null,
    [ServerCreateDateTime] [datetime] null,
    [DocType] [nvarchar](max) null,
    [DocSubType] [nvarchar](max) null,
    [Direction] [nvarchar](max) null,
    [DocLinkForOrg] [nvarchar](max) null,
    [DocArchLink] [nvarchar](max) null,
    [DocPdfLink] [nvarchar](max) null,
    [StateCode] [nvarchar](max) null,
    [StateName] [nvarchar](max) null,
    [DepartmentId] [nvarchar](max) null,
    [SbisDocId] [nvarchar](max) null,
    [EventDateTime] [datetime] null,
    [EventId] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DocFlow_ScanFlow] (
    [Id] [bigint] not null,
    [Name] [nvarchar](max) null,
    [Note] [nvarchar](max) null,
    [CloseDate] [datetime] null,
    [Placement] [nvarchar](max) null,
    [LastModification] [datetime] null,
    [ScanType] [tinyint] not null,
    [DocNum] [nvarchar](max) null,
    [DocDate] [datetime] null,
    [Direction] [nvarchar](max) null,
    [Verification] [bit] not null,
    [DocTypeId] [int] null,
    [DocType] [int] null,
    [DepartamentId] [int] null,
    [DocFunction] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DocFlowArchiveFlow] (
    [Id] [bigint] not null,
    [ArchiveFlowId] [bigint] not null,
    [FakeName] [varbinary](max) null,
    primary key ([Id])
);
create table [dbo].[DocFlowAuditLog] (
    [Id] [bigint] not null identity,
    [RecordId] [bigint] not null,
    [FlowType] [smallint] null,
    [OrgId] [int] null,
    [OperationType] [nvarchar](max) null,
    [ActionDate] [datetime] not null,
    primary key ([Id])
);
create table [dbo].[DocflowCertificate] (
    [Id] [bigint] not null identity,
    [DocflowId] [bigint] not null,
    [CertificateId] [int] not null,
    primary key ([Id])
);
create table [dbo].[DocFlowMetadata] (
    [Id] [bigint] not null identity,
    [FlowDocId] [bigint] not null,
    [Alias] [nvarchar](max) null,
    [Value] [nvarchar](max) null,
    [AdditionalAlias] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DocFlowMRPoA] (
    [Id] [bigint] not null identity,
    [DocflowId] [bigint] not null,
    [MRPoAGuid] [uniqueidentifier] not null,
    primary key ([Id])
);
create table [dbo].[DocStatus] (
    [Id] [int] not null identity,
    [Code] [nvarchar](max) null,
    [Status] [nvarchar](max) null,
    [FlowType] [smallint] not null,
    primary key ([Id])
);
create table [dbo].[DocTypesDiadoc] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [Title] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[DocTypesGeneral] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [FullName] [nvarchar](max) null,
    [Alias] [nvarchar](max) null,
    [ParentId] [int] null,
    [OuterHandbook] [nvarchar](max) null,
    [ViewOrder] [int] not null,
    [Description] [nvarchar](max) null,
    [TypeCode] [int] not null,
    [StoragePeriod] [int] null,
    primary key ([Id])
);
create table [dbo].[DocTypesLynx] (
    [Id] [int] not null identity,
    [GeneralId] [int] not null,
    [AnotherId] [int] not null,
    [TypeStorage] [tinyint] not null,
    primary key ([Id])
);
create table [dbo].[DocTypesSbis] (
    [Id] [int] not null identity,
    [Alias] [nvarchar](max) null,
    [TypeName] [nvarchar](max) null,
    [OrderNum] [int] not null,
    primary key ([Id])
);
create table [dbo].[FnsFLowFile] (
    [Id] [bigint] not null identity,
    [InterMediaId] [bigint] not null,
    [Guid] [uniqueidentifier] not null,
    [FileId] [uniqueidentifier] null,
    [OuterFlowGuid] [uniqueidentifier] null,
    [FileName] [nvarchar](max) null,
    [FileType] [nvarchar](max) null,
    [FileFormat] [nvarchar](max) null,
    [FileContent] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[InterMedia] (
    [Id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [MediaId] [bigint] not null,
    [OriginalMediaId] [bigint] null,
    primary key ([Id])
);
create table [dbo].[KiasDocStatus] (
    [Id] [int] not null identity,
    [DocId] [bigint] not null,
    [Status] [nvarchar](max) null,
    [ErrorCode] [int] null,
    [Error] [nvarchar](max) null,
    [StatusDate] [datetime] null,
    primary key ([Id])
);
create table [dbo].[KiasDocument] (
    [Id] [bigint] not null,
    [DocId] [uniqueidentifier] not null,
    [DocNo] [nvarchar](max) null,
    [DocDate] [datetime] null,
    [ActNo] [nvarchar](max) null,
    [ActDate] [datetime] null,
    [DocCreateDate] [datetime] null,
    [DocSignDate] [datetime] null,
    [DocType] [nvarchar](max) null,
    [Dept] [nvarchar](max) null,
    [SubjectId] [nvarchar](max) null,
    [SubjectName] [nvarchar](max) null,
    [DepartmentId] [int] null,
    [Doc] [varbinary](max) null,
    [DocSign] [varbinary](max) null,
    [Json] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[Media] (
    [Id] [bigint] not null identity,
    [FileName] [nvarchar](max) null,
    [contentType] [nvarchar](max) null,
    [blob] [nvarchar](max) null,
    [InnerText] [nvarchar](max) null,
    [guides] [uniqueidentifier] not null,
    [stream] [varbinary](max) null,
    [LoadDate] [datetime] null,
    [DocumentType] [smallint] not null,
    [DocRoot] [bit] not null,
    [FileInfo] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[MRPowerOfAttorney] (
    [MRPoAId] [uniqueidentifier] not null,
    [InnPrincipal] [nvarchar](max) null,
    [InnConfidant] [nvarchar](max) null,
    [BeginDate] [datetime] not null,
    [EndDate] [datetime] not null,
    [StorageSystem] [nvarchar](max) null,
    primary key ([MRPoAId])
);
create table [dbo].[Nomenclature] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [IndexNmc] [nvarchar](max) null,
    [Kind] [tinyint] null,
    [Remark] [nvarchar](max) null,
    [BeginDate] [datetime] null,
    [EndDate] [datetime] null,
    [StorageDate] [datetime] null,
    [SubjectId] [int] not null,
    [DepartmentId] [int] null,
    [StorageMonth] [int] not null,
    [FillingRules] [nvarchar](max) null,
    [DisplayRules] [smallint] null,
    [StorageMethod] [tinyint] not null,
    [StoragePoint] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[NomenclatureAddLink] (
    [Id] [int] not null identity,
    [NomenclatureId] [int] not null,
    [LinkedId] [int] not null,
    [AddLincVariety] [tinyint] not null,
    [ParentId] [int] null,
    primary key ([Id])
);
create table [dbo].[NomenclatureStory] (
    [Id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [NomenclatureId] [int] not null,
    [UserId] [int] null,
    [InDate] [datetime] null,
    [OutDate] [datetime] null,
    [Remark] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[NsiKnd] (
    [Id] [int] not null identity,
    [Knd] [nvarchar](max) null,
    [Description] [nvarchar](max) null,
    [FnsRange] [bit] null,
    primary key ([Id])
);
create table [dbo].[ObjectDocs] (
    [Id] [bigint] not null identity,
    [DocFlowId] [bigint] not null,
    [ObjectFolderId] [int] not null,
    [InDate] [datetime] not null,
    [Remark] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[ObjectFolders] (
    [Id] [int] not null identity,
    [ParentId] [int] null,
    [Name] [nvarchar](max) null,
    [Description] [nvarchar](max) null,
    [ObjectScope] [smallint] null,
    [ObjectId] [int] null,
    [UserId] [int] null,
    [Special] [smallint] not null,
    [AdditionalTerms] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[PermBlock] (
    [Id] [int] not null identity,
    [RoleId] [int] null,
    [BlockType] [int] null,
    [AreaType] [int] null,
    [OrderNum] [int] null,
    [M1] [int] null,
    [V1] [int] null,
    [M2] [int] null,
    [V2] [int] null,
    [M3] [int] null,
    [V3] [int] null,
    [M4] [int] null,
    [V4] [int] null,
    [M5] [int] null,
    [V5] [int] null,
    primary key ([Id])
);
create table [dbo].[PermDocType] (
    [Id] [int] not null identity,
    [PermMultiBlockId] [int] not null,
    [DocTypeId] [int] not null,
    primary key ([Id])
);
create table [dbo].[PermMultiBlock] (
    [Id] [int] not null identity,
    [PermBlockId] [int] not null,
    [ItemType] [int] not null,
    [OrderNum] [int] not null,
    [AreaType] [int] not null,
    [M] [int] not null,
    [V] [int] not null,
    primary key ([Id])
);
create table [dbo].[PermNomenclature] (
    [Id] [int] not null identity,
    [PermMultiBlockId] [int] not null,
    [NomenclatureId] [int] not null,
    primary key ([Id])
);
create table [dbo].[PermObject] (
    [Id] [int] not null identity,
    [ObjectId] [bigint] null,
    [PermBlockId] [int] null,
    primary key ([Id])
);
create table [dbo].[Role] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [Comment] [nvarchar](max) null,
    [RoleType] [int] null,
    [Enabled] [bit] not null,
    [Alias] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[SbisDepartment] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [InnerId] [nvarchar](max) null,
    [Code] [nvarchar](max) null,
    [SubjectId] [int] not null,
    [ParentId] [int] null,
    primary key ([Id])
);
create table [dbo].[SbisMediaMetadata] (
    [Id] [bigint] not null identity,
    [MediaId] [bigint] not null,
    [FormatVersion] [nvarchar](max) null,
    [MediaDate] [datetime] null,
    [SbisId] [nvarchar](max) null,
    [MediaName] [nvarchar](max) null,
    [MediaNum] [nvarchar](max) null,
    [MediaSubType] [nvarchar](max) null,
    [MediaSum] [decimal](18, 2) null,
    [MediaType] [nvarchar](max) null,
    [MediaFileName] [nvarchar](max) null,
    [MediaFileLink] [nvarchar](max) null,
    [CabinetLink] [nvarchar](max) null,
    [HtmlLink] [nvarchar](max) null,
    [PdfLink] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[SetScheme] (
    [Id] [int] not null identity,
    [Name] [nvarchar](max) null,
    [Scheme] [nvarchar](max) null,
    [MasterId] [int] null,
    [Note] [nvarchar](max) null,
    [LastDate] [datetime] not null,
    [SetShemeState] [tinyint] not null,
    [ParentId] [int] null,
    primary key ([Id])
);
create table [dbo].[SetSchemeFillingRules] (
    [Id] [int] not null identity,
    [SetSchemeId] [int] not null,
    [Name] [nvarchar](max) null,
    [InAction] [bit] not null,
    [Tuning] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[Setting] (
    [Key] [nvarchar](128) not null,
    [Value] [nvarchar](max) null,
    [DisplayName] [nvarchar](max) null,
    primary key ([Key])
);
create table [dbo].[Subject_SbisOrg] (
    [id] [int] not null,
    primary key ([id])
);
create table [dbo].[SubjectProfile] (
    [Id] [int] not null identity,
    [SubjectId] [int] null,
    [DisdocApiKey] [nvarchar](max) null,
    [Inn] [nvarchar](max) null,
    [Kpp] [nvarchar](max) null,
    [ShortName] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[Subjects] (
    [Id] [int] not null identity,
    [Short_Name] [nvarchar](max) null,
    [Full_Name] [nvarchar](max) null,
    [Inn] [nvarchar](max) null,
    [Kpp] [nvarchar](max) null,
    [Ogrn] [nvarchar](max) null,
    [Master] [bit] not null,
    [ForeignTin] [bit] not null,
    primary key ([Id])
);
create table [dbo].[Subjects_DiadocOrg] (
    [Id] [int] not null identity,
    [OrgId] [nvarchar](max) null,
    [FnsParticipantId] [nvarchar](max) null,
    [SubjectId] [int] not null,
    [IsRoaming] [bit] not null,
    primary key ([Id])
);
create table [dbo].[TagDocument] (
    [Id] [bigint] not null identity,
    [TagName] [nvarchar](max) null,
    [TagType] [int] not null,
    [IsSystem] [bit] not null,
    primary key ([Id])
);
create table [dbo].[TagRelDocument] (
    [Id] [bigint] not null identity,
    [TagDocumentId] [bigint] not null,
    [DocFlowId] [bigint] not null,
    [TagValue] [nvarchar](max) null,
    [TagTimestampValue] [datetime] null,
    [TagDecimalValue] [decimal](18, 2) null,
    primary key ([Id])
);
create table [dbo].[TaxComContainer] (
    [Id] [bigint] not null identity,
    [DocFlow_Id] [bigint] not null,
    [Direction] [int] null,
    [DocDate] [datetime] null,
    [TransactionCode] [nvarchar](max) null,
    [Type] [nvarchar](max) null,
    [ResignRequired] [bit] null,
    [InternalId] [nvarchar](max) null,
    [ParentDocumentInternalId] [nvarchar](max) null,
    [ExternalIdentifier] [nvarchar](max) null,
    [Sender_ID] [bigint] null,
    [Receiver_ID] [bigint] null,
    [Title] [nvarchar](max) null,
    [Comment] [nvarchar](max) null,
    [PrimaryDocument] [bit] null,
    primary key ([Id])
);
create table [dbo].[TaxComContainerMediaLink] (
    [Id] [bigint] not null identity,
    [MediaId] [bigint] not null,
    [ContainerId] [bigint] not null,
    primary key ([Id])
);
create table [dbo].[TaxComDocFlow] (
    [Id] [bigint] not null,
    [TaxCom_DocFlowId] [nvarchar](max) null,
    [ReglamentCode] [nvarchar](max) null,
    [Name] [nvarchar](max) null,
    [DocDate] [datetime] null,
    [DocNum] [nvarchar](max) null,
    [Direction] [int] null,
    [DocType] [int] null,
    [DocTypeId] [int] null,
    primary key ([Id])
);
create table [dbo].[TaxComSubject] (
    [Id] [bigint] not null identity,
    [SubjectId] [int] null,
    [TaxComId] [nvarchar](max) null,
    [FnsParticipantId] [nvarchar](max) null,
    [OrgName] [nvarchar](max) null,
    [OrgType] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[User] (
    [ID] [int] not null identity,
    [UserName] [nvarchar](max) null,
    [UserPassword] [nvarchar](max) null,
    [FirstName] [nvarchar](max) null,
    [PatrName] [nvarchar](max) null,
    [LastName] [nvarchar](max) null,
    [Email] [nvarchar](max) null,
    [Comment] [nvarchar](max) null,
    [UserType] [int] not null,
    [Enabled] [bit] not null,
    [DomainUser] [bit] not null,
    primary key ([ID])
);
create table [dbo].[UserActionLog] (
    [Id] [bigint] not null identity,
    [ActionType] [int] not null,
    [MachineUserName] [nvarchar](max) null,
    [MachineName] [nvarchar](max) null,
    [DomainName] [nvarchar](max) null,
    [IpAddress] [nvarchar](max) null,
    [AppUserName] [nvarchar](max) null,
    [LogDateTime] [datetime] not null,
    [Comment] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[UserRole] (
    [Id] [int] not null identity,
    [RoleId] [int] not null,
    [UserId] [int] not null,
    [OrderNum] [int] null,
    primary key ([Id])
);
create table [dbo].[UserSetting] (
    [Id] [int] not null identity,
    [UserId] [int] not null,
    [SettingType] [tinyint] not null,
    [Keys] [nvarchar](max) null,
    [Value] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[Values] (
    [Id] [int] not null identity,
    [ParentId] [int] null,
    [KeyName] [nvarchar](max) null,
    [Value] [nvarchar](max) null,
    [Note] [nvarchar](max) null,
    primary key ([Id])
);
create table [dbo].[VERSION] (
    [VERSION_NUMBER] [nvarchar](128) not null,
    [PREVIOUS_VERSION] [nvarchar](max) null,
    [TYPE] [nvarchar](max) null,
    [LOAD_DATE] [datetime] null,
    [ACTUAL] [bit] null,
    primary key ([VERSION_NUMBER])
);
alter table [dbo].[ArchiveAnnihilAct] add constraint [ArchiveAnnihilAct_TypeConstraint_From_ArchiveFlow_To_ArchiveAnnihilAct] foreign key ([Id]) references [dbo].[ArchiveFlow]([Id]);
alter table [dbo].[ArchiveInterDoc] add constraint [ArchiveInterDoc_ArchiveFlow] foreign key ([ArchiveFlowId]) references [dbo].[ArchiveFlow]([Id]) on delete cascade;
alter table [dbo].[AssociationDocFlowRel] add constraint [AssociationDocFlow_AssociationDocFlowRel] foreign key ([AssociationId]) references [dbo].[AssociationDocFlow]([Id]) on delete cascade;
alter table [dbo].[AssociationDocFlowRel] add constraint [AssociationDocFlowRel_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[CabinetCB_File] add constraint [CabinetCB_Receipt_CabinetCB_Files] foreign key ([Receipts_Id]) references [dbo].[CabinetCB_Receipt]([Id]);
alter table [dbo].[DocflowCertificate] add constraint [Certificate_DocflowCertificate] foreign key ([CertificateId]) references [dbo].[Certificate]([Id]) on delete cascade;
alter table [dbo].[CpArchDocFlow] add constraint [CpArchDocFlow_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[CustomRegExp] add constraint [CustomRegExp_User] foreign key ([UserId]) references [dbo].[User]([ID]);
alter table [dbo].[DealStory] add constraint [DealSpace_DealStory] foreign key ([DealSpaceId]) references [dbo].[DealSpace]([Id]) on delete cascade;
alter table [dbo].[DealStory] add constraint [DealStory_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[DealSpace] add constraint [DepartmentGeneral_DealSpace] foreign key ([DepartamentId]) references [dbo].[DepartmentGeneral]([Id]);
alter table [dbo].[DepartmentLynx] add constraint [DepartmentGeneral_DepartmentLynx] foreign key ([GeneralId]) references [dbo].[DepartmentGeneral]([Id]) on delete cascade;
alter table [dbo].[KiasDocument] add constraint [DepartmentGeneral_KiasDocuments] foreign key ([DepartmentId]) references [dbo].[DepartmentGeneral]([Id]);
alter table [dbo].[Nomenclature] add constraint [DepartmentGeneral_Nomenclature] foreign key ([DepartmentId]) references [dbo].[DepartmentGeneral]([Id]);
alter table [dbo].[DocFlow_DiadocFlow] add constraint [DiadocFlow_TypeConstraint_From_DocFlow_To_DocFlow_DiadocFlow] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[DiadocFlowMetadata] add constraint [DiadocFlowMetadata_DocFlow_DiadocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow_DiadocFlow]([Id]);
alter table [dbo].[DiadocUnloading] add constraint [DiadocMission_DiadocUnloading] foreign key ([MissionId]) references [dbo].[DiadocMission]([Id]) on delete cascade;
alter table [dbo].[ArchiveInterDoc] add constraint [DocFlow_ArchiveInterDoc] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[CabinetCB_File] add constraint [DocFlow_CabinetCB_CabinetCB_Files] foreign key ([CabinetCB_Id]) references [dbo].[DocFlow_CabinetCB]([Id]);
alter table [dbo].[CabinetCB_Receipt] add constraint [DocFlow_CabinetCB_CabinetCB_Receipts] foreign key ([CabinetCB_Id]) references [dbo].[DocFlow_CabinetCB]([Id]);
alter table [dbo].[DocFlow_CabinetCB] add constraint [DocFlow_CabinetCB_TypeConstraint_From_DocFlow_To_DocFlow_CabinetCB] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[DocflowCertificate] add constraint [DocFlow_DocflowCertificate] foreign key ([DocflowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[DocFlowMetadata] add constraint [DocFlow_DocFlowMetadata] foreign key ([FlowDocId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[DocFlowMRPoA] add constraint [DocFlow_DocFlowMRPoA] foreign key ([DocflowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[DocFlow] add constraint [DocFlow_DocTypesGeneral] foreign key ([DocTypeGenId]) references [dbo].[DocTypesGeneral]([Id]);
alter table [dbo].[KiasDocStatus] add constraint [DocFlow_KiasDocStatuses] foreign key ([DocId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[DocFlow] add constraint [DocFlow_Subjects] foreign key ([OrganiztionId]) references [dbo].[Subjects]([Id]);
alter table [dbo].[DocFlow] add constraint [DocFlow_Subjects1] foreign key ([CounteragentId]) references [dbo].[Subjects]([Id]);
alter table [dbo].[TaxComContainer] add constraint [DocFlow_TaxComContainers] foreign key ([DocFlow_Id]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[DocFlow] add constraint [DocFlow_User] foreign key ([UserId]) references [dbo].[User]([ID]);
alter table [dbo].[DocFlow] add constraint [DocFlow_User1] foreign key ([LoadUserId]) references [dbo].[User]([ID]);
alter table [dbo].[DocFlowArchiveFlow] add constraint [DocFlowArchiveFlow_ArchiveFlow] foreign key ([ArchiveFlowId]) references [dbo].[ArchiveFlow]([Id]) on delete cascade;
alter table [dbo].[DocFlowArchiveFlow] add constraint [DocFlowArchiveFlow_TypeConstraint_From_DocFlow_To_DocFlowArchiveFlow] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[DocFlowMRPoA] add constraint [DocFlowMRPoA_MRPowerOfAttorney] foreign key ([MRPoAGuid]) references [dbo].[MRPowerOfAttorney]([MRPoAId]) on delete cascade;
alter table [dbo].[DocFlow_FnsFlow] add constraint [FnsFlow_TypeConstraint_From_DocFlow_To_DocFlow_FnsFlow] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[FnsFLowFile] add constraint [FnsFLowFile_InterMedia] foreign key ([InterMediaId]) references [dbo].[InterMedia]([Id]) on delete cascade;
alter table [dbo].[InterMedia] add constraint [InterMedia_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[InterMedia] add constraint [InterMedia_Media] foreign key ([MediaId]) references [dbo].[Media]([Id]) on delete cascade;
alter table [dbo].[KiasDocument] add constraint [KiasDocument_TypeConstraint_From_DocFlow_To_KiasDocument] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[CpArchDocFlow] add constraint [Media_CpArchDocFlow] foreign key ([MediaId]) references [dbo].[Media]([Id]) on delete cascade;
alter table [dbo].[TaxComContainerMediaLink] add constraint [Media_TaxComContainerMediaLinks] foreign key ([MediaId]) references [dbo].[Media]([Id]) on delete cascade;
alter table [dbo].[NomenclatureStory] add constraint [Nomenclature_NomenclatureStory] foreign key ([NomenclatureId]) references [dbo].[Nomenclature]([Id]) on delete cascade;
alter table [dbo].[NomenclatureAddLink] add constraint [NomenclatureAddLink_Nomenclature] foreign key ([NomenclatureId]) references [dbo].[Nomenclature]([Id]) on delete cascade;
alter table [dbo].[NomenclatureAddLink] add constraint [NomenclatureAddLink_NomenclatureAddLink2] foreign key ([ParentId]) references [dbo].[NomenclatureAddLink]([Id]);
alter table [dbo].[NomenclatureStory] add constraint [NomenclatureStory_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[ObjectDocs] add constraint [ObjectDocs_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[ObjectDocs] add constraint [ObjectFolders_ObjectDocs] foreign key ([ObjectFolderId]) references [dbo].[ObjectFolders]([Id]) on delete cascade;
alter table [dbo].[ObjectFolders] add constraint [ObjectFolders_User] foreign key ([UserId]) references [dbo].[User]([ID]);
alter table [dbo].[PermMultiBlock] add constraint [PermBlock_PermMultiBlock] foreign key ([PermBlockId]) references [dbo].[PermBlock]([Id]) on delete cascade;
alter table [dbo].[PermDocType] add constraint [PermDocType_DocTypesGeneral] foreign key ([DocTypeId]) references [dbo].[DocTypesGeneral]([Id]) on delete cascade;
alter table [dbo].[PermDocType] add constraint [PermDocType_PermMultiBlock] foreign key ([PermMultiBlockId]) references [dbo].[PermMultiBlock]([Id]) on delete cascade;
alter table [dbo].[PermNomenclature] add constraint [PermMultiBlock_PermNomenclature] foreign key ([PermMultiBlockId]) references [dbo].[PermMultiBlock]([Id]) on delete cascade;
alter table [dbo].[PermNomenclature] add constraint [PermNomenclature_Nomenclature] foreign key ([NomenclatureId]) references [dbo].[Nomenclature]([Id]) on delete cascade;
alter table [dbo].[PermObject] add constraint [PermObject_PermBlock] foreign key ([PermBlockId]) references [dbo].[PermBlock]([Id]);
alter table [dbo].[PermBlock] add constraint [Role_PermBlock] foreign key ([RoleId]) references [dbo].[Role]([Id]);
alter table [dbo].[DocFlow_SbisFlow] add constraint [SbisFlow_TypeConstraint_From_DocFlow_To_DocFlow_SbisFlow] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[SbisMediaMetadata] add constraint [SbisMediaMetadata_Media] foreign key ([MediaId]) references [dbo].[Media]([Id]) on delete cascade;
alter table [dbo].[DocFlow_ScanFlow] add constraint [ScanFlow_DepartmentGeneral] foreign key ([DepartamentId]) references [dbo].[DepartmentGeneral]([Id]);
alter table [dbo].[DocFlow_ScanFlow] add constraint [ScanFlow_TypeConstraint_From_DocFlow_To_DocFlow_ScanFlow] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[SetSchemeFillingRules] add constraint [SetSchemeFillingRules_SetScheme] foreign key ([SetSchemeId]) references [dbo].[SetScheme]([Id]) on delete cascade;
alter table [dbo].[SbisDepartment] add constraint [Subject_SbisOrg_SbisDepartment] foreign key ([SubjectId]) references [dbo].[Subject_SbisOrg]([id]) on delete cascade;
alter table [dbo].[CertificateInn] add constraint [SubjectProfile_CertificateInn] foreign key ([ProfileId]) references [dbo].[SubjectProfile]([Id]) on delete cascade;
alter table [dbo].[DealSpace] add constraint [Subjects_DealSpace] foreign key ([OrganizationId]) references [dbo].[Subjects]([Id]) on delete cascade;
alter table [dbo].[DepartmentGeneral] add constraint [Subjects_DepartmentGeneral] foreign key ([SubjectId]) references [dbo].[Subjects]([Id]) on delete cascade;
alter table [dbo].[DiadocBoxes] add constraint [Subjects_DiadocOrg_DiadocBoxes] foreign key ([SubjectDiadocOrgId]) references [dbo].[Subjects_DiadocOrg]([Id]) on delete cascade;
alter table [dbo].[DiadocDepartment] add constraint [Subjects_DiadocOrg_DiadocDepartment] foreign key ([SubjectDiadocOrgId]) references [dbo].[Subjects_DiadocOrg]([Id]) on delete cascade;
alter table [dbo].[Nomenclature] add constraint [Subjects_Nomenclature] foreign key ([SubjectId]) references [dbo].[Subjects]([Id]) on delete cascade;
alter table [dbo].[SetScheme] add constraint [Subjects_SetScheme] foreign key ([MasterId]) references [dbo].[Subjects]([Id]);
alter table [dbo].[Subject_SbisOrg] add constraint [Subjects_Subject_SbisOrg] foreign key ([id]) references [dbo].[Subjects]([Id]);
alter table [dbo].[SubjectProfile] add constraint [Subjects_SubjectProfile] foreign key ([SubjectId]) references [dbo].[Subjects]([Id]);
alter table [dbo].[Subjects_DiadocOrg] add constraint [Subjects_Subjects_DiadocOrg] foreign key ([SubjectId]) references [dbo].[Subjects]([Id]) on delete cascade;
alter table [dbo].[TaxComSubject] add constraint [Subjects_TaxComSubjects] foreign key ([SubjectId]) references [dbo].[Subjects]([Id]);
alter table [dbo].[TagRelDocument] add constraint [TagDocument_TagRelDocument] foreign key ([TagDocumentId]) references [dbo].[TagDocument]([Id]) on delete cascade;
alter table [dbo].[TagRelDocument] add constraint [TagRelDocument_DocFlow] foreign key ([DocFlowId]) references [dbo].[DocFlow]([Id]) on delete cascade;
alter table [dbo].[TaxComContainerMediaLink] add constraint [TaxComContainer_TaxComContainerMediaLinks] foreign key ([ContainerId]) references [dbo].[TaxComContainer]([Id]) on delete cascade;
alter table [dbo].[TaxComDocFlow] add constraint [TaxComDocFlow_TypeConstraint_From_DocFlow_To_TaxComDocFlow] foreign key ([Id]) references [dbo].[DocFlow]([Id]);
alter table [dbo].[NomenclatureStory] add constraint [User_NomenclatureStory] foreign key ([UserId]) references [dbo].[User]([ID]);
alter table [dbo].[UserRole] add constraint [User_UserRole] foreign key ([UserId]) references [dbo].[User]([ID]) on delete cascade;
alter table [dbo].[UserRole] add constraint [UserRole_Role] foreign key ([RoleId]) references [dbo].[Role]([Id]) on delete cascade;
alter table [dbo].[UserSetting] add constraint [UserSetting_User] foreign key ([UserId]) references [dbo].[User]([ID]) on delete cascade;
alter table [dbo].[Values] add constraint [Values_Values1] foreign key ([ParentId]) references [dbo].[Values]([Id]);
