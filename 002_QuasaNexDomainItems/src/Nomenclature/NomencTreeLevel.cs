namespace QuasaNex.Domain.Items.Nomenclature
{
    /// <summary>
    /// Уровни иерархиии строк дерева
    /// </summary>
    public enum NomencTreeLevel
    {
        /// <summary>
        /// Год
        /// </summary>
        Year,

        /// <summary>
        /// Собственная организация
        /// </summary>
        Organization,

        /// <summary>
        /// Структурное подразделение
        /// </summary>
        Department,

        /// <summary>
        /// Порядковый номер пользовательской папки
        /// </summary>
        Ordinary,

        /// <summary>
        /// Вид документа
        /// </summary>
        DocType,

        /// <summary>
        /// Контрагент
        /// </summary>
        Counteragent,

        /// <summary>
        /// Квартал
        /// </summary>
        Quarter,

        /// <summary>
        /// Прочие - объекты сопоставления
        /// </summary>
        Other,

        /// <summary>
        /// Пользовательская папка сопоставления
        /// </summary>
        UserFolder,

        /// <summary>
        /// Не определен
        /// </summary>
        None = -1,

        // The same levels under the names the main tree and the document band use.
        Subject = Organization, LevelCompany = Organization, LevelYear = Year, LevelDepartment = Department,
        Nomenclature = Ordinary, LevelNomenclature = Ordinary, NormaDocument = Other, LevelNomenclatureException = Other,
        Folder = UserFolder, LevelNomenclatureFolderDoc = UserFolder
    }
}
