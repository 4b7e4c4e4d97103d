/*
 * Shows a read-only grid of FNS documents, fetched once from FnsFlowFactory when the window is
 * built. Double-clicking a row opens FnsFiles, the property card of that document, as a dialog
 * owned by this window.
 */
using System.Drawing;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactFlows;

namespace QuasaNex.Forms.FnsForms
{
    /// <summary>
    /// The documents loaded from FNS exchange folders: organization, counteragent, KND, folder and files.
    /// </summary>
    public class FnsDocuments : Form
    {
        public FnsDocuments()
        {
            Text = "Документы ФНС";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(900, 420);
            // AutoGenerateColumns is off, so only the seven columns added below appear. Each one
            // is bound by DataPropertyName to a property of the fetched rows.
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var (name, text) in new[] { ("LoadDate", "Загружен"), ("Organization", "Организация"), ("CounterAgent", "Контрагент"),
                         ("Knd", "КНД"), ("Type", "Тип"), ("FolderShort", "Папка"), ("FileCount", "Файлов") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = name, HeaderText = text });
            grid.DataSource = new FnsFlowFactory().FetchFnsList();
            // The card opens only when the current row's bound item is an FnsView; any other item
            // is ignored.
            grid.CellDoubleClick += (s, e) => { if (grid.CurrentRow?.DataBoundItem is QuasaNex.Domain.Items.Fns.FnsView fns) new FnsFiles(fns).ShowDialog(this); };
            Controls.Add(grid);
        }
    }
}
