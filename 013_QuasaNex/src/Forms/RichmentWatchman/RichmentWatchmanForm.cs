/*
 * Shows the archive documents whose signature certificates expire soon, while making sure only one
 * monitoring mission runs at a time. On Shown, the form closes if another active mission exists.
 * Otherwise it registers its own mission and starts a thread-pool timer. Every 10 seconds the
 * timer runs CheckState, which gathers the docflow ids tied to expiring certificates. GetData
 * waits on the shared AutoResetEvent until a check has finished, then loads documents for those
 * ids into the grid. FormClosing finishes the mission and releases the event and the timer.
 */
using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.TreeView;
using RalleRo.Data.Factories.Tasks;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Certificate;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Task;
using QuasaNex.Services.AppReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace QuasaNex.Forms.RichmentWatchman
{
    public partial class RichmentWatchmanForm : Form
    {
        /// <summary>
        /// Stays 0 until SetMission returns an id; FormClosing finishes a mission only when this is
        /// non-zero.
        /// </summary>
        private int _missionid;
        /// <summary>
        /// Starts empty and is replaced only by CheckState; GetData reads it after the event is
        /// signalled.
        /// </summary>
        private long[] _docIds = new long[0];
        private List<CertificateRow> _docCert;
        private System.Threading.Timer _ownTimer;
        private AutoResetEvent autoEvent;

        public RichmentWatchmanForm()
        {
            InitializeComponent();
        }
        private async Task GetData()
        {
            // Blocks until CheckState sets the event; the AutoResetEvent lets one waiter through,
            // then resets, so each load follows a finished check.
            autoEvent.WaitOne();
            // The query runs on the thread pool; the continuation resumes on the UI thread, where
            // changing the binding source is allowed.
            var docReviews = await Task.Run(() => TreeViewFactory.GetCryptoProArchiveDocs(_docIds));
            if (BindingSourceDoc == null)
            {
                BindingSourceDoc = new BindingSource();
            }
            BindingSourceDoc.DataSource = docReviews.ToSortableBindingList();
            // A load that ends after FormClosing has closed the event has no one left to tell.
            try { autoEvent.Set(); } catch (ObjectDisposedException) { }
        }
        private BindingSource BindingSourceDoc { get; set; }
        //=======================================================
        private async void RichmentWatchmanForm_Shown(object sender, EventArgs e)
        {
            var fct = new DiadocMissionFactory();
            // A mission of the same type that is still active blocks this form from running.
            bool _activeMission = fct.AvailableActiveMission(MissionType.EnrichmentMonitoring);

            if (_activeMission)
            {
                MessageBox.Show("Обнаружено задание отслеживания документов, инициированное другим пользователем программы.\nДанный режим будет закрыт.",
                                "Проверка заданий",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                Close();
                return;
            }

            // The returned id is kept so FormClosing can finish this mission.
            _missionid = fct.SetMission(new DiadocMissionDom()
            {
                InAction = true,
                MissionType = MissionType.EnrichmentMonitoring,
                Account = B2SysInfo.Instance.UserName,
                Machine = B2SysInfo.Instance.MachineName,
                BeginTime = DateTime.Now,
                Application = "QuasaNex",
                ResultInfo = "Отслеживание документов для отправки в КриптоПро Архив."
            });

            if (_ownTimer == null)
            {
                autoEvent = new AutoResetEvent(false);
                TimerCallback tm = new TimerCallback(CheckState);
                // A due time of 0 starts the first check at once, and the period repeats it every
                // 10000 ms; the event is passed as the callback state.
                _ownTimer = new System.Threading.Timer(tm, autoEvent, 0, 10000);
            }

            // Bound to the grid before GetData, so the loaded list appears as soon as DataSource
            // is set.
            BindingSourceDoc = new BindingSource();
            dataGridView.DataSource = BindingSourceDoc;

            await GetData();
        }
        //=========================================================
        private void RichmentWatchmanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Finishes only a mission this form registered; a form that closed on the duplicate
            // check never set _missionid.
            if(_missionid != 0)
                new DiadocMissionFactory().FixMission(_missionid, false, string.Empty, DateTime.Now);
            // The event is closed before the timer is disposed; a tick or load still running
            // catches ObjectDisposedException when it signals.
            autoEvent?.Close();
            _ownTimer?.Dispose();
        }
        //=========================================================
        private void CheckState(Object obj)
        {
            // The look-ahead window is numericUpDownInterval days from now: 1 to 10000, 10 by
            // default. A failed check is logged and leaves the ids as they were; the next tick
            // checks again.
            try
            {
                // Asks for certificates valid between now and now plus the chosen number of days,
                // passing an empty id array.
                _docCert = CertificateFactory
                    .FetchCertificateForDoc(new long[] { }, DateTime.Now, DateTime.Now.AddDays((double)numericUpDownInterval.Value));
                // Flattens the docflow ids of every certificate row into one list, then removes
                // duplicates.
                var newDocIds = _docCert
                    .Aggregate(new List<long>(), (List<long> o, CertificateRow a) =>
                    {
                        o.AddRange(a.DocflowCertificateRows.Select(s => s.DocflowId));
                        return o;
                    })
                    .Distinct().ToArray();
                // Example: with old ids {1,2} and new {2,3}, id 3 is new, so the array becomes
                // {2,3}; with new {1}, nothing is new and {1,2} stays.
                if (newDocIds.Except(_docIds).Count() > 0)
                {
                    _docIds = newDocIds;
                }
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Error(ex);
            }
            // The check is done: GetData waits for this before it reads the ids. A tick that ends
            // after FormClosing has closed the event has no one left to tell.
            try { ((AutoResetEvent)obj).Set(); } catch (ObjectDisposedException) { }
        }
    }
}
