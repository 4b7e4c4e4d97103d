/*
 * Keeps the document form's file list and saves the document record. SortFnsMediaList rebuilds
 * mediaList in place so that content files sit next to their detached signatures, and
 * UpdateMediaGrid refetches the list, sorts it and rebinds the grid. ShowDocument opens a selected
 * file through the shell, with special handling for signature and power-of-attorney XML files.
 * SaveDocument copies the owner and combo selections into KiasRow, then SaveKias persists and logs
 * the record; CheckSignsDate unlinks certificates or reloads signature data depending on whether
 * any root file has a matching signature.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Helpers;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Forms;
using QuasaNex.Forms.DossierForms;
using QuasaNex.Interface;
using QuasaNex.Scheme;
using QuasaNex.UserActivity.Logger;
using QuasaNex.Domain.Items.KIAS;
using RalleRo.Data.Factories.FactCertificate;
using RalleRo.Data.Factories.SignaturesActions;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.DocumentType;

namespace QuasaNex.DossierForms
{
    // ReSharper disable once InconsistentNaming
    public partial class KiasDocForm : Form
    {
        /// <summary>
        /// Builds the new order in groups: ordinary content files, each followed by every .sig
        /// whose content matches; office files paired with their matching signatures; receipts in
        /// prefix order, each with its name-matched signature and its linked notices; leftover
        /// notices that have a signature; then unpaired notices, unpaired receipts, unused
        /// signatures and unpaired office files; all PDFs come last.
        /// </summary>
        private void SortFnsMediaList()
        {
            // The array order sets the receipt order, and each prefix contributes at most the
            // first file whose upper-cased name starts with it.
            string[] nsorders = new string[] { "KV_NO", "IV_NORAS", "KV_NONDS", "IV_NONDS", "PD_NORA", "PD_NONDS" };

            // Sorting by LoadDate makes signature output follow load order in the pairing loops
            // below.
            var signs = mediaList.Where(x => SignFilesHelper.IsSingFileExist(x.Stream)).OrderBy(x => x.LoadDate).ToList();
            var main = mediaList.Where(x => !SignFilesHelper.IsSingFileExist(x.Stream)).ToList();
            var kvit = new List<MediaRow>();
            foreach (var item in nsorders)
            {
                var med = mediaList.FirstOrDefault(x => x.DisplayFileName.ToUpper().StartsWith(item));
                if (med != null)
                {
                    kvit.Add(med);
                }
            }
            
            // izv and pdf are deferred queries, so every Contains call re-runs them against
            // mediaList; this stays correct only because mediaList is not changed until the Clear
            // further down, after the last enumeration.
            var izv = mediaList.Where(x => x.DisplayFileName.ToUpper().StartsWith("NO_IZV"));

            var pdf = mediaList.Where(x => x.DisplayFileName.ToUpper().EndsWith("PDF"));
            // The ?? "" covers a name with no extension, so the lookup never receives null.
            var officeFiles = mediaList.Where(x => XmlFnsPfrExtract.ExtensionsOffice.Contains(Path.GetExtension(x.DisplayFileName.ToLower()) ?? "")).ToList();

            var sorted = new List<MediaRow>();
            var usedsig = new List<MediaRow>();
            var usedother = new List<MediaRow>();
            // A content file gets every signature whose content matches it, so a file with several
            // signatures is followed by all of them.
            foreach (var item in main.Where(x => !pdf.Contains(x) && !officeFiles.Contains(x) && !kvit.Contains(x) && !izv.Contains(x)))
            {
                sorted.Add(item);
                foreach (var osig in signs.Where(x => x.DisplayFileName.EndsWith(".sig")))
                {
                    if (SignFilesHelper.SignMatch(item.Stream, osig.Stream))
                    {
                        sorted.Add(osig);
                        usedsig.Add(osig);
                    }
                }
            }
            // Signatures form the outer loop, so office/signature pairs come out in signature
            // load-date order rather than in office-file order.
            foreach (var osig in signs.Where(x => x.DisplayFileName.EndsWith(".sig")))
            {
                foreach (var os in officeFiles)
                {
                    if (SignFilesHelper.SignMatch(os.Stream, osig.Stream))
                    {
                        sorted.AddRange(new List<MediaRow> { os, osig });
                        usedother.Add(os);
                        usedsig.Add(osig);
                    }
                }
            }

            foreach (var item in kvit)
            {
                // A receipt's signature is found by name, not content: the receipt name with
                // underscores removed must appear inside the signature's name, e.g. "KV_NO.xml"
                // looks for "KVNO.xml".
                var s = signs.FirstOrDefault(o => o.DisplayFileName.Contains(item.DisplayFileName.Replace("_", string.Empty)));
                if (s != null)
                {
                    sorted.AddRange(new List<MediaRow> { item, s });
                    usedother.Add(item);
                    usedsig.Add(s);
                }
                // Notices are linked only when the receipt name equals a prefix plus ".XML",
                // ignoring case; e.g. "kv_no.xml" gives "KVNO", and notices whose name contains
                // "KVNO" (case-sensitive) are placed after it, but only if they have a
                // name-matched signature.
                var izvloc = nsorders.FirstOrDefault(x => item.DisplayFileName.ToUpper().Equals(x + ".XML"))?.Replace("_", string.Empty);
                foreach (var izvfor in izv.Where(x => izvloc != null && x.DisplayFileName.Contains(izvloc)))
                {
                    var ss = XmlFnsPfrExtract.ParseFnsDoc(izvfor.Stream);
                    var si = signs.FirstOrDefault(o => o.DisplayFileName.Contains(izvfor.DisplayFileName.Replace("_", string.Empty)));
                    if (si != null)
                    {
                        sorted.AddRange(new List<MediaRow> { izvfor, si });
                        usedother.Add(izvfor);
                        usedsig.Add(si);
                    }
                }
            }

            // Picks up notices not tied to any receipt that still have a signature found by the
            // same underscore-stripped name rule.
            foreach (var izvfor in izv.Where(x => !usedother.Contains(x)))
            {
                var si = signs.FirstOrDefault(o => o.DisplayFileName.Contains(izvfor.DisplayFileName.Replace("_", string.Empty)));
                if (si != null)
                {
                    sorted.AddRange(new List<MediaRow> { izvfor, si });
                    usedother.Add(izvfor);
                    usedsig.Add(si);
                }
            }

            sorted.AddRange(izv.Where(x => !usedother.Contains(x)));
            // The main.Contains check keeps receipts that are themselves signature files out of
            // this group; those fall into the unused-signature group next.
            sorted.AddRange(kvit.Where(x => main.Contains(x) && !pdf.Contains(x) && !officeFiles.Contains(x) && !usedother.Contains(x)));
            sorted.AddRange(signs.Where(x => !usedsig.Contains(x)));
            sorted.AddRange(officeFiles.Where(x => !usedother.Contains(x)));

            sorted.AddRange(pdf);

            // Clearing and refilling keeps the same list instance, so anything already holding
            // mediaList sees the new order.
            mediaList.Clear();
            foreach (var item in sorted)
            {
                mediaList.Add(item);
            }
        }

        /// <summary>
        /// Returns the first substring shaped like two digits, two digits, four digits, a space and
        /// a time; each unescaped dot matches any character, so other separators pass too. Parsing
        /// uses the current culture, and when nothing matches or parsing fails the result is
        /// default(DateTime).
        /// </summary>
        private DateTime SortedSignData(string fileType)
        {
            string strregex = @"\d{2}.\d{2}.\d{4} \d{2}:\d{2}:\d{2}";
            Regex myRegex = new Regex(strregex, RegexOptions.None);
            string strTargetString = fileType;
            Match myMatch = myRegex.Match(strTargetString);
            string str = myMatch.Value;
            DateTime dttemp;
            if (DateTime.TryParse(str, out dttemp))
            {
                return dttemp;
            }
            else
            {
                return new DateTime();
            }
        }

        private void DossierEdit_Load(object sender, EventArgs e)
        {
        }

        public void FocusRow(long rowId)
        {
            // FindIndex gives -1 when no row has the id.
            mediaListBindingSource.Position = mediaList.FindIndex(f => f.Id == rowId);
        }

        /// <summary>
        /// Rejects a missing or zero owner, then updates the record, writes an edit entry to the
        /// user-action log with the number and date (or a placeholder when there is no date),
        /// refreshes the form and sets the indicator image by whether any file has non-empty
        /// InnerText. Errors are shown and give false.
        /// </summary>
        public bool SaveKias()
        {
            // Commits pending edits from the bound controls into KiasRow before the owner check
            // reads it.
            dossierRowBindingSource.EndEdit();
            if (KiasRow.OrganizationId == null || KiasRow.OrganizationId == 0)
            {
                MessageBox.Show("Не заполнено значение владельца документа", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            try
            {
                new FactoryKiasDocuments().UpdateKiasDocument(KiasRow);
                UserActionLogger.Obj.Write(UserActionType.EditDocument,
                    $"Обновление скан-копии или документа с диска ({KiasRow.DocNo} от {(KiasRow.DocDate.HasValue ? KiasRow.DocDate.Value.ToString("dd.MM.yyyy HH:mm:ss") : "<дата неизвестна>")} {string.Empty})");
                Refresh();
                labelIsInnerText.Image = mediaList.Any(a => !(string.IsNullOrEmpty(a.InnerText)))
                    ? Properties.Resources.Added_circle_blue32x32
                    : Properties.Resources.Circle_cross_blue32x32;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void UpdateMediaGrid()
        {
            // The position is saved before the list is replaced, because rebinding resets the
            // binding source position.
            int curr = mediaListBindingSource.Position;
            // Fetches by KiasFlowId and sorts with SortMediaList, not SortFnsMediaList.
            mediaList = new MediaFactory().FetchMediaListDossier(KiasFlowId);
            SortMediaList();
            mediaListBindingSource.DataSource = mediaList;
            if (curr >= 0)
            {
                mediaListBindingSource.Position = curr;
            }
        }

        private void buttonAppend_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void ButtonUpload_Click(object sender, EventArgs e)
        {
            DownloadFiles f = new DownloadFiles(KiasRow.Scheme, mediaList);
            f.ShowDialog();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
        }

        #region Подписи или контрактный лист

        /// <summary>
        /// Acts only when the grid has more than one row and the user confirms. Root files are
        /// skipped with a message, and any failure on one row is swallowed so the remaining rows
        /// are still processed.
        /// </summary>
        private void RemoveFiles()
        {
            if (dataGridViewFiles.RowCount > 1)
            {
                DataGridViewSelectedRowCollection cells = dataGridViewFiles.SelectedRows;
                if (MessageBox.Show($"Выбрано для удаления относяшихся к документу файлов: {cells.Count}.\nПродолжить?",
                    "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                    DialogResult.Yes)
                {
                    var removed = new List<long>();
                    foreach (DataGridViewRow item in cells)
                    {
                        try
                        {
                            var medRow = ((MediaList)mediaListBindingSource.DataSource).FirstOrDefault(f =>
                                f.Id == ((MediaRow)item.DataBoundItem).Id);

                            if (medRow.DocRoot)
                            {
                                MessageBox.Show("Главный файл документа не может быть удален", "Информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                continue;
                            }

                            var mf = new MediaFactory();
                            mf.RemoveMedia(medRow.Id);
                            removed.Add(medRow.Id);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (!string.IsNullOrEmpty(KiasRow.Scheme))
                    {
                        // Only ids that were actually removed are stripped from the scheme tree,
                        // which is then saved under the flow id.
                        KiasRow.Scheme = (SchemeTree.RemoveFileId(KiasRow.Scheme, removed.ToArray()));
                        var dfw = new ScanFlowFactory();
                        dfw.SetDossierScheme(KiasRow.FlowId, KiasRow.Scheme);
                    }
                    UpdateMediaGrid();
                }
            }
        }

        #endregion

        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (mediaListBindingSource.Count == 0) return;
            // Moves the binding position to the clicked row so Current refers to it.
            mediaListBindingSource.Position = e.RowIndex;
            MediaRow media = (MediaRow)mediaListBindingSource.Current;
            ShowDocument(media);
        }

        /// <summary>
        /// Picks one of three paths: signature files go to VerifSign(true); "ON_DOVBB…xml" files
        /// open a lookup address built from the GUID and the two INN attributes read from the XML;
        /// everything else is written to the temp folder and opened with its associated program.
        /// </summary>
        private void ShowDocument(MediaRow media)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                string filename = media.FileName;
                // ContentType is trimmed of dots, so ".sig" and "sig" compare the same against the
                // extension list.
                if (Constants.DigSignatureExtention.Contains(media.ContentType.Trim('.')))
                {
                    VerifSign(true);
                }
                else if ((filename.ToUpper().StartsWith("ON_DOVBB")) && (filename.ToUpper().EndsWith(".XML")))
                {
                    var s = XmlM4DExtract.GetXmlM4DAttribute(media.Stream);
                    Process.Start(s.Source + @"/EMCHD/get-info?guid=" + s.M4DGuid + @"&innP=" + s.InnPrincipal + @"&innR=" +
                                  s.InnConfidant);
                }
                else
                {
                    if (media.FileName.EndsWith(".b2l"))
                    {
                        // Adding ".xml" to a .b2l name makes the shell open it with the XML
                        // handler.
                        filename += ".xml";
                    }

                    // Only the part after the last backslash is kept, so stored paths do not
                    // create folders under the temp directory.
                    string tempPath = Path.Combine(Path.GetTempPath(),
                        Path.GetFileName(filename.Split(Convert.ToChar("\\")).LastOrDefault() ?? string.Empty));
                    byte[] arr = media.Stream;
                    // For UPD files and root XML files, the file whose display name starts with
                    // "печатная форма" is shown instead when one exists.
                    if (FileHelper.IsUpd(media.DisplayFileName, false) || (media.DocRoot && media.ContentType.ToLower().TrimStart('.') == "xml"))
                    {
                        var htm = ((MediaList)mediaListBindingSource.DataSource).FirstOrDefault(f =>
                            f.DisplayFileName.ToLower().StartsWith("печатная форма"));
                        if (htm != null)
                        {
                            arr = htm.Stream;
                            tempPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(htm.DisplayFileName));
                        }
                    }

                    // Any earlier temp file with the same name is overwritten.
                    File.WriteAllBytes(tempPath, arr);
                    Process.Start(tempPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Не удалось показать файл\n\n" + ex.Message, "Ошибка просмотра", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every path, so the wait cursor is reset even after an error.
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
            if (mediaListBindingSource.Count == 0) return;
            MediaRow media = (MediaRow)mediaListBindingSource.Current;
            ShowDocument(media);
        }

        private void MenuItemOne_Click(object sender, EventArgs e)
        {
            FileInfoForm iForm = new FileInfoForm((MediaRow)mediaListBindingSource.Current);
            iForm.ShowDialog();
        }


        private void buttonScheme_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// The sender's Name chooses the set: "All" hands over mediaList itself, "Selected"
        /// collects the selected grid rows, and any other name does nothing.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            var selectedMedia = new MediaList();
            var selected = sender as ToolStripMenuItem;

            if (selected == null) return;
            if (selected.Name == "toolStripMenuItemAll")
            {
                selectedMedia = mediaList;
            }
            else
            {
                if (selected.Name == "toolStripMenuItemSelected")
                {
                    foreach (DataGridViewRow f in dataGridViewFiles.SelectedRows)
                    {
                        // The grid row index is used to index the binding source, so grid order
                        // must match the binding source order.
                        selectedMedia.Add((MediaRow)mediaListBindingSource[f.Index]);
                    }
                }
                else
                    return;
            }
            new DownloadFiles(KiasRow.Scheme, selectedMedia).ShowDialog();
        }

        private void dateTimePickerEnd_ValueChanged(object sender, EventArgs e)
        {
            var dtp = (DateTimePicker)sender;
            dtp.Format = DateTimePickerFormat.Short;
            // A date more than 100 days ahead needs confirmation; on refusal it resets to today,
            // and the resulting ValueChanged call passes because today is within range.
            if (((dtp.Value - DateTime.Now).TotalDays > 100) && (MessageBox.Show("Введена дата из отдаленного будущего.\nВы уверены в ее правильности?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes))
            {
                dtp.Value = DateTime.Today;
                return;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (SaveDocument())
            {
                MessageBox.Show("Документ сохранен.", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // SavedDoc is set only on a successful save, just before the form closes.
                SavedDoc = true;
                this.Close();
            }
        }

        /// <summary>
        /// Being async void, it cannot be awaited by callers, and exceptions are logged inside it.
        /// It looks for a root file that has any content-matched signature; with none, the
        /// certificate link for the flow is removed, otherwise signature data for the flow is
        /// loaded with a progress object nobody reads and a token that cannot be cancelled.
        /// </summary>
        private async void CheckSignsDate()
        {
            try
            {
                var fact = new CertificateFactory();
                var signExist = false;
                foreach (var main in mediaList.Where(w => w.DocRoot))
                {
                    // Here the content type is lower-cased but not trimmed of dots, unlike the
                    // check in ShowDocument.
                    signExist = mediaList.Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.ToLower()))
                        .Any(a => SignFilesHelper.SignMatch(main.Stream, a.Stream));
                    // One matching root file is enough, so the search stops there.
                    if (signExist) break;
                }

                if (!signExist)
                {
                    fact.RemoveLinkCertificateToDoc(KiasRow.FlowId);
                }
                else
                {
                    await SignaturesActions.LoadA(new long[] { KiasRow.FlowId }, new Progress<int>(), new CancellationToken());
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }
        }

        private bool SaveDocument()
        {
            // The owner is checked here against _orgId, and SaveKias checks it again on KiasRow
            // after the copy.
            if (_orgId == null || _orgId == 0)
            {
                MessageBox.Show("Не заполнено значение владельца документа", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            KiasRow.OrganizationId = _orgId.Value;
            KiasRow.DocTypeGenId = ((GeneralDocType)comboBoxDocType.Items[comboBoxDocType.SelectedIndex]).Id;
            KiasRow.DepartmentId = ((GeneralDepart)comboBoxDepart.Items[comboBoxDepart.SelectedIndex]).Id;
            if (comboBoxUserChange.SelectedIndex >= 0)
            {
                // The user combo index also indexes UserInfoList; an index outside that list
                // leaves UserId null.
                KiasRow.UserId = UserInfoList.ElementAtOrDefault(comboBoxUserChange.SelectedIndex)?.UserId ?? null;
            }
            else
            {
                KiasRow.UserId = null;
            }
            
            return SaveKias();
        }
    }
}
