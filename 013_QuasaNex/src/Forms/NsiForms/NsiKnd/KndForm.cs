/*
 * Lists the KND codes from NsiKndFactory in a grid that is reloaded after each add, edit or
 * removal. Adding and editing share KndEditForm, which writes the entered values into the row. The
 * row is then inserted when its Id is 0 and updated otherwise. Removal goes by the KND code rather
 * than the row Id, and an IdInUse result from the factory is reported as a warning.
 */
using System.Drawing;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Nsi.NsiKnd;
using QuasaNex.Forms.Other;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.Nsi.FactNsiKnd;

namespace QuasaNex.Forms.NsiForms.NsiKnd
{
    /// <summary>
    /// The KND reference (codes of FNS forms): listed, added, edited and removed; a code that FNS documents
    /// still use is not removed.
    /// </summary>
    public class KndForm : Form
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public KndForm()
        {
            Text = "Справочник КНД";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(620, 380);
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Knd", HeaderText = "КНД", FillWeight = 20 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Наименование" });
            // FnsRange is a bool shown as a tick box. Because the grid is read-only, it changes
            // only through the edit form.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "FnsRange", HeaderText = "ФНС", FillWeight = 15 });
            var tools = new ToolStrip();
            tools.Items.Add("Добавить", null, (s, e) => Edit(new NsiKndRow()));
            tools.Items.Add("Изменить", null, (s, e) => { if (Current != null) Edit(Current); });
            tools.Items.Add("Удалить", null, (s, e) => Remove());
            Controls.Add(_grid);
            Controls.Add(tools);
            _grid.CellDoubleClick += (s, e) => { if (Current != null) Edit(Current); };
            LoadData();
        }

        private NsiKndRow Current => _grid.CurrentRow?.DataBoundItem as NsiKndRow;

        private void LoadData() => _grid.DataSource = new NsiKndFactory().FetchKndList();

        private void Edit(NsiKndRow row)
        {
            if (new KndEditForm(row).ShowDialog(this) != DialogResult.OK) return;
            if (row.Id == 0) new NsiKndFactory().SetFns(row);
            else new NsiKndFactory().UpdateFns(row);
            LoadData();
        }

        private void Remove()
        {
            if (Current == null || MessageBox.Show("Удалить КНД " + Current.Knd + "?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            // Only IdInUse gets a message; any other DeletingResult passes silently, and the grid
            // is reloaded.
            if (new NsiKndFactory().RemoveKnd(Current.Knd) == DeletingResult.IdInUse)
                MessageBox.Show("КНД используется в документах ФНС и не может быть удален.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            LoadData();
        }
    }

    /// <summary>One KND record: the code, its name and whether it is an FNS form.</summary>
    public class KndEditForm : FieldsForm
    {
        private readonly NsiKndRow _row;
        private readonly TextBox _knd, _description;
        private readonly CheckBox _fns;

        public KndEditForm(NsiKndRow row) : base("КНД")
        {
            _row = row;
            _knd = AddField("КНД", row.Knd);
            _description = AddField("Наименование", row.Description);
            // The check box takes the spot where the OK button was, after the two AddField calls
            // have placed it. Both buttons then move down 30 pixels and the window grows by 30 to
            // make room, so the fields must be added before this line.
            _fns = new CheckBox { Text = "Форма ФНС", Checked = row.FnsRange, Location = new Point(165, buttonOk.Top), AutoSize = true };
            Controls.Add(_fns);
            buttonOk.Top = buttonCancel.Top = buttonOk.Top + 30;
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + 30);
        }

        /// <summary>
        /// Only the code is required, and whitespace alone counts as empty; the name may be left
        /// blank.
        /// </summary>
        protected override string Check() => string.IsNullOrWhiteSpace(_knd.Text) ? "Укажите КНД." : null;

        protected override void Apply()
        {
            _row.Knd = _knd.Text.Trim();
            _row.Description = _description.Text.Trim();
            _row.FnsRange = _fns.Checked;
        }
    }
}
