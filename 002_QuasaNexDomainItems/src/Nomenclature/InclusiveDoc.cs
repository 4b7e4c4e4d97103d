using System.ComponentModel;

namespace QuasaNex.Domain.Items.Nomenclature
{
    /// <summary>
    /// Включение документа
    /// </summary>
    public enum InclusiveDoc
    {
        /// <summary>
        /// Не включен
        /// </summary>
        /// <remarks>
        /// Свойства: RowsMap[NomenclatureId] += CaseId; InFolderId
        /// </remarks>
        [Description("Не включен")]
        None,

        /// <summary>
        /// Во другом разделе
        /// </summary>
        /// <remarks>
        /// Свойства: StringParts, FolderId, FilterId
        /// </remarks>
        [Description("В другом разделе")]
        InAnother,

        /// <summary>
        /// В данном разделе
        /// </summary>
        /// <remarks>
        /// Свойства: DbDocFlowNomenclature
        /// </remarks>
        [Description("В данном разделе")]
        InOwn
    }
}
