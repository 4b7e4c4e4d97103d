namespace QuasaNex.Forms.Sbis
{
	partial class SbisDownloadForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SbisDownloadForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.labelConnection = new System.Windows.Forms.Label();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelEarlyFinish = new System.Windows.Forms.Label();
			this.labelEarlyStart = new System.Windows.Forms.Label();
			this.pictureBoxProgress = new System.Windows.Forms.PictureBox();
			this.groupBoxMessages = new System.Windows.Forms.GroupBox();
			this.labelSkipped = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.labelStepsAndTiming = new System.Windows.Forms.Label();
			this.labelActual = new System.Windows.Forms.Label();
			this.labelUpdate = new System.Windows.Forms.Label();
			this.labelQueue = new System.Windows.Forms.Label();
			this.labelAddError = new System.Windows.Forms.Label();
			this.labelToDownload = new System.Windows.Forms.Label();
			this.labelAdded = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.checkBoxRecognizeBmpText = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePickerBegin = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
			this.labelWarningLicense = new System.Windows.Forms.Label();
			this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.OrgTreeView = new CustomTreeViewControl();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).BeginInit();
			this.groupBoxMessages.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.pictureBox2);
			this.panel1.Controls.Add(this.buttonConnect);
			this.panel1.Controls.Add(this.labelConnection);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1007, 55);
			this.panel1.TabIndex = 3;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::QuasaNex.Properties.Resources.State_Validation_Warning_48x48;
			this.pictureBox2.Location = new System.Drawing.Point(11, 11);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 4;
			this.pictureBox2.TabStop = false;
			// 
			// buttonConnect
			// 
			this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonConnect.Image = global::QuasaNex.Properties.Resources.Radio_16x16;
			this.buttonConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonConnect.Location = new System.Drawing.Point(846, 11);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(148, 30);
			this.buttonConnect.TabIndex = 1;
			this.buttonConnect.Text = "Подключиться к СБИС";
			this.buttonConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonConnect.UseVisualStyleBackColor = true;
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_ClickAsync);
			// 
			// labelConnection
			// 
			this.labelConnection.BackColor = System.Drawing.Color.Transparent;
			this.labelConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelConnection.Location = new System.Drawing.Point(49, 11);
			this.labelConnection.Name = "labelConnection";
			this.labelConnection.Size = new System.Drawing.Size(707, 32);
			this.labelConnection.TabIndex = 2;
			this.labelConnection.Text = "Здесь будет статус подключения к СБИС";
			this.labelConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 55);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.OrgTreeView);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
			this.splitContainer1.Panel2.Controls.Add(this.pictureBoxProgress);
			this.splitContainer1.Panel2.Controls.Add(this.groupBoxMessages);
			this.splitContainer1.Panel2.Controls.Add(this.panel2);
			this.splitContainer1.Panel2.Controls.Add(this.checkBoxRecognizeBmpText);
			this.splitContainer1.Panel2.Controls.Add(this.label7);
			this.splitContainer1.Panel2.Controls.Add(this.buttonLoad);
			this.splitContainer1.Panel2.Controls.Add(this.label6);
			this.splitContainer1.Panel2.Controls.Add(this.label2);
			this.splitContainer1.Panel2.Controls.Add(this.dateTimePickerBegin);
			this.splitContainer1.Panel2.Controls.Add(this.dateTimePickerEnd);
			this.splitContainer1.Panel2.Controls.Add(this.labelWarningLicense);
			this.splitContainer1.Size = new System.Drawing.Size(1007, 541);
			this.splitContainer1.SplitterDistance = 334;
			this.splitContainer1.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelEarlyFinish);
			this.groupBox1.Controls.Add(this.labelEarlyStart);
			this.groupBox1.Location = new System.Drawing.Point(474, 68);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 62);
			this.groupBox1.TabIndex = 25;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Ранее";
			// 
			// labelEarlyFinish
			// 
			this.labelEarlyFinish.AutoSize = true;
			this.labelEarlyFinish.Location = new System.Drawing.Point(7, 42);
			this.labelEarlyFinish.Name = "labelEarlyFinish";
			this.labelEarlyFinish.Size = new System.Drawing.Size(35, 13);
			this.labelEarlyFinish.TabIndex = 1;
			this.labelEarlyFinish.Text = "label3";
			// 
			// labelEarlyStart
			// 
			this.labelEarlyStart.AutoSize = true;
			this.labelEarlyStart.Location = new System.Drawing.Point(7, 20);
			this.labelEarlyStart.Name = "labelEarlyStart";
			this.labelEarlyStart.Size = new System.Drawing.Size(35, 13);
			this.labelEarlyStart.TabIndex = 0;
			this.labelEarlyStart.Text = "label3";
			// 
			// pictureBoxProgress
			// 
			this.pictureBoxProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxProgress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureBoxProgress.Image = global::QuasaNex.Properties.Resources.Сбис_статика_1;
			this.pictureBoxProgress.InitialImage = global::QuasaNex.Properties.Resources.Гифка_СБИС;
			this.pictureBoxProgress.Location = new System.Drawing.Point(480, 300);
			this.pictureBoxProgress.Name = "pictureBoxProgress";
			this.pictureBoxProgress.Size = new System.Drawing.Size(189, 188);
			this.pictureBoxProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBoxProgress.TabIndex = 24;
			this.pictureBoxProgress.TabStop = false;
			// 
			// groupBoxMessages
			// 
			this.groupBoxMessages.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxMessages.Controls.Add(this.labelSkipped);
			this.groupBoxMessages.Controls.Add(this.progressBar);
			this.groupBoxMessages.Controls.Add(this.labelStepsAndTiming);
			this.groupBoxMessages.Controls.Add(this.labelActual);
			this.groupBoxMessages.Controls.Add(this.labelUpdate);
			this.groupBoxMessages.Controls.Add(this.labelQueue);
			this.groupBoxMessages.Controls.Add(this.labelAddError);
			this.groupBoxMessages.Controls.Add(this.labelToDownload);
			this.groupBoxMessages.Controls.Add(this.labelAdded);
			this.groupBoxMessages.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBoxMessages.Location = new System.Drawing.Point(0, 289);
			this.groupBoxMessages.Name = "groupBoxMessages";
			this.groupBoxMessages.Size = new System.Drawing.Size(669, 208);
			this.groupBoxMessages.TabIndex = 22;
			this.groupBoxMessages.TabStop = false;
			this.groupBoxMessages.Text = "Процесс получения документов из СБИС (Saby Docs)";
			this.groupBoxMessages.Visible = false;
			// 
			// labelSkipped
			// 
			this.labelSkipped.AutoSize = true;
			this.labelSkipped.Location = new System.Drawing.Point(43, 109);
			this.labelSkipped.Name = "labelSkipped";
			this.labelSkipped.Size = new System.Drawing.Size(28, 13);
			this.labelSkipped.TabIndex = 17;
			this.labelSkipped.Text = "AAA";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(18, 170);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(445, 23);
			this.progressBar.TabIndex = 16;
			this.progressBar.Visible = false;
			// 
			// labelStepsAndTiming
			// 
			this.labelStepsAndTiming.AutoSize = true;
			this.labelStepsAndTiming.Location = new System.Drawing.Point(18, 26);
			this.labelStepsAndTiming.Name = "labelStepsAndTiming";
			this.labelStepsAndTiming.Size = new System.Drawing.Size(28, 13);
			this.labelStepsAndTiming.TabIndex = 12;
			this.labelStepsAndTiming.Text = "AAA";
			// 
			// labelActual
			// 
			this.labelActual.AutoSize = true;
			this.labelActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelActual.Location = new System.Drawing.Point(43, 71);
			this.labelActual.Name = "labelActual";
			this.labelActual.Size = new System.Drawing.Size(28, 13);
			this.labelActual.TabIndex = 10;
			this.labelActual.Text = "AAA";
			// 
			// labelUpdate
			// 
			this.labelUpdate.AutoSize = true;
			this.labelUpdate.Location = new System.Drawing.Point(43, 146);
			this.labelUpdate.Name = "labelUpdate";
			this.labelUpdate.Size = new System.Drawing.Size(28, 13);
			this.labelUpdate.TabIndex = 9;
			this.labelUpdate.Text = "AAA";
			// 
			// labelQueue
			// 
			this.labelQueue.AutoSize = true;
			this.labelQueue.Location = new System.Drawing.Point(471, 26);
			this.labelQueue.Name = "labelQueue";
			this.labelQueue.Size = new System.Drawing.Size(28, 13);
			this.labelQueue.TabIndex = 6;
			this.labelQueue.Text = "AAA";
			this.labelQueue.Visible = false;
			// 
			// labelAddError
			// 
			this.labelAddError.AutoSize = true;
			this.labelAddError.Location = new System.Drawing.Point(43, 128);
			this.labelAddError.Name = "labelAddError";
			this.labelAddError.Size = new System.Drawing.Size(28, 13);
			this.labelAddError.TabIndex = 8;
			this.labelAddError.Text = "AAA";
			// 
			// labelToDownload
			// 
			this.labelToDownload.AutoSize = true;
			this.labelToDownload.Location = new System.Drawing.Point(18, 50);
			this.labelToDownload.Name = "labelToDownload";
			this.labelToDownload.Size = new System.Drawing.Size(28, 13);
			this.labelToDownload.TabIndex = 5;
			this.labelToDownload.Text = "AAA";
			// 
			// labelAdded
			// 
			this.labelAdded.AutoSize = true;
			this.labelAdded.Location = new System.Drawing.Point(43, 91);
			this.labelAdded.Name = "labelAdded";
			this.labelAdded.Size = new System.Drawing.Size(28, 13);
			this.labelAdded.TabIndex = 7;
			this.labelAdded.Text = "AAA";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnClose);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 497);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(669, 44);
			this.panel2.TabIndex = 23;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(557, 9);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 25);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Закрыть";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// checkBoxRecognizeBmpText
			// 
			this.checkBoxRecognizeBmpText.AutoSize = true;
			this.checkBoxRecognizeBmpText.Location = new System.Drawing.Point(165, 136);
			this.checkBoxRecognizeBmpText.Name = "checkBoxRecognizeBmpText";
			this.checkBoxRecognizeBmpText.Size = new System.Drawing.Size(260, 17);
			this.checkBoxRecognizeBmpText.TabIndex = 21;
			this.checkBoxRecognizeBmpText.Text = "Извлекать текстовое содержимое документа";
			this.checkBoxRecognizeBmpText.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(204, 68);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(244, 13);
			this.label7.TabIndex = 20;
			this.label7.Text = "Дата получения/отправки документов в СБИС";
			// 
			// buttonLoad
			// 
			this.buttonLoad.BackColor = System.Drawing.SystemColors.Control;
			this.buttonLoad.Enabled = false;
			this.buttonLoad.Image = ((System.Drawing.Image)(resources.GetObject("buttonLoad.Image")));
			this.buttonLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonLoad.Location = new System.Drawing.Point(242, 165);
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Size = new System.Drawing.Size(177, 30);
			this.buttonLoad.TabIndex = 16;
			this.buttonLoad.Text = "Получить документы";
			this.buttonLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonLoad.UseVisualStyleBackColor = false;
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(217, 84);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(13, 13);
			this.label6.TabIndex = 19;
			this.label6.Text = "с";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(217, 110);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(19, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "по";
			// 
			// dateTimePickerBegin
			// 
			this.dateTimePickerBegin.Location = new System.Drawing.Point(242, 84);
			this.dateTimePickerBegin.Name = "dateTimePickerBegin";
			this.dateTimePickerBegin.Size = new System.Drawing.Size(177, 20);
			this.dateTimePickerBegin.TabIndex = 15;
			// 
			// dateTimePickerEnd
			// 
			this.dateTimePickerEnd.Location = new System.Drawing.Point(242, 110);
			this.dateTimePickerEnd.Name = "dateTimePickerEnd";
			this.dateTimePickerEnd.Size = new System.Drawing.Size(177, 20);
			this.dateTimePickerEnd.TabIndex = 17;
			// 
			// labelWarningLicense
			// 
			this.labelWarningLicense.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelWarningLicense.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelWarningLicense.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelWarningLicense.ForeColor = System.Drawing.Color.IndianRed;
			this.labelWarningLicense.Location = new System.Drawing.Point(0, 0);
			this.labelWarningLicense.Name = "labelWarningLicense";
			this.labelWarningLicense.Size = new System.Drawing.Size(669, 47);
			this.labelWarningLicense.TabIndex = 14;
			this.labelWarningLicense.Text = "В списке доступных в СБИС организаций имеются такие, документы которых не могут быть перенесены в БД программы по причине отсутствия действующей лицензии на работу в программе.";
			this.labelWarningLicense.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelWarningLicense.Visible = false;
			// 
			// treeViewImageList
			// 
			this.treeViewImageList.Images.AddStrip(new System.Drawing.Bitmap(16 * 3, 16)); // blank images
			this.treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.treeViewImageList.Images.SetKeyName(0, "Home_16x16.png");
			this.treeViewImageList.Images.SetKeyName(1, "Forbidden_prohibited_icon16x16.png");
			this.treeViewImageList.Images.SetKeyName(2, "Forbidden_prohibition_road_shapes_sign_icon16x16 (2).png");
			// 
			// OrgTreeView
			// 
			this.OrgTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OrgTreeView.Location = new System.Drawing.Point(0, 0);
			this.OrgTreeView.Name = "OrgTreeView";
			this.OrgTreeView.Size = new System.Drawing.Size(334, 541);
			this.OrgTreeView.TabIndex = 0;
			this.OrgTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OrgTreeView_AfterCheck);
			// 
			// SbisDownloadForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1007, 596);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SbisDownloadForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Получение документов из СБИС";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SbisDownloadForm_FormClosing);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).EndInit();
			this.groupBoxMessages.ResumeLayout(false);
			this.groupBoxMessages.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Label labelConnection;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ImageList treeViewImageList;
		private System.Windows.Forms.Label labelWarningLicense;
		private CustomTreeViewControl OrgTreeView;
		private System.Windows.Forms.CheckBox checkBoxRecognizeBmpText;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dateTimePickerBegin;
		private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
		private System.Windows.Forms.GroupBox groupBoxMessages;
		private System.Windows.Forms.Label labelStepsAndTiming;
		private System.Windows.Forms.Label labelActual;
		private System.Windows.Forms.Label labelUpdate;
		private System.Windows.Forms.Label labelQueue;
		private System.Windows.Forms.Label labelAddError;
		private System.Windows.Forms.Label labelToDownload;
		private System.Windows.Forms.Label labelAdded;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.PictureBox pictureBoxProgress;
		private System.Windows.Forms.Label labelSkipped;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelEarlyFinish;
		private System.Windows.Forms.Label labelEarlyStart;
	}
}
