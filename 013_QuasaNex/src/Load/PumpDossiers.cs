/*
 * Loads a set of folders into the database as documents, one document per folder, with each folder
 * handled on its own thread-pool task. For each folder it lists files according to
 * ScanDocumentTypeProp and reads document details from TaxcomFiler or AstralEdo metadata or
 * through ScanFilesHelper. A DCInfo.b2l card or a tax or pension report file found in the folder
 * can override these details. It then registers one ScanFlowRow and attaches the folder's files to
 * it as media. The static MediaFactory.HashDictionary and the ErrorInfo list are shared by all
 * tasks and are locked wherever the tasks touch them, so each run resets them before any task
 * starts. A second entry point loads loose scan files through LoadScans, with one task per file.
 */
using NLog;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Helpers;
using QuasaNex.Core.Utilities;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.DossierForms.Upload;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using TextReader;

namespace QuasaNex.Load
{
    /// <summary>
    /// Holds the run's settings and shared results. Call LoadingAllFolderAsync or
    /// LoadingAllScanAsync before reading ErrorInfo, because ErrorInfo stays null until one of them
    /// runs.
    /// </summary>
    public class PumpDossiers
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// counterAgentId may be null. It is only the fallback counterparty, used when no subject
        /// can be resolved from a document's own data.
        /// </summary>
        public PumpDossiers(
            int orgId,
            int? counterAgentId,
            string[] sourceFolders,
            ScanDocumentType scanDocumentType)
        {
            OrgId = orgId;
            CounterAgentId = counterAgentId;
            SourceFolders = sourceFolders;
            ScanDocumentTypeProp = scanDocumentType;

            // The document type list is fetched once here and reused by every folder task to find
            // the report type ids by name. ParseDocType and ScanFileHandling fetch their own
            // copies instead.
            DocTypeList = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();
            // ZipFolder starts empty. Callers add full folder paths to it, and those folders are
            // listed recursively in one pass, with no separate subfolder pass.
            ZipFolder = new List<string>();
        }

        public int OrgId { get; }

        public int? CounterAgentId { get; }

        public string[] SourceFolders { get; }

        public ScanDocumentType ScanDocumentTypeProp { get; }

        public StringBuilder Logg { get; private set; }

        private List<Domain.Items.DocumentType.GeneralDocType> DocTypeList { get; set; }

        /// <summary>
        /// Receives one line per folder or file, either a success or an error message. The list is
        /// also the lock object that serialises writes from the parallel tasks.
        /// </summary>
        public List<string> ErrorInfo { get; set; }
        /// <summary>
        /// Entries are compared with DirectoryInfo.FullName, so they must be full paths in the same
        /// form DirectoryInfo produces, or they will not match.
        /// </summary>
        public List<string> ZipFolder { get; internal set;  }

        /// <summary>
        /// Загрузка всех папок
        /// </summary>
        /// <param name="progress"> Отправка информации о прогрессе выполнения </param>
        /// <returns> Результат загрузки </returns>
        public async Task<string> LoadingAllFolderAsync(IProgress<(int success, int fail)> progress)
        {
            var success = 0;
            var fail = 0;

            // The results and the shared hash dictionary are reset before any task starts.
            // Resetting the dictionary means duplicate detection covers only the current run.
            ErrorInfo = new List<string>();

            var allTasks = new List<Task<bool>>();
            Logg = new StringBuilder();
            MediaFactory.HashDictionary = new Dictionary<string, string>();

            // Each folder becomes one task. FolderHandling catches its own exceptions and returns
            // false, so a failing folder completes its task instead of faulting the loop.
            foreach (var folder in SourceFolders)
            {
                allTasks.Add(
                    Task.Run(
                        () =>
                        {
                            return FolderHandling(folder);
                        }));
            }

            // Results are collected in completion order, not start order. Each finished task is
            // counted and removed, so progress is reported once per folder. With three folders
            // where one fails, the reports might run (1,0), (1,1), (2,1).
            while (allTasks.Any())
            {
                // выполнение потоков
                var nextTask = await Task.WhenAny(allTasks);
                // The task is already complete here, so reading Result does not block.
                if (nextTask.Result)
                {
                    success++;
                }
                else
                {
                    fail++;
                }

                progress.Report((success, fail));
                allTasks.Remove(nextTask);
            }

            // The folder count is the input count, SourceFolders.Count(), whatever the outcome.
            // For example, 3 folders with 2 successes give "Обработано 3 папок" followed by 2
            // added and 1 error.
            return
                $"Обработано {SourceFolders.Count()} папок.\nДобавлено в БД {success} документов, ошибок обработки {fail}.";
        }

