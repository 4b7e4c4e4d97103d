/*
 * Entity for one permission block of a Role, owning PermMultiBlock and PermObject rows that point
 * back through their PermBlockId. The constructor starts both collections empty.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class PermBlock
    {
        public PermBlock()
        {
            this.PermMultiBlock = new HashSet<PermMultiBlock>();
            this.PermObject = new HashSet<PermObject>();
        }
    
        public int Id { get; set; }
        /// <summary>
        /// Every column after Id is nullable, so a block may have no role, type or order, and code
        /// reading these values has to handle null.
        /// </summary>
        public Nullable<int> RoleId { get; set; }
        public Nullable<int> BlockType { get; set; }
        public Nullable<int> AreaType { get; set; }
        public Nullable<int> OrderNum { get; set; }
        public Nullable<int> M1 { get; set; }
        public Nullable<int> V1 { get; set; }
        public Nullable<int> M2 { get; set; }
        public Nullable<int> V2 { get; set; }
        public Nullable<int> M3 { get; set; }
        public Nullable<int> V3 { get; set; }
        public Nullable<int> M4 { get; set; }
        public Nullable<int> V4 { get; set; }
        public Nullable<int> M5 { get; set; }
        public Nullable<int> V5 { get; set; }

        public virtual Role Role { get; set; }
        public virtual ICollection<PermMultiBlock> PermMultiBlock { get; set; }
        public virtual ICollection<PermObject> PermObject { get; set; }
    }
}
