namespace QuasaNex.Domain.Items.ObjectFolders
{
    /// <summary>
    /// Контекст использования папок объектов
    /// </summary>
    public enum ObjectFolderScope
    {
        /// <summary>
        /// Нет
        /// </summary>
        None,

        /// <summary>
        /// Номенклатура
        /// </summary>
        Nomenclature,

        OwnUserOnly
    }
}
