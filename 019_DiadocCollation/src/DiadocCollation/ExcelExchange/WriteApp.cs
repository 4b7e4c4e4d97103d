using RalleRo.FlexColumns;
using QuasaNex.Kernel.exchange;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using System.Media;
using RENBERIO.LannoZo.Client.Exchange.Excel;
using Office;

namespace DiadocCollation.ExcelExchange
{
}
