/*
 * Adds the Kontur.Extern fields of a tax-office document to the shared DocFlow columns, in its own
 * DocFlow_FnsFlow table. The document band shows Name, Status and SendDate, and uses
 * LastStatusDate, or DocFlowDate when that is null, as the last change.
 */
namespace RalleRo.Data
{
    /// <summary>
    /// Tax-office (FNS / Kontur.Extern) document, stored as a subtype of DocFlow.
    /// </summary>
    public class FnsFlow : DocFlow
    {
        public string Knd { get; set; }
        public string TextInfo { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Folder { get; set; }
        public System.Guid? Guid { get; set; }
        public System.Guid? ExternUserAccountId { get; set; }
        public System.Guid? ExternDocFlowId { get; set; }
        public string Regulator { get; set; }
        public string Reciever { get; set; }
        public string DocumentName { get; set; }
        public string Period { get; set; }
        public string Status { get; set; }
        public System.DateTime? SendDate { get; set; }
        public System.DateTime? LastStatusDate { get; set; }
    }
}
