/*
 * Central entity for a subject with name and identifier strings and two flags. Documents, schemes,
 * departments, profiles and nomenclatures refer to it, as do the Subjects_DiadocOrg,
 * Subject_SbisOrg and TaxComSubject rows. The constructor starts all nine collections empty;
 * Subject_SbisOrg, the only single reference, stays null until set.
 */
namespace RalleRo.Data
{
    using System.Collections.Generic;
    
    public class Subjects
    {
        public Subjects()
        {
            this.DocFlow = new HashSet<DocFlow>();
            this.DocFlow1 = new HashSet<DocFlow>();
            this.SetScheme = new HashSet<SetScheme>();
            this.DepartmentGeneral = new HashSet<DepartmentGeneral>();
            this.SubjectProfile = new HashSet<SubjectProfile>();
            this.Subjects_DiadocOrg = new HashSet<Subjects_DiadocOrg>();
            this.Nomenclature = new HashSet<Nomenclature>();
            this.DealSpace = new HashSet<DealSpace>();
            this.TaxComSubjects = new HashSet<TaxComSubject>();
        }
    
        public int Id { get; set; }
        public string Short_Name { get; set; }
        public string Full_Name { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Ogrn { get; set; }
        /// <summary>
        /// Master and ForeignTin are plain bools and read false when unset.
        /// </summary>
        public bool Master { get; set; }
        public bool ForeignTin { get; set; }

        /// <summary>
        /// DocFlow and DocFlow1 are two separate collections of the same type; adding to one leaves
        /// the other unchanged.
        /// </summary>
        public virtual ICollection<DocFlow> DocFlow { get; set; }
        public virtual ICollection<DocFlow> DocFlow1 { get; set; }
        public virtual ICollection<SetScheme> SetScheme { get; set; }
        public virtual Subject_SbisOrg Subject_SbisOrg { get; set; }
        public virtual ICollection<DepartmentGeneral> DepartmentGeneral { get; set; }
        public virtual ICollection<SubjectProfile> SubjectProfile { get; set; }
        public virtual ICollection<Subjects_DiadocOrg> Subjects_DiadocOrg { get; set; }
        public virtual ICollection<Nomenclature> Nomenclature { get; set; }
        public virtual ICollection<DealSpace> DealSpace { get; set; }
        public virtual ICollection<TaxComSubject> TaxComSubjects { get; set; }
    }
}
