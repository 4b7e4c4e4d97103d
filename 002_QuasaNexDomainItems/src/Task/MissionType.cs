/*
 * Kinds of background tasks, each with a display Description. By declaration order DiadocUnloading
 * is 0 and EnrichmentMonitoring is 1.
 */
using System.ComponentModel;

namespace QuasaNex.Domain.Items.Task
{
    /// <summary>
    /// Тип задания
    /// </summary>
    public enum MissionType
    {
        [Description("Выгрузка из Диадок")]
        DiadocUnloading,
        [Description("Отслеживание документов для КриптоПро Архив")]
        EnrichmentMonitoring
    }
}
