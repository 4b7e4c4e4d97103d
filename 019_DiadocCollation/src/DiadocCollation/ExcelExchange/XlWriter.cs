/*
 * Base for writing one sheet to a new .xlsx file in the user's Personal folder. A subclass or the
 * four-argument constructor supplies column widths, captions and data rows. Execute then picks a
 * free file name, adds the columns, a caption row and one row per data item, and writes the sheet.
 * Subclasses reshape the output by overriding DataRows, DataRow2Cells and colNo2IdxStyle.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
    public abstract class XlWriter
    {
        private string fileName;

        private IList<string> colCaptions;

        private IList<uint> colWidths;

        private IList<IList<string>> rows;

        public XlWriter(string fileName)
        {
            this.fileName = fileName;
        }

        public XlWriter(string fileName, IList<uint> colWidths, IList<string> colCaptions, IList<IList<string>> rows)
        {
            this.fileName = fileName;
            this.rows = rows;
            setColWidths(colWidths);
            setColCaptions(colCaptions);
        }

        protected void setColCaptions(IList<string> colCaptions)
        {
            this.colCaptions = colCaptions;
        }

        protected void setColWidths(IList<uint> colWidths) { this.colWidths = colWidths; }

        /// <summary>
        /// Without a row list the sheet gets only its caption row.
        /// </summary>
        protected virtual IEnumerable<object> DataRows => rows == null ? Enumerable.Empty<IList<string>>() : rows;

        #region txt
        string createDocPath(int sampleNo = 0)
        {
            // Sample 0 gives name.xlsx, sample 1 gives name_1.xlsx, and so on.
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), $"{fileName}{(sampleNo == 0 ? "" : "_" + sampleNo.ToString())}.xlsx");
        }
        #endregion
        public string Execute(string sheetName)
        {
            string fpath = createDocPath();
            int i = 1;
            // Probes name.xlsx, then name_1, name_2 and onward until a path does not exist, so
            // existing files are skipped rather than overwritten.
            while (File.Exists(fpath))
            {
                fpath = createDocPath(i++);
            }
            ExcelWriter excelWriter = new ExcelWriter(fpath);
            {
                // Widths and captions must both be set before Execute, because a null list fails
                // here.
                foreach(uint colW in colWidths) excelWriter.appendXLColumn(colW); ;
                Row row = excelWriter.newRow();
                foreach(string col in colCaptions) excelWriter.appendCellToRow(row, col, 2);
                foreach(var cellRow in generateCellRows(excelWriter))
                {
                    row = excelWriter.newRow();
                    foreach (Cell cell in cellRow) row.AppendChild(cell);
                }
                excelWriter.WriteSheet(sheetName);
            }

                return fpath;
            }

        /// <summary>
        /// Lazy: each data row is converted only when Execute asks for the next row, after the
        /// caption row is in place.
        /// </summary>
        protected IEnumerable<IList<Cell>> generateCellRows(ExcelWriter W)
        {
            foreach (var dataRow in DataRows)
            {
                yield return DataRow2Cells(W, dataRow);
            }
        }

        protected virtual IList<Cell> DataRow2Cells(ExcelWriter W, object dataRow)
        {
            IList<Cell> cells = new List<Cell>();
            // Base rows are lists of strings; column numbers start at 1 for the style lookup.
            IList<string> strs = dataRow as IList<string>;
            uint i = 0;
            foreach(string V in strs)
            {
                i++;
                cells.Add(W.newCell(V, colNo2IdxStyle(i), CellValues.String)); 
            }
            return cells;
        }

        virtual protected int colNo2IdxStyle(uint colNo)
        {
            // -1 is the style index for every column unless a subclass maps it.
            return -1;
        }
    }
}
