/*
 * Expands the given node and then each ancestor in turn, stopping once Parent is null past the
 * root.
 */
using System.Windows.Forms;

namespace QuasaNex
{
    public partial class MainForm : Form
    {
        internal static void ExpandParentNodes(TreeNode parent)
        {
            for (; parent != null; parent = parent.Parent)
            {
                parent.Expand();
            }
        }
    }
}
