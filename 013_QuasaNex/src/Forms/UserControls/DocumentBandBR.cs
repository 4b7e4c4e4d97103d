/*
 * Shows a document band grid in which a row can head a chain that expands to show its correlated
 * documents beneath it and collapses to hide them. Data is loaded on a background task into the
 * inherited binding source, and on Load the grid gets painting, double-click and key handlers.
 * Double-clicking a row header, or pressing numpad plus or minus, toggles a chain by editing the
 * bound list in place. The painting handler colors row headers: heads alternate between two
 * colors, and inserted child rows take a lighter shade of their head's color.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Forms.FormHelper;
using Helpers = QuasaNex.Core.Utilities.Utils2;
using RalleRo.Data.Factories.CabinetCB;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;

namespace QuasaNex.Forms.UserControls
{
    public class DocumentBandBR : DocumentBand
    {
        /// <summary>
        /// Last color handed out to a chain head by getCurrentColor; it stays Empty until the first
        /// head is painted.
        /// </summary>
        private Color _color = Color.Empty;
        private readonly Color evenColor; // Четный цвет
        private readonly Color evenColorChild; // Четный цвет
        private readonly Color oddColor; // Нечетный цвет
        private readonly Color oddColorChild; // Нечетный цвет
        /// <summary>
        /// Color for correlated rows as they are painted. It is set from the head's header color
        /// before an expand and reset to Empty after a collapse.
        /// </summary>
        private Color _childColor;

        #region Данные
        private IList<DocReview> allDocsReview;
        #endregion


        /// <summary>
        /// Result of the last getCorrelated call, which chainModify reads after the await.
        /// </summary>
        private IList<DocReview> _lstCorrelated;

        #region Схлоплмвание цепочек
        /// <summary>
        /// FlowSubType values used here: 0 is not a chain head, 1 is a collapsed head and 255 is an
        /// expanded head.
        /// </summary>
        private const byte cChainCollapsed = 1;
        private const byte chainExpanded = 255;
        private IContainer components;


        #endregion

        public DocumentBandBR(string title, int docRoute, BandViewFilter bandFilter, SavedPosition position = null)
            : base(title, docRoute, bandFilter, position)
        {
            this.evenColor = ColorTranslator.FromHtml("#e5b689");
            this.evenColorChild = ColorTranslator.FromHtml("#f3ddc8");
            this.oddColor = ColorTranslator.FromHtml("#547c62");
            this.oddColorChild = ColorTranslator.FromHtml("#769681");
            InitializeComponent();

        }

        public DocumentBandBR()
        {
            this.evenColor = ColorTranslator.FromHtml("#e5b689");
            this.evenColorChild = ColorTranslator.FromHtml("#f3ddc8");
            this.oddColor = ColorTranslator.FromHtml("#547c62");
            this.oddColorChild = ColorTranslator.FromHtml("#769681");
            InitializeComponent();
        }

        private void DocumentBand_Load(object sender, EventArgs e)
        {
            dataGridViewBand.EnableHeadersVisualStyles = false;
            Helpers.ClearEventInvocations(dataGridViewBand, "CellPainting");
            dataGridViewBand.CellPainting += dataGridViewBand_CellPainting;
            dataGridViewBand.CellMouseDoubleClick += dataGridViewBand_CellMouseDoubleClick;
            dataGridViewBand.KeyDown += dataGridViewBand_KeyDown;
        }

        private void dataGridViewBand_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            var dataGrid = sender as DataGridView;
            if (dataGrid == null)
            {
                return;
            }

            // Only the row header cells of data rows are colored; the column header row (-1) and
            // every data column keep default painting.
            if (e.RowIndex < 0 || e.ColumnIndex != -1)
            {
                return;
            }
            // Assumes the grid's row order matches the binding list order.
            var rowData = (ReviewCabinetCB)BindingSourceDoc.List[e.RowIndex];
            var cell = dataGridViewBand.Rows[e.RowIndex].HeaderCell;


            // Header colors are set once per cell, because a non-empty BackColor is kept on later
            // repaints. A head therefore keeps the color it got on its first paint.
            if (rowData.FlowSubType != 0 &&
                cell.Style.BackColor == Color.Empty)
            {
                cell.Style.BackColor = getCurrentColor();
                cell.Style.SelectionBackColor = cell.Style.BackColor;
            }
            else if (!string.IsNullOrEmpty(rowData.CorrelationId) ) 
            {
                // Non-head rows with a correlation id get the current child color. After a
                // collapse that color is Empty, so such rows stay uncolored.
                if (cell.Style.BackColor == Color.Empty)
                {
                    cell.Style.BackColor = _childColor;
                    cell.Style.SelectionBackColor = cell.Style.BackColor;
                }
            }
        }

        /// <summary>
        /// Flips between the two head colors and returns the new one. On the first call _color goes
        /// from Empty to even and at once flips to odd, so heads are painted odd, even, odd in
        /// paint order.
        /// </summary>
        private Color getCurrentColor()
        {
            if (_color == Color.Empty)
            {
                _color = evenColor;
            }

            if (_color == evenColor)
            {
                _color = oddColor;
            }
            else
            {
                _color = evenColor;
            }
            return _color;
        }
        /// <summary>
        /// Maps a head's header color to its lighter child shade; any other color, Empty included,
        /// gives Empty.
        /// </summary>
        private Color getChildColor(Color parentColor)
        {
            if (evenColor == parentColor)
                return evenColorChild;
            else if (oddColor == parentColor)
                return oddColorChild;

            return Color.Empty;
        }




        /// <summary>
        /// Fetches, on a thread pool thread, the documents whose correlation id equals the given
        /// flow id, and stores them in _lstCorrelated instead of returning them.
        /// </summary>
        protected async Task getCorrelated(string LK_CB_DocFlowId)
        {
            var treeViewDoc = await Task.Run(() =>
            {
                var criteria = new CabinetCbCriteria(){ SubjectId = _bankRossiiCtx.SubjectId, СorrelationId = LK_CB_DocFlowId};
                return TreeViewFactory.GetDocumentsBankRossii(criteria.SubjectId, criteria.СorrelationId);
            });

            _lstCorrelated = treeViewDoc;
        }


        protected override async Task GetDataBankRossii()
        {
            // Loads the documents for the context subject with no correlation id, off the UI
            // thread.
            allDocsReview = await Task.Run(() =>
            {
                var criteria = new CabinetCbCriteria();
                criteria.SubjectId = _bankRossiiCtx.SubjectId;
                return TreeViewFactory.GetDocumentsBankRossii(criteria.SubjectId, null);
            });
            // The binding source is created and its DataSourceChanged handler attached only once;
            // later reloads just replace the data source.
            if (BindingSourceDoc == null)
            {
                BindingSourceDoc = new BindingSource();
                BindingSourceDoc.DataSourceChanged += BindingSourceDoc_DataSourceChanged;
            }

           BindingSourceDoc.DataSource = allDocsReview.ToSortableBindingList();


        }


        /// <summary>
        /// Item behind the first selected row, looked up by row index in the binding list. It is
        /// null when the grid has no data source or no selection.
        /// </summary>
        private ReviewCabinetCB docReview
        {
            get
            {
                if (this.dataGridViewBand.DataSource == null || this.dataGridViewBand.SelectedRows.Count == 0)
                {
                    return null;
                }
                int index = this.dataGridViewBand.SelectedRows[0].Index;
                return this.BindingSourceDoc.List[index] as ReviewCabinetCB;
            }
        }


        private void dataGridViewBand_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var rowIndex = e.RowIndex;
            // Reacts only to double-clicks on the header of a data row.
            if (e.ColumnIndex >= 0 || rowIndex < 0) return;

            chainModify(rowIndex);
        }

        // Схлопывание и развертывание цепочки корреспонденции
        private async void chainModify(int rowIndex)
        {
            // Rows with FlowSubType 0 have no chain to toggle. The flags come from the selected
            // row, while positions come from rowIndex.
            if (docReview == null || docReview.FlowSubType == 0) return;

            var corID = docReview.LK_CB_DocFlowId;
            int currIndex = rowIndex;
            var lst = this.BindingSourceDoc.List;

            if (docReview.FlowSubType == chainExpanded)
            {
                ++currIndex;
                // Removing at the same index shifts the next row into it, so currIndex is not
                // advanced. Removal stops at the first row with another correlation id or at the
                // end; with a head at 3 and children at 4 and 5, index 4 is removed twice.
                while (currIndex < lst.Count && corID == ((ReviewCabinetCB)lst[currIndex]).CorrelationId)
                {
                    lst.Remove(lst[currIndex]);
                }
                docReview.FlowSubType = cChainCollapsed;
                _childColor = Color.Empty;


            } else
            {
                // The child color is taken before the fetch so that the rows inserted below are
                // painted with the head's lighter shade. Nulling _lstCorrelated drops any earlier
                // result.
                _childColor = getChildColor(dataGridViewBand.Rows[rowIndex].HeaderCell.Style.BackColor);
                _lstCorrelated = null;
                await this.getCorrelated(corID);
                if (_lstCorrelated != null && _lstCorrelated.Any())
                {
                    foreach (var item in _lstCorrelated)
                    {
                        // The pre-increment places each item right after the previous one while
                        // keeping the fetched order; a head at 4 with three items inserts them at
                        // 5, 6 and 7.
                        lst.Insert(++currIndex, item);
                    }
                  
                }
                // The head is marked expanded even when nothing was returned, so the next toggle
                // runs the collapse branch.
                docReview.FlowSubType = chainExpanded;
                
            }
            // Просто пересохраняем данные
            this.BindingSourceDoc.EndEdit();
            
        }

        private void dataGridViewBand_KeyDown(object sender, KeyEventArgs e)
        {
            var currRow = dataGridViewBand.SelectedRows.Count > 0 ? dataGridViewBand.SelectedRows[0].Index : -1;
            if (currRow > -1)
            {
                if (Keys.Add == (e.KeyCode))
                {
                    // Numpad plus only expands a collapsed head and numpad minus only collapses an
                    // expanded one; the key is marked handled only when a toggle starts.
                    if (docReview.FlowSubType == cChainCollapsed)
                    {
                        this.chainModify(currRow);
                        e.Handled = true;
                    }
                }

                if (Keys.Subtract == (e.KeyCode))
                {
                    if (docReview.FlowSubType == chainExpanded)
                    {
                        this.chainModify(currRow);
                        e.Handled = true;
                    }
                }

            }
        }



        protected override void OpenDocForm()
        {
            if (this.dataGridViewBand.CurrentRow == null)
            {
                return;
            }
            var dataRow = this.dataGridViewBand.CurrentRow.DataBoundItem as ReviewCabinetCB;
            if (dataRow == null)
            {
                return;
            }
            // Opening requires at least one of the two permission flags; without both, the method
            // returns silently.
            PermBamkRossii enabled = new PermBamkRossii(SecContext.Obj.CurrentUser);
            if (!enabled.enableCBR && !enabled.enableCBRConfident)
            {
                return;
            }
            var save = ViewDocumentHelper.ShowDocForm(dataRow.DocId, dataRow.FlowType);
            // After a save, the band records the document id with reason Saved, stores its column
            // settings and starts a reload without awaiting it.
            if (save)
            {
                this.Position = new SavedPosition
                {
                    DocumentId = dataRow.DocId,
                    Reason = RefreshReason.Saved
                };
                SaveColumnProperty();
                this.InitAsync();

            }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the components container that Dispose releases, and hooks Load, which attaches
        /// the grid handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.Load += new System.EventHandler(this.DocumentBand_Load);
        }
    }
}
