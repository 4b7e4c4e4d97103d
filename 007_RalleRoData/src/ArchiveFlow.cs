/*
 * An archive flow row with a number, a date, an organisation, a byte type code and an optional
 * parent id, plus collections of linked ArchiveInterDoc and DocFlowArchiveFlow rows. The
 * constructor starts both collections empty, so items can be added to a new flow at once.
 * ArchiveAnnihilAct returns this object as that subtype, or null when it is a plain flow.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class ArchiveFlow
    {
        public ArchiveFlow()
        {
            ArchiveInterDoc = new HashSet<ArchiveInterDoc>();
            DocFlowArchiveFlow = new HashSet<DocFlowArchiveFlow>();
        }

        public long Id { get; set; }
        public string FlowNumber { get; set; }
        public DateTime? FlowDate { get; set; }
        public int? OrgId { get; set; }
        public byte ArchiveFlowType { get; set; }
        public long? ParentId { get; set; }

        public ArchiveAnnihilAct ArchiveAnnihilAct => this as ArchiveAnnihilAct;
        public virtual ICollection<ArchiveInterDoc> ArchiveInterDoc { get; set; }
        public virtual ICollection<DocFlowArchiveFlow> DocFlowArchiveFlow { get; set; }
    }
}
