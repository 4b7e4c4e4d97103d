namespace QuasaNex.Domain.Items.Sbis
{
    /// <summary>
    /// Строка доп.словоря типов документов
    /// </summary>
    public class SbisDocTypeRow
    {
        #region свойства
        /// <summary>
        /// Код, исообразный типу документа
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Тип документа
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// Порядок объединения
        /// </summary>
        public int OrderNum { get; set; }
        #endregion
    }
}
