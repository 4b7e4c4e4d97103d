using System.Collections.Generic;

namespace QuasaNex.Interface
{
    /// <summary>
    /// Интерфейс сервиса выполнения задач в фоне
    /// </summary>
    public interface IAppBackgroundTaskService
    {
        /// <summary>
        /// Добавление задачи в список задач
        /// </summary>
        /// <param name="task">Задача добавления</param>
        void AddTask(IAppBackgroundTask task);

        /// <summary>
        /// Список активных задач
        /// </summary>
        List<IAppBackgroundTask> TaskList { get; }

        /// <summary>
        /// Отобразить форму списка выполняемых задач
        /// </summary>
        void ShowTaskListForm();
    }
}
