/*
 * Keeps per-user settings as string key/value pairs in the appSettings of a config file under the
 * roaming application data folder. The same file also holds two custom sections: per-organization
 * checkbox flags and a list of file exclusions. The static constructor opens that file once into
 * the shared static Configuration. Every typed property on the Instance singleton reads through
 * GetValue and writes through SetValue, converting to and from strings and falling back to a fixed
 * default when the key is missing or cannot be parsed. Each write saves the file at once, so
 * callers never need a separate save step. The section methods each get or create their section,
 * edit its collection and then save; their errors are logged or swallowed, so callers receive
 * defaults rather than exceptions.
 */
using System;
using System.Configuration;
using System.IO;
using NLog;
using QuasaNex.Core.Security;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Update;
using System.Globalization;

namespace QuasaNex.Core
{
    public partial class LocalSettings
    {
        /// <summary>
        /// Key names used by the TaxCom* properties and BRDefDownloadFolder. Getter and setter
        /// share one constant, so the read key always matches the written key. Changing a string
        /// here would orphan values already saved under the old name.
        /// </summary>
        private const string tcl = "TaxComPrevLogin";
        private const string tcWeb = "TaxComWebApiUrl";
        private const string tcVendor = "TaxComVendorId";
        private const string tcClient = "TaxComClientId";
        private const string tcCBC = "TaxComConnectByCert";
        private const string tcCP = "TaxComCertPath";
        private const string brDF = "BRDefDownloadFolder";

        /// <summary>
        /// Shared by SetValue and by the catch blocks of the property getters, so every parse or
        /// save failure in this part of the class is logged through one class logger.
        /// </summary>
        private static readonly Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Пользовательский файл настроек (списки избранного, и др. сохраняемые)
        /// </summary>
        private static readonly Configuration Configuration;

        /// <summary>
        /// Holds no state of its own. Every property reads the static Configuration, so any
        /// instance sees the same stored values.
        /// </summary>
        private static LocalSettings _instance;
        public static LocalSettings Instance
        {
            get
            {
                // The first read creates the instance and stores it. Later reads return that same
                // object.
                return _instance ?? (_instance = new LocalSettings());
            }
        }

        /// <summary>
        /// Private so that instances come only through Instance.
        /// </summary>
        private LocalSettings()
        {
        }

