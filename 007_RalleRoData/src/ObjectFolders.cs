/*
 * Entity for a folder that holds ObjectDocs rows and may belong to a User. ParentId, ObjectId and
 * ObjectScope are nullable with no navigation, so resolving them takes a separate lookup. Special
 * is not nullable and reads 0 when unset.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class ObjectFolders
    {
        public ObjectFolders()
        {
            this.ObjectDocs = new HashSet<ObjectDocs>();
        }
    
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Nullable<short> ObjectScope { get; set; }
        public Nullable<int> ObjectId { get; set; }
        public Nullable<int> UserId { get; set; }
        public short Special { get; set; }
        public string AdditionalTerms { get; set; }

        public virtual ICollection<ObjectDocs> ObjectDocs { get; set; }
        public virtual User User { get; set; }
    }
}
