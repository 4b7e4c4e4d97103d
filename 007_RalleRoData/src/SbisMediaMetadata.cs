/*
 * Entity attaching a set of descriptive fields to a Media row through the non-nullable MediaId:
 * names, number, type and subtype, an optional date and sum, and several link strings. Only Id and
 * MediaId cannot be null.
 */
namespace RalleRo.Data
{
    using System;
    
    public class SbisMediaMetadata
    {
        public long Id { get; set; }
        public long MediaId { get; set; }
        public string FormatVersion { get; set; }
        public Nullable<System.DateTime> MediaDate { get; set; }
        public string SbisId { get; set; }
        public string MediaName { get; set; }
        public string MediaNum { get; set; }
        public string MediaSubType { get; set; }
        public Nullable<decimal> MediaSum { get; set; }
        public string MediaType { get; set; }
        public string MediaFileName { get; set; }
        public string MediaFileLink { get; set; }
        public string CabinetLink { get; set; }
        public string HtmlLink { get; set; }
        public string PdfLink { get; set; }
    
        public virtual Media Media { get; set; }
    }
}
