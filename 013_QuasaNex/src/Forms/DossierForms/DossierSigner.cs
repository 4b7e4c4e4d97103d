/*
 * Lets the user pick a signing certificate and produces a signature over either a byte array or a
 * file on disk. The signature is made locally or, when CryptoArm 5 is present and the box is
 * ticked, through TspCryptoArm with a timestamp service. InitUi restores the certificate
 * remembered in LocalSettings and loads the timestamp service list. buttonChoice_Click changes and
 * remembers the certificate, and CertInfo enables signing once one is set. buttonSign_Click stores
 * the signature bytes in ByteResult and reports the outcome in labelRez.
 */
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NLog;

namespace QuasaNex.Forms.DossierForms
{
    public partial class DossierSigner : Form
    {
        /// <summary>
        /// Receives the exception from a failed signing attempt, while the user sees only a generic
        /// message box.
        /// </summary>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only by the byte-array constructor; when it is null, local signing reads InFile from
        /// disk instead.
        /// </summary>
        private readonly byte[] fileBytes;

        public byte[] Result { get; set; }

        /// <summary>
        /// Путь к файлу
        /// </summary>
        public string FileResult { get; set; }

        /// <summary>
        /// Массив байт
        /// </summary>
        public byte[] ByteResult { get; private set; }


