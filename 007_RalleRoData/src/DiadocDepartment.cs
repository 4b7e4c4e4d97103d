/*
 * A department row under a Subjects_DiadocOrg. It holds string ids for the department and its
 * parent, a name, an abbreviation, a Kpp and an optional creation time.
 */
using System;

namespace RalleRo.Data
{
    public class DiadocDepartment
    {
        public int Id { get; set; }
        public int SubjectDiadocOrgId { get; set; }
        public string DepartmentId { get; set; }
        public string ParentDepartmentId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string Kpp { get; set; }
        public DateTime? CreationTimestamp { get; set; }

        public virtual Subjects_DiadocOrg Subjects_DiadocOrg { get; set; }
    }
}
