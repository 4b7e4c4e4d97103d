/*
 * Opens a modal login-and-exchange dialog for the cabinet accounts and runs the exchange for the
 * chosen one. The static entry builds a Settings per stored account and hands them to the form. On
 * Load the form installs factories for the login-params panel and the exchange control, seeding
 * the control with the latest review's creation date. runDataExchange reads the optional period
 * from the exchange control and passes it to a Reglament, whose messages flow back into that
 * control. AbonentAssigned stores the picked organization's id, which onAppendSettingsDictionary
 * writes into the saved settings under "SubjectId".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalleRo.Data.Factories.Values;
using RalleRo.Data.Factories.Orgs;
using QuasaNex.Forms.CommonForms;
using QuasaNex.Core;

using RENBERIO.QuasaNex.CabinetCBR;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using QuasaNex.Domain.Items.HttpExchange;
using RalleRo.Data.Factories.CabinetCB;
using QuasaNex.Domain.Items.CabinetCB;

namespace QuasaNex.Forms.Cabinet_CB
{
    /// <summary>
    /// Форма с логином для Кабинета Банка России
    /// </summary>
    public sealed partial class CabinetCbLoginExchange : CommonLoginExchangeForm
    {
        #region Переменные формы CabinetCbLoginExchange
        /// <summary>
        /// Set by AbonentAssigned and written to settings by onAppendSettingsDictionary. It stays 0
        /// if the organization dialog is cancelled.
        /// </summary>
        int SubjectId;
        #endregion

        #region MyRegion
        /// <summary>
        /// Метод для вызова модального диалога
        /// </summary>
        /// <param name="owner">экземпляр формы, для которой необходимо вызвать форму</param>
        public static void execCabinetCbLoginExchange(Form owner)
        {
            // Outer keys are account ids; each inner dictionary holds one account's raw setting
            // values.
            Dictionary<int, Dictionary<string, string>> accoutList = ValuesFactory.getCabinetCBSettings();

            Dictionary<int, Settings> refAccountList = new Dictionary<int, Settings>();
            foreach (KeyValuePair<int, Dictionary<string, string>> key in accoutList)
            {
                Settings item = new Settings(key.Value);
                // Every account gets the same folder from local settings, replacing whatever the
                // constructed Settings held.
                setDefaultDownloadFolder(item);

                refAccountList.Add(key.Key, item);
            }

            // using disposes the form once ShowDialog returns.
            using (CabinetCbLoginExchange frmLoginExcCbc = new CabinetCbLoginExchange { Owner = owner, AllSettings = refAccountList })
            {
                frmLoginExcCbc.ShowDialog();
            }
        }

        private static void setDefaultDownloadFolder(Settings s) => s.DefaultDownloadFolder = QuasaNex.Core.LocalSettings.Instance.BRDefDownloadFolder;
        #endregion


        public CabinetCbLoginExchange()
        {
            InitializeComponent();
        }


        #region Методы виртуальные от базовой формы
        /// <summary>
        ///Сохранение записи в базу данных
        /// </summary>
        /// <param name="parentID"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        protected override int saveSettingsToDB(int parentID, Dictionary<string, string> settings)
        {
            return ValuesFactory.assignCabinetCbOrgSettings(parentID, settings);
        }

        /// <summary>
        /// Имя секции с параметрами
        /// </summary>
        protected override string getSectionName => "CabinetCbSettings";
        #endregion

        /// <summary>
        /// Событие формы загрузка формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CabinetCbLoginExchange_Load(object sender, EventArgs e)
        {
            // Prefixes the designer title, giving "Переписка в ЛК Банка России. <old title>".
            Text = string.Format("{0}. {1}", "Переписка в ЛК Банка России", Text);

            // Each panel reports auto-save and organization-name changes back to this form.
            this.onGetLoginParamsUC = (S) => 
            {
                return new CabinetCbLoginParams(S)
                {
                    onAutoSaveSettings = this.autoSaveSettings,
                    onChangeOrgName = this.changeAbonentName
                };
            };
            this.onGetDataExchageUC = (S) => 
            {
                var mes = new MessageCabinetCBR(MessageCabinetCbrType.LatestMessageDate);
                CabinetCbExchangeControl cbEC = new CabinetCbExchangeControl(S);
                // dd is null when the subject has no review, so DT ends up null.
                ReviewCabinetCB dd = CabinetCbFlowFactory.lastDateDocReview(S.SubjectId);
                mes.DT = dd?.CreationDate;
                cbEC.receiveMessage(mes);

                return cbEC;
            };
            // Subscribed in Load rather than the designer.
            this.lbAbonents.SelectedIndexChanged += this.lbAbonents_SelectedIndexChanged;
        }


        private void lbAbonents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The date is resent only while the exchange view is shown; in other states, a
            // selection change does nothing here.
            if(ControlState == enControlState.stDataExchange)
            {
                Settings settings = SelectedAbonentIdOrgName.settings;
                setMaxCreationDate(settings);
            }
        }

        private void setMaxCreationDate(Settings settings)
        {
            var mes = new MessageCabinetCBR(MessageCabinetCbrType.LatestMessageDate);
            ReviewCabinetCB dd = CabinetCbFlowFactory.lastDateDocReview(settings.SubjectId);
            mes.DT = dd?.CreationDate;
            exchangeControl.receiveMessage(mes);
        }



        /// <summary>
        /// Запуск обмена
        /// </summary>
        protected override void runDataExchange(int key, Settings settings)
        {
            Reglament reglament = new Reglament(settings);
            // Every message from the Reglament is forwarded to the current exchange control.
            reglament.onSendMessage = (m) => { exchangeControl.receiveMessage(m); };

            DateTime? from = null;
            DateTime? to = null;

            // If the control is of another type, from and to stay null, so no period is passed.
            CabinetCbExchangeControl ecc = exchangeControl as CabinetCbExchangeControl;
            if (ecc != null)
            {
                from = ecc.dtFrom;
                // A to-date of 15.03 becomes 16.03 00:00, so the whole of 15.03 is included.
                to = ecc.dtTo?.AddDays(1); // по указанное число ВКЛЮЧИТЕЛЬНО
            }
            reglament.executeReglament(from, to);
        }
        /// <summary>
        /// Отобрать для работы данные из Таблицы со списком организаций
        /// </summary>
        /// <returns>false если организация не выбрана, true - если из Таблицы получены паспортные данные</returns>
        protected override bool AbonentAssigned()
        {
            // Returns false on cancel, with SubjectId reset to 0.
            return CabinetCbLoginParams.getSubjectInfo(out SubjectName, out SubjectId);
        }

        /// <summary>
        /// Полнение списка параметров включением дополнительных параметработы организации в Кабинете Банка России
        /// </summary>
        /// <param name="D"></param>
        protected override void onAppendSettingsDictionary(Dictionary<string, string> D)
        {
            base.onAppendSettingsDictionary(D);
            // Dictionary.Add throws if "SubjectId" is already present, so the base method must not
            // add that key.
            D.Add("SubjectId", SubjectId.ToString());
        }
    }
}
