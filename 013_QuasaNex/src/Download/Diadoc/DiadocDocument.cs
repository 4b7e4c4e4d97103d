/*
 * Downloads documents from the Diadoc API into the local database and keeps stored copies and
 * their attachments current. PrepareDocument turns an API document into a DiadocRow. It resolves
 * or creates the counterparty subject, may fill a missing date for nonformalized documents, and
 * adds the main file as the root media. LoadAsync runs RunLoad for each row in parallel: it saves
 * the flow, machine-readable powers of attorney and unpacked attachments, then fetches signatures
 * for every saved id. UpdateAsync and UpdateOneDocument rewrite flows that already exist, and the
 * two Fetch methods read box events to find changed documents. Per-box counters in the optional
 * _stat are updated only by the loops that collect finished tasks.
 */
using Diadoc.Api.Proto.Events;
using DiadocApiAction.ApiCommand;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.SignaturesActions;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Arch;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Task;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TextReader;

namespace QuasaNex.Download.Diadoc
{
    /// <summary>
    /// Документы Диадока
    /// </summary>
    public class DiadocDocument : RalleRo.Data.Factories.General.DbFactory
    {
        /// <summary>
        /// Параметры рассылки
        /// </summary>
        private DiadocDownloadStatistic _stat { get; }

        /// <summary>
        /// Документы
        /// </summary>
        /// <param name="stat">Параметры для статистики</param>
        public DiadocDocument(DiadocDownloadStatistic stat = null)
        {
            // May be null; LoadAsync and UpdateAsync reach it only through null-conditional
            // access. AddNewStatRow dereferences it directly, so that method needs an instance
            // built with a statistic object.
            _stat = stat;
        }

        /// <summary>
        /// Проверка существования документа
        /// </summary>
        /// <param name="entityId">Идентификатор</param>
        /// <param name="counteragentBoxId">Организации-контрагента</param>
        /// <param name="messageId">Сообщения</param>
        /// <returns>Id записи в БД</returns>
        public (DiadocDocumentPresence, DateTime? hasUpdate) ExistsDocument(string entityId, string counteragentBoxId, string messageId)
        {
            // Delegates entirely to TestDocument on a new flow factory, which returns both the
            // presence state and the nullable date.
            return new DiadocFlowFactory().TestDocument(entityId, counteragentBoxId, messageId);
        }

