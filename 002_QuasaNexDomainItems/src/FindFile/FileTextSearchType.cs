namespace QuasaNex.Domain.Items.FindFile
{
    /// <summary>
    /// Тип расширения полнотекстового режима поиска файла
    /// </summary>
    public enum FileTextSearchType
    {
        /// <summary>
        /// Нет
        /// </summary>
        None,

        /// <summary>
        /// Свободный текст
        /// </summary>
        FreeText,

        /// <summary>
        /// Содержит
        /// </summary>
        Like
    }
}
