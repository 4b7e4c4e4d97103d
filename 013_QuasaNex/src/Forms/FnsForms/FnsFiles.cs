using System.Windows.Forms;
using QuasaNex.Domain.Items.Fns;

namespace QuasaNex.Forms.FnsForms
{
    /// <summary>
    /// Card of a tax office (Kontur Extern) document: its properties, read only.
    /// </summary>
    public partial class FnsFiles : Form
    {
        public FnsFiles(FnsView fns)
        {
            Text = $"Документ ФНС {fns?.FnsFlowName}";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(560, 420);
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = fns, ToolbarVisible = false, Enabled = fns != null });
        }
    }
}
