/*
 * Integration tests for documents on the shared test database: upload from folders, the document
 * card, search, GOST signature checks, group documents, the signature watch form, the inventory
 * workbook and the parsing of requisites from text. The helpers build temporary folders of text
 * files (Folder), find or create a master organization by INN (Organization), upload a folder as
 * the upload form does (Upload) and query the search factory (Find). Most tests use their own INN
 * and file names, so documents left by other tests do not match. Private members of forms are
 * reached through reflection with the Any flags and through the Ui helpers; Answer is always set
 * up before the action that opens the modal form it handles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ClosedXML.Excel;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.DossierForms;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.FindFile;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.DossierForms;
using QuasaNex.Forms.Crypto;
using QuasaNex.Forms.DossierForms.Upload;
using QuasaNex.Forms.GroupDoc;
using QuasaNex.Forms.Reports.DocInventory;
using QuasaNex.Forms.RichmentWatchman;
using QuasaNex.Load;
using QuasaNex.SearchForm;
using RalleRo.Data;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFindFile;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.TreeView;
using Xunit;
using static QuasaNex.Tests.Ui;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using Timer = System.Windows.Forms.Timer;

namespace QuasaNex.Tests
{
    /// <summary>Documents: upload from folders, the card, the search, signatures, group documents, the inventory report, on the test database.</summary>
    [Collection("main")]
    public class DocumentsTests
    {
        /// <summary>
        /// Binding flags that reach any instance or static member, public or private, for the
        /// reflection calls on forms.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Creates a fresh temporary folder and writes each file's text with File.WriteAllText
        /// (UTF-8); called without arguments it yields an empty folder, and nothing deletes it.
        /// </summary>
        static string Folder(params (string name, string text)[] files)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "docs-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (var (name, text) in files) File.WriteAllText(Path.Combine(dir, name), text);
            return dir;
        }

        /// <summary>
        /// Looks the subject up by INN with the fixed KPP 770101001 and returns its id; only when
        /// none is found does it add a master subject, so tests that pass the same INN share one
        /// organization.
        /// </summary>
        static int Organization(string inn) => new SubjectFactory().GetSubjectRow(inn, "770101001", false)?.Id
            ?? new SubjectFactory().AddSubject(new SubjectRow { Inn = inn, Kpp = "770101001", ShortName = "Орг " + inn, FullName = "ООО Орг " + inn, Master = true });

        /// <summary>The "other" type the uploads fall back on: the new database carries it (alias "31").</summary>
        static int DocTypeId => GeneralDocumentTypeFactory.GetSpecificTypeId("31");


        /// <summary>The search form's query over the scans and documents (its "Скан-копии и документы" source).</summary>
        static List<FindFileRow> Find(Search search)
        {
            // The passed Search is changed in place: the dossier kind is added, and only the first
            // source flag is set.
            search.KindDocFlow.Add(DocFlowKind.Dossier);
            search.SearchAll = (true, false, false, false, false);
            return new FindFileFactory(search).FindMe();
        }


        /// <summary>Files of a folder uploaded as the upload form does it: one document each, with the file's text.</summary>
        static Dictionary<long, FileInfo> Upload(int orgId, string dir)
        {
            // Text recognition is switched on for the process and left on after the upload.
            LocalSettings.Instance.RecognizeBmpText = true;
            var load = new LoadScans();
            var files = Directory.GetFiles(dir).Select(f => new FileToLoad { FullPath = f, ToLoad = true }).ToList();
            // The upload is blocked on with Result and must report every file as loaded.
            var (_, success) = load.LoadingAsync(null, files, orgId, null, ScanDocumentType.DiscDocument, DocTypeId, ScanDocumentDirection.Inbound).Result;
            Assert.Equal(files.Count, success);
            // DictFiles maps each new document id to the file it was made from, which the tests
            // use to compare stored and original bytes.
            return load.DictFiles;
        }

        [Fact]
        public void Upload_EachFileOfTheFolderBecomesADocumentOfTheOrganizationWithItsText()
        {
            var orgId = Organization("7701000015");
            var dir = Folder(("act.txt", "Акт сверки взаиморасчетов № 15-А, киноварь"), ("letter.txt", "Письмо о поставке, малахит"));
            var docs = Upload(orgId, dir);

            // Two files give two documents, one each.
            Assert.Equal(2, docs.Count);
            var media = docs.Keys.SelectMany(id => new MediaFactory().FetchMediaListDossier(id)).ToList();
            // The file is the document's root and its recognised text holds the marker word
            // written into it.
            Assert.Contains(media, m => m.FileName == "act.txt" && m.InnerText.Contains("киноварь") && m.DocRoot);
            // Every uploaded document belongs to the organization passed to Upload.
            Assert.All(TreeViewFactory.GetDocumentsByIds(docs.Keys.ToList()), d => Assert.Equal(orgId, d.OrgId));
        }

        [Fact]
        public void UploadFromSeveralFolders_EachSubfolderBecomesADocumentOfTheOtherType()
        {
            var orgId = Organization("7701000016");
            var root = Folder();
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "a")).FullName, "pump-a.txt"), "Служебная записка, яшма");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "b")).FullName, "pump-b.txt"), "Служебная записка, опал");
            // Each subfolder of the root is handed to PumpDossiers, which makes one document per
            // folder.
            var pump = new PumpDossiers(orgId, null, Directory.GetDirectories(root), ScanDocumentType.DiscDocument);

            // The result text reports the count added and the count of failures.
            var info = pump.LoadingAllFolderAsync(new Progress<(int, int)>()).Result;

            Assert.Contains("Добавлено в БД 2 документов, ошибок обработки 0", info);
            // Distinct collapses several file rows of one document into one id.
            var found = Find(new Search { MediaFileName = "pump-" }).Select(f => f.DocFlowId).Distinct().ToList();
            Assert.Equal(2, found.Count);
            // Both documents get the type that Upload also uses as its fallback.
            Assert.All(found, id => Assert.Equal(DocTypeId, new ScanFlowFactory().GetScanFlow(id).DocTypeId));
        }

        [Fact]
        public void Card_ShowsTheDocumentSavesOutItsFilesAndChecksItsGostSignature()
        {
            var docs = Upload(Organization("7701000020"), Folder(("order.txt", "Приказ о проведении инвентаризации")));
            var id = docs.Keys.Single();
            // A detached signature of the uploaded file's bytes is written next to a copy of its
            // name and added to the same document as a second file.
            var sig = Path.Combine(Folder(), "order.txt.sig");
            File.WriteAllBytes(sig, GostSignature(File.ReadAllBytes(docs[id].FullName)));
            new LoadScans(new ScanFlowFactory().GetScanFlow(id)).LoadingLonely(sig, false);

            using (var card = new DossierDocForm(id))
            {
                card.Show();
                // The card's private binding source holds both files, the text and its signature.
                var files = (BindingSource)card.GetType().GetField("mediaListBindingSource", Any).GetValue(card);
                Assert.Equal(2, files.Count);
                Assert.Equal("order.txt", ((TextBox)card.GetType().GetField("textBoxName", Any).GetValue(card)).Text);

                // "Выгрузить" → "Выделенные файлы": the selected file goes to the chosen folder; the document has no portfolio scheme.
                var target = Folder();
                // The grid row chosen is the one at the text file's index in the binding source,
                // so the grid and source must list files in the same order.
                var grid = Get<DataGridView>(card, "dataGridViewFiles");
                grid.ClearSelection();
                grid.Rows[files.Cast<MediaRow>().ToList().FindIndex(m => m.FileName == "order.txt")].Selected = true;
                // When the download dialog opens, its target folder is set, the question it raises
                // is answered No (closing the dialog), and its action handler is invoked directly.
                Answer<DownloadFiles>(d =>
                {
                    typeof(DownloadFiles).GetProperty("TargetDirectory", Any).SetValue(d, target);
                    Answer<Form>(f => { f.DialogResult = DialogResult.No; d.Close(); }, "MessageBoxForm");
                    Click(d, "ButtonAction_Click");
                });
                Get<ToolStripMenuItem>(card, "toolStripMenuItemSelected").PerformClick();
                // Exactly one file reaches the folder, with the same bytes as the uploaded
                // original.
                Assert.Equal(new[] { "order.txt" }, Directory.GetFiles(target).Select(Path.GetFileName));
                Assert.Equal(File.ReadAllBytes(docs[id].FullName), File.ReadAllBytes(Path.Combine(target, "order.txt")));

                string report = null;
                Answer<VerifSignForm>(f => { report = f.Controls.OfType<TextBox>().Single().Text; f.Close(); });
                // Moving the source to the signature row makes it the current file that VerifSign
                // checks.
                files.Position = files.Cast<MediaRow>().ToList().FindIndex(m => m.FileName.EndsWith(".sig"));
                card.GetType().GetMethod("VerifSign", Any).Invoke(card, new object[] { false });
                // The verification form's text box must report a valid signature and name the
                // signer from the certificate's CN.
                Assert.Contains("Подпись верна", report);
                Assert.Contains("ООО Тест", report);
            }
        }

        [Fact]
        public void Card_OfATaxReportListsEachAddedFileOnceAndASignatureAfterItsFile()
        {
            var id = Upload(Organization("7701000024"), Folder(("NO_NDS_24.xml", "<Файл><Документ КНД=\"1151001\"/></Файл>"))).Keys.Single();
            var added = Folder(("note.txt", "Сопроводительное письмо"), ("data.rar", "Архив отчета"));
            // Only the archive is signed, and the signature is added after the note, in the order
            // of the loop below.
            File.WriteAllBytes(Path.Combine(added, "data.rar.sig"), GostSignature(File.ReadAllBytes(Path.Combine(added, "data.rar"))));
            foreach (var name in new[] { "note.txt", "data.rar", "data.rar.sig" })
                new LoadScans(new ScanFlowFactory().GetScanFlow(id)).LoadingLonely(Path.Combine(added, name), false);

            // The card lists the report file first and the signature right after the file it
            // signs, not in the order they were added.
            using (var card = new DossierDocForm(id))
                Assert.Equal(new[] { "NO_NDS_24.xml", "data.rar", "data.rar.sig", "note.txt" },
                    Get<BindingSource>(card, "mediaListBindingSource").Cast<MediaRow>().Select(m => m.FileName));
        }

        [Fact]
        public void Card_OpensBlankWithoutADocument()
        {
            using (var card = new DossierDocForm(null))
            {
                card.Show();
                // A card opened without a document has no files and today's date.
                Assert.Equal(0, Get<BindingSource>(card, "mediaListBindingSource").Count);
                Assert.Equal(DateTime.Today, Get<DateTimePicker>(card, "dateTimePickerDocDate").Value.Date);
            }
        }

        [Fact]
        public void Card_ForAFileOnDiskStoresTheDocumentWithTheFile()
        {
            var file = Path.Combine(Folder(("письмо.txt", "Письмо № 5")), "письмо.txt");
            var shown = "";
            // Enabled = true starts the timer at once; any visible message box is answered OK and
            // its text recorded, so a question raised while the card is constructed would not
            // block the test.
            using (var timer = new Timer { Interval = 50, Enabled = true })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList()
                    .ForEach(f => { shown = Get<string>(f, "msgbox_text"); f.DialogResult = DialogResult.OK; });
                using (var card = new DossierDocForm(file, Organization("7701000023"), null, ScanDocumentType.DiscDocument, DocTypeId, ScanDocumentDirection.Inbound))
                {
                    // An empty string shows that no message box appeared while the card stored the
                    // file.
                    Assert.Equal("", shown);
                    // The card's private ScanFlowId holds the new document's id; its single file's
                    // bytes, read as UTF-8, equal the written text.
                    Assert.Equal("Письмо № 5", System.Text.Encoding.UTF8.GetString(new MediaFactory().FetchMediaListDossier(Get<long?>(card, "ScanFlowId").Value).Single().Stream));
                }
            }
        }

        [Fact]
        public void Card_SavesOutTwoSelectedFilesOfOneNameSideBySide()
        {
            var id = Upload(Organization("7701000022"), Folder(("order.txt", "Приказ № 1"))).Keys.Single();
            // A second file with the same name but other text is added to the same document.
            new LoadScans(new ScanFlowFactory().GetScanFlow(id)).LoadingLonely(Path.Combine(Folder(("order.txt", "Приказ № 2")), "order.txt"), false);
            var ids = new MediaFactory().FetchMediaListDossier(id).Select(m => m.Id).ToArray();

            var target = Folder();
            // UploadDocument writes both files and returns the count written.
            Assert.Equal(2, new QuasaNex.Upload.UploadFiles(target).UploadDocument(ids, null));
            // Both texts are on disk, so neither file overwrote the other; ordering by text makes
            // the comparison independent of the names chosen.
            Assert.Equal(new[] { "Приказ № 1", "Приказ № 2" }, Directory.GetFiles(target).Select(f => File.ReadAllText(f)).OrderBy(t => t));
        }

        [Fact]
        public void UploadForm_WithTheOwnerClearedAsksForTheOwnerBeforeLoadingAllInOne()
        {
            using (var form = new UploadFiles())
            {
                form.Show();
                // The file is added straight to the form's private list of files to load.
                Get<List<FileToLoad>>(form, "ListFilesToLoad").Add(new FileToLoad { FullPath = Path.Combine(Folder(("без владельца.txt", "Письмо")), "без владельца.txt"), ToLoad = true });
                // A Delete key in the sender box clears the owner before the load.
                Call(form, "tbSender_KeyDown", null, new KeyEventArgs(Keys.Delete));
                Get<RadioButton>(form, "radioButtonAllInOne").Checked = true;
                var shown = "";
                Answer<Form>(f => { shown = Get<string>(f, "msgbox_text"); f.DialogResult = DialogResult.No; }, "MessageBoxForm");
                Click(form, "buttonDo_Click");
                // The load stops with a question about the missing owner, answered No.
                Assert.StartsWith("Не выбран владелец документов.", shown);
            }
        }

        /// <summary>A detached GOST R 34.10-2001 CMS signature with its self-signed certificate, as CryptoPro makes them.</summary>
        static byte[] GostSignature(byte[] content)
        {
            // Each call makes a new GOST R 34.10-2001 key pair on the CryptoPro-A parameter set,
            // so every signature has its own certificate.
            var generator = new ECKeyPairGenerator("ECGOST3410");
            generator.Init(new ECKeyGenerationParameters(CryptoProObjectIdentifiers.GostR3410x2001CryptoProA, new SecureRandom()));
            var keys = generator.GenerateKeyPair();
            var cg = new X509V3CertificateGenerator();
            // The serial comes from the current ticks, which differ between calls.
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            cg.SetIssuerDN(new X509Name("CN=ООО Тест"));
            cg.SetSubjectDN(new X509Name("CN=ООО Тест"));
            // Validity runs from a day ago to a year ahead, so the certificate is valid now even
            // with a small clock difference.
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(keys.Public);
            // The certificate is self-signed with GOST R 34.11 over GOST R 34.10, the issuer and
            // subject being the same name.
            var cert = cg.Generate(new Asn1SignatureFactory("GOST3411WITHECGOST3410", keys.Private));
            var cms = new CmsSignedDataGenerator();
            // The signer uses the GOST R 34.10-2001 OID for encryption and GOST R 34.11 for the
            // digest.
            cms.AddSigner(keys.Private, cert, CryptoProObjectIdentifiers.GostR3410x2001.Id, CryptoProObjectIdentifiers.GostR3411.Id);
            // The certificate travels inside the CMS structure, so a verifier needs no other store
            // to find it.
            cms.AddCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new System.Collections.ArrayList { cert })));
            // False makes the signature detached: the content is not embedded, so a check needs
            // the signed file alongside.
            return cms.Generate(new CmsProcessableByteArray(content), false).GetEncoded();
        }

        [Fact]
        public void GroupDocuments_SelectedDocumentsAreMarkedAsRemoved()
        {
            var docs = Upload(Organization("7701000021"), Folder(("g1.txt", "Первый"), ("g2.txt", "Второй")));
            using (var main = new Form())
            {
                main.Show();
                using (var group = new GroupDocForm(TreeViewFactory.GetDocumentsByIds(docs.Keys.ToList()), "Группа"))
                {
                    group.Show();
                    // The grid is private to the form; all rows are selected before marking.
                    var grid = (DataGridView)typeof(GroupDocForm).GetField("dataGridViewBand", Any).GetValue(group);
                    grid.SelectAll();
                    var answered = false;
                    // The confirmation is answered Yes, and the flag proves it was asked.
                    Answer<Form>(f => { f.DialogResult = DialogResult.Yes; answered = true; }, "MessageBoxForm");
                    typeof(GroupDocForm).GetMethod("MenuItemMarkToRemove_Click", Any).Invoke(group, new object[] { null, EventArgs.Empty });
                    Assert.True(answered);
                }
            }
            // After the form closes every document of the group is archived.
            Assert.All(TreeViewFactory.GetDocumentsByIds(docs.Keys.ToList()), d => Assert.True(d.IsArchive));
        }

        [Fact]
        public void Search_FindsAnUploadedDocumentByItsTextItsFileNameAndItsRequisites()
        {
            var docs = Upload(Organization("7701000017"), Folder(("invoice-17.txt", "Счет на оплату, аквамарин")));

            // The text search uses the Like mode over the recognised text.
            var byText = Find(new Search { MediaInnerText = "аквамарин", MediaInnerTextType = FileTextSearchType.Like });
            var byName = Find(new Search { MediaFileName = "invoice-17" });
            // The requisites query matches the document by its name and the note the batch upload
            // leaves on it.
            var byRequisites = Find(new Search { DossierName = "invoice-17", DossierNote = "Пакетная загрузка" });

            // Assert.Single both checks that exactly one row came back and returns it.
            Assert.Equal(docs.Keys.Single(), Assert.Single(byText).DocFlowId);
            Assert.Equal(docs.Keys.Single(), Assert.Single(byName).DocFlowId);
            Assert.Equal(docs.Keys.Single(), Assert.Single(byRequisites).DocFlowId);
        }

        [Fact]
        public void Search_TwoSelectedFilesOfOneDocumentAreRemovedWithIt()
        {
            var id = Upload(Organization("7701000023"), Folder(("memo-23.txt", "Служебная записка"))).Keys.Single();
            new LoadScans(new ScanFlowFactory().GetScanFlow(id)).LoadingLonely(Path.Combine(Folder(("memo-23b.txt", "Приложение")), "memo-23b.txt"), false);
            // The prefix matches both files of the one document, so two rows come back.
            var rows = Find(new Search { MediaFileName = "memo-23" });
            Assert.Equal(2, rows.Count);
            using (var form = new FileFindForm())
            {
                form.Show();
                var source = Get<BindingSource>(form, "bindingSourceGrid");
                // Search results are bound through the form's own binding source and grid as the
                // search would show them.
                source.DataSource = rows.ToSortableBindingList();
                var grid = Get<DataGridView>(form, "dataGridViewDocs");
                grid.DataSource = source;
                grid.SelectAll();
                // The removal question is answered Yes, and the message that follows is answered
                // OK.
                Answer<Form>(f => { f.DialogResult = DialogResult.Yes; AnswerMessage(DialogResult.OK); }, "MessageBoxForm");
                Click(form, "removeDocument_Click");
            }
            // A removed document comes back from GetScanFlow as a row with Id 0.
            Assert.Equal(0, new ScanFlowFactory().GetScanFlow(id).Id);
        }

        [Fact]
        public void CryptoProWatch_ListsItsDocumentsOnceTheFirstCheckIsDone()
        {
            using (new UiQueue())
            using (var form = new RichmentWatchmanForm())
            {
                var rescued = false;
                // A form waiting for a signal that never comes is let go from here after 20 s.
                using (new System.Threading.Timer(_ => { rescued = true; (typeof(RichmentWatchmanForm).GetField("autoEvent", Any).GetValue(form) as System.Threading.AutoResetEvent)?.Set(); },
                    null, 20000, System.Threading.Timeout.Infinite))
                {
                    form.Show();
                    // The pump waits up to 30 seconds for the documents to be bound, longer than
                    // the rescue delay.
                    Pump(() => Get<BindingSource>(form, "BindingSourceDoc")?.DataSource != null, seconds: 30);
                }
                form.Close();
                Assert.False(rescued);
            }
        }

        [Fact]
        public void CryptoProWatch_ShowsTheDocumentsWhoseSignatureRunsOutSoon()
        {
            var id = Upload(Organization("7701000024"), Folder(("deed.txt", "Доверенность на получение груза"))).Keys.Single();
            using (var db = new SafeKeepEntities())
            {
                // A certificate ending in five days is linked to the new document, which makes its
                // signature one that runs out soon.
                var cert = db.Certificate.Add(new RalleRo.Data.Certificate { Thumbprint = "A1", SerialNumber = "01", Subject = "CN=Тест", DateFrom = DateTime.Today.AddYears(-1), DateTo = DateTime.Today.AddDays(5) });
                db.DocflowCertificate.Add(new DocflowCertificate { DocflowId = id, Certificate = cert });
                db.SaveChanges();
            }

            using (new UiQueue())
            using (var form = new RichmentWatchmanForm())
            {
                form.Show();
                var grid = Get<DataGridView>(form, "dataGridView");
                // The grid fills in the background; the pump waits for the first row.
                Pump(() => grid.Rows.Count > 0, seconds: 30);
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (r.DataBoundItem as DocReview)?.DocId == id);
                form.Close();
            }
        }

        [Fact]
        public void CryptoProWatch_ClosedWhileItLoadsLeavesNoFailureBehind()
        {
            Exception lost = null;
            // Unobserved task exceptions surface only when the task is collected, so the handler
            // is hooked before the form opens and unhooked in finally.
            EventHandler<UnobservedTaskExceptionEventArgs> seen = (s, e) => lost = e.Exception;
            TaskScheduler.UnobservedTaskException += seen;
            try
            {
                using (new UiQueue())
                using (var form = new RichmentWatchmanForm())
                {
                    form.Show();
                    // The form is closed as soon as its private timer exists, while loading is
                    // still under way.
                    Pump(() => typeof(RichmentWatchmanForm).GetField("_ownTimer", Any).GetValue(form) != null, seconds: 30);
                    form.Close();
                    // The loop is pumped after the close until the data is bound, so the
                    // background work finishes.
                    Pump(() => Get<BindingSource>(form, "BindingSourceDoc")?.DataSource != null, seconds: 30);
                }
                // Collecting and waiting for finalizers forces any abandoned faulted task to raise
                // its unobserved exception before the check.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Null(lost);
            }
            finally
            {
                TaskScheduler.UnobservedTaskException -= seen;
            }
        }

        [Fact]
        public void Inventory_ListsTheDocumentItsMainFileAndMissingSignatures()
        {
            var docs = Upload(Organization("7701000018"), Folder(("contract.txt", "Договор поставки")));
            var review = TreeViewFactory.GetDocumentsByIds(docs.Keys.ToList()).Single();
            var inventory = new DocumentInventory();
            // The private method returns a tuple of an int and the records; the second item holds
            // the inventory rows of the one document.
            var records = ((int, List<InventoryRecord>))typeof(DocumentInventory).GetMethod("TypeDocDataXlsx", Any).Invoke(inventory, new object[] { review, 0 });
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            // The question raised when the workbook is written is answered No.
            Answer<Form>(f => f.DialogResult = DialogResult.No, "MessageBoxForm");
            // The records go in under key 0 with a title and the target path.
            typeof(DocumentInventory).GetMethod("CreateLandscapeBook", Any).Invoke(inventory,
                new object[] { new Dictionary<int, List<InventoryRecord>> { [0] = records.Item2 }, "тест", path });

            using (var book = new XLWorkbook(path))
            {
                var sheet = book.Worksheet(1);
                Assert.Equal(review.DocName, sheet.Cell("B3").GetString());
                Assert.Equal("Корректно: contract.txt", sheet.Cell("I3").GetString());
                Assert.Equal("1", sheet.Cell("G3").GetString());
            }
        }

        [Theory]
        [InlineData("Счет-фактура № 123/4 от 15 марта 2024 г. ИНН/КПП продавца 7701000019/770101001", "123/4", "2024-03-15", "Счет-фактура")]
        [InlineData("Акт сверки взаиморасчетов № 2 от 12 февраля 2024 г.", "2", "2024-02-12", "Акт сверки")]
        [InlineData("Приказ № 31", "31", null, null)]
        [InlineData("Документ без реквизитов", null, null, null)]
        public void Upload_RecognisesTypeNumberAndDateInTheText(string text, string number, string date, string type)
        {
            // For the first case the text gives number 123/4, date 15 March 2024 and the invoice
            // type; the third yields only the number 31; the fourth yields nothing.
            var info = UploadFileHelper.DocumentInfo(0, text);
            Assert.Equal(number, info.DocNumber);
            Assert.Equal(date == null ? (DateTime?)null : DateTime.Parse(date), info.DocDate);
            // The recognised type id is turned into its name through the type list, and an id not
            // in the list gives null.
            Assert.Equal(type, new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().FirstOrDefault(t => t.Id == info.DocTypeId)?.Name);
        }
    }
}
