namespace QuasaNex.Domain.Tuning
{
    /// <summary>
    /// Тип значения документа (атрибута) для поиска связываемых документов
    /// в схеме документооборота
    /// Используется для быстрой настройки свойств для связываемых документов
    /// документооборота
    /// </summary>
    public enum TargetCase
    {
        /// <summary>
        /// None = 0 is the default, meaning no attribute is used to match linked documents.
        /// </summary>
        None = 0,

        /// <summary>
        /// Вид документа
        /// </summary>
        DocType = 1,

        /// <summary>
        /// Номер документа
        /// </summary>
        DocNumber = 2,

        /// <summary>
        /// Дата документа
        /// </summary>
        DocDate = 3
    }
}
