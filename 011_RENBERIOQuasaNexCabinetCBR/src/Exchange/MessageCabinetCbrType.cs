namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    /// <summary>
    /// Message-type codes for the exchange with the portal.
    /// </summary>
    public enum MessageCabinetCbrType { msgText, msgLastDateTime, msgExchDateTime }
}
