namespace QuasaNex.Forms.DiadocCollation
{
    partial class BookCollation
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookCollation));
            this.btOpen = new System.Windows.Forms.Button();
            this.G = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabelOrg = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusXlCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusDbPresent = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusCollated = new System.Windows.Forms.ToolStripStatusLabel();
            this.cbBooks = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSheet = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.выбратьФайлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.выбратьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btViewXL = new System.Windows.Forms.ToolStripMenuItem();
            this.btExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.btCard = new System.Windows.Forms.ToolStripMenuItem();
            this.btToExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.btClose = new System.Windows.Forms.ToolStripMenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.tbBriefcase = new System.Windows.Forms.TextBox();
            this.picBox = new System.Windows.Forms.PictureBox();
            this.IL = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbByNumber = new System.Windows.Forms.CheckBox();
            this.cbByDate = new System.Windows.Forms.CheckBox();
            this.cbByINN = new System.Windows.Forms.CheckBox();
            this.cbByKPP = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbDifff = new System.Windows.Forms.CheckBox();
            this.tbInn = new System.Windows.Forms.TextBox();
            this.cbInnOnly = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbShowKPP = new System.Windows.Forms.CheckBox();
            this.cbShowSum = new System.Windows.Forms.CheckBox();
            this.colOrg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKPP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBookSumAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBookSumTax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colArxSumAll = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colArxSumTax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDbOrg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBrifInn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBrifKPP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDbDocFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDDType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.localMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.карточкаДокументаВАрхивеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.G)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.localMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOpen
            // 
            this.btOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btOpen.Location = new System.Drawing.Point(1319, 62);
            this.btOpen.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new System.Drawing.Size(27, 23);
            this.btOpen.TabIndex = 10;
            this.btOpen.Text = "...";
            this.btOpen.UseVisualStyleBackColor = true;
            this.btOpen.Click += new System.EventHandler(this.btOpen_Click);
            // 
            // G
            // 
            this.G.AllowUserToAddRows = false;
            this.G.AllowUserToDeleteRows = false;
            this.G.AllowUserToOrderColumns = true;
            this.G.AllowUserToResizeRows = false;
            this.G.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.G.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.G.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.G.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOrg,
            this.colInn,
            this.colKPP,
            this.colFileName,
            this.colStatus,
            this.colBookSumAll,
            this.colBookSumTax,
            this.colArxSumAll,
            this.colArxSumTax,
            this.colDbOrg,
            this.colBrifInn,
            this.colBrifKPP,
            this.colDbDocFile,
            this.colDDType});
            this.G.ContextMenuStrip = this.localMenu;
            this.G.EnableHeadersVisualStyles = false;
            this.G.Location = new System.Drawing.Point(9, 178);
            this.G.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.G.MultiSelect = false;
            this.G.Name = "G";
            this.G.ReadOnly = true;
            this.G.RowTemplate.ReadOnly = true;
            this.G.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.G.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.G.Size = new System.Drawing.Size(1350, 424);
            this.G.TabIndex = 12;
            this.G.DataSourceChanged += new System.EventHandler(this.G_DataSourceChanged);
            this.G.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.G_CellDoubleClick);
            this.G.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.G_CellPainting);
            this.G.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.G_ColumnHeaderMouseClick);
            this.G.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.G_RowEnter);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 62);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 21);
            this.label1.TabIndex = 11;
            this.label1.Text = "Файл данных книги покупок/продаж";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbFileName
            // 
            this.tbFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFileName.Location = new System.Drawing.Point(211, 64);
            this.tbFileName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.ReadOnly = true;
            this.tbFileName.Size = new System.Drawing.Size(1100, 20);
            this.tbFileName.TabIndex = 9;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelOrg,
            this.toolStripStatusLabel1,
            this.statusXlCount,
            this.toolStripStatusLabel2,
            this.statusDbPresent,
            this.toolStripStatusLabel3,
            this.statusCollated});
            this.statusStrip1.Location = new System.Drawing.Point(0, 615);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1359, 22);
            this.statusStrip1.TabIndex = 24;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabelOrg
            // 
            this.statusLabelOrg.Name = "statusLabelOrg";
            this.statusLabelOrg.Size = new System.Drawing.Size(79, 17);
            this.statusLabelOrg.Text = "Организация";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(127, 17);
            this.toolStripStatusLabel1.Text = "  Документов в Книге:";
            // 
            // statusXlCount
            // 
            this.statusXlCount.Name = "statusXlCount";
            this.statusXlCount.Size = new System.Drawing.Size(118, 17);
            this.statusXlCount.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(152, 17);
            this.toolStripStatusLabel2.Text = "   Документов в портфеле:";
            // 
            // statusDbPresent
            // 
            this.statusDbPresent.Name = "statusDbPresent";
            this.statusDbPresent.Size = new System.Drawing.Size(90, 17);
            this.statusDbPresent.Text = "statusDbAbsent";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(77, 17);
            this.toolStripStatusLabel3.Text = "Совпадений:";
            // 
            // statusCollated
            // 
            this.statusCollated.Name = "statusCollated";
            this.statusCollated.Size = new System.Drawing.Size(13, 17);
            this.statusCollated.Text = "0";
            // 
            // cbBooks
            // 
            this.cbBooks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBooks.Enabled = false;
            this.cbBooks.FormattingEnabled = true;
            this.cbBooks.Items.AddRange(new object[] {
            "Книга покупок",
            "Книга продаж"});
            this.cbBooks.Location = new System.Drawing.Point(212, 100);
            this.cbBooks.Name = "cbBooks";
            this.cbBooks.Size = new System.Drawing.Size(150, 21);
            this.cbBooks.TabIndex = 25;
            this.cbBooks.SelectedIndexChanged += new System.EventHandler(this.cbBooks_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(60, 103);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "Данные в файле:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(699, 103);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Дата документа с:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbSheet
            // 
            this.cbSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSheet.FormattingEnabled = true;
            this.cbSheet.Location = new System.Drawing.Point(564, 100);
            this.cbSheet.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbSheet.Name = "cbSheet";
            this.cbSheet.Size = new System.Drawing.Size(112, 21);
            this.cbSheet.TabIndex = 32;
            this.cbSheet.SelectedIndexChanged += new System.EventHandler(this.cbSheet_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(447, 103);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(109, 13);
            this.label10.TabIndex = 33;
            this.label10.Text = "Загрузить из листа:";
            // 
            // dtpFrom
            // 
            this.dtpFrom.Enabled = false;
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(805, 100);
            this.dtpFrom.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(100, 20);
            this.dtpFrom.TabIndex = 35;
            // 
            // dtpTo
            // 
            this.dtpTo.Enabled = false;
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(938, 101);
            this.dtpTo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(100, 20);
            this.dtpTo.TabIndex = 36;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(912, 104);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "по:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.выбратьФайлToolStripMenuItem,
            this.btExecute,
            this.btCard,
            this.btToExcel,
            this.btClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(1359, 55);
            this.menuStrip1.TabIndex = 37;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // выбратьФайлToolStripMenuItem
            // 
            this.выбратьФайлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.выбратьToolStripMenuItem,
            this.btViewXL});
            this.выбратьФайлToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("выбратьФайлToolStripMenuItem.Image")));
            this.выбратьФайлToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.выбратьФайлToolStripMenuItem.Name = "выбратьФайлToolStripMenuItem";
            this.выбратьФайлToolStripMenuItem.Size = new System.Drawing.Size(51, 51);
            this.выбратьФайлToolStripMenuItem.Text = " Файл";
            this.выбратьФайлToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // выбратьToolStripMenuItem
            // 
            this.выбратьToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("выбратьToolStripMenuItem.Image")));
            this.выбратьToolStripMenuItem.Name = "выбратьToolStripMenuItem";
            this.выбратьToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.выбратьToolStripMenuItem.Text = "Книга к сверке";
            this.выбратьToolStripMenuItem.ToolTipText = "Выбрать Excel - файл данных  для сравнения";
            this.выбратьToolStripMenuItem.Click += new System.EventHandler(this.выбратьToolStripMenuItem_Click);
            // 
            // btViewXL
            // 
            this.btViewXL.Image = ((System.Drawing.Image)(resources.GetObject("btViewXL.Image")));
            this.btViewXL.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btViewXL.Name = "btViewXL";
            this.btViewXL.Size = new System.Drawing.Size(221, 22);
            this.btViewXL.Text = "Просмотреть содержимое";
            this.btViewXL.ToolTipText = "Просмотреть выбранный Excel - файл данных";
            this.btViewXL.Click += new System.EventHandler(this.btViewXL_Click_1);
            // 
            // btExecute
            // 
            this.btExecute.Image = ((System.Drawing.Image)(resources.GetObject("btExecute.Image")));
            this.btExecute.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btExecute.Name = "btExecute";
            this.btExecute.Size = new System.Drawing.Size(73, 51);
            this.btExecute.Text = "Обновить";
            this.btExecute.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btExecute.ToolTipText = "Произвести сравнение данных из Excel - файла и Архива ЭДО";
            this.btExecute.Click += new System.EventHandler(this.btExecute_Click_1);
            // 
            // btCard
            // 
            this.btCard.Image = ((System.Drawing.Image)(resources.GetObject("btCard.Image")));
            this.btCard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btCard.Name = "btCard";
            this.btCard.Size = new System.Drawing.Size(182, 51);
            this.btCard.Text = "Карточка документа в Архиве";
            this.btCard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btCard.ToolTipText = "Просмотр выбранного в списке сравнения документа на сайте Диадок";
            this.btCard.Click += new System.EventHandler(this.btCard_Click);
            // 
            // btToExcel
            // 
            this.btToExcel.Image = ((System.Drawing.Image)(resources.GetObject("btToExcel.Image")));
            this.btToExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btToExcel.Name = "btToExcel";
            this.btToExcel.Size = new System.Drawing.Size(115, 51);
            this.btToExcel.Text = "Сохранить в Excel";
            this.btToExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btToExcel.ToolTipText = "Выгрузить результат сравнения в Excel";
            this.btToExcel.Click += new System.EventHandler(this.btToExcel_Click);
            // 
            // btClose
            // 
            this.btClose.Image = ((System.Drawing.Image)(resources.GetObject("btClose.Image")));
            this.btClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(65, 51);
            this.btClose.Text = "Закрыть";
            this.btClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btClose.ToolTipText = "Закрыть программу";
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(13, 143);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(191, 13);
            this.label4.TabIndex = 39;
            this.label4.Text = "Наименование портфеля:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbBriefcase
            // 
            this.tbBriefcase.Location = new System.Drawing.Point(212, 140);
            this.tbBriefcase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbBriefcase.Name = "tbBriefcase";
            this.tbBriefcase.ReadOnly = true;
            this.tbBriefcase.Size = new System.Drawing.Size(150, 20);
            this.tbBriefcase.TabIndex = 38;
            // 
            // picBox
            // 
            this.picBox.Location = new System.Drawing.Point(376, 98);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(64, 64);
            this.picBox.TabIndex = 43;
            this.picBox.TabStop = false;
            // 
            // IL
            // 
            this.IL.Images.AddStrip(new System.Drawing.Bitmap(16 * 2, 16)); // blank images
            this.IL.TransparentColor = System.Drawing.Color.Transparent;
            this.IL.Images.SetKeyName(0, "Покупкn_64_2.png");
            this.IL.Images.SetKeyName(1, "Продажи_64_2.png");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbByNumber);
            this.groupBox1.Controls.Add(this.cbByDate);
            this.groupBox1.Controls.Add(this.cbByINN);
            this.groupBox1.Controls.Add(this.cbByKPP);
            this.groupBox1.Location = new System.Drawing.Point(446, 127);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(319, 45);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Условия совпадения:";
            // 
            // cbByNumber
            // 
            this.cbByNumber.AutoSize = true;
            this.cbByNumber.Location = new System.Drawing.Point(239, 19);
            this.cbByNumber.Name = "cbByNumber";
            this.cbByNumber.Size = new System.Drawing.Size(78, 17);
            this.cbByNumber.TabIndex = 60;
            this.cbByNumber.Text = "по номеру";
            this.cbByNumber.UseVisualStyleBackColor = true;
            this.cbByNumber.CheckedChanged += new System.EventHandler(this.cbBy_CheckedChanged);
            // 
            // cbByDate
            // 
            this.cbByDate.AutoSize = true;
            this.cbByDate.Location = new System.Drawing.Point(166, 19);
            this.cbByDate.Name = "cbByDate";
            this.cbByDate.Size = new System.Drawing.Size(64, 17);
            this.cbByDate.TabIndex = 55;
            this.cbByDate.Text = "по дате";
            this.cbByDate.UseVisualStyleBackColor = true;
            this.cbByDate.CheckedChanged += new System.EventHandler(this.cbBy_CheckedChanged);
            // 
            // cbByINN
            // 
            this.cbByINN.AutoSize = true;
            this.cbByINN.Location = new System.Drawing.Point(14, 19);
            this.cbByINN.Name = "cbByINN";
            this.cbByINN.Size = new System.Drawing.Size(65, 17);
            this.cbByINN.TabIndex = 45;
            this.cbByINN.Text = "по ИНН";
            this.cbByINN.UseVisualStyleBackColor = true;
            this.cbByINN.CheckedChanged += new System.EventHandler(this.cbBy_CheckedChanged);
            // 
            // cbByKPP
            // 
            this.cbByKPP.AutoSize = true;
            this.cbByKPP.Location = new System.Drawing.Point(90, 19);
            this.cbByKPP.Name = "cbByKPP";
            this.cbByKPP.Size = new System.Drawing.Size(64, 17);
            this.cbByKPP.TabIndex = 50;
            this.cbByKPP.Text = "по КПП";
            this.cbByKPP.UseVisualStyleBackColor = true;
            this.cbByKPP.CheckedChanged += new System.EventHandler(this.cbBy_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbDifff);
            this.groupBox2.Controls.Add(this.tbInn);
            this.groupBox2.Controls.Add(this.cbInnOnly);
            this.groupBox2.Location = new System.Drawing.Point(924, 127);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 45);
            this.groupBox2.TabIndex = 46;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Фильтр: отображать только";
            // 
            // cbDifff
            // 
            this.cbDifff.AutoSize = true;
            this.cbDifff.Location = new System.Drawing.Point(173, 19);
            this.cbDifff.Name = "cbDifff";
            this.cbDifff.Size = new System.Drawing.Size(108, 17);
            this.cbDifff.TabIndex = 45;
            this.cbDifff.Text = "Без совпадений";
            this.cbDifff.UseVisualStyleBackColor = true;
            this.cbDifff.CheckedChanged += new System.EventHandler(this.cbDifff_CheckedChanged);
            // 
            // tbInn
            // 
            this.tbInn.Location = new System.Drawing.Point(65, 17);
            this.tbInn.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbInn.Name = "tbInn";
            this.tbInn.ReadOnly = true;
            this.tbInn.Size = new System.Drawing.Size(90, 20);
            this.tbInn.TabIndex = 44;
            // 
            // cbInnOnly
            // 
            this.cbInnOnly.AutoSize = true;
            this.cbInnOnly.Location = new System.Drawing.Point(14, 19);
            this.cbInnOnly.Name = "cbInnOnly";
            this.cbInnOnly.Size = new System.Drawing.Size(53, 17);
            this.cbInnOnly.TabIndex = 43;
            this.cbInnOnly.Text = "ИНН:";
            this.cbInnOnly.UseVisualStyleBackColor = true;
            this.cbInnOnly.CheckedChanged += new System.EventHandler(this.cbInnOnly_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbShowKPP);
            this.groupBox3.Controls.Add(this.cbShowSum);
            this.groupBox3.Location = new System.Drawing.Point(771, 127);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(147, 45);
            this.groupBox3.TabIndex = 47;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Отображать";
            // 
            // cbShowKPP
            // 
            this.cbShowKPP.AutoSize = true;
            this.cbShowKPP.Location = new System.Drawing.Point(88, 19);
            this.cbShowKPP.Name = "cbShowKPP";
            this.cbShowKPP.Size = new System.Drawing.Size(49, 17);
            this.cbShowKPP.TabIndex = 47;
            this.cbShowKPP.Text = "КПП";
            this.cbShowKPP.UseVisualStyleBackColor = true;
            this.cbShowKPP.CheckedChanged += new System.EventHandler(this.cbShowKPP_CheckedChanged);
            // 
            // cbShowSum
            // 
            this.cbShowSum.AutoSize = true;
            this.cbShowSum.Location = new System.Drawing.Point(14, 19);
            this.cbShowSum.Name = "cbShowSum";
            this.cbShowSum.Size = new System.Drawing.Size(62, 17);
            this.cbShowSum.TabIndex = 46;
            this.cbShowSum.Text = "Суммы";
            this.cbShowSum.UseVisualStyleBackColor = true;
            this.cbShowSum.CheckedChanged += new System.EventHandler(this.cbShowSum_CheckedChanged);
            // 
            // colOrg
            // 
            this.colOrg.DataPropertyName = "Org";
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.AliceBlue;
            this.colOrg.DefaultCellStyle = dataGridViewCellStyle6;
            this.colOrg.FillWeight = 1F;
            this.colOrg.HeaderText = "Книга: Контрагент";
            this.colOrg.MinimumWidth = 30;
            this.colOrg.Name = "colOrg";
            this.colOrg.ReadOnly = true;
            this.colOrg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colOrg.Width = 200;
            // 
            // colInn
            // 
            this.colInn.DataPropertyName = "Inn";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.AliceBlue;
            this.colInn.DefaultCellStyle = dataGridViewCellStyle7;
            this.colInn.FillWeight = 1F;
            this.colInn.HeaderText = "Книга: ИНН";
            this.colInn.MinimumWidth = 90;
            this.colInn.Name = "colInn";
            this.colInn.ReadOnly = true;
            this.colInn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colKPP
            // 
            this.colKPP.DataPropertyName = "Kpp";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.AliceBlue;
            this.colKPP.DefaultCellStyle = dataGridViewCellStyle8;
            this.colKPP.FillWeight = 1F;
            this.colKPP.HeaderText = "Книга: КПП";
            this.colKPP.MinimumWidth = 30;
            this.colKPP.Name = "colKPP";
            this.colKPP.ReadOnly = true;
            this.colKPP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colKPP.Visible = false;
            this.colKPP.Width = 90;
            // 
            // colFileName
            // 
            this.colFileName.DataPropertyName = "DocNo";
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.AliceBlue;
            this.colFileName.DefaultCellStyle = dataGridViewCellStyle9;
            this.colFileName.FillWeight = 1F;
            this.colFileName.HeaderText = "Книга:  Номер счета-фактуры";
            this.colFileName.MinimumWidth = 45;
            this.colFileName.Name = "colFileName";
            this.colFileName.ReadOnly = true;
            this.colFileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colFileName.Width = 120;
            // 
            // colStatus
            // 
            this.colStatus.DataPropertyName = "DocDate";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle10.Format = "d";
            dataGridViewCellStyle10.NullValue = null;
            this.colStatus.DefaultCellStyle = dataGridViewCellStyle10;
            this.colStatus.FillWeight = 1F;
            this.colStatus.HeaderText = "Книга:  Дата счета-фактуры";
            this.colStatus.MinimumWidth = 100;
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colStatus.Width = 150;
            // 
            // colBookSumAll
            // 
            this.colBookSumAll.DataPropertyName = "SumAll";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle11.Format = "N2";
            dataGridViewCellStyle11.NullValue = null;
            this.colBookSumAll.DefaultCellStyle = dataGridViewCellStyle11;
            this.colBookSumAll.FillWeight = 1F;
            this.colBookSumAll.HeaderText = "Книга: Стоимость всего";
            this.colBookSumAll.MinimumWidth = 50;
            this.colBookSumAll.Name = "colBookSumAll";
            this.colBookSumAll.ReadOnly = true;
            this.colBookSumAll.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBookSumAll.Visible = false;
            // 
            // colBookSumTax
            // 
            this.colBookSumTax.DataPropertyName = "SumTax";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle12.Format = "N2";
            this.colBookSumTax.DefaultCellStyle = dataGridViewCellStyle12;
            this.colBookSumTax.FillWeight = 1F;
            this.colBookSumTax.HeaderText = "Книга: Сумма налога";
            this.colBookSumTax.MinimumWidth = 50;
            this.colBookSumTax.Name = "colBookSumTax";
            this.colBookSumTax.ReadOnly = true;
            this.colBookSumTax.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBookSumTax.Visible = false;
            // 
            // colArxSumAll
            // 
            this.colArxSumAll.DataPropertyName = "arxSumAll";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.Honeydew;
            dataGridViewCellStyle13.Format = "N2";
            this.colArxSumAll.DefaultCellStyle = dataGridViewCellStyle13;
            this.colArxSumAll.FillWeight = 1F;
            this.colArxSumAll.HeaderText = "Портфель: Стоимость всего";
            this.colArxSumAll.MinimumWidth = 50;
            this.colArxSumAll.Name = "colArxSumAll";
            this.colArxSumAll.ReadOnly = true;
            this.colArxSumAll.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colArxSumAll.Visible = false;
            // 
            // colArxSumTax
            // 
            this.colArxSumTax.DataPropertyName = "arxSumTax";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.Honeydew;
            dataGridViewCellStyle14.Format = "N2";
            this.colArxSumTax.DefaultCellStyle = dataGridViewCellStyle14;
            this.colArxSumTax.FillWeight = 1F;
            this.colArxSumTax.HeaderText = "Портфель: Сумма налога";
            this.colArxSumTax.MinimumWidth = 50;
            this.colArxSumTax.Name = "colArxSumTax";
            this.colArxSumTax.ReadOnly = true;
            this.colArxSumTax.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colArxSumTax.Visible = false;
            // 
            // colDbOrg
            // 
            this.colDbOrg.DataPropertyName = "arxOrg";
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.Honeydew;
            this.colDbOrg.DefaultCellStyle = dataGridViewCellStyle15;
            this.colDbOrg.FillWeight = 1F;
            this.colDbOrg.HeaderText = "Портфель: Контрагент";
            this.colDbOrg.MinimumWidth = 30;
            this.colDbOrg.Name = "colDbOrg";
            this.colDbOrg.ReadOnly = true;
            this.colDbOrg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDbOrg.Width = 200;
            // 
            // colBrifInn
            // 
            this.colBrifInn.DataPropertyName = "arxInn";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.Honeydew;
            this.colBrifInn.DefaultCellStyle = dataGridViewCellStyle16;
            this.colBrifInn.FillWeight = 1F;
            this.colBrifInn.HeaderText = "Портфель: ИНН";
            this.colBrifInn.MinimumWidth = 90;
            this.colBrifInn.Name = "colBrifInn";
            this.colBrifInn.ReadOnly = true;
            this.colBrifInn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // colBrifKPP
            // 
            this.colBrifKPP.DataPropertyName = "arxKpp";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Honeydew;
            this.colBrifKPP.DefaultCellStyle = dataGridViewCellStyle3;
            this.colBrifKPP.FillWeight = 1F;
            this.colBrifKPP.HeaderText = "Портфель: КПП";
            this.colBrifKPP.MinimumWidth = 30;
            this.colBrifKPP.Name = "colBrifKPP";
            this.colBrifKPP.ReadOnly = true;
            this.colBrifKPP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBrifKPP.Visible = false;
            this.colBrifKPP.Width = 90;
            // 
            // colDbDocFile
            // 
            this.colDbDocFile.DataPropertyName = "arxDocNo";
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Honeydew;
            this.colDbDocFile.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDbDocFile.FillWeight = 1F;
            this.colDbDocFile.HeaderText = "Портфель: Номер счета-фактуры";
            this.colDbDocFile.MinimumWidth = 45;
            this.colDbDocFile.Name = "colDbDocFile";
            this.colDbDocFile.ReadOnly = true;
            this.colDbDocFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colDbDocFile.Width = 120;
            // 
            // colDDType
            // 
            this.colDDType.DataPropertyName = "arxDocDate";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Honeydew;
            dataGridViewCellStyle5.Format = "d";
            dataGridViewCellStyle5.NullValue = null;
            this.colDDType.DefaultCellStyle = dataGridViewCellStyle5;
            this.colDDType.FillWeight = 1F;
            this.colDDType.HeaderText = "Портфель: Дата счета-фактуры";
            this.colDDType.MinimumWidth = 100;
            this.colDDType.Name = "colDDType";
            this.colDDType.ReadOnly = true;
            this.colDDType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.colDDType.Width = 150;
            // 
            // localMenu
            // 
            this.localMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.карточкаДокументаВАрхивеToolStripMenuItem,
            this.toolStripMenuItem1});
            this.localMenu.Name = "localMenu";
            this.localMenu.Size = new System.Drawing.Size(238, 48);
            // 
            // карточкаДокументаВАрхивеToolStripMenuItem
            // 
            this.карточкаДокументаВАрхивеToolStripMenuItem.Name = "карточкаДокументаВАрхивеToolStripMenuItem";
            this.карточкаДокументаВАрхивеToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.карточкаДокументаВАрхивеToolStripMenuItem.Text = "Карточка документа в Архиве";
            this.карточкаДокументаВАрхивеToolStripMenuItem.Click += new System.EventHandler(this.карточкаДокументаВАрхивеToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(237, 22);
            this.toolStripMenuItem1.Text = "Удалить из портфеля";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // BookCollation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1359, 637);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.picBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbBriefcase);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSheet);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbBooks);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btOpen);
            this.Controls.Add(this.G);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbFileName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BookCollation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сверка документов портфеля с книгами покупок/продаж";
            this.Load += new System.EventHandler(this.BookCollation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.G)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.localMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Button btOpen;
        protected System.Windows.Forms.DataGridView G;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.TextBox tbFileName;
        protected System.Windows.Forms.StatusStrip statusStrip1;
        protected System.Windows.Forms.ToolStripStatusLabel statusLabelOrg;
        protected System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        protected System.Windows.Forms.ToolStripStatusLabel statusXlCount;
        protected System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        protected System.Windows.Forms.ToolStripStatusLabel statusDbPresent;
        private System.Windows.Forms.ComboBox cbBooks;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.ComboBox cbSheet;
        protected System.Windows.Forms.Label label10;
        protected System.Windows.Forms.DateTimePicker dtpFrom;
        protected System.Windows.Forms.DateTimePicker dtpTo;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.MenuStrip menuStrip1;
        protected System.Windows.Forms.ToolStripMenuItem выбратьФайлToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem выбратьToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem btViewXL;
        protected System.Windows.Forms.ToolStripMenuItem btExecute;
        protected System.Windows.Forms.ToolStripMenuItem btCard;
        protected System.Windows.Forms.ToolStripMenuItem btToExcel;
        protected System.Windows.Forms.ToolStripMenuItem btClose;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.TextBox tbBriefcase;
        private System.Windows.Forms.PictureBox picBox;
        private System.Windows.Forms.ImageList IL;
        private System.Windows.Forms.ContextMenuStrip localMenu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem карточкаДокументаВАрхивеToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel statusCollated;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbByKPP;
        private System.Windows.Forms.CheckBox cbByINN;
        private System.Windows.Forms.CheckBox cbByNumber;
        private System.Windows.Forms.CheckBox cbByDate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        protected System.Windows.Forms.TextBox tbInn;
        private System.Windows.Forms.CheckBox cbInnOnly;
        private System.Windows.Forms.CheckBox cbShowKPP;
        private System.Windows.Forms.CheckBox cbShowSum;
        private System.Windows.Forms.CheckBox cbDifff;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrg;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKPP;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBookSumAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBookSumTax;
        private System.Windows.Forms.DataGridViewTextBoxColumn colArxSumAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn colArxSumTax;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDbOrg;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBrifInn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBrifKPP;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDbDocFile;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDDType;
    }
}