        /// <summary>
        /// Загрузка всех входящих документооборотов
        /// </summary>
        /// <param name="progress">Отображение в интерфейсе текущего результата</param>
        /// <param name="rows">Записи, в соответствии с которыми производится выгрузка</param>
        /// <param name="loadMore">Загружать ли вложения</param>
        /// <param name="token">Токен для завершения выполнения</param>
        /// <returns>Количество обработанных записей</returns>
        public async Task<int> LoadAsync(IProgress<(int total, int load, int fail)> progress, List<DiadocRow> rows,
                                        bool loadMore, CancellationToken token)
        {
            // totalRows starts at the row count and is decremented as each task finishes, so
            // progress carries the number still pending. For example, with 5 rows and 2 finished,
            // the report is (3, loaded, fail).
            var (totalRows, loaded, fail) = (rows.Count, 0, 0);
            // Collects the database ids of flows that RunLoad saved with a positive id; they are
            // handed to signature loading once every row is done.
            var idList  = new List<long>();

            // The first report goes out before any task starts, so the interface shows the full
            // row count with zero loaded and zero failed.
            progress.Report((totalRows, loaded, fail));
            // These local functions change the captured counters. They are called only from the
            // collecting loop below, never from inside the parallel tasks, so the counters are not
            // touched concurrently.
            void FailChange()
            {
                fail++;
            }

            void LoadChange()
            {
                loaded++;
            }

            void TotalChange()
            {
                totalRows--;
            }

            // One factory instance is shared by every RunLoad task started for this call.
            var diFlow = new DiadocFlowFactory();
                var tasks = new List<Task<(long resultId, string orgBoxId, DiadocDownloadStatItemError  Error)>>();
                foreach (var item in rows)
                {
                    // Each row runs on the thread pool without a concurrency limit. RunLoad
                    // catches every exception itself, so reading Result on a finished task does
                    // not rethrow a load failure.
                    tasks.Add(Task.Run(() => RunLoad(loadMore, diFlow, item, token)));
                }
                while (tasks.Any())
                {
                    // WhenAny hands back a task that has already completed, so the Result reads
                    // below do not block.
                    var finishedTask = await Task.WhenAny(tasks);
                    // Item2 is the organization box id carried through RunLoad. It selects the
                    // statistics entry for that box, and data stays null when there is no
                    // statistic object or no matching entry.
                    var data = _stat?.Items.FirstOrDefault(f => f.BoxId == finishedTask.Result.Item2);
                    if (finishedTask.Result.Error != null)
                        data?.ErrorData.Add(finishedTask.Result.Error);
                    // Item1 is the id returned by SetDiadocFlow, and 0 means nothing was saved. A
                    // row that saved but then failed on attachments has a positive id and an
                    // error, so it counts as loaded and its error is still recorded.
                    if (finishedTask.Result.Item1 == 0)
                    {
                        FailChange();
                        if (data != null)
                            data.FailDocument++;
                    }
                    else
                    {
                        LoadChange();
                        if (data != null)
                            data.LoadedDocument++;
                        idList.Add(finishedTask.Result.Item1);
                    }

                    // The finished task is removed so WhenAny never returns it again; the loop
                    // ends once every row has been collected.
                    tasks.Remove(finishedTask);
                    TotalChange();
                    progress.Report((totalRows, loaded, fail));
                    // Cancellation is checked only after each collected task. Throwing here skips
                    // signature loading and the return, and tasks already running continue because
                    // RunLoad checks the token only before saving.
                    token.ThrowIfCancellationRequested();
                }

                // Signatures for all saved ids are requested in one call after every row is
                // processed. This call is given its own new progress and token, not the caller's.
                await SignaturesActions.LoadA(idList.ToArray(), new Progress<int>(), new CancellationToken());


            // Returns only the successfully saved count; failed rows are not included.
            return loaded;
        }
        /// <summary>
        /// Returns the saved flow id (0 on failure), the organization box id used to match
        /// statistics, and an error description that is set whenever the id is 0.
        /// </summary>
        public (long result, string orgBoxId, DiadocDownloadStatItemError Error) RunLoad(bool more, DiadocFlowFactory diFlow,
            DiadocRow row, CancellationToken subtoken)
        {
            // Starts as a failure with no error, so any early exit through an exception leaves
            // result at 0.
            var ret = (result: 0L, orgBoxId: row.OrganizationBoxId, error: (DiadocDownloadStatItemError)null);
            try
            {
                // The OperationCanceledException thrown here is caught by the general catch below,
                // so a cancelled row comes back as a failure with an error message and does not
                // fault the task.
                if (subtoken.IsCancellationRequested)
                {
                    subtoken.ThrowIfCancellationRequested();
                }
                // SetDiadocFlow returns the database id of the stored flow. The power-of-attorney
                // step runs only for a positive id; the attachment step runs whenever more is set.
                ret.result = diFlow.SetDiadocFlow(row);
                // HasMRPoA is set in PrepareDocument whenever the docflow status carries a
                // power-of-attorney status, so only those documents trigger the extra API request
                // for the message.
                if (ret.result > 0 && row.HasMRPoA)
                {
                    var msg = new MessageCommand().GetMessage(ret.orgBoxId, row.MessageId, row.EntityId);
                    if (msg != null)
                    {
                        // Only ManagementReceiptPowerOfAttorney entities are used, and each one
                        // costs a separate API call for its power-of-attorney details.
                        foreach (var en in msg.Entities.Where(w => w.AttachmentType == AttachmentType.ManagementReceiptPowerOfAttorney))
                        {
                            var attor = new PowerOfAttorneyCommand().GetPowerOfAttorneyInfo(ret.orgBoxId, row.MessageId, en.EntityId);

                            if (attor != null)
                            {
                                var m4d = new RalleRo.Data.Factories.FactFlows.M4DFactory();
                                // The power of attorney is stored linked to the flow id just
                                // saved. A failure here, such as a registration number that is not
                                // a GUID, is caught below, so the flow stays saved but the row
                                // also gets an error.
                                m4d.AddM4D(CreateM4DInfo(ret.result, attor));
                            }
                        }
                    }
                }
                if (more)
                {
                    // Attachments come from the generated archive of the whole message entity, and
                    // row.Filename decides which archive entries are marked as root documents.
                    var listMedia = PrepareAttachedFiles(row.OrganizationBoxId, row.MessageId,
                    row.EntityId, row.Filename);
                    // PrepareAttachedFiles returns null when the shelf name is empty or the
                    // download fails, and then the stored media are left as they are.
                    if (listMedia != null && listMedia.Count() > 0)
                    {
                        new DiadocFlowFactory().DiadocMediaRewrite(ret.result, listMedia);
                    }
                }
            }
            catch (DbEntityValidationException
            dve)
            {
                // Entity validation failures are logged with the detail text built by
                // EntityValidationErrorsHandler, and the row is tagged with a database-save error.
                Logger.Error(EntityValidationErrorsHandler(dve), row.Title);
                ret.error = new DiadocDownloadStatItemError(row.EntityId, row.MessageId, row.Title, $"Ошибка при сохранении в БД: {dve.Message} ({dve.TargetSite})");
            }
            catch (Exception ex)
            {
                // Any other failure, including cancellation, is logged under the row title and
                // recorded as a load error.
                Logger.Error(ex, row.Title);
                ret.error = new DiadocDownloadStatItemError(row.EntityId, row.MessageId, row.Title, $"Ошибка при загрузке: {ex.Message}  ({ex.TargetSite})");
            }

            // Covers the case where SetDiadocFlow returned 0 without throwing, so that every zero
            // result reaches the statistics with some error entry.
            if (ret.result == 0 && ret.error == null)
            {
                ret.error = new DiadocDownloadStatItemError(row.EntityId, row.MessageId, row.Title, $"Ошибка при загрузке.");
            }
            return ret;
        }

