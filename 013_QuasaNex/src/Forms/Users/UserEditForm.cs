/*
 * Two FieldsForm dialogs work on security users: one fills a UserIdentity from its fields and role
 * checks, the other replaces the signed-in user's password hash. Each builds its text boxes with
 * AddField in the constructor. Check returns a message that refuses the entries, or null when they
 * pass, and Apply writes the values. The user editor only changes the object it was given, while
 * the password form loads and saves the user itself.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.User.Enums;
using QuasaNex.Forms.Other;
using QuasaNex.UserActivity.UserSecurity;
using RalleRo.Data.Factories.Security;

namespace QuasaNex.Forms.Users
{
    /// <summary>
    /// Creates or edits a user: login, name, e-mail, password (kept when left empty on an existing
    /// user), administrator flag, blocking, and the explicit roles given to the user. The password is
    /// stored as the hash the login compares. OK writes into the user; the caller saves it.
    /// </summary>
    public class UserEditForm : FieldsForm
    {
        private readonly UserIdentity _user;
        private readonly TextBox _login, _last, _first, _patr, _email, _password;
        private readonly CheckBox _admin = new CheckBox { Text = "Администратор программы", AutoSize = true };
        private readonly CheckBox _blocked = new CheckBox { Text = "Заблокирован", AutoSize = true };
        private readonly CheckedListBox _roles = new CheckedListBox { CheckOnClick = true, DisplayMember = "Name", Size = new Size(285, 120) };

        public UserEditForm(UserIdentity user) : base(user.ID == 0 ? "Новый пользователь" : "Пользователь " + user.UserName)
        {
            _user = user;
            _login = AddField("Имя входа", user.UserName);
            _last = AddField("Фамилия", user.LastName);
            _first = AddField("Имя", user.FirstName);
            _patr = AddField("Отчество", user.PatrName);
            _email = AddField("E-mail", user.Email);
            _password = AddField(user.ID == 0 ? "Пароль" : "Новый пароль", "", password: true);
            // The extra controls start 10 pixels above where the OK button stood, and OK is moved
            // below them. With OK at, say, 200, the checkboxes sit at 190 and 214, the role list
            // runs from 240 to 360, OK moves to 370 and the client area becomes 405 high.
            var top = buttonOk.Top - 10;
            _admin.Location = new Point(165, top);
            _blocked.Location = new Point(165, top + 24);
            _roles.Location = new Point(165, top + 50);
            Controls.AddRange(new Control[] { _admin, _blocked, _roles, new Label { Text = "Роли", Location = new Point(10, top + 50) } });
            ClientSize = new Size(460, top + 215);
            buttonOk.Top = buttonCancel.Top = top + 180;
            _admin.Checked = user.UserType == (int)UserType.Admin;
            // A new user (ID 0) always starts unblocked, whatever its Enabled flag holds.
            _blocked.Checked = user.ID != 0 && !user.Enabled;
            // Every explicit role is listed, and it is checked when the user already has a role
            // entry with its Id.
            foreach (var role in new RoleFactory().GetAllExplicit())
                _roles.Items.Add(role, user.UserRoles.Any(a => a.RoleId == role.Id));
        }

        protected override string Check()
        {
            if (_login.Text.Trim().Length == 0) return "Укажите имя входа.";
            if (new UserFactory().CheckExist(_login.Text.Trim(), _user.ID)) return "Пользователь с таким именем входа уже есть.";
            // A password is required only for a new user; an existing one keeps its stored value
            // when the field is left empty.
            return _user.ID == 0 && _password.Text.Length == 0 ? "Укажите пароль." : null;
        }

        protected override void Apply()
        {
            // UserName is set first because the password hash below is computed from it.
            _user.UserName = _login.Text.Trim();
            _user.LastName = _last.Text.Trim();
            _user.FirstName = _first.Text.Trim();
            _user.PatrName = _patr.Text.Trim();
            _user.Email = _email.Text.Trim();
            _user.UserType = (int)(_admin.Checked ? UserType.Admin : UserType.User);
            // Enabled and Disabled are written as opposites, so both agree with the checkbox.
            _user.Enabled = !_blocked.Checked;
            _user.Disabled = _blocked.Checked;
            // An unchanged password travels as the stars UserFactory.Get gives, which Save leaves alone.
            _user.UserPassword = _password.Text.Length > 0
                ? UserSecurityHelper.GetPasswordHash(_user.UserName, _password.Text) : (_user.UserPassword ?? "");
            // Order is the role's position among the checked roles in list order, and UserId stays
            // 0 for a user not yet saved.
            _user.UserRoles = _roles.CheckedItems.Cast<RoleEdit>()
                .Select((r, i) => new UserRoleEdit { RoleId = r.Id, RoleName = r.Name, UserId = _user.ID, Order = i }).ToList();
        }
    }

    /// <summary>
    /// The signed-in user changes the own password: the current one is checked as the login checks it,
    /// the new one is entered twice and stored as its hash.
    /// </summary>
    public class PasswordChangeForm : FieldsForm
    {
        private readonly TextBox _old, _new, _repeat;

        public PasswordChangeForm() : base("Смена пароля")
        {
            _old = AddField("Текущий пароль", "", password: true);
            _new = AddField("Новый пароль", "", password: true);
            _repeat = AddField("Повтор нового пароля", "", password: true);
        }

        private static B2UserPrincipal Current => SecContext.Obj.CurrentUser;

        protected override string Check()
        {
            // The old password is tested by a password-mode login under the current name; any
            // nonzero result refuses the change, a blocked account included.
            if (new LoginFactory().Login(Current.UserName, _old.Text, QuasaNex.Core.Security.LoginModeEnum.Password, out _) != 0)
                return "Текущий пароль указан неверно.";
            if (_new.Text.Length == 0) return "Укажите новый пароль.";
            return _new.Text != _repeat.Text ? "Новый пароль и его повтор не совпадают." : null;
        }

        protected override void Apply()
        {
            var factory = new UserFactory();
            var user = factory.Get(Current.UserId);
            // The user is reloaded through the factory, and its hash is recomputed from the
            // trimmed login and the new password.
            user.UserPassword = UserSecurityHelper.GetPasswordHash(user.UserName.Trim(), _new.Text);
            factory.Save(user);
        }
    }
}
