/*
 * Persists exchanges of the DocFlow_CabinetCB type, with their receipts and files, through Entity
 * Framework, and turns stored rows back into ReviewCabinetCB review objects. Each public method
 * builds its own context with DbContextBuilder.Build() and disposes it before returning, so
 * entities handed back are detached from any context. A review is normally saved first with
 * insertUpdateFlow, which yields the flow Id. Receipts are then saved with insertUpdateReceipt,
 * and files with insertUpdateFile, which attaches file content through Media rows linked to the
 * flow by InterMedia. Reading goes the other way through DocFlow_CabinetCB2Review, which rebuilds
 * the review tree: the flow, its own files, its receipts and each receipt's files.
 */
using QuasaNex.Domain.Items.CabinetCB;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using NLog;
using QuasaNex.Domain.Items.Media;
using RalleRo.Data.Factories.Security;
using System.Collections.Concurrent;
using System.Runtime.Remoting.Contexts;

namespace RalleRo.Data.Factories.CabinetCB
{
    public class CabinetCbFlowFactory
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns true when any stored exchange has this LK_CB_DocFlowId. Unlike the other members
        /// it is an instance method, so callers need an object of this class.
        /// </summary>
        public bool exsistFlow(string LK_CB_DocFlowId)
        {
            bool res = false;
            using (var dbCtx = DbContextBuilder.Build())
            {
                res = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().FirstOrDefault(f => LK_CB_DocFlowId == f.LK_CB_DocFlowId) != null;
            }
            return res;
        }

        /// <summary>
        /// Returns null when no flow has this Id. The conversion runs inside the using block,
        /// before the context is disposed.
        /// </summary>
        public static ReviewCabinetCB getReviewCabinetCB(long flowID)
        {
            ReviewCabinetCB rcb = null;
            using (var dbCtx = DbContextBuilder.Build())
            {
                rcb = DocFlow_CabinetCB2Review(dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().FirstOrDefault(f => flowID == f.Id));
            }
            return rcb;
        }

        public static DocFlow_CabinetCB findFlowByDocFlowId(string LK_CB_DocFlowId)
        {
            DocFlow_CabinetCB df = null;
            using (var dbCtx = DbContextBuilder.Build())
            {
                df = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().FirstOrDefault(f => LK_CB_DocFlowId == f.LK_CB_DocFlowId);
            }
            return df;
        }

        /// <summary>
        /// Uses 0 to mean "not found", so callers must not treat 0 as a real flow Id.
        /// </summary>
        public static long flowIdByDocFlowId(string LK_CB_DocFlowId)
        {
            var df = findFlowByDocFlowId(LK_CB_DocFlowId);
            if (df == null)
                return 0;
            return df.Id;
        }

