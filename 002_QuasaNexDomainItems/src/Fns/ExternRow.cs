using QuasaNex.Domain.Items.DocFlow;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.Fns
{
    /// <summary>
    /// A flow row extended with reporting fields, such as regulator, period and status, and the
    /// files attached to the flow.
    /// </summary>
    public class ExternRow : Items.DocFlow.DocFlowRow
    {
        public long FlowId { get; set; }

        public string Type { get; set; }

        public string Knd { get; set; }

        public string TextInfo { get; set; }

        public string Name { get; set; }

        public string Folder { get; set; }

        public Guid? Guid { get; set; }

        public Guid? ExternUserAccountId { get; set; }

        public Guid? ExternDocFlowId { get; set; }

        public string Regulator { get; set; }

        public string Reciever { get; set; }

        public string DocumentName { get; set; }

        public string Period { get; set; }

        public string Status { get; set; }

        public DateTime? SendDate { get; set; }

        public DateTime? LastStatusDate { get; set; }

        /// <summary>
        /// Starts as an empty list so files can be added without a null check, though the setter
        /// can still assign null.
        /// </summary>
        public List<ExternFLowFileRow> ExternFLowFiles { get; set; } = new List<ExternFLowFileRow>();
    }

    public class ExternFLowFileRow
    {
        public long Id { get; set; }
        public Guid Guid { get; set; }
        public Guid? OuterFlowGuid { get; set; }
        public Guid? FileId { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string FileFormat { get; set; }
        public string FileContent { get; set; }
        public long InterMediaId { get; set; }
        public bool Root { get; set; }
        public byte[] Blob { get; set; }
    }
}
