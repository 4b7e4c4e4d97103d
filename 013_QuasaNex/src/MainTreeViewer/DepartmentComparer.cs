using System.Collections.Generic;
using QuasaNex.MainTreeViewer;

namespace QuasaNex.Classes.MainTreeViewer.SortRules
{
    /// <summary>
    /// Two tree rows belong to the same department when their department ids match (the name is not compared).
    /// </summary>
    public class DepartmentComparer : IEqualityComparer<Department>
    {
        public bool Equals(Department x, Department y) => x?.Id == y?.Id;

        public int GetHashCode(Department obj) => obj?.Id?.GetHashCode() ?? 0;
    }
}
