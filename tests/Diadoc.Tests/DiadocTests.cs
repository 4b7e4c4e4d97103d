/*
 * Runs the Diadoc client commands and the file-sending pipeline against a local store folder named
 * by DIADOC_STUB_STORE. Data takes this path: Files writes a folder tree, Prepare parses it into a
 * FileSendList with each file's recipient, and FileTakeOff groups the files into packets
 * (PreparationAsync or PreparationAsInnerAsync). Post then sends the packets and sets each file's
 * status. The commands read the results back as documents, events, docflows and content. One
 * fixture is shared by the whole class, so the sign-in and everything written to the store persist
 * from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Diadoc.Api.Proto;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using DiadocSenderThree;
using DiadocSenderThree.FileProccecing;
using DiadocSenderThree.Transfer;
using QuasaNex.Interface;
using RalleRo;
using Xunit;

namespace Diadoc.Tests
{
    /// <summary>
    /// The Diadoc stand-in's store (tests/Diadoc.Tests/store) copied into a temporary folder, the container the programs
    /// build, and a sign-in by the test certificate (INN 7700000001, organization A) with a client id given to the
    /// overload that takes one; the certificate's key lies in the store's keys/ folder for signing. Transfer.TestXsd reads
    /// the format schemas from Xml\Xsd beside the running program, here the test host: they are put there for the run.
    /// </summary>
    public class DiadocFixture : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each fixture instance its own folder, so runs never share a
        /// store.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "diadoc-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read from the test output's data folder; its thumbprint also names the key file copied
        /// below.
        /// </summary>
        public readonly X509Certificate2 Cert = new X509Certificate2(Path.Combine(Bin, "data", "signer.cer"));
        public const string BoxA = "aaaa@diadoc.ru", BoxB = "bbbb@diadoc.ru";
        public static string Bin => AppDomain.CurrentDomain.BaseDirectory;

        public DiadocFixture()
        {
            // Creating store/keys also creates store itself.
            Directory.CreateDirectory(Path.Combine(Root, "store", "keys"));
            // Only the top-level files of the store folder are copied, not its subfolders.
            foreach (var file in Directory.GetFiles(Path.Combine(Bin, "store")))
                File.Copy(file, Path.Combine(Root, "store", Path.GetFileName(file)));
            // The private key is stored as <thumbprint>.pfx in the keys folder.
            File.Copy(Path.Combine(Bin, "data", "signer.pfx"), Path.Combine(Root, "store", "keys", Cert.Thumbprint + ".pfx"));
            // The variable is process-wide, and it is set before the container is built and
            // InitApi runs.
            Environment.SetEnvironmentVariable("DIADOC_STUB_STORE", Path.Combine(Root, "store"));
            // The folder is filled only if it is missing; madeXsd records this so that Dispose
            // removes only what this fixture created.
            if (!Directory.Exists(Xsd))
            {
                Directory.CreateDirectory(Xsd);
                foreach (var file in Directory.GetFiles(Path.Combine(Bin, "Xml", "Xsd")))
                    File.Copy(file, Path.Combine(Xsd, Path.GetFileName(file)));
                madeXsd = true;
            }
            var builder = new ContainerBuilder();
            builder.RegisterModule<DiadocApiActionModule>();
            builder.RegisterModule<DiadocSenderModule>();
            builder.RegisterModule<RalleRoActionModule>();
            // The container must be set before any command or InitApi call that resolves services
            // through ServiceLocator.
            ServiceLocator.SetContainer(builder);
            // If this sign-in fails, the fixture constructor throws, and every test in the class
            // fails with it.
            Assert.True(DiadocInstance.CurrentApi.InitApi(Cert, "test-client-id"));
        }

        /// <summary>
        /// Uses Application.StartupPath rather than Bin, which under the test runner is the host
        /// program's folder.
        /// </summary>
        private static readonly string Xsd = Path.Combine(Application.StartupPath, "Xml", "Xsd");
        private readonly bool madeXsd;

        public void Dispose()
        {
            // Deletes the Xml folder above Xsd together with all its content.
            if (madeXsd) Directory.Delete(Path.GetDirectoryName(Xsd), true);
        }

        /// <summary>
        /// Queried anew on each access; Single throws unless the certificate belongs to exactly one
        /// organization.
        /// </summary>
        public Organization OrgA => new OrganizationCommand().GetMyOrganizations().Organizations.Single();

        /// <summary>Writes files (relative path, text) under a new folder and returns it.</summary>
        public string Files(params (string path, string text)[] files)
        {
            // Each call writes under a new GUID folder, so the tests never see each other's files.
            var folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            foreach (var (path, text) in files)
            {
                // Creates any subfolders in the relative path; for example, "Бета 7700000002
                // 770201001/письмо.txt" creates the folder "Бета 7700000002 770201001".
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, path)));
                File.WriteAllText(Path.Combine(folder, path), text);
            }
            return folder;
        }

        /// <summary>
        /// Files are gathered recursively and sorted by full path, so the list order is fixed. The
        /// counteragents are those of BoxA, and the folder is passed as the root that relative
        /// paths are taken from.
        /// </summary>
        public Task<FileSendList> Prepare(string folder) =>
            new FilePrepare(OrgA, new OrganizationCommand().GetCounteragentListV3(BoxA).Counteragents)
                .GetParcingInfoAsync(new Progress<int>(), Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f).ToList(), folder);
    }

    /// <summary>
    /// xUnit builds one DiadocFixture and passes it to every test in this class.
    /// </summary>
    public class DiadocTests : IClassFixture<DiadocFixture>
    {
        private readonly DiadocFixture fx;
        public DiadocTests(DiadocFixture fx) => this.fx = fx;

        /// <summary>
        /// Builds a minimal UPD file: knd goes into КНД, and {0} in body takes the date. Upd()
        /// yields НомерСчФ="12" ДатаСчФ="01.02.2024", while a body with no {0}, such as
        /// "&lt;Другое/&gt;", ignores the date.
        /// </summary>
        private static string Upd(string knd = "1115131", string date = "01.02.2024", string body = "<СвСчФакт НомерСчФ=\"12\" ДатаСчФ=\"{0}\"/>") =>
            $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Файл ИдФайл=\"ON_NSCHFDOPPR_1\" ВерсФорм=\"5.01\"><Документ КНД=\"{knd}\" Функция=\"СЧФДОП\">{string.Format(body, date)}</Документ></Файл>";

        /// <summary>Runs the action closing each message box it opens; returns the boxes' captions.</summary>
        private static List<string> ClosingDialogs(Action action)
        {
            var captions = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                // A WinForms timer ticks only while the calling thread pumps messages, which a
                // modal message box does. The open dialog is therefore recorded and closed from
                // inside its own loop, and the action can return.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(f => { captions.Add(f.Text); f.Close(); });
                timer.Start();
                action();
            }
            return captions;
        }

        [Fact]
        public void Connect_ByCertificateWithoutLicence_IsRefused()
        {
            // Starting at true proves that InitApi itself returned false.
            var result = true;
            // Here the sign-in uses the overload without a client id.
            var captions = ClosingDialogs(() => result = DiadocInstance.CurrentApi.InitApi(fx.Cert));
            Assert.False(result);
            Assert.Null(DiadocInstance.CurrentClientId);
            Assert.Contains("Неудача при получении ключа Диадок API", captions);
        }

        [Fact]
        public async Task Send_PlainAndFormalizedFiles_ComeBackAsDocumentsEventsAndContent()
        {
            // Four files: a plain letter, a UPD, a correction (КНД 1115133), and an XML with an
            // unknown body. The last one sits in a second folder that names the same INN, so all
            // four go to BoxB.
            var folder = fx.Files(("Бета 7700000002 770201001/письмо.txt", "Текст письма"), ("Бета 7700000002 770201001/ON_NSCHFDOPPR_1.xml", Upd()),
                ("Бета 7700000002 770201001/ON_NKORSCHFDOPPR_1.xml", Upd("1115133", body: "<СвКСчФ НомерКСчФ=\"3\"/>")),
                ("Бета 7700000002 770201001 ещё/ON_NSCHFDOPPR_2.xml", Upd(body: "<Другое/>")));
            var list = await fx.Prepare(folder);
            Assert.All(list, f => Assert.Equal((SendStatus.Ready, DiadocFixture.BoxB), (f.Status, f.AgentBoxId)));

            var takeOff = new FileTakeOff(list.ToList());
            await takeOff.PreparationAsync(DiadocFixture.BoxA, new Progress<int>());
            await takeOff.Post(new Progress<int>());
            // The file whose body is "<Другое/>" is the one expected to fail the format check.
            var bad = list.Single(f => f.FileName == "ON_NSCHFDOPPR_2.xml");
            Assert.Equal((SendStatus.Failed, 3), (bad.Status, list.Count(f => f.Status == SendStatus.Sended)));
            Assert.StartsWith("Ошибка формата", bad.Warnings);

            // The store is shared and keeps earlier tests' posts, so only the entities this
            // takeOff posted are kept.
            var documents = new DocumentCommand().GetDocuments(DiadocFixture.BoxA, "Any.Outbound").Where(d => takeOff.PostedEnitiesId.Contains(d.EntityId)).ToList();
            // Sorting by type name keeps the assert independent of the order the documents are
            // returned in.
            Assert.Equal(new[] { "Nonformalized", "UniversalCorrectionDocument", "UniversalTransferDocument" }, documents.Select(d => d.TypeNamedId).OrderBy(t => t));
            var letter = documents.Single(d => d.TypeNamedId == "Nonformalized");
            Assert.Contains(new BoxEventCommand().GetNewEvents(DiadocFixture.BoxA), e => e.MessageId == letter.MessageId);
            Assert.Equal(letter.EntityId, new DocFlowsCommand().GetDocflows(DiadocFixture.BoxA, new[] { letter.EntityId }, new[] { letter.MessageId }, false).Single().DocumentId.EntityId);

            // The archive is generated on the shelf first; it is then downloaded by its shelf file
            // name and opened as a zip.
            var zip = new DocumentCommand().GenerateDocumentZip(DiadocFixture.BoxA, letter.MessageId, letter.EntityId);
            using (var archive = new ZipArchive(new MemoryStream(new DocumentCommand().ShelfDownload(zip.ZipFileNameOnShelf))))
            using (var reader = new StreamReader(archive.Entries.Single(e => e.Name == "письмо.txt").Open()))
                Assert.Equal("Текст письма", reader.ReadToEnd());
        }

        [Fact]
        public void Employees_ListAndBlock()
        {
            var command = new DiadocUserCommand();
            // The expected logins are those of the store's employees for BoxA, in this order.
            Assert.Equal(new[] { "ivanov@alfa.ru", "petrov@alfa.ru" }, command.GetEmployees(DiadocFixture.BoxA).Select(e => e.User.Login));
            // The patch sets only the IsBlocked flag for user u2.
            command.UpdateEmployee(DiadocFixture.BoxA, "u2", new Diadoc.Api.Proto.Employees.EmployeeToUpdate { Permissions = new Diadoc.Api.Proto.Employees.EmployeePermissionsPatch { AuthorizationPermission = new Diadoc.Api.Proto.Employees.AuthorizationPermissionPatch { IsBlocked = true } } });
            // Reads the JSON file directly, which proves the change was written into the store
            // copy under Root.
            var stored = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(fx.Root, "store", "employees.json")))[DiadocFixture.BoxA];
            Assert.True((bool)stored.Single(e => (string)e["User"]["UserId"] == "u2")["Permissions"]["AuthorizationPermission"]["IsBlocked"]);
        }

        /// <summary>
        /// Recipient cases: the INN comes from a "name INN KPP" folder, or from an underscore
        /// suffix in the file name. With no INN at all the status is Nobody. An XML with КНД
        /// 1115125 is OldFormat.
        /// </summary>
        [Theory]
        [InlineData("Бета 7700000002 770201001/акт.pdf", null, SendStatus.Ready, "7700000002")]
        [InlineData("Разное/акт_7700000003.pdf", null, SendStatus.Ready, "7700000003")]
        [InlineData("Разное/акт.pdf", null, SendStatus.Nobody, null)]
        [InlineData("Бета 7700000002 770201001/ON_NSCHFDOPPR_3.xml", "1115125", SendStatus.OldFormat, null)]
        public async Task FilePrepare_FindsTheRecipientByInnInFolderOrFileName(string path, string knd, SendStatus status, string inn)
        {
            // Non-XML cases get the text "x" as content.
            var file = (await fx.Prepare(fx.Files((path, knd == null ? "x" : Upd(knd))))).Single();
            // A file is expected to be checked only when its status is Ready.
            Assert.Equal((status, inn, status == SendStatus.Ready), (file.Status, file.AgentInn, file.IsChecked));
        }

        [Fact]
        public async Task PreparationAsync_PacketPerFolderOrPerRecipient()
        {
            var folder = fx.Files(("Бета 7700000002 770201001/1.txt", "1"), ("Бета 7700000002 770201001/2.txt", "2"),
                ("Разное/3_7700000002.txt", "3"), ("Разное/4_7700000003.txt", "4"));
            var takeOff = new FileTakeOff((await fx.Prepare(folder)).ToList());
            await takeOff.PreparationAsync(DiadocFixture.BoxA, new Progress<int>());
            // File 3 goes to the same box as the Бета folder, yet it ends up in a packet of its
            // own, so packets are not merged by recipient alone. Ordering by key fixes the order
            // of the packets.
            Assert.Equal(new[] { (DiadocFixture.BoxB, 2), (DiadocFixture.BoxB, 1), ("cccc@diadoc.ru", 1) },
                takeOff.ListPost.OrderBy(p => p.Key).Select(p => (p.Value.ToBoxId, p.Value.NonformalizedDocuments.Count)));
            // Each attachment must carry a signature.
            Assert.All(takeOff.ListPost.Values.SelectMany(p => p.NonformalizedDocuments), a => Assert.NotEmpty(a.SignedContent.Signature));
        }

        [Fact]
        public async Task Post_MarksOnlyTheFilesThePacketCarries()
        {
            var folder = fx.Files(("Бета 7700000002 770201001/1.txt", "1"), ("Бета 7700000002 770201001/2.txt", "2"),
                ("Бета 7700000002 770201001/ON_NSCHFDOPPR_2.xml", Upd(body: "<Другое/>")), ("Бета 7700000002 770201001/3.txt", "3"));
            var list = await fx.Prepare(folder);
            // An unchecked file should be left Ready and unsent.
            list.Single(f => f.FileName == "2.txt").IsChecked = false;
            // A file already marked Failed should stay out of the packet.
            list.Single(f => f.FileName == "3.txt").Status = SendStatus.Failed;

            var takeOff = new FileTakeOff(list.ToList());
            await takeOff.PreparationAsync(DiadocFixture.BoxA, new Progress<int>());
            await takeOff.Post(new Progress<int>());

            // Sorted by name, the statuses are: 1.txt Sended, 2.txt Ready (unchecked), 3.txt
            // Failed (preset), and the bad XML Failed by the format check.
            Assert.Equal(new[] { SendStatus.Sended, SendStatus.Ready, SendStatus.Failed, SendStatus.Failed }, list.OrderBy(f => f.FileName).Select(f => f.Status));
        }

        [Fact]
        public async Task PreparationAsInnerAsync_SendsEachFileAsItsOwnMessage()
        {
            var org = fx.OrgA;
            // The department is added only to this local org object, which PreparationAsInnerAsync
            // receives.
            org.Departments.Add(new OrganizationDepartment { DepartmentId = "dep-2", Name = "Склад" });
            var list = (await fx.Prepare(fx.Files(("Разное/1.txt", "1"), ("Разное/2.txt", "2")))).ToList();

            var takeOff = new FileTakeOff(list);
            await takeOff.PreparationAsInnerAsync(org, new Progress<int>());
            await takeOff.Post(new Progress<int>());

            // Two files give two packets, one message per file.
            Assert.Equal(2, takeOff.ListPost.Count);
            Assert.All(list, f => Assert.Equal(SendStatus.Sended, f.Status));
        }

        /// <summary>
        /// Type by КНД. With an ИспрСчФ element, 1115131 becomes a correction; text that is not XML
        /// is expected to give XmlSchfDopPrMarking.
        /// </summary>
        [Theory]
        [InlineData("<Файл><Документ КНД=\"1115131\"/></Файл>", DocumentType.Invoice)]
        [InlineData("<Файл><Документ КНД=\"1115131\"><СвСчФакт><ИспрСчФ НомИспрСчФ=\"1\"/></СвСчФакт></Документ></Файл>", DocumentType.InvoiceCorrection)]
        [InlineData("<Файл><Документ КНД=\"1175004\"/></Файл>", DocumentType.XmlUniversalTransferDocument)]
        [InlineData("<Файл><Документ КНД=\"1175007\"/></Файл>", DocumentType.XmlUniversalCorrectionDocument)]
        [InlineData("не XML", DocumentType.XmlSchfDopPrMarking)]
        public void GetDiadocTypeFromXml_ByKnd(string xml, DocumentType type) =>
            Assert.Equal(type, ApiHelper.GetDiadocTypeFromXml(Encoding.UTF8.GetBytes(xml)));

        /// <summary>
        /// The title is built from the number and date attributes chosen by the КНД; Функция is
        /// copied as is, and is null when the attribute is missing.
        /// </summary>
        [Theory]
        [InlineData("<Файл><Документ КНД=\"1115131\" Функция=\"СЧФДОП\"><СвСчФакт НомерСчФ=\"7\" ДатаСчФ=\"03.04.2024\"/></Документ></Файл>", "УПД №7 от 03.04.2024", "СЧФДОП")]
        [InlineData("<Файл><Документ КНД=\"1115133\" Функция=\"КСЧФ\"><СвКСчФ НомерКСчФ=\"8\" ДатаКСчФ=\"05.04.2024\"/></Документ></Файл>", "УКД №8 от 05.04.2024", "КСЧФ")]
        [InlineData("<Файл><Документ КНД=\"1175012\"><ИдентДок НомДокПРУ=\"9\" ДатаДокПРУ=\"06.04.2024\"/></Документ></Файл>", "Акт сдачи-приемки №9 от 06.04.2024", null)]
        public void GetXmlDocumentInfo_TitleByKnd(string xml, string title, string function)
        {
            var info = FilePrepare.GetXmlDocumentInfo(new FileInfo(Path.Combine(fx.Files(("doc.xml", xml)), "doc.xml")));
            Assert.Equal((title, function), (info.DocTitle, info.Function));
        }
    }
}
