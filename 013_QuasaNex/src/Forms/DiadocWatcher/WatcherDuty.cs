/*
 * Runs a polling session that pulls new docflow events from Diadoc for a chosen set of boxes and
 * stores the matching documents. StartDuty turns away boxes already held by another unloading
 * mission. It records a new mission with one unloading row per box, seeds one CurrentEvents entry
 * per box with a resume point, and starts two WinForms timers. On each monitoring tick
 * WatchTheCloud runs every box in its own task, unless a pass is still running: it filters
 * documents, saves counterparties, loads new documents within the license limit, updates changed
 * ones and advances the box cursor. StopDuty stops the timers, closes the mission and stores each
 * box's cursor and counters, while Protocol gathers the readable log text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Documents;
using DiadocApiAction.ApiCommand;
using NLog;
using RalleRo.Data.Factories.General;
using System.Diagnostics;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.License;
using RalleRo.Data.Factories.Tasks;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Download.Diadoc;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Services.AppReport;
using DiadocMissionDom = QuasaNex.Domain.Items.Task.DiadocMissionDom;
using DiadocUnloadingDom = QuasaNex.Domain.Items.Task.DiadocUnloadingDom;

namespace QuasaNex.Forms.DiadocWatcher
{
    /// <summary>
    /// Holds the state of one monitoring session; PropertyChanged lets a bound form show the start
    /// time, elapsed time and busy flag.
    /// </summary>
    public class WatcherDuty : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string startTime;
        public string StartTime
        {
            get { return startTime; }
            set
            {
                startTime = value;
                NotifyPropertyChanged("StartTime");
            }
        }

        private string elapsedTime;
        public string ElapsedTime
        {
            get { return elapsedTime; }
            set
            {
                elapsedTime = value;
                NotifyPropertyChanged("ElapsedTime");
            }
        }

        private bool inProgress;
        /// <summary>
        /// Set true for the whole of one polling pass; the monitoring tick reads it to skip
        /// starting a second pass on top of a running one.
        /// </summary>
        public bool InTake
        {
            get { return inProgress; }
            set
            {
                inProgress = value;
                NotifyPropertyChanged("InTake");
            }
        }

        /// <summary>
        /// One entry per watched box, rebuilt by GetLastEvents; the box tasks change its cursor and
        /// counters in place.
        /// </summary>
        public CurrentEventsList InWatchig { get; set; } = new CurrentEventsList();

        private Stopwatch stopwatch { get; set; }
        /// <summary>
        /// Interval is in milliseconds, so a polling pass is attempted every 10 seconds.
        /// </summary>
        private readonly System.Windows.Forms.Timer TimerMonitoring = new System.Windows.Forms.Timer() { Interval = 10000 };
        /// <summary>
        /// Fires every second to refresh the ElapsedTime text from the stopwatch.
        /// </summary>
        private readonly System.Windows.Forms.Timer TimerStopWatch = new System.Windows.Forms.Timer() { Interval = 1000 };

        private DiadocMissionDom CurrentMission;
        /// <summary>
        /// Id returned by SetMission; StopDuty uses it to close the mission and tag each box's
        /// unloading record.
        /// </summary>
        private int Missionid;

        public List<(string BoxId, string OrgName, string Inn)> DiadocBoxes { get; private set; }

        /// <summary>
        /// Written through appendProtocol, which locks on this builder because several box tasks
        /// append at the same time.
        /// </summary>
        public StringBuilder Protocol;
        public DiadocDownloadStatistic Statistic { get; private set; }

        /// <summary>
        /// Box ids whose loading was halted by the license limit; WatchBoxAsync returns at once for
        /// them, and nothing in this class removes an id.
        /// </summary>
        private readonly List<string> _lockBox = new List<string>();

        /// <summary>
        /// Keys are box ids whose counterparty organizations still have to be fetched and saved
        /// during the current pass.
        /// </summary>
        private Dictionary<string, string> counterOrg = new Dictionary<string, string>();

        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public WatcherDuty()
        {
            Protocol = new StringBuilder();
        }

        /// <summary>
        /// Returns an empty string when monitoring starts; otherwise it returns the org names of
        /// boxes already watched, one per line, and starts nothing. Example: boxes A and B with A
        /// already watched gives "OrgA\n".
        /// </summary>
        public string StartDuty(List<(string BoxId, string OrgName, string Inn)> boxes)
        {
            var exception = string.Empty;

            var f = new DiadocMissionFactory();

            var exb = f.WatchingBox(MissionType.DiadocUnloading)
                .Where(w => boxes.Any(a => a.BoxId == w.BoxId))
                .Select(s => s);

            if (exb.Count() > 0)
            {
                return exb.Aggregate(string.Empty, (o, a) => o += boxes.FirstOrDefault(x => x.BoxId == a.BoxId).OrgName + "\n");
            }

            // Must be set before GetLastEvents, which walks DiadocBoxes to build InWatchig.
            DiadocBoxes = boxes;

            CurrentMission = new DiadocMissionDom()
            {
                InAction = true,
                MissionType = MissionType.DiadocUnloading,
                Account = B2SysInfo.Instance.UserName,
                Machine = B2SysInfo.Instance.MachineName,
                BeginTime = DateTime.Now,
                Application = "QuasaNex (мониторинг)"
            };

            foreach (var a in boxes)
            {
                CurrentMission.DiadocUnloadingDoms.Add(new DiadocUnloadingDom()
                {
                    BoxId = a.BoxId,
                    StartTime = DateTime.Now
                });
            }

            // The mission and its per-box unloading rows are stored before polling starts, so
            // other sessions can see these boxes as taken.
            Missionid = f.SetMission(CurrentMission);

            GetLastEvents();

            StartTime = $"Начало мониторинга: {DateTime.Now.ToString("g")}";

            stopwatch = new Stopwatch();
            stopwatch.Start();

            TimerStopWatch.Tick += TimerStopWatch_Tick;
            TimerStopWatch.Start();

            TimerMonitoring.Tick += TimerMonitoring_Tick;
            TimerMonitoring.Start();

            return exception;
        }

        /// <summary>
        /// Stops both timers first, so no new pass begins while the final cursors are written.
        /// </summary>
        public void StopDuty()
        {
            stopwatch?.Stop();
            TimerMonitoring?.Stop();
            TimerStopWatch?.Stop();

            new DiadocMissionFactory().FixMission(Missionid, false, string.Empty, DateTime.Now);

            // Saving LastTimestamp lets the next session resume here, because GetLastEvents reads
            // it back through GetMaxUnloading.
            foreach (var box in InWatchig)
            {
                new DiadocUnloadingFactory().UpdateUnloadingInfo(new DiadocUnloadingDom()
                {
                    BoxId = box.BoxId,
                    MissionId = Missionid,
                    FinishTime = DateTime.Now,
                    LastTimestamp = box.LastTime
                });

                appendProtocol($"Мониторинг {box.OrgName} прекращен. Получено: {box.Added}, Обновлено: {box.Updated}, Пропущено: {box.Skiped}, Ошибок: {box.Errored}.");
            }

            ElapsedTime = "Мониторинг остановлен";

            CurrentMission = null;
        }

        private string protocolString(string input)
        {
            return $"{DateTime.Now.ToString("G")} {input}";
        }

        private void appendProtocol(string input)
        {
            lock (Protocol)
            {
                Protocol.AppendLine(protocolString(input));
            }
        }


        /// <summary>
        /// The WinForms timer raises Tick on the UI thread, and WatchTheCloud sets InTake before
        /// its first await, so a second tick that comes during a pass sees InTake true and does
        /// nothing.
        /// </summary>
        private async void TimerMonitoring_Tick(object sender, EventArgs e)
        {
            if (!InTake)
            {
                await WatchTheCloud();
            }
        }

        private async Task WatchTheCloud()
        {
            InTake = true;

            try
            {
                var allTasks = new List<Task<CurrentEvents>>();
                foreach (var box in InWatchig)
                {
                    // Each box is handled on the thread pool in parallel, so shared state touched
                    // by WatchBoxAsync must be locked.
                    allTasks.Add(Task.Run(() => WatchBoxAsync(box)));
                }

                // Handles tasks in the order they finish: a faulted box is logged without stopping
                // the rest, and the bindings are refreshed after each box so its counters show as
                // soon as they are ready.
                while (allTasks.Any())
                {
                    var finished = await Task.WhenAny(allTasks);
                    allTasks.Remove(finished);
                    if (finished.IsFaulted) _logger.Error(finished.Exception);

                    InWatchig.ResetBindings();
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
            finally
            {
                // Cleared even after an error, otherwise every later tick would skip polling.
                InTake = false;
            }
        }

        /// <summary>
        /// Processes one polling pass for a box and returns the same CurrentEvents object after
        /// changing its counters and cursor.
        /// </summary>
        private async Task<CurrentEvents> WatchBoxAsync(CurrentEvents box)
        {
            if (_lockBox.Any(a => a == box.BoxId)) return box;

            var diadocEventCommand = new BoxEventCommand();

            Statistic = new DiadocDownloadStatistic();

            long? fromTimestampTicks;

            // Resume point: a stored EventId is turned into that event's timestamp; otherwise
            // LastTime is used, which may be null.
            if (string.IsNullOrEmpty(box.EventId))
            {
                fromTimestampTicks = box.LastTime?.Ticks;
            }
            else
            {
                fromTimestampTicks = diadocEventCommand.GetEvent(box.BoxId, box.EventId).Timestamp.Ticks;
            }

            var cts = new CancellationTokenSource();
            var cancellationToken = cts.Token;

            DiadocDocument diadocDocument = new DiadocDocument(Statistic);

            var docflowEventV5 = diadocEventCommand.GetDocflowEventsV5(box.BoxId, fromTimestampTicks, null, null, false, true);

            List<(Document, DiadocBoxes)> toAdd = new List<(Document, DiadocBoxes)>();
            List<(Document, DiadocBoxes)> toUpdate = new List<(Document, DiadocBoxes)>();
            // A document may show up in several events, so it is fetched and checked once per
            // distinct id.
            IEnumerable<DocumentId> documentIds =
                (from s in docflowEventV5 select s.DocumentId).Distinct<DocumentId>();

            int skiped1 = 0;
            int skiped2 = 0;
            int skiped3 = 0;

            foreach (var arg in documentIds)
            {
                var documentCommand = new DocumentCommand();
                var document = documentCommand.GetDocument(box.BoxId, arg.MessageId, arg.EntityId);
                if (document != null)
                {
                    var exist = diadocDocument.ExistsDocument(arg.EntityId, document.CounteragentBoxId, arg.MessageId);
                    // Ambiguous or failed presence checks are logged and skipped without being
                    // counted in Skiped.
                    if (exist.Item1 == DiadocDocumentPresence.Multi || exist.Item1 == DiadocDocumentPresence.Error)
                    {
                        appendProtocol($"Ошибка получения. Документ {document.Title} возможно уже находится в хранилище.");
                        continue;
                    }

                    // Deleted documents are dropped without a log line or counter.
                    if (!document.IsDeleted)
                    {
                        // A non-empty list works as the set of accepted TypeNamedId values.
                        // Example: with "A;B" a document of type C is skipped, while an empty
                        // setting lets every type through.
                        var listTypes = LocalSettings.Instance.ListDiadocTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        if (listTypes.Length != 0 && !listTypes.Any(a => document.TypeNamedId == a))
                        {
                            skiped3++;

                            appendProtocol($"Документ {document.Title} пропущен. Тип документа указан в списке исключений.");
                            continue;
                        }
                        else if (LocalSettings.Instance.LoadOnlyFinishedDocs && IsFlowNonComplete(document))
                        {
                            skiped1++;

                            appendProtocol($"Документ {document.Title} пропущен. Не завершен документооборот.");
                            continue;
                        }
                        else if (CheckExclusion(document))
                        {
                            skiped2++;

                            appendProtocol($"Документ {document.Title} пропущен. Совпадение имени файла со списком исключений.");
                            continue;
                        }

                        switch (exist.Item1)
                        {
                            case DiadocDocumentPresence.None:
                                toAdd.Add((document, new DiadocBoxes() { BoxId = box.BoxId }));

                                appendProtocol($"Документ {document.Title} будет загружен в хранилище.");
                                break;
                            case DiadocDocumentPresence.Presence:
                                // An existing document is updated only when Diadoc's modification
                                // time is later than the stored one; equal or older copies are
                                // left alone and not counted.
                                if (exist.Item2.Value < document.LastModificationTimestamp)
                                {
                                    toUpdate.Add((document, new DiadocBoxes() { BoxId = box.BoxId }));
                                    appendProtocol($"Документ {document.Title} будет обновлен.");
                                }
                                break;
                        }
                    }
                }
            }

            box.Skiped += skiped1 + skiped2 + skiped3;


            // Every toAdd entry carries this box's own BoxId, so the loop adds at most one key.
            // A key left by an earlier pass that was never removed is overwritten.
            foreach (var bb in toAdd.Select(s => s.Item2.BoxId).Distinct().ToArray())
            {
                lock (counterOrg)
                {
                    counterOrg[bb] = box.BoxId;
                }

            }

            // Reads counterOrg.Keys under the lock while other box tasks may be changing the
            // dictionary.
            string[] orgKeys;
            lock (counterOrg)
            {
                orgKeys = counterOrg.Keys.ToArray();
            }
            // Takes every key present at this moment, so it may include boxes that other tasks
            // registered in the same pass.
            var organizations = new OrganizationCommand().GetOrganizationsByBoxId(orgKeys);

            _logger.Info("Cохранение контрагентов в БД ...");
            var diadocOrganization = new DiadocOrganization();
            foreach (var orgn in organizations)
            {
                var subjectDiadocRow = diadocOrganization.GetSubjectRow(orgn, false);
                diadocOrganization.SaveOrganization(subjectDiadocRow);
            }

            var diadocJson = new DiadocDocument(Statistic);

            // The progress callbacks are empty; the Prepare, Load and Update calls below require
            // an IProgress argument.
            Progress<int> pr1 = new Progress<int>( (int pr) => { });

            var rowsNew = await diadocJson.PrepareDocumentAsync(pr1, toAdd);
            Progress<int> pr2 = new Progress<int>((int pr) => { });

            var rowsToUpdate = await diadocJson.PrepareDocumentAsync(pr2, toUpdate);



            Progress<(int, int, int)> per = new Progress<(int, int, int)>((value) => { });
            Progress<int> pre = new Progress<int>((value) => { });

            // Uses the license for the box's INN with the latest ValidToDate. Example: 990 stored,
            // a limit of 1000 and 15 new rows gives 1005 > 1000, so nothing is loaded and the box
            // is locked for the rest of the session.
            var max = Licensing.GetAccessibleLicenses(box.Inn).Max(s => s.ValidToDate);
            var info = Licensing.CheckLicenseDocCount(Licensing.GetAccessibleLicenses(box.Inn).FirstOrDefault(a => a.ValidToDate == max));
            if (info.NonLimit || info.CountDocument + rowsNew.Count() <= info.MaxDocument)
            {
                var rows = await diadocDocument.LoadAsync(per, rowsNew, true, cancellationToken);

                _logger.Info($"Записано в БД всего {rows}");

                box.Added += rows;
            }
            else
            {
                // Only new documents are blocked; the updates below still run for a locked box
                // during this pass.
                box.NonLicensed += rowsNew.Count();

                _lockBox.Add(box.BoxId);

                appendProtocol($"Загрузка документов для {box.OrgName} прекращена. количество документов в БД составляет ({info.CountDocument}). Добавление {rowsNew.Count()} превысит лимит по условиям лицензии ({info.MaxDocument})");

            }


            var updated = await diadocDocument.UpdateAsync(pre, rowsToUpdate, true);

            _logger.Info($"Обновлено в БД всего {updated}");

            box.Updated += updated;

            // Done with this box's counterparties, so its key is removed for the following passes.
            lock (counterOrg)
            {
                counterOrg.Remove(box.BoxId);
            }

            // Moves the cursor one tick past the last event so it is not fetched again, once the
            // pass has completed. With no events the cursor stays put, and the next poll repeats
            // the same window.
            if (docflowEventV5.Count() > 0)
            {
                box.LastTime = docflowEventV5.Last().Timestamp.DateTime.AddTicks(1);
                box.EventId = null;
            }

            return box;
        }

        /// <summary>
        /// Returns true when the primary status is not a finished Diadoc status and its text is
        /// neither of the two annulment states, which are treated as complete. Example: an
        /// unfinished status reading "Требуется аннулирование" returns false, so the document is
        /// still loaded.
        /// </summary>
        private bool IsFlowNonComplete(Document document)
        {
            var state = false;

            var notAccepted = new[]
            {
                "Ожидается аннулирование", "Требуется аннулирование"
            };

            var statusDocFlow = document.DocflowStatus;
            if (!DbGeneral.IsStatusFinished(FlowType.DiadocFlow, statusDocFlow.PrimaryStatus.Severity, statusDocFlow.PrimaryStatus.StatusText) && !notAccepted.Contains(statusDocFlow.PrimaryStatus.StatusText))
            {
                return true;
            }

            return state;
        }
        /// <summary>
        /// Both pattern and file name are lower-cased, so matching ignores case; the first matching
        /// exclusion returns true.
        /// </summary>
        private bool CheckExclusion(Document document)
        {
            var exclutionList = LocalSettings.GetFileExclusionList();

            foreach (var il in exclutionList)
            {
                if (PatternMatcher.StrictMatchPattern(il.FileExclusionProp.ToLower(), document.FileName.ToLower()))
                {
                    return true;
                }
            }

            return false;
        }

        private void TimerStopWatch_Tick(object sender, EventArgs e)
        {
            // Elapsed.Hours is the hours part below a day, so after 25 hours the display reads 01
            // again.
            ElapsedTime = $"Продолжительность мониторинга: {stopwatch.Elapsed.Hours:00}:{stopwatch.Elapsed.Minutes:00}:{stopwatch.Elapsed.Seconds:00}";
        }

        /// <summary>
        /// Resume point per box: the LastTimestamp of its latest unloading if one exists, else the
        /// last flow time, else the current time; EventId comes from that unloading.
        /// </summary>
        private void GetLastEvents()
        {
            InWatchig?.Clear();

            var dff = new DiadocFlowFactory();
            var dufa = new DiadocUnloadingFactory();

            foreach (var box in DiadocBoxes)
            {

                var time = dff.GetLastTime(box.BoxId) ?? DateTime.Now;
                var unloading = dufa.GetMaxUnloading(box.BoxId);

                InWatchig.Add(new CurrentEvents()
                {
                    OrgName = box.OrgName,
                    Inn = box.Inn,
                    BoxId = box.BoxId,
                    LastTime = unloading?.LastTimestamp ?? time,
                    EventId = unloading?.LastEventId
                });

                // Appended without the lock because this runs from StartDuty before the timers
                // start, when no box task is running yet.
                Protocol.AppendLine(protocolString($"Запущен мониторинг {box.OrgName}."));
            }
        }

        /// <summary>
        /// The setters pass property names explicitly, so the CallerMemberName default is not used
        /// by them.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
