/*
 * Writes and reads DealStory rows, each of which places a docflow document into a deal space with
 * an entry date and a remark. Each call uses its own context, and the list query selects by
 * document id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.DealSpace;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.FactDealSpace
{
    public class DealStoryFactory : DbFactory
    {
        /// <summary>
        /// Returns the generated id once SaveChanges has filled it in.
        /// </summary>
        public long SetDealStory(DealStoryRow dealStory)
        {
            using (var db = DbContextBuilder.Build())
            {
                var row = new DealStory
                {
                    DealSpaceId = dealStory.DealSpaceId,
                    DocFlowId = dealStory.DocFlowId,
                    InDate = dealStory.InDate,
                    Remark = dealStory.Remark
                };

                db.DealStory.Add(row);

                db.SaveChanges();

                return row.Id;
            }
        }

        /// <summary>
        /// Returns false when no row has the Id, and also when the stored values already match,
        /// since nothing is then saved.
        /// </summary>
        public bool UpdateDealStory(DealStoryRow dealStory)
        {
            using (var db = DbContextBuilder.Build())
            {
                var row = db.DealStory.FirstOrDefault(f => f.Id == dealStory.Id);
                if (row == null) return false;
                row.DealSpaceId = dealStory.DealSpaceId;
                row.DocFlowId = dealStory.DocFlowId;
                row.InDate = dealStory.InDate;
                row.Remark = dealStory.Remark;

                return db.SaveChanges() > 0;
            }
        }

        public List<DealStoryRow> FetchDealSpaceStoryList(long[] iDs)
        {
            using (var db = DbContextBuilder.Build())
            {
                var rows = new List<DealStoryRow>();

                // iDs are document ids matched against DocFlowId, not story ids, and an empty
                // array returns every story. ToList reads all rows before mapping.
                foreach (var r in db.DealStory.Where(w => iDs.Count() == 0 || iDs.Contains(w.DocFlowId)).ToList())
                {
                    rows.Add(new DealStoryRow
                    {
                        Id = r.Id,
                        DocFlowId = r.DocFlowId,
                        DealSpaceId = r.DealSpaceId,
                        InDate = r.InDate,
                        Remark = r.Remark
                    });
                }

                return rows;
            }
        }

        /// <summary>
        /// Counts stories whose DealSpaceId equals id, that is, the documents placed in that deal
        /// space; a deal space with none gives 0.
        /// </summary>
        public static int GetDealDocCount(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                return db.DealStory.Count(c => c.DealSpaceId == id);
            }
        }
    }
}
