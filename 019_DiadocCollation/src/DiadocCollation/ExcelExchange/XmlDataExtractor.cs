/*
 * Reads a purchase-book or sales-book XML file into a dictionary keyed by book descriptor.
 * extractData opens the file, loads it as an XmlDocument and passes the root to parseDocument,
 * which looks only at the first Документ element. That element's КНД attribute is checked against
 * four known codes. Each known code adds one descriptor with an empty list, and the matching
 * СвПокупка or СвПродаж children become BookProperties rows appended to that list. An unknown or
 * missing code leaves the dictionary empty, and the same dictionary instance is returned to the
 * caller.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Linq;

using DiadocCollation.ExcelExchange;

namespace DiadocCollation.ExcelExchange
{
    public class XmlDataExtractor : IDisposable
    {
        private string xmlFileName;
        /// <summary>
        /// Created once per extractor; for a recognised code it holds one entry, and every row goes
        /// into that entry's list.
        /// </summary>
        readonly Dictionary<BookDescriptor, IList<BookProperties>> extracted;

        public XmlDataExtractor(string xmlFileName)
        {
            this.xmlFileName = xmlFileName;
            extracted = new Dictionary<BookDescriptor, IList<BookProperties>>();
        }
        #region IDisposable Members

        /// <summary>
        /// Holds no resources of its own; the file stream is closed inside loadFromFile.
        /// </summary>
        public void Dispose()
        {
            
        }

        #endregion
        public Dictionary<BookDescriptor, IList<BookProperties>> extractData()
        {
            loadFromFile(xmlFileName);
            return extracted;
        }

        private void loadFromFile(string fileName)
        {
            // FileMode.Open throws if the file does not exist, and the exception is not caught
            // here.
            using (FileStream fs = File.Open(fileName
            , FileMode.Open, FileAccess.Read))
            {
                parse(fs);
            }
        }

        private void parse(Stream xmlStream)
        {
            var doc = new System.Xml.XmlDocument();
            doc.Load(System.Xml.XmlReader.Create(xmlStream));

            var root = doc.DocumentElement;
            parseDocument(root);
        }

        /// <summary>
        /// For any other code it leaves bookName empty and bType as btNone, which parseDocument
        /// treats as no book.
        /// </summary>
        private void setBookName(string knd, out string bookName, out BookType bType)
        {
            bType = BookType.btNone;
            bookName = string.Empty;
            switch (knd)
            {
                case "1115102":
                    {
                        bookName = "Книга покупок";
                        bType = BookType.btBuy;
                        break;
                    }
                case "1115105":
                    {
                        bookName = "Книга покупок, доп. лист";
                        bType = BookType.btBuy;
                        break;
                    }
                case "1115103":
                    {
                        bookName = "Книга продаж";
                        bType = BookType.btSale;
                        break;
                    }
                case "1115106":
                    {
                        bookName = "Книга продаж, доп. лист";
                        bType = BookType.btSale;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void parseDocument(System.Xml.XmlElement root)
        {
            // Only the first Документ element anywhere under the root is used. If there is none,
            // element is null, A returns an empty string and nothing is added.
            var elements = root.GetElementsByTagName("Документ").OfType<System.Xml.XmlElement>();
            var element = elements.FirstOrDefault();
            string Knd = A(element, "КНД");
            if (!string.IsNullOrEmpty(Knd))
            {
                string bookName = string.Empty;
                BookType bType = BookType.btNone;
                setBookName(Knd, out bookName, out bType);
                if ((!string.IsNullOrEmpty(bookName)) && (bType != BookType.btNone))
                {
                    // This runs before the rows are read because AddBookProps appends to the first
                    // dictionary entry.
                    extracted.Add(new BookDescriptor(bookName, bType), new List<BookProperties>());
                }

                // The additional-sheet codes go through their own handlers, but those read the
                // same attributes as the main books.
                switch (Knd)
                {
                    case "1115102":
                        {
                            foreach (var B in getSubElements(element, "СвПокупка"))
                            {
                                execBuys(B);
                            }
                            break;
                        }
                    case "1115105":
                        {
                            foreach (var B in getSubElements(element, "СвПокупка"))
                            {
                                execBuysAdd(B);
                            }
                            break;
                        }
                    case "1115103":
                        {
                            foreach (var B in getSubElements(element, "СвПродаж"))
                            {
                                excecSales(B);
                            }
                            break;
                        }
                    case "1115106":
                        {
                            foreach (var B in getSubElements(element, "СвПродаж"))
                            {
                                excecSalesAdd(B);
                            }
                            break;
                        }

                    default:
                        break;
                }

            }
            
        }

        private void execBuys(System.Xml.XmlElement E)
        {
            // Missing attributes arrive as empty strings; the date becomes null if it does not
            // match the expected format.
            AddBookProps(A(E, "НаимОрг"), getInn(A(E, "ИННЮЛ"), A(E, "ИННФЛ")), A(E, "КПП"), A(E, "НомСчФ"), A(E, "ДатаСчФ"));
        }

        private void execBuysAdd(System.Xml.XmlElement E)
        {
            execBuys(E);
        }

        /// <summary>
        /// The legal-entity INN wins when present; otherwise the individual INN is used, and that
        /// may itself be empty.
        /// </summary>
        private string getInn(string innYL, string innFL)
        {
            if (string.IsNullOrEmpty(innYL))
            {
                return innFL;
            }
            return innYL; 
        }

        private void excecSales(System.Xml.XmlElement E)
        {
            AddBookProps(A(E, "НаимОрг"), getInn(A(E, "ИННЮЛ"), A(E, "ИННФЛ")), A(E, "КПП"), A(E, "НомСчФ"), A(E, "ДатаСчФ"));
        }

        private void excecSalesAdd(System.Xml.XmlElement E)
        {
            excecSales(E);
        }

        private void AddBookProps(string org, string inn, string kpp, string docNo, string docDate)
        {
            // This is reached only for the four codes that created an entry, so First() has an
            // entry to use.
            extracted.First().Value.Add(new BookProperties() { Org = org, Inn = inn, Kpp = kpp, DocNo = docNo, DocDate = StrToDT(docDate) });
        }

        private string A(System.Xml.XmlElement E, string attrName)
        {
            // Never returns null, so callers can pass the result straight to string checks.
            if (E != null && E.HasAttribute(attrName))
            { 
                return E.GetAttribute(attrName);
            }
            return string.Empty;
        }

        private DateTime? StrToDT(string strDate)
        {
            string format = "dd.MM.yyyy";
            // Parsing is exact and culture-independent: two-digit day and month, dots as
            // separators and a four-digit year. Anything else, including an empty string, gives
            // null.
            if ((!string.IsNullOrEmpty(strDate)) && (DateTime.TryParseExact(strDate, format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime res)))
            {
                return res;
            }

            return null;
        }

        private IEnumerable<System.Xml.XmlElement> getSubElements(System.Xml.XmlElement E, string subElementName)
        {
            // Returns only direct children with exactly this name; deeper descendants are ignored.
            return E.ChildNodes.OfType<System.Xml.XmlElement>().Where(w => subElementName == w.Name);
        }
    }
   
}
