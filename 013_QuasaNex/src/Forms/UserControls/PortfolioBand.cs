/*
 * Shows a read-only grid of document portfolios for the node picked in the navigation tree, and
 * lets the user view, edit, delete or export them. The constructor stores the tree context and
 * starts InitAsync, which awaits GetData to fetch and filter portfolios, then binds the resulting
 * list to the grid. BindingSourceDoc is shared state: its DataSourceChanged event and the grid's
 * SelectionChanged both feed DocCounter for the status text. A right-click makes the clicked row
 * current, and the context-menu handlers then act on dataGridViewBand.CurrentRow, saving edits
 * through SchemeFactory. ClearData detaches the grid and BindingSourceDoc, and InitAsync calls it
 * itself when IsUnloaded is set before loading ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using NLog;
using Newtonsoft.Json.Linq;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using System.IO;

using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.FactMedia;

using QuasaNex.Forms.NavTree;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Core.Classes;
using QuasaNex.Upload;
using QuasaNex.Core;
using QuasaNex.Forms.SchemeForms;
using QuasaNex.DocumentOperation;
using QuasaNex.Forms.Other;
using QuasaNex.Core.Forms.Wait;

using RalleRo.Data.Factories.TreeView;
using System.Collections.Generic;
using QuasaNex.Properties;
namespace QuasaNex.Forms.UserControls
{
    public partial class PortfolioBand : UserControl
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>     Список отображаемых документов </summary>
        private BindingSource BindingSourceDoc { get; set; }
        /// <summary>     Позиция элемента при выборе </summary>
        public SavedPosition Position { get; private set; }
        /// <summary>
        /// Null when the grid has no current row; otherwise the bound item is cast directly to
        /// DocReview.
        /// </summary>
        public DocReview CurrentDoc => (DocReview)dataGridViewBand.CurrentRow?.DataBoundItem;
        /// <summary>  Контекст выбранного узла в левом дереве       </summary>
        private PortfolioTreeContext _treeCtx;
        /// <summary>  Установки фильтра по выборке документов        </summary>
        private BandViewFilter bandFilter;
        /// <summary>  Маршрут активного документа                   </summary>
        private DocumentRoute _docRoute;
        /// <summary>  Пометка, что объект очищен                     </summary>
        public bool IsUnloaded = false;

        /// <summary>
        /// Builds only the designer controls and loads nothing, so _treeCtx stays null; the filter
        /// in GetData reads _treeCtx, so InitAsync must not run on an instance made this way.
        /// </summary>
        public PortfolioBand() { InitializeComponent(); }

        /// <summary>
        /// docRoute arrives as an int and is cast to DocumentRoute; position is optional and stays
        /// null when omitted.
        /// </summary>
        public PortfolioBand(PortfolioTreeContext treeCtx, string title, int docRoute, BandViewFilter bandFilter, SavedPosition position = null)
        {
            InitializeComponent();

            _treeCtx = treeCtx;
            this.bandFilter = bandFilter;
            Position = position;
            _docRoute = (DocumentRoute)docRoute;

            lbTitle.Text = "Портфели документов";

            // A constructor cannot await, so InitAsync runs without being awaited; it typically
            // returns at its first await, and the tooltip below is set before any data is bound.
            InitAsync();

            //Инициализация кнопки управления видимости и ширины колонок
            toolTipColumn.SetToolTip(buttonColumn, "Управление видимостью колонок");
        }
        private async void InitAsync()
        {   // Корректировка колоронтитула
            panel1.BackColor = Constants.ColorPanelBackground;
            BackColor = Constants.ColorPanelBackground;
            statusStrip1.BackColor = Constants.ColorPanelBackground;

            // Only the four designer columns (MasterName, Name, SetSchemeDate, Note) are shown;
            // otherwise the grid would add a column for every public property of the bound items.
            dataGridViewBand.AutoGenerateColumns = false;

            // The previous cursor is kept so it can be restored once data is bound.
            Cursor curcur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Получаем данные
            await GetData();
            // A caller may set IsUnloaded while the fetch is running; the fresh data is then
            // released instead of being bound.
            if (IsUnloaded)
            {
                ClearData();
                return;
            }
            // Привязка данных к гриду
            dataGridViewBand.DataSource = BindingSourceDoc.DataSource;

            Cursor.Current = curcur;

            // The column-tuning button is hidden after each load, including reloads started from
            // its own Click handler.
            buttonColumn.Visible = false;
        }

        /// <summary>
        /// Detaches the grid first and then the binding source, each step guarded by its own null
        /// check.
        /// </summary>
        public void ClearData()
        {
            if (dataGridViewBand.DataSource != null)
            {
                dataGridViewBand.DataSource = null;
                dataGridViewBand.Rows.Clear();
            }

            if (BindingSourceDoc != null)
            {
                // Unsubscribing first keeps the DataSource reset below from calling DocCounter and
                // rewriting the status text.
                BindingSourceDoc.DataSourceChanged -= BindingSourceDoc_DataSourceChanged;
                BindingSourceDoc.Clear();
                BindingSourceDoc.DataSource = null;
            }
        }
        /// <summary>
        /// Привязка/обновление портфелей в BindingSourceDoc
        /// </summary>
        private async Task GetData()
        {
            // The fetch runs on a thread-pool thread, but Where is deferred, so the filter runs
            // only when ToSortableBindingList enumerates it after the await. With a Portfolio node
            // every portfolio passes; with any other node only those whose MasterId equals the
            // node's ObjectId pass, e.g. ObjectId 7 keeps rows with MasterId 7.
            var data = await Task.Run(() =>
            {
                //Список портфелей
                return SchemeFactory.FetchViewSetScheme().
                    Where(w => _treeCtx.CurrNodeType == NavTreeNodeType.Portfolio || w.MasterId == _treeCtx.ObjectId);
                
            });

            // Created on the first load only; reloads reuse the same object.
            if (BindingSourceDoc == null)
                BindingSourceDoc = new BindingSource();

            // Subscribing before the assignment below lets that assignment raise DataSourceChanged
            // and refresh the count label. Each call adds one subscription, and ClearData removes
            // one.
            BindingSourceDoc.DataSourceChanged += BindingSourceDoc_DataSourceChanged;
            // InitAsync binds the grid to this list itself, not to the BindingSource.
            BindingSourceDoc.DataSource = data.ToSortableBindingList();
        }

        private void BindingSourceDoc_DataSourceChanged(object sender, EventArgs e)
        {
            var binding = sender as BindingSource;
            DocCounter(binding);
        }

        /// <summary>
        /// The limit check only changes the wording. With MaxRowsCountInGrid 500 and 500 items, the
        /// label says the first 500 are shown; with 499 items it shows the plain count 499.
        /// </summary>
        private void DocCounter(BindingSource binding)
        {
            if (binding.Count >= LocalSettings.Instance.MaxRowsCountInGrid)
                toolStripStatusLabelCount.Text = $"Показаны первые {LocalSettings.Instance.MaxRowsCountInGrid} портфелей";
            else
                toolStripStatusLabelCount.Text = "Портфелей: " + binding.Count.ToString();

            // The selected count is appended only when two or more rows are selected, e.g. 3
            // selected rows add the text with 3 to the label.
            if (dataGridViewBand.SelectedRows.Count > 1)
                toolStripStatusLabelCount.Text += "; Отмечено портфелей: " + dataGridViewBand.SelectedRows.Count + ";";
        }

        /// <summary>
        /// Right-clicking a data cell while exactly one row is selected moves the selection and the
        /// current cell to the clicked row, so the menu handlers, which read CurrentRow, act on
        /// that row; with several rows selected, the selection is kept.
        /// </summary>
        private void dataGridViewBand_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null) return;

            // An index of -1 marks a header cell; header cells are ignored.
            if (e.ColumnIndex != -1 && e.RowIndex != -1 )
            {
                if(e.Button == MouseButtons.Right && dataGridView.SelectedRows.Count ==1)
                {
                    dataGridView.ClearSelection();
                    dataGridView.Rows[e.RowIndex].Selected = true;
                    // Setting CurrentCell is what moves CurrentRow; the first cell of the row is
                    // used for that.
                    dataGridView.CurrentCell = dataGridView.Rows[e.RowIndex].Cells[0];
                }
            }
        }

        //Открыть документ из Диадок
        private void MenuViewDocument_Click(object sender, EventArgs e)
        {
            if (dataGridViewBand.CurrentRow == null)
                return;
            var docrev = dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
            // Opens the row's URL with the shell's default handler; a row without a bound
            // DocReview or with an empty URL does nothing.
            if (docrev != null && !string.IsNullOrEmpty(docrev.DiadocUrl))
                Process.Start(docrev.DiadocUrl);
        }

        //удаление документов
        private void removeDocument_Click(object sender, EventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Confirms, sends the selected rows' documents to DocOperation.RemoveDocuments, shows its
        /// result text, then reloads. The prompt wording and which rows are sent both depend on
        /// CanRemoveEdoDoc and on whether a row's FlowType is non-zero, with null counted as 0.
        /// </summary>
        private void DeleteSelectedRows()
        {
            var selectedRows = dataGridViewBand.SelectedRows;
            string _confirm = "Удалить выбранные документы из БД?";
            // Rows bound to anything other than DocReview count as FlowType 0 here.
            if (selectedRows.Cast<DataGridViewRow>().Any(a => ((a.DataBoundItem as DocReview)?.FlowType ?? 0) != 0))
            {
                if (LocalSettings.Instance.CanRemoveEdoDoc)
                    _confirm = $"Среди выбранных для удаления документов ({selectedRows.Count}) есть выгруженные из систем ЭДО." +
                        @"
При следующей операции получения документов из этой системы оператора ЭДО удаляемый документ может заново быть загружен в программу.
Лучше отметить документ «Как удалённый» и в настройках убрать опцию «Показывать отмеченные к удалению документы».
Вы уверены, что хотите удалить документы?";
                else
                    _confirm = $"Среди выбранных для удаления документов ({selectedRows.Count}) есть выгруженные из систем ЭДО." +
                        @"
Такие документы не будут удалены в соответствии с настройками программы.
Вы уверены, что хотите удалить остальные документы?";
            }

            // Button2 makes No the default, so pressing Enter on the prompt cancels.
            if (MessageBox.Show(_confirm,
                "Удаление документов",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            // Keyed by DocId; Add throws if two selected rows carry the same DocId.
            Dictionary<long, (FlowType flowType, string reason)> remTuple = new Dictionary<long, (FlowType flowType, string reason)>();

            foreach (DataGridViewRow selectedRow in selectedRows)
            {
                // The item is read from BindingSourceDoc at the grid row's index, so this relies
                // on grid rows and list entries being in the same order.
                var docrev = BindingSourceDoc[selectedRow.Index] as DocReview;
                // Rows whose bound item is not a DocReview are skipped.
                if (docrev == null)
                    continue;
                // When the setting forbids it, rows with a non-zero FlowType are dropped here,
                // matching the second prompt text.
                if (!LocalSettings.Instance.CanRemoveEdoDoc && (docrev.FlowType ?? 0) != 0)
                    continue;
                remTuple.Add(docrev.DocId, ((FlowType)(docrev.FlowType ?? 0), $"Удаление документа {docrev.DocName} от {docrev.DocDate}"));
            }
            // RemoveDocuments returns the message text shown next; the dictionary is still passed
            // when every row was filtered out.
            var resultRes = new DocOperation().RemoveDocuments(remTuple);

            MessageBox.Show(resultRes,
                    "Удаление документов",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            // Taken from the SelectedRows collection in that collection's order, which need not be
            // top to bottom.
            var firstSelect = selectedRows.Cast<DataGridViewRow>().FirstOrDefault();
            var firstIndex = firstSelect?.Index ?? 0;
            // InitAsync is not awaited, so the reselection below runs before the reload completes.
            InitAsync();

            // Selects the row above the first selected one: first index 5 with at least 6 rows
            // selects row 4, and index 0 selects nothing.
            if (firstIndex > 0 && dataGridViewBand.Rows.Count > firstIndex)
            {
                dataGridViewBand.ClearSelection();
                dataGridViewBand.Rows[firstIndex - 1].Selected = true;
            }
        }
        private void OpenPortfolioForm()
        {
            if (dataGridViewBand.CurrentRow != null)
            {
                // Only SchemeOne rows open, and the editor's changes are saved only when it closes
                // with DialogResult.Yes.
                if (dataGridViewBand.CurrentRow.DataBoundItem is SchemeOne scheme)
                {
                    if (new SchemeEdit(scheme).ShowDialog() == DialogResult.Yes)
                        new SchemeFactory().UpdateScheme(scheme);
                }
            }
        }

        private void dataGridViewBand_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Moves the current cell to the clicked column in the same row; with no current
                // cell the access throws, and the empty catch leaves the grid unchanged.
                dataGridViewBand.CurrentCell = dataGridViewBand[e.ColumnIndex, dataGridViewBand.CurrentCell.RowIndex];
            }
            catch { }
        }

        private void dataGridViewBand_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Wait cursor while the editor opens; finally sets the default cursor even if
                // opening throws.
                Cursor = Cursors.WaitCursor;
                // A double-click anywhere, headers included, opens the current row, which is not
                // necessarily the clicked one.
                OpenPortfolioForm();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void dataGridViewBand_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null) return;

            // Reads DataSource and discards it, so cell values keep the formatting their column
            // styles give.
            _ = dataGridView.DataSource;
        }

        private void dataGridViewBand_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        //Row Initialization
        private void dataGridViewBand_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;
            //Если строка не определена, то меню не отображаем
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            // A new menu is built on every request, so each right-click gets fresh items wired to
            // the handlers below.
            ContextMenuStrip menuStrip = new ContextMenuStrip();

            ToolStripMenuItem schemeView = new ToolStripMenuItem("Сведения о портфеле документов");
            schemeView.Click += menuViewPortfolio_Click;
            ToolStripMenuItem schemeEdit = new ToolStripMenuItem("Состав портфеля документов");
            schemeEdit.Click += menuEditStruct_Click;
            ToolStripMenuItem rem = new ToolStripMenuItem("Удалить портфель");
            rem.Click += menuRemovePortfolio_Click;
            ToolStripMenuItem upload = new ToolStripMenuItem("Выгрузить документы портфеля на диск");
            upload.Click += menuUpload_Click;

            //Добавить элементы в меню
            menuStrip.Items.AddRange(new ToolStripItem[] {
                    schemeView,schemeEdit,rem,new ToolStripSeparator(),upload
            });
            //Добавить меню в сетку
            e.ContextMenuStrip = menuStrip;
        }

        private void menuRemovePortfolio_Click(object sender, EventArgs e)
        {
            // Acts on CurrentRow, which CellMouseDown moves to the right-clicked row when one row
            // was selected.
            if (dataGridViewBand.CurrentRow.DataBoundItem is SchemeOne sch)
            {
                if (MessageBox.Show("Удалить выбранный портфель документов?", "Удаление портфеля", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    var sf = new SchemeFactory();
                    // The grid row is dropped only when RemoveScheme reports success, so the list
                    // updates without a reload.
                    if (sf.RemoveScheme(sch.Id))
                    {
                        dataGridViewBand.Rows.Remove(dataGridViewBand.CurrentRow);
                        dataGridViewBand.Focus();
                    }
                }
            }
        }


        private void menuUpload_Click(object sender, EventArgs e)
        {
            if (dataGridViewBand.CurrentRow.DataBoundItem is SchemeOne sch)
            {
                // XmlScheme holds the portfolio's folder tree: the root and its SubDirectory
                // descendants carry a Path attribute, and each File element holds a document id as
                // text and a FileName attribute.
                var xDoc = XDocument.Load(new StringReader(sch.XmlScheme));
                // Descendants counts File elements at any depth, so a portfolio whose files are
                // only in subfolders still proceeds.
                if (xDoc.Descendants("File").Count() == 0)
                {
                    MessageBox.Show("В портфеле не содержится документов.", "Отмена выгрузки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var frm = new FolderBrowserDialog()
                {
                    Description = "Выбор папки для выгрузки документов"
                };

                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                //Выгружаем документ
                UploadFiles upl = new UploadFiles(frm.SelectedPath, MediaFilter.None, false, false, false);
                //Структура
                List<XElement> lFolder = new List<XElement> { xDoc.Root };
                // Each folder element is visited once: the root plus every SubDirectory at any
                // depth, each contributing only its direct File children.
                lFolder.AddRange(xDoc.Descendants("SubDirectory"));

                var docCount = 0;

                // The using block closes the wait form when the loop ends or throws.
                using (var wf = new WaitFormSrv())
                {
                    wf.Show("Идет выгрузка файлов ...", "Пожалуйста, подождите");
                    foreach (var dir in lFolder)
                    {
                        //Название папки
                        var dirName = dir.Attribute("Path")?.Value;

                        //Файлы
                        foreach (var fl in dir.Elements("File").ToList())
                        {
                            // Example: a root with Path "Docs" and a File with FileName "a.pdf"
                            // and value 42 yields UploadDocument(42, "Docs\a.pdf"). A folder
                            // without Path makes dirName null, and Path.Combine then throws.
                            var flName = Path.Combine(dirName, fl.Attribute("FileName").Value);
                            // long.Parse throws on a non-numeric id, which ends the export at that
                            // file.
                            var flId = long.Parse(fl.Value);

                            upl.UploadDocument(flId, flName, null, false);
                            // Counts files handed to UploadDocument.
                            docCount++;
                        }
                    }
                }

                if (MessageBox.Show($"Выгружено на диск {docCount} документов.\nОткрыть папку с выгруженными документами?", "Выгрузка завершена", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Explorer opens the chosen folder with the root folder's entry selected; the
                    // path is quoted so spaces survive.
                    Process.Start("explorer.exe", "/select, \"" + frm.SelectedPath + "\\" + xDoc.Root.Attribute("Path")?.Value + "\"");
                }
            }
        }
        private void menuEditStruct_Click(object sender, EventArgs e)
        {
            if (dataGridViewBand.CurrentRow.DataBoundItem is SchemeOne scheme)
            {
                //редактирование xml схемы
                var res = new SchemeViewForm(scheme);
                // Only OK saves: the XML from SchemeViewForm.Scheme replaces XmlScheme before
                // UpdateScheme is called.
                if (res.ShowDialog() == DialogResult.OK)
                {
                    scheme.XmlScheme = res.Scheme;
                    new SchemeFactory().UpdateScheme(scheme);
                }
            }
        }
        private void menuViewPortfolio_Click(object sender, EventArgs e)
        {
            if (dataGridViewBand.CurrentRow.DataBoundItem is SchemeOne scheme)
            {
                if (scheme == null) return;
                // The same SchemeEdit dialog as OpenPortfolioForm, but here the result must be OK
                // rather than Yes for the changes to be saved.
                if (new SchemeEdit(scheme).ShowDialog() == DialogResult.OK)
                    new SchemeFactory().UpdateScheme(scheme);
            }
        }

        private void dataGridViewBand_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }

        /// <summary>
        /// Returns one of the public properties of Brushes, chosen by a new Random and read with
        /// GetValue(null) because those properties are static.
        /// </summary>
        private Brush PickBrush()
        {
            Brush result = Brushes.Transparent;

            Random random = new Random();

            Type brushesType = typeof(Brushes);

            PropertyInfo[] properties = brushesType.GetProperties();

            int random_number = random.Next(properties.Length);
            result = (Brush)properties[random_number].GetValue(null, null);

            return result;
        }
        private Color PickColor()
        {
            Color result = Color.Transparent;

            Random random = new Random();

            Type brushesType = typeof(Color);

            PropertyInfo[] properties = brushesType.GetProperties();

            int random_number = random.Next(properties.Length);
            result = (Color)properties[random_number].GetValue(null, null);

            return result;
        }

        private void dataGridViewBand_BindingContextChanged(object sender, EventArgs e)
        {
        }

        private void dataGridViewBand_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void dataGridViewBand_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete runs the same path as the delete command; Enter opens the current row as a
            // double-click does.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedRows();
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    OpenPortfolioForm();
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private void dataGridViewBand_SelectionChanged(object sender, EventArgs e)
        {
            // Refreshes the status label so the selected count follows each selection change.
            DocCounter(BindingSourceDoc);
        }

        private void dataGridViewBand_Sorted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Управление отображением колонок
        /// </summary>
        private void buttonColumn_Click(object sender, EventArgs e)
        {
            //Формируем форму, и показываем диалоговое окно
            ColumnTuning column = new ColumnTuning(dataGridViewBand.Columns, WhichGrid.MainForm);
            // ColumnTuning receives the grid's live column collection; on OK, the data is reloaded
            // through InitAsync.
            if (column.ShowDialog() == DialogResult.OK)
            {
                InitAsync();
            }
        }

        protected override void Dispose(bool disposing)
        {   // Вызов процедуры, когда форму закрыли
            // components holds the tooltip, so disposing the container also releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
