/*
 * Drives the exchange with the personal cabinet. It requests message lists and files through
 * short-lived Engine instances and parses the JSON into Message objects. Each message is converted
 * to a review and passed to a DBWriter, which pulls file contents back through getReviewFileData.
 * executeReglament is the main path: it pages through the message list by creation date, drops
 * duplicates by Id, writes every collected message, and reports the exchange time and the last
 * creation date to the caller. Progress text and typed MessageCabinetCBR notices go through the
 * onSendMessage callback, which does nothing until it is set, while failures are also logged to
 * NLog. The other public methods fetch single messages, users or files, and print to the console
 * for debugging.
 */
using RENBERIO.QuasaNex.CabinetCBR.Classes;
using RENBERIO.QuasaNex.CabinetCBR.Debug;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using RalleRo.Data;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.HttpExchange;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Diagnostics;
namespace RENBERIO.QuasaNex.CabinetCBR
{
    public class Reglament
    {
        readonly Settings settings;
        /// <summary>
        /// Set to false in the only constructor and readonly, so getBContentMessgeListOrNull takes
        /// the server branch.
        /// </summary>
        readonly bool isDesignMode;
        /// <summary>
        /// Used only in design mode: it flips to true after the first list request, so that later
        /// requests return only the last debug message.
        /// </summary>
        bool isDesignModeLastMessage;
        private readonly Logger _logger;
        //===================
        // messages
        // вывод сообщений вызывающей программе
        Action<Object> _onSendMessage;
        /// <summary>
        /// Message templates; those containing {0} are filled by SM or FM with the arguments passed
        /// alongside them.
        /// </summary>
        const string cNoContent = "Нет контента -- ";
        const string cJsonError = "Ошибка разбора JSON списка документов (getMessageList).";
        const string cReglamentStart = " {0} -- Исполнение регламента ";
        const string cExchangeProhibited = " {0} -- Обмен запрещен ";
        const string cSuccess = "Успешно";
        const string cConnect = "Подключение к личному кабинету";
        const string cConnectError = "Ошибка подключения";
        const string cDocListGet = "Получение списка документов";
        const string cDocListError = "Ошибка получения списка документов";
        const string cDocsListCount = "Количество документов в списке - {0}";
        const string cDocGet = "Получение документа {0}";
        const string cDocError = "Ошибка получения документа {0}";
        const string cReglamentEnd = "Исполнение регламента завершено";
        const string cFileGet = "{0} - Получение файла ";
        const string cFileError = "{0} - Ошибка получения файла";
        const string cFileContentError = "{0} -- Содержимое файла отсутствует";
        //=========================

        void dbgGetAllMessages()
        {
            // The message list comes from embedded debug data instead of the server. Each message
            // is written as in executeReglament, but the writer gets no subject or nomenclature
            // settings.
            byte[] bContent = RENBERIO.QuasaNex.CabinetCBR.Debug.DbgAllMessages.AllMessages2BytesUTF8();
            if (bContent != null && bContent.Length > 0)
            {
                IList<Message> messages = getMessageList(bContent);
                foreach (Message msg in messages)
                {
                    ReviewCabinetCB review = Utils.DtoToReview(msg);
                    DBWriter dBWriter = new DBWriter(review) {
                        onGetBlob = getReviewFileData,
                        onSetStringMessage = WriterStringMessage
                    };
                    // The callback forwards every writer notice to SM, so nothing is shown when
                    // onSendMessage is unset.
                    dBWriter.writeFlow(new Action<Object>(o => SM(o) ));
                }
            }
            else {
                SM(cNoContent + "getMessages");
            }
        }

        void WriterStringMessage(Object message)
        {
            SM(message);
        }

        public void getAllMessages()
        {
            using (Engine engine = getEngine())
            {
                // Requests the unfiltered list. An empty result, which Engine returns on any HTTP
                // failure, is only logged and is not reported through the callback.
                byte[] bContent = engine.getByteContent("messages"); 
                if (bContent != null && bContent.Length > 0) {
                    executeMessageList(bContent);
                }
                else {
                    logErrorText(cNoContent + "getMessages");
                }
            }
        }

