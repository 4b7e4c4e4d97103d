/*
 * Integration tests that drive the Diadoc download, state check, registry, watcher, sender,
 * employee list, book collation and document card against a file-based store, plus the storage of
 * Kontur Extern rows. xUnit builds DiadocStoreFixture once for the test class and passes it to the
 * constructor, so every test shares one signed-in connection and one store, and documents sent by
 * earlier tests stay in it. A test that needs a document calls Send, loads it by link through
 * DiadocDownloadSingleDoc and reads the stored flow back with Flow. Form tests show a form, press
 * its buttons and pump the message loop with the Ui helpers, while WinForms timers answer the
 * modal boxes that block the click. The "main" collection is shared with DocumentsTests, so xUnit
 * runs the two classes one after the other and never in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using DiadocSenderThree;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Download.Diadoc;
using QuasaNex.Download.KonturExtern;
using QuasaNex.Forms.DiadocDownloadForms;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.DiadocWatcher;
using QuasaNex.Forms.Reports;
using QuasaNex.Interface;
using QuasaNex.Services.Tag;
using RalleRo;
using RalleRo.Data.Factories.FactFlows;
using Xunit;
using static QuasaNex.Tests.Ui;

namespace QuasaNex.Tests
{
    /// <summary>
    /// The Diadoc stand-in's store of tests/Diadoc.Tests (organizations A, B, C; employees of A) copied into a temporary
    /// folder, and a sign-in of organization A by the test certificate with a client id (the overload that takes one;
    /// without it the licence check refuses the connection).
    /// </summary>
    public sealed class DiadocStoreFixture
    {
        /// <summary>
        /// Box ids of organizations A and B; Send always posts from the first to the second.
        /// </summary>
        public const string BoxA = "aaaa@diadoc.ru", BoxB = "bbbb@diadoc.ru";
        /// <summary>
        /// With the usual bin, configuration and framework output folders, four steps up from the
        /// test binaries land on the tests folder, where the Diadoc.Tests data sits; a different
        /// output layout would break this path.
        /// </summary>
        private static readonly string Source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "Diadoc.Tests"));
        /// <summary>
        /// A fresh Guid makes each fixture's store folder unique, so leftovers of an earlier run
        /// are never reused; nothing here deletes it afterwards.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "diadoc-main-tests-" + Guid.NewGuid().ToString("N"));

        public DiadocStoreFixture()
        {
            // Only the public certificate is read here; its thumbprint names the key file copied
            // below and it is the certificate passed to InitApi.
            var cert = new X509Certificate2(Path.Combine(Source, "data", "signer.cer"));
            Directory.CreateDirectory(Path.Combine(Root, "keys"));
            // Only the top-level files of the store folder are copied, not its subfolders;
            // File.Copy without overwrite cannot clash because Root was just created.
            foreach (var file in Directory.GetFiles(Path.Combine(Source, "store")))
                File.Copy(file, Path.Combine(Root, Path.GetFileName(file)));
            // The private key is stored as keys/<thumbprint>.pfx, tying it by name to the
            // certificate used for the sign-in.
            File.Copy(Path.Combine(Source, "data", "signer.pfx"), Path.Combine(Root, "keys", cert.Thumbprint + ".pfx"));
            // The variable is process-wide and is set before the container and the sign-in, so
            // everything created afterwards in this process sees this Root.
            Environment.SetEnvironmentVariable("DIADOC_STUB_STORE", Root);
            // The modules registered here form the container handed to the global ServiceLocator;
            // replacing it affects every later test in the process, not only this class.
            var builder = new ContainerBuilder();
            builder.RegisterModule<RalleRoActionModule>();
            builder.RegisterModule<DiadocApiActionModule>();
            builder.RegisterModule<DiadocSenderModule>();
            builder.RegisterType<TagDocumentService>().As<ITagDocumentService>();
            ServiceLocator.SetContainer(builder);
            // A failed sign-in fails the fixture's construction, which makes every test of the
            // class fail instead of running without a connection.
            Assert.True(DiadocInstance.CurrentApi.InitApi(cert, "test-client-id"));
        }

        /// <summary>A plain document sent by A to B; returns it as box A lists it.</summary>
        public Document Send(string fileName)
        {
            // The file is written inside Root, and its text includes the name, so each sent
            // document has different content.
            var path = Path.Combine(Root, fileName);
            File.WriteAllText(path, "Текст " + fileName);
            var cmd = new TransferCommand();
            var message = new MessageToPost { FromBoxId = BoxA, ToBoxId = BoxB };
            message.NonformalizedDocuments.Add(cmd.CreateNonFormalizeAttachment(new FileInfo(path)));
            // A null result from PostMessage means the post failed, so the lookup below is never
            // reached in that case.
            Assert.NotNull(cmd.PostMessage(message));
            // Single matches on the file name in box A's whole outbound list; because the store
            // keeps documents across tests, each caller must use a name no other test sends, or
            // this throws.
            return new DocumentCommand().GetDocuments(BoxA, "Any.Outbound").Single(d => d.FileName == fileName);
        }

        /// <summary>
        /// Builds the document link from box A, the message id as letterId and the entity id as
        /// documentId, the form the load-by-link tests feed to DiadocDownloadSingleDoc.
        /// </summary>
        public static string Url(Document d) => $"https://diadoc.kontur.ru/{BoxA}/Document/Show?letterId={d.MessageId}&documentId={d.EntityId}";

        /// <summary>
        /// Searches the whole control tree; Single throws unless exactly one control has the name,
        /// and the cast throws if it has another type.
        /// </summary>
        public static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
    }

    [Collection("main")]
    public class DiadocTests : IClassFixture<DiadocStoreFixture>
    {
        private readonly DiadocStoreFixture fx;
        public DiadocTests(DiadocStoreFixture fx) => this.fx = fx;

        /// <summary>
        /// Looks the document up among the stored flows by its entity id; it returns null while the
        /// document has not been loaded, which the watcher test relies on, and throws if two flows
        /// share the id.
        /// </summary>
        private static DiadocView Flow(Document d) => new DiadocFlowFactory().GetDiadocFlowList(0).SingleOrDefault(f => f.DiadocEntityId == d.EntityId);

        [Fact]
        public void DownloadByLink_StoresTheDocumentWithItsFiles_AndASecondLoadUpdatesIt()
        {
            var doc = fx.Send("акт сверки.txt");

            // The first load of the link reports the document as loaded (the message contains
            // "загружен").
            Assert.Contains("загружен", DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc)));
            var flow = Flow(doc);
            // Organization, counteragent and direction are compared in one tuple, so a failure
            // shows all three at once.
            Assert.Equal(("ООО Альфа", "ООО Бета", "Исходящий"), (flow.Organization, flow.CounterAgent, flow.DirectionRus));
            // More than one file means the stored flow holds files beyond the single text
            // attachment that was sent.
            Assert.True(flow.FileCount > 1);
            // A second load of the same link reports an update, and the next assertion shows it
            // reuses the same FlowId instead of adding a second flow.
            Assert.Contains("обновлен", DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc)));
            Assert.Equal(flow.FlowId, Flow(doc).FlowId);
            // A link that does not point to the service is refused with a message rather than an
            // exception.
            Assert.StartsWith("Ссылка не", DiadocDownloadSingleDoc.LoadDiadocDocument("https://example.org/x"));
        }

        /// <summary>The load of Diadoc folders from disk opens with nothing counted when the folder it remembers is gone.</summary>
        [Fact]
        public void LoadFromDisk_OpensWhenTheRememberedFolderIsGone()
        {
            // The remembered folder is saved and put back in finally, so later tests see the
            // original setting; a null value comes back as an empty string.
            var saved = QuasaNex.Core.LocalSettings.GetValue("FolderPath");
            QuasaNex.Core.LocalSettings.SetValue("FolderPath", Path.Combine(fx.Root, "удаленная папка"));
            try
            {
                // Constructing the form is enough here; the folder it remembers does not exist,
                // and the count it exposes stays 0.
                using (var form = new QuasaNex.DiadocForms.DiadocLoad())
                    Assert.Equal(0, form.VirtualDiadoc);
            }
            finally { QuasaNex.Core.LocalSettings.SetValue("FolderPath", saved ?? string.Empty); }
        }

        [Fact]
        public void Download_OffersTheOrganizationsWithCheckBoxes_AndRefusesTheOneWithoutLicence()
        {
            using (var form = new DiadocDownload())
            {
                // Show raises the form's Load, so the tree is read only after the form's own
                // loading has run.
                form.Show();
                var tree = DiadocStoreFixture.Find<TreeView>(form, "treeViewOrg");
                // The organizations are children of the tree's first root node.
                var org = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "ООО Альфа");
                // Organization A has no licence in the store: the tree has check boxes, A's node
                // explains the refusal in its tooltip, and the load button stays disabled.
                Assert.Equal((true, "Отсутствует действующая лицензия", false), (tree.CheckBoxes, org.ToolTipText, DiadocStoreFixture.Find<Button>(form, "buttonLoad").Enabled));
            }
        }

        [Fact]
        public void StateCheck_RefetchesTheFilesOfADocumentStoredWithoutThem()
        {
            var doc = fx.Send("счёт без архива.txt");
            DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc));
            var id = Flow(doc).FlowId;
            // Rewriting the flow's media with an empty list strips its files, which makes
            // ExamineComplectFiles report the flow as incomplete.
            new DiadocFlowFactory().DiadocMediaRewrite(id, new QuasaNex.Domain.Items.Media.MediaList());
            Assert.Contains(id, new DiadocFlowFactory().ExamineComplectFiles());

            using (new UiQueue())
            using (var form = new CompleteDocuments())
            {
                form.Show();
                // PerformClick starts the run; its end is announced by a message box that blocks
                // the form until it is closed.
                DiadocStoreFixture.Find<Button>(form, "buttonRun").PerformClick();
                var shown = new List<string>();
                // A WinForms timer ticks on the UI thread, including while a modal box runs its
                // own message loop, which is what lets it close the box.
                using (var timer = new Timer { Interval = 200 })
                {
                    // The closing message box runs its own loop: the timer closes it from there.
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => { shown.Add(f.Text); f.Close(); });
                    timer.Start();
                    // The loop is pumped until the box has been seen and closed, with a longer
                    // limit because the run refetches files.
                    Pump(() => shown.Count > 0, null, 120);
                }
                Assert.Equal("Обновление документов", shown.FirstOrDefault());
            }
            // After the run the flow is no longer reported incomplete, and its files are back.
            Assert.DoesNotContain(id, new DiadocFlowFactory().ExamineComplectFiles());
            Assert.True(Flow(doc).FileCount > 1);
        }

        [Fact]
        public void Registry_GathersTheDocumentsOfBothDirections()
        {
            var doc = fx.Send("реестр.txt");
            using (new UiQueue())
            using (var form = new DiadocDocRegistry())
            {
                form.Show();
                // Getting the documents runs in the background; the registry button only becomes
                // enabled once they are gathered, which the pump waits for.
                DiadocStoreFixture.Find<Button>(form, "buttonGetDocs").PerformClick();
                Pump(() => DiadocStoreFixture.Find<Button>(form, "buttonRegistry").Enabled, null, 120);
                // PumpDocs pairs each document with its organization; the sent document must
                // appear under organization A's INN.
                Assert.Contains(form.PumpDocs, p => p.doc.EntityId == doc.EntityId && p.org.Inn == "7700000001");

                // The folder dialog opens at the saved download folder and is answered OK; the closing questions No.
                var folder = Directory.CreateDirectory(Path.Combine(fx.Root, "registries")).FullName;
                // The download folder is saved and put back in finally; the folder dialog opens
                // there, so the file lands in the fresh folder.
                var saved = QuasaNex.Core.LocalSettings.Instance.DownloadFilesPath;
                QuasaNex.Core.LocalSettings.Instance.DownloadFilesPath = folder;
                var asked = new List<string>();
                using (var timer = new Timer { Interval = 200 })
                {
                    // Every visible modal form is answered on each tick: message boxes get No, any
                    // other form (the folder dialog) is accepted with its own accept button;
                    // setting DialogResult closes a modal form.
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList().ForEach(f =>
                    {
                        asked.Add(f.Text);
                        if (f.GetType().Name == "MessageBoxForm") f.DialogResult = DialogResult.No;
                        else f.AcceptButton?.PerformClick();
                    });
                    timer.Start();
                    try
                    {
                        // The click blocks in the modal loops of the dialog and the questions
                        // until the timer answers them; Close then raises the closing question,
                        // also answered No.
                        DiadocStoreFixture.Find<Button>(form, "buttonRegistry").PerformClick();
                        form.Close();
                    }
                    finally { QuasaNex.Core.LocalSettings.Instance.DownloadFilesPath = saved; }
                }
                // The registry file is named with organization A's INN; Single requires exactly
                // one such file in the fresh folder.
                var csv = Directory.GetFiles(folder, "Реестр_7700000001_*.csv").Single();
                // The outbound document to B must be a row of the file.
                Assert.Contains("ООО Бета,Исходящий,", File.ReadAllText(csv));
                // Exactly three modal windows must have been answered during the export and the
                // closing.
                Assert.Equal(3, asked.Count);
            }
        }

        [Fact]
        public async Task WatcherPass_ReadsTheNewEvents_AndStopsAtTheLicence()
        {
            var duty = new WatcherDuty();
            // StartDuty takes box id, name and INN and returns an empty string when the watch
            // starts without errors.
            Assert.Equal("", duty.StartDuty(new List<(string, string, string)> { (DiadocStoreFixture.BoxA, "ООО Альфа", "7700000001") }));
            // The box's LastTime is captured before the document is sent, so the pass below has a
            // new event to read.
            var before = duty.InWatchig.Single().LastTime;
            var doc = fx.Send("мониторинг.txt");

            // One pass of the private watch loop is run directly through reflection and awaited,
            // instead of waiting for the duty's own schedule.
            await (Task)typeof(WatcherDuty).GetMethod("WatchTheCloud", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(duty, null);
            duty.StopDuty();

            var box = duty.InWatchig.Single();
            // The pass stopped at the licence, so the cursor stays and the next pass reads the events again.
            Assert.Equal(before, box.LastTime);
            // No document was added, and the flow lookup below confirms nothing was stored for the
            // sent document.
            Assert.Equal(0, box.Added);
            Assert.Null(Flow(doc));
        }

        [Fact]
        public void Send_TheFileNamedWithTheCounteragentInnReachesItsBox()
        {
            // The file name ends with the counteragent's INN (B's, 7700000002), which is what the
            // panel reads to choose the recipient.
            var file = Path.Combine(Directory.CreateDirectory(Path.Combine(fx.Root, "send")).FullName, "договор_7700000002.txt");
            File.WriteAllText(file, "Договор поставки");
            using (new UiQueue())
            using (var form = new DiadocSenderForm())
            {
                form.Show();
                // The panel is built for the only organization of the connection; Single throws if
                // the account lists more than one.
                var panel = new SenderFilesControl(new OrganizationCommand().GetMyOrganizations().Organizations.Single());
                form.Controls.Add(panel);
                // The private file load runs with the file list, its folder and the choice mode,
                // and returns a Task.
                var load = (Task)typeof(SenderFilesControl).GetMethod("LoadFilesAsync", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(panel, new object[] { new List<string> { file }, Path.GetDirectoryName(file), DiadocSenderThree.FileProccecing.ModeTransfer.ChoiceMode });
                // The task is polled while the message loop is pumped, so continuations that need
                // the UI thread can run; blocking on the task would not pump.
                Pump(() => load.IsCompleted);
                // The counteragent INN is taken from the file name, and the file is checked for
                // sending.
                Assert.Equal(("7700000002", true), (panel.Files.Single().AgentInn, panel.Files.Single().IsChecked));

                // The private Run is given the private SendAsync bound to the panel as its
                // Func<Task>, as a button would start it.
                typeof(SenderFilesControl).GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(panel, new object[] { Delegate.CreateDelegate(typeof(Func<Task>), panel, "SendAsync") });
                var shown = new List<string>();
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()
                        .ForEach(f => { shown.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string); f.Close(); });
                    timer.Start();
                    Pump(() => shown.Count > 0);
                }
                Assert.Equal("Отправлено файлов: 1, неудач: 0.", shown.Single());
            }
            // The file must now be in A's outbound list with B as the counteragent box.
            Assert.Contains(new DocumentCommand().GetDocuments(DiadocStoreFixture.BoxA, "Any.Outbound"), d => d.FileName == "договор_7700000002.txt" && d.CounteragentBoxId == DiadocStoreFixture.BoxB);
        }

        [Fact]
        public void Employees_OfTheConnectionOrganizationsAreListed()
        {
            // The tree is read without calling Show, so it has to be filled when the form is
            // constructed.
            using (var form = new DiadocUser())
            {
                // Descendants flattens the nested nodes, so employees are found at any depth; each
                // entry starts with the address in parentheses, then the name.
                var texts = QuasaNex.Core.Classes.ClassExtentions.Descendants(DiadocStoreFixture.Find<TreeView>(form, "treeViewEmployees").Nodes).Select(n => n.Text).ToList();
                Assert.Contains(texts, t => t.StartsWith("(ivanov@alfa.ru) Иванов Иван"));
                Assert.Contains(texts, t => t.StartsWith("(petrov@alfa.ru) Петров Пётр"));
            }
        }

        [Fact]
        public void BookCollation_SetsTheSalesBookAgainstThePortfolioOfDiadocDocuments()
        {
            var doc = fx.Send("счёт-фактура 1.txt");
            DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc));
            // The master subject is organization A, found by its INN and KPP.
            var master = new RalleRo.Data.Factories.Subject.SubjectFactory().GetSubjectRow("7700000001", "770001001").Id;
            // The scheme lists the loaded flow's id in its XML, tying that document to the
            // portfolio the collation compares against.
            var id = new RalleRo.Data.Factories.FactSchemes.SchemeFactory().SetScheme(new QuasaNex.Domain.Items.Scheme.SchemeOne
                { Name = "Продажи", XmlScheme = $"<Root><File>{Flow(doc).FlowId}</File></Root>", MasterId = master, SetSchemeDate = DateTime.Now });
            var book = Path.Combine(fx.Root, "книга продаж.xml");
            // The sales book holds one invoice, number 1, dated today, issued to B with B's INN
            // and KPP.
            File.WriteAllText(book, $"<Файл><Документ КНД=\"1115103\"><СвПродаж НомСчФ=\"1\" ДатаСчФ=\"{DateTime.Today:dd.MM.yyyy}\" НаимОрг=\"ООО Бета\" ИННЮЛ=\"7700000002\" КПП=\"770201001\"/></Документ></Файл>");

            using (var form = new QuasaNex.Forms.DiadocCollation.BookCollation { Scheme = new RalleRo.Data.Factories.FactSchemes.SchemeFactory().GetSetScheme().First(s => s.Id == id) })
            {
                form.Show();
                // The book file is set after the form is shown, and the status bar is read right
                // after it.
                form.FileName = book;
                var status = DiadocStoreFixture.Find<StatusStrip>(form, "statusStrip1").Items;
                // One record is counted in the book and one is found present in the database.
                Assert.Equal(("1", "1"), (status["statusXlCount"].Text, status["statusDbPresent"].Text));
                // The grid's binding source holds two rows after the collation.
                Assert.Equal(2, ((BindingSource)DiadocStoreFixture.Find<DataGridView>(form, "G").DataSource).Count);
            }
        }

        [Fact]
        public void Card_OpenedForViewingStaysReadOnly()
        {
            var doc = fx.Send("только просмотр.txt");
            DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc));
            // The second argument opens the card for viewing: the comment box is read-only and the
            // title says so.
            using (var form = new DiadocDocForm(Flow(doc).FlowId, true))
                Assert.Equal((true, "Карточка документа из Диадок и файлах его документооборота(режим просмотра)"),
                    (DiadocStoreFixture.Find<TextBox>(form, "textBoxComment").ReadOnly, form.Text));
        }

        [Fact]
        public void KonturExtern_RowsOfTheServicePageAreStored()
        {
            // The page's files carry no content, so text recognition (on by default) is turned off for the load.
            QuasaNex.Core.LocalSettings.Instance.RecognizeBmpText = false;
            // The setting is put back to true in finally, not to the value it had before.
            try { new KonturExternDocument().Load(); }
            finally { QuasaNex.Core.LocalSettings.Instance.RecognizeBmpText = true; }

            // Without an argument GetExternDocument lists the stored rows, among which the
            // declaration from the service page must be.
            var rows = new KonturExternDocument().GetExternDocument();
            Assert.Contains(rows, r => r.DocumentName == "Налоговая декларация по налогу на добавленную стоимость");
        }

        [Fact]
        public void KonturExtern_TheReportFileIsTheRootAndGivesTheKnd()
        {
            // A new Guid lets the stored row be fetched back alone below.
            var guid = Guid.NewGuid();
            var row = new ExternRow { Guid = guid, Name = "НДС" };
            // Both files carry the report type; only the XML one has content, with a KND attribute
            // in its document element.
            row.ExternFLowFiles.Add(new ExternFLowFileRow { FileName = "report.sig", FileType = "urn:document:fns534-report", FileFormat = "signature" });
            row.ExternFLowFiles.Add(new ExternFLowFileRow { FileName = "report.xml", FileType = "urn:document:fns534-report", FileFormat = "xml",
                Blob = System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><Файл><Документ КНД=\"1151001\"/></Файл>") });

            // Adding the row marks the root file on the row itself and stores it, so the
            // assertions read the same objects.
            new KonturExternDocument().AddExternDocument(row);

            // The signature file is not the root; the XML file is.
            Assert.Equal((false, true), (row.ExternFLowFiles[0].Root, row.ExternFLowFiles[1].Root));
            var stored = new KonturExternDocument().GetExternDocument(guid).Single();
            // The KND is read from the XML root file's content, and the row's type is set to the
            // tax service.
            Assert.Equal(("1151001", "ФНС"), (stored.Knd, row.Type));
        }
    }
}
