namespace QuasaNex.Domain.Items.CryptoProArchive
{
    /// <summary>
    /// Тип документов пакета, отправляемого во агент-сервер КриптоПро Архив
    /// </summary>
    public enum CpArchiveMediaType
    {
        /// <summary>
        /// Zero is the default, so a type never set reads as None rather than EnrichSign.
        /// </summary>
        None = 0,
        EnrichSign = 1
    }
}
