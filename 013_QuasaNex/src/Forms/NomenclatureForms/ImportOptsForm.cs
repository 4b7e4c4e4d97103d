/*
 * Loads nomenclature section rows from either the clipboard or the first worksheet of an Excel
 * workbook, marks each row against an existing list, and lets the user confirm them for saving.
 * The source is chosen by whether Excel options were passed: null means the clipboard, and titles,
 * hints, parsing and the confirmation text all follow that choice. Every load runs
 * RefreshDataFromClipboardOrExcel, which parses the source, passes the rows through ProcessRows to
 * ConvertDataFromClipboard to stamp organization, department, year dates and a state, then binds
 * them to the grid through the binding source. Changing the year, the organization or the
 * department data reruns that whole refresh, rebuilding the rows from the source. The caller reads
 * OrgId, Year and Rows once the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using NLog;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.NomenclatureForms.Excel;
using QuasaNex.Forms.NsiForms.Department;
using QuasaNex.NsiForms;
using QuasaNex.Properties;

namespace QuasaNex.Forms.NomenclatureForms
{
    public partial class ImportOptsForm : Form
    {
        /// <summary>
        /// Organization the rows are attached to, taken from the constructor or the organization
        /// picker; rows get a state only when both this and _year have values.
        /// </summary>
        private int? _orgId;
        private int? _year;
        /// <summary>
        /// Existing rows used only by NotExistNomenRow for duplicate checks; when it is null that
        /// method returns false, so every processed row is marked Duplicate.
        /// </summary>
        private List<NomenclatureRow> _existNomenList;
        /// <summary>
        /// Parsed rows, also exposed as Rows; each refresh sets it to null first and reassigns it
        /// only after a non-empty parse, so it stays null when the source yields nothing.
        /// </summary>
        List<NomenClipboardRow> _rows = new List<NomenClipboardRow>();

        /// <summary>
        /// Excel source options; null selects the clipboard as the source.
        /// </summary>
        private ExcelImportOpts _xlOpts;

        protected readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Only stores the inputs and sets captions for the chosen source; no data is read until
        /// the Load event.
        /// </summary>
        public ImportOptsForm(int? orgId, int? year, List<NomenclatureRow> nomenclatureList, ExcelImportOpts xlOpts)
        {
            InitializeComponent();

            // Indexing OpenForms requires at least one form to be open already, otherwise this
            // throws.
            this.Icon = Application.OpenForms[0].Icon;

            _orgId = orgId;
            _year = year;
            _existNomenList = nomenclatureList;
            _xlOpts = xlOpts;

            if (_xlOpts is null)
            {
                this.Text = "Загрузка номенклатуры дел из буфера обмена";
                lbHint.Text = "Для загрузки данных Буфер обмена должен содержать таблицу минимум из 2-х столбцов: индекс раздела и наименование раздела.";
                toolTipForButton.SetToolTip(btnRefresh, "Загрузить данные из буфера обмена");
            }
            else
            {
                this.Text = "Загрузка номенклатуры дел из файла Excel";
                lbHint.Text = "Для загрузки данных файл Excel должен содержать таблицу минимум из 2-х столбцов: индекс раздела и наименование раздела.";
                toolTipForButton.SetToolTip(btnRefresh, "Загрузить данные из файла Excel");
            }
        }

        /// <summary>
        /// Setters are internal, so outside the assembly these values change only through the
        /// form's own picker and year list.
        /// </summary>
        public int? OrgId
        {
            get { return _orgId; }
            internal set { _orgId = value; }
        }
        public int? Year
        {
            get { return _year; }
            internal set { _year = value; }
        }

        public List<NomenClipboardRow> Rows { get => _rows; internal set => _rows = value; }

        /// <summary>
        /// Fills the year list, selects the incoming year, resolves the organization name, then
        /// performs the first load.
        /// </summary>
        private void ImportOptsForm_Load(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            // The list runs from five years ahead down to 2010 in descending order; run in 2024 it
            // holds 2029 to 2010, twenty entries.
            now = now.AddYears(5);
            int currentYear = now.Year;
            comboBoxYear.Items.Clear();
            for (int w = currentYear; w >= 2010; w--)
            {
                comboBoxYear.Items.Add(w);
            }
            if (_year.HasValue)
            {
                // When the year is in the list, the selection change fires
                // comboBoxYear_SelectedIndexChanged, which already runs a refresh before the one
                // at the end of this method.
                comboBoxYear.SelectedItem = _year;
            }
            // Any failure while looking up the organization name is swallowed, so the form still
            // opens with an empty organization box.
            try
            {
                if (_orgId.HasValue)
                {
                    var subjectList = new SubjectFactory().GetSubjectList(new int[] { _orgId.Value }, true);
                    if (subjectList != null)
                    {
                        // The name is shown only when the subject is a master record and the
                        // security context grants Edit on it; otherwise the box stays empty while
                        // _orgId keeps its value.
                        SubjectRow master = subjectList.Where(w => w.Master && SecContext.Obj.IsGrantForOrg(OrgPermissions.Edit, w.Id)).FirstOrDefault(s => s.Id == _orgId);
                        if (master != null)
                        {
                            tbSender.Text = String.IsNullOrEmpty(master.ShortName) ? master.FullName : master.ShortName;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            RefreshDataFromClipboardOrExcel();
        }

        /// <summary>
        /// Resets the view, reads the selected source, processes the rows and binds them; on an
        /// empty or failed parse it unbinds the grid, shows the error label and returns with _rows
        /// null.
        /// </summary>
        void RefreshDataFromClipboardOrExcel()
        {
            _rows = null;
            colState.Visible = false;
            lblError.Visible = false;
            var rowsList = new List<NomenClipboardRow>();

            if (_xlOpts is null)
            {
                lblDataTitle.Text = "Данные из буфера обмена:";
                rowsList = ParseClipboardData();

                if (rowsList == null || rowsList.Count == 0)
                {
                    bsNomenClipboard.DataSource = null;
                    lblError.Visible = true;
                    lblError.Text = "В буфере обмена не обнаружена информация о номенклатуре дел";
                    return;
                }
            }
            else
            {
                lblDataTitle.Text = "Данные из файла Excel:";
                rowsList = ParseExcelData(_xlOpts);

                if (rowsList == null || rowsList.Count == 0)
                {
                    bsNomenClipboard.DataSource = null;
                    lblError.Visible = true;
                    lblError.Text = "В файле Excel не обнаружена информация о номенклатуре дел";
                    return;
                }
            }

            // Runs before binding so the grid's first paint already sees states and department
            // ids.
            ProcessRows(rowsList);

            // The status column and department buttons only make sense once
            // ConvertDataFromClipboard has assigned states, which needs both year and
            // organization.
            if (_year.HasValue && _orgId.HasValue)
            {
                colState.Visible = true;
                buttonAppendDeps.Enabled = true;
                buttonChangeDepName.Enabled = true;
            }
            _rows = rowsList;
            bsNomenClipboard.DataSource = _rows;
            lblRowCount.Text = $@"Всего строк {_rows.Count}{(_rows.Count < 0 ? "\nСписок разделов номенклатуры дел загружен на форму из внешнего источника." : string.Empty)}";
        }

        /// <summary>
        /// Reads the first worksheet from the start cell down and picks one of two layouts by
        /// counting used columns from the start column. Under eight columns: index, name, shelf
        /// life, note, where a row with only the first cell filled is a department heading for the
        /// rows below it. Eight or more: index, name, department, shelf life, storage method,
        /// storage point and two note columns. Any exception is logged and null is returned.
        /// </summary>
        private List<NomenClipboardRow> ParseExcelData(ExcelImportOpts xlOpts)
        {
            try
            {
                List<NomenClipboardRow> rows = new List<NomenClipboardRow>();

                using (var workbook = new XLWorkbook(_xlOpts.FilePath))
                {
                    var currentSheet = workbook.Worksheet(1);
                    var cell = currentSheet.Cell(xlOpts.StartCell).Address;
                    int startRow = cell.RowNumber;
                    int startColumn = cell.ColumnNumber;

                    string currentDepartName = null;
                    // RowsUsed skips blank rows, and rows above the start cell are dropped.
                    var rowsData = currentSheet.RowsUsed().Where(r => r.RowNumber() >= startRow);
                    // This single count decides the layout for the whole sheet, not row by row.
                    int columnCount = currentSheet.ColumnsUsed().Where(r => r.ColumnNumber() >= startColumn).Count();
                    foreach (var row in rowsData)
                    {
                        string colIndex = row.Cell(startColumn).GetString().Trim();
                        string colName = row.Cell(startColumn + 1).GetString().Trim();

                        string colDataShelfLife = row.Cell(startColumn + 2).GetString().Trim();
                        string colDataNote = row.Cell(startColumn + 3).GetString().Trim();

                        // Heading example: a row holding only "Accounting" in the index cell sets
                        // the department for every following data row until the next heading.
                        if (!string.IsNullOrEmpty(colIndex) && string.IsNullOrEmpty(colName) && string.IsNullOrEmpty(colDataShelfLife) && string.IsNullOrEmpty(colDataNote))
                        {
                            currentDepartName = colIndex;
                        }
                        else if (!string.IsNullOrEmpty(colIndex) && !string.IsNullOrEmpty(colName) && columnCount < 8)
                        {
                            rows.Add(new NomenClipboardRow()
                            {
                                DepartName = currentDepartName,
                                Index = colIndex,
                                Name = colName,
                                ShelfLife = colDataShelfLife?.Replace("\n", " ").Replace("\r", " ").Replace("\t", " "),
                                Note = colDataNote?.Replace("\n", " ").Replace("\r", " ").Replace("\t", " "),
                            }
                            );
                        }
                        else if (columnCount >= 8)
                        {
                            // Cells() counts the cells the row actually uses; fewer than four ends
                            // reading of the entire sheet, not just this row.
                            if (row.Cells().Count() < 4)
                            {
                                break;
                            }

                            var item = new NomenClipboardRow()
                            {
                                Index = row.Cell(startColumn).GetString().Trim(),
                                Name = row.Cell(startColumn + 1).GetString().Trim(),

                                DepartName = row.Cell(startColumn + 2).GetString().Trim(),
                                Note = ((row.Cell(startColumn + 6).GetString().Trim() + " " + row.Cell(startColumn + 7).GetString().Trim()).Replace("\n", " ").Replace("\r", " ").Replace("\t", " ")),
                            };

                            int intvalue;
                            // Shelf life is kept only when it parses as a whole number; "5" is
                            // stored as "5", while "5 years" leaves ShelfLife unset.
                            if ( int.TryParse(row.Cell(startColumn + 3).GetString().Trim(), out intvalue) ) {
                                item.ShelfLife = intvalue.ToString();
                            }

                            // Keeps only the first digit found in the cell; "2 (paper)" gives "2",
                            // and a cell with no digit gives an empty string.
                            item.StorageMethod = string.Concat(row.Cell(startColumn + 4).GetString().Trim().Where(f => char.IsDigit(f)).Take(1));
                            item.StoragePoint = row.Cell(startColumn + 5).GetString().Trim();

                            rows.Add(item);
                        }
                    }
                }

                return rows;

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при чтении номенклатуры из файла Excel.");
                return null;
            }
        }

        /// <summary>
        /// Row states are assigned in place on the same list objects that are later bound to the
        /// grid.
        /// </summary>
        void ProcessRows(List<NomenClipboardRow> rows)
        {
            ConvertDataFromClipboard(rows, _orgId, _year);            
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Checks year, organization and rows in that order, stopping at the first failure with a
        /// warning; then stores the chosen year and asks for confirmation. Setting DialogResult on
        /// the modally shown form closes it, so both Yes (OK) and No close the dialog, while only
        /// OK signals that Rows should be saved.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (comboBoxYear.SelectedIndex < 0)
            {
                MessageBox.Show("Не выбран год.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxYear.Focus();
                return;
            }
            // An id of zero is treated the same as no organization chosen.
            if (_orgId == null || _orgId == 0)
            {
                MessageBox.Show("Не выбрана организация.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnSelectOrg.Focus();
                return;
            }
            if (_rows == null || _rows.Count == 0)
            {
                MessageBox.Show("В буфере обмена не обнаружена информация о номенклатуре дел.\nПроверьте содержимое буфера обмена.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _year = comboBoxYear.SelectedItem as int?;
            var message = string.Empty;
            if (_xlOpts is null)
            {
                message = $"В буфере обмена обнаружено {Rows.Count} строк с информацией о номенклатуре дел.\nВы уверены, что хотите загрузить их в программу?";
            }
            else
            {
                message = $"Получено {Rows.Count} строк с информацией о номенклатуре дел.\nВы уверены, что хотите загрузить их в программу?";
            }

            if (MessageBox.Show(message, @"Загрузка номенклатуры дел из файла Excel", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.No;
            }
        }

        /// <summary>
        /// Opens the organization picker positioned on the last used organization; on OK it updates
        /// the name and id, remembers the choice in local settings and reloads so row states
        /// reflect the new organization.
        /// </summary>
        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            var form = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            form.Seek(LocalSettings.Instance.LastOrgIdFinder, OrgFormOpenMode.SelectOrg);
            if (form.ShowDialog() == DialogResult.OK)
            {
                tbSender.Text = form.SelectedOrgName;
                _orgId = form.SelectedOrgId;
                LocalSettings.Instance.LastOrgIdFinder = form.SelectedOrgId;
                RefreshDataFromClipboardOrExcel();
            }
        }

        private void dgvClipboard_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Parses clipboard text as tab-separated spreadsheet data: tabs split cells, and a cell
        /// containing line breaks is wrapped in double quotes with doubled quotes as escapes, so
        /// one logical row may span several text lines. Rows with fewer than two cells are dropped.
        /// On failure the error is logged and shown, and an empty list is returned.
        /// </summary>
        private List<NomenClipboardRow> ParseClipboardData()
        {
            try
            {
                List<NomenClipboardRow> result = new List<NomenClipboardRow>();

                using (var sr = new StringReader(Clipboard.GetText()))
                {
                    String line;
                    List<string> row = new List<string>();
                    bool inQuotes = false;
                    // True when the previous line ended outside quotes, meaning the next line
                    // starts a new logical row.
                    bool isLF = false;
                    List<string> cellData = new List<string>();
                    StringBuilder cell = new StringBuilder();

                    while ((line = sr.ReadLine()) != null)
                    {

                        // Buffers reset only at the start of a new logical row; after a line that
                        // ended inside quotes the open cell continues.
                        if (isLF)
                        {
                            cellData = new List<string>();
                            cell = new StringBuilder();
                        }
                        for (int i = 0; i < line.Length; i++)
                        {
                            char c = line[i];
                            if (c == '"')
                            {
                                // Inside quotes a doubled quote is a literal quote, so "a""b"
                                // yields a"b.
                                if (inQuotes && i + 1 < line.Length && line[i + 1] == '"')
                                {
                                    cell.Append('"');
                                    i++;
                                }
                                else
                                    inQuotes = !inQuotes;
                            }
                            else if (c == '\t' && !inQuotes)
                            {
                                cellData.Add(cell.ToString());
                                cell.Clear();
                            }
                            else
                                cell.Append(c);
                        }

                        // Example: line one 1.01<tab>"Orders ends inside quotes, leaving cell
                        // "Orders " after the appended space; line two and decrees"<tab>HR closes
                        // the quote and the row becomes 1.01, Orders and decrees, HR.
                        isLF = !inQuotes;
                        if (!inQuotes)
                        {
                            // the line is complete, the row may be incomplete as it is if there are line breaks within the last cell
                            cellData.Add(cell.ToString());
                            row.AddRange(cellData);
                            // A blank line produces a single empty cell, so this check also skips
                            // blank lines.
                            if (row.Count > 1)
                            {
                                var item = new NomenClipboardRow();
                                for (int j = 0; j < row.Count; j++)
                                {
                                    // Cells map to fields by position; the eighth cell onwards are
                                    // appended to Note with ", " only when non-blank, so cells
                                    // "Note", "a", "" give Note "Note, a".
                                    switch (j)
                                    {
                                        case 0:
                                            item.Index = row[j];
                                            break;
                                        case 1:
                                            item.Name = row[j];
                                            break;
                                        case 2:
                                            item.DepartName = row[j];
                                            break;
                                        case 3:
                                            item.ShelfLife = row[j];
                                            break;
                                        case 4:
                                            item.StorageMethod = row[j];
                                            break;
                                        case 5:
                                            item.StoragePoint = row[j];
                                            break;
                                        case 6:
                                            item.Note = row[j];
                                            break;
                                        default:
                                            if( j > 6 && !string.IsNullOrWhiteSpace(row[j]) ) {
                                                item.Note += ", " + row[j];                                                
                                            }
                                            break;
                                    }
                                }
                                result.Add(item);
                            }
                            row.Clear();
                        }
                        else
                        {
                            // The line break inside a quoted cell is kept as a single space.
                            cell.Append(" ");
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при чтении номенклатуры из буфера обмена.");
                MessageBox.Show("Не удалось прочитать данные о номенклатуре дел из буфера обмена.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return new List<NomenClipboardRow>();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshDataFromClipboardOrExcel();
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing and returns false without an organization, a year or a row list. Each row
        /// gets the organization, a matched department id, the year's dates and a state: Ok first,
        /// then Duplicate when an existing row matches, else Warning when a department name is
        /// given but not found. A failure on one row is logged and the loop moves on, leaving that
        /// row partly filled; a failure fetching departments is shown to the user.
        /// </summary>
        private bool ConvertDataFromClipboard(List<NomenClipboardRow> rowsFromClipBoard, int? orgId, int? year)
        {
            if (!orgId.HasValue || !year.HasValue || rowsFromClipBoard == null) return false;
            try
            {
                var factory = new GeneralDepartmentFactory();
                List<GeneralDepart> depts = factory.FetchGeneralDepartmentsList(new[] { orgId.Value });
                foreach (var v in rowsFromClipBoard)
                {
                    try
                    {
                        v.SubjectId = orgId.Value;
                        v.DepartamentId = TryAssignDepartment(depts, v.DepartName);
                        // The row spans the whole calendar year, e.g. 2025 gives 1 January to 31
                        // December 2025; these dates take part in duplicate matching.
                        v.BeginDate = new DateTime(year.Value, 1, 1);
                        v.EndDate = new DateTime(year.Value, 12, 31);
                        if (!string.IsNullOrEmpty(v.ShelfLife))
                        {
                            v.ShelfLife = v.ShelfLife.Trim();
                        }
                        if (!string.IsNullOrEmpty(v.Note))
                        {
                            v.Note = v.Note.Trim();
                        }
                        v.State = NomenClipboardRow.NomenClipboardRowState.Ok;
                        if (v.State == NomenClipboardRow.NomenClipboardRowState.Ok && !NotExistNomenRow(v, _existNomenList))
                        {
                            v.State = NomenClipboardRow.NomenClipboardRowState.Duplicate;
                        }
                        if (v.State == NomenClipboardRow.NomenClipboardRowState.Ok && !string.IsNullOrWhiteSpace(v.DepartName))
                        {
                            if (!v.DepartamentId.HasValue || v.DepartamentId.Value <= 0) v.State = NomenClipboardRow.NomenClipboardRowState.Warning;
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Ошибка при обработки данных номенклатуры из буфера обмена. Строка: \"" + v.Index + " " + v.Name + " " + v.DepartName + "\"");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при обработке данных номенклатуры из буфера обмена.");
                MessageBox.Show("Ошибка при обработке данных номенклатуры из буфера обмена.\n" + ex.Message, "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up a department by name, ignoring case under the current culture; no match or a
        /// null name gives null. A department whose Name is null makes Equals throw, which is
        /// logged and also gives null.
        /// </summary>
        private int? TryAssignDepartment(List<GeneralDepart> depts, string str)
        {
            int? result = null;
            try
            {
                var department = depts.FirstOrDefault(d => d.Name.Equals(str, StringComparison.CurrentCultureIgnoreCase));
                if (department != null) result = department.Id;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при разборе подразделения. Значение: \"" + str + "\"");
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns true when no existing row has the same index (exact), begin and end dates, name
        /// (case-insensitive, current culture) and department id, with both ids null counting as
        /// equal; a null list or row returns false.
        /// </summary>
        private bool NotExistNomenRow(NomenClipboardRow row, List<NomenclatureRow> nomenclatureList)
        {
            if (nomenclatureList == null || row == null) return false;
            return !nomenclatureList.Any(n => (n.IndexNmc == row.Index) &&
                                                    n.BeginDate == row.BeginDate &&
                                                    n.EndDate == row.EndDate &&
                                                    n.Name.Equals(row.Name, StringComparison.CurrentCultureIgnoreCase) &&
                                                    ((n.DepartamentId == null && row.DepartamentId == null) ||
                                                        n.DepartamentId == row.DepartamentId));
        }

        /// <summary>
        /// colState and colNote have no data property, so their text is produced here on every
        /// paint. colState turns the row state into a message and background color; colNote joins
        /// shelf life and note, e.g. "5" and "see art. 12" give "5, see art. 12", a blank note
        /// shows just "5", and both missing show an empty cell.
        /// </summary>
        private void dgvClipboard_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dg = (sender as DataGridView);
            if (dg == null) return;
            if (e.RowIndex >= 0 && e.RowIndex < dg.Rows.Count && !dg.Rows[e.RowIndex].IsNewRow)
            {
                NomenClipboardRow row = dg.Rows[e.RowIndex].DataBoundItem as NomenClipboardRow;
                if (row != null)
                {
                    if (dg.Columns[e.ColumnIndex].Name == "colState")
                    {
                        // Resets the background first so only the current state decides the color.
                        e.CellStyle.BackColor = dg.DefaultCellStyle.BackColor;
                        switch (row.State)
                        {
                            case NomenClipboardRow.NomenClipboardRowState.None:
                                e.Value = string.Empty;
                                break;
                            case NomenClipboardRow.NomenClipboardRowState.Ok:
                                e.Value = @"Раздел будет добавлен";
                                break;
                            case NomenClipboardRow.NomenClipboardRowState.Duplicate:
                                e.Value = @"Раздел уже существует";
                                e.CellStyle.BackColor = Color.Salmon;
                                break;
                            case NomenClipboardRow.NomenClipboardRowState.Warning:
                                e.Value = @"Подразделения нет в БД";
                                e.CellStyle.BackColor = Color.Yellow;
                                dg.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = @"Подразделение в списке отсутствует в БД. Воспользуйтесь кнопками добавления подразделений в БД или корректировки подразделений в списке.";
                                break;
                            case NomenClipboardRow.NomenClipboardRowState.Error:
                                e.Value = @"Ошибка";
                                e.CellStyle.BackColor = Color.Red;
                                break;
                        }
                    }
                    else if (dg.Columns[e.ColumnIndex].Name == "colNote")
                    {
                        e.Value = !string.IsNullOrWhiteSpace(row.Note) ? $"{row.ShelfLife}, {row.Note}" : row.ShelfLife ?? "";
                    }
                }
            }
        }

        /// <summary>
        /// A year change re-reads the source entirely, so department names changed by hand in the
        /// grid are replaced by the source values.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            _year = comboBoxYear.SelectedItem as int?;
            RefreshDataFromClipboardOrExcel();
        }

        /// <summary>
        /// Passes the distinct department names of Warning rows to the add form, then always
        /// reloads so newly added departments can be matched by name.
        /// </summary>
        private void buttonAppendDeps_Click(object sender, EventArgs e)
        {
            if (!_orgId.HasValue || _rows == null) return;
            var form = new DepartmentAddForm(
                _rows.Where(w => w.State == NomenClipboardRow.NomenClipboardRowState.Warning).Select(s => s.DepartName).Distinct().ToArray(),
                _orgId.Value);
            form.ShowDialog();
            RefreshDataFromClipboardOrExcel();
        }

        /// <summary>
        /// Replaces the current row's department name with one picked from the organization's
        /// departments and marks the row Ok; optionally applies the same name to every other
        /// Warning row that had the old name.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!_orgId.HasValue) return;
            if (!(bsNomenClipboard.Current is NomenClipboardRow curRow)) return;
            var form = new DepartmentSelectForm(_orgId.Value);
            if (form.ShowDialog() == DialogResult.OK)
            {
                string selectedDepName = form.DepName;
                string oldName = curRow.DepartName;
                curRow.DepartName = selectedDepName;
                curRow.State = NomenClipboardRow.NomenClipboardRowState.Ok;

                if (MessageBox.Show($@"Сменить в списке выбранное наименование для всех подразделений ""{oldName}"" ?", "Замена наименования для подразделения", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _rows.ForEach(w =>
                    {
                        if (w.DepartName == oldName && w.State == NomenClipboardRow.NomenClipboardRowState.Warning)
                        {
                            w.DepartName = selectedDepName;
                            w.State = NomenClipboardRow.NomenClipboardRowState.Ok;
                        }
                    }
                    );
                }
                // Commits any pending edit and repaints the grid so CellFormatting recomputes the
                // status text and colors.
                bsNomenClipboard.EndEdit();
                dgvClipboard.Refresh();
            }
        }
    }
}
