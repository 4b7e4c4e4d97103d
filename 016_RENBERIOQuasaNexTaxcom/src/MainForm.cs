/*
 * Shows the TaxCom abonents stored in the database. On the data button, it runs one shared
 * Exchange for each abonent that is not prohibited and writes the exchange's messages and list
 * headers to a read-only log. Abonents are read when the window loads, after an optional default
 * sign-in. The runs go one after another on pool threads, so every log write is routed back to the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using QuasaNex.Core;
using QuasaNex.Domain.Items.HttpExchange;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Values;
using RENBERIO.QuasaNex.Taxcom.Engine;

namespace RENBERIO.QuasaNex.Taxcom
{
    /// <summary>
    /// Window of the Taxcom program: the stored TaxCom abonents, a button that runs the exchange
    /// for each abonent not prohibited, and the exchange's messages.
    /// </summary>
    public class MainForm : Form
    {
        private readonly ListBox lbAbonents = new ListBox { Dock = DockStyle.Left, Width = 200 };
        private readonly TextBox tbLog = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Button btData = new Button { Text = "Получить данные", Width = 130 };
        private readonly Button btClose = new Button { Text = "Закрыть", Width = 100 };
        /// <summary>
        /// One Exchange serves every abonent; its events are subscribed once in the constructor, so
        /// every run reports to the same log.
        /// </summary>
        private readonly Exchange exchange = new Exchange();
        /// <summary>
        /// Starts empty, so GetData runs nothing if the first load fails; its order matches the
        /// names in the list box.
        /// </summary>
        private List<Settings> abonents = new List<Settings>();

        public MainForm()
        {
            Text = "TaxCom. Получение документов";
            ClientSize = new System.Drawing.Size(760, 480);
            var pnButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            pnButtons.Controls.AddRange(new Control[] { btClose, btData });
            Controls.AddRange(new Control[] { tbLog, lbAbonents, pnButtons });
            btClose.Click += (s, e) => Close();
            btData.Click += (s, e) => GetData();
            // The exchange raises these events on the pool thread of Task.Run, which is why log
            // checks InvokeRequired.
            exchange.sendMessage += m => log(m);
            exchange.onIncomingMessageListLoaded += (l, last, rq) => log(listHeader("входящих", l, last, rq));
            exchange.onOutcomingMessageListLoaded += (l, last, rq) => log(listHeader("исходящих", l, last, rq));
            Load += (s, e) => loadAbonents();
        }

        /// <summary>
        /// The event's three arguments arrive positionally as isLast, lastRecord and request. When
        /// isLast is false, ", есть продолжение" is appended, e.g. a non-last incoming list reads
        /// "Список входящих: запрос &lt;request&gt;, последняя запись &lt;lastRecord&gt;, есть
        /// продолжение".
        /// </summary>
        private static string listHeader(string kind, bool isLast, DateTime? lastRecord, DateTime? request) =>
            string.Format("Список {0}: запрос {1}, последняя запись {2}{3}", kind, request, lastRecord, isLast ? "" : ", есть продолжение");

        /// <summary>
        /// Signs in as 013's start does when the database needs no authorization (DBWriter records
        /// the loading user), then reads the abonents with the certificate path kept locally.
        /// </summary>
        private void loadAbonents()
        {
            try
            {
                // Sign-in happens only when three things hold: no user is set yet,
                // NeedAuthorization parses as a bool and is false, and the default admin login
                // returns 0. A value that does not parse skips the sign-in.
                if (SecContext.Obj.CurrentUser == null && bool.TryParse(new SettingFactory().GetValue("NeedAuthorization"), out var needAuth) && !needAuth
                    && new LoginFactory().LoginAsDefaultAdmin(out var principal) == 0)
                    SecContext.Obj.CurrentUser = principal;
                // Each stored setting becomes a Settings keyed by its dictionary key, and every
                // abonent gets the same locally kept certificate path.
                abonents = ValuesFactory.getTaxComSettings().Select(kv => new Settings(kv.Value) { Key = kv.Key, CertPath = LocalSettings.Instance.TaxComCertPath }).ToList();
                // The list box shows only the names; the Settings objects stay in abonents.
                lbAbonents.DataSource = abonents.Select(s => s.OrgName).ToList();
            }
            catch (Exception ex)
            {
                log("Ошибка чтения абонентов TaxCom: " + ex.Message);
            }
        }

        private async void GetData()
        {
            // The button stays disabled for the whole run, so a second click cannot start an
            // overlapping run; it is enabled again after success or a logged error.
            btData.Enabled = false;
            try
            {
                // Abonents run one at a time, each awaited on a pool thread so the window stays
                // responsive. The catch is outside the loop, so the first exception ends the run
                // for the remaining abonents.
                foreach (var settings in abonents.Where(s => !s.ExchangeProhibited))
                    await Task.Run(() => exchange.excecReglament(settings));
            }
            catch (Exception ex)
            {
                log("Ошибка обмена: " + ex.Message);
            }
            btData.Enabled = true;
        }

        private void log(string message)
        {
            // Calls from other threads are re-posted to the UI thread with BeginInvoke, which does
            // not wait for the text to be appended.
            if (InvokeRequired) BeginInvoke((Action)(() => log(message)));
            else tbLog.AppendText(message + Environment.NewLine);
        }
    }
}
