/*
 * Pulls plain text out of Open XML packages with the OpenXml SDK: RetrieveWordText handles Word
 * documents and GetSpreadsheetText handles Excel workbooks. Each method reads from the FileInfo
 * when the base class holds one, and otherwise from the byte array. Neither throws: any failure is
 * logged, and whatever text was gathered up to that point is returned.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.IO;
using System.Linq;

namespace TextReader
{
    public class ExtractOpenXmlText : ExtractTextAbstract
    {
        public ExtractOpenXmlText(object innerInfo) : base(innerInfo)
        {
        }

        /// <summary>
        /// Возвращает текст документа Word.
        /// </summary>
        public string RetrieveWordText()
        {
            string text = string.Empty;
            Stream _stream = null;
            try
            {
                // ThatFile wins over Bytes even when both are set for a long path. The document is
                // opened editable, so the file is read fully into memory first; anything the
                // package writes back then lands in the copy, not on disk.
                if (ThatFile != null)
                    _stream = new MemoryStream(File.ReadAllBytes(ThatFile.FullName));
                else
                {
                    _stream = new MemoryStream(Bytes);
                }

                OpenSettings os = new OpenSettings();
                using (WordprocessingDocument wordDoc = WordprocessingDocument.Open(_stream, true, os))
                {
                    // Each top-level body element (paragraph, table and so on) adds its
                    // concatenated InnerText plus one space, so a table's cells run together
                    // within one chunk. Footers and then headers are appended after the body.
                    text = wordDoc.MainDocumentPart.Document.Body.ChildElements.Aggregate(string.Empty, (o, e) => o += e.InnerText + " ");  //https://stackoverflow.com/questions/215855/how-to-read-text-from-a-word-file-using-openxml
                    foreach (var footerPart in wordDoc.MainDocumentPart.FooterParts)
                    {
                        text += footerPart.Footer.InnerText + " ";
                    }
                    foreach (var headerpart in wordDoc.MainDocumentPart.HeaderParts)
                    {
                        text += headerpart.Header.InnerText + " ";
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logging without rethrowing lets InnerTextClass receive an empty or partial
                // string instead of failing the whole request.
                _logger.Error(ex);
            }
            finally
            {
                if (_stream != null)
                {
                    _stream.Dispose();
                }
            }

            return text;
        }

        /// <summary>
        /// Возвращает текст листов документа Spreadsheet (Excel)
        /// </summary>
        /// <returns>Текст листов через пробел.</returns>
        public string GetSpreadsheetText()
        {
            string spreadsheetText = string.Empty;

            Stream _stream = null;
            try
            {
                if (ThatFile != null)
                    _stream = ThatFile.OpenRead();
                else
                {
                    _stream = new MemoryStream(Bytes);
                }

                using (SpreadsheetDocument spreadsheetDoc = SpreadsheetDocument.Open(_stream, false))
                {
                    WorkbookPart workbookPart = spreadsheetDoc.WorkbookPart;
                    foreach (WorksheetPart _wsp in workbookPart.WorksheetParts)
                    {
                        foreach (SheetData _sd in _wsp.Worksheet.Elements<SheetData>())
                        {
                            foreach (Row r in _sd.Elements<Row>())
                            {
                                // Each row adds every child cell's InnerText followed by a space.
                                // For shared-string cells that InnerText is the numeric index into
                                // the string table, not the words, which is why the table itself
                                // is appended below.
                                spreadsheetText += r.ChildElements.Aggregate(string.Empty, (o, e) => o += e.InnerText + " ");
                            }
                        }
                    }

                    // Appends every shared string in table order. A workbook without a
                    // shared-string part throws here, and the catch then returns only the row text
                    // collected so far.
                    foreach (DocumentFormat.OpenXml.OpenXmlElement sst in workbookPart.SharedStringTablePart.SharedStringTable)
                    {
                        spreadsheetText += sst.InnerText + " ";
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                if (_stream != null)
                {
                    _stream.Dispose();
                }
            }

            return spreadsheetText;
        }
    }
}
