/*
 * Dialog that shows a document's CryptoPro Archive history in a read-only grid, one row per
 * DocHistoryItem in the order given.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using RENBERIO.QuasaNex.Domain.Items.CryptoProArchive;

namespace RENBERIO.QuasaNex.CryptoProArchive
{
    /// <summary>
    /// История документа в КриптоПро Архив
    /// </summary>
    public class DocHistoryForm : Form
    {
        public DocHistoryForm(List<DocHistoryItem> items)
        {
            Text = "История документа в КриптоПро Архив";
            Width = 800;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            // The grid is local and lives only as this form's child control.
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            // Columns are bound by nameof to DocHistoryItem properties; since none are generated,
            // only these four appear, in this order.
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocHistoryItem.ActionDate), HeaderText = "Дата" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocHistoryItem.ActionName), HeaderText = "Действие" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocHistoryItem.ActionDetails), HeaderText = "Подробности" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocHistoryItem.SourceSystemName), HeaderText = "Информационная система" });
            // The list is bound as given; the form does not sort or filter it.
            grid.DataSource = items;
            Controls.Add(grid);
        }
    }
}
