namespace QuasaNex.Forms.FnsForms
{
    partial class DossierPump
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DossierPump));
            this.groupBoxTuning = new System.Windows.Forms.GroupBox();
            this.checkBoxTaxcom = new System.Windows.Forms.CheckBox();
            this.checkBoxAstralEdo = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxZip = new System.Windows.Forms.CheckBox();
            this.checkBoxLoadAgain = new System.Windows.Forms.CheckBox();
            this.checkBoxExtractInfo = new System.Windows.Forms.CheckBox();
            this.buttonFolder = new System.Windows.Forms.Button();
            this.checkBoxRecognizeBmpText = new System.Windows.Forms.CheckBox();
            this.labelResume = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.tbCounter = new System.Windows.Forms.TextBox();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.btnSelectCounter = new System.Windows.Forms.Button();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxFolderPath = new System.Windows.Forms.TextBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.panelBanner = new System.Windows.Forms.Panel();
            this.labelSubHeader = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonLoadDisk = new System.Windows.Forms.Button();
            this.toolStripGrabing = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonParams = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemGetText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDocAttribute = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLoadEarlyDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxFullHyerarchy = new System.Windows.Forms.CheckBox();
            this.groupBoxTuning.SuspendLayout();
            this.panelBanner.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.toolStripGrabing.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTuning
            // 
            this.groupBoxTuning.Controls.Add(this.checkBoxFullHyerarchy);
            this.groupBoxTuning.Controls.Add(this.checkBoxTaxcom);
            this.groupBoxTuning.Controls.Add(this.checkBoxAstralEdo);
            this.groupBoxTuning.Controls.Add(this.label1);
            this.groupBoxTuning.Controls.Add(this.checkBoxZip);
            this.groupBoxTuning.Controls.Add(this.checkBoxLoadAgain);
            this.groupBoxTuning.Controls.Add(this.checkBoxExtractInfo);
            this.groupBoxTuning.Controls.Add(this.buttonFolder);
            this.groupBoxTuning.Controls.Add(this.checkBoxRecognizeBmpText);
            this.groupBoxTuning.Controls.Add(this.labelResume);
            this.groupBoxTuning.Controls.Add(this.label8);
            this.groupBoxTuning.Controls.Add(this.comboBoxType);
            this.groupBoxTuning.Controls.Add(this.tbCounter);
            this.groupBoxTuning.Controls.Add(this.tbSender);
            this.groupBoxTuning.Controls.Add(this.btnSelectCounter);
            this.groupBoxTuning.Controls.Add(this.btnSelectOrg);
            this.groupBoxTuning.Controls.Add(this.label7);
            this.groupBoxTuning.Controls.Add(this.label5);
            this.groupBoxTuning.Controls.Add(this.textBoxFolderPath);
            this.groupBoxTuning.Controls.Add(this.labelInfo);
            this.groupBoxTuning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTuning.Location = new System.Drawing.Point(0, 57);
            this.groupBoxTuning.Name = "groupBoxTuning";
            this.groupBoxTuning.Size = new System.Drawing.Size(769, 366);
            this.groupBoxTuning.TabIndex = 2;
            this.groupBoxTuning.TabStop = false;
            // 
            // checkBoxTaxcom
            // 
            this.checkBoxTaxcom.Location = new System.Drawing.Point(531, 41);
            this.checkBoxTaxcom.Name = "checkBoxTaxcom";
            this.checkBoxTaxcom.Size = new System.Drawing.Size(204, 27);
            this.checkBoxTaxcom.TabIndex = 60;
            this.checkBoxTaxcom.Text = "Структура папок Такском-Файлер";
            this.checkBoxTaxcom.UseVisualStyleBackColor = true;
            this.checkBoxTaxcom.CheckedChanged += new System.EventHandler(this.checkBoxTaxcom_CheckedChanged);
            // 
            // checkBoxAstralEdo
            // 
            this.checkBoxAstralEdo.Location = new System.Drawing.Point(531, 16);
            this.checkBoxAstralEdo.Name = "checkBoxAstralEdo";
            this.checkBoxAstralEdo.Size = new System.Drawing.Size(190, 27);
            this.checkBoxAstralEdo.TabIndex = 59;
            this.checkBoxAstralEdo.Text = "Структура папок Астрал.ЭДО";
            this.checkBoxAstralEdo.UseVisualStyleBackColor = true;
            this.checkBoxAstralEdo.CheckedChanged += new System.EventHandler(this.checkBoxAstralEdo_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(6, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 58;
            this.label1.Text = "Папка с файлами";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxZip
            // 
            this.checkBoxZip.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxZip.Location = new System.Drawing.Point(669, 175);
            this.checkBoxZip.Name = "checkBoxZip";
            this.checkBoxZip.Size = new System.Drawing.Size(94, 49);
            this.checkBoxZip.TabIndex = 54;
            this.checkBoxZip.Text = "Извлечь файлы из zip-архива";
            this.checkBoxZip.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkBoxZip.UseVisualStyleBackColor = true;
            this.checkBoxZip.CheckedChanged += new System.EventHandler(this.checkBoxZip_Changed);
            // 
            // checkBoxLoadAgain
            // 
            this.checkBoxLoadAgain.Location = new System.Drawing.Point(516, 320);
            this.checkBoxLoadAgain.Name = "checkBoxLoadAgain";
            this.checkBoxLoadAgain.Size = new System.Drawing.Size(190, 32);
            this.checkBoxLoadAgain.TabIndex = 57;
            this.checkBoxLoadAgain.Text = "Загружать раннее загруженные в БД файлы";
            this.checkBoxLoadAgain.UseVisualStyleBackColor = true;
            this.checkBoxLoadAgain.Visible = false;
            this.checkBoxLoadAgain.CheckedChanged += new System.EventHandler(this.checkBoxLoadAgain_CheckedChanged);
            // 
            // checkBoxExtractInfo
            // 
            this.checkBoxExtractInfo.Location = new System.Drawing.Point(516, 289);
            this.checkBoxExtractInfo.Name = "checkBoxExtractInfo";
            this.checkBoxExtractInfo.Size = new System.Drawing.Size(190, 33);
            this.checkBoxExtractInfo.TabIndex = 56;
            this.checkBoxExtractInfo.Text = "Определять атрибуты документа из содержимого";
            this.checkBoxExtractInfo.UseVisualStyleBackColor = true;
            this.checkBoxExtractInfo.Visible = false;
            this.checkBoxExtractInfo.CheckedChanged += new System.EventHandler(this.checkBoxExtractInfo_CheckedChanged);
            // 
            // buttonFolder
            // 
            this.buttonFolder.Location = new System.Drawing.Point(669, 144);
            this.buttonFolder.Name = "buttonFolder";
            this.buttonFolder.Size = new System.Drawing.Size(94, 25);
            this.buttonFolder.TabIndex = 5;
            this.buttonFolder.Text = "Выбрать папку";
            this.buttonFolder.UseVisualStyleBackColor = true;
            this.buttonFolder.Click += new System.EventHandler(this.buttonFolder_Click);
            // 
            // checkBoxRecognizeBmpText
            // 
            this.checkBoxRecognizeBmpText.Location = new System.Drawing.Point(516, 258);
            this.checkBoxRecognizeBmpText.Name = "checkBoxRecognizeBmpText";
            this.checkBoxRecognizeBmpText.Size = new System.Drawing.Size(176, 31);
            this.checkBoxRecognizeBmpText.TabIndex = 55;
            this.checkBoxRecognizeBmpText.Text = "Извлекать текстовое содержимое документа";
            this.checkBoxRecognizeBmpText.UseVisualStyleBackColor = true;
            this.checkBoxRecognizeBmpText.Visible = false;
            this.checkBoxRecognizeBmpText.CheckedChanged += new System.EventHandler(this.checkBoxRecognizeBmpText_CheckedChanged);
            // 
            // labelResume
            // 
            this.labelResume.Location = new System.Drawing.Point(12, 230);
            this.labelResume.Name = "labelResume";
            this.labelResume.Size = new System.Drawing.Size(632, 133);
            this.labelResume.TabIndex = 49;
            this.labelResume.Text = "555";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(6, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 13);
            this.label8.TabIndex = 48;
            this.label8.Text = "Вид документа";
            // 
            // comboBoxType
            // 
            this.comboBoxType.Enabled = false;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "Скан-копия на диске",
            "Документ на диске"});
            this.comboBoxType.Location = new System.Drawing.Point(128, 19);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(301, 21);
            this.comboBoxType.TabIndex = 47;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // tbCounter
            // 
            this.tbCounter.BackColor = System.Drawing.SystemColors.Window;
            this.tbCounter.Location = new System.Drawing.Point(128, 98);
            this.tbCounter.Name = "tbCounter";
            this.tbCounter.ReadOnly = true;
            this.tbCounter.Size = new System.Drawing.Size(301, 20);
            this.tbCounter.TabIndex = 31;
            this.toolTip1.SetToolTip(this.tbCounter, "Будет указан в документе в случае, если контрагент не определяется в загружаемых данных");
            this.tbCounter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCounter_KeyDown);
            // 
            // tbSender
            // 
            this.tbSender.BackColor = System.Drawing.SystemColors.Window;
            this.tbSender.Location = new System.Drawing.Point(128, 63);
            this.tbSender.Name = "tbSender";
            this.tbSender.ReadOnly = true;
            this.tbSender.Size = new System.Drawing.Size(301, 20);
            this.tbSender.TabIndex = 29;
            this.tbSender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSender_KeyDown);
            // 
            // btnSelectCounter
            // 
            this.btnSelectCounter.Location = new System.Drawing.Point(435, 98);
            this.btnSelectCounter.Name = "btnSelectCounter";
            this.btnSelectCounter.Size = new System.Drawing.Size(27, 21);
            this.btnSelectCounter.TabIndex = 32;
            this.btnSelectCounter.Text = "...";
            this.btnSelectCounter.UseVisualStyleBackColor = true;
            this.btnSelectCounter.Click += new System.EventHandler(this.btnSelectCounter_Click);
            // 
            // btnSelectOrg
            // 
            this.btnSelectOrg.Location = new System.Drawing.Point(435, 62);
            this.btnSelectOrg.Name = "btnSelectOrg";
            this.btnSelectOrg.Size = new System.Drawing.Size(27, 21);
            this.btnSelectOrg.TabIndex = 30;
            this.btnSelectOrg.Text = "...";
            this.btnSelectOrg.UseVisualStyleBackColor = true;
            this.btnSelectOrg.Click += new System.EventHandler(this.btnSelectOrg_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(6, 83);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(159, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Контрагент по предустановке";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(6, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(203, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "Организация/ИП владелец документа";
            // 
            // textBoxFolderPath
            // 
            this.textBoxFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFolderPath.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFolderPath.Location = new System.Drawing.Point(9, 144);
            this.textBoxFolderPath.Name = "textBoxFolderPath";
            this.textBoxFolderPath.ReadOnly = true;
            this.textBoxFolderPath.Size = new System.Drawing.Size(654, 20);
            this.textBoxFolderPath.TabIndex = 4;
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 208);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(641, 16);
            this.labelInfo.TabIndex = 3;
            this.labelInfo.Text = "555";
            // 
            // panelBanner
            // 
            this.panelBanner.Controls.Add(this.labelSubHeader);
            this.panelBanner.Controls.Add(this.labelHeader);
            this.panelBanner.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBanner.Location = new System.Drawing.Point(0, 0);
            this.panelBanner.Name = "panelBanner";
            this.panelBanner.Size = new System.Drawing.Size(909, 57);
            this.panelBanner.TabIndex = 3;
            // 
            // labelSubHeader
            // 
            this.labelSubHeader.BackColor = System.Drawing.Color.FloralWhite;
            this.labelSubHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSubHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSubHeader.Location = new System.Drawing.Point(0, 25);
            this.labelSubHeader.Name = "labelSubHeader";
            this.labelSubHeader.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.labelSubHeader.Size = new System.Drawing.Size(909, 32);
            this.labelSubHeader.TabIndex = 1;
            this.labelSubHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHeader
            // 
            this.labelHeader.BackColor = System.Drawing.Color.FloralWhite;
            this.labelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new System.Drawing.Point(0, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(909, 25);
            this.labelHeader.TabIndex = 0;
            this.labelHeader.Text = "Не выбран вид документов";
            this.labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 423);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(909, 22);
            this.statusStrip1.TabIndex = 56;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonInfo);
            this.panelButtons.Controls.Add(this.buttonExit);
            this.panelButtons.Controls.Add(this.buttonLoadDisk);
            this.panelButtons.Controls.Add(this.toolStripGrabing);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.Location = new System.Drawing.Point(769, 57);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(140, 366);
            this.panelButtons.TabIndex = 57;
            // 
            // buttonInfo
            // 
            this.buttonInfo.Location = new System.Drawing.Point(10, 245);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(105, 35);
            this.buttonInfo.TabIndex = 62;
            this.buttonInfo.Text = "Информация о загрузке";
            this.buttonInfo.UseVisualStyleBackColor = true;
            this.buttonInfo.Visible = false;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(18, 107);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(105, 23);
            this.buttonExit.TabIndex = 61;
            this.buttonExit.Text = "Выход";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonLoadDisk
            // 
            this.buttonLoadDisk.BackColor = System.Drawing.Color.Moccasin;
            this.buttonLoadDisk.Enabled = false;
            this.buttonLoadDisk.Location = new System.Drawing.Point(18, 41);
            this.buttonLoadDisk.Name = "buttonLoadDisk";
            this.buttonLoadDisk.Size = new System.Drawing.Size(105, 44);
            this.buttonLoadDisk.TabIndex = 60;
            this.buttonLoadDisk.Text = "Загрузить";
            this.buttonLoadDisk.UseVisualStyleBackColor = false;
            this.buttonLoadDisk.Click += new System.EventHandler(this.ButtonLoadDisk_Click);
            // 
            // toolStripGrabing
            // 
            this.toolStripGrabing.BackColor = System.Drawing.Color.Transparent;
            this.toolStripGrabing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonParams,
            this.toolStripButtonInfo});
            this.toolStripGrabing.Location = new System.Drawing.Point(0, 0);
            this.toolStripGrabing.Name = "toolStripGrabing";
            this.toolStripGrabing.Size = new System.Drawing.Size(140, 25);
            this.toolStripGrabing.TabIndex = 63;
            this.toolStripGrabing.Text = "Панель";
            // 
            // toolStripSplitButtonParams
            // 
            this.toolStripSplitButtonParams.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonParams.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemGetText,
            this.ToolStripMenuItemDocAttribute,
            this.ToolStripMenuItemLoadEarlyDoc});
            this.toolStripSplitButtonParams.Image = global::QuasaNex.Properties.Resources.Properties_16x16;
            this.toolStripSplitButtonParams.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonParams.Name = "toolStripSplitButtonParams";
            this.toolStripSplitButtonParams.Size = new System.Drawing.Size(32, 22);
            this.toolStripSplitButtonParams.Text = "toolStripSplitButton1";
            this.toolStripSplitButtonParams.ToolTipText = "Параметры получения документов";
            // 
            // ToolStripMenuItemGetText
            // 
            this.ToolStripMenuItemGetText.CheckOnClick = true;
            this.ToolStripMenuItemGetText.Name = "ToolStripMenuItemGetText";
            this.ToolStripMenuItemGetText.Size = new System.Drawing.Size(349, 22);
            this.ToolStripMenuItemGetText.Text = "Извлекать текстовое содержимое документа";
            this.ToolStripMenuItemGetText.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemGetText_CheckedChanged);
            // 
            // ToolStripMenuItemDocAttribute
            // 
            this.ToolStripMenuItemDocAttribute.CheckOnClick = true;
            this.ToolStripMenuItemDocAttribute.Name = "ToolStripMenuItemDocAttribute";
            this.ToolStripMenuItemDocAttribute.Size = new System.Drawing.Size(349, 22);
            this.ToolStripMenuItemDocAttribute.Text = "Определять атрибуты документа из содержимого";
            this.ToolStripMenuItemDocAttribute.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemDocAttribute_CheckedChanged);
            // 
            // ToolStripMenuItemLoadEarlyDoc
            // 
            this.ToolStripMenuItemLoadEarlyDoc.CheckOnClick = true;
            this.ToolStripMenuItemLoadEarlyDoc.Name = "ToolStripMenuItemLoadEarlyDoc";
            this.ToolStripMenuItemLoadEarlyDoc.Size = new System.Drawing.Size(349, 22);
            this.ToolStripMenuItemLoadEarlyDoc.Text = "Загружать ранее загруженные в БД документы";
            this.ToolStripMenuItemLoadEarlyDoc.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemLoadEarlyDoc_CheckedChanged);
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInfo.Image = global::QuasaNex.Properties.Resources.Info_16x16;
            this.toolStripButtonInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonInfo.Text = "toolStripButton1";
            this.toolStripButtonInfo.ToolTipText = "Информация о  загрузке документов";
            this.toolStripButtonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.ReshowDelay = 100;
            // 
            // checkBoxFullHyerarchy
            // 
            this.checkBoxFullHyerarchy.AutoSize = true;
            this.checkBoxFullHyerarchy.Location = new System.Drawing.Point(15, 171);
            this.checkBoxFullHyerarchy.Name = "checkBoxFullHyerarchy";
            this.checkBoxFullHyerarchy.Size = new System.Drawing.Size(147, 17);
            this.checkBoxFullHyerarchy.TabIndex = 61;
            this.checkBoxFullHyerarchy.Text = "Включать все подпапки";
            this.checkBoxFullHyerarchy.UseVisualStyleBackColor = true;
            this.checkBoxFullHyerarchy.EnabledChanged += new System.EventHandler(this.checkBoxFullHyerarchy_EnabledChanged);
            // 
            // DossierPump
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 445);
            this.Controls.Add(this.groupBoxTuning);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panelBanner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DossierPump";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Загрузка э-документов из нескольких папок на диске";
            this.groupBoxTuning.ResumeLayout(false);
            this.groupBoxTuning.PerformLayout();
            this.panelBanner.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.toolStripGrabing.ResumeLayout(false);
            this.toolStripGrabing.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBoxTuning;
        private System.Windows.Forms.Button buttonFolder;
        private System.Windows.Forms.TextBox textBoxFolderPath;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.TextBox tbCounter;
        private System.Windows.Forms.TextBox tbSender;
        private System.Windows.Forms.Button btnSelectCounter;
        private System.Windows.Forms.Button btnSelectOrg;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelResume;
        private System.Windows.Forms.Panel panelBanner;
        private System.Windows.Forms.CheckBox checkBoxZip;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonInfo;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonLoadDisk;
        private System.Windows.Forms.CheckBox checkBoxExtractInfo;
        private System.Windows.Forms.CheckBox checkBoxRecognizeBmpText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxLoadAgain;
        private System.Windows.Forms.Label labelSubHeader;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStrip toolStripGrabing;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonParams;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemGetText;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDocAttribute;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLoadEarlyDoc;
        private System.Windows.Forms.ToolStripButton toolStripButtonInfo;
        private System.Windows.Forms.CheckBox checkBoxAstralEdo;
        private System.Windows.Forms.CheckBox checkBoxTaxcom;
        private System.Windows.Forms.CheckBox checkBoxFullHyerarchy;
    }
}
