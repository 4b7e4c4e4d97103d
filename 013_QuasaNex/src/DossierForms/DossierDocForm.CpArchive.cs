/*
 * Links the selected media file of a document to a remote signature archive through
 * CryptoProArchApi, and keeps the local side in the database through CryptoProArchFactory. The
 * same form also assigns the document to a nomenclature section, changes its responsible user and
 * shows its tags. Every archive action starts from the row currently selected in
 * mediaListBindingSource and from ScanFlowId. Send and manual link store an archive id for the
 * flow and media pair; history, export, download and delete look it up by that pair through
 * GetCryptoProIdFromDb and treat Guid.Empty as "not linked". Remote calls happen only after
 * ReadyForAuth returns true. Failures are logged through _logger and shown in a message box.
 */
using RENBERIO.QuasaNex.CryptoProArchive;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using RENBERIO.QuasaNex.Domain.Items.CryptoProArchive;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Core;
using QuasaNex.Core.Arch;
using QuasaNex.Core.Crypto;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using QuasaNex.Forms.CryptoProArchive;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Interface;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;

namespace QuasaNex.DossierForms
{
    public partial class DossierDocForm : Form
    {
        #region Submit

        /// <summary>
        /// Sends the selected media to the archive with its matching enriched signatures as
        /// attachments, then saves the returned archive id locally. As an async void handler it has
        /// nothing to return an exception to, so the outer try/catch catches everything. The
        /// finally block restores the cursor on every exit, including the early returns after the
        /// await.
        /// </summary>
        private async void SendToCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // The cast does not check for null. With no row selected, mainMedia.Id in the loop
                // throws NullReferenceException, and the outer catch turns it into the generic
                // upload error.
                var mainMedia = (MediaRow)mediaListBindingSource.Current;

                //отделим основной файл от обогащенных подписей
                var attachmentsFiles = new Dictionary<string, byte[]>();
                // Separates the main file from its signatures. Every other row whose bytes
                // SignMatch accepts against the main file's bytes becomes an attachment. Only the
                // first row per FileName is kept, because Dictionary.Add would throw on a
                // duplicate key. Example: two matching rows both named "x.sig" produce one entry,
                // taken from the earlier row in list order.
                foreach (MediaRow file in (List<MediaRow>)mediaListBindingSource.DataSource)
                {
                    if (file.Id != mainMedia.Id)
                        if (CryptoHelper.SignMatch(mainMedia.Stream, file.Stream))
                            if (!attachmentsFiles.TryGetValue(file.FileName, out _))
                                attachmentsFiles.Add(file.FileName, file.Stream);
                }

                // ReadyForAuth is checked before anything is sent. When it returns false, the user
                // sees the connection-settings message and no remote call is made.
                var cp = new CryptoProArchApi();

