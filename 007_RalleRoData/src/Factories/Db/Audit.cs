/*
 * A nested record type for one audit entry: its id, timestamp, user, table name and action, and
 * the key, old, new and changed-column values, all held as strings.
 */
using System;

namespace RalleRo.Data.Factories.Db
{
    internal class Audit
    {
        public class AuditLog
        {
            public Guid Id { get; set; }
            public DateTime Date { get; set; }
            public string User { get; set; }
            public string TableName { get; set; }
            public string Action { get; set; }
            public string KeyValues { get; set; }
            public string OldValues { get; set; }
            public string NewValues { get; set; }
            public string ChangedColumns { get; set; }
        }
    }
}
