/*
 * Holds one status entry for a document, with an error code and text and the moment the status was
 * recorded.
 */
using System;

namespace QuasaNex.Domain.Items.KIAS
{
    public class KiasDocStatus
    {
        public KiasDocStatus()
        {
            // The constructor stamps StatusDate with local time, so a status is dated at creation
            // unless a caller overwrites it.
            StatusDate = DateTime.Now;
        }
        public int Id { get; set; }

        public long DocId { get; set; }

        public string Status { get; set; }

        public int ErrorCode { get; set; }
        public string Error { get; set; }
        public DateTime StatusDate { get; set; }
        
    }
}
