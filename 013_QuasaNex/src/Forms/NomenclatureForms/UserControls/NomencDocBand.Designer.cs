using QuasaNex.Core;
using System.Windows.Forms;

namespace QuasaNex.Forms.NomenclatureForms.UserControls {
	partial class NomencDocBand {
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridViewDocument = new System.Windows.Forms.DataGridView();
			this.mediaContentTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnDocNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DocDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnCounter = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnLastModi = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DocStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IsExistInnerText = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnIsArchive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelDocCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.panelMidel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonSelect = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocument)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.panelMidel.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewDocument
			// 
			this.dataGridViewDocument.AllowUserToAddRows = false;
			this.dataGridViewDocument.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.dataGridViewDocument.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewDocument.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridViewDocument.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dataGridViewDocument.BorderStyle = System.Windows.Forms.BorderStyle.None;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewDocument.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewDocument.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewDocument.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mediaContentTypeDataGridViewTextBoxColumn,
            this.Column1,
            this.Column4,
            this.ColumnDocNum,
            this.DocDate,
            this.ColumnCounter,
            this.ColumnLastModi,
            this.DocStatus,
            this.Column3,
            this.IsExistInnerText,
            this.ColumnIsArchive});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewDocument.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewDocument.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewDocument.Location = new System.Drawing.Point(0, 36);
			this.dataGridViewDocument.Name = "dataGridViewDocument";
			this.dataGridViewDocument.ReadOnly = true;
			this.dataGridViewDocument.RowHeadersWidth = 25;
			this.dataGridViewDocument.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewDocument.ShowEditingIcon = false;
			this.dataGridViewDocument.Size = new System.Drawing.Size(721, 340);
			this.dataGridViewDocument.TabIndex = 1;
			this.dataGridViewDocument.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dataGridViewFiles_CellContextMenuStripNeeded);
			this.dataGridViewDocument.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDocument_CellDoubleClick);
			this.dataGridViewDocument.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewFiles_CellFormatting);
			this.dataGridViewDocument.SelectionChanged += new System.EventHandler(this.dataGridViewDocument_SelectionChanged);
			// 
			// mediaContentTypeDataGridViewTextBoxColumn
			// 
			this.mediaContentTypeDataGridViewTextBoxColumn.DataPropertyName = "KindName";
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.mediaContentTypeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.mediaContentTypeDataGridViewTextBoxColumn.HeaderText = "Источник документа";
			this.mediaContentTypeDataGridViewTextBoxColumn.MinimumWidth = 30;
			this.mediaContentTypeDataGridViewTextBoxColumn.Name = "mediaContentTypeDataGridViewTextBoxColumn";
			this.mediaContentTypeDataGridViewTextBoxColumn.ReadOnly = true;
			this.mediaContentTypeDataGridViewTextBoxColumn.Width = 120;
			// 
			// Column1
			// 
			this.Column1.DataPropertyName = "DocName";
			this.Column1.HeaderText = "Наименование документа";
			this.Column1.MinimumWidth = 6;
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.Width = 350;
			// 
			// Column4
			// 
			this.Column4.DataPropertyName = "OrganizationName";
			this.Column4.HeaderText = "Организация";
			this.Column4.MinimumWidth = 6;
			this.Column4.Name = "Column4";
			this.Column4.ReadOnly = true;
			this.Column4.Visible = false;
			this.Column4.Width = 200;
			// 
			// ColumnDocNum
			// 
			this.ColumnDocNum.DataPropertyName = "DocNumber";
			this.ColumnDocNum.HeaderText = "Номер документа";
			this.ColumnDocNum.MinimumWidth = 6;
			this.ColumnDocNum.Name = "ColumnDocNum";
			this.ColumnDocNum.ReadOnly = true;
			this.ColumnDocNum.Width = 120;
			// 
			// DocDate
			// 
			this.DocDate.DataPropertyName = "DocDate";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DocDate.DefaultCellStyle = dataGridViewCellStyle5;
			this.DocDate.HeaderText = "Дата документа";
			this.DocDate.MinimumWidth = 6;
			this.DocDate.Name = "DocDate";
			this.DocDate.ReadOnly = true;
			this.DocDate.Width = 130;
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
			// ColumnLastModi
			// 
			this.ColumnLastModi.DataPropertyName = "FlowFinishDate";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnLastModi.DefaultCellStyle = dataGridViewCellStyle6;
			this.ColumnLastModi.HeaderText = "Дата подписания и завершения документооборота";
			this.ColumnLastModi.MinimumWidth = 6;
			this.ColumnLastModi.Name = "ColumnLastModi";
			this.ColumnLastModi.ReadOnly = true;
			this.ColumnLastModi.Visible = false;
			this.ColumnLastModi.Width = 130;
			// 
			// DocStatus
			// 
			this.DocStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DocStatus.DataPropertyName = "Remark";
			this.DocStatus.HeaderText = "Статус";
			this.DocStatus.MinimumWidth = 6;
			this.DocStatus.Name = "DocStatus";
			this.DocStatus.ReadOnly = true;
			// 
			// Column3
			// 
			this.Column3.DataPropertyName = "Direction";
			this.Column3.HeaderText = "Входящие/ Исходящие/ Внутренние";
			this.Column3.MinimumWidth = 6;
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			this.Column3.Visible = false;
			this.Column3.Width = 125;
			// 
			// IsExistInnerText
			// 
			this.IsExistInnerText.DataPropertyName = "IsExistInnerText";
			this.IsExistInnerText.HeaderText = "Текстовое содержимое";
			this.IsExistInnerText.MinimumWidth = 6;
			this.IsExistInnerText.Name = "IsExistInnerText";
			this.IsExistInnerText.ReadOnly = true;
			this.IsExistInnerText.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.IsExistInnerText.Visible = false;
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
			// statusStrip1
			// 
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDocCount});
			this.statusStrip1.Location = new System.Drawing.Point(0, 376);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(721, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabelDocCount
			// 
			this.toolStripStatusLabelDocCount.Name = "toolStripStatusLabelDocCount";
			this.toolStripStatusLabelDocCount.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabelDocCount.Text = "toolStripStatusLabel1";
			// 
			// panelMidel
			// 
			this.panelMidel.Controls.Add(this.label1);
			this.panelMidel.Controls.Add(this.buttonSelect);
			this.panelMidel.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelMidel.Location = new System.Drawing.Point(0, 0);
			this.panelMidel.Name = "panelMidel";
			this.panelMidel.Size = new System.Drawing.Size(721, 36);
			this.panelMidel.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(273, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Выберите один или несколько документов в списке";
			// 
			// buttonSelect
			// 
			this.buttonSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSelect.Location = new System.Drawing.Point(643, 6);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new System.Drawing.Size(75, 23);
			this.buttonSelect.TabIndex = 0;
			this.buttonSelect.Text = "Выбрать";
			this.buttonSelect.UseVisualStyleBackColor = true;
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			// 
			// NomencDocBand
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridViewDocument);
			this.Controls.Add(this.panelMidel);
			this.Controls.Add(this.statusStrip1);
			this.Name = "NomencDocBand";
			this.Size = new System.Drawing.Size(721, 398);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewDocument)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panelMidel.ResumeLayout(false);
			this.panelMidel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private DataGridView dataGridViewDocument;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel toolStripStatusLabelDocCount;
		private Panel panelMidel;
		private Button buttonSelect;
		private DataGridViewTextBoxColumn mediaContentTypeDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column4;
		private DataGridViewTextBoxColumn ColumnDocNum;
		private DataGridViewTextBoxColumn DocDate;
		private DataGridViewTextBoxColumn ColumnCounter;
		private DataGridViewTextBoxColumn ColumnLastModi;
		private DataGridViewTextBoxColumn DocStatus;
		private DataGridViewTextBoxColumn Column3;
		private DataGridViewCheckBoxColumn IsExistInnerText;
		private DataGridViewCheckBoxColumn ColumnIsArchive;
		private Label label1;
	}
}
