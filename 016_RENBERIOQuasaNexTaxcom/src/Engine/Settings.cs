/*
 * Settings holds one connection and exchange configuration. The dictionary constructor reads it
 * from string key/value pairs, and toDictionary writes it back under the same key constants. Both
 * sides store flags as "1" or an empty string, and SubjectId as digits or an empty string.
 * Exchange dates are kept as fixed-format strings that the setLast methods update. Zip working
 * folders are recomputed from the user's temp directory on every access.
 */
using System;

using System.Collections.Generic;
using System.IO;

namespace RENBERIO.QuasaNex.Taxcom.Engine
{
    public enum TaxComDirection
    {
        tcdIn = 1,
        /// <summary>
        /// Takes the value 2 implicitly, following tcdIn.
        /// </summary>
        tcdOut
    }

    public class Settings
    { 
        //для общих с пакетом SafeTax.Taxcom настроек
        public const string cLogin = "Login";
        public const string cPassword = "Password";
        public const string cClientID = "ClientID";
        public const string cVendorID = "VendorID";
        public const string cWebServerURL = "WebServerURL";
        public const string cCertPath = "CertPath";
        public const string cName = "Name";
        public const string cINN = "INN";
        public const string cKPP = "KPP";
        public const string cLoadByCert = "LoadByCert";
        
        public const string cExchangeProhibited = "ExchangeProhibited";
        public const string cOrgName = "OrgName";
        public const string cSubjectId = "SubjectId";

        public const string cLastInboundDate = "LastInboundDate";
        public const string cLastOutboundDate = "LastOutboundDate";

        private const string defStrFirstExchangeDate = "2000-01-01T00:00:00";

        private static Settings _sets = null;

        public readonly static IDictionary<string, Settings> allSettings;

        /// <summary>
        /// Both constructors set this to -1, and toDictionary leaves it out, so it does not survive
        /// a round trip through the dictionary.
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// для настроек из RalleRo
        /// </summary>       
        public bool ExchangeProhibited;
        public string OrgName;
        public int SubjectId;
        public string WebServerURL;
        public string VendorID;
        public string Name;
        public string INN;
        public string KPP;
        public string ClientID;
        public string CertPath;
        public bool LoadByCert;
        public string Login;
        public string Password;
        public string LastInboundDateTime;
        public string LastOutboundDateTime;

        const string taxComPath = @"TAX_COM\Zips\";
        static Settings()
        {
        }

        /// <summary>
        /// The string fields here stay null, including the two exchange dates, whereas the
        /// dictionary constructor gives those dates a default string.
        /// </summary>
        public Settings()
        {
            Key = -1;
            ExchangeProhibited = false;
            LoadByCert = false;
        }


        public Settings(Dictionary<string, string> setttings)
        {           
            Key = -1;
            WebServerURL = setting(cWebServerURL, setttings);
            VendorID = setting(cVendorID, setttings);
            Name = setting(cName, setttings);
            INN = setting(cINN, setttings);
            KPP = setting(cKPP, setttings);
            ClientID = setting(cClientID, setttings);
            Login = setting(cLogin, setttings);
            Password = setting(cPassword, setttings);
            CertPath = setting(cCertPath, setttings);
            // The flag is on only when the stored value is exactly "1". A missing or empty value
            // comes back from setting as an empty string, so the flag stays false and ToUpper is
            // never called on null.
            LoadByCert = "1" == setting(cLoadByCert, setttings).ToUpper();
            // Same rule as LoadByCert: only "1" sets the flag.
            ExchangeProhibited = "1" == setting(cExchangeProhibited, setttings);
            OrgName = setting(cOrgName, setttings);
            // A missing or non-numeric value gives 0. toDictionary writes empty for any value of 0
            // or less, so that value reads back as 0 again.
            SubjectId = settingAsInt(cSubjectId, setttings);
            // When the stored date is absent or empty, the default start string is used, so the
            // date strings built here are never null or empty.
            LastInboundDateTime = setting(cLastInboundDate, setttings, defStrFirstExchangeDate);
            LastOutboundDateTime = setting(cLastOutboundDate, setttings, defStrFirstExchangeDate);
        }