        /// <summary>
        /// Обработка документа в папке
        /// </summary>
        /// <param name="folder"> путь к папке </param>
        /// <returns> состояние обработки </returns>
        private bool FolderHandling(string folder)
        {
            var dirInfo = new DirectoryInfo(folder);
            var isZipFolder = false;

            try
            {
                // A folder in ZipFolder is listed recursively by GetFiles and later skips the
                // separate subfolder attachment pass, so its nested files are attached only once.
                if (ZipFolder != null)
                {
                    if (ZipFolder.Any(a => a == dirInfo.FullName))
                    {
                        isZipFolder = true;
                    }
                }

                // если пустая папка, то пропустить
                var filesInfo = GetFiles(dirInfo, isZipFolder);
                // An empty listing is turned into an exception so that it reaches the catch below.
                // There it becomes an ErrorInfo line and a false result.
                if (filesInfo.Count() == 0)
                    throw new Exception($"В папке {dirInfo.Name} отсутствуют файлы для загрузки.");

                // пробуем прочитать информацию о файлах в папке и получить связанные с этот поля для создания записи диадока
                DocInfo docInfo = null;
                // The metadata source depends on the scan type. TaxcomFiler and AstralEdo read
                // service-specific files, and every other type infers details from the listed
                // files.
                if (ScanDocumentTypeProp == ScanDocumentType.TaxcomFiler)
                {
                    docInfo = TasteTaxcom(dirInfo);
                }
                else if (ScanDocumentTypeProp == ScanDocumentType.AstralEdo)
                {
                    docInfo = TasteAstral(dirInfo);
                }
                else
                {
                    docInfo = ScanFilesHelper.TasteFiles(filesInfo, dirInfo);
                }


                // A DCInfo.b2l card is used only if it parses and carries an OrgId. When set, it
                // takes priority over every other source of row fields below.
                RecogDocInfo DCInfo = null;

                var dcinfoBin = Directory
                    .GetFiles(folder, "DCInfo.b2l")
                    .FirstOrDefault();

                if (!string.IsNullOrEmpty(dcinfoBin))
                {
                    var dcinfo = UploadFileHelper.GetDcInfob2lInfo(File.ReadAllBytes(dcinfoBin));

                    if (dcinfo.docInfo != null)
                    {
                        if (dcinfo.docInfo.OrgId != null)
                        {
                            DCInfo = dcinfo.docInfo;
                        }
                    }
                }

                // определим основные реквизиты документа
                var tryDocDate = DateTime.TryParse(docInfo.DocDate, out DateTime dateDoc);

                // A DocTypeId of 0 means the metadata gave no type, so the id is derived from the
                // DocType string instead.
                var docTypeId = docInfo.DocTypeId == 0 ? ParseDocType(docInfo) : docInfo.DocTypeId;
                // These three DocType values choose the GetSubjects path, which also fills an
                // empty DocName as type, number and date. For example, "УПД 15 01.02.2023".
                var nonformalized = docInfo.DocType == "УПД" || docInfo.DocType == "УКД" || docInfo.DocType == "Invoice";

                // определим субьектов документа
                int? sOrgId;
                int? sCounterId;
                ScanDocumentDirection sDirection;
                if (nonformalized)
                {
                    GetSubjects(docInfo, out sOrgId, out sCounterId, out sDirection);
                    if (string.IsNullOrEmpty(docInfo.DocName)) docInfo.DocName = $"{docInfo.DocType} {docInfo.DocNum} {docInfo.DocDate}";
                }
                else
                {
                    // Resolves the subjects with the same sender and receiver rule as GetSubjects,
                    // but leaves DocName unchanged.
                    sOrgId = GetMasterId(docInfo, out var boss);
                    sOrgId = sOrgId ?? OrgId;
                    var subject = boss == "sender" ? docInfo.Reciever : docInfo.Sender;
                    sCounterId = GetSubjectId(subject);
                    sDirection = boss == "sender" ? ScanDocumentDirection.Outbound : boss == "reciever" ? ScanDocumentDirection.Inbound : ScanDocumentDirection.None;
                }

                // если документ определен как декларация фнс или "расчет ежемесячных страховых взносов" pfr, то анализируем и в бд записываем необходимые поля
                var fileFns = filesInfo
                    .Where(w =>
                        Enumerable.Select(
                            FnsDocData.KndDocument.Values, s => s.Item2)
                        .Any(a => a != string.Empty && w.Name
                            .StartsWith(a) && !Constants.DigSignatureExtention
                            .Contains(w.Extension
                                .TrimStart(new char[] { '.' })
                                .ToLower())))
                    .FirstOrDefault();

                // The pension report file is matched by the prefix "ПФР_" together with the part
                // "_ЕФС-1_", again skipping signature files.
                var filePfr = filesInfo
                    .Where(w => w.Name.StartsWith("ПФР_") &&
                                w.Name.Contains("_ЕФС-1_") &&
                                !Constants.DigSignatureExtention.Contains(w.Extension.TrimStart(new char[] { '.' }).ToLower()))
                    .FirstOrDefault();


                // структура из данных по документам
                FnsDocData fnsDoc = null;
                PfrDocData pfrDoc = null;

                // A report file of the first kind takes precedence, so the second kind is parsed
                // only when the first is absent.
                if (fileFns != null)
                {
                    fnsDoc = XmlFnsPfrExtract.ParseFnsDoc(File.ReadAllBytes(fileFns.FullName));
                }
                else if (filePfr != null)
                {
                    pfrDoc = XmlFnsPfrExtract.ParsePfrDoc(File.ReadAllBytes(filePfr.FullName));
                }


                // MainDoc may be a full path (TasteFiles): its name follows the last separator of either kind.
                var bodyDoc = File.ReadAllBytes(filesInfo
                    .FirstOrDefault(f => f.Name == docInfo.MainDoc.Split('\\', '/').LastOrDefault()).FullName);
                // docName must match the FileInfo.Name of the main body. It becomes the hash
                // dictionary value, marks the root media file, and appears in duplicate errors.
                var docName = docInfo.MainDoc.Split(new[] { '\\', '/' }).LastOrDefault();

                // The card's MainFile replaces the main body only for the three non-formalised
                // types, and only when no report file was found. If the card names a file that is
                // not listed, the earlier body is kept.
                if (DCInfo != null && fileFns == null && filePfr == null && nonformalized)
                {
                    var dccard = filesInfo
                        .FirstOrDefault(f => f.Name == DCInfo.MainFile);
                    if (dccard != null)
                    {
                        docName = dccard?.Name;
                        bodyDoc = File.ReadAllBytes(dccard.FullName);
                    }
                }
                else if (fileFns != null)
                {
                    docName = fileFns.Name;
                    bodyDoc = File.ReadAllBytes(fileFns.FullName);
                }
                else if (filePfr != null)
                {
                    docName = filePfr.Name;
                    bodyDoc = File.ReadAllBytes(filePfr.FullName);
                }

                // запись в хранилище и регистрация в базе
                lock (MediaFactory.HashDictionary)
                {
                    //проверяем есть ли хеш у файла и добавляем в группу
                    var hashBody = Convert.ToBase64String(LoadScans.CreateHash(bodyDoc));
                    try
                    {
                        MediaFactory.HashDictionary?.Add(hashBody, docName);
                    }
                    catch (Exception)
                    {
                        throw new Exception($"Файл {docName} уже помещен в очередь загрузки в составе другого документа.");
                    }
                }

                // проверка на уже имеющийся тарник
                if (!LocalSettings.Instance.AllreadyLoadedInBase && LoadScans.AllreadyLoadedInBase(bodyDoc))
                    throw new Exception($"Файл {docName} уже был сохранен в БД в качестве главного файла документа.");

                // запись в бд
                ScanFlowRow scanFlowRow = null;
                // Row fields come from exactly one source, in this priority: the card, then a
                // report file with a non-empty Knd, then a pension report, then docInfo. A report
                // file without a Knd falls through to the docInfo branch.
                if (DCInfo != null)
                {
                    scanFlowRow = new ScanFlowRow
                    {
                        SignDate = null,
                        DocDate = DCInfo.DocDate,
                        DocNum = DCInfo.DocNumber,
                        CounteragentId = DCInfo.CounterId,
                        OrganizationId = DCInfo.OrgId,
                        LoadDate = DateTime.Now,
                        Name = DCInfo.DоcName,
                        Note = $"Загрузка документов из папок от {DateTime.Now:dd.MM.yyyy}",
                        ScanType = (byte)(ScanDocumentTypeProp == ScanDocumentType.ScanDocument ? 0 : 1),
                        DocTypeId = DCInfo.DocTypeId,
                        Direction = DCInfo.Direction
                    };
                    
                }
                else if (fnsDoc != null && !string.IsNullOrEmpty(fnsDoc.Knd))
                {
                    var tryFnsDate = DateTime.TryParse(fnsDoc.DocDate, out DateTime fnsDate);
                    var fnsTypeId = DocTypeList.FirstOrDefault(f => f.Name == "Отчетность в ФНС РФ")?.Id;
                    // The counterparty is looked up by subject name. If that subject is not found,
                    // the constructor's CounterAgentId is used instead, which may itself be null.
                    var fnsSubject = new SubjectFactory().GetSubjectRowByName("ФНС РФ");

                    scanFlowRow = new ScanFlowRow
                    {
                        OrganizationId = OrgId,
                        CounteragentId = fnsSubject != null ? fnsSubject.Id : CounterAgentId,
                        Direction = ScanDocumentDirection.Outbound,
                        DocDate = tryFnsDate ? fnsDate : DateTime.Now,
                        Name = fnsDoc.DocName,
                        DocTypeId = fnsTypeId ?? GeneralDocumentTypeFactory.GetSpecificTypeId("1"),
                        LoadDate = DateTime.Now,
                        Note = $"Загрузка документов из папок от {DateTime.Now:dd.MM.yyyy}",
                        ScanType = 1
                    };
                }
                else if (pfrDoc != null)
                {
                    var pfrTypeId = DocTypeList.FirstOrDefault(f => f.Name == "Отчетность в СФР")?.Id;
                    var pfrSubject = new SubjectFactory().GetSubjectRowByName("СФР");

                    scanFlowRow = new ScanFlowRow
                    {
                        OrganizationId = OrgId,
                        CounteragentId = pfrSubject != null ? pfrSubject.Id : CounterAgentId,
                        Direction = ScanDocumentDirection.Outbound,
                        DocDate = pfrDoc.DocDate ?? DateTime.Today,
                        Name = pfrDoc.DocName,
                        DocTypeId = pfrTypeId ?? GeneralDocumentTypeFactory.GetSpecificTypeId("1"),
                        LoadDate = DateTime.Now,
                        Note = $"Загрузка документов из папок от {DateTime.Now:dd.MM.yyyy}",
                        ScanType = 1
                    };
                }
                else
                {
                    scanFlowRow = new ScanFlowRow
                    {
                        SignDate = null,
                        DocDate = tryDocDate ? dateDoc : DateTime.Now,
                        DocNum = docInfo.DocNum,
                        CounteragentId = sCounterId ?? CounterAgentId,
                        OrganizationId = OrgId,
                        LoadDate = DateTime.Now,
                        Name = !string.IsNullOrEmpty(docInfo.DocName)
                            ? docInfo.DocName
                            : docInfo.MainDoc.Split(new[] { '\\', '/' }).LastOrDefault(),
                        Note = $"Загрузка документов из папок от {DateTime.Now:dd.MM.yyyy}",
                        ScanType = (byte)(ScanDocumentTypeProp == ScanDocumentType.ScanDocument ? 0 : 1),
                        DocTypeId = docTypeId,
                        Direction = sDirection
                    };
                }

                // регистрация
                long documentId = new ScanFlowFactory().SetScanFlow(scanFlowRow);
                // A non-positive id ends the folder as a failure without an ErrorInfo line, and no
                // media is written.
                if (documentId <= 0) return false;

                // запись файлов поторения в хранилище
                foreach (var curFile in filesInfo)
                {
                    // A lone file is always treated as the root document, even when its name
                    // differs from docName. Only root files get the SHA-256 metadata and, when
                    // enabled, text recognition.
                    var isDoc = docName == curFile.Name || filesInfo.Count() == 1;
                    var bytes = FileHelper.GetAllBytes(curFile.FullName);

                    if (isDoc)
                    {
                        WriteHashToBase(bytes, documentId);
                    }

                    var innerText = isDoc && LocalSettings.Instance.RecognizeBmpText
                        ? TextReader.InnerTextClass.GetInnerText(bytes, curFile.Extension)
                        : null;

                    MediaRow docsFileInfo = new MediaRow
                    {
                        FileName = curFile.Name.Replace("?\\", string.Empty),
                        ContentType = curFile.Extension,
                        Stream = bytes,
                        Guid = Guid.NewGuid(),
                        DocRoot = isDoc,
                        InnerText = innerText
                    };

                    new ScanFlowFactory().CreateScanFlowMedia(documentId, docsFileInfo);
                }

                // This pass attaches every file from all nested subfolders for the remaining scan
                // types. The other types are excluded because GetFiles already included their
                // subfolder files in the loop above.
                if (ScanDocumentTypeProp != ScanDocumentType.TaxcomFiler &&
                    ScanDocumentTypeProp != ScanDocumentType.AstralEdo &&
                    !isZipFolder)
                {
                    foreach (var childDir in dirInfo.GetDirectories("*", SearchOption.AllDirectories))
                    {   
                        var files = childDir.GetFiles();
                        foreach (var file in files)
                        {
                            MediaRow docsFileInfo = new MediaRow
                            {
                                FileName = file.FullName.Replace("?\\", string.Empty).Replace(dirInfo.FullName, string.Empty),
                                ContentType = file.Extension,
                                Stream = File.ReadAllBytes(file.FullName),
                                Guid = Guid.NewGuid(),
                                DocRoot = false,
                            };

                            new ScanFlowFactory().CreateScanFlowMedia(documentId, docsFileInfo);
                        }
                    }
                }

                // записываем в журнал
                lock (ErrorInfo)
                {
                    // The success line is written only after every media file is attached. An
                    // exception during attachment leaves the registered row in place but reports
                    // the folder as failed.
                    ErrorInfo.Add($"Документ \"{scanFlowRow.Name}\" сохранен в хранилище данных.");
                }

                return true;
            }
            catch (Exception ex)
            {
                // Every failure in the steps above ends here: empty folders, duplicate hashes,
                // bodies already stored, and parse or IO errors. Each one is logged and recorded
                // with the folder name.
                _logger.Error(ex);
                lock (ErrorInfo)
                {
                    ErrorInfo.Add($"Ошибка при обработке файлов в папке {dirInfo.Name}: {ex.Message}");
                }
                return false;
            }
        }

