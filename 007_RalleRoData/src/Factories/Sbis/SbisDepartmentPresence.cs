namespace RalleRo.Data.Factories.Sbis
{
    /// <summary>
    /// Наличие подразделения в SBIS
    /// </summary>
    public enum SbisDepartmentPresence
    {
        /// <summary>
        /// 0 - Нет в SBIS
        /// </summary>
        None = 0,
        /// <summary>
        /// 1 - Есть в SBIS
        /// </summary>
        Presence = 1,
    }

}
