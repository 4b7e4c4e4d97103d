/*
 * Reads an .xlsx file: the constructor opens the file and package read-only, and later calls read
 * sheets, rows and cell values from them. IsReadable is false when opening failed, and the other
 * members assume it is true. The sheet dictionaries are built once, on first access, but their
 * values are deferred iterators. Each enumeration opens a fresh OpenXmlReader over the worksheet
 * part, so rows must be read before Dispose. Cell text is resolved through the shared string
 * table, and dates are parsed either by an exact pattern or as an OLE Automation serial number.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{

    public class ExcelDataExtractor : IDisposable
    {
        /// <summary>
        /// Stream under the package; it is disposed after xlDoc, because the package reads through
        /// it.
        /// </summary>
        private FileStream fs;
        private readonly string ExcelFileName;

        private SpreadsheetDocument xlDoc;
        private Sheets xlSheets;
        /// <summary>
        /// Stays null when the package has no shared string part, which happens when a workbook
        /// holds no shared-string cells.
        /// </summary>
        private SharedStringTable xlSharedTable;

        private IList<string> _sheetNames;
        private IDictionary<string, IEnumerable<Row>> _dSheetNamesRows;
        /// <summary>
        /// Cache for sheetNamesRowCells, filled on first access with firstRowNo as it was at that
        /// moment.
        /// </summary>
        private IDictionary<string, IEnumerable<IEnumerable<Cell>>> _sheetNamesRowCells = null;

        public ExcelDataExtractor(string xlFileName)
        {
            ExcelFileName = xlFileName;
            TryOpenXlDocument();

            if (IsReadable)
            {
                // The workbook's Sheets element lists each sheet's name and the relationship id of
                // its worksheet part; both are resolved later in extractRowsSAX.
                xlSheets = xlDoc.WorkbookPart.Workbook.ChildElements.First(ste => ste.GetType() == typeof(Sheets)) as Sheets;
                xlSharedTable = (xlDoc.WorkbookPart.SharedStringTablePart == null) ? null : xlDoc.WorkbookPart.SharedStringTablePart.SharedStringTable;
            }
        }

        public void Dispose()
        {
            if (xlDoc != null)
                xlDoc.Dispose();

            if (fs != null)
                fs.Dispose();
        }

        private void TryOpenXlDocument()
        {
            fs = null;
            xlDoc = null;

            try
            {
                // FileShare.ReadWrite lets the file be opened while another process still holds it
                // open for writing.
                fs = new FileStream(ExcelFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                if (fs != null && fs.CanRead)
                    xlDoc = SpreadsheetDocument.Open(fs, false);
            }
            catch (Exception) { }
        }

        public bool IsReadable
        {
            get { return xlDoc != null; }
        }

        /// <summary>
        /// Наименования всех листов в файле.
        /// </summary>
        public IList<string> sheetNames
        {
            get
            {
                if (_sheetNames == null)
                    _sheetNames = sheetNamesRows.Keys.ToList();

                return _sheetNames;
            }
        }

        /// <summary>
        /// Словарь пар "Наименование листа"-"Перечисление строк листа".
        /// </summary>
        public IDictionary<string, IEnumerable<Row>> sheetNamesRows
        {
            get
            {
                if (_dSheetNamesRows == null)
                {
                    _dSheetNamesRows = new Dictionary<string, IEnumerable<Row>>();

                    foreach (Sheet sh in xlSheets.OfType<Sheet>())
                    {
                        // Sheets without a name are skipped. Dictionary.Add throws if two sheets
                        // share a name.
                        var shName = sh.Name.HasValue ? sh.Name.Value : string.Empty;

                        if (!string.IsNullOrEmpty(shName))
                            _dSheetNamesRows.Add(shName, extractRowsSAX(sh, 1));
                    }
                }

                return _dSheetNamesRows;
            }
        }

        /// <summary>
        /// Словарь пар "Наименование листа"-"Перечисление перечислений ячеек строк листа".
        /// </summary>
        public IDictionary<string, IEnumerable<IEnumerable<Cell>>> sheetNamesRowCells
        {
            get
            {
                if (_sheetNamesRowCells == null)
                {

                    _sheetNamesRowCells = new Dictionary<string, IEnumerable<IEnumerable<Cell>>>();

                    foreach (Sheet sh in xlSheets.OfType<Sheet>())
                    {
                        var shName = sh.Name.HasValue ? sh.Name.Value : string.Empty;

                        if (!string.IsNullOrEmpty(shName))
                            _sheetNamesRowCells.Add(shName, extracrRowCells(sh, firstRowNo));
                    }
                }

                return _sheetNamesRowCells;
            }
        }

        /// <summary>
        /// One-based row number at which sheetNamesRowCells starts; it must be set before that
        /// property is first read.
        /// </summary>
        public uint firstRowNo { get; set; } = 1;

        /// <summary>
        /// Перечисление ячеек строк листа.
        /// </summary>
        /// <param name="sh">Лист Excel-файла.</param>
        /// <returns></returns>
        protected IEnumerable<IEnumerable<Cell>> extracrRowCells(Sheet sh, uint startRowNo)
        {
            foreach (Row row in extractRowsSAX(sh, startRowNo))
                yield return cellExtractor == null ? row.OfType<Cell>() : cellExtractor.extractCells(row);
        }

        public CellExtractor cellExtractor { get; set; } = null;

        /// <summary>
        /// Перечисление строк листа.
        /// </summary>
        /// <param name="sh">Лист Excel-файла.</param>
        /// <returns></returns>
        protected IEnumerable<Row> extractRowsSAX(Sheet sh, uint startRowNo)
        {
            // The sheet's Id is a relationship id in the workbook part, which maps it to the
            // worksheet part that holds the rows.
            WorksheetPart wsPart = (WorksheetPart)(xlDoc.WorkbookPart.GetPartById(sh.Id));
            OpenXmlReader reader = OpenXmlReader.Create(wsPart);

            // Moves the reader forward to the start of SheetData, so the row loops below see only
            // rows and no worksheet header elements.
            while (reader.Read())
            {
                if (typeof(SheetData) == reader.ElementType) break;
            }

            // Example: for startRowNo 3 the loop stops after loading the row with RowIndex 2, and
            // the next loop starts with the following row. If no row has index startRowNo-1, this
            // loop reads to the end and nothing is yielded.
            if (startRowNo > 1)
                    while (reader.Read())
                        if (typeof(Row) == reader.ElementType)
                        {
                            // LoadCurrentElement reads the whole Row, cells included, and moves
                            // the reader past it, so cells are never visited as separate elements.
                            Row r = reader.LoadCurrentElement() as Row;
                            if (1 + r.RowIndex == startRowNo) break;
                        }

            while (reader.Read())
                if (typeof(Row) == reader.ElementType)
                {
                    // Each row is loaded only when the consumer asks for the next item, so a large
                    // sheet is never held in memory at once.
                    var row = reader.LoadCurrentElement();
                    yield return row as Row;
                }
        }

        protected static string normalizeSheetName(StringValue xlSheetName)
        {
            if (null == xlSheetName || !xlSheetName.HasValue || string.IsNullOrEmpty(xlSheetName.Value))
                return string.Empty;

            string sheetName = xlSheetName.Value;
            // Names are cut to at most 32 characters before spaces are removed and the text is
            // upper-cased.
            sheetName = strNormalize(sheetName.Substring(0, Math.Min(sheetName.Length, /* max length of Excel sheet name = 31 */ 32 )));
            return sheetName;
        }

        protected static string strNormalize(string str)
        {
            return str.Replace(" ", "").ToUpper();
        }

        protected virtual bool namesAreMatched(string descriptorName, string sheetName)
        {
            // Example: "Sheet 1" and "SHEET1" both normalize to "SHEET1" and match.
            return string.Equals(normalizeSheetName((StringValue)descriptorName), normalizeSheetName((StringValue)sheetName), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Строковое значение ячейки.
        /// </summary>
        public string stringValueOfCell(Cell cell)
        {
            return (cell != null) ? cellStringValue(cell) : string.Empty;
        }

        protected internal string valueOfCell(string cellRef, IEnumerable<Cell> cells)
        {
            // Takes the first cell whose reference starts with cellRef. Given "A", a cell "AB7"
            // would match if it came before "A7".
            var cell = cells.FirstOrDefault(c => c.CellReference.HasValue && c.CellReference.Value.StartsWith(cellRef));
            return stringValueOfCell(cell);
        }

        protected string cellStringValue(Cell cell)
        {
            if (null == cell)
                return string.Empty;

            string sv = string.Empty;

            if (null != cell.DataType && CellValues.SharedString == cell.DataType)
            {
                int id = -1;
                 
                // A shared-string cell stores an index into the shared table, not the text. "5"
                // selects the sixth SharedStringItem. If the index does not parse, the raw
                // CellValue below is used.
                if (Int32.TryParse(cell.InnerText, out id))
                {
                    SharedStringItem ss = xlSharedTable.Elements<SharedStringItem>().ElementAt(id);

                    // Plain items carry their text in a Text child. Rich-text items have runs
                    // instead, so their InnerText joins the text of all runs.
                    if (ss.Text != null)
                        sv = ss.Text.Text;
                    else
                        if (ss.InnerText != null)
                             sv = ss.InnerText;
                        else
                            if (ss.InnerXml != null)
                                 sv = ss.InnerXml;

                    return sv;
                }
            }

            return (null == cell.CellValue) ? string.Empty : cell.CellValue.Text;
        }

        protected internal DateTime? dateOfCell(string cellRef, IEnumerable<Cell> cells, string pattern = "dd.MM.yyyy HH:mm:ss")
        {
            var cell = cells.FirstOrDefault(c => c.CellReference.HasValue && c.CellReference.Value.StartsWith(cellRef));
            return dateOfCell(cell, pattern);
        }


        /// <summary>
        /// Значение ячейки в выбранном формате в случае неудачи null.
        /// </summary>
        public DateTime? dateOfCell(Cell cell, string pattern = "dd.MM.yyyy HH:mm:ss")
        {
            if (null == cell)
                return null;


            string sval = cellStringValue(cell);

            if (string.IsNullOrEmpty(sval))
                return null;

            DateTime result;
            // The text is first tried against the exact pattern with the invariant culture, for
            // dates stored as text; on a match the time part is kept.
            if (DateTime.TryParseExact(sval, pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;

            double number;
            if (Double.TryParse(sval, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                // Otherwise the text may be an Excel date serial. The bounds keep it inside the
                // range DateTime.FromOADate accepts, and the time is dropped, so "45000.75" gives
                // midnight of that day.
                if (number > 0 && number < 2958465.99999999)
                {
                    result = DateTime.FromOADate(number);
                    return result.Date;
                }
            }

            return null;
        }
    }
}
