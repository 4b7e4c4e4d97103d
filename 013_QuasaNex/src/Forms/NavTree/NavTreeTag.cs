using System.Linq;

namespace QuasaNex.Forms.NavTree
{
    /// <summary>
    /// The Tag of a main tree node: what the node stands for and the id of that object (a year, "year/quarter",
    /// an organisation, counteragent, department or packet id); Inn is set on organisation and counteragent nodes.
    /// </summary>
    public class NavTreeTag
    {
        public NavTreeNodeType NodeType { get; set; }
        public string Id { get; set; }
        public string Inn { get; set; }
    }

    /// <summary>A node of the portfolio tree: Id is the portfolio (master scheme), SimpleBagId the scheme of a Simplebag node.</summary>
    public class PortfolioTreeTag : NavTreeTag
    {
        public int SimpleBagId { get; set; }
    }

    /// <summary>A node of the correspondence with the Bank of Russia: the subject whose letters are listed.</summary>
    public class BankRossiiTreeTag : NavTreeTag
    {
        public BankRossiiTreeTag() { NodeType = NavTreeNodeType.BankRossiiLetters; }
        public int SubjectId { get; set; }
    }
}

namespace QuasaNex.Forms.NavTree
{
    using System.Windows.Forms;

    /// <summary>
    /// The path of a main tree node: the nearest node of a type among the node itself and its ancestors, and
    /// the ids the document band selects by (the year "2024", the quarter "3" of a "2024/3" quarter node).
    /// </summary>
    public static class NavTreeNodeExtensions
    {
        public static TreeNode GetParentNode(this TreeNode node, NavTreeNodeType type)
        {
            for (var n = node; n != null; n = n.Parent)
                if ((n.Tag as NavTreeTag)?.NodeType == type) return n;
            return null;
        }

        private static string IdOf(TreeNode node, NavTreeNodeType type) => (node.GetParentNode(type)?.Tag as NavTreeTag)?.Id;

        public static TreeNode GetParentYearNode(this TreeNode node) => node.GetParentNode(NavTreeNodeType.Year);
        public static TreeNode GetParentQuarterNode(this TreeNode node) => node.GetParentNode(NavTreeNodeType.Quarter);
        public static TreeNode GetParentOrgNode(this TreeNode node) => node.GetParentNode(NavTreeNodeType.Organization);
        public static TreeNode GetParentCounteragentNode(this TreeNode node) => node.GetParentNode(NavTreeNodeType.CounterAgent);

        public static string GetParentOrg(this TreeNode node) => IdOf(node, NavTreeNodeType.Organization);
        public static string GetParentCounteragent(this TreeNode node) => IdOf(node, NavTreeNodeType.CounterAgent);
        public static string GetParentDepartament(this TreeNode node) => IdOf(node, NavTreeNodeType.Department);
        public static string GetParentYear(this TreeNode node) => IdOf(node, NavTreeNodeType.Year) ?? IdOf(node, NavTreeNodeType.Quarter)?.Split('/')[0];
        public static string GetParentQuarter(this TreeNode node) => IdOf(node, NavTreeNodeType.Quarter)?.Split('/').Last();
    }
}
