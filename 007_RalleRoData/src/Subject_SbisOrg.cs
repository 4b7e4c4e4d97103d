/*
 * Entity holding only an id, a Subjects reference and the SbisDepartment rows under it; that
 * collection starts empty.
 */
namespace RalleRo.Data
{
    using System.Collections.Generic;
    
    public class Subject_SbisOrg
    {
        public Subject_SbisOrg()
        {
            this.SbisDepartment = new HashSet<SbisDepartment>();
        }
    
        public int id { get; set; }
    
        public virtual Subjects Subjects { get; set; }
        public virtual ICollection<SbisDepartment> SbisDepartment { get; set; }
    }
}
