namespace QuasaNex.Forms.DiadocForms
{
    partial class DiadocUser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocUser));
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelFilterOn = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeViewEmployees = new System.Windows.Forms.TreeView();
            this.imageListEmployee = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonSearchNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonSearch = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripTextBoxSearch = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSplitButtonBlock = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemBlockCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBlockAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemUnblockCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnblockAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButtonRemove = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemCurrOrg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAllOrg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelConnectStatus = new System.Windows.Forms.ToolStripLabel();
            this.toolStripFakeButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelFilterOn);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 488);
            this.panel1.Margin = new System.Windows.Forms.Padding(6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1033, 39);
            this.panel1.TabIndex = 0;
            // 
            // labelFilterOn
            // 
            this.labelFilterOn.AutoSize = true;
            this.labelFilterOn.BackColor = System.Drawing.Color.FloralWhite;
            this.labelFilterOn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelFilterOn.Location = new System.Drawing.Point(12, 7);
            this.labelFilterOn.Name = "labelFilterOn";
            this.labelFilterOn.Size = new System.Drawing.Size(110, 15);
            this.labelFilterOn.TabIndex = 1;
            this.labelFilterOn.Text = "Установлен фильтр";
            this.labelFilterOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFilterOn.Visible = false;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(943, 7);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeViewEmployees);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 54);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1033, 434);
            this.panel2.TabIndex = 1;
            // 
            // treeViewEmployees
            // 
            this.treeViewEmployees.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewEmployees.ImageIndex = 0;
            this.treeViewEmployees.ImageList = this.imageListEmployee;
            this.treeViewEmployees.Location = new System.Drawing.Point(0, 0);
            this.treeViewEmployees.Name = "treeViewEmployees";
            this.treeViewEmployees.SelectedImageIndex = 0;
            this.treeViewEmployees.Size = new System.Drawing.Size(1033, 434);
            this.treeViewEmployees.TabIndex = 0;
            this.treeViewEmployees.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEmployees_AfterSelect);
            this.treeViewEmployees.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewEmployees_NodeMouseClick);
            // 
            // imageListEmployee
            // 
            this.imageListEmployee.Images.AddStrip(new System.Drawing.Bitmap(16 * 6, 16)); // blank images
            this.imageListEmployee.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListEmployee.Images.SetKeyName(0, "5267460_construction_worker_avatar_building_hard hat_icon.png");
            this.imageListEmployee.Images.SetKeyName(1, "9004738_lock_security_padlock_secure_icon.png");
            this.imageListEmployee.Images.SetKeyName(2, "799756_production_plant_factory_icon.png");
            this.imageListEmployee.Images.SetKeyName(3, "4059758_and_architecture_contamination_factory_industrial_icon.png");
            this.imageListEmployee.Images.SetKeyName(4, "5267460_construction_worker_avatar_building_hard hat_icon.png");
            this.imageListEmployee.Images.SetKeyName(5, "3387314_crown_king_queen_royal_icon.png");
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonSearchNew,
            this.toolStripButtonDown,
            this.toolStripButtonUp,
            this.toolStripSeparator3,
            this.toolStripDropDownButtonSearch,
            this.toolStripSplitButtonBlock,
            this.toolStripSplitButtonRemove,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButtonView,
            this.toolStripSeparator1,
            this.toolStripLabelConnectStatus,
            this.toolStripFakeButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1033, 54);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonSearchNew
            // 
            this.toolStripDropDownButtonSearchNew.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonSearchNew.Image")));
            this.toolStripDropDownButtonSearchNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButtonSearchNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSearchNew.Name = "toolStripDropDownButtonSearchNew";
            this.toolStripDropDownButtonSearchNew.Size = new System.Drawing.Size(112, 51);
            this.toolStripDropDownButtonSearchNew.Text = "Поиск сотрудника";
            this.toolStripDropDownButtonSearchNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButtonSearchNew.Click += new System.EventHandler(this.toolStripDropDownButtonSearchNew_Click);
            // 
            // toolStripButtonDown
            // 
            this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDown.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDown.Image")));
            this.toolStripButtonDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDown.Name = "toolStripButtonDown";
            this.toolStripButtonDown.Size = new System.Drawing.Size(24, 51);
            this.toolStripButtonDown.Text = "toolStripButton4";
            this.toolStripButtonDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDown.ToolTipText = "Следующий найденный сотрудник";
            this.toolStripButtonDown.Visible = false;
            this.toolStripButtonDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUp.Image")));
            this.toolStripButtonUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new System.Drawing.Size(24, 51);
            this.toolStripButtonUp.Text = "toolStripButton5";
            this.toolStripButtonUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonUp.ToolTipText = "Предыдущий найденный сотрудник";
            this.toolStripButtonUp.Visible = false;
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 54);
            // 
            // toolStripDropDownButtonSearch
            // 
            this.toolStripDropDownButtonSearch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTextBoxSearch});
            this.toolStripDropDownButtonSearch.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonSearch.Image")));
            this.toolStripDropDownButtonSearch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSearch.Name = "toolStripDropDownButtonSearch";
            this.toolStripDropDownButtonSearch.Size = new System.Drawing.Size(121, 51);
            this.toolStripDropDownButtonSearch.Text = "Поиск сотрудника";
            this.toolStripDropDownButtonSearch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButtonSearch.Visible = false;
            // 
            // toolStripTextBoxSearch
            // 
            this.toolStripTextBoxSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            this.toolStripTextBoxSearch.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxSearch_KeyDown);
            // 
            // toolStripSplitButtonBlock
            // 
            this.toolStripSplitButtonBlock.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemBlockCurrent,
            this.toolStripMenuItemBlockAll,
            this.toolStripSeparator2,
            this.toolStripMenuItemUnblockCurrent,
            this.toolStripMenuItemUnblockAll});
            this.toolStripSplitButtonBlock.Enabled = false;
            this.toolStripSplitButtonBlock.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonBlock.Image")));
            this.toolStripSplitButtonBlock.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButtonBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonBlock.Name = "toolStripSplitButtonBlock";
            this.toolStripSplitButtonBlock.Size = new System.Drawing.Size(103, 51);
            this.toolStripSplitButtonBlock.Text = "Блокирование";
            this.toolStripSplitButtonBlock.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonBlock.ToolTipText = "Действия с блокированием соттрудника";
            // 
            // toolStripMenuItemBlockCurrent
            // 
            this.toolStripMenuItemBlockCurrent.Name = "toolStripMenuItemBlockCurrent";
            this.toolStripMenuItemBlockCurrent.Size = new System.Drawing.Size(362, 22);
            this.toolStripMenuItemBlockCurrent.Text = "Блокировать сотрудника в текущей организации";
            this.toolStripMenuItemBlockCurrent.Click += new System.EventHandler(this.toolStripMenuItemBlock_Click);
            // 
            // toolStripMenuItemBlockAll
            // 
            this.toolStripMenuItemBlockAll.Name = "toolStripMenuItemBlockAll";
            this.toolStripMenuItemBlockAll.Size = new System.Drawing.Size(362, 22);
            this.toolStripMenuItemBlockAll.Text = "Блокировать сотрудника во всех организациях";
            this.toolStripMenuItemBlockAll.Click += new System.EventHandler(this.toolStripMenuItemBlockAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(359, 6);
            // 
            // toolStripMenuItemUnblockCurrent
            // 
            this.toolStripMenuItemUnblockCurrent.Name = "toolStripMenuItemUnblockCurrent";
            this.toolStripMenuItemUnblockCurrent.Size = new System.Drawing.Size(362, 22);
            this.toolStripMenuItemUnblockCurrent.Text = "Разблокировать сотрудника в текущей организации";
            this.toolStripMenuItemUnblockCurrent.Click += new System.EventHandler(this.toolStripMenuItemBlock_Click);
            // 
            // toolStripMenuItemUnblockAll
            // 
            this.toolStripMenuItemUnblockAll.Name = "toolStripMenuItemUnblockAll";
            this.toolStripMenuItemUnblockAll.Size = new System.Drawing.Size(362, 22);
            this.toolStripMenuItemUnblockAll.Text = "Разблокировать сотрудника во всех организациях";
            this.toolStripMenuItemUnblockAll.Click += new System.EventHandler(this.toolStripMenuItemBlockAll_Click);
            // 
            // toolStripSplitButtonRemove
            // 
            this.toolStripSplitButtonRemove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCurrOrg,
            this.toolStripMenuItemAllOrg});
            this.toolStripSplitButtonRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonRemove.Image")));
            this.toolStripSplitButtonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonRemove.Name = "toolStripSplitButtonRemove";
            this.toolStripSplitButtonRemove.Size = new System.Drawing.Size(75, 51);
            this.toolStripSplitButtonRemove.Text = "Удаление";
            this.toolStripSplitButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripMenuItemCurrOrg
            // 
            this.toolStripMenuItemCurrOrg.Name = "toolStripMenuItemCurrOrg";
            this.toolStripMenuItemCurrOrg.Size = new System.Drawing.Size(257, 22);
            this.toolStripMenuItemCurrOrg.Text = "Удалить из текущей организации";
            this.toolStripMenuItemCurrOrg.Click += new System.EventHandler(this.toolStripMenuItemCurrOrg_Click);
            // 
            // toolStripMenuItemAllOrg
            // 
            this.toolStripMenuItemAllOrg.Name = "toolStripMenuItemAllOrg";
            this.toolStripMenuItemAllOrg.Size = new System.Drawing.Size(257, 22);
            this.toolStripMenuItemAllOrg.Text = "Удалить из всех организаций";
            this.toolStripMenuItemAllOrg.Click += new System.EventHandler(this.toolStripMenuItemAllOrg_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 54);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(24, 51);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "Отобразить организации и сотрудников";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(24, 51);
            this.toolStripButton3.Text = "toolStripButton3";
            this.toolStripButton3.ToolTipText = "Отобразить только организации";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButtonView
            // 
            this.toolStripButtonView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonView.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonView.Image")));
            this.toolStripButtonView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonView.Name = "toolStripButtonView";
            this.toolStripButtonView.Size = new System.Drawing.Size(28, 51);
            this.toolStripButtonView.Text = "toolStripButton4";
            this.toolStripButtonView.ToolTipText = "Отображение всех сотрудников в доступных организациях";
            this.toolStripButtonView.Click += new System.EventHandler(this.toolStripButtonView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
            // 
            // toolStripLabelConnectStatus
            // 
            this.toolStripLabelConnectStatus.Name = "toolStripLabelConnectStatus";
            this.toolStripLabelConnectStatus.Size = new System.Drawing.Size(0, 51);
            // 
            // toolStripFakeButton1
            // 
            this.toolStripFakeButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripFakeButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripFakeButton1.Image")));
            this.toolStripFakeButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripFakeButton1.Name = "toolStripFakeButton1";
            this.toolStripFakeButton1.Size = new System.Drawing.Size(24, 51);
            this.toolStripFakeButton1.Text = "toolStripButton4";
            this.toolStripFakeButton1.Visible = false;
            // 
            // DiadocUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(1033, 527);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Name = "DiadocUser";
            this.ShowIcon = false;
            this.Text = "Списки сотрудников доступных организаций в Диадок";
            this.Load += new System.EventHandler(this.DiadocUser_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TreeView treeViewEmployees;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonRemove;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCurrOrg;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAllOrg;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelConnectStatus;
        private System.Windows.Forms.ImageList imageListEmployee;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonBlock;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBlockCurrent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBlockAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUnblockCurrent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUnblockAll;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonView;
        private System.Windows.Forms.ToolStripButton toolStripFakeButton1;
        private System.Windows.Forms.Label labelFilterOn;
        private System.Windows.Forms.ToolStripButton toolStripButtonDown;
        private System.Windows.Forms.ToolStripButton toolStripButtonUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripDropDownButtonSearchNew;
    }
}
