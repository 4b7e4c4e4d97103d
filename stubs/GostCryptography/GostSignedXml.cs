// Stand-in for GostCryptography.Xml.GostSignedXml (GostCryptography library, not served): checks an
// XML-DSig signature made with GOST R 34.10/34.11; digests and signature are checked by BouncyCastle.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using GostCryptography.Cryptography;
using Org.BouncyCastle.X509;

namespace GostCryptography.Xml
{
    /// <summary>
    /// Verifies a loaded Signature element by hand: each Reference digest over data in the same
    /// document, then the canonical SignedInfo against SignatureValue, with BouncyCastle doing the
    /// GOST work.
    /// </summary>
    public class GostSignedXml
    {
        private const string DsigNs = "http://www.w3.org/2000/09/xmldsig#";
        private readonly XmlDocument _document;
        private XmlElement _signature;

        public GostSignedXml(XmlDocument document) { _document = document; }

        public void LoadXml(XmlElement value)
        {
            _signature = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>Checks the signature with the certificate given in its KeyInfo.</summary>
        public bool CheckSignature()
        {
            // Only the first X509Certificate in KeyInfo is tried, and without one the result is
            // false. SignedXml tries each key its KeyInfo yields.
            var data = Node("ds:KeyInfo/ds:X509Data/ds:X509Certificate")?.InnerText;
            return data != null && CheckSignature(new X509Certificate2(Convert.FromBase64String(data)), true);
        }

        public bool CheckSignature(X509Certificate2 certificate, bool verifySignatureOnly)
        {
            if (_signature == null)
                throw new CryptographicException("The signature is not loaded.");
            // With false, this stub only checks the validity dates against local time. SignedXml
            // also builds and checks the certificate chain.
            if (!verifySignatureOnly && (DateTime.Now < certificate.NotBefore || DateTime.Now > certificate.NotAfter))
                return false;
            foreach (XmlElement reference in _signature.SelectNodes("ds:SignedInfo/ds:Reference", Ns()))
            {
                var digest = GostVerifier.Hash(Node("ds:DigestMethod", reference).GetAttribute("Algorithm"), Referenced(reference));
                if (Convert.ToBase64String(digest) != Node("ds:DigestValue", reference).InnerText.Trim())
                    return false;
            }
            var signedInfo = Node("ds:SignedInfo");
            var c14n = Transform(Node("ds:CanonicalizationMethod", signedInfo).GetAttribute("Algorithm"));
            var copy = new XmlDocument { PreserveWhitespace = true };
            copy.AppendChild(copy.ImportNode(signedInfo, true));
            c14n.LoadInput(copy);
            var canonical = Bytes(c14n);
            var signature = Convert.FromBase64String(Node("ds:SignatureValue").InnerText.Trim());
            var bcCertificate = new X509CertificateParser().ReadCertificate(certificate.RawData);
            return GostVerifier.Verify(bcCertificate, Node("ds:SignatureMethod", signedInfo).GetAttribute("Algorithm"), canonical, signature);
        }

        /// <summary>The referenced data after the reference's transforms, canonicalized.</summary>
        private byte[] Referenced(XmlElement reference)
        {
            var uri = reference.GetAttribute("URI");
            var document = new XmlDocument { PreserveWhitespace = true };
            if (uri == "")
                document.LoadXml(_document.OuterXml);
            else
            {
                var id = uri.TrimStart('#');
                var target = (XmlElement)_document.SelectSingleNode($"//*[@Id='{id}' or @ID='{id}' or @id='{id}']")
                             ?? throw new CryptographicException("Reference " + uri + " is not found.");
                document.AppendChild(document.ImportNode(target, true));
            }
            object current = document;
            var canonical = false;
            foreach (XmlElement t in reference.SelectNodes("ds:Transforms/ds:Transform", Ns()))
            {
                var algorithm = t.GetAttribute("Algorithm");
                if (algorithm == SignedXml.XmlDsigEnvelopedSignatureTransformUrl)
                {
                    // The enveloped signature is this one: the same place among the document's signatures.
                    var index = 0;
                    foreach (XmlNode s in _document.GetElementsByTagName("Signature", DsigNs))
                    {
                        if (s == _signature) break;
                        index++;
                    }
                    var own = document.GetElementsByTagName("Signature", DsigNs)[index];
                    own?.ParentNode.RemoveChild(own);
                    continue;
                }
                var transform = Transform(algorithm);
                transform.LoadInput(current);
                current = transform.GetOutput(typeof(Stream));
                canonical = true;
            }
            if (!canonical)
            {
                var c14n = new XmlDsigC14NTransform();
                c14n.LoadInput(current);
                current = c14n.GetOutput(typeof(Stream));
            }
            using (var ms = new MemoryStream())
            {
                ((Stream)current).CopyTo(ms);
                return ms.ToArray();
            }
        }

        private static Transform Transform(string algorithm)
        {
            switch (algorithm)
            {
                case SignedXml.XmlDsigExcC14NTransformUrl: return new XmlDsigExcC14NTransform();
                case SignedXml.XmlDsigExcC14NWithCommentsTransformUrl: return new XmlDsigExcC14NTransform(true);
                case SignedXml.XmlDsigC14NWithCommentsTransformUrl: return new XmlDsigC14NWithCommentsTransform();
                default: return new XmlDsigC14NTransform();
            }
        }

        private static byte[] Bytes(Transform transform)
        {
            using (var ms = new MemoryStream())
            {
                ((Stream)transform.GetOutput(typeof(Stream))).CopyTo(ms);
                return ms.ToArray();
            }
        }

        private XmlNamespaceManager Ns()
        {
            var ns = new XmlNamespaceManager(_signature.OwnerDocument.NameTable);
            ns.AddNamespace("ds", DsigNs);
            return ns;
        }

        private XmlElement Node(string path, XmlElement from = null) => (XmlElement)(from ?? _signature).SelectSingleNode(path, Ns());
    }
}
