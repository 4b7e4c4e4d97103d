/*
 * Uses BouncyCastle to make an EC-GOST key pair on the CryptoPro A parameters and a certificate
 * signed with that key. Content is then signed as detached CMS, with the certificate embedded.
 * Each instance has its own key, so a signature from one is made under a different certificate
 * than another's.
 */
using System;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.CryptoPro;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

namespace QuasaNex.Core.Tests
{
    /// <summary>Test data: a throw-away GOST R 34.10-2001 key, its self-signed certificate and detached CMS signatures.</summary>
    internal class GostTestSigner
    {
        private readonly AsymmetricCipherKeyPair _keys;
        public readonly Org.BouncyCastle.X509.X509Certificate Certificate;

        /// <summary>
        /// The same name serves as issuer and subject, which makes the certificate self-signed;
        /// LicensingTests passes another name.
        /// </summary>
        public GostTestSigner(string subject = "CN=ООО Тест, SURNAME=Петров, GIVENNAME=Пётр Петрович, T=Директор")
        {
            var generator = new ECKeyPairGenerator("ECGOST3410");
            generator.Init(new ECKeyGenerationParameters(CryptoProObjectIdentifiers.GostR3410x2001CryptoProA, new SecureRandom()));
            _keys = generator.GenerateKeyPair();
            var cg = new X509V3CertificateGenerator();
            // The serial is the current clock ticks, so certificates made at different moments get
            // different serials.
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            cg.SetIssuerDN(new X509Name(subject));
            cg.SetSubjectDN(new X509Name(subject));
            // Valid from one day back to one year ahead, so small clock differences do not make it
            // not yet valid.
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(_keys.Public);
            Certificate = cg.Generate(new Asn1SignatureFactory("GOST3411WITHECGOST3410", _keys.Private));
        }

        /// <summary>
        /// Each read builds a new X509Certificate2 from the encoded BouncyCastle certificate.
        /// </summary>
        public X509Certificate2 X509 => new X509Certificate2(Certificate.GetEncoded());

        public byte[] SignDetached(byte[] content)
        {
            var generator = new CmsSignedDataGenerator();
            // The signature and digest algorithms are given by the CryptoPro GOST R 34.10-2001 and
            // GOST R 34.11 OIDs.
            generator.AddSigner(_keys.Private, Certificate, CryptoProObjectIdentifiers.GostR3410x2001.Id, CryptoProObjectIdentifiers.GostR3411.Id);
            // The certificate is embedded so the signer can be found from the signature alone.
            generator.AddCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new ArrayList { Certificate })));
            // false leaves the content out of the output, which makes the signature detached;
            // whoever checks it must supply the content again.
            return generator.Generate(new CmsProcessableByteArray(content), false).GetEncoded();
        }
    }
}
