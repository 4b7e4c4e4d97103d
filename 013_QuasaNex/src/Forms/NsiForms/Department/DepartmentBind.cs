/*
 * Links the organization's general departments to departments from the Diadoc and SBIS document
 * flows by letting the user drag nodes between trees. The constructor loads all four lists once.
 * It splits the flow departments into linked ones, shown under their general department in the
 * left tree, and free ones, shown in the right-hand trees. DragEnter decides what each tree
 * accepts, and DragDrop places a node under a per-flow group node or back under an EDO tree root.
 * Nothing is saved until Save, which rebuilds the whole link list from the shape of the left tree
 * alone.
 */
using RalleRo.Data.Factories.Department;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.NsiForms.Department
{
    public partial class DepartmentBind : Form
    {
        /// <summary>
        /// Serves as both the key (Name) and the text of the group node under a general department;
        /// BuildGeneralTree, DragDrop and ClearMidNode all find group nodes by this key.
        /// </summary>
        private const string linkDiadoc = "Связанные подразделения Диадок";
        private const string linkSbis = "Связанные подразделения СБИС (Saby Docs)";
        private readonly int masterId;
        /// <summary>
        /// Stored in each department node's Tag; general department nodes set only Id, while group
        /// nodes and tree roots carry no TreeTag, which is how DragDrop rejects them.
        /// </summary>
        private class TreeTag
        {
            public int Id { get; set; }
            public FlowType FlowType { get; set; }
        }
        private List<GeneralDepart> GenDeps { get; set; }
        private List<DiadocDepart> DiadocDeps { get; set; }
        private List<SbisDepart> SbisDeps { get; set; }
        private List<DepartLynx> LynxDeps { get; set; }
        /// <summary>
        /// Holds departments that have no link yet; it is filled once in BuildTree and used only to
        /// build the right-hand trees, so dragging never updates it.
        /// </summary>
        private List<DiadocDepart> FreeDiadocDeps { get; set; } = new List<DiadocDepart>();
        private List<SbisDepart> FreeSbisDeps { get; set; } = new List<SbisDepart>();

        /// <summary>
        /// masterId selects the organization whose departments are loaded and whose links are
        /// saved.
        /// </summary>
        public DepartmentBind(int masterId)
        {
            InitializeComponent();
            this.masterId = masterId;
            BuildTree();
        }

        private TreeNode dragNode { get; set; }

        private void BuildTree()
        {
            GenDeps = (new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new int[] { this.masterId })).OrderBy(o => o.Name).ToList();
            DiadocDeps = new DiadocDepartmentFactory().GetDepartments(new int[] { this.masterId });
            SbisDeps = new SbisDbDepartmentFactory().GetDepartments(new int[] { this.masterId });
            LynxDeps = new DepartmentLynxFactory().GetDepartmentLynxes();

            // A Diadoc department is free when no Diadoc-type link points at its Id. For example,
            // links {Diadoc 5, Sbis 5} with Diadoc departments 5 and 7 leave only 7 free.
            FreeDiadocDeps.AddRange(DiadocDeps.Where(w => LynxDeps.FirstOrDefault(a => a.TypeStorage == FlowType.Diadoc && a.AnotherId == w.Id) == null).ToList());
            BuildDiadocTree();

            FreeSbisDeps.AddRange(SbisDeps.Where(w => LynxDeps.FirstOrDefault(a => a.TypeStorage == FlowType.Sbis && a.AnotherId == w.Id) == null).ToList());
            BuildSbisTree();

            BuildGeneralTree();
        }

        private void BuildGeneralTree()
        {
            // The roots are general departments sorted by name, and their tags hold the Id that
            // Save reads back as GeneralId.
            GenDeps.ForEach(fe => treeViewHierarchy.Nodes.Add(new TreeNode(fe.Name)
            {
                BackColor = Color.AliceBlue,
                Tag = new TreeTag { Id = fe.Id }
            }));
            foreach (TreeNode node in this.treeViewHierarchy.Nodes)
            {
                var lw = LynxDeps.Where(w => w.GeneralId == ((TreeTag)node.Tag).Id).ToList();

                foreach (var item in lw.Where(w => w.TypeStorage == FlowType.Diadoc))
                {
                    // The indexer returns null when no child has that key, so the group node is
                    // created for the first linked department and reused for later ones.
                    var ln = (node.Nodes[linkDiadoc] ?? node.Nodes.Add(linkDiadoc, linkDiadoc));
                    var di = DiadocDeps.FirstOrDefault(f => f.Id == item.AnotherId && item.TypeStorage == FlowType.Diadoc);
                    if (di is not null)
                    {
                        var name = DiadocDeps.Count(c => c.Name == di.Name) > 1 ? di.Name + " (" + di.Name + ")" : di.Name;
                        ln.Nodes.Add(new TreeNode(name)
                        {
                            Tag = new TreeTag { Id = di.Id, FlowType = FlowType.Diadoc }
                        });
                    }
                }

                foreach (var item in lw.Where(w => w.TypeStorage == FlowType.Sbis))
                {
                    var ln = node.Nodes[linkSbis] ?? node.Nodes.Add(linkSbis, linkSbis);
                    var di = SbisDeps.FirstOrDefault(f => f.Id == item.AnotherId && item.TypeStorage == FlowType.Sbis);
                    if (di is not null)
                    {
                        ln.Nodes.Add(new TreeNode(di.Name)
                        {
                            Tag = new TreeTag { Id = di.Id, FlowType = FlowType.Sbis }
                        });
                    }
                }
            }
            treeViewHierarchy.ExpandAll();
        }

        private void BuildDiadocTree()
        {
            // Clears only the children of the designer root, which must stay at index 0 because
            // drops back into this tree target Nodes[0].
            treeViewDiadoc.Nodes[0].Nodes.Clear();
            foreach (var item in FreeDiadocDeps.OrderBy(o => o.Name).ToList())
            {
                var name = DiadocDeps.Count(c => c.Name == item.Name) > 1 ? item.Name + " (" + item.Name + ")" : item.Name;
                treeViewDiadoc.Nodes[0].Nodes.Add(new TreeNode(name)
                {
                    Name = item.Name,
                    Tag = new TreeTag { FlowType = FlowType.Diadoc, Id = item.Id },
                });
            }
            treeViewDiadoc.ExpandAll();
        }

        private void BuildSbisTree()
        {
            treeViewSbis.Nodes[0].Nodes.Clear();
            // SBIS free nodes are ordered by Id and Diadoc ones by name; a later drop back into
            // the tree calls Sort, which reorders them by text.
            foreach (var item in FreeSbisDeps.OrderBy(o => o.Id))
            {
                treeViewSbis.Nodes[0].Nodes.Add(new TreeNode(item.Name)
                {
                    Name = item.Name.ToString(),
                    Tag = new TreeTag { FlowType = FlowType.Sbis, Id = item.Id },
                });
            }
            treeViewSbis.ExpandAll();
        }

        /// <summary>
        /// Passes the TreeNode itself as the drag data and offers only Move, so DragEnter's
        /// AllowedEffect is Move.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeViewHierarchy_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates arrive in screen pixels, so they are converted to client
            // coordinates before the hit test.
            Point targetPoint = treeViewHierarchy.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = treeViewHierarchy.GetNodeAt(targetPoint);
            if (targetNode == null) return;
            var draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (draggedNode.Tag is TreeTag ft)
            {
                if (ft.FlowType == FlowType.NotSet) return;
                else if (ft.FlowType == FlowType.Diadoc)
                {
                    // Dropping on a general department that has no Diadoc group creates the group
                    // and drops into it. Once the group exists, the drop must land on the group
                    // itself; any other target, including the general department, is ignored.
                    if (targetNode.Level == 0 && !targetNode.Nodes.ContainsKey(linkDiadoc)) targetNode = targetNode.Nodes.Add(linkDiadoc, linkDiadoc);//Корень
                    else if (targetNode.Name != linkDiadoc) return;
                }
                else if (ft.FlowType == FlowType.Sbis)
                {
                    if (targetNode.Level == 0 && !targetNode.Nodes.ContainsKey(linkSbis)) targetNode = targetNode.Nodes.Add(linkSbis, linkSbis);//Корень
                    else if (targetNode.Name != linkSbis) return;
                }
            }
            else return;

            if (!draggedNode.Equals(targetNode))
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    // The free node of the dragged department itself, found by its Id and flow
                    // type, is removed from the Diadoc and SBIS trees; same-named departments stay.
                    this.treeViewDiadoc.Nodes.Descendants().FirstOrDefault(f => f.Tag is TreeTag t && t.Id == ft.Id && t.FlowType == ft.FlowType)?.Remove();
                    this.treeViewSbis.Nodes.Descendants().FirstOrDefault(f => f.Tag is TreeTag t && t.Id == ft.Id && t.FlowType == ft.FlowType)?.Remove();

                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                }
                // Runs after the move, so a group emptied by dragging out its last department, or
                // one created above but never filled, is removed.
                ClearMidNode();
                targetNode?.Parent?.ExpandAll();
            }
        }

        private void ClearMidNode()
        {
            // ToList takes a snapshot of the matches so that removing nodes does not change the
            // sequence being enumerated.
            treeViewHierarchy.Nodes.Descendants().Where(w => (w.Name == linkDiadoc || w.Name == linkSbis) && w.Nodes.Count == 0)
                  .ToList()
                  .ForEach(fe => treeViewHierarchy.Nodes.Remove(fe));
        }

        private void treeViewAll_DragEnter(object sender, DragEventArgs e)
        {
            TreeView tree = sender as TreeView;
            if (tree == null) return;
            TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (draggedNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Each EDO tree accepts only nodes of its own flow, so a Diadoc department cannot be
            // dropped among SBIS ones.
            if (tree == this.treeViewDiadoc && (draggedNode.Tag as TreeTag)?.FlowType != FlowType.Diadoc)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (tree == this.treeViewSbis && (draggedNode.Tag as TreeTag)?.FlowType != FlowType.Sbis)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (tree == this.treeViewHierarchy)
            {
                // General departments (level 0) and group nodes (level 1) that have children
                // cannot be dragged within the hierarchy; childless ones pass here and are then
                // filtered by DragDrop's tag checks.
                if (draggedNode.Level == 0 || draggedNode.Level == 1)//Корень
                {
                    if (draggedNode.Nodes?.Count > 0)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
            }
            e.Effect = e.AllowedEffect;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Level 2 nodes are the linked departments, nested as general department, then group,
            // then department. Each one yields one link: its grandparent's Id becomes GeneralId,
            // and its own tag supplies AnotherId and the flow type.
            var vTreeReeViewCheild = treeViewHierarchy.Nodes.Descendants().Where(w => w.Level == 2);
            var link = new List<DepartLynx>();
            foreach (var item in vTreeReeViewCheild)
            {
                var nodeRoot = (item.Parent?.Parent?.Tag as TreeTag);
                if (nodeRoot is not null)
                {
                    var nodeCheild = (item.Tag as TreeTag);
                    link.Add(new DepartLynx
                    {
                        GeneralId = nodeRoot.Id,
                        AnotherId = nodeCheild.Id,
                        TypeStorage = nodeCheild.FlowType
                    });
                }
            }
            // The full list is sent in one call for masterId. Setting DialogResult closes the form
            // when it is shown with ShowDialog.
            new DepartmentLynxFactory().UpdateAllLynx(this.masterId, link);
            DialogResult = DialogResult.OK;
        }

        private void treeViewEdo_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeViewEdo_DragDrop(object sender, DragEventArgs e)
        {
            TreeView tree = sender as TreeView;
            Point targetPoint = treeViewHierarchy.PointToClient(new Point(e.X, e.Y));
            // The target is always the tree's root, wherever the pointer is, so a department
            // returned from the hierarchy lands at the top level of its flow's tree.
            TreeNode targetNode = tree.Nodes[0];
            var draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            if (!draggedNode.Equals(targetNode))
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                    // Sort orders nodes by text, so the returned department takes its alphabetical
                    // place among the free ones.
                    tree.Sort();
                    ClearMidNode();
                }
                targetNode?.Parent?.ExpandAll();
            }
        }

        private void DocumentTypeBind_Resize(object sender, EventArgs e)
        {
            // The Diadoc tree is docked Top, so it takes half the right panel and the Fill-docked
            // SBIS tree takes the rest.
            treeViewDiadoc.Height = this.treeViewDiadoc.Parent.Height / 2;
        }
    }
}
