using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ClosedXML.Excel;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.FindFile;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.DossierForms;
using QuasaNex.Forms.DossierForms.Upload;
using QuasaNex.Forms.Reports.DocInventory;
using QuasaNex.Load;
using RalleRo.Data;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFindFile;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.TreeView;
using Xunit;

namespace QuasaNex.Tests
{
    /// <summary>Documents: upload from folders, the search, the inventory report, on the test database.</summary>
    [Collection("main")]
    public class DocumentsTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static string Folder(params (string name, string text)[] files)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "docs-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (var (name, text) in files) File.WriteAllText(Path.Combine(dir, name), text);
            return dir;
        }

        static int Organization(string inn) => new SubjectFactory().GetSubjectRow(inn, "770101001", false)?.Id
            ?? new SubjectFactory().AddSubject(new SubjectRow { Inn = inn, Kpp = "770101001", ShortName = "Орг " + inn, FullName = "ООО Орг " + inn, Master = true });

        static int DocTypeId
        {
            get
            {
                var type = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().FirstOrDefault(t => t.Alias == "31");
                if (type != null) return type.Id;
                using (var db = new SafeKeepEntities())
                {
                    var row = db.DocTypesGeneral.Add(new DocTypesGeneral { Name = "Прочие", Alias = "31", TypeCode = 31 });
                    db.SaveChanges();
                    return row.Id;
                }
            }
        }

        /// <summary>Files of a folder uploaded as the upload form does it: one document each, with the file's text.</summary>
        static Dictionary<long, FileInfo> Upload(int orgId, string dir)
        {
            LocalSettings.Instance.RecognizeBmpText = true;
            var load = new LoadScans();
            var files = Directory.GetFiles(dir).Select(f => new FileToLoad { FullPath = f, ToLoad = true }).ToList();
            var (_, success) = load.LoadingAsync(null, files, orgId, null, ScanDocumentType.DiscDocument, DocTypeId, ScanDocumentDirection.Inbound).Result;
            Assert.Equal(files.Count, success);
            return load.DictFiles;
        }

        [Fact]
        public void Upload_EachFileOfTheFolderBecomesADocumentOfTheOrganizationWithItsText()
        {
            var orgId = Organization("7701000015");
            var dir = Folder(("act.txt", "Акт сверки взаиморасчетов № 15-А, киноварь"), ("letter.txt", "Письмо о поставке, малахит"));
            var docs = Upload(orgId, dir);

            Assert.Equal(2, docs.Count);
            var media = docs.Keys.SelectMany(id => new MediaFactory().FetchMediaListDossier(id)).ToList();
            Assert.Contains(media, m => m.FileName == "act.txt" && m.InnerText.Contains("киноварь") && m.DocRoot);
            Assert.All(TreeViewFactory.GetDocumentsByIds(docs.Keys.ToList()), d => Assert.Equal(orgId, d.OrgId));
        }

        [Fact]
        public void Search_FindsAnUploadedDocumentByItsTextAndByItsFileName()
        {
            var docs = Upload(Organization("7701000017"), Folder(("invoice-17.txt", "Счет на оплату, аквамарин")));

            var byText = new FindFileFactory(new Search { MediaInnerText = "аквамарин", MediaInnerTextType = FileTextSearchType.Like }).FindMe();
            var byName = new FindFileFactory(new Search { MediaFileName = "invoice-17" }).FindMe();

            Assert.Equal(docs.Keys.Single(), Assert.Single(byText).DocFlowId);
            Assert.Equal(docs.Keys.Single(), Assert.Single(byName).DocFlowId);
        }

        [Fact]
        public void Inventory_ListsTheDocumentItsMainFileAndMissingSignatures()
        {
            var docs = Upload(Organization("7701000018"), Folder(("contract.txt", "Договор поставки")));
            var review = TreeViewFactory.GetDocumentsByIds(docs.Keys.ToList()).Single();
            var inventory = new DocumentInventory();
            var records = ((int, List<InventoryRecord>))typeof(DocumentInventory).GetMethod("TypeDocDataXlsx", Any).Invoke(inventory, new object[] { review, 0 });
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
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
        [InlineData("Счет-фактура № 123/4 от 15 марта 2024 г. ИНН/КПП продавца 7701000019/770101001", "123/4", "2024-03-15")]
        [InlineData("Документ без реквизитов", null, null)]
        public void Upload_RecognisesNumberAndDateInTheText(string text, string number, string date)
        {
            var info = UploadFileHelper.DocumentInfo(0, text);
            Assert.Equal(number, info.DocNumber);
            Assert.Equal(date == null ? (DateTime?)null : DateTime.Parse(date), info.DocDate);
        }
    }
}
