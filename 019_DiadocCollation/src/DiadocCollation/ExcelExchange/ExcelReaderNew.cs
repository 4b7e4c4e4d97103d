/*
 * Base class for readers that map row cells to actions by column letter. A subclass builds
 * Descriptors with cd, pairs a row's cells with them through getJunction, then runs each pair's
 * action with execCellDescriptorPairs. The static helpers convert cell references and clean
 * numeric text.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENBERIO.LannoZo.Client.Exchange.Excel;

namespace DiadocCollation.ExcelExchange
{
    public abstract class ExcelReaderNew
    {
        protected Descriptor[] Descriptors;

        protected readonly ExcelDataExtractor xtr;

        public ExcelReaderNew(ExcelDataExtractor xtr)
        {
            this.xtr = xtr;
        }

        /// <summary>
        /// Shorthand for a Descriptor. The type defaults to "s" and the action to none.
        /// </summary>
        protected Descriptor cd(string r, string t = "s", Action<Cell> a = null)
        {
            return new Descriptor { cellRef = r, cellType = t, action = a };
        }

        protected IList<CellDescriptorPair> getJunction(IEnumerable<Cell> row, Descriptor[] descriptors)
        {
            // An inner join on column letters. Cells in columns without a descriptor, and
            // descriptors without a cell in this row, do not appear in the result.
            return row.Join(descriptors, c => columnReference(c.CellReference), d => d.cellRef, (c, d) => new CellDescriptorPair { descriptor = d, cell = c }).ToList();
        }

        protected void execCellDescriptorPairs(IEnumerable<CellDescriptorPair> cdPairs)
        {
            foreach (var cdPair in cdPairs.Where(w => w.descriptor.action != null))
                 cdPair.descriptor.action(cdPair.cell);
        }


        protected class Descriptor
        {
            public string cellRef;
            public string cellType;
            public Action<Cell> action;
        }

        protected class CellDescriptorPair
        {
            public Cell cell;
            public Descriptor descriptor;
        }

        protected static string columnReference(string cellReference)
        {
            var columnReference = string.Empty;
            // Collects characters up to the first digit, so "ab12" gives "AB".
            foreach (var char1 in cellReference)
            {
                if (char1 >= '0' && char1 <= '9') break;
                columnReference += char1;
            }
            return columnReference.ToUpper();
        }

        protected static int columnReferenceToNo(string ccolumnReference)
        {
            // Reads the letters as a base-26 number with A=1. "AB" gives 1*26 + 2*1 = 28. It
            // expects upper-case letters, as columnReference returns.
            return ccolumnReference.Select((c, i) => ((c - 65 + 1) * ((int)Math.Pow(26, ccolumnReference.Length - i - 1)))).Sum();
        }

        protected static string refineryNumb(string value)
        {
            var helper = string.Empty;
            foreach (char ch in value.ToCharArray())
            {
                // Keeps digits and dots, turns commas into dots, and drops everything else. "1
                // 234,50 р." becomes "1234.50".
                helper += "0123456789.".Contains(ch) ? ch.ToString()
                    : ','.Equals(ch) ? "."
                    : string.Empty;
            }

            decimal number;

            // The parse uses the invariant culture, so the dot form is read the same on
            // every machine.
            if (!decimal.TryParse(helper, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                return string.Empty;

            // Text that does not parse gives an empty string. The result is formatted with the
            // current culture.
            return number.ToString();
        }

    }
}
