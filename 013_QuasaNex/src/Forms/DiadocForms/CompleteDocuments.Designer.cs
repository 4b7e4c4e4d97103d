namespace QuasaNex.Forms.DiadocForms
{
	partial class CompleteDocuments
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteDocuments));
			this.panelRecognize = new System.Windows.Forms.Panel();
			this.groupBoxGetDocDate = new System.Windows.Forms.GroupBox();
			this.buttonGetDocDate = new System.Windows.Forms.Button();
			this.labelDocDate = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonRecognize = new System.Windows.Forms.Button();
			this.labelRecognize = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonRun = new System.Windows.Forms.Button();
			this.labelUpddoc = new System.Windows.Forms.Label();
			this.labelInfo = new System.Windows.Forms.Label();
			this.labelComplect = new System.Windows.Forms.Label();
			this.buttonTest = new System.Windows.Forms.Button();
			this.toolTipOwn = new System.Windows.Forms.ToolTip(this.components);
			this.panelRecognize.SuspendLayout();
			this.groupBoxGetDocDate.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRecognize
			// 
			this.panelRecognize.Controls.Add(this.groupBoxGetDocDate);
			this.panelRecognize.Controls.Add(this.groupBox2);
			this.panelRecognize.Controls.Add(this.groupBox1);
			this.panelRecognize.Controls.Add(this.labelInfo);
			this.panelRecognize.Controls.Add(this.labelComplect);
			this.panelRecognize.Controls.Add(this.buttonTest);
			this.panelRecognize.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRecognize.Location = new System.Drawing.Point(0, 0);
			this.panelRecognize.Name = "panelRecognize";
			this.panelRecognize.Size = new System.Drawing.Size(812, 341);
			this.panelRecognize.TabIndex = 4;
			// 
			// groupBoxGetDocDate
			// 
			this.groupBoxGetDocDate.Controls.Add(this.buttonGetDocDate);
			this.groupBoxGetDocDate.Controls.Add(this.labelDocDate);
			this.groupBoxGetDocDate.Location = new System.Drawing.Point(18, 271);
			this.groupBoxGetDocDate.Name = "groupBoxGetDocDate";
			this.groupBoxGetDocDate.Size = new System.Drawing.Size(776, 58);
			this.groupBoxGetDocDate.TabIndex = 11;
			this.groupBoxGetDocDate.TabStop = false;
			this.groupBoxGetDocDate.Visible = false;
			// 
			// buttonGetDocDate
			// 
			this.buttonGetDocDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonGetDocDate.Location = new System.Drawing.Point(662, 12);
			this.buttonGetDocDate.Name = "buttonGetDocDate";
			this.buttonGetDocDate.Size = new System.Drawing.Size(108, 39);
			this.buttonGetDocDate.TabIndex = 8;
			this.buttonGetDocDate.Text = "Заполнить даты документа";
			this.toolTipOwn.SetToolTip(this.buttonGetDocDate, "Проверить и заполнить пустующее значение даты документа у неформализованных документов");
			this.buttonGetDocDate.UseVisualStyleBackColor = false;
			this.buttonGetDocDate.Click += new System.EventHandler(this.buttonGetDocDate_Click);
			// 
			// labelDocDate
			// 
			this.labelDocDate.Location = new System.Drawing.Point(6, 25);
			this.labelDocDate.Name = "labelDocDate";
			this.labelDocDate.Size = new System.Drawing.Size(650, 30);
			this.labelDocDate.TabIndex = 7;
			this.labelDocDate.Text = "labelInitInfo";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonRecognize);
			this.groupBox2.Controls.Add(this.labelRecognize);
			this.groupBox2.Location = new System.Drawing.Point(17, 184);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(776, 81);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			// 
			// buttonRecognize
			// 
			this.buttonRecognize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRecognize.Location = new System.Drawing.Point(661, 25);
			this.buttonRecognize.Name = "buttonRecognize";
			this.buttonRecognize.Size = new System.Drawing.Size(108, 39);
			this.buttonRecognize.TabIndex = 8;
			this.buttonRecognize.Text = "Извлечь текст";
			this.toolTipOwn.SetToolTip(this.buttonRecognize, "Проверка и извлечение текстового содержимого документов");
			this.buttonRecognize.UseVisualStyleBackColor = false;
			this.buttonRecognize.Click += new System.EventHandler(this.buttonRecognize_Click);
			// 
			// labelRecognize
			// 
			this.labelRecognize.AutoSize = true;
			this.labelRecognize.Location = new System.Drawing.Point(6, 25);
			this.labelRecognize.Name = "labelRecognize";
			this.labelRecognize.Size = new System.Drawing.Size(61, 13);
			this.labelRecognize.TabIndex = 7;
			this.labelRecognize.Text = "labelInitInfo";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buttonRun);
			this.groupBox1.Controls.Add(this.labelUpddoc);
			this.groupBox1.Location = new System.Drawing.Point(18, 105);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(775, 73);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			// 
			// buttonRun
			// 
			this.buttonRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRun.Location = new System.Drawing.Point(661, 19);
			this.buttonRun.Name = "buttonRun";
			this.buttonRun.Size = new System.Drawing.Size(108, 39);
			this.buttonRun.TabIndex = 3;
			this.buttonRun.Text = "Обновить документы";
			this.toolTipOwn.SetToolTip(this.buttonRun, "Обновить текущее состяние документа и дополнить недостающие файлы документооборота");
			this.buttonRun.UseVisualStyleBackColor = false;
			this.buttonRun.Click += new System.EventHandler(this.buttonRun_ClickAsync);
			// 
			// labelUpddoc
			// 
			this.labelUpddoc.AutoSize = true;
			this.labelUpddoc.Location = new System.Drawing.Point(6, 19);
			this.labelUpddoc.Name = "labelUpddoc";
			this.labelUpddoc.Size = new System.Drawing.Size(61, 13);
			this.labelUpddoc.TabIndex = 5;
			this.labelUpddoc.Text = "labelInitInfo";
			// 
			// labelInfo
			// 
			this.labelInfo.BackColor = System.Drawing.SystemColors.Info;
			this.labelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelInfo.Location = new System.Drawing.Point(12, 9);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Padding = new System.Windows.Forms.Padding(3);
			this.labelInfo.Size = new System.Drawing.Size(781, 54);
			this.labelInfo.TabIndex = 6;
			this.labelInfo.Text = resources.GetString("labelInfo.Text");
			this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelComplect
			// 
			this.labelComplect.AutoSize = true;
			this.labelComplect.Location = new System.Drawing.Point(26, 76);
			this.labelComplect.Name = "labelComplect";
			this.labelComplect.Size = new System.Drawing.Size(61, 13);
			this.labelComplect.TabIndex = 4;
			this.labelComplect.Text = "labelInitInfo";
			this.labelComplect.Visible = false;
			// 
			// buttonTest
			// 
			this.buttonTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonTest.Location = new System.Drawing.Point(679, 76);
			this.buttonTest.Name = "buttonTest";
			this.buttonTest.Size = new System.Drawing.Size(108, 23);
			this.buttonTest.TabIndex = 2;
			this.buttonTest.Text = "Проверить документы";
			this.buttonTest.UseVisualStyleBackColor = true;
			this.buttonTest.Visible = false;
			this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
			// 
			// CompleteDocuments
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(812, 341);
			this.Controls.Add(this.panelRecognize);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompleteDocuments";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Проверка состояния документов из Диадок";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CompleteDocuments_FormClosing);
			this.panelRecognize.ResumeLayout(false);
			this.panelRecognize.PerformLayout();
			this.groupBoxGetDocDate.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panelRecognize;
		private System.Windows.Forms.Button buttonRun;
		private System.Windows.Forms.Button buttonTest;
		private System.Windows.Forms.Label labelComplect;
		private System.Windows.Forms.Label labelUpddoc;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.Label labelRecognize;
		private System.Windows.Forms.Button buttonRecognize;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBoxGetDocDate;
		private System.Windows.Forms.Button buttonGetDocDate;
		private System.Windows.Forms.Label labelDocDate;
		private System.Windows.Forms.ToolTip toolTipOwn;
	}
}
