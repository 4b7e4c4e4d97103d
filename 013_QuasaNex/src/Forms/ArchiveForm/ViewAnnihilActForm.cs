/*
 * Shows annihilation acts in a grid and opens the act under a double-click. The filter bar feeds
 * LoadData. LoadData runs when the form loads, when "Показать" is pressed, and after an opened
 * act's dialog closes. The rows are ViewArchiveAnnihilActRow items from ArchiveAnnihilActFactory,
 * sorted newest act date first. While ForSelectGridRows holds ids, every load ignores the filter
 * controls and then selects the rows with those ids.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.ArchiveData;
using RalleRo.Data.Factories.FactArchive;

namespace QuasaNex.Forms.ArchiveForm
{
    /// <summary>
    /// The acts of annihilation of documents, filtered by act date, number and annulment; an act opens
    /// in AnnihilActForm (annulled acts in the Annulated mode). The acts named in ForSelectGridRows are
    /// selected when the list opens.
    /// </summary>
    public class ViewAnnihilActForm : Form
    {
        /// <summary>
        /// The period defaults to the last year, up to today.
        /// </summary>
        private readonly DateTimePicker _from = new DateTimePicker { Value = DateTime.Today.AddYears(-1), Width = 110, Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker _to = new DateTimePicker { Value = DateTime.Today, Width = 110, Format = DateTimePickerFormat.Short };
        private readonly TextBox _number = new TextBox { Width = 100 };
        private readonly CheckBox _cancelled = new CheckBox { Text = "аннулированные", AutoSize = true };
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        /// <summary>
        /// Ids of acts to select; a null or empty array means the filter bar applies as usual.
        /// </summary>
        public long[] ForSelectGridRows { get; set; }

        public ViewAnnihilActForm()
        {
            Text = "Акты удаления документов";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(760, 420);
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DisplayName", HeaderText = "Акт", Width = 280 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DisplayOrg", HeaderText = "Организация", Width = 200 });
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "IsCancel", HeaderText = "Аннулирован", Width = 80 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Описание", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            var show = new Button { Text = "Показать", AutoSize = true };
            show.Click += (s, e) => LoadData();
            bar.Controls.AddRange(new Control[] { new Label { Text = "с", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, _from,
                new Label { Text = "по", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, _to,
                new Label { Text = "номер", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, _number, _cancelled, show });
            // The grid is added before the bar so that, docked last, it fills the space below the
            // bar.
            Controls.Add(_grid);
            Controls.Add(bar);
            _grid.CellDoubleClick += (s, e) => OpenAct();
            Load += (s, e) => LoadData();
        }

        /// <summary>
        /// Lists the acts of the filter; with acts to select the filter is dropped, so that they show.
        /// </summary>
        public void LoadData()
        {
            // A null ForSelectGridRows becomes an empty array, so both the criteria choice and the
            // selection loop have one path.
            var select = ForSelectGridRows ?? new long[0];
            // The end date is stretched to the last tick of its day, so acts dated during that day
            // still fall inside; for example, "по" 15.03 becomes 15.03 23:59:59.9999999. An empty
            // or blank number box means no number filter.
            var criteria = select.Length > 0 ? new AnnihilActFilterCriteria() : new AnnihilActFilterCriteria
            {
                BeginDate = _from.Value.Date, EndDate = _to.Value.Date.AddDays(1).AddTicks(-1), IsCancel = _cancelled.Checked,
                ActNumber = string.IsNullOrWhiteSpace(_number.Text) ? null : _number.Text.Trim()
            };
            _grid.DataSource = new ArchiveAnnihilActFactory().FetchAnnihilatedActs(criteria).OrderByDescending(o => o.ActDate).ToList();
            // Selection is cleared after binding so that only the rows whose ids are in the list
            // end up selected, and none when the list is empty.
            _grid.ClearSelection();
            foreach (DataGridViewRow row in _grid.Rows)
                row.Selected = select.Contains(((ViewArchiveAnnihilActRow)row.DataBoundItem).Id);
        }

        private void OpenAct()
        {
            // Does nothing when there is no current row, for example when the grid is empty.
            if (!(_grid.CurrentRow?.DataBoundItem is ViewArchiveAnnihilActRow view)) return;
            var act = new ArchiveAnnihilActFactory().GetAnnihilAct(view.Id);
            // The act is fetched again by id and its own IsCancel picks the mode, so annulled acts
            // open as Annulated and the rest as Kept.
            new AnnihilActForm(act.IsCancel ? AnnihilActFormMode.Annulated : AnnihilActFormMode.Kept, act).ShowDialog(this);
            // Reloads after the dialog closes so that changes made to the act show in the list.
            LoadData();
        }
    }
}
