namespace DiadocApiAction
{
    /// <summary>
    /// Метод подключения к Диадок
    /// </summary>
    public enum ConnectionMethod
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// By Certificate
        /// </summary>
        ByCertificate = 1,

        /// <summary>
        /// By Login
        /// </summary>
        ByLogin = 2
    }
}
