/*
 * Keeps an in-memory list of background tasks and shows it in a modal grid. AddTask and TaskList
 * share the list under one lock. The grid is bound to TaskList copies, newest first, taken when
 * the window opens and on each refresh. Nothing in the class removes a task.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Interface;

namespace QuasaNex.Services.AppBackgroundTask
{
    /// <summary>
    /// The tasks the program runs in the background during this session (one instance per program, registered
    /// as IAppBackgroundTaskService): added tasks stay listed with their state, progress and description.
    /// </summary>
    public class AppBackgroundTaskService : IAppBackgroundTaskService
    {
        private readonly object _lock = new object();
        private readonly List<IAppBackgroundTask> _tasks = new List<IAppBackgroundTask>();

        public void AddTask(IAppBackgroundTask task)
        {
            lock (_lock) _tasks.Add(task);
        }

        public List<IAppBackgroundTask> TaskList
        {
            // A copy is returned so callers can enumerate it while other threads add tasks.
            get { lock (_lock) return _tasks.ToList(); }
        }

        public void ShowTaskListForm()
        {
            // AutoGenerateColumns is off, so only the six columns below show, each bound by
            // DataPropertyName to the task property of the same name.
            var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var (name, text) in new[] { ("CreationDateTime", "Создана"), ("ActionName", "Действие"), ("ObjectName", "Объект"),
                         ("State", "Состояние"), ("Progress", "Прогресс, %"), ("Description", "Описание") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = name, HeaderText = text });
            using (var form = new Form { Text = "Фоновые задачи", StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(760, 300) })
            {
                var tools = new ToolStrip();
                tools.Items.Add("Обновить", null, (s, e) => grid.DataSource = TaskList.OrderByDescending(t => t.CreationDateTime).ToList());
                // Cancels the selected task; with no row selected nothing happens, and the grid
                // shows the new state only after Обновить.
                tools.Items.Add("Отменить", null, (s, e) => (grid.CurrentRow?.DataBoundItem as IAppBackgroundTask)?.CancelExecute());
                form.Controls.Add(grid);
                form.Controls.Add(tools);
                grid.DataSource = TaskList.OrderByDescending(t => t.CreationDateTime).ToList();
                form.ShowDialog();
            }
        }
    }
}
