namespace RalleRo.Data
{
    /// <summary>
    /// Kontur.Extern description of one file of a tax-office flow, linked to its InterMedia row.
    /// </summary>
    public class FnsFLowFile
    {
        public long Id { get; set; }
        public long InterMediaId { get; set; }
        public System.Guid Guid { get; set; }
        public System.Guid? FileId { get; set; }
        public System.Guid? OuterFlowGuid { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public string FileFormat { get; set; }
        public string FileContent { get; set; }

        public virtual InterMedia InterMedia { get; set; }
    }
}
