/*
 * Builds the inventory xlsx with the Open XML SDK. CreateWorkbook creates the package, its
 * stylesheet and a single sheet with an empty SheetData, and returns it open for the caller to
 * fill, save and dispose. The caller then adds rows with AppendRow and cells into them with
 * AppendCell. Each cell's style index points into the CellFormats list that Styles builds.
 */
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace QuasaNex.Core.DocumentFormatOpenXml
{
    /// <summary>
    /// The xlsx workbook of the document inventory: one sheet, rows appended in order, and the cell styles the
    /// report picks by index (0 plain, 1 title, 8 data, 9 header, 10 failed check, 11 totals).
    /// </summary>
    public static class OpenXmlWorkbook
    {
        /// <summary>Creates the file with one sheet; "v1" is the landscape layout, any other version portrait.</summary>
        public static SpreadsheetDocument CreateWorkbook(string path, string version)
        {
            // The package is created at the given path, and the parts added below live inside it.
            var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook);
            var wb = document.AddWorkbookPart();
            wb.Workbook = new Workbook();
            var styles = wb.AddNewPart<WorkbookStylesPart>();
            styles.Stylesheet = Styles();
            var ws = wb.AddNewPart<WorksheetPart>();
            // Only the exact string "v1" gives the landscape layout, so null or "V1" give
            // portrait.
            var landscape = version == "v1";
            // The child order Columns, SheetData, PageSetup follows the order that the worksheet
            // schema requires. Column A gets width 8 or 45, and columns B to Q get 30 or 60.
            ws.Worksheet = new Worksheet(
                new Columns(new Column { Min = 1, Max = 1, Width = landscape ? 8 : 45, CustomWidth = true },
                    new Column { Min = 2, Max = 17, Width = landscape ? 30 : 60, CustomWidth = true }),
                new SheetData(),
                new PageSetup { Orientation = landscape ? OrientationValues.Landscape : OrientationValues.Portrait });
            // This runs after the worksheet part exists, because the sheet entry needs the
            // relationship id that GetIdOfPart returns.
            wb.Workbook.AppendChild(new Sheets(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = "Опись" }));
            return document;
        }

        /// <summary>Appends the row with the 0-based index (RowIndex is index + 1).</summary>
        public static Row AppendRow(WorksheetPart part, uint index)
        {
            // Example: index 0 gives RowIndex 1, which is row "1" in cell references such as "A1".
            // Rows are appended without sorting, so callers pass increasing indexes.
            var row = new Row { RowIndex = index + 1 };
            part.Worksheet.GetFirstChild<SheetData>().AppendChild(row);
            return row;
        }

        public static Cell AppendCell(Row row, string reference, string value, CellValues type, uint styleIndex)
        {
            // A null value is stored as an empty string. The reference, such as "B3", has to
            // belong to this row.
            var cell = new Cell { CellReference = reference, DataType = type, StyleIndex = styleIndex, CellValue = new CellValue(value ?? string.Empty) };
            row.AppendChild(cell);
            return cell;
        }

        private static Stylesheet Styles()
        {
            var wrap = new Alignment { WrapText = true, Vertical = VerticalAlignmentValues.Top };
            var thin = new Border(new LeftBorder { Style = BorderStyleValues.Thin }, new RightBorder { Style = BorderStyleValues.Thin },
                new TopBorder { Style = BorderStyleValues.Thin }, new BottomBorder { Style = BorderStyleValues.Thin }, new DiagonalBorder());
            // Each format gets its own clone of the alignment, because an Open XML element can
            // have only one parent.
            CellFormat Xf(uint font, uint fill, uint border) => new CellFormat((Alignment)wrap.CloneNode(true))
                { FontId = font, FillId = fill, BorderId = border, ApplyFont = true, ApplyFill = true, ApplyBorder = true, ApplyAlignment = true };
            // Example: index 9 uses bold font 1, fill 2 and thin border 1, and index 10 uses the
            // plain font with fill 3 and a border. Index 8 is plain with a border, and index 11 is
            // bold with a border. Index 1 is bold without a border, and the remaining indexes 0
            // and 2 to 7 are plain without a border.
            var xfs = Enumerable.Range(0, 12).Select(i => i == 1 ? Xf(1, 0, 0) : i == 9 ? Xf(1, 2, 1) : i == 10 ? Xf(0, 3, 1)
                : i == 11 ? Xf(1, 0, 1) : i == 8 ? Xf(0, 0, 1) : Xf(0, 0, 0));
            // Fills 0 and 1 are the None and Gray125 entries that the format reserves, so the
            // solid fills start at index 2.
            return new Stylesheet(
                new Fonts(new Font(new FontSize { Val = 10 }), new Font(new Bold(), new FontSize { Val = 11 })),
                new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 }),
                    new Fill(new PatternFill(new ForegroundColor { Rgb = "FFD9E1F2" }) { PatternType = PatternValues.Solid }),
                    new Fill(new PatternFill(new ForegroundColor { Rgb = "FFF8CBAD" }) { PatternType = PatternValues.Solid })),
                new Borders(new Border(), thin),
                new CellFormats(xfs));
        }
    }
}
