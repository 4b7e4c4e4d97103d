/*
 * Holds exchange connection and position settings and converts them to and from a string
 * dictionary keyed by the c-prefixed constants. The dictionary constructor reads each key through
 * setting, which falls back to an empty string or, for the two last-exchange dates, to the default
 * first-exchange date. toDictionary writes the values back, with booleans written as 1 or empty.
 * Zip storage paths are derived from a fixed folder under the user's temp directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuasaNex.Domain.Items.TaxCom;
namespace RENBERIO.QuasaNex.Taxcom.Engine {
    public class Settings_OLD {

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
        
        /// <summary>
        /// Default for both last-exchange dates when a dictionary lacks them or holds an empty
        /// value. It has the same shape that getStrExchangeDate produces.
        /// </summary>
        private const string defStrFirstExchangeDate = "2000-01-01T00:00:00";

        public static readonly IDictionary<string, Settings_OLD> allSettings;

        static Settings_OLD() {
        }

        /// <summary>
        /// Set to -1 by both constructors and not written by toDictionary.
        /// </summary>
        public int Key {
            get; set;
        }
        public bool ExchangeProhibited;
        public string OrgName;
        public int SubjectId;
        public void setLastInboundDate(DateTime dt) {
            LastInboundDateTime = getStrExchangeDate(dt);
        }  
        public void setLastOutboundDate(DateTime dt) {
            LastOutboundDateTime = getStrExchangeDate(dt);
        }
        /// <summary>
        /// Formats as year-month-day, then T, then hour:minute:second, with zero padding and
        /// without fractions of a second or a time zone. For example, year 987 becomes 0987 and
        /// hour 5, minute 6, second 7 become T05:06:07.
        /// </summary>
        private string getStrExchangeDate(DateTime dt) {
            int ye = dt.Year, mo = dt.Month, da = dt.Day, ho = dt.Hour, mi = dt.Minute, se = dt.Second;
            return $"{ye.ToString("0000")}-{mo.ToString("00")}-{da.ToString("00")}T{ho.ToString("00")}:{mi.ToString("00")}:{se.ToString("00")}";
        }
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


        /// <summary>
        /// Relative folder that basePath appends to the temp path; the Receive and Send paths are
        /// built beneath it.
        /// </summary>
        private const string taxComPath = @"TAX_COM\Zips\";
        public string ReceiveZipPath {
            get { return getReceiveZipPath(basePath); }
        }
        public string SendZipPath {
            get { return getSendZipPath(basePath); }
        }
        /// <summary>
        /// Fixed to true, so code reading this property always takes the API branch.
        /// </summary>
        public bool toLoadFromAPI {
            get { return true; }
        }

        public string basePath {
            get {
                return Path.Combine(Path.GetTempPath(), taxComPath);
            }
        }


        public Settings_OLD() {
            Key = -1;
            ExchangeProhibited = false;
            LoadByCert = false;
        }

        /// <summary>
        /// Missing or empty entries become empty strings, except for the two dates. LoadByCert and
        /// ExchangeProhibited are true only for the value 1, and SubjectId becomes 0 when it is
        /// absent or not an integer.
        /// </summary>
        public Settings_OLD(Dictionary<string, string> setttings) {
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
            LoadByCert = ("1" == setting(cLoadByCert, setttings).ToUpper());
            ExchangeProhibited = ("1" == setting(cExchangeProhibited, setttings));
            OrgName = setting(cOrgName, setttings);
            SubjectId = settingAsInt(cSubjectId, setttings);
            LastInboundDateTime = setting(cLastInboundDate, setttings, defStrFirstExchangeDate);
            LastOutboundDateTime = setting(cLastOutboundDate, setttings, defStrFirstExchangeDate);

        }

        /// <summary>
        /// A SubjectId of 0 or less is written as empty, which settingAsInt reads back as 0. False
        /// booleans are written as empty and read back as false, so those values survive a round
        /// trip.
        /// </summary>
        public Dictionary<string, string> toDictionary() {
            return new Dictionary<string, string>() {
                [cWebServerURL] = WebServerURL,
                [cVendorID] = VendorID,
                [cName] = Name,
                [cINN] = INN,
                [cKPP] = KPP,
                [cClientID] = ClientID,
                [cLogin] = Login,
                [cPassword] = Password,
                [cCertPath] = CertPath,
                [cLoadByCert] = LoadByCert ? "1" : string.Empty,
                [cOrgName] = OrgName,
                [cSubjectId] = SubjectId > 0 ? SubjectId.ToString() : string.Empty,
                [cExchangeProhibited] = ExchangeProhibited ? "1" : string.Empty,
                [cLastInboundDate] = LastInboundDateTime,
                [cLastOutboundDate] = LastOutboundDateTime

            };
        }
        /// <summary>
        /// A key that is present with an empty value is treated the same as a missing key.
        /// </summary>
        private static string setting(string key, Dictionary<string, string> setttings, string defValue = "") {
            string retVal;
            if (setttings.TryGetValue(key, out retVal)) {
                if (!string.IsNullOrEmpty(retVal))
                    return retVal;
                return defValue;
            }
            return defValue;
        }
        private static int settingAsInt(string key, Dictionary<string, string> setttings) {
            int retVal;
            if (!Int32.TryParse(setting(key, setttings), out retVal))
                return 0;
            return retVal;
        }
        public static string getReceiveZipPath(string basePath) {
            return Path.Combine(basePath, "Receive");
        }
        public static string getSendZipPath(string basePath) {
            return Path.Combine(basePath, "Send");
        }
        /// <summary>
        /// Inbound maps to the Receive folder, and every other direction maps to Send.
        /// </summary>
        public string getUnzipDir(TaxComDirection direction) {
            return TaxComDirection.inbound == direction ? ReceiveZipPath : SendZipPath;
        }
    }
}
