/*
 * Reads documents from the SafeKeepEntities context and shapes them into the lists and summaries
 * that a document tree and band view display. Each method opens its own context from
 * DbContextBuilder and disposes it before returning, so no context or tracked entity is shared
 * between calls. Most queries are built in LINQ, projected into DocReview rows, and then
 * post-processed in memory: organization names pass through TrimOrgPrefix, date strings are
 * parsed, and finish dates are cleared for unfinished statuses. Two tree queries use raw SQL
 * instead. Year and quarter filters share one pattern: a half-open window built by
 * QuarterStartDate and QuarterLastDate.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Security;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Subject;
using RalleRo.Data.Factories.General;

namespace RalleRo.Data.Factories.TreeView
{
    public partial class TreeViewFactory : DbFactory
    {
        /// <summary>
        /// Default department label for Bank of Russia cabinet rows. The same text is hard-coded in
        /// the department tree SQL for documents that have no department.
        /// </summary>
        public const string defDepartmentName = "Головное подразделение";

        /// <summary>
        /// Получить список организаций по которым есть документы
        /// </summary>
        public DocumentServiceInfo GetDocBasedInfo()
        {
            // Returns the total document count, the earliest flow date, and the distinct
            // organizations that own at least one document.
            DocumentServiceInfo retVal;
            using (var db = DbContextBuilder.Build())
            {

                // The count is read first so the minimum below is computed only when rows exist;
                // on an empty table MinimalDate falls back to today instead of running Min over
                // nothing.
                var iGet_all = db.DocFlow.Count();

                retVal = new DocumentServiceInfo
                {
                    DocCount = iGet_all,
                    MinimalDate = iGet_all > 0
                        ? db.DocFlow.Select(w => w.DocFlowDate.Value).Min()
                        : DateTime.Today,
                    Subjects = new SubjectList()
                };

                // The join keeps only documents whose OrganiztionId matches a subject. Distinct
                // runs in SQL on the (Id, ShortName) pair before names are trimmed.
                var subjs = db.DocFlow
                    .Join(db.Subjects, doc => doc.OrganiztionId, sub => sub.Id, (doc, sub) => new SubjectRow { Id = sub.Id, ShortName = sub.Short_Name })
                    .Distinct();

                foreach (var subj in subjs)
                {
                    // Trimming happens after Distinct, so the prefix is removed in memory for each
                    // row returned by the query.
                    subj.ShortName = subj.ShortName.TrimOrgPrefix();
                    retVal.Subjects.Add(subj);
                }
            }

            return retVal;
        }
        public static List<DocReview> GetLastLoadDocs(DocumentRoute route = DocumentRoute.None, BandViewFilter bandFilter = null)
        {
            // Records a timing entry with its start time in the shared WatchFact.Elapsings list
            // before the query runs.
            WatchFact.Elapsings.Add(new Elapsing { Info = "Фабрика данных. Последние загруженные документы (GetLastLoadDocs)", Start = DateTime.Now });
            using (var db = DbContextBuilder.Build())
            {
                // No-tracking query over all documents with both subject navigations and the
                // certificate eagerly loaded. Route and band filtering are left to GetDocs.
                var docIq = db.DocFlow
                    .Include(df => df.Subjects)
                    .Include(df => df.Subjects1)
                    .Include(df => df.DocflowCertificate)
                    .Select(df => df)
                    .AsNoTracking();
                return GetDocs(db, docIq, route, bandFilter);
            }
        }

        public static List<DocReview> GetCryptoProArchiveDocs(long[] ids)
        {
            // Loads the given document ids with all flow types visible, whatever the caller's band
            // filter.
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                IQueryable<DocFlow> docIq = db.DocFlow
                    .Include(df => df.Subjects)
                    .Include(df => df.Subjects1)
                    .Select(df => df)
                    .AsNoTracking();

                // ids.Any(...) is translated into a SQL membership test. An empty array yields no
                // documents.
                docIq = docIq.Where(w => ids.Any(a => a == w.Id));

                // A filter with only FlowFilter.ViewAll set is passed so that GetDocs does not
                // exclude any flow type; the route is None.
                List<DocReview> docs = GetDocs(db, docIq, DocumentRoute.None, new BandViewFilter
                {
                    FlowFilter = new FlowFilter
                    {
                        ViewAll = true
                    }
                });

                return docs;
            }
        }

        public static List<DocReview> GetPacketDocs(string packetId, int orgId, BandViewFilter bandFilter)
        {
            // The archive setting is copied to a local before the query, so its current value
            // becomes a query parameter rather than being read inside the expression.
            bool ViewArchiveDoc = LocalSettings.Instance.ViewArchiveDoc;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Returns the Diadoc documents of one packet for one organization. bandFilter and
                // both of its sub-filters are dereferenced, so they must not be null.
                List<DocReview> docs = db.DocFlow.OfType<DiadocFlow>()
                    .Include(df => df.InterMedia)
                    .Where(w => w.PacketId == packetId && w.OrganiztionId == orgId)
                    .Where(w =>
                        bandFilter.RouteFilter.ViewAll ||
                        (bandFilter.RouteFilter.ViewInbound && w.Direction == "Inbound") ||
                        (bandFilter.RouteFilter.ViewOutbound && w.Direction == "Outbound") ||
                        (bandFilter.RouteFilter.ViewInner && w.Direction == "Inner"))
                    .Where(w => bandFilter.FlowFilter.ViewDiadoc || bandFilter.FlowFilter.ViewAll)
                    .Where(w => ViewArchiveDoc || w.IsArchive == false)
                    .Select(doc => new DocReview
                    {
                        FlowType = doc.FlowType,
                        DocId = doc.Id,
                        DocName = !string.IsNullOrEmpty(doc.Folder) ? doc.Folder : doc.Title,
                        OrgId = doc.Subjects.Id,
                        OrgName = doc.Subjects.Short_Name,
                        CounterId = doc.Subjects1.Id,
                        CounterName = doc.Subjects1.Short_Name,
                        CounterInn = doc.Subjects1.Inn,
                        CounterKpp = doc.Subjects1.Kpp,
                        DocNumber = doc.DocumentNumber,
                        DocDateString = doc.DocumentDate,
                        Last = doc.LastModificationTimestamp ?? doc.DocFlowDate,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.SendTimestamp.Value,
                        Direction = doc.Direction == "Inbound" ? "Входящий" : doc.Direction == "Outbound" ? "Исходящий" : "",
                        DiadocUrl = doc.PathURL,
                        ExistInnertext = doc.InterMedia.Any(im => im.Media.InnerText != null && im.Media.InnerText.Length > 0),
                        FiinishFlowDate = doc.LastModificationTimestamp,
                        DiadocStatusRus = doc.StatusRus,
                        DiadocStatus = doc.Status,
                        IsArchive = doc.IsArchive,
                        PacketId = doc.PacketId,
                        Comment = doc.Comment
                    })
                    .AsNoTracking()
                    .ToList();

                // In-memory post-processing runs in parallel. Each lambda writes only to its own
                // DocReview, so the elements do not share state.
                docs.AsParallel().ForAll(fe =>
                {
                    fe.OrgName = fe.OrgName.TrimOrgPrefix();
                    fe.CounterName = fe.CounterName.TrimOrgPrefix();
                    // FlowType.Value requires a non-null FlowType. The finish date is kept for
                    // Diadoc and Sbis rows only when DbGeneral reports the status as finished; for
                    // other flow types it is left as projected.
                    if (fe.FlowType.Value == (int)FlowType.DiadocFlow || fe.FlowType.Value == (int)FlowType.SbisFlow)
                    {
                        if (!DbGeneral.IsStatusFinished((FlowType)fe.FlowType, fe.DiadocStatus, fe.DiadocStatusRus))
                        {
                            fe.FiinishFlowDate = null;
                        }
                    }

                    // DocumentDate is stored as text. If it does not parse with the current
                    // culture, DocDate stays null rather than failing the whole list.
                    if (DateTime.TryParse(fe.DocDateString, out DateTime dd))
                    {
                        fe.DocDate = dd;
                    }
                    else
                    {
                        fe.DocDate = null;
                    }
                });

                return docs;
            }
        }

        /// <summary>
        /// Создает портфель заявки
        /// </summary>
        public static List<DocReview> GetPortfolioForRequest(int orgId, IList<(long id, string brief)> caseProps, BandViewFilter bandFilter = null)
        {
            // Only the ids go to the database query. The briefs are matched back in memory
            // afterwards.
            long[] caseIds = caseProps.Select(s => s.id).ToArray();
            // Each returned DocReview is matched to its case entry by DocId. Entries with an empty
            // or null brief are skipped, so those documents keep their BriefcaseNote unchanged. If
            // an id appears twice with briefs, both matches are applied in order and the later
            // brief wins.
            List<DocReview> docs = GetPortfolioDocs(orgId, caseIds, bandFilter);

            //установить примечания
            var result = from r in docs
                         join c in caseProps.Where(w => !string.IsNullOrEmpty(w.brief)) on r.DocId equals c.id
                         select new { r, c };
            foreach (var b in result)
            {
                b.r.BriefcaseNote = b.c.brief;
            }
            return docs;
        }

        /// <summary>
        /// Проверка наличия документов
        /// </summary>
        public static bool ExistsDocuments(int orgId, int counteragentId, int year, int quarter)
        {
            // Answers whether any document exists for the given organization, counteragent and
            // period. A zero id, year or quarter widens that filter instead of matching zero.
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                IQueryable<DocFlow> docs = db.DocFlow
                    .Include(df => df.Subjects)
                    .Include(df => df.Subjects1)
                    .Select(df => df);
                if (orgId != 0) docs = docs.Where(df => df.OrganiztionId == orgId);
                if (counteragentId != 0) docs = docs.Where(df => df.CounteragentId == counteragentId);

                // Defaults cover every date. year > 0 with quarter 0 selects the whole year as
                // [Jan 1 of Y, Jan 1 of Y+1). year > 0 with quarter 1–4 selects that quarter. A
                // positive year with a quarter outside 1–4 makes QuarterStartDate throw
                // ArgumentException.
                DateTime from = DateTime.MinValue;
                DateTime to = DateTime.MaxValue;
                if (year > 0 && quarter == 0)
                {
                    from = new DateTime(year, 1, 1);
                    to = new DateTime(year + 1, 1, 1);
                }
                else if (year > 0 && quarter > 0)
                {
                    from = QuarterStartDate(year, quarter);
                    to = QuarterLastDate(year, quarter);
                }
                // The upper bound is exclusive, matching QuarterLastDate, which returns the first
                // day of the next quarter. Documents with a null DocFlowDate never satisfy this
                // comparison.
                docs = docs.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);

                return docs.Any();
            }
        }
        public static List<(string NodeId, DateTime? nodeDate)> GetListDiadocPacketsId(int orgId, int counteragentId, int year, int quarter)
        {
            // The local tuple names differ from the declared return names. Tuple element names are
            // not part of the type, so the list converts as is.
            var ret = new List<(string packetid, DateTime? nodeDate)>();
            DateTime from = DateTime.MinValue;
            DateTime to = DateTime.MaxValue;
            // Builds the same half-open year or quarter window as ExistsDocuments before the query
            // is composed.
            if (year > 0 && quarter == 0)
            {
                from = new DateTime(year, 1, 1);
                to = new DateTime(year + 1, 1, 1);
            }
            else if (year > 0 && quarter > 0)
            {
                from = QuarterStartDate(year, quarter);
                to = QuarterLastDate(year, quarter);
            }
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Zero for counteragent or organization acts as a wildcard inside the SQL. Only
                // documents with a non-empty PacketId are considered.
                var docs = db.DocFlow.OfType<DiadocFlow>()
                    .Where(diadoc =>
                        (counteragentId == 0 || diadoc.CounteragentId == counteragentId) &&
                        (orgId == 0 || diadoc.OrganiztionId == orgId) &&
                        (diadoc.DocFlowDate >= from && diadoc.DocFlowDate < to) &&
                        diadoc.PacketId.Length > 0)
                    .Select(diadoc => new
                    {
                        diadoc.PacketId,
                        diadoc.SendTimestamp
                    }).Distinct();
                foreach (var doc in docs)
                {
                    ret.Add((doc.PacketId, doc.SendTimestamp));
                }
            }

            return ret;
        }
        public static ConcurrentDictionary<string, List<DiadocPacketInfo>> GetAllDiadocPacketsId()
        {
            // Builds, for every organization/counteragent/year/quarter combination, the list of
            // Diadoc packets sent in it, ordered by send time.
            var retValue = new ConcurrentDictionary<string, List<DiadocPacketInfo>>();

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                var docs = db.DocFlow.OfType<DiadocFlow>()
                    .Where(diadoc => diadoc.PacketId.Length > 0);

                // Only the needed columns are fetched, then ToList materializes them. The key is
                // then built in memory because it calls GetQuarter, which has no SQL translation.
                var gdocs = docs
                    .Select(diadoc => new
                    {
                        diadoc.OrganiztionId,
                        diadoc.CounteragentId,
                        diadoc.DocFlowDate,
                        diadoc.PacketId,
                        diadoc.SendTimestamp,
                    }).ToList()
                    .Select(doc => new
                    {
                        KeyId = doc.OrganiztionId.ToString() + "_" + doc.CounteragentId.ToString() + "_" + (doc.DocFlowDate?.Year ?? 0) + "_" + GetQuarter(doc.DocFlowDate).ToString(),
                        doc.PacketId,
                        doc.SendTimestamp
                    })
                    .Distinct()
                    .GroupBy(gd => gd.KeyId);

                foreach (var gdoc in gdocs)
                {
                    var nodeInfos = gdoc.Select(i => new DiadocPacketInfo()
                    { Id = i.PacketId, Datetime = i.SendTimestamp
                    }).OrderBy(i => i.Datetime).ToList();

                    // Keys come from GroupBy and are therefore unique, so each TryAdd adds its
                    // group.
                    retValue.TryAdd(gdoc.Key, nodeInfos);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Получить года
        /// </summary>
        public static List<string> GetYears(int orgId, int counteragentId)
        {
            // The HashSet removes duplicate years, since many distinct dates fall in the same
            // year.
            var result = new HashSet<string>();
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                IQueryable<DocFlow> docs = db.DocFlow
                    .Select(df => df);
                if (orgId != 0) docs = docs.Where(df => df.OrganiztionId == orgId);
                if (counteragentId != 0) docs = docs.Where(df => df.CounteragentId == counteragentId);

                // Distinct dates are fetched from SQL and reduced to years in memory. A null date
                // contributes an empty string.
                foreach (DateTime? dt in docs.Select(r => r.DocFlowDate).Distinct())
                {
                    result.Add(dt.HasValue ? dt.Value.Year.ToString() : string.Empty);
                }
            }

            // Ordering is by string. For four-digit years this is newest first, and the empty
            // entry for undated documents sorts last.
            return result.OrderByDescending(r => r).ToList();
        }
        public static List<Subjects> GetOrgs(int year, int quarter)
        {
            var result = new List<Subjects>();
            DateTime dtStartQuarter = DateTime.Now;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Returns the distinct owning organizations, optionally limited to one quarter. A
                // year without a quarter does not filter, unlike ExistsDocuments.
                IQueryable<DocFlow> docs = db.DocFlow
                    .Include(df => df.Subjects);
                if (year > 0 && quarter > 0)
                {
                    DateTime from = QuarterStartDate(year, quarter);
                    DateTime to = QuarterLastDate(year, quarter);
                    docs = docs.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
                }
                // Distinct is applied to the Subjects entities in SQL, so each organization
                // appears once however many documents it has.
                result = docs.Select(df => df.Subjects).Distinct().ToList();
            }

            return result;
        }
        public static List<Subjects> GetCounteragents(int year, int quarter, int orgId)
        {
            List<Subjects> result;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Returns the distinct counteragents, optionally limited to one organization
                // (non-zero orgId) and to one quarter (year and quarter both positive).
                IQueryable<DocFlow> docs = db.DocFlow
                    .Include(df => df.Subjects1);
                if (orgId != 0) docs = docs.Where(df => df.OrganiztionId == orgId);
                if (year > 0 && quarter > 0)
                {
                    DateTime from = QuarterStartDate(year, quarter);
                    DateTime to = QuarterLastDate(year, quarter);
                    docs = docs.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
                }
                // Subjects1 is the counteragent navigation.
                result = docs.Select(df => df.Subjects1).Distinct().ToList();
            }

            return result;
        }


        #region служебные

        /// <summary>
        /// Maps a month to its quarter by rounding month/3 up. For example, May gives 5/3 ≈ 1.67,
        /// which becomes 2, and December gives 12/3, which is 4. A null date yields 0, which the
        /// packet keys use for undated documents.
        /// </summary>
        internal static int GetQuarter(DateTime? date)
        {
            if (date == null) return 0;
            var result = Convert.ToInt32(Math.Ceiling((double)date.Value.Month / 3));
            return result;
        }
        /// <summary>
        /// First day of the quarter: month = 3q − 2, giving 1, 4, 7 or 10. The year must be
        /// positive and the quarter 1–4, or ArgumentException is thrown.
        /// </summary>
        internal static DateTime QuarterStartDate(int year, int quarter)
        {
            if (year <= 0) throw new ArgumentException("Год должен быть больше 0");
            if (quarter < 1 || quarter > 4) throw new ArgumentException("Некорректный номер квартала.");
            int month = 3 * quarter - 2;
            return new DateTime(year, month, 1);
        }
        /// <summary>
        /// Returns the exclusive end of the quarter, which is the first day of the following
        /// quarter, for use with "&lt;" comparisons. Month = 3q + 1; for q = 2 that is July 1. For
        /// q = 4, month 13 rolls over to January 1 of the next year.
        /// </summary>
        internal static DateTime QuarterLastDate(int year, int quarter)
        {
            if (year <= 0) throw new ArgumentException("Год должен быть больше 0");
            if (quarter < 1 || quarter > 4) throw new ArgumentException("Некорректный номер квартала.");
            int month = 3 * quarter + 1;
            if (month > 12)
            {
                month = 1;
                year++;
            }
            return new DateTime(year, month, 1);
        }
        #endregion

        #region Новое дерево

        /// <summary>
        /// Получить инфо для создания дерева
        /// </summary>
        public List<TreeInfo> GetTreeInfo()
        {
            // Archived documents are included when ViewArchiveDoc is set; otherwise the SQL keeps
            // only rows with IsArchive = 0.
            int par1 = LocalSettings.Instance.ViewArchiveDoc ? 1 : 0;
            SqlParameter p1 = new SqlParameter("par1", par1);

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Groups documents by organization, counteragent and calendar day (time is cast
                // away). Each tree row is one day of traffic between a pair. The inner join drops
                // documents whose organization is not a subject. The left join keeps documents
                // without a counteragent, with null counter columns. Column aliases must match
                // TreeInfo property names because SqlQuery maps by name.
                string SqlQueryText = @"select distinct 
                                q.DocFlowDate, org.Id as OrgId, org.Short_Name as OrgName, org.Inn as OrgInn, org.Kpp as OrgKpp, coun.Id as CounterId, coun.Short_Name as CounterName, coun.Inn as CounterInn, coun.Kpp as CounterKpp
                                from 
                                (select 
                                d.OrganiztionId, d.CounteragentId, cast(d.DocFlowDate as date) as DocFlowDate
                                from DocFlow d where 1 = @par1 or d.IsArchive = 0
                                group by d.OrganiztionId, d.CounteragentId, cast(d.DocFlowDate as date)) q
                                join Subjects org on q.OrganiztionId = org.Id
                                left outer join Subjects coun on q.CounteragentId = coun.Id
                                ";
                // The parameter is passed as @par1, so the archive flag is bound rather than
                // concatenated into the SQL text.
                var result = db.Database.SqlQuery<TreeInfo>(SqlQueryText, p1).ToList();
                return result;
            }
        }

        public List<TreeInfo> GetTreeInfoDepartment()
        {
            int par1 = LocalSettings.Instance.ViewArchiveDoc ? 1 : 0;
            SqlParameter p1 = new SqlParameter("par1", par1);

            using (var db = DbContextBuilder.Build())
            {
                // Like GetTreeInfo, but with a department level. Documents are left-joined to the
                // Diadoc table and its department. A document with no department row gets a
                // constant id and the same name as defDepartmentName. DocFlowDate is not cast to a
                // date here, so distinct timestamps on one day give separate rows.
                string sqlQueryText = @"select distinct 
                                doc.DocFlowDate, doc.OrganiztionId as OrgId, subjOrg.Short_Name as OrgName, subjOrg.Inn as OrgInn, subjOrg.Kpp as OrgKpp, doc.CounteragentId as CounterId, subjCount.Short_Name as CounterName, subjCount.Inn as CounterInn, subjCount.Kpp as CounterKpp,
                                iif(dia.DepartmentId is null, '00000000-0000-0000-0000-000000000000', dia.DepartmentId) as DepartmentId, iif(dep.Name is null, 'Головное подразделение', dep.Name) as DepartmentName
                            from DocFlow doc 
                            left outer join DocFlow_DiadocFlow dia on doc.id = dia.id
                            join Subjects subjOrg on doc.OrganiztionId = subjOrg.Id
                            left outer join Subjects subjCount on doc.CounteragentId = subjCount.Id
                            left outer join DiadocDepartment dep on dia.DepartmentId = dep.DepartmentId
                            where 1 = @par1 or doc.IsArchive = 0
                            group by doc.OrganiztionId, doc.CounteragentId, dia.DepartmentId, dep.Name, doc.DocFlowDate, subjOrg.Short_Name, subjOrg.Inn, subjOrg.Kpp, subjCount.Short_Name, subjCount.Inn, subjCount.Kpp
                                ";
                // The aliases OrgId, CounterId, DepartmentId, DepartmentName and so on must match
                // TreeInfo properties for SqlQuery to populate them.
                var result = db.Database.SqlQuery<TreeInfo>(sqlQueryText, p1).ToList();
                return result;
            }
        }


        /// <summary>
        /// Loads the requested ids for three flow types separately, then merges them into one list.
        /// Ids belonging to other flow types are not returned.
        /// </summary>
        public static List<DocReview> GetDocumentsByIds(List<long> docIdList)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                IQueryable<DocFlow> docIq = db.DocFlow
                    .Include(df => df.Subjects)
                    .Include(df => df.Subjects1)
                    .Select(df => df)
                    .AsNoTracking();

                // Diadoc rows: the document date arrives as text and is parsed afterwards. The
                // last-update value comes from LastModificationTimestamp.
                var flowList = docIq.OfType<DiadocFlow>()
                    .Where(doc => docIdList.Contains(doc.Id))
                    .Select(doc => new DocReview
                    {
                        FlowType = doc.FlowType,
                        DocId = doc.Id,
                        DocName = !string.IsNullOrEmpty(doc.Folder) ? doc.Folder : doc.Title,
                        OrgId = doc.Subjects.Id,
                        OrgName = doc.Subjects.Short_Name,
                        CounterId = doc.Subjects1.Id,
                        CounterName = doc.Subjects1.Short_Name,
                        CounterInn = doc.Subjects1.Inn,
                        CounterKpp = doc.Subjects1.Kpp,
                        DocDateString = doc.DocumentDate,
                        Last = doc.LastModificationTimestamp ?? doc.DocFlowDate,
                        DocNumber = doc.DocumentNumber,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.SendTimestamp.Value,
                        Direction = doc.Direction == "Inbound" ? "Входящий" : doc.Direction == "Outbound" ? "Исходящий" : "",
                        DiadocUrl = doc.PathURL,
                        ExistInnertext = true,
                        FiinishFlowDate = doc.LastModificationTimestamp,
                        DiadocStatusRus = doc.StatusRus,
                        DiadocStatus = doc.Status,
                        IsArchive = doc.IsArchive,
                        PacketId = doc.PacketId,
                        LastUpdateTime = doc.LastModificationTimestamp.Value,
                        Comment = doc.Comment
                    })
                .AsNoTracking().ToList();

                // Parses the text date in parallel; an unparsable or empty string leaves DocDate
                // null.
                flowList.AsParallel().ForAll(fe =>
                {
                    if (DateTime.TryParse(fe.DocDateString, out DateTime dd))
                    {
                        fe.DocDate = dd;
                    }
                    else
                    {
                        fe.DocDate = null;
                    }
                });


                // Scan rows already hold a typed DocDate. It also serves as Last and SendDate.
                // Direction has a third "Inner" label that the Diadoc projection lacks.
                var invoiceIq = db.DocFlow.OfType<ScanFlow>()
                    .Where(doc => docIdList.Contains(doc.Id))
                    .Select(doc => new DocReview
                    {
                        FlowType = doc.FlowType,
                        DocId = doc.Id,
                        DocName = doc.Name,
                        OrgId = doc.Subjects.Id,
                        OrgName = doc.Subjects.Short_Name,
                        CounterId = doc.Subjects1.Id,
                        CounterName = doc.Subjects1.Short_Name,
                        CounterInn = doc.Subjects1.Inn,
                        CounterKpp = doc.Subjects1.Kpp,
                        DocNumber = doc.DocNum,
                        DocDate = doc.DocDate,
                        Last = doc.DocDate,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.DocDate.Value,
                        Direction = doc.Direction == "Inbound" ? "Входящий" : doc.Direction == "Outbound" ? "Исходящий" : doc.Direction == "Inner" ? "Внутренний" : string.Empty,
                        DiadocUrl = string.Empty,
                        ExistInnertext = true,
                        FlowSubType = doc.ScanType,
                        IsArchive = doc.IsArchive,
                        PacketId = string.Empty,
                        LastUpdateTime = doc.LastModification.Value,
                        Comment = doc.Comment
                    })
                    .AsNoTracking().ToList();

                // Sbis rows are materialized as entities first and projected in memory, so the
                // property mapping below runs as ordinary C#.
                var sbisIq = docIq.OfType<SbisFlow>()
                    .Where(doc => docIdList.Contains(doc.Id))
                    .Select(sf => sf)
                    .AsNoTracking()
                    .ToList()
                    .Select(doc => new DocReview
                    {
                        FlowType = doc.FlowType,
                        DocId = doc.Id,
                        DocName = doc.DocName,
                        OrgId = doc.Subjects.Id,
                        OrgName = doc.Subjects.Short_Name,
                        CounterId = doc.Subjects1.Id,
                        CounterName = doc.Subjects1.Short_Name,
                        CounterInn = doc.Subjects1.Inn,
                        CounterKpp = doc.Subjects1.Kpp,
                        DocNumber = doc.DocNumber,
                        DocDate = doc.DocDate,
                        Last = doc.EventDateTime ?? doc.DocFlowDate,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.ServerCreateDateTime,
                        Direction = doc.Direction,
                        DiadocUrl = string.Empty,
                        ExistInnertext = true,
                        FiinishFlowDate = doc.EventDateTime,
                        DiadocStatusRus = doc.StateName,
                        DiadocStatus = doc.StateCode,
                        IsArchive = doc.IsArchive,
                        PacketId = string.Empty,
                        LastUpdateTime = doc.EventDateTime.Value,
                        Comment = doc.Comment
                    });

                // The three lists are combined with Union, which drops items equal under
                // DocReview's equality. The result is sorted newest load first, then newest
                // document date.
                var docList = flowList.Union(flowList.Union(invoiceIq)).Union(sbisIq).OrderByDescending(d => d.LoadDate).ThenByDescending(o => o.DocDate).ToList();

                docList.AsParallel().ForAll(fe =>
                {
                    fe.OrgName = fe.OrgName.TrimOrgPrefix();
                    fe.CounterName = fe.CounterName.TrimOrgPrefix();
                    // Applies to every merged row, whatever its flow type. If DbGeneral does not
                    // report the status as finished, FiinishFlowDate is cleared so only completed
                    // flows show a finish date.
                    if (!DbGeneral.IsStatusFinished((FlowType)fe.FlowType, fe.DiadocStatus, fe.DiadocStatusRus))
                    {
                        fe.FiinishFlowDate = null;
                    }

                    // Dates read from the database carry DateTimeKind.Unspecified, which
                    // ToLocalTime treats as UTC before shifting to local time.
                    fe.LastUpdateTime = fe.LastUpdateTime?.ToLocalTime();
                    fe.SendDate = fe.SendDate?.ToLocalTime();
                });

                return docList;
            }
        }

        public static List<DocReview> GetDocumentsBankRossii(long subjectId, string correlationId = null)
        {
            // The permission object for the current user decides below which confidentiality
            // levels are visible.
            var pbr = new PermBamkRossii(SecContext.Obj.CurrentUser);
            var docList = new List<DocReview>();

            using (var db = DbContextBuilder.Build())
            {
                // Base no-tracking query. It is reused inside the projection to count child
                // documents.
                var docIq = db.DocFlow
                    .Include(df => df.Subjects)
                    .Include(df => df.Subjects1)
                    .Select(df => df)
                    .AsNoTracking();

                // With correlationId null, returns top-level cabinet documents, meaning those with
                // an empty CorrelationId. Otherwise returns the children whose CorrelationId
                // equals the given value. cnt counts documents whose CorrelationId points at this
                // document's LK_CB_DocFlowId.
                var docIqq = docIq.OfType<DocFlow_CabinetCB>()
                    .Where(w => (null == correlationId && string.IsNullOrEmpty(w.CorrelationId)) || (null != correlationId && correlationId == w.CorrelationId))
                    .Select(s => new { doc = s, cnt = docIq.OfType<DocFlow_CabinetCB>().Count(c => c.CorrelationId == s.LK_CB_DocFlowId) })
                    .Where(w => pbr.enableCBRConfident || (pbr.enableCBR && (!w.doc.Confidential.HasValue || !w.doc.Confidential.Value)));


                // Rows are built as ReviewCabinetCB so the cabinet-specific fields are kept, then
                // cast to the DocReview base type for the common return type.
                docList = docIqq
                    .Select(s => new ReviewCabinetCB
                    {
                        FlowType = s.doc.FlowType,
                        DocId = s.doc.Id,
                        OrgId = s.doc.Subjects.Id,
                        OrgName = s.doc.Subjects.Short_Name,
                        OrgInn = s.doc.Subjects.Inn,
                        OrgKpp = s.doc.Subjects.Kpp,
                        CounterId = s.doc.Subjects1.Id,
                        CounterName = s.doc.Subjects1.Short_Name,
                        CounterInn = s.doc.Subjects1.Inn,
                        CounterKpp = s.doc.Subjects1.Kpp,
                        Direction = s.doc.Type == "inbox" ? "Входящий" : "Исходящий",
                        DocDate = s.doc.CreationDate,
                        LoadDate = s.doc.LoadDate.Value,
                        SendDate = s.doc.DocFlowDate,
                        DocNumber = s.doc.RegNumber,
                        DocName = s.doc.Title,
                        DepartmentName = defDepartmentName,
                        Comment = s.doc.Comment,
                        FlowSubType = (byte)(s.cnt > 0 ? 1 : 0),
                        LK_CB_DocFlowId = s.doc.LK_CB_DocFlowId,
                        CorrelationId = s.doc.CorrelationId,
                        GroupId = s.doc.GroupId,
                    })
                   .OrderByDescending(o => o.DocDate)
                   .ToList().Cast<DocReview>().ToList();

            }

            return docList;
        }

        #endregion Новое дерево
    }
}
