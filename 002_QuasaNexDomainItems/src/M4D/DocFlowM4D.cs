/*
 * Links a document-flow record to an M4DClass record. That record holds an identifier, the two
 * parties' INNs, a begin and end date and a storage system name.
 */
using System;

namespace QuasaNex.Domain.Items.M4D
{
    public class DocFlowM4D
    {
        public DocFlowM4D()
        {
            // The constructor fills m4D, so a new DocFlowM4D never starts with a null m4D.
            m4D = new M4DClass();
        }
        public long Id { get; set; }

        public long DocflowId { get; set; }

        public M4DClass m4D { get; set; }
    }

    public class M4DClass
    {
        public Guid MRPoAId { get; set; }

        public string InnPrincipal { get; set; }

        public string InnConfidant { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string StorageSystem { get; set; }
    }
}
