/*
 * Each instance is made for one organisation and loads that organisation's counteragents once, in
 * the constructor. The toolbar buttons all go through Run, which disables the control while a job
 * awaits and turns any exception into a log entry and a message. Choosing a folder or files
 * replaces Files with the result of FilePrepare and binds it to the grid. Sending hands a copy of
 * Files to FileTakeOff, which prepares and then posts, resetting the progress bar for each stage.
 * Afterwards the grid is redrawn and the results are counted from Files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Diadoc.Api.Proto;
using DiadocApiAction.ApiCommand;
using DiadocSenderThree.FileProccecing;
using DiadocSenderThree.Transfer;
using NLog;

namespace DiadocSenderThree
{
    /// <summary>
    /// Sending panel of one organization, opened by OrganizationControl: a folder or files are matched to the
    /// organization's counteragents by the INN in folder or file name (FilePrepare), and the checked ones are sent
    /// in packets (FileTakeOff).
    /// </summary>
    public class SenderFilesControl : UserControl
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 12 };

        public SenderFilesControl(Organization organization)
        {
            Organization = organization;
            Name = "SenderFilesControl";
            // Organization.Boxes must hold at least one box, since First throws on an empty
            // sequence. This happens in the constructor, outside Run's error handling.
            CounterAgents = new OrganizationCommand().GetCounteragentListV3(organization.Boxes.First().BoxId).Counteragents;
            // Unlike the text columns, the check column is not ReadOnly, so ticking a row writes
            // IsChecked back into that FileToSend.
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = nameof(FileToSend.IsChecked), HeaderText = "", Width = 30, AutoSizeMode = DataGridViewAutoSizeColumnMode.None });
            foreach (var (property, header) in new[] { (nameof(FileToSend.FileName), "Файл"), (nameof(FileToSend.DocumentTitle), "Документ"),
                (nameof(FileToSend.AgentShortName), "Контрагент"), (nameof(FileToSend.AgentInn), "ИНН"), (nameof(FileToSend.StatusName), "Состояние"), (nameof(FileToSend.Warnings), "Примечание") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, ReadOnly = true });
            var tools = new ToolStrip();
            tools.Items.Add(new ToolStripLabel($"{organization.ShortName ?? organization.FullName} ({organization.Inn})"));
            tools.Items.Add(new ToolStripButton("Папка...", null, (s, e) => Run(ChooseFolderAsync)));
            tools.Items.Add(new ToolStripButton("Файлы...", null, (s, e) => Run(ChooseFilesAsync)));
            tools.Items.Add(new ToolStripButton("Отправить", Properties.Resources.DoubleNext_16x16, (s, e) => Run(SendAsync)));
            Controls.Add(grid);
            Controls.Add(progressBar);
            Controls.Add(tools);
        }

        public Organization Organization { get; }

        public List<Counteragent> CounterAgents { get; }

        public FileSendList Files { get; private set; } = new FileSendList();

        /// <summary>
        /// Maximum is at least 1, so a count of 0 still gives a valid bar. The Progress is created
        /// on the UI thread and posts each report back to it, and Min caps any report above
        /// Maximum. Example: NewProgress(0) gives Maximum 1, and a report of 5 sets Value to 1.
        /// </summary>
        private Progress<int> NewProgress(int maximum)
        {
            progressBar.Maximum = Math.Max(1, maximum);
            progressBar.Value = 0;
            return new Progress<int>(p => progressBar.Value = Math.Min(p, progressBar.Maximum));
        }

        /// <summary>
        /// Disabling the control disables the toolbar too, so a second job cannot start while this
        /// one awaits. finally re-enables it even after an error. The catch keeps exceptions from
        /// escaping this async void method.
        /// </summary>
        private async void Run(Func<Task> job)
        {
            try
            {
                Enabled = false;
                await job();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                MessageBox.Show(ex.Message, "Отправка через Диадок", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Enabled = true;
            }
        }

        private async Task ChooseFolderAsync()
        {
            using (var dialog = new FolderBrowserDialog { Description = "Папка с подпапками контрагентов (ИНН и КПП в имени)" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    await LoadFilesAsync(Directory.GetFiles(dialog.SelectedPath, "*", SearchOption.AllDirectories).ToList(), dialog.SelectedPath, ModeTransfer.FromFolderMode);
        }

        private async Task ChooseFilesAsync()
        {
            using (var dialog = new OpenFileDialog { Multiselect = true })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    await LoadFilesAsync(dialog.FileNames.ToList(), Path.GetDirectoryName(dialog.FileNames[0]), ModeTransfer.ChoiceMode);
        }

        private async Task LoadFilesAsync(List<string> files, string folder, ModeTransfer mode)
        {
            // The bar is sized to 100, whatever FilePrepare reports. Files is replaced only when
            // preparation completes, and the old list is dropped.
            Files = await new FilePrepare(Organization, CounterAgents).GetParcingInfoAsync(NewProgress(100), files, folder, mode);
            grid.DataSource = Files;
        }

        private async Task SendAsync()
        {
            // ToList gives FileTakeOff a separate list of the current files. The result counts
            // below are read from Files, not from that list.
            var takeOff = new FileTakeOff(Files.ToList());
            await takeOff.PreparationAsync(Organization.Boxes.First().BoxId, NewProgress(Files.Count));
            // ListPost.Count is read after preparation has finished, so the bar is sized to
            // whatever preparation left to post.
            await takeOff.Post(NewProgress(takeOff.ListPost.Count));
            grid.Refresh();
            // Example: 5 files, 3 Sended and 1 Failed give "Отправлено файлов: 3, неудач: 1". A
            // file with any other status appears in neither count.
            MessageBox.Show($"Отправлено файлов: {Files.Count(f => f.Status == SendStatus.Sended)}, неудач: {Files.Count(f => f.Status == SendStatus.Failed)}.", "Отправка через Диадок");
        }
    }
}