        /// <summary>
        /// Maps API power-of-attorney data onto a record tied to the given flow id. Guid.Parse
        /// throws a FormatException when the registration number is not GUID text; in RunLoad that
        /// exception is caught and turned into a row error.
        /// </summary>
        static QuasaNex.Domain.Items.M4D.DocFlowM4D CreateM4DInfo(long resultId, global::Diadoc.Api.Proto.PowersOfAttorney.PowerOfAttorney attor)
        {
            return new QuasaNex.Domain.Items.M4D.DocFlowM4D()
            {
                DocflowId = resultId,
                m4D = new QuasaNex.Domain.Items.M4D.M4DClass()
                {
                    MRPoAId = Guid.Parse(attor.FullId.RegistrationNumber),
                    BeginDate = attor.StartAt.DateTime,
                    EndDate = attor.ExpireAt.DateTime,
                    InnPrincipal = attor.FullId.IssuerInn,
                    InnConfidant = attor.Confidant.Inn,
                    StorageSystem = attor.System
                }
            };
        }

        
        /// <summary>
        /// Обработка документа
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="orgbox">Web-идентификатор</param>
        public void UpdateOneDocument(global::Diadoc.Api.Proto.Documents.Document document, DiadocBoxes orgbox)
        {
            // PrepareDocument returns null when the counterparty cannot be resolved or preparation
            // fails; such a document is skipped.
            var row = PrepareDocument(document, orgbox);
            if (row == null)
                return;

            // UpdateDiadocFlow returns the id of the updated flow, which is then used as the key
            // when attachments are rewritten.
            var diFlow = new DiadocFlowFactory();
            var res = diFlow.UpdateDiadocFlow(row);
            var listMedia = PrepareAttachedFiles(row.OrganizationBoxId, row.MessageId, row.EntityId, row.Filename);
            // PrepareAttachedFiles returns null when the download or unpacking throws, so Count
            // is read only when a list was returned.
            if (listMedia != null && listMedia.Count > 0)
            {
                diFlow.DiadocMediaRewrite(res, listMedia);
            }
        }

