using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace RENBERIO.QuasaNex.Backup
{
    /// <summary>
    /// Asks for the SQL Server, login and database and closes with OK once a connection opens.
    /// An empty login means Windows authentication.
    /// </summary>
    public partial class ConnectForm : Form
    {
        public ConnectForm()
        {
            InitializeComponent();
        }

        public ConnectInfo ConnectObj { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder
            {
                DataSource = tbServer.Text,
                InitialCatalog = tbDatabase.Text,
                IntegratedSecurity = string.IsNullOrWhiteSpace(tbLogin.Text)
            };
            if (!cs.IntegratedSecurity)
            {
                cs.UserID = tbLogin.Text;
                cs.Password = tbPassword.Text;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                using (SqlConnection conn = new SqlConnection(cs.ConnectionString))
                {
                    conn.Open();
                }
                ConnectObj = new ConnectInfo { Name = tbDatabase.Text, ConnectionString = cs.ConnectionString };
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Не удалось соединиться с базой данных.\nОшибка: " + ex.Message + ".", "Соединение с БД",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
