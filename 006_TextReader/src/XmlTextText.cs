/*
 * Reads XML and plain-text sources for InnerTextClass. Both methods log any failure and return an
 * empty string, so malformed XML or an unreadable file never throws to the caller.
 */
using NLog;
using System;
using System.IO;
using System.Xml.Linq;


namespace TextReader
{
    public class XmlTextText : ExtractTextAbstract
    {
        public XmlTextText(object innerInfo) : base(innerInfo)
        {
        }

        /// <summary>
        /// Получить текст из Xml-файла
        /// </summary>
        public string GetXmlText()
        {
            try
            {
                XDocument xdoc = new XDocument();
                // Unlike the other readers, this one checks Bytes first, so a long-path FileInfo,
                // which also carries Bytes, is parsed from memory.
                if (Bytes != null)
                {
                    xdoc = XDocument.Load(new MemoryStream(Bytes));
                }
                else
                {
                    xdoc = XDocument.Load(ThatFile.FullName);
                }

                // The result is the XML re-serialised without added indentation, markup and
                // attributes included, not just the element text.
                return xdoc.ToString(SaveOptions.DisableFormatting);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Получить текст из Text файла.
        /// </summary>
        /// <returns></returns>
        public string GetTextFileText()
        {
            try
            {
                string str = string.Empty;
                // File.ReadAllText and StreamReader both detect a byte-order mark and otherwise
                // decode as UTF-8. With neither source set, the result is empty.
                if (ThatFile != null)
                {
                    str = System.IO.File.ReadAllText(ThatFile.FullName);
                }
                else if (Bytes != null)
                {
                    str = new StreamReader(new MemoryStream(Bytes)).ReadToEnd();
                }

                return str;
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex);
                return string.Empty;
            }
        }
    }
}
