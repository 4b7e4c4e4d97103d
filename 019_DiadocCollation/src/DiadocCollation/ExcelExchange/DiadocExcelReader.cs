using System;
using System.Collections.Generic;
using System.Linq;

using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using ODbgd = System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<DiadocCollation.OrgDocGuid>>;

namespace DiadocCollation.ExcelExchange
{
    #region DiadocExcelReader
    // DiadocExcelReader - для MS Excel версия 2007 и более поздние
    public sealed class DiadocExcelReader : ExcelReader
    {
        #region private fields
        /// <summary>
        /// Stays null when built through the single-argument constructor, so sheetDescriptors is
        /// then null and RowsByDescriptorIndexEn would fail on its Length.
        /// </summary>
        private sheetDescriptor[] _descXlBooks = null;
        /// <summary>
        /// Matched against only the first character of a cell reference, so a two-letter column
        /// such as "CA" or "TX" also passes this filter.
        /// </summary>
        private static readonly char[] _cells = new char[] { 'C', 'D', 'N', 'M', 'T' };
        #endregion private fields

        #region public methods
        // extractSheetsData - для MS Excel версия 2007 и более поздние
        public static ODbgd extractSheetsData(string fileName)
        {
            // Every sheet of the workbook is read from row 1; the descriptor array is not used on
            // this path.
            return ExcelReadData(fileName, (xlDoc) => { return new DiadocExcelReader(xlDoc); });
        }
        #endregion public methods

        #region construction
        public DiadocExcelReader(SpreadsheetDocument xlDoc) : base(xlDoc) { }
        public DiadocExcelReader(sheetDescriptor[] descriptors, SpreadsheetDocument xlDoc) : base(xlDoc)
        {
            _descXlBooks = descriptors;
        }
        #endregion construction

        #region обязательный override ExcelReader    
        // override для обязательного метода базового класса - он просит "карту" описателей книг/листов xlsx
        protected override sheetDescriptor[] setSheetDescriptors()
        {
            return _descXlBooks;
        }
        #endregion обязательный override ExcelReader      

        #region private
        // перебираем ячейки строки и оставляем только те, что нужны для разбора (C, D, N, M и T):
        // C - Организация отправитель, D - ИД документа, N - статус мероприятий, M - Дата и время мероприятия, T - ссылка URL на квитанцию/подписанный документ
        private IEnumerable<Cell> findCells(Row row)
        {
            return row.OfType<Cell>().Where((c) => {
                // A cell without a CellReference is dropped, so positional cells with no reference
                // never reach the column lookups.
                return c.CellReference.HasValue && _cells.Contains(c.CellReference.Value.First());
            });
        }

        // атрибуты ячеек - см. https://learn.microsoft.com/en-us/dotnet/api/documentformat.openxml.spreadsheet.cell.cellreference
        protected override OrgDocGuid RowToOdgOrNull(Row row)
        {
            var cols = findCells(row);

            string orgCol = valueOfCell("C", cols);
            string docCol = valueOfCell("D", cols);
            string evCol = valueOfCell("N", cols);
            string urlCol = valueOfCell("T", cols);
            // The pattern only matches text cells; a numeric cell is read as an OLE Automation
            // date and its time is dropped.
            var evDateCol = dateOfCell("M", cols, pattern: "dd.MM.yyyy HH:mm:ss");

            // Only the date part is kept: "05.05.2025 14:30:00" is stored as 05.05.2025 00:00:00.
            OrgDocGuid odg = new OrgDocGuid() { Org = orgCol, Doc = docCol, Status = evCol, URL = urlCol, xlDate = evDateCol?.Date };

            // Rows that fail IsValid, such as headers or blank lines, are returned as null and
            // skipped by readRows.
            return (odg != null && odg.IsValid()) ? odg : null;
        }
        #endregion private
    }
    #endregion DiadocExcelReader
}
