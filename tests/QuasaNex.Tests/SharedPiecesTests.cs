/*
 * Exercises shared pieces of the program against the database and container set up by MainFixture.
 * A document band lists only the documents of a tree node chosen by organization, counteragent,
 * year and quarter. The program report is read back from its zip archive. Tags saved through
 * TagFactory are looked up through the ITagDocumentService resolved from ServiceLocator.
 * RemoveDocuments is given one stored id and one missing id. NewDocument and Entry are helpers
 * used by these tests.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using QuasaNex.DocumentOperation;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.UserControls;
using QuasaNex.Interface;
using QuasaNex.Services.AppReport;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Tag;
using Xunit;
using static QuasaNex.Tests.Ui;

namespace QuasaNex.Tests
{
    [Collection("main")]
    public class SharedPiecesTests
    {
        /// <summary>
        /// Stores one scan document with a single two-byte text file and returns the id given by
        /// SetScanFlow.
        /// </summary>
        static long NewDocument(string name)
        {
            var row = new ScanFlowRow { Name = name, DocDate = new DateTime(2024, 3, 15), DocNum = "17" };
            row.ListMedia.Add(new MediaRow { FileName = "act.txt", ContentType = ".txt", Stream = new byte[] { 1, 2 }, InnerText = "акт" });
            return new ScanFlowFactory().SetScanFlow(row);
        }

        static string Entry(string zip, string name)
        {
            // GetEntry returns null for a missing name, so a missing entry fails at Open.
            using (var archive = ZipFile.OpenRead(zip))
            using (var reader = new StreamReader(archive.GetEntry(name).Open()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void DocumentBand_ListsTheDocumentsOfItsTreeNode()
        {
            var subjects = new SubjectFactory();
            var org = subjects.AddSubject(new SubjectRow { Inn = "7707000019", Kpp = "770701001", ShortName = "ООО Лента", FullName = "ООО Лента", Master = true });
            int Counteragent(string inn) => subjects.AddSubject(new SubjectRow { Inn = inn, Kpp = "770801001", ShortName = "ООО " + inn, FullName = "ООО " + inn });
            var counteragent = Counteragent("7708000019");
            long Doc(string name, DateTime date, int other) => new ScanFlowFactory().SetScanFlow(new ScanFlowRow { Name = name, DocDate = date, OrganizationId = org, CounteragentId = other });
            // The node below covers quarter 2 of 2022, April to June. Only these two documents
            // fall inside it: 2022-07-01 is in quarter 3, and the 2022-05-05 document belongs to
            // another counteragent.
            var docs = new[] { Doc("Счёт 1", new DateTime(2022, 4, 5), counteragent), Doc("Акт 2", new DateTime(2022, 6, 30), counteragent) };
            Doc("Другой квартал", new DateTime(2022, 7, 1), counteragent);
            Doc("Другой контрагент", new DateTime(2022, 5, 5), Counteragent("7709000019"));

            using (new UiQueue())
            using (var form = new Form())
            {
                // ViewAll on the route, flow and state filters leaves only the tree node to decide
                // which documents are listed.
                var band = new DocumentBand(string.Empty, 0, new BandViewFilter { RouteFilter = { ViewAll = true }, FlowFilter = { ViewAll = true }, DocStateFilter = { ViewAll = true } }, new SavedPosition()) { Dock = DockStyle.Fill };
                form.Controls.Add(band);
                form.Show();
                band.Activate(new NavTreeContext { CurrNodeType = NavTreeNodeType.CounterAgent, OrgId = org.ToString(), CounteragentId = counteragent.ToString(), Year = "2022", Quarter = "2" });
                Pump(() => band.GetDocReview().Count > 0, seconds: 30);

                // Both id lists are sorted, so the order the band lists them in does not matter.
                Assert.Equal(docs.OrderBy(d => d), band.GetDocumentIds().OrderBy(d => d));
            }
        }

        [Fact]
        public void ProgramReport_IsAnArchiveOfTheReportAndTheConfiguration()
        {
            var zip = AppReportService.GetArchived(out var msg);

            // A null message means the archive was built.
            Assert.Null(msg);
            var report = Entry(zip, "report.txt");
            Assert.Contains("Клиентская часть, системная информация", report);
            Assert.Contains("Количество документов в БД", report);
            Assert.Contains("SafeKeepEntities", Entry(zip, "Client.config"));
        }

        [Fact]
        public void Tags_SavedOnADocumentAreFoundByTheTagService()
        {
            var docId = NewDocument("Счёт с тегами");
            var tags = new TagFactory();
            long Tag(string name, TagType type) => tags.SaveTagRef(new TagDocumentRefEdit { TagName = name, TagType = type });
            tags.SaveTagRel(new TagRelDocumentEdit { DocFlowId = docId, TagDocumentId = Tag("Проект", TagType.String), TypeOfTag = TagType.String, TagValue = "Северный склад" });
            tags.SaveTagRel(new TagRelDocumentEdit { DocFlowId = docId, TagDocumentId = Tag("Сумма", TagType.Decimal), TypeOfTag = TagType.Decimal, TagDecimalValue = 1250.5m });
            tags.SaveTagRel(new TagRelDocumentEdit { DocFlowId = docId, TagDocumentId = Tag("Срок", TagType.Timestamp), TypeOfTag = TagType.Timestamp, TagTimestampValue = new DateTime(2024, 5, 1) });

            var service = ServiceLocator.Container.Resolve<ITagDocumentService>();
            // The lower-case tag name and a part of the value still find the document, as the
            // assertion requires.
            Assert.Equal(new[] { docId }, service.DocsByTagValueString("проект", "склад"));
            Assert.Equal(new[] { docId }, service.DocsByTagValueDecimal("Сумма", 1250.5m));
            // The stored date 2024-05-01 is found when it is the start of the range but not when
            // it is the end.
            Assert.Equal(new[] { docId }, service.DocsByTagValueDateTimeBetween("Срок", new DateTime(2024, 5, 1), new DateTime(2024, 5, 2)));
            Assert.Empty(service.DocsByTagValueDateTimeBetween("Срок", new DateTime(2024, 4, 1), new DateTime(2024, 5, 1)));
        }

        [Fact]
        public void RemoveDocuments_RemovesTheStoredOnesAndCountsTheRest()
        {
            var docId = NewDocument("Акт на удаление");

            var result = new DocOperation().RemoveDocuments(new System.Collections.Generic.Dictionary<long, (FlowType, string)>
            {
                { docId, (FlowType.Scan, "Акт на удаление") }, { -5, (FlowType.Scan, "нет такого") }
            });

            // The message must begin with one removed document and one failure, in that order,
            // with no space after each period.
            Assert.StartsWith("Удалено документов: 1.Не удалось удалить: 1.", result);
            // Reading a removed id gives a row whose Id is 0.
            Assert.Equal(0L, new ScanFlowFactory().GetScanFlow(docId).Id);
        }
    }
}
