/*
 * Downloads Diadoc documents for the organizations a user ticks in a tree, over a chosen date
 * range, and stores them in the program's database. The constructor restores the API connection
 * state and the saved options. The tree-check handlers enable the load button only while some
 * organization node is ticked. buttonLoad_ClickAsync starts a run, or cancels the one in progress,
 * and records it as a background mission. LoadDocumentsAsync runs per organization on a worker
 * task: license check, inbound and outbound fetch per date window, filtering, an optional rescan
 * of earlier documents, counteragent sync, and a split into additions and updates. Back on the UI
 * thread it prepares, saves and reports them. The timer tick, the load steps and the click handler
 * share ProccessMessage, stopwatch, Loging, Statistic and the cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using RalleRo;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.General;
using RalleRo.Data.Factories.License;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.License;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Download.Diadoc;
using QuasaNex.Download.Background;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Events;
using DiadocApiAction;
using QuasaNex.Properties;
using TextReader;
using RalleRo.Data.Factories.Tasks;
using Diadoc.Api.Proto.Documents;
using RalleRo.Data.Factories;
using QuasaNex.UserActivity.Logger;
using QuasaNex.Domain.Items.Security.Logger;
using DiadocApiAction.ApiCommand;
using static DiadocApiAction.DiadocInstance;

namespace QuasaNex.Forms.DiadocDownloadForms
{
    public partial class DiadocDownload : Form
    {
        /// <summary>
        /// Recreated at the start of every run. Holds one row per mailbox whose counters the
        /// filters and classification steps increment, and at the end it is rendered into the HTML
        /// report kept in DownInfo.
        /// </summary>
        private DiadocDownloadStatistic Statistic { get; set; }
        /// <summary>
        /// License schemes that both ValidateMaxDocCount overloads search by INN, picking the entry
        /// with the latest ValidToDate.
        /// </summary>
        private List<LicenseScheme> Lics { get; set; }

        /// <summary>
        /// Organizations known to the form; LoadDocumentsAsync processes only those whose OrgId
        /// matches a ticked level-1 tree node.
        /// </summary>
        private List<SubjectDiadocRow> subjectList;
        private bool isDiadocConnect;
        /// <summary>
        /// Every assignment, even of the same value, recolours the status label, replaces its text
        /// with CurrentApi.ConnectStatus, swaps the status icon and calls TakeOrgList, so
        /// reconnecting through buttonConnect also reloads the organization list.
        /// </summary>
        private bool IsDiadocConnect
        {
            get { return isDiadocConnect; }
            set
            {
                isDiadocConnect = value;
                labelDiadocConnection.ForeColor = isDiadocConnect
                    ? Color.Green
                    : Color.Black;
                labelDiadocConnection.Text = CurrentApi.ConnectStatus;
                pictureBox2.Image = isDiadocConnect
                   ? Resources.State_Validation_Valid_48x48
                   : Resources.State_Validation_Warning_48x48;

                TakeOrgList();
            }
        }

        private bool inProgress;
        /// <summary>
        /// Setting this flag reconfigures the controls through TuningControls; the load button
        /// reads it to decide between starting and cancelling, and FormClosing reads it to block a
        /// user close.
        /// </summary>
        private bool InProgress
        {
            get { return inProgress; }
            set
            {
                inProgress = value;
                TuningControls(inProgress);
            }
        }

        /// <summary>
        /// While a run is active the connection button, tree, date controls and Close button are
        /// disabled, but buttonLoad stays enabled because it becomes the cancel button; its caption
        /// and the progress animation switch with the flag.
        /// </summary>
        private void TuningControls(bool flag)
        {
            buttonConnect.Enabled = !flag;
            treeViewOrg.Enabled = !flag;

            comboBoxDate.Enabled =
                dateTimePickerBegin.Enabled =
                    dateTimePickerEnd.Enabled =
                        btnClose.Enabled = !flag;
            buttonLoad.Text = flag ? "Отменить получение" : "Получить документы";
            pictureBoxProgress.Image = flag ? Resources.ИзДиадок_апрель : Resources.последний_кадр;
        }

        /// <summary>
        /// Created anew for each run in buttonLoad_ClickAsync; a second click on buttonLoad while
        /// InProgress calls Cancel on it.
        /// </summary>
        private CancellationTokenSource cancelTokenSource;
        private CancellationToken loadToken;
        /// <summary>
        /// Created on each click with a one-second interval; its Tick handler redraws
        /// labelStepsAndTiming from ProccessMessage and the stopwatch.
        /// </summary>
        private System.Windows.Forms.Timer _timer { get; set; }

        private Stopwatch stopwatch { get; set; }
        /// <summary>
        /// Text of the current phase; LoadDocumentsAsync and the error handlers write it,
        /// _timer_Tick reads it.
        /// </summary>
        private string ProccessMessage;
        /// <summary>
        /// Run log, recreated when a run starts and handed to BackgroundMission.FixMission in the
        /// click handler's finally block, whatever the outcome.
        /// </summary>
        private StringBuilder Loging { get; set; }
        private bool IsNotLicenseOrg;

        private ToolTip toolTip;
        /// <summary>
        /// Id of the background mission created for the current run; stored with each mailbox's
        /// unloading info and used to close the mission.
        /// </summary>
        private int missId;
        /// <summary>
        /// Consulted during counteragent sync to find the first box of each selected organization
        /// by OrgId.
        /// </summary>
        private OrganizationList orgList;
        /// <summary>
        /// HTML report of the last completed run; it stays empty until a run finishes, and the info
        /// button refuses to open it while empty.
        /// </summary>
        private StringBuilder DownInfo = new StringBuilder();

        /// <summary>
        /// The Russian UI strings stay as they are; index 1 of comboBoxDate selects the mode in
        /// which GetIntervalList produces DateTime bounds instead of date strings.
        /// </summary>
        public DiadocDownload()
        {
            InitializeComponent();

            comboBoxDate.SelectedIndex = 1;
            dateTimePickerBegin.Value = DateTime.Today.AddMonths(-1);

            treeViewOrg.BackColor = Constants.ColorControlBackground;
            panel1.BackColor = Constants.ColorPanelBackground;
            BackColor = Constants.ColorPanelBackground;

            // Only when no token exists yet is an automatic Diadoc initialisation attempted, after
            // which the client-id check result is appended to the status label.
            if (CurrentApi.AuthToken == null)
            {
                CurrentApi.AutoInitDiadoc();
                if (!DiadocInstance.IsValidClientId)
                {
                    labelDiadocConnection.Text += "\nКлюч доступа к Диадок не прошел проверки.";
                }
            }

            // Goes through the property setter, so the status label, icon and organization tree
            // are all refreshed here.
            IsDiadocConnect = !string.IsNullOrEmpty(CurrentApi.AuthToken);
            var beginDate = LocalSettings.Instance.DiadocLoadBeginDate;
            // The stored begin and end dates of the last successful run are shown in the "Ранее"
            // group; a missing value shows a placeholder text.
            labelEarlyStart.Text = beginDate.HasValue ? "c " + beginDate.Value.ToLongDateString() : "c (нет даты)";
            var finishDate = LocalSettings.Instance.DiadocLoadEndDate;
            labelEarlyFinish.Text = finishDate.HasValue ? "по " + finishDate.Value.ToLongDateString() : "по (нет даты)";

            // The pickers default to offsets back from today; with BackgroundShiftStart 30 and
            // BackgroundShiftFinish 0 the range is today minus 30 days up to today.
            dateTimePickerBegin.Value = DateTime.Today.AddDays(LocalSettings.Instance.BackgroundShiftStart * (-1));
            dateTimePickerEnd.Value = DateTime.Today.AddDays(LocalSettings.Instance.BackgroundShiftFinish * (-1));

            checkBoxRecognizeBmpText.Checked = LocalSettings.Instance.RecognizeBmpText;
            checkBoxLoadOnlyFinishedDoc.Checked = LocalSettings.Instance.LoadOnlyFinishedDocs;
            // The menu items mirror the two checkboxes and three further settings; setting Checked
            // here raises their CheckedChanged handlers, which write the same values back into
            // LocalSettings.
            ToolStripMenuItemGetText.Checked = LocalSettings.Instance.RecognizeBmpText;
            ToolStripMenuItemDocComplete.Checked = LocalSettings.Instance.LoadOnlyFinishedDocs;
            ToolStripMenuItemDocReject.Checked = LocalSettings.Instance.NotRevoked;
            ToolStripMenuItemLoadRejectRequest.Checked = LocalSettings.Instance.LoadRecipientSignatureRequestRejected;
            ToolStripMenuItemEarlyDoc.Checked = LocalSettings.Instance.UpdateEarlyDoc;
            ClearLabels();

            // The parameters drop-down is visible only when ApplicationProperty.IsDebug is true.
            toolStripSplitButtonParams.Visible = ApplicationProperty.IsDebug ? true : false;
        }

        /// <summary>
        /// Blanks every progress label so a new run does not show the previous run's counts.
        /// </summary>
        private void ClearLabels()
        {
            labelQueue.Text = string.Empty;
            labelAdded.Text = string.Empty;
            labelError.Text = string.Empty;
            labelToDownload.Text = string.Empty;
            labelCurrent.Text = string.Empty;
            labelUpdate.Text = string.Empty;
            labelStepsAndTiming.Text = string.Empty;
        }


        /// <summary>
        /// Walks the user's own organizations, lists the documents of each one's first box and
        /// fetches each document again by message and entity id; it blocks the caller on the async
        /// result through .Result.
        /// </summary>
        private void Test()
        {
            var db = new OrganizationCommand();
            var myorg = db.GetMyOrganizations();

            foreach (var org in myorg.Organizations)
            {
                var cnt = new DocumentCommand();
                var dlist = cnt.GetDocumentsAsync(org.Boxes.FirstOrDefault()?.BoxId, null, null, null, null, null, null, null, null, null, false);
                var docs = dlist.Result.Documents;

                foreach (var doc in docs)
                {
                    var oo = new DocumentCommand();
                    var bb = oo.GetDocument(org.Boxes.FirstOrDefault()?.BoxId, doc.MessageId, doc.EntityId);

                    var deps = org.Departments;
                }
            }
        }

        /// <summary>
        /// Recursively sets every descendant to the given state; these programmatic changes raise
        /// AfterCheck with TreeViewAction.Unknown, which treeViewOrg_AfterCheck ignores, so the
        /// cascade does not re-enter itself.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    // If the current node has child nodes, call the CheckAllChildsNodes method recursively.
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }

        }

        /// <summary>
        /// Starts and ends on the UI thread; the fetching and classifying block runs inside
        /// Task.Run, and its label updates go through Progress objects created here, so they run
        /// back on the UI thread. Cancellation surfaces as OperationCanceledException from
        /// ThrowIfCancellationRequested or from LoadAsync and is handled by the caller.
        /// </summary>
        private async Task LoadDocumentsAsync(CancellationToken token)
        {
            ClearLabels();
            Statistic = new DiadocDownloadStatistic();
            ProccessMessage = "Получение документов из Диадок ...";
            _logger.Info(ProccessMessage);
            // Called directly so the phase text appears at once instead of after the first timer
            // tick; it relies on the stopwatch the click handler has already started.
            _timer_Tick(null, null);
            InProgress = true;

            // listNode holds the flattened descendants returned by GetNodes for the last top-level
            // node iterated.
            List<TreeNode> listNode = null;
            foreach (TreeNode node in treeViewOrg.Nodes)
            {
                listNode = GetNodes(node);
            }

            List<string> listOrgIds = new List<string>();
            // Level 1 nodes are organizations; their Tag is a NodeTag carrying the OrgId that is
            // matched against subjectList.
            foreach (var item in listNode.Where(w => w.Checked && w.Level == 1))
            {
                listOrgIds.Add(((NodeTag)item.Tag).OrgId);
                _logger.Info("Узел дерева, выбранный для загрузке " + item.Name);
            }

            // Refresh repaints the form before the long background work begins.
            labelToDownload.Text = $"Запрос к системе Диадок..";
            Refresh();

            var diadocDocSrv = new DiadocDocument(Statistic);
            // With 30 each window covers 31 days; see GetIntervalList for the split.
            var dateIntervals = GetIntervalList(30);
            var docCommand = new DocumentCommand();
            docCommand.ApiError += DocCommand_ApiError;
            int docCount = 0;
            int notFinished = 0;
            int requestRejected = 0;
            var excl = 0;

            // An empty or null field leaves its label untouched, so a report can update just one
            // of the two labels.
            IProgress<ProgressInfo> progress1 = new Progress<ProgressInfo>(info =>
            {
                if (!string.IsNullOrEmpty(info.LabelToDownload))
                { labelToDownload.Text = info.LabelToDownload; }

                if (!string.IsNullOrEmpty(info.LabelCurrent))
                { labelCurrent.Text = info.LabelCurrent; }
            });

            var actual = 0;

            // These two lists collect work from all selected organizations and are processed only
            // after the background loop ends; updates and additions are kept apart because they go
            // through UpdateAsync and LoadAsync respectively.
            var listUpdTuple = new List<(Document, DiadocBoxes)>();
            var listAddTuple = new List<(Document, DiadocBoxes)>();

            await Task.Run(async () =>
            {
                foreach (var item in subjectList.Where(w => listOrgIds.Contains(w.OrgId)))
                {
                    // Проверка лицензионных ограничений
                    var licenseDocCount = ValidateMaxDocCount(item);
                    // An organization whose stored document count already exceeds its license
                    // limit is skipped with a warning, and the loop moves on to the next
                    // organization.
                    if (!licenseDocCount.Meets)
                    {
                        MessageBox.Show($"Количество документов в БД ({licenseDocCount.CountDocument}) превышает ограничение ({licenseDocCount.MaxDocument}), установленное в лицензии для ИНН {item.Inn}.\n\nПроцесс получения новых документов остановлен.\n\nНеобходимо обратиться к Вашему менеджеру по предоставлению услуг данного ПО.", "Проверка лицензионного ограничения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                    // Проверка допустимости запроса к системе Diadoc
                    _logger.Info("Проверка ключа доступа к Diadoc Api");
                    // The access check uses the organization's first box; if it fails, that
                    // organization is skipped.
                    bool available = new ApiCommand().CheckClientId(item.Boxes.FirstOrDefault().BoxId);
                    if (!available)
                    {
                        MessageBox.Show($"Ошибка доступа к документам организации {item.ShortName}.",
                        "Доступ запрещен",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }

                    UserActionLogger.Obj.Write(UserActionType.DiadocDownload, "Получение документов организации " + item.ShortName);

                    ProccessMessage = $"Получение списка документов для {item.ShortName}";
                    _logger.Info(ProccessMessage);
                    var startTime = DateTime.Now;
                    int countDoc = 0;
                    var diadocOrgSrv = new DiadocOrganization();
                    // Creates the statistics row for this mailbox; the filter branches below
                    // increment its counters.
                    var statRow = diadocDocSrv.AddNewStatRow(item.ShortName, item.Boxes.FirstOrDefault()?.BoxId);
                    Loging.AppendLine("");

                    // When NotRevoked is true the plain filters "Any.Outbound" and "Any.Inbound"
                    // are sent; when false "NotRevoked" is appended, giving
                    // "Any.OutboundNotRevoked" and "Any.InboundNotRevoked".
                    var filterAnyOutbound = $"Any.Outbound{(LocalSettings.Instance.NotRevoked ? String.Empty : "NotRevoked")}";
                    var filterAnyInbound = $"Any.Inbound{(LocalSettings.Instance.NotRevoked ? String.Empty : "NotRevoked")}";

                    // Documents of this organization that pass every filter, each paired with the
                    // organization's first box.
                    var list = new List<(Document, DiadocBoxes)>();
                    foreach (var interval in dateIntervals)
                    {
                        var docs = new List<Document>();
                        var boxList = (item.Boxes);

                        // Each interval fills either its two DateTime slots or its two string
                        // slots, depending on comboBoxDate, so the same call serves both date
                        // modes.
                        var outbound = docCommand.GetDocuments(boxList.FirstOrDefault().BoxId, filterAnyOutbound, null, null, null, interval.Item1, interval.Item2, interval.Item3, interval.Item4, null, false);
                        if (outbound != null)
                            docs.AddRange(outbound);
                        var inbound = docCommand.GetDocuments(boxList.FirstOrDefault().BoxId, filterAnyInbound, null, null, null, interval.Item1, interval.Item2, interval.Item3, interval.Item4, null, false);
                        if (inbound != null)
                            docs.AddRange(inbound);

                        // The exclusion list is reloaded for every date window.
                        var exclus = LocalSettings.GetFileExclusionList();
                        countDoc += docs.Count;
                        foreach (var doc in docs)
                        {
                            // ListDiadocTypes is a semicolon-separated list with empty parts
                            // dropped, so "A;;B" gives two types; an empty setting gives no
                            // entries and disables type filtering.
                            string[] nnn = LocalSettings.Instance.ListDiadocTypes
                               .Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                            if (nnn.Length > 0 && !nnn.Any(a => doc.TypeNamedId == a))
                            {
                                statRow.TypeFiltered++;
                                continue;
                            }
                            // With this option only documents whose primary status counts as
                            // finished are kept, plus those whose status text is one of the two
                            // annulment-pending texts; all others are counted as not finished and
                            // dropped.
                            if (LocalSettings.Instance.LoadOnlyFinishedDocs)
                            {
                                var notComplited = new string[] { "Ожидается аннулирование", "Требуется аннулирование" };
                                var dfStatus = doc.DocflowStatus;
                                var finished = DbGeneral.IsStatusFinished(FlowType.Diadoc, dfStatus.PrimaryStatus.Severity,
                                    dfStatus.PrimaryStatus.StatusText);
                                if (!finished && !notComplited.Contains(dfStatus.PrimaryStatus.StatusText))
                                {
                                    notFinished++;
                                    statRow.NotFinishedDocument++;
                                    continue;
                                }
                            }
                            // Unless the setting allows them, documents whose status says either
                            // side refused to sign are dropped and counted as rejected.
                            if (!LocalSettings.Instance.LoadRecipientSignatureRequestRejected)
                            {
                                var statusText = new string[] { "Контрагент отказал в подписи", "Отказано в подписи контрагенту" };
                                var dfStatus = doc.DocflowStatus;
                                if (statusText.Contains(dfStatus.PrimaryStatus.StatusText))
                                {
                                    requestRejected++;
                                    statRow.RequestRejected++;
                                    continue;
                                }
                            }
                            // Each exclusion pattern is compared with the file name in lower case;
                            // the first match excludes the document.
                            bool isExcl = false;
                            foreach (FileExclusion ex in exclus)
                            {

                                if (PatternMatcher.StrictMatchPattern(ex.FileExclusionProp.ToLower(), doc.FileName.ToLower()))
                                {
                                    isExcl = true;
                                    break;
                                }
                            }
                            if (isExcl)
                            {
                                excl++;
                                statRow.FilteredDocument++;
                                continue;
                            };
                            list.Add((doc, boxList.FirstOrDefault()));
                        }

                        // Counts every document fetched for the window, including the ones
                        // filtered out above.
                        statRow.ExistsDocument += docs.Count;
                        _logger.Info($"К загрузке после исключений {list.Count} в ящике {boxList.FirstOrDefault().Title}");
                        // docCount is increased inside the interpolation, so the label shows a
                        // running total across all windows and organizations.
                        progress1.Report(new ProgressInfo
                        {
                            LabelToDownload = $"Найдено в системе Диадок {(docCount += docs.Count)} документов"
                        });

                        // Cancellation is checked once per date window, after its documents are
                        // filtered.
                        token.ThrowIfCancellationRequested();
                    }
                    // Вызов механизма проверки изменения ранее загруженных документов
                    if (LocalSettings.Instance.UpdateEarlyDoc)
                    {
                        // Диапазон дат за предыдущий период
                        var newDateBegin = dateTimePickerBegin.Value;
                        // The lag is subtracted from the begin date, so this value is the start of
                        // the rescan; with begin 1 March and EarlyDocDaysLag 10 it is 19 February,
                        // and events are read from there up to the end picker.
                        var newDateEnd = newDateBegin.AddDays(-LocalSettings.Instance.EarlyDocDaysLag);

                        ProccessMessage = "Проверка обновлений для ранее полученных документов..";
                        _logger.Info(ProccessMessage);

                        // Each returned tuple is used as entity id, message id and an optional
                        // timestamp, matching the comparisons below.
                        var aa = diadocDocSrv.FetchUpdatedDocEvents(item.Boxes.First().BoxId, newDateEnd, dateTimePickerEnd.Value, out string lastevent);
                        var earlyUpdate = 0;
                        foreach (var doc in aa)
                        {
                            // Если событие уже есть в списке для загрузки, то нет смысла проверят дату
                            if (list.Any(a => a.Item1.MessageId == doc.Item2 && a.Item1.EntityId == doc.Item1) == false)
                            {
                                // A document Diadoc no longer returns is skipped.
                                var docFromDiadoc = docCommand.GetDocument(item.Boxes.First().BoxId, doc.Item2, doc.Item1);
                                if (docFromDiadoc == null)
                                    continue;
                                var diadocTime = docFromDiadoc.LastModificationTimestamp;
                                // Выполнить для документов, которые давно загружены,
                                // но изменились в указанном периоде
                                if (doc.Item3 != null && diadocTime < doc.Item3.GetValueOrDefault())
                                {
                                    list.Add((docFromDiadoc, item.Boxes.First()));
                                    earlyUpdate++;
                                }
                            }
                        }
                        // Documents added by the rescan are also counted in ExistsDocument.
                        statRow.ExistsDocument += earlyUpdate;
                    }
                    // Records which period was requested for this box under the current mission
                    // id.
                    new DiadocUnloadingFactory().SetUnloadingInfo(new DiadocUnloadingDom()
                    {
                       BoxId= item.Boxes.FirstOrDefault().BoxId, 
                        MissionId = missId,
                        StartTime = dateTimePickerBegin.Value, FinishTime = dateTimePickerEnd.Value
                    });
                    Loging.AppendLine("Ящик Диадок " + item.Boxes.FirstOrDefault().Title + ". Начата загрузка в " + startTime.ToString());
                    Loging.AppendLine($"Найдено в ящике Диадок документов за период с {dateTimePickerBegin.Value.ToString()} по {dateTimePickerEnd.Value.ToString()}: {countDoc}");
                    // Обновляем справочник организаций
                    {
                        ProccessMessage = "Синхронизация справочника организаций";
                        _logger.Info(ProccessMessage);
                        var cntCommand = new OrganizationCommand();
                        var ids = list.Select(s => s.Item1.CounteragentBoxId).Distinct().ToArray();
                        // Полный справочник всех найденных контрагентов
                        var allOrglist = new List<Organization>();
                        // The loop covers every selected organization, not only the current one,
                        // so counteragents of all selected organizations are saved again on each
                        // pass of the outer loop.
                        foreach (var item2 in listOrgIds)
                        {
                            // The organization's first box in orgList is its main box, and its
                            // counteragent list is requested through that box.
                            var mainBoxId = orgList.Organizations.FirstOrDefault(f => f.OrgId == item2)
                                .Boxes.First().BoxIdGuid;
                            var orgs = cntCommand.GetCounteragentListV3(mainBoxId);
                            allOrglist.AddRange(orgs.Counteragents.Select(s => s.Organization));
                        }

                        var org = new DiadocOrganization();
                        _logger.Info("Cохранение контрагентов в БД ...");
                        foreach (Organization o in allOrglist)
                        {
                            // Each counteragent is converted into a subject row and saved, before
                            // any document that refers to it is stored.
                            var row = org.GetSubjectRow(o, false);
                            org.SaveOrganization(row);
                        }
                        _logger.Info("Cохранение контрагентов в БД завершено");
                    }

                    ProccessMessage = $"Загрузка документов из Диадок";
                    _logger.Info(ProccessMessage);

                    var actualCounter = 0;
                    var totalCounter = 0;
                    totalCounter = list.Count;

                    var listTempUpd = new List<(Document, DiadocBoxes)>();
                    var listTempAdd = new List<(Document, DiadocBoxes)>();

                    foreach (var doc in list)
                    {
                        (DiadocDocumentPresence status, DateTime? TimeStamp) fromDa = diadocDocSrv.ExistsDocument(doc.Item1.EntityId, doc.Item1.CounteragentBoxId, doc.Item1.MessageId);
                        // The statistics row is matched by box id and is only touched when the
                        // document is already current.
                        var statTmp = Statistic.Items.FirstOrDefault(f => f.BoxId == doc.Item2.BoxId);
                        // TimeStamp is read as non-null whenever the status is Presence. An older
                        // local timestamp means Diadoc holds a newer version.
                        var timeSmall = fromDa.status == DiadocDocumentPresence.Presence && fromDa.TimeStamp.Value < doc.Item1.LastModificationTimestamp;

                        if (fromDa.status == DiadocDocumentPresence.None || timeSmall)
                        {
                            // The document is fetched again by box, message and entity id, and
                            // this fetched object, not the list entry, is what gets queued.
                            var document = docCommand.GetDocument(doc.Item2.BoxId, doc.Item1.MessageId, doc.Item1.EntityId);
                            if (timeSmall)
                                listTempUpd.Add((document, doc.Item2));
                            else
                                listTempAdd.Add((document, doc.Item2));
                        }
                        else
                        {
                            statTmp.ActualDocument++;
                            actual++;
                        }
                        progress1.Report(new ProgressInfo { LabelToDownload = $"Проверено состояние документов: {++actualCounter} из {totalCounter}" });
                        token.ThrowIfCancellationRequested();
                    }
                    // Updates are queued without regard to the license cap; only additions are
                    // limited below.
                    listUpdTuple.AddRange(listTempUpd);
                    // Лицензионное ограничение на количество документов в БД
                    licenseDocCount = ValidateMaxDocCount(item);
                    if (!licenseDocCount.NonLimit)
                    {
                        // Compares against all candidates in list, not only additions. For
                        // example, 950 stored, a limit of 1000 and 80 candidates give 1030, so the
                        // user is asked; on Yes the first 50 additions are taken, on No none are.
                        // Either way, continue skips the uncapped AddRange below.
                        if (licenseDocCount.CountDocument + list.Count > licenseDocCount.MaxDocument)
                        {
                            if (MessageBox.Show($"Проверка лицензионного ограничения на количество документов в БД архива у организации {item.ShortName}, ИНН {item.Inn}.\n\n" +
                                $"При выполнении операции должно быть добавлено документов – {list.Count}." +
                                $" В итоге будет превышено ограничение на общее количество добавляемых документов в БД архива в течение действия лицензии" +
                                $"\n\nПродолжить для добавления документов, количество которых не превышает лицензионное ограничение?"
                                , "Проверка лицензионного ограничения ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                var addTen = licenseDocCount.MaxDocument - licenseDocCount.CountDocument;
                                List<(Document, DiadocBoxes)> loadSpace = listTempAdd.Take(addTen).ToList();
                                listAddTuple.AddRange(loadSpace);
                            }

                            continue;
                        }
                    }
                    listAddTuple.AddRange(listTempAdd);
                }
            });

            // From here on the code runs back on the UI thread.
            ProccessMessage = $"Обработка и сохранение документов в БД";
            _logger.Info(ProccessMessage);

            // This progress callback and the next one do nothing; progress during preparation is
            // not shown.
            var progress2 = new Progress<int>(per => { });

            // Additions and updates are prepared one after the other, and the prepared lists are
            // what LoadAsync and UpdateAsync consume.
            var listAdd = await diadocDocSrv.PrepareDocumentAsync(progress2, listAddTuple);
            var progress3 = new Progress<int>(per => { });
            var listUpd = await diadocDocSrv.PrepareDocumentAsync(progress3, listUpdTuple);

            // The tuple carries, in order, the queued, added and failed counts.
            var progressSave = new Progress<(int, int, int)>(per =>
            {
                labelQueue.Text = $"Документов в очереди получения: {per.Item1}";
                labelAdded.Text = $"Документов добавлено: {per.Item2}";
                labelError.Text = $"Не удалось получить: {per.Item3}";
            });

            labelUpdate.Text = "Документов обновлено: " + 0;
            var progressUpd = new Progress<int>(pre =>
            {
                labelUpdate.Text = $"Документов обновлено: {pre}";
            });

            // Only the save of new documents receives the token; UpdateAsync is called without
            // one, so cancellation is not passed to the update step.
            var okAdded = await diadocDocSrv.LoadAsync(progressSave, listAdd, checkBoxAttachment.Checked, token);
            _logger.Info($"Записано в БД всего {okAdded}");

            int updDocPairsId = await diadocDocSrv.UpdateAsync(progressUpd, listUpd, checkBoxAttachment.Checked);
            _logger.Info($"Обновлено в БД всего {updDocPairsId}");

            // These dates are reached only when a run completes without an exception; the
            // constructor shows them as the earlier range the next time the form opens.
            LocalSettings.Instance.DiadocLoadBeginDate = dateTimePickerBegin.Value;
            LocalSettings.Instance.DiadocLoadEndDate = dateTimePickerEnd.Value;

            ProccessMessage = "Получение документов из Диадок завершено за ";
            // Clearing InProgress re-enables the controls before the summary message box is shown.
            InProgress = false;
            stopwatch.Stop();
            labelCurrent.Text = $"Документов всего: добавлено - {okAdded}, обновлено - {updDocPairsId}, не нуждаются в обновлении - {actual}";
            labelCurrent.Refresh();
            _logger.Info("Получение документов из Диадок завершено");
            _logger.Info(labelCurrent.Text);
            MessageBox.Show("Получение документов из Диадок завершено.",
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

            Loging.AppendLine($"Результат обработки документов - добавлено: {okAdded}, обновлено: {updDocPairsId}, не нуждаются в обновлении: {actual}");
            Loging.AppendLine("---");
            // Replaces the previous report; the info button writes this text to an HTML file.
            DownInfo = Statistic.BuildDownloadReportHtml(dateTimePickerBegin.Value, dateTimePickerEnd.Value);
        }

        // Проверка допустимого количества документов в соответствии с лицензией.
        // true если превышения нет.
        private (bool, bool) ValidateMaxDocCount(SubjectDiadocRow item, int addcount = 0)
        {
            try
            {
                (bool, bool) tuple = (true, false);
                // Последняя дата действия лицензии для ИНН
                var selectedDate = Lics
                    .Where(w => w.Inn == item.Inn)
                    .Select(s => s.ValidToDate).Max();

                var licSelected = Lics
                    .Where(f => f.Inn == item.Inn && f.ValidToDate == selectedDate)
                    .FirstOrDefault();

                if (licSelected != null)
                {
                    var licenseDocCount = Licensing.CheckLicenseDocCount(licSelected);
                    if (!licenseDocCount.NonLimit)
                    {
                        if (!licenseDocCount.Meets)
                        {
                            MessageBox.Show($"Количество документов в БД ({licenseDocCount.CountDocument}) превышает ограничение ({licenseDocCount.MaxDocument}), установленное в лицензии для ИНН {licSelected.Inn}.\n\nПроцесс получения новых документов остановлен.\n\nНеобходимо обратиться к Вашему менеджеру по предоставлению услуг данного ПО.", "Проверка лицензионного ограничения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            tuple.Item1 = false;
                        }
                        else if (addcount != 0 && (licenseDocCount.CountDocument + addcount) > licenseDocCount.MaxDocument)
                        {
                            var info = System.Windows.Forms.MessageBox.Show($"Проверка лицензионного ограничения на количество документов в БД архива у организации {licSelected.OrgName}, ИНН {licSelected.Inn}.\n\n" +
                                $"При выполнении операции должно быть добавлено документов – {addcount}." +
                                $" В итоге будет превышено ограничение на общее количество добавляемых документов в БД архива в течение действия лицензии" +
                                $"\n\nПродолжить для добавления документов, количество которых не превышает лицензионное ограничение?"
                                , "Проверка лицензионного ограничения ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // Continue for selected documents only 
                            tuple.Item1 = false;
                            tuple.Item2 = info == DialogResult.Yes;
                        }
                    }
                }
                else
                {
                    MessageBox.Show($"Не найдена действующая лицензия для ИНН {item.Inn}.\n\nНеобходимо обратиться к Вашему менеджеру по предоставлению услуг данного ПО.", "Не найдена лицензия", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tuple.Item1 = false;
                }
                return tuple;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return (false, false);
            }
        }

        // Проверка допустимого количества документов в соответствии с лицензией
        private LicenseDocCount ValidateMaxDocCount(SubjectDiadocRow item)
        {
            LicenseDocCount countDocument = null;

            // Последняя дата действия лицензии для ИНН
            var selectedDate = Lics
                .Where(w => w.Inn == item.Inn)
                .Select(s => s.ValidToDate).Max();

            var licSelected = Lics
                .Where(f => f.Inn == item.Inn && f.ValidToDate == selectedDate)
                .FirstOrDefault();

            if (licSelected != null)
            {
                return Licensing.CheckLicenseDocCount(licSelected);
            }
            else
            {
                MessageBox.Show($"Не найдена действующая лицензия для ИНН {item.Inn}." +
                    $"\n\nНеобходимо обратиться к Вашему менеджеру по предоставлению услуг данного ПО.",
                    "Не найдена лицензия", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return countDocument;
        }
        /// <summary>
        /// Shows each Diadoc API error reported by the document command to the user.
        /// </summary>
        private void DocCommand_ApiError(object sender, ApiErrorEventArgs e)
        {
            MessageBox.Show(e.Display);
        }

        /// <summary>
        /// Splits the picker range into consecutive windows of addDays + 1 days, the last one cut
        /// at the end date; for 1 January to 15 February with 30 this gives 1–31 January and 1–15
        /// February. Mode 1 yields DateTime bounds with the end moved to 23:59:59, mode 0 yields
        /// "dd.MM.yyyy" strings, and a begin after the end yields no windows.
        /// </summary>
        private List<(DateTime?, DateTime?, String, String)> GetIntervalList(int addDays)
        {
            var list = new List<(DateTime?, DateTime?, String, String)>();
            var begin = this.dateTimePickerBegin.Value;
            var end = this.dateTimePickerEnd.Value;
            var beginIternal = begin;
            var endIternal = beginIternal;


            for (; beginIternal <= end; beginIternal = beginIternal.AddDays(addDays + 1))
            {
                endIternal = beginIternal.AddDays(addDays);
                if (end < endIternal)
                {
                    endIternal = end;
                }
                if (comboBoxDate.SelectedIndex == 1)
                {
                    list.Add((beginIternal,
                        endIternal.AddHours(23)
                        .AddMinutes(59).AddSeconds(59),
                        null, null));
                }
                else if (comboBoxDate.SelectedIndex == 0)
                {
                    list.Add((null, null,
                        beginIternal.ToString("dd.MM.yyyy"),
                        endIternal.ToString("dd.MM.yyyy")));
                }
            }

            return list;
        }

        /// <summary>
        /// Depth-first, parent before its children; the starting node itself is not included.
        /// </summary>
        private List<TreeNode> GetNodes(TreeNode node)
        {
            var li = new List<TreeNode>();
            foreach (TreeNode node2 in node.Nodes)
            {
                li.Add(node2);
                li.AddRange(GetNodes(node2));
            }
            return li;
        }

        /// <summary>
        /// Reads the licenses available from the licensing factory.
        /// </summary>
        private List<LicenseScheme> GetCurrentLicenses()
        {
            return RalleRo.Data.Factories.License.Licensing
                .GetAccessibleLicenses();
        }

        private void BuildDownloadReportHtml(List<DiadocDownloadStatItem> stat)
        {
        }

        #region Событие подключения к Diadoc

        /// <summary>
        /// After the modal connection form closes, the connection state is re-derived from whether
        /// a token now exists, which also rebuilds the tree.
        /// </summary>
        private void buttonConnect_Click(object sender, System.EventArgs e)
        {
            new DiadocInitForm().ShowDialog(this);
            IsDiadocConnect = !string.IsNullOrEmpty(CurrentApi.AuthToken);
        }

        #endregion

        /// <summary>
        /// Only user actions are handled; changes made by code arrive with TreeViewAction.Unknown
        /// and are ignored, which also stops the root assignment below from looping.
        /// </summary>
        private void treeViewOrg_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                // A node whose NodeTag forbids checking is unticked at once.
                if (!((NodeTag)e.Node.Tag).CanChecked)
                {
                    e.Node.Checked = false;
                    return;
                }
                // Ticking a non-root node with children ticks or unticks all its descendants.
                if (e.Node.Nodes.Count > 0 && e.Node.Level != 0)
                {
                    CheckAllChildNodes(e.Node, e.Node.Checked);
                }
                bool anyChecked = ClassExtentions.Descendants(treeViewOrg.Nodes)
                    .Where(w => w.Level == 1)
                    .Any(a => a.Checked);
                // The root tick and the load button both follow whether any organization node is
                // ticked; the hint label shows when none is.
                buttonLoad.Enabled = treeViewOrg.Nodes[0].Checked = anyChecked ? true : false;
                labelGetChoice.Visible = !buttonLoad.Enabled;
            }
        }

        /// <summary>
        /// One button both starts and cancels. Before a start, a run is refused while another
        /// unloading mission is active.
        /// </summary>
        private async void buttonLoad_ClickAsync(object sender, EventArgs e)
        {
            if (!InProgress)
            {
                if (new DiadocMissionFactory().AvailableActiveMission(MissionType.DiadocUnloading))
                {
                    MessageBox.Show($"В настоящий момент есть активные задачи по выгрузке документов из Диадок.\nПросмотреть список заданий выгрузки может пользователь с правами администратора в меню \"Инструменты\"-\"Сервис\"-\"Задания ЭДО\"-\"Просмотр Заданий\"", "Активные выгрузки",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // The timer and stopwatch are created on every click, including a click that cancels.
            _timer = new System.Windows.Forms.Timer { Interval = 1000 };
            _timer.Tick += _timer_Tick;
            _timer.Start();
            stopwatch = new Stopwatch();
            stopwatch.Start();

            // A click during a run only signals cancellation; the running LoadDocumentsAsync
            // notices it at its next token check.
            if (InProgress)
            {
                cancelTokenSource.Cancel();

                return;
            }
            // A begin date after the end date would produce no date windows, so the run is
            // refused.
            if (dateTimePickerBegin.Value > dateTimePickerEnd.Value)
            {
                MessageBox.Show("Начальная дата диапазона выборки больше конечной.",
                    "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var currCursor = Cursors.Default;
            Cursor = Cursors.WaitCursor;
            // When text recognition is enabled and the OCR check fails, the user may still
            // continue; the default button is No.
            if (LocalSettings.Instance.RecognizeBmpText)
            {
                if (new PdfImageText().CheckOcr() == false)
                {
                    _logger.Info("Проверка OCR");
                    if (MessageBox.Show("Модуль разпознавания текста (OCR) не прошел проверку. Подробная информация содержится в протоколе работы программы.\n" +
                        "Текст в файлах изображений не будет распознан.\nПродолжить выгрузку? ",
                        "Проверка OCR", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        Cursor = currCursor;
                        return;
                    }
                }
            }
            Cursor = currCursor;
            cancelTokenSource = new CancellationTokenSource();
            loadToken = cancelTokenSource.Token; ;
            {
                groupBoxMessages.Visible = true;
                try
                {
                    Loging = new StringBuilder();
                    // The mission is created before loading so its id can be stored with each
                    // mailbox's unloading info, and the finally block closes it with the run log.
                    missId = BackgroundMission.CreateMission(MissionType.DiadocUnloading, "QuasaNex");
                    await LoadDocumentsAsync(loadToken);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is reported as a user interruption, not as an error, and is
                    // appended to the mission log.
                    var mess = "Получение документов из Диадок прервано пользователем.";
                    InProgress = false;
                    ProccessMessage = mess;
                    MessageBox.Show(mess,
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Loging.AppendLine("---" + mess);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                    InProgress = false;
                    ProccessMessage = ex.Message;
                    MessageBox.Show(ex.Message,
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Loging.AppendLine("---" + ex.Message);
                }
                finally
                {
                    // Runs after success, cancellation or failure, so the mission is always closed
                    // and the timer stopped.
                    BackgroundMission.FixMission(missId, Loging.ToString());
                    stopwatch.Stop();
                    _timer.Stop();
                }
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Requires stopwatch to be set, which the click handler does before any tick can fire.
            labelStepsAndTiming.Text = $"{ProccessMessage} {stopwatch.Elapsed:dd\\:mm\\:ss}";
        }


        private void DiadocDownload_Load(object sender, EventArgs e)
        {

        }

        private void labelDiadocConnection_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// While a run is active this button is disabled by TuningControls.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DiadocDownload_Load_1(object sender, EventArgs e)
        {
            var test = CurrentApi.AuthToken;
        }

        private void DiadocDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled during a run, but the tree state below is saved and the
            // status refill started anyway.
            if (e.CloseReason == CloseReason.UserClosing && InProgress)
            {
                e.Cancel = true;
            }
            var wasDownloadDate = new DiadocOrgCheckList();
            wasDownloadDate = LocalSettings.GetDiadocOrgCheckList();
            DiadocOrgCheckList list = new DiadocOrgCheckList();
            // Сохранить состояние чек боксов в дереве
            foreach (TreeNode treeNode in treeViewOrg.Nodes[0].Nodes)
            {
                list.Add(
                new DiadocDockCheck
                {
                    OrganizationId = ((NodeTag)treeNode.Tag).OrgId,
                    IsChecked = treeNode.Checked
                }
                );
            }
            LocalSettings.SetDiadocOrgCheckList(list);

            // The status refill is started on the thread pool and not awaited, so it may still be
            // running after the form has closed.
            Task.Run(() =>
            {
                new DocStatusFactory().FillStatus();
            });
        }

        internal static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The checkbox and its menu item set each other; CheckedChanged fires only on an actual
        /// change, so the exchange stops after one round.
        /// </summary>
        private void checkBoxRecognizeBmpText_CheckedChanged(object sender, EventArgs e)
        {
            LocalSettings.Instance.RecognizeBmpText = checkBoxRecognizeBmpText.Checked;
            ToolStripMenuItemGetText.Checked = checkBoxRecognizeBmpText.Checked;
        }

        private void DiadocDownload_Shown(object sender, EventArgs e)
        {
            
        }

        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A click on the root pushes its coming state, the opposite of the current one, to the
        /// checkable nodes below it; on other nodes a forbidden check is cancelled before it
        /// happens.
        /// </summary>
        private void treeViewOrg_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Level == 0)
                {
                    CheckTreeViewNode(e.Node, !e.Node.Checked);
                }
                else
                {
                    if (!((NodeTag)e.Node.Tag).CanChecked)
                    {
                        e.Node.Checked = false;
                        e.Cancel = true;
                    }
                }

            }
        }

        /// <summary>
        /// Nodes without a NodeTag, or whose tag forbids checking, are skipped together with their
        /// whole subtree.
        /// </summary>
        private void CheckTreeViewNode(TreeNode node, bool isChecked)
        {
            foreach (TreeNode item in node.Nodes)
            {
                if (!(item.Tag is NodeTag n) || !n.CanChecked) continue;
                item.Checked = isChecked;
                if (item.Nodes.Count > 0)
                {
                    this.CheckTreeViewNode(item, isChecked);
                }
            }
        }

        /// <summary>
        /// Nodes whose tag forbids checking cannot be expanded by the user.
        /// </summary>
        private void treeViewOrg_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                if (!((NodeTag)e.Node.Tag).CanChecked)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Saves the option and mirrors it to the matching menu item.
        /// </summary>
        private void checkBoxLoadOnlyFinishedDoc_CheckedChanged(object sender, EventArgs e)
        {
            var control = sender as CheckBox;
            LocalSettings.Instance.LoadOnlyFinishedDocs = control.Checked;
            ToolStripMenuItemDocComplete.Checked = control.Checked;
        }

        private void ToolStripMenuItemGetText_CheckedChanged(object sender, EventArgs e)
        {
            var control = sender as ToolStripMenuItem;
            LocalSettings.Instance.RecognizeBmpText = control.Checked;
            checkBoxRecognizeBmpText.Checked = LocalSettings.Instance.RecognizeBmpText;
        }

        private void ToolStripMenuItemDocComplete_CheckedChanged(object sender, EventArgs e)
        {
            var control = sender as ToolStripMenuItem;
            LocalSettings.Instance.LoadOnlyFinishedDocs =  control.Checked;
            checkBoxLoadOnlyFinishedDoc.Checked = LocalSettings.Instance.LoadOnlyFinishedDocs;
        }

        /// <summary>
        /// This setting selects the filter names used when documents are requested; see the filter
        /// construction in LoadDocumentsAsync.
        /// </summary>
        private void ToolStripMenuItemDocReject_CheckedChanged(object sender, EventArgs e)
        {
            var control = sender as ToolStripMenuItem;
            LocalSettings.Instance.NotRevoked = control.Checked;
        }

        /// <summary>
        /// Writes the last report to a temp HTML file named with today's date, so a later report on
        /// the same day overwrites it, then opens it with the default handler.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (DownInfo.Length == 0)
            {
                MessageBox.Show("Отсутствует информация о получении документов");
                return;
            }

            string htmlsrc = DownInfo.ToString();
            string dtemp = Path.GetTempPath();
            string fileName = Path.Combine(dtemp, "Информация о получении документов Диадок " + DateTime.Now.ToString("dd.MM.yyyy") + ".html");
            File.WriteAllText(fileName, htmlsrc);
            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Copies the item's Checked state into UpdateEarlyDoc, which gates the rescan of earlier
        /// documents in LoadDocumentsAsync.
        /// </summary>
        private void ToolStripMenuItemEarlyDoc_Click(object sender, EventArgs e)
        {
            var control = (sender as ToolStripMenuItem);
            LocalSettings.Instance.UpdateEarlyDoc = control.Checked;
        }

        /// <summary>
        /// When this setting is false, documents refused for signature are dropped during
        /// filtering.
        /// </summary>
        private void ToolStripMenuItemLoadRejectRequest_CheckedChanged(object sender, EventArgs e)
        {
            var control = (sender as ToolStripMenuItem);
            LocalSettings.Instance.LoadRecipientSignatureRequestRejected = control.Checked;
        }
    }
}
