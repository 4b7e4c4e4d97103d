/*
 * A named association that groups documents through AssociationDocFlowRel rows. The constructor
 * starts that collection empty, and SetSchemeId and DocFlowId are optional.
 */
using System.Collections.Generic;

namespace RalleRo.Data
{
    public class AssociationDocFlow
    {
        public AssociationDocFlow()
        {
            AssociationDocFlowRel = new HashSet<AssociationDocFlowRel>();
        }

        public int Id { get; set; }
        public int? SetSchemeId { get; set; }
        public string Name { get; set; }
        public long? DocFlowId { get; set; }

        public virtual ICollection<AssociationDocFlowRel> AssociationDocFlowRel { get; set; }
    }
}
