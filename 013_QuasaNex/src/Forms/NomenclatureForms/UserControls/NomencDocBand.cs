/*
 * Shows, in a read-only grid, the documents attached to a nomenclature section or to an object
 * folder, and lets the user open a document's details, remove documents from the section, or pick
 * several and pass them out through an event. The object-folder constructor loads rows through
 * GetObjectFolderData; the nomenclature constructor loads them through GetData, which applies one
 * of three filter modes. Both loaders rebuild bindingGrid, bind the grid, refresh the count label
 * and enable the Select button. The grid handlers read rows back from bindingGrid by grid row
 * index, colour the source column by flow kind and open a detail dialog for that kind. Removal
 * reloads with whichever loader matches ObjectFolderId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.FactObjFolder;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.ObjectFolders;
using QuasaNex.DossierForms;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.FnsForms;
using QuasaNex.Forms.Sbis;

namespace QuasaNex.Forms.NomenclatureForms.UserControls
{
    public partial class NomencDocBand : UserControl
    {
        /// <summary>
        /// Set only by the nomenclature constructor. In the object-folder path it stays 0, and that
        /// 0 is what the selection event sends as NomenclatureId.
        /// </summary>
        private readonly int nomencId;
        private BindingSource bindingGrid;
        private bool getSelected;
        public int? DocTypeId { get; }
        public int? CounterId { get; }
        public bool Negative { get; }
        /// <summary>
        /// The setter also shows or hides the top panel holding the hint label and the Select
        /// button. Without selection mode the button cannot be reached. GetData also reads this
        /// flag to pick its filter.
        /// </summary>
        private bool GetSelected
        {
            get => getSelected;
            set
            {
                getSelected = value;
                panelMidel.Visible = getSelected;
            }
        }

        /// <summary>
        /// Zero means nomenclature mode, which is also the default for the second constructor. A
        /// non-zero value hides the removal menu item and makes removal reload through
        /// GetObjectFolderData.
        /// </summary>
        private int ObjectFolderId { get; set; }
        public (int objFolderId, bool getSelected) Arg { get; }

        /// <summary>
        /// Raised only from the Select button, carrying the selected rows. If nothing subscribes,
        /// the button does nothing.
        /// </summary>
        public event EventHandler<SelectDocsEventArgs> DocumentsHasBeenSelected;

        /// <summary>
        /// InitializeComponent must run before GetSelected is set, because the setter touches
        /// panelMidel. Turning off AutoGenerateColumns keeps only the designer columns, which bind
        /// by DataPropertyName.
        /// </summary>
        public NomencDocBand((int objFolderId, bool getSelected) arg)
        {
            InitializeComponent();
            dataGridViewDocument.AutoGenerateColumns = false;
            GetSelected = arg.getSelected;
            ObjectFolderId = arg.objFolderId;
            GetObjectFolderData();
        }

        /// <summary>
        /// All filter properties are assigned before GetData runs, because it reads Negative,
        /// GetSelected, DocTypeId and CounterId.
        /// </summary>
        public NomencDocBand(int nomencId, int? docTypeId = null, int? counterId = null, bool negative = false,
            bool getSelected = false)
        {
            InitializeComponent();
            this.nomencId = nomencId;
            DocTypeId = docTypeId;
            CounterId = counterId;
            Negative = negative;
            GetSelected = getSelected;
            dataGridViewDocument.AutoGenerateColumns = false;
            GetData();
        }

        /// <summary>
        /// Fetches every row for nomencId and then applies exactly one filter mode. Negative wins
        /// over GetSelected, and the type and counteragent filters run only when neither flag is
        /// set.
        /// </summary>
        private void GetData()
        {
            this.bindingGrid = new BindingSource();
            var factory = new NomenclatureStoryFactory();
            var result = factory.FetchNomencDocBand(nomencId);
            if (Negative)
            {
                var addLincFactory = new NomenclatureAddLinkFactory();
                var addLinc = addLincFactory.FetchAddLincList(new[] { nomencId });
                // Collects the document-type ids and counteragent ids linked to this nomenclature
                // as additional links.
                var typeIds = addLinc.Where(w => w.AddLincVariety == AddLinkVariety.DocType).Select(s => s.LinkedId).Distinct().ToArray();
                var counterIds = addLinc.Where(w => w.AddLincVariety == AddLinkVariety.Counteragent).Select(s => s.LinkedId).Distinct().ToArray();
                // For example, with typeIds {5} and counterIds {9}: a row (type 7, counteragent 3)
                // is dropped here. Rows (type 5, counteragent 3) and (no type, counteragent 3)
                // survive this line.
                result = result.Except(result.Where(w => w.GeneralDocTypeId.HasValue && !typeIds.Contains(w.GeneralDocTypeId.Value))).ToList();
                // Continuing the example, (type 5, counteragent 3) is kept, (type 5, counteragent
                // 9) is dropped, and any row without a counteragent is dropped.
                result = result.Where(w => w.CounteragentId.HasValue && !counterIds.Contains(w.CounteragentId.Value)).ToList();
            }
            else if (GetSelected)
            {
                var factObjFolder = new ObjectFolderFactory();
                //Получить id всех документов, из временного раздела
                var distrib = factObjFolder.GetObjectDocIds(nomencId, ObjectFolderScope.Nomenclature, SecContext.Obj.CurrentUser.UserId);
                // Documents already placed in the user's temporary section are left out, so they
                // cannot be picked a second time.
                result = result.Where(w => !distrib.Contains(w.DocId)).ToList();
            }
            else
            {
                // A null id means no filter. When both ids are given, they combine as AND, so only
                // rows matching both the type and the counteragent remain.
                if (DocTypeId != null)
                {
                    result = result.Where(w => w.GeneralDocTypeId == DocTypeId).ToList();
                }

                if (CounterId != null)
                {
                    result = result.Where(w => w.CounteragentId == CounterId).ToList();
                }
            }

            bindingGrid.DataSource = result.ToSortableBindingList();
            // The grid binds to the same list that bindingGrid wraps, so the handlers can index
            // bindingGrid with grid row indices. The label and the button read RowCount only after
            // binding, and zero rows disables Select.
            dataGridViewDocument.DataSource = bindingGrid.DataSource;
            toolStripStatusLabelDocCount.Text = $"Количество документов: {dataGridViewDocument.RowCount}";
            buttonSelect.Enabled = dataGridViewDocument.RowCount > 0;
        }

        /// <summary>
        /// Same binding steps as GetData, but with no filtering of the fetched rows.
        /// </summary>
        private void GetObjectFolderData()
        {
            this.bindingGrid = new BindingSource();
            var factory = new ObjectDocsFactory();
            var result = factory.FetchObjectDocBand(ObjectFolderId);
            bindingGrid.DataSource = result.ToSortableBindingList();
            dataGridViewDocument.DataSource = bindingGrid.DataSource;
            toolStripStatusLabelDocCount.Text = $"Количество документов: {dataGridViewDocument.RowCount}";
            buttonSelect.Enabled = dataGridViewDocument.RowCount > 0;
        }

        /// <summary>
        /// Only column 0, the document-source column, is styled. Scan and Kias rows also get
        /// replacement text, while Diadoc, Kontur Extern and Sbis rows keep their bound KindName
        /// and only change colour. Any other kind keeps the default style.
        /// </summary>
        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dgDocs = sender as DataGridView;
            if (dgDocs == null)
                return;
            if (dgDocs.DataSource != null)
            {
                var rowBound = dgDocs.Rows[e.RowIndex].DataBoundItem as NomenclatureDocBandRow;
                if (e.ColumnIndex == 0)
                {
                    if (rowBound.Kind == FlowType.Scan)
                    {
                        e.CellStyle.BackColor = Constants.DiscDocBackColor;
                        e.Value = "Документ с диска";
                    }
                    else if (rowBound.Kind == FlowType.Diadoc)
                    {
                        e.CellStyle.BackColor = Constants.DiadocBackColor;
                    }
                    else if (rowBound.Kind == FlowType.KonturExternFlow)
                    {
                        e.CellStyle.BackColor = Color.LightYellow;
                    }
                    else if (rowBound.Kind == FlowType.Sbis)
                    {
                        e.CellStyle.BackColor = Constants.SbisBackColor;
                    }
                    else if (rowBound.Kind == FlowType.Kias)
                    {
                        e.CellStyle.BackColor = Color.LightSeaGreen;
                        e.Value = "Документ КИАС";
                    }
                }
            }
        }

        private void dataGridViewFiles_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // A new menu is built for each request. Each item's Tag holds the clicked row index,
            // which can be negative for header cells. The separator and the removal item are
            // hidden whenever ObjectFolderId is non-zero.
            var contextMenu = new ContextMenuStrip();

            // ФОРМИРУЕМ СТРУКТУРУ КОНТЕКСТНОГО МЕНЮ
            // Добавление возможности просмотра сведений о документе
            var viewItem = new ToolStripMenuItem("Просмотр сведений о документе") { Tag = e.RowIndex };
            viewItem.Click += viewDoc_Click;

            // Добавление возможности удаления документа из раздела номенклатуры дел
            var removeItem = new ToolStripMenuItem($"Удаление {(dataGridViewDocument.SelectedRows.Count > 1 ? "документов" : "документа")} из раздела номенклатуры дел")
            {
                Tag = e.RowIndex,
                Visible = ObjectFolderId == 0
            };
            removeItem.Click += removeDoc_Click;
            
            contextMenu.Items.AddRange(new ToolStripItem[] { viewItem, new ToolStripSeparator { Visible = ObjectFolderId == 0 }, removeItem });
            e.ContextMenuStrip = contextMenu;
        }

        // ОБРАБОТЧИКИ СОБЫТИЙ

        /// <summary>
        /// Удаление документов из раздела номенклатуры дел
        /// </summary>
        private void removeDoc_Click(object sender, EventArgs e)
        {
            // Acts on every selected row, not just the row stored in the item's Tag. The dialog
            // defaults to No.
            var rows = dataGridViewDocument.SelectedRows.Cast<DataGridViewRow>();
            if (rows.Count() > 0 && 
                MessageBox.Show($"Удалить выбранные документы ({rows.Count()}) из раздела номенклатуры дел?",
                    @"Удаление документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Counts only successful removals. For example, if 3 rows are selected and 2
                // removals succeed, countRow is 2 and the list reloads. If all fail, the grid is
                // left unchanged.
                var countRow = 0;
                foreach (var item in rows)
                {
                    var rowBound = item.DataBoundItem as NomenclatureDocBandRow;
                    if (new NomenclatureStoryFactory().RemoveNomeclatureDoc(rowBound))
                    {
                        countRow++;
                    }
                }

                if (countRow > 0)
                {
                    if (ObjectFolderId > 0)
                    {
                        GetObjectFolderData();
                    }
                    else
                    {
                        GetData();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Просмотр сведений о документе
        /// </summary>
        private void viewDoc_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            // The non-negative Tag check skips header clicks. Selecting the row highlights the
            // document being opened.
            if (menuItem != null && bindingGrid.Count > 0 && (int)menuItem.Tag >= 0)
            {
                dataGridViewDocument.Rows[(int)(menuItem.Tag)].Selected = true;
                var rowBound = (NomenclatureDocBandRow)bindingGrid[(int)menuItem.Tag];
                // Scan documents open the dossier form directly on DocId. The other kinds first
                // look up their flow by DocId and open the form for that flow's first match.
                if (rowBound.Kind == FlowType.Scan)
                {
                    var docForm = new DossierDocForm(rowBound.DocId, false);
                    docForm.FocusRow(rowBound.DocId);
                    docForm.ShowDialog();
                }
                else if (rowBound.Kind == FlowType.Diadoc)
                {
                    var flow = new DiadocFlowFactory().GetDiadocFlowList(rowBound.DocId).FirstOrDefault();
                    var diadocDocForm = new DiadocDocForm(flow.FlowId, false);
                    diadocDocForm.ShowDialog();
                }
                else if (rowBound.Kind == FlowType.KonturExternFlow)
                {
                    var fns = new KonturExternFlowFactory().FetchFnsList(rowBound.DocId).FirstOrDefault();
                    var fnsForm = new FnsFiles(fns);
                    fnsForm.ShowDialog();
                }
                else if (rowBound.Kind == FlowType.Sbis)
                {
                    var sbis = new SbisFlowFactory().GetSbisFlowList(rowBound.DocId).FirstOrDefault();
                    var frm = new SbisDocForm(sbis.FlowId);
                    frm.ShowDialog();
                }
                else if (rowBound.Kind == FlowType.Kias)
                {
                    var factory = new FactoryKiasDocuments();
                    var kias = factory.GetKiasFlow(rowBound.DocId);
                    var frm = new KiasDocForm(kias.FlowId, false);
                    frm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Просмотр сведений о документе при двойном клике на строке в таблице
        /// </summary>
        private void dataGridViewDocument_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is a header double-click. The dispatch below repeats
            // viewDoc_Click, so changes to one should be made in the other as well.
            if (e.RowIndex == -1) return;

            var rowBound = (NomenclatureDocBandRow)bindingGrid[e.RowIndex];

            if (rowBound.Kind == FlowType.Scan)
            {
                var docForm = new DossierDocForm(rowBound.DocId, false);
                docForm.FocusRow(rowBound.DocId);
                docForm.ShowDialog();
            }
            else if (rowBound.Kind == FlowType.Diadoc)
            {
                var flow = new DiadocFlowFactory().GetDiadocFlowList(rowBound.DocId).FirstOrDefault();
                var diadocDocForm = new DiadocDocForm(flow.FlowId, false);
                diadocDocForm.ShowDialog();
            }
            else if (rowBound.Kind == FlowType.KonturExternFlow)
            {
                var fns = new KonturExternFlowFactory().FetchFnsList(rowBound.DocId).FirstOrDefault();
                var fnsForm = new FnsFiles(fns);
                fnsForm.ShowDialog();
            }
            else if (rowBound.Kind == FlowType.Sbis)
            {
                var sbis = new SbisFlowFactory().GetSbisFlowList(rowBound.DocId).FirstOrDefault();
                var frm = new SbisDocForm(sbis.FlowId);
                frm.ShowDialog();
            }
            else if (rowBound.Kind == FlowType.Kias)
            {
                var factory = new FactoryKiasDocuments();
                var kias = factory.GetKiasFlow(rowBound.DocId);
                var frm = new KiasDocForm(kias.FlowId, false);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Возвращает список выбранных записей.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // Collects the bound item of each selected row and always reports OK together with
            // nomencId.
            if (DocumentsHasBeenSelected != null)
            {
                var list = dataGridViewDocument.SelectedRows.Cast<DataGridViewRow>().Aggregate(new List<NomenclatureDocBandRow>(), (o, a) =>
                {
                    o.Add(a.DataBoundItem as NomenclatureDocBandRow);
                    return o;
                });
                DocumentsHasBeenSelected(this, new SelectDocsEventArgs
                {
                    ReturnValue = list,
                    Result = DialogResult.OK,
                    NomenclatureId = nomencId,
                });
            }
        }

        private void dataGridViewDocument_SelectionChanged(object sender, EventArgs e)
        {
            // In selection mode the label switches from the total count to the number of selected
            // rows. In other modes it keeps the total set by the loaders.
            if(GetSelected)
                toolStripStatusLabelDocCount.Text = $"Выбрано документов: {dataGridViewDocument.SelectedRows.Count}";
        }
    }
}
