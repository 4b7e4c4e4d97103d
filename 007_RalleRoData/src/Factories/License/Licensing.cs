/*
 * Verifies and reads XML license documents for the product code B2_EdSafeKeep. The checking paths
 * load the XML and validate the first XML-DSig Signature element with GostSignedXml. They then
 * require the embedded X509 certificate to carry the fixed signer INN, an end date (To) not
 * earlier than today, and a ProductKeys element. GetAccessibleLicenses builds LicenseScheme
 * objects from stored license bytes, mixing values read directly from the XML with values parsed
 * by GetLicenseView. CheckLicenseDocCount compares a scheme's limit with the counted documents.
 * Failures inside each license's try block are logged, and the license is skipped or reported as
 * invalid instead of being thrown.
 */
using GostCryptography.Xml;
using NLog;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Helpers;
using QuasaNex.Domain.Items.License;
using RalleRo.Data.Factories.FactFlows;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;

namespace RalleRo.Data.Factories.License
{
    public class Licensing
    {
        /// <summary>
        /// Лицензии
        /// </summary>
        private static List<LicenseScheme> licenseSchemes;

        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The backing field is static, so every Licensing instance and the static methods share
        /// one list; FillLicenseScheme is its only writer in this class.
        /// </summary>
        private static List<LicenseScheme> LicenseSchemes { get => licenseSchemes; set => licenseSchemes = value; }
        /// <summary>
        /// Проверка наличия лицензии Velrolor.
        /// </summary>
        public static bool HasVelrolorLicense { get => CheckVelrolorLicense(); }


        /// <summary>
        /// Rebuilds the shared scheme list: creates it on first use, clears it, then appends the
        /// licenses matching each INN in array order. An INN listed twice adds its licenses twice,
        /// and an empty array leaves the list empty.
        /// </summary>
        private void FillLicenseScheme(string[] inns)
        {
            if (LicenseSchemes == null)
            {
                LicenseSchemes = new List<LicenseScheme>();
            }

            LicenseSchemes.Clear();
            foreach (var inn in inns)
            {
                // A null or empty entry disables the INN filter inside GetAccessibleLicenses, so
                // every readable license is appended for it.
                var scheme = GetAccessibleLicenses(inn);
                LicenseSchemes.AddRange(scheme);
            }
        }

