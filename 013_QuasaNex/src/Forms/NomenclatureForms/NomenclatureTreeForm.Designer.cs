namespace QuasaNex.Forms.NomenclatureForms
{
    partial class NomenclatureTreeForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NomenclatureTreeForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStripNomenc = new System.Windows.Forms.ToolStrip();
            this.tspAdd = new System.Windows.Forms.ToolStripButton();
            this.tspEdit = new System.Windows.Forms.ToolStripButton();
            this.tspDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tspSearchDoc = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripTextBoxSearch = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tspPaste = new System.Windows.Forms.ToolStripButton();
            this.tspImportFromExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddExpand = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSwitchView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUnfold = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStripNomenc = new System.Windows.Forms.StatusStrip();
            this.imageListDist = new System.Windows.Forms.ImageList(this.components);
            this.pnlTree = new System.Windows.Forms.Panel();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.treeViewNomenc = new System.Windows.Forms.TreeView();
            this.labelTreeInfo = new System.Windows.Forms.Label();
            this.panelTreeFind = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.dgvNomen = new System.Windows.Forms.DataGridView();
            this.colYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.beginDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.indexNmcDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayDepartNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayOrgNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.docCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kindDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kindNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.remarkDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.storageDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subjectIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.departamentIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.storageMonthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fillingRulesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomenRowBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblRowCount = new System.Windows.Forms.Label();
            this.toolStripDropDownButtonApply = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripNomenc.SuspendLayout();
            this.pnlTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.panelTreeFind.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNomen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nomenRowBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripNomenc
            // 
            this.toolStripNomenc.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripNomenc.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripNomenc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspAdd,
            this.tspEdit,
            this.tspDelete,
            this.toolStripSeparator1,
            this.tspSearchDoc,
            this.toolStripSeparator2,
            this.tspPaste,
            this.tspImportFromExcel,
            this.toolStripSeparator4,
            this.tsddExpand});
            this.toolStripNomenc.Location = new System.Drawing.Point(0, 0);
            this.toolStripNomenc.Name = "toolStripNomenc";
            this.toolStripNomenc.Size = new System.Drawing.Size(1171, 54);
            this.toolStripNomenc.TabIndex = 0;
            this.toolStripNomenc.Text = "toolMerilStrip";
            // 
            // tspAdd
            // 
            this.tspAdd.Image = global::QuasaNex.Properties.Resources.Add_32x32;
            this.tspAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tspAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspAdd.Name = "tspAdd";
            this.tspAdd.Size = new System.Drawing.Size(63, 51);
            this.tspAdd.Text = "Добавить";
            this.tspAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tspAdd.ToolTipText = "Добавить раздел номенклатуры дел";
            this.tspAdd.Click += new System.EventHandler(this.tspAdd_Click);
            // 
            // tspEdit
            // 
            this.tspEdit.Image = global::QuasaNex.Properties.Resources.Edit_32x32;
            this.tspEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tspEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspEdit.Name = "tspEdit";
            this.tspEdit.Size = new System.Drawing.Size(91, 51);
            this.tspEdit.Text = "Редактировать";
            this.tspEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tspEdit.ToolTipText = "Изменить раздел номенклатуры дел";
            this.tspEdit.Click += new System.EventHandler(this.tspEdit_Click);
            // 
            // tspDelete
            // 
            this.tspDelete.Image = global::QuasaNex.Properties.Resources.Delete_32x32;
            this.tspDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tspDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspDelete.Name = "tspDelete";
            this.tspDelete.Size = new System.Drawing.Size(55, 51);
            this.tspDelete.Text = "Удалить";
            this.tspDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tspDelete.ToolTipText = "Удалить раздел номенклатуры дел";
            this.tspDelete.Click += new System.EventHandler(this.tspDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
            // 
            // tspSearchDoc
            // 
            this.tspSearchDoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxSearch});
            this.tspSearchDoc.Image = global::QuasaNex.Properties.Resources.Find_32x32;
            this.tspSearchDoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tspSearchDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspSearchDoc.Name = "tspSearchDoc";
            this.tspSearchDoc.Size = new System.Drawing.Size(111, 51);
            this.tspSearchDoc.Text = "Поиск разделов";
            this.tspSearchDoc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tspSearchDoc.ToolTipText = "Режим поиска разделов номенклатуры";
            this.tspSearchDoc.Visible = false;
            this.tspSearchDoc.ButtonClick += new System.EventHandler(this.tspSearchDoc_ButtonClick);
            // 
            // toolStripTextBoxSearch
            // 
            this.toolStripTextBoxSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            this.toolStripTextBoxSearch.Size = new System.Drawing.Size(100, 23);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
            // 
            // tspPaste
            // 
            this.tspPaste.Image = global::QuasaNex.Properties.Resources.Paste_32x32;
            this.tspPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tspPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspPaste.Name = "tspPaste";
            this.tspPaste.Size = new System.Drawing.Size(124, 51);
            this.tspPaste.Text = "Загрузить из буфера";
            this.tspPaste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tspPaste.ToolTipText = "Загрузить из буфера строки номенклатуры дел, скопированные из Excel";
            this.tspPaste.Click += new System.EventHandler(this.tspPaste_Click);
            // 
            // tspImportFromExcel
            // 
            this.tspImportFromExcel.Image = global::QuasaNex.Properties.Resources.Table_32x32;
            this.tspImportFromExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tspImportFromExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tspImportFromExcel.Name = "tspImportFromExcel";
            this.tspImportFromExcel.Size = new System.Drawing.Size(110, 51);
            this.tspImportFromExcel.Text = "Загрузить из Excel";
            this.tspImportFromExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tspImportFromExcel.ToolTipText = "Загрузить номенклатуру дел из файла Excel";
            this.tspImportFromExcel.Click += new System.EventHandler(this.tspImportFromExcel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 54);
            // 
            // tsddExpand
            // 
            this.tsddExpand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRefresh,
            this.tsbSwitchView,
            this.toolStripSeparator3,
            this.tsbUnfold,
            this.tsbCollapse});
            this.tsddExpand.Image = global::QuasaNex.Properties.Resources.Windows_32x32;
            this.tsddExpand.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddExpand.Name = "tsddExpand";
            this.tsddExpand.Size = new System.Drawing.Size(45, 51);
            this.tsddExpand.Text = "Вид";
            this.tsddExpand.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripMenuItemRefresh
            // 
            this.toolStripMenuItemRefresh.Image = global::QuasaNex.Properties.Resources.Refresh_16x16;
            this.toolStripMenuItemRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemRefresh.Name = "toolStripMenuItemRefresh";
            this.toolStripMenuItemRefresh.Size = new System.Drawing.Size(159, 22);
            this.toolStripMenuItemRefresh.Text = "Обновить";
            this.toolStripMenuItemRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.toolStripMenuItemRefresh.Click += new System.EventHandler(this.toolStripMenuItemRefresh_Click);
            // 
            // tsbSwitchView
            // 
            this.tsbSwitchView.Image = global::QuasaNex.Properties.Resources.Show_16x16;
            this.tsbSwitchView.Name = "tsbSwitchView";
            this.tsbSwitchView.Size = new System.Drawing.Size(159, 22);
            this.tsbSwitchView.Text = "Табличный вид";
            this.tsbSwitchView.Click += new System.EventHandler(this.tsbSwitchView_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(156, 6);
            // 
            // tsbUnfold
            // 
            this.tsbUnfold.Image = global::QuasaNex.Properties.Resources.unfold_all_16;
            this.tsbUnfold.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbUnfold.Name = "tsbUnfold";
            this.tsbUnfold.Size = new System.Drawing.Size(159, 22);
            this.tsbUnfold.Text = "Развернуть";
            this.tsbUnfold.ToolTipText = "Развернуть узлы дерева";
            this.tsbUnfold.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // tsbCollapse
            // 
            this.tsbCollapse.Image = global::QuasaNex.Properties.Resources.collapse_all_16;
            this.tsbCollapse.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCollapse.Name = "tsbCollapse";
            this.tsbCollapse.Size = new System.Drawing.Size(159, 22);
            this.tsbCollapse.Text = "Свернуть";
            this.tsbCollapse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbCollapse.ToolTipText = "Свернуть узлы дерева";
            this.tsbCollapse.Click += new System.EventHandler(this.toolStripMenuItemExpand_Click);
            // 
            // statusStripNomenc
            // 
            this.statusStripNomenc.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStripNomenc.Location = new System.Drawing.Point(0, 589);
            this.statusStripNomenc.Name = "statusStripNomenc";
            this.statusStripNomenc.Size = new System.Drawing.Size(1171, 22);
            this.statusStripNomenc.TabIndex = 1;
            this.statusStripNomenc.Text = "statusStrip1";
            // 
            // imageListDist
            // 
            this.imageListDist.Images.AddStrip(new System.Drawing.Bitmap(16 * 10, 16)); // blank images
            this.imageListDist.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDist.Images.SetKeyName(0, "TransparentFolderГ16x16.png");
            this.imageListDist.Images.SetKeyName(1, "TransparentFolderОГ.png");
            this.imageListDist.Images.SetKeyName(2, "TransparentFolderПЗ.png");
            this.imageListDist.Images.SetKeyName(3, "TransparentFolderЭН.png");
            this.imageListDist.Images.SetKeyName(4, "TransparentFolderТП16x16.png");
            this.imageListDist.Images.SetKeyName(5, "TransparentFolderКА16x16.png");
            this.imageListDist.Images.SetKeyName(6, "TransparentFolderКВ16x16.png");
            this.imageListDist.Images.SetKeyName(7, "Background_icon16x16.png");
            this.imageListDist.Images.SetKeyName(8, "TransparentFolder16x16.png");
            this.imageListDist.Images.SetKeyName(9, "DocumentMap_16x16.png");
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.splitMain);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTree.Location = new System.Drawing.Point(0, 54);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(1171, 535);
            this.pnlTree.TabIndex = 3;
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 0);
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.treeViewNomenc);
            this.splitMain.Panel1.Controls.Add(this.labelTreeInfo);
            this.splitMain.Panel1.Controls.Add(this.panelTreeFind);
            this.splitMain.Size = new System.Drawing.Size(1171, 535);
            this.splitMain.SplitterDistance = 390;
            this.splitMain.TabIndex = 7;
            // 
            // treeViewNomenc
            // 
            this.treeViewNomenc.AllowDrop = true;
            this.treeViewNomenc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewNomenc.Location = new System.Drawing.Point(0, 30);
            this.treeViewNomenc.Name = "treeViewNomenc";
            this.treeViewNomenc.Size = new System.Drawing.Size(390, 485);
            this.treeViewNomenc.TabIndex = 5;
            this.treeViewNomenc.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewNomenc_ItemDrag);
            this.treeViewNomenc.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewNomenc_BeforeSelect);
            this.treeViewNomenc.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewNomenc_AfterSelect);
            this.treeViewNomenc.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewNomenc_NodeMouseClick);
            this.treeViewNomenc.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewNomenc_NodeMouseDoubleClick);
            this.treeViewNomenc.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewNomenc_DragDrop);
            this.treeViewNomenc.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewNomenc_DragEnter);
            this.treeViewNomenc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewNomenc_MouseDoubleClick);
            // 
            // labelTreeInfo
            // 
            this.labelTreeInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelTreeInfo.Location = new System.Drawing.Point(0, 515);
            this.labelTreeInfo.Name = "labelTreeInfo";
            this.labelTreeInfo.Size = new System.Drawing.Size(390, 20);
            this.labelTreeInfo.TabIndex = 6;
            this.labelTreeInfo.Text = "Разделов";
            this.labelTreeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelTreeFind
            // 
            this.panelTreeFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTreeFind.Controls.Add(this.button1);
            this.panelTreeFind.Controls.Add(this.textBox1);
            this.panelTreeFind.Controls.Add(this.label1);
            this.panelTreeFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTreeFind.Location = new System.Drawing.Point(0, 0);
            this.panelTreeFind.Name = "panelTreeFind";
            this.panelTreeFind.Size = new System.Drawing.Size(390, 30);
            this.panelTreeFind.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Image = global::QuasaNex.Properties.Resources.Find_16x16;
            this.button1.Location = new System.Drawing.Point(241, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(31, 22);
            this.button1.TabIndex = 2;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(48, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(192, 20);
            this.textBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Поиск";
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.dgvNomen);
            this.pnlGrid.Controls.Add(this.lblRowCount);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(1171, 611);
            this.pnlGrid.TabIndex = 4;
            // 
            // dgvNomen
            // 
            this.dgvNomen.AllowUserToAddRows = false;
            this.dgvNomen.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.dgvNomen.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvNomen.AutoGenerateColumns = false;
            this.dgvNomen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNomen.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colYear,
            this.beginDateDataGridViewTextBoxColumn,
            this.endDateDataGridViewTextBoxColumn,
            this.indexNmcDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn,
            this.displayDepartNameDataGridViewTextBoxColumn,
            this.displayOrgNameDataGridViewTextBoxColumn,
            this.Column1,
            this.docCountDataGridViewTextBoxColumn,
            this.idDataGridViewTextBoxColumn,
            this.kindDataGridViewTextBoxColumn,
            this.kindNameDataGridViewTextBoxColumn,
            this.remarkDataGridViewTextBoxColumn,
            this.storageDateDataGridViewTextBoxColumn,
            this.subjectIdDataGridViewTextBoxColumn,
            this.departamentIdDataGridViewTextBoxColumn,
            this.storageMonthDataGridViewTextBoxColumn,
            this.fillingRulesDataGridViewTextBoxColumn});
            this.dgvNomen.DataSource = this.nomenRowBindingSource;
            this.dgvNomen.Location = new System.Drawing.Point(0, 67);
            this.dgvNomen.Name = "dgvNomen";
            this.dgvNomen.ReadOnly = true;
            this.dgvNomen.RowHeadersWidth = 25;
            this.dgvNomen.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNomen.Size = new System.Drawing.Size(1171, 467);
            this.dgvNomen.TabIndex = 0;
            this.dgvNomen.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNomen_CellDoubleClick);
            this.dgvNomen.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvNomen_CellFormatting);
            this.dgvNomen.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvNomen_CellMouseDown);
            this.dgvNomen.SelectionChanged += new System.EventHandler(this.dgvNomen_SelectionChanged);
            // 
            // colYear
            // 
            this.colYear.HeaderText = "Год";
            this.colYear.MinimumWidth = 6;
            this.colYear.Name = "colYear";
            this.colYear.ReadOnly = true;
            this.colYear.Width = 50;
            // 
            // beginDateDataGridViewTextBoxColumn
            // 
            this.beginDateDataGridViewTextBoxColumn.DataPropertyName = "BeginDate";
            this.beginDateDataGridViewTextBoxColumn.HeaderText = "BeginDate";
            this.beginDateDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.beginDateDataGridViewTextBoxColumn.Name = "beginDateDataGridViewTextBoxColumn";
            this.beginDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.beginDateDataGridViewTextBoxColumn.Visible = false;
            this.beginDateDataGridViewTextBoxColumn.Width = 125;
            // 
            // endDateDataGridViewTextBoxColumn
            // 
            this.endDateDataGridViewTextBoxColumn.DataPropertyName = "EndDate";
            this.endDateDataGridViewTextBoxColumn.HeaderText = "EndDate";
            this.endDateDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.endDateDataGridViewTextBoxColumn.Name = "endDateDataGridViewTextBoxColumn";
            this.endDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.endDateDataGridViewTextBoxColumn.Visible = false;
            this.endDateDataGridViewTextBoxColumn.Width = 125;
            // 
            // indexNmcDataGridViewTextBoxColumn
            // 
            this.indexNmcDataGridViewTextBoxColumn.DataPropertyName = "IndexNmc";
            this.indexNmcDataGridViewTextBoxColumn.HeaderText = "Индекс";
            this.indexNmcDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.indexNmcDataGridViewTextBoxColumn.Name = "indexNmcDataGridViewTextBoxColumn";
            this.indexNmcDataGridViewTextBoxColumn.ReadOnly = true;
            this.indexNmcDataGridViewTextBoxColumn.Width = 60;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Наименование";
            this.nameDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.Width = 400;
            // 
            // displayDepartNameDataGridViewTextBoxColumn
            // 
            this.displayDepartNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayDepartName";
            this.displayDepartNameDataGridViewTextBoxColumn.HeaderText = "Подразделение";
            this.displayDepartNameDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.displayDepartNameDataGridViewTextBoxColumn.Name = "displayDepartNameDataGridViewTextBoxColumn";
            this.displayDepartNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.displayDepartNameDataGridViewTextBoxColumn.Width = 250;
            // 
            // displayOrgNameDataGridViewTextBoxColumn
            // 
            this.displayOrgNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayOrgName";
            this.displayOrgNameDataGridViewTextBoxColumn.HeaderText = "Организация";
            this.displayOrgNameDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.displayOrgNameDataGridViewTextBoxColumn.Name = "displayOrgNameDataGridViewTextBoxColumn";
            this.displayOrgNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.displayOrgNameDataGridViewTextBoxColumn.Width = 200;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "StorageMonthString";
            this.Column1.HeaderText = "Срок хранения";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 125;
            // 
            // docCountDataGridViewTextBoxColumn
            // 
            this.docCountDataGridViewTextBoxColumn.DataPropertyName = "DocCount";
            this.docCountDataGridViewTextBoxColumn.HeaderText = "Колич. документов";
            this.docCountDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.docCountDataGridViewTextBoxColumn.Name = "docCountDataGridViewTextBoxColumn";
            this.docCountDataGridViewTextBoxColumn.ReadOnly = true;
            this.docCountDataGridViewTextBoxColumn.Width = 70;
            // 
            // idDataGridViewTextBoxColumn
            // 
            this.idDataGridViewTextBoxColumn.DataPropertyName = "Id";
            this.idDataGridViewTextBoxColumn.HeaderText = "Id";
            this.idDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
            this.idDataGridViewTextBoxColumn.ReadOnly = true;
            this.idDataGridViewTextBoxColumn.Visible = false;
            this.idDataGridViewTextBoxColumn.Width = 125;
            // 
            // kindDataGridViewTextBoxColumn
            // 
            this.kindDataGridViewTextBoxColumn.DataPropertyName = "Kind";
            this.kindDataGridViewTextBoxColumn.HeaderText = "Kind";
            this.kindDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.kindDataGridViewTextBoxColumn.Name = "kindDataGridViewTextBoxColumn";
            this.kindDataGridViewTextBoxColumn.ReadOnly = true;
            this.kindDataGridViewTextBoxColumn.Visible = false;
            this.kindDataGridViewTextBoxColumn.Width = 125;
            // 
            // kindNameDataGridViewTextBoxColumn
            // 
            this.kindNameDataGridViewTextBoxColumn.DataPropertyName = "KindName";
            this.kindNameDataGridViewTextBoxColumn.HeaderText = "KindName";
            this.kindNameDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.kindNameDataGridViewTextBoxColumn.Name = "kindNameDataGridViewTextBoxColumn";
            this.kindNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.kindNameDataGridViewTextBoxColumn.Visible = false;
            this.kindNameDataGridViewTextBoxColumn.Width = 125;
            // 
            // remarkDataGridViewTextBoxColumn
            // 
            this.remarkDataGridViewTextBoxColumn.DataPropertyName = "Remark";
            this.remarkDataGridViewTextBoxColumn.HeaderText = "Remark";
            this.remarkDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.remarkDataGridViewTextBoxColumn.Name = "remarkDataGridViewTextBoxColumn";
            this.remarkDataGridViewTextBoxColumn.ReadOnly = true;
            this.remarkDataGridViewTextBoxColumn.Visible = false;
            this.remarkDataGridViewTextBoxColumn.Width = 125;
            // 
            // storageDateDataGridViewTextBoxColumn
            // 
            this.storageDateDataGridViewTextBoxColumn.DataPropertyName = "StorageDate";
            this.storageDateDataGridViewTextBoxColumn.HeaderText = "StorageDate";
            this.storageDateDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.storageDateDataGridViewTextBoxColumn.Name = "storageDateDataGridViewTextBoxColumn";
            this.storageDateDataGridViewTextBoxColumn.ReadOnly = true;
            this.storageDateDataGridViewTextBoxColumn.Visible = false;
            this.storageDateDataGridViewTextBoxColumn.Width = 125;
            // 
            // subjectIdDataGridViewTextBoxColumn
            // 
            this.subjectIdDataGridViewTextBoxColumn.DataPropertyName = "SubjectId";
            this.subjectIdDataGridViewTextBoxColumn.HeaderText = "SubjectId";
            this.subjectIdDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.subjectIdDataGridViewTextBoxColumn.Name = "subjectIdDataGridViewTextBoxColumn";
            this.subjectIdDataGridViewTextBoxColumn.ReadOnly = true;
            this.subjectIdDataGridViewTextBoxColumn.Visible = false;
            this.subjectIdDataGridViewTextBoxColumn.Width = 125;
            // 
            // departamentIdDataGridViewTextBoxColumn
            // 
            this.departamentIdDataGridViewTextBoxColumn.DataPropertyName = "DepartamentId";
            this.departamentIdDataGridViewTextBoxColumn.HeaderText = "DepartamentId";
            this.departamentIdDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.departamentIdDataGridViewTextBoxColumn.Name = "departamentIdDataGridViewTextBoxColumn";
            this.departamentIdDataGridViewTextBoxColumn.ReadOnly = true;
            this.departamentIdDataGridViewTextBoxColumn.Visible = false;
            this.departamentIdDataGridViewTextBoxColumn.Width = 125;
            // 
            // storageMonthDataGridViewTextBoxColumn
            // 
            this.storageMonthDataGridViewTextBoxColumn.DataPropertyName = "StorageMonth";
            this.storageMonthDataGridViewTextBoxColumn.HeaderText = "StorageMonth";
            this.storageMonthDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.storageMonthDataGridViewTextBoxColumn.Name = "storageMonthDataGridViewTextBoxColumn";
            this.storageMonthDataGridViewTextBoxColumn.ReadOnly = true;
            this.storageMonthDataGridViewTextBoxColumn.Visible = false;
            this.storageMonthDataGridViewTextBoxColumn.Width = 125;
            // 
            // fillingRulesDataGridViewTextBoxColumn
            // 
            this.fillingRulesDataGridViewTextBoxColumn.DataPropertyName = "FillingRules";
            this.fillingRulesDataGridViewTextBoxColumn.HeaderText = "FillingRules";
            this.fillingRulesDataGridViewTextBoxColumn.MinimumWidth = 6;
            this.fillingRulesDataGridViewTextBoxColumn.Name = "fillingRulesDataGridViewTextBoxColumn";
            this.fillingRulesDataGridViewTextBoxColumn.ReadOnly = true;
            this.fillingRulesDataGridViewTextBoxColumn.Visible = false;
            this.fillingRulesDataGridViewTextBoxColumn.Width = 125;
            // 
            // nomenRowBindingSource
            // 
            this.nomenRowBindingSource.DataSource = typeof(QuasaNex.Domain.Items.Nomenclature.NomenclatureRow);
            // 
            // lblRowCount
            // 
            this.lblRowCount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblRowCount.Location = new System.Drawing.Point(0, 591);
            this.lblRowCount.Name = "lblRowCount";
            this.lblRowCount.Size = new System.Drawing.Size(1171, 20);
            this.lblRowCount.TabIndex = 1;
            this.lblRowCount.Text = "label1";
            this.lblRowCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripDropDownButtonApply
            // 
            this.toolStripDropDownButtonApply.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButtonApply.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonApply.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonApply.Image")));
            this.toolStripDropDownButtonApply.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonApply.Name = "toolStripDropDownButtonApply";
            this.toolStripDropDownButtonApply.ShowDropDownArrow = false;
            this.toolStripDropDownButtonApply.Size = new System.Drawing.Size(58, 20);
            this.toolStripDropDownButtonApply.Text = "Выбрать";
            // 
            // NomenclatureTreeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1171, 611);
            this.Controls.Add(this.pnlTree);
            this.Controls.Add(this.statusStripNomenc);
            this.Controls.Add(this.toolStripNomenc);
            this.Controls.Add(this.pnlGrid);
            this.Name = "NomenclatureTreeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Разделы номенклатуры дел";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NomenclatureTreeForm_FormClosing);
            this.Load += new System.EventHandler(this.NomenclatureTreeForm_Load);
            this.toolStripNomenc.ResumeLayout(false);
            this.toolStripNomenc.PerformLayout();
            this.pnlTree.ResumeLayout(false);
            this.splitMain.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
            this.splitMain.ResumeLayout(false);
            this.panelTreeFind.ResumeLayout(false);
            this.panelTreeFind.PerformLayout();
            this.pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNomen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nomenRowBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripNomenc;
        private System.Windows.Forms.StatusStrip statusStripNomenc;
        private System.Windows.Forms.ToolStripButton tspAdd;
        private System.Windows.Forms.ToolStripButton tspEdit;
        private System.Windows.Forms.ToolStripButton tspDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ImageList imageListDist;
        private System.Windows.Forms.ToolStripDropDownButton tsddExpand;
        private System.Windows.Forms.ToolStripMenuItem tsbUnfold;
        private System.Windows.Forms.ToolStripMenuItem tsbCollapse;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.Panel pnlGrid;
        private System.Windows.Forms.DataGridView dgvNomen;
        private System.Windows.Forms.BindingSource nomenRowBindingSource;
        private System.Windows.Forms.Label lblRowCount;
        private System.Windows.Forms.ToolStripMenuItem tsbSwitchView;
        private System.Windows.Forms.ToolStripButton tspPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonApply;
        private System.Windows.Forms.ToolStripButton tspImportFromExcel;
        private System.Windows.Forms.ToolStripSplitButton tspSearchDoc;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxSearch;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYear;
        private System.Windows.Forms.DataGridViewTextBoxColumn beginDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn endDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn indexNmcDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayDepartNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayOrgNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn docCountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kindDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kindNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn remarkDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn storageDateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn subjectIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn departamentIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn storageMonthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fillingRulesDataGridViewTextBoxColumn;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.TreeView treeViewNomenc;
        private System.Windows.Forms.Panel panelTreeFind;
        private System.Windows.Forms.Label labelTreeInfo;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
    }
}
