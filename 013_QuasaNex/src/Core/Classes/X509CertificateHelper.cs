using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace QuasaNex.Core.Classes
{
    /// <summary>
    /// Certificate helpers used by the certificate lists.
    /// </summary>
    public static class X509CertificateHelper
    {
        /// <summary>
        /// The key container of the certificate's private key (its ProviderName names the CSP), or null
        /// when the certificate has no private key or the key is not held by a CSP.
        /// </summary>
        public static CspKeyContainerInfo GetPrivateKeyInfo(X509Certificate2 cert)
        {
            try
            {
                return cert.HasPrivateKey ? (cert.PrivateKey as ICspAsymmetricAlgorithm)?.CspKeyContainerInfo : null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }
    }
}
