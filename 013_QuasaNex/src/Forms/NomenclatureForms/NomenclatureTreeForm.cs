/*
 * Shows the case-file nomenclature either as a tree (root, organization, year, department and
 * section nodes, plus document-type, counteragent, quarter and user-folder nodes) or as a flat
 * grid bound to NomenclatureRow. _viewMode decides which panel is visible, and RefreshDataView
 * hides the other panel, clears its data and reloads the active one through InitTreeData or
 * InitGridData. Both loaders refill NomenclatureList from the factory, and later handlers look
 * sections up in it by Id. Toolbar and context-menu commands dispatch on _viewMode to a node or
 * row variant, call a factory, then reload. A tree reload tries to keep the selection and expanded
 * nodes by matching FullPath strings. A document count taken at Load is compared again on user
 * close to raise DocCountBeenChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using NLog;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.ObjectFolders;
using System.Text.RegularExpressions;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactObjFolder;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.NomenclatureForms.Excel;
using QuasaNex.Forms.NomenclatureForms.UserFolder;

namespace QuasaNex.Forms.NomenclatureForms
{
    public partial class NomenclatureTreeForm : Form
    {
        #region Public Properties

        /// <summary>
        /// Selects which of the two panels is active. tsbSwitchView_Click_1 toggles it, and every
        /// add, edit, delete and refresh handler branches on it.
        /// </summary>
        public enum ViewMode
        {
            Tree,
            Grid
        }

        #endregion

        /// <summary>
        /// Parse, import and load failures are logged here and shown as message boxes rather than
        /// thrown back into the WinForms event loop.
        /// </summary>
        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set to Tree in the constructor. Tree-only actions (expand, collapse, search) and
        /// grid-only actions (row delete, row edit) depend on it matching the visible panel.
        /// </summary>
        private ViewMode _viewMode;

        #region Private Properties

        /// <summary>
        /// Where a year node sits among all year nodes in the tree, as computed by
        /// CalcYearPosition. The year context menu uses it to decide which copy-structure items are
        /// visible.
        /// </summary>
        private enum YearPosition
        {
            Top,
            Middle,
            Bottom,
            Single
        }

        /// <summary>
        /// Список номенклатур дел.
        /// </summary>
        private List<NomenclatureRow> NomenclatureList { get; set; }

        private List<TreeNode> NodesList { get; set; }

        /// <summary>
        /// Коллекция  папок, найденных поиском.
        /// </summary>
        private IEnumerable<TreeNode> foundTree { get; set; }

        #endregion

        /// <summary>
        /// Конструктор.
        /// </summary>
        public NomenclatureTreeForm()
        {
            // Must run before RefreshDataView, which touches the tree, grid, panels and binding
            // source that this call creates.
            InitializeComponent();
            // Takes the icon from the first entry in Application.OpenForms, so at least one other
            // form must already be open when this form is built.
            Icon = Application.OpenForms[0].Icon;

            // Tree is the starting mode. Data is loaded in the constructor, so creating the form
            // already queries the factory.
            _viewMode = ViewMode.Tree;
            RefreshDataView();
        }

     
        /// <summary>
        /// Заполнить дерево данными.
        /// </summary>
        private void InitTreeData()
        {
            // The finally block resets the wait cursor even if the fetch or the tree build throws.
            try
            {
                Cursor = Cursors.WaitCursor;
                treeViewNomenc.BeginUpdate();
                // Fetched fresh on each reload and sorted by IndexNmc before it is handed to
                // NomenclatureTree. Later menu handlers search this list by section Id.
                NomenclatureList = new NomenclatureFactory()
                            .FetchNomenclatureList().OrderBy(o => o.IndexNmc).ToList();

                // The old TreeNode objects are discarded by Nodes.Clear below, so the selection is
                // remembered as FullPath strings. The strings are the node itself, its nearest
                // neighbour (next sibling, else previous sibling, else parent) and its parent.
                var selectedNode = treeViewNomenc.SelectedNode;

                string parentId = null;
                string nextNodeId = null;
                string prevSelectNodeHash = null;
                if (selectedNode != null)
                {
                    prevSelectNodeHash = GetCustomNodeHash(selectedNode);
                    if (selectedNode.Parent != null)
                        parentId = GetCustomNodeHash(selectedNode.Parent);
                    nextNodeId = GetNearestNode(selectedNode);
                }

                // Expanded state is saved the same way, as a set of path strings, before the nodes
                // are thrown away.
                var expandedNodes = GetExpandedNodes(treeViewNomenc.Nodes);

                // Clearing the nodes raises no selection handling for the new tree, so
                // RefreshToolbar is called explicitly after the rebuild.
                treeViewNomenc.Nodes.Clear();
                // Synthetic top node with TreeLevel None. RefreshToolbar disables Add while it is
                // selected and the tree holds more than this one node.
                treeViewNomenc.Nodes.Add(new TreeNode("Все номенклатуры дел")
                {
                    Tag = new NomenclatureTreeTag() {TreeLevel = NomencTreeLevel.None},
                    ImageIndex = 9, SelectedImageIndex = 9
                }); //root

                var tree = new NomenclatureTree(NomenclatureList);
                // The built nodes are added at the top level beside the synthetic node, not under
                // it.
                treeViewNomenc.Nodes.AddRange(tree.BuildTreeNodes(Place.NomenclatureForm));
                tree.AdditiveNodes(treeViewNomenc.Nodes);

                // Flattened list of the rebuilt nodes, used by the path lookups below.
                var treeNodes = treeViewNomenc.Nodes.Descendants().ToList();

                TreeNode restoredNode = null;
                if (prevSelectNodeHash!=null)
                {
                    // Both paths are compared after removing every non-space run followed by a
                    // parenthesised part. For example, "Org A\2023\01-01 Orders (12)" becomes "Org
                    // A\2023\01-01 Orders ", so the same section still matches after its count in
                    // parentheses has changed.
                    restoredNode = treeNodes.FirstOrDefault(f =>
                        Regex.Replace(GetCustomNodeHash(f), @"\S*\(.*?\)", string.Empty) ==
                        Regex.Replace(prevSelectNodeHash, @"\S*\(.*?\)", string.Empty));
                    // The restored node is expanded so its children stay visible after the reload.
                    restoredNode?.Expand();
                }

                // If the old node is gone, for example after a delete, the saved neighbour or
                // parent is tried. These keys are compared as exact paths, with no stripping of
                // parentheses, so a neighbour whose count text changed is not found.
                if (restoredNode == null)
                {
                    if (nextNodeId != null)
                        restoredNode = treeNodes.FirstOrDefault(f => GetCustomNodeHash(f) == nextNodeId);
                    else if (parentId != null)
                        restoredNode = treeNodes.FirstOrDefault(f => GetCustomNodeHash(f) == parentId);
                }

                // Setting SelectedNode fires BeforeSelect. A disabled section node is refused
                // there, so SelectedNode can still be null after this assignment.
                treeViewNomenc.SelectedNode = restoredNode;
                // With nothing selected, every node at levels 0 and 1 is expanded, so the top
                // level and its direct children are open by default.
                if (treeViewNomenc.SelectedNode == null)
                {
                    treeNodes.ForEach(fe =>
                    {
                        if (fe.Level == 0 || fe.Level == 1)
                        {
                            fe.Expand();
                        }
                    });
                }

                // Runs after the default expansion, so saved expansions are added on top of it.
                // Keys must match exactly, so a node whose text carries a changed count loses its
                // expanded state.
                RestoreExpandedNodes(treeViewNomenc.Nodes, expandedNodes);
                // EndUpdate comes before EnsureVisible so that scrolling works on the repainted
                // tree.
                treeViewNomenc.EndUpdate();
                RefreshToolbar();
                treeViewNomenc.SelectedNode?.EnsureVisible();
                CalcNomencCount();
                // Panel2 of the split is collapsed so the tree fills the whole width, and the
                // search panel is hidden on every reload.
                splitMain.Panel2Collapsed = true;
                panelTreeFind.Visible = false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Writes to labelTreeInfo how many section (Ordinary) nodes belong to the current
        /// selection's scope. Each Count lambda dereferences the tag of every node it visits, so
        /// every node in the scanned branches must carry a NomenclatureTreeTag.
        /// </summary>
        private void CalcNomencCount()
        {
            int cnt=0;
            // With no selection, or a tag of another type, the method returns early and the label
            // keeps its previous text.
            var tag = treeViewNomenc.SelectedNode?.Tag as NomenclatureTreeTag;
            if (tag == null)
                return;
            // For a selected section, the count covers the section nodes under its parent, that
            // is, the section itself, its siblings and any nested section nodes. For a department,
            // organization or year, it covers the sections beneath that node. A level whose
            // numeric value is -1 counts across the whole tree.
            if (tag.TreeLevel == NomencTreeLevel.Ordinary)
                cnt = treeViewNomenc.SelectedNode.Parent
                    .Nodes.Descendants().Count(n => (n.Tag as NomenclatureTreeTag).TreeLevel == NomencTreeLevel.Ordinary);
            else if (tag.TreeLevel == NomencTreeLevel.Department || tag.TreeLevel == NomencTreeLevel.Organization || tag.TreeLevel == NomencTreeLevel.Year)
                cnt = treeViewNomenc.SelectedNode.Nodes.Descendants().Count(n => (n.Tag as NomenclatureTreeTag).TreeLevel == NomencTreeLevel.Ordinary);
            else if (tag.TreeLevel == NomencTreeLevel.Ordinary)
                cnt = treeViewNomenc.SelectedNode.Nodes.Descendants().Count(n => (n.Tag as NomenclatureTreeTag).TreeLevel == NomencTreeLevel.Ordinary);
            else if ((int)tag.TreeLevel == -1)
                cnt = treeViewNomenc.Nodes.Descendants().Count(n => (n.Tag as NomenclatureTreeTag).TreeLevel == NomencTreeLevel.Ordinary);
            else
            {
                var node = NomenclatureTree.GetParentNode(treeViewNomenc.SelectedNode, NomencTreeLevel.Ordinary);
                // For any other level, such as a folder under a section, the nearest section
                // ancestor is located and its siblings' scope is counted. The count is 0 when
                // there is no such ancestor.
                cnt = node != null
                    ? node.Parent.Nodes.Descendants().Count(n => (n.Tag as NomenclatureTreeTag).TreeLevel == NomencTreeLevel.Ordinary)
                    : 0;
            }
            // Example: a year node holding 14 section nodes beneath it shows "Разделов - 14".
            labelTreeInfo.Text = $"Разделов - {cnt}";
        }

        /// <summary>
        /// Найти последний узел по той же организации.
        /// </summary>
        private string GetNearestNode(TreeNode node)
        {
            // Returns the path key of the next sibling, else the previous sibling, else the
            // parent, or null for a top-level node with no siblings. InitTreeData uses it as the
            // fallback selection when the selected node disappears after a reload.
            if (node.NextNode != null)
                return GetCustomNodeHash(node.NextNode);
            else if (node.PrevNode != null)
                return GetCustomNodeHash(node.PrevNode);
            else if (node.Parent != null)
                return GetCustomNodeHash(node.Parent);

            return null;
        }

        /// <summary>
        /// Обновить панель с командными кнопками.
        /// </summary>
        private void RefreshToolbar()
        {
            // && binds tighter than ||, so Edit and Delete are enabled when an enabled section
            // node is selected in the tree, or when the grid's binding source has a current
            // NomenclatureRow. The binding source is emptied in tree mode and the tree is cleared
            // in grid mode, so only the clause for the active mode can be true.
            tspDelete.Enabled = tspEdit.Enabled = treeViewNomenc.SelectedNode != null &&
                                                  (treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag)?.TreeLevel == NomencTreeLevel.Ordinary &&
                                                   (treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag)?.Enabled == true || 
                                                   nomenRowBindingSource.Count > 0 && nomenRowBindingSource.Current is NomenclatureRow;     
            // Add is allowed when the tree holds at most the synthetic node, when nothing is
            // selected (as in grid mode), or when the selected node's level is not None.
            tspAdd.Enabled = (treeViewNomenc.Nodes.Count <= 1 || treeViewNomenc.SelectedNode == null ||
                              (treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag)?.TreeLevel != NomencTreeLevel.None);
            // Expand and collapse are enabled only in tree mode with a selection, because their
            // handlers dereference SelectedNode.
            tsbUnfold.Enabled = tsbCollapse.Enabled = _viewMode == ViewMode.Tree && treeViewNomenc.SelectedNode != null;

            CalcNomencCount();
        }

        /// <summary>
        /// Returns organization Id, year, parsed rows and a continue flag. ok is false when the
        /// options dialog is cancelled or throws, and callers stop in that case. xlOpts is null for
        /// the clipboard path and carries file settings for the Excel path.
        /// </summary>
        private (int?, int?, List<NomenClipboardRow>, bool) GetDataForImport(ExcelImportOpts xlOpts = null)
        {
            int? orgId = null;
            int? year = null;
            List<NomenClipboardRow> nomenRows = null;

            // In tree mode the dialog is pre-filled from the selection's ancestors.
            // ExtractOrgFromParentNodes and ExtractYearFromParentNodes walk upward from the
            // selected node itself, so selecting a year or section node supplies its year.
            if (_viewMode == ViewMode.Tree)
            {
                var selectedNode = treeViewNomenc.SelectedNode;
                if (selectedNode != null && selectedNode.Tag != null)
                {
                    var selectedTag = (NomenclatureTreeTag)selectedNode.Tag;
                    orgId = ExtractOrgFromParentNodes(selectedNode).Item1;
                    year = ExtractYearFromParentNodes(selectedNode);
                }
            }

            // The dialog's own values replace the pre-filled ones, so org and year can still be
            // null here if the user leaves them unset. Callers check for that.
            try
            {
                var opt = new ImportOptsForm(orgId, year, NomenclatureList, xlOpts);
                if (opt.ShowDialog(this) == DialogResult.OK)
                {
                    orgId = opt.OrgId;
                    year = opt.Year;
                    nomenRows = opt.Rows;
                }
                else
                {
                    // A cancel returns the same shape as an error, with all values null and ok
                    // false.
                    return (null, null, null, false);
                    //Прекратить импорт
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при выборе параметров импорта номенклатуры дел.");
                MessageBox.Show("Ошибка при выборе параметров импорта номенклатуры дел.", "Предупреждение", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return (null, null, null, false);
            }

            return (orgId, year, nomenRows, true);
        }

        /// <summary>
        /// Returns true when no entry in the list has the same index, begin date, end date, name
        /// (compared ignoring case in the current culture) and department. Example: an existing
        /// "ПРИКАЗЫ" with index 01-01, the same dates and the same department makes a new "Приказы"
        /// count as existing, so the result is false. A null list or a null row also gives false.
        /// </summary>
        private bool NotExistNomenRow(NomenclatureRow row, List<NomenclatureRow> nomenclatureList)
        {
            if (nomenclatureList == null || row == null)
                return false;
            return !nomenclatureList.Any(n =>
                n.IndexNmc == row.IndexNmc && n.BeginDate == row.BeginDate && n.EndDate == row.EndDate &&
                n.Name.Equals(row.Name, StringComparison.CurrentCultureIgnoreCase) &&
                (n.DepartamentId == null && row.DepartamentId == null || n.DepartamentId == row.DepartamentId));
        }

        /// <summary>
        /// Builds section rows for one organization and one year from clipboard rows. Each row
        /// spans 1 January to 31 December of the year, Kind is 0, and the department is resolved by
        /// name.
        /// </summary>
        private List<NomenclatureRow> ConvertDataFromClipboard(List<NomenClipboardRow> rowsFromClipBoard, int orgId,
            int year)
        {
            try
            {
                var nomenclatureFromOrgList = new List<NomenclatureRow>();
                // Departments are fetched once for the organization and reused for every row. A
                // failure here skips all rows: the outer catch shows the error and returns an
                // empty list.
                var departs = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(orgId);


                foreach (var row in rowsFromClipBoard)
                {
                    // A failing row is logged with its index, name and department text and
                    // skipped. The other rows are still converted.
                    try
                    {
                        var nomen = new NomenclatureRow()
                        {
                            SubjectId = orgId,
                            IndexNmc = row.Index,
                            Name = row.Name,
                            Kind = 0,
                            DepartamentId = TryAssignDepartment(departs, row.DepartName)
                        };
                        // new DateTime throws for a year outside 1 to 9999. The exception is
                        // caught by the per-row handler.
                        nomen.BeginDate = new DateTime(year, 01, 01);
                        nomen.EndDate = new DateTime(year, 12, 31);
                        nomenclatureFromOrgList.Add(nomen);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(
                            ex,
                            $"Ошибка при обработки данных номенклатуры из буфера обмена. Строка: \"{row.Index} {row.Name} {row.DepartName}\"");
                    }
                }

                return nomenclatureFromOrgList;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при обработке данных номенклатуры из буфера обмена.");
                MessageBox.Show("Ошибка при обработке данных номенклатуры из буфера обмена." + '\n' + ex.Message,
                    "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return new List<NomenclatureRow>();
            }
        }

        /// <summary>
        /// Returns the Id of the first department whose name equals the text ignoring case, or
        /// null. Exceptions, such as a department with a null Name or a null list, are logged and
        /// also give null, so a bad department never stops the import of a row.
        /// </summary>
        private int? TryAssignDepartment(List<GeneralDepart> depts, string str)
        {
            int? value;
            try
            {
                // Example: "бухгалтерия" matches a department named "Бухгалтерия". Text with extra
                // spaces does not match, because no trimming is done.
                var dept = depts.FirstOrDefault(d => d.Name.Equals(str, StringComparison.CurrentCultureIgnoreCase));
                value = dept != null ? dept.Id : (int?)null;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Ошибка при разборе подразделения. Значение: \"{str}\"");
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Загрузить из буфера обмена - обработчик.
        /// </summary>
        private void ImportFromClipboardHandler()
        {
            // Captured before the modal dialog so the final message can include the selected
            // node's text. In grid mode the tree is empty, so this is null and the name part is
            // left empty.
            var selectedNode = treeViewNomenc.SelectedNode;
            // The clipboard content is read and parsed inside ImportOptsForm. This method only
            // persists the rows it returns.
            var (orgId, year, nomenRows, ok) = GetDataForImport();
            if (!ok)
                return;
            if (orgId == null || year == null)
            {
                MessageBox.Show("Не удалось определить организацию или год.", "Предупреждение", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            if (nomenRows == null || nomenRows.Count == 0)
            {
                MessageBox.Show("В буфере обмена не обнаружена информация о номенклатуре дел." + '\n' +
                                "Проверьте содержимое буфера обмена.", "Предупреждение", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            var nomenclatureFactory = new NomenclatureFactory();
            var cnt = 0;
            foreach (var row in nomenRows)
            {
                // Only rows marked Ok or Duplicate are saved. Every other state is silently
                // skipped and is not counted.
                if (row.State == NomenClipboardRow.NomenClipboardRowState.Ok ||
                    row.State == NomenClipboardRow.NomenClipboardRowState.Duplicate)
                {
                    // Remark combines shelf life and note. For example, ShelfLife "5 лет" and Note
                    // "ст. 12" give "5 лет, ст. 12". A blank note gives just the shelf life, or ""
                    // when the shelf life is null.
                    var nomenRow = new NomenclatureRow()
                    {
                        SubjectId = row.SubjectId,
                        IndexNmc = row.Index,
                        Name = row.Name,
                        Kind = 0,
                        DepartamentId = row.DepartamentId,
                        BeginDate = row.BeginDate,
                        EndDate = row.EndDate,
                        Remark = (!string.IsNullOrWhiteSpace(row.Note))
                            ? row.ShelfLife + ", " + row.Note
                            : row.ShelfLife ?? ""
                    };
                    // A non-zero return counts as an added row, and zero as not added. No failure
                    // message is shown for individual rows.
                    var r = nomenclatureFactory.SetNomenclature(nomenRow);
                    if (r != 0)
                        cnt++;
                }
            }

            // Item2 of the tuple is the selected node's own text, not the organization node's
            // text.
            MessageBox.Show(
                $"Добавлено {cnt} строк в номенклатуру дел за {year} год организации {ExtractOrgFromParentNodes(selectedNode).Item2}",
                "Загрузка номенклатуры дел из буфера обмена", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Reloads whichever view is active so the new rows appear.
            RefreshDataView();
        }

        /// <summary>
        /// Есть ли данные для загрузки номенклатур в буфере обмена.
        /// Проверяется наличие данных в буфере  и их соответствие формату: 
        /// идентификаторы документов, разделенные точкой с запятой.
        /// </summary>
        /// <returns>Есть - true, иначе false</returns>
        private bool HasDataInClipboad()
        {
            // Returns true when the clipboard text splits on ';' into parts that all parse as
            // long, for example "12;34;" or "12; 34", since long.Parse accepts surrounding white
            // space. Text such as "12;abc" throws and gives false. The parsed list is discarded:
            // only the success of the parse matters.
            try
            {
                // RemoveEmptyEntries drops the empty part after a trailing ';', so "12;34;" yields
                // two ids.
                var s = Clipboard.GetText().Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new List<long>(), (o, a) =>
                    {
                        o.Add(long.Parse(a));
                        return o;
                    });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the selected grid rows. The permission check covers all rows, any row that still
        /// contains documents is skipped, and the user must confirm before anything is removed.
        /// </summary>
        private void DeleteRows()
        {
            if (nomenRowBindingSource.Count == 0)
                return;
            // Maps each selected grid row to its bound NomenclatureRow.
            var selRows = dgvNomen.SelectedRows.Cast<DataGridViewRow>()
                .Aggregate(new List<NomenclatureRow>(), (o, a) =>
                {
                    o.Add(a.DataBoundItem as NomenclatureRow);
                    return o;
                });
            // If even one selected row lacks the Delete grant, nothing is deleted and a single
            // warning is shown.
            if (selRows.Any(a => !SecContext.Obj.IsGrantForNomenclature(NomenclaturePermissions.Delete, a.Id)))
            {
                MessageBox.Show(
                    "Недостаточно полномочий для удаления выбранных разделов номенклатуры." + '\n' +
                    "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The whole action is cancelled only when every selected row has documents. If at
            // least one row is empty, the flow goes on to delete just the empty rows.
            if (selRows.All(a => a.DocCount != 0))
            {
                MessageBox.Show($"{(selRows.Count() == 1 ? "В выбранный раздел" : "В каждый из выбранных разделов")}" +
                                " уже включены документы. Перед удалением раздела нужно очистить его от документов." +
                                '\n' +
                                "Действие отменено.", "Удаление разделов номенклатуры дел", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Deferred query; its count and contents are read again each time it is enumerated
            // below. Example: with three rows selected and one holding 5 documents, the
            // confirmation adds a note that some rows will not be deleted, and two rows are
            // removed.
            var removeList = selRows.Where(w => w.DocCount == 0);
            if (MessageBox.Show(
                (selRows.Count() == 1
                    ? "Вы уверены, что хотите удалить выбранный раздел номенклатуры дел?"
                    : "Вы уверены, что хотите удалить выбранные разделы номенклатуры дел?") +
                (selRows.Count() != removeList.Count()
                    ? $"{'\n'}Некоторые из выбранных разделов содержат документы и не будут удалены."
                    : string.Empty), "Удаление разделов номенклатуры дел", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            // Counts successful removals only. Failures are logged with the factory's error text
            // and are not shown individually.
            var _okCount = 0;
            try
            {
                Cursor = Cursors.WaitCursor;
                foreach (var nRow in removeList)
                    if (nRow != null)
                    {
                        var row = nRow;
                        var nomenclatureFactory = new NomenclatureFactory();
                        if (nomenclatureFactory.RemoveNomenclature(row.Id, out string err))
                            _okCount++;
                        else
                            _logger.Error("Не удалось удалить раздел номенклатуры дел. " + err);
                    }
            }
            finally
            {
                // The grid is reloaded in finally, so rows removed before an exception are still
                // reflected on screen.
                InitGridData();
                Cursor = Cursors.Default;
            }

            MessageBox.Show($"Удалено разделов номенклатуры дел: {_okCount}.", "Удаление разделов номенклатуры дел",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Удалить раздел номенклатуры дел.
        /// </summary>
        private void DeleteNode()
        {
            // Tree-mode delete. It acts only on a section (Ordinary) node, requires the Delete
            // grant for its Id, and asks for confirmation with No as the default button.
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var selectedTag = (NomenclatureTreeTag) selectedNode.Tag;
            if (selectedTag == null)
                return;

            if (selectedTag.TreeLevel != NomencTreeLevel.Ordinary)
                return;
            
            // The section Id comes from the node tag and must have a value at this level.
            if (!SecContext.Obj
                .IsGrantForNomenclature(NomenclaturePermissions.Delete, selectedTag.Id.Value))
            {
                MessageBox.Show("Недостаточно полномочий для удаления выбранного раздела номенклатуры." + '\n' +
                                "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Long names are shortened for the prompt. A 60-character text shows its first 45
            // characters followed by "...".
            var name = selectedNode.Text.Length > 45 ? $"{selectedNode.Text.Substring(0, 45)}..." : selectedNode.Text;
            // On success the whole tree is rebuilt, and the selection falls back to a neighbour or
            // the parent. On failure the factory's error text is shown.
            if (MessageBox.Show(
                $"Вы уверены, что хотите удалить раздел номенклатуры {name} ?", "Удаление раздела номенклатуры дел",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                var nomenclatureFactory = new NomenclatureFactory();
                if (nomenclatureFactory.RemoveNomenclature(selectedTag.Id.Value, out string err))
                    InitTreeData();
                else
                    MessageBox.Show(err, "Удаление раздела номенклатуры дел", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Добавить строку номенклатуры дел - табличный вид.
        /// </summary>
        private void AddNewRow()
        {
            // Grid-mode add opens an empty editor with no defaults. The grid is reloaded only if
            // the dialog returns OK.
            if (new NomenclatureEditForm().ShowDialog() == DialogResult.OK)
                InitGridData();
        }
        
        /// <summary>
        /// Добавить раздел номенклатуры дел.
        /// </summary>
        private void AddNewNode()
        {
            // Tree-mode add. Nothing happens without a selection. Otherwise the editor is
            // pre-filled from the selected node and its ancestors.
            var selectedNode = treeViewNomenc.SelectedNode;
            DialogResult dr = DialogResult.None;
            if (selectedNode == null)
            {
                return;
            }

            // Only an untagged node opens a blank editor. Every tagged node, including the
            // synthetic root, goes through ExtractDataFromParentNodes.
            if (selectedNode.Tag == null)
            {
                dr = new NomenclatureEditForm().ShowDialog();
            }
            else
            {
                NomenclatureRow row = new NomenclatureRow();
                
                // Fills organization, department and year dates from the path before the editor
                // opens.
                ExtractDataFromParentNodes(selectedNode, row);
                dr = new NomenclatureEditForm(row).ShowDialog();
            }

            if (dr == DialogResult.OK)
                InitTreeData();
        }

        /// <summary>
        /// Рекурсивно извлекать значения полей вверх по иерархии дерева.
        /// </summary>
        /// <param name="selected"></param>
        /// <param name="nomencRow"></param>
        private static void ExtractDataFromParentNodes(TreeNode selected, NomenclatureRow nomencRow)
        {
            // Walks from the selected node itself up to the top node, copying the Id of Department
            // and Organization levels and the Jan 1 to Dec 31 range of a Year level. Later
            // ancestors overwrite earlier ones of the same level. Example: department D under
            // organization 7 under year 2023 gives DepartamentId D, SubjectId 7 and dates
            // 2023-01-01 to 2023-12-31. Every tag on the path must be a non-null
            // NomenclatureTreeTag.
            var node = selected;
            do
            {
                // A direct cast, so a tag of another type on the path throws here.
                var tag = (NomenclatureTreeTag) node.Tag;
                if (tag.TreeLevel == NomencTreeLevel.Department)
                {
                    nomencRow.DepartamentId = tag.Id;
                }
                else if (tag.TreeLevel == NomencTreeLevel.Organization)
                {
                    nomencRow.SubjectId = tag.Id.Value;
                }
                else if (tag.TreeLevel == NomencTreeLevel.Year)
                {
                    nomencRow.BeginDate = new DateTime(tag.Year, 1, 1);
                    nomencRow.EndDate = new DateTime(tag.Year, 12, 31);
                }

                node = node.Parent;
            } while (node != null);
        }

        /// <summary>
        /// Рекурсивно извлекать значения id организации и его текст вверх по иерархии дерева.
        /// </summary>
        /// <param name="selected">текущий узел</param>
        /// <returns>кортеж значений: id чего-либо, текст выбранного узла</returns>
        private static (int?, string) ExtractOrgFromParentNodes(TreeNode selected)
        {
            // Returns the Id of the nearest Organization node at or above the selected node,
            // together with the selected node's own text (not the organization's). A null node, or
            // a path without an organization, gives (null, null).
            TreeNode node;
            if (selected != null)
                node = selected;
            else return (null, null);

            // The selected node is checked first, so selecting an organization node returns its
            // own Id.
            do
            {
                var tag = (NomenclatureTreeTag) node.Tag;
                if (tag.TreeLevel == NomencTreeLevel.Organization)
                {
                    int? id = tag.Id;
                    // Returns at the first match, so a nearer organization wins over any farther
                    // one.
                    return ((int?) id.Value, selected.Text);
                }

                node = node.Parent;
            } while (node != null);

            return (null, null);
        }
        
        /// <summary>
        /// Рекурсивно извлекать значения года вверх по иерархии дерева.
        /// </summary>
        /// <param name="selected">текущий узел</param>
        /// <returns>год или null, если он не найден</returns>
        private static int? ExtractYearFromParentNodes(TreeNode selected)
        {
            // Returns the Year of the nearest Year node at or above the selected node, or null if
            // there is none. The node must not be null, because the loop reads its tag before any
            // check.
            var node = selected;
            do
            {
                var tag = (NomenclatureTreeTag) node.Tag;
                if (tag.TreeLevel == NomencTreeLevel.Year)
                {
                    return tag.Year;
                }

                node = node.Parent;
            } while (node != null);

            return null;
        }


        /// <summary>
        /// Редактировать узел дерева.
        /// </summary>
        private void EditeNode()
        {
            // Opens the editor only for a section (Ordinary) node. Other levels and a missing
            // selection or tag are ignored. The context menu's Edit permission check happens
            // before this is offered.
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var selectedTag = (NomenclatureTreeTag) selectedNode.Tag;
            if (selectedTag == null)
                return;

            if (selectedTag.TreeLevel != NomencTreeLevel.Ordinary)
                return;

            
            
            // A full tree reload follows a saved edit, so a changed name or index moves the node
            // and may change its path key.
            if (new NomenclatureEditForm(selectedTag.Id.Value).ShowDialog() == DialogResult.OK)
                InitTreeData();
        }

        /// <summary>
        /// Сохранить список узлов, находящихся в развернутом состоянии.
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private HashSet<string> GetExpandedNodes(TreeNodeCollection nodes)
        {
            // Collects the path key of every expanded node at any depth. It recurses into every
            // node that has children, not only expanded ones, so a child that kept IsExpanded
            // under a collapsed parent is recorded too.
            var expandedNodes = new HashSet<string>();
            foreach (TreeNode node in nodes)
            {
                if (node.IsExpanded)
                {
                    expandedNodes.Add(GetCustomNodeHash(node));
                }

                // Child sets are merged into one set, so duplicate keys collapse into a single
                // entry.
                if (node.Nodes.Count > 0)
                {
                    var childNodes = GetExpandedNodes(node.Nodes);
                    expandedNodes.UnionWith(childNodes);

                }
            }

            return expandedNodes;
        }

        /// <summary>
        /// Uses the node's FullPath as its key: the texts from the top node down, joined by the
        /// TreeView path separator, for example "Org A\2023\01-01 Orders (3)". A null node gives
        /// null. Two siblings with identical text get the same key, so restore treats them as one.
        /// </summary>
        private string GetCustomNodeHash(TreeNode node)
        {
            if (node == null)
            {
                return null;
            }
            var sb = new StringBuilder();
            var tag = node.Tag;
            
            // Because the key includes visible text, a renamed node or a changed count in the text
            // produces a different key.
            sb.Append(node.FullPath ?? "");

            return sb.ToString();
        }

        /// <summary>
        /// Обновить данные на экране.
        /// </summary>
        private void RefreshDataView()
        {
            // Switches panels and loads the data of the active mode, clearing the data of the
            // hidden mode first.
            Cursor = Cursors.WaitCursor;
            if (_viewMode == ViewMode.Tree)
            {
                // Clearing the binding source makes the grid clause of RefreshToolbar false while
                // the tree is shown.
                pnlGrid.Visible = false;
                nomenRowBindingSource.DataSource = null;
                pnlTree.Visible = true;
                InitTreeData();
            }
            else if (_viewMode == ViewMode.Grid)
            {
                // Clearing the nodes here means that returning to tree mode has no selection or
                // expanded set to restore, so InitTreeData falls back to expanding levels 0 and 1.
                pnlTree.Visible = false;
                treeViewNomenc.Nodes.Clear();
                pnlGrid.Visible = true;
                InitGridData();
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Восстановить развернутое состояние дерева до первоначального вида.
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="expandedNodeNames"></param>
        private void RestoreExpandedNodes(TreeNodeCollection nodes, HashSet<string> expandedNodeNames)
        {
            // Expands every node whose path key is in the set and recurses into every node with
            // children. Keys are matched exactly.
            foreach (TreeNode node in nodes)
            {
                if (expandedNodeNames.Contains(GetCustomNodeHash(node)))
                {
                    node.Expand();
                }

                if (node.Nodes.Count > 0)
                {
                    RestoreExpandedNodes(node.Nodes, expandedNodeNames);
                }
            }
        }

        /// <summary>
        /// Заполнить данными табличный вид.
        /// </summary>
        private void InitGridData()
        {
            // Reloads the grid and keeps the current position by index, not by row identity.
            try
            {
                Cursor = Cursors.WaitCursor;
                tspSearchDoc.Text = "Поиск" + Environment.NewLine + "документов";
                // Only the index is kept. If rows above it were deleted, a different row ends up
                // current after the reload.
                var pos = nomenRowBindingSource.Count > 0 ? nomenRowBindingSource.Position : 0;   
                // Sorted by BeginDate year descending, then organization name, index and name.
                // Rows with no BeginDate have a null year, which sorts lowest and so comes last in
                // descending order.
                NomenclatureList = new NomenclatureFactory()
                    .FetchNomenclatureList().OrderByDescending(n => n.BeginDate?.Year).ThenBy(n => n.DisplayOrgName).ThenBy(n => n.IndexNmc).ThenBy(n => n.Name).ToList();
                // Setting the data source to null first makes the binding source rebind to the new
                // list, instead of keeping state from the previous one.
                nomenRowBindingSource.DataSource = null;
                nomenRowBindingSource.DataSource = NomenclatureList;
                // The old position is restored only while it is still inside the new list.
                // Otherwise the binding source keeps its default first row.
                if (nomenRowBindingSource.Count > 0 && nomenRowBindingSource.Count > pos)
                    nomenRowBindingSource.Position = pos;
                UpdateRowCountLabel();
                RefreshToolbar();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Обновить лейбл с количеством записей в номенклатуре дел (табличный вид).
        /// </summary>
        private void UpdateRowCountLabel()
        {
            // AllowUserToAddRows is false, so no placeholder row is counted.
            lblRowCount.Text = $"Количество строк: {dgvNomen.Rows.Count}";
        }

        /// <summary>
        /// Редактировать выбранную строку - табличный вид.
        /// </summary>
        private void EditRow()
        {
            // Edits the grid's current row after checking the Edit grant for its Id. Reloads the
            // grid on OK.
            if (nomenRowBindingSource.Count == 0)
                return;
            if (nomenRowBindingSource.Current is NomenclatureRow row)
            {
                // The check applies only to the current row, even when several rows are selected.
                if (!SecContext.Obj.IsGrantForNomenclature(NomenclaturePermissions.Edit, row.Id))
                {
                    MessageBox.Show("Недостаточно полномочий для работы с выбранным разделом номенклатуры." + '\n' +
                                    "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                        "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                if (new NomenclatureEditForm(row.Id).ShowDialog() == DialogResult.OK)
                    InitGridData();
            }
        }


        /// <summary>
        /// Обработка выбора узла контекстного меню дерева номенклатур.
        /// </summary>
        private void treeViewNomenc_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Any click selects the clicked node, because every menu handler reads SelectedNode
            // instead of the clicked node.
            treeViewNomenc.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                var cm = new ContextMenuStrip();
                // An untagged node gets only an add item. A node tagged with level None, such as
                // the synthetic top node, matches none of the branches below and gets no items.
                var tag = (NomenclatureTreeTag) e.Node.Tag;
                //Контекстное меню для раздела
                if (e.Node.Tag == null) //Top Level
                {
                    var item = new ToolStripMenuItem("Добавить раздел номенклатуры дел");
                    item.Click += MenuItemAddNomenc_Click;
                    cm.Items.AddRange(new ToolStripItem[] {item});
                }
                else  //org, department, year
                if (tag.TreeLevel == NomencTreeLevel.Year || tag.TreeLevel == NomencTreeLevel.Organization ||
                         tag.TreeLevel == NomencTreeLevel.Department)
                {
                    // The remove-all item exists on organization, year and department nodes but is
                    // visible only on an organization node.
                    var item = new ToolStripMenuItem("Добавить раздел номенклатуры дел");
                    item.Click += MenuItemAddNomenc_Click;
                    var itemRemoveAll = new ToolStripMenuItem("Удалить все разделы номенклатуры дел для организации")
                    {
                        Visible = tag.TreeLevel == NomencTreeLevel.Organization
                    };
                    itemRemoveAll.Click += MenuItemRemoveAllNomenc_Click;
                    cm.Items.AddRange(new ToolStripItem[] {item, itemRemoveAll});
                    // Only one copy direction is offered at the edges. For years 2021 to 2023, the
                    // 2023 node shows "to new period" and the 2021 node shows "to previous
                    // period", while a single year shows both. The item Tag (true for forward)
                    // tells MenuItemCopyNewPeriod_Click which way to go. The separator is hidden
                    // on a middle year, where neither item shows.
                    if (tag.TreeLevel == NomencTreeLevel.Year)
                    {
                        // Recomputed on every right-click from the year nodes currently in the
                        // tree.
                        var yp = CalcYearPosition(tag);
                        var item1 = new ToolStripMenuItem("Копировать структуру номенклатуры дел в новый период")
                        {
                            Visible = yp == YearPosition.Top || yp == YearPosition.Single,
                            Tag = true
                        };
                        item1.Click += MenuItemCopyNewPeriod_Click;
                        var item2 = new ToolStripMenuItem("Копировать структуру номенклатуры дел в предыдущий период")
                        {
                            Visible = yp == YearPosition.Bottom || yp == YearPosition.Single,
                            Tag = false
                        };
                        item2.Click += MenuItemCopyNewPeriod_Click;
                        cm.Items.AddRange(new ToolStripItem[] 
                        {new ToolStripSeparator() {Visible = yp != YearPosition.Middle}, item1, item2});
                    }
                }
                else if (tag.TreeLevel == NomencTreeLevel.Ordinary)
                {
                    // Without the Edit grant for the section, a warning replaces the menu and no
                    // menu is shown at all.
                    if (!SecContext.Obj
                        .IsGrantForNomenclature(NomenclaturePermissions.Edit, tag.Id.Value))
                    {
                        MessageBox.Show(
                            "Недостаточно полномочий для работы с выбранным разделом номенклатуры." + '\n' +
                            "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                            "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }

                    var itemEdit = new ToolStripMenuItem("Редактирование раздела номенклатуры дел");
                    itemEdit.Click += MenuItemEditNomenc_Click;
                    var itemDelete = new ToolStripMenuItem("Удаление раздела номенклатуры дел");
                    itemDelete.Click += MenuItemRemoveNomenc_Click;
                    // Enabled only while the clipboard text deserializes to a filing rule, so the
                    // clipboard is checked at menu build time.
                    var itemRuleAdd = new ToolStripMenuItem("Добавление в раздел номенклатуры дел правила из буфера обмена")
                    {
                        Enabled = CheckClipboardRules()
                    };
                    itemRuleAdd.Click += MenuItemIncludeRuleNomenc_Click;
                    // Requires the clipboard to hold ';'-separated numeric ids and the current
                    // user to have the operator grant.
                    var itemBufAdd =
                        new ToolStripMenuItem("Добавление в раздел номенклатуры дел документов из буфера обмена")
                        {
                            Enabled = HasDataInClipboad() &&
                                      SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsEdoOperator)
                        };
                    itemBufAdd.Click += MenuItemAddFromBuffer_Click;
                    var itemDocs = new ToolStripMenuItem("Список документов раздела номенклатуры дел");
                    itemDocs.Click += MenuItemViewDocs_Click;
                    var itemDocsRmv = new ToolStripMenuItem("Исключение всех документов из раздела номенклатуры дел");
                    itemDocsRmv.Click += MenuItemRemoveDocs_Click;
                    var itemDocsAdd = new ToolStripMenuItem("Добавление в раздел номенклатуры дел документов по правилу");
                    itemDocsAdd.Click += MenuItemIncludeDocs_Click;

                    var itemUserFolderAdd = new ToolStripMenuItem("Создать пользовательскую папку");
                    itemUserFolderAdd.Click += MenuItemAddUserFolder;

                    var itemUserFolderBulk =
                        new ToolStripMenuItem(
                            "Разнести документы раздела номенклатуры по пользовательским папкам");

                    itemUserFolderBulk.Click += MenuItemBulkUserFolder;


                    cm.Items.AddRange(new ToolStripItem[]
                    {
                        itemEdit, itemDelete, itemRuleAdd, new ToolStripSeparator(), itemDocs, new ToolStripSeparator(),
                        itemBufAdd, itemDocsAdd, new ToolStripSeparator(), itemUserFolderAdd, itemUserFolderBulk
                    });
                }
                else if (tag.TreeLevel == NomencTreeLevel.DocType || tag.TreeLevel == NomencTreeLevel.Counteragent ||
                         tag.TreeLevel == NomencTreeLevel.Quarter)
                {
                    // Document-type, counteragent and quarter nodes get a single list item,
                    // enabled only for a quarter node when the user has the admin grant.
                    var itemDocs = new ToolStripMenuItem("Список документов раздела номенклатуры дел");
                    itemDocs.Click += MenuItemViewDocs_Click;
                    itemDocs.Enabled = tag.TreeLevel == NomencTreeLevel.Quarter &&
                                       SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsEdoAdmin);
                    cm.Items.AddRange(new ToolStripItem[] {itemDocs});
                }
                else if (tag.TreeLevel == NomencTreeLevel.UserFolder)
                {
                    // User-folder nodes get rename, delete, list, add-documents and
                    // remove-documents items. Ownership is checked later in EditFolder.
                    var itemDocs = new ToolStripMenuItem("Изменить пользовательскую папку");
                    itemDocs.Click += MenuItemUpdateUserFolder_Click;
                    var itemRemove = new ToolStripMenuItem("Удалить пользовательскую папку");
                    itemRemove.Click += MenuItemRemoveUserFolder_Click;
                    var itemDct = new ToolStripMenuItem("Список документов пользовательской папки");
                    itemDct.Click += MenuItemViewUserFolderDocs_Click;
                    var itemAddDocs = new ToolStripMenuItem("Добавить документы раздела в пользовательскую папку");
                    itemAddDocs.Click += MenuItemAddDocumentUserFolder_Click;
                    var itemRemoveDocs = new ToolStripMenuItem("Удалить документы из пользовательской папки");
                    itemRemoveDocs.Click += MenuItemRemoveDocumentUserFolder_Click;

                    cm.Items.AddRange(new ToolStripItem[]
                        {itemDocs, itemRemove, new ToolStripSeparator(), itemDct, new ToolStripSeparator(), 
                            itemAddDocs, itemRemoveDocs
                        });
                }

                // Cursor.Position is in screen coordinates, so it is converted to tree-client
                // coordinates before the menu is shown. A new menu is built on every right-click.
                var location = treeViewNomenc.PointToClient(Cursor.Position);
                cm.Show(treeViewNomenc, location);
            }
        }

        /// <summary>
        /// Removes every section of the selected organization for one year, after confirmation.
        /// </summary>
        private void MenuItemRemoveAllNomenc_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var selectedTag = (NomenclatureTreeTag) selectedNode.Tag;
            if (selectedTag == null)
                return;

            if (selectedTag.TreeLevel != NomencTreeLevel.Organization)
                return;

            var name = selectedNode.Text.Length > 45 ? $"{selectedNode.Text.Substring(0, 45)}..." : selectedNode.Text;
            if (MessageBox.Show(
                $"Вы уверены, что хотите удалить все разделы номенклатуры дел для {name}?",
                "Удаление раздела номенклатуры дел",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The search starts at the organization node's parent, so the organization must
                // sit below a Year node. That ancestor's year is passed to the factory.
                var vn = LookParentNode(selectedNode, NomencTreeLevel.Year);
                var nomenclatureFactory = new NomenclatureFactory();
                if (nomenclatureFactory.RemoveAllNomenclature(selectedTag.Id.Value,
                    (vn.Tag as NomenclatureTreeTag).Year, out string err))
                    InitTreeData();
                else
                    MessageBox.Show(err, "Удаление раздела номенклатуры дел", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Spreads the section's documents that are not yet in any of the current user's folders
        /// into its period folders. The period number of each folder is its position in Id order.
        /// </summary>
        private void MenuItemBulkUserFolder(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var nomenData = selectedNode.Tag as NomenclatureTreeTag;
            if (nomenData == null)
                return;

            // All documents of the section are fetched, together with the ids already placed in
            // the user's folders for it.
            var docs = new NomenclatureStoryFactory().FetchNomencDocBand(nomenData.Id.Value);
            var distrib = new ObjectFolderFactory().GetObjectDocIds(nomenData.Id.Value,
                ObjectFolderScope.Nomenclature, ApplicationProperty.UserId);
            // Keeps only documents not yet placed. If none remain, an information message is shown
            // and the method stops before the final reload.
            docs = docs.Where(w => distrib.Contains(w.DocId) == false).ToList();

            if (docs.Count == 0)
            {
                MessageBox.Show($"Все документы раздела уже разнесены по пользовательским папкам",
                    "Добавление документов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Quarter and month folders anywhere under the section, each sorted by Id. A folder's
            // index in its list stands for its period: with quarter folders 40, 41, 42 and 43,
            // folder 42 receives the documents dated in quarter 3.
            var lst1 = selectedNode.Nodes.Descendants().Select(s => s.Tag as NomenclatureTreeFolderTag).Where(w => w.Special == SpecialProps.Quarter)
                .OrderBy(o => o.Id).ToList();
            var lst2 = selectedNode.Nodes.Descendants().Select(s => s.Tag as NomenclatureTreeFolderTag).Where(w => w.Special == SpecialProps.Month)
                .OrderBy(o => o.Id).ToList();
            if (lst1.Count > 0 || lst2.Count>0)
            {
                if (MessageBox.Show(
                        $"Разнести документы по пользовательским папкам за периоды?", "Добавление документов",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Quarter folders are filled only when no month folders exist. When month
                    // folders exist, only they are filled.
                    if (lst2.Count == 0)
                    {
                        foreach (var item in lst1)
                        {
                            // idx + 1 is the quarter number compared with GetQuarter of each
                            // document date. Every remaining document must have a DocDate, because
                            // .Value is read.
                            var idx = lst1.IndexOf(item);
                            var d = docs.Where(w => w.DocDate.Value.GetQuarter() == idx + 1).ToList();
                            var lstNew = new List<ObjectDocsRow>();
                            d.ForEach(doc=>lstNew.Add(new ObjectDocsRow()
                            {
                                DocFlowId = doc.DocId, 
                                InDate = DateTime.Now, 
                                ObjectFolderId = item.Id.Value
                            }));
                            new ObjectDocsFactory().SetObjectDocs(lstNew);
                        }
                    }
                    // The same scheme by month: the folder at index 0 takes January documents and
                    // the one at index 11 takes December documents.
                    foreach (var item in lst2)
                    {
                        var idx = lst2.IndexOf(item);
                        var d = docs.Where(w => w.DocDate.Value.Month == idx + 1).ToList();
                        var lstNew = new List<ObjectDocsRow>();
                        d.ForEach(doc => lstNew.Add(new ObjectDocsRow()
                        {
                            DocFlowId = doc.DocId,
                            InDate = DateTime.Now,
                            ObjectFolderId = item.Id.Value
                        }));
                        new ObjectDocsFactory().SetObjectDocs(lstNew);
                    }
                }
            }

            // Reloads even when the user declined or no period folders were found.
            InitTreeData();
        }


        /// <summary>
        /// Opens the owning section's document view in folder-removal mode. Documents the user
        /// picks are removed from the selected folder by Form_DocumentsHasBeenSelectedRemove.
        /// Nothing happens if the folder has no section ancestor.
        /// </summary>
        private void MenuItemRemoveDocumentUserFolder_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            var parentNd = LookParentNode(selectedNode, NomencTreeLevel.Ordinary);
            var nomencId = (parentNd?.Tag as NomenclatureTreeTag)?.Id;
            if (nomencId != null)
            {
                var nomenRow = NomenclatureList.FirstOrDefault(f => f.Id == nomencId);
                var folderId = (selectedNode.Tag as NomenclatureTreeTag)?.Id;
                // The tuple overload carries the section row, the folder Id and true for removal
                // mode.
                var dlg = new NomenclatureDocViewForm((nomenRow, folderId.Value, true));
                // Subscribed only for the lifetime of the modal dialog and unsubscribed as soon as
                // ShowDialog returns, so a later dialog cannot trigger this handler.
                dlg.DocumentsHasBeenSelected += Form_DocumentsHasBeenSelectedRemove;
                dlg.ShowDialog();
                dlg.DocumentsHasBeenSelected -= Form_DocumentsHasBeenSelectedRemove;
                dlg.Close();
            }
        }

        /// <summary>
        /// Shows the documents of the selected user folder in read mode (false), then reloads the
        /// tree so counts refresh.
        /// </summary>
        private void MenuItemViewUserFolderDocs_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            var parentNd = LookParentNode(selectedNode, NomencTreeLevel.Ordinary);
            if (parentNd == null)
                return;
            var nomencId = (parentNd?.Tag as NomenclatureTreeTag)?.Id;
            var folderId = (selectedNode.Tag as NomenclatureTreeTag)?.Id;
            var nomenRow = NomenclatureList.FirstOrDefault(f => f.Id == nomencId);
            // The folder Id comes from the selected node, and the section row is looked up in
            // NomenclatureList by the ancestor's Id.
            new NomenclatureDocViewForm((nomenRow, folderId.Value, false)).ShowDialog();

            InitTreeData();
        }

        /// <summary>
        /// Opens the owning section's document list in selection mode. Picked documents are linked
        /// to the selected folder by Form_DocumentsHasBeenSelectedAdd.
        /// </summary>
        private void MenuItemAddDocumentUserFolder_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            var parentNd = LookParentNode(selectedNode, NomencTreeLevel.Ordinary);
            var nomencId = (parentNd?.Tag as NomenclatureTreeTag)?.Id;
            if (nomencId != null)
            {
                var nomenRow = NomenclatureList.FirstOrDefault(f => f.Id == nomencId);
                // Only the section row and the last flag (true) are set. The type, volume and
                // show-user arguments are left empty.
                var dlg = new NomenclatureDocViewForm(nomenRow, null, null, false, true);
                dlg.DocumentsHasBeenSelected += Form_DocumentsHasBeenSelectedAdd;
                dlg.ShowDialog();
                dlg.DocumentsHasBeenSelected -= Form_DocumentsHasBeenSelectedAdd;
                dlg.Close();
            }
        }

        /// <summary>
        /// Runs while the document dialog is still modal. It removes the picked documents from the
        /// folder given by the selected node's tag, closes the dialog (which ends ShowDialog in the
        /// caller), then reloads.
        /// </summary>
        private void Form_DocumentsHasBeenSelectedRemove(object sender, UserControls.SelectDocsEventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            var tagId = (selectedNode.Tag as NomenclatureTreeTag)?.Id;
            if (tagId == null)
                return;
            List<ObjectDocsRow> objDocs = new List<ObjectDocsRow>();
            e.ReturnValue.ForEach(doc => objDocs.Add(new ObjectDocsRow()
            {
                DocFlowId = doc.DocId, InDate = DateTime.Now, ObjectFolderId = tagId.Value
            }));
            // Only the document ids are passed. The ObjectDocsRow objects serve to collect them.
            new ObjectDocsFactory().RemoveObjectDocDocs(tagId.Value, objDocs.Select(s => s.DocFlowId).ToArray());

            (sender as Form)?.Close();
            InitTreeData();
        }

        /// <summary>
        /// Links each picked document to the folder whose Id is on the selected node, then reloads
        /// and closes the dialog.
        /// </summary>
        private void Form_DocumentsHasBeenSelectedAdd(object sender, UserControls.SelectDocsEventArgs e)
        {
            var node = treeViewNomenc.SelectedNode.Tag;
            if (!(node is NomenclatureTreeTag tag))
                return;
            // Returns without linking anything when the selected node's tag has no document count.
            if (tag.DocCount == null)
                return;
            List<ObjectDocsRow> objDocs = new List<ObjectDocsRow>();
            e.ReturnValue.ForEach(doc => objDocs.Add(new ObjectDocsRow()
            {
                DocFlowId = doc.DocId, InDate = DateTime.Now, ObjectFolderId = tag.Id.Value
            }));
            new ObjectDocsFactory().SetObjectDocs(objDocs);

            InitTreeData();
            (sender as Form)?.Close();
        }

        /// <summary>
        /// Deletes the selected user folder after confirmation. A special (period) folder also asks
        /// whether to delete all matching period folders.
        /// </summary>
        private void MenuItemRemoveUserFolder_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var selectedTag = selectedNode.Tag as NomenclatureTreeFolderTag;
            if (selectedTag == null)
                return;

            if (selectedTag.TreeLevel == NomencTreeLevel.UserFolder)
            {
                if (MessageBox.Show("Удалить выбранную папку?", "Удаление папки", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    bool removeAll = false;
                    // Only folders whose Special value is not None get the second question.
                    // removeAll stays false when the user declines.
                    if (selectedTag.Special != SpecialProps.None)
                    {
                        if (MessageBox.Show(
                                "Удалить все такие же пользовательские папки за периоды?", "Удаление папки",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            removeAll = true;
                        }
                    }

                    // The tree is reloaded only when the factory reports success.
                    if (new ObjectFolderFactory().RemoveObjectFolder(selectedTag.Id.Value, removeAll))
                        InitTreeData();
                }
            }
        }

        private void MenuItemUpdateUserFolder_Click(object sender, EventArgs e)
        {
            EditFolder();
        }

        /// <summary>
        /// Renames a user folder in place. Returns false when there is no selection, no suitable
        /// tag or the user is not the folder's creator, and true otherwise, including for levels
        /// where nothing is done. Both node double-click and the context menu call it.
        /// </summary>
        private bool EditFolder()
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return false;

            var selectedTag = selectedNode.Tag as NomenclatureTreeTag;
            if (selectedTag == null)
                return false;

            if (selectedTag.TreeLevel == NomencTreeLevel.UserFolder)
            {
                var folder = new ObjectFolderFactory().GetObjectFolder(selectedTag.Id.Value);
                // The stored folder carries no year; the period folders the dialog can make are named
                // for the year of the branch the folder sits in.
                folder.Year = ExtractYearFromParentNodes(selectedNode).Value;
                // Only the creator may edit. The stored UserId is compared with the current
                // user's.
                if (folder.UserId != SecContext.Obj.CurrentUser.UserId)
                {
                    MessageBox.Show("Редактирование содержания папки доступно только ее создателю", "Недостаточно прав",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                var editForm = new UserFolderEditForm(folder);
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    // The node text is rebuilt without a reload: for folder "Акты" with DocCount
                    // 12 it becomes "Акты 12". A null count leaves a trailing space.
                    selectedNode.Text = folder.Name + " " + (selectedTag.DocCount?.ToString() ?? String.Empty);
                }
            }

            // Other levels fall through here, so a double-click on a section returns true without
            // opening this dialog.
            return true;
        }

        /// <summary>
        /// Creates a user folder under a section node, owned by the current user and scoped to that
        /// section and its year.
        /// </summary>
        private void MenuItemAddUserFolder(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var selectedTag = selectedNode.Tag as NomenclatureTreeTag;
            if (selectedTag == null)
                return;

            if (selectedTag.TreeLevel == NomencTreeLevel.Ordinary)
            {
                // ObjectId is the section Id, and Year comes from the section tag and is used when
                // the dialog builds period subfolders.
                var folder = new ObjectFolderRow()
                {
                    ObjectId = selectedTag.Id, ObjectScope = ObjectFolderScope.Nomenclature,
                    UserId = SecContext.Obj.CurrentUser.UserId, Year = selectedTag.Year
                };
                var editForm = new UserFolderEditForm(folder);
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    // A saved folder gets a positive Id. Its nodes are then built locally and
                    // appended, selected and fully expanded without a reload. Otherwise the whole
                    // view is refreshed.
                    if (folder.Id > 0)
                    {
                        var nodes = new NomenclatureTree(NomenclatureList).BuildUserFolder(folder, selectedTag.Year);
                        selectedNode.Nodes.AddRange(nodes);
                        
                        treeViewNomenc.SelectedNode = nodes.FirstOrDefault();
                        treeViewNomenc.SelectedNode.ExpandAll();
                    }
                    else
                        RefreshDataView();
                }
            }
        }

        /// <summary>
        /// Stores the filing rule JSON from the clipboard in the selected section, asking first if
        /// the section already has a non-empty rule.
        /// </summary>
        private void MenuItemIncludeRuleNomenc_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            if (selectedNode == null)
                return;

            var selectedTag = selectedNode.Tag as NomenclatureTreeTag;
            if (selectedTag == null)
                return;

            // The section is read again from the factory so the existing rule is current. A null
            // FillingRules is treated as an empty rule, so no prompt is shown.
            var nRow = new NomenclatureFactory().FetchNomenclatureList(selectedTag.Id.Value).FirstOrDefault();
            var r = nRow.FillingRules != null
                ? JsonConvert.DeserializeObject<FilingRuleObject>(nRow.FillingRules)
                : new FilingRuleObject();
            // Answering anything other than Yes keeps the existing rule and ends the method.
            if (!r.IsEmpty() &&
                MessageBox.Show(
                    $"В данном разделе номенклатуры уже содержится заполненное правило.{'\n'}Заменить его сведениями из буфера обмена?",
                    "Добавление правила в раздел", MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                DialogResult.Yes)
                return;

            // The clipboard is checked again because it may have changed since the menu was built.
            // The raw clipboard text, not a re-serialized object, is saved.
            if (CheckClipboardRules())
            {
                new NomenclatureFactory().SetFillingRules(selectedTag.Id.Value, Clipboard.GetText());
                MessageBox.Show(
                    $"Правило добавлено в раздел.",
                    "Добавление правила в раздел", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// True when the clipboard text deserializes to a non-null FilingRuleObject. Malformed JSON
        /// throws and gives false, and a JSON null also gives false.
        /// </summary>
        private static bool CheckClipboardRules()
        {
            try
            {
                var obj = JsonConvert.DeserializeObject<FilingRuleObject>(Clipboard.GetText());
                return obj != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For a section node, opens the rule-based document inclusion dialog, then refreshes the
        /// active view to show the new counts.
        /// </summary>
        private void MenuItemIncludeDocs_Click(object sender, EventArgs e)
        {
            var selectedTag = treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag;
            if (selectedTag.TreeLevel == NomencTreeLevel.Ordinary)
            {
                new LynxNomenclatureDoc(selectedTag.Id.Value).ShowDialog();
            }

            var cnt = new NomenclatureStoryFactory().FetchNomencDocIds(selectedTag.Id.Value).Count();

            // Refreshes regardless of what the dialog returned.
            RefreshDataView();
        }

        /// <summary>
        /// Unlinks all documents from the selected section after confirmation (No is the default)
        /// and updates the node text in place instead of reloading.
        /// </summary>
        private void MenuItemRemoveDocs_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Исключить все документы из раздела номенклатуры дел?", "Исключение всех документов",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                var selectedTag = treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag;
                if (selectedTag == null)
                    return;
                // The row is looked up in the list loaded by the last reload, so the section must
                // still be in NomenclatureList.
                var nomenRow = NomenclatureList.FirstOrDefault(f => f.Id == selectedTag.Id);
                var r = new NomenclatureStoryFactory().RemoveNomeclatureDoc(nomenRow.Id);
                if (r)
                {
                    // Everything from the first '(' onward is replaced by "(0)": "01-02 Акты (15)"
                    // becomes "01-02 Акты (0)". Text without '(' is left unchanged.
                    var p = treeViewNomenc.SelectedNode.Text.IndexOf('(');
                    if (p != -1)
                    {
                        var s = treeViewNomenc.SelectedNode.Text.Substring(p);
                        treeViewNomenc.SelectedNode.Text = treeViewNomenc.SelectedNode.Text.Replace(s, "(0)");
                    }
                }
            }
        }
        
        private void MenuItemPasteFromClipboar_Click(object sender, EventArgs e)
        {
            ImportFromClipboardHandler();
        }

        /// <summary>
        /// Copies every section of the selected year to a neighbouring year, along with each
        /// section's permission-block links.
        /// </summary>
        private void MenuItemCopyNewPeriod_Click(object sender, EventArgs e)
        {
            var selectedNode = treeViewNomenc.SelectedNode;
            var tag = selectedNode.Tag as NomenclatureTreeTag;
            // The clicked menu item's Tag is true for "new period" and false for "previous
            // period". It is set when the year menu is built.
            bool addToBefore = (bool) (sender as ToolStripMenuItem).Tag;
            // Recomputed here, so a year that has meanwhile become a middle year ends the method
            // without copying.
            var yp = CalcYearPosition(tag);
            int year = 1999;
            // Top copies to the year after the latest BeginDate in NomenclatureList and Bottom to
            // the year before the earliest. Example: rows from 2021 to 2023 give 2024 for the top
            // node and 2020 for the bottom one.
            if (yp == YearPosition.Top)
            {
                year = NomenclatureList.Max(m => m.BeginDate).GetValueOrDefault().Year + 1;
            } else if (yp == YearPosition.Bottom)
            {
                year = NomenclatureList.Min(m => m.BeginDate).GetValueOrDefault().Year - 1;
            }
            else if (yp == YearPosition.Single)
            {
                // With a single year, the direction decides: for 2023, forward gives 2024 and
                // backward gives 2022.
                var oldYear = NomenclatureList.Min(m => m.BeginDate).GetValueOrDefault().Year;
                year = addToBefore ? oldYear + 1 : oldYear - 1;
            }
            else
                return;
            
            if (MessageBox.Show($"Выбранная годовая структура номенклатур дел будет скопирована для {year} года.{"\n"}Продолжить?", "Копирование структуры номенклатур дел", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) !=
                DialogResult.Yes)
                return;
            
            // Every loaded row whose BeginDate year equals the node's year is copied, across all
            // organizations and departments under that year. Each row must have a BeginDate.
            var nomenList = NomenclatureList.Where(w => w.BeginDate.Value.Year == tag.Year);
            var nomencrFactory = new NomenclatureFactory();
            foreach (var nomenRow in nomenList)
            {
                // The new row gets a full-year date range and copies name, index, rule, kind,
                // remark, organization, department and storage fields. Id and document links are
                // not carried over.
                var newId = nomencrFactory.SetNomenclature(new NomenclatureRow()
                {
                    BeginDate = new DateTime(year, 1, 1), EndDate = new DateTime(year, 12, 31),
                    Name = nomenRow.Name, IndexNmc = nomenRow.IndexNmc, FillingRules = nomenRow.FillingRules,
                    Kind = nomenRow.Kind, Remark = nomenRow.Remark, SubjectId = nomenRow.SubjectId,
                    DepartamentId = nomenRow.DepartamentId, StorageDate = nomenRow.StorageDate, 
                    StorageMonth = nomenRow.StorageMonth
                });
                // The permission blocks of the source section are attached to the new section's
                // Id, so access rights follow the copy.
                var persEdit = PermNomencFactory.GetByNomencId(nomenRow.Id);
                foreach (var p in persEdit)
                {
                    PermNomencFactory.InjectNomencInMultiblock(newId, p.PermMultiBlockId);
                }
            }
            
            // One reload after all copies, so a failure partway through leaves the rows already
            // copied in place.
            InitTreeData();
        }

        /// <summary>
        /// Links documents whose ids are on the clipboard (';'-separated) to the selected section.
        /// All exceptions, including a non-numeric id, are logged only and no message is shown.
        /// </summary>
        private void MenuItemAddFromBuffer_Click(object sender, EventArgs e)
        {
            try
            {
                // Same parse as HasDataInClipboad. Here the parsed ids are kept as an array.
                var docsId = Clipboard.GetText().Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new List<long>(), (o, a) =>
                    {
                        o.Add(long.Parse(a));
                        return o;
                    }).ToArray();

                var nomencId = (treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag)?.Id;
                if (nomencId == null)
                    return;

                var docsFlowFct = new DocFlowFactory();
                var docsIdBrief = docsFlowFct.GetDocumentBriefData(docsId);

                // Every document must belong to the section's organization (its SubjectId). A
                // single foreign document stops the whole operation with a warning.
                if (docsIdBrief.Any(a => a.OrgId != NomenclatureList.FirstOrDefault(f => f.Id == nomencId.Value).SubjectId))
                {
                    MessageBox.Show($"Среди добавляемых документов есть принадлежащие другим организациям",
                        "Добавление документов", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                var nomFct = new NomenclatureStoryFactory();

                // Existing section links of these documents, both to this section and to others.
                var oldDocs = nomFct.FetchNomenclatureStoryList(docsId);
                // Links to sections other than this one. A document linked to several other
                // sections appears once per link, which is why the prompt counts distinct document
                // ids.
                var alreadyIn = oldDocs.Where(w => w.NomenclatureId != nomencId).ToList();
                // remove is true when no document is linked elsewhere or the user answers Yes, and
                // false only when the user declines. Declining keeps the old links, and the
                // documents are still linked to this section below.
                bool remove = !(alreadyIn.Count > 0 && MessageBox.Show($"Часть добавляемых документов ({alreadyIn.Select(s => s.DocFlowId).Distinct().Count()}) уже разнесена в другие разделы номенклатуры.{"\n"}Перенести их в данный раздел?", "Добавление документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes);
                int cnt = 0;
                foreach (var id in docsId)
                {
                    // Runs before the new link is written, so when moving is chosen the old link
                    // is gone first.
                    if (remove && alreadyIn.Any(a => a.DocFlowId == id))
                    {
                        nomFct.RemoveNomeclatureDoc(id);
                    }
                    // Documents already in this section are counted and skipped, so running twice
                    // adds no duplicates.
                    if (oldDocs.Any(a => a.DocFlowId == id && a.NomenclatureId == nomencId.Value   ))
                    {
                        cnt++;
                        continue;    
                    }

                    nomFct.SetNomenclature(new NomenclatureStoryRow() 
                        {DocFlowId = id, NomenclatureId = nomencId.Value, UserId = SecContext.Obj.CurrentUser.UserId, Remark = "Добавлено из буфера обмена пользователем: "+SecContext.Obj.CurrentUser.UserName}, false);
                }
                
                // Example: 5 ids with 2 already present shows "уже присутствуют: 2, Добавлено: 3".
                // When none are present, no message is shown.
                if (cnt > 0)
                    MessageBox.Show($"Из числа добавляемых документов в данном деле номенклатуры уже присутствуют: {cnt}.{'\n'}Добавлено: {docsId.Count()-cnt}.",
                        "Добавление документов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                InitTreeData();
            }
            catch (Exception ex)
            {
                // The tree is not reloaded on error, so links written before the exception are not
                // shown until the next refresh.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the document list for the selected node. Section, document-type and counteragent
        /// nodes map to ids taken from themselves and their ancestors.
        /// </summary>
        private void MenuItemViewDocs_Click(object sender, EventArgs e)
        {
            var selectedTag = treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag;
            if (selectedTag != null)
            {
                int? nomencId = null;
                int? complexId = null;
                int? volumeId = null;
                var showUser = false;
                // Section: only its own Id. Document type: its own Id as the type and its parent
                // as the section. Counteragent: its own Id as the volume, its parent as the type
                // and its grandparent as the section.
                if (selectedTag.TreeLevel == NomencTreeLevel.Ordinary)
                {
                    nomencId = selectedTag.Id;
                } else if (selectedTag.TreeLevel == NomencTreeLevel.DocType)
                {
                    complexId = selectedTag.Id;
                    nomencId = (treeViewNomenc.SelectedNode.Parent.Tag as NomenclatureTreeTag)?.Id;
                } else if (selectedTag.TreeLevel == NomencTreeLevel.Counteragent)
                {
                    volumeId = selectedTag.Id;
                    complexId = (treeViewNomenc.SelectedNode.Parent.Tag as NomenclatureTreeTag)?.Id;
                    nomencId = (treeViewNomenc.SelectedNode.Parent.Parent.Tag as NomenclatureTreeTag)?.Id;
                } else if (selectedTag.TreeLevel == NomencTreeLevel.Quarter)
                {
                    // Quarter nodes need the admin grant. They show user data and pass the quarter
                    // node's own tag Id as the section Id.
                    if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.IsEdoAdmin))
                        return;
                    showUser = true;
                    nomencId = (treeViewNomenc.SelectedNode.Tag as NomenclatureTreeTag)?.Id;
                }
                
                // A section Id not found in NomenclatureList passes null as the row. The tree is
                // reloaded after the dialog so counts refresh.
                new NomenclatureDocViewForm(NomenclatureList.FirstOrDefault(f => f.Id == nomencId), complexId,
                    volumeId, showUser, false).ShowDialog();
                InitTreeData();
            }
        }

        /// <summary>
        /// These context-menu handlers are shared by the tree and grid menus, so they dispatch on
        /// _viewMode.
        /// </summary>
        private void MenuItemRemoveNomenc_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                DeleteNode();
            else if (_viewMode == ViewMode.Grid)
                DeleteRows();
        }

        private void MenuItemEditNomenc_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                EditeNode();
            else if (_viewMode == ViewMode.Grid)
                EditRow();
        }

        private void MenuItemAddNomenc_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                AddNewNode();
            else if (_viewMode == ViewMode.Grid)
                AddNewRow();
        }

        /// <summary>
        /// Fires only when the double-click lands on a node. NodeMouseDoubleClick also fires and
        /// calls EditFolder, so EditeNode handles sections while EditFolder handles user folders,
        /// each ignoring the other's level.
        /// </summary>
        private void treeViewNomenc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((sender as TreeView)?.GetNodeAt(e.X, e.Y) != null)
            {
                EditeNode();
            }
        }

        /// <summary>
        /// The toolbar buttons dispatch the same way as the shared context-menu handlers.
        /// </summary>
        private void tspAdd_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                AddNewNode();
            else if (_viewMode == ViewMode.Grid)
                AddNewRow();
        }

        private void tspEdit_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                EditeNode();
            else if (_viewMode == ViewMode.Grid)
                EditRow();
        }

        private void tspDelete_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                DeleteNode();
            else if (_viewMode == ViewMode.Grid)
                DeleteRows();
        }

        /// <summary>
        /// Also refreshes the count label, because RefreshToolbar calls CalcNomencCount.
        /// </summary>
        private void treeViewNomenc_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshToolbar();
        }

        private void toolStripButtonAppend_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads only the active mode, without switching panels, so the tree keeps its selection
        /// and expansion through the path-key restore.
        /// </summary>
        private void toolStripMenuItemRefresh_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                InitTreeData();
            else if (_viewMode == ViewMode.Grid)
                InitGridData();
        }

        /// <summary>
        /// Enabled only with a selection in tree mode, which is what makes the dereference here
        /// hold.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            treeViewNomenc.SelectedNode.ExpandAll();
        }

        private void toolStripMenuItemExpand_Click(object sender, EventArgs e)
        {
            treeViewNomenc.SelectedNode.Collapse();
        }

        /// <summary>
        /// Переключить режим просмотра - иерархический или табличный.
        /// </summary>
        private void tsbSwitchView_Click(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Tree)
                _viewMode = ViewMode.Grid;
            else _viewMode = ViewMode.Tree;

            RefreshDataView();
        }

        /// <summary>
        /// Обработка события для вычисления значения ячейки формата даты dd.MM.yyyy (два выражения в одной дате).
        /// Вычисляемое значение - год даты для столбца "Год".
        /// </summary>
        private void dgvNomen_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // colYear has no DataPropertyName, so its text is produced here from the bound row:
            // BeginDate 2023-01-01 shows "2023", and a null BeginDate shows an empty cell.
            if (!(sender is DataGridView dgvNomen))
                return;
            // The row-index and new-row guards keep the DataBoundItem access within range.
            if (dgvNomen.Columns[e.ColumnIndex].Name == "colYear")
            {
                if (e.RowIndex >= 0 && e.RowIndex < dgvNomen.Rows.Count && !dgvNomen.Rows[e.RowIndex].IsNewRow &&
                    dgvNomen.Rows[e.RowIndex].DataBoundItem is NomenclatureRow row)
                    e.Value = row.BeginDate.HasValue ? row.BeginDate.Value.Year.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Переключить режим просмотра - иерархический или табличный.
        /// </summary>
        private void tsbSwitchView_Click_1(object sender, EventArgs e)
        {
            // The caption always names the other view, the one the next click will switch to.
            if (_viewMode == ViewMode.Tree)
            {
                _viewMode = ViewMode.Grid;
                tsbSwitchView.Text = "Иерархический вид";
            }
            else
            {
                _viewMode = ViewMode.Tree;
                tsbSwitchView.Text = "Табличный вид";
            }

            RefreshDataView();
        }

        /// <summary>
        /// Same clipboard import as the context menu path.
        /// </summary>
        private void tspPaste_Click(object sender, EventArgs e)
        {
            ImportFromClipboardHandler();
        }

        private void dgvNomen_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header row, so double-clicking a header does not open the
            // editor.
            if (e.RowIndex == -1)
                return;
            EditRow();
        }

        /// <summary>
        /// Обработка события нажатия на клавишу мыши для заполнения контекстного меню.
        /// </summary>
        private void dgvNomen_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right-clicking a cell while exactly one row is selected moves the selection to the
            // clicked row. With several rows selected the selection is kept, so delete applies to
            // all of them.
            if (!(sender is DataGridView dgvNomen))
                return;
            if (e.ColumnIndex != -1 && e.RowIndex != -1 && e.Button == MouseButtons.Right &&
                dgvNomen.SelectedRows.Count == 1)
            {
                // ClearSelection plus Selected on one row ensures SelectedRows holds exactly the
                // clicked row.
                dgvNomen.ClearSelection();
                dgvNomen.Rows[e.RowIndex].Selected = true;
                // Moving CurrentCell also moves the binding source's Current, which EditRow reads.
                // Cells[0] is colYear, which is visible, as a current cell must be.
                dgvNomen.CurrentCell = dgvNomen.Rows[e.RowIndex].Cells[0];
            }

            if (e.Button == MouseButtons.Right)
            {
                var cm = new ContextMenuStrip();

                var item1 = new ToolStripMenuItem("Редактировать раздел номенклатуры дел",
                    Properties.Resources.Edit_16x16);
                item1.Click += MenuItemEditNomenc_Click;
                cm.Items.Add(item1);

                // The caption switches to plural when more than one row is selected.
                var item2 = new ToolStripMenuItem(dgvNomen.SelectedRows.Count > 1
                    ? "Удалить выбранные разделы номенклатуры дел"
                    : "Удалить раздел номенклатуры дел", Properties.Resources.Delete_16x16);
                item2.Click += MenuItemRemoveNomenc_Click;
                cm.Items.Add(item2);
                var location = dgvNomen.PointToClient(Cursor.Position);
                cm.Show(dgvNomen, location);
            }
        }

        /// <summary>
        /// Keeps Edit and Delete in step with the grid's current row.
        /// </summary>
        private void dgvNomen_SelectionChanged(object sender, EventArgs e)
        {
            RefreshToolbar();
        }

        private void tspImportFromExcel_Click(object sender, EventArgs e)
        {
            ImportFromXlsx();
        }

        /// <summary>
        /// Excel import: a file-options dialog first, then the same import-options dialog as the
        /// clipboard path, then persistence with Excel-specific field mapping.
        /// </summary>
        private void ImportFromXlsx()
        {
            try
            {
                var selectedNode = treeViewNomenc.SelectedNode;
                // Cancelling this first dialog skips the import entirely.
                var excelOpt = new ExcelOptsForm();
                ExcelImportOpts xlOpts = null;
                if (excelOpt.ShowDialog(this) == DialogResult.OK)
                {
                    xlOpts = new ExcelImportOpts
                    {
                        StartCell = excelOpt.StartCell,
                        HeaderRowsToSkip = excelOpt.HeaderRowsToSkip,
                        FilePath = excelOpt.ExcelFilePath
                    };
                    // The file settings are passed through so the import dialog reads rows from
                    // the file instead of the clipboard.
                    var (orgId, year, nomenRows, ok) = GetDataForImport(xlOpts);
                    if (!ok)
                        return;

                    if (orgId == null || year == null)
                    {
                        MessageBox.Show("Не удалось определить организацию или год.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (nomenRows == null || nomenRows.Count == 0)
                    {
                        MessageBox.Show("Не удалось получить информацию о номенклатуре дел.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    var nomenclatureFactory = new NomenclatureFactory();
                    var cnt = 0;
                    foreach (var row in nomenRows)
                    {
                        if (row.State == NomenClipboardRow.NomenClipboardRowState.Ok
                            || row.State == NomenClipboardRow.NomenClipboardRowState.Duplicate)
                        {
                            // Unlike the clipboard path, shelf life is parsed into StorageMonth
                            // ("60" becomes 60, and "5 лет" becomes 0), the storage method is cast
                            // from an integer or 0, and Remark holds only the note.
                            var nomenRow = new NomenclatureRow()
                            {
                                SubjectId = row.SubjectId,
                                IndexNmc = row.Index,
                                Name = row.Name,
                                Kind = 0,
                                DepartamentId = row.DepartamentId,
                                BeginDate = row.BeginDate,
                                EndDate = row.EndDate,
                                StorageMonth = int.TryParse(row.ShelfLife, out int months) ? months : 0,
                                StoragePoint = row.StoragePoint,
                                Remark = row.Note,
                                StorageMethod = (DepotMethod) (int.TryParse(row.StorageMethod, out int val)
                                    ? val
                                    : 0),
                            };
                            var r = nomenclatureFactory.SetNomenclature(nomenRow);
                            if (r != 0)
                                cnt++;
                        }
                    }

                    // The selected node was captured before the dialogs. In grid mode it is null,
                    // so the name part is empty.
                    MessageBox.Show($"Добавлено {cnt} строк в номенклатуру дел за {year} год организации {ExtractOrgFromParentNodes(selectedNode).Item2}", "Загрузка номенклатуры дел из буфера обмена", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    RefreshDataView();
                }
            }
            catch (Exception ex)
            {
                // Any exception from either dialog, the file read or the saves is logged and
                // shown, and rows saved before it stay saved.
                _logger.Error(ex, "Ошибка при загрузке номенклатуры дел из файла Excel");
                MessageBox.Show("Ошибка при загрузке номенклатуры дел из файла Excel" + '\n'
                                + ex.Message, "Предупреждение", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Builds the list of matching section nodes for the search text. It does nothing in grid
        /// mode or with empty text. The search button starts hidden in the form layout.
        /// </summary>
        private void tspSearchDoc_ButtonClick(object sender, EventArgs e)
        {
            if (_viewMode == ViewMode.Grid)
                return;


            if (string.IsNullOrEmpty(toolStripTextBoxSearch.Text))
            {
                MessageBox.Show("Не заданы условия поиска", "Поиск разделов", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The matching node list is rebuilt only when the search text has changed. It is a
            // deferred query, evaluated over the nodes present when it is enumerated, and it keeps
            // the sections whose text holds the last searched text, in any letter case.
            if (savedSearchLine != toolStripTextBoxSearch.Text)
                foundTree = treeViewNomenc.Nodes.Descendants()
                    .Where(w => (w.Tag as NomenclatureTreeTag)?.TreeLevel == NomencTreeLevel.Ordinary && w.Text.ToLower().Contains(savedSearchLine.ToLower()));
            
            // Updated after the query is built. The lambda reads this field when enumerated, so
            // the stored query matches the new text.
            savedSearchLine = toolStripTextBoxSearch.Text;
        }

        /// <summary>
        /// Null until the first search, so the first non-empty search always differs and builds the
        /// query.
        /// </summary>
        private string savedSearchLine;

        private void treeViewNomenc_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Disabled section nodes cannot be selected. Disabled nodes of other levels stay
            // selectable.
            if (e.Node.Tag is NomenclatureTreeTag tag && tag.Enabled == false && tag.TreeLevel == NomencTreeLevel.Ordinary)
                e.Cancel = true;
        }

        private void treeViewNomenc_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any drag as a move. All checks on what is dropped and where happen in
            // DragDrop.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Moves a dragged user folder under another user folder, or back to the top level of its
        /// own section, by changing its parent in the store first and then moving the node on
        /// success.
        /// </summary>
        private void treeViewNomenc_DragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs.X and Y are screen coordinates and must be converted before
            // hit-testing.
            var pt = treeViewNomenc.PointToClient(new Point(e.X, e.Y));
            var node = treeViewNomenc.GetNodeAt(pt);

            // Despite its name this is the dragged node, placed in the drag data by ItemDrag. Only
            // user-folder nodes are ever dragged.
            var destNode = (TreeNode) e.Data.GetData(typeof(TreeNode));
            if (destNode == null)
                return;
            var nomenParent = LookParentNode(destNode, NomencTreeLevel.Ordinary);
            // Drops are accepted only onto a section or a user folder.
            if (!(node?.Tag is NomenclatureTreeTag tag) || (tag.TreeLevel != NomencTreeLevel.Ordinary  && tag.TreeLevel != NomencTreeLevel.UserFolder))
                return;
            // A section is valid only when it is the section that already owns the dragged folder,
            // so folders never move between sections.
            if (!(tag == null) && tag.TreeLevel == NomencTreeLevel.Ordinary && !(nomenParent == node))
                return;

            // Dropping onto one of the dragged node's direct children is refused.
            if (destNode.Nodes.Contains(node)) return;

            if (!destNode.Equals(node) && node != null)
            {
                // oldParent holds the dragged folder's own Id and newParent the target folder's
                // Id, or null when dropped on the section. Example: dragging folder 15 onto folder
                // 20 calls SetParentId(15, 20), and dropping it on its section calls
                // SetParentId(15, null).
                int oldParent = 0;
                if (destNode.Tag is NomenclatureTreeTag oldTag)
                {
                    oldParent = oldTag.Id.Value;
                }

                int? newParent = null;
                if (tag != null && tag.TreeLevel == NomencTreeLevel.UserFolder)
                {
                    newParent = tag.Id.Value;
                }

                // The tree is changed only after the store confirms, so a failed update leaves the
                // node where it was.
                bool ok = new ObjectFolderFactory().SetParentId(oldParent, newParent);
                if (ok)
                {
                    // Remove then Add moves the existing node and its subtree without a reload,
                    // keeping its expansion.
                    destNode.Remove();
                    node.Nodes.Add(destNode);
                    node.Expand();
                }
            }
        }

        private void treeViewNomenc_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only user-folder nodes start a drag. The TreeNode itself is the drag data that
            // DragDrop reads back by type.
            if (!(e.Item is TreeNode tn) || 
                (!(tn.Tag is NomenclatureTreeTag tag) || tag.TreeLevel != NomencTreeLevel.UserFolder))
                return;
            DoDragDrop(e.Item, DragDropEffects.Move);
        }
        
        /// <summary>
        /// Returns the nearest ancestor with the given level, starting from the parent, so the node
        /// itself is never returned. Returns null when no ancestor matches. The node must not be
        /// null.
        /// </summary>
        private TreeNode LookParentNode(TreeNode node, NomencTreeLevel treeLevel)
        {
            // Unlike the Extract methods, this search excludes the starting node.
            TreeNode parentNd = node.Parent;
            while (true)
            {
                if (parentNd == null)
                {   
                    return null;
                }
                if (parentNd.Tag is NomenclatureTreeTag tag)
                {
                    if (tag.TreeLevel == treeLevel)
                    {
                        return parentNd;
                    }
                }

                parentNd = parentNd.Parent;
            }
        }

        /// <summary>
        /// Classifies the given year among all year nodes in the tree: years 2021, 2022 and 2023
        /// give Bottom, Middle and Top. Every node in the tree must carry a NomenclatureTreeTag,
        /// because each tag is dereferenced.
        /// </summary>
        private YearPosition CalcYearPosition(NomenclatureTreeTag tag)
        {
            var years = treeViewNomenc.Nodes.Descendants().Where(w=>(w.Tag as NomenclatureTreeTag).TreeLevel == NomencTreeLevel.Year)
                .Select(s => s.Tag as NomenclatureTreeTag);
            // Single depends on the number of year nodes, not distinct years, so two nodes with
            // the same year count as two.
            if (years.Count() == 1)
                return YearPosition.Single;
            // Top is tested before Bottom, so with two years the later one is Top and the earlier
            // one Bottom.
            if (tag.Year == years.Max(m=>m.Year))
                return YearPosition.Top;
            if (tag.Year == years.Min(m => m.Year))
                return YearPosition.Bottom;
            return YearPosition.Middle;
        } 

        /// <summary>
        /// Number of documents in sections for the current user, as reported by the factory. It is
        /// compared between Load and close.
        /// </summary>
        private int CalcDoc()
        {
            return new NomenclatureStoryFactory().CalcNomeclatureDoc(SecContext.Obj.CurrentUser.UserId);
        }

        /// <summary>
        /// Snapshot taken at Load and compared at user close.
        /// </summary>
        private int DocInNomencs { get; set; }

        /// <summary>
        /// Raised with true when the count at close differs from the count at Load, so subscribers
        /// can refresh their own totals.
        /// </summary>
        public event EventHandler<bool> DocCountBeenChanged;

        private void NomenclatureTreeForm_Load(object sender, EventArgs e)
        {
            // Taken after the constructor has already loaded the tree, so it reflects the starting
            // state.
            DocInNomencs = CalcDoc();
        }

        private void NomenclatureTreeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close is checked. Other close reasons skip the recount and
            // never raise the event.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                int cnt = CalcDoc();
                if (DocInNomencs == cnt)
                    return;
                DocCountBeenChanged?.Invoke(this, true);
            }
        }

        /// <summary>
        /// Works together with treeViewNomenc_MouseDoubleClick, which handles sections. EditFolder
        /// acts only on user folders.
        /// </summary>
        private void treeViewNomenc_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            EditFolder();
        }
    }
}
