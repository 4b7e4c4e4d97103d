using System;
using System.Windows.Forms;
using RalleRo.Data.Factories.Orgs;
using QuasaNex.Forms.CommonForms;
using QuasaNex.NsiForms;
using QuasaNex.Core;
using QuasaNex.Domain.Items;

using QuasaNex.Domain.Items.HttpExchange;
using System.IO;

namespace QuasaNex.Forms.Cabinet_CB
{
    /// <summary>
    /// Панель с параметрами выбор банка, который работает в ЛК Банка России
    /// </summary>
    public partial class CabinetCbLoginParams : LoginParams
    {
        #region Переменные CabinetCbLoginParams
        private int SubjectId;
        private Label label2;
        private Button btFolder;
        private TextBox tbFiles;
        ContextMenuStrip contextMenuStrip1;
        #endregion

        #region Общедоступные статические методы
        /// <summary>
        /// Выбрать организацию, в интересах которой будет производится обмен пакетами между клиентским и промежуточным сервисом резервного центра
        /// </summary>
        /// <param name="SubjectName">параметр возврата наименования организации</param>
        /// <param name="SubjectId">параметр возврата идентификатора организации</param>
        /// <returns>True если организация успешно выбрана</returns>
        public static bool getSubjectInfo(out string SubjectName, out int SubjectId)
        {
            // Reset first so a cancelled dialog returns an empty name and id 0.
            SubjectName = string.Empty;
            SubjectId = 0;
            OrganizationForm frm = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации из справочника", false);
            // Opens the organisation list positioned on the last organisation searched for.
            frm.Seek(LocalSettings.Instance.LastOrgIdFinder, OrgFormOpenMode.SelectOrg);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                SubjectName = frm.SelectedOrgName;
                SubjectId = frm.SelectedOrgId;
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Конструктор с инициализацией
        /// </summary>
        /// <param name="settings">параметры для инициализации</param>
        public CabinetCbLoginParams(Settings settings) : base(settings)
        {
            InitializeComponent();
        }


        private CabinetCbLoginParams() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Событие формы: загрузка формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CabinetCbLoginParams_Load(object sender, EventArgs e)
        {
            // Makes the chosen download folder the default offered for all accounts on the next
            // open.
            onAutoSaveSettings += this.autoSaveSettings;
        }


        /// <summary>
        /// Сохранение папки выгрузки по умолчанию
        /// </summary>
        /// <param name="settings"></param>
        private void autoSaveSettings(Settings settings)
        {
            LocalSettings.Instance.BRDefDownloadFolder = settings.DefaultDownloadFolder;
        }


        /// <summary>
        /// Событие кнопки Выбор организации. Выбор организации из справочника
        /// и вывод его наименования
        /// </summary>
        protected override void modifyOrgName()
        {
            string cOrgName = string.Empty;
            int orgId;
            //Выберем организацию работающей в ЛКЮЛ
            if (getSubjectInfo(out cOrgName, out orgId))
            {
                SubjectId = orgId;
                setOrgName(cOrgName);
            }
        }

        private void setOrgName(string orgName)
        {
            tbOrgName.Text = orgName;
            if (onChangeOrgName != null) onChangeOrgName(orgName);
            // Marks the settings as changed so they are saved.
            _SettingsAreEdited = true;
        }

        /// <summary>
        /// Сбор введенных данных на панели авторизации
        /// и помещение их в коллекцию данных настроек
        /// </summary>
        protected override void collectLoginParamsToSettings()
        {
            //Базовый метод сбора параметров
            base.collectLoginParamsToSettings();
            //кроме этого соберем необходимые параметры
            checkAndSet(ref _settings.SubjectId, SubjectId);
            // tbFiles is read-only, so the folder comes either from the saved settings or from the
            // folder dialog.
            checkAndSet(ref _settings.DefaultDownloadFolder, tbFiles.Text);

        }

        /// <summary>
        /// Заполнение панели параметрами входа
        /// </summary>
        protected override void assignLoginParams()
        {
            // Restores the saved organisation id so collectLoginParamsToSettings writes it back
            // unchanged unless a new one is chosen.
            SubjectId = _settings.SubjectId;
            tbFiles.Text = _settings.DefaultDownloadFolder;
            base.assignLoginParams();
        }

        private void btFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            //Получим путь выгрузки из настроек
            if (!string.IsNullOrEmpty(_settings.DefaultDownloadFolder) && Directory.Exists(_settings.DefaultDownloadFolder))
            {
                folderDlg.SelectedPath = _settings.DefaultDownloadFolder;
            }

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                tbFiles.Text = folderDlg.SelectedPath;
            }
        }
    }
}
