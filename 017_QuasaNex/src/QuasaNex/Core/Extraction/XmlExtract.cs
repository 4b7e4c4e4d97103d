/*
 * Reads an XML document given as a path or URI string, a byte array or a MemoryStream, and copies
 * identifying fields into a ReturnValue. GetXmlAttribute loads the document and passes it to
 * ParseXDoc, which picks a branch by the КНД attribute value and fills in numbers, dates, seller
 * and buyer details, a title and a TypeNamedId. GetKndXmlAttribute goes through InitXDocument and
 * ParseServiceXDoc and returns only the first КНД attribute found anywhere in the tree. Both
 * public methods turn any exception into null. EdoOperators holds a static lookup table from short
 * string codes to a full name and a short name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QuasaNex.Core.Extraction
{
    public class XmlExtract
    {
        /// <summary>
        /// The parameter is typed as object so one entry point takes three kinds of input. Any
        /// other type leaves xDoc null, ParseXDoc then throws on xDoc.Descendants, and the catch
        /// returns null. A caller therefore gets null both for a load or parse failure and, through
        /// ParseXDoc, for a document whose КНД matches no branch.
        /// </summary>
        public static ReturnValue GetXmlAttribute(object xml)
        {
            ReturnValue result = new ReturnValue();

            try
            {
                XDocument xDoc = null;

                if (xml is string)
                {
                    // XDocument.Load(string) treats the string as a file path or URI, not as XML
                    // markup. Passing raw XML text fails to load and ends in the null return.
                    xDoc = XDocument.Load((string)xml);
                }
                else if (xml is byte[])
                {
                    // Wraps the bytes in a stream so Load can read them. The encoding is taken
                    // from a byte order mark or the XML declaration.
                    xDoc = XDocument.Load(new MemoryStream(xml as byte[]));
                }
                else if (xml is MemoryStream)
                {
                    // Load reads from the stream's current position. A MemoryStream that has
                    // already been read to its end gives no root element, so Load throws and the
                    // method returns null.
                    xDoc = XDocument.Load(xml as MemoryStream);
                }

                // ParseXDoc's null for an unrecognised КНД passes straight through as the result.
                result = ParseXDoc(xDoc);
            }
            catch (Exception)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Builds the result from the КНД code. The two transfer codes and the two correction codes
        /// each share one layout. The two buyer-title codes capture only a file reference. Any
        /// other code, or no code at all, leaves result null.
        /// </summary>
        private static ReturnValue ParseXDoc(XDocument xDoc)
        {
            ReturnValue result = null;

            // The first lookup searches the whole tree for a Документ element. The later lookups
            // take Документ only as a direct child of the root. If Документ is nested deeper, the
            // КНД is still found but documentElement is null, so number, date and party fields
            // come out null. The ИнфПок fallback serves files that have no Документ.
            string knd = xDoc.Descendants("Документ").FirstOrDefault()?.Attribute("КНД")?.Value ??
                         xDoc.Root.Element("ИнфПок")?.Attribute("КНД")?.Value;

            // Only the universal transfer branch reads this element. The correction branch uses
            // СвКСчФ for its own fields.
            XElement documentElement = xDoc.Root.Element("Документ")?.Element("СвСчФакт");

            // Each field uses ?? to try the first attribute name and then the second. Whichever
            // naming scheme the file uses fills the field, and the first name wins when both are
            // present.
            if (knd == "1115131" || knd == "1115125")
            {
                // CorrDocNum comes from either ИспрДок or ИспрСчФ. Whether it is empty later
                // decides between the base TypeNamedId and the Revision one.
                result = new ReturnValue
                {
                    DocType = XmlDocType.Upd,
                    DocNum = documentElement?.Attribute("НомерДок")?.Value ?? documentElement?.Attribute("НомерСчФ")?.Value,
                    DocDate = documentElement?.Attribute("ДатаДок")?.Value ?? documentElement?.Attribute("ДатаСчФ")?.Value,
                    DocName = xDoc.Root.Element("Документ")?.Attribute("ПоФактХЖ")?.Value,
                    CorrDocNum = documentElement?.Element("ИспрДок")?.Attribute("НомИспр")?.Value ?? documentElement?.Element("ИспрСчФ")?.Attribute("НомИспрСчФ")?.Value,
                    CorrDocDate = documentElement?.Element("ИспрДок")?.Attribute("ДатаИспр")?.Value ?? documentElement?.Element("ИспрСчФ")?.Attribute("ДатаИспрСчФ")?.Value,
                    IdEdo = xDoc.Root.Element("СвУчДокОбор")?.Element("СвОЭДОтпр")?.Attribute("ИдЭДО")?.Value,
                    Function = xDoc.Root.Element("Документ")?.Attribute("Функция")?.Value
                };

                // Only a Функция value of exactly "СЧФ" switches DocType to Invoice and, further
                // down, the title prefix. Every other value, including a missing attribute, stays
                // Upd.
                if (result.Function == "СЧФ")
                {
                    result.DocType = XmlDocType.Invoice;
                }

                // The seller is read from СвЮЛУч first and from СвИП only when СвЮЛУч is absent.
                // The INN below is therefore taken from ИННЮЛ or, failing that, ИННФЛ.
                var prodElement = xDoc.Root.Element("Документ")?.Element("СвСчФакт")?.Element("СвПрод")?.Element("ИдСв")?.Element("СвЮЛУч") ??
                              xDoc.Root.Element("Документ")?.Element("СвСчФакт")?.Element("СвПрод")?.Element("ИдСв")?.Element("СвИП");

                result.OrgInn = prodElement?.Attribute("ИННЮЛ")?.Value ?? prodElement?.Attribute("ИННФЛ")?.Value;
                result.OrgKpp = prodElement?.Attribute("КПП")?.Value;
                // Without НаимОрг, the name is built as Фамилия, Имя and Отчество separated by
                // spaces, and interpolation turns each missing part into an empty string. With no
                // seller element at all the result is two spaces, not null.
                result.OrgName = prodElement?.Attribute("НаимОрг")?.Value ?? $"{prodElement?.Element("ФИО")?.Attribute("Фамилия")?.Value} {prodElement?.Element("ФИО")?.Attribute("Имя")?.Value} {prodElement?.Element("ФИО")?.Attribute("Отчество")?.Value}";

                // The buyer is resolved the same way as the seller, but under СвПокуп.
                var counterElement = xDoc.Root.Element("Документ")?.Element("СвСчФакт")?.Element("СвПокуп")?.Element("ИдСв")?.Element("СвЮЛУч") ??
                                 xDoc.Root.Element("Документ")?.Element("СвСчФакт")?.Element("СвПокуп")?.Element("ИдСв")?.Element("СвИП");

                result.CounterInn = counterElement?.Attribute("ИННЮЛ")?.Value ?? counterElement?.Attribute("ИННФЛ")?.Value;
                result.CounterKpp = counterElement?.Attribute("КПП")?.Value;
                // The buyer name follows the same rule, so a missing buyer also yields a two-space
                // string here. The correction branch instead keeps only Фамилия and can give null.
                result.CounterName = counterElement?.Attribute("НаимОрг")?.Value ?? $"{counterElement?.Element("ФИО")?.Attribute("Фамилия")?.Value} {counterElement?.Element("ФИО")?.Attribute("Имя")?.Value} {counterElement?.Element("ФИО")?.Attribute("Отчество")?.Value}";

                var nameDoc = result.Function == "СЧФ" ? "Счет-фактура" : "УПД";
                // For example, DocNum "15" with a Функция other than "СЧФ" gives "УПД № 15 от "
                // followed by DocDate. A null number or date leaves an empty gap in the title.
                result.Title = $"{nameDoc} № {result.DocNum} от {result.DocDate}";
                // Any non-empty correction number marks the document as a revision. A null or
                // empty one keeps the base type name.
                result.TypeNamedId = string.IsNullOrEmpty(result.CorrDocNum) ? "UniversalTransferDocument" : "UniversalTransferDocumentRevision";
            }
            else if (knd == "1115133" || knd == "1115127")
            {
                // If СвКСчФ is absent, docInvFix is null. The unguarded Attribute calls below then
                // throw, and the public method returns null.
                XElement docInvFix = xDoc.Root.Element("Документ")?.Element("СвКСчФ");

                // This branch always sets DocType to Ukd. Function is recorded, but unlike the
                // transfer branch it never changes the type or the title.
                result = new ReturnValue
                {
                    DocType = XmlDocType.Ukd,
                    DocNum = docInvFix.Attribute("НомерДок")?.Value ?? docInvFix.Attribute("НомерКСчФ")?.Value,
                    DocDate = docInvFix.Attribute("ДатаДок")?.Value ?? docInvFix.Attribute("ДатаКСчФ")?.Value,
                    DocName = xDoc.Root.Element("Документ")?.Attribute("ПоФактХЖ")?.Value,
                    CorrDocNum = docInvFix.Element("ИспрДок")?.Attribute("НомИспр")?.Value ?? docInvFix.Element("ИспрКСчФ")?.Attribute("НомИспрКСчФ")?.Value,
                    CorrDocDate = docInvFix.Element("ИспрДок")?.Attribute("ДатаИспр")?.Value ?? docInvFix.Element("ИспрКСчФ")?.Attribute("ДатаИспрКСчФ")?.Value,
                    IdEdo = xDoc.Root.Element("СвУчДокОбор")?.Element("СвОЭДОтпр")?.Attribute("ИдЭДО")?.Value,
                    Function = xDoc.Root.Element("Документ")?.Attribute("Функция")?.Value
                };


                //Продавец
                var sellerElement = xDoc.Root.Element("Документ")?.Element("СвКСчФ")?.Element("СвПрод")?.Element("ИдСв")?.Element("СвЮЛУч") ??
                                    xDoc.Root.Element("Документ")?.Element("СвКСчФ")?.Element("СвПрод")?.Element("ИдСв")?.Element("СвИП");

                // The seller INN follows the same ИННЮЛ-then-ИННФЛ order as the transfer branch.
                // Here the seller element is looked up under СвКСчФ.
                result.OrgInn = sellerElement?.Attribute("ИННЮЛ")?.Value ?? sellerElement?.Attribute("ИННФЛ")?.Value;
                result.OrgKpp = sellerElement?.Attribute("КПП")?.Value;
                // When НаимОрг is absent, only the surname is kept. The name is null when neither
                // attribute exists.
                result.OrgName = sellerElement?.Attribute("НаимОрг")?.Value ?? sellerElement?.Element("ФИО")?.Attribute("Фамилия")?.Value;

                //Покупатель
                var byuerElement = xDoc.Root.Element("Документ")?.Element("СвКСчФ")?.Element("СвПокуп")?.Element("ИдСв")?.Element("СвЮЛУч") ??
                                    xDoc.Root.Element("Документ")?.Element("СвКСчФ")?.Element("СвПокуп")?.Element("ИдСв")?.Element("СвИП");

                result.CounterInn = byuerElement?.Attribute("ИННЮЛ")?.Value ?? byuerElement?.Attribute("ИННФЛ")?.Value;
                result.CounterKpp = byuerElement?.Attribute("КПП")?.Value;
                // The buyer name follows the same surname-only fallback as the seller.
                result.CounterName = byuerElement?.Attribute("НаимОрг")?.Value ?? byuerElement?.Element("ФИО")?.Attribute("Фамилия")?.Value;

                // The title prefix is fixed for this branch, and TypeNamedId below uses the same
                // empty-or-not rule on CorrDocNum as the transfer branch.
                result.Title = $"УКД № {result.DocNum} от {result.DocDate}";
                result.TypeNamedId = string.IsNullOrEmpty(result.CorrDocNum) ? "UniversalCorrectionDocument" : "UniversalCorrectionDocumentRevision";
            }
            else if (knd == "1115132")
            {
                // Only DocType and the ИдФайлИнфПр attribute of ИнфПок are filled in. Numbers,
                // parties, Title and TypeNamedId stay null. These files usually get their КНД
                // through the ИнфПок fallback above.
                result = new ReturnValue
                {
                    DocType = XmlDocType.UpdTitPok,

                    IdFileProd = xDoc.Root.Element("ИнфПок")?.Attribute("ИдФайлИнфПр")?.Value
                };
            }
            else if (knd == "1115134")
            {
                // Mirrors the previous branch with the UkdTitPok type. IdFileProd is again the
                // only data field filled in.
                result = new ReturnValue
                {
                    DocType = XmlDocType.UkdTitPok,

                    IdFileProd = xDoc.Root.Element("ИнфПок")?.Attribute("ИдФайлИнфПр")?.Value

                };
            }

            // Every recognised result gets the code it was matched on. The guard skips this when
            // no branch matched and null is returned.
            if (result != null)
            {
                result.Knd = knd;
            }

            return result;
        }


        /// <summary>
        /// Takes the same three input kinds as GetXmlAttribute. It returns only the КНД string and
        /// no ReturnValue, and any exception gives null.
        /// </summary>
        public static string GetKndXmlAttribute(object xml)
        {
            try
            {
                XDocument xDoc = InitXDocument(xml);

                return ParseServiceXDoc(xDoc);
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Duplicates the type dispatch of GetXmlAttribute. For any other type it returns null,
        /// ParseServiceXDoc then throws on xDoc.Root, and the caller's catch returns null.
        /// </summary>
        private static XDocument InitXDocument(object xml)
        {
            XDocument xDoc = null;

            if (xml is string)
            {
                xDoc = XDocument.Load((string)xml);
            }
            else if (xml is byte[])
            {
                xDoc = XDocument.Load(new MemoryStream(xml as byte[]));
            }
            else if (xml is MemoryStream)
            {
                xDoc = XDocument.Load(xml as MemoryStream);
            }

            return xDoc;

        }

        private static string ParseServiceXDoc(XDocument xDoc)
        {
            XElement rootNode = xDoc.Root;

            if (rootNode == null)
                return null;

            // DescendantsAndSelf walks in document order starting at the root, so a КНД on the
            // root wins. Otherwise the first element below it that carries one is used. For
            // example, a root without КНД whose Документ has КНД="1115131" returns "1115131", and
            // a tree without any КНД returns null.
            string knd = rootNode.DescendantsAndSelf().Attributes("КНД").FirstOrDefault()?.Value;

            return knd;
        }
    }


    /// <summary>
    /// Which properties are set depends on the ParseXDoc branch that matched. Every branch assigns
    /// DocType, and Knd is added afterwards for every recognised document.
    /// </summary>
    public class ReturnValue
    {
        public XmlDocType DocType { get; set; }
        public string DocNum { get; set; }
        public string DocDate { get; set; }
        public string CorrDocNum { get; set; }
        public string CorrDocDate { get; set; }
        public string DocName { get; set; }
        public string OrgInn { get; set; }
        public string OrgKpp { get; set; }
        public string OrgName { get; set; }
        public string CounterInn { get; set; }
        public string CounterKpp { get; set; }
        public string CounterName { get; set; }
        public string IdEdo { get; set; }
        public string IdFile { get; set; }
        public string IdFileProd { get; set; }
        public string Direction { get; set; }
        public string Function { get; set; }
        public string Version { get; set; }
        public string TypeNamedId { get; set; }
        public string Title { get; set; }
        public string Knd { get; set; }
    }

    /// <summary>
    /// Each instance pairs a full name with a short display name for one code.
    /// </summary>
    public class EdoOperators
    {
        public string EdoName { get; set; }
        public string EdoShortName { get; set; }
        /// <summary>
        /// This is a single static, mutable dictionary shared across all callers. Lookups use the
        /// default case-sensitive string comparer, so keys must match exactly. A duplicate key in
        /// this initializer would throw when the type is first used.
        /// </summary>
        public static Dictionary<string, EdoOperators> OperatorsEdo = new Dictionary<string, EdoOperators>
        {
            {
                "2AE",
                new EdoOperators
                {
                    EdoName = "АО «Калуга-Астрал»",
                    EdoShortName = "Астрал.ЭДО"
                }

            }, {
                "2BE",
                new EdoOperators
                {
                    EdoName = "ООО «Компания «Тензор»",
                    EdoShortName = "СБИС (Saby Docs)"
                }

            }, {
                "2BM",
                new EdoOperators
                {
                    EdoName = "АО «ПФ «СКБ Контур»",
                    EdoShortName = "Контур.Диадок"
                }

            }, {
                "2PS",
                new EdoOperators
                {
                    EdoName = "ООО «ПС СТ» («ПЕТЕР-СЕРВИС Спецтехнологии») (OFD.ru)",
                    EdoShortName = "ЭДО.Поток"
                }

            }, {
                "2JD",
                new EdoOperators
                {
                    EdoName = "АО «НИИАС",
                    EdoShortName = "АО «НИИАС"
                }

            }, {
                "2AH",
                new EdoOperators
                {
                    EdoName = "ОАО «ИнфоТеКС Интернет Траст»",
                    EdoShortName = "Инфотекс Траст"
                }

            }, {
                "2AD",
                new EdoOperators
                {
                    EdoName = "ООО \"Русь - Телеком\"",
                    EdoShortName = "ПП Фельдъегерь"
                }

            }, {
                "2LB",
                new EdoOperators
                {
                    EdoName = "ООО «ЭТП ГПБ»",
                    EdoShortName = "ЭТП ГПБ"
                }

            }, {
                "2VO",
                new EdoOperators
                {
                    EdoName = "ООО \"Эвотор ОФД\"",
                    EdoShortName = "Платформа ОФД"
                }

            }, {
                "2LT",
                new EdoOperators
                {
                    EdoName = "ООО \"Оператор-ЦРПТ\"",
                    EdoShortName = "ЭДО Lite"
                }

            }, {
                "2HU",
                new EdoOperators
                {
                    EdoName = "АО «НУЦ» («Национальный удостоверяющий центр»)",
                    EdoShortName = "НУЦ"
                }

            }, {
                "2BK",
                new EdoOperators
                {
                    EdoName = "ООО «КОРУС Консалтинг СНГ»",
                    EdoShortName = "Сфера Курьер"
                }

            }, {
                "2BA",
                new EdoOperators
                {
                    EdoName = "АО «НТЦ СТЭК»",
                    EdoShortName = "СТЭК"
                }

            }, {
                "2HX",
                new EdoOperators
                {
                    EdoName = "ООО «Криптэкс»",
                    EdoShortName = "Криптэкс"
                }

            }, {
                "2AK",
                new EdoOperators
                {
                    EdoName = "ЗАО «ТаксНет»",
                    EdoShortName = "Транскрипт"
                }

            }, {
                "2LD",
                new EdoOperators
                {
                    EdoName = "ООО «Э-КОМ» («ЭЛЕКТРОННЫЕ КОММУНИКАЦИИ»)",
                    EdoShortName = "E-COM (Докробот)"
                }

            }, {
                "2LJ",
                new EdoOperators
                {
                    EdoName = "ООО «Финтендер - крипто»",
                    EdoShortName = "FINTENDER-EDS"
                }

            }, {
                "2LH",
                new EdoOperators
                {
                    EdoName = "ООО «ФораПром» (LERADATA)",
                    EdoShortName = "LeraData"
                }

            }, {
                "2CI",
                new EdoOperators
                {
                    EdoName = "ООО «Электронный экспресс» (Гарант)",
                    EdoShortName = "Экспресс Документ"
                }

            }, {
                "2LG",
                new EdoOperators
                {
                    EdoName = "ООО «Бифит ЭДО»",
                    EdoShortName = "Бифит ЭДО"
                }

            }, {
                "2BV",
                new EdoOperators
                {
                    EdoName = "ООО \"МО ПНИЭИ-КрасКрипт\"",
                    EdoShortName = "КрасКрипт"
                }

            }, {
                "2JM",
                new EdoOperators
                {
                    EdoName = "ООО «Сислинк»",
                    EdoShortName = "Doclink"
                }

            }, {
                "2IJ",
                new EdoOperators
                {
                    EdoName = "ООО «Эдисофт»",
                    EdoShortName = "Эдисофт"
                }

            }, {
                "2CA",
                new EdoOperators
                {
                    EdoName = "ООО «Мостинфо-Екатеринбург»",
                    EdoShortName = "Мостинфо"
                }

            }, {
                "2AL",
                new EdoOperators
                {
                    EdoName = "ООО «Такском»",
                    EdoShortName = "1С-Такском"
                }

            }
        };
    }
}
