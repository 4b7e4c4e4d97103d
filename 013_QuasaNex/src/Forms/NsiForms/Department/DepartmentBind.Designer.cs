namespace QuasaNex.Forms.NsiForms.Department
{
    partial class DepartmentBind
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentBind));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Подразделения СБИС");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Подразделения Диадок");
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewHierarchy = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.treeViewSbis = new System.Windows.Forms.TreeView();
            this.treeViewDiadoc = new System.Windows.Forms.TreeView();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonApply);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 526);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(804, 41);
            this.panel2.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(716, 11);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(635, 11);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 2;
            this.buttonApply.Text = "Сохранить";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(804, 526);
            this.panel1.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewHierarchy);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeViewSbis);
            this.splitContainer1.Panel2.Controls.Add(this.treeViewDiadoc);
            this.splitContainer1.Size = new System.Drawing.Size(804, 526);
            this.splitContainer1.SplitterDistance = 482;
            this.splitContainer1.TabIndex = 2;
            // 
            // treeViewHierarchy
            // 
            this.treeViewHierarchy.AllowDrop = true;
            this.treeViewHierarchy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewHierarchy.ImageIndex = 0;
            this.treeViewHierarchy.ImageList = this.imageList1;
            this.treeViewHierarchy.Location = new System.Drawing.Point(0, 0);
            this.treeViewHierarchy.Name = "treeViewHierarchy";
            this.treeViewHierarchy.SelectedImageIndex = 0;
            this.treeViewHierarchy.Size = new System.Drawing.Size(482, 526);
            this.treeViewHierarchy.TabIndex = 1;
            this.treeViewHierarchy.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeViewHierarchy.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewHierarchy_DragDrop);
            this.treeViewHierarchy.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewAll_DragEnter);
            // 
            // imageList1
            // 
            // blank images
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "4531686_font_style_type_icon.png");
            this.imageList1.Images.SetKeyName(1, "BW_mail_envelope16x16.png");
            // 
            // treeViewSbis
            // 
            this.treeViewSbis.AllowDrop = true;
            this.treeViewSbis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewSbis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewSbis.ImageIndex = 0;
            this.treeViewSbis.ImageList = this.imageList1;
            this.treeViewSbis.Location = new System.Drawing.Point(0, 257);
            this.treeViewSbis.Name = "treeViewSbis";
            treeNode1.Name = "Узел0";
            treeNode1.Text = "Подразделения СБИС (Saby Docs)";
            this.treeViewSbis.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeViewSbis.SelectedImageIndex = 0;
            this.treeViewSbis.Size = new System.Drawing.Size(318, 269);
            this.treeViewSbis.TabIndex = 3;
            this.treeViewSbis.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewEdo_ItemDrag);
            this.treeViewSbis.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewEdo_DragDrop);
            this.treeViewSbis.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewAll_DragEnter);
            // 
            // treeViewDiadoc
            // 
            this.treeViewDiadoc.AllowDrop = true;
            this.treeViewDiadoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewDiadoc.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeViewDiadoc.ImageIndex = 0;
            this.treeViewDiadoc.ImageList = this.imageList1;
            this.treeViewDiadoc.Location = new System.Drawing.Point(0, 0);
            this.treeViewDiadoc.Name = "treeViewDiadoc";
            treeNode2.Name = "Root";
            treeNode2.Text = "Подразделения Диадок";
            this.treeViewDiadoc.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode2});
            this.treeViewDiadoc.SelectedImageIndex = 0;
            this.treeViewDiadoc.Size = new System.Drawing.Size(318, 257);
            this.treeViewDiadoc.TabIndex = 2;
            this.treeViewDiadoc.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewEdo_ItemDrag);
            this.treeViewDiadoc.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewEdo_DragDrop);
            this.treeViewDiadoc.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewAll_DragEnter);
            // 
            // DepartmentBind
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(804, 567);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.MinimizeBox = false;
            this.Name = "DepartmentBind";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Связывание подразделений моей организации из различных ЭДО";
            this.Resize += new System.EventHandler(this.DocumentTypeBind_Resize);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeViewHierarchy;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeViewSbis;
        private System.Windows.Forms.TreeView treeViewDiadoc;
    }
}
