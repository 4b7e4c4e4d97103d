/*
 * Dialog that signs a document file with a chosen certificate and a timestamp service, through
 * TspCryptoArm. One constructor copies raw bytes into a temp file, and the other takes an existing
 * path plus the serial numbers of certificates that already sign it. InitUi restores the last used
 * certificate from LocalSettings, loads the service URLs and refills the service combo box. The
 * sign button passes InFile, Cert and the URL picked by the combo index to SignWithTsp, then
 * stores the returned path in FileResult for the caller to read after the form closes.
 */
using DiadocApiAction;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using QuasaNex.Core.Crypto;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace QuasaNex.Forms.DossierForms
{
    public partial class DossierSignerArm6 : Form
    {
        public byte[] Result { get; set; }
        public string FileResult { get; set; } 
        private readonly byte[] fileBytes;
        private X509Certificate2 cert;
        /// <summary>
        /// The setter stores the certificate, then only warns, without rejecting it, when its
        /// serial is already in CertSerials.
        /// </summary>
        private X509Certificate2 Cert
        {
            get { return cert; }
            set
            {
                cert = value;
                if (CertSerials != null && CertSerials.Contains(cert.SerialNumber))
                    MessageBox.Show("Подписываемый файл уже содержит подпись с выбранным сертификатом.", "Предупреждение",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            }
        }
        public string InFile { get; }
        private string[] CertSerials { get; set; }

        /// <summary>
        /// buttonSign_Click reads this array at comboBoxTsp.SelectedIndex, so the two lists are
        /// matched by position.
        /// </summary>
        private string[] urlList = new string[0];
        /// <summary>
        /// Writes the bytes to a temp file so signing works from a path, the same as in the other
        /// constructor.
        /// </summary>
        public DossierSignerArm6(byte[] fileBytes)
        {
            InitializeComponent();
            this.fileBytes = fileBytes;
            InFile = Path.GetTempFileName();
            File.WriteAllBytes(InFile, fileBytes);
            InitUi();
        }

        /// <summary>
        /// When certSerials is null, the duplicate-signature warning never appears.
        /// </summary>
        public DossierSignerArm6(string inFile, string[] certSerials = null)
        {
            InitializeComponent();
            InFile = inFile;
            CertSerials = certSerials;
            InitUi();
        }

        private void InitUi()
        {
            urlList = TspCades.GetUrlList();
            // If the saved serial no longer resolves to a certificate, the form opens with none
            // selected and buttonSign stays disabled.
            if (!string.IsNullOrEmpty(LocalSettings.Instance.CertificateSerial))
            {
                var lastUsedCert = CertificateUtils.GetSertificateBySerial(LocalSettings.Instance.CertificateSerial);
                if (lastUsedCert != null)
                {
                    Cert = lastUsedCert;
                    CertInfo();
                }
            }

            // Replaces the designer's items; selecting index 0 gives urlList a valid index even if
            // the user never opens the list.
            comboBoxTsp.Items.Clear();
            comboBoxTsp.Items.AddRange(new object[]
            {
                "СКБ Контур (http://pki.skbkontur.ru/tsp2012/tsp.srf)",
                "СКБ Контур (Сертум-Про) (http://pki.sertum-pro.ru/tsp2012/tsp.srf)",
                "ФНС РФ (http://pki.tax.gov.ru/tsp/tsp.srf)",
                "АО НУЦ (http://tsp3.ncarf.ru/tsp/tsp.srf)",
                "ИТК (http://service.itk23.ru/tsp/tsp.srf)",
                "ИТК (альт.) (http://service.itk23.ru/itcomTSP/tsp.srf)",
                "КРИПТО-ПРО (http://qs.cryptopro.ru/tsp/tsp.srf)",
                "КРИПТО-ПРО (альт.) (http://qs.cryptopro.ru/tsp2012/tsp.srf)",
            });
            comboBoxTsp.SelectedIndex = 0;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Returns OK whatever happened, so callers tell success by a non-empty FileResult.
            DialogResult = DialogResult.OK;
        }

        private void checkBoxTspServer_CheckedChanged(object sender, EventArgs e)
        {
            var cb = sender as CheckBox;
            comboBoxTsp.Enabled = cb.Checked;
        }

        private void buttonChoice_Click(object sender, EventArgs e)
        {
            // A null result keeps the previous certificate and the saved serial; the label is
            // still refreshed.
            var selCert = CertificateUtils.GetSertificate();
            if (selCert != null)
            {
                Cert = selCert;
                // Saved so that InitUi preselects this certificate next time.
                LocalSettings.Instance.CertificateSerial = Cert.SerialNumber;
            }
            CertInfo();
        }

        private void CertInfo()
        {
            var sn = X509CertHelper.GetSubjectProp(Cert, "SN");
            labelCert.Text = Cert == null ? "Не выбран сертификат" : "Выбран сертификат: " + Cert.GetNameInfo(X509NameType.SimpleName, false) + "(владелец " + sn + ", действителен до " + Cert.NotAfter.ToShortDateString() + ")";
            // Signing is possible only once a certificate is present.
            buttonSign.Enabled = Cert != null;
        }

        private void buttonSign_Click(object sender, EventArgs e)
        {
            // Cleared first so a failed retry does not leave the path from an earlier success.
            labelRez.Visible = false;
            FileResult = string.Empty;
            // Stops here when the check fails, leaving FileResult empty.
            if (!TspCryptoArm.ExistsCryptoArm5(true))
                return;

            var fileSigned = TspCryptoArm.SignWithTsp(InFile, Cert, urlList[comboBoxTsp.SelectedIndex]);
            if (fileSigned != null)
            {
                FileResult = fileSigned;
                // LabelRezProccess treats an empty string as success.
                LabelRezProccess(string.Empty);
            }
            else
                LabelRezProccess("Произошла ошибка при создании подписи\n.Невозможно получить штамп времени.");
        }

        private void LabelRezProccess(string errorMess)
        {
            labelRez.Visible = true;
            if (string.IsNullOrEmpty(errorMess))
            {
                labelRez.Text = "Успешно получены сведения для подписи.\n" +
                                "После закрытия формы на основании этих сведений будет создан файл отсоединенной подписи.";
                labelRez.BackColor = Color.LightGreen;
            }
            else
            {
                // The given text is framed by a fixed prefix and a trailing period.
                labelRez.Text = string.Concat("Неудача при получении сведений для подписи:\n", errorMess, ".");
                labelRez.BackColor = Color.LightPink;
            }
        }
    }
}
