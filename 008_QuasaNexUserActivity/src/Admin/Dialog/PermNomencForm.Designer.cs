namespace QuasaNex.UserActivity.Admin.Dialog
{
    partial class PermNomencForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermNomencForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbExceptSelectedNomenc = new System.Windows.Forms.RadioButton();
            this.rbSelectedNomenc = new System.Windows.Forms.RadioButton();
            this.rbAllNomenc = new System.Windows.Forms.RadioButton();
            this.gvNomenc = new System.Windows.Forms.DataGridView();
            this.ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnOrg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomencDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.groupBoxSearch = new System.Windows.Forms.GroupBox();
            this.buttonExpand = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonSearchCancel = new System.Windows.Forms.Button();
            this.comboBoxYears = new System.Windows.Forms.ComboBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSearchIdxName = new System.Windows.Forms.TextBox();
            this.treeViewTree = new System.Windows.Forms.TreeView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxAddToo = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvNomenc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nomencDataBindingSource)).BeginInit();
            this.panel2.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbExceptSelectedNomenc);
            this.groupBox1.Controls.Add(this.rbSelectedNomenc);
            this.groupBox1.Controls.Add(this.rbAllNomenc);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(784, 50);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Права будут распространяться на:";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // rbExceptSelectedNomenc
            // 
            this.rbExceptSelectedNomenc.AutoSize = true;
            this.rbExceptSelectedNomenc.Location = new System.Drawing.Point(447, 19);
            this.rbExceptSelectedNomenc.Name = "rbExceptSelectedNomenc";
            this.rbExceptSelectedNomenc.Size = new System.Drawing.Size(305, 17);
            this.rbExceptSelectedNomenc.TabIndex = 2;
            this.rbExceptSelectedNomenc.TabStop = true;
            this.rbExceptSelectedNomenc.Text = "Все разделы номенклатуры, кроме укзанных в списке";
            this.rbExceptSelectedNomenc.UseVisualStyleBackColor = true;
            this.rbExceptSelectedNomenc.CheckedChanged += new System.EventHandler(this.rbExceptSelectedDocs_CheckedChanged);
            // 
            // rbSelectedNomenc
            // 
            this.rbSelectedNomenc.AutoSize = true;
            this.rbSelectedNomenc.Location = new System.Drawing.Point(202, 19);
            this.rbSelectedNomenc.Name = "rbSelectedNomenc";
            this.rbSelectedNomenc.Size = new System.Drawing.Size(201, 17);
            this.rbSelectedNomenc.TabIndex = 1;
            this.rbSelectedNomenc.TabStop = true;
            this.rbSelectedNomenc.Text = "Разделы номенклатуры из списка";
            this.rbSelectedNomenc.UseVisualStyleBackColor = true;
            this.rbSelectedNomenc.CheckedChanged += new System.EventHandler(this.rbSelectedDocs_CheckedChanged);
            // 
            // rbAllNomenc
            // 
            this.rbAllNomenc.AutoSize = true;
            this.rbAllNomenc.Location = new System.Drawing.Point(12, 19);
            this.rbAllNomenc.Name = "rbAllNomenc";
            this.rbAllNomenc.Size = new System.Drawing.Size(168, 17);
            this.rbAllNomenc.TabIndex = 0;
            this.rbAllNomenc.TabStop = true;
            this.rbAllNomenc.Text = "Все разделы номенклатуры";
            this.rbAllNomenc.UseVisualStyleBackColor = true;
            this.rbAllNomenc.CheckedChanged += new System.EventHandler(this.rbAllDocs_CheckedChanged);
            // 
            // gvNomenc
            // 
            this.gvNomenc.AllowUserToAddRows = false;
            this.gvNomenc.AllowUserToDeleteRows = false;
            this.gvNomenc.AllowUserToResizeRows = false;
            this.gvNomenc.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvNomenc.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvNomenc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvNomenc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheck,
            this.ColumnOrg,
            this.Column2,
            this.ColumnName});
            this.gvNomenc.DataSource = this.nomencDataBindingSource;
            this.gvNomenc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gvNomenc.Location = new System.Drawing.Point(0, 373);
            this.gvNomenc.MultiSelect = false;
            this.gvNomenc.Name = "gvNomenc";
            this.gvNomenc.RowHeadersVisible = false;
            this.gvNomenc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvNomenc.Size = new System.Drawing.Size(784, 77);
            this.gvNomenc.TabIndex = 6;
            this.gvNomenc.Visible = false;
            this.gvNomenc.CurrentCellDirtyStateChanged += new System.EventHandler(this.gvNomenc_CurrentCellDirtyStateChanged);
            // 
            // ColumnCheck
            // 
            this.ColumnCheck.DataPropertyName = "Check";
            this.ColumnCheck.HeaderText = "";
            this.ColumnCheck.Name = "ColumnCheck";
            this.ColumnCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnCheck.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnCheck.Width = 40;
            // 
            // ColumnOrg
            // 
            this.ColumnOrg.DataPropertyName = "OrgName";
            this.ColumnOrg.HeaderText = "Организация";
            this.ColumnOrg.Name = "ColumnOrg";
            this.ColumnOrg.ReadOnly = true;
            this.ColumnOrg.Width = 150;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Index";
            this.Column2.HeaderText = "Индекс";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // ColumnName
            // 
            this.ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnName.DataPropertyName = "ShortName";
            this.ColumnName.HeaderText = "Наименование раздела";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxAddToo);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 450);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 41);
            this.panel2.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = global::QuasaNex.UserActivity.Properties.Resources.Close_16x16;
            this.btnCancel.Location = new System.Drawing.Point(672, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = global::QuasaNex.UserActivity.Properties.Resources.Apply_16x16;
            this.btnOk.Location = new System.Drawing.Point(553, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 25);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Применить";
            this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.groupBoxSearch);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSearch.Location = new System.Drawing.Point(0, 50);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(784, 53);
            this.panelSearch.TabIndex = 8;
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.Controls.Add(this.buttonExpand);
            this.groupBoxSearch.Controls.Add(this.label1);
            this.groupBoxSearch.Controls.Add(this.buttonSearchCancel);
            this.groupBoxSearch.Controls.Add(this.comboBoxYears);
            this.groupBoxSearch.Controls.Add(this.buttonSearch);
            this.groupBoxSearch.Controls.Add(this.label2);
            this.groupBoxSearch.Controls.Add(this.textBoxSearchIdxName);
            this.groupBoxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSearch.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Size = new System.Drawing.Size(784, 53);
            this.groupBoxSearch.TabIndex = 0;
            this.groupBoxSearch.TabStop = false;
            this.groupBoxSearch.Text = "Поиск разделов номенклатуры дел";
            // 
            // buttonExpand
            // 
            this.buttonExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExpand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonExpand.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonExpand.Location = new System.Drawing.Point(747, 19);
            this.buttonExpand.Name = "buttonExpand";
            this.buttonExpand.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.buttonExpand.Size = new System.Drawing.Size(30, 23);
            this.buttonExpand.TabIndex = 0;
            this.buttonExpand.Text = "↨";
            this.buttonExpand.UseVisualStyleBackColor = true;
            this.buttonExpand.Click += new System.EventHandler(this.buttonExpand_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Год действия номенклатуры дел";
            // 
            // buttonSearchCancel
            // 
            this.buttonSearchCancel.Location = new System.Drawing.Point(702, 64);
            this.buttonSearchCancel.Name = "buttonSearchCancel";
            this.buttonSearchCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonSearchCancel.TabIndex = 12;
            this.buttonSearchCancel.Text = "Отмена";
            this.buttonSearchCancel.UseVisualStyleBackColor = true;
            this.buttonSearchCancel.Click += new System.EventHandler(this.buttonSearchCancel_Click);
            // 
            // comboBoxYears
            // 
            this.comboBoxYears.AutoCompleteCustomSource.AddRange(new string[] {
            "2027",
            "2026",
            "2025",
            "2024",
            "2023"});
            this.comboBoxYears.FormattingEnabled = true;
            this.comboBoxYears.Location = new System.Drawing.Point(201, 20);
            this.comboBoxYears.Name = "comboBoxYears";
            this.comboBoxYears.Size = new System.Drawing.Size(121, 21);
            this.comboBoxYears.TabIndex = 4;
            this.comboBoxYears.SelectedIndexChanged += new System.EventHandler(this.comboBoxYears_SelectedIndexChanged);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(621, 64);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 11;
            this.buttonSearch.Text = "Поиск";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(241, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Индекс или наименование номенклатуры дел";
            // 
            // textBoxSearchIdxName
            // 
            this.textBoxSearchIdxName.Location = new System.Drawing.Point(12, 67);
            this.textBoxSearchIdxName.Name = "textBoxSearchIdxName";
            this.textBoxSearchIdxName.Size = new System.Drawing.Size(307, 20);
            this.textBoxSearchIdxName.TabIndex = 2;
            // 
            // treeViewTree
            // 
            this.treeViewTree.CheckBoxes = true;
            this.treeViewTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewTree.Location = new System.Drawing.Point(0, 103);
            this.treeViewTree.Name = "treeViewTree";
            this.treeViewTree.Size = new System.Drawing.Size(784, 270);
            this.treeViewTree.TabIndex = 2;
            this.treeViewTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTree_AfterCheck);
            // 
            // checkBoxAddToo
            // 
            this.checkBoxAddToo.AutoSize = true;
            this.checkBoxAddToo.Checked = true;
            this.checkBoxAddToo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddToo.Location = new System.Drawing.Point(15, 15);
            this.checkBoxAddToo.Name = "checkBoxAddToo";
            this.checkBoxAddToo.Size = new System.Drawing.Size(389, 17);
            this.checkBoxAddToo.TabIndex = 4;
            this.checkBoxAddToo.Text = "Применять измененное значение флага в номенклатурах других годов";
            this.checkBoxAddToo.UseVisualStyleBackColor = true;
            // 
            // PermNomencForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 491);
            this.Controls.Add(this.treeViewTree);
            this.Controls.Add(this.panelSearch);
            this.Controls.Add(this.gvNomenc);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PermNomencForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выбор списка разделов номенклатуры дел";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvNomenc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nomencDataBindingSource)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelSearch.ResumeLayout(false);
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxSearch.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbExceptSelectedNomenc;
        private System.Windows.Forms.RadioButton rbSelectedNomenc;
        private System.Windows.Forms.RadioButton rbAllNomenc;
        private System.Windows.Forms.DataGridView gvNomenc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.BindingSource nomencDataBindingSource;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.ComboBox comboBoxYears;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOrg;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.TreeView treeViewTree;
        private System.Windows.Forms.Button buttonExpand;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonSearchCancel;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.TextBox textBoxSearchIdxName;
        private System.Windows.Forms.GroupBox groupBoxSearch;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox checkBoxAddToo;
    }
}
