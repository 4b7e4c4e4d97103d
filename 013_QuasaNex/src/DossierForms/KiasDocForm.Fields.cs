/*
 * Event handlers and helpers for the KIAS document form. They check detached signatures against
 * files in the media list, collect certificate serials, pick the sender and counterparty from the
 * organization directory, and draw file icons in the grid. They also write storage and
 * signature-expiry metadata, add the document to a nomenclature, open tags, and work with
 * CryptoPro Archive (send, link, history and signature export). Most handlers start from the row
 * currently selected in mediaListBindingSource and from KiasRow or KiasFlowId. The form fields
 * _orgId, _counterId and NomenclatureRow carry choices from dialogs back to the form.
 * Nomenc_FormClosing must run before the nomenclature dialog's ShowDialog returns, because that
 * handler is what fills NomenclatureRow.
 */
using System.Windows.Forms;
using QuasaNex.Domain.Items.KIAS;
using QuasaNex.Domain.Items.Media;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Forms.CryptoProArchive;
using QuasaNex.Forms.Crypto;
using QuasaNex.Forms.Other;
using QuasaNex.Interface;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.NsiForms;

namespace QuasaNex.DossierForms
{
    /// <summary>
    /// Форма документа КИАС
    /// </summary>
    public partial class KiasDocForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Метод проверки подписи файла
        /// </summary>
        private void VerifSign(bool checkCryptoProArch = false)
        {
            // The selected row is taken as the signature file. If nothing is selected, or the data
            // source is not a MediaList, the method returns without any message.
            var sig = mediaListBindingSource.Current as MediaRow;
            if (sig == null) return;
            var fileList = mediaListBindingSource.DataSource as MediaList;
            if (fileList == null) return;
            MediaRow file = null;
            // The signed file is found by matching content against the signature, not by file
            // name. If nothing matches, the user is warned and verification stops.
            file = GetFileMatchedForSign(sig, fileList);
            if (file == null)
            {
                System.Windows.Forms.MessageBox.Show("Не удалось найти подписанный файл для файла подписи:\n\n" + sig.DisplayFileName,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // When the signature row has no stream, nothing is checked and no message is shown.
            if (sig.Stream != null)
            {
                var _siganture = sig.Stream;
                // The stored signature may be Base64 text. If conversion gives bytes, those
                // replace the raw stream; a null result leaves the raw bytes in use.
                var siganture = SignFilesHelper.ConvertBase64ToBytes(_siganture);
                if (siganture != null) _siganture = siganture;

                var cpaDocQuery = new CryptoProArchFactory();
                // The archive id is looked up for the signed file (file.Id), not for the signature
                // row, within the current KIAS flow.
                var cpaDocId = cpaDocQuery.GetCryptoProIdFromDb(KiasFlowId, file.Id);
                // Archive signatures are used only when the caller asks for them and the archive
                // holds media for that id. Otherwise the local signature is checked in the else
                // branch.
                if (checkCryptoProArch && cpaDocQuery.IsExistCpArchMedia(cpaDocId))
                {
                    List<(string signName, byte[] sign)> signsCpArchive = cpaDocQuery.FetchCpArchSigns(cpaDocId);

                    // Keeps only the archive signatures whose content matches the signed file.
                    var matchCerts = signsCpArchive
                        .Where(f => CryptoHelper.SignMatch(file?.Stream,
                            f.sign)).ToList();
                    // With exactly one match, that signature is checked and the method returns. If
                    // its bytes are null, it returns without checking anything.
                    if (matchCerts.Count == 1)
                    {
                        var matchCert = matchCerts[0];
                        if (matchCert.sign != null)
                            VerifSignForm.VerifyDetachedSign(matchCert.signName, matchCert.sign, file?.DisplayFileName, file?.Stream);
                        return;
                    }
                    else
                    {
                        // With zero or several matches, the first archive signature whose
                        // certificates match those in the local signature file is chosen. If none
                        // does, the default tuple has a null sign, so nothing is shown and the
                        // local signature is not checked either.
                        var matchCert = matchCerts.FirstOrDefault(s =>
                            CryptoHelper.IsMatchCerts(sig.Stream,
                                s.sign));
                        if (matchCert.sign != null)
                        {
                            VerifSignForm.VerifyDetachedSign(matchCert.signName, matchCert.sign, file?.DisplayFileName, file?.Stream);
                            return;
                        }
                    }
                }
                else
                {
                    // Checks the decoded (or raw) local signature bytes against the signed file's
                    // content.
                    VerifSignForm.VerifyDetachedSign(sig.DisplayFileName, _siganture, file?.DisplayFileName, file?.Stream);
                }
            }
        }

        /// <summary>
        /// Метод получения файла, которому соотвествует нужная подпись
        /// </summary>
        private static MediaRow GetFileMatchedForSign(MediaRow sig, MediaList list)
        {
            MediaRow result = null;
            // Signature files themselves are skipped, judged by ContentType with its leading dot
            // removed, so a signature is never paired with another signature.
            foreach (var fl in list.Where(w => !Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
            {
                // The first file that matches wins and later matches are ignored. The result is
                // null for an empty list or when nothing matches.
                if (!SignFilesHelper.SignMatch(fl.Stream, sig.Stream)) continue;
                result = fl;
                break;
            }
            return result;
        }

        /// <summary>
        /// Метод получения серийных номеров сертификатов
        /// </summary>
        private string[] GetCertSerials(byte[] file)
        {
            // Serials are gathered from every signature file in mediaList, not only from the
            // signatures that belong to the given file.
            var certSerials = new List<string>();

            var sigs = mediaList.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.')));

            foreach (var media in sigs)
            {
                try
                {
                    // The file is wrapped as detached content (the true argument). A null file is
                    // replaced by a one-byte array so the ContentInfo constructor still gets
                    // content.
                    var cms = new GostCryptography.Pkcs.GostSignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(file ?? new byte[1]), true);
                    // Any signature file that fails to decode is skipped by the empty catch, so
                    // the result can be empty. Serials that appear in several files are all kept.
                    cms.Decode(media.Stream);

                    foreach (var cert in cms.Certificates)
                    {
                        certSerials.Add(cert.SerialNumber);
                    }
                }
                catch { }
            }

            return certSerials.ToArray();
        }

        /// <summary>
        /// Обработчик закрытия формы
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, where DialogResult is set from SavedDoc.
            this.Close();
        }

        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            // Opens the organization directory in selection mode. If an organization is already
            // chosen, the dialog is positioned on it first.
            var f2 = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации  из справочника",false);
            if (_orgId.HasValue)
                f2.Seek(_orgId.Value, OrgFormOpenMode.None);
            // The text and id change only on OK; cancelling keeps the earlier choice.
            if (f2.ShowDialog() == DialogResult.OK)
            {
                tbSender.Text = f2.SelectedOrgNameInn;
                _orgId = f2.SelectedOrgId;
            }
        }

        private void btnSelectCounter_Click(object sender, EventArgs e)
        {
            var f2 = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника", false);
            if (_counterId.HasValue)
                f2.Seek(_counterId.Value, OrgFormOpenMode.None);
            if (f2.ShowDialog() == DialogResult.OK)
            {
                tbCounter.Text = f2.SelectedOrgNameInn;
                _counterId = f2.SelectedOrgId;
            }
        }

        private void tbSender_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete sets the id to 0 rather than null, so _orgId.HasValue stays true and the
                // next selection dialog seeks id 0.
                _orgId = 0;
                tbSender.Text = string.Empty;
            }

        }

        private void tbCounter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Same as for the sender: the id becomes 0, not null, and the text box is emptied.
                _counterId = 0;
                tbCounter.Text = string.Empty;
            }
        }

        private void DossierNewEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close and overrides any DialogResult set before. Callers get OK only
            // when the document was saved, and Cancel otherwise.
            if (SavedDoc)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void panelDossier_Paint(object sender, PaintEventArgs e)
        {

        }

        private void comboBoxDoc_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key press is marked handled, so nothing can be typed into the combo box; a
            // value can only be picked from the list.
            e.Handled = true;
        }

        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var view = sender as DataGridView;
            if (view == null)
                return;
            if (view.DataSource != null)
            {
                // The grid row index is used to index mediaListBindingSource, which assumes the
                // grid shows that source in the same order. Only column 0 gets an icon.
                var file = ((MediaRow)mediaListBindingSource[e.RowIndex]);
                if (e.ColumnIndex == 0)
                {
                    // Order of checks: the main document file first, then a signature extension
                    // (leading dot removed, lower-cased), and otherwise a generic icon with the
                    // file type as its tooltip.
                    if (file.DocRoot)
                    {
                        e.Value = Properties.Resources.Home_main16x16;
                        view.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Основной файл документа";
                    }
                    else
                    {
                        if (Constants.DigSignatureExtention.Contains(file.ContentType.TrimStart('.').ToLower()))
                        {
                            e.Value = Properties.Resources.Signature_solid16x16;
                            view.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Файл отсоединенной электронной подписи";
                        }
                        else
                        {
                            e.Value = Properties.Resources.Clear_icon16x16;
                            view.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = file.FileType;
                        }


                    }

                }




            }

        }

        private void dataGridViewFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Pressing Delete in the file grid calls RemoveFiles.
                RemoveFiles();
            }
        }

        private void comboBoxDepart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Clears the department in the row and calls EndEdit so the binding commits the
                // change, then clears the combo selection to match.
                KiasRow.DepartmentId = null;
                dossierRowBindingSource.EndEdit();
                comboBoxDepart.SelectedIndex = -1;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Создание метаданных
        /// </summary>
        private void ToolStripMenuItemCreateMetadata_Click(object sender, EventArgs e)
        {
            CreateMetadata();
        }

        /// <summary>
        /// Создание метаданных
        /// </summary>
        private void CreateMetadata()
        {
            // Builds two kinds of metadata rows: the storage end date of the document and the
            // certificate end date of each signature on the main file.
            var metadataFactory = new DocFlowMetadataFactory();
            var listMeta = new List<DocFlowMetadataRow>();
            // The storage period in months comes from the general document type. It is 0 when the
            // type is not found or has no period, and then no storage row is added.
            var storagePeriod = GeneralDocTypes.FirstOrDefault(f => f.Id == KiasRow.DocTypeGenId)?.StoragePeriod ?? 0;
            if (storagePeriod > 0)
            {
                // The start date is DocDate, or LoadDate when DocDate is null. For example, a
                // 36-month period gives that date plus 36 months, written in the current culture's
                // short date format ("d").
                var docStorageDate = (KiasRow.DocDate ?? KiasRow.LoadDate).AddMonths(storagePeriod);

                listMeta.Add(new DocFlowMetadataRow()
                {
                    FlowDocId = KiasRow.FlowId,
                    Alias = "DocStorageDate",
                    Value = docStorageDate.ToString("d")
                });
            }
            var signValidMedia = mediaList
                .Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.')));
            foreach (var sig in signValidMedia)
            {
                // The main (DocRoot) file is looked up again on each pass. If there is none, every
                // signature is skipped.
                var doc = mediaList.FirstOrDefault(f => f.DocRoot)?.Stream;
                if (doc == null) continue;
                if (!CryptoHelper.SignMatch(doc, sig.Stream)) continue;
                // Only the last signature info in the CMS is used. Its certificate end date is
                // stored with AdditionalAlias set to the signature's media id, so several
                // signatures each keep their own row.
                var signInfo = CryptoHelper.GetSignatureInfo(CryptoHelper.GetCms(sig.Stream)).LastOrDefault();
                if (signInfo != null)
                {
                    listMeta.Add(new DocFlowMetadataRow()
                    {
                        FlowDocId = KiasRow.FlowId,
                        Alias = "SignValidDate",
                        AdditionalAlias = sig.Id.ToString(),
                        Value = signInfo.CertEndDate.ToString("d")
                    });
                }

            }

            // Old rows for both aliases are removed before writing, so running this again replaces
            // values instead of adding to them. Removal happens even when listMeta is empty, which
            // clears the old values.
            metadataFactory.RemoveDocMetadata(KiasRow.FlowId, "DocStorageDate");
            metadataFactory.RemoveDocMetadata(KiasRow.FlowId, "SignValidDate");

            metadataFactory.SetDocValues(listMeta);
        }

        /// <summary>
        /// Просмотр метаданных
        /// </summary>
        private void ToolStripMenuItemViewMetadata_Click(object sender, EventArgs e)
        {
            var metadataForm = new DocMetadataForm(KiasRow.FlowId);
            metadataForm.ShowDialog();
        }

        /// <summary>
        /// Запуск формы добавления номенклатуры
        /// </summary>
        private void ToolStripMenuItemAddNomenc_Click(object sender, EventArgs e)
        {
            // Nomenc_FormClosing copies the dialog's selected row into NomenclatureRow while the
            // dialog closes, before ShowDialog returns.
            var form = new NomenclatureListForm(NomencViewMode.Selection);
            form.FormClosing += Nomenc_FormClosing;
            form.ShowDialog();
            // A history record is written only when NomenclatureRow is non-null after the dialog.
            // The remark and user id come from the current security context.
            if (NomenclatureRow != null)
            {
                var record = new NomenclatureStoryRow()
                {
                    DocFlowId = KiasRow.FlowId,
                    NomenclatureId = NomenclatureRow.Id,
                    InDate = DateTime.Now,
                    Remark = "Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                    UserId = SecContext.Obj.CurrentUser.UserId
                };
                var queryStoryNomenclatura = new RalleRo.Data.Factories.FactNomenclature.NomenclatureStoryFactory();
                queryStoryNomenclatura.SetNomenclature(record, false);
            }
        }

        private void Nomenc_FormClosing(object sender, FormClosingEventArgs e)
        {
            var form = sender as NomenclatureListForm;
            // The sender is the NomenclatureListForm this handler was subscribed to above.
            NomenclatureRow = form.SelectedRow;
        }
        private void tsbTags_Click(object sender, EventArgs e)
        {

            try
            {
                // The tag service is resolved from the Autofac container. A failure to resolve it,
                // or an error in the tags form, is logged and shown to the user.
                var tagService = Autofac.ResolutionExtensions.Resolve<ITagDocumentService>(ServiceLocator.Container);
                tagService.ShowTagsForm(KiasRow.FlowId);
            }
            catch (Exception ex)
            {
                var errorString = "Ошибка при получении списка тегов";
                _logger.Error(ex, errorString);
                System.Windows.Forms.MessageBox.Show($"{errorString}:\n\n{ex.Message}", "Ошибка", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        private async void SendToCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The selected row is treated as the main document. Every other row whose content
                // matches it counts as one of its signatures.
                var mainMedia = ((MediaRow)mediaListBindingSource.Current);

                var docFiles = new Dictionary<string, byte[]>();

                foreach (MediaRow media in (MediaList)mediaListBindingSource.DataSource)
                {
                    if (media.Id == mainMedia.Id) continue;
                    if (!CryptoHelper.SignMatch(mainMedia.Stream, media.Stream)) continue;
                    // Signatures are keyed by file name: the first row with a given name is kept
                    // and later rows with the same name are dropped.
                    if (!docFiles.TryGetValue(media.FileName, out var siganture)) docFiles.Add(media.FileName, media.Stream);
                }

                var cryptoProApi = new RENBERIO.QuasaNex.CryptoProArchive.Service.CryptoProArchApi();

                // If the connection settings for the service are not ready, a message about the
                // address or certificate is shown and nothing is sent.
                if (cryptoProApi.ReadyForAuth())
                {
                    var docCriteria = new RENBERIO.QuasaNex.CryptoProArchive.Service.DocCriteria
                    {
                        DocId = KiasRow.FlowId,
                        DocName = tbName.Text,
                        FileName = mainMedia.FileName
                    };

                    // When both the returned id and the error are empty there is nothing to
                    // report, so the method returns silently.
                    var (docId, sendingError) = await cryptoProApi.SendDocToArch(docCriteria, mainMedia.Stream, docFiles);

                    if (string.IsNullOrEmpty(docId) && string.IsNullOrEmpty(sendingError)) return;

                    if (!string.IsNullOrEmpty(sendingError))
                        MessageBox.Show(sendingError, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        try
                        {
                            // On success, the archive id is linked to the flow and the main file.
                            // The id must parse as a Guid; a parse failure goes to the inner catch
                            // and is reported as a save error.
                            var cryptoProFile = new DocFlowCpArchLink()
                            {
                                DocFlowId = KiasFlowId,
                                CpArchDocId = Guid.Parse(docId),
                                MediaId = mainMedia.Id
                            };
                            var cpArchFact = new RalleRo.Data.Factories.CryptoProArchive
                                .CryptoProArchFactory();

                            cpArchFact.CreateCpaDocFlow(cryptoProFile);

                            System.Windows.Forms.MessageBox.Show(
                                $"Документ успешно загружен в КриптоПро Архив (Id = {docId}).",
                                "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        catch (Exception ex)
                        {
                            var errorString =
                                $"Ошибка при сохранении Id после загрузки документа в КриптоПро Архив ({docId}).";

                            _logger.Error(ex, errorString);

                            System.Windows.Forms.MessageBox.Show(errorString, "Ошибка", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                    System.Windows.Forms.MessageBox.Show(
                        "Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                        "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                var errorString = "Ошибка при загрузке документа в КриптоПро Архив.";

                _logger.Error(ex, errorString);

                System.Windows.Forms.MessageBox.Show(errorString, "Ошибка", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every path, including the early returns, so the cursor is always
                // restored.
                this.Cursor = Cursors.Default;
            }
        }

        private void LinkCpArchiveDocHandler(object sender, EventArgs e)
        {
            // Works only when a file row is selected; the link is made for that file.
            if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
            {
                var media = (MediaRow)mediaListBindingSource.Current;

                var form = new CpArchiveDocLinkForm();

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;

                        // Links the flow and the selected file to the archive document id entered
                        // in the dialog.
                        new CryptoProArchFactory().LinkCpArchiveDoc(KiasFlowId, media.Id, form.CpArchDocId);
                        MessageBox.Show("Связывание выполнено успешно.", "Связать документ в базе с документом в КриптоПро Архив",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Ошибка при связывании документа в базе с документом в КриптоПро Архиве.");
                        MessageBox.Show($"Не удалось выполнить связывание.\n\n{ex.Message}", "Ошибка");
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        private async void GetDocHistoryFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var media = (MediaRow)mediaListBindingSource.Current;

                    // A Guid.Empty id means the file is not linked to the archive, and nothing is
                    // shown.
                    var cpAppId = new
                        CryptoProArchFactory().GetCryptoProIdFromDb(KiasFlowId, media.Id);

                    if (cpAppId != Guid.Empty)
                    {
                        var cryptoProApi = new RENBERIO.QuasaNex.CryptoProArchive.Service.CryptoProArchApi();

                        if (cryptoProApi.ReadyForAuth())
                        {
                            // An empty error text means the fetch worked, and the history is shown
                            // in a modal form; otherwise the error text is shown.
                            var (fetchedHistory, fetchHistoryError) = await cryptoProApi.GetDocHistory(cpAppId.ToString());

                            if (string.IsNullOrEmpty(fetchHistoryError))
                            {
                                var historyForm =
                                    new RENBERIO.QuasaNex.CryptoProArchive.DocHistoryForm(fetchedHistory);

                                historyForm.ShowDialog(this);
                            }
                            else
                                MessageBox.Show($"Ошибка: {fetchHistoryError}", "Ошибка", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                        }
                        else
                            MessageBox.Show(
                                "Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                                "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // The finally block still runs after this return and restores the cursor.
                return;
            }
            catch (Exception ex)
            {
                var errorString = "Ошибка при получении истории документа из КриптоПро Архив.";

                _logger.Error(ex, errorString);

                System.Windows.Forms.MessageBox.Show(errorString, "Ошибка", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void ExportToDiskCpArchiveSignsHandler(object sender, EventArgs e)
        {
            try
            {
                // Returns quietly when no file is selected, and again below when the file has no
                // archive link.
                if (mediaListBindingSource == null || mediaListBindingSource.Current == null) return;

                var media = (MediaRow)mediaListBindingSource.Current;

                var queryCpArch = new CryptoProArchFactory();
                var cpArchId = queryCpArch.GetCryptoProIdFromDb(KiasFlowId, media.Id);
                if (cpArchId == Guid.Empty) return;
                List<(string signName, byte[] sign)> signsCpArchive = queryCpArch.FetchCpArchSigns(cpArchId);

                // The selected file itself is added to the list, so it is exported together with
                // the archive signatures.
                signsCpArchive.Add((media.DisplayFileName, media.Stream));
                // Entries named ".sig" are taken out and added back under names built from the
                // file's display name. The first becomes "name.cadesA.sig" and later ones add
                // their index, so the third becomes "name.cadesA2.sig".
                var arrangedSigns = signsCpArchive.Where(w => w.signName.EndsWith(".sig")).ToList();
                signsCpArchive.RemoveAll(w => w.signName.EndsWith(".sig"));

                foreach (var sign in arrangedSigns)
                {
                    signsCpArchive.Add((media.DisplayFileName + ".cadesA" + (arrangedSigns.IndexOf(sign) > 0 ? arrangedSigns.IndexOf(sign).ToString() : "") + ".sig", sign.sign));
                }

                if (signsCpArchive == null || !signsCpArchive.Any()) return;

                var folderDlg = new FolderBrowserDialog()
                {
                    SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                    Description = "Выбрать папку для выгрузки файлов"
                };

                if (folderDlg.ShowDialog() != DialogResult.OK) return;

                // Files go to a subfolder named after the archive id inside the chosen folder.
                // WriteAllBytes overwrites any existing file with the same name.
                var filesFullPath = Path.Combine(folderDlg.SelectedPath, $"{cpArchId}_signs");

                if (!Directory.Exists(filesFullPath)) Directory.CreateDirectory(filesFullPath);

                foreach ((string signName, byte[] sign) in signsCpArchive)
                {
                    File.WriteAllBytes(Path.Combine(filesFullPath, signName), sign);
                }

                if (System.Windows.Forms.MessageBox.Show(
                        "Архив подписей сохранен на диск. \nОткрыть папку с сохраненными подписями?",
                        "Сохранение подписей из КриптоПро Архив", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Opens Explorer with the signatures folder selected.
                    System.Diagnostics.Process.Start("explorer.exe", $"/select, \"{filesFullPath}\"");
                }

                // The chosen folder is saved for next time only after all files are written
                // without error.
                LocalSettings.SetValue("DownloadFilesPath", folderDlg.SelectedPath);
            }
            catch (Exception ex)
            {
                var errorString = "Ошибка при cохранении на диск подписей из КриптоПро Архив.";

                _logger.Error(ex, errorString);

                System.Windows.Forms.MessageBox.Show(errorString, "Ошибка", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }
    }
}
