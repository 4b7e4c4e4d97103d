/*
 * A department row under a subject (SubjectId), with an optional parent, name, alias, display
 * order and description. The constructor starts every child collection empty (DepartmentLynx rows,
 * ScanFlow documents, Nomenclature, DealSpace and KiasDocuments), so children can be added without
 * null checks.
 */
using System.Collections.Generic;
using RalleRo.Data.Items.KIAS;

namespace RalleRo.Data
{
    public class DepartmentGeneral
    {
        public DepartmentGeneral()
        {
            DepartmentLynx = new HashSet<DepartmentLynx>();
            DocFlow_ScanFlow = new HashSet<ScanFlow>();
            Nomenclature = new HashSet<Nomenclature>();
            DealSpace = new HashSet<DealSpace>();
            KiasDocuments = new HashSet<KiasDocument>();
        }

        public int Id { get; set; }
        public int SubjectId { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public int? ViewOrder { get; set; }
        public string Description { get; set; }
        public short FlowAttitude { get; set; } // Определяет отношение подразделения к потоку документов
        public virtual ICollection<DepartmentLynx> DepartmentLynx { get; set; }
        /// <summary>
        /// Holds ScanFlow items even though the name carries a DocFlow_ prefix.
        /// </summary>
        public virtual ICollection<ScanFlow> DocFlow_ScanFlow { get; set; }
        public virtual Subjects Subjects { get; set; }
        public virtual ICollection<Nomenclature> Nomenclature { get; set; }
        public virtual ICollection<DealSpace> DealSpace { get; set; }
        public virtual ICollection<KiasDocument> KiasDocuments { get; set; }
    }
}
