/*
 * Records the signing certificates of a docflow's documents. All media rows of the docflow are
 * loaded, and each document-root row is paired with each row whose content type, lowercased and
 * with leading dots trimmed, is a signature extension. Each pair that CryptoHelper.SignMatch
 * accepts is decoded as a detached signature over the document bytes. The first signer's
 * certificate data is then stored and linked to the docflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using GostCryptography.Pkcs;
using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using QuasaNex.Domain.Items.Certificate;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Interface.DomainLogic;
using SignInfo = QuasaNex.Core.Crypto.Sign.SignatureInfo;

namespace RENBERIO.QuasaNex.DomainLogic.CryptoProArch
{
    public class CryptoProLogic : ICryptoProLogic
    {
        public void GetValidPeriodForSign(long docflowId)
        {
            CertificateFactory fact = new CertificateFactory();
            MediaFactory factMedia = new MediaFactory();
            // Both loops filter this same list, so 2 document roots and 3 signature rows give 6
            // SignMatch checks.
            List<MediaRow> medias = factMedia.GetMedia(docflowId);
            //find all docroots
            foreach (MediaRow docMedia in medias.Where(w => w.DocRoot))
            {
                //find all signs
                foreach (MediaRow signMedia in medias.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower().TrimStart('.'))))
                {
                    //find all signs branches
                    if (CryptoHelper.SignMatch(docMedia.Stream, signMedia.Stream))
                    {
                        //decode detached signature
                        GostSignedCms signedCms = new GostSignedCms(new ContentInfo(docMedia.Stream ?? new byte[1]), true);
                        // Detached mode means the signature stream carries no content, and the
                        // bytes come from the ContentInfo above. A decode failure throws out of
                        // the method, so later pairs are not processed.
                        signedCms.Decode(signMedia.Stream);
                        //get sign info
                        var sign = CryptoHelper.GetSignatureInfo(signedCms);
                        // Only the first signer is recorded. Any further signers in the same
                        // signature are ignored.
                        SignInfo signInfo = sign.FirstOrDefault();
                        if (signInfo != null)
                        {
                            lock (fact)
                            {
                                //set certificate info
                                int tempCertId = fact.SetCertificate(new CertificateRow
                                {
                                    MediaId = signMedia.Id,
                                    Thumbprint = signInfo.Thumbprint,
                                    SerialNumber = signInfo.CertSerial,
                                    DateFrom = signInfo.CertBeginDate,
                                    DateTo = signInfo.CertEndDate,
                                    Subject = signInfo.SubjectString
                                });
                                // A link is made only for a positive id, and each matching pair
                                // stores its own certificate row.
                                if (tempCertId > 0)
                                {
                                    //create link docflow with new cert
                                    fact.CreateLink(docflowId, tempCertId);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
