namespace QuasaNex.Domain.Items.Nomenclature
{
    /// <summary>
    /// Разновидность добавление номенклатурной связи
    /// </summary>
    public enum AddLinkVariety
    {
        /// <summary>
        /// В разрезе Вида документа
        /// </summary>
        DocType,

        /// <summary>
        /// В разрезе Контрагента
        /// </summary>
        Counteragent
    }
}
