namespace QuasaNex.Domain.Items.Scheme
{
    /// <summary>
    /// состояние схемы
    /// </summary>
    public enum SetShemeStateEnum
    {
        /// <summary>
        /// обычное
        /// </summary>
        Normal,

        /// <summary>
        /// в схеме участвуют документы включения положений
        /// </summary>
        ActRemoveDocuments,

        KeepsAnnihilAct = ActRemoveDocuments
    }
}
