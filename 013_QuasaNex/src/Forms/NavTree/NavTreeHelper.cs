using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core.Classes;

namespace QuasaNex.Forms.NavTree
{
    public static class NavTreeHelper
    {
        /// <summary>
        /// The number of nodes of the tree that carry a tag (the documents of a portfolio tree; its
        /// folders carry none).
        /// </summary>
        public static int GetTotalTaggedNodesCount(TreeView tree) => tree.Nodes.Descendants().Count(n => n.Tag != null);
    }
}
