/*
 * Imports and stores SBIS documents as SbisFlow rows, refreshes them, deletes them and lists them
 * for display. An import runs GetSbisDocument, which fetches the API document and converts it with
 * ConvertToSbisDocSync, resolving both subjects through the cache service and the API. It then
 * unpacks the document archive into media rows with DownloadDocArchFiles. The result goes to
 * AddDocDb for a new flow or UpdDocDb for an existing one. The bulk methods run one pool task per
 * row and count outcomes from the returned codes. The CleanAll property and the static
 * SbisFinishCode array are the only state shared across calls, read by removal and by listing
 * respectively.
 */
#region
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using NLog;
using RENBERIO.QuasaNex.SbisApi;
using QuasaNex.Core;
using QuasaNex.Core.Arch;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.M4D;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.Domain.Items.Sbis.Api;
using QuasaNex.Interface;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.CryptoProArchive;
#endregion

namespace RalleRo.Data.Factories.Sbis
{
    
    /// <summary>
    /// Фабрика СБИС-документооборотов
    /// </summary>
    public class SbisFlowFactory
    {
        /// <summary>
        /// When true, the removal methods also delete the flow's ArchiveInterDoc rows. When false,
        /// a flow listed by SchemeFactory.GetDocumentIds or referenced by ArchiveInterDoc makes the
        /// method throw before SaveChanges, so nothing is deleted for it.
        /// </summary>
        public bool CleanAll { get; set; }

        /// <summary>
        /// The catch blocks in this class log here and swallow the exception, so callers only ever
        /// see false, 0 or null results.
        /// </summary>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// State codes that IsSbisFlowFinished treats as finished; it is static, so every instance
        /// and every GetSbisFlowList call reads the same array.
        /// </summary>
        public static string [] SbisFinishCode = {"7","9","19","20", "22"};

       

