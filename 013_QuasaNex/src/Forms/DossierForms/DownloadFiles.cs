/*
 * Exports a document's media files to a user-chosen folder, either mirroring the folders described
 * by an XML portfolio scheme or as a flat list. ButtonAction_Click parses the scheme and starts
 * DounloadAll. DounloadAll first plans every target path into dict, creating folders and renaming
 * clashes through UniqueFileName. It then fetches and writes all files in parallel through
 * PushFile. IsInsideDirectory keeps each planned path under the target folder, and the chosen
 * folder is remembered in LocalSettings under DownloadFolder.
 */
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Media;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Diagnostics;

namespace QuasaNex.Forms.DossierForms
{
    public partial class DownloadFiles : Form
    {
        private string _targetDirectory;
        /// <summary>
        /// Maps each media id to its planned output path; UniqueFileName consults only this map, so
        /// names already on disk are not treated as clashes.
        /// </summary>
        public Dictionary<long, string> dict;
        public DownloadFiles(string scheme, MediaList files)
        {
            InitializeComponent();

            Scheme = scheme;
            Files = files;
            // An empty stored folder leaves the export button disabled until a folder is chosen.
            TargetDirectory = LocalSettings.GetValue("DownloadFolder");
        }
        public string Scheme { get; }
        public MediaList Files { get; }

        /// <summary>
        /// Keeps the field, button and text box in step; Select(0, 0) puts the caret at the start
        /// so a long path shows its beginning.
        /// </summary>
        private string TargetDirectory
        {
            get => _targetDirectory;
            set
            {
                _targetDirectory = value;
                buttonAction.Enabled = !string.IsNullOrEmpty(_targetDirectory);
                textBoxDirectory.Text = _targetDirectory;
                textBoxDirectory.Select(0, 0);
            }
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            // Browsing starts from the current folder; a cancelled dialog changes nothing.
            var dlg = new FolderBrowserDialog() { SelectedPath = TargetDirectory };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                TargetDirectory = dlg.SelectedPath;
                LocalSettings.SetValue("DownloadFolder", TargetDirectory);
            }
        }

        private void ButtonAction_Click(object sender, EventArgs e)
        {
            // Progress<T> posts each report to the UI thread it was created on, so this lambda can
            // update labelProgress while writes run on pool threads.
            IProgress<int> progress = new Progress<int>((int per) =>
            {
                labelProgress.Text = $"Выгружено файлов: {per} из {Files.Count}.";
            });
            // A document without a portfolio scheme (Scheme null) puts every file in the target folder itself.
            XDocument xDoc = string.IsNullOrEmpty(Scheme) ? new XDocument(new XElement("Scheme")) : XDocument.Load(new StringReader(Scheme));
            DounloadAll(progress, xDoc);




        }

