/*
 * One Kind/Kay/Value entry attached to a DiadocFlow through DocFlowId.
 */
namespace RalleRo.Data
{
    public class DiadocFlowMetadata
    {
        public long id { get; set; }
        public long DocFlowId { get; set; }
        public string Kind { get; set; }
        public string Kay { get; set; }
        public string Value { get; set; }

        public virtual DiadocFlow DocFlow_DiadocFlow { get; set; }
    }
}
