namespace QuasaNex.Forms.Other
{
    partial class OptionsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.tabControlOpt = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.checkBoxSetNonformalDocDate = new System.Windows.Forms.CheckBox();
            this.groupBoxDocTypeSbis = new System.Windows.Forms.GroupBox();
            this.btnClearCheckSbis = new System.Windows.Forms.Button();
            this.btnCheckAllSbis = new System.Windows.Forms.Button();
            this.checkedListBoxSbisTypes = new System.Windows.Forms.CheckedListBox();
            this.groupBoxDocTypeDiadoc = new System.Windows.Forms.GroupBox();
            this.checkedListBoxDiadocTypes = new System.Windows.Forms.CheckedListBox();
            this.btnDiadocTypesClearCheck = new System.Windows.Forms.Button();
            this.btnDiadocTypesCheckAll = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dataGridViewMask = new System.Windows.Forms.DataGridView();
            this.ColumnMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxLoadRequestRejected = new System.Windows.Forms.CheckBox();
            this.checkBoxLoadM4DFiles = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownEarlyDocDaysLag = new System.Windows.Forms.NumericUpDown();
            this.checkBoxUpdateEarlyDoc = new System.Windows.Forms.CheckBox();
            this.checkBoxNotRevoked = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownBackgroundLag = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLoadOnlyFinishedDoc = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownZipTry = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numUpDownMaxSize = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRecognizeBmpText = new System.Windows.Forms.CheckBox();
            this.tabPageBackground = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.nudShiftFinish = new System.Windows.Forms.NumericUpDown();
            this.nudShiftStart = new System.Windows.Forms.NumericUpDown();
            this.tabPageSender = new System.Windows.Forms.TabPage();
            this.checkBoxUseM4D = new System.Windows.Forms.CheckBox();
            this.checkBoxNeedRecipientSignature = new System.Windows.Forms.CheckBox();
            this.tpNomenclature = new System.Windows.Forms.TabPage();
            this.checkBoxAskAddToNomencMessage = new System.Windows.Forms.CheckBox();
            this.checkBoxAskAddToNomenc = new System.Windows.Forms.CheckBox();
            this.tpUpdate = new System.Windows.Forms.TabPage();
            this.gbUpdateType = new System.Windows.Forms.GroupBox();
            this.btnOpenDir = new System.Windows.Forms.Button();
            this.tbLocalNetDir = new System.Windows.Forms.TextBox();
            this.rbWebUpdate = new System.Windows.Forms.RadioButton();
            this.rbLocalNetUpdate = new System.Windows.Forms.RadioButton();
            this.rbNoUpdate = new System.Windows.Forms.RadioButton();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxAllreadyLoadedInBase = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numUpDownMaxDocumentRow = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numericUpDownBackupTimeSpan = new System.Windows.Forms.NumericUpDown();
            this.checkBoxViewArchiveRemoveMenu = new System.Windows.Forms.CheckBox();
            this.checkBoxViewPortfolioNode = new System.Windows.Forms.CheckBox();
            this.checkBoxShowStartWizard = new System.Windows.Forms.CheckBox();
            this.checkBoxHideM4D = new System.Windows.Forms.CheckBox();
            this.checkBoxNotViewInfoMessages = new System.Windows.Forms.CheckBox();
            this.checkBoxAddInnToName = new System.Windows.Forms.CheckBox();
            this.checkBoxViewArchiveDoc = new System.Windows.Forms.CheckBox();
            this.checkBoxRemoveEdoDoc = new System.Windows.Forms.CheckBox();
            this.checkBoxClientIdMessage = new System.Windows.Forms.CheckBox();
            this.tpB2DbConnect = new System.Windows.Forms.TabPage();
            this.gvB2DbConnect = new System.Windows.Forms.DataGridView();
            this.selectedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connectionStringDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.b2DbConnectionBindSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSelect = new System.Windows.Forms.ToolStripButton();
            this.tsbClearSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTestConnection = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.tpCryptoProArch = new System.Windows.Forms.TabPage();
            this.btnViewCryptoProArchCert = new System.Windows.Forms.Button();
            this.btnSetCryptoProArchCert = new System.Windows.Forms.Button();
            this.tbCryptoProArchApiCert = new System.Windows.Forms.TextBox();
            this.tbCryptoProArchApiUrl = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPageAddition = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxExternView = new System.Windows.Forms.CheckBox();
            this.checkBoxCentralBankView = new System.Windows.Forms.CheckBox();
            this.checkBoxKiasView = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabControlOpt.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBoxDocTypeSbis.SuspendLayout();
            this.groupBoxDocTypeDiadoc.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEarlyDocDaysLag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBackgroundLag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZipTry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownMaxSize)).BeginInit();
            this.tabPageBackground.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudShiftFinish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShiftStart)).BeginInit();
            this.tabPageSender.SuspendLayout();
            this.tpNomenclature.SuspendLayout();
            this.tpUpdate.SuspendLayout();
            this.gbUpdateType.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownMaxDocumentRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBackupTimeSpan)).BeginInit();
            this.tpB2DbConnect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvB2DbConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b2DbConnectionBindSource)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tpCryptoProArch.SuspendLayout();
            this.tabPageAddition.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlOpt
            // 
            this.tabControlOpt.Controls.Add(this.tabPage1);
            this.tabControlOpt.Controls.Add(this.tabPageBackground);
            this.tabControlOpt.Controls.Add(this.tabPageSender);
            this.tabControlOpt.Controls.Add(this.tpNomenclature);
            this.tabControlOpt.Controls.Add(this.tpUpdate);
            this.tabControlOpt.Controls.Add(this.tabPageGeneral);
            this.tabControlOpt.Controls.Add(this.tpB2DbConnect);
            this.tabControlOpt.Controls.Add(this.tpCryptoProArch);
            this.tabControlOpt.Controls.Add(this.tabPageAddition);
            this.tabControlOpt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlOpt.Location = new System.Drawing.Point(0, 0);
            this.tabControlOpt.Name = "tabControlOpt";
            this.tabControlOpt.SelectedIndex = 0;
            this.tabControlOpt.Size = new System.Drawing.Size(1020, 482);
            this.tabControlOpt.TabIndex = 0;
            this.tabControlOpt.SelectedIndexChanged += new System.EventHandler(this.tabControlOpt_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.checkBoxSetNonformalDocDate);
            this.tabPage1.Controls.Add(this.groupBoxDocTypeSbis);
            this.tabPage1.Controls.Add(this.groupBoxDocTypeDiadoc);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.checkBoxLoadRequestRejected);
            this.tabPage1.Controls.Add(this.checkBoxLoadM4DFiles);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.numericUpDownEarlyDocDaysLag);
            this.tabPage1.Controls.Add(this.checkBoxUpdateEarlyDoc);
            this.tabPage1.Controls.Add(this.checkBoxNotRevoked);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.numericUpDownBackgroundLag);
            this.tabPage1.Controls.Add(this.checkBoxLoadOnlyFinishedDoc);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.numericUpDownZipTry);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.numUpDownMaxSize);
            this.tabPage1.Controls.Add(this.checkBoxRecognizeBmpText);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1012, 456);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Получение документов";
            // 
            // checkBoxSetNonformalDocDate
            // 
            this.checkBoxSetNonformalDocDate.AutoSize = true;
            this.checkBoxSetNonformalDocDate.Location = new System.Drawing.Point(78, 154);
            this.checkBoxSetNonformalDocDate.Name = "checkBoxSetNonformalDocDate";
            this.checkBoxSetNonformalDocDate.Size = new System.Drawing.Size(379, 17);
            this.checkBoxSetNonformalDocDate.TabIndex = 6;
            this.checkBoxSetNonformalDocDate.Text = "Заполнять отсутствующую дату для неформализованного документа";
            this.checkBoxSetNonformalDocDate.UseVisualStyleBackColor = true;
            // 
            // groupBoxDocTypeSbis
            // 
            this.groupBoxDocTypeSbis.Controls.Add(this.btnClearCheckSbis);
            this.groupBoxDocTypeSbis.Controls.Add(this.btnCheckAllSbis);
            this.groupBoxDocTypeSbis.Controls.Add(this.checkedListBoxSbisTypes);
            this.groupBoxDocTypeSbis.Location = new System.Drawing.Point(613, 230);
            this.groupBoxDocTypeSbis.Name = "groupBoxDocTypeSbis";
            this.groupBoxDocTypeSbis.Size = new System.Drawing.Size(391, 220);
            this.groupBoxDocTypeSbis.TabIndex = 12;
            this.groupBoxDocTypeSbis.TabStop = false;
            this.groupBoxDocTypeSbis.Text = "Получать только выбранные типы документов Saby Docs (СБИС)";
            // 
            // btnClearCheckSbis
            // 
            this.btnClearCheckSbis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearCheckSbis.Location = new System.Drawing.Point(316, 62);
            this.btnClearCheckSbis.Name = "btnClearCheckSbis";
            this.btnClearCheckSbis.Size = new System.Drawing.Size(69, 23);
            this.btnClearCheckSbis.TabIndex = 5;
            this.btnClearCheckSbis.Text = "Очистить";
            this.btnClearCheckSbis.UseVisualStyleBackColor = true;
            this.btnClearCheckSbis.Click += new System.EventHandler(this.btnClearCheckSbis_Click);
            // 
            // btnCheckAllSbis
            // 
            this.btnCheckAllSbis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckAllSbis.Location = new System.Drawing.Point(316, 16);
            this.btnCheckAllSbis.Name = "btnCheckAllSbis";
            this.btnCheckAllSbis.Size = new System.Drawing.Size(69, 40);
            this.btnCheckAllSbis.TabIndex = 4;
            this.btnCheckAllSbis.Text = "Выбрать все";
            this.btnCheckAllSbis.UseVisualStyleBackColor = true;
            this.btnCheckAllSbis.Click += new System.EventHandler(this.btnCheckAllSbis_Click);
            // 
            // checkedListBoxSbisTypes
            // 
            this.checkedListBoxSbisTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxSbisTypes.CheckOnClick = true;
            this.checkedListBoxSbisTypes.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkedListBoxSbisTypes.FormattingEnabled = true;
            this.checkedListBoxSbisTypes.Items.AddRange(new object[] {
            "Счет-фактура",
            "Исправление счет-фактуры",
            "Корректировочный счет-фактура",
            "Накладная",
            "Акт",
            "УПД",
            "Корректирующий УПД",
            "Неформализованный",
            "Контракт"});
            this.checkedListBoxSbisTypes.Location = new System.Drawing.Point(3, 16);
            this.checkedListBoxSbisTypes.Name = "checkedListBoxSbisTypes";
            this.checkedListBoxSbisTypes.Size = new System.Drawing.Size(307, 201);
            this.checkedListBoxSbisTypes.TabIndex = 3;
            this.checkedListBoxSbisTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxSbisTypes_ItemCheck);
            // 
            // groupBoxDocTypeDiadoc
            // 
            this.groupBoxDocTypeDiadoc.Controls.Add(this.checkedListBoxDiadocTypes);
            this.groupBoxDocTypeDiadoc.Controls.Add(this.btnDiadocTypesClearCheck);
            this.groupBoxDocTypeDiadoc.Controls.Add(this.btnDiadocTypesCheckAll);
            this.groupBoxDocTypeDiadoc.Location = new System.Drawing.Point(610, 6);
            this.groupBoxDocTypeDiadoc.Name = "groupBoxDocTypeDiadoc";
            this.groupBoxDocTypeDiadoc.Size = new System.Drawing.Size(394, 220);
            this.groupBoxDocTypeDiadoc.TabIndex = 11;
            this.groupBoxDocTypeDiadoc.TabStop = false;
            this.groupBoxDocTypeDiadoc.Text = "Получать только выбранные типы документов Диадок";
            // 
            // checkedListBoxDiadocTypes
            // 
            this.checkedListBoxDiadocTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxDiadocTypes.CheckOnClick = true;
            this.checkedListBoxDiadocTypes.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkedListBoxDiadocTypes.FormattingEnabled = true;
            this.checkedListBoxDiadocTypes.Items.AddRange(new object[] {
            "Счет-фактура",
            "Исправление счет-фактуры",
            "Корректировочный счет-фактура",
            "Накладная",
            "Акт",
            "УПД",
            "Корректирующий УПД",
            "Неформализованный",
            "Контракт"});
            this.checkedListBoxDiadocTypes.Location = new System.Drawing.Point(3, 16);
            this.checkedListBoxDiadocTypes.Name = "checkedListBoxDiadocTypes";
            this.checkedListBoxDiadocTypes.Size = new System.Drawing.Size(310, 201);
            this.checkedListBoxDiadocTypes.TabIndex = 16;
            this.checkedListBoxDiadocTypes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxDiadocTypes_ItemCheck);
            // 
            // btnDiadocTypesClearCheck
            // 
            this.btnDiadocTypesClearCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiadocTypesClearCheck.Location = new System.Drawing.Point(319, 56);
            this.btnDiadocTypesClearCheck.Name = "btnDiadocTypesClearCheck";
            this.btnDiadocTypesClearCheck.Size = new System.Drawing.Size(69, 23);
            this.btnDiadocTypesClearCheck.TabIndex = 18;
            this.btnDiadocTypesClearCheck.Text = "Очистить";
            this.btnDiadocTypesClearCheck.UseVisualStyleBackColor = true;
            this.btnDiadocTypesClearCheck.Click += new System.EventHandler(this.btnClearCheck_Click);
            // 
            // btnDiadocTypesCheckAll
            // 
            this.btnDiadocTypesCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiadocTypesCheckAll.Location = new System.Drawing.Point(319, 16);
            this.btnDiadocTypesCheckAll.Name = "btnDiadocTypesCheckAll";
            this.btnDiadocTypesCheckAll.Size = new System.Drawing.Size(69, 34);
            this.btnDiadocTypesCheckAll.TabIndex = 17;
            this.btnDiadocTypesCheckAll.Text = "Выбрать все";
            this.btnDiadocTypesCheckAll.UseVisualStyleBackColor = true;
            this.btnDiadocTypesCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dataGridViewMask);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(16, 267);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(501, 183);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Список документов, исключаемых из загрузки";
            // 
            // dataGridViewMask
            // 
            this.dataGridViewMask.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMask.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMask.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnMask});
            this.dataGridViewMask.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridViewMask.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewMask.Name = "dataGridViewMask";
            this.dataGridViewMask.RowHeadersVisible = false;
            this.dataGridViewMask.RowHeadersWidth = 51;
            this.dataGridViewMask.Size = new System.Drawing.Size(495, 135);
            this.dataGridViewMask.TabIndex = 10;
            this.dataGridViewMask.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // ColumnMask
            // 
            this.ColumnMask.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnMask.DataPropertyName = "FileExclusionProp";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ColumnMask.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnMask.HeaderText = "Маски файлов";
            this.ColumnMask.MinimumWidth = 6;
            this.ColumnMask.Name = "ColumnMask";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(424, 26);
            this.label3.TabIndex = 7;
            this.label3.Text = "Для формирования маски имени файла вы можете использовать символы * и ?. Например: *.txt или ???.txt\r\n";
            // 
            // checkBoxLoadRequestRejected
            // 
            this.checkBoxLoadRequestRejected.AutoSize = true;
            this.checkBoxLoadRequestRejected.Location = new System.Drawing.Point(78, 85);
            this.checkBoxLoadRequestRejected.Name = "checkBoxLoadRequestRejected";
            this.checkBoxLoadRequestRejected.Size = new System.Drawing.Size(250, 17);
            this.checkBoxLoadRequestRejected.TabIndex = 3;
            this.checkBoxLoadRequestRejected.Text = "Получать отказанные в подписи документы";
            this.checkBoxLoadRequestRejected.UseVisualStyleBackColor = true;
            // 
            // checkBoxLoadM4DFiles
            // 
            this.checkBoxLoadM4DFiles.AutoSize = true;
            this.checkBoxLoadM4DFiles.Location = new System.Drawing.Point(78, 108);
            this.checkBoxLoadM4DFiles.Name = "checkBoxLoadM4DFiles";
            this.checkBoxLoadM4DFiles.Size = new System.Drawing.Size(474, 17);
            this.checkBoxLoadM4DFiles.TabIndex = 4;
            this.checkBoxLoadM4DFiles.Text = "Сохранять файлы МЧД в составе файлов документов (иначе сохранять только ссылки)";
            this.checkBoxLoadM4DFiles.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(95, 235);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(404, 29);
            this.label7.TabIndex = 14;
            this.label7.Text = "Период (в днях), за который выполняется проверка обновления статусов документов\r\n\r\n";
            // 
            // numericUpDownEarlyDocDaysLag
            // 
            this.numericUpDownEarlyDocDaysLag.Location = new System.Drawing.Point(16, 239);
            this.numericUpDownEarlyDocDaysLag.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownEarlyDocDaysLag.Name = "numericUpDownEarlyDocDaysLag";
            this.numericUpDownEarlyDocDaysLag.Size = new System.Drawing.Size(76, 20);
            this.numericUpDownEarlyDocDaysLag.TabIndex = 9;
            this.numericUpDownEarlyDocDaysLag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownEarlyDocDaysLag.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // checkBoxUpdateEarlyDoc
            // 
            this.checkBoxUpdateEarlyDoc.AutoSize = true;
            this.checkBoxUpdateEarlyDoc.Location = new System.Drawing.Point(78, 131);
            this.checkBoxUpdateEarlyDoc.Name = "checkBoxUpdateEarlyDoc";
            this.checkBoxUpdateEarlyDoc.Size = new System.Drawing.Size(439, 17);
            this.checkBoxUpdateEarlyDoc.TabIndex = 5;
            this.checkBoxUpdateEarlyDoc.Text = "Обновлять документы с датой отправки ранее выбранного интервала получения\r\n";
            this.checkBoxUpdateEarlyDoc.UseVisualStyleBackColor = true;
            // 
            // checkBoxNotRevoked
            // 
            this.checkBoxNotRevoked.AutoSize = true;
            this.checkBoxNotRevoked.Location = new System.Drawing.Point(78, 63);
            this.checkBoxNotRevoked.Name = "checkBoxNotRevoked";
            this.checkBoxNotRevoked.Size = new System.Drawing.Size(220, 17);
            this.checkBoxNotRevoked.TabIndex = 2;
            this.checkBoxNotRevoked.Text = "Получать аннулированные документы";
            this.checkBoxNotRevoked.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(532, 145);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 29);
            this.label5.TabIndex = 11;
            this.label5.Text = "Интервал даты (в днях) начала запрашиваемого периода фоновой операции при первом выполнении данной операции\r\n";
            this.label5.Visible = false;
            // 
            // numericUpDownBackgroundLag
            // 
            this.numericUpDownBackgroundLag.Location = new System.Drawing.Point(535, 85);
            this.numericUpDownBackgroundLag.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownBackgroundLag.Name = "numericUpDownBackgroundLag";
            this.numericUpDownBackgroundLag.Size = new System.Drawing.Size(41, 20);
            this.numericUpDownBackgroundLag.TabIndex = 7;
            this.numericUpDownBackgroundLag.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownBackgroundLag.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.numericUpDownBackgroundLag.Visible = false;
            // 
            // checkBoxLoadOnlyFinishedDoc
            // 
            this.checkBoxLoadOnlyFinishedDoc.AutoSize = true;
            this.checkBoxLoadOnlyFinishedDoc.Location = new System.Drawing.Point(78, 40);
            this.checkBoxLoadOnlyFinishedDoc.Name = "checkBoxLoadOnlyFinishedDoc";
            this.checkBoxLoadOnlyFinishedDoc.Size = new System.Drawing.Size(360, 17);
            this.checkBoxLoadOnlyFinishedDoc.TabIndex = 1;
            this.checkBoxLoadOnlyFinishedDoc.Text = "Получать только документы с завершенным документооборотом";
            this.checkBoxLoadOnlyFinishedDoc.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(98, 208);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(330, 29);
            this.label4.TabIndex = 9;
            this.label4.Text = "Максимальное число запросов на получение служебных файлов Диадок";
            // 
            // numericUpDownZipTry
            // 
            this.numericUpDownZipTry.Location = new System.Drawing.Point(16, 212);
            this.numericUpDownZipTry.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownZipTry.Name = "numericUpDownZipTry";
            this.numericUpDownZipTry.Size = new System.Drawing.Size(76, 20);
            this.numericUpDownZipTry.TabIndex = 8;
            this.numericUpDownZipTry.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownZipTry.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(98, 186);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(263, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Максимальный размер загружаемого файла (МБ)";
            // 
            // numUpDownMaxSize
            // 
            this.numUpDownMaxSize.Location = new System.Drawing.Point(16, 184);
            this.numUpDownMaxSize.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numUpDownMaxSize.Name = "numUpDownMaxSize";
            this.numUpDownMaxSize.Size = new System.Drawing.Size(76, 20);
            this.numUpDownMaxSize.TabIndex = 7;
            this.numUpDownMaxSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUpDownMaxSize.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // checkBoxRecognizeBmpText
            // 
            this.checkBoxRecognizeBmpText.AutoSize = true;
            this.checkBoxRecognizeBmpText.Location = new System.Drawing.Point(78, 17);
            this.checkBoxRecognizeBmpText.Name = "checkBoxRecognizeBmpText";
            this.checkBoxRecognizeBmpText.Size = new System.Drawing.Size(260, 17);
            this.checkBoxRecognizeBmpText.TabIndex = 0;
            this.checkBoxRecognizeBmpText.Text = "Извлекать текстовое содержимое документа";
            this.checkBoxRecognizeBmpText.UseVisualStyleBackColor = true;
            // 
            // tabPageBackground
            // 
            this.tabPageBackground.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageBackground.Controls.Add(this.groupBox5);
            this.tabPageBackground.Location = new System.Drawing.Point(4, 22);
            this.tabPageBackground.Name = "tabPageBackground";
            this.tabPageBackground.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBackground.Size = new System.Drawing.Size(1012, 456);
            this.tabPageBackground.TabIndex = 6;
            this.tabPageBackground.Text = "Фоновая загрузка";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.nudShiftFinish);
            this.groupBox5.Controls.Add(this.nudShiftStart);
            this.groupBox5.Location = new System.Drawing.Point(8, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(401, 88);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Смещение интервала дат фоновой загрузки от текущей даты";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(88, 57);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(139, 13);
            this.label13.TabIndex = 5;
            this.label13.Text = "Смещение конечной даты";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(88, 31);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(145, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Смещение начальной даты";
            // 
            // nudShiftFinish
            // 
            this.nudShiftFinish.Location = new System.Drawing.Point(33, 55);
            this.nudShiftFinish.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudShiftFinish.Name = "nudShiftFinish";
            this.nudShiftFinish.Size = new System.Drawing.Size(49, 20);
            this.nudShiftFinish.TabIndex = 1;
            this.nudShiftFinish.ValueChanged += new System.EventHandler(this.nudShift_ValueChanged);
            // 
            // nudShiftStart
            // 
            this.nudShiftStart.Location = new System.Drawing.Point(33, 29);
            this.nudShiftStart.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudShiftStart.Name = "nudShiftStart";
            this.nudShiftStart.Size = new System.Drawing.Size(49, 20);
            this.nudShiftStart.TabIndex = 0;
            this.nudShiftStart.ValueChanged += new System.EventHandler(this.nudShift_ValueChanged);
            // 
            // tabPageSender
            // 
            this.tabPageSender.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageSender.Controls.Add(this.checkBoxUseM4D);
            this.tabPageSender.Controls.Add(this.checkBoxNeedRecipientSignature);
            this.tabPageSender.Location = new System.Drawing.Point(4, 22);
            this.tabPageSender.Name = "tabPageSender";
            this.tabPageSender.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSender.Size = new System.Drawing.Size(1012, 456);
            this.tabPageSender.TabIndex = 1;
            this.tabPageSender.Text = "Отправка файлов";
            // 
            // checkBoxUseM4D
            // 
            this.checkBoxUseM4D.AutoSize = true;
            this.checkBoxUseM4D.Location = new System.Drawing.Point(78, 40);
            this.checkBoxUseM4D.Name = "checkBoxUseM4D";
            this.checkBoxUseM4D.Size = new System.Drawing.Size(280, 17);
            this.checkBoxUseM4D.TabIndex = 8;
            this.checkBoxUseM4D.Text = "Использовать при отправке умолчательную МЧД";
            this.checkBoxUseM4D.UseVisualStyleBackColor = true;
            // 
            // checkBoxNeedRecipientSignature
            // 
            this.checkBoxNeedRecipientSignature.AutoSize = true;
            this.checkBoxNeedRecipientSignature.Location = new System.Drawing.Point(78, 17);
            this.checkBoxNeedRecipientSignature.Name = "checkBoxNeedRecipientSignature";
            this.checkBoxNeedRecipientSignature.Size = new System.Drawing.Size(385, 17);
            this.checkBoxNeedRecipientSignature.TabIndex = 6;
            this.checkBoxNeedRecipientSignature.Text = "Запрос подписи контрагента под неформализованными документами";
            this.checkBoxNeedRecipientSignature.UseVisualStyleBackColor = true;
            // 
            // tpNomenclature
            // 
            this.tpNomenclature.BackColor = System.Drawing.SystemColors.Control;
            this.tpNomenclature.Controls.Add(this.checkBoxAskAddToNomencMessage);
            this.tpNomenclature.Controls.Add(this.checkBoxAskAddToNomenc);
            this.tpNomenclature.Location = new System.Drawing.Point(4, 22);
            this.tpNomenclature.Name = "tpNomenclature";
            this.tpNomenclature.Size = new System.Drawing.Size(1012, 456);
            this.tpNomenclature.TabIndex = 7;
            this.tpNomenclature.Text = "Номенклатура дел";
            // 
            // checkBoxAskAddToNomencMessage
            // 
            this.checkBoxAskAddToNomencMessage.AutoSize = true;
            this.checkBoxAskAddToNomencMessage.Location = new System.Drawing.Point(78, 40);
            this.checkBoxAskAddToNomencMessage.Name = "checkBoxAskAddToNomencMessage";
            this.checkBoxAskAddToNomencMessage.Size = new System.Drawing.Size(506, 17);
            this.checkBoxAskAddToNomencMessage.TabIndex = 14;
            this.checkBoxAskAddToNomencMessage.Text = "Информационное сообщение об автоматизированном изменении раздела номенклатуры дел\r\n";
            this.checkBoxAskAddToNomencMessage.UseVisualStyleBackColor = true;
            // 
            // checkBoxAskAddToNomenc
            // 
            this.checkBoxAskAddToNomenc.AutoSize = true;
            this.checkBoxAskAddToNomenc.Location = new System.Drawing.Point(78, 17);
            this.checkBoxAskAddToNomenc.Name = "checkBoxAskAddToNomenc";
            this.checkBoxAskAddToNomenc.Size = new System.Drawing.Size(446, 17);
            this.checkBoxAskAddToNomenc.TabIndex = 13;
            this.checkBoxAskAddToNomenc.Text = "Изменять раздел номенклатуры при изменениях атрибутов документа из Диадок";
            this.checkBoxAskAddToNomenc.UseVisualStyleBackColor = true;
            // 
            // tpUpdate
            // 
            this.tpUpdate.BackColor = System.Drawing.SystemColors.Control;
            this.tpUpdate.Controls.Add(this.gbUpdateType);
            this.tpUpdate.Location = new System.Drawing.Point(4, 22);
            this.tpUpdate.Name = "tpUpdate";
            this.tpUpdate.Padding = new System.Windows.Forms.Padding(3);
            this.tpUpdate.Size = new System.Drawing.Size(1012, 456);
            this.tpUpdate.TabIndex = 3;
            this.tpUpdate.Text = "Обновление";
            // 
            // gbUpdateType
            // 
            this.gbUpdateType.Controls.Add(this.btnOpenDir);
            this.gbUpdateType.Controls.Add(this.tbLocalNetDir);
            this.gbUpdateType.Controls.Add(this.rbWebUpdate);
            this.gbUpdateType.Controls.Add(this.rbLocalNetUpdate);
            this.gbUpdateType.Controls.Add(this.rbNoUpdate);
            this.gbUpdateType.Location = new System.Drawing.Point(8, 6);
            this.gbUpdateType.Name = "gbUpdateType";
            this.gbUpdateType.Size = new System.Drawing.Size(677, 118);
            this.gbUpdateType.TabIndex = 0;
            this.gbUpdateType.TabStop = false;
            this.gbUpdateType.Text = "Способ обновления программы";
            // 
            // btnOpenDir
            // 
            this.btnOpenDir.Location = new System.Drawing.Point(599, 51);
            this.btnOpenDir.Name = "btnOpenDir";
            this.btnOpenDir.Size = new System.Drawing.Size(67, 23);
            this.btnOpenDir.TabIndex = 4;
            this.btnOpenDir.Text = "Выбрать";
            this.btnOpenDir.UseVisualStyleBackColor = true;
            this.btnOpenDir.Click += new System.EventHandler(this.btnOpenDir_Click);
            // 
            // tbLocalNetDir
            // 
            this.tbLocalNetDir.Location = new System.Drawing.Point(175, 53);
            this.tbLocalNetDir.Name = "tbLocalNetDir";
            this.tbLocalNetDir.ReadOnly = true;
            this.tbLocalNetDir.Size = new System.Drawing.Size(418, 20);
            this.tbLocalNetDir.TabIndex = 3;
            // 
            // rbWebUpdate
            // 
            this.rbWebUpdate.AutoSize = true;
            this.rbWebUpdate.Location = new System.Drawing.Point(11, 86);
            this.rbWebUpdate.Name = "rbWebUpdate";
            this.rbWebUpdate.Size = new System.Drawing.Size(248, 17);
            this.rbWebUpdate.TabIndex = 2;
            this.rbWebUpdate.TabStop = true;
            this.rbWebUpdate.Text = "С сайта программы \"Баланс-2: Архив ЭДО\"";
            this.rbWebUpdate.UseVisualStyleBackColor = true;
            // 
            // rbLocalNetUpdate
            // 
            this.rbLocalNetUpdate.AutoSize = true;
            this.rbLocalNetUpdate.Location = new System.Drawing.Point(11, 54);
            this.rbLocalNetUpdate.Name = "rbLocalNetUpdate";
            this.rbLocalNetUpdate.Size = new System.Drawing.Size(167, 17);
            this.rbLocalNetUpdate.TabIndex = 1;
            this.rbLocalNetUpdate.TabStop = true;
            this.rbLocalNetUpdate.Text = "Из папки в локальной сети:";
            this.rbLocalNetUpdate.UseVisualStyleBackColor = true;
            this.rbLocalNetUpdate.CheckedChanged += new System.EventHandler(this.rbLocalUpdate_CheckedChanged);
            // 
            // rbNoUpdate
            // 
            this.rbNoUpdate.AutoSize = true;
            this.rbNoUpdate.Location = new System.Drawing.Point(11, 22);
            this.rbNoUpdate.Name = "rbNoUpdate";
            this.rbNoUpdate.Size = new System.Drawing.Size(202, 17);
            this.rbNoUpdate.TabIndex = 0;
            this.rbNoUpdate.TabStop = true;
            this.rbNoUpdate.Text = "Не проверять наличие обновлений";
            this.rbNoUpdate.UseVisualStyleBackColor = true;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageGeneral.Controls.Add(this.groupBox2);
            this.tabPageGeneral.Controls.Add(this.groupBox1);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(1012, 456);
            this.tabPageGeneral.TabIndex = 2;
            this.tabPageGeneral.Text = "Другие настройки";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxAllreadyLoadedInBase);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 288);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1006, 165);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Документы на диске";
            // 
            // checkBoxAllreadyLoadedInBase
            // 
            this.checkBoxAllreadyLoadedInBase.AutoSize = true;
            this.checkBoxAllreadyLoadedInBase.Location = new System.Drawing.Point(78, 19);
            this.checkBoxAllreadyLoadedInBase.Name = "checkBoxAllreadyLoadedInBase";
            this.checkBoxAllreadyLoadedInBase.Size = new System.Drawing.Size(271, 17);
            this.checkBoxAllreadyLoadedInBase.TabIndex = 0;
            this.checkBoxAllreadyLoadedInBase.Text = "Загружать ранее загруженные в БД документы";
            this.checkBoxAllreadyLoadedInBase.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numUpDownMaxDocumentRow);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.numericUpDownBackupTimeSpan);
            this.groupBox1.Controls.Add(this.checkBoxViewArchiveRemoveMenu);
            this.groupBox1.Controls.Add(this.checkBoxViewPortfolioNode);
            this.groupBox1.Controls.Add(this.checkBoxShowStartWizard);
            this.groupBox1.Controls.Add(this.checkBoxHideM4D);
            this.groupBox1.Controls.Add(this.checkBoxNotViewInfoMessages);
            this.groupBox1.Controls.Add(this.checkBoxAddInnToName);
            this.groupBox1.Controls.Add(this.checkBoxViewArchiveDoc);
            this.groupBox1.Controls.Add(this.checkBoxRemoveEdoDoc);
            this.groupBox1.Controls.Add(this.checkBoxClientIdMessage);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1006, 285);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Настройки рабочего места";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(96, 259);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(288, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Максимальное количество строк в списке документов";
            // 
            // numUpDownMaxDocumentRow
            // 
            this.numUpDownMaxDocumentRow.Location = new System.Drawing.Point(35, 257);
            this.numUpDownMaxDocumentRow.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numUpDownMaxDocumentRow.Name = "numUpDownMaxDocumentRow";
            this.numUpDownMaxDocumentRow.Size = new System.Drawing.Size(55, 20);
            this.numUpDownMaxDocumentRow.TabIndex = 12;
            this.numUpDownMaxDocumentRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUpDownMaxDocumentRow.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(96, 232);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(392, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "Количество дней, через которое напоминать о резервном копировании БД";
            // 
            // numericUpDownBackupTimeSpan
            // 
            this.numericUpDownBackupTimeSpan.Location = new System.Drawing.Point(35, 230);
            this.numericUpDownBackupTimeSpan.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownBackupTimeSpan.Name = "numericUpDownBackupTimeSpan";
            this.numericUpDownBackupTimeSpan.Size = new System.Drawing.Size(55, 20);
            this.numericUpDownBackupTimeSpan.TabIndex = 10;
            this.numericUpDownBackupTimeSpan.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownBackupTimeSpan.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // checkBoxViewArchiveRemoveMenu
            // 
            this.checkBoxViewArchiveRemoveMenu.AutoSize = true;
            this.checkBoxViewArchiveRemoveMenu.Location = new System.Drawing.Point(78, 69);
            this.checkBoxViewArchiveRemoveMenu.Name = "checkBoxViewArchiveRemoveMenu";
            this.checkBoxViewArchiveRemoveMenu.Size = new System.Drawing.Size(493, 17);
            this.checkBoxViewArchiveRemoveMenu.TabIndex = 2;
            this.checkBoxViewArchiveRemoveMenu.Text = "Показывать в выпадающих меню пункты удаления и отметки документов \"как удаленные\"\r\n";
            this.checkBoxViewArchiveRemoveMenu.UseVisualStyleBackColor = true;
            // 
            // checkBoxViewPortfolioNode
            // 
            this.checkBoxViewPortfolioNode.AutoSize = true;
            this.checkBoxViewPortfolioNode.Location = new System.Drawing.Point(78, 207);
            this.checkBoxViewPortfolioNode.Name = "checkBoxViewPortfolioNode";
            this.checkBoxViewPortfolioNode.Size = new System.Drawing.Size(421, 17);
            this.checkBoxViewPortfolioNode.TabIndex = 8;
            this.checkBoxViewPortfolioNode.Text = "Показывать портфели документов в иерархическом списке на главном окне";
            this.checkBoxViewPortfolioNode.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowStartWizard
            // 
            this.checkBoxShowStartWizard.AutoSize = true;
            this.checkBoxShowStartWizard.Location = new System.Drawing.Point(78, 23);
            this.checkBoxShowStartWizard.Name = "checkBoxShowStartWizard";
            this.checkBoxShowStartWizard.Size = new System.Drawing.Size(282, 17);
            this.checkBoxShowStartWizard.TabIndex = 0;
            this.checkBoxShowStartWizard.Text = "Показывать мастер начала работы с программой";
            this.checkBoxShowStartWizard.UseVisualStyleBackColor = true;
            // 
            // checkBoxHideM4D
            // 
            this.checkBoxHideM4D.AutoSize = true;
            this.checkBoxHideM4D.Location = new System.Drawing.Point(78, 184);
            this.checkBoxHideM4D.Name = "checkBoxHideM4D";
            this.checkBoxHideM4D.Size = new System.Drawing.Size(572, 17);
            this.checkBoxHideM4D.TabIndex = 7;
            this.checkBoxHideM4D.Text = "Скрывать файлы относящиеся к МЧД (для их просмотра использовать переход по ссылке на сайт ЦПРР) \r\n";
            this.checkBoxHideM4D.UseVisualStyleBackColor = true;
            // 
            // checkBoxNotViewInfoMessages
            // 
            this.checkBoxNotViewInfoMessages.AutoSize = true;
            this.checkBoxNotViewInfoMessages.Location = new System.Drawing.Point(78, 115);
            this.checkBoxNotViewInfoMessages.Name = "checkBoxNotViewInfoMessages";
            this.checkBoxNotViewInfoMessages.Size = new System.Drawing.Size(242, 17);
            this.checkBoxNotViewInfoMessages.TabIndex = 4;
            this.checkBoxNotViewInfoMessages.Text = "Показывать информационные сообщения";
            this.checkBoxNotViewInfoMessages.UseVisualStyleBackColor = true;
            // 
            // checkBoxAddInnToName
            // 
            this.checkBoxAddInnToName.AutoSize = true;
            this.checkBoxAddInnToName.Location = new System.Drawing.Point(78, 161);
            this.checkBoxAddInnToName.Name = "checkBoxAddInnToName";
            this.checkBoxAddInnToName.Size = new System.Drawing.Size(601, 17);
            this.checkBoxAddInnToName.TabIndex = 6;
            this.checkBoxAddInnToName.Text = "Добавлять ИНН/КПП к наименованиям моих организаций и контрагентов в иерархии папок архива документов";
            this.checkBoxAddInnToName.UseVisualStyleBackColor = true;
            // 
            // checkBoxViewArchiveDoc
            // 
            this.checkBoxViewArchiveDoc.AutoSize = true;
            this.checkBoxViewArchiveDoc.Location = new System.Drawing.Point(78, 46);
            this.checkBoxViewArchiveDoc.Name = "checkBoxViewArchiveDoc";
            this.checkBoxViewArchiveDoc.Size = new System.Drawing.Size(304, 17);
            this.checkBoxViewArchiveDoc.TabIndex = 1;
            this.checkBoxViewArchiveDoc.Text = "Показывать отмеченные «как удалённые» документы\r\n";
            this.checkBoxViewArchiveDoc.UseVisualStyleBackColor = true;
            // 
            // checkBoxRemoveEdoDoc
            // 
            this.checkBoxRemoveEdoDoc.AutoSize = true;
            this.checkBoxRemoveEdoDoc.Location = new System.Drawing.Point(78, 92);
            this.checkBoxRemoveEdoDoc.Name = "checkBoxRemoveEdoDoc";
            this.checkBoxRemoveEdoDoc.Size = new System.Drawing.Size(453, 17);
            this.checkBoxRemoveEdoDoc.TabIndex = 3;
            this.checkBoxRemoveEdoDoc.Text = "Позволять удалять документы, загруженные через API из систем операторов ЭДО\r\n";
            this.checkBoxRemoveEdoDoc.UseVisualStyleBackColor = true;
            // 
            // checkBoxClientIdMessage
            // 
            this.checkBoxClientIdMessage.AutoSize = true;
            this.checkBoxClientIdMessage.Location = new System.Drawing.Point(78, 138);
            this.checkBoxClientIdMessage.Name = "checkBoxClientIdMessage";
            this.checkBoxClientIdMessage.Size = new System.Drawing.Size(329, 17);
            this.checkBoxClientIdMessage.TabIndex = 5;
            this.checkBoxClientIdMessage.Text = "Показывать сообщения при подключении к сервисам ЭДО";
            this.checkBoxClientIdMessage.UseVisualStyleBackColor = true;
            // 
            // tpB2DbConnect
            // 
            this.tpB2DbConnect.Controls.Add(this.gvB2DbConnect);
            this.tpB2DbConnect.Controls.Add(this.toolStrip1);
            this.tpB2DbConnect.Controls.Add(this.panel3);
            this.tpB2DbConnect.Location = new System.Drawing.Point(4, 22);
            this.tpB2DbConnect.Name = "tpB2DbConnect";
            this.tpB2DbConnect.Padding = new System.Windows.Forms.Padding(3);
            this.tpB2DbConnect.Size = new System.Drawing.Size(1012, 456);
            this.tpB2DbConnect.TabIndex = 4;
            this.tpB2DbConnect.Text = "Базы данных";
            this.tpB2DbConnect.UseVisualStyleBackColor = true;
            this.tpB2DbConnect.Enter += new System.EventHandler(this.tpB2DbConnect_Enter);
            this.tpB2DbConnect.Validated += new System.EventHandler(this.tpB2DbConnect_Validated);
            // 
            // gvB2DbConnect
            // 
            this.gvB2DbConnect.AllowUserToAddRows = false;
            this.gvB2DbConnect.AllowUserToDeleteRows = false;
            this.gvB2DbConnect.AutoGenerateColumns = false;
            this.gvB2DbConnect.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvB2DbConnect.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvB2DbConnect.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedDataGridViewCheckBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.connectionStringDataGridViewTextBoxColumn});
            this.gvB2DbConnect.DataSource = this.b2DbConnectionBindSource;
            this.gvB2DbConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvB2DbConnect.Location = new System.Drawing.Point(3, 84);
            this.gvB2DbConnect.MultiSelect = false;
            this.gvB2DbConnect.Name = "gvB2DbConnect";
            this.gvB2DbConnect.ReadOnly = true;
            this.gvB2DbConnect.RowHeadersWidth = 51;
            this.gvB2DbConnect.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvB2DbConnect.Size = new System.Drawing.Size(1006, 369);
            this.gvB2DbConnect.TabIndex = 7;
            this.gvB2DbConnect.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvB2DbConnect_CellDoubleClick);
            // 
            // selectedDataGridViewCheckBoxColumn
            // 
            this.selectedDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.selectedDataGridViewCheckBoxColumn.DataPropertyName = "Selected";
            this.selectedDataGridViewCheckBoxColumn.FalseValue = "False";
            this.selectedDataGridViewCheckBoxColumn.HeaderText = "Выбрано";
            this.selectedDataGridViewCheckBoxColumn.MinimumWidth = 6;
            this.selectedDataGridViewCheckBoxColumn.Name = "selectedDataGridViewCheckBoxColumn";
            this.selectedDataGridViewCheckBoxColumn.ReadOnly = true;
            this.selectedDataGridViewCheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.selectedDataGridViewCheckBoxColumn.TrueValue = "True";
            this.selectedDataGridViewCheckBoxColumn.Width = 58;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Соединение с БД";
            this.nameDataGridViewTextBoxColumn.MinimumWidth = 150;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.Width = 150;
            // 
            // connectionStringDataGridViewTextBoxColumn
            // 
            this.connectionStringDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.connectionStringDataGridViewTextBoxColumn.DataPropertyName = "ConnectionString";
            this.connectionStringDataGridViewTextBoxColumn.HeaderText = "Строка соединения с БД";
            this.connectionStringDataGridViewTextBoxColumn.MinimumWidth = 400;
            this.connectionStringDataGridViewTextBoxColumn.Name = "connectionStringDataGridViewTextBoxColumn";
            this.connectionStringDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // b2DbConnectionBindSource
            // 
            this.b2DbConnectionBindSource.DataSource = typeof(QuasaNex.Core.B2DbConnectionValue);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbEdit,
            this.tsbDelete,
            this.toolStripSeparator2,
            this.tsbSelect,
            this.tsbClearSelect,
            this.toolStripSeparator1,
            this.tsbTestConnection,
            this.toolStripSeparator3});
            this.toolStrip1.Location = new System.Drawing.Point(3, 57);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1006, 27);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            this.tsbAdd.Image = global::QuasaNex.Properties.Resources.Add_16x16;
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(83, 24);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.ToolTipText = "Добавить соединение";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbEdit
            // 
            this.tsbEdit.Image = global::QuasaNex.Properties.Resources.Edit_16x16;
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(85, 24);
            this.tsbEdit.Text = "Изменить";
            this.tsbEdit.ToolTipText = "Изменить  соединение";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.Image = global::QuasaNex.Properties.Resources.Delete_16x16;
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(75, 24);
            this.tsbDelete.Text = "Удалить";
            this.tsbDelete.ToolTipText = "Удалить  соединение";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbSelect
            // 
            this.tsbSelect.Image = global::QuasaNex.Properties.Resources.CheckBox2_16x16;
            this.tsbSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelect.Name = "tsbSelect";
            this.tsbSelect.Size = new System.Drawing.Size(146, 24);
            this.tsbSelect.Text = "Выбрать соединение";
            this.tsbSelect.Click += new System.EventHandler(this.tsbSelect_Click);
            // 
            // tsbClearSelect
            // 
            this.tsbClearSelect.Image = global::QuasaNex.Properties.Resources.Clear_16x16;
            this.tsbClearSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearSelect.Name = "tsbClearSelect";
            this.tsbClearSelect.Size = new System.Drawing.Size(132, 24);
            this.tsbClearSelect.Text = "Снять все отметки";
            this.tsbClearSelect.Click += new System.EventHandler(this.tsbClearSelect_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbTestConnection
            // 
            this.tsbTestConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTestConnection.Enabled = false;
            this.tsbTestConnection.Image = global::QuasaNex.Properties.Resources.Current_flash_electric32x32;
            this.tsbTestConnection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTestConnection.Name = "tsbTestConnection";
            this.tsbTestConnection.Size = new System.Drawing.Size(24, 24);
            this.tsbTestConnection.Text = "Проверить соединение";
            this.tsbTestConnection.ToolTipText = "Тест строки соединения с базой данных";
            this.tsbTestConnection.Click += new System.EventHandler(this.tsbTestConnection_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label6);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1006, 54);
            this.panel3.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Blue;
            this.label6.Location = new System.Drawing.Point(3, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(838, 45);
            this.label6.TabIndex = 0;
            this.label6.Text = resources.GetString("label6.Text");
            // 
            // tpCryptoProArch
            // 
            this.tpCryptoProArch.BackColor = System.Drawing.SystemColors.Control;
            this.tpCryptoProArch.Controls.Add(this.btnViewCryptoProArchCert);
            this.tpCryptoProArch.Controls.Add(this.btnSetCryptoProArchCert);
            this.tpCryptoProArch.Controls.Add(this.tbCryptoProArchApiCert);
            this.tpCryptoProArch.Controls.Add(this.tbCryptoProArchApiUrl);
            this.tpCryptoProArch.Controls.Add(this.label9);
            this.tpCryptoProArch.Controls.Add(this.label8);
            this.tpCryptoProArch.Location = new System.Drawing.Point(4, 22);
            this.tpCryptoProArch.Name = "tpCryptoProArch";
            this.tpCryptoProArch.Padding = new System.Windows.Forms.Padding(3);
            this.tpCryptoProArch.Size = new System.Drawing.Size(1012, 456);
            this.tpCryptoProArch.TabIndex = 5;
            this.tpCryptoProArch.Text = "КриптоПро Архив";
            // 
            // btnViewCryptoProArchCert
            // 
            this.btnViewCryptoProArchCert.Location = new System.Drawing.Point(470, 44);
            this.btnViewCryptoProArchCert.Name = "btnViewCryptoProArchCert";
            this.btnViewCryptoProArchCert.Size = new System.Drawing.Size(75, 23);
            this.btnViewCryptoProArchCert.TabIndex = 6;
            this.btnViewCryptoProArchCert.Text = "Просмотр";
            this.btnViewCryptoProArchCert.UseVisualStyleBackColor = true;
            this.btnViewCryptoProArchCert.Click += new System.EventHandler(this.btnViewCryptoProArchCert_Click);
            // 
            // btnSetCryptoProArchCert
            // 
            this.btnSetCryptoProArchCert.Location = new System.Drawing.Point(389, 44);
            this.btnSetCryptoProArchCert.Name = "btnSetCryptoProArchCert";
            this.btnSetCryptoProArchCert.Size = new System.Drawing.Size(75, 23);
            this.btnSetCryptoProArchCert.TabIndex = 5;
            this.btnSetCryptoProArchCert.Text = "Выбрать";
            this.btnSetCryptoProArchCert.UseVisualStyleBackColor = true;
            this.btnSetCryptoProArchCert.Click += new System.EventHandler(this.btnSetCryptoProArchCert_Click);
            // 
            // tbCryptoProArchApiCert
            // 
            this.tbCryptoProArchApiCert.Location = new System.Drawing.Point(100, 46);
            this.tbCryptoProArchApiCert.Name = "tbCryptoProArchApiCert";
            this.tbCryptoProArchApiCert.ReadOnly = true;
            this.tbCryptoProArchApiCert.Size = new System.Drawing.Size(283, 20);
            this.tbCryptoProArchApiCert.TabIndex = 3;
            // 
            // tbCryptoProArchApiUrl
            // 
            this.tbCryptoProArchApiUrl.Location = new System.Drawing.Point(100, 12);
            this.tbCryptoProArchApiUrl.Name = "tbCryptoProArchApiUrl";
            this.tbCryptoProArchApiUrl.Size = new System.Drawing.Size(283, 20);
            this.tbCryptoProArchApiUrl.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(86, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "Сертификат ЭП";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(36, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Адрес API";
            // 
            // tabPageAddition
            // 
            this.tabPageAddition.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAddition.Controls.Add(this.groupBox4);
            this.tabPageAddition.Location = new System.Drawing.Point(4, 22);
            this.tabPageAddition.Name = "tabPageAddition";
            this.tabPageAddition.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAddition.Size = new System.Drawing.Size(1012, 456);
            this.tabPageAddition.TabIndex = 8;
            this.tabPageAddition.Text = "Дополнительно";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBoxExternView);
            this.groupBox4.Controls.Add(this.checkBoxCentralBankView);
            this.groupBox4.Controls.Add(this.checkBoxKiasView);
            this.groupBox4.Location = new System.Drawing.Point(8, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(338, 102);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Доступность для действий";
            // 
            // checkBoxExternView
            // 
            this.checkBoxExternView.AutoSize = true;
            this.checkBoxExternView.Location = new System.Drawing.Point(28, 20);
            this.checkBoxExternView.Name = "checkBoxExternView";
            this.checkBoxExternView.Size = new System.Drawing.Size(183, 17);
            this.checkBoxExternView.TabIndex = 0;
            this.checkBoxExternView.Text = "Документы из Контур.Экстерн";
            this.checkBoxExternView.UseVisualStyleBackColor = true;
            // 
            // checkBoxCentralBankView
            // 
            this.checkBoxCentralBankView.AutoSize = true;
            this.checkBoxCentralBankView.Location = new System.Drawing.Point(29, 66);
            this.checkBoxCentralBankView.Name = "checkBoxCentralBankView";
            this.checkBoxCentralBankView.Size = new System.Drawing.Size(257, 17);
            this.checkBoxCentralBankView.TabIndex = 2;
            this.checkBoxCentralBankView.Text = "Переписка в Личном кабинете Банка России";
            this.checkBoxCentralBankView.UseVisualStyleBackColor = true;
            // 
            // checkBoxKiasView
            // 
            this.checkBoxKiasView.AutoSize = true;
            this.checkBoxKiasView.Location = new System.Drawing.Point(29, 43);
            this.checkBoxKiasView.Name = "checkBoxKiasView";
            this.checkBoxKiasView.Size = new System.Drawing.Size(132, 17);
            this.checkBoxKiasView.TabIndex = 1;
            this.checkBoxKiasView.Text = "Документы из КИАС";
            this.checkBoxKiasView.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 482);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1020, 41);
            this.panel1.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(933, 11);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(852, 11);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Сохранить";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1020, 523);
            this.Controls.Add(this.tabControlOpt);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.tabControlOpt.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBoxDocTypeSbis.ResumeLayout(false);
            this.groupBoxDocTypeDiadoc.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEarlyDocDaysLag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBackgroundLag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownZipTry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownMaxSize)).EndInit();
            this.tabPageBackground.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudShiftFinish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudShiftStart)).EndInit();
            this.tabPageSender.ResumeLayout(false);
            this.tabPageSender.PerformLayout();
            this.tpNomenclature.ResumeLayout(false);
            this.tpNomenclature.PerformLayout();
            this.tpUpdate.ResumeLayout(false);
            this.gbUpdateType.ResumeLayout(false);
            this.gbUpdateType.PerformLayout();
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDownMaxDocumentRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBackupTimeSpan)).EndInit();
            this.tpB2DbConnect.ResumeLayout(false);
            this.tpB2DbConnect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvB2DbConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b2DbConnectionBindSource)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tpCryptoProArch.ResumeLayout(false);
            this.tpCryptoProArch.PerformLayout();
            this.tabPageAddition.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlOpt;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numUpDownMaxSize;
        private System.Windows.Forms.CheckBox checkBoxRecognizeBmpText;
        private System.Windows.Forms.TabPage tabPageSender;
        private System.Windows.Forms.CheckBox checkBoxNeedRecipientSignature;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridView dataGridViewMask;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDownZipTry;
        private System.Windows.Forms.CheckBox checkBoxLoadOnlyFinishedDoc;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownBackgroundLag;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.CheckBox checkBoxShowStartWizard;
        private System.Windows.Forms.CheckBox checkBoxNotViewInfoMessages;
        private System.Windows.Forms.CheckBox checkBoxViewArchiveDoc;
        private System.Windows.Forms.TabPage tpUpdate;
        private System.Windows.Forms.GroupBox gbUpdateType;
        private System.Windows.Forms.Button btnOpenDir;
        private System.Windows.Forms.TextBox tbLocalNetDir;
        private System.Windows.Forms.RadioButton rbWebUpdate;
        private System.Windows.Forms.RadioButton rbLocalNetUpdate;
        private System.Windows.Forms.RadioButton rbNoUpdate;
        private System.Windows.Forms.CheckBox checkBoxClientIdMessage;
        private System.Windows.Forms.CheckBox checkBoxRemoveEdoDoc;
        private System.Windows.Forms.TabPage tpB2DbConnect;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridView gvB2DbConnect;
        private System.Windows.Forms.ToolStripButton tsbSelect;
        private System.Windows.Forms.BindingSource b2DbConnectionBindSource;
        private System.Windows.Forms.ToolStripButton tsbClearSelect;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn connectionStringDataGridViewTextBoxColumn;
        private System.Windows.Forms.CheckBox checkBoxNotRevoked;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMask;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDownEarlyDocDaysLag;
        private System.Windows.Forms.CheckBox checkBoxUpdateEarlyDoc;
        private System.Windows.Forms.CheckBox checkBoxAddInnToName;
        private System.Windows.Forms.TabPage tpCryptoProArch;
        private System.Windows.Forms.TextBox tbCryptoProArchApiCert;
        private System.Windows.Forms.TextBox tbCryptoProArchApiUrl;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnSetCryptoProArchCert;
        private System.Windows.Forms.Button btnViewCryptoProArchCert;
        private System.Windows.Forms.CheckBox checkBoxLoadM4DFiles;
        private System.Windows.Forms.CheckBox checkBoxHideM4D;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxViewPortfolioNode;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxAllreadyLoadedInBase;
        private System.Windows.Forms.CheckBox checkBoxViewArchiveRemoveMenu;
        private System.Windows.Forms.CheckBox checkBoxUseM4D;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numericUpDownBackupTimeSpan;
        private System.Windows.Forms.CheckBox checkBoxLoadRequestRejected;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBoxDocTypeDiadoc;
        private System.Windows.Forms.Button btnDiadocTypesClearCheck;
        private System.Windows.Forms.Button btnDiadocTypesCheckAll;
        private System.Windows.Forms.CheckedListBox checkedListBoxDiadocTypes;
        private System.Windows.Forms.GroupBox groupBoxDocTypeSbis;
        private System.Windows.Forms.Button btnClearCheckSbis;
        private System.Windows.Forms.Button btnCheckAllSbis;
        private System.Windows.Forms.CheckedListBox checkedListBoxSbisTypes;
        private System.Windows.Forms.TabPage tabPageBackground;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.NumericUpDown nudShiftFinish;
        private System.Windows.Forms.NumericUpDown nudShiftStart;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage tpNomenclature;
        private System.Windows.Forms.CheckBox checkBoxAskAddToNomenc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numUpDownMaxDocumentRow;
        private System.Windows.Forms.CheckBox checkBoxAskAddToNomencMessage;
        private System.Windows.Forms.CheckBox checkBoxSetNonformalDocDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbTestConnection;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TabPage tabPageAddition;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox checkBoxCentralBankView;
        private System.Windows.Forms.CheckBox checkBoxKiasView;
        private System.Windows.Forms.CheckBox checkBoxExternView;
    }
}
