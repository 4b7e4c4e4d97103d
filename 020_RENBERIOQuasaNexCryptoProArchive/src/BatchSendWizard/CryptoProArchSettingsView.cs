/*
 * Connection step of the send wizard. It fills the service address and certificate from the shared
 * WizardContext, or from local settings when the context has none, and lets the user pick another
 * GOST certificate. On validation it writes the accepted values back to both. Init must run before
 * the certificate button or ValidateStep, since both use the context it stores.
 */
using System;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;

namespace RENBERIO.QuasaNex.CryptoProArchive.BatchSendWizard
{
    /// <summary>
    /// Шаг "Параметры подключения к КриптоПро Архив": адрес сервиса и сертификат
    /// </summary>
    public class CryptoProArchSettingsView : UserControl
    {
        private readonly TextBox textBoxUrl = new TextBox { Left = 160, Top = 20, Width = 420 };
        private readonly TextBox textBoxCert = new TextBox { Left = 160, Top = 55, Width = 420, ReadOnly = true };
        private readonly Button buttonCert = new Button { Left = 590, Top = 53, Width = 90, Text = "Выбрать..." };
        /// <summary>
        /// Set by Init; the context object is passed in from outside, so values written here are
        /// seen by whoever holds it.
        /// </summary>
        private WizardContext _ctx;

        public CryptoProArchSettingsView()
        {
            Controls.Add(new Label { Left = 10, Top = 23, Width = 150, Text = "Адрес сервиса:" });
            Controls.Add(new Label { Left = 10, Top = 58, Width = 150, Text = "Сертификат:" });
            Controls.AddRange(new Control[] { textBoxUrl, textBoxCert, buttonCert });
            buttonCert.Click += (s, e) =>
            {
                // A null result leaves the context's certificate and the shown text unchanged.
                var cert = X509CertHelper.GetGostCertificate();
                if (cert != null)
                    ShowCert(_ctx.Cert = cert);
            };
        }

        public void Init(WizardContext ctx)
        {
            _ctx = ctx;
            // A URL already in the context takes precedence over the saved one.
            ctx.Url = ctx.Url ?? LocalSettings.Instance.CryptoProArchApiUrl;
            // The saved serial is looked up only when the context has no certificate yet.
            if (ctx.Cert == null && !string.IsNullOrEmpty(LocalSettings.Instance.CryptoProArchApiCertSerial))
                ctx.Cert = X509CertHelper.GetValidSertificateBySerial(LocalSettings.Instance.CryptoProArchApiCertSerial);
            textBoxUrl.Text = ctx.Url;
            ShowCert(ctx.Cert);
        }

        /// <summary>
        /// Shows the subject and the expiry date, or an empty text when there is no certificate.
        /// </summary>
        private void ShowCert(System.Security.Cryptography.X509Certificates.X509Certificate2 cert)
            => textBoxCert.Text = cert == null ? string.Empty : cert.Subject + " (до " + cert.NotAfter.ToShortDateString() + ")";

        /// <summary>
        /// Адрес и сертификат обязательны; принятые значения сохраняются в настройках пользователя
        /// </summary>
        public bool ValidateStep()
        {
            // The URL is checked on the text box, not the context, so a typed address counts
            // before it is saved.
            if (string.IsNullOrWhiteSpace(textBoxUrl.Text) || _ctx.Cert == null)
            {
                MessageBox.Show("Укажите адрес сервиса и сертификат.", "Параметры подключения к КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // The trimmed URL goes to both the context and local settings; the certificate is
            // saved by serial number, which Init uses to find it next time.
            LocalSettings.Instance.CryptoProArchApiUrl = _ctx.Url = textBoxUrl.Text.Trim();
            LocalSettings.Instance.CryptoProArchApiCertSerial = _ctx.Cert.SerialNumber;
            return true;
        }
    }
}
