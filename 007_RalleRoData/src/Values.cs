/*
 * Entity for a keyed value with a nullable ParentId and a Values1 collection of its own type,
 * which the constructor starts empty; ValueBox mirrors its five fields.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class Values
    {
        public Values()
        {
            this.Values1 = new HashSet<Values>();
        }
    
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string KeyName { get; set; }
        public string Value { get; set; }
        public string Note { get; set; }
    
        public virtual ICollection<Values> Values1 { get; set; }
    }
}
