/*
 * Reads .xlsx workbooks through the Open XML SDK into a dictionary that maps each sheet name to
 * the OrgDocGuid records found on that sheet. ExcelReadData opens the file read-only and lets a
 * caller-supplied factory build the concrete reader. For every sheet it then streams the rows with
 * OpenXmlReader and hands each row to the overridable RowToOdgOrNull, keeping only non-null
 * results. The constructor captures the sheet list and the shared string table that all row and
 * cell helpers read. The sheet descriptor map is fetched lazily from the subclass, and static
 * helpers show a file picker and start a file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using ODbgd = System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<DiadocCollation.OrgDocGuid>>;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;


namespace DiadocCollation.ExcelExchange
{
    #region ExcelReader
    // base class
    public abstract class ExcelReader
    {
        #region public fields
        public const string extXL = "*.xlsx";
        public const string extXML = "*.xml";
        #endregion public fields

        #region protected fields
        protected readonly SpreadsheetDocument xlDoc;
        protected readonly Sheets xlSheets;
        /// <summary>
        /// Null when the workbook has no shared string part, because the constructor reads it with
        /// ?.
        /// </summary>
        protected readonly SharedStringTable xlSharedTable;
        #endregion protected fields

        #region private fields
        /// <summary>
        /// Cache behind sheetDescriptors, filled from setSheetDescriptors on first access.
        /// </summary>
        private sheetDescriptor[] _shDescriptors = null;
        #endregion private fields

        #region general methods
        // неабстрактная функция для вычисления xl-книг:
        // getReader предоставляется вызывающей функцией в зависимости от того, какой тип Excel требуется 
        // использовать: DiadocExcelReader для .xlsx (MS Excel версия 2007 и более поздние)
        public static ODbgd ExcelReadData(string fileName, Func<SpreadsheetDocument, ExcelReader> getReader)
        {
            #region local variables
            // Stays empty when the file cannot be opened, so callers get an empty dictionary
            // rather than null.
            var odg = new ODbgd();
            #endregion local variables

            FileStream fs;
            // TryOpenXlDocument swallows every open error and returns null, so the only sign of
            // failure is sd being null.
            SpreadsheetDocument sd = TryOpenXlDocument(fileName, out fs);
            if (sd != null) {
                // The document and its stream are both disposed when this block ends, so rows must
                // be consumed inside it because extractRowsSAX streams them lazily.
                using (sd)
                using (fs) {                      
                    var reader = getReader(sd);
                    // проходим по всем листам книги
                    foreach (string sheetName in reader.getSheetNames()) {
                        IList<OrgDocGuid> lst = new List<OrgDocGuid>();
                        // Reads each sheet from its first row under the sheet's own name, so the
                        // subclass descriptor map and its start rows play no part here; the name
                        // still goes through namesAreMatched to locate the sheet.
                        reader.readRows(new sheetDescriptor() { Name = sheetName, startRowNo = 1 }, (odgRow) => { lst.Add(odgRow); });
                        // Sheets that yield no record are left out, so every key present has a
                        // non-empty list.
                        if (lst.Count > 0) { odg.Add(sheetName, lst); } 
                    }
                    // using scope (of Excel Document: closing file ...)
                }
            }
            return odg;
        }

        // открывает диалог выбора файла: возвращает true и имя выбранного файла в fileName,
        // если выбор состоялся (или false - если пользователь отказался)
        public static bool ExecuteExcelFileImport(ref string fileName, string filter = "", string initialDirectory = "")
        {
            // Cleared first so that a cancelled dialog leaves an empty name.
            fileName = string.Empty;

            // The default filter lists xlsx files first, selected by FilterIndex 1, then all
            // files; it is used only when no filter is passed.
            var strfilter = $"Файлы MS Excel ({extXL})|{extXL}|Все файлы ({"*.*"})|{"*.*"}";

            OpenFileDialog ofd = new OpenFileDialog() { Multiselect = false, Filter = string.IsNullOrEmpty(filter) ? strfilter : filter, FilterIndex = 1, InitialDirectory = initialDirectory };
            if (DialogResult.OK == ofd.ShowDialog()) {
                fileName = ofd.FileName;
                return true;
            }
            return false;
        }

        public static SpreadsheetDocument TryOpenXlDocument(string xlFileMame, out FileStream fs)
        {
            fs = null;

            SpreadsheetDocument sd = null;
            // Any exception while opening, such as a missing file or a file that is not a valid
            // package, is caught and leaves sd null.
            try { 
                // FileShare.ReadWrite lets the file open even while another process holds it open
                // for writing.
                fs = new FileStream(xlFileMame, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Opened with isEditable false, so the package is read-only.
                if (fs != null && fs.CanRead)
                    sd = SpreadsheetDocument.Open(fs, false);
            }
            catch (Exception)
            {
            }
            return sd;
        }

        public static void startXL(string xlFileName)
        {
            // Does nothing when the file does not exist.
            if (File.Exists(xlFileName))
                Process.Start(xlFileName);
        }
        #endregion general methods

        #region construction
        public ExcelReader(SpreadsheetDocument xlDoc)
        {
            this.xlDoc = xlDoc;
            // The workbook must contain a Sheets element, otherwise First throws
            // InvalidOperationException.
            xlSheets = xlDoc.WorkbookPart.Workbook.ChildElements.First<Sheets>();
            xlSharedTable = xlDoc.WorkbookPart.SharedStringTablePart?.SharedStringTable;
        }      

        /// <summary>
        /// Returns names in workbook order, and ExcelReadData walks this list.
        /// </summary>
        public IList<string> getSheetNames()
        {
            IList<string> names = new List<string>();
            foreach (Sheet sheet in xlSheets.Elements<Sheet>()) {
                string strName = (string)sheet.Name;
                names.Add(strName);
            }
            return names;
        }
        #endregion construction
        
        #region protected properties - descriptors
        // выдает "карту" описателей книг/листов xlsx - определяется наследниками класса
        protected abstract sheetDescriptor[] setSheetDescriptors();

        // возвращает набор дескрипторов читаемого Excel-файла
        protected sheetDescriptor[] sheetDescriptors { get {
                // setSheetDescriptors runs on first access only, but if it returns null it is
                // called again on the next access.
                if (_shDescriptors == null)
                    _shDescriptors = setSheetDescriptors();
                return _shDescriptors; } }
        #endregion protected descriptors

        #region protected methods - rows & cells
        // выдает строки набора Excel-файла по индексу дескриптора
        protected IEnumerable<Row> RowsByDescriptorIndexEn(int idxDesc) {
            #region local variables
            // A null result is replaced by an empty sequence at the end, so callers can enumerate
            // without a null check.
            IEnumerable<Row> Rows = null;
            #endregion local variables

            // not null and not empty collection
            if (0 <= idxDesc && idxDesc < (sheetDescriptors.Length)) {
                var sd = sheetDescriptors[idxDesc]; 
                Rows = RowsByDescriptor(sd);
            }
            // not null and not empty result
            return Rows ?? Enumerable.Empty<Row>();
        }

        // выдает строки набора Excel-файла по дескриптору
        protected IEnumerable<Row> RowsByDescriptor(sheetDescriptor SD)
        {
            #region local variables
            IEnumerable<Row> ResRows = null;
            #endregion local variables

            // ищем лист по имени дескриптора и читаем его строки через extractRowsSAX
            Sheet sheet = xlSheets.OfType<Sheet>().FirstOrDefault((sh) => namesAreMatched(SD.Name, sh.Name));
            if (sheet != null)
                ResRows = extractRowsSAX(sheet, SD.startRowNo); 

            // not null and not empty result
            return ResRows ?? Enumerable.Empty<Row>();
        }

        #region utils
        // normalizeSheetName
        protected static string normalizeSheetName(StringValue xlSheetName)
        {
            // Null, unset or empty names become the empty string, so two empty names compare
            // equal.
            if (xlSheetName == null || !xlSheetName.HasValue || string.IsNullOrEmpty(xlSheetName.Value)) return string.Empty;
            // оставляем для имени листа не больше 32 символов: https://support.microsoft.com/en-us/office/rename-a-worksheet-3f1f7148-ee83-404d-8ef0-9ff99fbad1f9
            string strRes = xlSheetName.Value; strRes = strNormalize(strRes.Substring(0, Math.Min(strRes.Length, 32)));
            return strRes;
        }
        
        /// <summary>
        /// ToUpper uses the current culture.
        /// </summary>
        protected static string strNormalize(string str) { return str.Replace(" ", "").ToUpper(); }

        protected virtual bool namesAreMatched(string descriptorName, string sheetName)
        {
            // Virtual, so a subclass can change how descriptor names are matched to sheet names;
            // both sides are normalized before the comparison.
            return string.Equals(normalizeSheetName(descriptorName), normalizeSheetName(sheetName), StringComparison.CurrentCultureIgnoreCase);
        }
        #endregion utils

        // Оптимизированная манеру чтения Excel файла (event-driven parsing using the SAX - OpenXmlReader).
        // см. https://github.com/ClosedXML/ClosedXML/wiki/Working-with-large-worksheets
        protected IEnumerable<Row> extractRowsSAX(Sheet sh, int startRowNo = 1)
        {
            // The Sheet's Id is the relationship id of its worksheet part.
            WorksheetPart worksheetPart = (WorksheetPart)xlDoc.WorkbookPart.GetPartById(sh.Id);
            OpenXmlReader reader = OpenXmlReader.Create(worksheetPart);
            // Advances to the SheetData element so that only the row elements inside it are read
            // below.
            while (reader.Read()) { if (reader.ElementType == typeof(SheetData)) { break; } }
            // first skip skipRows elements
            if (startRowNo > 1)
                while (reader.Read()) {
                    if (reader.ElementType == typeof(Row)) {
                        Row r = reader.LoadCurrentElement() as Row;
                        uint rowNo = r.RowIndex; 
                        // Stops after loading row startRowNo - 1. For example, with startRowNo 2
                        // it stops after row 1, so the next Row read and yielded has index 2 or
                        // more. LoadCurrentElement also moves the reader past the loaded row.
                        if ((1 + rowNo) == startRowNo)
                            break;
                    }
                }
            // read remaining rows
            while (reader.Read()) {
                if (reader.ElementType == typeof(Row)) {
                    OpenXmlElement openXmlElement = reader.LoadCurrentElement();
                    // Rows are yielded lazily one at a time, so the document must stay open until
                    // the caller finishes enumerating.
                    yield return openXmlElement as Row;
                }
            }
        }

        protected string valueOfCell(string cellRef, IEnumerable<Cell> cells)
        {
            // Empty string when the row has no cell in that column.
            string res = string.Empty;
            // cellRef works as a prefix: "C" matches "C7" and also "CA7", and the first match in
            // the given order wins.
            var cell = cells.FirstOrDefault((c) => c.CellReference.HasValue && c.CellReference.Value.StartsWith(cellRef));
            if (cell != null)
                res = cellStringValue(cell);
            return res;
        }
        // пример с временем:
        // value>42896.4571638889</value>
        protected DateTime? dateOfCell(string cellRef, IEnumerable<Cell> cells, string pattern = "dd.MM.yyyy HH:mm:ss")
        {
            DateTime? res = null;
            var cell = cells.FirstOrDefault((c) => c.CellReference.HasValue && c.CellReference.Value.StartsWith(cellRef));
            if (cell != null) {
                var strVal = cellStringValue(cell);
                if (!string.IsNullOrEmpty(strVal)) {
                    // The cell text is first tried as a date in the given pattern under the
                    // invariant culture, and this path keeps the time of day.
                    if (DateTime.TryParseExact(strVal, pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateRes))
                        res = dateRes;
                    else if (double.TryParse(strVal, NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleRes))
                        if (0 < doubleRes && doubleRes < 2958465.99999999){
                            dateRes = DateTime.FromOADate(doubleRes);
                            // Only the date part is kept on this path. For the serial
                            // 42896.4571638889, the fraction .457 is the time of day and is
                            // dropped.
                            res = dateRes.Date;
                        }
                }
            }
            return res;
        }

        // https://learn.microsoft.com/en-us/office/open-xml/how-to-retrieve-the-values-of-cells-in-a-spreadsheet
        #region value of cell
        protected string cellStringValue(Cell cell)
        {
            if (cell == null) return string.Empty;
            string res = string.Empty;
            // If the cell represents a shared string
            if ((cell.DataType != null) && (cell.DataType == CellValues.SharedString)) {
                int ssid = -1;
                // Get the value of cell
                if (int.TryParse(cell.InnerText, out ssid)) {
                    // Get the value in the SharedStringTable using the index (ssid)
                    SharedStringItem ssi = xlSharedTable.Elements<SharedStringItem>().ElementAt(index: ssid);
                    // Get the first child of the current SharedStringItem and attempt to cast it as a Text
                    // object (this only works for single text SharedStringItems, as opposed to
                    // formatted SharedStringItems, which consist of multiple Text objects - talk about confusing!)
                    if (ssi.Text != null)
                        res = ssi.Text.Text;
                    else if (ssi.InnerText != null)
                        res = ssi.InnerText;
                    else if (ssi.InnerXml != null)
                        res = ssi.InnerXml;
                    // Shared string cells return here and never fall through to the raw CellValue.
                    return res;
                }
            }
            if (cell.CellValue == null)
                return string.Empty;

            // Other cells give their stored text; for numbers and dates that is the raw value,
            // such as a serial, which dateOfCell converts.
            return cell.CellValue.Text;
        }
        #endregion value of cell

        /// <summary>
        /// The base version accepts no row, so subclasses override it to turn a row into a record
        /// or return null to skip it.
        /// </summary>
        protected virtual OrgDocGuid RowToOdgOrNull(Row row) { return null; }
        #endregion protected methods - rows & cells

        #region general Excel
        /// <summary>
        /// Looks up the sheet by descriptor name and start row, then reads its rows.
        /// </summary>
        private void readRows(sheetDescriptor SD, Action<OrgDocGuid> onRow)
        {
            var Rows = RowsByDescriptor(SD);
            readRows(Rows, onRow);
        }

        // передает в onRow каждую строку, распознанную как OrgDocGuid
        protected void readRows(IEnumerable<Row> Rows, Action<OrgDocGuid> onRow)
        {
            // Rows are passed to onRow in sheet order, and rows mapped to null are skipped.
            foreach (var row in Rows) {
                var odgRow = RowToOdgOrNull(row);
                if (odgRow != null) onRow(odgRow); 
            }
        }
        #endregion general Excel
    }
    #endregion ExcelReader
}
