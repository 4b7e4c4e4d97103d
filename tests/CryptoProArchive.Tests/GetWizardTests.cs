/*
 * Runs the batch get wizard end to end. A document and its media are saved to the database, the
 * file and its signature are sent to the archive, and the pairing of both is recorded.
 * GetWithWizard is then given only the database id, and the signature it stores is read back by
 * the archive id. GetWithWizard returns only after the form closes, so a WinForms timer ticking on
 * the same message loop presses the wizard's buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using QuasaNex.Domain.Items.CryptoProArchive;
using RalleRo.Data;
using RalleRo.Data.Factories.CryptoProArchive;
using RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using Xunit;

namespace CryptoProArchive.Tests
{
    [Collection("archive")]
    public class GetWizardTests
    {
        public GetWizardTests() => _ = ArchiveFixture.Server;

        [Fact]
        public async Task WizardStoresTheArchivedSignaturesOfASentDocument()
        {
            // A document whose file went to the archive with its signature, linked in the database.
            var file = new byte[] { 1, 2, 3 };
            var sign = new byte[] { 30, 31 };
            // The same Media object is used after SaveChanges, so its Id and InterMedia link carry
            // the keys the database assigned.
            var media = new Media { FileName = "Акт.pdf", contentType = ".pdf", stream = file, DocRoot = true, guides = Guid.NewGuid() };
            using (var db = DbContextBuilder.Build())
            {
                var org = new Subjects { Short_Name = "ООО \"Ромашка\"", Inn = "7701234567", Kpp = "770101001", Master = true };
                var doc = new ScanFlow { Name = "Акт сверки", LoadDate = DateTime.Now, Direction = "Inbound", Subjects = org, Subjects1 = org };
                doc.InterMedia.Add(new InterMedia { DocFlow = doc, Media = media });
                db.DocFlow.Add(doc);
                db.SaveChanges();
            }
            // Reading the document id through media.InterMedia relies on the context having fixed
            // up the link on save.
            var docId = media.InterMedia.Single().DocFlowId;
            var api = new CryptoProArchApi();
            Assert.True(api.ReadyForAuth());
            var (cpaId, sendError) = await api.SendContainer(new DocToSendToCpArch
            {
                StorageId = "main", SaveType = "Storage", ContainerName = "Акт сверки", FileName = media.FileName, FileContent = file,
                Signs = new Dictionary<string, byte[]> { { "Акт.pdf.sig", sign } }
            });
            Assert.Equal(string.Empty, sendError);
            // Records which archive container holds this document's media.
            new CryptoProArchFactory().CreateCpaDocFlow(new DocFlowCpArchLink { DocFlowId = docId, MediaId = media.Id, CpArchDocId = Guid.Parse(cpaId) });

            // The wizard as the document list opens it: Next to the connection settings, Next to get, then Done.
            var log = string.Empty;
            // After 30 seconds the tick closes the form, so a stuck step ends the call and the
            // assertions fail on the log.
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<GetWizardForm>().FirstOrDefault();
                if (form == null) return;
                var next = (Button)form.Controls.Find("buttonNext", true).Single();
                // The log is the text of the first RichTextBox anywhere in the form; when none is
                // shown, the text from the previous tick is kept.
                log = All(form).OfType<RichTextBox>().Select(r => r.Text).FirstOrDefault() ?? log;
                // Next is pressed only when enabled. On the getting step it waits until the log
                // reports that the load is complete; on other steps it advances at once.
                if (DateTime.Now > deadline) form.Close();
                else if (next.Enabled && (form.CurrentStep != GetWizardStep.GettingProcess || log.Contains("Загрузка завершена"))) next.PerformClick();
            };
            timer.Start();
            new CpArchBatchService().GetWithWizard(new List<long> { docId });
            timer.Stop();

            // The summary line must count one successful document.
            Assert.Contains("Успешно:   \t1", log);
            var stored = new CryptoProArchFactory().FetchCpArchSigns(Guid.Parse(cpaId)).Single();
            Assert.Equal("Акт.pdf.sig", stored.FileName);
            Assert.Equal(sign, stored.FileData);
        }

        /// <summary>
        /// Lists all descendants depth first, each control before its own children.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }
}
