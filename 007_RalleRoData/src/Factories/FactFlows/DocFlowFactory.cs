/*
 * Reads and updates document-flow records kept in one DocFlow table, whose rows are subtyped as
 * Diadoc, Sbis, Scan, Kias or other flows. The integer FlowType column tells which subtype a row
 * is. Every method builds its own SafeKeepEntities context and disposes it before returning, so
 * calls share no state and each change is saved within the call that makes it. The summary methods
 * call GetDocName per document to build a display name from the subtype's own field, and the
 * extended summary also maps each flow's own type and department codes onto shared general lists.
 * The two invoice-property methods run raw SQL that unions Diadoc, Scan and Sbis rows and sorts
 * them by document date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleRo.Data.Items.KIAS;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.General;
using NLog;
using QuasaNex.Domain.Items.License;
using System.Data.Entity;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.Department;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Diadoc;

namespace RalleRo.Data.Factories.FactFlows
{
    public class DocFlowFactory : DbFactory
    {
        /// <summary>
        /// Builds the upload package for one document: its display name plus every media item
        /// MediaFactory returns for the id with MediaFilter.None. An exception from either the name
        /// query or the media fetch makes the method return null. An unknown id does not return
        /// null; it gives a result with a null DocName.
        /// </summary>
        public UploadData GetUnloadData(long id)
        {
            try
            {
                using (SafeKeepEntities db = DbContextBuilder.Build())
                {

                    // Concat takes the DiadocFlow Title or the ScanFlow Name for the id. An id
                    // belongs to a single subtype, so at most one name is found.
                    string docName = (from f in db.DocFlow.OfType<DiadocFlow>().Where(f => f.Id == id) select f.Title)
                                 .Concat(from f in db.DocFlow.OfType<ScanFlow>().Where(f => f.Id == id) select f.Name).FirstOrDefault();
                    

                    // DocName stays null for Sbis, Kias and other subtypes, since the query above
                    // reads only Diadoc titles and Scan names; GetDocName covers Sbis and Kias as
                    // well.
                    UploadData res = new UploadData() 
                    { 
                        Id = id, 
                        DocName = docName, 
                        MediaList = new MediaFactory()
                                .FetchMediaList(id, MediaFilter.None).ToList() 
                    };
                    return res;
                }                
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Static and self-contained. It returns the row's FlowType cast to the enum, or null both
        /// when no row has the id and when the query throws. The exception is logged through NLog
        /// first, but the null alone does not tell the two cases apart.
        /// </summary>
        public static FlowType? GetFlowTypeById(long id)
        {
            try
            {
                using (SafeKeepEntities db = DbContextBuilder.Build())
                {
                    var doc = db.DocFlow.FirstOrDefault(d => d.Id == id);

                    if (doc != null)
                    {
                        return (FlowType)doc.FlowType;
                    }

                    return null;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, "Ошибка при вызове: DocFlowFactory.GetFlowTypeById");
                return null;
            }
        }

        public bool ExistsDocument(long docId)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Unlike GetFlowTypeById, database errors are not caught here and reach the
                // caller.
                return db.DocFlow.Any(a => a.Id == docId);
            }
        }

        /// <summary>
        /// Gives one row per matching document. Ids not in the table are skipped, and a duplicated
        /// id yields one row, because the filter is a Where over DocFlow rather than a loop over
        /// docIds. Each row's name comes from GetDocName, which opens a separate context and
        /// queries that document again.
        /// </summary>
        public List<DocFlowBriefData> GetDocumentBriefData(long[] docIds)
        {
            List<DocFlowBriefData> result = new List<DocFlowBriefData>();

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                foreach (DocFlow df in db.DocFlow.Where(w => docIds.Any(a => a == w.Id)))
                {
                    // Docdate and DocFlowDate both carry the same DocFlowDate value.
                    DocFlowBriefData docBrief = new DocFlowBriefData()
                    {
                        DocFlowId = df.Id,
                        DocName = GetDocName(df.Id),
                        Docdate = df.DocFlowDate,
                        Flowtype = (FlowType)df.FlowType,
                        OrgId = df.OrganiztionId,
                        CounteragentId = df.CounteragentId,
                        DocFlowDate = df.DocFlowDate
                    };

                    result.Add(docBrief);
                }

                return result;
            }
        }

        /// <summary>
        /// Extended summary for a set of ids. It adds the counterparty name, the KND code read from
        /// the document's root XML media, and a general document type and department together with
        /// their names.
        /// </summary>
        public List<DocFlowBriefDataExp> GetDocumentBriefDataExp(long[] docIds)
        {
            List<DocFlowBriefDataExp> result = new List<DocFlowBriefDataExp>();

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // The four projections must have the same anonymous shape so Union can combine
                // them, so fields a subtype lacks get placeholders. The string type and dep are
                // "0" for Scan and Kias, and the integer typeInt and depId are 0 for Diadoc and
                // Sbis.
                var query1 = db.DocFlow.OfType<DiadocFlow>()
                   .Include(i => i.Subjects1)
                   .Select(doc => new { doc.Id, doc.DocFlowDate, doc.FlowType, doc.OrganiztionId, doc.CounteragentId, type = doc.Type, typeInt = 0, dep = doc.DepartmentId, depId = 0, counterName = doc.Subjects1.Short_Name });

                var query2 = db.DocFlow.OfType<SbisFlow>()
                   .Include(i => i.Subjects1)
                   .Select(doc => new { doc.Id, doc.DocFlowDate, doc.FlowType, doc.OrganiztionId, doc.CounteragentId, type = doc.DocType, typeInt = 0, dep = doc.DepartmentId, depId = 0, counterName = doc.Subjects1.Short_Name });

                // DocTypeGenId is read inside the SQL projection. A null type id here gives 0.
                var query3 = db.DocFlow.OfType<ScanFlow>()
                   .Include(i => i.Subjects1)
                   .Select(doc => new { doc.Id, doc.DocFlowDate, doc.FlowType, doc.OrganiztionId, doc.CounteragentId, type = "0", typeInt = doc.DocTypeGenId ?? 0, dep = "0", depId = doc.DepartamentId ?? 0, counterName = doc.Subjects1.Short_Name });

                // Kias rows take the counterparty name from their own SubjectName column rather
                // than from the joined subject.
                var query4 = db.DocFlow.OfType<KiasDocument>()
                  .Include(i => i.Subjects1)
                  .Select(doc => new { doc.Id, doc.DocFlowDate, doc.FlowType, doc.OrganiztionId, doc.CounteragentId, type = "0", typeInt = doc.DocTypeGenId ?? 0, dep = "0", depId = doc.DepartmentId ?? 0, counterName = doc.SubjectName });

                // Union becomes SQL UNION, which drops identical rows. The id filter is applied to
                // the combined set, so ids of other subtypes and unknown ids produce nothing.
                var data = query1.Union(query2).Union(query3).Union(query4).Where(w => docIds.Any(a => a == w.Id));

                // Text sources are media marked DocRoot whose contentType is ".xml" in any letter
                // case, linked to documents through InterMedia.
                var mediaTable = db.Media
                    .Join(db.InterMedia,
                        media => media.Id,
                        inter => inter.MediaId,
                        (media, inter) => new { media, inter })
                    .Where(w => w.media.DocRoot &&
                        w.media.contentType.ToLower() == ".xml");

                // This stays a query, not a list, so each FirstOrDefault on it inside the loop
                // below is a separate database round trip.
                var docTexts = mediaTable
                    .Select(t => new { t.inter.DocFlowId, t.media.InnerText });

                // The four lookup lists are loaded once before the loop and then searched in
                // memory for every document.
                List<GenTypesLynx> genTypes = GeneralDocumentTypeFactory.GetReverceLynxTypeList();

                List<GeneralDocType> gentype = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

                List<ReverseDepLynx> genDepTypes = GeneralDepartmentFactory.GetLynxType();

                List<GeneralDepart> depTypes = new GeneralDepartmentFactory().FetchGeneralDepartmentsList();

                // Enumerating data runs the union query. The loop body also queries docTexts and
                // calls GetDocName for each document.
                foreach (var doc in data)
                {
                    DocFlowBriefDataExp docExp = new DocFlowBriefDataExp
                    {
                        DocFlowId = doc.Id,
                        DocName = GetDocName(doc.Id),
                        Docdate = doc.DocFlowDate,
                        Flowtype = (FlowType)doc.FlowType,
                        OrgId = doc.OrganiztionId,
                        CounteragentId = doc.CounteragentId,
                        CounterAgentName =  doc.counterName
                    };

                    // Takes the text of the first matching root XML media. It is null when the
                    // document has none, and Knd then stays unset.
                    string ms = docTexts.FirstOrDefault(f => f.DocFlowId == doc.Id)?.InnerText;

                    if (ms != null)
                    {
                        // The lookbehind requires the letters КНД in either case followed by ="
                        // (\042 is the octal escape for a double quote), then captures exactly
                        // seven digits. For example, text containing КНД="1234567" gives
                        // "1234567". When nothing matches, ToString of the failed Match gives an
                        // empty string.
                        docExp.Knd = Regex.Match(ms, @"(?<=[К|к][Н|н][Д|д]=\042)\d{7}").ToString();
                    }

                    // Определим тип документа
                    docExp.DocTypeId = docExp.Flowtype == FlowType.DiadocFlow ? genTypes.FirstOrDefault(f => f.TypeName == doc.type && f.Flow == FlowType.DiadocFlow)?.GeneralId :
                        (docExp.Flowtype == FlowType.SbisFlow ? genTypes.FirstOrDefault(f => f.TypeName == doc.type && f.Flow == FlowType.SbisFlow)?.GeneralId : doc.typeInt);

                    // DocTypeId, set just above, comes from the reverse lynx list for Diadoc and
                    // Sbis, found by matching the flow's type string and flow kind. Other flows,
                    // Scan and Kias among them, use their own DocTypeGenId, with 0 when it was
                    // null. The name is found only if that id is in the general type list;
                    // otherwise it stays null.
                    docExp.DocTypeName = gentype.FirstOrDefault(f => f.Id == docExp.DocTypeId)?.Name;


                    // Определим подразделение докмента
                    docExp.DepartamentId = docExp.Flowtype == FlowType.DiadocFlow ? genDepTypes.FirstOrDefault(f => f.DepartmentId == doc.dep && f.Flow == FlowType.DiadocFlow)?.GeneralId :
                        (docExp.Flowtype == FlowType.SbisFlow ? genDepTypes.FirstOrDefault(f => f.DepartmentId == doc.dep && f.Flow == FlowType.SbisFlow)?.GeneralId : doc.depId);

                    // Departments follow the same rule as types. Diadoc and Sbis look up their
                    // department string in the reverse lynx department list for their flow, and
                    // other flows use their own department id, with 0 when it was null. The name
                    // is null when the general department list has no such id.
                    docExp.DepartamentName = depTypes.FirstOrDefault(f => f.Id == docExp.DepartamentId)?.Name;

                    result.Add(docExp);
                }

                return result;
            }
        }

        /// <summary>
        /// Builds a display name from the field each subtype uses: the Scan name with its date, the
        /// Diadoc Title, the Sbis DocName or the Kias DocNo. An unknown id, or any other FlowType,
        /// gives an empty string.
        /// </summary>
        public string GetDocName(long docId, string connStr = "")
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                DocFlow doc = db.DocFlow.Where(w => w.Id == docId).FirstOrDefault();
                 
                if (doc == null)
                {
                    return string.Empty;
                }

                // The cast of doc to the subtype in each case relies on FlowType matching the
                // entity's actual subtype. If they disagree, the cast throws InvalidCastException.
                FlowType flType = (FlowType)doc.FlowType;

                switch (flType)
                {
                    case FlowType.ScanFlow:
                        {
                            ScanFlow scFlow = (ScanFlow)doc;
                            // The result is the name, ";", a run of spaces and "//от ", followed
                            // by the date formatted as dd.MM.yyyy HH:mm:ss. When DocDate is null,
                            // the placeholder text takes the date's place, so a name "Act" gives
                            // "Act;" then the spaces, "//от " and the placeholder.
                            string scDocName = $"{scFlow.Name};       //от " +
                                (scFlow.DocDate == null ? "<дата неизвестна>" : scFlow.DocDate.Value.ToString("dd.MM.yyyy HH:mm:ss"));
                            return scDocName;
                        }                        
                    case FlowType.DiadocFlow:
                        {
                            DiadocFlow diadocFlow = (DiadocFlow)doc;
                            return diadocFlow.Title;
                        }                       
                    case FlowType.SbisFlow:
                        {
                            SbisFlow sbisFlow = (SbisFlow)doc;
                            return sbisFlow.DocName;
                        }                       
                    case FlowType.KiasFlow:
                        {
                            KiasDocument kiasFlow = (KiasDocument)doc;
                            return kiasFlow.DocNo;
                        }                        
                    default:
                        return string.Empty;
                }
            }

        }

        public int GetTotalDocumentCount()
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Counts every DocFlow row, including archived rows and archive-flow rows.
                return db.DocFlow.Count();
            }
        }

        /// <summary>
        /// Counts one organization's documents loaded inside the license period, leaving out rows
        /// flagged IsArchive and rows of the archive flow type.
        /// </summary>
        public int GetTotalDocumentCountChra(int orgId, LicenseScheme scheme)
        {
            // The end bound is the midnight after ValidToDate's day and the test is strict, so
            // every load on the last day counts. For example, a ValidToDate on day D at 14:00
            // gives a bound of D+1 at 00:00.
            DateTime tilldate = scheme.ValidToDate.Date.AddDays(1);
            // Without ValidFromDate, the start is midnight of the same calendar day one year
            // before ValidToDate. A given ValidFromDate is used as it is, time part included, and
            // the start bound is inclusive.
            DateTime yearbefore = scheme.ValidFromDate ?? scheme.ValidToDate.Date.AddYears(-1);

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // The join only requires that the organization row exists in Subjects, since the
                // filter is on org.Id equal to orgId.
                var resTest = (from flow in db.DocFlow
                               join org in db.Subjects on flow.OrganiztionId equals org.Id
                               where org.Id == orgId
                               && flow.LoadDate < tilldate && flow.LoadDate >= yearbefore
                               where flow.IsArchive == false
                               where flow.FlowType != (int)FlowType.ArchiveFlow
                               select flow.Id).Count();
                return resTest;
            }
        }

        public void SaveDocumentComment(long docId, string comment)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Expects an existing id. FirstOrDefault returns null for an unknown id, and the
                // next assignment then throws NullReferenceException before anything is saved.
                DocFlow doc = db.DocFlow.FirstOrDefault(f => f.Id == docId);
                doc.Comment = comment;
                db.SaveChanges();
            }
        }

        public void UpdateDocArchiveStatus(long[] ids, bool status)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Loads all matching rows, sets the flag on each, then saves them in one
                // SaveChanges call. Unknown ids are ignored, and an empty array changes nothing.
                foreach (var doc in db.DocFlow.Where(w => ids.Contains(w.Id)).ToList())
                {
                    doc.IsArchive = status;
                }

                db.SaveChanges();
            }
        }

        /// <summary>
        /// Sets the archive status, reason and storage date together. Leaving value out writes null
        /// to StorageDate. An unknown id is skipped, and SaveChanges then has nothing to write.
        /// </summary>
        public void UpdateOneDocArchive(long id, bool status, string reason, DateTime? value = null)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                var doc = db.DocFlow.FirstOrDefault(f => f.Id == id);
                if (doc != null)
                {
                    doc.IsArchive = status;                    
                    doc.StorageReason = reason;
                    doc.StorageDate = value;
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Copies a subset of the row's columns and returns null for an unknown id. FlowType and
        /// LoadDate are read through .Value, so a row with either one null throws
        /// InvalidOperationException.
        /// </summary>
        public DocFlowRow GetDocFlow(long docFlowId)
        {
            DocFlowRow docFlowRow = null;

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                DocFlow docFlow = db.DocFlow.FirstOrDefault(f => f.Id == docFlowId);
                if (docFlow != null)
                {
                    docFlowRow = new DocFlowRow()
                    {
                        OrganizationId = docFlow.OrganiztionId,
                        CounteragentId = docFlow.CounteragentId,
                        FlowType = docFlow.FlowType.Value,
                        LoadDate = docFlow.LoadDate.Value,
                        LoadUserId = docFlow.LoadUserId,
                        Scheme = docFlow.Scheme,
                        StorageDate = docFlow.StorageDate,
                        IsArchive = docFlow.IsArchive,
                        StorageReason = docFlow.StorageReason
                    };
                }
            }

            return docFlowRow;
        }

        /// <summary>
        /// Сменить тип док-та
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="doctypeId"></param>
        /// <returns></returns>
        public bool ChangeDocType(long docId, int doctypeId)
        {
            bool result = true;

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                DocFlow df = db.DocFlow.FirstOrDefault(w => w.Id == docId);
                // An unknown id leaves df null, and this assignment throws NullReferenceException.
                df.DocTypeGenId = doctypeId;

                // True only if at least one row was written; false when the change tracker finds
                // nothing to save.
                result = db.SaveChanges() > 0;
            }

            return result;
        }

        /// <summary>
        /// Сменить  повешанного пользователя
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="userId"></param>
        public static bool ChangeUserId(long docId, int? userId)
        {
            bool result = true ;
           
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                DocFlow df = db.DocFlow.FirstOrDefault(w => w.Id == docId);
                // Passing null clears the assigned user. An unknown id leaves df null, and this
                // line throws.
                df.UserId = userId;                

                // As in ChangeDocType, the result is true only when SaveChanges reports at least
                // one written row.
                result = db.SaveChanges() > 0;
            }

            return result;
        }


        /// <summary>
        /// Returns the latest LoadDate among documents whose organization exists in Subjects. With
        /// orgInn null every organization counts; otherwise only those whose Inn equals it exactly.
        /// Max over the nullable column gives null when no rows match.
        /// </summary>
        public DateTime? GetMaxLoadDate(string orgInn = null)
        {
            DateTime? result = null;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                result = (from docflow in db.DocFlow
                          join org in db.Subjects on docflow.OrganiztionId equals org.Id
                          where orgInn == null || org.Inn == orgInn
                          select docflow.LoadDate).Max();
            }
            return result;
        }

        /// <summary>
        /// Single-id form of GetDocumentBriefData that fills fewer fields: CounteragentId and
        /// DocFlowDate stay at their defaults. Returns null for an unknown id.
        /// </summary>
        public DocFlowBriefData GetSingleDocumentBriefData(long docId)
        {
            DocFlowBriefData result = null;

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                var df = db.DocFlow.Where(a => docId == a.Id).FirstOrDefault();

                if (df != null)
                {
                    result = new DocFlowBriefData()
                    {
                        DocFlowId = df.Id,
                        DocName = GetDocName(df.Id),
                        Docdate = df.DocFlowDate,
                        Flowtype = (FlowType)df.FlowType,
                        OrgId = df.OrganiztionId
                    };
                }

                return result;
            }
        }


        /// <summary>
        /// Finds the ids of one counterparty's documents that carry a given number and date, across
        /// Diadoc, Sbis and Scan flows. Kias and other flows are not searched.
        /// </summary>
        public List<long> GetDocAnyData(int counterId, string number, DateTime date)
        {
            // Diadoc stores its date as text, so it is compared with the short date string of the
            // current thread culture. A Diadoc date stored in another format does not match.
            string dateString = date.ToShortDateString();

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                var diadocs = db.DocFlow.OfType<DiadocFlow>()
                    .Where(doc => doc.CounteragentId == counterId && doc.DocumentNumber == number && doc.DocumentDate == dateString)
                    .Select(doc => new { doc.Id });

                // Sbis and Scan compare the full DateTime, so a stored time of day that differs
                // from the time in date prevents a match.
                var sbisDocs = db.DocFlow.OfType<SbisFlow>()
                    .Where(doc => doc.CounteragentId == counterId && doc.DocNumber == number && doc.DocDate.HasValue && doc.DocDate.Value == date)
                    .Select(doc => new { doc.Id });

                var scanDocs = db.DocFlow.OfType<ScanFlow>()
                    .Where(doc => doc.CounteragentId == counterId && doc.DocNum == number && doc.DocDate.HasValue && doc.DocDate.Value == date)
                    .Select(doc => new { doc.Id });

                // Each query runs separately. Union of the in-memory anonymous objects compares
                // them by Id, so an id found twice appears once.
                return diadocs.ToList().Union(sbisDocs.ToList()).Union(scanDocs.ToList()).Select(s => s.Id).ToList();
            }
        }

        /// <summary>
        /// Lists invoice properties for the documents a SetScheme row names. The row's XML Scheme
        /// column holds /Root/File nodes whose values are read as int document ids, and each id is
        /// joined to its counterparty's trimmed short name, INN and KPP, then to its Diadoc, Scan
        /// or Sbis detail row. Inner joins drop ids without a DocFlow row or a matching
        /// counterparty.
        /// </summary>
        public static List<DiadocInvoiceProps> GetDocsBySchemeID(long schemeID)
        {
            List<DiadocInvoiceProps> result = null;

            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                // Diadoc dates are text converted with style 104 (dd.mm.yyyy), which yields NULL
                // when the text cannot be parsed. SumAll and SumTax are the largest numeric value
                // among the TotalSum and TotalVat metadata, and NULL when absent or non-numeric.
                // Scan and Sbis rows carry no sums. UNION drops identical rows, and order by 2
                // sorts by DocumentDate.
                string sql =
                    $@" WITH flow AS 
                (
                    SELECT
                      df.Id as Id
                      , rtrim( ltrim(s.[Short_Name] )) as Short_Name
                      , rtrim( ltrim(s.[Inn] ) ) as Inn 
                      , rtrim( ltrim(s.[Kpp] ) ) as Kpp  
                    FROM
                        ( select T.C.value('(.)[1]', 'int') as id from[SetScheme] ss cross apply ss.Scheme.nodes('/Root/File') as T(C) where ss.id = { schemeID } ) as ids
                        join DocFlow df on ids.id = df.Id
                        join Subjects s on s.id = df.CounteragentId
                    WHERE 1 = 1
                )
                SELECT Id, DocumentDate, DocumentNumber, Short_Name, Inn, Kpp, SumAll, SumTax
                FROM(
                    SELECT
                          f.Id
                        , TRY_CONVERT(DATE, df.DocumentDate, 104) as DocumentDate
                        , rtrim( ltrim( df.[DocumentNumber] ) ) as DocumentNumber
                        , f.Short_Name  as Short_Name
                        , f.Inn  as Inn
                        , f.Kpp  as Kpp
	                    , ( select max( TRY_CONVERT( FLOAT, md0.value ) ) from DiadocFlowMetadata md0 where md0.DocFlowId  = df.id and md0.kay = 'TotalSum' ) as SumAll
	                    , ( select max( TRY_CONVERT( FLOAT, md0.value ) ) from DiadocFlowMetadata md0 where md0.DocFlowId  = df.id and md0.kay = 'TotalVat' ) as SumTax 
                    FROM
                        flow f
                        join  DocFlow_DiadocFlow df on df.id = f.id

                    UNION
                    SELECT
                        f.Id as Id
                        , sf.DocDate as DocumentDate
                        , rtrim( ltrim(sf.DocNum) ) as DocumentNumber
                        , f.[Short_Name] as Short_Name
                        , f.[Inn] as Inn
                        , f.[Kpp] as Kpp
	                    ,null as SumAll
	                    ,null as SumTax 
                    FROM
                        Flow f
                        join  DocFlow_ScanFlow sf on sf.id = f.id

                    UNION
                    SELECT
                        f.Id as Id
                        , sbf.DocDate as DocumentDate
                        , rtrim( ltrim( sbf.DocNumber ) ) as DocumentNumber
                        , f.[Short_Name] as Short_Name
                        , f.[Inn] as Inn
                        , f.[Kpp] as Kpp
	                    ,null as SumAll
	                    ,null as SumTax 
                    FROM
                        Flow f
                        join  DocFlow_SbisFlow sbf on sbf.id = f.id
                    ) as A
                    order by 2 ";

                // SqlQuery maps the result columns to DiadocInvoiceProps properties by name.
                result = context.Database.SqlQuery<DiadocInvoiceProps>(sql).ToList();
            }

            if (result == null)
            {
                return new List<DiadocInvoiceProps>();
            }

            return result;
        }

        /// <summary>
        /// Uses the same query shape as GetDocsBySchemeID, but takes the ids from the list, joined
        /// with commas into an IN clause.
        /// </summary>
        private static List<DiadocInvoiceProps> GetDocsByIds(IList<long> ids)
        {
            List<DiadocInvoiceProps> result = null;

            using (SafeKeepEntities context = DbContextBuilder.Build())
            {
                string idRow = string.Join(",", ids);
                // An empty list would give "IN ( )", which SQL Server rejects, so -1 is written
                // instead. The query then returns no rows unless a document has that id.
                if (string.IsNullOrEmpty(idRow))
                {
                    idRow = "-1";
                }

                string sql =
                    $@" WITH flow AS (
                    SELECT
                        f.Id as Id
                        , rtrim( ltrim(s.[Short_Name] )) as Short_Name
                        , rtrim( ltrim(s.[Inn] ) ) as Inn 
                        , rtrim( ltrim(s.[Kpp] ) ) as Kpp 
                    FROM
                        DocFlow f
                        join  Subjects s on s.id = f.CounteragentId
                    WHERE 1 = 1
                        and f.Id in ( { idRow } )
                )
                SELECT Id, DocumentDate, DocumentNumber, Short_Name, Inn, Kpp, SumAll, SumTax
                FROM(
                    SELECT
                          f.Id
                        , TRY_CONVERT(DATE, df.DocumentDate, 104) as DocumentDate
                        , rtrim( ltrim( df.[DocumentNumber] ) ) as DocumentNumber
                        , f.Short_Name  as Short_Name
                        , f.Inn  as Inn
                        , f.Kpp  as Kpp
	                    , ( select max( TRY_CONVERT( FLOAT, md0.value ) ) from DiadocFlowMetadata md0 where md0.DocFlowId  = df.id and md0.kay = 'TotalSum' ) as SumAll
	                    , ( select max( TRY_CONVERT( FLOAT, md0.value ) ) from DiadocFlowMetadata md0 where md0.DocFlowId  = df.id and md0.kay = 'TotalVat' ) as SumTax 
                    FROM
                        flow f
                        join  DocFlow_DiadocFlow df on df.id = f.id

                    UNION
                    SELECT
                        f.Id as Id
                        , sf.DocDate as DocumentDate
                        , rtrim( ltrim(sf.DocNum) ) as DocumentNumber
                        , f.[Short_Name] as Short_Name
                        , f.[Inn] as Inn
                        , f.[Kpp] as Kpp
	                    ,null as SumAll
	                    ,null as SumTax 
                    FROM
                        Flow f
                        join  DocFlow_ScanFlow sf on sf.id = f.id

                    UNION
                    SELECT
                        f.Id as Id
                        , sbf.DocDate as DocumentDate
                        , rtrim( ltrim( sbf.DocNumber ) ) as DocumentNumber
                        , f.[Short_Name] as Short_Name
                        , f.[Inn] as Inn
                        , f.[Kpp] as Kpp
	                    ,null as SumAll
	                    ,null as SumTax 
                    FROM
                        Flow f
                        join  DocFlow_SbisFlow sbf on sbf.id = f.id
                    ) as A
                    order by 2 ";
                result = context.Database.SqlQuery<DiadocInvoiceProps>(sql).ToList();
            }

            if (result == null)
            {
                return new List<DiadocInvoiceProps>();
            }

            return result;
        }


    }
}
