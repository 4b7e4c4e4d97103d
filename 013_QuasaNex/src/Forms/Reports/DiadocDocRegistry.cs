/*
 * Shows the organizations reachable over the current Diadoc connection, gathers their inbound and
 * outbound documents for a chosen date range, and writes one CSV registry per organization into a
 * folder the user picks. The fetch handler fills PumpDocs on a background task, and the registry
 * handler later reads PumpDocs and groups it by organization, so a fetch has to come first.
 * Setting InProgress drives TuningUi, which locks the buttons and the connection panel while
 * either step runs. The closing handler reads InProgress to refuse a user close during a run.
 * GetOrgs reloads the organization list on startup and on every ConnectionChange.
 */
using Autofac;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Documents.Types;
using DiadocApiAction.ApiCommand;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Helpers;
using QuasaNex.Properties;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuasaNex.Forms.Reports
{
    public class DiadocDocRegistry : Form
    {
        /// <summary>
        /// Receives the exception from each organization whose registry could not be built.
        /// </summary>
        internal static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        public DiadocDocRegistry()
        {
            InitializeComponent();
            InitUi();
        }

        /// <summary>
        /// Replaced wholesale by GetOrgs; both button handlers iterate its Organizations.
        /// </summary>
        public OrganizationList OrgList
        {
            get => opgList;
            set => opgList = value;
        }
        /// <summary>
        /// Each document is paired with the organization whose box it was fetched from, so the
        /// registry step can filter by OrgId.
        /// </summary>
        public List<(Document doc, Organization org)> PumpDocs
        {
            get => pumpDocs;
            set => pumpDocs = value;
        }
        private string SelectedPath { get; set; }
        /// <summary>
        /// Assigning this calls TuningUi at once, so it toggles the controls as well as recording
        /// state.
        /// </summary>
        private bool InProgress
        {
            get => inProgress;
            set
            {
                inProgress = value;
                TuningUi(inProgress);
            }
        }
        /// <summary>
        /// Runs once from the constructor, after the designer controls exist, so the connection
        /// control can be docked into panelConnect.
        /// </summary>
        private void InitUi()
        {
            UserControls.DiadocConnect diadocConnect = new UserControls.DiadocConnect
            {
                Dock = DockStyle.Fill
            };
            panelConnect.Controls.Add(diadocConnect);

            GetOrgs();
            DiadocApiAction.DiadocInstance.CurrentApi.ConnectionChange += CurrentApi_ConnectionChange;
            // The saved range bounds are restored only when the setting is non-empty; otherwise
            // the picker keeps its designer state.
            var beginDateStr = LocalSettings.GetValue("DiadocLoadBeginDate");
            if (!string.IsNullOrEmpty(beginDateStr))
            {
                dateTimePickerFrom.Value = DateTime.Parse(beginDateStr);
            }

            var endDateStr = LocalSettings.GetValue("DiadocLoadEndDate");
            if (!string.IsNullOrEmpty(endDateStr))
            {
                dateTimePickerTo.Value = DateTime.Parse(endDateStr);
            }
            labelDownLoad.Text = string.Empty;
        }

        private void CurrentApi_ConnectionChange(object sender, EventArgs e)
        {
            GetOrgs();
        }

        private void GetOrgs()
        {
            // The label shows the organization count, and the text box lists one short name per
            // line.
            OrgList = new OrganizationCommand().GetMyOrganizations();
            labelOrgs.Text = $"В установленном соединении доступно организаций: {OrgList.Organizations.Count}";
            var builder = new StringBuilder();
            foreach (var item in OrgList.Organizations)
            {
                builder.AppendLine(item.ShortName);
            }
            textBoxOrgs.Text = builder.ToString();
        }

        private async void buttonGetDocs_Click(object sender, EventArgs e)
        {
            InProgress = true;

            // While a picker still has the Custom format set by the designer, whose blank pattern
            // shows no date, its value is ignored. The range then defaults to 1 January 2009
            // through one month after now.
            var beginDate = dateTimePickerFrom.Format == DateTimePickerFormat.Custom
                            ? new DateTime(2009, 1, 1)
                            : dateTimePickerFrom.Value;

            var endDate = dateTimePickerTo.Format == DateTimePickerFormat.Custom
                          ? DateTime.Now.AddMonths(1)
                          : dateTimePickerTo.Value;

            // The range is split by the helper with a step of 30; each query below covers one
            // interval from Item1 to Item2.
            var intervals = DateTimeHelper.GetIntervalList(30, beginDate, endDate);

            // Progress<T> captures the UI context when it is created here, so this callback can
            // update the label safely from inside Task.Run.
            var progressPump = new Progress<int>(r =>
            {
                labelPump.Text = $"В списке документов для выгрузки в реестры: {r}";
            });

            var docCommand = new DocumentCommand();
            docCommand.ApiError += DocCommand_ApiError;
            // A fresh list per fetch discards documents from any earlier fetch.
            PumpDocs = new List<(Document doc, Organization org)>();
            labelDownLoad.Text = "Получение списка документов...";

            // Each organization × interval pair makes two queries against the organization's first
            // box, one outbound and one inbound. For example, 3 organizations with 4 intervals
            // make 24 requests. The running count is reported after every interval.
            await Task.Run(() => {
                foreach (var org in OrgList.Organizations)
                {
                    foreach (var dates in intervals)
                    {
                        // Исходящие
                        var outBoundDocuments = docCommand.GetDocuments(org.Boxes.FirstOrDefault().BoxId, "Any.Outbound",
                            null, null, null, dates.Item1, dates.Item2);

                        // A null result adds nothing, and the loop moves on.
                        outBoundDocuments?.ForEach(fe =>
                        {
                            PumpDocs.Add((fe, org));
                        });

                        // Входящие
                        var inBoundDocuments = docCommand.GetDocuments(org.Boxes.FirstOrDefault().BoxId, "Any.Inbound",
                            null, null, null, dates.Item1, dates.Item2);

                        inBoundDocuments?.ForEach(fe =>
                        {
                            PumpDocs.Add((fe, org));
                        });

                        ((IProgress<int>)progressPump).Report(pumpDocs.Count);
                    }
                }
                ((IProgress<int>)progressPump).Report(pumpDocs.Count);
            });
            // This runs after the await, back on the UI thread.
            labelDownLoad.Text = pumpDocs.Count > 0 ? "Получен список документов." : string.Empty;
            InProgress = false;
            // The InProgress setter above has just enabled the button; this turns it back off when
            // the fetch found nothing.
            buttonRegistry.Enabled = PumpDocs.Count > 0;
        }

        private void DocCommand_ApiError(object sender, ApiErrorEventArgs e)
        {
            MessageBox.Show(e.Display);
        }

        /// <summary>
        /// Runs synchronously on the UI thread. Cancelling the folder dialog returns before any
        /// state changes. Otherwise the chosen folder is saved to settings and kept in SelectedPath
        /// for the closing prompt.
        /// </summary>
        private void buttonRegistry_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
            {
                SelectedPath = LocalSettings.Instance.DownloadFilesPath,
                Description = "Выбрать папку для выгрузки файлов с реестрами документов",
            };

            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            LocalSettings.Instance.DownloadFilesPath = folderBrowserDialog.SelectedPath;
            SelectedPath = folderBrowserDialog.SelectedPath;
            InProgress = true;

            // unit counts files written; fail counts organizations whose block threw. The catch
            // logs the error and continues with the next organization.
            int unit = 0;
            int fail = 0;
            foreach (var org in OrgList.Organizations)
            {
                labelUpload.Visible = true;
                labelUpload.Refresh();
                try
                {
                    // Each organization fetches its own counteragent list and document type list,
                    // keyed by its first box.
                    var boxGuid = org.Boxes.FirstOrDefault().BoxIdGuid;
                    var counteragents = new OrganizationCommand().GetCounteragentListV3(boxGuid);
                    var documentType = new ServiceCommand().GetDocumentsType(boxGuid);

                    // Rows are grouped by counteragent box, then by direction. An organization
                    // with no fetched documents still gets a file with no lines.
                    var orderList = PumpDocs.Where(w => w.org.OrgId == org.OrgId)
                           .OrderBy(o => o.doc.CounteragentBoxId).ThenBy(t => t.doc.DocumentDirection);
                    var csv = new StringBuilder();

                    foreach (var doc in orderList)
                    {
                        // The counteragent is first looked up in the list by the box id of each
                        // counteragent's first box. If that fails, it is queried by box id. When
                        // both fail, the result is null and the column stays empty.
                        var counteragent = counteragents.Counteragents.FirstOrDefault(f => f.Organization.Boxes.FirstOrDefault().BoxId == doc.doc.CounteragentBoxId)?.Organization
                                           ?? new OrganizationCommand().GetOrganizationsByBoxId(new[] { doc.doc.CounteragentBoxId }).FirstOrDefault();
                        var direction = doc.doc.DocumentDirection == DocumentDirection.Outbound ? "Исходящий"
                                        : doc.doc.DocumentDirection == DocumentDirection.Inbound ? "Входящий"
                                        : "Неизвестно";
                        // When no type in the list has a matching Name, the raw TypeNamedId is
                        // written instead.
                        var type = documentType.FirstOrDefault(f => f.Name == doc.doc.TypeNamedId)?.Title
                                     ?? doc.doc.TypeNamedId;
                        // Six columns: counteragent, direction, title, type, send time and last
                        // modification time. Only the free-text fields go through CsvField.
                        var line = $"{CsvField(counteragent?.ShortName)}," +
                            $"{direction}," +
                            $"{CsvField(doc.doc.Title)}," +
                            $"{CsvField(type)}," +
                            $"{doc.doc.SendTimestamp:dd.MM.yyyy HH:mm:ss}," +
                            $"{doc.doc.LastModificationTimestamp:dd.MM.yyyy HH:mm:ss}";

                        csv.AppendLine(line);
                    }

                    string path = Path.Combine(folderBrowserDialog.SelectedPath, $"Реестр_{org.Inn}_{DateTime.Now:ddMMyyyyHHmmss}.csv");
                    Byte[] csvBytes = Encoding.UTF8.GetBytes(csv.ToString());
                    // The text is re-encoded from UTF-8 to Encoding.Default, the system ANSI code
                    // page on .NET Framework. This matches the Windows(ANSI) advice shown in the
                    // message below.
                    byte[] fileBytes = Encoding.Convert(Encoding.UTF8, Encoding.Default, csvBytes);
                    File.WriteAllBytes(path, fileBytes);
                    unit++;
                }
                catch (Exception err)
                {
                    _logger.Error(err);
                    fail++;
                }
            }
            labelUpload.Visible = false;

            InProgress = false;

            // A null failMsg adds nothing to the interpolated message.
            string failMsg = fail > 0 ? $"Не создано из-за ошибок: {fail}" : null;
            if (MessageBoxEx.Show(this, $"Формирование файлов реестров завершено.\nСоздано реестров: {unit}.{failMsg}\n\nПри открытии csv-файла в Excel в Мастере текстов рекомендуем указывать:\n- формат данных – разделителями, «запятая»,\n- формат файла – Windows(ANSI).\n\nОткрыть папку с созданными файлами реестров?", "Баланс-2: Архив ЭДО",
                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                Process.Start("explorer.exe", "/expand, \"" + folderBrowserDialog.SelectedPath + "\"");
            }
        }

        /// <summary>
        /// A value that holds a comma, a quote or a line break is put in quotes, its quotes doubled;
        /// any other value is written as it is.
        /// </summary>
        private static string CsvField(string value)
        {
            // A value without a comma, quote or line break, and a null, come back unchanged.
            // Example: Say "Hi", Bob becomes "Say ""Hi"", Bob".
            if (value == null || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// flag true disables the buttons and the connection panel and switches the picture to the
        /// animated resource. Refresh repaints at once, which matters because the registry step
        /// blocks the UI thread.
        /// </summary>
        private void TuningUi(bool flag)
        {
            buttonGetDocs.Enabled = !flag;
            buttonClose.Enabled = !flag;
            buttonRegistry.Enabled = !flag;
            panelConnect.Enabled = !flag;
            pictureBoxProgress.Image = flag ? Resources.ИзДиадок_апрель : Resources.последний_кадр;
            Refresh();

        }


        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only a user close is cancelled during a run; other close reasons go through. Once any
        /// registry folder was chosen, closing offers to open it.
        /// </summary>
        private void DiadocDocRegistry_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (InProgress && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                return;
            }

            if (!string.IsNullOrEmpty(SelectedPath))
            {
                if (MessageBoxEx.Show(this, "Перейти к папке с выгруженными файлами?", "Баланс-2: Архив ЭДО",
                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    Process.Start("explorer.exe", "/expand, \"" + SelectedPath + "\"");
                }
            }
        }

        /// <summary>
        /// Counts the flow as finished when the primary status severity is "Success" or "Error", or
        /// when the status text equals the fixed phrase.
        /// </summary>
        public bool IsFlowFinished(Document item)
        {
            bool flag = false;
            if (item.DocflowStatus.PrimaryStatus.Severity == "Success" || item.DocflowStatus.PrimaryStatus.Severity == "Error")
            {
                flag = true;
            }
            else if (item.DocflowStatus.PrimaryStatus.StatusText == "Документооборот завершен")
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// Backing fields for OrgList, PumpDocs and InProgress.
        /// </summary>
        private OrganizationList opgList;
        private List<(Document, Organization)> pumpDocs;
        private bool inProgress;

        /// <summary>
        /// Container for designer components; it is disposed in Dispose when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panelConnect;
        private Panel panelMain;
        private Label labelOrgs;
        private Button buttonClose;
        private Button buttonRegistry;
        private Button buttonGetDocs;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerTo;
        private QuasaNex.Core.AlteredControl.DateTimePickerClientEdo dateTimePickerFrom;
        private Label label3;
        private Label label2;
        private Label label1;
        private Label labelPump;
        private TextBox textBoxOrgs;
        private PictureBox pictureBoxProgress;
        private Label labelUpload;
        private Label labelDownLoad;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocDocRegistry));
            panelConnect = new Panel();
            panelMain = new Panel();
            textBoxOrgs = new TextBox();
            labelPump = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            buttonClose = new Button();
            buttonRegistry = new Button();
            buttonGetDocs = new Button();
            labelOrgs = new Label();
            pictureBoxProgress = new PictureBox();
            dateTimePickerTo = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            dateTimePickerFrom = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            labelDownLoad = new Label();
            labelUpload = new Label();
            panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxProgress).BeginInit();
            SuspendLayout();
            // 
            // panelConnect
            // 
            panelConnect.Dock = DockStyle.Top;
            panelConnect.Location = new Point(0, 0);
            panelConnect.Name = "panelConnect";
            panelConnect.Size = new Size(800, 71);
            panelConnect.TabIndex = 0;
            // 
            // panelMain
            // 
            panelMain.Controls.Add(labelUpload);
            panelMain.Controls.Add(labelDownLoad);
            panelMain.Controls.Add(pictureBoxProgress);
            panelMain.Controls.Add(textBoxOrgs);
            panelMain.Controls.Add(labelPump);
            panelMain.Controls.Add(label3);
            panelMain.Controls.Add(label2);
            panelMain.Controls.Add(label1);
            panelMain.Controls.Add(dateTimePickerTo);
            panelMain.Controls.Add(dateTimePickerFrom);
            panelMain.Controls.Add(buttonClose);
            panelMain.Controls.Add(buttonRegistry);
            panelMain.Controls.Add(buttonGetDocs);
            panelMain.Controls.Add(labelOrgs);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new Point(0, 71);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(800, 379);
            panelMain.TabIndex = 1;
            // 
            // textBoxOrgs
            // 
            textBoxOrgs.Location = new Point(28, 41);
            textBoxOrgs.Multiline = true;
            textBoxOrgs.Name = "textBoxOrgs";
            textBoxOrgs.ReadOnly = true;
            textBoxOrgs.ScrollBars = ScrollBars.Vertical;
            textBoxOrgs.Size = new Size(296, 149);
            textBoxOrgs.TabIndex = 10;
            // 
            // labelPump
            // 
            labelPump.AutoSize = true;
            labelPump.Location = new Point(25, 221);
            labelPump.Name = "labelPump";
            labelPump.Size = new Size(255, 13);
            labelPump.TabIndex = 9;
            labelPump.Text = "В списке документов для выгрузки в реестры: 0";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(375, 82);
            label3.Name = "label3";
            label3.Size = new Size(19, 13);
            label3.TabIndex = 8;
            label3.Text = "по";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(375, 47);
            label2.Name = "label2";
            label2.Size = new Size(13, 13);
            label2.TabIndex = 7;
            label2.Text = "с";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(375, 18);
            label1.Name = "label1";
            label1.Size = new Size(197, 13);
            label1.TabIndex = 6;
            label1.Text = "Дата отправки/получения документа";
            // 
            // buttonClose
            // 
            buttonClose.Location = new Point(675, 216);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(94, 23);
            buttonClose.TabIndex = 3;
            buttonClose.Text = "Выход";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += buttonClose_Click;
            // 
            // buttonRegistry
            // 
            buttonRegistry.Enabled = false;
            buttonRegistry.Location = new Point(675, 119);
            buttonRegistry.Name = "buttonRegistry";
            buttonRegistry.Size = new Size(94, 71);
            buttonRegistry.TabIndex = 2;
            buttonRegistry.Text = "Создать реестры документов";
            buttonRegistry.UseVisualStyleBackColor = true;
            buttonRegistry.Click += buttonRegistry_Click;
            // 
            // buttonGetDocs
            // 
            buttonGetDocs.Location = new Point(675, 18);
            buttonGetDocs.Name = "buttonGetDocs";
            buttonGetDocs.Size = new Size(94, 83);
            buttonGetDocs.TabIndex = 1;
            buttonGetDocs.Text = "Получить список документов";
            buttonGetDocs.UseVisualStyleBackColor = true;
            buttonGetDocs.Click += buttonGetDocs_Click;
            // 
            // labelOrgs
            // 
            labelOrgs.AutoSize = true;
            labelOrgs.Location = new Point(25, 18);
            labelOrgs.Name = "labelOrgs";
            labelOrgs.Size = new Size(35, 13);
            labelOrgs.TabIndex = 0;
            labelOrgs.Text = "label1";
            // 
            // pictureBoxProgress
            // 
            pictureBoxProgress.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBoxProgress.BackgroundImageLayout = ImageLayout.Center;
            pictureBoxProgress.Image = Resources._1_кадр;
            pictureBoxProgress.Location = new Point(378, 128);
            pictureBoxProgress.Name = "pictureBoxProgress";
            pictureBoxProgress.Size = new Size(216, 195);
            pictureBoxProgress.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxProgress.TabIndex = 15;
            pictureBoxProgress.TabStop = false;
            // 
            // dateTimePickerTo
            // 
            dateTimePickerTo.CustomFormat = " ";
            dateTimePickerTo.Format = DateTimePickerFormat.Custom;
            dateTimePickerTo.Location = new Point(394, 76);
            dateTimePickerTo.Name = "dateTimePickerTo";
            dateTimePickerTo.Size = new Size(200, 20);
            dateTimePickerTo.TabIndex = 5;
            // 
            // dateTimePickerFrom
            // 
            dateTimePickerFrom.CustomFormat = " ";
            dateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            dateTimePickerFrom.Location = new Point(394, 41);
            dateTimePickerFrom.Name = "dateTimePickerFrom";
            dateTimePickerFrom.Size = new Size(200, 20);
            dateTimePickerFrom.TabIndex = 4;
            // 
            // labelDownLoad
            // 
            labelDownLoad.AutoSize = true;
            labelDownLoad.Location = new Point(25, 203);
            labelDownLoad.Name = "labelDownLoad";
            labelDownLoad.Size = new Size(255, 13);
            labelDownLoad.TabIndex = 16;
            labelDownLoad.Text = "В списке документов для выгрузки в реестры: 0";
            // 
            // labelUpload
            // 
            labelUpload.AutoSize = true;
            labelUpload.Location = new Point(25, 266);
            labelUpload.Name = "labelUpload";
            labelUpload.Size = new Size(208, 13);
            labelUpload.TabIndex = 17;
            labelUpload.Text = "Формирование реестров документов...";
            labelUpload.Visible = false;
            // 
            // DiadocDocRegistry
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(panelMain);
            Controls.Add(panelConnect);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DiadocDocRegistry";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Реестры документов из Диадок по организациям на обслуживании";
            FormClosing += DiadocDocRegistry_FormClosing;
            panelMain.ResumeLayout(false);
            panelMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxProgress).EndInit();
            ResumeLayout(false);

        }
    }
}
