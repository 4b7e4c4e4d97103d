using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Core.Security;
using QuasaNex.Domain.Items.Security.User;
using RalleRo.Data.Factories.Security;

namespace QuasaNex.Forms.Users
{
    /// <summary>
    /// The sign-in at the start when the database asks for authorization: by name and password, or by the
    /// Windows account name (domain mode, where LoginFactory checks no password). A successful sign-in sets
    /// the security context and closes the form with IsSuccess; a refused one shows the reason and stays open.
    /// </summary>
    public class LoginForm : Form
    {
        private readonly TextBox _userName = new TextBox { Location = new Point(110, 40), Size = new Size(220, 22) };
        private readonly TextBox _password = new TextBox { Location = new Point(110, 70), Size = new Size(220, 22), PasswordChar = '*' };
        private readonly RadioButton _byPassword = new RadioButton { Text = "По паролю", Location = new Point(110, 10), AutoSize = true };
        private readonly RadioButton _byDomain = new RadioButton { Text = "Учётная запись Windows", Location = new Point(200, 10), AutoSize = true };
        private readonly Label _error = new Label { Location = new Point(10, 100), Size = new Size(320, 34), ForeColor = Color.Firebrick };
        private readonly Button _ok = new Button { Text = "Войти", Location = new Point(160, 140), Size = new Size(80, 26) };
        private readonly Button _cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(250, 140), Size = new Size(80, 26) };

        /// <summary>The user has signed in.</summary>
        public bool IsSuccess { get; private set; }

        public LoginForm()
        {
            Text = "Баланс-2: Архив ЭДО - вход";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(340, 176);
            Controls.AddRange(new Control[] { _byPassword, _byDomain,
                new Label { Text = "Пользователь", Location = new Point(10, 43), AutoSize = true }, _userName,
                new Label { Text = "Пароль", Location = new Point(10, 73), AutoSize = true }, _password, _error, _ok, _cancel });
            AcceptButton = _ok;
            CancelButton = _cancel;
            _byDomain.CheckedChanged += (s, e) => ApplyMode();
            _ok.Click += (s, e) => TryLogin();
            _userName.Text = LocalSettings.Instance.PrevLogin;
            (LocalSettings.Instance.LoginMode == LoginModeEnum.Domain ? _byDomain : _byPassword).Checked = true;
            ApplyMode();
        }

        private LoginModeEnum Mode => _byDomain.Checked ? LoginModeEnum.Domain : LoginModeEnum.Password;

        private void ApplyMode()
        {
            if (Mode == LoginModeEnum.Domain) _userName.Text = Environment.UserName;
            _userName.ReadOnly = _password.ReadOnly = Mode == LoginModeEnum.Domain;
        }

        /// <summary>
        /// Signs in with the entered values; on success the security context of the user is set, the mode and
        /// name are kept for the next start and the form closes.
        /// </summary>
        public void TryLogin()
        {
            var mode = Mode;
            var result = new LoginFactory().Login(_userName.Text.Trim(), _password.Text, mode, out var principal);
            if (result != 0)
            {
                _error.Text = result == 1 ? "Пользователь заблокирован. Обратитесь к администратору."
                    : "Неверное имя пользователя или пароль.";
                _password.Clear();
                return;
            }
            SecContext.InitSecContext(LoadSecContext(principal));
            ApplicationProperty.UserId = principal.UserId;
            SecContext.LoginMode = mode;
            LocalSettings.Instance.LoginMode = mode;
            LocalSettings.Instance.PrevLogin = principal.UserName;
            IsSuccess = true;
            Close();
        }

        /// <summary>The reason of the last refusal, empty when none.</summary>
        public string Error => _error.Text;

        /// <summary>
        /// The security context of a signed-in user: the base permission block and the user's enabled roles.
        /// </summary>
        public static SecContext LoadSecContext(B2UserPrincipal principal)
        {
            var roles = new RoleFactory().GetRolesOfUser(principal.UserId).ToDictionary(r => r.Id);
            return SecContext.Build(PermBlockFactory.FetchBasePermBlockInfo(), new ConcurrentDictionary<int, Domain.Items.Security.Context.RoleInfo>(roles), principal);
        }
    }
}
