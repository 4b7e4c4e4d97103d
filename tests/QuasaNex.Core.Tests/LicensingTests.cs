/*
 * Writes licence XML to temporary files and checks two refusals by Licensing1.CheckLicense: a
 * licence with no Signature element, and one whose signature carries another signer's certificate.
 * Both use the same registration card, so only the signature part differs.
 */
using System;
using System.IO;
using QuasaNex.Core.Licensing;
using Xunit;

namespace QuasaNex.Core.Tests
{
    public class LicensingTests
    {
        private const string RegCard = "<RegCard><Product><ProductCode2>B2_EdSafeKeep</ProductCode2><To>2099-01-01</To><ProductKeys/></Product></RegCard>";

        private static string Write(string xml)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, xml);
            return file;
        }

        [Fact]
        public void CheckLicense_RefusesUnsignedLicence()
        {
            var (ok, message) = Licensing1.CheckLicense(Write("<License>" + RegCard + "</License>"));

            Assert.False(ok);
            Assert.Contains("не содержит информации о подписании", message);
        }

        [Fact]
        public void CheckLicense_RefusesLicenceSignedByAnotherCertificate()
        {
            // A certificate from GostTestSigner with another organization's subject; the message
            // expected concerns the signer's INN.
            var cert = Convert.ToBase64String(new GostTestSigner("CN=Чужой, O=Чужая организация").Certificate.GetEncoded());
            var signature = "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo/><SignatureValue>AA==</SignatureValue>" +
                            $"<KeyInfo><X509Data><X509Certificate>{cert}</X509Certificate></X509Data></KeyInfo></Signature>";

            var (ok, message) = Licensing1.CheckLicense(Write("<License>" + RegCard + signature + "</License>"));

            Assert.False(ok);
            Assert.Contains("Неверный ИНН подписанта", message);
        }
    }
}
