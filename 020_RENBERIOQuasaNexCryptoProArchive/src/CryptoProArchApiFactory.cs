/*
 * Wraps the archive service's HTTP API for the desktop client. ReadyForAuth picks the client
 * certificate and base address from LocalSettings and must run first, because every request method
 * builds its HttpClient from the Cert and Url it sets. Each request method then builds a fresh
 * certificate-bearing client, calls one path under Url, parses the JSON reply and maps it into
 * domain items. Replies carry errorCode and errorDescription next to data. None of the request
 * methods lets an exception out: failures are logged and returned as the second tuple element,
 * which stays empty on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using DocHistoryItem = RENBERIO.QuasaNex.Domain.Items.CryptoProArchive.DocHistoryItem;

namespace RENBERIO.QuasaNex.CryptoProArchive
{
    /// <summary>
    /// фабрика по работе с API КриптоПро Архив
    /// </summary>
    public class CryptoProArchApiFactory
    {
        /// <summary>
        /// Set by ReadyForAuth; request paths such as /user/current are appended by plain
        /// concatenation, so a trailing slash here would produce a double slash.
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Client certificate that every client from BuildHttpClient presents during the TLS
        /// handshake; it stays null until ReadyForAuth finds one.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 Cert { get; set; }
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Готовность к аутентификации
        /// </summary>
        /// <returns></returns>
        public bool ReadyForAuth()
        {
            // A stored serial pins a specific certificate; without one, any GOST certificate found
            // is taken.
            if (string.IsNullOrEmpty(LocalSettings.Instance.CryptoProArchApiCertSerial))
            {
                // When no GOST certificate is found, Cert is not cleared and keeps whatever value
                // it already held.
                var cert = X509CertHelper.GetGostCertificate();
                if (cert != null)
                    Cert = cert;
            }
            else
                Cert = X509CertHelper.GetValidSertificateBySerial(LocalSettings.Instance.CryptoProArchApiCertSerial);
            // Writing the serial back makes the next call take the serial branch; with no
            // certificate it is reset to empty, which sends the next call back to the GOST lookup.
            LocalSettings.Instance.CryptoProArchApiCertSerial = Cert == null ? string.Empty : Cert.SerialNumber;
            // A stored address wins; otherwise the built-in default is used and then persisted
            // together with Url.
            var url = string.IsNullOrEmpty(LocalSettings.Instance.CryptoProArchApiUrl)
                ? "https://archive.cryptopro.ru:32764/api"
                : LocalSettings.Instance.CryptoProArchApiUrl;
            Url = LocalSettings.Instance.CryptoProArchApiUrl = url;
            // url is never empty after the default substitution, so the result in practice hinges
            // on Cert alone; for example, a stored serial with no matching valid certificate gives
            // a null Cert and false.
            if (string.IsNullOrEmpty(Url) || Cert == null)
                return false;
            return true;
        }

        /// <summary>
        /// Создает HTTP-клиент c сертификатом
        /// </summary>
        /// <returns>экземпляр HttpClient</returns>
        protected HttpClient BuildHttpClient()
        {
            try
            {
                // Requests go through the system proxy, which is given the credentials of the
                // current Windows security context.
                var sys = WebRequest.GetSystemWebProxy();
                sys.Credentials = CredentialCache.DefaultCredentials;

                // With the Manual option the handler offers the certificates added here, that is
                // Cert, so ReadyForAuth must have set it; TLS 1.2 is the only protocol enabled.
                var authHttpClientHandler = new HttpClientHandler
                {
                    Proxy = sys,
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    ClientCertificates = { Cert },
                    SslProtocols = System.Security.Authentication.SslProtocols.Tls12,
                };
                var authHttpClient = new HttpClient(authHttpClientHandler);
                
                return authHttpClient;
            }
            catch (Exception error)
            {
                // A failure while building is logged and ends in a null return; callers use the
                // result inside their own try, so the problem surfaces as their error string.
                _logger.Error(error, "Ошибка при создании HTTP-клиента для API КриптоПро Архив.");
            }
            return null;
        }

        /// <summary>
        /// Получение списка информационных систем
        /// </summary>
        public async Task<(List<SourceSystem> data, string errors)> GetSourceSystems()
        {
            // res is returned even on failure, so callers must check errors; items mapped before a
            // failure stay in the list.
            var res = new List<SourceSystem>();
            var localErr = string.Empty;
            try
            {
                var authHttpClient = BuildHttpClient();
                // The HTTP status is not checked here; success and failure are read from the JSON
                // body instead.
                var httpResponse = await authHttpClient.GetAsync(Url + @"/user/sourcesystems");
                var strResponse = await httpResponse.Content.ReadAsStringAsync();
                // Anything other than a JSON object, including an empty body, yields null here and
                // is reported as an unreadable reply.
                var jObjResponse = JsonConvert.DeserializeObject(strResponse) as JObject;
                if (jObjResponse == null)
                {
                    localErr = "Не удалось прочитать ответ";
                    throw new Exception(localErr);
                }

                var errorCode = jObjResponse["errorCode"].Value<string>();
                var errorDescription = jObjResponse["errorDescription"].Value<string>();
                // Either field being non-empty counts as a service error; for example, errorCode
                // "E1" with errorDescription "Denied" becomes "Denied (код:E1)".
                if (!string.IsNullOrEmpty(errorCode) || !string.IsNullOrEmpty(errorDescription))
                {
                    localErr = errorDescription + " (код:" + errorCode + ")";
                    throw new Exception(localErr);
                }

                // When data is missing, the null-conditional gives null and the foreach below
                // throws, so the call ends in the catch with the runtime's message.
                var dataItems = jObjResponse["data"]?.ToList();
                foreach (var responseItem in dataItems)
                {
                    var saver = new SourceSystem
                    {
                        Id = responseItem["id"]?.Value<string>(),
                        Name = responseItem["name"]?.Value<string>(),
                    };

                    res.Add(saver);
                }
            }
            catch (Exception exp)
            {
                // A message set before throwing takes priority over the exception text, so service
                // errors reach the user unchanged after the prefix.
                localErr =
                    "Ошибка при получении списка информационных систем:\n\n" + (string.IsNullOrEmpty(localErr) ? exp.Message : localErr);
                _logger.Error(exp, localErr);
            }

            return (res, localErr);
        }

        /// <summary>
        /// Получение списка хранилищ контейнеров
        /// </summary>
        public async Task<(List<Storage> data, string errors)> GetStorages()
        {
            // Follows the same request, parsing and error handling as the source-system list,
            // against /user/storages, turning each data element's id and name into a Storage.
            var res = new List<Storage>();
            var localErr = string.Empty;
            try
            {
                var authHttpClient = BuildHttpClient();
                var httpResponse = await authHttpClient.GetAsync(Url + @"/user/storages");
                var strResponse = await httpResponse.Content.ReadAsStringAsync();
                var jObjResponse = JsonConvert.DeserializeObject(strResponse) as JObject;
                if (jObjResponse == null)
                {
                    localErr = "Не удалось прочитать ответ";
                    throw new Exception(localErr);
                }

                var errorCode = jObjResponse["errorCode"].Value<string>();
                var errorDescription = jObjResponse["errorDescription"].Value<string>();
                if (!string.IsNullOrEmpty(errorCode) || !string.IsNullOrEmpty(errorDescription))
                {
                    localErr = errorDescription + " (код:" + errorCode + ")";
                    throw new Exception(localErr);
                }

                var dataItems = jObjResponse["data"]?.ToList();
                foreach (var responseItem in dataItems)
                {
                    var saver = new Storage
                    {
                        Id = responseItem["id"]?.Value<string>(),
                        Name = responseItem["name"]?.Value<string>(),
                    };

                    res.Add(saver);
                }
            }
            catch (Exception exp)
            {
                localErr =
                    "Ошибка при получении списка хранилищ контейнеров:\n\n" + (string.IsNullOrEmpty(localErr) ? exp.Message : localErr);
                _logger.Error(exp, localErr);
            }

            return (res, localErr);
        }

        /// <summary>
        /// Получение метаданных о текущем пользователе
        /// </summary>
        public async Task<(User data, string errors)> GetCurrentUser()
        {
            // A User object is returned even on failure; fields filled before the failure keep
            // their values.
            var res = new User();
            var localErr = string.Empty;
            try
            {
                var authHttpClient = BuildHttpClient();
                var httpResponse = await authHttpClient.GetAsync(Url + @"/user/current");
                var strResponse = await httpResponse.Content.ReadAsStringAsync();
                var jObjResponse = JsonConvert.DeserializeObject(strResponse) as JObject;
                if (jObjResponse == null)
                {
                    localErr = "Не удалось прочитать ответ";
                    throw new Exception(localErr);
                }
                var errorCode = jObjResponse["errorCode"].Value<string>();
                var errorDescription = jObjResponse["errorDescription"].Value<string>();
                if (!string.IsNullOrEmpty(errorCode) || !string.IsNullOrEmpty(errorDescription))
                {
                    localErr = errorDescription + " (код:" + errorCode + ")";
                    throw new Exception(localErr);
                }

                // data and data.sourceSystem are indexed without null checks, so a reply lacking
                // either ends in the catch; only the leaf id and name may be absent.
                res.SourceSystemId = jObjResponse["data"]["sourceSystem"]["id"]?.Value<string>();
                res.SourceSystemName = jObjResponse["data"]["sourceSystem"]["name"]?.Value<string>();

                // Each entry pairs a storage's id and name with a list of claim strings; an entry
                // without a claims array makes the inner foreach throw.
                var storageClaims = jObjResponse["data"]["storageClaims"]?.ToList();
                foreach (var st in storageClaims)
                {
                    var sc = new StorageClaim();
                    sc.Id = st["storage"]["id"]?.Value<string>();
                    sc.Name = st["storage"]["name"]?.Value<string>();
                    var claims = st["claims"]?.ToList();
                    foreach (var claim in claims)
                    {
                        sc.Claims.Add(claim?.Value<string>());
                    }
                    res.StorageClaims.Add(sc);
                }

                // True when the value reads back as "true" in any letter case, so both a JSON
                // boolean and the string "true" give true.
                res.IsSuperUser = string.Equals(jObjResponse["data"]["isSuperUser"]?.Value<string>(), "true", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception exp)
            {
                localErr =
                    "Ошибка при получении метаданных текущего пользователя:\n\n" + (string.IsNullOrEmpty(localErr) ? exp.Message : localErr);
                _logger.Error(exp, localErr);
            }

            return (res, localErr);
        }

        /// <summary>
        /// Создает содержимое файла
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="fileName"></param>
        /// <param name="contentType"></param>
        private System.Net.Http.StreamContent CreateFileContent(System.IO.Stream stream, string fileName, string contentType)
        {
            // The stream is wrapped as is; the disposition type is the literal "file" with
            // fileName attached, and contentType must parse as a media type or the header
            // constructor throws.
            var fileContent = new System.Net.Http.StreamContent(stream);
            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("file") { FileName = fileName };
            fileContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
            return fileContent;
        }

        /// <summary>
        /// Lets the user choose storage, save type and container name in SendForm, then posts the
        /// document and its signatures as multipart form data to /document/content and returns the
        /// value of data as the stored document's guid.
        /// </summary>
        public async Task<(string guid, string errors)> SendDocToArch(string docName, string fileName, byte[] fileContent, Dictionary<string, byte[]> signs)
        {
            string res = string.Empty;
            string localErr = string.Empty;
            try
            {
                var authHttpClient = BuildHttpClient();
                var reqStr = Url + @"/document/content";
                var sendForm = new SendForm(docName, fileName, signs);
                // Cancelling the dialog skips the upload, so an empty guid with empty errors means
                // the user cancelled.
                if (sendForm.ShowDialog() == DialogResult.OK)
                {
                    // Disposing the multipart content also disposes the stream parts added to it.
                    using (var formContent = new MultipartFormDataContent())
                    {
                        formContent.Add(new StringContent(sendForm.GetStorageId()), "StorageId");
                        formContent.Add(new StringContent(sendForm.GetSaveType()), "SaveType");
                        formContent.Add(new StringContent(sendForm.ContainerName), "ContainerName");
                        var fileMemStream = new MemoryStream(fileContent);
                        // The document bytes go in the Content part under the given file name.
                        formContent.Add(new StreamContent(fileMemStream), "Content", fileName);
                        // Each dictionary entry becomes one Signs part: the key serves as the
                        // part's file name and the bytes are labelled as a PKCS#7 signature.
                        foreach (KeyValuePair<string, byte[]> keyVal in signs)
                        {
                            var signContent = new StreamContent(new MemoryStream(keyVal.Value));
                            signContent.Headers.Add("Content-Type", "application/pkcs7-signature");
                            formContent.Add(signContent, "Signs", keyVal.Key);
                        }
                        var response = await authHttpClient.PostAsync(reqStr, formContent);
                        var jObjResponse = JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as JObject;
                        if (jObjResponse == null)
                        {
                            throw new Exception("ошибка при отправке запроса - не удалось прочитать ответ");
                        }
                        var data = jObjResponse["data"];
                        var errorCode = jObjResponse["errorCode"].Value<string>();
                        var errorDesc = jObjResponse["errorDescription"].Value<string>();
                        // Unlike the GET methods, a service error code does not throw here; it is
                        // kept and EnsureSuccessStatusCode decides. With a failing status the
                        // catch prefixes the kept text; with a success status the guid is returned
                        // together with the unprefixed "code: description" text.
                        if (!string.IsNullOrEmpty(errorCode))
                            localErr = errorCode + ": " + errorDesc;
                        response.EnsureSuccessStatusCode();
                        res = data.Value<string>();
                    }
                }
            }
            catch (Exception exp)
            {
                localErr =
                    "Ошибка при сохранении документа в КриптоПро Архив:\n\n" + (string.IsNullOrEmpty(localErr) ? exp.Message : localErr);
                _logger.Error(exp, localErr);
            }

            return (res, localErr);
        }

        public async Task<(List<DocHistoryItem> data, string errors)> GetDocHistory(string docId)
        {
            // Uses the same reply envelope and error handling as the other GET methods, with the
            // records found under data.records.
            var res = new List<DocHistoryItem>();
            var localErr = string.Empty;
            try
            {
                var authHttpClient = BuildHttpClient();
                // docId is inserted into the path as given; for example, "42" requests Url +
                // "/document/42/history".
                var reqStr = Url + @"/document/" + docId + @"/history";
                var httpResponse = await authHttpClient.GetAsync(reqStr);
                var strResponse = await httpResponse.Content.ReadAsStringAsync();
                var jObjResponse = JsonConvert.DeserializeObject(strResponse) as JObject;
                if (jObjResponse == null)
                {
                    localErr = "Не удалось прочитать ответ";
                    throw new Exception(localErr);
                }
                var errorCode = jObjResponse["errorCode"].Value<string>();
                var errorDescription = jObjResponse["errorDescription"].Value<string>();
                if (!string.IsNullOrEmpty(errorCode) || !string.IsNullOrEmpty(errorDescription))
                {
                    localErr = errorDescription + " (код:" + errorCode + ")";
                    throw new Exception(localErr);
                }
                // data is indexed without a null check, so a reply without it ends in the catch.
                var itemRecords = jObjResponse["data"]["records"]?.ToList();
                foreach (var rec in itemRecords)
                {
                    var dhi = new DocHistoryItem();
                    dhi.SourceSystemName = rec["sourceSystemName"]?.Value<string>();
                    dhi.ActionDetails = rec["actionDetails"]?.Value<string>();
                    dhi.ActionName = rec["actionName"]?.Value<string>();
                    // A record whose actionDate cannot be read as a DateTime ends the loop in the
                    // catch, leaving the earlier records in the returned list.
                    dhi.ActionDate = rec["actionDate"].Value<DateTime>();
                    res.Add(dhi);
                }
            }
            catch (Exception exp)
            {
                localErr = "Ошибка при получении истории документа (ID = " + docId
                           + "):\n\n" + (string.IsNullOrEmpty(localErr) ? exp.Message : localErr);
                _logger.Error(exp, localErr);
            }

            return (res, localErr);
        }
        /// <summary>
        /// Unlike the other requests, the reply body is taken as raw bytes and not parsed as JSON.
        /// </summary>
        public async Task<(byte[] data, string errors)> GetDocSignatures(string docId)
        {
            var localErr = string.Empty;
            try
            {
                var authHttpClient = BuildHttpClient();
                var reqStr = Url + @"/document/" + docId + @"/sign";
                var httpResponse = await authHttpClient.GetAsync(reqStr);
                // The body is returned as raw bytes only for a success status; an error reply
                // from the service is reported through the catch.
                httpResponse.EnsureSuccessStatusCode();
                return (await httpResponse.Content.ReadAsByteArrayAsync(), localErr);
            }
            catch (Exception exp)
            {
                // localErr is never set inside the try, so this message always ends with the
                // exception text.
                localErr = "Ошибка при получении подписей документа (ID = " + docId
                           + "):\n\n" + (string.IsNullOrEmpty(localErr) ? exp.Message : localErr);
                _logger.Error(exp, localErr);
            }
            // A null byte array marks failure; on success errors is the empty string.
            return (null, localErr);
        }
    }
}
