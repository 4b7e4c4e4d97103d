/*
 * Shows the card of one document flow and the files that belong to it. LoadData reads the flow's
 * media rows and its first SbisView record through the data factories, orders the files for the
 * grid, fills the read-only text boxes and sets view-only mode from the user's See permission. A
 * right click on a grid row builds a new context menu each time. Its items depend on whether the
 * row is a signature or a root file, and on whether CryptoProArchFactory holds a link id for the
 * row; those items call CryptoProArchApi and store the results through the factory. The refresh
 * button downloads the document again and reruns LoadData, while IsWaiting blocks a second refresh
 * and closing the form. Each closing attempt writes the archive flag and reason back through
 * DocFlowFactory.
 */
using Autofac;
using NLog;
using RENBERIO.QuasaNex.CryptoProArchive;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using RENBERIO.QuasaNex.Domain.Items.CryptoProArchive;
using RENBERIO.QuasaNex.SbisApi;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Sbis;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Arch;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.Core.Helpers;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Sbis;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.DossierForms;
using QuasaNex.Forms.Crypto;
using QuasaNex.Forms.CryptoProArchive;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.Other.EditForms;
using QuasaNex.Interface;
using QuasaNex.Properties;
using QuasaNex.UserActivity.Logger;
using QuasaNex.Upload;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TextReader;
using Resources = QuasaNex.Properties.Resources;

namespace QuasaNex.Forms.Sbis
{
    public partial class SbisDocForm : Form
    {
        #region ...........................Fields..................................

        /// <summary>
        /// Backing field for IsWaiting; it is true only while buttonRefresh_Click awaits the server
        /// update.
        /// </summary>
        private bool isWaiting;
        /// <summary>
        /// Backing field for ReadOnly; the property setter is what applies the mode to the
        /// controls.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// One NLog logger shared by all instances; handlers log the exception here before showing
        /// their own short message.
        /// </summary>
        internal static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region .........................Properties.............................
        /// <summary>
        /// Card record shown on the form. LoadData sets it to the first flow record for the id, and
        /// most handlers read it for the document name, FlowId, SbisDocId, comment and archive
        /// reason.
        /// </summary>
        public SbisView Current { get; private set; }

        /// <summary>
        /// Flow id passed to the constructor and used as the key for media rows, archive link ids,
        /// tags and the M4D view. It is assigned only after LoadData returns, so LoadData works
        /// from its parameter instead.
        /// </summary>
        public long DocflowId { get; }

        /// <summary>
        /// Compared with the archive check box in FormClosing; when the two differ, the form's
        /// DialogResult becomes OK.
        /// </summary>
        private bool ArchiveInState { get; set; }

        /// <summary>
        /// Each assignment also flips buttonRefresh.Enabled, so a second refresh cannot start while
        /// one is awaiting; FormClosing reads the flag to cancel closing.
        /// </summary>
        private bool IsWaiting
        {
            get => isWaiting;
            set
            {
                isWaiting = value;
                buttonRefresh.Enabled = !isWaiting;
            }
        }

        /// <summary>
        /// Each assignment calls SetReadOnlyMode at once, so setting it walks the form's controls
        /// again.
        /// </summary>
        private bool ReadOnly
        {
            get => readOnly;
            set
            {
                readOnly = value;
                SetReadOnlyMode(readOnly);
            }
        }
        #endregion

        #region ..................Constructor -Destructor......................

        /// <summary>
        /// InitializeComponent must run first because LoadData writes into the designer's controls
        /// and binding source.
        /// </summary>
        public SbisDocForm(long docflowId)
        {
            InitializeComponent();
            // The designer declares the four columns with DataPropertyName; with autogeneration
            // off, binding MediaRow items adds no extra column per property.
            dataGridViewFiles.AutoGenerateColumns = false;
            LoadData(docflowId);
            DocflowId = docflowId;
        }

        private void LoadData(long docflowId)
        {
            // Reads the files of this flow, reorders them with SortFileList and binds the grid
            // through mediaListBindingSource. The Current of that binding source is the selected
            // row that the menu and double-click handlers read later.
            var mediaFactory = new MediaFactory();
            var mediaList = mediaFactory.FetchMediaListSbis(docflowId);
            mediaListBindingSource.DataSource = SortFileList(mediaList);
            dataGridViewFiles.DataSource = mediaListBindingSource;

            var factory = new SbisFlowFactory();
            // A flow id can return a list of records, but only the first one (FirstOrDefault) is
            // shown on the card.
            var doclist = factory.GetSbisFlowList(docflowId);

            Current = doclist.FirstOrDefault();
            
            textBoxType.Text = Current.Type;
            textBoxDoc.Text = Current.DocumentName;
            textBoxNum.Text = Current.DocumentNumber;
            textBoxDate.Text = Current.DocumentDate;
            textBoxSender.Text = Current.Organization;
            textBoxReciever.Text = Current.CounterAgent;
            textBoxFunction.Text = Current.Function;
            // The count is taken after sorting, so it is the number of rows the grid actually
            // shows.
            textBoxFileCount.Text = mediaListBindingSource.Count.ToString();

            textBoxStatus.Text = Current.StateName;
            textBoxDirection.Text = Current.DirectionRus;
            textBoxSendDate.Text = Current.DocumentSendDate;
            textBoxLastDate.Text = Current.DocumentLastStamp;
            textBoxDepart.Text = Current.Department;

            // The icon tells whether extracted text is stored for the document: an added circle
            // when ExistsInnerText is true, a cross otherwise.
            labelIsInnerText.Image = Current.ExistsInnerText
                ? Resources.Added_circle_blue32x32
                : Resources.Circle_cross_blue32x32;

            // Setting Checked from code raises no Click event, so checkBoxArchive_Click and its
            // reason editor do not run while the card is being filled.
            checkBoxArchive.Checked = Current.IsArchive;
            textBoxStorageReason.Text = Current.StorageReason;
            textBoxComment.Text = Current.Comment;

            // The M4D label stays hidden unless the record reports HasM4D; clicking it opens
            // M4DViewForm.
            labelM4DStatus.Visible = Current.HasM4D;

            // Same count as the hidden textBoxFileCount, shown in the status strip under the grid.
            toolStripStatusLabelFilleCount.Text = $"Файлов в составе документа: {mediaListBindingSource.Count}";

            tsbTag.Text = $"Теги – дополнительные{Environment.NewLine}атрибуты документа";

            // The view is logged on every LoadData run, so a successful refresh writes a second
            // ViewDocument entry.
            UserActionLogger.Obj.Write(UserActionType.ViewDocument,
                $"Открытие карточки документа Saby Docs ({Current.DocumentName})");
            // The permission check is per flow: without See rights for Current.FlowId the form
            // switches to view-only. It runs last, so it covers the controls that were just
            // filled.
            ReadOnly = !SecContext.Obj.IsGrantForDoc(DocPermissions.See, Current.FlowId);
        }

