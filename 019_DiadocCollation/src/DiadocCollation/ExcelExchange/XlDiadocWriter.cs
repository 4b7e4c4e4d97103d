/*
 * Writes a header row and data rows into a new .xlsx file in the user's Personal folder and
 * returns that file's path. Execute first picks a free file name. It then sets the column widths
 * from colCaptions in order, appends one row of captions, and appends one row per inner list of
 * rows. Finally it writes everything as a single sheet under the given name.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.IO;

namespace DiadocCollation.ExcelExchange
{
    public class XlDiadocWriter
    {
        IList<columnCaption> colCaptions;
        IList<IList<string>> rows;
        string fileName;

        public XlDiadocWriter(string fileName, IList<columnCaption> colCaptions, IList<IList<string>> rows)
        {
            this.fileName = fileName;
            this.colCaptions = colCaptions;
            this.rows = rows;
        }

        /// <summary>
        /// Sample 0 gives fileName.xlsx, and sample 3 gives fileName_3.xlsx.
        /// </summary>
        string createDocPath(int sampleNo = 0) => 
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), $"{fileName}{(sampleNo == 0 ? "" : "_"+sampleNo.ToString())}.xlsx");

        public string Execute(string sheetName)
        {
            string localPath = createDocPath();

            // crutch for unicalization file name
            int i = 1;
            // Tries report.xlsx, then report_1.xlsx, report_2.xlsx and so on until no file exists
            // at that path.
            while (File.Exists(localPath))
            {
                localPath = createDocPath(i++);
            }

            ExcelWriter shw = new ExcelWriter(localPath);

            uint col = 1;

            Row r;
            foreach (var cc in colCaptions)
            {
                shw.appendXLColumn(col++, cc.width);
            }
            r = shw.newRow();
            foreach (var cc in colCaptions)
            {
                shw.appendCellToRow(r, cc.caption);
            }

            foreach (var rowDesc in rows)
            {
                r = shw.newRow();
                foreach (var rowItem in rowDesc)
                {
                    shw.appendCellToRow(r, rowItem);
                }
            }
            shw.WriteSheet(sheetName);

            return localPath;
        }
    }
}
