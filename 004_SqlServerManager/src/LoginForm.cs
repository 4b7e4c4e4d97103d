using System;
using System.Windows.Forms;

namespace SqlServerManager
{
    /// <summary>
    /// Asks for the SQL Server administrator account when -AU is given empty. OK stores the
    /// values in the manager and closes only once TestAdminConnection succeeds.
    /// </summary>
    public partial class LoginForm : Form
    {
        private readonly SqlDbManager _manager;

        public LoginForm(SqlDbManager manager)
        {
            _manager = manager;
            InitializeComponent();
            tbServer.Text = manager.ServerName;
            cbIntegrated.Checked = manager.IntergatedSecurity;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            _manager.ServerName = tbServer.Text;
            _manager.IntergatedSecurity = cbIntegrated.Checked;
            _manager.AdminUser = tbLogin.Text;
            _manager.AdminPassword = tbPassword.Text;
            if (_manager.TestAdminConnection())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "Не удалось подключиться к серверу " + tbServer.Text + " с указанной учетной записью.",
                    "Подключение к SQL Server", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cbIntegrated_CheckedChanged(object sender, EventArgs e)
        {
            tbLogin.Enabled = tbPassword.Enabled = !cbIntegrated.Checked;
        }
    }
}
