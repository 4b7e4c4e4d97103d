/*
 * Entity for a role. Users reach it through UserRole rows, and it owns PermBlock rows, which gives
 * the path User, UserRole, Role, PermBlock, PermMultiBlock. Both collections start empty.
 */
namespace RalleRo.Data
{
    using System;
    using System.Collections.Generic;
    
    public class Role
    {
        public Role()
        {
            this.UserRole = new HashSet<UserRole>();
            this.PermBlock = new HashSet<PermBlock>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public Nullable<int> RoleType { get; set; }
        public bool Enabled { get; set; }
        public string Alias { get; set; }

        public virtual ICollection<UserRole> UserRole { get; set; }
        public virtual ICollection<PermBlock> PermBlock { get; set; }
    }
}
