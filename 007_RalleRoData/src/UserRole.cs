/*
 * Join row giving one User one Role by two non-nullable ids, with an optional OrderNum.
 */
namespace RalleRo.Data
{
    using System;
    
    public class UserRole
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public int UserId { get; set; }
        public Nullable<int> OrderNum { get; set; }

        public virtual Role Role { get; set; }
        public virtual User User { get; set; }
    }
}
