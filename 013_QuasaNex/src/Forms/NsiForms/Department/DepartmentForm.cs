/*
 * Shows the user's own organizations and their departments as a tree, and lets the user add, edit,
 * delete, re-parent and import departments. InitData loads the organization list and the flat
 * department list, then BuildTreeView builds a "Мои организации" root, one node per organization,
 * and nested department nodes from SubjectId and ParentId. Each node's Tag is a NodeTag, and the
 * toolbar and context-menu actions read the selected node's tag type and Id. Each successful add,
 * edit or import saves through GeneralDepartmentFactory and then calls InitData, which reloads and
 * rebuilds the tree. Drag and drop moves a node inside one organization, and SaveHierarchy then
 * writes ParentId for every department of that organization.
 */
using NLog;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.NomenclatureForms.BulkCreate;
using QuasaNex.Forms.NsiForms.DocumentType;
using QuasaNex.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GeneralDepart = QuasaNex.Domain.Items.DocumentType.GeneralDepart;


namespace QuasaNex.Forms.NsiForms.Department
{
    public partial class DepartmentForm : Form
    {
        /// <summary>
        /// Organizations shown as the Root-level nodes. Each item supplies the node text
        /// (ShortName) and the Id used as SubjectId for its departments.
        /// </summary>
        private SubjectList Master { get; set; }
        /// <summary>
        /// Every department, held in one flat list. The tree is derived from SubjectId and
        /// ParentId, and EditNode and SaveHierarchy look up the records to save here by Id.
        /// </summary>
        private List<GeneralDepart> Departments { get; set; }
        /// <summary>
        /// Selection remembered across a rebuild. Only its Tag is used, to find the matching new
        /// node.
        /// </summary>
        private TreeNode SelectedNode { get; set; } = new TreeNode();
        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Tag object for every tree node. Id is -1 for the Main root, the subject Id for a Root
        /// node and the department Id for a Depart node. Ids can repeat across types, so lookups
        /// compare type and Id together.
        /// </summary>
        class NodeTag
        {
            public int Id { get; set; }
            public TagType Type { get; set; }

            public enum TagType
            {
                Main,     //Мои ОРГАНИЗАЦИИ
                Root,     //Root (повторяет список организаций из SubjectList)
                Depart    //Департамент (максимальный допустимый уровень)
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because InitData fills treeViewMain and changes
        /// toolbar buttons created there.
        /// </summary>
        public DepartmentForm()
        {
            InitializeComponent();
            InitData();
        }

        /// <summary>
        /// Reloads both lists from the factories and rebuilds the tree. A new BindingSource is
        /// created with no DataSource assigned.
        /// </summary>
        private void InitData()
        {
            bindingSource = new BindingSource();
            Master = new SubjectFactory().GetMasterSubjectList();
            Departments = new GeneralDepartmentFactory().FetchGeneralDepartmentsList();
            BuildTreeView();
            toolStripButtonLynx.Visible = true;
        }
        
        /// <summary>
        /// Rebuilds the whole tree and tries to keep the current selection. With nothing selected,
        /// a Main tag with Id -1 is used, so the top root ends up selected.
        /// </summary>
        private void BuildTreeView()
        {
            var sel = treeViewMain.SelectedNode;
            if (sel == null)
            {
                sel = new TreeNode();
                sel.Tag = new NodeTag
                {
                    Id = -1, 
                    Type = NodeTag.TagType.Main
                };
            }
            SelectedNode = sel;
            // Clearing detaches the old nodes, so only the captured tag is still used afterwards.
            treeViewMain.Nodes.Clear();
            var root = new TreeNode("Мои организации");
            root.Tag = new NodeTag
            {
                Id = -1,
                Type = NodeTag.TagType.Main
            };
            treeViewMain.Nodes.Add(root);
            foreach (var item in Master)
            {
                var el = new TreeNode(item.ShortName);
                el.Tag = new NodeTag
                {
                    Id = item.Id,
                    Type = NodeTag.TagType.Root
                };

                // Only departments with no parent go directly under the organization. Deeper
                // levels are added by CreateDepartNode's recursion.
                foreach (var dep in Departments.Where(w => w.SubjectId == item.Id && w.ParentId == null))
                {
                    el.Nodes.Add(CreateDepartNode(dep));
                }

                root.Nodes.Add(el);
            }

            treeViewMain.ExpandAll();
            // Looks for a node whose tag matches the saved selection in both type and Id. For
            // example, a saved Depart tag with Id 5 reselects department 5, not an organization
            // with Id 5.
            var fr = treeViewMain.Nodes.Descendants()
                .FirstOrDefault(f => ((NodeTag)f.Tag).Type == ((NodeTag)SelectedNode.Tag).Type && ((NodeTag)f.Tag).Id == ((NodeTag)SelectedNode.Tag).Id);
            // When the previously selected node no longer exists, no node is selected.
            if (fr != null)
            {
                treeViewMain.SelectedNode = fr;
            }
        }


