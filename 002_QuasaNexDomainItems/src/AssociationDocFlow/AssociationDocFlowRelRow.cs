/*
 * One link of an association, by AssociationId, to a document flow.
 */
namespace QuasaNex.Domain.Items.AssociationDocFlow
{
    public class AssociationDocFlowRelRow
    {
        public int Id { get; set; }

        public int AssociationId { get; set; }

        public long DocFlowId { get; set; }
    }
}