        /// <summary>
        /// Builds the display order. Each root file comes first, followed by every row whose name
        /// starts with the root name without its last extension. For example, root "Счет.xml" gives
        /// "Счет", so "Счет.xml" and "Счет.xml.sig" come next. Then come the "Дополнительно/" rows
        /// sorted by display name, the "PDF/" rows and the passage report rows.
        /// </summary>
        private MediaList SortFileList(MediaList list)
        {
            var sortList = new MediaList();
            foreach (var doc in list.Where(w => w.DocRoot))
            {
                // Cuts the root name at its last dot, so "Акт.v2.xml" becomes "Акт.v2" and its
                // signature files such as "Акт.v2.xml.sig" share that prefix.
                string docstart = doc.FileName.Substring(0, doc.FileName.LastIndexOf('.'));
                sortList.AddRange(list.Where(w => w.FileName.StartsWith(docstart)));
            }

            // Only rows that match one of these prefix groups reach the result, in the order the
            // groups are added here.
            sortList.AddRange(list.Where(w => w.FileName.StartsWith("Дополнительно/")).OrderBy(o => o.DisplayFileName));
            sortList.AddRange(list.Where(w => w.FileName.StartsWith("PDF/")));
            sortList.AddRange(list.Where(w => w.FileName.StartsWith("Справка о прохождении документа")));
            return sortList;
        }
        #endregion

        #region ................Control Handlers..................
        /// <summary>
        /// Shows the stored text and details of the selected row in a modal FileInfoForm.
        /// </summary>
        private void ShowTextContentHandler(object sender, EventArgs e)
        {
            var fileInfoForm = new FileInfoForm((MediaRow)mediaListBindingSource.Current);
            fileInfoForm.ShowDialog();
        }

        /// <summary>
        /// Menu handler for "signature info"; it checks the selected signature row against its
        /// signed file without looking at stored archive signatures.
        /// </summary>
        private void VerifSignClick(object sender, EventArgs e)
        {
            VerifSign();
        }

