namespace QuasaNex.Forms.UserControls
{
    partial class DocumentBand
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.dataGridViewBand = new System.Windows.Forms.DataGridView();
            this.ColumnFlowType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDepartment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDocNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRoute = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFinishFlow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLoadDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLastUpdate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExistInnerText = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnIsArchive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnDateTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonColumnReorder = new System.Windows.Forms.Button();
            this.buttonColumnSortNull = new System.Windows.Forms.Button();
            this.buttonColumnWidthDefault = new System.Windows.Forms.Button();
            this.buttonColumn = new System.Windows.Forms.Button();
            this.lbTitle = new System.Windows.Forms.Label();
            this.toolTipColumn = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBand)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCount});
            this.statusStrip1.Location = new System.Drawing.Point(3, 448);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(758, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelCount
            // 
            this.toolStripStatusLabelCount.Name = "toolStripStatusLabelCount";
            this.toolStripStatusLabelCount.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Location = new System.Drawing.Point(3, 23);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(758, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // dataGridViewBand
            // 
            this.dataGridViewBand.AllowUserToAddRows = false;
            this.dataGridViewBand.AllowUserToDeleteRows = false;
            this.dataGridViewBand.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewBand.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewBand.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewBand.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewBand.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewBand.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewBand.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnFlowType,
            this.Column6,
            this.Column2,
            this.colDepartment,
            this.Column3,
            this.ColumnDocNum,
            this.Column4,
            this.ColumnRoute,
            this.Column7,
            this.ColumnFinishFlow,
            this.ColumnLoadDate,
            this.ColumnLastUpdate,
            this.CommentColumn,
            this.ExistInnerText,
            this.ColumnIsArchive,
            this.ColumnDateTo});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewBand.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewBand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewBand.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewBand.Location = new System.Drawing.Point(3, 23);
            this.dataGridViewBand.Name = "dataGridViewBand";
            this.dataGridViewBand.ReadOnly = true;
            this.dataGridViewBand.RowHeadersWidth = 51;
            this.dataGridViewBand.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBand.Size = new System.Drawing.Size(758, 425);
            this.dataGridViewBand.TabIndex = 2;
            this.dataGridViewBand.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dataGridViewBand_CellContextMenuStripNeeded);
            this.dataGridViewBand.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewBand_CellDoubleClick);
            this.dataGridViewBand.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewBand_CellFormatting);
            this.dataGridViewBand.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewBand_CellMouseDown);
            this.dataGridViewBand.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewBand_CellPainting_1);
            this.dataGridViewBand.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridViewBand_CellToolTipTextNeeded);
            this.dataGridViewBand.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewBand_ColumnDisplayIndexChanged);
            this.dataGridViewBand.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewBand_ColumnHeaderMouseClick);
            this.dataGridViewBand.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewBand_ColumnWidthChanged);
            this.dataGridViewBand.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridViewBand_RowPostPaint);
            this.dataGridViewBand.SelectionChanged += new System.EventHandler(this.dataGridViewBand_SelectionChanged);
            this.dataGridViewBand.Sorted += new System.EventHandler(this.dataGridViewBand_Sorted);
            this.dataGridViewBand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewBand_KeyDown);
            // 
            // ColumnFlowType
            // 
            this.ColumnFlowType.DataPropertyName = "FlowTypeValue";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnFlowType.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnFlowType.HeaderText = "Источник документа";
            this.ColumnFlowType.MinimumWidth = 6;
            this.ColumnFlowType.Name = "ColumnFlowType";
            this.ColumnFlowType.ReadOnly = true;
            this.ColumnFlowType.Width = 140;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "DocName";
            this.Column6.HeaderText = "Наименование документа";
            this.Column6.MinimumWidth = 6;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 300;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "OrgName";
            this.Column2.HeaderText = "Организация";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 200;
            // 
            // colDepartment
            // 
            this.colDepartment.DataPropertyName = "DepartmentName";
            this.colDepartment.FillWeight = 200F;
            this.colDepartment.HeaderText = "Подразделение";
            this.colDepartment.MinimumWidth = 6;
            this.colDepartment.Name = "colDepartment";
            this.colDepartment.ReadOnly = true;
            this.colDepartment.Width = 200;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "CounterName";
            this.Column3.HeaderText = "Контрагент";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 200;
            // 
            // ColumnDocNum
            // 
            this.ColumnDocNum.DataPropertyName = "DocNumber";
            this.ColumnDocNum.HeaderText = "Номер документа";
            this.ColumnDocNum.Name = "ColumnDocNum";
            this.ColumnDocNum.ReadOnly = true;
            this.ColumnDocNum.Width = 120;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "DocDate";
            dataGridViewCellStyle5.Format = "d";
            dataGridViewCellStyle5.NullValue = null;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column4.HeaderText = "Дата документа";
            this.Column4.MinimumWidth = 6;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 125;
            // 
            // ColumnRoute
            // 
            this.ColumnRoute.DataPropertyName = "Direction";
            this.ColumnRoute.HeaderText = "Входящие/ Исходящие/ Внутренние";
            this.ColumnRoute.MinimumWidth = 6;
            this.ColumnRoute.Name = "ColumnRoute";
            this.ColumnRoute.ReadOnly = true;
            this.ColumnRoute.Width = 125;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "SendDate";
            this.Column7.HeaderText = "Дата отправки/получения";
            this.Column7.MinimumWidth = 6;
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Width = 140;
            // 
            // ColumnFinishFlow
            // 
            this.ColumnFinishFlow.DataPropertyName = "FiinishFlowDate";
            this.ColumnFinishFlow.HeaderText = "Дата подписания и завершения документооборота";
            this.ColumnFinishFlow.MinimumWidth = 6;
            this.ColumnFinishFlow.Name = "ColumnFinishFlow";
            this.ColumnFinishFlow.ReadOnly = true;
            this.ColumnFinishFlow.Width = 140;
            // 
            // ColumnLoadDate
            // 
            this.ColumnLoadDate.DataPropertyName = "LoadDate";
            this.ColumnLoadDate.HeaderText = "Дата загрузки";
            this.ColumnLoadDate.MinimumWidth = 6;
            this.ColumnLoadDate.Name = "ColumnLoadDate";
            this.ColumnLoadDate.ReadOnly = true;
            this.ColumnLoadDate.Width = 125;
            // 
            // ColumnLastUpdate
            // 
            this.ColumnLastUpdate.DataPropertyName = "LastUpdateTime";
            this.ColumnLastUpdate.HeaderText = "Дата последнего обновления";
            this.ColumnLastUpdate.MinimumWidth = 6;
            this.ColumnLastUpdate.Name = "ColumnLastUpdate";
            this.ColumnLastUpdate.ReadOnly = true;
            this.ColumnLastUpdate.Width = 125;
            // 
            // CommentColumn
            // 
            this.CommentColumn.DataPropertyName = "Comment";
            this.CommentColumn.HeaderText = "Комментарий";
            this.CommentColumn.Name = "CommentColumn";
            this.CommentColumn.ReadOnly = true;
            this.CommentColumn.Width = 150;
            // 
            // ExistInnerText
            // 
            this.ExistInnerText.DataPropertyName = "ExistInnerText";
            this.ExistInnerText.HeaderText = "Наличие текстового содержимого";
            this.ExistInnerText.MinimumWidth = 6;
            this.ExistInnerText.Name = "ExistInnerText";
            this.ExistInnerText.ReadOnly = true;
            this.ExistInnerText.Visible = false;
            this.ExistInnerText.Width = 125;
            // 
            // ColumnIsArchive
            // 
            this.ColumnIsArchive.DataPropertyName = "IsArchive";
            this.ColumnIsArchive.HeaderText = "Отмечен «как удалённый»";
            this.ColumnIsArchive.MinimumWidth = 6;
            this.ColumnIsArchive.Name = "ColumnIsArchive";
            this.ColumnIsArchive.ReadOnly = true;
            this.ColumnIsArchive.Visible = false;
            this.ColumnIsArchive.Width = 80;
            // 
            // ColumnDateTo
            // 
            this.ColumnDateTo.DataPropertyName = "DateToCertificate";
            this.ColumnDateTo.HeaderText = "Срок действительности эл.подписей";
            this.ColumnDateTo.MinimumWidth = 6;
            this.ColumnDateTo.Name = "ColumnDateTo";
            this.ColumnDateTo.ReadOnly = true;
            this.ColumnDateTo.Width = 110;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.buttonColumnReorder);
            this.panel1.Controls.Add(this.buttonColumnSortNull);
            this.panel1.Controls.Add(this.buttonColumnWidthDefault);
            this.panel1.Controls.Add(this.buttonColumn);
            this.panel1.Controls.Add(this.lbTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.MinimumSize = new System.Drawing.Size(0, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(758, 20);
            this.panel1.TabIndex = 3;
            // 
            // buttonColumnReorder
            // 
            this.buttonColumnReorder.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumnReorder.Image = global::QuasaNex.Properties.Resources.Reorder_16x16;
            this.buttonColumnReorder.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonColumnReorder.Location = new System.Drawing.Point(638, 0);
            this.buttonColumnReorder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonColumnReorder.Name = "buttonColumnReorder";
            this.buttonColumnReorder.Size = new System.Drawing.Size(30, 20);
            this.buttonColumnReorder.TabIndex = 4;
            this.buttonColumnReorder.UseVisualStyleBackColor = true;
            this.buttonColumnReorder.Click += new System.EventHandler(this.buttonReorderColumn_Click);
            // 
            // buttonColumnSortNull
            // 
            this.buttonColumnSortNull.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumnSortNull.Image = global::QuasaNex.Properties.Resources.Delete16x16;
            this.buttonColumnSortNull.Location = new System.Drawing.Point(668, 0);
            this.buttonColumnSortNull.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonColumnSortNull.Name = "buttonColumnSortNull";
            this.buttonColumnSortNull.Size = new System.Drawing.Size(30, 20);
            this.buttonColumnSortNull.TabIndex = 3;
            this.buttonColumnSortNull.UseVisualStyleBackColor = true;
            this.buttonColumnSortNull.Click += new System.EventHandler(this.buttonColumnSortNull_Click);
            // 
            // buttonColumnWidthDefault
            // 
            this.buttonColumnWidthDefault.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumnWidthDefault.Image = global::QuasaNex.Properties.Resources.Column_building_pillar16x16;
            this.buttonColumnWidthDefault.Location = new System.Drawing.Point(698, 0);
            this.buttonColumnWidthDefault.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.buttonColumnWidthDefault.Name = "buttonColumnWidthDefault";
            this.buttonColumnWidthDefault.Size = new System.Drawing.Size(30, 20);
            this.buttonColumnWidthDefault.TabIndex = 2;
            this.buttonColumnWidthDefault.Text = "‹ ›";
            this.buttonColumnWidthDefault.UseVisualStyleBackColor = true;
            this.buttonColumnWidthDefault.Click += new System.EventHandler(this.buttonColumnDefault_Click);
            // 
            // buttonColumn
            // 
            this.buttonColumn.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonColumn.Image = global::QuasaNex.Properties.Resources.Column_building_pillar16x16;
            this.buttonColumn.Location = new System.Drawing.Point(728, 0);
            this.buttonColumn.Name = "buttonColumn";
            this.buttonColumn.Size = new System.Drawing.Size(30, 20);
            this.buttonColumn.TabIndex = 1;
            this.buttonColumn.UseVisualStyleBackColor = true;
            this.buttonColumn.Click += new System.EventHandler(this.buttonColumn_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.AutoSize = true;
            this.lbTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbTitle.Location = new System.Drawing.Point(3, 3);
            this.lbTitle.MaximumSize = new System.Drawing.Size(600, 0);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(40, 15);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "label1";
            // 
            // DocumentBand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewBand);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "DocumentBand";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(764, 473);
            this.Load += new System.EventHandler(this.DocumentBand_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBand)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCount;
        public System.Windows.Forms.Label lbTitle;
        public System.Windows.Forms.Button buttonColumn;
        public System.Windows.Forms.Button buttonColumnWidthDefault;
        public System.Windows.Forms.Button buttonColumnSortNull;
        public System.Windows.Forms.Button buttonColumnReorder;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnFlowType;
        public System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        public System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        public System.Windows.Forms.DataGridViewTextBoxColumn colDepartment;
        public System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnDocNum;
        public System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnRoute;
        public System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnFinishFlow;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnLoadDate;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnLastUpdate;
        public System.Windows.Forms.DataGridViewTextBoxColumn CommentColumn;
        public System.Windows.Forms.DataGridViewCheckBoxColumn ExistInnerText;
        public System.Windows.Forms.DataGridViewCheckBoxColumn ColumnIsArchive;
        public System.Windows.Forms.DataGridViewTextBoxColumn ColumnDateTo;
        public System.Windows.Forms.DataGridView dataGridViewBand;
        public System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.ToolTip toolTipColumn;
        public System.Windows.Forms.Panel panel1;
    }
}
