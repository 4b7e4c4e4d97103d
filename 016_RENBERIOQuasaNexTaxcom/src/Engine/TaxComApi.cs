/*
 * Wraps the document exchange server's HTTP API. It logs in either with a login and password or
 * with a certificate, keeps the returned token, and sends list and document requests that carry
 * it. Each public request first calls LoggedIn, which reuses the token for up to maxSeconds and
 * logs in again after that. Every response body is buffered into _respStream by setResponceStream,
 * and callers read it afterwards from ResponceStream, so an instance holds only the latest body.
 */
using NLog;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Items.TaxCom;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Text;
namespace RENBERIO.QuasaNex.Taxcom.Engine {
    /// <summary>
    /// Класс обеспечивает поддержку  протокола HTTP 1.1 при взаимодействии с сервером СОП
    /// </summary>
    public class TaxComApi {
        protected readonly Settings settings;
        private Stream _respStream;
        /// <summary>
        /// Sent as the Assistant-Key header on every RQ request. An empty value means not logged
        /// in.
        /// </summary>
        private string token;
        /// <summary>
        /// Token lifetime in seconds, counted from dateTimeLogin: a token 299 seconds old is
        /// reused, while one 300 seconds old triggers a new login.
        /// </summary>
        private const int maxSeconds = 300;
        private DateTime? dateTimeLogin;


        public TaxComApi(Settings settings) {
            // Starts as Stream.Null, so reading ResponceStream before any successful response
            // gives an empty stream rather than null.
            _respStream = Stream.Null;
            this.settings = settings;
        }

        /// <summary>
        /// Inbound requests send only the date. Any other direction adds direction=outgoing,
        /// because the inner condition is false in that branch. If login fails, nothing is sent and
        /// ResponceStream keeps its previous value.
        /// </summary>
        public void GetMessageList(TaxComDirection direction, string date) {
            if (LoggedIn()) {
                var cmd = (TaxComDirection.tcdIn == direction) ? string.Format("{0}GetMessageList?date={1}", settings.WebServerURL, date) :
                                                     string.Format("{0}GetMessageList?date={1}&direction={2}", settings.WebServerURL, date, (TaxComDirection.tcdIn == direction) ? "ingoing" : "outgoing");
                setResponceStream(RQ(cmd));
            }
        }
        public void GetMessage(string docIdentifiersInternalId) {
            if (LoggedIn()) {
                var cmd = string.Format("{0}GetMessage\\{1}", settings.WebServerURL, docIdentifiersInternalId);
                setResponceStream(RQ(cmd));
            }
        }

        public TaxComApi() {
        }

        public System.IO.Stream ResponceStream {
            get { return _respStream; }
        }

        /// <summary>
        /// Only a 200 response replaces the stream; any other status keeps the previous one. The body
        /// is buffered and the response closed, which frees its connection for the next request.
        /// </summary>
        private void setResponceStream(HttpWebRequest rq) {

            try {
                // GetResponse raises error statuses as WebException. The catch below closes that
                // response, sets the stream to null and rethrows.
                using (HttpWebResponse rp = (HttpWebResponse)rq.GetResponse())
                if (HttpStatusCode.OK == rp.StatusCode) {
                    _respStream = new MemoryStream();
                    rp.GetResponseStream().CopyTo(_respStream);
                    _respStream.Position = 0;
                }
            } catch (WebException ex) {
                ex.Response?.Close();
                _respStream = null;
                throw ex;
            }
        }

        /// <summary>
        /// Sends the client id with the login and password URL-escaped, treating null as empty, and
        /// takes the whole response body as the token. An empty body leaves the client logged out.
        /// </summary>
        private bool login() {
            token = string.Empty;
            var cmdLogin = string.Format("{0}Login?edxClientId={1}&login={2}&password={3}", settings.WebServerURL, settings.ClientID, Uri.EscapeDataString(settings.Login ?? string.Empty), Uri.EscapeDataString(settings.Password ?? string.Empty));
            setResponceStream(createRQ(cmdLogin, "GET", "application/x-www-form-urlencoded"));
            StreamReader sr = new StreamReader(_respStream);
            token = sr.ReadToEnd();
            return TokenAssigned();
        }

