/*
 * Dialog for connecting to Diadoc, either with a GOST certificate picked from a dialog or with a
 * login and password typed into a LoginControl placed over the form. Both paths call
 * DiadocInstance.CurrentApi.InitApi, adding DiadocApiKey only when the form was given one. The
 * form closes on success and shows a warning and stays open on failure. A profile drop-down writes
 * the chosen profile's INN to LocalSettings and makes the open "MainForm" refresh its status label
 * through reflection.
 */
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace DiadocApiAction
{
    public partial class DiadocInitForm : Form
    {
        #region Fields (2) 

        /// <summary>
        /// Profile whose Inn equals LocalSettings.Instance.CurrentProfileInn when the form opens;
        /// it is used only to pick the first selection in the drop-down.
        /// </summary>
        private QuasaNex.Domain.Items.Subject.ProfileSubject curProf;
        /// <summary>
        /// Data source of comboBoxProfile; the combo's SelectedIndex is used directly as an index
        /// into this list.
        /// </summary>
        private System.Collections.Generic.List<QuasaNex.Domain.Items.Subject.ProfileSubject> _profList;
        private IContainer components;

        #endregion Fields 

        #region Properties (3) 

        private LoginControl Logcontrl { get; set; }
        public string Login { get; }
        public string DiadocApiKey { get; }
        /// <summary>
        /// Set only after a successful login-and-password connection; it stays null on the
        /// certificate path and on failure.
        /// </summary>
        public string BackLogin { get; private set; }

        #endregion

        #region Constructors (2) 

        /// <summary>
        /// When a key is passed, the banner and the profile drop-down are hidden, so no profile
        /// choice is shown.
        /// </summary>
        public DiadocInitForm(string login = null, string diadocApiKey = null)
        {
            InitializeComponent();
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#DFEAF0");
            this.Login = login;
            this.DiadocApiKey = diadocApiKey;
            if (login != null)
            {
                buttonLogin.Focus();
            }
            if (diadocApiKey != null)
            {
                this.labelDiadocKeyBanner.Visible = false;
                this.comboBoxProfile.Visible = false;
            }
            InitUi();
        }

        /// <summary>
        /// Login and DiadocApiKey stay null here, so both connection paths use the InitApi
        /// overloads that take no key.
        /// </summary>
        public DiadocInitForm(bool OnlyCert)
        {
            /**
             * Делаем стандартный конструктор - будем вызывать при запуске из диадока
             */
            InitializeComponent();
            this.BackColor = System.Drawing.ColorTranslator.FromHtml("#DFEAF0");
            /**
             * При инициализации из диадока нам не надо получать DiadocApiKey
             * Если передается значение OnlyCert то отключаем кнопку логина
             */
            if (OnlyCert)
            {
                buttonLogin.Enabled = false;
            }
            InitUi();
        }

        #endregion Constructors 

        #region Methods (4) 

        // Private Methods (4) 

        private void InitUi()
        {
            try
            {
                // When there are no profiles, the login button is disabled and the combo is left
                // unbound; any exception is swallowed, leaving the form in whatever state it had
                // reached.
                _profList = new ProfileFactory().GetProfileList();

                if (_profList.Count == 0)
                {
                    buttonLogin.Enabled = false;
                    return;
                }

                curProf = _profList?.FirstOrDefault(f => f.Inn == LocalSettings.Instance.CurrentProfileInn);

                comboBoxProfile.DataSource = _profList;
                comboBoxProfile.DisplayMember = "DisplayName";
                // If no profile matches the stored INN, curProf is null and IndexOf gives -1,
                // which leaves the combo with no selection.
                comboBoxProfile.SelectedIndex = _profList.IndexOf(curProf);
            }
            catch (Exception)
            {

            }
        }

        private void buttonCert_ClickAsync(object sender, EventArgs e)
        {
            // A null certificate means the user cancelled the dialog or no valid GOST certificate
            // was available.
            X509Certificate2 cert = CertificateUtils.GetSertificate();
            if (cert == null)
            {
                MessageBox.Show("Не выбран сертификат ЭЦП", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            X509CertificateData data = new X509CertificateData(cert);
            data.GetSertificateSubjectInn();
            //Иннициализация диадока

            bool result = DiadocApiKey == null ? DiadocInstance.CurrentApi.InitApi(cert) : DiadocInstance.CurrentApi.InitApi(cert, DiadocApiKey);

            // true closes the form; false shows a warning and keeps the form open so the user can
            // try again.
            if (result)
            {
                Close();
                return;
            }
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine("Неудача при соединении с системой Диадок.");

            MessageBox.Show(messageBuilder.ToString(), "Неудача соединения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // A new overlay is built on each click, prefilled with Login and carrying the key when
            // one was given.
            Logcontrl = DiadocApiKey == null ? new LoginControl(Login, null) : new LoginControl(Login, DiadocApiKey);
            Logcontrl.ItemsHasBeenEntered += new EventHandler<SelectedItemEventArgs>(HandleLoginForm);
            this.Controls.Add(Logcontrl);
            Logcontrl.Dock = DockStyle.Fill;
            // Docking to fill and bringing the overlay to the front hides the buttons underneath
            // until it is removed.
            Logcontrl.BringToFront();
        }

        private void HandleLoginForm(object sender, SelectedItemEventArgs e)
        {
            string login = e.Login;
            string password = e.Password;
            string diadocApiKey = e.DiadocApiKey;
            bool result = diadocApiKey == null ? DiadocInstance.CurrentApi.InitApi(login, password) : DiadocInstance.CurrentApi.InitApi(login, password, diadocApiKey);
            // Removes the child control named "LoginControl" before checking the result, so it is
            // taken off in both outcomes.
            this.Controls.RemoveByKey("LoginControl");
            if (result)
            {
                BackLogin = e.Login;
                Close();
                return;
            }
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine("Неудача при соединении с системой Диадок.");

            MessageBox.Show(messageBuilder.ToString(), "Неудача соединения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ConnectionByLogin()
        {
            this.Controls.RemoveByKey("LoginControl");
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void comboBoxProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            var c = sender as ComboBox;
            if (c.SelectedIndex < 0)
                return;

            // The profile's INN is saved first, so MainForm reads the new value when it refreshes
            // below.
            LocalSettings.Instance.CurrentProfileInn = _profList[c.SelectedIndex].Inn;

            Form form = Application.OpenForms["MainForm"];

            // Type.GetMethod finds only public methods, and the call passes no arguments.
            form.GetType().GetMethod("SetStatusLabelCurrentProfile").Invoke(form, null);

        }

        private void comboBoxProfile_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every typed character as handled, so typing cannot change the selected
            // profile.
            e.Handled = true;
        }
        #endregion Methods 
    }
}
