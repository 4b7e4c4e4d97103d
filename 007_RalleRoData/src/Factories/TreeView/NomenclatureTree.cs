/*
 * Turns a list of nomenclature rows into WinForms tree nodes grouped by year, organization and
 * department, and hangs the current user's folders under each nomenclature entry. The constructor
 * loads those folders once. Each public build method first sets PlaceView, and the private
 * builders read it to decide on document counts, colors, icons and whether folders are added.
 * BuildTreeNodes nests year, organization, department and entry, while BuildMainViewTreeNodes
 * nests organization, year, department and entry and adds an extra node per year. A row without
 * BeginDate counts as the current year everywhere, and a row without a department falls under
 * department id 0.
 */
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.FactObjFolder;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.ObjectFolders;
using QuasaNex.Domain.Items.Security;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Subject;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RalleRo.Data.Factories.TreeView
{
    /// <summary>
    /// Builds tree nodes for one set of nomenclature rows; an instance keeps the rows, the folders
    /// and the last display place between calls.
    /// </summary>
    public class NomenclatureTree
    {
        /// <summary>
        /// The rows may be null here; only BuildMainViewTreeNodes fills them in when they are.
        /// </summary>
        public NomenclatureTree(List<NomenclatureRow> nomenclatureList)
        {
            NomenclatureList = nomenclatureList;
            InitData();
        }

        /// <summary>
        /// Loads the current user's own object folders with scope OwnUserOnly, once per instance;
        /// BuildManyUserFolder and BuildDescUserFolder later match them by ObjectId and ParentId.
        /// </summary>
        private void InitData()
        {
            Folders = new ObjectFolderFactory().FetchObjectFolder(new int?[] { }, ObjectFolderScope.OwnUserOnly, SecContext.Obj.CurrentUser.UserId);
        }

        /// <summary>
        /// Display place of the last build call. BuildTreeNodes or BuildMainViewTreeNodes sets it
        /// before any node is made, and every private builder and BuildUserFolder reads it; before
        /// either has run it holds the enum's default value.
        /// </summary>
        private Place PlaceView;
        public List<NomenclatureRow> NomenclatureList { get; private set; }
        private List<ObjectFolderRow> Folders { get; set; }

        /// <summary>
        /// Builds year roots, newest first; under each come that year's organizations sorted by
        /// name, then departments, then the entries the user may create documents in. DockflowView,
        /// the default, adds counts, colors and icons, and RedirectionView leaves out folders.
        /// </summary>
        public TreeNode[] BuildTreeNodes(Place place = Place.DockflowView)
        {
            var nodes = new TreeNode[] { };
            PlaceView = place;
            // Year key is BeginDate's year, or the current year when BeginDate is null; two rows
            // in one past year plus one undated row give two year nodes, the current year first.
            var years = NomenclatureList.Select(s => s.BeginDate.HasValue ? s.BeginDate.Value.Year : DateTime.Now.Year).Distinct().OrderByDescending(o => o).ToArray();
            nodes = BuildYearNodes(years);
            foreach (var yearNode in nodes)
            {
                var yeartag = (NomenclatureTreeTag)yearNode.Tag;
                var lis = NomenclatureList.Where(w => (w.BeginDate.HasValue ? w.BeginDate.Value.Year : DateTime.Now.Year) == yeartag.Id).ToList();
                // Organizations are distinct by the pair of display name and subject id, so one
                // subject shown under two names yields two nodes with the same Id.
                var org = BuildOrgNodes(lis.Select(s => (s.DisplayOrgName, s.SubjectId)).Distinct().ToList());

                foreach (var orgNode in org)
                {
                    var orgTag = (NomenclatureTreeTag)orgNode.Tag;
                    // Department nodes for this organization and year; each then receives the
                    // entries that match all three ids.
                    var dep = BuildDepNodes(orgTag.Id.Value, yeartag.Id.Value);
                    foreach (var depNode in dep)
                    {
                        var deptag = (NomenclatureTreeTag)depNode.Tag;
                        depNode.Nodes.AddRange(BuildOrdinary(yeartag.Id.Value, orgTag.Id.Value, deptag.Id.Value));
                    }
                    orgNode.Nodes.AddRange(dep);
                }
                yearNode.Nodes.AddRange(org);
            }

            return nodes;
        }


        /// <summary>
        /// Builds organization roots instead, each holding only its own years newest first, then
        /// departments with their entries, then an Other node per year. It uses MainForm, so there
        /// are no counts, colors or icons, but folders are still attached.
        /// </summary>
        public TreeNode[] BuildMainViewTreeNodes()
        {
            // With no list given, fetches nomenclature from the factory and keeps it in
            // NomenclatureList for later calls.
            if (NomenclatureList == null)
            {
                NomenclatureList = new NomenclatureFactory().FetchNomenclatureList(new int[] { });
            }
            // An empty result yields a single message node whose Tag is null, not an organization
            // tree.
            if (NomenclatureList == null || NomenclatureList.Count == 0)
            {
                return new TreeNode[] { new TreeNode("Номенклатуру дел только предстоит заполнить") };
            }

            PlaceView = Place.MainForm;
            var orgNodes = BuildOrgNodes(NomenclatureList.Select(s => (s.DisplayOrgName, s.SubjectId)).Distinct().ToList());
            foreach (var org in orgNodes)
            {
                var orgTag = (NomenclatureTreeTag)org.Tag;

                // Years come only from this organization's rows, so each organization lists just
                // the years it has entries in.
                var distinctYears = NomenclatureList.Where(w => w.SubjectId == (int)(org.Tag as NomenclatureTreeTag).Id).Select(s => s.BeginDate.HasValue ? s.BeginDate.Value.Year : DateTime.Now.Year).Distinct().OrderByDescending(o => o).ToArray();
                var yearNodes = BuildYearNodes(distinctYears);

                foreach (var yearNode in yearNodes)
                {
                    var yearTag = (NomenclatureTreeTag)yearNode.Tag;
                    var depNodes = BuildDepNodes(orgTag.Id.Value, yearTag.Id.Value);

                    foreach (var depNode in depNodes)
                    {
                        var depTag = (NomenclatureTreeTag)depNode.Tag;
                        depNode.Nodes.AddRange(BuildOrdinary(yearTag.Id.Value, orgTag.Id.Value, depTag.Id.Value));
                        // Department nodes are added one at a time before the Other node below, so
                        // Other always ends each year's list.
                        yearNode.Nodes.Add(depNode);
                    }
                    // The Other node carries the organization id rather than a nomenclature id, is
                    // enabled only with the global AppendDocToNomenclature permission, and gets no
                    // children.
                    yearNode.Nodes.Add(new TreeNode("Прочие документы")
                    {
                        Tag = new NomenclatureTreeTag
                        {
                            Id = orgTag.Id,
                            TreeLevel = NomencTreeLevel.Other,
                            Year = yearTag.Year,
                            Enabled = SecContext.Obj.IsGrantForGlobal(GlobalPermissions.AppendDocToNomenclature)
                        }
                    });
                }

                org.Nodes.AddRange(yearNodes);
            }

            return orgNodes;
        }

        /// <summary>
        /// Gathers every Ordinary node anywhere under the given collection, then fetches the
        /// additional links for their ids, the general document types sorted by name, and the
        /// non-master subjects sorted by short name. Each descendant's Tag must be a non-null
        /// NomenclatureTreeTag for the level check to run.
        /// </summary>
        public void AdditiveNodes(TreeNodeCollection nodes)
        {
            var orgNodes = nodes.Descendants().Where(w => ((NomenclatureTreeTag)w.Tag).TreeLevel == NomencTreeLevel.Ordinary).ToList();
            var orgTags = orgNodes.Select(s => s.Tag as NomenclatureTreeTag).ToList();
            var addLinkList = new NomenclatureAddLinkFactory().FetchAddLincList(orgTags.Select(s => s.Id.Value).ToArray());

            var listGenDocType = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().OrderBy(o => o.Name).ToList();
            var listDepartments = new SubjectFactory().GetSubjectList(true).Where(w => !w.Master).OrderBy(o => o.ShortName).ToList();

            foreach (var orgNode in orgNodes)
            {
                var nmcTag = orgNode.Tag as NomenclatureTreeTag;
                var any = addLinkList.Any(a => a.NomenclatureId == nmcTag.Id);
            }
        }


        /// <summary>
        /// Entry nodes for one year, organization and department, ordered by IndexNmc. For example,
        /// rows with DepartamentId null, 0 and 5 give the first two for depId 0 and only the last
        /// for depId 5.
        /// </summary>
        private TreeNode[] BuildOrdinary(int year, int orgId, int depId = 0)
        {
            var retNodes = new List<TreeNode>();

            foreach (var row in NomenclatureList.Where(w => (w.BeginDate.HasValue ? w.BeginDate.Value.Year : DateTime.Now.Year) == year && w.SubjectId == orgId
                                        && ((depId == 0 && !w.DepartamentId.HasValue) || w.DepartamentId == depId)).OrderBy(o => o.IndexNmc))
            {
                // The document count suffix appears only in DockflowView, so index 01, name Orders
                // and 12 documents give "01 - Orders (12)".
                var displayCount = PlaceView == Place.DockflowView ? $" ({row.DocCount})" : string.Empty;
                // Entries without the CreateDoc permission for this row and organization are
                // skipped entirely, so every node built here carries Enabled true.
                var enabled = SecContext.Obj.IsGrantForNomenclature(NomenclaturePermissions.CreateDoc, row.Id, 0, orgId);
                if (!enabled) continue;

                var node = new TreeNode
                {
                    Text = row.IndexNmc + " - " + row.Name + displayCount,
                    Tag = new NomenclatureTreeTag
                    {
                        TreeLevel = NomencTreeLevel.Ordinary,
                        Id = row.Id,
                        Year = year,
                        Enabled = enabled,
                        NomencIdx = row.IndexNmc
                    }
                };

                if (PlaceView == Place.DockflowView)
                {
                    node.BackColor = enabled ? Color.GhostWhite : SystemColors.GradientInactiveCaption;
                    node.ImageIndex = 3;
                    node.SelectedImageIndex = 3;
                }

                // Folders under each entry are attached in every place except RedirectionView.
                if (PlaceView != Place.RedirectionView)
                {
                    node.Nodes.AddRange(BuildManyUserFolder(node));
                }

                retNodes.Add(node);
            }

            return retNodes.ToArray();
        }

        /// <summary>
        /// One node per given year, kept in the given order; Id and Year both hold the year number.
        /// </summary>
        private TreeNode[] BuildYearNodes(int[] years)
        {
            var retNodes = new List<TreeNode>();

            foreach (var year in years)
            {
                var node = new TreeNode
                {
                    Text = year.ToString(),
                    Tag = new NomenclatureTreeTag
                    {
                        TreeLevel = NomencTreeLevel.Year,
                        Id = year,
                        Year = year
                    }
                };

                if (PlaceView == Place.DockflowView)
                {
                    node.BackColor = Color.LightPink;
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                }

                retNodes.Add(node);
            }

            return retNodes.ToArray();
        }

        /// <summary>
        /// One node per name and subject id pair, sorted by name; the tag holds the subject id and
        /// leaves Year unset.
        /// </summary>
        private TreeNode[] BuildOrgNodes(List<(string, int)> orgList)
        {
            var retNodes = new List<TreeNode>();

            foreach (var item in orgList.OrderBy(o => o.Item1))
            {
                var node = new TreeNode
                {
                    Text = item.Item1,
                    Tag = new NomenclatureTreeTag
                    {
                        TreeLevel = NomencTreeLevel.Organization,
                        Id = item.Item2
                    }
                };

                if (PlaceView == Place.DockflowView)
                {
                    node.BackColor = Color.Aquamarine;
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }

                retNodes.Add(node);
            }

            return retNodes.ToArray();
        }

        /// <summary>
        /// Department nodes for one organization and year. A head department node with Id 0 comes
        /// first when any row of that pair has no department or department 0, followed by one node
        /// per distinct department name and id.
        /// </summary>
        private TreeNode[] BuildDepNodes(int? orgId, int year)
        {
            var retNodes = new List<TreeNode>();
            // Anonymous types compare by value, so Distinct removes only rows whose name and id
            // are both equal; the same id under two names gives two nodes.
            var distinctRow = NomenclatureList.Where(w => w.SubjectId == orgId && w.DepartamentId.HasValue &&
                                    (w.BeginDate.HasValue ? w.BeginDate.Value.Year : DateTime.Now.Year) == year)
                        .Select(s => new { s.DisplayDepartName, s.DepartamentId }).Distinct();

            if (NomenclatureList.Any(a => a.SubjectId == orgId && (a.BeginDate.HasValue ? a.BeginDate.Value.Year : DateTime.Now.Year) == year &&
                                    (!a.DepartamentId.HasValue || a.DepartamentId == 0)))
            {
                // The head department node gets no color or icon, even in DockflowView.
                retNodes.Add(new TreeNode
                {
                    Text = "Головное подразделение",
                    Tag = new NomenclatureTreeTag
                    {
                        TreeLevel = NomencTreeLevel.Department,
                        Id = 0,
                        Year = year,
                    }
                });
            }

            foreach (var row in distinctRow)
            {
                var node = new TreeNode
                {
                    Text = row.DisplayDepartName,
                    Tag = new NomenclatureTreeTag
                    {
                        TreeLevel = NomencTreeLevel.Department,
                        Id = row.DepartamentId,
                        Year = year,
                    }
                };

                if (PlaceView == Place.DockflowView)
                {
                    node.BackColor = Color.Aquamarine;
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                }

                retNodes.Add(node);
            }
            return retNodes.ToArray();
        }

        /// <summary>
        /// Top-level folders of one entry are root folders whose ObjectId equals the entry's id and
        /// whose Special is None, each with its subfolders nested below. Any node that is not
        /// Ordinary yields null.
        /// </summary>
        private TreeNode[] BuildManyUserFolder(TreeNode ordinary)
        {
            if (!(ordinary.Tag is NomenclatureTreeTag tag && tag.TreeLevel == NomencTreeLevel.Ordinary)) return null;

            IEnumerable<ObjectFolderRow> we = Folders.Where(w => w.ObjectId == tag.Id);
            var retNodes = new List<TreeNode>();
            // Folders that have a parent are skipped here and are reached through
            // BuildDescUserFolder from their root.
            foreach (var o in we.Where(w => !w.ParentId.HasValue))
            {
                if (o.Special == SpecialProps.None)
                {
                    var node = new TreeNode(o.Name)
                    {
                        Tag = new NomenclatureTreeFolderTag
                        {
                            TreeLevel = NomencTreeLevel.UserFolder,
                            Id = o.Id,
                            Year = tag.Year,
                            Special = o.Special,
                            DocCount = o.ListObjectDocs.Count
                        }
                    };

                    // Appends the folder's document count once; the chained assignment stores the
                    // same value in Text.
                    if (PlaceView == Place.DockflowView) node.Text = node.Text += $" ({o.ListObjectDocs.Count})";

                    node.Nodes.AddRange(BuildDescUserFolder(o.Id));
                    retNodes.Add(node);
                }
            }

            return retNodes.ToArray();
        }

        /// <summary>
        /// Recursively builds the subfolders of the given folder id, depth first, from all loaded
        /// folders. Each subfolder takes Year from its own row, unlike roots, which take the
        /// entry's year, and recursion ends when no folder names this id as its parent.
        /// </summary>
        private TreeNode[] BuildDescUserFolder(int id)
        {
            var retNodes = new List<TreeNode>();

            foreach (var folder in Folders.Where(w => w.ParentId == id))
            {
                var node = new TreeNode(folder.Name) { Tag = new NomenclatureTreeFolderTag { TreeLevel = NomencTreeLevel.UserFolder, Id = folder.Id, Year = folder.Year, Special = folder.Special, DocCount = folder.ListObjectDocs.Count } };
                if (PlaceView == Place.DockflowView) node.Text = node.Text += $" ({folder.ListObjectDocs.Count})";
                node.Nodes.AddRange(BuildDescUserFolder(folder.Id));

                retNodes.Add(node);
            }

            return retNodes.ToArray();
        }

        /// <summary>
        /// Returns one enabled folder node for the given row and year in a one-element array,
        /// styled like an entry in DockflowView. It reads PlaceView from the last build call and
        /// adds no subfolders.
        /// </summary>
        public TreeNode[] BuildUserFolder(ObjectFolderRow row, int year)
        {
            var retNodes = new List<TreeNode>();

            var node = new TreeNode
            {
                Text = row.Name,
                Tag = new NomenclatureTreeTag
                {
                    TreeLevel = NomencTreeLevel.UserFolder,
                    Id = row.Id,
                    Year = year,
                    Enabled = true,
                    DocCount = row.ListObjectDocs.Count
                }
            };
            if (PlaceView == Place.DockflowView)
            {
                node.BackColor = Color.GhostWhite;
                node.ImageIndex = 3;
                node.SelectedImageIndex = 3;
                node.Text = node.Text += $" ({row.ListObjectDocs.Count})";
            }
            retNodes.Add(node);

            return retNodes.ToArray();
        }

        /// <summary>
        /// Walks up to the nearest ancestor whose tag has the given level and returns null when
        /// node has no parent. In a BuildMainViewTreeNodes tree, asking for Year from an entry
        /// returns the year node two steps up, and a level missing from the path returns the
        /// organization root.
        /// </summary>
        public static TreeNode GetParentNode(TreeNode node, NomencTreeLevel level)
        {
            var parent = node;
            do
            {
                parent = parent.Parent;
                if (parent == null) return null;
                // Checked before the level test, so a top node is returned even when its tag's
                // level differs.
                if (parent.Parent == null) break;
            } while (!(parent.Tag is NomenclatureTreeTag tag && tag.TreeLevel == level));

            return parent;
        }
    }
}
