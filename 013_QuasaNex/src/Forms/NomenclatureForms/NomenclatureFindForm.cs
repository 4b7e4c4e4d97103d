/*
 * Runs a modal dialog for picking one nomenclature section, returning its Id in ReturnValue with
 * DialogResult.OK. One constructor opens it for a fixed year and organisation and locks the year
 * spinner. The other reads the organisation and year from a document brief and lets the user move
 * the year ten either way. Both constructors run InitializeComponent first and then fill
 * NomenclatureList, which Find, Clear and Shown all read. The grid starts with only the rows whose
 * BeginDate falls in the chosen year. Apply, Enter and a double-click all go through
 * SelectAndExit; in the document case it refuses a section from another organisation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Subject;

namespace QuasaNex.Forms.NomenclatureForms
{
    /// <summary>
    /// Used as a picker: callers read ReturnValue only after a DialogResult.OK result.
    /// </summary>
    public class NomenclatureFindForm : Form
    {
        /// <summary>
        ///     Краткие данные документа
        /// </summary>
        private DocFlowBriefData _brief;

        private IContainer components;
        private GroupBox groupBoxFilter;
        private Button btnClear;
        private Label label1;
        private Button btnFind;
        private Label label2;
        private TextBox tbNomencName;
        private TextBox tbIdx;
        private DataGridView dgvNomen;
        private Panel panelButton;
        private Button buttonCancel;
        private Button buttonApply;
        private Label label4;
        private TextBox tbOrg;
        private Label label3;
        private TextBox tbDep;
        /// <summary>
        /// Rebuilt in each init method. The grid is bound to its DataSource list rather than to the
        /// BindingSource, so bindingSource.Count is the count of the list last shown.
        /// </summary>
        private BindingSource bindingSource;
        private DataGridViewTextBoxColumn colYear;
        private DataGridViewTextBoxColumn indexNmcDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn displayDepartNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn displayOrgNameDataGridViewTextBoxColumn;
        /// <summary>
        /// Every Find and Clear filters by this year. That includes the locked tree mode, where it
        /// stays at Year.
        /// </summary>
        private NumericUpDown numericUpDownYear;
        private Label label5;

        /// <summary>
        ///     Список Nomenclature
        /// </summary>
        private List<NomenclatureRow> NomenclatureList { get; set; }

        /// <summary>
        ///     Возвращаемое значение
        /// </summary>
        public int ReturnValue { get; private set; }

        /// <summary>
        ///     ИД документа
        /// </summary>
        public long DocFlowId { get; }

        /// <summary>
        ///     Фильтр идентификаторов Номенклатуры дел
        /// </summary>
        public int[] FilteredNomecIds { get; }

        /// <summary>
        ///     Год
        /// </summary>
        public int Year { get; }

        /// <summary>
        ///     ИД организации
        /// </summary>
        public int OrgId { get; }

        /// <summary>
        ///     Признак открытия из меню
        /// </summary>
        public bool FromTree { get; }

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="year">Год выбранного узла дерева</param>
        /// <param name="orgId">Идентификатор организации выбранного узла дерева</param>
        public NomenclatureFindForm(int year, int orgId)
        {
            // Must run before InitFromTree, which sets properties on dgvNomen and
            // numericUpDownYear.
            InitializeComponent();
            Year = year;
            OrgId = orgId;
            // Makes SelectAndExit skip the organisation check, and makes Shown name OrgId in its
            // message.
            FromTree = true;
            InitFromTree();
        }

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="docFlowId">ИД документа</param>
        /// <param name="filteredNomecIds">Фильтр идентификаторов Номенклатуры дел</param>
        public NomenclatureFindForm(long docFlowId, int[] filteredNomecIds = null)
        {
            InitializeComponent();
            // Set before Init, because Init reads both values while loading the list.
            DocFlowId = docFlowId;
            FilteredNomecIds = filteredNomecIds;
            Init();
        }

        /// <summary>
        ///     Инициализация данных формы вызов из меню
        /// </summary>
        private void InitFromTree()
        {
            dgvNomen.AutoGenerateColumns = false;

            // The spinner is locked, so the year cannot change. Its designer range is 0 to 2300,
            // and assigning a Year outside that range throws ArgumentOutOfRangeException.
            numericUpDownYear.Enabled = false;
            numericUpDownYear.Value = Year;

            // With no brief, Shown takes the organisation from OrgId.
            _brief = null;

            #region Выборка и заполнение данными элементов формы

            // The fetch result is cut down in memory to OrgId's rows of the given Year and sorted
            // by IndexNmc, so the grid keeps that order.
            NomenclatureList =
                new NomenclatureFactory().FetchNomenclatureList(new int[0])
                    .Where(w => w.SubjectId == OrgId && w.Year == Year)
                    .OrderBy(o => o.IndexNmc)
                    .ToList();

            // Rows without a BeginDate are hidden from the grid but stay in NomenclatureList, so
            // they keep Shown from reporting an empty list.
            List<NomenclatureRow> nmcCurr =
                NomenclatureList.Where(w => w.BeginDate.HasValue && w.BeginDate.Value.Year == Year)
                    .ToList();


            bindingSource = new BindingSource { DataSource = nmcCurr };
            dgvNomen.DataSource = bindingSource.DataSource;

            #endregion
        }

        /// <summary>
        ///     Инициализация данных формы
        /// </summary>
        private void Init()
        {
            dgvNomen.AutoGenerateColumns = false;

            #region Определение года документа и задание диапазона из десяти прошлых и будущих лет

            // FirstOrDefault yields null when no brief comes back.
            _brief = new DocFlowFactory().GetDocumentBriefData(new[] { DocFlowId }).FirstOrDefault();
            // Falls back to today's year when there is no brief or no document date. For a
            // document year Y the spinner then spans Y-10 to Y+10.
            int? curYear = _brief?.DocFlowDate?.Year ?? DateTime.Today.Year;
            // Minimum and Maximum are set before Value so that the assigned year is inside the
            // range.
            numericUpDownYear.Minimum = curYear.Value - 10;
            numericUpDownYear.Maximum = curYear.Value + 10;
            numericUpDownYear.Value = curYear.Value;

            #endregion

            #region Выборка и заполнение данными элементов формы

            // Every year of the document's organisation is kept here, so Find and Clear can switch
            // years without fetching again. The id filter narrows this list, so Find and Clear
            // keep to FilteredNomecIds too.
            NomenclatureList =
                new NomenclatureFactory().FetchNomenclatureList(new int[0])
                    .Where(w => w.SubjectId == _brief?.OrgId)
                    .Where(w => FilteredNomecIds == null || FilteredNomecIds.Any(a => a == w.Id))
                    .OrderBy(o => o.IndexNmc)
                    .ToList();

            // The opening grid shows the document's year. Rows of other years wait in
            // NomenclatureList until the spinner is moved.
            var nmcCurr =
                NomenclatureList.Where(w => w.BeginDate.HasValue && w.BeginDate.Value.Year == curYear.Value).ToList();


            bindingSource = new BindingSource { DataSource = nmcCurr };
            dgvNomen.DataSource = bindingSource.DataSource;

            #endregion
        }

        /// <summary>
        ///     Результат фильтрации записей в таблице
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // An empty box skips its test, and a filled box matches as a trimmed, lower-cased
            // substring. For example, "  ab " matches any index containing "ab". A box holding
            // only spaces is not empty, but it trims to "" and so matches every row. With a
            // department filter, rows with no department name are dropped. tbOrg is hidden in the
            // designer, so its test normally passes.
            List<NomenclatureRow> dataFilter = NomenclatureList
                .Where(w => string.IsNullOrEmpty(tbIdx.Text) || w.IndexNmc.ToLower().Contains(tbIdx.Text.Trim().ToLower()))
                .Where(
                    w =>
                        string.IsNullOrEmpty(tbNomencName.Text)
                        || w.Name.ToLower().Contains(tbNomencName.Text.Trim().ToLower()))
                .Where(
                    w =>
                        string.IsNullOrEmpty(tbDep.Text) ||
                        (!string.IsNullOrEmpty(w.DisplayDepartName) &&
                         w.DisplayDepartName.ToLower().Contains(tbDep.Text.Trim().ToLower())))
                .Where(
                    w =>
                        string.IsNullOrEmpty(tbOrg.Text)
                        || w.DisplayOrgName.ToLower().Contains(tbOrg.Text.Trim().ToLower()))
                .Where(w => w.BeginDate != null && w.BeginDate.Value.Year == numericUpDownYear.Value).ToList();

            // The grid gets the new list directly, so the current row moves to the new data.
            bindingSource.DataSource = dataFilter;
            dgvNomen.DataSource = bindingSource.DataSource;
        }

        /// <summary>
        ///     Очистка фильтра
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clearing the boxes first keeps a later Find consistent with what is shown. The year
            // filter still applies.
            tbIdx.Text = tbNomencName.Text = tbOrg.Text = tbDep.Text = string.Empty;

            List<NomenclatureRow> dataFilter = NomenclatureList
                .Where(w => w.BeginDate.HasValue && w.BeginDate.Value.Year == numericUpDownYear.Value)
                .ToList();

            bindingSource.DataSource = dataFilter;
            dgvNomen.DataSource = bindingSource.DataSource;
        }

        /// <summary>
        ///     Нажата кнопка выбора раздела номенклатуры дел
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            SelectAndExit();
        }

        /// <summary>
        ///     Выбор раздела номенклатуры дел и закрытие формы с результатом
        /// </summary>
        private void SelectAndExit()
        {
            // Without rows there is no CurrentRow to read, so the dialog just stays open.
            if (bindingSource.Count == 0)
            {
                return;
            }

            var nmc = (NomenclatureRow)dgvNomen.CurrentRow.DataBoundItem;

            if (!FromTree)
            {
                // Asks for the document brief again instead of using _brief. On a mismatch it
                // warns and returns, leaving the dialog open with no result set.
                if (new DocFlowFactory().GetDocumentBriefData(new[] { DocFlowId }).FirstOrDefault().OrgId != nmc.SubjectId)
                {
                    MessageBox.Show(
                        "Организация выбираемого раздела номенклатуры не совпадает с организацией документа.",
                        "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            ReturnValue = nmc.Id;

            // Setting DialogResult on a form shown with ShowDialog closes it. The caller then
            // reads ReturnValue.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        ///     Выбор разделов номенклатуры дел по двойному щелчку
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvNomen_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SelectAndExit();
        }

        /// <summary>
        ///     Сообщение об отсутствии разделов
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NomenclatureFindForm_Shown(object sender, EventArgs e)
        {
            // Checks the full list, not the filtered grid. A null list compares as not equal to 0
            // and shows no message. The form closes here, after it has appeared, so the caller
            // gets DialogResult.Cancel.
            if (NomenclatureList?.Count == 0)
            {
                // Without a brief, GetValueOrDefault passes 0 as the subject id.
                int subjectId = FromTree ? OrgId : (_brief?.OrgId).GetValueOrDefault();
                SubjectRow subj = new SubjectFactory().GetSubjectList(new[] { subjectId }, true).FirstOrDefault();

                // If no subject is found, the name is null and the message simply ends after
                // "организации".
                string org = subj?.ShortName;
                MessageBox.Show(
                    "Не найдена номенклатура дел для организации " + org + ".",
                    "Номенклатура дел", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
            }
        }

        /// <summary>
        ///     Контекстное меню для отображения раздела номенклатуры дел
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvNomen_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            var dgv = sender as DataGridView;

            if (dgv == null) return;

            // A negative RowIndex is the header row, which gets no menu.
            if (dgv.Rows.Count == 0 || e.RowIndex < 0) return;

            var strip = new ContextMenuStrip();

            // The row index travels in Tag, and viewNomenc_Click reads it back to find the bound
            // row.
            strip.Items.Add(new ToolStripMenuItem("Открыть Раздел номенклатуры дел", null, viewNomenc_Click) { Tag = e.RowIndex });

            e.ContextMenuStrip = strip;
        }

        /// <summary>
        ///     Просмотр выбранного Раздла номенклатуры дел без возможности редактирования
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void viewNomenc_Click(object sender, EventArgs e)
        {
            var mi = sender as ToolStripMenuItem;
            if (mi == null) return;
            // The index refers to the grid rows at the moment the menu was built.
            int index = (int)mi.Tag;

            var id = ((NomenclatureRow)dgvNomen.Rows[index].DataBoundItem).Id;

            // Opened modally, so this dialog waits until the section view is closed.
            var form = new NomenclatureEditForm(id, false);
            form.ShowDialog();
        }

        /// <summary>
        ///     Освобождение ресурсов
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true. The base class then
            // frees the form itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Код, созданный конструктором форм

        /// <summary>
        /// Sets Apply as AcceptButton, so Enter runs buttonApply_Click, and Cancel as CancelButton
        /// with DialogResult.Cancel, so Esc closes the dialog. It also wires Shown, the grid's
        /// double-click and context-menu events, and hides tbOrg and its label.
        /// </summary>
        private void InitializeComponent()
        {
            var alternatingCellStyle = new DataGridViewCellStyle();
            this.groupBoxFilter = new GroupBox();
            this.label5 = new Label();
            this.numericUpDownYear = new NumericUpDown();
            this.label4 = new Label();
            this.tbOrg = new TextBox();
            this.label3 = new Label();
            this.tbDep = new TextBox();
            this.btnClear = new Button();
            this.label1 = new Label();
            this.btnFind = new Button();
            this.label2 = new Label();
            this.tbNomencName = new TextBox();
            this.tbIdx = new TextBox();
            this.dgvNomen = new DataGridView();
            this.colYear = new DataGridViewTextBoxColumn();
            this.indexNmcDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.displayDepartNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.displayOrgNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.panelButton = new Panel();
            this.buttonCancel = new Button();
            this.buttonApply = new Button();
            this.groupBoxFilter.SuspendLayout();
            ((ISupportInitialize)this.numericUpDownYear).BeginInit();
            ((ISupportInitialize)this.dgvNomen).BeginInit();
            this.panelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Controls.Add(this.label5);
            this.groupBoxFilter.Controls.Add(this.numericUpDownYear);
            this.groupBoxFilter.Controls.Add(this.label4);
            this.groupBoxFilter.Controls.Add(this.tbOrg);
            this.groupBoxFilter.Controls.Add(this.label3);
            this.groupBoxFilter.Controls.Add(this.tbDep);
            this.groupBoxFilter.Controls.Add(this.btnClear);
            this.groupBoxFilter.Controls.Add(this.label1);
            this.groupBoxFilter.Controls.Add(this.btnFind);
            this.groupBoxFilter.Controls.Add(this.label2);
            this.groupBoxFilter.Controls.Add(this.tbNomencName);
            this.groupBoxFilter.Controls.Add(this.tbIdx);
            this.groupBoxFilter.Dock = DockStyle.Top;
            this.groupBoxFilter.Location = new Point(0, 0);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Size = new Size(842, 106);
            this.groupBoxFilter.TabIndex = 0;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = " ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(348, 25);
            this.label5.Name = "label5";
            this.label5.Size = new Size(152, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Год действия номенклатуры";
            // 
            // numericUpDownYear
            // 
            this.numericUpDownYear.Location = new Point(506, 22);
            this.numericUpDownYear.Maximum = new decimal(new[] { 2300, 0, 0, 0 });
            this.numericUpDownYear.Name = "numericUpDownYear";
            this.numericUpDownYear.Size = new Size(120, 20);
            this.numericUpDownYear.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(659, 21);
            this.label4.Name = "label4";
            this.label4.Size = new Size(74, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Организация";
            this.label4.Visible = false;
            // 
            // tbOrg
            // 
            this.tbOrg.Location = new Point(748, 18);
            this.tbOrg.Name = "tbOrg";
            this.tbOrg.Size = new Size(27, 20);
            this.tbOrg.TabIndex = 4;
            this.tbOrg.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(49, 77);
            this.label3.Name = "label3";
            this.label3.Size = new Size(87, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Подразделение";
            // 
            // tbDep
            // 
            this.tbDep.Location = new Point(138, 74);
            this.tbDep.Name = "tbDep";
            this.tbDep.Size = new Size(488, 20);
            this.tbDep.TabIndex = 3;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClear.Location = new Point(755, 72);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 23);
            this.btnClear.TabIndex = 6;
            this.btnClear.Text = "Очистить";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += this.btnClear_Click;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(49, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(45, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Индекс";
            // 
            // btnFind
            // 
            this.btnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFind.Location = new Point(674, 72);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(75, 23);
            this.btnFind.TabIndex = 5;
            this.btnFind.Text = "Найти";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += this.btnFind_Click;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(49, 51);
            this.label2.Name = "label2";
            this.label2.Size = new Size(83, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Наименование";
            // 
            // tbNomencName
            // 
            this.tbNomencName.Location = new Point(138, 48);
            this.tbNomencName.Name = "tbNomencName";
            this.tbNomencName.Size = new Size(488, 20);
            this.tbNomencName.TabIndex = 2;
            // 
            // tbIdx
            // 
            this.tbIdx.Location = new Point(138, 22);
            this.tbIdx.MaxLength = 50;
            this.tbIdx.Name = "tbIdx";
            this.tbIdx.Size = new Size(100, 20);
            this.tbIdx.TabIndex = 0;
            // 
            // dgvNomen
            // 
            this.dgvNomen.AllowUserToAddRows = false;
            this.dgvNomen.AllowUserToDeleteRows = false;
            alternatingCellStyle.BackColor = SystemColors.GradientActiveCaption;
            this.dgvNomen.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.dgvNomen.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNomen.Columns.AddRange(new DataGridViewColumn[]
            {
                this.colYear,
                this.indexNmcDataGridViewTextBoxColumn,
                this.nameDataGridViewTextBoxColumn,
                this.displayDepartNameDataGridViewTextBoxColumn,
                this.displayOrgNameDataGridViewTextBoxColumn
            });
            this.dgvNomen.Dock = DockStyle.Fill;
            this.dgvNomen.Location = new Point(0, 106);
            this.dgvNomen.Name = "dgvNomen";
            this.dgvNomen.ReadOnly = true;
            this.dgvNomen.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvNomen.Size = new Size(842, 417);
            this.dgvNomen.TabIndex = 2;
            this.dgvNomen.CellContextMenuStripNeeded += this.dgvNomen_CellContextMenuStripNeeded;
            this.dgvNomen.CellMouseDoubleClick += this.dgvNomen_CellMouseDoubleClick;
            // 
            // colYear
            // 
            this.colYear.DataPropertyName = "Year";
            this.colYear.HeaderText = "Год";
            this.colYear.Name = "colYear";
            this.colYear.ReadOnly = true;
            this.colYear.Width = 40;
            // 
            // indexNmcDataGridViewTextBoxColumn
            // 
            this.indexNmcDataGridViewTextBoxColumn.DataPropertyName = "IndexNmc";
            this.indexNmcDataGridViewTextBoxColumn.HeaderText = "Индекс";
            this.indexNmcDataGridViewTextBoxColumn.Name = "indexNmcDataGridViewTextBoxColumn";
            this.indexNmcDataGridViewTextBoxColumn.ReadOnly = true;
            this.indexNmcDataGridViewTextBoxColumn.Width = 50;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Наименование";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.Width = 350;
            // 
            // displayDepartNameDataGridViewTextBoxColumn
            // 
            this.displayDepartNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayDepartName";
            this.displayDepartNameDataGridViewTextBoxColumn.HeaderText = "Подразделение";
            this.displayDepartNameDataGridViewTextBoxColumn.Name = "displayDepartNameDataGridViewTextBoxColumn";
            this.displayDepartNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.displayDepartNameDataGridViewTextBoxColumn.Width = 300;
            // 
            // displayOrgNameDataGridViewTextBoxColumn
            // 
            this.displayOrgNameDataGridViewTextBoxColumn.DataPropertyName = "DisplayOrgName";
            this.displayOrgNameDataGridViewTextBoxColumn.HeaderText = "Организация";
            this.displayOrgNameDataGridViewTextBoxColumn.Name = "displayOrgNameDataGridViewTextBoxColumn";
            this.displayOrgNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.displayOrgNameDataGridViewTextBoxColumn.Width = 200;
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.buttonCancel);
            this.panelButton.Controls.Add(this.buttonApply);
            this.panelButton.Dock = DockStyle.Bottom;
            this.panelButton.Location = new Point(0, 523);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new Size(842, 34);
            this.panelButton.TabIndex = 3;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(755, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonApply.Location = new Point(674, 6);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(75, 23);
            this.buttonApply.TabIndex = 0;
            this.buttonApply.Text = "Выбрать";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += this.buttonApply_Click;
            // 
            // NomenclatureFindForm
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(842, 557);
            this.Controls.Add(this.dgvNomen);
            this.Controls.Add(this.panelButton);
            this.Controls.Add(this.groupBoxFilter);
            this.Name = "NomenclatureFindForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Выбор раздела номенклатуры дел";
            this.Shown += this.NomenclatureFindForm_Shown;
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            ((ISupportInitialize)this.numericUpDownYear).EndInit();
            ((ISupportInitialize)this.dgvNomen).EndInit();
            this.panelButton.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
