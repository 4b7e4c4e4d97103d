/*
 * Enumerates cell alignment, word-wrap and data-type options, each defaulting to zero, and holds
 * Excel number format codes.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using System.Media;


namespace RENBERIO.LannoZo.Client.Exchange.Excel
{
    public enum cellAlignment
    {
        alDefault=0,
        alLeft,
        alRight,
        alCenter
    }
    public enum cellWordWrap
    {
        wwDefault=0,
        wwWrap,
        wwNo
    }

    public enum cellDataType
    {
        dtString=0,
        dtDate,
        dtNumber,
        dtInteger
    }

    public static class Consts
    {
        /// <summary>
        /// The dots are escaped so they print literally.
        /// </summary>
        public const string dateFormat = @"dd\.mm\.yyyy";
        public const string intFormat = "### ### ### ##0";
        public const string fracFormat2 = "### ### ### ##0.00";
        public const string fracFormat4 = "### ### ### ##0.0000";
        /// <summary>
        /// Shows at least two and at most fifteen decimals, and omits trailing zeros beyond the
        /// second.
        /// </summary>
        public const string fracFormatOmny = "### ### ### ##0.00#############";
    }
}
