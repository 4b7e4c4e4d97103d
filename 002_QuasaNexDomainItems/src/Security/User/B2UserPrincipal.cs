using System.Collections.Generic;
using QuasaNex.Domain.Items.Security.User.Enums;

namespace QuasaNex.Domain.Items.Security.User
{
    /// <summary>
    /// The signed-in user: name, id, type and enabled roles (role id -> alias, in the user's order).
    /// </summary>
    public class B2UserPrincipal
    {
        public string UserName { get; set; }
        public int UserId { get; set; }
        public UserType UserType { get; set; }
        public Dictionary<int, string> UserRolesExt { get; set; } = new Dictionary<int, string>();
        public IEnumerable<int> UserRoles => UserRolesExt.Keys;
    }
}