        /// <summary>
        /// Path planning and folder creation run synchronously on the UI thread; only the downloads
        /// run on pool threads, which are awaited one by one through Task.WhenAny.
        /// </summary>
        private async void DounloadAll(IProgress<int> progress, XDocument xDoc)
        {
            int counter = 0;
            List<Task> tasks = new List<Task>(Files.Count);
            // Holds the path of the first item in Files, which Explorer highlights at the end; it
            // stays C:\ if that item was skipped.
            string firstFile = "C:\\";
            dict = new Dictionary<long, string>();
            foreach (var item in Files)
            {
                // During planning the label shows the item's zero-based index, not completed
                // downloads.
                progress.Report(Files.IndexOf(item));
                string fileName = string.Empty;
                if (radioButtonTree.Checked)
                {
                    string path;

                    // Takes the first File element whose text equals the media id, and its
                    // parent's Path attribute names the subfolder. An item missing from the scheme
                    // falls back to the root's Path attribute, or to the target folder itself.
                    var elem = xDoc.Descendants("File").FirstOrDefault(f => f.Value == item.Id.ToString());

                    if (elem != null)
                        path = elem.Parent.Attribute("Path")?.Value ?? string.Empty;
                    else
                        path = xDoc.Root.Attribute("Path")?.Value ?? string.Empty;


                    var fPath = Path.Combine(TargetDirectory, path);
                    fileName = Path.Combine(fPath, item.FileName);
                    // A Path attribute or file name with .. or a rooted path can lead outside
                    // TargetDirectory; such items are skipped, never added to dict and never
                    // counted as failed.
                    if (!IsInsideDirectory(TargetDirectory, fPath) || !IsInsideDirectory(TargetDirectory, fileName))
                        continue;
                    if (!Directory.Exists(fPath))
                        Directory.CreateDirectory(fPath);
                    // Only names planned earlier in this run count; e.g. two items named act.pdf
                    // in one subfolder become act.pdf and act(1).pdf.
                    if (dict.Where(c => c.Value == fileName).Count() > 0)
                    {
                        fileName = UniqueFileName(fileName);
                    }
                }
                else if (radioButtonNotree.Checked)
                {
                    fileName = Path.Combine(TargetDirectory, item.FileName);
                    if (!IsInsideDirectory(TargetDirectory, fileName))
                        continue;
                    // Both modes rename clashing names. In flat mode every file shares one
                    // folder.
                    if (dict.Where(c => c.Value == fileName).Count() > 0)
                    {
                        fileName = UniqueFileName(fileName);
                    }
                }


                // Ids must be unique within Files, since Add throws on a repeated key.
                dict.Add(item.Id, fileName);

                if (Files.IndexOf(item) == 0)
                    firstFile = fileName;
            }
            foreach (var item in dict)
            {
                // Each lambda captures its own pair from the loop variable, so every task writes
                // its own id to its own path.
                tasks.Add(Task.Run(() => PushFile(item.Key, item.Value)));
            }
            int failed = 0;
            string error = null;
            while (tasks.Any())
            {
                // Removing each finished task lets WhenAny wait on the rest. A faulted task raises
                // failed and keeps only the latest error message, and a success advances the count
                // shown in the label.
                var finishedTask = await Task.WhenAny(tasks);
                tasks.Remove(finishedTask);
                if (finishedTask.IsFaulted)
                {
                    failed++;
                    error = finishedTask.Exception.GetBaseException().Message;
                    continue;
                }
                progress.Report(++counter);
            }
            if (failed > 0)
                MessageBox.Show($"Не удалось выгрузить файлов: {failed}. {error}", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (MessageBox.Show("Выгрузка завершена. Перейти в папку с файлами?", "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                dict.Add(0, firstFile);
                // The /select switch makes Explorer open the folder with the first file
                // highlighted.
                Process.Start("explorer.exe", string.Concat("/select, \"", firstFile, "\""));
            }
        }

        /// <summary>
        /// Both paths go through GetFullPath and get exactly one trailing separator before a
        /// case-insensitive prefix test. So C:\Out\a.txt passes for base C:\Out, while
        /// C:\Out2\a.txt fails, because C:\Out2\ does not start with C:\Out\.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string basePath = Path.GetFullPath(baseDirectory).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void PushFile(long id, string path)
        {
            // Runs on a pool thread; null data writes nothing yet still counts as success, and
            // WriteAllBytes overwrites any existing file.
            var fileData = new MediaFactory().GetFileBytes(id);
            if (fileData != null)
                File.WriteAllBytes(path, fileData);
        }

        /// <summary>
        /// Bumps an existing (n). counter in the name or inserts (1) before the extension, so
        /// report.pdf becomes report(1).pdf and report(1).pdf becomes report(2).pdf. It recurses
        /// until the result is absent from dict.
        /// </summary>
        private string UniqueFileName(string path)
        {
            string result;
            FileInfo fInfo = new FileInfo(path);
            string tmpString = Regex.Match(fInfo.Name, @"\(\d{1,}\).").Value;
            if (!string.IsNullOrEmpty(tmpString))
            {
                // TryParse leaves i at 0 on failure, which yields (1).
                int.TryParse(tmpString.TrimStart(new char[] { '(' }).TrimEnd(new char[] { ')', '.' }), out int i);
                result = path.Replace(tmpString, $"({++i}).");
            }
            else
            {
                result = path.Substring(0, path.Length - fInfo.Extension.Length) + $"(1){fInfo.Extension}";
            }
            if (dict.Where(c => c.Value == result).Count() > 0)
            {
                result = UniqueFileName(result);
            }
            return result;
        }
    }
}
