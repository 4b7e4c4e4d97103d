// The per-box state of the Diadoc watcher (WatcherDuty) shown in DiadocWatcherForm's grid.
using System;
using System.ComponentModel;

namespace QuasaNex.Forms.DiadocWatcher
{
    /// <summary>Отслеживаемый ящик Диадок: с какого момента читать события и что получено</summary>
    public class CurrentEvents
    {
        public string OrgName { get; set; }
        public string Inn { get; set; }
        public string BoxId { get; set; }
        public DateTime? LastTime { get; set; }
        public string EventId { get; set; }
        public int Added { get; set; }
        public int Updated { get; set; }
        public int Skiped { get; set; }
        public int Errored { get; set; }
        public int NonLicensed { get; set; }
    }

    public class CurrentEventsList : BindingList<CurrentEvents>
    {
    }
}