        /// <summary>
        /// Builds a new flow with defaults only. insertUpdateFlow then overwrites OrganiztionId and
        /// DocFlowDate. It needs a current user in SecContext, and all three timestamps take the
        /// local time of the call.
        /// </summary>
        private static DocFlow_CabinetCB createFlow()
        {
            return new DocFlow_CabinetCB
            {
                FlowType = 200,
                OrganiztionId = null,
                CounteragentId = null,
                LoadDate = DateTime.Now,
                LoadUserId = SecContext.Obj.CurrentUser.UserId,
                Scheme = null,
                DocFlowDate = DateTime.Now,
                IsArchive = false,
                StorageDate = DateTime.Now,
                StorageReason = null,
                HasMRPoA = false,
            };
        }
        /// <summary>
        /// Copies every exchange field from the review onto the entity. Flow-level fields set by
        /// createFlow are left alone.
        /// </summary>
        private static void updateCabinetCBFromReview(ReviewCabinetCB review, DocFlow_CabinetCB dst)
        {
            dst.LK_CB_DocFlowId = review.LK_CB_DocFlowId;
            dst.CorrelationId = review.CorrelationId;
            dst.GroupId = review.GroupId;
            dst.Type = review.Type;
            dst.Title = review.Title;
            dst.Text = review.Text;
            dst.CreationDate = review.CreationDate;
            dst.UpdatedDate = review.UpdatedDate;
            dst.Status = review.Status;
            dst.TaskName = review.TaskName;
            dst.RegNumber = review.RegNumber;
            dst.TotalSize = review.TotalSize;
            dst.Sender_Inn = review.Sender_Inn;
            dst.Sender_Ogrn = review.Sender_Ogrn;
            dst.Sender_Bik = review.Sender_Bik;
            dst.Sender_RegNum = review.Sender_RegNum;
            dst.Sender_DivisionCode = review.Sender_DivisionCode;
            dst.Confidential = review.Confidential;
        }
        /// <summary>
        /// Upserts a flow keyed by review.LK_CB_DocFlowId and returns its database Id, also writing
        /// it into review.FlowID.
        /// </summary>
        public static long insertUpdateFlow(int SuvbjectId, ReviewCabinetCB review)
        {
            long flowID = 0;
            using (var dbCtx = DbContextBuilder.Build())
            {
                // An existing exchange is matched only by its LK_CB_DocFlowId string, not by
                // review.FlowID.
                var df = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().FirstOrDefault(f => review.LK_CB_DocFlowId == f.LK_CB_DocFlowId);
                bool isNew = df == null;
                if (df == null)
                {
                    df = createFlow();
                    df.OrganiztionId = SuvbjectId;
                    df.DocFlowDate = review.CreationDate;
                    dbCtx.DocFlow.Add(df);
                }
                // сохранение тоько при отличии UpdatedDate
                if (isNew || (df.UpdatedDate.GetValueOrDefault() != review.UpdatedDate.GetValueOrDefault()))
                    updateCabinetCBFromReview(review, df);
                // SaveChanges runs even when nothing changed. For a new flow this is the call that
                // assigns df.Id, which the next lines read.
                dbCtx.SaveChanges(); // сохранение и получение df.Id
                if (review.FlowID != df.Id)
                    review.FlowID = df.Id;
                flowID = review.FlowID;
            }

            return flowID;
        }
        /// <summary>
        /// As insertUpdateFlow; isNew tells whether the exchange was not yet in the database.
        /// </summary>
        public static long insertUpdateFlow(int SuvbjectId, ReviewCabinetCB review, ref bool isNew)
        {
            // The existence check runs in a separate context before the upsert, so it reflects the
            // database as it was just before insertUpdateFlow runs.
            isNew = findFlowByDocFlowId(review.LK_CB_DocFlowId) == null;
            return insertUpdateFlow(SuvbjectId, review);
        }

        /// <summary>
        /// Years of the organisation's exchanges by CreationDate, ascending.
        /// </summary>
        public static IList<int> getCabinetCbYearsBySubject(long subjectId)
        {
            using (var dbCtx = DbContextBuilder.Build())
            {
                // Rows without a CreationDate are skipped. For example, creation dates in 2021-03,
                // 2019-05 and 2021-11 give [2019, 2021].
                return dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().Where(w => w.OrganiztionId == subjectId && w.CreationDate.HasValue)
                    .Select(s => s.CreationDate.Value.Year).Distinct().OrderBy(y => y).ToList();
            }
        }

