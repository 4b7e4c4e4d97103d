/*
 * Entry point that picks an extractor by the lower-cased file extension and returns its text, or
 * an empty string for unsupported types. Callers pass either a FileInfo or a byte array with an
 * extension that includes the leading dot. The chosen class then reads whichever of the two it
 * received.
 */
using NLog;
using System;
using System.IO;
using System.Linq;

namespace TextReader
{
    public class InnerTextClass
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        static string[] xlsxExt = new[] { ".xlsx", ".xlsxm" };
        public static string GetInnerText(FileInfo fileInfo)
        {
            string fileExtents = fileInfo.Extension.ToLower();
            return InnerText(fileInfo, fileExtents);
        }

        public static string GetInnerText(byte[] bytes, string extention)
        {
            //Каждый вызов ссылается на одну ссылку, нужно копировать массив.
            byte[] ocrBytes = new byte[bytes.Length];
            bytes.CopyTo(ocrBytes, 0);
            // The extension must keep its dot, e.g. ".PDF" becomes ".pdf". Only the image check
            // tolerates a missing dot, because it trims it.
            var text = InnerText(ocrBytes, extention.ToLower());
            if (String.IsNullOrEmpty(text))
            {
                LogManager.GetCurrentClassLogger().Info("Неудача распознавания текста " + extention);
            }
            return text;
        }

        /// <summary>
        /// Branches are tested in order. "Report.DOCX" maps to ".docx" and OpenXml, and ".xls" and
        /// ".xlsm" go through Office Interop. "scan.JPG" becomes "jpg", which is found in
        /// Auxiliary.BitmapExtention, so it goes to OCR.
        /// </summary>
        static string InnerText(object textSource, string extention)
        {
            string text;
            if (extention == ".docx")
            {
                text = new ExtractOpenXmlText(textSource).RetrieveWordText();   ///Документ Word
            }
            else if (xlsxExt.Contains(extention))
            {
                text = new ExtractOpenXmlText(textSource).GetSpreadsheetText(); ///Excel
            }
            else if (extention == ".doc")
            {
                text = new InteropOfficeText(textSource).ReadWordText();  ///Документ Word
            }
            else if (extention == ".xls" || extention == ".xlsm")
            {
                text = new InteropOfficeText(textSource).ReadExcelText(); ///Excel
            }
            else if (extention == ".pdf")
            {
                text = new PdfImageText(textSource).GetPdfText();  ///PDF
            }
            else if (Auxiliary.BitmapExtention.Contains(extention.TrimStart('.')))
            {
                text = new PdfImageText(textSource).ReadOcr();
            }
            else if (extention == ".xml")
            {
                text = new XmlTextText(textSource).GetXmlText();
            }
            else if (extention == ".txt" || Auxiliary.IsTextFile(textSource))
            {
                text = new XmlTextText(textSource).GetTextFileText();
            }
            else
            {
                text = string.Empty;
            }

            return text;
        }
    }
}
