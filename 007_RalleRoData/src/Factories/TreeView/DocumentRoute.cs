namespace RalleRo.Data.Factories.TreeView
{
    /// <summary>
    /// Модель документа
    /// </summary>
    public enum DocumentRoute
    {
        /// <summary>
        /// Документов не найдено
        /// </summary>
        None = 0,
        /// <summary>
        /// Входящие
        /// </summary>
        Inbound = 1,
        /// <summary>
        /// Исходящие
        /// </summary>
        Outbound = 2,
        // Те же направления под именами формы сверки Диадок (CollationForm)
        Inbox = Inbound,
        Outbox = Outbound
    }
}
