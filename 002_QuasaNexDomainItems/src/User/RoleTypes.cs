namespace QuasaNex.Domain.Items.User
{
    /// <summary>
    /// Типы ролей пользователей
    /// </summary>
    /// <remarks>Данный тип используется при хранении данных по ролям пользователя</remarks>
    public enum RoleTypes
    {
        /// <summary>
        /// Администратор
        /// </summary>
        Admin,

        /// <summary>
        /// Читатель
        /// </summary>
        Reader,

        /// <summary>
        /// Оператор Диадок
        /// </summary>
        DiadocOperator,

        /// <summary>
        /// Оператор Скан-документов
        /// </summary>
        ScanOperator,

        /// <summary>
        /// Оператор СБИС
        /// </summary>
        SbisOperator
    }   
}
