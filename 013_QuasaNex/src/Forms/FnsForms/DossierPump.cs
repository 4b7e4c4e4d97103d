/*
 * A form that picks a folder on disk, works out which of its subfolders should each become one
 * loaded document, and hands that list to PumpDossiers to load into the database. The user chooses
 * an owner organisation and an optional counterparty, then a folder; ProccessFolderAndGo can first
 * unpack zip archives found there, then ProcessFolders fills Folders, and that enables the load
 * button. ButtonLoadDisk_Click runs the asynchronous load, shows progress counts, and builds an
 * HTML report that buttonInfo_Click opens later. Option check boxes and menu items write their
 * state straight into LocalSettings.Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Dossier;
using RalleRo.Data.Factories.FactDossier;
using QuasaNex.Load;
using QuasaNex.NsiForms;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Subject;
using System.Diagnostics;

namespace QuasaNex.Forms.FnsForms
{
    /// <summary>
    /// Загрузка первичных документов
    /// </summary>
    public partial class DossierPump : Form
    {
        private string _folderPath;
        private List<System.Windows.Forms.CheckBox> CheckBoxes { get; set; }
        internal readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private int? _orgId;
        private int? _counterId;
        /// <summary>
        /// HTML load report built by PreperationInfo after each load; null until the first load
        /// finishes.
        /// </summary>
        private StringBuilder sbInfo;
        /// <summary>
        /// Folders created by unpacking zip archives; set to null for each new folder choice and to
        /// a list only when zip extraction runs.
        /// </summary>
        private List<string> ZipFolders { get; set; }
        private string[] folders;
        private const string bannerDisc = "1. Если в выбранной папке имеются файлы, исключая архивные и вспомогательные, то содержимое папки будет загружено как документ, включая файлы из подпапок.\n2. Если в выбранной папке есть только подпапки, то содержимое каждой подпапки будет загружено как отдельный документ.";
        private const string bannerScan = "1. Каждый файл в выбранной папке будет загружен как отдельный документ.";
        private const string bannerAstral = "Структура папок документа Астрал.ЭДО – корневая папка пустая и набор одноуровневых подпапок, в каждой файл с его подписью и, возможно, файл печатной pdf-копии."; 
        private const string bannerTaxcom = "В папке с документом Такском-Файлер содержится файл с описанием meta.xml и подпапки с основным и служебными файлами с подписями.";
        /// <summary>
        /// Folders that will each be loaded as a document; assigning it also enables the load
        /// button only when the array is not empty.
        /// </summary>
        private string[] Folders
        {
            get => folders;
            set
            {
                folders = value;
                buttonLoadDisk.Enabled = folders.Count() > 0;
            }
        }

        /// <summary>
        /// Keeps the read-only path text box in step with the chosen folder.
        /// </summary>
        private string FolderPath
        {
            get => _folderPath;
            set
            {
                _folderPath = value;
                textBoxFolderPath.Text = _folderPath;
            }
        }
        public DossierPump()
        {
            InitializeComponent();
            Initialize();
        }
        private void Initialize()
        {
            // Setting SelectedIndex to -1 before the items are rebuilt means the later assignment
            // always fires comboBoxType_SelectedIndexChanged and refreshes the header.
            CheckBoxes = this.GetAllControls<CheckBox>();
            labelInfo.Text = string.Empty;
            labelResume.Text = string.Empty;

            comboBoxType.SelectedIndex = -1;

            var subjFactory = new SubjectFactory();
            // The stored counterparty is restored only when it is positive; otherwise _counterId
            // stays null and the load runs without a default counterparty.
            this._orgId = LocalSettings.Instance.LastOrgChoice;
            tbSender.Text = subjFactory.GetSubjectList(new int[] { this._orgId.Value }, true).FirstOrDefault()?.ShortName;
            if (LocalSettings.Instance.LastCounteragentChoice > 0)
            {
                this._counterId = LocalSettings.Instance.LastCounteragentChoice;
                tbCounter.Text = subjFactory.GetSubjectList(new int[] { this._counterId.Value }, true).FirstOrDefault()?.ShortName;
            }
            comboBoxType.Items.Clear();

            // Only types whose key is at most DiscDocument are listed. Other code casts
            // SelectedIndex back to ScanDocumentType, so the position of each item must equal its
            // enum value.
            foreach (var docType in ScanDocumentTypeFactory.ScanDocTypes)
            {
                if ((int)docType.Key <= (int)ScanDocumentType.DiscDocument)
                {
                    comboBoxType.Items.Add(docType.Value);
                }
            }
            // The designer creates comboBoxType disabled and nothing here enables it, so this is
            // the type the form works with.
            comboBoxType.SelectedIndex = (int)ScanDocumentType.DiscDocument;
            // Each assignment raises a CheckedChanged handler that writes the same value back to
            // LocalSettings.
            checkBoxExtractInfo.Checked = LocalSettings.Instance.ExtractDocumentInfo;
            checkBoxLoadAgain.Checked = LocalSettings.Instance.AllreadyLoadedInBase;
            checkBoxRecognizeBmpText.Checked = LocalSettings.Instance.RecognizeBmpText;
            ToolStripMenuItemGetText.Checked = LocalSettings.Instance.RecognizeBmpText;
            ToolStripMenuItemDocAttribute.Checked = LocalSettings.Instance.ExtractDocumentInfo;
            ToolStripMenuItemLoadEarlyDoc.Checked = LocalSettings.Instance.AllreadyLoadedInBase;

            toolTip1.SetToolTip(checkBoxZip, "При выборе папки для загрузки документов все находящиеся в ней файлы zip будут распакованы в эту папку.");
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            if (comboBoxType.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не выбран источник документов.", "Источник документов", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ProccessFolderAndGo();
        }
        /// <summary>
        /// Обработка выбранного каталога - запуск загрузки
        /// </summary>
        private void ProccessFolderAndGo()
        {
            // The dialog opens on the folder used last time, and a confirmed choice is stored back
            // into LocalSettings.
            var dlgFolderBrowser = new FolderBrowserDialog() { SelectedPath = LocalSettings.Instance.PumpFolderPath };
            if (dlgFolderBrowser.ShowDialog() == DialogResult.OK)
            {
                this.FolderPath = dlgFolderBrowser.SelectedPath;
                // Cleared first so archive folders from an earlier choice cannot leak into
                // ProcessFolders for this one.
                this.ZipFolders = null;
                if (checkBoxZip.Checked)
                {
                    // Extraction failures are only logged, so the folder is still scanned with
                    // whatever was unpacked.
                    try
                    {
                        ExtractZipAndGoNew();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex.Message);
                    }
                }

                LocalSettings.Instance.PumpFolderPath = FolderPath;

                ProcessFolders();

                if (MessageBox.Show(this, "Открыть выбранную папку?", "Баланс-2: Архив ЭДО",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Explorer is started with a quoted path so that folder names containing
                    // spaces still open.
                    Process.Start("explorer.exe", "/expand, \"" + this.FolderPath + "\"");
                }
            }
        }

        /// <summary>
        /// Builds the document folder list by combo index. Index 4 takes the root and its immediate
        /// subfolders that hold loadable files. Indexes 2 and 3 add nothing, so the load button
        /// stays disabled. Index 1 uses the layout rules below, and any other index takes the root,
        /// plus every nested folder when checkBoxFullHyerarchy is ticked.
        /// </summary>
        private void ProcessFolders()
        {
            List<string> cont = new List<string>();
            if (comboBoxType.SelectedIndex == 4)
            {
                if (this.ExistsFiles(FolderPath)) cont.Add(FolderPath);
                foreach (var folder in Directory.GetDirectories(FolderPath, "*", SearchOption.TopDirectoryOnly))
                {
                    if (this.ExistsFiles(folder)) 
                        cont.Add(folder);
                }
            }
            else if (comboBoxType.SelectedIndex != 2 && comboBoxType.SelectedIndex != 3)
            {
                if (comboBoxType.SelectedIndex == 1)
                {
                    // The check boxes take precedence in this order: checkBoxAstralEdo, then
                    // checkBoxTaxcom, then unpacked archives, then files in the root, then the
                    // subfolders. The layout searches fall back to a full-depth CheckFolders when
                    // they find nothing.
                    if (checkBoxAstralEdo.Checked)
                    {
                        var astralFolders = this.GetAstralFolders(this.FolderPath);
                        cont.AddRange(astralFolders.Count > 0 ? astralFolders : this.CheckFolders(this.FolderPath, true));
                    }
                    else if (checkBoxTaxcom.Checked)
                    {
                        var result = GetTaxcomFolders(this.FolderPath);
                        cont.AddRange(result.Count > 0 ? result : this.CheckFolders(this.FolderPath, true));
                    }
                    else if (ZipFolders != null && ZipFolders.Count() > 0)
                    {
                        ZipFolders.ForEach(fe => cont.Add(fe));
                    }
                    else if (ExistsFiles(FolderPath)) cont.Add(FolderPath);
                    else
                        cont.AddRange(CheckFolders(FolderPath, checkBoxFullHyerarchy.Checked));
                }
                else
                {
                    cont.Add(FolderPath);
                    if (checkBoxFullHyerarchy.Checked) cont.AddRange(Directory.GetDirectories(FolderPath, "*", SearchOption.AllDirectories));
                }

            }
            this.Folders = cont.ToArray();
        
            labelInfo.Text = string.Format("Найдено папок содержащих файлы для загрузки как документы: {0}.", this.Folders.Count());
            labelResume.Text = string.Empty;
        }

        
        /// <summary>
        /// Walks the tree and returns each folder that has an immediate subfolder whose lower-cased
        /// last path segment is one of the names in excludedNames. When such a child is found, the
        /// parent is added and its remaining children are skipped. Children met before the match
        /// have already been searched. Example: root\a\ holds one of those names as a subfolder, so
        /// the result is root\a.
        /// </summary>
        private List<string> GetAstralFolders(string folderPath)
        {
            var allFolders = new List<string>();
            var excludedNames = new string[] { "письмо", "упд" };
            foreach (var item in Directory.GetDirectories(folderPath, "*", SearchOption.TopDirectoryOnly).ToList())
            {
                // The path is split on a backslash, so this assumes Windows-style separators from
                // Directory.GetDirectories.
                if (excludedNames.Contains(item.Split('\\').LastOrDefault().ToLower()))
                {
                    allFolders.Add(folderPath);
                    break;
                }
                else
                {
                    allFolders.AddRange(GetAstralFolders(item));
                }
            }
            return allFolders;
        }
        /// <summary>
        /// A folder holding meta.xml is taken as one document and is not searched further;
        /// otherwise each subfolder is searched the same way. A tree with no meta.xml gives an
        /// empty list, and the caller then falls back to CheckFolders.
        /// </summary>
        private List<string> GetTaxcomFolders(string folderPath)
        {
            var allFolders = new List<string>();
            if (Directory.GetFiles(folderPath, "meta.xml").Count() > 0)
            {
                allFolders.Add(folderPath);
            }
            else
            {
                foreach (var item in Directory.GetDirectories(folderPath, "*", SearchOption.TopDirectoryOnly).ToList())
                {
                    allFolders.AddRange(GetTaxcomFolders(item));
                }
            }
            return allFolders;
        }
       
        /// <summary>
        /// Returns the subfolders of path that hold loadable files, but never path itself. A folder
        /// with files is taken whole; a folder without them is searched only when drill is true.
        /// Example: path\a has files and path\b holds only path\b\c with files. With drill the
        /// result is [a, b\c], and without it [a].
        /// </summary>
        private List<string> CheckFolders(string path, bool drill = false)
        {
            var folders = new List<string>();
            foreach (var folder in Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly))
            {
                if (ExistsFiles(folder))
                {
                    folders.Add(folder);
                }
                else if (drill)
                {
                    folders.AddRange(CheckFolders(folder, drill));
                }
            }
            return folders;
        }

        /// <summary>
        /// True when the folder's own top-level files include at least one whose extension is not
        /// in PumpDossiers.WrongFileExtentions(). Extensions are compared without the dot and
        /// lower-cased, so that list must use the same form. Any I/O error is logged and counts as
        /// no files.
        /// </summary>
        private bool ExistsFiles(string path)
        {
            bool res = false;
            try
            {
                res = new DirectoryInfo(path).GetFiles().Where(w => !PumpDossiers.WrongFileExtentions().Contains(w.Extension.TrimStart('.').ToLower())).Count() > 0;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }

            return res;
        }

        /// <summary>
        /// Загрузка документов
        /// </summary>
        private async void ButtonLoadDisk_Click(object sender, EventArgs e)
        {
            // The checks run in order: a document type, a non-zero owner, an owner different from
            // the counterparty, then an existing folder. A missing folder returns silently without
            // a message.
            if (this.comboBoxType.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не выбран источник документов.", "Источник документов", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!this._orgId.HasValue || this._orgId == 0)
            {
                MessageBox.Show(this, "Не выбран владелец документов.", "Владелец документов", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this._orgId == this._counterId)
            {
                MessageBox.Show(this, "Совпадают значения владельца документов и контрагента", "Совпадение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Directory.Exists(FolderPath))
                return;

            // Every button on the form stays disabled while the load runs and is enabled again
            // only after it finishes.
            this.GetAllControls<Button>().ForEach(p => p.Enabled = false);

            // The combo index is cast straight to the enum; a ticked layout check box then
            // overrides it.
            ScanDocumentType scanType = (ScanDocumentType)comboBoxType.SelectedIndex;
            if (checkBoxAstralEdo.Checked)
            {
                scanType = ScanDocumentType.AstralEdo;
            }
            else if (checkBoxTaxcom.Checked)
            {
                scanType = ScanDocumentType.TaxcomFiler;
            }
            PumpDossiers pump = new PumpDossiers(this._orgId.Value, this._counterId, this.Folders, scanType);

            pump.ZipFolder = this.ZipFolders;
            // The Progress instance is created on the UI thread, so Progress_ProgressChanged runs
            // there and may update the label directly.
            Progress<(int, int)> progress = new Progress<(int, int)>(per =>
            {
            });
            progress.ProgressChanged += Progress_ProgressChanged;
            string _info = string.Empty;
            // Only the ScanDocument type loads files one by one; every other type, including the
            // layout overrides, loads each folder as a document.
            if (scanType == ScanDocumentType.ScanDocument)
            {
                _info = await pump.LoadingAllScanAsync(progress);
            }
            else
            {
                _info = await pump.LoadingAllFolderAsync(progress);
            }
            var typeName = Enum.GetName(typeof(ScanDocumentType), scanType);

            this.GetAllControls<Button>().ForEach(p => p.Enabled = true);

            // The summary returned by the load goes to index 0, because PreperationInfo shows
            // entry 0 as the heading and entries from 1 on as table rows.
            pump.ErrorInfo.Insert(0, _info);
            PreperationInfo(pump.ErrorInfo);
        }
        void Progress_ProgressChanged(object sender, (int, int) e)
        {
            // Item1 is shown as the number of loaded documents and Item2 as the number of failed
            // folder loads.
            labelResume.Text = $"Загружено документов:  {e.Item1}. Неудачные загрузки из папок: {e.Item2}.";
        }
        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            OrganizationForm organizationForm = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            if (DialogResult.OK == organizationForm.ShowDialog())
            {
                this.tbSender.Text = organizationForm.SelectedOrgName;
                this._orgId = organizationForm.SelectedOrgId;
                // The choice is stored for the next opening, with 0 when the dialog returns no id.
                LocalSettings.Instance.LastOrgChoice = this._orgId.HasValue ? this._orgId.Value : 0;
            }
        }

        private void btnSelectCounter_Click(object sender, EventArgs e)
        {
            OrganizationForm organizationForm = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника", false);
            // The picker opens positioned on the current counterparty. Unlike btnSelectOrg_Click,
            // this handler writes nothing to LocalSettings.
            if (this._counterId.HasValue)
            {
                organizationForm.Seek(this._counterId.Value, OrgFormOpenMode.None);
            }
            if (DialogResult.OK == organizationForm.ShowDialog())
            {
                this.tbCounter.Text = organizationForm.SelectedOrgName;
                this._counterId = organizationForm.SelectedOrgId;
            }
        }
        private void checkBoxZip_Changed(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Unpacks every .zip file directly inside FolderPath; nested folders are not searched.
        /// ZipFolders is reset to an empty list before extraction. A failing archive is logged and
        /// the loop goes on with the next one.
        /// </summary>
        private void ExtractZipAndGoNew()
        {
            if (comboBoxType.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не выбран источник документов.", "Источник документов", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.ZipFolders = new List<string>();
            string[] zips = Directory.GetFiles(this.FolderPath, "*.zip");
            if (zips.Count() > 0)
            {
                // All archives come from FolderPath, so this is the folder that receives
                // extraction for index 3.
                DirectoryInfo _dir = new DirectoryInfo(new FileInfo(zips.First()).DirectoryName);
                foreach (string zip in zips)
                {
                    try
                    {
                        // For index 3, entries are extracted into FolderPath itself, and nothing
                        // is added to ZipFolders. Code page 866 is used to decode entry names.
                        if (comboBoxType.SelectedIndex == 3)
                        {
                            using (ZipArchive archive = new ZipArchive(new MemoryStream(File.ReadAllBytes(zip)), ZipArchiveMode.Read, true, Encoding.GetEncoding("CP866")))
                            {
                                foreach (ZipArchiveEntry entry in archive.Entries)
                                {
                                    // A nested archive is written by its bare name into
                                    // FolderPath, then unpacked into a sibling folder by
                                    // ExtractZip.
                                    if (entry.FullName.EndsWith(".zip"))
                                    {
                                        string name = ResolveEntryPath(_dir.FullName, entry.Name);
                                        if (name == null) continue;
                                        entry.ExtractToFile(name, true);
                                        ExtractZip(name);
                                    }
                                    else
                                    {
                                        string name = ResolveEntryPath(_dir.FullName, entry.FullName);
                                        if (name == null) continue;
                                        // An entry with an empty Name is a directory entry, so
                                        // only the folder is created.
                                        if (string.IsNullOrEmpty(entry.Name))
                                        {
                                            Directory.CreateDirectory(name);
                                            continue;
                                        }
                                        Directory.CreateDirectory(Path.GetDirectoryName(name));
                                        entry.ExtractToFile(name, true);
                                    }
                                }

                            };
                        }
                        else
                        {
                            // Any other index unpacks each archive into a folder named after it
                            // without its extension, e.g. C:\in\a.zip into C:\in\a. That folder
                            // joins ZipFolders only when at least one file was written.
                            var dir = Directory.CreateDirectory(Path.GetFullPath(zip).Replace(Path.GetExtension(zip), string.Empty));
                            byte[] b = File.ReadAllBytes(zip);
                            if (ReadZip(dir, b).Count() > 0)
                            {
                                this.ZipFolders.Add(dir.FullName);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Unpacks an archive into a folder beside it named after the file without its extension,
        /// e.g. C:\in\b.zip into C:\in\b.
        /// </summary>
        private static void ExtractZip(string item)
        {
            // Get the FileInfo object.
            FileInfo zip_file_info = new FileInfo(item);
            // Unzip into the same directory.
            string name = Path.Combine(zip_file_info.DirectoryName, zip_file_info.Name.Replace(zip_file_info.Extension, null));
            ZipFile.ExtractToDirectory(item, name, Encoding.GetEncoding("CP866"));
        }
        /// <summary>
        /// Combines baseDir with an entry's relative path and returns the full path only when it is
        /// baseDir itself or lies inside it; otherwise it returns null and callers skip the entry.
        /// Example: baseDir C:\in with "a\x.pdf" gives C:\in\a\x.pdf, while "..\x.pdf" resolves to
        /// C:\x.pdf and gives null. Adding the separator to the prefix check stops C:\inbox from
        /// passing as inside C:\in.
        /// </summary>
        private static string ResolveEntryPath(string baseDir, string relative)
        {
            string basePath = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string full = Path.GetFullPath(Path.Combine(baseDir, relative));
            if (full.Equals(basePath, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                return full;
            }
            return null;
        }
        /// <summary>
        /// Writes an in-memory archive into dir and returns the paths of the files written, with
        /// nested archives unpacked recursively. Example: a.zip holding docs/x.pdf and inner.zip
        /// (holding y.xml) gives a\docs\x.pdf and a\inner\y.xml.
        /// </summary>
        private static List<string> ReadZip(DirectoryInfo dir, byte[] memo)
        {
            var result = new List<string>();
            ZipArchive archive = new ZipArchive(new MemoryStream(memo), ZipArchiveMode.Read, true, Encoding.GetEncoding("CP866"));
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                // Each entry is read fully into memory first, because a nested archive needs its
                // bytes to open a new ZipArchive.
                var bytes = entry.Open().ToByteArray(entry.Length);

                if (Path.GetExtension(entry.Name).Equals(".zip", StringComparison.OrdinalIgnoreCase))
                {
                    // A nested archive becomes a folder named after its bare entry name with the
                    // extension removed, directly under dir, whatever folder it had inside the
                    // outer archive.
                    string target = ResolveEntryPath(dir.FullName, entry.Name.Replace(Path.GetExtension(entry.Name), string.Empty));
                    if (target == null) continue;
                    var d = Directory.CreateDirectory(target);
                    result.AddRange(ReadZip(d, bytes));
                }
                else
                {
                    // For a top-level entry the directory part is empty, and ResolveEntryPath then
                    // returns dir itself.
                    string root = Path.GetDirectoryName(entry.FullName);
                    string path = ResolveEntryPath(dir.FullName, root);
                    if (path == null) continue;
                    if (!Directory.Exists(path))
                    {
                        // A file that sits where the entry's folder must go is deleted so the
                        // folder can be created.
                        if (File.Exists(path)) File.Delete(path);
                        Directory.CreateDirectory(path);
                    }
                    // Directory entries have an empty Name; they only create their folder and add
                    // nothing to the result.
                    if (!string.IsNullOrEmpty(entry.Name))
                    {
                        string name = ResolveEntryPath(dir.FullName, Path.Combine(root, entry.Name));
                        if (name == null) continue;
                        File.WriteAllBytes(name, bytes);
                        result.Add(name);
                    }
                }
            }
            return result;
        }
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var combo = sender as ComboBox;
            // The header text looks up the type by key equal to the index; with no match, Value is
            // null.
            var type = ScanDocumentTypeFactory.ScanDocTypes.FirstOrDefault(f => (int)f.Key == combo.SelectedIndex);
            labelHeader.Text = $"Источником документов выбран: {(comboBoxType.SelectedIndex == -1 ? "Не выбран источник документов" : type.Value)}";
            // The banner grows to 97 pixels only for index 1 without checkBoxAstralEdo, so that
            // the longer two-point text fits.
            panelBanner.Height = (combo.SelectedIndex == 1 && !checkBoxAstralEdo.Checked) ? 97 : 57;
            labelSubHeader.Text =  combo.SelectedIndex == (int)ScanDocumentType.ScanDocument ? 
                bannerScan : combo.SelectedIndex == (int)ScanDocumentType.DiscDocument ? bannerDisc : string.Empty;
        }

        private void tbSender_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete clears the owner; the load then refuses to start until another owner is
            // picked.
            if (e.KeyCode == Keys.Delete)
            {
                this._orgId = null;
                tbSender.Text = string.Empty;
            }
        }
        private void tbCounter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this._counterId = null;
                tbCounter.Text = string.Empty;
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void buttonInfo_Click(object sender, EventArgs e)
        {
            // Does nothing until a load has produced a report.
            if (this.sbInfo == null || this.sbInfo.Length == 0) return;
            // The report goes to the temp folder under a name holding the current date, so a later
            // load on the same day overwrites it. Process.Start opens it with the shell's handler
            // for .html files.
            string file = Path.Combine(Path.GetTempPath(), "Информация о загрузке документов с диска " + DateTime.Now.ToString("dd.MM.yyyy") + ".html");
            File.WriteAllText(file, sbInfo.ToString());
            Process.Start(file);
        }
        /// <summary>
        /// Builds the HTML report into sbInfo: inline Bootstrap styles, a heading with the current
        /// time, errorInfo[0] as the summary, then one bold table row for each later entry.
        /// </summary>
        private void PreperationInfo(List<string> errorInfo)
        { 
            // The stylesheet is read relative to the process's current directory, so the report
            // depends on where the program was started.
            string bootStrapStyle = File.ReadAllText(Path.Combine(Environment.CurrentDirectory, "Statistics\\css\\bootstrap.min.css"));

            sbInfo = new StringBuilder($@"
                <style>{bootStrapStyle}</style>
                <h4 style=""margin-left: 10px;"">Информация о загрузке документов {DateTime.Now.ToString("f")}</h4>
                <h5 style=""margin-left: 10px;"">{errorInfo[0]}</h5>
                <h5 style=""margin-left: 10px;"">{string.Empty}</h5>
                <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                ");
            if (errorInfo.Count > 0)
            {
                sbInfo.AppendLine(@"<thead  text-align: center; >
                    <th>Информация о загрузке файлов</th>
                </thead>");
                for (int i = 1; i < errorInfo.Count; i++)
                {
                    sbInfo.AppendLine($"<tr><td style=\"font-weight: bold;\">" + $"{errorInfo[i]}" + "</td>");
                }
            }
        }

        private void checkBoxRecognizeBmpText_CheckedChanged(object sender, EventArgs e)
        {
            // The hidden check box and ToolStripMenuItemGetText both write this setting; neither
            // updates the other on screen.
            LocalSettings.Instance.RecognizeBmpText = checkBoxRecognizeBmpText.Checked;
        }

        private void checkBoxExtractInfo_CheckedChanged(object sender, EventArgs e)
        {
            // Shares this setting with ToolStripMenuItemDocAttribute, and neither control updates
            // the other.
            LocalSettings.Instance.ExtractDocumentInfo = checkBoxExtractInfo.Checked;
        }

        private void checkBoxLoadAgain_CheckedChanged(object sender, EventArgs e)
        {
            // Shares this setting with ToolStripMenuItemLoadEarlyDoc, and neither control updates
            // the other.
            LocalSettings.Instance.AllreadyLoadedInBase = checkBoxLoadAgain.Checked;
        }

        private void ToolStripMenuItemGetText_CheckedChanged(object sender, EventArgs e)
        {
            LocalSettings.Instance.RecognizeBmpText = (sender as ToolStripMenuItem).Checked;
        }

        private void ToolStripMenuItemDocAttribute_CheckedChanged(object sender, EventArgs e)
        {
            LocalSettings.Instance.ExtractDocumentInfo = (sender as ToolStripMenuItem).Checked;
        }

        private void ToolStripMenuItemLoadEarlyDoc_CheckedChanged(object sender, EventArgs e)
        {
            LocalSettings.Instance.AllreadyLoadedInBase = (sender as ToolStripMenuItem).Checked;
        }

        private void checkBoxAstralEdo_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking this box unchecks checkBoxTaxcom. That box's handler then runs first and
            // sets the plain banner and re-enables the subfolder option. The lines below run
            // afterwards and leave the final state: this box's banner and the subfolder option
            // disabled.
            var box = sender as CheckBox;
            if (box.Checked)
                this.checkBoxTaxcom.Checked = false;

            // Unticking restores the folder banner even when another document type is selected.
            labelSubHeader.Text = box.Checked ? bannerAstral : bannerDisc;
            this.checkBoxFullHyerarchy.Enabled = !box.Checked;
        }

        private void checkBoxTaxcom_CheckedChanged(object sender, EventArgs e)
        {
            var box = sender as CheckBox;
            // The mirror of checkBoxAstralEdo_CheckedChanged; the nested handler runs first and
            // this handler's writes win.
            if (box.Checked)
                this.checkBoxAstralEdo.Checked = false;

            labelSubHeader.Text = box.Checked ? bannerTaxcom : bannerDisc;
            this.checkBoxFullHyerarchy.Enabled = !box.Checked;

        }

        /// <summary>
        /// When the option is disabled it is also unchecked, so ProcessFolders never sees it ticked
        /// while the layout check boxes control the search.
        /// </summary>
        private void checkBoxFullHyerarchy_EnabledChanged (object sender, EventArgs e)
        {
            var box = sender as CheckBox;
            if (box == null) return;
            if (!box.Enabled) 
                box.Checked = false;
        }
    }
}
