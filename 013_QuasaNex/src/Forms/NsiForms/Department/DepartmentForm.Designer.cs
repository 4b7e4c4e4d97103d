namespace QuasaNex.Forms.NsiForms.Department
{
    partial class DepartmentForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemAddDiadoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHierarchy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLynx = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.toolStripButtonCreateNomencs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonEdit,
            this.toolStripButtonRemove,
            this.toolStripSeparator1,
            this.toolStripButtonHierarchy,
            this.toolStripButtonLynx,
            this.toolStripSeparator2,
            this.toolStripButtonCreateNomencs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(863, 54);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAddDiadoc});
            this.toolStripButtonNew.Image = global::QuasaNex.Properties.Resources.Add_32x32;
            this.toolStripButtonNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new System.Drawing.Size(75, 51);
            this.toolStripButtonNew.Text = "Добавить";
            this.toolStripButtonNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonNew.ToolTipText = "Добавить подразделение..";
            this.toolStripButtonNew.ButtonClick += new System.EventHandler(this.toolStripButtonNew_ButtonClick);
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // ToolStripMenuItemAddDiadoc
            // 
            this.ToolStripMenuItemAddDiadoc.Name = "ToolStripMenuItemAddDiadoc";
            this.ToolStripMenuItemAddDiadoc.Size = new System.Drawing.Size(217, 22);
            this.ToolStripMenuItemAddDiadoc.Text = "Подразделения из Диадок";
            this.ToolStripMenuItemAddDiadoc.ToolTipText = "Пополнить список подразделениями из Диадок";
            this.ToolStripMenuItemAddDiadoc.Click += new System.EventHandler(this.ToolStripMenuItemAddDiadoc_Click);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.Enabled = false;
            this.toolStripButtonEdit.Image = global::QuasaNex.Properties.Resources.Edit_32x32;
            this.toolStripButtonEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(65, 51);
            this.toolStripButtonEdit.Text = "Изменить";
            this.toolStripButtonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.Enabled = false;
            this.toolStripButtonRemove.Image = global::QuasaNex.Properties.Resources.Delete_32x32;
            this.toolStripButtonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(55, 51);
            this.toolStripButtonRemove.Text = "Удалить";
            this.toolStripButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
            // 
            // toolStripButtonHierarchy
            // 
            this.toolStripButtonHierarchy.Image = global::QuasaNex.Properties.Resources.Hierarchy_structure_org_alt32x32;
            this.toolStripButtonHierarchy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonHierarchy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHierarchy.Name = "toolStripButtonHierarchy";
            this.toolStripButtonHierarchy.Size = new System.Drawing.Size(67, 51);
            this.toolStripButtonHierarchy.Text = "Структура";
            this.toolStripButtonHierarchy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonHierarchy.ToolTipText = "Структура типов (в разработке)";
            this.toolStripButtonHierarchy.Visible = false;
            this.toolStripButtonHierarchy.Click += new System.EventHandler(this.toolStripButtonHierarchy_Click);
            // 
            // toolStripButtonLynx
            // 
            this.toolStripButtonLynx.Image = global::QuasaNex.Properties.Resources.Clip_paper32x32;
            this.toolStripButtonLynx.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonLynx.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLynx.Name = "toolStripButtonLynx";
            this.toolStripButtonLynx.Size = new System.Drawing.Size(77, 51);
            this.toolStripButtonLynx.Text = "Связывание";
            this.toolStripButtonLynx.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonLynx.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 563);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(863, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // treeViewMain
            // 
            this.treeViewMain.AllowDrop = true;
            this.treeViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMain.Location = new System.Drawing.Point(0, 54);
            this.treeViewMain.Name = "treeViewMain";
            this.treeViewMain.Size = new System.Drawing.Size(863, 509);
            this.treeViewMain.TabIndex = 2;
            this.treeViewMain.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewMain_ItemDrag);
            this.treeViewMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMain_AfterSelect);
            this.treeViewMain.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewMain_NodeMouseClick);
            this.treeViewMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewMain_DragDrop);
            this.treeViewMain.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewMain_DragEnter);
            this.treeViewMain.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewMain_DragOver);
            // 
            // toolStripButtonCreateNomencs
            // 
            this.toolStripButtonCreateNomencs.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateNomencs.Image")));
            this.toolStripButtonCreateNomencs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCreateNomencs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCreateNomencs.Name = "toolStripButtonCreateNomencs";
            this.toolStripButtonCreateNomencs.Size = new System.Drawing.Size(188, 51);
            this.toolStripButtonCreateNomencs.Text = "Создать разделы номенклатуры";
            this.toolStripButtonCreateNomencs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCreateNomencs.ToolTipText = "Создать разделы номенклатуры дел на основе списка подразделений";
            this.toolStripButtonCreateNomencs.Click += new System.EventHandler(this.toolStripButtonCreateNomencs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
            // 
            // DepartmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(863, 585);
            this.Controls.Add(this.treeViewMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "DepartmentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Подразделения моих организаций";
            this.Load += new System.EventHandler(this.DepartmentForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonEdit;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonHierarchy;
        private System.Windows.Forms.ToolStripButton toolStripButtonLynx;
        private System.Windows.Forms.TreeView treeViewMain;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonNew;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAddDiadoc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonCreateNomencs;
    }
}
