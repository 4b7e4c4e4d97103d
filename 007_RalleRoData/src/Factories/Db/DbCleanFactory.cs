/*
 * Empties the database of document flows and subjects, with each group switched on or off by its
 * own flag. One context lists the ids of Diadoc flows, scan flows and subjects, and a factory then
 * removes each id in turn. SBIS documents are removed in a single call instead. The groups run in
 * a fixed order: Diadoc, SBIS, scan, then subjects.
 */
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.Subject;
using System.Linq;

namespace RalleRo.Data.Factories.Db
{
    public class DbCleanFactory
    {
        public void CleanDb(bool diadoc = true, bool scan = true, bool org = true, bool sbis = true)
        {
            using (var context = DbContextBuilder.Build())
            {
                if (diadoc)
                {
                    DiadocFlowFactory flowFactory = new DiadocFlowFactory();
                    flowFactory.CleanAll = true;
                    // ToArray materialises every id before the first removal, so the listing query
                    // is finished before any rows are deleted.
                    foreach (var id in context.DocFlow.OfType<DiadocFlow>().Select(s => s.Id).ToArray())
                    {
                        flowFactory.RemoveDiadocFlow(id);
                    }
                }
                if (sbis)
                {
                    SbisFlowFactory flowFactory = new SbisFlowFactory();
                    flowFactory.CleanAll = true;
                    // SBIS is the only group cleared without listing ids first; the factory
                    // removes all its documents itself.
                    flowFactory.RemoveAllDocuments();
                }
                if (scan)
                {
                    ScanFlowFactory flowFactory = new ScanFlowFactory();
                    foreach (var id in context.DocFlow.OfType<ScanFlow>().Select(s => s.Id).ToArray())
                    {
                        flowFactory.RemoveScanFlow(id);
                    }
                }
                if (org)
                {
                    // A new SubjectFactory is created for every subject id.
                    foreach (var id in context.Subjects.Select(s => s.Id).ToArray())
                    {
                        SubjectFactory subjectFactory = new SubjectFactory();
                        subjectFactory.RemoveSubject(id);
                    }
                }
            }

        }
    }
}