        /// <summary>
        /// Если квитанция существует, то ничего не делать
        /// иначе создать квитанцию и записать идентификтор ReviewReceipt.Id
        /// </summary>
        /// <param name="review">обзор уведомления</param>
        public static void insertUpdateReceipt(ReviewCabinetCB review)
        {
            // An empty Receipts collection opens no context at all.
            if (review.Receipts.Any())
            {
                using (var dbCtx = DbContextBuilder.Build())
                {
                    foreach (var R in review.Receipts)
                    {
                        // A receipt is matched by its owning flow Id together with the string form
                        // of its receipt id. The same receipt id under another flow is a different
                        // row.
                        var rec = dbCtx.CabinetCB_Receipts.FirstOrDefault(f => R.CabinetCB_Id == f.CabinetCB_Id && R.ReceiptId_AsString == f.Receipt_Id);
                        if (rec == null)
                        {
                            rec = new CabinetCB_Receipt
                            {
                                CabinetCB_Id = R.CabinetCB_Id,
                                Receipt_Id = R.ReceiptId_AsString,
                                ReceiveTime = R.ReceiveTime,
                                StatusTime = R.StatusTime,
                                Status = R.Status,
                                Message = R.Message,
                            };
                            dbCtx.CabinetCB_Receipts.Add(rec);
                        }
                        else
                        {
                            // An existing receipt is not skipped: all its fields are overwritten
                            // from R.
                            updateRecepts_DocFlow_CabinetCB(R, rec);
                        }
                        // Saving inside the loop gives each new receipt its generated Id before
                        // R.Id is read. This means one database round trip per receipt.
                        dbCtx.SaveChanges();
                        R.Id = rec.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Adds or refreshes the Media row identified by mr.Guid in the caller's context. It does
        /// not save; insertUpdateFile calls SaveChanges after it.
        /// </summary>
        private static void insertUpdateMedia(SafeKeepEntities dbCtx, long docFlowId, MediaRow mr)
        {
            var media = dbCtx.Media.FirstOrDefault(f => f.guides == mr.Guid);
            if (media == null)
            {
                // contentType is the text after the last dot. For example, "act.v2.pdf" gives
                // "pdf", and a name without a dot gives the whole name, since Split always returns
                // at least one element.
                var strs = mr.FileName.Split('.');
                var x1 = strs.Any() ? strs.Last() : string.Empty;
                media = new Media
                {
                    guides = mr.Guid,
                    FileName = mr.FileName,
                    contentType = x1,
                    InnerText = string.Empty,
                    DocRoot = false,
                };
                var m2 = dbCtx.Media.Add(media);
                // Привязка
                var docInter = new InterMedia
                {
                    Media = m2,
                    DocFlowId = docFlowId
                };
                dbCtx.InterMedia.Add(docInter);
            }
            if (media != null)
            {
                // Both new and existing media get the stream from mr, so a repeated call replaces
                // the stored content.
                media.stream = mr.Stream;
            }
        }

        /// <summary>
        /// Finds a file by its parent file id within a flow and builds a ReviewFileInfo for it,
        /// with the whole flow review as its owner. ReceiptId 0 matches a file of any receipt or of
        /// the flow itself. Returns null when no file matches.
        /// </summary>
        public static ReviewFileInfo getReviewFileInfoByParent(string ParentIdFile, long docFlowId, long ReceiptId)
        {
            ReviewFileInfo nfo = null;
            var f = findCabinetCBFileByParentId(ParentIdFile, docFlowId, ReceiptId);
            if (f != null)
            {
                var review = getReviewCabinetCB(docFlowId);
                // When the file belongs to a receipt, the ReviewReceipt created here carries only
                // that receipt's Id.
                nfo = new ReviewFileInfo(review, f.Receipts_Id.HasValue ? new ReviewReceipt(review) { Id = f.Receipts_Id.Value } : null);
                updateReviewFileInfo(f, nfo);
            }
            return nfo;
        }

        /// <summary>
        /// вставит или обновит файл 
        /// </summary>
        /// <param name="rFile">сведения о файле, включая флаг расшифрованности</param>
        /// <param name="getMRow">функция получения файла</param>
        /// <param name="updIfExists">true - обновит существующий</param>
        /// <param name="alreadyExists">файл существует</param>
        /// <returns>true - файл обновлён/создан</returns>
        public static bool insertUpdateFile(ReviewFileInfo rFile,
            Func<MediaRow> getMRow,
            bool updIfExists,
            out bool alreadyExists)
        {
            var isUpdated = false;
            var flowId = rFile.DocFlowId;
            // A missing ReceiptId becomes 0, which the lookups below read as "any receipt or
            // none".
            var receiptId = rFile.ReceiptId.HasValue ? rFile.ReceiptId.Value : 0;
            using (var dbCtx = DbContextBuilder.Build())
            {
                // Decrypted files are looked up by parent id in a separate context, and other
                // files by their own id in dbCtx. Either result is used only to test existence,
                // because an existing file record is never modified here.
                var f = rFile.Decrypted ? findCabinetCBFileByParentId(rFile.Parent_Id_File, flowId, receiptId)
                    : findCabinetCB_File(dbCtx, rFile.IdFileAsString, flowId, receiptId);
                alreadyExists = (f != null);
                // getMRow is called only for a new file or when updIfExists is set. For example,
                // an existing file with updIfExists false leaves mr null, so the method returns
                // false with alreadyExists true and reads no content.
                var mr = !alreadyExists | updIfExists ? getMRow() : null;
                if (mr != null)
                {
                    if (!alreadyExists)
                    {
                        f = createFileFromReview(rFile);
                        dbCtx.CabinetCB_Files.Add(f);
                        updateFile_CabinetCB(rFile, f);
                        // The file row is saved before the media is touched. insertUpdateMedia
                        // links media to rFile.DocFlowId, not to the file row.
                        dbCtx.SaveChanges();
                    }
                    insertUpdateMedia(dbCtx, rFile.DocFlowId, mr);
                    dbCtx.SaveChanges();
                    isUpdated = true;
                }
            }
            return isUpdated;
        }

        /// <summary>
        /// Opens its own context, so a file it returns is not tracked by the caller's context.
        /// Example: ReceiptId 5 matches only files with Receipts_Id 5; ReceiptId 0 matches the
        /// flow's files whatever their Receipts_Id.
        /// </summary>
        private static CabinetCB_File findCabinetCBFileByParentId(string ParentIdFile, long DocFlowId, long ReceiptId)
        {
            CabinetCB_File file = null;
            using (var dbCtx = DbContextBuilder.Build())
            {
                file = dbCtx.CabinetCB_Files
                    .FirstOrDefault(f => DocFlowId == f.CabinetCB_Id &&
                        ParentIdFile == f.Parent_Id_File &&
                        (0 == ReceiptId || ReceiptId == f.Receipts_Id)
                    );
            }
            return file;
        }

        /// <summary>
        /// Same receipt rule as findCabinetCBFileByParentId, but the file is matched by its own id
        /// and the query runs in the context the caller passes.
        /// </summary>
        private static CabinetCB_File findCabinetCB_File(SafeKeepEntities dbCtx, string IdFileAsString, long DocFlowId, long ReceiptId = 0)
        {
            return dbCtx.CabinetCB_Files.FirstOrDefault(f => IdFileAsString == f.Id_File && DocFlowId == f.CabinetCB_Id &&
                                                        (ReceiptId == 0 || ReceiptId == f.Receipts_Id)
                                                    // Файл может принадлежать квитанции или уведомлению; 
                                                    );
        }

        /// <summary>
        /// Sets only the ownership keys. updateFile_CabinetCB fills the remaining columns
        /// afterwards.
        /// </summary>
        private static CabinetCB_File createFileFromReview(ReviewFileInfo nfo)
        {
            return new CabinetCB_File
            {
                CabinetCB_Id = nfo.DocFlowId,
                Receipts_Id = nfo.ReceiptId,
            };
        }

        private static void updateFile_CabinetCB(ReviewFileInfo src, CabinetCB_File dst)
        {
            dst.Id_File = src.IdFileAsString;
            dst.Name = src.Name;
            dst.Description = src.Description;
            dst.Encrypted = src.Encrypted;
            dst.Decrypted = src.Decrypted;
            dst.SignedFile = src.SignedFileAsString;
            dst.Size = src.Size;
            dst.Parent_Id_File = src.Parent_Id_File;
        }

        /// <summary>
        /// Reverses updateFile_CabinetCB with defaults. Ids that do not parse become Guid.Empty,
        /// null flags become false, and a null size becomes 0.
        /// </summary>
        private static void updateReviewFileInfo(CabinetCB_File src, ReviewFileInfo dst)
        {
            dst.Id = Guid.TryParse(src.Id_File, out Guid f) ? f : Guid.Empty;
            dst.Name = src.Name;
            dst.Description = src.Description;
            dst.Encrypted = src.Encrypted.HasValue ? src.Encrypted.Value : false;
            dst.Decrypted = src.Decrypted.HasValue ? src.Decrypted.Value : false;
            dst.SignedFile = Guid.TryParse(src.SignedFile, out Guid a) ? a : Guid.Empty;
            dst.Size = src.Size.HasValue ? src.Size.Value : 0;
            dst.Parent_Id_File = src.Parent_Id_File;
        }

        /// <summary>
        /// Copies the same exchange fields as updateCabinetCBFromReview, but between two entities.
        /// </summary>
        private static void updateCabinetCB(DocFlow_CabinetCB src, DocFlow_CabinetCB dst)
        {
            dst.LK_CB_DocFlowId = src.LK_CB_DocFlowId;
            dst.CorrelationId = src.CorrelationId;
            dst.GroupId = src.GroupId;
            dst.Type = src.Type;
            dst.Title = src.Title;
            dst.Text = src.Text;
            dst.CreationDate = src.CreationDate;
            dst.UpdatedDate = src.UpdatedDate;
            dst.Status = src.Status;
            dst.TaskName = src.TaskName;
            dst.RegNumber = src.RegNumber;
            dst.TotalSize = src.TotalSize;
            dst.Sender_Inn = src.Sender_Inn;
            dst.Sender_Ogrn = src.Sender_Ogrn;
            dst.Sender_Bik = src.Sender_Bik;
            dst.Sender_RegNum = src.Sender_RegNum;
            dst.Sender_DivisionCode = src.Sender_DivisionCode;
            dst.Confidential = src.Confidential;
        }

        /// <summary>
        /// Copies the base flow fields through each entity's DocFlow property, then the exchange
        /// fields through updateCabinetCB.
        /// </summary>
        private static void updateDocFlow_CabinetCB(DocFlow_CabinetCB src, DocFlow_CabinetCB dst)
        {
            dst.DocFlow.FlowType = src.DocFlow.FlowType;
            dst.DocFlow.OrganiztionId = src.DocFlow.OrganiztionId;
            dst.DocFlow.CounteragentId = src.DocFlow.CounteragentId;
            dst.DocFlow.LoadDate = src.DocFlow.LoadDate;
            dst.DocFlow.Scheme = src.DocFlow.Scheme;
            dst.DocFlow.DocFlowDate = src.DocFlow.DocFlowDate;
            dst.DocFlow.Comment = src.DocFlow.Comment;
            dst.DocFlow.IsArchive = src.DocFlow.IsArchive;
            dst.DocFlow.StorageDate = src.DocFlow.StorageDate;
            dst.DocFlow.StorageReason = src.DocFlow.StorageReason;
            dst.DocFlow.HasMRPoA = src.DocFlow.HasMRPoA;
            dst.DocFlow.DocTypeGenId = src.DocFlow.DocTypeGenId;
            dst.DocFlow.UserId = src.DocFlow.UserId;
            dst.DocFlow.IsModificated = src.DocFlow.IsModificated;
            dst.DocFlow.IsRiched = src.DocFlow.IsRiched;
            dst.DocFlow.LoadUserId = src.DocFlow.LoadUserId;
            dst.Confidential = src.Confidential;
            updateCabinetCB(src, dst);
        }

        private static void updateRecepts_DocFlow_CabinetCB(ReviewReceipt src, CabinetCB_Receipt dst)
        {
            dst.CabinetCB_Id = src.CabinetCB_Id;
            dst.Receipt_Id = src.ReceiptId_AsString;
            dst.ReceiveTime = src.ReceiveTime;
            dst.StatusTime = src.StatusTime;
            dst.Status = src.Status;
            dst.Message = src.Message;
        }

        /// <summary>
        /// Loads the flow, its files, its receipts and the receipts' files in one query, so the
        /// conversion below has them loaded. Returns null when the Id is not found.
        /// </summary>
        public static ReviewCabinetCB DocReviewById(long flowId)
        {
            ReviewCabinetCB rcb = null;
            using (var dbCtx = DbContextBuilder.Build())
            {
                var cb = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>()
                    .Include(inc => inc.CabinetCB_Files)
                    .Include(inc => inc.CabinetCB_Receipts)
                    .Include(i => i.CabinetCB_Receipts.Select(s => s.CabinetCB_Files))
                    .FirstOrDefault(w => flowId == w.Id);
                rcb = DocFlow_CabinetCB2Review(cb);
            }
            return rcb;
        }

        /// <summary>
        /// Builds the review tree from an entity. It expects Subjects (the organisation) and
        /// LoadDate to be present. Subjects1, the counterparty, may be null and then yields empty
        /// strings.
        /// </summary>
        public static ReviewCabinetCB DocFlow_CabinetCB2Review(DocFlow_CabinetCB df)
        {
            if (df == null)
                return null;

            var flow = new ReviewCabinetCB
            {
                FlowType = df.FlowType,
                DocId = df.Id,
                OrgId = df.Subjects.Id,
                OrgName = df.Subjects.Short_Name,
                OrgInn = df.Subjects.Inn,
                OrgKpp = df.Subjects.Kpp,
                CounterId = df.Subjects1?.Id,
                CounterName = df.Subjects1 == null ? string.Empty : df.Subjects1.Short_Name,
                CounterInn = df.Subjects1 == null ? string.Empty : df.Subjects1.Inn,
                CounterKpp = df.Subjects1 == null ? string.Empty : df.Subjects1.Kpp,
                DocDate = df.CreationDate,
                LoadDate = df.LoadDate.Value,
                SendDate = df.DocFlowDate,
                DocName = df.Title,
                FlowID = df.Id,
                LK_CB_DocFlowId = df.LK_CB_DocFlowId,
                CorrelationId = df.CorrelationId,
                GroupId = df.GroupId,
                Type = df.Type,
                Direction = (df.Type != null && df.Type == "inbox" ? "В" : "Ис") + "ходящий",
                Title = df.Title,
                Text = df.Text,
                CreationDate = df.CreationDate,
                UpdatedDate = df.UpdatedDate,
                Status = df.Status,
                TaskName = df.TaskName,
                RegNumber = df.RegNumber,
                TotalSize = df.TotalSize.HasValue ? df.TotalSize.Value : 0,
                Confidential = df.Confidential.HasValue ? df.Confidential.Value : false,
                Sender_Inn = df.Sender_Inn,
                Sender_Ogrn = df.Sender_Ogrn,
                Sender_Bik = df.Sender_Bik,
                Sender_RegNum = df.Sender_RegNum,
                Sender_DivisionCode = df.Sender_DivisionCode,
                DepartmentName = "Головное подразделение"
            };

            // Files with no receipt belong to the flow itself. Files of receipts are attached
            // under each receipt further down.
            foreach (var rfile in df.CabinetCB_Files.Where(f => f.Receipts_Id == null))
            {
                var rfi = new ReviewFileInfo(flow, null);
                updateReviewFileInfo(rfile, rfi);
                flow.Files.Add(rfi);
            }
            foreach (var rrecept in df.CabinetCB_Receipts)
            {
                var rr = new ReviewReceipt(flow)
                {
                    Recept_Id = ReceptIdToGuid(rrecept.Receipt_Id),
                    ReceiveTime = rrecept.ReceiveTime,
                    StatusTime = rrecept.StatusTime,
                    Status = rrecept.Status,
                    Message = rrecept.Message,
                };
                flow.Receipts.Add(rr);

                foreach (var rfile in rrecept.CabinetCB_Files)
                {
                    var rfi = new ReviewFileInfo(flow, rr);
                    updateReviewFileInfo(rfile, rfi);
                    rr.Files.Add(rfi);
                }
            }

            return flow;
        }

        private static Guid? ReceptIdToGuid(string receptId)
        {
            return Guid.TryParse(receptId, out var x1) ? x1 : (Guid?) null;
        }

        /// <summary>
        /// Deletes a flow together with its dependent flows and its linked media. Returns false
        /// when the Id is not found.
        /// </summary>
        public static bool removeDocument(long flowId, SafeKeepEntities ctx = null)
        {
            bool res = false;
            using (var dbCtx = DbContextBuilder.Build())
            {
                var docFlow = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().FirstOrDefault(f => flowId == f.Id);
                if (docFlow == null)
                    return false;
                if (docFlow != null)
                {
                    // Dependent flows are those whose CorrelationId equals this flow's
                    // LK_CB_DocFlowId. Each one is removed, and its own dependents in turn, by a
                    // recursive call that saves its changes before this flow is deleted. For
                    // example, if A has LK_CB_DocFlowId "x" and B has CorrelationId "x", B and its
                    // media go first.
                    foreach (var fi in dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().Where(w => docFlow.LK_CB_DocFlowId == w.CorrelationId).Select(s => s.Id).ToList())
                    {
                        removeDocument(fi, dbCtx);
                    }
                }
                // Media rows are found through the InterMedia links of this flow only. Media
                // linked only to a dependent flow was already removed by the recursive call.
                var intermedia = dbCtx.InterMedia.Where(w => flowId == w.DocFlowId);
                var media =
                    from m in dbCtx.Media
                    let imid =
                        from s in intermedia
                        select s.MediaId
                    where imid.Contains(m.Id)
                    select m;
                if (media != null)
                    dbCtx.Media.RemoveRange(media);
                dbCtx.InterMedia.RemoveRange(intermedia);
                // All removals for this flow are committed by one SaveChanges, so either they are
                // all saved together or, if saving throws, none of them are.
                dbCtx.DocFlow.Remove(docFlow);
                dbCtx.SaveChanges();
                res = true;
            }
            return res;
        }
        /// <summary>
        /// Получить последний DocReview обзор по организации OrganiztionId
        /// </summary>
        /// <param name="SubjectId">OrganiztionId - организация</param>
        /// <returns>ReviewCabinetCB</returns>
        public static ReviewCabinetCB lastDateDocReview(int SubjectId)
        {
            ReviewCabinetCB rcb = null;
            using (var dbCtx = DbContextBuilder.Build())
            {
                var dtMax = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>().Where(w => SubjectId == w.OrganiztionId)                    .Max(m => m.CreationDate);
                var cb = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>()
                    .Include(inc => inc.CabinetCB_Files)
                    .Include(inc => inc.CabinetCB_Receipts)
                    .Include(i => i.CabinetCB_Receipts.Select(s => s.CabinetCB_Files))
                    .Where(w => dtMax.HasValue && SubjectId == w.OrganiztionId && w.CreationDate == dtMax.Value)
                    .FirstOrDefault();
                rcb = DocFlow_CabinetCB2Review(cb);
            }
            return rcb;
        }
        /// <summary>
        /// Updates only the Confidential flag. An unknown flowId is ignored without an error.
        /// </summary>
        public static void SaveConfidential(long flowId, bool confident)
        {
            using (var dbCtx = DbContextBuilder.Build())
            {
                var cb = dbCtx.DocFlow.OfType<DocFlow_CabinetCB>()
                    .FirstOrDefault(w => flowId == w.Id);
                if (cb != null)
                {
                    cb.Confidential = confident;
                    dbCtx.SaveChanges();
                }
            }
        }
    }
}
