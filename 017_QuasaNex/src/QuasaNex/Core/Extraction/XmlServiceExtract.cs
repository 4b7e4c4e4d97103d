/*
 * Reads the СтатусУС status from a ФНС notification XML and returns a short Russian label for it.
 * A known code gives its label, an unknown or missing code gives an empty string, and any load or
 * lookup failure gives null.
 */
namespace QuasaNex.Core.Extraction
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Парсинг xml.
    /// </summary>
    public class XmlServiceExtract
    {
        /// <summary>
        /// Парсинг xml уведомлений ФНС для ЕНС.
        /// </summary>
        /// <param name="xml">Документ.</param>
        /// <returns>Набор данных.</returns>
        public static string GetXmlUMStatus(object xml)
        {
            /* Статусы уведомления ( СвСобытДок/@СтатусУС)
                1999	Извещение о получении.
                2999	Уведомление об уточнении.
                3999	Отказ в подписи.
                4002	Дополнительная информация к документу.
            */
            try
            {
                XDocument xmlFnsDoc = null;

                // Accepts the same three input kinds as InitXDocument; any other type leaves the
                // document null, the Root access below throws, and the catch returns null.
                if (xml is string)
                {
                    xmlFnsDoc = XDocument.Load((string)xml);
                }
                else if (xml is byte[])
                {
                    xmlFnsDoc = XDocument.Load(new MemoryStream(xml as byte[]));
                }
                else if (xml is MemoryStream)
                {
                    xmlFnsDoc = XDocument.Load(xml as MemoryStream);
                }

                // Matches СвСобытДок only without a namespace and below the root, and uses the
                // first one found.
                string status = xmlFnsDoc.Root.Descendants("СвСобытДок").FirstOrDefault()?.Attribute("СтатусУС")?.Value;
                string res = string.Empty;

                if (status == "1999")
                {
                    res = "1999 — извещение о получении";
                }
                else if (status == "2999")
                {
                    res = "2999 — уведомление об уточнении";
                }
                else if (status == "3999")
                {
                    res = "3999 — отказ в подписи";
                }

                // This is a separate if, but the codes are distinct, so it acts like one more
                // else-if branch.
                if (status == "4002")
                {
                    res = "4002 — дополнительная информация к документу";
                }

                return res;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
