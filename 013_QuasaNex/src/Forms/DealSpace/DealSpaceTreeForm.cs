using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.DealSpace;
using RalleRo.Data.Factories.FactDealSpace;

namespace QuasaNex.Forms.DealSpace
{
    /// <summary>
    /// The deal spaces as a hierarchy (deals at the top, their nested nodes below), with adding a
    /// deal, adding a nested node under the selected one and editing the selected one.
    /// </summary>
    public class DealSpaceTreeForm : Form
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public DealSpaceTreeForm()
        {
            Text = "Пространство дел";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(600, 480);
            var tools = new ToolStrip();
            tools.Items.Add("Добавить дело", null, (s, e) => Edit(new DealSpaceRow { Kind = DealSpaceKind.DealType }));
            tools.Items.Add("Добавить вложенный узел", null, (s, e) =>
            {
                if (!(_tree.SelectedNode?.Tag is DealSpaceTag tag)) return;
                var parent = new DealSpaceFactory().FetchDealSpaceList(new[] { tag.Id }).First();
                Edit(new DealSpaceRow { Kind = DealSpaceKind.Story, ParentId = parent.Id, OrganizationId = parent.OrganizationId });
            });
            tools.Items.Add("Изменить", null, (s, e) =>
            {
                if (_tree.SelectedNode?.Tag is DealSpaceTag tag)
                    Edit(new DealSpaceFactory().FetchDealSpaceList(new[] { tag.Id }).First());
            });
            Controls.Add(_tree);
            Controls.Add(tools);
            FillTree();
        }

        private void Edit(DealSpaceRow row)
        {
            if (new DealSpaceEditForm(row).ShowDialog(this) == DialogResult.OK) FillTree();
        }

        private void FillTree()
        {
            _tree.Nodes.Clear();
            _tree.Nodes.AddRange(new DealSpaceTree().BuildDealsTree(new DealSpaceFactory().FetchDealSpaceList(new int[0])));
            _tree.ExpandAll();
        }
    }
}
