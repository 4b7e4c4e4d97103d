using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace QuasaNex.Core.Certificates
{
    /// <summary>
    /// Reads certificate extensions that .NET does not parse itself.
    /// </summary>
    public static class CertExtention
    {
        /// <summary>
        /// Private key usage period (extension 2.5.29.16): the from and to dates, each null when absent.
        /// </summary>
        public static (DateTime?, DateTime?) GetExtensionDate(X509Certificate2 certificate)
        {
            var ext = certificate?.Extensions.Cast<System.Security.Cryptography.X509Certificates.X509Extension>().FirstOrDefault(e => e.Oid.Value == X509Extensions.PrivateKeyUsagePeriod.Id);
            if (ext == null)
                return (null, null);
            var period = PrivateKeyUsagePeriod.GetInstance(Asn1Object.FromByteArray(ext.RawData));
            return (period.NotBefore?.ToDateTime(), period.NotAfter?.ToDateTime());
        }
    }

    /// <summary>
    /// Names of the key usage OIDs that the system does not name.
    /// </summary>
    public static class CryptoConst
    {
        public static readonly System.Collections.Generic.Dictionary<string, string> OidDict = new System.Collections.Generic.Dictionary<string, string>
        {
            { "1.3.6.1.5.5.7.3.1", "Проверка подлинности сервера" },
            { "1.3.6.1.5.5.7.3.2", "Проверка подлинности клиента" },
            { "1.3.6.1.5.5.7.3.4", "Защищенная электронная почта" },
            { "1.3.6.1.5.5.7.3.8", "Установка штампа времени" },
            { "1.3.6.1.5.5.7.3.9", "Подпись ответа службы OCSP" },
            { "1.2.643.2.2.34.6", "Пользователь Центра Регистрации, HTTP, TLS клиент" },
            { "1.2.643.100.113.1", "Класс средства ЭП КС1" },
            { "1.2.643.100.113.2", "Класс средства ЭП КС2" },
        };
    }
}
