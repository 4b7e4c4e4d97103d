/*
 * Row tying an object id to a PermBlock; both ids are nullable.
 */
namespace RalleRo.Data
{
    using System;
    
    public class PermObject
    {
        public int Id { get; set; }
        public Nullable<long> ObjectId { get; set; }
        public Nullable<int> PermBlockId { get; set; }
    
        public virtual PermBlock PermBlock { get; set; }
    }
}
