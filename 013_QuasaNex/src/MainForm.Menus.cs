/*
 * Handles the main form's menus, toolbar buttons and tree search. Most handlers open a modal form.
 * Several first check a global permission on SecContext.Obj; if it is missing they show a warning
 * and return. Handlers whose dialogs can change documents call TreeViewModeChange afterwards to
 * rebuild the navigation tree. CalcBandFilter turns the three filter combo boxes into a
 * BandViewFilter, and the department and package toggles are saved to LocalSettings. There are two
 * separate search-navigation schemes: one uses _searchFor, _foundNodes and _foundIndex, and the
 * other uses NailedSearchFor, foundNodesblock2 and foundIdx.
 */
using Autofac;
using ClosedXML.Excel;
using DiadocApiAction;
using Microsoft.Win32;
using RENBERIO.QuasaNex.CabinetCBR;
using RENBERIO.QuasaNex.SbisApi;
using RENBERIO.QuasaNex.Taxcom;
using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Update; 
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.ArchiveForm;
using QuasaNex.Forms.CryptoProArchive;
using QuasaNex.Forms.DealSpace;
using QuasaNex.Forms.DiadocCollation;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.DiadocWatcherForm;
using QuasaNex.Forms.FnsForms;
using QuasaNex.Forms.GroupDoc;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.Other.BackgroundTask;
using QuasaNex.Forms.Other.StartWizard;
using QuasaNex.Forms.Reports;
using QuasaNex.Forms.Sbis;
using QuasaNex.NsiForms;
using QuasaNex.Forms.Tag;
using QuasaNex.Forms.Users;
using QuasaNex.Services.ImportOrgTirazh;
using QuasaNex.Forms.UserControls;
using QuasaNex.Forms;
using QuasaNex.Interface;
using QuasaNex.UserActivity.Admin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
namespace QuasaNex
{
    public partial class MainForm : Form
    {

        #region События и работа с этими событиями
        /// <summary>
        /// Builds a new BandViewFilter from the current combo box selections. Route and document
        /// state are chosen by position, while the flow source is chosen by the selected item's
        /// text. If a selection matches no branch (for example index -1 or a sixth route entry),
        /// that sub-filter keeps its default flags.
        /// </summary>
        private BandViewFilter CalcBandFilter()
        {
            var viewFilter = new BandViewFilter();

            // Route positions map to 0 all, 1 inbound, 2 outbound, 3 inner and 4 none. The combo
            // box items must stay in this order.
            int index = comboBoxRoute.SelectedIndex;
            if(index == 0)
            {
                viewFilter.RouteFilter.ViewAll = true;
            }
            else if(index == 1)
            {
                viewFilter.RouteFilter.ViewInbound = true;
            }
            else if (index == 2)
            {
                viewFilter.RouteFilter.ViewOutbound = true;
            }
            else if (index == 3)
            {
                viewFilter.RouteFilter.ViewInner = true;
            }
            else if (index == 4)
            {
                viewFilter.RouteFilter.ViewNone = true;
            }

            var flowIndex = comboBoxDocSource.SelectedIndex;
            var flowFilterValue = comboBoxDocSource.SelectedItem.ToString();
            // The first four flow entries are compared against FlowFilterElements by position. If
            // that list is shorter, ElementAtOrDefault yields null, which no item text can equal,
            // so the branch is skipped.
            if (flowFilterValue == FlowFilterElements.ElementAtOrDefault(0))
            {
                viewFilter.FlowFilter.ViewAll = true;
            }
            else if (flowFilterValue == FlowFilterElements.ElementAtOrDefault(1))
            {
                viewFilter.FlowFilter.ViewDiadoc = true;
            }
            else if (flowFilterValue == FlowFilterElements.ElementAtOrDefault(2))
            {
                viewFilter.FlowFilter.ViewSbis = true;
            }
            else if (flowFilterValue == FlowFilterElements.ElementAtOrDefault(3))
            {
                viewFilter.FlowFilter.ViewScan = true;
            }
            else if (flowFilterValue == "Документы КИАС")
            {
                viewFilter.FlowFilter.ViewKias = true;
            }
            else if (flowFilterValue == "Документы ТаксКом")
            {
                viewFilter.FlowFilter.ViewTaxCom = true;
            }

            // Document state positions map to 0 all, 1 annulled only and 2 non-annulled only.
            int anIndex = comboBoxAnnuled.SelectedIndex;
            if (anIndex == 0)
            {
                viewFilter.DocStateFilter.ViewAll = true;
            }
            else if (anIndex == 1)
            {
                viewFilter.DocStateFilter.ViewAnnul = true;
            }
            else if (anIndex == 2)
            {
                viewFilter.DocStateFilter.ViewNonAnnul = true;
            }
            return viewFilter;
        }

