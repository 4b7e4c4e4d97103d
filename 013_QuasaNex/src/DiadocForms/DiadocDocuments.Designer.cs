namespace QuasaNex.DiadocForms
{
    partial class DiadocDocument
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocDocument));
            this.dataGridViewDiadoc = new System.Windows.Forms.DataGridView();
            this.bindingSourceDiadoc = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripFns = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonInsert = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpload = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDirection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFolder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOrg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCounty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLoadDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDiadoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDiadoc)).BeginInit();
            this.toolStripFns.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewDiadoc
            // 
            this.dataGridViewDiadoc.AllowUserToAddRows = false;
            this.dataGridViewDiadoc.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewDiadoc.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewDiadoc.AutoGenerateColumns = false;
            this.dataGridViewDiadoc.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDiadoc.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDiadoc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDiadoc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnType,
            this.ColumnDirection,
            this.ColumnFolder,
            this.ColumnNumber,
            this.ColumnDate,
            this.Column1,
            this.ColumnOrg,
            this.ColumnCounty,
            this.ColumnLoadDate,
            this.ColumnFiles,
            this.ColumnFileName});
            this.dataGridViewDiadoc.DataSource = this.bindingSourceDiadoc;
            this.dataGridViewDiadoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDiadoc.Location = new System.Drawing.Point(0, 54);
            this.dataGridViewDiadoc.Name = "dataGridViewDiadoc";
            this.dataGridViewDiadoc.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDiadoc.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewDiadoc.RowHeadersWidth = 20;
            this.dataGridViewDiadoc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDiadoc.ShowEditingIcon = false;
            this.dataGridViewDiadoc.Size = new System.Drawing.Size(926, 414);
            this.dataGridViewDiadoc.TabIndex = 1;
            this.dataGridViewDiadoc.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDiadoc_CellContentDoubleClick);
            this.dataGridViewDiadoc.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDiadoc_CellDoubleClick);
            // 
            // bindingSourceDiadoc
            // 
            this.bindingSourceDiadoc.DataSourceChanged += new System.EventHandler(this.bindingSourceDiadoc_DataSourceChanged);
            // 
            // toolStripFns
            // 
            this.toolStripFns.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonInsert,
            this.toolStripButtonUpload,
            this.toolStripButtonRemove});
            this.toolStripFns.Location = new System.Drawing.Point(0, 0);
            this.toolStripFns.Name = "toolStripFns";
            this.toolStripFns.Size = new System.Drawing.Size(926, 54);
            this.toolStripFns.Stretch = true;
            this.toolStripFns.TabIndex = 2;
            this.toolStripFns.Text = "toolStrip1";
            // 
            // toolStripButtonInsert
            // 
            this.toolStripButtonInsert.Image = global::QuasaNex.Properties.Resources.LoadFrom_32x32;
            this.toolStripButtonInsert.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripButtonInsert.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInsert.Name = "toolStripButtonInsert";
            this.toolStripButtonInsert.Size = new System.Drawing.Size(108, 51);
            this.toolStripButtonInsert.Text = "Загрузить с диска";
            this.toolStripButtonInsert.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButtonInsert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonInsert.ToolTipText = "Загрузить документы в хранилище данных";
            this.toolStripButtonInsert.Visible = false;
            this.toolStripButtonInsert.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // toolStripButtonUpload
            // 
            this.toolStripButtonUpload.Image = global::QuasaNex.Properties.Resources.SaveTo_32x32;
            this.toolStripButtonUpload.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripButtonUpload.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUpload.Name = "toolStripButtonUpload";
            this.toolStripButtonUpload.Size = new System.Drawing.Size(112, 51);
            this.toolStripButtonUpload.Text = "Выгрузить на диск";
            this.toolStripButtonUpload.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButtonUpload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonUpload.ToolTipText = "Выгрузить файлы документа на диск";
            this.toolStripButtonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.Image = global::QuasaNex.Properties.Resources.Delete_32x32;
            this.toolStripButtonRemove.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripButtonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(55, 51);
            this.toolStripButtonRemove.Text = "Удалить";
            this.toolStripButtonRemove.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRemove.ToolTipText = "Удаление файлов документа из хранилища данных";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCount});
            this.statusStrip1.Location = new System.Drawing.Point(0, 468);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(926, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelCount
            // 
            this.toolStripStatusLabelCount.Name = "toolStripStatusLabelCount";
            this.toolStripStatusLabelCount.Size = new System.Drawing.Size(0, 17);
            // 
            // ColumnType
            // 
            this.ColumnType.DataPropertyName = "Type";
            this.ColumnType.HeaderText = "Тип документооборота";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            this.ColumnType.Width = 120;
            // 
            // ColumnDirection
            // 
            this.ColumnDirection.DataPropertyName = "DirectionRus";
            this.ColumnDirection.HeaderText = "Маршрут";
            this.ColumnDirection.Name = "ColumnDirection";
            this.ColumnDirection.ReadOnly = true;
            // 
            // ColumnFolder
            // 
            this.ColumnFolder.DataPropertyName = "FolderShort";
            this.ColumnFolder.HeaderText = "Документ";
            this.ColumnFolder.Name = "ColumnFolder";
            this.ColumnFolder.ReadOnly = true;
            this.ColumnFolder.Width = 150;
            // 
            // ColumnNumber
            // 
            this.ColumnNumber.DataPropertyName = "DocumentNumber";
            this.ColumnNumber.HeaderText = "Номер документа";
            this.ColumnNumber.Name = "ColumnNumber";
            this.ColumnNumber.ReadOnly = true;
            // 
            // ColumnDate
            // 
            this.ColumnDate.DataPropertyName = "DocumentDate";
            dataGridViewCellStyle4.Format = "d";
            dataGridViewCellStyle4.NullValue = null;
            this.ColumnDate.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnDate.HeaderText = "Дата документа";
            this.ColumnDate.Name = "ColumnDate";
            this.ColumnDate.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "DocumentSendDate";
            this.Column1.HeaderText = "Дата отправки";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // ColumnOrg
            // 
            this.ColumnOrg.DataPropertyName = "Organization";
            this.ColumnOrg.HeaderText = "Организация";
            this.ColumnOrg.Name = "ColumnOrg";
            this.ColumnOrg.ReadOnly = true;
            this.ColumnOrg.Width = 150;
            // 
            // ColumnCounty
            // 
            this.ColumnCounty.DataPropertyName = "CounterAgent";
            this.ColumnCounty.FillWeight = 150F;
            this.ColumnCounty.HeaderText = "Контрагент";
            this.ColumnCounty.Name = "ColumnCounty";
            this.ColumnCounty.ReadOnly = true;
            this.ColumnCounty.Width = 150;
            // 
            // ColumnLoadDate
            // 
            this.ColumnLoadDate.DataPropertyName = "LoadDate";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnLoadDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnLoadDate.HeaderText = "Дата загрузки в БД";
            this.ColumnLoadDate.Name = "ColumnLoadDate";
            this.ColumnLoadDate.ReadOnly = true;
            // 
            // ColumnFiles
            // 
            this.ColumnFiles.DataPropertyName = "FileCount";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnFiles.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnFiles.HeaderText = "Количество файлов";
            this.ColumnFiles.Name = "ColumnFiles";
            this.ColumnFiles.ReadOnly = true;
            this.ColumnFiles.Width = 80;
            // 
            // ColumnFileName
            // 
            this.ColumnFileName.DataPropertyName = "FileName";
            this.ColumnFileName.FillWeight = 200F;
            this.ColumnFileName.HeaderText = "Имя файла документа";
            this.ColumnFileName.Name = "ColumnFileName";
            this.ColumnFileName.ReadOnly = true;
            // 
            // DiadocDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 490);
            this.Controls.Add(this.dataGridViewDiadoc);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStripFns);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DiadocDocument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Документы системы Диадок";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDiadoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDiadoc)).EndInit();
            this.toolStripFns.ResumeLayout(false);
            this.toolStripFns.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewDiadoc;
        private System.Windows.Forms.BindingSource bindingSourceDiadoc;
        private System.Windows.Forms.ToolStrip toolStripFns;
        private System.Windows.Forms.ToolStripButton toolStripButtonInsert;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpload;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDirection;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFolder;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOrg;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCounty;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLoadDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFileName;
    }
}