        /// <summary>
        /// Подготовка документа для записи в БД
        /// </summary>
        /// <param name="document">Документ со стороннего ресурса</param>
        /// <param name="orgbox">Идентификаторы организации</param>
        /// <returns>Подготовленный документ</returns>
        public DiadocRow PrepareDocument(global::Diadoc.Api.Proto.Documents.Document document, DiadocBoxes orgbox)
        {
            // Every exception during preparation is logged and turned into a null result, which
            // all callers treat as "skip this document".
            try
            {
                var subjFlow = new SubjectDiadocFactory();
                // A result of 0 means the counterparty box is not yet known locally, which
                // triggers the lookup below.
                int? id = subjFlow.GetDiadocSubjectId(document.CounteragentBoxId);
                if (id == 0)
                {
                    // The counterparty is fetched from the API by box id, saved as a local
                    // subject, and its id is read back by box id.
                    var org = new OrganizationCommand().GetOrganizationsByBoxId(new[] { document.CounteragentBoxId })
                        .FirstOrDefault();
                    if (org != null)
                    {
                        var organization = new DiadocOrganization();
                        var row = organization.GetSubjectRow(org);

                        organization.SaveOrganization(row);
                        id = organization.GetSubjectDiadoc(document.CounteragentBoxId);
                    }
                }

                // The id is still 0 when the API returned no organization or saving did not
                // produce a subject, and such a document is not prepared.
                if (id == 0)
                {
                    return null;
                }

                // A missing date is filled only when the setting is on, the type is Nonformalized
                // and the API date is empty. The computed date is written back into the API object
                // as a short date string in the current culture.
                if (LocalSettings.Instance.SetNonformalDocDate && 
                    document.TypeNamedId == "Nonformalized" && string.IsNullOrEmpty(document.DocumentDate))
                {
                    // Costs an extra API request and returns null for statuses it does not accept
                    // or on any error, in which case the date stays empty.
                    var nonFormalDocumentDate = CalcNonFormalDocumentDate(document.MessageId, document.EntityId, orgbox.BoxId);
                    if (nonFormalDocumentDate != null)
                    {
                        document.DocumentDate = nonFormalDocumentDate.Value.ToShortDateString();
                    }
                }

                // Direction and DocumentType are stored as enum names and the status fields are
                // copied from the primary docflow status. OrganizationId is looked up from the
                // owning box id, and PathURL is built from the box GUID, message id and entity id.
                // PowerOfAttorneyStatus is an empty string, and HasMRPoA is false, when no
                // power-of-attorney status exists.
                var diRow = new DiadocRow
                {
                    CounteragentBoxId = document.CounteragentBoxId,
                    CounteragentId = id,
                    DepartmentId = document.DepartmentId,
                    Direction = document.DocumentDirection.ToString(),
                    DocumentDate = document.DocumentDate,
                    DocumentNumber = document.DocumentNumber,
                    DocumentType = document.DocumentType.ToString(),
                    EntityId = document.EntityId,
                    Filename = document.FileName,
                    FromDepartmentId = document.FromDepartmentId,
                    Function = document.Function,
                    LastModificationTimestamp = document.LastModificationTimestamp,
                    ListMedia = null,
                    LoadDate = DateTime.Now,
                    MessageId = document.MessageId,
                    OrganizationId = new DiadocOrganization().GetSubjectDiadoc(orgbox.BoxId),
                    OrganizationBoxId = orgbox.BoxId,
                    PacketId = document.PacketId,
                    PathURL = $"https://diadoc.kontur.ru/{orgbox.BoxIdGuid}/Document/Show?letterId={document.MessageId}&documentId={document.EntityId}",
                    Scheme = null,
                    SendTimestamp = document.SendTimestamp,
                    Status = document.DocflowStatus.PrimaryStatus.Severity,
                    StatusRus = document.DocflowStatus.PrimaryStatus.StatusText,
                    PowerOfAttorneyStatus = document.DocflowStatus.PowerOfAttorneyGeneralStatus != null ? document.DocflowStatus.PowerOfAttorneyGeneralStatus.StatusText : string.Empty,
                    Title = document.Title,
                    ToDepartmentId = document.ToDepartmentId,
                    TypeNamedId = document.TypeNamedId,
                    Version = document.Version,
                    HasMRPoA = document.DocflowStatus.PowerOfAttorneyGeneralStatus != null
                };

                // Each metadata key and value pair is copied into a new domain list, so later
                // changes to the API object do not affect the row.
                diRow.Metadata = new List<Domain.Items.Diadoc.MetadataItem>();
                document.Metadata.ForEach(f => diRow.Metadata.Add(new Domain.Items.Diadoc.MetadataItem
                {
                    Key = f.Key,
                    Value = f.Value
                }));
                // The media list starts with the document's own content, marked DocRoot, before
                // any attachments are added.
                diRow.ListMedia = new MediaList();

                // Characters that are invalid in file names are removed only to build FileInfo,
                // whose extension becomes ContentType. For example, "act:1.pdf" becomes "act1.pdf"
                // and gives ".pdf", while the stored FileName keeps the original text.
                var wrong = Path.GetInvalidFileNameChars();
                var fileinfo = new FileInfo((from c in document.FileName where !wrong.Contains(c) select c).Aggregate("", (string a, char b) => a + b));

                diRow.ListMedia.Add(new MediaRow
                {
                    Stream = document.Content.Data,
                    FileName = document.FileName,
                    ContentType = fileinfo.Extension,
                    DocRoot = true
                });

                return diRow;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, document.Title);
                return null;
            }
        }

