/*
 * Decides which document sources a search should query, based on which criteria the user has
 * entered, and handles the result grid, date-picker, download and closing events of the search
 * form. NotFillingFindCriteria reads the controls into "nothing entered" flags for each source,
 * and FullSearching combines those flags with the source check boxes. Results are FindFileRow
 * items bound through bindingSourceGrid. The current row's MediaList feeds bindingSourceMediaGrid,
 * and clearing the grid also clears the media list. Double-clicking a row opens a modal form for
 * that row's kind, then re-reads the archive flag so that CellFormatting can restyle the row.
 * Closing the form stops the timer and saves the column layout and the remembered search values.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Remoting;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using RalleRo.Data.Factories;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactUser;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Fns;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.DossierForms;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.FnsForms;
using QuasaNex.Forms.Sbis;
using QuasaNex.Upload;

using System.IO.Compression;

namespace QuasaNex.SearchForm
{
    public partial class FileFindForm : Form
    {
        /// <summary>
        /// Returns, for each source, whether it takes part in the search. Scan, Diadoc and Sbis
        /// need their check box ticked and at least one of their own criteria filled. Kias needs
        /// only a filled Kias criterion. For example, with only textBoxFile filled and the scan and
        /// Diadoc boxes ticked, the result is scan and diadoc true, sbis false, kias false.
        /// </summary>
        private (bool scan, bool diadoc, bool fns, bool sbis, bool kias) FullSearching()
        {
            // Each flag in nn is true when nothing was entered for that source, so a source is
            // active only where its flag is false.
            var nn = NotFillingFindCriteria();
            var active = (scan: false, diadoc: false, fns: false, sbis: false, kias: false);

            if (checkBoxScanSelect.Checked && !nn.scan)
                active.scan = true;

            if (checkBoxDiadocSelect.Checked && !nn.diadoc)
                active.diadoc = true;

            if (checkBoxSbisSelect.Checked && !nn.sbis)
                active.sbis = true;

            // Kias has no check box here, so any entry in its own fields turns it on. Text, file
            // and load-date entries alone never do, because they are not part of the kias flag.
            if (!nn.kias)
                active.kias = true;
                

            return active;
        }

        /// <summary>
        /// Computes "no criterion entered" flags for the whole form (all) and for each source. A
        /// text box counts as empty when it is empty or whitespace-only, because of Trim. A date
        /// picker counts as unset while its Format is Custom. A combo counts as unset at
        /// SelectedIndex -1, and an id counts as unset at 0. A flag becomes false as soon as any
        /// one of its conditions fails.
        /// </summary>
        private (bool all, bool scan, bool diadoc, bool fns, bool sbis, bool kias) NotFillingFindCriteria()
        {
            // Every flag starts false and is overwritten below, so the initial values never reach
            // the caller.
            var notfill = (all: false, scan: false, diadoc: false, fns: false, sbis: false, kias: false);

            // all is true only when every criterion on the form is untouched, across the shared,
            // scan, Diadoc, Sbis, certificate, FunctionSet and Kias groups. Callers can use it to
            // detect a completely empty search.
            notfill.all = string.IsNullOrEmpty(textBoxText.Text.Trim())
                          && string.IsNullOrEmpty(textBoxName.Text.Trim())
                          && string.IsNullOrEmpty(textBoxNote.Text.Trim())
                          && string.IsNullOrEmpty(textBoxFile.Text.Trim())
                          && string.IsNullOrEmpty(textBoxDiadocName.Text.Trim())
                          && dateTimePickerLoad.Format == DateTimePickerFormat.Custom
                          && dateTimePickerScanStart.Format == DateTimePickerFormat.Custom
                          && DiadocOrgId == 0
                          && _counterId == 0
                          && checkedListBoxDiadocTypes.CheckedItems.Count == 0
                          && checkedListBoxTag.CheckedItems.Count == 0
                          && checkedListBoxDiadocDirection.CheckedItems.Count == 0
                          && comboBoxDiadocStatus.SelectedIndex == -1
                          && comboBoxSbisStatus.SelectedIndex == -1
                          && ScanOrgId == 0
                          && _scanCounterId == 0
                          && checkedListBoxScanTypes.CheckedItems.Count == 0
                          && checkedListBoxScanDirection.CheckedItems.Count == 0
                          && dateTimePickerScanEnd.Format == DateTimePickerFormat.Custom
                          && string.IsNullOrEmpty(textBoxScanNum.Text.Trim())
                          && string.IsNullOrEmpty(textBoxDiadocNum.Text.Trim())
                          && dateTimePickerDiadocDate.Format == DateTimePickerFormat.Custom
                          && dateTimePickerDiadocEndDate.Format == DateTimePickerFormat.Custom
                          && dateTimePickerFlowStart.Format == DateTimePickerFormat.Custom
                          && dateTimePickerFlowEnd.Format == DateTimePickerFormat.Custom
                          && comboBoxType.SelectedIndex == -1
                          && string.IsNullOrEmpty(textBoxSbisNum.Text.Trim())
                          && string.IsNullOrEmpty(textBoxSbisName.Text.Trim())
                          && dateTimePickerSbisDate.Format == DateTimePickerFormat.Custom
                          && dateTimePickerSbisEndDate.Format == DateTimePickerFormat.Custom
                          && dateTimePickerSbisFlowStart.Format == DateTimePickerFormat.Custom
                          && dateTimePickerSbisFlowEnd.Format == DateTimePickerFormat.Custom
                          && _sbisOrgId == 0
                          && _sbisCounterId == 0
                          && checkedListBoxSbisTypes.CheckedItems.Count == 0
                          && checkedListBoxSbisDirection.CheckedItems.Count == 0
                          && string.IsNullOrEmpty(textBoxCommentDiadoc.Text.Trim())
                          && string.IsNullOrEmpty(textBoxCommentSbis.Text.Trim())
                          && checkBoxCertDateTo.Checked == false
                          && checkBoxRichCertDateTo.Checked == false
                          && string.IsNullOrEmpty(textBoxCertSerial.Text.Trim())
                          && FunctionSet.Length == 0
                          && checkedListBoxKiasTypes.CheckedItems.Count == 0
                          && string.IsNullOrEmpty(textBoxKiasName.Text.Trim())
                          && string.IsNullOrEmpty(textBoxKiasNum.Text.Trim())
                          && dateTimePickerKiasStart.Format == DateTimePickerFormat.Custom
                          && dateTimePickerKiasEnd.Format == DateTimePickerFormat.Custom
                          && dateTimePickerKiasSignStart.Format == DateTimePickerFormat.Custom
                          && dateTimePickerKiasSignEnd.Format == DateTimePickerFormat.Custom
                          ;

            // The scan group also depends on the shared text, file, load-date and tag fields and
            // on the certificate fields. A value typed into textBoxFile therefore marks scan,
            // Diadoc and Sbis as filled at the same time.
            notfill.scan = string.IsNullOrEmpty(textBoxText.Text.Trim())
                           && string.IsNullOrEmpty(textBoxFile.Text.Trim())
                           && dateTimePickerLoad.Format == DateTimePickerFormat.Custom
                           && string.IsNullOrEmpty(textBoxName.Text.Trim())
                           && string.IsNullOrEmpty(textBoxNote.Text.Trim())
                           && dateTimePickerScanStart.Format == DateTimePickerFormat.Custom
                           && dateTimePickerScanEnd.Format == DateTimePickerFormat.Custom
                           && string.IsNullOrEmpty(textBoxScanNum.Text.Trim())
                           && comboBoxType.SelectedIndex == -1
                           && ScanOrgId == 0
                           && _scanCounterId == 0
                           && checkedListBoxScanTypes.CheckedItems.Count == 0
                           && checkedListBoxTag.CheckedItems.Count == 0
                           && checkedListBoxScanDirection.CheckedItems.Count == 0
                           && checkBoxCertDateTo.Checked == false
                           && checkBoxRichCertDateTo.Checked == false
                           && string.IsNullOrEmpty(textBoxCertSerial.Text.Trim())
                           ;

            notfill.diadoc = string.IsNullOrEmpty(textBoxFile.Text.Trim())
                             && string.IsNullOrEmpty(textBoxText.Text.Trim())
                             && dateTimePickerLoad.Format == DateTimePickerFormat.Custom
                             && string.IsNullOrEmpty(textBoxDiadocName.Text.Trim())
                             && DiadocOrgId == 0
                             && _counterId == 0
                             && checkedListBoxDiadocTypes.CheckedItems.Count == 0
                             && checkedListBoxTag.CheckedItems.Count == 0
                             && checkedListBoxDiadocDirection.CheckedItems.Count == 0
                             && string.IsNullOrEmpty(textBoxDiadocNum.Text.Trim())
                             && dateTimePickerDiadocDate.Format == DateTimePickerFormat.Custom
                             && dateTimePickerDiadocEndDate.Format == DateTimePickerFormat.Custom
                             && dateTimePickerFlowStart.Format == DateTimePickerFormat.Custom
                             && dateTimePickerFlowEnd.Format == DateTimePickerFormat.Custom
                             && string.IsNullOrEmpty(textBoxCommentDiadoc.Text.Trim())
                             && comboBoxDiadocStatus.SelectedIndex == -1
                             && checkBoxCertDateTo.Checked == false
                             && checkBoxRichCertDateTo.Checked == false
                             && string.IsNullOrEmpty(textBoxCertSerial.Text.Trim())
                             && FunctionSet.Length == 0
                             ;

            // The FNS group consists only of the three shared fields, so any file, text or
            // load-date entry counts as an FNS criterion.
            notfill.fns = string.IsNullOrEmpty(textBoxFile.Text.Trim())
                          && string.IsNullOrEmpty(textBoxText.Text.Trim())
                          && dateTimePickerLoad.Format == DateTimePickerFormat.Custom;

            notfill.sbis = string.IsNullOrEmpty(textBoxFile.Text.Trim())
                           && string.IsNullOrEmpty(textBoxText.Text.Trim())
                           && dateTimePickerLoad.Format == DateTimePickerFormat.Custom
                           && string.IsNullOrEmpty(textBoxSbisNum.Text.Trim())
                           && string.IsNullOrEmpty(textBoxSbisName.Text.Trim())
                           && dateTimePickerSbisDate.Format == DateTimePickerFormat.Custom
                           && dateTimePickerSbisEndDate.Format == DateTimePickerFormat.Custom
                           && dateTimePickerSbisFlowStart.Format == DateTimePickerFormat.Custom
                           && dateTimePickerSbisFlowEnd.Format == DateTimePickerFormat.Custom
                           && _sbisOrgId == 0
                           && _sbisCounterId == 0
                           && checkedListBoxSbisTypes.CheckedItems.Count == 0
                           && checkedListBoxTag.CheckedItems.Count == 0
                           && checkedListBoxSbisDirection.CheckedItems.Count == 0
                           && comboBoxSbisStatus.SelectedIndex == -1
                           && string.IsNullOrEmpty(textBoxCommentSbis.Text.Trim())
                           && checkBoxCertDateTo.Checked == false
                           && checkBoxRichCertDateTo.Checked == false
                           && string.IsNullOrEmpty(textBoxCertSerial.Text.Trim());

            // The Kias group uses only Kias controls and none of the shared fields. Shared entries
            // therefore never mark Kias as filled.
            notfill.kias = checkedListBoxKiasTypes.CheckedItems.Count == 0
                           && string.IsNullOrEmpty(textBoxKiasName.Text.Trim())
                           && string.IsNullOrEmpty(textBoxKiasNum.Text.Trim()) 
                           && dateTimePickerKiasStart.Format == DateTimePickerFormat.Custom
                           && dateTimePickerKiasEnd.Format == DateTimePickerFormat.Custom
                           && dateTimePickerKiasSignStart.Format == DateTimePickerFormat.Custom
                           && dateTimePickerKiasSignEnd.Format == DateTimePickerFormat.Custom
            ;

            return notfill;
        }

        /// <summary>
        /// Rebuilds the option tabs to match the selected radio button. When none of the three
        /// buttons is checked, the tab control is left with no pages.
        /// </summary>
        private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Parent to null removes each page from the TabControl, so pages from the
            // previous choice do not stay visible.
            foreach (TabPage tp in tabControlFlowsOption.TabPages) tp.Parent = null;
            if (radioButtonAll.Checked)
            {
                // The order of re-attachment sets the tab order, with Diadoc placed before Scan.
                tabPageDiadoc.Parent = tabControlFlowsOption;
                tabPageScan.Parent = tabControlFlowsOption;
            }
            else if (radioButtonDiadoc.Checked)
                tabPageDiadoc.Parent = tabControlFlowsOption;
            else if (radioButtonDossier.Checked)
                tabPageScan.Parent = tabControlFlowsOption;
        }

        /// <summary>
        /// When a date is picked in one picker of a pair, copies that date into its partner if the
        /// partner is still unset. Picking a start date of 01.03 with an unset end date makes the
        /// end date show 01.03 too.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            var dtp = (DateTimePicker) sender;
            
            // A Custom format marks the picker as having no date, so nothing is copied while it is
            // still unset.
            if (dtp.Format != DateTimePickerFormat.Custom)
            {
                // dtpNamePaires maps a picker name to its partner's name. When no entry matches,
                // Value is null, no control matches the null name, and the method returns below.
                var nameDtp = dtpNamePaires.FirstOrDefault(f => f.Key == dtp.Name).Value;
                var dtp2 = this.GetAllControls<DateTimePicker>().FirstOrDefault(w=>w.Name == nameDtp);
                if (dtp2 == null)
                    return;

                // An already chosen partner date is never overwritten. Format is switched before
                // Value is set, so a re-entry of this handler for the partner finds both pickers
                // non-Custom and copies nothing back.
                if (dtp2.Format == DateTimePickerFormat.Custom)
                {
                    dtp2.Format = DateTimePickerFormat.Short;
                    dtp2.Value = dtp.Value;
                }
            }
        }

        /// <summary>
        /// Opens the double-clicked result in the viewer for its source, after checking the user's
        /// See permission on its document flow. It then re-reads the archive state, which the
        /// viewer may have changed.
        /// </summary>
        private void dataGridViewFiles_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A RowIndex of -1 is the header row, which has no FindFileRow behind it.
            if (e.RowIndex >= 0)
            {
                var dataGridViewFiles = sender as DataGridView;
                // The row is looked up in the bound list by the grid's row index, which assumes
                // the grid rows follow the list order.
                var fileFind = ((BindingList<FindFileRow>) bindingSourceGrid.DataSource)[e.RowIndex];
                // Without See permission, the method shows a warning and returns before any viewer
                // is opened or any data is re-read.
                if (!SecContext.Obj.IsGrantForDoc(DocPermissions.See, fileFind.DocFlowId))
                {
                    MessageBox.Show($"Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.",
                                        "Баланс-2: Архив ЭДО. Проверка полномочий",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Each kind resolves its own flow record from the DocFlowId and opens a modal
                // form. Scan rows also focus the clicked media item. A kind not listed here opens
                // nothing, but the archive flag is still refreshed.
                if (fileFind.Kind == FlowType.ScanFlow)
                {
                    var disk = new DossierDocForm(fileFind.DocFlowId);
                    disk.FocusRow(fileFind.MediaId);
                    disk.ShowDialog();
                }
                else if (fileFind.Kind == FlowType.Diadoc)
                {
                    var diadocFlow = new DiadocFlowFactory().GetDiadocFlowList(fileFind.DocFlowId).FirstOrDefault();
                    new DiadocDocForm(diadocFlow.FlowId).ShowDialog();
                }
                else if (fileFind.Kind == FlowType.Sbis)
                {
                    var sbisFlow = new SbisFlowFactory().GetSbisFlowList(fileFind.DocFlowId).FirstOrDefault();
                    new SbisDocForm(sbisFlow.FlowId).ShowDialog();
                }
                else if (fileFind.Kind == FlowType.KonturExternFlow)
                {
                    var fnsDoc = new KonturExternFlowFactory().FetchFnsList(fileFind.DocFlowId).FirstOrDefault();
                    new FnsFiles(fnsDoc).ShowDialog();
                }
                else if (fileFind.Kind == FlowType.Kias)
                {
                    var kiasFlow = new FactoryKiasDocuments().GetKiasFlow(fileFind.DocFlowId);
                    new KiasDocForm(kiasFlow.FlowId).ShowDialog();
                }

                // Runs after the modal form has closed, so IsArchive reflects any archive change
                // made inside it.
                var docFlow = new DocFlowFactory().GetDocFlow(fileFind.DocFlowId);
                fileFind.IsArchive = docFlow.IsArchive;

                // Refresh re-runs CellFormatting, so the archive styling follows the updated
                // IsArchive value.
                dataGridViewFiles.Refresh();
            }
        }

        private void dateTimePicker_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// The Delete key resets a combo to SelectedIndex -1, which NotFillingFindCriteria treats
        /// as "not filled".
        /// </summary>
        private void comboBoxSender_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                var comboBoxSender = sender as ComboBox;
                if (comboBoxSender != null) comboBoxSender.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Clears both result grids and the status text.
        /// </summary>
        private void buttonClearGrid_Click(object sender, EventArgs e)
        {
            bindingSourceMediaGrid.DataSource = null;
            // Nulling the grid source raises bindingSourceGrid_DataSourceChanged, which also
            // disables buttonReturnValue.
            bindingSourceGrid.DataSource = null;
            toolStripStatusLabel1.Text = string.Empty;                  
        }

        /// <summary>
        /// The timer is stopped and disposed before the settings are saved, so it cannot fire while
        /// the form is being torn down.
        /// </summary>
        private void FileFindForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _timer.Stop();
            _timer.Dispose();

            SaveColumnProperty();

            var setting = GetMemorizedValue();

            // A null setting leaves the previously stored search values untouched.
            if (setting != null)
            {
                var userSettingFactory = new UserSettingFactory();
                // The stored SearchControlValue entries are removed before the new one is written,
                // so the user keeps a single remembered set.
                userSettingFactory.RemoveUserSetting(SecContext.Obj.CurrentUser.UserId, new[] { SettingType.SearchControlValue, }, null);
                userSettingFactory.SetUserSetting(setting);
            }
        }

        /// <summary>
        /// Styles result cells by row state. Column 0 is colored by source kind, column 12 turns
        /// gold for rows with rich data, and archived rows are shown in dark blue italics in every
        /// column.
        /// </summary>
        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dataGridViewFiles = sender as DataGridView;
            if (dataGridViewFiles == null) return;

            if (dataGridViewFiles.DataSource != null)
            {
                // Rows are read through the grid's BindingSource by e.RowIndex, the same list the
                // other handlers index.
                var fileFind = (FindFileRow)((BindingSource)dataGridViewFiles.DataSource)[e.RowIndex];

                // A kind with no branch here keeps the default background in column 0.
                if (e.ColumnIndex == 0)
                {
                    if (fileFind.Kind == FlowType.ScanFlow)
                        e.CellStyle.BackColor = Constants.DiscDocBackColor;
                    else if (fileFind.Kind == FlowType.Diadoc)
                        e.CellStyle.BackColor = Constants.DiadocBackColor;
                    else if (fileFind.Kind == FlowType.KonturExternFlow)
                        e.CellStyle.BackColor = Color.LightYellow;
                    else if (fileFind.Kind == FlowType.Sbis)
                        e.CellStyle.BackColor = Constants.SbisBackColor;
                    else if (fileFind.Kind == FlowType.Kias)
                        e.CellStyle.BackColor = Constants.KiasBackColor;
                }

                if (fileFind.HasRichedData && e.ColumnIndex == 12)
                {
                    e.CellStyle.BackColor = Color.Gold;
                }

                // The archive styling adds Italic to the existing font style rather than replacing
                // it, so a bold cell becomes bold italic.
                if (fileFind.IsArchive)
                {
                    if (fileFind.IsArchive == true)
                    {
                        e.CellStyle.ForeColor = Color.DarkBlue;
                        e.CellStyle.Font = new Font(e.CellStyle.Font, e.CellStyle.Font.Style | FontStyle.Italic);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the media items of the current result row in the lower grid.
        /// </summary>
        private void dataGridViewFiles_SelectionChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty or unbound, and in that case the media grid
            // keeps its previous source.
            var docFlow = (FindFileRow)bindingSourceGrid.Current;
            if (docFlow == null) return;
            bindingSourceMediaGrid.DataSource = docFlow.MediaList;
        }

        /// <summary>
        /// Keeps the media grid and buttonReturnValue in step with the result list whenever its
        /// source is replaced.
        /// </summary>
        private void bindingSourceGrid_DataSourceChanged(object sender, EventArgs e)
        {
            // With no result source there is no current row, so the media list is cleared with it.
            if ((sender as BindingSource)?.DataSource == null)
            {
                bindingSourceMediaGrid.DataSource = null;
            }
            // The button is enabled only when there are rows. A null Count makes the lifted
            // comparison false, which disables it.
            buttonReturnValue.Enabled = sender != null && (sender as BindingSource)?.Count > 0;
        }

        /// <summary>
        /// Exports the selected result documents to a folder the user picks, using the options
        /// chosen in UploadOptionForm, and then offers to open the folder in Explorer.
        /// </summary>
        private void DownloadDocs_Click(object sender, EventArgs e)
        {
            var uploadOption = new UploadOptionForm();
            if (uploadOption.ShowDialog() != DialogResult.OK)
                return;

            // Starts from the last used download folder. Cancelling here or in the options dialog
            // returns before anything is saved.
            var saveFilesFolderDialog = new FolderBrowserDialog
                                        {
                                            SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                                            Description = "Выбрать папку для выгрузки документов"
                                        };

            if (saveFilesFolderDialog.ShowDialog() != DialogResult.OK)
                return;

            // Path.Combine with a single argument returns the same path, so fileNameFolder equals
            // the selected folder.
            var fileNameFolder = Path.Combine(saveFilesFolderDialog.SelectedPath);

            // One UploadFiles instance serves every selected row. Its CreatedFolder is read after
            // the loop.
            var uploadFiles = new UploadFiles(fileNameFolder, 0, uploadOption.CheckBoxFullData, uploadOption.CheckBoxZip);

            // The wait form is disposed as soon as the loop ends, before the completion question
            // is shown.
            using (var formOption = new WaitFormSrv())
            {
                formOption.Show(this, "Идет выгрузка файлов ...", "Пожалуйста, подождите");
                // Only rows selected in dataGridViewDocs are exported. Each one is mapped to its
                // FindFileRow by row index.
                foreach (DataGridViewRow row in dataGridViewDocs.SelectedRows)
                {
                    var fileFindRow = (FindFileRow) bindingSourceGrid[row.Index];
                    var docFlowName = fileFindRow.DocumentName;
                    uploadFiles.UploadDocument(fileFindRow.DocFlowId, docFlowName, null, fileFindRow.HasRichedData);
                }
            }

            if (MessageBoxEx.Show(this, "Выгрузка завершена. Перейти к папке с выгруженными файлами?", "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // With exactly one row selected, the document's own subfolder is opened. With
                // several rows, or none, the chosen parent folder is opened.
                var path = dataGridViewDocs.SelectedRows.Count == 1
                             ? Path.Combine(fileNameFolder, uploadFiles.CreatedFolder)
                             : saveFilesFolderDialog.SelectedPath;
                Process.Start("explorer.exe", "/expand, \"" + path + "\"");
            }

            // The folder is remembered only after a completed export, so it becomes the starting
            // path for the next download.
            LocalSettings.SetValue("DownloadFilesPath", saveFilesFolderDialog.SelectedPath);
        }
    }
}
