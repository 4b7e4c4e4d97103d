/*
 * Wraps authenticated HTTP GET calls to a web server whose base address comes from Settings. It
 * returns either the whole response body as bytes or the response stream. One HttpClient is built
 * lazily on the first read of the httpClient property, with a Basic authorization header, and is
 * reused for every later request until Dispose. Both fetch methods block on the async calls. They
 * log non-success status codes, missing responses, timeouts and network failures to NLog, and
 * return an empty or null result instead of throwing, so callers must check what they get back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using QuasaNex.Domain.Items.HttpExchange;
using NLog;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    public class Engine: IDisposable
    {
        readonly Settings settings;
        private readonly Logger _logger;
        /// <summary>
        /// Stays null until httpClient is first read, so Dispose releases it only if a request was
        /// ever made.
        /// </summary>
        private HttpClient _httpClient = null;
        /// <summary>
        /// Factory in place of the protected constructor; each call yields an independent engine
        /// with its own client.
        /// </summary>
        public static Engine createEngine(Settings settings) { return new Engine(settings); }

        protected Engine(Settings settings) : base() {
            this.settings = settings;
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        private void assignHttpClient()
        {
            // Credentials are joined as login:password and encoded as UTF-8 and then Base64, e.g.
            // login a and password b give a:b and the header value Basic YTpi.
            var authInfo = settings.Login + ":" + settings.Password;
            var encodedInfo = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(authInfo));
            _httpClient = new HttpClient();
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", encodedInfo);
        }

        /// <summary>
        /// свойство HttpClient
        /// </summary>
        public HttpClient httpClient {
            get {
                // Because creation is lazy, the credentials are read from settings only once, when
                // the first request is made.
                if (_httpClient == null) {
                    assignHttpClient();
                }
                return _httpClient;
            }
        }

        protected void logException(string text, Exception e)
        {
            _logger.Error(e, text);
        }

        private void logHttpError(string url, HttpResponseMessage response, string body)
        {
            _logger.Error("Сервер вернул ошибку {0} ({1}) при запросе {2}.{3}",
                (int)response.StatusCode,
                response.ReasonPhrase,
                url,
                string.IsNullOrEmpty(body) ? string.Empty : " Тело ответа: " + truncateForLog(body));
        }

        /// <summary>
        /// Bodies longer than maxLen characters are cut, e.g. a 1500-character body keeps its first
        /// 1000 characters followed by the truncation marker; null or empty input comes back
        /// unchanged.
        /// </summary>
        private static string truncateForLog(string s, int maxLen = 1000)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return s.Length <= maxLen ? s : s.Substring(0, maxLen) + "...(обрезано)";
        }
        public byte[] getByteContentMessages(Dictionary<string, string> filter)
        {
            const string cMess = "messages";
            string strFilter;
            // Only pairs with non-empty values become query parameters, joined by & in the
            // dictionary's enumeration order, e.g. MinDateTime=X with an empty MaxDateTime gives
            // messages?MinDateTime=X, and a null or all-empty filter requests plain messages.
            if (filter != null && filter.Where(w => !string.IsNullOrEmpty(w.Value)).Any())
            {
                strFilter = "?" + string.Join("&",
                    filter.Where(w => !string.IsNullOrEmpty(w.Value)).Select(kv => string.Format("{0}={1}", kv.Key, kv.Value)));
            }
            else
            {
                strFilter = string.Empty;
            }
            return getByteContent(cMess + strFilter);
        }
        public byte[] getByteContent(string theFunct)
        {
            // Starts as an empty array so that every failure path returns a zero-length array
            // rather than null.
            byte[] result = Enumerable.Empty<byte>().ToArray();
            // The function path is appended directly to WebServerURL, so the base address has to
            // end where the relative path can follow it.
            string url = settings.WebServerURL + theFunct;
            try {
                // Blocking on Result wraps any task failure in an AggregateException, which the
                // catch below unwraps.
                HttpResponseMessage response = httpClient.GetAsync(url).Result;
                if (response != null && response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsByteArrayAsync().Result;
                    if (result == null || result.Length == 0) {
                        _logger.Warn("Сервер вернул код {0}, но тело ответа пустое. Запрос: {1}",
                            (int)response.StatusCode, url);
                        result = Enumerable.Empty<byte>().ToArray();
                    }
                }
                else if (response != null) {
                    string body = null;
                    // Reading the error body is best effort, so a failure here cannot prevent the
                    // status code from being logged.
                    try { body = response.Content?.ReadAsStringAsync().Result; }
                    catch { /* ignore */ }
                    logHttpError(url, response, body);
                }
                else {
                    _logger.Error("Не удалось получить ответ от сервера (response == null). Запрос: {0}", url);
                }
            }
            catch (AggregateException ae) {
                // The inner exception carries the real cause: an HttpClient timeout surfaces as
                // TaskCanceledException, and network or TLS problems as HttpRequestException.
                var ex = ae.InnerException ?? ae;
                if (ex is TaskCanceledException || ex is OperationCanceledException) {
                    logException("Таймаут при обращении к серверу. Запрос: " + url, ex);
                } else if (ex is HttpRequestException) {
                    logException("Ошибка сети/TLS при обращении к серверу (сервер недоступен, проблема с сертификатом и т.п.). Запрос: " + url, ex);
                } else {
                    logException("Непредвиденная ошибка при обращении к серверу. Запрос: " + url, ex);
                }
            }
            return result;
        }

        public Stream getStreamContent(string theFunct) {
            // Stays null on every failure path, so callers detect failure by a null stream rather
            // than an exception.
            Stream result = null;
            string url = settings.WebServerURL + theFunct;
            try {
                HttpResponseMessage response = httpClient.GetAsync(url).Result;
                if (response != null && response.IsSuccessStatusCode)
                {
                    // The stream is returned unread, and the caller consumes and closes it.
                    result = response.Content.ReadAsStreamAsync().Result;
                }
                else if (response != null) {
                    string body = null;
                    try { body = response.Content?.ReadAsStringAsync().Result; }
                    catch { /* ignore */ }
                    logHttpError(url, response, body);
                }
                else {
                    _logger.Error("Не удалось получить ответ от сервера (response == null). Запрос: {0}", url);
                }
            }
            catch (AggregateException ae) {
                var ex = ae.InnerException ?? ae;
                if (ex is TaskCanceledException || ex is OperationCanceledException) {
                    logException("Таймаут при обращении к серверу. Запрос: " + url, ex);
                } else if (ex is HttpRequestException) {
                    logException("Ошибка сети/TLS при обращении к серверу. Запрос: " + url, ex);
                } else {
                    logException("Непредвиденная ошибка при обращении к серверу. Запрос: " + url, ex);
                }
            }
            return result;
        }

        public void Dispose() {
            // Disposing the client also closes its pooled connections.
            if (_httpClient != null) {
                _httpClient.Dispose();
            }
        }
    }
}
