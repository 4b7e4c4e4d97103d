namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    /// <summary>
    /// Message-type codes for the exchange with the portal.
    /// </summary>
    public enum MessageCabinetCbrType { msgText, msgLastDateTime, msgExchDateTime }

    /// <summary>
    /// Level of a progress line: plain (msgOrdinar) or set by the msgHint/msgWarning/msgError helpers.
    /// </summary>
    public enum MessageCabinetCbrLevel { msgOrdinar, msgHint, msgWarning, msgError }
}
