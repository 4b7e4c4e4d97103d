namespace RalleRo.Data
{
    /// <summary>
    /// Catalogue of the document statuses seen per flow type.
    /// </summary>
    public class DocStatus
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Status { get; set; }
        public short FlowType { get; set; }
    }
}
