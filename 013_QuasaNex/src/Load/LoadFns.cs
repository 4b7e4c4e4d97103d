/*
 * Loads folders into storage as ExternRow records. Each folder is the root, plus all nested
 * folders when SubDirectory is set, and must contain a Files.b2t listing that B2tStruct parses
 * into entries. The first entry whose Knd is in the NsiKndFactory list with FnsRange set resolves
 * the organisation through SubjectFactory and supplies the row's name and JSON text. The listed
 * files and Files.b2t itself are attached as media, and the row goes to KonturExternFlowFactory.
 * LoadingAsync runs FileHandling for every folder on the thread pool, reports a running success
 * count, and outcomes are appended to LoadsLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Nsi.FactNsiKnd;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Domain.Items.Media;
using Newtonsoft.Json;
using NLog;

namespace QuasaNex.Load
{
    public class LoadFns
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Gains one line for each folder that fails the KND lookup, loads, or throws. A missing
        /// Files.b2t adds nothing here.
        /// </summary>
        public string LoadsLog;

        public LoadFns(string folderPath, bool subDirectory)
        {
            FolderPath = folderPath;
            SubDirectory = subDirectory;
        }

        public string FolderPath { get; }

        public bool SubDirectory { get; }

        private int Counter { get; set; }

        /// <summary>
        /// Completes when every folder has been handled; progress reports count the documents
        /// loaded so far.
        /// </summary>
        public async Task LoadingAsync(IProgress<int> prog)
        {
            var directories = GetDirectoriesList();
            // A null list means FolderPath does not exist, so nothing is reported.
            if (directories == null)
                return;
            var allTasks = new List<Task<bool>>();

            foreach (var folder in directories)
            {
                // Each task handles one folder. A false result means the folder was skipped or
                // failed.
                allTasks.Add(Task.Run(() => FileHandling(folder)));
            }

            while (allTasks.Any())
            {
                // Tasks are consumed as they complete. FileHandling catches every exception in its
                // try block, so reading Result here does not throw for them.
                Task<bool> finished = await Task.WhenAny(allTasks);
                if (finished.Result)
                    prog.Report(++Counter);
                allTasks.Remove(finished);
            }
            _logger.Info($"Успешно загружено в хранилище {Counter} документов Диадок.");
        }

        public bool FileHandling(string directoryPath)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(directoryPath);
                var fileInfos = directoryInfo.GetFiles();
                var parentFolderName = new DirectoryInfo(FolderPath).Name;

                // The root keeps its own name. Nested folders keep the path text after the first
                // occurrence of the root's name, e.g. D:\in\fns\a\b under root D:\in\fns gives
                // \a\b.
                var folderName =
                    (directoryPath == FolderPath)
                        ? directoryInfo.Name
                        : Regex.Match(directoryPath, $@"(?<={Regex.Escape(parentFolderName)})(.*)").Value;

                var file = fileInfos.FirstOrDefault(f => f.Name.ToLower() == "Files.b2t".ToLower());
                if (file == null)
                {
                    _logger.Info($"В папке {folderName} не найден файл Files.b2t");
                    return false;
                }

                // The listing is decoded with Encoding.Default, the platform's default encoding.
                List<B2tStruct> b2tList = B2tStruct.GetB2tStructList(File.ReadAllText(file.FullName, Encoding.Default));
                // Only codes flagged FnsRange count. The first listing entry whose Knd is among
                // them becomes the main entry, in listing order.
                IEnumerable<string> kndList = new NsiKndFactory().FetchKndList().Where(w => w.FnsRange).Select(s => s.Knd);
                var b2t = b2tList.FirstOrDefault(w => kndList.Contains(w.Knd));
                if (b2t == null)
                {
                    var errorMsg = $"В папке {folderName} не найден в справочнике КНД документа";
                    _logger.Info(errorMsg);
                    LoadsLog += errorMsg + "\r\n";
                    return false;
                }



                // The subject is built from the main entry's Inn, Kpp and Owner, with Owner used
                // for both names.
                int orgId = new SubjectFactory().GetSubject(new Domain.Items.Subject.SubjectRow { Inn = b2t.Inn, Kpp = b2t.Kpp, FullName = b2t.Owner, ShortName = b2t.Owner}, true);

                var row = new ExternRow
                {
                    OrganizationId = orgId,
                    Knd = b2t.Knd,
                    TextInfo = JsonConvert.SerializeObject(b2t, Formatting.Indented),
                    Name = b2t.ShortNote,
                    Folder = folderName,
                    ListMedia = new MediaList()
                };

                // A file is attached when some entry's File + "." + FileExtention equals its exact
                // name, a case-sensitive match, or when it is Files.b2t in any letter case. For
                // example, File=report and FileExtention=pdf match report.pdf but not Report.PDF.
                foreach (var item in fileInfos.Where(w => b2tList.Exists(e => e.File + "." + e.FileExtention == w.Name || w.Name.ToLower() == "Files.b2t".ToLower())))
                {
                    // The extension is compared without its dot. Files.b2t has no entry, so its
                    // InnerText is an empty B2tStruct serialised as JSON.
                    B2tStruct b2tEnt = b2tList.FirstOrDefault(f => f.File == Path.GetFileNameWithoutExtension(item.Name) && f.FileExtention == item.Extension.TrimStart('.'));
                    row.ListMedia.Add(new MediaRow
                    {
                        FileName = item.Name,
                        ContentType = item.Extension,
                        Stream = File.ReadAllBytes(@"\\?\" + item.FullName),
                        InnerText = JsonConvert.SerializeObject(
                            b2tEnt ?? new B2tStruct(),
                            Formatting.Indented),
                        Guid = Guid.NewGuid()
                    });
                }

                new KonturExternFlowFactory().SetFnsFlow(row);

                // The success line is written only after the flow factory returns.
                LoadsLog += $"Документ из папки {folderName} успешно загружен" + "\r\n";
            }
            catch (Exception e)
            {
                LoadsLog += $"Неудача при загрузке документа: {e.Message}" + "\r\n";
                _logger.Error(e);
                return false;
            }

            // Reached only when no exception occurred in the try block.
            return true;
        }

        private List<string> GetDirectoriesList()
        {
            if (!Directory.Exists(FolderPath))
                return null;

            var folders = new List<string>();

            folders.Add(FolderPath);

            if (SubDirectory)
            {
                folders.AddRange(Directory.GetDirectories(FolderPath, "*", SearchOption.AllDirectories));
            }

            return folders;
        }
    }


}
