namespace QuasaNex.Forms.NomenclatureForms
{
    partial class LynxNomenclatureDoc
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonFilterCounter = new System.Windows.Forms.Button();
            this.labelDep = new System.Windows.Forms.Label();
            this.labelIdx = new System.Windows.Forms.Label();
            this.labelOrg = new System.Windows.Forms.Label();
            this.buttonFind = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.labelYear = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxAllDoc = new System.Windows.Forms.CheckBox();
            this.groupBoxGrid = new System.Windows.Forms.GroupBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnClearCheck = new System.Windows.Forms.Button();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxScan = new System.Windows.Forms.CheckBox();
            this.checkBoxSbis = new System.Windows.Forms.CheckBox();
            this.checkBoxDiadoc = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelYearExt = new System.Windows.Forms.Label();
            this.dateTimePickerClientEdoEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerClientEdoBegin = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.radioButtonInterval = new System.Windows.Forms.RadioButton();
            this.radioButtonYear = new System.Windows.Forms.RadioButton();
            this.radioButtonQuarta = new System.Windows.Forms.RadioButton();
            this.radioButtonToday = new System.Windows.Forms.RadioButton();
            this.toolTipLynx = new System.Windows.Forms.ToolTip(this.components);
            this.ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnEdo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCounteragent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDirection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.groupBoxGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonFilterCounter);
            this.panel1.Controls.Add(this.labelDep);
            this.panel1.Controls.Add(this.labelIdx);
            this.panel1.Controls.Add(this.labelOrg);
            this.panel1.Controls.Add(this.buttonFind);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.labelYear);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.checkBoxAllDoc);
            this.panel1.Controls.Add(this.groupBoxGrid);
            this.panel1.Controls.Add(this.buttonApply);
            this.panel1.Controls.Add(this.labelInfo);
            this.panel1.Controls.Add(this.statusStrip1);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.MinimumSize = new System.Drawing.Size(1044, 574);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1061, 574);
            this.panel1.TabIndex = 0;
            // 
            // buttonFilterCounter
            // 
            this.buttonFilterCounter.Location = new System.Drawing.Point(874, 195);
            this.buttonFilterCounter.Name = "buttonFilterCounter";
            this.buttonFilterCounter.Size = new System.Drawing.Size(42, 23);
            this.buttonFilterCounter.TabIndex = 9;
            this.buttonFilterCounter.Text = "ФК";
            this.toolTipLynx.SetToolTip(this.buttonFilterCounter, "Фильтрация списка документов по контрагентам");
            this.buttonFilterCounter.UseVisualStyleBackColor = true;
            this.buttonFilterCounter.Click += new System.EventHandler(this.buttonFilterCounter_Click);
            // 
            // labelDep
            // 
            this.labelDep.AutoSize = true;
            this.labelDep.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labelDep.Location = new System.Drawing.Point(133, 25);
            this.labelDep.MaximumSize = new System.Drawing.Size(784, 13);
            this.labelDep.Name = "labelDep";
            this.labelDep.Size = new System.Drawing.Size(35, 13);
            this.labelDep.TabIndex = 5;
            this.labelDep.Text = "label5";
            // 
            // labelIdx
            // 
            this.labelIdx.AutoSize = true;
            this.labelIdx.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labelIdx.Location = new System.Drawing.Point(233, 40);
            this.labelIdx.MaximumSize = new System.Drawing.Size(684, 13);
            this.labelIdx.Name = "labelIdx";
            this.labelIdx.Size = new System.Drawing.Size(35, 13);
            this.labelIdx.TabIndex = 7;
            this.labelIdx.Text = "label5";
            // 
            // labelOrg
            // 
            this.labelOrg.AutoSize = true;
            this.labelOrg.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labelOrg.Location = new System.Drawing.Point(233, 9);
            this.labelOrg.MaximumSize = new System.Drawing.Size(684, 13);
            this.labelOrg.Name = "labelOrg";
            this.labelOrg.Size = new System.Drawing.Size(35, 13);
            this.labelOrg.TabIndex = 3;
            this.labelOrg.Text = "label5";
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(929, 64);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(120, 44);
            this.buttonFind.TabIndex = 11;
            this.buttonFind.Text = "Поиск документов";
            this.toolTipLynx.SetToolTip(this.buttonFind, "Поиск документов по правилу раздела");
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(929, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(120, 46);
            this.button2.TabIndex = 10;
            this.button2.Text = "Свойства раздела номенклатуры";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // labelYear
            // 
            this.labelYear.AutoSize = true;
            this.labelYear.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labelYear.Location = new System.Drawing.Point(58, 9);
            this.labelYear.Name = "labelYear";
            this.labelYear.Size = new System.Drawing.Size(35, 13);
            this.labelYear.TabIndex = 1;
            this.labelYear.Text = "label5";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(19, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Подразделение:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(19, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(208, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Индекс - Наименование раздела:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(112, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Моя организация:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(19, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Год:";
            // 
            // checkBoxAllDoc
            // 
            this.checkBoxAllDoc.AutoSize = true;
            this.checkBoxAllDoc.Location = new System.Drawing.Point(12, 199);
            this.checkBoxAllDoc.Name = "checkBoxAllDoc";
            this.checkBoxAllDoc.Size = new System.Drawing.Size(505, 17);
            this.checkBoxAllDoc.TabIndex = 8;
            this.checkBoxAllDoc.Text = "Отбирать документы ранее включенные в разделы номенклатуры дел (в том числе в данный)";
            this.checkBoxAllDoc.UseVisualStyleBackColor = true;
            // 
            // groupBoxGrid
            // 
            this.groupBoxGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxGrid.Controls.Add(this.dataGridView);
            this.groupBoxGrid.Controls.Add(this.panel2);
            this.groupBoxGrid.Location = new System.Drawing.Point(3, 222);
            this.groupBoxGrid.Name = "groupBoxGrid";
            this.groupBoxGrid.Size = new System.Drawing.Size(1058, 327);
            this.groupBoxGrid.TabIndex = 14;
            this.groupBoxGrid.TabStop = false;
            this.groupBoxGrid.Text = "Документы";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheck,
            this.ColumnEdo,
            this.ColumnDoc,
            this.ColumnCounteragent,
            this.Column2,
            this.ColumnDirection,
            this.Column1});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(3, 16);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersWidth = 25;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(1052, 277);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseDoubleClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnClearCheck);
            this.panel2.Controls.Add(this.btnCheckAll);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 293);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1052, 31);
            this.panel2.TabIndex = 1;
            // 
            // btnClearCheck
            // 
            this.btnClearCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearCheck.Location = new System.Drawing.Point(945, 4);
            this.btnClearCheck.Name = "btnClearCheck";
            this.btnClearCheck.Size = new System.Drawing.Size(98, 23);
            this.btnClearCheck.TabIndex = 1;
            this.btnClearCheck.Text = "Отменить все";
            this.btnClearCheck.UseVisualStyleBackColor = true;
            this.btnClearCheck.Click += new System.EventHandler(this.btnClearCheck_Click);
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckAll.Location = new System.Drawing.Point(841, 4);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(98, 23);
            this.btnCheckAll.TabIndex = 0;
            this.btnCheckAll.Text = "Выбрать все";
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.BackColor = System.Drawing.Color.Moccasin;
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(929, 114);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(120, 59);
            this.buttonApply.TabIndex = 12;
            this.buttonApply.Text = "Добавлить \r\nв раздел";
            this.toolTipLynx.SetToolTip(this.buttonApply, "Добавление найденных документов в раздел номенклатуры");
            this.buttonApply.UseVisualStyleBackColor = false;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.labelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelInfo.Location = new System.Drawing.Point(19, 54);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(898, 35);
            this.labelInfo.TabIndex = 5;
            this.labelInfo.Text = "На данной форме будет производиться поиск документов для добавления в выбранный раздел номенклатуры по определенному в нем правилу.";
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 552);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1061, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(929, 195);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(120, 23);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxScan);
            this.groupBox2.Controls.Add(this.checkBoxSbis);
            this.groupBox2.Controls.Add(this.checkBoxDiadoc);
            this.groupBox2.Location = new System.Drawing.Point(470, 89);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(447, 98);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Источник документов";
            // 
            // checkBoxScan
            // 
            this.checkBoxScan.AutoSize = true;
            this.checkBoxScan.Checked = true;
            this.checkBoxScan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxScan.Location = new System.Drawing.Point(7, 73);
            this.checkBoxScan.Name = "checkBoxScan";
            this.checkBoxScan.Size = new System.Drawing.Size(127, 17);
            this.checkBoxScan.TabIndex = 2;
            this.checkBoxScan.Text = "Документы с диска";
            this.checkBoxScan.UseVisualStyleBackColor = true;
            // 
            // checkBoxSbis
            // 
            this.checkBoxSbis.AutoSize = true;
            this.checkBoxSbis.Checked = true;
            this.checkBoxSbis.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSbis.Location = new System.Drawing.Point(7, 50);
            this.checkBoxSbis.Name = "checkBoxSbis";
            this.checkBoxSbis.Size = new System.Drawing.Size(109, 17);
            this.checkBoxSbis.TabIndex = 1;
            this.checkBoxSbis.Text = "Saby doc (СБИС)";
            this.checkBoxSbis.UseVisualStyleBackColor = true;
            // 
            // checkBoxDiadoc
            // 
            this.checkBoxDiadoc.AutoSize = true;
            this.checkBoxDiadoc.Checked = true;
            this.checkBoxDiadoc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDiadoc.Location = new System.Drawing.Point(7, 26);
            this.checkBoxDiadoc.Name = "checkBoxDiadoc";
            this.checkBoxDiadoc.Size = new System.Drawing.Size(65, 17);
            this.checkBoxDiadoc.TabIndex = 0;
            this.checkBoxDiadoc.Text = "Диадок";
            this.checkBoxDiadoc.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelYearExt);
            this.groupBox1.Controls.Add(this.dateTimePickerClientEdoEnd);
            this.groupBox1.Controls.Add(this.dateTimePickerClientEdoBegin);
            this.groupBox1.Controls.Add(this.radioButtonInterval);
            this.groupBox1.Controls.Add(this.radioButtonYear);
            this.groupBox1.Controls.Add(this.radioButtonQuarta);
            this.groupBox1.Controls.Add(this.radioButtonToday);
            this.groupBox1.Location = new System.Drawing.Point(22, 89);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(442, 98);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Даты документов";
            // 
            // labelYearExt
            // 
            this.labelYearExt.AutoSize = true;
            this.labelYearExt.Location = new System.Drawing.Point(180, 29);
            this.labelYearExt.Name = "labelYearExt";
            this.labelYearExt.Size = new System.Drawing.Size(35, 13);
            this.labelYearExt.TabIndex = 0;
            this.labelYearExt.Text = "label5";
            // 
            // dateTimePickerClientEdoEnd
            // 
            this.dateTimePickerClientEdoEnd.CustomFormat = " ";
            this.dateTimePickerClientEdoEnd.Enabled = false;
            this.dateTimePickerClientEdoEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerClientEdoEnd.Location = new System.Drawing.Point(289, 48);
            this.dateTimePickerClientEdoEnd.Name = "dateTimePickerClientEdoEnd";
            this.dateTimePickerClientEdoEnd.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerClientEdoEnd.TabIndex = 2;
            // 
            // dateTimePickerClientEdoBegin
            // 
            this.dateTimePickerClientEdoBegin.CustomFormat = " ";
            this.dateTimePickerClientEdoBegin.Enabled = false;
            this.dateTimePickerClientEdoBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerClientEdoBegin.Location = new System.Drawing.Point(183, 48);
            this.dateTimePickerClientEdoBegin.Name = "dateTimePickerClientEdoBegin";
            this.dateTimePickerClientEdoBegin.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerClientEdoBegin.TabIndex = 1;
            // 
            // radioButtonInterval
            // 
            this.radioButtonInterval.AutoSize = true;
            this.radioButtonInterval.Location = new System.Drawing.Point(16, 48);
            this.radioButtonInterval.Name = "radioButtonInterval";
            this.radioButtonInterval.Size = new System.Drawing.Size(94, 17);
            this.radioButtonInterval.TabIndex = 0;
            this.radioButtonInterval.Text = "Интервал дат";
            this.radioButtonInterval.UseVisualStyleBackColor = true;
            this.radioButtonInterval.CheckedChanged += new System.EventHandler(this.radioButtonInterval_CheckedChanged);
            // 
            // radioButtonYear
            // 
            this.radioButtonYear.AutoSize = true;
            this.radioButtonYear.Checked = true;
            this.radioButtonYear.Location = new System.Drawing.Point(16, 25);
            this.radioButtonYear.Name = "radioButtonYear";
            this.radioButtonYear.Size = new System.Drawing.Size(165, 17);
            this.radioButtonYear.TabIndex = 5;
            this.radioButtonYear.TabStop = true;
            this.radioButtonYear.Text = "Год раздела номенклатуры";
            this.radioButtonYear.UseVisualStyleBackColor = true;
            // 
            // radioButtonQuarta
            // 
            this.radioButtonQuarta.AutoSize = true;
            this.radioButtonQuarta.Location = new System.Drawing.Point(114, 81);
            this.radioButtonQuarta.Name = "radioButtonQuarta";
            this.radioButtonQuarta.Size = new System.Drawing.Size(114, 17);
            this.radioButtonQuarta.TabIndex = 4;
            this.radioButtonQuarta.Text = "Текущий квартал";
            this.radioButtonQuarta.UseVisualStyleBackColor = true;
            this.radioButtonQuarta.Visible = false;
            // 
            // radioButtonToday
            // 
            this.radioButtonToday.AutoSize = true;
            this.radioButtonToday.Location = new System.Drawing.Point(16, 81);
            this.radioButtonToday.Name = "radioButtonToday";
            this.radioButtonToday.Size = new System.Drawing.Size(67, 17);
            this.radioButtonToday.TabIndex = 3;
            this.radioButtonToday.Text = "Сегодня";
            this.radioButtonToday.UseVisualStyleBackColor = true;
            this.radioButtonToday.Visible = false;
            // 
            // ColumnCheck
            // 
            this.ColumnCheck.DataPropertyName = "Checked";
            this.ColumnCheck.HeaderText = "Выбор";
            this.ColumnCheck.Name = "ColumnCheck";
            this.ColumnCheck.Width = 50;
            // 
            // ColumnEdo
            // 
            this.ColumnEdo.DataPropertyName = "DocFlowTypeName";
            this.ColumnEdo.HeaderText = "Источник документов";
            this.ColumnEdo.Name = "ColumnEdo";
            this.ColumnEdo.ReadOnly = true;
            this.ColumnEdo.Width = 135;
            // 
            // ColumnDoc
            // 
            this.ColumnDoc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDoc.DataPropertyName = "DocName";
            this.ColumnDoc.HeaderText = "Документ";
            this.ColumnDoc.Name = "ColumnDoc";
            this.ColumnDoc.ReadOnly = true;
            this.ColumnDoc.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnDoc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnCounteragent
            // 
            this.ColumnCounteragent.DataPropertyName = "CounteragentName";
            this.ColumnCounteragent.HeaderText = "Контрагент";
            this.ColumnCounteragent.Name = "ColumnCounteragent";
            this.ColumnCounteragent.Width = 270;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "GeneralDocTypeName";
            this.Column2.HeaderText = "Тип документа";
            this.Column2.Name = "Column2";
            this.Column2.Width = 110;
            // 
            // ColumnDirection
            // 
            this.ColumnDirection.DataPropertyName = "Direction";
            this.ColumnDirection.HeaderText = "Входящие/ Исходящие/ Внутренние";
            this.ColumnDirection.Name = "ColumnDirection";
            this.ColumnDirection.ReadOnly = true;
            this.ColumnDirection.Width = 110;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "InclidingStateName";
            this.Column1.HeaderText = "Включенность в разделы";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 110;
            // 
            // LynxNomenclatureDoc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1061, 574);
            this.Controls.Add(this.panel1);
            this.Name = "LynxNomenclatureDoc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Добавление в раздел номенклатуры дел документов по правилу ";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonInterval;
        private System.Windows.Forms.RadioButton radioButtonYear;
        private System.Windows.Forms.RadioButton radioButtonQuarta;
        private System.Windows.Forms.RadioButton radioButtonToday;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerClientEdoBegin;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerClientEdoEnd;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxScan;
        private System.Windows.Forms.CheckBox checkBoxSbis;
        private System.Windows.Forms.CheckBox checkBoxDiadoc;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBoxGrid;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ToolTip toolTipLynx;
        private System.Windows.Forms.CheckBox checkBoxAllDoc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelOrg;
        private System.Windows.Forms.Label labelYear;
        private System.Windows.Forms.Label labelDep;
        private System.Windows.Forms.Label labelIdx;
        private System.Windows.Forms.Label labelYearExt;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnClearCheck;
        private System.Windows.Forms.Button btnCheckAll;
        private System.Windows.Forms.Button buttonFilterCounter;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEdo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCounteragent;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDirection;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    }
}