                if (cp.ReadyForAuth())
                {
                    // SendDocToArch returns a pair of strings. Both empty means the user cancelled
                    // and the handler ends silently. A non-empty error is shown as is. Otherwise
                    // the id is treated as the new archive document id.
                    DocCriteria criteria = new DocCriteria()
                    {
                        DocId = DossierRow.Id,
                        DocName = textBoxName.Text,
                        FileName = mainMedia.FileName
                    };

                    (string cpArchDocId, string errorString) = await cp.SendDocToArch(criteria, mainMedia.Stream, attachmentsFiles);

                    //отмена операции со стороны пользователя
                    if (string.IsNullOrEmpty(cpArchDocId) && string.IsNullOrEmpty(errorString))
                        return;

                    //ошибка при передаче данных в КРА
                    if (!string.IsNullOrEmpty(errorString))
                    {
                        // No local link is written on a send error, so the database stays
                        // unchanged.
                        MessageBox.Show(errorString, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    //все хорошо, сохраняем Id в базу
                    try
                    {
                        // Guid.Parse throws FormatException if the returned id is not a GUID, and
                        // ScanFlowId.Value throws if ScanFlowId is null. Both cases land in the
                        // inner catch, after the document already exists in the archive.
                        var docFlowCpArchLink = new DocFlowCpArchLink
                        {
                            DocFlowId = ScanFlowId.Value,
                            CpArchDocId = Guid.Parse(cpArchDocId),
                            MediaId = mainMedia.Id
                        };

                        var cpaFactory = new CryptoProArchFactory();
                        cpaFactory.CreateCpaDocFlow(docFlowCpArchLink);

                        MessageBox.Show(
                            $@"Документ успешно загружен в КриптоПро Архив (Id = {cpArchDocId}).",
                            @"Баланс-2: Архив ЭДО",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception exception)
                    {
                        // The archive id goes into the message because the remote upload succeeded
                        // while the local link was not stored. The user then has the value needed
                        // to link by hand.
                        string msg = $"Ошибка при сохранении Id после загрузки документа в КриптоПро Архив ({cpArchDocId}).";
                        _logger.Error(exception, msg);
                        MessageBox.Show(msg, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    // Reached when ReadyForAuth is false; nothing is sent or saved.
                    MessageBox.Show(
                        @"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                        @"Ошибка",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception exception)
            {
                // Catches failures outside the inner save block, such as the attachment scan,
                // SignMatch or the remote call itself.
                string msg = "Ошибка при загрузке документа в КриптоПро Архив.";
                _logger.Error(exception, msg);
                MessageBox.Show(msg, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }



        #endregion

        #region Процедуры

        /// <summary>
        /// Links the selected media to an archive document id the user picks in
        /// CpArchiveDocLinkForm. With no selection it does nothing, and cancelling the dialog
        /// changes nothing. The wait cursor is set only after the dialog closes, so it never covers
        /// user input.
        /// </summary>
        private void LinkCpArchiveDocHandler(object sender, EventArgs e)
        {
            if (mediaListBindingSource != null)
                if (mediaListBindingSource.Current != null)
                {
                    var mainMedia = (MediaRow)mediaListBindingSource.Current;

                    var cpArchiveDocLinkForm = new CpArchiveDocLinkForm();
                    if (cpArchiveDocLinkForm.ShowDialog(this) == DialogResult.OK)
                    {
                        try
                        {
                            Cursor = Cursors.WaitCursor;

                            // Stores the pair of flow id and media id against the chosen archive
                            // id. This is the same pair GetCryptoProIdFromDb is queried with in
                            // the other handlers.
                            new CryptoProArchFactory()
                                .LinkCpArchiveDoc(ScanFlowId.Value, mainMedia.Id, cpArchiveDocLinkForm.CpArchDocId);

                            MessageBox.Show(@"Связывание выполнено успешно.", @"Связать документ в базе с документом в КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception exception)
                        {
                            _logger.Error(exception, "Ошибка при связывании документа в базе с документом в КриптоПро Архиве.");
                            // Unlike most handlers here, this one appends the exception text to
                            // the user message.
                            MessageBox.Show("Не удалось выполнить связывание.\n\n" + exception.Message, @"Ошибка");
                        }
                        finally
                        {
                            Cursor = Cursors.Default;
                        }
                    }
                }
        }

        /// <summary>
        /// Shows the archive's history for the selected media's linked document in DocHistoryForm.
        /// Missing selection or a missing link ends the handler without any message.
        /// </summary>
        private async void GetDocHistoryFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                if (mediaListBindingSource != null)
                    if (mediaListBindingSource.Current != null)
                    {
                        var mainMedia = (MediaRow)mediaListBindingSource.Current;

                        // Guid.Empty stands for "no stored link". In that case no remote call is
                        // made.
                        Guid cryptoProArchId = new CryptoProArchFactory().GetCryptoProIdFromDb(ScanFlowId.Value, mainMedia.Id);
                        if (cryptoProArchId != Guid.Empty)
                        {
                            //Получение идентификатора документа из Сервиса Крипто Про Архив.
                            var cp = new CryptoProArchApi();
                            if (cp.ReadyForAuth())
                            {
                                (List<DocHistoryItem> docHistoryItems, string errorString) = await cp.GetDocHistory(cryptoProArchId.ToString());

                                // An empty error string is the success signal; the returned list
                                // is then shown modally over this form.
                                if (string.IsNullOrEmpty(errorString))
                                {
                                    var docHistoryForm = new DocHistoryForm(docHistoryItems);
                                    docHistoryForm.ShowDialog(this);
                                }
                                else
                                {
                                    MessageBox.Show($@"Ошибка: {errorString}", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            else
                            {
                                // Reached when ReadyForAuth is false, before any history request.
                                MessageBox.Show(
                                    @"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                                    @"Ошибка",
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
            }
            catch (Exception exception)
            {
                string msg = "Ошибка при получении истории документа из КриптоПро Архив.";
                _logger.Error(exception, msg);
                MessageBox.Show(msg, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes to a folder on disk the signatures stored in the database for the linked archive
        /// document, together with the main file. The folder is named "&lt;archive id&gt;_signs"
        /// and sits inside a folder the user picks. The handler runs synchronously and never
        /// changes the cursor.
        /// </summary>
        private void ExportToDiskCpArchiveSignsHandler(object sender, EventArgs e)
        {
            try
            {
                if (mediaListBindingSource == null || mediaListBindingSource.Current == null)
                    return;

                var mainMedia = (MediaRow) mediaListBindingSource.Current;

                var cpaDbFactory = new CryptoProArchFactory();
                Guid cryptoProArchId = cpaDbFactory.GetCryptoProIdFromDb(ScanFlowId.Value, mainMedia.Id);
                if (cryptoProArchId == Guid.Empty)
                    return;

                //Подписи из базы
                List<(string Name, byte[] Stream)> signListFromDb = cpaDbFactory.FetchCpArchSigns(cryptoProArchId);
                // The main file is added to the same list, so the export folder holds the document
                // next to its signatures. It is added under DisplayFileName, so a name ending in
                // ".sig" would be treated as a PKCS#7 entry below.
                signListFromDb.Add(new ValueTuple<string, byte[]>(mainMedia.DisplayFileName, mainMedia.Stream));


                // The split uses EndsWith(".sig"), which is case-sensitive, so ".SIG" entries stay
                // with the non-PKCS#7 files under their own names. The matched entries are removed
                // and then re-added under new names.
                List<(string Name, byte[] Stream)> pkcs7Signs = signListFromDb.Where(w => w.Name.EndsWith(".sig")).ToList(); //все pkcs7
                signListFromDb.RemoveAll(w => w.Name.EndsWith(".sig")); //все, кроме pkcs7

                //переименовать pkcs7 так, чтобы была возможность удобно проверить в SafeEfs
                foreach ((string Name, byte[] Stream) pkcs7Sign in pkcs7Signs)
                {
                    // Each PKCS#7 entry is renamed after the main file plus a position suffix.
                    // Only position 0 has no number. Example: main "act.pdf" with three .sig
                    // entries gives act.pdf.cadesA.sig, act.pdf.cadesA1.sig and
                    // act.pdf.cadesA2.sig.
                    signListFromDb.Add(new ValueTuple<string, byte[]>(
                        $"{mainMedia.DisplayFileName}.cadesA{(pkcs7Signs.IndexOf(pkcs7Sign) > 0 ? pkcs7Signs.IndexOf(pkcs7Sign).ToString() : "")}.sig",
                        pkcs7Sign.Stream));
                }

                if (signListFromDb == null || !signListFromDb.Any())
                    return;

                //Путь для сохранения файлов
                var folderBrowserDialog = new FolderBrowserDialog
                {
                    SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                    Description = @"Выбрать папку для выгрузки файлов"
                };
                // Cancelling the folder dialog exits before anything is written and before the
                // folder setting is updated.
                if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The Guid's default string form is used in the folder name. Re-exporting into the
                // same parent folder reuses the existing folder.
                string fullFolderName = Path.Combine(folderBrowserDialog.SelectedPath, cryptoProArchId + "_signs");
                if (!Directory.Exists(fullFolderName))
                    Directory.CreateDirectory(fullFolderName);

                //Сохраняем файлы на диск.
                foreach ((string Name, byte[] Stream) sign in signListFromDb)
                {
                    // WriteAllBytes replaces any file with the same name, so a second export
                    // overwrites the first one's files.
                    File.WriteAllBytes(Path.Combine(fullFolderName, sign.Name), sign.Stream);
                }

                if (MessageBox.Show(
                        "Архив подписей сохранен на диск. \nОткрыть папку с сохраненными подписями?",
                        @"Сохранение подписей из КриптоПро Архив", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    // The /select argument makes Explorer open the parent folder with the export
                    // folder highlighted.
                    Process.Start("explorer.exe", "/select, \"" + fullFolderName + "\"");
                }

                // The chosen folder becomes the next default in LocalSettings only after all files
                // are written and the prompt is closed. An exception earlier keeps the previous
                // default.
                var saveFileDialog1 = new SaveFileDialog
                {
                    Filter = @"Архив zip (*.zip)|*.zip|Все файлы (*.*)|*.*",
                    Title = @"Сохранение архива с подписями из КриптоПро Архив",
                    FileName = cryptoProArchId + "_signs.zip"
                };

                //Папка для загрузки должна быть ранее выбранная
                LocalSettings.SetValue("DownloadFilesPath", folderBrowserDialog.SelectedPath);
            }
            catch (Exception exception)
            {
                // Covers database reads, directory creation and file writes alike.
                var msg = @"Ошибка при cохранении на диск подписей из КриптоПро Архив.";
                _logger.Error(exception, msg);
                MessageBox.Show(msg, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Fetches from the archive a zip of the linked document's signatures, unpacks it in memory
        /// and saves every entry to the database under the archive id. Missing selection, a missing
        /// link or an empty archive end the handler without a message.
        /// </summary>
        private async void DownloadToDbSignsFromCpArchiveHandler(object sender, EventArgs e)
        {

            try
            {
                Cursor = Cursors.WaitCursor;

                if (mediaListBindingSource != null)
                    if (mediaListBindingSource.Current != null)
                    {
                        var mainMedia = (MediaRow)mediaListBindingSource.Current;

                        var cpaDbFactory = new CryptoProArchFactory();
                        Guid cryptoProArchId = cpaDbFactory.GetCryptoProIdFromDb(ScanFlowId.Value, mainMedia.Id);
                        if (cryptoProArchId != Guid.Empty)
                        {
                            var cp = new CryptoProArchApi();
                            if (cp.ReadyForAuth())
                            {
                                (byte[] zipArch, string errorString) = await cp.GetDocSignaturesIfStatusCorrect(cryptoProArchId.ToString());


                                if (string.IsNullOrEmpty(errorString))
                                {
                                    // Entry names are taken from FullName, so paths inside the zip
                                    // are kept as part of each saved name.
                                    List<ZipStruct> attachments = ZipManager.ExtractArchiveInMemory(zipArch);
                                    // An archive with no entries saves nothing and shows no
                                    // message.
                                    if (attachments.Any())
                                    {
                                        var mediaList = new List<(string Name, byte[] Stream)>();

                                        foreach (ZipStruct attachment in attachments)
                                        {
                                            mediaList.Add((attachment.FullName, attachment.Bytes));
                                        }

                                        if (mediaList.Any())
                                        {
                                            var cpArchDbFactory = new CryptoProArchFactory();
                                            // Signatures are saved under the archive id, the same
                                            // key FetchCpArchSigns takes in the export handler.
                                            cpArchDbFactory.SaveDocSignatures(cryptoProArchId, mediaList);

                                            MessageBox.Show(
                                                @"Подписи документа из КриптоПро Архив успешно загружены.",
                                                @"Загрузка подписей из КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                    }
                                }
                                else
                                {
                                    // Shows the error text returned by
                                    // GetDocSignaturesIfStatusCorrect unchanged.
                                    MessageBox.Show(errorString, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            else
                            {
                                // Reached when ReadyForAuth is false, before any download.
                                MessageBox.Show(
                                    @"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                                    @"Ошибка",
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
            }
            catch (Exception exception)
            {
                string msg = "Ошибка при загрузке подписей документа из КриптоПро Архив.";
                _logger.Error(exception, msg);
                MessageBox.Show(msg, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Deletes the linked document in the archive and then its local record, after the user
        /// confirms.
        /// </summary>
        private async void DeleteSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                // Answering No returns before the cursor changes. The question covers both the
                // remote service and the local database, since both are touched.
                if (MessageBox.Show(
                        @"Вы действительно хотите удалить обогащенные подписи в сервисе ""КриптоПро Архив"" и базе данных программы ""Баланс-2: Архив ЭДО""?",
                        @"Удаление подписей в КриптоПро Архив", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                Cursor = Cursors.WaitCursor;

                // This return happens after the wait cursor is set; the finally block still
                // restores it.
                if (mediaListBindingSource == null || mediaListBindingSource.Current == null) return;

                //выбранная строка в sign
                var mainMedia = (MediaRow)mediaListBindingSource.Current;

                var cpaDbFactory = new CryptoProArchFactory();

                Guid cryptoProArchId = cpaDbFactory.GetCryptoProIdFromDb(ScanFlowId.Value, mainMedia.Id);
                // Without a stored link there is nothing to delete remotely, so the handler ends
                // silently.
                if (cryptoProArchId == Guid.Empty) return;

                var cp = new CryptoProArchApi();
                if (cp.ReadyForAuth())
                {
                    (bool result, string errorString) = await cp.DeleteDocument(cryptoProArchId.ToString());

                    // The local record is removed only after the remote delete reports success. A
                    // remote failure therefore keeps the link, and the action can be repeated.
                    if (result)
                    {
                        var cpArchDbFactory = new CryptoProArchFactory();
                        cpArchDbFactory.DeleteCpArchiveDoc(cryptoProArchId);

                        MessageBox.Show(
                            @"Подписи файла успешно удалены из КриптоПро Архив.",
                            @"Удаление подписей из КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // A false result with no error text is treated like a cancel: no message
                        // is shown.
                        if (string.IsNullOrEmpty(errorString)) return;
                        MessageBox.Show($@"Ошибка: {errorString}", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show(
                        @"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                        @"Ошибка",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }


            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Ошибка при удалении подписей документа из КриптоПро Архив.");
                MessageBox.Show(@"Ошибка при удалении подписей документа из КриптоПро Архив.", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }





        #region Номенклатура

        /// <summary>
        /// Puts the document into one nomenclature section chosen by the user. Adding is refused if
        /// the flow id already appears in any section.
        /// </summary>
        private void buttonNomencAdd_Click(object sender, EventArgs e)
        {
            if (!ScanFlowId.HasValue) return;

            var nFactory = new NomenclatureStoryFactory();

            // Loads every document id for a default NomenclatureCriteria and searches them in
            // memory for this flow.
            bool docIsInNomenclature = nFactory.FetchNomencDocIds(new NomenclatureCriteria())
                .Any(a => a == ScanFlowId.Value);

            if (docIsInNomenclature)
            {
                MessageBox.Show(@"Данный документ уже содержится в одном из разделов номенклатуры.", @"Проверка", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The chooser receives the flow id, and on OK its ReturnValue is used as the section
            // id.
            var form = new NomenclatureFindForm(ScanFlowId.Value);
            if (form.ShowDialog() == DialogResult.OK)
            {
                int nomencId = form.ReturnValue;

                // InDate is local time. The remark and UserId both come from the current user in
                // SecContext.
                var addRow = new NomenclatureStoryRow
                {
                    DocFlowId = ScanFlowId.Value,
                    NomenclatureId = nomencId,
                    InDate = DateTime.Now,
                    Remark = "Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                    UserId = SecContext.Obj.CurrentUser.UserId
                };

                // The label is refreshed only when SetNomenclature returns a positive number.
                if (nFactory.SetNomenclature(addRow, false) > 0)
                    DetectNomenclature();
            }
        }

        /// <summary>
        /// Shows every nomenclature entry of the flow in textBoxNomencIdx. Each entry is written as
        /// "Year; IndexNmc Name;", entries are joined back to back and trailing semicolons are
        /// trimmed. Example: entries (1, "05", "Acts") and (2, "07", "Orders") give "1; 05 Acts;2;
        /// 07 Orders". An empty list gives an empty string.
        /// </summary>
        private void DetectNomenclature()
        {
            if (!ScanFlowId.HasValue) return;
            var l = new NomenclatureFactory().GetNomenclatureList(ScanFlowId.Value);
            textBoxNomencIdx.Text = textBoxNomencIdx != null
                                ? l.Aggregate(string.Empty,
                                    (o, a) => o = o + string.Format("{0}; {1} {2};", a.Year, a.IndexNmc, a.Name))
                                    .TrimEnd(';')
                                : string.Empty;
        }

        /// <summary>
        /// The confirmation defaults to No. The label is refreshed only when RemoveNomeclatureDoc
        /// returns true.
        /// </summary>
        private void buttonNomencRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(@"Исключить документ из номенклатуры дел?", "Исключение документа",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                == DialogResult.Yes)
                if (new NomenclatureStoryFactory().RemoveNomeclatureDoc(ScanFlowId.Value))
                    DetectNomenclature();
        }

        #endregion

        #region ChangeUsers

        /// <summary>
        /// Loads all users sorted by DisplayAttribute and fills the combo box in that same order. A
        /// combo index therefore equals a UserInfoList index, and buttonUserChange_Click relies on
        /// this.
        /// </summary>
        private void DetectUsers()
        {
            UserInfoList = new UserFactory()
                .GetUserInfoList()
                .OrderBy(o => o.DisplayAttribute)
                .ToList();

            comboBoxUserChange.Items.Clear();
            foreach (UserInfo item in UserInfoList)
            {
                comboBoxUserChange.Items.Add(item.DisplayAttribute);
            }

            if (DossierRow.UserId.HasValue)
            {
                UserInfo u = UserInfoList.FirstOrDefault(f => f.UserId == DossierRow.UserId);
                // If the owner is not in the list, FirstOrDefault gives null and IndexOf(null)
                // gives -1, which leaves the combo box with no selection.
                comboBoxUserChange.SelectedIndex = UserInfoList.IndexOf(u);
            }

            if (DossierRow.LoadUserId.HasValue)
            {
                UserInfo u = UserInfoList.FirstOrDefault(f => f.UserId == DossierRow.LoadUserId);
                // If the loading user is not found, the text box gets null and shows empty.
                textBoxLoadUser.Text = u?.DisplayAttribute;
            }
        }

        /// <summary>
        /// Saves the user selected in the combo box as the document's user. With no selection, null
        /// is passed to ChangeUserId.
        /// </summary>
        private void buttonUserChange_Click(object sender, EventArgs e)
        {
            if (!ScanFlowId.HasValue) return;

            int? userId = null;
            // The index maps straight into UserInfoList thanks to the matching order built in
            // DetectUsers. ElementAtOrDefault yields null past the end instead of throwing.
            if (comboBoxUserChange.SelectedIndex >= 0)
                userId = UserInfoList.ElementAtOrDefault(comboBoxUserChange.SelectedIndex)?.UserId;
            
            DocFlowFactory.ChangeUserId(ScanFlowId.Value, userId);
        }

        #endregion

        private void buttonExpand_Click(object sender, EventArgs e)
        {
            // Toggles between the base height and the base height plus 120. Example: with
            // TopPanelHeigt 200, a height of 200 becomes 320, and any other height returns to 200.
            panelDossier.Height = TopPanelHeigt == panelDossier.Height ? TopPanelHeigt + 120 : TopPanelHeigt;
        }

        #region bindingSourceTag

        
        /// <summary>
        /// Builds a new one-item menu on every request and shows it at the mouse position converted
        /// to grid coordinates. It is not assigned to e.ContextMenuStrip.
        /// </summary>
        private void dataGridViewTag_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            var strip = new ContextMenuStrip {Items = {{ "Теги – дополнительные атрибуты документа", null, TagFormHandler }}};
            strip.Show(dataGridViewTag, dataGridViewTag.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Opens the tag editor for the document through the service resolved from
        /// ServiceLocator.Container, then reloads the grid so edits show. The error message
        /// includes the exception text and uses a warning icon.
        /// </summary>
        private void TagFormHandler(object sender, EventArgs e)
        {
            try
            {
                ServiceLocator.Container.Resolve<ITagDocumentService>().ShowTagsForm(DossierRow.Id);
                GetTagData();
            }
            catch (Exception exception)
            {
                string msg = "Ошибка при получении списка тегов";
                _logger.Error(exception, msg);
                MessageBox.Show(msg + ":\n\n" + exception.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void GetTagData()
        {
            // The empty string is passed through to GetAllTagRelDoc unchanged. Rows are sorted by
            // tag name into a list, which the binding can read again (a sorted query can't be reset).
            bindingSourceTag.DataSource =  new TagFactory().GetAllTagRelDoc(DossierRow.Id, "").OrderBy(o=>o.TagName).ToList();
        }

       
        /// <summary>
        /// Formats only column 1, as text chosen by the tag's type. Rows that are not a
        /// TagRelDocumentEdit keep the grid's default formatting. FormattingApplied is set for
        /// every typed row, and for an unlisted TagType e.Value stays unchanged.
        /// </summary>
        private void dataGridViewTag_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 1)
                return;

            // Получаем объект из привязанного BindingSource
            var tag = bindingSourceTag[e.RowIndex] as TagRelDocumentEdit;
            if (tag != null)
            {
                switch (tag.TypeOfTag)
                {
                    case TagType.None:
                        e.Value = "";
                        break;
                    case TagType.String:
                        e.Value = tag.TagValue ?? "";
                        break;
                    case TagType.Decimal:
                        // A missing decimal shows as empty. A whole value drops its stored scale,
                        // so 12.000 shows "12". Other values use decimal's default ToString, so
                        // 12.50 stays "12.50" in the current culture.
                        if (!tag.TagDecimalValue.HasValue) {
                            e.Value = "";
                        } else {
                            decimal val = tag.TagDecimalValue.Value;
                            e.Value = (val % 1 == 0)
                                ? val.ToString("F0") // нет дробной части
                                : val.ToString();
                        }
                        break;
                    // The pattern is fixed, so the date order does not follow the user's culture;
                    // a null timestamp shows as empty.
                    case TagType.Timestamp:
                        // Отображаем только дату, но в базе хранится дата+время
                        e.Value = tag.TagTimestampValue?.ToString("dd.MM.yyyy") ?? "";
                        break;
                }

                // Сообщаем, что форматирование выполнено
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Applies the same column 1 rules as dataGridViewTag_CellFormatting: empty for None or
        /// missing values, plain text for strings, whole decimals without fraction, and timestamps
        /// as date only.
        /// </summary>
        private void dataGridViewTag_CellFormatting_1(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 1)
                return;

            // Получаем объект из привязанного BindingSource
            var tag = bindingSourceTag[e.RowIndex] as TagRelDocumentEdit;
            if (tag != null)
            {
                switch (tag.TypeOfTag)
                {
                    case TagType.None:
                        e.Value = "";
                        break;
                    case TagType.String:
                        e.Value = tag.TagValue ?? "";
                        break;
                    // Example: 3.0 shows as "3", while 3.25 shows as "3.25".
                    case TagType.Decimal:
                        if (!tag.TagDecimalValue.HasValue)
                        {
                            e.Value = "";
                        }
                        else
                        {
                            decimal val = tag.TagDecimalValue.Value;
                            e.Value = (val % 1 == 0)
                                ? val.ToString("F0") // нет дробной части
                                : val.ToString();
                        }
                        break;
                    case TagType.Timestamp:
                        // Отображаем только дату, но в базе хранится дата+время
                        e.Value = tag.TagTimestampValue?.ToString("dd.MM.yyyy") ?? "";
                        break;
                }

                // Сообщаем, что форматирование выполнено
                e.FormattingApplied = true;
            }
        }


        private void dateTimePickerLimitDate_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The Delete key only blanks the display by switching to a one-space custom format. The
        /// picker's Value is not cleared.
        /// </summary>
        private void dateTimePickerLimitDate_KeyDown(object sender, KeyEventArgs e)
        {
            var picker = sender as DateTimePicker;
            if (picker == null) return;
            if (e.KeyCode == Keys.Delete)
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = " ";
            }
        }
        #endregion
    }

        #endregion
}
