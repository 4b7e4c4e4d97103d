/*
 * Checks the collation of Diadoc registries, purchase and sales books (from Excel or XML) and
 * protocols against the archive database. ArchiveFixture recreates the database with two inbound
 * flows (invoice 15 with sums, and act 16) and a portfolio scheme that lists both of them.
 * ArchiveCollationTests runs the real readers and executors on files that Xl makes, then reads
 * back the exported workbooks. CollationRulesTests gives rows straight to a BookExcecutor
 * subclass. Xl.Ru changes the thread culture and does not restore it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DiadocCollation;
using DiadocCollation.ExcelExchange;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using QuasaNex.Domain.Items.Diadoc;
using RalleRo.Data;
using RalleRo.Data.Factories.TreeView;
using Xunit;

// Workbooks made by the tests, in the forms the readers expect, and the archive they are collated with.
static class Xl
{
    // Each row: (column, value) pairs; strings go to the shared string table, numbers are written as numbers.
    public static string Make(string sheet, params (string c, object v)[][] rows)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
        using (var doc = SpreadsheetDocument.Create(path, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
        {
            var wb = doc.AddWorkbookPart();
            wb.Workbook = new Workbook(new Sheets());
            var sst = wb.AddNewPart<SharedStringTablePart>();
            sst.SharedStringTable = new SharedStringTable();
            var ws = wb.AddNewPart<WorksheetPart>();
            var data = new SheetData();
            ws.Worksheet = new Worksheet(data);
            // Row numbers start at 1, so cell references read like "C1".
            uint n = 0;
            foreach (var row in rows)
            {
                var r = new Row { RowIndex = ++n };
                foreach (var (c, v) in row)
                {
                    // Every value is first written as invariant text, so 1200.5 becomes "1200.5"
                    // whatever the culture.
                    var cell = r.AppendChild(new Cell { CellReference = c + n, CellValue = new CellValue(Convert.ToString(v, CultureInfo.InvariantCulture)) });
                    if (!(v is string s)) continue;
                    // The new string's index is the table count minus one; for example, the first
                    // string becomes "0".
                    sst.SharedStringTable.AppendChild(new SharedStringItem(new Text(s)));
                    (cell.DataType, cell.CellValue) = (CellValues.SharedString, new CellValue((sst.SharedStringTable.ChildElements.Count - 1).ToString()));
                }
                data.Append(r);
            }
            // The sheet is linked to its worksheet part through the part's relationship id.
            wb.Workbook.Sheets.Append(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = sheet });
        }
        return path;
    }

    /// <summary>
    /// Gives consecutive column letters by adding the index to the first letter: Cols("C", x, y) is
    /// [("C", x), ("D", y)]. Only single letters are handled.
    /// </summary>
    public static (string c, object v)[] Cols(string first, params object[] values) =>
        values.Select((v, i) => (((char)(first[0] + i)).ToString(), v)).ToArray();

    // Text of every row of the first sheet of an exported workbook; the file is removed.
    public static List<string[]> ReadAndDelete(string path)
    {
        try
        {
            // Each row's cells are read as text by the extractor's stringValueOfCell.
            using (var x = new ExcelDataExtractor(path))
                return x.sheetNamesRowCells.First().Value.Select(r => r.Select(x.stringValueOfCell).ToArray()).ToList();
        }
        finally { File.Delete(path); }
    }

    /// <summary>
    /// Sets ru-RU for the current thread only and leaves it in place.
    /// </summary>
    public static void Ru() => Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
}

public class ArchiveFixture
{
    /// <summary>
    /// The flows' database ids, known only after SaveChanges.
    /// </summary>
    public readonly long F1, F2;
    public readonly int SchemeId;
    public readonly string Scheme;
    public const string G1 = "8667a42d-4ef8-4e46-b0d5-954390b5ce9c", G2 = "e26d6433-9870-462e-a8ad-a778b410d671";
    /// <summary>
    /// Puts the GUID into the documentId parameter; registry rows carrying Url(G1) are expected to
    /// pair with F1.
    /// </summary>
    public static string Url(string g) => "https://diadoc.kontur.ru/00000000-0000-0000-0000-000000000000/Document/Show?letterId=1933f6ab-94a5-4fdf-812c-701f8b3db74b&documentId=" + g;

    public ArchiveFixture()
    {
        using (var db = DbContextBuilder.Build())
        {
            // Deleting the database first means each run starts with exactly these records.
            if (db.Database.Exists()) db.Database.Delete();
            var our = db.Subjects.Add(new Subjects { Short_Name = "ООО Наша", Full_Name = "ООО Наша", Inn = "7700000001", Kpp = "770001001", Master = true });
            var seller = db.Subjects.Add(new Subjects { Short_Name = "ООО Продавец", Full_Name = "ООО Продавец", Inn = "7701234567", Kpp = "770101001" });
            // Invoice 15 of 15.02 keeps its total 1200.50 and VAT 200.08 as metadata strings; act
            // 16 of 20.02 has no sums.
            var f1 = new DiadocFlow { FlowType = 1, Subjects = our, Subjects1 = seller, Direction = "Inbound", PathURL = Url(G1), SendTimestamp = new DateTime(2024, 2, 15, 10, 0, 0), LoadDate = new DateTime(2024, 2, 16), Title = "Счет-фактура №15 от 15.02.24", Type = "Invoice", StatusRus = "Подписан", DocumentNumber = "15", DocumentDate = "15.02.2024" };
            f1.DiadocFlowMetadata.Add(new DiadocFlowMetadata { Kind = "Invoice", Kay = "TotalSum", Value = "1200.50" });
            f1.DiadocFlowMetadata.Add(new DiadocFlowMetadata { Kind = "Invoice", Kay = "TotalVat", Value = "200.08" });
            var f2 = new DiadocFlow { FlowType = 1, Subjects = our, Subjects1 = seller, Direction = "Inbound", PathURL = Url(G2), SendTimestamp = new DateTime(2024, 2, 20, 9, 0, 0), LoadDate = new DateTime(2024, 2, 20), Title = "Акт №16 от 20.02.24", Type = "AcceptanceCertificate", StatusRus = "Подписан", DocumentNumber = "16", DocumentDate = "20.02.2024" };
            db.DocFlow.Add(f1);
            db.DocFlow.Add(f2);
            // Saved first because the scheme needs the flows' ids.
            db.SaveChanges();
            Scheme = $"<Root><File>{f1.Id}</File><File>{f2.Id}</File></Root>";
            var scheme = db.SetScheme.Add(new SetScheme { Name = "Портфель", Scheme = Scheme, MasterId = our.Id, LastDate = DateTime.Now });
            db.SaveChanges();
            (F1, F2, SchemeId) = (f1.Id, f2.Id, scheme.Id);
        }
    }
}

public class ArchiveCollationTests : IClassFixture<ArchiveFixture>
{
    readonly ArchiveFixture a;
    public ArchiveCollationTests(ArchiveFixture a) { this.a = a; }

    [Fact]
    public void Diadoc_registry_is_collated_with_the_archive_and_exported()
    {
        // Under a header row there are three rows: G1 (in the archive), an unknown GUID dated
        // 21.02 written as an OLE Automation number, and a row dated 10.01, outside the February
        // period. The expected result is F1 paired plus one unmatched row; the January row is
        // dropped.
        var file = Xl.Make("Входящие",
            Xl.Cols("C", "Организация", "Документ"),
            new[] { ("C", (object)"ООО Продавец"), ("D", "Счет-фактура №15 от 15.02.24"), ("M", "15.02.2024 10:00:00"), ("N", "Подписан"), ("T", ArchiveFixture.Url(ArchiveFixture.G1)) },
            new[] { ("C", (object)"ООО Продавец"), ("D", "Счет №17 от 21.02.24"), ("M", new DateTime(2024, 2, 21, 12, 0, 0).ToOADate()), ("N", "Подписан"), ("T", ArchiveFixture.Url("b443869e-e80a-419b-8722-aa7fc8387f52")) },
            new[] { ("C", (object)"ООО Продавец"), ("D", "Акт №1 от 10.01.24"), ("M", "10.01.2024 09:00:00"), ("N", "Подписан"), ("T", ArchiveFixture.Url("37d842ed-fa96-4463-bdd7-c099eef94d8a")) });
        var sheets = DiadocExcelReaderNew.extractSheetsData(file);
        File.Delete(file);
        var executor = new ExecDiadocArxiv(new CollationArgs
        {
            dt1 = new DateTime(2024, 2, 1), dt2 = new DateTime(2024, 2, 29), Direction = DocumentRoute.Inbox,
            sheetDescriptors = new[] { new sheetDescriptor { Name = "Входящие", startRowNo = 1 } }, dictSheetsData = sheets
        });

        var rows = executor.execute();

        // "Счет -фактура" is the archive type text exactly as the code gives it.
        Assert.Equal(new[] { (a.F1, "Счет-фактура №15 от 15.02.24", "Счет -фактура"), (-1L, "", "") }, rows.Select(r => (r.FlowId, r.arxDoc, r.arxType)));
        Assert.Equal("ООО Наша", executor.findOrganizationNameByFlowId(a.F1));
        var name = "Входящие_" + Guid.NewGuid().ToString("N");
        // Seven widths and seven captions, one for each exported column.
        var written = Xl.ReadAndDelete(new XlDiadokWriter(name, new uint[] { 30, 50, 30, 30, 50, 30, 20 }, new[] { "Организация", "Документ", "Статус", "Арх. организация", "Арх. документ", "Тип", "Загружен" },
            rows.Select(r => (IList<string>)new List<string> { r.Org, r.Doc, r.Status, r.arxOrg, r.arxDoc, r.arxType, r.arxStrLoadDate }).ToList()).Execute("Входящие"));
        // One header row plus the two collated rows.
        Assert.Equal(3, written.Count);
        Assert.Equal(new[] { "ООО Продавец", "Счет-фактура №15 от 15.02.24", "Подписан", "ООО Продавец", "Счет-фактура №15 от 15.02.24", "Счет -фактура" }, written[1].Take(6));
    }

    [Fact]
    public void Purchase_book_is_collated_with_the_portfolio_and_exported()
    {
        Xl.Ru();
        // A title row, 16 numbered header cells, then data rows. Column C holds "number date",
        // split at ' ', and column J holds "INN/KPP", split at '/'.
        var file = Xl.Make("Книга покупок",
            new[] { ("A", (object)"Книга покупок") },
            Xl.Cols("A", Enumerable.Range(1, 16).Select(i => (object)i.ToString()).ToArray()),
            new[] { ("C", (object)"15 15.02.2024"), ("I", "ООО Продавец"), ("J", "7701234567/770101001"), ("O", 1200.5), ("P", 200.08) },
            new[] { ("C", (object)"17 21.02.2024"), ("I", "ООО Продавец"), ("J", "7701234567/770101001"), ("O", 600), ("P", 100) },
            new[] { ("C", (object)"18 22.02.2024"), ("I", "ООО Другой") });
        var exec = new ExcelExecutor(new BookCollationArgs { FileName = file, splitterDateNo = ' ', splitterInnKpp = '/', xmlScheme = a.Scheme, schemeID = a.SchemeId });
        // The workbook's only sheet is made the active one.
        exec.activeSheetName = exec.AllXlSheets.Single();

        var rows = exec.getBooks(new BookExcecutor.BooksCriteria { byINN = true, byDate = true, byNo = true });
        File.Delete(file);

        Assert.Equal(BookType.Покупки, exec.SelectedPair.Key.BookType);
        // Book rows 15 and 17, archive documents F1 and F2, and one pair (15 with F1).
        Assert.Equal((2, 2, 1), (exec.xlCount, exec.arxCount, exec.Collated));
        // The result holds the pair, F2 found only in the archive, and 17 found only in the book.
        Assert.Equal(new[] { ("15", "15", 1200.5m), ("", "16", (decimal?)null), ("17", "", 600m) }, rows.Select(r => (r.DocNo, r.arxDocNo, r.SumAll)));
        Assert.Equal(a.F1, rows[0].arxDocId);
        var written = Xl.ReadAndDelete(new XlBookWriter("Книга покупок_" + Guid.NewGuid().ToString("N"), new XlTaskBookCollation
        {
            colCaptions = Enumerable.Range(1, 14).Select(i => "К" + i).ToList(), colWidths = Enumerable.Repeat(17u, 14).ToList(), DataRows = rows
        }).Execute("Книга покупок"));
        // The book's organization, INN, KPP, number, date and sums come first, then the archive's;
        // the stored "1200.50" is shown as "1200.5".
        Assert.Equal(new[] { "ООО Продавец", "7701234567", "770101001", "15", "15.02.2024", "1200.5", "200.08", "1200.5", "200.08", "ООО Продавец", "7701234567", "770101001", "15", "15.02.2024" }, written[1]);
    }

    [Fact]
    public void Sales_book_xml_is_collated_with_the_portfolio()
    {
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        // A sales book (КНД 1115103) with a single invoice, number 16 dated 20.02, which matches
        // F2's number and date.
        File.WriteAllText(file, "<Файл><Документ КНД=\"1115103\"><СвПродаж НомСчФ=\"16\" ДатаСчФ=\"20.02.2024\" НаимОрг=\"ООО Продавец\" ИННЮЛ=\"7701234567\" КПП=\"770101001\"/></Документ></Файл>");
        var exec = new XmlExecutor(new BookCollationArgs { FileName = file, xmlScheme = a.Scheme, schemeID = a.SchemeId });

        var rows = exec.getBooks(new BookExcecutor.BooksCriteria { byINN = true, byDate = true, byNo = true, byKPP = true });
        File.Delete(file);

        Assert.Equal(BookType.Продажи, exec.SelectedPair.Key.BookType);
        Assert.Equal(new[] { ("", "15"), ("16", "16") }, rows.Select(r => (r.DocNo, r.arxDocNo)));
        Assert.Equal(1, exec.Collated);
    }
}

public class CollationRulesTests
{
    // The collation over given book rows and archive documents, as getBooks sees them.
    class Books : BookExcecutor
    {
        readonly IList<BookProperties> book;
        public Books(IList<BookProperties> book, IList<DiadocInvoiceProps> arx) : base(new BookCollationArgs()) { this.book = book; _arxD = arx; }
        protected override Dictionary<BookDescriptor, IList<BookProperties>> getExternalData() =>
            new Dictionary<BookDescriptor, IList<BookProperties>> { { new BookDescriptor("Книга", BookType.btBuy), book } };
    }

    [Theory]
    [InlineData(true, false, false, 2, 0)]  // dates differ: no pair
    [InlineData(false, false, false, 1, 1)] // date off: paired, KPP not compared
    [InlineData(false, true, false, 2, 0)]  // KPP on: KPPs differ
    [InlineData(false, false, true, 0, 0)]  // only unmatched rows are shown, and counted
    public void Switched_off_criteria_do_not_keep_documents_apart(bool byDate, bool byKpp, bool noMatchOnly, int count, int collated)
    {
        // Same INN and number; the KPP ends in 001 against 002, and the date is 15.02 against
        // 16.02.
        var exec = new Books(new[] { new BookProperties { Org = "ООО Продавец", Inn = "7701234567", Kpp = "770101001", DocNo = "15", DocDate = new DateTime(2024, 2, 15) } },
            new[] { new DiadocInvoiceProps { Id = 1, Inn = "7701234567", Kpp = "770101002", DocumentNumber = "15", DocumentDate = new DateTime(2024, 2, 16) } });

        var rows = exec.getBooks(new BookExcecutor.BooksCriteria { byINN = true, byNo = true, byDate = byDate, byKPP = byKpp, noMatchOnly = noMatchOnly });

        Assert.Equal((count, collated), (rows.Count, exec.Collated));
        // Paired rows still flag the differing date and KPP even when those criteria are switched
        // off.
        Assert.All(rows.Where(r => !r.noMatch), r => Assert.True(r.notSameDate && r.notSameKPP));
    }

    [Fact]
    public void Protocol_rows_are_taken_by_the_protocol_period()
    {
        CollationArgs Args(DateTime dt1, DateTime dt2, OrgDocGuid row) => new CollationArgs
        {
            dt1 = dt1, dt2 = dt2, Direction = DocumentRoute.Inbound,
            sheetDescriptors = new[] { new sheetDescriptor { Name = "Лист" } },
            dictSheetsData = new Dictionary<string, IList<OrgDocGuid>> { { "Лист", new[] { row } } }
        };
        // The protocol gets two argument sets, each with its own period and one row pointing to
        // G2.
        var exec = new ExecProtocol(
            Args(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), new OrgDocGuid { Org = "ООО Продавец", Doc = "Акт №16", URL = ArchiveFixture.Url(ArchiveFixture.G2), xlDate = new DateTime(2024, 2, 20) }),
            Args(new DateTime(2024, 1, 1), new DateTime(2024, 3, 31), new OrgDocGuid { Org = "ООО Продавец", Doc = "Акт №16 от 20.02.24", URL = ArchiveFixture.Url(ArchiveFixture.G2), xlDate = new DateTime(2024, 1, 31), Direction = "Входящий" }));

        // Exactly one row results, carrying F2's archive title.
        Assert.Equal("Акт №16 от 20.02.24", exec.execute().Single().arxDoc);
    }

    [Fact]
    public void Sales_book_sheet_sums_the_tax_columns_and_drops_incomplete_rows()
    {
        Xl.Ru();
        // Header codes run from A to P. For the first row, SumAll comes from 13б (1000) and SumTax
        // is 100+50+20+5+1 = 176. The second row has a 10-digit INN and no KPP, and is expected to
        // be dropped; the first has a 12-digit INN and an empty KPP, and is kept.
        var file = Xl.Make("Продажи",
            Xl.Cols("A", "1", "2", "3", "3a(б)", "4", "5", "6", "7", "8", "9", "13б", "17", "17а", "18", "18а", "18б"),
            Xl.Cols("C", "7 01.03.2024", "", "", "", "", "ИП Иванов", "500100732259", "", 1000, 100, 50, 20, 5, 1),
            Xl.Cols("C", "8 02.03.2024", "", "", "", "", "ООО Без КПП", "7701234567", "", 10, 1, 0, 0, 0, 0));
        Dictionary<BookDescriptor, IList<BookProperties>> books;
        using (var x = new ExcelDataExtractor(file))
            books = new BookExcelReader(x).extractSheetsData();
        File.Delete(file);

        var sheet = books.Single();
        // The sheet named Продажи is read as a sales book.
        Assert.Equal(BookType.btSale, sheet.Key.BookType);
        var p = sheet.Value.Single();
        Assert.Equal(("7", new DateTime(2024, 3, 1), "500100732259", "", 1000m, 176m), (p.DocNo, p.DocDate.Value, p.Inn, p.Kpp, p.SumAll.Value, p.SumTax.Value));
    }

    [Fact]
    public void Document_is_removed_from_the_portfolio_scheme()
    {
        var exec = new ExcelExecutor(new BookCollationArgs { xmlScheme = "<Root Name=\"Портфель\"><File>5</File><File>7</File></Root>" });

        // With no archive document in the pair, nothing is removed and false is returned.
        Assert.False(exec.cmdTryDeleteFromBriefcase(new BookExcelArxiveProps(new BookProperties(), null), out var unchanged));
        // Removing archive id 5 returns the scheme with only file 7 left and the Name attribute
        // kept.
        Assert.True(exec.cmdTryDeleteFromBriefcase(new BookExcelArxiveProps(null, new DiadocInvoiceProps { Id = 5 }), out var scheme));
        var root = System.Xml.Linq.XElement.Parse(scheme);
        Assert.Equal("Портфель", (string)root.Attribute("Name"));
        Assert.Equal(new[] { "7" }, root.Elements("File").Select(e => e.Value));
    }
}
