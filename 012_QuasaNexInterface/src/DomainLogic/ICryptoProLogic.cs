namespace QuasaNex.Interface.DomainLogic
{
    /// <summary>
    /// Логика для работы с электронной цифровой подписью
    /// </summary>
    public interface ICryptoProLogic
    {      
        /// <summary>
        /// Returns nothing, so any validity period worked out stays with the implementation.
        /// </summary>
        void GetValidPeriodForSign(long docflowId);
    }
}
