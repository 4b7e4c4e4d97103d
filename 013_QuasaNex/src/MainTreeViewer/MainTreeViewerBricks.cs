/*
 * Declares an empty public class in the tree viewer namespace, with no members.
 */
using RalleRo.Data;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Forms.NavTree;
using System.Windows.Forms;

namespace QuasaNex.MainTreeViewer
{
    public class MainTreeViewerBricks
    {
    }
}
