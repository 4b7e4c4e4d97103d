/*
 * Batch-loads scanned paper documents from disk (or from byte arrays) into the scan-flow storage,
 * reporting per-file progress and collecting a user-facing text log. There are two paths.
 * FileHandling attaches files as media to the existing Dossier given to the constructor.
 * DossierHandling creates a new scan-flow document per file, after an optional duplicate check by
 * SHA-256 hash. The async loaders start one Task.Run per file and await them all, so the handlers
 * run concurrently and share Logg and DictFiles under _syncRoot. Every handler catches its own
 * exceptions inside its try block and reports failure as false, so one bad file does not stop the
 * batch.
 */
using NLog;
using RENBERIO.QuasaNex.CryptoProArchive;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Core;
using QuasaNex.Domain;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Forms.DossierForms;
using QuasaNex.Forms.DossierForms.Upload;
using QuasaNex.UserActivity;
using QuasaNex.UserActivity.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace QuasaNex.Load
{
   /// <summary>
   /// Класс для упрощения процедуры пакетной загрузки скан копий бумажных документов
   /// </summary>
   public class LoadScans
   {
      /// <summary>
      /// NLog logger for the technical protocol; the user-facing messages go to Logg through
      /// WriteLog.
      /// </summary>
      internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
      /// <summary>
      /// Guards Logg and DictFiles, which are written from parallel handler tasks.
      /// </summary>
      private readonly object _syncRoot = new object();
      /// <summary>
      /// Id созданного в результате обработки файлов пакета.
      /// </summary>
      public long DossierId { get; private set; }
      public int Counter { get; private set; }
      /// <summary>
      /// Text log collected by WriteLog; the async loaders replace it with a fresh builder at the
      /// start of each batch.
      /// </summary>
      public StringBuilder Logg { get; set; }
      /// <summary>
      /// Maps the id returned by SetScanFlow to the source file, filled only by successful
      /// DossierHandling calls.
      /// </summary>
      public Dictionary<long, FileInfo> DictFiles { get; set; } = new Dictionary<long, FileInfo>();
      /// <summary>
      /// Target document for FileHandling, which reads its Id and RootFolder; only the one-argument
      /// constructor assigns it.
      /// </summary>
      public ScanFlowRow Dossier { get; }
      private int? CounterId { get; }
      private int masterId;
      private object p;

      public LoadScans()
      {
      }

      public LoadScans(ScanFlowRow dossier)
      {
         Dossier = dossier;
      }

      /// <summary>
      /// Synchronous single-file attach to Dossier without progress reporting; the log text is
      /// returned but not reset, so it also holds entries from earlier calls on this instance.
      /// </summary>
      public string LoadingLonely(string file, bool isRoot)
      {
         if (DictFiles == null)
            DictFiles = new Dictionary<long, FileInfo>();
         FileHandling(null, file, isRoot);
         return Logg?.ToString() ?? string.Empty;
      }

      /// <summary>
      /// Attaches several files to Dossier in parallel, with IsMaster passed as the root flag;
      /// individual results are not counted, only the log is returned.
      /// </summary>
      public async Task<string> LoadingOneDocAsync(IProgress<UploadFileProgress> prog, List<FileToLoad> files)
      {
         DictFiles = new Dictionary<long, FileInfo>();
         var allTasks = new List<Task<bool>>();
         Logg = new StringBuilder();
         foreach (var item in files)
            allTasks.Add(Task.Run(() => FileHandling(prog, item.FullPath, item.IsMaster)));

         // Drains the task list with WhenAny until every file has finished; completion order does
         // not matter.
         while (allTasks.Any())
         {
            var finishedTask = await Task.WhenAny(allTasks);
            allTasks.Remove(finishedTask);
         }
         return Logg.ToString();
      }

      /// <summary>
      /// Creates one new document per file in parallel and returns the log plus the number of files
      /// that saved successfully.
      /// </summary>
      public async Task<(string log, int success)> LoadingAsync(IProgress<UploadFileProgress> prog, List<FileToLoad> files, int masterId, int? counterAgentId, ScanDocumentType scanType, int docTypeId, ScanDocumentDirection scanDirection, int? depId = null)
      {
         DictFiles = new Dictionary<long, FileInfo>();
         var allTasks = new List<Task<bool>>();
         Logg = new StringBuilder();
         var success = 0;

         foreach (var item in files)
            allTasks.Add(Task.Run(() => DossierHandling(prog, item.FullPath, masterId, counterAgentId, scanType, docTypeId, scanDirection, depId)));

         while (allTasks.Any())
         {
            var finishedTask = await Task.WhenAny(allTasks);
            // Result does not block here because WhenAny returned an already completed task; each
            // true adds one to the success count.
            if (finishedTask.Result)
               success++;
            allTasks.Remove(finishedTask);
         }
         return (Logg.ToString(), success);
      }

      /// <summary>
      /// Reads a file from disk and stores it as a media item of Dossier, optionally with extracted
      /// text and, for root files, a SHA-256 metadata entry; returns true only when the storage
      /// call returns a positive id.
      /// </summary>
      public bool FileHandling(IProgress<UploadFileProgress> prog, string file, bool isRoot = true)
      {
         _logger.Info($"Файл {file}");
         try
         {
            // Paths longer than 251 characters get the extended-length prefix; its leftover "?\"
            // is stripped from the stored name below.
            if (file.Length > 251)
               file = @"\\?\" + file;
            var info = new FileInfo(file);

            // FileMaxSize is read as megabytes, defaulting to 10 when the setting is empty.
            decimal maxSize = string.IsNullOrEmpty(LocalSettings.GetValue("FileMaxSize")) ? 10 : Convert.ToDecimal(LocalSettings.GetValue("FileMaxSize"));

            // Integer division truncates: 15 728 640 bytes gives 15 > 10 and is rejected, while 11
            // 000 000 bytes gives 10 and passes.
            if ((info.Length / 1048576) > maxSize)
            {
               WriteLog($"Размер {info.Length} файла \"{info.Name}\" превышает максимальное значение {maxSize}, установленное в настройках.");
               if (prog != null)
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Не загружен: слишком большой объем файла" });
               return false;
            }

            string fileName = info.Name;
            // Builds a name relative to RootFolder, e.g. root "C:\Scans" and file
            // "C:\Scans\Sub\a.pdf" give "Sub\a.pdf"; with "None" only the last folder is kept, and
            // files directly in the root keep their bare name.
            if (!string.IsNullOrEmpty(Dossier.RootFolder) && Dossier.RootFolder != info.DirectoryName)
            {
               if (Dossier.RootFolder == "None")
               {
                  fileName = info.DirectoryName.Split('\\').LastOrDefault() + @"\" + fileName;
               }
               else
               {
                  fileName = info.DirectoryName.Replace(Dossier.RootFolder, string.Empty).Trim('\\') + @"\" + fileName;
               }
            }

            MediaRow file1 = new MediaRow
            {
               FileName = fileName.Replace(@"?\", string.Empty).Trim('\\'),
               ContentType = info.Extension,
               Stream = File.ReadAllBytes(info.FullName),
               Guid = Guid.NewGuid(),
               DocRoot = isRoot
            };

            if (prog != null)
            {
               prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Извлечение текста" });
            }

            // Text extraction runs only when enabled; an empty result only adds a warning and the
            // file is still saved.
            if (LocalSettings.Instance.RecognizeBmpText)
            {
               var bytes = File.ReadAllBytes(info.FullName);

               file1.InnerText = TextReader.InnerTextClass.GetInnerText(info);
               if (string.IsNullOrEmpty(file1.InnerText))
                  WriteLog($"Предупреждение. Не удалось записать текстовое содержимое загружаемого файла {info.Name}.");
            }

            if (prog != null)
            {
               prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Сохранение в БД" });
            }

            // A positive return value is taken as success; zero or less means the media row was
            // not stored.
            long dossierId = new ScanFlowFactory().CreateScanFlowMedia(Dossier.Id, file1);
            // The hash metadata is written against Dossier.Id and only for root files, which is
            // what the duplicate check in AllreadyLoadedInBase looks up.
            if (dossierId > 0 && isRoot)
            {
               SHA256 sha256 = SHA256.Create();
               byte[] hashBase64 = null;


               hashBase64 = Core.Helpers.FileHelper.ComputeHash(info, sha256);


               List<DocFlowMetadataRow> listMeta = new List<DocFlowMetadataRow>
               {
                  new DocFlowMetadataRow
                                {
                                    FlowDocId = Dossier.Id,
                                    Alias = "Sha256Hash",
                                    Value = Convert.ToBase64String(hashBase64),
                                }
               };
               new DocFlowMetadataFactory().SetDocValues(listMeta);
            }

            // Set whenever the method gets this far without an exception, even if saving failed.
            DossierId = Dossier.Id;

            if (dossierId > 0)
            {
               if (prog != null)
               {
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Сохранен в БД" });
               }
               WriteLog($"Файл \"{info.Name}\" сохранен в хранилище данных.");
            }
            else
            {
               if (prog != null)
               {
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Не удалось сохранить в БД" });
               }
               WriteLog($"Не удалось записать файл \"{info.Name}\" в хранилище данных. Смотрите протокол выполнения программы.");

            }
            return dossierId > 0;
         }
         catch (Exception ex)
         {
            _logger.Error(ex);
            return false;
         }
      }

      /// <summary>
      /// Byte-array variant for content already in memory: same size limit and optional text
      /// extraction, but no progress reports, no relative-name logic and no hash metadata.
      /// </summary>
      public bool FileHandling(string fileName, byte[] bytes, bool isRoot = true)
      {
         _logger.Info($"Файл {fileName}");
         try
         {
            FileInfo info = new FileInfo(fileName);

            decimal maxSize = string.IsNullOrEmpty(LocalSettings.GetValue("FileMaxSize")) ? 10 : Convert.ToDecimal(LocalSettings.GetValue("FileMaxSize"));
            // Same megabyte limit as the disk variant, measured on the supplied bytes; the name is
            // used only for its extension and display.
            if ((bytes.Length / 1048576) > maxSize)
            {
               var er = $"Размер {bytes.Length} файла \"{info.Name}\" превышает максимальное значение {maxSize}, установленное в настройках.";
               WriteLog(er);
               _logger.Error(er);
               return false;
            }

            MediaRow file = new MediaRow()
            {
               FileName = fileName.Replace(@"?\", string.Empty),
               ContentType = info.Extension,
               Stream = bytes,
               Guid = Guid.NewGuid(),
               DocRoot = isRoot
            };

            if (LocalSettings.Instance.RecognizeBmpText)
            {
               file.InnerText = TextReader.InnerTextClass.GetInnerText(bytes, info.Extension);
               if (string.IsNullOrEmpty(file.InnerText))
                  WriteLog($"Предупреждение. Не удалось записать текстовое содержимое загружаемого файла {info.Name}.");
            }

            long dossierId = new ScanFlowFactory().CreateScanFlowMedia(Dossier.Id, file);
            if (dossierId > 0)
               WriteLog($"Файл \"{info.Name}\" сохранен в хранилище данных.");
            else
               WriteLog($"Не удалось записать файл \"{info.Name}\" в хранилище данных. Смотрите протокол выполнения программы.");
            return dossierId > 0;
         }
         catch (Exception ex)
         {
            _logger.Error(ex);
            return false;
         }
      }

      /// <summary>
      /// Creates a separate scan-flow document for one file, with the given organization,
      /// counteragent, type, direction and department, and stores its hash for later duplicate
      /// detection.
      /// </summary>
      public bool DossierHandling(IProgress<UploadFileProgress> prog, string file, int orgId, int? counterAgentId, ScanDocumentType scanType, int docTypeId, ScanDocumentDirection scanDirection, int? depId = null)
      {
         // The prefix and FileInfo are built before the try block, so errors at this point are not
         // handled by the catch below.
         if (file.Length > 251)
            file = @"\\?\" + file;
         FileInfo fileInfo = new FileInfo(file);
         _logger.Info($"Документ {fileInfo.Name}");
         try
         {
            decimal maxSize = string.IsNullOrEmpty(LocalSettings.GetValue("FileMaxSize")) ? 10 : Convert.ToDecimal(LocalSettings.GetValue("FileMaxSize"));
            if ((fileInfo.Length / 1048576) > maxSize)
            {
               WriteLog($"Размер {fileInfo.Length} файла \"{fileInfo.Name}\" превышает максимальное значение {maxSize}, установленное в настройках.");
               if (prog != null)
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Не загружен: слишком большой объем файла" });
               return false;
            }
            var bytes = File.ReadAllBytes(fileInfo.FullName);
            // When the AllreadyLoadedInBase setting is off, an identical stored hash rejects the
            // file; the exception is turned into a log entry by the catch below.
            if (!LocalSettings.Instance.AllreadyLoadedInBase && AllreadyLoadedInBase(bytes))
               throw new Exception($"Файл {fileInfo.Name} уже был сохранен в БД в качестве главного файла документа.");

            // The file's last write time serves as the document date unless text extraction later
            // finds one.
            ScanFlowRow doc = new ScanFlowRow()
            {
               SignDate = null,
               DocDate = fileInfo.LastWriteTime,
               CounteragentId = counterAgentId,
               OrganizationId = orgId,
               FileCount = 1,
               LoadDate = DateTime.Now,
               Name = fileInfo.Name,
               Note = $"Пакетная загрузка от {DateTime.Now.ToString("dd.MM.yyyy")}",
               ScanType = (byte)scanType,
               DocTypeId = docTypeId,
               Direction = scanDirection,
               DepartamentId = depId
            };

            MediaRow file1 = new MediaRow()
            {
               FileName = fileInfo.Name,
               ContentType = fileInfo.Extension,
               Stream = File.ReadAllBytes(fileInfo.FullName),
               Guid = Guid.NewGuid(),
               DocRoot = true
            };

            if (LocalSettings.Instance.RecognizeBmpText)
            {
               if (prog != null)
               {
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Извлечение текста" });
               }
               file1.InnerText = TextReader.InnerTextClass.GetInnerText(fileInfo);
               if (string.IsNullOrEmpty(file1.InnerText))
                  WriteLog($"Предупреждение. Не удалось записать текстовое содержимое загружаемого файла {fileInfo.Name}.");

               if (LocalSettings.Instance.ExtractDocumentInfo)
               {
                  // Values parsed from the extracted text override the defaults only when they are
                  // non-null; OrganizationId is always set from orgId, so .Value is safe here.
                  var properties = UploadFileHelper.DocumentInfo(0, file1.InnerText);
                  if (properties.DocTypeId != null || properties.DocDate != null)
                  {
                     doc.DocDate = properties.DocDate ?? doc.DocDate;
                     doc.DocTypeId = properties.DocTypeId ?? doc.DocTypeId;
                     doc.DocNum = properties.DocNumber ?? doc.DocNum;
                  }
                  doc.CounteragentId = UploadFileHelper.DetectCounteragent(doc.OrganizationId.Value, file1.InnerText) ?? doc.CounteragentId;
               }
            }

            // The media item is saved together with the document in the single SetScanFlow call.
            doc.ListMedia.Add(file1);

            // Returns the new document's id, which becomes the hash metadata owner and the
            // DictFiles key.
            long dossierId = new ScanFlowFactory().SetScanFlow(doc);
            if (dossierId > 0)
            {
               SHA256 sha256 = SHA256.Create();
               byte[] hashBase64 = null;


               hashBase64 = Core.Helpers.FileHelper.ComputeHash(fileInfo, sha256);


               List<DocFlowMetadataRow> listMeta = new List<DocFlowMetadataRow>
               {
                  new DocFlowMetadataRow
                                {
                                    FlowDocId = dossierId,
                                    Alias = "Sha256Hash",
                                    Value = Convert.ToBase64String(hashBase64),
                                }
               };
               new DocFlowMetadataFactory().SetDocValues(listMeta);
            }

            if (dossierId > 0)
            {
               WriteLog($"Файл \"{fileInfo.Name}\" сохранен в хранилище данных.");
               // Dictionary is not thread-safe and this method runs concurrently from
               // LoadingAsync, so adds are serialized.
               lock (_syncRoot)
                  DictFiles.Add(dossierId, fileInfo);
               if (prog != null)
               {
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Сохранен в БД" });
               }

               // The user activity entry is written only for successfully saved documents.
               UserActionLogger.Obj.Write(UserActionType.ScanLoad, $"Добавление скан-копии или документа с диска ({doc.Name} от {((doc.DocDate == null) ? "<дата отсутствует>" : doc.DocDate.Value.ToString("dd.MM.yyyy HH:mm:ss"))})");
            }
            else
            {
               if (prog != null)
               {
                  prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Не удалось сохранить в БД" });
               }
               WriteLog($"Не удалось записать файл \"{fileInfo.Name}\" в хранилище данных. Смотрите протокол выполнения программы.");

            }


            return dossierId > 0;
         }
         catch (Exception ex)
         {
            // Covers the duplicate rejection as well as I/O and storage errors; the message goes
            // to Logg so the user sees why the file failed.
            if (prog != null)
            {
               prog.Report(new UploadFileProgress { FullPath = file, LoadState = "Ошибка при сохранении" });
            }
            _logger.Error(ex);
            WriteLog(ex.Message);
            return false;
         }
      }

      /// <summary>
      /// Lazily creates Logg for callers such as LoadingLonely that never initialize it; the lock
      /// keeps parallel appends from interleaving.
      /// </summary>
      private void WriteLog(string input)
      {
         lock (_syncRoot)
         {
            if (Logg == null)
               Logg = new StringBuilder();
            Logg.AppendLine(input);
         }
      }

      /// <summary>
      /// Hashes the content with SHA-256 and asks the metadata store whether that Base64 value is
      /// already recorded as a document hash.
      /// </summary>
      public static bool AllreadyLoadedInBase(byte[] bytes)
      {
         byte[] binHash = CreateHash(bytes);
         return new DocFlowMetadataFactory().IsExistsDocumentHash(Convert.ToBase64String(binHash));
      }

      /// <summary>
      /// Shared SHA-256 helper for in-memory content, used by the duplicate check.
      /// </summary>
      public static byte[] CreateHash(byte[] bytes)
      {
         SHA256 sha = SHA256.Create();
         return Core.Helpers.FileHelper.ComputeHash(bytes, sha);
      }
   }
}
