/*
 * Handles the signature-related actions on a dossier's attached files, together with the form's
 * other event handlers. It builds printable PDF copies through Diadoc, signs the selected file
 * with a locally chosen certificate, verifies detached signatures (optionally against CryptoPro
 * archive records) and writes storage and certificate-expiry dates as metadata. Files are taken
 * from the current row of mediaListBindingSource or from the mediaList field, with their bytes in
 * Stream. A document and its signature are paired by content through SignFilesHelper.SignMatch or
 * CryptoHelper.SignMatch. New files go into the dossier through LoadScans, and UpdateDossierGrid
 * then refreshes the list. The other handlers share form state: DossierRow, _orgId, _counterId and
 * NomenclatureRow.
 */
using Autofac;
using Diadoc.Api.Proto;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using GostCryptography.Pkcs;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.PdfStamper;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.Crypto;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Interface;
using QuasaNex.Load;
using QuasaNex.NsiForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Windows.Forms;

namespace QuasaNex.DossierForms
{
    public partial class DossierDocForm : Form
    {
        // Печатная копия электронного документа xml 
        private void MenuXmlPrintCopy_Click(object sender, EventArgs e)
        {
            // The selected grid row is the electronic document to render; its bytes are in Stream.
            MediaRow media = mediaListBindingSource.Current as MediaRow;
            MediaList medias = mediaListBindingSource.DataSource as MediaList;
            char[] spliter = { '/', '\\' };
            // Keeps only the last path segment, splitting on both slash kinds, so
            // "in/docs\act.xml" gives "act.xml".
            var fileName = media.FileName.Split(spliter).LastOrDefault();
            // The previous cursor is saved here and restored in finally, so every return path,
            // including the early ones below, puts it back.
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //Авторизация
                if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
                {
                    // Tries an automatic login only when there is no token yet; the check below
                    // tells whether that attempt produced one.
                    DiadocInstance.CurrentApi.AutoInitDiadoc(false);
                }
                // A token that is still empty means there is no Diadoc session, and Diadoc is
                // needed to render the print form.
                if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
                {
                    MessageBox.Show("Для формирования печатной копии электронного документа необходимо авторизоваться в Диадок.", "Авторизация в Диадок", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return; //В противном случае, печатную копию сформировать не можем.
                }

                //Получим тип документа
                DocumentType type = DocumentType.Nonformalized;
                byte[] printFormFile = new byte[0];

                // The content type is lowercased and its leading dot stripped, so ".XML" and "xml"
                // both take this branch; every other type is sent as Nonformalized.
                if (media.ContentType.ToLower().TrimStart('.') == "xml")
                {
                    // For XML the Diadoc document type is read from the file content itself, not
                    // from its name.
                    type = ApiHelper.GetDiadocTypeFromXml(media.Stream);
                }

                // GetPrintFile returns a pair, and only its second item, the rendered bytes, is
                // used.
                printFormFile = new DocumentCommand().GetPrintFile(media.Stream, type).Item2;

                //Неизвестная ошибка получения печатной формы
                if (printFormFile.Length == 0)
                {
                    // An empty array is the only failure signal checked here, so nothing is saved.
                    MessageBox.Show("Не удалось получить печатную форму файла.\nПовторите попытку позднее.", "Нет печатной формы", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // "act.xml" becomes "Печатная копия act.xml.pdf", while "scan.PDF" stays "Печатная
                // копия scan.PDF" because the check ignores case.
                var printFormFileName = "Печатная копия " + fileName + (fileName.ToLower().EndsWith(".pdf") ? string.Empty : ".pdf");
                // LoadScans stores the bytes under the given name in the current dossier; the grid
                // is refreshed afterwards so the new file shows.
                var q = new LoadScans(DossierRow);
                q.FileHandling(printFormFileName, printFormFile);
                UpdateDossierGrid();
            }
            catch (Exception ex)
            {
                // This handler only shows the message; unlike the signed-copy handler, it does not
                // log the exception.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after the early returns inside try as well, so the wait cursor never stays
                // on.
                Cursor.Current = cursor;
            }
        }

        //1. Проверка авторизации в Диадок
        //2. Проверка типа выбранного элемента <- всегда pdf ? type = Pdf : type определяется из xml
        //3. Получение печатной формы через  DiadocApi.GetPrintFile
        //4. Проверка полученной печатной формы (если не получилась, то не продолжаем)
        //6. Добавление в БД.
        /// <summary>
        /// Печатная копия электронного документа
        /// </summary>
        private void MenuItemPrintCopy_Click(object sender, EventArgs e)
        {
            // The selected document gets a print copy stamped with its signature data.
            MediaRow toSig = mediaListBindingSource.Current as MediaRow;
            MediaList medias = mediaListBindingSource.DataSource as MediaList; //добавленные файлы в текущее досье
            char[] spliter = { '/', '\\' };
            //получаем файл подписи к документу. Он должен раньше быть добавлен в текущее досье
            MediaRow signFile = mediaList.FirstOrDefault(f => Constants.DigSignatureExtention.Contains(f.ContentType.TrimStart('.'))
                && SignFilesHelper.SignMatch(toSig.Stream, f.Stream));
            // The signature is searched in mediaList among files with a signature extension whose
            // content SignMatch pairs with the document bytes; the first such file wins. Without
            // one, no copy is made.
            if (signFile == null)
            {
                MessageBox.Show("Не найден файл подписи для указанного документа.\nФормирование печатной копии остановлено.", "Не найден файл подписи", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return; //нет подписи - нет печатной формы
            }
            // Same last-segment file name as in the XML handler.
            var toSigPureName = toSig.FileName.Split(spliter).LastOrDefault();

            // Matching is by substring, so an existing "Печатная копия act.xml.pdf" blocks a new
            // copy of "act.xml".
            if (medias.Any(a => a.FileName.Contains("Печатная копия " + toSigPureName)))
            {
                MessageBox.Show("Печатная копия для этого файла уже существует", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The wait cursor is set only after the checks that show dialogs, so those early
            // returns leave the cursor untouched.
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                //Авторизация
                if (string.IsNullOrEmpty(DiadocInstance.CurrentApi.AuthToken))
                {
                    // Tries an automatic login when there is no token yet.
                    DiadocInstance.CurrentApi.AutoInitDiadoc(false);
                }
                // Here success is judged by ConnectionBy rather than by the token. With no
                // connection the handler returns silently, and finally still restores the cursor.
                if (DiadocInstance.CurrentApi.ConnectionBy == ConnectionMethod.None) return;
                //Получим тип документа
                DocumentType type = DocumentType.Nonformalized;
                byte[] printFormFile = new byte[0];
                // A PDF is already printable and is used as is. Other types are rendered by
                // Diadoc: XML with the type read from its content, anything else as Nonformalized.
                if (toSig.ContentType.ToLower().TrimStart('.') != "pdf")
                {
                    if (toSig.ContentType.ToLower().TrimStart('.') == "xml")
                    {
                        type = ApiHelper.GetDiadocTypeFromXml(toSig.Stream);
                    }
                    
                    printFormFile = new DocumentCommand().GetPrintFile(toSig.Stream, type).Item2;

                    //Неизвестная ошибка получения печатной формы
                    if (printFormFile.Length == 0)
                    {
                        MessageBox.Show("Не удалось получить печатную форму файла.\nПовторите попытку позднее.", "Нет печатной формы", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    // For a PDF the document bytes themselves become the page to stamp.
                    printFormFile = toSig.Stream;
                }
                // The CMS object is built over the document content with the detached flag set,
                // because the signature file holds no content of its own. A one-byte array is used
                // when Stream is null.
                GostSignedCms newSignFile = new GostSignedCms(new ContentInfo(toSig.Stream ?? new byte[1]),true);
                // Decoding the signature file fills in the signers and certificates that the
                // stamper reads.
                newSignFile.Decode(signFile.Stream);
                // The print form and the decoded signature are handed to the stamper, whose
                // returned PDF bytes are what gets saved.
                var stampedPdf = BeatSignStampPdf.AddCommentsToFile_NewPage(printFormFile, new List<GostSignedCms> { newSignFile });
                // Same naming rule as for the XML copy, so the duplicate check above finds this
                // file next time.
                var printFormFileName = "Печатная копия " + toSigPureName + (toSigPureName.ToLower().EndsWith(".pdf") ? string.Empty : ".pdf");
                var q = new LoadScans(DossierRow);
                q.FileHandling(printFormFileName, stampedPdf);
                UpdateDossierGrid();

            }
            catch (Exception ex)
            {
                // Errors are logged with full detail, and only the message text reaches the user.
                _logger.Error(ex);
                MessageBox.Show("Ошибка при формировании печатной копии.\n" + ex.Message, "Формирование печатной копии э-документа", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = cursor;
            }
        }

        //Определяет, подписан ли документ
        private bool IsSignedPair(MediaRow root = null)
        {
            // An explicit row takes priority over the grid selection. A row whose content type is
            // a signature extension counts as not signed; here the type is compared as stored,
            // without trimming a dot.
            MediaRow currentRow = root ?? mediaListBindingSource.Current as MediaRow;
            //маркер "У документа могут быть подписи"
            if (Constants.DigSignatureExtention.Contains(currentRow.ContentType))
                return false;
            MediaList medias = mediaListBindingSource.DataSource as MediaList; //добавленные файлы в текущее досье
            char[] spliter = { '/', '\\' };
            // Name up to the first dot, so "act.v2.xml" gives "act"; any signature starting with
            // that name followed by a dot counts, so "act2.sgn" does not match.
            var pureName = currentRow.FileName.Split(spliter).LastOrDefault()?.Split('.').FirstOrDefault(); //имя файла без расширения
            // The first pass is a cheap name match against signature files in the binding source
            // list, e.g. "act.xml" is paired with "act.xml.sgn" through its base name "act".
            var isSigned = medias.Any(a =>
               (a.FileName.Split(spliter).LastOrDefault().StartsWith(pureName + ".") && Constants.DigSignatureExtention.Contains(a.ContentType.TrimStart('.'))));
            // Only when no name matches are the signature files compared by content, stopping at
            // the first that SignMatch pairs with this row.
            if (!isSigned)
            {
                foreach (var file in medias.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
                {
                    if (SignFilesHelper.SignMatch(currentRow.Stream, file.Stream))
                    {
                        isSigned = true;
                        break;
                    }
                }
            }
            return isSigned;

        }

        private void MenuItemSign_Click(object sender, EventArgs e)
        {
            // Signing needs the global Sign permission of the current user; without it nothing
            // else runs.
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.Sign))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            #region новая версия - только из сертификата

            MediaRow current = mediaListBindingSource.Current as MediaRow;
            // With no row selected there is nothing to sign.
            if (current == null) return;

            MediaList medias = mediaListBindingSource.DataSource as MediaList; //добавленные файлы в текущее досье
            // An existing signature is recognised only by the exact name FileName + ".sgn", e.g.
            // "act.xml.sgn" for "act.xml"; a differently named signature of the same file does not
            // stop a second one.
            if (medias.Any(a => a.FileName == current.FileName + ".sgn"))
            {
                MessageBox.Show("Файл подписи с таким именем уже существует", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var cursor = Cursor.Current;
            // This handler switches the form's own Cursor rather than Cursor.Current, and finally
            // resets it.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                byte[] signedFile = null;
                // The user picks a certificate, and SignLocal produces the signature bytes over
                // the file content with it.
                X509Certificate2 crt = CertificateUtils.GetSertificate();
                signedFile = SignLocal.SignByCertificate(current.Stream, crt);

                // An empty result ends the handler quietly, with no message and no file added.
                if (signedFile.Length == 0)
                    return;

                // The signature is written under the temp folder with the file's name plus ".sgn",
                // because LoadingLonely loads from a path.
                string fileName = Path.Combine(Path.GetTempPath(), current.FileName + ".sgn");


                //создадим каталоги, если они не существуют
                var directory = Path.GetDirectoryName(fileName);
                // FileName may contain subfolders, so the matching folders under the temp path are
                // created first.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // The signature is written to disk, loaded into the dossier and shown in the grid;
                // the temporary copy is deleted after the grid is refreshed.
                File.WriteAllBytes(fileName, signedFile);
                new LoadScans(DossierRow).LoadingLonely(fileName, false);
                UpdateDossierGrid();
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                // Details go only to the log; the user is pointed there.
                MessageBox.Show("Не удалось подписать документ.\nПодробности в отчете о выполнении программы.", "Ошибка подписания", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(ex);
            }
            finally
            {
                this.Cursor = cursor;
            }
            #endregion
        }

        //Для проверки подписи утановлено системное событие CellValueDoubleClick и Меню
        private void VerifSignClick(object sender, EventArgs e)
        {
            // Called with the default flag, so the menu and double-click paths never consult the
            // CryptoPro archive.
            VerifSign();
        }

        //Непосредственно проверка подписи
        private void VerifSign(bool checkCryptoProArch = false)
        {
            // The selected row is treated as the signature; the signed file is found from it.
            MediaRow sig = mediaListBindingSource.Current as MediaRow;
            if (sig == null)
                return;

            MediaList medias = mediaListBindingSource.DataSource as MediaList; //добавленные файлы в текущее досье
            if (medias == null)
                return;

            MediaRow file = null;
            // The signed file is found by content, not by name.
            file = GetFileMatchedForSign(sig, medias);
            if(file == null)
            {
                MessageBox.Show(
                    "Не удалось найти подписанный файл для файла подписи:\n\n" + sig.DisplayFileName,
                    this.Text,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
                return;
            }

            // A signature row without bytes produces no verification and no message.
            if (sig.Stream != null)
            {
                byte[] sign = sig.Stream;
                //Пробуем декодировать подпись, если она в Base64:
                byte[] decoded = SignFilesHelper.ConvertBase64ToBytes(sign);
                if (decoded != null)
                    sign = decoded;
                var repo = new CryptoProArchFactory();
                // The archive record is looked up by the current flow id and the signed file's id.
                var cpId = repo.GetCryptoProIdFromDb(ScanFlowId.Value, file.Id);
                // The archive path runs only when the caller asks for it and archived media exist
                // for that id; otherwise the selected signature file is verified directly.
                if (checkCryptoProArch && repo.IsExistCpArchMedia(cpId))
                {
                    // Archived signatures are kept only if they pair with the signed file's bytes.
                    var lst = repo.FetchCpArchSigns(cpId).
                        Where(f => CryptoHelper.SignMatch(file?.Stream, f.FileData)).ToList();
                    // With exactly one archived match, that signature is verified.
                    if (lst.Count == 1)
                    {
                        var sign1 = lst[0];
                        if (sign1.FileData != null)
                            VerifSignForm.VerifyDetachedSign(sign1.FileName, sign1.FileData, file?.DisplayFileName, file?.Stream);
                    }
                    else
                    {
                        // With zero or several matches, the first archived signature whose
                        // certificates match the selected signature file is verified.
                        var sign1 = lst.FirstOrDefault(f => CryptoHelper.IsMatchCerts(sig.Stream, f.FileData));
                        if (sign1.FileData != null)
                            VerifSignForm.VerifyDetachedSign(sign1.FileName, sign1.FileData, file?.DisplayFileName, file?.Stream);
                    }
                }
                else//Если раньше был старый вариант
                {
                    // The selected signature, Base64-decoded when it was text, is checked against
                    // the file found above.
                    VerifSignForm.VerifyDetachedSign(sig.DisplayFileName, sign, file?.DisplayFileName, file?.Stream);
                }
            }
        }

        /// <summary>
        /// Поиск файла для подписи sig в списке файлов list
        /// </summary>
        /// <param name="sig">Файл-подпись</param>
        /// <param name="list">Список файлов</param>
        /// <returns>Файл-node</returns>
        private static MediaRow GetFileMatchedForSign(MediaRow sig, MediaList list)
        {
            // Scans only files without a signature extension and returns the first whose content
            // pairs with the signature, or null when none does.
            MediaRow file = null;
            foreach (var current in
                list.Where(w => !Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
            {
                if (SignFilesHelper.SignMatch(current.Stream, sig.Stream))
                {
                    file = current;
                    break;
                }
            }

            return file;
        }

        /// <summary>
        /// Collects certificate serial numbers from every signature file in mediaList, decoding
        /// each as a detached signature over the given content. A one-byte array is used when that
        /// content is null.
        /// </summary>
        private string[] GetCertSerials(byte[] file)
        {
            List<string> serials = new List<string>();
            foreach (var item in mediaList.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
            {
                try
                {
                    // The result is not limited to one signer: repeated certificates give repeated
                    // serials, and files that fail to decode are skipped.
                    GostSignedCms sign = new GostSignedCms(new ContentInfo(file ?? new byte[1]), true);
                    sign.Decode(item.Stream);

                    foreach (var c in sign.Certificates)
                    {
                        serials.Add(c.SerialNumber);
                    }
                }
                catch //стараемся быть ошибкоустойчивыми
                {
                    continue;
                }
            }
            return serials.ToArray();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Closing goes through DossierNewEdit_FormClosing, which sets the dialog result from
            // SavedDoc.
            Close();
        }

        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            // The picker is positioned on the organization chosen earlier. On OK the text box
            // shows its name with INN, and its id is kept for saving.
            OrganizationForm formOrganizationSelect = new OrganizationForm(OrgFormOpenMode.SelectOrg, "Выбор организации  из справочника");
            if (_orgId != null)
                formOrganizationSelect.Seek((int)_orgId);
            if (formOrganizationSelect.ShowDialog() == DialogResult.OK)
            {
                tbSender.Text = formOrganizationSelect.SelectedOrgNameInn;
                _orgId = formOrganizationSelect.SelectedOrgId;
            }        }

        private void btnSelectCounter_Click(object sender, EventArgs e)
        {
            // Same flow as the organization picker, but for the counterparty field.
            OrganizationForm formOrganizationSelect = new OrganizationForm(OrgFormOpenMode.SelectCounter, "Выбор контрагента из справочника");
            if (_counterId != null)
                formOrganizationSelect.Seek((int)_counterId);
            if (formOrganizationSelect.ShowDialog() == DialogResult.OK)
            {
                tbCounter.Text = formOrganizationSelect.SelectedOrgNameInn;
                _counterId = formOrganizationSelect.SelectedOrgId;
            }
        }

        private void tbSender_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete clears the choice by setting 0, not null, so the next picker call still
                // runs Seek with 0.
                _orgId = 0;
                tbSender.Text = string.Empty;
            }
        }

        private void tbCounter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Clears the counterparty the same way, with 0 as the empty id.
                _counterId = 0;
                tbCounter.Text = string.Empty;
            }
        }

        private void DossierNewEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseReason r = e.CloseReason;
            // The dialog result reports whether the document was saved, whatever the close reason.
            if (SavedDoc)
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
        }

        private void panelDossier_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Regenerates the name on each key release while auto-naming is on.
        /// </summary>
        private void textBoxName_KeyUp(object sender, KeyEventArgs e)
        {
            //если установлена галка Ввести автоматически - берем из полей
            if (checkBoxAutoName.Checked)
                AutoFillDocumentName();
        }

        /// <summary>
        /// Builds the name from type, number and date. Type "Акт" and number "15" give "Акт № 15 от
        /// " followed by the picker date as dd.MM.yyyy and then " года". An empty number drops the
        /// " № " part, and no selected type leaves the name beginning with " от".
        /// </summary>
        private void AutoFillDocumentName()
        {
            if (checkBoxAutoName.Checked)
            {
                string docType = (comboBoxDocType.SelectedIndex != -1) ? ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Name : string.Empty;
                DossierRow.Name = docType + (string.IsNullOrEmpty(DossierRow.DocNum) ? string.Empty : " № " + DossierRow.DocNum) + " от " + ((DateTimePicker)dateTimePickerDocDate).Value.ToString("dd.MM.yyyy") + " года";
            }
        }

        /// <summary>
        /// Regenerates the name when the document type changes.
        /// </summary>
        private void comboBoxDocType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //если установлена галка Ввести автоматически - берем из полей
            if (checkBoxAutoName.Checked)
                AutoFillDocumentName();
        }

        /// <summary>
        /// Runs after the number field is validated, so the new number is part of the name.
        /// </summary>
        private void textBoxDocNum_Validated(object sender, EventArgs e)
        {
            //если установлена галка Ввести автоматически - берем из полей
            if (checkBoxAutoName.Checked)
                AutoFillDocumentName();
        }

        private void comboBoxDoc_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key press is swallowed, so the combo box accepts selection only, not typing.
            e.Handled = true;
        }

        private void dossierRowBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            // Fires on any change of the bound row; AutoFillDocumentName checks the auto-name box
            // itself.
            AutoFillDocumentName();
        }

        /// <summary>
        /// Turning auto-naming on rebuilds the name at once; turning it off leaves the current
        /// name.
        /// </summary>
        private void checkBoxAutoName_CheckedChanged(object sender, EventArgs e)
        {
            //если установлена галка Ввести автоматически - берем из полей
            if ((sender as CheckBox).Checked)
                AutoFillDocumentName();
        }

        /// <summary>
        /// Fills only the first column with a status icon and tooltip. A root file wins over a
        /// signature, and the signature test lowercases the type here; every other file shows its
        /// FileType as the tooltip.
        /// </summary>
        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null)
                return;
            if (dgv.DataSource != null)
            {
                // The grid row index is used directly as the binding source index.
                MediaRow rowData = (MediaRow)mediaListBindingSource[e.RowIndex];
                if (e.ColumnIndex == 0)//Обрабатываем первую колонку (иконки статуса)
                {
                    if (rowData.DocRoot)
                    {
                        e.Value = Properties.Resources.Home_main16x16;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Основной файл документа";
                    }
                    else if (Constants.DigSignatureExtention.Contains(rowData.ContentType.TrimStart('.').ToLower()))
                    {
                        e.Value = Properties.Resources.Signature_solid16x16;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Файл отсоединенной электронной подписи";
                    }
                    else
                    {
                        e.Value = Properties.Resources.Clear_icon16x16;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = rowData.FileType;
                    }
                }
            }
        }

        private void dataGridViewFiles_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete in the file grid runs RemoveFiles for the selection.
            if (e.KeyCode == Keys.Delete)
                RemoveFiles();
        }

