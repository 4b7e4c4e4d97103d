using System.ComponentModel;
using System.Windows.Forms;
using RENBERIO.QuasaNex.Backup.Properties;

namespace RENBERIO.QuasaNex.Backup
{
    partial class BackupForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treConn;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripMenuItem файлToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miExit;
        private System.Windows.Forms.ToolStripButton tsbConnect;
        private ImageList imgList;
        private TabControl tabControl;
        private TabPage tpBackup;
        private TabPage tpRestore;
        private GroupBox gbBackupPath;
        private Button btnChoosCustomBackupDir;
        private TextBox tbCustomBackupDir;
        private RadioButton rgbDefaultDir;
        private RadioButton rgbCustomDir;
        private Button btnBackup;
        private Button btnRestore;
        private GroupBox gbRestoreDir;
        private Button btnChooseCustomRestoreDir;
        private TextBox tbCustomRestoreDir;
        private RadioButton rbDefaultRestoreDir;
        private RadioButton rbCustomRestoreDir;
        private GroupBox groupBox1;
        private TextBox tbDbNameFromBackup;
        private Label label1;
        private Button btnChooseBackupFilePath;
        private TextBox tbBackupFilePath;
        private Label label2;
        private TabPage tpMap;
        private GroupBox gbMap;
        private Label label5;
        private TextBox tbMapDbName;
        private Label label4;
        private Button btnMapExec;
        private TextBox tbMapUserName;
        private Label label3;
        private ToolStripMenuItem miTools;
        private ToolStripMenuItem miConnectionInfo;
        private TabPage tpConnectionInfo;
        private Button btnHideConnInfo;
        private ToolStripMenuItem miBackup;
        private ToolStripMenuItem miRestore;
        private ToolStripSeparator toolStripMenuItem1;
        private Button btnHideBackup;
        private Button btnHideRestore;
        private Button btnHideMap;
        private ToolStripMenuItem miMap;
        private ToolStripMenuItem miConnect;
        private GroupBox groupBox2;
        private TextBox tbDbName;
        private TextBox tbPassword;
        private Label label7;
        private TextBox tbServerName;
        private Label label6;
        private TextBox tbUser;
        private Label label8;
        private Label label9;
        private ToolStripSeparator toolStripMenuItem2;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem cmiBackup;
        private ToolStripMenuItem cmiRestore;
        private ToolStripMenuItem cmiMap;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem cmiConnectionInfo;
        private ToolStripStatusLabel slbVersion;
        private ToolStripStatusLabel tslbConnectionInfo;
        private ToolStripTextBox tstboxLastBackup;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupForm));
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            miExit = new System.Windows.Forms.ToolStripMenuItem();
            miTools = new System.Windows.Forms.ToolStripMenuItem();
            miConnect = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            miBackup = new System.Windows.Forms.ToolStripMenuItem();
            miRestore = new System.Windows.Forms.ToolStripMenuItem();
            miMap = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            miConnectionInfo = new System.Windows.Forms.ToolStripMenuItem();
            tstboxLastBackup = new System.Windows.Forms.ToolStripTextBox();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            slbVersion = new System.Windows.Forms.ToolStripStatusLabel();
            tslbConnectionInfo = new System.Windows.Forms.ToolStripStatusLabel();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            treConn = new System.Windows.Forms.TreeView();
            contextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            cmiBackup = new System.Windows.Forms.ToolStripMenuItem();
            cmiRestore = new System.Windows.Forms.ToolStripMenuItem();
            cmiMap = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            cmiConnectionInfo = new System.Windows.Forms.ToolStripMenuItem();
            imgList = new System.Windows.Forms.ImageList(components);
            label2 = new System.Windows.Forms.Label();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            tsbConnect = new System.Windows.Forms.ToolStripButton();
            tabControl = new System.Windows.Forms.TabControl();
            tpBackup = new System.Windows.Forms.TabPage();
            btnHideBackup = new System.Windows.Forms.Button();
            btnBackup = new System.Windows.Forms.Button();
            gbBackupPath = new System.Windows.Forms.GroupBox();
            btnChoosCustomBackupDir = new System.Windows.Forms.Button();
            tbCustomBackupDir = new System.Windows.Forms.TextBox();
            rgbDefaultDir = new System.Windows.Forms.RadioButton();
            rgbCustomDir = new System.Windows.Forms.RadioButton();
            tpRestore = new System.Windows.Forms.TabPage();
            btnHideRestore = new System.Windows.Forms.Button();
            groupBox1 = new System.Windows.Forms.GroupBox();
            tbDbNameFromBackup = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            btnChooseBackupFilePath = new System.Windows.Forms.Button();
            tbBackupFilePath = new System.Windows.Forms.TextBox();
            btnRestore = new System.Windows.Forms.Button();
            gbRestoreDir = new System.Windows.Forms.GroupBox();
            btnChooseCustomRestoreDir = new System.Windows.Forms.Button();
            tbCustomRestoreDir = new System.Windows.Forms.TextBox();
            rbDefaultRestoreDir = new System.Windows.Forms.RadioButton();
            rbCustomRestoreDir = new System.Windows.Forms.RadioButton();
            tpMap = new System.Windows.Forms.TabPage();
            btnHideMap = new System.Windows.Forms.Button();
            gbMap = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            tbMapDbName = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            btnMapExec = new System.Windows.Forms.Button();
            tbMapUserName = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            tpConnectionInfo = new System.Windows.Forms.TabPage();
            groupBox2 = new System.Windows.Forms.GroupBox();
            tbDbName = new System.Windows.Forms.TextBox();
            tbPassword = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            tbServerName = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            tbUser = new System.Windows.Forms.TextBox();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            btnHideConnInfo = new System.Windows.Forms.Button();
            menuStrip1.SuspendLayout();
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            contextMenu.SuspendLayout();
            toolStrip1.SuspendLayout();
            tabControl.SuspendLayout();
            tpBackup.SuspendLayout();
            gbBackupPath.SuspendLayout();
            tpRestore.SuspendLayout();
            groupBox1.SuspendLayout();
            gbRestoreDir.SuspendLayout();
            tpMap.SuspendLayout();
            gbMap.SuspendLayout();
            tpConnectionInfo.SuspendLayout();
            groupBox2.SuspendLayout();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { файлToolStripMenuItem, miTools, tstboxLastBackup });
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            menuStrip1.Size = new System.Drawing.Size(825, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            // 
            // файлToolStripMenuItem
            // 
            файлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { miExit });
            файлToolStripMenuItem.Name = "файлToolStripMenuItem";
            файлToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            файлToolStripMenuItem.Text = "Файл";
            // 
            // miExit
            // 
            miExit.Name = "miExit";
            miExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            miExit.Size = new System.Drawing.Size(151, 22);
            miExit.Text = "Выход";
            miExit.Click += new System.EventHandler(miExit_Click);
            // 
            // miTools
            // 
            miTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { miConnect, toolStripMenuItem2, miBackup, miRestore, miMap, toolStripMenuItem1, miConnectionInfo });
            miTools.Name = "miTools";
            miTools.Size = new System.Drawing.Size(95, 20);
            miTools.Text = "Инструменты";
            // 
            // miConnect
            // 
            miConnect.Name = "miConnect";
            miConnect.Size = new System.Drawing.Size(349, 22);
            miConnect.Text = "Соединиться с БД";
            miConnect.Click += new System.EventHandler(miConnect_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(346, 6);
            // 
            // miBackup
            // 
            miBackup.Enabled = false;
            miBackup.Name = "miBackup";
            miBackup.Size = new System.Drawing.Size(349, 22);
            miBackup.Text = "Создать резервную копию";
            miBackup.Click += new System.EventHandler(miBackup_Click);
            // 
            // miRestore
            // 
            miRestore.Enabled = false;
            miRestore.Name = "miRestore";
            miRestore.Size = new System.Drawing.Size(349, 22);
            miRestore.Text = "Восстановить из резервной копии";
            miRestore.Click += new System.EventHandler(miRestore_Click);
            // 
            // miMap
            // 
            miMap.Enabled = false;
            miMap.Name = "miMap";
            miMap.Size = new System.Drawing.Size(349, 22);
            miMap.Text = "Сопоставление пользователей";
            miMap.Click += new System.EventHandler(miMap_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(346, 6);
            // 
            // miConnectionInfo
            // 
            miConnectionInfo.Name = "miConnectionInfo";
            miConnectionInfo.Size = new System.Drawing.Size(349, 22);
            miConnectionInfo.Text = "Настройки соединения с БД Баланс-2: Архив ЭДО";
            miConnectionInfo.Click += new System.EventHandler(miConnectionInfo_Click);
            // 
            // tstboxLastBackup
            // 
            tstboxLastBackup.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            tstboxLastBackup.Font = new System.Drawing.Font("Segoe UI", 9F);
            tstboxLastBackup.Name = "tstboxLastBackup";
            tstboxLastBackup.ReadOnly = true;
            tstboxLastBackup.Size = new System.Drawing.Size(100, 23);
            tstboxLastBackup.Visible = false;
            // 
            // statusStrip1
            // 
            statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { slbVersion, tslbConnectionInfo });
            statusStrip1.Location = new System.Drawing.Point(0, 426);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(825, 24);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // slbVersion
            // 
            slbVersion.Name = "slbVersion";
            slbVersion.Size = new System.Drawing.Size(118, 19);
            slbVersion.Text = "toolStripStatusLabel1";
            // 
            // tslbConnectionInfo
            // 
            tslbConnectionInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            tslbConnectionInfo.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            tslbConnectionInfo.Name = "tslbConnectionInfo";
            tslbConnectionInfo.Size = new System.Drawing.Size(164, 19);
            tslbConnectionInfo.Text = "Информация о соединении";
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 24);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(treConn);
            splitContainer1.Panel1.Controls.Add(label2);
            splitContainer1.Panel1.Controls.Add(toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(tabControl);
            splitContainer1.Panel2MinSize = 100;
            splitContainer1.Size = new System.Drawing.Size(825, 402);
            splitContainer1.SplitterDistance = 282;
            splitContainer1.TabIndex = 2;
            // 
            // treConn
            // 
            treConn.ContextMenuStrip = contextMenu;
            treConn.Dock = System.Windows.Forms.DockStyle.Fill;
            treConn.FullRowSelect = true;
            treConn.ImageIndex = 0;
            treConn.ImageList = imgList;
            treConn.Location = new System.Drawing.Point(0, 43);
            treConn.Name = "treConn";
            treConn.SelectedImageIndex = 0;
            treConn.ShowLines = false;
            treConn.ShowPlusMinus = false;
            treConn.Size = new System.Drawing.Size(282, 359);
            treConn.TabIndex = 1;
            treConn.AfterSelect += treConn_AfterSelect;
            // 
            // contextMenu
            // 
            contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cmiBackup, cmiRestore, cmiMap, toolStripSeparator2, cmiConnectionInfo });
            contextMenu.Name = "contextMenu";
            contextMenu.Size = new System.Drawing.Size(350, 98);
            contextMenu.Opening += contextMenu_Opening;
            // 
            // cmiBackup
            // 
            cmiBackup.Name = "cmiBackup";
            cmiBackup.Size = new System.Drawing.Size(349, 22);
            cmiBackup.Text = "Создать резервную копию";
            cmiBackup.Click += cmiBackup_Click;
            // 
            // cmiRestore
            // 
            cmiRestore.Name = "cmiRestore";
            cmiRestore.Size = new System.Drawing.Size(349, 22);
            cmiRestore.Text = "Восстановить из резервной копии";
            cmiRestore.Click += cmiRestore_Click;
            // 
            // cmiMap
            // 
            cmiMap.Name = "cmiMap";
            cmiMap.Size = new System.Drawing.Size(349, 22);
            cmiMap.Text = "Сопоставление пользователей";
            cmiMap.Click += cmiMap_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(346, 6);
            // 
            // cmiConnectionInfo
            // 
            cmiConnectionInfo.Name = "cmiConnectionInfo";
            cmiConnectionInfo.Size = new System.Drawing.Size(349, 22);
            cmiConnectionInfo.Text = "Настройки соединения с БД Баланс-2: Архив ЭДО";
            cmiConnectionInfo.Click += cmiConnectionInfo_Click;
            // 
            // imgList
            // 
            imgList.Images.Add(Resources.db_16); // db_16.png, from Resources.resx: an ImageListStreamer can't be written under Mono
            imgList.TransparentColor = System.Drawing.Color.Transparent;
            imgList.Images.SetKeyName(0, "db_16.png");
            // 
            // label2
            // 
            label2.Dock = System.Windows.Forms.DockStyle.Top;
            label2.Location = new System.Drawing.Point(0, 27);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(282, 16);
            label2.TabIndex = 2;
            label2.Text = "Соединение с базой данных:";
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsbConnect });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(282, 27);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // tsbConnect
            // 
            tsbConnect.Image = Resources.connect_16;
            tsbConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbConnect.Name = "tsbConnect";
            tsbConnect.Size = new System.Drawing.Size(129, 24);
            tsbConnect.Text = "Соединиться с БД";
            tsbConnect.ToolTipText = "Соединиться с базой данных";
            tsbConnect.Click += tsbConnect_Click;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tpBackup);
            tabControl.Controls.Add(tpRestore);
            tabControl.Controls.Add(tpMap);
            tabControl.Controls.Add(tpConnectionInfo);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(539, 402);
            tabControl.TabIndex = 0;
            // 
            // tpBackup
            // 
            tpBackup.Controls.Add(btnHideBackup);
            tpBackup.Controls.Add(btnBackup);
            tpBackup.Controls.Add(gbBackupPath);
            tpBackup.Location = new System.Drawing.Point(4, 22);
            tpBackup.Name = "tpBackup";
            tpBackup.Padding = new System.Windows.Forms.Padding(3);
            tpBackup.Size = new System.Drawing.Size(531, 376);
            tpBackup.TabIndex = 0;
            tpBackup.Text = "Создать резервную копию";
            tpBackup.UseVisualStyleBackColor = true;
            // 
            // btnHideBackup
            // 
            btnHideBackup.Location = new System.Drawing.Point(415, 349);
            btnHideBackup.Name = "btnHideBackup";
            btnHideBackup.Size = new System.Drawing.Size(108, 23);
            btnHideBackup.TabIndex = 28;
            btnHideBackup.Text = "Скрыть вкладку";
            btnHideBackup.UseVisualStyleBackColor = true;
            btnHideBackup.Click += btnHideBackup_Click;
            // 
            // btnBackup
            // 
            btnBackup.Location = new System.Drawing.Point(320, 116);
            btnBackup.Name = "btnBackup";
            btnBackup.Size = new System.Drawing.Size(163, 25);
            btnBackup.TabIndex = 3;
            btnBackup.Text = "Создать резервную копию";
            btnBackup.UseVisualStyleBackColor = true;
            btnBackup.Click += btnBackup_Click;
            // 
            // gbBackupPath
            // 
            gbBackupPath.Controls.Add(btnChoosCustomBackupDir);
            gbBackupPath.Controls.Add(tbCustomBackupDir);
            gbBackupPath.Controls.Add(rgbDefaultDir);
            gbBackupPath.Controls.Add(rgbCustomDir);
            gbBackupPath.Location = new System.Drawing.Point(3, 6);
            gbBackupPath.Name = "gbBackupPath";
            gbBackupPath.Size = new System.Drawing.Size(477, 99);
            gbBackupPath.TabIndex = 2;
            gbBackupPath.TabStop = false;
            gbBackupPath.Text = "Папка, в которой будет создана резервная копия";
            // 
            // btnChoosCustomBackupDir
            // 
            btnChoosCustomBackupDir.Location = new System.Drawing.Point(415, 62);
            btnChoosCustomBackupDir.Name = "btnChoosCustomBackupDir";
            btnChoosCustomBackupDir.Size = new System.Drawing.Size(30, 23);
            btnChoosCustomBackupDir.TabIndex = 3;
            btnChoosCustomBackupDir.Text = "...";
            btnChoosCustomBackupDir.UseVisualStyleBackColor = true;
            btnChoosCustomBackupDir.Click += btnChoosCustomBackupDir_Click;
            // 
            // tbCustomBackupDir
            // 
            tbCustomBackupDir.Location = new System.Drawing.Point(42, 65);
            tbCustomBackupDir.Name = "tbCustomBackupDir";
            tbCustomBackupDir.Size = new System.Drawing.Size(367, 20);
            tbCustomBackupDir.TabIndex = 2;
            // 
            // rgbDefaultDir
            // 
            rgbDefaultDir.AutoSize = true;
            rgbDefaultDir.Checked = true;
            rgbDefaultDir.Location = new System.Drawing.Point(6, 19);
            rgbDefaultDir.Name = "rgbDefaultDir";
            rgbDefaultDir.Size = new System.Drawing.Size(301, 17);
            rgbDefaultDir.TabIndex = 0;
            rgbDefaultDir.TabStop = true;
            rgbDefaultDir.Text = "Папка по умолчанию для резервных копий SQL Server";
            rgbDefaultDir.UseVisualStyleBackColor = true;
            // 
            // rgbCustomDir
            // 
            rgbCustomDir.AutoSize = true;
            rgbCustomDir.Location = new System.Drawing.Point(6, 42);
            rgbCustomDir.Name = "rgbCustomDir";
            rgbCustomDir.Size = new System.Drawing.Size(365, 17);
            rgbCustomDir.TabIndex = 1;
            rgbCustomDir.Text = "Другая папка (должна существовать на компьютере с SQL Server)";
            rgbCustomDir.UseVisualStyleBackColor = true;
            // 
            // tpRestore
            // 
            tpRestore.Controls.Add(btnHideRestore);
            tpRestore.Controls.Add(groupBox1);
            tpRestore.Controls.Add(btnRestore);
            tpRestore.Controls.Add(gbRestoreDir);
            tpRestore.Location = new System.Drawing.Point(4, 22);
            tpRestore.Name = "tpRestore";
            tpRestore.Padding = new System.Windows.Forms.Padding(3);
            tpRestore.Size = new System.Drawing.Size(531, 376);
            tpRestore.TabIndex = 1;
            tpRestore.Text = "Восстановить из резервной копии";
            tpRestore.UseVisualStyleBackColor = true;
            // 
            // btnHideRestore
            // 
            btnHideRestore.Location = new System.Drawing.Point(415, 349);
            btnHideRestore.Name = "btnHideRestore";
            btnHideRestore.Size = new System.Drawing.Size(108, 23);
            btnHideRestore.TabIndex = 30;
            btnHideRestore.Text = "Скрыть вкладку";
            btnHideRestore.UseVisualStyleBackColor = true;
            btnHideRestore.Click += btnHideRestore_Click;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(tbDbNameFromBackup);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(btnChooseBackupFilePath);
            groupBox1.Controls.Add(tbBackupFilePath);
            groupBox1.Location = new System.Drawing.Point(6, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(477, 81);
            groupBox1.TabIndex = 6;
            groupBox1.TabStop = false;
            groupBox1.Text = "Выберите файл резервной копии";
            // 
            // tbDbNameFromBackup
            // 
            tbDbNameFromBackup.Location = new System.Drawing.Point(87, 45);
            tbDbNameFromBackup.Name = "tbDbNameFromBackup";
            tbDbNameFromBackup.Size = new System.Drawing.Size(348, 20);
            tbDbNameFromBackup.TabIndex = 7;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 48);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(75, 13);
            label1.TabIndex = 6;
            label1.Text = "База данных:";
            // 
            // btnChooseBackupFilePath
            // 
            btnChooseBackupFilePath.Location = new System.Drawing.Point(441, 17);
            btnChooseBackupFilePath.Name = "btnChooseBackupFilePath";
            btnChooseBackupFilePath.Size = new System.Drawing.Size(30, 23);
            btnChooseBackupFilePath.TabIndex = 5;
            btnChooseBackupFilePath.Text = "...";
            btnChooseBackupFilePath.UseVisualStyleBackColor = true;
            btnChooseBackupFilePath.Click += btnChooseBackupFilePath_Click;
            // 
            // tbBackupFilePath
            // 
            tbBackupFilePath.Location = new System.Drawing.Point(6, 19);
            tbBackupFilePath.Name = "tbBackupFilePath";
            tbBackupFilePath.Size = new System.Drawing.Size(429, 20);
            tbBackupFilePath.TabIndex = 4;
            // 
            // btnRestore
            // 
            btnRestore.Location = new System.Drawing.Point(278, 198);
            btnRestore.Name = "btnRestore";
            btnRestore.Size = new System.Drawing.Size(199, 25);
            btnRestore.TabIndex = 4;
            btnRestore.Text = "Восстановить из резервной копии";
            btnRestore.UseVisualStyleBackColor = true;
            btnRestore.Click += btnRestore_Click;
            // 
            // gbRestoreDir
            // 
            gbRestoreDir.Controls.Add(btnChooseCustomRestoreDir);
            gbRestoreDir.Controls.Add(tbCustomRestoreDir);
            gbRestoreDir.Controls.Add(rbDefaultRestoreDir);
            gbRestoreDir.Controls.Add(rbCustomRestoreDir);
            gbRestoreDir.Location = new System.Drawing.Point(6, 93);
            gbRestoreDir.Name = "gbRestoreDir";
            gbRestoreDir.Size = new System.Drawing.Size(477, 99);
            gbRestoreDir.TabIndex = 3;
            gbRestoreDir.TabStop = false;
            gbRestoreDir.Text = "Папка, в которой будет расположена БД после восстановления";
            // 
            // btnChooseCustomRestoreDir
            // 
            btnChooseCustomRestoreDir.Location = new System.Drawing.Point(415, 62);
            btnChooseCustomRestoreDir.Name = "btnChooseCustomRestoreDir";
            btnChooseCustomRestoreDir.Size = new System.Drawing.Size(30, 23);
            btnChooseCustomRestoreDir.TabIndex = 3;
            btnChooseCustomRestoreDir.Text = "...";
            btnChooseCustomRestoreDir.UseVisualStyleBackColor = true;
            // 
            // tbCustomRestoreDir
            // 
            tbCustomRestoreDir.Location = new System.Drawing.Point(42, 65);
            tbCustomRestoreDir.Name = "tbCustomRestoreDir";
            tbCustomRestoreDir.Size = new System.Drawing.Size(367, 20);
            tbCustomRestoreDir.TabIndex = 2;
            // 
            // rbDefaultRestoreDir
            // 
            rbDefaultRestoreDir.AutoSize = true;
            rbDefaultRestoreDir.Checked = true;
            rbDefaultRestoreDir.Location = new System.Drawing.Point(6, 19);
            rbDefaultRestoreDir.Name = "rbDefaultRestoreDir";
            rbDefaultRestoreDir.Size = new System.Drawing.Size(333, 17);
            rbDefaultRestoreDir.TabIndex = 0;
            rbDefaultRestoreDir.TabStop = true;
            rbDefaultRestoreDir.Text = "Папка определяется настройками по умолчанию SQL Server";
            rbDefaultRestoreDir.UseVisualStyleBackColor = true;
            // 
            // rbCustomRestoreDir
            // 
            rbCustomRestoreDir.AutoSize = true;
            rbCustomRestoreDir.Location = new System.Drawing.Point(6, 42);
            rbCustomRestoreDir.Name = "rbCustomRestoreDir";
            rbCustomRestoreDir.Size = new System.Drawing.Size(95, 17);
            rbCustomRestoreDir.TabIndex = 1;
            rbCustomRestoreDir.Text = "Другая папка";
            rbCustomRestoreDir.UseVisualStyleBackColor = true;
            // 
            // tpMap
            // 
            tpMap.Controls.Add(btnHideMap);
            tpMap.Controls.Add(gbMap);
            tpMap.Location = new System.Drawing.Point(4, 22);
            tpMap.Name = "tpMap";
            tpMap.Padding = new System.Windows.Forms.Padding(3);
            tpMap.Size = new System.Drawing.Size(531, 373);
            tpMap.TabIndex = 2;
            tpMap.Text = "Сопоставление пользователей";
            tpMap.UseVisualStyleBackColor = true;
            // 
            // btnHideMap
            // 
            btnHideMap.Location = new System.Drawing.Point(415, 349);
            btnHideMap.Name = "btnHideMap";
            btnHideMap.Size = new System.Drawing.Size(108, 23);
            btnHideMap.TabIndex = 32;
            btnHideMap.Text = "Скрыть вкладку";
            btnHideMap.UseVisualStyleBackColor = true;
            btnHideMap.Click += btnHideMap_Click;
            // 
            // gbMap
            // 
            gbMap.Controls.Add(label5);
            gbMap.Controls.Add(tbMapDbName);
            gbMap.Controls.Add(label4);
            gbMap.Controls.Add(btnMapExec);
            gbMap.Controls.Add(tbMapUserName);
            gbMap.Controls.Add(label3);
            gbMap.Location = new System.Drawing.Point(6, 6);
            gbMap.Name = "gbMap";
            gbMap.Size = new System.Drawing.Size(482, 196);
            gbMap.TabIndex = 8;
            gbMap.TabStop = false;
            gbMap.Text = "Сопоставление пользователей";
            // 
            // label5
            // 
            label5.BackColor = System.Drawing.Color.LemonChiffon;
            label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label5.Location = new System.Drawing.Point(6, 21);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(467, 72);
            label5.TabIndex = 10;
            label5.Text = resources.GetString("label5.Text");
            // 
            // tbMapDbName
            // 
            tbMapDbName.Location = new System.Drawing.Point(120, 105);
            tbMapDbName.Name = "tbMapDbName";
            tbMapDbName.Size = new System.Drawing.Size(353, 20);
            tbMapDbName.TabIndex = 9;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(8, 108);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(75, 13);
            label4.TabIndex = 8;
            label4.Text = "База данных:";
            // 
            // btnMapExec
            // 
            btnMapExec.Location = new System.Drawing.Point(378, 157);
            btnMapExec.Name = "btnMapExec";
            btnMapExec.Size = new System.Drawing.Size(95, 25);
            btnMapExec.TabIndex = 8;
            btnMapExec.Text = "Выполнить";
            btnMapExec.UseVisualStyleBackColor = true;
            btnMapExec.Click += btnMapExec_Click;
            // 
            // tbMapUserName
            // 
            tbMapUserName.Location = new System.Drawing.Point(120, 131);
            tbMapUserName.Name = "tbMapUserName";
            tbMapUserName.Size = new System.Drawing.Size(353, 20);
            tbMapUserName.TabIndex = 9;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(8, 134);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(106, 13);
            label3.TabIndex = 8;
            label3.Text = "Имя пользователя:";
            // 
            // tpConnectionInfo
            // 
            tpConnectionInfo.Controls.Add(groupBox2);
            tpConnectionInfo.Controls.Add(btnHideConnInfo);
            tpConnectionInfo.Location = new System.Drawing.Point(4, 22);
            tpConnectionInfo.Name = "tpConnectionInfo";
            tpConnectionInfo.Padding = new System.Windows.Forms.Padding(3);
            tpConnectionInfo.Size = new System.Drawing.Size(531, 373);
            tpConnectionInfo.TabIndex = 3;
            tpConnectionInfo.Text = "Настройки соединения с БД";
            tpConnectionInfo.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(tbDbName);
            groupBox2.Controls.Add(tbPassword);
            groupBox2.Controls.Add(label7);
            groupBox2.Controls.Add(tbServerName);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(tbUser);
            groupBox2.Controls.Add(label8);
            groupBox2.Controls.Add(label9);
            groupBox2.Location = new System.Drawing.Point(6, 6);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(383, 135);
            groupBox2.TabIndex = 28;
            groupBox2.TabStop = false;
            groupBox2.Text = "Настройки соединения с БД Баланс-2: Архив ЭДО";
            // 
            // tbDbName
            // 
            tbDbName.Location = new System.Drawing.Point(141, 101);
            tbDbName.Name = "tbDbName";
            tbDbName.ReadOnly = true;
            tbDbName.Size = new System.Drawing.Size(227, 20);
            tbDbName.TabIndex = 34;
            // 
            // tbPassword
            // 
            tbPassword.Location = new System.Drawing.Point(141, 75);
            tbPassword.Name = "tbPassword";
            tbPassword.ReadOnly = true;
            tbPassword.Size = new System.Drawing.Size(227, 20);
            tbPassword.TabIndex = 33;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 104);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(129, 13);
            label7.TabIndex = 32;
            label7.Text = "Название базы данных:";
            // 
            // tbServerName
            // 
            tbServerName.Location = new System.Drawing.Point(141, 24);
            tbServerName.Name = "tbServerName";
            tbServerName.ReadOnly = true;
            tbServerName.Size = new System.Drawing.Size(227, 20);
            tbServerName.TabIndex = 27;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(6, 28);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(105, 13);
            label6.TabIndex = 31;
            label6.Text = "Название сервера:";
            // 
            // tbUser
            // 
            tbUser.Location = new System.Drawing.Point(141, 49);
            tbUser.Name = "tbUser";
            tbUser.ReadOnly = true;
            tbUser.Size = new System.Drawing.Size(227, 20);
            tbUser.TabIndex = 28;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(6, 78);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(48, 13);
            label8.TabIndex = 30;
            label8.Text = "Пароль:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 52);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(106, 13);
            label9.TabIndex = 29;
            label9.Text = "Имя пользователя:";
            // 
            // btnHideConnInfo
            // 
            btnHideConnInfo.Location = new System.Drawing.Point(415, 349);
            btnHideConnInfo.Name = "btnHideConnInfo";
            btnHideConnInfo.Size = new System.Drawing.Size(108, 23);
            btnHideConnInfo.TabIndex = 24;
            btnHideConnInfo.Text = "Скрыть вкладку";
            btnHideConnInfo.UseVisualStyleBackColor = true;
            btnHideConnInfo.Click += btnHideConnInfo_Click;
            // 
            // BackupForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(825, 450);
            Controls.Add(splitContainer1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            Name = "BackupForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Резервное  копирование базы данных Баланс-2: Архив ЭДО";
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            contextMenu.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            tabControl.ResumeLayout(false);
            tpBackup.ResumeLayout(false);
            gbBackupPath.ResumeLayout(false);
            gbBackupPath.PerformLayout();
            tpRestore.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            gbRestoreDir.ResumeLayout(false);
            gbRestoreDir.PerformLayout();
            tpMap.ResumeLayout(false);
            gbMap.ResumeLayout(false);
            gbMap.PerformLayout();
            tpConnectionInfo.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
