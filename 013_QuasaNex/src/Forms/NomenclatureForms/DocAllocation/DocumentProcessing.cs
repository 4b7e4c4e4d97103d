/*
 * Fetches documents for several nomenclature ids in parallel, one thread-pool task per id, and
 * gathers each id's DocFlowId values into a dictionary as the tasks finish. The string returned
 * with each document list is discarded.
 */
using RalleRo.Data.Factories.FactNomenclature;
using QuasaNex.Domain.Items.Nomenclature;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuasaNex.Forms.NomenclatureForms.DocAllocation
{
    public class DocumentProcessing
    {
        public async Task<Dictionary<int, List<long>>> Process(int[] nomencIds, NomencCriteria criteria)
        {
            var result = new Dictionary<int, List<long>>();

            var allTasks = new List<Task<(int,string, List<NomencDocToAdd>)>>();

            foreach (var nomencId in nomencIds)
            {
                allTasks.Add(Task.Run(() => {
                    var directoryWithErrors = new NomenclatureFactory().FetchDocumentsForNomenc(nomencId, criteria);
                    return (nomencId, directoryWithErrors.Item1, directoryWithErrors.Item2);
                }));
            }

            while (allTasks.Any())
            {
                // WhenAny plus Remove drains the tasks in completion order; awaiting a faulted
                // task rethrows, dropping results not yet collected.
                var task = await Task.WhenAny(allTasks);
                allTasks.Remove(task);

                var(key, _, value) = await task;
                // A duplicate id makes Add throw.
                result.Add(key, value.Select(s => s.DocFlowId).ToList());
            }

            return result;
        }
    }
}
