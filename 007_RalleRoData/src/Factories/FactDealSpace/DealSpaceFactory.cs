/*
 * Creates, updates, removes and lists deal space rows, copying fields between DealSpaceRow and the
 * DealSpace entity, and also removes single DealStory links. Each method opens its own context
 * from DbContextBuilder and saves before it returns. Kind is stored as short and cast back to
 * DealSpaceKind on read, so the enum values must fit a short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.DealSpace;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.FactDealSpace
{
    public class DealSpaceFactory : DbFactory
    {
        /// <summary>
        /// Returns the id generated by the database, which row carries only after SaveChanges.
        /// </summary>
        public int SetDealSpace(DealSpaceRow dealSpace)
        {
            using (var db = DbContextBuilder.Build())
            {
                var row = new DealSpace
                {
                    BeginDate = dealSpace.BeginDate,
                    EndDate = dealSpace.EndDate,
                    DealIndex = dealSpace.DealIndex,
                    DepartamentId = dealSpace.DepartamentId,
                    FillingRules = dealSpace.FillingRules,
                    Kind = (short)dealSpace.Kind,
                    Name = dealSpace.Name,
                    OrganizationId = dealSpace.OrganizationId,
                    ParentId = dealSpace.ParentId,
                    Remark = dealSpace.Remark
                };

                db.DealSpace.Add(row);

                db.SaveChanges();

                return row.Id;
            }
        }

        /// <summary>
        /// Returns false when no row has the given Id. It also returns false when every value
        /// matches the stored one, because the change tracker then sees no change and SaveChanges
        /// writes nothing.
        /// </summary>
        public bool UpdateDealSpace(DealSpaceRow dealSpace)
        {
            using (var db = DbContextBuilder.Build())
            {
                var row = db.DealSpace.FirstOrDefault(f => f.Id == dealSpace.Id);
                if (row == null) return false;

                row.BeginDate = dealSpace.BeginDate;
                row.EndDate = dealSpace.EndDate;
                row.DealIndex = dealSpace.DealIndex;
                row.DepartamentId = dealSpace.DepartamentId;
                row.FillingRules = dealSpace.FillingRules;
                row.Kind = (short)dealSpace.Kind;
                row.Name = dealSpace.Name;
                row.OrganizationId = dealSpace.OrganizationId;
                row.ParentId = dealSpace.ParentId;
                row.Remark = dealSpace.Remark;

                return db.SaveChanges() > 0;
            }
        }

        public bool RemoveDealSpace(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                var row = db.DealSpace.FirstOrDefault(f => f.Id == id);
                db.DealSpace.Remove(row);
                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Deletes the document's link to a deal folder (DealStory) by its Id; the folder stays.
        /// </summary>
        public bool RemoveDealStory(int id)
        {
            using (var db = DbContextBuilder.Build())
            {
                var row = db.DealStory.FirstOrDefault(f => f.Id == id);
                // A missing Id returns false without a save.
                if (row == null) return false;
                db.DealStory.Remove(row);
                return db.SaveChanges() > 0;
            }
        }

        public List<DealSpaceRow> FetchDealSpaceList(int[] ids)
        {
            var rows = new List<DealSpaceRow>();

            using (var db = DbContextBuilder.Build())
            {
                // An empty ids array returns every deal space; a non-empty one limits the result
                // to those ids, and unknown ids are simply absent.
                var isEmptyIds = ids.Length == 0;
                // The query is streamed and mapped inside the using block, so the context stays
                // open while rows are read.
                foreach (var r in db.DealSpace.Where(w => isEmptyIds || ids.Contains(w.Id)))
                {
                    rows.Add(new DealSpaceRow
                    {
                        Id = r.Id,
                        ParentId = r.ParentId,
                        BeginDate = r.BeginDate,
                        EndDate = r.EndDate,
                        Name = r.Name,
                        DealIndex = r.DealIndex,
                        Kind = (DealSpaceKind)r.Kind,
                        OrganizationId = r.OrganizationId,
                        DepartamentId = r.DepartamentId,
                        Remark = r.Remark,
                        FillingRules = r.FillingRules
                    });
                }
            }

            return rows;
        }

    }
}
