/*
 * Stores, changes, lists and deletes background task records, each made of a name and an XML
 * payload, mapping between the BackgroundTaskDom domain object and the BackgroundTask table row.
 * Every method builds its own database context from DbContextBuilder and disposes it before
 * returning, so calls share no state and can come in any order. The Id returned by SetTask is the
 * key that UpdateTask and RemoveTask look up.
 */
using QuasaNex.Domain.Items.Task;
using System.Collections.Generic;
using System.Linq;

namespace RalleRo.Data.Factories.Tasks
{
    public class BackgroundTaskFactory
    {
        public int SetTask(BackgroundTaskDom task)
        {
            using (var dbCtx = DbContextBuilder.Build())
            {
                var temp = new BackgroundTask
                {
                    TaskName = task.TaskName,
                    TaskXml = task.TaskXml
                };
                dbCtx.BackgroundTask.Add(temp);
                dbCtx.SaveChanges();
                // Id is read only after SaveChanges, because the store assigns it during the
                // insert.
                return temp.Id;
            }
        }

        public bool UpdateTask(BackgroundTaskDom task)
        {
            using (var dbCtx = DbContextBuilder.Build())
            {
                var tmp = dbCtx.BackgroundTask.FirstOrDefault(f => f.Id == task.Id);
                if (tmp == null)
                {
                    return false;
                }
                tmp.TaskName = task.TaskName;
                tmp.TaskXml = task.TaskXml;
                // A result of zero saved rows gives false, so false does not always mean the task
                // was missing.
                return dbCtx.SaveChanges() > 0;
            }
        }

        public List<BackgroundTaskDom> GetTaskList()
        {
            var result = new List<BackgroundTaskDom>();
            using (var dbCtx = DbContextBuilder.Build())
            {
                // The whole table is copied into new domain objects while the context is still
                // open, so the returned list does not depend on the disposed context.
                foreach (var task in dbCtx.BackgroundTask)
                {
                    result.Add(new BackgroundTaskDom
                    {
                        Id = task.Id,
                        TaskName = task.TaskName,
                        TaskXml = task.TaskXml
                    });
                }
            }

            return result;
        }

        public bool RemoveTask(int id)
        {
            using (var dbCtx = DbContextBuilder.Build())
            {
                var tmp = dbCtx.BackgroundTask.FirstOrDefault(f => f.Id == id);
                if (tmp != null)
                {
                    dbCtx.BackgroundTask.Remove(tmp);
                }
                // An unknown id leaves nothing to save, so SaveChanges returns 0 and the method
                // returns false instead of throwing.
                return dbCtx.SaveChanges() > 0;
            }
        }
    }
}