        /// <summary>
        /// Обработка присоединённых к сообщению файлов
        /// </summary>
        /// <param name="boxId">Идентификатор организации</param>
        /// <param name="messageId">Идентификатор сообщения</param>
        /// <param name="entityId">Идентификатор документа</param>
        /// <param name="fileName">логическое имя файла в сообщении</param>
        /// <returns>Кол-во обработанных</returns>
        public MediaList PrepareAttachedFiles(string boxId, string messageId, string entityId, string fileName = null)
        {
            // Returns null when the shelf name is empty or an exception occurs before the list is
            // created. Otherwise it returns a list that may be empty when every archive entry is
            // filtered out.
            var com = new DocumentCommand();
            MediaList listMedia = null;
            try
            {
                // The API first generates a zip for the document and places it on a storage shelf;
                // the bytes are downloaded only when a shelf file name comes back.
                var zipGeneration =
                    com.GenerateDocumentZip(boxId, messageId, entityId);
                if (!string.IsNullOrEmpty(zipGeneration.ZipFileNameOnShelf))
                {
                    var zipBytes = com.ShelfDownload(zipGeneration.ZipFileNameOnShelf);

                    // ZipArch returns whatever entries it managed to read before an error, so a
                    // damaged archive can yield a partial list.
                    var memaList = ZipArch(zipBytes);

                    listMedia = new MediaList();

                    foreach (var memfile in memaList)
                    {
                        // Archive paths are split on both slash kinds. For example,
                        // "doc.pdf/doc.pdf" gives two segments and "sign.sgn" gives one.
                        var nameSplit = memfile.FullName.Split('/', '\\');

                        // An entry is a root document when its path has exactly two equal
                        // segments, or when the second segment equals fileName. If fileName is
                        // null, a one-segment path also qualifies, because its missing second
                        // segment compares equal to null.
                        var flag = (nameSplit.Count() == 2 && nameSplit.ElementAtOrDefault(0) ==
                                            nameSplit.ElementAtOrDefault(1)) ||
                           nameSplit.ElementAtOrDefault(1) == fileName;
                            
                        // Entries whose names start with these power-of-attorney prefixes are
                        // never marked as root, whatever the check above decided.
                        if (nameSplit.LastOrDefault().ToUpper().StartsWith("ON_DOVBB") ||
                            nameSplit.LastOrDefault().ToUpper().StartsWith("ON_EMCHD"))
                            flag = false;

                        // параметры, чего будем делать с файлами
                        if (LocalSettings.Instance.LoadM4DFiles || 
                            !(nameSplit.LastOrDefault().ToUpper().StartsWith("ON_DOVBB") ||
                             nameSplit.LastOrDefault().ToUpper().StartsWith("ON_EMCHD")))
                        {
                                // XML entries with these two name prefixes are forced to root
                                // status even when the path checks above did not match.
                                if (nameSplit.LastOrDefault() != null && nameSplit.LastOrDefault().ToUpper().EndsWith(".XML") &&
                                    (nameSplit.LastOrDefault().ToUpper().StartsWith("ON_NSCHFDOPPOK") ||
                                    nameSplit.LastOrDefault().ToUpper().StartsWith("ON_NKORSCHFDOPPOK")))
                                {
                                    flag = true;
                                }

                                string innerText = null;
                                // Text recognition receives its own copy of the bytes, while the
                                // original array goes into the media row.
                                var copyBytes = new byte[memfile.Bytes.Length];
                                memfile.Bytes.CopyTo(copyBytes, 0);
                                // Text is recognized only when the setting is on, the first and
                                // last path segments are equal, and the entry is a root. The
                                // extension comes from the second segment, so "scan.bmp/scan.bmp"
                                // passes ".bmp".
                                if (LocalSettings.Instance.RecognizeBmpText && nameSplit.FirstOrDefault() == nameSplit.LastOrDefault() && flag)
                                {
                                    innerText =
                                        TextReader.InnerTextClass.GetInnerText(copyBytes, "." + nameSplit.ElementAtOrDefault(1).Split('.').LastOrDefault());
                                }

                                // FileName keeps the full archive path, and ContentType is the
                                // extension of the entry's own name.
                                listMedia.Add(new MediaRow
                                {
                                    Stream = memfile.Bytes,
                                    FileName = memfile.FullName,
                                    ContentType = Path.GetExtension(memfile.Name),
                                    InnerText = innerText,
                                    DocRoot = flag
                                });
                        }
                    }
                }
                else
                    Logger.Info($"Пустая полка -{entityId}");
            }
            catch (Exception e)
            {
                // The error is only logged; the returned list may be null or hold the entries
                // added before the failure.
                Logger.Error(e);
            }
            return listMedia;
        }

