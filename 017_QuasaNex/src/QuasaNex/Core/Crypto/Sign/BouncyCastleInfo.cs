/*
 * Reads RFC 3161 time-stamp tokens out of DER-encoded CMS/PKCS#7 signatures with BouncyCastle.
 * TspInfo walks the ASN.1 structure by hand and returns the signature time-stamp token from the
 * unsigned attributes of a single signer. ExtractArchiveTimestamp and CheckArchiveTimestamps parse
 * the input through CmsSignedData and look for archive time-stamp v2 attributes instead. The
 * methods share no state, and each works only on the raw bytes it is given. TspInfo and
 * ExtractArchiveTimestamp turn failures into a null result, while CheckArchiveTimestamps lets
 * exceptions reach its caller.
 */
using System;
using System.IO;
using NLog;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;

namespace QuasaNex.Core.Crypto.Sign
{
    public class BouncyCastleInfo
    {
        /// <summary>
        /// Only ExtractArchiveTimestamp writes to this logger; TspInfo discards its errors without
        /// logging.
        /// </summary>
        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private const string ID_PKCS7_SIGNED_DATA = "1.2.840.113549.1.7.2";
        
        /// <summary>
        /// Returns null when the blob is malformed, has any signer count other than one, or lacks
        /// the attribute. The ArgumentExceptions thrown inside are caught by the outer handler, so
        /// callers only ever see a token or null.
        /// </summary>
        public static TimeStampToken TspInfo(byte[] contentsKey)
        {
            TimeStampToken timeStampToken = null;
            try
            {
                Asn1InputStream din = new Asn1InputStream(new MemoryStream(contentsKey));
                Asn1Object pkcs;
                try
                {
                    pkcs = din.ReadObject();
                }
                catch
                {
                    throw new ArgumentException("can't decode PKCS7SignedData object");
                }

                // The top level must be a ContentInfo sequence, with the content type OID at
                // element 0 and the explicitly tagged content at element 1.
                if (!(pkcs is Asn1Sequence))
                {
                    throw new ArgumentException("Not a valid PKCS#7 object - not a sequence");
                }

                Asn1Sequence signedData = (Asn1Sequence)pkcs;
                DerObjectIdentifier objId = (DerObjectIdentifier)signedData[0];
                if (!objId.Id.Equals(ID_PKCS7_SIGNED_DATA))
                {
                    throw new ArgumentException("Not a valid PKCS#7 object - not signed data");
                }
                // Unwrapping the [0] EXPLICIT tag gives the SignedData sequence itself.
                var content = (Asn1Sequence)((DerTaggedObject)signedData[1]).GetObject();
                // the positions that we care are:
                //     0 - version
                //     1 - digestAlgorithms
                //     2 - possible ID_CMS_ENCAPSULATED_CONTENT_TYPE (ignored)
                //     optional the certificates and/or crls (ignored)
                //     last - signerInfos
                int next = 3;
                // Steps over the tagged optional fields, [0] certificates and [1] crls, that sit
                // between the encapsulated content and the signer set. For example, with
                // certificates but no CRLs, index 3 is tagged, so next ends at 4.
                while (content[next] is DerTaggedObject)
                {
                    next++;
                }

                // If the element found here is not a set, the cast throws and the method also ends
                // in null.
                Asn1Set signerInfos = (Asn1Set)content[next];
                if (signerInfos.Count != 1)
                {
                    throw new ArgumentException("This PKCS#7 object has multiple SignerInfos - only one is supported at this time");
                }
                // When signed attributes are present, a SignerInfo holds version, sid,
                // digestAlgorithm, [0] signedAttrs, signatureAlgorithm and signature, so the [1]
                // unsigned attributes fall at index 6.
                Asn1Sequence signerInfo = (Asn1Sequence)signerInfos[0];
                // the 7th item contains the unsigned attributes with the timestamp
                if (next < signerInfo.Count && signerInfo[6] is DerTaggedObject)
                {
                    // found the timestamp
                    AttributeTable attributes = new AttributeTable(Org.BouncyCastle.Asn1.Asn1Set.GetInstance((Asn1TaggedObject)signerInfo[6], false));
                    // The unsigned attributes are [1] IMPLICIT, which is why the set above is read
                    // with the explicit flag set to false.
                    Org.BouncyCastle.Asn1.Cms.Attribute time = attributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
                    if (time != null)
                    {
                        // Only the first attribute value is used; it is parsed as a ContentInfo
                        // wrapping the signed data produced by the time-stamp authority.
                        timeStampToken = new TimeStampToken(Org.BouncyCastle.Asn1.Cms.ContentInfo.GetInstance(Asn1Sequence.GetInstance(time.AttrValues[0])));
                        return timeStampToken;
                    }
                }
            }
            catch (Exception)
            {
            }
            return timeStampToken;
        }
        
        
        /// <summary>
        /// Parses the input through CmsSignedData rather than by hand, so any number of signers is
        /// accepted.
        /// </summary>
        public static TimeStampToken ExtractArchiveTimestamp(byte[] signatureBytes)
        {
            TimeStampToken timeStampToken = null;

            try
            {
                // Each signer with an archive time-stamp attribute overwrites the token, so the last
                // such signer wins; parse errors are logged and give null.
                CmsSignedData signedData = new CmsSignedData(new MemoryStream(signatureBytes));
                
                foreach (SignerInformation signerInfo in signedData.GetSignerInfos().GetSigners())
                {
                    AttributeTable unsignedAttrs = signerInfo.UnsignedAttributes;

                    if (unsignedAttrs != null)
                    {
                        Org.BouncyCastle.Asn1.Cms.Attribute archiveTimeStampAttr = unsignedAttrs[EsfAttributes.ArchiveTimestampV2];

                        if (archiveTimeStampAttr != null)
                        {
                            // Извлекаем архивный штамп времени
                            Asn1Sequence attrValue = (Asn1Sequence)archiveTimeStampAttr.AttrValues[0].ToAsn1Object();
                            
                            // The first attribute value is re-encoded to DER and parsed as its own
                            // CMS signed-data structure, which is the form TimeStampToken is built
                            // from.
                            timeStampToken = new TimeStampToken(
                                new CmsSignedData(attrValue.GetEncoded()));
                            Console.WriteLine("Archive Timestamp Value: " + timeStampToken.TimeStampInfo.GenTime.ToString());
                            // The null-conditional prints an empty name when the token carries no
                            // TSA field.
                            Console.WriteLine("Archive Timestamp Authority: " + (timeStampToken.TimeStampInfo.Tsa)?.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
            
            return timeStampToken;
        }

        /// <summary>
        /// Has no catch, so parse failures reach the caller. It visits every archive time-stamp
        /// attribute of every signer and every value inside each one, and it prints each generation
        /// time instead of returning a token.
        /// </summary>
        public static void CheckArchiveTimestamps(byte[] signatureBytes)
        {
            CmsSignedData signedData = new CmsSignedData(signatureBytes);
            
            foreach (SignerInformation signerInfo in signedData.GetSignerInfos().GetSigners())
            {
                AttributeTable unsignedAttrs = signerInfo.UnsignedAttributes;

                if (unsignedAttrs != null)
                {
                    var archiveTimestamps = unsignedAttrs
                        .GetAll(EsfAttributes.ArchiveTimestampV2);
                    
                    foreach (var archiveAttrs in archiveTimestamps)
                    {
                        foreach (var archiveAttr in ((Org.BouncyCastle.Asn1.Cms.Attribute)archiveAttrs).AttrValues)
                        {
                            // Извлекаем архивный штамп времени
                            var timeStampToken = new TimeStampToken(
                                new CmsSignedData(((Asn1Encodable)archiveAttr).ToAsn1Object().GetEncoded()));

                            Console.WriteLine("Архивный штамп времени:");
                            Console.WriteLine("  Время: " + timeStampToken.TimeStampInfo.GenTime.ToString());
                        }
                    }
                }
            }
        }
    }
}