        private void ToolStripMenuItemBackground_Click(object sender, EventArgs e)
        {
            // This is the permission gate repeated across this file. Without the global IsAdminSys
            // grant, the user sees a warning and the form is never created.
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsAdminSys))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new BackgroundTaskListForm().ShowDialog();
        }

        private void toolStripMenuSbis_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuSbisDownload_Click(object sender, EventArgs e)
        {
            // Downloading requires the IsAddDocumentAccountingNote grant rather than the admin
            // grant used by the surrounding handlers.
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsAddDocumentAccountingNote))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var sbisDownloadForm = new SbisDownloadForm();
            sbisDownloadForm.ShowDialog(this);
            // The tree is rebuilt only after the modal download dialog closes, so that downloaded
            // documents become visible in it.
            TreeViewModeChange();
        }




        private void ToolStripMenuItemViewBack_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsAdminSys))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new MissionView().ShowDialog();
        }

        #endregion

        #region Другие события


        private void toolStripMenuItemTools_Click(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Steps backwards through the _foundNodes search results. It compares the trimmed,
        /// upper-cased text with _searchFor, which is normalized the same way. If the text has
        /// changed, it asks before running a new search. If the selected node is one of the hits,
        /// _foundIndex is decremented but never goes below 0 (3 becomes 2, 0 stays 0), then the
        /// result is navigated to. If there are no results yet, a search is run straight away.
        /// </summary>
        private void btnTreeSearchNext_Click(object sender, EventArgs e)
        {
            if (_foundNodes.Count > 0)
            {
                if (_searchFor != tbTreeSearch.Text.Trim().ToUpper())
                {
                    if (MessageBox.Show(@"Очистить результаты поиска и начать новый?", @"Новый поиск",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        TreeSearch();
                }
                else
                {
                    if (_foundNodes.Any(f => f == treeViewMain.SelectedNode))
                    {
                        if (_foundIndex > 0)
                            _foundIndex--;
                        NavigateToSearchResult();
                    }
                    else
                    {
                        // The user has moved the selection off the hits, so it jumps to the
                        // nearest hit at or above the current node. That overload also
                        // resynchronizes _foundIndex to the chosen hit.
                        treeViewMain.SelectedNode = GetNodeForSelected(treeViewMain.SelectedNode, true);
                        treeViewMain.Select();
                    }
                }
            }
            else
            {
                TreeSearch();
            }
        }

        private void toolStripMenuItemImportOrgTirazh_Click(object sender, EventArgs e)
        {
            new ImportOrgTirazhForm().ShowDialog();
        }

        private void panelDocumentBand_Paint(object sender, PaintEventArgs e)
        {
        }






        private void miUserActionLog_Click_1(object sender, EventArgs e)
        {
            var log = new UserActionLogForm();
            log.ShowDialog(this);
        }

        private void miAdminPerm_Click_1(object sender, EventArgs e)
        {
            var permAdminReview = new PermAdminForm();
            permAdminReview.ShowDialog(this);
        }

        private void miAdminSettings_Click(object sender, EventArgs e)
        {
            var adminSettings = new AdminSettingsForm();
            adminSettings.ShowDialog(this);
        }

        private void ToolStripMenuItemNsiDocType_Click(object sender, EventArgs e)
        {
            var form = new QuasaNex.Forms.NsiForms.DocumentType.DocumentTypeForm();
            form.ShowDialog();
        }

        private void ToolStripMenuItemStartWizard_Click(object sender, EventArgs e)
        {
            var wizardForm = new StartWizardForm();
            wizardForm.ShowDialog();
            TreeViewModeChange();
        }

        /// <summary>
        /// The department and package views cannot both be on. Turning the department view on while
        /// packages are shown switches packages off, saves that to LocalSettings and tells the
        /// user. Turning the department view off leaves the package view untouched.
        /// </summary>
        private void toolStripButtonDepartmentView_Click(object sender, EventArgs e)
        {
            if (!TreeDepartmentView && TreePackageView)
            {
                TreePackageView = false;
                LocalSettings.Instance.TreePackageView = false;
                MessageBox.Show("Одновременное включение опций показа папок с подразделениями и показа пакетов документов не доступно.\n" +
                    "При включенном показе папок с подразделениями опция показа пакетов документов будет отключена.", "Сообщение", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // The flag is flipped and the tree rebuilt before the new value is saved to
            // LocalSettings.
            TreeDepartmentView = !TreeDepartmentView;
            TreeViewModeChange();
            LocalSettings.Instance.TreeDepartmentView = TreeDepartmentView;
        }

        private void toolStripButtonPackageView_Click(object sender, EventArgs e)
        {
            TreePackageView = !TreePackageView;
            LocalSettings.Instance.TreePackageView = TreePackageView;
            TreeViewModeChange();
        }


        /// <summary>
        /// Refills cbTreeViewMode with the department or normal mode list according to
        /// treeDepartmentView. It then restores a selection with CanUpdateDocBand cleared, so
        /// anything that checks that flag sees false only during the restore.
        /// </summary>
        private void TreeDepartmentViewOnSet()
        {
            // Clearing the items drops the current selection, which is why
            // setCbTreeViewModeSelectedIndex has to run after the new list is added.
            cbTreeViewMode.Items.Clear();
            cbTreeViewMode.Items.AddRange(treeDepartmentView ? treeViewModeDepart : treeViewModeNormal);

            CanUpdateDocBand = false;
            setCbTreeViewModeSelectedIndex();
            CanUpdateDocBand = true;
            // A pressed toggle is shown with the ActiveCaption system colour; otherwise it uses
            // the panel background constant.
            toolStripButtonDepartmentView.BackColor = treeDepartmentView
                ? SystemColors.ActiveCaption
                : QuasaNex.Core.Constants.ColorPanelBackground;
            toolStripButtonDepartmentView.ToolTipText = treeDepartmentView
                    ? @"Отключить показ подпапок с подразделениями моей организации"
                    : @"Включить показ подпапок с подразделениями моей организации";
        }

        /// <summary>
        /// Updates only the package button's colour and tooltip; the tree itself is rebuilt by
        /// whoever changed the flag.
        /// </summary>
        private void TreePackageViewOnSet()
        {
            toolStripButtonPackageView.BackColor = treePackageView
                ? SystemColors.ActiveCaption
                : QuasaNex.Core.Constants.ColorPanelBackground;
            toolStripButtonPackageView.ToolTipText = treePackageView
                ? @"Отключить показ пакетов документов"
                : @"Включить показ пакетов документов";
        }


        /// <summary>
        /// Clicking the main part of the split button opens its drop-down as well, so both halves
        /// behave the same.
        /// </summary>
        private void toolStripSplitButtonDocSource_Click(object sender, EventArgs e)
        {
            (sender as ToolStripSplitButton).ShowDropDown();
        }

        private void ToolStripMenuItemFlow_CheckStateChanged(object sender, EventArgs e)
        {
            TreeViewModeChange();
        }

        /// <summary>
        /// Delete resets the combo box to position 0. For the route box, CalcBandFilter maps that
        /// position to showing all routes.
        /// </summary>
        private void comboBoxRoute_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                (sender as ComboBox).SelectedIndex = 0;
            }
        }

        private void ToolStripMenuItemDiadocConnect_Click(object sender, EventArgs e)
        {
            new DiadocInitForm(null, null).ShowDialog(this);
        }

        private void ToolStripMenuItemSbisConnect_Click(object sender, EventArgs e)
        {
            var loginForm = new LoginTypeForm();
            loginForm.ShowDialog(this);
            var test = SbisApiFactory.Obj.IsConnect;
        }

        /// <summary>
        /// Shows the INN of the current profile, or a placeholder when that INN is null or empty.
        /// </summary>
        public void SetStatusLabelCurrentProfile()
        {
            tsslCurrentConnectionName.Text = string.IsNullOrEmpty(LocalSettings.Instance.CurrentProfileInn)
                ? " (Не установлен Профиль по-умолчанию) "
                : " Текущий профиль - " + LocalSettings.Instance.CurrentProfileInn;
        }

        private void toolStripMenuItemDiadocRegistry_Click(object sender, EventArgs e)
        {
            new DiadocDocRegistry().ShowDialog();
        }

        private void miCheckForUpdate_Click(object sender, EventArgs e)
        {
            AppUpdater appUpdate = new AppUpdater(true);
            appUpdate.CheckForUpdate();
        }

        /// <summary>
        /// Dossier import requires the IsTaxExportFof grant. The tree is rebuilt after the dialog
        /// closes so imported documents appear.
        /// </summary>
        private void ToolStripMenuItemDossierPump_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsTaxExportFof))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new DossierPump().ShowDialog();
            TreeViewModeChange();
        }


        private void ToolStripMenuItemNomenclature_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuDepartment_Click(object sender, EventArgs e)
        {
            var form = new QuasaNex.Forms.NsiForms.Department.DepartmentForm();
            form.ShowDialog();
        }

        private void toolStripMenuItemAboutSystem_Click(object sender, EventArgs e)
        {
            AboutSystemForm aboutSystemForm = new AboutSystemForm();
            aboutSystemForm.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Opens the watcher form non-modally with Show, so the main form stays usable. Unlike the
        /// handler further down that opens the same form, this one has no permission check.
        /// </summary>
        private void ToolStripMenuItemKomodo_Click(object sender, EventArgs e)
        {
            new Forms.DiadocWatcherForm.DiadocWatcherForm().Show();

        }

        /// <summary>
        /// The notice is shown before the form is built. The dialog is shown only if the newly
        /// constructed form did not set DoQuit.
        /// </summary>
        private void toolStripMenuItemDiadocUser_Click(object sender, EventArgs e)
        {
            MessageBox.Show(@"Данный режим находится в разработке и предоставляется для ознакомления.", @"Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            DiadocUser du = new DiadocUser();
            if (!du.DoQuit)
            {
                du.ShowDialog();
            }
        }

        private void toolStripMenuItemMyOrganization_Click(object sender, EventArgs e)
        {
            // The same OrganizationForm serves both this menu and the counteragent menu, with the
            // open mode deciding which records are edited.
            NsiForms.OrganizationForm orgForm = new NsiForms.OrganizationForm(NsiForms.OrgFormOpenMode.EditMyOrg, "", false);
            orgForm.ShowDialog(this);
        }

        private void toolStripMenuItemCounteragents_Click(object sender, EventArgs e)
        {
            NsiForms.OrganizationForm orgForm = new NsiForms.OrganizationForm(NsiForms.OrgFormOpenMode.EditCounteragent, "", false);
            orgForm.ShowDialog(this);
        }

        #region Дерево


        /// <summary>
        /// Searches the whole tree for organization and counteragent nodes whose upper-cased text,
        /// or whose Inn, starts with the search text. Despite the name, the up flag chooses either
        /// direction. New text restarts the search. Repeating the same text steps foundIdx with
        /// wrap-around: with 3 hits, stepping down from 2 gives 3, which has no element, so it
        /// wraps to 0. Stepping up from 0 gives -1, which wraps to the last hit at 2.
        /// </summary>
        private void FindNodeDown(bool up)
        {
            _searchFor = tbTreeSearch.Text.Trim().ToUpper();
            var currentNode = treeViewMain.SelectedNode;
            // Empty or whitespace-only text does nothing, and highlights from the previous search
            // stay in place.
            if (!String.IsNullOrEmpty(_searchFor))
            {
                // NailedSearchFor remembers which text foundNodesblock2 was built for. A differing
                // text means the hit list must be rebuilt rather than stepped through.
                if (_searchFor != NailedSearchFor)
                {
                    NailedSearchFor = _searchFor;
                    // Removes the highlight from the previous hits before they are replaced. On
                    // the first search the list is null and nothing happens.
                    foundNodesblock2?.ForEach(fe => fe.BackColor = Color.Empty);
                    // Descendants flattens the tree so nodes at every depth are checked. The Inn
                    // is compared as stored, against the upper-cased search text.
                    foundNodesblock2 = treeViewMain.Nodes.Descendants().Where(w => ((w.Tag as QuasaNex.Forms.NavTree.NavTreeTag).NodeType == NavTreeNodeType.Organization || (w.Tag as QuasaNex.Forms.NavTree.NavTreeTag).NodeType == NavTreeNodeType.CounterAgent) && (w.Text.ToUpper().StartsWith(_searchFor) || (w.Tag as QuasaNex.Forms.NavTree.NavTreeTag).Inn.StartsWith(_searchFor))).ToList();
                    if (foundNodesblock2.Count == 0)
                        return;
                    // A fresh search selects the first hit, resets foundIdx to 0 and returns
                    // without stepping, so the first press never skips a hit.
                    var newFound = foundNodesblock2.FirstOrDefault();
                    treeViewMain.SelectedNode = newFound; //Смотрим результаты поиск по строке
                    foundIdx = 0;
                    // Hits are highlighted and each hit's parents are expanded.
                    foundNodesblock2.ForEach(fe => { fe.BackColor = Color.LemonChiffon; ExpandParentNodes(fe.Parent); });
                    return;
                }
                // A repeated search moves one hit in the requested direction. The range check
                // happens below through ElementAtOrDefault, which returns null outside the list.
                if (up)
                    foundIdx--;
                else
                    foundIdx++;
                var newFind2 = foundNodesblock2.ElementAtOrDefault(foundIdx);
                if (newFind2 == null)
                {
                    if (up) //В конец при движении вверх
                    {
                        newFind2 = foundNodesblock2.LastOrDefault();
                        foundIdx = foundNodesblock2.Count - 1;
                    }
                    else //В начало 
                    {
                        newFind2 = foundNodesblock2.FirstOrDefault();
                        foundIdx = 0;
                    }
                }
                treeViewMain.SelectedNode = newFind2; //Смотрим результаты поиск по строке
            }
        }
        #endregion

        /// <summary>
        /// Builds a filter with all routes and all flows, then passes the first 10 documents from
        /// TreeViewFactory.GetLastLoadDocs for DocumentRoute.None to a GroupDocForm.
        /// </summary>
        private void miGroupDoc_Click(object sender, EventArgs e)
        {
            BandViewFilter viewFilter = new BandViewFilter();
            viewFilter.RouteFilter.ViewAll = true;
            viewFilter.FlowFilter.ViewAll = true;



            var packDocs = new GroupDocForm(TreeViewFactory.GetLastLoadDocs(DocumentRoute.None, viewFilter).Take(10).ToList(), @"Группа каких-то документов");

            packDocs.ShowDialog(this);

        }

        /// <summary>
        /// F5 rebuilds the tree from anywhere in the form. The key is still passed to the base
        /// implementation and its result is returned, so F5 is not marked as handled here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                TreeViewModeChange();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void miUserActionLog_Click(object sender, EventArgs e)
        {
            var log = new UserActionLogForm();
            log.ShowDialog(this);
        }

        #region Строка поиска и перемещение по результатам
        /// <summary>
        /// Joins the non-blank texts of the four status labels with ", ". For example, "A", empty,
        /// "B" and whitespace give "A, B", and all blank gives an empty string. The separator is
        /// added only when something is already in the builder, so there is never a leading comma.
        /// </summary>
        private string CreateFilterDescription()
        {
            StringBuilder filter = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(tssLabel1.Text))
            {
                if (filter.Length > 0) filter.Append(", ");
                filter.Append(tssLabel1.Text);
            }

            if (!string.IsNullOrWhiteSpace(tssLabel2.Text))
            {
                if (filter.Length > 0) filter.Append(", ");
                filter.Append(tssLabel2.Text);
            }

            if (!string.IsNullOrWhiteSpace(tssLabel3.Text))
            {
                if (filter.Length > 0) filter.Append(", ");
                filter.Append(tssLabel3.Text);
            }

            if (!string.IsNullOrWhiteSpace(tssLabel4.Text))
            {
                if (filter.Length > 0) filter.Append(", ");
                filter.Append(tssLabel4.Text);
            }

            return filter.ToString();
        }

        /// <summary>
        /// Finds the first hit that lies after the current node in tree order by comparing
        /// level-to-index paths. If the current node is itself a hit, it is returned unchanged.
        /// Otherwise, for each level m from the root down, it takes the first hit whose path has
        /// level m and whose sibling index there is greater than the current node's. For example, a
        /// current path of {0:1, 1:2} and a hit path of {0:2} match at m = 0 because 2 &gt; 1.
        /// </summary>
        private TreeNode GetNodeForSelected(TreeNode currentSelectedNode)
        {
            SortedList<int, int> currIdxs = GetSortedListForNode(currentSelectedNode);
            if (_foundNodes.Exists(e => e == currentSelectedNode))
            {
                return currentSelectedNode;
            }

            // Pre-computes one path per hit, in the same order as _foundNodes, so a matching
            // path's position is also the hit's position.
            var allFoundNodeIdxs = _foundNodes.Aggregate(new List<SortedList<int, int>>(), (o, a) =>
            {
                o.Add(GetSortedListForNode(a));
                return o;
            });
            int m = 0;
            for (; m < currIdxs.Keys.Count;)
            {
                SortedList<int, int> firstNodeCurr =
                    allFoundNodeIdxs.FirstOrDefault(
                        w => w.IndexOfKey(m) != -1 && w.Keys[m] == currIdxs.Keys[m] && w.Values[m] > currIdxs[m]);

                if (firstNodeCurr != null)
                {
                    // _foundIndex is set to the matching hit so that later stepping continues from
                    // it.
                    _foundIndex = allFoundNodeIdxs.IndexOf(firstNodeCurr);
                    TreeNode founded2 = _foundNodes.ElementAtOrDefault(allFoundNodeIdxs.IndexOf(firstNodeCurr));
                    if (firstNodeCurr != null)
                    {
                        return _foundNodes.ElementAtOrDefault(allFoundNodeIdxs.IndexOf(firstNodeCurr));
                    }
                    return _foundNodes.FirstOrDefault();
                }

                m++;
            }

            // When no hit lies after the current node, the first hit is used.
            return _foundNodes.FirstOrDefault();
        }

        /// <summary>
        /// Chooses the nearest hit above or below the current node, using positions in the
        /// flattened tree. For hits at flat positions 3, 8 and 15 with the current node at 10, up
        /// gives 8 and down gives 15. If nothing is found in the requested direction, the smallest
        /// or largest hit position is used. Any exception, such as Min or Max on an empty hit list,
        /// returns the current node unchanged.
        /// </summary>
        private TreeNode GetNodeForSelected(TreeNode currentSelectedNode, bool up)
        {
            try
            {
                // Positions come from Descendants, so they follow the traversal order of the whole
                // tree across all depths.
                List<TreeNode> total = treeViewMain.Nodes.Descendants().ToList();
                int idxCurrent = total.IndexOf(currentSelectedNode);
                List<int> idx = _foundNodes.Aggregate(new List<int>(), (o, a) =>
                {
                    o.Add(total.IndexOf(a));
                    return o;
                });
                int newSelectedIdx = 0;
                if (up)
                {
                    var findUp = idx.LastOrDefault(m => m <= idxCurrent); //Поиск вверх
                    newSelectedIdx = findUp != 0 ? findUp : idx.Min(); // Нигде не найдено, возвращаемся к минимальному
                }
                else
                {
                    var findDown = idx.FirstOrDefault(m => m >= idxCurrent); //Поиск вниз
                    newSelectedIdx = findDown != 0 ? findDown : idx.Max(); // Нигде не найдено, возвращаемся к максимальному
                }
                var newFind = total[newSelectedIdx];
                // _foundIndex is kept in step with the node that is returned.
                _foundIndex = _foundNodes.IndexOf(newFind);
                return newFind;
            }
            catch (Exception ex)
            {
                return currentSelectedNode;
            }
        }

        /// <summary>
        /// Records the node's path from itself to the root, with each level as the key and the
        /// node's sibling index as the value. For the third child of the first root node the result
        /// is {0:0, 1:2}. Each level appears once on the path, so Add never meets a duplicate key.
        /// </summary>
        private static SortedList<int, int> GetSortedListForNode(TreeNode currentSelectedNode)
        {
            var currentSortedList = new SortedList<int, int>();

            var nextSelectedNode = currentSelectedNode;
            do
            {
                currentSortedList.Add(nextSelectedNode.Level, nextSelectedNode.Index);
                nextSelectedNode = nextSelectedNode.Parent;
            }
            while (nextSelectedNode != null);

            return currentSortedList;
        }

        #endregion

        private void miCpArchive_Click(object sender, EventArgs e)
        {
        }

        private void splashScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItemWatchDiadoc_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsAdminSys))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new Forms.DiadocWatcherForm.DiadocWatcherForm().Show();

        }

        /// <summary>
        /// Requires the IsAdminValueNomenclature grant. The count-change handler is attached only
        /// while the modal form is open and detached after it closes, so it does not stay attached
        /// to the closed form.
        /// </summary>
        private void toolStripMenuItemNomenc_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsAdminValueNomenclature))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var nomencTreeForm = new NomenclatureTreeForm();
            nomencTreeForm.DocCountBeenChanged += NomencTreeForm_DocCountBeenChanged;
            nomencTreeForm.ShowDialog();
            nomencTreeForm.DocCountBeenChanged -= NomencTreeForm_DocCountBeenChanged;
        }

        /// <summary>
        /// The tree is rebuilt only when the form reports that document counts really changed.
        /// </summary>
        private void NomencTreeForm_DocCountBeenChanged(object sender, bool e)
        {
            if(e)
            {
                TreeViewModeChange();
            }
        }

        /// <summary>
        /// Removes the certificate link from every document id held by the first DocumentBand in
        /// the panel, one call per id. A wait cursor is shown during the loop, and the tree is
        /// rebuilt afterwards.
        /// </summary>
        private void ToolStripMenuItemClearInfoCertToDoc_Click(object sender, EventArgs e)
        {
            var userPanel = panelDocumentBand.Controls.OfType<DocumentBand>().FirstOrDefault();
            var listDoc = userPanel.GetDocumentIds();

            Cursor = Cursors.WaitCursor;

            CertificateFactory cert = new CertificateFactory();
            foreach (var idDoc in listDoc)
            {
                cert.RemoveLinkCertificateToDoc(idDoc);
            }
            Cursor = Cursors.Default;
            TreeViewModeChange();
        }

        private void miBackgroundTasks_Click(object sender, EventArgs e)
        {
            // The background task service is resolved from the Autofac container rather than
            // created here, so this and other handlers reach the same registered service.
            var bgTaskManager = ServiceLocator.Container.Resolve<IAppBackgroundTaskService>();
            bgTaskManager.ShowTaskListForm();
        }

        /// <summary>
        /// Creates a background task with a fresh Guid and registers it with the manager before Run
        /// is called, so the task list can see it from the start.
        /// </summary>
        private void создатьФоновуюЗадачуToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var bgTaskManager = ServiceLocator.Container.Resolve<IAppBackgroundTaskService>();
            var task = new RENBERIO.QuasaNex.CryptoProArchive.Service.CpArchBackgroundService(
                new QuasaNex.Domain.Items.CryptoProArchive.BackgroundService.CpArchBackgroundOpts()
                {
                    Id = Guid.NewGuid(),
                    Name = "Тестовая фоновая задача по КриптоПро Архиву"
                });
            bgTaskManager.AddTask(task);
            task.Run();
        }

        private void списокФоновыхЗадачToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var bgTaskManager = ServiceLocator.Container.Resolve<IAppBackgroundTaskService>();
            bgTaskManager.ShowTaskListForm();
        }

        private void ToolStripMenuItemAnnihilatedAct_Click(object sender, EventArgs e)
        {
            new ViewAnnihilActForm().ShowDialog();
        }

        private void miTagReference_Click(object sender, EventArgs e)
        {
            TagDocumentRefListForm frm = new TagDocumentRefListForm(TagDocRefFormOpenMode.Edit);
            frm.ShowDialog();
        }

        private void miTagRefs_Click(object sender, EventArgs e)
        {
            TagDocumentRefListForm frm = new TagDocumentRefListForm(TagDocRefFormOpenMode.Edit);
            frm.ShowDialog();
        }

        private void tsmiNomencList_Click(object sender, EventArgs e)
        {
            new NomenclatureListForm(NomencViewMode.Simple).ShowDialog();
        }

        private void tsmiNomencHyerarchy_Click(object sender, EventArgs e)
        {
            new NomenclatureTreeForm().ShowDialog();
        }

        #region DealSpace
        private void toolStripMenuItemDealSpace_Click(object sender, EventArgs e)
        {
        }

        private void ToolStripMenuItemHyerarchyDealSpace_Click(object sender, EventArgs e)
        {
            new DealSpaceTreeForm().ShowDialog();
        }
        #endregion DealSpace

        /// <summary>
        /// The double-click shows its message only when ApplicationProperty.IsDebug is set;
        /// otherwise nothing happens.
        /// </summary>
        private void tsslRichInfo_DoubleClick(object sender, EventArgs e)
        {
            if (QuasaNex.Core.ApplicationProperty.IsDebug)
            {
                MessageBox.Show("Перейдите в окно проверки состояния эл. подписей.", @"Проверка эл. подписей", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Passes the main form to the static runCollationForm call, which starts the collation
        /// form.
        /// </summary>
        private void toolStripMenuItemCollationUtility_Click(object sender, EventArgs e)
        {
            CollationForm.runCollationForm(this);
        }
    }
}
