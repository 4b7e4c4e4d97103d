/*
 * Runs the login and data-exchange dialog for the CB cabinet. execCabinetCbLoginExchange loads
 * each organisation's stored settings, gives each one the local default download folder, and shows
 * the form modally. On Load the form hands the base form factories for the login-parameter view
 * and the exchange view. Each exchange view is seeded with the creation date of the subject's last
 * reviewed document. runDataExchange gets a password if needed, runs the Reglament over the period
 * picked in the exchange view, and relays every message to that view. It also collects the
 * messages into an HTML body, which it can mail at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuasaNex.Forms.CommonForms;
using QuasaNex.Domain.Items.HttpExchange;
using QuasaNex.Domain.Items.CabinetCB;

using RENBERIO.QuasaNex.CabinetCBR;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;

namespace QuasaNex.Forms.Cabinet_CB
{
    public sealed partial class CabinetCbLoginExchange : CommonLoginExchangeForm
    {
        /// <summary>
        /// Null until the first exchange run, so messageRealay collects nothing before then. It is
        /// replaced on every run.
        /// </summary>
        private System.Text.StringBuilder emailBodyBuilder;
        /// <summary>
        /// Filled by AbonentAssigned and written to the settings dictionary by
        /// onAppendSettingsDictionary, so AbonentAssigned must run before that.
        /// </summary>
        private int SubjectId;

        static public void execCabinetCbLoginExchange(Form owner)
        {
            // Keyed by an int id. The same key is kept for the Settings built from each inner
            // dictionary.
            Dictionary<int, Dictionary<string, string>> allSettings = RalleRo.Data.Factories.Values.ValuesFactory.getCabinetCBSettings();
            Dictionary<int, Settings> xSettings = new Dictionary<int, Settings>();
            foreach (KeyValuePair<int,Dictionary<string,string>> s in allSettings)
            {
                var item = new Settings(s.Value);
                setDefaultDownloadFolder(item);
                xSettings.Add(s.Key, item);
            }
                
            // The using block disposes the form once ShowDialog returns.
            using(CabinetCbLoginExchange f = new CabinetCbLoginExchange() { Owner = owner, AllSettings = xSettings })
            {
                f.ShowDialog();     
            }
        }

        /// <summary>
        /// Overwrites any folder held in the settings with the local setting. setAbonentSettings
        /// calls it again after the base has reapplied the settings.
        /// </summary>
        static void setDefaultDownloadFolder(Settings s)
        {
            s.DefaultDownloadFolder = QuasaNex.Core.LocalSettings.Instance.BRDefDownloadFolder;
        }
 
        public CabinetCbLoginExchange()
        {
            InitializeComponent(); 
        }

        protected override int saveSettingsToDB(int parentID, Dictionary<string, string> settings)
        {
            return RalleRo.Data.Factories.Values.ValuesFactory.assignCabinetCbOrgSettings(parentID, settings);
        }

        protected override string getSectionName
        {
            get { return "CabinetCbSettings"; }
        }

        private void CabinetCbLoginExchange_Load(object sender, EventArgs e)
        {
            Text = string.Format("{0}. {1}", "Переписка в ЛК Банка России", Text);
            // The login-parameter view reports autosave and organisation-name changes back to this
            // form.
            onGetLoginParamsUC = delegate (Settings S)
            {
                return new CabinetCbLoginParams(S)
                {
                    onAutoSaveSettings = autoSaveSettings,
                    onChangeOrgName = changeAbonentName
                };
            };

            // Both exchange-view factories build the same view. If no review exists for the
            // subject, DT is null and the picker keeps its MinDate.
            onGetDataExchageUC = delegate (Settings S)
            {
                var ret = new CabinetCbExchangeControl(S);
                ReviewCabinetCB item = RalleRo.Data.Factories.CabinetCB.CabinetCbFlowFactory.lastDateDocReview(S.SubjectId);

                ret.receiveMessage(
                    new MessageCabinetCBR(MessageCabinetCbrType.msgLastDateTime) { DT = item?.CreationDate });

                return ret;
            };

            onSetExchamgeParamsUC = delegate (Settings S)
            {
                var ret = new CabinetCbExchangeControl(S);
                ReviewCabinetCB item = RalleRo.Data.Factories.CabinetCB.CabinetCbFlowFactory.lastDateDocReview(S.SubjectId);
                ret.receiveMessage(
                    new MessageCabinetCBR(MessageCabinetCbrType.msgLastDateTime) { DT = item?.CreationDate });

                return ret;
            };

            lbAbonents.SelectedIndexChanged += lbAbonents_SelectedIndexChanged;
        }
             
        private void lbAbonents_SelectedIndexChanged(object sender, EventArgs e)
        { 
            // Only while an exchange is running does a new selection refresh the last-message date
            // for that abonent.
            if (ControlState == enControlState.stDueDataExchange)
            {
                Settings settings = SelectedAbonentIdOrgName.settings;
                setMaxCreationDate(settings);
            } 
        }
      
        private void setMaxCreationDate(Settings settings)
        {
            ReviewCabinetCB item = RalleRo.Data.Factories.CabinetCB.CabinetCbFlowFactory.lastDateDocReview(settings.SubjectId);

            exchangeControl.receiveMessage(
                new MessageCabinetCBR(MessageCabinetCbrType.msgLastDateTime) { DT = item?.CreationDate });
        }
        
        protected override void runDataExchange(int key, Settings settings)
        {
            // Asks for the password when it is not saved or is empty. If the prompt fails, the
            // exchange does not run; otherwise the password is kept in settings for this run.
            if (!settings.PasswordSave
                || string.IsNullOrEmpty(settings.Password))
            {
                string password = string.Empty;
                if (PasswordCabinetCB.GetPassword(settings.OrgName, settings.Login, out password))
                {
                    settings.Password = password;
                }
                else return; //Требование пароля ЛК ЦБ
            }

            // A new builder each run keeps the mail body to this run's messages.
            emailBodyBuilder = new System.Text.StringBuilder();
            Reglament r = new Reglament(settings)
            {
                onSendMessage = messageRealay
            };

            DateTime? startDate = null, 
                    endDate = null;
            // The period chosen on the exchange view (CabinetCbExchangeControl), its end day included.
            CabinetCbExchangeControl ecc = exchangeControl as CabinetCbExchangeControl;
            // Example: with dtTo = 10.03, endDate becomes 11.03 00:00, so the whole of 10.03 is
            // covered. A null dtTo stays null. If the view is of another type, both dates stay
            // null.
            if (ecc != null) { startDate = ecc.dtFrom; endDate = ecc.dtTo?.AddDays(1); }

            r.executeReglament(startDate, endDate);

            if (canSendEmailNotes(settings))
            {
                exchangeControl.receiveMessage("Отправка уведомления по электронной почте...");

                // With no collected messages the body is an empty string.
                bool sendingResult = new EmailSender(settings).sendMail("Уведомление о получении сообщений из личного кабинета Банку России",
                                                           emailBodyBuilder.Length > 0 ? emailBodyBuilder.ToString() : string.Empty);
                if (sendingResult)
                {
                    exchangeControl.receiveMessage("Уведомление по электронной почте  отправлено успешно");
                }
                else
                {
                    exchangeControl.receiveMessage("Ошибка отправки уведомления ");
                }
            }
        }
        
        private bool canSendEmailNotes(Settings settings)
        {
            if (settings.SendMailNotes)
            {
                return true;
            }
            return false;
        }
       
        /// <summary>
        /// Every message reaches the view first. A MessageCabinetCBR is appended as a span coloured
        /// by its level, and any other object is appended through ToString. Each entry ends with a
        /// line break.
        /// </summary>
        private void messageRealay(object msg)
        {
            MessageCabinetCBR item = msg as MessageCabinetCBR;
            exchangeControl.receiveMessage(msg);
            if (emailBodyBuilder != null)
            {
                string text = item != null ? string.Format("<span style=\"color:{0};\">{1}</span>", getSColor(item.Level), item.Text) : msg.ToString();
                emailBodyBuilder.Append(text + "<br/>");
            }
        }

        /// <summary>
        /// Example: msgWarning gives "#FFA500", and any level not listed gives "black".
        /// </summary>
        private string getSColor(MessageCabinetCbrLevel level)
        {
            switch (level)
            {
                case MessageCabinetCbrLevel.msgHint:
                    return "green";
                case MessageCabinetCbrLevel.msgWarning:
                    return "#FFA500";
                case MessageCabinetCbrLevel.msgError:
                    return "red";
                default:
                    return "black";
            }
        }
        
        protected override void setAbonentSettings()
        {
            base.setAbonentSettings();
            setDefaultDownloadFolder(SelectedAbonentIdOrgName.settings);
        }
        
        protected override bool AbonentAssigned()
        {
            // Both SubjectName and SubjectId are filled through out parameters, and the bool
            // result reports whether a subject was obtained.
            return CabinetCbLoginParams.getSubjectInfo(out SubjectName, out SubjectId);
        }
        
        protected override void onAppendSettingsDictionary(Dictionary<string, string> D)
        {
            base.onAppendSettingsDictionary(D);
            // Dictionary.Add throws if D already holds a "SubjectId" key.
            D.Add("SubjectId", SubjectId.ToString());
        }
    }
}