        /// <summary>
        /// Builds a department node and, recursively, nodes for the departments whose ParentId is
        /// this Id within the same organization.
        /// </summary>
        private TreeNode CreateDepartNode(GeneralDepart dep)
        {
            var el = new TreeNode(dep.Name);
            el.Tag = new NodeTag
            {
                Id = dep.Id,
                Type = NodeTag.TagType.Depart
            };

            foreach (var dept in Departments.Where(w => w.ParentId == dep.Id && w.SubjectId == dep.SubjectId))
            {
                el.Nodes.Add(CreateDepartNode(dept));
            }

            return el;
        }

        /// <summary>
        /// The Can* checks cast the selected node's Tag, so they need a selected node. Remove and
        /// edit are allowed only on departments, while add and nomenclature creation are allowed
        /// only on organizations.
        /// </summary>
        private bool CanRemove()
        {
            return ((NodeTag)treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Depart;
        }

        private bool CanEdit()
        {
            return ((NodeTag)treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Depart;
        }

        private bool CanAdd()
        {
            return ((NodeTag)treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Root;
        }

        private bool CanAddNomencs()
        {
            return ((NodeTag)treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Root;
        }

        private bool CanLinc()
        {
            // Linking is allowed only for an organization that has at least one department node
            // under it.
            return ((NodeTag)treeViewMain.SelectedNode.Tag).Type == NodeTag.TagType.Root && treeViewMain.SelectedNode.Nodes?.Count > 0;
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            EditNode();
        }

        /// <summary>
        /// Finds the selected department's record by Id and passes the names and aliases of all
        /// departments to the edit dialog. On OK, the same object given to the dialog is saved and
        /// the whole form reloads.
        /// </summary>
        private void EditNode()
        {
            var selectedItem = Departments.FirstOrDefault(f => f.Id == ((NodeTag)treeViewMain.SelectedNode.Tag).Id);
            var names = Departments.Select(s => s.Name).ToArray();
            var aliases = Departments.Select(s => s.Alias).ToArray();

            var dialog = new DepartmentEdit(selectedItem, (names, aliases));
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                new GeneralDepartmentFactory().UpdateDepartment(selectedItem);
                InitData();
            }
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            RemoveNode();

        }

        /// <summary>
        /// Asks for confirmation with "No" as the default button. If the factory refuses the
        /// deletion, its message is shown and the tree is left unchanged.
        /// </summary>
        private void RemoveNode()
        {
            var parentNode = treeViewMain.SelectedNode;
            if (parentNode == null)
                return;

            var dres = MessageBox.Show("Удалить подразделение " + treeViewMain.SelectedNode?.Text + "?", 
                "Удаление подразделения", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dres != DialogResult.Yes)
                return;
            if (!new GeneralDepartmentFactory().RemoveDepartment(((NodeTag)parentNode.Tag).Id, out var message))
            {
                MessageBox.Show(message, "Удаление подразделения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The node is removed from the tree in place rather than through InitData. Departments
            // therefore still holds the removed record until the next reload.
            treeViewMain.Nodes.Remove(parentNode);
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates a top-level department named "новое" for the selected node's Id. That Id is a
        /// subject Id only when an organization is selected, which CanAdd and the level-1 context
        /// menu ensure.
        /// </summary>
        private void AddNode()
        {
            var department = new GeneralDepart
            {
                Name = "новое",
                SubjectId = ((NodeTag)treeViewMain.SelectedNode.Tag).Id
            };

            var names = Departments.Select(s => s.Name).ToArray();
            var aliases = Departments.Select(s => s.Alias).ToArray();
            var dialog = new DepartmentEdit(department, (names, aliases));
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                new GeneralDepartmentFactory().SetDepartment(department);
                InitData();
            }

        }

        /// <summary>
        /// Treats bindingSource's data as document types, shows them in a hierarchy dialog and, on
        /// OK, saves each one before reloading. It returns at once when DataSource is null.
        /// </summary>
        private void toolStripButtonHierarchy_Click(object sender, EventArgs e)
        {
            List<GeneralDocType> dataSource = (List<GeneralDocType>)bindingSource.DataSource;
            if (dataSource == null)
                return;
            var dialog = new DocumentTypeHierarchy(dataSource);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                GeneralDocumentTypeFactory fact = new GeneralDocumentTypeFactory();
                dataSource.ForEach(fe => fact.UpdateDocumentType(fe));
                InitData();
            }
        }

        /// <summary>
        /// Opens the binding dialog for the selected organization's Id. CanLinc enables this button
        /// only for an organization that has departments.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            new DepartmentBind(((NodeTag)treeViewMain.SelectedNode.Tag).Id).ShowDialog();
        }

        /// <summary>
        /// Recomputes each toolbar button's Enabled state whenever the selection changes.
        /// </summary>
        private void treeViewMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            toolStripButtonRemove.Enabled = CanRemove();
            toolStripButtonEdit.Enabled = CanEdit();
            toolStripButtonNew.Enabled = CanAdd();
            toolStripButtonLynx.Enabled = CanLinc();
            toolStripButtonCreateNomencs.Enabled = CanAddNomencs();
        }

        /// <summary>
        /// Only a left-button drag starts a move. The dragged TreeNode is the data that DragDrop
        /// reads back by type.
        /// </summary>
        private void treeViewMain_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Converts the drop point from screen to tree coordinates and ignores drops on empty
        /// space. The parent walk rejects a drop onto the dragged node's own descendant, which
        /// would make the node its own ancestor.
        /// </summary>
        private void treeViewMain_DragDrop(object sender, DragEventArgs e)
        {
            var selectedPoint = treeViewMain.PointToClient(new Point(e.X, e.Y));
            var targetNode = treeViewMain.GetNodeAt(selectedPoint);
            var draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (targetNode == null)
                return;
            for (var p = targetNode.Parent; p != null; p = p.Parent)
                if (p == draggedNode)
                    return;
            if (!draggedNode.Equals(targetNode))
            {
                //только внутри одного предприятия
                if (targetNode.FullPath.Split('\\').Skip(1).FirstOrDefault() != draggedNode.FullPath.Split('\\').Skip(1).FirstOrDefault())
                    return;
                // The node is moved only when the effect is Move, but SaveHierarchy runs in either
                // case.
                if (e.Effect == DragDropEffects.Move)
                {
                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                }
                SaveHierarchy(targetNode);
                targetNode.Expand();
            }
        }

        /// <summary>
        /// Finds the organization node above the target: a level-1 target is the organization
        /// itself, and a deeper target walks up its parents until it meets a Root tag. Every
        /// department of that organization, deepest first, then gets its ParentId from the tree and
        /// is saved one by one.
        /// </summary>
        private void SaveHierarchy(TreeNode targetNode)
        {
            var root = new int[] { 0, 1}.Contains(targetNode.Level)
                ? targetNode
                : null;
            var anc = targetNode;
            while (root == null)
            {
                var parent = anc.Parent;
                if ((parent.Tag as NodeTag).Type == NodeTag.TagType.Root)
                    root = parent;
                else
                    anc = parent;
            }


            if (root == null)
                return;

            var nodes = root.Nodes.Descendants().OrderByDescending(o => o.Level).ToList();
            // The shallowest level is that of the top departments. For Org (level 1) → A (level 2)
            // → B (level 3), B gets ParentId = A's Id and A gets ParentId = null.
            int minLevel = nodes.Min(m => m.Level);
            nodes.ForEach(fe =>
            {
                var el = Departments.FirstOrDefault(f => f.Id == (fe.Tag as NodeTag).Id);
                if (fe.Level != minLevel)
                    el.ParentId = (fe.Parent.Tag as NodeTag).Id;
                else
                    el.ParentId = null;

                new GeneralDepartmentFactory().UpdateDepartment(el);
            });
        }

        /// <summary>
        /// Accepts the drag with the allowed effect, which is Move as started in ItemDrag. DragOver
        /// leaves that effect unchanged.
        /// </summary>
        private void treeViewMain_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        private void treeViewMain_DragOver(object sender, DragEventArgs e)
        {
        }

        private void treeViewMain_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Selects the clicked node for every button, so that a right-click also sets SelectedNode,
        /// which the menu handlers read. An organization (level 1) gets "add", departments (level
        /// above 1) get "edit" and "remove", and the top root gets an empty menu.
        /// </summary>
        private void treeViewMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewMain.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                var cms = new ContextMenuStrip();

                var addNode = new ToolStripMenuItem("Добавить подразделение")
                {
                    Tag = e.Node
                };
                addNode.Click += addNode_Click;

                var editNode = new ToolStripMenuItem("Редактировать подразделение")
                {
                    Tag = e.Node
                };
                editNode.Click += editNode_Click;

                var removeNode = new ToolStripMenuItem("Удалить подразделение")
                {
                    Tag = e.Node
                };
                removeNode.Click += removeNode_Click;



                if (e.Node.Level == 1)
                    cms.Items.AddRange(new ToolStripItem[] { addNode });
                else if (e.Node.Level > 1)
                    cms.Items.AddRange(new ToolStripItem[] { editNode, removeNode });


                // Cursor.Position is in screen coordinates. It is converted because Show expects a
                // point relative to treeViewMain.
                var treePoint = treeViewMain.PointToClient(Cursor.Position);

                cms.Show(treeViewMain, treePoint);

            }
        }

