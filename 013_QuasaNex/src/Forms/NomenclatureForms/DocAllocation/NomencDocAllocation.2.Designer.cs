namespace QuasaNex.Forms.NomenclatureForms.DocAllocation
{
    partial class NomencDocAllocation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuasaNex.Forms.NomenclatureForms.DocAllocation.NomencDocAllocation));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCheckFor = new System.Windows.Forms.Button();
            this.panelDevider = new System.Windows.Forms.Panel();
            this.labelRule = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonDistrDoc = new System.Windows.Forms.Button();
            this.groupBoxNomenc = new System.Windows.Forms.GroupBox();
            this.treeViewNomenc = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxOrg = new System.Windows.Forms.ComboBox();
            this.groupBoxDocType = new System.Windows.Forms.GroupBox();
            this.treeViewDocType = new System.Windows.Forms.TreeView();
            this.groupBoxDepart = new System.Windows.Forms.GroupBox();
            this.treeViewDepart = new System.Windows.Forms.TreeView();
            this.groupBoxDocFlow = new System.Windows.Forms.GroupBox();
            this.rbScan = new System.Windows.Forms.RadioButton();
            this.radioButtonExtern = new System.Windows.Forms.RadioButton();
            this.radioButtonKias = new System.Windows.Forms.RadioButton();
            this.radioButtonDiadoc = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.panelSymbol = new System.Windows.Forms.Panel();
            this.groupBoxSymbol = new System.Windows.Forms.GroupBox();
            this.richTextBoxFileName = new System.Windows.Forms.RichTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.checkBoxOnlyNonFormalized = new System.Windows.Forms.CheckBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.richTextBoxKnd = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.panel1.SuspendLayout();
            this.panelDevider.SuspendLayout();
            this.groupBoxNomenc.SuspendLayout();
            this.groupBoxDocType.SuspendLayout();
            this.groupBoxDepart.SuspendLayout();
            this.groupBoxDocFlow.SuspendLayout();
            this.panelSymbol.SuspendLayout();
            this.groupBoxSymbol.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.Controls.Add(this.buttonCheckFor);
            this.panel1.Controls.Add(this.panelDevider);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.buttonDistrDoc);
            this.panel1.Controls.Add(this.groupBoxNomenc);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBoxOrg);
            this.panel1.Controls.Add(this.groupBoxDocType);
            this.panel1.Controls.Add(this.groupBoxDepart);
            this.panel1.Controls.Add(this.groupBoxDocFlow);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.panelSymbol);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1296, 460);
            this.panel1.TabIndex = 0;
            // 
            // buttonCheckFor
            // 
            this.buttonCheckFor.Location = new System.Drawing.Point(1134, 62);
            this.buttonCheckFor.Name = "buttonCheckFor";
            this.buttonCheckFor.Size = new System.Drawing.Size(124, 28);
            this.buttonCheckFor.TabIndex = 12;
            this.buttonCheckFor.Text = "Проверка правил";
            this.buttonCheckFor.UseVisualStyleBackColor = true;
            this.buttonCheckFor.Click += new System.EventHandler(this.buttonCheckFor_Click);
            // 
            // panelDevider
            // 
            this.panelDevider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelDevider.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelDevider.Controls.Add(this.labelRule);
            this.panelDevider.Enabled = false;
            this.panelDevider.Location = new System.Drawing.Point(624, 144);
            this.panelDevider.Name = "panelDevider";
            this.panelDevider.Size = new System.Drawing.Size(15, 307);
            this.panelDevider.TabIndex = 13;
            // 
            // labelRule
            // 
            this.labelRule.AutoSize = true;
            this.labelRule.Location = new System.Drawing.Point(4, 75);
            this.labelRule.Name = "labelRule";
            this.labelRule.Size = new System.Drawing.Size(0, 13);
            this.labelRule.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(1134, 96);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(125, 23);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonDistrDoc
            // 
            this.buttonDistrDoc.BackColor = System.Drawing.Color.Moccasin;
            this.buttonDistrDoc.Location = new System.Drawing.Point(1134, 9);
            this.buttonDistrDoc.Name = "buttonDistrDoc";
            this.buttonDistrDoc.Size = new System.Drawing.Size(124, 47);
            this.buttonDistrDoc.TabIndex = 10;
            this.buttonDistrDoc.Text = "Поиск нераспределенных документов";
            this.buttonDistrDoc.UseVisualStyleBackColor = false;
            this.buttonDistrDoc.Click += new System.EventHandler(this.buttonDistrDoc_ClickAsync);
            // 
            // groupBoxNomenc
            // 
            this.groupBoxNomenc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxNomenc.Controls.Add(this.treeViewNomenc);
            this.groupBoxNomenc.Location = new System.Drawing.Point(321, 125);
            this.groupBoxNomenc.Name = "groupBoxNomenc";
            this.groupBoxNomenc.Size = new System.Drawing.Size(300, 329);
            this.groupBoxNomenc.TabIndex = 9;
            this.groupBoxNomenc.TabStop = false;
            this.groupBoxNomenc.Text = "Разделы номенклатуры дел";
            // 
            // treeViewNomenc
            // 
            this.treeViewNomenc.CheckBoxes = true;
            this.treeViewNomenc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewNomenc.Location = new System.Drawing.Point(3, 16);
            this.treeViewNomenc.Name = "treeViewNomenc";
            this.treeViewNomenc.ShowPlusMinus = false;
            this.treeViewNomenc.ShowRootLines = false;
            this.treeViewNomenc.Size = new System.Drawing.Size(294, 310);
            this.treeViewNomenc.TabIndex = 1;
            this.treeViewNomenc.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewNomenc_AfterCheck);
            this.treeViewNomenc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewNomenc_AfterSelect);
            this.treeViewNomenc.DoubleClick += new System.EventHandler(this.treeViewNomenc_DoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Организация";
            // 
            // comboBoxOrg
            // 
            this.comboBoxOrg.FormattingEnabled = true;
            this.comboBoxOrg.Location = new System.Drawing.Point(206, 40);
            this.comboBoxOrg.Name = "comboBoxOrg";
            this.comboBoxOrg.Size = new System.Drawing.Size(151, 21);
            this.comboBoxOrg.TabIndex = 7;
            this.comboBoxOrg.SelectedIndexChanged += new System.EventHandler(this.comboBoxOrg_SelectedIndexChanged);
            // 
            // groupBoxDocType
            // 
            this.groupBoxDocType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxDocType.Controls.Add(this.treeViewDocType);
            this.groupBoxDocType.Location = new System.Drawing.Point(642, 125);
            this.groupBoxDocType.Name = "groupBoxDocType";
            this.groupBoxDocType.Size = new System.Drawing.Size(300, 329);
            this.groupBoxDocType.TabIndex = 4;
            this.groupBoxDocType.TabStop = false;
            this.groupBoxDocType.Text = "Типы документов";
            // 
            // treeViewDocType
            // 
            this.treeViewDocType.CheckBoxes = true;
            this.treeViewDocType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDocType.Location = new System.Drawing.Point(3, 16);
            this.treeViewDocType.Name = "treeViewDocType";
            this.treeViewDocType.ShowPlusMinus = false;
            this.treeViewDocType.ShowRootLines = false;
            this.treeViewDocType.Size = new System.Drawing.Size(294, 310);
            this.treeViewDocType.TabIndex = 1;
            this.treeViewDocType.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDocType_AfterCheck);
            this.treeViewDocType.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDocType_AfterSelect);
            // 
            // groupBoxDepart
            // 
            this.groupBoxDepart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxDepart.Controls.Add(this.treeViewDepart);
            this.groupBoxDepart.Location = new System.Drawing.Point(15, 125);
            this.groupBoxDepart.Name = "groupBoxDepart";
            this.groupBoxDepart.Size = new System.Drawing.Size(300, 329);
            this.groupBoxDepart.TabIndex = 3;
            this.groupBoxDepart.TabStop = false;
            this.groupBoxDepart.Text = "Подразделения";
            // 
            // treeViewDepart
            // 
            this.treeViewDepart.CheckBoxes = true;
            this.treeViewDepart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDepart.Location = new System.Drawing.Point(3, 16);
            this.treeViewDepart.Name = "treeViewDepart";
            this.treeViewDepart.ShowPlusMinus = false;
            this.treeViewDepart.ShowRootLines = false;
            this.treeViewDepart.Size = new System.Drawing.Size(294, 310);
            this.treeViewDepart.TabIndex = 0;
            this.treeViewDepart.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDepart_AfterCheck);
            this.treeViewDepart.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDepart_AfterSelect);
            // 
            // groupBoxDocFlow
            // 
            this.groupBoxDocFlow.Controls.Add(this.rbScan);
            this.groupBoxDocFlow.Controls.Add(this.radioButtonExtern);
            this.groupBoxDocFlow.Controls.Add(this.radioButtonKias);
            this.groupBoxDocFlow.Controls.Add(this.radioButtonDiadoc);
            this.groupBoxDocFlow.Location = new System.Drawing.Point(15, 73);
            this.groupBoxDocFlow.Name = "groupBoxDocFlow";
            this.groupBoxDocFlow.Size = new System.Drawing.Size(300, 52);
            this.groupBoxDocFlow.TabIndex = 2;
            this.groupBoxDocFlow.TabStop = false;
            this.groupBoxDocFlow.Text = "Источник документов";
            // 
            // rbScan
            // 
            this.rbScan.AutoSize = true;
            this.rbScan.Location = new System.Drawing.Point(261, 19);
            this.rbScan.Name = "rbScan";
            this.rbScan.Size = new System.Drawing.Size(126, 17);
            this.rbScan.TabIndex = 3;
            this.rbScan.TabStop = true;
            this.rbScan.Text = "Документы с диска";
            this.rbScan.UseVisualStyleBackColor = true;
            this.rbScan.Visible = false;
            // 
            // radioButtonExtern
            // 
            this.radioButtonExtern.AutoSize = true;
            this.radioButtonExtern.Enabled = false;
            this.radioButtonExtern.Location = new System.Drawing.Point(150, 19);
            this.radioButtonExtern.Name = "radioButtonExtern";
            this.radioButtonExtern.Size = new System.Drawing.Size(105, 17);
            this.radioButtonExtern.TabIndex = 2;
            this.radioButtonExtern.TabStop = true;
            this.radioButtonExtern.Text = "Контур.Экстерн";
            this.radioButtonExtern.UseVisualStyleBackColor = true;
            this.radioButtonExtern.CheckedChanged += new System.EventHandler(this.radioButtonDiadoc_CheckedChanged);
            // 
            // radioButtonKias
            // 
            this.radioButtonKias.AutoSize = true;
            this.radioButtonKias.Location = new System.Drawing.Point(90, 19);
            this.radioButtonKias.Name = "radioButtonKias";
            this.radioButtonKias.Size = new System.Drawing.Size(54, 17);
            this.radioButtonKias.TabIndex = 1;
            this.radioButtonKias.TabStop = true;
            this.radioButtonKias.Text = "КИАС";
            this.radioButtonKias.UseVisualStyleBackColor = true;
            this.radioButtonKias.CheckedChanged += new System.EventHandler(this.radioButtonDiadoc_CheckedChanged);
            // 
            // radioButtonDiadoc
            // 
            this.radioButtonDiadoc.AutoSize = true;
            this.radioButtonDiadoc.Checked = true;
            this.radioButtonDiadoc.Location = new System.Drawing.Point(18, 19);
            this.radioButtonDiadoc.Name = "radioButtonDiadoc";
            this.radioButtonDiadoc.Size = new System.Drawing.Size(64, 17);
            this.radioButtonDiadoc.TabIndex = 0;
            this.radioButtonDiadoc.TabStop = true;
            this.radioButtonDiadoc.Text = "Диадок";
            this.radioButtonDiadoc.UseVisualStyleBackColor = true;
            this.radioButtonDiadoc.CheckedChanged += new System.EventHandler(this.radioButtonDiadoc_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(188, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Год применения номенклатуры дел";
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.Location = new System.Drawing.Point(206, 12);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(151, 21);
            this.comboBoxYear.TabIndex = 0;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // panelSymbol
            // 
            this.panelSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSymbol.Controls.Add(this.groupBoxSymbol);
            this.panelSymbol.Location = new System.Drawing.Point(984, 125);
            this.panelSymbol.Name = "panelSymbol";
            this.panelSymbol.Size = new System.Drawing.Size(309, 329);
            this.panelSymbol.TabIndex = 6;
            // 
            // groupBoxSymbol
            // 
            this.groupBoxSymbol.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxSymbol.Controls.Add(this.richTextBoxFileName);
            this.groupBoxSymbol.Controls.Add(this.panel3);
            this.groupBoxSymbol.Controls.Add(this.checkBoxOnlyNonFormalized);
            this.groupBoxSymbol.Controls.Add(this.panel9);
            this.groupBoxSymbol.Controls.Add(this.richTextBoxKnd);
            this.groupBoxSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSymbol.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSymbol.Name = "groupBoxSymbol";
            this.groupBoxSymbol.Size = new System.Drawing.Size(309, 329);
            this.groupBoxSymbol.TabIndex = 5;
            this.groupBoxSymbol.TabStop = false;
            this.groupBoxSymbol.Text = "КНД (классификатор налоговых документов)";
            this.groupBoxSymbol.Resize += new System.EventHandler(this.groupBoxSymbol_Resize);
            // 
            // richTextBoxFileName
            // 
            this.richTextBoxFileName.AutoWordSelection = true;
            this.richTextBoxFileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxFileName.Location = new System.Drawing.Point(3, 189);
            this.richTextBoxFileName.Name = "richTextBoxFileName";
            this.richTextBoxFileName.ReadOnly = true;
            this.richTextBoxFileName.Size = new System.Drawing.Size(303, 137);
            this.richTextBoxFileName.TabIndex = 1;
            this.richTextBoxFileName.Text = "";
            this.richTextBoxFileName.WordWrap = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonInfo);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 164);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(303, 25);
            this.panel3.TabIndex = 7;
            // 
            // buttonInfo
            // 
            this.buttonInfo.Image = global::QuasaNex.Properties.Resources.Info_16x16;
            this.buttonInfo.Location = new System.Drawing.Point(275, 0);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(25, 24);
            this.buttonInfo.TabIndex = 7;
            this.buttonInfo.UseVisualStyleBackColor = true;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Dock = System.Windows.Forms.DockStyle.Top;
            this.label13.Location = new System.Drawing.Point(0, 0);
            this.label13.Name = "label13";
            this.label13.Padding = new System.Windows.Forms.Padding(5, 5, 5, 3);
            this.label13.Size = new System.Drawing.Size(268, 21);
            this.label13.TabIndex = 5;
            this.label13.Text = "Наименование документа (допускается маска * )";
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
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Controls.Add(this.radioButton8);
            this.panel9.Controls.Add(this.radioButton7);
            this.panel9.Controls.Add(this.radioButton6);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(3, 139);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(303, 25);
            this.panel9.TabIndex = 5;
            // 
            // radioButton8
            // 
            this.radioButton8.BackColor = System.Drawing.Color.Transparent;
            this.radioButton8.Location = new System.Drawing.Point(219, -8);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(63, 32);
            this.radioButton8.TabIndex = 7;
            this.radioButton8.Text = "Нет";
            this.radioButton8.UseVisualStyleBackColor = false;
            this.radioButton8.Visible = false;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.BackColor = System.Drawing.Color.Transparent;
            this.radioButton7.Location = new System.Drawing.Point(163, 3);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(45, 17);
            this.radioButton7.TabIndex = 6;
            this.radioButton7.Text = "Или";
            this.radioButton7.UseVisualStyleBackColor = false;
            this.radioButton7.Visible = false;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.BackColor = System.Drawing.Color.Transparent;
            this.radioButton6.Checked = true;
            this.radioButton6.Location = new System.Drawing.Point(129, 3);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(33, 17);
            this.radioButton6.TabIndex = 5;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "И";
            this.radioButton6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton6.UseVisualStyleBackColor = false;
            // 
            // richTextBoxKnd
            // 
            this.richTextBoxKnd.AutoWordSelection = true;
            this.richTextBoxKnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBoxKnd.Location = new System.Drawing.Point(3, 16);
            this.richTextBoxKnd.Name = "richTextBoxKnd";
            this.richTextBoxKnd.ReadOnly = true;
            this.richTextBoxKnd.Size = new System.Drawing.Size(303, 123);
            this.richTextBoxKnd.TabIndex = 3;
            this.richTextBoxKnd.Text = "";
            this.richTextBoxKnd.WordWrap = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel2.Controls.Add(this.radioButton5);
            this.panel2.Controls.Add(this.radioButton4);
            this.panel2.Controls.Add(this.radioButton3);
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(948, 141);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(32, 307);
            this.panel2.TabIndex = 5;
            // 
            // radioButton5
            // 
            this.radioButton5.BackColor = System.Drawing.Color.Transparent;
            this.radioButton5.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioButton5.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioButton5.Location = new System.Drawing.Point(0, 60);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(32, 32);
            this.radioButton5.TabIndex = 6;
            this.radioButton5.Text = "Нет";
            this.radioButton5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton5.UseVisualStyleBackColor = false;
            this.radioButton5.Visible = false;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.BackColor = System.Drawing.Color.Transparent;
            this.radioButton4.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioButton4.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioButton4.Location = new System.Drawing.Point(0, 30);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(32, 30);
            this.radioButton4.TabIndex = 5;
            this.radioButton4.Text = "Или";
            this.radioButton4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton4.UseVisualStyleBackColor = false;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.BackColor = System.Drawing.Color.Transparent;
            this.radioButton3.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.radioButton3.Checked = true;
            this.radioButton3.Dock = System.Windows.Forms.DockStyle.Top;
            this.radioButton3.Location = new System.Drawing.Point(0, 0);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(32, 30);
            this.radioButton3.TabIndex = 4;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "И";
            this.radioButton3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton3.UseVisualStyleBackColor = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 463);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1301, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 20);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            this.toolStripSplitButton1.Visible = false;
            // 
            // NomencDocAllocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1301, 485);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.MinimizeBox = false;
            this.Name = "NomencDocAllocation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Настройки правил распределения документов по разделам номенклатуры дел";
            this.Load += new System.EventHandler(this.NomencDocAllocation_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDevider.ResumeLayout(false);
            this.panelDevider.PerformLayout();
            this.groupBoxNomenc.ResumeLayout(false);
            this.groupBoxDocType.ResumeLayout(false);
            this.groupBoxDepart.ResumeLayout(false);
            this.groupBoxDocFlow.ResumeLayout(false);
            this.groupBoxDocFlow.PerformLayout();
            this.panelSymbol.ResumeLayout(false);
            this.groupBoxSymbol.ResumeLayout(false);
            this.groupBoxSymbol.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.GroupBox groupBoxDocFlow;
        private System.Windows.Forms.RadioButton rbScan;
        private System.Windows.Forms.RadioButton radioButtonExtern;
        private System.Windows.Forms.RadioButton radioButtonKias;
        private System.Windows.Forms.RadioButton radioButtonDiadoc;
        private System.Windows.Forms.GroupBox groupBoxDepart;
        private System.Windows.Forms.TreeView treeViewDepart;
        private System.Windows.Forms.GroupBox groupBoxDocType;
        private System.Windows.Forms.TreeView treeViewDocType;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Panel panelSymbol;
        private System.Windows.Forms.GroupBox groupBoxSymbol;
        private System.Windows.Forms.RichTextBox richTextBoxFileName;
        private System.Windows.Forms.CheckBox checkBoxOnlyNonFormalized;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RichTextBox richTextBoxKnd;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxOrg;
        private System.Windows.Forms.GroupBox groupBoxNomenc;
        private System.Windows.Forms.TreeView treeViewNomenc;
        private System.Windows.Forms.Button buttonCheckFor;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonDistrDoc;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button buttonInfo;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panelDevider;
        private System.Windows.Forms.Label labelRule;
    }
}