        /// <summary>
        /// Выбранный сертификат
        /// </summary>
        private X509Certificate2 cert;
        /// <summary>
        /// Setting this compares the serial with CertSerials, the serials already present in the
        /// file's signatures, and only warns; the choice is kept either way.
        /// </summary>
        private X509Certificate2 Cert
        {
            get => cert;
            set
            {
                cert = value;
                if (CertSerials != null && CertSerials.Contains(cert.SerialNumber))
                    MessageBox.Show("Подписываемый файл уже содержит подпись с выбранным сертификатом.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private bool CryptoArm5Enabled => TspCryptoArm.ExistsCryptoArm5(false);

        /// <summary>
        /// InFile and CertSerials stay null here, so no duplicate-signature warning appears and
        /// local signing uses fileBytes.
        /// </summary>
        public DossierSigner(byte[] fileBytes)
        {
            InitializeComponent();
            this.fileBytes = fileBytes;
            InitUi();
        }

        /// <summary>
        /// Полное имя входящего файла подлежащего замене
        /// </summary>
        public string InFile { get; }

        /// <summary>
        /// certSerials lists the serial numbers of signatures the file already carries; the Cert
        /// setter uses them for its warning.
        /// </summary>
        public DossierSigner(string inFile, string[] certSerials = null)
        {
            InitializeComponent();
            InFile = inFile;
            CertSerials = certSerials;
            InitUi();
        }
        private string[] CertSerials { get; set; }

        /// <summary>
        /// urlList must be filled here before signing, because buttonSign_Click indexes it by the
        /// combo box position.
        /// </summary>
        private void InitUi()
        {
            urlList = TspCades.GetUrlList();

            if (!string.IsNullOrEmpty(LocalSettings.Instance.CertificateSerial))
            {
                // When no installed certificate matches the stored serial, this yields null and
                // the form stays in the no-certificate state with Sign disabled.
                X509Certificate2 cert = DiadocApiAction.CertificateUtils.GetSertificateBySerial(LocalSettings.Instance.CertificateSerial);
                if (cert != null)
                {
                    Cert = cert;
                    CertInfo();
                }
            }

            //заменяем список
            comboBoxTsp.Items.Clear();
            // buttonSign_Click picks the URL from urlList by this list's position, not by the text
            // shown, so the two lists pair up by index.
            comboBoxTsp.Items.AddRange(new object[] 
            {
                "СКБ Контур (http://pki.skbkontur.ru/tsp2012/tsp.srf)", 
                "СКБ Контур (Сертум-Про) (http://pki.sertum-pro.ru/tsp2012/tsp.srf)", 
                "ФНС РФ (http://pki.tax.gov.ru/tsp/tsp.srf)", 
                "АО НУЦ (http://tsp3.ncarf.ru/tsp/tsp.srf)", 
                "ИТК (http://service.itk23.ru/tsp/tsp.srf)", 
                "ИТК (альт.) (http://service.itk23.ru/itcomTSP/tsp.srf)", 
                "КРИПТО-ПРО (http://qs.cryptopro.ru/tsp/tsp.srf)", 
                "КРИПТО-ПРО (альт.) (http://qs.cryptopro.ru/tsp2012/tsp.srf)" 
            });
            // Preselecting index 0 keeps SelectedIndex from being -1 when Sign is pressed with
            // timestamping on.
            comboBoxTsp.SelectedIndex = 0;

            // Without CryptoArm 5 the whole timestamp group stays disabled, and its caption says
            // that TSP signing is unavailable.
            groupBoxTsp.Enabled = TspCryptoArm.ExistsCryptoArm5(false);
            groupBoxTsp.Text = TspCryptoArm.ExistsCryptoArm5(false) ? string.Empty : "Подписание со штампом времени (TSP) недоступно";
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Closing always reports OK, so the dialog result alone does not show whether a
            // signature exists; ByteResult stays null unless a signing branch assigns it.
            DialogResult = DialogResult.OK;
        }

        private void checkBoxTspServer_CheckedChanged(object sender, EventArgs e)
        {
            // Only the combo box follows the check box; the group's own Enabled state is set once
            // in InitUi.
            if (sender is CheckBox ch)
            {
                comboBoxTsp.Enabled = ch.Checked;
            }
        }

        private void buttonChoice_Click(object sender, EventArgs e)
        {
            // When no certificate comes back, the previous Cert is kept and CertInfo simply
            // redraws the label for it.
            X509Certificate2 cert = DiadocApiAction.CertificateUtils.GetSertificate();
            if (cert != null)
            {
                Cert = cert;
                // Remembering the serial lets InitUi preselect this certificate the next time the
                // form opens.
                LocalSettings.Instance.CertificateSerial = Cert.SerialNumber;
            }
            CertInfo();
        }

        /// <summary>
        /// Shows the simple name, the SN subject attribute and NotAfter as a short date, and ties
        /// Sign's Enabled state to a certificate being present.
        /// </summary>
        private void CertInfo()
        {
            string subjSN = QuasaNex.Core.Certificates.X509CertHelper.GetSubjectProp(Cert, "SN");
            labelCert.Text = Cert == null
                ? "Не выбран сертификат"
                : "Выбран сертификат: " + Cert.GetNameInfo(X509NameType.SimpleName, false) +
                  "(владелец " + subjSN +
                  ", действителен до " + Cert.NotAfter.ToShortDateString() + ")";
            buttonSign.Enabled = Cert != null;
        }

        /// <summary>
        /// Empty until InitUi fills it from TspCades.GetUrlList.
        /// </summary>
        private string[] urlList = new string[0];

        /// <summary>
        /// With TSP ticked, TspCryptoArm signs InFile and returns the path of a produced file,
        /// whose bytes become ByteResult. Otherwise SignLocal signs the data directly. Any
        /// exception is logged and shown as a message box, and finally restores the cursor.
        /// </summary>
        private void buttonSign_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                labelRez.Visible = false;

                FileResult = string.Empty;
                if (checkBoxTsp.Checked)
                {
                    // A null path means no timestamp could be obtained; that case is shown in
                    // labelRez instead of being thrown.
                    string p7bFile = TspCryptoArm.SignWithTsp(InFile, Cert, urlList[comboBoxTsp.SelectedIndex]);

                    if (p7bFile != null)
                    {
                        ByteResult = File.ReadAllBytes(p7bFile);
                        LabelRezProccess(string.Empty);
                    }
                    else
                        LabelRezProccess("Произошла ошибка при создании подписи\n.Невозможно получить штамп времени.");
                }
                else
                {
                    // fileBytes takes priority; only the file constructor leaves it null, so
                    // InFile is read from disk.
                    var data = fileBytes ?? File.ReadAllBytes(InFile);
                    ByteResult = SignLocal.SignByCertificate(data, Cert);

                    // An empty result leaves labelRez hidden, so the user sees neither a success
                    // nor a failure text.
                    if (ByteResult.Length != 0)
                        LabelRezProccess(string.Empty);
                }
            }
            catch(Exception exc)
            {
                // Exception details stay out of the dialog; the full exception goes to the logger
                // on the next line.
                MessageBox.Show("Не удалось подписать документ.\nПодробности в отчете о выполнении программы.", "Ошибка подписания", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(exc);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Сообщение о результатах получения данных для подписания
        /// </summary>
        /// <param name="errorMess">Сообщение об ошибке или пусто</param>
        private void LabelRezProccess(string errorMess)
        {
            // An empty message means success with a green background; any other text means
            // failure, shown on pink with the message appended.
            labelRez.Visible = true;
            if (string.IsNullOrEmpty(errorMess))
            {
                labelRez.Text = "Успешно получены сведения для подписи.\nПосле закрытия формы на основании этих сведений будет создан файл отсоединенной подписи.";
                labelRez.BackColor = Color.LightGreen;
            }
            else
            {
                labelRez.Text = $"Неудача при получении сведений для подписи:\n{errorMess}.";
                labelRez.BackColor = Color.LightPink;
            }
        }

        private void OrdinarySign()
        {
        }
    }
}
