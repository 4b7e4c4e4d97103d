/*
 * Sends synchronous HTTP GET requests to a web service and returns the response body as bytes or
 * as a stream. Each request URL is settings.WebServerURL with a relative path appended, sent
 * through one HttpClient that is created on first use and carries a Basic authorization header
 * built from the login and password. Failures are written to NLog instead of being thrown:
 * non-success statuses log the code, reason and a truncated body, and an AggregateException from
 * blocking on a task is unwrapped and sorted into timeout, network or other. Callers create an
 * instance through createEngine, make their requests and dispose it, which disposes the client if
 * one was built.
 */
using NLog;
using QuasaNex.Domain.Items.HttpExchange;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    public class Engine : IDisposable
    {
        /// <summary>
        /// Supplies Login, Password and WebServerURL; read when the client is first built and on
        /// every request.
        /// </summary>
        private readonly Settings settings;
        private readonly Logger _logger;

        /// <summary>
        /// Reglament calls this once per request and wraps the result in a using block, so each
        /// request gets its own Engine and client.
        /// </summary>
        public static Engine createEngine( Settings settings)
        {
            return new Engine( settings);
        }

        protected Engine( Settings settings)
        {                     
            // The client stays null until the httpClient property is first read, so building an
            // Engine does no network or credential work.
            _httpClient = null;
            this.settings = settings;
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        private HttpClient _httpClient;
        private void assignHttpClient()
        {
            // Builds the credential pair as "login:password" and encodes its UTF-8 bytes as
            // Base64; for example Login "a" and Password "b" give "a:b", which encodes to "YTpi".
            string credents = settings.Login + ":" + settings.Password;
            string auth = Convert.ToBase64String(Encoding.UTF8.GetBytes(credents));
            _httpClient = new HttpClient();
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", auth);
        }

        public HttpClient httpClient
        {
            get
            {
                // Built once per Engine on first read; every later request reuses the same client
                // and its authorization header.
                if (_httpClient == null)
                    assignHttpClient();
                return _httpClient;
            }
        }

        protected void logException(string text, Exception e)
        {
            _logger.Error(e, text);
        }

        private void logHttpError(string url, HttpResponseMessage response, string body)
        {
            // The body is logged only when it is non-empty and is cut to 1000 characters by
            // truncateForLog.
            _logger.Error("Сервер вернул ошибку {0} ({1}) при запросе {2}.{3}",
                (int)response.StatusCode,
                response.ReasonPhrase,
                url,
                string.IsNullOrEmpty(body) ? string.Empty : " Тело ответа: " + truncateForLog(body));
        }

        private static string truncateForLog(string s, int maxLen = 1000)
        {
            // Null, empty or short strings come back unchanged; a 1500-character body keeps its
            // first 1000 characters plus the cut marker.
            if (string.IsNullOrEmpty(s) || s.Length <= maxLen)
                return s;
            return s.Substring(0, maxLen) + "...(обрезано)";
        }

        /// <summary>
        /// Загрузить документы по параметрам
        /// </summary>
        /// <param name="filter">фильтр</param>
        public byte[] getByteContentMessages(Dictionary<string, string> filter)
        {
            var cmd = "messages";
            // Only entries with a non-empty value reach the query, joined verbatim as key=value
            // with "&"; {A:"1", B:"", C:"x"} gives "?A=1&C=x", and with no non-empty value no "?"
            // is added at all.
            var msgFilter = filter != null && filter.Where(w => !string.IsNullOrEmpty(w.Value)).Any()
                ? "?" + string.Join("&", filter.Where(w => !string.IsNullOrEmpty(w.Value)).Select(kv => string.Format("{0}={1}", kv.Key, kv.Value)))
                : string.Empty;

            return getByteContent(cmd + msgFilter);
        }

        /// <summary>
        /// Получить контент по адресу
        /// </summary>
        public byte[] getByteContent(string theFunct)
        {
            // Starts as an empty array so that every failure path returns an empty array rather
            // than null.
            byte[] result = Enumerable.Empty<byte>().ToArray();

            // The base URL and path are concatenated directly, so the base must already carry the
            // separator the path needs.
            var url = settings.WebServerURL + theFunct;

            try
            {
                // Blocking on .Result wraps any failure of the request in an AggregateException,
                // which is the only exception type caught below.
                HttpResponseMessage response = httpClient.GetAsync(url).Result;

                if (response != null && response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsByteArrayAsync().Result;
                    // A success status with an empty body is logged as a warning but is still
                    // returned as an empty array, which callers treat as "no content".
                    if (result == null || result.Length == 0)
                    {
                        _logger.Warn("Сервер вернул код {0}, но тело ответа пустое. Запрос: {1}",
                            (int)response.StatusCode, url);
                        result = Enumerable.Empty<byte>().ToArray();
                    }
                }
                else if (response != null)
                {
                    // 4xx / 5xx — логируем код, ReasonPhrase, тело ответа
                    string body = null;
                    // Reading the body is only for the log; if it fails the error is swallowed so
                    // that the HTTP status is still logged.
                    try { body = response.Content?.ReadAsStringAsync().Result; }
                    catch { /* тело недоступно */ }
                    logHttpError(url, response, body);
                }
                else
                {
                    _logger.Error("Не удалось получить ответ от сервера (response == null). Запрос: {0}", url);
                }
            }
            catch (AggregateException ex)
            {
                // The first inner exception is classified; TaskCanceledException derives from
                // OperationCanceledException, so both tests route to the timeout message.
                var inner = ex.InnerException ?? ex;
                if (inner is TaskCanceledException || inner is OperationCanceledException)
                    logException("Таймаут при обращении к серверу. Запрос: " + url, inner);
                else if (inner is HttpRequestException)
                    logException("Ошибка сети/TLS при обращении к серверу (сервер недоступен, проблема с сертификатом и т.п.). Запрос: " + url, inner);
                else
                    logException("Непредвиденная ошибка при обращении к серверу. Запрос: " + url, inner);
            }

            return result;
        }

        /// <summary>
        /// Получить
        /// </summary>
        public Stream getStreamContent(string theFunct)
        {
            // Stays null on every failure path, so callers must check for null before reading.
            Stream result = null;
            var url = settings.WebServerURL + theFunct;

            try
            {
                HttpResponseMessage response = httpClient.GetAsync(url).Result;

                if (response != null && response.IsSuccessStatusCode)
                {
                    result = response.Content.ReadAsStreamAsync().Result;
                }
                else if (response != null)
                {
                    string body = null;
                    try { body = response.Content?.ReadAsStringAsync().Result; }
                    catch { /* тело недоступно */ }
                    logHttpError(url, response, body);
                }
                else
                {
                    _logger.Error("Не удалось получить ответ от сервера (response == null). Запрос: {0}", url);
                }
            }
            catch (AggregateException ex)
            {
                var inner = ex.InnerException ?? ex;
                if (inner is TaskCanceledException || inner is OperationCanceledException)
                    logException("Таймаут при обращении к серверу. Запрос: " + url, inner);
                else if (inner is HttpRequestException)
                    logException("Ошибка сети/TLS при обращении к серверу. Запрос: " + url, inner);
                else
                    logException("Непредвиденная ошибка при обращении к серверу. Запрос: " + url, inner);
            }

            return result;
        }

        /// <summary>
        /// Does nothing if no request was made, because the client is only created on first use.
        /// </summary>
        public void Dispose()
        {
            if (_httpClient != null)
                _httpClient.Dispose();
        }
    }
}