        /// <summary>
        /// Runs once, before the first use of any member of the class. It is the only place where
        /// the settings file is located and opened, and every accessor below relies on
        /// Configuration having been set here.
        /// </summary>
        static LocalSettings()
        {
            // The path is the roaming ApplicationData folder combined with a fixed relative
            // subfolder and file name, so each Windows user gets a separate settings file.
            var localUserPrfile =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "WELLAREN INFORM\\SafeKeeper\\UserSettings.config");
            // Mapping ExeConfigFilename makes OpenMappedExeConfiguration treat this user file as
            // the configuration to load and save. As a result, appSettings and the custom sections
            // come from it rather than from the application's own .config file.
            var cfgFileMap = new ExeConfigurationFileMap { ExeConfigFilename = localUserPrfile };
            // Так можно перезаписывать более приоритетным пользовательским файлом
            Configuration = ConfigurationManager.OpenMappedExeConfiguration(cfgFileMap, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// Returns an empty string instead of null in every failure case: no Configuration, no such
        /// key, or an exception while reading. Callers can therefore test with IsNullOrWhiteSpace
        /// and never need a null check.
        /// </summary>
        public static string GetValue(string key)
        {
            var result = string.Empty;
            // Guards against the static constructor having left Configuration unset.
            if (Configuration == null) return result;

            try
            {
                // The indexer returns null for an absent key. The null-conditional turns that into
                // a null result instead of a NullReferenceException, and the next lines map it to
                // empty.
                result = Configuration.AppSettings.Settings[key]?.Value;
                if (result == null)
                    result = string.Empty;
            }
            catch (Exception)
            {
                // Any read error is reported as "no value", the same as a missing key.
                return string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Inserts the key if it is absent, otherwise overwrites it, then writes the file. Every
        /// typed property setter goes through here.
        /// </summary>
        public static void SetValue(string key, string value)
        {
            try
            {
                // Without a Configuration nothing is stored and no error is logged.
                if (Configuration == null) return;
                // Assigning .Value on a missing entry would throw, so an absent key is added
                // instead of updated.
                if (Configuration.AppSettings.Settings[key] == null)
                {
                    Configuration.AppSettings.Settings.Add(key, value);
                }
                else
                {
                    Configuration.AppSettings.Settings[key].Value = value;
                }

                // Saves the whole file on every call. Setting three properties in a row writes the
                // file three times.
                Configuration.Save(ConfigurationSaveMode.Full);
            }
            catch (Exception ex)
            {
                // The failure is only logged, with the key and the value; the caller is not told.
                // If Add or the Value assignment succeeded and only Save failed, the in-memory
                // setting has still changed, so later reads in this process see the new value even
                // though it never reached disk.
                _logger.Error(ex.Message, key + @" - " + value);
            }
        }

        /// <summary>
        /// Группировать ли входящие по организации
        /// </summary>
        public int TreeViewMode
        {
            // Missing or blank values give 0. Text that is not a number makes Convert.ToInt32
            // throw; the exception is logged and 0 is returned. For example, a stored "2" reads
            // back as 2.
            get
            {
                try
                {
                    var parameter = GetValue("TreeViewMode");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя TreeViewMode ");
                }

                return 0;
            }
            // Writes the number as text through int.ToString, for example 2 becomes "2", which the
            // getter parses back.
            set { SetValue("TreeViewMode", value.ToString()); }
        }

        /// <summary>
        /// Обязательная установка подписи получателя для всех документов
        /// </summary>
        public bool NeedRecipientSignature
        {
            // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
            // throws, is logged, and gives false. A missing key also gives false.
            get
            {
                try
                {
                    var parameter = GetValue("NeedRecipientSignature");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя NeedRecipientSignature ");
                }

                return false;
            }
            // bool.ToString writes "True" or "False", the exact forms the getter accepts.
            set { SetValue("NeedRecipientSignature", value.ToString()); }
        }

        /// <summary>
        /// максимальное число обрабатываемых файлов в ответстветвенном понто для одного запроса (по индетификатору документа)
        /// </summary>
        public int MaxRequestDiadocZipFiles
        {
            get
            {
                try
                {
                    // Only a missing or blank value falls back to 10. A stored "0" is returned as
                    // 0, because it passes the blank check and parses.
                    var parameter = GetValue("MaxRequestDiadocZipFiles");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя MaxRequestDiadocZipFiles");
                }

                return 10;
            }
            set { SetValue("MaxRequestDiadocZipFiles", value.ToString()); }
        }

        /// <summary>
        /// Режим входа, логин/пароль или токен
        /// </summary>
        public LoginModeEnum LoginMode
        {
            get
            {
                try
                {
                    // Enum.Parse matches member names case-sensitively and also accepts a numeric
                    // string. An unknown name throws ArgumentException, which is logged, and
                    // Password is returned.
                    var parameter = GetValue("LoginMode");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return (LoginModeEnum)Enum.Parse(typeof(LoginModeEnum), parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LoginMode ");
                }

                return LoginModeEnum.Password;
            }
            // Stores the member name, not its number, which is what Enum.Parse reads back.
            set { SetValue("LoginMode", value.ToString()); }
        }
        /// <summary>
        /// Логин для входа по умолчанию Quasanex
        /// </summary>
        public string PrevLogin
        {
            get
            {
                try
                {
                    // GetValue itself returns an empty string for a key that was never saved, so a
                    // first run yields an empty login.
                    return GetValue("PrevLogin");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя PrevLogin ");
                }

                return string.Empty;
            }
            // A null assignment throws NullReferenceException at value.ToString() before SetValue
            // is reached. The exception is outside SetValue's try block, so it reaches the caller.
            // The other string setters that call ToString behave the same way.
            set { SetValue("PrevLogin", value.ToString()); }
        }

        /// <summary>
        /// Логин для входа по умолчанию СБИС
        /// </summary>
        public string SbisPrevLogin
        {
            get
            {
                try
                {
                    // Kept under a separate key from PrevLogin, so the two remembered logins
                    // change independently.
                    return GetValue("SbisPrevLogin");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя SbisPrevLogin");
                }

                return string.Empty;
            }
            set { SetValue("SbisPrevLogin", value.ToString()); }
        }

        /// <summary>
        /// Распозновать символы на графических вложениях? (для использования поиска)
        /// </summary>
        public bool RecognizeBmpText
        {
            get
            {
                try
                {
                    // Defaults to true. Only a stored "False" turns recognition off; a missing or
                    // unreadable value leaves it on.
                    var parameter = GetValue("RecognizeBmpText");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя RecognizeBmpText ");
                }

                return true;
            }
            set { SetValue("RecognizeBmpText", value.ToString()); }
        }

        /// <summary>
        /// При открытии главного окна
        /// Инн текущий профиля, т.к. для каждого профиля должен показываться свой список документов
        /// для одного и того же человека по умолчанию
        /// </summary>
        public string CurrentProfileInn
        {
            get
            {
                try
                {
                    // Stored and returned as plain text with no validation. It is empty until
                    // first set.
                    return GetValue("CurrentProfileInn");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя CurrentProfileInn ");
                }

                return string.Empty;
            }
            set { SetValue("CurrentProfileInn", value.ToString()); }
        }

        /// <summary>
        /// Текущая папка для выбора файлов лицензии 
        /// </summary>
        public string LicenseTakeFolder
        {
            get
            {
                try
                {
                    // Returned exactly as stored; the value is not checked to be an existing
                    // folder.
                    return GetValue("LicenseTakeFolder");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LicenseTakeFolder ");
                }

                return string.Empty;
            }
            set { SetValue("LicenseTakeFolder", value.ToString()); }
        }

        /// <summary>
        /// последняя выбранная организация при закачке по нескольким организациям
        /// </summary>
        public int LastOrgChoice
        {
            get
            {
                try
                {
                    // Unlike the blank-checked integer properties, this passes GetValue's result
                    // straight to int.Parse. A never-saved key gives "", which throws
                    // FormatException, logs an error on every read, and returns 0.
                    return int.Parse(GetValue("LastOrgChoice"));
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LastOrgChoice ");
                }

                return 0;
            }
            // The setter writes the plain integer text that int.Parse reads back.
            set { SetValue("LastOrgChoice", value.ToString()); }
        }

        /// <summary>
        /// последний выбранный контрагент при закачке по нескольким организациям
        /// </summary>
        public int LastCounteragentChoice
        {
            get
            {
                try
                {
                    // Same parsing path as LastOrgChoice: a missing key is logged as an error and
                    // 0 is returned.
                    return int.Parse(GetValue("LastCounteragentChoice"));
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LastCounteragentChoice");
                }

                return 0;
            }
            set { SetValue("LastCounteragentChoice", value.ToString()); }
        }

        /// <summary>
        /// Последняя дата с которой загружаем документы из сбис
        /// </summary>
        public DateTime? SbisLoadDateBegin
        {
            get
            {
                try
                {
                    DateTime p;
                    // TryParseExact with the invariant culture accepts only a two-digit day, a
                    // two-digit month and a four-digit year separated by dots. Any other text,
                    // including the empty string from a missing key, returns false without
                    // throwing, so the property yields null. A parsed date has midnight as its
                    // time.
                    if (DateTime.TryParseExact(GetValue("SbisLoadDateBegin"), "dd.MM.yyyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out p))
                        return p;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя SbisLoadDateBegin");
                }
                return null;
            }
            // Null is stored as an empty string, which fails the exact parse, so null survives a
            // write and read. The dots in the format string are literal, so the current culture
            // does not change the separators. Only the date part is written.
            set { SetValue("SbisLoadDateBegin", value.HasValue ? value.Value.ToString("dd.MM.yyyy") : string.Empty); }
        }

        /// <summary>
        /// Последняя дата по которую загружаем документы из сбис
        /// </summary>
        public DateTime? SbisLoadDateEnd
        {
            get
            {
                try
                {
                    DateTime p;
                    // Uses the same format and null handling as SbisLoadDateBegin. The two keys
                    // are independent; nothing checks that this date is on or after the begin
                    // date.
                    if (DateTime.TryParseExact(GetValue("SbisLoadDateEnd"), "dd.MM.yyyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out p))
                        return p;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя SbisLoadDateEnd");
                }

                return null;
            }
            set { SetValue("SbisLoadDateEnd",value.HasValue ? value.Value.ToString("dd.MM.yyyy") : string.Empty); }
        }

        /// <summary>
        /// Дата статистики начала
        /// </summary>
        public DateTime StatDateBegin
        {
            get
            {
                try
                {
                    DateTime p;
                    // This property cannot be null, so a missing or unparseable value falls back
                    // to DateTime.Now. That fallback includes the current time of day, unlike a
                    // parsed value, which is at midnight.
                    if (DateTime.TryParseExact(GetValue("StatDateBegin"), "dd.MM.yyyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out p))
                        return p;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя StatDateBegin");
                }

                return DateTime.Now;
            }
            // Writes only the day, month and year, so any time part of the assigned value is lost.
            set { SetValue("StatDateBegin", value.ToString("dd.MM.yyyy")); }
        }

        /// <summary>
        /// дата статистики конца
        /// </summary>
        public DateTime StatDateEnd
        {
            get
            {
                try
                {
                    DateTime p;
                    // Same parsing and DateTime.Now fallback as StatDateBegin.
                    if (DateTime.TryParseExact(GetValue("StatDateEnd"), "dd.MM.yyyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out p))
                        return p;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя StatDateEnd");
                }
                return DateTime.Now;
            }
            set { SetValue("StatDateEnd", value.ToString("dd.MM.yyyy")); }
        }

        /// <summary>
        /// поставлен или нет классический признак зас том из последней загрузки документов в статистике
        /// </summary>
        public bool LoadOnlyFinishedDocs
        {
            get
            {
                try
                {
                    // Stored under the key "LoadOnlySuccessfulDocs", not the property name.
                    // Renaming that key would make previously saved values unreadable. Defaults to
                    // true.
                    var parameter = GetValue("LoadOnlySuccessfulDocs");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LoadOnlySuccessfulDocs ");
                }

                return true;
            }
            set { SetValue("LoadOnlySuccessfulDocs", value.ToString()); }
        }

        /// <summary>
        /// Последняя выбранная организация в поиске документов в разделе статистика
        /// </summary>
        public int LastOrgIdFinder
        {
            get
            {
                try
                {
                    // Missing or blank gives 0; a non-numeric value is logged and also gives 0.
                    var parameter = GetValue("LastOrgIdFinder");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LastOrgIdFinder ");
                }

                return 0;
            }
            set { SetValue("LastOrgIdFinder", value.ToString()); }
        }

        /// <summary>
        /// Последний поэтапный контрагент в поиске документов в емкости статистики
        /// </summary>
        public int LastCouterIdFinder
        {
            get
            {
                try
                {
                    // The key is spelled exactly as the property name, and existing files depend
                    // on that spelling.
                    var parameter = GetValue("LastCouterIdFinder");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LastCouterIdFinder ");
                }

                return 0;
            }
            set { SetValue("LastCouterIdFinder", value.ToString()); }
        }

        /// <summary>
        /// Фоновый агент должен помечать (фоновый глаз) документы, если обнаружит ошибки в полях идентфикаторов, дат и прочего. или игнорировать.
        /// </summary>
        public int BackgroundLag
        {
            get
            {
                try
                {
                    // An integer with a default of 10 when missing or unparseable.
                    var parameter = GetValue("BackgroundLag");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя BackgroundLag ");
                }

                return 10;
            }
            set { SetValue("BackgroundLag", value.ToString()); }
        }

        /// <summary>
        /// Запускать ли стартовый мастер
        /// </summary>
        public bool LaunchStartWizard
        {
            get
            {
                try
                {
                    // Defaults to true, so the wizard setting reads as on until "False" has been
                    // saved.
                    var parameter = GetValue("LaunchStartWizard");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LaunchStartWizard ");
                }

                return true;
            }
            set { SetValue("LaunchStartWizard", value.ToString()); }
        }

        /// <summary>
        /// Заполнять в форме сканирования данные (дату, контрагента) из выбранного элемента? по умолчанию да.
        /// </summary>
        public bool AutoFillScanData
        {
            get
            {
                try
                {
                    // Stored under "AutoFillData" rather than the property name. Defaults to true.
                    var parameter = GetValue("AutoFillData");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя AutoFillData ");
                }

                return true;
            }
            set { SetValue("AutoFillData", value.ToString()); }
        }

        /// <summary>
        /// Запомненный настройка - Это дерево по департаментам или по организациям
        /// </summary>
        public bool TreeDepartmentView
        {
            get
            {
                try
                {
                    // Defaults to true when nothing has been stored.
                    var parameter = GetValue("TreeDepartmentView");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя TreeDepartmentView ");
                }

                return true;
            }
            set { SetValue("TreeDepartmentView", value.ToString()); }
        }
        /// <summary>
        /// Путь для экспортов файлов
        /// </summary>
        public string FolderPath
        {
            get
            {
                try
                {
                    // Plain text path, empty until set.
                    return GetValue("FolderPath");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя FolderPath ");
                }

                return string.Empty;
            }
            set { SetValue("FolderPath", value.ToString()); }
        }
        /// <summary>
        /// Для подстановки в поле серийного номера сертификата в насройках ЭЦП.
        /// </summary>
        public string CertificateSerial
        {
            get
            {
                try
                {
                    // Returned verbatim. The serial text is not normalized here.
                    return GetValue("CertificateSerial");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя CertificateSerial ");
                }

                return string.Empty;
            }
            set { SetValue("CertificateSerial", value.ToString()); }
        }

        /// <summary>
        /// Пакетный или табличный режим отображения
        /// </summary>
        public bool TreePackageView
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("TreePackageView");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя TreePackageView ");
                }

                return false;
            }
            set { SetValue("TreePackageView", value.ToString()); }
        }

        /// <summary>
        /// флаг для того чтобы не показывать информационное сообщение при переходе в пакетный режим
        /// </summary>
        public bool NotViewInfoMessages
        {
            get
            {
                try
                {
                    // Defaults to false, so the message stays enabled until true is saved.
                    var parameter = GetValue("NotViewInfoMessages");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя NotViewInfoMessages ");
                }

                return false;
            }
            set { SetValue("NotViewInfoMessages", value.ToString()); }
        }

        /// <summary>
        /// Извлекать продвинутую информацию из документов. Может замедлить работу программы
        /// </summary>
        public bool ExtractDocumentInfo
        {
            get
            {
                try
                {
                    // Defaults to false when missing or unreadable.
                    var parameter = GetValue("ExtractDocumentInfo");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ExtractDocumentInfo ");
                }

                return false;
            }
            set { SetValue("ExtractDocumentInfo", value.ToString()); }
        }

        public bool ViewArchiveDoc
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("ViewArchiveDoc");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ViewArchiveDoc ");
                }

                return false;
            }
            set { SetValue("ViewArchiveDoc", value.ToString()); }
        }

        /// <summary>
        /// путь загрузки файлов
        /// </summary>
        public string DownloadFilesPath
        {
            get
            {
                try
                {
                    // Plain text path, empty when never saved.
                    return GetValue("DownloadFilesPath");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя DownloadFilesPath ");
                }

                return string.Empty;
            }
            set { SetValue("DownloadFilesPath", value.ToString()); }
        }
        /// <summary>
        /// Способ обновления (Если не настроен, устанавливается в Web
        /// </summary>
        public AppUpdateMode UpdateMode
        {
            get
            {
                try
                {
                    // Only an empty value is skipped. A whitespace-only value reaches
                    // Convert.ToInt32, throws, is logged, and gives Web. The cast does not check
                    // that the number names a defined AppUpdateMode member.
                    var updateModeValue = GetValue("UpdateMode");
                    if (!string.IsNullOrEmpty(updateModeValue))
                    {
                        return (AppUpdateMode)Convert.ToInt32(updateModeValue);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке получить способ обновления программы.");
                }

                return AppUpdateMode.Web;
            }
            // Stores the numeric value of the enum, unlike LoginMode, which stores the member
            // name. The getter therefore parses a number here.
            set { SetValue("UpdateMode", Convert.ToString((int)value)); }
        }
        /// <summary>
        /// Директория для локального обновления
        /// </summary>
        public string UpdateDir
        {
            get
            {
                try
                {
                    // A missing key already comes back from GetValue as an empty string, the same
                    // value returned at the end.
                    var updateModeValue = GetValue("UpdateDir");
                    if (!string.IsNullOrEmpty(updateModeValue))
                    {
                        return updateModeValue;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке получить директорию для поиска обновлений.");
                }

                return "";
            }
            // Passes the value through without calling ToString.
            set { SetValue("UpdateDir", value); }
        }

        /// <summary>
        /// путь для выгрузки коммерческих данных в формате json
        /// </summary>
        public string PumpFolderPath
        {
            get
            {
                try
                {
                    // Plain text path for the JSON export, empty until set.
                    return GetValue("PumpFolderPath");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя PumpFolderPath ");
                }

                return string.Empty;
            }
            set { SetValue("PumpFolderPath", value.ToString()); }
        }
        /// <summary>
        /// не показывать сообщение о неуникальности клиент ид
        /// </summary>
        public bool NotViewClientIdMessage
        {
            get
            {
                try
                {
                    // Defaults to true, so the message reads as suppressed until "False" is saved.
                    var parameter = GetValue("NotViewClientIdMessage");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя NotViewClientIdMessage ");
                }

                return true;
            }
            set { SetValue("NotViewClientIdMessage", value.ToString()); }
        }

        /// <summary>
        /// разрешено ли уничтожать документы из программы
        /// </summary>
        public bool CanRemoveEdoDoc
        {
            get
            {
                try
                {
                    // Defaults to false. Only an explicitly stored "True" makes this property
                    // return true.
                    var parameter = GetValue("CanRemoveEdoDoc");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя CanRemoveEdoDoc ");
                }

                return false;
            }
            set { SetValue("CanRemoveEdoDoc", value.ToString()); }
        }

        /// <summary>
        /// список папок для импорта из оффлайновых пакетов закачивания из фонового режима
        /// </summary>
        public string BackgroundPumperDirList
        {
            get
            {
                try
                {
                    // Stored under the key "PumperDirList" as one string. How the folders are
                    // separated is left to the code that builds and reads it.
                    return GetValue("PumperDirList");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя PumperDirList ");
                }

                return string.Empty;
            }
            set { SetValue("PumperDirList", value.ToString()); }
        }

        /// <summary>
        /// на папке Актуальные документы показывать документы у которых не пришло сообщение об аннулировании
        /// </summary>
        public bool NotRevoked
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("NotRevoked");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя NotRevoked ");
                }

                return false;
            }
            set { SetValue("NotRevoked", value.ToString()); }
        }

        public string ProgramWindowStartPosition
        {
            get
            {
                try
                {
                    // Kept as opaque text; its format is decided by the code that saves and
                    // restores the window position.
                    return GetValue("ProgramWindowStartPosition");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ProgramWindowStartPosition");

                }

                return string.Empty;
            }
            set { SetValue("ProgramWindowStartPosition", value.ToString()); }
        }

        /// <summary>
        /// Сохранить настройку колонок в главном окне
        /// </summary>
        public string MainViewColumnsVisibility
        {
            get
            {
                try
                {
                    // Stored under "MainViewColumns". The string is returned unchanged for the
                    // caller to interpret.
                    return GetValue("MainViewColumns");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя MainViewColumns ");
                }

                return string.Empty;
            }
            set { SetValue("MainViewColumns", value.ToString()); }
        }

        /// <summary>
        /// Сохранить настройку колонок в окне  навигатора по фонду
        /// </summary>
        public string FindFileViewColumns
        {
            get
            {
                try
                {
                    // Opaque text, empty until the column layout is first saved.
                    return GetValue("FindFileViewColumns");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя FindFileViewColumns ");
                }

                return string.Empty;
            }
            set { SetValue("FindFileViewColumns", value.ToString()); }
        }

        /// <summary>
        /// Обновлять или нет документы с более ранней датой
        /// </summary>
        public bool UpdateEarlyDoc
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("UpdateEarlyDoc");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя UpdateEarlyDoc ");
                }

                return false;
            }
            set { SetValue("UpdateEarlyDoc", value.ToString()); }
        }

        /// <summary>
        /// Количество дней лаг для определения устаревших документов
        /// </summary>
        public int EarlyDocDaysLag
        {
            get
            {
                try
                {
                    // Number of days, defaulting to 90 when missing or unparseable. A stored value
                    // is returned without range checks, so negative numbers pass through.
                    var parameter = GetValue("EarlyDocDaysLag");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя EarlyDocDaysLag ");
                }

                return 90;
            }
            set { SetValue("EarlyDocDaysLag", value.ToString()); }
        }

        /// <summary>
        /// Добавить ИНН к имени файлов при экспорте 
        /// </summary>
        public bool AddInnToName
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("AddInnToName");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя AddInnToName ");
                }

                return false;
            }
            set { SetValue("AddInnToName", value.ToString()); }
        }


