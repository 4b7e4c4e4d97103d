/*
 * Collects a login and password on a fixed-position layout and hands them, with the API key fixed
 * at construction, to subscribers of its event. The panel itself does no checking or sign-in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiadocApiAction
{
    /// <summary>
    /// Login and password panel of DiadocInitForm: "Войти" (or Enter) raises ItemsHasBeenEntered with the typed
    /// login and password and the API key the panel was made with.
    /// </summary>
    public class LoginControl : UserControl
    {
        private readonly TextBox textBoxLogin = new TextBox { Left = 70, Top = 60, Width = 260 };
        private readonly TextBox textBoxPassword = new TextBox { Left = 70, Top = 110, Width = 260, UseSystemPasswordChar = true };
        /// <summary>
        /// Kept from the constructor and passed unchanged in every event; the panel offers no way
        /// to change it.
        /// </summary>
        private readonly string diadocApiKey;

        /// <summary>
        /// With no subscriber the button does nothing, because the invoke is null-conditional.
        /// </summary>
        public event EventHandler<SelectedItemEventArgs> ItemsHasBeenEntered;

        public LoginControl(string login, string diadocApiKey)
        {
            Name = "LoginControl";
            BackColor = ColorTranslator.FromHtml("#DFEAF0");
            this.diadocApiKey = diadocApiKey;
            // Only the login is prefilled; the password box always starts empty.
            textBoxLogin.Text = login;
            var buttonEnter = new Button { Text = "Войти", Left = 230, Top = 150, Width = 100, Height = 30 };
            buttonEnter.Click += (s, e) => ItemsHasBeenEntered?.Invoke(this, new SelectedItemEventArgs { Login = textBoxLogin.Text, Password = textBoxPassword.Text, DiadocApiKey = this.diadocApiKey });
            // Enter in the password box goes through PerformClick, so it raises the same event as
            // the button.
            textBoxPassword.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) buttonEnter.PerformClick(); };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Логин", Left = 70, Top = 40, AutoSize = true }, textBoxLogin,
                new Label { Text = "Пароль", Left = 70, Top = 90, AutoSize = true }, textBoxPassword, buttonEnter
            });
        }
    }
}
