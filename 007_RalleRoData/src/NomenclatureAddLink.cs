/*
 * Entity linking a Nomenclature to another id under a variety code. It has a nullable ParentId and
 * both a collection and a single reference of its own type, so link rows can point at other link
 * rows; the collection starts empty.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class NomenclatureAddLink
    {
        public NomenclatureAddLink()
        {
            this.NomenclatureAddLink1 = new HashSet<NomenclatureAddLink>();
        }
    
        public int Id { get; set; }
        public int NomenclatureId { get; set; }
        public int LinkedId { get; set; }
        public byte AddLincVariety { get; set; }
        public Nullable<int> ParentId { get; set; }
    
        public virtual Nomenclature Nomenclature { get; set; }
        public virtual ICollection<NomenclatureAddLink> NomenclatureAddLink1 { get; set; }
        public virtual NomenclatureAddLink NomenclatureAddLink2 { get; set; }
    }
}
