namespace QuasaNex.Forms.Sbis
{
    partial class SbisDocForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SbisDocForm));
            this.dataGridViewFiles = new System.Windows.Forms.DataGridView();
            this.ColumnImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelFilleCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlTop = new global::QuasaNex.Core.AlteredControl.TopPanel();
            this.labelM4DStatus = new System.Windows.Forms.Label();
            this.buttonComment = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.textBoxDepart = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxStorageReason = new System.Windows.Forms.TextBox();
            this.checkBoxArchive = new System.Windows.Forms.CheckBox();
            this.labelArchive = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxLastDate = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.textBoxSendDate = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxDirection = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.buttonUrl = new System.Windows.Forms.Button();
            this.textBoxFileCount = new System.Windows.Forms.TextBox();
            this.textBoxFunction = new System.Windows.Forms.TextBox();
            this.textBoxReciever = new System.Windows.Forms.TextBox();
            this.textBoxSender = new System.Windows.Forms.TextBox();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.textBoxNum = new System.Windows.Forms.TextBox();
            this.textBoxDoc = new System.Windows.Forms.TextBox();
            this.textBoxType = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelIsInnerText = new System.Windows.Forms.Label();
            this.mediaListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbTag = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFiles)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewFiles
            // 
            this.dataGridViewFiles.AllowUserToAddRows = false;
            this.dataGridViewFiles.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewFiles.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewFiles.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnImage,
            this.Column1,
            this.Column2,
            this.Column3});
            this.dataGridViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewFiles.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewFiles.Name = "dataGridViewFiles";
            this.dataGridViewFiles.ReadOnly = true;
            this.dataGridViewFiles.RowHeadersWidth = 10;
            this.dataGridViewFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFiles.Size = new System.Drawing.Size(1012, 285);
            this.dataGridViewFiles.TabIndex = 12;
            this.dataGridViewFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFiles_CellContentDoubleClick);
            this.dataGridViewFiles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewFiles_CellFormatting);
            this.dataGridViewFiles.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewFiles_CellMouseDown);
            // 
            // ColumnImage
            // 
            this.ColumnImage.HeaderText = "";
            this.ColumnImage.MinimumWidth = 6;
            this.ColumnImage.Name = "ColumnImage";
            this.ColumnImage.ReadOnly = true;
            this.ColumnImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnImage.Width = 20;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "DisplayFileName";
            this.Column1.FillWeight = 650F;
            this.Column1.HeaderText = "Наименование файла";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 550;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "ContentType";
            this.Column2.FillWeight = 150F;
            this.Column2.HeaderText = "Расширение файла";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Visible = false;
            this.Column2.Width = 80;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.DataPropertyName = "FileType";
            this.Column3.HeaderText = "Информация о файле";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.statusStrip1);
            this.groupBox1.Controls.Add(this.dataGridViewFiles);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 286);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1018, 304);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Файлы документа";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelFilleCount});
            this.statusStrip1.Location = new System.Drawing.Point(3, 279);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1012, 22);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelFilleCount
            // 
            this.toolStripStatusLabelFilleCount.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabelFilleCount.Name = "toolStripStatusLabelFilleCount";
            this.toolStripStatusLabelFilleCount.Size = new System.Drawing.Size(0, 17);
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FloralWhite;
            this.pnlTop.BackgroundImage = global::QuasaNex.Properties.Resources.SbisDocumentBackground22;
            this.pnlTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTop.Controls.Add(this.labelM4DStatus);
            this.pnlTop.Controls.Add(this.buttonComment);
            this.pnlTop.Controls.Add(this.label14);
            this.pnlTop.Controls.Add(this.textBoxComment);
            this.pnlTop.Controls.Add(this.textBoxDepart);
            this.pnlTop.Controls.Add(this.label13);
            this.pnlTop.Controls.Add(this.label15);
            this.pnlTop.Controls.Add(this.textBoxStorageReason);
            this.pnlTop.Controls.Add(this.checkBoxArchive);
            this.pnlTop.Controls.Add(this.labelArchive);
            this.pnlTop.Controls.Add(this.label9);
            this.pnlTop.Controls.Add(this.textBoxLastDate);
            this.pnlTop.Controls.Add(this.buttonClose);
            this.pnlTop.Controls.Add(this.buttonRefresh);
            this.pnlTop.Controls.Add(this.textBoxSendDate);
            this.pnlTop.Controls.Add(this.label12);
            this.pnlTop.Controls.Add(this.label11);
            this.pnlTop.Controls.Add(this.textBoxDirection);
            this.pnlTop.Controls.Add(this.label10);
            this.pnlTop.Controls.Add(this.textBoxStatus);
            this.pnlTop.Controls.Add(this.buttonUrl);
            this.pnlTop.Controls.Add(this.textBoxFileCount);
            this.pnlTop.Controls.Add(this.textBoxFunction);
            this.pnlTop.Controls.Add(this.textBoxReciever);
            this.pnlTop.Controls.Add(this.textBoxSender);
            this.pnlTop.Controls.Add(this.textBoxDate);
            this.pnlTop.Controls.Add(this.textBoxNum);
            this.pnlTop.Controls.Add(this.textBoxDoc);
            this.pnlTop.Controls.Add(this.textBoxType);
            this.pnlTop.Controls.Add(this.label8);
            this.pnlTop.Controls.Add(this.label7);
            this.pnlTop.Controls.Add(this.label6);
            this.pnlTop.Controls.Add(this.label5);
            this.pnlTop.Controls.Add(this.label4);
            this.pnlTop.Controls.Add(this.label3);
            this.pnlTop.Controls.Add(this.label2);
            this.pnlTop.Controls.Add(this.label1);
            this.pnlTop.Controls.Add(this.labelIsInnerText);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 27);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1018, 259);
            this.pnlTop.TabIndex = 17;
            // 
            // labelM4DStatus
            // 
            this.labelM4DStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelM4DStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelM4DStatus.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelM4DStatus.Location = new System.Drawing.Point(844, 228);
            this.labelM4DStatus.Margin = new System.Windows.Forms.Padding(3);
            this.labelM4DStatus.Name = "labelM4DStatus";
            this.labelM4DStatus.Size = new System.Drawing.Size(171, 28);
            this.labelM4DStatus.TabIndex = 68;
            this.labelM4DStatus.Text = "При подписании документа использованы МЧД";
            this.labelM4DStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelM4DStatus.Visible = false;
            this.labelM4DStatus.Click += new System.EventHandler(this.labelM4DStatus_Click);
            this.labelM4DStatus.MouseEnter += new System.EventHandler(this.labelM4DStatus_MouseEnter);
            this.labelM4DStatus.MouseLeave += new System.EventHandler(this.labelM4DStatus_MouseLeave);
            // 
            // buttonComment
            // 
            this.buttonComment.BackColor = System.Drawing.Color.Transparent;
            this.buttonComment.Image = global::QuasaNex.Properties.Resources.TextBox_16x16;
            this.buttonComment.Location = new System.Drawing.Point(768, 195);
            this.buttonComment.Name = "buttonComment";
            this.buttonComment.Size = new System.Drawing.Size(25, 23);
            this.buttonComment.TabIndex = 66;
            this.buttonComment.UseVisualStyleBackColor = false;
            this.buttonComment.Click += new System.EventHandler(this.buttonComment_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(336, 198);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 13);
            this.label14.TabIndex = 67;
            this.label14.Text = "Комментарий";
            // 
            // textBoxComment
            // 
            this.textBoxComment.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxComment.Location = new System.Drawing.Point(421, 195);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.ReadOnly = true;
            this.textBoxComment.Size = new System.Drawing.Size(341, 20);
            this.textBoxComment.TabIndex = 13;
            // 
            // textBoxDepart
            // 
            this.textBoxDepart.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDepart.Location = new System.Drawing.Point(421, 88);
            this.textBoxDepart.Name = "textBoxDepart";
            this.textBoxDepart.ReadOnly = true;
            this.textBoxDepart.Size = new System.Drawing.Size(341, 20);
            this.textBoxDepart.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(336, 91);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 13);
            this.label13.TabIndex = 64;
            this.label13.Text = "Подразделение";
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(336, 216);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 29);
            this.label15.TabIndex = 62;
            this.label15.Text = "Причина удаления";
            // 
            // textBoxStorageReason
            // 
            this.textBoxStorageReason.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxStorageReason.Location = new System.Drawing.Point(421, 221);
            this.textBoxStorageReason.Name = "textBoxStorageReason";
            this.textBoxStorageReason.ReadOnly = true;
            this.textBoxStorageReason.Size = new System.Drawing.Size(341, 20);
            this.textBoxStorageReason.TabIndex = 14;
            // 
            // checkBoxArchive
            // 
            this.checkBoxArchive.AutoSize = true;
            this.checkBoxArchive.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxArchive.Location = new System.Drawing.Point(167, 224);
            this.checkBoxArchive.Name = "checkBoxArchive";
            this.checkBoxArchive.Size = new System.Drawing.Size(131, 17);
            this.checkBoxArchive.TabIndex = 60;
            this.checkBoxArchive.Text = "Отмечен к удалению";
            this.checkBoxArchive.UseVisualStyleBackColor = false;
            this.checkBoxArchive.Click += new System.EventHandler(this.checkBoxArchive_Click);
            // 
            // labelArchive
            // 
            this.labelArchive.AutoSize = true;
            this.labelArchive.BackColor = System.Drawing.Color.Transparent;
            this.labelArchive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelArchive.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelArchive.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelArchive.Location = new System.Drawing.Point(844, 203);
            this.labelArchive.Margin = new System.Windows.Forms.Padding(3);
            this.labelArchive.Name = "labelArchive";
            this.labelArchive.Size = new System.Drawing.Size(171, 22);
            this.labelArchive.TabIndex = 51;
            this.labelArchive.Text = "Отмечен к удалению";
            this.labelArchive.Visible = false;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(12, 138);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(140, 26);
            this.label9.TabIndex = 45;
            this.label9.Text = "Дата завершения документооборота";
            // 
            // textBoxLastDate
            // 
            this.textBoxLastDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxLastDate.Location = new System.Drawing.Point(167, 141);
            this.textBoxLastDate.Name = "textBoxLastDate";
            this.textBoxLastDate.ReadOnly = true;
            this.textBoxLastDate.Size = new System.Drawing.Size(90, 20);
            this.textBoxLastDate.TabIndex = 5;
            // 
            // buttonClose
            // 
            this.buttonClose.Image = global::QuasaNex.Properties.Resources.Close_16x16;
            this.buttonClose.Location = new System.Drawing.Point(846, 108);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(160, 30);
            this.buttonClose.TabIndex = 17;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = global::QuasaNex.Properties.Resources.Refresh_16x16;
            this.buttonRefresh.Location = new System.Drawing.Point(846, 52);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(160, 30);
            this.buttonRefresh.TabIndex = 16;
            this.buttonRefresh.Text = "Обновить данные";
            this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // textBoxSendDate
            // 
            this.textBoxSendDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSendDate.Location = new System.Drawing.Point(167, 114);
            this.textBoxSendDate.Name = "textBoxSendDate";
            this.textBoxSendDate.ReadOnly = true;
            this.textBoxSendDate.Size = new System.Drawing.Size(90, 20);
            this.textBoxSendDate.TabIndex = 4;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(12, 117);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(140, 13);
            this.label12.TabIndex = 40;
            this.label12.Text = "Дата отправки документа";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(336, 171);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 38;
            this.label11.Text = "Маршрут";
            // 
            // textBoxDirection
            // 
            this.textBoxDirection.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDirection.Location = new System.Drawing.Point(421, 168);
            this.textBoxDirection.Name = "textBoxDirection";
            this.textBoxDirection.ReadOnly = true;
            this.textBoxDirection.Size = new System.Drawing.Size(218, 20);
            this.textBoxDirection.TabIndex = 12;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(336, 145);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Статус";
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxStatus.Location = new System.Drawing.Point(421, 141);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Size = new System.Drawing.Size(341, 20);
            this.textBoxStatus.TabIndex = 11;
            // 
            // buttonUrl
            // 
            this.buttonUrl.Image = global::QuasaNex.Properties.Resources.SbisLogo16x16;
            this.buttonUrl.Location = new System.Drawing.Point(846, 10);
            this.buttonUrl.Name = "buttonUrl";
            this.buttonUrl.Size = new System.Drawing.Size(160, 30);
            this.buttonUrl.TabIndex = 15;
            this.buttonUrl.Text = "Перейти на сайт СБИС (Saby Docs)";
            this.buttonUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUrl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonUrl.UseVisualStyleBackColor = true;
            this.buttonUrl.Click += new System.EventHandler(this.buttonUrl_Click);
            // 
            // textBoxFileCount
            // 
            this.textBoxFileCount.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFileCount.Location = new System.Drawing.Point(195, 195);
            this.textBoxFileCount.Name = "textBoxFileCount";
            this.textBoxFileCount.ReadOnly = true;
            this.textBoxFileCount.Size = new System.Drawing.Size(62, 20);
            this.textBoxFileCount.TabIndex = 7;
            this.textBoxFileCount.Visible = false;
            // 
            // textBoxFunction
            // 
            this.textBoxFunction.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFunction.Location = new System.Drawing.Point(167, 168);
            this.textBoxFunction.Name = "textBoxFunction";
            this.textBoxFunction.ReadOnly = true;
            this.textBoxFunction.Size = new System.Drawing.Size(90, 20);
            this.textBoxFunction.TabIndex = 6;
            // 
            // textBoxReciever
            // 
            this.textBoxReciever.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxReciever.Location = new System.Drawing.Point(421, 114);
            this.textBoxReciever.Name = "textBoxReciever";
            this.textBoxReciever.ReadOnly = true;
            this.textBoxReciever.Size = new System.Drawing.Size(341, 20);
            this.textBoxReciever.TabIndex = 10;
            // 
            // textBoxSender
            // 
            this.textBoxSender.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSender.Location = new System.Drawing.Point(421, 62);
            this.textBoxSender.Name = "textBoxSender";
            this.textBoxSender.ReadOnly = true;
            this.textBoxSender.Size = new System.Drawing.Size(341, 20);
            this.textBoxSender.TabIndex = 8;
            // 
            // textBoxDate
            // 
            this.textBoxDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDate.Location = new System.Drawing.Point(167, 88);
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.ReadOnly = true;
            this.textBoxDate.Size = new System.Drawing.Size(90, 20);
            this.textBoxDate.TabIndex = 3;
            // 
            // textBoxNum
            // 
            this.textBoxNum.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxNum.Location = new System.Drawing.Point(167, 62);
            this.textBoxNum.Name = "textBoxNum";
            this.textBoxNum.ReadOnly = true;
            this.textBoxNum.Size = new System.Drawing.Size(90, 20);
            this.textBoxNum.TabIndex = 2;
            // 
            // textBoxDoc
            // 
            this.textBoxDoc.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDoc.Location = new System.Drawing.Point(167, 36);
            this.textBoxDoc.Name = "textBoxDoc";
            this.textBoxDoc.ReadOnly = true;
            this.textBoxDoc.Size = new System.Drawing.Size(595, 20);
            this.textBoxDoc.TabIndex = 1;
            // 
            // textBoxType
            // 
            this.textBoxType.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxType.Location = new System.Drawing.Point(167, 10);
            this.textBoxType.Name = "textBoxType";
            this.textBoxType.ReadOnly = true;
            this.textBoxType.Size = new System.Drawing.Size(227, 20);
            this.textBoxType.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(12, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(177, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = "Количество загруженных файлов";
            this.label8.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(12, 171);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Функция документа";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(336, 117);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "Контрагент";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(336, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Организация";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(12, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Дата документа";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Номер документа";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 20);
            this.label2.TabIndex = 18;
            this.label2.Text = "Наименование документа";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Тип документа";
            // 
            // labelIsInnerText
            // 
            this.labelIsInnerText.BackColor = System.Drawing.Color.Transparent;
            this.labelIsInnerText.Image = global::QuasaNex.Properties.Resources.Document_done_icon32x32;
            this.labelIsInnerText.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelIsInnerText.Location = new System.Drawing.Point(831, 159);
            this.labelIsInnerText.Name = "labelIsInnerText";
            this.labelIsInnerText.Size = new System.Drawing.Size(184, 35);
            this.labelIsInnerText.TabIndex = 43;
            this.labelIsInnerText.Text = "Доступность для текстового поиска";
            this.labelIsInnerText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mediaListBindingSource
            // 
            this.mediaListBindingSource.DataSource = typeof(global::QuasaNex.Domain.Items.Media.MediaList);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTag});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1018, 27);
            this.toolStrip.TabIndex = 19;
            this.toolStrip.Text = "toolStrip1";
            // 
            // tsbTag
            // 
            this.tsbTag.Image = global::QuasaNex.Properties.Resources.Tag_16x16;
            this.tsbTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTag.Name = "tsbTag";
            this.tsbTag.Size = new System.Drawing.Size(55, 24);
            this.tsbTag.Text = "Теги";
            this.tsbTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbTag.ToolTipText = "Теги – дополнительные, определяемые пользователем, атрибуты документа";
            this.tsbTag.Click += new System.EventHandler(this.tsbTag_Click);
            // 
            // SbisDocForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1018, 590);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.toolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "SbisDocForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Карточка документа из СБИС (Saby Docs) и файлах его документооборота";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SbisDocument_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFiles)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewFiles;
        private System.Windows.Forms.BindingSource mediaListBindingSource;
        private global::QuasaNex.Core.AlteredControl.TopPanel pnlTop;
        private System.Windows.Forms.TextBox textBoxFileCount;
        private System.Windows.Forms.TextBox textBoxFunction;
        private System.Windows.Forms.TextBox textBoxReciever;
        private System.Windows.Forms.TextBox textBoxSender;
        private System.Windows.Forms.TextBox textBoxDate;
        private System.Windows.Forms.TextBox textBoxNum;
        private System.Windows.Forms.TextBox textBoxDoc;
        private System.Windows.Forms.TextBox textBoxType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonUrl;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxDirection;
        private System.Windows.Forms.TextBox textBoxSendDate;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelIsInnerText;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxLastDate;
        private System.Windows.Forms.Label labelArchive;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxStorageReason;
        private System.Windows.Forms.CheckBox checkBoxArchive;
        private System.Windows.Forms.DataGridViewImageColumn ColumnImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.TextBox textBoxDepart;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button buttonComment;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFilleCount;
        private System.Windows.Forms.Label labelM4DStatus;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbTag;
    }
}
