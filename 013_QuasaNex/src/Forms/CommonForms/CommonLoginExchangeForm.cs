/*
 * Hosts the subscriber list and one swappable right-hand panel, which is either the connection
 * parameters or the exchange view. The panel is built by the delegates the operator form supplies,
 * and newUC replaces it. Derived forms override the virtual hooks: storage (saveSettingsToDB,
 * getSectionName), choosing an organisation (AbonentAssigned, onAppendSettingsDictionary) and the
 * exchange itself (runDataExchange). Changes in a LoginParams are collected and handed on when
 * focus leaves it, when it is replaced, and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.Values;
using QuasaNex.Domain.Items.HttpExchange;

namespace QuasaNex.Forms.CommonForms
{
    /// <summary>
    /// The window of an exchange with an operator's cabinet, shared by the operators' forms: the
    /// subscribers (organisations with their connection settings, stored under getSectionName) on the
    /// left, and on the right either one subscriber's connection parameters (a LoginParams from
    /// onGetLoginParamsUC) or the exchange view (an ExchangeControl from onGetDataExchageUC) whose
    /// "Получить данные" runs runDataExchange for the selected subscriber.
    /// </summary>
    public class CommonLoginExchangeForm : Form
    {
        /// <summary>
        /// stDueDataExchange has the same value as stDataExchange, so a comparison against either
        /// name matches the same state.
        /// </summary>
        public enum enControlState { stNone, stLoginParams, stDataExchange, stDueDataExchange = stDataExchange }

        /// <summary>A list item: the stored id of a subscriber and its settings; the list shows OrgName.</summary>
        public class AbonentIdOrgName
        {
            public AbonentIdOrgName(int id, Settings settings) { Id = id; this.settings = settings; }
            public int Id { get; }
            public Settings settings { get; }
            /// <summary>
            /// The setter writes through to the settings, so a rename reaches both the list text
            /// and the settings object.
            /// </summary>
            public string OrgName { get => settings.OrgName; set => settings.OrgName = value; }
            public override string ToString() => OrgName;
        }

        /// <summary>
        /// The subscribers' settings keyed by their stored id; only the AllSettings setter replaces
        /// the dictionary, and append and remove keep it in step with the list.
        /// </summary>
        private Dictionary<int, Settings> _allSettings = new Dictionary<int, Settings>();
        /// <summary>
        /// The panel currently shown on the right; the form owns it, and newUC or execAbonentRemove
        /// disposes it when it is replaced or dropped.
        /// </summary>
        private UserControl _uc;
        /// <summary>
        /// Set by an AbonentAssigned override; onAppendSettingsDictionary writes it as the new
        /// subscriber's organisation name.
        /// </summary>
        protected string SubjectName;

        protected Panel pnMain, pnButtons, panel1;
        protected GroupBox groupBox1;
        protected ListBox lbAbonents;
        protected Button btData, btClose;
        protected ToolStrip toolStrip1;

        /// <summary>
        /// Panel factories set by the operator form; while one is null, the matching show method
        /// leaves the current panel in place.
        /// </summary>
        public Func<Settings, LoginParams> onGetLoginParamsUC;
        public Func<Settings, ExchangeControl> onGetDataExchageUC;
        public Func<Settings, ExchangeControl> onSetExchamgeParamsUC;

        public CommonLoginExchangeForm()
        {
            pnMain = new Panel { Dock = DockStyle.Fill };
            pnButtons = new Panel { Dock = DockStyle.Bottom, Size = new Size(841, 44) };  // the form's width, so the right-anchored buttons keep their places
            panel1 = new Panel { Dock = DockStyle.Left, Width = 200 };
            groupBox1 = new GroupBox { Dock = DockStyle.Fill, Text = "Абоненты:" };
            lbAbonents = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            toolStrip1 = new ToolStrip();
            toolStrip1.Items.Add(new ToolStripButton("Добавить", null, (s, e) => execAbonentAppend()) { ToolTipText = "Добавить абонента" });
            toolStrip1.Items.Add(new ToolStripButton("Удалить", null, (s, e) => execAbonentRemove()) { ToolTipText = "Удалить абонента" });
            toolStrip1.Items.Add(new ToolStripButton("Параметры", null, (s, e) => showLoginParams()) { ToolTipText = "Параметры соединения абонента" });
            btData = new Button { Text = "Данные", Size = new Size(123, 23), Location = new Point(550, 10), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            btClose = new Button { Text = "Закрыть", Size = new Size(123, 23), Location = new Point(680, 10), Anchor = AnchorStyles.Right | AnchorStyles.Top, DialogResult = DialogResult.Cancel };
            btData.Click += (s, e) => GetData();
            // When the parameters panel is shown, a selection change rebuilds it for the new
            // subscriber; newUC saves the outgoing panel first, so the previous subscriber's edits
            // are kept. The exchange view is not rebuilt on selection.
            lbAbonents.SelectedIndexChanged += (s, e) => { if (SelectedAbonentIdOrgName != null) setAbonentSettings(); if (ControlState == enControlState.stLoginParams) showLoginParams(); };
            lbAbonents.MouseDoubleClick += (s, e) => showLoginParams();
            groupBox1.Controls.Add(lbAbonents);
            groupBox1.Controls.Add(toolStrip1);
            panel1.Controls.Add(groupBox1);
            pnButtons.Controls.AddRange(new Control[] { btData, btClose });
            // pnMain is added first so that, docked last, it fills what the left list and the
            // bottom buttons leave.
            Controls.Add(pnMain);
            Controls.Add(panel1);
            Controls.Add(pnButtons);
            CancelButton = btClose;
            ClientSize = new Size(841, 524);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Абоненты и получение данных";
        }

        public Dictionary<int, Settings> AllSettings
        {
            get => _allSettings;
            set
            {
                _allSettings = value ?? new Dictionary<int, Settings>();
                // Binding through a BindingSource lets append and remove change the list with
                // BS.Add and BS.Remove without rebinding. A null value becomes an empty
                // dictionary.
                lbAbonents.DataSource = new BindingSource { DataSource = _allSettings.Select(kv => new AbonentIdOrgName(kv.Key, kv.Value)).ToList() };
            }
        }

        /// <summary>
        /// Null until AllSettings has been assigned.
        /// </summary>
        private BindingSource BS => lbAbonents.DataSource as BindingSource;

        protected AbonentIdOrgName SelectedAbonentIdOrgName => lbAbonents.SelectedItem as AbonentIdOrgName;

        /// <summary>
        /// Only newUC and execAbonentRemove change the state.
        /// </summary>
        public enControlState ControlState { get; private set; }

        /// <summary>The exchange view shown, or null while the parameters are shown.</summary>
        protected ExchangeControl exchangeControl => _uc as ExchangeControl;

        /// <summary>
        /// The base returns parentID unchanged. execAbonentAppend passes -1 for a new record and
        /// uses the returned value as the key, so without an override a new subscriber gets id -1.
        /// </summary>
        protected virtual int saveSettingsToDB(int parentID, Dictionary<string, string> settings) => parentID;

        protected virtual string getSectionName => string.Empty;

        protected virtual void runDataExchange(int key, Settings settings) { }

        /// <summary>Marks the selected subscriber's settings with its stored id, which the saves use.</summary>
        protected virtual void setAbonentSettings()
        {
            if (SelectedAbonentIdOrgName != null) SelectedAbonentIdOrgName.settings.Key = SelectedAbonentIdOrgName.Id;
        }

        /// <summary>Chooses the organisation of a new subscriber (fills SubjectName); false cancels.</summary>
        protected virtual bool AbonentAssigned() => false;

        /// <summary>
        /// The base stores only the organisation name under Settings.cOrgName; overrides may add
        /// more keys to the same dictionary.
        /// </summary>
        protected virtual void onAppendSettingsDictionary(Dictionary<string, string> D) => D[Settings.cOrgName] = SubjectName;

        /// <summary>Writes the parameters of a stored subscriber back to the database.</summary>
        protected void autoSaveSettings(Settings settings)
        {
            // Settings with Key 0 or below (for example -1 from the base saveSettingsToDB) are not
            // written.
            if (settings.Key > 0) saveSettingsToDB(settings.Key, settings.toDictionary());
        }

        protected void changeAbonentName(string newOrgName)
        {
            if (SelectedAbonentIdOrgName == null) return;
            // The stored name is updated first, then the list item. ResetBindings is needed
            // because the list does not notice a change made through OrgName and would keep the
            // old text.
            ValuesFactory.updateOrgName(getSectionName, SelectedAbonentIdOrgName.Id, newOrgName);
            SelectedAbonentIdOrgName.OrgName = newOrgName;
            BS?.ResetBindings(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // After loading, the exchange view is shown for the item the list has selected, if
            // there is one.
            showDataExchange();
        }

        /// <summary>The first press shows the exchange view; pressed there, it runs the exchange of the selected subscriber.</summary>
        private void GetData()
        {
            // Outside the exchange view, a press only switches to it; the exchange runs on a later
            // press.
            if (ControlState != enControlState.stDataExchange) { showDataExchange(); return; }
            var abonent = SelectedAbonentIdOrgName;
            // Nothing runs when no subscriber is selected or its exchange is prohibited.
            if (abonent == null || abonent.settings.ExchangeProhibited) return;
            Cursor = Cursors.WaitCursor;
            // The exchange runs synchronously on the UI thread. finally restores the cursor even
            // when runDataExchange throws, and the exception still propagates.
            try { runDataExchange(abonent.Id, abonent.settings); }
            finally { Cursor = Cursors.Default; }
        }

        private void showDataExchange()
        {
            // The Key is stamped before the panel is built, so the panel's settings already carry
            // the stored id.
            if (SelectedAbonentIdOrgName != null) setAbonentSettings();
            var abonent = SelectedAbonentIdOrgName;
            if (abonent != null && onGetDataExchageUC != null) newUC(onGetDataExchageUC(abonent.settings), enControlState.stDataExchange);
            btData.Text = "Получить данные";
        }

        private void showLoginParams()
        {
            if (SelectedAbonentIdOrgName != null) setAbonentSettings();
            var abonent = SelectedAbonentIdOrgName;
            if (abonent != null && onGetLoginParamsUC != null) newUC(onGetLoginParamsUC(abonent.settings), enControlState.stLoginParams);
            btData.Text = "Данные";
        }

        private void newUC(UserControl uc, enControlState state)
        {
            // An outgoing LoginParams is saved before it is disposed, otherwise the edits still in
            // its text boxes would be lost.
            if (_uc != null)
            {
                (_uc as LoginParams)?.saveSettings();
                pnMain.Controls.Remove(_uc);
                _uc.Dispose();
            }
            _uc = uc;
            ControlState = state;
            // uc must not be null; its Dock is set before it is added.
            uc.Dock = DockStyle.Fill;
            pnMain.Controls.Add(uc);
        }

        private void execAbonentAppend()
        {
            // When the organisation choice is cancelled, nothing is created.
            if (!AbonentAssigned()) return;
            var d = new Dictionary<string, string>();
            onAppendSettingsDictionary(d);
            // The record is saved before it enters the list, so the list item carries the id the
            // database returned.
            int id = saveSettingsToDB(-1, d);
            var settings = new Settings(d) { Key = id };
            // The indexer overwrites any entry already under the same id.
            _allSettings[id] = settings;
            var abonent = new AbonentIdOrgName(id, settings);
            BS.Add(abonent);
            // Selecting the new item and then showing the parameters opens its connection settings
            // right after creation.
            lbAbonents.SelectedItem = abonent;
            showLoginParams();
        }

        private void execAbonentRemove()
        {
            var abonent = SelectedAbonentIdOrgName;
            if (abonent == null || MessageBox.Show($"Абонент «{abonent.OrgName}» будет удалён из базы данных. Продолжить?", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // A parameters panel is dropped without saveSettings, so edits to the subscriber being
            // deleted are not written. An exchange view stays shown.
            if (_uc is LoginParams) { pnMain.Controls.Remove(_uc); _uc.Dispose(); _uc = null; ControlState = enControlState.stNone; }
            // The database row goes first, then the dictionary entry, then the list item.
            ValuesFactory.RemoveTaxComOrg(abonent.Id);
            _allSettings.Remove(abonent.Id);
            BS.Remove(abonent);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            (_uc as LoginParams)?.saveSettings();
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// One subscriber's connection parameters: the address, login and password, certificate,
    /// organisation and the "exchange prohibited" mark. Changes go into the settings
    /// (collectLoginParamsToSettings) and, when any value changed, to onAutoSaveSettings when the
    /// panel is left or replaced.
    /// </summary>
    public class LoginParams : UserControl
    {
        /// <summary>
        /// The settings object given to the constructor; collected values are written straight into
        /// its fields.
        /// </summary>
        protected Settings _settings;
        /// <summary>
        /// Dirty flag: checkAndSet and the password check set it, and saveSettings clears it after
        /// notifying.
        /// </summary>
        protected bool _SettingsAreEdited;
        /// <summary>
        /// Called by saveSettings only when some value changed since the last save.
        /// </summary>
        public Action<Settings> onAutoSaveSettings;
        public Action<string> onChangeOrgName;

        protected Label label1, label4, label5, label6, label7;
        protected TextBox tbWebServerURL, tbLogin, tbPassword, tbCertPath, tbOrgName;
        protected Button btCert, btOrgName, btShowPassword;
        protected CheckBox cbExchangeProhibited, cbPassvordSave;

        public LoginParams() : this(new Settings()) { }

        /// <summary>
        /// The constructor only lays the controls out; values are copied in when the control loads.
        /// </summary>
        public LoginParams(Settings settings)
        {
            _settings = settings;
            SuspendLayout();
            cbExchangeProhibited = new CheckBox { Text = "Обмен запрещён", Location = new Point(18, 6), AutoSize = true };
            label7 = new Label { Text = "Организация:", Location = new Point(18, 32), AutoSize = true };
            tbOrgName = new TextBox { Location = new Point(20, 50), Size = new Size(440, 20), ReadOnly = true };
            btOrgName = new Button { Text = "...", Location = new Point(476, 48), Size = new Size(36, 23) };
            label1 = new Label { Text = "Адрес сервера:", Location = new Point(18, 80), AutoSize = true };
            tbWebServerURL = new TextBox { Location = new Point(20, 98), Size = new Size(440, 20) };
            label5 = new Label { Text = "Логин:", Location = new Point(18, 126), AutoSize = true };
            tbLogin = new TextBox { Location = new Point(20, 144), Size = new Size(200, 20) };
            label6 = new Label { Text = "Пароль:", Location = new Point(238, 126), AutoSize = true };
            tbPassword = new TextBox { Location = new Point(240, 144), Size = new Size(180, 20), PasswordChar = '*' };
            btShowPassword = new Button { Text = "*", Location = new Point(424, 142), Size = new Size(36, 23) };
            cbPassvordSave = new CheckBox { Text = "Сохранять пароль", Location = new Point(240, 168), AutoSize = true };
            label4 = new Label { Text = "Сертификат:", Location = new Point(18, 196), AutoSize = true };
            tbCertPath = new TextBox { Location = new Point(20, 214), Size = new Size(440, 20) };
            btCert = new Button { Text = "...", Location = new Point(476, 212), Size = new Size(36, 23) };
            Controls.AddRange(new Control[] { cbExchangeProhibited, label7, tbOrgName, btOrgName, label1, tbWebServerURL, label5, tbLogin,
                label6, tbPassword, btShowPassword, cbPassvordSave, label4, tbCertPath, btCert });
            btOrgName.Click += (s, e) => modifyOrgName();
            btShowPassword.Click += (s, e) => changePasswordChar(tbPassword);
            btCert.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "Сертификаты|*.cer;*.crt;*.pfx|Все файлы|*.*" })
                    if (dlg.ShowDialog() == DialogResult.OK) tbCertPath.Text = dlg.FileName;
            };
            Size = new Size(573, 439);
            ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            assignLoginParams();
        }

        /// <summary>
        /// Leaving the panel, for example by clicking the subscriber list, collects and saves the
        /// values.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            saveSettings();
            base.OnLeave(e);
        }

        /// <summary>Takes the values shown into the settings and saves them when any changed.</summary>
        public void saveSettings()
        {
            collectLoginParamsToSettings();
            // Example: only the login was edited, so the flag is set, then cleared, and the
            // callback fires once; an immediate second call finds nothing changed and stays
            // silent.
            if (!_SettingsAreEdited) return;
            _SettingsAreEdited = false;
            onAutoSaveSettings?.Invoke(_settings);
        }

        /// <summary>Sets a settings field, marking the settings edited when the value differs.</summary>
        protected void checkAndSet<T>(ref T field, T value)
        {
            // object.Equals treats two nulls as equal but null and "" as different, so a null
            // Login shown as an empty box marks the settings edited on the first collect.
            if (Equals(field, value)) return;
            field = value;
            _SettingsAreEdited = true;
        }

        protected virtual void assignLoginParams()
        {
            cbExchangeProhibited.Checked = _settings.ExchangeProhibited;
            tbOrgName.Text = _settings.OrgName;
            tbWebServerURL.Text = _settings.WebServerURL;
            tbLogin.Text = _settings.Login;
            tbPassword.Text = _settings.Password;
            cbPassvordSave.Checked = _settings.PasswordSave;
            tbCertPath.Text = _settings.CertPath;
        }

        protected virtual void collectLoginParamsToSettings()
        {
            // Only fields can be passed by ref here. The organisation name is not collected
            // because its box is read-only; it changes through modifyOrgName.
            checkAndSet(ref _settings.ExchangeProhibited, cbExchangeProhibited.Checked);
            checkAndSet(ref _settings.WebServerURL, tbWebServerURL.Text);
            checkAndSet(ref _settings.Login, tbLogin.Text);
            checkAndSet(ref _settings.PasswordSave, cbPassvordSave.Checked);
            checkAndSet(ref _settings.CertPath, tbCertPath.Text);
            // The password follows the same rule: it is replaced and marked edited only when it
            // differs.
            if (_settings.Password != tbPassword.Text) { _settings.Password = tbPassword.Text; _SettingsAreEdited = true; }
        }

        /// <summary>Chooses another organisation for the subscriber; the operator's panel does it.</summary>
        protected virtual void modifyOrgName() { }

        /// <summary>
        /// Toggles between '*' masking and '\0', which shows the characters as typed.
        /// </summary>
        protected void changePasswordChar(TextBox textBox) => textBox.PasswordChar = textBox.PasswordChar == '*' ? '\0' : '*';
    }

    /// <summary>
    /// The exchange view: a panel for the operator's own fields (P1) over the log of the exchange (memo in P2).
    /// </summary>
    public class ExchangeControl : UserControl
    {
        /// <summary>
        /// The subscriber's settings the exchange view was built for.
        /// </summary>
        protected readonly Settings settings;
        protected Panel P1, P2;
        protected TextBox memo;

        public ExchangeControl() : this(new Settings()) { }

        public ExchangeControl(Settings settings)
        {
            this.settings = settings;
            P1 = new Panel { Dock = DockStyle.Top, Height = 43 };
            P2 = new Panel { Dock = DockStyle.Fill };
            memo = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            P2.Controls.Add(memo);
            // P2 is added first so that, docked last, it fills the space below the top P1.
            Controls.Add(P2);
            Controls.Add(P1);
            Size = new Size(764, 461);
        }

        /// <summary>Adds a message of the exchange to the log (from any thread).</summary>
        public virtual void receiveMessage(object message)
        {
            // Calls from another thread are queued to the UI thread with BeginInvoke; the caller
            // does not wait for the line to be written.
            if (InvokeRequired) { BeginInvoke(new Action<object>(receiveMessage), message); return; }
            memo.AppendText($"{DateTime.Now:HH:mm:ss} {message}{Environment.NewLine}");
            // DoEvents lets the log repaint while the exchange runs synchronously on the UI
            // thread.
            Application.DoEvents();
        }
    }
}
