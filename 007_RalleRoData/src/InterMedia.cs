using System.Collections.Generic;

namespace RalleRo.Data
{
    /// <summary>
    /// Link of a document flow to one of its files; OriginalMediaId is set on copies of a file
    /// taken over from another flow.
    /// </summary>
    public class InterMedia
    {
        public InterMedia()
        {
            FnsFLowFiles = new HashSet<FnsFLowFile>();
        }

        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public long MediaId { get; set; }
        public long? OriginalMediaId { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual Media Media { get; set; }
        public virtual ICollection<FnsFLowFile> FnsFLowFiles { get; set; }
    }
}
