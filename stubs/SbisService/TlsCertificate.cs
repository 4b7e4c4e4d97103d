// Part of the SBIS stand-in (see SbisServer.cs): the certificate it shows inside the CONNECT tunnel for the
// SBIS host. Made once with BouncyCastle and kept in <folder>/tls/ (sbis-standin.pfx with its key, and
// sbis-standin.pem: the certificate to add to the client's trusted roots).
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace SbisService
{
    static class TlsCertificate
    {
        public static X509Certificate2 Load(string dir, string host)
        {
            var pfx = Path.Combine(dir, "sbis-standin.pfx");
            if (!File.Exists(pfx))
            {
                Directory.CreateDirectory(dir);
                var random = new SecureRandom();
                var keys = new RsaKeyPairGenerator();
                keys.Init(new KeyGenerationParameters(random, 2048));
                var pair = keys.GenerateKeyPair();
                var gen = new X509V3CertificateGenerator();
                var name = new X509Name("CN=" + host);
                gen.SetSerialNumber(BigInteger.ProbablePrime(64, random));
                gen.SetIssuerDN(name);
                gen.SetSubjectDN(name);
                gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
                gen.SetNotAfter(DateTime.UtcNow.AddYears(10));
                gen.SetPublicKey(pair.Public);
                gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
                gen.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.DnsName, host)));
                gen.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.IdKPServerAuth));
                var cert = gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private, random));
                var p12 = new Pkcs12StoreBuilder().Build();
                p12.SetKeyEntry("sbis", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(cert) });
                using (var fs = File.Create(pfx)) p12.Save(fs, new char[0], random);
                File.WriteAllText(Path.Combine(dir, "sbis-standin.pem"), "-----BEGIN CERTIFICATE-----\n"
                    + Convert.ToBase64String(cert.GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            }
            return new X509Certificate2(File.ReadAllBytes(pfx), "", X509KeyStorageFlags.Exportable);
        }
    }
}
