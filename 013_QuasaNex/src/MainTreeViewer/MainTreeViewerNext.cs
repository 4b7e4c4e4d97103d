/*
 * Builds WinForms navigation tree nodes for years, quarters, organizations, counteragents,
 * departments and packets from a list of document-flow rows loaded once when the class is
 * constructed. Each query method filters that in-memory list by organization, counteragent,
 * department and a half-open quarter range from QuarterStartDate and QuarterLastDate. The
 * Build…View methods call each other based on whether year and quarter, or org and counteragent,
 * are zero, so one top-level call yields a several-level tree. For example, BuildYearView(0, 0)
 * gives year > quarter > organization > counteragent. When PackageMode is set, the …Main variants
 * attach packet nodes to level-3 nodes by parsing ids back out of the ancestors' NavTreeTag
 * values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Classes.MainTreeViewer.SortRules;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using System.Windows.Forms;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Forms.NavTree;
using QuasaNex.Interface;
using RalleRo.Data.Factories.Security;
using QuasaNex.Domain.Items.Security.Perm.Enums;

namespace QuasaNex.MainTreeViewer
{
    public class MainTreeViewerNext
    {
        /// <summary>
        /// Document-flow rows that every query filters. Only GetBaseData sets them, at
        /// construction, so every tree reflects that single snapshot.
        /// </summary>
        private List<TreeInfo> ListTreeInfo { get; set; }
        /// <summary>
        /// Department records that CreateDepNode searches by DepartmentId to label department
        /// nodes. They are loaded once, at construction.
        /// </summary>
        private List<DiadocDepart> ListDepartmentInfo { get; set; }
        /// <summary>
        /// When true, the …Main methods add packet nodes under the level-3 nodes of the trees they
        /// return.
        /// </summary>
        public bool PackageMode { get; }

        /// <summary>
        /// Loads the data before storing packageMode. departMode only decides whether ListTreeInfo
        /// comes from GetTreeInfoDepartment or GetTreeInfo.
        /// </summary>
        public MainTreeViewerNext(bool departMode = false, bool packageMode = false)
        {
            GetBaseData(departMode);
            PackageMode = packageMode;
        }

        private void GetBaseData(bool departMode)
        {
            TreeViewFactory fact = new TreeViewFactory();
            ListTreeInfo = departMode ? fact.GetTreeInfoDepartment() : fact.GetTreeInfo();
            // Called with an empty id array. Only CreateDepNode reads the result.
            ListDepartmentInfo = new DiadocDepartmentFactory().GetDepartments(new int[0]);
        }

        /// <summary>
        /// Builds the full year-first tree. With both ids zero, BuildYearView nests organizations
        /// and their counteragents under every quarter.
        /// </summary>
        public TreeNode[] ComplectYearTree()
        {
            var nodes = new List<TreeNode>();
            nodes.AddRange(BuildYearView(0, 0));
            return nodes.ToArray();
        }

        /// <summary>
        /// Returns one node per distinct document year, each holding only the quarters that have
        /// matching rows. A zero orgId or counteragentId means no filter on that field. Only when
        /// both are zero are organization nodes built under each quarter, so nonzero ids give a
        /// two-level year &gt; quarter tree.
        /// </summary>
        public TreeNode[] BuildYearView(int orgId, int counteragentId)
        {
            var years = new List<TreeNode>();
            // GetYears already orders the years descending as strings, which matches numeric order
            // for four-digit years, so no re-sort follows. A null department means no department
            // filter.
            foreach (var year in GetYears(orgId, counteragentId,null))
            {
                if (int.TryParse(year, out int yearValue))
                {
                    var yearNode = new TreeNode
                    {
                        Text = year,
                        Tag = new NavTreeTag { NodeType = NavTreeNodeType.Year, Id = year },
                    };

                    if (!String.IsNullOrWhiteSpace(year))
                    {
                        // Quarter tag ids have the form year/quarter, e.g. Y/2. BuildOrgsYearView
                        // and the …Main methods split this on '/' to recover both numbers.
                        for (int quarter = 1; quarter <= 4; quarter++)
                        {
                            if (ExistsDocuments(orgId, counteragentId, yearValue, quarter))
                            {
                                var quarterNode = new TreeNode
                                {
                                    Text = GetQuarterName(quarter),
                                    Tag = new NavTreeTag { NodeType = NavTreeNodeType.Quarter, Id = $"{year}/{quarter}" }
                                };

                                // BuildOrgsView receives a nonzero year and quarter here. It
                                // therefore limits organizations and counteragents to that quarter
                                // and does not recurse back into year views.
                                if (orgId == 0 && counteragentId == 0)
                                {
                                    var orgNodeS = BuildOrgsView(yearValue, quarter);
                                    quarterNode.Nodes.AddRange(orgNodeS);
                                }

                                yearNode.Nodes.Add(quarterNode);
                            }
                        }
                    }
                    years.Add(yearNode);
                }
            }

            return years.ToArray();
        }

        /// <summary>
        /// Year-first tree with packets added in PackageMode. Packet nodes appear only when
        /// BuildYearView produced four levels, i.e. orgId and counteragentId are both zero.
        /// Otherwise no node sits at level 3 and the loop adds nothing.
        /// </summary>
        public TreeNode[] BuildYearViewMain(int orgId, int counteragentId)
        {
            var yearNodes = BuildYearView(orgId, counteragentId);
            if (PackageMode)
            {
                foreach (var packetNode in yearNodes)
                {
                    // TreeNode.Level counts parents, so each root year node is level 0 and its
                    // quarter children are level 1.
                    var list = packetNode.Nodes.Descendants();

                    // In year > quarter > organization > counteragent, level 3 is the counteragent
                    // node.
                    var maxLevel = 3;
                    foreach (var item in list.Where(w => w.Level == maxLevel))
                    {
                        // Tag ids are read by depth. The great-grandparent is the year, the
                        // grandparent is the quarter tag Y/2 whose last part gives 2, the parent
                        // is the organization id and the item is the counteragent id. The local
                        // names differ, but by position the call passes organization,
                        // counteragent, year and quarter.
                        var orgId1 = int.Parse(((NavTreeTag)item.Parent.Parent.Parent.Tag).Id);
                        var years = int.Parse(((NavTreeTag)item.Parent.Parent.Tag).Id.Split('/').LastOrDefault());
                        var quarter = int.Parse(((NavTreeTag)item.Parent.Tag).Id);
                        var memberId = int.Parse(((NavTreeTag)item.Tag).Id);

                        item.Nodes.AddRange(BuildDiadocPacketNodes(quarter, memberId, orgId1, years));
                    }
                }
            }

            return yearNodes;
        }

        /// <summary>
        /// Returns organizations with data in the quarter, or all organizations when year or
        /// quarter is zero, each with its counteragents. With year and quarter both zero, each
        /// counteragent also gets a full year &gt; quarter subtree restricted to that
        /// org/counteragent pair.
        /// </summary>
        public TreeNode[] BuildOrgsView(int year, int quarter)
        {
            var nodes = new List<TreeNode>();
            foreach (var org in GetOrgs(year, quarter))
            {
                // With AddInnToName set, the label becomes name - INN, plus /KPP when the KPP is
                // non-empty. Concatenating the null branch adds nothing.
                var node = new TreeNode { Text = org.OrgName.TrimOrgPrefix() + (QuasaNex.Core.LocalSettings.Instance.AddInnToName ? " - " + org.Inn + (!String.IsNullOrEmpty(org.Kpp) ? "/" + org.Kpp:null) : string.Empty) };
                node.Tag = new NavTreeTag { NodeType = NavTreeNodeType.Organization, Id = org.OrgId.ToString(), Inn = org.Inn };

                var orgNode = node;
                // The id is parsed back from the tag just built, so it equals org.OrgId.
                var counterNodes = BuildCounterAgentsView(year, quarter, int.Parse(((NavTreeTag)orgNode.Tag).Id));
                if (year == 0 && quarter == 0)
                {
                    // Each iteration adds children only to its own counteragent node and only
                    // reads ListTreeInfo, so no two iterations write to the same node collection.
                    Parallel.ForEach(counterNodes, counter =>
                    {
                        counter.Nodes.AddRange(BuildYearView(int.Parse(((NavTreeTag)orgNode.Tag).Id), int.Parse(((NavTreeTag)counter.Tag).Id)));
                    });
                }

                orgNode.Nodes.AddRange(counterNodes);
                nodes.Add(orgNode);
            }

            // Sorted by displayed text, so the INN suffix and the prefix trimming affect the
            // order. GetOrgs itself returns organizations in first-seen order.
            nodes = nodes.OrderBy(o => o.Text).ToList();
            return nodes.ToArray();
        }

        /// <summary>
        /// Org-first tree with packets added in PackageMode. Level 3 exists only when year and
        /// quarter are zero, giving organization &gt; counteragent &gt; year &gt; quarter.
        /// </summary>
        public TreeNode[] BuildOrgsViewMain(int year, int quarter)
        {
            var orgNodes = BuildOrgsView(year, quarter);
            if (PackageMode)
            {
                foreach (var packetNode in orgNodes)
                {
                    var list = packetNode.Nodes.Descendants();

                    var maxLevel = 3;
                    foreach (var item in list.Where(w => w.Level == maxLevel))
                    {
                        // Here level 3 is the quarter node. Its tag Y/2 yields 2, the parent year
                        // tag gives the year, and the two ancestors above give the counteragent
                        // and organization ids. The local names do not match these values, but by
                        // position the call receives organization, counteragent, year and quarter.
                        var years = int.Parse(((NavTreeTag)item.Tag).Id.Split('/').LastOrDefault());
                        var counteragentId = int.Parse(((NavTreeTag)item.Parent.Tag).Id);
                        var orgId = int.Parse(((NavTreeTag)item.Parent.Parent.Tag).Id);
                        var memberId = int.Parse(((NavTreeTag)item.Parent.Parent.Parent.Tag).Id);

                        item.Nodes.AddRange(BuildDiadocPacketNodes(memberId, orgId,counteragentId, years));
                    }
                }
            }

            return orgNodes;
        }

        /// <summary>
        /// Counteragents for one organization (zero means all) and one quarter (zeros mean no date
        /// filter), sorted by label. No child nodes are added.
        /// </summary>
        public TreeNode[] BuildCounterAgentsView(int year, int quarter, int orgId)
        {
            var nodes = new List<TreeNode>();

            var counterAgents = GetCounteragents(year, quarter, orgId);
            foreach (var counterAgent in counterAgents)
            {
                // Rows without a counteragent id are skipped, so they never appear in this view.
                if (!counterAgent.CounteragentId.HasValue)
                    continue;

                var node = new TreeNode { Text = counterAgent.CounteragentName.TrimOrgPrefix() + (QuasaNex.Core.LocalSettings.Instance.AddInnToName ? " - " + counterAgent.Inn + (!String.IsNullOrEmpty(counterAgent.Kpp) ? "/" + counterAgent.Kpp : null) : string.Empty) };
                node.Tag = new NavTreeTag { NodeType = NavTreeNodeType.CounterAgent, Id = counterAgent.CounteragentId.ToString(), Inn = counterAgent.Inn };

                nodes.Add(node);
            }

            nodes = nodes.OrderBy(o => o.Text).ToList();
            return nodes.ToArray();
        }

        /// <summary>
        /// Fetches packets for one organization, counteragent, year and quarter from
        /// IDbCacheService, resolved through ServiceLocator.Container on every call. A null list
        /// yields an empty array, and packets with an empty id are dropped. Labels show the packet
        /// time formatted as dd.MM.yyyy HH:mm:ss after a fixed prefix.
        /// </summary>
        public TreeNode[] BuildDiadocPacketNodes(int orgId, int countId, int year, int quarter)
        {
            var nodes = new List<TreeNode>();

            var packets = ServiceLocator.Container.Resolve<IDbCacheService>().GetListDiadocPacketsId(orgId, countId, year, quarter);
            if (packets != null)
            {
                foreach (var packet in packets.Where(w => !string.IsNullOrEmpty(w.Id)))
                {
                    var newNode = new TreeNode
                    {
                        Text = "Пакет от " + packet.Datetime.Value.ToString("dd.MM.yyyy HH:mm:ss"),
                        Tag = new NavTreeTag { NodeType = NavTreeNodeType.Packet, Id = packet.Id }
                    };
                    nodes.Add(newNode);
                }
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// Returns a one-element array holding the fixed last-loaded-documents entry. Its tag id is
        /// empty and it has no children.
        /// </summary>
        public TreeNode[] BuildLastLoadView()
        {
            var nodes = new List<TreeNode>();
            
            var lastLoadNode = new TreeNode { Text = "Последние загруженные документы", Tag = new NavTreeTag { NodeType = NavTreeNodeType.LastLoaded, Id = String.Empty } };

            nodes.Add(lastLoadNode);

            return nodes.ToArray();
        }

        /// <summary>
        /// Distinct organizations from ListTreeInfo, optionally limited to one quarter. Only
        /// organizations for which SecContext grants OrgPermissions.See are kept.
        /// </summary>
        public List<(string OrgName, int OrgId, string Inn, string Kpp)> GetOrgs(int year, int quarter)
        {
            var res = new List<(string OrgName, int OrgId, string Inn, string Kpp)>();
            var dataFiltered = ListTreeInfo.Select(s => new { s.OrgId, s.OrgName, s.DocFlowDate, s.OrgInn, s.OrgKpp });
            // Both year and quarter must be positive to filter. If either is zero every row
            // counts, which is how callers request all periods.
            if (year > 0 && quarter > 0)
            {
                // The range is half-open: for quarter 1, rows run from 1 January inclusive up to 1
                // April exclusive.
                var from = QuarterStartDate(year, quarter);
                var to = QuarterLastDate(year, quarter);
                dataFiltered = dataFiltered.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
            }

            // Distinct compares all four fields. One OrgId with a differing name, INN or KPP
            // across rows therefore produces more than one entry.
            var orgs = dataFiltered.Select(s => new { s.OrgId, s.OrgName , s.OrgInn, s.OrgKpp }).Distinct();
            foreach (var org in orgs)
            {
                // Organizations without the See grant are left out of every tree built from
                // GetOrgs.
                if (SecContext.Obj.IsGrantForOrg(OrgPermissions.See, org.OrgId))
                    res.Add((org.OrgName, org.OrgId, org.OrgInn, org.OrgKpp));
            }

            return res;
        }

        /// <summary>
        /// Distinct counteragents from the filtered rows, including entries with a null id, which
        /// the node builders skip.
        /// </summary>
        public List<(string CounteragentName, int? CounteragentId, string Inn, string Kpp)> GetCounteragents(int year, int quarter, int orgId)
        {
            var res = new List<(string CounteragentName, int? CounteragentId, string Inn, string Kpp)>();
            var dataFiltered = ListTreeInfo.Select(s => s);

            // orgId 0 means any organization.
            if (orgId != 0)
                dataFiltered = dataFiltered.Where(df => df.OrgId == orgId);

            if (year > 0 && quarter > 0)
            {
                var from = QuarterStartDate(year, quarter);
                var to = QuarterLastDate(year, quarter);
                dataFiltered = dataFiltered.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
            }

            // Distinct runs over id, name, INN and KPP together, so the same id can appear more
            // than once if those fields vary.
            var counterAgents = dataFiltered.Select(df => new { df.CounterId, df.CounterName, df.CounterInn, df.CounterKpp }).Distinct().ToList();
            counterAgents.ForEach(f => res.Add((f.CounterName, f.CounterId, f.CounterInn, f.CounterKpp)));

            return res;
        }

        /// <summary>
        /// Returns the distinct years of matching rows as strings, sorted descending by string
        /// comparison. Zero ids and a null departmentId switch off those filters.
        /// </summary>
        private List<string> GetYears (int orgId, int counteragentId, string departmentId = null)
        {
            return ListTreeInfo.Where(w => (orgId == 0 || w.OrgId == orgId) && (counteragentId == 0 || w.CounterId == counteragentId) && (departmentId == null || w.DepartmentId == departmentId)).Select(s => s.DocFlowDate.Year.ToString())
                .Distinct().OrderByDescending(o => o).ToList();
        }

        // Вложенная сортировка по подразделениям
        internal TreeNode[] BuildOrgsYearView(int year, int quarter)
        {
            // Builds an organization > year > quarter > counteragent tree. BuildYearView with the
            // org id and counteragent 0 gives only years and quarters, then each quarter receives
            // that org's counteragents for the period.
            var nodes = new List<TreeNode>();
            foreach (var org in GetOrgs(year, quarter))
            {
                var node = new TreeNode { Text = org.OrgName.TrimOrgPrefix() + (QuasaNex.Core.LocalSettings.Instance.AddInnToName ? " - " + org.Inn + (!String.IsNullOrEmpty(org.Kpp) ? "/" + org.Kpp : null) : string.Empty) };
                node.Tag = new NavTreeTag { NodeType = NavTreeNodeType.Organization, Id = org.OrgId.ToString(), Inn = org.Inn };

                var orgNode = node;

                var yearView = BuildYearView(int.Parse(((NavTreeTag)orgNode.Tag).Id), 0);
                foreach (var yearNode in yearView)
                {
                    foreach (TreeNode quarterNode in yearNode.Nodes)
                    {
                        // Element 0 of the split quarter tag is the year and element 1 is the
                        // quarter number.
                        var ids = ((NavTreeTag)quarterNode.Tag).Id.Split('/');
                        quarterNode.Nodes.AddRange(BuildCounterAgentsView(int.Parse(ids.ElementAtOrDefault(0)), int.Parse(ids.ElementAtOrDefault(1)), int.Parse(((NavTreeTag)orgNode.Tag).Id)));
                    }
                }
                orgNode.Nodes.AddRange(yearView);
                nodes.Add(orgNode);
            }

            nodes = nodes.OrderBy(o => o.Text).ToList();
            return nodes.ToArray();
        }

        /// <summary>
        /// Adds packets under level-3 nodes, which are the counteragents in organization &gt; year
        /// &gt; quarter &gt; counteragent.
        /// </summary>
        internal TreeNode[] BuildOrgsYearViewMain(int year, int quarter)
        {
            var orgNodes = BuildOrgsYearView(year, quarter);
            if (PackageMode)
            {
                foreach (var packetNode in orgNodes)
                {
                    var list = packetNode.Nodes.Descendants();

                    var maxLevel = 3;
                    foreach (var item in list.Where(w => w.Level == maxLevel))
                    {
                        // Tag ids are read by depth. The great-grandparent is the organization,
                        // the grandparent the year, the parent the quarter tag whose last part is
                        // the quarter number, and the item the counteragent. Despite the local
                        // names, the call receives organization, counteragent, year and quarter in
                        // that order.
                        var orgId1 = int.Parse(((NavTreeTag)item.Parent.Parent.Parent.Tag).Id);
                        var counterAgentId = int.Parse(((NavTreeTag)item.Parent.Parent.Tag).Id);
                        var years = int.Parse(((NavTreeTag)item.Parent.Tag).Id.Split('/').LastOrDefault());
                        var memberId = int.Parse(((NavTreeTag)item.Tag).Id);

                        item.Nodes.AddRange(BuildDiadocPacketNodes(orgId1, memberId, counterAgentId, years));
                    }
                }
            }

            return orgNodes;
        }

        /// <summary>
        /// Проверяет, есть ли документы с заданными параметрами)
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="counteragentId"></param>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <param name="deparmentId"></param>
        /// <returns></returns>
        private bool ExistsDocuments(int orgId, int counteragentId, int year, int quarter, string deparmentId = null)
        {
            // Zero ids and a null department mean no filter on that field.
            var dataFiltered = ListTreeInfo.Where(w => (orgId == 0 || w.OrgId == orgId) && (counteragentId == 0 || w.CounterId == counteragentId) && (deparmentId == null || w.DepartmentId == deparmentId)).Select(s => s);
            // The defaults cover all dates. With year and quarter both 0, as BuildDepCountersView
            // can pass, every matching row counts.
            DateTime from = DateTime.MinValue,
                to = DateTime.MaxValue;
            // Quarter 0 with a positive year checks the whole calendar year, from 1 January up to
            // 1 January of the next year.
            if (year > 0 && quarter == 0)
            {
                from = new DateTime(year, 1, 1);
                to = new DateTime(year + 1, 1, 1);
            }
            else if (year > 0 && quarter > 0)
            {
                // A positive year and quarter use the same half-open quarter range as the other
                // filters.
                from = QuarterStartDate(year, quarter);
                to = QuarterLastDate(year, quarter);
            }

            // The upper bound is exclusive in all three cases.
            return dataFiltered.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to).Any();
        }


        /// <summary>
        /// Indexed by quarter number minus one. Every caller loops quarters 1 through 4; any other
        /// number would fall outside the array.
        /// </summary>
        private static string[] _quarterNames = { "I квартал", "II квартал", "III квартал", "IV квартал" };
        /// <summary>
        /// Конвертирует номер квартала в название
        /// </summary>
        /// <param name="quart">Номер квартала</param>
        /// <returns></returns>
        private static string GetQuarterName(int quart)
        {
            return _quarterNames[quart - 1];
        }


        /// <summary>
        /// Получает первый день квартала
        /// </summary>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        internal static DateTime QuarterStartDate(int year, int quarter)
        {
            // Out-of-range input throws ArgumentException here rather than reaching the month
            // formula and DateTime.
            if (year <= 0)
                throw new ArgumentException("Год должен быть больше 0");
            if (quarter < 1 || quarter > 4)
                throw new ArgumentException("Некорректный номер квартала.");
            // Month = 3 * quarter - 2, so quarter 1 gives January, 2 April, 3 July and 4 October.
            return new DateTime(year, 3 * quarter - 2, 1);
        }

        /// <summary>
        /// Получает первый день следующего квартала
        /// </summary>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        internal static DateTime QuarterLastDate(int year, int quarter)
        {
            if (year <= 0)
                throw new ArgumentException("Год должен быть больше 0");
            if (quarter < 1 || quarter > 4)
                throw new ArgumentException("Некорректный номер квартала.");
            // First month after the quarter is 3 * quarter + 1, e.g. quarter 2 gives 7 (July).
            var mounth = 3 * quarter + 1;
            // Quarter 4 gives 13, which wraps to January of the next year, keeping the quarter's
            // end exclusive.
            if (mounth > 12)
            {
                mounth = 1;
                year += 1;
            }

            return new DateTime(year, mounth, 1);
        }

        // Сортировка по подразделениям
        /// <summary>
        /// Построить основу для сортировки по подразделениям для организаций
        /// </summary>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        public TreeNode[] BuildOrgsDepView(int year, int quarter)
        {
            // Builds an organization > department > counteragent tree. When year and quarter are
            // both zero, each counteragent also gets year > quarter nodes for its department.
            var nodes = new List<TreeNode>();
            foreach (var org in GetOrgs(year, quarter))
            {
                var node = new TreeNode
                {
                    Text = org.OrgName.TrimOrgPrefix() +
                           (QuasaNex.Core.LocalSettings.Instance.AddInnToName
                               ? " - " + org.Inn + (!String.IsNullOrEmpty(org.Kpp) ? "/" + org.Kpp : null)
                               : string.Empty)
                };

                node.Tag = new NavTreeTag
                {
                    NodeType = NavTreeNodeType.Organization,
                    Id = org.OrgId.ToString(),
                    Inn = org.Inn
                };

                var orgNode = node;
                // GetDeps builds one node per department found in this organization's rows for the
                // period.
                var deps = GetDeps(org.OrgId, year, quarter);
                foreach (var dep in deps)
                {
                    var depNav = (NavTreeTag)dep.Tag;
                    // A missing tag or an empty id becomes null, which BuildDepCountersView and
                    // ExistsDocuments treat as no department filter.
                    var parentDepId = depNav == null || String.IsNullOrEmpty(depNav.Id) ? null : depNav.Id;
                    
                    // The candidate counteragents come from all of the org's rows.
                    // BuildDepCountersView applies the department restriction per counteragent
                    // through ExistsDocuments.
                    dep.Nodes.AddRange(BuildDepCountersView(year, quarter, org.OrgId, parentDepId));
                    orgNode.Nodes.Add(dep);
                }

                nodes.Add(orgNode);
            }
            nodes = nodes.OrderBy(o => o.Text).ToList();
            return nodes.ToArray();
        }

        /// <summary>
        /// Построить основу для сортировки по подразделениям для лет
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="counteragentId"></param>
        /// <param name="departamentId"></param>
        public TreeNode[] BuildYearDepView(int orgId, int counteragentId, string departamentId = null)
        {
            // Builds a year > quarter tree in which a quarter appears only if it has rows in the
            // given department.
            var years = new List<TreeNode>();
            // Years come from all departments. A year whose quarters all lack this department's
            // rows gets no children and is dropped below.
            foreach (var year in GetYears(orgId, counteragentId))
            {
                if (int.TryParse(year, out int yearValue))
                {
                    var yearNode = new TreeNode
                    {
                        Text = year,
                        Tag = new NavTreeTag { NodeType = NavTreeNodeType.Year, Id = year },
                    };

                    if (!String.IsNullOrWhiteSpace(year))
                    {
                        for (int quarter = 1; quarter <= 4; quarter++)
                        {

                            if (ExistsDocuments(orgId, counteragentId, yearValue, quarter, departamentId))
                            {
                                var quarterNode = new TreeNode
                                {
                                    Text = GetQuarterName(quarter),
                                    Tag = new NavTreeTag
                                    {
                                        NodeType = NavTreeNodeType.Quarter,
                                        Id = $"{year}/{quarter}"
                                    }
                                };

                                // Organizations are nested only when org and counteragent are both
                                // zero. BuildOrgsDepView then receives a concrete quarter and does
                                // not recurse into year views.
                                if (orgId == 0 && counteragentId == 0)
                                {
                                    var orgNodeS = BuildOrgsDepView(yearValue, quarter);
                                    quarterNode.Nodes.AddRange(orgNodeS);
                                }

                                yearNode.Nodes.Add(quarterNode);
                            }
                        }
                        // Empty year nodes are discarded, so every returned year has at least one
                        // quarter.
                        if (yearNode.Nodes.Count > 0)
                        {
                            years.Add(yearNode);
                        }
                    }
                    
                }
            }

            // Descending text sort, which is newest first for four-digit years.
            years = years.OrderByDescending(o => o.Text).ToList();
            return years.ToArray();
        }

        /// <summary>
        /// Доп. сорт-ка в по подразделениям для организаций + годы
        /// </summary>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        internal TreeNode[] BuildOrgsDepYearView(int year, int quarter)
        {
            // Builds an organization > department > year > quarter > counteragent tree, with every
            // level below the department restricted to that department.
            var nodes = new List<TreeNode>();
            foreach (var org in GetOrgs(year, quarter))
            {
                var node = new TreeNode
                {
                    Text = org.OrgName.TrimOrgPrefix() +
                           (QuasaNex.Core.LocalSettings.Instance.AddInnToName
                               ? " - " + org.Inn + (!String.IsNullOrEmpty(org.Kpp) ? "/" + org.Kpp : null)
                               : string.Empty)
                };
                node.Tag = new NavTreeTag
                {
                    NodeType = NavTreeNodeType.Organization,
                    Id = org.OrgId.ToString(),
                    Inn = org.Inn
                };

                var orgNode = node;
                var deps = GetDeps(org.OrgId, year, quarter);

                foreach (var dep in deps)
                {
                    var depNav = (NavTreeTag)dep.Tag;
                    var parentDepId = depNav == null || String.IsNullOrEmpty(depNav.Id) ? null : depNav.Id;
                    // Counteragent id 0 leaves only the org and department filters.
                    var yearsView = BuildYearDepView(int.Parse(((NavTreeTag)orgNode.Tag).Id), 0, parentDepId);

                    foreach (var yearNode in yearsView)
                    {
                        foreach (TreeNode quarterNode in yearNode.Nodes)
                        {
                            // Splits the quarter tag year/quarter to get both numbers for the
                            // counteragent query.
                            var ids = ((NavTreeTag)quarterNode.Tag).Id.Split('/');

                            quarterNode.Nodes.AddRange(
                                BuildDepCountersView(int.Parse(ids.ElementAtOrDefault(0)),
                                    int.Parse(ids.ElementAtOrDefault(1)), org.OrgId, parentDepId));
                        }
                    }

                    dep.Nodes.AddRange(yearsView);
                    orgNode.Nodes.Add(dep);
                }

                nodes.Add(orgNode);
            }

            // Organizations here are sorted descending by label, unlike the ascending order of the
            // other organization builders.
            nodes = nodes.OrderByDescending(o => o.Text).ToList();
            return nodes.ToArray();
        }

        /// <summary>
        /// Получить узлы с подразделениями
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <returns></returns>
        private TreeNode[] GetDeps(int orgId, int year, int quarter)
        {
            // Keeps only rows of this organization. A zero year or quarter leaves all dates.
            var dataFiltered = ListTreeInfo.Where(w => w.OrgId == orgId).Select(s => new { s.DepartmentId, s.DepartmentName, s.DocFlowDate});
            if (year > 0 && quarter > 0)
            {
                var from = QuarterStartDate(year, quarter);
                var to = QuarterLastDate(year, quarter);
                dataFiltered = dataFiltered.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to);
            }
            // DepartmentComparer decides which Department values count as duplicates. Only the Id
            // of each survivor is used afterwards.
            var deps = dataFiltered.Select(s => new Department { Id = s.DepartmentId, Name = s.DepartmentName }).Distinct(new DepartmentComparer());
            var depsNodes = new List<TreeNode>();
            foreach (var dep in deps)
            {
                depsNodes.Add(CreateDepNode(dep.Id));
            }

            // Sorted by label, so the fallback head-department name sorts alphabetically among the
            // others.
            depsNodes = depsNodes.OrderBy(o => o.Text).ToList();
            return depsNodes.ToArray();
        }

        /// <summary>
        /// Создать узел с подразделениям
        /// </summary>
        /// <param name="depId"></param>
        /// <returns></returns>
        private TreeNode CreateDepNode(string depId)
        {
            TreeNode depNode = new TreeNode();
            // Department ids are compared as strings with ==, so only an exact match finds a
            // record.
            var dep = ListDepartmentInfo.FirstOrDefault(f => f.DepartmentId == depId);
            if (dep != null)
            {
                depNode = new TreeNode
                {
                    Text = dep.Name.TrimOrgPrefix(),
                    Tag = new NavTreeTag
                    {
                        NodeType = NavTreeNodeType.Department,
                        Id = dep.DepartmentId
                    }
                };
            }
            else
            {
                // Ids with no matching department record get a generic head-department label and
                // Guid.Empty as the tag id.
                depNode = new TreeNode
                {
                    Text = "Головное подразделение",
                    Tag = new NavTreeTag
                    {
                        NodeType = NavTreeNodeType.Department,
                        Id = Guid.Empty.ToString()
                    }
                };
            }
            return depNode;
        }

        /// <summary>
        /// Получить контрагентов + подразделения
        /// </summary>
        /// <param name="year"></param>
        /// <param name="quarter"></param>
        /// <param name="orgId"></param>
        /// <param name="depId"></param>
        /// <returns></returns>
        public TreeNode[] BuildDepCountersView(int year, int quarter, int orgId, string depId = null)
        {
            // Candidates come from the organization's rows (zero means all) in the quarter.
            // Department filtering happens later, per candidate.
            var dataFiltered = ListTreeInfo.Where(w => (orgId == 0 || w.OrgId == orgId)).Select(s => s).ToList();
            if (year > 0 && quarter > 0)
            {
                var from = QuarterStartDate(year, quarter);
                var to = QuarterLastDate(year, quarter);                
                dataFiltered = dataFiltered.Where(df => df.DocFlowDate >= from && df.DocFlowDate < to).ToList();
            }

            // Distinct runs over id, name, INN and KPP together.
            var counterAgents = dataFiltered.Select(df => new { df.CounterId, df.CounterName, Inn = df.CounterInn, Kpp = df.CounterKpp }).Distinct().ToList();
            // Read once before the parallel loop, so every node uses the same setting.
            var addInnToName = QuasaNex.Core.LocalSettings.Instance.AddInnToName;

            // ConcurrentBag accepts adds from parallel iterations. Its order is arbitrary, hence
            // the final sort.
            var nodeBag = new ConcurrentBag<TreeNode>();
            Parallel.ForEach(counterAgents,counter =>
            {
                // Ids 0 and null produce no node.
                if(counter.CounterId == 0 || counter.CounterId == null)
                    return;

                // Skips counteragents with no rows in the given department (null means any) within
                // the period. With year and quarter zero, the whole date range is checked.
                if(!ExistsDocuments(orgId, counter.CounterId.Value, year: year, quarter: quarter, depId))
                    return;

                var node = new TreeNode { Text = counter.CounterName.TrimOrgPrefix() + (addInnToName ? " - " + counter.Inn + (!String.IsNullOrEmpty(counter.Kpp) ? "/" + counter.Kpp : null) : string.Empty) };
                node.Tag = new NavTreeTag { NodeType = NavTreeNodeType.CounterAgent, Id = counter.CounterId.ToString(), Inn = counter.Inn };


                // In the undated tree, each counteragent gets its own year > quarter subtree for
                // this org and department.
                if (year == 0 && quarter == 0)
                {
                    node.Nodes.AddRange(BuildDepYearView(orgId, counter.CounterId.Value, depId));
                }

                nodeBag.Add(node);
            });
            

            // Sorting by label gives a deterministic order after the parallel collection.
            return nodeBag.OrderBy(o => o.Text).ToList().ToArray();
        }

        /// <summary>
        /// Сортировка по годам для конкретного контрагента и подразделения
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="counteragentId"></param>
        /// <param name="departmentId"></param>
        /// <returns></returns>
        public TreeNode[] BuildDepYearView(int orgId, int counteragentId, string departmentId)
        {
            // Works like BuildYearView, but every year and quarter is limited to departmentId.
            // Years come from the department's own rows, so each year found has at least one
            // qualifying quarter.
            var years = new List<TreeNode>();
            foreach (var year in GetYears(orgId, counteragentId, departmentId))
            {
                if (int.TryParse(year, out int yearValue))
                {
                    var yearNode = new TreeNode
                    {
                        Text = year,
                        Tag = new NavTreeTag { NodeType = NavTreeNodeType.Year, Id = year },
                    };

                    if (!String.IsNullOrWhiteSpace(year))
                    {
                        for (int quarter = 1; quarter <= 4; quarter++)
                        {

                            if (ExistsDocuments(orgId, counteragentId, yearValue, quarter,departmentId))
                            {
                                var quarterNode = new TreeNode
                                {
                                    Text = GetQuarterName(quarter),
                                    Tag = new NavTreeTag { NodeType = NavTreeNodeType.Quarter, Id = $"{year}/{quarter}" }
                                };

                                // Organizations are nested only when both ids are zero.
                                // BuildOrgsDepView then receives a concrete quarter and does not
                                // recurse into year views.
                                if (orgId == 0 && counteragentId == 0)
                                {
                                    var orgNodeS = BuildOrgsDepView(yearValue, quarter);
                                    quarterNode.Nodes.AddRange(orgNodeS);
                                }

                                yearNode.Nodes.Add(quarterNode);
                            }
                        }
                    }

                    years.Add(yearNode);
                }
            }

            // Descending label sort, which is newest first for four-digit years.
            years = years.OrderByDescending(o => o.Text).ToList();
            return years.ToArray();
        }
    }
}