        /// <summary>
        /// Просмотр лицензии
        /// </summary>
        /// <param name="inn">ИНН организации</param>
        /// <returns> List(LicenseScheme) </returns>
        [Obsolete]
        public static List<LicenseScheme> GetAccessibleLicensesOld(string inn = null)
        {
            // Only files in Constants.LicenseFolder whose names start with LicB2 are examined.
            // Each is verified on its own, so one bad file does not stop the others.
            var licenses = Directory.GetFiles(Constants.LicenseFolder, @"LicB2*.*");
            XNamespace xmldsig = "http://www.w3.org/2000/09/xmldsig#";
            var scheme = new List<LicenseScheme>();
            foreach (var license in licenses)
            {
                using (var lic = new FileStream(license, FileMode.Open, FileAccess.Read))
                    try
                    {
                        _logger.Info("Проверка лицензии в файле " + license);
                        var doc = new XmlDocument();
                        doc.Load(lic);
                        var signedXml = new GostSignedXml(doc);

                        // Check signature
                        var nodeList = doc.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");

                        // Only the first Signature element in the document is verified.
                        signedXml.LoadXml((XmlElement)nodeList[0]);
                        if (!signedXml.CheckSignature())
                        {
                            throw new Exception("Ошибка проверки подписи файла с лицензией");
                        }
                        // The file is parsed a second time, by path, into an XDocument for LINQ
                        // navigation; the XmlDocument above served only the signature check.
                        XDocument xDoc = XDocument.Load(license);
                        // The product is a RegCard descendant named Products whose ProductCode2 is
                        // B2_EdSafeKeep. Failing that, it is the RegCard/Product element with that
                        // code; anything else rejects the license.
                        var product = xDoc.Root.Element("RegCard")?.Descendants("Products").FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");
                        if (product == null)
                        {
                            product = xDoc.Root.Element("RegCard")?.Element("Product");
                            if (product == null || product?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                            {
                                throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                            }
                        }
                        // The signer certificate is the first X509Certificate element in the dsig
                        // namespace, and its subject INN must equal the fixed constant.
                        var certData = xDoc.Descendants(xmldsig + "X509Certificate").FirstOrDefault()?.Value;
                        var certInn = new X509CertificateData(new X509Certificate2(Convert.FromBase64String(certData))).GetSertificateSubjectInn();
                        _logger.Info(certInn + "-7700000000");
                        if (certInn != "7700000000")
                        {
                            throw new Exception(string.Format("Неверный ИНН подписанта {0}", certInn));
                        }
                        var orgInn = xDoc.Root.Element("RegCard")?.Element("Company")?.Element("RegData")?.Element("INN")?.Value;
                        // With a null or empty inn every organization is accepted; otherwise
                        // RegCard/Company/RegData/INN must match it exactly.
                        if (!string.IsNullOrEmpty(inn))
                        {
                            if (orgInn != inn)
                            {
                                throw new Exception(string.Format("ИНН из сертификата {0} не совпадает с ИНН в лицензии {1}",
                                orgInn, inn));
                            }
                        }
                        var dateValid = product.Element("To")?.Value;
                        // Expiry is checked by day: a To value equal to today still passes, and a
                        // missing To counts as expired. Convert.ToDateTime uses the current
                        // culture, and text it cannot parse throws into the catch.
                        if (dateValid == null || Convert.ToDateTime(dateValid) < DateTime.Today)
                        {
                            throw new Exception(string.Format("Истек срок пользования лицензии. Дата окончания действия лицензии {0}.", dateValid ?? "отсутствует"));
                        }
                        var keys = product.Element("ProductKeys");
                        if (keys == null)
                        {
                            throw new Exception(string.Format("Не найден список ключей для работы программы"));
                        }
                        // The DiadocApiKey element is optional here; its value goes through
                        // CryptoShuffle.Unshuffle before being stored.
                        var accessToken = keys.Elements().FirstOrDefault(f => f.Name == "DiadocApiKey")?.Value;
                        scheme.Add(new LicenseScheme
                        {
                            Inn = orgInn,
                            ValidToDate = Convert.ToDateTime(dateValid),
                            DiadocApiKey = new CryptoShuffle().Unshuffle(accessToken),
                            Permissions = new string[] { }
                        });
                    }
                    catch(Exception ex)
                    {
                        // Any failed check is only logged; the license is left out of the result
                        // and the loop moves to the next file.
                        _logger.Error(ex);
                    }
                    finally
                    {
                        lic.Dispose();
                    }
            }
            return scheme;
        }

        /// <summary>
        /// Просмотр лицензии
        /// </summary>
        /// <returns>List(LicenseScheme)</returns>
        public static List<LicenseScheme> GetAccessibleLicenses(string inn = null)
        {
            // Licenses come from LicenseFactory as stored bytes rather than from the folder. No
            // signature, signer or expiry test is made here, so expired licenses are still listed.
            var licenses = new LicenseFactory().GetLicenseList();
            XNamespace xmldsig = "http://www.w3.org/2000/09/xmldsig#";
            var scheme = new List<LicenseScheme>();
            foreach (var license in licenses)
            {
                // Gasolene holds the raw license XML; it is parsed here and parsed again by
                // GetLicenseView below.
                using (var lics = new MemoryStream(license.Gasolene))
                    try
                    {
                        XDocument xDoc = XDocument.Load(lics);
                        // This uses the same product lookup as the check methods. If
                        // RegCard/Product exists without ProductCode2, the dereference throws and
                        // the license is skipped through the catch.
                        var product = xDoc.Root.Element("RegCard")?.Descendants("Products").FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");
                        if (product == null)
                        {
                            product = xDoc.Root.Element("RegCard")?.Element("Product");
                            if (product == null || product?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                            {
                                throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                            }
                        }
                        // orgInn is null when the Company path is absent; when an inn filter is
                        // given, such a license is rejected.
                        var orgInn = xDoc.Root.Element("RegCard")?.Element("Company")?.Element("RegData")?.Element("INN")?.Value;
                        if (!string.IsNullOrEmpty(inn))
                        {
                            if (orgInn != inn)
                            {
                                throw new Exception(string.Format("ИНН из сертификата {0} не совпадает с ИНН в лицензии {1}",
                                orgInn, inn));
                            }
                        }
                        var orgKpp = xDoc.Root.Element("RegCard")?.Element("Company")?.Element("RegData")?.Element("KPP")?.Value;
                        var orgName = xDoc.Root.Element("RegCard")?.Element("Company")?.Element("Name")?.Value;
                        // dateValid may be null, in which case Convert.ToDateTime yields
                        // DateTime.MinValue for ValidToDate instead of failing.
                        var dateValid = product.Element("To")?.Value;
                        var accessToken = product.Element("ProductKeys")?.Elements().FirstOrDefault(f => f.Name == "DiadocApiKey")?.Value;
                        // GetLicenseView returns null when its own product, date or key lookup
                        // fails. Reading gas.IsDiadoc then throws, so the license is logged and
                        // skipped.
                        var gas = new Licensing().GetLicenseView(license.Gasolene);

                        // A MaxDocument above 999999 is stored as 0, which CheckLicenseDocCount
                        // reads as no limit. For example, a countDoc of 1000000 becomes 0 and
                        // NonLimit becomes true.
                        scheme.Add(new LicenseScheme
                        {
                            IsDiadoc = gas.IsDiadoc,
                            IsSbis = gas.IsSbis,
                            IsCryptoProArchive = gas.IsCryptoProArchive,
                            MaxCryptoProArcive = gas.CryptoProArchiveCount,
                            MaxDocument = gas.MaxDocumentCount > 999999 ? 0 : gas.MaxDocumentCount,
                            MaxPriorDocument = gas.MaxPriorDocumentCount,
                            Inn = orgInn,
                            Kpp = orgKpp,
                            OrgName = orgName,
                            ValidToDate = Convert.ToDateTime(dateValid),
                            DiadocApiKey = new CryptoShuffle().Unshuffle(accessToken),
                            Permissions = new string[] { },
                            PrevActivityDate = license.PrevActivityDate,
                            ValidFromDate = gas.BeginDate
                        });
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged per license, and the method returns whichever licenses
                        // were built completely.
                        _logger.Error(ex);
                    }
                    finally
                    {
                        lics.Dispose();
                    }
            }
            return scheme;
        }
        /// <summary>
        /// Проверка лицензии
        /// </summary>
        /// <param name="file">Файл лицензии</param>
        /// <returns></returns>
        public static (bool, string) CheckLicense(string file)
        {
            XNamespace xmldsig = "http://www.w3.org/2000/09/xmldsig#";
            // The FileStream is opened outside the try, so a missing or locked file throws to the
            // caller instead of returning false.
            using (var lic = new FileStream(file, FileMode.Open, FileAccess.Read))
                try
                {
                    _logger.Info("Проверка лицензии в файле " + file);
                    var doc = new XmlDocument();
                    doc.Load(lic);
                    var signedXml = new GostSignedXml(doc);

                    // Check signature
                    var nodeList = doc.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
                    // A document with no Signature element is rejected here, before LoadXml would
                    // be handed a null element.
                    if (nodeList.Count == 0)
                    {
                        throw new Exception("Файл с лицензией не содержит информации о подписании ЭЦП.");
                    }
                    signedXml.LoadXml((XmlElement)nodeList[0]);
                    if (!signedXml.CheckSignature())
                    {
                        throw new Exception("Ошибка проверки подписи файла с лицензией.");
                    }

                    // The file is reparsed by path into an XDocument for navigation, the same way
                    // as in the obsolete reader.
                    XDocument xDoc = XDocument.Load(file);
                    var product = xDoc.Root.Element("RegCard")?.Descendants("Products").FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");
                    if (product == null)
                    {
                        product = xDoc.Root.Element("RegCard")?.Element("Product");
                        if (product == null || product?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                        {
                            throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                        }
                    }
                    var certData = xDoc.Descendants(xmldsig + "X509Certificate").FirstOrDefault()?.Value;
                    // A signature without an embedded certificate gets its own message, rather
                    // than an exception from decoding a null value.
                    if (certData != null)
                    {
                        var certInn = new X509CertificateData(new X509Certificate2(Convert.FromBase64String(certData))).GetSertificateSubjectInn();
                        if (certInn != "7700000000")
                        {
                            throw new Exception(string.Format("Неверный ИНН подписанта {0}.", certInn));
                        }
                    }
                    else
                    {
                        throw new Exception("В файле лицензии отсутствуют сведения о подписи сертификатом ЭЦП.");
                    }
                    var dateValid = product.Element("To")?.Value;
                    // This follows the same inclusive rule as above: the license is valid through
                    // its To date itself.
                    if (dateValid == null || Convert.ToDateTime(dateValid) < DateTime.Today)
                    {
                        throw new Exception(string.Format("Истек срок пользования лицензии. Дата окончания действия лицензии {0}.", dateValid ?? "отсутствует"));
                    }
                    var keys = product.Element("ProductKeys");
                    if (keys == null)
                    {
                        throw new Exception(string.Format("Не найден список ключей для работы программы"));
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    // The returned text is the exception message, so the reason for refusal
                    // reaches the caller; success returns an empty string.
                    return (false, ex.Message);
                }
                finally
                {
                    lic.Dispose();
                }
            return (true, string.Empty);
        }
        /// <summary>
        /// Количество лицензий
        /// </summary>
        /// <returns></returns>
        public static int LicenseCount()
        {
            // Counts every license GetAccessibleLicenses could parse, with no INN filter and
            // including expired ones.
            return GetAccessibleLicenses().Count();
        }
        /// <summary>
        /// Проверка лицензии
        /// </summary>
        /// <param name="licence">Файл лицензии</param>
        /// <returns></returns>
        public static bool CheckLicense(byte[] licence, out string errMessage)
        {
            errMessage = string.Empty;
            XNamespace xmldsig = "http://www.w3.org/2000/09/xmldsig#";
            using (var lics = new MemoryStream(licence))
                try
                {
                    // Whitespace is preserved so that the XML covered by the signature stays
                    // exactly as signed; normalizing it could make CheckSignature fail on a valid
                    // file.
                    var doc = new XmlDocument() { PreserveWhitespace = true };
                    doc.Load(lics);
                    var signedXml = new GostSignedXml(doc);

                    // Check signature
                    var nodeList = doc.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
                    if (nodeList.Count == 0)
                    {
                        throw new Exception("Файл с лицензией не содержит информации о подписании ЭЦП.");
                    }
                    signedXml.LoadXml((XmlElement)nodeList[0]);
                    if (!signedXml.CheckSignature())
                    {
                        throw new Exception("Ошибка проверки подписи файла с лицензией.");
                    }
                    // doc.Load left the stream at its end. Rewinding lets XDocument read the same
                    // bytes again instead of an empty stream.
                    lics.Position = 0;
                    XDocument xDoc = XDocument.Load(lics);
                    var product = xDoc.Root.Element("RegCard")?.Descendants("Products").FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");
                    if (product == null)
                    {
                        product = xDoc.Root.Element("RegCard")?.Element("Product");
                        if (product == null || product?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                        {
                            throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                        }
                    }
                    var certData = xDoc.Descendants(xmldsig + "X509Certificate").FirstOrDefault()?.Value;
                    if (certData != null)
                    {
                        var x509 = new X509Certificate2(Convert.FromBase64String(certData));
                        var cert = new X509CertificateData(x509).GetSertificateSubjectInn();
                        // The signer is accepted when the parsed subject INN equals the constant,
                        // or when the constant appears anywhere in the certificate's Subject
                        // string. This covers subjects for which GetSertificateSubjectInn returns
                        // another value.
                        if (x509.Subject.Contains("7700000000"))
                        {
                            cert = "7700000000";
                        }
                        if (cert != "7700000000")
                        {
                            throw new Exception(string.Format("Неверный ИНН подписанта {0}.", cert));
                        }
                    }
                    else
                    {
                        throw new Exception("В файле лицензии отсутствуют сведения о подписи сертификатом ЭЦП.");
                    }
                    var date = product.Element("To")?.Value;
                    // The date is parsed through DateTimeHelper.TryParseDateAnyway. An unparseable
                    // date fails the same way as a past one, and the raw text appears in the
                    // message.
                    var dateValid = DateTimeHelper.TryParseDateAnyway(date, out DateTime d);
                    if (date == null || !dateValid || d < DateTime.Today)
                    {
                        throw new Exception(string.Format("Истек срок пользования лицензии. Дата окончания действия лицензии {0}.", date ?? "отсутствует"));
                    }
                    var keys = product.Element("ProductKeys");
                    if (keys == null)
                    {
                        throw new Exception(string.Format("Не найден список ключей для работы программы"));
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    errMessage = ex.Message;
                    return false;
                }
                finally
                {
                    lics.Dispose();
                }
            // Reaching this point means signature, signer, product, date and keys all passed, and
            // errMessage stays empty.
            return true;
        }
        /// <summary>
        /// ИНН в лицензии
        /// </summary>
        /// <param name="licence"></param>
        /// <returns></returns>
        public static string GetOrgInn(byte[] licence)
        {
            // Returns null when the RegCard/Company/RegData/INN path is absent and string.Empty
            // when loading the XML throws. No signature check is made.
            using (var lics = new MemoryStream(licence))
                try
                {
                    XDocument xDoc = XDocument.Load(lics);
                    return xDoc.Root.Element("RegCard")?.Element("Company")?.Element("RegData")?.Element("INN")?.Value;
                }
                catch {  return string.Empty; }
        }
        /// <summary>
        /// Проверка ограничения документооборота
        /// </summary>
        /// <param name="scheme"></param>
        /// <returns></returns>
        public static LicenseDocCount CheckLicenseDocCount(LicenseScheme scheme)
        {
            var cur = new LicenseDocCount() { MaxDocument = scheme.MaxDocument, MaxPriorDocument = scheme.MaxPriorDocument };
            // The subject is looked up by the scheme's INN and KPP, and its documents are then
            // counted by DocFlowFactory for that scheme.
            var subjId = new RalleRo.Data.Factories.Subject.SubjectFactory().GetSubject(new QuasaNex.Domain.Items.Subject.SubjectRow
            {
                Inn = scheme.Inn,
                Kpp = scheme.Kpp
            }, false);
            cur.CountDocument = new DocFlowFactory().GetTotalDocumentCountChra(subjId, scheme);
            // Meets allows equality: with MaxDocument 500, a count of 500 meets the limit and 501
            // does not. A MaxDocument of 0 always meets and also sets NonLimit.
            cur.Meets = scheme.MaxDocument == 0 || cur.CountDocument <= cur.MaxDocument;
            cur.NonLimit = scheme.MaxDocument == 0;
            return cur;
        }
        /// <summary>
        /// Проверка лицензии Velrolor
        /// </summary>
        /// <returns></returns>
        private static bool CheckVelrolorLicense()
        {
            // Re-reads and parses every stored license on each read of HasVelrolorLicense. It is
            // true when any parsed license's Inn passes Constants.VelrolorInn.Contains.
            return GetAccessibleLicenses().Any(a => Constants.VelrolorInn.Contains(a.Inn));
        }
        /// <summary>
        /// Получение информации из лицензии для отображения в UI
        /// </summary>
        /// <param name="license"></param>
        /// <returns></returns>
        public LicenseViewEntity GetLicenseView(byte[] license)
        {
            // The entity is created up front, so an exception after some fields are set returns it
            // partly filled, while the explicit checks below return null.
            LicenseViewEntity licenses = new LicenseViewEntity();

            using (var lics = new MemoryStream(license))
            {
                try
                {
                    XDocument xDoc = XDocument.Load(lics);

                    // Here the product is first sought as any descendant named Product with code
                    // B2_EdSafeKeep, then as RegCard/Products. A found element lacking
                    // ProductCode2 throws into the catch.
                    var product = xDoc.Root.Descendants("Product").FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");
                    if (product == null)
                    {
                        product = xDoc.Root.Element("RegCard")?.Element("Products");
                        if (product == null || product?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                        {
                            return null;
                        }
                    }

                    // A missing or malformed Guid leaves LicGuid as Guid.Empty.
                    Guid.TryParse(product.Element("Guid")?.Value, out var licGuid);
                    licenses.LicGuid = licGuid;
                    string[] dateFormats = new[] { "dd.MM.yyyy", "MM/dd/yyyy" };
                    // Only the exact patterns dd.MM.yyyy and MM/dd/yyyy are accepted,
                    // culture-invariant; any other To text, or a missing To, returns null.
                    if (DateTime.TryParseExact(product.Element("To")?.Value, dateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var expDate))
                        licenses.ExpireDate = expDate;
                    else return null;

                    var keys = product.Element("ProductKeys");
                    if (keys == null)
                        return null;
                    // IsKey is true only for a non-empty DiadocApiKey. A missing element gives a
                    // null length, and the lifted comparison with 0 yields false.
                    licenses.IsKey = keys.Elements().FirstOrDefault(f => f.Name == "DiadocApiKey")?.Value.Length > 0;

                    licenses.IsDiadoc = product?.Element("dDiadoc")?.Value == "1";

                    licenses.IsSbis = product?.Element("dSbis")?.Value == "1";

                    // CryptoProArchiveDocCount defaults to 0 when absent. Non-numeric text makes
                    // int.Parse throw, and the partly filled entity is returned.
                    licenses.CryptoProArchiveCount = product?.Element("CryptoProArchiveDocCount") == null ? 0 : int.Parse(product?.Element("CryptoProArchiveDocCount").Value);

                    // Archive access counts as enabled when the count is positive, when the
                    // CryptoProArchive element is missing, or when it is "1". Only a zero count
                    // together with another explicit value disables it.
                    licenses.IsCryptoProArchive = licenses.CryptoProArchiveCount > 0 || product?.Element("CryptoProArchive") == null || product?.Element("CryptoProArchive")?.Value == "1";

                    // The UI text follows IsCryptoProArchive: the unrestricted wording when
                    // enabled, otherwise the no-access wording or the count.
                    licenses.ViewCryptoProArchiveCount = licenses.IsCryptoProArchive ? "Доступ к функционалу КриптоПро Архив не ограничен" : licenses.CryptoProArchiveCount == 0 ? "Без доступа к функционалу КриптоПро Архив" : licenses.CryptoProArchiveCount.ToString();

                    var docCount = product?.Element("countDoc");
                    // A missing countDoc or countPriorYearsDoc means 0; as with the archive count,
                    // non-numeric text throws.
                    licenses.MaxDocumentCount = docCount != null ? int.Parse(docCount?.Value) : 0;

                    var docPriorYearsCount = product?.Element("countPriorYearsDoc");
                    licenses.MaxPriorDocumentCount = docPriorYearsCount != null ? int.Parse(docPriorYearsCount?.Value) : 0;

                    // Both 0 and anything above 999999 are shown as unlimited, matching the 0
                    // mapping in GetAccessibleLicenses.
                    licenses.DocumentCount = licenses.MaxDocumentCount == 0 || licenses.MaxDocumentCount > 999999 ? "Без ограничений" : $"{licenses.MaxDocumentCount}";

                    // Company data comes from the first Company element anywhere in the document,
                    // not specifically RegCard/Company as in the other readers.
                    var Company = xDoc.Root.Descendants("Company").FirstOrDefault();
                    licenses.InnerKey = Company?.Element("RegData")?.Element("Key")?.Value;
                    licenses.Display = $"Общая лицензия для {Company?.Element("Name")?.Value} {Company?.Element("RegData")?.Element("INN")?.Value}/{Company?.Element("RegData")?.Element("KPP")?.Value}";

                    // The license is active through the expiry day itself, since the parsed date
                    // and DateTime.Today both carry no time of day.
                    licenses.IsActive = expDate >= DateTime.Today;

                    licenses.OrgName = Company?.Element("Name")?.Value;

                    licenses.Inn = Company?.Element("RegData")?.Element("INN")?.Value;
                    licenses.Kpp = Company?.Element("RegData")?.Element("KPP")?.Value;
                    licenses.Status = licenses.IsActive ? "Активна" : "Срок действия истек";

                    var issure = xDoc.Root.Descendants("Issure")?.FirstOrDefault()?.Element("Date")?.Value;
                    // BeginDate comes from the first Issure element's Date, parsed with the
                    // current culture; missing or unparseable text gives null rather than an
                    // error.
                    licenses.BeginDate = DateTime.TryParse(issure, out DateTime beginDate) ? beginDate : (DateTime?)null;
                }
                catch (Exception ex)
                {
                    // Parse failures are logged and the partly filled entity is still returned,
                    // unlike the null returns above.
                    _logger.Error(ex, "Ошибка просмотра файла лицензии");
                }
            }
            return licenses;
        }
    }
}
