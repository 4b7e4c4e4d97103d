/*
 * Join row tying one PermMultiBlock to one Nomenclature through two non-nullable ids.
 */
namespace RalleRo.Data
{
    public class PermNomenclature
    {
        public int Id { get; set; }
        public int PermMultiBlockId { get; set; }
        public int NomenclatureId { get; set; }

        public virtual PermMultiBlock PermMultiBlock { get; set; }
        public virtual Nomenclature Nomenclature { get; set; }
    }
}
