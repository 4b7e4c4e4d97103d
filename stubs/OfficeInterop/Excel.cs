// Stand-in for Microsoft Excel automation (Microsoft.Office.Interop.Excel), only the members TextReader calls.
// Workbooks (.xls, .xlsx, .xlsm) are read through ExcelDataReader; values come back as Excel's Value2 gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Every sheet is read into memory at Open, so Close and Quit do nothing and DisplayAlerts is
    /// never read. Excel would release the workbook or end its own process.
    /// </summary>
    public class Application
    {
        public bool DisplayAlerts { get; set; } = true;
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            var book = new Workbook();
            using (var stream = File.OpenRead(Filename))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i) is DateTime d ? d.ToOADate() : reader.GetValue(i);
                        rows.Add(row);
                    }
                    book.Worksheets.Add(new Worksheet { UsedRange = new Range(rows) });
                } while (reader.NextResult());
            return book;
        }
    }

    public interface _Workbook
    {
        Sheets Worksheets { get; }
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }
    public class Workbook : _Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Sheets : IEnumerable
    {
        readonly List<Worksheet> list = new List<Worksheet>();
        internal void Add(Worksheet sheet) => list.Add(sheet);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class Worksheet
    {
        public Range UsedRange { get; internal set; }
    }

    /// <summary>A block of cells. Value2 is one value for a single cell, else an object[,] indexed from 1.</summary>
    public class Range
    {
        readonly object value2;
        internal Range(List<object[]> rows)
        {
            int columns = 1;
            rows.ForEach(r => columns = Math.Max(columns, r.Length));
            var data = (object[,])Array.CreateInstance(typeof(object), new[] { Math.Max(rows.Count, 1), columns }, new[] { 1, 1 });
            for (int i = 0; i < rows.Count; i++)
                for (int j = 0; j < rows[i].Length; j++)
                    data[i + 1, j + 1] = rows[i][j];
            Rows = new Range(data.GetLength(0));
            Columns = new Range(columns);
            value2 = data.Length == 1 ? data[1, 1] : data;
        }
        Range(int count) { Count = count; }
        public object Value2 => value2;
        public int Count { get; }
        public Range Rows { get; }
        public Range Columns { get; }
    }
}
