/*
 * Places one document flow in a deal space by DealSpaceId, with the date it entered and a remark.
 */
namespace QuasaNex.Domain.Items.DealSpace
{
    public class DealStoryRow
    {
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public int DealSpaceId { get; set; }
        public System.DateTime InDate { get; set; }
        public string Remark { get; set; }
    }
}
