/*
 * Shows a list of documents (DocReview rows) for whichever tree context was passed to Activate,
 * and offers the document operations for the selected rows. InitAsync queries TreeViewFactory on a
 * worker thread, puts the result in BindingSourceDoc as a sortable list and binds the grid
 * straight to that list, so grid row indexes match list indexes. It then reapplies the user's
 * saved column layout and sort from the "MainGridColumns" grid setting, applies visibility rules
 * that depend on the context, and reselects Position. Column layout is saved through
 * SaveColumnProperty: width changes save at once, and reordering saves after a 500 ms debounce
 * timer. The context menu is rebuilt on every right-click, and operations that change data call
 * InitAsync again to reload.
 */
using Newtonsoft.Json;
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.FactUser;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.UserActivity.Logger;
using QuasaNex.ExportXml;
using QuasaNex.Forms.FormHelper;
using QuasaNex.Forms.GroupDoc;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.SchemeForms;
using QuasaNex.MainTreeViewer;
using QuasaNex.Scheme;
using QuasaNex.Services.Tag.Forms;
using QuasaNex.Upload;
using QuasaNex.Properties;
using QuasaNex.DocumentOperation;
using Autofac;
using QuasaNex.Interface.DomainLogic;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using QuasaNex.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuasaNex.Forms.UserControls
{
    public partial class DocumentBand : UserControl
    {
        /// <summary>
        /// Class-level NLog logger; failures while applying the saved layout, while exporting
        /// printouts and in the archive-service handlers are logged here rather than thrown.
        /// </summary>
        internal readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Debounce timer for saving column order, created only in the parameterized constructor.
        /// Every ColumnDisplayIndexChanged restarts it and its Tick saves once, so a drag that
        /// shifts several display indexes writes the setting a single time after 500 ms of quiet.
        /// </summary>
        readonly Timer dbUpdateTimer;
        /// <summary>
        /// One entry per grid column in the JSON list stored under the "MainGridColumns" user
        /// setting; InitAsync matches entries back to columns by ColumnName.
        /// </summary>
        public class ColumnSetting
        {
            public string ColumnName { get; set; }
            public bool Visibility { get; set; }
            /// <summary>
            /// Holds DisplayIndex, the on-screen position, not the column's Index in the
            /// collection.
            /// </summary>
            public int PositionIdx { get; set; }
            public int Width { get; set; }
            /// <summary>
            /// Item1 tells whether this column was the grid's sorted column and Item2 holds the
            /// SortOrder as an int. SaveColumnProperty fills it only for the sorted column, so
            /// every other entry keeps the default (false, 0).
            /// </summary>
            public (bool, int) IsSorted { get; set; }
        }
        /// <summary>
        /// Context for the navigation tree. Activate assigns one of these four fields per call and
        /// never clears the others, so when several are set InitAsync loads from the first non-null
        /// one in the order navigation, portfolio, nomenclature, BankRossii.
        /// </summary>
        QuasaNex.Forms.NavTree.NavTreeContext _navtreeCtx;
        QuasaNex.Forms.NavTree.PortfolioTreeContext _portreeCtx;
        QuasaNex.Forms.NavTree.NomenclatureTreeContext _nomenclatureCtx;
        protected QuasaNex.Forms.NavTree.BankRossiiTreeContext _bankRossiiCtx;
        /// <summary>
        /// Filter passed to every TreeViewFactory query this control makes, except
        /// ShowDocsInPacket_Click, which builds its own.
        /// </summary>
        BandViewFilter bandFilter;
        /// <summary>
        /// Cast from the int given to the constructor; passed to the last-loaded, document and
        /// nomenclature queries but not to the packet or portfolio queries.
        /// </summary>
        readonly DocumentRoute _docRoute;
        /// <summary>
        /// Public flag checked after data loading ends; when set, InitAsync clears the grid and
        /// returns without binding the result.
        /// </summary>
        public bool IsUnloaded = false;
        /// <summary>
        /// Column widths captured when the control loads, keyed by column Name. They are the
        /// baseline ColumnWidthChanged compares against and the values buttonColumnDefault_Click
        /// restores. A column added later, such as the briefcase-note column, has no entry.
        /// </summary>
        private Dictionary<string, int> originalColumnWidths = new();

        /// <summary>
        /// When true, InitAsync shows the wait form during loading; otherwise the load runs with
        /// only the wait cursor.
        /// </summary>
        public bool IntroWorkedOut { get; set; }

        /// <summary>
        /// Builds only the designer controls; dbUpdateTimer, bandFilter, the contexts and Position
        /// stay null.
        /// </summary>
        public DocumentBand()
        {
            InitializeComponent();
        }

        /// <summary>
        /// docRoute is cast to DocumentRoute and used by the data queries; position, when given,
        /// names the document InitAsync reselects after the first load.
        /// </summary>
        public DocumentBand(string title, int docRoute, BandViewFilter bandFilter, SavedPosition position = null)
        {
            InitializeComponent();

            this.bandFilter = bandFilter;
            Position = position;
            _docRoute = (DocumentRoute)docRoute;
            // Replaces the designer placeholder text of the title label.
            lbTitle.Text = "Документы в базе данных:";
            toolTipColumn.SetToolTip(buttonColumn, "Настройка отображения видимости колонок списка");
            toolTipColumn.SetToolTip(buttonColumnWidthDefault, "Сброс пользовательской настройки ширин колонок списка");
            toolTipColumn.SetToolTip(buttonColumnSortNull, "Сброс сортировки колонок списка");
            toolTipColumn.SetToolTip(buttonColumnReorder, "Сброс пользовательского порядка колонок списка");

            // A 500 ms quiet period before the column order is written to the user setting.
            dbUpdateTimer = new Timer
            {
                Interval = 500
            };
            dbUpdateTimer.Tick += DbUpdateTimer_Tick;


            dataGridViewBand.ColumnDisplayIndexChanged += dataGridViewBand_ColumnDisplayIndexChanged;


        }

        /// <summary>
        /// Created by the first data load and reused afterwards; each load replaces its DataSource
        /// with a new SortableBindingListExt&lt;DocReview&gt;. The menu handlers read
        /// BindingSourceDoc[row.Index], which gives the row's item because the grid is bound to the
        /// same list.
        /// </summary>
        protected BindingSource BindingSourceDoc { get; set; }
        /// <summary>
        /// Document to reselect after the next reload, with the reason; set by callers, by
        /// OpenDocForm and by GetValidPeriodForSignHandler.
        /// </summary>
        public SavedPosition Position { get; protected set; }

        /// <summary>
        /// Document behind the grid's current row, or null when there is no current row.
        /// </summary>
        public DocReview CurrentDoc
        {
            get
            {
                return (DocReview)this.dataGridViewBand.CurrentRow?.DataBoundItem;
            }
        }

        /// <summary>
        /// Generic, so any context object can be passed; a type that matches none of the four
        /// branches returns without loading anything.
        /// </summary>
        public void Activate<T>(T treeContext)
        {
            if (treeContext is NavTreeContext && !(treeContext is BankRossiiTreeContext))  // a Bank of Russia context is a NavTreeContext too
            {
                _navtreeCtx = treeContext as NavTreeContext;

            }
            else if (treeContext is PortfolioTreeContext)
            {
                _portreeCtx = treeContext as PortfolioTreeContext;
            }
            else if (treeContext is NomenclatureTreeContext)
            {
                _nomenclatureCtx = treeContext as NomenclatureTreeContext;
            }
            else if (treeContext is BankRossiiTreeContext)
            {
                _bankRossiiCtx = treeContext as BankRossiiTreeContext;
            }
            else { return; }

            // InitAsync is async void, so Activate returns as soon as loading reaches its first
            // await and does not see load errors.
            InitAsync();
        }

        /// <summary>
        /// Full reload: it loads the data for the active context, binds it, reapplies the saved
        /// column layout and sort, sets context-dependent column visibility and restores the saved
        /// position. Being async void, every caller continues once the load starts, not once it
        /// ends.
        /// </summary>
        protected async void InitAsync()
        {
            // Reset before each load because only GetDataPortfolio sets it true; it decides the
            // briefcase-note column below and the printout filter in MenuItemDownloadPrint_Click.
            thisPortfolioForRequest = false;
            this.panel1.BackColor = Constants.ColorPanelBackground;
            this.BackColor = Constants.ColorPanelBackground;
            this.statusStrip1.BackColor = Constants.ColorPanelBackground;
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // Timing record; points are added after loading and after post-processing, and the
            // record is stored in WatchFact.Elapsings at the end.
            var elapsed = new Elapsing { Info = $"Главная форма. Метод {nameof(InitAsync)}", Start = DateTime.Now };
            // With auto-generation off, only the designer columns and the optional briefcase-note
            // column appear; DocReview properties without a column are not shown.
            dataGridViewBand.AutoGenerateColumns = false;

            // The previous cursor is kept so that it can be put back after binding.
            Cursor curcur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // The wait form is disposed as soon as the query finishes, before binding and layout
            // work.
            using (var waitForm = new WaitFormSrv())
            {
                if (IntroWorkedOut)
                {
                    waitForm.Show(this.ParentForm, "Загрузка списка документов ...", "Пожалуйста, подождите");
                }
                // Only one loader runs; the order of these checks sets the precedence when more
                // than one context field is set.
                if (_navtreeCtx != null) { await GetData(); }
                else if (_portreeCtx != null) { await GetDataPortfolio(); }
                else if (_nomenclatureCtx != null) { await GetDataNomenclature(); }
                else if (_bankRossiiCtx != null) { await GetDataBankRossii(); }
            }

            elapsed.ElapsePoint.Add("Получение данных для списка", stopwatch.Elapsed.ToString());

            // Checked after the await because the flag can be set while the query runs.
            if (IsUnloaded)
            {
                ClearData();
                return;
            }

            // Binds the grid to the list itself rather than to the BindingSource, so sorting the
            // list and sorting the grid act on the same object.
            dataGridViewBand.DataSource = BindingSourceDoc.DataSource;

            Cursor.Current = curcur;

            // Reads the current user's grid settings with the key "MainGridColumns" and uses only
            // the first row found; with no row the designer layout stays.
            var setting = new UserSettingFactory().GetUserSetting(
                SecContext.Obj.CurrentUser.UserId,
                new[] { SettingType.Grid },
                "MainGridColumns").FirstOrDefault();

            if (setting != null)
            {
                try
                {
                    // The handlers are detached while saved widths and DisplayIndex values are
                    // applied. Each assignment raises ColumnWidthChanged or
                    // ColumnDisplayIndexChanged, which would save at once or restart the save
                    // timer and write back a half-applied layout.
                    dataGridViewBand.ColumnDisplayIndexChanged -= dataGridViewBand_ColumnDisplayIndexChanged;
                    dataGridViewBand.ColumnWidthChanged -= dataGridViewBand_ColumnWidthChanged;
                    // Malformed JSON throws here; the catch below logs it and the columns keep the
                    // designer layout.
                    var loadColumns = JsonConvert.DeserializeObject<List<ColumnSetting>>(setting.Value);
                    var allColumns = dataGridViewBand.Columns.Cast<DataGridViewColumn>();
                    foreach (var item in loadColumns)
                    {
                        // Matched by column Name; a saved entry for a column that is not present,
                        // such as the briefcase-note column in a non-request view, is skipped.
                        var cur = allColumns.FirstOrDefault(f => f.Name == item.ColumnName);
                        if (cur is null) continue;
                        // Width, visibility and position are applied in that order for each saved
                        // entry, in the order the entries were saved.
                        cur.Width = item.Width;
                        cur.Visible = item.Visibility;
                        cur.DisplayIndex = item.PositionIdx;
                        // SaveColumnProperty marks at most one entry as sorted, so this branch
                        // normally runs for one column.
                        if (item.IsSorted.Item1)
                        {
                            string property = cur?.DataPropertyName;
                            var direction = dataGridViewBand.SortedColumn;
                            // Item2 is cast back to the SortOrder enum, where Ascending is 1 and
                            // Descending is 2; a stored 2 gives a descending sort.
                            var sortdir = (System.Windows.Forms.SortOrder)item.IsSorted.Item2;

                            if (!String.IsNullOrEmpty(property))
                            {
                                // Looks up the bound property on DocReview; when the column's
                                // DataPropertyName names no DocReview property, pd is null and no
                                // sort is applied.
                                PropertyDescriptor pd = TypeDescriptor.GetProperties(typeof(DocReview))[property];
                                if (pd != null)
                                {
                                    // Everything other than Descending, including None (0),
                                    // becomes an ascending sort.
                                    ListSortDirection listsortdir = sortdir == SortOrder.Descending ?
                                        ListSortDirection.Descending : ListSortDirection.Ascending;

                                    ((IBindingList)(BindingSourceDoc.DataSource as SortableBindingListExt<DocReview>)).ApplySort(pd, listsortdir);
                                    // Sorting through the grid as well makes it record
                                    // SortedColumn and SortOrder, which SaveColumnProperty reads
                                    // later, and shows the sort glyph on the header.
                                    dataGridViewBand.Sort(cur, listsortdir);
                                }
                            }


                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged; whatever part of the layout was applied before the
                    // failure stays in place.
                    _logger.Error(ex);
                }
                finally
                {
                    // Reattached in finally so that a malformed or partly applied saved layout
                    // still leaves width and reorder saving active.
                    dataGridViewBand.ColumnDisplayIndexChanged += dataGridViewBand_ColumnDisplayIndexChanged;
                    dataGridViewBand.ColumnWidthChanged += dataGridViewBand_ColumnWidthChanged;
                }

            }

            // Layout is suspended while column visibility and the column set change, then resumed
            // after the position is restored.
            dataGridViewBand.SuspendLayout();

            // The department column shows for any nomenclature view, or for a navigation view in
            // department mode that is not the last-loaded list. For example, a department-mode
            // navigation context in LastLoaded mode hides it.
            colDepartment.Visible = _nomenclatureCtx != null ||
                                    (_navtreeCtx != null &&
                                     _navtreeCtx.IsDepartmentView &&
                                     _navtreeCtx.CurrentMode != TreeViewMode.LastLoaded);

            // These rules run after the saved layout, so they override saved visibility. The
            // last-update column stays visible only when there is no portfolio context and the
            // navigation context is in LastLoaded mode; a null navigation context also hides it.
            if (_portreeCtx != null || _navtreeCtx?.CurrentMode != TreeViewMode.LastLoaded)
            {
                ColumnLastUpdate.Visible = false;
            }

            // The archive-flag column follows the local setting that controls whether documents
            // marked as deleted are shown.
            ColumnIsArchive.Visible = LocalSettings.Instance.ViewArchiveDoc;

            // The briefcase-note column exists only for a request portfolio and is removed in
            // every other view.
            if (thisPortfolioForRequest) { addColBriefcaseNote(); }
            else { removeColBriefcaseNote(); }

            if (Position != null)
            {
                // Finds the saved document in the new list; when it is no longer there, the check
                // below skips reselection.
                var item = ((SortableBindingListExt<DocReview>)BindingSourceDoc.DataSource).FirstOrDefault(f => f.DocId == Position.DocumentId);
                int itemPos = ((SortableBindingListExt<DocReview>)BindingSourceDoc.DataSource).IndexOf(item);
                if (itemPos != -1)
                {
                    // Selects the row and makes its first cell current.
                    MatchRow(itemPos);
                    if (Position.Reason == RefreshReason.ChangeProperties)
                    {
                        // For a ChangeProperties refresh, the current cell moves to the last
                        // visible column in display order, so the grid scrolls horizontally to
                        // show that side of the row.
                        var colIdx = dataGridViewBand.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None).Index;
                        dataGridViewBand.CurrentCell = dataGridViewBand.Rows[itemPos].Cells[colIdx];
                    }
                }
            }
            dataGridViewBand.ResumeLayout();
            elapsed.ElapsePoint.Add("Постобработка", stopwatch.Elapsed.ToString());

            WatchFact.Elapsings.Add(elapsed);
            stopwatch.Stop();
        }

        /// <summary>
        /// True only for a Simplebag portfolio node holding exactly one scheme whose case is
        /// "request"; set on the worker thread inside GetDataPortfolio and reset at the start of
        /// each InitAsync.
        /// </summary>
        private bool thisPortfolioForRequest;

        /// <summary>
        /// Adds the column at most once. It is created hidden, added, right-aligned, moved to
        /// display position 1 (the second position on screen) and then shown.
        /// </summary>
        private void addColBriefcaseNote()
        {
            if (ColBriefcaseNote is null)
            {
                ColBriefcaseNote = new DataGridViewTextBoxColumn
                {
                    DataPropertyName = cDataPropertyName,
                    HeaderText = "№ по списку",
                    Name = cColBriefcaseNote,
                    ReadOnly = true,
                    Visible = false,
                    Width = 50,
                };
                this.dataGridViewBand.Columns.Add(ColBriefcaseNote);
                ColBriefcaseNote.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                ColBriefcaseNote.DisplayIndex = 1;
                ColBriefcaseNote.Visible = true;
            }
        }

        /// <summary>
        /// Hides and removes the column, then drops the reference so that the next request view
        /// creates a fresh column.
        /// </summary>
        private void removeColBriefcaseNote()
        {
            if (ColBriefcaseNote != null)
            {
                ColBriefcaseNote.Visible = false;
                if (dataGridViewBand.Columns.Contains(ColBriefcaseNote))
                {
                    dataGridViewBand.Columns.Remove(ColBriefcaseNote);
                }
                ColBriefcaseNote = null;
            }

        }

        /// <summary>
        /// Binds the optional column to DocReview.BriefcaseNote.
        /// </summary>
        private const string cDataPropertyName = "BriefcaseNote";
        /// <summary>
        /// Name of the optional column; dataGridViewBand_SortCompare recognizes the column by this
        /// name.
        /// </summary>
        private const string cColBriefcaseNote = "ColBriefcaseNote";

        /// <summary>
        /// Null whenever the optional column is not in the grid.
        /// </summary>
        DataGridViewTextBoxColumn ColBriefcaseNote = null;




        /// <summary>
        /// Overridable loader that InitAsync picks when only the BankRossii context is set; in this
        /// class the body does nothing.
        /// </summary>
        protected virtual async Task GetDataBankRossii()
        {

        }

        /// <summary>
        /// Builds the nomenclature criteria from the tree level and queries on a worker thread.
        /// Each level adds filters: Company sets OrgId, Year adds Year, Department also adds DepId,
        /// Nomenclature uses only NomencId, and the exception level uses OrgId and Year. A folder
        /// node bypasses the criteria and queries by folder id.
        /// </summary>
        private async Task GetDataNomenclature()
        {
            var docList = await Task.Run(() =>
            {
                var criteria = new NomenclatureCriteria
                {
                    NomencTreeLevel = _nomenclatureCtx.NomencTreeLevel
                };
                if (_nomenclatureCtx.NomencTreeLevel == NomencTreeLevel.LevelCompany)
                {
                    criteria.OrgId = _nomenclatureCtx.SubjectId;
                }
                else if (_nomenclatureCtx.NomencTreeLevel == NomencTreeLevel.LevelYear)
                {
                    criteria.OrgId = _nomenclatureCtx.SubjectId;
                    criteria.Year = _nomenclatureCtx.Year;
                }
                else if (_nomenclatureCtx.NomencTreeLevel == NomencTreeLevel.LevelDepartment)
                {
                    criteria.OrgId = _nomenclatureCtx.SubjectId;
                    criteria.Year = _nomenclatureCtx.Year;
                    criteria.DepId = _nomenclatureCtx.DepartmentId;
                }
                else if (_nomenclatureCtx.NomencTreeLevel == NomencTreeLevel.LevelNomenclature)
                {
                    criteria.NomencId = _nomenclatureCtx.NomenclatureId;
                }
                else if (_nomenclatureCtx.NomencTreeLevel == NomencTreeLevel.LevelNomenclatureException)
                {
                    criteria.OrgId = _nomenclatureCtx.SubjectId;
                    criteria.Year = _nomenclatureCtx.Year;
                }

                else if (_nomenclatureCtx.NomencTreeLevel == NomencTreeLevel.LevelNomenclatureFolderDoc)
                {
                    // Returns early, so the criteria built above are not used for a folder node.
                    return TreeViewFactory.GetNomenclatureFolderDocs(_nomenclatureCtx.NomenclatureFolderId, _docRoute, bandFilter);
                }

                return TreeViewFactory.GetNomenclatureDocs(criteria, _docRoute, bandFilter);


            });

            // The BindingSource is created on the first load and reused afterwards.
            if (BindingSourceDoc is null)
            {
                BindingSourceDoc = new BindingSource();

            }

            // Subscribed before DataSource is assigned, so the assignment itself raises
            // DataSourceChanged and updates the document count in the status bar.
            this.BindingSourceDoc.DataSourceChanged += BindingSourceDoc_DataSourceChanged;
            BindingSourceDoc.DataSource = docList.ToSortableBindingList();
        }

        /// <summary>
        /// Detaches the grid from the list and empties both the grid and the BindingSource;
        /// InitAsync calls it when the control was flagged as unloaded during loading.
        /// </summary>
        public void ClearData()
        {
            if (this.dataGridViewBand.DataSource != null)
            {
                this.dataGridViewBand.DataSource = null;
                this.dataGridViewBand.Rows.Clear();
            }

            if (BindingSourceDoc != null)
            {
                BindingSourceDoc.DataSourceChanged -= BindingSourceDoc_DataSourceChanged;
                BindingSourceDoc.Clear();
                this.BindingSourceDoc.DataSource = null;
            }
        }

        /// <summary>
        /// Selects row idx alone and makes its first cell current. An index past the last row is
        /// ignored, and exceptions are swallowed; setting CurrentCell to a cell in a hidden column,
        /// for example, throws InvalidOperationException.
        /// </summary>
        private void MatchRow(int idx)
        {
            try
            {
                if (this.dataGridViewBand.Rows.Count > idx)
                {
                    this.dataGridViewBand.ClearSelection();
                    this.dataGridViewBand.Rows[idx].Selected = true;
                    this.dataGridViewBand.CurrentCell = this.dataGridViewBand.Rows[idx].Cells[0];
                }
            }
            catch { }
        }

        



        /// <summary>
        /// Loads documents for the navigation tree on a worker thread: the last-loaded list, a
        /// packet, or documents filtered by organization, counterparty, year, quarter and
        /// department.
        /// </summary>
        private async Task GetData()
        {

            var docList = await Task.Run(() =>
            {
                if (_navtreeCtx.CurrNodeType == NavTreeNodeType.LastLoaded)
                {
                    return TreeViewFactory.GetLastLoadDocs(_docRoute, bandFilter);
                }
                else if (_navtreeCtx.CurrNodeType == NavTreeNodeType.Packet)
                {
                    // The context holds ids as text; blank text becomes 0, and non-numeric text
                    // makes int.Parse throw FormatException, which reaches InitAsync through the
                    // await.
                    int orgIdPacket = string.IsNullOrWhiteSpace(_navtreeCtx.OrgId) ? 0 : int.Parse(_navtreeCtx.OrgId);
                    return TreeViewFactory.GetPacketDocs(_navtreeCtx.PacketId, orgIdPacket, bandFilter);
                }
                else
                {
                    // Each blank value becomes 0, so a node with only an organization set passes
                    // counterparty, year and quarter as 0.
                    int orgId = string.IsNullOrWhiteSpace(_navtreeCtx.OrgId) ? 0 : int.Parse(_navtreeCtx.OrgId);
                    int counterpId = string.IsNullOrWhiteSpace(_navtreeCtx.CounteragentId) ? 0 : int.Parse(_navtreeCtx.CounteragentId);
                    int curYear = string.IsNullOrWhiteSpace(_navtreeCtx.Year) ? 0 : int.Parse(_navtreeCtx.Year);
                    int curQuarter = string.IsNullOrWhiteSpace(_navtreeCtx.Quarter) ? 0 : int.Parse(_navtreeCtx.Quarter);


                    return TreeViewFactory.GetDocuments(orgId, counterpId, curYear, curQuarter, _docRoute, bandFilter, depId: _navtreeCtx.DepartmentId);
                }
            });

            if (BindingSourceDoc is null)
            {
                BindingSourceDoc = new BindingSource();
            }

            this.BindingSourceDoc.DataSourceChanged += BindingSourceDoc_DataSourceChanged;
            BindingSourceDoc.DataSource = docList.ToSortableBindingList();
        }

        /// <summary>
        /// Finds the portfolio's schemes and collects the documents they reference: a Schoolbag
        /// node queries by MasterId and a Simplebag node by SchemeId. Any other node type keeps an
        /// empty SchemeCriteria.
        /// </summary>
        private async Task GetDataPortfolio()
        {

            var findedDocReview = await Task.Run(() =>
            {
                var ids = new long[] { };
                int defaultOrgId = 0;
                // отображение в рамках выбранного портфеля
                SchemeCriteria criteria = new SchemeCriteria();
                if (_portreeCtx.CurrNodeType == NavTreeNodeType.Schoolbag)
                {
                    criteria = new SchemeCriteria { MasterId = _portreeCtx.ObjectId };
                }
                else if (_portreeCtx.CurrNodeType == NavTreeNodeType.Simplebag)
                {
                    criteria = new SchemeCriteria { SchemeId = _portreeCtx.ObjectId };
                }

                var sxCollection = SchemeFactory.FetchShortSchemeData(criteria);
                // Set on the worker thread before the query, so InitAsync sees it after the await
                // and adds the briefcase-note column.
                thisPortfolioForRequest = isThisPortfolioForRequest(sxCollection);
                if (thisPortfolioForRequest)
                {
                    // Flattens the (Id, DocName) pairs from every scheme's XML into one array; two
                    // schemes listing 3 and 2 documents give 5 pairs, and repeats are kept.
                    var tuples = sxCollection.Aggregate(new List<(long Id, string DocName)>(), (o, sx) => { o.AddRange(SchemeTree.GetDocTuples(sx.XmlScheme)); return o; }).ToArray();
                    return TreeViewFactory.GetPortfolioForRequest(defaultOrgId, tuples, bandFilter);
                }
                else
                {
                    // Same flattening, but with document ids only for an ordinary portfolio.
                    ids = sxCollection.Aggregate(new List<long>(), (o, a) => { o.AddRange(SchemeTree.GetDocId(a.XmlScheme)); return o; }).ToArray();

                    return TreeViewFactory.GetPortfolioDocs(defaultOrgId, ids, bandFilter);
                }
            });

            if (BindingSourceDoc is null)
            {
                BindingSourceDoc = new BindingSource();
            }

            this.BindingSourceDoc.DataSourceChanged += BindingSourceDoc_DataSourceChanged;
            BindingSourceDoc.DataSource = findedDocReview.ToSortableBindingList();
        }

        /// <summary>
        /// All three conditions are needed: a Simplebag node, exactly one scheme, and that scheme's
        /// case equal to "request".
        /// </summary>
        private bool isThisPortfolioForRequest(SchemeCollection sxCollection)
        {
            return
              _portreeCtx.CurrNodeType == NavTreeNodeType.Simplebag &&
                1 == sxCollection.Count &&
                "request" == SchemeTree.GetSchemeCase(sxCollection.First().XmlScheme);
        }

        /// <summary>
        /// Recomputes the status-bar count for the BindingSource that raised the event.
        /// </summary>
        protected void BindingSourceDoc_DataSourceChanged(object sender, EventArgs e)
        {
            var binding = sender as BindingSource;
            DocCounter(binding);
        }

        /// <summary>
        /// Writes the count of loaded documents to the status bar. A count equal to or above
        /// MaxRowsCountInGrid is reported as the first N documents shown; with a limit of 500,
        /// exactly 500 rows is read as a truncated list. The number of selected rows is appended
        /// when more than one is selected.
        /// </summary>
        private void DocCounter(BindingSource binding)
        {
            if (binding.Count >= LocalSettings.Instance.MaxRowsCountInGrid)
            {
                this.toolStripStatusLabelCount.Text = $"Показаны первые {LocalSettings.Instance.MaxRowsCountInGrid} документов";
            }
            else
            {
                this.toolStripStatusLabelCount.Text = $"Документов: {binding.Count}";
            }
            if (this.dataGridViewBand.SelectedRows.Count > 1)
            {
                this.toolStripStatusLabelCount.Text += $"; Отмечено документов: {this.dataGridViewBand.SelectedRows.Count};";
            }
        }

        /// <summary>
        /// A right-click on a data cell, while exactly one row is selected, moves the selection to
        /// the clicked row, so the context menu acts on it. With several rows selected, the
        /// selection is kept so the menu applies to all of them. The second click of a double-click
        /// is ignored.
        /// </summary>
        private void dataGridViewBand_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Clicks > 1)
            {
                return;
            }

            var dv = sender as DataGridView;
            if (dv is null)
            {
                return;
            }
            if (e.ColumnIndex != -1 && e.RowIndex != -1 && e.Button == MouseButtons.Right &&
                dv.SelectedRows.Count == 1)
            {
                dv.ClearSelection();
                dv.Rows[e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Passes the current document's DiadocUrl to Process.Start; a missing or empty URL does
        /// nothing.
        /// </summary>
        private void MenuViewDocument_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewBand.CurrentRow != null)
            {
                var docReview = this.dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                if (docReview != null && !string.IsNullOrEmpty(docReview.DiadocUrl))
                {
                    Process.Start(docReview.DiadocUrl);
                }
            }
        }

        private void removeDocument_Click(object sender, EventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Deletes the selected documents after several checks. Documents in a deletion act block
        /// the whole operation. The confirmation text depends on whether EDO documents are selected
        /// and whether they may be removed. Each row is then filtered by flow type and CanDel
        /// permission, the documents are removed from the open portfolio scheme if there is one,
        /// and they are deleted from the database before the list reloads.
        /// </summary>
        private void DeleteSelectedRows()
        {
            var selRows = dataGridViewBand.SelectedRows;
            bool isOne = selRows.Count == 1;
            var selectedDocReviewIds = selRows
                .Cast<DataGridViewRow>()
                .Select(a => ((DocReview)a.DataBoundItem).DocId)
                .ToArray();

            // Any selected document in a deletion act stops the operation before the confirmation
            // is shown.
            if (IsAnnihilated(selectedDocReviewIds))
            {
                MessageBox.Show("Среди выбранных для удаления документов есть включенные в акты удаления документов.",
                                "Отмена удаления",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }

            // Default text for the case where every selected document has FlowType NotSet, that
            // is, none came from an EDO system.
            string sMsg = "Удалить выбранные документы из БД?";
            ///если выбраны документы из диадок, то переформуем сообщение
            if (selRows.Cast<DataGridViewRow>().Any(a => ((DocReview)a.DataBoundItem).FlowType != (short)FlowType.NotSet))
            {
                if (LocalSettings.Instance.CanRemoveEdoDoc)
                {
                    sMsg = $"Среди выбранных для удаления документов {selRows.Count} есть выгруженные из систем ЭДО." +
                           $"\nПри следующей операции получения документов из этой системы оператора ЭДО удаляемый документ может заново быть загружен в программу." +
                           $"\nЛучше отметить документ «Как удалённый» и в настройках убрать опцию «Показывать отмеченные к удалению документы».\n" +
                           $"Вы уверены, что хотите удалить документы из Архива?";
                }
                else
                {
                    sMsg = $"Среди выбранных для удаления документов ({selRows.Count}) есть выгруженные из систем ЭДО.\n" +
                           $"Такие документы не будут удалены в соответствии с настройками программы.\n" +
                           $"Вы уверены, что хотите удалить остальные документы из Архива?";
                }
            }

            // Button2 makes No the default answer, so pressing Enter does not delete.
            if (MessageBox.Show(sMsg,
                                "Удаление документов из Архива",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }


            // Documents that pass the checks, keyed by DocId, with their flow type and a
            // description text for the delete operation.
            var mydoc = new Dictionary<long, (FlowType subtype, string note)>();
            int AccessDeniedCount = 0;
            foreach (DataGridViewRow rw in selRows)
            {
                // Taken from the list by row index, which matches the grid row because the grid is
                // bound to that same list.
                var docreview = (DocReview)BindingSourceDoc[rw.Index];
                //если запрещено то просто продолжим цикл с переходом к следующему элементу
                if (!LocalSettings.Instance.CanRemoveEdoDoc &&
                    docreview.FlowType != (short)FlowType.NotSet)
                {
                    // With EDO removal disabled, EDO documents are skipped without being counted
                    // as denied.
                    continue;
                }

                // A document without CanDel permission is counted and reported after the loop
                // instead of being deleted.
                if (!SecContext.Obj.IsGrantForDoc(DocPermissions.CanDel, docreview.DocId))
                {
                    AccessDeniedCount++;
                }
                else
                {
                    mydoc.Add(docreview.DocId,
                              (((FlowType)docreview.FlowType),
                               $"Удаление документа {docreview.DocName} от {docreview.DocDate}"));
                }
            }

            if (AccessDeniedCount > 0)
            {
                MessageBox.Show($"Недостаточно полномочий для выполнения данной операции в отношении {AccessDeniedCount} документов.\n" +
                                "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            if (mydoc.Count > 0)
            {
                // In a Simplebag portfolio view, each document is first removed from that
                // portfolio's scheme XML, and the scheme is saved once per document.
                if (IsViewPotfolio())
                {
                    var schemefactory = new SchemeFactory();
                    var selectedSchoolBag = schemefactory.GetSetScheme().FirstOrDefault(f => f.Id == _portreeCtx.ObjectId);
                    foreach (var item in mydoc)
                    {
                        string newSchemeXml = new SchemeXmlHelper(selectedSchoolBag.XmlScheme).RemoveDocuments(new[] { item.Key });
                        selectedSchoolBag.XmlScheme = newSchemeXml;
                        schemefactory.UpdateScheme(selectedSchoolBag);
                    }
                }

                // RemoveDocuments returns the text shown to the user as the result.
                MessageBox.Show(new DocOperation().RemoveDocuments(mydoc), "Удаление документов", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The index of the first selected row is kept so the row just before it can be
                // selected after the reload; a first selected row at index 5 leads to row 4.
                var firstrow = selRows.Cast<DataGridViewRow>().FirstOrDefault();
                var idx = firstrow != null ? firstrow.Index : 0;

                InitAsync();

                if (idx > 0)
                {
                    if (dataGridViewBand.Rows.Count > idx)
                    {
                        dataGridViewBand.ClearSelection();
                        dataGridViewBand.Rows[idx - 1].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Exports the files of the selected documents into a chosen folder. The option form sets
        /// the full-data, zip and native-signature flags, each document goes into a folder named
        /// after DocName, and documents without CanEdit permission are counted and skipped.
        /// </summary>
        private void DownloadDocs_Click(object sender, EventArgs e)
        {
            var option = new UploadOptionForm();
            if (option.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var fbdEx = new FolderBrowserDialog
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                Description = "Выбрать папку для выгрузки документов"
            };
            if (fbdEx.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var rootPath = fbdEx.SelectedPath;
            // MediaFilter.None is passed, so media is not narrowed the way the printout export
            // narrows it.
            var upload = new UploadFiles(rootPath, MediaFilter.None, option.CheckBoxFullData, option.CheckBoxZip, option.CheckBoxNativeSign);
            int cntFilesUpload = 0;
            int accessdenied = 0;
            using (var waitform = new WaitFormSrv())
            {
                waitform.Show(this.ParentForm, "Идет выгрузка файлов ...", "Пожалуйста, подождите");
                foreach (DataGridViewRow item in dataGridViewBand.SelectedRows)
                {
                    var doc = (DocReview)BindingSourceDoc[item.Index];
                    if (!SecContext.Obj.IsGrantForDoc(DocPermissions.CanEdit, doc.DocId))
                    {
                        accessdenied++;
                        continue;
                    }
                    string folder = doc.DocName;
                    // UploadDocument returns a number of files, which is added to the running
                    // total.
                    cntFilesUpload += upload.UploadDocument(doc.DocId, folder, depFolderName: null, doc.HasRichedData);
                }
            }
            // Empty when nothing was denied, so it adds nothing to the messages below.
            string sAccessdenied = accessdenied > 0 ? $"\nЗапрещено редактирование и выгрузка документов: {accessdenied}." : string.Empty;

            if (cntFilesUpload == 0)
            {
                MessageBoxEx.Show(this, $"Не было выгружено ни одного файла.{sAccessdenied}\n" +
                                            "Более подробные сведения в протоколе работы программы.",
                                        "Баланс-2: Архив ЭДО",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
            }
            else
            {
                // Selected rows minus exported files minus denied rows; with 5 rows, 3 files and 1
                // denied row this gives 1, and the "not all exported" line is added.
                int cntFilesMiss = dataGridViewBand.SelectedRows.Count - cntFilesUpload - accessdenied;
                if (MessageBoxEx.Show(this, $"Выгрузка завершена.{sAccessdenied}" +
                                        (cntFilesMiss > 0 ? $"\nНе все файлы были выгружены. Более подробные сведения в протоколе работы программы.\n" : string.Empty) +
                                        $"Перейти к папке с выгруженными файлами?",
                                        "Баланс-2: Архив ЭДО",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // With one selected document, Explorer opens the folder UploadFiles created
                    // for it; otherwise it opens the chosen root folder.
                    var folder = dataGridViewBand.SelectedRows.Count == 1 ? Path.Combine(rootPath, upload.CreatedFolder) : fbdEx.SelectedPath;

                    Process.Start("explorer.exe", "/expand, \"" + folder + "\"");
                }
            }
            // The folder is remembered for the next export only when this point is reached, so
            // cancelling either dialog leaves the stored path unchanged.
            LocalSettings.SetValue("DownloadFilesPath", fbdEx.SelectedPath);
        }


        /// <summary>
        /// Passes the selected documents to SetSchemeForm for adding to a portfolio. All of them
        /// must share one OrgId, so a mixed selection is rejected before the form opens.
        /// </summary>
        private void AddFileToComplect_Click(object sender, EventArgs e)
        {
            // The selected rows are read twice: once for the organization check and once to build
            // the list.
            var selRows = dataGridViewBand.SelectedRows;

            //проверка одитнаковых организаций
            if (selRows.Cast<DataGridViewRow>()
                .Select(a => (DocReview)a.DataBoundItem)
                .Select(s => s.OrgId)
                .Distinct()
                .Count() > 1)
            {
                MessageBox.Show("Выбранные для добавления в портфель документы принадлежат разным организациям.\n" +
                                "Добавление будет отменено.",
                                "Проверка документов",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            List<DocumentToScheme> list = new List<DocumentToScheme>();
            foreach (DataGridViewRow rw in selRows)
            {
                // Each entry carries the id as text and the date as day.month.four-digit year, or
                // null when the document has no date.
                var docrew = (DocReview)BindingSourceDoc[rw.Index];
                list.Add(new DocumentToScheme
                {
                    Id = docrew.DocId.ToString(),
                    DocumentName = docrew.DocName,
                    DocumentDate = docrew.DocDate is null ? null : ((DateTime)docrew.DocDate).ToString("dd.MM.yyyy")
                });
            }
            SetSchemeForm f = new SetSchemeForm(list);
            f.ShowDialog();
        }

        /// <summary>
        /// Acts only when the sender is a menu item.
        /// </summary>
        private void viewDocument_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem) { OpenDocForm(); }
        }

        /// <summary>
        /// Opens the current document after a CanView check. When the form reports a change, the
        /// document is kept as Position with a Refresh reason, the column layout is saved and the
        /// list reloads with that document selected.
        /// </summary>
        protected virtual void OpenDocForm()
        {
            if (this.dataGridViewBand.CurrentRow != null)
            {
                // A row not bound to a DocReview exits quietly.
                if (this.dataGridViewBand.CurrentRow.DataBoundItem is not DocReview docReview) { return; }

                if (!SecContext.Obj.IsGrantForDoc(DocPermissions.CanView, docReview.DocId))
                {
                    MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                        "Баланс-2: Архив ЭДО. Проверка полномочий",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                if (ViewDocumentHelper.ShowDocForm(docReview.DocId, docReview.FlowType))
                {
                    Position = new SavedPosition { DocumentId = docReview.DocId, Reason = RefreshReason.Refresh };
                    // Saved before the reload because InitAsync reapplies the stored layout;
                    // without this, any unsaved width or order changes would be replaced.
                    SaveColumnProperty();
                    InitAsync();
                }

            }
        }
 

        /// <summary>
        /// Makes the clicked header's column current in the current row. When there is no current
        /// cell, or the column cannot take it, the exception is swallowed and nothing changes.
        /// </summary>
        private void dataGridViewBand_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                dataGridViewBand.CurrentCell = dataGridViewBand
                    [e.ColumnIndex, dataGridViewBand.CurrentCell.RowIndex];
            }
            catch { }
        }

        /// <summary>
        /// Returns the selected node path of the parent form's "treeViewMain" tree, rebuilt as a
        /// folder path: each segment is trimmed, every segment including the last gets a trailing
        /// backslash, and invalid path characters are removed. For example, "Org A \ Year " gives
        /// "Org A\Year\". The last-loaded view returns an empty string.
        /// </summary>
        private string GetTreeFromParentForm()
        {
            if (_navtreeCtx != null && _navtreeCtx.CurrentMode == TreeViewMode.LastLoaded) { return string.Empty; }
            string treePath = this.ParentForm?.GetAllControls<TreeView>()
                .SingleOrDefault(s => s.Name == "treeViewMain")
                ?.SelectedNode?.FullPath;

            var treePathSplitted = treePath.Split('\\');
            string folderSchoolbag = treePathSplitted.Aggregate(string.Empty, (a, b) => a += b.Trim() + "\\");
            foreach (var item in Path.GetInvalidPathChars())
            {
                if (folderSchoolbag.Contains(item))
                {
                    folderSchoolbag = folderSchoolbag.Replace(item.ToString(), string.Empty);
                }
            }
            return folderSchoolbag;
        }

        /// <summary>
        /// Colors cells while they are formatted. The flow-type column is colored by source, the
        /// signature-validity column is gold when HasRichedData is set, and a row marked as
        /// archived is drawn in dark blue italic in every cell. The item is read from the bound
        /// list by row index.
        /// </summary>
        private void dataGridViewBand_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dv = sender as DataGridView;
            if (dv is null)
            {
                return;
            }
            if (dv.DataSource != null)
            {
                var current = (dv.DataSource as SortableBindingListExt<DocReview>)[e.RowIndex];

                if (dv.Columns[e.ColumnIndex] == ColumnFlowType)
                {
                    // Documents not from an EDO system are told apart by FlowSubType: scanned
                    // documents get one color and all others another.
                    if ((FlowType?)current.FlowType == FlowType.NotSet)
                    {
                        if (current.FlowSubType == (byte)QuasaNex.Domain.Items.Dossier.ScanDocumentType.ScanDocument)
                        { e.CellStyle.BackColor = Constants.ScanBackColor; }
                        else { e.CellStyle.BackColor = Constants.DiscDocBackColor; }
                    }
                    else if ((FlowType?)current.FlowType == FlowType.Diadoc)
                    {
                        e.CellStyle.BackColor = Constants.DiadocBackColor;
                    }
                    else if ((FlowType?)current.FlowType == FlowType.Sbis)
                    {
                        e.CellStyle.BackColor = Constants.SbisBackColor;
                    }
                    else if ((FlowType?)current.FlowType == FlowType.Other)
                    {
                        e.CellStyle.BackColor = Color.LightYellow;
                    }
                    else if ((FlowType?)current.FlowType == FlowType.Kias)
                    {
                        e.CellStyle.BackColor = Constants.KiasBackColor;
                    }
                    else if ((FlowType?)current.FlowType == FlowType.TaxCom)
                    {
                        e.CellStyle.BackColor = Constants.TaxComBackColor;
                    }
                    else if ((FlowType?)current.FlowType == FlowType.CabinetCB)
                    {
                        // Only this source also changes the text color.
                        e.CellStyle.BackColor = Constants.CabinetCbBackColor;
                        e.CellStyle.ForeColor = Constants.CabinetCbTextColor;
                    }
                }
                // The selection colors are set as well, so the gold stays visible while the row is
                // selected.
                if (current.HasRichedData && dataGridViewBand.Columns[e.ColumnIndex] == this.ColumnDateTo)
                {
                    e.CellStyle.BackColor = Color.Gold;
                    e.CellStyle.SelectionBackColor = Color.Gold;
                    e.CellStyle.SelectionForeColor = Color.Black;
                }
                if (current.IsArchive)
                {
                    e.CellStyle.ForeColor = Color.DarkBlue;
                    // A new Font is built from the cell's font with Italic added, so the other
                    // style bits are kept.
                    e.CellStyle.Font = new Font(e.CellStyle.Font, e.CellStyle.Font.Style | FontStyle.Italic);
                }
            }
        }

        /// <summary>
        /// Builds a new context menu on every request for a data cell; header cells get none. Item
        /// texts switch to the singular for a single selection, and visibility follows local
        /// settings, the portfolio view, the flow types of the selected documents and the
        /// archive-service switch.
        /// </summary>
        private void dataGridViewBand_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            var currentGrid = (DataGridView)sender;
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            ContextMenuStrip strip = new ContextMenuStrip();

            ToolStripMenuItem item1 = new ToolStripMenuItem("Перейти на сайт Диадок");
            item1.Click += MenuViewDocument_Click;

            ToolStripMenuItem itemView = new ToolStripMenuItem("Просмотр сведений о документе и списка его файлов") { Tag = e.RowIndex };
            itemView.Click += viewDoc_Click;

            ToolStripMenuItem item2 = new ToolStripMenuItem("Добавить документы в портфель");
            item2.Click += AddFileToComplect_Click;

            ToolStripMenuItem item3 = new ToolStripMenuItem("Выгрузить файлы документов на диск");
            item3.Click += DownloadDocs_Click;

            ToolStripMenuItem menuItemDownloadPrint = new ToolStripMenuItem();
            menuItemDownloadPrint.Click += MenuItemDownloadPrint_Click;

            // Enabled only when every selected document is already marked as archived, because it
            // removes that mark.
            ToolStripMenuItem menuItemMarkToRemove = new ToolStripMenuItem("Снять отметку удаления для выделенных документов")
            {
                Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu,
                Enabled = currentGrid.SelectedRows
                                        .Cast<DataGridViewRow>()
                                        .All(a => ((DocReview)a.DataBoundItem).IsArchive)
            };
            menuItemMarkToRemove.Click += ChangeArchiveState_Click;

            // Enabled when at least one selected document is not yet marked, so a mixed selection
            // enables this item and disables the unmark item.
            ToolStripMenuItem menuItemRemoveDocs = new ToolStripMenuItem("Отметить документы «как удаленные»")
            {
                Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu,
                Enabled = !currentGrid
                                .SelectedRows
                                .Cast<DataGridViewRow>()
                                .All(a => ((DocReview)a.DataBoundItem).IsArchive)
            };
            menuItemRemoveDocs.Click += MenuItemMarkToRemove_Click;

            ToolStripMenuItem menuItemExecDocDel = new ToolStripMenuItem("Удалить документы из базы данных»")
            {
                Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu
            };
            menuItemExecDocDel.Click += removeDocument_Click;

            // Shown only in a Simplebag portfolio view, the one view where removing from a
            // portfolio applies.
            ToolStripMenuItem itemdel = new ToolStripMenuItem("Удаление документов из портфеля")
            {
                Visible = IsViewPotfolio()
            };
            itemdel.Click += removeDocumentFromSchoolBag_Click;

            ToolStripMenuItem itemCopyDocReference = new ToolStripMenuItem
            {
                Text = "Копировать ссылки на документы в буфер обмена",
                ToolTipText = "Копирование ссылок на документы в буфер обмена для использования внутри программы"
            };
            itemCopyDocReference.Click += MenuItemCopyClipboardSelectedRow_Click;

            // For a single selection, the link item is inserted first, only when the document has
            // a URL, and the texts become singular.
            if (currentGrid.SelectedRows != null && currentGrid.SelectedRows.Count == 1)
            {
                if (this.dataGridViewBand.CurrentRow != null)
                {
                    var docReview = this.dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                    if (docReview != null && !string.IsNullOrEmpty(docReview.DiadocUrl))
                    {
                        strip.Items.Add(item1);
                    }
                }

                item2.Text = "Добавить документ в портфель";

                item3.Text = "Выгрузить файлы документа на диск";

                menuItemExecDocDel.Text = "Удалить документ из Архива";

                menuItemRemoveDocs.Text = "Отметить документ «как удаленный»";

                itemdel.Text = "Удаление документа из портфеля";
            }

            // Unlike the items above, this text depends on the count of selected rows in both
            // directions.
            menuItemDownloadPrint.Text = currentGrid.SelectedRows.Count > 1
                                            ? "Выгрузить печатные копии документов на диск"
                                            : "Выгрузить печатную копию документа на диск";

            ToolStripMenuItem itExportExcel = new ToolStripMenuItem("Сохранить в файле Excel");
            itExportExcel.Click += toolStripSplitButtonExportExcel_ButtonClick;

            strip.Items.AddRange(new ToolStripItem[] {
                itemView,
                new ToolStripSeparator(),
                item2,
                item3,
                menuItemDownloadPrint,
                new ToolStripSeparator(){Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu },
                itExportExcel,
                new ToolStripSeparator(),
                menuItemExecDocDel,
                menuItemRemoveDocs,
                itemdel,
                new ToolStripSeparator(),
                itemCopyDocReference,
            });

            // показывать пункт удаления только для документов не из систем ЭДО
            if (!LocalSettings.Instance.CanRemoveEdoDoc)
            {
                // With EDO removal disabled, the delete item shows only if at least one selected
                // document is not from an EDO system, because DeleteSelectedRows skips all the
                // others.
                menuItemExecDocDel.Visible = currentGrid.SelectedRows
                                                        .Cast<DataGridViewRow>()
                                                        .Any(a => ((DocReview)a.DataBoundItem).FlowType == (short)FlowType.NotSet);
            }
            // The unmark item is offered only when archived documents are visible in the list.
            if (LocalSettings.Instance.ViewArchiveDoc)
            {
                strip.Items.AddRange(new ToolStripItem[] {
                new ToolStripSeparator(){Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu},
                menuItemMarkToRemove
                });
            }

            // The packet item appears only in debug builds, for a single document that has a
            // PacketId.
            if (ApplicationProperty.IsDebug && this.dataGridViewBand.SelectedRows.Count == 1)
            {
                DocReview current = this.dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                if (current != null && !string.IsNullOrEmpty(current.PacketId))
                {
                    var itemPacket = new ToolStripMenuItem("Показать все документы пакета");
                    itemPacket.Click += ShowDocsInPacket_Click;

                    strip.Items.AddRange(new ToolStripItem[] {
                            new ToolStripSeparator(),
                            itemPacket
                        });
                }
            }

            var rowsCount = this.dataGridViewBand.SelectedRows.Count;

            // The archive-service items and the tag item need at least one selected row; the
            // archive items also follow ApplicationProperty.CryptoProArchiveEnabled.
            if (rowsCount > 0)
            {
                var itemToSendCpArchive = new ToolStripMenuItem("Отправить в КриптоПро Архив")
                {
                    Visible = ApplicationProperty.CryptoProArchiveEnabled
                };
                itemToSendCpArchive.Click += SendToCpArchiveHandler;
                strip.Items.AddRange(new ToolStripItem[] {
                        new ToolStripSeparator(){Visible = ApplicationProperty.CryptoProArchiveEnabled},
                        itemToSendCpArchive

                    });
                itemToSendCpArchive = new ToolStripMenuItem("Получить из КриптоПро Архив")
                {
                    Visible = ApplicationProperty.CryptoProArchiveEnabled
                };
                itemToSendCpArchive.Click += GetFromCpArchiveHandler;
                strip.Items.AddRange(new ToolStripItem[] {
                        itemToSendCpArchive
                    });
                var menuItemAddTag = new ToolStripMenuItem
                {
                    Text = "Добавить в " + (rowsCount == 1 ? "документ" : "документы") + " теги"
                };
                menuItemAddTag.Click += MenuItemAddTag_Click;
                strip.Items.AddRange(new ToolStripItem[] {
                                new ToolStripSeparator(),
                                menuItemAddTag
                            });
            }
            // Computing the signature validity period works on one document, so the item is added
            // only for a single selection.
            if (rowsCount == 1)
            {
                var itemValidSign = new ToolStripMenuItem("Определить срок действительности ЭП");
                itemValidSign.Click += GetValidPeriodForSignHandler;

                strip.Items.AddRange(new ToolStripItem[] {
                        itemValidSign
                    });
            }
            e.ContextMenuStrip = strip;
        }

        /// <summary>
        /// Passes only the selected documents the user may edit to the tag editor. For example,
        /// with 4 selected and 1 without CanEdit, the user is told about 1 and the form receives 3
        /// ids. The query is lazy, so each Count() runs the permission checks again.
        /// </summary>
        private void MenuItemAddTag_Click(object sender, EventArgs e)
        {
            var docreviews = this.dataGridViewBand.SelectedRows.Cast<DataGridViewRow>().Select(s => s.DataBoundItem as DocReview);
            if (docreviews.Count() == 0) return;

            var nonOwners = docreviews.Where(w => !SecContext.Obj.IsGrantForDoc(DocPermissions.CanEdit, w.DocId));
            if (nonOwners.Count() > 0)
            {
                MessageBox.Show($"Из выбранных документов нет разрешения на редактирование: {nonOwners.Count()}", "Добавление тегов", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            long[] ownDocIds = docreviews.Where(w => SecContext.Obj.IsGrantForDoc(DocPermissions.CanEdit, w.DocId))
                                         .Select(s => s.DocId)
                                         .ToArray();
            // Stops when no selected document is editable, so the form never opens with an empty
            // id list.
            if (ownDocIds.Count() == 0) return;

            if (new TagRelMultiDocumentEditForm(ownDocIds).ShowDialog() == DialogResult.OK)
            {
                MessageBox.Show("Процедура добавления тегов в документы успешно завершена", "Добавление тегов", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// True only for a Simplebag node of the portfolio tree, the view whose scheme can be
        /// edited directly.
        /// </summary>
        private bool IsViewPotfolio()
        {
            return this._portreeCtx != null && _portreeCtx.CurrNodeType == NavTreeNodeType.Simplebag;
        }

        /// <summary>
        /// Removes the selected documents from the open Simplebag portfolio's scheme XML and saves
        /// it; the documents themselves stay in the database. A portfolio in the KeepsAnnihilAct
        /// state cannot be changed. After a successful save, the rows are removed from the grid
        /// without a reload and the first remaining row is selected.
        /// </summary>
        private void removeDocumentFromSchoolBag_Click(object sender, EventArgs e)
        {
            var selectedRows = this.dataGridViewBand.SelectedRows.Cast<DataGridViewRow>();
            long[] ids = selectedRows.Aggregate(new List<long>(), (o, a) => { o.Add((a.DataBoundItem as DocReview).DocId); return o; }).ToArray();

            if (this._portreeCtx != null && this._portreeCtx.CurrNodeType == NavTreeNodeType.Simplebag)
            {
                var schemeFactory = new SchemeFactory();
                var selectedSchema = schemeFactory.GetSetScheme().FirstOrDefault(f => f.Id == this._portreeCtx.ObjectId);
                if (selectedSchema is not null)
                {
                    if (selectedSchema.SetShemeState == SetShemeStateEnum.KeepsAnnihilAct)
                    {
                        MessageBox.Show("Документы портфеля включены в Акт об удалении документов.\nУдаление невозможно.",
                                        "Удаление документов",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        return;
                    }

                    if (MessageBox.Show((ids.Length == 1 ? "При удалении документа из портфеля этот документ останется в Архиве." : "При удалении документов из портфеля эти документы останутся в Архиве.") +
                                    "\nВы уверены, что желаете удалить документ" + (ids.Length == 1 ? string.Empty : "ы") + " из портфеля?",
                                             "Удаление документов из портфеля",
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }

                    var docRemover = new SchemeXmlHelper(selectedSchema.XmlScheme);
                    string newcontent = docRemover.RemoveDocuments(ids);

                    selectedSchema.XmlScheme = newcontent;
                    // The grid is changed only when UpdateScheme reports success.
                    if (schemeFactory.UpdateScheme(selectedSchema))
                    {
                        foreach (var item in selectedRows)
                        {
                            dataGridViewBand.Rows.Remove(item);
                        }
                        if (dataGridViewBand.Rows.Count > 0)
                        {
                            dataGridViewBand.Rows[0].Selected = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the grid as shown through ExportDataGridViewToXml while the wait form is visible.
        /// </summary>
        private void toolStripSplitButtonExportExcel_ButtonClick(object sender, EventArgs e)
        {
            using (var waitForm = new WaitFormSrv())
            {
                waitForm.Show(this.Parent as Form, "Сохранение списка документов", "Пожалуйста, подождите");
                ExportDataGridViewToXml.ExportGridToXml(this.dataGridViewBand);
            }
        }

        private void MenuItemCopyClipboardSelectedRow_Click(object sender, EventArgs e)
        {
            CopyDocClipboard();
        }

        /// <summary>
        /// Copies the selected document ids as text, each followed by a semicolon, so ids 10 and 42
        /// give "10;42;". Any failure, such as the clipboard being held by another process, is
        /// reported in a message instead of thrown.
        /// </summary>
        private void CopyDocClipboard()
        {
            try
            {
                var selRows = dataGridViewBand.SelectedRows.Cast<DataGridViewRow>();
                Clipboard.SetText(selRows.Aggregate(string.Empty, (o, a) => { o += (a.DataBoundItem as DocReview).DocId.ToString() + ";"; return o; }));
                MessageBox.Show($"Скопировано ссылок на документы: {selRows.Count()}.", "Копирование в буфер обмена", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                MessageBox.Show("Ошибка доступа приложения к буферу обмена. Попробуйте повторить операцию позднее.",
                                "Копирование в буфер обмена",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Resolves ICryptoProLogic from the application container to compute the signature
        /// validity of the current document. It then reloads with a ChangeProperties position, so
        /// the row is reselected and the last visible column comes into view.
        /// </summary>
        private void GetValidPeriodForSignHandler(object sender, EventArgs e)
        {
            try
            {
                var doc = this.dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                ServiceLocator.Container.Resolve<ICryptoProLogic>().GetValidPeriodForSign(doc.DocId);
                // обновляем список DOCUMENT.DOCUMENT_DATE_TO
                Position = new SavedPosition { DocumentId = doc.DocId, Reason = RefreshReason.ChangeProperties };
                InitAsync();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Ошибка при вычислении срока действительности ЭП");
                MessageBox.Show("Ошибка при вычислении срока действительности ЭП:\n" + exc.Message, "Вычисление срока действительности ЭП");
            }
        }

        /// <summary>
        /// Passes the ids of the selected documents to the batch service's wizard for retrieval;
        /// errors are logged and shown.
        /// </summary>
        private void GetFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                List<long> ids = dataGridViewBand.SelectedRows.Cast<DataGridViewRow>().Select(d => ((DocReview)d.DataBoundItem).DocId).ToList();
                if (ids is not null && ids.Any())
                {
                    new CpArchBatchService().GetWithWizard(ids);
                }
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Ошибка при получении из КриптоПро Архив");
                MessageBox.Show($"Ошибка при получении из КриптоПро Архив:\n{exc.Message}", "Получение из КриптоПро Архив");
            }
        }

        /// <summary>
        /// Выдать запрос на отправку документов в КриптоПро Архив
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendToCpArchiveHandler(object sender, EventArgs e)
        {
            // The list is reloaded after the wizard returns so that changed document data shows;
            // errors are logged and shown without a reload.
            try
            {
                List<long> ids = this.dataGridViewBand.SelectedRows.Cast<DataGridViewRow>().Select(d => ((DocReview)d.DataBoundItem).DocId).ToList();
                if (ids is not null && ids.Any())
                {
                    new CpArchBatchService().SendWithWizard(ids);
                    InitAsync();
                }
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Ошибка при отправке в КриптоПро Архив");
                MessageBox.Show($"Ошибка при отправке в КриптоПро Архив:\n{exc.Message}", "Отправка в КриптоПро Архив");
            }
        }

        /// <summary>
        /// Lists all documents of the current document's packet in a modal form. A new filter with
        /// ViewAll set for flow and route is used, so the band's filter does not narrow the packet.
        /// </summary>
        private void ShowDocsInPacket_Click(object sender, EventArgs e)
        {
            var doc = this.dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
            var bandFilter = new BandViewFilter();
            bandFilter.FlowFilter.ViewAll = true;
            bandFilter.RouteFilter.ViewAll = true;
            var docList = TreeViewFactory.GetPacketDocs(doc.PacketId, doc.OrgId, bandFilter);
            var f = new GroupDocForm(docList, "Документы Диадок, входящие в пакет");
            f.ShowDialog();
        }

        /// <summary>
        /// Marks the selected documents as archived after a confirmation that defaults to No. Rows
        /// without CanDel permission are counted and reported. A log entry is written for every
        /// permitted row, while only rows not yet marked are updated in the database. The in-memory
        /// flags are updated to match, and the rows leave the grid when archived documents are
        /// hidden.
        /// </summary>
        private void MenuItemMarkToRemove_Click(object sender, EventArgs e)
        {
            var selRows = dataGridViewBand.SelectedRows;
            if (MessageBox.Show($"Документ, отмеченный «как удаленный» будет не виден обычным пользователям в Архиве." +
                                $"\nВы уверены, что желаете отметить " +
                                (selRows.Count == 1
                                    ? $"выбранный документ «как удаленный»?"
                                    : $"выбранные документы «как удаленные»?"),
                                "Отметка документа «как удаленный»",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            var mydoc = new Dictionary<long, Boolean>();

            int cntFilesMiss = 0;
            foreach (DataGridViewRow rw in selRows)
            {
                var docreview = (DocReview)BindingSourceDoc[rw.Index];
                if (!SecContext.Obj.IsGrantForDoc(DocPermissions.CanDel, docreview.DocId))
                {
                    cntFilesMiss++;
                }
                else
                {
                    // Keeps the current flag, so documents already marked can be left out below.
                    mydoc.Add(docreview.DocId, docreview.IsArchive);
					UserActionLogger.Obj.Write(UserActionType.Doc,
																		$"Поставлена отметка удаления документа {docreview.DocName} от {docreview.DocDate}");
				}
            }
            if (cntFilesMiss > 0)
            {
                MessageBox.Show($"Недостаточно полномочий для выполнения данной операции в отношении {cntFilesMiss} документов.\n" +
                                "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }
            ///получим id-шки документов для которых необходимо выполнить отметку удаления
            long[] ids = mydoc.Where(w => w.Value == false).Select(s => s.Key).ToArray();


            // ids holds only the permitted documents whose flag was false; selecting 3 where 1 is
            // already marked updates 2.
            var documentRow = new DocFlowFactory();
            documentRow.UpdateDocArchiveStatus(ids, true);

            ///сформируем обратный поток
            foreach (DataGridViewRow rw in selRows)
            {
                // The in-memory items are updated so the grid matches the database without a
                // reload.
                var docreview = (DocReview)BindingSourceDoc[rw.Index];
                // только с измененным полем IsArchive
                if (ids.Contains(docreview.DocId))
                {
                    docreview.IsArchive = true;
                }
            }
            // When archived documents are hidden, the marked rows are removed from the grid and
            // the row before the first one removed is selected.
            if (!LocalSettings.Instance.ViewArchiveDoc)
            {
                int idx = selRows.Cast<DataGridViewRow>().First().Index;
                foreach (DataGridViewRow item in selRows)
                {
                    this.dataGridViewBand.Rows.Remove(item);
                }
                if (idx > 0)
                {
                    if (dataGridViewBand.Rows.Count > idx)
                    {
                        dataGridViewBand.ClearSelection();
                        dataGridViewBand.Rows[idx - 1].Selected = true;
                    }
                }
            }
            // Repaints the grid so the formatting for archived rows takes effect.
            this.dataGridViewBand.Refresh();
        }

        private void ChangeArchiveState_Click(object sender, EventArgs e)
        {
            ChangeArchiveState();
        }

        /// <summary>
        /// Removes the archived mark from the selected documents after an annihilation check and a
        /// confirmation that defaults to No. Only permitted documents that are currently marked are
        /// collected and logged, and the database and the in-memory flags are both set back to
        /// false.
        /// </summary>
        private void ChangeArchiveState()
        {
            var selRows = dataGridViewBand.SelectedRows;

            // Documents in a deletion act keep their mark, so a selection containing any of them
            // is refused as a whole.
            if (IsAnnihilated(selRows.Cast<DataGridViewRow>().Select(a => ((DocReview)a.DataBoundItem).DocId).ToArray()))
            {
                MessageBox.Show("Среди выбранных документов есть включенные в акты удаления документов.", "Отметка для удаления", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show("Снять отметку удаления для выбранных документов?",
                                "Отметка для удаления",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            var mydoc = new Dictionary<long, Boolean>();

            int cntFilesMiss = 0;
            foreach (DataGridViewRow rw in selRows)
            {
                var docreview = (DocReview)BindingSourceDoc[rw.Index];
                if (!SecContext.Obj.IsGrantForDoc(DocPermissions.CanDel, docreview.DocId))
                {
                    cntFilesMiss++;
                    continue;
                }
                if (docreview.IsArchive)
                {
                    mydoc.Add(docreview.DocId, docreview.IsArchive);
					UserActionLogger.Obj.Write(UserActionType.Doc,
																		$"Снята отметка удаления документа {docreview.DocName} от {docreview.DocDate}");
				}
			}
            if (cntFilesMiss > 0)
            {
                MessageBox.Show($"Недостаточно полномочий для выполнения данной операции в отношении {cntFilesMiss} документов.\n" +
                                "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            // Every collected document is marked, so all of them are updated, with no extra
            // filter.
            var ids = mydoc.Select(s => s.Key).ToArray();

            var documentRow = new DocFlowFactory();
            documentRow.UpdateDocArchiveStatus(ids, false);
            ///сформируем обратный поток
            foreach (DataGridViewRow rw in selRows)
            {
                // Updates the list items in place, as the mark-to-remove handler does.
                var docreview = (DocReview)BindingSourceDoc[rw.Index];
                if (ids.Contains(docreview.DocId))
                {
                    docreview.IsArchive = false;
                }
            }

            this.dataGridViewBand.Refresh();
        }

        /// <summary>
        /// Exports printed copies of the selected documents into one chosen folder. A request
        /// portfolio uses XdocOrAll and names each file after the document's list number, while
        /// other views use the standard printed view. Any exception is logged and shown as an
        /// error.
        /// </summary>
        private void MenuItemDownloadPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // This flag stays true, so the folder argument below is always null and every
                // printout goes straight into the chosen folder.
                bool bOneOrMoreSelected = true;

                var fbdEx = new FolderBrowserDialog
                {
                    SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                    Description = "Выбрать папку для выгрузки печатных форм документов"
                };
                if (fbdEx.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (dataGridViewBand.SelectedRows.Count > 1)
                {
                    MessageBox.Show("Все печатные копии из выбранных документов будут выгружены в одну папку.",
                                    "Выгрузка на диск",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                }
                // Printouts for a request portfolio use XdocOrAll, and each file name begins with
                // its number on the list, plus "_INN" when the counterparty INN is set. Other views use the standard printed view.
                var upload = new UploadFiles(Path.Combine(fbdEx.SelectedPath), thisPortfolioForRequest ? MediaFilter.XdocOrAll : MediaFilter.QuasaNexDocumentView,
                                             false, false); // выгружаем печатную форму
                // Reassigned for each document below.
                string folder = string.Empty;
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    foreach (DataGridViewRow item in dataGridViewBand.SelectedRows)
                    {
                        var doc = (DocReview)BindingSourceDoc[item.Index];
                        folder = bOneOrMoreSelected ? null : doc.DocName;
                        upload.UploadDocument(doc.DocId, folder, depFolderName: !thisPortfolioForRequest ? null
                                                                                    : doc.BriefcaseNote + (!string.IsNullOrEmpty(doc.CounterInn) ? "_" + doc.CounterInn : string.Empty),
                                              hasRichedData: doc.HasRichedData);
                    }
                }
                finally
                {
                    // In finally, so the cursor returns to default even when an export throws.
                    this.Cursor = Cursors.Default;
                }

                if (MessageBoxEx.Show(this,
                                        $"Выгрузка завершена. Перейти к папке с выгруженными файлами?",
                                        "Баланс-2: Архив ЭДО",
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Explorer opens with the chosen folder selected.
                    Process.Start("explorer.exe", "/select, \"" + fbdEx.SelectedPath + "\"");
                }
                LocalSettings.SetValue("DownloadFilesPath", fbdEx.SelectedPath);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                MessageBox.Show($"Ошибка при выгрузке печатной формы документа." +
                                $"\n{ex.Message}",
                                "Ошибка выгрузки",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        private void viewDoc_Click(object sender, EventArgs e)
        {
            showDocForm();
        }

        /// <summary>
        /// Runs OpenDocForm under a wait cursor; the finally block puts the default cursor back
        /// even if opening throws.
        /// </summary>
        protected void showDocForm()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                OpenDocForm();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Numbers the row headers "Row 1", "Row 2" and so on, skipping the new-row placeholder,
        /// then widens the header column to fit the labels.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int i = 1;
            foreach (DataGridViewRow row in dataGridViewBand.Rows)
            {
                if (!row.IsNewRow) //Is It New Row?
                {
                    row.HeaderCell.Value = "Row " + i.ToString();
                    i++;
                }
            }
            dataGridViewBand.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
        }

        /// <summary>
        /// Same numbering as button1_Click, with a random named color behind each header.
        /// </summary>
        private void ColoredRowHeader()
        {
            int i = 1;
            foreach (DataGridViewRow row in dataGridViewBand.Rows)
            {
                if (!row.IsNewRow) //Is It New Row?
                {
                    row.HeaderCell.Value = "Row " + i.ToString();
                    row.HeaderCell.Style.BackColor = PickColor();
                    i++;
                }
            }
            dataGridViewBand.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
        }

        private void dataGridViewBand_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

        }

        /// <summary>
        /// Picks a random brush from the static properties of Brushes through reflection.
        /// </summary>
        private Brush PickBrush()
        {
            Brush result = Brushes.Transparent;

            Random random = new Random();

            PropertyInfo[] properties = typeof(Brushes).GetProperties();
            int random_number = random.Next(properties.Length);
            result = (Brush)properties[random_number].GetValue(null, null);

            return result;
        }

        /// <summary>
        /// Returns a random named color; a new Random is built on every call.
        /// </summary>
        private Color PickColor()
        {
            Color result = Color.Transparent;

            Random random = new Random();

            // Picks from the public static properties of Color, which are the named colours.
            PropertyInfo[] properties = typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static);
            // Next(properties.Length) gives an index from 0 to Length - 1, so any property can be
            // chosen.
            int random_number = random.Next(properties.Length);
            result = (Color)properties[random_number].GetValue(null, null);

            return result;
        }

        /// <summary>
        /// Recolors the row headers whenever the grid's binding context changes.
        /// </summary>
        private void dataGridViewBand_BindingContextChanged(object sender, EventArgs e)
        {
            ColoredRowHeader();
        }

        private void dataGridViewBand_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {

        }

        /// <summary>
        /// Delete runs the same checked deletion as the menu item; Return opens the current
        /// document and sets Handled so the grid does not also move to the next row.
        /// </summary>
        private void dataGridViewBand_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedRows();
            }
            else if (e.KeyCode == Keys.Return)
            {
                showDocForm();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Recounts on every selection change, so the selected-count suffix in the status bar stays
        /// current.
        /// </summary>
        private void dataGridViewBand_SelectionChanged(object sender, EventArgs e)
        {
            DocCounter(this.BindingSourceDoc);
        }

        private void dataGridViewBand_Sorted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the column tuning dialog on the grid's own column collection and reloads the list
        /// when it returns OK.
        /// </summary>
        private void buttonColumn_Click(object sender, EventArgs e)
        {
            var f = new ColumnTuning(this.dataGridViewBand.Columns, WhichGrid.MainForm);
            if (f.ShowDialog() == DialogResult.OK)
            {
                InitAsync();
            }
        }

        /// <summary>
        /// Ids in the grid's current row order, so after sorting they follow the sorted order.
        /// </summary>
        public long[] GetDocumentIds()
        {
            return dataGridViewBand.Rows
                .Cast<DataGridViewRow>()
                .ToList()
                .Select(s => (s.DataBoundItem as DocReview).DocId)
                .ToArray();
        }

        /// <summary>
        /// Copies the bound list into a new List&lt;DocReview&gt;; any failure, such as no data
        /// loaded yet, returns an empty list.
        /// </summary>
        public List<DocReview> GetDocReview()
        {
            try
            {
                return (this.BindingSourceDoc.DataSource as SortableBindingListExt<DocReview>).ToList();
            }
            catch (Exception)
            {
                return new List<DocReview>();
            }
        }

        /// <summary>
        /// Delegates to the archive annihilation-act factory; both deletion and unmarking call it
        /// for the selected ids before asking the user.
        /// </summary>
        private bool IsAnnihilated(long[] ids)
        {
            return ArchiveAnnihilActFactory.IsAnnihilated(ids);
        }

        /// <summary>
        /// Custom painting for row header cells only (ColumnIndex -1). Documents with HasRichedData
        /// get gold; otherwise, three refusal and annulment statuses get IndianRed. Rich data takes
        /// precedence when both apply.
        /// </summary>
        private void dataGridViewBand_CellPainting_1(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dv = sender as DataGridView;
            if (dv is null)
            {
                return;
            }
            if (e.RowIndex >= 0 && e.ColumnIndex == -1)
            {
                var current = (dv.DataSource as SortableBindingListExt<DocReview>)[e.RowIndex];
                if (current.HasRichedData)
                {
                    PaintItCell(e, dv, Color.Gold);
                }
                else if (current.DiadocStatusRus == "Контрагент отказал в подписи"
                         || current.DiadocStatusRus == "Аннулирован"
                         || current.DiadocStatusRus == "Отказано в подписи контрагенту")
                {
                    PaintItCell(e, dv, Color.IndianRed);
                }
            }
        }

        /// <summary>
        /// Sets the row header's back color, then paints the cell itself: its style's background, a
        /// one-pixel gold line along the bottom edge, and the content. Handled = true stops the
        /// grid from painting the cell again by default. It returns the header style it changed.
        /// </summary>
        protected static DataGridViewCellStyle PaintItCell(DataGridViewCellPaintingEventArgs e, DataGridView dv, Color color)
        {
            var headerCellStyle = dv.Rows[e.RowIndex].HeaderCell.Style;
            headerCellStyle.BackColor = color;
            dv.Rows[e.RowIndex].HeaderCell.Style = headerCellStyle;

            // Both brushes and the pen are disposed when painting ends, since this runs for every
            // painted header cell.
            using (Brush gridBrush = new SolidBrush(Color.Gold),
                            backColorBrush = new SolidBrush(e.CellStyle.BackColor))
            using (Pen gridLinePen = new Pen(gridBrush))
            {
                e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                e.PaintContent(e.ClipBounds);
                e.Handled = true;
            }
            return headerCellStyle;
        }

        /// <summary>
        /// Saves the layout when a column's width differs from the width captured at load; dragging
        /// Column6 from 300 to 250 saves at once. A column with no captured width makes the lookup
        /// throw, and the empty catch ignores it.
        /// </summary>
        private void dataGridViewBand_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (e.Column.Width != originalColumnWidths[e.Column.Name])
                {
                    SaveColumnProperty();
                }
            }
            catch { }
        }

        /// <summary>
        /// Snapshots every column, hidden ones included, with name, display position, visibility
        /// and width, and marks the grid's sorted column with its sort order. Newtonsoft writes the
        /// tuple as Item1 and Item2, so an entry reads like
        /// {"ColumnName":"Column6","Visibility":true,"PositionIdx":1,"Width":300,"IsSorted":{"Item1":false,"Item2":0}}.
        /// </summary>
        protected void SaveColumnProperty()
        {
            List<ColumnSetting> newSetting = new List<ColumnSetting>();
            foreach (DataGridViewColumn column in dataGridViewBand.Columns)
            {
                var current = new ColumnSetting
                {
                    ColumnName = column.Name,
                    PositionIdx = column.DisplayIndex,
                    Visibility = column.Visible,
                    Width = column.Width
                };
                if (dataGridViewBand.SortedColumn != null && dataGridViewBand.SortedColumn.Name == column.Name)
                {
                    // SortOrder is stored as its int value: 1 for Ascending, 2 for Descending.
                    current.IsSorted = (true, (int)dataGridViewBand.SortOrder);
                }
                newSetting.Add(current);
            }
            var settingJson = JsonConvert.SerializeObject(newSetting);
            var row = new UserSettingRow
            {
                UserId = SecContext.Obj.CurrentUser.UserId,
                SettingType = SettingType.Grid,
                Keys = "MainGridColumns",
                Value = settingJson
            };
            var fact = new UserSettingFactory();
            // The old row is removed before the new one is written, so each user keeps a single
            // "MainGridColumns" setting.
            fact.RemoveUserSetting(SecContext.Obj.CurrentUser.UserId,
                                   new SettingType[] { SettingType.Grid },
                                   "MainGridColumns");
            fact.SetUserSetting(new List<UserSettingRow> { row });

        }

        /// <summary>
        /// Reads the grid's current sort column and direction and applies that sort to the bound
        /// list and to the grid.
        /// </summary>
        private void NewMethod()
        {
            var currBindingSource = BindingSourceDoc.DataSource as SortableBindingListExt<DocReview>;
            if (currBindingSource is not null)
            {
                var direction = currBindingSource.SortProperty?.Name;
                var sortingDesc = currBindingSource.SortDirection;
            }


            string property = dataGridViewBand.SortedColumn?.DataPropertyName;
            var direction1 = this.dataGridViewBand.SortOrder;
            if (!String.IsNullOrEmpty(property))
            {
                PropertyDescriptor pd = TypeDescriptor.GetProperties(typeof(DocReview))[property];
                if (pd != null)
                {
                    ListSortDirection listsortdir = direction1 == SortOrder.Descending ?
                        ListSortDirection.Descending : ListSortDirection.Ascending;

                    ((IBindingList)currBindingSource).ApplySort(pd, listsortdir);
                    dataGridViewBand.Sort(dataGridViewBand.Columns[property], listsortdir);
                }


            }
        }

        /// <summary>
        /// Restores the widths captured at load in column Index order. Each assignment raises
        /// ColumnWidthChanged, but the width then equals the captured value, so no save follows.
        /// </summary>
        private void buttonColumnDefault_Click(object sender, EventArgs e)
        {
            foreach (var item in dataGridViewBand.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.Index).ToList())
            {
                item.Width = originalColumnWidths[item.Name];
            }
            this.dataGridViewBand.Refresh();
        }

        /// <summary>
        /// Gives row headers the tooltip matching their painted color: gold for documents with
        /// enriched signatures, otherwise the document's status for the three refusal and annulment
        /// statuses.
        /// </summary>
        private void dataGridViewBand_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            var dv = sender as DataGridView;
            if (dv is null)
            {
                return;
            }
            if (e.RowIndex >= 0 && e.ColumnIndex == -1)
            {
                var current = (dv.DataSource as SortableBindingListExt<DocReview>)[e.RowIndex];
                if (current.HasRichedData)
                {
                    e.ToolTipText = "Документ с обогащенными ЭЦП";
                }
                else if (current.DiadocStatusRus == "Контрагент отказал в подписи"
                        || current.DiadocStatusRus == "Аннулирован"
                        || current.DiadocStatusRus == "Отказано в подписи контрагенту")
                {
                    e.ToolTipText = $"Статус документа \"{current.DiadocStatusRus}\"";
                }
            }
        }

        /// <summary>
        /// For the briefcase-note column only, compares cell values as text with String.Compare, so
        /// "10" sorts before "9"; every other column keeps the default comparison.
        /// </summary>
        private void dataGridViewBand_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (ColBriefcaseNote != null && cColBriefcaseNote == e.Column.Name)
            {
                var v1 = e.CellValue1.ToString();
                var v2 = e.CellValue2.ToString();
                e.SortResult = String.Compare(v1, v2);
            }
        }

        /// <summary>
        /// Internal entry point so that code elsewhere in the assembly can save the current column
        /// layout.
        /// </summary>
        internal void SaveColumnSetting()
        {
            SaveColumnProperty();
        }

        /// <summary>
        /// Removes the sort from the bound list, clears every header glyph, refreshes the bindings,
        /// saves the layout and reloads the list.
        /// </summary>
        private void buttonColumnSortNull_Click(object sender, EventArgs e)
        {
            var dv = BindingSourceDoc.DataSource as SortableBindingListExt<DocReview>;
            if (dv is null) { return; }

            // RemoveSort is called only when the list says it supports sorting; otherwise it would
            // throw NotSupportedException.
            if (dv is IBindingList view && view.SupportsSorting)
            {
                view.RemoveSort();
            }

            foreach (var item in dataGridViewBand.Columns)
            {
                ((DataGridViewColumn)item).HeaderCell.SortGlyphDirection = SortOrder.None;

            }
            BindingSourceDoc.ResetBindings(false);
            SaveColumnProperty();
            InitAsync();
        }

        /// <summary>
        /// Sets each column's DisplayIndex to its Index, returning to designer order, with columns
        /// added later at the end. Each change raises ColumnDisplayIndexChanged, so the debounce
        /// timer saves the new order once.
        /// </summary>
        private void buttonReorderColumn_Click(object sender, EventArgs e)
        {
            var cur = dataGridViewBand.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.Index).ToList();
            for (int i = 0; i < cur.Count; i++)
            {
                cur[i].DisplayIndex = i;
            }
            this.dataGridViewBand.Refresh();
        }

        /// <summary>
        /// Records every column's width when the control first loads, as the baseline for width
        /// changes and resets.
        /// </summary>
        private void DocumentBand_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn col in dataGridViewBand.Columns)
                originalColumnWidths[col.Name] = col.Width;
        }

        /// <summary>
        /// Stop then Start restarts the 500 ms interval, so only the last change in a burst leads
        /// to a save.
        /// </summary>
        private void dataGridViewBand_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            dbUpdateTimer.Stop();
            dbUpdateTimer.Start();
        }

        /// <summary>
        /// The timer is stopped before saving, so one quiet period gives exactly one save.
        /// </summary>
        private void DbUpdateTimer_Tick(object sender, EventArgs e)
        {
            dbUpdateTimer.Stop();
            SaveColumnProperty();
        }

        /// <summary>
        /// Excludes the row header column (index -1); a double-click on any other cell opens the
        /// current document.
        /// </summary>
        private void dataGridViewBand_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0)
            {
                showDocForm();
            }
        }
    }
}
