/*
 * Maps documents received from KIAS to DocFlow rows in the database and back. The static
 * constructor fills a fixed table of KIAS document types, each with a nomenclature and a
 * department. It then makes sure that matching general departments and document types exist.
 * saveKiasDocument creates or updates a KiasDocument row: on first save it resolves the
 * organization, type and department, and on every save it appends new statuses and stores the
 * decoded document and its signature as linked Media. loadKD turns a row back into a card.
 * Deletion first marks every dependent row through RemoveDocFlowLinks, guarded by the static
 * CleanAll flag, then removes the row and saves once.
 */
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.KIAS;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Subject;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Department;

namespace RalleRo.Data.Factories.KIAS
{
    /// <summary>
    /// Фабрика документов из КИАС
    /// </summary>
    public class FactoryKiasDocuments : DbFactory
    {
        /// <summary> Конструктор класса</summary>
        static FactoryKiasDocuments()
        {
            // Each entry maps a KIAS document type name to a nomenclature index and name and to
            // the responsible department. Several types share an index: the two deposit types go
            // to 12-08 and the five payment types to 12-20.
            ListKiasDocTypes = new List<KiasDocTypes> {
                new KiasDocTypes {DocType = "Банковская выписка", NomencIdx = "12-06", NomencName = "Банковские выписки", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Подтверждение о размещении депозита", NomencIdx = "12-08", NomencName = "Депозитные договоры", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Выписка по депозитам", NomencIdx = "12-08", NomencName = "Депозитные договоры", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Платёжное поручение", NomencIdx = "12-20", NomencName = "Платежные поручения", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Платёжное требование", NomencIdx = "12-20", NomencName = "Платежные поручения", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Инкассовое поручение", NomencIdx = "12-20", NomencName = "Платежные поручения", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Платёжный ордер", NomencIdx = "12-20", NomencName = "Платежные поручения", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Банковский ордер", NomencIdx = "12-20", NomencName = "Платежные поручения", Department = "Бухгалтерия"}
                ,new KiasDocTypes {DocType = "Страховой акт", NomencIdx = "13-01", NomencName = "Страховые акты", Department = "Управление урегулирования убытков"}
                ,new KiasDocTypes {DocType = "", NomencIdx = "", NomencName = "", Department = ""}
            };
            // Must come after the table is built, because InitKiasData reads its DocType and
            // Department values. A static constructor runs once, before the class is first used,
            // so the database lookups and inserts happen at that moment. An exception thrown there
            // surfaces as a TypeInitializationException.
            InitKiasData();
        }

        /// <summary>Флаг очистки всего документопотока от КИАС и загрузки всех документов заново</summary>
        public static bool CleanAll { get; set; } = false;

        /// <summary>
        /// Справочник типов документов КИАС
        /// </summary>
        public static List<KiasDocTypes> ListKiasDocTypes;

        /// <summary>Запись справочника типов документов КИАС</summary>
        public class KiasDocTypes
        {
            /// <summary>Тип документа</summary>
            public string DocType { get; set; }

            /// <summary>Индекс номенклатурной группы</summary>
            public string NomencIdx { get; set; }

            /// <summary>Номенклатурная группа</summary>
            public string NomencName { get; set; }

            /// <summary>Подразделение</summary>
            public string Department { get; set; }
        }

        /// <summary>
        /// Получить карточку элемента потока КИАС
        /// </summary>
        /// <param name="id">Идентификатор Элемента потока КИАС</param>
        /// <returns>Карточка в формате класса KiasDocument</returns>
        public KiasDocument GetKiasFlow(long id)
        {

            // When no row has that Id, the caller gets this freshly built card rather than null,
            // so a missing flow shows up as default values such as FlowId 0.
            var inst = new KiasDocument();
            using (var db = DbContextBuilder.Build())
            {
                // Looks up by the flow row Id, not by the KIAS DocId Guid that the static methods
                // use; OfType limits DocFlow to KIAS rows.
                var item = db.DocFlow.OfType<Items.KIAS.KiasDocument>().FirstOrDefault(w => w.Id == id);
                if (item != null)
                {
                    // Unlike loadKD, this copy leaves Json, the document and signature streams,
                    // and the statuses unset.
                    inst.FlowId = item.Id;
                    inst.DocId = item.DocId;
                    inst.DocNo = item.DocNo;
                    inst.DocDate = item.DocDate;
                    inst.ActNo = item.ActNo;
                    inst.ActDate = item.ActDate;
                    inst.DocCreateDate = item.DocCreateDate;
                    inst.DocSignDate = item.DocSignDate;
                    inst.DocType = item.DocType;
                    inst.Dept = item.Dept;
                    inst.SubjectId = item.SubjectId;
                    inst.SubjectName = item.SubjectName;
                    inst.OrganizationId = item.OrganiztionId;
                    inst.CounteragentId = item.CounteragentId;
                    inst.DocTypeGenId = item.DocTypeGenId;
                    inst.DepartmentId = item.DepartmentId;
                    inst.IsArchive = item.IsArchive;
                    inst.UserId = item.UserId;
                    inst.StorageDate = item.StorageDate;
                    inst.LoadDate = item.LoadDate.Value;
                    inst.LoadUserId = item.LoadUserId;
                }
            }
            return inst;
        }

        /// <summary>
        /// Удаление документа КИАС по его guid
        /// </summary>
        /// <param name="docId">Идентификатор документа</param>
        /// <returns>Истина если успешно выполнено</returns>
        public static bool deleteKiasDocument(Guid docId)
        {
            var res = false;
            using (var context = DbContextBuilder.Build())
            {
                // If no row has this Guid, SaveChanges still runs but has nothing to write, so the
                // method returns false.
                var item = context.DocFlow.OfType<Items.KIAS.KiasDocument>().FirstOrDefault(f => f.DocId == docId);
                if (null != item)
                {
                    // Dependents are marked in the same context as the row, so one SaveChanges
                    // commits both. If RemoveDocFlowLinks throws, SaveChanges is never reached and
                    // none of the marked removals are written.
                    RemoveDocFlowLinks(context, item);
                    context.DocFlow.Remove(item);
                }

                res = context.SaveChanges() > 0;
            }

            return res;
        }

        /// <summary>
        /// Marks for removal the rows that reference the flow document: Media and their InterMedia
        /// links, metadata, tag relations, nomenclature history and associations. The CryptoPro
        /// archive record is handed to CryptoProArchFactory. No SaveChanges is called here; the
        /// caller commits.
        /// </summary>
        private static void RemoveDocFlowLinks(SafeKeepEntities db, Items.KIAS.KiasDocument kiasDoc)
        {
            var intermedia = db.InterMedia.Where(w => w.DocFlowId == kiasDoc.Id);
            // Removes only the Media whose Id is among the MediaId values of this document's
            // InterMedia rows. intermedia is still an unexecuted query, so it is composed into
            // this one rather than loaded first.
            db.Media.RemoveRange(db.Media.Select(m => new { m, imid = intermedia.Select(s => s.MediaId) }).Where(h => h.imid.Contains(h.m.Id)).Select(h => h.m));
            db.InterMedia.RemoveRange(intermedia);

            var mt = db.DocFlowMetadata.Where(w => w.FlowDocId == kiasDoc.Id);
            var metad = db.TagRelDocument.Where(t => t.DocFlowId == kiasDoc.Id);

            db.TagRelDocument.RemoveRange(metad);
            db.DocFlowMetadata.RemoveRange(mt);

            db.NomenclatureStory.RemoveRange(db.NomenclatureStory.Where(w => w.DocFlowId == kiasDoc.Id));
            db.AssociationDocFlowRel.RemoveRange(db.AssociationDocFlowRel.Where(w => w.DocFlowId == kiasDoc.Id));

            var cpFactory = new CryptoProArchFactory();
            cpFactory.DeleteCpArchiveDoc(db, kiasDoc.Id);

            // With CleanAll set, links from deletion acts are removed too, so any KIAS document
            // can be purged; otherwise such links block the delete.
            if (CleanAll)
            {
                var interDocRec = db.ArchiveInterDoc.Where(w => w.DocFlowId == kiasDoc.Id);
                db.ArchiveInterDoc.RemoveRange(interDocRec);
            }
            else
            {
                // A document that belongs to any scheme portfolio, or to a deletion act in
                // ArchiveInterDoc, aborts the delete with an exception that names its DocNo. The
                // removals above were only marked, so they are discarded along with the caller's
                // context.
                if (SchemeFactory.GetDocumentIds().Any(a => a == kiasDoc.Id))
                {
                    throw new Exception($"Документ {kiasDoc.DocNo} включен в состав одного или нескольких портфелей");
                }
                if (db.ArchiveInterDoc.Any(a => a.DocFlowId == kiasDoc.Id))
                {
                    throw new Exception($"Документ {kiasDoc.DocNo} включен в акт удаления документов, не подлежащих хранению");
                }
            }
        }

        /// <summary>
        /// Удаление всех документов KIAS
        /// </summary>
        /// <param name="Doc_Guid">Параметр DocId для удаления</param>
        /// <returns>Признак выполнения функции</returns>
        public static bool deleteAllKiasDocuments(string Doc_Guid = "")
        {
            var res = false;
            using (var context = DbContextBuilder.Build())
            {

                var item_flow = context.DocFlow.OfType<Items.KIAS.KiasDocument>();

                // An empty Doc_Guid selects every KIAS document. Otherwise a row matches only when
                // its Guid, in the default lowercase hyphenated text form, equals the argument
                // exactly, so an uppercase string matches nothing. With CleanAll off, the first
                // blocked document throws and nothing is saved.
                foreach (var item in item_flow)
                    if (item.DocId.ToString() == Doc_Guid || Doc_Guid == "")
                    {
                        RemoveDocFlowLinks(context, item);
                        context.DocFlow.Remove(item);
                    }

                // All removals are committed together; the result is true only if at least one row
                // was written.
                res = context.SaveChanges() > 0;
            }

            return res;
        }


        /// <summary>
        /// Установка статуса документа по его ID
        /// </summary>
        /// <param name="aDocId">Идентификатор документа</param>
        /// <param name="aStatus">Статус документа</param>
        /// <param name="aErrorCode">Код ошибки</param>
        /// <param name="aError">Описание ошибки</param>
        public static void setKiasDocStatus(Guid aDocId, string aStatus, int aErrorCode, string aError)
        {
            // Read, modify, save: loads the full card with its existing statuses, appends one
            // status and passes the card to saveKiasDocument. An unknown Guid does nothing.
            var doc = getKiasDocumentOrNull(aDocId);
            if (doc != null)
            {
                // The new status keeps Id 0 and DocId 0, which is how saveKiasDocument tells it
                // apart from the statuses that were loaded. StatusDate is the local time of the
                // call.
                var kiasDoc = new KiasDocStatus
                {
                    Status = aStatus,
                    ErrorCode = aErrorCode,
                    Error = aError,
                    StatusDate = DateTime.Now
                };
                doc.KiasDocStatuses.Add(kiasDoc);
                saveKiasDocument(doc);
            }
        }

        /// <summary>
        /// Получить список документов КИАС
        /// </summary>
        /// <param name="DocDateFrom">Начало периода</param>
        /// <param name="DocDateTo">Конец периода</param>
        /// <returns>Список карточек документов</returns>
        public static IList<KiasDocument> getKiasDocuments(DateTime? DocDateFrom = null, DateTime? DocDateTo = null)
        {
            IList<KiasDocument> res = null;

            using (var context = DbContextBuilder.Build())
            {
                // Both bounds are optional and inclusive; for example, a From of 1 March with no
                // To returns every document dated on or after 1 March. loadKD is passed as a
                // method group, so Select binds to the in-memory LINQ overload. The filter and
                // Include run in the database, and the conversion runs in memory before the
                // context is disposed.
                res = context.DocFlow.OfType<Items.KIAS.KiasDocument>().Where(w => (DocDateFrom == null || w.DocDate >= DocDateFrom.Value)
                && (DocDateTo == null || w.DocDate <= DocDateTo.Value)).Include(i => i.KiasDocStatuses).Select(loadKD).ToList();
            }

            return res;
        }

        /// <summary>
        /// Returns the card for a KIAS Guid, with its statuses and document bytes, or null when no
        /// row has that Guid.
        /// </summary>
        public static KiasDocument getKiasDocumentOrNull(Guid docId)
        {
            KiasDocument res = null;

            using (var context = DbContextBuilder.Build())
            {
                res = context.DocFlow.OfType<Items.KIAS.KiasDocument>()
                    .Where(w => w.DocId == docId)
                    .Include(i => i.KiasDocStatuses)
                    .Select(loadKD).FirstOrDefault();
            }

            return res;
        }


        /// <summary>Поиск и добавление идентификатора субъекта и других параметров</summary>
        /// <param name="doc">Объект класса KiasDocument</param>
        /// <returns>Идентификатор записи</returns>
        public static long saveKiasDocument(KiasDocument doc)
        {
            // -1 is only the starting value; a call that completes returns the database Id of the
            // saved row.
            long DocId = -1;
            using (var db = DbContextBuilder.Build())
            {
                // Upsert keyed on the KIAS Guid: with no matching row a new one is built,
                // otherwise the existing row is updated in place.
                var item = db.DocFlow.OfType<Items.KIAS.KiasDocument>().FirstOrDefault(a => a.DocId == doc.DocId);
                if (null == item)
                {
                    // The organization is the first master subject whose INN is in
                    // Constants.VelrolorInn, with a single fixed INN as the fallback. The
                    // department lookup below is narrowed to that organization.
                    var OrgId = db.Subjects.FirstOrDefault(f => QuasaNex.Core.Constants.VelrolorInn.Contains(f.Inn) && f.Master == true)?.Id;
                    if (OrgId == null)
                        OrgId = db.Subjects.FirstOrDefault(f => "7725088527" == f.Inn && f.Master == true)?.Id;

                    // The general type and department are matched by case-insensitive substring,
                    // taking the first hit. A general type named "Платёжное поручение (входящее)"
                    // would therefore match the KIAS type "Платёжное поручение". These ids are set
                    // only when the row is created; later saves keep the values that
                    // UpdateKiasDocument wrote.
                    var DocType = db.DocTypesGeneral.FirstOrDefault(f => f.Name.ToLower().Contains(doc.DocType.ToLower()))?.Id;
                    var Departnt = db.DepartmentGeneral.FirstOrDefault(f => f.Name.ToLower().Contains(doc.Dept.ToLower()) && f.SubjectId == OrgId)?.Id;

                    item = new Items.KIAS.KiasDocument()
                    {
                        FlowType = 100,
                        OrganiztionId = OrgId,
                        LoadDate = DateTime.Now,
                        LoadUserId = SecContext.Obj.CurrentUser.UserId,
                        DocFlowDate = doc.DocDate,
                        DocTypeGenId = DocType,
                        DepartmentId = Departnt
                    };
                    db.KiasDocuments.Add(item);
                }

                // These fields are overwritten on every save, for new and existing rows alike.
                item.ActDate = doc.ActDate;
                item.ActNo = doc.ActNo;
                item.DocId = doc.DocId;
                item.DocNo = doc.DocNo;
                item.DocDate = doc.DocDate;
                item.DocCreateDate = doc.DocCreateDate;
                item.DocSignDate = doc.DocSignDate;
                item.DocType = doc.DocType;
                item.Dept = doc.Dept;
                item.SubjectId = doc.SubjectId;
                item.SubjectName = doc.SubjectName;
                // The document and signature streams are stored as byte arrays of their full
                // length.
                item.Doc = doc.Doc.ToByteArray(doc.Doc.Length);
                item.DocSign = doc.DocSign.ToByteArray(doc.DocSign.Length);
                item.Json = doc.Json;
                var d = item.KiasDocStatuses;

                // Only statuses whose Id and DocId are both 0 are added, that is, ones created in
                // memory as in setKiasDocStatus. Statuses that loadKD read from the database carry
                // their ids and are skipped, so repeated saves do not copy them again.
                foreach (var itm in doc.KiasDocStatuses
                    .Where(w => w.Id == 0 && w.DocId == 0))
                {
                    d.Add(new Items.KIAS.KiasDocStatus()
                    {
                        Status = itm.Status,
                        ErrorCode = itm.ErrorCode,
                        Error = itm.Error,
                        StatusDate = itm.StatusDate
                    });
                }

                // A new row is saved first so that item.Id receives its generated value; the
                // InterMedia rows below use it as DocFlowId.
                if (item.Id == 0)
                    db.SaveChanges();

                //Запись документа в Media

                var b64doc = Encoding.UTF8.GetString(item.Doc);

                // The stored bytes are read as UTF-8 Base64 text and decoded to binary for Media.
                // The content type is the part of DocNo after its last dot: "act.pdf" gives
                // ".pdf", and a DocNo with no dot gives "." followed by the whole DocNo.
                var dMedia = new Media { FileName = doc.DocNo, contentType = "." + doc.DocNo.Split('.').LastOrDefault(), guides = Guid.NewGuid(), stream = Convert.FromBase64String(b64doc), DocRoot = true };

                var b64sig = Encoding.UTF8.GetString(item.DocSign);

                // The signature becomes a separate Media named DocNo plus ".sig", with DocRoot
                // false, while the main file has DocRoot true.
                var mediaSig = new Media { FileName = doc.DocNo + ".sig", contentType = ".sig", guides = Guid.NewGuid(), stream = Convert.FromBase64String(b64sig), DocRoot = false };

                db.Media.Add(dMedia);
                // The link holds the Media object rather than an id, so EF inserts the media and
                // its link together in the SaveChanges below.
                db.InterMedia.Add(new InterMedia { DocFlowId = item.Id, Media = dMedia });

                db.Media.Add(mediaSig);
                db.InterMedia.Add(new InterMedia { DocFlowId = item.Id, Media = mediaSig });

                db.SaveChanges();

                DocId = item.Id;
            }
            return DocId;
        }

        /// <summary>
        /// Обновление документа из КИАС
        /// </summary>
        /// <param name="doc">документ kias</param>
        /// <returns>Истина если успешно</returns>
        public bool UpdateKiasDocument(KiasDocument doc)
        {
            using (var db = DbContextBuilder.Build())
            {
                try
                {
                    // Changes only the type, department and archive flag. A Guid with no row still
                    // returns true, and any exception is logged and reported as false.
                    var item = db.DocFlow.OfType<Items.KIAS.KiasDocument>().FirstOrDefault(a => a.DocId == doc.DocId);
                    if (item != null)
                    {
                        item.DocTypeGenId = doc.DocTypeGenId;
                        item.DepartmentId = doc.DepartmentId;
                        item.IsArchive = doc.IsArchive;
                        db.SaveChanges();
                    }

                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    return false;
                }
            }
        }

        /// <summary>Краткие данные документа КИАС с его типом</summary>
        public class KiasBriefDocument : DocFlowBriefData
        {
            /// <summary>Тип документа КИАС</summary>
            public string DocType { get; set; }
        }

        /// <summary>Краткие данные документов КИАС по идентификаторам маршрутов (дата - дата документа КИАС)</summary>
        public List<KiasBriefDocument> GetKiasBriefDocuments(long[] flowIds)
        {
            using (var db = DbContextBuilder.Build())
            {
                // The first Select is translated to SQL and reads only the needed columns. After
                // ToList the cards are built in memory, with DocName taken from DocNo, Docdate
                // from the KIAS DocDate, and Flowtype set to FlowType.KiasFlow.
                return db.DocFlow.OfType<Items.KIAS.KiasDocument>().Where(w => flowIds.Contains(w.Id))
                    .Select(s => new { s.Id, s.DocNo, s.DocDate, s.DocType, s.OrganiztionId, s.CounteragentId, s.DocFlowDate }).ToList()
                    .Select(s => new KiasBriefDocument { DocFlowId = s.Id, DocName = s.DocNo, Docdate = s.DocDate, DocType = s.DocType,
                        Flowtype = FlowType.KiasFlow, OrgId = s.OrganiztionId, CounteragentId = s.CounteragentId, DocFlowDate = s.DocFlowDate }).ToList();
            }
        }

        #region DataLoader
        /// <summary>Преобразование записи документа КИАС в карточку документа</summary>
        /// <param name="kd">объект класса графа данных Kias_Document.</param>
        /// <returns>Карточка документа</returns> 
        private static KiasDocument loadKD(Items.KIAS.KiasDocument kd)
        {
            // Copies the scalar fields including Json; the document and signature bytes are then
            // written into the streams the card exposes.
            var kDoc = new KiasDocument
            {
                FlowId = kd.Id,
                DocId = kd.DocId,
                DocNo = kd.DocNo,
                DocDate = kd.DocDate,
                ActNo = kd.ActNo,
                ActDate = kd.ActDate,
                DocCreateDate = kd.DocCreateDate,
                DocSignDate = kd.DocSignDate,
                DocType = kd.DocType,
                Dept = kd.Dept,
                SubjectId = kd.SubjectId,
                SubjectName = kd.SubjectName,
                OrganizationId = kd.OrganiztionId,
                CounteragentId = kd.CounteragentId,
                DocTypeGenId = kd.DocTypeGenId,
                DepartmentId = kd.DepartmentId,
                IsArchive = kd.IsArchive,
                UserId = kd.UserId,
                StorageDate = kd.StorageDate,
                LoadDate = kd.LoadDate.Value,
                LoadUserId = kd.LoadUserId,
                Json = kd.Json
            };

            kDoc.Doc.Write(kd.Doc, 0, kd.Doc.Length);
            // Position is reset to 0 after each write so that a reader starts at the first byte
            // instead of at the end.
            kDoc.Doc.Position = 0;
            kDoc.DocSign.Write(kd.DocSign, 0, kd.DocSign.Length);
            kDoc.DocSign.Position = 0;

            foreach (var d in kd.KiasDocStatuses)
            {
                // A null ErrorCode becomes 0 and a null StatusDate becomes DateTime.MinValue. Id
                // and DocId are copied, which tells saveKiasDocument that these statuses are
                // already stored.
                kDoc.KiasDocStatuses.Add(new KiasDocStatus() { Id = d.Id, DocId = d.DocId, Status = d.Status, ErrorCode = d.ErrorCode ?? 0, Error = d.Error, StatusDate = d.StatusDate ?? DateTime.MinValue });
            }

            return kDoc;
        }
        #endregion
        /// <summary>Метод первичной инициализации</summary>
        private static void InitKiasData()
        {
            // Uses the same organization rule as saveKiasDocument, but over the master list from
            // SubjectFactory. Without an organization the department step is skipped, while
            // document types are still added.
            var sFctSubj = new SubjectFactory();
            var master = sFctSubj.GetMasterSubjectList();
            var mastKias = master.FirstOrDefault(f => QuasaNex.Core.Constants.VelrolorInn.Contains(f.Inn));
            var OrgId = mastKias?.Id;
            if (OrgId == null)
                OrgId = master.FirstOrDefault(f => "7725088527" == f.Inn)?.Id;

            if (OrgId != null)
            {
                var ddfact = new RalleRo.Data.Factories.Department.GeneralDepartmentFactory();
                var existDeps = ddfact.FetchGeneralDepartmentsList(new[] { OrgId.Value });
                // Distinct collapses repeated department names, so Бухгалтерия, used by eight
                // entries, is checked once.
                var deps = ListKiasDocTypes.Select(s => s.Department).Distinct();

                foreach (var departName in deps)
                {
                    // A department counts as present when one of the organization's departments
                    // contains the name case-insensitively. Only missing ones are created, with an
                    // alias from ToAbbreviation, so repeated startups do not add duplicates.
                    if (!existDeps.Any(a => a.Name.ToLower().Contains(departName.ToLower()) && a.SubjectId.Equals(OrgId)))
                    {
                        var alias = departName.ToAbbreviation();
                        var newDep = new GeneralDepart
                        {
                            Name = departName,
                            Alias = alias,
                            SubjectId = OrgId.Value,
                            Description = "Добавлено при обновлении программы",
                            FlowAttitude = 64
                        };
                        ddfact.SetDepartment(newDep);
                    }
                }
            }

            var dtfact = new GeneralDocumentTypeFactory();

            var dtexist = dtfact.FetchGeneralDocTypeList();
            // New types are numbered after the current highest ViewOrder: with a maximum of 40,
            // two new types get 41 and 42; with no types at all they start at 1.
            int max = dtexist.Max(m => (int?)m.ViewOrder) ?? 0;
            var doctypes = ListKiasDocTypes.Select(s => s.DocType).Distinct();

            foreach (var typeName in doctypes)
            {
                // Uses the same case-insensitive substring test across all general types, without
                // regard to organization. ViewOrder advances only for types actually created.
                if (!dtexist.Any(a => a.Name.ToLower().Contains(typeName.ToLower())))
                {
                    var newDT = new GeneralDocType {
                        Name = typeName,
                        FullName = typeName,
                        Description = "Добавлено при обновлении программы",
                        ViewOrder = ++max
                    };
                    dtfact.SetDocumentType(newDT);
                }
            }
        }

    }
}
