/*
 * Handles the main window's navigation tree and what hangs off it. Selecting a node turns the
 * node's tag into a context object (BankRossii, portfolio, nomenclature or general navigation),
 * pairs it with the filter from CalcBandFilter, and passes both to OpenDocumentBand; changing the
 * route combo box repeats this for the current node. A text search over organization and
 * counterparty nodes keeps its state in _searchFor, _foundNodes and _foundIndex, and the search
 * button, Enter, F3, Ctrl+F3 and the clear button all read or reset that state. When the form is
 * shown it runs the start wizard if configured, checks the database connection and warns about old
 * backups. The remaining handlers open dialogs, some of them only for administrators.
 */
#region Using directives

using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Forms.MessageForm;
using QuasaNex.Domain;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Forms;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.DossierForms.Upload;
using QuasaNex.Forms.Other.License;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.Other.Profiles;
using QuasaNex.Forms.Other.StartWizard;
using QuasaNex.Forms.Statistics;
using QuasaNex.Forms.Users;
using QuasaNex.Forms.UserControls;
using QuasaNex.Services;
using QuasaNex.UserActivity.Logger;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactCertificate;

#endregion Using directives

namespace QuasaNex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds one top-level tree node per organization that TreeViewFactory.GetOrgs returns for
        /// the given year and quarter, labelled with the short name after TrimOrgPrefix and tagged
        /// as Organization with the organization Id as a string. If there are no organizations, the
        /// result is an empty array.
        /// </summary>
        public static TreeNode[] BuildOrgsView(int year, int quarter)
        {
            var inner = new List<TreeNode>();

            foreach (var subj in TreeViewFactory.GetOrgs(year, quarter))
            {
                var inner_subnode = new TreeNode
                {
                    Text = subj.Short_Name.TrimOrgPrefix(),
                    Tag = new NavTreeTag
                    {
                        NodeType = NavTreeNodeType.Organization,
                        Id = subj.Id.ToString(),
                    },
                };

                // Adds a single placeholder child ("loading data") tagged with NodeType None and
                // an empty Id. A node with at least one child shows an expand button in a
                // TreeView, so each organization looks expandable before its real children exist.
                inner_subnode.Nodes.Add(new TreeNode
                {
                    Text = "Загрузка данных ...",
                    Tag = new NavTreeTag
                    {
                        NodeType = NavTreeNodeType.None,
                        Id = string.Empty,
                    },
                });

                inner.Add(inner_subnode);
            }

            return inner.ToArray();
        }

        private void AdjustPanelOption(object tag)
        {
            // The options panel is hidden only for BankRossii nodes. Any other tag, including null
            // for nomenclature nodes, makes it visible again.
            panelOption.Visible = !(tag is BankRossiiTreeTag);
        }

        /// <summary>
        /// Every branch ends the same way: build a context from the selected node, take the current
        /// band filter from CalcBandFilter, and call OpenDocumentBand. Only the kind of context
        /// differs. Tags that are not a NavTreeTag fall to the nomenclature checks, and a tag that
        /// matches none of the types opens nothing.
        /// </summary>
        private void treeViewMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //Если выделенный элемент равен NUll, то обновлять ничего не нужно.
            if (e.Node == null)
            {
                return;
            }

            // При выборе элемента дерева меняем информационную строку
            RefreshStatusBar();

            // The 'as' cast yields null for nomenclature tags, and the tag == null branch below
            // relies on that. AdjustPanelOption also receives that null and shows the panel.
            var tag = e.Node.Tag as NavTreeTag;
            AdjustPanelOption(tag);

            //Если тег у выделенного элиента типа "NavTreeTag"...
            if (tag != null)
            {               
                // The BankRossii and portfolio checks come before the general branch so that these
                // tag types get their own context types instead of the plain NavTreeContext.
                if (tag is BankRossiiTreeTag)//Если тег выделенного элемента соответствует личному кабинету Банка России
                {
                    BankRossiiTreeContext ctx = CreateBankRossiiTreeContext(e.Node);  //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter();  //Создаём фильтр для полосы документов
                    OpenDocumentBand(ctx, filter);
                }
                else if (tag is PortfolioTreeTag) //Если тег выделенного элемента соответствует Дерину Документов
                {
                    PortfolioTreeContext portCtx = CreatePortfolioTreeContext(e.Node); //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter(); //Создаём фильтр для полосы документов
                    OpenDocumentBand(portCtx, filter);
                }
                else
                {
                    // Если панель опций еще не отображается
                    if (!panelOption.Visible)
                    {
                        panelOption.Visible = true;
                    }

                    NavTreeContext treeContext = CreateNavTreeContext(e.Node);  //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter();  //Создаём фильтр для полосы документов
                    OpenDocumentBand(treeContext, filter);
                }
            }
            else
            {
                // These two checks are independent ifs rather than else-if, so the node's tag is
                // tested against both nomenclature tag types.
                if (e.Node.Tag is NomenclatureTreeFolderTag)  // Если выбранный узел как тэг содержит номенклатурный контекст
                {
                    NomenclatureTreeContext nomencTreeCtx = CreateNomencTreeContext(e.Node);  //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter();  //Создаём фильтр для полосы документов
                    OpenDocumentBand(nomencTreeCtx, filter);   //Создаём полосу документов для работы с данными выделенного узла
                }

                if (e.Node.Tag is NomenclatureTreeTag) // Если выбранный узел как тэг содержит номенклатурный контекст
                {
                    NomenclatureTreeContext nomencTreeCtx = CreateNomencTreeContext(e.Node);  //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter();  //Создаём фильтр для полосы документов
                    OpenDocumentBand(nomencTreeCtx, filter);   //Создаём полосу документов для работы с данными выделенного узла
                }
            }
        }

        /// <summary>
        /// Replaces whatever document band sits in panelDocumentBand with a new PortfolioBand for
        /// the given context and tries to keep the same document selected. For example, if the old
        /// band is on document 42 and SelectedDocumentId is 0, the new band is positioned on 42. If
        /// SelectedDocumentId is 7, it is positioned on 7. With no old band and SelectedDocumentId
        /// 0, DocumentId becomes 0.
        /// </summary>
        private void OpenPortfolioBand(PortfolioTreeContext portCtx)
        {
            try
            {
                // The existing band is looked up before anything is removed, because its current
                // document supplies the position to restore and it has to be cleared and disposed
                // afterwards.
                var ub = panelDocumentBand.Controls.OfType<DocumentBand>().FirstOrDefault();  //Получить объект доступа к набору данных для работы с гридом документов

                long? docId = ub?.CurrentDoc?.DocId;  //Сохранить  Ид выбранного узлапапки
                // A nonzero SelectedDocumentId takes priority over the old band's current
                // document.
                if (SelectedDocumentId != default(long))  //Если выбран документ
                {
                    docId = SelectedDocumentId;  //То в сохранённый Ид выбранного узла папки записываем SelectedDocumentId
                }

                PortfolioBand portUct = null;                                       //Создаём ссылку для флаги загрузки полосы документов
                SavedPosition savedPosition = new SavedPosition                     //Сохраняем позицию документа
                {
                    DocumentId = docId ?? 0,                                        //Перепнчислить Ид текущего документа
                    Reason = RefreshReason.None                                     //Причина перепнчисления - Нет
                };

                // The new band is constructed before the old controls are removed. If the
                // constructor throws, the catch block runs while the old band is still on the
                // panel.
                portUct = new PortfolioBand(portCtx, string.Empty, 0, null, savedPosition);    //Создаём новую полосу портфеля документов

                // Every UserControl that GetAllControls returns for the panel is detached here.
                // The old DocumentBand is then cleared and disposed separately, because Remove
                // only detaches a control and does not free it.
                panelDocumentBand
                    .GetAllControls<UserControl>()                                  //Уничтожить все члены полосы документов
                    .ForEach(fe =>
                {
                    panelDocumentBand.Controls.Remove(fe);
                });

                // Полосу документов, создавать по новой, если надо, несмотря а то что помечена как Dispose
                if (ub != null)
                {
                    ub.ClearData();
                    ub.Dispose();
                }

                // Dock must be Fill and BringToFront is called so the new band covers the whole
                // panel area above any remaining controls.
                panelDocumentBand.Controls.Add(portUct);  //Присоединяем полосу документов как дочерний элемент формы
                portUct.Dock = DockStyle.Fill;  //Свойство динамического размещения полосы документов на форме
                portUct.BringToFront();         //Перемещаем полосу документов на передний план
            }
            catch (Exception ex)
            {
                // Failures are logged and reported to the user, who is told to refresh the
                // document hierarchy. Nothing is rethrown.
                _logger.Error(ex);
                MessageBox.Show(@"Не удалось получить список документов. Обновите иерархию документов.", @"Список документов",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the portfolio context and, as a side effect, writes the node's place in the
        /// portfolio tree into tssLabel1. A node whose tag is not a PortfolioTreeTag gets an empty
        /// Id, NodeType None and ObjectId left at its default, and the label is not touched.
        /// </summary>
        private PortfolioTreeContext CreatePortfolioTreeContext(TreeNode node)
        {
            var treeCtx = new PortfolioTreeContext();                                       // Создаём экземпляр PortfolioTreeContext
            var tag = node.Tag as PortfolioTreeTag;                                         // Переводим тэш треноды в тэг портфеля

            treeCtx.CurrentMode = treeViewMode;

            // ObjectId depends on the node type. A Portfolio node has no object of its own and
            // gets 0. A Schoolbag node's string Id must be a decimal integer because it goes
            // through int.Parse. A Simplebag node uses its separate SimpleBagId. Any other type
            // gets 0.
            treeCtx.CurrNodeId = tag != null ? tag.Id : string.Empty;                       //Если наш тэг равен нулю пустой тэг, если ни Id тэга
            treeCtx.CurrNodeType = tag?.NodeType ?? NavTreeNodeType.None;                   // Если тэг не пустой, тогда типом узла является тип узла тэга, иначе NavTreeNodeType.None
            if (tag != null)
            {
                // Выбираем Id объекта
                treeCtx.ObjectId = tag.NodeType == NavTreeNodeType.Portfolio ? 0 
                    : tag.NodeType == NavTreeNodeType.Schoolbag ? int.Parse(tag.Id)         //Если тегом портфеля являеться school, то treeCtx.ObjectId конвертируем Id как Int32
                    : tag.NodeType == NavTreeNodeType.Simplebag ? tag.SimpleBagId
                    : 0;

                if (tag.NodeType == NavTreeNodeType.Portfolio)
                {
                    tssLabel1.Text = node.Text;
                    tssLabel1.Visible = true;
                }
                else if (tag.NodeType == NavTreeNodeType.Schoolbag)
                {
                    // The label is built from the node and its ancestors. For a Simplebag node "B"
                    // under Schoolbag "S" under Portfolio "P", it reads "P | Организация: S |
                    // Портфель: B". The ?. operators turn a missing ancestor into empty text
                    // instead of an exception.
                    tssLabel1.Text = $@"{node.Parent?.Text} | Организация: {node.Text}";
                    tssLabel1.Visible = true;
                }
                else if (tag.NodeType == NavTreeNodeType.Simplebag)
                {
                    tssLabel1.Text = $@"{node.Parent?.Parent?.Text} | Организация: {node.Parent?.Text} | Портфель: {node.Text}";
                    tssLabel1.Visible = true;
                }
            }

            return treeCtx;
        }

        /// <summary>
        /// Fills a NomenclatureTreeContext from the node's NomenclatureTreeTag according to the
        /// tree level. Year, Department and NormaDocument nodes look up their Subject ancestor
        /// through NomenclatureTree.GetParentNode to obtain SubjectId. Any exception in the try
        /// block is discarded, so the caller receives the context with only the fields set before
        /// the failure.
        /// </summary>
        private NomenclatureTreeContext CreateNomencTreeContext(TreeNode node)
        {
            var treeCtx = new NomenclatureTreeContext();                                    // Создаём экземпляр NomenclatureTreeContext

            try
            {

                var tag = node.Tag as NomenclatureTreeTag;
                treeCtx.NomencTreeLevel = tag.TreeLevel;

                if (tag.TreeLevel == NomencTreeLevel.Subject)                               // Если первый уровень номенклатуры
                {
                    treeCtx.SubjectId = tag.Id.Value;                                       //Присваиваем Id Субъекта
                }
                else if (tag.TreeLevel == NomencTreeLevel.Year)                             // Если Год
                {
                    treeCtx.Year = tag.Year;
                    var oSubject = NomenclatureTree.GetParentNode(node, NomencTreeLevel.Subject).Tag as NomenclatureTreeTag;

                    // A Subject ancestor whose tag has no Id gives SubjectId 0.
                    treeCtx.SubjectId = oSubject.Id.HasValue ? oSubject.Id.Value : 0; //Если Id первой палки не пустой, то subjectId = Id первой палки, иначе = 0
                }
                else if (tag.TreeLevel == NomencTreeLevel.Department)                       // Если Отдел
                {
                    treeCtx.Year = tag.Year;
                    var oSubject = NomenclatureTree.GetParentNode(node, NomencTreeLevel.Subject).Tag as NomenclatureTreeTag;

                    treeCtx.SubjectId = oSubject.Id.HasValue ? oSubject.Id.Value : 0;
                    // Department Id mapping: a null Id gives 0, an Id of 0 gives -1, and any other
                    // Id is kept. For example, 5 stays 5 and 0 becomes -1, so a real department Id
                    // of 0 is distinguishable from having no department at all.
                    treeCtx.DepartmentId = tag.Id.HasValue ? (tag.Id.Value == 0 ? -1 : tag.Id.Value) : 0;   // Если Id отдела есть то если он равен нулю -1, иначе Id отдела, иначе =0
                }
                else if (tag.TreeLevel == NomencTreeLevel.Nomenclature)                     // Если Номенклатура
                {
                    treeCtx.NomenclatureId = tag.Id.HasValue ? tag.Id.Value : 0;                              // Присваиваем Id номенклатуры

                }
                else if (tag.TreeLevel == NomencTreeLevel.NormaDocument)                    // Если нормативный документ
                {
                    treeCtx.Year = tag.Year;
                    var oSubject = NomenclatureTree.GetParentNode(node, NomencTreeLevel.Subject).Tag as NomenclatureTreeTag;

                    treeCtx.SubjectId = oSubject.Id.HasValue ? oSubject.Id.Value : 0; //Если Id первой палки не пустой, то subjectId = Id первой палки, иначе = 0
                }

                else if (tag.TreeLevel == NomencTreeLevel.Folder)                             // Если выбранна Папка Номенклатуры
                {
                    // Unlike the other levels, the Folder level reads Id.Value directly, so a
                    // Folder tag without an Id throws and ends up in the empty catch below.
                    treeCtx.NomenclatureFolderId = tag.Id.Value;
                }
                else
                {
                    // Any level not listed above sets NomenclatureId to -1.
                    treeCtx.NomenclatureId = -1; //Если выбран текущий жокумент в связанных документах, то присваиваем -1 
                }

            }
            catch 
            {
                
            }
            
            return treeCtx;
        }

        private void ToolStripMenuItemProfile_Click(object sender, EventArgs e)
        {
            ProfileForm frm = new ProfileForm();
            // The handler is attached before ShowDialog so that events raised while the modal
            // dialog is open reach the status bar label.
            frm.ProfileInfo += Form_ProfileInfo;
            frm.ShowDialog();
        }

        private void Form_ProfileInfo(object sender, ProfileInfoArgs e)
        {
            tsslCurrentConnectionName.Text = e.StatusInfo;
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog(this);
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            // Refresh rebuilds the tree through TreeViewModeChange rather than reloading only the
            // selected node.
            TreeViewModeChange();
        }

        private void tsbExpand_Click(object sender, EventArgs e)
        {
            if (treeViewMain.SelectedNode != null)
            {
                // A selected node whose tag prints as "TopLevel" expands the whole tree. Any other
                // selected node expands only its own subtree. The tree gets the focus back
                // afterwards so the selection stays highlighted.
                if (treeViewMain.SelectedNode.Tag.ToString() == "TopLevel")
                {
                    treeViewMain.ExpandAll();
                }
                else
                {
                    treeViewMain.SelectedNode.ExpandAll();
                }

                treeViewMain.Focus();
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (treeViewMain.SelectedNode != null)
            {
                // Uses the same "TopLevel" test as expand: on the top level the whole tree
                // collapses, otherwise only the selected node does.
                if (treeViewMain.SelectedNode.Tag.ToString() == "TopLevel")
                {
                    treeViewMain.CollapseAll();
                }
                else
                {
                    treeViewMain.SelectedNode.Collapse();
                }

                treeViewMain.Focus();
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Decides between starting a search and stepping through existing results. With no results
        /// it searches. If the box text, trimmed and upper-cased, differs from the last search, it
        /// asks before replacing the results, and answering No leaves everything as it was. With
        /// the same text, it advances to the next result if the selection is already one of the
        /// results, otherwise it lets GetNodeForSelected pick the node to select.
        /// </summary>
        private void btnTreeSearch_Click(object sender, EventArgs e)
        {
            if (_foundNodes.Count > 0)
            {
                if (_searchFor != tbTreeSearch.Text.Trim().ToUpper())
                {
                    var res = MessageBox.Show("Очистить результаты поиска и начать новый?", "Новый поиск",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                        TreeSearch();
                }
                else
                {
                    var contained = _foundNodes.Any(a => a == treeViewMain.SelectedNode);
                    if (contained)
                    {
                        // The index stops at the last result and does not wrap. With 3 results and
                        // _foundIndex at 2, another click reselects the third result.
                        if (_foundIndex < _foundNodes.Count - 1)
                            _foundIndex++;
                        NavigateToSearchResult();
                    }
                    else
                    {
                        treeViewMain.SelectedNode = GetNodeForSelected(treeViewMain.SelectedNode, false);
                        treeViewMain.Select(); //Вернуть фокус на дерево, чтобы оставались видны выделенные узлы
                    }
                }
            }
            else
            {
                TreeSearch();
            }
        }

        /// <summary>
        /// Runs a fresh search. Old highlights are cleared first, even when the new text is blank,
        /// so a whitespace-only search simply clears the previous one. Matches are painted yellow,
        /// the index is reset to the first match, and the Next button is enabled only when
        /// something was found.
        /// </summary>
        private void TreeSearch()
        {
            try
            {
                ClearTreeSearch();
                // The stored search text is trimmed and upper-cased so that later comparisons with
                // the box text, and the case-insensitive match in SearchRecursive, use the same
                // normalised form.
                _searchFor = tbTreeSearch.Text.Trim().ToUpper();

                if (!string.IsNullOrWhiteSpace(_searchFor))
                {
                    bool searchInProgress = false;

                    SearchRecursive(_searchFor, ref searchInProgress);

                    if (!_foundNodes.Any())
                    {
                        MessageBox.Show($@"Не удалось найти ""{tbTreeSearch.Text}"".", @"Результат поиска", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        _foundIndex = 0;
                        foreach (var node in _foundNodes)
                        {
                            node.BackColor = Color.Yellow;
                        }
                        treeViewMain.SelectedNode = GetNodeForSelected(treeViewMain.SelectedNode, false);
                        btnTreeSearchNext.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, @"Ошибка при поиске в дереве");
                MessageBox.Show(@"Ошибка при поиске:" + '\n' + ex.Message, @"Баланс-2: Архив ЭДО", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                // If the search fails, the result list is emptied so that Next, F3 and the search
                // button treat the state as having no results.
                _foundNodes.Clear();
            }
            finally
            {
                // The finally block returns the focus to the tree on every path, so the yellow and
                // selected nodes stay visible even after a message box.
                treeViewMain.Select(); //Вернуть фокус на дерево, чтобы оставались видны выделенные узлы
            }
        }

        /// <summary>
        /// Selects the result at _foundIndex. ElementAtOrDefault returns null when the index is
        /// past the end, for example after the list was emptied, and the user then gets a not-found
        /// message instead of an exception.
        /// </summary>
        private void NavigateToSearchResult()
        {
            try
            {
                var found = _foundNodes.ElementAtOrDefault(_foundIndex);
                if (found != null)
                {
                    treeViewMain.SelectedNode = found;
                }
                else
                {
                    MessageBox.Show(@"Не удалось найти """ + tbTreeSearch.Text + @""".",
                    @"Результат поиска", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                treeViewMain.Select();  //Вернуть фокус на дерево, чтобы оставались видны выделенные узлы
            }
        }

        /// <summary>
        /// Despite its name, this overload does not recurse: it filters every node that
        /// treeViewMain.Nodes.Descendants() yields and replaces _foundNodes with a new list. Only
        /// nodes with a NavTreeTag of type Organization or CounterAgent can match, either when
        /// their Inn starts with the search text or when their upper-cased text contains it.
        /// Searching "77" matches an Inn beginning with "7701", and searching "BANK" matches a node
        /// titled "Central Bank".
        /// </summary>
        private void SearchRecursive(string  searchFor, ref bool searchInProgress)
        {
            if (!searchInProgress)
                searchInProgress = true;
            _foundNodes = treeViewMain.Nodes.Descendants().Where(w =>
   {
       var tag = w.Tag as NavTreeTag;
       if (tag != null && (tag.NodeType == NavTreeNodeType.Organization ||
                           tag.NodeType == NavTreeNodeType.CounterAgent))
           return (tag.Inn != null && tag.Inn.StartsWith(searchFor)) ||
                  w.Text.ToUpper().Contains(searchFor);
       return false;
   }).ToList();
        }

        /// <summary>
        /// Walks the given nodes depth-first and only starts collecting once it reaches the
        /// currently selected node, so matches that come before the selection in traversal order
        /// are skipped. Every node visited must carry a NavTreeTag, and every Organization or
        /// CounterAgent node whose text does not match must have a non-null Inn, because the casts
        /// and StartsWith are applied directly.
        /// </summary>
        private void SearchRecursive(IEnumerable nodes, string searchFor, ref bool searchInProgress)
        {
            foreach (TreeNode childNode in nodes)
            {
                if (!searchInProgress && childNode == treeViewMain.SelectedNode)
                    searchInProgress = true;

                if (searchInProgress &&
                    (((NavTreeTag)childNode.Tag).NodeType == NavTreeNodeType.Organization ||
                     ((NavTreeTag)childNode.Tag).NodeType == NavTreeNodeType.CounterAgent))
                {
                    if (childNode.Text.ToUpper().Contains(searchFor) ||
                        ((NavTreeTag)childNode.Tag).Inn.StartsWith(searchFor))
                    {
                        _foundNodes.Add(childNode);
                    }
                }

                // A node that has children but is not expanded is expanded and immediately
                // collapsed again. This raises the tree's expand and collapse events while leaving
                // the node's visible state as it was before the walk continues into its children.
                if (childNode.Nodes.Count > 0 && !childNode.IsExpanded)
                {
                    childNode.Expand();
                    childNode.Collapse();
                }

                SearchRecursive(childNode.Nodes, searchFor, ref searchInProgress);
            }
        }

        private void btnTreeSearchClear_Click(object sender, EventArgs e)
        {
            tbTreeSearch.Text = string.Empty;
            ClearTreeSearch();
            tbTreeSearch.Focus();
        }

        private void ClearTreeSearch()
        {
            // The colours must be reset before the list is cleared, because the list is the only
            // record of which nodes were highlighted. Color.Empty makes each node use the tree's
            // own background again.
            foreach (var node in _foundNodes)
            {
                node.BackColor = Color.Empty;
            }
            _foundNodes.Clear();
            _foundIndex = 0;
            btnTreeSearchNext.Enabled = false;
        }

        private void tbTreeSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter runs a search unless there are results for different text and the user
                // declines to replace them. Unlike the search button, pressing Enter with
                // unchanged text starts the search over from the first match instead of advancing.
                if(!(_searchFor != tbTreeSearch.Text.Trim().ToUpper() && _foundNodes.Count > 0 && MessageBox.Show("Очистить результаты поиска и начать новый?", "Новый поиск",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes))
                    TreeSearch();
            }
        }

        // Операции с базой данных
        private void ToolStripMenuItemDbClean_Click(object sender, EventArgs e)
        {
            try
            {
                // The tree is rebuilt and success is reported only when ExecuteClear returns true.
                // A false result closes silently.
                if (Services.ClearDb.ClearDbService.ExecuteClear())
                {
                    TreeViewModeChange();
                    MessageBox.Show(@"Удаление сведений из базы данных завершено.", @"Очистка базы данных", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                string msg = "Ошибка при удалении данных из БД";
                _logger.Error(ex, msg);
                MessageBox.Show(msg + ":\n\n" + ex.Message, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ToolStripMenuItemUsers_Click(object sender, EventArgs e)
        {
            // The administrator check comes before the dialog is created, so non-administrators
            // never open UserManagement. miAdminPerm_Click below applies the same check and opens
            // the same dialog.
            if (!SecContext.Obj.IsAdmin)
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\n" +
                                "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            UserManagement userManagement = new UserManagement();
            userManagement.ShowDialog();
        }

        private void toolStripMenuScan_Click(object sender, EventArgs e)
        {
        }

        private void miAdminPerm_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsAdmin)
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\n" +
                                "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                    "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            UserManagement userManagement = new UserManagement();
            userManagement.ShowDialog();
        }

        private void miChangeUserPassword_Click(object sender, EventArgs e)
        {
            PasswordChangeForm pform = new PasswordChangeForm();
            // The password change is written to the user action log only when the dialog closes
            // with OK. Cancelling logs nothing.
            if (pform.ShowDialog(this) == DialogResult.OK)
            {
                UserActionLogger.Obj.Write(UserActionType.UserPasswordIsChanged,
                    "Пользователь изменил пароль");
                MessageBox.Show("Пароль изменен.", "Смена пароля", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }
      
        private void treeViewMain_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 moves to the next result and Ctrl+F3 to the previous one. The index is clamped at
            // both ends without wrapping. Other modifier combinations, such as Shift+F3, do
            // nothing here. With no results the key is not marked handled, so the tree processes
            // it normally.
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.F3)
            {
                if (_foundNodes.Count > 0)
                {
                    if (_foundIndex < _foundNodes.Count - 1)
                        _foundIndex++;
                    NavigateToSearchResult();
                    // Handled together with SuppressKeyPress also stops the KeyPress event, so the
                    // tree does not act on F3 itself.
                    e.Handled = true; //Подавляем необходимость нажатия для вызова события связанного с клавиатурой
                    e.SuppressKeyPress = true;
                }
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.F3)
            {
                if (_foundNodes.Count > 0)
                {
                    if (_foundIndex > 0)
                        _foundIndex--;
                    NavigateToSearchResult();
                    e.Handled = true; //Подавляем необходимость нажатия для вызова события связанного с клавиатурой
                    e.SuppressKeyPress = true;
                }
            }
        }

    private void ToolStripMenuItemOutlookLoad_Click(object sender, EventArgs e)
        {
            // MessageBox.Show is modal, so the DrugOutlook dialog opens only after this message
            // has been dismissed.
            MessageBox.Show("В разработке");
            new DrugOutlook().ShowDialog();
        }

        private void ToolStripMenuItemExamineDiadocDocs_Click(object sender, EventArgs e)
        {
            new CompleteDocuments().ShowDialog();
        }

        private void toolStripMenuStat_Click(object sender, EventArgs e)
        {
            StatForm statForm = new StatForm();
            statForm.ShowDialog(this);
        }

        /// <summary>
        /// Startup sequence: the optional start wizard, followed by a tree rebuild because the
        /// wizard's settings may change what the tree shows; then the profile; then the database
        /// connection check; then the backup-age check; and in debug builds only, a notice about
        /// certificates.
        /// </summary>
        private void MainForm_Shown_1(object sender, EventArgs e)
        {
            //Запускаем приветственный экран при первом обращении
            if (LocalSettings.Instance.LaunchStartWizard)
            {
                new StartWizardForm().ShowDialog();
                TreeViewModeChange();
            }

            InitProfile();

            if (!CheckDb())
            {
                MessageBox.Show("Ошибка соединения с базой данных программы. Приложение будет закрыто.\n" +
                                @"Необходимо проверить параметры подключения к БД в конфигурационном файле, а также" +
                                @" то, что БД запущена и к ней обеспечен сетевой доступ.", @"Соединение с БД",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }

            // Проверка, выполнялась ли сегодня проверка резервной копии базы данных
            var lastCheckDate = LocalSettings.Instance.BackupDbLastCheckDate;

            // Если проверка еще не выполнялась сегодня
            if (lastCheckDate.Date != DateTime.Today)
            {
                // A backup interval of 0 or less turns the check off. In that case today's date is
                // not recorded as checked either.
                var backupTimeSpanDays = LocalSettings.Instance.DbBackupTimespan;
                if (backupTimeSpanDays > 0)
                {
                    var dbBackupDateString = DbInfoFactory.GetLastBackupDate();

                    string msg = string.Empty;
                    // Резервное копирование базы данных еще не производилось
                    if (dbBackupDateString == null)
                    {
                        msg = "Резервное копирование базы данных еще не производилось.";
                    }
                    else
                    {
                        // Проверка интервала, через который нужно сделать резервную копию
                        if (DateTime.Today.Subtract(dbBackupDateString.Value.Date).Days > backupTimeSpanDays)
                            msg = $"Последнее резервное копирование базы данных производилось {DateTime.Today.Subtract(dbBackupDateString.Value.Date).Days} дней(я) назад.";
                    }

                    // The message appears only if LastBackupMessage is still true. Whatever the
                    // user chooses in the form is saved back into the same setting.
                    if (!string.IsNullOrEmpty(msg) && LocalSettings.Instance.LastBackupMessage)
                    {
                        var messageInfo = new MessageInfo
                        {
                            Caption = "Резервное копирование базы данных",
                            Message = msg,
                            BoolProperty = LocalSettings.Instance.LastBackupMessage
                        };
                        new MessageForm(messageInfo).ShowDialog();
                        // BoolProperty comes back as "show again" (the box's "do not show again" unticked).
                        LocalSettings.Instance.LastBackupMessage = messageInfo.BoolProperty;
                    }

                    // The date is recorded whether or not a message was shown, so the check runs
                    // at most once per day while the interval is positive.
                    LocalSettings.Instance.BackupDbLastCheckDate = DateTime.Today;
                }
            }

            if (ApplicationProperty.IsDebug)
            {
                tsslRichInfo.Alignment = ToolStripItemAlignment.Right;

                int toEnrichInterval = LocalSettings.Instance.ToEnrichInterval;
                // Counts the DocflowCertificateRows across every certificate record that
                // FetchCertificateForDoc returns for the window from today to ToEnrichInterval
                // days ahead, called with an empty document Id array. Two records with 3 and 4
                // rows give 7.
                int qty = CertificateFactory
                    .FetchCertificateForDoc(new long[0], DateTime.Today, DateTime.Today.AddDays(toEnrichInterval))
                    .Aggregate(0, (n, a) => n + a.DocflowCertificateRows.Count());
                // The label is made visible only when the count is positive. Otherwise it keeps
                // its previous visibility and text.
                if (qty > 0)
                {
                    tsslRichInfo.Visible = true;
                    tsslRichInfo.Text = qty > 0
                        ? string.Format("В течение {0} дней закончится возможность обогащения эл. подписей для {1} документов",
                            toEnrichInterval, qty)
                        : string.Empty;
                }
            }
        }

        private void toolStripMenuItemLicentiat_Click(object sender, EventArgs e)
        {
            new Forms.Other.License.License().ShowDialog();
        }

        private void toolStripMenuItemeReply_Click(object sender, EventArgs e)
        {
            new DocumentReply().ShowDialog();
        }

        /// <summary>
        /// Reopens the document band for the node that is already selected, so that the new route
        /// choice reaches OpenDocumentBand through CalcBandFilter. Without a selected node nothing
        /// happens. Only portfolio, other NavTreeTag and NomenclatureTreeTag nodes are handled
        /// here.
        /// </summary>
        private void comboBoxRoute_SelectedIndexChanged(object sender, EventArgs e)
        {
            TreeNode node = treeViewMain.SelectedNode;
            if (node == null) return;
            var tag = node.Tag as NavTreeTag;   //Переводим в файле проводника выбранный узел как NavTreeTag объект

            if (tag != null)  //Если тэг у выбранного файла есть
            {
                if (tag is PortfolioTreeTag)     //И если тэг это Тег Портфеля
                {
                    PortfolioTreeContext portCtx = CreatePortfolioTreeContext(node); //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter();  //Создаём фильтр для полосы документов
                    OpenDocumentBand(portCtx, filter); //Создаём полосу документов для работы с данными выделенного узла
                }
                else
                {
                    // Если панель опций еще не отображается
                    if (!panelOption.Visible)
                    {
                        panelOption.Visible = true;
                    }

                    NavTreeContext treeContext = CreateNavTreeContext(node);    //Создаём контекст заполненный данными о выделенном узле дерева
                    BandViewFilter filter = CalcBandFilter();   //Создаём фильтр для полосы документов
                    OpenDocumentBand(treeContext, filter);      //Создаём полосу документов для работы с данными выделенного узла
                }
            }
            else if (node.Tag is NomenclatureTreeTag)
            {
                var nomencTreeCtx = CreateNomencTreeContext(node);  //Создаём контекст заполненный данными о выделенном узле дерева
                var filter = CalcBandFilter();  //Создаём фильтр для полосы документов
                OpenDocumentBand(nomencTreeCtx, filter);   //Создаём полосу документов для работы с данными выделенного узла
            }

            treeViewMain.SelectedNode = node;
        }
    }
}
