using System;
using QuasaNex.Domain.Items.BackgroundService.Log;

namespace QuasaNex.Interface
{
    /// <summary>
    /// Интерфейс фоновой задачи "одна задача"
    /// </summary>
    public interface IAppBackgroundTask
    {
        /// <summary>
        /// Идентификатор задачи
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Краткое наименование действия
        /// </summary>
        string ActionName { get; set; }

        /// <summary>
        /// Наименование объекта, над которым выполнялось действие
        /// </summary>
        string ObjectName { get; set; }

        /// <summary>
        /// Состояние выполнения
        /// </summary>
        AppBackgroundTaskStateEnum State { get; set; }

        /// <summary>
        /// Описание выполнения задачи (ошибки, предупреджения)
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Прогресс выполнения задачи (0 - 100%), в случае выполнения задачи, результаты которой невозможно 
        /// измерить в процентах - например, мгновенное формирование документов. В этом случае этот параметр = -1
        /// </summary>
        int Progress { get; set; }

        /// <summary>
        /// Дата и время создания задачи
        /// </summary>
        DateTime CreationDateTime { get; set; }

        /// <summary>
        /// Журнал регистрации ошибок
        /// </summary>
        AppBackgroundLog Log { get; set; }

        /// <summary>
        /// Cancellation is requested on the task itself. The enum keeps Canceled as an outcome
        /// separate from Fail.
        /// </summary>
        void CancelExecute();
        /// <summary>
        /// Run takes no arguments and returns nothing, so callers learn the result only through
        /// State, Progress, Description and Log. Progress may be -1 when the work cannot be
        /// measured in percent.
        /// </summary>
        void Run();
    }
}
