/*
 * Reads CMS signatures, mostly GOST ones, and turns them into dates, signer details, display
 * strings and an HTML report; it also checks detached signatures, decrypts enveloped messages and
 * compares signer certificates. Signing time comes from the signed signing-time attribute first
 * and from a timestamp token in the unsigned attributes second. The private date readers feed the
 * public GetSignOrStampDateTime, which GetSignatureInfo, GetSignInfoForGrid and GetSignInfoTuple
 * use. CreateSignReportHtml builds its report from GetSignatureInfo. Signature bytes may be raw
 * DER or Base64 text; GetCms and SignMatch unwrap Base64 through ConvertBase64ToBytes before
 * decoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using GostCryptography.Pkcs;
using NLog;
using Org.BouncyCastle.Tsp;
using QuasaNex.Core.Certificates;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Html;

namespace QuasaNex.Core.Crypto
{
	public class CryptoHelper
	{
		/// <summary>
		/// Returns the signing-time value of the first signer that carries the PKCS#9 signing-time
		/// attribute. Signers without it are skipped. If no signer has it, or anything throws, the
		/// result is null.
		/// </summary>
		private static DateTime? GetSignDateTime(GostSignedCms cms)
		{
			try
			{
				// The first signer whose attribute holds a Pkcs9SigningTime wins. Later signers
				// are not read.
				SignerInfoEnumerator enumerator = cms.SignerInfos.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Pkcs9SigningTime pkcs9SigningTime = enumerator.Current.SignedAttributes.Cast<CryptographicAttributeObject>().FirstOrDefault((CryptographicAttributeObject x) => x.Oid.Value == "1.2.840.113549.1.9.5")?.Values[0] as Pkcs9SigningTime;
					DateTime? result = pkcs9SigningTime?.SigningTime;
					if (result.HasValue)
					{
						return result;
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Same lookup as the GostSignedCms overload, for a plain SignedCms.
		/// </summary>
		private static DateTime? GetSignDateTime(SignedCms cms)
		{
			try
			{
				SignerInfoEnumerator enumerator = cms.SignerInfos.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Pkcs9SigningTime pkcs9SigningTime = enumerator.Current.SignedAttributes.Cast<CryptographicAttributeObject>().FirstOrDefault((CryptographicAttributeObject x) => x.Oid.Value == "1.2.840.113549.1.9.5")?.Values[0] as Pkcs9SigningTime;
					DateTime? result = pkcs9SigningTime?.SigningTime;
					if (result.HasValue)
					{
						return result;
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Used on a decoded timestamp token. The time it reports is the signing-time attribute of
		/// the token's own signer, not a field inside the token content.
		/// </summary>
		private static DateTime? GetStampDateTime(SignedCms cms)
		{
			try
			{
				SignerInfoEnumerator enumerator = cms.SignerInfos.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Pkcs9SigningTime pkcs9SigningTime = enumerator.Current.SignedAttributes.Cast<CryptographicAttributeObject>().FirstOrDefault((CryptographicAttributeObject x) => x.Oid.Value == "1.2.840.113549.1.9.5")?.Values[0] as Pkcs9SigningTime;
					DateTime? result = pkcs9SigningTime?.SigningTime;
					if (result.HasValue)
					{
						return result;
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Looks in each signer's unsigned attributes for a signature timestamp token and decodes
		/// it as a SignedCms. It returns the first time the token yields. Signers without a token
		/// are skipped, and any exception gives null.
		/// </summary>
		private static DateTime? GetStampDateTime(GostSignedCms cms)
		{
			try
			{
				SignerInfoEnumerator enumerator = cms.SignerInfos.GetEnumerator();
				while (enumerator.MoveNext())
				{
					AsnEncodedData asnEncodedData = enumerator.Current.UnsignedAttributes.Cast<CryptographicAttributeObject>().FirstOrDefault((CryptographicAttributeObject x) => x.Oid.Value == "1.2.840.113549.1.9.16.2.14")?.Values[0];
					if (asnEncodedData == null)
					{
						continue;
					}
					SignedCms signedCms = new SignedCms();
					signedCms.Decode(asnEncodedData.RawData);
					DateTime? result = GetStampDateTime(signedCms);
					if (result.HasValue)
					{
						return result;
					}
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Per-signer version: the signer's own signing time wins, and the timestamp token is read
		/// only when that time is absent. It is null when neither exists or parsing fails.
		/// </summary>
		private static DateTime? GetSignOrStampDateTime(SignerInfo signer)
		{
			try
			{
				DateTime? result = (signer.SignedAttributes.Cast<CryptographicAttributeObject>().FirstOrDefault((CryptographicAttributeObject x) => x.Oid.Value == "1.2.840.113549.1.9.5")?.Values[0] as Pkcs9SigningTime)?.SigningTime;
				if (result.HasValue)
				{
					return result;
				}
				AsnEncodedData asnEncodedData = signer.UnsignedAttributes.Cast<CryptographicAttributeObject>().FirstOrDefault((CryptographicAttributeObject x) => x.Oid.Value == "1.2.840.113549.1.9.16.2.14")?.Values[0];
				if (asnEncodedData == null)
				{
					return null;
				}
				SignedCms signedCms = new SignedCms();
				signedCms.Decode(asnEncodedData.RawData);
				return GetStampDateTime(signedCms);
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Checks every signer for a signing time before looking at any timestamp. So a second
		/// signer's signing time is preferred over the first signer's timestamp.
		/// </summary>
		public static DateTime? GetSignOrStampDateTime(GostSignedCms cms)
		{
			DateTime? signDateTime = GetSignDateTime(cms);
			if (!signDateTime.HasValue)
			{
				return GetStampDateTime(cms);
			}
			return signDateTime;
		}

		/// <summary>
		/// Builds one SignatureInfo per signer, in signer order. An empty signer list gives an
		/// empty list.
		/// </summary>
		public static List<SignatureInfo> GetSignatureInfo(GostSignedCms cms)
		{
			List<SignatureInfo> list = new List<SignatureInfo>();
			SignerInfoEnumerator enumerator = cms.SignerInfos.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SignerInfo current = enumerator.Current;
				SignatureInfo signatureInfo = new SignatureInfo();
				bool flag = true;
				try
				{
					// verifySignatureOnly checks the cryptographic signature alone, without
					// validating the certificate chain. Only CryptographicException marks the
					// signature as not valid; any other exception leaves this method.
					cms.CheckSignature(current, verifySignatureOnly: true);
				}
				catch (CryptographicException)
				{
					flag = false;
				}
				signatureInfo.VerifyStatus = (flag ? "Подпись верна" : "Подпись не верна");
				DateTime? signOrStampDateTime = GetSignOrStampDateTime(current);
				// Empty when no date can be found, so the report shows a blank value instead of
				// failing.
				signatureInfo.CreateDateTime = signOrStampDateTime?.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss") ?? string.Empty;
				signatureInfo.HashAlg = current.DigestAlgorithm.FriendlyName + " (" + current.DigestAlgorithm.Value + ")";
				signatureInfo.SignAlg = current.SignatureAlgorithm.FriendlyName + " (" + current.SignatureAlgorithm.Value + ")";
				signatureInfo.SignType = (cms.Detached ? "Отсоединенная" : "Присоединенная");
				// Signature bytes as spaced hex, e.g. bytes 0x1A, 0x2B become "1A 2B".
				signatureInfo.CryptoHash = BitConverter.ToString(current.GetSignature()).Replace('-', ' ');
				X509Certificate2 certificate = current.Certificate;
				signatureInfo.CertSerial = certificate.SerialNumber;
				signatureInfo.Thumbprint = certificate.Thumbprint;
				signatureInfo.CertBeginDate = certificate.NotBefore;
				signatureInfo.CertEndDate = certificate.NotAfter;
				signatureInfo.SubjectString = certificate.Subject;
				signatureInfo.IssuerString = certificate.Issuer;
				signatureInfo.Subject = X509CertHelper.ParsStringToList(certificate.Subject);
				signatureInfo.Issuer = X509CertHelper.ParsStringToList(certificate.Issuer);
				X509KeyUsageExtension x509KeyUsageExtension = certificate.Extensions.OfType<X509KeyUsageExtension>().FirstOrDefault();
				// KeyUsages and EnhancedKeyUsages are set only when the certificate has the
				// extension; otherwise they keep whatever SignatureInfo starts with.
				if (x509KeyUsageExtension != null)
				{
					signatureInfo.KeyUsages = X509CertHelper.GetKeyUsageDescription(x509KeyUsageExtension.KeyUsages);
				}
				X509EnhancedKeyUsageExtension x509EnhancedKeyUsageExtension = certificate.Extensions.OfType<X509EnhancedKeyUsageExtension>().FirstOrDefault();
				if (x509EnhancedKeyUsageExtension != null)
				{
					signatureInfo.EnhancedKeyUsages = X509CertHelper.GetEnhancedKeyUsageDescription(x509EnhancedKeyUsageExtension.EnhancedKeyUsages);
				}
				// Falls back to the dotted OID when the platform has no friendly name for the key
				// algorithm.
				signatureInfo.PublicKeyAlg = certificate.PublicKey.Oid.FriendlyName ?? certificate.PublicKey.Oid.Value;
				signatureInfo.PublicKeyValue = BitConverter.ToString(certificate.PublicKey.EncodedKeyValue.RawData).Replace('-', ' ');
				(DateTime?, DateTime?) extensionDate = CertExtention.GetExtensionDate(current.Certificate);
				signatureInfo.PrivateKeyBeginDate = extensionDate.Item1;
				signatureInfo.PrivateKeyEndDate = extensionDate.Item2;
				list.Add(signatureInfo);
			}
			return list;
		}

		/// <summary>
		/// Begin must come before the appends and End after them, and the string is taken only
		/// after End. One section per signer is written between them.
		/// </summary>
		public static string CreateSignReportHtml(GostSignedCms cms)
		{
			HtmlHelper htmlHelper = new HtmlHelper();
			htmlHelper.Begin("Информация о сертификате и электронной подписи");
			foreach (SignatureInfo signatureInfo in GetSignatureInfo(cms))
			{
				// The timestamp tokens are read from the encoded whole message, not from the
				// current signer. Every signer section therefore shows the same two stamps.
				byte[] encoded = cms.Encode();
				TimeStampToken timeStampToken = BouncyCastleInfo.TspInfo(encoded);
				TimeStampToken archiveTimeStampToken = BouncyCastleInfo.ExtractArchiveTimestamp(encoded);
				htmlHelper.AppendHeader(3, "Сведения об электронной подписи");
				htmlHelper.AppendKeyValue("Статус проверки", signatureInfo.VerifyStatus);
				htmlHelper.AppendKeyValue("Дата и время создания", signatureInfo.CreateDateTime);
				// A missing token prints the word for "absent" instead of a time.
				htmlHelper.AppendKeyValue("Штамп времени на документ", (timeStampToken == null) ? "отсутствует" : timeStampToken.TimeStampInfo.GenTime.ToLocalTime().ToString());
				htmlHelper.AppendKeyValue("Архивный штамп времени на документ", (archiveTimeStampToken == null) ? "отсутствует" : archiveTimeStampToken.TimeStampInfo.GenTime.ToLocalTime().ToString());
				htmlHelper.AppendKeyValue("Алгоритм хэширования", signatureInfo.HashAlg);
				htmlHelper.AppendKeyValue("Алгоритм электронной подписи", signatureInfo.SignAlg);
				htmlHelper.AppendKeyValue("Тип электронной подписи", signatureInfo.SignType);
				htmlHelper.AppendKeyValue("Зашифрованный хэш", signatureInfo.CryptoHash);
				htmlHelper.AppendHeader(3, "Информация о сертификате электронной подписи");
				htmlHelper.AppendKeyValue("Серийный номер", signatureInfo.CertSerial);
				htmlHelper.AppendSubTitle("Срок действия сертификата");
				HtmlHelper obj = htmlHelper;
				DateTime dateTime = signatureInfo.CertBeginDate;
				dateTime = dateTime.ToLocalTime();
				string obj2 = dateTime.ToString("dd.MM.yyyy HH:mm:ss");
				dateTime = signatureInfo.CertEndDate;
				dateTime = dateTime.ToLocalTime();
				obj.AppendSimpleLine("Действителен с " + obj2 + " до " + dateTime.ToString("dd.MM.yyyy HH:mm:ss"));
				htmlHelper.AppendSubTitle("Срок действия закрытого ключа");
				// A missing private-key date prints "(not determined)" text instead of a date.
				string text = ((!signatureInfo.PrivateKeyBeginDate.HasValue) ? "(не определено)" : signatureInfo.PrivateKeyBeginDate.Value.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss"));
				string text2 = ((!signatureInfo.PrivateKeyEndDate.HasValue) ? "(не определено)" : signatureInfo.PrivateKeyEndDate.Value.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss"));
				htmlHelper.AppendSimpleLine("Действителен с " + text + " до " + text2);
				htmlHelper.AppendSubTitle("Владелец");
				foreach (var (key, value) in signatureInfo.Subject)
				{
					htmlHelper.AppendKeyValueTab(key, value);
				}
				htmlHelper.AppendSubTitle("Издатель");
				foreach (var (key2, value2) in signatureInfo.Issuer)
				{
					htmlHelper.AppendKeyValueTab(key2, value2);
				}
				htmlHelper.AppendKeyValue("Использование", signatureInfo.KeyUsages);
				htmlHelper.AppendKeyValue("Расширенное использование", signatureInfo.EnhancedKeyUsages);
				htmlHelper.AppendKeyValue("Алгоритм открытого ключа", signatureInfo.PublicKeyAlg);
				htmlHelper.AppendKeyValue("Значение открытого ключа", signatureInfo.PublicKeyValue);
			}
			htmlHelper.End();
			return htmlHelper.ToString();
		}

		/// <summary>
		/// Produces a one-line description of the first signer for a grid cell. With no signers the
		/// text is only the "ЭЦП: " prefix. Any failure is logged and yields an empty string.
		/// </summary>
		public static string GetSignInfoForGrid(byte[] sign)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder(50);
				stringBuilder.Append("ЭЦП: ");
				GostSignedCms gostSignedCms = new GostSignedCms();
				gostSignedCms.Decode(sign);
				if (gostSignedCms.SignerInfos.Count > 0)
				{
					X509Certificate2 certificate = gostSignedCms.SignerInfos[0].Certificate;
					string subjectProp = X509CertHelper.GetSubjectProp(certificate, "СНИЛС");
					string subjectProp2 = X509CertHelper.GetSubjectProp(certificate, "SN");
					string subjectProp3 = X509CertHelper.GetSubjectProp(certificate, "G");
					// Collapses doubled quotes in the CN. The triple replace runs first: `"""`
					// becomes `"`, whereas replacing `""` first would leave `""`.
					string cNText = X509CertHelper.GetSubjectProp(certificate, "CN").Replace("\"\"\"", "\"").Replace("\"\"", "\"");
					string subjectProp4 = X509CertHelper.GetSubjectProp(certificate, "ИНН");
					// Leading zeros are dropped, e.g. "00123" becomes "123".
					string inn = subjectProp4.TrimStart('0');
					string cNText2 = cNText.TrimOrgPrefix();
					// A CN equal to "surname given-name" is taken to name a private person, and
					// SNILS is shown with the INN. Otherwise the text lists surname, given name,
					// CN and INN.
					if (cNText2 == subjectProp2 + " " + subjectProp3)
					{
						stringBuilder.Append(cNText2).Append(" (ФЛ, ИНН:" + inn + ", СНИЛС:" + subjectProp + ")");
					}
					else
					{
						stringBuilder.Append(subjectProp2).Append(" " + subjectProp3).Append(" " + cNText2)
							.Append("(" + inn + ")");
					}
					DateTime? signOrStampDateTime = GetSignOrStampDateTime(gostSignedCms);
					if (signOrStampDateTime.HasValue)
					{
						stringBuilder.Append(" Дата подписания:  " + signOrStampDateTime.Value.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss"));
					}
				}
				return stringBuilder.ToString();
			}
			catch (Exception exception)
			{
				LogManager.GetCurrentClassLogger().Error(exception, "Ошибка при получении описания ЭЦП (GetSignInfoForGrid)");
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the same fields as GetSignInfoForGrid as a tuple, from the first signer only.
		/// All fields stay null when there is no signer.
		/// </summary>
		public static (string snils, string signinn, string orgname, string personname, DateTime? notAfter, DateTime? signTime) GetSignInfoTuple(byte[] sign)
		{
			(string snils, string signinn, string orgname, string personname, DateTime? notAfter, DateTime? signTime) result = (snils: null, signinn: null, orgname: null, personname: null, notAfter: null, signTime: null);
			try
			{
				GostSignedCms gostSignedCms = new GostSignedCms();
				gostSignedCms.Decode(sign);
				if (gostSignedCms.SignerInfos.Count > 0)
				{
					X509Certificate2 certificate = gostSignedCms.SignerInfos[0].Certificate;
					string subjectProp = X509CertHelper.GetSubjectProp(certificate, "СНИЛС");
					string subjectProp2 = X509CertHelper.GetSubjectProp(certificate, "SN");
					string subjectProp3 = X509CertHelper.GetSubjectProp(certificate, "G");
					string cNText = X509CertHelper.GetSubjectProp(certificate, "CN").Replace("\"\"\"", "\"").Replace("\"\"", "\"").TrimOrgPrefix();
					string inn = X509CertHelper.GetSubjectProp(certificate, "ИНН").TrimStart('0');
					DateTime notAfter = certificate.NotAfter;
					result.signinn = inn;
					// SNILS is filled only for the person case, while orgname gets the CN in both
					// cases.
					if (cNText == subjectProp2 + " " + subjectProp3)
					{
						result.snils = subjectProp;
					}
					result.orgname = cNText;
					result.personname = subjectProp2 + " " + subjectProp3;
					result.notAfter = notAfter.ToLocalTime();
					DateTime? signOrStampDateTime = GetSignOrStampDateTime(gostSignedCms);
					if (signOrStampDateTime.HasValue)
					{
						result.signTime = signOrStampDateTime.Value.ToLocalTime();
					}
				}
				return result;
			}
			catch (Exception exception)
			{
				LogManager.GetCurrentClassLogger().Error(exception, "Ошибка при получении описания ЭЦП (GetSignInfoForGrid)");
				// Fields assigned before an exception stay set, so a failed call can return a
				// partly filled tuple.
				return result;
			}
		}

		/// <summary>
		/// Never throws. If Base64 unwrapping or decoding fails, the caller gets the GostSignedCms
		/// as it stands after the failed attempt, with nothing checked.
		/// </summary>
		public static GostSignedCms GetCms(byte[] sign)
		{
			GostSignedCms gostSignedCms = new GostSignedCms();
			try
			{
				byte[] array = ConvertBase64ToBytes(sign);
				if (array != null)
				{
					sign = array;
				}
				gostSignedCms.Decode(sign);
			}
			catch
			{
			}
			return gostSignedCms;
		}

		/// <summary>
		/// Decrypts with the first recipient only. Decoding or decryption errors pass to the
		/// caller.
		/// </summary>
		public static byte[] DecryptMessage(byte[] encryptedMessage)
		{
			EnvelopedCms envelopedCms = new EnvelopedCms();
			envelopedCms.Decode(encryptedMessage);
			envelopedCms.Decrypt(envelopedCms.RecipientInfos[0]);
			return envelopedCms.ContentInfo.Content;
		}

		/// <summary>
		/// Verifies sign as a detached signature over file. Base64 input is unwrapped first, and
		/// any exception, including a bad signature, gives false.
		/// </summary>
		public static bool SignMatch(byte[] file, byte[] sign)
		{
			try
			{
				byte[] array = ConvertBase64ToBytes(sign);
				if (array != null)
				{
					sign = array;
				}
				// A null file is replaced by a single zero byte, so a ContentInfo can still be
				// built; verification then runs against that byte.
				GostSignedCms gostSignedCms = new GostSignedCms(SubjectIdentifierType.Unknown, new ContentInfo(file ?? new byte[1]), detached: true);
				gostSignedCms.Decode(sign);
				gostSignedCms.CheckSignature(verifySignatureOnly: true);
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Decodes the bytes as UTF-8 text and asks IsBase64String whether they are Base64. Null
		/// means "not Base64", and callers then keep the original bytes.
		/// </summary>
		public static byte[] ConvertBase64ToBytes(byte[] income)
		{
			var (isBase, str) = Encoding.UTF8.GetString(income).IsBase64String();
			if (!isBase)
			{
				return null;
			}
			return Convert.FromBase64String(str);
		}

		/// <summary>
		/// Treats two signatures as the same signer when public key, subject and issuer all match.
		/// Each certificate comes from the first signer of its signature.
		/// </summary>
		public static bool IsMatchCerts(byte[] signature1, byte[] signature2)
		{
			X509Certificate2 x509Certificate = ExtractCertificateFromSignature(signature1);
			X509Certificate2 x509Certificate2 = ExtractCertificateFromSignature(signature2);
			bool samePublicKey = x509Certificate.GetPublicKeyString() == x509Certificate2.GetPublicKeyString();
			bool sameSubject = x509Certificate.Subject == x509Certificate2.Subject;
			bool sameIssuer = x509Certificate.Issuer == x509Certificate2.Issuer;
			if (samePublicKey & sameSubject & sameIssuer)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decodes with the plain SignedCms type and returns the first signer's certificate. A
		/// signature with no signers raises an exception that the catch turns into null, with a
		/// console message.
		/// </summary>
		public static X509Certificate2 ExtractCertificateFromSignature(byte[] signature)
		{
			try
			{
				SignedCms signedCms = new SignedCms();
				signedCms.Decode(signature);
				if (signedCms.SignerInfos.Count > 0)
				{
					return signedCms.SignerInfos[0].Certificate;
				}
				throw new Exception("No signer information found in the signature.");
			}
			catch (Exception ex)
			{
				Console.WriteLine("Failed to extract certificate: " + ex.Message);
				return null;
			}
		}
	}
}
