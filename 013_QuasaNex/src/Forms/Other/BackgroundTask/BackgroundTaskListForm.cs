using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Task;
using RalleRo.Data.Factories.Tasks;

namespace QuasaNex.Forms.Other.BackgroundTask
{
    /// <summary>
    /// The scheduled background tasks (Diadoc downloads that AppBackgroundMission.exe -m &lt;name&gt;
    /// runs): listed, created, edited and removed.
    /// </summary>
    public class BackgroundTaskListForm : Form
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false };

        public BackgroundTaskListForm()
        {
            Text = "Фоновые задания";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 320);
            _grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "TaskName", HeaderText = "Задание", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            var tools = new ToolStrip();
            tools.Items.Add("Добавить", null, (s, e) => EditTask(new BackgroundTaskDom()));
            tools.Items.Add("Изменить", null, (s, e) => { if (Current != null) EditTask(Current); });
            tools.Items.Add("Удалить", null, (s, e) => RemoveTask());
            Controls.Add(_grid);
            Controls.Add(tools);
            _grid.CellDoubleClick += (s, e) => { if (Current != null) EditTask(Current); };
            LoadData();
        }

        private BackgroundTaskDom Current => _grid.CurrentRow?.DataBoundItem as BackgroundTaskDom;

        private void LoadData() => _grid.DataSource = new BackgroundTaskFactory().GetTaskList().OrderBy(o => o.TaskName).ToList();

        private void EditTask(BackgroundTaskDom task)
        {
            if (new TaskForm(task).ShowDialog(this) != DialogResult.OK) return;
            if (task.Id == 0) new BackgroundTaskFactory().SetTask(task);
            else new BackgroundTaskFactory().UpdateTask(task);
            LoadData();
        }

        private void RemoveTask()
        {
            if (Current == null || MessageBox.Show("Удалить задание " + Current.TaskName + "?", Text, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            new BackgroundTaskFactory().RemoveTask(Current.Id);
            LoadData();
        }
    }

    /// <summary>
    /// Edits a Diadoc download task: its name (the -m argument), the sign-in and the boxes. Task names
    /// are unique, as AppBackgroundMission finds a task by its name.
    /// </summary>
    public class TaskForm : FieldsForm
    {
        private readonly BackgroundTaskDom _task;
        private readonly TextBox _name, _initType, _certSerial, _login, _password;
        private readonly DataGridView _boxes = new DataGridView { Size = new Size(440, 120), AllowUserToAddRows = true };

        public TaskForm(BackgroundTaskDom task) : base("Задание выгрузки из Диадок")
        {
            _task = task;
            var item = TaskFormItem.FromXml(task.TaskXml);
            _name = AddField("Имя задания", task.TaskName);
            _initType = AddField("Вход: 0 - сертификат, 1 - логин", item.InitType ?? "0");
            _certSerial = AddField("Серийный номер сертификата", item.CertSerial);
            _login = AddField("Логин", item.Login);
            _password = AddField("Пароль", item.Password, password: true);
            _boxes.Columns.Add("BoxId", "Ящик (Id)");
            _boxes.Columns.Add("Title", "Название");
            item.DiadocBoxes.ForEach(b => _boxes.Rows.Add(b.BoxId, b.Title));
            _boxes.Location = new Point(10, buttonOk.Top - 5);
            Controls.Add(_boxes);
            ClientSize = new Size(460, ClientSize.Height + 125);
            buttonOk.Top = buttonCancel.Top = _boxes.Bottom + 8;
        }

        private (string, string)[] Boxes => _boxes.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && !string.IsNullOrWhiteSpace(r.Cells[0].Value as string))
            .Select(r => (((string)r.Cells[0].Value).Trim(), (r.Cells[1].Value as string)?.Trim())).ToArray();

        protected override string Check()
        {
            var name = _name.Text.Trim();
            if (name.Length == 0) return "Укажите имя задания.";
            if (new BackgroundTaskFactory().GetTaskList().Any(a => a.Id != _task.Id && a.TaskName == name)) return "Задание с таким именем уже есть.";
            if (_initType.Text.Trim() != "0" && _initType.Text.Trim() != "1") return "Способ входа: 0 или 1.";
            return Boxes.Length == 0 ? "Укажите хотя бы один ящик Диадок." : null;
        }

        protected override void Apply()
        {
            _task.TaskName = _name.Text.Trim();
            _task.TaskXml = new TaskFormItem
            {
                Name = _task.TaskName, InitType = _initType.Text.Trim(), CertSerial = _certSerial.Text.Trim(),
                Login = _login.Text.Trim(), Password = _password.Text, DiadocBoxes = Boxes.ToList()
            }.ToXml();
        }
    }
}
