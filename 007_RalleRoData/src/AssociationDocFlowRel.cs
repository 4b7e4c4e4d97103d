/*
 * Link row placing one DocFlow into one AssociationDocFlow, with ids and navigations for both
 * ends.
 */
namespace RalleRo.Data
{
    public class AssociationDocFlowRel
    {
        public int Id { get; set; }
        public int AssociationId { get; set; }
        public long DocFlowId { get; set; }

        public virtual AssociationDocFlow AssociationDocFlow { get; set; }
        public virtual DocFlow DocFlow { get; set; }
    }
}
