/*
 * Looks up a background task definition by name in the task factory's list and returns null when
 * no task matches.
 */
using RalleRo.Data.Factories.Tasks;
using QuasaNex.Domain.Items.Task;
using System.Linq;

namespace QuasaNex.Download.Background
{
    public class BackgorundTask
    {
        public static BackgroundTaskDom GetBackgroundTask(string name)
        {
            return new BackgroundTaskFactory()
                .GetTaskList()
                .FirstOrDefault(f => f.TaskName == name);
        }
    }
}
