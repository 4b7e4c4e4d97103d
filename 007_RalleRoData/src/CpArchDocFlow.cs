/*
 * Link row tying a DocFlow to a Media row and to a CpArchDocId Guid.
 */
using System;

namespace RalleRo.Data
{
    public class CpArchDocFlow
    {
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public Guid CpArchDocId { get; set; }
        public long MediaId { get; set; }

        public virtual DocFlow DocFlow { get; set; }
        public virtual Media Media { get; set; }
    }
}