        public void setLastInboundDate(DateTime dt)
        {
            LastInboundDateTime = getStrExchangeDate(dt);
        }

        public void setLastOutboundDate(DateTime dt)
        {
            LastOutboundDateTime = getStrExchangeDate(dt);
        }

        private string getStrExchangeDate(DateTime dt)
        {
            int yr = dt.Year;
            int mt = dt.Month;
            int dy = dt.Day;
            int hr = dt.Hour;
            int mn = dt.Minute;
            int ss = dt.Second;
            // Each part is zero-padded to a fixed width: year 987 becomes "0987" and month 3
            // becomes "03". Fractional seconds and time zone are dropped, which keeps the result
            // in the same layout as defStrFirstExchangeDate.
            return String.Format("{0}-{1}-{2}T{3}:{4}:{5}", yr.ToString("0000"), mt.ToString("00"), dy.ToString("00"), hr.ToString("00"), mn.ToString("00"), ss.ToString("00"));
        }

        //поддиректории для распаковки от ИФНС
        public string ReceiveZipPath
        {
            get => getReceiveZipPath(basePath);
        }

        //поддиректории для распаковки для ИФНС
        public string SendZipPath
        {
            get => getSendZipPath(basePath);
        }

        public bool toLoadFromAPI
        {
            get => true;
        }

        public Dictionary<string, string> toDictionary()
        {
            // Produces the pairs that the dictionary constructor parses. The boolean flags and
            // SubjectId are encoded the same way that constructor decodes them.
            return new Dictionary<string, string>()
            {
                 { cWebServerURL, WebServerURL},
                 { cVendorID, VendorID},
                 { cName, Name},
                 { cINN, INN},
                 { cKPP, KPP},
                 { cClientID, ClientID},
                 { cLogin, Login},
                 { cPassword, Password},
                 { cCertPath, CertPath},
                 { cLoadByCert, (LoadByCert)?"1":string.Empty},
                 { cOrgName,        OrgName},
                 { cSubjectId, (SubjectId > 0)?Convert.ToString(SubjectId):string.Empty },
                 { cExchangeProhibited, (ExchangeProhibited)?"1":string.Empty},
                 {cLastInboundDate, LastInboundDateTime },
                 {cLastOutboundDate, LastOutboundDateTime }
            };
        }

        /// <summary>
        /// основной путь для распаковки ответа и подготовки запроса
        /// </summary>
        public string basePath
        {
            // The relative path ends with a backslash, so the result ends with a separator.
            // ReceiveZipPath and SendZipPath join a subfolder name onto it.
            get => Path.Combine(Path.GetTempPath(), taxComPath);
        }

        public static string getReceiveZipPath(string basePath)
        {
            return Path.Combine(basePath, "Receive");
        }

        public static string getSendZipPath(string basePath)
        {
            return Path.Combine(basePath, "Send");
        }

        public string getUnzipDir(TaxComDirection direction)
        {
            // Only tcdIn selects the receive folder. tcdOut, and any other value cast to the enum,
            // selects the send folder.
            return (direction == TaxComDirection.tcdIn) ? ReceiveZipPath : SendZipPath;
        }

        static int settingAsInt(string key, Dictionary<string, string> setttings)
        {
            int rslt;
            if (!Int32.TryParse(Settings.setting(key, setttings), out rslt))
                return 0;

            return rslt;
        }
        /// <summary>
        /// An empty value counts as absent, so it never overrides defValue. A present, non-empty
        /// value is returned as it is, with no trimming.
        /// </summary>
        static string setting(string key, Dictionary<string, string> setttings, string defValue = "")
        {
            string res;
            if (setttings.TryGetValue(key, out res))
            {
                if (!String.IsNullOrEmpty(res))
                    return res;
                else
                    return defValue;
            }
            return defValue;
        }       
    }
}
