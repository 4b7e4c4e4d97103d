using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.UserActivity.Admin;
using QuasaNex.UserActivity.Logger;
using RalleRo.Data.Factories.Security;

namespace QuasaNex.Forms.Users
{
    /// <summary>
    /// The permissions every user has (the global block of the base role, made when the database has none
    /// yet), edited in part 008's PermBlockEditForm and saved with the role when accepted.
    /// </summary>
    public class PermAdminForm : PermBlockEditForm
    {
        private readonly RoleEdit _role;

        public PermAdminForm() : this(BaseRole()) { }

        private PermAdminForm(RoleEdit role) : base(role.RolePermBlocks.First(f => f.BlockType == PermBlockType.GlobalRoot))
        {
            _role = role;
            FormClosed += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                new RoleFactory().Save(_role);
                UserActionLogger.Obj.Write(UserActionType.EditUserPermission, "Изменены права базовой роли");
            };
        }

        private static RoleEdit BaseRole()
        {
            var factory = new RoleFactory();
            factory.CreateBasePermissions();
            return factory.GetBaseRole();
        }
    }
}
