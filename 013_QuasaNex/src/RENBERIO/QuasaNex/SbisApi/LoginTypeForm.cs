/*
 * Signs the user in to SBIS, either with a certificate taken from storage or with a login and
 * password entered in a LoginControl docked over the form. The form closes after a successful
 * sign-in.
 */
using System;
using System.Windows.Forms;
using QuasaNex.Core;

namespace RENBERIO.QuasaNex.SbisApi
{
    public partial class LoginTypeForm : Form
    {
        global::QuasaNex.Forms.Sbis.LoginControl Logcontrl { get; set; }
        public string Login { get; }
        public LoginTypeForm()
        {
            InitializeComponent();
        }
        private void btnAuthByLogin_Click(object sender, EventArgs e)
        {
            // Each click adds a new LoginControl that fills the form and subscribes
            // HandleLoginForm to its entry event.
            Logcontrl = new global::QuasaNex.Forms.Sbis.LoginControl(Login);
            Logcontrl.ItemsHasBeenEntered += HandleLoginForm;
            Controls.Add(Logcontrl);
            Logcontrl.Dock = DockStyle.Fill;
            Logcontrl.BringToFront();
        }

        private async void HandleLoginForm(object sender, global::QuasaNex.Forms.Sbis.SelectedItemEventArgs e)
        {
            // Cancelling removes the child named LoginControl, which returns the user to the
            // choice of sign-in type.
            if (e.Canceled)
            {
                Controls.RemoveByKey("LoginControl");
                return;
            }

            string login = e.Login;
            string password = e.Password;
            var authOk = await SbisApiFactory.Obj.AuthByLogin(login, password, e.AccountNumber);
            // Item1 is success and Item2 the error text. On success the login is saved as the
            // previous SBIS login. On failure, an empty message removes the control; otherwise the
            // control stays for another try.
            if (authOk.Item1)
            {
                LocalSettings.Instance.SbisPrevLogin = login;
                Controls.RemoveByKey("LoginControl");
                Close();
            }
            else
            {
                if (string.IsNullOrEmpty(authOk.Item2))
                {
                    Controls.RemoveByKey("LoginControl");
                }
                MessageBox.Show(authOk.Item2, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void btnAuthByCert_ClickAsync(object sender, EventArgs e)
        {
            var x509Certificate2 = SbisApiFactory.Obj.GetCertFrmStorage();
            try
            {
                // The finally block restores the cursor even when AuthByCert throws.
                Cursor = Cursors.WaitCursor;
                var authOk = await SbisApiFactory.Obj.AuthByCert(x509Certificate2);
                Cursor = Cursors.Default;
                if (authOk.Item1)
                {
                    Close();
                }
                else
                {
                    MessageBox.Show(authOk.Item2, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
