/*
 * A DocFlow subtype tied to one ArchiveFlow by ArchiveFlowId and carrying FakeName bytes.
 */
namespace RalleRo.Data
{
    public class DocFlowArchiveFlow : DocFlow
    {
        public long ArchiveFlowId { get; set; }
        public byte[] FakeName { get; set; }

        public virtual ArchiveFlow ArchiveFlow { get; set; }
        public DocFlow DocFlow => this;
    }
}
