/*
 * Reads fields out of certificate subject strings, renders subjects and key-usage data as
 * Russian-labelled text, and picks certificates from the current user's personal store. Subject
 * parsing splits on ',' and then '=' with no handling of quotes, so a comma inside a value becomes
 * an extra part; only ParsStringToList joins such parts back. The store methods keep only
 * certificates whose validity window contains the current local time. X509CertificateData inherits
 * these static helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using QuasaNex.Core.Crypto;

namespace QuasaNex.Core.Certificates
{
    public class X509CertHelper
    {
        /// <summary>
        /// Returns the text after the first '=' in the first comma-separated subject part whose
        /// trimmed form starts with propName. Any text after a second '=' is dropped. It returns an
        /// empty string when cert is null, nothing matches or anything throws. The test is a
        /// case-sensitive prefix match, so "O" also hits an "OU=..." part listed before the "O=..."
        /// part. For subject "CN=Ivanov, O=\"Example\"" and propName "O" the result is
        /// "\"Example\"", with the quotes kept and nothing trimmed.
        /// </summary>
        public static string GetSubjectProp(X509Certificate2 cert, string propName)
        {
            string retn = string.Empty;

            try
            {
                string[] stValues = cert?.Subject.Split(',');

                if (stValues != null && stValues.Length > 0)
                {
                    var searchString = stValues.FirstOrDefault(p => p.Trim().StartsWith(propName));
                    if (searchString != null)
                    {
                        var rslt = searchString.Split('=');

                        if (rslt.Length > 0)
                        {
                            // A matching part with no '=' makes this index throw, and the catch
                            // then leaves the empty result.
                            retn = rslt[1];
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return retn;
        }

        /// <summary>
        ///     Преобразование строки полей сертификата в читабельную структуру
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        public static string ParseString(string prop)
        {
            // Builds one line per key=value part, in input order, as three spaces, label, ": ",
            // value and '\n'. For "CN=Ivanov, C=RU" the result is "   Имя: Ivanov\n   Страна:
            // RU\n".
            var rtn = new StringBuilder();

            try
            {
                // A null prop throws here and the catch returns an empty string; a later exception
                // returns the lines built so far.
                foreach (var pair in prop.Split(','))
                {
                    var kvPair = pair.Split('=');

                    // Parts without '=' are dropped, such as the tail of a value that contained a
                    // comma.
                    if (kvPair.Length <= 1)
                    {
                        continue;
                    }

                    var key = kvPair[0].Trim();

                    // Known attribute names are matched case-insensitively and replaced by Russian
                    // labels; CN and G get the same label, and unknown names stay as trimmed.
                    switch (key.ToUpper())
                    {
                        case "CN":
                            key = "Имя";
                            break;
                        case "O":
                            key = "Организация";
                            break;
                        case "C":
                            key = "Страна";
                            break;
                        case "S":
                            key = "Регион";
                            break;
                        case "L":
                            key = "Место расположения";
                            break;
                        case "T":
                            key = "Должность";
                            break;
                        case "STREET":
                            key = "Адрес";
                            break;
                        case "E":
                            key = "Электронная почта";
                            break;
                        case "SN":
                            key = "Фамилия";
                            break;
                        case "G":
                            key = "Имя";
                            break;
                        case "OU":
                            key = "Подразделение";
                            break;
                    }

                    // Leading quotes are stripped, then tripled and doubled quotes collapse to
                    // one, so "\"\"\"X\"\"\"" becomes "X\"". Trailing spaces stay.
                    var value = kvPair[1].TrimStart('"').Replace("\"\"\"", "\"").Replace("\"\"", "\"");

                    rtn.AppendFormat("   {0}: {1}\n", key, value);
                }
            }
            catch (Exception)
            {
                return rtn.ToString();
            }

            return rtn.ToString();
        }

        /// <summary>
        ///     Преобразование строки полей сертификата в списочек
        /// </summary>
        /// <param name="str">строка полей(как приходит)</param>
        /// <returns>листочек полей</returns>
        public static List<(string, string)> ParsStringToList(string str)
        {
            // Uses the same labels and value cleanup as ParseString but returns (label, value)
            // pairs. A null str or a later exception returns what has been collected so far.
            var rtn = new List<(string key, string val)>();
            try
            {
                var fields = str.Split(',');
                foreach (var pair in fields)
                {
                    var kvPair = pair.Split('=');

                    if (kvPair.Length > 1)
                    {
                        var key = kvPair[0].Trim();
                        switch (key.ToUpper())
                        {
                            case "CN":
                                key = "Имя";
                                break;
                            case "O":
                                key = "Организация";
                                break;
                            case "C":
                                key = "Страна";
                                break;
                            case "S":
                                key = "Регион";
                                break;
                            case "L":
                                key = "Место расположения";
                                break;
                            case "T":
                                key = "Должность";
                                break;
                            case "STREET":
                                key = "Адрес";
                                break;
                            case "E":
                                key = "Электронная почта";
                                break;
                            case "SN":
                                key = "Фамилия";
                                break;
                            case "G":
                                key = "Имя";
                                break;
                            case "OU":
                                key = "Подразделение";
                                break;
                        }

                        var value = kvPair[1].TrimStart('"').Replace("\"\"\"", "\"").Replace("\"\"", "\"");

                        rtn.Add((key, value));
                    }
                    else if (rtn.Count > 0)
                    {
                        // Joins a value that the comma split cut apart: "O=Example, Ltd" yields
                        // "O=Example" and " Ltd", giving the value "Example,  Ltd" with the
                        // untrimmed space kept. A part without '=' that comes before any pair is
                        // dropped.
                        var lastelem = rtn.Last();
                        rtn[rtn.Count - 1] = (lastelem.key, lastelem.val += ", " + kvPair[0]);
                    }
                }
            }
            catch (Exception)
            {
                return rtn;
            }

            return rtn;
        }

        /// <summary>
        /// Lists the set flags as Russian labels joined by ", ", in the fixed order checked below
        /// rather than in flag-value order. None gives an empty string. DigitalSignature |
        /// KeyEncipherment gives "Цифровая подпись, Шифрование ключей".
        /// </summary>
        public static string GetKeyUsageDescription(X509KeyUsageFlags kuf)
        {
            string retn = string.Empty;

            if ((kuf & X509KeyUsageFlags.DigitalSignature) == X509KeyUsageFlags.DigitalSignature)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Цифровая подпись";
            }
            if ((kuf & X509KeyUsageFlags.NonRepudiation) == X509KeyUsageFlags.NonRepudiation)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Неотрекаемость (проверка подлинности)";
            }
            if ((kuf & X509KeyUsageFlags.KeyEncipherment) == X509KeyUsageFlags.KeyEncipherment)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Шифрование ключей";
            }
            if ((kuf & X509KeyUsageFlags.DataEncipherment) == X509KeyUsageFlags.DataEncipherment)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Шифрование данных";
            }
            if ((kuf & X509KeyUsageFlags.EncipherOnly) == X509KeyUsageFlags.EncipherOnly)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Только шифрование";
            }
            if ((kuf & X509KeyUsageFlags.CrlSign) == X509KeyUsageFlags.CrlSign)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Подписание списка отзыва сертификатов";
            }
            if ((kuf & X509KeyUsageFlags.KeyCertSign) == X509KeyUsageFlags.KeyCertSign)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Подписание сертификатов";
            }
            if ((kuf & X509KeyUsageFlags.KeyAgreement) == X509KeyUsageFlags.KeyAgreement)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Согласование ключа";
            }
            if ((kuf & X509KeyUsageFlags.DecipherOnly) == X509KeyUsageFlags.DecipherOnly)
            {
                if (!string.IsNullOrEmpty(retn)) retn += ", ";
                retn += "Расшифровка";
            }

            return retn;
        }

        /// <summary>
        /// Joins one label per OID with ", ", in collection order. The label is the FriendlyName
        /// when it is non-empty, else the CryptoConst.OidDict entry for the dotted value, else the
        /// dotted value itself. An empty collection gives an empty string.
        /// </summary>
        public static string GetEnhancedKeyUsageDescription(OidCollection oids)
        {
            string retn = string.Empty;

            var enumer = oids.GetEnumerator();
            while (enumer.MoveNext())
            {
                var oid = enumer.Current;

                if (!string.IsNullOrEmpty(retn)) retn += ", ";

                if (string.IsNullOrEmpty(oid.FriendlyName))
                {
                    if (CryptoConst.OidDict.TryGetValue(oid.Value, out var val))
                    {
                        retn += val;
                    }
                    else retn += oid.Value;
                }
                else retn += oid.FriendlyName;
            }

            return retn;
        }

        /// <summary>
        /// Copies into a new collection the certificates whose NotBefore..NotAfter window, both
        /// ends included, contains the current local time. No chain check is made.
        /// </summary>
        public static X509Certificate2Collection GetMyActualCertificates()
        {
            // Without a location argument this is the current user's store; it is closed once the
            // copy is built.
            var store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);

            var collection = new X509Certificate2Collection();

            foreach (var cert in store.Certificates)
            {
                if (cert.NotBefore > DateTime.Now)
                    continue;
                if (DateTime.Now > cert.NotAfter)
                    continue;

                collection.Add(cert);
            }
            store.Close();

            return collection;
        }

        /// <summary>
        /// Shows a single-selection dialog of the current user's certificates whose signature
        /// algorithm name contains "ГОСТ" or "GOST" and that pass FindByTimeValid with validOnly
        /// true. It returns the chosen certificate, or null when nothing is chosen.
        /// </summary>
        public static X509Certificate2 GetGostCertificate()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // OpenExistingOnly without ReadWrite opens read-only and does not create a missing
            // store.
            store.Open(OpenFlags.OpenExistingOnly);

            var collection = new X509Certificate2Collection();

            foreach (var cert in store.Certificates)
            {
                if (cert.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || cert.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                {
                    collection.Add(cert);
                }
            }

            // validOnly true also drops certificates whose chain fails validation; the call blocks
            // until the dialog closes.
            var scollection = X509Certificate2UI.SelectFromCollection(collection.Find(X509FindType.FindByTimeValid, DateTime.Now, true),
                "Выбор сертификата", "Выберите сертификат из следующего списка", X509SelectionFlag.SingleSelection);

            X509Certificate2 retCert = scollection.Count > 0 ? scollection[0] : null;

            store.Close();

            return retCert;
        }

        /// <summary>
        /// Returns the first certificate with this serial that passes both filters. It returns null
        /// when none does, or when the search throws, in which case the error is logged.
        /// </summary>
        public static X509Certificate2 GetValidSertificateBySerial(string serial)
        {
            X509Certificate2 cert = null;

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);

            try
            {
                // Both Find calls pass validOnly true, so a match must also pass chain validation,
                // and the second call keeps only those valid now.
                var certs = store.Certificates.Find(X509FindType.FindBySerialNumber, serial, true).Find(X509FindType.FindByTimeValid, DateTime.Now, true);
                if (certs != null && certs.Count > 0)
                {
                    cert = certs[0];
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex, $"Ошибка при получении сертификата с серийным номером {serial}");
                return null;
            }

            return cert;
        }

        /// <summary>
        /// True only for a non-null certificate whose validity window, both ends included, contains
        /// the current local time.
        /// </summary>
        public static bool ValidateCertDate(X509Certificate2 cert)
        {
            if (cert == null)
            {
                return false;
            }

            var dtNow = DateTime.Now;

            if (dtNow > cert.NotAfter || dtNow < cert.NotBefore)
            {
                return false;
            }

            return true;
        }
    }
}
