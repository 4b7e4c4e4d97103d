using System;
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

namespace QuasaNex.Tests
{
    /// <summary>
    /// The Diadoc stand-in's store of tests/Diadoc.Tests (organizations A, B, C; employees of A) copied into a temporary
    /// folder, and a sign-in of organization A by the test certificate with a client id (the overload that takes one;
    /// without it the licence check refuses the connection).
    /// </summary>
    public sealed class DiadocStoreFixture
    {
        public const string BoxA = "aaaa@diadoc.ru", BoxB = "bbbb@diadoc.ru";
        private static readonly string Source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "Diadoc.Tests"));
        public readonly string Root = Path.Combine(Path.GetTempPath(), "diadoc-main-tests-" + Guid.NewGuid().ToString("N"));

        public DiadocStoreFixture()
        {
            var cert = new X509Certificate2(Path.Combine(Source, "data", "signer.cer"));
            Directory.CreateDirectory(Path.Combine(Root, "keys"));
            foreach (var file in Directory.GetFiles(Path.Combine(Source, "store")))
                File.Copy(file, Path.Combine(Root, Path.GetFileName(file)));
            File.Copy(Path.Combine(Source, "data", "signer.pfx"), Path.Combine(Root, "keys", cert.Thumbprint + ".pfx"));
            Environment.SetEnvironmentVariable("DIADOC_STUB_STORE", Root);
            var builder = new ContainerBuilder();
            builder.RegisterModule<RalleRoActionModule>();
            builder.RegisterModule<DiadocApiActionModule>();
            builder.RegisterModule<DiadocSenderModule>();
            builder.RegisterType<TagDocumentService>().As<ITagDocumentService>();
            ServiceLocator.SetContainer(builder);
            Assert.True(DiadocInstance.CurrentApi.InitApi(cert, "test-client-id"));
        }

        /// <summary>A plain document sent by A to B; returns it as box A lists it.</summary>
        public Document Send(string fileName)
        {
            var path = Path.Combine(Root, fileName);
            File.WriteAllText(path, "Текст " + fileName);
            var cmd = new TransferCommand();
            var message = new MessageToPost { FromBoxId = BoxA, ToBoxId = BoxB };
            message.NonformalizedDocuments.Add(cmd.CreateNonFormalizeAttachment(new FileInfo(path)));
            Assert.NotNull(cmd.PostMessage(message));
            return new DocumentCommand().GetDocuments(BoxA, "Any.Outbound").Single(d => d.FileName == fileName);
        }

        public static string Url(Document d) => $"https://diadoc.kontur.ru/{BoxA}/Document/Show?letterId={d.MessageId}&documentId={d.EntityId}";

        public static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>Pumps messages until done() or the time is out, closing each message box with this caption.</summary>
        public static List<string> Pump(Func<bool> done, string caption = null, int seconds = 60)
        {
            var texts = new List<string>();
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => caption != null && f.Text == caption).ToList())
                {
                    texts.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
                    box.Close();
                }
                System.Threading.Thread.Sleep(20);
            }
            return texts;
        }
    }

    [Collection("main")]
    public class DiadocTests : IClassFixture<DiadocStoreFixture>
    {
        private readonly DiadocStoreFixture fx;
        public DiadocTests(DiadocStoreFixture fx) => this.fx = fx;

        private static DiadocView Flow(Document d) => new DiadocFlowFactory().GetDiadocFlowList(0).SingleOrDefault(f => f.DiadocEntityId == d.EntityId);

        [Fact]
        public void DownloadByLink_StoresTheDocumentWithItsFiles_AndASecondLoadUpdatesIt()
        {
            var doc = fx.Send("акт сверки.txt");

            Assert.Contains("загружен", DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc)));
            var flow = Flow(doc);
            Assert.Equal(("ООО Альфа", "ООО Бета", "Исходящий"), (flow.Organization, flow.CounterAgent, flow.DirectionRus));
            Assert.True(flow.FileCount > 1);
            Assert.Contains("обновлен", DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc)));
            Assert.Equal(flow.FlowId, Flow(doc).FlowId);
            Assert.StartsWith("Ссылка не", DiadocDownloadSingleDoc.LoadDiadocDocument("https://example.org/x"));
        }

        [Fact]
        public void StateCheck_RefetchesTheFilesOfADocumentStoredWithoutThem()
        {
            var doc = fx.Send("счёт без архива.txt");
            DiadocDownloadSingleDoc.LoadDiadocDocument(DiadocStoreFixture.Url(doc));
            var id = Flow(doc).FlowId;
            new DiadocFlowFactory().DiadocMediaRewrite(id, new QuasaNex.Domain.Items.Media.MediaList());
            Assert.Contains(id, new DiadocFlowFactory().ExamineComplectFiles());

            using (var form = new CompleteDocuments())
            {
                form.Show();
                var run = form.Controls.Find("buttonRun", true).Single();
                ((Button)run).PerformClick();
                var shown = new List<string>();
                using (var timer = new Timer { Interval = 200 })
                {
                    // The closing message box runs its own loop: the timer closes it from there.
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(f => { shown.Add(f.Text); f.Close(); });
                    timer.Start();
                    DiadocStoreFixture.Pump(() => shown.Count > 0);
                }
                Assert.Equal("Обновление документов", shown.FirstOrDefault());
            }
            Assert.DoesNotContain(id, new DiadocFlowFactory().ExamineComplectFiles());
            Assert.True(Flow(doc).FileCount > 1);
        }

        [Fact]
        public void Registry_GathersTheDocumentsOfBothDirections()
        {
            var doc = fx.Send("реестр.txt");
            using (var form = new DiadocDocRegistry())
            {
                form.Show();
                DiadocStoreFixture.Find<Button>(form, "buttonGetDocs").PerformClick();
                DiadocStoreFixture.Pump(() => DiadocStoreFixture.Find<Button>(form, "buttonRegistry").Enabled, null, 120);
                Assert.Contains(form.PumpDocs, p => p.doc.EntityId == doc.EntityId && p.org.Inn == "7700000001");
            }
        }

        [Fact]
        public async Task WatcherPass_ReadsTheNewEvents_AndStopsAtTheLicence()
        {
            var duty = new WatcherDuty();
            Assert.Equal("", duty.StartDuty(new List<(string, string, string)> { (DiadocStoreFixture.BoxA, "ООО Альфа", "7700000001") }));
            var before = duty.InWatchig.Single().LastTime;
            var doc = fx.Send("мониторинг.txt");

            await (Task)typeof(WatcherDuty).GetMethod("WatchTheCloud", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(duty, null);
            duty.StopDuty();

            var box = duty.InWatchig.Single();
            Assert.True(box.LastTime > before);
            Assert.Equal(0, box.Added);
            Assert.Null(Flow(doc));
        }

        [Fact]
        public void KonturExtern_RowsOfTheServicePageAreStored()
        {
            // The page's files carry no content, so text recognition (on by default) is turned off for the load.
            QuasaNex.Core.LocalSettings.Instance.RecognizeBmpText = false;
            try { new KonturExternDocument().Load(); }
            finally { QuasaNex.Core.LocalSettings.Instance.RecognizeBmpText = true; }

            var rows = new KonturExternDocument().GetExternDocument();
            Assert.Contains(rows, r => r.DocumentName == "Налоговая декларация по налогу на добавленную стоимость");
        }

        [Fact]
        public void KonturExtern_TheReportFileIsTheRootAndGivesTheKnd()
        {
            var guid = Guid.NewGuid();
            var row = new ExternRow { Guid = guid, Name = "НДС" };
            row.ExternFLowFiles.Add(new ExternFLowFileRow { FileName = "report.sig", FileType = "urn:document:fns534-report", FileFormat = "signature" });
            row.ExternFLowFiles.Add(new ExternFLowFileRow { FileName = "report.xml", FileType = "urn:document:fns534-report", FileFormat = "xml",
                Blob = System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><Файл><Документ КНД=\"1151001\"/></Файл>") });

            new KonturExternDocument().AddExternDocument(row);

            Assert.Equal((false, true), (row.ExternFLowFiles[0].Root, row.ExternFLowFiles[1].Root));
            var stored = new KonturExternDocument().GetExternDocument(guid).Single();
            Assert.Equal(("1151001", "ФНС"), (stored.Knd, row.Type));
        }
    }
}