        public string CryptoProArchApiUrl
        {
            get
            {
                try
                {
                    // Plain text stored under a key equal to the property name; empty until set.
                    return GetValue("CryptoProArchApiUrl");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Ошибка при чтении настройку пользователя CryptoProArchApiUrl.");
                }

                return string.Empty;
            }
            set { SetValue("CryptoProArchApiUrl", value.ToString()); }
        }

        public string Kias_Connect_String_Test
        {
            get
            {
                try
                {
                    // Kept separately from Kias_Connect_String_Work, so both strings can be stored
                    // at the same time.
                    return GetValue("Kias_Connect_String_Test");
                }
                catch (Exception ex)
                {

                    _logger.Error(ex, $"Ошибка при чтении настройку пользователя Kias_Connect_String_Test.");
                }

                return string.Empty;
            }
            set { SetValue("Kias_Connect_String_Test", value.ToString()); }
        }


        public string Kias_Connect_String_Work
        {
            get
            {
                try
                {
                    // Independent of the test string. Neither value is validated here.
                    return GetValue("Kias_Connect_String_Work");
                }
                catch (Exception ex)
                {

                    _logger.Error(ex, $"Ошибка при чтении настройку пользователя Kias_Connect_String_Work.");
                }

                return string.Empty;
            }
            set { SetValue("Kias_Connect_String_Work", value.ToString()); }
        }


