/*
 * Integration tests that run the data layer's factories against a real database that the program
 * itself creates and seeds. DatabaseFixture removes any old database, lets the program build a new
 * one, signs in the default admin and installs the static security context, all once before the
 * tests. Each test makes its own organizations through NewOrganization and attaches documents
 * through SaveDocument. It then checks results through the factories or by querying
 * SafeKeepEntities directly. Rows pile up across tests, so assertions find their own rows by id or
 * name rather than counting whole tables.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autofac;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.DealSpace;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Context;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.User.Enums;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.FactDealSpace;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.TreeView;
using Xunit;

// One database for the whole assembly: the tests share it and the static SecContext.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalleRo.Data.Tests
{
    /// <summary>The program's start on a new database (App.config: safekeep_test), dropped first so it is made and seeded anew.</summary>
    public sealed class DatabaseFixture
    {
        public DatabaseFixture()
        {
            // The database is deleted inside its own short-lived context, so no open context still
            // refers to the old database when GetDbVersion runs next.
            using (var db = new SafeKeepEntities())
                if (db.Database.Exists()) db.Database.Delete();
            Version = DbInfoFactory.GetDbVersion();
            // LoginAsDefaultAdmin returns a numeric result code and hands back the signed-in
            // principal through the out parameter. The start test expects that code to be 0.
            AdminResult = new LoginFactory().LoginAsDefaultAdmin(out var principal);
            Admin = principal;
            // The context is built with an empty role dictionary and installed as the static
            // SecContext. Tests that call factories after this depend on it being in place.
            SecContext.InitSecContext(SecContext.Build(null, new ConcurrentDictionary<int, RoleInfo>(), principal));
        }

        public string Version { get; }
        public int AdminResult { get; }
        public QuasaNex.Domain.Items.Security.User.B2UserPrincipal Admin { get; }
    }

    /// <summary>
    /// xUnit builds one DatabaseFixture for this class and passes the same instance to every test,
    /// so the database is created and the admin signed in only once.
    /// </summary>
    public class DatabaseTests : IClassFixture<DatabaseFixture>
    {
        readonly DatabaseFixture _start;

        public DatabaseTests(DatabaseFixture start) { _start = start; }

        /// <summary>
        /// The INN is put into both names, so every call with a new INN gives a distinct
        /// organization. The KPP is the same for all of them. A repeated INN is refused with an
        /// exception, as Organization_IsSavedListedAndRefusedTwice shows.
        /// </summary>
        static int NewOrganization(string inn) => new SubjectFactory().AddSubject(new SubjectRow { Inn = inn, Kpp = "770101001", ShortName = "ООО Ромашка " + inn, FullName = "Общество Ромашка " + inn, Master = true });

        /// <summary>
        /// Every saved document has the same name, number and date, 2024-03-15 10:30, and exactly
        /// one attached file. Other tests depend on this: TreeInfo expects the day 2024-03-15, and
        /// several tests call Single on the media list.
        /// </summary>
        static long SaveDocument(int orgId, byte[] file, bool archive = false)
        {
            var row = new ScanFlowRow { Name = "Акт сверки", OrganizationId = orgId, DocDate = new DateTime(2024, 3, 15, 10, 30, 0), DocNum = "17", IsArchive = archive };
            row.ListMedia.Add(new MediaRow { FileName = "act.txt", ContentType = ".txt", Stream = file, InnerText = "акт" });
            return new ScanFlowFactory().SetScanFlow(row);
        }

        [Fact]
        public void Start_NewDatabaseHasTheProgramsVersionAndSignsInAdmin()
        {
            // The version stored in the new database must equal the assembly version of the data
            // library that holds SafeKeepEntities.
            Assert.Equal(typeof(SafeKeepEntities).Assembly.GetName().Version.ToString(), _start.Version);
            // The setting is stored as text. On a newly created database it must read "false", so
            // sign-in is not required.
            Assert.False(bool.Parse(new SettingFactory().GetValue("NeedAuthorization")));
            Assert.Equal(0, _start.AdminResult);
            Assert.Equal(UserType.Admin, _start.Admin.UserType);
            var cbr = new PermBamkRossii(_start.Admin);
            Assert.True(cbr.enableCBR && cbr.enableCBRConfident);
        }

        [Fact]
        public void Permission_IsDeniedForADocumentThatIsNotThere()
        {
            // The user is only built, never installed as the static context. Its id 900 and the
            // document id 987654321 are not created anywhere in these tests.
            var user = SecContext.Build(null, new ConcurrentDictionary<int, RoleInfo>(), new QuasaNex.Domain.Items.Security.User.B2UserPrincipal { UserName = "petrov", UserId = 900 });

            Assert.False(user.IsGrantForDoc(QuasaNex.Domain.Items.Security.Perm.Enums.DocPermissions.See, 987654321));
        }

        [Fact]
        public void Organization_IsSavedListedAndRefusedTwice()
        {
            var id = NewOrganization("7701000001");

            var saved = new SubjectFactory().GetSubjectList(new int[0], true).Single(s => s.Id == id);
            Assert.Equal("ООО Ромашка 7701000001", saved.ShortName);
            Assert.True(saved.Master);
            // xUnit's Assert.Throws matches the exact type, so the duplicate must be reported as a
            // plain Exception, not a subclass.
            var twice = Assert.Throws<Exception>(() => NewOrganization("7701000001"));
            Assert.Contains("уже присутствует организация", twice.Message);
        }

        [Fact]
        public void Document_IsSavedWithItsFileAndReadBack()
        {
            var orgId = NewOrganization("7701000002");
            var file = Encoding.UTF8.GetBytes("Акт сверки взаиморасчётов");

            var docId = SaveDocument(orgId, file);

            Assert.True(docId > 0);
            Assert.Equal(orgId, new DocFlowFactory().GetDocFlow(docId).OrganizationId);
            // The display name starts with the document's name followed by a semicolon. The rest
            // of the text is not checked.
            Assert.StartsWith("Акт сверки;", new DocFlowFactory().GetDocName(docId));
            var media = new MediaFactory().FetchMediaList(docId).Single();
            Assert.Equal("act.txt", media.FileName);
            // The bytes read back must equal the saved bytes one for one.
            Assert.Equal(file, new MediaFactory().GetFileBytes(media.Id));
        }

        [Fact]
        public void Document_IsUnloadedUnderItsName()
        {
            var docId = SaveDocument(NewOrganization("7701032101"), new byte[] { 3 });
            Assert.Equal("Акт сверки", new DocFlowFactory().GetUnloadData(docId).DocName);
        }

        [Fact]
        public void Nomenclature_RemovingTheSectionsDocumentsRemovesEveryFiling()
        {
            var orgId = NewOrganization("7701000005");
            var section = new NomenclatureFactory().SetNomenclature(new NomenclatureRow { SubjectId = orgId, IndexNmc = "01-01", Name = "Акты", BeginDate = new DateTime(2024, 1, 1), EndDate = new DateTime(2024, 12, 31) });
            var stories = new NomenclatureStoryFactory();
            foreach (var docId in new[] { SaveDocument(orgId, new byte[] { 1 }), SaveDocument(orgId, new byte[] { 2 }) })
                stories.SetNomenclature(new NomenclatureStoryRow { DocFlowId = docId, NomenclatureId = section, InDate = DateTime.Now });

            // One call with the section id must return true and remove the filings of both
            // documents, as the direct query below confirms.
            Assert.True(stories.RemoveNomeclatureDoc(section));

            using (var db = new SafeKeepEntities())
                Assert.False(db.NomenclatureStory.Any(s => s.NomenclatureId == section));
        }

        [Fact]
        public void KiasTypes_AreAddedToADatabaseWithoutDocumentTypes()
        {
            var old = ApplicationProperty.CustomConnectionString;
            // This static connection string sends the following database calls to a separate
            // database, so emptying its document types cannot affect the shared one.
            ApplicationProperty.CustomConnectionString = "Host=localhost;Port=5432;Database=safekeep_test_kias;Username=safekeep;Password=safekeep";
            try
            {
                using (var db = DbContextBuilder.Build())
                    if (db.Database.Exists()) db.Database.Delete();
                using (var db = DbContextBuilder.Build())
                {
                    // Every general document type is deleted, so whatever the two lookups below
                    // return must have been added again by the code under test.
                    db.DocTypesGeneral.RemoveRange(db.DocTypesGeneral);
                    db.SaveChanges();
                }

                Assert.Contains(FactoryKiasDocuments.ListKiasDocTypes, t => t.DocType == "Страховой акт");
                Assert.Contains(new GeneralDocumentTypeFactory().FetchGeneralDocTypeList(), t => t.Name == "Страховой акт");
            }
            finally
            {
                // The finally block first deletes the extra database while the connection string
                // still points at it. Only then does it restore the old value, which the other
                // tests need.
                using (var db = DbContextBuilder.Build())
                    db.Database.Delete();
                ApplicationProperty.CustomConnectionString = old;
            }
        }

        [Fact]
        public void DealStory_IsRemovedAndItsDealFolderKept()
        {
            var orgId = NewOrganization("7701000010");
            var deal = new DealSpaceFactory().SetDealSpace(new DealSpaceRow { OrganizationId = orgId, Name = "Договор поставки", DealIndex = "Д-1" });
            var story = new DealStoryFactory().SetDealStory(new DealStoryRow { DealSpaceId = deal, DocFlowId = SaveDocument(orgId, new byte[] { 1 }), InDate = DateTime.Now });

            // RemoveDealStory takes an int, so the id returned by SetDealStory is cast to int.
            Assert.True(new DealSpaceFactory().RemoveDealStory((int)story));

            using (var db = new SafeKeepEntities())
            {
                Assert.False(db.DealStory.Any(s => s.Id == story));
                // Removing the story must leave the deal space itself in place.
                Assert.True(db.DealSpace.Any(d => d.Id == deal));
            }
        }

        [Fact]
        public void TreeInfo_ListsDocumentDaysOfOrganizationsButNotArchived()
        {
            var orgId = NewOrganization("7701000003");
            var archivedOrgId = NewOrganization("7701000004");
            SaveDocument(orgId, new byte[] { 1 });
            SaveDocument(archivedOrgId, new byte[] { 2 }, archive: true);

            var tree = new TreeViewFactory().GetTreeInfo();

            var node = tree.Single(t => t.OrgId == orgId);
            // The tree node holds only the day, so the time 10:30 from SaveDocument is dropped.
            Assert.Equal(new DateTime(2024, 3, 15), node.DocFlowDate);
            Assert.Equal("7701000003", node.OrgInn);
            Assert.Null(node.CounterId);
            // The second organization's only document is archived, so that organization must not
            // appear in the tree at all.
            Assert.DoesNotContain(tree, t => t.OrgId == archivedOrgId);
        }

        [Fact]
        public void AnnihilAct_KeepsItsCancelReasonWhenEditedAgain()
        {
            var orgId = NewOrganization("7701000006");
            var acts = new ArchiveAnnihilActFactory();
            var row = new ArchiveAnnihilActRow { OrgId = orgId, FlowNumber = "3", FlowDate = new DateTime(2024, 4, 1), FlowDocIds = new[] { SaveDocument(orgId, new byte[] { 1 }) } };
            // The test reads row.Id below, so SetAnnihilAct must fill in the new id on the row it
            // was given.
            acts.SetAnnihilAct(row);
            row.IsCancel = true;
            row.CancelReason = "Ошибка в составе акта";
            acts.UpdateAnnihilAct(row);

            var act = acts.GetAnnihilAct(row.Id);
            act.Description = "Исправлено";
            // The act is read back and saved with only its description changed. The cancel reason
            // from the earlier update must still be there afterwards.
            acts.UpdateAnnihilAct(act);

            Assert.Equal("Ошибка в составе акта", acts.GetAnnihilAct(row.Id).CancelReason);
        }

        [Fact]
        public void Metadata_IsListedWhenTheSignaturesFileIsGone()
        {
            var docId = SaveDocument(NewOrganization("7701000007"), new byte[] { 1 });
            new DocFlowMetadataFactory().SetDocValues(new List<DocFlowMetadataRow> { new DocFlowMetadataRow { FlowDocId = docId, Alias = "SignValidDate", AdditionalAlias = "999999", Value = "31.12.2030" } });

            // Listing must still return the one stored row with its value unchanged.
            Assert.Equal("31.12.2030", new DocFlowMetadataFactory().FetchDocMetadata(docId).Single().Value);
        }

        [Fact]
        public void CpArchive_DeletingAPackageClearsEveryLinkedDocumentAndMayRunTwice()
        {
            var orgId = NewOrganization("7701000011");
            var package = Guid.NewGuid();
            var docIds = new[] { SaveDocument(orgId, new byte[] { 1 }), SaveDocument(orgId, new byte[] { 2 }) };
            // Both documents are linked to one package, each through its single media file.
            foreach (var docId in docIds)
                new CryptoProArchFactory().CreateCpaDocFlow(new DocFlowCpArchLink { DocFlowId = docId, MediaId = new MediaFactory().FetchMediaList(docId).Single().Id, CpArchDocId = package });

            new CryptoProArchFactory().DeleteCpArchiveDoc(package);
            // The second delete on an already emptied package must not throw.
            new CryptoProArchFactory().DeleteCpArchiveDoc(package);

            using (var db = new SafeKeepEntities())
            {
                Assert.False(db.CpArchDocFlow.Any(l => l.CpArchDocId == package));
                // The documents themselves stay, but none of them may still have IsRiched set.
                Assert.False(db.DocFlow.Any(d => docIds.Contains(d.Id) && d.IsRiched));
            }
        }

        [Fact]
        public void DiadocPackets_StayApartForIdPairsThatReadTheSameJoined()
        {
            // Organisation 1 with counteragent 12 and organisation 11 with counteragent 2.
            for (var i = 0; NewOrganization("77090000" + i.ToString("D2")) < 12; i++) { }
            // The loop above keeps creating organizations until one gets an id of 12 or more, so
            // ids up to 12 exist whatever earlier tests added. For both pairs, the two ids written
            // one after the other read "112".
            foreach (var (org, counter) in new[] { (1, 12), (11, 2) })
                new DiadocFlowFactory().SetDiadocFlow(new DiadocRow { OrganizationId = org, CounteragentId = counter, PacketId = "packet " + org + "/" + counter, SendTimestamp = new DateTime(2024, 5, 6) });
            var builder = new ContainerBuilder();
            builder.RegisterModule<RalleRoActionModule>();

            // The cache service is resolved from a container built with the program's module
            // rather than created directly. The query asks for organization 1 and counteragent 12.
            var packets = builder.Build().Resolve<IDbCacheService>().GetListDiadocPacketsId(1, 12, 2024, 2);

            // Only the 1/12 packet may come back, even though the 11/2 packet's ids read "112"
            // when joined as well.
            Assert.Equal(new[] { "packet 1/12" }, packets.Select(p => p.Id));
        }

        [Fact]
        public void StatusCatalogue_TakesTheStatusesOfTheStoredDiadocDocuments()
        {
            new DiadocFlowFactory().SetDiadocFlow(new DiadocRow { OrganizationId = NewOrganization("7701000008"), PacketId = "packet status", Status = "Signed", StatusRus = "Подписан", SendTimestamp = new DateTime(2024, 5, 6) });

            Assert.True(new DocStatusFactory().FillStatus());
            // The document's Russian status becomes the catalogue's Status, and its Status becomes
            // the Code.
            Assert.Contains(DocStatusFactory.FetchFlowStatus(FlowType.DiadocFlow), s => s.Status == "Подписан" && s.Code == "Signed");
        }
    }
}
