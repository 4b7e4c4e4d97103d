namespace QuasaNex.Forms.DiadocWatcherForm
{
    partial class DiadocWatcherForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocWatcherForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.listBoxDirectories = new System.Windows.Forms.ListBox();
            this.buttonStart = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeViewOrg = new QuasaNex.Download.Diadoc.MyTreeView();
            this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonSaveInfo = new System.Windows.Forms.Button();
            this.labelStopWatch = new System.Windows.Forms.Label();
            this.buttonRemoveDir = new System.Windows.Forms.Button();
            this.buttonAddDir = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.groupBoxTakeOff = new System.Windows.Forms.GroupBox();
            this.pictureBoxState = new System.Windows.Forms.PictureBox();
            this.labelStartTime = new System.Windows.Forms.Label();
            this.dataGridViewInfo = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelFail = new System.Windows.Forms.Label();
            this.labelSuccess = new System.Windows.Forms.Label();
            this.notifyIconPumper = new System.Windows.Forms.NotifyIcon(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxTakeOff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxDirectories
            // 
            this.listBoxDirectories.FormattingEnabled = true;
            this.listBoxDirectories.Items.AddRange(new object[] {
            "1",
            "2",
            "3"});
            this.listBoxDirectories.Location = new System.Drawing.Point(17, 224);
            this.listBoxDirectories.Name = "listBoxDirectories";
            this.listBoxDirectories.Size = new System.Drawing.Size(588, 17);
            this.listBoxDirectories.TabIndex = 0;
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.Moccasin;
            this.buttonStart.Image = global::QuasaNex.Properties.Resources.Binoculars_find_search32x32;
            this.buttonStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStart.Location = new System.Drawing.Point(611, 30);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(177, 43);
            this.buttonStart.TabIndex = 1;
            this.buttonStart.Text = "Запустить мониторинг";
            this.buttonStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeViewOrg);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.buttonExit);
            this.panel1.Controls.Add(this.buttonSaveInfo);
            this.panel1.Controls.Add(this.buttonStart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 184);
            this.panel1.TabIndex = 2;
            // 
            // treeViewOrg
            // 
            this.treeViewOrg.CheckBoxes = true;
            this.treeViewOrg.ImageIndex = 0;
            this.treeViewOrg.ImageList = this.treeViewImageList;
            this.treeViewOrg.Location = new System.Drawing.Point(17, 30);
            this.treeViewOrg.Name = "treeViewOrg";
            this.treeViewOrg.SelectedImageIndex = 0;
            this.treeViewOrg.ShowNodeToolTips = true;
            this.treeViewOrg.ShowPlusMinus = false;
            this.treeViewOrg.ShowRootLines = false;
            this.treeViewOrg.Size = new System.Drawing.Size(588, 145);
            this.treeViewOrg.TabIndex = 7;
            this.treeViewOrg.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewOrg_BeforeCheck);
            // 
            // treeViewImageList
            // 
            this.treeViewImageList.Images.AddStrip(new System.Drawing.Bitmap(16 * 3, 16)); // blank images
            this.treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeViewImageList.Images.SetKeyName(0, "Home_16x16.png");
            this.treeViewImageList.Images.SetKeyName(1, "Forbidden_prohibited_icon16x16.png");
            this.treeViewImageList.Images.SetKeyName(2, "Forbidden_prohibition_road_shapes_sign_icon16x16 (2).png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Доступные организации в Диадок";
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(611, 132);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(177, 43);
            this.buttonExit.TabIndex = 5;
            this.buttonExit.Text = "Выход";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonSaveInfo
            // 
            this.buttonSaveInfo.Location = new System.Drawing.Point(611, 79);
            this.buttonSaveInfo.Name = "buttonSaveInfo";
            this.buttonSaveInfo.Size = new System.Drawing.Size(177, 43);
            this.buttonSaveInfo.TabIndex = 4;
            this.buttonSaveInfo.Text = "Cведения о текущем сеансе";
            this.buttonSaveInfo.UseVisualStyleBackColor = true;
            this.buttonSaveInfo.Click += new System.EventHandler(this.buttonSaveInfo_Click);
            // 
            // labelStopWatch
            // 
            this.labelStopWatch.AutoSize = true;
            this.labelStopWatch.Location = new System.Drawing.Point(343, 21);
            this.labelStopWatch.Name = "labelStopWatch";
            this.labelStopWatch.Size = new System.Drawing.Size(203, 13);
            this.labelStopWatch.TabIndex = 6;
            this.labelStopWatch.Text = "Длительность процесса мониторинга:";
            // 
            // buttonRemoveDir
            // 
            this.buttonRemoveDir.Enabled = false;
            this.buttonRemoveDir.Image = global::QuasaNex.Properties.Resources.Delete_16x16;
            this.buttonRemoveDir.Location = new System.Drawing.Point(740, 212);
            this.buttonRemoveDir.Name = "buttonRemoveDir";
            this.buttonRemoveDir.Size = new System.Drawing.Size(30, 29);
            this.buttonRemoveDir.TabIndex = 3;
            this.buttonRemoveDir.UseVisualStyleBackColor = true;
            this.buttonRemoveDir.Click += new System.EventHandler(this.buttonRemoveDir_Click);
            // 
            // buttonAddDir
            // 
            this.buttonAddDir.Enabled = false;
            this.buttonAddDir.Image = global::QuasaNex.Properties.Resources.Add_16x16;
            this.buttonAddDir.Location = new System.Drawing.Point(631, 244);
            this.buttonAddDir.Name = "buttonAddDir";
            this.buttonAddDir.Size = new System.Drawing.Size(30, 29);
            this.buttonAddDir.TabIndex = 2;
            this.buttonAddDir.UseVisualStyleBackColor = true;
            this.buttonAddDir.Click += new System.EventHandler(this.buttonAddDir_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.statusStrip1);
            this.panel2.Controls.Add(this.groupBoxTakeOff);
            this.panel2.Controls.Add(this.listBoxDirectories);
            this.panel2.Controls.Add(this.buttonAddDir);
            this.panel2.Controls.Add(this.buttonRemoveDir);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 184);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(800, 266);
            this.panel2.TabIndex = 3;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 244);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(800, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // groupBoxTakeOff
            // 
            this.groupBoxTakeOff.Controls.Add(this.pictureBoxState);
            this.groupBoxTakeOff.Controls.Add(this.labelStopWatch);
            this.groupBoxTakeOff.Controls.Add(this.labelStartTime);
            this.groupBoxTakeOff.Controls.Add(this.dataGridViewInfo);
            this.groupBoxTakeOff.Controls.Add(this.labelFail);
            this.groupBoxTakeOff.Controls.Add(this.labelSuccess);
            this.groupBoxTakeOff.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTakeOff.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTakeOff.Name = "groupBoxTakeOff";
            this.groupBoxTakeOff.Size = new System.Drawing.Size(800, 180);
            this.groupBoxTakeOff.TabIndex = 0;
            this.groupBoxTakeOff.TabStop = false;
            this.groupBoxTakeOff.Text = "Текущий сеанс";
            // 
            // pictureBoxState
            // 
            this.pictureBoxState.Location = new System.Drawing.Point(756, 11);
            this.pictureBoxState.Name = "pictureBoxState";
            this.pictureBoxState.Size = new System.Drawing.Size(32, 31);
            this.pictureBoxState.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxState.TabIndex = 7;
            this.pictureBoxState.TabStop = false;
            // 
            // labelStartTime
            // 
            this.labelStartTime.AutoSize = true;
            this.labelStartTime.Location = new System.Drawing.Point(14, 21);
            this.labelStartTime.Name = "labelStartTime";
            this.labelStartTime.Size = new System.Drawing.Size(150, 13);
            this.labelStartTime.TabIndex = 5;
            this.labelStartTime.Text = "Время начала мониторинга:";
            // 
            // dataGridViewInfo
            // 
            this.dataGridViewInfo.AllowUserToAddRows = false;
            this.dataGridViewInfo.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewInfo.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5});
            this.dataGridViewInfo.Location = new System.Drawing.Point(12, 48);
            this.dataGridViewInfo.Name = "dataGridViewInfo";
            this.dataGridViewInfo.ReadOnly = true;
            this.dataGridViewInfo.RowHeadersWidth = 30;
            this.dataGridViewInfo.Size = new System.Drawing.Size(776, 126);
            this.dataGridViewInfo.TabIndex = 4;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "OrgName";
            this.Column1.FillWeight = 300F;
            this.Column1.HeaderText = "Организация";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 350;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Added";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column2.HeaderText = "Добавлено";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Updated";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.HeaderText = "Обновлено";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "Skiped";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column4.HeaderText = "Пропущено";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "Errored";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column5.HeaderText = "Ошибки";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // labelFail
            // 
            this.labelFail.AutoSize = true;
            this.labelFail.Location = new System.Drawing.Point(484, 203);
            this.labelFail.Name = "labelFail";
            this.labelFail.Size = new System.Drawing.Size(131, 13);
            this.labelFail.TabIndex = 3;
            this.labelFail.Text = "Не удалось загрузить: 0";
            // 
            // labelSuccess
            // 
            this.labelSuccess.AutoSize = true;
            this.labelSuccess.Location = new System.Drawing.Point(483, 180);
            this.labelSuccess.Name = "labelSuccess";
            this.labelSuccess.Size = new System.Drawing.Size(122, 13);
            this.labelSuccess.TabIndex = 2;
            this.labelSuccess.Text = "Успешно загружено: 0";
            // 
            // notifyIconPumper
            // 
            this.notifyIconPumper.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIconPumper.BalloonTipText = "Загрузка идет уже давно";
            this.notifyIconPumper.BalloonTipTitle = "Идет загрузка";
            this.notifyIconPumper.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconPumper.Icon")));
            this.notifyIconPumper.Text = "Фоновая загрузка";
            this.notifyIconPumper.Visible = true;
            this.notifyIconPumper.Click += new System.EventHandler(this.notifyIconPumper_Click);
            this.notifyIconPumper.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconPumper_MouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip(new System.Drawing.Bitmap(16 * 2, 16)); // blank images
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Speed_fast_stopwatch_timer_icon32x32 (2).png");
            this.imageList1.Images.SetKeyName(1, "Check_money_order_payment_sign_icon_32x32.png");
            // 
            // DiadocWatcherForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DiadocWatcherForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Мониторинг документов в системе Диадок";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PumperForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBoxTakeOff.ResumeLayout(false);
            this.groupBoxTakeOff.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInfo)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListBox listBoxDirectories;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonRemoveDir;
        private System.Windows.Forms.Button buttonAddDir;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBoxTakeOff;
        private System.Windows.Forms.NotifyIcon notifyIconPumper;
        private System.Windows.Forms.Label labelFail;
        private System.Windows.Forms.Label labelSuccess;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonSaveInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList treeViewImageList;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private QuasaNex.Download.Diadoc.MyTreeView treeViewOrg;
        private System.Windows.Forms.DataGridView dataGridViewInfo;
        private System.Windows.Forms.Label labelStopWatch;
        private System.Windows.Forms.Label labelStartTime;
        private System.Windows.Forms.PictureBox pictureBoxState;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
    }
}
