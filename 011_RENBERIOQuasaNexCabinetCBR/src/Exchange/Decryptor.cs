/*
 * Decrypts CMS enveloped data with keys from the current user's personal certificate store. It
 * also lets the user pick a currently valid GOST certificate from that store in a selection
 * dialog.
 */
using NLog;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class Decryptor
    {
        private readonly byte[] data;
        public Decryptor(byte[] data)
        {
            this.data = data;
        }

        public byte[] decrypt()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);

            EnvelopedCms envelopedCms = new EnvelopedCms();

            envelopedCms.Decode(data);
            // Decrypt matches a recipient of the envelope against the store's certificates and
            // their private keys. When none matches it throws CryptographicException, which
            // DBWriter logs and rethrows to writeFlow for reporting.
            envelopedCms.Decrypt(store.Certificates);

            byte[] decrypted = envelopedCms.ContentInfo.Content;

            return decrypted;
        }

        /// <summary>
        /// Выбор действующего ГОСТ-сертификата пользователя
        /// </summary>
        public static X509Certificate2 GetSertificate()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);

            X509Certificate2Collection gos = new X509Certificate2Collection();

            foreach (X509Certificate2 cert in store.Certificates)
            {
                // Only certificates whose signature algorithm name contains ГОСТ or GOST are
                // offered.
                if (cert.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") ||
                    cert.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                {
                    gos.Add(cert);
                }
            }

            // FindByTimeValid with validOnly true drops expired or not-yet-valid certificates and
            // those that fail chain validation. A cancelled or empty selection returns null.
            X509Certificate2Collection results =
                X509Certificate2UI.SelectFromCollection(
                    gos.Find(X509FindType.FindByTimeValid, DateTime.Now, true),
                    "Выбор сертификата",
                    "Выберите сертификат из следующего списка",
                    X509SelectionFlag.SingleSelection);

            if (results.Count > 0)
            {
                return results[0];
            }

            return null;
        }
    }

}
