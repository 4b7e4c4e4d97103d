/*
 * Entity for a department under a Subject_SbisOrg. ParentId is a nullable int with no navigation,
 * so finding the parent takes a separate lookup.
 */
namespace RalleRo.Data
{
    using System;
    
    public class SbisDepartment
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string InnerId { get; set; }
        public string Code { get; set; }
        public int SubjectId { get; set; }
        public Nullable<int> ParentId { get; set; }
    
        public virtual Subject_SbisOrg Subject_SbisOrg { get; set; }
    }
}
