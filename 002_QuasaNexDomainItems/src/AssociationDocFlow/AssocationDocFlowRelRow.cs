/*
 * Holds one row pairing an association id with a document-flow id.
 */
namespace QuasaNex.Domain.Items.AssociationDocFlow
{
    public class AssocationDocFlowRelRow
    {
        public int Id {  get; set; }
        public int AssociationId {  get; set; }
        public long DocFlowId {  get; set; }
    }
}
