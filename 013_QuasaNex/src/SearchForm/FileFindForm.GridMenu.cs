/*
 * Builds the right-click menu for the document search grid and runs its commands on the selected
 * rows. The commands mark or unmark documents for removal, add them to a removal act, export print
 * copies, copy document ids, toggle selection, add tags, sign scans, and send to or fetch from
 * CryptoPro Archive. The mouse-down handler creates a new ContextMenuStrip on each right click. It
 * sets each item's text, visibility and enabled state from the current selection and from the
 * LocalSettings and ApplicationProperty flags, then wires the item to one of the click handlers
 * below. Most handlers read the FindFileRow objects bound to the selected rows of dataGridViewDocs
 * and pass their DocFlowId values to factories, services or dialogs. Changes to archive state are
 * saved through DocFlowFactory first and then copied onto the rows' IsArchive, so the grid shows
 * the saved state after Refresh.
 */
using ClosedXML.Excel;
using NLog;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using RalleRo;
using RalleRo.Data;
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.ArchiveForm;
using QuasaNex.Forms.GroupDoc;
using QuasaNex.Forms.MultiSignForm;
using QuasaNex.Upload;
using QuasaNex.UserActivity.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace QuasaNex.SearchForm
{
    public partial class FileFindForm : Form
    {
        /// <summary>
        /// Reacts only to the right mouse button and builds a new menu each time. Every selected
        /// row must be bound to a FindFileRow, because the enabled-state checks below cast
        /// DataBoundItem to it directly.
        /// </summary>
        private void dataGridViewFiles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv == null) return;
            if (e.Button == MouseButtons.Right)
            {
                var menu = new ContextMenuStrip();
                var menuItemAdd = new ToolStripMenuItem("Добавить выбранные документы в портфель");
                menuItemAdd.Click += AppenDocs_Click;
                Point ClickedCell;
                // In briefcase mode the menu holds only the "add to briefcase" item, and all the
                // selection-dependent items below are skipped.
                if (isBriefCase)
                {
                    menu.Items.AddRange(new ToolStripItem[] { menuItemAdd});
                }
                else
                {
                    // The Tag carries the row index that was clicked, so the view handler can find
                    // the row even if the selection differs.
                    var menuItemView =
                        new ToolStripMenuItem("Просмотр сведений о документе и списка его файлов")
                        {
                            Tag =e.RowIndex
                        };
                    menuItemView.Click += viewDoc_Click;
                    var menuItemRemove =
                        new ToolStripMenuItem("Удалить выбранные документы из БД")
                        {
                            Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu
                        };
                    menuItemRemove.Click += removeDocument_Click;
                    var menuItemMarkToRemove = new ToolStripMenuItem("Отметить выбранные документы «как удалённые»")
                                               {
                                                   Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu
                                               };
                    // Marking is disabled when every selected row is already archived. With no
                    // rows selected, All returns true, so the item is disabled too.
                    menuItemMarkToRemove.Enabled = !dgv.SelectedRows.Cast<DataGridViewRow>().All(a => ((FindFileRow)a.DataBoundItem).IsArchive);
                    menuItemMarkToRemove.Click += MenuItemMarkToRemove_Click;
                    var menuItemExportExcel =
                        new ToolStripMenuItem("Сохранить в файле Excel");
                    menuItemExportExcel.Click += toolStripSplitButtonExportExcel_ButtonClick;
                    var menuItemRemMark = new ToolStripMenuItem("Снять отметку «как удаленные» для выбранных документов")
                                           {
                                               Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu
                                           };
                    // This is the opposite of the mark item: unmarking is enabled only when all
                    // selected rows are archived. An empty selection therefore leaves it enabled.
                    menuItemRemMark.Enabled =  dgv.SelectedRows.Cast<DataGridViewRow>().All(a => ((FindFileRow)a.DataBoundItem).IsArchive) ? true : false;
                    menuItemRemMark.Click += ChangeArchiveState_Click;
                    var mnuDelemeter = new ToolStripSeparator {Visible = LocalSettings.Instance.checkBoxViewArchiveRemoveMenu};
                    var menuItemAnihilate = new ToolStripMenuItem("Включить выбранные документы в Акт об удалении");
                    // Asks ArchiveAnnihilActFactory about the DocFlowIds of the selection. The
                    // item is disabled when the factory reports them as already in a removal act.
                    menuItemAnihilate.Enabled = !IsAnnihilated(dgv.SelectedRows.Cast<DataGridViewRow>()
                                                                   .Select(s => ((FindFileRow)s.DataBoundItem).DocFlowId).ToArray());

                    menuItemAnihilate.Click += MenuItemAnnihilateAct_Click;
                    // The caption switches between singular and plural wording based on how many
                    // rows are selected. The download item below does the same.
                    var menuItemDownloadPrint =
                        new ToolStripMenuItem
                        {
                            Text = dgv.SelectedRows.Count > 1
                                       ? "Выгрузить печатные копии документов на диск"
                                       : "Выгрузить печатную копию документа на диск"
                        };
                    menuItemDownloadPrint.Click += MenuItemDownloadPrint_Click;
                    var menuItemDownload = new ToolStripMenuItem
                                           {
                                               Text = dgv.SelectedRows.Count > 1
                                                      ? "Выгрузить файлы документов на диск"
                                                      : "Выгрузить файлы документа на диск"
                                           };
                    menuItemDownload.Click += DownloadDocs_Click;

                    // The caption and the shortcut depend on whether dataGridViewDocs has every
                    // row selected. They must stay in step with the same test in
                    // MenuItemSelectAllRow_Click, which toggles on that comparison.
                    var menuItemSelectAllRow =
                        new ToolStripMenuItem
                            {
                                Text = dataGridViewDocs.SelectedRows.Count == dataGridViewDocs.Rows.Count
                                           ? "Снять выделение записей"
                                           : "Выделить все записи"
                            };
                    menuItemSelectAllRow.ShortcutKeys = dataGridViewDocs.SelectedRows.Count == dataGridViewDocs.Rows.Count ? Keys.None : Keys.Control | Keys.A;
                    menuItemSelectAllRow.Click += MenuItemSelectAllRow_Click;

                    var menuItemCopyClipboardSelectedRow = new ToolStripMenuItem
                                                           {
                                                               Text = "Копировать ссылки на документы в буфер обмена",
                                                               ToolTipText = "Копирование ссылок на документы в буфер обмена для использования внутри программы"
                                                           };
                    menuItemCopyClipboardSelectedRow.Click += MenuItemCopyClipboardSelectedRow_Click;
                    // The order of this list fixes the menu positions. The Insert at index 4
                    // further down relies on mnuDelemeter being the fifth entry.
                    menu.Items.AddRange(new ToolStripItem[]
                                        {
                                            menuItemView,
                                            new ToolStripSeparator(),
                                            menuItemAdd,
                                            menuItemMarkToRemove,
                                            mnuDelemeter,
                                            menuItemAnihilate,
                                            menuItemDownload,
                                            menuItemDownloadPrint,
                                            new ToolStripSeparator(),
                                            menuItemExportExcel,
                                            new ToolStripSeparator(),
                                            menuItemSelectAllRow,
                                            menuItemCopyClipboardSelectedRow
                                        });
                    if (!LocalSettings.Instance.CanRemoveEdoDoc)
                        menuItemRemove.Visible = dgv.SelectedRows.Cast<DataGridViewRow>()
                                                    .Any(a => ((FindFileRow) a.DataBoundItem).Kind == FlowType.ScanFlow);
                    // The signing item appears only if at least one selected row is a ScanFlow,
                    // and SignTsp_Click later signs only those rows.
                    if(dgv.SelectedRows.Cast<DataGridViewRow>().Any(a => ((FindFileRow)a.DataBoundItem).Kind == FlowType.ScanFlow))
                    {
                        menu.Items.AddRange(new ToolStripItem[]{
                            new ToolStripSeparator(),
                            new ToolStripMenuItem("Подписать файл электронной подписью", null, SignTsp_Click)
                            {
                                Name ="menuItemSignTsp",
                            }});
                    }
                    if (LocalSettings.Instance.ViewArchiveDoc)
                    {
                        // Index 4 is mnuDelemeter, after menuItemView, the separator, menuItemAdd
                        // and menuItemMarkToRemove. The unmark item therefore lands directly below
                        // the mark item.
                        menu.Items.Insert(4, menuItemRemMark);
                    }
                    if (ApplicationProperty.IsDebug)
                    {
                        // In debug builds, the packet view is offered only for a single selected
                        // row whose PacketId is set. It reads CurrentRow, not the selection.
                        if (dgv.SelectedRows.Count == 1)
                        {
                            var docSelect = dgv.CurrentRow.DataBoundItem as FindFileRow;
                            if (docSelect != null && !string.IsNullOrEmpty(docSelect.PacketId))
                            {
                                var menuItemViewPacket = new ToolStripMenuItem("Показать все документы пакета");
                                menuItemViewPacket.Click += ShowDocsInPacket_Click;
                                menu.Items.AddRange(new ToolStripItem[]
                                                    { new ToolStripSeparator(), menuItemViewPacket });
                            }
                        }
                    }
                    // The CryptoPro items and their separator are always added when something is
                    // selected. They stay hidden unless CryptoProArchiveEnabled is set, and the
                    // tag item after them is always visible.
                    if(dgv.SelectedRows.Count > 0)
                    {
                        var menuItem = new ToolStripMenuItem("Отправить в КриптоПро Архив")
                                       {
                                           Visible = ApplicationProperty.CryptoProArchiveEnabled
                                       };
                        menuItem.Click += SendToCpArchiveHandler;
                        menu.Items.AddRange(new ToolStripItem[]
                        {
                            new ToolStripSeparator()
                            {
                                Visible = ApplicationProperty.CryptoProArchiveEnabled
                            }, 
                            menuItem
                        });
                        menuItem = new ToolStripMenuItem("Получить из КриптоПро Архив")
                                   {
                                       Visible = ApplicationProperty.CryptoProArchiveEnabled
                                   };
                        menuItem.Click += GetFromCpArchiveHandler;
                        menu.Items.AddRange(new ToolStripItem[]
                        {
                            menuItem
                        });

                        menuItem = new ToolStripMenuItem{Text = "Добавить в " +
                                                        (dgv.SelectedRows.Count==1 ? "выбранный документ" : "выбранные документы") + " теги"};
                        menuItem.Click += MenuItemAddTag_Click;
                        menu.Items.AddRange(new ToolStripItem[]
                        {
                            new ToolStripSeparator(),
                            menuItem
                        });
                    }
                }
                // Cursor.Position is in screen coordinates, so it is converted to grid coordinates
                // before the menu is shown relative to dgv.
                ClickedCell = dgv.PointToClient(Cursor.Position);
                menu.Show(dgv, ClickedCell);
            }
        }

        /// <summary>
        /// Opens the multi-document tag editor for the DocFlowIds of the selected rows. It returns
        /// without a dialog when nothing is selected.
        /// </summary>
        private void MenuItemAddTag_Click(object sender, EventArgs e)
        {
            var rows = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>()
                .Select(s => (FindFileRow) s.DataBoundItem);
            if (rows.Count() == 0) return;
            new QuasaNex.Services.Tag.Forms.TagRelMultiDocumentEditForm(
                rows.Select(s=>s.DocFlowId).ToArray()).ShowDialog();
        }

        /// <summary>
        /// Creates a removal act for the selection. Every selected document must share one
        /// OrganizationId, because the act takes the organization of the first row.
        /// </summary>
        private void MenuItemAnnihilateAct_Click(object sender, EventArgs e)
        {
            var rows = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>().Select(s => (FindFileRow) s.DataBoundItem);
            if (rows.Count() == 0) return;
            // Grouping by OrganizationId counts distinct organizations. Two rows from
            // organizations 1 and 2 give a count of 2, so the user is warned and no act is
            // created.
            if (rows.GroupBy(g => g.OrganizationId).Count() > 1)
                {
                    MessageBox.Show("Документы включаемые в акт принадлежат более чем одной организации.\nСледует уточнить состав отбираемых докуменетов.",
                                    @"Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            var data = rows.Select(s => s.DocFlowId).ToArray();
            var row = new ArchiveAnnihilActRow
                      {
                          FlowDocIds = data,
                          OrgId = rows.FirstOrDefault().OrganizationId
                      };

            // Rows are flagged and logged only when the act dialog returns OK. The grid is
            // refreshed in either case.
            if ((new AnnihilActForm(AnnihilActFormMode.New, row).ShowDialog()) == DialogResult.OK)
                {
                    foreach (var rw in rows)
                    {
                        rw.IsArchive = true;
                        UserActionLogger.Obj.Write(UserActionType.MarkDocumentAsArchived,
                                                   $"Поставлена отметка удаления документа {rw.DocumentName} от {rw.DocumentDate}");
                    }
                }
            dataGridViewDocs.Refresh();
        }


        private bool IsAnnihilated(long[] ids) => ArchiveAnnihilActFactory.IsAnnihilated(ids);

        /// <summary>
        /// Collects the DocFlowIds of the selected rows and hands them to the CryptoPro Archive
        /// retrieval wizard. Any exception is logged and shown to the user, not rethrown.
        /// </summary>
        private void GetFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                var data = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>()
                                   .Select(d => ((FindFileRow)d.DataBoundItem).DocFlowId)
                                   .ToList();
                if(data != null && data.Any())
                {
                    new CpArchBatchService().GetWithWizard(data);
                }
            }catch(Exception ex)
            {
                _logger.Error(ex, "Ошибка при получении из КриптоПро Архив");
                MessageBox.Show($"Ошибка при получении из КриптоПро Архив:\n{ex.Message}", "Получение из КриптоПро Архив");
            }
        }

        /// <summary>
        /// Mirrors GetFromCpArchiveHandler but starts the send wizard. Errors are logged and
        /// reported in a message box in the same way.
        /// </summary>
        private void SendToCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                var data = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>()
                                           .Select(d=>((FindFileRow)d.DataBoundItem).DocFlowId)
                                           .ToList();
                if(data != null && data.Any())
                {
                    new CpArchBatchService().SendWithWizard(data);
                }
            }catch(Exception ex)
            {
                _logger.Error(ex, "Ошибка при отправке в КриптоПро Архив");
                MessageBox.Show($"Ошибка при отправке в КриптоПро Архив:\n{ex.Message}",
                                "Отправка в КриптоПро Архив");
            }
        }

        private void MenuItemCopyClipboardSelectedRow_Click(object sender, EventArgs e)
        {
            CopyDocClipboard();
        }

        /// <summary>
        /// Puts the selected DocFlowIds on the clipboard as one string, with each id followed by a
        /// semicolon. For ids 12 and 34 the text is "12;34;", including the trailing separator.
        /// </summary>
        private void CopyDocClipboard()
        {
            var rows = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>();
            Clipboard.SetText(rows.Aggregate(String.Empty,
                                             (o, a) =>
                                             o +=(a.DataBoundItem as FindFileRow).DocFlowId+";"));
            // The count shown is the number of selected rows, so two rows of the same document
            // count twice.
            MessageBox.Show($"Скопировано ссылок на документы: {rows.Count()}.", "Копирование в буфер обмена",MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Toggles between selecting every row and going back to one row. curRowIndex remembers the
        /// current row when everything is selected, so clearing can restore it.
        /// </summary>
        private void MenuItemSelectAllRow_Click(object sender, EventArgs e)
        {
            if (dataGridViewDocs.SelectedRows.Count == dataGridViewDocs.Rows.Count)
            {
                dataGridViewDocs.ClearSelection();
                // The saved index is restored only if that row still exists. After rows are
                // removed, an index of 10 in a grid of 8 rows leaves nothing selected.
                if(dataGridViewDocs.Rows.Count>curRowIndex)
                    dataGridViewDocs.Rows[curRowIndex].Selected = true;
            }
            else
            {
                curRowIndex = dataGridViewDocs.CurrentRow.Index;
                dataGridViewDocs.SelectAll();
            }
        }

        /// <summary>
        /// Loads every document of the current row's packet with both flow and route filters open
        /// to all entries. A null OrganizationId is passed as 0.
        /// </summary>
        private void ShowDocsInPacket_Click(object sender, EventArgs e)
        {
            var sel = dataGridViewDocs.CurrentRow.DataBoundItem as FindFileRow;
            var filter = new BandViewFilter();
            filter.FlowFilter.ViewAll = true; filter.RouteFilter.ViewAll = true;
            new GroupDocForm(TreeViewFactory.GetPacketDocs(sel.PacketId, sel.OrganizationId ?? 0, filter),
                "Документы Диадок, входящие в пакет").ShowDialog();

        }

        /// <summary>
        /// Passes only the selected ScanFlow rows to MultiSignForm. Other document kinds in the
        /// selection are silently dropped.
        /// </summary>
        private void SignTsp_Click(object sender, EventArgs e)
        {
            var Ids = dataGridViewDocs.SelectedRows.Cast<DataGridViewRow>()
                                      .Where(w=>((FindFileRow)w.DataBoundItem).Kind == FlowType.ScanFlow)
                                      .Select(s => ((FindFileRow)s.DataBoundItem).DocFlowId)
                                      .ToArray();
            var form = new MultiSignForm(Ids);
            form.ShowDialog();
        }
        /// <summary>
        /// Asks for confirmation, checks the Delete permission for each selected document, saves
        /// the mark for the permitted ones, and then updates the grid. Rows are read from
        /// bindingSourceGrid by grid row index, so the grid order and the binding source order must
        /// match.
        /// </summary>
        private void MenuItemMarkToRemove_Click(object sender, EventArgs e)
        {
            var rows = dataGridViewDocs.SelectedRows;
            var isSingle = rows.Count == 1;
            if (MessageBox.Show("Отметить выбранные документы для удаления?", "Отметки для удаления",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {
                var res = new Dictionary<long, bool>();
                int notGrant = 0;
                foreach (DataGridViewRow row in rows)
                {
                    // A row without the Delete permission is counted and skipped. It never enters
                    // res, so it is neither saved nor changed on screen.
                    var val = (FindFileRow)bindingSourceGrid[row.Index];
                    //Проверка полномочия на архивные действия для текущего документа
                    if (!SecContext.Obj.IsGrantForDoc(DocPermissions.Delete, val.DocFlowId))
                    {
                        notGrant += 1; //Если не хватает, то считаем количество таких записей
                        continue;
                    }
                    var fileRowMark = (FindFileRow) bindingSourceGrid[row.Index];
                    // Keyed by DocFlowId: several selected files of one document flow give one
                    // entry.
                    res[fileRowMark.DocFlowId] = fileRowMark.IsArchive;

                    // The log entry is written for each permitted row, including rows that were
                    // already marked.
                    UserActionLogger.Obj.Write(UserActionType.MarkDocumentAsArchived, $"Поставлена отметка удаления документа {fileRowMark.DocumentName} от {fileRowMark.DocumentDate}");
                }
                if (notGrant > 0)
                {
                    MessageBox.Show($"Недостаточно полномочий для выполнения данной операции в отношении {notGrant} документов.\n" +
                                    $"Обратитесь к администратору программы {Constants.ProgramName}."
                                    , $"{Constants.ProgramName}. Проверка полномочий",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                //убираются документы  по которым полномочиЯ недостаточно
                var toUpdate = res.Where(w => w.Value == false).Select(s => s.Key).ToArray();
                // toUpdate holds only the permitted DocFlowIds whose last-read IsArchive was
                // false. Documents that were already marked are not sent to the database again.
                // When two rows share a DocFlowId, the row read last decides.
                var flow = new DocFlowFactory();
                flow.UpdateDocArchiveStatus(toUpdate, true);
                // This loop sets IsArchive only on the selected rows that passed the permission
                // check, so the displayed state matches what was saved.
                foreach(DataGridViewRow row in rows)
                {
                    var fileRow = (FindFileRow) bindingSourceGrid[row.Index];
                    if (!res.ContainsKey(fileRow.DocFlowId)) continue;
                    fileRow.IsArchive = true;
                }

                // When marked documents are hidden, the selected rows now marked are removed from the grid.
                // The selection then moves to the row above the first removed one.
                if (!LocalSettings.Instance.ViewArchiveDoc)
                {
                    // The index of the first selected row is taken before any removal, because
                    // removing rows changes the collection and the indices.
                    var startFromRow = rows.Cast<DataGridViewRow>().First().Index;
                    foreach (DataGridViewRow r in rows)
                        if (((FindFileRow) r.DataBoundItem).IsArchive)
                            dataGridViewDocs.Rows.Remove(r);
                    // The guard avoids an invalid index. With startFromRow 5 and 6 or more rows
                    // left, row 4 is selected. With startFromRow 0, or 5 or fewer rows left, the
                    // selection is left as is.
                    if (startFromRow > 0 && dataGridViewDocs.Rows.Count > startFromRow)
                    {
                        dataGridViewDocs.ClearSelection();
                        dataGridViewDocs.Rows[startFromRow - 1].Selected = true;
                    }
                }
                dataGridViewDocs.Refresh();
            }
        }
        
        private void ChangeArchiveState_Click(object sender, EventArgs e)
        {
            ChangeArchiveState();
        }


        /// <summary>
        /// Clears the removal mark for the selection, unless the factory reports the selected
        /// documents as already in a removal act. In that case a warning is shown and nothing is
        /// changed.
        /// </summary>
        private void ChangeArchiveState()
        {
            var rows = dataGridViewDocs.SelectedRows;

            if (
                IsAnnihilated(rows.Cast<DataGridViewRow>()
                                 .Select(a => ((FindFileRow) a.DataBoundItem).DocFlowId)
                                 .ToArray()))
            {
                MessageBox.Show("Среди выбранных для удаления документов есть включенные в акты удаления документов.",
                                @"Отмена удаления", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            if (MessageBox.Show("Снять отметку к удалению для выбранных документов?", "Архивный статус",
                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Maps each DocFlowId to its current IsArchive, and only marked rows are logged.
                // When several rows share a DocFlowId, the row read last decides whether that
                // document is updated.
                var res = new Dictionary<long, bool>();
                foreach (DataGridViewRow row in rows)
                {
                    var fileRowMark = (FindFileRow)bindingSourceGrid[row.Index];
                    res[fileRowMark.DocFlowId] = fileRowMark.IsArchive;
                    if(fileRowMark.IsArchive)
                        UserActionLogger.Obj.Write(UserActionType.MarkDocumentAsArchived, $"Снята отметка удаления документа {fileRowMark.DocumentName} от {fileRowMark.DocumentDate}");
                }
                // Only documents currently marked are sent to UpdateDocArchiveStatus with false.
                // Unmarked ones are left out of the database call.
                var toUpdate = res.Where(w => w.Value).Select(s => s.Key).ToArray();
                var flow = new DocFlowFactory();
                flow.UpdateDocArchiveStatus(toUpdate, false);
                foreach (DataGridViewRow row in rows)
                {
                    var fileRow = (FindFileRow)bindingSourceGrid[row.Index];
                    // Every updated row becomes unmarked. Rows left out of toUpdate were already
                    // unmarked and stay so.
                    fileRow.IsArchive = toUpdate.Contains(fileRow.DocFlowId) ? false : fileRow.IsArchive;
                }
                dataGridViewDocs.Refresh();
            }
        }

        /// <summary>
        /// Saves the print forms of the selected documents under a folder the user picks. The
        /// folder picker starts at the last folder used, and the chosen folder is saved to
        /// LocalSettings for next time.
        /// </summary>
        private void MenuItemDownloadPrint_Click(object sender, EventArgs e)
        {
            var toOneFolder = false;
            var folderDialog = new FolderBrowserDialog
                               {
                                   SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                                   Description = "Выбрать папку для выгрузки печатных форм документов"
                               };
            // Cancelling the folder dialog ends the method before anything is uploaded and before
            // the download path is saved.
            if (folderDialog.ShowDialog() != DialogResult.OK) return;
            // The "one folder" question is asked only for more than one selected row. A single
            // document always gets its own name-based folder.
            if (dataGridViewDocs.SelectedRows.Count > 1 &&
                MessageBox.Show("Выгружать все печатные копии из выбранных документов в одну папку?", "Выгрузка на диск",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                toOneFolder = true;
            }
            var path = Path.Combine(folderDialog.SelectedPath);
            // MediaFilter.PrintForm limits the upload to print forms. The same UploadFiles
            // instance serves every row, and its CreatedFolder is read after the loop.
            var upload = new UploadFiles(path, MediaFilter.PrintForm, false, false, false);
            var docName = string.Empty;
            var count = 0;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                foreach (DataGridViewRow row in dataGridViewDocs.SelectedRows)
                {
                    var fileRow = (FindFileRow)bindingSourceGrid[row.Index];
                    // A null docName tells UploadDocument not to use the document name, which is
                    // how the one-folder choice reaches the upload. Otherwise the document name is
                    // passed.
                    docName = toOneFolder ? null : fileRow.DocumentName;
                    // UploadDocument returns a count that is added up over all rows. The total
                    // decides which message is shown after the loop.
                    count += upload.UploadDocument(fileRow.DocFlowId, docName, null, false);
                }
            }
            finally
            {
                // The wait cursor is restored even if an upload throws. In that case the exception
                // still propagates, and the download path is not saved.
                this.Cursor = Cursors.Default;
            }
            // A total of zero means nothing was written. The message points the user to the
            // program log, and the folder is not opened.
            if (count == 0)
            {
                MessageBoxEx.Show(this, "Не было выгружено ни одного файла.\nБолее подробные сведения в протоколе работы программы.",
                                  "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (MessageBoxEx.Show(this, "Выгрузка завершена. Перейти к папке с выгруженными файлами?",
                                       "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // For one document the folder created by the upload is opened. For several
                // documents the chosen parent folder is opened, since each document may have its
                // own subfolder.
                var folder = dataGridViewDocs.SelectedRows.Count == 1
                                 ? Path.Combine(path, upload.CreatedFolder)
                                 : folderDialog.SelectedPath;
                Process.Start("explorer.exe", $"/expand, \"{folder}\"");
            }
            // The chosen folder is saved whenever the upload finishes, whether or not any files
            // were written.
            LocalSettings.SetValue("DownloadFilesPath", folderDialog.SelectedPath);
        }
    }
}
