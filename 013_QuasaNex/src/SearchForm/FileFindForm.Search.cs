/*
 * Restores and saves the search form's control values as per-user setting rows, and turns the
 * controls into a `Search` query that `FindFileFactory` runs. `GetMemorizedValue` turns filled-in
 * controls into rows keyed by control name. `SetMemorizedValue` reads such rows back, matching
 * controls by name. Subject text boxes are stored as ids and shown as short names.
 * `buttonFind_Click` calls `ComplectQuery` to rebuild the shared `Searching` object from the
 * controls, confirms when no criteria are set, runs the search and binds `FoundDocuments` to the
 * grid. A timer tick recomputes the per-provider markers from the same criteria check.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using RENBERIO.QuasaNex.DomainLogic;
using RalleRo;
using RalleRo.Data.Factories.FactFindFile;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Core.Classes;
using QuasaNex.UserActivity;
using QuasaNex.SearchForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using DataTable = System.Data.DataTable;


using QuasaNex.Domain.Items.FindFile;

namespace QuasaNex.SearchForm
{
    /// <summary>
    /// Форма поиска документов по параметрам
    /// </summary>
    public partial class FileFindForm : Form
    {
        #region Properity

        /// <summary>
        /// Applies stored rows to controls of matching name, picking the conversion by control
        /// type; a row that fails to parse is logged and skipped, and the rest still apply.
        /// </summary>
        private void SetMemorizedValue(List<QuasaNex.Domain.Items.Security.User.UserSettingRow> memorized)
        {
            foreach (var itm in memorized)
            {
                // `Controls.Find` throws on a null or empty key, so an empty key is replaced by
                // "abc" and normally finds nothing, leaving the row skipped.
                var prop = string.IsNullOrEmpty(itm.Keys) ? "abc" : itm.Keys;
                // Searches all nested child controls, not just direct children, and takes the
                // first control with that name.
                var ctrl = this.Controls.Find(prop, true)
                    .FirstOrDefault();
                if (ctrl == null) continue;
                try
                {
                    // For subject text boxes the stored value is an id, not text: the subject is
                    // looked up to show its short name, and the id is written by reflection into
                    // the private field named in `subjectPair`.
                    if (subjectPair.Keys.Contains(ctrl.Name))
                    {
                        var subjectRow = new SubjectFactory()
                            .GetSubjectList(new[] { int.Parse(itm.Value) }, true)
                            .FirstOrDefault();
                        if (subjectRow != null)
                        {
                            (ctrl as TextBox).Text = subjectRow.ShortName;
                            // Reflection by name means the `subjectPair` values must match the
                            // private instance field names exactly, or `GetField` returns null and
                            // the call throws into the catch below.
                            typeof(FileFindForm).GetField(subjectPair
                                .FirstOrDefault(f => f.Key == ctrl.Name)
                                .Value, BindingFlags.NonPublic | BindingFlags.Instance)
                                .SetValue(this, int.Parse(itm.Value));
                            // Some subject controls also have a public property, named in
                            // `subjectPropertyPair`, that is set to the same id.
                            if (subjectPropertyPair.Keys.Contains(ctrl.Name))
                                typeof(FileFindForm).GetProperty(subjectPropertyPair
                                    .FirstOrDefault(f => f.Key == ctrl.Name)
                                    .Value, BindingFlags.Public | BindingFlags.Instance)
                                    .SetValue(this, int.Parse(itm.Value));
                        }
                    }
                    else if (ctrl is TextBox)
                        (ctrl as TextBox).Text = itm.Value;

                    else if (ctrl is CheckBox)
                        (ctrl as CheckBox).Checked = bool.Parse(itm.Value);
                    else if (ctrl is DateTimePicker)
                        (ctrl as DateTimePicker).Value = DateTime.Parse(itm.Value);
                    else if (ctrl is CheckedListBox)
                    {
                        // Stored form is one "1" or "0" per item, comma-separated, in item order;
                        // for example "0,1,1" checks items 1 and 2.
                        var cast = ctrl as CheckedListBox;
                        var values = itm.Value.Split(',');

                        for (int i = 0; i < cast.Items.Count; i++)
                        {
                            // Items are only checked, never unchecked. If the stored list is
                            // shorter than `Items.Count`, indexing throws, which the catch logs
                            // after the earlier items were checked.
                            if (values[i] == "1")
                            {
                                cast.SetItemChecked(i, true);
                            }
                        }
                    }
                    else if (ctrl is ComboBox)
                        (ctrl as ComboBox).SelectedIndex = int.Parse(itm.Value);
                }
                catch (Exception ex)
                {
                    // A bad row is logged and the loop continues with the next row.
                    _logger.Error(ex);
                }
                // Runs after every row, so the certificate controls' enabled state keeps following
                // `checkBoxCertDateTo` as it changes during the restore.
                numericUpDownCertDateTo.Enabled = checkBoxCertDateTo.Checked;
                dateTimePickerCertBegin.Enabled = checkBoxCertDateTo.Checked;
                dateTimePickerCertEnd.Enabled = checkBoxCertDateTo.Checked;

                // Both certificate date pickers end up at today's date, whatever value a stored
                // row gave them.
                dateTimePickerCertBegin.Value = DateTime.Today;
                dateTimePickerCertEnd.Value = DateTime.Today;
            }
        }

        /// <summary>
        /// Builds one row per control worth keeping, stamped with the setting type and the current
        /// user. Returns null if anything throws, so callers must handle null as well as an empty
        /// list.
        /// </summary>
        private List<QuasaNex.Domain.Items.Security.User.UserSettingRow> GetMemorizedValue()
        {
            var result = new List<QuasaNex.Domain.Items.Security.User.UserSettingRow>();
            try
            {
                // Only non-empty text boxes are saved. Subject boxes save the id from their
                // reflected field instead of the displayed name, so `SetMemorizedValue` can look
                // the subject up again.
                foreach (var controlId in this.GetAllControls<TextBox>().Where(w => !string.IsNullOrEmpty(w.Text)))
                    if (subjectPair.Any(a => a.Key == controlId.Name))
                        result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = (typeof(FileFindForm).GetField(subjectPair.FirstOrDefault(f => f.Key == controlId.Name).Value, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this)).ToString() });
                    else
                        result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = controlId.Text });
                // Only checked boxes are stored, so an unchecked box has no row and keeps its
                // default on restore.
                foreach (var controlId in this.GetAllControls<CheckBox>().Where(w => w.Checked))
                    result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = controlId.Checked.ToString() });
                // Throughout this file a picker in `Custom` format counts as having no date
                // chosen, so only pickers with a real date are saved. `ToString` and the later
                // `DateTime.Parse` both use the current culture.
                foreach (var controlId in this.GetAllControls<DateTimePicker>().Where(w => w.Format != DateTimePickerFormat.Custom))
                    result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = controlId.Value.ToString() });
                // Lists with nothing checked are not stored. For three items with the first and
                // third checked the loop builds "1,0,1," and `Trim` drops the trailing comma,
                // giving "1,0,1".
                foreach (var controlId in this.GetAllControls<CheckedListBox>().Where(w => w.CheckedItems.Count > 0))
                {
                    var value = string.Empty;
                    for (int i = 0; i < controlId.Items.Count; i++)
                    {
                        value += controlId.GetItemChecked(i) ? "1," : "0,";
                    }
                    result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = value.Trim(',') });
                }
                // Every combo box is saved, including -1 when nothing is selected; restoring -1
                // leaves the combo with no selection.
                foreach (var controlId in this.GetAllControls<ComboBox>())
                    result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = controlId.SelectedIndex.ToString() });
                foreach (var controlId in this.GetAllControls<NumericUpDown>())
                    result.Add(new QuasaNex.Domain.Items.Security.User.UserSettingRow() { Keys = controlId.Name, Value = controlId.Value.ToString() });
                
                // Every row gets the same setting type and the current user's id, so callers need
                // not set them.
                result.ForEach(fe => { fe.SettingType = QuasaNex.Domain.Items.Security.User.SettingType.SearchControlValue; fe.UserId = SecContext.Obj.CurrentUser.UserId; });
                
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        #endregion

        #region Service

        /// <summary>
        /// Periodically refreshes the provider markers so they track the criteria the user is
        /// typing.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            UpdateProviderMarkers();
        }

        /// <summary>
        /// Each flag from `NotFillingFindCriteria` drives one provider label: true clears the
        /// label's image (index -1), false shows image 1 of its image list.
        /// </summary>
        private void UpdateProviderMarkers()
        {
            var check = NotFillingFindCriteria();
            labelDiadocDow.ImageIndex = check.diadoc ? -1 : 1;
            labelSbisDow.ImageIndex = check.sbis ? -1 : 1;
            labelScanDow.ImageIndex = check.scan ? -1 : 1;
            labelKiasDow.ImageIndex = check.kias ? -1 : 1;
        }

        

        #endregion

        #region Find

        /// <summary>
        /// Runs a search from the current controls and shows the result count both in the status
        /// bar and in a message box.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            var prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // With none of the three provider boxes checked there is nothing to search, so the
                // click does nothing.
                if (!checkBoxDiadocSelect.Checked &&
                    !checkBoxScanSelect.Checked &&
                    !checkBoxSbisSelect.Checked)
                    return;
                bindingSourceMediaGrid.DataSource = null;
                checkBoxNonText.Checked = false;
                // `Searching` must be rebuilt from the controls before the criteria check and the
                // factory call below, both of which follow it.
                ComplectQuery();
                var check = NotFillingFindCriteria();

                var criteria = "Не определены критерии поиска.\n\n" +
                               "Начать поиск документов?";

                // The confirmation is asked only when all four providers report no criteria;
                // answering No cancels the search.
                if (check.diadoc && check.sbis && check.scan && check.kias &&
                    MessageBox.Show(criteria, "Предупреждение",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.No)
                    return;
                // The current grid's column layout is saved before the results are replaced, but
                // only when there were previous results.
                if (FoundDocuments.Count > 0)
                    SaveColumnProperty();

                // The factory receives the `Searching` built just above; `FindMe` returns the list
                // that replaces `FoundDocuments`.
                var find = new RalleRo.Data.Factories.FactFindFile.FindFileFactory(Searching);
                FoundDocuments = find.FindMe();
                // A sortable binding list lets the grid sort by column header clicks.
                var table =  FoundDocuments.ToSortableBindingList();
                bindingSourceGrid.DataSource = table;
                dataGridViewDocs.DataSource = bindingSourceGrid;
                // Reapplies the saved column layout to the newly bound columns.
                SetColumnProperty();
                if (FoundDocuments.Count != 0)
                    toolStripStatusLabel1.Text = string.Format("Найдено документов: {0} ", FoundDocuments.Count);
                else
                    toolStripStatusLabel1.Text = "Документы не найдены";
                MessageBoxEx.Show(this, toolStripStatusLabel1.Text,
                    "Результат поиска",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure in building or running the query is logged and shown to the user
                // with the exception message.
                _logger.Error(ex);
                
                MessageBoxEx.Show(this, "При выполнении запроса произошла ошибка:\n\n" + ex.Message,
                    "Баланс-2: Архив ЭДО",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            Cursor.Current = prevCursor;
        }

        /// <summary>
        /// Replaces `Searching` with a fresh object on every call, so no value from an earlier
        /// search carries over. Each date range is filled only for pickers not in `Custom` format.
        /// </summary>
        private void ComplectQuery()
        {
            // Text search mode: empty text gives `None`, otherwise the checkbox picks `FreeText`
            // and unchecked means `Like`.
            Searching = new Search
            {
                MediaInnerText = textBoxText.Text.Trim(),
                MediaInnerTextType = string.IsNullOrEmpty(textBoxText.Text.Trim()) ? FileTextSearchType.None :
                    checkBoxLikeOrFullText.Checked ? FileTextSearchType.FreeText : FileTextSearchType.Like,
                DossierName = textBoxName.Text.Trim(),
                DossierNote = textBoxNote.Text.Trim(),
                MediaFileName = textBoxFile.Text.Trim(),
                DiadocName = textBoxDiadocName.Text.Trim(),
                DiadocDocNum = textBoxDiadocNum.Text.Trim(),
                LocalDocType = (QuasaNex.Domain.Items.Dossier.ScanDocumentType)comboBoxType.SelectedIndex,
                DiadocComment = textBoxCommentDiadoc.Text.Trim(),
                SbisComment = textBoxCommentSbis.Text.Trim(),
                SbisName = textBoxSbisName.Text.Trim(),
                SbisDocNum = textBoxSbisNum.Text.Trim(),
                ScanDocNum = textBoxScanNum.Text.Trim(),
                TagValue = textBoxTagValue.Text.Trim()
            };
            // `DocDate` here and `ScanDocDate` below are both taken from
            // `dateTimePickerScanStart`.
            Searching.SearchAll = FullSearching();
            if (dateTimePickerScanStart.Format != DateTimePickerFormat.Custom)
                Searching.DocDate = dateTimePickerScanStart.Value.Date;

            if (dateTimePickerLoad.Format != DateTimePickerFormat.Custom)
                Searching.LoadDate = dateTimePickerLoad.Value.Date;
            if (dateTimePickerDiadocDate.Format != DateTimePickerFormat.Custom)
                Searching.DiadocDocDate = dateTimePickerDiadocDate.Value.Date;
            if (dateTimePickerDiadocEndDate.Format != DateTimePickerFormat.Custom)
                Searching.DiadocDocEndDate = dateTimePickerDiadocEndDate.Value.Date.AddDays(1).AddSeconds(-1);

            if (dateTimePickerFlowStart.Format != DateTimePickerFormat.Custom)
                Searching.FlowFinishDate = dateTimePickerFlowStart.Value.Date;
            if (dateTimePickerFlowEnd.Format != DateTimePickerFormat.Custom)
                Searching.FlowFinishEndDate = dateTimePickerFlowEnd.Value.Date.AddDays(1).AddSeconds(-1);

            if (dateTimePickerSbisDate.Format != DateTimePickerFormat.Custom)
                Searching.SbisDocDate = dateTimePickerSbisDate.Value.Date;
            if (dateTimePickerSbisEndDate.Format != DateTimePickerFormat.Custom)
                Searching.SbisDocEndDate = dateTimePickerSbisEndDate.Value.Date.AddDays(1).AddSeconds(-1);

            if (dateTimePickerSbisFlowStart.Format != DateTimePickerFormat.Custom)
                Searching.SbisFlowFinishDate = dateTimePickerSbisFlowStart.Value.Date;
            if (dateTimePickerSbisFlowEnd.Format != DateTimePickerFormat.Custom)
                Searching.SbisFlowFinishEndDate = dateTimePickerSbisFlowEnd.Value.Date.AddDays(1).AddSeconds(-1);
            if (dateTimePickerScanStart.Format != DateTimePickerFormat.Custom)
                Searching.ScanDocDate = dateTimePickerScanStart.Value.Date;
            if (dateTimePickerScanEnd.Format != DateTimePickerFormat.Custom)
                Searching.ScanDocEndDate = dateTimePickerScanEnd.Value.Date.AddDays(1).AddSeconds(-1);
            // Organization and counteragent ids come from form fields, such as those set by the
            // subject restore in `SetMemorizedValue`, not from the text boxes.
            Searching.OrganizationId = DiadocOrgId;
            Searching.CounteragentId = _counterId;
            Searching.SbisOrganizationId = _sbisOrgId;
            Searching.SbisCounteragentId = _sbisCounterId;
            Searching.ScanOrganizationId = ScanOrgId;
            Searching.ScanCounteragentId = _scanCounterId;
            Searching.KiasDocName = textBoxKiasName.Text.Trim();
            Searching.KiasDocNum = textBoxKiasNum.Text.Trim();
            if (dateTimePickerKiasStart.Format != DateTimePickerFormat.Custom)
                Searching.KiasDocStartDate = dateTimePickerKiasStart.Value.Date;
            if (dateTimePickerKiasEnd.Format != DateTimePickerFormat.Custom)
                Searching.KiasDocEndDate = dateTimePickerKiasEnd.Value.Date.AddDays(1).AddSeconds(-1);
            if (dateTimePickerKiasSignStart.Format != DateTimePickerFormat.Custom)
                Searching.KiasDocSignStartDate = dateTimePickerKiasSignStart.Value.Date;
            if (dateTimePickerKiasSignEnd.Format != DateTimePickerFormat.Custom)
                Searching.KiasDocSignEndDate = dateTimePickerKiasSignEnd.Value.Date.AddDays(1).AddSeconds(-1);
            // Type and tag lists start empty each time and are filled from the checked items
            // below.
            Searching.DiadocTypesList = new List<string>();
            Searching.SbisTypesList = new List<string>();
            Searching.ScanTypesList = new List<int>();
            Searching.KiasTypesList = new List<int>();
            Searching.DocTagList = new List<long>();
            Searching.OrgsPermission = GetOrganisationByPermission();
            Searching.DocTypesPermission = GetGeneralDocTypeByPermission();
            // Checked indices map by position onto the parallel `DiadocDocTypes`, `SbisDocTypes`,
            // `ScanDocTypes`, `KiasDocTypes` and `DocTags` lists, so each checked list must show
            // items in the same order as its source list. A missing Diadoc key or Sbis alias
            // becomes an empty string.
            foreach (int i in checkedListBoxDiadocTypes.CheckedIndices)
                Searching.DiadocTypesList.Add(DiadocDocTypes.ElementAtOrDefault(i).Key ?? string.Empty);
            foreach (int i in checkedListBoxSbisTypes.CheckedIndices)
                Searching.SbisTypesList.Add(SbisDocTypes.ElementAtOrDefault(i).Alias ?? string.Empty);
            foreach (int i in checkedListBoxScanTypes.CheckedIndices)
                Searching.ScanTypesList.Add(ScanDocTypes.ElementAtOrDefault(i).Id);
            foreach (int i in checkedListBoxKiasTypes.CheckedIndices)
                Searching.KiasTypesList.Add(KiasDocTypes.ElementAtOrDefault(i).Id);
            foreach (int i in checkedListBoxTag.CheckedIndices)
                Searching.DocTagList.Add(DocTags.ElementAtOrDefault(i).Id);
            // With all three providers checked a single `All` kind is sent instead of the three
            // separate kinds.
            if (checkBoxDiadocSelect.Checked && checkBoxScanSelect.Checked && checkBoxSbisSelect.Checked)
                Searching.KindDocFlow.Add(DocFlowKind.All);
            else
            {
                if (checkBoxDiadocSelect.Checked) Searching.KindDocFlow.Add(DocFlowKind.Diadoc);
                if (checkBoxScanSelect.Checked) Searching.KindDocFlow.Add(DocFlowKind.Dossier);
                if (checkBoxSbisSelect.Checked) Searching.KindDocFlow.Add(DocFlowKind.Sbis);
            }
            // Each checked direction item i contributes the flag 2^i, OR-ed together; for example,
            // items 0 and 2 checked give 1 | 4 = 5. Item order must match the `DocDirection` bit
            // order.
            for (int i = 0; i < checkedListBoxScanDirection.Items.Count; i++)
            {
                if (!checkedListBoxScanDirection.GetItemChecked(i)) continue;
                var dir = (DocDirection)(int)Math.Pow(2, i);
                Searching.ScanDocDirection |= dir;
            }
            for (int i = 0; i < checkedListBoxDiadocDirection.Items.Count; i++)
            {
                if (!checkedListBoxDiadocDirection.GetItemChecked(i)) continue;
                var dir = (DocDirection)(int)Math.Pow(2, i);
                Searching.DiadocDocDirection |= dir;
            }
            for (int i = 0; i < checkedListBoxSbisDirection.Items.Count; i++)
            {
                if (!checkedListBoxSbisDirection.GetItemChecked(i)) continue;
                var dir = (DocDirection)(int)Math.Pow(2, i);
                Searching.SbisDocDirection |= dir;
            }
            // With no department selected, -1 is sent instead of an id from `GeneralDepartList`.
            Searching.GeneralDepId = comboBoxDepartGeneral.SelectedIndex == -1 ? -1 : GeneralDepartList.ElementAtOrDefault(comboBoxDepartGeneral.SelectedIndex).Id;
            Searching.DiadocDepId = comboBoxDepartDiadoc.SelectedIndex == -1 ? "00000000-0000-0000-0000-000000000000" : DiadocDepartList.ElementAtOrDefault(comboBoxDepartDiadoc.SelectedIndex).DepartmentId;
            // An unselected status becomes an empty string; otherwise the selected item's text is
            // sent as is.
            Searching.DiadocStatusRus = comboBoxDiadocStatus.SelectedIndex == -1 ? string.Empty : (string)comboBoxDiadocStatus.SelectedItem;
            Searching.SbisStatus = comboBoxSbisStatus.SelectedIndex == -1 ? string.Empty : (string)comboBoxSbisStatus.SelectedItem;
            Searching.IsFlowEnded = checkBoxFlowEnded.Checked;
            // -1 marks the certificate-closing filter as off; otherwise the numeric value gives
            // the day count.
            Searching.DaysBeforeCertificateClosing = checkBoxCertDateTo.Checked ? (int)numericUpDownCertDateTo.Value : -1;
            if (checkBoxCertDateTo.Checked) {
                Searching.NeedCertDateFilter = true; Searching.NeedStrongCertDateFilter = checkBoxStrongCertDate.Checked;
                // Unlike the other ranges, certificate dates keep their time of day, and a
                // `Custom`-format picker gives `default(DateTime)` instead of leaving the field
                // unset.
                Searching.CertificateDateBegin = dateTimePickerCertBegin.Format != DateTimePickerFormat.Custom ? dateTimePickerCertBegin.Value : default(DateTime); Searching.CertificateDateEnd = dateTimePickerCertEnd.Format != DateTimePickerFormat.Custom ? dateTimePickerCertEnd.Value : default(DateTime);
            }
            // The serial is sent untrimmed and even when empty.
            Searching.CertificateSerial = textBoxCertSerial.Text;
            Searching.DiadocFunction = FunctionSet;
            // The second certificate range follows the same rules: it is applied only when its
            // checkbox is checked, and `Custom` pickers give `default(DateTime)`.
            if (checkBoxRichCertDateTo.Checked) {
                Searching.NeedRichCertDateFilter = true;  
                Searching.RichCertDateBegin = dateTimePickerRichCertBegin.Format != DateTimePickerFormat.Custom ? dateTimePickerRichCertBegin.Value : default(DateTime); Searching.RichCertDateEnd = dateTimePickerRichCertEnd.Format != DateTimePickerFormat.Custom ? dateTimePickerRichCertEnd.Value : default(DateTime);
            }
        }

        #endregion
    }
}
