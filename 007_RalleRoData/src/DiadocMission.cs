/*
 * A mission row with a short type code, an InAction flag, optional begin and end times, machine,
 * account and application strings and a result text. It owns DiadocUnloading rows, which the
 * constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class DiadocMission
    {
        public DiadocMission()
        {
            DiadocUnloading = new HashSet<DiadocUnloading>();
        }

        public int Id { get; set; }
        public short MissionType { get; set; }
        public bool InAction { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Machine { get; set; }
        public string Account { get; set; }
        public string ResultInfo { get; set; }
        public string Application { get; set; }

        public virtual ICollection<DiadocUnloading> DiadocUnloading { get; set; }
    }
}
