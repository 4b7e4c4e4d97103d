/*
 * Holds one alias/value metadata pair attached to a flow document through FlowDocId, with optional
 * additional and display aliases.
 */
namespace QuasaNex.Domain.Items.DocFlow
{
    public class DocFlowMetadataRow
    {
        public long Id { get; set; }
        public long FlowDocId { get; set; }
        public string Alias { get; set; }
        public string Value { get; set; }
        public string AdditionalAlias { get; set; }
        public string DisplayAlias { get; set; }
    }
}
