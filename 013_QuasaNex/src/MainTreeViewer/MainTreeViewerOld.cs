/*
 * Builds arrays of WinForms TreeNode objects for a navigation tree: years with quarters,
 * organizations, counteragents, a single last-loaded root, and an organization, counteragent,
 * year, month and document hierarchy. The static builders get their data from TreeViewFactory and
 * tag each node with a NavTreeTag holding a node type and a string id. The instance builders work
 * from a DocReview list and the factory's DocumentServiceInfo, and tag nodes with raw values such
 * as ints and strings. Several builders add one placeholder child so the node shows as expandable
 * before its real children exist. No state is kept between calls, and each call returns a new
 * array.
 */
using RalleRo.Data;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Forms.NavTree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.MainTreeViewer
{
    public class MainTreeViewerOld
    {
        /// <summary>
        /// Returns one root per year string from the factory that parses as an int; a year string
        /// that does not parse gets no node at all. Each root holds only the quarters for which
        /// ExistsDocuments reports documents.
        /// </summary>
        public static TreeNode[] BuildYearView(int orgId, int counteragentId)
        {
            var result = new List<TreeNode>();
            foreach (var year in TreeViewFactory.GetYears(orgId, counteragentId))
            {
                if (int.TryParse(year, out int iYear))
                {
                    var root = new TreeNode
                    {
                        Text = year,
                        Tag = new NavTreeTag
                        {
                            NodeType = NavTreeNodeType.Year,
                            Id = year,
                        }
                    };

                    if (!string.IsNullOrWhiteSpace(year))
                    {
                        // Quarters run 1 to 4, which is exactly the range GetQuarterName accepts,
                        // so its exception is never hit from here.
                        for (var q = 1; q <= 4; q++)
                        {
                            if (TreeViewFactory.ExistsDocuments(orgId, counteragentId, iYear, q))
                            {
                                var node = new TreeNode
                                {
                                    Text = GetQuarterName(q),
                                    Tag = new NavTreeTag
                                    {
                                        NodeType = NavTreeNodeType.Quarter,
                                        Id = $"{year}/{q}"
                                    }
                                };

                                // The placeholder child is added only when neither an organization
                                // nor a counteragent filter is given, that is, when both ids are
                                // zero.
                                if (orgId == 0 && counteragentId == 0)
                                {
                                    node.Nodes.Add(new TreeNode
                                    {
                                        Text = "Загрузка данных ...",
                                        Tag = new NavTreeTag
                                        {
                                            NodeType = NavTreeNodeType.None,
                                            Id = string.Empty,
                                        }
                                    });
                                }

                                root.Nodes.Add(node);
                            }
                        }
                    }

                    result.Add(root);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Maps 1 to 4 to a Roman-numeral quarter label and throws ArgumentException for any other
        /// value.
        /// </summary>
        private static string GetQuarterName(int quart)
        {
            switch (quart)
            {
                case 1:
                    return "I квартал";
                case 2:
                    return "II квартал";
                case 3:
                    return "III квартал";
                case 4:
                    return "IV квартал";
            }

            throw new ArgumentException($"Неверный номер квартала: {quart}.");
        }

        /// <summary>
        /// The first node always reports the total stored document count and is tagged with the
        /// string "TopLevel". After it comes one root per organization name, with one child per
        /// counteragent name under each.
        /// </summary>
        public TreeNode[] BuildOrgsView(List<DocReview> subjectData)
        {
            DocumentServiceInfo docBasedInfo = new TreeViewFactory().GetDocBasedInfo();
            List<TreeNode> result = new List<TreeNode>();
            result.Add(new TreeNode
            {
                Text = "Всего хранится документов: " + docBasedInfo.DocCount,
                Tag = "TopLevel"
            });

            foreach (var byOrg in subjectData.GroupBy(g => g.OrgName))
            {
                var root = new TreeNode
                {
                    Text = byOrg.First().OrgName,
                    Tag = byOrg.First().OrgId,
                };
                foreach (var counter in byOrg.GroupBy(g => g.CounterName))
                {
                    var secondNode = new TreeNode
                    {
                        Text = counter.First().CounterName ?? "Контрагент не определен",
                        Tag = counter.First().CounterId
                    };
                    // The earliest known document date in the group sets the oldest year node.
                    // Dates that resolve to DateTime.MinValue are skipped; if none remain, the
                    // current year is used.
                    DateTime minDate = counter.Select(s => GetDate(s.DocDate.ToString(), s.Last.HasValue ? s.Last.Value.ToString("dd.MM.yyyy") : null)).Where(d => d != DateTime.MinValue).DefaultIfEmpty(DateTime.Today).Min();

                    // Years run from the current year down to the oldest one. With today in 2024
                    // and minDate of 10 May 2021, this yields 2024, 2023, 2022 and 2021. Every
                    // year gets all 12 month nodes, even months with no documents.
                    for (int year = DateTime.Today.Year; year >= minDate.Year; year--)
                    {
                        var yearNode = new TreeNode
                        {
                            Text = year.ToString(),
                            Tag = year
                        };
                        for (int month = 1; month <= 12; month++)
                        {
                            DateTime monthDate = new DateTime(year, month, 1);

                            var monthNode = new TreeNode
                            {
                                Text = monthDate.ToString("MMMM"),
                                Tag = year + "/" + month
                            };
                            // Scans the whole subjectData list, not just the group, and keeps
                            // records whose resolved date falls in the half-open range from the
                            // first of the month up to the first of the next month. The record
                            // must also have the CounterId and OrgId of the group's first record.
                            var docs = subjectData.Where(w => GetDate(w.DocDate.ToString(), w.Last.HasValue ? w.Last.Value.ToString("dd.MM.yyyy") : null) >= monthDate
                                                           && GetDate(w.DocDate.ToString(), w.Last.HasValue ? w.Last.Value.ToString("dd.MM.yyyy") : null) < monthDate.AddMonths(1)
                                                           && w.CounterId == counter.First().CounterId
                                                           && w.OrgId == counter.First().OrgId).Select(s => s);
                            foreach (var doc in docs)
                            {
                                monthNode.Nodes.Add(new TreeNode
                                {
                                    Text = doc.DocName,
                                    Tag = doc.DocId
                                });
                            }
                            yearNode.Nodes.Add(monthNode);
                        }
                        secondNode.Nodes.Add(yearNode);
                    }
                    root.Nodes.Add(secondNode);
                }
                result.Add(root);
            }

            return result.ToArray();

        }

        /// <summary>
        /// Uses dateOne when it parses. When dateOne is null, empty or not a date it falls back to
        /// dateTwo, and if that also fails to parse it returns DateTime.MinValue.
        /// </summary>
        private DateTime GetDate(string dateOne, string dateTwo)
        {
            // DateTime.TryParse uses the current culture, so whether the dd.MM.yyyy fallback
            // string from the callers parses depends on that culture. A null dateTwo never parses
            // and ends in MinValue.
            DateTime result;
            if (!string.IsNullOrEmpty(dateOne))
            {
                if (!DateTime.TryParse(dateOne, out result))
                {
                    if (!DateTime.TryParse(dateTwo, out result))
                    {
                        result = DateTime.MinValue;
                    }
                }
            }
            else
            {
                if (!DateTime.TryParse(dateTwo, out result))
                {
                    result = DateTime.MinValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the same summary node as BuildOrgsView, followed by one flat node per subject
        /// from the service info. Each subject node shows its ShortName, is tagged with its Id and
        /// has no children.
        /// </summary>
        internal TreeNode[] BuildDocumentBandView(List<DocReview> docReviewData)
        {
            DocumentServiceInfo docBasedInfo = new TreeViewFactory().GetDocBasedInfo();
            List<TreeNode> result = new List<TreeNode>
            {
                new TreeNode
                {
                    Text = "Всего хранится документов: " + docBasedInfo.DocCount,
                    Tag = "TopLevel"
                }
            };

            foreach(var subject in docBasedInfo.Subjects)
            {
                var root = new TreeNode
                {
                    Text = subject.ShortName,
                    Tag = subject.Id,
                };
                result.Add(root);
            }
            return result.ToArray();
        }

        /// <summary>
        /// One Organization node per subject that the factory returns for the year and quarter. The
        /// id is stored as a string, and the node always gets a placeholder child.
        /// </summary>
        public static TreeNode[] BuildOrgsView(int year, int quarter)
        {
            var result = new List<TreeNode>();
            foreach (var subject in TreeViewFactory.GetOrgs(year, quarter))
            {
                var node = new TreeNode
                {
                    Text = subject.Short_Name.TrimOrgPrefix(),
                    Tag = new NavTreeTag
                    {
                        NodeType = NavTreeNodeType.Organization,
                        Id = subject.Id.ToString()
                    }
                };

                node.Nodes.Add(new TreeNode
                {
                    Text = "Загрузка данных ...",
                    Tag = new NavTreeTag()
                    {
                        NodeType = NavTreeNodeType.None,
                        Id = string.Empty
                    }
                });
                result.Add(node);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Always returns exactly one root, typed LastLoaded with an empty id and no children.
        /// </summary>
        public static TreeNode[] BuildLastLoadView()
        {
            var result = new List<TreeNode>();
            var root = new TreeNode
            {
                Text = "Последние загруженные документы",
                Tag = new NavTreeTag
                {
                    NodeType = NavTreeNodeType.LastLoaded,
                    Id = string.Empty
                }
            };
            result.Add(root);
            return result.ToArray();
        }

        /// <summary>
        /// Null entries in the factory list are skipped. A node gets the placeholder child only
        /// when year and quarter are both zero, so filtered calls return leaf nodes.
        /// </summary>
        public static TreeNode[] BuildCounterAgentsView(int year, int quarter, int orgId)
        {
            var result = new List<TreeNode>();
            var list = TreeViewFactory.GetCounteragents(year, quarter, orgId);
            foreach (var subject in list)
            {
                if (subject != null)
                {
                    var node = new TreeNode
                    {
                        Text = subject.Short_Name.TrimOrgPrefix(),
                        Tag = new NavTreeTag
                        {
                            NodeType = NavTreeNodeType.CounterAgent,
                            Id = subject.Id.ToString()
                        }
                    };

                    if (year == 0 && quarter == 0)
                    {
                        node.Nodes.Add(new TreeNode
                        {
                            Text = "Загрузка данных ...",
                            Tag = new NavTreeTag
                            {
                                NodeType = NavTreeNodeType.None,
                                Id = string.Empty
                            }
                        });
                    }

                    result.Add(node);
                }
            }

            return result.ToArray();
        }
    }
}
