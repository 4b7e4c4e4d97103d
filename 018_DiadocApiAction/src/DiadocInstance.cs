/*
 * Keeps one shared DiadocInstance, created on first read of CurrentApi, that logs in to the Diadoc
 * API with either an X509 certificate or a login and password. The main InitApi overloads first
 * find the API client id, either from organization profiles or licenses matching the certificate's
 * INN or from the current profile. The extra overloads take the client id as an argument. Each
 * attempt replaces Api and sets AuthToken (which raises ConnectionChange), ConnectStatus and
 * ConnectionBy. The main overloads also save the login method and the certificate serial or login
 * in LocalSettings, and AutoInitDiadoc reads these back to reconnect. The certificate from the
 * last successful certificate login is kept for signing and for reading subject fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Diadoc.Api;
using Diadoc.Api.Cryptography;
using Diadoc.Api.Http;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using RalleRo.Data.Factories.License;
using System.Net;
using NLog;
using Autofac;
using System.Security.Cryptography.X509Certificates;


namespace DiadocApiAction
{
    /// <summary>
    /// Представляет экземпляр DiadocApi и API Диадок также идентификатор клиента авторизован для работы с диадок в данной сессии
    /// </summary>
    /// 
    /// <seealso cref="DiadocApi"/>
    public class DiadocInstance
    {
        

        /// <summary>
        /// Путь к серверу Диадок API
        /// </summary>
        /// 
        private const string DefaultApiUrl = "https://diadoc-api.kontur.ru";
        /// <summary>
        /// Логгер RalleRo
        /// </summary>
        ///
        ///<seealso cref="NLog"/>
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Ключ к Клиенту Диадок API
        /// </summary>
        public static string CurrentClientId;
            
        

        /// <summary>
        /// Экземпляр для криптографирования
        /// </summary>
        /// 
        /// <seealso cref="Diadoc.Api.Cryptography.ICrypt"/>
        /// <seealso cref="Diadoc.Api.Cryptography.WinApiCrypt"/>
        /// 
        public WinApiCrypt Crypt = new WinApiCrypt();
        /// <summary>
        /// Экземпляр для работы с API Диадок
        /// </summary>
        /// 
        /// <seealso cref="DiadocApi"/>
        /// 
        public DiadocApi Api;
        private QuasaNex.Interface.IRalleRoLicense sdl;
        private const string DefaultLogin = "логин";
        private const string DefaultPassword = "пароль";
        /// <summary>
        /// Public so callers can compare ConnectStatus against it; every InitApi overload stores it
        /// whenever no token was obtained.
        /// </summary>
        public const string NotAuthInDiadoc = "Вы не авторизованы в Диадок";
        /// <summary>
        /// Backing field for CurrentApi. It is filled on the first read and then returned on every
        /// later read.
        /// </summary>
        private static DiadocInstance instance;
        /// <summary>
        /// Дополнительный метод авторизации в Диадоке по сертификату
        /// </summary>
        public bool InitApi(X509Certificate2 cert, string currentClientId)
        {
            // ret starts true and each failure clears it, so the result is true only when the
            // client id is non-empty, Authenticate did not throw and the token is non-empty.
            var ret = true;
            // CurrentClientId is static, so even an empty id overwrites the value shared with
            // every other instance before the check below.
            CurrentClientId = currentClientId;

            if (string.IsNullOrEmpty(CurrentClientId))
            {
                return false;
            }

            // Api is replaced before authentication, so a failed attempt still leaves this new,
            // unauthenticated Api in place.
            Api = new DiadocApi (CurrentClientId, DefaultApiUrl, Crypt);
            if (Api == null) ret = false;

            try
            {
                // Authenticates with the certificate exported as public-certificate bytes.
                // Certificate is stored only if Authenticate returns, so later signing uses the
                // last certificate that logged in.
                AuthToken = Api.Authenticate(ReadCertContent(cert));
                Certificate = cert;
                IsValidClientId = true;
            }
            catch (Exception e)
            {
                AuthToken = null;
                // An invalid client id is told apart from other failures only by matching this
                // text in the server's error message.
                if (e.Message.Contains("AdditionalMessage=Invalid API client id"))
                {
                    MessageBox.Show("Используемый ключ Диадок API не прошел проверки в системе Диадок.\nОбратитесь к поставщику ключа.\nДополнительная информация в отчете о выполнении программы.", "Не валидный ключ Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(e.Message, "Ошибка подключения к Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // In this overload IsValidClientId becomes false for any exception, not only for a
                // rejected client id as in the other overloads.
                IsValidClientId = false;

                _logger.Error(e, "Ошибка инициализации в системе Диадок");
                ret = false;
            }
            // Covers both the null set in the catch block and an empty token returned by the
            // server.
            if (string.IsNullOrEmpty(AuthToken))
            {
                ConnectStatus = NotAuthInDiadoc;
                ret = false;
            }
            else
            {
                // Reads the subject's SN attribute, the same one GetCertificateUser returns as
                // SurName, and puts it in the status text next to the certificate's simple name
                // and expiry.
                var serialNumber = X509CertHelper.GetSubjectProp(cert, "SN");
                ConnectStatus = "Вы авторизованы в Диадок по сертификату. " + cert.GetNameInfo(X509NameType.SimpleName, false) + "(владелец " + serialNumber + ", действителен до " + cert.NotAfter.ToShortDateString() + ")";
            }

            // Reset to None first so that a failed attempt does not keep the method of an earlier
            // successful login.
            ConnectionBy = ConnectionMethod.None;
            if (ret) ConnectionBy = ConnectionMethod.ByCertificate;
            return ret;
        }

        /// <summary>
        /// Дополнительный метод авторизации в Диадоке по логину и паролю
        /// </summary>
        public bool InitApi(string login, string password, string currentClientId)
        {
            var ret = true;
            CurrentClientId = currentClientId;

            if (string.IsNullOrEmpty(CurrentClientId))
            {
                return false;
            }

            Api = new DiadocApi(CurrentClientId, DefaultApiUrl, Crypt);

            if (Api == null) ret = false;

            try
            {
                AuthToken = Api.Authenticate(login, password);
                IsValidClientId = true;
            }
            catch (Exception e)
            {
                AuthToken = null;
                // Here a generic failure shows no dialog. It is only logged and leaves
                // IsValidClientId unchanged.
                if (e.Message.Contains("AdditionalMessage=Invalid API client id"))
                {
                    MessageBox.Show("Используемый ключ Диадок API не прошел проверки в системе Диадок.\nОбратитесь к поставщику ключа.", "Не валидный ключ Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsValidClientId = false;
                }
                _logger.Error(e, "Ошибка инициализации в системе Диадок");
                ret = false;
            }
            if (string.IsNullOrEmpty(AuthToken))
            {
                ConnectStatus = NotAuthInDiadoc;
                ret = false;
            }
            else
            {
                ConnectStatus = "Вы авторизованы в Диадок по логину и паролю. (логин: " + login + ")";
            }

            ConnectionBy = ConnectionMethod.None;
            if (ret) ConnectionBy = ConnectionMethod.ByLogin;
            return ret;
        }

        private string authToken;

        /// <summary>
        /// The setter raises ConnectionChange on every assignment, including the null set on
        /// failure. InitApi assigns the token before ConnectStatus and ConnectionBy, so handlers
        /// still see the previous values of those two.
        /// </summary>
        public string AuthToken
        {
            get { return authToken; }
            set
            {
                authToken = value;
                ConnectionChange?.Invoke(this, new EventArgs());
            }
        }

        public string AuthTokenCert { get; set; }
        public string AuthTokenLogin { get; set; }
        public ConnectionMethod ConnectionBy;
        /// <summary>
        /// Ссылается на то действителен ли API ключ для подключения к Диадоку
        /// </summary>
        public static bool IsValidClientId { get; set; }
        /// <summary>
        /// Возвращает текущее состояние авторизованности подключения к Диадоку
        /// </summary>
        public string ConnectStatus { get; set; }
        /// <summary>
        /// Возвращает является ли текущий экземпляр в статусе начального состояния
        /// </summary>
        /// 
        /// <seealso cref="DiadocInstance"/>
        public bool IsInitial { get; set; }

        /// <summary>
        /// Set only after a successful certificate login. ReadCertContent(), GetSigningContent,
        /// GetCurrentCertInn and GetCertificateUser all read it.
        /// </summary>
        private X509Certificate2 Certificate { get; set; }

        public event EventHandler<EventArgs> ConnectionChange;


        /// <summary>
        /// Replays the saved login method. "1" looks up the certificate by its stored serial and
        /// logs in silently. "2" opens DiadocInitForm with the saved login and no password, unless
        /// certOnly is set. Any other value, or a certificate that is not found, does nothing. The
        /// result is not returned; callers see it through ConnectStatus or ConnectionChange.
        /// </summary>
        public void AutoInitDiadoc(bool certOnly = false)
        {
            var diadocInitType = LocalSettings.GetValue("DiadocInitType");
            if(diadocInitType == "1")
            {
                var cert = CertificateUtils.GetSertificateBySerial(LocalSettings.GetValue("CertificateSerial"));
                if (cert != null)
                {
                    InitApi(cert);
                }
            }
            else if (diadocInitType == "2" && !certOnly)
            {
                var diadocLogin = LocalSettings.GetValue("DiadocLogin");
                if (diadocLogin != null)
                {
                    var sellInput = new DiadocInitForm(diadocLogin, null);
                    sellInput.ShowDialog();
                }
            }
        }

        public static DiadocInstance CurrentApi
        {
            get
            {
                if (instance == null)
                {
                    instance = new DiadocInstance();
                }
                return instance;
            }
        }

        /// <summary>
        /// Основной метод авторизации в Диадоке по сертификату
        /// </summary>
        public bool InitApi(X509Certificate2 cert)
        {
            var ret = true;
            // Cleared first so that a failed lookup leaves the shared client id null rather than
            // an earlier key.
            CurrentClientId = null;
                var certificateData = new X509CertificateData(cert);

                var certinn = certificateData.GetSertificateSubjectInn();
                // The client id is looked up from the INN in the certificate subject and may show
                // message boxes on the way.
                CurrentClientId = GetClientIdByCert(certinn);

            if (string.IsNullOrEmpty(CurrentClientId))
            {
                return false;
            }

            // Process-wide assignment: it replaces, rather than adds to, the protocols used by
            // every later ServicePointManager connection in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            var httpClient = new Diadoc.Api.Http.HttpClient(DefaultApiUrl);

                // Only this overload builds its own HttpClient with the system proxy turned on.
                // The other overloads use the DiadocApi constructor that takes the URL.
                httpClient.UseSystemProxy = true;
            var diadocApi = new DiadocHttpApi(CurrentClientId, httpClient, Crypt);

            Api = new DiadocApi(diadocApi);

            if (Api == null) ret = false;

            try
            {
                AuthToken = Api.Authenticate(ReadCertContent(cert));
                Certificate = cert;
                IsValidClientId = true;
            }
            catch (Exception e)
            {
                AuthToken = null;
                if (e.Message.Contains("AdditionalMessage=Invalid API client id"))
                {
                    MessageBox.Show("Используемый ключ Диадок API не прошел проверки в системе Диадок.\nОбратитесь к поставщику ключа.", "Не валидный ключ Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsValidClientId = false;
                }
                _logger.Error(e, "Ошибка инициализации в системе Диадок");
                ret = false;
            }
            if (string.IsNullOrEmpty(AuthToken))
            {
                ConnectStatus = NotAuthInDiadoc;
                ret = false;
            }
            else
            {
                var serialNumber = X509CertHelper.GetSubjectProp(cert, "SN");
                ConnectStatus = "Вы авторизованы в Диадок по сертификату. " + cert.GetNameInfo(X509NameType.SimpleName, false) + "(владелец " + serialNumber + ", действителен до " + cert.NotAfter.ToShortDateString() + ")";
            }

            // Saved only on success. AutoInitDiadoc later reads these values and finds the
            // certificate again by this serial.
            if (ret)
            {
                LocalSettings.SetValue("CertificateSerial", cert.SerialNumber);
                LocalSettings.SetValue("DiadocInitType", "1");
            }

            ConnectionBy = ConnectionMethod.None;
            if (ret) ConnectionBy = ConnectionMethod.ByCertificate;
            return ret;
        }

        /// <summary>
        /// Looks in three places in order. First a direct key lookup by INN. Then the first profile
        /// with that INN whose key is non-empty. Then licenses whose INN is the certificate INN or
        /// any of the matched profiles' INNs. Returns null after a warning when nothing has a key.
        /// </summary>
        private static string GetClientIdByCert(string certInn)
        {
            string retAPI = null;

            List<ProfileSubject> profileList = null;
            ClientIdSource source = ClientIdSource.None;

            var profile = ServiceLocator.Container.Resolve<IRalleRoProfiles>();
            retAPI = profile.GetDiadocKeyByInn(certInn);
            if (string.IsNullOrEmpty(retAPI))
            {
                profileList = profile.GetProfileListByInn(certInn).ToList();
                retAPI = profileList.FirstOrDefault(f => { return !string.IsNullOrEmpty(f.DiadocApiKey); })?.DiadocApiKey;
            }

            if (string.IsNullOrEmpty(retAPI))
            {
                var profInn = new string[] { certInn };
                // profileList is null only when the first lookup found a key, and then this branch
                // is not entered, so the list is always filled here.
                profInn = profInn.Concat(profileList.Select(s => s.Inn).ToArray()).ToArray();

                var mess = "Не найдены организации в установках которых указан ИНН " + certInn + " из сертификата физ. лица, или в них не внесен ключ доступа к Диадок API.";

                var licenseEnum = Licensing.GetAccessibleLicenses(null).Where(w => { return profInn.Contains(w.Inn); });
                if (licenseEnum == null || licenseEnum.Count() == 0)
                {
                    MessageBox.Show(mess + "\nНе найдена действующая лицензия для сертификата ЭЦП с ИНН " + certInn + ".", "Неудача при получении ключа Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }

                // Sorted by ascending ValidToDate. If license A expires before license B and both
                // have keys, A's key is used, and licenses without a key are skipped.
                foreach (var l in licenseEnum.OrderBy(o => o.ValidToDate))
                {
                    retAPI = l?.DiadocApiKey;
                    if (!string.IsNullOrEmpty(retAPI)) break;
                }

                if (string.IsNullOrEmpty(retAPI))
                {
                    MessageBox.Show(mess + "\nНе найден ключ доступа к Диадок API в лицензии с ИНН " + certInn + ".", "Неудача при получении ключа Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
                source = ClientIdSource.License;
            }
            else
            {
                source = ClientIdSource.Profile;
            }
            // source is always set by this point, so only the NotViewClientIdMessage setting
            // decides whether the informational box appears.
            if (source != ClientIdSource.None && !LocalSettings.Instance.NotViewClientIdMessage)
            {
                var mess = "Ключ доступа к Диадок API извлечен из ";
                switch (source)
                {
                    case ClientIdSource.License:
                        mess += "лицензии с ИНН " + certInn;
                        break;
                    case ClientIdSource.Profile:
                        mess += "установок организации с ИНН " + certInn;
                        break;
                }
                mess += ".";
                MessageBox.Show(mess, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return retAPI;
        }

        private void Xxx_ApiError(object sender, ApiCommand.ApiErrorEventArgs e)
        {
            MessageBox.Show(e.Display);
        }

        /// <summary>
        /// Основной метод авторизации в Диадоке по логину и паролю
        /// </summary>
        public bool InitApi(string login, string password)
        {
            var ret = true;
            CurrentClientId = null;
            
            // The login overloads do not use any certificate. The key comes from the current
            // profile or its licenses.
            CurrentClientId = GetClientIdByProfile();

            if (string.IsNullOrEmpty(CurrentClientId))
            {
                return false;
            }

            Api = new DiadocApi(CurrentClientId, DefaultApiUrl, Crypt);

            if (Api == null) ret = false;

            try
            {
                AuthToken = Api.Authenticate(login, password);
                IsValidClientId = true;
            }
            catch (Exception e)
            {
                AuthToken = null;
                if (e.Message.Contains("AdditionalMessage=Invalid API client id"))
                {
                    MessageBox.Show("Используемый ключ Диадок API не прошел проверки в системе Диадок.\nОбратитесь к поставщику ключа.", "Не валидный ключ Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IsValidClientId = false;
                }
                _logger.Error(e, "Ошибка инициализации в системе Диадок");
                ret = false;
            }
            if (string.IsNullOrEmpty(AuthToken))
            {
                ConnectStatus = NotAuthInDiadoc;
                ret = false;
            }
            else
            {
                ConnectStatus = "Вы авторизованы в Диадок по логину и паролю. (логин: " + login + ")";
            }

            // Only the login is saved, never the password, which is why AutoInitDiadoc has to open
            // a form to log in by login.
            if (ret)
            {
                LocalSettings.SetValue("DiadocLogin", login);
                LocalSettings.SetValue("DiadocInitType", "2");
            }
            ConnectionBy = ConnectionMethod.None;
            if (ret) ConnectionBy = ConnectionMethod.ByLogin;
            return ret;
        }

        /// <summary>
        /// Returns the current profile's own key if it has one. Otherwise it uses the key of the
        /// license with the latest ValidToDate for the profile's INN, which is the opposite order
        /// from the certificate lookup. It warns when neither yields a key.
        /// </summary>
        private static string GetClientIdByProfile()
        {
            
            string retAPI = null;
            var profiles = ServiceLocator.Container.Resolve<IRalleRoProfiles>();
            var currentProfile = profiles.GetCurrentProfile();
            // Where is lazy, so the lambda reads currentProfile.Inn only when enumerated below,
            // after the null check.
            var licEnum = RalleRo.Data.Factories.License.Licensing.GetAccessibleLicenses(null).Where(w => { return w.Inn == currentProfile.Inn; });
            ClientIdSource source = ClientIdSource.None;
            if (currentProfile == null)
            {
                MessageBox.Show( "Не найдены организации в программе.", "Организации в программе", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            else if (!string.IsNullOrEmpty(currentProfile.DiadocApiKey))
            {
                source = ClientIdSource.Profile;
                // Returns at once, so the informational message below appears only for a key taken
                // from a license.
                return currentProfile.DiadocApiKey;
            }
            else if (licEnum != null)
            { 
                // Picks the first license whose ValidToDate equals the maximum. With an empty
                // sequence the predicate never runs and profLic is null.
                var profLic = licEnum.FirstOrDefault(f => { return f.ValidToDate == licEnum.Max(m => { return m.ValidToDate; }); });
                retAPI = profLic?.DiadocApiKey;
            }
            // When the newest license has no key, or there are no licenses, this falls back to the
            // profile key. If that is also empty it warns and returns an empty result, so InitApi
            // returns false.
            if (string.IsNullOrEmpty(retAPI))
            {
                retAPI = currentProfile.DiadocApiKey;
                if (string.IsNullOrEmpty(retAPI))
                {
                    MessageBox.Show("Не найден ключ Диадок API для организации с ИНН " + currentProfile.Inn + ".\nНеобходимо ввести сведения о ключе API организации в программе или установить действующую лицензию, которая содержит предоставленный ключ.", "Не найден ключ Диадок API", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                source = ClientIdSource.License;
            }
            if (source != ClientIdSource.None && !LocalSettings.Instance.NotViewClientIdMessage)
            {
                var mess = "Ключ доступа к Диадок API извлечен из ";
                switch (source)
                {
                    case ClientIdSource.License:
                        mess += "лицензии с ИНН " + currentProfile.Inn;
                        break;
                    case ClientIdSource.Profile:
                        mess += "установок организации с ИНН {certinn}";
                        break;
                }
                mess += ".";
                MessageBox.Show(mess, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

            return retAPI;
        }

        /// <summary>
        /// A null certificate yields an empty array instead of an exception. Export with
        /// X509ContentType.Cert writes the public certificate without the private key.
        /// </summary>
        public byte[] ReadCertContent(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                return new byte[0];
            }
            return certificate.Export(X509ContentType.Cert);
        }

        /// <summary>
        /// Same as the overload above, but for the certificate stored by the last successful
        /// certificate login.
        /// </summary>
        public byte[] ReadCertContent()
        {
            if (Certificate == null)
            {
                return new byte[0];
            }
            return Certificate.Export(X509ContentType.Cert);
        }

        /// <summary>
        /// Signs with a fresh WinApiCrypt and the stored certificate. Before any certificate login
        /// an empty certificate array is passed.
        /// </summary>
        public byte[] GetSigningContent(byte[] content)
        {

            var crypt = new WinApiCrypt();
            var signedContent = crypt.Sign(content, ReadCertContent(Certificate));
            return signedContent;

        }

        public static void CheckDiadocApiKey()
        {

        }

        /// <summary>
        /// Any exception while reading the stored certificate's INN is logged, and string.Empty is
        /// returned.
        /// </summary>
        public string GetCurrentCertInn()
        {
            string certInn = string.Empty;
            try
            {
                var certificateData = new X509CertificateData(Certificate);

                certInn = certificateData.GetSertificateSubjectInn();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Проблема с ИНН выбранного сертификата");
            }
            return certInn;
        }

        /// <summary>
        /// Reads the G, SN and T subject attributes of the stored certificate. The tuple's declared
        /// names apply, so callers see FirstName, SurName and Title rather than Item1 to Item3.
        /// </summary>
        public (string FirstName, string SurName, string Title) GetCertificateUser()
        {
            return (Item1: X509CertHelper.GetSubjectProp(Certificate, "G"), Item2: X509CertHelper.GetSubjectProp(Certificate, "SN"), Item3: X509CertHelper.GetSubjectProp(Certificate, "T"));
        }
    }
}
