/*
 * Runs the exchange with the remote cabinet service: it pages through the message list by date,
 * deserializes each page's JSON into Message objects, turns each message into a review, and passes
 * it to a DBWriter. DBWriter calls back into getReviewFileData to download the attachments. Every
 * HTTP call opens a fresh Engine inside a using block. Progress text and typed date notices go out
 * through the onSendMessage callback, and errors go to NLog. executeReglament is the main path;
 * the other public methods fetch single messages, users or file streams, and some print to the
 * console.
 */
using NLog;
using RENBERIO.QuasaNex.CabinetCBR.Classes;
using RENBERIO.QuasaNex.CabinetCBR.Debug;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using RalleRo.Data;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Utility.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace RENBERIO.QuasaNex.CabinetCBR
{
    /// <summary>
    /// Обмен с ЦБР
    /// </summary>
    public class Reglament
    {
        /// <summary>
        /// Provides OrgName, ExchangeProhibited and SubjectId here, and is handed to every Engine
        /// this class creates.
        /// </summary>
        private readonly Settings settings;
        /// <summary>
        /// When set, getBContentMessgeListOrNull reads canned DbgAllMessages data instead of
        /// calling the service.
        /// </summary>
        private readonly bool isDesignMode;
        /// <summary>
        /// Flips after the first canned read, so the first call returns all canned messages and
        /// every later call returns only the last one.
        /// </summary>
        private bool isDesignModeLastMessage;

        private readonly Logger _logger;

        /// <summary>
        /// Receives either formatted strings from SM or MessageCabinetCBR objects; while it is
        /// null, all progress output is dropped.
        /// </summary>
        private Action<object> _onSendMessage;

        #region Сообщения


        private const string cNoContent = "Нет контента -- ";

        private const string cJsonError = "Ошибка разбора JSON списка документов (getMessageList).";

        /// <summary>
        /// Texts with {0} are format strings filled in by SM through string.Format.
        /// </summary>
        private const string cReglamentStart = " {0} -- Исполнение регламента ";
        private const string cExchangeProhibited = " {0} -- Обмен запрещен ";

        private const string cSuccess = "Успешно";

        private const string cConnect = "Подключение к личному кабинету";
        private const string cConnectError = "Ошибка подключения";

        private const string cDocListGet = "Получение списка документов";
        private const string cDocListError = "Ошибка получения списка документов";
        private const string cDocsListCount = "Количество документов в списке - {0}";

        private const string cDocGet = "Получение документа {0}";
        private const string cDocError = "Ошибка получения документа {0}";

        private const string cReglamentEnd = "Исполнение регламента завершено";

        private const string cFileGet = "Получение файла {0}";
        private const string cFileError = "Ошибка получения файла {0}";

        #endregion

        #region Отладка



        /// <summary>
        /// Parses the canned message list and writes each message through DBWriter; unlike
        /// executeReglament it sets no SubjectId and does not call setConfidential.
        /// </summary>
        private void dbgGetAllMessages()
        {
            byte[] bcontent = DbgAllMessages.AllMessages2BytesUTF8();

            if (bcontent != null && bcontent.Length > 0)
            {
                var msgList = getMessageList(bcontent);
                foreach (var m in msgList)
                {
                    var dbwrtr = new DBWriter(Utils.DtoToReview(m))
                    {
                        onGetBlob = this.getReviewFileData,
                        onSetStringMessage = WriterStringMessage
                    };
                    dbwrtr.writeFlow();
                }
            }
            else
            {
                SM(cNoContent + "getMessages");
            }
        }
        #endregion

        /// <summary>
        /// Gives DBWriter a callback that takes one string and routes the text through SM without
        /// format arguments.
        /// </summary>
        void WriterStringMessage(string text)
        {
            SM(text);
        }

        /// <summary>
        /// Получить все сообщения
        /// </summary>
        public void getAllMessages()
        {
            
            // Fetches the unfiltered message list and only reports each message's id and title; an
            // empty response is logged and nothing is sent.
            using (Engine r = getEngine())
            {
                byte[] bContent = r.getByteContent("messages");
                if (bContent != null && bContent.Length > 0)
                {                    
                    executeMessageList(bContent);
                }
                else logErrorText(cNoContent + "getMessages");                
            }
            
        }

        public byte[] LoadByteContentMessages(Dictionary<string, string> filter)
        {
            byte[] result = null;

            // The Engine is disposed as soon as the list bytes are read, because the byte array
            // needs no live connection.
            using (Engine r = getEngine())
            {
                result = r.getByteContentMessages(filter);
            }

            return result;
        }        

        protected byte[] getBContentMessgeListOrNull(Dictionary<string, string> filter)
        {
            byte[] result = null;
            // The HTTP branch returns an empty array rather than null on failure, because
            // Engine.getByteContent starts from an empty array; callers check both.
            if (isDesignMode)
            {
                if (isDesignModeLastMessage)
                {
                    result = DbgAllMessages.LastMessage2BytesUTF8();
                }
                else
                {
                    result = DbgAllMessages.AllMessages2BytesUTF8();
                    isDesignModeLastMessage = true;
                }
            }
            else
            {
                result = LoadByteContentMessages(filter);
            }

            return result;
        }


        /// <summary>
        /// Converts the value to a UTC DateTime; a null input stays null.
        /// </summary>
        protected static DateTime? dtOffsetToDt(DateTimeOffset? dto)
        {
            if (!dto.HasValue) return null;
            return dto.Value.UtcDateTime;
        }

        /// <summary>
        /// A null input gives an empty string, which makes getByteContentMessages drop that filter
        /// entry; a value at 12:00 with offset +03:00 is written as 09:00:00 with a Z suffix in
        /// invariant culture.
        /// </summary>
        protected static string dtOffsetToStr(DateTimeOffset? dto)
        {
            if (!dto.HasValue) return string.Empty;
            var dt = dto.Value.ToUniversalTime();
            return dt.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Copies the identity, text, date, status, size and sender fields from the review; any
        /// other member of flow keeps its current value.
        /// </summary>
        protected void cabinetCbFlowFromReview(DocFlow_CabinetCB flow, ReviewCabinetCB review)
        {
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

       

        /// <summary>
        /// Serves as DBWriter's onGetBlob callback: a file with an OwnerReceipt is downloaded from
        /// the receipt path, otherwise from the message path. The stream is read into a byte array
        /// using its Length as the size, and null is returned when no stream came back.
        /// </summary>
        public byte[] getReviewFileData(ReviewFileInfo rFileInfo)
        {
            byte[] fileData = null;
            SM(cFileGet, rFileInfo.Name);

            Stream st = rFileInfo.OwnerReceipt == null
                ? getMessageFileData(rFileInfo.OwnerReview.LK_CB_DocFlowId, rFileInfo.IdFileAsString)
                : getReceiptFileData(rFileInfo.OwnerReview.LK_CB_DocFlowId, rFileInfo.OwnerReceipt.ReceiptId_AsString, rFileInfo.IdFileAsString);

            if (st == null)
                SM(cFileError, rFileInfo.Name);
            else
            {
                fileData = Utils.ToByteArray(st, st.Length);
                SM(cSuccess);
            }

            return fileData;
        }

        private Engine getEngine()
        {
            // Creates a new Engine, and so a new HttpClient, on every call; callers own it and
            // dispose it.
            return Engine.createEngine(settings);
        }

        public Reglament(Settings settings)
        {
            this.settings = settings;
            isDesignMode = false;
            isDesignModeLastMessage = false;
            _logger = NLog.LogManager.GetCurrentClassLogger();
        }

        private void logErrorText(string text, Exception e = null)
        {
            // With an exception the whole exception goes to NLog along with the text; without one
            // only the text is logged.
            if (e == null)
                _logger.Error(text);
            else
                _logger.Error(e, text);
        }

        private static string previewBContent(byte[] bContent, int maxLen = 500)
        {
            // Used only in log messages for bad JSON: the bytes are decoded as UTF-8 and cut to
            // 500 characters, not 500 bytes.
            if (bContent == null || bContent.Length == 0)
                return "<пусто>";
            string s;
            try { s = System.Text.Encoding.UTF8.GetString(bContent); }
            catch { return string.Format("<{0} байт, не текст>", bContent.Length); }
            return s.Length > maxLen ? s.Substring(0, maxLen) + "...(обрезано)" : s;
        }

        /// <summary>
        /// Should be set before executeReglament runs, because messages sent while it is null are
        /// lost.
        /// </summary>
        public Action<object> onSendMessage
        {
            get
            {
                return this._onSendMessage;
            }
            set
            {
                this._onSendMessage = value;
            }
        }

        /// <summary>
        /// Получить пользователей
        /// </summary>
        public void getUsers()
        {
            // Fetches profile/users and dumps its JSON tokens to the console; nothing is returned
            // or stored.
            using (Engine r = getEngine())
            {
                byte[] bContent = r.getByteContent("profile/users");
                if (bContent != null && bContent.Length > 0)
                {
                    dbgParceAsJSON(bContent);
                }
                else logErrorText("Нет контента -- getUsers");
            }
        }

        /// <summary>
        /// Отладка !
        /// </summary>
        public void dbgLoadAllFiles()
        {
            // Uses getMessageByID's default id; a null result is logged and stops the method.
            var message = getMessageByID();
            if (message == null)
            {
                logErrorText("Сообщение не найдено ! dbgLoadAllFiles");
                return;
            }

            getAllFilesData(message);
        }

        public Message getMessageByID(string messageID = "378a7f5c-f06d-4027-870d-b2f900af962a")
        {
            using (Engine r = getEngine())
            {
                // Returns null both for an empty response and for JSON that fails to deserialize,
                // with the error and a preview logged in each case.
                byte[] bContent = r.getByteContent(string.Format("messages/{0}", messageID));
                if (bContent != null && bContent.Length > 0)
                {
                    try
                    {
                        return JsonSerializer.Deserialize<Message>(bContent);
                    }
                    catch (System.Text.Json.JsonException ex)
                    {
                        logErrorText("Ошибка разбора JSON документа (getMessageByID). Содержимое: " + previewBContent(bContent), ex);
                        return null;
                    }
                }
                else 
                {
                    logErrorText("Нет контента -- getMessages");
                    return null;
                }
            }
        }

        private void executeMessageList(byte[] bContent)
        {
            // A parse failure in getMessageList is rethrown, so it propagates out of
            // getAllMessages to its caller.
            var msgList = getMessageList(bContent);
            if (msgList != null)
            {
                foreach (var m in msgList)
                {
                    SM(m.Id.ToString());
                    SM("  " + m.Title.ToString());
                }
            }
        }

        private IList<Message> getMessageList(byte[] bContent)
        {
            // Empty input yields an empty list rather than an exception, while malformed JSON is
            // reported through SM, logged and rethrown. executeReglament relies on that rethrow to
            // flag the error.
            if (bContent == null || bContent.Length == 0)
            {
                logErrorText("Нет контента -- getMessageList");
                return Enumerable.Empty<Message>().ToList();
            }

            try
            {
                // A body that is the JSON literal null deserializes to a null list, which is why
                // executeMessageList checks for null.
                return JsonSerializer.Deserialize<IList<Message>>(bContent);
            }
            catch (System.Text.Json.JsonException ex)
            {
                SM(cJsonError);
                logErrorText("Ошибка разбора JSON списка документов (getMessageList). Содержимое: \r" + previewBContent(bContent),ex);
                throw;
            }
        }

        /// <summary>
        /// Walks the JSON token by token and writes property names, strings, booleans and numbers
        /// to the console. Other token types such as StartObject, arrays and Null are skipped.
        /// </summary>
        private void dbgParceAsJSON(byte[] bContent)
        {
            // Reading a subset of the JSON byte sequence
            var options = new JsonReaderOptions
            {
                AllowTrailingCommas = true,
                CommentHandling = JsonCommentHandling.Skip
            };
            Utf8JsonReader reader = new Utf8JsonReader(bContent, options);

            while (reader.Read())
            {
                switch (reader.TokenType)
                {
                    case JsonTokenType.True:
                        {
                            var boolVal = reader.GetBoolean();
                            Console.Write("true");
                            break;
                        }
                    case JsonTokenType.False:
                        {
                            var boolVal = reader.GetBoolean();
                            Console.Write("false");
                            break;
                        }
                    case JsonTokenType.EndObject:
                        {
                            Console.WriteLine();
                            break;
                        }
                    case JsonTokenType.PropertyName:
                        {
                            Console.WriteLine();
                            string _PropertyName = reader.GetString();
                            Console.Write(" ");
                            Console.Write(_PropertyName + ": ");
                            break;
                        }
                    case JsonTokenType.String:
                        {
                            Console.Write(reader.GetString());
                            break;
                        }
                    case JsonTokenType.Number:
                        {
                            // Numbers are read as Int32, so a fractional or out-of-range value
                            // makes GetInt32 throw and ends the dump.
                            int numVal = reader.GetInt32();
                            Console.Write(" ");
                            Console.Write(numVal);
                            Console.WriteLine();
                            break;
                        }
                }
            }
        }

        public Stream getMessageFileData(string messageID, string fileID)
        {
            // Builds the download path from the message id and file id, relative to WebServerURL.
            var cmd = string.Format("messages/{0}/files/{1}/download", messageID, fileID);
            return getFileStream(cmd);
        }

        private Stream getFileStream(string command)
        {
            Stream result = null;
            // The Engine is disposed right after the stream is obtained, before the caller reads
            // from it.
            using (Engine r = getEngine())
            {
                result = r.getStreamContent(command);
            }
            return result;
        }

        /// <summary>
        /// A lazy iterator, so each download happens only when the sequence is enumerated. A
        /// message without an Id yields nothing, and files without an Id are skipped.
        /// </summary>
        public IEnumerable<Stream> getMessageFilesData(Message message)
        {
            if (!message.Id.HasValue)
                yield break;

            var messageID = message.Id.Value.ToString();

            foreach (var file in message.Files.Where(f => f.Id.HasValue))
            {
                yield return getMessageFileData(messageID, file.Id.ToString());
            }
        }

        public IEnumerable<Stream> getMessageReceiptsFilesData(Message message)
        {
            // Only receipts that have an Id and at least one file are visited, with one download
            // request per file.
            foreach (var receipt in message.Receipts.Where(r => r.Id.HasValue && r.Files.Any()))
            {
                foreach (var file in receipt.Files)
                {
                    yield return getReceiptFileData(message.Id.ToString(), receipt.Id.Value.ToString(), file.Id.Value.ToString());
                }
            }
        }

        public Stream getReceiptFileData(string messageID, string receiptID, string fileID)
        {
            var cmd = string.Format("messages/{0}/receipts/{1}/files/{2}/download", messageID, receiptID, fileID);
            return getFileStream(cmd);
        }

        private void outTxt(string txt)
        {
            System.Console.WriteLine(txt);
        }

        private void getAllFilesName(Message message)
        {
            // Prints the message file count, then the size and name of every message file and
            // every receipt file, to the console.
            if (message == null)
                outTxt("Сообщение отсутствует");

            outTxt("Файлов в сообщении, всего: " + message.Files.Count);

            foreach (var f in message.Files)
            {
                showFileNfo(f);
            }

            outTxt("Файлы в рецептах : ");
            foreach (var file in message.Receipts.Select(f => f.Files))
            {
                foreach (var f in file)
                {
                    showFileNfo(f);
                }
            }
        }

        private void showFileNfo(FileDto file)
        {
            System.Console.WriteLine(string.Format("Файл, размер: {0}, название: {1} ", file.Size, file.Name));
        }

        private void getAllFilesData(Message message)
        {
            getAllFilesName(message);            
        }       

        private void SM (string s, params string[] s2)
        {
            if (_onSendMessage != null)
            {
                // Formats only when arguments are passed, so plain text containing braces is sent
                // unchanged. For example, SM(cDocGet, "5") sends "Получение документа 5".
                var data = !(s2 != null && s2.Any()) ? s : string.Format(s, s2);
                _onSendMessage(data);
            }
        }

        private void smExchDate(DateTime dt)
        {
            // Sends a typed object rather than a string, so a subscriber can tell the exchange
            // time apart from progress text.
            if (_onSendMessage != null)
            {
                var data = (object)new MessageCabinetCBR(MessageCabinetCbrType.msgExchDateTime){ DT = dt };
                _onSendMessage(data);
            }
        }

        private void smCreationDate(DateTime dt)
        {
            if (_onSendMessage != null)
            {
                // Reports the creation date of the last written message as a typed object of its
                // own kind.
                var data = (object)new MessageCabinetCBR(MessageCabinetCbrType.msgLastDateTime){ DT = dt };
                _onSendMessage(data);
            }
        }

        /// <summary>
        /// First gathers the whole message list page by page, then writes each message through
        /// DBWriter. It ends by reporting the exchange time, the last creation date and the elapsed
        /// time. dtFrom and dtTo are DateTime values that convert implicitly to DateTimeOffset for
        /// dtOffsetToStr.
        /// </summary>
        public void executeReglament(DateTime? dtFrom, DateTime? dtTo)
        {
            SM(cReglamentStart, settings.OrgName);

            // When exchange is prohibited the start and prohibition notices are sent and nothing
            // is requested.
            if (settings.ExchangeProhibited)
            {
                SM(cExchangeProhibited, settings.OrgName);
                return;
            }

            IList<Message> msgList = Enumerable.Empty<Message>().ToList();
            IList<Message> list = Enumerable.Empty<Message>().ToList();
            Message lastMsg = null;
            byte[] bContent = null;
            bool errorOccured = false;
            DateTime startReglament = DateTime.Now;
            DateTime? lastMsgCreatnDate = null;

            SM(cDocListGet);
            // Each pass first appends the previous page to msgList. For example: page one returns
            // A, B; the next call, starting from B's date, returns B, C, which filters to C; a
            // third call returns only C, which filters to nothing, and the loop ends with msgList
            // = A, B, C.
            do
            {
                msgList = msgList.Concat(list).ToList();
                var mFilter = new Dictionary<string, string>();
                // After the first page the lower bound comes from the last new message in server
                // order; before that it comes from dtFrom, or is empty and so dropped from the
                // query.
                mFilter.Add("MinDateTime", lastMsg != null
                    ? dtOffsetToStr(lastMsg.CreationDate)
                    : (dtFrom.HasValue
                        ? dtOffsetToStr( dtFrom.Value)
                        : string.Empty));
                mFilter.Add("MaxDateTime", dtTo.HasValue ? dtOffsetToStr( dtTo.Value) : string.Empty);

                bContent = getBContentMessgeListOrNull(mFilter);

                // An empty or failed page counts as an error even after earlier pages succeeded,
                // and then no message is written at all.
                if (bContent == null || bContent.Length == 0)
                {
                    errorOccured = true;
                    break;
                }
                try
                {
                    // MinDateTime is inclusive, so messages already fetched come back again and
                    // are removed by id. Without this the loop would never end.
                    list = getMessageList(bContent).Where(w => !msgList.Any(x => x.Id == w.Id)).ToList();
                    // The next MinDateTime comes from this message's CreationDate; when list is
                    // empty the loop ends without using it.
                    lastMsg = list.LastOrDefault();
                }
                catch
                {
                    // A null list both ends the loop and marks the run as failed.
                    list = null;
                    errorOccured = true;
                }
            } while (list != null && list.Any());

            if (errorOccured)
            {
                // The run stops here, so a partly gathered list is never written.
                SM(cDocListError);
                return;
            }
            SM(cSuccess);
            SM(cDocsListCount, msgList.Count.ToString());
            foreach (var m in msgList)
            {
                SM(m.Title);

                // Converts the message to a review and applies setConfidential with null. DBWriter
                // then writes the review under settings.SubjectId and fetches attachments through
                // getReviewFileData.
                var review = Utils.DtoToReview(m);
                ReviewCabinetCB.setConfidential(review, null);
                var dbwrtr = new DBWriter(review)
                {
                    onGetBlob = this.getReviewFileData,
                    onSetStringMessage = WriterStringMessage,
                    SubjectId = settings.SubjectId
                };
                dbwrtr.writeFlow();
                // Ends up holding the creation date of the last message, in list order, that has
                // one, not necessarily the latest date.
                if (review.CreationDate.HasValue)
                    lastMsgCreatnDate = review.CreationDate.Value;
            }

            var endExchange = DateTime.Now;

            // Sent even when no messages were found, unlike the creation date below.
            smExchDate(endExchange);

            // Если тасков нет - останется старая дата
            if (lastMsgCreatnDate.HasValue)
                smCreationDate(lastMsgCreatnDate.Value);

            SM(string.Empty);
            SM(cReglamentEnd);
            // Minutes are the truncated total and seconds the remainder; 125 seconds elapsed give
            // "02" minutes and "05" seconds.
            SM("Время выполнения: {0} минут  {1} секунд", ((int)(endExchange - startReglament).TotalMinutes).ToString("00"), (endExchange - startReglament).Seconds.ToString("00"));
            SM(string.Empty);
        }
    }
}
