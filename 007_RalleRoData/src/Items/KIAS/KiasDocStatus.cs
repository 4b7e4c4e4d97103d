using System;

namespace RalleRo.Data.Items.KIAS
{
    /// <summary>
    /// One status of a KIAS document; DocId is the DocFlow id of the document.
    /// </summary>
    public class KiasDocStatus
    {
        public int Id { get; set; }
        public long DocId { get; set; }
        public string Status { get; set; }
        public int? ErrorCode { get; set; }
        public string Error { get; set; }
        public DateTime? StatusDate { get; set; }
    }
}
