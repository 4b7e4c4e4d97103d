/*
 * Dialog that lets the user pick a folder, counts how many folders under it contain a Files.b2t
 * file, and runs an asynchronous LoadFns load with progress shown. Assigning FolderPath refreshes
 * the path box and recounts, as does toggling the subfolder checkbox. During a load all buttons
 * are disabled; the label and log box update from progress reports, and the buttons return when
 * the load ends.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using QuasaNex.Core;

using QuasaNex.Core.Classes;
using QuasaNex.Core.Helpers;
using QuasaNex.Load;

namespace QuasaNex.Forms.DossierForms {
    public partial class FnsLoad:Form {
        readonly internal NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private string _folderPath;
        /// <summary>
        /// The setter has side effects: it shows the path and reruns AnalizeFolders, so the
        /// assignment in Initialize already fills labelInfo.
        /// </summary>
        private string FolderPath {
            get => _folderPath;
            set {
                _folderPath = value;
                textBoxFolderPath.Text = _folderPath;
                AnalizeFolders();
            }
        }
        /// <summary>
        /// Result of the last AnalizeFolders count, used as the progress total; with the checkbox
        /// set, a root plus three subfolders each holding Files.b2t gives 4.
        /// </summary>
        public int VirtualFns { get; private set; }
        public FnsLoad() {
            InitializeComponent();
            Initialize();
        }
        private void Initialize() {
            labelInfo.Text = string.Empty;
            // Falls back to the user's personal folder when no path is saved.
            FolderPath = string.IsNullOrEmpty(LocalSettings.Instance.FolderPath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : LocalSettings.Instance.FolderPath;
        }

        private void buttonFolder_Click(object sender, EventArgs e) {
            var folderDialog = new FolderBrowserDialog {
                SelectedPath = FolderPath
            };
            if(folderDialog.ShowDialog() == DialogResult.OK) {
                FolderPath = folderDialog.SelectedPath;
                // The path is saved only after the dialog returns OK.
                LocalSettings.SetValue("FolderPath", FolderPath);
            }
        }

        private async void ButtonLoadDisk_Click(object sender, EventArgs e) {
            LoadFns loadFns;
            textBoxLoadInfo.Text = string.Empty;
            // If the folder no longer exists, only the log box is cleared.
            if(Directory.Exists(FolderPath)) {
                this.GetAllControls<Button>().ForEach(p => p.Enabled = false);

                loadFns = new LoadFns(FolderPath,checkBoxSubDir.Checked);

                // Progress created on the UI thread runs this callback there, so controls are
                // touched directly; the message box shows once the reported count equals
                // VirtualFns.
                var info = new Progress<int>(per => {
                    textBoxLoadInfo.Text = loadFns.LoadsLog;
                    labelInfo.Text = $"Загружено документов: {per} из {VirtualFns}";
                    if(per == VirtualFns) {
                        MessageBoxEx.Show(this,labelInfo.Text,"Баланс-2: Архив ЭДО");
                    }
                });
                new Configuratity().
                    GetConnectionString();

                _logger.Info($"Начало загрузки {VirtualFns} документов Диадок.");
                // The call is awaited, so the buttons are re-enabled only when the load finishes.
                try {
                    await loadFns.LoadingAsync(info);
                } catch(Exception ex) {
                    _logger.Error(ex);
                } finally {
                    this.GetAllControls<Button>().ForEach(p => p.Enabled = true);
                }
            }
        }
        private void AnalizeFolders() {
            var folder = new DirectoryInfo(FolderPath);
            var folders = new List<DirectoryInfo> { folder };
            // The root is always in the list; a missing root is then dropped by the Exists filter,
            // giving 0.
            if(checkBoxSubDir.Checked && folder.Exists) {
                folders.AddRange(folder.GetDirectories("*",SearchOption.AllDirectories).ToList());
            }
            VirtualFns = folders.Count(c => c.Exists && c.GetFiles("Files.b2t").Count() > 0);
            labelInfo.Text = $"В папке{(checkBoxSubDir.Checked ? " (с подпапками) " : " ")}\"{new DirectoryInfo(FolderPath).Name}\" содержится документов налоговой отчетности: {VirtualFns} ";
        }
        /// <summary>
        /// Rescans so the count matches the new subfolder setting.
        /// </summary>
        private void checkBoxSubDir_CheckedChanged(object sender,EventArgs e) {
            AnalizeFolders();
        }
    }
}