        /// <summary>
        /// Loads a single file as its own document through LoadScans.DossierHandling. It uses the
        /// document type whose alias is "31", the ScanDocument type and no direction, and copies
        /// the loader's log into ErrorInfo.
        /// </summary>
        private bool ScanFileHandling(string file)
        {
            try
            {
                // The type list is fetched again on each call, not taken from DocTypeList.
                var docTypeId = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList()
                    .FirstOrDefault(f => f.Alias == "31").Id;

                var loader = new LoadScans();
                var result = loader.DossierHandling(
                    null,
                    file,
                    OrgId,
                    CounterAgentId,
                    ScanDocumentType.ScanDocument,
                    docTypeId,
                    ScanDocumentDirection.None);

                lock (ErrorInfo)
                {
                    ErrorInfo.Add(loader.Logg.ToString());
                }

                // The result is whatever DossierHandling returns. An exception is logged, its
                // message goes to ErrorInfo, and the result is false.
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                lock (ErrorInfo)
                {
                    ErrorInfo.Add(ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// Загрузка всех сканов документов
        /// </summary>
        /// <param name="progress"> Отправка информации о прогрессе выполнения </param>
        /// <returns> Результат загрузки </returns>
        internal async Task<string> LoadingAllScanAsync(IProgress<(int success, int fail)> progress)
        {
            var success = 0;
            var fail = 0;

            // ErrorInfo and Logg are replaced before the tasks start, so an earlier run's messages
            // are dropped.
            ErrorInfo = new List<string>();

            var allTasks = new List<Task<bool>>();
            Logg = new StringBuilder();

            foreach (var folder in SourceFolders)
            {
                // GetFiles is called without the zip flag, so only top-level files are taken for
                // non-service scan types, after excluding the archive and other unwanted
                // extensions. Each file becomes its own task.
                var files = GetFiles(new DirectoryInfo(folder));
                foreach (var file in files)
                {
                    allTasks.Add(
                        Task.Run(
                            () =>
                            {
                                return ScanFileHandling(file.FullName);
                            }));
                }
            }

            while (allTasks.Any())
            {
                // выполнение потоков
                var nextTask = await Task.WhenAny(allTasks);
                if (nextTask.Result)
                {
                    success++;
                }
                else
                {
                    fail++;
                }

                progress.Report((success, fail));
                allTasks.Remove(nextTask);
            }

            // The success and failure counts here are per file, while the first number is still
            // the number of folders.
            return
                $"Обработано {SourceFolders.Count()} папок.\nДобавлено в БД {success} документов, ошибок обработки {fail}.";
        }

        /// <summary>
        /// Stores the document's SHA-256 hash as a metadata value with alias "Sha256Hash". The
        /// 32-byte hash is saved as a 44-character Base64 string.
        /// </summary>
        private void WriteHashToBase(byte[] bytes, long id)
        {
            SHA256 hashString = SHA256.Create();
            byte[] _hash = null;

            _hash = FileHelper.ComputeHash(bytes, hashString);

            var metadata = new List<DocFlowMetadataRow>();

            metadata.Add(new DocFlowMetadataRow
            {
                FlowDocId = id,
                Alias = "Sha256Hash",
                Value = Convert.ToBase64String(_hash)
            });

            new DocFlowMetadataFactory().SetDocValues(metadata);
        }

        /// <summary>
        /// Определяем субьекты документа
        /// </summary>
        /// <param name="docInfo"> объект с информацией о документе </param>
        /// <param name="orgId"> выходной параметр Id организации текущего пользователя </param>
        /// <param name="counterId"> выходной параметр Id контрагента </param>
        /// <param name="direction"> выходной параметр направления документа </param>
        private void GetSubjects(DocInfo docInfo, out int? orgId, out int? counterId, out ScanDocumentDirection direction)
        {
            // The owner is whichever master subject matches the sender's INN, otherwise the
            // receiver's INN. With no match, orgId falls back to OrgId.
            var tryOrg = GetMasterId(docInfo, out string boss);
            orgId = tryOrg ?? OrgId;

            // The counterparty is the party that is not the owner. With no owner match, boss is
            // empty, so the sender is taken as counterparty and the direction is None.
            var subject = boss == "sender" ? docInfo.Reciever : docInfo.Sender;
            counterId = GetSubjectId(subject);
            direction = boss == "sender" ? ScanDocumentDirection.Outbound : boss == "reciever" ? ScanDocumentDirection.Inbound : ScanDocumentDirection.None;
        }

        /// <summary>
        /// Получаем файлы из папки
        /// </summary>
        /// <param name="dirInfo"> Информация о папке </param>
        /// <returns> Массив файлов </returns>
        private FileInfo[] GetFiles(DirectoryInfo dirInfo, bool isZipFolder = false)
        {
            // For TaxcomFiler, the order is: top-level files, then the MainDocument subfolder,
            // then the other direct subfolders. Only one level of nesting is read, and no
            // extensions are filtered.
            if (ScanDocumentTypeProp == ScanDocumentType.TaxcomFiler)
            {
                var files = dirInfo.GetFiles();

                var dirs = dirInfo.GetDirectories("*", SearchOption.TopDirectoryOnly);

                var mainDoc = dirs.FirstOrDefault(f => f.Name == "MainDocument");
                if (mainDoc != null) files = files.Concat(mainDoc.GetFiles()).ToArray();

                foreach (var dir in dirs.Where(w => w.Name != "MainDocument"))
                {
                    files = files.Concat(dir.GetFiles()).ToArray();
                }

                return files;
            }
            else if (ScanDocumentTypeProp == ScanDocumentType.AstralEdo)
            {
                // For AstralEdo, only direct subfolders are read, and top-level files are ignored.
                // Folders named "письмо" or "упд", in any letter case, are listed first, and all
                // other folders follow.
                var dirs = dirInfo.GetDirectories("*", SearchOption.TopDirectoryOnly);

                string[] markers = new string[2] { "письмо", "упд" };

                var files = new FileInfo[0];

                dirs.Where(w => markers.Any(a => a == w.Name.ToLower())).ToList().ForEach(fe =>
                files = files.Concat(fe.GetFiles()).ToArray());

                dirs.Where(w => !markers.Any(a => a == w.Name.ToLower())).ToList().ForEach(fe =>
                files = files.Concat(fe.GetFiles()).ToArray());


                return files;
            }
            else
            {
                // если тип не установлен, то обрабатываем в штатном порядке
                return dirInfo.GetFiles("*", isZipFolder ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                    .Where(w => !WrongFileExtentions().Contains(w.Extension.TrimStart(new char[] { '.' }).ToLower()))
                    .ToArray();
            }

        }

        /// <summary>
        /// Вытаскиваем Id субъекта документа
        /// </summary>
        /// <param name="subject"> Субьект документа </param>
        /// <returns> Id субъекта </returns>
        private int? GetSubjectId(DocInfo.Org subject)
        {
            // A subject is looked up only when it has a non-empty INN that passes
            // Utilities.CheckInn. Otherwise the result is null and callers fall back to
            // CounterAgentId.
            if (!string.IsNullOrEmpty(subject.Inn) && Utilities.CheckInn(subject.Inn))
            {
                var model = new SubjectRow { Inn = subject.Inn, Kpp = subject.Kpp, FullName = subject.Name, ShortName = subject.Name };

                // The notifier flag passed to GetSubject is true only when the subject has a name.
                var addNotifier = !string.IsNullOrEmpty(subject.Name);

                return new SubjectFactory().GetSubject(model, addNotifier);
            }
            else
                return null;
        }

        /// <summary>
        /// Вытаскиваем Id организации текущего пользователя
        /// </summary>
        /// <param name="docInfo"> Данные о документе </param>
        /// <returns> org Id </returns>
        private int? GetMasterId(DocInfo docInfo, out string boss)
        {
            // Reads the master subject list on every call. A sender match is checked first, so
            // when both parties are master subjects, the sender is the owner.
            var master = new SubjectFactory().GetMasterSubjectList();
            boss = string.Empty;
            var id = master.FirstOrDefault(f => f.Inn == docInfo.Sender.Inn);

            if (id == null)
            {
                id = master.FirstOrDefault(f => f.Inn == docInfo.Reciever.Inn);
                if (id != null) boss = "reciever";
            }
            else
            {
                boss = "sender";
            }

            // The id is null, and boss stays empty, when neither INN is in the master list.
            return id?.Id;
        }

        /// <summary>
        /// Парсинг типа документа
        /// </summary>
        /// <param name="docInfo"> Информация о документе </param>
        /// <returns> Тип документа </returns>
        private int ParseDocType(DocInfo docInfo)
        {
            // Maps the DocType string to a type alias, and any string not listed gets alias 31.
            // For example, "УКД" gives alias 22, and the id of the type with Alias "22" is
            // returned.
            int alias = 0;
            if (docInfo.DocType == "Nonformalized")
            {
                alias = 1;
            }
            else if (docInfo.DocType == "УПД")
            {
                alias = 20;
            }
            else if (docInfo.DocType == "УКД")
            {
                alias = 22;
            }
            else if (docInfo.DocType == "Invoice")
            {
                alias = 2;
            }
            else
            {
                alias = 31;
            }

            return new GeneralDocumentTypeFactory().FetchGeneralDocTypeList()
                .FirstOrDefault(f => f.Alias == alias.ToString()).Id;
        }

        /// <summary>
        /// парсим документы с сервиса Taxcom
        /// </summary>
        /// <param name="dir"> информация о папке с документами </param>
        /// <returns> структура DocInfo </returns>
        private DocInfo TasteTaxcom(DirectoryInfo dir)
        {
            // Each parse below has its own try block, and exceptions are swallowed. A missing or
            // broken meta.xml or card.xml leaves the related DocInfo fields unset instead of
            // failing the folder.
            var docInfo = new DocInfo();

            try
            {
                XNamespace ns = "http://api-invoice.taxcom.ru/meta";
                XName[] transactionCode = new XName[] { "Invoice", "MainDocument" };

                // meta.xml must sit directly in the folder. The first element whose
                // TransactionCode attribute is "Invoice" or "MainDocument" describes the main
                // document.
                var meta = XDocument.Load(dir.FullName + "\\meta.xml");

                var doc = meta.Root.Descendants()
                    .FirstOrDefault(f => transactionCode.Contains((XName)f.Attribute("TransactionCode")?.Value));

                // The main image path is stored with backslashes, which FolderHandling then splits
                // to get the bare file name.
                docInfo.MainDoc = doc?.Element(ns + "Files")?.Element(ns + "MainImage")?.Attribute("Path")?.Value?.Replace("/", "\\");
                docInfo.DocType = doc?.Attribute("ReglamentCode")?.Value;
            }
            catch (Exception)
            {
            }

            try
            {
                XNamespace ns = "http://api-invoice.taxcom.ru/card";

                // card.xml may be at any depth below the folder, and the first match supplies the
                // parties and the document number and date.
                var cardFile = Directory.GetFiles(dir.FullName, "card.xml", SearchOption.AllDirectories).FirstOrDefault();
                var card = XDocument.Load(cardFile);

                var sendAb = card.Root.Element(ns + "Sender")?.Element(ns + "Abonent");
                var recAb = card.Root.Element(ns + "Receiver")?.Element(ns + "Abonent");

                docInfo.Sender.Inn = sendAb?.Attribute("Inn")?.Value;
                docInfo.Sender.Kpp = sendAb?.Attribute("Kpp")?.Value;
                docInfo.Sender.Name = sendAb?.Attribute("Name")?.Value;

                docInfo.Reciever.Inn = recAb?.Attribute("Inn")?.Value;
                docInfo.Reciever.Kpp = recAb?.Attribute("Kpp")?.Value;
                docInfo.Reciever.Name = recAb?.Attribute("Name")?.Value;

                var addParams = card.Root.Element(ns + "Description")
                    ?.Element(ns + "AdditionalData")
                    ?.Elements(ns + "AdditionalParameter");

                // The number comes from the first AdditionalParameter with an attribute value
                // equal to "Номер". The date comes from the first one with any attribute value
                // starting with "Дата".
                docInfo.DocNum = addParams?
                    .FirstOrDefault(f => f.Attributes().Any(a => a.Value == "Номер"))
                    ?.Attribute("Value").Value;

                docInfo.DocDate = addParams?
                    .FirstOrDefault(f => f.Attributes().Any(a => a.Value.StartsWith("Дата")))
                    ?.Attribute("Value").Value;

                // укд упд не содержат даты и номера документа, поэтому берем из файла
                if (string.IsNullOrEmpty(docInfo.DocDate) || string.IsNullOrEmpty(docInfo.DocNum)) 
                {
                    try
                    {
                        // The main document is read from the folder that holds card.xml, using the
                        // last backslash-separated part of MainDoc. The date, number and name it
                        // yields replace both values, even if only one was missing.
                        var xmlInfo = ScanFilesHelper.TasteSingleXmlFile(new FileInfo(Path.Combine(
                            new FileInfo(cardFile).DirectoryName,
                            docInfo.MainDoc.Split(new char[] { '\\' }).LastOrDefault())));
                        docInfo.DocDate = xmlInfo.DocDate;
                        docInfo.DocNum = xmlInfo.DocNum;
                        docInfo.DocName = xmlInfo.DocName;
                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception)
            {
            }

            return docInfo;
        }

        /// <summary>
        /// Парсинг документов с сервиса Астрал
        /// </summary>
        /// <param name="dir"> Информация о папке с документами</param>
        /// <returns> структура DocInfo </returns>
        private DocInfo TasteAstral(DirectoryInfo dir)
        {
            var docInfo = new DocInfo();

            string[] markers = new string[2] { "письмо", "упд" };

            // Only direct subfolders named "письмо" or "упд", in any letter case, are read here.
            // Other subfolders are ignored for metadata, although GetFiles still lists their
            // files.
            var dirs = dir.GetDirectories("*", SearchOption.TopDirectoryOnly)
                    .Where(w => markers.Any(a => a == w.Name.ToLower()));

            foreach (var dirr in dirs)
            {
                // The "упд" folder's first XML file replaces the whole DocInfo, including both
                // parties. The "письмо" branch only overwrites single fields, so when both folders
                // exist the result depends on which one is enumerated last.
                if (dirr.Name.ToLower() == markers[1])
                {
                    var xmlFile = dirr.GetFiles("*.xml").FirstOrDefault();
                    var xmlInfo = XmlExtract.GetXmlAttribute(xmlFile.FullName);
                    if (xmlInfo != null)
                    {
                        docInfo = new DocInfo
                        {
                            DocDate = xmlInfo.DocDate,
                            DocNum = xmlInfo.DocNum,
                            MainDoc = xmlFile.Name,
                            DocType = xmlInfo.DocType == XmlDocType.Upd ? "УПД" : xmlInfo.DocType == XmlDocType.Ukd ? "УКД" : xmlInfo.DocType == XmlDocType.Act ? "АКТ" : xmlInfo.DocType == XmlDocType.Torg12 ? "ТОРГ12" : string.Empty,
                            Sender = new DocInfo.Org
                            {
                                Name = xmlInfo.OrgName,
                                Inn = xmlInfo.OrgInn,
                                Kpp = xmlInfo.OrgKpp,
                            },
                            Reciever = new DocInfo.Org
                            {
                                Name = xmlInfo.CounterName,
                                Inn = xmlInfo.CounterInn,
                                Kpp = xmlInfo.CounterKpp,
                            },
                        };
                    }
                }
                else if (dirr.Name.ToLower() == markers[0])
                {
                    var fileList = dirr.GetFiles();

                    // Every qualifying file overwrites MainDoc, so the last one in enumeration
                    // order wins. Files skipped here are those with unwanted extensions, signature
                    // extensions, or names containing "печ.форма".
                    foreach (var file in fileList)
                    {
                        var fileExt = file.Extension.TrimStart(new char[] { '.' });

                        if (!WrongFileExtentions().Contains(fileExt) &&
                            !Constants.DigSignatureExtention.Contains(fileExt) &&
                            !file.Name.ToLower().Contains("печ.форма"))
                        {
                            docInfo.MainDoc = file.Name;

                            // Text extraction runs only when ExtractDocumentInfo is on. Date, type
                            // and number are overwritten only when the parser returns a type or a
                            // date, and each field only when its own value is not null.
                            if (LocalSettings.Instance.ExtractDocumentInfo)
                            {
                                var innerText = TextReader.InnerTextClass.GetInnerText(file);
                                var docData = UploadFileHelper.DocumentInfo(0L, innerText);
                                if (docData.DocTypeId != null || docData.DocDate != null)
                                {
                                    docInfo.DocDate = docData.DocDate != null ? docData.DocDate.Value.ToString("dd.MM.yyyy") : docInfo.DocDate;
                                    docInfo.DocTypeId = docData.DocTypeId != null ? docData.DocTypeId.Value : docInfo.DocTypeId;
                                    docInfo.DocNum = docData.DocNumber != null ? docData.DocNumber : docInfo.DocNum;
                                }

                                // The first INN/KPP pair found in the text becomes the sender, and
                                // the second becomes the receiver. Any further pairs are ignored.
                                var innKpp = TextMatchHelper.GetInnKppList(innerText);
                                if (innKpp.Count > 0)
                                {
                                    docInfo.Sender.Inn = innKpp.ElementAtOrDefault(0).Item1;
                                    docInfo.Sender.Kpp = innKpp.ElementAtOrDefault(0).Item2;
                                }

                                if (innKpp.Count > 1)
                                {
                                    docInfo.Reciever.Inn = innKpp.ElementAtOrDefault(1).Item1;
                                    docInfo.Reciever.Kpp = innKpp.ElementAtOrDefault(1).Item2;
                                }
                            }
                        }
                    }
                }
            }

            return docInfo;
        }

        /// <summary>
        /// Lists the extensions that are never loaded as document files: the four archive types
        /// plus Constants.WellarenExtention. They are written without a leading dot and in
        /// lowercase, so callers must normalise extensions the same way.
        /// </summary>
        public static string[] WrongFileExtentions()
        {
            return new string[] { "zip", "bin", "7z", "rar" }.Concat(Constants.WellarenExtention).ToArray();
        }
    }
}
