/*
 * Collects document-flow ids for several nomenclature ids by running one fetch per id on the
 * thread pool, each with its own factory, and gathering the results as the fetches finish.
 */
using QuasaNex.Domain.Items.DocFlow;
using RalleRo.Data.Factories.FactNomenclature;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuasaNex.Forms.NomenclatureForms.DocAllocation
{
    public class DocumentProcessing
    {
        public async Task<List<long>> Process(int[] nomencIds, NomencCriteria criteria)
        {
            List<long> result = new List<long>();
            List<Task<(string mark, List<Domain.Items.Nomenclature.NomencDocToAdd>)>> allTasks = new List<Task<(string mark, List<Domain.Items.Nomenclature.NomencDocToAdd>)>>();
            foreach (var nomencId in nomencIds)
            {
                allTasks.Add(Task.Run(() =>
                {
                    var factory = new NomenclatureFactory();
                    return factory.FetchDocumentsForNomenc(nomencId, criteria);
                }));
            }

            while (allTasks.Any())
            {
                Task<(string mark, List<Domain.Items.Nomenclature.NomencDocToAdd>)> firstTask = await Task.WhenAny(allTasks);
                if (firstTask != null)
                {
                    // Distinct only removes repeats within one nomenclature's documents, so an id
                    // shared by two nomenclatures appears twice; the list follows completion
                    // order, not input order.
                    result.AddRange(firstTask.Result.Item2.Select(s => s.DocFlowId).Distinct());
                }
                allTasks.Remove(firstTask);
            }
            return result;
        }
    }
}
