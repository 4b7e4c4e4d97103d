/*
 * Computes document-flow statistics for one organization from three kinds of DocFlow rows: Diadoc,
 * Sbis and scanned dossier records, each picked out of the same context set with OfType. Every
 * method builds and disposes its own context from DbContextBuilder, filters by organization and a
 * date range widened to whole days, groups in the database, and finishes the counting in memory.
 * Totals count rows per direction. Type lists join grouped counts with type names from another
 * factory. Period methods expand per-day counts into month, quarter and year rows. Diadoc
 * directions are matched on English labels and Sbis directions on their own pair of labels; the
 * class holds no state beyond its logger.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using NLog;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.Domain.Items.Statistics;
using QuasaNex.Domain.Items.Statistics.Diadoc;
using QuasaNex.Domain.Items.Statistics.Dossier;
using QuasaNex.Domain.Items.Statistics.Enums;
using QuasaNex.Domain.Items.Statistics.Sbis;

namespace RalleRo.Data.Factories.Statistics
{
    /// <summary>
    /// Stateless apart from the logger, so one instance can serve any number of calls; each method
    /// opens and closes its own database context.
    /// </summary>
    public class StatFactory
    {
        /// <summary>
        /// Written to only by the three doc-type list methods, which log a failed type and carry on
        /// with the next one.
        /// </summary>
        internal readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Counts Diadoc documents per direction for one organization; directions other than the
        /// two matched labels are grouped but left out of both counts.
        /// </summary>
        public StatDiadocOrgTotalInfo GetDiadocOrgTotalInfo(int orgId, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var retValue = new StatDiadocOrgTotalInfo();

            // Drops the time of day; the end moves to midnight of the following day so that the
            // strict "<" upper bound still includes the whole last day. For example, an end of the
            // 10th at 15:00 becomes the 11th at 00:00.
            beginDate = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<DiadocFlow>().Where(df => df.OrganiztionId == orgId);

                // Any value other than DocDate filters on the send timestamp instead.
                if (statDateSource == StatDateSource.DocDate)
                {
                    query = query.Where(df => df.DocFlowDate >= beginDate && df.DocFlowDate < endDate);
                }
                else
                {
                    query = query.Where(df => df.SendTimestamp >= beginDate && df.SendTimestamp < endDate);
                }

                // Grouping runs in SQL, so only one small row per distinct Direction value comes
                // back, not the documents themselves.
                var data = query.GroupBy(df => df.Direction).Select(df => new { Key = df.Key, Count = df.Count() }).ToList();

                // The label is lowercased, so stored casing does not matter; a direction with no
                // rows in range yields 0 through the null-conditional and "??".
                retValue.InboundCount = data.FirstOrDefault(rec => rec.Key.ToLower() == "inbound")?.Count ?? 0;
                retValue.OutboundCount = data.FirstOrDefault(rec => rec.Key.ToLower() == "outbound")?.Count ?? 0;
            }

            return retValue;
        }

        /// <summary>
        /// Same shape as the Diadoc total, but for Sbis rows, which keep their send time in
        /// ServerCreateDateTime and use their own direction labels.
        /// </summary>
        public StatSbisOrgTotalInfo GetSbisOrgTotalInfo(int orgId, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var retValue = new StatSbisOrgTotalInfo();

            beginDate = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<SbisFlow>().Where(df => df.OrganiztionId == orgId);

                if (statDateSource == StatDateSource.DocDate)
                {
                    query = query.Where(df => df.DocFlowDate >= beginDate && df.DocFlowDate < endDate);
                }
                else
                {
                    query = query.Where(df => df.ServerCreateDateTime >= beginDate && df.ServerCreateDateTime < endDate);
                }

                var data = query.GroupBy(df => df.Direction).Select(df => new { Key = df.Key, Count = df.Count() }).ToList();

                // The Sbis direction labels are compared in lowercase; any other direction value
                // is ignored.
                retValue.InboundCount = data.FirstOrDefault(rec => rec.Key.ToLower() == "входящий")?.Count ?? 0;
                retValue.OutboundCount = data.FirstOrDefault(rec => rec.Key.ToLower() == "исходящий")?.Count ?? 0;
            }

            return retValue;
        }

        /// <summary>
        /// Dossier totals have no date-source choice: scanned rows are always filtered on
        /// DocFlowDate, and direction is not split.
        /// </summary>
        public StatDossierOrgTotalInfo GetDossierOrgTotalInfo(int orgId, DateTime beginDate, DateTime endDate)
        {
            var retValue = new StatDossierOrgTotalInfo();

            beginDate = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

            using (var ctx = DbContextBuilder.Build())
            {
                // ToList pulls every matching row into memory and Count then counts the list, so
                // the cost grows with the number of documents, unlike the grouped queries used
                // elsewhere.
                var data = ctx.DocFlow.OfType<ScanFlow>()
                    .Where(df => df.OrganiztionId == orgId)
                    .Where(df => df.DocFlowDate >= beginDate && df.DocFlowDate < endDate).ToList();

                retValue.TotalCount = data.Count();
            }

            return retValue;
        }

        /// <summary>
        /// Builds one row per Diadoc document type seen in the range, holding its display name and
        /// its inbound and outbound counts, ordered by type code.
        /// </summary>
        public List<StatDiadocDocTypeInfo> GetDiadocDocTypeInfoList(int orgId, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var retValue = new List<StatDiadocDocTypeInfo>();
            // The type dictionary is fetched before the context is opened and is searched by Key
            // for each type code in the results.
            var docTypes = new DiadocDocTypesFactory().FetchDocTypes();

            beginDate = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<DiadocFlow>().Where(df => df.OrganiztionId == orgId);

                if (statDateSource == StatDateSource.DocDate)
                {
                    query = query.Where(df => df.DocFlowDate >= beginDate && df.DocFlowDate < endDate);
                }
                else
                {
                    query = query.Where(df => df.SendTimestamp >= beginDate && df.SendTimestamp < endDate);
                }

                // Grouping by type and direction at once gives at most one row per pair, for
                // example ("X", "Inbound", 5) and ("X", "Outbound", 2). These rows are then folded
                // per type in memory.
                var data = query.GroupBy(df => new { DocType = df.Type, Direction = df.Direction }).Select(df => new { DocType = df.Key.DocType, Direction = df.Key.Direction, Count = df.Count() }).ToList();

                // Each distinct code is visited once in ascending order, and the output keeps that
                // order.
                foreach (string docTypeCode in data.Select(d => d.DocType).Distinct().OrderBy(d => d))
                {
                    try
                    {
                        // First throws when a code is missing from the dictionary. The catch below
                        // logs that, and the type is left out of the result rather than ending the
                        // whole list.
                        var record = new StatDiadocDocTypeInfo
                        {
                            DocTypeName = docTypes.First(d => d.Key == docTypeCode).Value,
                            InboundCount = data.Where(d => d.DocType == docTypeCode && d.Direction.ToLower() == "inbound").Sum(d => d.Count),
                            OutboundCount = data.Where(d => d.DocType == docTypeCode && d.Direction.ToLower() == "outbound").Sum(d => d.Count),
                        };

                        retValue.Add(record);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Sbis version of the doc-type list: codes are matched on Alias in the Sbis type list, and
        /// a missing alias does not drop the type.
        /// </summary>
        public List<StatSbisDocTypeInfo> GetSbisDocTypeInfoList(int orgId, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {
            var retValue = new List<StatSbisDocTypeInfo>();
            // SbisDocTypeFactory.GetList is called statically and read before the context opens;
            // its rows are matched on Alias.
            var sbisDocTypeRowList = SbisDocTypeFactory.GetList();

            beginDate = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<SbisFlow>().Where(df => df.OrganiztionId == orgId);

                if (statDateSource == StatDateSource.DocDate)
                {
                    query = query.Where(df => df.DocFlowDate >= beginDate && df.DocFlowDate < endDate);
                }
                else
                {
                    query = query.Where(df => df.ServerCreateDateTime >= beginDate && df.ServerCreateDateTime < endDate);
                }

                var data = query.GroupBy(df => new { DocType = df.DocType, Direction = df.Direction }).Select(df => new { DocType = df.Key.DocType, Direction = df.Key.Direction, Count = df.Count() }).ToList();

                foreach (string docType in data.Select(d => d.DocType).Distinct().OrderBy(d => d))
                {
                    try
                    {
                        // FirstOrDefault with "??" gives an unknown alias a fixed fallback name,
                        // so in this method the catch only handles failures while the counts are
                        // computed.
                        var record = new StatSbisDocTypeInfo
                        {
                            DocTypeName = sbisDocTypeRowList.FirstOrDefault(d => d.Alias == docType)?.TypeName ?? "Неизвестный тип документа",
                            InboundCount = data.Where(d => d.DocType == docType && d.Direction.ToLower() == "входящий").Sum(d => d.Count),
                            OutboundCount = data.Where(d => d.DocType == docType && d.Direction.ToLower() == "исходящий").Sum(d => d.Count),
                        };

                        retValue.Add(record);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Reports the earliest and latest Diadoc send timestamps as "dd.MM.yyyy" strings. An orgId
        /// of 0 means every organization is included.
        /// </summary>
        public void GetDiadocPeriodDates(int orgId, out string beginDate, out string endDate)
        {
            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<DiadocFlow>().Select(df => df);

                if (orgId != 0)
                {
                    query = query.Where(df => df.OrganiztionId == orgId);
                }

                // Min and Max run as two separate queries on the same filtered set and come back
                // nullable, so an empty set gives null rather than throwing.
                var min = query.Min(df => df.SendTimestamp);
                var max = query.Max(df => df.SendTimestamp);

                // Each bound is null when no timestamp was found, so callers must handle a missing
                // period.
                beginDate = min != null ? min.Value.ToString("dd.MM.yyyy") : null;
                endDate = max != null ? max.Value.ToString("dd.MM.yyyy") : null;
            }
        }

        /// <summary>
        /// Returns dossier counts for a range laid out per calendar year, with twelve month rows,
        /// four quarter rows and one year row each. A zero orgId or counteragentId turns that
        /// filter off.
        /// </summary>
        public List<StatDossierDocPeriodInfo> GetDossierDocByPeriods(int orgId, int counteragentId, int year, int quarter, DateTime beginDate, DateTime endDate)
        {
            var retValue = new List<StatDossierDocPeriodInfo>();

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<ScanFlow>().Select(df => df);

                if (orgId != 0)
                {
                    query = query.Where(df => df.OrganiztionId == orgId);
                }

                if (counteragentId != 0)
                {
                    query = query.Where(df => df.CounteragentId == counteragentId);
                }

                // The range becomes [start of beginDate, start of the day after endDate), the same
                // half-open range used in the other methods.
                var from = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
                var to = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

                query = query.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);

                // TruncateTime runs in the database and cuts each DocFlowDate to its day, so data
                // holds one count per calendar day that has documents, in date order.
                var data = query.GroupBy(doc => new { Date = DbFunctions.TruncateTime(doc.DocFlowDate) }).Select(df => new { Key = df.Key, Count = df.Count() }).OrderBy(doc => doc.Key).ToList();



                // With no rows the method returns an empty list, so no year scaffolding is built
                // for a range that has no documents.
                if (data.Any())
                {
                    var ymax = data.Max(d => d.Key.Date)?.Year;
                    var ymin = data.Min(d => d.Key.Date)?.Year;

                    // Years run from the latest down to the earliest found. Every month of each
                    // year gets a row even when it lies outside the requested range, in which case
                    // its count is 0. With data in two years, the list holds 34 rows, the later
                    // year first.
                    for (var y = ymax.Value; y >= ymin.Value; y--)
                    {
                        for (var m = 1; m <= 12; m++)
                        {
                            // PeriodIndex 1 to 12 is the month. Its count sums the daily rows in
                            // [first of month, first of next month).
                            var record = new StatDossierDocPeriodInfo
                            {
                                Year = y,
                                PeriodIndex = m,
                                Count = data.Where(d => d.Key.Date >= new DateTime(y, m, 1) && d.Key.Date < new DateTime(y, m, 1).AddMonths(1)).Sum(d => d.Count)
                            };

                            retValue.Add(record);

                            // After months 3, 6, 9 and 12 a quarter row follows with PeriodIndex
                            // 12 + m / 3, for example m = 6 gives 14 for the second quarter. It
                            // counts days from QuarterStartDate inclusive up to QuarterLastDate
                            // exclusive.
                            if (m % 3 == 0)
                            {
                                var record2 = new StatDossierDocPeriodInfo
                                {
                                    Year = y,
                                    PeriodIndex = 12 + (m / 3),
                                    Count = data.Where(d => d.Key.Date >= TreeViewFactory.QuarterStartDate(y, m / 3) && d.Key.Date < TreeViewFactory.QuarterLastDate(y, m / 3)).Sum(d => d.Count)
                                };

                                retValue.Add(record2);
                            }

                            // After the fourth quarter's row comes the year total with PeriodIndex
                            // 19, so each year's block ends in the order 12, 16, 19. No row uses
                            // indexes 17 and 18.
                            if (m == 12)
                            {
                                var record2 = new StatDossierDocPeriodInfo
                                {
                                    Year = y,
                                    PeriodIndex = 19,
                                    Count = data.Where(d => d.Key.Date >= new DateTime(y, 1, 1) && d.Key.Date < new DateTime(y, 1, 1).AddYears(1)).Sum(d => d.Count)
                                };

                                retValue.Add(record2);
                            }
                        }
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// A named group key with settable properties is used where an anonymous type could not be,
        /// since the two arms of the conditional below must produce the same element type.
        /// </summary>
        private class GetDiadocDocTypeInfoListKey
        {
            public DateTime? Date { get; set; }
            public string Direction { get; set; }
        }

        /// <summary>
        /// Diadoc version of the period breakdown. Each month, quarter and year row splits its
        /// count into inbound and outbound, and the date used for both filtering and grouping
        /// follows statDateSource.
        /// </summary>
        public List<StatDiadocDocPeriodInfo> GetDiadocDocByPeriods(int orgId, int counteragentId, int year, int quarter, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {

            var retValue = new List<StatDiadocDocPeriodInfo>();

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<DiadocFlow>().Select(df => df);

                if (orgId != 0)
                {
                    query = query.Where(df => df.OrganiztionId == orgId);
                }

                if (counteragentId != 0)
                {
                    query = query.Where(df => df.CounteragentId == counteragentId);
                }

                var from = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
                var to = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

                if (statDateSource == StatDateSource.DocDate)
                {
                    query = query.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
                }
                else
                {
                    query = query.Where(df => df.SendTimestamp >= from && df.SendTimestamp < to);
                }

                // The group key must truncate the same column that was filtered on. Otherwise a
                // document could pass the range filter on one date but fall into a bucket chosen
                // by the other date.
                var data = statDateSource == StatDateSource.DocDate ? query.GroupBy(doc => new GetDiadocDocTypeInfoListKey { Date = DbFunctions.TruncateTime(doc.DocFlowDate), Direction = doc.Direction }).Select(df => new { Key = df.Key, Count = df.Count() }).OrderBy(doc => doc.Key).ToList()
                                                                        : query.GroupBy(doc => new GetDiadocDocTypeInfoListKey { Date = DbFunctions.TruncateTime(doc.SendTimestamp), Direction = doc.Direction }).Select(df => new { Key = df.Key, Count = df.Count() }).OrderBy(doc => doc.Key).ToList();

                if (data.Any())
                {
                    // Years are taken from the truncated dates. The loops below match the dossier
                    // version, but each sum also filters by direction label, so a row in a third
                    // direction is counted in neither column.
                    var ymax = data.Max(d => d.Key.Date)?.Year;
                    var ymin = data.Min(d => d.Key.Date)?.Year;

                    for (var y = ymax.Value; y >= ymin.Value; y--)
                    {
                        for (var m = 1; m <= 12; m++)
                        {
                            var record = new StatDiadocDocPeriodInfo
                            {
                                Year = y,
                                PeriodIndex = m,
                                InboundCount = data.Where(d => d.Key.Direction.ToLower() == "inbound" && d.Key.Date >= new DateTime(y, m, 1) && d.Key.Date < new DateTime(y, m, 1).AddMonths(1)).Sum(d => d.Count),
                                OutboundCount = data.Where(d => d.Key.Direction.ToLower() == "outbound" && d.Key.Date >= new DateTime(y, m, 1) && d.Key.Date < new DateTime(y, m, 1).AddMonths(1)).Sum(d => d.Count),
                            };

                            retValue.Add(record);

                            // A quarter index is 12 + m / 3 using integer division, so 3, 6, 9 and
                            // 12 map to 13, 14, 15 and 16.
                            if (m % 3 == 0)
                            {
                                var record2 = new StatDiadocDocPeriodInfo
                                {
                                    Year = y,
                                    PeriodIndex = 12 + (m / 3),
                                    InboundCount = data.Where(d => d.Key.Direction.ToLower() == "inbound" && d.Key.Date >= TreeViewFactory.QuarterStartDate(y, m / 3) && d.Key.Date < TreeViewFactory.QuarterLastDate(y, m / 3)).Sum(d => d.Count),
                                    OutboundCount = data.Where(d => d.Key.Direction.ToLower() == "outbound" && d.Key.Date >= TreeViewFactory.QuarterStartDate(y, m / 3) && d.Key.Date < TreeViewFactory.QuarterLastDate(y, m / 3)).Sum(d => d.Count),
                                };

                                retValue.Add(record2);
                            }

                            if (m == 12)
                            {
                                var record2 = new StatDiadocDocPeriodInfo
                                {
                                    Year = y,
                                    PeriodIndex = 19,
                                    InboundCount = data.Where(d => d.Key.Direction.ToLower() == "inbound" && d.Key.Date >= new DateTime(y, 1, 1) && d.Key.Date < new DateTime(y, 1, 1).AddYears(1)).Sum(d => d.Count),
                                    OutboundCount = data.Where(d => d.Key.Direction.ToLower() == "outbound" && d.Key.Date >= new DateTime(y, 1, 1) && d.Key.Date < new DateTime(y, 1, 1).AddYears(1)).Sum(d => d.Count),
                                };

                                retValue.Add(record2);
                            }
                        }
                    }
                }

                return retValue;
            }
        }

        private class GetSbisDocTypeInfoListKey
        {
            public DateTime? Date { get; set; }
            public string Direction { get; set; }
        }

        /// <summary>
        /// Sbis version of the period breakdown. ServerCreateDateTime replaces SendTimestamp as the
        /// alternative date, and the Sbis direction labels replace the Diadoc ones.
        /// </summary>
        public List<StatSbisDocPeriodInfo> GetSbisDocByPeriods(int orgId, int counteragentId, int year, int quarter, DateTime beginDate, DateTime endDate, StatDateSource statDateSource)
        {

            var retValue = new List<StatSbisDocPeriodInfo>();

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<SbisFlow>().Select(df => df);

                if (orgId != 0)
                {
                    query = query.Where(df => df.OrganiztionId == orgId);
                }

                if (counteragentId != 0)
                {
                    query = query.Where(df => df.CounteragentId == counteragentId);
                }

                var from = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
                var to = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

                if (statDateSource == StatDateSource.DocDate)
                {
                    query = query.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
                }
                else
                {
                    query = query.Where(df => df.ServerCreateDateTime >= from && df.ServerCreateDateTime < to);
                }

                // As in the Diadoc method, the truncated grouping column matches the one used in
                // the range filter, chosen by statDateSource.
                var data = statDateSource == StatDateSource.DocDate ? query.GroupBy(doc => new GetSbisDocTypeInfoListKey { Date = DbFunctions.TruncateTime(doc.DocFlowDate), Direction = doc.Direction }).Select(df => new { Key = df.Key, Count = df.Count() }).OrderBy(doc => doc.Key).ToList()
                                                                        : query.GroupBy(doc => new GetSbisDocTypeInfoListKey { Date = DbFunctions.TruncateTime(doc.ServerCreateDateTime), Direction = doc.Direction }).Select(df => new { Key = df.Key, Count = df.Count() }).OrderBy(doc => doc.Key).ToList();

                if (data.Any())
                {
                    var ymax = data.Max(d => d.Key.Date)?.Year;
                    var ymin = data.Min(d => d.Key.Date)?.Year;

                    for (var y = ymax.Value; y >= ymin.Value; y--)
                    {
                        for (var m = 1; m <= 12; m++)
                        {
                            var record = new StatSbisDocPeriodInfo
                            {
                                Year = y,
                                PeriodIndex = m,
                                InboundCount = data.Where(d => d.Key.Direction.ToLower() == "входящий" && d.Key.Date >= new DateTime(y, m, 1) && d.Key.Date < new DateTime(y, m, 1).AddMonths(1)).Sum(d => d.Count),
                                OutboundCount = data.Where(d => d.Key.Direction.ToLower() == "исходящий" && d.Key.Date >= new DateTime(y, m, 1) && d.Key.Date < new DateTime(y, m, 1).AddMonths(1)).Sum(d => d.Count),
                            };

                            retValue.Add(record);

                            if (m % 3 == 0)
                            {
                                var record2 = new StatSbisDocPeriodInfo
                                {
                                    Year = y,
                                    PeriodIndex = 12 + (m / 3),
                                    InboundCount = data.Where(d => d.Key.Direction.ToLower() == "входящий" && d.Key.Date >= TreeViewFactory.QuarterStartDate(y, m / 3) && d.Key.Date < TreeViewFactory.QuarterLastDate(y, m / 3)).Sum(d => d.Count),
                                    OutboundCount = data.Where(d => d.Key.Direction.ToLower() == "исходящий" && d.Key.Date >= TreeViewFactory.QuarterStartDate(y, m / 3) && d.Key.Date < TreeViewFactory.QuarterLastDate(y, m / 3)).Sum(d => d.Count),
                                };

                                retValue.Add(record2);
                            }

                            if (m == 12)
                            {
                                var record2 = new StatSbisDocPeriodInfo
                                {
                                    Year = y,
                                    PeriodIndex = 19,
                                    InboundCount = data.Where(d => d.Key.Direction.ToLower() == "входящий" && d.Key.Date >= new DateTime(y, 1, 1) && d.Key.Date < new DateTime(y, 1, 1).AddYears(1)).Sum(d => d.Count),
                                    OutboundCount = data.Where(d => d.Key.Direction.ToLower() == "исходящий" && d.Key.Date >= new DateTime(y, 1, 1) && d.Key.Date < new DateTime(y, 1, 1).AddYears(1)).Sum(d => d.Count),
                                };

                                retValue.Add(record2);
                            }
                        }
                    }
                }

                return retValue;
            }
        }

        /// <summary>
        /// Lists dossier document counts per general document type for one organization, always
        /// filtered on DocFlowDate, ordered by type id.
        /// </summary>
        public List<StatDossierDocTypeInfo> GetDossierDocTypeInfoList(int orgId, DateTime beginDate, DateTime endDate)
        {
            var retValue = new List<StatDossierDocTypeInfo>();
            // The general type list is loaded once per call and searched by Id for each type in
            // the results.
            var generalDocTypeList = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList();

            beginDate = new DateTime(beginDate.Year, beginDate.Month, beginDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day).AddDays(1);

            using (var ctx = DbContextBuilder.Build())
            {
                var query = ctx.DocFlow.OfType<ScanFlow>()
                    .Where(df => df.OrganiztionId == orgId)
                    .Where(df => df.DocFlowDate >= beginDate && df.DocFlowDate < endDate);

                // The key is DocTypeGenId alone, so each data row is already one type's total, and
                // the later Sum adds a single entry.
                var data = query.GroupBy(df => new { DocType = df.DocTypeGenId }).Select(df => new { DocType = df.Key.DocType, Count = df.Count() }).ToList();

                // The id is nullable, so documents with no type id form their own group. When no
                // entry in the list matches it, it takes the fallback name.
                foreach (int? item in data.Select(d => d.DocType).Distinct().OrderBy(d => d))
                {
                    try
                    {
                        var record = new StatDossierDocTypeInfo
                        {
                            DocTypeName = generalDocTypeList.FirstOrDefault(d => d.Id == item)?.Name ?? "Тип документа не определен в справочнике",
                            Count = data.Where(d => d.DocType == item).Sum(d => d.Count),
                        };

                        retValue.Add(record);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }
            }

            return retValue;
        }
    }
}
