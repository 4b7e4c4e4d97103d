/*
 * Holds connection, identity, mail, nomenclature and exchange-tracking options, and converts them
 * to and from a string dictionary. The dictionary constructor reads each key through helpers that
 * fall back to a default when the entry is missing or empty. toDictionary writes the values back,
 * with booleans as "1" or empty and non-positive numbers as empty, so the constructor reads them
 * back as false and 0. The password is kept as plain text and is also exposed as hex of its UTF-8
 * bytes. Exchange timestamps are held as fixed-format strings, and zip working folders are built
 * under the system temp directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuasaNex.Domain.Items.HttpExchange
{
    public class Settings
    {
        public const string cLogin = "Login";
        public const string cPassword = "Password";
        public const string cPasswordSave = "PasswordSave";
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
        /// Used as the last-exchange value when the dictionary has no entry or an empty one.
        /// </summary>
        private const string defStrFirstExchangeDate = "2000-01-01T00:00:00"; 

        static Settings _sets;
        public int Key { get; set; }
        public readonly static IDictionary<string, Settings> allSettings;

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
        public bool PasswordSave;

        public bool SendMailNotes;
        public string SmtpHost;
        public int SmtpPort;
        public string MailSender;
        public string SenderPassword;
        public string ReceiverAddresses;

        public long NomenclatureId;
        public string NomenclatureIndexNmc;
        public string NomenclatureName;


        private string _password; 
        public string Password 
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Reading gives uppercase hex of the password's UTF-8 bytes, for example "A" becomes "41".
        /// Writing decodes such hex back into the plain password.
        /// </summary>
        public string PasswordCripted 
        {
            get { return encriptPassword(_password);}
            set { _password = decriptPassword(value);}
        }

        /// <summary>
        /// Reads two hex characters per byte, high nibble first. A non-hex character makes
        /// Convert.ToByte throw FormatException, and a null input throws on s.Length.
        /// </summary>
        private static string decriptPassword(
            string s)
        {
            List<byte> bytes = new List<byte>();
            for(int i=0; i<s.Length; i+=2)
            {
                char H = s[i];
                // With an odd-length input, the last character is treated as a high nibble with a
                // low nibble of zero, so "4" gives byte 0x40.
                char L = (i+1<s.Length) ? s[i+1] : '0';
                byte b = (byte)((Convert.ToByte(H.ToString(), 16) << 4) + Convert.ToByte(L.ToString(), 16));
                bytes.Add(b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
        /// <summary>
        /// Produces two uppercase hex digits per UTF-8 byte, so a multi-byte character such as "é"
        /// gives four digits.
        /// </summary>
        private static string encriptPassword(string S)
        {
	        return string.Concat(Encoding.UTF8.GetBytes(S).Select(s => Byte2String(s)));
        }

        private static string Byte2String(byte b)
        {
	        return String.Format("{0:X2}", b);
        }

        public void setLastInboundDate(DateTime dt)
        {
            LastInboundDateTime = getStrExchangeDate(dt);
        }

        public void setLastOutboundDate(DateTime dt)
        {
            LastOutboundDateTime = getStrExchangeDate(dt);
        }

        /// <summary>
        /// Each part is zero-padded to a fixed width. Hour comes from dt.Hour, which is 0 to 23, so
        /// 3 PM gives "15" and 9 AM gives "09". DateTime.Kind is ignored, and the value is written
        /// as given.
        /// </summary>
        private string getStrExchangeDate(DateTime dt)
        {
            // 2019-11-05T11:37:52 === "yyyy-MM-ddThh:mm:ss"
	        int Y = dt.Year;
            int M = dt.Month;
            int D = dt.Day;
            int h = dt.Hour;
            int m = dt.Minute;
            int s = dt.Second;

	        return String.Format("{0}-{1}-{2}T{3}:{4}:{5}", Y.ToString("0000"), M.ToString("00"), D.ToString("00"), h.ToString("00"), m.ToString("00"), s.ToString("00"));
        }

        /// <summary>
        /// These keys are instance fields, not constants. Field initializers run before the
        /// constructor body, so the dictionary constructor can still use them.
        /// </summary>
        public string cSmtpHost = "SmtpHost";
        public string cSmtpPort = "SmtpPort";
        public string cMailSender = "MailSender";
        public string cSenderPassword = "SenderPassword";
        public string cReceiverAddresses = "ReceiverAddresses";
        public string cSendMailNotes = "SendMailNotes";
        public string cNomenclatureId = "NomenclatureId";
        public string cNomenclatureIndexNmc = "NomenclatureIndexNmc";
        public string cNomenclatureName = "NomenclatureName";
        public string LastInboundDateTime;
        public string LastOutboundDateTime;

        public Settings()
        {
            // -1 marks a Settings object that has no key assigned yet. Both constructors set it.
            Key = -1;
            ExchangeProhibited = false;
            LoadByCert = false;
        }

        /// <summary>
        /// Each field is read independently, so a missing key only leaves that field at its default
        /// and never throws. A null dictionary does throw, in the first TryGetValue call.
        /// </summary>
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
            // This stores the plain value through Password, not PasswordCripted, so the dictionary
            // is expected to hold the password as plain text.
            Password = setting(cPassword, setttings);
            // Only the exact string "1" means true. "true", "yes" or "0" all give false.
            PasswordSave = "1" == setting(cPasswordSave, setttings);
            CertPath = setting(cCertPath, setttings);
            LoadByCert = "1" == setting(cLoadByCert, setttings);
            ExchangeProhibited = "1" == setting(cExchangeProhibited, setttings);
            OrgName = setting(cOrgName, setttings);
            // A missing entry or one that does not parse gives 0, which toDictionary writes back
            // as empty.
            SubjectId = settingAsInt(cSubjectId, setttings);
            SendMailNotes = "1" == setting(cSendMailNotes, setttings);
            SmtpHost = setting(cSmtpHost, setttings);
            SmtpPort = settingAsInt(cSmtpPort, setttings);
            MailSender = setting(cMailSender, setttings);
            SenderPassword = setting(cSenderPassword, setttings);
            ReceiverAddresses = setting(cReceiverAddresses, setttings);
            NomenclatureId = settingAsLong(cNomenclatureId, setttings);
            NomenclatureIndexNmc = setting(cNomenclatureIndexNmc, setttings);
            NomenclatureName = setting(cNomenclatureName, setttings);
            LastInboundDateTime = setting(cLastInboundDate, setttings,defStrFirstExchangeDate);
            LastOutboundDateTime = setting(cLastOutboundDate, setttings,defStrFirstExchangeDate);
        }

        /// <summary>
        /// Writes the same keys the dictionary constructor reads. String fields that are null are
        /// stored as null values, and the constructor reads them back as empty.
        /// </summary>
        public Dictionary<string, string> toDictionary()
        {
            return new Dictionary<string, string>{

                { cWebServerURL, WebServerURL },
                { cVendorID, VendorID },
                { cName, Name },
                { cINN, INN },
                { cKPP, KPP },
                { cClientID, ClientID },
                { cLogin, Login },
                { cPassword, Password },
                { cPasswordSave, (PasswordSave) ? "1" : String.Empty },
                { cCertPath, CertPath },
                { cLoadByCert, (LoadByCert) ? "1" : String.Empty },
                { cOrgName, OrgName },
                { cSubjectId, (SubjectId > 0) ? SubjectId.ToString() : String.Empty },
                { cSendMailNotes, (SendMailNotes) ? "1" : String.Empty },
                { cSmtpHost, SmtpHost },
                { cSmtpPort, (SmtpPort > 0) ? SmtpPort.ToString() : String.Empty },
                { cMailSender, MailSender },
                { cSenderPassword, SenderPassword },
                { cReceiverAddresses, ReceiverAddresses },
                { cExchangeProhibited, (ExchangeProhibited) ? "1" : String.Empty },
                { cNomenclatureId, (NomenclatureId > 0) ? NomenclatureId.ToString() : String.Empty },
                { cNomenclatureIndexNmc, NomenclatureIndexNmc },
                { cNomenclatureName, NomenclatureName },
                { cLastInboundDate, LastInboundDateTime },
                { cLastOutboundDate, LastOutboundDateTime }

            };
        }

        /// <summary>
        /// Returns defValue both when the key is absent and when its value is null or empty. An
        /// empty string in the dictionary therefore never overrides the default.
        /// </summary>
        private static string setting(string key, Dictionary<string, string> setttings, string defValue="")
        {
            string s;
            if (!setttings.TryGetValue(key, out s))
                return defValue;
            return (String.IsNullOrEmpty(s)) ? defValue : s;
        }

        private static int settingAsInt(string key, Dictionary<string, string> setttings)
        {
            int result;
            // Parsing uses the current culture and rejects values out of Int32 range, which then
            // fall back to 0.
            return (Int32.TryParse(setting(key, setttings), out result)) ? result : 0;
        }

        private static long settingAsLong(string key, Dictionary<string, string> setttings)
        {
            long result;
            return (long.TryParse(setting(key, setttings), out result)) ? result : 0;
        }

        /// <summary>
        /// This is a relative folder appended to the temp directory by basePath.
        /// </summary>
        private const string taxComPath = @"TAX_COM\Zips\";

        public string ReceiveZipPath
        {
            get { return getReceiveZipPath(basePath); }
        }

        public string SendZipPath
        {
            get { return getSendZipPath(basePath); }
        }

        public static string getReceiveZipPath(string basePath)
        {
            return System.IO.Path.Combine(basePath, @"Receive");
        }

        public static string getSendZipPath(string basePath)
        {
            return System.IO.Path.Combine(basePath, @"Send");
        }
        /// <summary>
        /// Only tcdIn selects the Receive folder. Every other direction value selects Send.
        /// </summary>
        public string getUnzipDir(TaxCom.TaxComDirection direction)
        {
            return (direction == TaxCom.TaxComDirection.tcdIn) ? ReceiveZipPath : SendZipPath;
        }
        /// <summary>
        /// Always returns true. No field or setting affects it.
        /// </summary>
        public bool toLoadFromAPI { get { return true; } }
        /// <summary>
        /// Path.GetTempPath depends on the user and environment, so this path can differ between
        /// processes. The folder is not created here.
        /// </summary>
        public string basePath { get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), taxComPath); } }

        public string DefaultDownloadFolder;
    }
}
