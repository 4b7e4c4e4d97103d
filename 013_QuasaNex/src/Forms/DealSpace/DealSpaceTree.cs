using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.DealSpace;

namespace QuasaNex.Forms.DealSpace
{
    /// <summary>
    /// Построитель дерева узлов
    /// </summary>
    public class DealSpaceTree
    {
        /// <summary>
        /// Список узлов дел
        /// </summary>
        private List<DealSpaceRow> DealSpaceRows;

        /// <summary>
        /// Построить дерево
        /// </summary>
        /// <param name="dealSpaceRows">Список узлов дел</param>
        /// <returns>Дерево узлов</returns>
        public TreeNode[] BuildDealsTree(List<DealSpaceRow> dealSpaceRows)
        {
            // Kept in a field so the recursive GetNodes can search the same list.
            DealSpaceRows = dealSpaceRows;
            //В этой выборке только дела - корневые узлы дерева
            var masterNodes = DealSpaceRows.Where(w => w.ParentId == null && w.Kind == DealSpaceKind.DealType);

            var topNodes = new List<TreeNode>();
            foreach (var node in masterNodes)
            {
                var treeRootNode = new TreeNode
                {
                    Text = node.DealIndex + " - " + node.Name,
                    Tag = new DealSpaceTag { Id = node.Id, SpecialId = node.OrganizationId, SpaceKind = node.Kind }
                };

                // Builds the whole subtree before the root is added, so the result is fully
                // populated.
                treeRootNode.Nodes.AddRange(GetNodes(node.Id));

                topNodes.Add(treeRootNode);
            }

            return topNodes.ToArray();
        }

        /// <summary>
        /// рекурсивная обработка вложенных узлов листинга
        /// </summary>
        /// <param name="id">Родительский id</param>
        /// <returns>Потомки</returns>
        private TreeNode[] GetNodes(int id)
        {
            var subNodes = new List<TreeNode>();
            // Each level scans the whole list, so the cost grows with rows times tree nodes. A
            // ParentId cycle would recurse without end.
            foreach (var r in DealSpaceRows.Where(w => w.ParentId == id))
            {
                var node = new TreeNode
                {
                    Text = r.DealIndex + " - " + r.Name,
                    Tag = new DealSpaceTag { Id = r.Id, SpaceKind = DealSpaceKind.Story}
                };

                node.Nodes.AddRange(GetNodes(r.Id));
                subNodes.Add(node);
            }

            return subNodes.ToArray();
        }
    }

    /// <summary>
    /// Служебный класс, содержащий доп. сведения об узле
    /// </summary>
    public class DealSpaceTag
    {
        public int Id { get; set; }
        /// <summary>
        /// Null for nested nodes; set only on root case nodes.
        /// </summary>
        public int? SpecialId { get; set; }
        public DealSpaceKind SpaceKind { get; set; }
    }
}
