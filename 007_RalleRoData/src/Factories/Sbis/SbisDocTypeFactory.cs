/*
 * Holds a fixed, in-memory catalogue of СБИС document types keyed by their short alias and answers
 * two questions from it: the full list for display, and the readable name for one alias. The
 * dictionary is filled once by the static field initializer, and GetList and GetTypeName only read
 * it afterwards. Each row repeats its key in Alias, so a row returned by GetList can be passed
 * back to GetTypeName through that field.
 */
using QuasaNex.Domain.Items.Sbis;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Sbis
{
    /// <summary>
    /// Класс обеспечевает получение набора типов документов СБИС.
    /// </summary>
    public class SbisDocTypeFactory
    {
        
        /// <summary>
        /// Keys compare with the default string comparer, so a lookup must match the alias exactly,
        /// letter case included. Every row has OrderNum 0, so OrderNum puts no row ahead of another
        /// and the list order comes from TypeName alone.
        /// </summary>
        private static Dictionary<string, SbisDocTypeRow> _types= new Dictionary<string, SbisDocTypeRow>() {
            { "АктВыпуска",          new SbisDocTypeRow() {  Alias = "АктВыпуска", TypeName = "Акт Выпуска", OrderNum = 0  } },
            { "АктИнв",              new SbisDocTypeRow() {  Alias = "АктИнв", TypeName = "Инвентаризация", OrderNum = 0  } },
            { "АктСверИсх",          new SbisDocTypeRow() {  Alias = "АктСверИсх", TypeName = "Акт сверки (исходящий)", OrderNum = 0  } },
            { "АктСверВх",           new SbisDocTypeRow() {  Alias = "АктСверВх", TypeName = "Акт сверки (входящий)", OrderNum = 0  } },
            { "АктСписания",         new SbisDocTypeRow() {  Alias = "АктСписания", TypeName = "Списание", OrderNum = 0  } },
            { "ВнутрПрм",            new SbisDocTypeRow() {  Alias = "ВнутрПрм", TypeName = "Внутренее перемещение", OrderNum = 0  } },
            { "ДоговорИсх",          new SbisDocTypeRow() {  Alias = "ДоговорИсх", TypeName = "Договор (исходящий)", OrderNum = 0  } },
            { "ДоговорВх",           new SbisDocTypeRow() {  Alias = "ДоговорВх", TypeName = "Договор (входящий)", OrderNum = 0  } },
            { "ДоговорДок",          new SbisDocTypeRow() {  Alias = "ДоговорДок", TypeName = "Договор", OrderNum = 0  } },
            { "ДокОтгрИсх",          new SbisDocTypeRow() {  Alias = "ДокОтгрИсх", TypeName = "Расход (Реализация)", OrderNum = 0  } },
            { "ДокОтгрВх",           new SbisDocTypeRow() {  Alias = "ДокОтгрВх", TypeName = "Приход (Поступление)", OrderNum = 0  } },
            { "ЗаказИсх",            new SbisDocTypeRow() {  Alias = "ЗаказИсх", TypeName = "Заказ (исходящий)", OrderNum = 0  } },
            { "ЗаказВх",             new SbisDocTypeRow() {  Alias = "ЗаказВх", TypeName = "Заказ (входящий)", OrderNum = 0  } },
            { "КассовыйДень",        new SbisDocTypeRow() {  Alias = "КассовыйДень", TypeName = "Кассовая книга", OrderNum = 0  } },
            { "КоррИсх",             new SbisDocTypeRow() {  Alias = "КоррИсх", TypeName = "Письмо (исходящее)", OrderNum = 0  } },
            { "КоррВх",              new SbisDocTypeRow() {  Alias = "КоррВх", TypeName = "Письмо (входящее)", OrderNum = 0  } },
            { "Пересорт",            new SbisDocTypeRow() {  Alias = "Пересорт", TypeName = "Пересортица", OrderNum = 0  } },
            { "ПриходныйОрдер",      new SbisDocTypeRow() {  Alias = "ПриходныйОрдер", TypeName = "Приходный кассовый ордер", OrderNum = 0  } },
            { "РасходныйОрдер",      new SbisDocTypeRow() {  Alias = "РасходныйОрдер", TypeName = "Расходный кассовый ордер", OrderNum = 0  } },
            { "СчетИсх",             new SbisDocTypeRow() {  Alias = "СчетИсх", TypeName = "Счет (исходящий)", OrderNum = 0  } },
            { "СчетВх",              new SbisDocTypeRow() {  Alias = "СчетВх", TypeName = "Счет (входящий)", OrderNum = 0  } },
            { "ФактураИсх",          new SbisDocTypeRow() {  Alias = "ФактураИсх", TypeName = "Счет-фактура от 02.02.2019  (исходящяя)", OrderNum = 0  } },
            { "ФактураВх",           new SbisDocTypeRow() {  Alias = "ФактураВх", TypeName = "Счет-фактура от 02.02.2019  (входящяя)", OrderNum = 0  } },
            { "DeliveryTask",        new SbisDocTypeRow() {  Alias = "DeliveryTask", TypeName = "Транспортная накладная\t", OrderNum = 0  } },
            { "CorrIn",              new SbisDocTypeRow() {  Alias = "CorrIn", TypeName = "Корректировка (входящяя)", OrderNum = 0  } },
            { "CorrOut",             new SbisDocTypeRow() {  Alias = "CorrOut", TypeName = "Корректировка (исходящяя)", OrderNum = 0  } },
            { "PriceMatchingIn",     new SbisDocTypeRow() {  Alias = "PriceMatchingIn", TypeName = "Согласование цен", OrderNum = 0  } },
            { "PriceMatchingOut",    new SbisDocTypeRow() {  Alias = "PriceMatchingOut", TypeName = "Запрос цен", OrderNum = 0  } },
            { "ReturnIn",            new SbisDocTypeRow() {  Alias = "ReturnIn", TypeName = "Возврат от покупателя", OrderNum = 0  } },
            { "ReturnOut",           new SbisDocTypeRow() {  Alias = "ReturnOut", TypeName = "Возврат поставщику", OrderNum = 0  } }
         };


        /// <summary>
        /// Получить ссписок типов
        /// </summary>
        /// <returns>Список типов документов СБИС</returns>
        public static List<SbisDocTypeRow> GetList()
        {
            // Takes only the rows, sorts them by OrderNum and breaks ties by TypeName. Because all
            // OrderNum values are equal, the result is alphabetical by display name: for example,
            // "Возврат от покупателя" comes before "Возврат поставщику" because 'о' precedes 'п'.
            // A new list is built on each call, so callers may add or remove items without
            // changing the dictionary.
            return _types
                .Select(i => i.Value)
                .OrderBy(i => i.OrderNum)
                .ThenBy(i => i.TypeName)
                .ToList();
        }

        /// <summary>
        /// Получить имя типа
        /// </summary>
        /// <param name="typeAlias">Короткое имя</param>
        /// <returns>Новоое имя</returns>
        public static string GetTypeName(string typeAlias)
        {
            // GetTypeName("СчетВх") returns "Счет (входящий)". An alias that is not a key, such as
            // "счетвх" in lower case, returns an empty string instead of throwing. A null alias
            // makes Dictionary.TryGetValue throw ArgumentNullException.
            if (_types.TryGetValue(typeAlias, out var r))
            {
                return r.TypeName;
            }
            return string.Empty;
        }
    }
}
