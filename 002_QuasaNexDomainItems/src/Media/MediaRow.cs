using System;

namespace QuasaNex.Domain.Items.Media
{
    public class MediaRow
    {
        public long Id { get; set; }

        public Guid Guid { get; set; }

        public string FileName { get; set; }
        public string DisplayFileName { get; set; }

        public string ContentType { get; set; }

        public string FileType { get; set; }

        /// <summary>
        /// Content may be held as text in Blob or as bytes in Stream. Nothing here keeps the two in
        /// step.
        /// </summary>
        public string Blob { get; set; }

        public byte[] Stream { get; set; }

        public int? DossierId { get; set; }

        public string InnerText { get; set; }

        public short DocumentType { get; set; }

        public bool DocRoot { get; set; }

        public string FileInfo { get; set; }

        public Guid? ReachedId { get; set; }

        public DateTime? CadesAStampDate { get; set; }

        /// <summary>
        /// Held as text, unlike the other dates, so it is neither parsed nor compared here.
        /// </summary>
        public string CertEndDate { get; set; }

        public DateTime? LoadDate { get; set; }

        public bool IsNotOriginal { get; set; }

        // The file's extension and role read from its name: the document cards order the files of an FNS
        // packet by them (main files, their signatures, then the other files).
        public string FileExtension => System.IO.Path.GetExtension(FileName ?? DisplayFileName ?? string.Empty);
        public bool IsSignature => System.Linq.Enumerable.Contains(QuasaNex.Core.Constants.DigSignatureExtention, FileExtension.TrimStart('.').ToLower());
        public bool IsAddonDoc => !DocRoot && !IsSignature;
    }
}
