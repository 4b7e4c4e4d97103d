/*
 * Entity for one item under a PermBlock, owning PermDocType and PermNomenclature join rows that
 * refer back by PermMultiBlockId. Unlike PermBlock, every column is a non-nullable int, so unset
 * values read 0.
 */
namespace RalleRo.Data
{
    using System.Collections.Generic;
    
    public class PermMultiBlock
    {
        public PermMultiBlock()
        {
            this.PermDocType = new HashSet<PermDocType>();
            this.PermNomenclature = new HashSet<PermNomenclature>();
        }
    
        public int Id { get; set; }
        public int PermBlockId { get; set; }
        public int ItemType { get; set; }
        public int OrderNum { get; set; }
        public int AreaType { get; set; }
        public int M { get; set; }
        public int V { get; set; }

        public virtual PermBlock PermBlock { get; set; }
        public virtual ICollection<PermDocType> PermDocType { get; set; }
        public virtual ICollection<PermNomenclature> PermNomenclature { get; set; }
    }
}
