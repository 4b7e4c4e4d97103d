/*
 * One audit entry for a record id, with an operation type, an action time and an optional flow
 * type and organisation.
 */
using System;

namespace RalleRo.Data
{
    public class DocFlowAuditLog
    {
        public long Id { get; set; }
        public long RecordId { get; set; }
        public short? FlowType { get; set; }
        public int? OrgId { get; set; }
        public string OperationType { get; set; }
        public DateTime ActionDate { get; set; }
    }
}
