/*
 * Shows the organization directory in a grid and lets the user filter, add, edit, delete or pick
 * an organization, depending on the OrgFormOpenMode passed to the constructor. The constructor
 * maps the mode to a window title, a Filter value and the set of visible buttons and columns, then
 * calls GetData. GetData reloads the subjects from SubjectFactory, narrows them by Filter,
 * permission and the INN, KPP and name boxes, and binds the result through bindingSourceSubject,
 * whose DataSourceChanged handler updates the status count. Adds, edits and deletes that succeed
 * call GetData again to refresh the grid. In the select modes, choosing a row fills SelectedOrgId,
 * SelectedOrgName and SelectedOrgNameInn and sets DialogResult to OK, so a caller can read them
 * once ShowDialog returns OK.
 */
using NLog;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.Other.Profiles;
using QuasaNex.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.NsiForms
{
    public class OrganizationForm : Form
    {
        /// <summary>
        /// Which subjects GetData keeps: All keeps every row, Owners keeps rows with Master set,
        /// and Counters keeps rows without it.
        /// </summary>
        public enum ItemFilter { All, Owners, Counters };

        /// <summary>
        /// Fixed for the form's lifetime; it decides the title, button visibility, whether a
        /// double-click edits or selects, and the Master flag given to new rows.
        /// </summary>
        private OrgFormOpenMode _mode;
        /// <summary>
        /// These three values are set only when a row is chosen in a select mode; until then they
        /// hold their defaults of 0 and null.
        /// </summary>
        public int SelectedOrgId { get { return _selectedOrgId; } }
        public string SelectedOrgName { get { return _selectedOrgName; } }
        public string SelectedOrgNameInn { get { return _selectedOrgNameInn; } }

        /// <summary>
        /// Load failures and add failures are written here before the user sees a short message
        /// box.
        /// </summary>
        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Only shows the hint label next to the toolbar, and only together with EditMyOrg mode.
        /// </summary>
        private readonly bool isPresentation;
        #region fields / properties

        /// <summary>
        /// Set first by the constructor from the mode and changed afterwards only by the filter
        /// menu items; every GetData call reads it.
        /// </summary>
        private ItemFilter Filter { get; set; }

        private int _selectedOrgId;
        private string _selectedOrgName;
        private string _selectedOrgNameInn;

        #endregion

        /// <summary>
        /// The mode must be chosen at construction, because the switch below sets Filter before the
        /// first GetData call. The text argument is used as the title only in the two select modes;
        /// the other modes use fixed titles.
        /// </summary>
        public OrganizationForm(OrgFormOpenMode mode = OrgFormOpenMode.Edit, string text="", bool IsPresentation=false)
        {
            InitializeComponent();

            _mode = mode;
            isPresentation = IsPresentation;

            switch (mode)
            {
                case OrgFormOpenMode.Edit:
                    Text = @"Справочник организаций-контрагентов";
                    Filter = ItemFilter.All;
                    break;
                case OrgFormOpenMode.SelectOrg:
                    Text = text;
                    Filter = ItemFilter.Owners;
                    break;
                case OrgFormOpenMode.SelectCounter:
                    Text = text;
                    Filter = ItemFilter.Counters;
                    break;
                case OrgFormOpenMode.EditMyOrg:
                    Text = "Мои организации";
                    Filter = ItemFilter.Owners;
                    break;
                case OrgFormOpenMode.EditCounteragent:
                    Text = "Контрагенты моих организаций";
                    Filter = ItemFilter.Counters;
                    break;
            }

            // Select and Cancel appear only in the two select modes, where the form works as a
            // picker dialog.
            tsbSelect.Visible = tsbCancel.Visible = _mode == OrgFormOpenMode.SelectOrg || _mode == OrgFormOpenMode.SelectCounter;
            toolStripButtonProfiles.Visible = _mode == OrgFormOpenMode.EditMyOrg || _mode == OrgFormOpenMode.SelectOrg;
            // The Master column shows only in the modes that can list both kinds of subject or
            // that list the user's own organizations; in the Counters modes every row would have
            // Master unset.
            Master.Visible = _mode == OrgFormOpenMode.Edit || _mode == OrgFormOpenMode.EditMyOrg;
            HasDiadocKey.Visible = _mode == OrgFormOpenMode.EditMyOrg;
            if (_mode == OrgFormOpenMode.EditMyOrg)
            {
                // The form is widened by the extra column's width so that showing HasDiadocKey
                // does not push the other columns out of view.
                Width += HasDiadocKey.Width;
            }
            // Both All and Owners get the organization caption; only Counters gets the
            // counterparty caption.
            groupBoxFilter.Text = Filter == ItemFilter.Owners ? "Параметры фильтра организаций и ИП" : Filter == ItemFilter.Counters ? "Параметры фильтра контрагентов" : "Параметры фильтра организаций и ИП";

            this.toolStripLabelArrowDemo.Text = "Здесь можно внести ключ доступа к Диадок API" + Environment.NewLine
                + "и другие сведения об организации";

            this.toolStripLabelArrowDemo.Visible = isPresentation && mode == OrgFormOpenMode.EditMyOrg;
            // Runs last, after Filter and the visibility flags are set, because GetData reads
            // Filter.
            GetData();
        }
        
        /// <summary>
        /// Rebuilds the bound list from scratch on each call. The steps run in order: load all
        /// subjects, apply Filter, then narrow by each non-empty search box. Any exception is
        /// logged and reported, and the grid keeps its previous contents.
        /// </summary>
        private void GetData()
        {
            try
            {
                var makeFilter = false;
                var list = new SubjectFactory().GetSubjectList(new int[0], true).Select(r => r).ToList();
                if (Filter == ItemFilter.Owners)
                {
                    // Owners also requires the See permission for each organization, so a user
                    // only gets owner rows they may view.
                    list = list.Where(w => w.Master && SecContext.Obj.IsGrantForOrg(OrgPermissions.See, w.Id)).ToList();
                }
                else if (Filter == ItemFilter.Counters)
                {
                    list = list.Where(w => !w.Master).ToList();
                }

                if (list == null) return;
                // The INN and KPP filters are substring matches and are case-sensitive; for
                // example, an INN box holding 77 keeps every row whose Inn contains 77 anywhere.
                if (!String.IsNullOrWhiteSpace(tbInn.Text))
                {
                    list = list.Where(r => r.Inn != null && r.Inn.Contains(tbInn.Text)).ToList();
                    makeFilter = true;
                }

                if (!String.IsNullOrWhiteSpace(tbKpp.Text))
                {
                    if (list != null)
                        list = list.Where(r => r.Kpp != null && r.Kpp.Contains(tbKpp.Text)).ToList();
                    makeFilter = true;
                }

                // The name match is case-insensitive because both sides are upper-cased; && binds
                // tighter than ||, so a row matches when either ShortName or FullName contains the
                // text, and a null name is skipped rather than dereferenced.
                if (!String.IsNullOrWhiteSpace(tbOrgName.Text))
                {
                    var text = tbOrgName.Text.ToUpper();
                    list = list.Where(r => r.ShortName != null && r.ShortName.ToUpper().Contains(text) || r.FullName != null && r.FullName.ToUpper().Contains(text)).ToList();
                }
                else if (makeFilter)
                {
                    // Sorting happens only when an INN or KPP filter was applied and the name box
                    // is empty. Because OrderBy is a stable sort, the result is ordered by Kpp,
                    // and rows with equal Kpp stay in Inn order.
                    list = list.OrderBy(o => o.Inn).OrderBy(o => o.Kpp).ToList();
                }

                // The filtered rows are copied into a SubjectList, so the binding source holds
                // that list type rather than the List produced by LINQ.
                SubjectList list2 = new SubjectList();
                list2.AddRange(list);

                bindingSourceSubject.DataSource = list2;
                // The grid shows the binding source, so its later changes (sorting, Seek) show
                // too; binding through null makes the grid read it again before it has a handle.
                dataGridViewSubjects.DataSource = null;
                dataGridViewSubjects.DataSource = bindingSourceSubject;
                dataGridViewSubjects.Refresh();

                // Focus moves to the grid only when there is a row to select, so the keyboard
                // handlers on the grid can act at once.
                if (dataGridViewSubjects.RowCount > 0)
                    dataGridViewSubjects.Focus();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                MessageBox.Show(@"Неудача при загрузке списка организаций. Подробнее в отчете о работе программы.", @"Загрузка списка организаций", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binds the subject with the given id, or, when subjId is 0, the result of passing an
        /// empty id array, which is the same argument the parameterless GetData uses. Only the
        /// Owners and Counters filters fill the list; with Filter at All neither case matches, so
        /// an empty list is bound.
        /// </summary>
        private void GetData(int subjId)
        {
            int[] ids = subjId == 0 ? new int[] {} : new[] {subjId};
            SubjectList sourceData = new SubjectFactory().GetSubjectList(ids, true);
            List<SubjectRow> list = new List<SubjectRow>();
            switch (Filter)
            {
                case ItemFilter.Owners:
                    list = sourceData.Where(w => w.Master).ToList();
                    break;
                case ItemFilter.Counters:
                    list = sourceData.Where(w => !w.Master).ToList();
                    break;
            }

            bindingSourceSubject.DataSource = list;
            dataGridViewSubjects.Refresh();
        }

        /// <summary>
        /// Binds the owner subject with this id; if it is not in the owner list, the whole owner
        /// list is bound instead, so the grid is not left empty.
        /// </summary>
        private void GetOrgData(int subjId)
        {
            var list = new SubjectFactory().GetMasterSubjectList().Where(w => w.Id == subjId).ToList();
            if (list.Count == 0)
                list = new SubjectFactory().GetMasterSubjectList();
            bindingSourceSubject.DataSource = list;
        }

        /// <summary>
        /// Returns true when at least one row in the current data source has exactly this Inn and
        /// Kpp pair; equality is ordinal, and null matches only null.
        /// </summary>
        private bool ControlInnKpp(string inn, string kpp)
        {
            return ((IEnumerable<SubjectRow>)bindingSourceSubject.DataSource).Count(f => f.Inn == inn && f.Kpp == kpp) > 0;
        }

        /// <summary>
        /// Sort direction per column index: 0 means the next click sorts ascending, 1 means
        /// descending. Only columns 0 (short name) and 1 (INN) have entries.
        /// </summary>
        private Dictionary<int,int> dictAscendDescend = new Dictionary<int, int>{{0,0},{1,0}};

        /// <summary>
        /// Each header click on column 0 or 1 re-sorts the current data source and flips that
        /// column's flag. For example, the first click on column 0 sorts by ShortName ascending and
        /// sets the flag to 1, and the second click sorts descending and sets it back to 0. Clicks
        /// on the other columns do nothing.
        /// </summary>
        private void dataGridViewSubjects_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var dsrc = (IEnumerable<SubjectRow>)bindingSourceSubject.DataSource;
            if (dsrc != null)
            {
                if (e.ColumnIndex == 0 )
                {
                    if (dictAscendDescend[e.ColumnIndex] == 0)
                    {
                        bindingSourceSubject.DataSource = dsrc.OrderBy(o => o.ShortName);
                        dictAscendDescend[e.ColumnIndex] = 1;
                    }
                    else if (dictAscendDescend[e.ColumnIndex] == 1)
                    {
                        bindingSourceSubject.DataSource = dsrc.OrderByDescending(o => o.ShortName);
                        dictAscendDescend[e.ColumnIndex] = 0;
                    }
                }
                else if (e.ColumnIndex == 1)
                {
                    if (dictAscendDescend[e.ColumnIndex] == 0)
                    {
                        bindingSourceSubject.DataSource = dsrc.OrderBy(o => o.Inn);
                        dictAscendDescend[e.ColumnIndex] = 1;
                    }
                    else if (dictAscendDescend[e.ColumnIndex] == 1)
                    {
                        bindingSourceSubject.DataSource = dsrc.OrderByDescending(o => o.Inn);
                        dictAscendDescend[e.ColumnIndex] = 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Adding needs the global AddDelOrg permission. The new row is pre-filled from the search
        /// boxes, so a search that found nothing can be turned into a new entry; the name box fills
        /// both FullName and ShortName.
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            if (SecContext.Obj.IsDeniedForGlobal(GlobalPermissions.AddDelOrg))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Master is set only in EditMyOrg; in every other mode a new row is stored as a
            // counterparty.
            var sr = new SubjectRow { Master = _mode == OrgFormOpenMode.EditMyOrg };  // если добавляем мою фирму, то помечаем как владельца
            sr.Inn = tbInn.Text;
            sr.Kpp = tbKpp.Text;
            sr.FullName = tbOrgName.Text;
            sr.ShortName = tbOrgName.Text;

            OrganizationEditForm f = new OrganizationEditForm(sr);
            if (f.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The edit dialog changes sr itself, so the edited object is what gets stored;
                    // GetData then reloads so the new row appears if it passes the current
                    // filters.
                    new SubjectFactory().AddSubject(sr);
                    GetData();
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                    MessageBox.Show(@"Ошибка при добавлении организации:" + "\n\n" + ex.Message, @"Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void tsbEdit_Click(object sender, EventArgs e)
        {
            EditSubject();
        }

        /// <summary>
        /// Edits the grid's current row. The Count check comes first so that CurrentRow is not read
        /// when the grid has no rows. Edit permission is checked per organization, and the row is
        /// stored only when the dialog returns OK, ControlInnKpp finds the pair and UpdateSubject
        /// reports success.
        /// </summary>
        private void EditSubject()
        {
            if (bindingSourceSubject.Count == 0) return;
            SubjectRow sr = dataGridViewSubjects.CurrentRow.DataBoundItem as SubjectRow;
            if (sr != null)
            {
                if (!SecContext.Obj.IsGrantForOrg(OrgPermissions.Edit, sr.Id))
                {
                    MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;

                }
                OrganizationEditForm f = new OrganizationEditForm(sr);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (ControlInnKpp(sr.Inn, sr.Kpp))
                    {
                        if (new SubjectFactory().UpdateSubject(sr))
                            GetData();
                    }
                }
            }
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            RemoveSubject();
        }

        /// <summary>
        /// The global permission is checked before the row, so a user without AddDelOrg gets the
        /// warning even on an empty grid. The delete runs only after the user confirms, and the
        /// three DeletingResult outcomes each get their own response.
        /// </summary>
        private void RemoveSubject()
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.AddDelOrg))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
            if (bindingSourceSubject.Count == 0) return;
            SubjectRow sr = dataGridViewSubjects.CurrentRow.DataBoundItem as SubjectRow;
            if (sr != null)
            {
                if (MessageBox.Show(@"Удалить запись?", @"Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeletingResult result = new SubjectFactory().RemoveSubject(sr.Id);
                    if (result == DeletingResult.Success)
                    {
                        GetData();
                    }
                    else if (result == DeletingResult.IdInUse)
                    {
                        MessageBox.Show("Невозможно удалить данную организацию.\nНеобходимо предварительно удалить прикрепленные к ней документы, портфели с документами, подразделения или иные сущности.", @"Удаление", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(@"Ошибка удаления. Подробности в отчете о работе программы. ", @"Удаление", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
            }
        }

        /// <summary>
        /// RowIndex is -1 for a header double-click, and that case is ignored. In the edit modes a
        /// double-click opens the edit dialog; in the select modes it records the row and closes
        /// the dialog through DialogResult.
        /// </summary>
        private void dataGridViewSubjects_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((bindingSourceSubject.Count == 0)||(e.RowIndex == -1))
                return;
            SubjectRow sr = dataGridViewSubjects.CurrentRow.DataBoundItem as SubjectRow;
            if (sr != null)
            {
                // Если редактирование организации, то
                if (_mode == OrgFormOpenMode.Edit || _mode == OrgFormOpenMode.EditMyOrg || _mode == OrgFormOpenMode.EditCounteragent)
                {
                    // нужно проверить есть ли реальная возможность отредактировать запись
                    if (!SecContext.Obj.IsGrantForOrg(OrgPermissions.Edit, sr.Id))
                    {
                        MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;

                    }
                    OrganizationEditForm f = new OrganizationEditForm(sr);
                    if (f.ShowDialog(this) == DialogResult.OK)
                    {
                        if (new SubjectFactory().UpdateSubject(sr))
                            GetData();
                    }
                }
                else
                {
                    _selectedOrgId = sr.Id;
                    _selectedOrgName = string.IsNullOrEmpty(sr.ShortName) ? sr.FullName : sr.ShortName;
                    // The display name is ShortName plus INN, with /KPP added when KPP is not
                    // empty; for example, ShortName Alpha, Inn 123 and Kpp 456 give Alpha
                    // (123/456), and an empty Kpp gives Alpha (123). When ShortName is empty, only
                    // FullName is used and no INN is added.
                    _selectedOrgNameInn = string.IsNullOrEmpty(sr.ShortName) ? sr.FullName : sr.ShortName + " (" + sr.Inn + (!string.IsNullOrEmpty(sr.Kpp) ? @"/" + sr.Kpp : @"") + ")";
                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Wired to Click, not to CheckStateChanged: it makes the three filter items behave like
        /// radio buttons by checking the clicked item and unchecking the rest. Each change in
        /// Checked raises CheckedChanged, which then does the actual filtering.
        /// </summary>
        private void ToolStripMenuFilterItem_CheckStateChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem tsitem = sender as ToolStripMenuItem;
            ToolStrip owner = tsitem.GetCurrentParent();
            foreach (ToolStripMenuItem item in toolStripSplitButtonFilter.DropDownItems)
            {
                if (item == tsitem)
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Unchecked items return at once, so only the newly checked item sets Filter and reloads;
        /// the item's Name selects the filter value.
        /// </summary>
        private void ToolStripMenuFilterItem_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem tsitem = sender as ToolStripMenuItem;
            if (!tsitem.Checked)
                return;
            if (tsitem.Name == @"ToolStripMenuItemAll")
                Filter = ItemFilter.All;
            else if (tsitem.Name == @"ToolStripMenuItemOwner")
                Filter = ItemFilter.Owners;
            else if (tsitem.Name == @"ToolStripMenuItemCounter")
                Filter = ItemFilter.Counters;
            GetData();
        }

        /// <summary>
        /// Runs each time the binding source gets a new data source, including after a header sort.
        /// The label says organizations only for Owners; both All and Counters show the
        /// counterparty label.
        /// </summary>
        private void bindingSourceSubject_DataSourceChanged(object sender, EventArgs e)
        {
            BindingSource src = sender as BindingSource;
            StripStatusLabelCount.Text = (Filter == ItemFilter.Owners ? "Организаций: " : "Контрагентов: ") + src.Count;
        }

        /// <summary>
        /// Tries to delete every subject returned by GetSubjectList(false) and counts only the
        /// deletes that return Success. Rows still in use are skipped without a message, so the
        /// count shown can be lower than the list length.
        /// </summary>
        private void ToolStripMenuItemRemoveAll_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.AddDelOrg))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SubjectFactory factory = new SubjectFactory();
            var list = factory.GetSubjectList(false);
            int count = 0;
            foreach (var row in list)
            {
                if (factory.RemoveSubject(row.Id) == DeletingResult.Success)
                    ++count;
            }
            MessageBox.Show($"Удалено {count} организаций", @"Удаление", MessageBoxButtons.OK, MessageBoxIcon.Information);
            GetData();
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void tsbSelect_Click(object sender, EventArgs e)
        {
            SelectCurrentRow();
        }

        /// <summary>
        /// Acts only in the two select modes. The Count and Current checks come before CurrentRow
        /// is read, so an empty grid does nothing.
        /// </summary>
        private void SelectCurrentRow()
        {
            if (bindingSourceSubject.Count==0 || bindingSourceSubject.Current == null)
                return;
            SubjectRow sr = dataGridViewSubjects.CurrentRow.DataBoundItem as SubjectRow;
            if (sr != null)
            {
                if (_mode == OrgFormOpenMode.SelectOrg || _mode == OrgFormOpenMode.SelectCounter)
                {
                    _selectedOrgId = sr.Id;
                    _selectedOrgName = string.IsNullOrEmpty(sr.ShortName) ? sr.FullName : sr.ShortName;
                    _selectedOrgNameInn = string.IsNullOrEmpty(sr.ShortName) ? sr.FullName : sr.ShortName + " (" + sr.Inn + (!string.IsNullOrEmpty(sr.Kpp) ? @"/" + sr.Kpp : @"") + ")";
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            GetData();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            tbInn.Clear();
            tbKpp.Clear();
            tbOrgName.Clear();
            GetData();
        }

        private void tbInn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
                GetData();
        }

        private void tbOrgName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
                GetData();
        }

        /// <summary>
        /// Enter selects the row in every mode except Edit, and SelectCurrentRow itself does
        /// nothing outside the select modes. Ctrl+F moves focus to the INN search box.
        /// </summary>
        private void dataGridViewSubjects_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return && _mode != OrgFormOpenMode.Edit)
            {
                SelectCurrentRow();
            }
            if (e.Control && e.KeyCode == Keys.F)
            {
                tbInn.Focus();
            }
        }

        /// <summary>
        /// Lets a caller narrow the grid after construction. SelectOrg uses the owner list with
        /// fallback to all owners; any other value, including the default None, loads by id under
        /// the current Filter.
        /// </summary>
        internal void Seek(int orgId, OrgFormOpenMode openMode = OrgFormOpenMode.None)
        {
            if (openMode == OrgFormOpenMode.SelectOrg)
                GetOrgData(orgId);
            else
                GetData(orgId);
        }

        /// <summary>
        /// On a right-click inside a cell, that cell becomes current first, so the Edit and Delete
        /// menu items act on the clicked row rather than the previous selection. A new context menu
        /// is built on each click, with labels that depend on whether the mode is EditMyOrg.
        /// </summary>
        private void dataGridViewSubjects_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView theGrid = sender as DataGridView;
            if (theGrid == null)
                return;
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    theGrid.CurrentCell = theGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                ContextMenuStrip menu = new ContextMenuStrip();
                var editItem = new ToolStripMenuItem(_mode == OrgFormOpenMode.EditMyOrg? "Редактировать сведения организации" : "Редактировать сведения контрагента");
                editItem.Click += EditOrg_Click;
                var removeItem = new ToolStripMenuItem(_mode == OrgFormOpenMode.EditMyOrg ? "Удалить организацию" : "Удалить контрагента");
                removeItem.Click += RemoveOrg_Click;

                menu.Items.AddRange(new ToolStripItem[] { editItem, removeItem });
                Point point = theGrid.PointToClient(Cursor.Position);
                menu.Show(theGrid, point);
            }
        }

        private void RemoveOrg_Click(object sender, EventArgs e)
        {
            RemoveSubject();
        }

        private void EditOrg_Click(object sender, EventArgs e)
        {
            EditSubject();
        }

        /// <summary>
        /// Opens the Diadoc key and certificate profile for the current row. If none exists, a
        /// profile is created from the row's INN, KPP and short name and then read back from the
        /// factory, so the dialog edits the stored profile. The profile is saved only when the
        /// dialog returns OK.
        /// </summary>
        private void toolStripButtonProfiles_Click(object sender, EventArgs e)
        {
            if (bindingSourceSubject.Count == 0) return;
            var v = dataGridViewSubjects.CurrentRow.DataBoundItem;
            SubjectRow row = v as SubjectRow;
            if (row != null)
            {
                var spFactory = new ProfileFactory();
                var profile = spFactory.GetProfileList().FirstOrDefault(f => f.SubjectId == row.Id);
                if (profile == null)
                {
                    spFactory.SetProfile(new ProfileSubject { SubjectId = row.Id, Inn = row.Inn, Kpp = row.Kpp, ShortName = row.ShortName });
                    profile = spFactory.GetProfileList().FirstOrDefault(f => f.SubjectId == row.Id);
                }
                var profileForm = new ProfileEdit(profile);
                if (profileForm.ShowDialog() == DialogResult.OK)
                {
                    spFactory.UpdateProfile(profile);
                }
            }
        }

        private void tsbDelete_ButtonClick(object sender, EventArgs e)
        {
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-owned controls. Master and HasDiadocKey are the grid columns whose visibility
        /// the constructor sets from the mode.
        /// </summary>
        private IContainer components;
        private DataGridView dataGridViewSubjects;
        private BindingSource bindingSourceSubject;
        private ToolStrip toolStrip;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbEdit;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonProfiles;
        private ToolStripSplitButton toolStripSplitButtonFilter;
        private ToolStripMenuItem ToolStripMenuItemAll;
        private ToolStripMenuItem ToolStripMenuItemOwner;
        private ToolStripMenuItem ToolStripMenuItemCounter;
        private ToolStripSeparator toolStripSeparator;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel StripStatusLabelCount;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripSplitButton tsbDelete;
        private ToolStripMenuItem ToolStripMenuItemRemoveCurrent;
        private ToolStripMenuItem ToolStripMenuItemRemoveAll;
        private ToolStripButton tsbSelect;
        private ToolStripButton tsbCancel;
        private Button btnClear;
        private Button btnFind;
        private TextBox tbOrgName;
        private TextBox tbInn;
        private Label label2;
        private Label label1;
        private GroupBox groupBoxFilter;
        private Panel panel1;
        private ToolStripSeparator toolStripSeparator3;
        private Label label3;
        private TextBox tbKpp;
        private ToolStripLabel toolStripLabelArrowDemo;
        private DataGridViewTextBoxColumn ColumnShort;
        private DataGridViewTextBoxColumn ColumnInn;
        private DataGridViewTextBoxColumn ColumnKpp;
        private DataGridViewTextBoxColumn ColumnOgrn;
        private DataGridViewCheckBoxColumn Master;
        private DataGridViewCheckBoxColumn HasDiadocKey;

        /// <summary>
        /// Disposes the designer container, which owns bindingSourceSubject, before the base form
        /// is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid has AutoGenerateColumns off, so it shows only the six
        /// declared columns, each bound to a SubjectRow property by DataPropertyName. The filter
        /// split button, profiles button and hint label start hidden, and the constructor sets
        /// their visibility after this method returns. Enter anywhere on the form presses the Find
        /// button, because it is the AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle innCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle kppCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle ogrnCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OrganizationForm));
            this.dataGridViewSubjects = new DataGridView();
            this.ColumnShort = new DataGridViewTextBoxColumn();
            this.ColumnInn = new DataGridViewTextBoxColumn();
            this.ColumnKpp = new DataGridViewTextBoxColumn();
            this.ColumnOgrn = new DataGridViewTextBoxColumn();
            this.Master = new DataGridViewCheckBoxColumn();
            this.HasDiadocKey = new DataGridViewCheckBoxColumn();
            this.bindingSourceSubject = new BindingSource(this.components);
            this.toolStrip = new ToolStrip();
            this.tsbSelect = new ToolStripButton();
            this.tsbCancel = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsbAdd = new ToolStripButton();
            this.tsbEdit = new ToolStripButton();
            this.tsbDelete = new ToolStripSplitButton();
            this.ToolStripMenuItemRemoveCurrent = new ToolStripMenuItem();
            this.ToolStripMenuItemRemoveAll = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripSplitButtonFilter = new ToolStripSplitButton();
            this.ToolStripMenuItemAll = new ToolStripMenuItem();
            this.ToolStripMenuItemOwner = new ToolStripMenuItem();
            this.ToolStripMenuItemCounter = new ToolStripMenuItem();
            this.toolStripButtonProfiles = new ToolStripButton();
            this.toolStripSeparator = new ToolStripSeparator();
            this.toolStripLabelArrowDemo = new ToolStripLabel();
            this.statusStrip1 = new StatusStrip();
            this.StripStatusLabelCount = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.btnClear = new Button();
            this.btnFind = new Button();
            this.tbOrgName = new TextBox();
            this.tbInn = new TextBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBoxFilter = new GroupBox();
            this.label3 = new Label();
            this.tbKpp = new TextBox();
            this.panel1 = new Panel();
            ((ISupportInitialize)(this.dataGridViewSubjects)).BeginInit();
            ((ISupportInitialize)(this.bindingSourceSubject)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBoxFilter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewSubjects
            // 
            this.dataGridViewSubjects.AllowUserToAddRows = false;
            this.dataGridViewSubjects.AllowUserToDeleteRows = false;
            alternatingRowsStyle.BackColor = SystemColors.GradientInactiveCaption;
            this.dataGridViewSubjects.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dataGridViewSubjects.AutoGenerateColumns = false;
            this.dataGridViewSubjects.BackgroundColor = SystemColors.Control;
            this.dataGridViewSubjects.BorderStyle = BorderStyle.None;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewSubjects.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridViewSubjects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSubjects.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnShort,
                this.ColumnInn,
                this.ColumnKpp,
                this.ColumnOgrn,
                this.Master,
                this.HasDiadocKey});
            this.dataGridViewSubjects.DataSource = this.bindingSourceSubject;
            this.dataGridViewSubjects.Dock = DockStyle.Fill;
            this.dataGridViewSubjects.GridColor = SystemColors.Control;
            this.dataGridViewSubjects.Location = new Point(0, 141);
            this.dataGridViewSubjects.MultiSelect = false;
            this.dataGridViewSubjects.Name = "dataGridViewSubjects";
            this.dataGridViewSubjects.ReadOnly = true;
            this.dataGridViewSubjects.RowHeadersWidth = 20;
            this.dataGridViewSubjects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSubjects.ShowEditingIcon = false;
            this.dataGridViewSubjects.Size = new Size(809, 553);
            this.dataGridViewSubjects.TabIndex = 1;
            this.dataGridViewSubjects.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewSubjects_CellDoubleClick);
            this.dataGridViewSubjects.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dataGridViewSubjects_CellMouseDown);
            this.dataGridViewSubjects.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewSubjects_ColumnHeaderMouseClick);
            this.dataGridViewSubjects.KeyDown += new KeyEventHandler(this.dataGridViewSubjects_KeyDown);
            // 
            // ColumnShort
            // 
            this.ColumnShort.DataPropertyName = "ShortName";
            this.ColumnShort.HeaderText = "Краткое наименование";
            this.ColumnShort.MinimumWidth = 6;
            this.ColumnShort.Name = "ColumnShort";
            this.ColumnShort.ReadOnly = true;
            this.ColumnShort.Width = 400;
            // 
            // ColumnInn
            // 
            this.ColumnInn.DataPropertyName = "Inn";
            innCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.ColumnInn.DefaultCellStyle = innCellStyle;
            this.ColumnInn.HeaderText = "ИНН";
            this.ColumnInn.MinimumWidth = 6;
            this.ColumnInn.Name = "ColumnInn";
            this.ColumnInn.ReadOnly = true;
            this.ColumnInn.Width = 125;
            // 
            // ColumnKpp
            // 
            this.ColumnKpp.DataPropertyName = "Kpp";
            kppCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.ColumnKpp.DefaultCellStyle = kppCellStyle;
            this.ColumnKpp.HeaderText = "КПП";
            this.ColumnKpp.MinimumWidth = 6;
            this.ColumnKpp.Name = "ColumnKpp";
            this.ColumnKpp.ReadOnly = true;
            this.ColumnKpp.Width = 125;
            // 
            // ColumnOgrn
            // 
            this.ColumnOgrn.DataPropertyName = "Ogrn";
            ogrnCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.ColumnOgrn.DefaultCellStyle = ogrnCellStyle;
            this.ColumnOgrn.HeaderText = "ОГРН";
            this.ColumnOgrn.MinimumWidth = 6;
            this.ColumnOgrn.Name = "ColumnOgrn";
            this.ColumnOgrn.ReadOnly = true;
            this.ColumnOgrn.Width = 125;
            // 
            // Master
            // 
            this.Master.DataPropertyName = "Master";
            this.Master.HeaderText = "Организация пользователя";
            this.Master.MinimumWidth = 6;
            this.Master.Name = "Master";
            this.Master.ReadOnly = true;
            this.Master.Width = 85;
            // 
            // HasDiadocKey
            // 
            this.HasDiadocKey.DataPropertyName = "HasDiadocKey";
            this.HasDiadocKey.HeaderText = "Ключ Диадок API";
            this.HasDiadocKey.MinimumWidth = 6;
            this.HasDiadocKey.Name = "HasDiadocKey";
            this.HasDiadocKey.ReadOnly = true;
            this.HasDiadocKey.Width = 85;
            // 
            // bindingSourceSubject
            // 
            this.bindingSourceSubject.DataSourceChanged += new EventHandler(this.bindingSourceSubject_DataSourceChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new Size(20, 20);
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.tsbSelect,
                this.tsbCancel,
                this.toolStripSeparator3,
                this.tsbAdd,
                this.tsbEdit,
                this.tsbDelete,
                this.toolStripSeparator1,
                this.toolStripSplitButtonFilter,
                this.toolStripButtonProfiles,
                this.toolStripSeparator,
                this.toolStripLabelArrowDemo});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(809, 54);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // tsbSelect
            // 
            this.tsbSelect.Image = Resources.CheckBox2_32x32;
            this.tsbSelect.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbSelect.ImageTransparentColor = Color.Magenta;
            this.tsbSelect.Name = "tsbSelect";
            this.tsbSelect.Size = new Size(58, 51);
            this.tsbSelect.Text = "Выбрать";
            this.tsbSelect.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbSelect.ToolTipText = "Выбор контрагента из справочника";
            this.tsbSelect.Click += new EventHandler(this.tsbSelect_Click);
            // 
            // tsbCancel
            // 
            this.tsbCancel.Image = Resources.Cancel_32x32;
            this.tsbCancel.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbCancel.ImageTransparentColor = Color.Magenta;
            this.tsbCancel.Name = "tsbCancel";
            this.tsbCancel.Size = new Size(53, 51);
            this.tsbCancel.Text = "Отмена";
            this.tsbCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbCancel.Click += new EventHandler(this.tsbCancel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 54);
            // 
            // tsbAdd
            // 
            this.tsbAdd.Image = Resources.Add_32x32;
            this.tsbAdd.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbAdd.ImageTransparentColor = Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new Size(63, 51);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbAdd.ToolTipText = "Добавить организацию / ИП  в справочник контрагентов";
            this.tsbAdd.Click += new EventHandler(this.tsbAdd_Click);
            // 
            // tsbEdit
            // 
            this.tsbEdit.Image = Resources.Edit_32x32;
            this.tsbEdit.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbEdit.ImageTransparentColor = Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new Size(91, 51);
            this.tsbEdit.Text = "Редактировать";
            this.tsbEdit.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbEdit.ToolTipText = "Изменить сведения об организации / ИП";
            this.tsbEdit.Click += new EventHandler(this.tsbEdit_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DropDownItems.AddRange(new ToolStripItem[] {
                this.ToolStripMenuItemRemoveCurrent,
                this.ToolStripMenuItemRemoveAll});
            this.tsbDelete.Image = Resources.Delete_32x32;
            this.tsbDelete.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbDelete.ImageTransparentColor = Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new Size(67, 51);
            this.tsbDelete.Text = "Удалить";
            this.tsbDelete.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbDelete.ToolTipText = "Удалить организацию / ИП  из справочника контрагентов";
            this.tsbDelete.ButtonClick += new EventHandler(this.tsbDelete_ButtonClick);
            // 
            // ToolStripMenuItemRemoveCurrent
            // 
            this.ToolStripMenuItemRemoveCurrent.Name = "ToolStripMenuItemRemoveCurrent";
            this.ToolStripMenuItemRemoveCurrent.Size = new Size(247, 22);
            this.ToolStripMenuItemRemoveCurrent.Text = "Выделенную организацию";
            this.ToolStripMenuItemRemoveCurrent.Click += new EventHandler(this.tsbDelete_Click);
            // 
            // ToolStripMenuItemRemoveAll
            // 
            this.ToolStripMenuItemRemoveAll.Name = "ToolStripMenuItemRemoveAll";
            this.ToolStripMenuItemRemoveAll.Size = new Size(247, 22);
            this.ToolStripMenuItemRemoveAll.Text = "Все неактуальные организации";
            this.ToolStripMenuItemRemoveAll.Click += new EventHandler(this.ToolStripMenuItemRemoveAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 54);
            // 
            // toolStripSplitButtonFilter
            // 
            this.toolStripSplitButtonFilter.DropDownItems.AddRange(new ToolStripItem[] {
                this.ToolStripMenuItemAll,
                this.ToolStripMenuItemOwner,
                this.ToolStripMenuItemCounter});
            this.toolStripSplitButtonFilter.Image = Resources.YellowFilter_32x32_;
            this.toolStripSplitButtonFilter.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripSplitButtonFilter.ImageTransparentColor = Color.Magenta;
            this.toolStripSplitButtonFilter.Name = "toolStripSplitButtonFilter";
            this.toolStripSplitButtonFilter.Size = new Size(88, 51);
            this.toolStripSplitButtonFilter.Text = "Показывать";
            this.toolStripSplitButtonFilter.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripSplitButtonFilter.Visible = false;
            // 
            // ToolStripMenuItemAll
            // 
            this.ToolStripMenuItemAll.Checked = true;
            this.ToolStripMenuItemAll.CheckState = CheckState.Checked;
            this.ToolStripMenuItemAll.Name = "ToolStripMenuItemAll";
            this.ToolStripMenuItemAll.Size = new Size(244, 22);
            this.ToolStripMenuItemAll.Text = "Всё";
            this.ToolStripMenuItemAll.CheckedChanged += new EventHandler(this.ToolStripMenuFilterItem_CheckedChanged);
            this.ToolStripMenuItemAll.Click += new EventHandler(this.ToolStripMenuFilterItem_CheckStateChanged);
            // 
            // ToolStripMenuItemOwner
            // 
            this.ToolStripMenuItemOwner.Name = "ToolStripMenuItemOwner";
            this.ToolStripMenuItemOwner.Size = new Size(244, 22);
            this.ToolStripMenuItemOwner.Text = "Только владельцы документов";
            this.ToolStripMenuItemOwner.CheckedChanged += new EventHandler(this.ToolStripMenuFilterItem_CheckedChanged);
            this.ToolStripMenuItemOwner.Click += new EventHandler(this.ToolStripMenuFilterItem_CheckStateChanged);
            // 
            // ToolStripMenuItemCounter
            // 
            this.ToolStripMenuItemCounter.Name = "ToolStripMenuItemCounter";
            this.ToolStripMenuItemCounter.Size = new Size(244, 22);
            this.ToolStripMenuItemCounter.Text = "Только контрагенты";
            this.ToolStripMenuItemCounter.CheckedChanged += new EventHandler(this.ToolStripMenuFilterItem_CheckedChanged);
            this.ToolStripMenuItemCounter.Click += new EventHandler(this.ToolStripMenuFilterItem_CheckStateChanged);
            // 
            // toolStripButtonProfiles
            // 
            this.toolStripButtonProfiles.Image = Resources.Profiles_32x321;
            this.toolStripButtonProfiles.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButtonProfiles.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonProfiles.Name = "toolStripButtonProfiles";
            this.toolStripButtonProfiles.Size = new Size(135, 51);
            this.toolStripButtonProfiles.Text = "Ключи и сертификаты";
            this.toolStripButtonProfiles.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonProfiles.ToolTipText = "Сведения о ключах и сертификатах доступа к Диадок";
            this.toolStripButtonProfiles.Visible = false;
            this.toolStripButtonProfiles.Click += new EventHandler(this.toolStripButtonProfiles_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(6, 54);
            this.toolStripSeparator.Visible = false;
            // 
            // toolStripLabelArrowDemo
            // 
            this.toolStripLabelArrowDemo.Image = Resources.Purple_left_arrow32x32;
            this.toolStripLabelArrowDemo.Name = "toolStripLabelArrowDemo";
            this.toolStripLabelArrowDemo.Size = new Size(20, 51);
            this.toolStripLabelArrowDemo.TextAlign = ContentAlignment.MiddleLeft;
            this.toolStripLabelArrowDemo.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new Size(20, 20);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.StripStatusLabelCount,
                this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 694);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(809, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StripStatusLabelCount
            // 
            this.StripStatusLabelCount.Name = "StripStatusLabelCount";
            this.StripStatusLabelCount.Size = new Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(0, 17);
            // 
            // btnClear
            // 
            this.btnClear.Location = new Point(713, 48);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(75, 23);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "Очистить";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // btnFind
            // 
            this.btnFind.Location = new Point(632, 48);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(75, 23);
            this.btnFind.TabIndex = 3;
            this.btnFind.Text = "Найти";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            // 
            // tbOrgName
            // 
            this.tbOrgName.Location = new Point(138, 50);
            this.tbOrgName.Name = "tbOrgName";
            this.tbOrgName.Size = new Size(488, 20);
            this.tbOrgName.TabIndex = 2;
            this.tbOrgName.KeyDown += new KeyEventHandler(this.tbOrgName_KeyDown);
            // 
            // tbInn
            // 
            this.tbInn.Location = new Point(138, 22);
            this.tbInn.MaxLength = 50;
            this.tbInn.Name = "tbInn";
            this.tbInn.Size = new Size(100, 20);
            this.tbInn.TabIndex = 0;
            this.tbInn.KeyDown += new KeyEventHandler(this.tbInn_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(49, 53);
            this.label2.Name = "label2";
            this.label2.Size = new Size(83, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Наименование";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(101, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ИНН";
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Controls.Add(this.label3);
            this.groupBoxFilter.Controls.Add(this.tbKpp);
            this.groupBoxFilter.Controls.Add(this.btnClear);
            this.groupBoxFilter.Controls.Add(this.label1);
            this.groupBoxFilter.Controls.Add(this.btnFind);
            this.groupBoxFilter.Controls.Add(this.label2);
            this.groupBoxFilter.Controls.Add(this.tbOrgName);
            this.groupBoxFilter.Controls.Add(this.tbInn);
            this.groupBoxFilter.Dock = DockStyle.Fill;
            this.groupBoxFilter.Location = new Point(5, 5);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Size = new Size(797, 75);
            this.groupBoxFilter.TabIndex = 0;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = "Параметры фильтра организаций и ИП";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(260, 25);
            this.label3.Name = "label3";
            this.label3.Size = new Size(30, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "КПП";
            // 
            // tbKpp
            // 
            this.tbKpp.Location = new Point(297, 22);
            this.tbKpp.MaxLength = 12;
            this.tbKpp.Name = "tbKpp";
            this.tbKpp.Size = new Size(100, 20);
            this.tbKpp.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.groupBoxFilter);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 54);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(5, 5, 5, 5);
            this.panel1.Size = new Size(809, 87);
            this.panel1.TabIndex = 6;
            // 
            // OrganizationForm
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(809, 716);
            this.Controls.Add(this.dataGridViewSubjects);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OrganizationForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Справочник организаций";
            ((ISupportInitialize)(this.dataGridViewSubjects)).EndInit();
            ((ISupportInitialize)(this.bindingSourceSubject)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Sorting class



        /// <summary>
        /// A small sortable record of a make and a year. Its default comparison orders by make, and
        /// the static methods return IComparer objects for the other orders, to be passed to sort
        /// methods that take an IComparer.
        /// </summary>
        public class car : IComparable
        {

            int year;
            string make;

            public car(string Make, int Year)
            {
                make = Make;
                year = Year;
            }


            public int Year
            {
                get { return year; }
                set { year = value; }
            }

            public string Make
            {
                get { return make; }
                set { make = value; }
            }

            /// <summary>
            /// Casts obj directly to car, so comparing with any other type throws
            /// InvalidCastException; String.Compare uses the current culture's ordering.
            /// </summary>
            int IComparable.CompareTo(object obj)
            {
                car c = (car) obj;
                return String.Compare(make, c.make);
            }

            /// <summary>
            /// Each call returns a new helper instance; the helpers keep no state, so any instance
            /// gives the same ordering.
            /// </summary>
            public static IComparer sortYearAscending()
            {
                return (IComparer) new sortYearAscendingHelper();
            }

            public static IComparer sortYearDescending()
            {
                return (IComparer) new sortYearDescendingHelper();
            }

            public static IComparer sortMakeDescending()
            {
                return (IComparer) new sortMakeDescendingHelper();
            }

            /// <summary>
            /// Returns 1, -1 or 0 by year; for example, 2001 compared with 1999 returns 1, so the
            /// older car sorts first.
            /// </summary>
            private class sortYearAscendingHelper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    car c1 = (car)a;
                    car c2 = (car)b;
                    if (c1.year > c2.year)
                        return 1;
                    if (c1.year < c2.year)
                        return -1;
                    else
                        return 0;
                }
            }

            /// <summary>
            /// The same test as the ascending helper with the signs swapped, so 2001 compared with
            /// 1999 returns -1 and the newer car sorts first.
            /// </summary>
            private class sortYearDescendingHelper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    car c1 = (car)a;
                    car c2 = (car)b;
                    if (c1.year > c2.year)
                        return -1;
                    if (c1.year < c2.year)
                        return 1;
                    else
                        return 0;
                }
            }

            /// <summary>
            /// Swapping the arguments to String.Compare reverses the default make order, giving a
            /// descending sort by make.
            /// </summary>
            private class sortMakeDescendingHelper : IComparer
            {
                int IComparer.Compare(object a, object b)
                {
                    car c1 = (car)a;
                    car c2 = (car)b;
                    return String.Compare(c2.make, c1.make);
                }
            }

        }

        #endregion
    }
}
