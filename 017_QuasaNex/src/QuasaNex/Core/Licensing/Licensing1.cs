/*
 * Validates signed XML license files and reads them into LicenseScheme1 records or a display
 * entity. Each check loads the XML twice: once as an XmlDocument for GostSignedXml, and once as an
 * XDocument for the fields. A license must have an XML-DSig signature that verifies against its
 * embedded certificate. The signer's INN must equal a fixed value, and a product element with code
 * B2_EdSafeKeep must exist. Its To date must not be before today, and it must have ProductKeys.
 * Every method catches its exceptions and logs them to the shared NLog logger; a failure becomes a
 * skipped file, a false result or null. GetLicenseView reads display data without any signature
 * check.
 */
namespace QuasaNex.Core.Licensing
{
    using QuasaNex.Core.Certificates;
    using QuasaNex.Core.Crypto;
    using QuasaNex.Domain.Items.License;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml;
    using System.Xml.Linq;
    using GostCryptography.Xml;
    using NLog;

    public class Licensing1
    {
        /// <summary>
        /// Shared by all methods. Each caught exception is logged here, and the caller gets a flag,
        /// message or null instead.
        /// </summary>
        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This list is static, so it is shared by every Licensing1 instance. It holds the result
        /// of the last FillLicenseScheme call.
        /// </summary>
        private static List<LicenseScheme1> licenseSchemes;
        private static List<LicenseScheme1> LicenseSchemes
        {
            get { return licenseSchemes; }

            set { licenseSchemes = value; }
        }
        /// <summary>
        /// Creates the shared list on first use and empties it. It then appends the valid licenses
        /// for each INN in order. An INN with two valid files adds two entries, and an INN repeated
        /// in inns adds its licenses twice.
        /// </summary>
        private void FillLicenseScheme(string[] inns)
        {
            if (LicenseSchemes == null)
            {
                LicenseSchemes = new List<LicenseScheme1>();
            }

            LicenseSchemes.Clear();
            foreach (var inn in inns)
            {
                var v = GetAccessibleLicenses(inn);
                LicenseSchemes.AddRange(v);
            }
        }

