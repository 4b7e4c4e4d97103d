namespace QuasaNex.Core.Licensing
{
    /// <summary>
    /// Состояние лицензии
    /// </summary>
    public enum LicState
    {
        /// <summary>
        /// Values are implicit: NoLicense = 0, Expired = 1, Licensed = 2.
        /// </summary>
        NoLicense,          // лицензия не установлена    
        Expired,            // лицензия истекла
        Licensed            // действительная лицензия
    }
}
