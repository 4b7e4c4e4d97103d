/*
 * A deal space row with a name, DealIndex, a short Kind code, optional begin and end dates,
 * filling rules, a remark, OrganizationId and an optional DepartamentId, with DepartmentGeneral
 * and Subjects navigations. Documents are placed in it through DealStory rows, and the constructor
 * starts that collection empty.
 */
using System;
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class DealSpace
    {
        public DealSpace()
        {
            DealStory = new HashSet<DealStory>();
        }

        public int Id { get; set; }
        public int? ParentId { get; set; }
        public string Name { get; set; }
        public string DealIndex { get; set; }
        public int OrganizationId { get; set; }
        public short Kind { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string FillingRules { get; set; }
        public string Remark { get; set; }
        public int? DepartamentId { get; set; }

        public virtual DepartmentGeneral DepartmentGeneral { get; set; }
        public virtual Subjects Subjects { get; set; }
        public virtual ICollection<DealStory> DealStory { get; set; }
    }
}
