/*
 * Lists document portfolios (SchemeOne records read through SchemeFactory) in a read-only grid
 * bound through bindingSourceMain, optionally narrowed to one organisation, and lets the user
 * create, describe, restructure, delete and export them through modal dialogs. Each portfolio
 * keeps its structure as an XML string of SubDirectory and File elements; the form parses that
 * string to decide whether export is possible, to write its files to a folder and to merge pending
 * documents into it. Every saved change is followed by RefreshDataGrid, which reloads the whole
 * list, restores the selection and re-evaluates the toolbar through RefreshButtons. FilesToAppend
 * holds documents waiting to be added, and the append button and hint label are visible only while
 * it has items.
 */
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactSchemes;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Forms.SchemeForms.FnsRequest;
using QuasaNex.Scheme;
using QuasaNex.Upload;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace QuasaNex.Forms.SchemeForms
{

    /// <summary>
    /// Форма для работы со схемами пакетов документов
    /// </summary>
    public class SetSchemeForm : Form
    {
        /// <summary>
        /// Логгер приложения
        /// </summary>
        internal readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Документы, для добавления в портфель
        /// </summary>
        private List<DocumentToScheme> filesToAppend;

        /// <summary>
        /// Документы, для добавления в портфель
        /// </summary>
        public List<DocumentToScheme> FilesToAppend
        {
            get
            {
                return filesToAppend;
            }
            set
            {
                // The value must not be null, because the next lines read its Count at once.
                filesToAppend = value;
                // Button and label share one visibility flag, so both appear together and only for
                // a non-empty list.
                tsButtonAppendFiles.Visible = tsLabelAddDoc.Visible = filesToAppend.Count > 0;
                tsLabelAddDoc.Text = filesToAppend.Count > 0 ? $"В буфере обмена содержится ссылок на документы ({filesToAppend.Count}){Environment.NewLine} для добавления в выбранный портфель" : string.Empty;
            }
        }

        /// <summary>
        /// Идентификатор выбранной организации
        /// </summary>
        public int? OrgId { get; } = null;
                
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public SetSchemeForm(int? orgId = null)
        {

            // Must run first: it creates bindingSourceMain, which RefreshDataGrid reads.
            InitializeComponent();

            // Set before the first refresh because the filter in RefreshDataGrid reads OrgId.
            OrgId = orgId;

            RefreshDataGrid();

        }

        /// <summary>
        /// Конструктор со списком DocumentToScheme
        /// </summary>
        /// <param name="files">Список DocumentToScheme</param>
        public SetSchemeForm(List<DocumentToScheme> files)
        {
            InitializeComponent();

            // Assigns the field and bypasses the setter, so the append button and label are shown
            // only later, when RefreshButtons runs with a current row; OrgId stays null, so every
            // portfolio is listed.
            filesToAppend = files;

            RefreshDataGrid();

        }

        /// <summary>
        /// Обновимть портфели на форме
        /// </summary>
        /// <param name="isNew">признак, что добавлен новый элемент</param>
        private void RefreshDataGrid(bool isNew = false)
        {
            // Remembers the selected row before rebinding; an empty list counts as row 0.
            var position = bindingSourceMain.Count != 0 ? bindingSourceMain.Position : 0;

            // Reloads the full list on every call; a null OrgId keeps every portfolio, otherwise
            // only those whose MasterId equals it, e.g. OrgId 5 keeps only MasterId 5.
            bindingSourceMain.DataSource = new SchemeFactory().GetSetScheme()
                .Where(w => OrgId == null || w.MasterId == OrgId).ToList();

            // Row 0 is already current after rebinding, so only a later row is restored; if the
            // list shrank, the binding clamps the position to the last row, e.g. row 3 of 4
            // becomes row 2 after one removal.
            if (bindingSourceMain.Count > 0 && position > 0)
            {
                bindingSourceMain.Position = position;
            }

            // Overrides the restored position and selects the final row.
            if (isNew)
            {
                bindingSourceMain.MoveLast();
            }

            // Rebinding can change which row is current, so the toolbar is re-evaluated last.
            RefreshButtons();

        }

        /// <summary>
        /// Обновим состояние кнопок
        /// </summary>
        private void RefreshButtons()
        {
            // With no current row nothing changes here, so the buttons keep their earlier state;
            // the designer leaves them disabled at start.
            if (bindingSourceMain.Current != null)
            {
                toolStripButtonEdit.Enabled = true;
                toolStripButtonRemove.Enabled = true;
                toolStripButtonDisk.Enabled = true;
                // Null when the form was opened with the organisation constructor, so the append
                // controls stay hidden.
                if (FilesToAppend != null)
                {
                    tsButtonAppendFiles.Visible = tsLabelAddDoc.Visible = FilesToAppend.Count > 0;
                    tsLabelAddDoc.Text = filesToAppend.Count > 0 ? $"В буфере обмена содержится ссылок на документы ({filesToAppend.Count}){Environment.NewLine} для добавления в выбранный портфель" : string.Empty;
                }
                // Replaces the true set just above: export is offered only when the portfolio
                // holds at least one file.
                toolStripButtonDisk.Enabled = IsDocPortfolio((SchemeOne)bindingSourceMain.Current);
            }
        }

        /// <summary>
        /// Parses the portfolio XML and returns true if a File element occurs anywhere below the
        /// root; an empty or malformed XmlScheme makes XDocument.Load throw.
        /// </summary>
        private bool IsDocPortfolio(SchemeOne scheme)
        {
            var xschema = XDocument.Load(new StringReader(scheme.XmlScheme));
            var docref = new List<XElement> { xschema.Root }.Descendants("File");

            return docref.Any();
        }


        /// <summary>
        /// создать
        /// </summary>
        private void ToolStripMenuItemNew_Click(object sender, EventArgs e)
        {
            // The default name and current date are only proposals; nothing is saved unless the
            // dialog closes with OK.
            var schemeOne = new SchemeOne() { Name = "Новый портфель", SetSchemeDate = DateTime.Now };
            if (new SchemeEdit(schemeOne).ShowDialog() == DialogResult.OK)
            {
                new SchemeFactory().SetScheme(schemeOne);
                // Passes true so the grid ends on the last row instead of the old selection.
                RefreshDataGrid(true);
            }
        }

        /// <summary>
        /// изменить
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Wired to the portfolio-details menu item, not to the separator whose name matches
            // this handler.
            var schemeOne = (SchemeOne) bindingSourceMain.Current;
            if (schemeOne == null)
            {
                return;
            }

            if (new SchemeEdit(schemeOne).ShowDialog() == DialogResult.OK)
            {
                new SchemeFactory().UpdateScheme(schemeOne);
                RefreshDataGrid();
            }
        }

        /// <summary>
        /// удалить
        /// </summary>
        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            // The default button is No, so pressing Enter does not delete.
            if (MessageBox.Show("Удалить выбранный портфель документов?", "Удаление портфеля", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Current is read after the confirmation; with no row selected it is null and
                // nothing is removed.
                var schemeOne = (SchemeOne) bindingSourceMain.Current;
                if (schemeOne == null)
                {
                    return;
                }
                // Deletion goes by Id, then the grid reloads and RefreshDataGrid restores a valid
                // row.
                new SchemeFactory().RemoveScheme(schemeOne.Id);
                RefreshDataGrid();
            }
        }

        /// <summary>
        /// Редактировать структуру
        /// </summary>
        private void ToolStripMenuItemEditStruct_Click(object sender, EventArgs e)
        {
            // No null check here; the item sits in the edit drop-down, which RefreshButtons
            // enables only after a row has been current.
            var schemeOne = (SchemeOne) bindingSourceMain.Current;

            var schemeViewForm = new SchemeViewForm(schemeOne);
            if (schemeViewForm.ShowDialog() == DialogResult.OK)
            {
                // The edited XML replaces the stored one only on OK; cancelling leaves the
                // portfolio untouched.
                schemeOne.XmlScheme = schemeViewForm.Scheme;
                new SchemeFactory().UpdateScheme(schemeOne);
                // The index is read before the reload, while the list still holds schemeOne;
                // setting it afterwards also covers row 0, which RefreshDataGrid does not restore.
                var position = bindingSourceMain.IndexOf(schemeOne);
                RefreshDataGrid();
                bindingSourceMain.Position = position;
            }

            // Runs whatever the dialog returned, since export availability depends on the
            // structure.
            RefreshButtons();
        }

        /// <summary>
        /// Добавить файлы в портфель
        /// </summary>
        private void toolStripButtonAppendFiles_Click( object sender, EventArgs e )
        {
            try
            {
                // Read before the checks but used only after both pass.
                var scheme = (SchemeOne) bindingSourceMain.Current;
                if (bindingSourceMain.Count == 0)
                {
                    MessageBox.Show("Создайте хотя бы один портфель документов.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (bindingSourceMain.Current == null)
                {
                    MessageBox.Show("Выберите портфель, в который нужно добавить документы.", "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var docFlowFactory = new DocFlowFactory();
                // Document Ids are strings parsed as long; a non-numeric Id throws
                // FormatException, which the catch block below reports.
                var briefData = docFlowFactory.GetDocumentBriefData(FilesToAppend.Select(s => long.Parse(s.Id)).ToArray());
                // A single document whose organisation differs from the portfolio's MasterId
                // cancels the whole append before anything is changed.
                if (briefData.Any(a => a.OrgId != scheme.MasterId))
                {
                    MessageBox.Show("Среди добавляемых в портфель документов есть принадлежащие другой организации.\nДобавление будет отменено.", "Проверка документов",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Merges the pending documents into the existing structure in memory before it is
                // saved.
                scheme.XmlScheme = SchemeTree.BuildSchemeXmlByFiles(FilesToAppend, scheme.XmlScheme);
                var schemeFactory = new SchemeFactory();
                if (schemeFactory.UpdateScheme(scheme))
                {
                    // The reported number is the count of documents requested, taken before the
                    // list is cleared.
                    if (MessageBox.Show($"В портфель {scheme.Name} добавлено документов ({FilesToAppend.Count}).\nОткрыть портфель для просмотра?", "Добавление документов в портфель", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var schemeViewForm = new SchemeViewForm(scheme);
                        schemeViewForm.ShowDialog();
                    }

                    // Position is captured before the reload and set again afterwards, as in the
                    // structure editor.
                    var position = bindingSourceMain.IndexOf(scheme);
                    RefreshDataGrid();
                    bindingSourceMain.Position = position;
                    // Clears the same list instance the form was given, so its owner sees it
                    // emptied too; the RefreshButtons call that follows then hides the append
                    // controls.
                    FilesToAppend.Clear();
                    RefreshButtons();
                    // Updates the status bar totals from the reloaded list.
                    DocCount(scheme);
                    return;
                }
                else
                {
                    MessageBox.Show("Неудача при добавлении документов в портфель", "Неудача", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its exception and shown to the user; the portfolio list
                // is not reloaded.
                const string msg = "Ошибка при добавлении в портфель";
                _logger.Error(ex, msg);
                MessageBox.Show($"{msg}: {ex.Message}.", "Ошибка", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// A new one-item context menu is built on every right click.
        /// </summary>
        private void dataGridViewMain_MouseDown( object sender, MouseEventArgs e )
        {
            var view = sender as DataGridView;
            if (view == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                var menuStrip = new ContextMenuStrip();
                
                var menuItemEdit = new ToolStripMenuItem( "Редактирование состава портфеля документов" );
                menuItemEdit.Click += new EventHandler( EditComplect_Click );
                menuStrip.Items.AddRange( new ToolStripItem[] { menuItemEdit } );


                // Cursor.Position is in screen coordinates, while Show expects a point relative to
                // the grid.
                var point = view.PointToClient(Cursor.Position);

                // The menu acts on the current row; this handler does not select the row under the
                // cursor.
                menuStrip.Show(view, point);
            }

        }

        private void EditComplect_Click(object sender, EventArgs e)
        {
            // With no portfolios there is nothing to open.
            if (bindingSourceMain.Count == 0)
            {
                return;
            }

            OpenForm();
        }

        /// <summary>
        /// Выгрузка всех файлов портфеля на диск
        /// </summary>
        private void toolStripButtonDisk_Click(object sender, EventArgs e)
        {
            var scheme = (SchemeOne)bindingSourceMain.Current;
            if (scheme == null)
            {
                return;
            }

            var dlg = new FolderBrowserDialog() { Description = "Выбор папки для выгрузки документов" };

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var loadMedia = new UploadFiles(dlg.SelectedPath);

            // The root and every SubDirectory at any depth are gathered into one flat list.
            var schemeSxml = XDocument.Load(new StringReader(scheme.XmlScheme));

            var elms = new List<XElement>() { schemeSxml.Root };
            elms.AddRange(schemeSxml.Descendants("SubDirectory"));

            int count = 0;

            // The wait form stays up for the whole loop and is disposed by using even if an upload
            // throws.
            using (var progress = new WaitFormSrv())
            {

                progress.Show("Идет выгрузка файлов ...", "Пожалуйста, подождите");

                foreach (var node in elms)
                {
                    // Each node's own Path is combined with its files' names, and parent paths are
                    // not joined, so Path must already hold the full relative folder; a missing
                    // Path gives null, and Path.Combine throws on null.
                    var path = node.Attribute("Path")?.Value;
                    // Only direct File children are taken, so each file is visited once even with
                    // nested folders.
                    foreach (var file in node.Elements("File").ToList())
                    {
                        // Example: Path "Pack\Acts" and FileName "a.pdf" give "Pack\Acts\a.pdf",
                        // with the element's text, e.g. 42, parsed next as the media id.
                        var fileName = System.IO.Path.Combine(path, file.Attribute("FileName").Value);
                        var mediaId = long.Parse(file.Value);
                        loadMedia.UploadDocument(mediaId, fileName);
                        // Counts every attempted file, whatever UploadDocument returns.
                        count++;
                    }
                }
            }

            if (MessageBox.Show(
                $"Выгружено на диск {count} документов.\nОткрыть папку с выгруженными документами?",
                "Выгрузка завершена",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
                ) == DialogResult.Yes)
            {
                //"/select, [ИмяФайлаСПолнымПутем]"
                var argument = "/select, \"" + dlg.SelectedPath + @"\" + schemeSxml.Root.Attribute("Path")?.Value + "\"";
                // Opens Explorer with the root Path entry selected inside the chosen folder, e.g.
                // C:\Out and root Path "Pack" select C:\Out\Pack.
                System.Diagnostics.Process.Start("explorer.exe", argument);
            }
        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the main part of the split button only opens its drop-down, so the button
            // works as a menu.
            toolStripSplitButton1.ShowDropDown();
        }

        private void toolStripButtonEdit_ButtonClick(object sender, EventArgs e)
        {
            // Same as above for the edit button.
            toolStripButtonEdit.ShowDropDown();
        }

        /// <summary>
        /// Selection changes are handled through bindingSourceMain_CurrentChanged instead.
        /// </summary>
        private void dataGridViewMain_SelectionChanged(object sender, EventArgs e)
        {
           
        }

        private void bindingSourceMain_CurrentChanged(object sender, EventArgs e)
        {
            SchemeOne scheme = bindingSourceMain.Current as SchemeOne;
            if (scheme == null)
            {
                return;
            }

            // Status totals and toolbar are refreshed each time the current portfolio changes.
            DocCount(scheme);
            RefreshButtons();
        }

        private void DocCount(SchemeOne scheme)
        {
            // The cast holds because RefreshDataGrid always binds a List; e.g. three portfolios
            // with 2, 0 and 5 documents show 3 portfolios containing 7 documents.
            tsslDocCount.Text = $"Количество портфелей: {bindingSourceMain.Count}, содержащих {(bindingSourceMain.DataSource as List<SchemeOne>).Sum(s => s.DocCount)} документов(а).";
        }

        private void dataGridViewMain_CellDoubleClick( object sender, DataGridViewCellEventArgs e )
        {
            // The clicked cell's indexes are ignored; the current row is opened.
            OpenForm();
        }

        private void OpenForm()
        {
            // Only null before InitializeComponent has run.
            if (bindingSourceMain == null)
            {
                return;
            }
            var schemeOne = bindingSourceMain.Current as SchemeOne;
            if (schemeOne != null)
            {
                var schemeViewForm = new SchemeViewForm(schemeOne);
                if (schemeViewForm.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's Scheme replaces the stored XML only on OK, then the row
                    // position is kept as in the structure editor.
                    schemeOne.XmlScheme = schemeViewForm.Scheme;
                    new SchemeFactory().UpdateScheme(schemeOne);
                    var position = bindingSourceMain.IndexOf(schemeOne);
                    RefreshDataGrid();
                    bindingSourceMain.Position = position;
                }
            }
        }

        /// <summary>
        /// The sender is cast to ToolStripSplitButton, so this handler fits only split buttons.
        /// </summary>
        private void toolStripButtonDisk_ButtonClick(object sender, EventArgs e)
        {
            ((ToolStripSplitButton)sender).ShowDropDown();
        }

        private void ToolStripMenuItemSavePrint_Click(object sender, EventArgs e)
        {
            var scheme = (SchemeOne)bindingSourceMain.Current;
            if (scheme == null)
            {
                return;
            }

            var dlg = new FolderBrowserDialog() { Description = "Выбор папки для выгрузки документов" };

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Same walk as the full export, but UploadFiles is given the PrintForm media filter.
            var loadMedia = new UploadFiles(dlg.SelectedPath, RalleRo.Data.Factories.FactMedia.MediaFilter.PrintForm);

            var schemeSxml = XDocument.Load(new StringReader(scheme.XmlScheme));

            var elms = new List<XElement>() { schemeSxml.Root };
            elms.AddRange(schemeSxml.Descendants("SubDirectory"));

            int count = 0;

            using (var progress = new WaitFormSrv())
            {

                progress.Show("Идет выгрузка файлов ...", "Пожалуйста, подождите");

                foreach (var node in elms)
                {
                    var path = node.Attribute("Path")?.Value;
                    foreach (var file in node.Elements("File").ToList())
                    {
                        var fileName = System.IO.Path.Combine(path, file.Attribute("FileName").Value);
                        var mediaId = long.Parse(file.Value);
                        // Counts only files for which UploadDocument returns a positive value, so
                        // the total can be smaller than the number of File elements.
                        if (loadMedia.UploadDocument(mediaId, fileName) > 0)
                        {
                            count++;
                        }
                    }
                }
            }

            if (MessageBox.Show(
                $"Выгружено на диск {count} документов.\nОткрыть папку с выгруженными документами?",
                "Выгрузка завершена",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
                ) == DialogResult.Yes)
            {
                //"/select, [ИмяФайлаСПолнымПутем]"
                var argument = "/select, \"" + dlg.SelectedPath + @"\" + schemeSxml.Root.Attribute("Path")?.Value + "\"";
                System.Diagnostics.Process.Start("explorer.exe", argument);
            }
        }

        private void SetSchemeForm_Load( object sender, EventArgs e )
        {

        }

        private void ToolStripMenuItemFnsRequest_Click(object sender, EventArgs e)
        {
            // FilterIndex is 1-based, so the PDF filter is preselected.
            var dlg = new OpenFileDialog()
            {
                Multiselect = false,
                Filter = $"Файлы pdf ({"*.pdf"})|{"*.pdf"}|Все файлы ({"*.*"})|{"*.*"}",
                FilterIndex = 1
            };

            if (DialogResult.OK == dlg.ShowDialog())
            {
                // The cursor in use is saved and restored around the slow prepare step.
                var currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                var exerequest = new ExcecRequest(dlg.FileName);
                exerequest.prepare();
                Cursor.Current = currentCursor;

                // Stops before any portfolio is created when no requested document was found.
                if (!exerequest.foundDocIds.Any())
                {
                    MessageBox.Show("Запрошенные документы не найдены", "Баланс-2: Архив ЭДО");
                    return;
                }

                MessageBox.Show($"Документов в Требовании: {exerequest.allRequestsCount}\nДокументов найдено в Архиве: {exerequest.foundDocIds.Count}", "Баланс-2: Архив ЭДО");

                // The callback shows SchemeEdit for the proposed portfolio and returns true only
                // when the dialog closes with OK.
                if (exerequest.createScheme(-1, (schOne) => 
                {
                    return DialogResult.OK == new SchemeEdit(schOne).ShowDialog();

                }))
                {
                    var currentCursor2 = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // After creation the grid reloads with the last row selected, and OpenForm
                    // then opens that row's structure.
                    exerequest.create();
                    RefreshDataGrid(true);
                    Cursor.Current = currentCursor2;
                    OpenForm();

                    // Documents that were not found are listed only after the portfolio has been
                    // created.
                    if (exerequest.notFoundDocs.Any())
                    {
                        FileInfoForm.showText(exerequest.notFoundDocs);
                    }

                }



            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.DataGridView dataGridViewMain;
        private System.Windows.Forms.BindingSource bindingSourceMain;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNewScheme;
        private System.Windows.Forms.ToolStripMenuItem создатьИзШаблонаToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonEdit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditStruct;
        /// <summary>
        /// A separator despite its name; toolStripButton1_Click is attached to the details menu
        /// item.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripButton tsButtonAppendFiles;
        private System.Windows.Forms.ToolStripMenuItem сведенияКомплектаToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonDisk;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveAll;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSavePrint;
        private System.Windows.Forms.ToolStripStatusLabel tsslDocCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDocCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFnsRequest;
        private System.Windows.Forms.ToolStripLabel tsLabelAddDoc;

        /// <summary>
        /// Disposing components also releases bindingSourceMain, which was created inside that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, status strip and grid; columns bind to Name, MasterName, Note,
        /// DocCount and LastEditData, edit, remove and export start disabled, the append controls
        /// start hidden, and CurrentChanged is wired to bindingSourceMain_CurrentChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetSchemeForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemNewScheme = new System.Windows.Forms.ToolStripMenuItem();
            this.создатьИзШаблонаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFnsRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonEdit = new System.Windows.Forms.ToolStripSplitButton();
            this.сведенияКомплектаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEditStruct = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDisk = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSavePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsButtonAppendFiles = new System.Windows.Forms.ToolStripButton();
            this.tsLabelAddDoc = new System.Windows.Forms.ToolStripLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslDocCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.dataGridViewMain = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDocCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceMain = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton1,
            this.toolStripButtonEdit,
            this.toolStripButtonRemove,
            this.toolStripButton1,
            this.toolStripButtonDisk,
            this.tsButtonAppendFiles,
            this.tsLabelAddDoc});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1038, 54);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemNewScheme,
            this.создатьИзШаблонаToolStripMenuItem,
            this.ToolStripMenuItemFnsRequest});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(global::QuasaNex.Properties.Resources.Add_32x32));
            this.toolStripSplitButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(123, 51);
            this.toolStripSplitButton1.Text = "Создать портфель";
            this.toolStripSplitButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // ToolStripMenuItemNewScheme
            // 
            this.ToolStripMenuItemNewScheme.Name = "ToolStripMenuItemNewScheme";
            this.ToolStripMenuItemNewScheme.Size = new System.Drawing.Size(256, 22);
            this.ToolStripMenuItemNewScheme.Text = "Создать новый";
            this.ToolStripMenuItemNewScheme.Click += new System.EventHandler(this.ToolStripMenuItemNew_Click);
            // 
            // создатьИзШаблонаToolStripMenuItem
            // 
            this.создатьИзШаблонаToolStripMenuItem.Name = "создатьИзШаблонаToolStripMenuItem";
            this.создатьИзШаблонаToolStripMenuItem.Size = new System.Drawing.Size(256, 22);
            this.создатьИзШаблонаToolStripMenuItem.Text = "Создать из шаблона";
            this.создатьИзШаблонаToolStripMenuItem.Visible = false;
            // 
            // ToolStripMenuItemFnsRequest
            // 
            this.ToolStripMenuItemFnsRequest.Name = "ToolStripMenuItemFnsRequest";
            this.ToolStripMenuItemFnsRequest.Size = new System.Drawing.Size(256, 22);
            this.ToolStripMenuItemFnsRequest.Text = "Документы для Требования ФНС";
            this.ToolStripMenuItemFnsRequest.ToolTipText = "Требование ФНС по предоставлению документов (информации)";
            this.ToolStripMenuItemFnsRequest.Click += new System.EventHandler(this.ToolStripMenuItemFnsRequest_Click);
            // 
            // toolStripButtonEdit
            // 
            this.toolStripButtonEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.сведенияКомплектаToolStripMenuItem,
            this.ToolStripMenuItemEditStruct});
            this.toolStripButtonEdit.Enabled = false;
            this.toolStripButtonEdit.Image = ((System.Drawing.Image)(global::QuasaNex.Properties.Resources.Edit_32x32));
            this.toolStripButtonEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonEdit.Name = "toolStripButtonEdit";
            this.toolStripButtonEdit.Size = new System.Drawing.Size(77, 51);
            this.toolStripButtonEdit.Text = "Изменить";
            this.toolStripButtonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonEdit.ButtonClick += new System.EventHandler(this.toolStripButtonEdit_ButtonClick);
            // 
            // сведенияКомплектаToolStripMenuItem
            // 
            this.сведенияКомплектаToolStripMenuItem.Name = "сведенияКомплектаToolStripMenuItem";
            this.сведенияКомплектаToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.сведенияКомплектаToolStripMenuItem.Text = "Сведения о портфеле";
            this.сведенияКомплектаToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // ToolStripMenuItemEditStruct
            // 
            this.ToolStripMenuItemEditStruct.Name = "ToolStripMenuItemEditStruct";
            this.ToolStripMenuItemEditStruct.Size = new System.Drawing.Size(193, 22);
            this.ToolStripMenuItemEditStruct.Text = "Состав портфеля";
            this.ToolStripMenuItemEditStruct.Click += new System.EventHandler(this.ToolStripMenuItemEditStruct_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.Enabled = false;
            this.toolStripButtonRemove.Image = ((System.Drawing.Image)(global::QuasaNex.Properties.Resources.Delete_32x32));
            this.toolStripButtonRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Size = new System.Drawing.Size(55, 51);
            this.toolStripButtonRemove.Text = "Удалить";
            this.toolStripButtonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 54);
            // 
            // toolStripButtonDisk
            // 
            this.toolStripButtonDisk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSaveAll,
            this.ToolStripMenuItemSavePrint});
            this.toolStripButtonDisk.Enabled = false;
            this.toolStripButtonDisk.Image = ((System.Drawing.Image)(global::QuasaNex.Properties.Resources.SaveTo_32x32));
            this.toolStripButtonDisk.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonDisk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDisk.Name = "toolStripButtonDisk";
            this.toolStripButtonDisk.Size = new System.Drawing.Size(132, 51);
            this.toolStripButtonDisk.Text = "Сохранить на диске";
            this.toolStripButtonDisk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDisk.ButtonClick += new System.EventHandler(this.toolStripButtonDisk_ButtonClick);
            // 
            // ToolStripMenuItemSaveAll
            // 
            this.ToolStripMenuItemSaveAll.Name = "ToolStripMenuItemSaveAll";
            this.ToolStripMenuItemSaveAll.Size = new System.Drawing.Size(344, 22);
            this.ToolStripMenuItemSaveAll.Text = "Сохранить все файлы документов на диске";
            this.ToolStripMenuItemSaveAll.Click += new System.EventHandler(this.toolStripButtonDisk_Click);
            // 
            // ToolStripMenuItemSavePrint
            // 
            this.ToolStripMenuItemSavePrint.Name = "ToolStripMenuItemSavePrint";
            this.ToolStripMenuItemSavePrint.Size = new System.Drawing.Size(344, 22);
            this.ToolStripMenuItemSavePrint.Text = "Сохранить печатные копии документов на диске";
            this.ToolStripMenuItemSavePrint.Click += new System.EventHandler(this.ToolStripMenuItemSavePrint_Click);
            // 
            // tsButtonAppendFiles
            // 
            this.tsButtonAppendFiles.Image = ((System.Drawing.Image)(global::QuasaNex.Properties.Resources.AddProject_32x32));
            this.tsButtonAppendFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsButtonAppendFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonAppendFiles.Name = "tsButtonAppendFiles";
            this.tsButtonAppendFiles.Size = new System.Drawing.Size(129, 51);
            this.tsButtonAppendFiles.Text = "Добавить в портфель";
            this.tsButtonAppendFiles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsButtonAppendFiles.ToolTipText = "Добавить в выбранный портфель документы из буфера обмена";
            this.tsButtonAppendFiles.Visible = false;
            this.tsButtonAppendFiles.Click += new System.EventHandler(this.toolStripButtonAppendFiles_Click);
            // 
            // tsLabelAddDoc
            // 
            this.tsLabelAddDoc.BackColor = System.Drawing.SystemColors.Info;
            this.tsLabelAddDoc.ForeColor = System.Drawing.SystemColors.Highlight;
            this.tsLabelAddDoc.Name = "tsLabelAddDoc";
            this.tsLabelAddDoc.Size = new System.Drawing.Size(0, 51);
            this.tsLabelAddDoc.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslDocCount});
            this.statusStrip1.Location = new System.Drawing.Point(0, 664);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1038, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslDocCount
            // 
            this.tsslDocCount.Name = "tsslDocCount";
            this.tsslDocCount.Size = new System.Drawing.Size(0, 17);
            // 
            // dataGridViewMain
            // 
            this.dataGridViewMain.AllowUserToAddRows = false;
            this.dataGridViewMain.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewMain.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewMain.AutoGenerateColumns = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column4,
            this.ColumnDocCount,
            this.Column3});
            this.dataGridViewMain.DataSource = this.bindingSourceMain;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMain.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMain.Location = new System.Drawing.Point(0, 54);
            this.dataGridViewMain.Name = "dataGridViewMain";
            this.dataGridViewMain.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMain.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewMain.Size = new System.Drawing.Size(1038, 610);
            this.dataGridViewMain.TabIndex = 2;
            this.dataGridViewMain.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMain_CellDoubleClick);
            this.dataGridViewMain.SelectionChanged += new System.EventHandler(this.dataGridViewMain_SelectionChanged);
            this.dataGridViewMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewMain_MouseDown);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "Name";
            this.Column1.HeaderText = "Наименование портфеля";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 300;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "MasterName";
            this.Column2.HeaderText = "Организация";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 200;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "Note";
            this.Column4.FillWeight = 300F;
            this.Column4.HeaderText = "Описание";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 300;
            // 
            // ColumnDocCount
            // 
            this.ColumnDocCount.DataPropertyName = "DocCount";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnDocCount.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnDocCount.HeaderText = "Документов в портфеле";
            this.ColumnDocCount.Name = "ColumnDocCount";
            this.ColumnDocCount.ReadOnly = true;
            this.ColumnDocCount.Width = 80;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "LastEditData";
            this.Column3.HeaderText = "Дата изменения";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Visible = false;
            // 
            // bindingSourceMain
            // 
            this.bindingSourceMain.CurrentChanged += new System.EventHandler(this.bindingSourceMain_CurrentChanged);
            // 
            // SetSchemeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1038, 686);
            this.Controls.Add(this.dataGridViewMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SetSchemeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Портфели документов";
            this.Load += new System.EventHandler(this.SetSchemeForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
