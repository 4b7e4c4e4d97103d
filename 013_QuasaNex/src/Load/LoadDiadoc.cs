/*
 * Loads document folders into storage. Each folder is the root, plus every nested folder when
 * SubDirectory is set, and must hold a DCinfo.b2l XML descriptor. The descriptor's fields and the
 * bytes of every file in the folder are packed into a DiadocRow and passed to DiadocFlowFactory.
 * LoadingAsync runs FileHandling for each folder on the thread pool and reports a running count as
 * tasks finish. Loading handles folders one by one with isOuter = true, after first reading the
 * connection string that GetSubjectId then passes to SubjectFactory. A folder counts as loaded
 * only when FileHandling returns true, and exceptions inside it are logged and count as failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Domain.Items.Media;
using NLog;

namespace QuasaNex.Load
{
    public class LoadDiadoc
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public LoadDiadoc(string folderPath, bool subDirectory)
        {
            FolderPath = folderPath;
            SubDirectory = subDirectory;
        }

        private string FolderPath { get; }

        public bool SubDirectory { get; }

        /// <summary>
        /// Advanced only inside LoadingAsync's await loop, which resumes after each WhenAny, so
        /// increments happen one at a time.
        /// </summary>
        private int Counter { get; set; }

        /// <summary>
        /// Set only by Loading and read by GetSubjectId when isOuter is true.
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// The task completes when every folder has been handled. Only successful folders advance
        /// the count.
        /// </summary>
        public async Task LoadingAsync(IProgress<int> prog)
        {
            var directories = GetDirectoriesList();
            // A null list means FolderPath does not exist, and the method returns without
            // reporting any progress.
            if (directories == null)
                return;
            var allTasks = new List<Task<bool>>();

            foreach (var folder in directories)
            {
                
                // Each task gets its own folder path. isOuter stays false here, so subjects are
                // resolved with the default SubjectFactory.
                allTasks.Add(Task.Run(() => FileHandling(folder)));
            }
            while (allTasks.Any())
            {
                // WhenAny yields tasks in completion order, so progress grows as folders finish
                // rather than in list order. Result does not block because the task is already
                // complete.
                Task<bool> finished = await Task.WhenAny(allTasks);
                if (finished.Result)
                    prog.Report(++Counter);
                // Removing the finished task lets the loop end once all tasks are done and keeps
                // WhenAny from returning it again.
                allTasks.Remove(finished);
            }
            _logger.Info($"Успешно загружено в хранилище {Counter} документов Диадок.");
        }

        public int Loading()
        {
            int loadCounter = 0;
            var directories = GetDirectoriesList();
            // Read before the directory check. GetSubjectId uses it because FileHandling is called
            // below with isOuter = true.
            ConnectionString = new Configuratity().GetConnectionString();
            if (directories == null)
            {
                return 0;
            }
            foreach (var folder in directories)
            {
                if (FileHandling(folder, true))
                {
                    loadCounter += 1;
                }
            }

            _logger.Info($"Успешно загружено в хранилище {loadCounter} документов Диадок.");
            return loadCounter;
        }

        private List<string> GetDirectoriesList()
        {
            if (!Directory.Exists(FolderPath))
                return null;

            var folders = new List<string>();

            folders.Add(FolderPath);

            if (SubDirectory)
            {
                // AllDirectories returns every nested level. For example, root A with A\B and
                // A\B\C gives [A, A\B, A\B\C], with the root always first.
                folders.AddRange(Directory.GetDirectories(FolderPath, "*", SearchOption.AllDirectories));
            }

            return folders;
        }

        public void FileHandlingTest(string directoryPath, bool ttt)
        {
            var random = new Random();
            // Next(10) gives 0 to 9, so any non-zero pick is capped at 1000 and the sleep is
            // either 0 ms or 1000 ms. Both arguments are ignored.
            Thread.Sleep(Math.Min(1000, 1000 * random.Next(10)));
        }
        public int ComTest(int value)
        {
            return value * 2;
        }

        public bool FileHandling(string directoryPath, bool isOuter = false)
        {
            try
            {
                var row = new DiadocRow();

                var directoryInfo = new DirectoryInfo(directoryPath);

                var fileInfos = directoryInfo.GetFiles();

                var parentFolderName = new DirectoryInfo(FolderPath).Name;
                // The root uses its own last segment. A nested folder keeps the path text after
                // the first occurrence of the root's name. For example, root C:\in\docs and
                // C:\in\docs\a\b give \a\b.
                var folderName =
                    (directoryPath == FolderPath)
                        ? directoryInfo.Name
                        : Regex.Match(directoryPath, $@"(?<={Regex.Escape(parentFolderName)})(.*)").Value;

                // An empty folder fails silently, with no log entry.
                if (fileInfos.Count() == 0)
                {
                    return false;
                }

                // Both sides are lowercased, so dcinfo.B2L also matches.
                var file = fileInfos.FirstOrDefault(f => f.Name.ToLower() == "DCinfo.b2l".ToLower());
                if (file == null)
                {
                    _logger.Info($"В папке {folderName} не найден файл DCinfo.b2l. ");
                    return false;
                }

                XDocument xDoc = XDocument.Load(file.FullName);

                // GetSubjectId dereferences the element it gets, so a missing Counteragent or
                // Organization throws and the folder is reported as failed.
                row.CounteragentId = GetSubjectId(xDoc.Root.Element("Counteragent"), isOuter);
                row.OrganizationId = GetSubjectId(xDoc.Root.Element("Organization"), isOuter);
                _logger.Info($"{row.CounteragentId} - {row.OrganizationId}");
                row.DocumentType = xDoc.Root.Element("Type")?.Value;
                row.Status = xDoc.Root.Element("Status")?.Value;
                row.StatusRus = xDoc.Root.Element("StatusRus")?.Value;
                row.Direction = xDoc.Root.Element("Direction")?.Value;
                row.Filename = xDoc.Root.Element("Filename")?.Value;
                row.PathURL = xDoc.Root.Element("PathURL")?.Value;
                row.Timestamp = xDoc.Root.Element("Timestamp")?.Value;
                row.DocumentNumber = xDoc.Root.Element("DocumentNumber")?.Value;
                row.DocumentDate = xDoc.Root.Element("DocumentDate")?.Value;
                // Only the parse outcome is used. An unparseable date becomes null, while a
                // parseable one keeps its original text.
                if (!DateTime.TryParse(row.DocumentDate, out DateTime daTe))
                {
                    row.DocumentDate = null;
                }

                row.Folder = folderName;
                row.XmlContent = xDoc.ToString();

                MediaList medias = new MediaList();

                // Every file in the folder, DCinfo.b2l included, becomes a media entry holding its
                // full bytes.
                foreach (var item in fileInfos)
                {
                    // InnerText stores the length of the full path as text, e.g. C:\a\b.pdf gives
                    // "10".
                    medias.Add(new MediaRow
                    {
                        FileName = item.Name,
                        ContentType = item.Extension,
                        Stream = File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + item.FullName), // the long-path prefix is Windows-only
                        InnerText = item.FullName.Length.ToString()
                    });
                }

                row.ListMedia = medias;

                // The method reaches true only after this call returns. An exception from storage
                // is caught below and counted as a failure.
                new DiadocFlowFactory().SetDiadocFlow(row);

                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Ошибка при загрузке в БД документа системы Диадок");
                return false;
            }
        }

        /// <summary>
        /// INN, KPP and Name children are trimmed, and Name fills both ShortName and FullName. A
        /// missing child leaves that field null.
        /// </summary>
        private int GetSubjectId(XElement element, bool isOuter = false)
        {
            var subject = new Domain.Items.Subject.SubjectRow
            {
                Inn = element.Element("INN")?.Value.Trim(),
                Kpp = element.Element("KPP")?.Value.Trim(),
                ShortName = element.Element("Name")?.Value.Trim(),
                FullName = element.Element("Name")?.Value.Trim()
            };

            if (!isOuter)
                return new SubjectFactory().GetSubject(subject, true);

            // This path uses the connection string read by Loading. The default constructor is
            // used otherwise.
            return new SubjectFactory(ConnectionString).GetSubject(subject, true);
        }
    }
}
