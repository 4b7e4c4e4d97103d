/*
 * Shows the DocReview records handed in by the caller in a read-only grid and lets the user act on
 * the selected rows. The list is wrapped in a sortable binding list held by BindingSourceDoc, and
 * the grid binds to that same list, so every handler finds a row's document by looking up the grid
 * row index in BindingSourceDoc. Each right-click builds a fresh context menu whose items remove
 * documents, mark or unmark them as removed, unload files or print copies to disk, pass documents
 * to the portfolio form or open a document's DiadocUrl. Double-click or Enter opens the form that
 * matches the document's FlowType, and Delete runs the same removal path as the menu. DocCounter
 * rewrites the status label whenever the data source or the selection changes, and Position
 * records the last document whose form closed with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.TreeView;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.DocumentOperation;
using QuasaNex.DossierForms;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentBand;
using QuasaNex.Domain.Items.MainTreeView;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.Security;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.Sbis;
using QuasaNex.Forms.SchemeForms;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Upload;

namespace QuasaNex.Forms.GroupDoc
{
    public partial class GroupDocForm : Form
    {
        #region Fields

        /// <summary>
        /// The list passed to the constructor; InitAsync searches it by DocId to find a saved
        /// Position, so its order must match the grid rows.
        /// </summary>
        private List<DocReview> _docReviews;
        private readonly DocumentRoute _docRoute;
        /// <summary>
        /// Stays null until a document form opened from this grid closes with OK, then holds that
        /// document's id and RefreshReason.Refresh; the public getter lets code outside the form
        /// read it.
        /// </summary>
        public SavedPosition Position { get; private set; }
        /// <summary>
        /// Created in InitAsync; DocCounter reads its Count, and the handlers index it by grid row
        /// to get the DocReview behind a row.
        /// </summary>
        private BindingSource BindingSourceDoc { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// Builds the controls only, with no data source, title or icon.
        /// </summary>
        private GroupDocForm()
        {
            InitializeComponent();
        }

        public GroupDocForm(List<DocReview> docReviews, string title)
        {
            InitializeComponent();
            Text = title;
            // Borrows the icon of the first form in Application.OpenForms.
            Icon = Application.OpenForms[0].Icon;
            _docReviews = docReviews;
            Position = null;
            _docRoute = DocumentRoute.None;
            // Runs synchronously inside the constructor, so the grid is filled and the columns are
            // shown or hidden before the form is displayed.
            InitAsync(docReviews);
        }

        private void dataGridViewBand_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            var grid = (DataGridView)sender;
            // Header cells and the row-header column get no menu.
            if (e.RowIndex == -1 || e.ColumnIndex == -1) { return; }
            var menu = new ContextMenuStrip();

            var viewDoc = new ToolStripMenuItem("Перейти на сайт Диадок");
            viewDoc.Click += MenuViewDocument_Click;

            var addToComplect = new ToolStripMenuItem("Добавить выбранные документы в портфель документов");
            addToComplect.Click += AddFileToComplect_Click;

            var downloadDocsFromMenu = new ToolStripMenuItem("Выгрузить выбранные документы на диск");
            downloadDocsFromMenu.Click += DownloadDocs_Click;

            var menuItemDownloadPrint = new ToolStripMenuItem();
            menuItemDownloadPrint.Click += MenuItemDownloadPrint_Click;

            // Enabled only when every selected document is already archived; with one archived and
            // one unarchived document selected, this item is disabled and the mark item below is
            // enabled.
            var menuItemRecoverArchive = new ToolStripMenuItem("Снять отметку удаления для выделенных документов")
            {
                Enabled = grid.SelectedRows.Cast<DataGridViewRow>().All(a => ((DocReview)a.DataBoundItem).IsArchive)
            };

            menuItemRecoverArchive.Click += ChangeArchiveState_Click;

            var menuItemMarkToRemove = new ToolStripMenuItem("Отметить выбранные документы «как удалённые»")
            {
                Enabled = !grid.SelectedRows.Cast<DataGridViewRow>().All(a => ((DocReview)a.DataBoundItem).IsArchive)
            };
            menuItemMarkToRemove.Click += MenuItemMarkToRemove_Click;

            var removeFile = new ToolStripMenuItem("Удалить выбранные документы из базы данных");
            removeFile.Click += removeDocument_Click;

            // The single-row wording and the link item are only used when exactly one row is
            // selected; the link item is added only if the current row has a non-empty DiadocUrl.
            if (grid.SelectedRows != null && grid.SelectedRows.Count == 1)
            {
                if (dataGridViewBand.CurrentRow != null)
                {
                    var doc = dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                    if (doc != null && !string.IsNullOrEmpty(doc.DiadocUrl))
                    {
                        menu.Items.Add(viewDoc);
                    }
                }
                addToComplect.Text = "Добавить выбранный документ в портфель документов";
                downloadDocsFromMenu.Text = "Выгрузить выбранный документ на диск";
                removeFile.Text = "Удалить выбранный документ из базы данных";
                menuItemMarkToRemove.Text = "Отметить выбранный документ «как удалённый»";
            }
            menuItemDownloadPrint.Text = grid.SelectedRows.Count > 1 ? "Выгрузить печатные копии документов на диск" : "Выгрузить печатную копию документа на диск";

            menu.Items.AddRange(new ToolStripItem[]
                {addToComplect, new ToolStripSeparator(), downloadDocsFromMenu, menuItemDownloadPrint, new ToolStripSeparator(), removeFile, menuItemMarkToRemove});

            // When the settings forbid removing documents that did not come from ScanFlow, the
            // remove item is shown only if at least one selected document is ScanFlow.
            // DeleteSelectedRows then skips the others.
            if (!LocalSettings.Instance.CanRemoveEdoDoc)
            {
                removeFile.Visible = grid.SelectedRows.Cast<DataGridViewRow>().Any(a => ((DocReview)a.DataBoundItem).FlowType == (int)FlowType.ScanFlow);
            }


            // The unmark item is only offered while archived documents are shown in the grid.
            if (LocalSettings.Instance.ViewArchiveDoc)
            {
                menu.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), menuItemRecoverArchive });
            }


            e.ContextMenuStrip = menu;
        }

        private void removeDocument_Click(object sender, EventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Shared by the menu item and the Delete key. It asks for confirmation, builds a map from
        /// DocId to flow type and log text for the documents that may be removed, passes that map
        /// to DocOperation.RemoveDocuments, then removes only those rows from the grid and moves
        /// the selection.
        /// </summary>
        private void DeleteSelectedRows()
        {
            var rows = dataGridViewBand.SelectedRows;
            var isSingleDoc = rows.Count == 1;
            string message = "Удалить выбранные документы из БД?";
            var button = MessageBoxButtons.YesNo;
            var icon = MessageBoxIcon.Question;
            var default_button = MessageBoxDefaultButton.Button2;

            // The warning text depends on whether any non-ScanFlow document is selected and on
            // CanRemoveEdoDoc; with only ScanFlow documents selected, the short question is kept.
            if (rows.Cast<DataGridViewRow>().Any(a => ((DocReview)a.DataBoundItem).FlowType != (int)FlowType.ScanFlow))
            {
                if (LocalSettings.Instance.CanRemoveEdoDoc)
                {
                    message = @"Среди выбранных для удаления документов есть выгруженные из систем ЭДО.
При следующей синхронизации с сервисом оператора ЭДО удаляемый документ может заново быть загружен в программу.
Рекомендуем отметить документ как удаленный» и в «Настройки и сведения» / «Настройки» убрать опцию ""Показывать отмеченные «как удаленные» документы"".
Вы уверены, что хотите удалить документы?";
                }
                else
                {
                    message = @"Среди выбранных для удаления документов есть выгруженные из систем ЭДО.
Такие документы не будут удалены в соответствии с настройками программы.
Вы уверены, что хотите удалить остальные документы?";
                }
            }

            // Button2 (No) is the default button, so pressing Enter in the dialog cancels the
            // removal.
            if (MessageBox.Show(message, "Удаление документов", button, icon, default_button) != DialogResult.Yes)
            {
                return;
            }

            var dict = new Dictionary<long, (FlowType flow, string message)>();
            foreach (DataGridViewRow row in rows)
            {
                DocReview docReview = (DocReview)BindingSourceDoc[row.Index];

                // Non-ScanFlow documents are skipped without any message when the setting forbids
                // removing them.
                if (!LocalSettings.Instance.CanRemoveEdoDoc && docReview.FlowType != (int)FlowType.ScanFlow)
                {
                    continue;
                }
                // A document without Edit permission is skipped; the warning box appears only when
                // a single document was selected, so in a batch such documents are skipped without
                // a message.
                if (!SecContext.Obj.IsGrantForDoc(DocPermissions.Edit, docReview.DocId))
                {
                    if (isSingleDoc)
                    {
                        MessageBox.Show(@"Недостаточно полномочий для выполнения данной операции.
Обратитесь к администратору программы Баланс-2: Архив ЭДО.", "Баланс-2: Архив ЭДО. Проверка полномочий",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    continue;
                }

                // Dictionary.Add throws if the same DocId appears twice in the selection.
                dict.Add(docReview.DocId, ((FlowType)docReview.FlowType, $"Удаление документа {docReview.DocName} от { docReview.DocDate }"));
            }

            new DocOperation().RemoveDocuments(dict);

            // The index of the first entry in SelectedRows, taken before any rows are removed; 0
            // when nothing is selected.
            var selectedRow = rows.Cast<DataGridViewRow>().FirstOrDefault()?.Index ?? 0;
            foreach (DataGridViewRow item in rows)
            {
                // Only rows whose document went into the map are removed from the grid, so skipped
                // documents stay visible.
                if (dict.Any(f => f.Key == ((DocReview)item.DataBoundItem).DocId))
                {
                    dataGridViewBand.Rows.Remove(item);
                }
            }

            // The row just above the saved index is selected. For example, with selectedRow 5 and
            // more than 5 rows left, row 4 is selected; with selectedRow 0, no row is reselected.
            if (selectedRow > 0)
            {
                if (dataGridViewBand.Rows.Count > selectedRow)
                {
                    dataGridViewBand.ClearSelection();
                    dataGridViewBand.Rows[selectedRow - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Archives the selected documents: asks for confirmation, sends the ids of those not yet
        /// archived to UpdateDocArchiveStatus with true, then updates the in-memory DocReview
        /// objects.
        /// </summary>
        private void MenuItemMarkToRemove_Click(object sender, EventArgs e)
        {
            var rows = dataGridViewBand.SelectedRows;

            if (MessageBox.Show("Отметить выбранные документы «как удалённые»?", "Отметки удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // Maps each selected DocId to its current IsArchive flag so that documents already
            // archived can be filtered out below.
            var dict = new Dictionary<long, bool>();
            foreach (DataGridViewRow row in rows)
            {
                DocReview docReview = (DocReview)BindingSourceDoc[row.Index];
                dict.Add(docReview.DocId, docReview.IsArchive);
            }

            var setId = dict.Where(w => w.Value == false).Select(s => s.Key).ToArray();

            new DocFlowFactory().UpdateDocArchiveStatus(setId, true);

            foreach (DataGridViewRow row in rows)
            {
                DocReview docReview = (DocReview)BindingSourceDoc[row.Index];
                docReview.IsArchive = setId.Contains(docReview.DocId) ? true : true;
            }

            // When archived documents are hidden, every selected row leaves the grid and the
            // selection moves to the row above the first removed index, in the same way as in
            // DeleteSelectedRows.
            if (!LocalSettings.Instance.ViewArchiveDoc)
            {
                var selectedRow = rows.Cast<DataGridViewRow>().FirstOrDefault()?.Index ?? 0;
                foreach (DataGridViewRow item in rows)
                {
                    dataGridViewBand.Rows.Remove(item);
                }


                if (selectedRow > 0)
                {
                    if (dataGridViewBand.Rows.Count > selectedRow)
                    {
                        dataGridViewBand.ClearSelection();
                        dataGridViewBand.Rows[selectedRow - 1].Selected = true;
                    }
                }
            }

            // The repaint reruns CellFormatting, so the rows that stay visible pick up the dark
            // blue italic archived style.
            dataGridViewBand.Refresh();
        }

        private void ChangeArchiveState_Click(object sender, EventArgs e)
        {
            ChangeArchiveState();
        }

        /// <summary>
        /// Reverses the archive mark: only selected documents that are currently archived are sent
        /// to UpdateDocArchiveStatus with false and then cleared in memory. Rows stay in the grid,
        /// and Refresh drops their archived style.
        /// </summary>
        private void ChangeArchiveState()
        {
            var rows = dataGridViewBand.SelectedRows;

            if (MessageBox.Show("Снять отметку удаления для выбранных документов?", "Отметка для удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            var dict = new Dictionary<long, bool>();
            foreach (DataGridViewRow row in rows)
            {
                DocReview docReview = (DocReview)BindingSourceDoc[row.Index];
                if (docReview.IsArchive)
                {
                    dict.Add(docReview.DocId, docReview.IsArchive);
                }
            }

            var setId = dict.Select(s => s.Key).ToArray();

            new DocFlowFactory().UpdateDocArchiveStatus(setId, false);

            foreach (DataGridViewRow row in rows)
            {
                DocReview docReview = (DocReview)BindingSourceDoc[row.Index];
                if (setId.Contains(docReview.DocId))
                {
                    docReview.IsArchive = false;
                }
            }

            dataGridViewBand.Refresh();
        }

        /// <summary>
        /// Unloads the print copies (MediaFilter.PrintForm) of the selected documents into a folder
        /// the user picks. The folder starts at the saved DownloadFilesPath value and is written
        /// back after a successful pick.
        /// </summary>
        private void MenuItemDownloadPrint_Click(object sender, EventArgs e)
        {
            var isFolderFile = true;

            var fdDownload = new FolderBrowserDialog
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                Description = "Выбрать папку для выгрузки печатных форм документов"
            };

            if (fdDownload.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // With several rows selected, answering No puts each document into its own subfolder
            // named after DocName; with one row, everything goes straight into the chosen folder.
            if (dataGridViewBand.SelectedRows.Count > 1)
            {
                if (MessageBox.Show("Выгружать все печатные копии из выбранных документов в одну папку?", "Выгрузка на диск", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    isFolderFile = false;
                }
            }

            var uploadFile = new UploadFiles(fdDownload.SelectedPath, MediaFilter.PrintForm, false, false);
            string folder = string.Empty;
            try
            {
                Cursor = Cursors.WaitCursor;
                foreach (DataGridViewRow row in dataGridViewBand.SelectedRows)
                {
                    var docReview = (DocReview)BindingSourceDoc[row.Index];
                    // A null folder sends the files into the chosen folder itself.
                    folder = isFolderFile ? null : docReview.DocName;
                    uploadFile.UploadDocument(docReview.DocId, folder);
                }
            }
            finally
            {
                // The finally block restores the cursor even if an upload throws.
                Cursor = Cursors.Default;
            }

            if (MessageBoxEx.Show(this, @"Выгрузка завершена. Перейти к папке с выгруженными файлами?", "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The /select switch opens Explorer with the chosen folder highlighted.
                System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + fdDownload.SelectedPath + "\"");
            }

            LocalSettings.SetValue("DownloadFilesPath", fdDownload.SelectedPath);
        }

        /// <summary>
        /// Unloads all files of the selected documents into a path built from the chosen folder
        /// plus the node path selected in the parent form's tree. Each document gets a subfolder
        /// named after DocName, and cnt adds up the values UploadDocument returns.
        /// </summary>
        private void DownloadDocs_Click(object sender, EventArgs e)
        {
            var fdDownload = new FolderBrowserDialog
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                Description = "Выбрать папку для выгрузки документов"
            };

            if (fdDownload.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // GetTreeFromParentForm ends with a backslash or is empty, so the tree path becomes
            // one or more subfolders under the chosen folder.
            string docPath = Path.Combine(fdDownload.SelectedPath, GetTreeFromParentForm());
            var uploadFile = new UploadFiles(docPath, MediaFilter.None, false, false);
            int cnt = 0;

            // The using block closes and disposes the wait form once the loop ends or throws.
            using (var wait = new WaitFormSrv())
            {
                wait.Show(ParentForm, "Идет выгрузка файлов ...", "Пожалуйста, подождите");
                foreach (DataGridViewRow row in dataGridViewBand.SelectedRows)
                {
                    DocReview docReview = (DocReview)BindingSourceDoc[row.Index];
                    var folder = docReview.DocName;
                    cnt += uploadFile.UploadDocument(docReview.DocId, folder);
                }
            }

            // A total of zero is reported as an information message, and no offer to open a folder
            // is made.
            if (cnt == 0)
            {
                MessageBoxEx.Show(this, @"Не было выгружено ни одного файла.
Более подробные сведения в протоколе работы программы.", @"Баланс-2: Архив ЭДО", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                if (MessageBoxEx.Show(this, @"Выгрузка завершена. Перейти к папке с выгруженными файлами?",
                        @"Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // For a single document, Explorer opens the folder UploadFiles reports in
                    // CreatedFolder; for several, it opens the chosen root folder.
                    var folderResult = dataGridViewBand.SelectedRows.Count == 1 ? Path.Combine(docPath, uploadFile.CreatedFolder) : fdDownload.SelectedPath;
                    System.Diagnostics.Process.Start("explorer.exe", "/expand, \"" + folderResult + "\"");
                }
            }

            LocalSettings.SetValue("DownloadFilesPath", fdDownload.SelectedPath);
        }

        /// <summary>
        /// Turns the selected node of the parent form's TreeView named treeViewMain into a relative
        /// folder path. For example, the FullPath "Root \ Sub" becomes "Root\Sub\". The result is
        /// empty when there is no parent form, no such tree or no selected node.
        /// </summary>
        private string GetTreeFromParentForm()
        {
            // SingleOrDefault throws if more than one TreeView named treeViewMain is found; each
            // path segment is trimmed and followed by a backslash.
            string result = (ParentForm?.GetAllControls<TreeView>().SingleOrDefault(s => s.Name == "treeViewMain"))?.SelectedNode?.FullPath.Split('\\').Aggregate(string.Empty, (a, b) => a += $"{ b.Trim() }\\") ?? string.Empty;
            // Characters that Path.GetInvalidPathChars reports are stripped so that Path.Combine
            // in DownloadDocs accepts the result.
            foreach (char item in Path.GetInvalidPathChars())
            {
                if (result.Contains(item))
                {
                    result = result.Replace(item.ToString(), string.Empty);
                }
            }

            return result;
        }

        /// <summary>
        /// Passes the selected documents to SetSchemeForm as DocumentToScheme items, with the id as
        /// a string and the date as dd.MM.yyyy; a null DocDate stays null. The dialog is modal.
        /// </summary>
        private void AddFileToComplect_Click(object sender, EventArgs e)
        {
            var rows = dataGridViewBand.SelectedRows;

            var list = new List<DocumentToScheme>();
            foreach (DataGridViewRow row in rows)
            {
                DocReview docReview = (DocReview)BindingSourceDoc[row.Index];
                list.Add(new DocumentToScheme
                {
                    Id = docReview.DocId.ToString(),
                    DocumentName = docReview.DocName,
                    DocumentDate = docReview.DocDate?.ToString("dd.MM.yyyy")
                });
            }

            var setSchemeForm = new SetSchemeForm(list);
            setSchemeForm.ShowDialog();
        }

        private void dataGridViewBand_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            OpenDocForm();
        }

        /// <summary>
        /// Opens the modal document form that matches the current row's FlowType. When that form
        /// returns OK, Position records the document; FlowType values other than Diadoc, Scan and
        /// Sbis do nothing.
        /// </summary>
        private void OpenDocForm()
        {
            if (dataGridViewBand.CurrentRow != null)
            {
                var doc = dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                if (doc != null)
                {
                    switch ((FlowType?)doc.FlowType)
                    {
                        case FlowType.Diadoc:
                            var diadocForm = new DiadocDocForm(doc.DocId, false);
                            if (diadocForm.ShowDialog() == DialogResult.OK)
                            {
                                Position = new SavedPosition { DocumentId = doc.DocId, Reason = RefreshReason.Refresh };
                            }
                            break;
                        case FlowType.Scan:
                            var dossierDocForm = new DossierDocForm(doc.DocId, false);
                            if (dossierDocForm.ShowDialog() == DialogResult.OK)
                            {
                                Position = new SavedPosition { DocumentId = doc.DocId, Reason = RefreshReason.Refresh };
                            }
                            break;
                        case FlowType.Sbis:
                            var sbisDocForm = new SbisDocForm(doc.DocId);
                            if (sbisDocForm.ShowDialog() == DialogResult.OK)
                            {
                                Position = new SavedPosition { DocumentId = doc.DocId, Reason = RefreshReason.Refresh };
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the colours, binds the list and applies the saved column visibility. The
        /// DataSourceChanged handler is attached before DataSource is set, so the status label is
        /// filled on the first load.
        /// </summary>
        private void InitAsync(List<DocReview> docReviews)
        {
            BackColor = Constants.ColorPanelBackground;
            statusStrip1.BackColor = Constants.ColorPanelBackground;

            // With automatic generation off, only the designer columns appear, each bound through
            // its DataPropertyName.
            dataGridViewBand.AutoGenerateColumns = false;

            Cursor cs = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (BindingSourceDoc == null)
            {
                BindingSourceDoc = new BindingSource();
            }

            BindingSourceDoc.DataSourceChanged += BindingSourceDoc_DataSourceChanged;
            BindingSourceDoc.DataSource = docReviews.ToSortableBindingList();

            dataGridViewBand.DataSource = BindingSourceDoc.DataSource;

            Cursor.Current = cs;

            // Column visibility comes from a semicolon-separated setting where "1" means visible.
            // Entry 0 is skipped, so the first column always keeps its designer state; for
            // example, "1;0;1" hides column 1 and shows column 2.
            var colVis = LocalSettings.Instance.MainViewColumnsVisibility.Split(new[] { Convert.ToChar(";") }, StringSplitOptions.RemoveEmptyEntries);
            for (int c = 0; c < colVis.Length; c++)
            {
                if (c != 0)
                {
                    // An index beyond the grid's column count throws, and the empty catch ignores
                    // it, so extra entries have no effect.
                    try
                    {
                        dataGridViewBand.Columns[c].Visible = colVis[c] == "1";
                    }
                    catch { }
                }
            }

            // The archive flag column follows the same setting that decides whether archived
            // documents are shown.
            ColumnIsArchive.Visible = LocalSettings.Instance.ViewArchiveDoc;

            // Selects and scrolls to the saved document when Position has a value and its DocId is
            // in the list.
            if (Position != null)
            {
                DocReview row = _docReviews.FirstOrDefault(f => f.DocId == Position.DocumentId);
                var idx = _docReviews.IndexOf(row);
                if (idx != -1)
                {
                    MatchRow(idx);
                }
            }
        }

        private void MatchRow(int idx)
        {
            dataGridViewBand.ClearSelection();
            dataGridViewBand.Rows[idx].Selected = true;
            dataGridViewBand.FirstDisplayedScrollingRowIndex = idx > 0 ? idx - 1 : idx;//Если выбрана первая строка, при рисовании строки хэдаер не показывается. Поэтому отступить на строку вверх, если это возможно.
            // Setting CurrentCell moves the grid's current row to the matched row, which
            // OpenDocForm and MenuViewDocument_Click read.
            dataGridViewBand.CurrentCell = dataGridViewBand.Rows[idx].Cells[0];
        }

        private void BindingSourceDoc_DataSourceChanged(object sender, EventArgs e)
        {
            var binding = sender as BindingSource;
            DocCounter(binding);
        }

        /// <summary>
        /// Colours column 0 by the row's FlowType and gives archived rows a dark blue italic font
        /// in every column. The row is read from the SortableBindingListExt the grid is bound to.
        /// </summary>
        private void dataGridViewBand_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!(sender is DataGridView grid))
            {
                return;
            }
            if (grid.DataSource != null)
            {
                var r = grid.DataSource as SortableBindingListExt<DocReview>;
                var docView = r?[e.RowIndex];
                if (e.ColumnIndex == 0)
                {
                    // Each FlowType number picks a colour from Constants or LightYellow; FlowType
                    // 0 is split again by FlowSubType, and numbers not listed keep the default
                    // style.
                    switch (docView.FlowType)
                    {
                        case 0:
                            if (docView.FlowSubType == 0)
                            {
                                e.CellStyle.BackColor = Constants.ScanBackColor;
                            }
                            else
                            {
                                e.CellStyle.BackColor = Constants.DiscDocBackColor;
                            }
                            break;
                        case 1:
                            e.CellStyle.BackColor = Constants.DiadocBackColor;
                            break;
                        case 3:
                            e.CellStyle.BackColor = Constants.SbisBackColor;
                            break;
                        case 2:
                            e.CellStyle.BackColor = Color.LightYellow;
                            break;
                    }
                }

                if (docView != null && docView.IsArchive)
                {
                    e.CellStyle.ForeColor = Color.DarkBlue;
                    e.CellStyle.Font = new Font(e.CellStyle.Font, e.CellStyle.Font.Style | FontStyle.Italic);
                }
            }

        }

        /// <summary>
        /// On a right-click while exactly one row is selected, the selection and current cell move
        /// to the clicked row, so the context menu acts on it. A multi-row selection is left as it
        /// is, so the menu acts on all selected rows.
        /// </summary>
        private void dataGridViewBand_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!(sender is DataGridView grid))
            {
                return;
            }
            if (e.ColumnIndex != -1 && e.RowIndex != -1 && e.Button == MouseButtons.Right)
            {
                {
                    if (grid.SelectedRows.Count == 1)
                    {
                        grid.ClearSelection();
                        grid.Rows[e.RowIndex].Selected = true;
                        grid.CurrentCell = grid.Rows[e.RowIndex].Cells[0];
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the current row but moves the current cell to the clicked column.
        /// </summary>
        private void dataGridViewBand_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridViewBand.CurrentCell == null)
            {
                return;
            }
            dataGridViewBand.CurrentCell = dataGridViewBand[e.ColumnIndex, dataGridViewBand.CurrentCell.RowIndex];
        }

        /// <summary>
        /// Delete goes through the same confirmation and permission checks as the menu item, and
        /// Enter opens the same form as a double-click.
        /// </summary>
        private void dataGridViewBand_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedRows();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                OpenDocForm();
            }
        }

        private void dataGridViewBand_SelectionChanged(object sender, EventArgs e)
        {
            DocCounter(BindingSourceDoc);
        }

        /// <summary>
        /// Builds the status text from the binding count and the selection. With MaxRowsCountInGrid
        /// 1000 and 1000 documents, the label reads as a truncation notice; with 3 of 40 rows
        /// selected, it shows 40 and then appends the selected count.
        /// </summary>
        private void DocCounter(BindingSource binding)
        {
            if (binding.Count >= LocalSettings.Instance.MaxRowsCountInGrid)
            {
                toolStripStatusLabelCount.Text = $"Показаны первые {LocalSettings.Instance.MaxRowsCountInGrid} документов";
            }
            else
            {
                toolStripStatusLabelCount.Text = @"Документов: " + binding.Count;
            }

            if (dataGridViewBand.SelectedRows.Count > 1)
            {
                toolStripStatusLabelCount.Text += "; Отмечено документов: " + dataGridViewBand.SelectedRows.Count + ";";
            }
        }

        /// <summary>
        /// Passes the current row's DiadocUrl to Process.Start, which opens it with the shell's
        /// default handler for that address.
        /// </summary>
        private void MenuViewDocument_Click(object sender, EventArgs e)
        {
            if (dataGridViewBand.CurrentRow != null)
            {
                var doc = dataGridViewBand.CurrentRow.DataBoundItem as DocReview;
                if (doc != null && !string.IsNullOrEmpty(doc.DiadocUrl))
                {
                    System.Diagnostics.Process.Start(doc.DiadocUrl);
                }
            }
        }

        #endregion
    }
}
