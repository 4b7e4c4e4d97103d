/*
 * Builds and reads a catalogue of document statuses for each flow type. FillStatus scans the
 * stored Diadoc and SBIS flows and collects each distinct status name with one code. It adds
 * catalogue rows only for names not yet recorded for that flow type. FetchFlowStatus returns the
 * catalogue of one flow type as DocStatusRow objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.DocFlow;

namespace RalleRo.Data.Factories.FactFlows
{
    public class DocStatusFactory : DbFactory
    {
        public bool FillStatus()
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    // Grouping by the Russian status name, with Status as the element, gives one
                    // group per distinct name. ToList runs the query now, before the catalogue
                    // checks below. For example, flows with StatusRus "X" and Status "a", "a", "b"
                    // form one group, and its first element as returned by the database becomes
                    // Code.
                    IEnumerable<IGrouping<string, string>> diadocs = ctx.DocFlow.OfType<DiadocFlow>().AsQueryable().GroupBy(g => g.StatusRus, g => g.Status).ToList();
                    // This stays a query, so each Any below asks the database. Rows added in the
                    // loop are unsaved and not seen, but the group keys are already distinct, so
                    // no name is added twice in one run.
                    var diadocStatuses = ctx.DocStatus.Where(w => w.FlowType == (short)FlowType.DiadocFlow)
                        .Select(s => s);
                    foreach (var items in diadocs.Where(items => !diadocStatuses.Any(a => a.Status == items.Key)))
                    {
                        ctx.DocStatus.Add(new DocStatus
                        {
                            Status = items.Key,
                            Code = items.FirstOrDefault(),
                            FlowType = (short)FlowType.DiadocFlow
                        });
                    }
                    // Repeats the same pass for SBIS flows, keyed by StateName with StateCode as
                    // the code.
                    IEnumerable<IGrouping<string, string>> sbisFlows = ctx.DocFlow.OfType<SbisFlow>().AsQueryable().GroupBy(g => g.StateName, g => g.StateCode).ToList();
                    var sbisStatuses = ctx.DocStatus.Where(w => w.FlowType == (short)FlowType.SbisFlow)
                        .Select(s => s);
                    foreach (var items in sbisFlows.Where(items => !sbisStatuses.Any(a => a.Status == items.Key)))
                    {
                        ctx.DocStatus.Add(new DocStatus
                        {
                            Status = items.Key,
                            Code = items.FirstOrDefault(),
                            FlowType = (short)FlowType.SbisFlow
                        });
                    }
                    // Returns false when no new status was found, and also after a logged error.
                    return ctx.SaveChanges() > 0;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// FlowType is stored as a short, so the filter casts the enum to short and the mapping
        /// casts it back.
        /// </summary>
        public static List<DocStatusRow> FetchFlowStatus(FlowType flowType)
        {
            var lst = new List<DocStatusRow>();
            using (var ctx = DbContextBuilder.Build())
            {
                foreach (var items in ctx.DocStatus.Where(w => w.FlowType == (short)flowType))
                {
                    lst.Add(new DocStatusRow
                    {
                        Id = items.Id,
                        Code = items.Code,
                        Status = items.Status,
                        FlowType = (FlowType)items.FlowType
                    });
                }

                return lst;
            }

        }


    }
}
