using Autofac;
using Diadoc.Api.Proto.Documents;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using DiadocCollation;
using RENBERIO.QuasaNex.CryptoProArchive.Service;
using RalleRo.Data.Factories.CryptoProArchive;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactAssociationDocFlow;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.FactNomenclature;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Tag;
using QuasaNex.Core;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Arch;
using QuasaNex.Core.Classes;
using QuasaNex.Core.Crypto;
using QuasaNex.Core.Crypto.Sign;
using QuasaNex.Core.Extraction;
using QuasaNex.Core.Forms.Wait;
using QuasaNex.Core.Helpers;
using QuasaNex.DossierForms;
using QuasaNex.Download;
using QuasaNex.Download.Diadoc;
using QuasaNex.Domain.Items.AssociationDocFlow;
using QuasaNex.Domain.Items.CryptoProArchive;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.Tag;
using QuasaNex.Domain.Items.Tag.Enums;
using QuasaNex.Forms.Crypto;
using QuasaNex.Forms.CryptoProArchive;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.FormHelper;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.Other.EditForms;
using QuasaNex.Forms.UserControls;
using QuasaNex.Interface;
using QuasaNex.SearchForm;
using QuasaNex.Upload;
using QuasaNex.UserActivity.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.DiadocForms
{
    public class DiadocDocForm : Form
    {
        #region Fields

        /// <summary>
        /// Receives the exceptions caught by the file-viewing, archive, tag and document-type
        /// handlers; those handlers also show a message box, so the log holds the stack trace the
        /// user does not see.
        /// </summary>
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Backing field for IsWaiting; it is set only through the property so the refresh button
        /// state follows it.
        /// </summary>
        bool isWaiting;
        /// <summary>
        /// Popup created each time checkBoxDocType is checked; it is kept in a field so the
        /// unchecked branch of checkBoxDocType_CheckedChanged and DocTypeSelect_ItemsHasBeenChecked
        /// can detach the event from, and remove, the same instance.
        /// </summary>
        private DiadocDocTypeSelect docTypeSelect;
        /// <summary>
        /// Sections the document belongs to, as last read by DetectNomenclature; replaced on every
        /// call, including after adding, removing or reassigning a section.
        /// </summary>
        List<NomenclatureRow> linkedNomenclature;
        /// <summary>
        /// Set after a successful title or department change; buttonClose_Click then sets
        /// DialogResult to OK instead of calling Close. Number and date edits do not set it.
        /// </summary>
        bool IsUpdated = false; 
        
        /// <summary>
        /// Backing value for ReadOnly. LoadData reassigns ReadOnly as this value OR a missing See
        /// permission, so once this is true it stays true through every later reload.
        /// </summary>
        private bool readOnly = false; 

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds the controls, applies the caller's read-only flag and loads all data inside the
        /// constructor, so exceptions from the factories surface while the form is being created
        /// rather than when it is shown.
        /// </summary>
        public DiadocDocForm(
            long docflowId, 
            bool ReadOnly = false)
        {
            InitializeComponent();
            // Without this, binding a MediaList would add a column for each MediaRow property;
            // dataGridViewFiles_CellFormatting addresses columns by index 0 and 3 to 5 and relies
            // on only the six designer columns being present.
            dataGridViewFiles.AutoGenerateColumns = false;
            this.DocflowId = docflowId;
            // Set before LoadData so SetReadOnlyMode runs once with the caller's flag; LoadData
            // assigns it again at its end and can only make it stricter.
            this.ReadOnly = ReadOnly;

            // Runs before the Load event; DiadocFiles_Load then looks at how many file rows this
            // produced to decide on an automatic refresh from Diadoc.
            LoadData(docflowId);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// First row returned for DocflowId, replaced on each LoadData. The comment and
        /// archive-flag handlers also write Comment and StorageReason into it directly.
        /// </summary>
        public DiadocView Current { get; private set; }
        /// <summary>
        /// Key passed by the caller. Media, metadata, tag, archive-link and update queries use this
        /// id, while nomenclature, association, comment, user and archive-flag queries use
        /// Current.FlowId.
        /// </summary>
        public long DocflowId { get; }

        /// <summary>
        /// Panel height captured at the end of each LoadData; buttonExpand_Click toggles between
        /// this height and 60 pixels more. Because it is recaptured on every reload, the base is
        /// whatever height the panel had when LoadData last ran.
        /// </summary>
        private int TopPanelHeigt { get; set; }

        /// <summary>
        /// Только для просмотра, запрет модификации
        /// </summary>
        private bool ReadOnly
        {
            get { return readOnly; }
            // Every assignment, even with an unchanged value, reapplies SetReadOnlyMode; that
            // method strips its title suffix first, so repeated calls leave a single suffix.
            set 
            { 
                readOnly = value;
                SetReadOnlyMode(readOnly); 
            }
        }

        /// <summary>
        /// Archive flag as loaded; DiadocFiles_FormClosing compares it with the checkbox to decide
        /// whether the opener gets DialogResult.OK.
        /// </summary>
        private bool ArchiveInState { get; set; }

        /// <summary>
        /// Сортируемый список
        /// </summary>
        private List<UserInfo> UserInfoList { get; set; }

        /// <summary>
        /// True while RefreshDocumenFromDiadoc is running; the setter disables the refresh button
        /// for that time, and DiadocFiles_FormClosing cancels a close request while it is set.
        /// </summary>
        bool IsWaiting
        {
            get
            {
                return isWaiting;
            }
            set
            {
                isWaiting = value;
                buttonRefresh.Enabled = !isWaiting;
            }
        }
        /// <summary>
        /// Set by the add and remove nomenclature buttons after a successful write;
        /// DiadocFiles_FormClosing turns it into DialogResult.OK, and it is public so the opener
        /// can read it after the form closes.
        /// </summary>
        public bool NomencChanged { get; private set; } = false;
        #endregion Properties

        #region Methods

        /// <summary>
        /// Central reload, also called after the edit popups and after a Diadoc refresh. Order
        /// matters: the file list goes first so its count can be shown, Current must be loaded
        /// before any text box or helper reads it, and the permission check comes last so it
        /// overrides whatever enabled states were set earlier. If GetDiadocFlowList returns no row,
        /// Current is null and the first text box assignment throws a NullReferenceException.
        /// </summary>
        private void LoadData(long docflowId)
        {
            MediaList mediaList =
                new MediaFactory()
                    .FetchMediaListDiadoc(docflowId);

            // 26.10.18
            // Сортировка - выборка реальных родительских файлов (без вложенных файлов 
            // и подписей) через все полученные списки) + превращение иерархии в 
            // плоский список
            mediaListBindingSource.DataSource = SortMediaList(mediaList);
            // Decided on the raw fetched list; the same ReachedId test tints columns 3 to 5 gold
            // in dataGridViewFiles_CellFormatting.
            ColumnReachData.Visible = mediaList.Any(a => a.ReachedId != null);
            dataGridViewFiles.DataSource = mediaListBindingSource;

            // FirstOrDefault keeps only one view row even if the factory returns several for this
            // id.
            Current = 
                new DiadocFlowFactory()
                    .GetDiadocFlowList(docflowId)
                    .FirstOrDefault();

            textBoxType.Text = Current.Type;
            textBoxDoc.Text = Current.Title;
            textBoxNum.Text = Current.DocumentNumber;
            textBoxDate.Text = Current.DocumentDate;
            textBoxSender.Text = Current.Organization;
            textBoxDepart.Text = Current.Department;
            textBoxReciever.Text = Current.CounterAgent;
            textBoxFunction.Text = Current.Function;
            // Counts rows of the flattened, sorted list in the binding source, not the raw fetched
            // list; the same count feeds the status strip below and the automatic refresh in
            // DiadocFiles_Load.
            textBoxFileCount.Text = mediaListBindingSource.Count.ToString();
            textBoxStatus.Text = Current.StatusRus;

            textBoxDirection.Text = Current.DirectionRus;
            textBoxSendDate.Text = Current.DocumentSendDate;
            textBoxLastDate.Text = Current.DocumentLastStamp;
            textBoxComment.Text = Current.Comment;
            // Only that one verified-status text is replaced by a shorter label; any other status,
            // including an empty one, is shown as delivered.
            labelM4DStatus.Text = Current.PowerOfAttorneyStatus == "Доверенность прошла проверку" ? "МЧД действительна" : Current.PowerOfAttorneyStatus;
            // These three refusal and cancellation statuses paint the status box red with white
            // text; other statuses leave its colours as they are.
            if (Current.StatusRus == "Контрагент отказал в подписи" || Current.StatusRus == "Аннулирован" || Current.StatusRus == "Отказано в подписи контрагенту")
            {
                textBoxStatus.BackColor = Color.IndianRed;
                textBoxStatus.ForeColor = Color.White;
            }
            textBoxLoadDate.Text = Current.LoadDate;

            labelM4DStatus.Visible = Current.HasMRPoA;
            labelIsInnerText.Image = Current.ExistsInnerText ? Properties.Resources.Added_circle_blue32x32 : Properties.Resources.Circle_cross_blue32x32;
            ToolTip tooltip2 = new ToolTip { ToolTipTitle = "", InitialDelay = 200 };
            tooltip2.SetToolTip(buttonComment, "Ввести текст комментария");
            ToolTip tooltip = new ToolTip { ToolTipTitle = "Пояснение", InitialDelay = 200 };
            // The tooltip text comes from TextBoxFunction, which reads textBoxFunction.Text, so it
            // has to follow the assignment of that box above.
            tooltip.SetToolTip(textBoxFunction, TextBoxFunction());
            // The tag button sits on toolStrip1, which the designer hides, so this text is only
            // visible if that strip is shown.
            tsbTag.Text = "Теги – дополнительные" + System.Environment.NewLine + "атрибуты документа";

            // Chained assignment sets the checkbox and the baseline ArchiveInState in one step, so
            // each reload resets what counts as unchanged on close.
            checkBoxArchive.Checked = ArchiveInState = Current.IsArchive;
            textBoxStorageReason.Text = Current.StorageReason;
            buttonUrl.Enabled = !String.IsNullOrEmpty(Current.PathUrl);
            // Refresh needs DiadocEntityId to request the document, so without it the button stays
            // disabled; SetReadOnlyMode, applied later in this method, can disable it as well.
            buttonRefresh.Enabled = !string.IsNullOrEmpty(Current.DiadocEntityId);

            toolStripStatusLabelFilleCount.Text = String.Format("Файлов в составе документа: {0}", mediaListBindingSource.Count);

            // The picker value is only touched when a storage date exists. DiadocFiles_FormClosing
            // treats the picker as empty while its Format is Custom, the blank format the designer
            // starts with and the Delete key restores.
            if (Current.StorageDate.HasValue)
            {
                dateTimePickerLimitDate.Value = Current.StorageDate.Value;
            }

            M4DPanelView(docflowId);
            TopPanelHeigt = pnlTop.Height;

            // Each of these helpers reads Current and refills one part of the form, so they depend
            // on Current having been assigned above.
            DetectNomenclature();
            DetectUsers();
            GetTagData();
            GetAssocDocData();

            dataGridViewMetadata.AutoGenerateColumns = false;
            // The metadata grid uses only its designer columns; the factory takes an array of ids,
            // here a single one.
            dataGridViewMetadata.DataSource = 
                new DiadocFlowFactory()
                    .FetchDiadocMetadata(new[] { 
                        docflowId 
                    });

            // Read-only when the caller asked for it or the current user lacks the See permission
            // on this document; assigning the property reapplies SetReadOnlyMode over the enabled
            // states set above.
            ReadOnly = readOnly || !SecContext.Obj.IsGrantForDoc(QuasaNex.Domain.Items.Security.Perm.Enums.DocPermissions.See, DocflowId);

            // Because LoadData also runs after edits and refreshes, a view entry is written for
            // each of those reloads, not only for the first opening.
            UserActionLogger.Obj.Write(
                QuasaNex.Domain.Items.Security.Logger.UserActionType.ViewDocument, 
                $"Открытие карточки документа из Диадок ({Current.Title})");
        }

        /// <summary>
        /// Shows the documents of the first association found for this document. A null DataSource
        /// is how the form records that no association exists: AppendDocs tests the DataSource type
        /// to choose between updating an existing association and creating a new one.
        /// </summary>
        private void GetAssocDocData()
        {
            var rows =
                    new AssociationDocFlowFactory()
                        .Fetch(Current.FlowId)
                        .FirstOrDefault();

            if (rows == null)
            {
                this.bindingSourceAssocDoc.DataSource = null;
                return;
            }

            // Every related id is looked up, so the current document appears in the list too when
            // it is one of the relation rows, as AppendDocs makes it for a new association.
            var docIds = rows.RelRows.Select(s => s.DocFlowId).ToArray();

            var data =
                    new DocFlowFactory()
                        .GetDocumentBriefDataExp(docIds);

            this.bindingSourceAssocDoc.DataSource = data;
        }

        /// <summary>
        /// Fills the responsible-user combo box in the same order as UserInfoList, so a combo index
        /// is also a list index; UserChange relies on that when saving.
        /// </summary>
        private void DetectUsers()
        {
            UserInfoList = new UserFactory()
               .GetUserInfoList()
               .OrderBy(o => o.DisplayAttribute)
               .ToList();

            comboBoxUserChange.Items.Clear();
            foreach (UserInfo d in UserInfoList)
            {
                this.comboBoxUserChange.Items.Add(d.DisplayAttribute);
            }

            if (Current.UserId != null)
            {
                UserInfo u = UserInfoList.FirstOrDefault(f => f.UserId == Current.UserId);
                // If the stored user is missing from the list, u is null, IndexOf returns -1, and
                // setting SelectedIndex to -1 leaves the combo box without a selection.
                this.comboBoxUserChange.SelectedIndex = UserInfoList.IndexOf(u);
            }

            if (Current.LoadUserId != null)
            {
                UserInfo u = UserInfoList.FirstOrDefault(f => f.UserId == Current.LoadUserId);
                // A loading user missing from the list yields null, which the TextBox shows as
                // empty text.
                this.textBoxLoadUser.Text = u?.DisplayAttribute;
            }
            
        }

        /// <summary>
        /// Joins the sections as 'year; index name;' per row and trims the final semicolon. For
        /// rows (Y1, 01, Acts) and (Y2, 07, Contracts) the text is 'Y1; 01 Acts;Y2; 07 Contracts'.
        /// No rows give an empty string.
        /// </summary>
        private void DetectNomenclature()
        {
            linkedNomenclature = new NomenclatureFactory().GetNomenclatureList(Current.FlowId);

            this.textBoxNomencIdx.Text = this.textBoxNomencIdx != null
                ? linkedNomenclature.Aggregate(string.Empty, (o, a) => o += $"{a.Year}; {a.IndexNmc} {a.Name};").TrimEnd(new[] { ';' })
                : string.Empty;
        }

        /// <summary>
        /// Explains the three known function codes for the tooltip; any other value, including an
        /// empty box, gets the 'function not set' text.
        /// </summary>
        private string TextBoxFunction()
        {
            switch (textBoxFunction.Text)
            {
                case "СЧФ":
                    return "СЧФ - счет-фактура, применяемый при расчетах по налогу на добавленную стоимость";
                case "СЧФДОП":
                    return "СЧФДОП - счет-фактура, применяемый при расчетах по налогу на добавленную стоимость, \n" +
                        "и документ об отгрузке товаров (выполнении работ), передаче имущественных прав (документ об оказании услуг)";
                case "ДОП":
                    return "ДОП - документ об отгрузке товаров (выполнении работ), передаче имущественных прав (документ об оказании услуг)";
                default:
                    return "Функция не задана";
            }
        }

        private void dataGridViewFiles_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the column header, so header double-clicks and an empty list do
            // nothing.
            if ((mediaListBindingSource.Count == 0) || (e.RowIndex == -1)) { return; }
            ViewFile();
        }

        /// <summary>
        /// Opens the current file row. Signature rows go to VerifSign with archive lookup,
        /// power-of-attorney XML files go to the browser, and other files are written to the temp
        /// folder and opened with their associated program, with the printable form replacing
        /// structured XML when one exists. Returns false when the row has no bytes or the user
        /// declines the open prompt; otherwise true, including after an exception that was shown
        /// and logged.
        /// </summary>
        private bool ViewFile()
        {
            MediaRow media = (MediaRow)mediaListBindingSource.Current;
            if ((media.Stream == null))
            {
                MessageBox.Show("Невозможно показать содержимое файла", "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            var extPdfXmlUrlSgnSigSig = new[] { ".pdf", ".xml", ".url", ".b2l", ".sgn", ".sig", ".p7s" };
            bool canexec = extPdfXmlUrlSgnSigSig.Contains(media.ContentType.ToLower());

            // об этих форматах знаем все
            try
            {
                // Reset in the finally block, which also runs for the early returns inside the
                // try.
                Cursor = Cursors.WaitCursor;
                // Keeps only the last path segment: both 'pack\doc.pdf' and 'pack/doc.pdf' give
                // 'doc.pdf'.
                var lastFileName = media.FileName.Split(new[] { '/', '\\' }).LastOrDefault();
                // ContentType is stored with a leading dot, such as '.sig'; the dot is trimmed
                // before the lookup in DigSignatureExtention, and the case is left as stored.
                if (Constants.DigSignatureExtention.Contains(media.ContentType.Trim('.')))
                {
                    VerifSign(true);
                    return true;
                }

                // Power-of-attorney files are recognised by these name prefixes; only their XML
                // form opens the external lookup page, other extensions fall through to the normal
                // temp-file path.
                if (lastFileName.ToUpper().StartsWith("ON_DOVBB") || lastFileName.ToUpper().StartsWith("ON_EMCHD"))
                {
                    if (lastFileName.ToUpper().EndsWith(".XML"))
                    {
                        GoToM4DSite(media);
                        return true;
                    }
                }

                // для открытия архивированного файла создадим правильное расширение
                if (media.FileName.EndsWith(".b2l")) { lastFileName += ".xml"; }
                // The temp copy is named after the file, so opening the same file again overwrites
                // the earlier copy. The '.b2l' case above appends '.xml', so the shell picks an
                // XML handler and ConfirmOpenFile sees '.xml'.
                string tempFile = Path.Combine(Path.GetTempPath(), lastFileName.Replace('/', '.'));

                // May be swapped below for the bytes of the printable form.
                byte[] fileStream = media.Stream;
                // 27.12.18 
                // Если расшифровываем ON_UTD или DP_UVUT, то по умолчанию расшифровка открывается из печатной формы
                if (FileHelper.IsUpd(media.DisplayFileName, false)
                    || (media.DocRoot && media.ContentType.ToLower().TrimStart('.') == "xml"))
                {
                    // Searches the whole bound list for the first row whose display name starts
                    // with the printable-form prefix, compared in lower case; when found, its
                    // bytes and name replace the XML. When none exists, the structured file itself
                    // is opened. The cast assumes DataSource is the MediaList set by LoadData.
                    var docRootAttachedVis = ((IEnumerable<MediaRow>)(MediaList)mediaListBindingSource.DataSource)
                        .FirstOrDefault(f => f.DisplayFileName.ToLower().StartsWith("печатная форма"));
                    if (docRootAttachedVis != null)
                    {
                        fileStream = docRootAttachedVis.Stream;
                        tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(docRootAttachedVis.DisplayFileName));
                    }
                }

                // Checks the extension of the final temp name, so a substituted printable form is
                // judged by its own extension.
                if (!ConfirmOpenFile(tempFile))
                {
                    return false;
                }

                // сохраняем файл на диск, откуда мы его открываем
                File.WriteAllBytes(tempFile, fileStream);
                // Opens the temp copy with the program associated with its extension.
                System.Diagnostics.Process.Start(tempFile);
            }
            catch (Exception exc)
            {
                // After this the method still reaches the final return true.
                MessageBox.Show("Не удалось показать файл\n\n" + exc.Message, "Ошибка просмотра", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _logger.Error(exc);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            return true;
        }

        /// <summary>
        /// Reads the GUID and the InnPrincipal and InnConfidant values from the power-of-attorney
        /// XML with XmlM4DExtract and opens the public lookup page in the default browser with them
        /// as query values.
        /// </summary>
        private static void GoToM4DSite(MediaRow media)
        {
            var m4dInfo = XmlM4DExtract.GetXmlM4DAttribute(media.Stream);
            System.Diagnostics.Process.Start("https://m4d.nalog.gov.ru/EMCHD/get-info?guid="
                                             + m4dInfo.M4DGuid + "&innP=" + m4dInfo.InnPrincipal + "&innR=" + m4dInfo.InnConfidant);
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// PathUrl may be stored as a path only; anything not already starting with the Diadoc web
        /// host gets that host prefixed, so '/x/y' becomes host plus '/x/y'. LoadData enables the
        /// button only when PathUrl is non-empty.
        /// </summary>
        private void buttonUrl_Click(object sender, EventArgs e)
        {
            if (Current != null && Current.PathUrl != null)
            {
                string url = Current.PathUrl;
                if (!url.StartsWith("https://diadoc.kontur.ru"))
                {
                    url = "https://diadoc.kontur.ru" + url;
                }
                System.Diagnostics.Process.Start(url);
            }

        }

        private void gridContextMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Builds a fresh context menu on each right-click. A right-click inside a multi-row
        /// selection offers only bulk export; otherwise the clicked row is made current first,
        /// because the menu handlers read mediaListBindingSource.Current or CurrentRow rather than
        /// the click position.
        /// </summary>
        private void dataGridViewFiles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            // Captured before the selection is changed below, so it reflects what the user had
            // selected when clicking.
            int[] ri = dataGridView.SelectedRows.Cast<DataGridViewRow>().Select(s => s.Index).ToArray(); 

            if (e.Button == MouseButtons.Right)
            {

                ContextMenuStrip m = new ContextMenuStrip();
                // Both conditions are needed: a right-click on a row outside the current selection
                // falls to the single-row branch and moves the current row there.
                if (ri.Count() > 1 && ri.Contains(e.RowIndex))
                {
                    m.Items.Add("Выгрузить файлы на диск", null, UploadToDiskHandler);
                }
                else if (dataGridView.CurrentRow != null)
                {
                    // 12.02.1
                    // для правильного обновления
                    // CurrentCell
                    if (e.RowIndex != -1)
                    {
                        DataGridViewRow mrow = dataGridView.Rows[e.RowIndex];

                        // A click on the row header gives column -1, which cannot be a
                        // CurrentCell, so column 1 is used; setting CurrentCell moves CurrentRow
                        // and the binding source position to the clicked row.
                        dataGridView.CurrentCell = mrow.Cells[e.ColumnIndex == -1 ? 1 : e.ColumnIndex];
                        mrow.Selected = true;
                        dataGridView.Focus();
                    }

                    var media = dataGridView.CurrentRow.DataBoundItem as MediaRow;
                    if (media != null)
                    {
                        // Splits only on '/', unlike ViewFile, which also splits on '\'.
                        string lastFileName = media.FileName.Split(new[] { '/' }).LastOrDefault();

                        if (Constants.DigSignatureExtention.Contains(media.ContentType.Trim('.')))
                        {
                            ToolStripMenuItem mnVerifSign = new ToolStripMenuItem("Сведения об электронной подписи");
                            mnVerifSign.Click += VerifSignClick;
                            m.Items.AddRange(new ToolStripItem[] { mnVerifSign });

                            // Finds the file this signature belongs to by comparing bytes with
                            // every non-signature row. The archive-signature item is offered only
                            // when that file is the document root and IsExistCpArchMedia reports
                            // an archive copy for it.
                            var docRootFile =
                                GetFileMatchedForSign(media,
                                    (MediaList)mediaListBindingSource.DataSource);
                            if (docRootFile != null && docRootFile.DocRoot)
                            {
                                CryptoProArchFactory cryptoProArchFactory = new CryptoProArchFactory();
                                Guid cryptoProArchId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, docRootFile.Id);
                                if (cryptoProArchFactory.IsExistCpArchMedia(cryptoProArchId))
                                {
                                    ToolStripMenuItem mnVerifyEnrichedSign = new ToolStripMenuItem("Сведения об архивной электронной подписи");
                                    mnVerifyEnrichedSign.Click += VerifyEnrichedSignClick;
                                    m.Items.AddRange(new ToolStripItem[] { mnVerifyEnrichedSign });
                                }
                            }
                        }
                        else
                        {
                            m.Items.Add("Открыть файл", null, ShowFileHandler);
                        }
                        // Offered for every row, signature or not; the handler exports whatever
                        // rows are selected when it runs.
                        m.Items.Add("Выгрузить файл на диск", null, UploadToDiskHandler);
                        if (media.DocRoot)
                        {
                            // The 'Enter' text is display only; the key itself is handled in
                            // dataGridViewFiles_KeyDown, which calls the same ViewFile.
                            m.Items.Add(new ToolStripMenuItem("Открыть печатную копию", null, ViewFileHandler) { ShortcutKeyDisplayString = "Enter" });
                            m.Items.Add(new ToolStripSeparator());
                            m.Items.Add("Просмотреть текстовое содержимое файла", null, ShowTextContentHandler);
                            m.Items.Add("Извлечь текстовое содержимое файла", null, RefreshInnerTextHandler);
                            CryptoProArchFactory cryptoProArchFactory = new CryptoProArchFactory();
                            Guid cryptoProArchId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, media.Id);
                            // An empty Guid from the link lookup means this root file is not yet
                            // linked to the archive, so only the send and link items are offered;
                            // a linked file gets history, signature download, export and delete.
                            // All archive items are added but stay hidden when
                            // ApplicationProperty.CryptoProArchiveEnabled is false.
                            if (cryptoProArchId == Guid.Empty)
                            {
                                m.Items.Add(new ToolStripSeparator() { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                m.Items.Add(new ToolStripMenuItem("Отправить в КриптоПро Архив", null, SendToCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                m.Items.Add(new ToolStripMenuItem("Связать документ в базе с документом в КриптоПро Архив", null, LinkCpArchiveDocHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                            }
                            else
                            {
                                m.Items.Add(new ToolStripSeparator() { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                m.Items.Add(new ToolStripMenuItem("Получить историю документа из КриптоПро Архив", null, GetDocHistoryFromCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                m.Items.Add(new ToolStripMenuItem("Загрузить в базу данных эл.подписи из КриптоПро Архив", null, DownloadToDbSignsFromCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                // Export reads signatures through
                                // CryptoProArchFactory.FetchCpArchSigns, so it is offered only
                                // when IsExistCpArchMedia confirms they are there.
                                if (cryptoProArchFactory.IsExistCpArchMedia(cryptoProArchId))
                                {
                                    m.Items.Add(new ToolStripMenuItem("Выгрузить на диск документ и эл.подписи из КриптоПро Архив", null, ExportToDiskCpArchiveSignsHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                }
                                m.Items.Add(new ToolStripSeparator() { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                                m.Items.Add(new ToolStripMenuItem("Удалить подписи из КриптоПро Архив", null, DeleteSignsFromCpArchiveHandler) { Visible = ApplicationProperty.CryptoProArchiveEnabled });
                            }
                        }
                        else if (lastFileName.ToUpper().StartsWith("ON_DOVBB") || lastFileName.ToUpper().StartsWith("ON_EMCHD"))
                        {
                            if (lastFileName.ToUpper().EndsWith(".XML"))
                            {
                                m.Items.Add("-");
                                m.Items.Add("Просмотр МЧД на сайте ЦПРР ФНС России", null, ViewM4DOnsiteHandler);
                            }
                        }
                    }
                }

                // Nothing is shown when no branch added items, for example when the grid has no
                // current row.
                if (m.Items.Count > 0)
                    m.Show(dataGridView, dataGridView.PointToClient(Cursor.Position));
            }
        }

        private void ViewFileHandler(object sender, EventArgs e)
        {
            ViewFile();
        }

        /// <summary>
        /// Passes true, so when archived signatures exist for the signed file VerifSign verifies
        /// one of those instead of the row's own bytes.
        /// </summary>
        private void VerifyEnrichedSignClick(object sender, EventArgs e)
        {
            VerifSign(true);
        }

        /// <summary>
        /// Uses CurrentRow, which dataGridViewFiles_CellMouseDown moved to the clicked row before
        /// showing the menu.
        /// </summary>
        private void ViewM4DOnsiteHandler(object sender, EventArgs e)
        {
            GoToM4DSite((MediaRow)dataGridViewFiles.CurrentRow.DataBoundItem);
        }

        /// <summary>
        /// Exports every selected file row through UploadFiles into a chosen folder and offers to
        /// open the result. The folder is stored under DownloadFilesPath and used as the starting
        /// folder next time, both here and in the archive export.
        /// </summary>
        private void UploadToDiskHandler(object sender, EventArgs e)
        {
            IEnumerable<DataGridViewRow> selRows = dataGridViewFiles.SelectedRows.Cast<DataGridViewRow>();
            if (selRows == null) { return; }

            FolderBrowserDialog browserDialog = new FolderBrowserDialog()
            {
                SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                Description = "Выбрать папку для выгрузки файлов"
            };
            if (browserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string outPath = browserDialog.SelectedPath;


            UploadFiles uploadFilesCommand = new UploadFiles(outPath);
            // selRows is a lazy query over SelectedRows, so it is evaluated here and again below
            // against the grid's selection at each moment.
            long[] fids = selRows.Select(s => ((MediaRow)s.DataBoundItem).Id).ToArray();
            string csvType = Current.Title;

            int fileUploadCount = uploadFilesCommand.UploadDocument(fids, csvType);

            // A zero count means UploadDocument wrote nothing; the details go to the program log
            // rather than into this message.
            if (fileUploadCount == 0)
            {
                MessageBox.Show(this, "Не было выгружено ни одного файла.\n" +
                    "Более подробные сведения в протоколе работы программы.",
                    "Баланс-2: Архив ЭДО",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            if (MessageBox.Show(this, "Выгрузка завершена. Перейти к папке с выгруженными файлами?",
                    "Баланс-2: Архив ЭДО",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.Yes)
            {
                // For a single file the subfolder UploadFiles reports in CreatedFolder is opened
                // directly; for several files the chosen root folder is opened.
                string dir = (selRows.Count() == 1) ? Path.Combine(outPath, uploadFilesCommand.CreatedFolder)
                                                    : browserDialog.SelectedPath;

                System.Diagnostics.Process.Start("explorer.exe", "/expand, \"" + dir + "\"");
            }
            // Saved after any confirmed folder choice, even when nothing was exported.
            LocalSettings.SetValue("DownloadFilesPath", browserDialog.SelectedPath);

        }

        /// <summary>
        /// Re-extracts searchable text from the stored bytes, saves it through MediaFactory,
        /// updates the in-memory row and shows it. The extension comes from the second path
        /// segment: 'pack/act.pdf' gives '.pdf', 'pack/sub/act.pdf' gives '.sub', and a name
        /// without '/' or '\' has no second segment, so just '.' is passed.
        /// </summary>
        private void RefreshInnerTextHandler(object sender, EventArgs e)
        {
            var cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            var media = (MediaRow)mediaListBindingSource.Current;
            var innerText = TextReader.InnerTextClass.GetInnerText(media.Stream, "." + media.FileName.Split(new[] { '/', '\\' }).ElementAtOrDefault(1)?.Split('.').LastOrDefault());
            new 
                MediaFactory()
                    .UpdateInnerText(media.Id, innerText);
            media.InnerText = innerText;
            Cursor.Current = cursor;
            new FileInfoForm(media).ShowDialog();
        }

        /// <summary>
        /// Shows the text already stored in the row, without extracting it again.
        /// </summary>
        private void ShowTextContentHandler(object sender, EventArgs e)
        {
            var media = (MediaRow)mediaListBindingSource.Current;
            new FileInfoForm(media).ShowDialog();
        }

        /// <summary>
        /// Opens the row's own bytes from a temp copy; unlike ViewFile it does no printable-form
        /// substitution and no signature or power-of-attorney handling.
        /// </summary>
        private void ShowFileHandler(object sender, EventArgs e)
        {
            MediaRow media = (MediaRow)mediaListBindingSource.Current;
            string lastFileName = media.FileName.Split(new[] { '/', '\\' }).LastOrDefault();
            // определим правильное расширение
            if (media.FileName.EndsWith(".b2l")) { lastFileName += ".xml"; }
            string tempFile = Path.Combine(Path.GetTempPath(), lastFileName.Replace('/', '.'));
            if (!ConfirmOpenFile(tempFile)) { return; }
            File.WriteAllBytes(tempFile, media.Stream);
            System.Diagnostics.Process.Start(tempFile);
        }

        /// <summary>
        /// Extensions in this list open without asking; any other extension, or none
        /// (Path.GetExtension then returns an empty string), asks first with No as the default
        /// button. 'act.PDF' passes after lower-casing, while 'run.cmd' triggers the prompt.
        /// </summary>
        private bool ConfirmOpenFile(string filePath)
        {
            var knownExtensions = new[] { ".pdf", ".xml", ".url", ".b2l", ".sgn", ".sig", ".p7s" };
            if (knownExtensions.Contains((Path.GetExtension(filePath) ?? string.Empty).ToLowerInvariant()))
            {
                return true;
            }
            return MessageBox.Show(this,
                $"Открыть файл «{Path.GetFileName(filePath)}»?\n\n" +
                "Файлы такого типа могут содержать исполняемый код. Открывайте их, только если уверены в источнике.",
                "Открытие файла", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                == DialogResult.Yes;
        }

        private void VerifSignClick(object sender, EventArgs e)
        {
            VerifSign();
        }

        /// <summary>
        /// Returns the first non-signature row, in list order, whose bytes
        /// SignFilesHelper.SignMatch pairs with the signature bytes, or null when no row matches.
        /// </summary>
        private static MediaRow GetFileMatchedForSign(MediaRow sig, MediaList list)
        {
            MediaRow docRootFile = null;
            foreach (var media in list.Where(w => !Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.'))))
            {
                if (SignFilesHelper.SignMatch(media.Stream, sig.Stream))
                {
                    docRootFile = media; break;
                }
            }

            return docRootFile;
        }

        /// <summary>
        /// Verifies a detached signature against the file it signs, and shows a warning and stops
        /// when no signed file is found. With checkCryptoProArch set and an archive copy present,
        /// it verifies an archived signature that matches the file: the only match directly,
        /// otherwise the one whose certificates match the selected signature. When
        /// checkCryptoProArch is false or no archive copy exists, the selected row's own bytes are
        /// verified.
        /// </summary>
        private void VerifSign(bool checkCryptoProArch = false)
        {
            // Both pattern checks return silently when there is no current row or the list was not
            // loaded as a MediaList.
            if (!(mediaListBindingSource.Current is MediaRow sig)) { return; }
            if (!(mediaListBindingSource.DataSource is MediaList files)) { return; }
            MediaRow docRootFile = null;

            docRootFile = GetFileMatchedForSign(sig, files);

            if (docRootFile == null)
            {
                MessageBox.Show("Не удалось найти подписанный файл по имени файла подписи:\n\n" + sig.DisplayFileName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A signature row without bytes ends here with no message.
            if (sig.Stream != null)
            {
                var cryptoProArchFactory = new CryptoProArchFactory();
                var cryptoProArchId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, docRootFile.Id);
                if (checkCryptoProArch && cryptoProArchFactory.IsExistCpArchMedia(cryptoProArchId))
                {
                    // Archived signatures come back as name and bytes pairs; only those
                    // CryptoHelper.SignMatch pairs with the signed file are kept.
                    var allSigns = cryptoProArchFactory.FetchCpArchSigns(cryptoProArchId).Select(s => (fileName: s.FileName, signature: s.FileData)).ToList();
                    var sigsMatch = allSigns.Where(f => CryptoHelper.SignMatch(docRootFile?.Stream, f.signature)).ToList();
                    if (sigsMatch.Count == 1)
                    {
                        var signature = sigsMatch[0];
                        if (signature.signature != null)
                        {

                            VerifSignForm.VerifyDetachedSign(signature.fileName, signature.signature, docRootFile?.DisplayFileName, docRootFile?.Stream);
                            return;
                        }
                    }
                    else
                    {
                        // With zero or several matches the certificates of the selected row
                        // decide; FirstOrDefault on a tuple list yields a tuple with null members
                        // when nothing matches, and then no window opens.
                        var matchedSign = sigsMatch.FirstOrDefault(s => CryptoHelper.IsMatchCerts(sig.Stream, s.signature));
                        if (matchedSign.signature != null)
                        {
                            VerifSignForm.VerifyDetachedSign(matchedSign.fileName, matchedSign.signature,
                                docRootFile?.DisplayFileName, docRootFile?.Stream);
                            return;
                        }
                    }
                }
                else
                {
                    VerifSignForm.VerifyDetachedSign(sig.DisplayFileName, sig.Stream, docRootFile?.DisplayFileName, docRootFile?.Stream);
                }
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshDocumenFromDiadoc();
        }

        /// <summary>
        /// Обновление данных документооборота
        /// </summary>
        private void RefreshDocumenFromDiadoc()
        {
            // если режим работы док-та не корректен -> попытка смены соединения
            if (DiadocApiAction.DiadocInstance.CurrentApi.AuthToken == null)
            {
                // Without an auth token the current Diadoc connection is initialised automatically
                // before any request.
                DiadocInstance.CurrentApi.AutoInitDiadoc();
            }

            Diadoc.Api.Proto.OrganizationList reOrgs = null;

            // Blocks closing and the refresh button until the finally block clears it, including
            // when a step returns early.
            IsWaiting = true;

            try
            {
                // The document can be refreshed only through a connection whose organisations
                // include its own. If it is missing, the connection setup form is shown and the
                // list fetched again; if it is still missing, a warning ends the refresh.
                reOrgs = new OrganizationCommand().GetMyOrganizations();
                if (reOrgs == null ||
                    !reOrgs.Organizations.Any(a => a.OrgId == Current.DiadocOrgId))
                {
                    // переейдем к настройке нужного соединения
                    DiadocInitForm diadoccon = new DiadocInitForm();
                    diadoccon.ShowDialog(this);
                    reOrgs = new OrganizationCommand().GetMyOrganizations();
                    if (!reOrgs.Organizations.Where(a => a.OrgId == Current.DiadocOrgId).Any())
                    {
                        MessageBox.Show("Не удалось определить отправителя документа при данном соединении Диадок.\n"
                                + "Необходимо установить требуемое соединение.", "Изменить соединение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // CheckClientId returning false ends the refresh without a message from this
                // method.
                if (!new ApiCommand().CheckClientId(null))
                {
                    return;
                }

                // Uses the first box of the document's organisation. Any exception raised in this
                // try block is caught below and ends the refresh without a message.
                var box = reOrgs.Organizations.FirstOrDefault(f => f.OrgId== Current.DiadocOrgId)?.Boxes?.FirstOrDefault();

                using (WaitFormSrv d = new WaitFormSrv())
                {
                    d.Show("Обновление сведений о документе и извлечение его текстового содержимого ...", "Пожалуйста, подождите");
                    // Fetches the current state of this one document by box, message and entity
                    // id.
                    var doc = new DocumentCommand().GetDocument(box.BoxId, Current.DiadocMessageId, Current.DiadocEntityId);

                    // Only when the setting asks for it, and only for a nonformalized document
                    // without a date, a date is computed from the message and stored in its short
                    // string form before saving.
                    if (LocalSettings.Instance.SetNonformalDocDate
                        && doc.TypeNamedId == "Nonformalized"
                        && string.IsNullOrEmpty(doc.DocumentDate))
                    {
                        var calcDate = DiadocDocument.CalcNonFormalDocumentDate(doc.MessageId, doc.EntityId, box.BoxId);
                        if (calcDate != null)
                        {
                            doc.DocumentDate = calcDate.Value.ToShortDateString();
                        }
                    }

                    // Writes the fetched document into the database under this box; the page is
                    // then rebuilt from the database by LoadData rather than from doc.
                    new DiadocDocument().UpdateOneDocument(
                        doc,
                        new DiadocBoxes
                        {
                            BoxId = box.BoxId,
                            BoxIdGuid = box.BoxIdGuid,
                            Title = box.Title,
                        }
                    );
                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, $"Обновление сведений о документе из Диадок ({doc.Title})");

                    // Runs inside the using block so the wait window stays up until the reload
                    // finishes; LoadData also reapplies read-only mode and logs a view.
                    LoadData(DocflowId);
                }
            }
            catch (Exception) { return; }
            finally { IsWaiting = false; }
        }

        /// <summary>
        /// When the form is shown modally, setting DialogResult closes it as Close does; both paths
        /// then pass through DiadocFiles_FormClosing, which saves the archive fields and may set OK
        /// itself.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (IsUpdated)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            Close();   
        }

        private void buttonComment_Click(object sender, EventArgs e)
        {
            DocCommentEdit();
        }

        /// <summary>
        /// Edits the comment in EditTextForm and does nothing in read-only mode. Whatever InText
        /// holds after the dialog is put into Current, the text box and the database through
        /// SaveDocumentComment, without looking at the dialog result.
        /// </summary>
        private void DocCommentEdit()
        {
            if (ReadOnly) { return; }

            EditTextForm te = new EditTextForm("Комментарий к документу " + Current.FileName, Current.Comment);
            te.ShowDialog();

            textBoxComment.Text = Current.Comment = te.InText;

            new DocFlowFactory().SaveDocumentComment(Current.FlowId, Current.Comment);
        }

        /// <summary>
        /// textBoxComment is read-only, so any key pressed in it opens the editor instead of
        /// typing.
        /// </summary>
        private void textBoxComment_KeyDown(object sender, KeyEventArgs e)
        {
            DocCommentEdit();
        }

        private void textBoxComment_Click(object sender, EventArgs e)
        {
            DocCommentEdit();
        }

        /// <summary>
        /// Draws column 0 as a type icon with a tooltip: the root file first, then signature files
        /// by extension (dot trimmed, lower-cased), then a plain icon whose tooltip is FileType.
        /// Columns 3, 4 and 5 are file info, certificate end date and stamp date, tinted gold when
        /// the row has ReachedId. The row is read from the binding source by grid row index.
        /// </summary>
        private void dataGridViewFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dataGridView = sender as DataGridView;
            if (dataGridView == null) { return; }
            if (dataGridView.DataSource != null)
            {
                MediaRow media = (MediaRow)mediaListBindingSource[e.RowIndex];
                if (e.ColumnIndex == 0)
                {
                    if (media.DocRoot)
                    {
                        e.Value = Properties.Resources.Home_main16x16;
                        dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = @"Основной файл документа";
                    }
                    else
                    if (Constants.DigSignatureExtention.Contains(media.ContentType.TrimStart('.').ToLower()))
                    {
                        e.Value = Properties.Resources.Signature_solid16x16;
                        dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = @"Файл отсоединенной электронной подписи";
                    }
                    else
                    {
                        e.Value = Properties.Resources.Clear_icon16x16;
                        dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = media.FileType;
                    }
                }
                if (e.ColumnIndex == 3 || e.ColumnIndex == 4 || e.ColumnIndex == 5)
                {
                    if (media.ReachedId != null)
                        e.CellStyle.BackColor = Color.Gold;
                }
            }
        }

        private void DiadocFiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (IsWaiting)
            {
                e.Cancel = true;
            }

            UserChange();
            // Custom format is the blank state, from the designer or the Delete key, and is saved
            // as no date; any other format saves the picker's value.
            DateTime? storageDate = this.dateTimePickerLimitDate.Format == DateTimePickerFormat.Custom
                ? null as DateTime?
                : new DateTime?(this.dateTimePickerLimitDate.Value);

            // Runs on every close, changed or not, writing the archive flag, the reason text and
            // the storage date.
            new DocFlowFactory().UpdateOneDocArchive(Current.FlowId, checkBoxArchive.Checked, textBoxStorageReason.Text, storageDate);
            // The opener gets OK only when the archive flag differs from the loaded one or a
            // nomenclature link was added or removed through the buttons here.
            if (!(this.ArchiveInState == this.checkBoxArchive.Checked) || NomencChanged)
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Click fires after the checkbox has toggled, so chkd is the new state: checking opens the
        /// reason editor with the current reason, unchecking opens it empty. The result is kept in
        /// Current and the text box and reaches the database only when the form closes.
        /// </summary>
        private void checkBoxArchive_Click(object sender, EventArgs e)
        {
            bool chkd = (sender as CheckBox).Checked;
            EditTextForm te = new EditTextForm("Причина отметки документа к удалению", chkd ? Current.StorageReason : string.Empty);
            te.ShowDialog();
            textBoxStorageReason.Text = Current.StorageReason = te.InText;
        }

        private void M4DPanelView(long docflowId)
        {
        }

        /// <summary>
        /// The label is visible only when Current.HasMRPoA is true, so the details form opens only
        /// for those documents.
        /// </summary>
        private void labelM4DStatus_Click(object sender, EventArgs e)
        {
            new M4DViewForm(DocflowId).ShowDialog();
        }

        /// <summary>
        /// Sends the current root file and its matching detached signatures to the archive service,
        /// then stores the returned id as a link through CryptoProArchFactory. Being async void, it
        /// catches its own exceptions, and the finally block restores the cursor only after the
        /// await has completed.
        /// </summary>
        private async void SendToCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var mainMedia = (MediaRow)mediaListBindingSource.Current;

                Dictionary<string, byte[]> csigs = new Dictionary<string, byte[]>();
                foreach (MediaRow media in (MediaList)mediaListBindingSource.DataSource)
                {
                    // Skips the main file itself and keeps the first file for each name, since
                    // Dictionary.Add throws on a repeated key; the match test compares the
                    // document and signature bytes.
                    if (media.Id != mainMedia.Id
                        && CryptoHelper.SignMatch(mainMedia.Stream, media.Stream)
                        && !csigs.TryGetValue(media.FileName, out var val))
                    {
                        csigs.Add(media.FileName, media.Stream);
                    }
                }

                var crypro = new CryptoProArchApi();

                if (crypro.ReadyForAuth())
                {
                    var docCriteria = new DocCriteria
                    {
                        DocId = Current.FlowId,
                        DocName = textBoxDoc.Text,
                        FileName = mainMedia.FileName,
                    };
                    var (cryptoProArchId, errmsg) = await crypro.SendDocToArch(docCriteria, mainMedia.Stream, csigs);
                    // An empty id together with an empty error text is treated as nothing to
                    // report and returns quietly.
                    if (string.IsNullOrEmpty(cryptoProArchId) && string.IsNullOrEmpty(errmsg))
                    {
                        return;
                    }
                    if (!string.IsNullOrEmpty(errmsg))
                    {
                        MessageBox.Show(errmsg, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    try
                    {
                        // Guid.Parse throws when the returned id is not a GUID; that case lands in
                        // the inner catch, whose message says the id could not be saved after the
                        // upload.
                        var docFlow = new DocFlowCpArchLink
                        {
                            DocFlowId = DocflowId,
                            CpArchDocId = Guid.Parse(cryptoProArchId),
                            MediaId = mainMedia.Id
                        };
                        new CryptoProArchFactory().CreateCpaDocFlow(docFlow);

                        MessageBox.Show($"Документ успешно загружен в КриптоПро Архив (Id = {cryptoProArchId}).", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception errcreate)
                    {
                        var message = $"Ошибка при сохранении Id после загрузки документа в КриптоПро Архив ({cryptoProArchId}).";
                        _logger.Error(errcreate, message);
                        MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат)."
                        , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exср)
            {
                var message = "Ошибка при загрузке документа в КриптоПро Архив.";
                _logger.Error(exср, message);
                MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Links this root file to an existing archive document whose id the user enters in
        /// CpArchiveDocLinkForm; nothing is sent to the service here.
        /// </summary>
        private void LinkCpArchiveDocHandler(object sender, EventArgs e)
        {
            if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
            {
                var media = (MediaRow)mediaListBindingSource.Current;
                var formLink = new CpArchiveDocLinkForm();
                if (formLink.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        new CryptoProArchFactory().LinkCpArchiveDoc(DocflowId, media.Id, formLink.CpArchDocId);
                        MessageBox.Show($"Связывание выполнено успешно.", "Связать документ в базе с документом в КриптоПро Архив"
                            , MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception errlink)
                    {
                        _logger.Error(errlink, "Ошибка при связывании документа в базе с документом в КриптоПро Архиве.");
                        MessageBox.Show("Не удалось выполнить связывание.\n\n" + errlink.Message, "Ошибка");
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Needs an existing link; with an empty Guid nothing happens. The history from the service
        /// is shown in DocHistoryForm, or its error text in a message box.
        /// </summary>
        private async void GetDocHistoryFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var media = (MediaRow)mediaListBindingSource.Current;
                    var cryptoProArchId = new CryptoProArchFactory().GetCryptoProIdFromDb(DocflowId, media.Id);
                    if (cryptoProArchId != Guid.Empty)
                    {
                        var crypro = new CryptoProArchApi();
                        if (crypro.ReadyForAuth())
                        {
                            var (lst, errmsg) = await crypro.GetDocHistory(cryptoProArchId.ToString());
                            if (string.IsNullOrEmpty(errmsg))
                            {
                                var form = new RENBERIO.QuasaNex.CryptoProArchive.DocHistoryForm(lst);
                                form.ShowDialog(this);
                            }
                            else
                            {
                                MessageBox.Show("Ошибка: " + errmsg, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат)."
                                , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception exh)
            {
                var message = "Ошибка при получении истории документа из КриптоПро Архив.";
                _logger.Error(exh, message);
                MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the archived signatures and the file itself into a '&lt;archive id&gt;_signs'
        /// folder under a chosen folder. Entries ending in '.sig' are renamed after the file: for
        /// 'act.pdf' with two of them the names become 'act.pdf.cadesA.sig' and
        /// 'act.pdf.cadesA1.sig'. Files of the same name already in the folder are overwritten.
        /// </summary>
        private void ExportToDiskCpArchiveSignsHandler(object sender, EventArgs e)
        {
            try
            {
                if (mediaListBindingSource == null || mediaListBindingSource.Current == null)
                {
                    return;
                }
                var media = (MediaRow)mediaListBindingSource.Current;
                var cryptoProArchFactory = new CryptoProArchFactory();
                var cryproArchId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, media.Id);
                if (cryproArchId == Guid.Empty)
                {
                    return;
                }
                var signs = cryptoProArchFactory.FetchCpArchSigns(cryproArchId).Select(s => (fileName: s.FileName, signature: s.FileData)).ToList();
                // The file's own bytes join the list under its display name.
                signs.Add((media.DisplayFileName, media.Stream));
                var detachedSigns = signs.Where(w => w.fileName.EndsWith(".sig")).ToList();
                // Removed here and re-added under new names below; EndsWith is case-sensitive, so
                // entries ending in '.SIG' keep their names.
                signs.RemoveAll(w => w.fileName.EndsWith(".sig"));
                foreach (var sig in detachedSigns)
                {
                    // Index 0 gets no number and later entries get their position in
                    // detachedSigns.
                    signs.Add((media.DisplayFileName + ".cadesA" + (detachedSigns.IndexOf(sig) > 0 ? detachedSigns.IndexOf(sig).ToString() : "") + ".sig", sig.signature));
                }
                if (signs == null || !signs.Any())
                {
                    return;
                }
                var browserDialog = new FolderBrowserDialog
                {
                    SelectedPath = LocalSettings.GetValue("DownloadFilesPath"),
                    Description = "Выбрать папку для выгрузки файлов"
                };
                if (browserDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Folder name is the archive id plus '_signs'; creation is skipped when it already
                // exists.
                var signsPath = Path.Combine(browserDialog.SelectedPath, cryproArchId.ToString() + "_signs");
                if (!Directory.Exists(signsPath))
                {
                    Directory.CreateDirectory(signsPath);
                }
                foreach (var sign in signs)
                {
                    File.WriteAllBytes(Path.Combine(signsPath, sign.fileName), sign.signature);
                }
                if (MessageBox.Show("Архив подписей выгружен на диск. \nОткрыть папку с выгруженными подписями?",
                    "Выгрузка подписей из КриптоПро Архив",
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start("explorer.exe", @"/select, """ + signsPath + "\"");
                }
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Архив zip (*.zip)|*.zip|Все файлы (*.*)|*.*";
                saveFileDialog.Title = "Выгрузка архива с подписями из КриптоПро Архив";
                saveFileDialog.FileName = cryproArchId.ToString() + "_signs.zip";
                // Reached only when every file was written, since any exception jumps to the
                // catch.
                LocalSettings.SetValue("DownloadFilesPath", browserDialog.SelectedPath);
            }
            catch (Exception exhs)
            {
                var message = "Ошибка при cохранении на диск подписей из КриптоПро Архив.";
                _logger.Error(exhs, message);
                MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Downloads the signature package from the archive service, unpacks it in memory with
        /// ZipManager and stores each entry's full name and bytes under the archive id. An empty
        /// package stores nothing and shows no message.
        /// </summary>
        private async void DownloadToDbSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var media = (MediaRow)mediaListBindingSource.Current;
                    var cryptoProArchFactory = new CryptoProArchFactory();
                    var cryptoProArchId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, media.Id);
                    if (cryptoProArchId != Guid.Empty)
                    {
                        var crypro = new CryptoProArchApi();
                        if (crypro.ReadyForAuth())
                        {
                            var (sigbyte, errmsg) = await crypro.GetDocSignaturesIfStatusCorrect(cryptoProArchId.ToString());
                            if (string.IsNullOrEmpty(errmsg))
                            {
                                // Unpacks the package without writing it to disk.
                                var zipstructs = ZipManager.ExtractArchiveInMemory(sigbyte);
                                if (zipstructs.Any())
                                {
                                    var signatures = new List<(string fileName, byte[] signature)>();
                                    foreach (var attfile in zipstructs)
                                    {
                                        signatures.Add((attfile.FullName, attfile.Bytes));
                                    }
                                    if (signatures.Any())
                                    {
                                        var cryptoProArchFactory1 = new CryptoProArchFactory();
                                        cryptoProArchFactory1.SaveDocSignatures(cryptoProArchId, signatures);

                                        MessageBox.Show("Подписи документа из КриптоПро Архив успешно загружены."
                                            , "Загрузка подписей из КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(errmsg, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат)."
                                , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception exh)
            {
                var message = "Ошибка при загрузке подписей документа из КриптоПро Архив.";
                _logger.Error(exh, message);
                MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Asks first, then deletes the archive document on the service and, only if the service
        /// confirms, the local records through DeleteCpArchiveDoc. A failure with an empty error
        /// text shows nothing.
        /// </summary>
        private async void DeleteSignsFromCpArchiveHandler(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Вы действительно хотите удалить обогащенные подписи в сервисе \"КриптоПро Архив\" и базе данных программы \"Баланс-2: Архив ЭДО\"?"
                    , "Удаление подписей в КриптоПро Архив", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // The wait cursor is set only after the question, so the question box shows the
                // normal cursor; finally restores it either way.
                Cursor = Cursors.WaitCursor;
                if (mediaListBindingSource != null && mediaListBindingSource.Current != null)
                {
                    var media = (MediaRow)mediaListBindingSource.Current;
                    var cryptoProArchFactory = new CryptoProArchFactory();
                    var cryptoProArchId = cryptoProArchFactory.GetCryptoProIdFromDb(DocflowId, media.Id);
                    if (cryptoProArchId != Guid.Empty)
                    {
                        var crypro = new CryptoProArchApi();
                        if (crypro.ReadyForAuth())
                        {
                            var (deleted, errmsg) = await crypro.DeleteDocument(cryptoProArchId.ToString());
                            if (deleted)
                            {
                                new CryptoProArchFactory().DeleteCpArchiveDoc(cryptoProArchId);
                                MessageBox.Show("Подписи файла успешно удалены из КриптоПро Архив."
                                    , "Удаление подписей из КриптоПро Архив", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(errmsg))
                                {
                                    MessageBox.Show("Ошибка: " + errmsg, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Неверные параметры подключения к сервису КриптоПро Архив (адрес или сертификат)."
                                , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
            catch (Exception exh)
            {
                _logger.Error(exh, "Ошибка при получении истории документа из КриптоПро Архив.");
                MessageBox.Show("Ошибка при получении истории документа из КриптоПро Архив."
                    , "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void labelM4DStatus_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void labelM4DStatus_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void DiadocFiles_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A card with one file row or none triggers an immediate refresh from Diadoc, which may
        /// show the connection dialog and the wait window before the form is first displayed.
        /// </summary>
        private void DiadocFiles_Load(object sender, EventArgs e)
        {
            //  если файлов до неприлично, то принудительно выполним обновление документа    
            if (mediaListBindingSource.Count <= 1)
            {
                RefreshDocumenFromDiadoc();
            }
            this.Focus();
        }

        /// <summary>
        /// Opens the tag editor resolved from the Autofac container and reloads the tag grid
        /// afterwards, so the grid reflects edits made in that form.
        /// </summary>
        private void tsbTag_Click(object sender, EventArgs e)
        {
            try
            {
                ServiceLocator.Container.Resolve<ITagDocumentService>().ShowTagsForm(DocflowId);
                GetTagData();
            }
            catch (Exception exс)
            {
                var message = "Ошибка при получении списка тегов";
                _logger.Error(exс, message);
                MessageBox.Show($"{message}:\n\n{exс.Message}", @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void checkBoxDocType_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checking shows the type picker beside the checkbox inside pnlTop; unchecking detaches
        /// the event and removes it. DocTypeSelect_ItemsHasBeenChecked also removes it and then
        /// sets Checked to false, which runs the unchecked branch again; detaching an absent
        /// handler and removing an absent control are both no-ops, so the repeated cleanup changes
        /// nothing.
        /// </summary>
        private void checkBoxDocType_CheckedChanged(object sender, EventArgs e)
        {
            var chck = sender as CheckBox;

            if (chck.Checked)
            {
                docTypeSelect = new DiadocDocTypeSelect
                {
                    Top = checkBoxDocType.Top - 9,
                    Left = checkBoxDocType.Left + 28
                };

                pnlTop.Controls.Add(docTypeSelect);
                docTypeSelect.BringToFront();
                docTypeSelect.ItemsHasBeenSelected += DocTypeSelect_ItemsHasBeenChecked;
            }
            else
            {
                docTypeSelect.ItemsHasBeenSelected -= DocTypeSelect_ItemsHasBeenChecked;
                pnlTop.Controls.Remove(docTypeSelect);
            }

        }

        /// <summary>
        /// Saves the picked type when the picker returned OK; a successful change reloads the card
        /// and, if AskAddToNomenc is on, offers to file the document into a matching nomenclature
        /// section. The picker is removed afterwards unless an exception is thrown first.
        /// </summary>
        private void DocTypeSelect_ItemsHasBeenChecked(object sender, DiadocSelectedItemEventArgs e)
        {
            try
            {
                if ((e.Result == DialogResult.OK) && new DiadocFlowFactory().ChangeDiadocDocType(Current.FlowId, e.ShortTypeData.Item2))
                {
                    LoadData(DocflowId);
                    if (LocalSettings.Instance.AskAddToNomenc)
                    {
                        UpdateNomecLynx();
                    }
                }

                docTypeSelect.ItemsHasBeenSelected -= DocTypeSelect_ItemsHasBeenChecked;
                pnlTop.Controls.Remove(docTypeSelect);
                checkBoxDocType.Checked = false;
            }
            catch (Exception exс)
            {
                _logger.Error(exс);
            }
        }

        /// <summary>
        /// Suggests a nomenclature section after the type or department changed. The type is mapped
        /// to a rule type and the department to a general department id; sections are filtered to
        /// the document's organisation and year (DocFlowDate's year, or the current year when it is
        /// null), and to the mapped department when the document's department differs from
        /// Guid.Empty's string and a mapping exists. A zero rule type or no matching section
        /// changes nothing.
        /// </summary>
        private void UpdateNomecLynx()
        {
            int lynxType = GeneralDocumentTypeFactory.GetReverceLynxType(Current.TypeNamedId, FlowType.Diadoc);
            int year = Current.DocFlowDate?.Year ?? DateTime.Today.Year;

            var db = GeneralDepartmentFactory.GetLynxType();
            var reverseDepLynx = db.Where(w => w.DepartmentId == Current.DepartmentId && FlowType.Diadoc == w.Flow)
                .FirstOrDefault();
            var dep = reverseDepLynx?.GeneralId;

            // The confirmation is asked only when AskAddToNomencMessage is on; any answer other
            // than Yes stops here.
            if (LocalSettings.Instance.AskAddToNomencMessage && MessageBox.Show(
                    "Будет проведен поиск разделов номенклатуры по следующим параметрам:\n" +
                    $"Тип документа - { this.textBoxType.Text }\n" +
                    $"Год раздела номенклатуры дел - { year }\n" +
                    $"Подразделение - { this.textBoxDepart.Text }\n\n" +
                    "При успешном поиске будет предложен выбор раздела номенклатуры для включения в него документа.\nПродолжить?",
                    "Выбор раздела номенклатуры", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                != DialogResult.Yes)
            {
                return;
            }
            if (lynxType != 0)
            {
                var list = new NomenclatureFactory().FetchNimencListByRules(lynxType)
                    .Where(w =>
                        w.SubjectId == Current.OrganizationId && w.Year == year
                        && (Current.DepartmentId != Guid.Empty.ToString() && dep != null
                            ? w.DepartamentId == dep : true)).ToList();

                // Stays 0 unless the user picks a section, and 0 leaves the current link alone.
                int iRslt = 0;

                if (list?.Count >= 1)
                {
                    var formList = new NomenclatureFindForm(Current.FlowId, list.Select(s => s.Id).ToArray());
                    if (formList.ShowDialog() == DialogResult.OK)
                    {
                        iRslt = formList.ReturnValue;
                    }
                }

                if (iRslt != 0)
                {
                    // Removes the existing section link before writing the chosen one.
                    new NomenclatureStoryFactory().RemoveNomeclatureDoc(Current.FlowId);
                    if (new NomenclatureStoryFactory().SetNomenclature(new NomenclatureStoryRow
                    {
                        DocFlowId = Current.FlowId,
                        NomenclatureId = iRslt,
                        InDate = DateTime.Now,
                        Remark = "Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                        UserId = SecContext.Obj.CurrentUser.UserId
                    }, false) > 0L)
                    {
                        DetectNomenclature();
                    }
                }
            }
        }

        /// <summary>
        /// Toggles between the base height and 60 pixels more: with the designer base of 378 the
        /// panel goes to 438 and back.
        /// </summary>
        private void buttonExpand_Click(object sender, EventArgs e)
        {
            pnlTop.Height = TopPanelHeigt == pnlTop.Height ? TopPanelHeigt + 60 : TopPanelHeigt;
        }

        /// <summary>
        /// Adds the document to a section picked in NomenclatureFindForm. The empty criteria
        /// returns every document id already in any section, and if this one is among them the add
        /// is refused, so a removal has to come first.
        /// </summary>
        private void buttonNomencAdd_Click(object sender, EventArgs e)
        {
            var factory = new NomenclatureStoryFactory();
            var docIds = factory.FetchNomencDocIds(new NomenclatureCriteria { });
            if (docIds.Any(a => a == Current.FlowId))
            {
                MessageBox.Show("Данный документ уже содержится в одном из разделов номенклатуры.", "Проверка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var form = new NomenclatureFindForm(Current.FlowId, null);

            if (form.ShowDialog() == DialogResult.OK)
            {
                int iRslt = form.ReturnValue;

                if (new NomenclatureStoryFactory().SetNomenclature(new NomenclatureStoryRow
                {
                    DocFlowId = Current.FlowId,
                    NomenclatureId = iRslt,
                    InDate = DateTime.Now,
                    Remark = "Добавлен пользователем " + SecContext.Obj.CurrentUser.UserName,
                    UserId = SecContext.Obj.CurrentUser.UserId
                }, false) > 0L)
                {
                    NomencChanged = true;
                    DetectNomenclature();
                }
            }
        }

        /// <summary>
        /// Default button is No. A successful removal sets NomencChanged, so the opener gets
        /// DialogResult.OK on close.
        /// </summary>
        private void buttonNomencRemove_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Исключить документ из номенклатуры дел?", 
                "Исключение документа", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) 
                == DialogResult.Yes)
            {
                if (new NomenclatureStoryFactory().RemoveNomeclatureDoc(Current.FlowId))
                {
                    NomencChanged = true;
                    DetectNomenclature();
                }
            }
        }

        /// <summary>
        /// Disables its own button so a second editor cannot be opened, and places the inline
        /// editor just right of it on the form itself, not inside pnlTop. Truc_TextHasBeenEdited
        /// removes the editor and re-enables the button on both OK and cancel.
        /// </summary>
        private void buttonDocNumEdit_Click(object sender, EventArgs e)
        {
            this.buttonDocNumEdit.Enabled = false;
            buttonDocNumEdit.Focus();
            TextEditUserControl truc = new TextEditUserControl(textBoxNum.Text)
            {
                Top = buttonDocNumEdit.Top,
                Left = buttonDocNumEdit.Left + buttonDocNumEdit.Width + 3
            };
            truc.TextHasBeenEdited += Truc_TextHasBeenEdited;
            Controls.Add(truc);

            truc.Show();
            truc.BringToFront();
            truc.Focus();
            textBoxDate.SelectionLength = 0;
        }

        /// <summary>
        /// On OK, saves only the number through UpdateDiadocDoc; a positive result logs the change
        /// with the description the factory returns. On OK the card is reloaded whether or not a
        /// row was updated.
        /// </summary>
        private void Truc_TextHasBeenEdited(object sender, TextEditResultEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                var docUpdate = new DiadocUpdateRow
                {
                    Id = DocflowId,
                    DocumentNumber = e.ReturnValue
                };

                if (new DiadocFlowFactory().UpdateDiadocDoc(docUpdate, out string description) > 0L)
                {
                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, $"Корректировка документа Диадок ({Current.Title}) ID{Current.FlowId} {description}");
                }
                LoadData(DocflowId);
            }

            Controls.Remove(sender as Control);
            this.buttonDocNumEdit.Enabled = true;
        }

        /// <summary>
        /// Same flow as the number editor, for the title. A successful save also sets IsUpdated,
        /// which makes the close button return DialogResult.OK.
        /// </summary>
        private void TrucDocName_TextHasBeenEdited(object sender, TextEditResultEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                var diadocUpdateRow = new DiadocUpdateRow
                {
                    Id = DocflowId,
                    Title = e.ReturnValue,
                };

                if (new DiadocFlowFactory().UpdateDiadocDoc(diadocUpdateRow, out string description) > 0L)
                {
                    IsUpdated = true;
                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, $"Корректировка документа Диадок ({Current.Title}) ID{Current.FlowId} {description}");
                }
                LoadData(DocflowId);
            }
            Controls.Remove(sender as Control);
            this.buttonDocNameEdit.Enabled = true;
        }

        /// <summary>
        /// Starts the picker at the date shown in textBoxDate when it parses under the current
        /// culture, otherwise at today.
        /// </summary>
        private void buttonDocDateEdit_Click(object sender, EventArgs e)
        {
            this.buttonDocDateEdit.Enabled = false;
            buttonDocDateEdit.Focus();
            var dt = DateTime.Today;
            if (DateTime.TryParse(textBoxDate.Text, out var _dt))
            {
                dt = _dt;
            }
            DateTimePickerUserControl truc = new DateTimePickerUserControl(dt)
            {
                Top = buttonDocDateEdit.Top,
                Left = buttonDocDateEdit.Left + buttonDocDateEdit.Width + 3
            };
            truc.DateTimeHasBeenEdited += Truc_DateTimeHasBeenEdited;
            Controls.Add(truc);

            truc.Show();
            truc.BringToFront();
            truc.Focus();
            textBoxSendDate.SelectionLength = 0;
        }

        /// <summary>
        /// Stores the date as the current culture's short date string, the same culture the date
        /// editor parses with, so a saved value reopens as the same date.
        /// </summary>
        private void Truc_DateTimeHasBeenEdited(object sender, DateTimeEditResultEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                var docUpdate = new DiadocUpdateRow
                {
                    Id = DocflowId,
                    DocumentDate = e.ReturnValue.Date.ToShortDateString()
                };

                if (new DiadocFlowFactory().UpdateDiadocDoc(docUpdate, out string description) > 0L)
                {
                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, $"Корректировка документа Диадок ({Current.Title}) ID{Current.FlowId} {description}");
                }
                LoadData(DocflowId);
            }
            Controls.Remove(sender as Control);
            this.buttonDocDateEdit.Enabled = true;
        }

        /// <summary>
        /// Maps the combo index back to UserInfoList, which has the same order; no selection (-1)
        /// saves null and clears the responsible user. Called on every close.
        /// </summary>
        private void UserChange()
        {
            int? userId = null;
            if (this.comboBoxUserChange.SelectedIndex >= 0)
            {
                userId = this.UserInfoList.ElementAtOrDefault(this.comboBoxUserChange.SelectedIndex)?.UserId;
            }
            DocFlowFactory.ChangeUserId(Current.FlowId, userId);
        }

        /// <summary>
        /// Reloads the tags of this document sorted by name; also called after the tag editor
        /// closes.
        /// </summary>
        private void GetTagData()
        {
            this.bindingSourceTag.DataSource =
                new TagFactory().GetAllTagRelDoc(DocflowId, "")
                    .OrderBy(o => o.TagName)
                    .ToList();
        }

        /// <summary>
        /// Column 1 shows the value from the field matching the tag's type. Decimals without a
        /// fraction print with no decimals (12.000 as '12'); others use the current culture's
        /// default form (12.5 as '12,5' under a comma-decimal culture). Dates print as dd.MM.yyyy,
        /// and unknown types or missing values print empty. FormattingApplied stops the grid from
        /// formatting the bound value again.
        /// </summary>
        private void dataGridViewTag_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                TagRelDocumentEdit tag = bindingSourceTag[e.RowIndex] as TagRelDocumentEdit;
                if (tag != null)
                {
                    switch ((TagType)tag.TypeOfTag)
                    {
                        case TagType.String:
                            e.Value = tag.TagValue ?? "";
                            break;
                        case TagType.DecimalType:
                            if (tag.TagDecimalValue.HasValue)
                            {
                                decimal val = tag.TagDecimalValue.Value;
                                e.Value = val % 1 == 0 ? val.ToString("F0") : val.ToString();
                            }
                            else
                                e.Value = "";
                            break;
                        case TagType.DateType:
                            e.Value = tag.TagTimestampValue?.ToString("dd.MM.yyyy") ?? "";
                            break;
                        default:
                            e.Value = "";
                            break;
                    }
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// Any right-click in the tag grid shows a single item that opens the tag editor.
        /// </summary>
        private void dataGridViewTag_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip
                {
                    Items = { { "Теги – дополнительные атрибуты документа"
                        , null, TagFormHandler } }
                };
                m.Show(dataGridViewTag, dataGridViewTag.PointToClient(Cursor.Position));
            }

        }

        /// <summary>
        /// Same as tsbTag_Click, reached from the tag grid menu.
        /// </summary>
        private void TagFormHandler(object sender, EventArgs e)
        {
            try
            {
                ServiceLocator.Container.Resolve<ITagDocumentService>().ShowTagsForm(DocflowId);
                GetTagData();
            }
            catch (Exception exс)
            {
                var message = "Ошибка при получении списка тегов";
                _logger.Error(exс, message);
                MessageBox.Show($"{message}:\n\n{exс.Message}", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Places the title editor below its button with right edges aligned: with the button at x
        /// 768 and width 25, an editor 300 wide starts at x 493.
        /// </summary>
        private void buttonDocNameEdit_Click(object sender, EventArgs e)
        {
            this.buttonDocNameEdit.Enabled = false;
            buttonDocNameEdit.Focus();
            TextEditUserControl truc = new TextEditUserControl(textBoxDoc.Text);
            truc.Top = buttonDocNameEdit.Top + buttonDocNameEdit.Height + 3;
            truc.Left = buttonDocNameEdit.Left + buttonDocNameEdit.Width - truc.Width;
            truc.TextHasBeenEdited += TrucDocName_TextHasBeenEdited;
            Controls.Add(truc);

            truc.Show();
            truc.BringToFront();
            truc.Focus();
            textBoxDate.SelectionLength = 0;
        }
        /// <summary>
        /// Отрисовка вкладок
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlExt_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Draws each tab by hand; the tags tab (index 1) gets the Info background while the
            // tag grid has rows, so a document with tags stands out.
            var tabPage = tabControlExt.TabPages[e.Index];
            var tabBgColor = SystemColors.Control;
            if (e.Index == 1 && dataGridViewTag.RowCount > 0)
            {
                tabBgColor = SystemColors.Info;
            }
            var tabFontColor = SystemColors.ControlText;
            using (var backColorBrush = new SolidBrush(tabBgColor))
            {
                e.Graphics.FillRectangle(backColorBrush, e.Bounds);
            }
            using (var foreColorBrush = new SolidBrush(tabFontColor))
            {
                TextRenderer.DrawText(e.Graphics, tabPage.Text, e.Font, e.Bounds, tabFontColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Requires Current.OrganizationId to have a value, since .Value throws otherwise; the
        /// picker lists the departments of that organisation and is placed like the title editor.
        /// </summary>
        private void buttonDocDepartment_Click(object sender, EventArgs e)
        {
            this.buttonDocDepartment.Enabled = false;
            buttonDocDepartment.Focus();
            DiadocDepartmentSelect departmentSelect = new DiadocDepartmentSelect(Current.OrganizationId.Value);
            departmentSelect.Top = buttonDocDepartment.Top + buttonDocDepartment.Height + 3;
            departmentSelect.Left = buttonDocDepartment.Left + buttonDocDepartment.Width - departmentSelect.Width;
            departmentSelect.ItemsHasBeenSelected += DepSelect_ValueHasChanged;
            Controls.Add(departmentSelect);

            departmentSelect.Show();
            departmentSelect.BringToFront();
            departmentSelect.Focus();
            textBoxDate.SelectionLength = 0;
        }

        /// <summary>
        /// On a saved department change the card is reloaded first, so UpdateNomecLynx filters
        /// sections by the new Current.DepartmentId; IsUpdated makes the close button return OK.
        /// </summary>
        private void DepSelect_ValueHasChanged(object sender, DiadocDepartSelectedItemEventArgs e)
        {
            if (e.Result == DialogResult.OK)
            {
                var docUpdate = new DiadocUpdateRow
                {
                    Id = DocflowId,
                    DepartamentGuid = e.ShortTypeData.Item1
                };

                if (new DiadocFlowFactory().UpdateDiadocDoc(docUpdate, out string description) > 0L)
                {
                    LoadData(DocflowId);
                    UpdateNomecLynx();
                    IsUpdated = true;

                    UserActionLogger.Obj.Write(QuasaNex.Domain.Items.Security.Logger.UserActionType.EditDocument, $"Корректировка документа Диадок ({Current.Title}) ID{Current.FlowId} {description}");
                }
            }
            Controls.Remove(sender as Control);
            this.buttonDocDepartment.Enabled = true;
        }

        /// <summary>
        /// Strips the view-mode suffix and adds it back only in read-only mode, so repeated calls
        /// never stack it: 'Card' becomes 'Card(режим просмотра)' and stays so. Then the buttons
        /// other than URL, expand and close, the three grids, and the checkboxes, combo boxes and
        /// date pickers returned by GetAllControls are enabled or disabled together, and the
        /// comment box is made read-only.
        /// </summary>
        private void SetReadOnlyMode(bool readOnly)
        {
            bool controlsEnabled = !readOnly;
            const string modSrcHeader = "(режим просмотра)";
            this.Text = this.Text.Replace(modSrcHeader, string.Empty);
            this.Text = readOnly 
                ? this.Text = this.Text + modSrcHeader
                : this.Text.Replace(modSrcHeader, string.Empty);

            // 1 обработаем все кнопки и меню, кроме выхода
            var buttons = new[] { buttonUrl, buttonExpand, buttonClose };
            var onButtons =
                        this.GetAllControls<Button>().ToArray()
                          .Except(buttons).ToArray();

            foreach (var button in onButtons)
            {
                button.Enabled = controlsEnabled;
            }

            // A disabled grid gets no mouse input, so its double-click and context menus are
            // unavailable in read-only mode.
            dataGridViewFiles.Enabled = controlsEnabled;
            dataGridViewTag.Enabled = controlsEnabled;
            dataGridViewAssocDoc.Enabled = controlsEnabled;

            // 2 обработаем комментарии
            textBoxComment.ReadOnly = readOnly;

            // 3
            var checks = this.GetAllControls<CheckBox>().ToArray();
            foreach (var item in checks)
            {
                item.Enabled = controlsEnabled;
            }
            var comboboxes = this.GetAllControls<ComboBox>().ToArray();
            foreach (var item in comboboxes)
            {
                item.Enabled = controlsEnabled;
            }
            var dtpList = this.GetAllControls<DateTimePicker>().ToArray();
            foreach (var item in dtpList)
            {
                item.Enabled = controlsEnabled;
            }
        }

        /// <summary>
        /// No menu over the row header column. Over a row it offers add from search, add from
        /// clipboard (enabled only when CheckClipboard passes) and removal, and selects that row;
        /// elsewhere only the two add items.
        /// </summary>
        private void dataGridViewAssocDoc_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            if (e.ColumnIndex == -1) { return; }

            var contexMenu = new ContextMenuStrip();
            if (e.RowIndex >= 0)
            {
                contexMenu.Items.Add(
                    new ToolStripMenuItem("Добавить связанные документы из режима поиска", null, FindAddAssocDos_Click));
                contexMenu.Items.Add(
                    new ToolStripMenuItem("Добавить связанные документы из буфера обмена", null, AddAssocDos_Click) { Enabled = CheckClipboard() });
                contexMenu.Items.Add(new ToolStripSeparator());
                contexMenu.Items.Add(
                    new ToolStripMenuItem("Удалить выделенные документы из списка", null, RemoveAssocDos_Click) { Visible = this.bindingSourceAssocDoc.Count >= 0 });

                this.dataGridViewAssocDoc.Rows[e.RowIndex].Selected = true;
            }
            else
            {
                contexMenu.Items.Add(
                    new ToolStripMenuItem("Добавить связанные документы из режима поиска", null, FindAddAssocDos_Click));
                contexMenu.Items.Add(
                    new ToolStripMenuItem("Добавить связанные документы из буфера обмена", null, AddAssocDos_Click) { Enabled = CheckClipboard() });
            }

            e.ContextMenuStrip = contexMenu;
        }

        /// <summary>
        /// The handler is attached only while the search form is open modally and detached after it
        /// closes.
        /// </summary>
        private void FindAddAssocDos_Click(object sender, EventArgs e)
        {
            var form =
                new FileFindForm
                {
                    ReturnMode = true,
                };
            form.ItemsHasBeenReturned += Find_ItemsHasBeenReturned;
            form.ShowDialog();
            form.ItemsHasBeenReturned -= Find_ItemsHasBeenReturned;
        }

        /// <summary>
        /// Any exception from AppendDocs is caught and ignored here.
        /// </summary>
        private void Find_ItemsHasBeenReturned(object sender, FileFindItemEventArgs e)
        {
            if ((e.Result == DialogResult.OK) && (e.DocFlowIds.Count > 0))
            {
                try
                {
                    AppendDocs(e.DocFlowIds.ToArray());
                }
                catch { }
            }
        }

        /// <summary>
        /// True when the clipboard text, split on ';', parses entirely as long ids: '12;34;' passes
        /// and '12;ab' fails. Empty text splits into nothing and also passes.
        /// </summary>
        private bool CheckClipboard()
        {
            try
            {
                var x = Clipboard.GetText().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                        .Aggregate(new List<long>(),
                                            (o, a) =>
                                            {
                                                o.Add(long.Parse(a));
                                                return o;
                                            });
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Parses the clipboard ids, adds this document's id and removes duplicates in first-seen
        /// order: '12;34;12' gives 12, 34, FlowId. A parse error ends the handler silently.
        /// </summary>
        private void AddAssocDos_Click(object sender, EventArgs e)
        {
            try
            {
                var csv = Clipboard.GetText().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                            .Aggregate(new List<long>(),
                                                (o, a) =>
                                                {
                                                    o.Add(long.Parse(a));
                                                    return o;
                                                })
                                            .ToArray();

                csv = csv.Concat(new[] { Current.FlowId }).Distinct().ToArray();

                AppendDocs(csv);

            }
            catch (Exception) { return; }
        }

        /// <summary>
        /// CheckIncluding returns the ids that may still be linked; an empty result means all are
        /// already linked elsewhere and stops with a message. With an existing association loaded,
        /// the ids are added to it; otherwise a new association owned by this document is created
        /// with the ids plus this document itself.
        /// </summary>
        private void AppendDocs(long[] iDs)
        {
            var canAppend = new AssociationDocFlowRelFactory().CheckIncluding(iDs);

            if (canAppend != null && canAppend.Count() == 0)
            {
                MessageBox.Show("Выбранные документы уже привязаны к другим документам.", "Связанные документы", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var factory = new AssociationDocFlowFactory();

            if (this.bindingSourceAssocDoc.DataSource is List<DocFlowBriefDataExp>)
            {// Append
                // Re-reads the association to get its id and owner; the new relation rows carry
                // that AssociationId.
                var lst = factory.Fetch(Current.FlowId).FirstOrDefault();
                var a = new AssocationDocFlowRow
                {
                    DocFlowId = lst.DocFlowId,
                    Name = lst.Name
                };
                foreach (var d in canAppend)
                {
                    a.RelRows.Add(new AssociationDocFlowRelRow { AssociationId = lst.Id, DocFlowId = d });
                }

                factory.UpdateAssociation(a);
                GetAssocDocData();
            }
            else
            {// Новая
                var a = new AssocationDocFlowRow
                {
                    DocFlowId = Current.FlowId,
                    Name = Current.Title
                };
                foreach (var d in canAppend)
                {
                    a.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = d });
                }

                a.RelRows.Add(new AssociationDocFlowRelRow { DocFlowId = Current.FlowId });
                factory.SetAssociation(a);

                GetAssocDocData();
            }
        }

        /// <summary>
        /// Removes the selected documents from this document's association after a confirmation,
        /// then reloads the list.
        /// </summary>
        private void RemoveAssocDos_Click(object sender, EventArgs e)
        {
            var iDs = dataGridViewAssocDoc.SelectedRows.Cast<DataGridViewRow>()
                    .Select(s => (s.DataBoundItem as DocFlowBriefDataExp).DocFlowId)
                    .ToArray();

            if (iDs != null && MessageBox.Show("Удалить выделенные документы из списка?", "Связанные документы", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                new AssociationDocFlowRelFactory().RemoveAssociation(Current.FlowId, iDs);
                GetAssocDocData();
            }

        }

        /// <summary>
        /// Opens the associated document in its own card after checking the See permission on that
        /// document, not on this one. The cursor is reset in finally, also for the early returns.
        /// </summary>
        private void dataGridViewAssocDoc_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (dataGridViewAssocDoc.CurrentRow == null) { return; }

                var row = dataGridViewAssocDoc.CurrentRow.DataBoundItem as DocFlowBriefDataExp;

                if (row != null)
                {
                    if (!SecContext.Obj.IsGrantForDoc(QuasaNex.Domain.Items.Security.Perm.Enums.DocPermissions.See, row.DocFlowId))
                    {
                        MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\n" +
                        "Обратитесь к администратору программы Баланс-2: Архив ЭДО.",
                        "Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The stored flow type selects which card form ViewDocumentHelper opens.
                    ViewDocumentHelper.ShowDocForm(row.DocFlowId, (short)row.Flowtype);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void dateTimePickerLimitDate_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Delete switches the picker to a blank custom format, which DiadocFiles_FormClosing saves
        /// as no storage date.
        /// </summary>
        private void dateTimePickerLimitDate_KeyDown(object sender, KeyEventArgs e)
        {
            var form = sender as DateTimePicker;
            if (form == null) { return; }

            if (e.KeyCode == Keys.Delete)
            {
                form.Format = DateTimePickerFormat.Custom;
                form.CustomFormat = " ";
            }
        }

        /// <summary>
        /// Сортировка файлов в единый список для привязки
        /// </summary>
        /// <param name="income"></param>
        /// <returns></returns>
        private MediaList SortMediaList(MediaList income)
        {
            // 26.10.18
            // Плоский список
            MediaList sortedList = new MediaList();

            // выборка всех родителей и файлов привязанных к нему
            // имя файла с отрезанным каталогом в архиве

            var groupsByFileName = income.Select(s =>
                new
                {
                    Id = s.Id,
                    FileName = s.FileName.Split(new[] { '/', '\\' }).FirstOrDefault()
                })
                .GroupBy(g => g.FileName);
            
            // Files are grouped by the first path segment, the whole name when there is no '/' or
            // '\', and groups keep the order their key first appears. Per group the output is each
            // root file followed by every file in the whole list whose bytes SignMatch it, then
            // the group's remaining files, then its power-of-attorney files. For 'p/doc.xml'
            // (root), 'p/note.pdf', 'p/doc.sig' and 'p/ON_EMCHD_1.xml', where only doc.sig matches
            // the root, the order is doc.xml, doc.sig, note.pdf, ON_EMCHD_1.xml.
            foreach (var group in groupsByFileName)
            {
                var itemIds = group.Select(g => g.Id);
                foreach (var rootItem in income.Where(s => s.DocRoot && itemIds.Contains(s.Id)).ToList())
                {
                    // берем всех детей
                    var childs = income.Where(w => CryptoHelper.SignMatch(rootItem.Stream, w.Stream));
                    sortedList.Add(rootItem);
                    sortedList.AddRange(childs);
                }

                // если файловой структуры не было, то ищем ON_DOVBB т.е. МЧД
                var m4dList =
                    income
                    .Where(s => new[] { "ON_DOVBB", "ON_EMCHD" }
                                        .Any(a => s.FileName.Split(new[] { '/', '\\' }).LastOrDefault().Contains(a))
                                    && itemIds.Contains(s.Id));

                // Leftovers are the group's ids not yet placed anywhere in the output, including
                // under roots of earlier groups, and not power-of-attorney files, which are
                // appended separately below.
                var otherFiles =
                    itemIds.ToList()
                    .Except(sortedList.Select(s => s.Id)
                            .ToArray())
                    .Except(m4dList.Select(s => s.Id).ToArray())
                    .ToArray();

                sortedList.AddRange(income.Where(w => otherFiles.Any(a => a == w.Id)));

                sortedList.AddRange(m4dList);
            }

            return sortedList;
        }

        /// <summary>
        /// Enter opens the current file the same way as a double-click, matching the shortcut text
        /// on the menu item.
        /// </summary>
        private void dataGridViewFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ViewFile();
                e.Handled = true;
            }
        }


        /// <summary>
        /// Disposes the designer container, which owns the binding sources and toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods

        #region Nested Types
        /// <summary>
        /// Designer-generated layout and event wiring. The column order in dataGridViewFiles
        /// (image, name, hidden extension, file info, certificate end date, stamp date) fixes the
        /// indexes used in dataGridViewFiles_CellFormatting, and dateTimePickerLimitDate starts in
        /// the blank custom format that is saved as no storage date.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiadocDocForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewFiles = new System.Windows.Forms.DataGridView();
            this.ColumnImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCertEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnReachData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlTop = new QuasaNex.Core.AlteredControl.TopPanel();
            this.buttonDocDepartment = new System.Windows.Forms.Button();
            this.buttonDocNameEdit = new System.Windows.Forms.Button();
            this.buttonDocDateEdit = new System.Windows.Forms.Button();
            this.buttonDocNumEdit = new System.Windows.Forms.Button();
            this.groupBoxExt = new System.Windows.Forms.GroupBox();
            this.tabControlExt = new System.Windows.Forms.TabControl();
            this.tabPageExtend = new System.Windows.Forms.TabPage();
            this.textBoxLoadUser = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxLoadDate = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.dateTimePickerLimitDate = new QuasaNex.Core.AlteredControl.DateTimePickerClientEdo();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBoxUserChange = new System.Windows.Forms.ComboBox();
            this.buttonUserChange = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.buttonNomencRemove = new System.Windows.Forms.Button();
            this.buttonNomencAdd = new System.Windows.Forms.Button();
            this.textBoxNomencIdx = new System.Windows.Forms.TextBox();
            this.tabPageTag = new System.Windows.Forms.TabPage();
            this.dataGridViewTag = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceTag = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageAssocDoc = new System.Windows.Forms.TabPage();
            this.dataGridViewAssocDoc = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceAssocDoc = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridViewMetadata = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonExpand = new System.Windows.Forms.Button();
            this.checkBoxDocType = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanelM4D = new System.Windows.Forms.FlowLayoutPanel();
            this.labelM4DStatus = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxStorageReason = new System.Windows.Forms.TextBox();
            this.checkBoxArchive = new System.Windows.Forms.CheckBox();
            this.labelArchive = new System.Windows.Forms.Label();
            this.buttonComment = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.textBoxDepart = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxLastDate = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.textBoxSendDate = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxDirection = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.buttonUrl = new System.Windows.Forms.Button();
            this.textBoxFileCount = new System.Windows.Forms.TextBox();
            this.textBoxFunction = new System.Windows.Forms.TextBox();
            this.textBoxReciever = new System.Windows.Forms.TextBox();
            this.textBoxSender = new System.Windows.Forms.TextBox();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.textBoxNum = new System.Windows.Forms.TextBox();
            this.textBoxDoc = new System.Windows.Forms.TextBox();
            this.textBoxType = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelIsInnerText = new System.Windows.Forms.Label();
            this.groupBoxGrid = new System.Windows.Forms.GroupBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelFilleCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbTag = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mediaListBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFiles)).BeginInit();
            this.pnlTop.SuspendLayout();
            this.groupBoxExt.SuspendLayout();
            this.tabControlExt.SuspendLayout();
            this.tabPageExtend.SuspendLayout();
            this.tabPageTag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTag)).BeginInit();
            this.tabPageAssocDoc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssocDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceAssocDoc)).BeginInit();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetadata)).BeginInit();
            this.groupBoxGrid.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewFiles
            // 
            this.dataGridViewFiles.AllowUserToAddRows = false;
            this.dataGridViewFiles.AllowUserToDeleteRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewFiles.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewFiles.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFiles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnImage,
            this.Column1,
            this.Column2,
            this.Column3,
            this.ColumnCertEndDate,
            this.ColumnReachData});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewFiles.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewFiles.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewFiles.Name = "dataGridViewFiles";
            this.dataGridViewFiles.ReadOnly = true;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFiles.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewFiles.RowHeadersWidth = 10;
            this.dataGridViewFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFiles.Size = new System.Drawing.Size(1053, 215);
            this.dataGridViewFiles.TabIndex = 0;
            this.dataGridViewFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFiles_CellContentDoubleClick);
            this.dataGridViewFiles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewFiles_CellFormatting);
            this.dataGridViewFiles.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewFiles_CellMouseDown);
            this.dataGridViewFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewFiles_KeyDown);
            // 
            // ColumnImage
            // 
            this.ColumnImage.HeaderText = "";
            this.ColumnImage.MinimumWidth = 6;
            this.ColumnImage.Name = "ColumnImage";
            this.ColumnImage.ReadOnly = true;
            this.ColumnImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnImage.Width = 20;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "DisplayFileName";
            this.Column1.FillWeight = 650F;
            this.Column1.HeaderText = "Наименование файла";
            this.Column1.MinimumWidth = 6;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 550;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "ContentType";
            this.Column2.FillWeight = 150F;
            this.Column2.HeaderText = "Расширение файла";
            this.Column2.MinimumWidth = 6;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Visible = false;
            this.Column2.Width = 80;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.DataPropertyName = "FileType";
            this.Column3.HeaderText = "Информация о файле";
            this.Column3.MinimumWidth = 6;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // ColumnCertEndDate
            // 
            this.ColumnCertEndDate.DataPropertyName = "CertEndDate";
            this.ColumnCertEndDate.HeaderText = "Срок действительности эл.подписей";
            this.ColumnCertEndDate.MinimumWidth = 6;
            this.ColumnCertEndDate.Name = "ColumnCertEndDate";
            this.ColumnCertEndDate.ReadOnly = true;
            this.ColumnCertEndDate.Width = 105;
            // 
            // ColumnReachData
            // 
            this.ColumnReachData.DataPropertyName = "CadesAStampDate";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnReachData.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColumnReachData.HeaderText = "Дата штампа CAdES-A";
            this.ColumnReachData.MinimumWidth = 6;
            this.ColumnReachData.Name = "ColumnReachData";
            this.ColumnReachData.ReadOnly = true;
            this.ColumnReachData.Width = 105;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.FloralWhite;
            this.pnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTop.BackgroundImage")));
            this.pnlTop.Controls.Add(this.buttonDocDepartment);
            this.pnlTop.Controls.Add(this.buttonDocNameEdit);
            this.pnlTop.Controls.Add(this.buttonDocDateEdit);
            this.pnlTop.Controls.Add(this.buttonDocNumEdit);
            this.pnlTop.Controls.Add(this.groupBoxExt);
            this.pnlTop.Controls.Add(this.checkBoxDocType);
            this.pnlTop.Controls.Add(this.flowLayoutPanelM4D);
            this.pnlTop.Controls.Add(this.labelM4DStatus);
            this.pnlTop.Controls.Add(this.label15);
            this.pnlTop.Controls.Add(this.textBoxStorageReason);
            this.pnlTop.Controls.Add(this.checkBoxArchive);
            this.pnlTop.Controls.Add(this.labelArchive);
            this.pnlTop.Controls.Add(this.buttonComment);
            this.pnlTop.Controls.Add(this.label14);
            this.pnlTop.Controls.Add(this.textBoxComment);
            this.pnlTop.Controls.Add(this.textBoxDepart);
            this.pnlTop.Controls.Add(this.label13);
            this.pnlTop.Controls.Add(this.label9);
            this.pnlTop.Controls.Add(this.textBoxLastDate);
            this.pnlTop.Controls.Add(this.buttonClose);
            this.pnlTop.Controls.Add(this.buttonRefresh);
            this.pnlTop.Controls.Add(this.textBoxSendDate);
            this.pnlTop.Controls.Add(this.label12);
            this.pnlTop.Controls.Add(this.label11);
            this.pnlTop.Controls.Add(this.textBoxDirection);
            this.pnlTop.Controls.Add(this.label10);
            this.pnlTop.Controls.Add(this.textBoxStatus);
            this.pnlTop.Controls.Add(this.buttonUrl);
            this.pnlTop.Controls.Add(this.textBoxFileCount);
            this.pnlTop.Controls.Add(this.textBoxFunction);
            this.pnlTop.Controls.Add(this.textBoxReciever);
            this.pnlTop.Controls.Add(this.textBoxSender);
            this.pnlTop.Controls.Add(this.textBoxDate);
            this.pnlTop.Controls.Add(this.textBoxNum);
            this.pnlTop.Controls.Add(this.textBoxDoc);
            this.pnlTop.Controls.Add(this.textBoxType);
            this.pnlTop.Controls.Add(this.label8);
            this.pnlTop.Controls.Add(this.label7);
            this.pnlTop.Controls.Add(this.label6);
            this.pnlTop.Controls.Add(this.label5);
            this.pnlTop.Controls.Add(this.label4);
            this.pnlTop.Controls.Add(this.label3);
            this.pnlTop.Controls.Add(this.label2);
            this.pnlTop.Controls.Add(this.label1);
            this.pnlTop.Controls.Add(this.labelIsInnerText);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1059, 378);
            this.pnlTop.TabIndex = 17;
            // 
            // buttonDocDepartment
            // 
            this.buttonDocDepartment.BackColor = System.Drawing.Color.Transparent;
            this.buttonDocDepartment.Image = QuasaNex.Properties.Resources.Edit_16x16;
            this.buttonDocDepartment.Location = new System.Drawing.Point(768, 86);
            this.buttonDocDepartment.Name = "buttonDocDepartment";
            this.buttonDocDepartment.Size = new System.Drawing.Size(25, 23);
            this.buttonDocDepartment.TabIndex = 65;
            this.buttonDocDepartment.UseVisualStyleBackColor = false;
            this.buttonDocDepartment.Click += new System.EventHandler(this.buttonDocDepartment_Click);
            // 
            // buttonDocNameEdit
            // 
            this.buttonDocNameEdit.BackColor = System.Drawing.Color.Transparent;
            this.buttonDocNameEdit.Image = QuasaNex.Properties.Resources.Edit_16x16;
            this.buttonDocNameEdit.Location = new System.Drawing.Point(768, 34);
            this.buttonDocNameEdit.Name = "buttonDocNameEdit";
            this.buttonDocNameEdit.Size = new System.Drawing.Size(25, 23);
            this.buttonDocNameEdit.TabIndex = 3;
            this.buttonDocNameEdit.UseVisualStyleBackColor = false;
            this.buttonDocNameEdit.Click += new System.EventHandler(this.buttonDocNameEdit_Click);
            // 
            // buttonDocDateEdit
            // 
            this.buttonDocDateEdit.BackColor = System.Drawing.Color.Transparent;
            this.buttonDocDateEdit.Image = QuasaNex.Properties.Resources.Edit_16x16;
            this.buttonDocDateEdit.Location = new System.Drawing.Point(263, 86);
            this.buttonDocDateEdit.Name = "buttonDocDateEdit";
            this.buttonDocDateEdit.Size = new System.Drawing.Size(25, 23);
            this.buttonDocDateEdit.TabIndex = 7;
            this.buttonDocDateEdit.UseVisualStyleBackColor = false;
            this.buttonDocDateEdit.Click += new System.EventHandler(this.buttonDocDateEdit_Click);
            // 
            // buttonDocNumEdit
            // 
            this.buttonDocNumEdit.BackColor = System.Drawing.Color.Transparent;
            this.buttonDocNumEdit.Image = QuasaNex.Properties.Resources.Edit_16x16;
            this.buttonDocNumEdit.Location = new System.Drawing.Point(263, 61);
            this.buttonDocNumEdit.Name = "buttonDocNumEdit";
            this.buttonDocNumEdit.Size = new System.Drawing.Size(25, 23);
            this.buttonDocNumEdit.TabIndex = 5;
            this.buttonDocNumEdit.UseVisualStyleBackColor = false;
            this.buttonDocNumEdit.Click += new System.EventHandler(this.buttonDocNumEdit_Click);
            // 
            // groupBoxExt
            // 
            this.groupBoxExt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxExt.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxExt.Controls.Add(this.tabControlExt);
            this.groupBoxExt.Controls.Add(this.buttonExpand);
            this.groupBoxExt.Location = new System.Drawing.Point(3, 257);
            this.groupBoxExt.Name = "groupBoxExt";
            this.groupBoxExt.Size = new System.Drawing.Size(1053, 118);
            this.groupBoxExt.TabIndex = 64;
            this.groupBoxExt.TabStop = false;
            // 
            // tabControlExt
            // 
            this.tabControlExt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlExt.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlExt.Controls.Add(this.tabPageExtend);
            this.tabControlExt.Controls.Add(this.tabPageTag);
            this.tabControlExt.Controls.Add(this.tabPageAssocDoc);
            this.tabControlExt.Controls.Add(this.tabPage1);
            this.tabControlExt.Location = new System.Drawing.Point(6, 8);
            this.tabControlExt.Name = "tabControlExt";
            this.tabControlExt.SelectedIndex = 0;
            this.tabControlExt.Size = new System.Drawing.Size(1005, 113);
            this.tabControlExt.TabIndex = 20;
            // 
            // tabPageExtend
            // 
            this.tabPageExtend.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageExtend.BackgroundImage")));
            this.tabPageExtend.Controls.Add(this.textBoxLoadUser);
            this.tabPageExtend.Controls.Add(this.label20);
            this.tabPageExtend.Controls.Add(this.textBoxLoadDate);
            this.tabPageExtend.Controls.Add(this.label19);
            this.tabPageExtend.Controls.Add(this.label18);
            this.tabPageExtend.Controls.Add(this.dateTimePickerLimitDate);
            this.tabPageExtend.Controls.Add(this.label16);
            this.tabPageExtend.Controls.Add(this.comboBoxUserChange);
            this.tabPageExtend.Controls.Add(this.buttonUserChange);
            this.tabPageExtend.Controls.Add(this.label17);
            this.tabPageExtend.Controls.Add(this.buttonNomencRemove);
            this.tabPageExtend.Controls.Add(this.buttonNomencAdd);
            this.tabPageExtend.Controls.Add(this.textBoxNomencIdx);
            this.tabPageExtend.Location = new System.Drawing.Point(4, 25);
            this.tabPageExtend.Name = "tabPageExtend";
            this.tabPageExtend.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExtend.Size = new System.Drawing.Size(997, 84);
            this.tabPageExtend.TabIndex = 0;
            this.tabPageExtend.Text = "Дополнительно";
            this.tabPageExtend.UseVisualStyleBackColor = true;
            // 
            // textBoxLoadUser
            // 
            this.textBoxLoadUser.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxLoadUser.Location = new System.Drawing.Point(636, 56);
            this.textBoxLoadUser.Name = "textBoxLoadUser";
            this.textBoxLoadUser.ReadOnly = true;
            this.textBoxLoadUser.Size = new System.Drawing.Size(324, 20);
            this.textBoxLoadUser.TabIndex = 43;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Location = new System.Drawing.Point(477, 59);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(119, 13);
            this.label20.TabIndex = 44;
            this.label20.Text = "Документ загрузил(а)";
            // 
            // textBoxLoadDate
            // 
            this.textBoxLoadDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxLoadDate.Location = new System.Drawing.Point(636, 33);
            this.textBoxLoadDate.Name = "textBoxLoadDate";
            this.textBoxLoadDate.ReadOnly = true;
            this.textBoxLoadDate.Size = new System.Drawing.Size(113, 20);
            this.textBoxLoadDate.TabIndex = 41;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.Location = new System.Drawing.Point(477, 36);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(145, 13);
            this.label19.TabIndex = 42;
            this.label19.Text = "Дата получения документа";
            // 
            // label18
            // 
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Location = new System.Drawing.Point(6, 35);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(92, 31);
            this.label18.TabIndex = 29;
            this.label18.Text = "Дата истечения срока хранения";
            // 
            // dateTimePickerLimitDate
            // 
            this.dateTimePickerLimitDate.CustomFormat = " ";
            this.dateTimePickerLimitDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerLimitDate.Location = new System.Drawing.Point(104, 40);
            this.dateTimePickerLimitDate.Name = "dateTimePickerLimitDate";
            this.dateTimePickerLimitDate.Size = new System.Drawing.Size(149, 20);
            this.dateTimePickerLimitDate.TabIndex = 28;
            this.dateTimePickerLimitDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dateTimePickerLimitDate_KeyDown);
            this.dateTimePickerLimitDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dateTimePickerLimitDate_KeyUp);
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Location = new System.Drawing.Point(6, 6);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(92, 35);
            this.label16.TabIndex = 27;
            this.label16.Text = "Раздел номенклатуры";
            // 
            // comboBoxUserChange
            // 
            this.comboBoxUserChange.FormattingEnabled = true;
            this.comboBoxUserChange.Location = new System.Drawing.Point(594, 6);
            this.comboBoxUserChange.Name = "comboBoxUserChange";
            this.comboBoxUserChange.Size = new System.Drawing.Size(366, 21);
            this.comboBoxUserChange.TabIndex = 3;
            // 
            // buttonUserChange
            // 
            this.buttonUserChange.Image = QuasaNex.Properties.Resources.Chain_linked16x16;
            this.buttonUserChange.Location = new System.Drawing.Point(962, 4);
            this.buttonUserChange.Name = "buttonUserChange";
            this.buttonUserChange.Size = new System.Drawing.Size(27, 23);
            this.buttonUserChange.TabIndex = 4;
            this.buttonUserChange.UseVisualStyleBackColor = true;
            this.buttonUserChange.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Location = new System.Drawing.Point(477, 9);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(111, 13);
            this.label17.TabIndex = 26;
            this.label17.Text = "Ответственное лицо";
            // 
            // buttonNomencRemove
            // 
            this.buttonNomencRemove.Image = QuasaNex.Properties.Resources.Unchain_linked16x16;
            this.buttonNomencRemove.Location = new System.Drawing.Point(444, 4);
            this.buttonNomencRemove.Name = "buttonNomencRemove";
            this.buttonNomencRemove.Size = new System.Drawing.Size(27, 23);
            this.buttonNomencRemove.TabIndex = 2;
            this.buttonNomencRemove.UseVisualStyleBackColor = true;
            this.buttonNomencRemove.Click += new System.EventHandler(this.buttonNomencRemove_Click);
            // 
            // buttonNomencAdd
            // 
            this.buttonNomencAdd.Image = QuasaNex.Properties.Resources.Chain_linked16x16;
            this.buttonNomencAdd.Location = new System.Drawing.Point(418, 4);
            this.buttonNomencAdd.Name = "buttonNomencAdd";
            this.buttonNomencAdd.Size = new System.Drawing.Size(27, 23);
            this.buttonNomencAdd.TabIndex = 1;
            this.buttonNomencAdd.UseVisualStyleBackColor = true;
            this.buttonNomencAdd.Click += new System.EventHandler(this.buttonNomencAdd_Click);
            // 
            // textBoxNomencIdx
            // 
            this.textBoxNomencIdx.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxNomencIdx.Location = new System.Drawing.Point(104, 6);
            this.textBoxNomencIdx.Name = "textBoxNomencIdx";
            this.textBoxNomencIdx.ReadOnly = true;
            this.textBoxNomencIdx.Size = new System.Drawing.Size(312, 20);
            this.textBoxNomencIdx.TabIndex = 0;
            // 
            // tabPageTag
            // 
            this.tabPageTag.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageTag.BackgroundImage")));
            this.tabPageTag.Controls.Add(this.dataGridViewTag);
            this.tabPageTag.Location = new System.Drawing.Point(4, 25);
            this.tabPageTag.Name = "tabPageTag";
            this.tabPageTag.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTag.Size = new System.Drawing.Size(997, 84);
            this.tabPageTag.TabIndex = 1;
            this.tabPageTag.Text = "Теги документа";
            this.tabPageTag.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTag
            // 
            this.dataGridViewTag.AllowUserToAddRows = false;
            this.dataGridViewTag.AllowUserToDeleteRows = false;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewTag.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTag.AutoGenerateColumns = false;
            this.dataGridViewTag.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTag.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewTag.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTag.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewTag.DataSource = this.bindingSourceTag;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTag.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTag.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewTag.Name = "dataGridViewTag";
            this.dataGridViewTag.ReadOnly = true;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTag.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewTag.RowHeadersWidth = 10;
            this.dataGridViewTag.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTag.Size = new System.Drawing.Size(991, 78);
            this.dataGridViewTag.TabIndex = 1;
            this.dataGridViewTag.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewTag_CellFormatting);
            this.dataGridViewTag.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTag_CellMouseDown);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "TagName";
            this.dataGridViewTextBoxColumn1.FillWeight = 650F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Наименование";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 450;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "TagValue";
            this.dataGridViewTextBoxColumn2.FillWeight = 150F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Значение";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // tabPageAssocDoc
            // 
            this.tabPageAssocDoc.Controls.Add(this.dataGridViewAssocDoc);
            this.tabPageAssocDoc.Location = new System.Drawing.Point(4, 25);
            this.tabPageAssocDoc.Name = "tabPageAssocDoc";
            this.tabPageAssocDoc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAssocDoc.Size = new System.Drawing.Size(997, 84);
            this.tabPageAssocDoc.TabIndex = 2;
            this.tabPageAssocDoc.Text = "Связанные документы";
            this.tabPageAssocDoc.UseVisualStyleBackColor = true;
            // 
            // dataGridViewAssocDoc
            // 
            this.dataGridViewAssocDoc.AllowUserToAddRows = false;
            this.dataGridViewAssocDoc.AllowUserToDeleteRows = false;
            dataGridViewCellStyle16.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewAssocDoc.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewAssocDoc.AutoGenerateColumns = false;
            this.dataGridViewAssocDoc.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAssocDoc.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle17;
            this.dataGridViewAssocDoc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAssocDoc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
            this.dataGridViewAssocDoc.DataSource = this.bindingSourceAssocDoc;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewAssocDoc.DefaultCellStyle = dataGridViewCellStyle18;
            this.dataGridViewAssocDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewAssocDoc.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewAssocDoc.Name = "dataGridViewAssocDoc";
            this.dataGridViewAssocDoc.ReadOnly = true;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAssocDoc.RowHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.dataGridViewAssocDoc.RowHeadersWidth = 10;
            this.dataGridViewAssocDoc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAssocDoc.Size = new System.Drawing.Size(991, 78);
            this.dataGridViewAssocDoc.TabIndex = 2;
            this.dataGridViewAssocDoc.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.dataGridViewAssocDoc_CellContextMenuStripNeeded);
            this.dataGridViewAssocDoc.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewAssocDoc_CellMouseDoubleClick);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "DocName";
            this.dataGridViewTextBoxColumn3.FillWeight = 650F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Документ";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 450;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "CounterAgentName";
            this.dataGridViewTextBoxColumn4.FillWeight = 150F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Контрагент";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridViewMetadata);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(997, 84);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "Метаданные документа";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridViewMetadata
            // 
            this.dataGridViewMetadata.AllowUserToAddRows = false;
            this.dataGridViewMetadata.AllowUserToDeleteRows = false;
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridViewMetadata.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle20;
            this.dataGridViewMetadata.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle22.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle22.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle22.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMetadata.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle22;
            this.dataGridViewMetadata.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMetadata.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMetadata.DefaultCellStyle = dataGridViewCellStyle23;
            this.dataGridViewMetadata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMetadata.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewMetadata.Name = "dataGridViewMetadata";
            this.dataGridViewMetadata.ReadOnly = true;
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle24.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle24.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle24.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle24.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMetadata.RowHeadersDefaultCellStyle = dataGridViewCellStyle24;
            this.dataGridViewMetadata.RowHeadersWidth = 10;
            this.dataGridViewMetadata.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMetadata.Size = new System.Drawing.Size(991, 78);
            this.dataGridViewMetadata.TabIndex = 3;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "DisplayKey";
            this.dataGridViewTextBoxColumn5.FillWeight = 650F;
            this.dataGridViewTextBoxColumn5.HeaderText = "Ключ метаданных";
            this.dataGridViewTextBoxColumn5.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 450;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "Value";
            this.dataGridViewTextBoxColumn6.FillWeight = 150F;
            this.dataGridViewTextBoxColumn6.HeaderText = "Значение";
            this.dataGridViewTextBoxColumn6.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // buttonExpand
            // 
            this.buttonExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExpand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonExpand.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.buttonExpand.Location = new System.Drawing.Point(1017, 8);
            this.buttonExpand.Name = "buttonExpand";
            this.buttonExpand.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.buttonExpand.Size = new System.Drawing.Size(30, 23);
            this.buttonExpand.TabIndex = 0;
            this.buttonExpand.Text = "↨";
            this.buttonExpand.UseVisualStyleBackColor = true;
            this.buttonExpand.Click += new System.EventHandler(this.buttonExpand_Click);
            // 
            // checkBoxDocType
            // 
            this.checkBoxDocType.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxDocType.AutoSize = true;
            this.checkBoxDocType.Image = QuasaNex.Properties.Resources.Edit_16x16;
            this.checkBoxDocType.Location = new System.Drawing.Point(397, 8);
            this.checkBoxDocType.Name = "checkBoxDocType";
            this.checkBoxDocType.Size = new System.Drawing.Size(23, 23);
            this.checkBoxDocType.TabIndex = 1;
            this.checkBoxDocType.Text = "..";
            this.checkBoxDocType.UseVisualStyleBackColor = true;
            this.checkBoxDocType.CheckedChanged += new System.EventHandler(this.checkBoxDocType_CheckedChanged);
            this.checkBoxDocType.CheckStateChanged += new System.EventHandler(this.checkBoxDocType_CheckStateChanged);
            // 
            // flowLayoutPanelM4D
            // 
            this.flowLayoutPanelM4D.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanelM4D.Location = new System.Drawing.Point(1225, 10);
            this.flowLayoutPanelM4D.Name = "flowLayoutPanelM4D";
            this.flowLayoutPanelM4D.Size = new System.Drawing.Size(339, 243);
            this.flowLayoutPanelM4D.TabIndex = 61;
            this.flowLayoutPanelM4D.Visible = false;
            // 
            // labelM4DStatus
            // 
            this.labelM4DStatus.BackColor = System.Drawing.Color.Transparent;
            this.labelM4DStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelM4DStatus.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelM4DStatus.Location = new System.Drawing.Point(879, 218);
            this.labelM4DStatus.Margin = new System.Windows.Forms.Padding(3);
            this.labelM4DStatus.Name = "labelM4DStatus";
            this.labelM4DStatus.Size = new System.Drawing.Size(171, 33);
            this.labelM4DStatus.TabIndex = 60;
            this.labelM4DStatus.Text = "Отмечен к удалению";
            this.labelM4DStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelM4DStatus.Visible = false;
            this.labelM4DStatus.Click += new System.EventHandler(this.labelM4DStatus_Click);
            this.labelM4DStatus.MouseEnter += new System.EventHandler(this.labelM4DStatus_MouseEnter);
            this.labelM4DStatus.MouseLeave += new System.EventHandler(this.labelM4DStatus_MouseLeave);
            // 
            // label15
            // 
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Location = new System.Drawing.Point(336, 217);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 29);
            this.label15.TabIndex = 59;
            this.label15.Text = "Причина удаления";
            // 
            // textBoxStorageReason
            // 
            this.textBoxStorageReason.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxStorageReason.Location = new System.Drawing.Point(421, 221);
            this.textBoxStorageReason.Name = "textBoxStorageReason";
            this.textBoxStorageReason.ReadOnly = true;
            this.textBoxStorageReason.Size = new System.Drawing.Size(341, 20);
            this.textBoxStorageReason.TabIndex = 19;
            // 
            // checkBoxArchive
            // 
            this.checkBoxArchive.AutoSize = true;
            this.checkBoxArchive.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxArchive.Location = new System.Drawing.Point(167, 224);
            this.checkBoxArchive.Name = "checkBoxArchive";
            this.checkBoxArchive.Size = new System.Drawing.Size(149, 17);
            this.checkBoxArchive.TabIndex = 12;
            this.checkBoxArchive.Text = "Отмечен как удаленный";
            this.checkBoxArchive.UseVisualStyleBackColor = false;
            this.checkBoxArchive.Click += new System.EventHandler(this.checkBoxArchive_Click);
            // 
            // labelArchive
            // 
            this.labelArchive.AutoSize = true;
            this.labelArchive.BackColor = System.Drawing.Color.Transparent;
            this.labelArchive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelArchive.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelArchive.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelArchive.Location = new System.Drawing.Point(854, 192);
            this.labelArchive.Margin = new System.Windows.Forms.Padding(3);
            this.labelArchive.Name = "labelArchive";
            this.labelArchive.Size = new System.Drawing.Size(196, 22);
            this.labelArchive.TabIndex = 51;
            this.labelArchive.Text = "Отмечен как удаленный";
            this.labelArchive.Visible = false;
            // 
            // buttonComment
            // 
            this.buttonComment.BackColor = System.Drawing.Color.Transparent;
            this.buttonComment.Image = QuasaNex.Properties.Resources.TextBox_16x16;
            this.buttonComment.Location = new System.Drawing.Point(768, 192);
            this.buttonComment.Name = "buttonComment";
            this.buttonComment.Size = new System.Drawing.Size(25, 23);
            this.buttonComment.TabIndex = 15;
            this.buttonComment.UseVisualStyleBackColor = false;
            this.buttonComment.Click += new System.EventHandler(this.buttonComment_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Location = new System.Drawing.Point(336, 195);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 13);
            this.label14.TabIndex = 49;
            this.label14.Text = "Комментарий";
            // 
            // textBoxComment
            // 
            this.textBoxComment.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxComment.Location = new System.Drawing.Point(421, 192);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.ReadOnly = true;
            this.textBoxComment.Size = new System.Drawing.Size(341, 20);
            this.textBoxComment.TabIndex = 18;
            this.textBoxComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxComment_KeyDown);
            // 
            // textBoxDepart
            // 
            this.textBoxDepart.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDepart.Location = new System.Drawing.Point(421, 88);
            this.textBoxDepart.Name = "textBoxDepart";
            this.textBoxDepart.ReadOnly = true;
            this.textBoxDepart.Size = new System.Drawing.Size(341, 20);
            this.textBoxDepart.TabIndex = 14;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(336, 91);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 13);
            this.label13.TabIndex = 47;
            this.label13.Text = "Подразделение";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(12, 139);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(140, 26);
            this.label9.TabIndex = 45;
            this.label9.Text = "Дата завершения документооборота";
            // 
            // textBoxLastDate
            // 
            this.textBoxLastDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxLastDate.Location = new System.Drawing.Point(167, 141);
            this.textBoxLastDate.Name = "textBoxLastDate";
            this.textBoxLastDate.ReadOnly = true;
            this.textBoxLastDate.Size = new System.Drawing.Size(90, 20);
            this.textBoxLastDate.TabIndex = 9;
            // 
            // buttonClose
            // 
            this.buttonClose.Image = QuasaNex.Properties.Resources.Close_16x16;
            this.buttonClose.Location = new System.Drawing.Point(890, 107);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(160, 30);
            this.buttonClose.TabIndex = 22;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = QuasaNex.Properties.Resources.Refresh_16x16;
            this.buttonRefresh.Location = new System.Drawing.Point(890, 55);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(160, 30);
            this.buttonRefresh.TabIndex = 21;
            this.buttonRefresh.Text = "Обновить данные";
            this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // textBoxSendDate
            // 
            this.textBoxSendDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSendDate.Location = new System.Drawing.Point(167, 114);
            this.textBoxSendDate.Name = "textBoxSendDate";
            this.textBoxSendDate.ReadOnly = true;
            this.textBoxSendDate.Size = new System.Drawing.Size(90, 20);
            this.textBoxSendDate.TabIndex = 8;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(12, 117);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(140, 13);
            this.label12.TabIndex = 40;
            this.label12.Text = "Дата отправки документа";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(336, 169);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 38;
            this.label11.Text = "Маршрут";
            // 
            // textBoxDirection
            // 
            this.textBoxDirection.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDirection.Location = new System.Drawing.Point(421, 166);
            this.textBoxDirection.Name = "textBoxDirection";
            this.textBoxDirection.ReadOnly = true;
            this.textBoxDirection.Size = new System.Drawing.Size(218, 20);
            this.textBoxDirection.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(336, 143);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Статус";
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxStatus.Location = new System.Drawing.Point(421, 140);
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.Size = new System.Drawing.Size(341, 20);
            this.textBoxStatus.TabIndex = 16;
            // 
            // buttonUrl
            // 
            this.buttonUrl.Image = QuasaNex.Properties.Resources.DiadocLogo_16;
            this.buttonUrl.Location = new System.Drawing.Point(890, 13);
            this.buttonUrl.Name = "buttonUrl";
            this.buttonUrl.Size = new System.Drawing.Size(160, 30);
            this.buttonUrl.TabIndex = 20;
            this.buttonUrl.Text = "Перейти на сайт Диадок";
            this.buttonUrl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonUrl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonUrl.UseVisualStyleBackColor = true;
            this.buttonUrl.Click += new System.EventHandler(this.buttonUrl_Click);
            // 
            // textBoxFileCount
            // 
            this.textBoxFileCount.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFileCount.Location = new System.Drawing.Point(195, 195);
            this.textBoxFileCount.Name = "textBoxFileCount";
            this.textBoxFileCount.ReadOnly = true;
            this.textBoxFileCount.Size = new System.Drawing.Size(62, 20);
            this.textBoxFileCount.TabIndex = 11;
            this.textBoxFileCount.Visible = false;
            // 
            // textBoxFunction
            // 
            this.textBoxFunction.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFunction.Location = new System.Drawing.Point(167, 168);
            this.textBoxFunction.Name = "textBoxFunction";
            this.textBoxFunction.ReadOnly = true;
            this.textBoxFunction.Size = new System.Drawing.Size(90, 20);
            this.textBoxFunction.TabIndex = 10;
            // 
            // textBoxReciever
            // 
            this.textBoxReciever.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxReciever.Location = new System.Drawing.Point(421, 114);
            this.textBoxReciever.Name = "textBoxReciever";
            this.textBoxReciever.ReadOnly = true;
            this.textBoxReciever.Size = new System.Drawing.Size(341, 20);
            this.textBoxReciever.TabIndex = 15;
            // 
            // textBoxSender
            // 
            this.textBoxSender.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSender.Location = new System.Drawing.Point(421, 62);
            this.textBoxSender.Name = "textBoxSender";
            this.textBoxSender.ReadOnly = true;
            this.textBoxSender.Size = new System.Drawing.Size(341, 20);
            this.textBoxSender.TabIndex = 13;
            // 
            // textBoxDate
            // 
            this.textBoxDate.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDate.Location = new System.Drawing.Point(167, 88);
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.ReadOnly = true;
            this.textBoxDate.Size = new System.Drawing.Size(90, 20);
            this.textBoxDate.TabIndex = 6;
            // 
            // textBoxNum
            // 
            this.textBoxNum.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxNum.Location = new System.Drawing.Point(167, 62);
            this.textBoxNum.Name = "textBoxNum";
            this.textBoxNum.ReadOnly = true;
            this.textBoxNum.Size = new System.Drawing.Size(90, 20);
            this.textBoxNum.TabIndex = 4;
            // 
            // textBoxDoc
            // 
            this.textBoxDoc.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDoc.Location = new System.Drawing.Point(167, 36);
            this.textBoxDoc.Name = "textBoxDoc";
            this.textBoxDoc.ReadOnly = true;
            this.textBoxDoc.Size = new System.Drawing.Size(595, 20);
            this.textBoxDoc.TabIndex = 2;
            // 
            // textBoxType
            // 
            this.textBoxType.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxType.Location = new System.Drawing.Point(167, 10);
            this.textBoxType.Name = "textBoxType";
            this.textBoxType.ReadOnly = true;
            this.textBoxType.Size = new System.Drawing.Size(227, 20);
            this.textBoxType.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(12, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(177, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = "Количество загруженных файлов";
            this.label8.Visible = false;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(12, 167);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(146, 26);
            this.label7.TabIndex = 23;
            this.label7.Text = "Тип/функция документа УПД";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(336, 117);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "Контрагент";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(336, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "Организация";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(12, 91);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Дата документа";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Номер документа";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 20);
            this.label2.TabIndex = 18;
            this.label2.Text = "Наименование документа";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Тип документа";
            // 
            // labelIsInnerText
            // 
            this.labelIsInnerText.BackColor = System.Drawing.Color.Transparent;
            this.labelIsInnerText.Image = QuasaNex.Properties.Resources.Document_done_icon32x32;
            this.labelIsInnerText.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelIsInnerText.Location = new System.Drawing.Point(829, 153);
            this.labelIsInnerText.Name = "labelIsInnerText";
            this.labelIsInnerText.Size = new System.Drawing.Size(229, 35);
            this.labelIsInnerText.TabIndex = 43;
            this.labelIsInnerText.Text = "Доступность для текстового поиска";
            this.labelIsInnerText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxGrid
            // 
            this.groupBoxGrid.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxGrid.Controls.Add(this.dataGridViewFiles);
            this.groupBoxGrid.Controls.Add(this.statusStrip1);
            this.groupBoxGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxGrid.Location = new System.Drawing.Point(0, 378);
            this.groupBoxGrid.Name = "groupBoxGrid";
            this.groupBoxGrid.Size = new System.Drawing.Size(1059, 256);
            this.groupBoxGrid.TabIndex = 18;
            this.groupBoxGrid.TabStop = false;
            this.groupBoxGrid.Text = "Файлы документа";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelFilleCount});
            this.statusStrip1.Location = new System.Drawing.Point(3, 231);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1053, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelFilleCount
            // 
            this.toolStripStatusLabelFilleCount.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabelFilleCount.Name = "toolStripStatusLabelFilleCount";
            this.toolStripStatusLabelFilleCount.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTag});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1059, 27);
            this.toolStrip1.TabIndex = 19;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // tsbTag
            // 
            this.tsbTag.Image = QuasaNex.Properties.Resources.Tag_16x16;
            this.tsbTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTag.Name = "tsbTag";
            this.tsbTag.Size = new System.Drawing.Size(277, 24);
            this.tsbTag.Text = "Теги – дополнительные атрибуты документа";
            this.tsbTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbTag.ToolTipText = "Теги – дополнительные, определяемые пользователем, атрибуты документа";
            this.tsbTag.Visible = false;
            this.tsbTag.Click += new System.EventHandler(this.tsbTag_Click);
            // 
            // mediaListBindingSource
            // 
            this.mediaListBindingSource.DataSource = typeof(QuasaNex.Domain.Items.Media.MediaList);
            // 
            // DiadocDocForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1059, 634);
            this.Controls.Add(this.groupBoxGrid);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "DiadocDocForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Карточка документа из Диадок и файлах его документооборота";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiadocFiles_FormClosing);
            this.Load += new System.EventHandler(this.DiadocFiles_Load);
            this.Shown += new System.EventHandler(this.DiadocFiles_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFiles)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.groupBoxExt.ResumeLayout(false);
            this.tabControlExt.ResumeLayout(false);
            this.tabPageExtend.ResumeLayout(false);
            this.tabPageExtend.PerformLayout();
            this.tabPageTag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTag)).EndInit();
            this.tabPageAssocDoc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssocDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceAssocDoc)).EndInit();
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMetadata)).EndInit();
            this.groupBoxGrid.ResumeLayout(false);
            this.groupBoxGrid.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mediaListBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Nested Types
        #region Control Members
        /// <summary>
        /// Owner of the binding sources and toolTip1; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// File grid bound to mediaListBindingSource with designer columns only; its current row is
        /// the file most menu actions work on.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewFiles;
        /// <summary>
        /// Holds the flattened MediaList from SortMediaList; ViewFile, VerifSign and
        /// SendToCpArchiveHandler cast DataSource to MediaList, so it must keep that type.
        /// </summary>
        private System.Windows.Forms.BindingSource mediaListBindingSource;
        /// <summary>
        /// Top panel with the document fields; buttonExpand toggles its height and the type picker
        /// is added to it.
        /// </summary>
        private QuasaNex.Core.AlteredControl.TopPanel pnlTop;
        private System.Windows.Forms.TextBox textBoxFileCount;
        /// <summary>
        /// Its text is the function code that TextBoxFunction explains in the tooltip.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxFunction;
        private System.Windows.Forms.TextBox textBoxReciever;
        private System.Windows.Forms.TextBox textBoxSender;
        /// <summary>
        /// Holds the document date as text; buttonDocDateEdit_Click parses it to start the picker.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDate;
        private System.Windows.Forms.TextBox textBoxNum;
        private System.Windows.Forms.TextBox textBoxDoc;
        private System.Windows.Forms.TextBox textBoxType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonUrl;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// Turns red with white text for the refusal and cancellation statuses.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxDirection;
        private System.Windows.Forms.TextBox textBoxSendDate;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Enabled by LoadData according to DiadocEntityId and disabled by IsWaiting while a
        /// refresh runs; SetReadOnlyMode can also disable it.
        /// </summary>
        private System.Windows.Forms.Button buttonRefresh;
        /// <summary>
        /// Left enabled in read-only mode together with buttonUrl and buttonExpand.
        /// </summary>
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxGrid;
        /// <summary>
        /// Its image shows whether the document has extracted text.
        /// </summary>
        private System.Windows.Forms.Label labelIsInnerText;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxLastDate;
        private System.Windows.Forms.TextBox textBoxDepart;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button buttonComment;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Read-only box; its KeyDown opens the comment editor.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelArchive;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Filled from the archive-flag reason dialog and saved on close.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxStorageReason;
        /// <summary>
        /// Its Click handler asks for a reason; the state is saved on close and compared with
        /// ArchiveInState.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxArchive;
        /// <summary>
        /// Visible when Current.HasMRPoA; clicking opens M4DViewForm and hovering shows a hand
        /// cursor.
        /// </summary>
        private System.Windows.Forms.Label labelM4DStatus;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelM4D;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Shows the row count of the flattened file list.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelFilleCount;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Sits on toolStrip1, which the designer hides; the tag grid menu offers the same action.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsbTag;
        /// <summary>
        /// Checkbox with button appearance; its checked state shows or removes the type picker.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxDocType;
        /// <summary>
        /// Column 0, filled with the type icon in CellFormatting.
        /// </summary>
        private DataGridViewImageColumn ColumnImage;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        /// <summary>
        /// Column 3, tinted gold together with columns 4 and 5 for rows with ReachedId.
        /// </summary>
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn ColumnCertEndDate;
        /// <summary>
        /// Column 5, hidden by LoadData when no row has ReachedId.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnReachData;
        private GroupBox groupBoxExt;
        private Button buttonExpand;
        private ToolTip toolTip1;
        private Button buttonDocNumEdit;
        private Button buttonDocDateEdit;
        private TabPage tabPageExtend;
        private TabPage tabPageTag;
        /// <summary>
        /// Items are added in UserInfoList order; UserChange maps the selected index back to a
        /// user.
        /// </summary>
        private ComboBox comboBoxUserChange;
        private Button buttonUserChange;
        private Label label17;
        private Button buttonNomencRemove;
        private Button buttonNomencAdd;
        /// <summary>
        /// Shows the joined section list built by DetectNomenclature.
        /// </summary>
        private TextBox textBoxNomencIdx;
        private TabControl tabControlExt;
        /// <summary>
        /// Tag grid; column 1 is formatted by tag type in dataGridViewTag_CellFormatting.
        /// </summary>
        private DataGridView dataGridViewTag;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private BindingSource bindingSourceTag;
        private Button buttonDocNameEdit;
        private Label label16;
        private Button buttonDocDepartment;
        private TabPage tabPageAssocDoc;
        private DataGridView dataGridViewAssocDoc;
        /// <summary>
        /// Null when no association exists, otherwise the brief list from GetAssocDocData;
        /// AppendDocs branches on which of the two it holds.
        /// </summary>
        private BindingSource bindingSourceAssocDoc;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private TabPage tabPage1;
        /// <summary>
        /// Metadata grid; LoadData turns column generation off so only the key and value columns
        /// show.
        /// </summary>
        private DataGridView dataGridViewMetadata;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private Label label18;
        /// <summary>
        /// Storage end date; its blank Custom format is saved as no date.
        /// </summary>
        private DateTimePickerClientEdo dateTimePickerLimitDate;
        private TextBox textBoxLoadDate;
        private Label label19;
        /// <summary>
        /// Name of the user who loaded the document, looked up in UserInfoList by DetectUsers.
        /// </summary>
        private TextBox textBoxLoadUser;
        private Label label20;

        #endregion Control Members
    }
}
