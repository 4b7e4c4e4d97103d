/*
 * Reads and writes per-box unloading progress rows and the latest document timestamp for a box.
 * GetMaxtEventBox joins DiadocFlow documents to boxes by organisation id, and GetMaxUnloading
 * picks the unloading row with the latest FinishTime, optionally for one application.
 * SetUnloadingInfo inserts a row and returns its new id, while UpdateUnloadingInfo updates the row
 * found by box and mission. Each call uses its own context.
 */
using System;
using System.Linq;
using QuasaNex.Domain.Items.Task;

namespace RalleRo.Data.Factories.Tasks
{
    public class DiadocUnloadingFactory
    {
        public DateTime? GetMaxtEventBox(string boxId)
        {
            using (var entity = DbContextBuilder.Build())
            {
                // AsEnumerable loads every DiadocFlow document, so the join to DiadocBoxes, the
                // BoxId filter and the ordering run in memory. For documents stamped 10:00 and
                // 12:00 the result is 12:00, and it is null when no document matches the box.
                return entity.DocFlow.OfType<DiadocFlow>().AsEnumerable()
                                .Join(entity.DiadocBoxes,
                                    docs => docs.OrganiztionId,
                                    boxes => boxes.SubjectDiadocOrgId,
                                    (docs, boxes) => new { docs, boxes })
                                .Where(a => a.boxes.BoxId == boxId)
                                .OrderByDescending(a => a.docs.LastModificationTimestamp)
                                .Select(a => new { a.docs.LastModificationTimestamp }).FirstOrDefault()?.LastModificationTimestamp;
            }
        }

        public DiadocUnloadingDom GetMaxUnloading(string boxId, string app = null)
        {
            // This default holds only BoxId, so a box with no unloading rows still returns a
            // non-null object with Id and MissionId left at zero.
            var maxBoxInfo = new DiadocUnloadingDom()
            {
                BoxId = boxId
            };

            using (var entity = DbContextBuilder.Build())
            {
                // A null app matches every application; otherwise the rows are filtered through
                // the owning mission's Application.
                var maxUnloading = entity.DiadocUnloading.Where(w => w.BoxId == boxId && (app == null || w.DiadocMission.Application == app)).ToList();

                // Max is run over the in-memory list, and ties go to the first row: FinishTimes
                // 09:00, 11:00 and 11:00 give the first 11:00 row. With an empty list,
                // FirstOrDefault returns null without calling Max.
                var maxInfo = maxUnloading.FirstOrDefault(f => f.FinishTime == maxUnloading.Max(m => m.FinishTime));

                if (maxInfo != null)
                {
                    maxBoxInfo = new DiadocUnloadingDom()
                    {
                        Id = maxInfo.Id,
                        MissionId = maxInfo.MissionId,
                        BoxId = maxInfo.BoxId,
                        StartTime = maxInfo.StartTime,
                        FinishTime = maxInfo.FinishTime,
                        LastEventId = maxInfo.LastEventId,
                        LastTimestamp = maxInfo.LastTimestamp
                    };
                }
            }

            return maxBoxInfo;
        }

        public int SetUnloadingInfo(DiadocUnloadingDom diadocUnloading)
        {
            using (var entity = DbContextBuilder.Build())
            {
                var unloading = new DiadocUnloading
                {
                    BoxId = diadocUnloading.BoxId,
                    MissionId = diadocUnloading.MissionId,
                    StartTime = diadocUnloading.StartTime,
                    FinishTime = diadocUnloading.FinishTime,
                    LastEventId = diadocUnloading.LastEventId,
                    LastTimestamp = diadocUnloading.LastTimestamp
                };

                entity.DiadocUnloading.Add(unloading);
                entity.SaveChanges();

                // Id holds the database-assigned key only after SaveChanges has run.
                return unloading.Id;
            }
        }

        public bool UpdateUnloadingInfo(DiadocUnloadingDom diadocUnloading)
        {
            using (var entity = DbContextBuilder.Build())
            {
                // A row is found by the BoxId and MissionId pair, and if several match, the first
                // is taken. Only FinishTime, LastEventId and LastTimestamp are changed; StartTime
                // is kept.
                var unloading = entity.DiadocUnloading
                                        .FirstOrDefault(f => f.BoxId == diadocUnloading.BoxId && f.MissionId == diadocUnloading.MissionId);

                if (unloading == null)
                {
                    return false;
                }

                unloading.FinishTime = diadocUnloading.FinishTime;
                unloading.LastEventId = diadocUnloading.LastEventId;
                unloading.LastTimestamp = diadocUnloading.LastTimestamp;

                // The result is false when nothing changed as well as when no row was found.
                return entity.SaveChanges() > 0;
            }
        }
    }
}
