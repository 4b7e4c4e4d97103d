/*
 * Declares the sale/buy book kind, whose Russian-named members alias btSale and btBuy, and a
 * column caption paired with its width.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using RENBERIO.LannoZo.Client.Exchange.Excel;
using System.Media;

namespace DiadocCollation.ExcelExchange
{
    public enum BookType
    {
        btNone,
        btSale,
        btBuy,
        Продажи = btSale,
        Покупки = btBuy
    };

    public struct columnCaption
    {
        public uint width;
        public string caption;
    }
}
