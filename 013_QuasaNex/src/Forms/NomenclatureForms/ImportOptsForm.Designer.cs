namespace QuasaNex.Forms.NomenclatureForms
{
    partial class ImportOptsForm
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
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonChangeDepName = new System.Windows.Forms.Button();
            this.buttonAppendDeps = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.dgvClipboard = new System.Windows.Forms.DataGridView();
            this.bsNomenClipboard = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblError = new System.Windows.Forms.Label();
            this.lblDataTitle = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbSender = new System.Windows.Forms.TextBox();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblRowCount = new System.Windows.Forms.Label();
            this.lbHint = new System.Windows.Forms.Label();
            this.toolTipForButton = new System.Windows.Forms.ToolTip(this.components);
            this.colState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.indexDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.departNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvClipboard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsNomenClipboard)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonChangeDepName);
            this.panel2.Controls.Add(this.buttonAppendDeps);
            this.panel2.Controls.Add(this.btnRefresh);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 503);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(841, 50);
            this.panel2.TabIndex = 79;
            // 
            // buttonChangeDepName
            // 
            this.buttonChangeDepName.Enabled = false;
            this.buttonChangeDepName.Location = new System.Drawing.Point(226, 6);
            this.buttonChangeDepName.Name = "buttonChangeDepName";
            this.buttonChangeDepName.Size = new System.Drawing.Size(97, 35);
            this.buttonChangeDepName.TabIndex = 4;
            this.buttonChangeDepName.Text = "Изменить подразделения";
            this.toolTipForButton.SetToolTip(this.buttonChangeDepName, "Изменить наименования подразделений в списке");
            this.buttonChangeDepName.UseVisualStyleBackColor = true;
            this.buttonChangeDepName.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonAppendDeps
            // 
            this.buttonAppendDeps.Enabled = false;
            this.buttonAppendDeps.Location = new System.Drawing.Point(123, 6);
            this.buttonAppendDeps.Name = "buttonAppendDeps";
            this.buttonAppendDeps.Size = new System.Drawing.Size(97, 35);
            this.buttonAppendDeps.TabIndex = 3;
            this.buttonAppendDeps.Text = "Добавить подразделения";
            this.toolTipForButton.SetToolTip(this.buttonAppendDeps, "Добавить из списка отсутствующие в справочнике подразделения");
            this.buttonAppendDeps.UseVisualStyleBackColor = true;
            this.buttonAppendDeps.Click += new System.EventHandler(this.buttonAppendDeps_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::QuasaNex.Properties.Resources.Refresh_16x16;
            this.btnRefresh.Location = new System.Drawing.Point(20, 6);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(97, 35);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Загрузить на форму";
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(740, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(97, 35);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.BackColor = System.Drawing.Color.Moccasin;
            this.buttonSave.Location = new System.Drawing.Point(637, 6);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(97, 35);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "Сохранить список";
            this.toolTipForButton.SetToolTip(this.buttonSave, "Сохранить список разделов номенклатуры дел в БД");
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // dgvClipboard
            // 
            this.dgvClipboard.AllowUserToAddRows = false;
            this.dgvClipboard.AllowUserToDeleteRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dgvClipboard.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgvClipboard.AutoGenerateColumns = false;
            this.dgvClipboard.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvClipboard.BackgroundColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvClipboard.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvClipboard.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvClipboard.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colState,
            this.indexDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.departNameDataGridViewTextBoxColumn,
            this.colNote});
            this.dgvClipboard.DataSource = this.bsNomenClipboard;
            this.dgvClipboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvClipboard.Location = new System.Drawing.Point(0, 130);
            this.dgvClipboard.Name = "dgvClipboard";
            this.dgvClipboard.ReadOnly = true;
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvClipboard.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvClipboard.RowHeadersWidth = 25;
            this.dgvClipboard.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvClipboard.Size = new System.Drawing.Size(841, 340);
            this.dgvClipboard.TabIndex = 3;
            this.dgvClipboard.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvClipboard_CellContentClick);
            this.dgvClipboard.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvClipboard_CellFormatting);
            // 
            // bsNomenClipboard
            // 
            this.bsNomenClipboard.DataSource = typeof(QuasaNex.Domain.Items.Nomenclature.NomenClipboardRow);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblError);
            this.panel1.Controls.Add(this.lblDataTitle);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.tbSender);
            this.panel1.Controls.Add(this.btnSelectOrg);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(841, 100);
            this.panel1.TabIndex = 0;
            // 
            // lblError
            // 
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(213, 77);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(526, 13);
            this.lblError.TabIndex = 89;
            this.lblError.Text = "В буфере обмена не обнаружена информация о номенклатуре дел";
            this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblError.Visible = false;
            // 
            // lblDataTitle
            // 
            this.lblDataTitle.AutoSize = true;
            this.lblDataTitle.Location = new System.Drawing.Point(12, 77);
            this.lblDataTitle.Name = "lblDataTitle";
            this.lblDataTitle.Size = new System.Drawing.Size(156, 13);
            this.lblDataTitle.TabIndex = 88;
            this.lblDataTitle.Text = "Содержимое буфера обмена:";
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.Location = new System.Drawing.Point(92, 12);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(82, 21);
            this.comboBoxYear.TabIndex = 0;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 15);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 87;
            this.label9.Text = "Год действия";
            // 
            // tbSender
            // 
            this.tbSender.Location = new System.Drawing.Point(92, 38);
            this.tbSender.Name = "tbSender";
            this.tbSender.ReadOnly = true;
            this.tbSender.Size = new System.Drawing.Size(292, 20);
            this.tbSender.TabIndex = 1;
            // 
            // btnSelectOrg
            // 
            this.btnSelectOrg.Location = new System.Drawing.Point(390, 38);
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
            this.label10.Location = new System.Drawing.Point(12, 41);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(74, 13);
            this.label10.TabIndex = 86;
            this.label10.Text = "Организация";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblRowCount);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 470);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(841, 33);
            this.panel3.TabIndex = 84;
            // 
            // lblRowCount
            // 
            this.lblRowCount.Location = new System.Drawing.Point(3, 3);
            this.lblRowCount.Name = "lblRowCount";
            this.lblRowCount.Size = new System.Drawing.Size(736, 27);
            this.lblRowCount.TabIndex = 3;
            this.lblRowCount.Text = "Всего строк:";
            this.lblRowCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHint
            // 
            this.lbHint.BackColor = System.Drawing.Color.AntiqueWhite;
            this.lbHint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbHint.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHint.Location = new System.Drawing.Point(0, 0);
            this.lbHint.Margin = new System.Windows.Forms.Padding(3);
            this.lbHint.Name = "lbHint";
            this.lbHint.Size = new System.Drawing.Size(841, 30);
            this.lbHint.TabIndex = 85;
            this.lbHint.Text = "Подсказка о количестве столбцов в буфере обмена или файле Excel";
            this.lbHint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colState
            // 
            this.colState.FillWeight = 50F;
            this.colState.HeaderText = "Статус загрузки";
            this.colState.MinimumWidth = 6;
            this.colState.Name = "colState";
            this.colState.ReadOnly = true;
            // 
            // indexDataGridViewTextBoxColumn
            // 
            this.indexDataGridViewTextBoxColumn.DataPropertyName = "Index";
            this.indexDataGridViewTextBoxColumn.FillWeight = 50F;
            this.indexDataGridViewTextBoxColumn.HeaderText = "Индекс раздела";
            this.indexDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.indexDataGridViewTextBoxColumn.Name = "indexDataGridViewTextBoxColumn";
            this.indexDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Наименование раздела";
            this.nameDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // departNameDataGridViewTextBoxColumn
            // 
            this.departNameDataGridViewTextBoxColumn.DataPropertyName = "DepartName";
            this.departNameDataGridViewTextBoxColumn.HeaderText = "Подразделение";
            this.departNameDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.departNameDataGridViewTextBoxColumn.Name = "departNameDataGridViewTextBoxColumn";
            this.departNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // colNote
            // 
            this.colNote.HeaderText = "Примечание";
            this.colNote.MinimumWidth = 6;
            this.colNote.Name = "colNote";
            this.colNote.ReadOnly = true;
            // 
            // ImportOptsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 553);
            this.Controls.Add(this.dgvClipboard);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbHint);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "ImportOptsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Параметры загрузки из буфера строк номенклатуры дел";
            this.Load += new System.EventHandler(this.ImportOptsForm_Load);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvClipboard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsNomenClipboard)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.DataGridView dgvClipboard;
        private System.Windows.Forms.BindingSource bsNomenClipboard;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblDataTitle;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbSender;
        private System.Windows.Forms.Button btnSelectOrg;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblRowCount;
        private System.Windows.Forms.Label lbHint;
        private System.Windows.Forms.ToolTip toolTipForButton;
        private System.Windows.Forms.Button buttonAppendDeps;
        private System.Windows.Forms.Button buttonChangeDepName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colState;
        private System.Windows.Forms.DataGridViewTextBoxColumn indexDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn departNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNote;
    }
}
