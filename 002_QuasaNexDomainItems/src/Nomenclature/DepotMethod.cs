namespace QuasaNex.Domain.Items.Nomenclature
{
    /// <summary>
    /// Методы хранения документа
    /// </summary>
    public enum DepotMethod
    {
        /// <summary>
        /// Не определен
        /// </summary>
        None,

        /// <summary>
        /// На бумажном носителе
        /// </summary>
        Paper,

        /// <summary>
        /// В электронном виде
        /// </summary>
        Electronic,

        /// <summary>
        /// На бумажном носителе и в электронном виде
        /// </summary>
        Both
    }
}
