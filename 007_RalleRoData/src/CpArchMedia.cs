/*
 * A media row keyed by Guid, with name, raw bytes, load time, a short type code and an optional
 * RichTimestamp, tied to a CpArchDocId.
 */
using System;

namespace RalleRo.Data
{
    public class CpArchMedia
    {
        public Guid Id { get; set; }
        public Guid CpArchDocId { get; set; }
        public string MediaName { get; set; }
        public byte[] MediaData { get; set; }
        public DateTime LoadDate { get; set; }
        public short MediaType { get; set; }
        public DateTime? RichTimestamp { get; set; }
    }
}
