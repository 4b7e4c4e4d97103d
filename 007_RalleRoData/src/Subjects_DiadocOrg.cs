/*
 * Entity mapping a Subjects row, by non-nullable SubjectId, to an OrgId and a FnsParticipantId,
 * with an IsRoaming flag and owned DiadocBoxes and DiadocDepartment rows; both collections start
 * empty.
 */
namespace RalleRo.Data
{
    using System.Collections.Generic;
    
    public class Subjects_DiadocOrg
    {
        public Subjects_DiadocOrg()
        {
            this.DiadocBoxes = new HashSet<DiadocBoxes>();
            this.DiadocDepartment = new HashSet<DiadocDepartment>();
        }
    
        public int Id { get; set; }
        public string OrgId { get; set; }
        public string FnsParticipantId { get; set; }
        public int SubjectId { get; set; }
        public bool IsRoaming { get; set; }

        public virtual ICollection<DiadocBoxes> DiadocBoxes { get; set; }
        public virtual ICollection<DiadocDepartment> DiadocDepartment { get; set; }
        public virtual Subjects Subjects { get; set; }
    }
}
