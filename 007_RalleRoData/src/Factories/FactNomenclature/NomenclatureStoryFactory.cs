/*
 * Keeps the filing records that tie documents to nomenclature entries, with each database step in
 * a short-lived context from DbContextBuilder and no state held between calls. Adds and updates go
 * through one record at a time. Reads return record rows, document ids, or band rows that merge
 * those ids with the tree view's document details. The removal overloads delete filing records and
 * the matching document links in nomenclature-scoped object folders, committing both in a single
 * SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.ObjectFolders;
using RalleRo.Data.Items.KIAS;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Items;

using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using QuasaNex.Domain.Items.Nomenclature;
using RalleRo.Data.Factories.DocumentTypes;
using QuasaNex.Domain.Items.DocFlow;

namespace RalleRo.Data.Factories.FactNomenclature
{
    public class NomenclatureStoryFactory : DbFactory
    {
        /// <summary>
        /// Builds a new record from row, ignoring row.Id, and returns the key read back into newRow
        /// after the save, or 0 when the save affects no rows.
        /// </summary>
        public long SetNomenclature(NomenclatureStoryRow row, bool @checked = false)
        {
            using (SafeKeepEntities db = RalleRo.Data.DbContextBuilder.Build())
            {
                var newRow = new NomenclatureStory
                {
                    DocFlowId = row.DocFlowId,
                    NomenclatureId = row.NomenclatureId,
                    UserId = row.UserId,
                    InDate = row.InDate,
                    OutDate = row.OutDate,
                    Remark = row.Remark
                };
                db.NomenclatureStory.Add(newRow);

                if (@checked)
                {
                    // This query runs against the database, so it cannot see the record added
                    // above but not yet saved. Only records already stored for this DocFlowId are
                    // deleted, and the new one becomes the replacement.
                    var range = db.NomenclatureStory.Where(w => w.DocFlowId == row.DocFlowId);
                    db.NomenclatureStory.RemoveRange(range);
                }

                // The count covers the insert and any deletes together, so with @checked it is
                // above zero even when several old records were removed.
                return db.SaveChanges() > 0 ? newRow.Id : 0;
            }
        }

        /// <summary>
        /// Looks the record up by row.Id and overwrites every field. Returns false when no record
        /// has that Id or when the save affects no rows.
        /// </summary>
        public bool UpdateNomenclature(NomenclatureStoryRow row)
        {
            using (SafeKeepEntities db = RalleRo.Data.DbContextBuilder.Build())
            {
                bool result = false;
                var story = db.NomenclatureStory.FirstOrDefault(f => f.Id == row.Id);
                if (story != null)
                {
                    story.DocFlowId = row.DocFlowId;
                    story.NomenclatureId = row.NomenclatureId;
                    story.UserId = row.UserId;
                    story.InDate = row.InDate;
                    story.OutDate = row.OutDate;
                    story.Remark = row.Remark;
                    result = db.SaveChanges() > 0;
                }
                return result;
            }
        }



        /// <summary>
        /// Запрос списка номенклатурных записей по указанным документам
        /// </summary>
        /// <param name="docids"></param>
        /// <returns></returns>
        public List<NomenclatureStoryRow> FetchNomenclatureStoryList(long[] docids)
        {
            using (SafeKeepEntities db = RalleRo.Data.DbContextBuilder.Build())
            {
                List<NomenclatureStoryRow> rows = new List<NomenclatureStoryRow>();
                // An empty docids array disables the filter. For example, [] returns the whole
                // table, while [5, 7] returns only the records of documents 5 and 7.
                var story = db.NomenclatureStory.Where(w => docids.Count() == 0 || docids.Contains(w.DocFlowId)).ToList();
                foreach (var elem in story)
                {
                    rows.Add(new NomenclatureStoryRow
                    {
                        Id = elem.Id,
                        DocFlowId = elem.DocFlowId,
                        NomenclatureId = elem.NomenclatureId,
                        UserId = elem.UserId,
                        InDate = elem.InDate,
                        OutDate = elem.OutDate,
                        Remark = elem.Remark
                    });
                }
                return rows;
            }
        }

        /// <summary>
        /// Returns one id per filing record, so a document filed twice under the entry appears
        /// twice. DocBand drops such repeats.
        /// </summary>
        public long[] FetchNomencDocIds(int nomencId)
        {
            long[] result = new long[0];
            using (var db = RalleRo.Data.DbContextBuilder.Build())
            {
                result = db.NomenclatureStory.Where(w => w.NomenclatureId == nomencId).Select(s => s.DocFlowId).ToArray();

            }
            return result;
        }

        /// <summary>
        /// The documents filed under a nomenclature section, as rows of the section's document band.
        /// </summary>
        public List<NomenclatureDocBandRow> FetchNomencDocBand(int nomencId) => DocBand(nomencId, FetchNomencDocIds(nomencId));

        /// <summary>
        /// Band rows of the given documents (read through the main tree's document query), with
        /// each document's general type.
        /// </summary>
        internal static List<NomenclatureDocBandRow> DocBand(int nomencId, long[] ids)
        {
            // Repeated ids are removed first, so each document is looked up once.
            ids = ids.Distinct().ToArray();
            Dictionary<long, int?> types;
            // Maps document id to its general type. This context is disposed before
            // GetDocumentsByIds runs.
            using (var db = RalleRo.Data.DbContextBuilder.Build())
                types = db.DocFlow.Where(w => ids.Contains(w.Id)).Select(s => new { s.Id, s.DocTypeGenId }).ToDictionary(k => k.Id, v => v.DocTypeGenId);
            // Row order follows GetDocumentsByIds. A null FlowType becomes kind 0, and a document
            // missing from types gets a null GeneralDocTypeId.
            return TreeView.TreeViewFactory.GetDocumentsByIds(ids.ToList()).Select(d => new NomenclatureDocBandRow
            {
                NomencId = nomencId, DocId = d.DocId, Kind = (FlowType)(d.FlowType ?? 0), KindName = d.FlowTypeValue,
                DocName = d.DocName, DocNumber = d.DocNumber, DocDate = d.DocDate, CounteragentId = d.CounterId,
                CounteragentName = d.CounterName, Remark = d.Comment, IsArchive = d.IsArchive,
                GeneralDocTypeId = types.TryGetValue(d.DocId, out var t) ? t : null
            }).ToList();
        }

        /// <summary>
        /// A zero criteria field means that filter is off. For example, OrgId = 3 with the rest 0
        /// gives the documents filed under any entry whose SubjectId is 3. Once Year is set,
        /// entries with no BeginDate never match. Distinct lists a document filed under several
        /// matching entries only once.
        /// </summary>
        public long[] FetchNomencDocIds(NomenclatureCriteria criteria)
        {
            long[] result = new long[0];
            using (var db = RalleRo.Data.DbContextBuilder.Build())
            {
                result =
                (from nom in db.Nomenclature
                 join story in db.NomenclatureStory on nom.Id equals story.NomenclatureId
                 where (criteria.Year == 0 || (nom.BeginDate.HasValue && nom.BeginDate.Value.Year == criteria.Year))
                 && (criteria.OrgId == 0 || nom.SubjectId == criteria.OrgId)
                 && (criteria.DepId == 0 || nom.DepartmentId == criteria.DepId)
                 && (criteria.NomencId == 0 || nom.Id == criteria.NomencId)
                 select story.DocFlowId).Distinct().ToArray();

            }
            return result;
        }

        /// <summary>
        /// Удаление номенклатурной записи и привязки к документу
        /// </summary>
        /// <param name="nomencRow"></param>
        /// <returns></returns>
        public bool RemoveNomeclatureDoc(NomenclatureDocBandRow nomencRow)
        {
            // Removes only the first record that matches both the document and the entry, then
            // that document's links in the folders owned by the entry.
            using (var db = RalleRo.Data.DbContextBuilder.Build())
            {
                var story = db.NomenclatureStory.FirstOrDefault(f => f.DocFlowId == nomencRow.DocId && f.NomenclatureId == nomencRow.NomencId);
                if (story != null)
                {
                    db.NomenclatureStory.Remove(story);
                }

                var objfolders = db.ObjectFolders.Include(i=>i.ObjectDocs)
                    .Where(w => w.ObjectId == nomencRow.NomencId && w.ObjectScope == (short)ObjectFolderScope.Nomenclature);

                foreach (var item in objfolders)
                {
                    var objdocs = item.ObjectDocs.Where(f => f.DocFlowId == nomencRow.DocId);
                    if (objdocs != null)
                    {
                        db.ObjectDocs.RemoveRange(objdocs);
                    }
                }
                // Both kinds of deletion are committed by this one save. The result is true when
                // at least one row was removed.
                return db.SaveChanges() > 0;
            }
        }

        

        /// <summary>
        /// Removes the document's filing records under every entry, plus its links in every
        /// nomenclature-scoped folder, whichever entry owns that folder.
        /// </summary>
        public bool RemoveNomeclatureDoc(long docFlowId)
        {
            using (var db = RalleRo.Data.DbContextBuilder.Build())
            {
                
                var range = db.NomenclatureStory.Where(f => f.DocFlowId == docFlowId);
                if (range != null)
                {
                    db.NomenclatureStory.RemoveRange(range);
                }

                var objfolders = db.ObjectFolders.Include(i => i.ObjectDocs)
                    .Where(w => w.ObjectDocs.Any(a=>a.DocFlowId== docFlowId) && w.ObjectScope == (short)ObjectFolderScope.Nomenclature) ;

                // Only the links to this document are removed. Other documents in the same folders
                // keep their links, and the folders themselves stay.
                db.ObjectDocs.RemoveRange(objfolders.SelectMany(s => s.ObjectDocs).Where(d => d.DocFlowId == docFlowId));

                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Удаление номенклатурной записи и привязки к документу
        /// </summary>
        /// <param name="nomencId"></param>
        /// <returns></returns>
        public bool RemoveNomeclatureDoc(int nomencId)
        {
            // Removes every filing record of the entry and every document link inside the entry's
            // own folders.
            using (var db = RalleRo.Data.DbContextBuilder.Build())
            {
                // Every filing found for this entry is removed, even when several
                // documents are filed under it.
                var story = db.NomenclatureStory.Where(f => f.NomenclatureId == nomencId);
                if (story != null)
                {
                    db.NomenclatureStory.RemoveRange(story);
                }

                var objfolders = db.ObjectFolders.Include(i => i.ObjectDocs)
                    .Where(w => w.ObjectId == nomencId && w.ObjectScope == (short)ObjectFolderScope.Nomenclature);


                // Every link in these folders is removed, including links to documents that have
                // no filing record. The folders are kept.
                db.ObjectDocs.RemoveRange(objfolders.SelectMany(s => s.ObjectDocs));

                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Counts the filing records stored under this user, with the count done by the database.
        /// </summary>
        public int CalcNomeclatureDoc(int userId)
        {
            using (var db = RalleRo.Data.DbContextBuilder.Build())
            {
                return db.NomenclatureStory.Count(c=>c.UserId== userId);
            }
        }

        /// <summary>
        /// Returns the ids of KIAS documents that have no filing record, through one query where
        /// each document carries a subquery of matching records.
        /// </summary>
        public long[] GetNonEntryKiasDoc()
        {
            // The context is disposed in the finally block, after ToArray has already run the
            // query.
            SafeKeepEntities db = RalleRo.Data.DbContextBuilder.Build();
            try
            {
                var nomencDocs = db.DocFlow.OfType<KiasDocument>().Select(kias => new { kias, include = db.NomenclatureStory.Select(story => story.DocFlowId).Where(a => a == kias.Id) });
                // A document is kept only when its subquery is empty, so filing it under any entry
                // excludes it.
                return nomencDocs.Where(d => !d.include.Any()).Select(f=>f.kias.Id).ToArray();
                
            }
            finally
            {
                if (db != null) db.Dispose();
            }
            
        }



    }
}
