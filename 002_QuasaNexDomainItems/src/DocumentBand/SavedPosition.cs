/*
 * Records a document id, a nomenclature id and a refresh reason.
 */
namespace QuasaNex.Domain.Items.DocumentBand
{
    public class SavedPosition
    {
        public long DocumentId { get; set; }
        public int NomenclatureId { get; set; }
        public RefreshReason Reason { get; set; }
    }
}
