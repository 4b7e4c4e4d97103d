/*
 * Links a nomenclature to another record through LinkedId. AddLincVariety gives the link kind, and
 * ParentId is optional.
 */
namespace QuasaNex.Domain.Items.Nomenclature
{
    public class NomenclatureAddLinkRow
    {
        public int Id { get; set; }

        public int NomenclatureId { get; set; }

        public int LinkedId { get; set; }

        public AddLinkVariety AddLincVariety { get; set; }

        public int? ParentId { get; set; }
    }
}
