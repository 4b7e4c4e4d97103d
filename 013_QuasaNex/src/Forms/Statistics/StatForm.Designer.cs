namespace QuasaNex.Forms.Statistics
{
    partial class StatForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatForm));
            this.tbSender = new System.Windows.Forms.TextBox();
            this.btnSelectOrg = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gbSourceOfDate = new System.Windows.Forms.GroupBox();
            this.rbDocDate = new System.Windows.Forms.RadioButton();
            this.rbSendReceiveDate = new System.Windows.Forms.RadioButton();
            this.EndDateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.BeginDateDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.IncludeSbisCheckBox = new System.Windows.Forms.CheckBox();
            this.IncludeFileCheckBox = new System.Windows.Forms.CheckBox();
            this.IncludeDiadocCheckBox = new System.Windows.Forms.CheckBox();
            this.btnCreateReport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbSourceOfDate.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSender
            // 
            this.tbSender.Location = new System.Drawing.Point(6, 25);
            this.tbSender.Name = "tbSender";
            this.tbSender.ReadOnly = true;
            this.tbSender.Size = new System.Drawing.Size(323, 20);
            this.tbSender.TabIndex = 9;
            this.tbSender.TabStop = false;
            // 
            // btnSelectOrg
            // 
            this.btnSelectOrg.Location = new System.Drawing.Point(335, 25);
            this.btnSelectOrg.Name = "btnSelectOrg";
            this.btnSelectOrg.Size = new System.Drawing.Size(27, 21);
            this.btnSelectOrg.TabIndex = 0;
            this.btnSelectOrg.Text = "...";
            this.btnSelectOrg.UseVisualStyleBackColor = true;
            this.btnSelectOrg.Click += new System.EventHandler(this.btnSelectOrg_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Выберите организацию:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CloseBtn);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.tbSender);
            this.panel1.Controls.Add(this.btnCreateReport);
            this.panel1.Controls.Add(this.btnSelectOrg);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(369, 297);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseBtn.Image = global::QuasaNex.Properties.Resources.Close_16x16;
            this.CloseBtn.Location = new System.Drawing.Point(261, 260);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(100, 25);
            this.CloseBtn.TabIndex = 4;
            this.CloseBtn.Text = "Закрыть";
            this.CloseBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CloseBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gbSourceOfDate);
            this.groupBox2.Controls.Add(this.EndDateDateTimePicker);
            this.groupBox2.Controls.Add(this.BeginDateDateTimePicker);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Location = new System.Drawing.Point(6, 156);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(356, 93);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Период формирования отчета:";
            // 
            // gbSourceOfDate
            // 
            this.gbSourceOfDate.Controls.Add(this.rbDocDate);
            this.gbSourceOfDate.Controls.Add(this.rbSendReceiveDate);
            this.gbSourceOfDate.Location = new System.Drawing.Point(13, 45);
            this.gbSourceOfDate.Name = "gbSourceOfDate";
            this.gbSourceOfDate.Padding = new System.Windows.Forms.Padding(0);
            this.gbSourceOfDate.Size = new System.Drawing.Size(337, 38);
            this.gbSourceOfDate.TabIndex = 29;
            this.gbSourceOfDate.TabStop = false;
            // 
            // rbDocDate
            // 
            this.rbDocDate.AutoSize = true;
            this.rbDocDate.Checked = true;
            this.rbDocDate.Location = new System.Drawing.Point(6, 13);
            this.rbDocDate.Name = "rbDocDate";
            this.rbDocDate.Size = new System.Drawing.Size(120, 17);
            this.rbDocDate.TabIndex = 1;
            this.rbDocDate.TabStop = true;
            this.rbDocDate.Text = "по дате документа";
            this.rbDocDate.UseVisualStyleBackColor = true;
            // 
            // rbSendReceiveDate
            // 
            this.rbSendReceiveDate.AutoSize = true;
            this.rbSendReceiveDate.Location = new System.Drawing.Point(164, 13);
            this.rbSendReceiveDate.Name = "rbSendReceiveDate";
            this.rbSendReceiveDate.Size = new System.Drawing.Size(170, 17);
            this.rbSendReceiveDate.TabIndex = 0;
            this.rbSendReceiveDate.Text = "по дате отправки/получения";
            this.rbSendReceiveDate.UseVisualStyleBackColor = true;
            // 
            // EndDateDateTimePicker
            // 
            this.EndDateDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDateDateTimePicker.Location = new System.Drawing.Point(199, 19);
            this.EndDateDateTimePicker.Name = "EndDateDateTimePicker";
            this.EndDateDateTimePicker.Size = new System.Drawing.Size(124, 20);
            this.EndDateDateTimePicker.TabIndex = 1;
            // 
            // BeginDateDateTimePicker
            // 
            this.BeginDateDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.BeginDateDateTimePicker.Location = new System.Drawing.Point(29, 19);
            this.BeginDateDateTimePicker.Name = "BeginDateDateTimePicker";
            this.BeginDateDateTimePicker.Size = new System.Drawing.Size(114, 20);
            this.BeginDateDateTimePicker.TabIndex = 0;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(10, 22);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(13, 13);
            this.label17.TabIndex = 28;
            this.label17.Text = "с";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(174, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(19, 13);
            this.label16.TabIndex = 27;
            this.label16.Text = "по";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.IncludeSbisCheckBox);
            this.groupBox1.Controls.Add(this.IncludeFileCheckBox);
            this.groupBox1.Controls.Add(this.IncludeDiadocCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(6, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(356, 98);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Включить в отчет документы из следущих источников:";
            // 
            // IncludeSbisCheckBox
            // 
            this.IncludeSbisCheckBox.AutoSize = true;
            this.IncludeSbisCheckBox.Checked = true;
            this.IncludeSbisCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeSbisCheckBox.Location = new System.Drawing.Point(13, 70);
            this.IncludeSbisCheckBox.Name = "IncludeSbisCheckBox";
            this.IncludeSbisCheckBox.Size = new System.Drawing.Size(55, 17);
            this.IncludeSbisCheckBox.TabIndex = 2;
            this.IncludeSbisCheckBox.Text = "СБИС (Saby Docs)";
            this.IncludeSbisCheckBox.UseVisualStyleBackColor = true;
            // 
            // IncludeFileCheckBox
            // 
            this.IncludeFileCheckBox.AutoSize = true;
            this.IncludeFileCheckBox.Checked = true;
            this.IncludeFileCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeFileCheckBox.Location = new System.Drawing.Point(13, 47);
            this.IncludeFileCheckBox.Name = "IncludeFileCheckBox";
            this.IncludeFileCheckBox.Size = new System.Drawing.Size(137, 17);
            this.IncludeFileCheckBox.TabIndex = 1;
            this.IncludeFileCheckBox.Text = "Загруженные с диска";
            this.IncludeFileCheckBox.UseVisualStyleBackColor = true;
            // 
            // IncludeDiadocCheckBox
            // 
            this.IncludeDiadocCheckBox.AutoSize = true;
            this.IncludeDiadocCheckBox.Checked = true;
            this.IncludeDiadocCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeDiadocCheckBox.Location = new System.Drawing.Point(13, 24);
            this.IncludeDiadocCheckBox.Name = "IncludeDiadocCheckBox";
            this.IncludeDiadocCheckBox.Size = new System.Drawing.Size(65, 17);
            this.IncludeDiadocCheckBox.TabIndex = 0;
            this.IncludeDiadocCheckBox.Text = "Диадок";
            this.IncludeDiadocCheckBox.UseVisualStyleBackColor = true;
            // 
            // btnCreateReport
            // 
            this.btnCreateReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateReport.Enabled = false;
            this.btnCreateReport.Image = global::QuasaNex.Properties.Resources.Column2_16x16;
            this.btnCreateReport.Location = new System.Drawing.Point(129, 260);
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.Size = new System.Drawing.Size(110, 25);
            this.btnCreateReport.TabIndex = 3;
            this.btnCreateReport.Text = "Сформировать";
            this.btnCreateReport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCreateReport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreateReport.UseVisualStyleBackColor = true;
            this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
            // 
            // StatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(369, 297);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StatForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Статистика";
            this.Load += new System.EventHandler(this.StatForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbSourceOfDate.ResumeLayout(false);
            this.gbSourceOfDate.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCreateReport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbSender;
        private System.Windows.Forms.Button btnSelectOrg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox IncludeFileCheckBox;
        private System.Windows.Forms.CheckBox IncludeDiadocCheckBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DateTimePicker BeginDateDateTimePicker;
        private System.Windows.Forms.DateTimePicker EndDateDateTimePicker;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.CheckBox IncludeSbisCheckBox;
        private System.Windows.Forms.GroupBox gbSourceOfDate;
        private System.Windows.Forms.RadioButton rbDocDate;
        private System.Windows.Forms.RadioButton rbSendReceiveDate;
    }
}
