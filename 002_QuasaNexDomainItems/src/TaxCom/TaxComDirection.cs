namespace QuasaNex.Domain.Items.TaxCom
{
    /// <summary>
    /// Направлениы обмена документами через систему ТаксКом.Файлер
    /// </summary>
    public enum TaxComDirection
    {
        /// <summary>
        /// Starts at 1, so a default 0 is not a valid direction.
        /// </summary>
        tcdIn = 1, // входящие
        tcdOut = 2 // исходящие
    }
}
