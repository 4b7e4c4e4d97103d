// Stand-in for the GOST algorithms of the GostCryptography library (not served): GOST R 34.11 hashes and
// GOST R 34.10-2001/2012 signature checks, handed on to BouncyCastle.
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Security;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace GostCryptography.Cryptography
{
    public static class GostVerifier
    {
        /// <summary>Digest for a hash algorithm given by OID (CMS) or URI (XML-DSig); null when it is not GOST.</summary>
        public static IDigest CreateDigest(string algorithm)
        {
            switch (algorithm)
            {
                case "1.2.643.2.2.9":
                case "http://www.w3.org/2001/04/xmldsig-more#gostr3411":
                case "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr3411":
                case "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr34102001-gostr3411":
                case "http://www.w3.org/2001/04/xmldsig-more#gostr34102001-gostr3411":
                    return new Gost3411Digest();
                case "1.2.643.7.1.1.2.2":
                case "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr34112012-256":
                case "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr34102012-gostr34112012-256":
                    return new Gost3411_2012_256Digest();
                case "1.2.643.7.1.1.2.3":
                case "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr34112012-512":
                case "urn:ietf:params:xml:ns:cpxmlsec:algorithms:gostr34102012-gostr34112012-512":
                    return new Gost3411_2012_512Digest();
            }
            return null;
        }

        /// <summary>Hash of data by a GOST or a common (SHA, MD5) algorithm.</summary>
        public static byte[] Hash(string algorithm, byte[] data)
        {
            var digest = CreateDigest(algorithm) ?? DigestUtilities.GetDigest(XmlDigestName(algorithm));
            var result = new byte[digest.GetDigestSize()];
            digest.BlockUpdate(data, 0, data.Length);
            digest.DoFinal(result, 0);
            return result;
        }

        /// <summary>Checks a GOST R 34.10 signature (s||r, as in CMS and XML-DSig) of data with the certificate's key.</summary>
        public static bool Verify(BcCertificate certificate, string hashAlgorithm, byte[] data, byte[] signature)
        {
            var digest = CreateDigest(hashAlgorithm);
            if (digest == null)
                throw new CryptographicException("Unknown algorithm '" + hashAlgorithm + "'.");
            var signer = new Gost3410DigestSigner(new ECGost3410Signer(), digest);
            signer.Init(false, certificate.GetPublicKey());
            signer.BlockUpdate(data, 0, data.Length);
            return signer.VerifySignature(signature);
        }

        private static string XmlDigestName(string uri)
        {
            var hash = uri.LastIndexOf('#');
            return hash < 0 ? uri : uri.Substring(hash + 1).ToUpperInvariant();
        }
    }
}
