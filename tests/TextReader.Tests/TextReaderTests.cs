/*
 * Checks InnerTextClass.GetInnerText on inputs built in memory for each file kind: PDFs written
 * with PdfPig, pictures drawn with System.Drawing, and Word and Excel packages made with the
 * OpenXml SDK. A test either writes a temp file and passes a FileInfo, or passes bytes with an
 * extension, and compares the text that comes back, which covers the text layer, recognized
 * Cyrillic text, part order and separators, and the empty result for unknown binary content.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using TextReader;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

public class TextReaderTests
{
    static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);

    /// <summary>
    /// Draws "ПРОВЕРКА ТЕКСТА" in 40-point black DejaVu Sans on a white 900×160 canvas, large
    /// enough for the recognition tests, and returns it encoded in the requested format.
    /// </summary>
    static byte[] Picture(ImageFormat format)
    {
        using (var bmp = new Bitmap(900, 160))
        using (var g = Graphics.FromImage(bmp))
        using (var ms = new MemoryStream())
        {
            g.Clear(System.Drawing.Color.White);
            g.DrawString("ПРОВЕРКА ТЕКСТА", new System.Drawing.Font("DejaVu Sans", 40), Brushes.Black, 20, 40);
            bmp.Save(ms, format);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Builds a minimal workbook in which A1 holds shared-string index 0 ("Итого") and B1 holds the
    /// number 42; oneCell leaves B1 out.
    /// </summary>
    static byte[] Workbook(bool oneCell = false)
    {
        var ms = new MemoryStream();
        using (var doc = SpreadsheetDocument.Create(ms, SpreadsheetDocumentType.Workbook))
        {
            var wb = doc.AddWorkbookPart();
            wb.Workbook = new Workbook(new Sheets(new Sheet { Id = "rId1", SheetId = 1, Name = "Лист1" }));
            var row = new Row(new Cell { CellReference = "A1", DataType = CellValues.SharedString, CellValue = new CellValue("0") });
            if (!oneCell) row.Append(new Cell { CellReference = "B1", CellValue = new CellValue("42") });
            wb.AddNewPart<WorksheetPart>("rId1").Worksheet = new Worksheet(new SheetData(row));
            wb.AddNewPart<SharedStringTablePart>().SharedStringTable = new SharedStringTable(new SharedStringItem(new Text("Итого")));
        }
        // ToArray runs only after the document is disposed, because the package is written out to
        // the stream when it is closed.
        return ms.ToArray();
    }

    [Fact]
    public void Pdf_text_comes_from_pdftotext_and_its_output_file_is_removed()
    {
        var builder = new PdfDocumentBuilder();
        var font = builder.AddStandard14Font(Standard14Font.Helvetica);
        builder.AddPage(PageSize.A4).AddText("Invoice 4711 paid in full", 12, new PdfPoint(50, 700), font);
        var file = TempFile(".pdf");
        File.WriteAllBytes(file, builder.Build());

        Assert.Contains("Invoice 4711 paid in full", InnerTextClass.GetInnerText(new FileInfo(file)));
        // The text comes through pdftotext's output file next to the PDF, and that file must be
        // gone once the text is read.
        Assert.False(File.Exists(file + ".txt"));
    }

    [Fact]
    public void Pdf_without_text_layer_is_recognized_from_its_page_images()
    {
        var builder = new PdfDocumentBuilder();
        // The page holds only a JPEG and no text, so "ПРОВЕРКА" can only come from recognizing the
        // page image.
        builder.AddPage(PageSize.A4).AddJpeg(Picture(ImageFormat.Jpeg), new PdfRectangle(20, 600, 560, 700));

        Assert.Contains("ПРОВЕРКА", InnerTextClass.GetInnerText(builder.Build(), ".pdf"));
    }

    [Fact]
    public void Image_is_recognized()
    {
        // The upper-case ".PNG" checks that the extension is matched whatever its case.
        Assert.Contains("ПРОВЕРКА", InnerTextClass.GetInnerText(Picture(ImageFormat.Png), ".PNG"));
    }

    [Fact]
    public void Docx_gives_body_then_footers_then_headers()
    {
        var ms = new MemoryStream();
        using (var doc = WordprocessingDocument.Create(ms, WordprocessingDocumentType.Document))
        {
            var main = doc.AddMainDocumentPart();
            main.Document = new W.Document(new W.Body(
                new W.Paragraph(new W.Run(new W.Text("Договор ")), new W.Run(new W.Text("поставки"))),
                new W.Paragraph(new W.Run(new W.Text("№ 15")))));
            main.AddNewPart<HeaderPart>().Header = new W.Header(new W.Paragraph(new W.Run(new W.Text("Шапка"))));
            main.AddNewPart<FooterPart>().Footer = new W.Footer(new W.Paragraph(new W.Run(new W.Text("Подвал"))));
        }

        // Runs are joined within a paragraph ("Договор " + "поставки"), each paragraph ends in a
        // space, and footers come before headers.
        Assert.Equal("Договор поставки № 15 Подвал Шапка ", InnerTextClass.GetInnerText(ms.ToArray(), ".docx"));
    }

    [Fact]
    public void Xlsx_gives_cells_with_shared_string_indexes_then_the_string_table()
    {
        // The cell A1 comes out as its raw index "0" and not as "Итого"; the shared string table
        // is appended after the cells.
        Assert.Equal("0 42 Итого ", InnerTextClass.GetInnerText(Workbook(), ".xlsx"));
    }

    [Fact]
    public void Xlsm_is_read_through_office_automation_with_cell_values()
    {
        // The same package read as .xlsm gives the resolved text "Итого" and the value 42, with no
        // index and no separate string table.
        Assert.Equal("Итого 42 ", InnerTextClass.GetInnerText(Workbook(), ".xlsm"));
    }

    [Fact]
    public void Xlsm_sheet_of_one_cell_is_read_through_office_automation()
    {
        Assert.Equal("Итого ", InnerTextClass.GetInnerText(Workbook(oneCell: true), ".xlsm"));
    }

    [Fact]
    public void Xml_gives_the_markup_on_one_line()
    {
        var xml = System.Text.Encoding.UTF8.GetBytes("<Файл ИдФайл=\"1\">\r\n  <Документ>Счёт</Документ>\r\n</Файл>");
        // Line breaks and the indentation between elements are removed, and the markup is kept.
        Assert.Equal("<Файл ИдФайл=\"1\"><Документ>Счёт</Документ></Файл>", InnerTextClass.GetInnerText(xml, ".xml"));
    }

    [Theory]
    [InlineData("строка\tтаб\r\n\u001b", true)]
    [InlineData("бинарный\u0001", false)]
    [InlineData("бинарный\u0019", false)]
    public void File_of_unknown_kind_is_read_only_when_it_holds_no_control_characters(string content, bool read)
    {
        var file = TempFile(".dat");
        File.WriteAllText(file, content);
        Assert.Equal(read ? content : "", InnerTextClass.GetInnerText(new FileInfo(file)));
        Assert.Equal("", InnerTextClass.GetInnerText(File.ReadAllBytes(file), ".dat"));
    }
}
