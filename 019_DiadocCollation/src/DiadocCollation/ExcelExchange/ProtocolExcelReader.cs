/*
 * Turns each row of a protocol spreadsheet into an OrgDocGuid record, keeping only records whose
 * required fields are all filled. extractSheetsData passes a factory to ExcelReader.ExcelReadData,
 * which creates this reader for the opened document. RowToOdgOrNull is the per-row step: it reads
 * fixed columns, trims some values, and returns null for incomplete rows.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
    public class ProtocolExcelReader : ExcelReader
    {
        public static Dictionary<string, IList<OrgDocGuid>> extractSheetsData(string fileName)
        {
            return ExcelReader.ExcelReadData(fileName, xlDoc => new ProtocolExcelReader(xlDoc));
        }

        public ProtocolExcelReader(SpreadsheetDocument xlDoc) : base(xlDoc) { }

        // листы читаются все (ExcelReadData), описатели не нужны
        protected override sheetDescriptor[] setSheetDescriptors() => null;

        /// <summary>
        /// The columns the reader uses. findCells compares only the first letter of a reference, so
        /// a cell such as "AB3" also passes as an 'A' cell.
        /// </summary>
        private static readonly Char[] _cells = new Char[] { 'A', 'B', 'G', 'H', 'I', 'M', 'F' };

        /// <summary>
        /// Значения ячеек строки.
        /// </summary>
        /// <param name="row">Строка листа Excel.</param>
        private IEnumerable<Cell> findCells(Row row)
        {
            return row.OfType<Cell>().Where(c => c.CellReference.HasValue && _cells.Contains(c.CellReference.Value.First()));
        }

        protected override OrgDocGuid RowToOdgOrNull(Row row)
        {
            var cells = findCells(row);

            string org = valueOfCell("I", cells);

            var arr = org.Split(new char[] { '|' });
            // Text after the first '|' is kept as the organisation, so "x|y" gives "y". Without a
            // '|' the whole value stays.
            org = arr.Length > 1 ? arr[1] : org;

            string doc = valueOfCell("A", cells);
            string status = valueOfCell("H", cells);

            var arr1 = status.Split(new char[] { ';' });
            // Only the part before the first ';' is kept as the status, so "a;b" gives "a".
            status = arr1.Length > 0 ? arr1[0] : status;

            string url = valueOfCell("M", cells);

            var xlDate = dateOfCell("B", cells);
            string direction = valueOfCell("G", cells);
            string doctype = valueOfCell("F", cells);

            OrgDocGuid odg = new OrgDocGuid { Org = org, Doc = doc, Status = status, URL = url, xlDate = xlDate == null ? (DateTime?)null : xlDate.Value, Direction = direction, DocType = doctype };

            // Records failing odgIsValid become null, which lets the caller skip such rows.
            return odgIsValid(odg) ? odg : null;
        }


        /// <summary>
        /// Проверяет записи на заполненность необходимых полей.
        /// </summary>
        /// <param name="odg">Запись реестра обменов.</param>
        /// <returns></returns>
        private bool odgIsValid(OrgDocGuid odg)
        {
            // A record is valid only if it has a date, its Guid is set, and its organisation,
            // document, status, direction and type are all non-empty.
            return !string.IsNullOrEmpty(odg.Guid)
                && odg.xlDate.HasValue
                && !string.IsNullOrEmpty(odg.Org)
                && !string.IsNullOrEmpty(odg.Doc)
                && !string.IsNullOrEmpty(odg.Status)
                && !string.IsNullOrEmpty(odg.Direction)
                && !string.IsNullOrEmpty(odg.DocType);
        }

    }
}
