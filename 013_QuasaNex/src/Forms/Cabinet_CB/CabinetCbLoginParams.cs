/*
 * A settings panel, derived from LoginParams, that edits exchange settings: the organization to
 * join, e-mail notification parameters and a nomenclature entry. assignLoginParams copies the
 * stored settings into the controls and then runs the base step. collectLoginParamsToSettings runs
 * the base step first and then writes each field back through checkAndSet. The organization and
 * nomenclature ids have no visible control, so they are held in fields between the selection
 * dialogs and collection.
 */
using QuasaNex.Core;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Forms.CommonForms;
using QuasaNex.NsiForms;
using System;
using System.Windows.Forms;
using System.Linq;

namespace QuasaNex.Forms.Cabinet_CB
{
    public partial class CabinetCbLoginParams : LoginParams
    {
        /// <summary>
        /// Id of the organization chosen in the directory dialog; tbOrgName shows only its name, so
        /// the id is carried here until it is collected into the settings.
        /// </summary>
        private int SubjectId;
        /// <summary>
        /// Set to -1 by the parameterless constructor; otherwise it comes from the settings or from
        /// the nomenclature dialog.
        /// </summary>
        private long NomenclatureId;
        /// <summary>
        /// Получение субъекта для присоединения
        /// </summary>
        public static bool getSubjectInfo(out string SubjectName, out int SubjectId)
        {
            // The out values start as empty and 0, so a cancelled dialog returns false with these
            // values.
            SubjectName = string.Empty;
            SubjectId = 0;
            OrganizationForm frm = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            // Positions the directory on the last organization id stored in local settings.
            frm.Seek(LocalSettings.Instance.LastOrgIdFinder,OrgFormOpenMode.SelectOrg);
            if (System.Windows.Forms.DialogResult.OK == frm.ShowDialog())
            {
                SubjectName = frm.SelectedOrgName;
                SubjectId = frm.SelectedOrgId;
                return true;
            }
            return false;
        }

        public CabinetCbLoginParams(QuasaNex.Domain.Items.HttpExchange.Settings settings)
            : base(settings)
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Конструктор для редактора настроек
        /// </summary>
        private CabinetCbLoginParams()
        {
            this.InitializeComponent();
            NomenclatureId = -1;
        }

        private void CabinetCbLoginParams_Load(object sender, EventArgs e)
        {
            onAutoSaveSettings += new Action<Settings>(autoSaveSettings);
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged event, so the e-mail controls would otherwise keep their enabled
            // state regardless of the loaded value.
            cbSendMails_CheckedChanged(cbSendMails, null);
        }

        private void autoSaveSettings(Settings settings)
        {
            LocalSettings.Instance.BRDefDownloadFolder = settings.DefaultDownloadFolder;
        }

        protected override void modifyOrgName()
        {
            string name = string.Empty;
            int subjectId;
            // Only a confirmed choice changes SubjectId and the name; a cancel leaves both as they
            // were.
            if (getSubjectInfo(out name, out subjectId))
            {
                SubjectId = subjectId;
                setOrgName(name);
            }
        }

        private void setOrgName(string orgName)
        {
            tbOrgName.Text = orgName;
            if (onChangeOrgName != null)
                onChangeOrgName(orgName);
            // Flags the settings as edited, since the name changed outside the usual collection
            // path.
            _SettingsAreEdited = true;
        }

        protected override void collectLoginParamsToSettings()
        {
            // The base fields are collected first, then the fields specific to this panel.
            base.collectLoginParamsToSettings();
            this.checkAndSet(ref this._settings.SubjectId, SubjectId);
            this.checkAndSet(ref this._settings.SendMailNotes, cbSendMails.Checked);
            this.checkAndSet(ref _settings.SmtpHost, tbSmtpHost.Text);
            this.checkAndSet(ref _settings.SmtpPort, (int)udPort.Value);
            this.checkAndSet(ref _settings.MailSender, tbMailSender.Text);
            this.checkAndSet(ref _settings.SenderPassword, tbSenderPassword.Text);
            this.checkAndSet(ref _settings.ReceiverAddresses, tbReceiverAddresses.Text);
            this.checkAndSet(ref _settings.NomenclatureId, NomenclatureId);
            this.checkAndSet(ref _settings.NomenclatureIndexNmc, tbNdRazder.Text);
            this.checkAndSet(ref _settings.NomenclatureName, tbNdName.Text);
        }

        protected override void assignLoginParams()
        {
            this.SubjectId = _settings.SubjectId;
            this.cbSendMails.Checked = _settings.SendMailNotes;
            this.tbSmtpHost.Text = _settings.SmtpHost;
            // A stored port of 0 or 1 falls back to 25; for example, unset settings holding 0 show
            // 25. This also keeps the value at or above udPort's minimum of 1.
            this.udPort.Value = _settings.SmtpPort > 1 ? _settings.SmtpPort : 25;
            this.tbMailSender.Text = _settings.MailSender;
            this.tbSenderPassword.Text = _settings.SenderPassword;
            this.tbReceiverAddresses.Text = _settings.ReceiverAddresses;
            this.NomenclatureId = _settings.NomenclatureId;
            this.tbNdRazder.Text = _settings.NomenclatureIndexNmc;
            this.tbNdName.Text = _settings.NomenclatureName;
            base.assignLoginParams();
        }
        

        private void btFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            // Preselects the current folder only when it is set and still exists on disk.
            if (!string.IsNullOrEmpty(_settings.DefaultDownloadFolder) && System.IO.Directory.Exists(_settings.DefaultDownloadFolder))
            {
                fd.SelectedPath = _settings.DefaultDownloadFolder;
            }
            if (fd.ShowDialog() == DialogResult.OK)
            {
                _settings.DefaultDownloadFolder = fd.SelectedPath;
                _SettingsAreEdited = true;
            }

        }

        private void btSenderPassword_Click(object sender, EventArgs e)
        {
            changePasswordChar(tbSenderPassword);
        }

        private void cbSendMails_CheckedChanged(object sender, EventArgs e)
        {
            // Every control in the e-mail group except the checkbox itself, which must stay
            // enabled so it can switch the others back on.
            var controls = this.gbEMail.Controls.OfType<Control>().Where(w => w != cbSendMails);
            foreach (Control control in controls)
            {
                control.Enabled = cbSendMails.Checked;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            NomenclatureForms.NomenclatureListForm frm = new NomenclatureForms.NomenclatureListForm(NomenclatureForms.NomencViewMode.Selection);
            if (DialogResult.OK == frm.ShowDialog())
            {
                Domain.Items.Nomenclature.NomenclatureRow row = frm.SelectedRow;
                // The index and name boxes are read-only, so this dialog is their only source; the
                // row id is kept in NomenclatureId for collection.
                this.tbNdRazder.Text = row.IndexNmc;
                this.tbNdName.Text = row.Name;
                this.NomenclatureId = row.Id;
            }
        }
    }
}