        /// <summary>
        /// Удаляет SBIS документооборот и связанные данные из БД
        /// </summary>
        /// <param name="dflowId">ид сбис документооборота</param>
        /// <returns>ошибка или успех</returns>
        public bool RemoveDocument(long dflowId)
        {
            // Stays false when anything throws or when SaveChanges reports no affected rows.
            var result = false;

            try
            {
                using (var db = DbContextBuilder.Build())
                {
                    // OfType restricts the lookup to SBIS flows, so an id belonging to another
                    // flow type is not found here.
                    var dflow = db.DocFlow.OfType<SbisFlow>().FirstOrDefault(f => f.Id == dflowId);

                    // These are deferred queries; medias is a subquery over the InterMedia
                    // MediaIds. Nothing is written until the single SaveChanges, so every lookup
                    // still sees the rows as stored, whatever order the RemoveRange calls come in.
                    var intermedia = db.InterMedia.Where(w => w.DocFlowId == dflowId);
                    var medias = db.Media.Where(m => intermedia.Select(s => s.MediaId).Contains(m.Id));

                    // Reaches the SBIS metadata of each media file through its InterMedia link;
                    // SelectMany flattens the per-file collections into one sequence.
                    var mediainfos = db.InterMedia.Include(i => i.Media.SbisMediaMetadata)
                                                  .Where(im => im.DocFlowId == dflowId)
                                                  .SelectMany(im => im.Media.SbisMediaMetadata);

                    var dflowMetadatas = db.DocFlowMetadata.Where(w=>w.FlowDocId == dflowId);//flow metadatas
                    var tagRelDocs = db.TagRelDocument.Where(t => t.DocFlowId == dflowId);//actions documents

                    db.TagRelDocument.RemoveRange(tagRelDocs); // clear actions
                    db.DocFlowMetadata.RemoveRange(dflowMetadatas); // clear flow metadatas

                    db.SbisMediaMetadata.RemoveRange(mediainfos);
                    db.DocFlow.Remove(dflow);

                   

                    if (medias != null)
                        db.Media.RemoveRange(medias);

                    db.InterMedia.RemoveRange(intermedia);
                    db.DocFlowMRPoA.RemoveRange(db.DocFlowMRPoA.Where(w=>w.DocflowId == dflowId));
                    db.NomenclatureStory.RemoveRange(db.NomenclatureStory.Where(w => w.DocFlowId == dflowId));
                    db.DocflowCertificate.RemoveRange(db.DocflowCertificate.Where(w => w.DocflowId == dflowId));
                    db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel.Where(w => w.DocFlowId == dflowId));

                    // The deletion helper is handed the same open context and the flow id.
                    var crytoProFactory = new CryptoProArchFactory();
                    crytoProFactory.DeleteCpArchiveDoc(db, dflow.Id);

                    // These checks run after the removals have been marked but before SaveChanges,
                    // so a throw discards all the pending deletions along with the context; only
                    // the log records why.
                    if(CleanAll)
                    {   
                        var archiveDoc = db.ArchiveInterDoc.Where(w => w.DocFlowId == dflowId);
                        db.ArchiveInterDoc.RemoveRange(archiveDoc);

                    } else {

                        // A flow that a scheme or portfolio still refers to blocks deletion unless
                        // CleanAll is set.
                        if (SchemeFactory.GetDocumentIds().Any(a => a == dflowId))
                        {
                            throw new Exception($"Документ {dflow.DocName} включен в состав одного или нескольких портфелей");
                        }

                        if (db.ArchiveInterDoc.Any(a => a.DocFlowId == dflowId))
                        {
                            throw new Exception($"Документ {dflow.DocName} связан с одним или несколькими документами архивного хранения");
                        }

                    }

                    // A single SaveChanges commits every marked removal together; result is true
                    // when at least one row was affected.
                    result = db.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Удаляет все СБИС документы из БД
        /// </summary>
        public void RemoveAllDocuments()
        {
            try
            {

                using (var db = DbContextBuilder.Build())
                {
                    // Ids are materialised with ToList first, so the loop can run further queries
                    // on the same context while it iterates.
                    var dflowIds = db.DocFlow.OfType<SbisFlow>().Select(s => s.Id).ToList();

                    // Each flow is committed by its own SaveChanges at the end of the iteration.
                    // If one flow throws, for example on a guard below, the flows processed before
                    // it stay deleted and the rest are left as they are.
                    foreach (var dflowId in dflowIds)
                    {
                        // Сбоой документооборот
                        var dflow = db.DocFlow.FirstOrDefault(f => f.Id == dflowId);
                        var intermedia = db.InterMedia.Where(w => w.DocFlowId == dflowId);

                        var medias = db.Media.Where(m => intermedia.Select(s => s.MediaId).Contains(m.Id));
                        var mediainfos = db.InterMedia.Include(i => i.Media.SbisMediaMetadata)
                                                      .Where(im => im.DocFlowId == dflowId)
                                                      .SelectMany(im => im.Media.SbisMediaMetadata);

                        db.DocFlow.Remove(dflow);

                        var tagRelDocs = db.TagRelDocument.Where(t => t.DocFlowId == dflowId);//actions documents

                        db.TagRelDocument.RemoveRange(tagRelDocs); // clear actions
                        db.DocFlowMetadata.RemoveRange(db.DocFlowMetadata.Where(w => w.FlowDocId == dflowId)); // clear flow metadatas
                        db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel.Where(w => w.DocFlowId == dflowId));
                        db.SbisMediaMetadata.RemoveRange(mediainfos);
                        db.Media.RemoveRange(medias);
                        db.InterMedia.RemoveRange(intermedia);

                        db.DocFlowMRPoA.RemoveRange(db.DocFlowMRPoA.Where(w => w.DocflowId == dflowId));
                        db.NomenclatureStory.RemoveRange(db.NomenclatureStory.Where(w => w.DocFlowId == dflowId));
                        db.DocflowCertificate.RemoveRange(db.DocflowCertificate.Where(w => w.DocflowId == dflowId));

                        var crytoProFactory = new CryptoProArchFactory();
                        crytoProFactory.DeleteCpArchiveDoc(db, dflow.Id);

                        if (CleanAll)
                        {
                            var archiveDoc = db.ArchiveInterDoc.Where(w => w.DocFlowId == dflowId);
                            db.ArchiveInterDoc.RemoveRange(archiveDoc);
                        }
                        else
                        {
                            // The scheme document ids are fetched again for every flow in the
                            // loop.
                            var tester = SchemeFactory.GetDocumentIds();

                            if (tester.Any(a => a == dflowId))
                            {
                                throw new Exception($"Документ {dflow.DocFlow_DiadocFlow.Title} включен в состав одного или нескольких потрфелей");
                            }

                            if (db.ArchiveInterDoc.Any(a => a.DocFlowId == dflowId))
                            {
                                throw new Exception($"Документ {dflow.DocFlow_DiadocFlow.Title} включен в акт удаления документов, не подлежащих хранению\");// связан с одним или несколькими документами архивного хранения");
                            }
                        }

                        // Saving per flow keeps each flow's removals independent of the flows that
                        // follow it.
                        db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Matches on SbisDocId and the linked subject's INN. The KPP matches when it is equal or
        /// when the stored KPP is empty; for example, a stored subject with no KPP matches whatever
        /// kpp is passed in. SingleOrDefault throws if more than one flow matches, and nothing here
        /// catches it. The result is Presence with the flow's EventDateTime, or None with null.
        /// </summary>
        public (SubjectPresence, DateTime?) ExistsDocument(string sbisDocId, string inn, string kpp)
        {
            using (var db = DbContextBuilder.Build())
            {
                var presence = db.DocFlow.OfType<SbisFlow>().Include(a => a.Subjects)
                                 .SingleOrDefault(a => a.SbisDocId == sbisDocId
                                      && a.Subjects.Inn == inn
                                      && (string.IsNullOrEmpty(a.Subjects.Kpp) || a.Subjects.Kpp == kpp));

                if (presence == null)
                    return (SubjectPresence.None, null);

                return (SubjectPresence.Presence, presence.EventDateTime);
            }
        }

        /// <summary>
        /// Documents whose conversion returns null, for example because a subject could not be
        /// resolved, are left out of the result; only converted documents advance the progress
        /// counter.
        /// </summary>
        public List<SbisDocument> ConvertToSbisDocumentsSync(IProgress<int> prog, List<SbisApiDocument> docList)
        {
            var count = 0;
            prog.Report(count);

            var sbisList = new List<SbisDocument>();
            foreach (var doc in docList)
            {
                var sbis = ConvertToSbisDocSync(doc);
                if (sbis != null)
                {
                    sbisList.Add(sbis);
                    prog.Report(count++);
                }
            }

            return sbisList;
        }

        /// <summary>
        /// Resolves the counteragent from the cache. On a miss it fetches it from the API, saves it
        /// and asks the cache again. The own organization is looked up in the cache only, with no
        /// API fallback. Returns null when either subject is missing or when anything throws; these
        /// cases are logged with the SBIS document id.
        /// </summary>
        public SbisDocument ConvertToSbisDocSync(SbisApiDocument sbisApiDoc)
        {
            try
            {
                var cacheService = QuasaNex.Interface.ServiceLocator.Container.Resolve<IDbCacheService>();
                
                var subject = cacheService.GetSbisSubject(sbisApiDoc.CounteragentInn, sbisApiDoc.CounteragentKpp);
                if (subject == null)
                {
                    // Result blocks the calling thread until the API answers; an API error leaves
                    // subject null and leads to the warning below.
                    var apiResult = SbisApiFactory.Obj.GetCounteragentAsync(sbisApiDoc.CounteragentInn, sbisApiDoc.CounteragentKpp).Result;
                    if (string.IsNullOrEmpty(apiResult.Error))
                    {
                        var counteragent = apiResult.Subject;
                        SbisSubjectFactory.Save(counteragent);
                        // The subject is found only if the cache lookup now returns the record
                        // that was just saved.
                        subject = cacheService.GetSbisSubject(sbisApiDoc.CounteragentInn, sbisApiDoc.CounteragentKpp);
                    }
                }

                if (subject == null)
                {
                    _logger.Warn($"Не удалось найти контрагента ({sbisApiDoc.CounteragentInn}/{sbisApiDoc.CounteragentKpp}) при обработке документа СБИС ID = {sbisApiDoc.SbisDocId}.");
                    return null;
                }

                var organization = cacheService.GetSbisSubject(sbisApiDoc.OrgInn, sbisApiDoc.OrgKpp);
                if (organization == null)
                {
                    _logger.Warn($"Не удалось найти мою организацию ({sbisApiDoc.OrgInn}/{sbisApiDoc.OrgKpp}) при обработке документа СБИС ID = {sbisApiDoc.SbisDocId}.");
                    return null;
                }

                // The subjects' database ids replace the API's INN/KPP pairs, and LoadDate records
                // the local time of conversion; the remaining fields are copied one to one.
                var sbisDoc = new SbisDocument
                {
                    CounteragentId = subject.Id,
                    LoadDate = DateTime.Now,
                    OrganizationId = organization.Id,

                    DepartmentId = sbisApiDoc.DepartmentId,
                    Description = sbisApiDoc.Description,
                    Direction = sbisApiDoc.Direction,
                    DocArchLink = sbisApiDoc.DocArchLink,
                    DocDate = sbisApiDoc.DocDate,
                    DocLinkForOrg = sbisApiDoc.DocLinkForOrg,
                    DocName = sbisApiDoc.DocName,
                    DocPdfLink = sbisApiDoc.DocPdfLink,
                    DocNumber = sbisApiDoc.DocNumber,
                    DocSubType = sbisApiDoc.DocSubType,
                    DocSum = sbisApiDoc.DocSum,
                    DocTermDate = sbisApiDoc.DocTermDate,
                    DocType = sbisApiDoc.DocType,
                    EventDateTime = sbisApiDoc.EventDateTime,
                    EventId = sbisApiDoc.EventId,
                    SbisDocId = sbisApiDoc.SbisDocId,
                    ServerCreateDateTime = sbisApiDoc.ServerCreateDateTime,
                    StateCode = sbisApiDoc.StateCode,
                    StateName = sbisApiDoc.StateName,

                };

                // Attachments is assigned only when the API returned at least one attachment.
                if (sbisApiDoc.Attachments != null && sbisApiDoc.Attachments.Any())
                {
                    var attachList = new List<SbisDocAttachment>();
                    sbisDoc.Attachments = attachList;

                    foreach (var docAttachment in sbisApiDoc.Attachments)
                    {
                        var attachment = new SbisDocAttachment
                        {
                            FormatVersion = docAttachment.FormatVersion,
                            MediaDate = docAttachment.MediaDate,
                            MediaFileLink = docAttachment.MediaFileLink,
                            MediaFileName = docAttachment.MediaFileName,
                            MediaName = docAttachment.MediaName,
                            MediaNum = docAttachment.MediaNum,
                            SbisId = docAttachment.SbisId,
                            MediaSubType = docAttachment.MediaSubType,
                            MediaSum = docAttachment.MediaSum,
                            MediaType = docAttachment.MediaType,

                            CabinetLink = docAttachment.CabinetLink,
                            HtmlLink = docAttachment.HtmlLink,
                            PdfLink = docAttachment.PdfLink,

                            M4Ds = docAttachment.M4Ds,
                        };

                        attachList.Add(attachment);
                    }
                }

                return sbisDoc;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Ошибка при обработке документа СБИС ID = {sbisApiDoc.SbisDocId}.");
            }
            return null;
        }

        /// <summary>
        /// Starts one pool task per row all at once and handles them in completion order through
        /// WhenAny. AddDocWithMedia returns 0 for an error, -1 for a document skipped by the type
        /// filter, and otherwise the new flow id. After the loop, the collected ids go to
        /// SignaturesActions.LoadA. Returns the number of documents added.
        /// </summary>
        public async Task<int> AddDocumentsAsync(IProgress<SbisDownloadProgressInfo> progress, List<SbisApiDocEvent> rows, CancellationToken token)
        {
            var (total, success, error, skipped) = (rows.Count, 0, 0, 0);
            var idsAdded = new List<long>();

            progress.Report(new SbisDownloadProgressInfo
            {
                Reset = true,
                Maximum = rows.Count
            });

            var allTasks = new List<Task<long>>();
            // Each iteration's item is a fresh variable in C# foreach, so every task captures its
            // own row.
            foreach (var item in rows)
                allTasks.Add(Task.Run(() => { return AddDocWithMedia(item, token); }));

            while (allTasks.Any())
            {
                var task = await Task.WhenAny(allTasks);

                // WhenAny hands back a completed task. AddDocWithMedia catches its own exceptions,
                // so Result yields one of the return codes instead of throwing.
                if (task.Result == 0)
                    error++;
                else if (task.Result == -1)
                    skipped++;
                else
                {
                    success++;
                    idsAdded.Add(task.Result);
                }

                // The finished task is removed so the next WhenAny waits only on the tasks still
                // running.
                allTasks.Remove(task);
                total--;

                progress.Report(new SbisDownloadProgressInfo
                {
                    Success = success,
                    Error = error,
                    Skipped = skipped,
                    Current = success + error + skipped
                });

                // Cancellation is checked only after a task completes. Throwing here leaves the
                // method with the remaining tasks unawaited and LoadA not called. Rows that see
                // the token themselves return 0 and count as errors.
                token.ThrowIfCancellationRequested();
            }

            // Runs with its own Progress and CancellationToken.None, so the caller's token cannot
            // stop this stage.
            await SignaturesActions.SignaturesActions.LoadA(idsAdded.ToArray(), new Progress<int>(), CancellationToken.None);

            // Current here is success plus error only; for example, 5 added, 1 error and 2 skipped
            // gives Current 6, while the last loop report showed 8.
            progress.Report(new SbisDownloadProgressInfo
            {
                Complete = true,
                Success = success,
                Error = error,
                Current = success + error
            });

            return success;
        }  



    
        /// <summary>
        /// Обработка одного sbis документа
        /// </summary>
        /// <param name="item">Элемент из searchRes</param>
        public long AddDocWithMedia(SbisApiDocEvent item, CancellationToken subtoken)
        {
            try
            {
                // Stops before any network call when cancellation was already requested; the catch
                // below turns the exception into a 0 result.
                if (subtoken.IsCancellationRequested)
                {
                    subtoken.ThrowIfCancellationRequested();
                }

                var (sbisDoc, error) = GetSbisDocument(item.SbisDocId, item.EventId, item.EventDateTime);
                var allowTypes = LocalSettings.Instance.ListSbisTypes.Split(new [] { ';'}, StringSplitOptions.RemoveEmptyEntries);

                if (sbisDoc != null && allowTypes.Length > 0 && !allowTypes.Any(a=> a == sbisDoc.DocType))
                    return -1;

                if (sbisDoc != null)
                    return AddDocDb(sbisDoc);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Ошибка при добавлении документа СБИС ID = {item.SbisDocId}.");
            }

            return 0;
        }

        /// <summary>
        /// Downloads the archive through the blocking API call, unpacks it in memory and turns each
        /// entry into a MediaRow. An API error or missing data yields an empty list, which
        /// GetSbisDocument treats as no files.
        /// </summary>
        private MediaList DownloadDocArchFiles(string docArchLink)
        {
            var mediaList = new MediaList();

            var apiResult = SbisApiFactory.Obj.DownloadDocumentArchive(docArchLink).Result;
            if (string.IsNullOrEmpty(apiResult.Error) && apiResult.Data != null)
            {
                var documentArchive = apiResult.Data;
                var unzipFiles = ZipManager.ExtractArchiveInMemory(documentArchive);
                if (unzipFiles.Any())
                {
                    foreach (var item in unzipFiles)
                    {
                        // Entry names use '/' as the separator, so a single segment means the file
                        // sits at the archive root.
                        var dirs = item.FullName.Split('/');

                        // Root entries count as main files unless they are .sgn files or the
                        // report named by the prefix below. For example, "doc.pdf" is true,
                        // "Attachments/doc.pdf" is false and "doc.pdf.sgn" is false. The result
                        // feeds both text recognition and DocRoot.
                        var mfirstLvl = dirs.Count() == 1
                                        && !dirs.ElementAtOrDefault(0).EndsWith(".sgn")
                                        && !dirs.ElementAtOrDefault(0).StartsWith("Справка о прохождении документа");

                        var mainfileneedrecognize = LocalSettings.Instance.RecognizeBmpText && mfirstLvl;

                        string innerText = null;
                        // The extension is taken after the last dot of the last segment, so
                        // "scan.bmp" gives ".bmp", while a name with no dot such as "README" gives
                        // ".README".
                        if(mainfileneedrecognize)
                            innerText = TextReader.InnerTextClass.GetInnerText(item.Bytes, "." + dirs.LastOrDefault().Split('.').LastOrDefault());

                        // FileName keeps the full path inside the archive. AddDocDb and UpdDocDb
                        // compare it with the attachment's MediaFileName, so a file inside a
                        // folder matches only if the attachment name carries the same path.
                        // ContentType holds the extension, such as ".pdf", not a MIME type.
                        mediaList.Add(new MediaRow
                        {
                            Stream = item.Bytes,
                            FileName = item.FullName,
                            ContentType = Path.GetExtension(item.Name),
                            InnerText = innerText,
                            DocRoot = mfirstLvl,
                        });
                    }
                }                                
            }

            return mediaList;
        }

        /// <summary>
        /// Добавление в БД нового SBIS doc
        /// </summary>
        /// <param name="doc">Сбис-документ модель</param>
        public long AddDocDb(SbisDocument doc)
        {
            long Id = 0;

            using (var db = DbContextBuilder.Build())
            {
                var docDb = new SbisFlow
                {
                    DocLinkForOrg = doc.DocLinkForOrg,
                    DocName = doc.DocName,

                    DepartmentId = doc.DepartmentId,
                    Description = doc.Description,
                    Direction = doc.Direction,
                    DocArchLink = doc.DocArchLink,
                    DocDate = doc.DocDate,
                    DocNumber = doc.DocNumber,
                    DocPdfLink = doc.DocPdfLink,
                    DocSubType = doc.DocSubType,
                    DocType = doc.DocType,
                    DocSum = doc.DocSum,
                    DocTermDate = doc.DocTermDate,
                    EventDateTime = doc.EventDateTime,
                    EventId = doc.EventId,
                    FlowType = (short) FlowType.SbisFlow,
                    LoadDate = doc.LoadDate,
                    LoadUserId = SecContext.Obj.CurrentUser.UserId,
                    SbisDocId = doc.SbisDocId,
                    ServerCreateDateTime = doc.ServerCreateDateTime,
                    StateCode = doc.StateCode,
                    StateName = doc.StateName,

                    DocFlowDate = doc.DocDate ?? doc.ServerCreateDateTime,
                    OrganiztionId = doc.OrganizationId,
                    CounteragentId = doc.CounteragentId
                };

                // Each archive file becomes a Media row linked to the new flow; the linking
                // InterMedia is attached through the flow's collection, not saved on its own.
                foreach (var item in doc.ListMedia)
                {
                    var mediadb = new RalleRo.Data.Media
                    {
                        guides = Guid.NewGuid(),
                        FileName = item.FileName,
                        contentType = item.ContentType,
                        blob = item.Blob,
                        stream = item.Stream,
                        InnerText = item.InnerText,
                        DocRoot = item.DocRoot
                    };

                    if(doc.Attachments!= null)
                    {
                        // Files are paired with attachment metadata by file name; the first
                        // attachment with that name wins, and unmatched files are stored without
                        // metadata.
                        var att = doc.Attachments.FirstOrDefault(d => d.MediaFileName == item.FileName);

                        if (att != null)
                        {
                            var mediametadb = new SbisMediaMetadata
                            {
                                FormatVersion = att.FormatVersion,
                                MediaDate = att.MediaDate,
                                SbisId = att.SbisId,
                                MediaName = att.MediaName,
                                MediaNum = att.MediaNum,
                                MediaSubType = att.MediaSubType,
                                MediaSum = att.MediaSum,
                                MediaType = att.MediaType,
                                MediaFileName = att.MediaFileName,
                                MediaFileLink = att.MediaFileLink,

                                CabinetLink = att.CabinetLink,
                                HtmlLink = att.HtmlLink,
                                PdfLink = att.PdfLink,
                            };

                            mediadb.SbisMediaMetadata.Add(mediametadb);

                            // HasMRPoA is raised only by attachments that matched a stored file,
                            // while the M4D records below are written for every attachment that
                            // has M4Ds.
                            if(att.M4Ds != null && att.M4Ds.Count() > 0)
                                docDb.HasMRPoA = true;
                        }
                    }

                    var interMedia = new InterMedia { DocFlow = docDb, Media = mediadb };
                    docDb.InterMedia.Add(interMedia);
                }
                var flow = db.DocFlow.Add(docDb);

                // A save that affects no rows is only logged; the method carries on and still
                // reads flow.Id.
                if (db.SaveChanges() == 0)
                    _logger.Info("Неудача добавления документа СБИС " + doc.DocName + "-" + doc.SbisDocId);

                if (doc.Attachments != null)
                {
                    foreach (var att in doc.Attachments)
                    {
                        // Each M4D entry is saved through a new M4DFactory with the flow id and
                        // copied dates, storage system and INNs, outside this context.
                        att.M4Ds?.ForEach(fe =>
                        {
                            new M4DFactory().AddM4D(new DocFlowM4D { DocflowId = flow.Id, m4D = new M4DClass { MRPoAId = fe.MRPoAId, BeginDate = fe.BeginDate, EndDate = fe.EndDate, StorageSystem = fe.StorageSystem, InnPrincipal = fe.InnPrincipal, InnConfidant = fe.InnConfidant } });
                        });
                    }
                }

                // DbSet.Add returns the same entity, whose key is filled in by SaveChanges.
                Id = flow.Id;

            }

            return Id;
        }

        /// <summary>
        /// Обновление списка файлов в sbis doc
        /// </summary>
        /// <param name="mediaList">Новый список файлов</param>
        /// <param name="docId">Сбой-док ид</param>
        public bool UpdDocMediaList(long docId, MediaList mediaList)
        {
            using (var db = DbContextBuilder.Build())
            {
                try
                {
                    var intermedia = db.InterMedia.Where(w => w.DocFlowId == docId);
                    var medias = db.Media.Where(m => intermedia.Select(s => s.MediaId).Contains(m.Id));
                    var mediainfos = db.InterMedia.Include(i => i.Media.SbisMediaMetadata)
                                                   .Where(im => im.DocFlowId == docId)
                                                   .SelectMany(im => im.Media.SbisMediaMetadata);

                    db.InterMedia.RemoveRange(intermedia);
                    db.SbisMediaMetadata.RemoveRange(mediainfos);
                    db.Media.RemoveRange(medias);

                    db.SaveChanges();

                    foreach (var item in mediaList)
                    {
                        var med = db.Media.Add(new RalleRo.Data.Media
                        {
                            guides = Guid.NewGuid(),
                            FileName = item.FileName,
                            contentType = item.ContentType,
                            blob = item.Blob,
                            stream = item.Stream,
                            InnerText = item.InnerText,
                            DocRoot = item.DocRoot
                        });

                        // The link is given the flow id directly rather than a loaded flow entity.
                        db.InterMedia.Add(new InterMedia { DocFlowId = docId, Media = med });
                        db.SaveChanges();
                    }

                    db.SaveChanges();
                    return true;
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Обновление документов
        /// </summary>
        /// <param name="progress">Прогрессор</param>
        /// <param name="rows">Список документов</param>
        /// <param name="loadMore">Загружать целиком весь документ</param>
        public async Task<int> UpdDocumentsAsync(IProgress<SbisDownloadProgressInfo> progress, List<SbisApiDocEvent> rows, bool loadMore)
        {
            progress.Report(new SbisDownloadProgressInfo { Reset = true, Maximum = rows.Count, Success = 0 });
            var step = 0;

            var allTasks = new List<Task<long>>();
            foreach (var item in rows)
                allTasks.Add(Task.Run(() => { return UpdDocWithMedia(item); }));

            while (allTasks.Any())
            {
                // Waiting on whichever task finishes first lets progress advance in completion
                // order rather than row order.
                var task = await Task.WhenAny(allTasks);
                allTasks.Remove(task);

                ++step;
                progress.Report(new SbisDownloadProgressInfo { Current = step, Success = step });
            }

            progress.Report(new SbisDownloadProgressInfo { Complete = true, Current = step, Success = step });
            return step;
        }

        /// <summary>
        /// Обработка одного sbis документа
        /// </summary>
        /// <param name="item">Элемент из searchRes</param>
        public long UpdDocWithMedia(SbisApiDocEvent item)
        {
            try
            {
                var (sbisDoc, error) = GetSbisDocument(item.SbisDocId, item.EventId, item.EventDateTime);

                if (sbisDoc != null)
                    return UpdDocDb(sbisDoc);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Ошибка при обновлении документа СБИС ID = {item.SbisDocId}.");
            }

            return 0;
        }

        /// <summary>
        /// Обработка одного sbis документа
        /// </summary>
        /// <param name="sbisDocId">Ид документа</param>
        public Task<(long innerId, string error)> UpdDocWithMediaAsync(string sbisDocId)
        {
            // Runs the synchronous overload on a pool thread so the caller can await it.
            return Task.Run(() => { return UpdDocWithMedia(sbisDocId); });
        }

        /// <summary>
        /// Обработка одного sbis документа
        /// </summary>
        /// <param name="sbisDocId">Ид документа</param>
        public (long innerId, string error) UpdDocWithMedia(string sbisDocId)
        {
            string error = string.Empty;
            try
            {
                var (sbisDoc, localerror) = GetSbisDocument(sbisDocId, string.Empty, null);

                if (sbisDoc != null)
                    return (UpdDocDb(sbisDoc), string.Empty);
                else
                {
                    error = localerror; 
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Ошибка при обновлении документа СБИС ID = {sbisDocId}.");
                error = e.Message;
            }
            return (0, error);
        }

        /// <summary>
        /// Fetches the document through a blocking call and, on success, applies the caller's event
        /// overrides, converts it and downloads its archive. ListMedia is assigned only when the
        /// archive produced files. When the API succeeds but conversion returns null, for example
        /// because a subject is unknown, the result is (null, "") because the API error is empty.
        /// </summary>
        private (SbisDocument doc, string error) GetSbisDocument(string itemSbisDocId, string itemEventId, DateTime? itemEventDateTime)
        {
            var apiResult = SbisApiFactory.Obj.GetDocument(itemSbisDocId).Result;
            var apiDoc = apiResult.Document;
            if (string.IsNullOrEmpty(apiResult.Error))
            {
                // The overrides replace the API values only when the caller supplies them.
                if(!string.IsNullOrEmpty(itemEventId))
                    apiDoc.EventId = itemEventId;
                if(itemEventDateTime.HasValue)
                    apiDoc.EventDateTime = itemEventDateTime;

                var sbisDoc = ConvertToSbisDocSync(apiDoc);
                if (sbisDoc != null)
                {
                    var docArchList = DownloadDocArchFiles(sbisDoc.DocArchLink);
                    if (docArchList != null && docArchList.Any())
                        sbisDoc.ListMedia = docArchList;

                    return (sbisDoc, string.Empty);
                }
            }

            return (null, apiResult.Error);
        }

        /// <summary>
        /// Обновление в БД документа из sbis
        /// </summary>
        /// <param name="doc">Обабатываемый документ</param>
        private long UpdDocDb(SbisDocument doc)
        {
            long result = 0;
            using (var db = DbContextBuilder.Build())
            {
                var docDb = db.DocFlow.OfType<SbisFlow>().Include(a => a.Subjects1)
                              .FirstOrDefault(a => a.SbisDocId == doc.SbisDocId && a.CounteragentId == doc.CounteragentId);

                if (docDb != null)
                {
                    var intermediaToRemove = db.InterMedia.Where(w => w.DocFlowId == docDb.Id);
                    var medias = db.Media.Where(m => intermediaToRemove.Select(s => s.MediaId).Contains(m.Id));
                    var mediainfos = db.InterMedia.Include(i => i.Media.SbisMediaMetadata)
                                               .Where(im => im.DocFlowId == docDb.Id)
                                               .SelectMany(im => im.Media.SbisMediaMetadata);

                    // When no files arrived, the existing media stay; removals are committed here,
                    // so a failure in the later save leaves the flow without its old files.
                    if (doc.ListMedia != null && doc.ListMedia.Any())
                    {
                        db.InterMedia.RemoveRange(intermediaToRemove);
                        db.SbisMediaMetadata.RemoveRange(mediainfos);
                        db.Media.RemoveRange(medias);

                        db.SaveChanges();
                    }

                    docDb.DocArchLink = doc.DocArchLink;
                    docDb.DocTermDate = doc.DocTermDate;
                    docDb.EventDateTime = doc.EventDateTime;
                    docDb.EventId = doc.EventId;
                    docDb.StateCode = doc.StateCode;
                    docDb.StateName = doc.StateName;

                    foreach (var item in doc.ListMedia)
                    {
                        var med2 = new RalleRo.Data.Media
                        {
                            guides = Guid.NewGuid(),
                            FileName = item.FileName,
                            contentType = item.ContentType,
                            blob = item.Blob,
                            stream = item.Stream,
                            InnerText = item.InnerText,
                            DocRoot = item.DocRoot
                        };

                        if (doc.Attachments != null)
                        {
                            var att = doc.Attachments.FirstOrDefault(d => d.MediaFileName == item.FileName);
                            if (att != null)
                            {
                                var mediametadb = new SbisMediaMetadata
                                {
                                    FormatVersion = att.FormatVersion,
                                    MediaDate = att.MediaDate,
                                    SbisId = att.SbisId,
                                    MediaName = att.MediaName,
                                    MediaNum = att.MediaNum,
                                    MediaSubType = att.MediaSubType,
                                    MediaSum = att.MediaSum,
                                    MediaType = att.MediaType,
                                    MediaFileName = att.MediaFileName,
                                    MediaFileLink = att.MediaFileLink,

                                    CabinetLink = att.CabinetLink,
                                    HtmlLink = att.HtmlLink,
                                    PdfLink = att.PdfLink,
                                };
                                med2.SbisMediaMetadata.Add(mediametadb);
                            }
                        }

                        // New files are linked through the tracked flow entity, so the following
                        // SaveChanges inserts media, metadata and links together.
                        var im = new InterMedia { DocFlow = docDb, Media = med2 };
                        docDb.InterMedia.Add(im);
                    }
                    db.SaveChanges();

                    result = docDb.Id;
                }
            }

            return result;
        }

        /// <summary>
        /// An id of 0 lists every SBIS flow; any other value lists only that flow. Subjects
        /// supplies the Organization column and Subjects1 the CounterAgent column. Besides the main
        /// query, each row runs one more query for ExistsInnerText.
        /// </summary>
        public List<SbisView> GetSbisFlowList(long id = 0L)
        {
            var rows = new List<SbisView>();
            var subjectFactory = new SubjectFactory();

            using (var db = DbContextBuilder.Build())
            {
                foreach (var flow in db.DocFlow.OfType<SbisFlow>().Include(df => df.InterMedia).Include(df => df.Subjects).Include(df => df.Subjects1).Where(w => id == 0 || w.Id == id).ToList())
                {
                    // DocumentLastStamp is filled only for finished flows with an event time;
                    // otherwise it is an empty string.
                    var isFlowFinished = IsSbisFlowFinished(flow.StateCode);
                    // Dates are shown as dd.MM.yyyy or as an empty string; LoadDate uses the
                    // default ToString, or "нет" when it is null.
                    var newRow = new SbisView
                    {
                        FlowId = flow.Id,
                        DocumentName = flow.DocName,
                        DocumentNumber = flow.DocNumber,
                        DocumentDate = flow.DocDate == null ? "" : flow.DocDate.Value.ToString("dd.MM.yyyy"),
                        Type = SbisDocTypeFactory.GetTypeName(flow.DocType),
                        Organization = subjectFactory.SubjectInfo(flow.Subjects),
                        CounterAgent = subjectFactory.SubjectInfo(flow.Subjects1),
                        LoadDate = flow.LoadDate == null ? "нет" : flow.LoadDate.ToString(),

                        PathUrl = flow.DocLinkForOrg,
                        StateName = flow.StateName,
                        DirectionRus = flow.Direction,
                        DocumentSendDate = flow.ServerCreateDateTime == null ? "" : flow.ServerCreateDateTime.Value.ToString("dd.MM.yyyy"),
                        IsFlowFinished = isFlowFinished,
                        DocumentLastStamp = isFlowFinished && flow.EventDateTime.HasValue ? flow.EventDateTime.Value.ToString("dd.MM.yyyy") : "",

                        SbisDocId = flow.SbisDocId,
                        IsArchive = flow.IsArchive,
                        StorageReason = flow.StorageReason,
                        Comment = flow.Comment,

                        Department = "головное подразделение",
                        Function = "(нет)",
                    };

                    newRow.HasM4D = flow.HasMRPoA;

                    newRow.MediaIdList = flow.InterMedia.Select(s => s.MediaId).ToList();
                    // FileCount is the number of InterMedia links loaded with the flow.
                    newRow.FileCount = newRow.MediaIdList.Count();
                    // True when any root file of the flow has non-empty InnerText; only
                    // DownloadDocArchFiles sets that text, for root files, when recognition is
                    // enabled.
                    newRow.ExistsInnerText = db.Media.Where(w => newRow.MediaIdList.Contains(w.Id) && w.DocRoot == true).Any(a => !string.IsNullOrEmpty(a.InnerText));

                    rows.Add(newRow);
                }
            }

            return rows;
        }

        /// <summary>
        /// Exact, case-sensitive match against SbisFinishCode; a null code gives false.
        /// </summary>
        public bool IsSbisFlowFinished(string stateCode)
        {
            return SbisFinishCode.Contains(stateCode);
        }                                     

    }
}
