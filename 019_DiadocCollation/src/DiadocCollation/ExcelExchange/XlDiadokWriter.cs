/*
 * Writes plain string rows through the XlWriter pipeline, using the base constructor that takes
 * widths, captions and rows, and the base DataRow2Cells; only the style per column is chosen here.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections.Generic;

namespace DiadocCollation.ExcelExchange
{
    public class XlDiadokWriter : XlWriter
    {

        public XlDiadokWriter(string fileName, 
            IList<uint> colWidths, 
            IList<string> colCaptions,
            IList<IList<string>> rows) : base(fileName, colWidths, colCaptions, rows){  }

        override protected int colNo2IdxStyle(uint colNo)
        {
            // Columns 1–3 and any column past 7 share one style index, 4–6 another and 7 a third.
            switch (colNo)
            {
                case 1:
                case 2:
                case 3:
                    return 5;
                case 4:
                case 5:
                case 6:
                    return 8;
                case 7:
                    return 9;
                default:
                    return 5;
            }
        }

    }
}
