/*
 * Saves a review to the database. writeFlow stores the flow under SubjectId, copies the returned
 * id onto the review, saves its receipts, then stores each file of the review and of its receipts.
 * File bytes come from the onGetBlob callback, which is invoked only inside the media-row delegate
 * given to the factory. Progress text goes to onSetStringMessage when it is set. New encrypted
 * files of an outbox review are read back, decrypted with Decryptor and stored as child files.
 * getDictSubjects separately maps subject ids to organisation names from the settings.
 */
using NLog;
using RalleRo.Data.Factories.CabinetCB;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Values;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.Media;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBERIO.QuasaNex.CabinetCBR.Exchange
{
    public class DBWriter
    {
        private readonly Logger _logger;

        private readonly ReviewCabinetCB review;

        /// <summary>
        /// An entry is kept only if it has a non-empty OrgName and a SubjectId that parses as long.
        /// For example, SubjectId "42" with OrgName "X" gives 42 → "X". A repeated id makes
        /// Dictionary.Add throw.
        /// </summary>
        public static Dictionary<long, string> getDictSubjects()
        {
            var _result = new Dictionary<long, string>();
            foreach (var item in ValuesFactory.getCabinetCBSettings())
            {
                var dict_subj = item.Value;

                string orgName = dict_subj.ContainsKey("OrgName") ? dict_subj["OrgName"] : string.Empty;
                string orgId_str = dict_subj.ContainsKey("SubjectId") ? dict_subj["SubjectId"] : string.Empty;

                long orgId_int = 0;
                if (!string.IsNullOrEmpty(orgName) && long.TryParse(orgId_str, out orgId_int))
                {
                    _result.Add(orgId_int, orgName);
                }
            }
            return _result;
        }

        /// <summary>
        /// Writer for doc flow
        /// </summary>
        /// <param name="review">Object with data</param>
        public DBWriter(ReviewCabinetCB review)
        {
            this.review = review;
            // onGetBlob must be set before writeFlow if the factory calls the media-row delegate.
            // Otherwise the Invoke throws, and that file is reported as a save error.
            this.onGetBlob = null;

            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returns the bytes of a file. A null result makes getMediaRowOrNull return null instead
        /// of a row.
        /// </summary>
        public Func<ReviewFileInfo, byte[]> onGetBlob { get; set; }

        /// <summary>
        /// Обработчик установки текста статуса
        /// </summary>
        public Action<string> onSetStringMessage { get; set; }

        /// <summary>
        /// Код субьекта
        /// </summary>
        public int SubjectId { get; set; }

        protected long FlowId
        {
            get { return review.FlowID; }
            set { review.FlowID = value; }
        }

        /// <returns>FlowId</returns>
        public long writeFlow()
        {
            long flowId = CabinetCbFlowFactory.insertUpdateFlow(SubjectId, review);

            // The id is put on the review before the receipts are saved, because the receipt save
            // receives the same review object.
            review.FlowID = flowId;

            CabinetCbFlowFactory.insertUpdateReceipt(review);

            // The review's own files come first, then the files of every receipt. ToList takes a
            // snapshot before the loop starts.
            foreach (var rFile in review.Files.Concat(review.Receipts.SelectMany(s => s.Files)).ToList())
            {
                // Each file has its own try, so one failure is reported and the loop goes on to
                // the next file.
                try
                {
                    bool owerwriteFile = false;
                    bool alreadyExist = false;
                    // The lambda holds back the blob fetch until the factory asks for a media row.
                    if (CabinetCbFlowFactory.insertUpdateFile(rFile, 
                                () => getMediaRowOrNull(rFile, onGetBlob.Invoke(rFile)), 
                                owerwriteFile, out alreadyExist))
                    {
                        if (!alreadyExist)
                        {
                            statusText(string.Format("\"{0}\" добавлен в БД", rFile.Name));
                        }
                        else
                        {
                            statusText(string.Format("\"{0}\"  уже присутствует в БД", rFile.Name));

                            if (owerwriteFile)
                            {
                                statusText(string.Format("\"{0}\" Данные перезаписаны в БД", rFile.Name));
                            }
                        }
                        // Because owerwriteFile is false here, only encrypted files that were just
                        // added reach decryption in this loop.
                        if ((rFile.Encrypted && !alreadyExist) || (alreadyExist & owerwriteFile))
                        {
                            if (!ReviewCabinetCB.isOutBox(review))
                            {
                                statusText(string.Format("Файл \"{0}\" не расшифрован т.к. содержит конфиденциальные данные", rFile.Name));
                            }
                            else
                            {
                                // A decryption failure gets its own message and does not reach the
                                // outer save-error catch. If decriptAndSaveFile returns null
                                // because the file has no Id or no stored bytes, reading
                                // encriptedInfo.Name throws and also lands here.
                                try
                                {
                                    var encriptedInfo = decriptAndSaveFile(rFile);
                                    statusText(string.Format("Файл \"{0}\" расшифрован и добавлен в БД под именем \"{1}\" ", rFile.Name, encriptedInfo.Name));
                                }
                                catch
                                {
                                    statusText(string.Format("Ошибка расшифровки файла \"{0}\" ", rFile.Name));
                                }
                            }
                        }
                    }
                }
                catch
                {
                    statusText(String.Format("Ошибка при сохранении файла \"{0}\" ", rFile.Name));
                }
            }
            return flowId;
        }

        private void statusText(string message)
        {
            if (onSetStringMessage != null)
            {
                onSetStringMessage.Invoke(message);
            }
        }

        /// <summary>
        /// The extension is the text after the last dot, so "report.pdf.enc" gives "enc". Split
        /// always returns at least one element, so a name with no dot gives the whole name.
        /// </summary>
        private MediaRow getMediaRowOrNull(ReviewFileInfo rFileInfo, byte[] blob)
        {
            string[] splitted = rFileInfo.Name.Split(new char[] { '.' });
            string extension = splitted.Any() ? splitted.Last() : string.Empty;

            if (blob != null)
            {
                return new MediaRow()
                {
                    Guid = rFileInfo.Id ?? Guid.Empty,
                    FileName = rFileInfo.Name,
                    ContentType = extension,
                    Stream = blob,
                    InnerText = string.Empty,
                    DocRoot = false
                };
            }
            else
            {
                return null;
            }
        }

        public ReviewFileInfo decriptAndSaveFile(ReviewFileInfo masterFileInfo)
        {
            ReviewFileInfo result = null;

            // The bytes are read back from MediaFactory by Id, which is the copy just stored, not
            // the onGetBlob callback.
            byte[] fileBlob = masterFileInfo.Id.HasValue ? (new MediaFactory()).GetFileBytes(masterFileInfo.Id.Value) : null;

            if (fileBlob != null)
            {
                try
                {
                    var decreptor = new Decryptor(fileBlob);
                    var decripted_blob = decreptor.decrypt();
                    result = saveDecriptedFile(masterFileInfo, decripted_blob);
                }
                catch (Exception ex)
                {
                    // The error is logged and then rethrown so that writeFlow can report it.
                    _logger.Error(ex);
                    throw;
                }
            }
            return result;
        }

        private ReviewFileInfo saveDecriptedFile(ReviewFileInfo masterFileInfo, byte[] blob)
        {
            // An existing decrypted child is looked up by parent id, flow and receipt (0 when
            // there is no receipt). Reusing it means a repeat run overwrites that record rather
            // than adding a new one. Id.Value is safe here because the bytes could only be loaded
            // when Id had a value.
            ReviewFileInfo result = CabinetCbFlowFactory.getReviewFileInfoByParent(masterFileInfo.Id.Value.ToString(), masterFileInfo.DocFlowId, masterFileInfo.ReceiptId.HasValue ? masterFileInfo.ReceiptId.Value : 0);

            if (result == null)
            {
                result = ReviewFileInfo.createNew(masterFileInfo);
                result.Id = Guid.NewGuid();
                result.Name = deENC(masterFileInfo.Name);
                result.Description = masterFileInfo.Description;
                result.SignedFile = null;
                // Size and the other fields are filled in only for a new record. A reused record
                // keeps its stored values.
                result.Size = blob.Length;
                result.Encrypted = false;
                result.Decrypted = true;
                result.Parent_Id_File = masterFileInfo.Id != null ? masterFileInfo.Id.Value.ToString() : null;
            }

            MediaRow mr = getMediaRowOrNull(result, blob);

            // Overwrite is on, so decrypting again replaces the stored bytes of the child file.
            bool owerwriteFile = true;
            bool alreadyExist;
            CabinetCbFlowFactory.insertUpdateFile(result, 
                () => mr, 
                owerwriteFile, out alreadyExist);

            return result;
        }

        private string deENC(string nameDotEnc)
        {
            // The check is case-sensitive: "a.xml.enc" becomes "a.xml", while "A.ENC" is left
            // unchanged.
            if (!string.IsNullOrEmpty(nameDotEnc) && nameDotEnc.EndsWith(".enc"))
            {
                return nameDotEnc.Substring(0, nameDotEnc.Length - 4);
            }
            else
            {
                return nameDotEnc;
            }
        }
    }
}
