namespace RalleRo.Data.Factories.FactFlows
{
    /// <summary>
    /// Наличие документа
    /// </summary>
    public enum DiadocDocumentPresence
    {
        /// <summary>
        /// Нет
        /// </summary>
        None = 0,
        /// <summary>
        /// Поток есть, нет документа по поисковому запросу
        /// </summary>
        PresenceNonSub = 1,
        /// <summary>
        /// Документ есть
        /// </summary>
        Presence = 2,
        /// <summary>
        /// Найдено встолько то документов (для диадока)
        /// </summary>
        Multi = 3,
        /// <summary>
        /// Запрос вернул ошибку
        /// </summary>
        Error = 4
    }
}
