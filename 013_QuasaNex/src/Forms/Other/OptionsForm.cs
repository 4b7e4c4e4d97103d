/*
 * Shows and edits the user's local settings. The constructor builds the controls, then
 * InitializeData copies each value from LocalSettings into them. buttonOk_Click writes every value
 * back and closes the dialog with OK, so Cancel leaves the stored settings unchanged. The Diadoc
 * and Sbis type filters are stored as semicolon-joined key or name strings. They map to
 * checked-list positions by index into DiadocDocTypes and SbisDocTypes, so both collections must
 * keep the order in which items were added. Database connections live in one list behind
 * b2DbConnectionBindSource: toolbar handlers change that list and call RefreshDataGrid to rebind
 * the grid and reset button states.
 */
using GostCryptography.Cryptography;
using NLog;
using RalleRo.Data;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.Sbis;
using QuasaNex.Core;
using QuasaNex.Core.Certificates;
using QuasaNex.Core.Update;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.Forms.Other.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace QuasaNex.Forms.Other
{
    /// <summary>
    /// Форма настроек
    /// </summary>
    public partial class OptionsForm : Form
    {
        private const string DataBaseList = "DataBaseList";
        private const string ChangeSettingsMsg = "Изменение настроек соединения с базой данных вступит в силу после " +
            "сохранения настроек и перезапуска программы.";

        /// <summary>
        /// Логер
        /// </summary>
        private Logger _logger = LogManager.GetCurrentClassLogger();

        //Сертификат для подписи файлов для CryptoProArchive
        X509Certificate2 _cryptoProArchCert = null;

        /// <summary>
        /// Конструктор формы настроек
        /// </summary>
        public OptionsForm()
        {
            // The controls must exist before InitializeData fills them, so the designer setup runs
            // first.
            InitializeComponent();

            // Loads every stored setting into the controls and fetches the document-type lists.
            InitializeData();
        }

        #region Свойства

        
        /// <summary>
        /// Маски файлов для исключения из загрузки 
        /// </summary>
        private BindingSource bsMask { get; set; }

        /// <summary>
        /// Список типов Diadoc
        /// </summary>
        public Dictionary<string, string> DiadocDocTypes { get; private set; }

        /// <summary>
        /// Список типов СБИС
        /// </summary>
        public List<SbisDocTypeRow> SbisDocTypes { get; private set; }

        #endregion

        /// <summary>
        /// Начальная инициализация формы
        /// </summary>
        private void InitializeData()
        {
            //Вкладку КриптоПро Архив показывать в зависимости от признака сборки
            if (!ApplicationProperty.CryptoProArchiveEnabled) 
                tabControlOpt.TabPages.Remove(tpCryptoProArch);

            //Получать текстовое содержимое документа
            checkBoxRecognizeBmpText.Checked = LocalSettings.Instance.RecognizeBmpText;

            //Получать только документы с завершенным документооборотом
            checkBoxLoadOnlyFinishedDoc.Checked = LocalSettings.Instance.LoadOnlyFinishedDocs;

            //Максимальный размер загружаемого в БД файла (МБ)
            if (!string.IsNullOrEmpty(LocalSettings.GetValue(nameof(LocalSettings.FileMaxSize))))
            {
                // The size is stored as a raw string and applied only when present, otherwise the
                // designer default of 50 stays. Convert.ToDecimal parses with the current culture,
                // and a value above the control maximum of 1000000 makes the Value setter throw.
                numUpDownMaxSize.Value = Convert.ToDecimal(LocalSettings.GetValue(nameof(LocalSettings.FileMaxSize)));
            }

            //Запрашивать подпись под неформализованными документами
            checkBoxNeedRecipientSignature.Checked = LocalSettings.Instance.NeedRecipientSignature;

            //Период актуальности документов, помещенных в фоновую загрузку
            numericUpDownBackgroundLag.Value = LocalSettings.Instance.BackgroundLag;

            //Заполняем список масок для исключения
            foreach (var obj in LocalSettings.GetFileExclusionList())
                dataGridViewMask.Rows.Add(obj.FileExclusionProp);

            //Максимальное число запросов на получение служебных файлов Диадок
            numericUpDownZipTry.Value = LocalSettings.Instance.MaxRequestDiadocZipFiles;

            //Показывать мастер начала работы с программой
            checkBoxShowStartWizard.Checked = LocalSettings.Instance.LaunchStartWizard;

            //Показывать информационные сообщения
            checkBoxNotViewInfoMessages.Checked = !LocalSettings.Instance.NotViewInfoMessages;

            //Показывать сообщения при подключении к сервисам ЭДО
            checkBoxClientIdMessage.Checked = !LocalSettings.Instance.NotViewClientIdMessage;

            //Показывать отмеченные как удаленные документы
            checkBoxViewArchiveDoc.Checked = LocalSettings.Instance.ViewArchiveDoc;

            //Разрешить удалять загруженные через API ЭДО платформ документы
            checkBoxRemoveEdoDoc.Checked = LocalSettings.Instance.CanRemoveEdoDoc;

            //Получать аннулированные документы
            checkBoxNotRevoked.Checked = LocalSettings.Instance.NotRevoked;

            //Получать отказанные в подписи документы
            checkBoxLoadRequestRejected.Checked = LocalSettings.Instance.LoadRecipientSignatureRequestRejected;

            //Обновлять документы с датой отправки ранее выбранного интервала получения
            checkBoxUpdateEarlyDoc.Checked = LocalSettings.Instance.UpdateEarlyDoc;
            //Интервал получения ранних документов
            numericUpDownEarlyDocDaysLag.Value = LocalSettings.Instance.EarlyDocDaysLag;

            //Добавлять ИНН/КПП к наименованиям записей иерархии
            checkBoxAddInnToName.Checked = LocalSettings.Instance.AddInnToName;

            //Сохранять файлы доверенностей
            checkBoxLoadM4DFiles.Checked = LocalSettings.Instance.LoadM4DFiles;

            //Скрывать файлы M4D
            checkBoxHideM4D.Checked = LocalSettings.Instance.HideM4D;

            //Отображать в архиве портфели документов
            checkBoxViewPortfolioNode.Checked = LocalSettings.Instance.ViewPortfolioNode;

            //Загружать документы, ранее загруженные в базу
            checkBoxAllreadyLoadedInBase.Checked = LocalSettings.Instance.AllreadyLoadedInBase;
            
            //Показывать в выпадающих меню пункты удаления и отметки документов как "как удаленные"
            checkBoxViewArchiveRemoveMenu.Checked = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu;

            //Изменять раздел номенклатуры
            checkBoxAskAddToNomenc.Checked = LocalSettings.Instance.AskAddToNomenc;

            //Сообщать об автоматизированном изменении раздела  номенклатуры дел
            checkBoxAskAddToNomencMessage.Checked = LocalSettings.Instance.AskAddToNomencMessage;

            //Заполнять отсутствующую дату для неформализованного документа евокатой "неизвестно"
            checkBoxSetNonformalDocDate.Checked = LocalSettings.Instance.SetNonformalDocDate;

            //Использовать МЧД
            checkBoxUseM4D.Checked = LocalSettings.Instance.UseM4DBySend;

            //Адрес КриптоПро Архив
            tbCryptoProArchApiUrl.Text = LocalSettings.Instance.CryptoProArchApiUrl;
            // Viewing stays disabled until a certificate is found in the store below or picked by
            // the user.
            btnViewCryptoProArchCert.Enabled = false;

            //Число дней прошедших с момента последнего резервного копирования, после которых напоминать о необходимости резервного копирования
            numericUpDownBackupTimeSpan.Value = LocalSettings.Instance.DbBackupTimespan;
            //Макимальное кол-во строк в списке документов
            numUpDownMaxDocumentRow.Maximum = 10000;
            // The maximum is raised above from the designer's 1000 to 10000 before this
            // assignment, because a stored row count over the old limit would make the Value
            // setter throw ArgumentOutOfRangeException.
            numUpDownMaxDocumentRow.Value = LocalSettings.Instance.MaxRowsCountInGrid;

            // Start is set before finish, so nudShift_ValueChanged compares the start against the
            // designer's finish of 0 and keeps it. The finish is then checked against that start;
            // if larger, it is pulled back to the last accepted finish value, which at this point
            // is still 0.
            nudShiftStart.Value = LocalSettings.Instance.BackgroundShiftStart;
            // Setting a value equal to the current one raises no ValueChanged, so a stored 0
            // passes without any check.
            nudShiftFinish.Value = LocalSettings.Instance.BackgroundShiftFinish;

            //Доступность для действий документов из Контура и КИАС
            checkBoxExternView.Checked = LocalSettings.Instance.ExternView;
            checkBoxKiasView.Checked = LocalSettings.Instance.KiasView;
            checkBoxCentralBankView.Checked= LocalSettings.Instance.CentralBankView;

            //Получить из Диадок список типов документов
            DiadocDocTypes = new DiadocDocTypesFactory().FetchDocTypes();

            //Заполнить список типов Diadoc документов
            checkedListBoxDiadocTypes.Items.Clear();
            // Items are added in the dictionary's enumeration order. The restore loop below and
            // buttonOk_Click both rely on list item i matching the i-th entry of DiadocDocTypes.
            // The designer's fixed item list is cleared just above, so only the fetched types
            // remain.
            foreach (var docType in DiadocDocTypes)
            {
                // Display names can repeat across keys. For example, keys K1 and K2 that both map
                // to the name Act become the items Act (K1) and Act (K2); a unique name is shown
                // unchanged.
                var type = docType.Value;

                //В случае, когда тип встречается несколько раз, добавляем идентификатор диадока в скобках
                if (DiadocDocTypes.Count(c => c.Value == type) > 1)
                    type += $" ({docType.Key})";
                
                checkedListBoxDiadocTypes.Items.Add(type);
            }

            //Устанавливаем ранее выбранные типы из Diadoc
            var diadocArr = LocalSettings.Instance.ListDiadocTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Saved keys arrive as a string like K1;K3;, and the empty piece after the trailing
            // separator is dropped. A key the factory no longer returns gets index -1 and is
            // skipped. Each SetItemChecked also raises checkedListBoxDiadocTypes_ItemCheck, which
            // adds the mark to the group title.
            foreach (var diadocType in diadocArr)
            {
                // Looks up the key's position among the dictionary keys, which is also its
                // position in the checked list.
                var diadocTypeIndex = DiadocDocTypes.Keys.ToList().IndexOf(diadocType);
                if (diadocTypeIndex >= 0)
                    checkedListBoxDiadocTypes.SetItemChecked(diadocTypeIndex, true);
            }

            //Получить из СБИС список типов документов
            SbisDocTypes = SbisDocTypeFactory.GetList();

            //Заполнить список типов Sbis документов
            checkedListBoxSbisTypes.Items.Clear();
            // Sbis items show TypeName only, so each checked-list index equals the row's index in
            // SbisDocTypes.
            foreach (SbisDocTypeRow type in SbisDocTypes)
            {
                checkedListBoxSbisTypes.Items.Add(type.TypeName);
            }

            //Устанавливаем ранее выбранные типы из СБИС
            var sbisArr = LocalSettings.Instance.ListSbisTypes.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var sbisType in sbisArr)
            {
                // A saved name matches the first row with that TypeName. When none matches,
                // FirstOrDefault gives null and IndexOf returns -1, so stale names are ignored.
                var type = SbisDocTypes.FirstOrDefault(f => f.TypeName == sbisType);
                var typeIndex = SbisDocTypes.IndexOf(type);
                if (typeIndex >= 0)
                    checkedListBoxSbisTypes.SetItemChecked(typeIndex, true);
            }

            //Ищем сертификат на вкладке "КриптоПро Архив"
            if(!string.IsNullOrEmpty(LocalSettings.Instance.CryptoProArchApiCertSerial))
            {
                // Any failure while opening or searching the store is swallowed, leaving the
                // certificate unset and the view button disabled.
                try
                {
                    // The single-argument constructor uses the current user's personal store;
                    // read-only access is enough for a lookup.
                    X509Store store = new X509Store(StoreName.My);
                    store.Open(OpenFlags.ReadOnly);
                    // validOnly is false, so an expired or otherwise invalid certificate with the
                    // saved serial is still found. When several certificates match, the first one
                    // is used.
                    X509Certificate2Collection certs = store.Certificates.Find(X509FindType.FindBySerialNumber, LocalSettings.Instance.CryptoProArchApiCertSerial, false);
                    if (certs.Count > 0)
                    {
                        _cryptoProArchCert = certs[0];
                        // The box shows the subject's simple name followed by the expiry date and
                        // time, the same format used when a certificate is picked.
                        tbCryptoProArchApiCert.Text = _cryptoProArchCert.GetNameInfo(X509NameType.SimpleName, false) + " до " + _cryptoProArchCert.NotAfter.ToShortDateString() + " " + _cryptoProArchCert.NotAfter.ToLongTimeString();
                        btnViewCryptoProArchCert.Enabled = true;
                    }
                    store.Close();
                }
                catch { }
            }

            //Тип обновления QuasaNexClient
            var updateMode = LocalSettings.Instance.UpdateMode;
            // An unknown or unset mode falls through to the web option, so exactly one radio
            // button ends up checked after loading.
            switch (updateMode)
            {
                case AppUpdateMode.NoUpdate:
                    rbNoUpdate.Checked = true;
                    break;
                case AppUpdateMode.LocalNet:
                    rbLocalNetUpdate.Checked = true;
                    // The update folder is filled only for the local-network mode; in the other
                    // modes the box stays empty.
                    tbLocalNetDir.Text = LocalSettings.Instance.UpdateDir;
                    break;
                case AppUpdateMode.Web:
                    rbWebUpdate.Checked = true;
                    break;
                default:
                    rbWebUpdate.Checked = true;
                    break;
            }

            // Sets the initial enabled state; later changes come from
            // rbLocalUpdate_CheckedChanged.
            tbLocalNetDir.Enabled = btnOpenDir.Enabled = rbLocalNetUpdate.Checked;

            #region Конфигурация соединения к B2 Сервер

            //Настройки соединения
            try
            {
                //Список B2 серверов
                List<B2DbConnectionValue> bdConnList = LocalSettings.GetB2DbConnectionList();
                // The grid binds to this list object itself. The add, edit, delete and select
                // handlers cast DataSource back to it, and buttonOk_Click saves it.
                b2DbConnectionBindSource.DataSource = bdConnList;
            }
            catch (Exception ex)
            {
                // On failure the binding source keeps the element type assigned in
                // InitializeComponent as its data source, so later casts of DataSource to a list
                // yield null.
                _logger.Error(ex, "Ошибка при получении списка соединений с базами данных из файла настроек текущего пользоваеля.");
            }

            // Enables the connection toolbar only if the loaded list gives the binding source a
            // current row.
            RefreshB2DbConnButtonsEnabled();

            #endregion
        }


        /// <summary>
        /// Сохранение настроек
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            //Получать текстовое содержимое документа
            LocalSettings.Instance.RecognizeBmpText = checkBoxRecognizeBmpText.Checked;

            //Получать только документы с завершенным документооборотом
            LocalSettings.Instance.LoadOnlyFinishedDocs = checkBoxLoadOnlyFinishedDoc.Checked;

            //Максимальный размер загружаемого в БД файла (МБ)
            LocalSettings.SetValue(nameof(LocalSettings.FileMaxSize), numUpDownMaxSize.Value.ToString());

            //Запрашивать подпись под неформализованными документами
            LocalSettings.Instance.NeedRecipientSignature = checkBoxNeedRecipientSignature.Checked;

            //Перезаписываем листом новый
            var maskList = new FileExclusionList();
            // The list is rebuilt from the grid rows rather than edited in place, so rows deleted
            // with Ctrl+Delete simply drop out of the saved list.
            foreach (DataGridViewRow dataGridRow in dataGridViewMask.Rows)
            {
                // Blank cells are skipped, including the grid's trailing new row whose value is
                // null, so only non-empty masks are stored.
                if (!string.IsNullOrEmpty(dataGridRow.Cells[0].Value?.ToString()))
                    maskList.Add(new FileExclusion { FileExclusionProp = dataGridRow.Cells[0].Value.ToString() });
            }
            // Replaces the whole stored exclusion list with the rebuilt one.
            LocalSettings.SetFileExclusionList(maskList);

            //Максимальное число запросов на получение служебных файлов Диадок
            LocalSettings.Instance.MaxRequestDiadocZipFiles = (int)numericUpDownZipTry.Value;

            //Период актуальности документов, помещенных в фоновую загрузку
            LocalSettings.Instance.BackgroundLag = (int)numericUpDownBackgroundLag.Value;

            //Показывать мастер начала работы с программой
            LocalSettings.Instance.LaunchStartWizard = checkBoxShowStartWizard.Checked;

            //Показывать информационные сообщения
            LocalSettings.Instance.NotViewInfoMessages = !checkBoxNotViewInfoMessages.Checked;

            //Показывать сообщения при подключении к сервисам ЭДО
            LocalSettings.Instance.NotViewClientIdMessage = !checkBoxClientIdMessage.Checked;

            //Показывать отмеченные как удаленные документы
            LocalSettings.Instance.ViewArchiveDoc = checkBoxViewArchiveDoc.Checked;

            //Разрешить удалять загруженные через API ЭДО платформ документы
            LocalSettings.Instance.CanRemoveEdoDoc = checkBoxRemoveEdoDoc.Checked;

            //Получать аннулированные документы
            LocalSettings.Instance.NotRevoked = checkBoxNotRevoked.Checked;

            //Получать отказанные в подписи документы
            LocalSettings.Instance.LoadRecipientSignatureRequestRejected = checkBoxLoadRequestRejected.Checked;

            //Обновлять документы с датой отправки ранее выбранного интервала получения
            LocalSettings.Instance.UpdateEarlyDoc = checkBoxUpdateEarlyDoc.Checked;
            //Интервал получения ранних документов
            LocalSettings.Instance.EarlyDocDaysLag = (int)numericUpDownEarlyDocDaysLag.Value;

            // Добавлять ИНН/КПП к наименованиям записей иерархии
            LocalSettings.Instance.AddInnToName = checkBoxAddInnToName.Checked;

            //Адрес КриптоПро Архив
            LocalSettings.Instance.CryptoProArchApiUrl = tbCryptoProArchApiUrl.Text;

            //Сохранять файлы доверенностей
            LocalSettings.Instance.LoadM4DFiles = checkBoxLoadM4DFiles.Checked;

            //Скрывать файлы M4D
            LocalSettings.Instance.HideM4D = checkBoxHideM4D.Checked;

            //Отображать в архиве портфели документов
            LocalSettings.Instance.ViewPortfolioNode = checkBoxViewPortfolioNode.Checked;

            //Изменять раздел номенклатуры
            LocalSettings.Instance.AskAddToNomenc = checkBoxAskAddToNomenc.Checked;

            //Сообщать об автоматизированном изменении раздела  номенклатуры дел
            LocalSettings.Instance.AskAddToNomencMessage = checkBoxAskAddToNomencMessage.Checked;

            //Заполнять отсутствующую дату для неформализованного документа евокатой "неизвестно"
            LocalSettings.Instance.SetNonformalDocDate = checkBoxSetNonformalDocDate.Checked;

            //Показывать в выпадающих меню пункты удаления и отметки документов как "как удаленные"
            LocalSettings.Instance.checkBoxViewArchiveRemoveMenu = checkBoxViewArchiveRemoveMenu.Checked;

            //Загружать документы, ранее загруженные в базу
            LocalSettings.Instance.AllreadyLoadedInBase = checkBoxAllreadyLoadedInBase.Checked;

            //Использовать МЧД
            LocalSettings.Instance.UseM4DBySend = checkBoxUseM4D.Checked;
            
            //Число дней прошедших с момента последнего резервного копирования, после которых напоминать о необходимости резервного копирования
            LocalSettings.Instance.DbBackupTimespan = (int)numericUpDownBackupTimeSpan.Value;

            // The control allows up to 10000 rows because InitializeData raised its maximum.
            LocalSettings.Instance.MaxRowsCountInGrid = (int)numUpDownMaxDocumentRow.Value;

            // Both shifts are saved as integers; nudShift_ValueChanged adjusts edits so the start
            // shift does not fall below the finish shift.
            LocalSettings.Instance.BackgroundShiftStart = (int)nudShiftStart.Value;
            LocalSettings.Instance.BackgroundShiftFinish = (int)nudShiftFinish.Value;
                        
            //Настраиваем доступность документов из Контур.Экстерна и КИАС Агент и Банка России
            bool visibleFlag =
                LocalSettings.Instance.ExternView != checkBoxExternView.Checked ||
                LocalSettings.Instance.KiasView != checkBoxKiasView.Checked ||
                LocalSettings.Instance.CentralBankView != checkBoxCentralBankView.Checked;
            
            // The flag above must be computed before these assignments, since it compares the
            // stored values with the new checkbox states. For example, a stored KiasView of false
            // with a checked box gives true and triggers the restart notice below.
            LocalSettings.Instance.ExternView = checkBoxExternView.Checked;
            LocalSettings.Instance.KiasView = checkBoxKiasView.Checked;
            LocalSettings.Instance.CentralBankView = checkBoxCentralBankView.Checked;

            //Сертификат для КриптоПро Архив
            if (_cryptoProArchCert != null)
                LocalSettings.Instance.CryptoProArchApiCertSerial = _cryptoProArchCert.SerialNumber;

            //Тип обновления
            if (rbNoUpdate.Checked)
                LocalSettings.Instance.UpdateMode = AppUpdateMode.NoUpdate;
            else if (rbLocalNetUpdate.Checked)
            {
                LocalSettings.Instance.UpdateMode = AppUpdateMode.LocalNet;
                // Only the local-network mode writes the folder; choosing another mode leaves the
                // previously saved folder in settings.
                LocalSettings.Instance.UpdateDir = tbLocalNetDir.Text;
            }
            else if (rbWebUpdate.Checked)
                LocalSettings.Instance.UpdateMode = AppUpdateMode.Web;

            #region Сохранение списка соединений с базами данных для В2
            
            // Saves the same list object the grid is bound to, including any Selected flags
            // changed by the toolbar; if the data source is not a List, the cast gives null.
            var b2List = b2DbConnectionBindSource.DataSource as List<B2DbConnectionValue>;
            LocalSettings.SetB2DbConnectionList(b2List);

            #endregion
            
            //Типы документов Diadoc
            var checkedIndexList = checkedListBoxDiadocTypes.CheckedIndices.Cast<int>().ToList();
            // Checked indices are turned back into dictionary keys by position, producing a string
            // like K1;K3;. InitializeData discards the trailing separator when it splits. With
            // nothing checked, the result is an empty string.
            LocalSettings.Instance.ListDiadocTypes = 
                checkedIndexList.Aggregate(string.Empty, (a, b) => a + DiadocDocTypes.ElementAtOrDefault(b).Key + ";");

            //Типы документов Sbis
            var checkedSbisIndexList = checkedListBoxSbisTypes.CheckedIndices.Cast<int>().ToList();
            // Uses the same scheme as Diadoc, but joins type names rather than keys; the load code
            // matches these against TypeName.
            LocalSettings.Instance.ListSbisTypes =
                checkedSbisIndexList.Aggregate(string.Empty, (a, b) => a + SbisDocTypes.ElementAtOrDefault(b).TypeName + ";");
            
            // Only the three availability checkboxes need a restart, so the notice appears only
            // when at least one of them changed.
            if (visibleFlag)
                MessageBox.Show(text: "Новые настройки на вкладке \"Дополнительно\" будут применены после перезапуска программы.",
                    caption: "Новые настройки", buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Information);

            // The OK button has no DialogResult of its own, so this assignment is what closes the
            // modal dialog with OK after all settings are written.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Обработка нажатия клавиш в списке мвсок исключения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            var dataGrid = sender as DataGridView;
            // Only Ctrl+Delete removes a mask row, and only after the user confirms.
            if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.Control)
            {
                // The uncommitted new row cannot be removed, so it, like a missing current cell,
                // ends the handler early.
                if (dataGrid?.CurrentCell == null || dataGrid.Rows[dataGrid.CurrentCell.RowIndex].IsNewRow)
                    return;

                if (MessageBox.Show("Удалить строку?", "Подтверждение", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;

                dataGrid.Rows.RemoveAt(dataGrid.CurrentCell.RowIndex);
            }
        }

        /// <summary>
        /// Выбор папки с обновлениями
        /// </summary>
        private void btnOpenDir_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Выбор папки с обновлениями";
            dialog.RootFolder = Environment.SpecialFolder.MyComputer;

            // Browsing starts at the currently chosen folder when one is set; otherwise it starts
            // under My Computer.
            if (!string.IsNullOrWhiteSpace(tbLocalNetDir.Text))
                dialog.SelectedPath = tbLocalNetDir.Text;

            // The text box is read-only, so this dialog is the user's only way to change the
            // folder; cancelling keeps the old path.
            if (dialog.ShowDialog() == DialogResult.OK)
                tbLocalNetDir.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// Включение элементов упрвления
        /// </summary>
        private void rbLocalUpdate_CheckedChanged(object sender, EventArgs e)
        {
            // Fires both when the local-network option is checked and when another radio button in
            // the group clears it, so the folder controls are enabled only in that mode.
            tbLocalNetDir.Enabled = btnOpenDir.Enabled = rbLocalNetUpdate.Checked;
        }

        /// <summary>
        /// Редактирование подключения к базе
        /// </summary>
        private void tsbEdit_Click(object sender, EventArgs e)
        {
            // Shares the edit path with the grid's double-click handler.
            OnEdit();
        }

        /// <summary>
        /// Редактирование подключения к базе
        /// </summary>
        private void OnEdit()
        {
            try
            {
                // Current is the row under the grid's position; with an empty list it is null and
                // no dialog opens.
                var b2DbConnection = b2DbConnectionBindSource.Current as B2DbConnectionValue;

                if (b2DbConnection != null)
                {
                    var list = b2DbConnectionBindSource.DataSource as IList<B2DbConnectionValue>;
                    // The dialog receives both the chosen entry and the whole list it belongs to.
                    var frm = new B2DbConnectionForm(b2DbConnection, list);
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        // After OK the grid is rebound so that changes to the entry or the list
                        // become visible.
                        RefreshDataGrid(list);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при редактировании подключения к базе данных.");
            }
        }

        /// <summary>
        /// Добавление подключения к базе
        /// </summary>
        private void tsbAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var list = b2DbConnectionBindSource.DataSource as IList<B2DbConnectionValue>;

                // Passing null instead of an entry is what distinguishes adding from editing; the
                // same list is handed over.
                var frm = new B2DbConnectionForm(null, list);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    RefreshDataGrid(list);
                }
                // Runs whether or not the dialog was confirmed, and offers to add the
                // installation-time connection when the list lacks it.
                DefaultConnection();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Ошибка при добавлении нового подключения к базе данных.");
            }

        }

        /// <summary>
        /// Востановление списка своойств подключения к базе
        /// </summary>
        /// <param name="list"></param>
        private void RefreshDataGrid(IList<B2DbConnectionValue> list)
        {
            // The position is remembered before rebinding; an empty source counts as position 0.
            var currentPosition = b2DbConnectionBindSource.Count > 0 ? b2DbConnectionBindSource.Position : 0;
            // List<T> raises no change notifications, so the source is cleared and reassigned to
            // make the grid re-read every row.
            b2DbConnectionBindSource.DataSource = null;
            b2DbConnectionBindSource.DataSource = list;
            // The old position is restored only if it still exists. For example, after deleting
            // the last of 3 rows, position 2 is not below the new count of 2, so the position set
            // by the rebind is kept.
            if (b2DbConnectionBindSource.Count > 0 && b2DbConnectionBindSource.Count > currentPosition)
                b2DbConnectionBindSource.Position = currentPosition;

            // Button states follow the new current row.
            RefreshB2DbConnButtonsEnabled();
        }

        /// <summary>
        /// Удаление подключения к базе
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            var b2DbConnection = b2DbConnectionBindSource.Current as B2DbConnectionValue;

            if (b2DbConnection != null)
            {
                // Deletion asks for confirmation, naming the connection.
                var res = MessageBox.Show($"Вы уверенны, что хотите удалить подключение к БД с именем {b2DbConnection.Name}?", "Подтвердите удаление",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (res == DialogResult.Yes)
                {
                    var list = b2DbConnectionBindSource.DataSource as IList<B2DbConnectionValue>;
                    if (list != null)
                    {
                        // Removes the entry from the bound list in memory only; the stored
                        // settings change when the form is saved.
                        list.Remove(b2DbConnection);
                        RefreshDataGrid(list);
                    }
                }
            }
        }

        /// <summary>
        /// All five connection buttons share one condition, a current row in the binding source, so
        /// with an empty list only Add stays usable.
        /// </summary>
        private void RefreshB2DbConnButtonsEnabled()
        {
            if (b2DbConnectionBindSource != null)
            {
                var b2DbConnection = b2DbConnectionBindSource.Current as B2DbConnectionValue;

                tsbDelete.Enabled = (b2DbConnection != null);
                tsbEdit.Enabled = (b2DbConnection != null);
                tsbSelect.Enabled = tsbClearSelect.Enabled = tsbTestConnection.Enabled = (b2DbConnection != null);
            }
        }

        /// <summary>
        /// Установление соединения с текущей базой в этом подключении
        /// </summary>
        private void tsbSelect_Click(object sender, EventArgs e)
        {
            var b2DbConnection = b2DbConnectionBindSource.Current as B2DbConnectionValue;

            if (b2DbConnection != null)
            {
                var list = b2DbConnectionBindSource.DataSource as IList<B2DbConnectionValue>;

                // Selection is exclusive. Every other entry is cleared by reference identity, so a
                // second entry with equal values is not mistaken for the chosen one.
                foreach (B2DbConnectionValue obj in list)
                {
                    if (!ReferenceEquals(obj, b2DbConnection))
                        obj.Selected = false;
                }

                b2DbConnection.Selected = true;

                // Rebinding makes the grid's Selected column show the new flags.
                RefreshDataGrid(list);

                // The chosen database is used only after saving and restarting, which this message
                // tells the user.
                MessageBox.Show(ChangeSettingsMsg, "Изменение соединение с базой данных",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void gvB2DbConnect_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Opens the edit dialog for the row that is current after the double-click.
            OnEdit();
        }

        /// <summary>
        /// Метод снимает признак выбора со всех подключений к базе
        /// </summary>
        private void tsbClearSelect_Click(object sender, EventArgs e)
        {
            var list = b2DbConnectionBindSource.DataSource as IList<B2DbConnectionValue>;

            // Leaves no entry selected; like selecting, this takes effect only after saving and
            // restarting.
            foreach (B2DbConnectionValue obj in list)
            {
                obj.Selected = false;
            }
            RefreshDataGrid(list);

            MessageBox.Show(ChangeSettingsMsg, "Изменение соединение с базой данных",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void OptionsForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Установка сертификата для КриптоПро Архив
        /// </summary>
        private void btnSetCryptoProArchCert_Click(object sender, EventArgs e)
        {
            // A null result leaves the previous certificate and its text unchanged.
            var cert = X509CertHelper.GetGostCertificate();
            if (cert != null)
            {
                // The certificate is only kept in the field here; its serial number is written to
                // settings in buttonOk_Click.
                _cryptoProArchCert = cert;
                tbCryptoProArchApiCert.Text = _cryptoProArchCert.GetNameInfo(X509NameType.SimpleName, false) + " до " + _cryptoProArchCert.NotAfter.ToShortDateString() + " " + _cryptoProArchCert.NotAfter.ToLongTimeString();
                btnViewCryptoProArchCert.Enabled = true;
            }
        }

        /// <summary>
        /// Просмотр сертификата для КриптоПро Архив
        /// </summary>
        private void btnViewCryptoProArchCert_Click(object sender, EventArgs e)
        {
            // Shows the standard Windows certificate dialog for the held certificate.
            if (_cryptoProArchCert != null)
                X509Certificate2UI.DisplayCertificate(_cryptoProArchCert);
        }

        /// <summary>
        /// Выбрать все типы
        /// </summary>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            // Each SetItemChecked raises checkedListBoxDiadocTypes_ItemCheck, which keeps the mark
            // in the group title in step.
            for (var i = 0; i < checkedListBoxDiadocTypes.Items.Count; i++)
            {
                checkedListBoxDiadocTypes.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Очистить
        /// </summary>
        private void btnClearCheck_Click(object sender, EventArgs e)
        {
            // Unchecks every Diadoc type; saving then stores an empty type string.
            for (var i = 0; i < checkedListBoxDiadocTypes.Items.Count; i++)
            {
                checkedListBoxDiadocTypes.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Выбрать все типы Sbis
        /// </summary>
        private void btnCheckAllSbis_Click(object sender, EventArgs e)
        {
            // Each SetItemChecked raises checkedListBoxSbisTypes_ItemCheck, which updates the
            // group title.
            for (var i = 0; i < checkedListBoxSbisTypes.Items.Count; i++)
            {
                checkedListBoxSbisTypes.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Очистить
        /// </summary>
        private void btnClearCheckSbis_Click(object sender, EventArgs e)
        {
            // Unchecks every Sbis type; saving then stores an empty type string.
            for (var i = 0; i < checkedListBoxSbisTypes.Items.Count; i++)
            {
                checkedListBoxSbisTypes.SetItemChecked(i, false);
            }
        }

        private decimal valueShiftStart;
        /// <summary>
        /// Last accepted finish shift, used to undo a finish edit that would exceed the start
        /// shift; it starts at 0.
        /// </summary>
        private decimal valueShiftFinish;
        /// <summary>
        /// Keeps the start shift at or above the finish shift. Example with start 10 and finish 3:
        /// raising finish to 12 sets it back to the stored 3, while lowering start to 2 raises
        /// start to 3.
        /// </summary>
        private void nudShift_ValueChanged(object sender, EventArgs e)
        {
            // отлавливание  FinishDate < StartDate
            var nud = sender as NumericUpDown;
            if (nud == null)
                return;
            var value = nud.Value;

            if (nud == nudShiftStart)
            {
                // Assigning Value re-enters this handler, which then finds the values in order and
                // only records them.
                if (nudShiftStart.Value < nudShiftFinish.Value)
                    // увеличиваем StartShift 
                    nud.Value = nudShiftFinish.Value;
            }
            else if (nud == nudShiftFinish)
            {
                if (nudShiftStart.Value < nudShiftFinish.Value)
                    // восстанавливаем значение FinishShift 
                    nud.Value = valueShiftFinish;
            }

            // Records the value after any correction, so the next rejected finish edit has a value
            // to fall back to.
            if (nud == nudShiftStart)
                valueShiftStart = nud.Value;
            else if (nud == nudShiftFinish)
                valueShiftFinish = nud.Value;
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so CheckedItems still holds the old set. A
        /// count of 1 with an uncheck means the last checked type is being cleared, so the mark is
        /// removed from the title; otherwise the mark is added once.
        /// </summary>
        private void checkedListBoxDiadocTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //Если выбран единственный галочкой пункт
            if ((sender as CheckedListBox).CheckedItems.Count == 1
                && e.NewValue == CheckState.Unchecked)
            {
                // TrimEnd drops the mark, and Trim drops the space that was added before it.
                groupBoxDocTypeDiadoc.Text = groupBoxDocTypeDiadoc.Text.TrimEnd('√').Trim();
            }
            else if (!groupBoxDocTypeDiadoc.Text.Contains("√"))
            {
                groupBoxDocTypeDiadoc.Text += " √";
            }
        }

        /// <summary>
        /// Applies the same marking rule to the Sbis list and its group title.
        /// </summary>
        private void checkedListBoxSbisTypes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            //Если выбран единственный галочкой пункт
            if ((sender as CheckedListBox).CheckedItems.Count == 1
                && e.NewValue == CheckState.Unchecked)
            {
                groupBoxDocTypeSbis.Text = groupBoxDocTypeSbis.Text.TrimEnd('√').Trim();
            }
            else if (!groupBoxDocTypeSbis.Text.Contains("√"))
            {
                groupBoxDocTypeSbis.Text += " √";
            }
        }

        private void tpB2DbConnect_Enter(object sender, EventArgs e)
        {
        }

        private void tpB2DbConnect_Validated(object sender, EventArgs e)
        {
        }

        private void tabControlOpt_SelectedIndexChanged(object sender, EventArgs e)
        {
            var tab = tabControlOpt.SelectedTab;
        }

        private bool DefaultConnection()
        {
            bool need = true;
            // Reads the connection string named SafeKeepEntities from the application
            // configuration; a missing entry gives null.
            string connDefault = ConfigurationManager.ConnectionStrings["SafeKeepEntities"]?.ToString();
            var list = b2DbConnectionBindSource.DataSource as IList<B2DbConnectionValue>;
            // If an entry already has exactly that string, nothing is asked and false is returned.
            if (list.Any(a => a.ConnectionString == connDefault))
                return need = false;
            var msg = "Запись о новом соединении с БД добавлена.\r\n" +
                                "Добавить запись о соединении с БД, ранее созданном при установке программы?\r\n";
            DialogResult dialogResult = MessageBox.Show(msg, "Добавление соединения с БД", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                // The added entry is not marked Selected, so the current selection is kept.
                var conn = new B2DbConnectionValue()
                { Name = "База указанная при установке программы", ConnectionString = connDefault };
                list.Add(conn);
                RefreshDataGrid(list);
            }
            // Returns true whenever the question was asked, whatever the answer.
            return need;
        }

        private void tsbTestConnection_Click(object sender, EventArgs e)
        {
            int result = 0;
            var obj = b2DbConnectionBindSource.Current as B2DbConnectionValue;
            // Without a current row there is nothing to test.
            if (obj == null) return;
            try
            {
                // The wait cursor is reset in finally, which also runs on the exception path that
                // returns early.
                this.Cursor = Cursors.WaitCursor;
                result = DbContextBuilder.TestConnection(obj.ConnectionString);
                // A positive result is reported as success and 0 as failure after the try block;
                // an exception is shown with its message and ends the handler.
                if (result > 0)
                {
                    MessageBox.Show($"Соединение {obj.Name} успешно установлено.", "Тест строки соединения с базой данных",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Ошибка {obj.Name} при тестировании соединения.");
                MessageBox.Show($"Ошибка при соединении {obj.Name} с базой данных:\n\n{ex.Message}", "Тест строки соединения с базой данных",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            if (result == 0)
                MessageBox.Show($"Соединение {obj.Name} не установлено.", "Тест строки соединения с базой данных",
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
