namespace QuasaNex.Domain.Items.User
{
    /// <summary>
    /// Управление режимом администратора
    /// </summary>
    public enum AdminPowers
    {
        /// <summary>
        /// Активирован
        /// </summary>
        On,

        /// <summary>
        /// Деактивирован
        /// </summary>
        Off
    }   
}
