namespace QuasaNex.SearchForm
{
    partial class FileFindForm
    {
        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        protected void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileFindForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelGeneral = new System.Windows.Forms.Panel();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.checkBoxLikeOrFullText = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dateTimePickerLoad = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.checkBoxAllSearch = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonReturnValue = new System.Windows.Forms.Button();
            this.buttonUseParam = new System.Windows.Forms.Button();
            this.buttonDropParam = new System.Windows.Forms.Button();
            this.btnFilesVisible = new System.Windows.Forms.Button();
            this.btnOptsVisible = new System.Windows.Forms.Button();
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonClearGrid = new System.Windows.Forms.Button();
            this.checkBoxNonText = new System.Windows.Forms.CheckBox();
            this.tabControlFlowsOption = new System.Windows.Forms.TabControl();
            this.tabPageDiadoc = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxFunction = new System.Windows.Forms.TextBox();
            this.btnFunction = new System.Windows.Forms.Button();
            this.label39 = new System.Windows.Forms.Label();
            this.comboBoxDiadocStatus = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.comboBoxDepartDiadoc = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.textBoxCommentDiadoc = new System.Windows.Forms.TextBox();
            this.checkedListBoxDiadocDirection = new System.Windows.Forms.CheckedListBox();
            this.label18 = new System.Windows.Forms.Label();
            this.dateTimePickerFlowEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label19 = new System.Windows.Forms.Label();
            this.dateTimePickerFlowStart = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label20 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tbCounter = new System.Windows.Forms.TextBox();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.btnSelectCounter = new System.Windows.Forms.Button();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.dateTimePickerDiadocEndDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label16 = new System.Windows.Forms.Label();
            this.btnClearCheck = new System.Windows.Forms.Button();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.dateTimePickerDiadocDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxDiadocNum = new System.Windows.Forms.TextBox();
            this.textBoxDiadocName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.checkedListBoxDiadocTypes = new System.Windows.Forms.CheckedListBox();
            this.tabPageSbis = new System.Windows.Forms.TabPage();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label41 = new System.Windows.Forms.Label();
            this.textBoxCommentSbis = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.comboBoxSbisStatus = new System.Windows.Forms.ComboBox();
            this.checkedListBoxSbisDirection = new System.Windows.Forms.CheckedListBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.tbCounterSbis = new System.Windows.Forms.TextBox();
            this.tbSenderSbis = new System.Windows.Forms.TextBox();
            this.btnSelectCounterSbis = new System.Windows.Forms.Button();
            this.btnSelectOrgSbis = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.btnClearCheckSbis = new System.Windows.Forms.Button();
            this.btnCheckAllSbis = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.textBoxSbisNum = new System.Windows.Forms.TextBox();
            this.textBoxSbisName = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.dateTimePickerSbisFlowEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerSbisFlowStart = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerSbisEndDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerSbisDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.checkedListBoxSbisTypes = new System.Windows.Forms.CheckedListBox();
            this.tabPageScan = new System.Windows.Forms.TabPage();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label37 = new System.Windows.Forms.Label();
            this.comboBoxDepartGeneral = new System.Windows.Forms.ComboBox();
            this.checkedListBoxScanDirection = new System.Windows.Forms.CheckedListBox();
            this.tbCounterScan = new System.Windows.Forms.TextBox();
            this.tbSenderScan = new System.Windows.Forms.TextBox();
            this.btnSelectCounterScan = new System.Windows.Forms.Button();
            this.btnSelectOrgScan = new System.Windows.Forms.Button();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.textBoxScanNum = new System.Windows.Forms.TextBox();
            this.btnClearCheckScan = new System.Windows.Forms.Button();
            this.buttonCheckAllScan = new System.Windows.Forms.Button();
            this.checkedListBoxScanTypes = new System.Windows.Forms.CheckedListBox();
            this.label21 = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxNote = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.dateTimePickerScanEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerScanStart = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.tabPageKias = new System.Windows.Forms.TabPage();
            this.label53 = new System.Windows.Forms.Label();
            this.dateTimePickerKiasSignEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label54 = new System.Windows.Forms.Label();
            this.dateTimePickerKiasSignStart = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label55 = new System.Windows.Forms.Label();
            this.btnClearCheckKias = new System.Windows.Forms.Button();
            this.buttonCheckAllKias = new System.Windows.Forms.Button();
            this.label50 = new System.Windows.Forms.Label();
            this.dateTimePickerKiasEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label51 = new System.Windows.Forms.Label();
            this.dateTimePickerKiasStart = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label52 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label48 = new System.Windows.Forms.Label();
            this.textBoxKiasNum = new System.Windows.Forms.TextBox();
            this.checkedListBoxKiasTypes = new System.Windows.Forms.CheckedListBox();
            this.label49 = new System.Windows.Forms.Label();
            this.textBoxKiasName = new System.Windows.Forms.TextBox();
            this.tabPageSigns = new System.Windows.Forms.TabPage();
            this.label44 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxCertDateTo = new System.Windows.Forms.CheckBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.checkBoxRichCertDateTo = new System.Windows.Forms.CheckBox();
            this.textBoxCertSerial = new System.Windows.Forms.TextBox();
            this.checkBoxStrongCertDate = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.dateTimePickerRichCertBegin = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerCertEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerRichCertEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerCertBegin = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.tabPageForAll = new System.Windows.Forms.TabPage();
            this.groupBoxAnnihil = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.dateTimePickerAnnulEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerAnnulBegin = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBoxTag = new System.Windows.Forms.GroupBox();
            this.textBoxTagValue = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.checkedListBoxTag = new System.Windows.Forms.CheckedListBox();
            this.checkBoxFlowEnded = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.numericUpDownCertDateTo = new System.Windows.Forms.NumericUpDown();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelKiasDow = new System.Windows.Forms.Label();
            this.labelScanDow = new System.Windows.Forms.Label();
            this.labelSbisDow = new System.Windows.Forms.Label();
            this.labelDiadocDow = new System.Windows.Forms.Label();
            this.checkBoxSbisSelect = new System.Windows.Forms.CheckBox();
            this.checkBoxScanSelect = new System.Windows.Forms.CheckBox();
            this.checkBoxDiadocSelect = new System.Windows.Forms.CheckBox();
            this.radioButtonFns = new System.Windows.Forms.RadioButton();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonDiadoc = new System.Windows.Forms.RadioButton();
            this.radioButtonDossier = new System.Windows.Forms.RadioButton();
            this.labelFullText = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dataGridViewDocs = new System.Windows.Forms.DataGridView();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCounter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDocNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DocDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSend = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastModi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DocStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsExistInnerText = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnIsArchive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewMedia = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceMediaGrid = new System.Windows.Forms.BindingSource(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonColumnSortNull = new System.Windows.Forms.Button();
            this.buttonColumnWidthDefault = new System.Windows.Forms.Button();
            this.buttonColumn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelFlowTypes = new System.Windows.Forms.Panel();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSplitButtonExportExcel = new System.Windows.Forms.ToolStripSplitButton();
            this.tsSplitButtonPrevAttribute = new System.Windows.Forms.ToolStripSplitButton();
            this.tsMenuItemLoadJson = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemSaveJson = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceGrid = new System.Windows.Forms.BindingSource(this.components);
            this.foundFileListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolTipColumn = new System.Windows.Forms.ToolTip(this.components);
            this.mediaListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mediaListBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.toolTipQuestion = new System.Windows.Forms.ToolTip(this.components);
            this.searchBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonColumnReorder = new System.Windows.Forms.Button();
            this.panelGeneral.SuspendLayout();
            this.groupBoxFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabControlFlowsOption.SuspendLayout();
            this.tabPageDiadoc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPageSbis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPageScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabPageKias.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.tabPageSigns.SuspendLayout();
            this.tabPageForAll.SuspendLayout();
            this.groupBoxAnnihil.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBoxTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCertDateTo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMedia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMediaGrid)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelFlowTypes.SuspendLayout();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.foundFileListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panelGeneral
            // 
            this.panelGeneral.Controls.Add(this.groupBoxFile);
            this.panelGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGeneral.Location = new System.Drawing.Point(0, 282);
            this.panelGeneral.MinimumSize = new System.Drawing.Size(0, 70);
            this.panelGeneral.Name = "panelGeneral";
            this.panelGeneral.Padding = new System.Windows.Forms.Padding(5);
            this.panelGeneral.Size = new System.Drawing.Size(1099, 85);
            this.panelGeneral.TabIndex = 2;
            this.panelGeneral.TabStop = true;
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxFile.Controls.Add(this.pictureBox5);
            this.groupBoxFile.Controls.Add(this.pictureBox4);
            this.groupBoxFile.Controls.Add(this.checkBoxLikeOrFullText);
            this.groupBoxFile.Controls.Add(this.label7);
            this.groupBoxFile.Controls.Add(this.dateTimePickerLoad);
            this.groupBoxFile.Controls.Add(this.label6);
            this.groupBoxFile.Controls.Add(this.label5);
            this.groupBoxFile.Controls.Add(this.textBoxFile);
            this.groupBoxFile.Controls.Add(this.textBoxText);
            this.groupBoxFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFile.Location = new System.Drawing.Point(5, 5);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(1089, 75);
            this.groupBoxFile.TabIndex = 0;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Параметры поиска в файлах документа";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.Image = global::QuasaNex.Properties.Resources.Question_mark_circle16x16;
            this.pictureBox5.Location = new System.Drawing.Point(643, 22);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(16, 16);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox5.TabIndex = 77;
            this.pictureBox5.TabStop = false;
            this.toolTipQuestion.SetToolTip(this.pictureBox5, "Введите текст, который должен содержаться\r\nв наименовании файла.");
            // 
            // pictureBox4
            // 
            this.pictureBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::QuasaNex.Properties.Resources.Question_mark_circle16x16;
            this.pictureBox4.Location = new System.Drawing.Point(643, 48);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(16, 16);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 76;
            this.pictureBox4.TabStop = false;
            this.toolTipQuestion.SetToolTip(this.pictureBox4, "Введите фрагмент текста, который входит в распознанное\r\nсодержимое файла докумен" +
        "та.\r\nПри выбранной опции \"Точное совпадение\", словоформы\r\nв тексте учитываться не" +
        " будут.");
            // 
            // checkBoxLikeOrFullText
            // 
            this.checkBoxLikeOrFullText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxLikeOrFullText.AutoSize = true;
            this.checkBoxLikeOrFullText.Checked = true;
            this.checkBoxLikeOrFullText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLikeOrFullText.Location = new System.Drawing.Point(664, 48);
            this.checkBoxLikeOrFullText.Name = "checkBoxLikeOrFullText";
            this.checkBoxLikeOrFullText.Size = new System.Drawing.Size(125, 17);
            this.checkBoxLikeOrFullText.TabIndex = 10;
            this.checkBoxLikeOrFullText.Text = "Точное совпадение";
            this.checkBoxLikeOrFullText.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(661, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(192, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Дата загрузки файла в базу данных";
            this.label7.Visible = false;
            // 
            // dateTimePickerLoad
            // 
            this.dateTimePickerLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerLoad.CustomFormat = " ";
            this.dateTimePickerLoad.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerLoad.Location = new System.Drawing.Point(859, 27);
            this.dateTimePickerLoad.Name = "dateTimePickerLoad";
            this.dateTimePickerLoad.Size = new System.Drawing.Size(140, 20);
            this.dateTimePickerLoad.TabIndex = 2;
            this.dateTimePickerLoad.Visible = false;
            this.dateTimePickerLoad.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerLoad.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerLoad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(50, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Текст в файле";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(118, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Наименование файла";
            // 
            // textBoxFile
            // 
            this.textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFile.Location = new System.Drawing.Point(138, 20);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(503, 20);
            this.textBoxFile.TabIndex = 0;
            // 
            // textBoxText
            // 
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.Location = new System.Drawing.Point(137, 46);
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(504, 20);
            this.textBoxText.TabIndex = 1;
            // 
            // checkBoxAllSearch
            // 
            this.checkBoxAllSearch.AutoSize = true;
            this.checkBoxAllSearch.Location = new System.Drawing.Point(9, 11);
            this.checkBoxAllSearch.Name = "checkBoxAllSearch";
            this.checkBoxAllSearch.Size = new System.Drawing.Size(354, 17);
            this.checkBoxAllSearch.TabIndex = 10;
            this.checkBoxAllSearch.Text = "Показывать все документы, если не заданы параметры поиска";
            this.checkBoxAllSearch.UseVisualStyleBackColor = true;
            this.checkBoxAllSearch.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.buttonReturnValue);
            this.panel2.Controls.Add(this.buttonUseParam);
            this.panel2.Controls.Add(this.buttonDropParam);
            this.panel2.Controls.Add(this.btnFilesVisible);
            this.panel2.Controls.Add(this.btnOptsVisible);
            this.panel2.Controls.Add(this.checkBoxAllSearch);
            this.panel2.Controls.Add(this.buttonFind);
            this.panel2.Controls.Add(this.buttonClearGrid);
            this.panel2.Controls.Add(this.checkBoxNonText);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.MinimumSize = new System.Drawing.Size(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(2);
            this.panel2.Size = new System.Drawing.Size(1099, 46);
            this.panel2.TabIndex = 3;
            // 
            // buttonReturnValue
            // 
            this.buttonReturnValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReturnValue.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonReturnValue.Enabled = false;
            this.buttonReturnValue.Location = new System.Drawing.Point(553, 4);
            this.buttonReturnValue.Margin = new System.Windows.Forms.Padding(1);
            this.buttonReturnValue.Name = "buttonReturnValue";
            this.buttonReturnValue.Size = new System.Drawing.Size(137, 39);
            this.buttonReturnValue.TabIndex = 12;
            this.buttonReturnValue.Text = "Вернуть выделенные документы";
            this.buttonReturnValue.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonReturnValue.UseVisualStyleBackColor = false;
            this.buttonReturnValue.Visible = false;
            this.buttonReturnValue.Click += new System.EventHandler(this.buttonReturnValue_Click);
            // 
            // buttonUseParam
            // 
            this.buttonUseParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUseParam.Location = new System.Drawing.Point(699, 4);
            this.buttonUseParam.Margin = new System.Windows.Forms.Padding(1);
            this.buttonUseParam.Name = "buttonUseParam";
            this.buttonUseParam.Size = new System.Drawing.Size(137, 39);
            this.buttonUseParam.TabIndex = 11;
            this.buttonUseParam.Text = "Использовать атрибуты пред. поиска";
            this.buttonUseParam.Click += new System.EventHandler(this.buttonUseParam_Click);
            // 
            // buttonDropParam
            // 
            this.buttonDropParam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDropParam.Location = new System.Drawing.Point(838, 4);
            this.buttonDropParam.Margin = new System.Windows.Forms.Padding(1);
            this.buttonDropParam.Name = "buttonDropParam";
            this.buttonDropParam.Size = new System.Drawing.Size(111, 40);
            this.buttonDropParam.TabIndex = 6;
            this.buttonDropParam.Text = "Очистить атрибуты поиска";
            this.buttonDropParam.Click += new System.EventHandler(this.buttonDropParam_Click);
            // 
            // btnFilesVisible
            // 
            this.btnFilesVisible.Image = global::QuasaNex.Properties.Resources.AlignHorizontalBottom_16x16;
            this.btnFilesVisible.Location = new System.Drawing.Point(6, 2);
            this.btnFilesVisible.Name = "btnFilesVisible";
            this.btnFilesVisible.Size = new System.Drawing.Size(155, 41);
            this.btnFilesVisible.TabIndex = 1;
            this.btnFilesVisible.Text = "Показать список файлов документа";
            this.btnFilesVisible.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFilesVisible.UseVisualStyleBackColor = true;
            this.btnFilesVisible.Click += new System.EventHandler(this.btnFilesVisible_Click);
            // 
            // btnOptsVisible
            // 
            this.btnOptsVisible.Image = global::QuasaNex.Properties.Resources.Hide_16x16;
            this.btnOptsVisible.Location = new System.Drawing.Point(167, 4);
            this.btnOptsVisible.Name = "btnOptsVisible";
            this.btnOptsVisible.Size = new System.Drawing.Size(137, 39);
            this.btnOptsVisible.TabIndex = 2;
            this.btnOptsVisible.Text = "Скрыть параметры поиска";
            this.btnOptsVisible.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOptsVisible.UseVisualStyleBackColor = true;
            this.btnOptsVisible.Click += new System.EventHandler(this.btnOptsVisible_Click);
            // 
            // buttonFind
            // 
            this.buttonFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFind.BackColor = System.Drawing.Color.AntiqueWhite;
            this.buttonFind.Image = global::QuasaNex.Properties.Resources.Find_16x16;
            this.buttonFind.Location = new System.Drawing.Point(953, 3);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(139, 41);
            this.buttonFind.TabIndex = 8;
            this.buttonFind.Text = "Найти";
            this.buttonFind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonFind.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonFind.UseVisualStyleBackColor = false;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonClearGrid
            // 
            this.buttonClearGrid.Image = global::QuasaNex.Properties.Resources.Clear_16x16;
            this.buttonClearGrid.Location = new System.Drawing.Point(310, 4);
            this.buttonClearGrid.Name = "buttonClearGrid";
            this.buttonClearGrid.Size = new System.Drawing.Size(137, 39);
            this.buttonClearGrid.TabIndex = 3;
            this.buttonClearGrid.Text = "Очистить результаты";
            this.buttonClearGrid.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonClearGrid.UseVisualStyleBackColor = true;
            this.buttonClearGrid.Click += new System.EventHandler(this.buttonClearGrid_Click);
            // 
            // checkBoxNonText
            // 
            this.checkBoxNonText.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxNonText.Location = new System.Drawing.Point(453, 2);
            this.checkBoxNonText.Name = "checkBoxNonText";
            this.checkBoxNonText.Size = new System.Drawing.Size(96, 43);
            this.checkBoxNonText.TabIndex = 5;
            this.checkBoxNonText.Text = "Только без текстового содержимого";
            this.checkBoxNonText.UseVisualStyleBackColor = false;
            this.checkBoxNonText.CheckedChanged += new System.EventHandler(this.checkBoxNonText_CheckedChanged);
            // 
            // tabControlFlowsOption
            // 
            this.tabControlFlowsOption.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlFlowsOption.Controls.Add(this.tabPageDiadoc);
            this.tabControlFlowsOption.Controls.Add(this.tabPageSbis);
            this.tabControlFlowsOption.Controls.Add(this.tabPageScan);
            this.tabControlFlowsOption.Controls.Add(this.tabPageKias);
            this.tabControlFlowsOption.Controls.Add(this.tabPageSigns);
            this.tabControlFlowsOption.Controls.Add(this.tabPageForAll);
            this.tabControlFlowsOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFlowsOption.HotTrack = true;
            this.tabControlFlowsOption.ImageList = this.imageList1;
            this.tabControlFlowsOption.Location = new System.Drawing.Point(2, 2);
            this.tabControlFlowsOption.Name = "tabControlFlowsOption";
            this.tabControlFlowsOption.SelectedIndex = 0;
            this.tabControlFlowsOption.Size = new System.Drawing.Size(1093, 232);
            this.tabControlFlowsOption.TabIndex = 1;
            // 
            // tabPageDiadoc
            // 
            this.tabPageDiadoc.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageDiadoc.Controls.Add(this.pictureBox1);
            this.tabPageDiadoc.Controls.Add(this.textBoxFunction);
            this.tabPageDiadoc.Controls.Add(this.btnFunction);
            this.tabPageDiadoc.Controls.Add(this.label39);
            this.tabPageDiadoc.Controls.Add(this.comboBoxDiadocStatus);
            this.tabPageDiadoc.Controls.Add(this.label38);
            this.tabPageDiadoc.Controls.Add(this.comboBoxDepartDiadoc);
            this.tabPageDiadoc.Controls.Add(this.label36);
            this.tabPageDiadoc.Controls.Add(this.textBoxCommentDiadoc);
            this.tabPageDiadoc.Controls.Add(this.checkedListBoxDiadocDirection);
            this.tabPageDiadoc.Controls.Add(this.label18);
            this.tabPageDiadoc.Controls.Add(this.dateTimePickerFlowEnd);
            this.tabPageDiadoc.Controls.Add(this.label19);
            this.tabPageDiadoc.Controls.Add(this.dateTimePickerFlowStart);
            this.tabPageDiadoc.Controls.Add(this.label20);
            this.tabPageDiadoc.Controls.Add(this.label17);
            this.tabPageDiadoc.Controls.Add(this.tbCounter);
            this.tabPageDiadoc.Controls.Add(this.tbSender);
            this.tabPageDiadoc.Controls.Add(this.btnSelectCounter);
            this.tabPageDiadoc.Controls.Add(this.btnSelectOrg);
            this.tabPageDiadoc.Controls.Add(this.dateTimePickerDiadocEndDate);
            this.tabPageDiadoc.Controls.Add(this.label16);
            this.tabPageDiadoc.Controls.Add(this.btnClearCheck);
            this.tabPageDiadoc.Controls.Add(this.btnCheckAll);
            this.tabPageDiadoc.Controls.Add(this.dateTimePickerDiadocDate);
            this.tabPageDiadoc.Controls.Add(this.label15);
            this.tabPageDiadoc.Controls.Add(this.label14);
            this.tabPageDiadoc.Controls.Add(this.textBoxDiadocNum);
            this.tabPageDiadoc.Controls.Add(this.textBoxDiadocName);
            this.tabPageDiadoc.Controls.Add(this.label10);
            this.tabPageDiadoc.Controls.Add(this.label9);
            this.tabPageDiadoc.Controls.Add(this.label8);
            this.tabPageDiadoc.Controls.Add(this.checkedListBoxDiadocTypes);
            this.tabPageDiadoc.Location = new System.Drawing.Point(4, 26);
            this.tabPageDiadoc.Name = "tabPageDiadoc";
            this.tabPageDiadoc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDiadoc.Size = new System.Drawing.Size(1085, 202);
            this.tabPageDiadoc.TabIndex = 1;
            this.tabPageDiadoc.Text = "Документы из Диадок";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::QuasaNex.Properties.Resources.Question_mark_circle16x16;
            this.pictureBox1.Location = new System.Drawing.Point(610, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 74;
            this.pictureBox1.TabStop = false;
            this.toolTipQuestion.SetToolTip(this.pictureBox1, "Введите текст, который должен содержаться\r\nв наименовании документа.");
            // 
            // textBoxFunction
            // 
            this.textBoxFunction.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFunction.Location = new System.Drawing.Point(709, 177);
            this.textBoxFunction.Name = "textBoxFunction";
            this.textBoxFunction.ReadOnly = true;
            this.textBoxFunction.Size = new System.Drawing.Size(272, 20);
            this.textBoxFunction.TabIndex = 73;
            // 
            // btnFunction
            // 
            this.btnFunction.Location = new System.Drawing.Point(623, 176);
            this.btnFunction.Name = "btnFunction";
            this.btnFunction.Size = new System.Drawing.Size(84, 23);
            this.btnFunction.TabIndex = 72;
            this.btnFunction.Text = "Функция";
            this.btnFunction.UseVisualStyleBackColor = true;
            this.btnFunction.Click += new System.EventHandler(this.btnFunction_Click);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.BackColor = System.Drawing.Color.Transparent;
            this.label39.Location = new System.Drawing.Point(256, 180);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(98, 13);
            this.label39.TabIndex = 71;
            this.label39.Text = "Статус документа";
            // 
            // comboBoxDiadocStatus
            // 
            this.comboBoxDiadocStatus.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxDiadocStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDiadocStatus.DropDownWidth = 300;
            this.comboBoxDiadocStatus.FormattingEnabled = true;
            this.comboBoxDiadocStatus.Location = new System.Drawing.Point(360, 177);
            this.comboBoxDiadocStatus.Name = "comboBoxDiadocStatus";
            this.comboBoxDiadocStatus.Size = new System.Drawing.Size(175, 21);
            this.comboBoxDiadocStatus.TabIndex = 70;
            this.comboBoxDiadocStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSender_KeyDown);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.BackColor = System.Drawing.Color.Transparent;
            this.label38.Location = new System.Drawing.Point(620, 38);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(87, 13);
            this.label38.TabIndex = 69;
            this.label38.Text = "Подразделение";
            // 
            // comboBoxDepartDiadoc
            // 
            this.comboBoxDepartDiadoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDepartDiadoc.Enabled = false;
            this.comboBoxDepartDiadoc.FormattingEnabled = true;
            this.comboBoxDepartDiadoc.Location = new System.Drawing.Point(709, 35);
            this.comboBoxDepartDiadoc.Name = "comboBoxDepartDiadoc";
            this.comboBoxDepartDiadoc.Size = new System.Drawing.Size(272, 21);
            this.comboBoxDepartDiadoc.TabIndex = 10;
            this.comboBoxDepartDiadoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxDepart_KeyDown);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(629, 152);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(77, 13);
            this.label36.TabIndex = 67;
            this.label36.Text = "Комментарий";
            // 
            // textBoxCommentDiadoc
            // 
            this.textBoxCommentDiadoc.Location = new System.Drawing.Point(709, 149);
            this.textBoxCommentDiadoc.Name = "textBoxCommentDiadoc";
            this.textBoxCommentDiadoc.Size = new System.Drawing.Size(272, 20);
            this.textBoxCommentDiadoc.TabIndex = 13;
            // 
            // checkedListBoxDiadocDirection
            // 
            this.checkedListBoxDiadocDirection.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxDiadocDirection.CheckOnClick = true;
            this.checkedListBoxDiadocDirection.FormattingEnabled = true;
            this.checkedListBoxDiadocDirection.Items.AddRange(new object[] {
            "Входящие",
            "Исходящие"});
            this.checkedListBoxDiadocDirection.Location = new System.Drawing.Point(709, 95);
            this.checkedListBoxDiadocDirection.Name = "checkedListBoxDiadocDirection";
            this.checkedListBoxDiadocDirection.Size = new System.Drawing.Size(272, 34);
            this.checkedListBoxDiadocDirection.TabIndex = 12;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(363, 124);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(13, 13);
            this.label18.TabIndex = 28;
            this.label18.Text = "с";
            // 
            // dateTimePickerFlowEnd
            // 
            this.dateTimePickerFlowEnd.CustomFormat = " ";
            this.dateTimePickerFlowEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFlowEnd.Location = new System.Drawing.Point(386, 149);
            this.dateTimePickerFlowEnd.Name = "dateTimePickerFlowEnd";
            this.dateTimePickerFlowEnd.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerFlowEnd.TabIndex = 8;
            this.dateTimePickerFlowEnd.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerFlowEnd.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerFlowEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(363, 152);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(19, 13);
            this.label19.TabIndex = 27;
            this.label19.Text = "до";
            // 
            // dateTimePickerFlowStart
            // 
            this.dateTimePickerFlowStart.CustomFormat = " ";
            this.dateTimePickerFlowStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFlowStart.Location = new System.Drawing.Point(386, 121);
            this.dateTimePickerFlowStart.Name = "dateTimePickerFlowStart";
            this.dateTimePickerFlowStart.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerFlowStart.TabIndex = 7;
            this.dateTimePickerFlowStart.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerFlowStart.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerFlowStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(217, 124);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(137, 35);
            this.label20.TabIndex = 26;
            this.label20.Text = "Дата завершения\r\nдокументооборота";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(363, 66);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(13, 13);
            this.label17.TabIndex = 23;
            this.label17.Text = "с";
            // 
            // tbCounter
            // 
            this.tbCounter.Location = new System.Drawing.Point(709, 66);
            this.tbCounter.Name = "tbCounter";
            this.tbCounter.ReadOnly = true;
            this.tbCounter.Size = new System.Drawing.Size(272, 20);
            this.tbCounter.TabIndex = 11;
            this.tbCounter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCounter_KeyDown);
            // 
            // tbSender
            // 
            this.tbSender.Location = new System.Drawing.Point(709, 7);
            this.tbSender.Name = "tbSender";
            this.tbSender.ReadOnly = true;
            this.tbSender.Size = new System.Drawing.Size(272, 20);
            this.tbSender.TabIndex = 9;
            this.tbSender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSender_KeyDown);
            // 
            // btnSelectCounter
            // 
            this.btnSelectCounter.Location = new System.Drawing.Point(987, 65);
            this.btnSelectCounter.Name = "btnSelectCounter";
            this.btnSelectCounter.Size = new System.Drawing.Size(27, 21);
            this.btnSelectCounter.TabIndex = 10;
            this.btnSelectCounter.Text = "...";
            this.btnSelectCounter.UseVisualStyleBackColor = true;
            this.btnSelectCounter.Click += new System.EventHandler(this.btnSelectCounter_Click);
            // 
            // btnSelectOrg
            // 
            this.btnSelectOrg.Location = new System.Drawing.Point(987, 7);
            this.btnSelectOrg.Name = "btnSelectOrg";
            this.btnSelectOrg.Size = new System.Drawing.Size(27, 21);
            this.btnSelectOrg.TabIndex = 8;
            this.btnSelectOrg.Text = "...";
            this.btnSelectOrg.UseVisualStyleBackColor = true;
            this.btnSelectOrg.Click += new System.EventHandler(this.btnSelectOrg_Click);
            // 
            // dateTimePickerDiadocEndDate
            // 
            this.dateTimePickerDiadocEndDate.CustomFormat = " ";
            this.dateTimePickerDiadocEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDiadocEndDate.Location = new System.Drawing.Point(386, 91);
            this.dateTimePickerDiadocEndDate.Name = "dateTimePickerDiadocEndDate";
            this.dateTimePickerDiadocEndDate.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerDiadocEndDate.TabIndex = 6;
            this.dateTimePickerDiadocEndDate.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerDiadocEndDate.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerDiadocEndDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(363, 94);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(19, 13);
            this.label16.TabIndex = 22;
            this.label16.Text = "до";
            // 
            // btnClearCheck
            // 
            this.btnClearCheck.Location = new System.Drawing.Point(133, 175);
            this.btnClearCheck.Name = "btnClearCheck";
            this.btnClearCheck.Size = new System.Drawing.Size(75, 23);
            this.btnClearCheck.TabIndex = 2;
            this.btnClearCheck.Text = "Очистить";
            this.btnClearCheck.UseVisualStyleBackColor = true;
            this.btnClearCheck.Click += new System.EventHandler(this.btnClearCheck_Click);
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Location = new System.Drawing.Point(45, 175);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(84, 23);
            this.btnCheckAll.TabIndex = 1;
            this.btnCheckAll.Text = "Выбрать все";
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // dateTimePickerDiadocDate
            // 
            this.dateTimePickerDiadocDate.CustomFormat = " ";
            this.dateTimePickerDiadocDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerDiadocDate.Location = new System.Drawing.Point(386, 63);
            this.dateTimePickerDiadocDate.Name = "dateTimePickerDiadocDate";
            this.dateTimePickerDiadocDate.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerDiadocDate.TabIndex = 5;
            this.dateTimePickerDiadocDate.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerDiadocDate.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerDiadocDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(213, 67);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(140, 41);
            this.label15.TabIndex = 17;
            this.label15.Text = "Дата документа\r\nили отправки документа";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(256, 36);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(98, 13);
            this.label14.TabIndex = 16;
            this.label14.Text = "Номер документа";
            // 
            // textBoxDiadocNum
            // 
            this.textBoxDiadocNum.Location = new System.Drawing.Point(360, 35);
            this.textBoxDiadocNum.Name = "textBoxDiadocNum";
            this.textBoxDiadocNum.Size = new System.Drawing.Size(249, 20);
            this.textBoxDiadocNum.TabIndex = 4;
            // 
            // textBoxDiadocName
            // 
            this.textBoxDiadocName.Location = new System.Drawing.Point(360, 7);
            this.textBoxDiadocName.Name = "textBoxDiadocName";
            this.textBoxDiadocName.Size = new System.Drawing.Size(249, 20);
            this.textBoxDiadocName.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(214, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(140, 13);
            this.label10.TabIndex = 14;
            this.label10.Text = "Наименование документа";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(638, 69);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Контрагент";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(629, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(74, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Организация";
            // 
            // checkedListBoxDiadocTypes
            // 
            this.checkedListBoxDiadocTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxDiadocTypes.CheckOnClick = true;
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
            this.checkedListBoxDiadocTypes.Location = new System.Drawing.Point(3, 4);
            this.checkedListBoxDiadocTypes.Name = "checkedListBoxDiadocTypes";
            this.checkedListBoxDiadocTypes.Size = new System.Drawing.Size(204, 169);
            this.checkedListBoxDiadocTypes.TabIndex = 0;
            // 
            // tabPageSbis
            // 
            this.tabPageSbis.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageSbis.Controls.Add(this.pictureBox2);
            this.tabPageSbis.Controls.Add(this.label41);
            this.tabPageSbis.Controls.Add(this.textBoxCommentSbis);
            this.tabPageSbis.Controls.Add(this.label40);
            this.tabPageSbis.Controls.Add(this.comboBoxSbisStatus);
            this.tabPageSbis.Controls.Add(this.checkedListBoxSbisDirection);
            this.tabPageSbis.Controls.Add(this.label22);
            this.tabPageSbis.Controls.Add(this.label23);
            this.tabPageSbis.Controls.Add(this.label24);
            this.tabPageSbis.Controls.Add(this.label25);
            this.tabPageSbis.Controls.Add(this.tbCounterSbis);
            this.tabPageSbis.Controls.Add(this.tbSenderSbis);
            this.tabPageSbis.Controls.Add(this.btnSelectCounterSbis);
            this.tabPageSbis.Controls.Add(this.btnSelectOrgSbis);
            this.tabPageSbis.Controls.Add(this.label26);
            this.tabPageSbis.Controls.Add(this.btnClearCheckSbis);
            this.tabPageSbis.Controls.Add(this.btnCheckAllSbis);
            this.tabPageSbis.Controls.Add(this.label27);
            this.tabPageSbis.Controls.Add(this.label28);
            this.tabPageSbis.Controls.Add(this.textBoxSbisNum);
            this.tabPageSbis.Controls.Add(this.textBoxSbisName);
            this.tabPageSbis.Controls.Add(this.label29);
            this.tabPageSbis.Controls.Add(this.label30);
            this.tabPageSbis.Controls.Add(this.label31);
            this.tabPageSbis.Controls.Add(this.dateTimePickerSbisFlowEnd);
            this.tabPageSbis.Controls.Add(this.dateTimePickerSbisFlowStart);
            this.tabPageSbis.Controls.Add(this.dateTimePickerSbisEndDate);
            this.tabPageSbis.Controls.Add(this.dateTimePickerSbisDate);
            this.tabPageSbis.Controls.Add(this.checkedListBoxSbisTypes);
            this.tabPageSbis.Location = new System.Drawing.Point(4, 26);
            this.tabPageSbis.Name = "tabPageSbis";
            this.tabPageSbis.Size = new System.Drawing.Size(1085, 202);
            this.tabPageSbis.TabIndex = 3;
            this.tabPageSbis.Text = "Документы из СБИС (Saby Docs)";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::QuasaNex.Properties.Resources.Question_mark_circle16x16;
            this.pictureBox2.Location = new System.Drawing.Point(610, 9);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 76;
            this.pictureBox2.TabStop = false;
            this.toolTipQuestion.SetToolTip(this.pictureBox2, "Введите текст, который должен содержаться\r\nв наименовании документа.");
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(622, 123);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(77, 13);
            this.label41.TabIndex = 75;
            this.label41.Text = "Комментарий";
            // 
            // textBoxCommentSbis
            // 
            this.textBoxCommentSbis.Location = new System.Drawing.Point(709, 120);
            this.textBoxCommentSbis.Name = "textBoxCommentSbis";
            this.textBoxCommentSbis.Size = new System.Drawing.Size(272, 20);
            this.textBoxCommentSbis.TabIndex = 74;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.BackColor = System.Drawing.Color.Transparent;
            this.label40.Location = new System.Drawing.Point(256, 180);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(98, 13);
            this.label40.TabIndex = 73;
            this.label40.Text = "Статус документа";
            // 
            // comboBoxSbisStatus
            // 
            this.comboBoxSbisStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSbisStatus.DropDownWidth = 300;
            this.comboBoxSbisStatus.FormattingEnabled = true;
            this.comboBoxSbisStatus.Location = new System.Drawing.Point(360, 177);
            this.comboBoxSbisStatus.Name = "comboBoxSbisStatus";
            this.comboBoxSbisStatus.Size = new System.Drawing.Size(175, 21);
            this.comboBoxSbisStatus.TabIndex = 9;
            this.comboBoxSbisStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSender_KeyDown);
            // 
            // checkedListBoxSbisDirection
            // 
            this.checkedListBoxSbisDirection.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxSbisDirection.CheckOnClick = true;
            this.checkedListBoxSbisDirection.FormattingEnabled = true;
            this.checkedListBoxSbisDirection.Items.AddRange(new object[] {
            "Входящие",
            "Исходящие"});
            this.checkedListBoxSbisDirection.Location = new System.Drawing.Point(709, 63);
            this.checkedListBoxSbisDirection.Name = "checkedListBoxSbisDirection";
            this.checkedListBoxSbisDirection.Size = new System.Drawing.Size(272, 34);
            this.checkedListBoxSbisDirection.TabIndex = 12;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(363, 124);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(13, 13);
            this.label22.TabIndex = 7;
            this.label22.Text = "с";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(363, 152);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(19, 13);
            this.label23.TabIndex = 8;
            this.label23.Text = "до";
            this.label23.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(217, 124);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(137, 35);
            this.label24.TabIndex = 49;
            this.label24.Text = "Дата завершения\r\nдокументооборота";
            this.label24.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(363, 66);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(13, 13);
            this.label25.TabIndex = 5;
            this.label25.Text = "с";
            this.label25.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbCounterSbis
            // 
            this.tbCounterSbis.Location = new System.Drawing.Point(709, 34);
            this.tbCounterSbis.Name = "tbCounterSbis";
            this.tbCounterSbis.ReadOnly = true;
            this.tbCounterSbis.Size = new System.Drawing.Size(272, 20);
            this.tbCounterSbis.TabIndex = 11;
            this.tbCounterSbis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCounterSbis_KeyDown);
            // 
            // tbSenderSbis
            // 
            this.tbSenderSbis.Location = new System.Drawing.Point(709, 7);
            this.tbSenderSbis.Name = "tbSenderSbis";
            this.tbSenderSbis.ReadOnly = true;
            this.tbSenderSbis.Size = new System.Drawing.Size(272, 20);
            this.tbSenderSbis.TabIndex = 10;
            this.tbSenderSbis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSenderSbis_KeyDown);
            // 
            // btnSelectCounterSbis
            // 
            this.btnSelectCounterSbis.Location = new System.Drawing.Point(987, 34);
            this.btnSelectCounterSbis.Name = "btnSelectCounterSbis";
            this.btnSelectCounterSbis.Size = new System.Drawing.Size(27, 21);
            this.btnSelectCounterSbis.TabIndex = 14;
            this.btnSelectCounterSbis.Text = "...";
            this.btnSelectCounterSbis.UseVisualStyleBackColor = true;
            this.btnSelectCounterSbis.Click += new System.EventHandler(this.btnSelectCounterSbis_Click);
            // 
            // btnSelectOrgSbis
            // 
            this.btnSelectOrgSbis.Location = new System.Drawing.Point(987, 7);
            this.btnSelectOrgSbis.Name = "btnSelectOrgSbis";
            this.btnSelectOrgSbis.Size = new System.Drawing.Size(27, 21);
            this.btnSelectOrgSbis.TabIndex = 13;
            this.btnSelectOrgSbis.Text = "...";
            this.btnSelectOrgSbis.UseVisualStyleBackColor = true;
            this.btnSelectOrgSbis.Click += new System.EventHandler(this.btnSelectOrgSbis_Click);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(363, 94);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(19, 13);
            this.label26.TabIndex = 6;
            this.label26.Text = "до";
            this.label26.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnClearCheckSbis
            // 
            this.btnClearCheckSbis.Location = new System.Drawing.Point(133, 175);
            this.btnClearCheckSbis.Name = "btnClearCheckSbis";
            this.btnClearCheckSbis.Size = new System.Drawing.Size(75, 23);
            this.btnClearCheckSbis.TabIndex = 2;
            this.btnClearCheckSbis.Text = "Очистить";
            this.btnClearCheckSbis.UseVisualStyleBackColor = true;
            this.btnClearCheckSbis.Click += new System.EventHandler(this.btnClearCheckSbis_Click);
            // 
            // btnCheckAllSbis
            // 
            this.btnCheckAllSbis.Location = new System.Drawing.Point(45, 175);
            this.btnCheckAllSbis.Name = "btnCheckAllSbis";
            this.btnCheckAllSbis.Size = new System.Drawing.Size(84, 23);
            this.btnCheckAllSbis.TabIndex = 1;
            this.btnCheckAllSbis.Text = "Выбрать все";
            this.btnCheckAllSbis.UseVisualStyleBackColor = true;
            this.btnCheckAllSbis.Click += new System.EventHandler(this.btnCheckAllSbis_Click);
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(213, 67);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(140, 41);
            this.label27.TabIndex = 44;
            this.label27.Text = "Дата документа\r\nили отправки документа";
            this.label27.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(256, 36);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(98, 13);
            this.label28.TabIndex = 43;
            this.label28.Text = "Номер документа";
            // 
            // textBoxSbisNum
            // 
            this.textBoxSbisNum.Location = new System.Drawing.Point(360, 35);
            this.textBoxSbisNum.Name = "textBoxSbisNum";
            this.textBoxSbisNum.Size = new System.Drawing.Size(249, 20);
            this.textBoxSbisNum.TabIndex = 4;
            // 
            // textBoxSbisName
            // 
            this.textBoxSbisName.Location = new System.Drawing.Point(360, 7);
            this.textBoxSbisName.Name = "textBoxSbisName";
            this.textBoxSbisName.Size = new System.Drawing.Size(249, 20);
            this.textBoxSbisName.TabIndex = 3;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(214, 10);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(140, 13);
            this.label29.TabIndex = 42;
            this.label29.Text = "Наименование документа";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(640, 38);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(65, 13);
            this.label30.TabIndex = 30;
            this.label30.Text = "Контрагент";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(629, 10);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(74, 13);
            this.label31.TabIndex = 37;
            this.label31.Text = "Организация";
            // 
            // dateTimePickerSbisFlowEnd
            // 
            this.dateTimePickerSbisFlowEnd.CustomFormat = " ";
            this.dateTimePickerSbisFlowEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerSbisFlowEnd.Location = new System.Drawing.Point(386, 149);
            this.dateTimePickerSbisFlowEnd.Name = "dateTimePickerSbisFlowEnd";
            this.dateTimePickerSbisFlowEnd.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerSbisFlowEnd.TabIndex = 48;
            this.dateTimePickerSbisFlowEnd.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerSbisFlowEnd.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerSbisFlowEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // dateTimePickerSbisFlowStart
            // 
            this.dateTimePickerSbisFlowStart.CustomFormat = " ";
            this.dateTimePickerSbisFlowStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerSbisFlowStart.Location = new System.Drawing.Point(386, 121);
            this.dateTimePickerSbisFlowStart.Name = "dateTimePickerSbisFlowStart";
            this.dateTimePickerSbisFlowStart.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerSbisFlowStart.TabIndex = 47;
            this.dateTimePickerSbisFlowStart.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerSbisFlowStart.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerSbisFlowStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // dateTimePickerSbisEndDate
            // 
            this.dateTimePickerSbisEndDate.CustomFormat = " ";
            this.dateTimePickerSbisEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerSbisEndDate.Location = new System.Drawing.Point(386, 91);
            this.dateTimePickerSbisEndDate.Name = "dateTimePickerSbisEndDate";
            this.dateTimePickerSbisEndDate.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerSbisEndDate.TabIndex = 36;
            this.dateTimePickerSbisEndDate.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerSbisEndDate.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerSbisEndDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // dateTimePickerSbisDate
            // 
            this.dateTimePickerSbisDate.CustomFormat = " ";
            this.dateTimePickerSbisDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerSbisDate.Location = new System.Drawing.Point(386, 63);
            this.dateTimePickerSbisDate.Name = "dateTimePickerSbisDate";
            this.dateTimePickerSbisDate.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerSbisDate.TabIndex = 35;
            this.dateTimePickerSbisDate.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerSbisDate.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerSbisDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // checkedListBoxSbisTypes
            // 
            this.checkedListBoxSbisTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxSbisTypes.CheckOnClick = true;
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
            this.checkedListBoxSbisTypes.Location = new System.Drawing.Point(3, 4);
            this.checkedListBoxSbisTypes.Name = "checkedListBoxSbisTypes";
            this.checkedListBoxSbisTypes.Size = new System.Drawing.Size(204, 169);
            this.checkedListBoxSbisTypes.TabIndex = 0;
            // 
            // tabPageScan
            // 
            this.tabPageScan.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabPageScan.Controls.Add(this.pictureBox3);
            this.tabPageScan.Controls.Add(this.label37);
            this.tabPageScan.Controls.Add(this.comboBoxDepartGeneral);
            this.tabPageScan.Controls.Add(this.checkedListBoxScanDirection);
            this.tabPageScan.Controls.Add(this.tbCounterScan);
            this.tabPageScan.Controls.Add(this.tbSenderScan);
            this.tabPageScan.Controls.Add(this.btnSelectCounterScan);
            this.tabPageScan.Controls.Add(this.btnSelectOrgScan);
            this.tabPageScan.Controls.Add(this.label34);
            this.tabPageScan.Controls.Add(this.label35);
            this.tabPageScan.Controls.Add(this.label4);
            this.tabPageScan.Controls.Add(this.label33);
            this.tabPageScan.Controls.Add(this.label32);
            this.tabPageScan.Controls.Add(this.textBoxScanNum);
            this.tabPageScan.Controls.Add(this.btnClearCheckScan);
            this.tabPageScan.Controls.Add(this.buttonCheckAllScan);
            this.tabPageScan.Controls.Add(this.checkedListBoxScanTypes);
            this.tabPageScan.Controls.Add(this.label21);
            this.tabPageScan.Controls.Add(this.comboBoxType);
            this.tabPageScan.Controls.Add(this.label1);
            this.tabPageScan.Controls.Add(this.label2);
            this.tabPageScan.Controls.Add(this.textBoxNote);
            this.tabPageScan.Controls.Add(this.label3);
            this.tabPageScan.Controls.Add(this.textBoxName);
            this.tabPageScan.Controls.Add(this.dateTimePickerScanEnd);
            this.tabPageScan.Controls.Add(this.dateTimePickerScanStart);
            this.tabPageScan.Location = new System.Drawing.Point(4, 26);
            this.tabPageScan.Name = "tabPageScan";
            this.tabPageScan.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageScan.Size = new System.Drawing.Size(1085, 202);
            this.tabPageScan.TabIndex = 0;
            this.tabPageScan.Text = "Скан-копии и документы";
            this.tabPageScan.Click += new System.EventHandler(this.tabPageScan_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = global::QuasaNex.Properties.Resources.Question_mark_circle16x16;
            this.pictureBox3.Location = new System.Drawing.Point(599, 36);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 75;
            this.pictureBox3.TabStop = false;
            this.toolTipQuestion.SetToolTip(this.pictureBox3, "Введите текст, который должен содержаться\r\nв наименовании документа.");
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.BackColor = System.Drawing.Color.Transparent;
            this.label37.Location = new System.Drawing.Point(618, 38);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(87, 13);
            this.label37.TabIndex = 66;
            this.label37.Text = "Подразделение";
            // 
            // comboBoxDepartGeneral
            // 
            this.comboBoxDepartGeneral.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDepartGeneral.Enabled = false;
            this.comboBoxDepartGeneral.FormattingEnabled = true;
            this.comboBoxDepartGeneral.Location = new System.Drawing.Point(711, 35);
            this.comboBoxDepartGeneral.Name = "comboBoxDepartGeneral";
            this.comboBoxDepartGeneral.Size = new System.Drawing.Size(272, 21);
            this.comboBoxDepartGeneral.TabIndex = 12;
            this.comboBoxDepartGeneral.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxDepart_KeyDown);
            // 
            // checkedListBoxScanDirection
            // 
            this.checkedListBoxScanDirection.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxScanDirection.CheckOnClick = true;
            this.checkedListBoxScanDirection.FormattingEnabled = true;
            this.checkedListBoxScanDirection.Items.AddRange(new object[] {
            "Входящие",
            "Исходящие",
            "Внутренние",
            "Не определено"});
            this.checkedListBoxScanDirection.Location = new System.Drawing.Point(711, 93);
            this.checkedListBoxScanDirection.Name = "checkedListBoxScanDirection";
            this.checkedListBoxScanDirection.Size = new System.Drawing.Size(272, 34);
            this.checkedListBoxScanDirection.TabIndex = 15;
            // 
            // tbCounterScan
            // 
            this.tbCounterScan.Location = new System.Drawing.Point(711, 63);
            this.tbCounterScan.Name = "tbCounterScan";
            this.tbCounterScan.ReadOnly = true;
            this.tbCounterScan.Size = new System.Drawing.Size(272, 20);
            this.tbCounterScan.TabIndex = 13;
            this.tbCounterScan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCounterScan_KeyDown);
            // 
            // tbSenderScan
            // 
            this.tbSenderScan.Location = new System.Drawing.Point(711, 8);
            this.tbSenderScan.Name = "tbSenderScan";
            this.tbSenderScan.ReadOnly = true;
            this.tbSenderScan.Size = new System.Drawing.Size(272, 20);
            this.tbSenderScan.TabIndex = 10;
            this.tbSenderScan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSenderScan_KeyDown);
            // 
            // btnSelectCounterScan
            // 
            this.btnSelectCounterScan.Location = new System.Drawing.Point(987, 62);
            this.btnSelectCounterScan.Name = "btnSelectCounterScan";
            this.btnSelectCounterScan.Size = new System.Drawing.Size(27, 21);
            this.btnSelectCounterScan.TabIndex = 14;
            this.btnSelectCounterScan.Text = "...";
            this.btnSelectCounterScan.UseVisualStyleBackColor = true;
            this.btnSelectCounterScan.Click += new System.EventHandler(this.btnSelectCounterScan_Click);
            // 
            // btnSelectOrgScan
            // 
            this.btnSelectOrgScan.Location = new System.Drawing.Point(988, 8);
            this.btnSelectOrgScan.Name = "btnSelectOrgScan";
            this.btnSelectOrgScan.Size = new System.Drawing.Size(27, 21);
            this.btnSelectOrgScan.TabIndex = 11;
            this.btnSelectOrgScan.Text = "...";
            this.btnSelectOrgScan.UseVisualStyleBackColor = true;
            this.btnSelectOrgScan.Click += new System.EventHandler(this.btnSelectOrgScan_Click);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(640, 66);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(65, 13);
            this.label34.TabIndex = 58;
            this.label34.Text = "Контрагент";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(631, 12);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(74, 13);
            this.label35.TabIndex = 59;
            this.label35.Text = "Организация";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(362, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "с";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(356, 119);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(19, 13);
            this.label33.TabIndex = 8;
            this.label33.Text = "до";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(253, 66);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(98, 13);
            this.label32.TabIndex = 55;
            this.label32.Text = "Номер документа";
            // 
            // textBoxScanNum
            // 
            this.textBoxScanNum.Location = new System.Drawing.Point(357, 62);
            this.textBoxScanNum.Name = "textBoxScanNum";
            this.textBoxScanNum.Size = new System.Drawing.Size(175, 20);
            this.textBoxScanNum.TabIndex = 6;
            // 
            // btnClearCheckScan
            // 
            this.btnClearCheckScan.Location = new System.Drawing.Point(133, 175);
            this.btnClearCheckScan.Name = "btnClearCheckScan";
            this.btnClearCheckScan.Size = new System.Drawing.Size(75, 23);
            this.btnClearCheckScan.TabIndex = 3;
            this.btnClearCheckScan.Text = "Очистить";
            this.btnClearCheckScan.UseVisualStyleBackColor = true;
            this.btnClearCheckScan.Click += new System.EventHandler(this.btnClearCheckScan_Click);
            // 
            // buttonCheckAllScan
            // 
            this.buttonCheckAllScan.Location = new System.Drawing.Point(45, 175);
            this.buttonCheckAllScan.Name = "buttonCheckAllScan";
            this.buttonCheckAllScan.Size = new System.Drawing.Size(84, 23);
            this.buttonCheckAllScan.TabIndex = 2;
            this.buttonCheckAllScan.Text = "Выбрать все";
            this.buttonCheckAllScan.UseVisualStyleBackColor = true;
            this.buttonCheckAllScan.Click += new System.EventHandler(this.buttonCheckAllScan_Click);
            // 
            // checkedListBoxScanTypes
            // 
            this.checkedListBoxScanTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxScanTypes.CheckOnClick = true;
            this.checkedListBoxScanTypes.FormattingEnabled = true;
            this.checkedListBoxScanTypes.Items.AddRange(new object[] {
            "Счет-фактура",
            "Исправление счет-фактуры",
            "Корректировочный счет-фактура",
            "Накладная",
            "Акт",
            "УПД",
            "Корректирующий УПД",
            "Неформализованный",
            "Контракт"});
            this.checkedListBoxScanTypes.Location = new System.Drawing.Point(3, 4);
            this.checkedListBoxScanTypes.Name = "checkedListBoxScanTypes";
            this.checkedListBoxScanTypes.Size = new System.Drawing.Size(204, 169);
            this.checkedListBoxScanTypes.TabIndex = 1;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Location = new System.Drawing.Point(213, 10);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(138, 13);
            this.label21.TabIndex = 50;
            this.label21.Text = "Вид источника документа";
            // 
            // comboBoxType
            // 
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "Скан-копия на диске",
            "Документ на диске"});
            this.comboBoxType.Location = new System.Drawing.Point(357, 7);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(249, 21);
            this.comboBoxType.TabIndex = 4;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.comboBoxType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxType_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(213, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Наименование документа";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(294, 147);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Описание";
            // 
            // textBoxNote
            // 
            this.textBoxNote.Location = new System.Drawing.Point(357, 143);
            this.textBoxNote.Multiline = true;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(248, 20);
            this.textBoxNote.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(261, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Дата документа";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(357, 35);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 5;
            // 
            // dateTimePickerScanEnd
            // 
            this.dateTimePickerScanEnd.CustomFormat = " ";
            this.dateTimePickerScanEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerScanEnd.Location = new System.Drawing.Point(380, 116);
            this.dateTimePickerScanEnd.Name = "dateTimePickerScanEnd";
            this.dateTimePickerScanEnd.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerScanEnd.TabIndex = 2;
            this.dateTimePickerScanEnd.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerScanEnd.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerScanEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // dateTimePickerScanStart
            // 
            this.dateTimePickerScanStart.CustomFormat = " ";
            this.dateTimePickerScanStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerScanStart.Location = new System.Drawing.Point(380, 89);
            this.dateTimePickerScanStart.Name = "dateTimePickerScanStart";
            this.dateTimePickerScanStart.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerScanStart.TabIndex = 1;
            this.dateTimePickerScanStart.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerScanStart.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerScanStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // tabPageKias
            // 
            this.tabPageKias.Controls.Add(this.label53);
            this.tabPageKias.Controls.Add(this.dateTimePickerKiasSignEnd);
            this.tabPageKias.Controls.Add(this.label54);
            this.tabPageKias.Controls.Add(this.dateTimePickerKiasSignStart);
            this.tabPageKias.Controls.Add(this.label55);
            this.tabPageKias.Controls.Add(this.btnClearCheckKias);
            this.tabPageKias.Controls.Add(this.buttonCheckAllKias);
            this.tabPageKias.Controls.Add(this.label50);
            this.tabPageKias.Controls.Add(this.dateTimePickerKiasEnd);
            this.tabPageKias.Controls.Add(this.label51);
            this.tabPageKias.Controls.Add(this.dateTimePickerKiasStart);
            this.tabPageKias.Controls.Add(this.label52);
            this.tabPageKias.Controls.Add(this.pictureBox6);
            this.tabPageKias.Controls.Add(this.label48);
            this.tabPageKias.Controls.Add(this.textBoxKiasNum);
            this.tabPageKias.Controls.Add(this.checkedListBoxKiasTypes);
            this.tabPageKias.Controls.Add(this.label49);
            this.tabPageKias.Controls.Add(this.textBoxKiasName);
            this.tabPageKias.Location = new System.Drawing.Point(4, 26);
            this.tabPageKias.Name = "tabPageKias";
            this.tabPageKias.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageKias.Size = new System.Drawing.Size(1085, 202);
            this.tabPageKias.TabIndex = 6;
            this.tabPageKias.Text = "Документы КИАС";
            this.tabPageKias.UseVisualStyleBackColor = true;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(334, 122);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(13, 13);
            this.label53.TabIndex = 93;
            this.label53.Text = "с";
            // 
            // dateTimePickerKiasSignEnd
            // 
            this.dateTimePickerKiasSignEnd.CustomFormat = " ";
            this.dateTimePickerKiasSignEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerKiasSignEnd.Location = new System.Drawing.Point(357, 147);
            this.dateTimePickerKiasSignEnd.Name = "dateTimePickerKiasSignEnd";
            this.dateTimePickerKiasSignEnd.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerKiasSignEnd.TabIndex = 90;
            this.dateTimePickerKiasSignEnd.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerKiasSignEnd.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerKiasSignEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(334, 150);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(19, 13);
            this.label54.TabIndex = 92;
            this.label54.Text = "до";
            // 
            // dateTimePickerKiasSignStart
            // 
            this.dateTimePickerKiasSignStart.CustomFormat = " ";
            this.dateTimePickerKiasSignStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerKiasSignStart.Location = new System.Drawing.Point(357, 119);
            this.dateTimePickerKiasSignStart.Name = "dateTimePickerKiasSignStart";
            this.dateTimePickerKiasSignStart.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerKiasSignStart.TabIndex = 89;
            this.dateTimePickerKiasSignStart.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerKiasSignStart.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerKiasSignStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(231, 125);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(96, 26);
            this.label55.TabIndex = 91;
            this.label55.Text = "Дата подписания\r\nдокумента";
            this.label55.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnClearCheckKias
            // 
            this.btnClearCheckKias.Location = new System.Drawing.Point(133, 175);
            this.btnClearCheckKias.Name = "btnClearCheckKias";
            this.btnClearCheckKias.Size = new System.Drawing.Size(75, 23);
            this.btnClearCheckKias.TabIndex = 88;
            this.btnClearCheckKias.Text = "Очистить";
            this.btnClearCheckKias.UseVisualStyleBackColor = true;
            this.btnClearCheckKias.Click += new System.EventHandler(this.btnClearCheckKias_Click);
            // 
            // buttonCheckAllKias
            // 
            this.buttonCheckAllKias.Location = new System.Drawing.Point(45, 175);
            this.buttonCheckAllKias.Name = "buttonCheckAllKias";
            this.buttonCheckAllKias.Size = new System.Drawing.Size(84, 23);
            this.buttonCheckAllKias.TabIndex = 87;
            this.buttonCheckAllKias.Text = "Выбрать все";
            this.buttonCheckAllKias.UseVisualStyleBackColor = true;
            this.buttonCheckAllKias.Click += new System.EventHandler(this.buttonCheckAllKias_Click);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(334, 68);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(13, 13);
            this.label50.TabIndex = 86;
            this.label50.Text = "с";
            // 
            // dateTimePickerKiasEnd
            // 
            this.dateTimePickerKiasEnd.CustomFormat = " ";
            this.dateTimePickerKiasEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerKiasEnd.Location = new System.Drawing.Point(357, 93);
            this.dateTimePickerKiasEnd.Name = "dateTimePickerKiasEnd";
            this.dateTimePickerKiasEnd.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerKiasEnd.TabIndex = 83;
            this.dateTimePickerKiasEnd.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerKiasEnd.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerKiasEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(334, 96);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(19, 13);
            this.label51.TabIndex = 85;
            this.label51.Text = "до";
            // 
            // dateTimePickerKiasStart
            // 
            this.dateTimePickerKiasStart.CustomFormat = " ";
            this.dateTimePickerKiasStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerKiasStart.Location = new System.Drawing.Point(357, 65);
            this.dateTimePickerKiasStart.Name = "dateTimePickerKiasStart";
            this.dateTimePickerKiasStart.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerKiasStart.TabIndex = 82;
            this.dateTimePickerKiasStart.CloseUp += new System.EventHandler(this.dateTimePickerFlowStart_CloseUp);
            this.dateTimePickerKiasStart.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            this.dateTimePickerKiasStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePicker_KeyDown);
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(216, 71);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(111, 26);
            this.label52.TabIndex = 84;
            this.label52.Text = "Дата документа или\r\nотправки документа";
            this.label52.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox6.Image = global::QuasaNex.Properties.Resources.Question_mark_circle16x16;
            this.pictureBox6.Location = new System.Drawing.Point(600, 15);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(16, 16);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox6.TabIndex = 81;
            this.pictureBox6.TabStop = false;
            this.toolTipQuestion.SetToolTip(this.pictureBox6, "Введите текст, который должен содержаться\r\nв наименовании файла.");
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(255, 42);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(98, 13);
            this.label48.TabIndex = 80;
            this.label48.Text = "Номер документа";
            // 
            // textBoxKiasNum
            // 
            this.textBoxKiasNum.Location = new System.Drawing.Point(357, 39);
            this.textBoxKiasNum.Name = "textBoxKiasNum";
            this.textBoxKiasNum.Size = new System.Drawing.Size(175, 20);
            this.textBoxKiasNum.TabIndex = 78;
            // 
            // checkedListBoxKiasTypes
            // 
            this.checkedListBoxKiasTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxKiasTypes.CheckOnClick = true;
            this.checkedListBoxKiasTypes.FormattingEnabled = true;
            this.checkedListBoxKiasTypes.Items.AddRange(new object[] {
            "Счет-фактура",
            "Исправление счет-фактуры",
            "Корректировочный счет-фактура",
            "Накладная",
            "Акт",
            "УПД",
            "Корректирующий УПД",
            "Неформализованный",
            "Контракт"});
            this.checkedListBoxKiasTypes.Location = new System.Drawing.Point(2, 2);
            this.checkedListBoxKiasTypes.Name = "checkedListBoxKiasTypes";
            this.checkedListBoxKiasTypes.Size = new System.Drawing.Size(204, 169);
            this.checkedListBoxKiasTypes.TabIndex = 76;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(216, 16);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(140, 13);
            this.label49.TabIndex = 79;
            this.label49.Text = "Наименование документа";
            // 
            // textBoxKiasName
            // 
            this.textBoxKiasName.Location = new System.Drawing.Point(357, 13);
            this.textBoxKiasName.Name = "textBoxKiasName";
            this.textBoxKiasName.Size = new System.Drawing.Size(240, 20);
            this.textBoxKiasName.TabIndex = 77;
            // 
            // tabPageSigns
            // 
            this.tabPageSigns.Controls.Add(this.label44);
            this.tabPageSigns.Controls.Add(this.groupBox3);
            this.tabPageSigns.Controls.Add(this.checkBoxCertDateTo);
            this.tabPageSigns.Controls.Add(this.label45);
            this.tabPageSigns.Controls.Add(this.label12);
            this.tabPageSigns.Controls.Add(this.checkBoxRichCertDateTo);
            this.tabPageSigns.Controls.Add(this.textBoxCertSerial);
            this.tabPageSigns.Controls.Add(this.checkBoxStrongCertDate);
            this.tabPageSigns.Controls.Add(this.label13);
            this.tabPageSigns.Controls.Add(this.label42);
            this.tabPageSigns.Controls.Add(this.dateTimePickerRichCertBegin);
            this.tabPageSigns.Controls.Add(this.dateTimePickerCertEnd);
            this.tabPageSigns.Controls.Add(this.dateTimePickerRichCertEnd);
            this.tabPageSigns.Controls.Add(this.dateTimePickerCertBegin);
            this.tabPageSigns.Location = new System.Drawing.Point(4, 26);
            this.tabPageSigns.Name = "tabPageSigns";
            this.tabPageSigns.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSigns.Size = new System.Drawing.Size(1085, 202);
            this.tabPageSigns.TabIndex = 4;
            this.tabPageSigns.Text = "Электронные подписи";
            this.tabPageSigns.UseVisualStyleBackColor = true;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(147, 152);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(348, 13);
            this.label44.TabIndex = 20;
            this.label44.Text = "Начальная дата архивного штампа времени обогащенной подписи";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(838, 19);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(62, 177);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Электронные подписи";
            this.groupBox3.Visible = false;
            // 
            // checkBoxCertDateTo
            // 
            this.checkBoxCertDateTo.AutoSize = true;
            this.checkBoxCertDateTo.Location = new System.Drawing.Point(6, 6);
            this.checkBoxCertDateTo.Name = "checkBoxCertDateTo";
            this.checkBoxCertDateTo.Size = new System.Drawing.Size(324, 17);
            this.checkBoxCertDateTo.TabIndex = 1;
            this.checkBoxCertDateTo.Text = "Учитывать срок действительности электронных подписей";
            this.checkBoxCertDateTo.UseVisualStyleBackColor = true;
            this.checkBoxCertDateTo.CheckedChanged += new System.EventHandler(this.checkBoxCertDateTo_CheckedChanged);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(147, 175);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(341, 13);
            this.label45.TabIndex = 18;
            this.label45.Text = "Конечная дата архивного штампа времени обогащенной подписи";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(147, 76);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(270, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Конечная дата срока действительности эл.подписи";
            // 
            // checkBoxRichCertDateTo
            // 
            this.checkBoxRichCertDateTo.AutoSize = true;
            this.checkBoxRichCertDateTo.Location = new System.Drawing.Point(6, 126);
            this.checkBoxRichCertDateTo.Name = "checkBoxRichCertDateTo";
            this.checkBoxRichCertDateTo.Size = new System.Drawing.Size(248, 17);
            this.checkBoxRichCertDateTo.TabIndex = 16;
            this.checkBoxRichCertDateTo.Text = "Учитывать наличие обогащенных подписей";
            this.checkBoxRichCertDateTo.UseVisualStyleBackColor = true;
            this.checkBoxRichCertDateTo.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // textBoxCertSerial
            // 
            this.textBoxCertSerial.Location = new System.Drawing.Point(30, 97);
            this.textBoxCertSerial.Name = "textBoxCertSerial";
            this.textBoxCertSerial.Size = new System.Drawing.Size(111, 20);
            this.textBoxCertSerial.TabIndex = 6;
            // 
            // checkBoxStrongCertDate
            // 
            this.checkBoxStrongCertDate.AutoSize = true;
            this.checkBoxStrongCertDate.Enabled = false;
            this.checkBoxStrongCertDate.Location = new System.Drawing.Point(30, 27);
            this.checkBoxStrongCertDate.Name = "checkBoxStrongCertDate";
            this.checkBoxStrongCertDate.Size = new System.Drawing.Size(243, 17);
            this.checkBoxStrongCertDate.TabIndex = 10;
            this.checkBoxStrongCertDate.Text = "Учитывать даты всех подписей документа";
            this.checkBoxStrongCertDate.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(147, 100);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(408, 13);
            this.label13.TabIndex = 7;
            this.label13.Text = "Серийный номер или СНИЛС или фамилия из поля Субъект в сертификате ЭП";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(147, 53);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(277, 13);
            this.label42.TabIndex = 9;
            this.label42.Text = "Начальная дата срока действительности эл.подписи";
            // 
            // dateTimePickerRichCertBegin
            // 
            this.dateTimePickerRichCertBegin.CustomFormat = " ";
            this.dateTimePickerRichCertBegin.Enabled = false;
            this.dateTimePickerRichCertBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerRichCertBegin.Location = new System.Drawing.Point(30, 149);
            this.dateTimePickerRichCertBegin.Name = "dateTimePickerRichCertBegin";
            this.dateTimePickerRichCertBegin.Size = new System.Drawing.Size(111, 20);
            this.dateTimePickerRichCertBegin.TabIndex = 19;
            // 
            // dateTimePickerCertEnd
            // 
            this.dateTimePickerCertEnd.CustomFormat = " ";
            this.dateTimePickerCertEnd.Enabled = false;
            this.dateTimePickerCertEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCertEnd.Location = new System.Drawing.Point(30, 73);
            this.dateTimePickerCertEnd.Name = "dateTimePickerCertEnd";
            this.dateTimePickerCertEnd.Size = new System.Drawing.Size(111, 20);
            this.dateTimePickerCertEnd.TabIndex = 4;
            // 
            // dateTimePickerRichCertEnd
            // 
            this.dateTimePickerRichCertEnd.CustomFormat = " ";
            this.dateTimePickerRichCertEnd.Enabled = false;
            this.dateTimePickerRichCertEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerRichCertEnd.Location = new System.Drawing.Point(30, 172);
            this.dateTimePickerRichCertEnd.Name = "dateTimePickerRichCertEnd";
            this.dateTimePickerRichCertEnd.Size = new System.Drawing.Size(111, 20);
            this.dateTimePickerRichCertEnd.TabIndex = 17;
            // 
            // dateTimePickerCertBegin
            // 
            this.dateTimePickerCertBegin.CustomFormat = " ";
            this.dateTimePickerCertBegin.Enabled = false;
            this.dateTimePickerCertBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerCertBegin.Location = new System.Drawing.Point(30, 50);
            this.dateTimePickerCertBegin.Name = "dateTimePickerCertBegin";
            this.dateTimePickerCertBegin.Size = new System.Drawing.Size(111, 20);
            this.dateTimePickerCertBegin.TabIndex = 8;
            // 
            // tabPageForAll
            // 
            this.tabPageForAll.Controls.Add(this.groupBoxAnnihil);
            this.tabPageForAll.Controls.Add(this.groupBoxTag);
            this.tabPageForAll.Controls.Add(this.checkBoxFlowEnded);
            this.tabPageForAll.Controls.Add(this.label11);
            this.tabPageForAll.Controls.Add(this.numericUpDownCertDateTo);
            this.tabPageForAll.Location = new System.Drawing.Point(4, 26);
            this.tabPageForAll.Name = "tabPageForAll";
            this.tabPageForAll.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageForAll.Size = new System.Drawing.Size(1085, 202);
            this.tabPageForAll.TabIndex = 2;
            this.tabPageForAll.Text = "Дополнительные опции";
            this.tabPageForAll.UseVisualStyleBackColor = true;
            // 
            // groupBoxAnnihil
            // 
            this.groupBoxAnnihil.Controls.Add(this.groupBox4);
            this.groupBoxAnnihil.Controls.Add(this.checkBox3);
            this.groupBoxAnnihil.Controls.Add(this.checkBox2);
            this.groupBoxAnnihil.Controls.Add(this.checkBox1);
            this.groupBoxAnnihil.Location = new System.Drawing.Point(10, 29);
            this.groupBoxAnnihil.Name = "groupBoxAnnihil";
            this.groupBoxAnnihil.Size = new System.Drawing.Size(454, 167);
            this.groupBoxAnnihil.TabIndex = 7;
            this.groupBoxAnnihil.TabStop = false;
            this.groupBoxAnnihil.Text = "Даты истечения сроков хранения документов";
            this.groupBoxAnnihil.Visible = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label46);
            this.groupBox4.Controls.Add(this.label47);
            this.groupBox4.Controls.Add(this.dateTimePickerAnnulEnd);
            this.groupBox4.Controls.Add(this.dateTimePickerAnnulBegin);
            this.groupBox4.Controls.Add(this.checkBox4);
            this.groupBox4.Location = new System.Drawing.Point(17, 82);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(431, 59);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(20, 35);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(13, 13);
            this.label46.TabIndex = 11;
            this.label46.Text = "с";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(195, 35);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(19, 13);
            this.label47.TabIndex = 12;
            this.label47.Text = "до";
            // 
            // dateTimePickerAnnulEnd
            // 
            this.dateTimePickerAnnulEnd.CustomFormat = " ";
            this.dateTimePickerAnnulEnd.Enabled = false;
            this.dateTimePickerAnnulEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerAnnulEnd.Location = new System.Drawing.Point(219, 32);
            this.dateTimePickerAnnulEnd.Name = "dateTimePickerAnnulEnd";
            this.dateTimePickerAnnulEnd.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerAnnulEnd.TabIndex = 10;
            // 
            // dateTimePickerAnnulBegin
            // 
            this.dateTimePickerAnnulBegin.CustomFormat = " ";
            this.dateTimePickerAnnulBegin.Enabled = false;
            this.dateTimePickerAnnulBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerAnnulBegin.Location = new System.Drawing.Point(38, 32);
            this.dateTimePickerAnnulBegin.Name = "dateTimePickerAnnulBegin";
            this.dateTimePickerAnnulBegin.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerAnnulBegin.TabIndex = 9;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Location = new System.Drawing.Point(6, 9);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(97, 17);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "Текущая дата";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(17, 42);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(274, 17);
            this.checkBox3.TabIndex = 3;
            this.checkBox3.Text = "Определенные в справочнике типов документов";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(17, 65);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(197, 17);
            this.checkBox2.TabIndex = 2;
            this.checkBox2.Text = "Указанная в карточке документа";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(17, 19);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(259, 17);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Определенные в разделах номенклатуры дел";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // groupBoxTag
            // 
            this.groupBoxTag.Controls.Add(this.textBoxTagValue);
            this.groupBoxTag.Controls.Add(this.label43);
            this.groupBoxTag.Controls.Add(this.checkedListBoxTag);
            this.groupBoxTag.Location = new System.Drawing.Point(470, 3);
            this.groupBoxTag.Name = "groupBoxTag";
            this.groupBoxTag.Size = new System.Drawing.Size(546, 193);
            this.groupBoxTag.TabIndex = 6;
            this.groupBoxTag.TabStop = false;
            this.groupBoxTag.Text = "Теги документов";
            // 
            // textBoxTagValue
            // 
            this.textBoxTagValue.Location = new System.Drawing.Point(69, 19);
            this.textBoxTagValue.Name = "textBoxTagValue";
            this.textBoxTagValue.Size = new System.Drawing.Size(335, 20);
            this.textBoxTagValue.TabIndex = 3;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(8, 22);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(55, 13);
            this.label43.TabIndex = 2;
            this.label43.Text = "Значение";
            // 
            // checkedListBoxTag
            // 
            this.checkedListBoxTag.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBoxTag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxTag.CheckOnClick = true;
            this.checkedListBoxTag.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkedListBoxTag.FormattingEnabled = true;
            this.checkedListBoxTag.Items.AddRange(new object[] {
            "Tag1"});
            this.checkedListBoxTag.Location = new System.Drawing.Point(3, 55);
            this.checkedListBoxTag.Name = "checkedListBoxTag";
            this.checkedListBoxTag.Size = new System.Drawing.Size(540, 135);
            this.checkedListBoxTag.TabIndex = 1;
            // 
            // checkBoxFlowEnded
            // 
            this.checkBoxFlowEnded.AutoSize = true;
            this.checkBoxFlowEnded.Location = new System.Drawing.Point(14, 6);
            this.checkBoxFlowEnded.Name = "checkBoxFlowEnded";
            this.checkBoxFlowEnded.Size = new System.Drawing.Size(350, 17);
            this.checkBoxFlowEnded.TabIndex = 0;
            this.checkBoxFlowEnded.Text = "Искать только документы с завершенным документооборотом";
            this.checkBoxFlowEnded.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(595, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(413, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Количество дней до окончания срока действительности электронных подписей";
            this.label11.Visible = false;
            // 
            // numericUpDownCertDateTo
            // 
            this.numericUpDownCertDateTo.Location = new System.Drawing.Point(546, 14);
            this.numericUpDownCertDateTo.Name = "numericUpDownCertDateTo";
            this.numericUpDownCertDateTo.Size = new System.Drawing.Size(43, 20);
            this.numericUpDownCertDateTo.TabIndex = 2;
            this.numericUpDownCertDateTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCertDateTo.Visible = false;
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip(new System.Drawing.Bitmap(16 * 2, 16)); // blank images
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1346400303_ok.png");
            this.imageList1.Images.SetKeyName(1, "Added_circle_blue16x16.png");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelKiasDow);
            this.groupBox1.Controls.Add(this.labelScanDow);
            this.groupBox1.Controls.Add(this.labelSbisDow);
            this.groupBox1.Controls.Add(this.labelDiadocDow);
            this.groupBox1.Controls.Add(this.checkBoxSbisSelect);
            this.groupBox1.Controls.Add(this.checkBoxScanSelect);
            this.groupBox1.Controls.Add(this.checkBoxDiadocSelect);
            this.groupBox1.Controls.Add(this.radioButtonFns);
            this.groupBox1.Controls.Add(this.radioButtonAll);
            this.groupBox1.Controls.Add(this.radioButtonDiadoc);
            this.groupBox1.Controls.Add(this.radioButtonDossier);
            this.groupBox1.Location = new System.Drawing.Point(2, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(815, 40);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Источник документов в поиске";
            // 
            // labelKiasDow
            // 
            this.labelKiasDow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelKiasDow.ImageIndex = 1;
            this.labelKiasDow.ImageList = this.imageList1;
            this.labelKiasDow.Location = new System.Drawing.Point(526, 16);
            this.labelKiasDow.Name = "labelKiasDow";
            this.labelKiasDow.Size = new System.Drawing.Size(136, 23);
            this.labelKiasDow.TabIndex = 7;
            this.labelKiasDow.Text = "Документы из КИАС";
            this.labelKiasDow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelScanDow
            // 
            this.labelScanDow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelScanDow.ImageIndex = 1;
            this.labelScanDow.ImageList = this.imageList1;
            this.labelScanDow.Location = new System.Drawing.Point(364, 16);
            this.labelScanDow.Name = "labelScanDow";
            this.labelScanDow.Size = new System.Drawing.Size(156, 23);
            this.labelScanDow.TabIndex = 6;
            this.labelScanDow.Text = "Скан-копии и документы";
            this.labelScanDow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSbisDow
            // 
            this.labelSbisDow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSbisDow.ImageIndex = 1;
            this.labelSbisDow.ImageList = this.imageList1;
            this.labelSbisDow.Location = new System.Drawing.Point(162, 16);
            this.labelSbisDow.Name = "labelSbisDow";
            this.labelSbisDow.Size = new System.Drawing.Size(196, 23);
            this.labelSbisDow.TabIndex = 5;
            this.labelSbisDow.Text = "Документы из СБИС (Saby Docs)";
            this.labelSbisDow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDiadocDow
            // 
            this.labelDiadocDow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDiadocDow.ImageIndex = 1;
            this.labelDiadocDow.ImageList = this.imageList1;
            this.labelDiadocDow.Location = new System.Drawing.Point(16, 16);
            this.labelDiadocDow.Name = "labelDiadocDow";
            this.labelDiadocDow.Size = new System.Drawing.Size(141, 23);
            this.labelDiadocDow.TabIndex = 4;
            this.labelDiadocDow.Text = "Документы из Диадок";
            this.labelDiadocDow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxSbisSelect
            // 
            this.checkBoxSbisSelect.AutoSize = true;
            this.checkBoxSbisSelect.Checked = true;
            this.checkBoxSbisSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSbisSelect.Location = new System.Drawing.Point(709, 27);
            this.checkBoxSbisSelect.Name = "checkBoxSbisSelect";
            this.checkBoxSbisSelect.Size = new System.Drawing.Size(193, 17);
            this.checkBoxSbisSelect.TabIndex = 1;
            this.checkBoxSbisSelect.Text = "Документы из СБИС (Saby Docs)";
            this.checkBoxSbisSelect.Visible = false;
            this.checkBoxSbisSelect.Click += new System.EventHandler(this.checkBoxesSelect_Click);
            // 
            // checkBoxScanSelect
            // 
            this.checkBoxScanSelect.AutoSize = true;
            this.checkBoxScanSelect.Checked = true;
            this.checkBoxScanSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxScanSelect.Location = new System.Drawing.Point(682, 10);
            this.checkBoxScanSelect.Name = "checkBoxScanSelect";
            this.checkBoxScanSelect.Size = new System.Drawing.Size(152, 17);
            this.checkBoxScanSelect.TabIndex = 2;
            this.checkBoxScanSelect.Text = "Скан-копии и документы";
            this.checkBoxScanSelect.UseVisualStyleBackColor = true;
            this.checkBoxScanSelect.Visible = false;
            this.checkBoxScanSelect.Click += new System.EventHandler(this.checkBoxesSelect_Click);
            // 
            // checkBoxDiadocSelect
            // 
            this.checkBoxDiadocSelect.AutoSize = true;
            this.checkBoxDiadocSelect.Checked = true;
            this.checkBoxDiadocSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDiadocSelect.Location = new System.Drawing.Point(708, 18);
            this.checkBoxDiadocSelect.Name = "checkBoxDiadocSelect";
            this.checkBoxDiadocSelect.Size = new System.Drawing.Size(142, 17);
            this.checkBoxDiadocSelect.TabIndex = 0;
            this.checkBoxDiadocSelect.Text = "Документы из Диадок";
            this.checkBoxDiadocSelect.Visible = false;
            this.checkBoxDiadocSelect.Click += new System.EventHandler(this.checkBoxesSelect_Click);
            // 
            // radioButtonFns
            // 
            this.radioButtonFns.AutoSize = true;
            this.radioButtonFns.Location = new System.Drawing.Point(699, 14);
            this.radioButtonFns.Name = "radioButtonFns";
            this.radioButtonFns.Size = new System.Drawing.Size(199, 17);
            this.radioButtonFns.TabIndex = 3;
            this.radioButtonFns.TabStop = true;
            this.radioButtonFns.Text = "Документы налоговой отчетности";
            this.radioButtonFns.UseVisualStyleBackColor = true;
            this.radioButtonFns.Visible = false;
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(699, 14);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(103, 17);
            this.radioButtonAll.TabIndex = 0;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "Все документы";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.Visible = false;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // radioButtonDiadoc
            // 
            this.radioButtonDiadoc.AutoSize = true;
            this.radioButtonDiadoc.Location = new System.Drawing.Point(709, 27);
            this.radioButtonDiadoc.Name = "radioButtonDiadoc";
            this.radioButtonDiadoc.Size = new System.Drawing.Size(141, 17);
            this.radioButtonDiadoc.TabIndex = 1;
            this.radioButtonDiadoc.Text = "Документы из Диадок";
            this.radioButtonDiadoc.UseVisualStyleBackColor = true;
            this.radioButtonDiadoc.Visible = false;
            this.radioButtonDiadoc.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // radioButtonDossier
            // 
            this.radioButtonDossier.AutoSize = true;
            this.radioButtonDossier.Location = new System.Drawing.Point(697, 16);
            this.radioButtonDossier.Name = "radioButtonDossier";
            this.radioButtonDossier.Size = new System.Drawing.Size(151, 17);
            this.radioButtonDossier.TabIndex = 2;
            this.radioButtonDossier.Text = "Скан-копии и документы";
            this.radioButtonDossier.UseVisualStyleBackColor = true;
            this.radioButtonDossier.Visible = false;
            this.radioButtonDossier.CheckedChanged += new System.EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // labelFullText
            // 
            this.labelFullText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFullText.AutoSize = true;
            this.labelFullText.BackColor = System.Drawing.Color.AntiqueWhite;
            this.labelFullText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelFullText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelFullText.Location = new System.Drawing.Point(887, 9);
            this.labelFullText.MinimumSize = new System.Drawing.Size(200, 2);
            this.labelFullText.Name = "labelFullText";
            this.labelFullText.Size = new System.Drawing.Size(200, 17);
            this.labelFullText.TabIndex = 8;
            this.labelFullText.Text = "Полнотекстовый поиск -\r\n";
            this.labelFullText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.splitContainer1);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(3, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1093, 268);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Список найденных документов";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 36);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridViewDocs);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridViewMedia);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(1087, 229);
            this.splitContainer1.SplitterDistance = 35;
            this.splitContainer1.TabIndex = 5;
            // 
            // dataGridViewDocs
            // 
            this.dataGridViewDocs.AllowUserToAddRows = false;
            this.dataGridViewDocs.AllowUserToDeleteRows = false;
            this.dataGridViewDocs.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewDocs.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewDocs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewDocs.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewDocs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDocs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDocs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDocs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Column4,
            this.ColumnCounter,
            this.Column1,
            this.ColumnDocNum,
            this.DocDate,
            this.ColumnSend,
            this.ColumnLastModi,
            this.DocStatus,
            this.Column3,
            this.Column7,
            this.CommentColumn,
            this.IsExistInnerText,
            this.ColumnIsArchive,
            this.Column6});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDocs.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewDocs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDocs.Location = new System.Drawing.Point(2, 2);
            this.dataGridViewDocs.Name = "dataGridViewDocs";
            this.dataGridViewDocs.ReadOnly = true;
            this.dataGridViewDocs.RowHeadersWidth = 25;
            this.dataGridViewDocs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDocs.ShowEditingIcon = false;
            this.dataGridViewDocs.Size = new System.Drawing.Size(1081, 223);
            this.dataGridViewDocs.TabIndex = 0;
            this.dataGridViewDocs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewFiles_CellFormatting);
            this.dataGridViewDocs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewFiles_CellMouseDoubleClick);
            this.dataGridViewDocs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewFiles_CellMouseDown);
            this.dataGridViewDocs.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewFiles_CellPainting);
            this.dataGridViewDocs.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridViewDocs_CellToolTipTextNeeded);
            this.dataGridViewDocs.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewFiles_ColumnWidthChanged);
            this.dataGridViewDocs.SelectionChanged += new System.EventHandler(this.dataGridViewFiles_SelectionChanged);
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "KindName";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column5.HeaderText = "Тип и источник документа";
            this.Column5.MinimumWidth = 6;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 140;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "OrganizationName";
            this.Column4.HeaderText = "Организация";
            this.Column4.MinimumWidth = 6;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 200;
            // 
            // ColumnCounter
            // 
            this.ColumnCounter.DataPropertyName = "CounteragentName";
            this.ColumnCounter.HeaderText = "Контрагент";
            this.ColumnCounter.MinimumWidth = 6;
            this.ColumnCounter.Name = "ColumnCounter";
            this.ColumnCounter.ReadOnly = true;
            this.ColumnCounter.Width = 200;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "DocumentName";
            this.Column1.HeaderText = "Наименование документа";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 500;
            // 
            // ColumnDocNum
            // 
            this.ColumnDocNum.DataPropertyName = "DocumentNumber";
            this.ColumnDocNum.HeaderText = "Номер документа";
            this.ColumnDocNum.MinimumWidth = 6;
            this.ColumnDocNum.Name = "ColumnDocNum";
            this.ColumnDocNum.ReadOnly = true;
            this.ColumnDocNum.Width = 120;
            // 
            // DocDate
            // 
            this.DocDate.DataPropertyName = "DocFlowDate";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.DocDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.DocDate.HeaderText = "Дата документа или отправки документа";
            this.DocDate.MinimumWidth = 6;
            this.DocDate.Name = "DocDate";
            this.DocDate.ReadOnly = true;
            this.DocDate.Width = 130;
            // 
            // ColumnSend
            // 
            this.ColumnSend.DataPropertyName = "SendDate";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnSend.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnSend.HeaderText = "Дата отправки/получения";
            this.ColumnSend.Name = "ColumnSend";
            this.ColumnSend.ReadOnly = true;
            this.ColumnSend.Width = 140;
            // 
            // ColumnLastModi
            // 
            this.ColumnLastModi.DataPropertyName = "FlowFinishDate";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnLastModi.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnLastModi.HeaderText = "Дата подписания и завершения документооборота";
            this.ColumnLastModi.MinimumWidth = 6;
            this.ColumnLastModi.Name = "ColumnLastModi";
            this.ColumnLastModi.ReadOnly = true;
            this.ColumnLastModi.Width = 130;
            // 
            // DocStatus
            // 
            this.DocStatus.DataPropertyName = "DocStatus";
            this.DocStatus.HeaderText = "Статус";
            this.DocStatus.MinimumWidth = 6;
            this.DocStatus.Name = "DocStatus";
            this.DocStatus.ReadOnly = true;
            this.DocStatus.Width = 125;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Direction";
            this.Column3.HeaderText = "Входящие/ Исходящие/ Внутренние";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 125;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "FileCount";
            this.Column7.HeaderText = "Количество файлов";
            this.Column7.MinimumWidth = 6;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Width = 80;
            // 
            // CommentColumn
            // 
            this.CommentColumn.DataPropertyName = "Comment";
            this.CommentColumn.HeaderText = "Комментарии";
            this.CommentColumn.Name = "CommentColumn";
            this.CommentColumn.ReadOnly = true;
            this.CommentColumn.Width = 150;
            // 
            // IsExistInnerText
            // 
            this.IsExistInnerText.DataPropertyName = "IsExistInnerText";
            this.IsExistInnerText.HeaderText = "Текстовое содержимое";
            this.IsExistInnerText.MinimumWidth = 6;
            this.IsExistInnerText.Name = "IsExistInnerText";
            this.IsExistInnerText.ReadOnly = true;
            this.IsExistInnerText.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.IsExistInnerText.Width = 125;
            // 
            // ColumnIsArchive
            // 
            this.ColumnIsArchive.DataPropertyName = "IsArchive";
            this.ColumnIsArchive.HeaderText = "Отмечен «как удалённый»";
            this.ColumnIsArchive.MinimumWidth = 6;
            this.ColumnIsArchive.Name = "ColumnIsArchive";
            this.ColumnIsArchive.ReadOnly = true;
            this.ColumnIsArchive.Visible = false;
            this.ColumnIsArchive.Width = 125;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "DateToCertificate";
            this.Column6.HeaderText = "Срок действительности эл.подписей";
            this.Column6.MinimumWidth = 6;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 110;
            // 
            // dataGridViewMedia
            // 
            this.dataGridViewMedia.AllowUserToAddRows = false;
            this.dataGridViewMedia.AllowUserToDeleteRows = false;
            this.dataGridViewMedia.AutoGenerateColumns = false;
            this.dataGridViewMedia.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMedia.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMedia.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewMedia.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMedia.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewMedia.DataSource = this.bindingSourceMediaGrid;
            this.dataGridViewMedia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMedia.Location = new System.Drawing.Point(2, 2);
            this.dataGridViewMedia.MultiSelect = false;
            this.dataGridViewMedia.Name = "dataGridViewMedia";
            this.dataGridViewMedia.ReadOnly = true;
            this.dataGridViewMedia.RowHeadersWidth = 25;
            this.dataGridViewMedia.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMedia.ShowEditingIcon = false;
            this.dataGridViewMedia.Size = new System.Drawing.Size(144, 40);
            this.dataGridViewMedia.TabIndex = 4;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "MediaFileName";
            this.Column2.HeaderText = "Файлы документа";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 550;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "MediaInnerText";
            this.dataGridViewTextBoxColumn2.HeaderText = "Текстовое содержимое";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            this.dataGridViewTextBoxColumn2.Width = 400;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonColumnReorder);
            this.panel3.Controls.Add(this.buttonColumnSortNull);
            this.panel3.Controls.Add(this.buttonColumnWidthDefault);
            this.panel3.Controls.Add(this.buttonColumn);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1087, 20);
            this.panel3.TabIndex = 6;
            // 
            // buttonColumnSortNull
            // 
            this.buttonColumnSortNull.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumnSortNull.Image = global::QuasaNex.Properties.Resources.Delete16x16;
            this.buttonColumnSortNull.Location = new System.Drawing.Point(997, 0);
            this.buttonColumnSortNull.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonColumnSortNull.Name = "buttonColumnSortNull";
            this.buttonColumnSortNull.Size = new System.Drawing.Size(30, 20);
            this.buttonColumnSortNull.TabIndex = 4;
            this.buttonColumnSortNull.UseVisualStyleBackColor = true;
            this.buttonColumnSortNull.Click += new System.EventHandler(this.buttonColumnSortNull_Click);
            // 
            // buttonColumnWidthDefault
            // 
            this.buttonColumnWidthDefault.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumnWidthDefault.Image = global::QuasaNex.Properties.Resources.Column_building_pillar16x16;
            this.buttonColumnWidthDefault.Location = new System.Drawing.Point(1027, 0);
            this.buttonColumnWidthDefault.Name = "buttonColumnWidthDefault";
            this.buttonColumnWidthDefault.Size = new System.Drawing.Size(30, 20);
            this.buttonColumnWidthDefault.TabIndex = 3;
            this.buttonColumnWidthDefault.Text = "‹ ›";
            this.buttonColumnWidthDefault.UseVisualStyleBackColor = true;
            this.buttonColumnWidthDefault.Click += new System.EventHandler(this.buttonColumnDefault_Click);
            // 
            // buttonColumn
            // 
            this.buttonColumn.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumn.Image = global::QuasaNex.Properties.Resources.Column_building_pillar16x16;
            this.buttonColumn.Location = new System.Drawing.Point(1057, 0);
            this.buttonColumn.Name = "buttonColumn";
            this.buttonColumn.Size = new System.Drawing.Size(30, 20);
            this.buttonColumn.TabIndex = 2;
            this.buttonColumn.UseVisualStyleBackColor = true;
            this.buttonColumn.Click += new System.EventHandler(this.buttonColumn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.labelFullText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 44);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(1099, 44);
            this.panel1.TabIndex = 0;
            // 
            // panelFlowTypes
            // 
            this.panelFlowTypes.BackColor = System.Drawing.Color.Transparent;
            this.panelFlowTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFlowTypes.Controls.Add(this.tabControlFlowsOption);
            this.panelFlowTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFlowTypes.Location = new System.Drawing.Point(0, 44);
            this.panelFlowTypes.MinimumSize = new System.Drawing.Size(2, 129);
            this.panelFlowTypes.Name = "panelFlowTypes";
            this.panelFlowTypes.Padding = new System.Windows.Forms.Padding(2);
            this.panelFlowTypes.Size = new System.Drawing.Size(1099, 238);
            this.panelFlowTypes.TabIndex = 1;
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.groupBox2);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 46);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.panelGrid.Size = new System.Drawing.Size(1099, 276);
            this.panelGrid.TabIndex = 11;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panelGeneral);
            this.splitContainer2.Panel1.Controls.Add(this.panelFlowTypes);
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panelGrid);
            this.splitContainer2.Panel2.Controls.Add(this.panel2);
            this.splitContainer2.Size = new System.Drawing.Size(1099, 689);
            this.splitContainer2.SplitterDistance = 363;
            this.splitContainer2.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripSplitButtonExportExcel,
            this.tsSplitButtonPrevAttribute});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 689);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1099, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(201, 17);
            this.toolStripStatusLabel1.Text = "Инфорамция о результатах поиска";
            // 
            // toolStripSplitButtonExportExcel
            // 
            this.toolStripSplitButtonExportExcel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSplitButtonExportExcel.BackColor = System.Drawing.Color.AntiqueWhite;
            this.toolStripSplitButtonExportExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonExportExcel.DropDownButtonWidth = 0;
            this.toolStripSplitButtonExportExcel.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonExportExcel.Image")));
            this.toolStripSplitButtonExportExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonExportExcel.Name = "toolStripSplitButtonExportExcel";
            this.toolStripSplitButtonExportExcel.Size = new System.Drawing.Size(96, 20);
            this.toolStripSplitButtonExportExcel.Text = "Экспорт в Excel";
            this.toolStripSplitButtonExportExcel.ToolTipText = "Экспорт результатов поиска в таблицу Excel";
            this.toolStripSplitButtonExportExcel.Visible = false;
            this.toolStripSplitButtonExportExcel.ButtonClick += new System.EventHandler(this.toolStripSplitButtonExportExcel_ButtonClick);
            // 
            // tsSplitButtonPrevAttribute
            // 
            this.tsSplitButtonPrevAttribute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsSplitButtonPrevAttribute.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemLoadJson,
            this.tsMenuItemSaveJson});
            this.tsSplitButtonPrevAttribute.Image = ((System.Drawing.Image)(resources.GetObject("tsSplitButtonPrevAttribute.Image")));
            this.tsSplitButtonPrevAttribute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSplitButtonPrevAttribute.Name = "tsSplitButtonPrevAttribute";
            this.tsSplitButtonPrevAttribute.Size = new System.Drawing.Size(119, 20);
            this.tsSplitButtonPrevAttribute.Text = "Атрибуты поиска";
            this.tsSplitButtonPrevAttribute.ToolTipText = "Сохранение атрибутов поиска";
            // 
            // tsMenuItemLoadJson
            // 
            this.tsMenuItemLoadJson.Name = "tsMenuItemLoadJson";
            this.tsMenuItemLoadJson.Size = new System.Drawing.Size(181, 22);
            this.tsMenuItemLoadJson.Text = "Загрузить из файла";
            this.tsMenuItemLoadJson.Click += new System.EventHandler(this.tsMenuItemLoadJson_Click);
            // 
            // tsMenuItemSaveJson
            // 
            this.tsMenuItemSaveJson.Name = "tsMenuItemSaveJson";
            this.tsMenuItemSaveJson.Size = new System.Drawing.Size(181, 22);
            this.tsMenuItemSaveJson.Text = "Сохранить в файл";
            this.tsMenuItemSaveJson.Click += new System.EventHandler(this.tsMenuItemSaveJson_Click);
            // 
            // bindingSourceGrid
            // 
            this.bindingSourceGrid.DataSource = this.foundFileListBindingSource;
            this.bindingSourceGrid.DataSourceChanged += new System.EventHandler(this.bindingSourceGrid_DataSourceChanged);
            // 
            // foundFileListBindingSource
            // 
            this.foundFileListBindingSource.DataSource = typeof(System.Collections.Generic.List<QuasaNex.Domain.Items.FindFileRow>);
            // 
            // mediaListBindingSource
            // 
            this.mediaListBindingSource.DataMember = "MediaList";
            this.mediaListBindingSource.DataSource = this.foundFileListBindingSource;
            // 
            // mediaListBindingSource1
            // 
            this.mediaListBindingSource1.DataMember = "MediaList";
            this.mediaListBindingSource1.DataSource = this.bindingSourceGrid;
            // 
            // toolTipQuestion
            // 
            this.toolTipQuestion.AutoPopDelay = 10000;
            this.toolTipQuestion.InitialDelay = 500;
            this.toolTipQuestion.IsBalloon = true;
            this.toolTipQuestion.ReshowDelay = 100;
            // 
            // searchBindingSource
            // 
            this.searchBindingSource.DataSource = typeof(QuasaNex.Domain.Items.FindFile.Search);
            // 
            // buttonColumnReorder
            // 
            this.buttonColumnReorder.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumnReorder.Image = global::QuasaNex.Properties.Resources.Reorder_16x16;
            this.buttonColumnReorder.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonColumnReorder.Location = new System.Drawing.Point(967, 0);
            this.buttonColumnReorder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonColumnReorder.Name = "buttonColumnReorder";
            this.buttonColumnReorder.Size = new System.Drawing.Size(30, 20);
            this.buttonColumnReorder.TabIndex = 5;
            this.buttonColumnReorder.UseVisualStyleBackColor = true;
            this.buttonColumnReorder.Click += new System.EventHandler(this.buttonColumnReorder_Click);
            // 
            // FileFindForm
            // 
            this.AcceptButton = this.buttonFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1099, 711);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(998, 45);
            this.Name = "FileFindForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Поиск документов";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileFindForm_FormClosing);
            this.Load += new System.EventHandler(this.FileFindForm_Load);
            this.Shown += new System.EventHandler(this.FileFindForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FileFindForm_KeyDown);
            this.panelGeneral.ResumeLayout(false);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabControlFlowsOption.ResumeLayout(false);
            this.tabPageDiadoc.ResumeLayout(false);
            this.tabPageDiadoc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPageSbis.ResumeLayout(false);
            this.tabPageSbis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPageScan.ResumeLayout(false);
            this.tabPageScan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabPageKias.ResumeLayout(false);
            this.tabPageKias.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.tabPageSigns.ResumeLayout(false);
            this.tabPageSigns.PerformLayout();
            this.tabPageForAll.ResumeLayout(false);
            this.tabPageForAll.PerformLayout();
            this.groupBoxAnnihil.ResumeLayout(false);
            this.groupBoxAnnihil.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBoxTag.ResumeLayout(false);
            this.groupBoxTag.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCertDateTo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMedia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMediaGrid)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelFlowTypes.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.foundFileListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
