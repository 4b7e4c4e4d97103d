/*
 * Manages acts stored as ArchiveAnnihilAct rows in ArchiveFlow, each tied to a set of DocFlow
 * documents through ArchiveInterDoc links and paired with one DocFlowArchiveFlow entry that holds
 * the act's media. Creating an act writes the act, its links and its DocFlowArchiveFlow entry,
 * then marks the linked documents as archived with a storage reason. Cancelling an act through an
 * update, or removing it, clears those marks again. Every method builds its own context with
 * DbContextBuilder.Build and disposes it before returning. The static constructor backfills
 * missing DocFlowArchiveFlow entries once, before the type is first used.
 */
using Newtonsoft.Json;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Core;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Security;

namespace RalleRo.Data.Factories.FactArchive
{
    public class ArchiveAnnihilActFactory : DbFactory
    {
        /// <summary>
        /// Runs once per application domain, before the first static or instance use of the type.
        /// AlterFlowData catches all of its own exceptions, so a failed backfill cannot make the
        /// type unusable.
        /// </summary>
        static ArchiveAnnihilActFactory()
        {
            AlterFlowData();
        }

        private static void AlterFlowData()
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    // The backfill only proceeds when the Version table holds a row with this
                    // exact version number; otherwise nothing is changed.
                    if (ctx.Version.FirstOrDefault(f => f.VERSION_NUMBER == "1.4.60.129") == null)
                    {
                        return;
                    }

