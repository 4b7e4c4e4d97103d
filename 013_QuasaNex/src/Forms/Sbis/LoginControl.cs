// The SBIS login and password panel that LoginTypeForm shows (018's Diadoc LoginControl takes an API key and has
// no account number or cancel).
using System;
using System.Windows.Forms;

namespace QuasaNex.Forms.Sbis
{
    /// <summary>What the SBIS login panel hands on: the typed login, password and account number, or Canceled.</summary>
    public class SelectedItemEventArgs : EventArgs
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string AccountNumber { get; set; }
        public bool Canceled { get; set; }
    }

    /// <summary>"Войти" (or Enter) raises ItemsHasBeenEntered with the typed values; "Отмена" raises it with Canceled.</summary>
    public class LoginControl : UserControl
    {
        private readonly TextBox textBoxLogin = new TextBox { Left = 70, Top = 30, Width = 260 };
        private readonly TextBox textBoxPassword = new TextBox { Left = 70, Top = 80, Width = 260, UseSystemPasswordChar = true };
        private readonly TextBox textBoxAccount = new TextBox { Left = 70, Top = 130, Width = 260 };

        public event EventHandler<SelectedItemEventArgs> ItemsHasBeenEntered;

        public LoginControl(string login)
        {
            Name = "LoginControl";
            textBoxLogin.Text = login;
            var buttonEnter = new Button { Text = "Войти", Left = 230, Top = 165, Width = 100 };
            var buttonCancel = new Button { Text = "Отмена", Left = 120, Top = 165, Width = 100 };
            buttonEnter.Click += (s, e) => ItemsHasBeenEntered?.Invoke(this, new SelectedItemEventArgs
                { Login = textBoxLogin.Text, Password = textBoxPassword.Text, AccountNumber = textBoxAccount.Text });
            buttonCancel.Click += (s, e) => ItemsHasBeenEntered?.Invoke(this, new SelectedItemEventArgs { Canceled = true });
            textBoxPassword.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) buttonEnter.PerformClick(); };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Логин", Left = 70, Top = 12, AutoSize = true }, textBoxLogin,
                new Label { Text = "Пароль", Left = 70, Top = 62, AutoSize = true }, textBoxPassword,
                new Label { Text = "Номер аккаунта (если несколько)", Left = 70, Top = 112, AutoSize = true }, textBoxAccount,
                buttonEnter, buttonCancel
            });
        }
    }
}
