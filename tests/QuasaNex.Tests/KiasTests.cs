/*
 * Runs the KIAS forms on the shared test database: Kias1 fetching from a local KiasServer, the
 * document card, the setup form, the nomenclature entry form, and the deployment class reached by
 * reflection. Helpers set up the insurer with its claims department, documents saved through
 * FactoryKiasDocuments, and one-year nomenclature sections. The forms are worked through the Ui
 * helpers Get, Click, Call, Answer and AnswerMessage. Tests that point LocalSettings at a server
 * restore the saved address and mode in finally, and tests in the "main" collection run one at a
 * time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.DossierForms;
using QuasaNex.Forms.FormHelper;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.KIAS;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.KiasForm;
using QuasaNex.Forms.KiasForm.Card;
using RalleRo.Data.Factories.Department;
using RalleRo.Data;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Subject;
using Xunit;
using static QuasaNex.Tests.Ui;

namespace QuasaNex.Tests
{
    /// <summary>
    /// Documents received from KIAS: their list, their card, the connection settings and their entry
    /// into nomenclature sections, through the Kias forms on the test database. Each test uses its
    /// own document year, as the forms act on every KIAS document not yet in a section.
    /// </summary>
    [Collection("main")]
    public class KiasTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The department name NewDocument writes into each document and Insurer makes sure exists.
        /// </summary>
        const string Claims = "Управление урегулирования убытков";

        /// <summary>The insurer (its INN is in Constants.VelrolorInn) with the claims department KIAS documents go to.</summary>
        static int Insurer()
        {
            // The first INN in Constants.VelrolorInn; the subject is looked up among master
            // subjects and added only if missing, so repeated calls reuse it.
            var inn = Constants.VelrolorInn[0];
            var id = new SubjectFactory().GetMasterSubjectList().FirstOrDefault(s => s.Inn == inn)?.Id
                ?? new SubjectFactory().AddSubject(new SubjectRow { Inn = inn, Kpp = "770101001", ShortName = "Страховая компания", FullName = "АО Страховая компания", Master = true });
            // The factory adds the KIAS departments and document types, numbering the types after the ones there.
            using (var db = new SafeKeepEntities())
                if (!db.DocTypesGeneral.Any())
                {
                    db.DocTypesGeneral.Add(new DocTypesGeneral { Name = "Акт", FullName = "Акт", Alias = "1", TypeCode = 1, ViewOrder = 1 });
                    db.SaveChanges();
                }
            // Only the side effect of reading the property is wanted; the value is discarded.
            _ = FactoryKiasDocuments.ListKiasDocTypes;
            // The claims department is added once per insurer, then found by name on later calls.
            if (!new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { id }).Any(d => d.Name == Claims))
                new GeneralDepartmentFactory().SetDepartment(new GeneralDepart { Name = Claims, Alias = "УУУ", SubjectId = id });
            return id;
        }

        /// <summary>A document as Kias1 stores one received from KIAS: file and signature as Base64 text.</summary>
        static long NewDocument(string docNo, DateTime date, string docType = "Страховой акт")
        {
            // The insurer and department must exist before the saved document refers to them.
            Insurer();
            var doc = new KiasDocument { DocId = Guid.NewGuid(), DocNo = docNo, DocDate = date, DocCreateDate = date, DocSignDate = date, ActNo = "А-" + docNo,
                ActDate = date, DocType = docType, Dept = Claims, SubjectName = "Петров П.П.", FileName = docNo };
            // Both streams get the same Base64 text as UTF-8 bytes and are rewound so that saving
            // reads them from the start.
            foreach (var s in new[] { doc.Doc, doc.DocSign })
            {
                var b64 = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("Страховой акт " + docNo)));
                s.Write(b64, 0, b64.Length);
                s.Position = 0;
            }
            // The returned id is what the card and InSection take.
            return FactoryKiasDocuments.saveKiasDocument(doc);
        }

        /// <summary>
        /// The section covers the whole calendar year given, optionally tied to a department.
        /// </summary>
        static int NewSection(int orgId, string idx, string name, int year, int? depId = null) => new NomenclatureFactory().SetNomenclature(new NomenclatureRow
        {
            SubjectId = orgId, DepartamentId = depId, IndexNmc = idx, Name = name, BeginDate = new DateTime(year, 1, 1), EndDate = new DateTime(year, 12, 31)
        });

        static bool InSection(long flowId, int sectionId) => new NomenclatureFactory().GetNomenclatureList(flowId).Any(n => n.Id == sectionId);

        /// <summary>
        /// The folder of JSON documents for the server, three levels above the output folder.
        /// </summary>
        static readonly string Data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "Kias"));


        [Fact]
        public void List_LoadsTheNewDocumentsFromKiasFiltersThemAndOpensOneInItsCard()
        {
            // The form's day bounds are cut from the date's text as the Russian Windows it was written for prints it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            Insurer();
            // Copies go to a new folder each run, so the source files stay as they are.
            var store = Path.Combine(Path.GetTempPath(), "kias-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(store);
            foreach (var f in Directory.GetFiles(Data, "*.json")) File.Copy(f, Path.Combine(store, Path.GetFileName(f)));
            // Binding port 0 lets the system pick a free port, which is released before the server
            // takes it.
            var port = ((Func<int>)(() => { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); } }))();
            // Saved so finally can put back the test address and mode.
            var (test, mode) = (LocalSettings.Instance.Kias_Connect_String_Test, LocalSettings.Instance.Kias_Connect_Type_Test);
            // Column 1 names with the test prefix, sorted, so rows left by other tests do not
            // count.
            string[] Shown(Kias1 f) => Get<DataGridView>(f, "Grid_Docs").Rows.Cast<DataGridViewRow>()
                .Select(r => (string)r.Cells[1].Value).Where(n => n.StartsWith("КИАС-19")).OrderBy(n => n).ToArray();
            try
            {
                LocalSettings.Instance.Kias_Connect_String_Test = "http://localhost:" + port;
                LocalSettings.Instance.Kias_Connect_Type_Test = true;
                using (var server = new KiasService.KiasServer(store, port))
                using (var form = new Kias1())
                {
                    server.Start();
                    form.Show();
                    // Queued before the click, so the message box the fetch shows is answered with
                    // OK.
                    AnswerMessage(DialogResult.OK); // "Получено новых документов: 2."
                    Click(form, "btn_get_new_docs_Click");
                    // The third document's signature does not match its file: it is refused.
                    Assert.Equal(new[] { "КИАС-19-1.txt", "КИАС-19-2.txt" }, Shown(form));

                    // From is set later in the day than To, yet one document still shows, because
                    // only the day part bounds the range.
                    Get<DateTimePicker>(form, "date_from_create").Value = new DateTime(2019, 2, 11, 23, 0, 0);
                    Get<DateTimePicker>(form, "date_to_create").Value = new DateTime(2019, 2, 11, 0, 0, 0);
                    Get<CheckBox>(form, "chk_date_create").Checked = true;
                    Assert.Equal(new[] { "КИАС-19-1.txt" }, Shown(form));
                }
            }
            finally
            {
                (LocalSettings.Instance.Kias_Connect_String_Test, LocalSettings.Instance.Kias_Connect_Type_Test) = (test, mode);
            }

            // Read from the database after the form and server are disposed; the saved document
            // carries the FlowId the card opens by.
            var doc = FactoryKiasDocuments.getKiasDocuments().Single(d => d.DocNo == "КИАС-19-1.txt");
            string[] card = null;
            // Registered before ShowDocForm: the callback reads the number, type and file names
            // from the card and closes it so the call returns.
            Answer<KiasDocForm>(f => { card = new[] { Get<TextBox>(f, "tbDocNum").Text, Get<TextBox>(f, "tbKiasType").Text,
                string.Join(",", Get<BindingSource>(f, "mediaListBindingSource").Cast<MediaRow>().Select(m => m.FileName)) }; f.Close(); });
            ViewDocumentHelper.ShowDocForm(doc.FlowId, 100);
            // The number shown is the act number, and the media list holds the file followed by
            // its .sig.
            Assert.Equal(new[] { "А-1", "Страховой акт", "КИАС-19-1.txt,КИАС-19-1.txt.sig" }, card);
        }

        /// <summary>A document whose department text matched none of the insurer's departments opens with no department chosen.</summary>
        [Fact]
        public void Card_OpensForADocumentOfNoKnownDepartment()
        {
            var id = NewDocument("КИАС-16.pdf", new DateTime(2016, 5, 4));
            using (var db = new SafeKeepEntities())
            {
                // With DepartmentId cleared in the database, the card opens with no department to
                // select.
                db.KiasDocuments.Single(d => d.Id == id).DepartmentId = null;
                db.SaveChanges();
            }
            using (var card = new KiasDocForm(id))
                Assert.Null(Get<ComboBox>(card, "comboBoxDepart").SelectedItem);
        }

        [Fact]
        public void List_AFetchWithNothingNewLeavesTheFetchButtonEnabled()
        {
            // This folder is never created, so the server has no documents to give.
            var store = Path.Combine(Path.GetTempPath(), "kias-" + Guid.NewGuid().ToString("N"));
            var port = ((Func<int>)(() => { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); } }))();
            var (test, mode) = (LocalSettings.Instance.Kias_Connect_String_Test, LocalSettings.Instance.Kias_Connect_Type_Test);
            try
            {
                LocalSettings.Instance.Kias_Connect_String_Test = "http://localhost:" + port;
                LocalSettings.Instance.Kias_Connect_Type_Test = true;
                using (var server = new KiasService.KiasServer(store, port))
                using (var form = new Kias1())
                {
                    server.Start();
                    form.Show();
                    AnswerMessage(DialogResult.OK); // "Новых документов не найдено."
                    Click(form, "btn_get_new_docs_Click");
                    // After a fetch that found nothing, the fetch button must still be enabled.
                    Assert.True(Get<Button>(form, "btn_get").Enabled);
                }
            }
            finally
            {
                (LocalSettings.Instance.Kias_Connect_String_Test, LocalSettings.Instance.Kias_Connect_Type_Test) = (test, mode);
            }
        }

        [Fact]
        public void Settings_AreSavedAndTheListFormConnectsToTheTestAddress()
        {
            Insurer();
            // Kias_Setup is given the list form it belongs to.
            using (var list = new Kias1())
            using (var setup = new Kias_Setup(list))
            {
                setup.Show();
                Get<TextBox>(setup, "url_string_test").Text = "http://localhost:18094";
                Get<TextBox>(setup, "url_string_work").Text = "http://localhost:18095";
                // OK writes both addresses to LocalSettings.
                Click(setup, "btn_ok_Click");
            }
            Assert.Equal(("http://localhost:18094", "http://localhost:18095"),
                (LocalSettings.Instance.Kias_Connect_String_Test, LocalSettings.Instance.Kias_Connect_String_Work));

            // With test mode on, a new list form takes the test address into its private ip_adres
            // field.
            LocalSettings.Instance.Kias_Connect_Type_Test = true;
            using (var list = new Kias1())
                Assert.Equal("http://localhost:18094", Get<string>(list, "ip_adres"));
            LocalSettings.Instance.Kias_Connect_Type_Test = false;
        }

        [Fact]
        public void Entry_PutsTheDocumentsIntoTheInsuranceActsSectionOfTheirYear()
        {
            var orgId = Insurer();
            // The claims department's id, so the section belongs to the department as well as the
            // insurer.
            var depId = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { orgId }).First(d => d.Name == Claims).Id;
            // A section for the document's year only.
            var acts = NewSection(orgId, "13-02", "Страховые акты", 2022, depId);
            var doc = NewDocument("КИАС-22.pdf", new DateTime(2022, 4, 5));

            using (var form = new NomencEntryForm())
            {
                form.Show();
                Assert.True(Get<Button>(form, "buttonAct").Enabled);
                // The act button puts each KIAS document not yet in a section into its year's
                // section, and the label counts one here.
                Click(form, "buttonAct_Click");
                Assert.Contains("2022 года Страховые акты включены документы количеством: 1", Get<Label>(form, "labelInfo").Text);
            }
            Assert.True(InSection(doc, acts));
        }

        [Fact]
        public void Deployment_FilesEachDocumentByItsTypesIndexAndYearAndLeavesUnknownTypesOut()
        {
            var orgId = Insurer();
            // Two years share one index, so the document has to be placed by its year too.
            var statements = NewSection(orgId, "12-06", "Банковские выписки", 2021);
            NewSection(orgId, "12-06", "Банковские выписки", 2020);
            var statement = NewDocument("КИАС-21-1.pdf", new DateTime(2021, 3, 1), "Банковская выписка");
            // A type with no matching section is expected to stay out of every section.
            var unknown = NewDocument("КИАС-21-2.pdf", new DateTime(2021, 3, 2), "Справка");

            // Created by type name through reflection, with non-public constructors allowed, and
            // Deploy is called through Call.
            var deployment = Activator.CreateInstance(typeof(NomencEntryForm).Assembly.GetType("QuasaNex.Forms.KiasForm.Card.KiasDocDeployment"), true);
            var report = (string)Call(deployment, "Deploy");

            Assert.True(InSection(statement, statements));
            Assert.Empty(new NomenclatureFactory().GetNomenclatureList(unknown));
            // The report counts one document for that year.
            Assert.Contains("В разделы номенклатуры дел 2021 года включены 1 документ.", report);
        }
    }
}
