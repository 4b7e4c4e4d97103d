using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace QuasaNex.Core.Extraction
{
    /// <summary>
    /// Stateless holder of static methods; nothing here needs an instance.
    /// </summary>
    public class XmlM4DExtract
    {
        /// <summary>
        /// Accepts the input as object and tests its runtime type. Any other type leaves xDoc null,
        /// so xDoc.Root throws and the catch turns that into a null result.
        /// </summary>
        public static M4DInfo GetXmlM4DAttribute(object xml)
        {
            var result = new M4DInfo();
            try
            {
                XDocument xDoc = null;
                // A string is passed to XDocument.Load as a path or URI, not as XML text. A
                // MemoryStream is read from its current position.
                if (xml is string)
                    xDoc = XDocument.Load((string)xml);
                else if (xml is byte[])
                    xDoc = XDocument.Load((Stream)new MemoryStream(xml as byte[]));
                else if (xml is MemoryStream)
                    xDoc = XDocument.Load((Stream)(xml as MemoryStream));

                // A missing ВерсФорм compares unequal to "EMCHD_1", so that document goes to
                // ParseM4Ondovbb, which will then throw on its own ВерсФорм lookup unless the ОКУД
                // check returns null first.
                return xDoc.Root.Attribute("ВерсФорм")?.Value == "EMCHD_1" ? ParseM4DXmlOndovel(xDoc) : ParseM4Ondovbb(xDoc);
            }
            catch (Exception)
            {
                // Every failure collapses to null: unreadable input, malformed XML, and any .Value
                // read on a missing required attribute in either parser.
                return null;
            }
        }

        /// <summary>
        /// Returns null when the ОКУД check fails, and otherwise a filled M4DInfo. Required nodes
        /// such as СвДоверит, СвУпПред, ТипДовер and ТипПред are dereferenced without null checks,
        /// so their absence throws to the caller's catch.
        /// </summary>
        private static M4DInfo ParseM4Ondovbb(XDocument xDoc)
        {
            M4DInfo m4DInfo = new M4DInfo();

            // The check runs before ВерсФорм is read, so a document with another ОКУД gets null
            // here rather than an exception.
            if (xDoc.Root.Element("Документ")?.Attribute("ОКУД")?.Value != "0251222")
                return null;

            // Only "002" adds the Довер level between Документ and СвДов or СвДоверит. Every other
            // value, including "001", reads those children straight from Документ.
            var ф = xDoc.Root.Attribute("ВерсФорм").Value;
            m4DInfo.M4DGuid = ф == "002" ? xDoc.Root.Element("Документ")?.Element("Довер")?.Element("СвДов")?.Attribute("НомДовер")?.Value
                                         : xDoc.Root.Element("Документ")?.Element("СвДов")?.Attribute("НомДовер")?.Value;


            // Like the number, this path goes through Довер only for version "002".
            m4DInfo.Source = ф == "002" ? xDoc.Root.Element("Документ")?.Element("Довер")?.Element("СвДов")?.Element("СведСистОтм")?.Value
                                        : xDoc.Root.Element("Документ")?.Element("СвДов")?.Element("СведСистОтм")?.Value;

            // el stays on СвДоверит for both the INN and the name lookups below.
            var el = ф == "002" ? xDoc.Root.Element("Документ")?.Element("Довер")?.Element("СвДоверит") 
                                : xDoc.Root.Element("Документ")?.Element("СвДоверит");
            // ТипДовер chooses the sub-path: ЮЛ and ИО read ИННЮЛ, while ИП and ФЛ read ИННФЛ. Any
            // other code yields the empty string, which triggers the fallback search.
            m4DInfo.InnPrincipal = el.Attribute("ТипДовер").Value == "ЮЛ" ? el.Element("РосОргДовер").Element("СвРосОрг")?.Attribute("ИННЮЛ").Value
               : el.Attribute("ТипДовер").Value == "ИО" ? el.Element("ИнОргДовер").Element("СвИнОрг")?.Attribute("ИННЮЛ").Value
               : el.Attribute("ТипДовер").Value == "ИП" ? el.Element("ИПДовер").Element("СвИП")?.Attribute("ИННФЛ").Value
               : el.Attribute("ТипДовер").Value == "ФЛ" ? el.Element("ФЛДовер").Element("СведФизЛТ")?.Attribute("ИННФЛ").Value
               : string.Empty;

            // Runs when the typed path gave null or empty. It takes the first descendant in
            // document order carrying ИННЮЛ, and only if none exists the first carrying ИННФЛ. The
            // result can still be null.
            if (string.IsNullOrEmpty(m4DInfo.InnPrincipal))
                m4DInfo.InnPrincipal = el.Descendants().Where(w => w.Attributes().Any(a => a.Name == "ИННЮЛ")).FirstOrDefault()
                    ?.Attribute("ИННЮЛ")?.Value ??
                    el.Descendants().Where(w => w.Attributes().Any(a => a.Name == "ИННФЛ")).FirstOrDefault()
                    ?.Attribute("ИННФЛ")?.Value;


            // For ИП and ФЛ the name joins every ФИО attribute value in document order, each
            // followed by a space. For example, attributes with values "A", "B" and "C" give "A B
            // C " with a trailing space.
            m4DInfo.NamePrincipal = el.Attribute("ТипДовер").Value == "ЮЛ" ? el.Element("РосОргДовер").Element("СвРосОрг")?.Attribute("НаимОрг").Value
                : el.Attribute("ТипДовер").Value == "ИО" ? el.Element("ИнОргДовер").Element("СвИнОрг")?.Attribute("НаимОрг").Value
                : el.Attribute("ТипДовер").Value == "ИП" ? el.Element("ИПДовер").Element("СвИП")?.Element("ФИО").Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; })
                : el.Attribute("ТипДовер").Value == "ФЛ" ? el.Element("ФЛДовер").Element("СведФизЛТ")?.Element("ФИО").Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; })
                : string.Empty;

            // Here the same "002" rule picks where СвУпПред sits.
            el = ф == "002" ? xDoc.Root.Element("Документ")?.Element("Довер")?.Element("СвУпПред")
                            : xDoc.Root.Element("Документ")?.Element("СвУпПред");

            // ТипПред is read from СвУпПред itself, before el may move down to СвПред.
            var pred = el.Attribute("ТипПред").Value;

            // Only "001" descends into СвПред. For "002" and any other version, СвОрг, СведИП and
            // СведФизЛ are looked up directly under СвУпПред.
            el = ф == "001" ? el.Element("СвПред") : el;

            m4DInfo.InnConfidant = pred == "ЮЛ" ? el.Element("СвОрг")?.Attribute("ИННЮЛ").Value
                : pred == "ИП" ? el.Element("СведИП")?.Attribute("ИННФЛ").Value
                : pred == "ФЛ" ? el.Element("СведФизЛ")?.Attribute("ИННФЛ").Value
                : string.Empty;

            m4DInfo.NameConfidant = pred == "ЮЛ" ? el.Element("СвОрг")?.Attribute("НаимОрг").Value
                : pred == "ИП" ? el.Element("СведИП")?.Element("ФИО").Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; })
                : pred == "ФЛ" ? el.Element("СведФизЛ")?.Element("ФИО").Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; })
                : string.Empty;

            return m4DInfo;
        }

        /// <summary>
        /// Handles the EMCHD_1 layout. Elements are qualified with ns and attributes are not,
        /// because unprefixed attributes carry no namespace. Unlike ParseM4Ondovbb, it has no ОКУД
        /// check and no fallback INN search, so an unknown code simply leaves the empty string.
        /// </summary>
        private static M4DInfo ParseM4DXmlOndovel(XDocument xDoc)
        {
            var result = new M4DInfo();

            var ns = (XNamespace)"urn://x-artefacts/EMCHD_1";


            result.M4DGuid = xDoc.Root.Element(ns + "Документ")?.Element(ns + "Довер")?.Element(ns + "СвДов")
                ?.Attribute("НомДовер")?.Value;


            result.Source = xDoc.Root.Element(ns + "Документ")?.Element(ns + "Довер")?.Element(ns + "СвДов")?.Element(ns + "СведСист")?.Value;

            var element = xDoc.Root.Element(ns + "Документ")?.Element(ns + "Довер")?.Element(ns + "СвДоверит");

            // ТипДоверит codes "1" to "4" select the organisation, foreign organisation, ИП or ФЛ
            // path under Доверит.
            result.InnPrincipal = element.Attribute("ТипДоверит").Value == "1" ? element.Element(ns + "Доверит").Element(ns + "РосОргДовер").Element(ns + "СвРосОрг")?.Attribute("ИННЮЛ").Value :
                element.Attribute("ТипДоверит").Value == "2" ? element.Element(ns + "Доверит").Element(ns + "ИнОргДовер").Element(ns + "СвИнОрг")?.Attribute("ИННЮЛ").Value :
                element.Attribute("ТипДоверит").Value == "3" ? element.Element(ns + "Доверит").Element(ns + "ИПДовер").Element(ns + "СвИП")?.Attribute("ИННФЛ").Value :
                element.Attribute("ТипДоверит").Value == "4" ? element.Element(ns + "Доверит").Element(ns + "ФЛДовер").Element(ns + "СведФизЛТ")?.Attribute("ИННФЛ").Value : string.Empty;

            // Codes "3" and "4" join the attributes of the ФИО element found under СвИП or
            // СведФизЛТ.
            result.NamePrincipal = element.Attribute("ТипДоверит").Value == "1" ? element.Element(ns + "Доверит").Element(ns + "РосОргДовер").Element(ns + "СвРосОрг")?.Attribute("НаимОрг").Value :
                element.Attribute("ТипДоверит").Value == "2" ? element.Element(ns + "Доверит").Element(ns + "ИнОргДовер").Element(ns + "СвИнОрг")?.Attribute("НаимОрг").Value :
                element.Attribute("ТипДоверит").Value == "3" ? element.Element(ns + "Доверит").Element(ns + "ИПДовер").Element(ns + "СвИП")?.Descendants(ns + "ФИО").FirstOrDefault()?.Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; }) :
                element.Attribute("ТипДоверит").Value == "4" ? element.Element(ns + "Доверит").Element(ns + "ФЛДовер").Element(ns + "СведФизЛТ")?.Descendants(ns + "ФИО").FirstOrDefault()?.Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; }) : string.Empty;

            // СвУпПред is read under the same Документ/Довер path, and every representative branch
            // lives under Пред.
            element = xDoc.Root.Element(ns + "Документ")?.Element(ns + "Довер")?.Element(ns + "СвУпПред");

            // ТипПред accepts five codes: "1", "4" and "5" read ИННЮЛ, while "2" and "3" read
            // ИННФЛ.
            result.InnConfidant = element.Attribute("ТипПред").Value == "1" ? element.Element(ns + "Пред").Element(ns + "СвОрг")?.Attribute("ИННЮЛ").Value :
                element.Attribute("ТипПред").Value == "2" ? element.Element(ns + "Пред").Element(ns + "СведИП")?.Attribute("ИННФЛ").Value :
                element.Attribute("ТипПред").Value == "3" ? element.Element(ns + "Пред").Element(ns + "СведФизЛ")?.Attribute("ИННФЛ").Value :
                element.Attribute("ТипПред").Value == "4" ? element.Element(ns + "Пред").Element(ns + "СведФилиал")?.Attribute("ИННЮЛ").Value :
                element.Attribute("ТипПред").Value == "5" ? element.Element(ns + "Пред").Element(ns + "СведИО")?.Attribute("ИННЮЛ").Value : string.Empty;

            // Codes "2" and "3" build the name from СведФЛ/ФИО the same way, one trailing space
            // per attribute. The other codes take НаимОрг.
            result.NameConfidant = element.Attribute("ТипПред").Value == "1" ? element.Element(ns + "Пред").Element(ns + "СвОрг")?.Attribute("НаимОрг").Value :
                element.Attribute("ТипПред").Value == "2" ? element.Element(ns + "Пред").Element(ns + "СведИП")?.Element(ns + "СведФЛ")?.Element(ns + "ФИО").Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; }) :
                element.Attribute("ТипПред").Value == "3" ? element.Element(ns + "Пред").Element(ns + "СведФизЛ")?.Element(ns + "СведФЛ")?.Element(ns + "ФИО").Attributes().Aggregate(string.Empty, (o, a) => { o += a?.Value + " "; return o; }) :
                element.Attribute("ТипПред").Value == "4" ? element.Element(ns + "Пред").Element(ns + "СведФилиал")?.Attribute("НаимОрг").Value :
                element.Attribute("ТипПред").Value == "5" ? element.Element(ns + "Пред").Element(ns + "СведИО")?.Attribute("НаимОрг").Value : string.Empty;

            return result;
        }

        /// <summary>
        /// Plain result object with all values as strings. Any property may be null when its path
        /// is absent, or empty when a type code is unrecognised.
        /// </summary>
        public class M4DInfo
        {
            /// <summary>
            /// Filled from the НомДовер attribute of СвДов in both layouts.
            /// </summary>
            public string M4DGuid { get; set; }
            public string InnPrincipal { get; set; }
            public string NamePrincipal { get; set; }
            public string InnConfidant { get; set; }
            public string NameConfidant { get; set; }
            public string Source { get; set; }
        }
    }
}
