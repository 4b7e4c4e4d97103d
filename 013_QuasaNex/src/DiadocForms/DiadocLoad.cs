/*
 * Lets the user pick a folder, counts the Diadoc document folders in it and starts an asynchronous
 * load that reports progress as it goes. Setting FolderPath drives the screen: it shows the path
 * and reruns the scan, which sets VirtualDiadoc and the summary label. Toggling the subfolder
 * checkbox runs the same scan. The load button passes the path and checkbox state to LoadDiadoc,
 * disables every button for the run and compares reported progress against VirtualDiadoc. The
 * chosen path is saved in LocalSettings and read back at startup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NLog;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Load;

namespace QuasaNex.DiadocForms
{
    public class DiadocLoad : Form
    {
        /// <summary>
        /// Number of scanned folders holding a DCinfo.b2l file, assigned only by AnalizeFolders;
        /// zero when the folder does not exist.
        /// </summary>
        public int VirtualDiadoc { get; private set; }
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private string _folderPath;
        /// <summary>
        /// The setter has side effects: every assignment refreshes the text box and rescans, so it
        /// reads checkBoxSubDir and needs the designer controls to exist.
        /// </summary>
        private string FolderPath
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                textBoxFolderPath.Text = _folderPath;
                AnalizeFolders();
            }
        }

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private CheckBox checkBoxSubDir;
        private Button buttonLoadDisk;
        private Label labelInfo;
        private Button buttonFolder;
        private TextBox textBoxFolderPath;
        
        public DiadocLoad()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because assigning FolderPath touches
            // textBoxFolderPath, labelInfo and checkBoxSubDir.
            Initialize();
        }

        private void Initialize()
        {
            labelInfo.Text = string.Empty;
            // Falls back to the user's Personal folder when no path was saved; the assignment runs
            // the first scan with the checkbox in its designer default, unchecked.
            FolderPath = string.IsNullOrEmpty(LocalSettings.GetValue("FolderPath"))
                ? Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                : LocalSettings.GetValue("FolderPath");
        }

        private async void ButtonLoadDisk_Click(object sender, EventArgs e)
        {
            // A missing folder makes the click do nothing, leaving the buttons enabled.
            if (Directory.Exists(FolderPath))
            {
                this.GetAllControls<Button>().ForEach(p => p.Enabled = false);

                var diadocLoad = new LoadDiadoc(FolderPath, this.checkBoxSubDir.Checked);
                // The Progress<int> is created on the UI thread, so its callback runs there and
                // may touch labelInfo. Each report carries the running count; the message box
                // appears only on an exact match with VirtualDiadoc, e.g. 12 of 12.
                var progress = new Progress<int>(per =>
                {
                    labelInfo.Text = $"Загружено документов: {per} из {this.VirtualDiadoc}";
                    if (per == VirtualDiadoc)
                    {
                        MessageBoxEx.Show(this, labelInfo.Text, "Баланс-2: Архив ЭДО");
                    }
                });
                new Configuratity().GetConnectionString();
                _logger.Info($"Начало загрузки {VirtualDiadoc} документов Диадок.");
                // The call is awaited, so the buttons are re-enabled only after loading completes.
                try
                {
                    await diadocLoad.LoadingAsync(progress);
                }
                finally
                {
                    // The finally block re-enables the buttons even when LoadingAsync throws.
                    this.GetAllControls<Button>().ForEach(p => p.Enabled = true);
                }
            }
        }

        private void buttonFolder_Click(object sender, EventArgs e)
        {
            var fb = new FolderBrowserDialog { SelectedPath = FolderPath };
            if (fb.ShowDialog() == DialogResult.OK)
            {
                // Assigning the property rescans the new folder before the path is saved for the
                // next start.
                FolderPath = fb.SelectedPath;
                LocalSettings.SetValue("FolderPath", FolderPath);
            }
        }

        /// <summary>
        /// Counts the start folder plus, with the checkbox on, every readable descendant folder;
        /// each folder with at least one DCinfo.b2l counts once. Example: a root holding the file,
        /// with subfolder A holding it and B without it, gives 2 when checked and 1 when unchecked.
        /// </summary>
        private void AnalizeFolders()
        {
            if (!Directory.Exists(FolderPath))
            {
                this.VirtualDiadoc = 0;
                this.labelInfo.Text = string.Empty;
                return;
            }
            var info = new DirectoryInfo(FolderPath);
            var allFolderList = new List<DirectoryInfo> { info };
            if (this.checkBoxSubDir.Checked)
                AddSubDirectories(info, allFolderList);

            this.VirtualDiadoc = (from subDirList in allFolderList
                                    where subDirList.GetFiles("DCinfo.b2l").Count() > 0
                                   select subDirList).Count();
            // The label shows only the last segment of the path, with a subfolder note when the
            // box is checked.
            this.labelInfo.Text = $"В папке{(this.checkBoxSubDir.Checked ? " (с подпапками) " : " " )}\"{new DirectoryInfo(this.FolderPath).Name}\" содержится документов Диадок: {this.VirtualDiadoc} ";
        }

        /// <summary>
        /// Depth-first and preorder: each readable subfolder is added before its own children. If
        /// listing a folder's subfolders is denied, that branch ends. A subfolder whose file
        /// listing is denied is dropped together with its whole subtree.
        /// </summary>
        private static void AddSubDirectories(DirectoryInfo dir, List<DirectoryInfo> list)
        {
            DirectoryInfo[] subDirs;
            try
            {
                subDirs = dir.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            foreach (var sub in subDirs)
            {
                try
                {
                    // The result is discarded; the call only tests that the files can be listed,
                    // so the later count in AnalizeFolders does not hit the same denial.
                    sub.GetFiles("DCinfo.b2l");
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }
                list.Add(sub);
                AddSubDirectories(sub, list);
            }
        }

        private void checkBoxSubDir_CheckedChanged(object sender, EventArgs e)
        {
            AnalizeFolders();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Initialize clears the label's "555" placeholder, and the checkbox
        /// handler wired here makes each toggle rescan.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocLoad));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.textBoxFolderPath = new System.Windows.Forms.TextBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.checkBoxSubDir = new System.Windows.Forms.CheckBox();
            this.buttonLoadDisk = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonFolder);
            this.groupBox1.Controls.Add(this.textBoxFolderPath);
            this.groupBox1.Controls.Add(this.labelInfo);
            this.groupBox1.Controls.Add(this.checkBoxSubDir);
            this.groupBox1.Controls.Add(this.buttonLoadDisk);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(664, 105);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Файлы из папок";
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(6, 45);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(129, 23);
            this.buttonFolder.TabIndex = 5;
            this.buttonFolder.Text = "Выбрать папку";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // textBoxFolderPath
            // 
            this.textBoxFolderPath.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFolderPath.Location = new System.Drawing.Point(6, 19);
            this.textBoxFolderPath.Name = "textBoxFolderPath";
            this.textBoxFolderPath.ReadOnly = true;
            this.textBoxFolderPath.Size = new System.Drawing.Size(543, 20);
            this.textBoxFolderPath.TabIndex = 4;
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(167, 50);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(382, 52);
            this.labelInfo.TabIndex = 3;
            this.labelInfo.Text = "555";
            // 
            // checkBoxSubDir
            // 
            this.checkBoxSubDir.AutoSize = true;
            this.checkBoxSubDir.Location = new System.Drawing.Point(6, 73);
            this.checkBoxSubDir.Name = "checkBoxSubDir";
            this.checkBoxSubDir.Size = new System.Drawing.Size(146, 17);
            this.checkBoxSubDir.TabIndex = 2;
            this.checkBoxSubDir.Text = "Загружать из подпапок";
            this.checkBoxSubDir.UseVisualStyleBackColor = true;
            this.checkBoxSubDir.CheckedChanged += new System.EventHandler(this.checkBoxSubDir_CheckedChanged);
            // 
            // buttonLoadDisk
            // 
            this.buttonLoadDisk.BackColor = System.Drawing.Color.Moccasin;
            this.buttonLoadDisk.Location = new System.Drawing.Point(571, 19);
            this.buttonLoadDisk.Name = "buttonLoadDisk";
            this.buttonLoadDisk.Size = new System.Drawing.Size(81, 44);
            this.buttonLoadDisk.TabIndex = 1;
            this.buttonLoadDisk.Text = "Загрузить";
            this.buttonLoadDisk.UseVisualStyleBackColor = false;
            this.buttonLoadDisk.Click += new System.EventHandler(this.ButtonLoadDisk_Click);
            // 
            // DiadocLoad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 255);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiadocLoad";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Загрузка документов системы Диадок";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
