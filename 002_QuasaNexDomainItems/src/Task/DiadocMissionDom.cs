using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Task
{
    /// <summary>
    /// One run of a background mission: who ran it, where, when, and what came of it.
    /// </summary>
    public class DiadocMissionDom
    {
        public int Id { get; set; }
        public MissionType MissionType { get; set; }
        public bool InAction { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Machine { get; set; }
        public string Account { get; set; }
        public string Application { get; set; }
        public string ResultInfo { get; set; }
        public List<DiadocUnloadingDom> DiadocUnloadingDoms { get; set; } = new List<DiadocUnloadingDom>();
    }

    /// <summary>
    /// How far a mission has unloaded one Diadoc box: time span and the last event taken.
    /// </summary>
    public class DiadocUnloadingDom
    {
        public int Id { get; set; }
        public int MissionId { get; set; }
        public string BoxId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime FinishTime { get; set; }
        public string LastEventId { get; set; }
        public DateTime? LastTimestamp { get; set; }
    }
}
