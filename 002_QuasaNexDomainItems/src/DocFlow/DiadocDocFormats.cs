/*
 * Maps a document file name to a readable format description by matching the start of the name
 * against a table of prefixes. The file also defines a status row tied to a flow type and an
 * upload record that pairs a document name with its media list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuasaNex.Domain.Items.DocFlow
{
    public class DiadocDocFormats
    {
        public static string GetFormatInfo(string fileName)
        {
            // Scans FormatPrefix in enumeration order and returns the description of the first key
            // that matches at the start of fileName. If nothing matches, FirstOrDefault gives a
            // default pair and the result is null. Keys are used as regex patterns, so the dot in
            // NO_NDS.8_ matches any character. Matching is case-sensitive. A null fileName makes
            // Regex.IsMatch throw. Example: ON_NSCHFDOPPR_x.xml does not match ON_SCHFDOPPR,
            // because N is not S after ON_, but it does match ON_NSCHFDOPPR.
            var formatInfo = FormatPrefix.FirstOrDefault(f => Regex.IsMatch(fileName, "^" + f.Key)).Value;

            return formatInfo;
        }

        /// <summary>
        /// This is a public static mutable field, so entries any caller adds or changes affect
        /// every later GetFormatInfo call. Several keys share one description: ON_DOVBB and
        /// ON_EMCHD, and the seller and buyer corrective prefixes.
        /// </summary>
        public static Dictionary<string, string> FormatPrefix = new()
        {
            {"DP_INFSOOB", "Информационного сообщение об участнике электронного документооборота счетами-фактурами"},
            {"DP_IZVPOL", "Извещение о получении электронного документа"},
            {"DP_PDOTPR", "Подтверждение оператором ЭДО даты отправки Извещения о получении документа"},
            {"DP_PDPOL", "Подтверждение оператором ЭДО даты получения Извещения о получении документа"},
            {"DP_UVUTOCH", "Уведомление оператора ЭДО об уточнении электронного документа"},
            {"ON_SCHFDOPPR", "Универсальный передаточный документ (УПД)"},
            {"ON_KORSCHFDOPPR", "Универсальный корректировочный документ (УКД) - информация продавца"},
            {"ON_KORSCHFDOPPOK", "Универсальный корректировочный документ (УКД) - информация покупателя"},
            {"DP_IAKTPRM", "Акт о выполнении работ (оказании услуг)"},
            {"DP_ZAKDPRM", "Подтверждение оператора ЭДО получения акта выполненных работ"},
            {"ON_NKORSCHFDOPPOK", " Универсальный корректировочный документ (УКД) - информация покупателя"},
            {"ON_NKORSCHFDOPPR", "Универсальный корректировочный документ (УКД) - информация продавца"},
            {"ON_NSCHFDOPPR", "Универсальный передаточный документ (УПД) - информация продавца"},
            {"ON_NSCHFDOPPOK", "Универсальный передаточный документ (УПД) - информация покупателя"},
            {"DP_REZRUISP", "Акт приемки‑сдачи работ (услуг) - информация исполнителя"},
            {"DP_REZRUZAK", "Акт приемки‑сдачи работ (услуг) - информация заказчика"},
            {"DP_TOVTORGPR", "Товарная накладная - информация продавца"},
            {"DP_TOVTORGPOK", "Товарная накладная - информация покупателя"},
            {"DP_PRANNUL", "Предложение об аннулировании документа"},
            {"ON_DOVBB", "МЧД:"},
            {"ON_EMCHD", "МЧД:"},
            {"DP_UNISOOBSCH", "Универсальное сообщение (УС)"},
            {"NO_NDS.8_", "НДС, Раздел 8"},
            {"NO_NDS.81_", "НДС, Раздел 8.1"},
            {"NO_NDS.9_", "НДС, Раздел 9"},
            {"NO_NDS.91_", "НДС, Раздел 9.1"},
            {"NO_NDS.10_", "НДС, Раздел 10"},
            {"NO_NDS.11_", "НДС, Раздел 11"},
            {"NO_NDS.12_", "НДС, Раздел 12"},
            {"ПФР_", "Отчетность в СФР"},
            {"", ""},
        };
    }

    /// <summary>
    /// FlowType links each status to one kind of flow, and nothing here makes Code unique across
    /// flow types.
    /// </summary>
    public class DocStatusRow
    {
        public int Id { get; set; } // Id
        public string Code { get; set; } // Код
        public string Status { get; set; } // Статус
        public FlowType FlowType { get; set; } // тип маршрута
    }

    public class UploadData
    {
        public long Id { get; set; }
        public string DocName { get; set; }
        /// <summary>
        /// MediaList has no initializer and starts null.
        /// </summary>
        public List<Media.MediaRow> MediaList { get; set; }
    }
}
