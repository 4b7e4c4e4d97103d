/*
 * A deal space node with an optional ParentId and a Kind from DealSpaceKind. It also holds an
 * owning organization, an optional department, optional begin and end dates, filling rules and a
 * remark.
 */
namespace QuasaNex.Domain.Items.DealSpace
{
    public class DealSpaceRow
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public string DealIndex { get; set; }        
        public int OrganizationId { get; set; }
        public DealSpaceKind Kind { get; set; }
        public System.DateTime? BeginDate { get; set; }
        public System.DateTime? EndDate { get; set; }
        public string FillingRules { get; set; }
        public string Remark { get; set; }
        public int? DepartamentId { get; set; }
    }
}