        /// <summary>
        /// Records the login time only on success; needLogin measures the token's age from it.
        /// </summary>
        private bool TokenAssigned() {
            if (!string.IsNullOrEmpty(token)) {
                dateTimeLogin = DateTime.Now;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Posts the public part of the certificate whose serial number is the settings.CertPath
        /// value. The server answers with a CMS enveloped token that is decrypted locally. Returns
        /// false without sending a request when no valid certificate is found.
        /// </summary>
        public bool certlogin() {
            byte[] cbLogin = null;
            token = string.Empty;
            var cmdLogin = string.Format("{0}CertificateLogin ", settings.WebServerURL);
            var cert = getCertificateBySerial(settings.CertPath);
            if (cert == null) return false;
            cbLogin = cert.Export(X509ContentType.Cert); // Serializing public key certificate.
            var rq = createRQ(cmdLogin, "POST", "application/x-x509-ca-cert");
            using (var dataStream = rq.GetRequestStream()) {
                dataStream.Write(cbLogin, 0, cbLogin.Length);
                if (rq.ContentLength == 0)
                    rq.ContentLength = cbLogin.Length;
            }
            setResponceStream(rq);
            var sr = new MemoryStream();
            // The response is copied once more so its length can be checked. An empty body leaves
            // the token empty and the result false.
            _respStream.CopyTo(sr);
            sr.Position = 0;
            if (sr.Length > 0) {
                token = DecriptToken(sr);
            }
            return TokenAssigned();
        }
        /// <summary>
        /// Searches the current user's personal store for certificates with this serial that pass
        /// validation and are valid at the current time, and returns the first match. Lookup errors
        /// are logged and give null.
        /// </summary>
        public static X509Certificate2 getCertificateBySerial(string serial) {
            X509Certificate2 cert = null;
            X509Store myStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            myStore.Open(OpenFlags.OpenExistingOnly);
            try {
                X509Certificate2Collection fcollection = myStore.Certificates.Find(X509FindType.FindBySerialNumber, serial, true);
                fcollection = fcollection.Find(X509FindType.FindByTimeValid, DateTime.Now, true);
                if (fcollection != null && fcollection.Count > 0) {
                    cert = fcollection[0];
                }
            } catch (Exception ex) {
                LogManager.GetCurrentClassLogger().Error(ex, "Ошибка при получении сертификата с серийным номером " + serial);
                return null;
            }
            return cert;
        }
        private bool LoggedIn() {
            if (!needLogin()) return true;
            if (!settings.LoadByCert)
                return login();
            else
                return certlogin();
        }
        /// <summary>
        /// A login is needed when there is no token, or when the token is at least maxSeconds old.
        /// </summary>
        private bool needLogin() {
            if (!string.IsNullOrEmpty(token)) {
                if (dateTimeLogin != null)
                    return (DateTime.Now - (DateTime)dateTimeLogin).TotalSeconds >= maxSeconds;
                return false;
            }
            return true;
        }
        private string DecriptToken(Stream str) {
            byte[] nonce = new byte[str.Length];
            str.Read(nonce, 0, nonce.Length);
            return DecodeMessage(nonce);
        }
        /// <summary>
        /// Decrypts with the first recipient entry, which needs the matching private key to be
        /// accessible, and reads the content as ASCII.
        /// </summary>
        public static string DecodeMessage(byte[] message) {
            var cms = new EnvelopedCms();
            cms.Decode(message);
            cms.Decrypt(cms.RecipientInfos[0]);
            return Encoding.ASCII.GetString(cms.ContentInfo.Content);
        }
        /// <summary>
        /// Every request carries VendorID in the Integrator-Id header, and RQ adds the token on top
        /// of that.
        /// </summary>
        private HttpWebRequest createRQ(string cmd, string method = "GET", string contentType = "application/x-www-form-urlencoded") {
            HttpWebRequest retVal = (HttpWebRequest)WebRequest.Create(cmd);
            retVal.Headers.Add("Integrator-Id", settings.VendorID);
            retVal.ContentType = contentType;
            retVal.Method = method;
            return retVal;
        }
        private HttpWebRequest RQ(string cmd) {
            var retVal = createRQ(cmd);
            retVal.Headers.Add("Assistant-Key", token);
            return retVal;
        }
    }
}
