/*
 * Sends one HTML mail through SMTP over SSL, taking the host, port, sender account and recipient
 * list from Settings. It reports success as a boolean and logs send failures.
 */
using NLog;
using QuasaNex.Domain.Items.HttpExchange;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class EmailSender
    {
        private readonly Logger _logger;
        private readonly Settings settings;
        public EmailSender(Settings settings)
        {
            _logger = LogManager.GetCurrentClassLogger();
            this.settings = settings;
        }

        public bool sendMail(string subject, string body)
        { 
            bool m = false;

            SmtpClient m_smtpCli = new SmtpClient(settings.SmtpHost, settings.SmtpPort)
            {
                Credentials = new System.Net.NetworkCredential(settings.MailSender, settings.SenderPassword),
                EnableSsl = true,
                DeliveryMethod = SmtpDeliveryMethod.Network,

            }; 
            MailMessage m_mailMsg = new MailMessage
            {
                From = new MailAddress(settings.MailSender),
                Subject = subject,
                Body = body,
                IsBodyHtml = true, 
                BodyEncoding = Encoding.UTF8,
                SubjectEncoding = Encoding.UTF8
            };

            // Recipients are split on semicolons and trimmed, and blank entries are dropped, so
            // "a; ;b" yields two entries. An empty list skips sending and returns false.
            IList<string> receivers = settings.ReceiverAddresses.Split(';').Select(s => s != null ? s.Trim() : string.Empty).Where(s => !string.IsNullOrEmpty(s)).ToList();
            if (receivers.Any())
            {
                // These adds sit outside the try, so a malformed address throws to the caller
                // instead of returning false.
                foreach (String receiver in receivers)
                    m_mailMsg.To.Add(receiver);

                // A send failure of any type is logged with its message only and leaves the result
                // false.
                try
                {
                    m_smtpCli.Send(m_mailMsg);
                    m = true;
                }
                catch (SmtpException ex)
                {
                    _logger.Error("Ошибка SMTP: " + ex.Message);
                }
                catch (Exception ex)
                {
                    _logger.Error("Общая ошибка: " + ex.Message);
                }
            }

            return m;
        }
    }
}
