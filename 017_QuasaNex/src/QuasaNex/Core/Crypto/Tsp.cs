/*
 * Produces detached GOST signatures that carry time-stamps, through two COM-based routes. TspCades
 * drives CAdESCOM: a .NET certificate is matched to its CAPICOM counterpart by thumbprint, signed
 * as CAdES-BES with a TSA address, then enhanced to CAdES-X Long Type 1, with a verification after
 * each step. Its helpers repeat this signing over fixed server lists. TspCryptoArm uses
 * DigtCryptoLib and DigtTSPClientLib to build a signing profile, sign a file on disk and write the
 * signature beside it. The signing methods report failure through a null result rather than by
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using CAdESCOM;
using CAPICOM;
using DigtCryptoLib;
using DigtTSPClientLib;
using NLog;
using ICertificate = CAPICOM.ICertificate;

namespace QuasaNex.Core.Crypto
{
    public class TspCades
    {
        /// <summary>
        /// GetUrlList hands this list out.
        /// </summary>
        private static string[] AlternateUrlTsp = {"http://pki.skbkontur.ru/tsp2012/tsp.srf",
                "http://pki.sertum-pro.ru/tsp2012/tsp.srf",
                "http://pki.tax.gov.ru/tsp/tsp.srf",
                "http://tsp3.ncarf.ru/tsp/tsp.srf",
                "http://service.itk23.ru/tsp/tsp.srf",
                "http://service.itk23.ru/itcomTSP/tsp.srf",
                "http://qs.cryptopro.ru/tsp/tsp.srf",
                "http://qs.cryptopro.ru/tsp2012/tsp.srf"};
        
        /// <summary>
        /// SignEdsFromListServers tries these in this order, and the first server that yields a
        /// signature ends its loop.
        /// </summary>
        private static string[] RealUrlsTsp = {"http://pki.sertum-pro.ru/tsp2012/tsp.srf",
                "http://pki.skbkontur.ru/tsp/tsp.srf", "http://service.itk23.ru/itcomTSP/tsp.srf",
                "http://tax4.tensor.ru/tsp-tensor_gost2012/tsp.srf", "http://tax4.tensor.ru/tsp/tsp.srf",
                "http://qs.cryptopro.ru/tsp/tsp.srf"};
        
        /// <summary>
        /// GetTest signs once with each of these servers.
        /// </summary>
        private static string[] UrlsTsp = {"http://service.itk23.ru/itcomTSP/tsp.srf",
                "http://tsp.taxcom.ru/tsp/tsp.srf",
                "http://tax4.tensor.ru/tsp-tensor_gost2012/tsp.srf",
                "http://pki.sertum-pro.ru/tsp2012/tsp.srf",
                "http://qs.cryptopro.ru/tsp/tsp.srf",
                "http://ocsp2.ucparma.ru/tsp/tsp.srf",
                "http://ocsp.ucparma.ru/tsp/tsp.srf",
                "http://tsp.e-notary.ru/tsp/tsp.srf",
                "http://tax4.tensor.ru/tsp/tsp.srf",
                "http://ocsp.ntssoft.ru/tsp/tsp.srf",
                "http://tsp.ncarf.ru/tsp/tsp.srf",
                "http://pki.sertum-pro.ru/tsp/tsp.srf",
                "http://pki.skbkontur.ru/tsp/tsp.srf"};

        private static string[] UrlsOcsp = {"http://pki.sertum-pro.ru/ocspn2/ocsp.srf",
                "http://pki.sertum-pro.ru/ocspq/ocsp.srf",
                "http://pki.sertum-pro.ru/ocsp/ocsp.srf",
                "http://pki.skbkontur.ru/ocspn2/ocsp.srf",
                "http://pki.skbkontur.ru/ocspq/ocsp.srf",
                "http://pki.skbkontur.ru/ocsp/ocsp.srf"};

        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Signs a fixed file with the user-selected certificate and the first configured TSP
        /// address, then writes the signature next to the file with a .sig suffix.
        /// </summary>
        public static void MainMethod()
        {
            X509Certificate2 certificate = GetX509Certificate2("отпечаток");
            var sign = SignWithAdvancedEDS(File.ReadAllBytes(@"Z:\Тестовое заявление.pdf"), certificate, Constants.TspUrl.First()).Item1;
            File.WriteAllBytes(@"Z:\Тестовое заявление.pdf.sig", sign);
        }
        
        /// <summary>
        /// Keeps CurrentUser\My certificates whose signature algorithm name contains GOST in
        /// Cyrillic or Latin, and lets the user pick one in a modal dialog. Cancelling the dialog,
        /// or having no candidates, gives null.
        /// </summary>
        public static X509Certificate2 GetX509Certificate2(string thumbprint = null)
        {
            X509Store store = new X509Store(StoreName.My,
                                            StoreLocation.CurrentUser);
            // With OpenExistingOnly, opening throws if the store does not exist, rather than
            // creating it.
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection withPrivateKey = new X509Certificate2Collection();

            foreach (X509Certificate2 cert in store.Certificates)
            {
                if (cert.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || cert.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                    withPrivateKey.Add(cert);
            }

            // Passing true for validOnly makes Find drop certificates that fail chain validation,
            // not only those outside their validity dates.
            X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(withPrivateKey.Find(X509FindType.FindByTimeValid, DateTime.Now, true), "Выбор сертификата", "Выберите сертификат из следующего списка", X509SelectionFlag.SingleSelection);

            return collection.Count > 0 ? collection[0] : null;
        }

        /// <summary>
        /// Создание АУСН-подписи с меткой времени 
        /// (CAdES-X Long Type 1 (CAdES-C+CertValues+RevocationValues+АУСН))
        /// </summary>
        /// <param name="fileBytes">Файл в качестве набора байт</param>
        /// <param name="certificate">Сертификат, которым осуществляется подпись</param>
        /// <param name="tspUrl">Url сервера штампов времени</param>
        /// <returns>Подпись в виде набора байт и ошибку</returns>
        public static (byte[], string) SignWithAdvancedEDS(byte[] fileBytes, X509Certificate2 certificate, string tspUrl)
        {
            // The signature is built in two passes: a detached CAdES-BES is created first, and
            // that result is then enhanced to X Long Type 1 using the same TSA address.
            string signature = null;
            try
            {
                string uri = tspUrl;

                var signer = new CPSigner();
                
                // A separate CAPICOM store lookup is needed because CPSigner takes a CAPICOM
                // certificate, not the .NET object.
                signer.Certificate = GetCAPICOMCertificate(certificate.Thumbprint);
                
                // Embeds the whole certificate chain in the signature rather than only the
                // end-entity certificate.
                signer.Options = CAPICOM.CAPICOM_CERTIFICATE_INCLUDE_OPTION.CAPICOM_CERTIFICATE_INCLUDE_WHOLE_CHAIN;
                
                signer.TSAAddress = uri;
                var signedData = new CadesSignedData();
                // The encoding is set before Content, so the Base64 string is decoded and the raw
                // file bytes are what get signed.
                signedData.ContentEncoding = CADESCOM_CONTENT_ENCODING_TYPE.CADESCOM_BASE64_TO_BINARY;
                signedData.Content = Convert.ToBase64String(fileBytes);
                // The true flag makes the signature detached, so the file content is not embedded.
                // Binary encoding returns the DER bytes packed in a string.
                signature = signedData.SignCades(signer, CADESCOM_CADES_TYPE.CADESCOM_CADES_BES, true,
                    CAdESCOM.CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BINARY);
                // Verification uses the content still held by signedData, which is why the same
                // object is reused for the enhancement step.
                signedData.VerifyCades(signature, CADESCOM_CADES_TYPE.CADESCOM_CADES_BES, true);
                // The enhanced signature comes back as Base64, which matches the FromBase64String
                // conversion on return.
                signature = signedData.EnhanceCades(CADESCOM_CADES_TYPE.CADESCOM_CADES_X_LONG_TYPE_1, uri,
                    CAdESCOM.CAPICOM_ENCODING_TYPE.CAPICOM_ENCODE_BASE64);
                signedData.VerifyCades(signature, CADESCOM_CADES_TYPE.CADESCOM_CADES_X_LONG_TYPE_1, true);
            }
            catch (Exception e)
            {
                // The TSA address is logged with the exception. The exception message becomes the
                // error element of the tuple, paired with a null signature.
                _logger.Error(e, tspUrl);
                return (null, e.Message);
            }

            // An empty error string signals success.
            return (Convert.FromBase64String(signature), string.Empty);
        }
        
        /// <summary>
        /// Поиск обертки CAPICOM.ICertificate по thumbprint сертификата
        /// </summary>
        /// <param name="certificateThumbprint">Thumbprint сертификата</param>
        /// <returns></returns>
        public static ICertificate GetCAPICOMCertificate(string certificateThumbprint)
        {
            // Returns the first CurrentUser\My certificate whose thumbprint matches, has a private
            // key and passes IsValid. Otherwise it returns null, and any store errors are logged.
            ICertificate result = null;
            
            // For example, "ab 12 cd" becomes "AB12CD" before the exact string comparison below. A
            // null argument throws here, outside the try.
            certificateThumbprint = certificateThumbprint.Replace(" ", "").ToUpper();

            string storeLocation = "My";
            var storeLocationLabel = CAPICOM.CAPICOM_STORE_LOCATION.CAPICOM_CURRENT_USER_STORE;

            try
            {
                var store = new CAPICOM.Store();
                store.Open(storeLocationLabel, storeLocation, CAPICOM.CAPICOM_STORE_OPEN_MODE.CAPICOM_STORE_OPEN_READ_ONLY);

                foreach (ICertificate cert in store.Certificates)
                {
                    // Ищем по отпечатку, наличию закрытого ключа и действительности сертификата
                    if (cert.Thumbprint == certificateThumbprint && cert.HasPrivateKey() && cert.IsValid().Result)
                    {
                        result = cert;
                        break;
                    }
                }

                store.Close();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Returns the stored static array itself, not a copy.
        /// </summary>
        public static string[] GetUrlList()
        {
            return AlternateUrlTsp;
        }

        public static byte[] SignEdsFromListServers(byte[] fileBytes, X509Certificate2 certificate)
        {
            // The empty array is overwritten on the first pass, so if every server fails the
            // result is null rather than empty.
            var sign = new byte[0];
            foreach (var tsp in RealUrlsTsp)
            {
                sign = SignWithAdvancedEDS(fileBytes, certificate, tsp).Item1;
                if (sign != null)
                    break;
            }
            
            return sign;
        }

        /// <summary>
        /// Continues past failures, so null signatures are added to the list alongside successful
        /// ones.
        /// </summary>
        public static void GetTest(byte[] fileBytes, X509Certificate2 certificate)
        {
            List<byte[]> test = new List<byte[]>();
            foreach (var tsp in UrlsTsp)
            {
                test.Add(SignWithAdvancedEDS(fileBytes, certificate, tsp).Item1);
            }
        }
    }

    /// <summary>
    /// Простановка метки времени c помощью КриптоАРМ
    /// </summary>
	public class TspCryptoArm
	{
		/// <summary>
		/// Reports whether the signing COM objects can be created. Any exception while creating
		/// them gives false and, when show is true, a warning box.
		/// </summary>
		public static bool ExistsCryptoArm5(bool show = true)
		{
			try
			{   // Проверка на установку КриптоАРМ 5+
				var tspClient = new TSPClient();
				var tspProfile = new TSPProfile();
				return true;
			}
			catch (Exception)
			{
                if(show)
                    MessageBox.Show("Ошибка при попытке использовать КриптоАРМ.\nВозможно он не установлен или истек срок действия лицензии.", "Просмотр информации об электронной подписи и сертификате", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}

		/// <summary>
		/// Saves a detached DER signature carrying a signature time-stamp as the path plus ".sig",
		/// and returns that path. A failed profile check or any exception returns null.
		/// </summary>
		public static string SignWithTsp(string file, X509Certificate2 certX509, string tspUrl)
		{
			try
			{
				#region 0. Определяем параметры подписи

                // HashAlg here is only a starting value; every branch of the algorithm check below
                // overwrites it.
                var profile = new Profile
                {
                    HashAlg = "1.2.643.7.1.1.2.2",
                    SignExitFormat = PROFILEEXITFORMAT.DER,
                    Detach = true,
                    SignIncludeCertificates = CERTIFICATE_LIST_TYPE.CERTIFICATE_LIST_END_ENTITY,
                    IncludeSignatureTime = CA_TYPE.CA_TYPE_CMS,
                    IncludeTimeStampToken = true,
                    TimeStampTypes = TIME_STAMP_TYPE.TIME_STAMP_TYPE_SIGNATURE
                };

                // Выбираем сертификат
				var certStore = new CertificateStore();
				certStore.Open(STORETYPE.CURRENT_USER_STORE, "my");

				DigtCryptoLib.Certificate cert = null;
				// Matches by exact string equality of serial numbers, and the first match wins. If
				// nothing matches, cert stays null.
				for (int i = 0; i < certStore.Store.Count; i++)
				{
					DigtCryptoLib.Certificate certificate = certStore.Store[i];

					if (certificate.SerialNumber != certX509.SerialNumber)
						continue;

					cert = certificate;
				    break;
				}

                // Устанавливаем параметры подписи с учетом типа алгоритма подписи сертификата
                var alg = cert.PublicKeyAlg;

			    // The provider and hash OID follow the certificate's public key algorithm OID. Any
			    // OID other than the two listed falls through to the 2001 provider and its hash.
			    if (alg == "1.2.643.7.1.1.1.1")
			    {
			        profile.Provider = "Crypto-Pro GOST R 34.10-2012 256 Cryptographic Service Provider";
			        profile.HashAlg = "1.2.643.7.1.1.2.2";
			        profile.EncAlg = "1.2.643.2.2.21";
			    }
                else if (alg == "1.2.643.7.1.1.1.2")
			    {
			        profile.Provider = "Crypto-Pro GOST R 34.10-2012 512 Cryptographic Service Provider";
			        profile.HashAlg = "1.2.643.7.1.1.2.3";
			        profile.EncAlg = "1.2.643.2.2.21";
			    }
			    else
			    {
			        profile.Provider = "Crypto-Pro GOST R 34.10-2001 Cryptographic Service Provider";
				    profile.HashAlg = "1.2.643.2.2.9";
				    profile.EncAlg = "1.2.643.2.2.21";
			    }

                profile.SetCertificate(CERTTYPE.CERT_FOR_SIGN, "", cert);

                // Uses anonymous access to the TSA and proxy, a nonce in each request, and asks
                // for the TSA certificate in the reply. The request hash stays fixed whichever
                // branch was chosen above.
                var tProf = new TSPProfile
                {
                    ProxyAuthType = TSP_AUTH_TYPE.TSP_AUTH_TYPE_ANONYMOUS,
                    TSAAuthType = TSP_AUTH_TYPE.TSP_AUTH_TYPE_ANONYMOUS,
                    RequestTSACertificate = true,
                    UseNonce = true,
                    TSAAddress = tspUrl,
                    HashAlg = HASH_ALGORITHM.HASH_ALGORITHM_GOST3411_12_256
                };
				profile.TSPProfile = (DigtCryptoLib.ITSPProfile)tProf;
                #endregion

                #region 1. Проверяем параметры подписи и создаем подписанный электронный файл
				// Nothing is written unless the profile passes the signing check; otherwise
				// control falls through to the null return.
				if (profile.CheckData(WIZARD_TYPE.SIGN_WIZARD_TYPE) == RESULT_CODE.SUCCESS)
				{
                    string sigFile = file + ".sig";
                    var pkcs7 = new PKCS7Message();
                    pkcs7.Profile = profile;
                    pkcs7.Load(DATA_TYPE.DT_PLAIN_DATA, file, "");
                    pkcs7.Sign();
                    // Writes to the same path that is returned as sigFile.
                    pkcs7.Save(DATA_TYPE.DT_SIGNED_DATA, FORMAT.DER_TYPE, file + ".sig");

                    return sigFile;
                }
                #endregion
            }
            catch (Exception)
			{
			}

            return null;
		}
        
        private static void Test()
        {
        }
    }
}
