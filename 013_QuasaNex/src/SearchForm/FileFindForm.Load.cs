/*
 * Restores the search grid's saved column layout and sorting for the current user, and handles the
 * form's toolbar buttons. Those buttons can clear sorting, restore column order and check or
 * uncheck all list items. On load it records each column's starting width and gives six
 * organisation and counterparty text boxes a custom right-click menu. Each box's "clear" action
 * also resets the ID field paired with that box. Sorting is applied on both the
 * SortableBindingListExt behind bindingSourceGrid and the grid itself.
 */
using NLog;
using RalleRo.Data.Factories.FactUser;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.Security.User;
using static QuasaNex.Forms.UserControls.DocumentBand;

namespace QuasaNex.SearchForm
{
    public partial class FileFindForm : Form
    {
        /// <summary>
        /// Reads the current user's saved "SearchGridColumns" setting as a JSON list of
        /// ColumnSetting entries and applies them to the grid's columns, matched by column name.
        /// Entries naming a column the grid doesn't have are skipped.
        /// </summary>
        private void SetColumnProperty()
        {
            //Извлекаем настройки
            UserSettingFactory userSetting = new UserSettingFactory();
            // When the user has no saved row, the grid is left untouched and not even refreshed.
            UserSettingRow usrStRow = userSetting.GetUserSetting(SecContext.Obj.CurrentUser.UserId, new[] { SettingType.GridColumnValue }, "SearchGridColumns").FirstOrDefault();

            if (usrStRow != null)
            {
                try
                {
                    // A bad JSON value, or a data source that is not a SortableBindingListExt,
                    // throws inside this try. The error is only logged, and any widths or sorts
                    // applied before the failure stay in effect.
                    List<ColumnSetting> columnSettings = JsonConvert.DeserializeObject<List<ColumnSetting>>(usrStRow.Value);

                    // Кэшируем используемые объекты
                    var columns = dataGridViewDocs.Columns.Cast<DataGridViewColumn>();

                    foreach (var item in columnSettings)
                    {
                        var column = columns.FirstOrDefault(f => f.Name == item.ColumnName);
                        if (column != null)
                        {
                            column.Width = item.Width;
                            column.Visible = item.Visibility;

                            // IsSorted is a pair: Item1 says whether the column was sorted, and
                            // Item2 holds a number cast to SortOrder.
                            if (item.IsSorted.Item1)
                            {
                                var propertyName = column?.DataPropertyName;
                                var currentSortedColumn = dataGridViewDocs.SortedColumn;
                                var sortOrder = (SortOrder)item.IsSorted.Item2;


                                // Columns with no DataPropertyName are unbound, so they cannot be
                                // sorted through the list and are skipped.
                                if (!string.IsNullOrEmpty(propertyName))
                                {
                                    // The sort property is looked up on FindFileRow by the
                                    // column's DataPropertyName; if no such property exists, no
                                    // sort is applied.
                                    var property = TypeDescriptor
                                        .GetProperties(typeof(FindFileRow))[propertyName];

                                    if (property != null)
                                    {
                                        // Only a stored Descending gives a descending sort;
                                        // Ascending and None both become Ascending.
                                        var direction = sortOrder == SortOrder.Descending
                                            ? ListSortDirection.Descending
                                            : ListSortDirection.Ascending;

                                        ((IBindingList)(bindingSourceGrid.DataSource as SortableBindingListExt<FindFileRow>))
                                            .ApplySort(property, direction);

                                        dataGridViewDocs.Sort(
                                            dataGridViewDocs.Columns[propertyName],
                                            direction);


                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }

                // Runs after the try/catch, so the grid repaints even when applying the settings
                // failed partway.
                dataGridViewDocs.Refresh();
            }
        }

        /// <summary>
        /// Clears any sort: removes the list sort when supported and blanks every header glyph. It
        /// then replaces the grid's data with a fresh list built from FoundDocuments, so rows come
        /// back in query order.
        /// </summary>
        private void buttonColumnSortNull_Click(object sender, EventArgs e)
        {
            var sortableList = bindingSourceGrid.DataSource as SortableBindingListExt<FindFileRow>;
            // Without a sortable list there is nothing to reset, and the glyphs are left as they
            // are.
            if (sortableList == null) return;

            // Проверяем поддержку сортировки
            if (sortableList is IBindingList bindingList && bindingList.SupportsSorting)
            {
                bindingList.RemoveSort();
            }

            // Сбрасываем индикаторы сортировки
            foreach (DataGridViewColumn column in dataGridViewDocs.Columns)
            {
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            // Перезагружаем данные
            dataGridViewDocs.DataSource = bindingSourceGrid;
            var query = FoundDocuments;
            var result = query.ToSortableBindingList();
            // The new list replaces the sorted one, so no earlier sort state carries over to it.
            bindingSourceGrid.DataSource = result;
            dataGridViewDocs.Refresh();
        }

        /// <summary>
        /// Checks every item in the list box, one index at a time.
        /// </summary>
        private void buttonCheckAllKias_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxKiasTypes.Items.Count; i++)
            {
                checkedListBoxKiasTypes.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Unchecks every item in the list box, one index at a time.
        /// </summary>
        private void btnClearCheckKias_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxKiasTypes.Items.Count; i++)
            {
                checkedListBoxKiasTypes.SetItemChecked(i, false);
            }
        }
        /// <summary>
        /// Puts columns back in their defined order by setting each column's DisplayIndex to its
        /// Index. For example, a column with Index 2 that the user dragged to the front goes back
        /// to display position 2.
        /// </summary>
        private void buttonColumnReorder_Click(object sender, EventArgs e)
        {
            // Сбрасываем все порядковые номера
            var columns = dataGridViewDocs.Columns.Cast<DataGridViewColumn>()
                .OrderBy(c => c.Index).ToList();

            for (int i = 0; i < columns.Count; i++)
            {
                columns[i].DisplayIndex = i;
            }

            dataGridViewDocs.Refresh();
        }

        private void FileFindForm_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn column in dataGridViewDocs.Columns)
            {
                // Widths are stored by column name at load time, before any saved settings change
                // them.
                originalColumnWidths[column.Name] = column.Width;
            }

            // Регистрация контекстных меню для всех нужных полей
            var targets = new[]
    {
        (tbSender, (Action<TextBox>)((TextBox txt) => Clear_tbSender())),
        (tbCounter, (Action<TextBox>)((TextBox txt) => Clear_tbCounter())),
        (tbSenderSbis, (Action<TextBox>)((TextBox txt) => Clear_tbSenderSbis())),
        (tbCounterSbis, (Action<TextBox>)((TextBox txt) => Clear_tbCounterSbis())),
        (tbSenderScan, (Action<TextBox>)((TextBox txt) => Clear_tbSenderScan())),
        (tbCounterScan, (Action<TextBox>)((TextBox txt) => Clear_tbCounterScan()))
    };

            // Each lambda ignores its TextBox argument and calls the clear method for its own box.
            foreach (var (textBox, clearAction) in targets)
            {
                RegisterCustomMenu(textBox, clearAction);
            }
        }

        /// <summary>
        /// Each clear method zeroes the stored ID along with the text, so a blank box never keeps a
        /// stale selected ID.
        /// </summary>
        private void Clear_tbSender()
        {
            DiadocOrgId = 0;
            tbSender.Text = string.Empty;
        }

        private void Clear_tbCounter()
        {
            _counterId = 0;
            tbCounter.Text = string.Empty;
        }

        private void Clear_tbSenderSbis()
        {
            _sbisOrgId = 0;
            tbSenderSbis.Text = string.Empty;
        }

        private void Clear_tbCounterSbis()
        {
            _sbisCounterId = 0;
            tbCounterSbis.Text = string.Empty;
        }

        private void Clear_tbSenderScan()
        {
            ScanOrgId = 0;
            tbSenderScan.Text = string.Empty;
        }

        private void Clear_tbCounterScan()
        {
            _scanCounterId = 0;
            tbCounterScan.Text = string.Empty;
        }

        /// <summary>
        /// The empty ContextMenuStrip set here stops the text box's built-in menu from appearing.
        /// The real menu is built fresh on each right mouse-down, so the enabled state of Copy and
        /// Clear matches the current selection and text.
        /// </summary>
        private void RegisterCustomMenu(
    TextBox targetTextBox,
    Action<TextBox> customAction)
        {
            targetTextBox.ContextMenuStrip = new ContextMenuStrip();

            targetTextBox.MouseDown += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    var menu = new ContextMenuStrip();

                    // Копирование
                    var copyItem = new ToolStripMenuItem("Копировать", null, (s, a) => targetTextBox.Copy())
                    {
                        ShortcutKeyDisplayString = "Ctrl+C",
                        Enabled = targetTextBox.SelectionLength > 0
                    };
                    menu.Items.Add(copyItem);

                    menu.Items.Add(new ToolStripSeparator());

                    // Очистка
                    var clearItem = new ToolStripMenuItem("Очистить значение", null, (s, a) => customAction(targetTextBox))
                    {
                        ShortcutKeyDisplayString = "Delete",
                        Enabled = targetTextBox.Text.Length > 0
                    };
                    menu.Items.Add(clearItem);

                    // The menu opens at the click point, in the text box's own coordinates.
                    menu.Show(targetTextBox, e.Location);
                }
            };
        }

        /// <summary>
        /// Disposes the designer's components container, if it exists, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
