/*
 * Persists, reads and deletes FnsFlow document flows of the Kontur Extern flow type, together with
 * their files. Saving builds one object graph: the flow, a Media row per file made by TakeMedia,
 * an InterMedia row linking each media to the flow, and an FnsFLowFile row holding the file's own
 * fields. The whole graph is written with a single SaveChanges. Reading follows the same links
 * back from each flow's InterMedia ids to its FnsFLowFile rows. Deletion removes the flow, its
 * linked media and the links. Errors are logged through the inherited Logger and reported as 0 or
 * false.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Fns;

namespace RalleRo.Data.Factories.FactFlows
{
    public class KonturExternFlowFactory : DbFactory
    {
        /// <summary>
        /// Returns the new flow's Id, which is filled only after SaveChanges, or 0 if anything
        /// fails.
        /// </summary>
        public long SetFnsFlow(ExternRow fnsRow)
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    // Type is always empty here. LoadDate and LoadUserId come from the local clock
                    // and the current security context, and DocFlowDate repeats SendDate.
                    var fnsFlow = new FnsFlow
                    {
                        CounteragentId = fnsRow.CounteragentId,
                        OrganiztionId = fnsRow.OrganizationId,
                        Knd = fnsRow.Knd,
                        TextInfo = fnsRow.TextInfo,
                        Type = string.Empty,
                        FlowType = (short)FlowType.KonturExternFlow,
                        LoadDate = DateTime.Now,
                        LoadUserId = SecContext.Obj.CurrentUser.UserId,
                        Name = fnsRow.Name,
                        Folder = fnsRow.Folder,
                        Guid = fnsRow.Guid,
                        ExternDocFlowId = fnsRow.ExternDocFlowId,
                        ExternUserAccountId = fnsRow.ExternUserAccountId,
                        Regulator = fnsRow.Regulator,
                        Reciever = fnsRow.Reciever,
                        DocumentName = fnsRow.DocumentName,
                        Period = fnsRow.Period,
                        Status = fnsRow.Status,
                        SendDate = fnsRow.SendDate,
                        LastStatusDate = fnsRow.LastStatusDate,
                        DocFlowDate = fnsRow.SendDate
                    };
                    var flow = ctx.DocFlow.Add(fnsFlow);
                    // Each incoming file produces three linked rows. They are joined through
                    // navigation properties rather than ids, so the single save below can insert
                    // flow, media, link and file in dependency order with generated keys.
                    foreach (var items in fnsRow.ExternFLowFiles)
                    {
                        var media = TakeMedia(items);
                        var mediaRow = ctx.Media.Add(media);
                        var intermedia = new InterMedia
                        {
                            Media = mediaRow,
                            DocFlow = flow
                        };
                        ctx.InterMedia.Add(intermedia);

                        var fnsFile = new FnsFLowFile
                        {
                            Guid = items.Guid,
                            FileId = items.FileId,
                            OuterFlowGuid = items.OuterFlowGuid,
                            FileName = items.FileName,
                            FileType = items.FileType,
                            FileFormat = items.FileFormat,
                            FileContent = items.FileContent,
                            InterMedia = intermedia
                        };
                        ctx.FnsFLowFiles.Add(fnsFile);
                    }

                    // Nothing is written before this call, and SaveChanges runs in one
                    // transaction, so a failure leaves no partial flow behind.
                    ctx.SaveChanges();
                    return fnsFlow.Id;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // The validation handler has to come before the general one to compile. Both
                // handlers log the error and return 0.
                Logger.Error(e);
                return 0L;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return 0L;
            }
        }

        public bool UpdateFnsRow(ExternRow fnsRow)
        {
            return true;
        }

        /// <summary>
        /// Deletes the flow with this id, the Media rows its InterMedia links point to, and the
        /// links, all in one save. Returns false when nothing was deleted or after a logged error,
        /// which includes the case where no flow has the id.
        /// </summary>
        public bool RemoveFnsFlow(long fnsrowId)
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    var remDocFlow = ctx.DocFlow.FirstOrDefault(f => f.Id == fnsrowId);
                    var inter = ctx.InterMedia.Where(w => w.DocFlowId == fnsrowId);
                    // Selects Media whose Id appears among the links' MediaId values. RemoveRange
                    // enumerates this query and inter right away, so both run against the database
                    // before any deletion is saved.
                    var medias = ctx.Media.Select(m => new {m, i = inter.Select(s => s.MediaId)})
                        .Where(h => h.i.Contains(h.m.Id))
                        .Select(h => h.m);

                    ctx.DocFlow.Remove(remDocFlow);
                    ctx.Media.RemoveRange(medias);
                    ctx.InterMedia.RemoveRange(inter);

                    return ctx.SaveChanges() > 0;
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e);
                return false;
            }

        }

        /// <summary>
        /// Performs the same deletion as the id overload, but finds the flow by Guid among FnsFlow
        /// rows. If no flow has the Guid, the resulting exception is logged and false is returned.
        /// </summary>
        public bool RemoveFnsFlow(Guid guid)
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    var remDocFlow = ctx.DocFlow.OfType<FnsFlow>().FirstOrDefault(f => f.Guid == guid);
                    var inter = ctx.InterMedia.Where(w => w.DocFlowId == remDocFlow.Id);
                    var medias = ctx.Media.Select(m => new {m, i = inter.Select(s => s.MediaId)})
                        .Where(h => h.i.Contains(h.m.Id))
                        .Select(h => h.m);

                    ctx.DocFlow.Remove(remDocFlow);
                    ctx.Media.RemoveRange(medias);
                    ctx.InterMedia.RemoveRange(inter);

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
        /// The default empty Guid returns every FnsFlow. Any other Guid narrows the result to flows
        /// with that Guid.
        /// </summary>
        public List<ExternRow> Fetch(Guid guid = new Guid())
        {
            using (var ctx = DbContextBuilder.Build())
            {
                // Loads InterMedia together with each flow, so the link ids below need no extra
                // query per link.
                IQueryable<FnsFlow> fnsqu = ctx.DocFlow.Include(i => i.InterMedia)
                    .OfType<FnsFlow>();
                if (guid != new Guid())
                    fnsqu = fnsqu.Where(f => guid == new Guid() || f.Guid == guid || f.Guid == guid);
                var result = new List<ExternRow>();
                // The flows are read in full first: PostgreSQL has no multiple active result sets, so the file
                // query of each flow below needs the connection free.
                foreach (var items in fnsqu.ToList())
                {
                    var fnsRow = new ExternRow
                    {
                        Id = items.Id,
                        OrganizationId = items.OrganiztionId,
                        CounteragentId = items.CounteragentId,
                        Type = items.Type,
                        Knd = items.Knd,
                        TextInfo = items.TextInfo,
                        Name = items.Name,
                        Folder = items.Folder,
                        Guid = items.Guid,
                        ExternUserAccountId = items.ExternUserAccountId,
                        ExternDocFlowId = items.ExternDocFlowId,
                        Regulator = items.Regulator,
                        Reciever = items.Reciever,
                        DocumentName = items.DocumentName,
                        Period = items.Period,
                        Status = items.Status,
                        SendDate = items.SendDate,
                        LastStatusDate = items.LastStatusDate
                    };
                    // FnsFLowFile rows hang off the InterMedia links rather than the flow itself,
                    // so these link ids are the key for finding the flow's files.
                    var imIds = items.InterMedia.Select(s => s.Id).ToArray();
                    // This runs one file query per flow.
                    foreach (var file in ctx.FnsFLowFiles.Where(w => imIds.Contains(w.InterMediaId)))
                    {
                        fnsRow.ExternFLowFiles.Add(new ExternFLowFileRow
                        {
                            Id = file.Id,
                            Guid = file.Guid,
                            OuterFlowGuid = file.OuterFlowGuid,
                            FileId = file.FileId,
                            FileName = file.FileName,
                            FileType = file.FileType,
                            FileFormat = file.FileFormat,
                            FileContent = file.FileContent,
                            InterMediaId = file.InterMediaId
                        });
                    }
                    // A flow with no links or files is still returned, with an empty file list.
                    result.Add(fnsRow);
                }
                return result;
            }
        }


        /// <summary>
        /// Lists flows with their organisation, file count and load date. An id of 0 lists every
        /// FnsFlow row.
        /// </summary>
        [Obsolete("Относится к исторической загрузке файлов с диска.")]
        public List<FnsView> FetchFnsList(long id = 0)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                var fnsqu = ctx.DocFlow.OfType<FnsFlow>()
                    .Where(w => id == 0 || w.Id == id);
                var result = new List<FnsView>();
                foreach (var items in fnsqu)
                {
                    // A null OrganiztionId is passed on as 0. FileCount counts the flow's
                    // InterMedia links with one count query per flow. LoadDate is formatted with
                    // the default DateTime ToString.
                    result.Add(new FnsView
                    {
                        FlowId = items.Id,
                        Organization = new SubjectFactory().SubjectInfo(items.OrganiztionId ?? 0),
                        Knd = items.Knd,
                        FnsFlowName = items.Name,
                        FileCount = ctx.InterMedia.Count(c => c.DocFlowId == items.Id),
                        LoadDate = items.LoadDate.ToString(),
                        Folder = items.Folder
                    });
                }

                return result;
            }
        }

        /// <summary>
        /// Builds the Media row for one incoming file. The file bytes go into stream, blob stays
        /// empty, and each call gets a new random guides value.
        /// </summary>
        private Media TakeMedia(ExternFLowFileRow file)
        {
            var root = file.Root;
            // GetExtension keeps the dot, so "act.xml" gives ".xml". That value is stored as
            // contentType and also passed to text extraction.
            var ct = System.IO.Path.GetExtension(file.FileName);
            // Text is extracted only when both the RecognizeBmpText setting and the file's Root
            // flag are true. The non-short-circuit & evaluates both sides but gives the same
            // result as &&. In every other case InnerText is empty.
            var innerText = QuasaNex.Core.LocalSettings.Instance.RecognizeBmpText & root
                ? TextReader.InnerTextClass.GetInnerText(file.Blob, ct)
                : string.Empty;
            return new Media
            {
                FileName = file.FileName,
                contentType = ct,
                InnerText = innerText,
                guides = Guid.NewGuid(),
                blob = string.Empty,
                stream = file.Blob,
                DocRoot = root
            };
        }
    }
}
