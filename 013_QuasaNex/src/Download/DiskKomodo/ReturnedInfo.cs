namespace QuasaNex.Download.DiskKomodo
{
    /// <summary>What PushInDocument.PushInXml hands back: the id of the document it created, 0 when none.</summary>
    public class ReturnedInfo
    {
        public long DocId { get; set; }
    }
}
