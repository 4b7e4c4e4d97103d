// The list of powers of attorney (M4D) of a document that the document cards open from their
// M4D label.
using System.Windows.Forms;
using RalleRo.Data.Factories.FactFlows;

namespace QuasaNex.Forms
{
    public class M4DViewForm : Form
    {
        public M4DViewForm(long docflowId)
        {
            Text = "Машиночитаемые доверенности документа";
            StartPosition = FormStartPosition.CenterParent;
            Width = 760; Height = 300;
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // The header text serves as both the column name and its caption. The six values added
            // for each row below must keep this column order.
            foreach (var h in new[] { "Номер доверенности", "ИНН доверителя", "ИНН представителя", "Действует с", "Действует по", "Система хранения" })
                grid.Columns.Add(h, h);
            // Each item from GetDocFlowM4Ds carries its power of attorney in m4D, and the dates
            // are shown as short date strings of the current culture. When there are no powers of
            // attorney, the grid shows its headers only.
            foreach (var m in new M4DFactory().GetDocFlowM4Ds(docflowId))
                grid.Rows.Add(m.m4D.MRPoAId, m.m4D.InnPrincipal, m.m4D.InnConfidant, m.m4D.BeginDate.ToShortDateString(), m.m4D.EndDate.ToShortDateString(), m.m4D.StorageSystem);
            Controls.Add(grid);
        }
    }
}