        private void removeNode_Click(object sender, EventArgs e)
        {
            RemoveNode();
        }

        private void editNode_Click(object sender, EventArgs e)
        {
            EditNode();
        }

        private void addNode_Click(object sender, EventArgs e)
        {
            AddNode();
        }

        /// <summary>
        /// Imports Diadoc departments for the selected organization after confirmation. Departments
        /// whose name already exists in that organization, compared case-insensitively, are
        /// skipped. Each created department's Diadoc GUID is mapped to its new Id, and any
        /// exception is only logged.
        /// </summary>
        private void ToolStripMenuItemAddDiadoc_Click(object sender, EventArgs e)
        {
            try
            {
                var tag = treeViewMain.SelectedNode.Tag as NodeTag;
                if (tag?.Type != NodeTag.TagType.Root)
                    return;
                var depFromOrg = new DiadocDepartmentFactory().GetDepartments(new[] { tag.Id });
                var res = MessageBox.Show("Пополнение списка подразделений аналогично уже существующему для организации в Диадоке.\nПродолжить?",
                    "Пополнение списка подразделений",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (res != DialogResult.Yes)
                    return;

                var exis = Departments.Where(w => w.SubjectId == tag.Id);
                Dictionary<Guid, int> dpGuidToId = new Dictionary<Guid, int>();
                GeneralDepartmentFactory fact = new GeneralDepartmentFactory();
                foreach (var dep in depFromOrg)
                {
                    if (exis.FirstOrDefault(f => f.Name.ToLower() == dep.Name.ToLower()) == null)
                    {
                        int id = fact.SetDepartment(new GeneralDepart
                        {
                            Alias = dep.Abbreviation,
                            Name = dep.Name,
                            SubjectId = tag.Id
                        });
                        dpGuidToId.Add(Guid.Parse(dep.DepartmentId), id);
                    }
                }

                // Reloads this organization's departments so that the newly created records can be
                // found by their new Ids.
                var newDeps = fact.FetchGeneralDepartmentsList(tag.Id);
                foreach (var item in depFromOrg.Where(w => Guid.Parse(w.ParentDepartmentId) != Guid.Empty))
                {
                    // A missing key makes FirstOrDefault return a default pair with Value 0. The
                    // check below therefore links a parent only when both the department and its
                    // parent were created in this import. For example, if the parent already
                    // existed, the new department stays top-level.
                    var parn = dpGuidToId.FirstOrDefault(f => f.Key == Guid.Parse(item.ParentDepartmentId));
                    var self = dpGuidToId.FirstOrDefault(f => f.Key == Guid.Parse(item.DepartmentId));

                    if (parn.Value != 0 && self.Value != 0)
                    {
                        var el = newDeps.FirstOrDefault(f => f.Id == self.Value);
                        el.ParentId = parn.Value;
                        fact.UpdateDepartment(el);
                    }


                }


                InitData();

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }


        }

        /// <summary>
        /// The split button's main face adds a department, while the Click handler is left empty.
        /// </summary>
        private void toolStripButtonNew_ButtonClick(object sender, EventArgs e)
        {
            AddNode();
        }

        private void DepartmentForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer's single-line caption with a two-line one.
            toolStripButtonCreateNomencs.Text = $"Создать разделы{Environment.NewLine}номенклатуры дел";
        }

        /// <summary>
        /// Does nothing unless an organization is selected, and passes that organization's Id to
        /// the nomenclature dialog.
        /// </summary>
        private void toolStripButtonCreateNomencs_Click(object sender, EventArgs e)
        {
            if ((treeViewMain.SelectedNode.Tag as NodeTag).Type != NodeTag.TagType.Root)
                return;

            new NomenclatureFromDeps((treeViewMain.SelectedNode.Tag as NodeTag).Id).ShowDialog();
        }
    }
}
