/*
 * Wizard step that only displays, in a read-only grid, the documents passed to Init; it keeps no
 * selection and changes no data.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using QuasaNex.Domain.Items.MainTreeView;

namespace RENBERIO.QuasaNex.CryptoProArchive.BatchGetWizard
{
    /// <summary>
    /// Шаг "Документы": список документов, для которых будут получены подписи
    /// </summary>
    public class DocsToGetView : UserControl
    {
        /// <summary>
        /// Columns are not generated, so only the four columns added in the constructor appear.
        /// </summary>
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false,
            RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public DocsToGetView()
        {
            // nameof ties each column to a DocReview property, so renaming a property keeps the
            // binding in step.
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocReview.DocName), HeaderText = "Документ" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocReview.DocDateString), HeaderText = "Дата" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocReview.OrgName), HeaderText = "Организация" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(DocReview.CounterName), HeaderText = "Контрагент" });
            Controls.Add(grid);
            // Added after the grid, so the label is docked first at the top and the filled grid
            // takes the remaining space.
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 30, Text = "Будут получены обогащенные подписи из КриптоПро Архив для документов:" });
        }

        /// <summary>
        /// Replaces the data source with the given list; calling it again shows the new list.
        /// </summary>
        public void Init(List<DocReview> list) => grid.DataSource = list;
    }
}
