/*
 * Loads ФНС and ПФР XML documents and pulls a few header values out of them into FnsDocData or
 * PfrDocData. The input can be a file path, a byte array or a MemoryStream. Every public parser
 * first calls InitXDocument, which turns a load failure or an unsupported input type into null,
 * and the parser then returns null too. ParseFnsDoc accepts only documents whose КНД code is a key
 * of FnsDocData.KndDocument, and FnsDocData.DocName later builds a readable title from that table
 * and TaxPeriod. The two ПФР parsers read fixed namespaced element paths into PfrDocData.
 */
namespace QuasaNex.Core.Extraction
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using NLog;

    /// <summary>
    /// Парсинг доков(ФНС и ПФР).
    /// </summary>
    public class XmlFnsPfrExtract
    {
        /// <summary>
        /// Лог работы.
        /// </summary>
        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Расширения файлов офисных документов (с точкой, в нижнем регистре).
        /// </summary>
        public static readonly string[] ExtensionsOffice = { ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".rtf" };

        /// <summary>
        /// Инициализация элемнта xml.
        /// </summary>
        /// <param name="xml">Документ.</param>
        /// <returns>XDocument.</returns>
        private static XDocument InitXDocument(object xml)
        {
            // Stays null for any input type other than string, byte[] or MemoryStream, and callers
            // treat null as "not a document".
            XDocument xmlFnsPfrDoc = null;

            try
            {
                // XDocument.Load(string) treats the string as a file path or URI, not as XML text,
                // so raw XML content has to arrive as bytes or a stream.
                if (xml is string)
                {
                    xmlFnsPfrDoc = XDocument.Load((string)xml);
                }
                else if (xml is byte[])
                {
                    // The array is wrapped in a MemoryStream so the stream overload can parse it.
                    xmlFnsPfrDoc = XDocument.Load(new MemoryStream(xml as byte[]));
                }
                else if (xml is MemoryStream)
                {
                    // Loading starts at the stream's current position, so a stream that was just
                    // written must be rewound by the caller first.
                    xmlFnsPfrDoc = XDocument.Load(xml as MemoryStream);
                }
            }
            catch (Exception e)
            {
                // Parse and IO errors are logged and swallowed, and the method returns null.
                _logger.Error(e);
            }

            return xmlFnsPfrDoc;
        }

        /// <summary>
        /// Парсинг xml ФНС.
        /// </summary>
        /// <param name="xml">Документ.</param>
        /// <returns>FnsDocData.</returns>
        public static FnsDocData ParseFnsDoc(object xml)
        {
            // Created up front but handed back only after the КНД code passes validation; every
            // early exit returns null instead.
            FnsDocData fnsDocData = new FnsDocData();

            try
            {
                XDocument xmlFnsDoc = InitXDocument(xml);
                if (xmlFnsDoc == null)
                {
                    return null;
                }

                // The keys of KndDocument serve as the whitelist of accepted document types.
                string[] allKnd = FnsDocData.KndDocument.Select(s => s.Key).ToArray();

                // Descendants does not include the root element itself, so a КНД attribute on the
                // root is not found; the first element in document order that has the attribute
                // wins.
                var knd = xmlFnsDoc.Root.Descendants().Where(a => a.Attribute("КНД") != null).FirstOrDefault();
                if (knd == null)
                {
                    return null;
                }

                var vlKnd = knd?.Attribute("КНД")?.Value;
                // For example КНД="1151100" is a key and is stored, while a code missing from the
                // table rejects the whole document.
                if (allKnd.Contains(vlKnd))
                {
                    fnsDocData.Knd = vlKnd;
                }
                else
                {
                    return null;
                }

                // Period, ОтчетГод and ДатаДок are optional; each is searched the same way as КНД,
                // left null when absent, and kept as a raw string without validation.
                var periodEl = xmlFnsDoc.Root.Descendants().Where(a => a.Attribute("Период") != null).FirstOrDefault();
                fnsDocData.Period = periodEl?.Attribute("Период")?.Value;

                var year = xmlFnsDoc.Root.Descendants().Where(a => a.Attribute("ОтчетГод") != null).FirstOrDefault();
                fnsDocData.Year = year?.Attribute("ОтчетГод")?.Value;

                var docDate = xmlFnsDoc.Root.Descendants().Where(a => a.Attribute("ДатаДок") != null).FirstOrDefault();
                fnsDocData.DocDate = docDate?.Attribute("ДатаДок")?.Value;

                // Only direct children without a namespace are matched: root, then Документ, then
                // ПодтвДок, then КодНО or ЮЛ.
                var ifnsEl = xmlFnsDoc.Root.Element("Документ")?.Element("ПодтвДок")?.Element("КодНО");
                var jlEl = xmlFnsDoc.Root.Element("Документ")?.Element("ПодтвДок")?.Element("ЮЛ");
                // КодНО is checked first, so a ПодтвДок holding both КодНО and ЮЛ gives 1, one
                // holding only ЮЛ gives 0, and neither gives -1.
                fnsDocData.Direction = ifnsEl != null ? 1 : jlEl != null ? 0 : -1;
            }
            catch (Exception)
            {
                // Any other failure here also yields null, but unlike InitXDocument it is not
                // logged.
                return null;
            }

            return fnsDocData;
        }

        /// <summary>
        /// Парсинг xml ПФР.
        /// </summary>
        /// <param name="xml">Документ.</param>
        /// <returns>PfrDocData.</returns>
        public static PfrDocData ParsePfrDoc(object xml)
        {
            PfrDocData pfrDocData = new PfrDocData();

            XDocument xmlPfrDoc = InitXDocument(xml);
            if (xmlPfrDoc == null)
            {
                return null;
            }

            // Namespaces are compared as exact URI strings, so a document using a different
            // version in its namespace is rejected at the next check.
            XNamespace nsECF1 = "http://пф.рф/ЕФС-1/2024-01-01";
            XNamespace nsAF = "http://пф.рф/АФ/2018-12-07";

            // The ЕФС-1 element must be a direct child of the root; without it the document is not
            // treated as this report.
            if (xmlPfrDoc.Root.Element(nsECF1 + "ЕФС-1") == null)
            {
                return null;
            }

            // The base name is fixed here and a period suffix is appended below when one is found.
            pfrDocData.DocName = "ЕФС-1: Раздел 2 4-ФСС";

            // о работнике
            XElement oss = xmlPfrDoc.Root.Element(nsECF1 + "ЕФС-1")?.Element(nsECF1 + "ОСС")?.Element(nsECF1 + "Период"); // Отчетный квартал
            XElement szv = xmlPfrDoc.Root.Element(nsECF1 + "ЕФС-1")?.Element(nsECF1 + "СЗВ")?.Element(nsECF1 + "ЗЛ")?.Element(nsECF1 + "СЗВ-СТАЖ")?.Element(nsECF1 + "ОтчетныйПериод"); // Отчетный год
            // When both paths exist, the ОСС quarter wins and the СЗВ-СТАЖ year is ignored.
            if (oss != null)
            {
                // Код "03", "06" and "09" map to quarter, half-year and nine-month labels. For
                // example Код "06" with Год G gives "ЕФС-1: Раздел 2 4-ФСС за полугодие G года".
                // Any other code leaves the label empty, so the result gets two spaces after "за".
                pfrDocData.DocName += $" за {(oss.Element(nsECF1 + "Код")?.Value == "03" ? "1-ый квартал" : oss.Element(nsECF1 + "Код")?.Value == "06" ? "полугодие" : oss.Element(nsECF1 + "Код")?.Value == "09" ? "9 мес." : string.Empty)}" +
                    $" {oss.Element(nsECF1 + "Год")?.Value} года";
            }
            else if (szv != null)
            {
                // For example Год G gives "ЕФС-1: Раздел 2 4-ФСС за G год".
                pfrDocData.DocName += $" за {szv.Element(nsECF1 + "Год")?.Value} год";
            }

            XElement info = xmlPfrDoc.Root.Element(nsECF1 + "СлужебнаяИнформация");
            if (info != null)
            {
                // ДатаВремя lives in the АФ namespace while the other elements use ЕФС-1. TryParse
                // uses the current culture, a failed parse leaves DocDate null, and .Date drops
                // the time part.
                if (DateTime.TryParse(info.Element(nsAF + "ДатаВремя")?.Value, out DateTime docDateTime))
                {
                    pfrDocData.DocDate = docDateTime.Date;
                }

                pfrDocData.CheckingResult = info.Element(nsECF1 + "РезультатПроверки")?.Value;
            }

            return pfrDocData;
        }

        /// <summary>
        /// Парсинг xml Служебных сообщений ПФР.
        /// </summary>
        /// <param name="xml">Документ.</param>
        /// <returns>PfrDocData.</returns>
        public static PfrDocData ParseServicePfrDoc(object xml)
        {
            PfrDocData pfrDocData = new PfrDocData();

            XDocument xmlPfrDoc = InitXDocument(xml);
            if (xmlPfrDoc == null)
            {
                return null;
            }

            // These namespace URIs differ from the ones in ParsePfrDoc, so each method only reads
            // documents of its own version.
            XNamespace nsUPPO = "http://пф.рф/УПП/2023-01-10";
            XNamespace nsAF = "http://пф.рф/АФ/2017-08-21";

            // The root is not checked, so any document that loads gives a non-null result; DocName
            // is never set here and stays null.
            XElement info = xmlPfrDoc.Root.Element(nsUPPO + "СлужебнаяИнформация");
            if (info != null)
            {
                if (DateTime.TryParse(info.Element(nsAF + "ДатаВремя")?.Value, out DateTime docDateTime))
                {
                    pfrDocData.DocDate = docDateTime.Date;
                }

                pfrDocData.CheckingResult = info.Element(nsUPPO + "РезультатПроверки")?.Value;
            }

            return pfrDocData;
        }
    }

    /// <summary>
    /// Данные документов ПФР.
    /// </summary>
    public class PfrDocData
    {
        /// <summary>
        /// Расшифровка названия документа.
        /// </summary>
        public string DocName { get; set; }

        /// <summary>
        /// Дата создания.
        /// </summary>
        public DateTime? DocDate { get; set; }

        /// <summary>
        /// Результат проверки(для служебного сообщения).
        /// </summary>
        public string CheckingResult { get; set; }

        /// <summary>
        /// Maps marker strings to Russian descriptions of ПФР technical messages; two pairs of keys
        /// share the same description.
        /// </summary>
        public static Dictionary<string, string> PfrTechnics = new Dictionary<string, string>
                {
                    { "_УОД_", "Уведомление о доставке" },
                    { "_ОСП_", "Опись содержания пакета ЭДО со страхователем" },
                    { "_УППО_", "Универсальный протокол проверки отчета в СФР" },
                    { "СФР_ОСП", "Опись содержания пакета ЭДО со страхователем" }, // тоже самое, что ОСП
                    { "СФР_УПП", "Универсальный протокол проверки отчета в СФР" }, // тоже самое, что УППО
                    { string.Empty, string.Empty },
                };
    }

    /// <summary>
    /// Holds the raw values read by ParseFnsDoc, from which DocName composes a title on each read.
    /// </summary>
    public class FnsDocData
    {
        /// <summary>
        /// Кнд документа.
        /// </summary>
        public string Knd { get; set; }

        /// <summary>
        /// Период.
        /// </summary>
        public string Period { get; set; }

        /// <summary>
        /// Год.
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        /// Дата документа.
        /// </summary>
        public string DocDate { get; set; }

        private string docName;

        /// <summary>
        /// Расшифровка название документа.
        /// </summary>
        public string DocName
        {
            get
            {
                // A Knd missing from KndDocument gives the default pair, whose tuple Item1 is
                // null, so the title starts as null.
                string dName = KndDocument.FirstOrDefault(f => f.Key == this.Knd).Value.Item1;
                if (!string.IsNullOrEmpty(this.Period))
                {
                    // The lookup is an exact string match, so Period "1" does not find "01"; an
                    // unknown code gives null and leaves only " за " plus the year part.
                    string tx = TaxPeriod.FirstOrDefault(f => f.Key == this.Period).Value;
                    // For example Knd "1151100", Period "21" and Year Y give "6-НДФЛ за I квартал
                    // Y года"; with an empty Year the title ends at "I квартал".
                    dName += $" за {tx}{(string.IsNullOrEmpty(this.Year) ? string.Empty : " " + this.Year + " года")}";
                }

                return dName;
            }

            set
            {
                this.docName = value;
            }
        }

        /// <summary>
        /// Направление документа (0-входящий, 1-исходящий, -1 неизвестное).
        /// </summary>
        public int Direction { get; set; }

        /// <summary>
        /// Разбор документов ФНС.
        /// </summary>
        public static Dictionary<string, (string, string)> KndDocument = new Dictionary<string, (string, string)>
                {
                    { "1151100", ("6-НДФЛ", "NO_NDFL6.2_") },
                    { "1151001", ("НДС", "NO_NDS_") },
                    { "1151111", ("РСВ", "NO_RASCHSV_") },
                    { "1151162", ("Персонифицированные сведения о ФЛ", "NO_PERSSVFL_") },
                    { "1167005", ("Информационное сообщение о представительстве", string.Empty) },
                    { "1167002", ("Подтверждение оператором даты отправки отчетности", string.Empty) },
                    { "1167004", ("Извещение о получении", string.Empty) },
                    { "1166002", ("Квитанция о приеме в НО", string.Empty) },
                    { "1166007", ("Извещение о вводе сведений", string.Empty) },
                    { "1110355", ("Уведомление об исчисленных суммах налогов на ЕНС", "UT_UVISCHSUMNAL") },
                    { string.Empty, (string.Empty, string.Empty) },
                };

        /// <summary>
        /// Maps file-name prefixes to НДС section names; keys are matched as whole strings, so
        /// "NO_NDS.8_" and "NO_NDS.81_" are different entries.
        /// </summary>
        public static Dictionary<string, string> NdsPrefix = new Dictionary<string, string>
                {
                    { "NO_NDS.8_", "НДС, Раздел 8" },
                    { "NO_NDS.81_", "НДС, Раздел 8.1" },
                    { "NO_NDS.9_", "НДС, Раздел 9" },
                    { "NO_NDS.91_", "НДС, Раздел 9.1" },
                    { "NO_NDS.10_", "НДС, Раздел 10" },
                    { "NO_NDS.11_", "НДС, Раздел 11" },
                    { "NO_NDS.12_", "НДС, Раздел 12" },
                };

        /// <summary>
        /// Two-digit period codes read by DocName; the keys carry leading zeros, so a value must be
        /// given exactly as "01" and not as "1".
        /// </summary>
        public static Dictionary<string, string> TaxPeriod = new Dictionary<string, string>
                {
                    { "01", "январь" },
                    { "02", "февраль" },
                    { "03", "март" },
                    { "04", "апрель" },
                    { "05", "май" },
                    { "06", "июнь" },
                    { "07", "июль" },
                    { "08", "август" },
                    { "09", "сентябрь" },
                    { "10", "октябрь" },
                    { "11", "ноябрь" },
                    { "12", "декабрь" },
                    { "13", "первый квартал по консолидированной группе налогоплательщиков" },
                    { "14", "полугодие по консолидированной группе налогоплательщиков" },
                    { "15", "девять месяцев по консолидированной группе налогоплательщиков" },
                    { "16", "год по консолидированной группе налогоплательщиков" },
                    { "20", "квартал" },
                    { "21", "I квартал" },
                    { "22", "II квартал" },
                    { "23", "III квартал" },
                    { "24", "IV квартал" },
                    { "25", "I квартал в случае представления налоговой декларации управляющим товарищем" },
                    { "26", "II квартал в случае представления налоговой декларации управляющим товарищем" },
                    { "27", "III квартал в случае представления налоговой декларации управляющим товарищем" },
                    { "28", "IV квартал в случае представления налоговой декларации управляющим товарищем" },
                    { "31", "полугодие" },
                    { "33", "девять месяцев" },
                    { "34", "год" },
                    { "35", "один месяц <*>" },
                    { "36", "два месяца <*>" },
                    { "37", "три месяца <*>" },
                    { "38", "четыре месяца <*>" },
                    { "39", "пять месяцев <*>" },
                    { "40", "шесть месяцев <*>" },
                    { "41", "семь месяцев <*>" },
                    { "42", "восемь месяцев <*>" },
                    { "43", "девять месяцев <*>" },
                    { "44", "десять месяцев <*>" },
                    { "45", "одиннадцать месяцев <*>" },
                    { "46", "год <*>" },
                    { "50", "последний налоговый период при реорганизации (ликвидации) организации" },
                    { "51", "I квартал при реорганизации (ликвидации) организации" },
                    { "52", "полугодие при реорганизации (ликвидации) организации" },
                    { "53", "9 месяцев при реорганизации (ликвидации) организации" },
                    { "54", "II квартал при реорганизации (ликвидации) организации" },
                    { "55", "III квартал при реорганизации (ликвидации) организации" },
                    { "56", "IV квартал при реорганизации (ликвидации) организации" },
                    { "57", "1 месяц по КГН" },
                    { "58", "2 месяца по КГН" },
                    { "59", "3 месяца по КГН" },
                    { "60", "4 месяца по КГН" },
                    { "61", "5 месяцев по КГН" },
                    { "62", "6 месяцев по КГН" },
                    { "63", "7 месяцев по КГН" },
                    { "64", "8 месяцев по КГН" },
                    { "65", "9 месяцев по КГН" },
                    { "66", "10 месяцев по КГН" },
                    { "67", "11 месяцев по КГН" },
                    { "68", "год по КГН" },
                    { "71", "за январь при реорганизации (ликвидации) организации" },
                    { "72", "за февраль при реорганизации (ликвидации) организации" },
                    { "73", "за март при реорганизации (ликвидации) организации" },
                    { "74", "за апрель при реорганизации (ликвидации) организации" },
                    { "75", "за май при реорганизации (ликвидации) организации" },
                    { "76", "за июнь при реорганизации (ликвидации) организации" },
                    { "77", "за июль при реорганизации (ликвидации) организации" },
                    { "78", "за август при реорганизации (ликвидации) организации" },
                    { "79", "за сентябрь при реорганизации (ликвидации) организации" },
                    { "80", "за октябрь при реорганизации (ликвидации) организации" },
                    { "81", "за ноябрь при реорганизации (ликвидации) организации" },
                    { "82", "за декабрь при реорганизации (ликвидации) организации" },
                    { "90", "год при реорганизации (ликвидации) организации" },
                    { "91", "I квартал при реорганизации (ликвидации) организации (промежуточная отчетность)" },
                    { "92", "полугодие при реорганизации (ликвидации) организации (промежуточная отчетность)" },
                    { "93", "9 месяцев при реорганизации (ликвидации) организации (промежуточная отчетность)" },
                    { "94", "год при реорганизации (ликвидации) организации (промежуточная отчетность)" },
                    { "95", "Последний налоговый период при переходе на иной режим налогообложения" },
                    { "96", "Последний налоговый период при прекращении предпринимательской деятельности, в отношении которой налогоплательщиком применялась упрощенная система налогообложения" },
                    { "99", "иное" },
                };
    }
}
