/*
 * Loads the rows of the document band for a tree-view node. Each public method builds a filtered,
 * not yet executed DocFlow query for its kind of node (portfolio ids, organisation, counteragent
 * and period, nomenclature cases, a user folder) and passes it to GetDocs inside the context it
 * opened, so the filters run on the server together with the projection. GetDocs splits the query
 * by flow subtype and maps each subtype into DocReview in its own way. It then finishes in memory:
 * it trims names, clears unfinished finish dates, parses text dates, applies the annulment filter
 * and sorts by load date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.TaxCom;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Items.KIAS;

namespace RalleRo.Data.Factories.TreeView
{
    public partial class TreeViewFactory
    {
        /// <summary>
        /// Documents of a portfolio: the flows with the given ids (of one organisation unless orgId
        /// is 0), through the band filter.
        /// </summary>
        public static List<DocReview> GetPortfolioDocs(int orgId, long[] ids, BandViewFilter bandFilter = null)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // ids.Contains becomes an IN list in SQL, so an empty array yields no rows; orgId
                // 0 drops the organisation condition.
                var docIq = db.DocFlow.Where(w => ids.Contains(w.Id) && (orgId == 0 || w.OrganiztionId == orgId));
                // Route None keeps every direction and leaves any narrowing to the band filter's
                // route filter.
                return GetDocs(db, docIq, DocumentRoute.None, bandFilter);
            }
        }

        /// <summary>
        /// Documents of a main-tree node: of the organisation and counteragent (0 = any), dated in
        /// the year and quarter (0 = any), and, when depId is given, of that Diadoc department (the
        /// empty Guid meaning the head department, where all non-Diadoc documents belong).
        /// </summary>
        public static List<DocReview> GetDocuments(int orgId, int counteragentId, int year, int quarter, DocumentRoute route, BandViewFilter bandFilter, string depId = null)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                IQueryable<DocFlow> docIq = db.DocFlow;
                // Each condition is added only for a non-zero id, so 0 means any; the query stays
                // unexecuted until GetDocs runs it.
                if (orgId != 0) docIq = docIq.Where(df => df.OrganiztionId == orgId);
                if (counteragentId != 0) docIq = docIq.Where(df => df.CounteragentId == counteragentId);
                // A quarter without a year is ignored, because the date range is built only when
                // year is positive.
                if (year > 0)
                {
                    // Whole-year example: year 2023 gives from 2023-01-01 and to 2024-01-01, and
                    // the strict upper test keeps 2024-01-01 out. With a quarter, the bounds come
                    // from QuarterStartDate and QuarterLastDate under the same test.
                    DateTime from = quarter > 0 ? QuarterStartDate(year, quarter) : new DateTime(year, 1, 1);
                    DateTime to = quarter > 0 ? QuarterLastDate(year, quarter) : new DateTime(year + 1, 1, 1);
                    docIq = docIq.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
                }

                if (depId != null)
                {
                    // head is true only when depId equals the text of Guid.Empty exactly; the
                    // string comparison is ordinal.
                    bool head = depId == Guid.Empty.ToString();
                    // depDocs stays a subquery: the Diadoc flows of the department, plus, for the
                    // head department, Diadoc flows with no DepartmentId.
                    var depDocs = db.DocFlow.OfType<DiadocFlow>().Where(d => d.DepartmentId == depId || (head && d.DepartmentId == null)).Select(d => d.Id);
                    // Non-Diadoc flows pass only for the head department; for any other department
                    // only its Diadoc flows remain.
                    docIq = docIq.Where(df => depDocs.Contains(df.Id) || (head && !(df is DiadocFlow)));
                }

                return GetDocs(db, docIq, route, bandFilter);
            }
        }

        /// <summary>
        /// Documents filed in the nomenclature cases that match the criteria (0 = any organisation,
        /// year, department or case; a case without a begin date counts in the current year), or,
        /// for the Other level, the organisation's documents of the year filed in none of its cases.
        /// </summary>
        public static List<DocReview> GetNomenclatureDocs(NomenclatureCriteria criteria, DocumentRoute route, BandViewFilter bandFilter)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // The year is read once on the client, so the query compares cases without a begin
                // date against a fixed value.
                int thisYear = DateTime.Now.Year;
                // Each criterion set to 0 removes its condition; Year is compared with the case's
                // begin year, not with document dates.
                var cases = db.Nomenclature.Where(n => (criteria.OrgId == 0 || n.SubjectId == criteria.OrgId)
                                                       && (criteria.NomencId == 0 || n.Id == criteria.NomencId)
                                                       && (criteria.DepId == 0 || n.DepartmentId == criteria.DepId)
                                                       && (criteria.Year == 0 || (n.BeginDate.HasValue ? n.BeginDate.Value.Year : thisYear) == criteria.Year))
                    .Select(n => n.Id);
                // A flow filed in several matching cases appears several times here, which is
                // harmless because the list is only used through Contains.
                var filed = db.NomenclatureStory.Where(s => cases.Contains(s.NomenclatureId)).Select(s => s.DocFlowId);
                IQueryable<DocFlow> docIq;
                // For the Other level, OrgId and Year are taken literally rather than as any: the
                // organisation must match exactly, and Year 0 makes the DateTime constructor below
                // throw ArgumentOutOfRangeException.
                if (criteria.NomencTreeLevel == NomencTreeLevel.Other)
                {
                    var from = new DateTime(criteria.Year, 1, 1);
                    var to = from.AddYears(1);
                    // Year 2023 gives the half-open range 2023-01-01 to 2024-01-01; flows filed in
                    // any matched case are left out.
                    docIq = db.DocFlow.Where(d => d.OrganiztionId == criteria.OrgId && d.DocFlowDate >= from && d.DocFlowDate < to && !filed.Contains(d.Id));
                }
                else
                {
                    // Filtering DocFlow by membership returns each flow once, however many cases
                    // it is filed in.
                    docIq = db.DocFlow.Where(d => filed.Contains(d.Id));
                }

                return GetDocs(db, docIq, route, bandFilter);
            }
        }

        /// <summary>
        /// Documents put in a user's nomenclature folder.
        /// </summary>
        public static List<DocReview> GetNomenclatureFolderDocs(int folderId, DocumentRoute route, BandViewFilter bandFilter)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // The folder's link rows give the flow ids; a folder with no links returns an
                // empty list.
                var inFolder = db.ObjectDocs.Where(o => o.ObjectFolderId == folderId).Select(o => o.DocFlowId);
                return GetDocs(db, db.DocFlow.Where(d => inFolder.Contains(d.Id)), route, bandFilter);
            }
        }

        /// <summary>
        /// The document band rows of the given flows: each source the flow filter admits, limited
        /// to the route (None = any) and the route filter, without archived documents unless the
        /// settings show them, newest loaded first, at most MaxRowsCountInGrid per source. A null
        /// filter, or a route filter with no flag set, admits everything.
        /// </summary>
        private static List<DocReview> GetDocs(SafeKeepEntities db, IQueryable<DocFlow> docIq, DocumentRoute route, BandViewFilter bandFilter)
        {
            // Both filters may be null; a null flow filter admits every source.
            var flow = bandFilter?.FlowFilter;
            var rf = bandFilter?.RouteFilter;
            // A route filter with no flag set is dropped, so it acts as if none had been given.
            if (rf != null && !(rf.ViewAll || rf.ViewInbound || rf.ViewOutbound || rf.ViewInner || rf.ViewNone)) rf = null;
            bool allFlows = flow == null || flow.ViewAll;
            // All directions pass only when the caller asked for no route and the route filter is
            // absent or set to ViewAll.
            bool allRoutes = route == DocumentRoute.None && (rf == null || rf.ViewAll);
            // Trace for route Inbound with no route filter: allRoutes is false and inb is true.
            // outb is false because the route is Inbound, and inner and none are false because the
            // route is not None. Only inbound rows load, and the KIAS and FNS blocks are skipped.
            bool inb = allRoutes || (route != DocumentRoute.Outbound && (rf == null || rf.ViewAll || rf.ViewInbound));
            bool outb = allRoutes || (route != DocumentRoute.Inbound && (rf == null || rf.ViewAll || rf.ViewOutbound));
            // rf.ViewInner is reached only when the route is None and allRoutes is false, which
            // means rf is not null there.
            bool inner = allRoutes || (route == DocumentRoute.None && rf.ViewInner);
            bool none = allRoutes || (route == DocumentRoute.None && rf.ViewNone);
            bool viewArchive = LocalSettings.Instance.ViewArchiveDoc;
            // A setting of 0 or less means no row limit.
            int max = LocalSettings.Instance.MaxRowsCountInGrid > 0 ? LocalSettings.Instance.MaxRowsCountInGrid : int.MaxValue;

            // With archive viewing off, archived flows are dropped before any source is queried.
            docIq = docIq.Where(w => viewArchive || !w.IsArchive);
            var docs = new List<DocReview>();

            // flow.ViewDiadoc is read only when flow is not null, because a null filter makes
            // allFlows true.
            if (allFlows || flow.ViewDiadoc)
            {
                // Diadoc stores its direction as English words, and the none flag takes null,
                // empty and None. Take(max) applies per source, so the merged list can hold up to
                // six times max rows. DocName prefers Folder over Title, and the date arrives as
                // text in DocDateString, which is parsed later.
                docs.AddRange(docIq.OfType<DiadocFlow>()
                    .Where(d => (inb && d.Direction == "Inbound") || (outb && d.Direction == "Outbound") || (inner && d.Direction == "Inner")
                                || (none && (d.Direction == null || d.Direction == "" || d.Direction == "None")))
                    .OrderByDescending(d => d.LoadDate).Take(max)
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
                        SendDate = doc.SendTimestamp,
                        Direction = doc.Direction == "Inbound" ? "Входящий" : doc.Direction == "Outbound" ? "Исходящий" : doc.Direction == "Inner" ? "Внутренний" : "",
                        DiadocUrl = doc.PathURL,
                        ExistInnertext = doc.InterMedia.Any(im => im.Media.InnerText != null && im.Media.InnerText.Length > 0),
                        FiinishFlowDate = doc.LastModificationTimestamp,
                        DiadocStatusRus = doc.StatusRus,
                        DiadocStatus = doc.Status,
                        IsArchive = doc.IsArchive,
                        PacketId = doc.PacketId,
                        LastUpdateTime = doc.LastModificationTimestamp,
                        Comment = doc.Comment
                    }).ToList());
            }

            if (allFlows || flow.ViewScan)
            {
                // Scans use DocDate for the document, last and send dates alike, and add the
                // department name; from here on ExistInnertext is set true.
                docs.AddRange(docIq.OfType<ScanFlow>()
                    .Where(d => (inb && d.Direction == "Inbound") || (outb && d.Direction == "Outbound") || (inner && d.Direction == "Inner")
                                || (none && (d.Direction == null || d.Direction == "" || d.Direction == "None")))
                    .OrderByDescending(d => d.LoadDate).Take(max)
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
                        SendDate = doc.DocDate,
                        Direction = doc.Direction == "Inbound" ? "Входящий" : doc.Direction == "Outbound" ? "Исходящий" : doc.Direction == "Inner" ? "Внутренний" : "",
                        DiadocUrl = string.Empty,
                        ExistInnertext = true,
                        FlowSubType = doc.ScanType,
                        DepartmentName = doc.DepartmentGeneral.Name,
                        IsArchive = doc.IsArchive,
                        PacketId = string.Empty,
                        LastUpdateTime = doc.LastModification,
                        Comment = doc.Comment
                    }).ToList());
            }

            if (allFlows || flow.ViewSbis)
            {
                // SBIS stores its direction already as the Russian labels and has no inner value,
                // so the inner flag has no effect here and Direction passes through unchanged.
                docs.AddRange(docIq.OfType<SbisFlow>()
                    .Where(d => (inb && d.Direction == "Входящий") || (outb && d.Direction == "Исходящий")
                                || (none && (d.Direction == null || d.Direction == "")))
                    .OrderByDescending(d => d.LoadDate).Take(max)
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
                        LastUpdateTime = doc.EventDateTime,
                        Comment = doc.Comment
                    }).ToList());
            }

            if (allFlows || flow.ViewTaxCom)
            {
                // TaxCom keeps its direction as a TaxComDirection integer; only in, out and null
                // are recognised, so rows with any other value never appear.
                docs.AddRange(docIq.OfType<TaxComDocFlow>()
                    .Where(d => (inb && d.Direction == (int)TaxComDirection.tcdIn) || (outb && d.Direction == (int)TaxComDirection.tcdOut) || (none && d.Direction == null))
                    .OrderByDescending(d => d.LoadDate).Take(max)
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
                        Last = doc.DocFlowDate,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.DocFlowDate,
                        Direction = doc.Direction == (int)TaxComDirection.tcdIn ? "Входящий" : doc.Direction == (int)TaxComDirection.tcdOut ? "Исходящий" : "",
                        DiadocUrl = string.Empty,
                        ExistInnertext = true,
                        IsArchive = doc.IsArchive,
                        PacketId = string.Empty,
                        Comment = doc.Comment
                    }).ToList());
            }

            // KIAS and FNS rows load only when none is set, that is with route None and either no
            // route narrowing or ViewNone; they are not filtered by direction at all.
            if ((allFlows || flow.ViewKias) && none)
            {
                // KIAS rows carry the counteragent only as SubjectName text, so CounterId stays
                // unset.
                docs.AddRange(docIq.OfType<KiasDocument>()
                    .OrderByDescending(d => d.LoadDate).Take(max)
                    .Select(doc => new DocReview
                    {
                        FlowType = doc.FlowType,
                        DocId = doc.Id,
                        DocName = doc.DocNo,
                        OrgId = doc.Subjects.Id,
                        OrgName = doc.Subjects.Short_Name,
                        CounterName = doc.SubjectName,
                        DocNumber = doc.DocNo,
                        DocDate = doc.DocDate,
                        Last = doc.DocFlowDate,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.DocSignDate,
                        Direction = "",
                        DiadocUrl = string.Empty,
                        ExistInnertext = true,
                        IsArchive = doc.IsArchive,
                        PacketId = string.Empty,
                        Comment = doc.Comment
                    }).ToList());
            }

            if ((allFlows || flow.ViewKonturExtern) && none)
            {
                // The FNS status text goes into DiadocStatusRus, so the annulment filter below
                // examines it too.
                docs.AddRange(docIq.OfType<FnsFlow>()
                    .OrderByDescending(d => d.LoadDate).Take(max)
                    .Select(doc => new DocReview
                    {
                        FlowType = doc.FlowType,
                        DocId = doc.Id,
                        DocName = doc.Name,
                        OrgId = doc.Subjects.Id,
                        OrgName = doc.Subjects.Short_Name,
                        CounterId = doc.Subjects1.Id,
                        CounterName = doc.Subjects1.Short_Name,
                        DocDate = doc.DocFlowDate,
                        Last = doc.LastStatusDate ?? doc.DocFlowDate,
                        LoadDate = doc.LoadDate.Value,
                        SendDate = doc.SendDate,
                        Direction = "",
                        DiadocUrl = string.Empty,
                        ExistInnertext = true,
                        DiadocStatusRus = doc.Status,
                        IsArchive = doc.IsArchive,
                        PacketId = string.Empty,
                        Comment = doc.Comment
                    }).ToList());
            }

            var state = bandFilter?.DocStateFilter;
            // From here the work runs in memory on the loaded rows; TrimOrgPrefix runs here
            // because a custom method can't be translated into SQL.
            foreach (var fe in docs)
            {
                fe.OrgName = fe.OrgName.TrimOrgPrefix();
                fe.CounterName = fe.CounterName.TrimOrgPrefix();
                // Only Diadoc and SBIS rows fill FiinishFlowDate. It is cleared unless DbGeneral
                // judges the status finished, so a finish date shows only for completed flows.
                if ((fe.FlowType == (short)FlowType.DiadocFlow || fe.FlowType == (short)FlowType.SbisFlow)
                    && !DbGeneral.IsStatusFinished((FlowType)fe.FlowType, fe.DiadocStatus, fe.DiadocStatusRus))
                {
                    fe.FiinishFlowDate = null;
                }

                // Only Diadoc rows fill DocDateString. Parsing uses the current culture, and text
                // that doesn't parse leaves DocDate null.
                if (fe.DocDate == null && DateTime.TryParse(fe.DocDateString, out DateTime dd))
                {
                    fe.DocDate = dd;
                }
            }

            // Annulled: the operator's status names an annulment.
            if (state != null && !state.ViewAll && (state.ViewAnnul || state.ViewNonAnnul || state.ViewRequestAnnul))
            {
                // Example: a status containing both аннулир and запрос counts as a request and
                // passes only with ViewRequestAnnul. One with аннулир alone needs ViewAnnul, and a
                // null status counts as non-annulled.
                bool Annul(DocReview d) => (d.DiadocStatusRus ?? string.Empty).IndexOf("аннулир", StringComparison.OrdinalIgnoreCase) >= 0;
                bool Request(DocReview d) => Annul(d) && (d.DiadocStatusRus ?? string.Empty).IndexOf("запрос", StringComparison.OrdinalIgnoreCase) >= 0;
                // The filter runs only when ViewAll is off and at least one of the three flags is
                // set; a filter with no flags keeps every row.
                docs = docs.Where(d => (state.ViewAnnul && Annul(d) && !Request(d)) || (state.ViewRequestAnnul && Request(d)) || (state.ViewNonAnnul && !Annul(d))).ToList();
            }

            // Sorting merges the sources by load date, then document date. Each source was cut to
            // max rows before the merge, so the result is not a global top max.
            return docs.OrderByDescending(d => d.LoadDate).ThenByDescending(o => o.DocDate).ToList();
        }
    }
}
