namespace QuasaNex.Forms.RichmentWatchman
{
    partial class RichmentWatchmanForm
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
            System.Windows.Forms.DataGridViewCellStyle alternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelControl = new System.Windows.Forms.Panel();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.labelInfo = new System.Windows.Forms.Label();
            this.buttonEnrich = new System.Windows.Forms.Button();
            this.panelGrid = new System.Windows.Forms.Panel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnEdo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDoc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.notifyIconWatcherMan = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolTipRich = new System.Windows.Forms.ToolTip(this.components);
            this.panelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.numericUpDownInterval);
            this.panelControl.Controls.Add(this.label2);
            this.panelControl.Controls.Add(this.buttonRefresh);
            this.panelControl.Controls.Add(this.labelInfo);
            this.panelControl.Controls.Add(this.buttonEnrich);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(838, 132);
            this.panelControl.TabIndex = 0;
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.Location = new System.Drawing.Point(230, 46);
            this.numericUpDownInterval.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(55, 20);
            this.numericUpDownInterval.TabIndex = 4;
            this.numericUpDownInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(215, 30);
            this.label2.TabIndex = 3;
            this.label2.Text = "Интервал показа срока действия подписи документа от текущей даты";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Location = new System.Drawing.Point(734, 12);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(91, 23);
            this.buttonRefresh.TabIndex = 2;
            this.buttonRefresh.Text = "Обновить";
            this.toolTipRich.SetToolTip(this.buttonRefresh, "Обновить список документов");
            this.buttonRefresh.UseVisualStyleBackColor = true;
            // 
            // labelInfo
            // 
            this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInfo.BackColor = System.Drawing.SystemColors.Info;
            this.labelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelInfo.Location = new System.Drawing.Point(9, 12);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(719, 23);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "labelInfo";
            // 
            // buttonEnrich
            // 
            this.buttonEnrich.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEnrich.BackColor = System.Drawing.Color.Moccasin;
            this.buttonEnrich.Location = new System.Drawing.Point(735, 46);
            this.buttonEnrich.Name = "buttonEnrich";
            this.buttonEnrich.Size = new System.Drawing.Size(91, 48);
            this.buttonEnrich.TabIndex = 0;
            this.buttonEnrich.Text = "Отправить";
            this.toolTipRich.SetToolTip(this.buttonEnrich, "Отправить выбранные документы в КриптоПро Архив");
            this.buttonEnrich.UseVisualStyleBackColor = false;
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.dataGridView);
            this.panelGrid.Controls.Add(this.statusStrip1);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 132);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new System.Drawing.Size(838, 335);
            this.panelGrid.TabIndex = 1;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            alternatingRowStyle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheck,
            this.ColumnEdo,
            this.ColumnDoc});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersWidth = 25;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.Size = new System.Drawing.Size(838, 313);
            this.dataGridView.TabIndex = 2;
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
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 313);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(838, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // notifyIconWatcherMan
            // 
            this.notifyIconWatcherMan.Text = "Документы для КриптоПро Архив";
            this.notifyIconWatcherMan.Visible = true;
            // 
            // RichmentWatchmanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(838, 467);
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.panelControl);
            this.Name = "RichmentWatchmanForm";
            this.ShowIcon = false;
            this.Text = "Отслеживание документов для отправки в КриптоПро Архив";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RichmentWatchmanForm_FormClosing);
            this.Shown += new System.EventHandler(this.RichmentWatchmanForm_Shown);
            this.panelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            this.panelGrid.ResumeLayout(false);
            this.panelGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelGrid;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.NotifyIcon notifyIconWatcherMan;
        private System.Windows.Forms.Button buttonEnrich;
        private System.Windows.Forms.ToolTip toolTipRich;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEdo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDoc;
    }
}
