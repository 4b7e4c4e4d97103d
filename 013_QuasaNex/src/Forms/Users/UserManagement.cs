/*
 * An administrator window with two tabs, users and roles, each a read-only grid under a tool strip
 * of actions. Actions read the selected row through CurrentUser or CurrentRole and do nothing when
 * none is selected. They open a modal editor and save through UserFactory or RoleFactory only when
 * it returns OK. User and role changes then reload both grids through LoadData, while permission
 * edits are saved without a reload; RoleNameForm names the role that AddRole creates.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Forms.Other;
using QuasaNex.UserActivity.Admin;
using QuasaNex.UserActivity.Logger;
using RalleRo.Data.Factories.Security;

namespace QuasaNex.Forms.Users
{
    /// <summary>
    /// The administrator's users and roles: users are created, edited (with their roles) and removed;
    /// roles are created and removed, and a role's permissions are edited in part 008's
    /// PermBlockEditForm.
    /// </summary>
    public class UserManagement : Form
    {
        private readonly DataGridView _users = Grid(), _roles = Grid();

        public UserManagement()
        {
            Text = "Пользователи и роли";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(760, 440);
            var tabs = new TabControl { Dock = DockStyle.Fill };
            // Добавить starts from a fresh enabled UserIdentity whose ID of 0 makes UserEditForm
            // treat it as new; Изменить loads the full user by the selected row's UserId.
            tabs.TabPages.Add(Page("Пользователи", _users, ("Добавить", (EventHandler)((s, e) => EditUser(new UserIdentity { Enabled = true }))),
                ("Изменить", (s, e) => { if (CurrentUser != null) EditUser(new UserFactory().Get(CurrentUser.UserId)); }),
                ("Удалить", (s, e) => RemoveUser())));
            tabs.TabPages.Add(Page("Роли", _roles, ("Добавить", (EventHandler)((s, e) => AddRole())),
                ("Права роли", (s, e) => EditRolePermissions()), ("Удалить", (s, e) => RemoveRole())));
            // PermAdminForm finds the roles tool strip as the single ToolStrip on TabPages[1], so
            // the page order and one strip per page must be kept.
            Controls.Add(tabs);
            _users.CellDoubleClick += (s, e) => { if (CurrentUser != null) EditUser(new UserFactory().Get(CurrentUser.UserId)); };
            _roles.CellDoubleClick += (s, e) => EditRolePermissions();
            LoadData();
        }

        /// <summary>
        /// MultiSelect is off, so CurrentRow is the only row an action can act on.
        /// </summary>
        private static DataGridView Grid() => new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        /// <summary>
        /// The grid is added before the tool strip so the strip, docked at the top, is laid out
        /// first and the grid fills the rest of the page.
        /// </summary>
        private static TabPage Page(string text, Control grid, params (string text, EventHandler click)[] buttons)
        {
            var tools = new ToolStrip();
            foreach (var b in buttons) tools.Items.Add(b.text, null, b.click);
            var page = new TabPage(text);
            page.Controls.Add(grid);
            page.Controls.Add(tools);
            return page;
        }

        /// <summary>
        /// Null when no row is current or the row is not bound to the expected type.
        /// </summary>
        private UserInfo CurrentUser => _users.CurrentRow?.DataBoundItem as UserInfo;
        private RoleEdit CurrentRole => _roles.CurrentRow?.DataBoundItem as RoleEdit;

        private void LoadData()
        {
            var users = new UserFactory();
            // Administrators are listed first, then ordinary users, as one list.
            _users.DataSource = users.GetAllAdmins().Concat(users.GetAllOrdinarUsers()).ToList();
            _roles.DataSource = new RoleFactory().GetAllExplicit();
        }

        private void EditUser(UserIdentity user)
        {
            // A null user is skipped; the user is saved, logged and the grids reloaded only after
            // OK.
            if (user == null || new UserEditForm(user).ShowDialog(this) != DialogResult.OK) return;
            new UserFactory().Save(user);
            UserActionLogger.Obj.Write(UserActionType.EditUserPermission, "Изменен пользователь " + user.UserName);
            LoadData();
        }

        private void RemoveUser()
        {
            if (CurrentUser == null) return;
            // The signed-in user cannot be removed; when no one is signed in, the comparison with
            // null matches no row.
            if (CurrentUser.UserId == SecContext.Obj.CurrentUser?.UserId)
            {
                MessageBox.Show("Нельзя удалить пользователя, под которым выполнен вход.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // No is the default button, so pressing Enter alone does not delete.
            if (MessageBox.Show("Удалить пользователя " + CurrentUser.UserName + "?", Text, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            new UserFactory().Delete(CurrentUser.UserId);
            LoadData();
        }

        private void AddRole()
        {
            var role = new RoleFactory().Create();
            if (new RoleNameForm(role).ShowDialog(this) != DialogResult.OK) return;
            new RoleFactory().Save(role);
            LoadData();
        }

        /// <summary>
        /// Opens the permissions of the role (its root block over all my organizations, made when
        /// the role has none yet) and saves the role when they are accepted.
        /// </summary>
        private void EditRolePermissions()
        {
            if (CurrentRole == null) return;
            var factory = new RoleFactory();
            var role = factory.Get(CurrentRole.Id);
            var block = role.RolePermBlocks.FirstOrDefault(f => f.BlockType == PermBlockType.UserRoot);
            var isNew = block == null;
            // A role without a UserRoot block gets a new one, which is added to the role only
            // after OK, so a cancel leaves the loaded role untouched.
            if (isNew)
                block = new PermBlockEdit { RoleId = role.Id, RoleName = role.Name, BlockType = PermBlockType.UserRoot };
            if (new PermBlockEditForm(block).ShowDialog(this) != DialogResult.OK) return;
            if (isNew) role.RolePermBlocks.Add(block);
            factory.Save(role);
            UserActionLogger.Obj.Write(UserActionType.EditUserPermission, "Изменены права роли " + role.Name);
        }

        private void RemoveRole()
        {
            // The short-circuit shows the question only when a role is selected.
            if (CurrentRole == null || MessageBox.Show("Удалить роль " + CurrentRole.Name + "?", Text, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            new RoleFactory().Delete(CurrentRole.Id);
            LoadData();
        }
    }

    /// <summary>Names a role; a name another role holds is refused.</summary>
    public class RoleNameForm : FieldsForm
    {
        private readonly RoleEdit _role;
        private readonly TextBox _name, _comment;

        public RoleNameForm(RoleEdit role) : base("Роль")
        {
            _role = role;
            _name = AddField("Наименование", role.Name);
            _comment = AddField("Комментарий", role.Comment);
        }

        /// <summary>
        /// The name is compared trimmed, as Apply stores it, and the role's own Id goes with it to
        /// CheckExist.
        /// </summary>
        protected override string Check() => _name.Text.Trim().Length == 0 ? "Укажите наименование роли."
            : new RoleFactory().CheckExist(_name.Text.Trim(), _role.Id) ? "Роль с таким наименованием уже есть." : null;

        protected override void Apply()
        {
            _role.Name = _name.Text.Trim();
            _role.Comment = _comment.Text.Trim();
        }
    }
}
