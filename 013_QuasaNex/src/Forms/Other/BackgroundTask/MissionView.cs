using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Task;
using RalleRo.Data.Factories.Tasks;

namespace QuasaNex.Forms.Other.BackgroundTask
{
    /// <summary>
    /// The runs of background missions, newest first, with their results; selected runs can be
    /// removed with their box records.
    /// </summary>
    public class MissionView : Form
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells };

        public MissionView()
        {
            Text = "Выполнение фоновых заданий";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(860, 400);
            var tools = new ToolStrip();
            tools.Items.Add("Обновить", null, (s, e) => LoadData());
            tools.Items.Add("Удалить выбранные", null, (s, e) =>
            {
                var ids = _grid.SelectedRows.Cast<DataGridViewRow>().Select(r => ((DiadocMissionDom)r.DataBoundItem).Id).ToArray();
                if (ids.Length == 0 || MessageBox.Show("Удалить выбранные записи (" + ids.Length + ")?", Text, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
                new DiadocMissionFactory().CleanMissions(ids);
                LoadData();
            });
            Controls.Add(_grid);
            Controls.Add(tools);
            LoadData();
        }

        private void LoadData() => _grid.DataSource = new DiadocMissionFactory().GetActiveMissionList();
    }
}
