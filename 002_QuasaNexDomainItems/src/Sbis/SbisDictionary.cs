/*
 * Maps numeric document state codes to Russian display text in one static dictionary shared by all
 * callers.
 */
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Sbis
{
    public class SbisDictionary
    {
        /// <summary>
        /// The codes are not contiguous, and values such as 5 or 8 are absent. The indexer throws
        /// KeyNotFoundException for an unlisted code, while TryGetValue returns false.
        /// </summary>
        public static Dictionary<int, string> DocumentStates = new Dictionary<int, string>
        {
            {0, "Документ редактируется"},
            {1, "Есть документ"},
            {2, "Отправлено приглашение"},
            {3, "Отправлен"},
            {4, "Доставлен"},
            {6, "Ошибка"},
            {7, "Выполнение завершено успешно"},
            {9, "Выполнение завершено с проблемами"},
            {10, "В обработке"},
            {19, "Отозван мной"},
            {20, "Удален контрагентом"},
            {22, "Аннулирован по соглашению"},
            {23, "Ожидает подписания"},
            {27, "Ожидает аннулирования"},
        };
    }
}