        public bool Kias_Connect_Type_Test
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("Kias_Connect_Type_Test");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя Kias_Connect_Type_Test ");
                }

                return false;
            }
            set { SetValue("Kias_Connect_Type_Test", value.ToString()); }
        }

        public string CryptoProArchApiCertSerial
        {
            get
            {
                try
                {
                    // Plain text, empty until set.
                    return GetValue("CryptoProArchApiCertSerial");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Ошибка при чтении настройку пользователя CryptoProArchApiCertSerial.");
                }

                return string.Empty;
            }
            set { SetValue("CryptoProArchApiCertSerial", value.ToString()); }
        }

        /// <summary>
        /// Загружать ли при скачивании новых m4d файлы
        /// </summary>
        public bool LoadM4DFiles
        {
            get
            {
                try
                {
                    // Defaults to true.
                    var parameter = GetValue("LoadM4DFiles");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LoadM4DFiles ");
                }

                return true;
            }
            set { SetValue("LoadM4DFiles", value.ToString()); }
        }

        /// <summary>
        /// Признак нужно ли показывать колонку с файлами м4д
        /// </summary>
        public bool HideM4D
        {
            get
            {
                try
                {
                    // Defaults to false, so the column is shown unless true has been saved.
                    var parameter = GetValue("HideM4D");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя HideM4D");
                }

                return false;
            }
            set { SetValue("HideM4D", value.ToString()); }
        }

        public bool ShowLicenseInfo
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("ShowLicenseInfo");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ShowLicenseInfo");
                }

                return false;
            }
            set { SetValue("ShowLicenseInfo", value.ToString()); }
        }

        /// <summary>
        /// Признак обработки уже загруженных в базу документов
        /// </summary>
        public bool AllreadyLoadedInBase
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("AllreadyLoadedInBase");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя AllreadyLoadedInBase");
                }

                return false;
            }
            set { SetValue("AllreadyLoadedInBase", value.ToString()); }
        }

        /// <summary>
        /// Признак отображения на панели навигации ссылки на портфель
        /// </summary>
        public bool ViewPortfolioNode
        {
            get
            {
                try
                {
                    // Defaults to true.
                    var parameter = GetValue("ViewPortfolioNode");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ViewPortfolioNode");
                }

                return true;
            }
            set { SetValue("ViewPortfolioNode", value.ToString()); }
        }

        /// <summary>
        /// Не обрабатывать документы перешедшие в архив
        /// </summary>
        public bool checkBoxViewArchiveRemoveMenu
        {
            get
            {
                try
                {
                    // The key keeps the property's exact name, including its lowercase start.
                    // Defaults to false.
                    var parameter = GetValue("checkBoxViewArchiveRemoveMenu");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя checkBoxViewArchiveRemoveMenu");
                }

                return false;
            }
            set { SetValue("checkBoxViewArchiveRemoveMenu", value.ToString()); }
        }

        /// <summary>
        /// Могут ли уходить вместо чн нул файлов мд
        /// </summary>
        public bool UseM4DBySend
        {
            get
            {
                try
                {
                    // Defaults to true.
                    var parameter = GetValue("UseM4DBySend");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя UseM4DBySend");
                }

                return true;
            }
            set { SetValue("UseM4DBySend", value.ToString()); }
        }
        /// <summary>
        ///     Сохранить настройку ширины колонок в главном окне
        /// </summary>
        public string MainViewColumnsWidth
        {
            get
            {
                try
                {
                    // Opaque width data, returned unchanged.
                    return GetValue("MainViewColumnsWidth");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Ошибка при чтении настройки пользователя MainViewColumnsWidth.");
                }

                return string.Empty;
            }
            set { SetValue("MainViewColumnsWidth", value.ToString()); }
        }
        /// <summary>
        ///     Сохранить настройку ширины колонок в окне  навигатора по фонду 
        /// </summary>
        public string FileFundViewColumnsWidth
        {
            get
            {
                try
                {
                    // Opaque width data, empty until first saved.
                    return GetValue("FileFundViewColumnsWidth");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Ошибка при чтении настройки пользователя FileFundViewColumnsWidth.");
                }

                return string.Empty;
            }
            set { SetValue("FileFundViewColumnsWidth", value.ToString()); }
        }


        /// <summary>
        ///     Дата последней проверки бекапа в днях
        /// </summary>
        public DateTime BackupDbLastCheckDate
        {
            get
            {
                try
                {
                    DateTime backupTime;
                    // DateTime.TryParse uses the current culture, matching the culture-dependent
                    // text written by the setter. A missing value, or text written under another
                    // culture that no longer parses, gives default(DateTime), which is
                    // DateTime.MinValue and earlier than any real check date.
                    return DateTime.TryParse(GetValue("BackupDbLastCheckDate"), out backupTime)
                        ? backupTime
                        : default(DateTime);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Ошибка при чтении настройки пользователя BackupDbLastCheckDate.");
                }

                return default(DateTime);
            }
            // Writes with DateTime.ToString(), so the time of day is kept, unlike the properties
            // that use the dd.MM.yyyy format.
            set { SetValue("BackupDbLastCheckDate", value.ToString()); }
        }

        /// <summary>
        ///     Интервал проверки бекапа в днях
        /// </summary>
        public int DbBackupTimespan
        {
            get
            {
                try
                {
                    // Number of days, defaulting to 90.
                    var parameter = GetValue("DbBackupTimespan");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя DbBackupTimespan ");
                }
                return 90;
            }
            set { SetValue("DbBackupTimespan", value.ToString()); }
        }
        /// <summary>
        ///     Фоновый агент должен помечать (фоновый глаз) документы интервалом инвентаризации||ОСС (сколько дней назад считать "просроченными")
        /// </summary>
        public int ToEnrichInterval
        {
            get
            {
                try
                {
                    // Defaults to 10 when missing or unparseable.
                    var parameter = GetValue("ToEnrichInterval");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ToEnrichInterval ");
                }

                return 10;
            }
            set { SetValue("ToEnrichInterval", value.ToString()); }
        }
        /// <summary>
        /// флаг для того чтобы не загружать отказы в подписании
        /// </summary>
        public bool LoadRecipientSignatureRequestRejected
        {
            get
            {
                try
                {
                    // Reads and writes the key "NotLoadRecipientSignatureRequestRejected" and
                    // returns the parsed flag unchanged. Defaults to true.
                    var parameter = GetValue("NotLoadRecipientSignatureRequestRejected");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя NotLoadRecipientSignatureRequestRejected ");
                }

                return true;
            }
            set { SetValue("NotLoadRecipientSignatureRequestRejected", value.ToString()); }
        }

        /// <summary>
        /// Последнее сообщение о необходимости сделать бекап базы измениетей
        /// </summary>
        public bool LastBackupMessage
        {
            get
            {
                try
                {
                    // Defaults to true.
                    var parameter = GetValue("LastBackupMessage");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя LastBackupMessage ");
                }

                return true;
            }
            set { SetValue("LastBackupMessage", value.ToString()); }
        }

        /// <summary>
        /// Установлены настройки пользователя?
        /// </summary>
        /// <returns></returns>
        public static bool IsAppSetting()
        {
            // True once any appSettings key exists, whichever property wrote it. Entries in the
            // custom sections are not counted.
            return Configuration.AppSettings.Settings.Count != 0;
        }

        /// <summary>
        /// Логин для паролю для входа в Такском
        /// </summary>
        public string TaxComPrevLogin
        {
            // No try block is needed because GetValue does not throw. A missing key gives an empty
            // string.
            get { return GetValue(tcl); }
            set { SetValue(tcl, value.ToString()); }
        }

        /// <summary>
        /// Адрес службы по работе с тенью для Такском
        /// </summary>
        public string TaxComWebApiUrl
        {
            // Plain text returned as stored, empty until set.
            get { return GetValue(tcWeb); }
            set { SetValue(tcWeb, value.ToString()); }
        }

        /// <summary>
        /// Ид провайдера для Такском
        /// </summary>
        public string TaxComVendorId
        {
            // Plain text, empty until set.
            get { return GetValue(tcVendor); }
            set { SetValue(tcVendor, value.ToString()); }
        }

        /// <summary>
        /// Ид клиента для Такском
        /// </summary>
        public string TaxComClientId
        {
            // Plain text, empty until set.
            get { return GetValue(tcClient); }
            set { SetValue(tcClient, value.ToString()); }
        }

        /// <summary>
        /// Подключаться ли по сертификату к такскому
        /// </summary>
        public bool TaxComConnectByCert
        {
            get 
            {
                // bool.TryParse accepts "True" or "False" in any case. On failure it leaves cbc
                // false, so a missing or unreadable value gives false, and nothing is logged.
                var cbc = false;
                bool.TryParse(GetValue(tcCBC), out cbc);
                return cbc;
            }
            set { SetValue(tcCBC, value.ToString()); }
        }

        /// <summary>
        /// SAFE-145
        /// Путь для установки сертификата для Такском
        /// </summary>
        public string TaxComCertPath
        {
            // Plain path text, empty until set.
            get { return GetValue(tcCP); }
            set { SetValue(tcCP, value.ToString()); }
        }

        /// <summary>
        /// SAFE-409
        /// Последний путь для скачивания документов
        /// </summary>
        public string BRDefDownloadFolder
        {
            // Remembers the last download folder as text, empty until set.
            get { return GetValue(brDF); }
            set { SetValue(brDF, value.ToString()); }
        }

        /// <summary>
        /// Список типов документов диадока
        /// </summary>
        public string ListDiadocTypes
        {
            get
            {
                try
                {
                    // One opaque string; how the types are separated is decided by the code that
                    // saves and reads it.
                    return GetValue("ListDiadocTypes");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при чтении настройки пользователя ListDiadocTypes.");
                }

                return string.Empty;
            }
            set { SetValue("ListDiadocTypes", value.ToString()); }
        }

        /// <summary>
        /// Список типов документов сбис
        /// </summary>
        public string ListSbisTypes
        {
            get
            {
                try
                {
                    // Stored separately from ListDiadocTypes, with the same empty default.
                    return GetValue("ListSbisTypes");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при чтении настройки пользователя ListSbisTypes.");
                }

                return string.Empty;
            }
            set { SetValue("ListSbisTypes", value.ToString()); }
        }

        /// <summary>
        /// Увеличение для синхронизации с диадоком в фоновом режиме
        /// </summary>
        public int BackgroundShiftFinish
        {
            get
            {
                try
                {
                    // Defaults to 10 when missing or unparseable.
                    var parameter = GetValue("BackgroundShiftFinish");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя BackgroundShiftFinish ");
                }

                return 10;
            }
            set { SetValue("BackgroundShiftFinish", value.ToString()); }
        }

        /// <summary>
        /// Увеличение для синхронизации с диадоком в фоновом режиме
        /// </summary>
        public int BackgroundShiftStart
        {
            get
            {
                try
                {
                    // Reads and writes the key "BackgroundShitStart", whose spelling differs from
                    // the property name. Existing files depend on that spelling. Defaults to 10.
                    var parameter = GetValue("BackgroundShitStart");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя BackgroundShitStart ");
                }

                return 10;
            }
            set { SetValue("BackgroundShitStart", value.ToString()); }
        }

        /// <summary>
        /// Последняя дата с которой загружаем документы из диадока
        /// </summary>
        public DateTime? DiadocLoadBeginDate
        {
            get
            {
                try
                {
                    DateTime p;
                    // Uses the same dd.MM.yyyy invariant-culture parse and null default as the
                    // Sbis load dates.
                    if (DateTime.TryParseExact(GetValue("DiadocLoadBeginDate"), "dd.MM.yyyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out p))
                        return p;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя DiadocLoadBeginDate");
                }

                return null;
            }
            set { SetValue("DiadocLoadBeginDate", value.HasValue ? value.Value.ToString("dd.MM.yyyy") : string.Empty); }
        }

        /// <summary>
        /// Последняя дата по которую загружаем документы из диадока
        /// </summary>
        public DateTime? DiadocLoadEndDate
        {
            get
            {
                try
                {
                    DateTime p;
                    // Independent of DiadocLoadBeginDate; no ordering between the two dates is
                    // enforced.
                    if (DateTime.TryParseExact(GetValue("DiadocLoadEndDate"), "dd.MM.yyyy",
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out p))
                        return p;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя DiadocLoadEndDate");
                }

                return null;
            }
            set { SetValue("DiadocLoadEndDate", value.HasValue ? value.Value.ToString("dd.MM.yyyy") : string.Empty); }
        }

        /// <summary>
        /// Предлагать автоматическое добавление в альбом
        /// </summary>
        public bool AskAddToNomenc
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("AskAddToNomenc");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя AskAddToNomenc ");
                }

                return false;
            }
            set { SetValue("AskAddToNomenc", value.ToString()); }
        }

        /// <summary>
        /// Максиммальное количество строк в гриде
        /// </summary>
        public int MaxRowsCountInGrid
        {
            get
            {
                try
                {
                    // Defaults to 10000 rows. A stored value is returned without an upper or lower
                    // bound.
                    var parameter = GetValue("MaxRowsCountInGrid");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToInt32(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя MaxRowsCountInGrid ");
                }

                return 10000;
            }
            set { SetValue("MaxRowsCountInGrid", value.ToString()); }
        }

        /// <summary>
        ///     Предлагать автоматическое добавление в альбом -флаг(не показыватьбольше)
        /// </summary>
        /// <returns></returns>
        public bool AskAddToNomencMessage
        {
            get
            {
                try
                {
                    // Defaults to true.
                    var parameter = GetValue("AskAddToNomencMessage");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя AskAddToNomencMessage ");
                }

                return true;
            }
            set { SetValue("AskAddToNomencMessage", value.ToString()); }
        }

        /// <summary>
        ///     Путь для папок в навигационном окне
        /// </summary>
        public string FindFileJsonPath
        {
            get
            {
                try
                {
                    // A key that was never saved comes back from GetValue as an empty string, not
                    // as a folder path.
                    return GetValue("FindFileJsonPath");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Ошибка при чтении настройки пользователя FindFileJsonPath.");
                }

                return Constants.DefaultFolderPath;
            }
            set { SetValue("FindFileJsonPath", value.ToString()); }
        }


        /// <summary>
        /// Заменить дату документа на текущую для документов вида Прочее
        /// </summary>
        public bool SetNonformalDocDate
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("SetNonformalDocDate");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя SetNonformalDocDate ");
                }

                return false;
            }
            set { SetValue("SetNonformalDocDate", value.ToString()); }
        }


        /// <summary>
        ///     Показывать документы типа Вид в видимом
        /// </summary>
        public bool ExternView
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("ExternView");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя ExternView ");
                }

                return false;
            }
            set { SetValue("ExternView", value.ToString()); }
        }

        /// <summary>
        ///     Показывать документы типа Кияс в видимом
        /// </summary>
        public bool KiasView
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("KiasView");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя KiasView ");
                }

                return false;
            }
            set { SetValue("KiasView", value.ToString()); }
        }

        /// <summary>
        ///     Распределять документы КИАС автоматически
        /// </summary>
        public bool KiasDisribAuto
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("KiasDisribAuto");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя KiasDisribAuto ");
                }

                return false;
            }
            set { SetValue("KiasDisribAuto", value.ToString()); }
        }

        /// <summary>
        ///     Наибольший размер загружаемого файла, Мб (по умолчанию 10)
        /// </summary>
        public decimal FileMaxSize
        {
            get
            {
                try
                {
                    // Convert.ToDecimal uses the current culture, as does the setter's
                    // decimal.ToString. For example, 12.5 under a comma-decimal culture is stored
                    // as "12,5" and parsed back the same way. Text written under a different
                    // culture may fail, in which case the error is logged and 10 is returned.
                    var parameter = GetValue("FileMaxSize");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToDecimal(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя FileMaxSize ");
                }

                return 10;
            }
            set { SetValue("FileMaxSize", value.ToString()); }
        }

        /// <summary>
        ///     Показывать документы типа ЦентрБанк в видимом
        /// </summary>
        public bool CentralBankView
        {
            get
            {
                try
                {
                    // Defaults to false.
                    var parameter = GetValue("CentralBankView");
                    if (!string.IsNullOrWhiteSpace(parameter))
                        return Convert.ToBoolean(parameter);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Ошибка при попытке применить настройку пользователя CentralBankView ");
                }

                return false;
            }
            set { SetValue("CentralBankView", value.ToString()); }
        }

        /// <summary>
        /// Устанавливает список чек бокосов диадок
        /// </summary>
        /// <param name="key"></param>
        /// <param name="profileValue"></param>
        /// <param name="value"></param>
        public static void SetDiadocOrgCheckValue(string key, ProfileValueEnum profileValue, bool value)
        {
            // Any failure, including a bad cast of an existing section, is swallowed silently, and
            // nothing is saved.
            try
            {
                // Cast to DiadocOrgCheckRowsSection. If a section of another type is registered
                // under this name, the cast throws into the catch block.
                var section = (DiadocOrgCheckRowsSection)Configuration.Sections["DiadocOrgCheckRowsSection"];
                if (section == null)
                {
                    // After Add, the section is read back through the indexer, so the code works
                    // on the instance the Configuration owns and will save.
                    Configuration.Sections.Add("DiadocOrgCheckRowsSection", new DiadocOrgCheckRowsSection());
                    section = (DiadocOrgCheckRowsSection)Configuration.Sections["DiadocOrgCheckRowsSection"];
                }

                var founded = false;
                // Linear search for the first item whose OrganizationId equals key exactly.
                for (var i = 0; i < section.DiadocOrgCheckValueItems.Count; i++)
                {
                    if (section.DiadocOrgCheckValueItems[i].OrganizationId != key) continue;
                    // Only ProfileValueEnum.IsChecked changes a stored item. For any other profile
                    // value the item still counts as found, so no duplicate is added, but nothing
                    // changes.
                    if (profileValue == ProfileValueEnum.IsChecked)
                        section.DiadocOrgCheckValueItems[i].IsChecked = value;
                    founded = true;
                    break;
                }

                if (!founded)
                {
                    // A new organization is always added. When profileValue is not IsChecked,
                    // IsChecked keeps its default value.
                    var item = new DiadocOrgCheckValue
                    {
                        OrganizationId = key,
                    };
                    if (profileValue == ProfileValueEnum.IsChecked)
                        item.IsChecked = value;
                    section.DiadocOrgCheckValueItems.Add(item);
                }
                // Save() without a mode uses the default save mode, not the Full mode used by
                // SetValue.
                Configuration.Save();
            }
            catch (Exception)
            {
                // Тут произойдёт ошибка при выходе без отображения ошибки
            }
        }

        /// <summary>
        /// Получить из настроек признак включен ли чекбокс диадок в интерфейсе выбора фонда
        /// </summary>
        /// <param name="key">идентификатор</param>
        /// <returns>защищённый ли (чекбокс включен?)</returns>
        public static bool GetDiadocOrgCheckValue(string key)
        {
            var result = false;
            try
            {
                // A missing section means no organization has been stored yet, so false is
                // returned.
                var section = (DiadocOrgCheckRowsSection)Configuration.Sections["DiadocOrgCheckRowsSection"];
                if (section == null)
                    return result;
                // The first matching entry decides the result. A missing key or any exception
                // leaves the result false.
                for (var i = 0; i < section.DiadocOrgCheckValueItems.Count; i++)
                {
                    if (section.DiadocOrgCheckValueItems[i].OrganizationId != key) continue;

                    result = section.DiadocOrgCheckValueItems[i].IsChecked;
                    break;
                }
            }
            catch (Exception)
            {
                // Тут произойдёт ошибка при выходе без отображения ошибки
            }
            return result;
        }

        /// <summary>
        /// Получить из настроек список признаков включения чекбоксов диадок
        /// </summary>
        public static DiadocOrgCheckList GetDiadocOrgCheckList()
        {
            // Starts as an empty list, so a missing section or a read error gives an empty or
            // partial list, never null.
            var list = new DiadocOrgCheckList();
            try
            {
                var section = (DiadocOrgCheckRowsSection)Configuration.Sections["DiadocOrgCheckRowsSection"];
                if (section == null)
                    return list;
                foreach (DiadocOrgCheckValue item in section.DiadocOrgCheckValueItems)
                {
                    // Each entry is copied into a new DiadocDockCheck, so changes the caller makes
                    // do not alter the configuration.
                    var row = new DiadocDockCheck
                    {
                        OrganizationId = item.OrganizationId,
                        IsChecked = item.IsChecked
                    };
                    list.Add(row);
                }
            }
            catch (Exception)
            {
                // Тут произойдёт ошибка при выходе без отображения ошибки
            }

            return list;
        }

        /// <summary>
        /// Записывает в настройки признак что конфигурация диадока включена в интерфейсе выбора фонда
        /// </summary>
        /// <param name="list">Список признаков идентификаторов включен конфигурация или нет</param>
        public static void SetDiadocOrgCheckList(DiadocOrgCheckList list)
        {
            try
            {
                // Replaces the stored section with the given list instead of merging into it.
                var section = (DiadocOrgCheckRowsSection)Configuration.Sections["DiadocOrgCheckRowsSection"];
                if (section == null)
                {
                    Configuration.Sections.Add("DiadocOrgCheckRowsSection", new DiadocOrgCheckRowsSection());
                    section = (DiadocOrgCheckRowsSection)Configuration.Sections["DiadocOrgCheckRowsSection"];
                }
                else
                {
                    // Existing entries are cleared first, then the list is written in its own
                    // order. Duplicate OrganizationIds in the list are stored as they are.
                    section.DiadocOrgCheckValueItems.Clear();
                }

                // A null list throws here, after Clear has already run. The catch block then skips
                // Save, so the file keeps its old content while the in-memory section is empty.
                for (var i = 0; i < list.Count; i++)
                {
                    var item = new DiadocOrgCheckValue
                    {
                        OrganizationId = list[i].OrganizationId,
                        IsChecked = list[i].IsChecked
                    };
                    section.DiadocOrgCheckValueItems.Add(item);
                }
                Configuration.Save();
            }
            catch (Exception ex)
            {
                // The exception is caught and not reported; the method returns normally.
                var message = ex.Message;
            }
        }

        public static void SetFileExclusionValue(string key)
        {
            try
            {
                // Gets or creates the exclusion section in the same way as the organization
                // checkbox section.
                var section = (FileExclusionSection)Configuration.Sections["FileExclusionSection"];
                if (section == null)
                {
                    Configuration.Sections.Add("FileExclusionSection", new FileExclusionSection());
                    section = (FileExclusionSection)Configuration.Sections["FileExclusionSection"];
                }

                var founded = false;
                for (var i = 0; i < section.FileExclusionValueItems.Count; i++)
                {
                    // Matching uses exact, case-sensitive string comparison, so ".PDF" and ".pdf"
                    // are separate entries. A match is reassigned the same value, so the net
                    // effect is to add the key once if it is absent.
                    if (section.FileExclusionValueItems[i].FileExclusion != key) continue;
                    section.FileExclusionValueItems[i].FileExclusion = key;
                    founded = true;
                    break;
                }

                if (!founded)
                {
                    var item = new FileExclusionValue
                    {
                        FileExclusion = key,                        
                    };
                    section.FileExclusionValueItems.Add(item);
                }
                // The file is saved even when the key was already present.
                Configuration.Save();
            }
            catch (Exception)
            {
                // Тут произойдёт ошибка при выходе без отображения ошибки
            }
        }

        /// <summary>
        /// Получить из настроек признак зашифрованный ли файл с указанным расширением
        /// </summary>
        /// <param name="key">расширение файла</param>
        /// <returns>зашифрованный ли?</returns>
        public static bool GetFileExclusionValue(string key)
        {
            var result = false;
            try
            {
                var section = (FileExclusionSection)Configuration.Sections["FileExclusionSection"];
                if (section == null)
                    return result;
                for (var i = 0; i < section.FileExclusionValueItems.Count; i++)
                {
                }
            }
            catch (Exception)
            {
                // Тут произойдёт ошибка при выходе без отображения ошибки
            }
            return result;
        }

        /// <summary>
        /// Получить из настроек список исключений файлов
        /// </summary>
        public static FileExclusionList GetFileExclusionList()
        {
            // Each stored exclusion is copied into a new FileExclusion object.
            var list = new FileExclusionList();
            try
            {
                var section = (FileExclusionSection)Configuration.Sections["FileExclusionSection"];
                if (section == null)
                    return list;
                foreach (FileExclusionValue item in section.FileExclusionValueItems)
                {
                    var row = new FileExclusion
                    {
                        FileExclusionProp = item.FileExclusion
                    };
                    list.Add(row);
                }
            }
            catch (Exception)
            {
                // Unlike GetDiadocOrgCheckList, an error here returns null rather than a partial
                // list, so callers must handle null.
                list = null;
            }

            return list;
        }

        /// <summary>
        /// Записывает в настройки список исключений файлов
        /// </summary>
        /// <param name="list">Список исключений файлов</param>
        public static void SetFileExclusionList(FileExclusionList list)
        {
            try
            {
                // Replaces the whole exclusion list, with the same clear-then-add order as
                // SetDiadocOrgCheckList.
                var section = (FileExclusionSection)Configuration.Sections["FileExclusionSection"];
                if (section == null)
                {
                    Configuration.Sections.Add("FileExclusionSection", new FileExclusionSection());
                    section = (FileExclusionSection)Configuration.Sections["FileExclusionSection"];
                }
                else
                {
                    // Clearing first means entries not in the new list are removed from the file.
                    section.FileExclusionValueItems.Clear();
                }

                for (var i = 0; i < list.Count; i++)
                {
                    var item = new FileExclusionValue
                    {
                        FileExclusion = list[i].FileExclusionProp
                    };
                    section.FileExclusionValueItems.Add(item);
                }
                Configuration.Save();
            }
            catch (Exception ex )
            {
                // The exception is caught and not reported; nothing is saved.
                var message = ex.Message;
            }
        }

    }
}
