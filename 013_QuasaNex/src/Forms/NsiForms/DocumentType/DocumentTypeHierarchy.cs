/*
 * Shows the caller's GeneralDocType list as a tree under one root node, built from each item's
 * ParentId, and lets the user reparent types by dragging nodes. Each node's TreeTag holds the type
 * Id that links it back to Types. A drop can copy the target's StoragePeriod onto the types under
 * it at once. ParentId values are written back only when Save is clicked, which then closes the
 * dialog with OK.
 */
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.NsiForms.DocumentType
{
    public class DocumentTypeHierarchy : Form
    {
        private IContainer components;
        private Panel panel2;
        private Button buttonCancel;
        private Button buttonApply;
        private Panel panel1;
        private TreeView treeView1;
        private TreeView treeViewHierarchy;
        private ImageList imageList1;

        public DocumentTypeHierarchy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Types must be set before BuildTree, because building the nodes reads it.
        /// </summary>
        public DocumentTypeHierarchy(List<GeneralDocType> types)
        {
            InitializeComponent();
            Types = types;
            BuildTree();
        }

        public List<GeneralDocType> Types { get; }

        private void BuildTree()
        {
            // The root has the key "Root" for lookup and no Tag, so it stands for the top level
            // rather than for a type.
            treeViewHierarchy.Nodes.Add("Root", "Типы документов");
            foreach (var item in Types.Where(w => !w.ParentId.HasValue))
            {
                treeViewHierarchy.Nodes["Root"].Nodes.Add(CreateNode(item));
            }
            treeViewHierarchy.ExpandAll();
        }

        private TreeNode CreateNode(GeneralDocType item)
        {
            var inode = new TreeNode(item.Name, 0, 0)
            {
                Tag = new TreeTag { Id = item.Id }
            };
            // Children are found by scanning all of Types for a matching ParentId, so the build
            // takes quadratic time in the number of types.
            foreach (var child in Types.Where(w => w.ParentId == item.Id))
            {
                inode.Nodes.Add(CreateNode(child));
            }
            return inode;
        }

        private void treeViewHierarchy_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeViewHierarchy_DragDrop(object sender, DragEventArgs e)
        {
            // The drop point arrives in screen coordinates and is converted to the tree's client
            // area before hit-testing.
            System.Drawing.Point pt = treeViewHierarchy.PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode targetNode = treeViewHierarchy.GetNodeAt(pt);
            TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (targetNode == null)
            {
                return;
            }
            // Walking up from the target rejects a drop into the dragged node's own subtree.
            for (var parent = targetNode.Parent; parent != null; parent = parent.Parent)
            {
                if (parent == draggedNode)
                {
                    return;
                }
            }
            if (!draggedNode.Equals(targetNode))
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                    // Level 0 is the root, so dropping there makes a top-level type and skips the
                    // storage-period prompt; the default answer is No.
                    if (targetNode.Level != 0
                        && MessageBox.Show("Присваивать всем дочерним типам документов длительность хранения родительского типа?",
                        "Длительность хранения", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        var childs = targetNode.Nodes.Descendants();
                        // This changes the Types objects right away, so the new period stays even
                        // if the dialog is then cancelled.
                        var store = Types.FirstOrDefault(f => f.Id == ((TreeTag)targetNode.Tag).Id)?.StoragePeriod;
                        foreach (var child in childs)
                        {
                            var type = Types.FirstOrDefault(f => f.Id == ((TreeTag)child.Tag).Id);
                            if (type != null)
                            {
                                type.StoragePeriod = store;
                            }
                        }
                    }
                }
                treeViewHierarchy.Sort();
                targetNode.Expand();
            }
        }

        private void treeViewHierarchy_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts whatever ItemDrag offered, which is Move, so the move branch in DragDrop
            // runs.
            e.Effect = e.AllowedEffect;
        }

        private class TreeTag
        {
            public int Id { get; set; }
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The root is skipped because it has no Tag. For example, a node at level 3 gets its
            // level-2 parent's Id as ParentId.
            foreach (var item in treeViewHierarchy.Nodes.Descendants().Where(w => w.Level > 0))
            {
                if (item.Level == 1)
                {
                    Types.FirstOrDefault(f => f.Id == ((TreeTag)item.Tag).Id).ParentId = null;
                }
                else
                {
                    Types.FirstOrDefault(f => f.Id == ((TreeTag)item.Tag).Id).ParentId = ((TreeTag)item.Parent.Tag).Id;
                }
            }
            // Setting DialogResult closes the modal dialog. Cancel closes it through the button's
            // designer-set DialogResult instead.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DocumentTypeHierarchy));
            panel2 = new Panel();
            buttonCancel = new Button();
            buttonApply = new Button();
            panel1 = new Panel();
            treeView1 = new TreeView();
            treeViewHierarchy = new TreeView();
            imageList1 = new ImageList(components);
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel2
            // 
            panel2.Controls.Add(buttonCancel);
            panel2.Controls.Add(buttonApply);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 526);
            panel2.Name = "panel2";
            panel2.Size = new Size(804, 41);
            panel2.TabIndex = 2;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(716, 11);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Отмена";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            buttonApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonApply.Location = new System.Drawing.Point(635, 11);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(75, 23);
            buttonApply.TabIndex = 2;
            buttonApply.Text = "Сохранить";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += new EventHandler(buttonApply_Click);
            // 
            // panel1
            // 
            panel1.Controls.Add(treeViewHierarchy);
            panel1.Controls.Add(treeView1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(804, 526);
            panel1.TabIndex = 3;
            // 
            // treeView1
            // 
            treeView1.Dock = DockStyle.Fill;
            treeView1.Location = new System.Drawing.Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(804, 526);
            treeView1.TabIndex = 0;
            // 
            // treeViewHierarchy
            // 
            treeViewHierarchy.AllowDrop = true;
            treeViewHierarchy.Dock = DockStyle.Fill;
            treeViewHierarchy.ImageIndex = 0;
            treeViewHierarchy.ImageList = imageList1;
            treeViewHierarchy.Location = new System.Drawing.Point(0, 0);
            treeViewHierarchy.Name = "treeViewHierarchy";
            treeViewHierarchy.SelectedImageIndex = 0;
            treeViewHierarchy.Size = new Size(804, 526);
            treeViewHierarchy.TabIndex = 1;
            treeViewHierarchy.ItemDrag += new ItemDragEventHandler(treeViewHierarchy_ItemDrag);
            treeViewHierarchy.DragDrop += new DragEventHandler(treeViewHierarchy_DragDrop);
            treeViewHierarchy.DragEnter += new DragEventHandler(treeViewHierarchy_DragEnter);
            // 
            // imageList1
            // 
            // blank images
            imageList1.Images.AddRange(new Image[] { new Bitmap(16, 16), new Bitmap(16, 16) });
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "4531686_font_style_type_icon.png");
            imageList1.Images.SetKeyName(1, "BW_mail_envelope16x16.png");
            // 
            // DocumentTypeHierarchy
            // 
            AcceptButton = buttonApply;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(804, 567);
            Controls.Add(panel1);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DocumentTypeHierarchy";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Структура типов документов";
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