        /// <summary>
        /// The department id is cleared on the bound row, EndEdit commits it, and resetting
        /// SelectedIndex empties the box.
        /// </summary>
        private void comboBoxDepart_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ((ScanFlowRow)dossierRowBindingSource.Current).DepartamentId = null;
                dossierRowBindingSource.EndEdit();
                comboBoxDepart.SelectedIndex = -1;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        private void ToolStripMenuItemCreateMetadata_Click(object sender, EventArgs e)
        {
            // Both storage and signature dates are rebuilt on each run.
            CreateMetadata();
        }
        private void CreateMetadata()
        {
            var factory = new DocFlowMetadataFactory();
            List<DocFlowMetadataRow> data = new List<DocFlowMetadataRow>();

            //Создание метаданных-дат
            #region Срок хранения досье

            //Срок хранения конкретного вида документа
            int storagePeriod = GeneralDocTypes.FirstOrDefault(f => f.Id == DossierRow.DocTypeId)?.StoragePeriod ?? 0;
            // The storage period is in months and comes from the document's type; zero or an
            // unknown type writes no storage date.
            if (storagePeriod > 0)
            {
                //Конец срока действия таков по нормативному акту: Дата документа+(Срок)
                DateTime storageDate = (DossierRow.DocDate ?? ((DocFlowRow)DossierRow).LoadDate).AddMonths(storagePeriod);
                // The value is stored as text in the current culture's short date format.
                data.Add(new DocFlowMetadataRow { FlowDocId = DossierRow.Id, Alias = "DocStorageDate", Value = storageDate.ToString("d") });
            }
            #endregion
            #region КонецДействияСертификата
            // Every file with a signature extension is checked against the main file.
            var signeds = mediaList.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.')));
            foreach (var signIt in signeds)
            {
                // Only signatures over the main file count; a dossier without a main file records
                // no signature dates.
                var rootFile = mediaList.FirstOrDefault(f => f.DocRoot);
                // Signatures that do not pair with the main file are skipped.
                if (rootFile == null || !CryptoHelper.SignMatch(rootFile.Stream, signIt.Stream)) continue;
                // Only the last signature info in the CMS is used; its certificate end date
                // becomes the value.
                SignatureInfo ssig = CryptoHelper.GetSignatureInfo(CryptoHelper.GetCms(signIt.Stream))?.LastOrDefault();
                if (ssig != null)
                    data.Add(new DocFlowMetadataRow { FlowDocId = DossierRow.Id, Alias = "SignValidDate", AdditionalAlias = signIt.Id.ToString(), Value = ssig.CertEndDate.ToString("d") });
            }
            #endregion

            // Old values of both aliases are deleted before saving, so a rerun replaces them
            // rather than adding more, and an empty list leaves no dates at all.
            factory.RemoveDocMetadata(DossierRow.Id, "DocStorageDate");
            factory.RemoveDocMetadata(DossierRow.Id, "SignValidDate");
            factory.SetDocValues(data);
        }

