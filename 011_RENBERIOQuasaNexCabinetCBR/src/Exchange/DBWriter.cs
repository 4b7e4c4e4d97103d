/*
 * Stores an incoming review in the database. writeFlow saves the flow, links a nomenclature entry
 * when the flow is new, and saves the receipts. It then saves each file of the review and of its
 * receipts, decrypting encrypted ones when isOutBox holds. writeFlow reads SubjectId, IndexNmc and
 * onGetBlob, so they are set beforehand. Progress is reported as MessageCabinetCBR objects through
 * the onMessage callback. Decrypted content is stored as a separate child file linked to its
 * encrypted parent.
 */
using NLog;
using RalleRo.Data.Factories.CabinetCB;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Values;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class DBWriter
    {
        private readonly Logger _logger;
        public DBWriter(ReviewCabinetCB review)
        {
            this.review = review;
            onGetBlob = null;
            lstNomenclature = null;
            _logger = LogManager.GetCurrentClassLogger();
            NFactory = new NomenclatureFactory();
        }

        public static IList<int> getYearsBySubject(long subjectId)
        {
            return CabinetCbFlowFactory.getCabinetCbYearsBySubject(subjectId);
        }

        /// <summary>
        /// Supplies the raw bytes of a file. writeFlow calls it inside a lambda, so it runs only if
        /// the file factory asks for the media row. A null result yields no media row.
        /// </summary>
        public Func<ReviewFileInfo, byte[]> onGetBlob { get; set; }
        public Action<object> onSetStringMessage { get; set; } 
        /// <summary>
        /// Maps subject id to organisation name from the cabinet settings. An entry with an empty
        /// OrgName, or with a SubjectId that does not parse as long, is skipped. Two entries with
        /// the same parsed id make Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<long, string> getDictSubjects()
        { 
            var dictSubjects = new Dictionary<long, string>();
            foreach (var cbrSetting in ValuesFactory.getCabinetCBSettings())
            {
                var settings = cbrSetting.Value;
                var sOrgName = settings.ContainsKey("OrgName") ? settings["OrgName"] : string.Empty;
                var sSubjectId = settings.ContainsKey("SubjectId") ? settings["SubjectId"] : string.Empty;
                long iParseSubjectID = 0;
                if (!string.IsNullOrEmpty(sOrgName) && long.TryParse(sSubjectId, out iParseSubjectID))
                {
                    dictSubjects.Add(iParseSubjectID, sOrgName);
                }
            }
            return dictSubjects;
        }

        private readonly ReviewCabinetCB review;
        protected long FlowId { get { return review.FlowID; } set { review.FlowID = value; } }

        private NomenclatureFactory NFactory;
        /// <summary>
        /// Loaded from IndexNmc on the first new flow and reused after that, so changing IndexNmc
        /// later has no effect on this instance.
        /// </summary>
        private List<NomenclatureRow> lstNomenclature;

        public int SubjectId { get; set; }

        public string IndexNmc { get; set; }

        /// <summary>
        /// Добавление документа в БД 
        /// </summary>
        /// <param name="onMessage">обработчик сообщений о ходе записи</param>
        /// <returns></returns>
        public long writeFlow(Action<Object> onMessage)
        {
            bool newNmFlow = false; //new nomenclature item  

            // The factory sets newNmFlow through the ref argument. The returned id is written back
            // into the review so that the review passed to insertUpdateReceipt carries it.
            long n = CabinetCbFlowFactory.insertUpdateFlow(SubjectId, review, ref newNmFlow);
            review.FlowID = n;

            if (newNmFlow)
            {
                writeNomenclature(n);
            }

            CabinetCbFlowFactory.insertUpdateReceipt(review);

            // The review's own files come first, then each receipt's files; ToList fixes the set
            // before any saving starts.
            foreach (var rFile in review.Files.Concat(review.Receipts.SelectMany(s => s.Files)).ToList())
            {   
                try
                {
                    bool updateRequest = false;
                    bool existsFile = false;
                    if (CabinetCbFlowFactory.insertUpdateFile(rFile, () => getMediaRowOrNull(rFile, onGetBlob(rFile)), updateRequest, out existsFile))
                    {
                        if (existsFile)
                        {
                            onMessage(Text(string.Format("\"{0}\" -- уже присутствует в БД", rFile.Name)));
                            if (updateRequest)
                            {
                                onMessage(Text(string.Format("\"{0}\" -- данные перезаписаны в БД", rFile.Name)));
                            }
                        }

                        // Decryption is attempted for an encrypted file that was not stored
                        // before, or for a stored one when an update was requested.
                        if ((rFile.Encrypted && !existsFile) || existsFile && updateRequest)
                        {
                            if (!ReviewCabinetCB.isOutBox(review))
                            {
                                onMessage(warningText(
                                    string.Format("Файл \"{0}\" не расшифрован т.к. содержит конфиденциальные данные",
                                        rFile.Name)));
                            }
                            else
                            {
                                try
                                {
                                    // A null result from decriptAndSaveFile makes fi.Name throw,
                                    // which lands in the catch below and is reported as a
                                    // decryption error.
                                    ReviewFileInfo fi = decriptAndSaveFile(rFile);
                                    onMessage(Text(string.Format("Файл \"{0}\" расшифрован и добавлен в БД под именем \"{1}\" ", rFile.Name, fi.Name)));
                                }
                                catch 
                                {
                                    onMessage(errorText(string.Format("Ошибка расшифровки файла \"{0}\" ", rFile.Name)));
                                }   
                            }
                        }
                    }
                }
                catch
                {
                    // A failure while saving one file is reported, and the loop moves on, so one
                    // bad file does not abort the rest.
                    onMessage(errorText(string.Format("Ошибка при сохранении файла \"{0}\" ", rFile.Name)));
                    continue;
                }  
            }
             
            return n;
        }

        private void writeNomenclature(long flowId)
        {
            if (lstNomenclature == null)
            {
                lstNomenclature = NFactory.FetchNomenclatureListByIndexNmc(IndexNmc);
            }
            
            // The year is the review's creation year, or the current year when CreationDate is
            // empty. The first nomenclature row with that Year is used, and when none matches no
            // history row is written.
            int docYear = review.CreationDate.HasValue ? review.CreationDate.Value.Year : DateTime.Now.Year;

            NomenclatureRow nomenclature = lstNomenclature.FirstOrDefault(w => docYear == w.Year);
            if (nomenclature != null)
            {
                NomenclatureStoryRow storyRow = new NomenclatureStoryRow
                {
                    DocFlowId = flowId,
                    NomenclatureId = nomenclature.Id,
                    UserId = SecContext.Obj.CurrentUser.UserId,
                    InDate = DateTime.Now,
                    Remark = "Сообщение Переписки с Банком России"
                };
                NomenclatureStoryFactory storyF = new NomenclatureStoryFactory();
                storyF.SetNomenclature(storyRow, false);
            }
        }

        private object statusText(string message)
        {
            return message;
        }

        private object Text(string message)
        {
            return MessageCabinetCBR.msgHint(message); 
        }

        private object warningText(string message)
        {
            return MessageCabinetCBR.msgWarning(message);
        }

        private object errorText(string message)
        {
            return MessageCabinetCBR.msgError(message);
        }

        private MediaRow getMediaRowOrNull(ReviewFileInfo rFileInfo, byte[] blob)
        {
            // The extension is the text after the last dot, so "report.docx.enc" gives "enc". A
            // name without a dot yields the whole name, because Split always returns at least one
            // element.
            string[] partsWithDot = rFileInfo.Name.Split('.');
            String sExt = partsWithDot.Any() ? partsWithDot.Last() : string.Empty;
            if (blob != null)
            {
                return new MediaRow()
                {
                    Guid = rFileInfo.Id == null ? Guid.Empty : (Guid)rFileInfo.Id,
                    FileName = rFileInfo.Name,
                    ContentType = sExt,
                    Stream = blob,
                    InnerText = string.Empty,
                    DocRoot = false
                };
            }
            return null; 
        }

        public ReviewFileInfo decriptAndSaveFile(ReviewFileInfo masterFileInfo)
        {
            ReviewFileInfo decryptedFileInfo = null;

            // Returns null without decrypting when the file has no Id or the media store returns
            // no bytes.
            byte[] encryptedFile = masterFileInfo.Id == null ? null : new MediaFactory().GetFileBytes((Guid)masterFileInfo.Id);
            if (encryptedFile != null)
            {
                try
                {
                    Decryptor d = new Decryptor(encryptedFile);
                    byte[] decrypted = d.decrypt();
                    decryptedFileInfo = saveDecriptedFile(masterFileInfo, decrypted);
                }
                catch  (Exception e)
                {
                    _logger.Error(e);
                    throw;
                } 
            }

            return decryptedFileInfo;
        }

        private byte[] debugBlob()
        {
            return System.IO.File.ReadAllBytes("D:\\Wellaren\\_CBR\\ENC\\_PBR.docx.enc");
        }

        private ReviewFileInfo saveDecriptedFile(ReviewFileInfo masterFileInfo, byte[] blob)
        {
            // Looks for an earlier decrypted child by parent id, flow and receipt, using 0 when
            // there is no receipt, so repeated decryption reuses that record. Id.Value is non-null
            // here because the bytes were fetched by that Id.
            ReviewFileInfo decriptedFileInfo = CabinetCbFlowFactory.getReviewFileInfoByParent(masterFileInfo.Id.Value.ToString(), masterFileInfo.DocFlowId, masterFileInfo.ReceiptId.HasValue ? masterFileInfo.ReceiptId.Value : 0);
            if (decriptedFileInfo == null)
            {
                // A new child gets its own Guid, the name without ".enc", the decrypted size,
                // Encrypted false and Decrypted true. It points back to the encrypted file through
                // Parent_Id_File.
                decriptedFileInfo = ReviewFileInfo.createNew(masterFileInfo);
                decriptedFileInfo.Id = Guid.NewGuid();
                decriptedFileInfo.Name = deENC(masterFileInfo.Name); //Имя файла без приставки .enc
                decriptedFileInfo.Description = masterFileInfo.Description;
                decriptedFileInfo.SignedFile = null;
                decriptedFileInfo.Size = blob.Length;
                decriptedFileInfo.Encrypted = false; //признак, что файл расшифрован
                decriptedFileInfo.Decrypted = true;
                decriptedFileInfo.Parent_Id_File = masterFileInfo.Id == null ? null : masterFileInfo.Id.Value.ToString(); 
            }
            MediaRow mr = getMediaRowOrNull(decriptedFileInfo, blob);
            bool existsFile = false;
            // Passes true as the update request, unlike writeFlow, because the child record may
            // already exist from an earlier run.
            CabinetCbFlowFactory.insertUpdateFile(decriptedFileInfo, () => mr, true, out existsFile);
            return decriptedFileInfo; 
        }

        private string deENC(string nameDotEnc)
        {
            // Case-sensitive: "a.docx.enc" becomes "a.docx" by dropping four characters, while
            // "a.ENC" or a null name come back unchanged.
            if (!string.IsNullOrEmpty(nameDotEnc) && nameDotEnc.EndsWith(".enc"))
            {
                return nameDotEnc.Substring(0, nameDotEnc.Length - 4);
            }
            return nameDotEnc;
        }
    }

}
