/*
 * Connects to the SBIS (Saby Docs) JSON-RPC 2.0 API and maps its JSON replies to the program's
 * domain objects. AuthByLogin or AuthByCert must succeed first: each one clears the shared
 * _session, posts to the auth endpoint and stores the returned session id. The data methods
 * (organizations, change lists, documents, counteragents, departments, archives) stop early if
 * there is no session. Otherwise they take one of five semaphore slots and send requests through a
 * cached HttpClient that carries the session as the X-SBISSessionID header. They parse the reply
 * with Newtonsoft JObject. Failures are caught, logged and returned as text in a result tuple
 * rather than thrown.
 */
using Autofac;
using Newtonsoft.Json.Linq;
using NLog;
using QuasaNex.Core.Certificates;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Licensing;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.M4D;
using QuasaNex.Domain.Items.Sbis.Api;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RENBERIO.QuasaNex.SbisApi
{
    /// <summary>
    /// Single shared instance reached through Obj. Every caller therefore shares one _session, one
    /// cached HttpClient and one request semaphore, and signing in again replaces the session for
    /// all of them.
    /// </summary>
    public class SbisApiFactory
    {
        
        /// <summary>
        /// Created on the first read of Obj and kept for the life of the process.
        /// </summary>
        private static SbisApiFactory _obj;
        /// <summary>
        /// Empty or null means not authenticated. Each authentication attempt, and CheckCertList,
        /// resets it to empty before contacting the server.
        /// </summary>
        private string _session;
        private HttpClient _reusedHttpClient;
        /// <summary>
        /// The session value the cached client was built with. ReuseHttpClient compares it with
        /// _session to decide whether the cached client is still usable.
        /// </summary>
        private string _reusedClientSession;

        /// <summary>
        /// Limits the data methods to five requests in flight at once. The authentication methods
        /// and CheckCertList never take a slot.
        /// </summary>
        private readonly SemaphoreSlim _sbisSemaphore = new SemaphoreSlim(5, 5);

        /// <summary>
        /// True whenever a non-empty session string is held. The server is never asked whether the
        /// session is still valid.
        /// </summary>
        public bool IsConnect
        {
            get
            {
                if (string.IsNullOrEmpty(_session))
                    return false;
                return true;
            }
        }

        public static SbisApiFactory Obj
        {
            get
            {
                // The instance is created lazily on first access; later reads return the same
                // object.
                return _obj ?? (_obj = new SbisApiFactory());
            }
        }

        /// <summary>
        /// User-facing status text. Each authentication attempt sets it back to the not-authorized
        /// message and changes it to a success message only once a session is obtained.
        /// </summary>
        public string ConnectStatus { get; set; } = "Вы не авторизованы в СБИС  (Saby Docs)";

        //собственно логгер
        private IRalleRoLicense sdl = ServiceLocator.Container.Resolve<IRalleRoLicense>();
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Private so that instances can only be obtained through Obj.
        /// </summary>
        private SbisApiFactory()
        {
        }

        /// <summary>
        /// Sets Licensed and LicStateDesc on each organization from the licenses returned by sdl.
        /// An organization counts as covered only if some license matches both its INN and KPP.
        /// Expiry is then judged from the latest ValidToDate among all licenses with the same INN,
        /// whatever their KPP. An empty list leaves nothing to update.
        /// </summary>
        public void ApplyLicenses(List<SbisApiOrganization> list)
        {
            var licensess = sdl.GetAccessibleLicenses(null);
            foreach (var item in list)
            {
                if (licensess.Any(a => a.Inn == item.Inn && a.Kpp == item.Kpp))
                {
                    // Example: two licenses for one INN, one valid to last week and one valid to
                    // next month, give next month as the maximum, so the organization is Licensed.
                    var diateExp = licensess.Where(w => w.Inn == item.Inn).Select(s => s.ValidToDate).Max();
                    // A license whose last valid date is today already counts as expired, because
                    // the test is less-than-or-equal against DateTime.Today.
                    if (diateExp <= DateTime.Today)
                    {
                        item.Licensed = LicState.Expired;
                        item.LicStateDesc = $"Истек срок действия {diateExp.ToShortDateString()} лицензии";
                    }
                    else
                    {
                        // On the licensed path LicStateDesc is not written, so it keeps whatever
                        // text the item already had.
                        item.Licensed = LicState.Licensed;
                    }
                }
                else
                {
                    item.Licensed = LicState.NoLicense;
                    item.LicStateDesc = "Отсутствует действующая лицензия";
                }
            }
        }

        /// <summary>
        /// Builds a fresh client on each call, going through the system proxy with the current
        /// user's default credentials. Passing true makes the client dispose the handler together
        /// with itself. The session header is added only if a session exists at the moment the
        /// client is built.
        /// </summary>
        private HttpClient BuildNewHttpClient()
        {
            var systemDefaultProxy = WebRequest.GetSystemWebProxy();
            systemDefaultProxy.Credentials = CredentialCache.DefaultCredentials;
            var clientHandler = new HttpClientHandler { Proxy = systemDefaultProxy };
            var client = new HttpClient(clientHandler, true);
            if (!string.IsNullOrWhiteSpace(_session))
            {
                // SBIS identifies the signed-in user by this header on every data request.
                client.DefaultRequestHeaders.Add("X-SBISSessionID", _session);
            }
            return client;
        }

        private HttpClient ReuseHttpClient()
        {
            // The reused client keeps the session header it had at creation, so it is built again
            // whenever the current session differs from the one it was built for.
            if (_reusedHttpClient == null || _reusedClientSession != _session)
            {
                // The session is recorded before the new client is built, so the next call with
                // the same session returns this client instead of building another.
                _reusedClientSession = _session;
                var systemDefaultProxy = WebRequest.GetSystemWebProxy();
                systemDefaultProxy.Credentials = CredentialCache.DefaultCredentials;
                var clientHandler = new HttpClientHandler { Proxy = systemDefaultProxy };
                _reusedHttpClient = new HttpClient(clientHandler, true);
                if (!string.IsNullOrWhiteSpace(_session))
                {
                    _reusedHttpClient.DefaultRequestHeaders.Add("X-SBISSessionID", _session);
                }
            }
            return _reusedHttpClient;
        }

        /// <summary>
        /// Signs in with a login and password through the SBIS authentication method. The session
        /// and status are cleared first, so any failure leaves the factory disconnected. It returns
        /// (true, empty text) once a non-empty session id comes back; otherwise it returns false
        /// with an error text. When accountNumber is blank, the ВидАутентификации field is left out
        /// of the request.
        /// </summary>
        public async Task<(bool connectStatus, string localErr)> AuthByLogin(string login, string password, string accountNumber)
        {
            _logger.Info($"Попытка аутентификации в СБИС по логину и паролю. Логин: {login}");
            bool res = false;
            _session = string.Empty;
            ConnectStatus = $"Вы не авторизованы в СБИС (Saby Docs)";
            string localErr = string.Empty;
            try
            {
                // A new client is used here. Because _session was just cleared, the client carries
                // no session header.
                var client = BuildNewHttpClient();

                var payload = string.Empty;
                if (string.IsNullOrWhiteSpace(accountNumber))
                {
                    // Request without an authentication kind; only the login and password are
                    // sent.
                    payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.Аутентифицировать", @params = new { Параметр = new { Логин = login, Пароль = password } }, id = 0 });
                }
                else
                {
                    // Same request with accountNumber sent as ВидАутентификации.
                    payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.Аутентифицировать", @params = new { Параметр = new { Логин = login, Пароль = password, ВидАутентификации = accountNumber } }, id = 0 });
                }

                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/auth/service/", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }
                // On success the JSON-RPC result is the session id string. If there is no result,
                // _session becomes null and the error branch below runs.
                _session = responseObj["result"]?.Value<string>();
                if (string.IsNullOrEmpty(_session))
                {
                    // The server's error message becomes the returned text. If the reply has no
                    // error object, indexing it throws, and the catch falls back to the exception
                    // message because localErr is still empty.
                    localErr = responseObj["error"]["message"]?.Value<string>();
                }
                else
                {
                    ConnectStatus = $"Вы успешно авторизованы в СБИС (Saby Docs). Логин: \"{login}\"";
                    _logger.Info(ConnectStatus);
                    res = true;
                }
                // The HTTP status is checked only after the body has been read. A server error
                // message placed in localErr therefore takes priority over the generic HTTP
                // exception text in the catch.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                //при ошибках
                localErr = $"Ошибка при входе в СБИС по логину и паролю:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                // Whichever text is chosen (the server's message or the exception message) is
                // logged together with the exception.
                _logger.Error(exp, localErr);
                res = false;
            }

            return (res, localErr);
        }

        /// <summary>
        /// Returns the account's own organizations, reading only the first page of up to 200
        /// entries. Entries that carry a branch code are dropped. On any failure it returns the
        /// organizations gathered so far together with an error text.
        /// </summary>
        public async Task<(List<SbisApiOrganization> orgs, string localErr)> GetOrganizations()
        {
            _logger.Info($"Получение списка организаций");

            List<SbisApiOrganization> res = new List<SbisApiOrganization>();
            string localErr = string.Empty;
            // The slot is taken before the try, and the finally releases it on every path,
            // including the missing-session throw.
            await _sbisSemaphore.WaitAsync();
            try
            {
                // Without a session this throws straight into the catch, and the caller gets an
                // empty list plus the error text.
                if (string.IsNullOrEmpty(_session))
                    throw new Exception("Отсутствует идентификатор сессии для СБИС.");

                var client = ReuseHttpClient();

                // Only one request is sent, with page size 200. Nothing here reads further pages.
                var payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.СписокНашихОрганизаций", @params = new { Фильтр = new { Навигация = new { РазмерСтраницы = 200 } } }, id = 0 });
                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/service/?srv=1", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }
                // If the result has no НашаОрганизация array, orgList is null and the loop below
                // throws. The catch turns that into an error text and returns an empty list.
                var orgList = responseObj["result"]["НашаОрганизация"]?.ToList();
                foreach (var item in orgList)
                {
                    //заполняем данные по организации
                    var orgInfo = item["СвЮЛ"] ?? item["СвФЛ"];
                    if (orgInfo != null)
                    {
                        // Only entries without КодФилиала are kept, so BranchCode in every
                        // returned organization is null.
                        if (orgInfo["КодФилиала"]?.Value<string>() == null)
                        {
                            res.Add(new SbisApiOrganization() { Inn = orgInfo["ИНН"]?.Value<string>(), Kpp = orgInfo["КПП"]?.Value<string>(), Name = orgInfo["Название"]?.Value<string>(), BranchCode = orgInfo["КодФилиала"]?.Value<string>() });
                        }
                    }
                }
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при получении списка организаций:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
            }
            finally
            {
                _sbisSemaphore.Release();
            }

            return (res, localErr);
        }

        /// <summary>
        /// Сформировать payload
        /// </summary>
        /// <param name="inn"></param>
        /// <param name="kpp"></param>
        /// <param name="beginDate"></param>
        /// <returns></returns>
        private string GetChangesListPayload(string inn, string kpp, DateTime beginDate, DateTime endDate, string lastReadedEventId)
        {
            string payload = String.Empty;
            // The end date is widened to the last millisecond of its day. For example, an end time
            // of 10:20 becomes midnight of that day, then midnight of the next day, then
            // 23:59:59.999 of the original day. The text format keeps only whole seconds, so
            // 23.59.59 is sent.
            DateTime dateTemp = new DateTime(endDate.Year, endDate.Month, endDate.Day);
            dateTemp = dateTemp.AddDays(1);
            endDate = dateTemp.AddMilliseconds(-1.0);
            // A 12-digit INN is sent as an individual with no KPP. Any other length is sent as a
            // legal entity with its KPP.
            if (inn.Length == 12)
            {
                // Dates use the dotted time format, which GetLatestEventIdDateTime also parses.
                // СостояниеДокумента is sent as Нет, and each page holds 50 documents.
                payload = Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    jsonrpc = "2.0",
                    method = "СБИС.СписокИзменений",
                    @params = new
                    {
                        Фильтр = new { 
                            ИдентификаторСобытия = String.IsNullOrEmpty(lastReadedEventId) ? String.Empty: lastReadedEventId, 
                            ДатаВремяС = beginDate.ToString("dd.MM.yyyy HH.mm.ss"),
                            ДатаВремяПо = endDate.ToString("dd.MM.yyyy HH.mm.ss"),
                            Организация = new { СвФЛ = new { ИНН = inn } }, 
                            СостояниеДокумента = "Нет", 
                            Навигация = new { РазмерСтраницы = 50 } 
                        }
                    },
                    id = 0
                });
            }
            else
            {
                payload = Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    jsonrpc = "2.0",
                    method = "СБИС.СписокИзменений",
                    @params = new
                    {
                        Фильтр = new { 
                            ИдентификаторСобытия = String.IsNullOrEmpty(lastReadedEventId) ? String.Empty : lastReadedEventId,
                            ДатаВремяС = beginDate.ToString("dd.MM.yyyy HH.mm.ss"),
                            ДатаВремяПо = endDate.ToString("dd.MM.yyyy HH.mm.ss"),
                            Организация = new { СвЮЛ = new { ИНН = inn, КПП = kpp } }, 
                            СостояниеДокумента = "Нет", 
                            Навигация = new { РазмерСтраницы = 50 } }
                    },
                    id = 0
                });
            }

            return payload;
        }

        /// <summary>
        /// Получить список документов (событий)
        /// </summary>
        /// <param name="inn"></param>
        /// <param name="kpp"></param>
        /// <param name="beginDate"></param>
        /// <returns></returns>
        public async Task<(Dictionary<string, SbisApiDocEvent> sbisApiDocEvents, string localErr)> GetChangesList(string inn, string kpp, DateTime beginDate, DateTime endDate)
        {
            // Gathers, across all pages, the latest event of each incoming or outgoing document
            // changed in the window. Pages are fetched until the server stops reporting more. On
            // failure it returns whatever pages were merged so far with an error text.
            _logger.Info($"Получение списка изменений");

            // Keyed by SBIS document id, so a document that appears on several pages keeps a
            // single entry.
            Dictionary<string, SbisApiDocEvent> res = new Dictionary<string, SbisApiDocEvent>();
            string localErr = string.Empty;
            await _sbisSemaphore.WaitAsync();
            try
            {
                if (string.IsNullOrEmpty(_session))
                    throw new Exception("Отсутствует идентификатор сессии для СБИС.");


                // Each request sends the event id returned for the previous page. The loop ends
                // once Навигация.ЕстьЕще is no longer Да.
                bool nextExist = true;
                string lastReadedEventId = string.Empty;

                while (nextExist)
                {
                    // Inside the loop this returns the same cached client unless the session
                    // changed between pages.
                    var client = ReuseHttpClient();
                    var payload = GetChangesListPayload(inn, kpp, beginDate, endDate, lastReadedEventId);
                    var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                    var response = await client.PostAsync("https://online.sbis.ru/service/?srv=1", httpContent);

                    //десериализуем результат
                    var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                    if (responseObj == null)
                    {
                        localErr = "Не удалось прочитать ответ от сервиса СБИС";
                        throw new Exception("Ошибка при десериализации ответа СБИС");
                    }

                    //пошла обработка данных по SbisApiDocEvent
                    lastReadedEventId = ProcessGetChangesList(responseObj, res);
                    var chekMore = responseObj["result"]?["Навигация"]?["ЕстьЕще"]?.Value<string>();
                    // A missing navigation block or any value other than Да ends paging after this
                    // page.
                    nextExist = chekMore != null && chekMore == "Да";

                    // Checked after the page is merged, so a failing status still leaves that
                    // page's documents in res.
                    response.EnsureSuccessStatusCode();
                }
            }
            catch (WebException webExp)
            {
                // For a WebException, a not-found protocol response returns the documents
                // collected so far with no error text. Any other web failure is logged and
                // reported like other errors.
                if (webExp.Status == WebExceptionStatus.ProtocolError && webExp.Response != null)
                {
                    if (((HttpWebResponse)webExp.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        // Returning from inside the catch still runs the finally, so the semaphore
                        // slot is released.
                        return (res, localErr);
                    }
                    else
                    {
                        localErr = $"Ошибка при получении списка изменений:\n\n{(string.IsNullOrEmpty(localErr) ? webExp.Message : localErr)}";
                        _logger.Error(webExp, localErr);
                    }
                }
                else
                {
                    localErr = $"Ошибка при получении списка изменений:\n\n{(string.IsNullOrEmpty(localErr) ? webExp.Message : localErr)}";
                    _logger.Error(webExp, localErr);
                }
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при получении списка изменений:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
            }
            finally
            {
                _sbisSemaphore.Release();
            }

            return (res, localErr);
        }

        /// <summary>
        /// Обработка событий по документу
        /// </summary>
        /// <param name="responseObj"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        private string ProcessGetChangesList(Newtonsoft.Json.Linq.JObject responseObj, Dictionary<string, SbisApiDocEvent> res)
        {
            // Holds the cursor for the next page. It ends up as the latest event id of the last
            // document on the page that has one.
            string lastReadedEventId = string.Empty;
            // This is the page's Документ array. When it is absent, nothing is merged and an empty
            // cursor is returned.
            var orgList = responseObj["result"]["Документ"]?.ToList();
            if (orgList != null)
            {
                foreach (var item in orgList)
                {
                    var itemEventId = GetLatestEventIdDateTime(item).eventId;
                    // The cursor moves even for documents that ConvertToSbisDocEvent later
                    // rejects, so skipped documents still count as read.
                    if (!string.IsNullOrEmpty(itemEventId))
                        lastReadedEventId = itemEventId;
                    //получаем по документу данные о событии по документу
                    var sbisDocEvent = ConvertToSbisDocEvent(item);
                    if (sbisDocEvent != null)
                    {
                        // EventId comes from the same GetLatestEventIdDateTime call on the same
                        // token, so it matches itemEventId.
                        lastReadedEventId = sbisDocEvent.EventId;
                        // The dictionary already holds at most one event per document id, so this
                        // lookup finds the event stored from an earlier document or page.
                        SbisApiDocEvent existing = res.TryGetValue(sbisDocEvent.SbisDocId, out var v) ? v : null;
                        if (existing != null)
                        {
                            // The stored event is replaced only when both times are known and the
                            // new one is strictly later. For example, 10:00 stored and 12:00
                            // arriving is replaced; 12:00 stored and 10:00 arriving is kept. A
                            // missing time on either side also keeps the earlier entry.
                            if (existing.EventDateTime != null && sbisDocEvent.EventDateTime != null && existing.EventDateTime < sbisDocEvent.EventDateTime)
                            {
                                //если уже такой документ был, то удаляем события по документу, более старше полученного
                                res.Remove(existing.SbisDocId);
                                //и добавляем самую последнюю дату по событию документа
                                res.Add(sbisDocEvent.SbisDocId, sbisDocEvent);
                            }
                        }
                        else
                        {
                            res.Add(sbisDocEvent.SbisDocId, sbisDocEvent);
                        }
                    }
                }
            }

            return lastReadedEventId;
        }

        /// <summary>
        /// Получить SbisApiDocEvent
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private SbisApiDocEvent ConvertToSbisDocEvent(Newtonsoft.Json.Linq.JToken token)
        {
            // Builds the short event summary for one document token. It returns null for documents
            // that are neither incoming nor outgoing, and for any token that fails to read.
            var errorText = String.Empty;
            SbisApiDocEvent res = new SbisApiDocEvent();
            try
            {
                var direction = token["Направление"]?.Value<string>();
                // A missing direction or any other direction value returns null, and
                // ProcessGetChangesList skips null results.
                if (direction == null || (direction != "Входящий" && direction != "Исходящий"))
                {
                    //если изменения не по вх./исх. документу -
                    //отдаем null, чтобы не создавать не нужные для регистрации документов объекты
                    return null;
                }

                res.SbisDocId = token["Идентификатор"]?.Value<string>();
                // The СвЮЛ block of the party is tried first and the СвФЛ block second. When
                // neither holds the key, the value stays null.
                res.OrgInn = token["НашаОрганизация"]?["СвЮЛ"]?["ИНН"]?.Value<string>() ?? token["НашаОрганизация"]?["СвФЛ"]?["ИНН"]?.Value<string>();
                res.OrgKpp = token["НашаОрганизация"]?["СвЮЛ"]?["КПП"]?.Value<string>() ?? token["НашаОрганизация"]?["СвФЛ"]?["КПП"]?.Value<string>();
                res.CounteragentInn = token["Контрагент"]?["СвЮЛ"]?["ИНН"]?.Value<string>() ?? token["Контрагент"]?["СвФЛ"]?["ИНН"]?.Value<string>();
                res.CounteragentKpp = token["Контрагент"]?["СвЮЛ"]?["КПП"]?.Value<string>() ?? token["Контрагент"]?["СвФЛ"]?["КПП"]?.Value<string>();

                (string localEventId, DateTime? localEventDateTime) = GetLatestEventIdDateTime(token);
                res.EventId = localEventId;
                res.EventDateTime = localEventDateTime;
            }
            catch (Exception exp)
            {
                errorText = $"Ошибка при чтении данных о документе:\n\n{(string.IsNullOrEmpty(errorText) ? exp.Message : errorText)}";
                _logger.Error(exp, errorText);
                // A document that fails to read is logged and skipped, so the rest of the page is
                // still processed.
                return null;
            }

            return res;
        }

        /// <summary>
        /// Получить информацию о последнем событии по документу
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private (string eventId, DateTime? eventDateTime) GetLatestEventIdDateTime(Newtonsoft.Json.Linq.JToken token)
        {
            //выборка данных по событиям
            string eventId = string.Empty;
            // Stays null until an event with a parsable date is found. If the document has no
            // Событие array, the result is an empty id with a null time.
            DateTime? selectedEventDateTime = null;
            // Each event gives an id and a ДатаВремя text in the dotted format, for example
            // 05.03.2024 14.07.09.
            var docEventTokens = token["Событие"]?.ToList();
            if (docEventTokens != null)
            {
                foreach (var eventToken in docEventTokens)
                {
                    string localEventId = string.Empty;
                    DateTime? localEventDateTime = null;

                    localEventId = eventToken["Идентификатор"]?.Value<string>();
                    var strEventDateTime = eventToken["ДатаВремя"]?.Value<string>();
                    // A missing or differently formatted time leaves localEventDateTime null for
                    // this event.
                    if (!String.IsNullOrWhiteSpace(strEventDateTime) && DateTime.TryParseExact(strEventDateTime, "dd.MM.yyyy HH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
                    {
                        localEventDateTime = dt;
                    }

                    //Если мы здесь, то мы прочитали данные по документу
                    if (!selectedEventDateTime.HasValue)
                    {
                        // While no dated event has been seen, every event overwrites the choice.
                        // Example: an undated event X followed by Y at 09:00 ends with Y.
                        selectedEventDateTime = localEventDateTime;
                        eventId = localEventId;
                    }
                    else
                    {
                        // Once a dated event is held, undated events are ignored and only a
                        // strictly later time wins. Example: A at 10:00, undated B, then C at
                        // 12:00 ends with C.
                        if (selectedEventDateTime.HasValue && localEventDateTime.HasValue)
                            if (selectedEventDateTime.Value < localEventDateTime.Value)
                            {
                                selectedEventDateTime = localEventDateTime;
                                eventId = localEventId;
                            }
                    }
                }
            }

            return (eventId, selectedEventDateTime);
        }

        /// <summary>
        /// Looks up one counteragent by INN, with KPP for legal entities. It returns null with
        /// empty error text when the reply has neither a legal-entity nor an individual block. On
        /// any failure it returns null with an error text.
        /// </summary>
        public async Task<(SbisSubjectRow Subject, string Error)> GetCounteragentAsync(string inn, string kpp)
        {
            SbisSubjectRow res = null;
            string localErr = string.Empty;
            await _sbisSemaphore.WaitAsync();
            try
            {
                if (string.IsNullOrEmpty(_session))
                    throw new Exception("Отсутствует идентификатор сессии для СБИС.");

                var client = ReuseHttpClient();

                //Query payload
                string payload = string.Empty;
                // As in the change-list request, a 12-digit INN is sent as an individual and any
                // other length as a legal entity with KPP.
                if (inn.Length == 12)
                {
                    payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.ИнформацияОКонтрагенте", @params = new { Участник = new { СвФЛ = new { ИНН = inn } } }, id = 0 });
                }
                else
                {
                    payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.ИнформацияОКонтрагенте", @params = new { Участник = new { СвЮЛ = new { ИНН = inn, КПП = kpp } } }, id = 0 });
                }

                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/service/?srv=1", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }
                // A reply without result leaves res null, and the status check below still runs.
                var foundResult = responseObj["result"];
                if (foundResult != null)
                {
                    // Legal-entity data wins. Both ShortName and FullName take the same Название
                    // value.
                    var foundItem = foundResult["СвЮЛ"];
                    if (foundItem != null)
                    {
                        //получаем info по игк
                        res = new SbisSubjectRow()
                        {
                            Inn = foundItem?["ИНН"]?.Value<string>(),
                            Kpp = foundItem?["КПП"]?.Value<string>(),
                            ShortName = foundItem?["Название"]?.Value<string>(),
                            FullName = foundItem?["Название"]?.Value<string>(),
                            BranchCode = foundItem?["КодФилиала"]?.Value<string>()
                        };
                    }
                    else
                    {
                        // Individual data has no KPP. Surname, first name and patronymic are
                        // joined with no separator, and any missing part becomes empty text.
                        foundItem = foundResult["СвФЛ"];
                        if (foundItem != null)
                        {
                            //далее - инфо по физ.лицам
                            res = new SbisSubjectRow()
                            {
                                Inn = foundItem?["ИНН"]?.Value<string>(),
                                ShortName = $"{foundItem?["Фамилия"]?.Value<string>() ?? string.Empty}{foundItem?["Имя"]?.Value<string>() ?? string.Empty}{foundItem?["Отчество"]?.Value<string>() ?? string.Empty}",
                                FullName = $"{foundItem?["Фамилия"]?.Value<string>() ?? string.Empty}{foundItem?["Имя"]?.Value<string>() ?? string.Empty}{foundItem?["Отчество"]?.Value<string>() ?? string.Empty}"

                            };
                        }
                    }
                }

                // As in the other methods, the status is checked after parsing, so a parsed
                // subject is lost if the status fails.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при получении списка организаций:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
            }
            finally
            {
                _sbisSemaphore.Release();
            }

            return (res, localErr);
        }

        /// <summary>
        /// Downloads the bytes at url with the session header and tries up to five times on an
        /// unsuccessful status. It returns null bytes and an error text when the status never
        /// succeeds or a request throws.
        /// </summary>
        public async Task<(byte[] Data, string Error)> DownloadDocumentArchive(string url)
        {
            string localErr = String.Empty;
            byte[] archive = null;
            // The semaphore slot stays held through the retry delays, so slow retries reduce the
            // slots left for other calls.
            await _sbisSemaphore.WaitAsync();
            try
            {
                if (string.IsNullOrEmpty(_session))
                    throw new Exception("Отсутствует идентификатор сессии для СБИС.");

                var client = ReuseHttpClient();

                HttpResponseMessage response = null;
                int i = 1;
                while (i <= 5)
                {
                    // A network exception from GetAsync is not retried. It goes straight to the
                    // catch.
                    response = await client.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        archive = await response.Content.ReadAsByteArrayAsync();
                        break;
                    }
                    else
                    {
                        if (i == 5)
                        {
                            // On the fifth unsuccessful status this throws, so no delay follows
                            // the last try.
                            response.EnsureSuccessStatusCode();
                        }
                        // Waits grow by 500 ms per try: 500, 1000, 1500 and 2000 ms after tries 1
                        // to 4, which adds up to 5 seconds before the final attempt.
                        await Task.Delay(500 * i);
                        ++i;
                    }
                }
                // Reached only after a successful response, so this check passes.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при скачивании архива документа:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
            }
            finally
            {
                _sbisSemaphore.Release();
            }
            return (archive, localErr);
        }

        /// <summary>
        /// Reads one document by its SBIS id through the read-document method and maps the result
        /// to SbisApiDocument, including attachments and the latest event. On failure it returns
        /// null and an error text that includes the id.
        /// </summary>
        public async Task<(SbisApiDocument Document, string Error)> GetDocument(string docId)
        {
            _logger.Info($"Получение документа (Id = {docId})");

            SbisApiDocument res = null;
            string localErr = String.Empty;
            await _sbisSemaphore.WaitAsync();
            try
            {
                if (string.IsNullOrEmpty(_session))
                    throw new Exception("Отсутствует идентификатор сессии для СБИС.");

                var client = ReuseHttpClient();

                var payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.ПрочитатьДокумент", @params = new { Документ = new { Идентификатор = docId } }, id = 0 });

                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/service/?srv=1", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }
                // A missing result or an unreadable field makes the conversion throw. The
                // converter logs and rethrows, so this catch logs the same failure a second time
                // before reporting it.
                res = ConvertToSbisApiDocument(responseObj["result"]);

                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при получении документа (Id = {docId}):\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
            }
            finally
            {
                _sbisSemaphore.Release();
            }

            return (res, localErr);
        }

        /// <summary>
        /// Преобразование json ответа в SbisApiDocument
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private SbisApiDocument ConvertToSbisApiDocument(Newtonsoft.Json.Linq.JToken token)
        {
            // Fills one new document from the result token in a fixed order: main fields, then
            // attachments, then events.
            string localErr = string.Empty;
            SbisApiDocument res = new SbisApiDocument();
            try
            {
                //(номер, название, сумма, дата, срок, организация, подразделение, контрагент, автор, дата создания, file, signatures, events)

                ParseDoc(res, token);
                // Attachment parsing can throw on bad power-of-attorney data. Because the catch
                // rethrows, a partly filled document is never returned.
                ParseAttachments(res, token);
                ParseEvents(res, token);
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при чтении данных о документе:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
                // Rethrows after logging so that GetDocument reports the failure instead of
                // returning a partly filled document.
                throw;
            }

            return res;
        }

        /// <summary>
        /// Copies the main fields of the document. Dates that are missing or fail to parse leave
        /// their properties untouched, and so does a sum that is missing or fails to parse.
        /// </summary>
        private void ParseDoc(SbisApiDocument dto, Newtonsoft.Json.Linq.JToken token)
        {
            dto.SbisDocId = token["Идентификатор"]?.Value<string>();
            // As in ConvertToSbisDocEvent, the legal-entity block is read first and the individual
            // block is the fallback.
            dto.OrgInn = token["НашаОрганизация"]?["СвЮЛ"]?["ИНН"]?.Value<string>() ?? token["НашаОрганизация"]?["СвФЛ"]?["ИНН"]?.Value<string>();
            dto.OrgKpp = token["НашаОрганизация"]?["СвЮЛ"]?["КПП"]?.Value<string>() ?? token["НашаОрганизация"]?["СвФЛ"]?["КПП"]?.Value<string>();
            dto.CounteragentInn = token["Контрагент"]?["СвЮЛ"]?["ИНН"]?.Value<string>() ?? token["Контрагент"]?["СвФЛ"]?["ИНН"]?.Value<string>();
            dto.CounteragentKpp = token["Контрагент"]?["СвЮЛ"]?["КПП"]?.Value<string>() ?? token["Контрагент"]?["СвФЛ"]?["КПП"]?.Value<string>();

            var strDocDate = token["Дата"]?.Value<string>();
            // Document and due dates use day.month.year with no time, for example 05.03.2024.
            if (!String.IsNullOrWhiteSpace(strDocDate) && DateTime.TryParseExact(strDocDate, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime docDate))
            {
                dto.DocDate = docDate;
            }

            dto.DocNumber = token["Номер"]?.Value<string>();

            var strDocSum = token["Сумма"]?.Value<string>();
            // Parsed with the invariant culture, so the decimal separator must be a dot, as in
            // 1234.50.
            if (!String.IsNullOrWhiteSpace(strDocSum) && decimal.TryParse(strDocSum, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal docSum))
            {
                dto.DocSum = docSum;
            }

            var strDocTermDate = token["Срок"]?.Value<string>();
            if (!String.IsNullOrWhiteSpace(strDocTermDate) && DateTime.TryParseExact(strDocTermDate, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime docTermDate))
            {
                dto.DocTermDate = docTermDate;
            }

            dto.DocName = token["Название"]?.Value<string>();
            dto.Description = token["Примечание"]?.Value<string>();

            var strServerCreateDate = token["ДатаВремяСоздания"]?.Value<string>();
            // The creation time uses the same dotted time format as event times.
            if (!String.IsNullOrWhiteSpace(strServerCreateDate) && DateTime.TryParseExact(strServerCreateDate, "dd.MM.yyyy HH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime serverCreateDate))
            {
                dto.ServerCreateDateTime = serverCreateDate;
            }

            dto.DocType = token["Тип"]?.Value<string>();
            dto.DocSubType = token["Подтип"]?.Value<string>();
            dto.Direction = token["Направление"]?.Value<string>();

            dto.DocLinkForOrg = token["СсылкаДляНашаОрганизация"]?.Value<string>();
            dto.DocArchLink = token["СсылкаНаАрхив"]?.Value<string>();
            dto.DocPdfLink = token["СсылкаНаPDF"]?.Value<string>();

            // Состояние is indexed without a null check, so a document without a state block
            // throws here and the whole conversion fails.
            dto.StateCode = token["Состояние"]["Код"]?.Value<string>();
            dto.StateName = token["Состояние"]["Название"]?.Value<string>();

            // Stays null when the document has no department block.
            dto.DepartmentId = token["Подразделение"]?["Идентификатор"]?.Value<string>();
        }

        /// <summary>
        /// Maps every attachment, together with the powers of attorney found on its signatures. Bad
        /// power-of-attorney data throws and aborts the whole document conversion.
        /// </summary>
        private void ParseAttachments(SbisApiDocument dto, Newtonsoft.Json.Linq.JToken token)
        {
            // A Russian culture with a dot as time separator, so that validity dates written with
            // dotted times parse through DateTime.Parse.
            var cruInfo = CultureInfo.CreateSpecificCulture("ru-RU");
            cruInfo.DateTimeFormat.TimeSeparator = ".";

            var attachments = token["Вложение"]?.ToList();
            if (attachments != null)
            {
                // A new list is created only when the array has entries. With an empty array, the
                // loop below never runs.
                if (attachments.Any())
                    dto.Attachments = new List<SbisApiDocAttachment>();
                foreach (var item in attachments)
                {
                    //собственно получение приложения
                    SbisApiDocAttachment attachment = new SbisApiDocAttachment();

                    attachment.FormatVersion = item["ВерсияФормата"]?.Value<string>();

                    var strMediaDate = item["Дата"]?.Value<string>();
                    // Attachment dates use day.month.year with no time. A missing or unparsable
                    // date leaves MediaDate untouched.
                    if (!String.IsNullOrWhiteSpace(strMediaDate) && DateTime.TryParseExact(strMediaDate, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime mediaDate))
                    {
                        attachment.MediaDate = mediaDate;
                    }

                    attachment.SbisId = item["Идентификатор"]?.Value<string>();
                    attachment.MediaName = item["Название"]?.Value<string>();
                    attachment.MediaNum = item["Номер"]?.Value<string>();

                    attachment.MediaSubType = item["Подтип"]?.Value<string>();

                    var strMediaSum = item["Сумма"]?.Value<string>();
                    // The currency style also accepts a currency symbol and parenthesized
                    // negatives, which the document-level sum parsing does not.
                    if (!String.IsNullOrWhiteSpace(strMediaSum) && decimal.TryParse(strMediaSum, NumberStyles.Currency, CultureInfo.InvariantCulture, out decimal mediaSum))
                    {
                        attachment.MediaSum = mediaSum;
                    }

                    attachment.MediaType = item["Тип"]?.Value<string>();

                    attachment.CabinetLink = item["СсылкаВКабинет"]?.Value<string>();
                    attachment.HtmlLink = item["СсылкаНаHTML"]?.Value<string>();
                    attachment.PdfLink = item["СсылкаНаPDF"]?.Value<string>();

                    attachment.MediaFileName = item["Файл"]?["Имя"]?.Value<string>();
                    attachment.MediaFileLink = item["Файл"]?["Ссылка"]?.Value<string>();

                    // For each signature, every entry under the certificate's Доверенность array
                    // becomes one power-of-attorney record. InnConfidant is taken from the signing
                    // certificate's ИНН.
                    if (item["Подпись"] != null)
                    {
                        var signs = item["Подпись"]?.ToList();
                        foreach (var sign in signs)
                        {
                            sign["Сертификат"]?["Доверенность"]?.ToList()?.ForEach(m =>
                            {
                                // Guid.Parse and DateTime.Parse throw on a missing or malformed
                                // value, which ends the attachment loop and fails the whole
                                // document.
                                attachment.M4Ds.Add(new M4DClass()
                                {
                                    MRPoAId = Guid.Parse(m["ИдентификаторМЧД"]?.Value<string>()),
                                    BeginDate = DateTime.Parse(m["ДействительнаС"]?.Value<string>(), cruInfo),
                                    EndDate = DateTime.Parse(m["ДействительнаПо"]?.Value<string>(), cruInfo),
                                    InnPrincipal = m["ИННДоверителя"]?.Value<string>(),
                                    InnConfidant = sign["Сертификат"]?["ИНН"]?.Value<string>(),
                                    StorageSystem = m["СистемаХраненияМЧД"]?.Value<string>()
                                });
                            });
                        }
                    }
                    // Every attachment is appended, including those without signatures.
                    dto.Attachments.Add(attachment);
                }
            }
        }

        /// <summary>
        /// Picks the document's latest event in the same way as GetLatestEventIdDateTime and writes
        /// it into the document. The difference is that localEventDateTime survives between events.
        /// </summary>
        private void ParseEvents(SbisApiDocument dto, Newtonsoft.Json.Linq.JToken token)
        {
            //выборка данных по событиям
            var docEventTokens = token["Событие"]?.ToList();
            if (docEventTokens != null)
            {
                string localEventId = string.Empty;
                // Declared outside the loop, so an event whose time fails to parse inherits the
                // previous event's parsed time. Example: A at 10:00 then undated B gives B 10:00,
                // which is not later, so A stays.
                DateTime? localEventDateTime = null;

                foreach (var eventToken in docEventTokens)
                {
                    localEventId = eventToken["Идентификатор"]?.Value<string>();
                    var strEventDateTime = eventToken["ДатаВремя"]?.Value<string>();
                    if (!String.IsNullOrWhiteSpace(strEventDateTime) && DateTime.TryParseExact(strEventDateTime, "dd.MM.yyyy HH.mm.ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
                    {
                        localEventDateTime = dt;
                    }

                    // While the document has no event time, each event overwrites both fields,
                    // even an event with no parsed time.
                    if (!dto.EventDateTime.HasValue)
                    {
                        dto.EventDateTime = localEventDateTime;
                        dto.EventId = localEventId;
                    }
                    else
                    {
                        if (dto.EventDateTime.HasValue && localEventDateTime.HasValue)
                            if (dto.EventDateTime.Value < localEventDateTime.Value)
                            {
                                dto.EventDateTime = localEventDateTime;
                                dto.EventId = localEventId;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Получить сертификат подписи из личного хранилища
        /// </summary>
        /// <returns></returns>
        public X509Certificate2 GetCertFrmStorage()
        {
            // Opens the current user's personal store and lets the user pick one certificate
            // through a modal dialog.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            //открыть хранилище сертификатов
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection certificateCollection = new X509Certificate2Collection();
            foreach (var certItem in store.Certificates)
            {
                // Only certificates whose signature algorithm name contains ГОСТ or GOST are
                // offered.
                if (certItem.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || certItem.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                    certificateCollection.Add(certItem);
            }
            //выбор сертификата для автоматической подписи пакетов с сообщением
            var certSelectionCollection = X509Certificate2UI.SelectFromCollection(certificateCollection.Find(X509FindType.FindByTimeValid, DateTime.Now, true), "Выбор сертификата", "Выберите сертификат из следующего списка", X509SelectionFlag.SingleSelection);
            // Returns null when the user cancels or no certificate is offered.
            if (certSelectionCollection.Count > 0)
                return certSelectionCollection[0];

            return null;
        }

        /// <summary>
        /// Собственно аутентификация с помощью сертификата
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        public async Task<(bool connectStatus, string localErr)> AuthByCert(X509Certificate2 cert = null)
        {
            _logger.Info("Попытка аутентификации в СБИС по сертификату.");
            // Signs in with a certificate. When no certificate is passed, it uses the first
            // certificate that SBIS reports as registered among the valid GOST certificates in the
            // personal store. On success it returns true and stores the decrypted session id.
            bool res = false;
            _session = string.Empty;
            ConnectStatus = $"Вы не авторизованы в СБИС (Saby Docs)";
            string localErr = string.Empty;
            //если не передан сертификат
            if (cert == null)
            {
                //получим и проверим список доступных сертификатов
                var checkCerts = await CheckCertList();
                //список пустой
                if (checkCerts.Count() == 0)
                {
                    // Nothing is sent when SBIS reports no registered certificate; only this
                    // message is returned.
                    return (res, "В личном хранилище сертификатов ЭЦП не найдено подходящих для соединения с СБИС.");
                }

                //получаем из хранилища сертификат
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                //открыть хранилище сертификатов
                store.Open(OpenFlags.OpenExistingOnly);

                //Получить сертификат
                cert = store.Certificates.Find(X509FindType.FindByThumbprint, checkCerts.FirstOrDefault(), true)[0];

            }

            // Only the code from here on is covered by the catch. The store lookup above sits
            // outside it, so an exception there reaches the caller.
            try
            {
                // CheckCertList cleared the session again, so this client carries no session
                // header.
                var client = BuildNewHttpClient();

                //Query payload
                var payload = String.Empty;
                // Sends the certificate's DER bytes, without a private key, as Base64 in
                // ДвоичныеДанные.
                payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.АутентифицироватьПоСертификату", @params = new { Данные = new { ДвоичныеДанные = Convert.ToBase64String(ReadCertContent(cert)) } }, id = 0 });
                //            СБИС.АутентифицироватьПоСертификату: https://online.sbis.ru/help/integration/api-bj5g823/5c200a2901cd59157b9a8870

                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/auth/service/", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }
                // The raw result is replaced at once. It is Base64 text whose decoded bytes go
                // through CryptoHelper.DecryptMessage, and the UTF-8 text of the output becomes
                // the session id.
                _session = responseObj["result"]?.Value<string>();

                // A missing result makes FromBase64String throw, and the catch then reports the
                // exception message.
                byte[] encryptRawData = CryptoHelper.DecryptMessage(Convert.FromBase64String(responseObj["result"]?.Value<string>()));
                _session = Encoding.UTF8.GetString(encryptRawData);

                // Reached with an empty session only when the decrypted text is empty. The error
                // object is then read the same way as in AuthByLogin.
                if (string.IsNullOrEmpty(_session))
                {
                    localErr = responseObj["error"]["message"]?.Value<string>();
                }
                else
                {
                    // The status names the certificate subject through X509CertificateData.
                    ConnectStatus = $"Вы успешно авторизованы в СБИС (Saby Docs). Сертификат ЭЦП: {new X509CertificateData(cert).GetSertificateSubjectName()}";
                    _logger.Info(ConnectStatus);
                    res = true;
                }
                // As in AuthByLogin, the status is checked after parsing, so the server's message
                // wins in the catch.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                //при ошибках
                localErr = $"Ошибка при входе в СБИС по сертификату ЭЦП:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
                res = false;
            }
            return (res, localErr);
        }

        /// <summary>
        /// Получение списка сертификатов ЭЦП, для аутентификации
        /// </summary>
        /// <returns></returns>
        public async Task<string[]> CheckCertList()
        {
            _logger.Info("Попытка получения в СБИС списка сертификатов ЭЦП для аутентификации");

            // Returns the thumbprints that SBIS marks as registered for authentication, in the
            // order the server lists them. AuthByCert uses the first one.
            List<string> certStumps = new List<string>();
            // Calling this signs the factory out: the session and status are cleared even when the
            // lookup fails.
            _session = string.Empty;
            ConnectStatus = $"Вы не авторизованы в СБИС (Saby Docs)";
            string localErr = string.Empty;
            try
            {
                // With the session just cleared, this client carries no session header.
                var client = BuildNewHttpClient();

                //получаем из хранилища сертификат
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                //открыть хранилище сертификатов
                store.Open(OpenFlags.OpenExistingOnly);

                X509Certificate2Collection certCol = new X509Certificate2Collection();

                foreach (var certItem in store.Certificates)
                {
                    if (certItem.SignatureAlgorithm.FriendlyName.Contains("ГОСТ") || certItem.SignatureAlgorithm.FriendlyName.Contains("GOST"))
                        certCol.Add(certItem);
                }

                // Only certificates that are time-valid now and pass validation (validOnly true)
                // are sent to the server.
                X509Certificate2Collection validCertCollection = certCol.Find(X509FindType.FindByTimeValid, DateTime.Now, true);

                // Each entry pairs a thumbprint with the certificate's Base64 DER bytes. The
                // property names are the JSON field names SBIS expects.
                List<CertObject> certListJson = new List<CertObject>();
                foreach (var item in validCertCollection)
                {
                    certListJson.Add(new CertObject()
                    {
                        Отпечаток = item.Thumbprint,
                        ДвоичныеДанные = Convert.ToBase64String(ReadCertContent(item))
                    });
                }

                var payload = String.Empty;
                // Indented formatting changes only the whitespace of the request body, not its
                // content.
                payload = Newtonsoft.Json.JsonConvert.SerializeObject(new
                {
                    jsonrpc = "2.0",
                    method = "СБИС.СписокСертификатовДляАутентификации",
                    @params = new
                    {
                        Параметр = new { Данные = certListJson }
                    },
                    id = 0
                }, Newtonsoft.Json.Formatting.Indented);

                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/auth/service/", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }

                // ПОлучаем массив список сертификатов.
                foreach (var item in responseObj["result"]["Сертификат"])
                {
                    //если можно авторится по сертификату
                    if (item["Аутентификация"]["Зарегистрирован"]?.Value<string>() == "Да")
                    {
                        //то добавляем отпечаток в список
                        certStumps.Add(item["Отпечаток"]?.Value<string>());
                    }
                }

                // The status is checked after the thumbprints are read, so a failing status ends
                // in the catch while the thumbprints already gathered are still returned.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                //при ошибках
                localErr = $"Не удалось прлучить из СБИС список доступных сертификатов ЭЦП";
                // The error text is only logged, never returned. The caller sees an empty or
                // partial array and nothing else.
                _logger.Error(exp, localErr);
            }

            // An empty array means no suitable certificate was found or the request failed.
            // AuthByCert treats both cases the same way.
            return certStumps.ToArray();
        }

        /// <summary>
        /// Lists the departments of one organization. It records the call's timing, the response
        /// text and the finish in WatchFact.Elapsings, and returns departments collected so far
        /// plus an error text on failure.
        /// </summary>
        public async Task<(List<SbisApiDepartment> departments, string localErr)> GetBranches(string inn, string kpp)
        {
            _logger.Info($"Получение списка подразделений");

            List<SbisApiDepartment> res = new List<SbisApiDepartment>();
            string localErr = string.Empty;
            await _sbisSemaphore.WaitAsync();
            // Start time for the timing record. The finally block adds the record even when the
            // call fails.
            var watch = new Elapsing() { Info = $"SbisApiFactory.Exp. ИНН {inn} КПП {kpp}", Start = DateTime.Now };
            try
            {
                if (string.IsNullOrEmpty(_session))
                    throw new Exception("Отсутствует идентификатор сессии для СБИС.");

                var client = ReuseHttpClient();

                var payload = string.Empty;
                // Here a 10-digit INN is sent as a legal entity with KPP, and any other length is
                // sent as an individual with only the INN.
                if (inn.Length == 10) 
                {
                    payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.СписокПодразделений", @params = new { Параметр = new { Фильтр = new { Организация = new { СвЮЛ = new { ИНН = inn, КПП = kpp } } } } }, id = 0 });
                }
                else
                {
                    payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { jsonrpc = "2.0", method = "СБИС.СписокПодразделений", @params = new { Параметр = new { Фильтр = new { Организация = new { СвФЛ = new { ИНН = inn } } } } }, id = 0 });
                }

                var httpContent = new StringContent(payload, Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://online.sbis.ru/service/?srv=1", httpContent);

                //десериализуем результат
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync()) as Newtonsoft.Json.Linq.JObject;
                // Records the whole response text, or an empty value when parsing failed, together
                // with the current time.
                watch.ElapsePoint.Add($"responseObj {responseObj}", DateTime.Now.ToString());

                if (responseObj == null)
                {
                    localErr = "Не удалось прочитать ответ от сервиса СБИС";
                    throw new Exception("Ошибка при десериализации ответа СБИС");
                }

                // A reply without a Подразделение array leaves departments null, so the loop
                // throws and the catch reports it.
                var departments = responseObj["result"]["Подразделение"]?.ToList();
                foreach (var item in departments)
                {
                    res.Add(new SbisApiDepartment() { Name = item["Название"]?.Value<string>(), Code = item["Код"]?.Value<string>(), InnerId = item["Идентификатор"]?.Value<string>() });
                }
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exp)
            {
                localErr = $"Ошибка при получении списка организаций:\n\n{(string.IsNullOrEmpty(localErr) ? exp.Message : localErr)}";
                _logger.Error(exp, localErr);
            }
            finally
            {
                _sbisSemaphore.Release();
                // Adds the timing record after the slot is released, on success and failure alike.
                WatchFact.Elapsings.Add(watch);
            }

            return (res, localErr);
        }

        /// <summary>
        /// Returns the certificate's DER bytes without a private key. A null certificate gives an
        /// empty array, which Base64-encodes to empty text.
        /// </summary>
        public byte[] ReadCertContent(X509Certificate2 certificate)
        {
            if (certificate == null)
            {
                return new byte[0];
            }
            return certificate.Export(X509ContentType.Cert);
        }
    }
}
