// Stand-in for the CryptoARM COM classes (DigtCryptoLib, DigtTSPClientLib; no COM on Mono). It implements
// the interfaces declared in 017 and is compiled into QuasaNex.Core. CryptoARM is not installed here:
// creating its objects fails as it does on a machine without it, so the code takes its "not installed" path.
using System.Runtime.InteropServices;

namespace DigtCryptoLib
{
    internal static class CryptoArm
    {
        /// <summary>REGDB_E_CLASSNOTREG, what creating an unregistered COM class gives.</summary>
        public static COMException NotInstalled() => new COMException("Класс не зарегистрирован (КриптоАРМ не установлен).", unchecked((int)0x80040154));
    }

    public enum RESULT_CODE { SUCCESS = 0 }

    public interface ITSPProfile : DigtTSPClientLib.ITSPProfile { }

    public class Certificate : ICertificate
    {
        public Certificate() => throw CryptoArm.NotInstalled();
        public string SerialNumber { get; set; }
        public string PublicKeyAlg { get; }
    }

    public class Certificates : ICertificates
    {
        public Certificates() => throw CryptoArm.NotInstalled();
        /// <summary>
        /// Count is a fixed 0 that never throws, whereas CryptoARM reports how many certificates
        /// the collection holds; the constructor above throws, so no instance exists to read it
        /// from.
        /// </summary>
        public int Count => 0;
        public Certificate this[int lIndex] => throw CryptoArm.NotInstalled();
    }

    public class CertificateStore : ICertificateStore
    {
        public CertificateStore() => throw CryptoArm.NotInstalled();
        public void Open(STORETYPE stType, string bstrName = "") => throw CryptoArm.NotInstalled();
        public Certificates Store => throw CryptoArm.NotInstalled();
    }

    public class Profile
    {
        public Profile() => throw CryptoArm.NotInstalled();
        public string HashAlg { get; set; }
        public string EncAlg { get; set; }
        public string Provider { get; set; }
        public PROFILEEXITFORMAT SignExitFormat { get; set; }
        public bool Detach { get; set; }
        public CERTIFICATE_LIST_TYPE SignIncludeCertificates { get; set; }
        public CA_TYPE IncludeSignatureTime { get; set; }
        public bool IncludeTimeStampToken { get; set; }
        public TIME_STAMP_TYPE TimeStampTypes { get; set; }
        public ITSPProfile TSPProfile { get; set; }
        public void SetCertificate(CERTTYPE type, string pin, Certificate certificate) => throw CryptoArm.NotInstalled();
        public RESULT_CODE CheckData(WIZARD_TYPE wizard) => throw CryptoArm.NotInstalled();
    }

    public class PKCS7Message : IPKCS7Message
    {
        public PKCS7Message() => throw CryptoArm.NotInstalled();
        public Profile Profile { get; set; }
        public bool Load(DATA_TYPE dtType, string bstrSourceURI, string bstrDetachedSourceURI = "") => throw CryptoArm.NotInstalled();
        public void Save(DATA_TYPE dtType, FORMAT fFormat, string bstrDestURI) => throw CryptoArm.NotInstalled();
        public void Sign() => throw CryptoArm.NotInstalled();
    }
}

namespace DigtTSPClientLib
{
    public class TSPClient
    {
        public TSPClient() => throw DigtCryptoLib.CryptoArm.NotInstalled();
    }

    public class TSPProfile : DigtCryptoLib.ITSPProfile
    {
        public TSPProfile() => throw DigtCryptoLib.CryptoArm.NotInstalled();
        public bool UseNonce { get; set; }
        public string TSAAddress { get; set; }
        public TSP_AUTH_TYPE TSAAuthType { get; set; }
        public TSP_AUTH_TYPE ProxyAuthType { get; set; }
        public HASH_ALGORITHM HashAlg { get; set; }
        public bool RequestTSACertificate { get; set; }
    }
}