        /// <summary>
        /// Распаковка вложенных документов
        /// </summary>
        /// <param name="zipBytes">Вложение в виде массива байтов</param>
        /// <returns>Список документов</returns>
        private List<ZipStruct> ZipArch(byte[] zipBytes)
        {
            // Errors are logged and the entries read so far are returned, so callers never see an
            // exception from here.
            var prepareMedia = new List<ZipStruct>();
            try
            {
                MemoryStream zipStream = new MemoryStream(zipBytes);

                // The archive is opened read-only with leaveOpen set, and entry names are decoded
                // with the cp866 code page.
                ZipArchive zipArchive = new ZipArchive(zipStream, ZipArchiveMode.Read, true, Encoding.GetEncoding("cp866"));

                foreach (var memFile in zipArchive.Entries)
                {
                    // Each entry stream is read through ToByteArray using the entry's uncompressed
                    // Length as the expected size.
                    var bytes = memFile.Open().ToByteArray(memFile.Length);
                    var memF = new ZipStruct
                    {
                        Name = memFile.Name,
                        FullName = memFile.FullName,
                        Bytes = bytes
                    };

                    prepareMedia.Add(memF);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return prepareMedia;
        }
        /// <summary>
        /// Запись недостающих распознанных текстов
        /// </summary>
        /// <param name="prog">Отображение в интерфейсе текущего результата</param>
        /// <param name="nonList">Список текстов в формате(id, bytes, extention)</param>
        public async Task WriteInnerTextsAsync(IProgress<int> prog, List<(long id, byte[] bytes, string extention)> nonList)
        {
            // The counter is reported before any work starts, and then once after each text that
            // UpdateInnerText reports as written.
            var success = 0;
            prog.Report(success);
            var media = new RalleRo.Data.Factories.FactMedia.MediaFactory();
            var allTasks = new List<Task<bool>>();
            foreach (var item in nonList)
            {
                // One thread-pool task is started per item with no concurrency limit. Each task
                // recognizes the text and writes it, and its bool result is the outcome of
                // UpdateInnerText.
                allTasks.Add(Task.Run(() =>
                {

                    var text = TextReader.InnerTextClass.GetInnerText(item.bytes, item.extention);
                    return media.UpdateInnerText(item.id, text);

                }));
            }
            // Tasks are collected in completion order, and each one is removed once read so the
            // loop ends when all are done.
            while (allTasks.Any())
            {
                var finishedTask = await Task.WhenAny(allTasks);
                if (finishedTask.Result)
                    prog.Report(success++);
                allTasks.Remove(finishedTask);
            }
        }

        /// <summary>
        /// Запись дат неформализованных документов
        /// </summary>
        /// <param name="prog">Отображение в интерфейсе текущего результата</param>
        public async Task WriteEmptyDocDateAsync(IProgress<string> prog)
        {
            // The awaited delay returns control to the caller before the database query and the
            // first progress message run.
            await Task.Delay(1);
            prog.Report("Старт.");
            // Loads the stored nonformalized documents from the database and keeps only the ids
            // needed for API lookups.
            var total = DiadocFlowFactory.GetNonformalDocData().Select(a => (id: a.DocumentId, messageId: a.MessageId, entityId: a.EntityId, boxId: a.BoxId)).ToList();
            var success = 0;
            await Task.Delay(1);
            prog.Report($"Найдено в БД программы {total.Count} неформализованных документов.");
            var allTasks = new List<Task<bool>>();
            var forCheck = 0;
            var forUpdate = 0;
            // At most 10 GetDocument requests run at once in the first phase; the semaphore is
            // released in finally so a failed request does not block the others.
            var semaphoreDoc = new System.Threading.SemaphoreSlim(10);
            var infoNonformalTasks = await Task.WhenAll(total.Select(async item =>
            {
                await semaphoreDoc.WaitAsync();
                try
                {
                    var document = await Task.Run(() =>
                    {
                        return new DiadocApiAction.ApiCommand.DocumentCommand().GetDocument(item.boxId, item.messageId, item.entityId);
                    });
                    var empty = false;
                    if (string.IsNullOrEmpty(document.DocumentDate))
                    {
                        empty = true;
                        // Interlocked is used because the counter is changed from lambdas that
                        // resume concurrently. Only documents whose API date is empty are counted
                        // here.
                        Interlocked.Increment(ref forCheck);
                        prog.Report($"Проверено в системе Диадок неформализованных документов: " +
                                               $"{forCheck} из {total.Count} ");
                    }

                    return (id: item.id, boxId: item.boxId, messageId: item.messageId,
                        entityId: item.entityId, empty: empty);
                }
                finally
                {
                    semaphoreDoc.Release();
                }
            }));
            // The second phase uses a separate semaphore, also limited to 10, and computes dates
            // only for documents found empty in the first phase.
            var semaphore = new System.Threading.SemaphoreSlim(10);
            // The number of empty-date documents is computed once and used as the denominator in
            // the second-phase progress messages.
            var emptydateDoc = infoNonformalTasks.Where(w => w.empty).Count();
            foreach (var task in (await Task.WhenAll(infoNonformalTasks.Where(w => w.empty)
                                                                        .Select(async item =>
            {
                await semaphore.WaitAsync();
                try
                {
                    var date = await Task.Run(() =>
                    {
                        return CalcNonFormalDocumentDate(item.messageId, item.entityId, item.boxId);
                    });
                    // Documents whose status or docflow yields no date get null, are not counted,
                    // and are dropped before the database update.
                    if (date != null)
                    {
                        Interlocked.Increment(ref forUpdate);
                        prog.Report($"Обработано неформализованных документов" +
                                                    $" c незаполненными датами документа: " +
                                                    $"{forUpdate} из {emptydateDoc}");
                    }

                    return (id: item.id, date: date);
                }
                finally
                {
                    semaphore.Release();
                }

            }))).Where(w => w.date != null).ToList())
            {
                // A database update task is started for each document that got a date, without a
                // concurrency limit.
                allTasks.Add(Task.Run(() =>
                {
                    return DiadocFlowFactory.UpdateEmptyDocDate(task.id, task.date.Value);
                }));
            }

            // success counts only the updates that returned true, and the message shows it against
            // the number of dates found.
            while (allTasks.Any())
            {
                var finishedTask = await Task.WhenAny(allTasks);
                if (finishedTask.Result)
                    prog.Report($"Установлены даты {++success} для {forUpdate} документов.");
                allTasks.Remove(finishedTask);
            }
        }

        /// <summary>
        /// Подготовка документов к записи
        /// </summary>
        /// <param name="prog">Отображение в интерфейсе текущего результата</param>
        /// <param name="docList">Список документов(документ, КА)</param>
        /// <returns>Список подготовленных документов</returns>
        public async Task<List<DiadocRow>> PrepareDocumentAsync(IProgress<int> prog, List<(global::Diadoc.Api.Proto.Documents.Document, DiadocBoxes)> docList)
        {
            // The progress counter is reported before the increment, starting at 0, and only for
            // documents that were successfully prepared.
            var success = 0;
            prog.Report(success);
            var rezult = new List<DiadocRow>();
            var allTasks = new List<Task<DiadocRow>>();
            // Each pair is prepared on the thread pool; PrepareDocument catches its own
            // exceptions, so each Result is a row or null.
            foreach (var item in docList)
            {
                allTasks.Add(Task.Run(() =>
                {
                    return PrepareDocument(item.Item1, item.Item2);
                }));
            }
            while (allTasks.Any())
            {
                var finishedTask = await Task.WhenAny(allTasks);
                if (finishedTask.Result != null)
                {
                    // Rows are added in completion order, not input order, and skipped documents
                    // are left out, so the list can be shorter than docList.
                    rezult.Add(finishedTask.Result);
                    prog.Report(success++);
                }

                allTasks.Remove(finishedTask);
            }
            return rezult;
        }

        /// <summary>
        /// Поиск обновленных событий на закладке "Входящие" за указанный день сдвига ShiftDate
        /// </summary>        
        /// <param name="lastEventId">Последнее обработанное событие</param>
        /// <returns>Список обновлений</returns>
        public List<(string boxid, string messagein, string entity)> FetchUpdatedDocs(DiadocUnloadingDom maxUnl, DateTime ShiftDate, out string lastEventId)
        {
            List<BoxEvent> events = new List<BoxEvent>();
            
            var newDocs = new List<(string boxid, string messagein, string entity)>();

            // When a last event id is stored, events after it are requested; otherwise the request
            // is filtered by ShiftDate.Ticks instead.
            events = !string.IsNullOrEmpty(maxUnl.LastEventId) ? new BoxEventCommand().GetNewEvents(maxUnl.BoxId, maxUnl.LastEventId, null, null, null, null, null, null, null, null, null, null)
                                            : new BoxEventCommand().GetNewEvents(maxUnl.BoxId, null, null, null, null, null, null, ShiftDate.Ticks, null, null, null, null);

            // lastEventId becomes the id of the event with the greatest Timestamp, taking the
            // first one on ties. For an empty list the predicate never runs, so the result is
            // null.
            lastEventId = events.FirstOrDefault(f => f.Timestamp == events.Max(m => m.Timestamp))?.EventId;

            DiadocFlowFactory fact = new DiadocFlowFactory();
            // Only events carrying a patch are considered. An entity is returned when its parent
            // entity already exists locally, and the tuple holds the patch entity's own id, not
            // the parent's.
            foreach (var com in events.Where(w => w.HasPatch))
            {
                foreach (var trem in com.Entities)
                {
                    if (fact.IsExistsEntity(trem.ParentEntityId))
                        newDocs.Add((maxUnl.BoxId, com.MessageId, trem.EntityId));
                }
            }
            return newDocs;
        }

        /// <summary>
        /// Загрузка обновлений. Возвращает список EntityId для последующей обработки.  Получается по той же анологии что и  FetchUpdatedDocs,
        /// только берет события из IncomingMessageId не только "Входящие", но и любой другой ящик.      
        /// </summary>        
        public List<(string boxid, string messagein, DateTime? date)> FetchUpdatedDocEvents(string boxId, DateTime startDate, DateTime endDate, out string lastEventId)
        {
            // lastEventId stays an empty string when the period has no events, and the method then
            // returns an empty list.
            lastEventId = string.Empty;
            List<BoxEvent> events = new BoxEventCommand().GetNewEvents(boxId, null, null, null, null, null, null, startDate.Ticks, endDate.Ticks, null, null, null);
            if (events == null || events.Count == 0)
                return new List<(string boxid, string messagein, DateTime? date)>();

            DateTime? max = events?.Max(m => m.Timestamp);
            // events is non-empty at this point, so max always has a value and the first event
            // with that timestamp supplies lastEventId.
            lastEventId = events?.FirstOrDefault(f => (max == null || max != null && f.Timestamp == max))?.EventId;
            // Duplicate message ids from several patches on one message are removed before the
            // local lookup, and GetEntities resolves them to stored entries.
            string[] eventMessageIDs = events.Where(w => w.HasPatch).Select(s => s.MessageId).Distinct().ToArray();
            DiadocFlowFactory fact = new DiadocFlowFactory();
            
            return fact.GetEntities(eventMessageIDs);
        }

        /// <summary>
        /// Загрузка модифицированных только идешников 
        /// </summary>
        /// <param name="rows">Список записей с идентификаторами</param>
        /// <returns>Список записей с обновлениями</returns>
        public async Task<int> UpdateAsync(IProgress<int> prog, List<DiadocRow> rows, bool loadMore)
        {
            // success counts every finished row, including failures, because each task catches its
            // own exceptions and returns normally. So when no exception escapes, the return value
            // equals rows.Count.
            var success = 0;
            var allTasks = new List<Task<(long id, string orgBoxId)>>();
            var diFlow = new DiadocFlowFactory();
            foreach (var item in rows)
            {
                allTasks.Add(Task.Run(async () =>
                {
                    var ret = (id: 0L, orgBoxId: item.OrganizationBoxId);
                    try
                    {
                        // UpdateDiadocFlow returns the flow id. The media, certificate and
                        // signature steps run only when loadMore is set.
                        ret.id = diFlow.UpdateDiadocFlow(item);
                        if (loadMore)
                        {
                            var listMedia = PrepareAttachedFiles(item.OrganizationBoxId, item.MessageId,
                                                                                                item.EntityId, item.Filename);
                            if (listMedia != null && listMedia.Count() > 0)
                            {
                                diFlow.DiadocMediaRewrite(ret.id, listMedia);
                            }

                            // Asks which of this single flow id has no certificates, so signatures
                            // are fetched only for a document that still lacks them.
                            var unsignedDocs =
                                RalleRo.Data.Factories.FactCertificate.CertificateFactory.DocsWithoutCertificates(
                                    new[] { ret.id });
                                    
                            // Signatures are loaded only for documents that DocsWithoutCertificates reports for
                            // this id.
                            if (unsignedDocs.Length > 0)
                            {
                                // The signature load is awaited inside the row's task, with a new
                                // progress and token that do not depend on the caller.
                                await SignaturesActions.LoadA(new[] { ret.id }, new Progress<int>(),
                                    new CancellationToken());
                            }

                        }
                    }
                    catch (DbEntityValidationException
                    dve)
                    {
                        // Validation errors are only logged; unlike RunLoad, no error object is
                        // returned and the row is still counted.
                        Logger.Error(EntityValidationErrorsHandler(dve), item.Title);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, item.Title);
                    }

                    return ret;
                }));
            }
            while (allTasks.Any())
            {
                var finished = await Task.WhenAny(allTasks);
                // prog may be null here, unlike the other methods, and the report carries the
                // number of rows finished so far.
                prog?.Report(++success);
                try
                {
                    // Each finished row is counted as updated for its box, even when its update
                    // failed. Statistics errors are logged and never stop the loop.
                    var data = _stat?.Items.FirstOrDefault(f => f.BoxId == finished.Result.Item2);
                    if (data != null)
                        data.UpdatedDocument++;
                }
                catch (Exception ex)
                {
                    Logger.Error("Статистика", ex.Message);
                }

                allTasks.Remove(finished);
            }
            return success;
        }

        /// <summary>
        /// Добавить новую строку
        /// </summary>
        /// <param name="shortName"></param>
        /// <param name="boxId"></param>
        /// <returns></returns>
        public DiadocDownloadStatItem AddNewStatRow(string shortName, string boxId)
        {
            // Creates a counter entry for one box and adds it to the shared statistics list;
            // LoadAsync and UpdateAsync later find it by BoxId.
            var rezult = new DiadocDownloadStatItem { Orgname = shortName, BoxId = boxId };
            _stat.Items.Add(rezult);
            return rezult;
        }

        /// <summary>
        /// Определение даты неформализованного
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="entityId"></param>
        /// <param name="boxId"></param>
        /// <returns></returns>
        internal static DateTime? CalcNonFormalDocumentDate(string messageId, string entityId, string boxId)
        {
            // Returns null unless the primary status text is one of the six accepted values below,
            // and also on any exception, including an empty docflow response.
            DateTime? rezult = null;
            try
            {
                var doAcceptWithStatuses = new string[] {
                    "Документооборот завершен",
                    "Контрагент отказал в подписи",
                    "Отказано в подписи контрагенту",
                    "Подписан",
                    "Подписан всеми получателями",
                    "Подписан контрагентом"
                };

                var docFlowsCommand = new DocFlowsCommand();
                // A single docflow is requested by entity and message id, and only the first one
                // returned is used.
                var docflowfull = docFlowsCommand.GetDocflows(boxId, new[] { entityId }, new[] { messageId }, false).FirstOrDefault();
                var docflow = docflowfull.Docflow;
                var status = docflow.DocflowStatus.PrimaryStatus.StatusText;
                if (!doAcceptWithStatuses.Any(a => a == status))
                {
                    return rezult;
                }

                var parTitle = docflow.Titles.FirstOrDefault()
                    ?.ParticipantDocflows.FirstOrDefault();

                // For a completed docflow, the date is the moment delivery of the first
                // participant title was confirmed, or null when any part of that chain is missing.
                if (status == "Документооборот завершен")
                {
                    return parTitle?.TitleDelivery?.Confirmation?.ConfirmedAt?.ToDateTime();
                }

                // For the other accepted statuses, the date is when the response signature was
                // delivered, but only for status and direction pairs listed here. For example, an
                // inbound document with the status "Подписан контрагентом" passes the filter above
                // yet matches no branch, so it gets null.
                if (docflowfull.DocumentInfo.DocumentDirection == global::Diadoc.Api.Proto.DocumentDirection.Inbound)
                {
                    if (status == "Подписан" || status == "Отказано в подписи контрагенту")
                    {
                        return parTitle?.Response?.Signature?.DeliveredAt?.ToDateTime();
                    }
                }
                else
                {
                    if (status == "Подписан контрагентом" || status == "Подписан всеми получателями"
                                                          || status == "Отказано в подписи контрагенту")
                    {
                        return parTitle?.Response?.Signature?.DeliveredAt?.ToDateTime();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here go to the NLog class logger rather than the Logger used elsewhere in
                // the class, and the method then returns null.
                NLog.LogManager.GetCurrentClassLogger().Error(ex);
            }
            return rezult;
        }
    }
}
