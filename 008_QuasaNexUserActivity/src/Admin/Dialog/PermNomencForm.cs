/*
 * Lets an administrator choose which nomenclature sections a permission block covers: all
 * sections, only the listed ones, or all except the listed ones. The constructor stores the block.
 * LoadData fills a year list, checks the radio button that matches the block's area type, builds a
 * checkbox tree from the full nomenclature list and ticks the nodes already held in PermNomencs.
 * Ticking a node cascades to its child nodes and, when checkBoxAddToo is on, to nodes with the
 * same NomencIdx. OK writes the area type back and, unless it is All, rebuilds PermNomencs from
 * the ticked Ordinary-level nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using System.Drawing;
namespace QuasaNex.UserActivity.Admin.Dialog
{
    public partial class PermNomencForm : Form
    {
        /// <summary>
        /// Permission block passed in by the caller and changed in place; btnOk_Click writes the
        /// area type and the section list into it.
        /// </summary>
        private readonly PermMultiBlockEditNomenc _edit;
        /// <summary>
        /// Set while AfterCheck changes other nodes, so the Checked changes it makes there do not
        /// start another round of cascading.
        /// </summary>
        private bool _isUpdatingTree;
        /// <summary>
        /// True only during LoadData, so the initial ticking does not spread to sections with the
        /// same NomencIdx in other years.
        /// </summary>
        private bool _isLoading;
        private List<TreeNode> _foundNodes = new List<TreeNode>();

        /// <summary>
        /// Every nomenclature row from the factory, across all years, ordered by IndexNmc; the tree
        /// is built from it.
        /// </summary>
        public List<NomenclatureRow> NomenclatureList { get; private set; }
        /// <summary>
        /// Designer height of panelSearch, saved at the end of LoadData so buttonExpand_Click can
        /// return to it.
        /// </summary>
        private int panelSearchHeight { get; set; }
        /// <summary>
        /// Flat list of the nodes Descendants() yields over the tree roots; used to recolour nodes,
        /// and re-read before OK writes the list.
        /// </summary>
        public List<TreeNode> TreeNodes { get; private set; }
        public PermNomencForm(PermMultiBlockEditNomenc edit)
        {
            _edit = edit;

            // Controls must exist before LoadData reads and fills them.
            InitializeComponent();

            LoadData();
        }

        private void LoadData()
        {
            _isLoading = true;

            // For a current year Y the loop adds Y+2, Y+1, … down to Y-6: nine boxed ints, newest
            // first.
            for (var temp = DateTime.Today.Year + 2; temp > DateTime.Today.Year - 7; temp--)
            {
                comboBoxYears.Items.Add(temp);
            }

            // The range always contains the current year, so this selects it. No radio button is
            // checked yet, so the SelectedIndexChanged handler does nothing here.
            foreach (int listItem in comboBoxYears.Items)
            {
                if (listItem == DateTime.Today.Year)
                {
                    comboBoxYears.SelectedIndex = comboBoxYears.Items.IndexOf(listItem);
                    break;
                }
            }

            // Checking a radio button raises AreaNomencCheckedChanged, which reads
            // comboBoxYears.SelectedIndex, so the year must already be selected above. An area
            // type outside these three cases leaves every button unchecked.
            switch (_edit.NomencAreaType)
            {
                case PermNomencAreaType.All:
                    rbAllNomenc.Checked = true;
                    break;
                case PermNomencAreaType.List:
                    rbSelectedNomenc.Checked = true;
                    break;
                case PermNomencAreaType.AllExceptList:
                    rbExceptSelectedNomenc.Checked = true;
                    break;
            }

            //TREE
            treeViewTree.SuspendLayout();

            NomenclatureList = new NomenclatureFactory()
                                                     .FetchNomenclatureList()
                                                     .OrderBy(o => o.IndexNmc)
                                                     .ToList();

            var tree = new NomenclatureTree(NomenclatureList);

            treeViewTree.Nodes.AddRange(tree.BuildTreeNodes(Place.NomencPermissionForm));

            // Setting Checked raises AfterCheck for each matching node. It colours the node and,
            // for group levels, ticks its children, while _isLoading keeps other years untouched.
            // EnsureVisible expands the parents so that ticked sections show.
            TreeNodes = treeViewTree.Nodes.Descendants().ToList();
            TreeNodes.ForEach(f =>
                {
                    var nodeTag = f.Tag as NomenclatureTreeTag;
                    if (nodeTag != null
                     && _edit.PermNomencs.Any(a => a.NomencId == nodeTag.Id))
                    {
                        f.Checked = true;
                        f.EnsureVisible();
                    }
                });
            treeViewTree.Refresh();
            ResumeLayout();

            panelSearchHeight = panelSearch.Height;
            _isLoading = false;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void rbAllDocs_CheckedChanged(object sender, EventArgs e)
        {
            AreaNomencCheckedChanged(sender as RadioButton, e);
        }

        private void rbSelectedDocs_CheckedChanged(object sender, EventArgs e)
        {
            AreaNomencCheckedChanged(sender as RadioButton, e);
        }
        private void rbExceptSelectedDocs_CheckedChanged(object sender, EventArgs e)
        {
            AreaNomencCheckedChanged(sender as RadioButton, e);
        }
        /// <summary>
        /// A radio change fires for both the button being unchecked and the one being checked; only
        /// the checked one acts. All hides the tree and the search box. Either list mode shows them
        /// and reloads the grid rows for the selected year.
        /// </summary>
        private void AreaNomencCheckedChanged(RadioButton c, EventArgs e)
        {
            if (c.Checked)
            {
                if (c == rbAllNomenc)
                {
                    treeViewTree.Visible = false;
                    groupBoxSearch.Visible = false;
                }
                else
                {
                    treeViewTree.Visible = true;
                    groupBoxSearch.Visible = true;

                    var listStick = new NomenclatureFactory().FetchNomenclatureList()
                                                             .Where(w => w.Year == (int) comboBoxYears.Items[comboBoxYears.SelectedIndex])
                                                             .Select(s => new NomencData {FullName = s.Name, ShortName = s.Name, Id = s.Id, OrgName = s.DisplayOrgName, Index = s.IndexNmc })
                                                             .OrderBy(o => o.OrgName)
                                                             .ThenBy(o => o.Index)
                                                             .ToList();

                    // Ticks the rows already in PermNomencs. A permission whose NomencId is not in
                    // this year's list yields null and is skipped.
                    foreach (var by in _edit.PermNomencs.Select(p => listStick.FirstOrDefault(l => l.Id == p.NomencId)).Where(obj => obj != null))
                    {
                        by.Check = true;
                    }

                    nomencDataBindingSource.DataSource = listStick;
                }
            }
        }
        /// <summary>
        /// Cancel closes through its own DialogResult and never reaches this handler.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (rbAllNomenc.Checked)
            {
                _edit.NomencAreaType = PermNomencAreaType.All;
            }
            else if (rbSelectedNomenc.Checked)
            {
                _edit.NomencAreaType = PermNomencAreaType.List;
            }
            else if (rbExceptSelectedNomenc.Checked)
            {
                _edit.NomencAreaType = PermNomencAreaType.AllExceptList;
            }

           // For All, PermNomencs is left as it was.
           if (_edit.NomencAreaType != PermNomencAreaType.All)
           {
               SetPermNomencFromTree();
           }

            // btnOk has no DialogResult of its own, so setting it here closes the modal form with
            // OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Compares the grid rows with PermNomencs. A ticked row with no permission is added, an
        /// unticked row that has one is removed, and rows that already match are left alone. Only
        /// NomencIds present in the current grid list are touched.
        /// </summary>
        private void SetPermNomenc()
        {
            var list = (IEnumerable<NomencData>)nomencDataBindingSource.DataSource;

            var add = new List<NomencData>();
            var del = new List<NomencData>();
            foreach (var listItem in list)
            {
                var item1 = listItem;
                var pE = _edit.PermNomencs.FirstOrDefault(p => p.NomencId == item1.Id);
                if (listItem.Check && pE == null)
                {
                    add.Add(listItem);
                }
                else if (!listItem.Check && pE != null)
                {
                    del.Add(listItem);
                }
            }

            foreach (var delItem in del)
            {
                _edit.PermNomencs.Remove(_edit.PermNomencs.First(p => p.NomencId == delItem.Id));
            }

            foreach (var addItem in add)
            {
                var addNomenc = new PermNomencEdit
                {
                    NomencId = addItem.Id,
                    PermMultiBlockId = _edit.Id
                };

                _edit.PermNomencs.Add(addNomenc);
            }
        }

        /// <summary>
        /// Replaces PermNomencs wholesale with the ticked tree nodes. Only Ordinary-level tags
        /// become permissions, so a ticked group node is not stored itself; its ticked children
        /// are.
        /// </summary>
        private void SetPermNomencFromTree()
        {
            TreeNodes = treeViewTree.Nodes.Descendants().ToList();

            var nodeTags = TreeNodes.Where(x => x.Checked).ToList().Select(x => x.Tag as NomenclatureTreeTag);

            _edit.PermNomencs.Clear();

            foreach (var w in nodeTags.Where(w => w.TreeLevel == NomencTreeLevel.Ordinary))
            {
                _edit.PermNomencs.Add(new PermNomencEdit
                    {
                        NomencId = w.Id.Value,
                        PermMultiBlockId = _edit.Id
                    });
            }
        }

        /// <summary>
        /// A checkbox cell commits its value only when editing ends. Ending the edit at once pushes
        /// each click into the bound NomencData.Check.
        /// </summary>
        private void gvNomenc_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.gvNomenc.CurrentCell is DataGridViewCheckBoxCell)
            {
                this.gvNomenc.EndEdit();
            }
        }

        /// <summary>
        /// Reloads the grid rows for the new year in either list mode, ordered by organisation and
        /// then by name, and re-ticks the existing permissions.
        /// </summary>
        private void comboBoxYears_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rbSelectedNomenc.Checked || rbExceptSelectedNomenc.Checked)
            {
                var listStick = new NomenclatureFactory().FetchNomenclatureList()
                                                         .Where(w => w.Year == (int)comboBoxYears.Items[comboBoxYears.SelectedIndex])
                                                         .Select(s => new NomencData() { FullName = s.Name, ShortName = s.Name, Id = s.Id, OrgName = s.DisplayOrgName, Index = s.IndexNmc })
                                                         .OrderBy(o => o.OrgName)
                                                         .ThenBy(o => o.ShortName)
                                                         .ToList();

                foreach (var by in _edit.PermNomencs.Select(p => listStick.FirstOrDefault(l => l.Id == p.NomencId)).Where(obj => obj != null))
                {
                    by.Check = true;
                }

                nomencDataBindingSource.DataSource = listStick;
            }
        }

        private void nomencDataBindingSource_CurrentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// panelSearch is 53 pixels high in the designer, while the search text box sits at y=67
        /// and the buttons at y=64. Switching to 99 reveals that row, and the next click returns to
        /// the saved height.
        /// </summary>
        private void buttonExpand_Click(object sender, EventArgs e)
        {
            panelSearch.Height = panelSearch.Height == panelSearchHeight ? 99 : panelSearchHeight;
        }

        /// <summary>
        /// Highlights in yellow every node of the selected year whose text contains the trimmed,
        /// lower-cased query, and selects the first of them. An empty query matches every node of
        /// that year; with no match the selection becomes null.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            var year = (int)comboBoxYears.SelectedItem;
            var idx = textBoxSearchIdxName.Text.Trim().ToLower();

            // Clearing every background first also removes the blue marking of ticked nodes until
            // the search is cancelled.
            TreeNodes.ForEach(f => { f.BackColor = Color.Empty; });

            _foundNodes = treeViewTree.Nodes.Descendants()
                                                .Where(w => w.Tag is NomenclatureTreeTag
                                                &&((NomenclatureTreeTag)w.Tag).Year == year
                                                && w.Text.ToLower().Contains(idx)).ToList();


            foreach (var node in _foundNodes)
            {
                node.BackColor = Color.Yellow;
                node.EnsureVisible();
            }

            treeViewTree.SelectedNode = _foundNodes.FirstOrDefault();
            treeViewTree.Focus();
        }

        /// <summary>
        /// Sets the caller's flag to true and replaces _foundNodes with every node that carries a
        /// NomenclatureTreeTag.
        /// </summary>
        private void SearchRecursive(string searchFor, ref bool searchInProgress)
        {
            if (!searchInProgress)
            {
                searchInProgress = true;
            }

            _foundNodes = treeViewTree.Nodes.Descendants().Where(w => w.Tag is NomenclatureTreeTag).ToList();
        }

        /// <summary>
        /// Runs for every Checked change, including the ones it makes itself. The colour line sits
        /// outside the guard, so nodes ticked by cascading are coloured too.
        /// </summary>
        private void treeViewTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            e.Node.BackColor = e.Node.Checked ? Color.LightSkyBlue : Color.Transparent;

            var tag = e.Node.Tag as NomenclatureTreeTag;

            if (tag != null && !_isUpdatingTree)
            {
                try
                {

                    _isUpdatingTree = true;

                    // Update the nodes below.

                    if (tag.TreeLevel != NomencTreeLevel.Ordinary)
                        foreach (var child in e.Node.Nodes.Descendants())
                        {
                            // A group node passes its state to every node beneath it; an Ordinary
                            // node skips this step.
                            child.Checked = e.Node.Checked;
                        }

                    // With checkBoxAddToo on, every node that has the same NomencIdx takes this
                    // node's state and colour, the clicked node included, which links one section
                    // across years. The guard is still set, so a linked group node in another year
                    // changes alone, without its children.
                    if (!_isLoading && checkBoxAddToo.Checked)
                        foreach (var otherNode in e.Node.TreeView.Nodes.Descendants()
                            .Where(w => (w.Tag as NomenclatureTreeTag) != null &&
                                        ((NomenclatureTreeTag)w.Tag).NomencIdx == tag.NomencIdx))
                        {
                            otherNode.Checked = e.Node.Checked;
                            otherNode.BackColor = e.Node.BackColor;
                            otherNode.EnsureVisible();
                            treeViewTree.Refresh();
                        }
                }
                finally
                {
                    _isUpdatingTree = false;
                }
            }
        }

        /// <summary>
        /// Drops the search results and restores each node's colour from its tick.
        /// </summary>
        private void buttonSearchCancel_Click(object sender, EventArgs e)
        {
            _foundNodes.Clear();

            TreeNodes.ForEach(f =>
                {
                    f.BackColor = f.Checked ? Color.LightSkyBlue : Color.Transparent; ;
                });
            treeViewTree.Focus();
        }

        /// <summary>
        /// Row type for the hidden grid. Check, OrgName, Index and ShortName match the columns'
        /// DataPropertyName values, so renaming one breaks that column's binding. FullName is bound
        /// to no column.
        /// </summary>
        public class NomencData
        {
            public int Id { get; set; }
            public bool Check { get; set; }
            public string ShortName { get; set; }
            public string FullName { get; set; }
            public string OrgName { get; set; }
            public string Index { get; set; }
        }

    }
}
