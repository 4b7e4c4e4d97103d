/*
 * Saves TaxCom document flows together with their containers and attached files, checks whether a
 * flow and container pair is already stored, and builds a review record for one flow.
 * saveContainer is the main path. It finds the flow by its external TaxCom id or adds it,
 * refreshes the flow's header fields only for main documents, and then adds the container under
 * that flow. After that, it turns each file stream into a MediaRow, saves it through saveMedia,
 * and links it to the container. All of these steps share the single context that saveContainer
 * creates. saveFlow and saveMedia save through a context supplied by the caller, while
 * exsistDocument and DocReviewById each open their own.
 */
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.TaxCom;
using System;
using System.Collections.Generic;
using System.Linq;
using Stream = System.IO.Stream;
using QuasaNex.Core.Classes;
using System.IO;
using QuasaNex.Core;

namespace RalleRo.Data.Factories.TaxCom
{
    public class TaxComFlowFactory
    {
        public bool exsistDocument(string docFlowId, string internalId)
        {
            bool retVal = false;
            using (SafeKeepEntities dbCtx = DbContextBuilder.Build())
            {
                var taxComDocFlowQuery =
                        from f in dbCtx.DocFlow.OfType<TaxComDocFlow>()
                        where docFlowId == f.TaxCom_DocFlowId
                        select f;

                var taxComContainerQuery =
                    from f in dbCtx.TaxComContainers
                    where internalId == f.InternalId
                    select f;

                // The join requires both conditions on the same pair: a container with this
                // internal id must belong to a flow with this external id. A match on only one of
                // the two ids gives false.
                retVal = taxComDocFlowQuery.Join(taxComContainerQuery,
                    f => f.Id, c => c.DocFlow_Id, (f, c) => 1).Any();
            }
            return retVal;
        }

        private long findFlowId(string TaxCom_DocFlowId, SafeKeepEntities dbCtx)
        {
            long retVal = -1;
            // -1 signals that no TaxCom flow has this external id.
            TaxComDocFlow flow = dbCtx.DocFlow.OfType<TaxComDocFlow>().FirstOrDefault(a => TaxCom_DocFlowId == a.TaxCom_DocFlowId);
            if (flow != null)
            {
                retVal = flow.Id;
            }
            return retVal;
        }

        private TaxComDocFlow getTaxComDocFlow(string TaxCom_DocFlowId, SafeKeepEntities dbCtx)
        {
            return dbCtx.DocFlow.OfType<TaxComDocFlow>().FirstOrDefault(a => TaxCom_DocFlowId == a.TaxCom_DocFlowId);
        }

        public long saveFlow(TaxComDocFlow flow, SafeKeepEntities dbCtx)
        {
            dbCtx.DocFlow.Add(flow);
            dbCtx.SaveChanges();
            // The flow's Id is filled in by SaveChanges on the caller's context.
            return flow.Id;
        }

        public long saveContainer(TaxComDocFlow flow, TaxComContainer container, Dictionary<string, Stream> mediaFiles)
        {
            long retVal = -1;
            using (SafeKeepEntities dbCtx = DbContextBuilder.Build())
            {
                TaxComContainer cont = null;
                TaxComDocFlow taxFlow = getTaxComDocFlow(flow.TaxCom_DocFlowId, dbCtx);
                // For a new flow, the passed object itself is added and saved, so its generated Id
                // can serve as the container's parent key.
                if (taxFlow == null)
                {
                    dbCtx.DocFlow.Add(flow);
                    dbCtx.SaveChanges();
                    retVal = flow.Id;
                }
                else
                {
                    // For non-main documents, the stored flow's header is kept, and the incoming
                    // flow's fields are ignored.
                    if (Constants.isMainDocumentTaxCom(container.TransactionCode))
                    {
                        taxFlow.Direction = flow.Direction;
                        taxFlow.OrganiztionId = flow.OrganiztionId;
                        taxFlow.CounteragentId = flow.CounteragentId;
                        taxFlow.Name = flow.Name;
                        taxFlow.DocDate = flow.DocDate;
                        taxFlow.DocNum = flow.DocNum;
                        dbCtx.SaveChanges();
                    }
                    retVal = taxFlow.Id;
                }
                // The parent key has to be set before the container is added, because it is the
                // only link between the container and the flow.
                container.DocFlow_Id = retVal;
                cont = dbCtx.TaxComContainers.Add(container);
                // Saving here generates cont.Id, which the media links below refer to.
                dbCtx.SaveChanges();
                foreach (var item in mediaFiles)
                {
                    MediaRow row = createMediaRow(item.Key, item.Value);
                    // saveMedia returns 0 when validation fails; no link is added for that file.
                    long mid = saveMedia(retVal, row, dbCtx);
                    if (mid != 0)
                        dbCtx.TaxComContainerMediaLinks.Add(new TaxComContainerMediaLink() { MediaId = mid, ContainerId = cont.Id });
                }
                // The media and InterMedia rows were already saved inside saveMedia, so this call
                // only inserts the container-to-media links.
                dbCtx.SaveChanges();
            }
            return retVal;
        }

