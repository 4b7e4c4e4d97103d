/*
 * Stores and reads associations between documents through Entity Framework. Each association row
 * has a name, an optional scheme id and an optional base document id, and owns link rows that each
 * point at one document id. Every public method builds its own context and works inside try/catch.
 * On failure it logs the exception and returns a sentinel instead of throwing: 0 from the create,
 * false from the update and the remove, and null from the fetches. The fetches copy each entity
 * and its loaded links into AssocationDocFlowRow and AssociationDocFlowRelRow objects.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.AssociationDocFlow;



namespace RalleRo.Data.Factories.FactAssociationDocFlow
{
    public class AssociationDocFlowFactory : DbFactory
    {
        /// <summary>
        /// Inserts one association with its links and returns the new key, which EF fills in on
        /// SaveChanges; 0 means the insert failed. Links reference the new row through the
        /// navigation property, so EF sets their AssociationId when the row is saved, not here.
        /// </summary>
        public int SetAssociation(AssocationDocFlowRow assoc)
        {
            using (var context = DbContextBuilder.Build())
            {
                try
                {
                    var row = new AssociationDocFlow()
                    {
                        Name = assoc.Name ,
                        SetSchemeId = assoc.SetSchemeId,
                        DocFlowId = assoc.DocFlowId,
                    };
                    context.AssociationDocFlow.Add(row);

                    // A null RelRows throws here, and the catch turns that into a 0 result.
                    foreach (var t in assoc.RelRows)
                    {
                        context.AssociationDocFlowRel.Add(new AssociationDocFlowRel()
                        {
                            AssociationDocFlow = row,
                            DocFlowId = t.DocFlowId
                        });
                    }
                    context.SaveChanges();
                    return row.Id;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return 0;
                }
            }
        }

        /// <summary>
        /// Appends the given links to an existing association and returns false when no association
        /// matches or saving fails. Existing links are kept, and Name and SetSchemeId are left
        /// unchanged.
        /// </summary>
        public bool UpdateAssociation(AssocationDocFlowRow assoc)
        {
            using (var context = DbContextBuilder.Build())
            {
                try
                {
                    // The association is found by its base DocFlowId, or by assoc.Id when it has no
                    // base document; only the first match is used if several share a DocFlowId.
                    var query = context.AssociationDocFlow.Include(x => x.AssociationDocFlowRel);
                    var row = assoc.DocFlowId == null
                        ? query.FirstOrDefault(w => w.Id == assoc.Id)
                        : query.FirstOrDefault(w => w.DocFlowId == assoc.DocFlowId);
                    if (row == null) return false;
                    foreach (var rel in assoc.RelRows)
                    {
                        row.AssociationDocFlowRel.Add(new AssociationDocFlowRel()
                        {
                            AssociationId = row.Id,
                            DocFlowId = rel.DocFlowId
                        });
                    }
                    context.SaveChanges();
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Deletes the associations with the given keys, together with all their links, in one
        /// save. An empty array matches nothing and still returns true.
        /// </summary>
        public bool RemoveAssociation(int[] ids)
        {
            using (var context = DbContextBuilder.Build())
            {
                try
                {
                    var relids = context.AssociationDocFlowRel.Where(w => ids.Any(a => a == w.AssociationId));
                    var assocs = context.AssociationDocFlow.Where(w => ids.Any(a => a == w.Id));
                    context.AssociationDocFlowRel.RemoveRange(relids);
                    context.AssociationDocFlow.RemoveRange(assocs);
                    context.SaveChanges();
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Filters by the first non-null array of the criteria, checked in the order AssocIds,
        /// SetSchemeIds, DocFlowIds; the other arrays are ignored.
        /// </summary>
        public List<AssocationDocFlowRow> Fetch(Criteria ids)
        {
            using (var context = DbContextBuilder.Build())
            {
                try
                {
                    IQueryable<AssociationDocFlow> query = null;
                    // Each flag is true only for a non-null, empty array, since null?.Length==0 is
                    // false, and a true flag disables that filter. AssocIds = new int[0] returns
                    // every association, while SetSchemeIds = new int[0] returns every association
                    // that has a scheme id. The flags are computed outside the lambdas, so the
                    // query only sees a captured bool.
                    var assocLenght = ids.AssocIds?.Length==0;
                    var schemeLenght = ids.SetSchemeIds?.Length==0;
                    var dfLenght = ids.DocFlowIds?.Length==0;
                    if (ids.AssocIds != null)
                        query = context.AssociationDocFlow.Include(i => i.AssociationDocFlowRel)
                            .Where(w => assocLenght || ids.AssocIds.Contains(w.Id));
                    else if (ids.SetSchemeIds != null)
                        query = context.AssociationDocFlow.Include(i => i.AssociationDocFlowRel)
                            .Where(w => w.SetSchemeId != null).Where(w => schemeLenght || ids.SetSchemeIds.Contains(w.SetSchemeId.Value));
                    else if (ids.DocFlowIds != null)
                        query = context.AssociationDocFlow.Include(i => i.AssociationDocFlowRel)
                            .Where(w => w.DocFlowId != null).Where(w => dfLenght || ids.DocFlowIds.Contains(w.DocFlowId.Value));

                    // When all three arrays are null there is no query. The exception thrown here
                    // is caught below, so the caller gets null rather than an empty list.
                    if (query == null) throw new Exception("Выборка ассоциативных сущностей не дала результата.");
                    var rows = new List<AssocationDocFlowRow>();
                    foreach (var q in query.ToList())
                    {
                        var row = new AssocationDocFlowRow()
                        {
                            Id = q.Id,
                            Name = q.Name,
                            SetSchemeId = q.SetSchemeId,
                            DocFlowId = q.DocFlowId
                        };
                        foreach (var s in q.AssociationDocFlowRel)
                            row.RelRows.Add(new AssociationDocFlowRelRow()
                            {
                                Id = s.Id,
                                AssociationId = s.AssociationId,
                                DocFlowId = s.DocFlowId
                            });
                        rows.Add(row);
                    }
                    return rows;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the associations that contain a link to docFlowId, each with all of its links,
        /// not the associations whose own base DocFlowId equals it. No match gives an empty list;
        /// an error gives null.
        /// </summary>
        public List<AssocationDocFlowRow> Fetch(long docFlowId)
        {
            using (var context = DbContextBuilder.Build())
            {
                try
                {
                    var query =context.AssociationDocFlow.Include(i => i.AssociationDocFlowRel)
                        .Where(w => w.AssociationDocFlowRel.Any(a=>a.DocFlowId==docFlowId));
                    if (query == null) throw new Exception("Выборка ассоциативных сущностей не дала результата.");
                    var rows = new List<AssocationDocFlowRow>();
                    foreach (var q in query.ToList())
                    {
                        var row = new AssocationDocFlowRow()
                        {
                            Id = q.Id,
                            Name = q.Name,
                            SetSchemeId = q.SetSchemeId,
                            DocFlowId = q.DocFlowId
                        };
                        foreach (var s in q.AssociationDocFlowRel)
                            row.RelRows.Add(new AssociationDocFlowRelRow()
                            {
                                Id = s.Id,
                                AssociationId = s.AssociationId,
                                DocFlowId = s.DocFlowId
                            });
                        rows.Add(row);
                    }
                    return rows;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Filter for Fetch(Criteria). Only the first non-null array, in declaration order, is
        /// applied.
        /// </summary>
        public class Criteria
        {
            public int[] AssocIds { get; set; }
            public int[] SetSchemeIds { get; set; }
            public long[] DocFlowIds { get; set; }
        }
    }
}
