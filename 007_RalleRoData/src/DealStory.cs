/*
 * Link row recording that a DocFlow entered a DealSpace at InDate, with a remark.
 */
using System;

namespace RalleRo.Data
{
    public class DealStory
    {
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public int DealSpaceId { get; set; }
        public DateTime InDate { get; set; }
        public string Remark { get; set; }

        public virtual DealSpace DealSpace { get; set; }
        public virtual DocFlow DocFlow { get; set; }
    }
}
