namespace QuasaNex.Forms.SchemeForms
{
    partial class SchemeViewForm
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Узел3");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Узел4");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Узел1", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Узел2");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Узел0", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemeViewForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeViewExtra = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStripTools = new System.Windows.Forms.ToolStrip();
            this.tssbActionDoc = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiActRemoving = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiActViewing = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCanEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tssbLinkDoc = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemLink = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnLink = new System.Windows.Forms.ToolStripMenuItem();
            this.tslAssoc = new System.Windows.Forms.ToolStripLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbTotalDocCount = new System.Windows.Forms.Label();
            this.checkBoxClear = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.toolStripTools.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeViewExtra);
            this.panel1.Controls.Add(this.toolStripTools);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(772, 602);
            this.panel1.TabIndex = 0;
            // 
            // treeViewExtra
            // 
            this.treeViewExtra.AllowDrop = true;
            this.treeViewExtra.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewExtra.ImageIndex = 0;
            this.treeViewExtra.ImageList = this.imageList1;
            this.treeViewExtra.LabelEdit = true;
            this.treeViewExtra.Location = new System.Drawing.Point(0, 54);
            this.treeViewExtra.Name = "treeViewExtra";
            treeNode1.Name = "Узел3";
            treeNode1.Text = "Узел3";
            treeNode2.Name = "Узел4";
            treeNode2.Text = "Узел4";
            treeNode3.Name = "Узел1";
            treeNode3.Text = "Узел1";
            treeNode4.Name = "Узел2";
            treeNode4.Text = "Узел2";
            treeNode5.Name = "Узел0";
            treeNode5.Text = "Узел0";
            this.treeViewExtra.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode5});
            this.treeViewExtra.SelectedImageIndex = 0;
            this.treeViewExtra.ShowNodeToolTips = true;
            this.treeViewExtra.Size = new System.Drawing.Size(772, 548);
            this.treeViewExtra.TabIndex = 3;
            this.treeViewExtra.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewExtra_ItemDrag);
            this.treeViewExtra.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewExtra_NodeMouseClick);
            this.treeViewExtra.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewExtra_NodeMouseDoubleClick);
            this.treeViewExtra.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewExtra_DragDrop);
            this.treeViewExtra.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewExtra_DragEnter);
            this.treeViewExtra.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewExtra_DragOver);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip(new System.Drawing.Bitmap(16 * 3, 16)); // blank images
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Folder.png");
            this.imageList1.Images.SetKeyName(1, "FolderOpen.png");
            this.imageList1.Images.SetKeyName(2, "File.png");
            // 
            // toolStripTools
            // 
            this.toolStripTools.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStripTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssbActionDoc,
            this.tssbLinkDoc,
            this.tslAssoc});
            this.toolStripTools.Location = new System.Drawing.Point(0, 0);
            this.toolStripTools.Name = "toolStripTools";
            this.toolStripTools.Size = new System.Drawing.Size(772, 54);
            this.toolStripTools.TabIndex = 4;
            this.toolStripTools.Text = "toolStrip1";
            // 
            // tssbActionDoc
            // 
            this.tssbActionDoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiActRemoving,
            this.tsmiActViewing,
            this.tsmiCanEdit});
            this.tssbActionDoc.Image = global::QuasaNex.Properties.Resources.Document_Blue32x32;
            this.tssbActionDoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tssbActionDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbActionDoc.Name = "tssbActionDoc";
            this.tssbActionDoc.Size = new System.Drawing.Size(157, 51);
            this.tssbActionDoc.Text = "Действия с документами";
            this.tssbActionDoc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tssbActionDoc.ToolTipText = "Действия со всеми документами иерархии";
            this.tssbActionDoc.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
            // 
            // tsmiActRemoving
            // 
            this.tsmiActRemoving.Name = "tsmiActRemoving";
            this.tsmiActRemoving.Size = new System.Drawing.Size(285, 22);
            this.tsmiActRemoving.Text = "Создать Акт удаления документов";
            this.tsmiActRemoving.Click += new System.EventHandler(this.tsmiActRemoving_Click);
            // 
            // tsmiActViewing
            // 
            this.tsmiActViewing.Name = "tsmiActViewing";
            this.tsmiActViewing.Size = new System.Drawing.Size(285, 22);
            this.tsmiActViewing.Text = "Просмотреть Акт удаления документа";
            this.tsmiActViewing.Visible = false;
            this.tsmiActViewing.Click += new System.EventHandler(this.tsmiActViewing_Click);
            // 
            // tsmiCanEdit
            // 
            this.tsmiCanEdit.Name = "tsmiCanEdit";
            this.tsmiCanEdit.Size = new System.Drawing.Size(285, 22);
            this.tsmiCanEdit.Text = "Разрешить работу со структурой";
            this.tsmiCanEdit.Visible = false;
            this.tsmiCanEdit.Click += new System.EventHandler(this.tsmiCanEdit_Click);
            // 
            // tssbLinkDoc
            // 
            this.tssbLinkDoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLink,
            this.toolStripMenuItemUnLink});
            this.tssbLinkDoc.Image = global::QuasaNex.Properties.Resources.Link_tools32x32;
            this.tssbLinkDoc.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tssbLinkDoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tssbLinkDoc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbLinkDoc.Name = "tssbLinkDoc";
            this.tssbLinkDoc.Size = new System.Drawing.Size(163, 51);
            this.tssbLinkDoc.Text = "Группировка документов";
            this.tssbLinkDoc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tssbLinkDoc.ToolTipText = "Группы (объединения) документов";
            // 
            // toolStripMenuItemLink
            // 
            this.toolStripMenuItemLink.Name = "toolStripMenuItemLink";
            this.toolStripMenuItemLink.Size = new System.Drawing.Size(272, 22);
            this.toolStripMenuItemLink.Text = "Объединить документы";
            this.toolStripMenuItemLink.ToolTipText = "Объединить документы портфеля в группу (подмножество)";
            this.toolStripMenuItemLink.Click += new System.EventHandler(this.ToolStripMenuItemLink_Click);
            // 
            // toolStripMenuItemUnLink
            // 
            this.toolStripMenuItemUnLink.Name = "toolStripMenuItemUnLink";
            this.toolStripMenuItemUnLink.Size = new System.Drawing.Size(272, 22);
            this.toolStripMenuItemUnLink.Text = "Отменить объединение документов";
            this.toolStripMenuItemUnLink.ToolTipText = "Отменить объединение документов портфеля в группу (подмножество)";
            this.toolStripMenuItemUnLink.Click += new System.EventHandler(this.ToolStripMenuItemUnLink_Click);
            // 
            // tslAssoc
            // 
            this.tslAssoc.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslAssoc.BackColor = System.Drawing.SystemColors.Info;
            this.tslAssoc.Name = "tslAssoc";
            this.tslAssoc.Size = new System.Drawing.Size(86, 51);
            this.tslAssoc.Text = "toolStripLabel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbTotalDocCount);
            this.panel2.Controls.Add(this.checkBoxClear);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 602);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(772, 35);
            this.panel2.TabIndex = 1;
            // 
            // lbTotalDocCount
            // 
            this.lbTotalDocCount.AutoSize = true;
            this.lbTotalDocCount.Location = new System.Drawing.Point(13, 10);
            this.lbTotalDocCount.Name = "lbTotalDocCount";
            this.lbTotalDocCount.Size = new System.Drawing.Size(35, 13);
            this.lbTotalDocCount.TabIndex = 5;
            this.lbTotalDocCount.Text = "label1";
            // 
            // checkBoxClear
            // 
            this.checkBoxClear.AutoSize = true;
            this.checkBoxClear.Location = new System.Drawing.Point(322, 10);
            this.checkBoxClear.Name = "checkBoxClear";
            this.checkBoxClear.Size = new System.Drawing.Size(244, 17);
            this.checkBoxClear.TabIndex = 4;
            this.checkBoxClear.Text = "Очищать состав портфеля при сохранении";
            this.checkBoxClear.UseVisualStyleBackColor = true;
            this.checkBoxClear.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(685, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Отменить";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(593, 6);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // SchemeViewForm
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(772, 637);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SchemeViewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Состав портфеля документов";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SchemeViewForm_FormClosing);
            this.Load += new System.EventHandler(this.SchemeViewForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripTools.ResumeLayout(false);
            this.toolStripTools.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TreeView treeViewExtra;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.CheckBox checkBoxClear;
        private System.Windows.Forms.ToolStrip toolStripTools;
        private System.Windows.Forms.ToolStripDropDownButton tssbActionDoc;
        private System.Windows.Forms.ToolStripMenuItem tsmiActRemoving;
        private System.Windows.Forms.Label lbTotalDocCount;
        private System.Windows.Forms.ToolStripMenuItem tsmiCanEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiActViewing;
        private System.Windows.Forms.ToolStripSplitButton tssbLinkDoc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLink;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUnLink;
        private System.Windows.Forms.ToolStripLabel tslAssoc;
    }
}
