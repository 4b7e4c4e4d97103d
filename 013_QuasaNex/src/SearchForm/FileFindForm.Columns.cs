/*
 * Drives the search form's filter controls, result-grid column layout and saved search parameters.
 * Department combos are refilled from factories for the chosen organisation. DropParams blanks
 * filters either form-wide or only for one tab page's direct children. Subject ids are zeroed
 * through reflection using the subjectPair field names. Column visibility comes from a
 * ';'-separated local string, and widths are saved as a JSON user setting. Search parameters move
 * between GetMemorizedValue/SetMemorizedValue rows and JSON files or the user setting store, and
 * chosen rows go back through ItemsHasBeenReturned as DocFlowIds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactUser;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.User.Enums;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Forms.Other;
using static QuasaNex.Forms.UserControls.DocumentBand;
using GeneralDepartmentFactory = RalleRo.Data.Factories.Department.GeneralDepartmentFactory;

namespace QuasaNex.SearchForm
{
    public partial class FileFindForm : Form
    {
        #region обработка элементов формы

        /// <summary>
        /// Заполнение ComboBox по departments переданной организации
        /// </summary>
        /// <param name="scanOrgId"></param>
        private void comboBoxDepartHandle(int scanOrgId)
        {
            // A positive id enables the combo, but any non-zero id, a negative one included, still
            // reloads the list, so a negative id gives a filled but disabled combo.
            comboBoxDepartGeneral.Enabled = scanOrgId > 0;

            if (scanOrgId != 0)
            {
                // The combo items are the names in the same order as GeneralDepartList, so an
                // item's index in the combo equals its index in the list.
                GeneralDepartList = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { scanOrgId });
                // Clearing before AddRange keeps names from a previous organisation from staying
                // in the list.
                comboBoxDepartGeneral.Items.Clear();
                comboBoxDepartGeneral.Items.AddRange(GeneralDepartList.Select(s => s.Name).ToArray());
            }
            else
            {
                comboBoxDepartGeneral.Items.Clear();
            }
        }

        private void comboBoxDepartDiadocHandle(int diadocOrgId)
        {
            comboBoxDepartDiadoc.Enabled = diadocOrgId > 0;

            if (diadocOrgId != 0)
            {
                // The list is sorted before it is stored, so the field and the combo items share
                // one order and a selected index maps straight back to a department.
                DiadocDepartList = new DiadocDepartmentFactory().GetDepartments(new[] { diadocOrgId }).OrderBy(o => o.Name).ToList();
                comboBoxDepartDiadoc.Items.Clear();
                comboBoxDepartDiadoc.Items.AddRange(DiadocDepartList.Select(s => s.Name).ToArray());
            }
            else
            {
                comboBoxDepartDiadoc.Items.Clear();
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the comboBoxDepart_KeyDown output elements.
        /// Превращает селектор в неактивный, по нажатию клавиши Delete
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void comboBoxDepart_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete sets SelectedIndex to -1, which leaves the combo with no selection; any
            // sender that is not a ComboBox is ignored.
            if (e.KeyCode == Keys.Delete)
            {
                ComboBox combo = sender as ComboBox;
                if (combo != null)
                    combo.SelectedIndex = -1;
            }
        }

        private void buttonColumn_Click(object sender, EventArgs e)
        {
            // The dialog gets the live column collection; on OK, visibility is re-read from
            // LocalSettings rather than from the dialog itself.
            ColumnTuning form = new ColumnTuning(dataGridViewDocs.Columns, WhichGrid.FindFiles);
            if (form.ShowDialog() == DialogResult.OK)
            {
                ReorganizeColumns();
            }
        }

        private void ReorganizeColumns()
        {
            // Each entry is a per-column flag by position, where "1" means visible. For "x;1;0;1",
            // column 1 is shown, 2 hidden and 3 shown. RemoveEmptyEntries drops empty slots and
            // shifts later flags, so "x;;0" hides column 1.
            string[] columnStates = LocalSettings.Instance.FindFileViewColumns.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries); //  Columns separated by ';'
            for (int idx = 0; idx < columnStates.Length; idx++)
            {
                // Entry 0 is skipped, so the first column's visibility is never taken from this
                // string.
                if (idx == 0) continue;

                // A string with more entries than the grid has columns throws for each extra
                // index; these are swallowed one by one.
                try
                {
                    dataGridViewDocs.Columns[idx].Visible = columnStates[idx] == @"1";
                }
                catch
                {
                    // ignored
                }
            }
            // This runs after the loop, so the archive flag overrides whatever the string set for
            // this column.
            ColumnIsArchive.Visible = LocalSettings.Instance.ViewArchiveDoc;
        }

        private void buttonDropParam_Click(object sender, EventArgs e)
        {
            DropParams();
        }

        private void DropParams()
        {
            try
            {
                // The form-wide reset covers every control of each kind that GetAllControls
                // returns, whatever its container.
                this.GetAllControls<TextBox>().ForEach(fe => fe.Text = string.Empty);
                this.GetAllControls<CheckBox>().ForEach(fe =>
                {
                    // checkBoxLikeOrFullText keeps its state. The Diadoc and Scan select boxes end
                    // up checked and every other checkbox, Sbis select included, is cleared. Here
                    // the boxes are matched by Name; the overload matches them by reference.
                    if (fe.Name != @"checkBoxLikeOrFullText")
                        fe.Checked = (fe.Name == @"checkBoxDiadocSelect" || fe.Name == @"checkBoxScanSelect");
                });
                this.GetAllControls<DateTimePicker>().ForEach(fe =>
                {
                    // A custom format of a single space shows a blank picker. The CheckedChanged
                    // handlers below test Format == Custom to detect this blank state before
                    // putting a date in.
                    fe.Format = DateTimePickerFormat.Custom;
                    fe.CustomFormat = @" ";
                });
                this.GetAllControls<CheckedListBox>().ForEach(fe =>
                {
                    for (int chItem = 0; chItem < fe.Items.Count; chItem++)
                        fe.SetItemChecked(chItem, false);
                });
                // Скидываем субъекты
                Type type = GetType();
                // subjectPair values are names of private instance fields, and each is set to
                // boxed int 0. A name with no such field makes GetField return null, and the
                // resulting exception ends the whole reset at the catch below.
                foreach (string subject in subjectPair.Values)
                    type.GetField(subject, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, 0);
                // Скидываем организацию-отправителя
                this.GetAllControls<ComboBox>().ForEach(fe => fe.SelectedIndex = -1);
                // Скидываем функции
                FunctionSet = new string[] { };
            }
            catch (Exception e)
            {
                // Steps done before an exception stay applied; the remaining ones, such as combo
                // and FunctionSet resets, are skipped.
                _logger.Error(e);
            }
        }

        /// <summary>
        /// Only controls whose direct Parent is the given container are reset, so controls nested
        /// in a panel or group box inside it keep their values. FunctionSet is not cleared here.
        /// </summary>
        private void DropParams(Control control)
        {
            try
            {
                this.GetAllControls<TextBox>().Where(w => w.Parent == control).ToList().ForEach(fe => fe.Text = string.Empty);
                this.GetAllControls<CheckBox>().Where(w => w.Parent == control).ToList().ForEach(fe =>
                {
                    // Reference comparison with the designer fields gives the same keep, check or
                    // clear rule as the form-wide reset.
                    if (fe != checkBoxLikeOrFullText)
                        fe.Checked = (fe == checkBoxDiadocSelect || fe == checkBoxScanSelect);
                });
                this.GetAllControls<DateTimePicker>().Where(w => w.Parent == control).ToList().ForEach(fe =>
                {
                    fe.Format = DateTimePickerFormat.Custom;
                    fe.CustomFormat = @" ";
                });
                this.GetAllControls<CheckedListBox>().Where(w => w.Parent == control).ToList().ForEach(fe =>
                {
                    for (int chItem = 0; chItem < fe.Items.Count; chItem++)
                        fe.SetItemChecked(chItem, false);
                });
                // Скидываем субъекты
                Type type = GetType();
                // ContainsKey looks up direct children by Name. A subject field is zeroed only if
                // its control (the pair's key) sits directly in this container.
                foreach (KeyValuePair<string, string> subject in subjectPair)
                {
                    if (control.Controls.ContainsKey(subject.Key))
                        type.GetField(subject.Value, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, 0);
                }
                // Скидываем организацию-отправителя
                this.GetAllControls<ComboBox>().Where(w => w.Parent == control).ToList().ForEach(fe => fe.SelectedIndex = -1);
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        /// <summary>
        /// The handler has no body.
        /// </summary>
        private void checkBoxSbisSelect_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A CheckBox changes its state before raising Click, so Unchecked here means the user has
        /// just cleared the box.
        /// </summary>
        private void checkBoxesSelect_Click(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // _timer is stopped while the confirmation can be open and restarted afterwards,
            // whatever the answer.
            _timer.Stop();
            if (cb.CheckState == CheckState.Unchecked
                && MessageBox.Show(@"Сбросить параметры поиска для " + cb.Text + @"?", @"Сброс параметров", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Control container = null;
                // Each select checkbox is paired with the tab page holding its parameters.
                if (cb == checkBoxDiadocSelect)
                    container = tabPageDiadoc;
                else if (cb == checkBoxSbisSelect)
                    container = tabPageSbis;
                else if (cb == checkBoxScanSelect)
                    container = tabPageScan;
                // DropParams is reached only after a Yes on the confirmation.
                DropParams(container);
            }
            _timer.Start();
        }

        /// <summary>
        /// Toggling the box either way also clears checkBoxStrongCertDate.
        /// </summary>
        private void checkBoxCertDateTo_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            dateTimePickerCertBegin.Enabled = dateTimePickerCertEnd.Enabled = cb.Checked;
            checkBoxStrongCertDate.Checked = false;
            if (cb.Checked)
            {
                // Only a picker still showing the blank custom format gets today's date; a date
                // already chosen is kept when the box is ticked again.
                if (dateTimePickerCertBegin.Format == DateTimePickerFormat.Custom)
                {
                    dateTimePickerCertBegin.Format = DateTimePickerFormat.Short;
                    dateTimePickerCertBegin.Value = DateTime.Today;
                }
                if (dateTimePickerCertEnd.Format == DateTimePickerFormat.Custom)
                {
                    dateTimePickerCertEnd.Format = DateTimePickerFormat.Short;
                    dateTimePickerCertEnd.Value = DateTime.Today;
                }
            }
        }

        private void btnFunction_Click(object sender, EventArgs e)
        {
            // The current text, split on ';', is passed in as the preselected functions, and empty
            // pieces are dropped.
            QuasaNex.Forms.SearchForm.FunctionSelectForm frmFunc = new QuasaNex.Forms.SearchForm.FunctionSelectForm(textBoxFunction.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            // A new form is created on each click, so this subscription is never repeated on one
            // instance.
            frmFunc.ItemsHasBeenChecked += FuncCtrl_ItemsHasBeenChecked;
            frmFunc.ShowDialog();
        }

        private void FuncCtrl_ItemsHasBeenChecked(object sender, QuasaNex.Forms.SearchForm.SelectedItemEventArgs e)
        {
            FunctionSet = e.Functions;
            // This yields "a;b;" with a trailing separator, and an empty set yields "". The Split
            // above drops the trailing empty piece, so the text round-trips.
            textBoxFunction.Text = FunctionSet.Aggregate(string.Empty, (o, a) =>
            {
                o += a + @";";
                return o;
            });
        }

        /// <summary>
        /// Only row header cells are custom-painted, that is column -1 on a real row; the column
        /// header row (-1) is skipped.
        /// </summary>
        private void dataGridViewFiles_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (!(sender is DataGridView dv))
                return;

            if (e.RowIndex >= 0
                && e.ColumnIndex == -1)
            {
                // This cast expects DataSource to be a BindingSource whose items are FindFileRow.
                FindFileRow rowView = (FindFileRow)((BindingSource)dv.DataSource)[e.RowIndex];
                // Rich data is tested first, so a row that also has a refusal or annulment status
                // is painted Gold, not IndianRed.
                if (rowView.HasRichedData)
                    PaintItCell(e, dv, Color.Gold);
                else if (rowView.DocStatus == @"Контрагент отказал в подписи" || rowView.DocStatus == @"Аннулирован" || rowView.DocStatus == @"Отказано в подписи контрагенту")
                    PaintItCell(e, dv, Color.IndianRed);
            }
        }

        private void dataGridViewFiles_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                // originalColumnWidths is keyed by column name. A column missing from it throws
                // KeyNotFoundException, which is swallowed, and nothing is saved for that change.
                if (e.Column.Width != originalColumnWidths[e.Column.Name])
                    SaveColumnProperty();
            }
            catch
            {
                // ignored
            }
        }

        private void buttonColumnDefault_Click(object sender, EventArgs e)
        {
            // Each width is set back to its stored original, which equals the value in the
            // handler's comparison, so these changes do not trigger SaveColumnProperty.
            foreach (DataGridViewColumn col in dataGridViewDocs.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.Index).ToList())
                col.Width = originalColumnWidths[col.Name];
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            dateTimePickerRichCertBegin.Enabled = dateTimePickerRichCertEnd.Enabled = cb.Checked;
            if (cb.Checked)
            {
                if (dateTimePickerRichCertBegin.Format == DateTimePickerFormat.Custom)
                {
                    dateTimePickerRichCertBegin.Format = DateTimePickerFormat.Short;
                    dateTimePickerRichCertBegin.Value = DateTime.Today;
                }
                if (dateTimePickerRichCertEnd.Format == DateTimePickerFormat.Custom)
                {
                    dateTimePickerRichCertEnd.Format = DateTimePickerFormat.Short;
                    dateTimePickerRichCertEnd.Value = DateTime.Today;
                }
            }
        }

        private void buttonUseParam_Click(object sender, EventArgs e)
        {
            // Loads the current user's SearchControlValue settings from the store and applies them
            // through SetMemorizedValue.
            List<UserSettingRow> settings = new UserSettingFactory().GetUserSetting(SecContext.Obj.CurrentUser.UserId, new[] { SettingType.SearchControlValue });
            SetMemorizedValue(settings);
        }

        private void dataGridViewDocs_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (!(sender is DataGridView dv))
                return;

            // The tooltip conditions mirror the painting rules, in the same priority.
            if (e.RowIndex >= 0
                && e.ColumnIndex == -1)
            {
                // Here the row is read through DataBoundItem instead of indexing the
                // BindingSource.
                FindFileRow rowView = (FindFileRow)dv.Rows[e.RowIndex].DataBoundItem;
                if (rowView.HasRichedData)
                    e.ToolTipText = @"Документ с обогащенными ЭЦП";
                else if (rowView.DocStatus == @"Контрагент отказал в подписи" || rowView.DocStatus == @"Аннулирован" || rowView.DocStatus == @"Отказано в подписи контрагенту")
                    e.ToolTipText = @"Статус документа """ + rowView.DocStatus + @"""";
            }
        }

        /// <summary>
        /// Markets the row by color.
        /// </summary>
        /// <param name="e">The <see cref="DataGridViewCellPaintingEventArgs"/> instance containing the event data.</param>
        /// <param name="dv">The DataGridView.</param>
        /// <param name="color">The color.</param>
        /// <returns>DataGridViewCellStyle.</returns>
        private static DataGridViewCellStyle PaintItCell(DataGridViewCellPaintingEventArgs e, DataGridView dv, Color color)
        {
            // The header style's BackColor is set to the given colour and assigned back to the
            // header cell.
            DataGridViewCellStyle dvStyle = dv.Rows[e.RowIndex].HeaderCell.Style;
            dvStyle.BackColor = color;
            dv.Rows[e.RowIndex].HeaderCell.Style = dvStyle;

            // The fill uses e.CellStyle.BackColor from the event, and the bottom line is Gold for
            // every colour passed in.
            using (Brush gridBrush = new SolidBrush(Color.Gold))
            using (Brush backColorBrush = new SolidBrush(e.CellStyle.BackColor))
            using (Pen gridPen = new Pen(gridBrush))
            {
                // Erase the cell according to the value of the 
                // DataGridViewCellStyle.BackColor property.
                e.Graphics.FillRectangle(backColorBrush, e.CellBounds);
                // Draw the grid lines (only the bottom edge);
                e.Graphics.DrawLine(gridPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right, e.CellBounds.Bottom - 1);
                // Draw the text content of the cell. The call to
                // PaintContent does not request the grid lines
                // because they were already drawn in the preceding code.
                e.PaintContent(e.ClipBounds);
            }
            // Handled = true stops the grid's default painting of this header cell, so only the
            // drawing above appears.
            e.Handled = true;
            return dvStyle;
        }

        #endregion

        #region BriefCase options for drag and drop

        /// <summary>
        /// Setting the property goes through setBriefCaseProps; any non-null value turns
        /// isBriefCase true.
        /// </summary>
        public QuasaNex.Forms.SearchForm.BriefCaseProps briefCaseProps
        {
            get { return _propsBriefCase; }
            set { setBriefCaseProps(value); }
        }

        private void setBriefCaseProps(QuasaNex.Forms.SearchForm.BriefCaseProps props)
        {
            _propsBriefCase = props;

            // Looks up the subject by the scheme's MasterId; FirstOrDefault gives null when
            // nothing matches.
            SubjectRow subject = new SubjectFactory().GetSubjectList(new[] { props.Scheme.MasterId }, true).FirstOrDefault();
            if (subject != null)
            {
                // A found subject fixes the sender: DiadocOrgId is set and both the sender box and
                // its picker button are disabled. With no subject, the props are still stored but
                // the sender stays editable.
                DiadocOrgId = subject.Id;

                tbSender.Text = subject.ShortName;
                btnSelectOrg.Enabled = false;
                tbSender.Enabled = false;
            }
        }

        /// <summary>
        /// Return user permissions base on Orgs
        /// </summary>
        /// <returns>int[]</returns>
        private int[] GetOrganisationByPermission()
        {
            // Admins get an empty array instead of a list of ids.
            if (SecContext.Obj.CurrentUser.UserType == UserType.Admin)
                return new int[] { };
            // Non-admins get the ids of master subjects on which they hold Edit permission.
            return new SubjectFactory().GetMasterSubjectList().Where(w => SecContext.Obj.IsGrantForOrg(Domain.Items.Security.Perm.Enums.OrgPermissions.Edit, w.Id)).Select(s => s.Id).ToArray();
        }

        private int[] GetGeneralDocTypeByPermission()
        {
            if (SecContext.Obj.CurrentUser.UserType == UserType.Admin)
                return new int[] { };
            // Keeps the general document types the user may See; the two trailing arguments are
            // passed as 0.
            return new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().Where(w => SecContext.Obj.IsGrantForDocType(Domain.Items.Security.Perm.Enums.DocPermissions.See, w.Id, 0, 0)).Select(s => s.Id).ToArray();
        }

        private bool isBriefCase
        {
            get { return _propsBriefCase != null; }
        }

        #endregion

        #region Искать/СкопироватьВ

        /// <summary>
        /// Handles the Click event of the buttonReturnValue control.
        /// Возвращает выбранные значения
        /// для Поиск
        /// и для СкопироватьВ Портфеля документов
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void buttonReturnValue_Click(object sender, EventArgs e)
        {
            // Copying the delegate to a local makes the null check and the call use the same
            // invocation list. With no subscriber, nothing is returned and the form stays open.
            EventHandler<FileFindItemEventArgs> handler = ItemsHasBeenReturned;
            if (handler != null)
            {
                // Collects one DocFlowId per selected row, in the order SelectedRows enumerates
                // them.
                List<long> docFlowIds = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>().Aggregate(new List<long>(), (o, a) =>
                {
                    o.Add((a.DataBoundItem as FindFileRow).DocFlowId);
                    return o;
                });
                handler(this, new FileFindItemEventArgs() { DocFlowIds = docFlowIds, Result = DialogResult.OK });
                // Setting DialogResult closes the form when it is shown modally.
                DialogResult = DialogResult.OK;
            }
        }
        #endregion

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            // A sender that is not a CheckBox is ignored.
            if(!(sender is CheckBox cb)) return;
            dateTimePickerAnnulBegin.Enabled = dateTimePickerAnnulEnd.Enabled = cb.Checked;
            if (cb.Checked)
            {
                // As with the other date pairs, only a blank picker is given today's date.
                if (dateTimePickerAnnulBegin.Format == DateTimePickerFormat.Custom)
                {
                    dateTimePickerAnnulBegin.Format = DateTimePickerFormat.Short;
                    dateTimePickerAnnulBegin.Value = DateTime.Today;
                }
                if (dateTimePickerAnnulEnd.Format == DateTimePickerFormat.Custom)
                {
                    dateTimePickerAnnulEnd.Format = DateTimePickerFormat.Short;
                    dateTimePickerAnnulEnd.Value = DateTime.Today;
                }
            }
        }

        private void tsMenuItemSaveJson_Click(object sender, EventArgs e)
        {
            // A null result stops the save before any dialog is shown.
            List<UserSettingRow> rows = GetMemorizedValue();
            if (rows == null) return;
            string jsonfile = JsonConvert.SerializeObject(rows);
            // The default name ends in a timestamp in "ddMMyy HHmm" form, for example "050324
            // 1430" for 5 March 2024 at 14:30.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                FileName = @"Параметры поиска " + DateTime.Now.ToString(@"ddMMyy HHmm"),
                DefaultExt = "json",
                Filter = @"Json файлы (*.json)|*.json|Все файлы (*.*)|*.*",
                InitialDirectory = LocalSettings.Instance.FindFileJsonPath
            };
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

            File.WriteAllText(saveFileDialog.FileName, jsonfile);
            // The folder is remembered so both JSON dialogs open there next time.
            LocalSettings.Instance.FindFileJsonPath = Path.GetDirectoryName(saveFileDialog.FileName);
        }

        private void tsMenuItemLoadJson_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                DefaultExt = "json",
                Filter = @"Json файлы (*.json)|*.json|Все файлы (*.*)|*.*",
                InitialDirectory = LocalSettings.Instance.FindFileJsonPath
            };
            if (openFileDialog.ShowDialog() != DialogResult.OK) return;
            // Only the deserialization below is wrapped in try; a read failure here is not caught
            // in this method.
            string jsonfile = File.ReadAllText(openFileDialog.FileName);

            List<UserSettingRow> rows = null;
            try
            {
                // Malformed JSON is logged and leaves rows null. A file containing just "null"
                // also gives null, and both cases show the warning.
                rows = JsonConvert.DeserializeObject<List<UserSettingRow>>(jsonfile);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            if (rows == null)
            {
                MessageBox.Show(@"Выбранный файл не содержит сохраненных настроек поиска документов.", @"Файл настроек поиска", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            SetMemorizedValue(rows);
            LocalSettings.Instance.FindFileJsonPath = Path.GetDirectoryName(openFileDialog.FileName);
        }

        /// <summary>
        /// Serializes every grid column's name, index, visibility and width into one JSON value.
        /// </summary>
        private void SaveColumnProperty()
        {
            List<ColumnSetting> columnSettings = new List<ColumnSetting>();
            foreach (DataGridViewColumn col in dataGridViewDocs.Columns)
            {
                ColumnSetting setting = new ColumnSetting
                {
                    ColumnName = col.Name,
                    PositionIdx = col.Index,
                    Visibility = col.Visible,
                    Width = col.Width
                };
                // Only the sorted column gets IsSorted, as (true, SortOrder as int), where None is
                // 0, Ascending 1 and Descending 2.
                if (dataGridViewDocs.SortedColumn != null && dataGridViewDocs.SortedColumn.Name == col.Name)
                    setting.IsSorted = (true, (int)dataGridViewDocs.SortOrder);
                columnSettings.Add(setting);
            }

            string value = JsonConvert.SerializeObject(columnSettings);
            UserSettingRow row = new UserSettingRow
            {
                UserId = SecContext.Obj.CurrentUser.UserId,
                SettingType = SettingType.GridColumnValue,
                Keys = "SearchGridColumns",
                Value = value
            };
            var us = new UserSettingFactory();
            // The old row is removed before the new one is stored, so the user keeps a single
            // SearchGridColumns entry of this type.
            us.RemoveUserSetting(SecContext.Obj.CurrentUser.UserId, new[] { SettingType.GridColumnValue }, @"SearchGridColumns");
            us.SetUserSetting(new List<UserSettingRow> { row });
        }


    }
}
