using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using System.Media;
using RENBERIO.LannoZo.Client.Exchange.Excel;

namespace DiadocCollation.ExcelExchange
{
}
