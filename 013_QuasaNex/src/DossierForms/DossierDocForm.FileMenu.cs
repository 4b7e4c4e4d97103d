/*
 * Manages the file list of the document form. It saves the dossier's header fields, builds the
 * right-click menu of the files grid and runs the actions behind that menu: exporting files,
 * marking the main file, extracting text, signing and removing signatures. Each action finds the
 * file the user picked through mediaListBindingSource or the rows of dataGridViewFiles, calls a
 * factory to change the database, and most then call UpdateDossierGrid to reload the list. The
 * menu is rebuilt on every right click, so its items follow the clicked file's type, its main-file
 * flag and the archive lookup made at that moment. SaveDocument checks the form controls and
 * copies them into DossierRow before it hands off to SaveDossier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using NLog;
using RalleRo.Data.Factories;
using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.SignaturesActions;
using QuasaNex.Core;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Helpers;
using QuasaNex.Forms;
using QuasaNex.Forms.DossierForms;
using QuasaNex.Forms.KiasForm;
using QuasaNex.Upload;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.Other.EditForms;
using QuasaNex.Properties;
using Constants = QuasaNex.Core.Constants;
using RalleRo.Data.Factories.CryptoProArchive;

namespace QuasaNex.DossierForms
{
    public partial class DossierDocForm : Form
    {
        /// <summary>
        /// Decides whether the dossier still has a signed main file. For each main (DocRoot) file
        /// it scans every file with a signature extension for one that SignMatch pairs with it by
        /// bytes, and it stops at the first pair. With no pair the certificate link is removed from
        /// the dossier; with a pair, the signature data of this dossier is reloaded. Because the
        /// method is async void, callers cannot await it, and any error only reaches the log as its
        /// message.
        /// </summary>
        private async void CheckSignsDate()
        {
            try
            {
                CertificateFactory factory = new CertificateFactory();
                bool flag = false;
                foreach (MediaRow item in mediaList.Where((MediaRow w) => w.DocRoot))
                {
                    flag = mediaList.Where((MediaRow w) => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower())).Any((MediaRow a) => SignFilesHelper.SignMatch(item.Stream, a.Stream));
                    if (flag)
                    {
                        break;
                    }
                }
                // The flag also stays false when the dossier has no main file at all, so such a
                // dossier loses its certificate link too.
                if (!flag)
                {
                    factory.RemoveLinkCertificateToDoc(DossierRow.Id);
                    return;
                }
                // LoadA gets a one-element id array, a progress sink nobody observes and no
                // cancellation, so it runs to the end for this dossier alone.
                await SignaturesActions.LoadA(new long[1] { DossierRow.Id }, new Progress<int>(), CancellationToken.None);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Copies the form controls into DossierRow and saves it. Returns false without saving when
        /// the owner is missing or the user declines the owner/counterparty clash; otherwise
        /// returns whatever SaveDossier returns.
        /// </summary>
        private bool SaveDocument()
        {
            // An owner id of null and an owner id of 0 both count as unset.
            if (!_orgId.HasValue || _orgId == 0)
            {
                MessageBox.Show("Не заполнено значение владельца документа", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            DossierRow.OrganizationId = _orgId.Value;
            // The counterparty is optional; when it is unset, the row keeps the CounteragentId it
            // already had.
            if (_counterId.HasValue)
            {
                DossierRow.CounteragentId = _counterId.Value;
            }
            // This is a comparison of nullable ints, true only when both hold the same value (5
            // and 5). With no counterparty (null) it is false, so no prompt appears.
            if (_orgId == _counterId && MessageBox.Show(@"Значения владельца документа и контрагента совпадают.
Сохранить документ?", "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return false;
            }

            // Needs a selected document type: with SelectedIndex at -1 the Items indexer throws.
            DossierRow.DocTypeId = ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id;
            // The direction enum comes straight from the combo index, so the order of the combo
            // items must match the enum's numeric values.
            DossierRow.Direction = (ScanDocumentDirection)comboBoxDirection.SelectedIndex;
            DossierRow.DocDate = dateTimePickerDocDate.Value;
            if (comboBoxUserChange.SelectedIndex >= 0)
            {
                // ElementAtOrDefault turns an index past the end of UserInfoList into null, so the
                // user id is cleared instead of throwing.
                DossierRow.UserId = UserInfoList.ElementAtOrDefault(comboBoxUserChange.SelectedIndex)?.UserId;
            }
            else
            {
                DossierRow.UserId = null;
            }
            // The auto-name checkbox is written to local settings on every save that gets past the
            // checks above, before SaveDossier runs.
            LocalSettings.Instance.AutoFillScanData = checkBoxAutoName.Checked;
            return SaveDossier();
        }

        /// <summary>
        /// Shows a context menu on a right click over a data row; RowIndex below 0 (the header row)
        /// is ignored. When several rows are selected and the clicked row is one of them, the menu
        /// offers only bulk export. Otherwise the clicked row becomes the current row and the menu
        /// items depend on that file.
        /// </summary>
        private void dataGridViewFiles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null || e.RowIndex < 0)
            {
                return;
            }
            int[] array = (from s in dataGridView.SelectedRows.Cast<DataGridViewRow>()
                           select s.Index).ToArray();
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                if (array.Count() > 1 && array.Contains(e.RowIndex))
                {
                    contextMenuStrip.Items.Add("Выгрузить файлы на диск", null, UploadToDiskHandler);
                }
                else if (dataGridView.CurrentRow != null)
                {
                    if (e.RowIndex != -1)
                    {
                        DataGridViewRow dataGridViewRow = dataGridView.Rows[e.RowIndex];
                        // ColumnIndex -1 means the row header was clicked. Column 1 is used
                        // instead because CurrentCell needs a real cell.
                        dataGridView.CurrentCell = dataGridViewRow.Cells[((e.ColumnIndex == -1) ? 1 : e.ColumnIndex)];
                        dataGridViewRow.Selected = true;
                        dataGridView.Focus();
                    }
                    ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem("Выгрузить файл на диск", null, UploadToDiskHandler);
                    if (dataGridView.CurrentRow.DataBoundItem is MediaRow mediaRow)
                    {
                        // A signature file gets the signature-info, export and delete-signature
                        // items instead of the document actions in the else branch.
                        if (Constants.DigSignatureExtention.Contains(mediaRow.ContentType.Trim('.')))
                        {
                            contextMenuStrip.Items.Add("-");
                            ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem("Сведения об электронной подписи");
                            toolStripMenuItem2.Click += VerifSignClick;
                            contextMenuStrip.Items.AddRange(new ToolStripItem[1] { toolStripMenuItem2 });
                            // The enriched-signature item appears only when the matched file is a
                            // main file and the archive holds media under the id recorded for that
                            // file in this scan flow.
                            MediaRow fileMatchedForSign = GetFileMatchedForSign(mediaRow, (MediaList)mediaListBindingSource.DataSource);
                            if (fileMatchedForSign != null && fileMatchedForSign.DocRoot)
                            {
                                CryptoProArchFactory cryptoProArchFactory = new CryptoProArchFactory();
                                Guid cryptoProIdFromDb = cryptoProArchFactory.GetCryptoProIdFromDb(ScanFlowId.Value, fileMatchedForSign.Id);
                                if (cryptoProArchFactory.IsExistCpArchMedia(cryptoProIdFromDb))
                                {
                                    ToolStripMenuItem toolStripMenuItem3 = new ToolStripMenuItem("Сведения об обогащенной электронной подписи");
                                    toolStripMenuItem3.Click += VerifyEnrichedSignClick;
                                    contextMenuStrip.Items.AddRange(new ToolStripItem[1] { toolStripMenuItem3 });
                                }
                            }
                            ToolStripMenuItem toolStripMenuItem4 = new ToolStripMenuItem("Удалить электронную подпись");
                            toolStripMenuItem4.Click += RemoveSignClick;
                            contextMenuStrip.Items.AddRange(new ToolStripItem[2] { toolStripMenuItem, toolStripMenuItem4 });
                        }
                        else
                        {
                            // An ordinary file always gets open and export. A main file also gets
                            // the text, print, signing and archive items.
                            contextMenuStrip.Items.Add("Открыть файл", null, MenuItemTwo_Click);
                            contextMenuStrip.Items.Add(toolStripMenuItem);
                            if (mediaRow.DocRoot)
                            {
                                contextMenuStrip.Items.Add("Просмотреть текстовое содержимое файла", null, MenuItemOne_Click);
                                contextMenuStrip.Items.Add("Извлечь текстовое содержимое файла", null, RefreshInnerTextHandler);
                                // The print copy of a formalized document is offered for .xml main
                                // files that match neither of the two FileHelper checks. Files
                                // that match IsB2g get their own viewer-export item just below.
                                if (mediaRow.ContentType == ".xml" && !FileHelper.IsUpd(mediaRow.FileName) && !FileHelper.IsB2g(mediaRow.FileName))
                                {
                                    contextMenuStrip.Items.Add("Сформировать печатную копию формализованного документа", null, MenuXmlPrintCopy_Click);
                                }
                                if (FileHelper.IsB2g(mediaRow.FileName))
                                {
                                    contextMenuStrip.Items.Add("Выгрузить на диск для просмотра печатной формы", null, MenuB2gFaedView_Click);
                                }
                                contextMenuStrip.Items.Add(new ToolStripSeparator());
                                // The print copy of an electronic document needs a signed pair and
                                // is withheld for files that IsTitPok matches.
                                if (IsSignedPair() && !FileHelper.IsTitPok(mediaRow.FileName))
                                {
                                    contextMenuStrip.Items.Add("Сформировать печатную копию электронного документа", null, MenuItemPrintCopy_Click);
                                }
                                contextMenuStrip.Items.Add("Подписать файл электронной подписью", null, MenuItemSignCryptoArm_Click);
                                CryptoProArchFactory cryptoProArchFactory2 = new CryptoProArchFactory();
                                Guid cryptoProIdFromDb2 = cryptoProArchFactory2.GetCryptoProIdFromDb(ScanFlowId.Value, mediaRow.Id);
                                // Guid.Empty means no archive record is linked to this file, so
                                // only the send and link items are offered. Otherwise the history,
                                // signature-download and delete items are offered, plus export
                                // when archive media exists. Every archive item is hidden unless
                                // the archive feature is enabled.
                                if (cryptoProIdFromDb2 == Guid.Empty)
                                {
                                    ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
                                    toolStripSeparator.Visible = ApplicationProperty.CryptoProArchiveEnabled;
                                    contextMenuStrip.Items.Add(new ToolStripMenuItem("Отправить в КриптоПро Архив", null, SendToCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                    contextMenuStrip.Items.Add(new ToolStripMenuItem("Связать документ в базе с документом в КриптоПро Архив", null, LinkCpArchiveDocHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                }
                                else
                                {
                                    ToolStripSeparator toolStripSeparator2 = new ToolStripSeparator();
                                    toolStripSeparator2.Visible = ApplicationProperty.CryptoProArchiveEnabled;
                                    contextMenuStrip.Items.Add(new ToolStripMenuItem("Получить историю документа из КриптоПро Архив", null, GetDocHistoryFromCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                    contextMenuStrip.Items.Add(new ToolStripMenuItem("Загрузить в базу данных эл.подписи из КриптоПро Архив", null, DownloadToDbSignsFromCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                    if (cryptoProArchFactory2.IsExistCpArchMedia(cryptoProIdFromDb2))
                                    {
                                        contextMenuStrip.Items.Add(new ToolStripMenuItem("Выгрузить на диск документ и эл.подписи из КриптоПро Архив", null, ExportToDiskCpArchiveSignsHandler)
                                        {
                                            Visible = ApplicationProperty.CryptoProArchiveEnabled
                                        });
                                    }
                                    ToolStripSeparator toolStripSeparator3 = new ToolStripSeparator();
                                    toolStripSeparator3.Visible = ApplicationProperty.CryptoProArchiveEnabled;
                                    contextMenuStrip.Items.Add(new ToolStripMenuItem("Удалить подписи из КриптоПро Архив", null, DeleteSignsFromCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                }
                            }
                            // The label of this item follows the current DocRoot state, and the
                            // same handler toggles the flag either way.
                            contextMenuStrip.Items.Add((mediaRow.DocRoot ? "Снять отметку основного файла документа" : "Сделать основным файлом документа"), null, MenuItemMarkMain_Click);
                            contextMenuStrip.Items.Add("Корректировать информацю о файле", null, MenuItemFileInfoCorrect_Click);
                        }
                        contextMenuStrip.Items.Add(new ToolStripSeparator());
                        // File deletion is added for every bound row, whether it holds a signature
                        // or a document.
                        contextMenuStrip.Items.Add("Удалить файлы", null, MenuItemDeleteFile_Click);
                    }
                }
                // The menu stays empty when there is no current row or the row is not bound to a
                // MediaRow, and nothing is shown then.
                if (contextMenuStrip.Items.Count > 0)
                {
                    contextMenuStrip.Show(dataGridView, dataGridView.PointToClient(Cursor.Position));
                }
            }
        }

        /// <summary>
        /// Exports every file of the dossier, meaning all grid rows and not only the selected ones,
        /// into a folder named after the dossier under the chosen path. It then starts the external
        /// viewer on the Files.b2t file expected inside that folder. The chosen path is remembered
        /// before the viewer is looked up, so it is kept even when the viewer is missing.
        /// </summary>
        private void MenuB2gFaedView_Click(object sender, EventArgs e)
        {
            IEnumerable<DataGridViewRow> enumerable = dataGridViewFiles.Rows.Cast<DataGridViewRow>();
            if (enumerable == null)
            {
                return;
            }
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath")
            };
            folderBrowserDialog.Description = "Выбрать папку для выгрузки документов";
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string selectedPath = folderBrowserDialog.SelectedPath;
            QuasaNex.Upload.UploadFiles uploadFiles = new QuasaNex.Upload.UploadFiles(selectedPath);
            long[] array = (from s in enumerable
                            select ((MediaRow)s.DataBoundItem).Id).ToArray();
            string directoryName = DossierRow.Name;
            uploadFiles.UploadDocument(array, directoryName);
            LocalSettings.SetValue("DownloadFilesPath", folderBrowserDialog.SelectedPath);
            string text = B2Utils.B2W_Path();
            if (string.IsNullOrEmpty(text))
            {
                MessageBox.Show("Программа \"Баланс-2: ФАЭД\" не установлена.", "ФАЭД", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Plain concatenation, so the install path must already end with a directory separator
            // for the executable path to be valid.
            string text2 = text + "B2_EDViewer.exe";
            if (!System.IO.File.Exists(text2))
            {
                MessageBox.Show("Основной файл программы \"Баланс-2: ФАЭД\" не найден.", "ФАЭД", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                // The path is wrapped in quotes so that a folder name with spaces reaches the
                // viewer as one argument.
                string arguments = "\"" + Path.Combine(selectedPath, directoryName, "Files.b2t") + "\"";
                System.Diagnostics.Process.Start(text2, arguments);
            }
            catch (Exception ex)
            {
                MessageBox.Show("При запуске программы \"Баланс-2: ФАЭД\" произошла ошибка: " + ex.Message, "ФАЭД", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Shares VerifSign with the plain signature item (VerifSignClick) and passes true for the
        /// enriched-signature case.
        /// </summary>
        private void VerifyEnrichedSignClick(object sender, EventArgs e)
        {
            VerifSign(true);
        }

        /// <summary>
        /// Lets the user rewrite the text of the Filetype column. CustomFileInfo stores it first
        /// and the cell is updated afterwards, so on OK the grid shows what was sent to the
        /// database.
        /// </summary>
        private void MenuItemFileInfoCorrect_Click(object sender, EventArgs e)
        {
            if (!(dataGridViewFiles.CurrentRow.DataBoundItem is MediaRow mediaRow))
            {
                return;
            }
            DataGridViewCell dataGridViewCell = dataGridViewFiles.CurrentRow.Cells["Filetype"];
            EditTextForm editTextForm = new EditTextForm("Информация о файле", dataGridViewCell.Value.ToString());
            if (editTextForm.ShowDialog() == DialogResult.OK)
            {
                new MediaFactory().CustomFileInfo(mediaRow.Id, editTextForm.InText);
                dataGridViewFiles.CurrentRow.Cells["Filetype"].Value = editTextForm.InText;
            }
        }

        /// <summary>
        /// Exports the files of the selected rows into a subfolder named after the dossier.
        /// UploadDocument's return value is treated as the count of files written: 0 brings an
        /// information message. Otherwise the user may open Explorer, at the created folder when
        /// one row was selected and at the chosen root when several were.
        /// </summary>
        private void UploadToDiskHandler(object sender, EventArgs e)
        {
            IEnumerable<DataGridViewRow> enumerable = dataGridViewFiles.SelectedRows.Cast<DataGridViewRow>();
            if (enumerable == null)
            {
                return;
            }
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath")
            };
            folderBrowserDialog.Description = "Выбрать папку для выгрузки документов";
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string selectedPath = folderBrowserDialog.SelectedPath;
            QuasaNex.Upload.UploadFiles uploadFiles = new QuasaNex.Upload.UploadFiles(selectedPath);
            long[] array = enumerable.Select((DataGridViewRow s) => ((MediaRow)s.DataBoundItem).Id).ToArray();
            string dName = DossierRow.Name;
            if (uploadFiles.UploadDocument(array, dName) == 0)
            {
                MessageBox.Show(this, "Не было выгружено ни одного файла.\nБолее подробные сведения в протоколе работы программы.", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (MessageBox.Show(this, "Выгрузка завершена. Перейти к папке с выгруженными файлами?", "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string arguments = ((enumerable.Count() == 1) ? Path.Combine(selectedPath, uploadFiles.CreatedFolder) : folderBrowserDialog.SelectedPath);
                System.Diagnostics.Process.Start("explorer.exe", "/expand, \"" + arguments + "\"");
            }
            // The chosen folder becomes the next default whether or not any file was exported.
            LocalSettings.SetValue("DownloadFilesPath", folderBrowserDialog.SelectedPath);
        }

        /// <summary>
        /// Toggles the main-file flag in the database. When that succeeds, the file's text is
        /// extracted and stored if it is not empty, whichever way the flag moved. The text
        /// indicator then shows whether any main file in mediaList has text, and the grid is
        /// reloaded.
        /// </summary>
        private void MenuItemMarkMain_Click(object sender, EventArgs e)
        {
            MediaRow mediaRow = (MediaRow)mediaListBindingSource.Current;
            if (new MediaFactory().DocRootMark(mediaRow.Id, !mediaRow.DocRoot))
            {
                string innerText = TextReader.InnerTextClass.GetInnerText(mediaRow.Stream, mediaRow.ContentType);
                if (!string.IsNullOrEmpty(innerText))
                {
                    new MediaFactory().UpdateInnerText(mediaRow.Id, innerText);
                }
            }
            labelIsInnerText.Image = (mediaList.Any((MediaRow a) => a.DocRoot && !string.IsNullOrEmpty(a.InnerText)) ? Resources.Added_circle_blue32x32 : Resources.Circle_cross_blue32x32);
            labelIsInnerText.Refresh();
            UpdateDossierGrid();
        }

        private void MenuItemDeleteFile_Click(object sender, EventArgs e)
        {
            RemoveFiles();
        }

        /// <summary>
        /// Re-reads the text of the current file by OCR, treating the file as a PDF only when
        /// ContentType is ".pdf". A non-empty result is stored and, once stored, shown in
        /// FileInfoForm.
        /// </summary>
        private void MenuItemOcr_Click(object sender, EventArgs e)
        {
            MediaRow mediaRow = (MediaRow)mediaListBindingSource.Current;
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                bool isPdf = mediaRow.ContentType == ".pdf";
                TextReader.PdfImageText pdfImageText = new TextReader.PdfImageText(mediaRow.Stream);
                string text = pdfImageText.RereadByOcr(isPdf);
                // Restores the cursor before any dialog opens, so the message boxes don't show the
                // wait cursor; finally restores it again on the error paths.
                Cursor.Current = current;
                if (!string.IsNullOrEmpty(text))
                {
                    if (new MediaFactory().UpdateInnerText(mediaRow.Id, text))
                    {
                        mediaRow.InnerText = text;
                        new FileInfoForm(mediaRow).ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show("Не удалось извлечь текст из графического слоя файла", "Распознавание текста", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // After the user is told, the throw sends the failure to the catch so that it
                    // lands in the log.
                    throw new Exception("Не удалось распознать текстовое содержимое файла");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Re-extracts text using the extension from the file name rather than ContentType. For
        /// "report.v2.pdf" Split gives ".pdf"; a name without a dot gives "." plus the whole name.
        /// The result is stored even when it is empty and replaces the earlier text.
        /// </summary>
        private void RefreshInnerTextHandler(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            MediaRow mediaRow = (MediaRow)mediaListBindingSource.Current;
            string innerText = TextReader.InnerTextClass.GetInnerText(mediaRow.Stream, "." + mediaRow.FileName.Split('.').LastOrDefault());
            new MediaFactory().UpdateInnerText(mediaRow.Id, innerText);
            mediaRow.InnerText = innerText;
            Cursor.Current = current;
            new FileInfoForm(mediaRow).ShowDialog();
        }

        /// <summary>
        /// Works like the OCR handler but uses ReadByP2Xpdf. A result of 10 characters or fewer
        /// counts as a failure: 8 characters brings the message and a logged exception.
        /// </summary>
        private void MenuItemXpdf_Click(object sender, EventArgs e)
        {
            MediaRow mediaRow = (MediaRow)mediaListBindingSource.Current;
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string text = new TextReader.PdfImageText(mediaRow.Stream).ReadByP2Xpdf();
                Cursor.Current = current;
                if (!string.IsNullOrEmpty(text) && text.Length > 10)
                {
                    if (new MediaFactory().UpdateInnerText(mediaRow.Id, text))
                    {
                        mediaRow.InnerText = text;
                        new FileInfoForm(mediaRow).ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show("Не удалось извлечь текст из файла.", "Извлечение текста", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    throw new Exception("Не удалось извлечь текстовое содержимое файла");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Signs the current file. It checks the global Sign permission, writes the file's bytes to
        /// a temporary file for the signer dialog and passes the serials GetCertSerials derives
        /// from those bytes. On OK the returned signature bytes become a new, non-main .sig media
        /// row in this scan flow.
        /// </summary>
        private void MenuItemSignCryptoArm_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.Sign))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            MediaRow mediaRow = mediaListBindingSource.Current as MediaRow;
            if (mediaRow == null)
            {
                return;
            }
            Cursor current = Cursor.Current;
            // Sets the form's Cursor rather than Cursor.Current, so the wait cursor stays while
            // the modal signer dialog is open; finally puts back the saved cursor.
            Cursor = Cursors.WaitCursor;
            try
            {
                string text = Path.GetTempFileName();
                System.IO.File.WriteAllBytes(text, mediaRow.Stream);
                string[] certSerials = GetCertSerials(mediaRow.Stream);
                DossierSigner dossierSigner = new DossierSigner(text, certSerials);
                if (dossierSigner.ShowDialog() == DialogResult.OK)
                {
                    byte[] byteResult = dossierSigner.ByteResult;
                    // The first candidate name is "<FileName>_1.sig". While any listed file
                    // already has the candidate name, the next one is built from DisplayFileName
                    // with the counter post-incremented. So the first retry also ends in _1, and
                    // later retries end in _2, _3 and so on.
                    int num = 1;
                    string newSigName = $"{mediaRow.FileName}_{num}.sig";
                    while (true)
                    {
                        if (!mediaList.Any((MediaRow a) => a.FileName == newSigName))
                        {
                            break;
                        }
                        newSigName = $"{mediaRow.DisplayFileName}_{num++}.sig";
                    }
                    MediaRow item = new MediaRow
                    {
                        FileName = newSigName,
                        ContentType = ".sig",
                        Stream = byteResult,
                        Guid = Guid.NewGuid(),
                        DocRoot = false
                    };
                    // A positive result from CreateScanFlowMedia counts as success.
                    if (new ScanFlowFactory().CreateScanFlowMedia(ScanFlowId.Value, item) > 0)
                    {
                        MessageBox.Show("Файл \"" + mediaRow.DisplayFileName + "\" подписан электронной подписью.", "Подписание файла", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        UpdateDossierGrid();
                        // An existing sign date is kept. Only a dossier without one gets the
                        // current time, which is then shown in the date picker.
                        DossierRow.SignDate = DossierRow.SignDate ?? DateTime.Now;
                        if (DossierRow.SignDate.HasValue)
                        {
                            dateTimePickerSign.Value = DossierRow.SignDate.Value;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Не удалось записать файл \"" + mediaRow.DisplayFileName + "\".", "Подписание файла", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    return;
                }
                System.IO.File.Delete(text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Не удалось подписать документ.\nПодробности в отчете о выполнении программы.", "Ошибка подписания", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                _logger.Error(ex);
            }
            finally
            {
                Cursor = current;
            }
        }

        /// <summary>
        /// Asks for confirmation, with No as the default button, then removes the current signature
        /// file from the database and reloads the grid.
        /// </summary>
        private void RemoveSignClick(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить файл электронной подписи?", "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                MediaRow mediaRow = (MediaRow)mediaListBindingSource.Current;
                new MediaFactory().RemoveMedia(mediaRow.Id);
                UpdateDossierGrid();
            }
        }
    }
}
