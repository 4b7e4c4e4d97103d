/*
 * Describes a sheet by name, an optional tag and a row range.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using RENBERIO.LannoZo.Client.Exchange.Excel;

namespace DiadocCollation.ExcelExchange
{
    public struct sheetDescriptor
    {
        public string tag;
        public string Name;
        public int startRowNo;
        public int lastRowNo;
        public sheetDescriptor(string Name, int aStartRowNo = 0, int aLastRowNo = 0, string tag = null)
        {
            this.Name = Name;
            // startRowNo defaults to 1 and is replaced only by a positive aStartRowNo, so 0 or a
            // negative value keeps 1. lastRowNo is copied as given, 0 included.
            this.startRowNo = 1;
            this.tag = tag;
            if (aStartRowNo > 0)
            {
                startRowNo = aStartRowNo;
            }
            lastRowNo = aLastRowNo;
        }
    }
}
