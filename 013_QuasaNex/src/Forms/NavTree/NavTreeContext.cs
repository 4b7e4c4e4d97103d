using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.MainTreeViewer;

namespace QuasaNex.Forms.NavTree
{
    /// <summary>
    /// The main tree's selected node as the document band reads it: the node and the organisation,
    /// counteragent, department, year and quarter above it. Two contexts are equal when every part matches,
    /// which is how the main window finds the same node again in a rebuilt tree.
    /// </summary>
    public class NavTreeContext
    {
        public bool IsDepartmentView { get; set; }
        public TreeViewMode CurrentMode { get; set; }
        public string CurrNodeId { get; set; }
        public NavTreeNodeType CurrNodeType { get; set; }
        public string PacketId { get; set; }
        public string OrgId { get; set; }
        public string CounteragentId { get; set; }
        public string DepartmentId { get; set; }
        public string Year { get; set; }
        public string Quarter { get; set; }
        public NomencTreeLevel NomenclatureTreeLevel { get; set; }

        private string Key => string.Join("|", IsDepartmentView, CurrentMode, CurrNodeId, CurrNodeType, PacketId, OrgId,
            CounteragentId, DepartmentId, Year, Quarter, NomenclatureTreeLevel);

        public override bool Equals(object obj) => obj is NavTreeContext c && c.GetType() == GetType() && c.Key == Key;

        public override int GetHashCode() => Key.GetHashCode();
    }

    /// <summary>A node of the correspondence with the Bank of Russia: the subject whose messages are listed.</summary>
    public class BankRossiiTreeContext : NavTreeContext
    {
        public int SubjectId { get; set; }
    }

    /// <summary>A node of the portfolio tree; ObjectId is the master scheme (Schoolbag) or the scheme (Simplebag).</summary>
    public class PortfolioTreeContext
    {
        public TreeViewMode CurrentMode { get; set; }
        public string CurrNodeId { get; set; }
        public NavTreeNodeType CurrNodeType { get; set; }
        public int ObjectId { get; set; }
    }

    /// <summary>A node of the nomenclature tree and the keys its level selects documents by.</summary>
    public class NomenclatureTreeContext
    {
        public NomencTreeLevel NomencTreeLevel { get; set; }
        public int SubjectId { get; set; }
        public int Year { get; set; }
        public int DepartmentId { get; set; }
        public int NomenclatureId { get; set; }
        public int NomenclatureFolderId { get; set; }
    }
}
