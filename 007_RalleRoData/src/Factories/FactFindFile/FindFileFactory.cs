/*
 * Searches stored document flows of three kinds (scan flows, Diadoc flows and FNS flows) for their
 * linked media files and turns the matches into FindFileRow results. The constructor keeps the
 * Search criteria and asks the SQL Server instance once whether full-text search is installed.
 * FindMe first sets the kind flags from the criteria. For each enabled kind it then collects
 * matching media ids through the InterMedia link table, merges them, and passes them to either the
 * full-text or the simple media lookup. It then loads the owning flows to build one list of rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using RalleRo.Data.Factories.General;
using QuasaNex.Domain.Items.Certificate;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.FindFile;
using QuasaNex.Domain;
using QuasaNex.Domain.Items;
using System.Data;
using Newtonsoft.Json;
using NLog;

namespace RalleRo.Data.Factories.FactFindFile
{
    public partial class FindFileFactory : DbFactory
    {
        /// <summary>
        /// Cached answer from EnabledFullTextOnServer, taken once in the constructor; GetMediaQuery
        /// uses it to choose between FindFullText and FindSimple.
        /// </summary>
        private bool EnabledFullTextOnServerProperty;

        public Search SearchOption { get; }

        /// <summary>
        /// Static, so one value is shared by every FindFileFactory instance and by all threads.
        /// </summary>
        public static string SqlQueryText { get; set; }

        /// <summary>
        /// Kind flags filled by FindParameters from SearchOption.KindDocFlow; they stay false until
        /// FindMe calls FindParameters.
        /// </summary>
        private bool IsCommon,
                     IsDiadoc,
                     IsDossier,
                     IsFns;

        public FindFileFactory(Search search)
        {
            SearchOption = search;

            // Runs a database round trip, so every new factory queries the server once.
            EnabledFullTextOnServerProperty = EnabledFullTextOnServer();
        }

        public bool IsSbis
        {
            get;
            private set;
        }

        /// <summary>
        /// A null input stays null; otherwise DateTime.ToLocalTime converts the value, treating an
        /// Unspecified kind as UTC.
        /// </summary>
        private DateTime? ProcessNullableDateTime(DateTime? flowFinishDate)
        {
            DateTime? result = null;

            if (flowFinishDate.HasValue)
            {
                result = flowFinishDate.Value.ToLocalTime();
            }

            return result;
        }

        /// <summary>
        /// Known direction codes become display labels; "None", null and empty give an empty
        /// string, and any other value is returned unchanged.
        /// </summary>
        private string SubstDirectionName(string direction)
        {
            string result = direction;

            if (direction == "Inbound")
            {
                result = "Входящий";
            }
            else if (direction == "Outbound")
            {
                result = "Исходящий";
            }
            else if (direction == "Inner")
            {
                result = "Внутренний";
            }
            else if (direction == "None" || string.IsNullOrEmpty(direction))
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Returns the scan flows whose Id is in ids; an empty array gives an empty list.
        /// </summary>
        private List<ScanFlow> GetDossier(long[] ids)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                return (from scan in db.DocFlow.OfType<ScanFlow>()
                        where ids.Contains(scan.Id)
                        select scan
                       ).ToList<ScanFlow>();
            }
        }

        /// <summary>
        /// Returns media ids, not flow ids: each dossier contributes one id per InterMedia row, so
        /// the array can hold duplicates, which FindMe removes with Union.
        /// </summary>
        private long[] FindDossierId()
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Empty text filters and a null DocDate match everything. A given DocDate must lie
                // inside the dossier's DocDate..CloseDate range, inclusive: 10 March matches a
                // dossier open 1 March to 31 March. The whole query yields nothing unless
                // SearchAll.Item1 is true.
                long[] query = (from d in db.DocFlow.OfType<ScanFlow>()
                                join inter in db.InterMedia on d.Id equals inter.DocFlowId
                                where

                                (string.IsNullOrEmpty(SearchOption.DossierName)
                                ||
                                d.Name.Contains(SearchOption.DossierName))
                                &&
                                (SearchOption.DocDate
                                ==
                                null
                                ||
                                (SearchOption.DocDate >= d.DocDate && SearchOption.DocDate <= d.CloseDate))
                                &&
                                (string.IsNullOrEmpty(SearchOption.DossierNote)
                                ||
                                d.Note.Contains(SearchOption.DossierNote))
                                &&
                                (SearchOption.SearchAll.Item1 == true)
                                select inter.MediaId
                               ).ToArray<long>();

                return query;
            }
        }

        /// <summary>
        /// ids are media ids; they are mapped back to DocFlowIds through InterMedia, so each Diadoc
        /// flow is returned once even when several of its media match.
        /// </summary>
        private List<DiadocFlow> GetDiadoc(long[] ids)
        {
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                return (from d in db.DocFlow.OfType<DiadocFlow>()

                        let didi = db.InterMedia
                                     .Where(inter => ids.Contains(inter.MediaId))
                                     .Select(inter => inter.DocFlowId)
                                     .Distinct()

                        where didi.Contains(d.Id)

                        select d
                       ).ToList<DiadocFlow>();
            }
        }

        /// <summary>
        /// Same media-to-flow mapping as GetDiadoc, restricted to FNS flows.
        /// </summary>
        private List<FnsFlow> GetFns(long[] ids)
        {
            using(SafeKeepEntities db = DbContextBuilder.Build())
            {
                return (from d in db.DocFlow.OfType<FnsFlow>()

                        let didi = db.InterMedia
                                     .Where(inter => ids.Contains(inter.MediaId))
                                     .Select(inter => inter.DocFlowId)
                                     .Distinct()

                        where didi.Contains(d.Id)

                        select d
                       ).ToList<FnsFlow>();
            }
        }

        private long[] FindDiadocId()
        {
            // The type list is read into a local before the query; an empty list means no type
            // filter.
            var types = this.SearchOption.DiadocTypesList;

            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Each filter is skipped when its criterion is empty or zero. For example,
                // CounteragentId 0 accepts every counteragent. SearchAll.Item2 must be true for
                // any row to come back.
                long[] query = (from docflow in db.DocFlow.OfType<DiadocFlow>()
                                join inter in db.InterMedia on docflow.Id equals inter.DocFlowId
                                where (
                                        string.IsNullOrEmpty(SearchOption.DiadocName)
                                        ||
                                        docflow.Folder.Contains(SearchOption.DiadocName)
                                      )
                                        &&
                                        (
                                        SearchOption.CounteragentId == 0
                                        ||
                                        docflow.CounteragentId == SearchOption.CounteragentId
                                        )
                                        &&
                                        (
                                        SearchOption.OrganizationId == 0
                                        ||
                                        docflow.OrganiztionId == SearchOption.OrganizationId
                                        )
                                        &&
                                        (
                                        types.Count == 0
                                        ||
                                        types.Contains(docflow.Type)
                                        )
                                        && (SearchOption.SearchAll.Item2 == true)

                                select
                                    inter.MediaId
                               ).ToArray<long>();

                return query;
            }
        }

        private long[] FindFnsId()
        {
            using(SafeKeepEntities db = DbContextBuilder.Build())
            {
                // Knd is matched as a substring and FnsCompieler against OrganiztionId, where 0
                // means any organization; SearchAll.Item3 gates the whole query.
                long[] query = (from docfns in db.DocFlow.OfType<FnsFlow>()
                               join inter in db.InterMedia on docfns.Id equals inter.DocFlowId
                               where(
                                    (string.IsNullOrEmpty(this.SearchOption.Knd) || docfns.Knd.Contains(this.SearchOption.Knd))
                                    &&
                                    (this.SearchOption.FnsCompieler == 0 || docfns.OrganiztionId == this.SearchOption.FnsCompieler)
                                    &&
                                    this.SearchOption.SearchAll.Item3 == true
                               )
                               select inter.MediaId
                              ).ToArray<long>();

                return query;
            }
        }

        public List<FindFileRow> FindMe()
        {
            long[] arrDossier = new long[] { };
            long[] arrDiadoc = new long[] { };
            long[] arrFns = new long[] { };
            List<MediaQuery> mediaQuery = new List<MediaQuery>();

            // Must run before the flags below are read, since they are only set here.
            this.FindParameters();

            // IsCommon (kind All) enables every branch regardless of the individual kind flags.
            if (this.IsDossier || this.IsCommon)
            {
                arrDossier = this.FindDossierId();
            }

            if (this.IsDiadoc || this.IsCommon)
            {
                arrDiadoc = this.FindDiadocId();
            }

            if (this.IsFns || this.IsCommon)
            {
                arrFns = this.FindFnsId();
            }

            // Union drops duplicates both within and across the arrays: {1,2,2}, {2,3} and {} give
            // {1,2,3}.
            long[] arrCommon = arrDossier
                               .Union(arrDiadoc)
                               .Union(arrFns)
                               .ToArray<long>();

            this.GetMediaQuery(arrCommon, mediaQuery);

            List<FindFileRow> result = new List<FindFileRow>();

            //dossiers

            if (this.IsDossier || this.IsCommon)
            {
                // Dossiers are looked up by the DocFlowId of each media hit, and hits whose flow
                // is not a scan flow simply find no dossier.
                List<ScanFlow> dossiers = this.GetDossier(mediaQuery.Select(s => s.InterMediaMember.DocFlowId).ToArray());

                if (dossiers != null)
                {
                    // The join gives one row per matched media file, so a dossier with three
                    // matching files yields three rows. LoadDate.Value requires the date to be
                    // set.
                    result.AddRange(
                    from m in mediaQuery
                    join scan in dossiers on m.InterMediaMember.DocFlowId equals scan.Id
                    select new FindFileRow
                    {
                        Kind = FlowType.ScanFlow,
                        DossierId = scan.Id,
                        // The search form opens and exports the found rows by DocFlowId.
                        DocFlowId = scan.Id,
                        DossierName = scan.Name,
                        DocumentName = scan.Name,
                        MediaId = m.MediaMember.Id,
                        MediaFileName = m.MediaMember.FileName,
                        DocumentFileName = m.MediaMember.FileName,
                        LoadDate = scan.LoadDate.Value
                    }
                );
                }
            }

            //diadocs

            if (this.IsDiadoc || this.IsCommon)
            {
                // Media ids are passed here, unlike the dossier branch; GetDiadoc resolves them to
                // flows, giving one row per flow without media details.
                List<DiadocFlow> diadocs = this.GetDiadoc(mediaQuery.Select(s => s.InterMediaMember.MediaId).ToArray());

                if (diadocs != null)
                {
                    result.AddRange(
                       from diadoc in diadocs
                       select new FindFileRow
                       {
                           Kind = FlowType.DiadocFlow,
                           DocFlowId = diadoc.Id,
                           DocumentName = diadoc.Title,
                           DocumentFileName = diadoc.Filename,
                           LoadDate = diadoc.LoadDate.Value
                       }
                    );
                }
            }

            if (this.IsFns || this.IsCommon)
            {
                List<FnsFlow> fnstaxflows = GetFns(mediaQuery.Select(s => s.InterMediaMember.MediaId).ToArray());

                if (fnstaxflows != null)
                {
                    result.AddRange(
                        from fnstaxflow in fnstaxflows
                        select new FindFileRow
                        {
                            // FNS flows are reported with kind KonturExternFlow, and their
                            // TextInfo fills the file name column.
                            Kind = FlowType.KonturExternFlow,
                            DocFlowId = fnstaxflow.Id,
                            DocumentName = fnstaxflow.Name,
                            DocumentFileName = fnstaxflow.TextInfo,
                            LoadDate = fnstaxflow.LoadDate.Value
                        }
                    );
                }
            }

            return result;
        }

        /// <summary>
        /// Appends to the caller's list instead of returning a new one; the arrDiadoc parameter
        /// receives the merged ids from all kinds.
        /// </summary>
        private void GetMediaQuery(long[] arrDiadoc, List<MediaQuery> mediaQuery)
        {
            if (this.EnabledFullTextOnServerProperty)
            {
                mediaQuery.AddRange(this.FindFullText(arrDiadoc));
            }
            else
            {
                mediaQuery.AddRange(this.FindSimple(arrDiadoc));
            }
        }

        /// <summary>
        ///  Проверяет, включен ли полнотекстовый поиск для экземпляра сервера SQL Server.
        /// </summary>
        /// <returns>True - Полнотекстовый поиск установлен;
        ///          False - Полнотекстовый поиск не установлен.</returns>
        public static bool EnabledFullTextOnServer()
        {
            // SERVERPROPERTY('IsFullTextInstalled') is read into an int output parameter; 1
            // converts to true and 0 to false.
            bool result = false;
            using (SafeKeepEntities db = DbContextBuilder.Build())
            {
                SqlParameter pResult = new SqlParameter
                {
                    ParameterName = "@result",
                    SqlDbType = SqlDbType.Int,
                    Direction = ParameterDirection.Output
                };

                db.Database.ExecuteSqlCommand("select @result = convert(int, SERVERPROPERTY('IsFullTextInstalled'))", pResult);

                result = Convert.ToBoolean(pResult.Value);
            }
            return result;
        }

        private void FindParameters()
        {
            // Each flag is true when its kind appears anywhere in KindDocFlow, so several kinds
            // can be active together.
            this.IsCommon = this.SearchOption.KindDocFlow.Contains(DocFlowKind.All);
            this.IsDiadoc = this.SearchOption.KindDocFlow.Contains(DocFlowKind.Diadoc);
            this.IsDossier = this.SearchOption.KindDocFlow.Contains(DocFlowKind.Dossier);
            this.IsFns = this.SearchOption.KindDocFlow.Contains(DocFlowKind.Fns);
            this.IsSbis = this.SearchOption.KindDocFlow.Contains(DocFlowKind.Sbis);
        }
    }
}
