/*
 * Entity for one nomenclature entry owned by a Subjects row and optionally by a DepartmentGeneral,
 * with history, link and permission rows hanging off it. The constructor starts the three
 * collections empty, and the two single references stay null until set or loaded.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class Nomenclature
    {
        public Nomenclature()
        {
            this.NomenclatureStory = new HashSet<NomenclatureStory>();
            this.NomenclatureAddLink = new HashSet<NomenclatureAddLink>();
            this.PermNomenclature = new HashSet<PermNomenclature>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string IndexNmc { get; set; }
        public Nullable<byte> Kind { get; set; }
        public string Remark { get; set; }
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<System.DateTime> StorageDate { get; set; }
        /// <summary>
        /// SubjectId is a plain int, so every entry names a subject, while DepartmentId is nullable
        /// and may be absent.
        /// </summary>
        public int SubjectId { get; set; }
        public Nullable<int> DepartmentId { get; set; }
        /// <summary>
        /// Unlike the three dates above, StorageMonth is not nullable and reads 0 when unset.
        /// </summary>
        public int StorageMonth { get; set; }
        public string FillingRules { get; set; }
        public Nullable<short> DisplayRules { get; set; }
        public byte StorageMethod { get; set; }
        public string StoragePoint { get; set; }

        public virtual ICollection<NomenclatureStory> NomenclatureStory { get; set; }
        public virtual DepartmentGeneral DepartmentGeneral { get; set; }
        public virtual Subjects Subjects { get; set; }
        public virtual ICollection<NomenclatureAddLink> NomenclatureAddLink { get; set; }
        public virtual ICollection<PermNomenclature> PermNomenclature { get; set; }
    }
}
