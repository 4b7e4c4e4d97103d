/*
 * Lists the states a background task can be in, each tagged with a System.ComponentModel
 * Description attribute holding its display label.
 */
using System.ComponentModel;

namespace QuasaNex.Interface
{
    /// <summary>
    /// Перечисление состояний фоновой задачи
    /// </summary>
    public enum AppBackgroundTaskStateEnum
    {
        /// <summary>
        /// Zero makes NotStarted the default for any unassigned field of this enum type.
        /// </summary>
        [Description("Не запускалась")]
        NotStarted = 0,

        [Description("Выполняется")]
        InProgress = 1,

        [Description("Успешно выполнена")]
        Success = 2,

        [Description("Выполнена с ошибкой")]
        Fail = 3,

        [Description("Отменена")]
        Canceled = 4
    }
}
