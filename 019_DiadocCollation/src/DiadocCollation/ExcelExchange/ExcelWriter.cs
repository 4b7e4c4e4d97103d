/*
 * Builds a one-sheet .xlsx file at the path given to the constructor. Callers first define columns
 * with appendXLColumn and build rows with newRow and the appendCellToRow overloads; these collect
 * in memory. WriteSheet then creates the package with the Styler2 stylesheet, adds the sheet,
 * streams the columns and buffered rows into it with OpenXmlWriter, and closes the file. Row
 * indices and sheet ids come from counters that grow for the life of the writer, and the buffers
 * are not cleared after writing.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
    public class ExcelWriter
    {
        private string docPath;
        /// <summary>
        /// Set by newDocument and cleared by WriteSheet, so newXlSheet and saxGridWrite only work
        /// between those two steps.
        /// </summary>
        private SpreadsheetDocument xlDoc;

        private RENBERIO.LannoZo.Client.Exchange.Excel.Styler _styler = null;

        /// <summary>
        /// The last row index given out. The first row gets 1, since RowIndex is one-based.
        /// </summary>
        private uint idxRow = 0;

        private IList<Row> _rowsBuffer;

        private Columns _columns;

        private uint _sheetID = 0;

        public ExcelWriter(string docPath)
        {
            this.docPath = docPath;
        }


        // Создает новый файл Excel, готовый к записи, и возвращает SpreadsheetDocument.
        public SpreadsheetDocument newDocument()
        {
            // Creates the file on disk, replacing any existing file at docPath.
            var xlDocument = SpreadsheetDocument.Create(docPath, SpreadsheetDocumentType.Workbook);

            // Секция <sheets/> xml-документа xl/workbook.xml (корневого элемента пакета кн. Excel).
            // Секция содержит ссылки на все листы документа.
            var workbookPart = xlDocument.AddWorkbookPart(); // Часть пакета, которая содержит данные и компоненты для непосредственной кн. Excel.
            Workbook workBook = new Workbook();
            workbookPart.Workbook = workBook;
            Sheets ss = new Sheets();
            workBook.Append(ss);

            // xl/styles.xml
            WorkbookStylesPart sp = xlDocument.WorkbookPart.AddNewPart<WorkbookStylesPart>();
            // Стили Styler2: индексы стилей ячеек (StyleIndex) - позиции его cellXfs.
            sp.Stylesheet = styler.masterStyleSheet;

            // Kept in the field so that newXlSheet and saxGridWrite can reach the workbook part.
            xlDoc = xlDocument;
            return xlDocument;
        }


        public Sheet newXlSheet(string sheetName)
        {
            var workbookPart = xlDoc.WorkbookPart; // Часть пакета, которая содержит данные и компоненты для непосредственной кн. Excel.
            WorksheetPart wsPart = workbookPart.AddNewPart<WorksheetPart>();
            // SheetId comes from a counter starting at 1, and Id links the Sheet entry to its new
            // worksheet part.
            Sheet newXLSheet = new Sheet()
            {
                Id = workbookPart.GetIdOfPart(wsPart),
                SheetId = genSheetID(),
                Name = sheetName
            };
            workbookPart.Workbook.OfType<Sheets>().First().AppendChild(newXLSheet);
            return newXLSheet;
        }

        private RENBERIO.LannoZo.Client.Exchange.Excel.Styler styler
        {
            get
            {
                if (_styler == null)
                    _styler = new RENBERIO.LannoZo.Client.Exchange.Excel.Styler2();

                return _styler;
            }
        }

        public Row newRow()
        {
            // The row is both returned for filling and added to the buffer, so cells appended
            // later still end up in the output.
            Row row = new Row() { RowIndex = (++idxRow) };
            bufferedRows.Add(row);
            return row;
        }

        private Row appendCellToRow(Row row, Cell cell)
        {
            row.AppendChild(cell);
            return row;
        }

        /// <summary> Подготавливает ячейку и вставляет в строку. </summary>
        public Row appendCellToRow(Row row, string value)
        {
            appendCellToRow(row, newCell(value, CellValues.String));
            return row;
        }

        public Cell newCell(string value, CellValues dataType)
        {
            Cell cell = new Cell();
            // With a null value the cell gets neither a type nor a value and is written as an
            // empty cell.
            if (value != null)
            {
                cell.DataType = new EnumValue<CellValues>(dataType);
                cell.CellValue = new CellValue(value);
            }
            return cell;
        }

        /// <summary> Ячейка со стилем styleIdx (позиция формата в Styler2); -1 - без стиля. </summary>
        public Cell newCell(string value, int styleIdx, CellValues dataType)
        {
            Cell cell = newCell(value, dataType);
            if (styleIdx >= 0)
                cell.StyleIndex = (uint)styleIdx;
            return cell;
        }

        public Row appendCellToRow(Row row, string value, int styleIdx)
        {
            return appendCellToRow(row, newCell(value, styleIdx, CellValues.String));
        }

        public IList<Row> bufferedRows
        {
            get { return _rowsBuffer ?? (_rowsBuffer = new List<Row>()); }
        }

        protected Columns columns
        {
            get
            {
                if (_columns == null)
                    _columns = new Columns();

                return _columns;
            }
        }

        public void appendXLColumn(uint colunmNo, uint columnWidth)
        {
            DocumentFormat.OpenXml.Spreadsheet.Column column
                = new DocumentFormat.OpenXml.Spreadsheet.Column()
                {
                    Min = colunmNo,
                    Max = colunmNo,
                    CustomWidth = columnWidth > 0 ? true : false,
                    Width = columnWidth
                };
            columns.Append(column);
        }

        /// <summary> Колонки нумеруются с 1 в порядке добавления. </summary>
        public void appendXLColumn(uint columnWidth)
        {
            // Numbering follows the count of columns added so far, so each call takes the next
            // column. Mixing it with explicit numbers can make the two clash.
            appendXLColumn((uint)columns.ChildElements.Count + 1, columnWidth);
        }

        private uint genSheetID()
        {
            return ++_sheetID;
        }

        public void saxGridWrite(Columns columns, IList<Row> bufferedRows)
        {
            // Data goes into the first worksheet part in the package, which is the one sheet
            // WriteSheet creates.
            WorksheetPart wsPart = xlDoc.WorkbookPart.GetPartsOfType<WorksheetPart>().First();

            using (OpenXmlWriter writer = OpenXmlWriter.Create(wsPart))
            {
                writer.WriteStartElement(new Worksheet());
                // The order is fixed: the Columns element must come before SheetData inside
                // Worksheet, or Excel rejects the file.
                writer.WriteElement(columns);

                writer.WriteStartElement(new SheetData());

                foreach (var row in bufferedRows)
                    writer.WriteElement(row);

                writer.WriteEndElement(); // SheetData
                writer.WriteEndElement(); // Worksheet
                writer.Close();
            }

            wsPart.Worksheet.Save();
        }

        public void WriteSheet(string sheetName)
        {
            // The using local shares its name with the field, but newDocument has already stored
            // the same document in the field used by the calls inside the block.
            using (SpreadsheetDocument xlDoc = newDocument())
            {
                newXlSheet(sheetName);
                saxGridWrite(columns, bufferedRows);
                xlDoc.Save();
            }
            // The document is disposed at this point, so the field is cleared to keep it from
            // being reused.
            xlDoc = null;
        }

    }
}
