namespace QuasaNex.Forms.NomenclatureForms
{
    partial class NomenclatureEditForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageRoot = new System.Windows.Forms.TabPage();
            this.buttonSelectDep = new System.Windows.Forms.Button();
            this.groupBoxInfo = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.comboBoxStorageMethod = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxDepotPoint = new System.Windows.Forms.TextBox();
            this.bindingSourceNomen = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxOtherStorage = new System.Windows.Forms.ComboBox();
            this.radioButtonStorageOther = new System.Windows.Forms.RadioButton();
            this.radioButtonStorageYear = new System.Windows.Forms.RadioButton();
            this.numericUpDownStorageMonth = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxDisplayQuart = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayCounter = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayType = new System.Windows.Forms.CheckBox();
            this.textBoxIdx = new System.Windows.Forms.TextBox();
            this.textBoxRemark = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.comboBoxDepartDiadoc = new System.Windows.Forms.ComboBox();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPageAppendObs = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonCounterClear = new System.Windows.Forms.Button();
            this.buttonCounterAll = new System.Windows.Forms.Button();
            this.treeViewCounter = new System.Windows.Forms.TreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonCounterSearch = new System.Windows.Forms.Button();
            this.groupBoxButtons = new System.Windows.Forms.GroupBox();
            this.buttonRemoveFromType = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.buttonAppendToType = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.buttonTypeClear = new System.Windows.Forms.Button();
            this.buttonTypeAll = new System.Windows.Forms.Button();
            this.treeViewType = new System.Windows.Forms.TreeView();
            this.tabPageAdd = new System.Windows.Forms.TabPage();
            this.groupBoxCounter = new System.Windows.Forms.GroupBox();
            this.buttonCounterClearAdd = new System.Windows.Forms.Button();
            this.buttonCounterAllAdd = new System.Windows.Forms.Button();
            this.treeViewCounterAdd = new System.Windows.Forms.TreeView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.textBoxSearchAdd = new System.Windows.Forms.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.richTextBoxFileName = new System.Windows.Forms.RichTextBox();
            this.checkBoxOnlyNonFormalized = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.richTextBoxKnd = new System.Windows.Forms.RichTextBox();
            this.panelType = new System.Windows.Forms.Panel();
            this.labelTypesAndOr = new System.Windows.Forms.Label();
            this.groupBoxDocType = new System.Windows.Forms.GroupBox();
            this.buttonTypeClearAdd = new System.Windows.Forms.Button();
            this.buttonTypeAllAdd = new System.Windows.Forms.Button();
            this.treeViewTypeAdd = new System.Windows.Forms.TreeView();
            this.panel10 = new System.Windows.Forms.Panel();
            this.labelExtInfo = new System.Windows.Forms.Label();
            this.labelDep = new System.Windows.Forms.Label();
            this.labelOrg = new System.Windows.Forms.Label();
            this.labelYear = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboBoxKind = new System.Windows.Forms.ComboBox();
            this.dateTimePickerClientEdoStorage = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerClientEdoEnd = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.dateTimePickerClientEdoBegin = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.labelHasRules = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.toolTipForThis = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageRoot.SuspendLayout();
            this.groupBoxInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceNomen)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageMonth)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tabPageAppendObs.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxButtons.SuspendLayout();
            this.groupBoxType.SuspendLayout();
            this.tabPageAdd.SuspendLayout();
            this.groupBoxCounter.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panelType.SuspendLayout();
            this.groupBoxDocType.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControlMain);
            this.panel1.Controls.Add(this.comboBoxKind);
            this.panel1.Controls.Add(this.dateTimePickerClientEdoStorage);
            this.panel1.Controls.Add(this.dateTimePickerClientEdoEnd);
            this.panel1.Controls.Add(this.dateTimePickerClientEdoBegin);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(929, 512);
            this.panel1.TabIndex = 0;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageRoot);
            this.tabControlMain.Controls.Add(this.tabPageAppendObs);
            this.tabControlMain.Controls.Add(this.tabPageAdd);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(929, 512);
            this.tabControlMain.TabIndex = 74;
            // 
            // tabPageRoot
            // 
            this.tabPageRoot.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRoot.Controls.Add(this.buttonSelectDep);
            this.tabPageRoot.Controls.Add(this.groupBoxInfo);
            this.tabPageRoot.Controls.Add(this.label12);
            this.tabPageRoot.Controls.Add(this.label11);
            this.tabPageRoot.Controls.Add(this.comboBoxYear);
            this.tabPageRoot.Controls.Add(this.label9);
            this.tabPageRoot.Controls.Add(this.label38);
            this.tabPageRoot.Controls.Add(this.comboBoxDepartDiadoc);
            this.tabPageRoot.Controls.Add(this.tbSender);
            this.tabPageRoot.Controls.Add(this.btnSelectOrg);
            this.tabPageRoot.Controls.Add(this.label10);
            this.tabPageRoot.Location = new System.Drawing.Point(4, 22);
            this.tabPageRoot.Name = "tabPageRoot";
            this.tabPageRoot.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRoot.Size = new System.Drawing.Size(921, 486);
            this.tabPageRoot.TabIndex = 0;
            this.tabPageRoot.Text = "Основные свойства раздела";
            // 
            // buttonSelectDep
            // 
            this.buttonSelectDep.Location = new System.Drawing.Point(498, 76);
            this.buttonSelectDep.Name = "buttonSelectDep";
            this.buttonSelectDep.Size = new System.Drawing.Size(27, 21);
            this.buttonSelectDep.TabIndex = 4;
            this.buttonSelectDep.Text = "...";
            this.buttonSelectDep.UseVisualStyleBackColor = true;
            this.buttonSelectDep.Click += new System.EventHandler(this.buttonSelectDep_Click);
            // 
            // groupBoxInfo
            // 
            this.groupBoxInfo.Controls.Add(this.label19);
            this.groupBoxInfo.Controls.Add(this.comboBoxStorageMethod);
            this.groupBoxInfo.Controls.Add(this.label14);
            this.groupBoxInfo.Controls.Add(this.textBoxDepotPoint);
            this.groupBoxInfo.Controls.Add(this.groupBox2);
            this.groupBoxInfo.Controls.Add(this.groupBox3);
            this.groupBoxInfo.Controls.Add(this.textBoxIdx);
            this.groupBoxInfo.Controls.Add(this.textBoxRemark);
            this.groupBoxInfo.Controls.Add(this.label5);
            this.groupBoxInfo.Controls.Add(this.label1);
            this.groupBoxInfo.Controls.Add(this.label2);
            this.groupBoxInfo.Controls.Add(this.textBoxName);
            this.groupBoxInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxInfo.Location = new System.Drawing.Point(3, 188);
            this.groupBoxInfo.Name = "groupBoxInfo";
            this.groupBoxInfo.Size = new System.Drawing.Size(915, 295);
            this.groupBoxInfo.TabIndex = 76;
            this.groupBoxInfo.TabStop = false;
            this.groupBoxInfo.Text = "Раздел номенклатуры дел";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(428, 132);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(94, 13);
            this.label19.TabIndex = 21;
            this.label19.Text = "Способ хранения";
            // 
            // comboBoxStorageMethod
            // 
            this.comboBoxStorageMethod.FormattingEnabled = true;
            this.comboBoxStorageMethod.Location = new System.Drawing.Point(547, 129);
            this.comboBoxStorageMethod.Name = "comboBoxStorageMethod";
            this.comboBoxStorageMethod.Size = new System.Drawing.Size(306, 21);
            this.comboBoxStorageMethod.TabIndex = 20;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 133);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(89, 13);
            this.label14.TabIndex = 19;
            this.label14.Text = "Место хранения";
            // 
            // textBoxDepotPoint
            // 
            this.textBoxDepotPoint.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceNomen, "StoragePoint", true));
            this.textBoxDepotPoint.Location = new System.Drawing.Point(145, 130);
            this.textBoxDepotPoint.MaxLength = 500;
            this.textBoxDepotPoint.Name = "textBoxDepotPoint";
            this.textBoxDepotPoint.Size = new System.Drawing.Size(257, 20);
            this.textBoxDepotPoint.TabIndex = 18;
            // 
            // bindingSourceNomen
            // 
            this.bindingSourceNomen.DataSource = typeof(QuasaNex.Domain.Items.Nomenclature.NomenclatureRow);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBoxOtherStorage);
            this.groupBox2.Controls.Add(this.radioButtonStorageOther);
            this.groupBox2.Controls.Add(this.radioButtonStorageYear);
            this.groupBox2.Controls.Add(this.numericUpDownStorageMonth);
            this.groupBox2.Location = new System.Drawing.Point(144, 75);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(715, 49);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Срок хранения";
            // 
            // comboBoxOtherStorage
            // 
            this.comboBoxOtherStorage.FormattingEnabled = true;
            this.comboBoxOtherStorage.Items.AddRange(new object[] {
            "Постоянно",
            "До окончания срока действия договора аренды",
            "До востребования"});
            this.comboBoxOtherStorage.Location = new System.Drawing.Point(403, 16);
            this.comboBoxOtherStorage.Name = "comboBoxOtherStorage";
            this.comboBoxOtherStorage.Size = new System.Drawing.Size(306, 21);
            this.comboBoxOtherStorage.TabIndex = 3;
            // 
            // radioButtonStorageOther
            // 
            this.radioButtonStorageOther.AutoSize = true;
            this.radioButtonStorageOther.Location = new System.Drawing.Point(243, 18);
            this.radioButtonStorageOther.Name = "radioButtonStorageOther";
            this.radioButtonStorageOther.Size = new System.Drawing.Size(156, 17);
            this.radioButtonStorageOther.TabIndex = 1;
            this.radioButtonStorageOther.TabStop = true;
            this.radioButtonStorageOther.Text = "Другие условия хранения";
            this.radioButtonStorageOther.UseVisualStyleBackColor = true;
            this.radioButtonStorageOther.CheckedChanged += new System.EventHandler(this.radioButtonStorage_CheckedChanged);
            // 
            // radioButtonStorageYear
            // 
            this.radioButtonStorageYear.AutoSize = true;
            this.radioButtonStorageYear.Location = new System.Drawing.Point(17, 18);
            this.radioButtonStorageYear.Name = "radioButtonStorageYear";
            this.radioButtonStorageYear.Size = new System.Drawing.Size(140, 17);
            this.radioButtonStorageYear.TabIndex = 0;
            this.radioButtonStorageYear.TabStop = true;
            this.radioButtonStorageYear.Text = "Срок хранения в годах";
            this.radioButtonStorageYear.UseVisualStyleBackColor = true;
            this.radioButtonStorageYear.CheckedChanged += new System.EventHandler(this.radioButtonStorage_CheckedChanged);
            // 
            // numericUpDownStorageMonth
            // 
            this.numericUpDownStorageMonth.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSourceNomen, "StorageMonth", true));
            this.numericUpDownStorageMonth.Location = new System.Drawing.Point(163, 17);
            this.numericUpDownStorageMonth.Name = "numericUpDownStorageMonth";
            this.numericUpDownStorageMonth.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownStorageMonth.TabIndex = 2;
            this.numericUpDownStorageMonth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxDisplayQuart);
            this.groupBox3.Controls.Add(this.checkBoxDisplayCounter);
            this.groupBox3.Controls.Add(this.checkBoxDisplayType);
            this.groupBox3.Location = new System.Drawing.Point(146, 247);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(713, 40);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Показывать уровни группировки документов";
            this.groupBox3.Visible = false;
            // 
            // checkBoxDisplayQuart
            // 
            this.checkBoxDisplayQuart.AutoSize = true;
            this.checkBoxDisplayQuart.Location = new System.Drawing.Point(18, 66);
            this.checkBoxDisplayQuart.Name = "checkBoxDisplayQuart";
            this.checkBoxDisplayQuart.Size = new System.Drawing.Size(76, 17);
            this.checkBoxDisplayQuart.TabIndex = 2;
            this.checkBoxDisplayQuart.Text = "Кварталы";
            this.checkBoxDisplayQuart.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayCounter
            // 
            this.checkBoxDisplayCounter.AutoSize = true;
            this.checkBoxDisplayCounter.Location = new System.Drawing.Point(18, 43);
            this.checkBoxDisplayCounter.Name = "checkBoxDisplayCounter";
            this.checkBoxDisplayCounter.Size = new System.Drawing.Size(92, 17);
            this.checkBoxDisplayCounter.TabIndex = 1;
            this.checkBoxDisplayCounter.Text = "Контрагенты";
            this.checkBoxDisplayCounter.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayType
            // 
            this.checkBoxDisplayType.AutoSize = true;
            this.checkBoxDisplayType.Location = new System.Drawing.Point(18, 20);
            this.checkBoxDisplayType.Name = "checkBoxDisplayType";
            this.checkBoxDisplayType.Size = new System.Drawing.Size(116, 17);
            this.checkBoxDisplayType.TabIndex = 0;
            this.checkBoxDisplayType.Text = "Типы документов";
            this.checkBoxDisplayType.UseVisualStyleBackColor = true;
            // 
            // textBoxIdx
            // 
            this.textBoxIdx.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceNomen, "IndexNmc", true));
            this.textBoxIdx.Location = new System.Drawing.Point(145, 22);
            this.textBoxIdx.Name = "textBoxIdx";
            this.textBoxIdx.Size = new System.Drawing.Size(157, 20);
            this.textBoxIdx.TabIndex = 0;
            // 
            // textBoxRemark
            // 
            this.textBoxRemark.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceNomen, "Remark", true));
            this.textBoxRemark.Location = new System.Drawing.Point(144, 168);
            this.textBoxRemark.Multiline = true;
            this.textBoxRemark.Name = "textBoxRemark";
            this.textBoxRemark.Size = new System.Drawing.Size(714, 61);
            this.textBoxRemark.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Примечание";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Наименование";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Индекс";
            // 
            // textBoxName
            // 
            this.textBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceNomen, "Name", true));
            this.textBoxName.Location = new System.Drawing.Point(145, 48);
            this.textBoxName.MaxLength = 500;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(714, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label12.Location = new System.Drawing.Point(165, 71);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(18, 24);
            this.label12.TabIndex = 75;
            this.label12.Text = "└";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.Location = new System.Drawing.Point(145, 45);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(18, 24);
            this.label11.TabIndex = 74;
            this.label11.Text = "└";
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.Location = new System.Drawing.Point(152, 23);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(82, 21);
            this.comboBoxYear.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(21, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 73;
            this.label9.Text = "Год действия";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.BackColor = System.Drawing.Color.Transparent;
            this.label38.Location = new System.Drawing.Point(21, 79);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(87, 13);
            this.label38.TabIndex = 71;
            this.label38.Text = "Подразделение";
            // 
            // comboBoxDepartDiadoc
            // 
            this.comboBoxDepartDiadoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBoxDepartDiadoc.Enabled = false;
            this.comboBoxDepartDiadoc.FormattingEnabled = true;
            this.comboBoxDepartDiadoc.Location = new System.Drawing.Point(189, 76);
            this.comboBoxDepartDiadoc.Name = "comboBoxDepartDiadoc";
            this.comboBoxDepartDiadoc.Size = new System.Drawing.Size(303, 21);
            this.comboBoxDepartDiadoc.TabIndex = 3;
            this.comboBoxDepartDiadoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxDepartDiadoc_KeyDown);
            // 
            // tbSender
            // 
            this.tbSender.Location = new System.Drawing.Point(169, 49);
            this.tbSender.Name = "tbSender";
            this.tbSender.ReadOnly = true;
            this.tbSender.Size = new System.Drawing.Size(292, 20);
            this.tbSender.TabIndex = 1;
            this.tbSender.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSender_KeyDown);
            // 
            // btnSelectOrg
            // 
            this.btnSelectOrg.Location = new System.Drawing.Point(465, 48);
            this.btnSelectOrg.Name = "btnSelectOrg";
            this.btnSelectOrg.Size = new System.Drawing.Size(27, 21);
            this.btnSelectOrg.TabIndex = 2;
            this.btnSelectOrg.Text = "...";
            this.btnSelectOrg.UseVisualStyleBackColor = true;
            this.btnSelectOrg.Click += new System.EventHandler(this.btnSelectOrg_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(21, 52);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(74, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "Организация";
            // 
            // tabPageAppendObs
            // 
            this.tabPageAppendObs.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAppendObs.Controls.Add(this.groupBox1);
            this.tabPageAppendObs.Controls.Add(this.groupBoxButtons);
            this.tabPageAppendObs.Controls.Add(this.groupBoxType);
            this.tabPageAppendObs.Location = new System.Drawing.Point(4, 22);
            this.tabPageAppendObs.Name = "tabPageAppendObs";
            this.tabPageAppendObs.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAppendObs.Size = new System.Drawing.Size(921, 486);
            this.tabPageAppendObs.TabIndex = 1;
            this.tabPageAppendObs.Text = "Дополнительно";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonCounterClear);
            this.groupBox1.Controls.Add(this.buttonCounterAll);
            this.groupBox1.Controls.Add(this.treeViewCounter);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(478, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 480);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Контрагенты";
            // 
            // buttonCounterClear
            // 
            this.buttonCounterClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCounterClear.Location = new System.Drawing.Point(341, 456);
            this.buttonCounterClear.Name = "buttonCounterClear";
            this.buttonCounterClear.Size = new System.Drawing.Size(93, 22);
            this.buttonCounterClear.TabIndex = 11;
            this.buttonCounterClear.Text = "Отменить";
            this.buttonCounterClear.UseVisualStyleBackColor = true;
            this.buttonCounterClear.Click += new System.EventHandler(this.buttonCounterClear_Click);
            // 
            // buttonCounterAll
            // 
            this.buttonCounterAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCounterAll.Location = new System.Drawing.Point(242, 455);
            this.buttonCounterAll.Name = "buttonCounterAll";
            this.buttonCounterAll.Size = new System.Drawing.Size(93, 23);
            this.buttonCounterAll.TabIndex = 10;
            this.buttonCounterAll.Text = "Выбрать все";
            this.buttonCounterAll.UseVisualStyleBackColor = true;
            this.buttonCounterAll.Click += new System.EventHandler(this.buttonCounterAll_Click);
            // 
            // treeViewCounter
            // 
            this.treeViewCounter.CheckBoxes = true;
            this.treeViewCounter.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeViewCounter.Location = new System.Drawing.Point(3, 39);
            this.treeViewCounter.Name = "treeViewCounter";
            this.treeViewCounter.ShowLines = false;
            this.treeViewCounter.ShowPlusMinus = false;
            this.treeViewCounter.Size = new System.Drawing.Size(434, 294);
            this.treeViewCounter.TabIndex = 9;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.textBoxSearch);
            this.panel3.Controls.Add(this.buttonCounterSearch);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(434, 23);
            this.panel3.TabIndex = 8;
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSearch.Location = new System.Drawing.Point(0, 0);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(399, 20);
            this.textBoxSearch.TabIndex = 7;
            this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            this.textBoxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSearch_KeyPress);
            // 
            // buttonCounterSearch
            // 
            this.buttonCounterSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCounterSearch.Image = global::QuasaNex.Properties.Resources.Zoom_16x16;
            this.buttonCounterSearch.Location = new System.Drawing.Point(399, 0);
            this.buttonCounterSearch.Name = "buttonCounterSearch";
            this.buttonCounterSearch.Size = new System.Drawing.Size(35, 23);
            this.buttonCounterSearch.TabIndex = 8;
            this.buttonCounterSearch.UseVisualStyleBackColor = true;
            this.buttonCounterSearch.Click += new System.EventHandler(this.buttonCounterSearch_Click);
            // 
            // groupBoxButtons
            // 
            this.groupBoxButtons.Controls.Add(this.buttonRemoveFromType);
            this.groupBoxButtons.Controls.Add(this.panel5);
            this.groupBoxButtons.Controls.Add(this.buttonAppendToType);
            this.groupBoxButtons.Controls.Add(this.panel4);
            this.groupBoxButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxButtons.Location = new System.Drawing.Point(403, 3);
            this.groupBoxButtons.Name = "groupBoxButtons";
            this.groupBoxButtons.Size = new System.Drawing.Size(75, 480);
            this.groupBoxButtons.TabIndex = 1;
            this.groupBoxButtons.TabStop = false;
            // 
            // buttonRemoveFromType
            // 
            this.buttonRemoveFromType.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonRemoveFromType.Image = global::QuasaNex.Properties.Resources.Purple_right_arrow16x16;
            this.buttonRemoveFromType.Location = new System.Drawing.Point(3, 79);
            this.buttonRemoveFromType.Name = "buttonRemoveFromType";
            this.buttonRemoveFromType.Size = new System.Drawing.Size(69, 23);
            this.buttonRemoveFromType.TabIndex = 2;
            this.toolTipForThis.SetToolTip(this.buttonRemoveFromType, "Отсоединить контрагентов от типа документа");
            this.buttonRemoveFromType.UseVisualStyleBackColor = true;
            this.buttonRemoveFromType.Click += new System.EventHandler(this.buttonRemoveFromType_Click);
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 62);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(69, 17);
            this.panel5.TabIndex = 3;
            // 
            // buttonAppendToType
            // 
            this.buttonAppendToType.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAppendToType.Image = global::QuasaNex.Properties.Resources.Purple_left_arrow16x16;
            this.buttonAppendToType.Location = new System.Drawing.Point(3, 39);
            this.buttonAppendToType.Name = "buttonAppendToType";
            this.buttonAppendToType.Size = new System.Drawing.Size(69, 23);
            this.buttonAppendToType.TabIndex = 0;
            this.toolTipForThis.SetToolTip(this.buttonAppendToType, "Присоединить контрагентов к типу документа");
            this.buttonAppendToType.UseVisualStyleBackColor = true;
            this.buttonAppendToType.Click += new System.EventHandler(this.buttonAppendToType_Click);
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 16);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(69, 23);
            this.panel4.TabIndex = 1;
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.buttonTypeClear);
            this.groupBoxType.Controls.Add(this.buttonTypeAll);
            this.groupBoxType.Controls.Add(this.treeViewType);
            this.groupBoxType.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxType.Location = new System.Drawing.Point(3, 3);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(400, 480);
            this.groupBoxType.TabIndex = 0;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "Типы документов";
            // 
            // buttonTypeClear
            // 
            this.buttonTypeClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTypeClear.Location = new System.Drawing.Point(301, 455);
            this.buttonTypeClear.Name = "buttonTypeClear";
            this.buttonTypeClear.Size = new System.Drawing.Size(93, 23);
            this.buttonTypeClear.TabIndex = 2;
            this.buttonTypeClear.Text = "Отменить";
            this.buttonTypeClear.UseVisualStyleBackColor = true;
            this.buttonTypeClear.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonTypeAll
            // 
            this.buttonTypeAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTypeAll.Location = new System.Drawing.Point(202, 455);
            this.buttonTypeAll.Name = "buttonTypeAll";
            this.buttonTypeAll.Size = new System.Drawing.Size(93, 23);
            this.buttonTypeAll.TabIndex = 1;
            this.buttonTypeAll.Text = "Выбрать все";
            this.buttonTypeAll.UseVisualStyleBackColor = true;
            this.buttonTypeAll.Click += new System.EventHandler(this.button1_Click);
            // 
            // treeViewType
            // 
            this.treeViewType.CheckBoxes = true;
            this.treeViewType.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeViewType.Location = new System.Drawing.Point(3, 16);
            this.treeViewType.Name = "treeViewType";
            this.treeViewType.ShowLines = false;
            this.treeViewType.Size = new System.Drawing.Size(394, 317);
            this.treeViewType.TabIndex = 0;
            // 
            // tabPageAdd
            // 
            this.tabPageAdd.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAdd.Controls.Add(this.groupBoxCounter);
            this.tabPageAdd.Controls.Add(this.panel8);
            this.tabPageAdd.Controls.Add(this.groupBox5);
            this.tabPageAdd.Controls.Add(this.panelType);
            this.tabPageAdd.Controls.Add(this.groupBoxDocType);
            this.tabPageAdd.Controls.Add(this.panel10);
            this.tabPageAdd.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdd.Name = "tabPageAdd";
            this.tabPageAdd.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdd.Size = new System.Drawing.Size(921, 486);
            this.tabPageAdd.TabIndex = 2;
            this.tabPageAdd.Text = "Правило автоматизированного включения документов";
            // 
            // groupBoxCounter
            // 
            this.groupBoxCounter.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxCounter.Controls.Add(this.buttonCounterClearAdd);
            this.groupBoxCounter.Controls.Add(this.buttonCounterAllAdd);
            this.groupBoxCounter.Controls.Add(this.treeViewCounterAdd);
            this.groupBoxCounter.Controls.Add(this.panel6);
            this.groupBoxCounter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxCounter.Location = new System.Drawing.Point(647, 93);
            this.groupBoxCounter.Name = "groupBoxCounter";
            this.groupBoxCounter.Size = new System.Drawing.Size(271, 390);
            this.groupBoxCounter.TabIndex = 5;
            this.groupBoxCounter.TabStop = false;
            this.groupBoxCounter.Text = "Контрагенты";
            // 
            // buttonCounterClearAdd
            // 
            this.buttonCounterClearAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCounterClearAdd.Location = new System.Drawing.Point(172, 366);
            this.buttonCounterClearAdd.Name = "buttonCounterClearAdd";
            this.buttonCounterClearAdd.Size = new System.Drawing.Size(93, 22);
            this.buttonCounterClearAdd.TabIndex = 11;
            this.buttonCounterClearAdd.Text = "Отменить все";
            this.buttonCounterClearAdd.UseVisualStyleBackColor = true;
            this.buttonCounterClearAdd.Click += new System.EventHandler(this.buttonCounterClearAdd_Click);
            // 
            // buttonCounterAllAdd
            // 
            this.buttonCounterAllAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCounterAllAdd.Location = new System.Drawing.Point(73, 365);
            this.buttonCounterAllAdd.Name = "buttonCounterAllAdd";
            this.buttonCounterAllAdd.Size = new System.Drawing.Size(93, 23);
            this.buttonCounterAllAdd.TabIndex = 10;
            this.buttonCounterAllAdd.Text = "Выбрать все";
            this.buttonCounterAllAdd.UseVisualStyleBackColor = true;
            this.buttonCounterAllAdd.Click += new System.EventHandler(this.buttonCounterAllAdd_Click);
            // 
            // treeViewCounterAdd
            // 
            this.treeViewCounterAdd.CheckBoxes = true;
            this.treeViewCounterAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeViewCounterAdd.Location = new System.Drawing.Point(3, 39);
            this.treeViewCounterAdd.Name = "treeViewCounterAdd";
            this.treeViewCounterAdd.ShowLines = false;
            this.treeViewCounterAdd.Size = new System.Drawing.Size(265, 325);
            this.treeViewCounterAdd.TabIndex = 9;
            this.treeViewCounterAdd.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTypeAdd_AfterCheck);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.textBoxSearchAdd);
            this.panel6.Controls.Add(this.button3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(3, 16);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(265, 23);
            this.panel6.TabIndex = 8;
            // 
            // textBoxSearchAdd
            // 
            this.textBoxSearchAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxSearchAdd.Location = new System.Drawing.Point(0, 0);
            this.textBoxSearchAdd.Name = "textBoxSearchAdd";
            this.textBoxSearchAdd.Size = new System.Drawing.Size(230, 20);
            this.textBoxSearchAdd.TabIndex = 7;
            this.textBoxSearchAdd.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // button3
            // 
            this.button3.Dock = System.Windows.Forms.DockStyle.Right;
            this.button3.Image = global::QuasaNex.Properties.Resources.Zoom_16x16;
            this.button3.Location = new System.Drawing.Point(230, 0);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(35, 23);
            this.button3.TabIndex = 8;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.label15);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel8.Location = new System.Drawing.Point(606, 93);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(41, 390);
            this.panel8.TabIndex = 78;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.BackColor = System.Drawing.Color.AntiqueWhite;
            this.label15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label15.Location = new System.Drawing.Point(3, 179);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 25);
            this.label15.TabIndex = 0;
            this.label15.Text = "И";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox5.Controls.Add(this.richTextBoxFileName);
            this.groupBox5.Controls.Add(this.checkBoxOnlyNonFormalized);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.panel9);
            this.groupBox5.Controls.Add(this.richTextBoxKnd);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox5.Location = new System.Drawing.Point(313, 93);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(293, 390);
            this.groupBox5.TabIndex = 4;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "КНД (классификатор налоговых документов)";
            // 
            // richTextBoxFileName
            // 
            this.richTextBoxFileName.AutoWordSelection = true;
            this.richTextBoxFileName.Location = new System.Drawing.Point(3, 225);
            this.richTextBoxFileName.Name = "richTextBoxFileName";
            this.richTextBoxFileName.Size = new System.Drawing.Size(287, 139);
            this.richTextBoxFileName.TabIndex = 1;
            this.richTextBoxFileName.Text = "";
            this.richTextBoxFileName.WordWrap = false;
            this.richTextBoxFileName.TextChanged += new System.EventHandler(this.richTextBoxKnd_TextChanged);
            // 
            // checkBoxOnlyNonFormalized
            // 
            this.checkBoxOnlyNonFormalized.AutoSize = true;
            this.checkBoxOnlyNonFormalized.Checked = true;
            this.checkBoxOnlyNonFormalized.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOnlyNonFormalized.Enabled = false;
            this.checkBoxOnlyNonFormalized.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxOnlyNonFormalized.Location = new System.Drawing.Point(6, 370);
            this.checkBoxOnlyNonFormalized.Name = "checkBoxOnlyNonFormalized";
            this.checkBoxOnlyNonFormalized.Size = new System.Drawing.Size(257, 17);
            this.checkBoxOnlyNonFormalized.TabIndex = 2;
            this.checkBoxOnlyNonFormalized.Text = "Только для неформализованных документов";
            this.checkBoxOnlyNonFormalized.UseVisualStyleBackColor = true;
            this.checkBoxOnlyNonFormalized.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Top;
            this.label13.Location = new System.Drawing.Point(3, 209);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(244, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Наименование документа (допускается  * и _ )";
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Controls.Add(this.label16);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(3, 178);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(287, 31);
            this.panel9.TabIndex = 5;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.BackColor = System.Drawing.Color.AntiqueWhite;
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label16.Location = new System.Drawing.Point(126, 2);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(33, 25);
            this.label16.TabIndex = 1;
            this.label16.Text = "ИЛИ";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // richTextBoxKnd
            // 
            this.richTextBoxKnd.AutoWordSelection = true;
            this.richTextBoxKnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBoxKnd.Location = new System.Drawing.Point(3, 16);
            this.richTextBoxKnd.Name = "richTextBoxKnd";
            this.richTextBoxKnd.Size = new System.Drawing.Size(287, 162);
            this.richTextBoxKnd.TabIndex = 3;
            this.richTextBoxKnd.Text = "";
            this.richTextBoxKnd.WordWrap = false;
            this.richTextBoxKnd.TextChanged += new System.EventHandler(this.richTextBoxKnd_TextChanged);
            // 
            // panelType
            // 
            this.panelType.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelType.Controls.Add(this.labelTypesAndOr);
            this.panelType.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelType.Location = new System.Drawing.Point(272, 93);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(41, 390);
            this.panelType.TabIndex = 77;
            // 
            // labelTypesAndOr
            // 
            this.labelTypesAndOr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTypesAndOr.BackColor = System.Drawing.Color.AntiqueWhite;
            this.labelTypesAndOr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTypesAndOr.Location = new System.Drawing.Point(3, 179);
            this.labelTypesAndOr.Name = "labelTypesAndOr";
            this.labelTypesAndOr.Size = new System.Drawing.Size(33, 25);
            this.labelTypesAndOr.TabIndex = 0;
            this.labelTypesAndOr.Text = "И";
            this.labelTypesAndOr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTipForThis.SetToolTip(this.labelTypesAndOr, "Двойной щелчок на значке меняет его логическое состояние");
            this.labelTypesAndOr.DoubleClick += new System.EventHandler(this.labelTypesAndOr_DoubleClick);
            // 
            // groupBoxDocType
            // 
            this.groupBoxDocType.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxDocType.Controls.Add(this.buttonTypeClearAdd);
            this.groupBoxDocType.Controls.Add(this.buttonTypeAllAdd);
            this.groupBoxDocType.Controls.Add(this.treeViewTypeAdd);
            this.groupBoxDocType.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxDocType.Location = new System.Drawing.Point(3, 93);
            this.groupBoxDocType.Name = "groupBoxDocType";
            this.groupBoxDocType.Size = new System.Drawing.Size(269, 390);
            this.groupBoxDocType.TabIndex = 3;
            this.groupBoxDocType.TabStop = false;
            this.groupBoxDocType.Text = "Типы документов";
            // 
            // buttonTypeClearAdd
            // 
            this.buttonTypeClearAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTypeClearAdd.Location = new System.Drawing.Point(170, 365);
            this.buttonTypeClearAdd.Name = "buttonTypeClearAdd";
            this.buttonTypeClearAdd.Size = new System.Drawing.Size(93, 23);
            this.buttonTypeClearAdd.TabIndex = 2;
            this.buttonTypeClearAdd.Text = "Отменить все";
            this.buttonTypeClearAdd.UseVisualStyleBackColor = true;
            this.buttonTypeClearAdd.Click += new System.EventHandler(this.buttonTypeClearAdd_Click);
            // 
            // buttonTypeAllAdd
            // 
            this.buttonTypeAllAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTypeAllAdd.Location = new System.Drawing.Point(71, 365);
            this.buttonTypeAllAdd.Name = "buttonTypeAllAdd";
            this.buttonTypeAllAdd.Size = new System.Drawing.Size(93, 23);
            this.buttonTypeAllAdd.TabIndex = 1;
            this.buttonTypeAllAdd.Text = "Выбрать все";
            this.buttonTypeAllAdd.UseVisualStyleBackColor = true;
            this.buttonTypeAllAdd.Click += new System.EventHandler(this.buttonTypeAllAdd_Click);
            // 
            // treeViewTypeAdd
            // 
            this.treeViewTypeAdd.CheckBoxes = true;
            this.treeViewTypeAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeViewTypeAdd.Location = new System.Drawing.Point(3, 16);
            this.treeViewTypeAdd.Name = "treeViewTypeAdd";
            this.treeViewTypeAdd.ShowLines = false;
            this.treeViewTypeAdd.Size = new System.Drawing.Size(263, 348);
            this.treeViewTypeAdd.TabIndex = 0;
            this.treeViewTypeAdd.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTypeAdd_AfterCheck);
            // 
            // panel10
            // 
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.labelExtInfo);
            this.panel10.Controls.Add(this.labelDep);
            this.panel10.Controls.Add(this.labelOrg);
            this.panel10.Controls.Add(this.labelYear);
            this.panel10.Controls.Add(this.label3);
            this.panel10.Controls.Add(this.label17);
            this.panel10.Controls.Add(this.label18);
            this.panel10.Controls.Add(this.labelTitle);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel10.Location = new System.Drawing.Point(3, 3);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(915, 90);
            this.panel10.TabIndex = 80;
            // 
            // labelExtInfo
            // 
            this.labelExtInfo.BackColor = System.Drawing.Color.AntiqueWhite;
            this.labelExtInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelExtInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelExtInfo.Location = new System.Drawing.Point(0, 61);
            this.labelExtInfo.Name = "labelExtInfo";
            this.labelExtInfo.Size = new System.Drawing.Size(913, 27);
            this.labelExtInfo.TabIndex = 84;
            this.labelExtInfo.Text = "Дополнительные условия";
            this.labelExtInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelDep
            // 
            this.labelDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDep.Location = new System.Drawing.Point(123, 48);
            this.labelDep.Name = "labelDep";
            this.labelDep.Size = new System.Drawing.Size(784, 13);
            this.labelDep.TabIndex = 83;
            this.labelDep.Text = "label5";
            // 
            // labelOrg
            // 
            this.labelOrg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelOrg.Location = new System.Drawing.Point(223, 32);
            this.labelOrg.Name = "labelOrg";
            this.labelOrg.Size = new System.Drawing.Size(681, 13);
            this.labelOrg.TabIndex = 82;
            this.labelOrg.Text = "label5";
            // 
            // labelYear
            // 
            this.labelYear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelYear.AutoSize = true;
            this.labelYear.Location = new System.Drawing.Point(48, 32);
            this.labelYear.Name = "labelYear";
            this.labelYear.Size = new System.Drawing.Size(35, 13);
            this.labelYear.TabIndex = 81;
            this.labelYear.Text = "label5";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(9, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 13);
            this.label3.TabIndex = 80;
            this.label3.Text = "Подразделение:";
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label17.Location = new System.Drawing.Point(102, 32);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(115, 13);
            this.label17.TabIndex = 79;
            this.label17.Text = "Моя организация:";
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label18.Location = new System.Drawing.Point(9, 32);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(32, 13);
            this.label18.TabIndex = 78;
            this.label18.Text = "Год:";
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.AntiqueWhite;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Location = new System.Drawing.Point(0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(913, 26);
            this.labelTitle.TabIndex = 77;
            this.labelTitle.Text = "label11";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxKind
            // 
            this.comboBoxKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKind.FormattingEnabled = true;
            this.comboBoxKind.Location = new System.Drawing.Point(571, 284);
            this.comboBoxKind.Name = "comboBoxKind";
            this.comboBoxKind.Size = new System.Drawing.Size(221, 21);
            this.comboBoxKind.TabIndex = 5;
            this.comboBoxKind.Visible = false;
            // 
            // dateTimePickerClientEdoStorage
            // 
            this.dateTimePickerClientEdoStorage.CustomFormat = " ";
            this.dateTimePickerClientEdoStorage.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSourceNomen, "StorageDate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dateTimePickerClientEdoStorage.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerClientEdoStorage.Location = new System.Drawing.Point(589, 313);
            this.dateTimePickerClientEdoStorage.Name = "dateTimePickerClientEdoStorage";
            this.dateTimePickerClientEdoStorage.Size = new System.Drawing.Size(209, 20);
            this.dateTimePickerClientEdoStorage.TabIndex = 9;
            this.dateTimePickerClientEdoStorage.Visible = false;
            // 
            // dateTimePickerClientEdoEnd
            // 
            this.dateTimePickerClientEdoEnd.CustomFormat = " ";
            this.dateTimePickerClientEdoEnd.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSourceNomen, "EndDate", true));
            this.dateTimePickerClientEdoEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerClientEdoEnd.Location = new System.Drawing.Point(173, 310);
            this.dateTimePickerClientEdoEnd.Name = "dateTimePickerClientEdoEnd";
            this.dateTimePickerClientEdoEnd.Size = new System.Drawing.Size(209, 20);
            this.dateTimePickerClientEdoEnd.TabIndex = 8;
            this.dateTimePickerClientEdoEnd.Visible = false;
            // 
            // dateTimePickerClientEdoBegin
            // 
            this.dateTimePickerClientEdoBegin.CustomFormat = " ";
            this.dateTimePickerClientEdoBegin.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.bindingSourceNomen, "BeginDate", true));
            this.dateTimePickerClientEdoBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerClientEdoBegin.Location = new System.Drawing.Point(173, 283);
            this.dateTimePickerClientEdoBegin.Name = "dateTimePickerClientEdoBegin";
            this.dateTimePickerClientEdoBegin.Size = new System.Drawing.Size(209, 20);
            this.dateTimePickerClientEdoBegin.TabIndex = 7;
            this.dateTimePickerClientEdoBegin.Visible = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(430, 313);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(139, 27);
            this.label8.TabIndex = 14;
            this.label8.Text = "Дата окончания хранения документа";
            this.label8.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 313);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(139, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Дата окончания действия";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 287);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(121, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Дата начала действия";
            this.label6.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(430, 287);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(103, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Вид номенклатуры";
            this.label4.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCopy);
            this.panel2.Controls.Add(this.labelHasRules);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 512);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(929, 41);
            this.panel2.TabIndex = 1;
            // 
            // buttonCopy
            // 
            this.buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopy.Enabled = false;
            this.buttonCopy.Location = new System.Drawing.Point(7, 9);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(88, 25);
            this.buttonCopy.TabIndex = 2;
            this.buttonCopy.Text = "Копировать";
            this.toolTipForThis.SetToolTip(this.buttonCopy, "Копировать дополнительные условия в буфер обмена");
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // labelHasRules
            // 
            this.labelHasRules.AutoSize = true;
            this.labelHasRules.BackColor = System.Drawing.SystemColors.HighlightText;
            this.labelHasRules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelHasRules.Location = new System.Drawing.Point(104, 15);
            this.labelHasRules.Name = "labelHasRules";
            this.labelHasRules.Size = new System.Drawing.Size(205, 15);
            this.labelHasRules.TabIndex = 2;
            this.labelHasRules.Text = "Отсутствуют дополнительные условия";
            this.labelHasRules.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(831, 9);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 25);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(737, 9);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(88, 25);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // toolTipForThis
            // 
            this.toolTipForThis.AutoPopDelay = 5000;
            this.toolTipForThis.InitialDelay = 300;
            this.toolTipForThis.ReshowDelay = 100;
            // 
            // NomenclatureEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(929, 553);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NomenclatureEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Раздел номенклатуры дел";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageRoot.ResumeLayout(false);
            this.tabPageRoot.PerformLayout();
            this.groupBoxInfo.ResumeLayout(false);
            this.groupBoxInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceNomen)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageMonth)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPageAppendObs.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBoxButtons.ResumeLayout(false);
            this.groupBoxType.ResumeLayout(false);
            this.tabPageAdd.ResumeLayout(false);
            this.groupBoxCounter.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panelType.ResumeLayout(false);
            this.groupBoxDocType.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxRemark;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxIdx;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label1;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerClientEdoStorage;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerClientEdoEnd;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerClientEdoBegin;
        private System.Windows.Forms.BindingSource bindingSourceNomen;
        private System.Windows.Forms.ComboBox comboBoxKind;
        private System.Windows.Forms.TextBox tbSender;
        private System.Windows.Forms.Button btnSelectOrg;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.ComboBox comboBoxDepartDiadoc;
        private System.Windows.Forms.ToolTip toolTipForThis;
        private System.Windows.Forms.NumericUpDown numericUpDownStorageMonth;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageRoot;
        private System.Windows.Forms.TabPage tabPageAppendObs;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBoxType;
        private System.Windows.Forms.Button buttonTypeClear;
        private System.Windows.Forms.Button buttonTypeAll;
        private System.Windows.Forms.TreeView treeViewType;
        private System.Windows.Forms.Button buttonCounterClear;
        private System.Windows.Forms.Button buttonCounterAll;
        private System.Windows.Forms.TreeView treeViewCounter;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.GroupBox groupBoxButtons;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button buttonAppendToType;
        private System.Windows.Forms.Button buttonRemoveFromType;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button buttonCounterSearch;
        private System.Windows.Forms.GroupBox groupBoxInfo;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxDisplayType;
        private System.Windows.Forms.CheckBox checkBoxDisplayQuart;
        private System.Windows.Forms.CheckBox checkBoxDisplayCounter;
        private System.Windows.Forms.TabPage tabPageAdd;
        private System.Windows.Forms.GroupBox groupBoxCounter;
        private System.Windows.Forms.Button buttonCounterClearAdd;
        private System.Windows.Forms.Button buttonCounterAllAdd;
        private System.Windows.Forms.TreeView treeViewCounterAdd;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.TextBox textBoxSearchAdd;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBoxDocType;
        private System.Windows.Forms.Button buttonTypeClearAdd;
        private System.Windows.Forms.Button buttonTypeAllAdd;
        private System.Windows.Forms.TreeView treeViewTypeAdd;
        private System.Windows.Forms.RichTextBox richTextBoxFileName;
        private System.Windows.Forms.CheckBox checkBoxOnlyNonFormalized;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RichTextBox richTextBoxKnd;
        private System.Windows.Forms.Panel panelType;
        private System.Windows.Forms.Label labelTypesAndOr;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button buttonSelectDep;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonStorageOther;
        private System.Windows.Forms.RadioButton radioButtonStorageYear;
        private System.Windows.Forms.ComboBox comboBoxOtherStorage;
        private System.Windows.Forms.Label labelHasRules;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelDep;
        private System.Windows.Forms.Label labelOrg;
        private System.Windows.Forms.Label labelYear;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label labelExtInfo;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxDepotPoint;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox comboBoxStorageMethod;
    }
}