                    // Both lists are loaded fully into memory, so the lookup below is an in-memory
                    // scan over every archive-flow DocFlow row.
                    var annhilactAll = ctx.ArchiveFlow.OfType<ArchiveAnnihilAct>().ToList();
                    var flowall = ctx.DocFlow.OfType<DocFlowArchiveFlow>().ToList();
                    foreach (var item in annhilactAll)
                    {
                        // Only acts with no DocFlowArchiveFlow entry get one. The entry takes the
                        // act's FlowDate and OrgId and the current user from SecContext.
                        if (flowall.FirstOrDefault(f => f.ArchiveFlowId == item.Id) == null)
                        {
                            var doc = new DocFlowArchiveFlow
                            {
                                FlowType = (short)FlowType.ArchiveFlow,
                                ArchiveFlowId = item.Id,
                                DocFlowDate = item.FlowDate,
                                LoadDate = DateTime.Now,
                                LoadUserId = SecContext.Obj.CurrentUser.UserId,
                                OrganiztionId = item.OrgId
                            };
                            ctx.DocFlow.Add(doc);
                            // Each new entry is saved on its own, so entries written before a
                            // failure stay in the database while the catch swallows the error.
                            ctx.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Returns the new act's Id, and also writes that Id and the new DocFlowArchiveFlow Id back
        /// into row. On any exception it logs the error and returns 0.
        /// </summary>
        public long SetAnnihilAct(QuasaNex.Domain.Items.ArchiveData.ArchiveAnnihilActRow row)
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    var en = new ArchiveAnnihilAct
                    {
                        ActContent = row.ActContent,
                        ArchiveFlowType = (byte)ArchiveFlowTypes.ArchiveAnnihilAct,
                        FlowNumber = row.FlowNumber,
                        FlowDate = row.FlowDate,
                        OrgId = row.OrgId,
                        ParentId = row.ParentId,
                        UserId = row.UserId,
                        IsCancel = false,
                        CancelDate = null,
                        Description = row.Description
                    };
                    ctx.ArchiveFlow.Add(en);
                    // This save makes the database assign en.Id, which the links and the
                    // DocFlowArchiveFlow entry below need as their foreign key. The act row is
                    // therefore committed before the rest of the work is saved at the second
                    // SaveChanges.
                    ctx.SaveChanges();

                    // One link is added per id in FlowDocIds. An empty array gives an act with no
                    // linked documents.
                    foreach (var docFlowId in row.FlowDocIds)
                    {
                        ctx.ArchiveInterDoc.Add(new ArchiveInterDoc
                        { ArchiveFlowId = en.Id, DocFlowId = docFlowId });
                    }

                    var doc = new DocFlowArchiveFlow
                    {
                        FlowType = (short)FlowType.ArchiveFlow,
                        ArchiveFlowId = en.Id,
                        DocFlowDate = row.FlowDate,
                        LoadDate = DateTime.Now,
                        LoadUserId = SecContext.Obj.CurrentUser.UserId,
                        OrganiztionId = row.OrgId
                    };
                    ctx.DocFlow.Add(doc);

                    // Contains becomes an IN list, so only documents that exist and are listed are
                    // flagged. The reason text combines the act number with FlowDate in the
                    // current culture's short date pattern. A null FlowDate makes .Value throw,
                    // and the method then returns 0.
                    foreach (var flow in ctx.DocFlow.Where(w => row.FlowDocIds.Contains(w.Id)))
                    {
                        flow.IsArchive = true;
                        flow.StorageReason = "Акт удаления документов № " + en.FlowNumber + " от " + en.FlowDate.Value.ToString("d");
                    }
                    // The links, the DocFlowArchiveFlow entry and the archive flags are committed
                    // together here. doc.Id is only filled in after this save.
                    ctx.SaveChanges();
                    row.Id = en.Id;
                    row.DocflowId = doc.Id;
                    return en.Id;
                }
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e);
                return 0;
            }
        }

        /// <summary>
        /// Overwrites every editable field of the stored act with the values in row. It returns
        /// false, after logging, when the act is missing or the save fails.
        /// </summary>
        public bool UpdateAnnihilAct(QuasaNex.Domain.Items.ArchiveData.ArchiveAnnihilActRow row)
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    var entity = ctx.ArchiveFlow.OfType<ArchiveAnnihilAct>().FirstOrDefault(f => f.Id == row.Id);
                    if (entity == null)
                    {
                        throw new Exception("Не найден Акт");
                    }

                    entity.ActContent = row.ActContent;
                    entity.FlowNumber = row.FlowNumber;
                    entity.FlowDate = row.FlowDate;
                    entity.OrgId = row.OrgId;
                    entity.ParentId = row.ParentId;
                    entity.UserId = row.UserId;
                    entity.IsCancel = row.IsCancel;
                    entity.CancelDate = row.CancelDate;
                    entity.Description = row.Description;
                    entity.CancelUserId = row.CancelUserId;
                    entity.CancelReason = row.CancelReason;
                    // entity.IsCancel already holds row.IsCancel at this point. The flags are
                    // cleared on every update of a cancelled act, using the ids supplied in
                    // row.FlowDocIds rather than the stored links. An update that leaves the act
                    // uncancelled does not touch the documents.
                    if (entity.IsCancel)
                    {
                        foreach (var flow in ctx.DocFlow.Where(w => row.FlowDocIds.Contains(w.Id)))
                        {
                            flow.IsArchive = false;
                            flow.StorageReason = string.Empty;
                        }
                    }
                    ctx.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e);
                return false;
            }
        }

        /// <summary>
        /// Replaces the file name and content of the root media attached to the given docflow. If
        /// there is none, creating the media is left to MediaFactory.SetScanMedia. Exceptions are
        /// not caught here.
        /// </summary>
        public void UpdateMedia(long docFlowid, MediaRow mediaRow)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                // Only the first InterMedia link of each media is compared with docFlowid, and the
                // media must also be flagged DocRoot.
                var media = ctx.Media.Include(i => i.InterMedia).FirstOrDefault(f => f.InterMedia.FirstOrDefault().DocFlowId == docFlowid && f.DocRoot);
                if (media != null)
                {
                    media.FileName = mediaRow.FileName;
                    media.stream = mediaRow.Stream;
                    ctx.SaveChanges();
                }
                else
                {
                    new MediaFactory().SetScanMedia(mediaRow, docFlowid);
                }
            }
        }

        /// <summary>
        /// Returns the Id of the first DocFlowArchiveFlow entry of the archive flow. The result is
        /// null when the flow does not exist or has no such entry.
        /// </summary>
        public long? GetDocFlowId(long archiveFlowId)
        {
            long? result;
            using (var ctx = DbContextBuilder.Build())
            {
                var flow = ctx.ArchiveFlow.Include(i => i.DocFlowArchiveFlow).FirstOrDefault(f => f.Id == archiveFlowId);
                result = flow?.DocFlowArchiveFlow.FirstOrDefault()?.Id;
            }
            return result;
        }

        /// <summary>
        /// Finds the DocFlowArchiveFlow row with this DocFlow id and reads its ArchiveFlowId
        /// through the DocFlowArchiveFlow navigation property. Exceptions reach the caller.
        /// </summary>
        public long? GetArchiveFlowId(long DocFlowId)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                return ctx.DocFlow.OfType<DocFlowArchiveFlow>().FirstOrDefault(f => f.Id == DocFlowId).DocFlowArchiveFlow.ArchiveFlowId;
            }
        }

        /// <summary>
        /// Builds display rows for the listed documents, whatever their flow kind: SBIS, scan or
        /// Diadoc. Any exception is swallowed and returns what has been collected so far. That is
        /// an empty list if the query itself fails.
        /// </summary>
        public static List<AnnihilDocInfo> FetchDocInfo((long ArchiveFlowId, long[] DocFlowIds) param)
        {
            var result = new List<AnnihilDocInfo>();
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    // When no ids are given, the documents linked to the act are used. param is a
                    // value-type tuple, so this assignment stays local.
                    if (param.DocFlowIds == null)
                    {
                        param.DocFlowIds = ctx.ArchiveInterDoc.Where(w => w.ArchiveFlowId == param.ArchiveFlowId).Select(s => s.DocFlowId).ToArray();
                    }
                    // All three projections use the same anonymous shape, with the same member
                    // names, types and order. Union below needs that to combine them in one query.
                    var sbis = ctx.DocFlow.OfType<SbisFlow>().Where(doc => param.DocFlowIds.Contains(doc.Id)).Select(doc => new
                    {
                        Id = doc.Id,
                        DocName = doc.DocName,
                        FlowType = (FlowType)doc.FlowType,
                        DocNumber = doc.DocNumber,
                        DocDateString = string.Empty,
                        DocDate = doc.DocDate
                    });

                    var scan = ctx.DocFlow.OfType<ScanFlow>().Where(doc => param.DocFlowIds.Contains(doc.Id))
                        .Select(doc => new
                        {
                            Id = doc.Id,
                            DocName = doc.Name,
                            FlowType = (FlowType)doc.FlowType,
                            DocNumber = doc.DocNum,
                            DocDateString = string.Empty,
                            DocDate = doc.DocDate
                        });

                    // Diadoc documents keep their date as a string, so DocDate is left null. The
                    // other two kinds leave DocDateString empty instead.
                    var diadoc = ctx.DocFlow.OfType<DiadocFlow>().Where(doc => param.DocFlowIds.Contains(doc.Id))
                        .Select(doc => new
                        {
                            Id = doc.Id,
                            DocName = doc.Title,
                            FlowType = (FlowType)doc.FlowType,
                            DocNumber = doc.DocumentNumber,
                            DocDateString = doc.DocumentDate,
                            DocDate = new DateTime?()
                        });

                    // The union runs in the database and drops duplicates. ToList is needed first
                    // because the date formatting below cannot be translated to SQL. For example,
                    // a Diadoc row with an empty DocDateString, or a scan row with a null DocDate,
                    // gets the placeholder text instead of a date.
                    diadoc.Union(scan).Union(sbis).ToList().ForEach(fe=>
                    {
                        result.Add(new AnnihilDocInfo
                        {
                            Id = fe.Id,
                            DocName = fe.DocName,
                            FlowType = fe.FlowType,
                            DocNumber = fe.DocNumber,
                            DocDate = fe.FlowType == FlowType.DiadocFlow
                                ? string.IsNullOrEmpty(fe.DocDateString) ? "нет" : fe.DocDateString : (fe.DocDate.HasValue ? fe.DocDate.Value.ToString("d") : "нет")
                        });
                    });
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Deletes the act together with its DocFlowArchiveFlow entry, that entry's media and media
        /// links, and the act's ArchiveInterDoc links. It also clears the archive flags of the
        /// linked documents, and commits everything in one SaveChanges. It returns false, after
        /// logging, when the act is missing or the save fails.
        /// </summary>
        public bool RemoveAnnihilAct(long Id)
        {
            try
            {
                using (var ctx = DbContextBuilder.Build())
                {
                    var act = ctx.ArchiveFlow.OfType<ArchiveAnnihilAct>().Include(i => i.ArchiveInterDoc).FirstOrDefault(f => f.Id == Id);
                    if (act == null)
                    {
                        throw new Exception("Не найден Акт");
                    }

                    // The linked ids are read before the links are removed, so the documents can
                    // still be unflagged further down.
                    var flowDocIds = act.ArchiveInterDoc.Select(s => s.DocFlowId).ToArray();
                    var docflow = ctx.DocFlow.OfType<DocFlowArchiveFlow>().FirstOrDefault(f => f.ArchiveFlowId == Id);
                    if (docflow != null)
                    {
                        var inter = ctx.InterMedia.Where(w => w.DocFlowId == docflow.Id);
                        // Selects every Media whose Id appears among the MediaIds linked to the
                        // act's docflow. Both queries stay deferred until RemoveRange enumerates
                        // them.
                        var med = ctx.Media.Select(m => new { m, imid = inter.Select(s => s.MediaId) }).Where(h => h.imid.Contains(h.m.Id)).Select(h => h.m);
                        ctx.Media.RemoveRange(med);
                        ctx.InterMedia.RemoveRange(inter);
                        ctx.DocFlow.Remove(docflow);
                    }

                    // The links are fetched again by query. The entities already loaded through
                    // Include resolve to the same tracked instances.
                    ctx.ArchiveInterDoc.RemoveRange(ctx.ArchiveInterDoc.Where(w => w.ArchiveFlowId == Id));

                    ctx.ArchiveFlow.Remove(act);

                    foreach (var flow in ctx.DocFlow.Where(w => flowDocIds.Contains(w.Id)))
                    {
                        flow.IsArchive = false;
                        flow.StorageReason = string.Empty;
                    }
                    ctx.SaveChanges();
                    return true;
                }
            }
            catch (Exception e)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(e);
                return false;
            }
        }

        /// <summary>
        /// Maps the act, with its linked document ids and its docflow id, to a row. The act and its
        /// DocFlowArchiveFlow entry must exist, because null results are not checked here and
        /// exceptions reach the caller.
        /// </summary>
        public QuasaNex.Domain.Items.ArchiveData.ArchiveAnnihilActRow GetAnnihilAct(long id)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                var en = ctx.ArchiveFlow.OfType<ArchiveAnnihilAct>().Include(i => i.ArchiveInterDoc).Include(i => i.DocFlowArchiveFlow).FirstOrDefault(w => w.Id == id);
                var row = new QuasaNex.Domain.Items.ArchiveData.ArchiveAnnihilActRow
                {
                    Id = en.Id,
                    ActContent = en.ActContent,
                    CancelDate = en.CancelDate,
                    Description = en.Description,
                    FlowDate = en.FlowDate,
                    FlowNumber = en.FlowNumber,
                    IsCancel = en.IsCancel,
                    OrgId = en.OrgId,
                    ParentId = en.ParentId,
                    UserId = en.UserId,
                    CancelUserId = en.CancelUserId,
                    CancelReason = en.CancelReason,
                    ArchiveFlowType = (ArchiveFlowTypes)en.ArchiveFlowType,
                    FlowDocIds = en.ArchiveInterDoc.Select(s => s.DocFlowId).ToArray(),
                    DocflowId = en.DocFlowArchiveFlow.FirstOrDefault()?.Id
                };

                var docFlowId = ctx.DocFlow.OfType<DocFlowArchiveFlow>().FirstOrDefault(f => f.ArchiveFlowId == id);
                // IsSigned is true when any media of the act's docflow has a content type listed
                // in DigSignatureExtention, after lowercasing and trimming dots; for example
                // ".SIG" is compared as "sig". ToList moves that check into memory.
                row.IsSigned = ctx.Media.Join(ctx.InterMedia, med => med.Id, inn => inn.MediaId,
                   (med, inn) => new { med, inn }).Where(w => w.inn.DocFlowId == docFlowId.Id)
                   .Select(s => s.med).ToList().Any(a => QuasaNex.Core.Constants.DigSignatureExtention.Contains(a.contentType.ToLower().Trim('.')));
                return row;
            }
        }

        /// <summary>
        /// Returns true when any of the ids is linked to an act of this type, whether cancelled or
        /// not. The count is computed in the database.
        /// </summary>
        public static bool IsAnnihilated(long[] ids)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                var result = ctx.ArchiveFlow.OfType<ArchiveAnnihilAct>().Join(ctx.ArchiveInterDoc, arc => arc.Id,
                        inter => inter.ArchiveFlowId,
                        (arc, inter) => new { arc, inter }).
                    Where(w => ids.Contains(w.inter.DocFlowId)).Select(s => s.inter).Count() > 0;

                return result;
            }
        }

        /// <summary>
        /// Pairs each existing document id with its IsArchive flag. Ids with no DocFlow row are
        /// simply absent, and the order follows the query rather than ids.
        /// </summary>
        public static List<(long, bool)> ArchiveStateDoc(long[] ids)
        {
            var result = new List<(long, bool)>();
            using (var ctx = DbContextBuilder.Build())
            {
                foreach (var doc in ctx.DocFlow.Where(w => ids.Contains(w.Id)))
                {
                    result.Add((doc.Id, doc.IsArchive));
                }
                return result;
            }

        }

        /// <summary>
        /// Returns the ArchiveFlowId of every link to the given documents, without filtering by act
        /// type. An act linked to several of the documents appears once per link.
        /// </summary>
        public long[] FetchAnnihilActIds(long[] ids)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                var result = ctx.ArchiveInterDoc.Where(w => ids.Contains(w.DocFlowId)).Select(s => s.ArchiveFlowId).ToArray();
                return result;
            }
        }

        /// <summary>
        /// Each criterion that is not null adds a Where, and all of them must hold. The date bounds
        /// are inclusive, and ActNumber matches as a substring.
        /// </summary>
        public List<ViewArchiveAnnihilActRow> FetchAnnihilatedActs(AnnihilActFilterCriteria criteria)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.ArchiveFlow.OfType<ArchiveAnnihilAct>()
                       .Select(act => new ViewArchiveAnnihilActRow
                       {
                           Id = act.Id,
                           ActNumber = act.FlowNumber,
                           ActDate = act.FlowDate.Value,
                           Description = act.Description,
                           IsCancel = act.IsCancel,
                           OrgId = act.OrgId
                       });
                if (criteria.BeginDate != null)
                {
                    query = query.Where(w => w.ActDate >= criteria.BeginDate);
                }
                if (criteria.EndDate != null)
                {
                    query = query.Where(w => w.ActDate <= criteria.EndDate);
                }
                if (criteria.ActNumber != null)
                {
                    query = query.Where(w => w.ActNumber.Contains(criteria.ActNumber));
                }
                if (criteria.IsCancel != null)
                {
                    query = query.Where(w => w.IsCancel == criteria.IsCancel);
                }
                if (criteria.OrgId != null)
                {
                    query = query.Where(w => w.OrgId == criteria.OrgId);
                }
                // The query is materialized first because the display text and the SubjectFactory
                // lookup run in memory, with one name lookup per act that has an OrgId.
                var result = query.ToList();
                result.ForEach(act =>
                {
                    act.DisplayName = "Акт удаления документов № " + act.ActNumber + " от " + act.ActDate.ToString("d");
                    if (act.OrgId != null)
                    {
                        act.DisplayOrg = SubjectFactory.GetSubjectName(act.OrgId.Value, true);
                    }
                });
                return result;
            }
        }
    }
}
