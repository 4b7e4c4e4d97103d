using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using QuasaNex.Domain.Items.TaxCom;

namespace QuasaNex.Domain.Items.HttpExchange
{
    /// <summary>
    /// Простой класс для хранения настроек подключения к веб-сервису обмена.
    /// </summary>
    public class Settings
    {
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
        /// Fallback used when a stored last-exchange date is missing or empty, so the first
        /// exchange starts from this moment rather than from an empty string.
        /// </summary>
        private const string defStrFirstExchangeDate = "2000-01-01T00:00:00";//Начальная дата для первого обмена
        private static Settings _sets = null;
        public static readonly IDictionary<string, Settings> allSettings;

        static Settings()
        {
        }

        public Int32 Key { get; set; }
        public Boolean ExchangeProhibited;
        public String OrgName; //Имя организации в соответствии с данными в WEB-сервисе
        public Int32 SubjectId;
        public String WebServerURL;
        public String VendorID;
        public String Name;
        public String INN;
        public String KPP;
        public String ClientID;
        public String CertPath;
        public Boolean LoadByCert;
        public String Login;
        public String Password;
        public String LastInboundDateTime;
        public String LastOutboundDateTime;
        public String DefaultDownloadFolder;

        /// <summary>
        /// Установить в формате строки xs:dateTime (YYYY-MM-DDThh:mm:ss)
        /// </summary>
        public void setLastInboundDate(DateTime dt)
        {
            // Stored as a string in xs:dateTime layout, because toDictionary writes this field out
            // unchanged.
            LastInboundDateTime = getStrExchangeDate(dt);
        }

        /// <summary>
        /// Установить в формате строки xs:dateTime (YYYY-MM-DDThh:mm:ss)
        /// </summary>   
        public void setLastOutboundDate(DateTime dt)
        {
            LastOutboundDateTime = getStrExchangeDate(dt); 
        }

        /// <summary>
        /// Builds the string by hand from the date parts, so the result ignores the current
        /// culture, drops milliseconds and carries no time zone suffix. Example: 5 March 2021 at
        /// 7:04:09 gives "2021-03-05T07:04:09".
        /// </summary>
        private string getStrExchangeDate(DateTime dt)
        {
            int yr = dt.Year;
            int mn = dt.Month;
            int dd = dt.Day;
            int hh = dt.Hour;
            int mi = dt.Minute;
            int ss = dt.Second;

            // Fixed widths keep the layout constant: year to four digits, every other part to two,
            // so 9 becomes "09".
            return String.Format("{0}-{1}-{2}T{3}:{4}:{5}", yr.ToString("0000"), mn.ToString("00"), dd.ToString("00"), hh.ToString("00"), mi.ToString("00"), ss.ToString("00"));
        }
        /// <summary>
        /// Папка для сохранения входящих zip-архивов
        /// </summary>
        public string ReceiveZipPath
        {
            get
            {
                return getReceiveZipPath(this.basePath);
            }
        }
        /// <summary>
        /// Папка для сохранения исходящих zip-архивов
        /// </summary>
        public string SendZipPath
        {
            get 
            {
                return getSendZipPath(this.basePath);
            }
        }

        public bool toLoadFromAPI
        {
            get { return true; }
        }

        private const string taxComPath = @"TAX_COM\Zips\";

        /// <summary>
        /// Базовая папка для zip-архивов
        /// </summary>
        public string basePath
        {
            // Lives under the user's temp folder, so the archives share that folder's lifetime and
            // access rights; each call combines the path again.
            get { return Path.Combine(Path.GetTempPath(), taxComPath); }
        }

        /// <summary>
        /// Создание класса Settings по пустым свойствам.
        /// </summary>
        public Settings()
        {
            // -1 marks a record that has not been saved yet; every constructor sets it.
            Key = -1; //Признак нового
            ExchangeProhibited = false;
            LoadByCert = false;
        }

