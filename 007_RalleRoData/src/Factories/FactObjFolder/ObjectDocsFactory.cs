/*
 * Records which doc-flow documents are attached to object folders, and reads or deletes those
 * links. Each method opens its own context from DbContextBuilder and disposes it before returning.
 * Reading a folder's band first collects the linked DocFlowId values, then hands them to
 * NomenclatureStoryFactory.DocBand for the row data.
 */
using RalleRo.Data.Factories.DocumentTypes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.ObjectFolders;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Domain.Items.Nomenclature;

namespace RalleRo.Data.Factories.FactObjFolder
{
    public class ObjectDocsFactory
    {
        /// <summary>
        /// Adds one ObjectDocs link per row and commits them all in a single SaveChanges, so an
        /// empty list writes nothing.
        /// </summary>
        public void SetObjectDocs(List<ObjectDocsRow> docs)
        {
            using (var db = DbContextBuilder.Build())
            {
                foreach (var doc in docs)
                {
                    db.ObjectDocs.Add(new ObjectDocs
                    {
                        DocFlowId = doc.DocFlowId,
                        ObjectFolderId = doc.ObjectFolderId,
                        Remark = doc.Remark,
                        InDate = doc.InDate
                    });
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// The documents of one object folder, as rows of the document band.
        /// </summary>
        public List<NomenclatureDocBandRow> FetchObjectDocBand(int objectFolderId)
        {
            long[] ids;
            // ToArray runs the query before the context is disposed, so the ids are already in
            // memory when DocBand is called.
            using (var db = DbContextBuilder.Build())
                ids = db.ObjectDocs.Where(w => w.ObjectFolderId == objectFolderId).Select(s => s.DocFlowId).ToArray();
            return FactNomenclature.NomenclatureStoryFactory.DocBand(0, ids);
        }

        /// <summary>
        /// Deletes every link of any of the given folders and returns true only when the save
        /// reports at least one removed row, so false also means there were none.
        /// </summary>
        public bool RemoveObjectDocs(int[] objectFolderIds)
        {
            using (var db = DbContextBuilder.Build())
            {
                var od = db.ObjectDocs.Where(w => objectFolderIds.Contains(w.ObjectFolderId));
                db.ObjectDocs.RemoveRange(od);
                return db.SaveChanges() > 0;
            }
        }

        /// <summary>
        /// Narrower variant that removes only the links of one folder whose document id is in
        /// docFlowIds.
        /// </summary>
        public bool RemoveObjectDocDocs(int objectFolderId, long[] docFlowIds)
        {
            using (var db = DbContextBuilder.Build())
            {
                var od = db.ObjectDocs
                    .Where(w => (w.ObjectFolderId == objectFolderId && docFlowIds.Contains(w.DocFlowId)));
                db.ObjectDocs.RemoveRange(od);
                return db.SaveChanges() > 0;
            }
        }
    }
}
