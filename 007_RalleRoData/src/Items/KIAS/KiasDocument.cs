using System;

namespace RalleRo.Data.Items.KIAS
{
    /// <summary>
    /// Document received from KIAS, stored as a subtype of DocFlow; its statuses are the
    /// KiasDocStatuses of DocFlow.
    /// </summary>
    public class KiasDocument : DocFlow
    {
        public Guid DocId { get; set; }
        public string DocNo { get; set; }
        public DateTime? DocDate { get; set; }
        public string ActNo { get; set; }
        public DateTime? ActDate { get; set; }
        public DateTime? DocCreateDate { get; set; }
        public DateTime? DocSignDate { get; set; }
        public string DocType { get; set; }
        public string Dept { get; set; }
        public string SubjectId { get; set; }
        public string SubjectName { get; set; }
        public int? DepartmentId { get; set; }
        public byte[] Doc { get; set; }
        public byte[] DocSign { get; set; }
        public string Json { get; set; }
    }
}