        /// <summary>
        /// Создание класса Settings по словарю с данными о реквизитах подключения.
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
            Password = setting(cPassword, setttings);
            CertPath = setting(cCertPath, setttings);
            // ToUpper cannot change "1", so only the exact string "1" turns the flag on; "true" or
            // "yes" leave it off. Relies on setting never returning null.
            LoadByCert = "1" == setting(cLoadByCert, setttings).ToUpper();
            // Same rule as LoadByCert: only "1" counts as true.
            ExchangeProhibited = "1" == setting(cExchangeProhibited, setttings);
            OrgName = setting(cOrgName, setttings);
            // A missing or non-numeric value gives 0, which toDictionary writes back as an empty
            // string.
            SubjectId = settingAsInt(cSubjectId, setttings);

            // Missing or empty dates fall back to defStrFirstExchangeDate.
            LastInboundDateTime = setting(cLastInboundDate, setttings, defStrFirstExchangeDate);
            LastOutboundDateTime = setting(cLastOutboundDate, setttings, defStrFirstExchangeDate);
        }

        /// <summary>
        /// Получить строковый словарь установок.
        /// </summary>
        public Dictionary<string, string> toDictionary()
        {
            // Written in the same form the constructor reads: true flags become "1" and false
            // flags become empty, and SubjectId is kept only when above zero. Round-tripping
            // through this dictionary keeps the values except those rules. The password is
            // included as stored.
            return new Dictionary<string, string>
            {
                {cWebServerURL,WebServerURL},
                {cVendorID,VendorID },
                {cName,Name },
                {cINN,INN },
                {cKPP,KPP },
                {cClientID,ClientID },
                {cLogin,Login },
                {cPassword,Password },
                {cCertPath,CertPath },
                {cLoadByCert, LoadByCert ? "1" : String.Empty },
                {cOrgName,OrgName },
                {cSubjectId,SubjectId > 0 ? SubjectId.ToString() : String.Empty },
                {cExchangeProhibited, ExchangeProhibited ? "1" : String.Empty },
                {cLastInboundDate,LastInboundDateTime },
                {cLastOutboundDate,LastOutboundDateTime}
            };
        }


        /// <summary>
        /// Получить значение сохраненной установки по ключу.
        /// </summary>
        private static string setting(string key, Dictionary<string, string> setttings, string defValue = "")
        {
            string stVal;
            // A key that is present but null or empty is treated like a missing key; both return
            // defValue.
            if (setttings.TryGetValue(key, out stVal))
            {
                if (!String.IsNullOrEmpty(stVal))
                    return stVal;
                else
                    return defValue;
            }
            return defValue;
        }

        /// <summary>
        /// Получить значение сохраненной установки по ключу как int.
        /// </summary>
        private static int settingAsInt(string key, Dictionary<string, string> setttings)
        {
            string stVal = setting(key, setttings);
            int res;
            // Parse failure, including the empty default, returns 0, so 0 stands for "not set" as
            // well as a literal zero.
            if (!Int32.TryParse(stVal, out res))
                return 0;
            else
                return res;
        }

        /// <summary>
        /// Получить папку для сохранения входящих zip-архивов 
        /// <param name="basePath">базовая расскладка для папки с zip-архивами</param>
        /// </summary>
        public static string getReceiveZipPath(string basePath)
        {
            return Path.Combine(basePath, "Receive");
        }

        /// <summary>
        /// Получить папку для сохранения исходящих zip-архивов 
        /// <param name="basePath">базовая расскладка для папки с zip-архивами</param>
        /// </summary>
        public static string getSendZipPath(string basePath)
        {
            return Path.Combine(basePath, "Send");            
        }
        
        /// <summary>
        /// Получить каталог для сохранения XML файлов из TaxCom по направлению
        /// </summary>
        public string getUnzipDir(TaxComDirection direction)
        {
            // Any direction other than tcdIn, including values added later, maps to the Send
            // folder.
            return (direction != TaxComDirection.tcdIn) ? SendZipPath : ReceiveZipPath;
        }


    }
}
