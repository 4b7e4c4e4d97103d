/*
 * Link row joining one DocFlow to one ArchiveFlow by their ids, with navigations to both ends.
 */
namespace RalleRo.Data
{
    public class ArchiveInterDoc
    {
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public long ArchiveFlowId { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual ArchiveFlow ArchiveFlow { get; set; }
    }
}
