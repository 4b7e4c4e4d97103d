/*
 * Backs the document card's lists and side actions: fetching and deleting enriched signatures in
 * the CryptoPro Archive service for the selected file, placing the document in a nomenclature
 * section, choosing its responsible user, showing its tags and managing its associated documents.
 * Every action is keyed by the card's document id (KiasFlowId or KiasRow.FlowId). After each
 * change, a reload method (DetectNomenclature, GetTagData, GetAssocDocData, GetMediaList) rebinds
 * the affected control from the database. DetectUsers fills UserInfoList and comboBoxUserChange in
 * the same order, and buttonUserChange_Click depends on that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using NLog;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactAssociationDocFlow;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.KIAS;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Core.Arch;
using QuasaNex.Domain.Items.AssociationDocFlow;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.KIAS;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Interface;
using QuasaNex.SearchForm;
using RENBERIO.QuasaNex.CryptoProArchive.Service;

namespace QuasaNex.DossierForms
{
    public partial class KiasDocForm : Form
    {
        /// <summary>
        /// Downloads the signatures of the file selected in the media list from the CryptoPro
        /// Archive service and stores the unpacked archive entries in the database. The wait cursor
        /// set below is restored in the finally block on every return inside the try, including the
        /// silent ones.
        /// </summary>
        private async void DownloadToDbSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // With no current media row, the handler does nothing and shows no message.
                if (mediaListBindingSource?.Current != null)
                {
                    var mediaRow = (MediaRow)mediaListBindingSource.Current;

                    var cpArchFactory = new CryptoProArchFactory();
                    // Finds the archive document id stored for this card's flow and the selected
                    // file. Guid.Empty means the file has no archive record, and the handler ends
                    // without a message.
                    var cryptoProArchId = cpArchFactory.GetCryptoProIdFromDb(KiasFlowId, mediaRow.Id);

                    if (cryptoProArchId != Guid.Empty)
                    {
                        var cpService = new CryptoProArchApi();

                        // When ReadyForAuth returns false, no request is sent and a message about
                        // the address or certificate is shown instead.
                        if (cpService.ReadyForAuth())
                        {
                            // The call returns the archive bytes and an error text. A null or
                            // empty error text counts as success, and the bytes are then unpacked
                            // in memory rather than written to disk.
                            var (item1, item2) = await cpService.GetDocSignaturesIfStatusCorrect(cryptoProArchId.ToString());
                            if (String.IsNullOrEmpty(item2))
                            {
                                var zipList = ZipManager.ExtractArchiveInMemory(item1);

                                // An archive with no entries falls through to the end of the try
                                // without a message, so the user sees only the cursor reset.
                                if (zipList.Any())
                                {
                                    // Each entry's full name inside the archive is kept with its
                                    // bytes, so the saved signatures stay tied to their entry
                                    // paths under the archive id.
                                    var zipFilesWithSigns = new List<(string FileName, byte[] bytes)>();
                                    foreach (var zipStruct in zipList)
                                    {
                                        zipFilesWithSigns.Add((zipStruct.FullName, zipStruct.Bytes));
                                    }

                                    if (zipFilesWithSigns.Any())
                                    {
                                        var cpArchFac = new CryptoProArchFactory();
                                        cpArchFac.SaveDocSignatures(cryptoProArchId, zipFilesWithSigns);

                                        MessageBox.Show(@"Подписи документа из КриптоПро Архив успешно загружены.",
                                            @"Загрузка подписей из КриптоПро Архив", MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                                        return;
                                    }

                                }
                            }
                            else
                            {
                                // The service's error text is shown to the user unchanged.
                                MessageBox.Show(item2, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(@"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                                @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);


                        }
                    }
                }
            }

            catch (Exception exception)
            {
                // Because the awaited call sits inside this try, exceptions raised after the await
                // are also logged here with the generic message instead of escaping the async void
                // handler.
                var message = @"Ошибка при загрузке подписей документа из КриптоПро Архив.";
                _logger.Error(exception, message);
                MessageBox.Show(message, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Deletes the selected file's document from the CryptoPro Archive service and, only after
        /// the service confirms it, deletes the matching local record.
        /// </summary>
        private async void DeleteSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                // The confirmation comes before the cursor change and any lookup, so answering No
                // leaves everything untouched.
                if (MessageBox.Show(@"Вы действительно хотите удалить обогащенные подписи в сервисе ""КриптоПро Архив"" и базе данных программы ""Баланс-2: Архив ЭДО""?",
                    @"Удаление подписей в КриптоПро Архив", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;

                if (mediaListBindingSource?.Current == null)
                {
                    return;
                }

                var mediaRow = (MediaRow)mediaListBindingSource.Current;

                var cpArchFactory = new CryptoProArchFactory();
                var cryptoProArchId = cpArchFactory.GetCryptoProIdFromDb(KiasFlowId, mediaRow.Id);

                // A file with no archive record ends the handler silently, and the finally block
                // restores the cursor.
                if (cryptoProArchId == Guid.Empty)
                {
                    return;
                }

                var cpService = new CryptoProArchApi();

                if (cpService.ReadyForAuth())
                {
                    // The local record is removed only when the service reports the deletion. This
                    // keeps the database link for any document that the service still holds.
                    var (deleted, apiError) = await cpService.DeleteDocument(cryptoProArchId.ToString());
                    if (deleted)
                    {
                        var cpArchFac = new CryptoProArchFactory();
                        cpArchFac.DeleteCpArchiveDoc(cryptoProArchId);

                        MessageBox.Show(@"Подписи файла успешно удалены из КриптоПро Архив.",
                                @"Удаление подписей из КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return;
                    }

                    // When the deletion is not confirmed and there is no error text, the handler
                    // ends with no message.
                    if (String.IsNullOrEmpty(apiError))
                    {
                        return;
                    }

                    MessageBox.Show(@"Ошибка: " + apiError,
                        @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(@"Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).",
                        @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, @"Ошибка при получении истории документа из КриптоПро Архив.");
                MessageBox.Show(@"Ошибка при получении истории документа из КриптоПро Архив.",
                    @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds the card's document to a nomenclature section that the user picks in
        /// NomenclatureFindForm, then refreshes the section text box.
        /// </summary>
        private void buttonNomencAdd_Click(object sender, EventArgs e)
        {
            // Loads the document ids of all nomenclature entries under default criteria and stops
            // if this card's id is among them. As a result, this button never adds a second
            // section for a document that already has one.
            if (new NomenclatureStoryFactory().FetchNomencDocIds(new NomenclatureCriteria()).Any(a => a == KiasFlowId))
            {
                MessageBox.Show(@"Данный документ уже содержится в одном из разделов номенклатуры.",
                @"Проверка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var form = new NomenclatureFindForm(KiasFlowId, null);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The form's ReturnValue is used as the section id. The remark and UserId record
                // the current user, and InDate takes local time.
                var nomenclatureId = form.ReturnValue;
                var item = new NomenclatureStoryRow
                {
                    DocFlowId = KiasFlowId,
                    NomenclatureId = nomenclatureId,
                    InDate = DateTime.Now,
                    Remark = @"Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                    UserId = SecContext.Obj.CurrentUser.UserId
                };

                // The text box is refreshed only when SetNomenclature returns a positive count.
                if (new NomenclatureStoryFactory().SetNomenclature(item, false) > 0)
                {
                    DetectNomenclature();
                }
            }
        }

        /// <summary>
        /// Joins every section of this document as "Year; Index Name;" into one string and trims
        /// the trailing separators. For example, entries (Y1, I1, N1) and (Y2, I2, N2) become "Y1;
        /// I1 N1;Y2; I2 N2". An empty list gives an empty string.
        /// </summary>
        private void DetectNomenclature()
        {
            var list = new NomenclatureFactory().GetNomenclatureList(KiasFlowId);

            textBoxNomencIdx.Text = textBoxNomencIdx != null
                ? list.Aggregate(string.Empty, (o, a) => o + $"{a.Year}; {a.IndexNmc} {a.Name};").TrimEnd(';')
                : string.Empty;
        }

        /// <summary>
        /// The No button is the default (Button2), so pressing Enter does not remove the document.
        /// The text box is refreshed only when RemoveNomeclatureDoc returns true.
        /// </summary>
        private void buttonNomencRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(@"Исключить документ из номенклатуры дел?",
                @"Исключение документа", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                if (new NomenclatureStoryFactory().RemoveNomeclatureDoc(KiasFlowId))
                {
                    DetectNomenclature();
                }
            }
        }

        /// <summary>
        /// Fills UserInfoList sorted by DisplayAttribute and adds the combo items in exactly that
        /// order, so a combo index equals a list index. buttonUserChange_Click depends on this
        /// alignment.
        /// </summary>
        private void DetectUsers()
        {
            UserInfoList = new UserFactory().GetUserInfoList().OrderBy(o => o.DisplayAttribute).ToList();

            comboBoxUserChange.Items.Clear();

            foreach (var userInfo in UserInfoList)
            {
                comboBoxUserChange.Items.Add(userInfo.DisplayAttribute);
            }

            if (KiasRow.UserId.HasValue)
            {
                var info = UserInfoList.FirstOrDefault(f => f.UserId == KiasRow.UserId);
                // If the assigned user is not in the list, FirstOrDefault yields null, IndexOf
                // returns -1, and the combo is left with no selection.
                comboBoxUserChange.SelectedIndex = UserInfoList.IndexOf(info);
            }

            if (KiasRow.LoadUserId.HasValue)
            {
                var info = UserInfoList.FirstOrDefault(f => f.UserId == KiasRow.LoadUserId);
                // The loading user's name is shown when found; otherwise the text box is left
                // empty.
                textBoxLoadUser.Text = info?.DisplayAttribute;
            }
        }

        /// <summary>
        /// Saves the user picked in the combo as the document's user. When nothing is selected,
        /// null is passed as the user id.
        /// </summary>
        private void buttonUserChange_Click(object sender, EventArgs e)
        {
            int? userId = null;
            if (comboBoxUserChange.SelectedIndex >= 0)
            {
                // The combo index maps directly into UserInfoList because DetectUsers filled both
                // in the same order. ElementAtOrDefault yields null for an index outside the list.
                var user = UserInfoList.ElementAtOrDefault(comboBoxUserChange.SelectedIndex);
                userId = user?.UserId;
            }

            DocFlowFactory.ChangeUserId(KiasFlowId, userId);
        }

        /// <summary>
        /// Toggles the dossier panel between its base height and 120 pixels taller. With
        /// TopPanelHeigt 200: height 200 becomes 320, and 320 (or any other value) goes back to
        /// 200.
        /// </summary>
        private void buttonExpand_Click(object sender, EventArgs e)
        {
            panelDossier.Height = TopPanelHeigt == panelDossier.Height ? TopPanelHeigt + 120 : TopPanelHeigt;
        }

        /// <summary> Правый клик мыши на таблице тегов </summary>
        private void dataGridViewTag_CellContextMenuStripNeeded(object sender,
            DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // A new one-item menu is built on each right-click and shown at the mouse position,
            // converted to the grid's client coordinates. The item opens the tag form.
            new ContextMenuStrip
            {
                Items =
                {
                    {
                        "Теги – дополнительные атрибуты документа",
                        null, TagFormHandler
                    }
                }
            }.Show(dataGridViewTag, dataGridViewTag.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Opens the tag form through the ITagDocumentService resolved from the container, then
        /// reloads the tag grid. Failures are logged and shown with the exception text appended.
        /// </summary>
        private void TagFormHandler(object sender, EventArgs e)
        {
            try
            {
                var tagDocumentService = ServiceLocator.Container.Resolve<ITagDocumentService>();
                tagDocumentService.ShowTagsForm(KiasRow.FlowId);

                // Reloads after ShowTagsForm returns, so the grid reflects whatever the form
                // saved.
                GetTagData();
            }
            catch (Exception exception)
            {
                const string message = "Ошибка при получении списка тегов";
                _logger.Error(exception, message);
                MessageBox.Show(message + $":\n\n{exception.Message}", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void GetTagData()
        {
            // Tags are sorted by name and copied into a list before binding, so grid row indexes
            // match bindingSourceTag indexes in CellFormatting.
            bindingSourceTag.DataSource = new TagFactory().GetAllTagRelDoc(KiasRow.FlowId, "").OrderBy(o => o.TagName).ToList();
        }


        /// <summary>
        /// Replaces the text of column 1 according to the tag type of the row's TagRelDocumentEdit
        /// item. Rows bound to other item types keep the grid's default formatting.
        /// </summary>
        private void dataGridViewTag_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                if (bindingSourceTag[e.RowIndex] is TagRelDocumentEdit item)
                {
                    if (item.TypeOfTag == TagType.Logik)
                    {
                        e.Value = @"";
                    }
                    else if (item.TypeOfTag == TagType.String)
                    {
                        e.Value = item.TagValue ?? "";
                    }
                    else if (item.TypeOfTag == TagType.Decimal)
                    {
                        // A decimal tag with no value shows an empty cell.
                        if (!item.TagDecimalValue.HasValue)
                        {
                            e.Value = @"";
                        }
                        else
                        {
                            var d = item.TagDecimalValue.Value;
                            // Whole decimals drop their fraction digits: 5.00 shows as "5", while
                            // 2.50 shows as "2.50" in the current culture's format.
                            e.Value = d % 1 == 0 ? d.ToString("F0") : d.ToString();    
                        }                        
                    }
                    else if (item.TypeOfTag == TagType.DateType)
                    {
                        // Dates are shown day first, for example 07.03.2021, and a missing date
                        // shows an empty cell.
                        e.Value = item.TagTimestampValue?.ToString(@"dd.MM.yyyy") ?? "";
                    }

                    // Setting FormattingApplied stops the grid from formatting the value again. It
                    // is set for every TagRelDocumentEdit row, including tag types that none of
                    // the branches handle, whose value passes through unchanged.
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// Applies the same column 1 rules as dataGridViewTag_CellFormatting, so any change to
        /// those rules has to be made in both methods to keep the tag text the same.
        /// </summary>
        private void dataGridViewTag_CellFormatting_1(object sender, DataGridViewCellFormattingEventArgs e)
        {

            if (e.ColumnIndex == 1)
            {
                if (bindingSourceTag[e.RowIndex] is TagRelDocumentEdit item)
                {
                    if (item.TypeOfTag == TagType.Logik)
                    {
                        e.Value = @"";
                    }
                    else if (item.TypeOfTag == TagType.String)
                    {
                        e.Value = item.TagValue ?? "";
                    }
                    else if (item.TypeOfTag == TagType.Decimal)
                    {
                        if (!item.TagDecimalValue.HasValue)
                        {
                            e.Value = @"";
                        }
                        else
                        {
                            var d = item.TagDecimalValue.Value;
                            e.Value = d % 1 == 0 ? d.ToString("F0") : d.ToString();
                        }
                    }
                    else if (item.TypeOfTag == TagType.DateType)
                    {
                        e.Value = item.TagTimestampValue?.ToString(@"dd.MM.yyyy") ?? "";
                    }

                    e.FormattingApplied = true;
                }
            }
        }

        #region Обработка команд при нажатии кнопки delete в форме календаря

        private void dateTimePickerLimitDate_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// On Delete, the picker is switched to a custom format of a single space so that it
        /// displays blank. These lines change only the display; the picker's Value is not altered.
        /// </summary>
        private void dateTimePickerLimitDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is DateTimePicker dtp))
            {
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                dtp.Format = DateTimePickerFormat.Custom;
                dtp.CustomFormat = " ";
            }
        }

        #endregion

        /// <summary>
        /// Builds the associated-documents menu for each right-click. Row-header clicks (column -1)
        /// get no menu, and header-row clicks (row -1) get only the two add items.
        /// </summary>
        private void dataGridViewAssocDoc_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            if (e.ColumnIndex == -1)
            {
                return;
            }

            var msMain = new ContextMenuStrip();
            msMain.Items.Add(
                new ToolStripMenuItem("Добавить связанные документы из режима поиска", null, FindAddAssocDos_Click));

            // The clipboard item is enabled only when the clipboard text parses as a list of ids
            // separated by ';'.
            msMain.Items.Add(new ToolStripMenuItem("Добавить связанные документы из буфера обмена", null,
                    AddAssocDos_Click)
            { Enabled = CheckClipboard() });

            if (e.RowIndex >= 0)
            {
                msMain.Items.Add(new ToolStripSeparator());
                msMain.Items.Add(new ToolStripMenuItem("Удалить выделенные документы из списка", null,
                    RemoveAssocDos_Click)
                { Visible = bindingSourceAssocDoc.Count >= 0 });
                // The merge item is offered only for a row that is not the card's own document.
                // The row's data item is stored in the menu item's Tag for UnionAssocDos_Click.
                if (NotIsSame(e.RowIndex))
                {
                    msMain.Items.Add(new ToolStripSeparator());
                    msMain.Items.Add(new ToolStripMenuItem("Объединить выбранный из списка документ с открытым в карточке", null,
                        UnionAssocDos_Click) { Tag = dataGridViewAssocDoc.Rows[e.RowIndex].DataBoundItem });
                }
                msMain.Items.Add(new ToolStripSeparator());

                // Selecting the clicked row lets the remove item act on it even when the user did
                // not left-click it first.
                dataGridViewAssocDoc.Rows[e.RowIndex].Selected = true;
            }

            e.ContextMenuStrip = msMain;
        }

        private void UnionAssocDos_Click(object sender, EventArgs e)
        {
            // Acts on the right-clicked row, which the context menu handler stored in the item's Tag.
            if (!((sender as ToolStripMenuItem)?.Tag is DocFlowBriefDataExp row))
            {
                return;
            }

            // No (Button2) is the default, so a stray Enter does not start the merge.
            var startRes = MessageBox.Show("Будет произведено объединение документов.\n" +
                $@"При этом документ {row.DocName} будет помечен как удаленный и исключен из списка связанных документов.",
                @"Объединение документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2);

            if (startRes != DialogResult.Yes)
            {
                return;
            }

            // The other document's files are copied into this card first. Only if CopyMedia
            // returns true is that document marked as archived and dropped from the association,
            // so a failed copy leaves both documents as they were.
            var mediaList = new MediaFactory().FetchMediaList(row.DocFlowId);
            if (new MediaFactory().CopyMedia(mediaList, KiasRow.FlowId))
            {
                var assDoc = new FactoryKiasDocuments().GetKiasFlow(row.DocFlowId);
                assDoc.IsArchive = true;
                new FactoryKiasDocuments().UpdateKiasDocument(assDoc);

                new AssociationDocFlowRelFactory().RemoveAssociation(KiasRow.FlowId, new[] { row.DocFlowId });

                // Both grids are reloaded because the association list and this card's files have
                // both changed.
                GetAssocDocData();
                GetMediaList();
            }
        }

        /// <summary>
        /// Reloads this card's files into the mediaList field and the media grid, then rebinds the
        /// dossier source to KiasRow.
        /// </summary>
        private void GetMediaList()
        {
            mediaList = new MediaFactory().FetchMediaListDossier(KiasFlowId);
            mediaListBindingSource.DataSource = mediaList;
            dossierRowBindingSource.DataSource = KiasRow;
        }

        /// <summary>
        /// Returns true when the row's document differs from the card's. It also returns true when
        /// the row's item is not a DocFlowBriefDataExp, because a null id never equals FlowId.
        /// </summary>
        private bool NotIsSame(int rowIndex)
        {
            return (dataGridViewAssocDoc.Rows[rowIndex].DataBoundItem as DocFlowBriefDataExp)?.DocFlowId != KiasRow.FlowId;
        }

        /// <summary>
        /// Opens the search form in return mode and listens for its returned ids only while the
        /// dialog is open. The handler is detached after ShowDialog returns.
        /// </summary>
        private void FindAddAssocDos_Click(object sender, EventArgs e)
        {
            var f = new FileFindForm { ReturnMode = true };
            f.ItemsHasBeenReturned += Find_ItemsHasBeenReturned;
            f.ShowDialog();
            f.ItemsHasBeenReturned -= Find_ItemsHasBeenReturned;
        }

        /// <summary>
        /// Appends the returned ids only when the search ended with OK and returned at least one
        /// id. Any exception from AppendDocs is caught here and not reported.
        /// </summary>
        private void Find_ItemsHasBeenReturned(object sender, FileFindItemEventArgs e)
        {
            if (e.Result == DialogResult.OK && e.DocFlowIds.Count > 0)
            {
                try
                {
                    AppendDocs(e.DocFlowIds.ToArray());
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Returns true when every ';'-separated entry of the clipboard text parses as a long. For
        /// example, "12;34;" gives 12 and 34, so true, and "12;ab" throws, so false. Empty
        /// clipboard text has no entries and also gives true.
        /// </summary>
        private bool CheckClipboard()
        {
            try
            {
                Clipboard.GetText().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new List<long>(), (o, a) => { o.Add(long.Parse(a)); return o; });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Collects the DocFlowId of every selected row, asks for confirmation, removes those ids
        /// from this card's association and reloads the grid.
        /// </summary>
        private void RemoveAssocDos_Click(object sender, EventArgs e)
        {
            long[] ids = dataGridViewAssocDoc.SelectedRows.Cast<DataGridViewRow>()
                .Select(s => (s.DataBoundItem as DocFlowBriefDataExp).DocFlowId).ToArray();

            if (ids != null && MessageBox.Show(@"Удалить выделенные документы из списка?", @"Связанные документы",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                new AssociationDocFlowRelFactory().RemoveAssociation(KiasRow.FlowId, ids);
                GetAssocDocData();
            }
        }

        /// <summary>
        /// Reads ids from the clipboard and adds those accepted by CheckIncluding to this card's
        /// association. The card's existing association is updated, or a new one is created if none
        /// exists. Any failure, including a clipboard entry that is not a number, ends the method
        /// without a message.
        /// </summary>
        private void AddAssocDos_Click(object sender, EventArgs e)
        {
            try
            {
                long[] ids = Clipboard.GetText().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new List<long>(), (o, a) => { o.Add(long.Parse(a)); return o; }).ToArray();

                // Adds the card's own id and removes duplicates. For example, clipboard "5;7;5"
                // with FlowId 9 gives 5, 7, 9.
                ids = ids.Concat(new[] { KiasRow.FlowId }).Distinct().ToArray();

                var objs = new AssociationDocFlowRelFactory().CheckIncluding(ids);

                var assDocFact = new AssociationDocFlowFactory();
                // GetAssocDocData sets the data source to null when the card has no association.
                // The branch therefore depends on whether a list is currently bound: a bound list
                // updates the existing association, and anything else creates a new one.
                if (bindingSourceAssocDoc.DataSource is List<DocFlowBriefDataExp>)
                {
                    // New member rows point at the Id of the association fetched for this card, so
                    // UpdateAssociation adds them to that association.
                    AssocationDocFlowRow assDoc = assDocFact.Fetch(KiasRow.FlowId).FirstOrDefault();
                    var row = new AssocationDocFlowRow { DocFlowId = KiasRow.FlowId, Name = KiasRow.DocNo };

                    foreach (long o in objs)
                    {

                        row.RelRows.Add(new AssociationDocFlowRelRow
                        {
                            AssociationId = assDoc.Id,
                            DocFlowId = o
                        });
                    }
                    assDocFact.UpdateAssociation(row);

                    GetAssocDocData();
                }
                else
                {
                    // A new association is named after the card's document number. Its member rows
                    // carry no AssociationId, and SetAssociation receives all of them together.
                    var row = new AssocationDocFlowRow { DocFlowId = KiasRow.FlowId, Name = KiasRow.DocNo };

                    foreach (long o in objs)
                    {
                        row.RelRows.Add(new AssociationDocFlowRelRow
                        {
                            DocFlowId = o
                        });
                    }

                    // The card's own document is listed as a member of the new association
                    // unless the check above already returned it.
                    if (!objs.Contains(KiasRow.FlowId))
                    {
                        row.RelRows.Add(new AssociationDocFlowRelRow
                        {
                            DocFlowId = KiasRow.FlowId
                        });
                    }

                    assDocFact.SetAssociation(row);
                    GetAssocDocData();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the first association that Fetch returns for this card and binds brief data for
        /// all its member documents. When there is no association, the grid's data source is set to
        /// null, and AddAssocDos_Click relies on this state.
        /// </summary>
        private void GetAssocDocData()
        {
            var assocRow = new AssociationDocFlowFactory().Fetch(KiasRow.FlowId).FirstOrDefault();
            if (assocRow == null)
            {
                bindingSourceAssocDoc.DataSource = null;
                return;
            }
            var ids = assocRow.RelRows.Select(s => s.DocFlowId).ToArray();
            var list = new DocFlowFactory().GetDocumentBriefDataExp(ids);

            bindingSourceAssocDoc.DataSource = list;
        }
    }
}
