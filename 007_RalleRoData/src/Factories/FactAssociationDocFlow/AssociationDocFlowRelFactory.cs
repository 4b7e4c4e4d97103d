/*
 * Maintains the link rows of document associations, reached either from a scheme or from a base
 * document, and reports whether given document ids are already linked. Scheme-keyed associations
 * are found by SetSchemeId and, when missing, are created through AssociationDocFlowFactory.
 * Base-document associations are found by DocFlowId. Each method opens its own context. The write
 * methods log errors and return false, while CheckIncluding and CheckSetSchemeDocCount have no
 * catch and let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.AssociationDocFlow;
using QuasaNex.Domain.Items.Scheme;

namespace RalleRo.Data.Factories.FactAssociationDocFlow
{
    public class AssociationDocFlowRelFactory : DbFactory
    {
        /// <summary>
        /// Replaces the whole link set of the scheme's association with those given ids that exist
        /// in DocFlow, first creating the association if the scheme has none. The creation is saved
        /// in a separate context, so it stays even if this method fails later.
        /// </summary>
        public bool SetAssociation(SchemeOne schemeObj, long[] fileIds)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var assoc = db.AssociationDocFlow.FirstOrDefault(f => f.SetSchemeId == schemeObj.Id);
                    var id = assoc != null ?
                        assoc.Id :
                        new AssociationDocFlowFactory().SetAssociation(new AssocationDocFlowRow
                        {
                            Name = schemeObj.Name,
                            SetSchemeId = schemeObj.Id
                        });
                    // 0 is the failure value returned by AssociationDocFlowFactory.SetAssociation.
                    if (id == 0) return false;
                    db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel.Where(w => w.AssociationId == id));
                    // Each id costs one existence query against DocFlow. Unknown ids are skipped,
                    // and an id listed twice gets two links.
                    foreach (var workId in fileIds.Where(w => { 
                        var exists = db.DocFlow.Any(a => a.Id == w);
                        return exists; }))
                    {
                        db.AssociationDocFlowRel.Add(new AssociationDocFlowRel()
                        {
                            AssociationId = id,
                            DocFlowId = workId
                        });
                    }
                    // The deletion of the old links and the addition of the new ones go through
                    // this one SaveChanges.
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the first association with this scheme id, together with all its links. When no
        /// association has the scheme, assoc is null, the resulting exception is caught, and the
        /// result is false.
        /// </summary>
        public bool RemoveAssociation(int schemeId)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    var assoc = db.AssociationDocFlow.FirstOrDefault(f => f.SetSchemeId == schemeId);
                    db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel.Where(w => w.AssociationId == assoc.Id));
                    db.AssociationDocFlow.Remove(assoc);
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the ids, in input order and with duplicates kept, that are not linked under any
        /// association that has a base document. Example: ids {1,2,3}, where 2 is linked under an
        /// association with DocFlowId set, gives {1,3}. A link under a scheme-only association does
        /// not count.
        /// </summary>
        public long[] CheckIncluding(long[] ids)
        {
            using (var db = DbContextBuilder.Build())
            {
                var exist = db.AssociationDocFlowRel
                    .Include(x => x.AssociationDocFlow)
                    .Where(w => ids.Contains(w.DocFlowId)&& w.AssociationDocFlow.DocFlowId != null)
                    .ToList();
                var result = new List<long>();

                foreach (var id in ids)
                {
                    var has = exist.Any(w => w.DocFlowId == id);
                    if (!has) result.Add(id);
                }

                ids = result.ToArray();
            }
            return ids;
        }

        public bool RemoveAssociation(long baseDocId, long[] assocDocIds)
        {
            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    // Only the links of those documents under the association of baseDocId are
                    // removed; links in other associations stay.
                    var assoc = db.AssociationDocFlow.Include(x => x.AssociationDocFlowRel).FirstOrDefault(f => f.DocFlowId == baseDocId);
                    // If baseDocId has no association, nothing is removed and the result is still
                    // true.
                    var assocDocFlowRel = assoc == null
                        ? new List<AssociationDocFlowRel>()
                        : assoc.AssociationDocFlowRel.Where(w => assocDocIds.Contains(w.DocFlowId)).ToList();
                    db.AssociationDocFlowRel.RemoveRange(assocDocFlowRel);
                    // When the association's link collection is empty at this point, the
                    // association row is deleted in the same save.
                    if (assoc != null && assoc.AssociationDocFlowRel.Count() == 0)
                    {
                        db.AssociationDocFlow.Remove(assoc);
                    }
                    db.SaveChanges();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the distinct document ids linked to the scheme's associations with those given
        /// ids that exist in DocFlow. If there are links and all of them are among the ids, the
        /// result is Equal, even with extra ids: linked {1,2} and ids {1,2,3} give Equal. If some
        /// links are missing and some ids are unlinked, the result is Less: linked {1,2} and ids
        /// {2,3}. No links at all gives None. Otherwise the result is More: linked {1,2} and ids
        /// {1}.
        /// </summary>
        public SetShemeEqualDoc CheckSetSchemeDocCount(int schemeId, long[] ids)
        {
            // 0 is the enum's default value, and every branch below overwrites it.
            SetShemeEqualDoc result = 0;
            using (var db = DbContextBuilder.Build())
            {
                var assocRel = db.AssociationDocFlowRel
                    .Join(db.AssociationDocFlow, rel => rel.AssociationId, assoc => assoc.Id, (rel, assoc) => new { rel, assoc })
                    .Where(w => w.assoc.SetSchemeId == schemeId).Select(s=> s.rel.DocFlowId).ToArray();
                var existDocIds = ids.Where(w => { var exists = db.DocFlow.Any(a => a.Id == w); return exists; }).ToArray();
                var equalLess = assocRel.Except(existDocIds).Count();
                var more = existDocIds.Except(assocRel).Count();
                if (assocRel.Count() > 0 && equalLess == 0) result = SetShemeEqualDoc.Equal;
                else if (assocRel.Count() > 0 && more > 0) result = SetShemeEqualDoc.Less;
                else if (assocRel.Count() == 0) result = SetShemeEqualDoc.None;
                else result = SetShemeEqualDoc.More;
            }
            return result;
        }
    }
}
