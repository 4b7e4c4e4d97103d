using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.UserActivity.Admin;
using QuasaNex.UserActivity.Logger;
using RalleRo.Data.Factories.Security;

namespace QuasaNex.Forms.Users
{
    /// <summary>
    /// The access rights administration the main window opens (miAdminPerm):
    /// the users and roles of UserManagement, and on the roles page the permissions every user has
    /// (the global block of the base role, made when the database has none yet), saved with the role when accepted.
    /// </summary>
    public class PermAdminForm : UserManagement
    {
        public PermAdminForm()
        {
            Text = "Администрирование прав доступа";
            Controls.OfType<TabControl>().Single().TabPages[1].Controls.OfType<ToolStrip>().Single()
                .Items.Add("Права всех пользователей", null, (s, e) => EditBasePermissions());
        }

        private void EditBasePermissions()
        {
            var factory = new RoleFactory();
            factory.CreateBasePermissions();
            var role = factory.GetBaseRole();
            if (new PermBlockEditForm(role.RolePermBlocks.First(f => f.BlockType == PermBlockType.GlobalRoot)).ShowDialog(this) != DialogResult.OK) return;
            factory.Save(role);
            UserActionLogger.Obj.Write(UserActionType.EditUserPermission, "Изменены права базовой роли");
        }
    }
}
