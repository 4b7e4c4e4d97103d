/*
 * Loads the departments of one organization and shows them as a tree so the user can pick one.
 * Each node's Tag is a NodeTag that carries the department Id, and that Id links a node back to
 * the Departments list. Picking a node with the Select button or a double click copies its Id and
 * Name into DepId and DepName and closes the form with OK. The cancel button closes it with Cancel
 * instead. SaveHierarchy writes a parent structure read from the tree back through the factory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RalleRo.Data.Factories.Department;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Subject;

namespace QuasaNex.Forms.NsiForms.Department {

    public class DepartmentSelectForm : Form
    {
        protected readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        private BindingSource bindingSource;
        private readonly int subjectId;
        private IContainer components = null;

        private TreeNode SelectedNode { get; set; } = new TreeNode();
        private SubjectList Master { get; set; }
        /// <summary>
        /// Holds the records loaded in InitData. BuildTreeView, SelectNode and SaveHierarchy all
        /// read this list, and SaveHierarchy also changes ParentId on its entries.
        /// </summary>
        private List<GeneralDepart> Departments { get; set; }

        /// <summary>
        /// These values are set only by SelectNode, just before it returns OK, so they are
        /// meaningful only after an OK result.
        /// </summary>
        public int DepId { get; private set; }
        public string DepName { get; private set; }



        /// <summary>
        /// Конструктор формы
        /// </summary>
        /// <param name="subjectId">Идентификатор организации в структуре</param>
        public DepartmentSelectForm(int subjectId)
        {
            InitializeComponent();

            this.subjectId = subjectId;

            // The data loads in the constructor, so the factory calls run before the form is
            // shown.
            InitData();
        }

        private void InitData()
        {
            bindingSource = new BindingSource();
            Master = new SubjectFactory().GetMasterSubjectList();
            Departments = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] {subjectId});

            BuildTreeView();
        }

        private void BuildTreeView()
        {
            // Clearing first lets the tree be rebuilt without duplicating nodes.
            treeViewMain.Nodes.Clear();

            // Top-level nodes are departments of this subject with no parent. A department whose
            // ParentId matches no loaded Id is never reached, so it does not appear.
            foreach (var item in this.Departments.Where(w => w.SubjectId == subjectId && w.ParentId == null))
            {
                TreeNode node = this.CreateDepartNode(item);

                this.treeViewMain.Nodes.Add(node);
            }

            this.treeViewMain.ExpandAll();
        }

        private class NodeTag
        {
            public enum TagType
            {
                Main,
                Root,
                Depart
            }

            public int Id { get; set; }
            public TagType Type { get; set; }
        }

        /// <summary>
        /// Builds the node and recurses into departments of the same subject whose ParentId equals
        /// this Id. For example, A (Id 1, no parent), B (Id 2, parent 1) and C (Id 3, parent 2)
        /// become A &gt; B &gt; C. The ParentId links must not form a cycle, because the recursion
        /// follows them.
        /// </summary>
        private TreeNode CreateDepartNode(GeneralDepart dep)
        {
            var node = new TreeNode(dep.Name)
            {
                Tag = new NodeTag
                {
                    Id = dep.Id,
                    Type = NodeTag.TagType.Depart
                }
            };

            foreach (GeneralDepart item in this.Departments.Where(w => w.ParentId == dep.Id && w.SubjectId == dep.SubjectId))
            {

                node.Nodes.Add(this.CreateDepartNode(item));
            }

            return node;
        }

        /// <summary>
        /// Each Can* check casts the selected node's Tag to NodeTag, so it needs a selected node
        /// that carries a NodeTag.
        /// </summary>
        private bool CanRemove()
        {
            return ((NodeTag)this.treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Depart;
        }

        private bool CanEdit()
        {
            return ((NodeTag)this.treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Depart;
        }

        private bool CanAdd()
        {
            return ((NodeTag)this.treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Root;
        }
        /// <summary>
        /// Allows linking only on a Root node that has at least one child node.
        /// </summary>
        private bool CanLinc()
        {
            return ((NodeTag)this.treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Root && this.treeViewMain.SelectedNode.Nodes?.Count > 0;
        }



        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            SelectNode();
        }

        private void SelectNode()
        {
            // With an empty tree, the method returns without setting a result, and the form stays
            // open.
            if (this.treeViewMain.Nodes.Count == 0)
                return;
            
            // Finds the record by the Id in the selected node's tag. This relies on a node being
            // selected and its Id being present in Departments.
            var row = this.Departments.FirstOrDefault(f =>
                f.Id == ((NodeTag)treeViewMain.SelectedNode.Tag).Id);

            this.DepId = row.Id;
            this.DepName = row.Name;
            // Setting DialogResult on a modal form closes it and returns OK to the ShowDialog
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void treeViewMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
           
        }

        private void treeViewMain_ItemDrag(object sender, ItemDragEventArgs e)
        {

        }

        private void treeViewMain_DragDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Finds the root for the target node, then rewrites ParentId for every node gathered below
        /// that root and saves each record with UpdateDepartment.
        /// </summary>
        private void SaveHierarchy(TreeNode targetNode)
        {
            // A node at level 0 or 1 is used as the root directly. Otherwise the loop climbs
            // parents until it meets a node tagged Root.
            TreeNode root = new int[] { 0, 1 }.Contains(targetNode.Level) ? targetNode : null;

            TreeNode node = targetNode;

            while (root == null)
            {
                TreeNode parent = node.Parent;

                if ((parent.Tag as NodeTag).Type == NodeTag.TagType.Root)
                    root = parent;
                else
                    node = parent;
            }

            if (root == null)
                return;

            // The deepest nodes come first. Calling Min on an empty list throws
            // InvalidOperationException.
            var selectedList = root.Nodes.Descendants().OrderByDescending(o => o.Level).ToList();
            var minLevel = selectedList.Min(m => m.Level);

            selectedList.ForEach(fe =>
            {
                var dep = this.Departments.FirstOrDefault(f =>
                    f.Id == (fe.Tag as NodeTag).Id);

                // Nodes at the shallowest level in the list get no parent, and deeper nodes take
                // their parent node's Id. For example, a level-2 node under department 7 gets
                // ParentId 7, while level-1 nodes get null.
                if (fe.Level != minLevel)
                {
                    dep.ParentId = (fe.Parent.Tag as NodeTag).Id;
                }
                else
                {
                    dep.ParentId = null;
                }

                new GeneralDepartmentFactory().UpdateDepartment(dep);
            });
        }

        private void treeViewMain_DragEnter(object sender, DragEventArgs e)
        {
            // Accepting whatever effect the source allows lets a drag enter the tree.
            e.Effect = e.AllowedEffect;
        }

        private void treeViewMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// A double click selects the same way as the Select button.
        /// </summary>
        private void treeViewMain_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            SelectNode();
        }


        /// <summary>
        /// Очистка всех используемых ресурсов.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DepartmentSelectForm));
            toolStrip1 = new ToolStrip();
            toolStripButtonSelect = new ToolStripButton();
            toolStripButtonRemove = new ToolStripButton();
            statusStrip1 = new StatusStrip();
            treeViewMain = new TreeView();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButtonSelect, toolStripButtonRemove });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(863, 54);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSelect
            // 
            toolStripButtonSelect.Image = Properties.Resources.CheckBox2_32x32;
            toolStripButtonSelect.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonSelect.Name = "toolStripButtonSelect";
            toolStripButtonSelect.Size = new System.Drawing.Size(58, 51);
            toolStripButtonSelect.Text = "Выбрать";
            toolStripButtonSelect.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonSelect.Click += toolStripButtonEdit_Click;
            // 
            // toolStripButtonRemove
            // 
            toolStripButtonRemove.Image = Properties.Resources.Cancel_32x32;
            toolStripButtonRemove.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolStripButtonRemove.Name = "toolStripButtonRemove";
            toolStripButtonRemove.Size = new System.Drawing.Size(53, 51);
            toolStripButtonRemove.Text = "Отмена";
            toolStripButtonRemove.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonRemove.Click += toolStripButtonRemove_Click;
            // 
            // statusStrip1
            // 
            statusStrip1.Location = new System.Drawing.Point(0, 563);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(863, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // treeViewMain
            // 
            treeViewMain.AllowDrop = true;
            treeViewMain.Dock = DockStyle.Fill;
            treeViewMain.Location = new System.Drawing.Point(0, 54);
            treeViewMain.Name = "treeViewMain";
            treeViewMain.Size = new System.Drawing.Size(863, 509);
            treeViewMain.TabIndex = 2;
            treeViewMain.AfterSelect += treeViewMain_AfterSelect;
            treeViewMain.NodeMouseClick += treeViewMain_NodeMouseClick;
            treeViewMain.NodeMouseDoubleClick += treeViewMain_NodeMouseDoubleClick;
            // 
            // DepartmentSelectForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(863, 585);
            Controls.Add(treeViewMain);
            Controls.Add(statusStrip1);
            Controls.Add(toolStrip1);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MinimizeBox = false;
            Name = "DepartmentSelectForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Выбор подразделения";
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private ToolStrip toolStrip1;
        private StatusStrip statusStrip1;
        private ToolStripButton toolStripButtonSelect;
        private ToolStripButton toolStripButtonRemove;
        private TreeView treeViewMain;
    }
}
