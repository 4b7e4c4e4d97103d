/*
 * One Alias/Value entry, with an optional AdditionalAlias, attached to a DocFlow through
 * FlowDocId.
 */
namespace RalleRo.Data
{
    public class DocFlowMetadata
    {
        public long Id { get; set; }
        public long FlowDocId { get; set; }
        public string Alias { get; set; }
        public string Value { get; set; }
        public string AdditionalAlias { get; set; }

        public virtual DocFlow DocFlow { get; set; }
    }
}
