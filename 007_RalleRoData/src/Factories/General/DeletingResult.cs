namespace RalleRo.Data.Factories.General
{
    /// <summary>
    /// Результат удаления объекта
    /// </summary>
    public enum DeletingResult
    {
        /// <summary>
        /// Успешно
        /// </summary>
        Success = 0,

        /// <summary>
        /// Неудача
        /// </summary>
        Failure = 1,

        /// <summary>
        /// Идентификатор используется
        /// </summary>
        IdInUse = 2
    }
}
