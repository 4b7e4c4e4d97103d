/*
 * Turns each BookExcelArxiveProps row of a collation task into fourteen spreadsheet cells for the
 * XlWriter pipeline: five operator fields, four sums, then five archive fields. The base Execute
 * pulls rows through the DataRows override and calls DataRow2Cells once per row. NC builds each
 * cell with the style chosen by colNo2IdxStyle. Before that, ss and ds turn sums and dates into
 * strings.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
    public class XlBookWriter : XlWriter
    {
        XlTaskBookCollation task;

        /// <summary>
        /// Captions and widths come from the task, and only whoever fills the task keeps their
        /// count in step with the fourteen data columns. The one-argument base constructor leaves
        /// the base row list unset, since rows are served by the DataRows override.
        /// </summary>
        public XlBookWriter(string fileName, XlTaskBookCollation task)
            : base(fileName)
        {
            this.task = task;
            setColCaptions(task.colCaptions);
            setColWidths(task.colWidths);
        }

        protected override IEnumerable<object> DataRows => task.DataRows;

        override protected IList<Cell> DataRow2Cells(ExcelWriter W, object dataRow)
        {
            uint i = 0;
            IList<Cell> cells = new List<Cell>();
            // A row of any other type yields null here, and the first field read below then
            // throws.
            BookExcelArxiveProps row = dataRow as BookExcelArxiveProps;
            {
                string V;
                // The pre-increment numbers columns from 1, so each column number lines up with
                // its case in colNo2IdxStyle.
                NC(cells, W, ++i, V = row.Org);  // Опер. ЭДО
                NC(cells, W, ++i, V = row.Inn);  // Опер. ИНН
                NC(cells, W, ++i, V = row.Kpp);// Опер. КПП
                NC(cells, W, ++i, V = row.DocNo);// Опер. DOCnO
                NC(cells, W, ++i, V = ds(row.DocDate));// Опер. DocDt
                NC(cells, W, ++i, V = ss(row.SumAll), CellValues.Number);// Опер. SumAll
                NC(cells, W, ++i, V = ss(row.SumTax), CellValues.Number);// Опер. SumTax
                NC(cells, W, ++i, V = ss(row.arxSumAll), CellValues.Number);// Арх. SumAll
                NC(cells, W, ++i, V = ss(row.arxSumTax), CellValues.Number);// Арх. SumTax
                NC(cells, W, ++i, V = row.arxOrg);  // Арх. ЭДО
                NC(cells, W, ++i, V = row.arxInn);  // Арх. ИНН
                NC(cells, W, ++i, V = row.arxKpp);// Арх. КПП
                NC(cells, W, ++i, V = row.arxDocNo);// Арх. DOCnO
                NC(cells, W, ++i, V = ds(row.arxDocDate));// Арх. DocDt

            }
            // Drops the null placeholders NC adds for disabled columns, so the remaining cells
            // close up.
            return cells.Where(c => null != c).ToList();
        }



        protected override int colNo2IdxStyle(uint colNo)
        {
            // Columns 1–5 are the operator fields, 6–9 the sums and 10–14 the archive fields; any
            // other number gets -1, as in the base class.
            switch (colNo)
            {
                case 1:
                    return 5;
                case 2:
                    return 6;
                case 3:
                    return 6;
                case 4:
                    return 5;
                case 5:
                    return 6;

                case 6:
                    return 11;
                case 7:
                    return 11;
                case 8:
                    return 12;
                case 9:
                    return 12;

                case 10:
                    return 8;
                case 11:
                    return 9;
                case 12:
                    return 9;
                case 13:
                    return 8;
                case 14:
                    return 9;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// A missing sum becomes an empty cell, not zero; a present one is written with a dot, as the
        /// value of a numeric cell must be whatever the culture.
        /// </summary>
        private static string ss(decimal? sum)
        {
            if (!sum.HasValue)
                return string.Empty;
            // Decimal keeps its scale, so for example 1234.50m is written as "1234.50".
            return sum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static string ds(DateTime? dt)
        {
            if (!dt.HasValue)
                return string.Empty;
            // Dots in a custom format are literal, so the date uses dots whatever the culture. A
            // missing date, like a missing sum, gives an empty string.
            return dt.Value.ToString("dd.MM.yyyy");
        }

        private void NC(IList<Cell> lst, ExcelWriter W, uint colNo, string V, CellValues DT = default(CellValues))
        {
            // A disabled column still uses up its number and leaves a null, which DataRow2Cells
            // filters out before returning.
            if (columnDisabled(colNo))
            {
                lst.Add(null);
                return;
            }
            // An omitted type falls back to a string cell; the sum columns pass Number explicitly.
            if (DT == default(CellValues)) DT = CellValues.String;
            lst.Add(W.newCell(V, colNo2IdxStyle(colNo), DT));
        }

        private bool columnDisabled(uint colNo)
        {
            return false;
        }


    }

}
