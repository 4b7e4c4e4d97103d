/*
 * Downloads document message lists and their zip containers, either from the web API or from local
 * demo files and zip folders, and writes each new container to the database. excecReglament drives
 * a run: for each direction it pages through lists via tryLoadMessageList and loadMessageList,
 * fetches every document not yet stored, unzips it with ZipMan and saves it through DBWriter. The
 * shared Settings object holds the last-exchange position per direction. ExchangeDateTimeManager
 * reads that position to build each list request and advances it after a fully saved page, and
 * saveLastExchangeDates persists it at the end. Progress reaches listeners through sendMessage and
 * the two list-loaded events.
 */
using NLog;
using RENBERIO.QuasaNex.Taxcom.Engine.DataExchange;
using RENBERIO.QuasaNex.Taxcom.Engine.Infos;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.TaxCom;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace RENBERIO.QuasaNex.Taxcom.Engine {
    public class Exchange {
        private Settings Settings {
            get { return _settings; }
            set { _settings = value; }
        }

        private Settings _settings;

        /// <summary>
        /// Latest parsed list page, replaced by every loadMessageList call and read by
        /// excecReglament for paging and per-document work.
        /// </summary>
        private InfoMessageList _infoML;
        /// <summary>
        /// In-memory copy of the last list response, kept so lastResponceStream can rewind and
        /// re-read it.
        /// </summary>
        private Stream lrs;
        /// <summary>
        /// Zip paths from the receive and send folders, filled on first use of AllZipFiles.
        /// </summary>
        private IList<string> _allZips;

        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public event Action<string> sendMessage;

        public event Action<bool, DateTime?, DateTime?> onIncomingMessageListLoaded;

        public event Action<bool, DateTime?, DateTime?> onOutcomingMessageListLoaded;

        public Exchange() {
        }
        public Exchange(Settings settings) {
            Settings = settings;
        }
        /// <summary>
        /// Builds the path of the demo list file used when toLoadFromAPI is false. With testIndex
        /// fixed at 0, the inbound or outbound file of the first pair is chosen, under
        /// Settings.basePath.
        /// </summary>
        private string getExampleFileName(TaxComDirection direction) {
            int testIndex = 0;

            var filens = testIndex == 0 ? (TaxComDirection.tcdIn == direction ? "Демо Организация_Входящие.xml" : "Демо Организация_Исходящие.xml") :
                                 (TaxComDirection.tcdIn == direction ? "Контрагент Демо_Входящие.xml" : "Контрагент Демо_Исходящие.xml");

            return Path.Combine(Settings.basePath, filens);
        }
        /// <summary>
        /// Fetches one list page starting at the direction's stored last-exchange value, buffers it
        /// in lrs, parses it into _infoML and raises that direction's loaded event. Exceptions
        /// propagate to tryLoadMessageList, which turns them into false.
        /// </summary>
        private void loadMessageList(ExchangeDateTimeManager dtManager) {



            // With toLoadFromAPI false no client is created, and the page comes from the demo file
            // instead.
            TaxComApi _comApi = Settings.toLoadFromAPI ? new TaxComApi(Settings) : null;

            if (_comApi != null) {
                _comApi.GetMessageList(dtManager.direction, dtManager.LastExchDT);
                // If the API leaves ResponceStream null, the list load fails.
                if (_comApi.ResponceStream == null)
                    throw new InvalidOperationException("Пустой ответ при получении списка документов");
                setLRS(_comApi.ResponceStream);
            } else {
                var filen = getExampleFileName(dtManager.direction);
                setLRS(File.OpenRead(filen));
            }

            // Parsing reads lastResponceStream, which rewinds the buffered copy to the start
            // first.
            _infoML = InfoMessageList.InfoMessageListFromStream(dtManager.direction, lastResponceStream);
            execOnMessageListLoaded(dtManager.direction);

        }
        public InfoMessageList infoMessageList {
            get { return _infoML; }
        }
        /// <summary>
        /// Rewinds on every read, so each consumer sees the whole response. It is null until a list
        /// has been loaded.
        /// </summary>
        public Stream lastResponceStream {
            get {
                if (lrs != null) lrs.Seek(0, SeekOrigin.Begin);
                return lrs;
            }
        }
        /// <summary>
        /// A null source leaves the previous buffer in place. The copy's position is left at its
        /// end, and the getter above rewinds it.
        /// </summary>
        private void setLRS(Stream master) {
            if (master == null) return;
            lrs = new MemoryStream();
            master.CopyTo(lrs);
        }
        public ZipMan containerUnzip(string containerZipFile, string dstUnzipDir) {
            return new ZipMan(containerZipFile, dstUnzipDir);
        }
        public ZipMan containerUnzip(Stream streamZip) {
            return new ZipMan(streamZip);
        }
        /// <summary>
        /// Cached after the first call, so zip files added later are not seen by this instance.
        /// Directory.GetFiles throws if either folder is missing.
        /// </summary>
        private IEnumerable<string> AllZipFiles {
            get {
                if (_allZips == null) {
                    _allZips = Directory.GetFiles(Settings.ReceiveZipPath, "*.zip").Concat(Directory.GetFiles(Settings.SendZipPath, "*.zip")).ToList();
                }
                return _allZips;
            }
        }
        /// <summary>
        /// Finds a local zip whose file name without extension equals the internal id; for example,
        /// id abc matches abc.zip in either folder. Returns null when nothing matches, and the
        /// caller then reports the document as not found.
        /// </summary>
        private Stream fromFileByInternalId(string identifiersInternalId) {

            var zipPath = AllZipFiles.FirstOrDefault(fn => identifiersInternalId == Path.GetFileNameWithoutExtension(fn));
            Stream ret = null;
            if (!string.IsNullOrEmpty(zipPath) && File.Exists(zipPath)) {
                ret = File.OpenRead(zipPath);
            }
            return ret;
        }
        /// <summary>
        /// Each call creates a new API client, which logs in before the request. If the server
        /// returns no body, the result is an empty stream rather than null.
        /// </summary>
        public Stream receiveZipContainer(string docIdentifiersInternalId) {
            MemoryStream ms = new MemoryStream();
            TaxComApi _comApi = new TaxComApi(Settings);
            _comApi.GetMessage(docIdentifiersInternalId);
            if (_comApi.ResponceStream != null)
                _comApi.ResponceStream.CopyTo(ms);
            return ms;
        }
        /// <summary>
        /// A document already stored under the same DocFlowId and internal id is reported and
        /// skipped. This makes re-running a partly saved page harmless.
        /// </summary>
        private bool DocAbsentInDB(MessageListDocument doc) {
            if (DBWriter.documentExsists(doc.DocFlowId, doc.IdentifiersInternalId)) {
                execSendMessage(String.Format("Документ {0} - {1} уже находится в базе данных", doc.IdentifiersInternalId, doc.TransactionCode));
                return false;
            }
            return true;
        }
        public void containerToDB(TaxComDirection direction, ZipMan zipMan) {
            DBWriter writer = new DBWriter(direction, Settings, zipMan.Files);
            writer.Save();
        }
        /// <summary>
        /// Tests connectivity by certificate login regardless of LoadByCert, and returns true only
        /// when a token was obtained.
        /// </summary>
        public bool checkAPI() {
            TaxComApi _comApi = new TaxComApi(Settings);
            if (_comApi.certlogin()) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Any direction other than tcdIn raises the outgoing event. The arguments come from the
        /// page just parsed.
        /// </summary>
        private void execOnMessageListLoaded(TaxComDirection direction) {
            if (TaxComDirection.tcdIn == direction) {
                if (onIncomingMessageListLoaded != null) onIncomingMessageListLoaded(infoMessageList.IsLast, infoMessageList.LastRecordDateTime, infoMessageList.RequestDateTime);
                return;
            }
            if (onOutcomingMessageListLoaded != null) onOutcomingMessageListLoaded(infoMessageList.IsLast, infoMessageList.LastRecordDateTime, infoMessageList.RequestDateTime);
        }
        private void execSendMessage(string message) {
            if (sendMessage != null) sendMessage(message);
        }
        private void saveLastExchangeDates() {
            DBWriter.saveLastExchangeDate(Settings);
        }

        /// <summary>
        /// Maps a direction to the matching last-exchange string in Settings. Writes go straight
        /// into that shared object, so the next page request and the final save both see them.
        /// </summary>
        private class ExchangeDateTimeManager {
            private readonly Settings _settings;
            public readonly TaxComDirection direction;

            public ExchangeDateTimeManager(TaxComDirection D, Settings S) {
                _settings = S;
                direction = D;
            }

            public string LastExchDT {
                get {
                    return TaxComDirection.tcdIn == direction ? _settings.LastInboundDateTime : _settings.LastOutboundDateTime;
                }
                set {
                    if (TaxComDirection.tcdIn == direction)
                        _settings.LastInboundDateTime = value;
                    else
                        _settings.LastOutboundDateTime = value;
                }

            }

        }

        /// <summary>
        /// Runs one exchange with the given settings, requesting pages for each TaxComDirection
        /// value until IsLast. A failed list load ends that direction. A document that cannot be
        /// found or saved marks its page unsaved, and the loop for that direction stops without
        /// advancing the date. Example: a fully saved page with IsLast false whose last record is
        /// at time T sets LastExchDT to T, so the next request starts from T.
        /// </summary>
        public bool excecReglament(Settings settings) {
            Settings = settings;
            bool retVal = true;
            // Overwrites INN and KPP in the passed settings from the subject record before any
            // request is made.
            assignInnKpp(settings);

            execSendMessage(String.Format("{0}. Обмен данными...", Settings.OrgName));
            foreach (TaxComDirection comDir in Enum.GetValues(typeof(TaxComDirection))) {
                do {
                    execSendMessage(String.Format("Получение списка {0} документов ", TaxComDirection.tcdIn == comDir ? "входящих" : "исходящих"));
                    if (!tryLoadMessageList(comDir)) {
                        execSendMessage(String.Format("Ошибка при получении списка {0} документов ", TaxComDirection.tcdIn == comDir ? "входящих" : "исходящих"));
                        break;
                    }
                    execSendMessage(infoMessageList.MessageList.Any() ? "Список загружен" : "Новых документов нет");
                    bool pageSaved = true;
                    if (infoMessageList.MessageList.Any()) {
                        execSendMessage("Загрузка документов из списка");
                        foreach (var kvp in infoMessageList.MessageList) {
                            foreach (var doc in kvp.Value) {
                                if (DocAbsentInDB(doc)) {
                                    // The container comes either from the API or from the local
                                    // zip folders by internal id; only the local lookup can yield
                                    // null.
                                    Stream lastDocStream = Settings.toLoadFromAPI ? receiveZipContainer(doc.IdentifiersInternalId) : fromFileByInternalId(doc.IdentifiersInternalId);
                                    if (lastDocStream == null) {
                                        execSendMessage(String.Format("Документ {0} - {1}. Не найден и не загружен в БД.", doc.IdentifiersInternalId, doc.TransactionCode));
                                        pageSaved = false;
                                        continue;
                                    }
                                    ZipMan zm;
                                    if (!tryUnzipContainer(lastDocStream, out zm))
                                        execSendMessage(String.Format("Документ {0} - {1}. Повреждена структура файла. Сохранение в базе данных невозможно.", doc.IdentifiersInternalId, doc.TransactionCode));
                                    if (tryContainerToDB(comDir, zm)) {
                                        execSendMessage(String.Format("Документ {0} - {1} сохранен в базе данных", doc.IdentifiersInternalId, doc.TransactionCode));
                                    } else {
                                        execSendMessage(String.Format("Документ {0} - {1}  Ошибка при сохраниении в БД", doc.IdentifiersInternalId, doc.TransactionCode));
                                        pageSaved = false;
                                    }
                                }
                            }
                        }
                    }
                    // An unsaved page keeps the old date, so a later run requests the same page
                    // again, and documents that are already stored are skipped.
                    if (!pageSaved) break;
                    // Reached only when every document on the page was stored or already present.
                    new ExchangeDateTimeManager(comDir, Settings).LastExchDT = infoMessageList.LastRecordDateTimeAsString;
                } while (!infoMessageList.IsLast);
            }
            // Exchange dates are saved once, after both directions, advanced only by pages whose
            // documents were all saved.
            saveLastExchangeDates();
            execSendMessage("Процесс загрузки данных завершен");
            execSendMessage("");
            return retVal;
        }

        /// <summary>
        /// Converts a save exception into a logged false, so one bad container does not stop the
        /// whole run.
        /// </summary>
        private bool tryContainerToDB(TaxComDirection direction, ZipMan zipMan) {
            bool retVal = false;
            try {
                containerToDB(direction, zipMan);
                retVal = true;
            } catch (Exception ex) {
                _logger.Error(ex);
            }
            return retVal;
        }

        /// <summary>
        /// On failure, zipMan is set to null and the exception is logged.
        /// </summary>
        private bool tryUnzipContainer(Stream streamZip, out ZipMan zipMan) {
            bool retVal = false;
            try {
                zipMan = containerUnzip(streamZip);
                retVal = true;
            } catch (Exception ex) {
                _logger.Error(ex);
                zipMan = null;
            }
            return retVal;
        }

        /// <summary>
        /// Any failure while requesting, buffering or parsing the list becomes a logged false, and
        /// the caller ends that direction.
        /// </summary>
        private bool tryLoadMessageList(TaxComDirection direction) {
            bool retVal = false;
            try {
                // The date manager reads the shared Settings, so the request starts after the last
                // saved page's last record.
                ExchangeDateTimeManager edtm = new ExchangeDateTimeManager(direction, Settings);
                loadMessageList(edtm);
                retVal = true;
            } catch (Exception ex) {
                _logger.Error(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Looks up the subject by SubjectId and copies its INN and KPP into the given settings
        /// object.
        /// </summary>
        private void assignInnKpp(Settings settings) {
            SubjectRow sr = new SubjectFactory().GetSubjectRowByOrgId(settings.SubjectId);
            settings.INN = sr.Inn;
            settings.KPP = sr.Kpp;
        }
    }
}
