/*
 * Finds an X509 certificate in the current user's personal store in one of three ways: by INN,
 * through a selection dialog, or by serial number. The INN and dialog paths keep only certificates
 * whose signature algorithm name contains "ГОСТ" or "GOST". All three paths then keep only
 * certificates valid at the current moment. Each path returns null when nothing suitable is found,
 * and the serial-number path also returns null on a lookup error.
 */
using NLog;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace DiadocApiAction
{
    public class CertificateUtils
    {
        #region Methods (3) 

        // Public Methods (3) 

        public static X509Certificate2 GetSertificate(string inn)
        {
            // Returns the GOST certificate whose subject name contains the given INN; when several
            // match, it picks the one issued latest.
            X509Certificate2 selectedsert = null;

            X509Store st = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            // OpenExistingOnly opens the store only if it already exists; this call sits outside
            // any try block, so a failure here reaches the caller.
            st.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection col = new X509Certificate2Collection();
            foreach (X509Certificate2 cert in st.Certificates)
            {
                // Both spellings are checked so that localized and Latin algorithm names both
                // pass; certificates with any other algorithm are dropped.
                if (cert.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || cert.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                {
                    col.Add(cert);
                }
            }

            // validOnly is true, so a certificate must be inside its validity period at
            // DateTime.Now and must also pass chain validation.
            X509Certificate2Collection selcoll1 = col.Find(X509FindType.FindByTimeValid, DateTime.Now, true);
            /**
             * ИНН содержится в имени субъекта сертификата (OID.1.2.643.3.131.1.1=<ИНН>)
             */
            X509Certificate2Collection selcoll = selcoll1.Find(X509FindType.FindBySubjectName, inn, true);
            // With exactly one match it is taken directly; with none the result stays null and the
            // method returns null.
            selectedsert = (selcoll.Count == 1) ? selectedsert = selcoll[0] : null; //в случае если сертификатов найдено два то выбирать не надо
            if (selcoll.Count > 0)
            {
                if (selcoll.Count > 1)
                {
                    //надо выбирать сертификат с наиболее поздней датой выпуска
                    var dict = new System.Collections.Generic.Dictionary<X509Certificate2, DateTime>();

                    foreach (X509Certificate2 cert1 in selcoll)
                    {
                        dict.Add(cert1, cert1.NotBefore);
                    }
                    // Picks the certificate with the greatest NotBefore; for example, with
                    // NotBefore values of 01.02 and 01.06 of the same year, the one from 01.06 is
                    // returned.
                    X509Certificate2 maxDate = dict.FirstOrDefault(m => m.Value == dict.Max(f => f.Value)).Key;
                    selectedsert = maxDate;
                }
            }

            return selectedsert;
        }

        /// <summary>
        /// Shows the GOST certificates that are currently valid in a single-selection dialog;
        /// returns null if the user cancels or selects nothing.
        /// </summary>
        public static X509Certificate2 GetSertificate()
        {
            X509Store st = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            st.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection col = new X509Certificate2Collection();
            foreach (X509Certificate2 cert in st.Certificates)
            {
                if (cert.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || cert.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                {
                    col.Add(cert);
                }
            }
            X509Certificate2Collection selcoll = X509Certificate2UI.SelectFromCollection(col.Find(X509FindType.FindByTimeValid, DateTime.Now, true),
                            "Выбор сертификата",
                            "Выберите сертификат из следующего списка",
                            X509SelectionFlag.SingleSelection);
            if (selcoll.Count == 0)
            {
                return null;
            }
            return selcoll[0];
        }

        public static X509Certificate2 GetSertificateBySerial(string serial)
        {
            X509Certificate2 yourCertificate = null;

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            store.Open(OpenFlags.OpenExistingOnly);
            try
            {
                // The serial number is matched first, then validity; when several certificates
                // remain, the first in the collection is used.
                X509Certificate2Collection certCollection = store.Certificates
                    .Find(X509FindType.FindBySerialNumber, serial, true)
                    .Find(X509FindType.FindByTimeValid, DateTime.Now, true);

                if (certCollection != null && certCollection.Count > 0)
                {
                    yourCertificate = certCollection[0];
                }
            }
            catch (Exception ex)
            {
                // Any error from the lookup is logged together with the serial number, and the
                // method returns null as if nothing were found.
                LogManager.GetCurrentClassLogger().Error(ex, "Ошибка при получении сертификата с серийным номером " + serial);
                return null;
            }
            return yourCertificate;
        }

        #endregion Methods 
    }
}
