/*
 * Carries organization, branch and document type ids with an IsBranch flag as plain settable
 * properties.
 */
namespace QuasaNex.Domain.Items.Security.Context
{
    public class B2EntityInfo
    {
        #region свойства
        public bool IsBranch { get; set; }
        public int OrgId { get; set; }
        public int BranchId { get; set; }
        public int DocTypeId { get; set; }
        #endregion
    }
}
