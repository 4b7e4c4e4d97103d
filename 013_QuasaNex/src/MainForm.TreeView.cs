/*
 * Keeps the main navigation tree, the document band and the status bar in step. TreeViewModeChange
 * rebuilds the tree for the current treeViewMode and then reselects the node matching the
 * NavTreeContext taken before the rebuild. OpenDocumentBand swaps the band in panelDocumentBand
 * for a new one built for a context. RefreshStatusBar and ConcatenateScopeInfo describe the
 * selected node's place in the tree. The menu and button handlers open modal dialogs, and some of
 * them call TreeViewModeChange afterwards so the tree shows any new data. The handlers share
 * treeViewMode, TreeDepartmentView, TreePackageView and SelectedDocumentId with the tree-building
 * code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using QuasaNex.Core.Classes;
using QuasaNex.Forms;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.UserControls;
using QuasaNex.MainTreeViewer;
using QuasaNex.SearchForm;
using QuasaNex.NsiForms;
using RalleRo.Data.Factories.Nsi;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using System.Linq.Expressions;
using NLog;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Interface;
using Autofac;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Services.AppReport;

namespace QuasaNex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Rebuilds the whole tree from scratch. It returns at once while CanUpdateDocBand is
        /// false, so callers can rely on it being a no-op in that state.
        /// </summary>
        private void TreeViewModeChange()
        {
            if (!CanUpdateDocBand)
            {
                return;
            }

            // The previous cursor is saved here and put back as the last step.
            Cursor curCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // вычисляем контекст навигации по дереву
            NavTreeContext oldCtx = treeViewMain.Nodes.Count > 0 ? CreateNavTreeContext(treeViewMain.SelectedNode) : null;

            // очищаем строку поиска и обнуляем  настройки окна поиска
            ClearTreeSearch();

            // Clearing comes after the context is captured, because CreateNavTreeContext reads the
            // old SelectedNode and its ancestors, which this call removes.
            treeViewMain.Nodes.Clear();

            //Перестраиваем кэш, так как могли поменяться сущности
            Autofac.ResolutionExtensions.Resolve<IDbCacheService>(ServiceLocator.Container).ClearDiadocPacketCache();

            List<TreeNode> treeMainNodes = new List<TreeNode>();
            switch (treeViewMode)
            {
                case MainTreeViewer.TreeViewMode.YearView:

                    // Every document-based view (year, organisation, last loaded,
                    // organisation-year) is built only with the organisation-level See
                    // grant. Without it, those modes show an empty tree, apart from the optional
                    // portfolio node.
                    if (SecContext.Obj.IsGrantForOrg(OrgPermissions.See))
                    {
                        // TreeDepartmentView selects the department-based builder. TreePackageView
                        // is passed only to the non-department builder, so the package flag has no
                        // effect in department view.
                        if (TreeDepartmentView)
                        {
                            TreeNode[] mainNodesTemp = new MainTreeViewerNext(true).BuildYearDepView(0, 0, null);
                            treeViewMain.Nodes.AddRange(mainNodesTemp);
                        }
                        else
                        {
                            TreeNode[] mainNodesTemp = new MainTreeViewerNext(false, TreePackageView).BuildYearViewMain(0, 0);
                            treeViewMain.Nodes.AddRange(mainNodesTemp);
                        }
                    }

                    break;
                case MainTreeViewer.TreeViewMode.OrganizationView:

                    if (SecContext.Obj.IsGrantForOrg(OrgPermissions.See))
                    {
                        if (TreeDepartmentView)
                        {
                            TreeNode[] mainNodesTemp = new MainTreeViewerNext(true).BuildOrgsDepView(0, 0);
                            treeViewMain.Nodes.AddRange(mainNodesTemp);
                        }
                        else
                        {
                            TreeNode[] mainNodesTemp = new MainTreeViewerNext(false, TreePackageView).BuildOrgsViewMain(0, 0);
                            treeViewMain.Nodes.AddRange(mainNodesTemp);
                        }
                    }

                    break;
                case MainTreeViewer.TreeViewMode.LastLoaded:

                    if (SecContext.Obj.IsGrantForOrg(OrgPermissions.See))
                    {
                        // This mode ignores both the department and the package flags.
                        TreeNode[] mainNodesTemp = new MainTreeViewerNext().BuildLastLoadView();
                        treeViewMain.Nodes.AddRange(mainNodesTemp);
                    }

                    break;
                case MainTreeViewer.TreeViewMode.OrganizationYearView:

                    if (SecContext.Obj.IsGrantForOrg(OrgPermissions.See))
                    {

                        if (TreeDepartmentView)
                        {
                            TreeNode[] mainNodesTemp = new MainTreeViewerNext(true).BuildOrgsDepYearView(0, 0);
                            treeViewMain.Nodes.AddRange(mainNodesTemp);
                        }
                        else
                        {
                            TreeNode[] mainNodesTemp = new MainTreeViewerNext(false, TreePackageView).BuildOrgsYearViewMain(0, 0);
                            treeViewMain.Nodes.AddRange(mainNodesTemp);
                        }

                    }

                    break;
                case MainTreeViewer.TreeViewMode.NomenclatureView:


                    // The nomenclature and Bank of Russia trees are built without the
                    // See check that the other modes use.
                    NomenclatureTree  nt = new NomenclatureTree(null);
                     
                    treeViewMain.Nodes.AddRange(nt.BuildMainViewTreeNodes());
                    
                    break;
                case MainTreeViewer.TreeViewMode.BankOfRussiaCorrespondence:
                    // One root node per subject, so this mode has a flat list and no year or
                    // quarter levels.
                    var nodes = getCabinetCbNodes();
                    treeViewMain.Nodes.AddRange(nodes);
                    break;

                default:
                    // Reached only for a mode value not handled above. By then the tree has
                    // already been cleared, so it stays empty.
                    throw new ArgumentOutOfRangeException();
            }

            // The portfolio node is added after the mode's nodes, so it is always the last root.
            // In Bank of Russia mode it is not added, whatever the setting says.
            if (treeViewMode != TreeViewMode.BankOfRussiaCorrespondence && LocalSettings.Instance.ViewPortfolioNode)
            {
                treeViewMain.Nodes.Add(new MainTreeViewPortfolio().BuildPortfolioNode());
            }

            // на новом дереве нужно вернуться на шаг назад
            if (treeViewMain.Nodes.Count > 0 && oldCtx != null)
            {
                // Every node of the new tree is checked, and the search stops at the first one
                // that passes a test. If nothing matches, curNode stays null.
                var nodesToProcess = treeViewMain.Nodes.Descendants();
                TreeNode curNode = null;
                foreach (TreeNode t in nodesToProcess)
                {

                    // The context is built the same way as oldCtx, so the two can be compared
                    // field by field.
                    NavTreeContext treeContext = CreateNavTreeContext(t);

                    //полное совпадение контекста навигации по дереву
                    if (oldCtx.CurrentMode != TreeViewMode.NomenclatureView)
                    {
                        if (treeContext.Equals(oldCtx))
                        {
                            curNode = t;
                            break;
                        }
                    }
                    //совпадение контекста по древу, если режим отображения пакетов
                    if (oldCtx.CurrNodeType == NavTreeNodeType.Packet
                        && !TreeDepartmentView)
                    {
                        // A packet context only falls back to its counteragent node when year,
                        // quarter, organisation and counteragent all match. Whichever test
                        // succeeds first in walk order ends the search. For a packet context, the
                        // continue skips the nomenclature test below.
                        if (treeContext.CurrNodeType == NavTreeNodeType.CounterAgent &&
                            treeContext.Year == oldCtx.Year &&
                            treeContext.Quarter == oldCtx.Quarter &&
                            treeContext.OrgId == oldCtx.OrgId &&
                            treeContext.CounteragentId == oldCtx.CounteragentId)
                        {
                            curNode = t;
                            break;
                        }

                        continue;
                    }
                    //полное совпадение контекста навигации но у код номенклатуры
                    if (oldCtx.CurrentMode == TreeViewMode.NomenclatureView)
                    {
                        // For nomenclature nodes, Equals is not used. Year, node id, node type and
                        // tree level are enough to find the same entry again.
                        if (treeContext.Year == oldCtx.Year &&
                            treeContext.CurrNodeId == oldCtx.CurrNodeId &&
                            treeContext.CurrNodeType == oldCtx.CurrNodeType &&
                            treeContext.NomenclatureTreeLevel == oldCtx.NomenclatureTreeLevel)
                        {
                            curNode = t;
                            break;
                        }
                    }
                }

                // When no node matches, the first root node is selected. The search index and the
                // pinned search text are reset, so a later search starts from the top of the new
                // tree.
                treeViewMain.SelectedNode = curNode ?? treeViewMain.Nodes[0];
                foundIdx = 0;
                NailedSearchFor = string.Empty;
            }
            else
            {
                // Reached when the new tree is empty or there was no old tree to capture a context
                // from. No selection is set, so the status bar is refreshed directly and its
                // labels are hidden when nothing is selected.
                RefreshStatusBar();
            }

            Cursor.Current = curCursor;
        }

        /// <summary>
        /// Builds one root node per entry in the subject dictionary. The value is the node text,
        /// and the tag carries the key narrowed to int as SubjectId. CreateBankRossiiTreeContext
        /// reads that tag back.
        /// </summary>
        private TreeNode[] getCabinetCbNodes()
        {
            Dictionary<long, string> dictSubjects = DBWriter.getDictSubjects();
            return dictSubjects.Select(s => new TreeNode(s.Value)
            {
                Tag =  new BankRossiiTreeTag() { SubjectId = (int)s.Key},
                
            }).ToArray();
        }

        /// <summary>
        /// Replaces the document list in panelDocumentBand with a new band for the given context. The
        /// context type chooses the band class: Bank of Russia contexts get DocumentBandBR.
        /// </summary>
        private void OpenDocumentBand<TreeContext>(TreeContext treeCtx, BandViewFilter bandFilter)
        {

            // Any exception during the swap is caught below and shown as a message, so a failed
            // load never escapes to the caller.
            try
            {
                // DocumentBandBR can be stored in a DocumentBand variable, so this lookup finds
                // the current band whichever class it is.
                var oldBand = panelDocumentBand.Controls.OfType<DocumentBand>().FirstOrDefault();
                // The id of the document open in the old band, so the new band can reopen on the
                // same document.
                long? DocId = oldBand?.CurrentDoc?.DocId;

                // Column layout is saved while the old band still exists, before it is cleared and
                // disposed further down.
                oldBand?.SaveColumnSetting(); // сохраняем отображение столбцов в таблице
                //Если перешли из меню в форму просмотра документов, то выделить тот, по которому был клик
                if (SelectedDocumentId != 0)
                {
                    // A nonzero SelectedDocumentId takes priority over the old band's document.
                    // The upload handler sets it to the last loaded scan, so after an upload that
                    // document is selected. It is not reset here.
                    DocId = SelectedDocumentId;
                }

                DocumentBand bandTmp = null;

                // With no document to return to, DocumentId is 0. RefreshReason.None marks this as
                // a plain open rather than a refresh.
                var SavedPosition = new SavedPosition
                {
                    DocumentId = DocId ?? 0,
                    Reason = RefreshReason.None
                };

                // Both band classes get the same route index from comboBoxRoute and the same
                // IntroWorkedOut value. Only the context type decides between them.
                bandTmp = !(treeCtx is BankRossiiTreeContext)
                    ? new DocumentBand(string.Empty, comboBoxRoute.SelectedIndex, bandFilter, SavedPosition) { IntroWorkedOut = this.IntroWorkedOut }
                    : new DocumentBandBR(string.Empty, comboBoxRoute.SelectedIndex, bandFilter, SavedPosition)
                        { IntroWorkedOut = this.IntroWorkedOut };
                
                var tempLoadBand = bandTmp;

                // The new band is activated before anything is removed from the panel. If
                // activation throws, the old band stays where it is and only the error message
                // appears.
                bandTmp.Activate(treeCtx);

                //Закрытие всех личных документов
                var personalDocumentBands = panelDocumentBand.GetAllControls<UserControl>().ToList();

                // Removes every UserControl the helper finds in the panel, including personal
                // document views, so only the new band is left once it is added.
                personalDocumentBands.ForEach((UserControl fe) => panelDocumentBand.Controls.Remove(fe));

                // The old band loses its data and is disposed after the removal pass, so it is
                // never left in the panel in a disposed state.
                if (oldBand != null)
                {
                    oldBand.ClearData();
                    oldBand.Dispose();
                }

                panelDocumentBand.Controls.Add(tempLoadBand);

                // Fill docking and BringToFront make the new band take the whole panel above any
                // other control still in it.
                tempLoadBand.Dock = DockStyle.Fill;
                tempLoadBand.BringToFront();
            }
            catch (Exception ex)
            {
                _logger.Error<Exception>(ex);
                MessageBox.Show("Не удалось получить список документов. Обновите иерархию документов.", "Список документов",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces all children of parent with nodes. BeginUpdate and EndUpdate around the
        /// replacement stop the tree from repainting between the clear and the add.
        /// </summary>
        private void InsertSubTree(TreeNode parent, TreeNode[] nodes)
        {
            treeViewMain.BeginUpdate();
            parent.Nodes.Clear();
            parent.Nodes.AddRange(nodes);
            treeViewMain.EndUpdate();
        }

        /// <summary>
        /// Создание контекста навигации для узла переписки с Банком России
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private BankRossiiTreeContext CreateBankRossiiTreeContext(TreeNode node)
        {
            // The tag must be a BankRossiiTreeTag. For any other tag the as-cast gives null and
            // reading SubjectId throws NullReferenceException.
            NavTreeContext ctx = new BankRossiiTreeContext()
            {
                SubjectId = (node.Tag as BankRossiiTreeTag).SubjectId
            };

            return (BankRossiiTreeContext)ctx;
        }

        /// <summary>
        /// Turns a node into a comparable navigation context. A node with a NavTreeTag gives the
        /// current mode, its id and type, and the ids of its parent year, quarter, organisation and
        /// counteragent. A node with a NomenclatureTreeTag gives nomenclature data. A null node or
        /// any other tag gives a context with only IsDepartmentView set.
        /// </summary>
        private NavTreeContext CreateNavTreeContext(TreeNode node)
        {

            NavTreeContext ctx = new NavTreeContext() { IsDepartmentView = TreeDepartmentView };
            //контекст для навигации отчетов
            NavTreeTag t = node?.Tag as NavTreeTag;
            //контекст для навигации по коду-предмета
            if (t != null)
            {
                ctx.CurrentMode = treeViewMode;
                ctx.CurrNodeId = t == null ? string.Empty : t.Id;
                ctx.CurrNodeType = t?.NodeType ?? NavTreeNodeType.None;
                // PacketId is filled only for packet nodes. For every other node type it keeps its
                // default.
                if (ctx.CurrNodeType == NavTreeNodeType.Packet)
                {
                    ctx.PacketId = t == null ? string.Empty : t.Id;
                }
                if (t != null)
                {
                    // These values come from the node's ancestors, so two nodes in the same branch
                    // share them and differ only in id and type.
                    ctx.OrgId = node.GetParentOrg();
                    ctx.CounteragentId = node.GetParentCounteragent();
                    // Outside department view DepartmentId stays null. Contexts from
                    // non-department trees therefore never differ by department.
                    ctx.DepartmentId = TreeDepartmentView ? node.GetParentDepartament() : null;
                    ctx.Year = node.GetParentYear();
                    ctx.Quarter = node.GetParentQuarter();
                }
            }

            else
            {
                NomenclatureTreeTag ntt = node?.Tag as NomenclatureTreeTag;
                if (ntt != null)
                {
                    // The mode is set from the tag, not from treeViewMode, so a nomenclature node
                    // gets NomenclatureView in any mode. Year is stored as text to match the
                    // string Year of the other branch.
                    ctx.CurrentMode = TreeViewMode.NomenclatureView;
                    ctx.NomenclatureTreeLevel = ntt.TreeLevel;
                    ctx.CurrNodeId = ntt == null ? string.Empty : ntt.Id.ToString();
                    ctx.Year = ntt.Year.ToString();
                }
            }

            return ctx;
        }

        /// <summary>
        /// Fills four status labels from the selected node's ancestors. Their order depends on the
        /// mode: year first in YearView, organisation first in the organisation-based views. An
        /// empty part hides its label. With no selection all four are hidden.
        /// </summary>
        private void RefreshStatusBar()
        {
            tssLabel1.Visible = true;
            tssLabel2.Visible = true;
            tssLabel3.Visible = true;
            tssLabel4.Visible = true;

            tssLabel1.Text = String.Empty;
            tssLabel2.Text = String.Empty;
            tssLabel3.Text = String.Empty;
            tssLabel4.Text = String.Empty;

            TreeNode t = treeViewMain.SelectedNode;
            if (t == null)
            {
                tssLabel1.Visible = tssLabel2.Visible = tssLabel3.Visible = tssLabel4.Visible = false;
                return;
            }
            // Each value is the Text of the nearest ancestor of that kind, or an empty string when
            // the node has none. For example, a node under a year node "2023" shows "2023 год" in
            // YearView.
            string year = t.GetParentYearNode()?.Text ?? "";
            string quarter = t.GetParentQuarterNode()?.Text ?? "";
            string org = t.GetParentOrgNode()?.Text ?? "";
            string cnt = t.GetParentCounteragentNode()?.Text ?? "";
            // BankOfRussiaCorrespondence has no case here, so in that mode all four labels stay
            // visible with empty text.
            switch (treeViewMode)
            {
                case MainTreeViewer.TreeViewMode.YearView:
                    tssLabel1.Text = string.IsNullOrWhiteSpace(year) ? string.Empty : year + " год";
                    tssLabel2.Text = string.IsNullOrWhiteSpace(quarter) ? string.Empty : quarter;
                    tssLabel3.Text = string.IsNullOrWhiteSpace(org) ? string.Empty : "Моя организация: " + org;
                    tssLabel4.Text = string.IsNullOrWhiteSpace(cnt) ? string.Empty : "Контрагент: " + cnt;
                    tssLabel1.Visible = !string.IsNullOrWhiteSpace(year);
                    tssLabel2.Visible = !string.IsNullOrWhiteSpace(quarter);
                    tssLabel3.Visible = !string.IsNullOrWhiteSpace(org);
                    tssLabel4.Visible = !string.IsNullOrWhiteSpace(cnt);
                    break;
                case MainTreeViewer.TreeViewMode.OrganizationView:
                    tssLabel1.Text = string.IsNullOrWhiteSpace(org) ? string.Empty : "Моя организация: " + org;
                    tssLabel2.Text = string.IsNullOrWhiteSpace(cnt) ? string.Empty : "Контрагент: " + cnt;
                    tssLabel3.Text = string.IsNullOrWhiteSpace(year) ? string.Empty : year + " год";
                    tssLabel4.Text = string.IsNullOrWhiteSpace(quarter) ? string.Empty : quarter;
                    tssLabel1.Visible = !string.IsNullOrWhiteSpace(org);
                    tssLabel2.Visible = !string.IsNullOrWhiteSpace(cnt);
                    tssLabel3.Visible = !string.IsNullOrWhiteSpace(year);
                    tssLabel4.Visible = !string.IsNullOrWhiteSpace(quarter);
                    break;
                // The labels of this mode are fixed. Only the first is shown, whatever the
                // selected node is.
                case MainTreeViewer.TreeViewMode.LastLoaded:
                    tssLabel1.Text = "Последние загруженные документы";
                    tssLabel2.Visible = false;
                    tssLabel3.Visible = false;
                    tssLabel4.Visible = false;
                    break;
                case MainTreeViewer.TreeViewMode.OrganizationYearView:
                    tssLabel1.Text = string.IsNullOrWhiteSpace(org) ? string.Empty : "Моя организация: " + org;
                    tssLabel2.Text = string.IsNullOrWhiteSpace(year) ? string.Empty : year + " год";
                    tssLabel3.Text = string.IsNullOrWhiteSpace(quarter) ? string.Empty : quarter;
                    tssLabel4.Text = string.IsNullOrWhiteSpace(cnt) ? string.Empty : "Контрагент: " + cnt;
                    tssLabel1.Visible = !string.IsNullOrWhiteSpace(org);
                    tssLabel2.Visible = !string.IsNullOrWhiteSpace(year);
                    tssLabel3.Visible = !string.IsNullOrWhiteSpace(quarter);
                    tssLabel4.Visible = !string.IsNullOrWhiteSpace(cnt);
                    break;
                // Uses the same layout as OrganizationYearView: organisation, year, quarter, then
                // counteragent.
                case MainTreeViewer.TreeViewMode.NomenclatureView:
                    tssLabel1.Text = string.IsNullOrWhiteSpace(org) ? string.Empty : "Моя организация: " + org;
                    tssLabel2.Text = string.IsNullOrWhiteSpace(year) ? string.Empty : year + " год";
                    tssLabel3.Text = string.IsNullOrWhiteSpace(quarter) ? string.Empty : quarter;
                    tssLabel4.Text = string.IsNullOrWhiteSpace(cnt) ? string.Empty : "Контрагент: " + cnt;
                    tssLabel1.Visible = !string.IsNullOrWhiteSpace(org);
                    tssLabel2.Visible = !string.IsNullOrWhiteSpace(year);
                    tssLabel3.Visible = !string.IsNullOrWhiteSpace(quarter);
                    tssLabel4.Visible = !string.IsNullOrWhiteSpace(cnt);
                    break;
            }

            ConcatenateScopeInfo();
        }

        // Текущая позиция в дереве под заголовком для копирования путь
        private string ConcatenateScopeInfo()
        {
            // Joins the non-empty label texts with a backslash after each one. For labels "2023
            // год" and "Моя организация: X" this gives "2023 год\Моя организация: X\", and the
            // trim below removes the trailing backslash.
            string ScopeInfo =
                (!String.IsNullOrEmpty(tssLabel1.Text) ? tssLabel1.Text.Trim() + "\\" : string.Empty) +
                (!String.IsNullOrEmpty(tssLabel2.Text) ? tssLabel2.Text.Trim() + "\\" : string.Empty) +
                (!String.IsNullOrEmpty(tssLabel3.Text) ? tssLabel3.Text.Trim() + "\\" : string.Empty) +
                (!String.IsNullOrEmpty(tssLabel4.Text) ? tssLabel4.Text.Trim() + "\\" : string.Empty);

            // Trim also strips backslashes at the outer ends of the first and last label texts,
            // not only the added separator.
            ScopeInfo = ScopeInfo.Trim('\\');
            if (string.IsNullOrEmpty(ScopeInfo))
            {
                // With every label empty, the node's full tree path is used instead. This needs a
                // selected node; with none, the FullPath access throws.
                ScopeInfo = treeViewMain.SelectedNode.FullPath;
            }

            return "«" + ScopeInfo + "»";
        }

        private void buttonDossier_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The search dialog is modal and owned by the main form. The tree is not rebuilt when it
        /// closes.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            FileFindForm findForm = new FileFindForm();
            findForm.ShowDialog(this);
        }

        private void buttonDiadoc_Click(object sender, EventArgs e)
        {
            DiadocForms.DiadocDocument dd = new DiadocForms.DiadocDocument();
            dd.ShowDialog(this);
        }

        private void toolStripMenuInn_Click(object sender, EventArgs e)
        {
            // Opens the organisation form in edit mode, modally. The tree is not refreshed
            // afterwards.
            OrganizationForm frm = new OrganizationForm(OrgFormOpenMode.Edit, "", false);
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Upload needs the global ScanLoad grant and at least one master subject. Without either,
        /// a warning is shown and nothing is loaded.
        /// </summary>
        private void toolStripMenuItemUpload_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.ScanLoad))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Проверка если нет организаций, то до добавления документов опопапить
            var LoadSubjectList = new SubjectFactory();
            var OurSmallCompanyList = LoadSubjectList.GetMasterSubjectList();
            // An empty master subject list stops the upload before the dialog opens, because
            // uploaded documents need an owning organisation.
            if (OurSmallCompanyList.Count == 0)
            {
                MessageBox.Show("Справочник Моих организаций и ИП пуст. Добавьте в него хотя бы одного владельца документов.",
                    "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Загрузка файлов
            Forms.DossierForms.UploadFiles frmUploadFiles = new Forms.DossierForms.UploadFiles();
            frmUploadFiles.ShowDialog(this);
            // The id of the last loaded scan is kept, so the band built after the rebuild below
            // selects that document.
            SelectedDocumentId = frmUploadFiles.LastloadScanId;

            TreeViewModeChange();
        }

        private void toolStripMenuOption_Click(object sender, EventArgs e)
        {
            OptionsForm frm = new OptionsForm();

            // The tree is rebuilt only when the options dialog returns OK. A cancelled dialog
            // leaves the tree as it is.
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                TreeViewModeChange();
            }

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the user answers No, the close is cancelled and the watcher shutdown, logging
            // and window-position save below are skipped.
            if (MessageBox.Show(this, "Завершить работу программы?","Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            // The watcher window is found among the open forms by its Name.
            var diadocWatcherForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f=>f.Name == "DiadocWatcherForm");

            if (diadocWatcherForm != null )
            {
                diadocWatcherForm.Close();

                // If the watcher window is still open after the close request, the close
                // is cancelled.
                if (Application.OpenForms.Cast<Form>().Contains(diadocWatcherForm))
                {
                    e.Cancel = true;
                }
            }
            // This line and the position save below still run when the watcher cancelled the
            // close. Only a No answer skips them.
            _logger.Info("Завершение работы программы (" + e.CloseReason.ToString() + ")");

            // Stored as "Left,Top,Width,Height,flag", where the flag is 1 when maximized and 0
            // otherwise. For example, "100,50,1280,800,1".
            LocalSettings.Instance.ProgramWindowStartPosition =
            string.Format("{0},{1},{2},{3},{4}", Left, Top, Width, Height, (WindowState == FormWindowState.Maximized) ? 1 : 0);

        }

        /// <summary>
        /// Builds the program's work report through AppReportService. If a path comes back with no
        /// error text, Explorer opens with the file selected.
        /// </summary>
        private void toolStripMenuItemLogs_Click(object sender, EventArgs e)
        {

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string dataForFile = AppReportService.GetArchived(out string errorText);

                if (string.IsNullOrEmpty(errorText))
                {

                    // With no error text but no file on disk, nothing is shown at all.
                    if (System.IO.File.Exists(dataForFile) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(dataForFile)))
                    {
                        Process.Start("explorer.exe", "/select, \"" + dataForFile + "\"");
                    }
                }
                else
                {
                    MessageBox.Show(errorText, "Ошибка при формировании отчета о работе программы", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // The cursor is reset to the default in finally, so a throw from the report
                // service does not leave the wait cursor showing.
                Cursor.Current = Cursors.Default;
            }

        }

        private void toolStripMenuItemFns_Click(object sender, EventArgs e)
        {
            // Unlike the other dialogs, this one is shown without an owner.
            new Forms.FnsForms.FnsDocuments().ShowDialog();
        }

        private void toolStripMenuItemKnd_Click(object sender, EventArgs e)
        {
            new Forms.NsiForms.NsiKnd.KndForm().ShowDialog(this);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // All start-up work is left to InitMainForm.
            InitMainForm();
        }



        /// <summary>
        /// Загрузка предыдущих документов в базу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemOutloadDiadoc_Click(object sender, EventArgs e)
        {
            // Downloading earlier Diadoc documents needs the DiadocRecieve grant,
            // not ScanLoad.
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.DiadocRecieve))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий",
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Sets the form's own Cursor property, not Cursor.Current, and finally restores
                // the default even if the dialog throws.
                Cursor = Cursors.WaitCursor;
                new Forms.DiadocDownloadForms.DiadocDownload().ShowDialog(this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // The tree is rebuilt after the download dialog closes, whatever it returns, so
            // downloaded documents show up in the tree.
            TreeViewModeChange();
        }

        private void treeViewMain_MouseClick(object sender, MouseEventArgs e)
        {
          
        }
    }
}