        /// <summary>
        /// вызывает сервер для получения списка документов в массиве байт
        /// </summary>
        public byte[] LoadByteContentMessages(Dictionary<string, string> filter) { 
            byte[] bContent = null;
            // A new engine, and with it a new HttpClient, is created and disposed for this single
            // call.
            using (Engine engine = getEngine())
            {
                bContent = engine.getByteContentMessages(filter); 
            }
            return bContent;
        }
        /// <summary>
        /// On the server path a failed request yields an empty array rather than null, and
        /// executeReglament treats empty and null alike.
        /// </summary>
        protected byte[] getBContentMessgeListOrNull(Dictionary<string, string> filter) {
            byte[] bContent = null;
            // In design mode the first call returns the full debug list, and every later call
            // returns only the last debug message.
            if (isDesignMode)
            {
                if (isDesignModeLastMessage)
                {
                    bContent = DbgAllMessages.LastMessage2BytesUTF8();
                }
                else {
                    bContent = DbgAllMessages.AllMessages2BytesUTF8();
                    isDesignModeLastMessage = true;
                }
            }
            else {
                bContent = LoadByteContentMessages(filter);
            }
            return bContent;
        }
        protected static DateTime? dtOffsetToDt(DateTimeOffset? dto) {
            // Null stays null; any other value is expressed as a UTC DateTime.
            return dto?.UtcDateTime;
        }
        protected static string dtOffsetToStr(DateTimeOffset? dto) {
            // Returns the empty string for null, which getByteContentMessages then drops from the
            // query. Any other value is converted to UTC and formatted with invariant culture as
            // yyyy-MM-ddTHH:mm:ssZ. A DateTime argument is first converted implicitly, so an
            // Unspecified kind is read as local time.
            if (dto == null) return string.Empty;
            DateTimeOffset dt = dto.Value.ToUniversalTime();
            return dt.ToString(@"yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Field-by-field copy of the review's document and sender attributes onto an existing flow
        /// record; other flow fields are left as they were.
        /// </summary>
        protected void cabinetCbFlowFromReview(DocFlow_CabinetCB flow, ReviewCabinetCB review) {
            flow.LK_CB_DocFlowId = review.LK_CB_DocFlowId;
            flow.CorrelationId = review.CorrelationId;
            flow.GroupId = review.GroupId;
            flow.Type = review.Type;
            flow.Title = review.Title;
            flow.Text = review.Text;
            flow.CreationDate = review.CreationDate;
            flow.UpdatedDate = review.UpdatedDate;
            flow.Status = review.Status;
            flow.TaskName = review.TaskName;
            flow.RegNumber = review.RegNumber;
            flow.TotalSize = review.TotalSize;
            flow.Sender_Inn = review.Sender_Inn;
            flow.Sender_Ogrn = review.Sender_Ogrn;
            flow.Sender_Bik = review.Sender_Bik;
            flow.Sender_RegNum = review.Sender_RegNum;
            flow.Sender_DivisionCode = review.Sender_DivisionCode;
        }

        void hintText(string message)
        {
            SM(MessageCabinetCBR.msgHint(message));
        }
        void warningText(string message)
        {
            SM(MessageCabinetCBR.msgWarning(message));
        }
        void errorText(string message) {
            SM(MessageCabinetCBR.msgError(message));
        }
        /// <summary>
        /// Formats only when extra arguments are given, so a text containing braces that is passed
        /// alone is sent unchanged. Non-string objects such as MessageCabinetCBR pass through as
        /// the same object. Example: SM(cDocsListCount, "3") sends the count sentence ending in -
        /// 3.
        /// </summary>
        void SM(Object s, params Object[] s2) {
            if (_onSendMessage != null)
            {
                Object v = s2.Any() ? string.Format(s.ToString(),s2) : s;
                _onSendMessage(v);
            }
        }

        /// <summary>
        /// Follows the same formatting rule as SM but returns the text instead of sending it; used
        /// to build messages for errorText.
        /// </summary>
        string FM(Object s, params Object[] s2) {
            var v = s2.Any() ? string.Format(s.ToString(), s2) : s;
            return v.ToString();
        }

        /// <summary>
        /// Picks the download path by owner: a file without an OwnerReceipt is fetched as a message
        /// file, and any other file as a receipt file of the same document flow. A missing or
        /// zero-length stream reports an error and returns null. Otherwise the whole stream is
        /// copied into an array, and its size is reported with the current culture's group
        /// separators.
        /// </summary>
        public Byte[] getReviewFileData(ReviewFileInfo rFileInfo)
        {
            Byte[] result = null;
            Stream stream = (rFileInfo.OwnerReceipt == null) ? getMessageFileData(rFileInfo.OwnerReview.LK_CB_DocFlowId, rFileInfo.IdFileAsString) :  
                getReceiptFileData(rFileInfo.OwnerReview.LK_CB_DocFlowId, rFileInfo.OwnerReceipt.ReceiptId_AsString, rFileInfo.IdFileAsString);
            long streamLenght = (stream != null) ? stream.Length : 0;
            if (streamLenght == 0) {
                errorText(FM(cFileContentError,rFileInfo.Name));
            }
            else
            {
                result = Utils.ToByteArray(stream, streamLenght);
                SM(string.Format("{0} -- {1} байт", rFileInfo.Name, streamLenght.ToString("N0")));
            }
            return result;
        }
        /// <summary>
        /// Every call yields a fresh Engine, so each caller wraps it in using to release its
        /// HttpClient.
        /// </summary>
        Engine getEngine() { return Engine.createEngine(settings); }
        public Reglament(Settings settings)
        {
            this.settings = settings;
            this.isDesignMode = false;
            this.isDesignModeLastMessage = false;
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        private void logErrorText(string text, Exception e = null)
        {
            if (e == null)
                _logger.Error(text);
            else
                _logger.Error(e, text);
        }

        /// <summary>
        /// Used only for log entries: empty input gives a placeholder, and other input is decoded
        /// as UTF-8 and cut at 500 characters with a truncation marker.
        /// </summary>
        private static string previewBContent(byte[] bContent, int maxLen = 500)
        {
            if (bContent == null || bContent.Length == 0) return "<пусто>";
            string txt;
            try { txt = Encoding.UTF8.GetString(bContent); }
            catch { return string.Format("<{0} байт, не текст>", bContent.Length); }
            return txt.Length <= maxLen ? txt : txt.Substring(0, maxLen) + "...(обрезано)";
        }

        //только класс Reglament  вызывает
        public Action<Object> onSendMessage {
            get { return _onSendMessage; }
            set { _onSendMessage = value; }
        }

        /// <summary>
        /// выдаёт список пользователей, только для тестирования, объект '_onSendMessage' должне быть уже определён
        /// </summary>
        public void getUsers()
        {
            // The response is printed token by token to the console by dbgParceAsJSON, not through
            // the callback.
            using (Engine engine = getEngine())
            { 
                byte[] bContent = engine.getByteContent("profile/users");
                if (bContent != null && bContent.Length > 0)
                {
                    dbgParceAsJSON(bContent);
                }
                else {
                    logErrorText(cNoContent + "getUsers");
                }
            }
        }
        /// <summary>
        /// 'dbgLoadAllFiles' для отладки: загружает в отладчик 
        /// </summary>
        public void dbgLoadAllFiles(){
            // Called without an argument, so the default message id is used.
            Message message = getMessageByID(); //получить сообщение
            if (message == null) { 
                logErrorText("Сообщение не найдено ! dbgLoadAllFiles");
                return;
            }
            // Only lists file names and sizes; no file content is downloaded here.
            getAllFilesData(message); //загрузить все файлы из сообщения
        }
        /// <summary>
        /// выдаёт сообщение по идентификатору, messageID - идентификатор сообщения, если не указан, используется идентификатор по умолчанию
        /// </summary>
        public Message getMessageByID(String messageID= "378a7f5c-f06d-4027-870d-b2f900af962a") {
            using (Engine engine = getEngine())
            {
                // An empty result covers both HTTP failures and an empty body; in either case null
                // is returned after logging.
                byte[] bContent = engine.getByteContent(string.Format("messages/{0}", messageID));
                if (bContent != null && bContent.Length > 0)
                {
                    try
                    {
                        // Malformed JSON is logged with a preview of the body and yields null
                        // instead of propagating.
                        Message msg = JsonSerializer.Deserialize<Message>(bContent);
                        return msg;
                    }
                    catch (JsonException e)
                    {
                        logErrorText("Ошибка разбора JSON документа (getMessageByID). Содержимое: " + previewBContent(bContent), e);
                        return null;
                    }
                }
                else {
                    logErrorText(cNoContent + "getMessages");
                    return null;
                }
            }
        }
        /// <summary>
        /// разбирает список документов и выводит их идентификаторы и заголовки
        /// </summary>
        void executeMessageList(byte[] bContent)
        {
            // The deserializer can yield a null list for a JSON null, which is why the loop is
            // guarded.
            IList<Message> messages = getMessageList(bContent);
            if (messages != null)
            {
                foreach (Message msg in messages)
                {
                    SM(msg.Id.ToString());
                    // Each message produces two lines: its id, then its title indented by two
                    // spaces.
                    SM("  " + msg.Title.ToString());
                }
            }
        }
        IList<Message> getMessageList(byte[] bContent)
        {
            // Empty input yields an empty list instead of an exception.
            if (bContent == null || bContent.Length == 0) {
                logErrorText("Нет контента -- getMessageList");
                return Enumerable.Empty<Message>().ToList();
            }

            try
            {
                // A parse failure is reported through the callback and logged, then rethrown so
                // that executeReglament marks the run as failed.
                IList<Message> messages = JsonSerializer.Deserialize<IList<Message>>(bContent);
                return messages;
            }
            catch (JsonException e) {
                SM(cJsonError);
                logErrorText("Ошибка разбора JSON списка документов (getMessageList). Содержимое: \r" + previewBContent(bContent), e);
                throw;
            }
        }
        void dbgParceAsJSON(byte[] bContent)
        {
            // Trailing commas and comments are tolerated so that loosely written responses still
            // parse.
            var options = new JsonReaderOptions {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            };
            var reader = new Utf8JsonReader(bContent, options);

            // Prints property names, strings, booleans, numbers read as Int32, and a line break at
            // each object end; object starts, arrays and null tokens print nothing.
            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.True:
                        {
                            var val = reader.GetBoolean().ToString();
                            Console.Write("true");
                        }
                        break;
                    case JsonTokenType.False:
                        {
                            var val = reader.GetBoolean().ToString();
                            Console.Write("false");
                        }
                        break;
                    case JsonTokenType.EndObject:
                        Console.WriteLine();
                        break;
                    case JsonTokenType.PropertyName:
                        {
                            Console.WriteLine();
                            var txt = reader.GetString();
                            Console.Write(" ");
                            Console.Write(txt +": ");
                            
                        }
                        break;
                    case JsonTokenType.String:
                        
                        Console.Write(reader.GetString());
                        break;
                    case JsonTokenType.Number:
                        int i = reader.GetInt32();
                        Console.Write(" ");
                        Console.Write(i);
                        Console.WriteLine();
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// выдаёт поток с содержимым файла 'fileID' входящего в сообщение 'messageID', 'dbgLoadAllFiles' для отладки: загружает в отладчик 
        /// </summary>
        public Stream getMessageFileData(String messageID, String fileID)
        {
            // Command paths are relative to WebServerURL, and the ids are inserted as given.
            string command = string.Format("messages/{0}/files/{1}/download", messageID, fileID);
            return getFileStream(command);
        }
        /// <summary>
        /// добывает стрим
        /// </summary>
        Stream getFileStream(string command){
            // The engine is disposed when the method returns, and the stream taken from it is
            // handed to the caller.
            Stream stream = null;
            using (Engine engine = getEngine())
            {
                stream = engine.getStreamContent(command);
            }
            return stream;
        }

        /// <summary>
        /// для всех файлов сообщения, исключая файлы рецептов, выдаёт поток с содержимым файла
        /// </summary>
        public IEnumerable<Stream> getMessageFilesData(Message message)
        {
            // Lazy iterator: nothing is downloaded until enumeration, and each file is requested
            // when its turn comes. Files without an Id are skipped, and a message without an Id
            // yields nothing.
            if (message.Id == null) { yield break; }
            string messageID = message.Id.Value.ToString();
            foreach (var file in message.Files.Where(f => f.Id != null)) { 
                yield return getMessageFileData(messageID, file.Id.ToString());
            }
        }
        /// <summary>
        /// для всех файлов рецептов сообщения выдаёт поток с содержимым файла
        /// </summary>
        public IEnumerable<Stream> getMessageReceiptsFilesData(Message message)
        {
            // Only receipts with an Id and at least one file are visited; each of their files is
            // downloaded in turn as the sequence is enumerated.
            foreach (var rc in message.Receipts.Where(r => r.Id != null && r.Files.Any()))
            {
                foreach (var file in rc.Files)
                {
                    yield return getReceiptFileData(message.Id.ToString(), rc.Id.Value.ToString(), file.Id.Value.ToString());
                }
            }
        }

        /// <summary>
        /// выдаёт поток с содержимым файла 'fileID' входящего в рецепт сообщения 'messageID', 'dbgLoadAllFiles' для отладки: загружает в отладчик 
        /// </summary>
        public Stream getReceiptFileData(String messageID, String receiptID, String fileID)
        {
            string command = string.Format("messages/{0}/receipts/{1}/files/{2}/download", messageID, receiptID, fileID);
            return getFileStream(command);
        }

        void outTxt(string txt) {
            Console.WriteLine(txt);
        }
        /// <summary>
        /// выдаёт названия всех файлов сообщения, включая файлы рецептов, 'dbgLoadAllFiles' для отладки: загружает в отладчик 
        /// </summary>
        void getAllFilesName(Message  message)
        {
            // For a null message, prints a notice and stops.
            if (message == null) {
                outTxt("Сообщение отсутствует");
                return;
            }
            outTxt("Файлов в сообщении, всего: " + message.Files.Count);
            foreach (FileDto file in message.Files) {
                showFileNfo(file);
            }
            outTxt("Файлы в рецептах : ");
            // Receipt files are listed after the message's own files, flattened across all
            // receipts.
            foreach (var fileList in message.Receipts.Select(f => f.Files))
            {
                foreach (var file in fileList)
                {
                    showFileNfo(file);
                }
            }
        }
        void showFileNfo(FileDto file) { 
            Console.WriteLine(string.Format("Файл, размер: {0}, название: {1} ", file.Size, file.Name));
        }

        /// <summary>
        /// 'dbgLoadAllFiles' для отладки: загружает в отладчик 
        /// </summary>
        void getAllFilesData(Message message) {
            getAllFilesName(message);
        }
        //=========
        void smExchDate(DateTime dt)
        {
            // Sends a typed notice rather than text so the caller can pick up the exchange time as
            // a value; nothing is sent while no callback is set.
            if (_onSendMessage != null)
            {
                var msg = new MessageCabinetCBR(MessageCabinetCbrType.msgExchDateTime) { DT = dt };
                _onSendMessage(msg);
            }
        }
        void smCreationDate(DateTime dt)
        {
            // Same pattern as smExchDate, but the type marks the value as the last creation date,
            // which the caller can use as the start of the next run.
            if (_onSendMessage != null)
            {
                var msg = new MessageCabinetCBR(MessageCabinetCbrType.msgLastDateTime) { DT = dt };
                _onSendMessage(msg);
            }
        }
        /// <summary>
        /// выполняет настроенные регламенты
        /// </summary>
        public void executeReglament(DateTime? dtFrom, DateTime? dtTo)
        {
            SM(cReglamentStart, settings.OrgName);
            #region Проверка на разрешение обмена
            // A prohibited exchange ends the run right after the start notice, before any request
            // is made.
            if (settings.ExchangeProhibited)
            {
                SM(cExchangeProhibited, settings.OrgName);
                return;
            }
            #endregion
            SM("");
            // lastList accumulates every distinct message found, while messages holds the newest
            // batch, which is merged into lastList at the start of the next pass.
            IList<Message> lastList = Enumerable.Empty<Message>().ToList();  //прочитанный список документов
            IList<Message> messages = Enumerable.Empty<Message>().ToList();  //прочитанный список документов
            Message lastMsg = null;
            Byte[] bContent = null;
            bool fail = false;
            DateTime dtS = DateTime.Now;
            //...............
            SM(cDocListGet);
            //
            do
            {
                // Because merging happens at the top of the loop, the last non-empty batch is
                // added on the pass that then finds nothing new, so lastList is complete when the
                // loop ends.
                lastList = lastList.Concat(messages).ToList();
                //фильтр для списка документов
                Dictionary<string, string> filter = new Dictionary<string, string>
                {
                    { "MinDateTime", (lastMsg != null) ? dtOffsetToStr(lastMsg.CreationDate): (dtFrom != null) ? dtOffsetToStr(dtFrom.Value) : string.Empty},
                    { "MaxDateTime", (dtTo != null) ? dtOffsetToStr(dtTo.Value): string.Empty}
                };
                //==============================
                //вызываем сервер для получения списка документов
                bContent = getBContentMessgeListOrNull(filter);
                //==============================
                if (bContent == null || bContent.Length == 0) { 
                    // An empty or missing reply, even on a later page, aborts the whole run
                    // without writing the messages already collected.
                    fail = true;
                    break;
                }
                try
                {
                    //разбор списка документов в массиве байт 
                    messages = getMessageList(bContent).Where(w => !lastList.Any(a => a.Id.Equals(w.Id))).ToList();
                    // The next page starts at the creation date of the last new message. Example:
                    // a first reply A, B gives lastMsg B. The reply to B's date is B, C, of which
                    // only C is new. The reply to C's date is C alone, so nothing is new, the loop
                    // stops, and lastList holds A, B, C.
                    lastMsg = messages.LastOrDefault();
                }
                catch
                {
                    // Any exception ends the loop and marks the run as failed, including a
                    // rethrown JSON error or a null list from the parser.
                    messages = null;
                    fail = true;
                }
            } while (messages != null && messages.Any());
            if (fail) {
                SM(cDocListError);
                return;
            }
            //...............
            SM(cDocsListCount, lastList.Count.ToString());
            // Ends up holding the creation date of the last message in list order that has one,
            // which need not be the latest date.
            DateTime? dtLastCreate = null;
            foreach (Message msg in lastList) {
                SM("");
                SM(msg.Title);
                ReviewCabinetCB review = Utils.DtoToReview(msg);
                ReviewCabinetCB.setConfidential(review, null);  //до выяснений !!
                DBWriter dbWriter =new DBWriter(review) { 
                    onGetBlob = getReviewFileData,
                    onSetStringMessage = WriterStringMessage,
                    SubjectId = settings.SubjectId,
                    IndexNmc = settings.NomenclatureIndexNmc
                };
                // Messages are written in list order, and the writer fetches file contents through
                // getReviewFileData.
                dbWriter.writeFlow(new Action<Object>(o => SM(o)));
                if (review.CreationDate != null) {
                    dtLastCreate = review.CreationDate.Value;
                }
            }
            DateTime dtE = DateTime.Now;
            // The exchange time is reported even when the list was empty.
            smExchDate(dtE);
            if (dtLastCreate != null) {
                smCreationDate(dtLastCreate.Value);
            }
            //............
            SM("");
            SM(cReglamentEnd);
            // Minutes are truncated to a whole number and the seconds are the remainder, e.g. a
            // run of 125 seconds prints 02 minutes 05 seconds.
            SM("Время выполнения: {0} минут  {1} секунд", ((int)(dtE- dtS).TotalMinutes).ToString("00"), (dtE-dtS).Seconds.ToString("00"));
            SM("");
        }
    }
}
