/*
 * A modal dialog for TaxCom subscribers: the left list shows subscriber settings loaded from the
 * database, and the main panel shows either the exchange control or the parameters control for the
 * selected subscriber. execTaxComLoginExchange builds one Settings per stored row, stamps each
 * with the locally stored certificate path, and opens the form with a new Exchange. That
 * Exchange's message and list-loaded events are forwarded to the exchange control. Only one user
 * control sits in pnMain at a time, swapped by newUC. Adding, removing and renaming subscribers
 * write through ValuesFactory first, then update the dictionary and the list's binding source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuasaNex.Core;
using System.Linq;
using RalleRo.Data.Factories.Values;
using System.Data;
using QuasaNex.Domain.Items.HttpExchange;
using RENBERIO.QuasaNex.Taxcom.Engine;

namespace QuasaNex.Forms.TaxCom
{
    public class TaxComLoginExchangeForm : Form
    {
        #region variables
        /// <summary>
        /// Subscriber settings keyed by the database id; the same dictionary feeds the list binding
        /// and the GetData loop.
        /// </summary>
        Dictionary<int, Settings> _allSetts;
        Exchange _exch;
        Func<Settings, bool> _onExecGetData;
        Action<string> _onGetDataNote;
        /// <summary>
        /// Typed view of _uc; it is null whenever the parameters control is shown, which is why
        /// every Exchange handler checks it.
        /// </summary>
        TaxComExchangeControl ucExchange;
        /// <summary>
        /// The control currently docked in pnMain; newUC disposes the previous one before replacing
        /// it.
        /// </summary>
        UserControl _uc;
        #endregion

        #region controls
        private System.ComponentModel.IContainer components = null;
        private Panel pnMain;
        private Panel pnButtons;
        private Button btData;
        private Button btClose;
        private Panel panel1;
        private GroupBox groupBox1;
        private ListBox lbAbonents;
        private ToolStrip toolStrip1;
        private ToolStripButton btAddAbonent;
        private ToolStripButton btDelAbonent;
        private ToolStripButton btAbonentParans;
        #endregion

        public static void execTaxComLoginExchange(Form owner)
        {
            var taxcomSettingsFromDB = ValuesFactory.getTaxComSettings();
            Dictionary<int, Settings> taxcomSettings = new Dictionary<int, Settings>();
            foreach (var taxcomSettingRow in taxcomSettingsFromDB)
            {
                var s = new Settings(taxcomSettingRow.Value);
                // The certificate path comes from local settings, not from the stored row, so
                // every subscriber starts with the same path.
                assignCertPath(s);
                taxcomSettings.Add(taxcomSettingRow.Key, s);
            }
            // Both setters run after the constructor has built the controls, so refreshAbonents
            // can bind lbAbonents; the exchange view itself appears later, in the Load handler.
            using (var form = new TaxComLoginExchangeForm
            {
                exchange = new Exchange(),
                allSettings = taxcomSettings
            })
                form.ShowDialog(owner);
        }

        /// <summary>
        /// When true, autoSaveSettings writes nothing; the Load handler resets it to false.
        /// </summary>
        bool disableSave = false;

        public Dictionary<int, Settings> allSettings
        {
            get { return _allSetts; }
            set
            {
                _allSetts = value;
                refreshAbonents();
            }
        }

        private AbonentIdOrgName SelectedAbonentIdOrgName
        {
            get
            {
                return lbAbonents.SelectedItem as AbonentIdOrgName;
            }
        }

        private BindingSource BS
        {
            get { return lbAbonents.DataSource as BindingSource; }
            set { lbAbonents.DataSource = value; }
        }

        void refreshAbonents()
        {
            // Each pair is wrapped so the list shows OrgName via ToString; replacing the
            // BindingSource also resets the list selection.
            BS = new BindingSource() { DataSource = _allSetts.Select(kv => new AbonentIdOrgName(kv)).ToList() };
        }

        public Exchange exchange
        {
            get { return _exch; }
            set
            {
                // Handlers are attached to the assigned Exchange, and OnExecGetData is bound to
                // its excecReglament, so GetData drives this instance.
                _exch = value;
                _exch.sendMessage += onSendMessage;
                _exch.onIncomingMessageListLoaded += onIncomingMessageListLoaded;
                _exch.onOutcomingMessageListLoaded += onOutcomingMessageListLoaded;
                OnExecGetData = _exch.excecReglament;
            }
        }

        public Func<Settings, bool> OnExecGetData
        {
            get { return _onExecGetData; }
            set { _onExecGetData = value; }
        }

        public void onSendMessage(string message)
        {
            // Messages raised while the parameters control is shown are dropped, because
            // ucExchange is null then.
            if (ucExchange != null)
            {
                ucExchange.memoAppendText(message);
            }
        }

        public void onIncomingMessageListLoaded(bool isLast, DateTime? LastRecordDateTime, DateTime? RequestDateTime)
        {
            if (ucExchange != null)
            {
                ucExchange.showIncomingMessageListHeader(isLast, LastRecordDateTime, RequestDateTime);
            }
        }

        public void onOutcomingMessageListLoaded(bool isLast, DateTime? LastRecordDateTime, DateTime? RequestDateTime)
        {
            if (ucExchange != null)
            {
                ucExchange.showOutcomingMessageListHeader(isLast, LastRecordDateTime, RequestDateTime);
            }
        }

        public TaxComLoginExchangeForm():base()
        {
            InitializeComponent();
            _uc = null;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btData_Click(object sender, EventArgs e)
        {
            GetData();
        }

        public Action<string> OnGetDataNote
        {
            get
            {
                return _onGetDataNote;
            }

            set
            {
                _onGetDataNote = value;
            }
        }

        /// <summary>
        /// A click in the parameters view only switches back to the exchange view; only a click
        /// already in that view starts the exchange. For example, with three subscribers of which
        /// one is ExchangeProhibited, OnExecGetData runs twice, in dictionary order, and its
        /// results are ignored.
        /// </summary>
        private void GetData()
        {
            if (!(_uc is TaxComExchangeControl))
            {
                newUC(new TaxComExchangeControl());
                return;
            }
            else
                if (ucExchange != null)
                {
                    foreach (var kv in allSettings)
                    {
                        Settings settings = kv.Value;
                        if (settings != null)
                        {
                            if (!settings.ExchangeProhibited)
                                OnExecGetData(settings);
                        }
                    }
                }
        }

        /// <summary>
        /// The old control is removed and disposed before the new one is docked. ucExchange and the
        /// button caption are then recomputed from the new control.
        /// </summary>
        private void newUC(UserControl UC)
        {
            if (_uc != null)
            {
                pnMain.Controls.Remove(_uc);
                _uc.Dispose();
                _uc = null;
            }
            _uc = UC;
            pnMain.Controls.Add(_uc);
            _uc.Dock = DockStyle.Fill;
            _uc.BringToFront();
            ucExchange = _uc as TaxComExchangeControl;
            setButtonDataText();
        }

        private void setButtonDataText()
        {
            // The caption tells the user whether the next click fetches data or just returns to
            // the exchange view.
            this.btData.Text = _uc != null && _uc is TaxComExchangeControl ? "Получить данные" : "Данные";
        }

        private void TaxComLoginExchangeForm_Load(object sender, EventArgs e)
        {
            disableSave = false;
            // The form always opens in the exchange view.
            newUC(new TaxComExchangeControl());
        }

        /// <summary>
        /// In the exchange view selection changes are ignored. In the parameters view the control
        /// is rebuilt for the newly selected subscriber.
        /// </summary>
        private void lbAbonents_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_uc is TaxComExchangeControl)
                return;
            if (_uc is CommonForms.LoginParams)
            {
                createTaxComLoginParamsControl();
                btData.Enabled = true;
            }
        }

        private void CheckSelectedItemEnableExchange()
        {
            var enabled = lbAbonents.Items != null && lbAbonents.Items.Count > 0;
            if (enabled)
            {
                enabled = SelectedAbonentIdOrgName.settings.ExchangeProhibited;
            }
            btData.Enabled = enabled;
        }

        private void btDelAbonent_Click(object sender, EventArgs e)
        {
            string message = "Выбранный абонент TaxCom будет удалён из базы данных. Продолжить?";
            if (DialogResult.Yes == MessageBox.Show(message, "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                execAbonentRemove();
            }
        }

        private void lbAbonents_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            showAbonentSettings();
        }

        /// <summary>
        /// With no selection an empty Settings is returned. Otherwise the list id is copied into
        /// Key so autoSaveSettings knows which row to update.
        /// </summary>
        Settings getFocusedAbonentSettings()
        {
            if (lbAbonents.SelectedIndex < 0) return new Settings();
            SelectedAbonentIdOrgName.settings.Key = SelectedAbonentIdOrgName.Id;
            return SelectedAbonentIdOrgName.settings;
        }

        private void btAbonentParans_Click(object sender, EventArgs e)
        {
            createTaxComLoginParamsControl();
        }

        private void showAbonentSettings()
        {
            createTaxComLoginParamsControl();
        }

        /// <summary>
        /// The control reports edits through the two callbacks and replaces whatever view is
        /// currently shown.
        /// </summary>
        private CommonForms.LoginParams createTaxComLoginParamsControl()
        {
            var paramsUC = new CommonForms.LoginParams(getFocusedAbonentSettings())
            {
                onAutoSaveSettings = autoSaveSettings,
                onChangeOrgName = changeOrgName
            };
            newUC(paramsUC);
            return paramsUC;
        }

        private void autoSaveSettings(Settings settings)
        {
            int id = settings.Key;
            // A negative key means there is no row to update. newTaxComAbonent uses -1 when it
            // creates a row.
            if (disableSave || id<0) return;
            var sDict = settings.toDictionary();
            // CertPath is kept out of the database row and stored in LocalSettings instead,
            // matching how execTaxComLoginExchange restores it.
            sDict.Remove("CertPath");
            ValuesFactory.assignTaxComOrgSettings(id, sDict);
            LocalSettings.Instance.TaxComCertPath = settings.CertPath;
        }

        private void btAddAbonent_Click(object sender, EventArgs e)
        {
            execAbonentAppend();
        }

        protected bool execAbonentAppend()
        {
            // Opens the organization directory in selection mode, positioned at the last
            // organization found; a subscriber is created only when it returns OK.
            var form = new global::QuasaNex.NsiForms.OrganizationForm(global::QuasaNex.NsiForms.OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            form.Seek(LocalSettings.Instance.LastOrgIdFinder, global::QuasaNex.NsiForms.OrgFormOpenMode.SelectOrg);
            return DialogResult.OK == form.ShowDialog() && newTaxComAbonent(form.SelectedOrgId, form.SelectedOrgName);
        }

        protected bool execAbonentRemove()
        {
            bool result = false;
            try
            {
                // The id is read before BS.Remove, because removing the item changes the
                // selection.
                var id = SelectedAbonentIdOrgName.Id;
                // The database row is deleted first. The list and dictionary change only if that
                // succeeds, and the parameters view is then rebuilt for the new selection. The
                // result is true even when RemoveTaxComOrg returns false; it is false only if an
                // exception is thrown.
                if (ValuesFactory.RemoveTaxComOrg(id))
                {
                    BS.Remove(SelectedAbonentIdOrgName);
                    allSettings.Remove(id);
                    showAbonentSettings();
                }
                result = true;
            }
            catch (Exception) { }
            return result;
        }

        private bool newTaxComAbonent(int SubjectID, string orgName)
        {
            bool result = false;
            try
            {
                Dictionary<string, string> sDict = new Dictionary<string, string>();
                sDict.Add("OrgName", orgName);
                sDict.Add("SubjectId", SubjectID.ToString());
                // New subscribers start with ExchangeProhibited set to "1".
                sDict.Add("ExchangeProhibited", "1");
                // The id returned for the new row becomes the dictionary key and the list item id.
                int id = ValuesFactory.assignTaxComOrgSettings(-1, sDict);
                Settings settings = new Settings(sDict);
                _allSetts[id] = settings;

                AbonentIdOrgName abonent = new AbonentIdOrgName(new KeyValuePair<int, Settings>(id, settings));

                BS.Add(abonent);
                // The new item is selected before the parameters control is built, so
                // getFocusedAbonentSettings picks it up.
                lbAbonents.SelectedItem = abonent;
                createTaxComLoginParamsControl();
                result = true;
            }
            catch (Exception) { }
            return result;
        }

        string SettingSectionName
        {
            get { return "TaxcomSettings"; }
        }

        private void changeOrgName(string newOrgName)
        {
            try
            {
                // The stored name is updated first. The in-memory name then changes, and
                // ResetBindings redraws the list because items display OrgName.
                ValuesFactory.updateOrgName(SettingSectionName, SelectedAbonentIdOrgName.Id, newOrgName);
                SelectedAbonentIdOrgName.OrgName = newOrgName;
                BS.ResetBindings(false);
            }
            catch (Exception) { }
        }

        static void assignCertPath(Settings s)
        {
            s.CertPath = LocalSettings.Instance.TaxComCertPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: subscriber list on the left, pnMain on the right, buttons along the bottom.
        /// btClose is the CancelButton, so Escape also closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnMain = new Panel();
            this.pnButtons = new Panel();
            this.btData = new Button();
            this.btClose = new Button();
            this.panel1 = new Panel();
            this.groupBox1 = new GroupBox();
            this.toolStrip1 = new ToolStrip();
            this.btAddAbonent = new ToolStripButton();
            this.btDelAbonent = new ToolStripButton();
            this.btAbonentParans = new ToolStripButton();
            this.lbAbonents = new ListBox();
            this.pnButtons.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnMain
            // 
            this.pnMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnMain.Location = new System.Drawing.Point(199, 0);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(642, 478);
            this.pnMain.TabIndex = 0;
            // 
            // pnButtons
            // 
            this.pnButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnButtons.Controls.Add(this.btData);
            this.pnButtons.Controls.Add(this.btClose);
            this.pnButtons.Location = new System.Drawing.Point(1, 477);
            this.pnButtons.Name = "pnButtons";
            this.pnButtons.Size = new System.Drawing.Size(840, 47);
            this.pnButtons.TabIndex = 1;
            // 
            // btData
            // 
            this.btData.Anchor = AnchorStyles.Right;
            this.btData.Location = new System.Drawing.Point(551, 10);
            this.btData.Name = "btData";
            this.btData.Size = new System.Drawing.Size(123, 23);
            this.btData.TabIndex = 1;
            this.btData.Text = "Получить данные";
            this.btData.UseVisualStyleBackColor = true;
            this.btData.Click += new EventHandler(this.btData_Click);
            // 
            // btClose
            // 
            this.btClose.Anchor = AnchorStyles.Right;
            this.btClose.DialogResult = DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(689, 10);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(125, 23);
            this.btClose.TabIndex = 0;
            this.btClose.Text = "Закрыть";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Location = new System.Drawing.Point(1, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(193, 475);
            this.panel1.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Controls.Add(this.lbAbonents);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(193, 475);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Абоненты TaxCom:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.btAddAbonent,
            this.btDelAbonent,
            this.btAbonentParans});
            this.toolStrip1.Location = new System.Drawing.Point(3, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(187, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btAddAbonent
            // 
            this.btAddAbonent.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btAddAbonent.Image = Properties.Resources.Add_16x16;
            this.btAddAbonent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAddAbonent.Name = "btAddAbonent";
            this.btAddAbonent.Size = new System.Drawing.Size(23, 22);
            this.btAddAbonent.Text = "toolStripButton1";
            this.btAddAbonent.ToolTipText = "Добавить абонента TaxCom";
            this.btAddAbonent.Click += new EventHandler(this.btAddAbonent_Click);
            // 
            // btDelAbonent
            // 
            this.btDelAbonent.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btDelAbonent.Image = Properties.Resources.Delete_16x16;
            this.btDelAbonent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btDelAbonent.Name = "btDelAbonent";
            this.btDelAbonent.Size = new System.Drawing.Size(23, 22);
            this.btDelAbonent.Text = "toolStripButton1";
            this.btDelAbonent.ToolTipText = "Удалить абонента TaxCom";
            this.btDelAbonent.Click += new EventHandler(this.btDelAbonent_Click);
            // 
            // btAbonentParans
            // 
            this.btAbonentParans.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btAbonentParans.Image = Properties.Resources.Properties_16x16;
            this.btAbonentParans.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAbonentParans.Name = "btAbonentParans";
            this.btAbonentParans.Size = new System.Drawing.Size(23, 22);
            this.btAbonentParans.Text = "toolStripButton1";
            this.btAbonentParans.ToolTipText = "Параметры соединения абонента TaxCom";
            this.btAbonentParans.Click += new EventHandler(this.btAbonentParans_Click);
            // 
            // lbAbonents
            // 
            this.lbAbonents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbAbonents.FormattingEnabled = true;
            this.lbAbonents.Location = new System.Drawing.Point(3, 50);
            this.lbAbonents.Name = "lbAbonents";
            this.lbAbonents.Size = new System.Drawing.Size(187, 420);
            this.lbAbonents.TabIndex = 2;
            this.lbAbonents.SelectedIndexChanged += new EventHandler(this.lbAbonents_SelectedIndexChanged);
            this.lbAbonents.MouseDoubleClick += new MouseEventHandler(this.lbAbonents_MouseDoubleClick);
            // 
            // TaxComLoginExchangeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(841, 524);
            this.Controls.Add(this.pnButtons);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnMain);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "TaxComLoginExchangeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "TaxCom. Абоненты и получение данных";
            this.Load += new EventHandler(this.TaxComLoginExchangeForm_Load);
            this.pnButtons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// List item wrapping one dictionary entry. OrgName reads and writes the shared Settings
        /// object, so a rename is visible in the dictionary too.
        /// </summary>
        private class AbonentIdOrgName
        {
            private readonly KeyValuePair<int, Settings> kv;
            public AbonentIdOrgName(KeyValuePair<int, Settings> kv)
            {
                this.kv = kv;
            }
            public int Id
            {
                get { return kv.Key; }
            }

            public string OrgName
            {
                get { return settings.OrgName; }
                set { settings.OrgName = value; }
            }

            public Settings settings
            {
                get { return kv.Value; }
            }

            public override string ToString()
            {
                return OrgName;
            }
        }
    }
}
