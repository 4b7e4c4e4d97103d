// Stand-in for GostCryptography.Pkcs.GostSignedCms (GostCryptography library, not served): a CMS
// signature whose parts are read through SignedCms and whose GOST signatures are checked by BouncyCastle.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using GostCryptography.Cryptography;
using Org.BouncyCastle.Cms;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using Org.BouncyCastle.X509.Store;
using BcAttribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using BcOctets = Org.BouncyCastle.Asn1.Asn1OctetString;

namespace GostCryptography.Pkcs
{
    /// <summary>
    /// Checks signatures only on a message given to Decode, reparsing those same bytes with
    /// BouncyCastle for each signer and wrapping any non-cryptographic exception in a
    /// CryptographicException.
    /// </summary>
    public class GostSignedCms
    {
        private readonly SignedCms _cms;
        private readonly ContentInfo _content;
        private byte[] _encoded;

        public GostSignedCms() { _cms = new SignedCms(); }

        public GostSignedCms(ContentInfo contentInfo) : this(contentInfo, false) { }

        public GostSignedCms(ContentInfo contentInfo, bool detached) : this(SubjectIdentifierType.IssuerAndSerialNumber, contentInfo, detached) { }

        public GostSignedCms(SubjectIdentifierType signerIdentifierType, ContentInfo contentInfo, bool detached)
        {
            _cms = new SignedCms(signerIdentifierType, contentInfo, detached);
            _content = contentInfo;
        }

        public SignerInfoCollection SignerInfos => _cms.SignerInfos;
        public X509Certificate2Collection Certificates => _cms.Certificates;
        public ContentInfo ContentInfo => _cms.ContentInfo;
        public bool Detached => _cms.Detached;

        public void Decode(byte[] encodedMessage)
        {
            _cms.Decode(encodedMessage);
            _encoded = encodedMessage;
        }

        public byte[] Encode() => _cms.Encode();

        /// <summary>Checks every signer's signature; throws CryptographicException when one does not hold.</summary>
        public void CheckSignature(bool verifySignatureOnly)
        {
            // verifySignatureOnly is ignored here, so the signer certificate's chain and validity
            // are never checked. SignedCms with false also validates the certificate.
            foreach (SignerInformation signer in Parse().GetSignerInfos().GetSigners())
                Check(signer);
        }

        /// <summary>Checks the one signer (the signature System.Security can't check for GOST).</summary>
        public void CheckSignature(SignerInfo signerInfo, bool verifySignatureOnly)
        {
            var signature = signerInfo.GetSignature();
            foreach (SignerInformation signer in Parse().GetSignerInfos().GetSigners())
                if (Org.BouncyCastle.Utilities.Arrays.AreEqual(signer.GetSignature(), signature))
                    Check(signer);
        }

        private CmsSignedData Parse()
        {
            if (_encoded == null)
                throw new CryptographicException("The CMS message is not decoded.");
            return _cms.Detached ? new CmsSignedData(new CmsProcessableByteArray(_content?.Content ?? new byte[0]), _encoded) : new CmsSignedData(_encoded);
        }

        private void Check(SignerInformation signer)
        {
            try
            {
                CheckSigner(signer);
            }
            catch (Exception e) when (!(e is CryptographicException))
            {
                throw new CryptographicException(e.Message, e);
            }
        }

        private void CheckSigner(SignerInformation signer)
        {
            var data = Parse();
            X509Certificate certificate = null;
            foreach (X509Certificate c in data.GetCertificates("Collection").GetMatches(signer.SignerID))
                certificate = c;
            if (certificate == null)
                throw new CryptographicException("Сертификат подписанта не найден.");
            if (GostVerifier.CreateDigest(signer.DigestAlgOid) == null)
            {
                if (!signer.Verify(certificate))
                    throw new CryptographicException("Подпись не верна.");
                return;
            }
            byte[] content = _cms.Detached ? _content?.Content ?? new byte[0] : _cms.ContentInfo.Content;
            byte[] toVerify = content;
            var digestAttribute = signer.SignedAttributes?[Org.BouncyCastle.Asn1.Cms.CmsAttributes.MessageDigest];
            if (signer.SignedAttributes != null)
            {
                var expected = BcOctets.GetInstance(((BcAttribute)digestAttribute).AttrValues[0]).GetOctets();
                if (!Org.BouncyCastle.Utilities.Arrays.AreEqual(expected, GostVerifier.Hash(signer.DigestAlgOid, content)))
                    throw new CryptographicException("Хэш документа не совпадает с подписанным.");
                toVerify = signer.GetEncodedSignedAttributes();
            }
            if (!GostVerifier.Verify(certificate, signer.DigestAlgOid, toVerify, signer.GetSignature()))
                throw new CryptographicException("Подпись не верна.");
        }
    }
}
