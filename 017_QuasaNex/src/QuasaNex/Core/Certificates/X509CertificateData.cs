/*
 * Wraps one certificate and reads the owner's INN and name from its subject through the inherited
 * GetSubjectProp. Both getters log any exception and return an empty string instead of throwing.
 */
using NLog;
using System;
using System.Security.Cryptography.X509Certificates;

namespace QuasaNex.Core.Certificates
{
    public class X509CertificateData : X509CertHelper
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public X509Certificate2 Certificate { get; }

        public X509CertificateData(X509Certificate2 certificate)
        {
            Certificate = certificate;
        }

        /// <summary>
        ///     Возвращает ИНН владельца сертификата
        /// </summary>
        /// <returns></returns>
        public string GetSertificateSubjectInn()
        {
            string retn = string.Empty;

            try
            {
                _logger.Info("10010001");

                // The first non-empty value wins. Because matching is by prefix, "ИНН" would also
                // match parts starting "ИНН ЮЛ" or "ИНН ФЛ", so this order decides which part is
                // used when several are present.
                string[] innSrcts =
                    { "OID.1.2.643.100.4", "1.2.643.100.4", "INNLE", "ИНН ЮЛ", "ИНН ФЛ", "ИНН" };

                // A null Certificate throws here, is logged, and leaves the empty result.
                _logger.Info(Certificate.Subject);
                var inn = string.Empty;

                foreach (var src in innSrcts)
                {
                    inn = GetSubjectProp(Certificate, src);

                    if (!string.IsNullOrEmpty(inn))
                    {
                        break;
                    }
                }

                // When no key matches, inn stays empty and so does the result.
                retn = inn.Trim();

                // The two leading padding zeros are removed when present, so "007701234567"
                // becomes "7701234567".
                if (retn.StartsWith("00"))
                {
                    retn = retn.Substring(2);
                }

                _logger.Info(retn);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Проблема с ИНН выбранного сертификата");
            }

            return retn;
        }

        /// <summary>
        ///     Возвращает наименование владельца сертификата
        /// </summary>
        /// <returns></returns>
        public string GetSertificateSubjectName()
        {
            var retn = string.Empty;

            try
            {
                // Doubled quotes in the common name collapse to single ones, while outer quotes
                // stay. An empty result means no part started with "CN".
                retn = GetSubjectProp(Certificate, "CN").Replace("\"\"", "\"");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Проблема с наименованием субъекта выбранного сертификата");
            }

            return retn;
        }
    }
}
