/*
 * Handles the file list of a dossier document form: ordering its media rows, saving the dossier,
 * adding and removing files, opening files and editing the signing date. SortFnsMediaList rebuilds
 * mediaList in place so each file is followed by the signature that belongs to it, and
 * UpdateDossierGrid reloads the list from the database and rebinds it to the grid through
 * mediaListBindingSource. SaveDossier either creates the dossier together with its main file (from
 * NewFile) or updates the existing one. The add and remove handlers change the stored media first
 * and then call UpdateDossierGrid, so the grid always shows the stored state.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Domain.Items.Media;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using System.Text.RegularExpressions;

using QuasaNex.Load;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Helpers;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Extraction;
using System.Diagnostics;
using QuasaNex.Domain.Items.Security;
using QuasaNex.UserActivity.Logger;
using QuasaNex.Scheme;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Forms;
using QuasaNex.Forms.DossierForms;
using QuasaNex.Forms.CommonForms;
using RalleRo;
using System.Xml.Linq;
using System.Xml.XPath;
using QuasaNex.Core.Forms;

namespace QuasaNex.DossierForms
{
    public partial class DossierDocForm : Form
    {
        /// <summary>
        /// Reorders mediaList in place into otbor, then copies otbor back. Files and signatures are
        /// paired in stages: main files by signature content, then add-on files, then tax-service
        /// receipts by name, then the remaining rar files by signature content. Whatever stays
        /// unpaired is appended at the end, so no row drops out of the list.
        /// </summary>
        private void SortFnsMediaList() // Становимся перед подписями файлов ФНС
        {
            // Suffixes that mark tax-service receipt files. They are matched case-insensitively
            // against the end of the file extension or the display name.
            var item = new string[] { "KV_NO", "IV_NORAS", "KV_NONDS", "IV_NONDS", "PD_NORA", "PD_NONDS" };
            // Signatures are ordered by the date and time found in their FileType text. Those
            // without a date get the default DateTime and so come first.
            var signs = mediaList.Where(x => x.IsSignature).OrderBy(x => SortedSignData(x.FileType)).ToList();
            // Main files are neither signatures nor add-on documents. Every one of them goes into
            // otbor in stage 1, whether or not a signature matches.
            var main = mediaList.Where(x => !x.IsSignature && !x.IsAddonDoc).ToList();
            var kvit = new List<MediaRow>();
            foreach (var iterItem in item)
            {
                // Only the first file carrying each suffix is taken, so kvit holds at most one
                // receipt per suffix.
                var signIZV = mediaList.FirstOrDefault(x => x.FileExtension.ToLower().EndsWith(iterItem.ToLower()) || x.DisplayFileName.ToLower().EndsWith(iterItem.ToLower())); // суффикс подписи в основном файле
                if (signIZV != null) // для каждого основного файла ФНС собираем список квитанций.
                    kvit.Add(signIZV);
            }
            // izv and pdf are lazy queries over mediaList. They are read again every time they are
            // enumerated below.
            var izv = mediaList.Where(x => x.FileExtension.ToLower().EndsWith("txt")); // ФНС РАСХОДЫ ПФР
            var pdf = mediaList.Where(x => x.FileExtension.ToLower().EndsWith("pdf")); // ФНС РАСХОДЫ ПФР
            var addons = mediaList.Where(x => x.IsAddonDoc).ToList(); //Файлы дополнений
            List<MediaRow> otbor = new List<MediaRow>(); //укладываем файлы правильно
            List<MediaRow> usedsig = new List<MediaRow>(); //Подписи к файлам
            List<MediaRow> usedother = new List<MediaRow>(); //Файлы, к которым уже найдена подпись

            //1.Подписанные файлы в паре с подписями
            foreach (var main_item in main)
            {
                otbor.Add(main_item);
                // Signatures already placed are skipped. Each signature therefore follows at most
                // one main file, while one main file can be followed by several signatures.
                foreach (var found_sign in signs.Where(a => !usedsig.Contains(a)))
                {
                    // Pairing here is decided by the contents of the two files, not by their
                    // names.
                    if (SignFilesHelper.SignMatch(main_item.Stream, found_sign.Stream))
                    {
                        otbor.Add(found_sign);
                        usedsig.Add(found_sign);
                    }
                }
            }

            //2.Подписанные комплекты(под подпись попали не основные файлы, но и не квитанции)
            foreach (var found_sign in signs.Where(a => !usedsig.Contains(a)))
            {
                // A signature that matches several add-on files is added once for each match.
                foreach (var someOtherItem in addons)
                {
                    if (SignFilesHelper.SignMatch(someOtherItem.Stream, found_sign.Stream))
                    {
                        otbor.AddRange(new List<MediaRow>() { someOtherItem, found_sign });
                        usedother.Add(someOtherItem);
                        usedsig.Add(found_sign);
                    }
                }

            }
            //3 Файлы ФНС (квитанции)   
            foreach (var item1 in kvit)
            {
                // A receipt's signature is found by name. It is the first signature whose display
                // name starts with the receipt's display name, compared case-insensitively.
                var signFNS = signs.FirstOrDefault(x => x.DisplayFileName.ToLower().StartsWith(item1.DisplayFileName.ToLower()));
                if (signFNS != null)
                {
                    otbor.AddRange(new List<MediaRow>() { item1, signFNS });
                    usedother.Add(item1);
                    usedsig.Add(signFNS);
                }

                // Turns the receipt's suffix into a kit code with the underscores removed. For
                // example, an extension ending in "kv_no" gives "KV_NO" and then "KVNO". If no
                // suffix matches, the code is null.
                var izvloc = item.FirstOrDefault(x => item1.FileExtension.ToLower().EndsWith(x.ToLower()))?.Replace("_", string.Empty); //Получить комплект, к примеру: Фнс, КВ_НО и т д

                //Подписи к основным документам по коду комплекта, найти их основной файл и установить очередность

                foreach (var izvfor in izv.Where(x => x.FileExtension.ToLower().EndsWith($"_{izvloc}.rar")))
                {
                    XmlFnsPfrExtract.ParseFnsDoc(izvfor.Stream);
                    // The signature name is "signinfo" followed by the file name minus its last
                    // four characters, so "a_kvno.rar" looks for a name starting with
                    // "signinfoa_kvno". A file name shorter than four characters makes Remove
                    // throw.
                    var izvSign = signs.FirstOrDefault(x => x.FileName.ToLower().StartsWith($"signinfo{izvfor.FileName.Remove(izvfor.FileName.Length - 4)}"));
                    if (izvSign != null)
                    {
                        otbor.AddRange(new List<MediaRow>() { izvfor, izvSign });
                        usedother.Add(izvfor);
                        usedsig.Add(izvSign);
                    }
                }
            }

            //3б. КриптоПро один файл c подписью

            foreach (var rarFile in izv.Where(a => !a.FileExtension.ToLower().EndsWith("показатели_вбг_кв.rar") && !a.FileExtension.ToLower().EndsWith("показатели_фв_кв.rar") && !a.FileExtension.ToLower().EndsWith("статьи_фв_кв.rar") && !a.FileExtension.ToLower().EndsWith("статьи_вбг_кв.rar") && a.FileExtension.ToLower().EndsWith(".rar")))
            {
                // Each rar file not excluded by the four name endings above is paired with the
                // first signature whose content matches it. Signatures that are already used are
                // not excluded here.
                var rarSign = signs.FirstOrDefault(x => SignFilesHelper.SignMatch(x.Stream, rarFile.Stream));
                if (rarSign != null)
                {
                    otbor.AddRange(new List<MediaRow>() { rarFile, rarSign });
                    usedother.Add(rarFile);
                    usedsig.Add(rarSign);
                }
            }

            //Проходим по файлам без подписей и добавляем их в otbor
            otbor.AddRange(izv.Where(w => !usedother.Contains(w) && !otbor.Contains(w)));
            //Проходим по подписям и добавляем их в otbor, чтобы не найденные подписи также вывести в список.
            otbor.AddRange(signs.Where(w => !usedsig.Contains(w)));

            // Add-on files and PDFs not yet placed go last. The Contains checks keep them from
            // being added twice.
            otbor.AddRange(addons.Where(w => !usedother.Contains(w) && !otbor.Contains(w)));
            otbor.AddRange(pdf.Where(w => !otbor.Contains(w)));

            // The list object is refilled rather than replaced, so any binding that holds a
            // reference to mediaList sees the new order.
            mediaList.Clear();
            foreach (var item2 in otbor)
            {
                mediaList.Add(item2);
            }
        }

        /// <summary>
        /// Pulls a "dd.MM.yyyy HH:mm:ss"-shaped substring out of the text. The dots in the pattern
        /// match any character. If there is no match, the value is empty, TryParse fails and the
        /// default DateTime (year 1) is returned.
        /// </summary>
        DateTime SortedSignData(string fileType)
        {
            DateTime sortSignData;
            Match txtDataMatch = Regex.Match(fileType, @"\d{2}.\d{2}.\d{4} \d{2}:\d{2}:\d{2}");
            return DateTime.TryParse(txtDataMatch.Value, out sortSignData) ? sortSignData : new DateTime();
        }

        private void DossierEdit_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If no row has this id, FindIndex returns -1 and that value is passed on as the position.
        /// </summary>
        public void FocusRow(long rowId)
        {
            if (mediaList != null)
                mediaListBindingSource.Position = mediaList.FindIndex(f => f.Id == rowId);
        }

        /// <summary>
        /// Returns false when validation or saving fails, after the user has been told why. Returns
        /// true when the dossier is stored.
        /// </summary>
        public bool SaveDossier()
        {
            // Pending grid edits are pushed into DossierRow before it is validated, so the check
            // below sees the latest owner value.
            dossierRowBindingSource.EndEdit();
            if (DossierRow.OrganizationId == null || DossierRow.OrganizationId == 0)
            {
                MessageBox.Show("Не заполнено значение владельца документа", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                // An Id of 0 marks a dossier that has not been stored yet. In that case the
                // dossier is inserted first, and the new Id is then used to attach the main file.
                if (DossierRow.Id == 0)
                {
                    ScanFlowFactory fact = new ScanFlowFactory();
                    DossierRow.Id = fact.SetScanFlow(DossierRow);
                    ScanFlowId = DossierRow.Id;
                    new MediaFactory();
                    FileInfo fileInfo = new FileInfo(NewFile);
                    // On Windows the "\\?\" prefix lets the full path exceed the usual path length
                    // limit. The file becomes the root document with a new Guid.
                    MediaRow itemRow = new MediaRow { FileName = fileInfo.Name, ContentType = fileInfo.Extension, Stream = File.ReadAllBytes((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + fileInfo.FullName), Guid = Guid.NewGuid(), DocRoot = true };
                    // Text recognition is optional because it can be slow. The wait cursor is
                    // shown only for this step.
                    if (QuasaNex.Core.LocalSettings.Instance.RecognizeBmpText)
                    {
                        Cursor oldCurs = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        itemRow.InnerText = TextReader.InnerTextClass.GetInnerText(fileInfo);
                        Cursor.Current = oldCurs;
                    }
                    fact.CreateScanFlowMedia(DossierRow.Id, itemRow);
                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, "Добавление скан-копии или документа с диска (" + DossierRow.Name + " от " + ((DossierRow.DocDate != null) ? DossierRow.DocDate.Value.ToString("dd.MM.yyyy HH:mm:ss") : "<дата неизвестна>") + ")");
                    UpdateDossierGrid();
                }
                else
                {
                    ScanFlowFactory fact = new ScanFlowFactory();
                    string RegSaveChanges;
                    // UpdateScanFlow reports a summary of the changes, and that summary is added
                    // to the activity log entry.
                    fact.UpdateScanFlow(DossierRow, out RegSaveChanges);
                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, "Обновление скан-копии или документа с диска (" + DossierRow.Name + " от " + ((DossierRow.DocDate != null) ? DossierRow.DocDate.Value.ToString("dd.MM.yyyy HH:mm:ss") : "<дата неизвестна>") + " " + RegSaveChanges + ")");
                    Refresh();
                }
                // The indicator shows whether any file in the list has extracted text.
                labelIsInnerText.Image = (mediaList.Any(a => !string.IsNullOrEmpty(a.InnerText))) ? QuasaNex.Properties.Resources.Added_circle_blue32x32 : QuasaNex.Properties.Resources.Circle_cross_blue32x32;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        private void UpdateDossierGrid()
        {
            int posC = mediaListBindingSource.Position;
            // The list is fetched again from the database, so local changes that were not saved
            // are lost. The previous grid position is kept and restored afterwards.
            mediaList = new MediaFactory().FetchMediaListDossier((long)ScanFlowId);
            SortMediaList();
            mediaListBindingSource.DataSource = mediaList;
            if (posC >= 0)
                mediaListBindingSource.Position = posC;
            // If any root file lacks a signed pair, the stored signing date is cleared. A custom
            // format of a single space makes the date picker look empty.
            if (mediaList.Where(w => w.DocRoot).Any(a => !IsSignedPair(a)))
            {
                DossierRow.SignDate = null;
                dateTimePickerSign.Format = DateTimePickerFormat.Custom;
                dateTimePickerSign.CustomFormat = " ";
            }
        }

        private void buttonAppend_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog
            {
                Multiselect = true
            };
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                LoadScans loader = new LoadScans(DossierRow);
                Cursor oldCur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // Each chosen file is loaded one by one. The count shown afterwards is the number
                // of files chosen, not the number that loaded successfully.
                foreach (var file in ofd.FileNames)
                    loader.LoadingLonely(file, false);
                Cursor.Current = oldCur;
                MessageBox.Show($"Добавлено файлов к документу: {ofd.FileNames.Count()}", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
                UpdateDossierGrid();
                Refresh();
            }
        }
        private void ButtonUpload_Click(object sender, EventArgs e)
        {
            new DownloadFiles(DossierRow.Scheme, mediaList).ShowDialog();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            RemoveFiles();
        }

        private void RemoveFiles()
        {
            // A list with one row or none is left alone.
            if (dataGridViewFiles.RowCount <= 1)
                return;

            DataGridViewSelectedRowCollection selectedRows = dataGridViewFiles.SelectedRows;
            if (MessageBox.Show($"Выбрано для удаления относяшихся к документу файлов: {selectedRows.Count}.\nПродолжить?", "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                List<long> itemsToDelete = new List<long>();
                foreach (DataGridViewRow item in selectedRows)
                {
                    try
                    {
                        // The row is looked up again by Id in the bound list. If it is not found,
                        // the null access throws and the catch below skips that row.
                        var found = ((MediaList)mediaListBindingSource.DataSource).FirstOrDefault(f => f.Id == ((MediaRow)item.DataBoundItem).Id);
                        // The root file is never deleted. The loop moves on to the next selected
                        // row.
                        if (found.DocRoot)
                        {
                            MessageBox.Show("Главный файл документа не может быть удален", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            continue;
                        }
                        MediaFactory fact = new MediaFactory();
                        fact.RemoveMedia(found.Id);
                        // An id is recorded only after RemoveMedia returns. Rows whose removal
                        // threw stay out of itemsToDelete and keep their place in the scheme.
                        itemsToDelete.Add(found.Id);
                    }
                    catch (Exception)
                    {
                    }
                }

                // The dossier scheme refers to files by id, so the deleted ids are removed from it
                // and the scheme is saved again.
                if (!string.IsNullOrEmpty(DossierRow.Scheme))
                {
                    DossierRow.Scheme = SchemeTree.RemoveFileId(DossierRow.Scheme, itemsToDelete.ToArray());
                    new ScanFlowFactory().SetDossierScheme(DossierRow.Id, DossierRow.Scheme);
                }

                UpdateDossierGrid();
            }
        }

        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Guards against double-clicks on an empty list. A header double-click passes a
            // RowIndex of -1.
            if (mediaListBindingSource.Count == 0)
                return;
            mediaListBindingSource.Position = e.RowIndex;
            MediaRow item = (MediaRow)mediaListBindingSource.Current;
            ShowDocument(item);
        }

        /// <summary>
        /// Chooses how to show a file based on its type: signature files open the signature check,
        /// power-of-attorney XML opens the verification service in the browser, and every other
        /// file is written to the temp folder and opened with its associated program.
        /// </summary>
        private void ShowDocument(MediaRow media)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                string fn = media.FileName;
                // The content type is compared without its leading dot, so ".sgn" is checked as
                // "sgn".
                if (QuasaNex.Core.Constants.DigSignatureExtention.Contains(media.ContentType.Trim(new char[] { '.'})))
                    VerifSign(true);

                else if (fn.ToUpper().StartsWith("ON_DOVBB") && fn.ToUpper().EndsWith(".XML"))
                {
                    var m4dInfo = XmlM4DExtract.GetXmlM4DAttribute(media.Stream);
                    // Each query value is escaped separately, and a null value becomes an empty
                    // string. Source is inserted unescaped as the base of the address.
                    string m4dUrl = $"{m4dInfo.Source}/EMCHD/get-info?guid={Uri.EscapeDataString(Convert.ToString(m4dInfo.M4DGuid) ?? string.Empty)}&innP={Uri.EscapeDataString(Convert.ToString(m4dInfo.InnPrincipal) ?? string.Empty)}&innR={Uri.EscapeDataString(Convert.ToString(m4dInfo.InnConfidant) ?? string.Empty)}";
                    Uri m4dUri;
                    // Only an absolute http or https address is started. Anything else throws, and
                    // the catch below reports it to the user.
                    if (!Uri.TryCreate(m4dUrl, UriKind.Absolute, out m4dUri) ||
                        (m4dUri.Scheme != Uri.UriSchemeHttp && m4dUri.Scheme != Uri.UriSchemeHttps))
                        throw new InvalidOperationException("Некорректный адрес сервиса проверки доверенности: " + m4dInfo.Source);
                    Process.Start(m4dUri.AbsoluteUri);
                }
                else
                {
                    // Files ending in ".b2l" get ".xml" appended, so the operating system opens
                    // them as XML.
                    if (media.FileName.EndsWith(".b2l"))
                    {
                        fn = fn + ".xml";
                    }

                    // Only the last backslash-separated part of the name is used, so a stored name
                    // that includes folders still lands directly in the temp folder.
                    string outputPath = Path.Combine(Path.GetTempPath(), fn.Split('\\').LastOrDefault());
                    byte[] content = media.Stream;
                    // For UPD files and a root XML file, the first file whose display name starts
                    // with "печатная форма" is opened instead, if there is one.
                    if (FileHelper.IsUpd(media.DisplayFileName) ||
                        (media.DocRoot && media.ContentType.ToLower().TrimStart('.') == "xml"))
                    {
                        var printform = (mediaListBindingSource.DataSource as MediaList).FirstOrDefault(f => f.DisplayFileName.ToLower().StartsWith("печатная форма"));
                        if (printform != null)
                        {
                            content = printform.Stream;
                            outputPath = Path.Combine(Path.GetTempPath(), printform.DisplayFileName);
                        }
                    }
                    File.WriteAllBytes(outputPath, content);
                    Process.Start(outputPath);
                }
            }
            catch (Exception es)
            {
                MessageBox.Show("Не удалось показать файл\n\n" + es.Message, "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The cursor is restored in finally, so an error while opening the file does not
                // leave the wait cursor on.
                Cursor = Cursors.Default;
            }
        }
        private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        private void MenuItemTwo_Click(object sender, EventArgs e)
        {
            // When the list is not empty, Current is the row under the binding position.
            if (mediaListBindingSource.Count == 0)
                return;
            if (mediaListBindingSource.Count == 0)
                return;
            MediaRow item = (MediaRow)mediaListBindingSource.Current;
            try
            {
                // These suffixes are checked case-sensitively. A name ending in ".SIG" is
                // therefore written out and opened as an ordinary file.
                if (item.FileName.EndsWith(".sgn") || item.FileName.EndsWith(".sig") || item.FileName.EndsWith(".p7s"))
                {
                    new SertificateView(item.Stream).ShowDialog();
                }
                else
                {
                    string fn = item.FileName;
                    if (item.FileName.EndsWith(".b2l"))
                    {
                        fn = fn + ".xml";
                    }

                    string outputPath = Path.Combine(Path.GetTempPath(), fn.Split('\\').LastOrDefault());
                    File.WriteAllBytes(outputPath, item.Stream);
                    Process.Start(outputPath);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Не удалось показать файл\n\n" + err.Message, "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void MenuItemOne_Click(object sender, EventArgs e)
        {
            new FileInfoForm((MediaRow)mediaListBindingSource.Current).ShowDialog();
        }

        private void buttonScheme_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The menu item's Name decides what is exported: the whole list, or only the selected grid
        /// rows. Any other sender name passes an empty list.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MediaList itemsForPrint = new MediaList();
            ToolStripMenuItem btn = sender as ToolStripMenuItem;

            if (btn == null)
                return;
            if (btn.Name == toolStripMenuItemAll.Name)
            {
                itemsForPrint = mediaList;
            }
            else if (btn.Name == toolStripMenuItemSelected.Name)
            {
                DataGridViewSelectedRowCollection sel = dataGridViewFiles.SelectedRows;
                foreach (DataGridViewRow item in dataGridViewFiles.SelectedRows)
                {
                    // The grid row index is used as the position in the binding source, which
                    // holds only while the grid shows the bound list unsorted and unfiltered.
                    itemsForPrint.Add((MediaRow)mediaListBindingSource[item.Index]);
                }
            }
            new DownloadFiles(DossierRow.Scheme, itemsForPrint).ShowDialog();
        }

        private void dateTimePickerEnd_KeyDown(object sender, KeyEventArgs e)
        {
            DateTimePicker dtp = sender as DateTimePicker;

            // Delete blanks the picker and clears SignDate. Ctrl+X below blanks only the picker's
            // display and leaves SignDate as it was.
            if (e.KeyCode == Keys.Delete)
            {
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = " ";
                DossierRow.SignDate = null;
            }
            else if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.V))
            {
                DateTime dt;
                // Clipboard text is pasted only when it parses as a date. Setting Value raises
                // ValueChanged, which also restores the Short format.
                if (DateTime.TryParse(Clipboard.GetText(), out dt))
                {
                    dtp.Value = dt;
                    if (dtp.Format == DateTimePickerFormat.Custom)
                        dtp.Format = DateTimePickerFormat.Short;
                    e.Handled = true;
                }
            }
            else if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.C))
            {
                Clipboard.SetText(dtp.Value.ToString());
                e.Handled = true;

            }
            else if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.X))
            {
                Clipboard.SetText(dtp.Value.ToString());
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = " ";
                e.Handled = true;
            }

            var dt2 = dtp.Value;
        }

        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dtp = (DateTimePicker)sender;
            dtp.Format = DateTimePickerFormat.Short;
            // A date more than 100 days ahead of now needs confirmation. If it is not confirmed,
            // the date is set to today, which raises this handler again without a second prompt.
            if ((dtp.Value - DateTime.Now).TotalDays > 100 && MessageBox.Show("Введена дата из отдаленного будущего.\nВы уверены в ее правильности?",
                "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                dtp.Value = DateTime.Today;
            }

            // With automatic naming on, the document name is rebuilt from the new date.
            if (checkBoxAutoName.Checked)
                AutoFillDocumentName();
        }


        private void buttonSave_Click(object sender, EventArgs e)
        {

            // The form closes only after a successful save. On failure it stays open so the user
            // can correct the entries.
            if (SaveDocument())
            {
                CheckSignsDate();
                panelAppend.Enabled = true;
                MessageBox.Show("Документ сохранен.", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
                SavedDoc = true;
                Close();
            }
        }
    }
}
