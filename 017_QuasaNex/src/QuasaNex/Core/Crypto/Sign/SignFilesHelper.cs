/*
 * SignatureInfo is a plain holder for a signature's verification status, algorithms and
 * certificate details. SignFilesHelper works on CMS signatures through GostCryptography's
 * GostSignedCms and accepts them as DER bytes or Base64 text. ConvertBase64ToBytes decodes the
 * text form via IsBase64String, and SignMatch and IsSingFileExist call it before decoding, turning
 * any exception into false.
 */
using GostCryptography.Pkcs;
using GostCryptography.Xml;
using QuasaNex.Core.Classes;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.Xml;
using System.Text;

namespace QuasaNex.Core.Crypto.Sign
{
    public class SignatureInfo
    {
        #region Проверка подписи

        public string VerifyStatus { get; set; }

        #endregion

        public string CreateDateTime { get; set; }

        public string HashAlg { get; set; }

        public string SignAlg { get; set; }

        public string SignType { get; set; }

        public string CryptoHash { get; set; }

        #region Данные сертификата

        public string CertSerial { get; set; }

        public DateTime CertBeginDate { get; set; }

        public DateTime? PrivateKeyBeginDate { get; set; }

        public DateTime CertEndDate { get; set; }

        public DateTime? PrivateKeyEndDate { get; set; }

        public string SubjectString { get; set; }

        public List<(string k, string v)> Subject { get; set; }

        public string IssuerString { get; set; }

        public List<(string k, string v)> Issuer { get; set; }

        public string KeyUsages { get; internal set; }

        public string EnhancedKeyUsages { get; internal set; }

        public string PublicKeyAlg { get; set; }

        public string PublicKeyValue { get; set; }

        public string Thumbprint { get; set; }
        #endregion
    }
    public class SignFilesHelper
    {
        public static bool SignMatch(byte[] file, byte[] sign)
        {
            try
            {
                // If sign is Base64 text it is decoded; otherwise the raw bytes are treated as
                // DER.
                var converted = ConvertBase64ToBytes (sign);
                if (converted != null)
                {
                    sign = converted;
                }

                // The signature is detached: file is supplied as the signed content, and null is
                // replaced with a one-byte array so ContentInfo receives content.
                var cms = new GostSignedCms (SubjectIdentifierType.Unknown, new ContentInfo (file ?? new byte[1]), true);
                cms.Decode (sign);
                // Passing true checks the signature only, without building or validating the
                // certificate chain.
                cms.CheckSignature (true);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Истина, если файл (в DER или Base64) является подписью CMS.
        /// </summary>
        public static bool IsSingFileExist(byte[] file)
        {
            try
            {
                var cms = new GostSignedCms();
                // Null from ConvertBase64ToBytes means the input is not Base64 text, so the
                // original bytes are decoded as DER.
                cms.Decode(ConvertBase64ToBytes(file) ?? file);
                return cms.SignerInfos.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static byte[] ConvertBase64ToBytes(byte[] income)
        {
            // The bytes are read as UTF-8 text, so armored input with BEGIN/END lines and line
            // breaks is accepted after cleaning; null income throws.
            var encoded = Encoding.UTF8.GetString (income).IsBase64String ();

            if (!encoded.Item1)
            {
                return null;
            }

            return Convert.FromBase64String (encoded.Item2);
        }
    }
}
