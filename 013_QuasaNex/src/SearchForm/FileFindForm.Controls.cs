/*
 * Event handlers for the document search form: they open a found document in the viewer for its
 * flow kind, delete selected documents, add them to a briefcase scheme, filter the result grid,
 * pick organization and counterparty filters, and export results. Most handlers read the grid
 * through bindingSourceGrid and cast items to FindFileRow, treating a grid row index as a position
 * in that binding source. The selection handlers share "last chosen" ids in LocalSettings and
 * store the chosen ids in form fields that the search reads. The non-text filter and the row
 * actions work only after a search has filled FoundDocuments and bound the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using RalleRo.Data.Factories.FactFindFile;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.Sbis;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.DossierForms;
using QuasaNex.DocumentOperation;
using QuasaNex.ExportXml;
using QuasaNex.Forms.CommonForms;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.FnsForms;
using QuasaNex.Forms.SchemeForms;
using QuasaNex.Forms.Sbis;
using QuasaNex.NsiForms;
using QuasaNex.Properties;
using DataRow = System.Data.DataRow;
using HorizontalAlignment = DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

namespace QuasaNex.SearchForm
{
    public partial class FileFindForm : Form
    {
        /// <summary>
        /// Opens the viewer that matches the flow kind of the row whose grid index is stored in the
        /// menu item's Tag. Kinds other than the four handled here open nothing.
        /// </summary>
        private void viewDoc_Click(object sender, EventArgs e)
        {
            var toolStripItem = sender as ToolStripMenuItem;
            if (toolStripItem != null && this.bindingSourceGrid.Count > 0)
            {
                // The Tag is cast to int and used as a position in bindingSourceGrid, so it must
                // hold a valid grid index when the menu is shown.
                var row = (FindFileRow)this.bindingSourceGrid[(int)toolStripItem.Tag];
                if (row.Kind == FlowType.ScanFlow)
                {
                    // Scanned flows open the dossier with the clicked file focused by its MediaId.
                    var form = new DossierDocForm(row.DocFlowId, false);
                    form.FocusRow(row.MediaId);
                    form.ShowDialog();
                    return;
                }

                if (row.Kind == FlowType.Diadoc)
                {
                    // For EDO kinds the search row holds only DocFlowId, so the flow record is
                    // looked up and the first match supplies the id the viewer needs.
                    var form = new DiadocDocForm(new DiadocFlowFactory().GetDiadocFlowList(row.DocFlowId).FirstOrDefault().FlowId, false);
                    form.ShowDialog();
                    return;
                }

                if (row.Kind == FlowType.KonturExternFlow)
                {
                    // The Kontur Extern viewer takes the whole first FNS record rather than an id.
                    var form = new FnsFiles(new KonturExternFlowFactory().FetchFnsList(row.DocFlowId).FirstOrDefault());
                    form.ShowDialog();
                    return;
                }

                if (row.Kind == FlowType.Sbis)
                {
                    var form = new SbisDocForm(new SbisFlowFactory().GetSbisFlowList(row.DocFlowId).FirstOrDefault().FlowId);
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Deletes the document flows behind the selected file rows, after two checks and a
        /// confirmation. Whether EDO documents are deleted depends on the CanRemoveEdoDoc setting.
        /// </summary>
        private void removeDocument_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedCollection = this.dataGridViewDocs.SelectedRows;
            // If IsAnnihilated reports any selected DocFlowId, the whole deletion is cancelled and
            // nothing is removed.
            if (IsAnnihilated(selectedCollection.Cast<DataGridViewRow>().Select(a => ((FindFileRow)a.DataBoundItem).DocFlowId).ToArray()))
            {
                MessageBox.Show("Среди выбранных для удаления документов есть включенные в акты удаления документов.",
                                "Отмена удаления", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string message =
                "Удалить выбранные документы из БД?";
            // The default question covers scan-only selections. If any row comes from an EDO
            // system, the message either warns that the document may be downloaded again or says
            // those rows will be skipped, depending on the setting.
            if (selectedCollection.Cast<DataGridViewRow>().Any(a => ((FindFileRow) a.DataBoundItem).Kind != FlowType.ScanFlow))
            {
                if (LocalSettings.Instance.CanRemoveEdoDoc)
                {
                    message = $"Среди выбранных для удаления документов ({selectedCollection.Count}) есть выгруженные из систем ЭДО.\n" +
                              "При следующей операции получения документов из этой системы оператора ЭДО удаляемый документ может заново быть загружен в программу.\n" +
                              "Лучше отметить документ «Как удалённый» и в настройках убрать опцию «Показывать отмеченные к удалению документы».\n" +
                              "Вы уверены, что хотите удалить документы?";
                }
                else
                {
                    message = $"Среди выбранных для удаления документов ({selectedCollection.Count}) есть выгруженные из систем ЭДО.\n" +
                              "Такие документы не будут удалены в соответствии с настройками программы.\n" +
                              "Вы уверены, что хотите удалить остальные документы?";
                }
            }

            if (MessageBox.Show(message, "Удаление документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            // Keyed by DocFlowId: grid rows are files, so several selected files of one document
            // flow give one entry and the flow is removed once.
            var operationList = new Dictionary<long, (FlowType, string operationInfo)>();


            foreach (DataGridViewRow selectedRow in selectedCollection)
            {
                var row = (FindFileRow) this.bindingSourceGrid[selectedRow.Index];

                // With CanRemoveEdoDoc off, only ScanFlow rows are queued. Example: rows of scan
                // flow 10, scan flow 10 again, and Diadoc flow 20 give one entry, {10}.
                if (LocalSettings.Instance.CanRemoveEdoDoc || row.Kind == FlowType.ScanFlow)
                {
                    operationList[row.DocFlowId] = (row.Kind,
                        $"Удаление документа {row.DocumentName} от {row.DocFlowDate}");
                }
            }
            // The text returned by RemoveDocuments is shown to the user as the result report.
            string errorDescription = new DocOperation().RemoveDocuments(operationList);

            // When nothing was queued, for example when every row was EDO and the setting is off,
            // no report is shown and the grid is left unchanged.
            if (operationList.Count > 0)
            {
                MessageBox.Show(errorDescription, "Удаление документов", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                foreach (DataGridViewRow row in selectedCollection)
                {
                    // Every selected row whose flow was queued is removed from the grid, so in the
                    // example above both rows of flow 10 go and the Diadoc row stays.
                    if (operationList.Any(f => f.Key == ((FindFileRow)row.DataBoundItem).DocFlowId))
                    {
                        this.dataGridViewDocs.Rows.Remove(row);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the selected rows into DocumentToScheme entries. They are appended to this form's
        /// briefcase when isBriefCase is set; otherwise they are handed to SetSchemeForm so the
        /// user can choose a scheme.
        /// </summary>
        private void AppenDocs_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectedCollection = this.dataGridViewDocs.SelectedRows;
            // All selected rows must share one OrganizationId. An empty selection passes this
            // check with zero distinct ids and produces an empty list.
            if (selectedCollection.Cast<DataGridViewRow>().Select(a => (FindFileRow)a.DataBoundItem).Select(s => s.OrganizationId).Distinct().Count() > 1)
            {
                MessageBox.Show("Выбранные для добавления в портфель документы принадлежат разным организациям.\n" +
                                "Добавление будет отменено.", "Проверка документов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var newDocuments = new List<DocumentToScheme>();
            foreach (DataGridViewRow selectedRow in selectedCollection)
            {
                FindFileRow row = (FindFileRow)this.bindingSourceGrid[selectedRow.Index];
                // One entry is made per selected file row, so two files of one flow give two
                // entries with the same Id. DocFlowDate.Value requires every selected row to have
                // a date.
                newDocuments.Add(new DocumentToScheme
                {
                    Id = row.DocFlowId.ToString(),
                    DocumentName = row.DocumentName,
                    DocumentDate = row.DocFlowDate.Value.ToString("dd.MM.yyyy")
                });

            }

            if (isBriefCase)
            {
                // The briefcase scheme's XML is rewritten by the helper and saved back to the
                // database through SchemeFactory before the counts are reported.
                var xmlHelper = new SchemeXmlHelper(briefCaseProps.Scheme.XmlScheme);
                int beforeCount = xmlHelper.GetDocumentCount();
                string newXml =  xmlHelper.AppendDocuments(newDocuments);
                briefCaseProps.Scheme.XmlScheme = newXml;
                new SchemeFactory().UpdateScheme(briefCaseProps.Scheme);
                // The reported number of added documents is afterCount minus beforeCount. Example:
                // 5 before and 7 after reports 2 added and 7 in total.
                int afterCount = xmlHelper.GetDocumentCount();
                MessageBox.Show($"В портфель \"{briefCaseProps.Scheme.Name}\" добавлено новых докуметов: {afterCount - beforeCount}.\n" +
                                $"Количество документов в портфеле: {afterCount}", briefCaseProps.Scheme.Name, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                var setScheme = new SetSchemeForm(newDocuments);
                setScheme.ShowDialog();
            }
        }
        
        private void btnOptsVisible_Click(object sender, EventArgs e)
        {
            // Toggles the search-parameter panel. The button text and icon then describe the
            // action the next click will perform.
            splitContainer2.Panel1Collapsed = !splitContainer2.Panel1Collapsed;
            if (splitContainer2.Panel1Collapsed)
            {
                btnOptsVisible.Text = @"Показать параметры поиска";
                btnOptsVisible.Image = Resources.Show_16x16;
            }
            else
            {
                btnOptsVisible.Text = @"Скрыть параметры поиска";
                btnOptsVisible.Image = Resources.Hide_16x16;
            }
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            // Checks every Diadoc document type. The matching clear and SBIS/scan handlers below
            // follow the same pattern.
            for (var i = 0; i < checkedListBoxDiadocTypes.Items.Count; i++)
            {
                checkedListBoxDiadocTypes.SetItemChecked(i, true);
            }
        }

        private void btnClearCheck_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < checkedListBoxDiadocTypes.Items.Count; i++)
            {
                checkedListBoxDiadocTypes.SetItemChecked(i, false);
            }
        }

        private void btnFilesVisible_Click(object sender, EventArgs e)
        {
            // Toggles the file-list panel and relabels the button the same way as the parameter
            // panel.
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
            if (splitContainer1.Panel2Collapsed)
            {
                btnFilesVisible.Text = @"Показать список файлов документа";
            }
            else
            {
                btnFilesVisible.Text = @"Скрыть список файлов документа";
            }
        }

        private void FileFindForm_Shown(object sender, EventArgs e)
        {
            // Focus moves to the search button once the form is first displayed.
            this.buttonFind.Focus();
        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        /// <summary> Добавляет контакт запроса. </summary>
        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            // Opens the organization directory at the last chosen organization. On OK it stores
            // the choice both as the Diadoc sender filter and as the new LastOrgIdFinder, which
            // the SBIS and scan pickers share.
            var form = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            form.Seek(LocalSettings.Instance.LastOrgIdFinder, OrgFormOpenMode.SelectOrg);
            if (form.ShowDialog() != DialogResult.OK) return;
            tbSender.Text = form.SelectedOrgName;
            this.DiadocOrgId = form.SelectedOrgId;
            LocalSettings.Instance.LastOrgIdFinder = this.DiadocOrgId;
        }

        /// <summary> Добавляет контакт запроса. </summary>
        private void btnSelectCounter_Click(object sender, EventArgs e)
        {
            var form = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника", false);
            // Counterparty pickers seek with OrgFormOpenMode.None rather than SelectCounter. All
            // three counterparty pickers share LastCouterIdFinder.
            form.Seek(LocalSettings.Instance.LastCouterIdFinder, OrgFormOpenMode.None);
            if (form.ShowDialog() != DialogResult.OK) return;
            tbCounter.Text = form.SelectedOrgName;
            _counterId = form.SelectedOrgId;
            LocalSettings.Instance.LastCouterIdFinder = _counterId;
        }

        private void btnSelectOrgSbis_Click(object sender, EventArgs e)
        {
            var form = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            form.Seek(LocalSettings.Instance.LastOrgIdFinder, OrgFormOpenMode.SelectOrg);
            if (form.ShowDialog() != DialogResult.OK) return;
            tbSenderSbis.Text = form.SelectedOrgName;
            // The SBIS sender is kept in _sbisOrgId, separate from DiadocOrgId, so each tab has
            // its own filter while the remembered position is shared.
            _sbisOrgId = form.SelectedOrgId;
            LocalSettings.Instance.LastOrgIdFinder = _sbisOrgId;
        }

        /// <summary> Отправитель убраны из запроса. </summary>
        private void tbSender_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Delete in the read-only sender box is how the user drops this filter. The
            // other *_KeyDown handlers do the same for their boxes.
            if (e.KeyCode == Keys.Delete)
                Clear_tbSender();
        }

        /// <summary> Контрагент убран из запроса. </summary>
        private void tbCounter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Clear_tbCounter();
        }

        private void tbSenderSbis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Clear_tbSenderSbis();
        }

        private void tbCounterSbis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Clear_tbCounterSbis();
        }

        private void checkBoxDiadocSelect_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void checkBoxScanSelect_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Narrows the grid to found documents that have no extracted inner text, or restores the
        /// full result list when unchecked.
        /// </summary>
        private void checkBoxNonText_CheckedChanged(object sender, EventArgs e)
        {
            var check = sender as CheckBox;
            // Before any search has bound results, the box is forced back to unchecked. The
            // CheckedChanged event this raises ends at the same guard.
            if (FoundDocuments == null || dataGridViewDocs.DataSource == null)
            {
                check.Checked = false;
                return;
            }

            if (check.Checked)
            {
                // The filtered view is a new sortable list built from FoundDocuments, which itself
                // stays complete, so unchecking can always rebind the full list.
                var viewDocs = FoundDocuments.Where(w => !w.IsExistInnerText).ToList();
                bindingSourceGrid.DataSource = viewDocs.ToSortableBindingList();
            }
            else
            {
                // The wait cursor is shown only while rebinding the full list and restored
                // afterwards.
                var currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                bindingSourceGrid.DataSource = FoundDocuments.ToSortableBindingList();
                Cursor.Current = currentCursor;
            }

            // The status text is recomputed from whichever list is now bound, for example "Найдено
            // документов: 12" after filtering.
            this.toolStripStatusLabel1.Text = bindingSourceGrid.Count == 0 ? "Документы не найдены" : $"Найдено документов: {bindingSourceGrid.Count} ";
        }

        private void FileFindForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must equal exactly Ctrl+Q, so combinations with Shift or Alt are ignored. It
            // shows the SQL text that FindFileFactory kept from the search, or a placeholder when
            // that text is empty.
            if (e.KeyData == (Keys.Q | Keys.Control))
            {
                var queries = string.IsNullOrEmpty(FindFileFactory.SqlQueryText) ? "Нет информации о запросах SQL." : FindFileFactory.SqlQueryText;
                new TextView("SQL запросы поиска документов", queries).ShowDialog();
            }
        }

        private void toolStripSplitButtonExportExcel_ButtonClick(object sender, EventArgs e)
        {
            // The wait form is disposed by the using block when the export returns or throws, so
            // it never stays open.
            using (var waitForm = new WaitFormSrv())
            {
                waitForm.Show(this, "Сохранение списка документов", "Пожалуйста, подождите");
                ExportDataGridViewToXml.ExportGridToXml(this.dataGridViewDocs, null);
            }
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes each DataTable of the set to its own worksheet in a new workbook at destination,
        /// with a header row of column names followed by one row per data row.
        /// </summary>
        private void ExportDSToExcel(DataSet ds, string destination)
        {
            using (var workbook = SpreadsheetDocument.Create(destination, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = workbook.AddWorkbookPart();

                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();

                workbookPart.Workbook.Sheets = new DocumentFormat.OpenXml.Spreadsheet.Sheets();

                uint sheetId = 1;

                foreach (DataTable table in ds.Tables)
                {

                    // Every table gets its own worksheet part, and the sheet entry links to it
                    // through the relationship id.
                    var sheetPart = workbook.WorkbookPart.AddNewPart<WorksheetPart>();
                    var sheetData = new SheetData();
                    sheetPart.Worksheet = new Worksheet(sheetData);

                    Sheets sheets = workbook.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                    string relationshipId = workbook.WorkbookPart.GetIdOfPart(sheetPart);

                    // The new SheetId is one more than the largest existing id. The first table
                    // keeps 1, and the second finds max 1 and gets 2.
                    if (sheets.Elements<Sheet>().Count() > 0)
                    {
                        sheetId =
                            sheets.Elements<Sheet>().Select(s => s.SheetId.Value)
                                .Max() + 1;
                    }

                    // The table name becomes the sheet name.
                    DocumentFormat.OpenXml.Spreadsheet.Sheet sheet = new DocumentFormat.OpenXml.Spreadsheet.Sheet() { Id = relationshipId, SheetId = sheetId, Name = table.TableName };
                    sheets.Append(sheet);

                    DocumentFormat.OpenXml.Spreadsheet.Row headerRow = new DocumentFormat.OpenXml.Spreadsheet.Row();

                    // The column names are collected once here so that every data row writes its
                    // cells in the same order as the header.
                    List<string> columns = new List<string>();
                    foreach (DataColumn column in table.Columns)
                    {
                        columns.Add(column.ColumnName);

                        var cell = new DocumentFormat.OpenXml.Spreadsheet.Cell();
                        cell.DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.String;
                        cell.CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(column.ColumnName);
                        headerRow.AppendChild(cell);
                    }

                    sheetData.AppendChild(headerRow);

                    foreach (DataRow dsrow in table.Rows)
                    {
                        var newRow = new DocumentFormat.OpenXml.Spreadsheet.Row();
                        foreach (String col in columns)
                        {
                            var cell = new DocumentFormat.OpenXml.Spreadsheet.Cell();
                            cell.DataType = DocumentFormat.OpenXml.Spreadsheet.CellValues.String;
                            // Every value is written as a string through ToString, so numbers and
                            // dates arrive in Excel as text.
                            cell.CellValue = new DocumentFormat.OpenXml.Spreadsheet.CellValue(dsrow[col].ToString());
                            newRow.AppendChild(cell);
                        }

                        sheetData.AppendChild(newRow);
                    }
                }
            }
        }

        private void dateTimePickerFlowStart_CloseUp(object sender, EventArgs e)
        {
            var pick = sender as DateTimePicker;

            // After the drop-down closes, the picker shows a short date whatever format it had
            // before.
            pick.Format = DateTimePickerFormat.Short;
        }

        private void btnCheckAllSbis_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < checkedListBoxSbisTypes.Items.Count; i++)
            {
                checkedListBoxSbisTypes.SetItemChecked(i, true);
            }
        }

        private void btnClearCheckSbis_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < checkedListBoxSbisTypes.Items.Count; i++)
            {
                checkedListBoxSbisTypes.SetItemChecked(i, false);
            }
        }

        /// <summary>Добавляет контакт запроса.</summary>
        private void btnSelectOrgScan_Click(object sender, EventArgs e)
        {
            // Same as the Diadoc organization picker, but it fills the scan tab's sender and
            // ScanOrgId.
            var form = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            form.Seek(LocalSettings.Instance.LastOrgIdFinder, OrgFormOpenMode.SelectOrg);
            if (form.ShowDialog() != DialogResult.OK) 
                return;
            tbSenderScan.Text = form.SelectedOrgName;
            ScanOrgId = form.SelectedOrgId;
            LocalSettings.Instance.LastOrgIdFinder = ScanOrgId;
        }

        /// <summary>Добавляет контакт запроса.</summary>
        private void btnSelectCounterScan_Click(object sender, EventArgs e)
        {
            var form = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника", false);
            form.Seek(LocalSettings.Instance.LastCouterIdFinder, OrgFormOpenMode.None);
            if (form.ShowDialog() != DialogResult.OK) return;
            tbCounterScan.Text = form.SelectedOrgName;
            // The scan counterparty goes into _scanCounterId, and the shared last-counterparty
            // setting is updated as well.
            _scanCounterId = form.SelectedOrgId;
            LocalSettings.Instance.LastCouterIdFinder = _scanCounterId;
        }

        private void btnSelectCounterSbis_Click(object sender, EventArgs e)
        {
            var form = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника", false);
            form.Seek(LocalSettings.Instance.LastCouterIdFinder, OrgFormOpenMode.None);
            if (form.ShowDialog() != DialogResult.OK) return;
            tbCounterSbis.Text = form.SelectedOrgName;
            _sbisCounterId = form.SelectedOrgId;
            LocalSettings.Instance.LastCouterIdFinder = _sbisCounterId;
        }
        
        private void tbSenderScan_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Clear_tbSenderScan();
        }

        private void tbCounterScan_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Clear_tbCounterScan();
        }

        private void buttonCheckAllScan_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < checkedListBoxScanTypes.Items.Count; i++)
            {
                checkedListBoxScanTypes.SetItemChecked(i, true);
            }
        }

        private void btnClearCheckScan_Click(object sender, EventArgs e)
        {
            for (var i = 0; i < checkedListBoxScanTypes.Items.Count; i++)
            {
                checkedListBoxScanTypes.SetItemChecked(i, false);
            }
        }

        private void tabPageScan_Click(object sender, EventArgs e)
        {

        }

        private void comboBoxType_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marking every keypress handled stops typed characters from editing the combo box
            // text. Arrow keys still move the selection because they do not raise KeyPress.
            e.Handled = true;
        }
    }
}
