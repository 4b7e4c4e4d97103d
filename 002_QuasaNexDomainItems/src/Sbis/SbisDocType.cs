namespace QuasaNex.Domain.Items.Sbis
{
    /// <summary>
    /// Строка словаря типов документов СБИС
    /// </summary>
    public class SbisDocType
    {
        #region свойства
        /// <summary>
        /// Код типа документа, использующийся при передаче информации в СБИС
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Наименование типа документа, как они указаны при работе с СБИС
        /// </summary>
        public string Name { get; set; }
        #endregion
    }
}