        private void ToolStripMenuItemViewMetadata_Click(object sender, EventArgs e)
        {
            // Shows the stored metadata for this document in a modal window.
            new Forms.Other.DocMetadataForm(DossierRow.Id).ShowDialog();
        }

        private void ToolStripMenuItemAddNomenc_Click(object sender, EventArgs e)
        {
            // The FormClosing handler copies the picker's selection into NomenclatureRow before
            // ShowDialog returns, so it is set by the check below.
            NomenclatureListForm formNomen = new NomenclatureListForm(NomencViewMode.Selection);
            formNomen.FormClosing += Nomenc_FormClosing;
            formNomen.ShowDialog();

            // A null selection, for example after cancelling, adds nothing.
            if (NomenclatureRow != null)
            {
                // The link records the current user and time; the remark names the user who added
                // it.
                var factory = new NomenclatureStoryFactory();
                //добавить номенклатуру с проверкой на повторение
                //так как эта форма может вызываться для выбранного документа, а добовляться номенклатура может dockFlow, то нужно посмотреть что добавлять
                factory.SetNomenclature(new QuasaNex.Domain.Items.Nomenclature.NomenclatureStoryRow
                {
                    DocFlowId = DossierRow.Id,
                    NomenclatureId = NomenclatureRow.Id,
                    InDate = DateTime.Now,
                    Remark = "Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                    UserId = SecContext.Obj.CurrentUser.UserId,
                }, false);
            }
        }
        private void Nomenc_FormClosing(object sender, FormClosingEventArgs e)
        {
            var obj = (sender as NomenclatureListForm);
            // Overwrites the field on every close, so a stale earlier selection never carries
            // over.
            NomenclatureRow = obj.SelectedRow;
        }

        private void tsbTags_Click(object sender, EventArgs e)
        {
            try
            {
                // The tag form is resolved from the Autofac container. After it closes, the tag
                // data is reloaded so changes appear; errors are logged and shown as a warning.
                ServiceLocator.Container.Resolve<ITagDocumentService>().ShowTagsForm(DossierRow.Id);
                GetTagData();
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при получении списка тегов";
                _logger.Error(ex, msg);
                MessageBox.Show(msg + ":\n\n" + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
