/*
 * Carries a collation's date range, document direction, Excel file name and per-sheet rows keyed
 * by sheet name.
 */
using RalleRo.Data.Factories.TreeView;
using System;
using System.Linq;
using System.Collections.Generic;
using DiadocCollation.ExcelExchange;

namespace DiadocCollation
{
    public class CollationArgs
    {
        public DateTime dt1 { get;set; }
        public DateTime dt2 { get;set; }
        public DocumentRoute Direction { get; set; }

        public string StrDirection
        {
            // Any direction other than Inbound is shown as outgoing.
            get => DocumentRoute.Inbound != Direction ? "Исходящий" : "Входящий";
        }

        public string xlFileName { get; set; }
        public ExcelExchange.sheetDescriptor[] sheetDescriptors { get; set; }
        public Dictionary<string, IList<OrgDocGuid>> dictSheetsData;

        public IList<OrgDocGuid> getXlSheetData()
        {
            // Reads the entry keyed by the first descriptor's Name, so an empty descriptor array
            // or a missing key throws, and dictSheetsData must be filled first.
            return dictSheetsData[sheetDescriptors.First().Name];
        }
    }
}
