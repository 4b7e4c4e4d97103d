using System.Drawing;
using System.Windows.Forms;

namespace SqlServerManager
{
    partial class LoginForm
    {
        private TextBox tbServer;
        private CheckBox cbIntegrated;
        private TextBox tbLogin;
        private TextBox tbPassword;
        private Button btnOk;
        private Button btnCancel;

        private void InitializeComponent()
        {
            tbServer = AddField("Сервер:", 0);
            cbIntegrated = new CheckBox { Text = "Проверка подлинности Windows", Location = new Point(130, 38), AutoSize = true };
            cbIntegrated.CheckedChanged += cbIntegrated_CheckedChanged;
            Controls.Add(cbIntegrated);
            tbLogin = AddField("Администратор:", 2);
            tbPassword = AddField("Пароль:", 3);
            tbPassword.UseSystemPasswordChar = true;
            btnOk = new Button { Text = "OK", Location = new Point(150, 120), Size = new Size(90, 23) };
            btnOk.Click += btnOk_Click;
            btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(250, 120), Size = new Size(90, 23) };
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(352, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Учетная запись администратора SQL Server";
        }

        private TextBox AddField(string caption, int row)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, 15 + row * 26), AutoSize = true });
            TextBox box = new TextBox { Location = new Point(130, 12 + row * 26), Size = new Size(210, 20) };
            Controls.Add(box);
            return box;
        }
    }
}
