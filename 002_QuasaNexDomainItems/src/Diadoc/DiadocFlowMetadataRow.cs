/*
 * Holds one key/value metadata row linked to a flow by DocFlowId, plus a Kind and a separate
 * DisplayKey.
 */
namespace QuasaNex.Domain.Items.Diadoc
{
    public class DiadocFlowMetadataRow
    {
        public long Id { get; set; }

        public long DocFlowId { get; set; }

        public string Kind { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public string DisplayKey { get; set; }
    }
}
