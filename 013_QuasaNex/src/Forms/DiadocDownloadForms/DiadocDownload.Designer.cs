namespace QuasaNex.Forms.DiadocDownloadForms
{
    partial class DiadocDownload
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocDownload));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Список организаций и подразделений");
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.labelDiadocConnection = new System.Windows.Forms.Label();
            this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.checkBoxAttachment = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.comboBoxDate = new System.Windows.Forms.ComboBox();
            this.dateTimePickerBegin = new System.Windows.Forms.DateTimePicker();
            this.labelToDownload = new System.Windows.Forms.Label();
            this.labelQueue = new System.Windows.Forms.Label();
            this.labelAdded = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxMessages = new System.Windows.Forms.GroupBox();
            this.pictureBoxProgress = new System.Windows.Forms.PictureBox();
            this.labelCurrent = new System.Windows.Forms.Label();
            this.labelStepsAndTiming = new System.Windows.Forms.Label();
            this.labelUpdate = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStripGrabing = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonParams = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemGetText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDocComplete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDocReject = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLoadRejectRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEarlyDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.checkBoxLoadOnlyFinishedDoc = new System.Windows.Forms.CheckBox();
            this.labelGetChoice = new System.Windows.Forms.Label();
            this.labelWarningLicense = new System.Windows.Forms.Label();
            this.checkBoxRecognizeBmpText = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelEarlyStart = new System.Windows.Forms.Label();
            this.labelEarlyFinish = new System.Windows.Forms.Label();
            this.treeViewOrg = new QuasaNex.Download.Diadoc.MyTreeView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBoxMessages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStripGrabing.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.buttonConnect);
            this.panel1.Controls.Add(this.labelDiadocConnection);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1042, 55);
            this.panel1.TabIndex = 2;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(11, 11);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonConnect.Image = global::QuasaNex.Properties.Resources.Radio_16x16;
            this.buttonConnect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonConnect.Location = new System.Drawing.Point(869, 11);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(160, 30);
            this.buttonConnect.TabIndex = 1;
            this.buttonConnect.Text = "Подключиться к Диадок";
            this.buttonConnect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // labelDiadocConnection
            // 
            this.labelDiadocConnection.BackColor = System.Drawing.Color.Transparent;
            this.labelDiadocConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelDiadocConnection.Location = new System.Drawing.Point(49, 11);
            this.labelDiadocConnection.Name = "labelDiadocConnection";
            this.labelDiadocConnection.Size = new System.Drawing.Size(707, 32);
            this.labelDiadocConnection.TabIndex = 2;
            this.labelDiadocConnection.Text = "Здесь будет статус подключения к Диадок";
            this.labelDiadocConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDiadocConnection.Click += new System.EventHandler(this.labelDiadocConnection_Click);
            // 
            // treeViewImageList
            // 
            this.treeViewImageList.Images.AddStrip(new System.Drawing.Bitmap(16 * 3, 16)); // blank images
            this.treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeViewImageList.Images.SetKeyName(0, "Home_16x16.png");
            this.treeViewImageList.Images.SetKeyName(1, "Forbidden_prohibited_icon16x16.png");
            this.treeViewImageList.Images.SetKeyName(2, "Forbidden_prohibition_road_shapes_sign_icon16x16 (2).png");
            // 
            // checkBoxAttachment
            // 
            this.checkBoxAttachment.AutoSize = true;
            this.checkBoxAttachment.Checked = true;
            this.checkBoxAttachment.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAttachment.Location = new System.Drawing.Point(467, 215);
            this.checkBoxAttachment.Name = "checkBoxAttachment";
            this.checkBoxAttachment.Size = new System.Drawing.Size(184, 17);
            this.checkBoxAttachment.TabIndex = 5;
            this.checkBoxAttachment.Text = "Переносить служебные файлы";
            this.checkBoxAttachment.UseVisualStyleBackColor = true;
            this.checkBoxAttachment.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(275, 241);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Запрашивать документы по датам";
            this.label1.Visible = false;
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Location = new System.Drawing.Point(281, 101);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(177, 20);
            this.dateTimePickerEnd.TabIndex = 3;
            // 
            // comboBoxDate
            // 
            this.comboBoxDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDate.FormattingEnabled = true;
            this.comboBoxDate.Items.AddRange(new object[] {
            "Дата документа",
            "Получения и отправки"});
            this.comboBoxDate.Location = new System.Drawing.Point(464, 238);
            this.comboBoxDate.Name = "comboBoxDate";
            this.comboBoxDate.Size = new System.Drawing.Size(177, 21);
            this.comboBoxDate.TabIndex = 0;
            this.comboBoxDate.Visible = false;
            // 
            // dateTimePickerBegin
            // 
            this.dateTimePickerBegin.Location = new System.Drawing.Point(281, 75);
            this.dateTimePickerBegin.Name = "dateTimePickerBegin";
            this.dateTimePickerBegin.Size = new System.Drawing.Size(177, 20);
            this.dateTimePickerBegin.TabIndex = 2;
            // 
            // labelToDownload
            // 
            this.labelToDownload.AutoSize = true;
            this.labelToDownload.Location = new System.Drawing.Point(28, 70);
            this.labelToDownload.Name = "labelToDownload";
            this.labelToDownload.Size = new System.Drawing.Size(28, 13);
            this.labelToDownload.TabIndex = 5;
            this.labelToDownload.Text = "AAA";
            // 
            // labelQueue
            // 
            this.labelQueue.AutoSize = true;
            this.labelQueue.Location = new System.Drawing.Point(28, 93);
            this.labelQueue.Name = "labelQueue";
            this.labelQueue.Size = new System.Drawing.Size(28, 13);
            this.labelQueue.TabIndex = 6;
            this.labelQueue.Text = "AAA";
            // 
            // labelAdded
            // 
            this.labelAdded.AutoSize = true;
            this.labelAdded.Location = new System.Drawing.Point(28, 116);
            this.labelAdded.Name = "labelAdded";
            this.labelAdded.Size = new System.Drawing.Size(28, 13);
            this.labelAdded.TabIndex = 7;
            this.labelAdded.Text = "AAA";
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.Location = new System.Drawing.Point(28, 157);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(28, 13);
            this.labelError.TabIndex = 8;
            this.labelError.Text = "AAA";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(256, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "по";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(256, 75);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "с";
            // 
            // groupBoxMessages
            // 
            this.groupBoxMessages.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxMessages.Controls.Add(this.pictureBoxProgress);
            this.groupBoxMessages.Controls.Add(this.labelCurrent);
            this.groupBoxMessages.Controls.Add(this.labelStepsAndTiming);
            this.groupBoxMessages.Controls.Add(this.labelUpdate);
            this.groupBoxMessages.Controls.Add(this.labelQueue);
            this.groupBoxMessages.Controls.Add(this.labelError);
            this.groupBoxMessages.Controls.Add(this.labelToDownload);
            this.groupBoxMessages.Controls.Add(this.labelAdded);
            this.groupBoxMessages.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxMessages.Location = new System.Drawing.Point(0, 241);
            this.groupBoxMessages.Name = "groupBoxMessages";
            this.groupBoxMessages.Size = new System.Drawing.Size(734, 256);
            this.groupBoxMessages.TabIndex = 9;
            this.groupBoxMessages.TabStop = false;
            this.groupBoxMessages.Text = "Процесс получения документов из Диадок ";
            this.groupBoxMessages.Visible = false;
            // 
            // pictureBoxProgress
            // 
            this.pictureBoxProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxProgress.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxProgress.Image = global::QuasaNex.Properties.Resources._1_кадр;
            this.pictureBoxProgress.Location = new System.Drawing.Point(518, 20);
            this.pictureBoxProgress.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBoxProgress.Name = "pictureBoxProgress";
            this.pictureBoxProgress.Size = new System.Drawing.Size(211, 207);
            this.pictureBoxProgress.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxProgress.TabIndex = 19;
            this.pictureBoxProgress.TabStop = false;
            // 
            // labelCurrent
            // 
            this.labelCurrent.Location = new System.Drawing.Point(28, 177);
            this.labelCurrent.MaximumSize = new System.Drawing.Size(460, 0);
            this.labelCurrent.Name = "labelCurrent";
            this.labelCurrent.Size = new System.Drawing.Size(436, 0);
            this.labelCurrent.TabIndex = 10;
            this.labelCurrent.Text = "AAA";
            // 
            // labelStepsAndTiming
            // 
            this.labelStepsAndTiming.AutoSize = true;
            this.labelStepsAndTiming.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelStepsAndTiming.Location = new System.Drawing.Point(28, 26);
            this.labelStepsAndTiming.Name = "labelStepsAndTiming";
            this.labelStepsAndTiming.Size = new System.Drawing.Size(28, 13);
            this.labelStepsAndTiming.TabIndex = 12;
            this.labelStepsAndTiming.Text = "AAA";
            // 
            // labelUpdate
            // 
            this.labelUpdate.AutoSize = true;
            this.labelUpdate.Location = new System.Drawing.Point(28, 137);
            this.labelUpdate.Name = "labelUpdate";
            this.labelUpdate.Size = new System.Drawing.Size(28, 13);
            this.labelUpdate.TabIndex = 9;
            this.labelUpdate.Text = "AAA";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 55);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewOrg);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel2.BackgroundImage = global::QuasaNex.Properties.Resources.BackgroundSky1;
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.toolStripGrabing);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxLoadOnlyFinishedDoc);
            this.splitContainer1.Panel2.Controls.Add(this.labelGetChoice);
            this.splitContainer1.Panel2.Controls.Add(this.labelWarningLicense);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxRecognizeBmpText);
            this.splitContainer1.Panel2.Controls.Add(this.label7);
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxMessages);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.buttonLoad);
            this.splitContainer1.Panel2.Controls.Add(this.label6);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxAttachment);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.dateTimePickerBegin);
            this.splitContainer1.Panel2.Controls.Add(this.comboBoxDate);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.dateTimePickerEnd);
            this.splitContainer1.Size = new System.Drawing.Size(1042, 541);
            this.splitContainer1.SplitterDistance = 304;
            this.splitContainer1.TabIndex = 10;
            // 
            // toolStripGrabing
            // 
            this.toolStripGrabing.BackColor = System.Drawing.Color.Transparent;
            this.toolStripGrabing.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStripGrabing.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripGrabing.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonParams,
            this.toolStripButtonInfo});
            this.toolStripGrabing.Location = new System.Drawing.Point(697, 47);
            this.toolStripGrabing.Name = "toolStripGrabing";
            this.toolStripGrabing.Size = new System.Drawing.Size(37, 194);
            this.toolStripGrabing.TabIndex = 8;
            this.toolStripGrabing.Text = "Панель";
            // 
            // toolStripSplitButtonParams
            // 
            this.toolStripSplitButtonParams.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonParams.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemGetText,
            this.ToolStripMenuItemDocComplete,
            this.ToolStripMenuItemDocReject,
            this.ToolStripMenuItemLoadRejectRequest,
            this.ToolStripMenuItemEarlyDoc});
            this.toolStripSplitButtonParams.Image = global::QuasaNex.Properties.Resources.Properties_16x16;
            this.toolStripSplitButtonParams.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonParams.Name = "toolStripSplitButtonParams";
            this.toolStripSplitButtonParams.Size = new System.Drawing.Size(34, 24);
            this.toolStripSplitButtonParams.Text = "toolStripSplitButton1";
            this.toolStripSplitButtonParams.ToolTipText = "Параметры получения документов";
            // 
            // ToolStripMenuItemGetText
            // 
            this.ToolStripMenuItemGetText.CheckOnClick = true;
            this.ToolStripMenuItemGetText.Name = "ToolStripMenuItemGetText";
            this.ToolStripMenuItemGetText.Size = new System.Drawing.Size(441, 22);
            this.ToolStripMenuItemGetText.Text = "Извлекать текстовое содержимое документа";
            this.ToolStripMenuItemGetText.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemGetText_CheckedChanged);
            // 
            // ToolStripMenuItemDocComplete
            // 
            this.ToolStripMenuItemDocComplete.CheckOnClick = true;
            this.ToolStripMenuItemDocComplete.Name = "ToolStripMenuItemDocComplete";
            this.ToolStripMenuItemDocComplete.Size = new System.Drawing.Size(441, 22);
            this.ToolStripMenuItemDocComplete.Text = "Получать только документы с завершенным документооборотом";
            this.ToolStripMenuItemDocComplete.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemDocComplete_CheckedChanged);
            // 
            // ToolStripMenuItemDocReject
            // 
            this.ToolStripMenuItemDocReject.CheckOnClick = true;
            this.ToolStripMenuItemDocReject.Name = "ToolStripMenuItemDocReject";
            this.ToolStripMenuItemDocReject.Size = new System.Drawing.Size(441, 22);
            this.ToolStripMenuItemDocReject.Text = "Получать аннулированные документы";
            this.ToolStripMenuItemDocReject.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemDocReject_CheckedChanged);
            // 
            // ToolStripMenuItemLoadRejectRequest
            // 
            this.ToolStripMenuItemLoadRejectRequest.CheckOnClick = true;
            this.ToolStripMenuItemLoadRejectRequest.Name = "ToolStripMenuItemLoadRejectRequest";
            this.ToolStripMenuItemLoadRejectRequest.Size = new System.Drawing.Size(441, 22);
            this.ToolStripMenuItemLoadRejectRequest.Text = "Получать отказанные в подписи документы";
            this.ToolStripMenuItemLoadRejectRequest.CheckedChanged += new System.EventHandler(this.ToolStripMenuItemLoadRejectRequest_CheckedChanged);
            // 
            // ToolStripMenuItemEarlyDoc
            // 
            this.ToolStripMenuItemEarlyDoc.Name = "ToolStripMenuItemEarlyDoc";
            this.ToolStripMenuItemEarlyDoc.Size = new System.Drawing.Size(441, 22);
            this.ToolStripMenuItemEarlyDoc.Text = "Обновлять документы с более ранней датой отправки";
            this.ToolStripMenuItemEarlyDoc.Click += new System.EventHandler(this.ToolStripMenuItemEarlyDoc_Click);
            // 
            // toolStripButtonInfo
            // 
            this.toolStripButtonInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonInfo.Image = global::QuasaNex.Properties.Resources.Info_16x16;
            this.toolStripButtonInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonInfo.Name = "toolStripButtonInfo";
            this.toolStripButtonInfo.Size = new System.Drawing.Size(34, 24);
            this.toolStripButtonInfo.Text = "toolStripButton1";
            this.toolStripButtonInfo.ToolTipText = "Информация о завершившемся процессе получения документов";
            this.toolStripButtonInfo.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // checkBoxLoadOnlyFinishedDoc
            // 
            this.checkBoxLoadOnlyFinishedDoc.AutoSize = true;
            this.checkBoxLoadOnlyFinishedDoc.Location = new System.Drawing.Point(204, 150);
            this.checkBoxLoadOnlyFinishedDoc.Name = "checkBoxLoadOnlyFinishedDoc";
            this.checkBoxLoadOnlyFinishedDoc.Size = new System.Drawing.Size(360, 17);
            this.checkBoxLoadOnlyFinishedDoc.TabIndex = 5;
            this.checkBoxLoadOnlyFinishedDoc.Text = "Получать только документы с завершенным документооборотом";
            this.checkBoxLoadOnlyFinishedDoc.UseVisualStyleBackColor = true;
            this.checkBoxLoadOnlyFinishedDoc.CheckedChanged += new System.EventHandler(this.checkBoxLoadOnlyFinishedDoc_CheckedChanged);
            // 
            // labelGetChoice
            // 
            this.labelGetChoice.AutoSize = true;
            this.labelGetChoice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelGetChoice.Location = new System.Drawing.Point(246, 207);
            this.labelGetChoice.Name = "labelGetChoice";
            this.labelGetChoice.Size = new System.Drawing.Size(264, 15);
            this.labelGetChoice.TabIndex = 7;
            this.labelGetChoice.Text = "Сделайте выбор в списке доступных организаций";
            this.labelGetChoice.Visible = false;
            // 
            // labelWarningLicense
            // 
            this.labelWarningLicense.BackColor = System.Drawing.Color.PaleTurquoise;
            this.labelWarningLicense.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelWarningLicense.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelWarningLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelWarningLicense.ForeColor = System.Drawing.Color.IndianRed;
            this.labelWarningLicense.Location = new System.Drawing.Point(0, 0);
            this.labelWarningLicense.Name = "labelWarningLicense";
            this.labelWarningLicense.Size = new System.Drawing.Size(734, 47);
            this.labelWarningLicense.TabIndex = 13;
            this.labelWarningLicense.Text = "В списке доступных в Диадок организаций имеются такие, документы которых не могут быть перенесены в БД программы по причине отсутствия действующей лицензии на работу в программе.";
            this.labelWarningLicense.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelWarningLicense.Visible = false;
            // 
            // checkBoxRecognizeBmpText
            // 
            this.checkBoxRecognizeBmpText.AutoSize = true;
            this.checkBoxRecognizeBmpText.Location = new System.Drawing.Point(204, 127);
            this.checkBoxRecognizeBmpText.Name = "checkBoxRecognizeBmpText";
            this.checkBoxRecognizeBmpText.Size = new System.Drawing.Size(260, 17);
            this.checkBoxRecognizeBmpText.TabIndex = 4;
            this.checkBoxRecognizeBmpText.Text = "Извлекать текстовое содержимое документа";
            this.checkBoxRecognizeBmpText.UseVisualStyleBackColor = true;
            this.checkBoxRecognizeBmpText.CheckedChanged += new System.EventHandler(this.checkBoxRecognizeBmpText_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(243, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(254, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Дата получения/отправки документов в Диадок";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 497);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(734, 44);
            this.panel2.TabIndex = 10;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(622, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLoad.Enabled = false;
            this.buttonLoad.Image = ((System.Drawing.Image)(resources.GetObject("buttonLoad.Image")));
            this.buttonLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonLoad.Location = new System.Drawing.Point(281, 174);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(177, 30);
            this.buttonLoad.TabIndex = 6;
            this.buttonLoad.Text = "Получить документы";
            this.buttonLoad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLoad.UseVisualStyleBackColor = false;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_ClickAsync);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelEarlyFinish);
            this.groupBox1.Controls.Add(this.labelEarlyStart);
            this.groupBox1.Location = new System.Drawing.Point(518, 59);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(176, 62);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ранее";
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
            // labelEarlyFinish
            // 
            this.labelEarlyFinish.AutoSize = true;
            this.labelEarlyFinish.Location = new System.Drawing.Point(7, 42);
            this.labelEarlyFinish.Name = "labelEarlyFinish";
            this.labelEarlyFinish.Size = new System.Drawing.Size(35, 13);
            this.labelEarlyFinish.TabIndex = 1;
            this.labelEarlyFinish.Text = "label3";
            // 
            // treeViewOrg
            // 
            this.treeViewOrg.CheckBoxes = true;
            this.treeViewOrg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewOrg.ImageIndex = 0;
            this.treeViewOrg.ImageList = this.treeViewImageList;
            this.treeViewOrg.Location = new System.Drawing.Point(0, 0);
            this.treeViewOrg.Name = "treeViewOrg";
            treeNode1.Name = "Узел0";
            treeNode1.Text = "Список организаций и подразделений";
            this.treeViewOrg.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeViewOrg.SelectedImageIndex = 0;
            this.treeViewOrg.ShowNodeToolTips = true;
            this.treeViewOrg.Size = new System.Drawing.Size(304, 541);
            this.treeViewOrg.TabIndex = 0;
            this.treeViewOrg.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewOrg_BeforeCheck);
            this.treeViewOrg.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewOrg_AfterCheck);
            this.treeViewOrg.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewOrg_BeforeExpand);
            // 
            // DiadocDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1042, 596);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiadocDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Получение документов из Диадок";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiadocDownload_FormClosing);
            this.Load += new System.EventHandler(this.DiadocDownload_Load_1);
            this.Shown += new System.EventHandler(this.DiadocDownload_Shown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBoxMessages.ResumeLayout(false);
            this.groupBoxMessages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStripGrabing.ResumeLayout(false);
            this.toolStripGrabing.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelDiadocConnection;
        private System.Windows.Forms.Button buttonConnect;
        private QuasaNex.Download.Diadoc.MyTreeView treeViewOrg;
        private System.Windows.Forms.ComboBox comboBoxDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerBegin;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.CheckBox checkBoxAttachment;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelToDownload;
        private System.Windows.Forms.Label labelQueue;
        private System.Windows.Forms.Label labelAdded;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBoxMessages;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ImageList treeViewImageList;
        private System.Windows.Forms.Label labelUpdate;
        private System.Windows.Forms.Label labelCurrent;
        private System.Windows.Forms.Label labelStepsAndTiming;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxRecognizeBmpText;
        private System.Windows.Forms.Label labelWarningLicense;
        private System.Windows.Forms.Label labelGetChoice;
        private System.Windows.Forms.CheckBox checkBoxLoadOnlyFinishedDoc;
        private System.Windows.Forms.PictureBox pictureBoxProgress;
        private System.Windows.Forms.ToolStrip toolStripGrabing;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonParams;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemGetText;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDocComplete;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDocReject;
        private System.Windows.Forms.ToolStripButton toolStripButtonInfo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEarlyDoc;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLoadRejectRequest;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelEarlyStart;
        private System.Windows.Forms.Label labelEarlyFinish;
    }
}