        private MediaRow createMediaRow(string fileName, Stream fileStream)
        {
            // The stream is rewound so the whole file is copied, even if it was read before. For
            // example, "act.xml" becomes FileName "act" and ContentType ".xml".
            fileStream.Position = 0;
            return new MediaRow()
            {
                FileName = Path.GetFileNameWithoutExtension(fileName),
                ContentType = Path.GetExtension(fileName),
                Stream = fileStream.ToByteArray(fileStream.Length),
                InnerText = string.Empty,
                DocRoot = false
            };
        }
        public long saveMedia(long flowId, MediaRow row, SafeKeepEntities dbCtx)
        {
            long retVal = 0;
            Media media = null;
            InterMedia link = null;
            try
            {
                media =
                new Media()
                {
                    guides = Guid.NewGuid(),
                    FileName = row.FileName,
                    contentType = row.ContentType,
                    stream = row.Stream,
                    InnerText = row.InnerText ?? string.Empty,
                    DocRoot = row.DocRoot
                };

                // The link points at the tracked media object, so one SaveChanges inserts both
                // rows and fills in the media key.
                Media tmpMedia = dbCtx.Media.Add(media);

                link = new InterMedia()
                {
                    Media = tmpMedia,
                    DocFlowId = flowId
                };

                dbCtx.InterMedia.Add(link);
                // retVal stays 0 when nothing was saved, which is the value saveContainer checks
                // for.
                if (dbCtx.SaveChanges() > 0)
                {
                    retVal = media.Id;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e);
                // The failed entities are detached from the shared context so they are not
                // retried, and do not fail again, in the caller's later SaveChanges calls.
                if (link != null)
                    dbCtx.Entry(link).State = System.Data.Entity.EntityState.Detached;
                if (media != null)
                    dbCtx.Entry(media).State = System.Data.Entity.EntityState.Detached;
            }
            catch (System.Exception)
            {
                // Any other exception propagates unchanged to the caller. The context is left as
                // it is.
                throw;
            }
            return retVal;
        }

        public static TaxComDocReview DocReviewById(long flowId)
        {
            TaxComDocReview retVal = null;
            using (SafeKeepEntities dbCtx = DbContextBuilder.Build())
            {
                var taxCom =
                    from df in dbCtx.DocFlow.OfType<TaxComDocFlow>()
                    where flowId == df.Id
                    select new TaxComDocReview
                    {
                        // The query is projected in the database. Subjects supplies the
                        // organization fields and Subjects1 supplies the counteragent fields.
                        // Direction becomes a text label for the incoming or outgoing value, or an
                        // empty string for any other value. DepartmentName is always the same
                        // fixed text.
                        FlowType = df.FlowType,
                        DocId = df.Id,
                        DocNumber = df.DocNum,
                        OrgId = df.Subjects.Id,
                        OrgName = df.Subjects.Short_Name,
                        OrgInn = df.Subjects.Inn,
                        OrgKpp = df.Subjects.Kpp,
                        CounterId = df.Subjects1.Id,
                        CounterName = df.Subjects1.Short_Name,
                        CounterInn = df.Subjects1.Inn,
                        CounterKpp = df.Subjects1.Kpp,
                        Direction = df.Direction == (int)TaxComDirection.tcdIn ? "Входящий" :
                                (df.Direction == (int)TaxComDirection.tcdOut ? "Исходящий" : ""),
                        DocDate = df.DocDate,
                        LoadDate = df.LoadDate.Value,
                        SendDate = df.DocFlowDate,
                        DocName = df.Name,
                        DocFlowId = df.TaxCom_DocFlowId,
                        ReglamentCode = df.ReglamentCode,
                        DepartmentName = "Головное подразделение"
                    };

                // The result is null when no TaxCom flow has this Id.
                retVal = taxCom.FirstOrDefault();
            }
            return retVal;
        }
    }
}
