namespace QuasaNex.UserActivity.Admin
{
	partial class PermBlockEditForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermBlockEditForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbCaption = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tpOrgs = new System.Windows.Forms.TabPage();
			this.btnOrgListEdit = new System.Windows.Forms.Button();
			this.gcOrgs = new System.Windows.Forms.DataGridView();
			this.idDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.objectIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.permBlockIdDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colNameOrgs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsOrgs = new System.Windows.Forms.BindingSource(this.components);
			this.tpGlobalAction = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gvGlobal = new System.Windows.Forms.DataGridView();
			this.grantDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.revokeGlobalColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsGlobal = new System.Windows.Forms.BindingSource(this.components);
			this.tpOrgActions = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnUncheckAllOrg = new System.Windows.Forms.Button();
			this.btnRevokeAllOrg = new System.Windows.Forms.Button();
			this.btnGrantAllOrg = new System.Windows.Forms.Button();
			this.gvOrg = new System.Windows.Forms.DataGridView();
			this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.revokeOrgColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsOrg = new System.Windows.Forms.BindingSource(this.components);
			this.tpDocActions = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnDecOrderNum = new System.Windows.Forms.Button();
			this.btnIncOrderNum = new System.Windows.Forms.Button();
			this.btnDeletePermDocType = new System.Windows.Forms.Button();
			this.btnEditPermDocType = new System.Windows.Forms.Button();
			this.btnAddPermDocType = new System.Windows.Forms.Button();
			this.gcDocTypeActions = new System.Windows.Forms.GroupBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnGrantAllDoc = new System.Windows.Forms.Button();
			this.btnRevokeAllDoc = new System.Windows.Forms.Button();
			this.btnUncheckAllDoc = new System.Windows.Forms.Button();
			this.gvPermMultiBlockActions = new System.Windows.Forms.DataGridView();
			this.dataGridViewCheckBoxColumn7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.revokePermMultiBlockActionsColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsPermMultiBlockActions = new System.Windows.Forms.BindingSource(this.components);
			this.gvSelectedDocs = new System.Windows.Forms.DataGridView();
			this.DisplayText = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.idDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.permMultiBlockIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.docTypeIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsPermDocTypeEdit = new System.Windows.Forms.BindingSource(this.components);
			this.lbSelectedDocTypes = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.gvPermMultiBlock = new System.Windows.Forms.DataGridView();
			this.displayTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.idDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.permBlockIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.itemTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.orderNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsPermMultiBlock = new System.Windows.Forms.BindingSource(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.tpNomencAction = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.btnDecOrderNumNomenc = new System.Windows.Forms.Button();
			this.btnIncOrderNumNomenc = new System.Windows.Forms.Button();
			this.btnDeletePermNomenc = new System.Windows.Forms.Button();
			this.btnEditPermNomenc = new System.Windows.Forms.Button();
			this.btnAddPermNomenc = new System.Windows.Forms.Button();
			this.gcNomencActions = new System.Windows.Forms.GroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnGrantAllNomenc = new System.Windows.Forms.Button();
			this.btnRevokeAllNomenc = new System.Windows.Forms.Button();
			this.btnUncheckAllNomenc = new System.Windows.Forms.Button();
			this.gvPermNomencMultiBlockActions = new System.Windows.Forms.DataGridView();
			this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsPermMultiBlockNomencActions = new System.Windows.Forms.BindingSource(this.components);
			this.gvSelectedNomenc = new System.Windows.Forms.DataGridView();
			this.DisplayTextNomenc = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.permMultiBlockIdDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nomencIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.idDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsPermNomencEdit = new System.Windows.Forms.BindingSource(this.components);
			this.lbSelectedNomenc = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.gvPermNomencMultiBlock = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bsPermMultiBlockNomenc = new System.Windows.Forms.BindingSource(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.panel2.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tpOrgs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcOrgs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsOrgs)).BeginInit();
			this.tpGlobalAction.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvGlobal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsGlobal)).BeginInit();
			this.tpOrgActions.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvOrg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsOrg)).BeginInit();
			this.tpDocActions.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gcDocTypeActions.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvPermMultiBlockActions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlockActions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSelectedDocs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermDocTypeEdit)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPermMultiBlock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlock)).BeginInit();
			this.tpNomencAction.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.gcNomencActions.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gvPermNomencMultiBlockActions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlockNomencActions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSelectedNomenc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermNomencEdit)).BeginInit();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPermNomencMultiBlock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlockNomenc)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lbCaption);
			this.panel1.Controls.Add(this.pictureBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 498);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(826, 63);
			this.panel1.TabIndex = 0;
			this.panel1.Visible = false;
			// 
			// lbCaption
			// 
			this.lbCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lbCaption.Location = new System.Drawing.Point(60, 12);
			this.lbCaption.Name = "lbCaption";
			this.lbCaption.Size = new System.Drawing.Size(716, 46);
			this.lbCaption.TabIndex = 3;
			this.lbCaption.Text = resources.GetString("lbCaption.Text");
			this.lbCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox
			// 
			this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
			this.pictureBox.Location = new System.Drawing.Point(12, 12);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(32, 32);
			this.pictureBox.TabIndex = 2;
			this.pictureBox.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Controls.Add(this.btnOk);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 451);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(826, 47);
			this.panel2.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Image = global::QuasaNex.UserActivity.Properties.Resources.Close_16x16;
			this.btnCancel.Location = new System.Drawing.Point(714, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Image = global::QuasaNex.UserActivity.Properties.Resources.Apply_16x16;
			this.btnOk.Location = new System.Drawing.Point(608, 10);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(100, 25);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "Применить";
			this.btnOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tpOrgs);
			this.tabControl.Controls.Add(this.tpGlobalAction);
			this.tabControl.Controls.Add(this.tpOrgActions);
			this.tabControl.Controls.Add(this.tpDocActions);
			this.tabControl.Controls.Add(this.tpNomencAction);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(826, 451);
			this.tabControl.TabIndex = 2;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tpOrgs
			// 
			this.tpOrgs.Controls.Add(this.btnOrgListEdit);
			this.tpOrgs.Controls.Add(this.gcOrgs);
			this.tpOrgs.Location = new System.Drawing.Point(4, 22);
			this.tpOrgs.Name = "tpOrgs";
			this.tpOrgs.Padding = new System.Windows.Forms.Padding(3);
			this.tpOrgs.Size = new System.Drawing.Size(818, 425);
			this.tpOrgs.TabIndex = 3;
			this.tpOrgs.Text = "Организации";
			this.tpOrgs.UseVisualStyleBackColor = true;
			// 
			// btnOrgListEdit
			// 
			this.btnOrgListEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOrgListEdit.Location = new System.Drawing.Point(700, 6);
			this.btnOrgListEdit.Name = "btnOrgListEdit";
			this.btnOrgListEdit.Size = new System.Drawing.Size(110, 23);
			this.btnOrgListEdit.TabIndex = 6;
			this.btnOrgListEdit.Text = "Изменить ...";
			this.btnOrgListEdit.UseVisualStyleBackColor = true;
			this.btnOrgListEdit.Click += new System.EventHandler(this.btnOrgListEdit_Click);
			// 
			// gcOrgs
			// 
			this.gcOrgs.AllowUserToAddRows = false;
			this.gcOrgs.AllowUserToDeleteRows = false;
			this.gcOrgs.AutoGenerateColumns = false;
			this.gcOrgs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gcOrgs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idDataGridViewTextBoxColumn2,
            this.objectIdDataGridViewTextBoxColumn,
            this.permBlockIdDataGridViewTextBoxColumn1,
            this.colNameOrgs});
			this.gcOrgs.DataSource = this.bsOrgs;
			this.gcOrgs.Dock = System.Windows.Forms.DockStyle.Left;
			this.gcOrgs.Location = new System.Drawing.Point(3, 3);
			this.gcOrgs.MultiSelect = false;
			this.gcOrgs.Name = "gcOrgs";
			this.gcOrgs.ReadOnly = true;
			this.gcOrgs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gcOrgs.Size = new System.Drawing.Size(691, 419);
			this.gcOrgs.TabIndex = 5;
			this.gcOrgs.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gcOrgs_CellContentClick);
			this.gcOrgs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gcOrgs_CellFormatting);
			// 
			// idDataGridViewTextBoxColumn2
			// 
			this.idDataGridViewTextBoxColumn2.DataPropertyName = "Id";
			this.idDataGridViewTextBoxColumn2.HeaderText = "Id";
			this.idDataGridViewTextBoxColumn2.Name = "idDataGridViewTextBoxColumn2";
			this.idDataGridViewTextBoxColumn2.ReadOnly = true;
			this.idDataGridViewTextBoxColumn2.Visible = false;
			// 
			// objectIdDataGridViewTextBoxColumn
			// 
			this.objectIdDataGridViewTextBoxColumn.DataPropertyName = "ObjectId";
			this.objectIdDataGridViewTextBoxColumn.HeaderText = "ObjectId";
			this.objectIdDataGridViewTextBoxColumn.Name = "objectIdDataGridViewTextBoxColumn";
			this.objectIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.objectIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// permBlockIdDataGridViewTextBoxColumn1
			// 
			this.permBlockIdDataGridViewTextBoxColumn1.DataPropertyName = "PermBlockId";
			this.permBlockIdDataGridViewTextBoxColumn1.HeaderText = "PermBlockId";
			this.permBlockIdDataGridViewTextBoxColumn1.Name = "permBlockIdDataGridViewTextBoxColumn1";
			this.permBlockIdDataGridViewTextBoxColumn1.ReadOnly = true;
			this.permBlockIdDataGridViewTextBoxColumn1.Visible = false;
			// 
			// colNameOrgs
			// 
			this.colNameOrgs.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colNameOrgs.HeaderText = "Наименование организации";
			this.colNameOrgs.Name = "colNameOrgs";
			this.colNameOrgs.ReadOnly = true;
			// 
			// bsOrgs
			// 
			this.bsOrgs.DataSource = typeof(QuasaNex.Domain.Items.Security.Perm.PermObjectEdit);
			// 
			// tpGlobalAction
			// 
			this.tpGlobalAction.Controls.Add(this.groupBox1);
			this.tpGlobalAction.Location = new System.Drawing.Point(4, 22);
			this.tpGlobalAction.Name = "tpGlobalAction";
			this.tpGlobalAction.Padding = new System.Windows.Forms.Padding(3);
			this.tpGlobalAction.Size = new System.Drawing.Size(818, 425);
			this.tpGlobalAction.TabIndex = 0;
			this.tpGlobalAction.Text = "Общие действия";
			this.tpGlobalAction.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gvGlobal);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(812, 419);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Действия, не связанные с конкретной организацией";
			// 
			// gvGlobal
			// 
			this.gvGlobal.AllowUserToAddRows = false;
			this.gvGlobal.AllowUserToDeleteRows = false;
			this.gvGlobal.AutoGenerateColumns = false;
			this.gvGlobal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvGlobal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.grantDataGridViewCheckBoxColumn,
            this.revokeGlobalColumn,
            this.descriptionDataGridViewTextBoxColumn});
			this.gvGlobal.DataSource = this.bsGlobal;
			this.gvGlobal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gvGlobal.Location = new System.Drawing.Point(3, 16);
			this.gvGlobal.MultiSelect = false;
			this.gvGlobal.Name = "gvGlobal";
			this.gvGlobal.RowHeadersVisible = false;
			this.gvGlobal.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvGlobal.Size = new System.Drawing.Size(806, 400);
			this.gvGlobal.TabIndex = 3;
			this.gvGlobal.CurrentCellDirtyStateChanged += new System.EventHandler(this.gvGlobal_CurrentCellDirtyStateChanged);
			// 
			// grantDataGridViewCheckBoxColumn
			// 
			this.grantDataGridViewCheckBoxColumn.DataPropertyName = "Grant";
			this.grantDataGridViewCheckBoxColumn.HeaderText = "Разрешено";
			this.grantDataGridViewCheckBoxColumn.Name = "grantDataGridViewCheckBoxColumn";
			// 
			// revokeGlobalColumn
			// 
			this.revokeGlobalColumn.DataPropertyName = "Revoke";
			this.revokeGlobalColumn.HeaderText = "Запрещено";
			this.revokeGlobalColumn.Name = "revokeGlobalColumn";
			// 
			// descriptionDataGridViewTextBoxColumn
			// 
			this.descriptionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
			this.descriptionDataGridViewTextBoxColumn.HeaderText = "Действие";
			this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
			this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// bsGlobal
			// 
			this.bsGlobal.DataSource = typeof(QuasaNex.UserActivity.Admin.PermissionDesc);
			// 
			// tpOrgActions
			// 
			this.tpOrgActions.Controls.Add(this.groupBox2);
			this.tpOrgActions.Location = new System.Drawing.Point(4, 22);
			this.tpOrgActions.Name = "tpOrgActions";
			this.tpOrgActions.Padding = new System.Windows.Forms.Padding(3);
			this.tpOrgActions.Size = new System.Drawing.Size(818, 425);
			this.tpOrgActions.TabIndex = 1;
			this.tpOrgActions.Text = "С моими организациями";
			this.tpOrgActions.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnUncheckAllOrg);
			this.groupBox2.Controls.Add(this.btnRevokeAllOrg);
			this.groupBox2.Controls.Add(this.btnGrantAllOrg);
			this.groupBox2.Controls.Add(this.gvOrg);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(3, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(812, 419);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Действия, не связанные с конкретной организацией";
			// 
			// btnUncheckAllOrg
			// 
			this.btnUncheckAllOrg.Location = new System.Drawing.Point(240, 250);
			this.btnUncheckAllOrg.Name = "btnUncheckAllOrg";
			this.btnUncheckAllOrg.Size = new System.Drawing.Size(111, 23);
			this.btnUncheckAllOrg.TabIndex = 6;
			this.btnUncheckAllOrg.Text = "Снять все отметки";
			this.btnUncheckAllOrg.UseVisualStyleBackColor = true;
			this.btnUncheckAllOrg.Click += new System.EventHandler(this.btnUncheckAllOrg_Click);
			// 
			// btnRevokeAllOrg
			// 
			this.btnRevokeAllOrg.Location = new System.Drawing.Point(123, 250);
			this.btnRevokeAllOrg.Name = "btnRevokeAllOrg";
			this.btnRevokeAllOrg.Size = new System.Drawing.Size(111, 23);
			this.btnRevokeAllOrg.TabIndex = 5;
			this.btnRevokeAllOrg.Text = "Запретить все";
			this.btnRevokeAllOrg.UseVisualStyleBackColor = true;
			this.btnRevokeAllOrg.Click += new System.EventHandler(this.btnRevokeAllOrg_Click);
			// 
			// btnGrantAllOrg
			// 
			this.btnGrantAllOrg.Location = new System.Drawing.Point(6, 250);
			this.btnGrantAllOrg.Name = "btnGrantAllOrg";
			this.btnGrantAllOrg.Size = new System.Drawing.Size(111, 23);
			this.btnGrantAllOrg.TabIndex = 4;
			this.btnGrantAllOrg.Text = "Разрешить все";
			this.btnGrantAllOrg.UseVisualStyleBackColor = true;
			this.btnGrantAllOrg.Click += new System.EventHandler(this.btnGrantAllOrg_Click);
			// 
			// gvOrg
			// 
			this.gvOrg.AllowUserToAddRows = false;
			this.gvOrg.AllowUserToDeleteRows = false;
			this.gvOrg.AutoGenerateColumns = false;
			this.gvOrg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvOrg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.revokeOrgColumn,
            this.dataGridViewTextBoxColumn1});
			this.gvOrg.DataSource = this.bsOrg;
			this.gvOrg.Location = new System.Drawing.Point(3, 16);
			this.gvOrg.MultiSelect = false;
			this.gvOrg.Name = "gvOrg";
			this.gvOrg.RowHeadersVisible = false;
			this.gvOrg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvOrg.Size = new System.Drawing.Size(780, 228);
			this.gvOrg.TabIndex = 3;
			this.gvOrg.CurrentCellDirtyStateChanged += new System.EventHandler(this.gvOrg_CurrentCellDirtyStateChanged);
			// 
			// dataGridViewCheckBoxColumn1
			// 
			this.dataGridViewCheckBoxColumn1.DataPropertyName = "Grant";
			this.dataGridViewCheckBoxColumn1.HeaderText = "Разрешено";
			this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
			// 
			// revokeOrgColumn
			// 
			this.revokeOrgColumn.DataPropertyName = "Revoke";
			this.revokeOrgColumn.HeaderText = "Запрещено";
			this.revokeOrgColumn.Name = "revokeOrgColumn";
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "Description";
			this.dataGridViewTextBoxColumn1.HeaderText = "Действие";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// bsOrg
			// 
			this.bsOrg.DataSource = typeof(QuasaNex.UserActivity.Admin.PermissionDesc);
			// 
			// tpDocActions
			// 
			this.tpDocActions.Controls.Add(this.groupBox3);
			this.tpDocActions.Location = new System.Drawing.Point(4, 22);
			this.tpDocActions.Name = "tpDocActions";
			this.tpDocActions.Padding = new System.Windows.Forms.Padding(3);
			this.tpDocActions.Size = new System.Drawing.Size(818, 425);
			this.tpDocActions.TabIndex = 2;
			this.tpDocActions.Text = "Действия с документами выбранных типов";
			this.tpDocActions.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnDecOrderNum);
			this.groupBox3.Controls.Add(this.btnIncOrderNum);
			this.groupBox3.Controls.Add(this.btnDeletePermDocType);
			this.groupBox3.Controls.Add(this.btnEditPermDocType);
			this.groupBox3.Controls.Add(this.btnAddPermDocType);
			this.groupBox3.Controls.Add(this.gcDocTypeActions);
			this.groupBox3.Controls.Add(this.gvSelectedDocs);
			this.groupBox3.Controls.Add(this.lbSelectedDocTypes);
			this.groupBox3.Controls.Add(this.groupBox4);
			this.groupBox3.Controls.Add(this.gvPermMultiBlock);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(3, 3);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(812, 419);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Действия с документами следующих типов";
			// 
			// btnDecOrderNum
			// 
			this.btnDecOrderNum.Image = global::QuasaNex.UserActivity.Properties.Resources.MoveDown_16x16;
			this.btnDecOrderNum.Location = new System.Drawing.Point(12, 160);
			this.btnDecOrderNum.Name = "btnDecOrderNum";
			this.btnDecOrderNum.Size = new System.Drawing.Size(25, 25);
			this.btnDecOrderNum.TabIndex = 22;
			this.btnDecOrderNum.UseVisualStyleBackColor = true;
			this.btnDecOrderNum.Click += new System.EventHandler(this.btnDecOrderNum_Click);
			// 
			// btnIncOrderNum
			// 
			this.btnIncOrderNum.Image = global::QuasaNex.UserActivity.Properties.Resources.MoveUp_16x16;
			this.btnIncOrderNum.Location = new System.Drawing.Point(12, 129);
			this.btnIncOrderNum.Name = "btnIncOrderNum";
			this.btnIncOrderNum.Size = new System.Drawing.Size(25, 25);
			this.btnIncOrderNum.TabIndex = 21;
			this.btnIncOrderNum.UseVisualStyleBackColor = true;
			this.btnIncOrderNum.Click += new System.EventHandler(this.btnIncOrderNum_Click);
			// 
			// btnDeletePermDocType
			// 
			this.btnDeletePermDocType.Image = global::QuasaNex.UserActivity.Properties.Resources.Delete_16x16;
			this.btnDeletePermDocType.Location = new System.Drawing.Point(12, 98);
			this.btnDeletePermDocType.Name = "btnDeletePermDocType";
			this.btnDeletePermDocType.Size = new System.Drawing.Size(25, 25);
			this.btnDeletePermDocType.TabIndex = 20;
			this.btnDeletePermDocType.UseVisualStyleBackColor = true;
			this.btnDeletePermDocType.Click += new System.EventHandler(this.btnDeletePermDocType_Click);
			// 
			// btnEditPermDocType
			// 
			this.btnEditPermDocType.Image = global::QuasaNex.UserActivity.Properties.Resources.Edit_16x16;
			this.btnEditPermDocType.Location = new System.Drawing.Point(12, 67);
			this.btnEditPermDocType.Name = "btnEditPermDocType";
			this.btnEditPermDocType.Size = new System.Drawing.Size(25, 25);
			this.btnEditPermDocType.TabIndex = 19;
			this.btnEditPermDocType.UseVisualStyleBackColor = true;
			this.btnEditPermDocType.Click += new System.EventHandler(this.btnEditPermDocType_Click);
			// 
			// btnAddPermDocType
			// 
			this.btnAddPermDocType.Image = global::QuasaNex.UserActivity.Properties.Resources.Add_16x16;
			this.btnAddPermDocType.Location = new System.Drawing.Point(12, 36);
			this.btnAddPermDocType.Name = "btnAddPermDocType";
			this.btnAddPermDocType.Size = new System.Drawing.Size(25, 25);
			this.btnAddPermDocType.TabIndex = 18;
			this.btnAddPermDocType.UseVisualStyleBackColor = true;
			this.btnAddPermDocType.Click += new System.EventHandler(this.btnAddPermDocType_Click);
			// 
			// gcDocTypeActions
			// 
			this.gcDocTypeActions.Controls.Add(this.panel3);
			this.gcDocTypeActions.Controls.Add(this.gvPermMultiBlockActions);
			this.gcDocTypeActions.Location = new System.Drawing.Point(14, 199);
			this.gcDocTypeActions.Name = "gcDocTypeActions";
			this.gcDocTypeActions.Size = new System.Drawing.Size(792, 214);
			this.gcDocTypeActions.TabIndex = 8;
			this.gcDocTypeActions.TabStop = false;
			this.gcDocTypeActions.Text = "Права на действия с документами выбранных типов";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnGrantAllDoc);
			this.panel3.Controls.Add(this.btnRevokeAllDoc);
			this.panel3.Controls.Add(this.btnUncheckAllDoc);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(3, 177);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(786, 34);
			this.panel3.TabIndex = 12;
			// 
			// btnGrantAllDoc
			// 
			this.btnGrantAllDoc.Location = new System.Drawing.Point(3, 5);
			this.btnGrantAllDoc.Name = "btnGrantAllDoc";
			this.btnGrantAllDoc.Size = new System.Drawing.Size(111, 23);
			this.btnGrantAllDoc.TabIndex = 9;
			this.btnGrantAllDoc.Text = "Разрешить все";
			this.btnGrantAllDoc.UseVisualStyleBackColor = true;
			this.btnGrantAllDoc.Click += new System.EventHandler(this.btnGrantAllDoc_Click);
			// 
			// btnRevokeAllDoc
			// 
			this.btnRevokeAllDoc.Location = new System.Drawing.Point(120, 5);
			this.btnRevokeAllDoc.Name = "btnRevokeAllDoc";
			this.btnRevokeAllDoc.Size = new System.Drawing.Size(111, 23);
			this.btnRevokeAllDoc.TabIndex = 10;
			this.btnRevokeAllDoc.Text = "Запретить все";
			this.btnRevokeAllDoc.UseVisualStyleBackColor = true;
			this.btnRevokeAllDoc.Click += new System.EventHandler(this.btnRevokeAllDoc_Click);
			// 
			// btnUncheckAllDoc
			// 
			this.btnUncheckAllDoc.Location = new System.Drawing.Point(237, 5);
			this.btnUncheckAllDoc.Name = "btnUncheckAllDoc";
			this.btnUncheckAllDoc.Size = new System.Drawing.Size(111, 23);
			this.btnUncheckAllDoc.TabIndex = 11;
			this.btnUncheckAllDoc.Text = "Снять все отметки";
			this.btnUncheckAllDoc.UseVisualStyleBackColor = true;
			this.btnUncheckAllDoc.Click += new System.EventHandler(this.btnUncheckAllDoc_Click);
			// 
			// gvPermMultiBlockActions
			// 
			this.gvPermMultiBlockActions.AllowUserToAddRows = false;
			this.gvPermMultiBlockActions.AllowUserToDeleteRows = false;
			this.gvPermMultiBlockActions.AllowUserToResizeRows = false;
			this.gvPermMultiBlockActions.AutoGenerateColumns = false;
			this.gvPermMultiBlockActions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvPermMultiBlockActions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn7,
            this.revokePermMultiBlockActionsColumn,
            this.dataGridViewTextBoxColumn4});
			this.gvPermMultiBlockActions.DataSource = this.bsPermMultiBlockActions;
			this.gvPermMultiBlockActions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gvPermMultiBlockActions.Location = new System.Drawing.Point(3, 16);
			this.gvPermMultiBlockActions.MultiSelect = false;
			this.gvPermMultiBlockActions.Name = "gvPermMultiBlockActions";
			this.gvPermMultiBlockActions.RowHeadersVisible = false;
			this.gvPermMultiBlockActions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvPermMultiBlockActions.Size = new System.Drawing.Size(786, 195);
			this.gvPermMultiBlockActions.TabIndex = 5;
			this.gvPermMultiBlockActions.CurrentCellDirtyStateChanged += new System.EventHandler(this.gvPermMultiBlockActions_CurrentCellDirtyStateChanged);
			// 
			// dataGridViewCheckBoxColumn7
			// 
			this.dataGridViewCheckBoxColumn7.DataPropertyName = "Grant";
			this.dataGridViewCheckBoxColumn7.HeaderText = "Разрешено";
			this.dataGridViewCheckBoxColumn7.Name = "dataGridViewCheckBoxColumn7";
			// 
			// revokePermMultiBlockActionsColumn
			// 
			this.revokePermMultiBlockActionsColumn.DataPropertyName = "Revoke";
			this.revokePermMultiBlockActionsColumn.HeaderText = "Запрещено";
			this.revokePermMultiBlockActionsColumn.Name = "revokePermMultiBlockActionsColumn";
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn4.DataPropertyName = "Description";
			this.dataGridViewTextBoxColumn4.HeaderText = "Действие";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// bsPermMultiBlockActions
			// 
			this.bsPermMultiBlockActions.DataSource = typeof(QuasaNex.UserActivity.Admin.PermissionDesc);
			// 
			// gvSelectedDocs
			// 
			this.gvSelectedDocs.AllowUserToAddRows = false;
			this.gvSelectedDocs.AllowUserToDeleteRows = false;
			this.gvSelectedDocs.AllowUserToResizeRows = false;
			this.gvSelectedDocs.AutoGenerateColumns = false;
			this.gvSelectedDocs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvSelectedDocs.ColumnHeadersVisible = false;
			this.gvSelectedDocs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DisplayText,
            this.idDataGridViewTextBoxColumn1,
            this.permMultiBlockIdDataGridViewTextBoxColumn,
            this.docTypeIdDataGridViewTextBoxColumn});
			this.gvSelectedDocs.DataSource = this.bsPermDocTypeEdit;
			this.gvSelectedDocs.Location = new System.Drawing.Point(340, 36);
			this.gvSelectedDocs.MultiSelect = false;
			this.gvSelectedDocs.Name = "gvSelectedDocs";
			this.gvSelectedDocs.ReadOnly = true;
			this.gvSelectedDocs.RowHeadersVisible = false;
			this.gvSelectedDocs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvSelectedDocs.Size = new System.Drawing.Size(466, 149);
			this.gvSelectedDocs.TabIndex = 7;
			this.gvSelectedDocs.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gvSelectedDocs_CellFormatting);
			// 
			// DisplayText
			// 
			this.DisplayText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DisplayText.HeaderText = "DisplayText";
			this.DisplayText.Name = "DisplayText";
			this.DisplayText.ReadOnly = true;
			// 
			// idDataGridViewTextBoxColumn1
			// 
			this.idDataGridViewTextBoxColumn1.DataPropertyName = "Id";
			this.idDataGridViewTextBoxColumn1.HeaderText = "Id";
			this.idDataGridViewTextBoxColumn1.Name = "idDataGridViewTextBoxColumn1";
			this.idDataGridViewTextBoxColumn1.ReadOnly = true;
			this.idDataGridViewTextBoxColumn1.Visible = false;
			this.idDataGridViewTextBoxColumn1.Width = 5;
			// 
			// permMultiBlockIdDataGridViewTextBoxColumn
			// 
			this.permMultiBlockIdDataGridViewTextBoxColumn.DataPropertyName = "PermMultiBlockId";
			this.permMultiBlockIdDataGridViewTextBoxColumn.HeaderText = "PermMultiBlockId";
			this.permMultiBlockIdDataGridViewTextBoxColumn.Name = "permMultiBlockIdDataGridViewTextBoxColumn";
			this.permMultiBlockIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.permMultiBlockIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// docTypeIdDataGridViewTextBoxColumn
			// 
			this.docTypeIdDataGridViewTextBoxColumn.DataPropertyName = "DocTypeId";
			this.docTypeIdDataGridViewTextBoxColumn.HeaderText = "DocTypeId";
			this.docTypeIdDataGridViewTextBoxColumn.Name = "docTypeIdDataGridViewTextBoxColumn";
			this.docTypeIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.docTypeIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// bsPermDocTypeEdit
			// 
			this.bsPermDocTypeEdit.DataSource = typeof(QuasaNex.Domain.Items.Security.Perm.PermDocTypeEdit);
			// 
			// lbSelectedDocTypes
			// 
			this.lbSelectedDocTypes.AutoSize = true;
			this.lbSelectedDocTypes.Location = new System.Drawing.Point(337, 20);
			this.lbSelectedDocTypes.Name = "lbSelectedDocTypes";
			this.lbSelectedDocTypes.Size = new System.Drawing.Size(364, 13);
			this.lbSelectedDocTypes.TabIndex = 6;
			this.lbSelectedDocTypes.Text = "Выбранные права распространяются на документы следующих типов";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.pictureBox1);
			this.groupBox4.Location = new System.Drawing.Point(254, 36);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(80, 149);
			this.groupBox4.TabIndex = 5;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Приоритет";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::QuasaNex.UserActivity.Properties.Resources.black_sort_dec;
			this.pictureBox1.Location = new System.Drawing.Point(9, 19);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(60, 100);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 16;
			this.pictureBox1.TabStop = false;
			// 
			// gvPermMultiBlock
			// 
			this.gvPermMultiBlock.AllowUserToAddRows = false;
			this.gvPermMultiBlock.AllowUserToDeleteRows = false;
			this.gvPermMultiBlock.AllowUserToResizeRows = false;
			this.gvPermMultiBlock.AutoGenerateColumns = false;
			this.gvPermMultiBlock.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvPermMultiBlock.ColumnHeadersVisible = false;
			this.gvPermMultiBlock.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.displayTextDataGridViewTextBoxColumn,
            this.idDataGridViewTextBoxColumn,
            this.permBlockIdDataGridViewTextBoxColumn,
            this.itemTypeDataGridViewTextBoxColumn,
            this.orderNumDataGridViewTextBoxColumn,
            this.mDataGridViewTextBoxColumn,
            this.vDataGridViewTextBoxColumn});
			this.gvPermMultiBlock.DataSource = this.bsPermMultiBlock;
			this.gvPermMultiBlock.Location = new System.Drawing.Point(40, 36);
			this.gvPermMultiBlock.MultiSelect = false;
			this.gvPermMultiBlock.Name = "gvPermMultiBlock";
			this.gvPermMultiBlock.ReadOnly = true;
			this.gvPermMultiBlock.RowHeadersVisible = false;
			this.gvPermMultiBlock.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvPermMultiBlock.Size = new System.Drawing.Size(208, 149);
			this.gvPermMultiBlock.TabIndex = 4;
			this.gvPermMultiBlock.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvPermMultiBlock_CellClick);
			// 
			// displayTextDataGridViewTextBoxColumn
			// 
			this.displayTextDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.displayTextDataGridViewTextBoxColumn.DataPropertyName = "DisplayText";
			this.displayTextDataGridViewTextBoxColumn.HeaderText = "DisplayText";
			this.displayTextDataGridViewTextBoxColumn.Name = "displayTextDataGridViewTextBoxColumn";
			this.displayTextDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// idDataGridViewTextBoxColumn
			// 
			this.idDataGridViewTextBoxColumn.DataPropertyName = "Id";
			this.idDataGridViewTextBoxColumn.HeaderText = "Id";
			this.idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
			this.idDataGridViewTextBoxColumn.ReadOnly = true;
			this.idDataGridViewTextBoxColumn.Visible = false;
			// 
			// permBlockIdDataGridViewTextBoxColumn
			// 
			this.permBlockIdDataGridViewTextBoxColumn.DataPropertyName = "PermBlockId";
			this.permBlockIdDataGridViewTextBoxColumn.HeaderText = "PermBlockId";
			this.permBlockIdDataGridViewTextBoxColumn.Name = "permBlockIdDataGridViewTextBoxColumn";
			this.permBlockIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.permBlockIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// itemTypeDataGridViewTextBoxColumn
			// 
			this.itemTypeDataGridViewTextBoxColumn.DataPropertyName = "ItemType";
			this.itemTypeDataGridViewTextBoxColumn.HeaderText = "ItemType";
			this.itemTypeDataGridViewTextBoxColumn.Name = "itemTypeDataGridViewTextBoxColumn";
			this.itemTypeDataGridViewTextBoxColumn.ReadOnly = true;
			this.itemTypeDataGridViewTextBoxColumn.Visible = false;
			// 
			// orderNumDataGridViewTextBoxColumn
			// 
			this.orderNumDataGridViewTextBoxColumn.DataPropertyName = "OrderNum";
			this.orderNumDataGridViewTextBoxColumn.HeaderText = "OrderNum";
			this.orderNumDataGridViewTextBoxColumn.Name = "orderNumDataGridViewTextBoxColumn";
			this.orderNumDataGridViewTextBoxColumn.ReadOnly = true;
			this.orderNumDataGridViewTextBoxColumn.Visible = false;
			// 
			// mDataGridViewTextBoxColumn
			// 
			this.mDataGridViewTextBoxColumn.DataPropertyName = "M";
			this.mDataGridViewTextBoxColumn.HeaderText = "M";
			this.mDataGridViewTextBoxColumn.Name = "mDataGridViewTextBoxColumn";
			this.mDataGridViewTextBoxColumn.ReadOnly = true;
			this.mDataGridViewTextBoxColumn.Visible = false;
			// 
			// vDataGridViewTextBoxColumn
			// 
			this.vDataGridViewTextBoxColumn.DataPropertyName = "V";
			this.vDataGridViewTextBoxColumn.HeaderText = "V";
			this.vDataGridViewTextBoxColumn.Name = "vDataGridViewTextBoxColumn";
			this.vDataGridViewTextBoxColumn.ReadOnly = true;
			this.vDataGridViewTextBoxColumn.Visible = false;
			// 
			// bsPermMultiBlock
			// 
			this.bsPermMultiBlock.DataSource = typeof(QuasaNex.Domain.Items.Security.Perm.PermMultiBlockEdit);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(37, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(139, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Список типов документов";
			// 
			// tpNomencAction
			// 
			this.tpNomencAction.Controls.Add(this.groupBox5);
			this.tpNomencAction.Location = new System.Drawing.Point(4, 22);
			this.tpNomencAction.Name = "tpNomencAction";
			this.tpNomencAction.Padding = new System.Windows.Forms.Padding(3);
			this.tpNomencAction.Size = new System.Drawing.Size(818, 425);
			this.tpNomencAction.TabIndex = 4;
			this.tpNomencAction.Text = "Действия с документами разделов номенклатуры дел";
			this.tpNomencAction.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.btnDecOrderNumNomenc);
			this.groupBox5.Controls.Add(this.btnIncOrderNumNomenc);
			this.groupBox5.Controls.Add(this.btnDeletePermNomenc);
			this.groupBox5.Controls.Add(this.btnEditPermNomenc);
			this.groupBox5.Controls.Add(this.btnAddPermNomenc);
			this.groupBox5.Controls.Add(this.gcNomencActions);
			this.groupBox5.Controls.Add(this.gvSelectedNomenc);
			this.groupBox5.Controls.Add(this.lbSelectedNomenc);
			this.groupBox5.Controls.Add(this.groupBox7);
			this.groupBox5.Controls.Add(this.gvPermNomencMultiBlock);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox5.Location = new System.Drawing.Point(3, 3);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(812, 419);
			this.groupBox5.TabIndex = 0;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Действия с документами в разделах номенклатуры дел";
			// 
			// btnDecOrderNumNomenc
			// 
			this.btnDecOrderNumNomenc.Image = global::QuasaNex.UserActivity.Properties.Resources.MoveDown_16x16;
			this.btnDecOrderNumNomenc.Location = new System.Drawing.Point(12, 160);
			this.btnDecOrderNumNomenc.Name = "btnDecOrderNumNomenc";
			this.btnDecOrderNumNomenc.Size = new System.Drawing.Size(25, 25);
			this.btnDecOrderNumNomenc.TabIndex = 22;
			this.btnDecOrderNumNomenc.UseVisualStyleBackColor = true;
			this.btnDecOrderNumNomenc.Click += new System.EventHandler(this.btnDecOrderNumNomenc_Click);
			// 
			// btnIncOrderNumNomenc
			// 
			this.btnIncOrderNumNomenc.Image = global::QuasaNex.UserActivity.Properties.Resources.MoveUp_16x16;
			this.btnIncOrderNumNomenc.Location = new System.Drawing.Point(12, 129);
			this.btnIncOrderNumNomenc.Name = "btnIncOrderNumNomenc";
			this.btnIncOrderNumNomenc.Size = new System.Drawing.Size(25, 25);
			this.btnIncOrderNumNomenc.TabIndex = 21;
			this.btnIncOrderNumNomenc.UseVisualStyleBackColor = true;
			this.btnIncOrderNumNomenc.Click += new System.EventHandler(this.btnIncOrderNumNomenc_Click);
			// 
			// btnDeletePermNomenc
			// 
			this.btnDeletePermNomenc.Image = global::QuasaNex.UserActivity.Properties.Resources.Delete_16x16;
			this.btnDeletePermNomenc.Location = new System.Drawing.Point(12, 98);
			this.btnDeletePermNomenc.Name = "btnDeletePermNomenc";
			this.btnDeletePermNomenc.Size = new System.Drawing.Size(25, 25);
			this.btnDeletePermNomenc.TabIndex = 20;
			this.btnDeletePermNomenc.UseVisualStyleBackColor = true;
			this.btnDeletePermNomenc.Click += new System.EventHandler(this.btnDeletePermNomenc_Click);
			// 
			// btnEditPermNomenc
			// 
			this.btnEditPermNomenc.Image = global::QuasaNex.UserActivity.Properties.Resources.Edit_16x16;
			this.btnEditPermNomenc.Location = new System.Drawing.Point(12, 67);
			this.btnEditPermNomenc.Name = "btnEditPermNomenc";
			this.btnEditPermNomenc.Size = new System.Drawing.Size(25, 25);
			this.btnEditPermNomenc.TabIndex = 19;
			this.btnEditPermNomenc.UseVisualStyleBackColor = true;
			this.btnEditPermNomenc.Click += new System.EventHandler(this.btnEditPermNomenc_Click);
			// 
			// btnAddPermNomenc
			// 
			this.btnAddPermNomenc.Image = global::QuasaNex.UserActivity.Properties.Resources.Add_16x16;
			this.btnAddPermNomenc.Location = new System.Drawing.Point(12, 36);
			this.btnAddPermNomenc.Name = "btnAddPermNomenc";
			this.btnAddPermNomenc.Size = new System.Drawing.Size(25, 25);
			this.btnAddPermNomenc.TabIndex = 18;
			this.btnAddPermNomenc.UseVisualStyleBackColor = true;
			this.btnAddPermNomenc.Click += new System.EventHandler(this.btnAddPermNomenc_Click);
			// 
			// gcNomencActions
			// 
			this.gcNomencActions.Controls.Add(this.panel4);
			this.gcNomencActions.Controls.Add(this.gvPermNomencMultiBlockActions);
			this.gcNomencActions.Location = new System.Drawing.Point(14, 199);
			this.gcNomencActions.Name = "gcNomencActions";
			this.gcNomencActions.Size = new System.Drawing.Size(792, 214);
			this.gcNomencActions.TabIndex = 8;
			this.gcNomencActions.TabStop = false;
			this.gcNomencActions.Text = "Права на действия с документами разделов номенклатуры дел";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.btnGrantAllNomenc);
			this.panel4.Controls.Add(this.btnRevokeAllNomenc);
			this.panel4.Controls.Add(this.btnUncheckAllNomenc);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(3, 177);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(786, 34);
			this.panel4.TabIndex = 12;
			// 
			// btnGrantAllNomenc
			// 
			this.btnGrantAllNomenc.Location = new System.Drawing.Point(3, 5);
			this.btnGrantAllNomenc.Name = "btnGrantAllNomenc";
			this.btnGrantAllNomenc.Size = new System.Drawing.Size(111, 23);
			this.btnGrantAllNomenc.TabIndex = 9;
			this.btnGrantAllNomenc.Text = "Разрешить все";
			this.btnGrantAllNomenc.UseVisualStyleBackColor = true;
			this.btnGrantAllNomenc.Click += new System.EventHandler(this.btnGrantAllNomenc_Click);
			// 
			// btnRevokeAllNomenc
			// 
			this.btnRevokeAllNomenc.Location = new System.Drawing.Point(120, 5);
			this.btnRevokeAllNomenc.Name = "btnRevokeAllNomenc";
			this.btnRevokeAllNomenc.Size = new System.Drawing.Size(111, 23);
			this.btnRevokeAllNomenc.TabIndex = 10;
			this.btnRevokeAllNomenc.Text = "Запретить все";
			this.btnRevokeAllNomenc.UseVisualStyleBackColor = true;
			this.btnRevokeAllNomenc.Click += new System.EventHandler(this.btnRevokeAllNomenc_Click);
			// 
			// btnUncheckAllNomenc
			// 
			this.btnUncheckAllNomenc.Location = new System.Drawing.Point(237, 5);
			this.btnUncheckAllNomenc.Name = "btnUncheckAllNomenc";
			this.btnUncheckAllNomenc.Size = new System.Drawing.Size(111, 23);
			this.btnUncheckAllNomenc.TabIndex = 11;
			this.btnUncheckAllNomenc.Text = "Снять все отметки";
			this.btnUncheckAllNomenc.UseVisualStyleBackColor = true;
			this.btnUncheckAllNomenc.Click += new System.EventHandler(this.btnUncheckAllNomenc_Click);
			// 
			// gvPermNomencMultiBlockActions
			// 
			this.gvPermNomencMultiBlockActions.AllowUserToAddRows = false;
			this.gvPermNomencMultiBlockActions.AllowUserToDeleteRows = false;
			this.gvPermNomencMultiBlockActions.AllowUserToResizeRows = false;
			this.gvPermNomencMultiBlockActions.AutoGenerateColumns = false;
			this.gvPermNomencMultiBlockActions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvPermNomencMultiBlockActions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn2,
            this.dataGridViewCheckBoxColumn3,
            this.dataGridViewTextBoxColumn2});
			this.gvPermNomencMultiBlockActions.DataSource = this.bsPermMultiBlockNomencActions;
			this.gvPermNomencMultiBlockActions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gvPermNomencMultiBlockActions.Location = new System.Drawing.Point(3, 16);
			this.gvPermNomencMultiBlockActions.MultiSelect = false;
			this.gvPermNomencMultiBlockActions.Name = "gvPermNomencMultiBlockActions";
			this.gvPermNomencMultiBlockActions.RowHeadersVisible = false;
			this.gvPermNomencMultiBlockActions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvPermNomencMultiBlockActions.Size = new System.Drawing.Size(786, 195);
			this.gvPermNomencMultiBlockActions.TabIndex = 5;
			this.gvPermNomencMultiBlockActions.CurrentCellDirtyStateChanged += new System.EventHandler(this.gvPermNomencMultiBlockActions_CurrentCellDirtyStateChanged);
			// 
			// dataGridViewCheckBoxColumn2
			// 
			this.dataGridViewCheckBoxColumn2.DataPropertyName = "Grant";
			this.dataGridViewCheckBoxColumn2.HeaderText = "Разрешено";
			this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
			// 
			// dataGridViewCheckBoxColumn3
			// 
			this.dataGridViewCheckBoxColumn3.DataPropertyName = "Revoke";
			this.dataGridViewCheckBoxColumn3.HeaderText = "Запрещено";
			this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.DataPropertyName = "Description";
			this.dataGridViewTextBoxColumn2.HeaderText = "Действие";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// bsPermMultiBlockNomencActions
			// 
			this.bsPermMultiBlockNomencActions.DataSource = typeof(QuasaNex.UserActivity.Admin.PermissionDesc);
			// 
			// gvSelectedNomenc
			// 
			this.gvSelectedNomenc.AllowUserToAddRows = false;
			this.gvSelectedNomenc.AllowUserToDeleteRows = false;
			this.gvSelectedNomenc.AllowUserToResizeRows = false;
			this.gvSelectedNomenc.AutoGenerateColumns = false;
			this.gvSelectedNomenc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvSelectedNomenc.ColumnHeadersVisible = false;
			this.gvSelectedNomenc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DisplayTextNomenc,
            this.permMultiBlockIdDataGridViewTextBoxColumn1,
            this.nomencIdDataGridViewTextBoxColumn,
            this.idDataGridViewTextBoxColumn3});
			this.gvSelectedNomenc.DataSource = this.bsPermNomencEdit;
			this.gvSelectedNomenc.Location = new System.Drawing.Point(340, 36);
			this.gvSelectedNomenc.MultiSelect = false;
			this.gvSelectedNomenc.Name = "gvSelectedNomenc";
			this.gvSelectedNomenc.ReadOnly = true;
			this.gvSelectedNomenc.RowHeadersVisible = false;
			this.gvSelectedNomenc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvSelectedNomenc.Size = new System.Drawing.Size(469, 149);
			this.gvSelectedNomenc.TabIndex = 7;
			this.gvSelectedNomenc.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gvSelectedNomenc_CellFormatting);
			// 
			// DisplayTextNomenc
			// 
			this.DisplayTextNomenc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.DisplayTextNomenc.HeaderText = "DisplayText";
			this.DisplayTextNomenc.Name = "DisplayTextNomenc";
			this.DisplayTextNomenc.ReadOnly = true;
			// 
			// permMultiBlockIdDataGridViewTextBoxColumn1
			// 
			this.permMultiBlockIdDataGridViewTextBoxColumn1.DataPropertyName = "PermMultiBlockId";
			this.permMultiBlockIdDataGridViewTextBoxColumn1.HeaderText = "PermMultiBlockId";
			this.permMultiBlockIdDataGridViewTextBoxColumn1.Name = "permMultiBlockIdDataGridViewTextBoxColumn1";
			this.permMultiBlockIdDataGridViewTextBoxColumn1.ReadOnly = true;
			this.permMultiBlockIdDataGridViewTextBoxColumn1.Visible = false;
			// 
			// nomencIdDataGridViewTextBoxColumn
			// 
			this.nomencIdDataGridViewTextBoxColumn.DataPropertyName = "NomencId";
			this.nomencIdDataGridViewTextBoxColumn.HeaderText = "NomencId";
			this.nomencIdDataGridViewTextBoxColumn.Name = "nomencIdDataGridViewTextBoxColumn";
			this.nomencIdDataGridViewTextBoxColumn.ReadOnly = true;
			this.nomencIdDataGridViewTextBoxColumn.Visible = false;
			// 
			// idDataGridViewTextBoxColumn3
			// 
			this.idDataGridViewTextBoxColumn3.DataPropertyName = "Id";
			this.idDataGridViewTextBoxColumn3.HeaderText = "Id";
			this.idDataGridViewTextBoxColumn3.Name = "idDataGridViewTextBoxColumn3";
			this.idDataGridViewTextBoxColumn3.ReadOnly = true;
			this.idDataGridViewTextBoxColumn3.Visible = false;
			this.idDataGridViewTextBoxColumn3.Width = 5;
			// 
			// bsPermNomencEdit
			// 
			this.bsPermNomencEdit.DataSource = typeof(QuasaNex.Domain.Items.Security.Perm.PermNomencEdit);
			// 
			// lbSelectedNomenc
			// 
			this.lbSelectedNomenc.AutoSize = true;
			this.lbSelectedNomenc.Location = new System.Drawing.Point(337, 20);
			this.lbSelectedNomenc.Name = "lbSelectedNomenc";
			this.lbSelectedNomenc.Size = new System.Drawing.Size(419, 13);
			this.lbSelectedNomenc.TabIndex = 6;
			this.lbSelectedNomenc.Text = "Выбранные права распространяются на следующие разделы номенклатуры дел";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.pictureBox2);
			this.groupBox7.Location = new System.Drawing.Point(254, 36);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(80, 149);
			this.groupBox7.TabIndex = 5;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Приоритет";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::QuasaNex.UserActivity.Properties.Resources.black_sort_dec;
			this.pictureBox2.Location = new System.Drawing.Point(9, 19);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(60, 100);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 16;
			this.pictureBox2.TabStop = false;
			// 
			// gvPermNomencMultiBlock
			// 
			this.gvPermNomencMultiBlock.AllowUserToAddRows = false;
			this.gvPermNomencMultiBlock.AllowUserToDeleteRows = false;
			this.gvPermNomencMultiBlock.AllowUserToResizeRows = false;
			this.gvPermNomencMultiBlock.AutoGenerateColumns = false;
			this.gvPermNomencMultiBlock.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gvPermNomencMultiBlock.ColumnHeadersVisible = false;
			this.gvPermNomencMultiBlock.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10,
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewTextBoxColumn12,
            this.dataGridViewTextBoxColumn13,
            this.dataGridViewTextBoxColumn14});
			this.gvPermNomencMultiBlock.DataSource = this.bsPermMultiBlockNomenc;
			this.gvPermNomencMultiBlock.Location = new System.Drawing.Point(40, 36);
			this.gvPermNomencMultiBlock.MultiSelect = false;
			this.gvPermNomencMultiBlock.Name = "gvPermNomencMultiBlock";
			this.gvPermNomencMultiBlock.ReadOnly = true;
			this.gvPermNomencMultiBlock.RowHeadersVisible = false;
			this.gvPermNomencMultiBlock.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gvPermNomencMultiBlock.Size = new System.Drawing.Size(208, 149);
			this.gvPermNomencMultiBlock.TabIndex = 4;
			this.gvPermNomencMultiBlock.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvPermNomencMultiBlock_CellClick);
			// 
			// dataGridViewTextBoxColumn8
			// 
			this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn8.DataPropertyName = "DisplayText";
			this.dataGridViewTextBoxColumn8.HeaderText = "DisplayText";
			this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
			this.dataGridViewTextBoxColumn8.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn9
			// 
			this.dataGridViewTextBoxColumn9.DataPropertyName = "Id";
			this.dataGridViewTextBoxColumn9.HeaderText = "Id";
			this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
			this.dataGridViewTextBoxColumn9.ReadOnly = true;
			this.dataGridViewTextBoxColumn9.Visible = false;
			// 
			// dataGridViewTextBoxColumn10
			// 
			this.dataGridViewTextBoxColumn10.DataPropertyName = "PermBlockId";
			this.dataGridViewTextBoxColumn10.HeaderText = "PermBlockId";
			this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
			this.dataGridViewTextBoxColumn10.ReadOnly = true;
			this.dataGridViewTextBoxColumn10.Visible = false;
			// 
			// dataGridViewTextBoxColumn11
			// 
			this.dataGridViewTextBoxColumn11.DataPropertyName = "ItemType";
			this.dataGridViewTextBoxColumn11.HeaderText = "ItemType";
			this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
			this.dataGridViewTextBoxColumn11.ReadOnly = true;
			this.dataGridViewTextBoxColumn11.Visible = false;
			// 
			// dataGridViewTextBoxColumn12
			// 
			this.dataGridViewTextBoxColumn12.DataPropertyName = "OrderNum";
			this.dataGridViewTextBoxColumn12.HeaderText = "OrderNum";
			this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
			this.dataGridViewTextBoxColumn12.ReadOnly = true;
			this.dataGridViewTextBoxColumn12.Visible = false;
			// 
			// dataGridViewTextBoxColumn13
			// 
			this.dataGridViewTextBoxColumn13.DataPropertyName = "M";
			this.dataGridViewTextBoxColumn13.HeaderText = "M";
			this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
			this.dataGridViewTextBoxColumn13.ReadOnly = true;
			this.dataGridViewTextBoxColumn13.Visible = false;
			// 
			// dataGridViewTextBoxColumn14
			// 
			this.dataGridViewTextBoxColumn14.DataPropertyName = "V";
			this.dataGridViewTextBoxColumn14.HeaderText = "V";
			this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
			this.dataGridViewTextBoxColumn14.ReadOnly = true;
			this.dataGridViewTextBoxColumn14.Visible = false;
			// 
			// bsPermMultiBlockNomenc
			// 
			this.bsPermMultiBlockNomenc.DataSource = typeof(QuasaNex.Domain.Items.Security.Perm.PermMultiBlockEdit);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(37, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(193, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Список разделов номенклатуры дел";
			// 
			// PermBlockEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(826, 561);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "PermBlockEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Права базовой роли для всех пользователей и ролей";
			this.Load += new System.EventHandler(this.PermBlockEditForm_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.panel2.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tpOrgs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcOrgs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsOrgs)).EndInit();
			this.tpGlobalAction.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvGlobal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsGlobal)).EndInit();
			this.tpOrgActions.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvOrg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsOrg)).EndInit();
			this.tpDocActions.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.gcDocTypeActions.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvPermMultiBlockActions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlockActions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSelectedDocs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermDocTypeEdit)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPermMultiBlock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlock)).EndInit();
			this.tpNomencAction.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.gcNomencActions.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gvPermNomencMultiBlockActions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlockNomencActions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvSelectedNomenc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermNomencEdit)).EndInit();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPermNomencMultiBlock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsPermMultiBlockNomenc)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lbCaption;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tpGlobalAction;
		private System.Windows.Forms.TabPage tpOrgActions;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DataGridView gvGlobal;
		private System.Windows.Forms.BindingSource bsGlobal;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnUncheckAllOrg;
		private System.Windows.Forms.Button btnRevokeAllOrg;
		private System.Windows.Forms.Button btnGrantAllOrg;
		private System.Windows.Forms.DataGridView gvOrg;
		private System.Windows.Forms.BindingSource bsOrg;
		private System.Windows.Forms.TabPage tpDocActions;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.DataGridView gvPermMultiBlock;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnUncheckAllDoc;
		private System.Windows.Forms.Button btnRevokeAllDoc;
		private System.Windows.Forms.Button btnGrantAllDoc;
		private System.Windows.Forms.GroupBox gcDocTypeActions;
		private System.Windows.Forms.DataGridView gvPermMultiBlockActions;
		private System.Windows.Forms.DataGridView gvSelectedDocs;
		private System.Windows.Forms.Label lbSelectedDocTypes;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnDecOrderNum;
		private System.Windows.Forms.Button btnIncOrderNum;
		private System.Windows.Forms.Button btnDeletePermDocType;
		private System.Windows.Forms.Button btnEditPermDocType;
		private System.Windows.Forms.Button btnAddPermDocType;
		private System.Windows.Forms.BindingSource bsPermMultiBlockActions;
		private System.Windows.Forms.BindingSource bsPermMultiBlock;
		private System.Windows.Forms.TabPage tpOrgs;
		private System.Windows.Forms.Button btnOrgListEdit;
		private System.Windows.Forms.DataGridView gcOrgs;
		private System.Windows.Forms.DataGridViewCheckBoxColumn grantDataGridViewCheckBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn revokeGlobalColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
		private System.Windows.Forms.DataGridViewCheckBoxColumn revokeOrgColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn7;
		private System.Windows.Forms.DataGridViewCheckBoxColumn revokePermMultiBlockActionsColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.BindingSource bsPermDocTypeEdit;
		private System.Windows.Forms.DataGridViewTextBoxColumn displayTextDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn permBlockIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn itemTypeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn orderNumDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn areaTypeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn mDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn vDataGridViewTextBoxColumn;
		private System.Windows.Forms.BindingSource bsOrgs;
		private System.Windows.Forms.DataGridViewTextBoxColumn colNameOrgs;
		private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn objectIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn permBlockIdDataGridViewTextBoxColumn1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TabPage tpNomencAction;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button btnDecOrderNumNomenc;
		private System.Windows.Forms.Button btnIncOrderNumNomenc;
		private System.Windows.Forms.Button btnDeletePermNomenc;
		private System.Windows.Forms.Button btnEditPermNomenc;
		private System.Windows.Forms.Button btnAddPermNomenc;
		private System.Windows.Forms.GroupBox gcNomencActions;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button btnGrantAllNomenc;
		private System.Windows.Forms.Button btnRevokeAllNomenc;
		private System.Windows.Forms.Button btnUncheckAllNomenc;
		private System.Windows.Forms.DataGridView gvPermNomencMultiBlockActions;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
		private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridView gvSelectedNomenc;
		private System.Windows.Forms.Label lbSelectedNomenc;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.DataGridView gvPermNomencMultiBlock;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.BindingSource bsPermNomencEdit;
		private System.Windows.Forms.BindingSource bsPermMultiBlockNomencActions;
		private System.Windows.Forms.BindingSource bsPermMultiBlockNomenc;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
		private System.Windows.Forms.DataGridViewTextBoxColumn DisplayText;
		private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn permMultiBlockIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn docTypeIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn DisplayTextNomenc;
		private System.Windows.Forms.DataGridViewTextBoxColumn permMultiBlockIdDataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn nomencIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn idDataGridViewTextBoxColumn3;
	}
}