        /// <summary>
        /// Scans the rows that are not signatures, i.e. whose content type with the leading dot
        /// trimmed is not in DigSignatureExtention. It returns the first row whose bytes
        /// SignFilesHelper.SignMatch accepts for this signature, or null when none match.
        /// </summary>
        private static MediaRow GetFileMatchedForSign(MediaRow sig, MediaList list)
        {
            MediaRow file = null;
            foreach (MediaRow row in list.Where(w => !Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
            {
                if (SignFilesHelper.SignMatch(row.Stream, sig.Stream))
                {
                    file = row;
                    break;
                }
            }
            return file;
        }

        /// <summary>
        /// Verifies the selected detached signature against the file it signs. With
        /// checkCryptoProArch set and archive media stored for that file, it verifies a stored
        /// archive signature that matches the file instead of the row's own bytes.
        /// </summary>
        private void VerifSign(bool checkCryptoProArch = false)
        {
            // Returns quietly when the selection is not a MediaRow or the grid source is not a
            // MediaList, for example on an empty grid.
            if (!(mediaListBindingSource.Current is MediaRow sig)) return;

            if (!(mediaListBindingSource.DataSource is MediaList mediaList)) return;

            MediaRow file = null;
            file = GetFileMatchedForSign(sig, mediaList);

            // No data file matched the signature bytes, so the user is warned and nothing is
            // verified.
            if (file == null)
            {
                MessageBox.Show("Не удалось найти подписанный файл по имени файла подписи:\n\n" + sig.DisplayFileName
                    , Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A signature row without bytes is skipped with no message.
            if (sig.Stream != null)
            {
                var cryptoProArchFactory = new CryptoProArchFactory();
                // The link id is looked up by flow and by the signed file's id, not the signature
                // row's id, because archive links are stored against the data file.
                var cryptoProId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, file.Id);
                if (checkCryptoProArch && cryptoProArchFactory.IsExistCpArchMedia(cryptoProId))
                {
                    // Keeps only the stored archive signatures whose bytes CryptoHelper.SignMatch
                    // accepts for the signed file, as (name, bytes) pairs.
                    var lisSigns = cryptoProArchFactory.FetchCpArchSigns(cryptoProId).Select(s => (Name: s.FileName, Sign: s.FileData)).Where(f => CryptoHelper.SignMatch(file?.Stream, f.Sign)).ToList();
                    // With exactly one match, that signature is verified. If its bytes are null,
                    // the method returns without showing anything.
                    if (lisSigns.Count == 1)
                    {
                        var tuple = lisSigns[0];
                        if (tuple.Sign != null)
                            VerifSignForm.VerifyDetachedSign(tuple.Name, tuple.Sign, file?.DisplayFileName, file?.Stream);
                        return;
                    }
                    else
                    {
                        // With zero or several matches, the first stored signature whose
                        // certificates match the selected row is used. When none match, the
                        // default tuple has a null Sign, so nothing is shown.
                        var tupleSign = lisSigns.FirstOrDefault(s => CryptoHelper.IsMatchCerts(sig.Stream, s.Sign) == true);
                        if (tupleSign.Sign != null)
                        {
                            VerifSignForm.VerifyDetachedSign(tupleSign.Name, tupleSign.Sign, file?.DisplayFileName, file?.Stream);
                            return;
                        }
                    }
                }
                else
                {
                    // Plain path: the selected row's own signature bytes are checked against the
                    // matched file.
                    VerifSignForm.VerifyDetachedSign(sig.DisplayFileName, sig.Stream, file?.DisplayFileName, file?.Stream);
                }
            }
        }

        /// <summary>
        /// Extracts text again from the selected file's bytes and stores it. The extension comes
        /// from the last dot segment, so "Акт.pdf" gives ".pdf" for the extractor.
        /// </summary>
        private void RefreshInnerTextHandler(object sender, EventArgs e)
        {
            var curCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            var row = (MediaRow)mediaListBindingSource.Current;
            var text = InnerTextClass.GetInnerText(row.Stream, "." + row.FileName.Split('.').LastOrDefault());
            var mediaFactory = new MediaFactory();
            // The text is saved to the database first and then copied into the in-memory row, so
            // FileInfoForm shows the new text without a reload.
            mediaFactory.UpdateInnerText(row.Id, text);
            row.InnerText = text;

            Cursor.Current = curCursor;

            var fileInfoForm = new FileInfoForm(row);
            fileInfoForm.ShowDialog();
        }

        /// <summary>
        /// Double-click dispatch: signature rows are verified, M4D XML files open a service page,
        /// and any other file is written to the temp folder and opened by the shell.
        /// </summary>
        private void dataGridViewFiles_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // An empty grid has no current row to cast.
            if (mediaListBindingSource.Count == 0) return;

            var row = (MediaRow)mediaListBindingSource.Current;
            if (row.Stream == null)
            {
                MessageBox.Show("Невозможно показать содержимое файла"
                    , "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                // Keeps the last path segment only, so "PDF/Счет.pdf" becomes "Счет.pdf".
                string file = row.FileName.Split('/').LastOrDefault();

                if (Constants.DigSignatureExtention.Contains(row.ContentType.Trim('.')))
                {
                    // Passes true so that stored archive signatures are preferred when the signed
                    // file has archive media.
                    VerifSign(true);
                }
                else if (file.ToUpper().StartsWith("ON_DOVBB") && file.ToUpper().EndsWith(".XML"))
                {
                    // The name test ignores case, so "on_dovbb_1.xml" and "ON_DOVBB_1.XML" both
                    // take this branch; the attributes are read from the file's XML.
                    XmlM4DExtract.M4DInfo m4d = XmlM4DExtract.GetXmlM4DAttribute(row.Stream);
                    // Builds the info page address from the source, guid and two INN values read
                    // from the M4D file.
                    var m4dUrl = $"{m4d.Source}/EMCHD/get-info?guid={m4d.M4DGuid}&innP={m4d.InnPrincipal}&innR={m4d.InnConfidant}";
                    // Only an absolute http or https address is started; anything else, such as a
                    // bad or empty source, gets a warning that quotes the source.
                    if (Uri.TryCreate(m4dUrl, UriKind.Absolute, out var m4dUri)
                        && (m4dUri.Scheme == Uri.UriSchemeHttp || m4dUri.Scheme == Uri.UriSchemeHttps))
                    {
                        Process.Start(m4dUri.AbsoluteUri);
                    }
                    else
                    {
                        MessageBox.Show("Не удалось показать файл\n\nНекорректный адрес сервиса в файле МЧД: " + m4d.Source
                            , "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // A ".b2l" file gets ".xml" appended, so "doc.b2l" is saved as "doc.b2l.xml"
                    // and opened by the XML file association.
                    if (row.FileName.EndsWith(".b2l")) file += ".xml";

                    var tmp = Path.Combine(Path.GetTempPath(), file.Replace('/', '.'));
                    var content = row.Stream;
                    // For an UPD file or a root XML file, the first row whose display name starts
                    // with "печатная форма" is opened instead, saved under its own display name,
                    // when that row has bytes.
                    if (FileHelper.IsUpd(row.DisplayFileName, false)
                        || (row.DocRoot && row.ContentType.ToLower().TrimStart('.') == "xml"))
                    {
                        var printRow = ((MediaList)mediaListBindingSource.DataSource).FirstOrDefault(f => f.DisplayFileName.ToLower().StartsWith("печатная форма"));
                        if (printRow != null && printRow.Stream != null)
                        {
                            content = printRow.Stream;
                            tmp = Path.Combine(Path.GetTempPath(), printRow.DisplayFileName);
                        }
                    }
                    // WriteAllBytes replaces any earlier temp file of the same name, so opening
                    // the same file twice reuses the path.
                    File.WriteAllBytes(tmp, content);
                    Process.Start(tmp);
                }
            }
            catch (Exception error)
            {
                // Any failure in writing or starting the file ends here as a warning, and the
                // finally block puts the cursor back.
                MessageBox.Show("Не удалось показать файл\n\n" + error.Message
                    , "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the document's web address with the shell, but only when a record is loaded and it
        /// has an address.
        /// </summary>
        private void buttonUrl_Click(object sender, EventArgs e)
        {
            if (Current != null && Current.PathUrl != null)
                Process.Start(Current.PathUrl);
        }

        private void gridContextMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Builds the right-click menu from scratch on every right click. The items depend on the
        /// selection, on the row type and on whether archive links exist for the row.
        /// </summary>
        private void dataGridViewFiles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A click on the column header row (RowIndex -1) is ignored.
            if (!(sender is DataGridView dgv)
                || e.RowIndex < 0) return;

            // The selection is captured before the clicked row is made current, so a right click
            // inside a multi-row selection keeps that selection.
            var indexesRows = dgv.SelectedRows.Cast<DataGridViewRow>().Select(s => s.Index).ToArray();
            if (e.Button == MouseButtons.Right)
            {
                var mnu = new ContextMenuStrip();
                // When several rows are selected and the click falls on one of them, only the bulk
                // upload item is offered.
                if (indexesRows.Count() > 1 && indexesRows.Contains(e.RowIndex))
                {
                    mnu.Items.Add("Выгрузить файлы на диск", null, UploadToDiskHandler);
                }
                else if (dgv.CurrentRow != null)
                {
                    // Moves the current cell to the clicked row. Column -1, the row header, maps
                    // to column 1 (the file name), because CurrentCell needs a real cell.
                    if (e.Button == MouseButtons.Right && e.RowIndex != -1)
                    {
                        var row = dgv.Rows[e.RowIndex];
                        dgv.CurrentCell = row.Cells[e.ColumnIndex == -1 ? 1 : e.ColumnIndex];
                        row.Selected = true;
                        dgv.Focus();
                    }
                    var item = dgv.CurrentRow.DataBoundItem as MediaRow;
                    if (item != null)
                    {
                        // Signature rows get the signature info item instead of "open file".
                        if (Constants.DigSignatureExtention.Contains(item.ContentType.Trim('.')))
                        {
                            var item1 = new ToolStripMenuItem("Сведения об электронной подписи");
                            item1.Click += VerifSignClick;
                            mnu.Items.AddRange(new ToolStripItem[] { item1 });

                            // The enriched-signature item appears only when the signed file is a
                            // root file and stored archive media exists for it.
                            var file = GetFileMatchedForSign(item, (MediaList)mediaListBindingSource.DataSource);
                            if (file != null && file.DocRoot)
                            {
                                var cpafactory = new CryptoProArchFactory();
                                var cryptoProId = cpafactory.GetCryptoProIdFromDb(DocflowId, file.Id);
                                if (cpafactory.IsExistCpArchMedia(cryptoProId))
                                {
                                    var item11 = new ToolStripMenuItem("Сведения об обогащенной электронной подписи");
                                    item11.Click += VerifyEnrichedSignClick;
                                    mnu.Items.AddRange(new ToolStripItem[] { item11 });
                                }
                            }
                        }
                        else
                        {
                            mnu.Items.Add("Открыть файл", null, ShowFileHandler);
                        }

                        // Every single-row menu offers an upload to disk.
                        mnu.Items.Add("Выгрузить файл на диск", null, UploadToDiskHandler);

                        // Only root files get the text items and the archive items.
                        if (item.DocRoot)
                        {
                            mnu.Items.Add("Просмотреть текстовое содержимое файла", null, ShowTextContentHandler);
                            mnu.Items.Add("Извлечь текстовое содержимое файла", null, RefreshInnerTextHandler);

                            {
                                var cpafactory = new CryptoProArchFactory();
                                var cryptoProId = cpafactory.GetCryptoProIdFromDb(DocflowId, item.Id);
                                // Guid.Empty means no archive link is stored for this file, so
                                // sending and linking are offered; once a link exists, the
                                // history, download, export and delete items are offered instead.
                                if (cryptoProId == Guid.Empty)
                                {
                                    mnu.Items.Add(new ToolStripMenuItem("Отправить в КриптоПро Архив", null, SendToCpArchiveHandler)
                                    { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                    mnu.Items.Add(new ToolStripMenuItem("Связать документ в базе с документом в КриптоПро Архив", null, LinkCpArchiveDocHandler)
                                    { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                }
                                else
                                {
                                    mnu.Items.Add(new ToolStripMenuItem(
                                        "Получить историю документа из КриптоПро Архив",
                                        null, GetDocHistoryFromCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                    mnu.Items.Add(new ToolStripMenuItem("Загрузить в базу данных эл.подписи из КриптоПро Архив",
                                        null, DownloadToDbSignsFromCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                    // Export needs signatures already downloaded into the
                                    // database, so it is offered only when archive media exists
                                    // for the link id.
                                    if (cpafactory.IsExistCpArchMedia(cryptoProId))
                                    {
                                        mnu.Items.Add(new ToolStripMenuItem(
                                            "Выгрузить на диск документ и эл.подписи из КриптоПро Архив",
                                            null, ExportToDiskCpArchiveSignsHandler)
                                        {
                                            Visible = ApplicationProperty.CryptoProArchiveEnabled
                                        });
                                    }
                                    mnu.Items.Add(new ToolStripMenuItem("Удалить подписи из КриптоПро Архив",
                                        null, DeleteSignsFromCpArchiveHandler)
                                    {
                                        Visible = ApplicationProperty.CryptoProArchiveEnabled
                                    });
                                }
                            }
                        }
                    }
                }

                // An empty menu is not shown, for example when the current row is not bound to a
                // MediaRow.
                if (mnu.Items.Count > 0)
                {
                    mnu.Show(dgv, dgv.PointToClient(Cursor.Position));
                }
            }
        }

        /// <summary>
        /// The enriched item verifies against the stored archive signatures by passing true.
        /// </summary>
        private void VerifyEnrichedSignClick(object sender, EventArgs e)
        {
            VerifSign(true);
        }

        /// <summary>
        /// Uploads the selected rows into a folder the user picks. The dialog starts at the last
        /// folder used, stored in LocalSettings under "DownloadFilesPath".
        /// </summary>
        private void UploadToDiskHandler(object sender, EventArgs e)
        {
            var rows = dataGridViewFiles.SelectedRows.Cast<DataGridViewRow>();
            if (rows == null) return;

            var fbd = new FolderBrowserDialog()
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                Description = "Выбрать папку для выгрузки документов"
            };
            if (fbd.ShowDialog() != DialogResult.OK) return;

            var path = fbd.SelectedPath;
            // UploadFiles is created with MediaFilter.None and three false flags and is given the
            // selected ids and the document name.
            var документ = new UploadFiles(path, MediaFilter.None, false, false, false);
            var idrecord = rows.Select(s => ((MediaRow)s.DataBoundItem).Id).ToArray();
            var docname = Current.DocumentName;
            var count = документ.UploadDocument(idrecord, docname);
            // A zero count means nothing was written; the user is told that details are in the
            // program log.
            if (count == 0)
            {
                MessageBox.Show(this, "Не было выгружено ни одного файла.\nБолее подробные сведения в протоколе работы программы.", "Баланс-2: Архив ЭДО"
                    , MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (MessageBox.Show(this, $"Выгрузка завершена. Перейти к папке с выгруженными файлами?", "Баланс-2: Архив ЭДО"
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // For a single row, the folder that UploadFiles created is opened; for several
                // rows, the chosen root folder is opened.
                string opath = rows.Count() == 1
                    ? Path.Combine(path, документ.CreatedFolder)
                    : fbd.SelectedPath;
                Process.Start("explorer.exe", "/expand, \"" + opath + "\"");
            }
            // The folder is remembered only after the dialog was confirmed, since cancelling
            // returns earlier.
            LocalSettings.SetValue("DownloadFilesPath", fbd.SelectedPath);
        }

        /// <summary>
        /// Same temp-file naming as the double-click path, including the ".b2l" to ".xml" rule, but
        /// with no print form substitution.
        /// </summary>
        private void ShowFileHandler(object sender, EventArgs e)
        {
            var row = (MediaRow)mediaListBindingSource.Current;

            string file = row.FileName.Split('/').LastOrDefault();
            if (row.FileName.EndsWith(".b2l")) file += ".xml";
            var tmp = Path.Combine(Path.GetTempPath(), file.Replace('/', '.'));

            File.WriteAllBytes(tmp, row.Stream);
            Process.Start(tmp);
        }

        /// <summary>
        /// Refreshes the document from the server. It needs the global SbisReceive right, offers a
        /// login when there is no connection, and then awaits UpdDocWithMediaAsync for
        /// Current.SbisDocId.
        /// </summary>
        private async void buttonRefresh_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(GlobalPermissions.SbisReceive))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции." +
                                "\nОбратитесь к администратору программы Баланс-2: Архив ЭДО."
                    , "Баланс-2: Архив ЭДО. Проверка полномочий"
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // When there is no connection, the login dialog is shown. The connection is checked
            // again afterwards, because the user may cancel the login.
            if (!SbisApiFactory.Obj.IsConnect)
            {
                new LoginTypeForm().ShowDialog(this);
            }

            if (SbisApiFactory.Obj.IsConnect)
            {
                // IsWaiting disables the refresh button and makes FormClosing cancel until the
                // finally block clears it.
                IsWaiting = true;
                try
                {
                    using (WaitFormSrv waitForm = new WaitFormSrv())
                    {
                        waitForm.Show("Обновление сведений о документе и извлечение его текстового содержимого ...");
                        var factory = new SbisFlowFactory();
                        var result = await factory.UpdDocWithMediaAsync(Current.SbisDocId);
                        // An empty Item2 means success. LoadData then rebinds the grid and reads
                        // the card again; otherwise Item2 holds the error text to show.
                        if (string.IsNullOrEmpty(result.Item2))
                        {
                            UserActionLogger.Obj.Write(UserActionType.SbisDownload,
                                $"Обновление сведений о документе из СБИС ({Current.DocumentName})");
                            LoadData(DocflowId);
                        }
                        else
                        {
                            MessageBox.Show($"Ошибка при обновлении документа СБИС ID = {Current.SbisDocId}:\n\n{result.Item2}"
                                , "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                catch (Exception error)
                {
                    var msg = "Ошибка при обновлении документа СБИС (Saby Docs)";
                    _logger.Error(error, msg);
                    MessageBox.Show(msg + ": \n" + error.Message, "Предупреждение"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                finally
                {
                    IsWaiting = false;
                }
                return;
            }
            // Reached only when the connection is still missing after the login dialog.
            MessageBox.Show("Не установлено совединение со СБИС (Saby Docs).", "Предупреждение"
                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills the image column: a home icon for root files, a signature icon for signature
        /// extensions (compared in lower case), and a blank icon otherwise, with FileType as the
        /// tooltip.
        /// </summary>
        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!(sender is DataGridView dgv)) return;

            if (dgv.DataSource != null)
            {
                // The grid is bound to mediaListBindingSource, so the row index addresses the same
                // item in the binding source.
                var file = (MediaRow)mediaListBindingSource[e.RowIndex];
                if (e.ColumnIndex == 0)
                {
                    if (file.DocRoot)
                    {
                        e.Value = Resources.Home_main16x16;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Основной файл документа";
                    }
                    else if (Constants.DigSignatureExtention.Contains(file.ContentType.TrimStart('.').ToLower()))
                    {
                        e.Value = Resources.Signature_solid16x16;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Файл отсоединенной электронной подписи";
                    }
                    else
                    {
                        e.Value = Resources.Clear_icon16x16;
                        dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = file.FileType;
                    }
                }
            }
        }

        /// <summary>
        /// Click fires after the toggle, so Checked already holds the new state. Checking preloads
        /// the editor with the current reason, while unchecking starts it empty. Whatever the
        /// editor returns becomes the reason, and it is saved only when the form closes.
        /// </summary>
        private void checkBoxArchive_Click(object sender, EventArgs e)
        {
            var check = (sender as CheckBox).Checked;
            var editTextForm = new EditTextForm("Причина отметки документа к удалению", check ? Current.StorageReason : string.Empty);
            editTextForm.ShowDialog();
            textBoxStorageReason.Text = Current.StorageReason = editTextForm.InText;
        }

        /// <summary>
        /// Cancels closing while a refresh is awaiting. The archive flag and reason are written to
        /// the database on every call, including a cancelled one.
        /// </summary>
        private void SbisDocument_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsWaiting)
            {
                e.Cancel = true;
            }
            var flowFactory = new DocFlowFactory();
            flowFactory.UpdateOneDocArchive(Current.FlowId, checkBoxArchive.Checked, textBoxStorageReason.Text);

            // An OK dialog result tells the caller that the archive state differs from
            // ArchiveInState.
            if (ArchiveInState != checkBoxArchive.Checked)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void buttonComment_Click(object sender, EventArgs e)
        {
            DocCommentEdit();
        }

        /// <summary>
        /// Unlike the archive reason, the comment is saved to the database at once after the editor
        /// closes.
        /// </summary>
        private void DocCommentEdit()
        {
            var form = new EditTextForm($"Комментарий к документу {Current.DocumentName}", Current.Comment);
            form.ShowDialog();
            textBoxComment.Text = Current.Comment = form.InText;

            var flowFactory = new DocFlowFactory();
            flowFactory.SaveDocumentComment(Current.FlowId, Current.Comment);
        }

        private void labelM4DStatus_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The hand cursor makes the M4D label look clickable; MouseLeave puts the default cursor
        /// back.
        /// </summary>
        private void labelM4DStatus_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Opens the M4D details for this flow in a modal form.
        /// </summary>
        private void labelM4DStatus_Click(object sender, EventArgs e)
        {
            new M4DViewForm(DocflowId).ShowDialog();
        }

        private void tsbTag_Click(object sender, EventArgs e)
        {
            try
            {
                // The tag service is resolved from the Autofac container on each click. A failed
                // resolution or form error is logged and shown, not rethrown.
                ServiceLocator.Container.Resolve<ITagDocumentService>().ShowTagsForm(DocflowId);
            }
            catch (Exception ex)
            {
                var msg = $"Ошибка при получении списка тегов";
                _logger.Error(ex, msg);
                MessageBox.Show(msg + $":\n\n{ex.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Sends the selected file and the signature files that match it to the archive service,
        /// then stores the returned archive id as a link for this flow and file.
        /// </summary>
        private async void SendToCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                //получаем выделеную строку
                MediaRow mainMedia = (MediaRow)mediaListBindingSource.Current;
                //получаем файлы связанные со строкой
                var lstFile = new Dictionary<string, byte[]>();
                // Collects every other row that CryptoHelper.SignMatch pairs with the main file.
                // The rows are keyed by FileName, so for a repeated name only the first row is
                // kept.
                foreach (MediaRow item in (List<MediaRow>)mediaListBindingSource.DataSource)
                {
                    if (item.Id != mainMedia.Id && CryptoHelper.SignMatch(mainMedia.Stream, item.Stream))
                    {
                        if (!lstFile.TryGetValue(item.FileName, out _))
                            lstFile.Add(item.FileName, item.Stream);
                    }
                }
                //отправляем в КриптоПро Архив
                var api = new CryptoProArchApi();
                // ReadyForAuth checks the service address and certificate settings before any
                // request is made.
                if (api.ReadyForAuth())
                {
                    var docCriteria = new DocCriteria
                    {
                        DocId = Current.FlowId,
                        DocName = textBoxDoc.Text,
                        FileName = mainMedia.FileName
                    };
                    (string resultId, string result) = await api.SendDocToArch(docCriteria, mainMedia.Stream, lstFile);
                    // Both values empty means nothing was sent, and the handler ends without a
                    // message.
                    if (string.IsNullOrEmpty(resultId) && string.IsNullOrEmpty(result))
                        return;//если не файл отправлялся

                    if (!string.IsNullOrEmpty(result))
                    {
                        MessageBox.Show(result, "Ошибка"
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        //сохраняем результат отправки в базу
                        try
                        {
                            // The link ties this flow and media row to the returned id. Guid.Parse
                            // throws on an id that is not a guid, and that lands in the inner
                            // catch with the id in its message.
                            var link = new DocFlowCpArchLink
                            {
                                DocFlowId = this.DocflowId,
                                CpArchDocId = Guid.Parse(resultId),
                                MediaId = mainMedia.Id
                            };
                            var cpafactory = new CryptoProArchFactory();
                            cpafactory.CreateCpaDocFlow(link);
                            MessageBox.Show($"Документ успешно загружен в КриптоПро Архив (Id = {resultId}).", "Баланс-2: Архив ЭДО"
                                , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception ex)
                        {
                            var msg = $"Ошибка при сохранении Id после загрузки документа в КриптоПро Архив ({resultId}).";
                            _logger.Error(ex, msg);
                            MessageBox.Show(msg, "Ошибка"
                               , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).", "Ошибка"
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при загрузке документа в КриптоПро Архив.";
                _logger.Error(ex, msg);

                MessageBox.Show(msg, "Ошибка"
                               , MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Links the selected file to an archive document id entered in CpArchiveDocLinkForm;
        /// nothing happens if the dialog is not confirmed with OK.
        /// </summary>
        private void LinkCpArchiveDocHandler(object sender, EventArgs e)
        {
            //получаем выделеную строку
            if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
            {
                MediaRow mainMedia = (MediaRow)mediaListBindingSource.Current;
                var form = new CpArchiveDocLinkForm();
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        var cpafactory = new CryptoProArchFactory();
                        cpafactory.LinkCpArchiveDoc(DocflowId, mainMedia.Id, form.CpArchDocId);
                        MessageBox.Show("Связывание выполнено успешно.", "Связать документ в базе с документом в КриптоПро Архив"
                                      , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    catch (Exception ex)
                    {
                        _logger.Error(ex, $"Ошибка при связывании документа в базе с документом в КриптоПро Архиве.");
                        MessageBox.Show($"Не удалось выполнить связывание.\n\n{ex.Message}", "Ошибка");
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Requests the archive history for the selected file's link id and shows it in
        /// DocHistoryForm; without a stored link the handler does nothing.
        /// </summary>
        private async void GetDocHistoryFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                //получаем выделеную строку
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    MediaRow mainMedia = (MediaRow)mediaListBindingSource.Current;
                    var cpafactory = new CryptoProArchFactory();
                    var cryptoProId = cpafactory.GetCryptoProIdFromDb(DocflowId, mainMedia.Id);
                    if (cryptoProId != Guid.Empty)
                    {
                        //запрашиваем историю
                        var api = new CryptoProArchApi();
                        if (api.ReadyForAuth())
                        {
                            (List<DocHistoryItem> lstDocHistoryItems, string result) = await api.GetDocHistory(cryptoProId.ToString());
                            if (string.IsNullOrEmpty(result))
                            {
                                //выводим историю на экран
                                var form = new DocHistoryForm(lstDocHistoryItems);
                                form.ShowDialog(this);
                            }
                            else
                            {
                                MessageBox.Show("Ошибка: " + result, "Ошибка"
                                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).", "Ошибка"
                            , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при получении истории документа из КриптоПро Архив.";
                _logger.Error(ex, msg);
                MessageBox.Show(msg, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the stored archive signatures together with the document itself into a new folder
        /// named "{link id}_signs" under the chosen path.
        /// </summary>
        private void ExportToDiskCpArchiveSignsHandler(object sender, EventArgs e)
        {
            try
            {
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var row = (MediaRow)mediaListBindingSource.Current;
                    var cpafactory = new CryptoProArchFactory();
                    var docCPAId = cpafactory.GetCryptoProIdFromDb(DocflowId, row.Id);
                    if (docCPAId == Guid.Empty) return;

                    // The document is added under its display name, and the ".sig" entries are
                    // moved to the end under names derived from that display name.
                    List<(string Name, byte[] Sign)> lst = cpafactory.FetchCpArchSigns(docCPAId);
                    lst.Add((row.DisplayFileName, row.Stream));
                    var lstcades = lst.Where(w => w.Name.EndsWith(".sig")).ToList();
                    lst.RemoveAll(w => w.Name.EndsWith(".sig"));
                    foreach (var sig in lstcades)
                    {
                        // The first signature gets no number and the later ones get their list
                        // index. For "Акт.xml" with three entries, this gives
                        // "Акт.xml.cadesA.sig", "Акт.xml.cadesA1.sig" and "Акт.xml.cadesA2.sig".
                        lst.Add(($"{row.DisplayFileName}.cadesA{(lstcades.IndexOf(sig) > 0 ? lstcades.IndexOf(sig).ToString() : "")}.sig", sig.Sign));
                    }
                    if (lst == null || !lst.Any()) return;

                    var fbd = new FolderBrowserDialog()
                    {
                        SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                        Description = "Выбрать папку для выгрузки файлов"
                    };
                    if (fbd.ShowDialog() != DialogResult.OK) return;

                    var path = fbd.SelectedPath;
                    var dirName = Path.Combine(path, $"{docCPAId}_signs");
                    // The folder is created only when missing; files of the same name inside it
                    // are replaced.
                    if (!Directory.Exists(dirName))
                        Directory.CreateDirectory(dirName);


                    foreach (var item in lst)
                    {
                        File.WriteAllBytes(Path.Combine(dirName, item.Name), item.Sign);
                    }
                    if (MessageBox.Show("Архив подписей сохранен на диск. \nОткрыть папку с сохраненными подписями?",
                        "Сохранение подписей из КриптоПро Архив", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Explorer is started with /select, so the new folder is highlighted in
                        // its parent.
                        Process.Start("explorer.exe", "/select, \"" + dirName + "\"");
                    }

                    LocalSettings.SetValue("DownloadFilesPath", fbd.SelectedPath);

                }
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при cохранении на диск подписей из КриптоПро Архив.";
                _logger.Error(ex, msg);

                MessageBox.Show(msg, "Ошибка"
                               , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Downloads the signature archive for the linked document, unpacks the zip in memory and
        /// saves each entry, by full name and bytes, against the link id.
        /// </summary>
        private async void DownloadToDbSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                //получаем выделеную строку
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var row = (MediaRow)mediaListBindingSource.Current;
                    var cpafactory = new CryptoProArchFactory();
                    var cryptoProArchId = cpafactory.GetCryptoProIdFromDb(DocflowId, row.Id);
                    if (cryptoProArchId != Guid.Empty)
                    {
                        //запрашиваем подписи
                        var api = new CryptoProArchApi();
                        if (api.ReadyForAuth())
                        {
                            (byte[] fileContent, string result) = await api.GetDocSignaturesIfStatusCorrect(cryptoProArchId.ToString());
                            if (string.IsNullOrEmpty(result))
                            {
                                var zipFiles = ZipManager.ExtractArchiveInMemory(fileContent);
                                // An empty archive saves nothing and shows no message.
                                if (zipFiles.Any())
                                {
                                    var lstFiles = new List<(string name, byte[] content)>();
                                    foreach (ZipStruct item in zipFiles)
                                    {
                                        lstFiles.Add((item.FullName, item.Bytes));
                                    }
                                    if (lstFiles.Any())
                                    {
                                        var cpafactory2 = new CryptoProArchFactory();
                                        cpafactory2.SaveDocSignatures(cryptoProArchId, lstFiles);
                                        MessageBox.Show($"Подписи документа из КриптоПро Архив успешно загружены.", "Загрузка подписей из КриптоПро Архив"
                                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(result, "Ошибка"
                                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).","Ошибка"
                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при загрузке подписей документа из КриптоПро Архив.";
                _logger.Error(ex, msg);
                MessageBox.Show(msg, "Ошибка"
                               , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Deletes the linked document in the archive service after the user confirms. The local
        /// link and signatures are removed only when the service reports success.
        /// </summary>
        private async void DeleteSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Вы действительно хотите удалить обогащенные подписи в сервисе \"КриптоПро Архив\" и базе данных программы \"Баланс-2: Архив ЭДО\"?", "Удаление подписей в КриптоПро Архив"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                Cursor = Cursors.WaitCursor;
                //получаем выделеную строку
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var row = (MediaRow)mediaListBindingSource.Current;
                    var cpafactory = new CryptoProArchFactory();
                    var cryptoProArchId = cpafactory.GetCryptoProIdFromDb(DocflowId, row.Id);
                    if (cryptoProArchId != Guid.Empty)
                    {
                        //отправляем запрос на удаление
                        var api = new CryptoProArchApi();
                        if (api.ReadyForAuth())
                        {
                            (bool isRes, string result) = await api.DeleteDocument(cryptoProArchId.ToString());
                            if (isRes)
                            {
                                //удаляем из базы, если есть информация
                                new CryptoProArchFactory().DeleteCpArchiveDoc(cryptoProArchId);
                                MessageBox.Show("Подписи файла успешно удалены из КриптоПро Архив.", "Удаление подписей из КриптоПро Архив"
                                   , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // A failed delete with no error text shows nothing.
                                if (!string.IsNullOrEmpty(result))
                                {
                                    MessageBox.Show("Ошибка: " + result, "Ошибка"
                                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }

                        }
                        else
                        {
                            MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат).", "Ошибка"
                                , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Ошибка при получении истории документа из КриптоПро Архив.");
                MessageBox.Show("Ошибка при получении истории документа из КриптоПро Архив.", "Ошибка"
                               , MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Switches the form between editing and view-only. It adds or removes the title suffix and
        /// sets Enabled on every control returned by GetAllControls for buttons (except Close),
        /// grids, text boxes, check boxes, combo boxes and date pickers.
        /// </summary>
        private void SetReadOnlyMode(bool readOnly)
        {
            bool enabled = !readOnly;
            string suffix = "(режим просмотра)";
            // Turning the mode on appends the suffix, so "Карточка…" becomes "Карточка…(режим
            // просмотра)"; turning it off removes the suffix wherever it appears.
            Text = readOnly
                ? (Text = Text + suffix)
                : Text.Replace(suffix, string.Empty);
            // The Close button stays enabled so a view-only user can still leave the form. The
            // Tags toolbar button is a ToolStripButton, not a Button, so these loops do not reach
            // it.
            var allowedControls = new Button[] { buttonClose };

            foreach (var btn in this
                .GetAllControls<Button>()
                .ToArray()
                .Except(allowedControls)
                .ToArray())
            {
                btn.Enabled = enabled;
            }
            // Disabling the grid also blocks double-clicks and the right-click menu, so no file
            // can be opened or uploaded in view-only mode.
            foreach (var dgv in this
                .GetAllControls<DataGridView>()
                .ToArray())
            {
                dgv.Enabled = enabled;
            }
            foreach (var txt in this
                .GetAllControls<TextBox>()
                .ToArray())
            {
                txt.Enabled = enabled;
            }
            foreach (var txt in this
                .GetAllControls<CheckBox>()
                .ToArray())
            {
                txt.Enabled = enabled;
            }
            foreach (var cb in this
                .GetAllControls<ComboBox>()
                .ToArray())
            {
                cb.Enabled = enabled;
            }
            foreach (var dt in this
                .GetAllControls<DateTimePicker>()
                .ToArray())
            {
                dt.Enabled = enabled;
            }

        }
    }
}
