/*
 * Entity for a named scheme linked to a Subjects row, owning SetSchemeFillingRules rows that refer
 * back by SetSchemeId. MasterId and ParentId are nullable, LastDate is required, and SetShemeState
 * is a byte that reads 0 when unset.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class SetScheme
    {
        public SetScheme()
        {
            this.SetSchemeFillingRules = new HashSet<SetSchemeFillingRules>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string Scheme { get; set; }
        public Nullable<int> MasterId { get; set; }
        public string Note { get; set; }
        public System.DateTime LastDate { get; set; }
        public byte SetShemeState { get; set; }
        public Nullable<int> ParentId { get; set; }

        public virtual Subjects Subjects { get; set; }
        public virtual ICollection<SetSchemeFillingRules> SetSchemeFillingRules { get; set; }
    }
}
