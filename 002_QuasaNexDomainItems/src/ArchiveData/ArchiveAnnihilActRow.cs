namespace QuasaNex.Domain.Items.ArchiveData
{
    /// <summary>
    /// An annulment act stored as an archive flow. FlowDocIds lists the documents it annuls.
    /// </summary>
    public class ArchiveAnnihilActRow : ArchiveFlowRow
    {
        /// <summary>
        /// описание
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// UserId is the act's user; CancelUserId is the user who annulled it.
        /// </summary>
        public int? UserId { get; set; }

        /// <summary>
        /// IsCancel marks the act itself as annulled; CancelDate, CancelUserId and CancelReason
        /// describe that annulment.
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>
        /// дата аннулировании
        /// </summary>
        public System.DateTime? CancelDate { get; set; }

        /// <summary>
        /// Контент/содержание для аннулированного документа
        /// </summary>
        public string ActContent { get; set; }

        /// <summary>
        /// аннулирован из-за кого
        /// </summary>
        public int? CancelUserId { get; set; }

        /// <summary>
        /// причина аннулирования
        /// </summary>
        public string CancelReason { get; set; }

        /// <summary>
        /// отправлен на подпись
        /// </summary>
        public bool IsSigned { get; set; }

        /// <summary>
        /// спсиок аннулированных документов в соотвествии с актом аннулирования, нужно для заполнения таблицы АннулированныеДокументыФайловЭД
        /// </summary>
        public long[] FlowDocIds { get; set; } = { };
    }
}
