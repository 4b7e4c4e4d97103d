using System.Collections.Generic;
using QuasaNex.Domain.Items.Security.User.Enums;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.User;

namespace QuasaNex.Domain.Items.Security.User
{
    /// <summary>
    /// A user account being viewed or edited, with its roles.
    /// </summary>
    public class UserIdentity
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PatrName { get; set; }
        public string Email { get; set; }
        public string Comment { get; set; }
        public int UserType { get; set; }
        public bool Enabled { get; set; }
        public bool Disabled { get; set; }
        public bool DomainUser { get; set; }
        public List<UserRoleEdit> UserRoles { get; set; } = new List<UserRoleEdit>();
        public string DisplayRoles { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Short description of a user: id, login, display name, password hash and type.
    /// </summary>
    public class UserInfo
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string DisplayAttribute { get; set; }
        public string Password { get; set; }
        public UserType Type { get; set; }
        public string Fio { get; set; }
        public string Comment { get; set; }
        public bool Blocked { get; set; }
        public string Roles { get; set; }
    }

    /// <summary>
    /// A role of a user, in the user's order.
    /// </summary>
    public class UserRoleEdit
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public string RoleComment { get; set; }
        public string Comment { get; set; }
        public RoleTypes RoleType { get; set; }
        public bool IsBaseRole { get; set; }
        public bool Enabled { get; set; }
        public int Order { get; set; }
    }

    /// <summary>
    /// A role being viewed or edited.
    /// </summary>
    public class RoleEdit
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Comment { get; set; }
        public RoleType RoleType { get; set; }
        public bool Disabled { get; set; }
        public List<PermBlockEdit> RolePermBlocks { get; set; } = new List<PermBlockEdit>();
    }

    /// <summary>
    /// A user's saved setting (grid columns, search values, ...).
    /// </summary>
    public class UserSettingRow
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public SettingType SettingType { get; set; }
        public string Keys { get; set; }
        public string Value { get; set; }
    }
}
