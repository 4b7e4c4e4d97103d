// Stand-in for the CAPICOM and CAdESCOM COM classes of CryptoPro (no COM on Mono). It implements the
// interfaces declared in 017 (CAPICOM/, CAdESCOM/) and is compiled into QuasaNex.Core for that reason.
// Store lists the certificates of the system X509 store; CAdES signing needs the CryptoPro CSP and is refused.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace CAPICOM
{
    public class Store : IStore3
    {
        private X509Store _store;

        public void Open(CAPICOM_STORE_LOCATION StoreLocation = CAPICOM_STORE_LOCATION.CAPICOM_CURRENT_USER_STORE, string StoreName = "My",
            CAPICOM_STORE_OPEN_MODE OpenMode = CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_ONLY)
        {
            _store = new X509Store(StoreName, StoreLocation == CAPICOM_STORE_LOCATION.CAPICOM_LOCAL_MACHINE_STORE ? System.Security.Cryptography.X509Certificates.StoreLocation.LocalMachine : System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            _store.Open(OpenMode == CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_ONLY ? OpenFlags.ReadOnly : OpenFlags.ReadWrite);
        }

        public ICertificates Certificates => new Certificates(_store.Certificates);

        public void Close() => _store?.Close();
    }

    public class Certificates : ICertificates
    {
        private readonly X509Certificate2Collection _certificates;
        public Certificates(X509Certificate2Collection certificates) { _certificates = certificates; }
        public IEnumerator GetEnumerator() => _certificates.Cast<X509Certificate2>().Select(c => (ICertificate)new Certificate(c)).GetEnumerator();
    }

    public class Certificate : ICertificate, ICertificateStatus
    {
        private readonly X509Certificate2 _certificate;
        public Certificate(X509Certificate2 certificate) { _certificate = certificate; }
        internal X509Certificate2 X509 => _certificate;
        public string Thumbprint => _certificate.Thumbprint;
        public bool HasPrivateKey() => _certificate.HasPrivateKey;
        public ICertificateStatus IsValid() => this;
        bool ICertificateStatus.Result => _certificate.Verify();
    }
}

namespace CAdESCOM
{
    public class CPSigner : ICPSigner6
    {
        public CAPICOM.ICertificate Certificate { get; set; }
        public CAPICOM.CAPICOM_CERTIFICATE_INCLUDE_OPTION Options { get; set; }
        public string TSAAddress { get; set; }
    }

    public class CadesSignedData : ICPSignedData6
    {
        public string Content { get; set; }
        public CADESCOM_CONTENT_ENCODING_TYPE ContentEncoding { get; set; }

        public string SignCades(object Signer, CADESCOM_CADES_TYPE CadesType = CADESCOM_CADES_TYPE.CADESCOM_CADES_DEFAULT, bool bDetached = false,
            CAPICOM_ENCODING_TYPE EncodingType = CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64) => throw NoCsp();

        /// <summary>
        /// VerifyCades and EnhanceCades throw the same error as SignCades, so checking a CAdES
        /// signature and enhancing it with a timestamp also fail here, where CAdESCOM performs
        /// both.
        /// </summary>
        public void VerifyCades(string SignedMessage, CADESCOM_CADES_TYPE CadesType = CADESCOM_CADES_TYPE.CADESCOM_CADES_DEFAULT, bool bDetached = false) => throw NoCsp();

        public string EnhanceCades(CADESCOM_CADES_TYPE CadesType = CADESCOM_CADES_TYPE.CADESCOM_CADES_DEFAULT, string TSAAddress = "",
            CAPICOM_ENCODING_TYPE EncodingType = CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64) => throw NoCsp();

        private static Exception NoCsp() => new COMException("КриптоПро CSP не установлен: подпись CAdES недоступна.", unchecked((int)0x80090020));
    }
}
