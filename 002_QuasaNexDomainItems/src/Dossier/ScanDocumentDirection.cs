using System.ComponentModel;

namespace QuasaNex.Domain.Items.Dossier
{
    /// <summary>
    /// Направление документа в сканкопии
    /// </summary>
    public enum ScanDocumentDirection
    {
        /// <summary>
        /// Нет
        /// </summary>
        [Description("Нет")]
        None = 0,

        /// <summary>
        /// Входящий
        /// </summary>
        [Description("Входящий")]
        Inbound = 1,

        /// <summary>
        /// Исходящий
        /// </summary>
        [Description("Исходящий")]
        Outbound = 2,

        /// <summary>
        /// Внутренний
        /// </summary>
        [Description("Внутренний")]
        Inner = 3,
    }
}