        /// <summary>
        /// Checks every file in the license folder whose name starts with LicB2 and returns one
        /// LicenseScheme1 per file that passes all checks. A file that fails any step is logged and
        /// skipped, so the list can be empty. When inn is null or empty, licenses for any company
        /// INN are kept.
        /// </summary>
        public static List<LicenseScheme1> GetAccessibleLicenses(string inn = null)
        {
            // This call sits outside the per-file try, so a missing folder throws to the caller
            // instead of giving an empty list.
            string[] files = Directory.GetFiles(Constants.LicenseFolder, "LicB2*.*");
            XNamespace ns = "http://www.w3.org/2000/09/xmldsig#";
            List<LicenseScheme1> licenseSchemes = new List<LicenseScheme1>();
            foreach (string file in files)
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        _logger.Info($"Проверка лицензии в файле {file}");
                        XmlDocument Docs = new XmlDocument();
                        Docs.Load(fs);

                        GostSignedXml signedXml = new GostSignedXml(Docs);
                        XmlNodeList nodeList = Docs.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
                        // Uses the first Signature element in the XML-DSig namespace. A file with
                        // none causes an exception here, which the catch logs before going on to
                        // the next file.
                        signedXml.LoadXml((XmlElement) nodeList[0]);

                        XDocument xdoc = XDocument.Load(file);
                        // Looks first for a Products element anywhere under RegCard whose
                        // ProductCode2 is B2_EdSafeKeep. If there is none, it falls back to the
                        // single RegCard/Product element, which must carry the same code or the
                        // file is rejected.
                        var regCardOfThisKey = xdoc.Root.Element("RegCard")?.Descendants("Products")
                            .FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");
                           
                        if (regCardOfThisKey==null)
                        {
                            regCardOfThisKey = xdoc.Root.Element("RegCard")?.Element("Product");
                            if (regCardOfThisKey==null || regCardOfThisKey?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                            {
                                throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                            }
                        }

                        // The certificate is the base64 text of the first ds:X509Certificate
                        // element. It is used both to verify the signature and to read the
                        // signer's INN.
                        string certData = xdoc.Descendants(ns + "X509Certificate").FirstOrDefault()?.Value;
                        X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(certData));
                        // With true, SignedXml checks only the signature value against the
                        // certificate's key and does not validate the certificate chain.
                        if (!signedXml.CheckSignature(certificate, true))
                        {
                            throw new Exception("Ошибка проверки подписи файла с лицензией");
                        }
                        string innParse = new X509CertificateData(certificate).GetSertificateSubjectInn();
                        _logger.Info($"{innParse}-7725088527");
                        // The signer's subject INN must equal this exact string; a license signed
                        // under any other INN is skipped.
                        if (innParse!= "7725088527")
                        {
                            throw new Exception($"Неверный ИНН подписанта {innParse}");
                        }

                        // This is the company INN written in the license. It becomes the Inn of
                        // the result and is compared with the caller's inn when one is given.
                        string innkey =xdoc.Root.Element("RegCard")?.Element("Company")?.Element("RegData")?.Element("INN")?.Value;

                        if (!string.IsNullOrEmpty(inn) && innkey != inn)
                        {
                            throw new Exception($"ИНН из сертификата {innkey} не совпадает с ИНН в лицензии {inn}");
                        }
                        
                        // A missing To value, or a date before today, rejects the file, so a
                        // license ending today is still accepted. Convert.ToDateTime parses with
                        // the current culture's date format.
                        var dtns = regCardOfThisKey.Element("To")?.Value;
                        if (dtns == null || Convert.ToDateTime(dtns) < DateTime.Today)
                        {
                            throw new Exception($"Истек срок пользования лицензии. Дата окончания действия лицензии {dtns??"отсутствует"}.");
                        }

                        // ProductKeys must be present. Only its API key child is read below, and a
                        // missing child leaves diakey null.
                        var elkeys = regCardOfThisKey.Element("ProductKeys");
                        if (elkeys == null)
                        {
                            throw new Exception($"Не найден список ключей для работы программы");
                        }
                        string diakey = elkeys.Elements().FirstOrDefault(f => f.Name=="DiadocApiKey")?.Value;
                        // The key text is passed through CryptoShuffle.Unshuffle before it is
                        // stored. The flags and the MaxDocument and MaxJobs limits keep their
                        // defaults of false and 0, and Permissions is an empty array.
                        licenseSchemes.Add(new LicenseScheme1()
                        {
                            Inn = innkey,
                            ValidToDate = Convert.ToDateTime(dtns),
                            DiadocApiKey = new CryptoShuffle().Unshuffle(diakey),
                            Permissions = new string[0]
                        });
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);
                    }
                    finally
                    {
                        fs.Dispose();
                    }
                }
            }

            // Holds one entry per file that reached the Add call; failed files leave no trace
            // here, only in the log.
            return licenseSchemes;
        }
        /// <summary>
        /// Validates one license file by path. It returns (true, "") when every check passes and
        /// (false, message of the first failing check) otherwise. Unlike GetAccessibleLicenses, it
        /// rejects a file with no Signature element explicitly, checks the signer INN before the
        /// signature and never compares the company INN.
        /// </summary>
        public static (bool, string) CheckLicense(string file)
        {
            XNamespace ns = "http://www.w3.org/2000/09/xmldsig#";

            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    _logger.Info($"Проверка лицензии в файле {file}");
                    XmlDocument Docs = new XmlDocument();
                    Docs.Load(fs);

                    GostSignedXml signedXml = new GostSignedXml(Docs);
                    XmlNodeList nodeList = Docs.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");

                    // An unsigned file is reported with this message before LoadXml is reached.
                    if (nodeList.Count == 0)
                    {
                        throw new Exception("Файл с лицензией не содержит информации о подписании ЭЦП.");
                    }
                    signedXml.LoadXml((XmlElement) nodeList[0]);
                    var xdoc = XDocument.Load(file);
                    var regCardOfThisKey = xdoc.Root.Element("RegCard")?.Descendants("Products")
                        .FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");

                    if (regCardOfThisKey == null)
                    {
                        regCardOfThisKey = xdoc.Root.Element("RegCard")?.Element("Product");
                        if (regCardOfThisKey == null || regCardOfThisKey?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                        {
                            throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                        }
                    }

                    string certData = xdoc.Descendants(ns + "X509Certificate").FirstOrDefault()?.Value;
                    X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(certData));
                    if (certificate != null)
                    {
                        // The signer INN is tested before the cryptographic check, so a file
                        // signed under another INN reports the wrong-signer message even if its
                        // signature verifies.
                        string inn = new X509CertificateData(certificate).GetSertificateSubjectInn();
                        if (inn!= "7725088527")
                        {
                            throw new Exception($"Неверный ИНН подписанта {inn}.");
                        }
                        if (!signedXml.CheckSignature(certificate, true))
                        {
                            throw new Exception("Ошибка проверки подписи файла с лицензией.");
                        }
                    }
                    else
                    {
                        throw new Exception("В файле лицензии отсутствуют сведения о подписи сертификатом ЭЦП.");
                    }
                    var dtns = regCardOfThisKey.Element("To")?.Value;

                    if (dtns == null || Convert.ToDateTime(dtns) < DateTime.Today)
                    {
                        throw new Exception($"Истек срок пользования лицензии. Дата окончания действия лицензии {dtns ?? "отсутствует"}.");
                    }

                    // Only the presence of ProductKeys is required here; its contents are not
                    // read.
                    var elKey = regCardOfThisKey.Element("ProductKeys");
                    if (elKey == null)
                    {
                        throw new Exception($"Не найден список ключей для работы программы");
                    }
                }
                catch (Exception e)
                {
                    // Only the message is logged and returned, and it becomes the second item of
                    // the tuple.
                    _logger.Error(e.Message);
                    return (false, e.Message);

                }
                finally
                {
                    fs.Dispose();
                }

            };
            // Reached only when the try block ran to its end without throwing.
            return (true, string.Empty);

        }

        /// <summary>
        /// Подсчитывает количество действующих лицензий в папке
        /// </summary>
        /// <returns></returns>
        public static int LicenseCount()
        {
            // Reruns every file check on each call and accepts any company INN. The count equals
            // the number of files that pass.
            var list = GetAccessibleLicenses();
            return list.Count();
        }

        /// <summary>
        /// Runs the byte-array CheckLicense first and returns null if it fails. Otherwise it reads
        /// the same bytes again and builds a LicenseScheme1. It also returns null when the product
        /// lookup, the INN comparison or a later step throws, since the exception is only logged.
        /// Unlike CheckLicense, it accepts only a RegCard/Product element carrying the product
        /// code.
        /// </summary>
        public LicenseScheme1 ParseLicense(byte[] license, string inn = null)
        {
            XNamespace ns = "http://www.w3.org/2000/09/xmldsig#";

            LicenseScheme1 licenseScheme = null;
            string err;
            // err is not passed on. A failed check shows up only as a null result and the logged
            // message.
            if (!CheckLicense(license, out err))
            {
                return licenseScheme;
            }
            // A new MemoryStream over the same bytes starts at position 0, so it needs no rewind
            // here.
            using (MemoryStream fs = new MemoryStream(license))
            {
                try
                {
                    XDocument xdoc = XDocument.Load(fs);
                    var key = xdoc.Root.Element("RegCard")?.Element("Product");
                    if (key == null || key?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                    {
                        throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                    }

                    string innkey = xdoc.Root.Element("RegCard")?.Element("Company")?.Element("RegData")?.Element("INN")?.Value;

                    if (!string.IsNullOrEmpty(inn) && innkey != inn)
                    {
                        throw new Exception($"ИНН из сертификата {innkey} не совпадает с ИНН в лицензии {inn}");
                    }

                    // Expiry was already checked by CheckLicense; here it is only converted with
                    // Convert.ToDateTime.
                    var dtns = key.Element("To")?.Value;
                   
                    // The API key child is optional. If it is absent, diakey is null and null is
                    // passed to Unshuffle.
                    string diakey = key.Element("ProductKeys").Elements().FirstOrDefault(f => f.Name == "DiadocApiKey")?.Value;

                    licenseScheme = new LicenseScheme1()
                    {
                        Inn = innkey,
                        ValidToDate = Convert.ToDateTime(dtns),
                        DiadocApiKey = new CryptoShuffle().Unshuffle(diakey),
                        Permissions = new string[0]
                    };
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }
                finally
                {
                    fs.Dispose();
                }

            };
            return licenseScheme;

        }

        /// <summary>
        /// Byte-array counterpart of CheckLicense(string), with the same checks in the same order.
        /// The failure message comes back through errMessage, which stays empty on success.
        /// </summary>
        public static bool CheckLicense(byte[] licence,out string errMessage)
        {
            errMessage = string.Empty;
            XNamespace ns = "http://www.w3.org/2000/09/xmldsig#";
            using (MemoryStream fs = new MemoryStream(licence))
            {
                try
                {

                    XmlDocument Docs = new XmlDocument();
                    Docs.Load(fs);

                    GostSignedXml signedXml = new GostSignedXml(Docs);
                    XmlNodeList nodeList = Docs.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
                    if (nodeList.Count==0)
                    {
                        throw new Exception("Файл с лицензией не содержит информации о подписании ЭЦП.");
                    }
                    signedXml.LoadXml((XmlElement)nodeList[0]);
                    // Rewinds the stream that XmlDocument.Load has already read from, so XDocument
                    // parses the license from its first byte.
                    fs.Position = 0;
                    XDocument xdoc = XDocument.Load(fs);
                    var regCardOfThisKey = xdoc.Root.Element("RegCard")?.Descendants("Products")
                        .FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");

                    if (regCardOfThisKey == null)
                    {
                        regCardOfThisKey = xdoc.Root.Element("RegCard")?.Element("Product");
                        if (regCardOfThisKey == null || regCardOfThisKey?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                        {
                            throw new Exception("Лицензия не предназначена Клиенту ЭДО.");
                        }
                    }
                    string certData = xdoc.Descendants(ns + "X509Certificate").FirstOrDefault()?.Value;
                    X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(certData));

                    if (certificate != null)
                    {
                        string innSign = new X509CertificateData(certificate).GetSertificateSubjectInn();
                        // The same fixed signer INN as in the other checks; any other value fails
                        // with the INN in the message.
                        if (innSign != "7725088527")
                        {
                            throw new Exception($"Неверный ИНН подписанта {innSign}.");
                        }
                        if (!signedXml.CheckSignature(certificate, true))
                        {
                            throw new Exception("Ошибка проверки подписи файла с лицензией.");
                        }
                    }
                    else
                    {
                        throw new Exception("В файле лицензии отсутствуют сведения о подписи сертификатом ЭЦП.");
                    }

                    var dtns = regCardOfThisKey.Element("To")?.Value;
                    // Same expiry rule as the other checks: a To date of today passes, and
                    // yesterday or a missing value fails.
                    if (dtns == null || Convert.ToDateTime(dtns) < DateTime.Today)
                    {
                        throw new Exception($"Истек срок пользования лицензии. Дата окончания действия лицензии {dtns ?? "отсутствует"}.");
                    }
                    var elKey = regCardOfThisKey.Element("ProductKeys");
                    if (elKey == null)
                    {
                        throw new Exception($"Не найден список ключей для работы программы");
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e.Message);
                    // errMessage carries the text of whichever check threw first, for example the
                    // expiry message with the date or "отсутствует".
                    errMessage = e.Message;
                    return false;

                }
                finally
                {
                    fs.Dispose();
                }
            };

            return true;
        }


        /// <summary>
        /// Builds display data from license bytes without checking the signature, the signer or the
        /// company INN. It returns null when no product with the code is found, when To is not a
        /// parsable date or when ProductKeys is missing. An exception from bad XML or a non-numeric
        /// count is logged, and the partly filled entity is returned instead of null.
        /// </summary>
        public LicenseViewEntity1 GetLicenseView(byte[] license)
        {
            LicenseViewEntity1 licenseViewEntity = new LicenseViewEntity1();
            using (MemoryStream fs = new MemoryStream(license))
            {
                try
                {

                    XDocument xdoc = XDocument.Load(fs);
                    // This lookup searches Product elements anywhere under the root and falls back
                    // to RegCard/Products. These are the reverse of the element names the check
                    // methods use.
                    var productB2Edo = xdoc.Root.Descendants("Product")
                        .FirstOrDefault(f => f.Element("ProductCode2")?.Value == "B2_EdSafeKeep");

                    if (productB2Edo == null)
                    {
                        productB2Edo = xdoc.Root.Element("RegCard")?.Element("Products");
                        if (productB2Edo == null || productB2Edo?.Element("ProductCode2").Value != "B2_EdSafeKeep")
                        {
                            return null;
                        }
                    }

                    DateTime toDate;
                    // TryParse returns false instead of throwing, so an unreadable date ends the
                    // method with null.
                    if (DateTime.TryParse(productB2Edo.Element("To")?.Value, out toDate))
                    {
                        licenseViewEntity.ExpireDate = toDate;
                    } else
                    {
                        return null;
                    }

                    var elKeys = productB2Edo.Element("ProductKeys");
                    if (elKeys == null)
                    {
                        return null;
                    }
                    // The lifted comparison makes IsKey false when the key element is missing
                    // (null > 0 is false). It is also false when the element's text is empty.
                    licenseViewEntity.IsKey = elKeys.Elements().FirstOrDefault(f => f.Name == "DiadocApiKey")?.Value.Length > 0;

                    // The flag counts as set only when its text is exactly 1; other text or a
                    // missing element gives false.
                    licenseViewEntity.IsDiadoc = productB2Edo?.Element("dDiadoc")?.Value=="1";
                    var elCount = productB2Edo.Element("countDoc");
                    // A missing count element gives 0, and countDoc "500" gives 500. Non-numeric
                    // text makes Int32.Parse throw, which ends the fill early.
                    licenseViewEntity.MaxDocumentCount = elCount != null ? Int32.Parse(elCount?.Value) : 0;

                    var elPriorYearsCount = productB2Edo.Element("countPriorYearsDoc");
                    licenseViewEntity.MaxPriorDocumentCount = elPriorYearsCount != null ? Int32.Parse(elPriorYearsCount?.Value) : 0;

                    // Takes the first Company element anywhere in the document. With none,
                    // InnerKey is null and Display becomes "Общая лицензия для  /", since null
                    // values interpolate as empty text.
                    var company = xdoc.Root.Descendants("Company").FirstOrDefault();
                    licenseViewEntity.InnerKey = company?.Element("RegData")?.Element("Key")?.Value;
                    licenseViewEntity.Display = $"Общая лицензия для {company?.Element("Name")?.Value} {company?.Element("RegData")?.Element("INN")?.Value}/{company?.Element("RegData")?.Element("KPP")?.Value}";
                    // Active means the expiry is today or later, the same date rule the check
                    // methods apply.
                    licenseViewEntity.IsActive = toDate>=DateTime.Today;
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Ошибка просмотра файла лицензии");
                }


            }
            return licenseViewEntity;
        }




    }
}
