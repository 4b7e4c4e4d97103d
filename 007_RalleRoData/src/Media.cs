/*
 * Entity for one stored file: its name and content type, its content as text, a string and a byte
 * array, a load date and type flags, plus four collections of rows that refer to it. The
 * constructor starts each collection empty. No Equals override is declared, so each HashSet drops
 * only a second add of the same instance and keeps distinct objects with equal ids.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class Media
    {
        public Media()
        {
            this.InterMedia = new HashSet<InterMedia>();
            this.SbisMediaMetadata = new HashSet<SbisMediaMetadata>();
            this.CpArchDocFlow = new HashSet<CpArchDocFlow>();
            this.TaxComContainerMediaLinks = new HashSet<TaxComContainerMediaLink>();
        }
    
        public long Id { get; set; }
        public string FileName { get; set; }
        public string contentType { get; set; }
        public string blob { get; set; }
        public string InnerText { get; set; }
        public System.Guid guides { get; set; }
        public byte[] stream { get; set; }
        public Nullable<System.DateTime> LoadDate { get; set; }
        public short DocumentType { get; set; }
        public bool DocRoot { get; set; }
        public string FileInfo { get; set; }
    
        public virtual ICollection<InterMedia> InterMedia { get; set; }
        public virtual ICollection<SbisMediaMetadata> SbisMediaMetadata { get; set; }
        public virtual ICollection<CpArchDocFlow> CpArchDocFlow { get; set; }
        public virtual ICollection<TaxComContainerMediaLink> TaxComContainerMediaLinks { get; set; }
    }
}
