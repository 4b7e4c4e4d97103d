/*
 * Lets the user choose Diadoc organizations and run a monitoring session over them through a
 * WatcherDuty instance. On construction the organization tree is built from the current Diadoc
 * connection, and each node is marked uncheckable when it has no usable license or the license
 * document limit is exceeded. The start button sends the checked organizations' first box id,
 * short name and INN to DutyFree.StartDuty, and the same button stops the session later. The grid
 * and the two time labels are bound to DutyFree, so they update from its list and property
 * notifications. The folder list is loaded from LocalSettings as a semicolon-separated string and
 * written back there on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RalleRo.Data.Factories.License;
using RalleRo.Data.Factories.Subject;

using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Download.Diadoc;
using QuasaNex.Download.DiskKomodo;
using QuasaNex.Forms.DiadocWatcher;
using QuasaNex.Properties;

namespace QuasaNex.Forms.DiadocWatcherForm
{
    public partial class DiadocWatcherForm : Form
    {
        /// <summary>
        /// Максимальное количество директорий
        /// </summary>
        private const int MaxDirectoryCount = 5;

        /// <summary>
        /// Single watcher for the form's lifetime; InitData attaches bindings and event handlers to
        /// this instance, so replacing it later would leave them on the old object.
        /// </summary>
        private WatcherDuty DutyFree { get; set; }

        /// <summary>
        /// Filled by GetDataFromDiadoc and read by buttonStart_Click to turn checked OrgId values
        /// into box id, name and INN; rebuilt on every connection change.
        /// </summary>
        private Diadoc.Api.Proto.OrganizationList MyOrganization { get; set; }

        bool inProgress;

        /// <summary>
        /// Setting this keeps the button caption, group caption and tree state in step; the tree is
        /// disabled while monitoring so the checked set cannot change under a running session.
        /// </summary>
        bool InProgress
        {
            get { return inProgress; }
            set
            {
                inProgress = value;
                buttonStart.Text = inProgress ? "Остановить мониторинг" : "Запустить мониторинг";
                groupBoxTakeOff.Text = inProgress ? "Текущий сеанс" : "Остановлен";
                treeViewOrg.Enabled = !inProgress;
            }
        }

        BindingSource binding = new BindingSource();

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public DiadocWatcherForm()
        {
            InitializeComponent();
            // Must run after InitializeComponent because it reads and binds the designer-created
            // controls.
            InitData();
        }

        private void InitData()
        {
            QuasaNex.Forms.UserControls.DiadocConnect diadocConnect = new UserControls.DiadocConnect { Dock = DockStyle.Top };
            Controls.Add(diadocConnect);

            dataGridViewInfo.AutoGenerateColumns = false;

            // Clears the designer placeholder items before loading saved folders;
            // RemoveEmptyEntries drops the trailing separator, so "C:\a;D:\b;" gives two items.
            listBoxDirectories.Items.Clear();
            LocalSettings.Instance.BackgroundPumperDirList.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries)
                .ToList()
                .ForEach(fe => listBoxDirectories.Items.Add(fe));


            // Created before the bindings below, which need a live data source object.
            DutyFree = new WatcherDuty();

            // Labels refresh whenever DutyFree raises PropertyChanged for StartTime or
            // ElapsedTime.
            labelStartTime.DataBindings.Add(new Binding("Text", DutyFree, "StartTime", false, DataSourceUpdateMode.OnPropertyChanged));
            labelStopWatch.DataBindings.Add(new Binding("Text", DutyFree, "ElapsedTime", false, DataSourceUpdateMode.OnPropertyChanged));

            //Добавляем обработку, если изменяется подключение ко всем организациям в Диадок
            DiadocApiAction.DiadocInstance.CurrentApi.ConnectionChange += CurrentApi_ConnectionChange;

            //Получаем доступные организации из Диадок
            GetDataFromDiadoc();

            //Привязываем отслеживаемые организации к grid для мониторинга
            dataGridViewInfo.DataSource = DutyFree.InWatchig;

            // The grid is redrawn on every list change so updated counters become visible.
            DutyFree.InWatchig.ListChanged += InWatchig_ListChanged;

            DutyFree.PropertyChanged += DutyFree_PropertyChanged;

            // Initial state image; DutyFree_PropertyChanged swaps it when InTake changes.
            pictureBoxState.Image = Resources.Speed_fast_stopwatch_timer_icon32x32;
        }

        /// <summary>
        /// Exceptions are swallowed, so a failed image update never reaches the caller raising
        /// PropertyChanged.
        /// </summary>
        private void DutyFree_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "InTake")
                {
                    //Иначе пикчта не произведет перерисовку
                    System.Threading.Thread.Sleep(100);
                    // The check-mark image is shown while InTake is true, the stopwatch image
                    // otherwise.
                    pictureBoxState.Image = (DutyFree.InTake) ? Resources.Check_money_order_payment_sign_icon_32x32 : Resources.Speed_fast_stopwatch_timer_icon32x32;
                    pictureBoxState.Refresh();
                }
            }
            catch { }
        }

        private void InWatchig_ListChanged(object sender, ListChangedEventArgs e)
        {
            //Перерисовываем грид
            dataGridViewInfo.Refresh();
        }

        /// <summary>
        /// При изменении подключения в Диадок
        /// </summary>
        void CurrentApi_ConnectionChange(object sender, EventArgs e)
        {
            // Rebuilds the organization tree so it matches the new connection.
            GetDataFromDiadoc();
        }

        /// <summary>
        /// Получить данные об организациях из Диадок
        /// </summary>
        private void GetDataFromDiadoc()
        {
            try
            {

                // Cleared first so repeated calls do not stack duplicate nodes.
                treeViewOrg.Nodes.Clear();

                //Если нету подключений ко всем организациям, то надо вывести другое сообщение
                if (DiadocApiAction.DiadocInstance.CurrentApi.ConnectionBy == DiadocApiAction.ConnectionMethod.None)
                {
                    // This node has no Tag, so treeViewOrg_BeforeCheck treats it as not checkable;
                    // the organization request below still runs.
                    treeViewOrg.Nodes.Add(new TreeNode("Список организаций пуст") { ToolTipText = "Необходимо установить соединение с действующими организациями" });
                }

                //Получить организации от системы Диадок
                MyOrganization = new DiadocApiAction.ApiCommand.OrganizationCommand().GetMyOrganizations();

                //Получить id организаций
                SubjectFactory mySubj = new SubjectFactory();

                MyOrganization.Organizations.Aggregate(new List<int>(), (o, b) => { o.Add(mySubj.GetDiadocSubjectId(b.OrgId)); return o;
                }).ToArray();

                MyOrganization.Organizations.ForEach(fe =>
                {
                    // The cast to DateTime? makes Max return null for an empty license list
                    // instead of throwing; FirstOrDefault then finds nothing and accessLicense
                    // stays null, marking the node invalid.
                    var maxValidToDate = Licensing.GetAccessibleLicenses(fe.Inn).Max(s => (DateTime?)s.ValidToDate);
                    var accessLicense = Licensing.GetAccessibleLicenses(fe.Inn).FirstOrDefault(f => f.ValidToDate == maxValidToDate);
                    var licenseIsValid = accessLicense != null;
                    // Image index 0 marks a usable organization, 1 a blocked one; the NodeTag
                    // CanChecked flag is what treeViewOrg_BeforeCheck reads.
                    TreeNode t_treeNode = new TreeNode
                    {
                        Text = fe.ShortName,
                        Tag = new NodeTag { OrgId = fe.OrgId, CanChecked = licenseIsValid },
                        BackColor = (licenseIsValid) ? Color.Transparent : Color.PaleTurquoise,
                        ToolTipText = (licenseIsValid) ? fe.FullName : "Отсутствует действующая лицензия",
                        SelectedImageIndex = (!licenseIsValid) ? 1 : 0,
                        ImageIndex = (!licenseIsValid) ? 1 : 0
                    };

                    if (licenseIsValid)
                    {
                        // Even with a valid license, the node is blocked when the stored document
                        // count fails the license limit, e.g. 1200 documents against a maximum of
                        // 1000.
                        var checkCodumentCount = Licensing.CheckLicenseDocCount(accessLicense);
                        if (!checkCodumentCount.Meets)
                        {
                            t_treeNode.Tag = new NodeTag { OrgId = fe.OrgId, CanChecked = false };
                            t_treeNode.BackColor = Color.PaleTurquoise;
                            t_treeNode.ToolTipText = $"Для данной организации количество документов в БД ({checkCodumentCount.CountDocument})\nпревысило лимит по условиям лицензии ({checkCodumentCount.MaxDocument})";
                            t_treeNode.SelectedImageIndex = 1;
                            t_treeNode.ImageIndex = 1;
                        }
                    }
                    // Every organization gets a node; blocked ones stay visible with an
                    // explanatory tooltip.
                    treeViewOrg.Nodes.Add(t_treeNode);
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Когда должны искать документы
        /// </summary>
        private void Pumping_StartProccess(object sender, EventArgs e)
        {
            (sender as PumpingDuty).ListDirs = listBoxDirectories.Items.Cast<string>().ToArray();
        }

        /// <summary>
        /// Раскрыть с трея
        /// </summary>
        private void notifyIconPumper_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores the window from the tray icon only when minimized.
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Добавить директорию
        /// </summary>
        private void buttonAddDir_Click(object sender, EventArgs e)
        {
            // With five folders already listed, no dialog opens.
            if (listBoxDirectories.Items.Count >= MaxDirectoryCount)
            {
                MessageBox.Show("Количество запоминаемых папок загрузки ограничено.", "Список папок", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == DialogResult.OK)
                listBoxDirectories.Items.Add(fbd.SelectedPath);
        }

        /// <summary>
        /// Удалить папку выгрузки
        /// </summary>
        private void buttonRemoveDir_Click(object sender, EventArgs e)
        {
            object selectedItem = listBoxDirectories.SelectedItem;
            listBoxDirectories.Items.Remove(selectedItem);
        }

        /// <summary>
        /// Запустить
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            //Если не выбрана ни одна организация, то нет смысла продолжать работу потока
            if (!InProgress && treeViewOrg.Nodes.Descendants().Count(c => c.Checked) == 0)
            {
                // Checked only when starting; stopping is always allowed even if nothing is
                // checked.
                MessageBox.Show("Не выбраны организации для мониторинга документов.", "Список организаций", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //метод остановки - отменяет поток
            if (InProgress)
            {
                // Stops the watcher first, then updates the UI state through InProgress.
                DutyFree.StopDuty();
                InProgress = false;
            }
            else
            {
                //Получить Id организаций
                IEnumerable<string> orgs = treeViewOrg.Nodes.Descendants().Where(w => w.Checked).Select(s => (s.Tag as NodeTag).OrgId);
                //Информация об организациях
                var arrayOrgInfo = MyOrganization.Organizations.Where(w => orgs.Contains(w.OrgId)).Select(s => (id: s.Boxes.First().BoxId, name: s.ShortName, inn: s.Inn)).ToList();

                // StartDuty returns the names of organizations already busy; a non-empty string
                // means nothing started and InProgress stays false. Each organization is
                // represented by its first box only.
                if (DutyFree.StartDuty(arrayOrgInfo) is string duplicateOrgName && !string.IsNullOrEmpty(duplicateOrgName))
                {
                    MessageBox.Show("Следующие организации уже заняты процессами выгрузки:\n" + duplicateOrgName + "Для большей информации просмотрите список текущих заданий выгрузки.", "Не запущен мониторинг", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                    InProgress = true;
            }
        }

        /// <summary>
        /// Закрытие формы - событие
        /// </summary>
        private void PumperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Если запущен фоновый процесс
            if (InProgress)
            {
                //Нельзя закрывать гладным путем форму
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    // A user close is always refused while monitoring; other close reasons ask,
                    // and answering Yes keeps the form open.
                    MessageBox.Show("Запущен фоновый процесс загрузки документов.\nЗакрыть форму можно только завершив его.", "Идет процесс загрузки", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    //Отменить закрытие формы
                    e.Cancel = true;
                }
                else if (MessageBox.Show("Вы пытаетесь закрыть приложение при запущенном фоновом процессе загрузки документов.\nОтменить закрытие приложения?", "Идет процесс загрузки", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }

            // The folder list is saved even when closing was cancelled above.
            string dirs = String.Empty;

            foreach (string dir in listBoxDirectories.Items)
            {
                // Each folder gets a trailing ';', e.g. two folders give "C:\a;D:\b;", which
                // InitData splits back into two entries.
                dirs += dir + ';';
            }

            LocalSettings.Instance.BackgroundPumperDirList = dirs;
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the same in-progress checks and folder saving apply.
            Close();
        }

        private void buttonSaveInfo_Click(object sender, EventArgs e)
        {
            List<string> protoList = new List<string>();
            // Each line of the protocol text becomes one table row.
            DutyFree.Protocol.ToString().Split(new[] { '\n' }).ToList().ForEach(fe => protoList.Add(fe));

            // The stylesheet is read from the Statistics\css folder under the current directory;
            // if the file is absent, File.ReadAllText throws and no report is written.
            string cssStyle = System.IO.File.ReadAllText(System.IO.Path.Combine(Environment.CurrentDirectory, @"Statistics\css\bootstrap.min.css"));

            System.Text.StringBuilder sb = new System.Text.StringBuilder(@"
                <style>" + cssStyle + @"</style>
                <h4 style=""margin-left: 10px;"">Информация о получении документов</h4>
                <table class=""table table-striped table-success"" style=""width:auto; margin-left: 20px;"">
                <thead>
                    <th>Информация</th>
                </thead>");

            // Protocol lines are inserted into the HTML as they are, without escaping.
            foreach (var fe in protoList) { sb.AppendLine("<tr><td style=\"font-weight: bold;\">" + fe + "</td></td>"); }

            string buff = sb.ToString();

            // The name carries only the date, so saving twice on the same day overwrites the
            // earlier report in the temp folder.
            string destFilename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Мониторинг документов Диадок " + DateTime.Now.ToString("dd.MM.yyyy") + ".html");
            System.IO.File.WriteAllText(destFilename, buff);
            // Opens the report with whatever program the system associates with .html files.
            System.Diagnostics.Process.Start(destFilename);
        }

        private void treeViewOrg_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Programmatic changes (Action Unknown) pass through; a user check on a node whose tag
            // is missing or has CanChecked false is cancelled.
            if(e.Action != TreeViewAction.Unknown && !((e.Node.Tag as NodeTag)?.CanChecked ?? false))
            {
                e.Node.Checked = false;
                e.Cancel = true;
            }
        }

        private void notifyIconPumper_Click(object sender, EventArgs e)
        {

        }
    }
}
