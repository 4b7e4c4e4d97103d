/*
 * Lists documents that have links to other documents, lets the user filter them by document and
 * counterparty name, open them, view their linked documents in a bottom panel, and remove all
 * links of one document. InitData loads the association rows into Assoc and builds the top grid
 * from brief document data for the ids found there. RefreshGrid rebuilds that grid from the same
 * Assoc list with the text filters applied, without fetching associations again. While the linked
 * panel is visible, a change of selection calls ShowLinkedDoc, which reads the current row's
 * related ids from Assoc. Double-clicking a row in either grid checks the See permission before
 * the document opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactAssociationDocFlow;
using QuasaNex.Core.Classes;
using System.Collections.Generic;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Domain.Items.AssociationDocFlow;
using QuasaNex.Domain.Items.DocFlow;
using System.Linq;
using System.ComponentModel;
using QuasaNex.Forms.FormHelper;
using QuasaNex.Properties;
using NLog;
using RalleRo.Data.Factories.Security;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Core.AlteredControl;

namespace QuasaNex.Forms.ArchiveForm
{
    public class ViewAssociationDocForm : Form
    {
        /// <summary>
        /// Row shape both grids bind to; the designer columns find values through DataPropertyName,
        /// so renaming DocName, CounterAgentName or DocCount breaks those columns.
        /// </summary>
        private class GridRows
        {
            public FlowType DocFlowType { get; set; }
            public long DocFlowId { get; set; }
            public string DocName { get; set; }
            public string CounterAgentName { get; set; }
            public int DocCount { get; set; }
        }
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Holds the top grid's list; the grid is bound to the list itself, and its selection is
        /// followed through SelectionChanged.
        /// </summary>
        private BindingSource bindigSourceFirst = new BindingSource();
        private BindingSource bindigSourceSecond = new BindingSource();

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbFind;
        private ToolStripButton tsbExport;
        private Panel panelFilter;
        private GroupBox groupBoxFilter;
        private TextBox tbIpAddress;
        private Label label7;
        private TextBox tbDomain;
        private Label label6;
        private TextBox tbMachineName;
        private Label label4;
        private TextBox tbMachineUser;
        private Label label5;
        private Label label17;
        private Label label16;
        private Label label15;
        private TextBox tbAppUser;
        private Label label3;
        private Button btnClear;
        private Button btnFind;
        private Label label2;
        private TextBox tbDocName;
        private DataGridView dataGridViewAssoc;
        private CheckBox checkBoxIsCancel;
        private DateTimePickerClientEdo dtpEndDate;
        private DateTimePickerClientEdo dtpStartDate;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonRemove;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tsStatusLabelCount;
        private Label label1;
        private TextBox tbCounteragentName;
        private GroupBox groupBoxLinked;
        private Button buttonLinkedClose;
        private DataGridView dataGridViewLinked;
        private ToolTip toolTip1;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnOrgName;
        private DataGridViewTextBoxColumn ColumnDescription;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

        public ViewAssociationDocForm()
        {
            InitializeComponent();
            InitData();
        }

        /// <summary>
        /// Association rows, each with an optional DocFlowId and the RelRows of its linked
        /// documents; DocCount, the linked list and link removal all look entries up here by
        /// DocFlowId.
        /// </summary>
        List<AssocationDocFlowRow> Assoc { get; set; }

        public long[] ForSelectGridRows { get; internal set; }

        private bool showLinkedPanel;

        /// <summary>
        /// The setter keeps groupBoxLinked visibility in step with the flag, which the selection
        /// handlers read to decide whether to reload linked documents.
        /// </summary>
        private bool ShowLinkedPanel
        {
            get => showLinkedPanel;
            set
            {
                showLinkedPanel = value;
                groupBoxLinked.Visible = showLinkedPanel;
            }
        }

        private void InitData()
        {
            dataGridViewAssoc.AutoGenerateColumns = false;
            dataGridViewLinked.AutoGenerateColumns = false;

            // InitData also runs again after links are removed, so the filter panel hides and the
            // grid returns to the unfiltered list.
            tsbFind.Checked = false;
            panelFilter.Visible = tsbFind.Checked;

            var fct = new AssociationDocFlowFactory();
            // The criteria carries an empty id array, and the result stays in Assoc for every
            // later lookup.
            Assoc = fct.Fetch(new AssociationDocFlowFactory.Criteria { DocFlowIds = new long[0] });

            // Only associations with a document id and at least one related row reach the grid.
            long[] docFlowIds = Assoc.Where(w => w.DocFlowId.HasValue && w.RelRows.Count() > 0).Select(s => s.DocFlowId.Value).ToArray();

            // DocCount is the number of related rows of the matching association; an entry with
            // three RelRows shows 3.
            IEnumerable<GridRows> getRetval = new DocFlowFactory().GetDocumentBriefDataExp(docFlowIds).Select(s =>
                new GridRows
                {
                    DocFlowType = s.Flowtype,
                    DocFlowId = s.DocFlowId,
                    DocName = s.DocName,
                    CounterAgentName = s.CounterAgentName,
                    DocCount = Assoc.FirstOrDefault(w => w.DocFlowId == s.DocFlowId).RelRows.Count()
                });

            // This counts every fetched association, including those dropped at the id filter,
            // while RefreshGrid counts the rows it shows.
            tsStatusLabelCount.Text = $"Документов в списке: {Assoc.Count()}";
            bindigSourceFirst.DataSource = getRetval.ToSortableBindingList();
            dataGridViewAssoc.DataSource = bindigSourceFirst.DataSource;
        }

        /// <summary>
        /// Does the same as dataGridViewAssoc_SelectionChanged.
        /// </summary>
        private void BindigSourceFirst_PositionChanged(object sender, EventArgs e)
        {
            if (ShowLinkedPanel) ShowLinkedDoc();
        }

        private void tsbFind_CheckedChanged(object sender, EventArgs e)
        {
            panelFilter.Visible = tsbFind.Checked;
        }

        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// With clear set, the date and number criteria stay empty; the name filters still read the
        /// text boxes, which btnClear has emptied first.
        /// </summary>
        private void RefreshGrid(bool clear = false)
        {
            AnnihilActFilterCriteria criteria = new AnnihilActFilterCriteria();

            if (!clear)
            {
                // A Custom format is how the designer and btnClear mark an empty picker, so a date
                // counts only after the picker's format changes.
                if (dtpStartDate.Format != DateTimePickerFormat.Custom) criteria.BeginDate = dtpStartDate.Value.Date;
                if (dtpEndDate.Format != DateTimePickerFormat.Custom) criteria.EndDate = dtpEndDate.Value.Date;
                if (tbDocName.Text.Trim().Length > 0) criteria.ActNumber = tbDocName.Text;

                if (checkBoxIsCancel.CheckState != CheckState.Indeterminate)
                    criteria.IsCancel = checkBoxIsCancel.Checked;
            }

            // Unlike InitData, ids without related rows are kept, so a filtered list can show
            // documents with DocCount 0.
            long[] docFlowIds = Assoc.Where(w => w.DocFlowId.HasValue).
                                    Select(s => s.DocFlowId.Value).ToArray();
            // Matching is case-insensitive by substring: with "  inv " typed, the trimmed upper
            // text "INV" matches "Invoice 12"; text of only spaces trims to empty, which every
            // name contains.
            IEnumerable<GridRows> getRetval = new DocFlowFactory().GetDocumentBriefDataExp(docFlowIds).
                                                Where(w => string.IsNullOrEmpty(tbDocName.Text) || w.DocName.ToUpper().Contains(tbDocName.Text.ToUpper().Trim())).
                                                Where(w => string.IsNullOrEmpty(tbCounteragentName.Text.ToUpper().Trim()) || w.CounterAgentName.ToUpper().Contains(tbCounteragentName.Text.ToUpper().Trim())).
                                                Select(s =>
                                                                new GridRows
                                                                {
                                                                    DocFlowType = s.Flowtype,
                                                                    DocFlowId = s.DocFlowId,
                                                                    DocName = s.DocName,
                                                                    CounterAgentName = s.CounterAgentName,
                                                                    DocCount = Assoc.FirstOrDefault(w => w.DocFlowId == s.DocFlowId).RelRows.Count()
                                                                });

            // The Where and Select chain runs once for Count and again for the binding list.
            tsStatusLabelCount.Text = $"Документов в списке: {getRetval.Count()}";
            bindigSourceFirst.DataSource = getRetval.ToSortableBindingList();
            dataGridViewAssoc.DataSource = bindigSourceFirst.DataSource;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // A Custom format with a single space shows the picker blank and marks it unset for
            // RefreshGrid.
            panelFilter.GetAllControls<DateTimePicker>().ForEach(fe => { fe.Format = DateTimePickerFormat.Custom; fe.CustomFormat = " "; });
            panelFilter.GetAllControls<TextBox>().ForEach(fe => { fe.Text = string.Empty; });

            // Indeterminate leaves IsCancel out of the criteria.
            checkBoxIsCancel.CheckState = CheckState.Indeterminate;

            RefreshGrid(true);
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
        }

        private void ViewAnnihilActForm_Shown(object sender, EventArgs e)
        {
        }

        private void dataGridViewAssoc_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The finally block restores the cursor also after the early return for missing
                // permission.
                this.Cursor = Cursors.WaitCursor;

                if (dataGridViewAssoc.CurrentRow != null)
                {
                    var docFlowRow = dataGridViewAssoc.CurrentRow.DataBoundItem as GridRows;
                    if (docFlowRow != null)
                    {
                        // Permission is checked for this document only; when denied, a warning
                        // shows and nothing opens.
                        if (!SecContext.Obj.IsGrantForDoc(DocPermissions.See, docFlowRow.DocFlowId))
                        {
                            MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        ViewDocumentHelper.ShowDocForm(docFlowRow.DocFlowId, (short)docFlowRow.DocFlowType);
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void buttonLinkedClose_Click(object sender, EventArgs e)
        {
            ShowLinkedPanel = false;
        }

        private void dataGridViewAssoc_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Header cells report -1 and get no menu.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) return;

            // Both menu handlers read CurrentRow, so the right-clicked row must become current
            // first.
            dataGridViewAssoc.CurrentCell = dataGridViewAssoc.Rows[e.RowIndex].Cells[0];
            ContextMenuStrip ms = new ContextMenuStrip();
            ms.Items.Add(new ToolStripMenuItem("Показать документы по привязкам", null, ViewAssocDos_Click));
            ms.Items.Add(new ToolStripMenuItem("Удалить все привязки для документа", null, RemoveAssocDos_Click));
            e.ContextMenuStrip = ms;
        }

        private void RemoveAssocDos_Click(object sender, EventArgs e)
        {
            var current = dataGridViewAssoc.CurrentRow.DataBoundItem as GridRows;

            // The related ids are gathered before the question, so they are passed unchanged when
            // the user confirms.
            long[] docFlowRelIds = Assoc.FirstOrDefault(f => f.DocFlowId == current.DocFlowId).RelRows.Select(s => s.DocFlowId).ToArray();

            if (MessageBox.Show($"Удалить все привязки документов для данного документа?",
                                                    "Удаление привязок", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var fct = new AssociationDocFlowRelFactory();
                fct.RemoveAssociation(current.DocFlowId, docFlowRelIds);

                // Hides the panel before the reload so it does not keep the removed links.
                ShowLinkedPanel = false;
                // Reloads Assoc and the grid, resetting filters and the status count.
                InitData();
            }
        }

        private void ViewAssocDos_Click(object sender, EventArgs e)
        {
            ShowLinkedPanel = true;
            ShowLinkedDoc();
        }

        private void ShowLinkedDoc()
        {
            try
            {
                // If no row is current or Assoc has no entry for it, the null access throws; the
                // catch logs the message and the linked grid keeps its earlier rows.
                var current = dataGridViewAssoc.CurrentRow.DataBoundItem as GridRows;

                long[] docFlowRelIds = Assoc.FirstOrDefault(f => f.DocFlowId == current.DocFlowId).RelRows.Select(s => s.DocFlowId).ToArray();

                IEnumerable<GridRows> getRetval = new DocFlowFactory().GetDocumentBriefDataExp(docFlowRelIds).Select(s =>
                    new GridRows
                    {
                        DocFlowType = s.Flowtype,
                        DocFlowId = s.DocFlowId,
                        DocName = s.DocName,
                        CounterAgentName = s.CounterAgentName
                    });

                // DocCount stays 0 here; the linked grid has no column for it.
                dataGridViewLinked.DataSource = bindigSourceSecond.DataSource = getRetval.ToSortableBindingList();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Same permission check and opening as the top grid, for a linked document.
        /// </summary>
        private void dataGridViewLinked_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (dataGridViewLinked.CurrentRow != null)
                {
                    var docFlowRow = dataGridViewLinked.CurrentRow.DataBoundItem as GridRows;
                    if (docFlowRow != null)
                    {
                        if (!SecContext.Obj.IsGrantForDoc(DocPermissions.See, docFlowRow.DocFlowId))
                        {
                            MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        ViewDocumentHelper.ShowDocForm(docFlowRow.DocFlowId, (short)docFlowRow.DocFlowType);
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void dataGridViewAssoc_SelectionChanged(object sender, EventArgs e)
        {
            // Reloads the linked list only while the panel is shown.
            if (ShowLinkedPanel) ShowLinkedDoc();
        }

        /// <summary>
        /// components owns toolTip1, so disposing it releases the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: dataGridViewAssoc is added first with Dock.Fill so it takes the space
        /// left after the tool strip, filter panel, status strip and linked group box dock; the
        /// date pickers, cancel box, machine and user fields, and three tool strip buttons start
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.toolStrip1 = new ToolStrip();
            this.tsbRefresh = new ToolStripButton();
            this.tsbFind = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsbExport = new ToolStripButton();
            this.toolStripButtonRemove = new ToolStripButton();
            this.panelFilter = new Panel();
            this.groupBoxFilter = new GroupBox();
            this.label1 = new Label();
            this.tbCounteragentName = new TextBox();
            this.checkBoxIsCancel = new CheckBox();
            this.tbIpAddress = new TextBox();
            this.label7 = new Label();
            this.tbDomain = new TextBox();
            this.label6 = new Label();
            this.tbMachineName = new TextBox();
            this.label4 = new Label();
            this.tbMachineUser = new TextBox();
            this.label5 = new Label();
            this.label17 = new Label();
            this.dtpEndDate = new DateTimePickerClientEdo();
            this.label16 = new Label();
            this.dtpStartDate = new DateTimePickerClientEdo();
            this.label15 = new Label();
            this.tbAppUser = new TextBox();
            this.label3 = new Label();
            this.btnClear = new Button();
            this.btnFind = new Button();
            this.label2 = new Label();
            this.tbDocName = new TextBox();
            this.dataGridViewAssoc = new DataGridView();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnOrgName = new DataGridViewTextBoxColumn();
            this.ColumnDescription = new DataGridViewTextBoxColumn();
            this.statusStrip1 = new StatusStrip();
            this.tsStatusLabelCount = new ToolStripStatusLabel();
            this.groupBoxLinked = new GroupBox();
            this.buttonLinkedClose = new Button();
            this.dataGridViewLinked = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.toolTip1 = new ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.panelFilter.SuspendLayout();
            this.groupBoxFilter.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewAssoc).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBoxLinked.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewLinked).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsbRefresh,
            this.tsbFind,
            this.toolStripSeparator1,
            this.tsbExport,
            this.toolStripButtonRemove});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(904, 54);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = Resources.Reports32x32;
            this.tsbRefresh.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbRefresh.ImageTransparentColor = Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new Size(106, 51);
            this.tsbRefresh.Text = "Содержание акта";
            this.tsbRefresh.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbRefresh.ToolTipText = "Просмотр и редактирование акта удаления документов";
            this.tsbRefresh.Visible = false;
            this.tsbRefresh.Click += new EventHandler(this.tsbRefresh_Click);
            // 
            // tsbFind
            // 
            this.tsbFind.CheckOnClick = true;
            this.tsbFind.Image = Resources.YellowFilter_32x32_;
            this.tsbFind.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbFind.ImageTransparentColor = Color.Magenta;
            this.tsbFind.Name = "tsbFind";
            this.tsbFind.Size = new Size(94, 51);
            this.tsbFind.Text = "Фильтровать ...";
            this.tsbFind.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbFind.ToolTipText = "Показать или скрыть панель поиска";
            this.tsbFind.CheckedChanged += new EventHandler(this.tsbFind_CheckedChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 54);
            // 
            // tsbExport
            // 
            this.tsbExport.Image = Resources.Information_32x32;
            this.tsbExport.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbExport.ImageTransparentColor = Color.Magenta;
            this.tsbExport.Name = "tsbExport";
            this.tsbExport.Size = new Size(101, 51);
            this.tsbExport.Text = "Выгрузка в Excel";
            this.tsbExport.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbExport.ToolTipText = "Формировать журнал действий пользователя в формате XLSX";
            this.tsbExport.Visible = false;
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.Image = Resources.Delete_32x32;
            this.toolStripButtonRemove.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonRemove.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new Size(75, 51);
            this.toolStripButtonRemove.Text = "Удалить акт";
            this.toolStripButtonRemove.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonRemove.Visible = false;
            this.toolStripButtonRemove.Click += new EventHandler(this.toolStripButtonRemove_Click);
            // 
            // panelFilter
            // 
            this.panelFilter.Controls.Add(this.groupBoxFilter);
            this.panelFilter.Dock = DockStyle.Top;
            this.panelFilter.Location = new Point(0, 54);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Padding = new Padding(5);
            this.panelFilter.Size = new Size(904, 125);
            this.panelFilter.TabIndex = 9;
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.BackColor = Color.AntiqueWhite;
            this.groupBoxFilter.Controls.Add(this.label1);
            this.groupBoxFilter.Controls.Add(this.tbCounteragentName);
            this.groupBoxFilter.Controls.Add(this.checkBoxIsCancel);
            this.groupBoxFilter.Controls.Add(this.tbIpAddress);
            this.groupBoxFilter.Controls.Add(this.label7);
            this.groupBoxFilter.Controls.Add(this.tbDomain);
            this.groupBoxFilter.Controls.Add(this.label6);
            this.groupBoxFilter.Controls.Add(this.tbMachineName);
            this.groupBoxFilter.Controls.Add(this.label4);
            this.groupBoxFilter.Controls.Add(this.tbMachineUser);
            this.groupBoxFilter.Controls.Add(this.label5);
            this.groupBoxFilter.Controls.Add(this.label17);
            this.groupBoxFilter.Controls.Add(this.dtpEndDate);
            this.groupBoxFilter.Controls.Add(this.label16);
            this.groupBoxFilter.Controls.Add(this.dtpStartDate);
            this.groupBoxFilter.Controls.Add(this.label15);
            this.groupBoxFilter.Controls.Add(this.tbAppUser);
            this.groupBoxFilter.Controls.Add(this.label3);
            this.groupBoxFilter.Controls.Add(this.btnClear);
            this.groupBoxFilter.Controls.Add(this.btnFind);
            this.groupBoxFilter.Controls.Add(this.label2);
            this.groupBoxFilter.Controls.Add(this.tbDocName);
            this.groupBoxFilter.Dock = DockStyle.Fill;
            this.groupBoxFilter.Location = new Point(5, 5);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Size = new Size(894, 115);
            this.groupBoxFilter.TabIndex = 7;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = "Параметры фильтра";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(19, 48);
            this.label1.Name = "label1";
            this.label1.Size = new Size(149, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "Наименование контрагента";
            // 
            // tbCounteragentName
            // 
            this.tbCounteragentName.Location = new Point(175, 45);
            this.tbCounteragentName.Name = "tbCounteragentName";
            this.tbCounteragentName.Size = new Size(276, 20);
            this.tbCounteragentName.TabIndex = 40;
            // 
            // checkBoxIsCancel
            // 
            this.checkBoxIsCancel.AutoSize = true;
            this.checkBoxIsCancel.Checked = true;
            this.checkBoxIsCancel.CheckState = CheckState.Indeterminate;
            this.checkBoxIsCancel.Location = new Point(100, 82);
            this.checkBoxIsCancel.Name = "checkBoxIsCancel";
            this.checkBoxIsCancel.Size = new Size(104, 17);
            this.checkBoxIsCancel.TabIndex = 38;
            this.checkBoxIsCancel.Text = "Аннулирование";
            this.checkBoxIsCancel.UseVisualStyleBackColor = true;
            this.checkBoxIsCancel.Visible = false;
            this.checkBoxIsCancel.KeyDown += new KeyEventHandler(this.checkBox1_KeyDown);
            // 
            // tbIpAddress
            // 
            this.tbIpAddress.Location = new Point(429, 111);
            this.tbIpAddress.Name = "tbIpAddress";
            this.tbIpAddress.Size = new Size(160, 20);
            this.tbIpAddress.TabIndex = 7;
            this.tbIpAddress.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(370, 114);
            this.label7.Name = "label7";
            this.label7.Size = new Size(53, 13);
            this.label7.TabIndex = 37;
            this.label7.Text = "IP-адрес:";
            this.label7.Visible = false;
            // 
            // tbDomain
            // 
            this.tbDomain.Location = new Point(429, 85);
            this.tbDomain.Name = "tbDomain";
            this.tbDomain.Size = new Size(160, 20);
            this.tbDomain.TabIndex = 6;
            this.tbDomain.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(378, 88);
            this.label6.Name = "label6";
            this.label6.Size = new Size(45, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "Домен:";
            this.label6.Visible = false;
            // 
            // tbMachineName
            // 
            this.tbMachineName.Location = new Point(154, 137);
            this.tbMachineName.Name = "tbMachineName";
            this.tbMachineName.Size = new Size(160, 20);
            this.tbMachineName.TabIndex = 5;
            this.tbMachineName.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(50, 140);
            this.label4.Name = "label4";
            this.label4.Size = new Size(98, 13);
            this.label4.TabIndex = 33;
            this.label4.Text = "Имя компьютера:";
            this.label4.Visible = false;
            // 
            // tbMachineUser
            // 
            this.tbMachineUser.Location = new Point(154, 111);
            this.tbMachineUser.Name = "tbMachineUser";
            this.tbMachineUser.Size = new Size(160, 20);
            this.tbMachineUser.TabIndex = 4;
            this.tbMachineUser.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(2, 114);
            this.label5.Name = "label5";
            this.label5.Size = new Size(149, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "Пользователь компьютера:";
            this.label5.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(554, 22);
            this.label17.Name = "label17";
            this.label17.Size = new Size(13, 13);
            this.label17.TabIndex = 28;
            this.label17.Text = "с";
            this.label17.Visible = false;
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.CustomFormat = " ";
            this.dtpEndDate.Format = DateTimePickerFormat.Custom;
            this.dtpEndDate.Location = new Point(752, 19);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new Size(149, 20);
            this.dtpEndDate.TabIndex = 2;
            this.dtpEndDate.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(729, 22);
            this.label16.Name = "label16";
            this.label16.Size = new Size(19, 13);
            this.label16.TabIndex = 27;
            this.label16.Text = "по";
            this.label16.Visible = false;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.CustomFormat = " ";
            this.dtpStartDate.Format = DateTimePickerFormat.Custom;
            this.dtpStartDate.Location = new Point(573, 19);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new Size(149, 20);
            this.dtpStartDate.TabIndex = 1;
            this.dtpStartDate.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(469, 22);
            this.label15.Name = "label15";
            this.label15.Size = new Size(90, 13);
            this.label15.TabIndex = 26;
            this.label15.Text = "Дата документа";
            this.label15.TextAlign = ContentAlignment.TopRight;
            this.label15.Visible = false;
            // 
            // tbAppUser
            // 
            this.tbAppUser.Location = new Point(153, 85);
            this.tbAppUser.Name = "tbAppUser";
            this.tbAppUser.Size = new Size(160, 20);
            this.tbAppUser.TabIndex = 3;
            this.tbAppUser.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 88);
            this.label3.Name = "label3";
            this.label3.Size = new Size(145, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Пользователь программы:";
            this.label3.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClear.Location = new Point(781, 82);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(106, 25);
            this.btnClear.TabIndex = 10;
            this.btnClear.Text = "Очистить фильтр";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // btnFind
            // 
            this.btnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFind.Location = new Point(658, 82);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(106, 25);
            this.btnFind.TabIndex = 9;
            this.btnFind.Text = "Применить";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(19, 22);
            this.label2.Name = "label2";
            this.label2.Size = new Size(140, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Наименование документа";
            // 
            // tbDocName
            // 
            this.tbDocName.Location = new Point(175, 19);
            this.tbDocName.Name = "tbDocName";
            this.tbDocName.Size = new Size(276, 20);
            this.tbDocName.TabIndex = 8;
            // 
            // dataGridViewAssoc
            // 
            this.dataGridViewAssoc.AllowUserToAddRows = false;
            this.dataGridViewAssoc.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = SystemColors.GradientInactiveCaption;
            this.dataGridViewAssoc.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewAssoc.BackgroundColor = SystemColors.Control;
            this.dataGridViewAssoc.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnOrgName,
            this.ColumnDescription});
            this.dataGridViewAssoc.Dock = DockStyle.Fill;
            this.dataGridViewAssoc.Location = new Point(0, 179);
            this.dataGridViewAssoc.MultiSelect = false;
            this.dataGridViewAssoc.Name = "dataGridViewAssoc";
            this.dataGridViewAssoc.ReadOnly = true;
            this.dataGridViewAssoc.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAssoc.ShowEditingIcon = false;
            this.dataGridViewAssoc.Size = new Size(904, 165);
            this.dataGridViewAssoc.TabIndex = 10;
            this.dataGridViewAssoc.CellContextMenuStripNeeded += new DataGridViewCellContextMenuStripNeededEventHandler(this.dataGridViewAssoc_CellContextMenuStripNeeded);
            this.dataGridViewAssoc.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewAssoc_CellDoubleClick);
            this.dataGridViewAssoc.SelectionChanged += new EventHandler(this.dataGridViewAssoc_SelectionChanged);
            // 
            // ColumnName
            // 
            this.ColumnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnName.DataPropertyName = "DocName";
            this.ColumnName.HeaderText = "Документ";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnOrgName
            // 
            this.ColumnOrgName.DataPropertyName = "CounterAgentName";
            this.ColumnOrgName.HeaderText = "Контрагент";
            this.ColumnOrgName.Name = "ColumnOrgName";
            this.ColumnOrgName.ReadOnly = true;
            this.ColumnOrgName.Width = 350;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.DataPropertyName = "DocCount";
            this.ColumnDescription.HeaderText = "Количество связанных документов";
            this.ColumnDescription.MinimumWidth = 120;
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            this.ColumnDescription.Width = 120;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.tsStatusLabelCount});
            this.statusStrip1.Location = new Point(0, 551);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(904, 22);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStatusLabelCount
            // 
            this.tsStatusLabelCount.Name = "tsStatusLabelCount";
            this.tsStatusLabelCount.Size = new Size(0, 17);
            // 
            // groupBoxLinked
            // 
            this.groupBoxLinked.Controls.Add(this.buttonLinkedClose);
            this.groupBoxLinked.Controls.Add(this.dataGridViewLinked);
            this.groupBoxLinked.Dock = DockStyle.Bottom;
            this.groupBoxLinked.Location = new Point(0, 344);
            this.groupBoxLinked.Name = "groupBoxLinked";
            this.groupBoxLinked.Size = new Size(904, 207);
            this.groupBoxLinked.TabIndex = 12;
            this.groupBoxLinked.TabStop = false;
            this.groupBoxLinked.Text = "Документы в привязке";
            this.groupBoxLinked.Visible = false;
            // 
            // buttonLinkedClose
            // 
            this.buttonLinkedClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonLinkedClose.Image = Resources.MoveDown_16x16;
            this.buttonLinkedClose.Location = new Point(875, 8);
            this.buttonLinkedClose.Name = "buttonLinkedClose";
            this.buttonLinkedClose.Size = new Size(24, 23);
            this.buttonLinkedClose.TabIndex = 12;
            this.toolTip1.SetToolTip(this.buttonLinkedClose, "Скрыть панель привязанных документов");
            this.buttonLinkedClose.UseVisualStyleBackColor = true;
            this.buttonLinkedClose.Click += new EventHandler(this.buttonLinkedClose_Click);
            // 
            // dataGridViewLinked
            // 
            this.dataGridViewLinked.AllowUserToAddRows = false;
            this.dataGridViewLinked.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = SystemColors.GradientInactiveCaption;
            this.dataGridViewLinked.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewLinked.BackgroundColor = SystemColors.Control;
            this.dataGridViewLinked.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewLinked.Dock = DockStyle.Bottom;
            this.dataGridViewLinked.Location = new Point(3, 37);
            this.dataGridViewLinked.MultiSelect = false;
            this.dataGridViewLinked.Name = "dataGridViewLinked";
            this.dataGridViewLinked.ReadOnly = true;
            this.dataGridViewLinked.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLinked.ShowEditingIcon = false;
            this.dataGridViewLinked.Size = new Size(898, 167);
            this.dataGridViewLinked.TabIndex = 11;
            this.dataGridViewLinked.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewLinked_CellDoubleClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "DocName";
            this.dataGridViewTextBoxColumn1.FillWeight = 194.9239F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Документ";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "CounterAgentName";
            this.dataGridViewTextBoxColumn2.FillWeight = 5.076141F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Контрагент";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 350;
            // 
            // ViewAssociationDocForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(904, 573);
            this.Controls.Add(this.dataGridViewAssoc);
            this.Controls.Add(this.groupBoxLinked);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.toolStrip1);
            this.MinimizeBox = false;
            this.Name = "ViewAssociationDocForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Связанные документы";
            this.Shown += new EventHandler(this.ViewAnnihilActForm_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelFilter.ResumeLayout(false);
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            ((ISupportInitialize)this.dataGridViewAssoc).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBoxLinked.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridViewLinked).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
