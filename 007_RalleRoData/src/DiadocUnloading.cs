/*
 * A per-box row under a DiadocMission, with required start and finish times, the last event id and
 * an optional last timestamp.
 */
using System;

namespace RalleRo.Data
{
    public class DiadocUnloading
    {
        public int Id { get; set; }
        public int MissionId { get; set; }
        public string BoxId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime FinishTime { get; set; }
        public string LastEventId { get; set; }
        public DateTime? LastTimestamp { get; set; }

        public virtual DiadocMission DiadocMission { get; set; }
    }
}
