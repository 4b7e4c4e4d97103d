/*
 * Shows and edits the card of one scanned or on-disk document (a ScanFlowRow) together with its
 * attached media files. Loading by id goes through Init, which fetches the row and its media,
 * reorders the media so signature files sit next to what they sign, and sets read-only mode from
 * the user's edit permission. Creating from a file path goes through InitNewDocument, which builds
 * the row from file metadata, fills the controls and saves at once. Both paths must set DossierRow
 * and mediaList before InitComponent runs, because it reads both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NLog;
using RalleRo.Data.Factories.Department;
using RalleRo.Data.Factories.DocumentTypes;
using RalleRo.Data.Factories.FactDossier;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Extraction;
using QuasaNex.Domain.Items.Department;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;
using QuasaNex.Domain.Items.Security.Perm.Enums;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Properties;
using QuasaNex.UserActivity.Logger;

namespace QuasaNex.DossierForms
{
    using QuasaNex.Core.Classes;
    using QuasaNex.Core.Crypto.Sign;
    using QuasaNex.Domain.Items.DocFlow;
    using QuasaNex.Domain.Items.DocumentType;

    public partial class DossierDocForm : Form
    {
        #region Fields

        /// <summary>
        /// The document record shown on the card; it is the data source of dossierRowBindingSource.
        /// </summary>
        private ScanFlowRow DossierRow;
        /// <summary>
        /// Media files of the document; reordered in place by the sort methods so the bound grid
        /// shows the new order.
        /// </summary>
        private MediaList mediaList;
        /// <summary>
        /// Resolved organisation id, left null when the subject lookup in InitComponent finds
        /// nothing.
        /// </summary>
        private int? _orgId;
        private int? _counterId;
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Backing field for ReadOnly; write through the property so the controls follow.
        /// </summary>
        private bool readOnly;

        private IContainer components;
        private BindingSource mediaListBindingSource;
        private BindingSource dossierRowBindingSource;
        private TopPanel panelDossier;
        private GroupBox groupBoxGrid;
        private DataGridView dataGridViewFiles;
        private Button buttonScheme;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStrip toolStripFiles;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItemAll;
        private ToolStripMenuItem toolStripMenuItemSelected;
        private ToolStripButton toolStripButtonRemove;
        private Label label7;
        private TextBox textBoxPlacement;
        private Label label6;
        private Label label5;
        private Button buttonSave;
        private DateTimePickerClientEdo dateTimePickerSign;
        private DateTimePicker dateTimePickerStart;
        private TextBox textBoxNote;
        private TextBox textBoxName;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
        private Button btnClose;
        private Panel panelAppend;
        private TextBox tbCounter;
        private TextBox tbSender;
        private Button btnSelectCounter;
        private Button btnSelectOrg;
        private Label labelIsInnerText;
        private Label label8;
        private ComboBox comboBoxType;
        private Label label9;
        private ComboBox comboBoxDocType;
        private TextBox textBoxDocNum;
        private DateTimePickerClientEdo dateTimePickerDocDate;
        private CheckBox checkBoxAutoName;
        private ComboBox comboBoxDirection;
        private Label labelArchive;
        private CheckBox checkBoxVerified;
        private Label label10;
        private Label label11;
        private ComboBox comboBoxDepart;
        private Label label12;
        private TextBox textBox1;
        private CheckBox checkBoxArchive;
        private DataGridViewImageColumn ColumnImage;
        private DataGridViewTextBoxColumn fileNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn FileType;
        private DataGridViewTextBoxColumn contentTypeDataGridViewTextBoxColumn;
        private TextBox textBoxDocFunction;
        private Label labelDocFunction;
        private ToolStrip toolStripButtons;
        private ToolStripDropDownButton toolStripButtonMetaData;
        private ToolStripMenuItem ToolStripMenuItemCreateMetadata;
        private ToolStripMenuItem ToolStripMenuItemViewMetadata;
        private ToolStripDropDownButton tsddbNomenclature;
        private ToolStripMenuItem ToolStripMenuItemAddNomenc;
        private ToolStripButton tsbTags;
        private StatusStrip statusStrip1;
        private GroupBox groupBoxExt;
        private TabControl tabControlExt;
        private TabPage tabPageExtend;
        private ComboBox comboBoxUserChange;
        private Button buttonUserChange;
        private Label label17;
        private Button buttonNomencRemove;
        private Button buttonNomencAdd;
        private TextBox textBoxNomencIdx;
        private Label label16;
        private TabPage tabPageTag;
        private DataGridView dataGridViewTag;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Button buttonExpand;
        private BindingSource bindingSourceTag;
        private ToolTip toolTip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Label label18;
        private DateTimePickerClientEdo dateTimePickerLimitDate;
        private TabPage tabPageAssocDoc;
        private DataGridView dataGridViewAssocDoc;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private BindingSource bindingSourceAssocDoc;
        private TextBox textBoxLoadUser;
        private Label label20;
        private TextBox textBoxLoadDate;
        private Label label19;

        #endregion

        #region Properties

        private long? ScanFlowId { get; set; }

        public bool IsActiveEdit { get; }

        public string NewFile { get; }

        public List<SubjectRow> Masters { get; private set; }

        public List<SubjectRow> CounterAgents { get; private set; }

        public bool SavedDoc { get; private set; }

        private List<GeneralDocType> GeneralDocTypes { get; set; }

        public NomenclatureRow NomenclatureRow { get; private set; }

        private int TopPanelHeigt { get; set; }

        private List<UserInfo> UserInfoList { get; set; }

        /// <summary>
        /// Every assignment reapplies SetReadOnlyMode, even when the value is unchanged.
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

        #region constructor

        /// <summary>
        /// ScanFlowId must be assigned before Init, which branches on it; a null id opens a blank
        /// card dated today.
        /// </summary>
        public DossierDocForm(long? scanflowId, bool isActiveEdit = false)
        {
            InitializeComponent();
            ScanFlowId = scanflowId;
            IsActiveEdit = isActiveEdit;
            Init();
        }

        /// <summary>
        /// NewFile is assigned first because InitNewDocument builds the record from that path.
        /// </summary>
        public DossierDocForm(string file, int? orgId, int? counterId, ScanDocumentType scanType, int docType, ScanDocumentDirection scanDirection)
        {
            InitializeComponent();
            NewFile = file;
            InitNewDocument(orgId, counterId, scanType, docType, scanDirection);
        }

        #endregion

        /// <summary>
        /// Fills the controls from DossierRow and mediaList and loads lookup data; both must
        /// already be set.
        /// </summary>
        private void InitComponent()
        {
            // Clearing first keeps the type list from doubling if this runs again.
            comboBoxType.Items.Clear();
            foreach (var scanType in ScanDocumentTypeFactory.ScanDocTypes)
            {
                comboBoxType.Items.Add(scanType.Value);
            }

            var sf = new SubjectFactory();

            // A missing organisation id is looked up as 0; when no subject comes back, both the id
            // and the sender text end up null.
            var org = sf.GetSubjectList(new[] { DossierRow.OrganizationId ?? 0 }).FirstOrDefault();
            _orgId = org?.Id;
            tbSender.Text = org == null ? null : sf.SubjectInfo(org.Id);

            var counter = sf.GetSubjectList(new[] { DossierRow.CounteragentId ?? 0 }).FirstOrDefault();
            _counterId = counter?.Id;
            tbCounter.Text = counter == null ? null : sf.SubjectInfo(counter.Id);

            // Blue "added" icon when at least one media file has extracted inner text, cross icon
            // otherwise.
            labelIsInnerText.Image = mediaList.Any(a => !string.IsNullOrEmpty(a.InnerText)) ?
                Resources.Added_circle_blue32x32 :
                Resources.Circle_cross_blue32x32;

            // ComboBox.SelectedIndex throws ArgumentOutOfRangeException for an index past the item
            // count, so a stored ScanType with no matching entry falls back to the first type.
            try
            {
                comboBoxType.SelectedIndex = DossierRow.ScanType;
            }
            catch
            {
                comboBoxType.SelectedIndex = 0;
            }

            // The scan type can only be chosen for an unsaved record (Id 0).
            comboBoxType.Enabled = DossierRow.Id == 0;
            tsbTags.Text = @"Теги – дополнительные" + Environment.NewLine + @"атрибуты документа";

            GeneralDocTypes = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().OrderBy(o => o.Name).ToList();
            comboBoxDocType.DataSource = GeneralDocTypes;
            // When no type has the stored id, FirstOrDefault yields null, IndexOf(null) gives -1
            // and the selection is cleared; a null DocTypeId clears it as well.
            comboBoxDocType.SelectedIndex = DossierRow.DocTypeId != null ? GeneralDocTypes.IndexOf(GeneralDocTypes.FirstOrDefault(f => f.Id == DossierRow.DocTypeId)) : -1;
            comboBoxDocType.DisplayMember = "Name";
            // Dates before 1 Jan 1753 are raised to that day, so a DocDate of 0001-01-01 shows as
            // 1753-01-01; DocDate.Value requires a non-null date.
            dateTimePickerDocDate.Value = DossierRow.DocDate.Value < new DateTime(1753, 1, 1) ? new DateTime(1753, 1, 1) : DossierRow.DocDate.Value;

            // Only in active-edit mode does the local AutoFillScanData setting decide the
            // checkbox; otherwise it keeps its current state.
            if (IsActiveEdit)
                checkBoxAutoName.Checked = LocalSettings.Instance.AutoFillScanData;
            comboBoxDirection.SelectedIndex = (int)DossierRow.Direction;

            if (checkBoxAutoName.Checked)
                AutoFillDocumentName();

            // Departments load only for a known organisation; without one the department list
            // keeps whatever data source it already had.
            if (DossierRow.OrganizationId.HasValue)
                comboBoxDepart.DataSource = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { DossierRow.OrganizationId.Value });
            comboBoxDepart.DisplayMember = "Name";
            comboBoxDepart.ValueMember = "Id";

            TopPanelHeigt = panelDossier.Height;

            // The function field is shown only when a root file's XML carries a non-empty Function
            // attribute; a null parse result counts as none.
            var hasfn = mediaList.Any(a => a.DocRoot && !string.IsNullOrEmpty(XmlExtract.GetXmlAttribute(a.Stream)?.Function));
            labelDocFunction.Visible = hasfn;
            textBoxDocFunction.Visible = hasfn;

            textBoxLoadDate.Text = DossierRow.LoadDate.ToString("g");
            DetectNomenclature();
            DetectUsers();
            GetTagData();
            GetAssocDocData();

            // Records that the card was opened, tagged with the document name.
            UserActionLogger.Obj.Write(UserActionType.ViewDocument,
                $"Открытие карточки документа c диска / скан-копии ({DossierRow.Name})");
            Refresh();
        }

        /// <summary>
        /// Builds an unsaved record from a file: e.g. C:\in\a.xml last written at 10:00 gives Name
        /// "a.xml" and that time as DocDate, with no sign date.
        /// </summary>
        private void InitNewDocument(int? orgId, int? couneterId, ScanDocumentType scanType, int docType, ScanDocumentDirection scanDirection)
        {
            var fi = new FileInfo(NewFile);

            DossierRow = new ScanFlowRow
            {
                DocDate = fi.LastWriteTime,
                SignDate = null,
                Name = fi.Name,
                ScanType = (byte)scanType,
                OrganizationId = orgId,
                CounteragentId = couneterId,
                DocTypeId = docType,
                Direction = scanDirection
            };
            // A new document starts with no media; only the row binding is attached here, not
            // mediaListBindingSource.
            mediaList = new MediaList();

            dossierRowBindingSource.DataSource = DossierRow;

            InitComponent();
            // The new record is saved straight after the controls are filled.
            SaveDocument();
        }

        private void Init()
        {
            if (ScanFlowId != null)
            {
                DossierRow = new ScanFlowFactory().GetScanFlow(ScanFlowId.Value);

                // Id 0 is taken as "not found" and initialisation stops here, so media, bindings
                // and controls are not set up.
                if (DossierRow.Id == 0) return;

                mediaList = new MediaFactory().FetchMediaListDossier(ScanFlowId.Value);

                toolStripStatusLabel1.Text = $@"Количество файлов: {mediaList.Count()}";

                // The first root file decides the ordering: if it parses as a tax or pension fund
                // document, the FNS-specific sort is used, otherwise the generic one.
                MediaRow mdRoot = mediaList.FirstOrDefault(f => f.DocRoot);
                if (mdRoot != null)
                {
                    // Сигнатуры и доп. файлы

                    if (XmlFnsPfrExtract.ParseFnsDoc(mdRoot.Stream) != null)
                    {
                        SortFnsMediaList();
                    }
                    else
                    {
                        SortMediaList();
                    }
                }
                // Going through the property applies the control states; the card is read-only
                // unless the user holds Edit permission on this document.
                ReadOnly = !SecContext.Obj.IsGrantForDoc(DocPermissions.Edit, ScanFlowId.Value);
            }
            else
            {
                DossierRow = new ScanFlowRow
                {
                    DocDate = DateTime.Today
                };
                mediaList = new MediaList();
            }
            // Bindings are attached only after the media have been reordered, so the grid opens in
            // sorted order.
            mediaListBindingSource.DataSource = mediaList;
            dossierRowBindingSource.DataSource = DossierRow;
            InitComponent();
            panelAppend.Enabled = true;
        }

        /// <summary>
        /// Disables or re-enables every button except expand and close, and every grid, text box,
        /// checkbox, combo box and date picker, plus the file toolbar. The window title gains or
        /// loses the view-mode suffix.
        /// </summary>
        private void SetReadOnlyMode(bool readOnly)
        {
            bool readModeEnable = !readOnly;
            var prefix = "(режим просмотра)";
            Text.Replace(prefix, string.Empty);
            Text = !readOnly ? Text.Replace(prefix, string.Empty) : Text += prefix;
            var exp = new[] { buttonExpand, btnClose };
            // Each control collection is copied with ToArray before the loop sets Enabled on its
            // items.
            foreach (var button in this.GetAllControls<Button>().ToArray().Except(exp).ToArray())
            {
                button.Enabled = readModeEnable;
            }

            foreach (var table in this.GetAllControls<DataGridView>().ToArray())
            {
                table.Enabled = readModeEnable;
            }

            foreach (var text in this.GetAllControls<TextBox>().ToArray())
            {
                text.Enabled = readModeEnable;
            }

            toolStripFiles.Enabled = readModeEnable;

            foreach (var check in this.GetAllControls<CheckBox>().ToArray())
            {
                check.Enabled = readModeEnable;
            }

            foreach (var combo in this.GetAllControls<ComboBox>().ToArray())
            {
                combo.Enabled = readModeEnable;
            }

            foreach (var data in this.GetAllControls<DateTimePicker>().ToArray())
            {
                data.Enabled = readModeEnable;
            }
        }

        /// <summary>
        /// Orders media as: each root or invoice file followed by the signatures that match it,
        /// then other files paired with their matching signatures, then the remaining files, then
        /// unmatched signatures. For a root R with signature S1, a PDF P signed by S2, a text file
        /// T and a signature S3 matching nothing, the result is R, S1, P, S2, T, S3.
        /// </summary>
        private void SortMediaList()
        {
            // Signatures are non-root files whose extension, without the dot, is in the signature
            // extension list, ordered by SortedSignData on their file type.
            var sign = mediaList
                .Where(w => Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.')) && !w.DocRoot)
                .OrderBy(o => SortedSignData(o.FileType))
                .ToList();

            var main = mediaList
                .Where(w => w.DocRoot)
                .ToList();
            // Files whose names start with these invoice prefixes join the main group unless they
            // are already signatures or main entries.
            main.AddRange(mediaList
                .Where(w => w.FileName.StartsWith("ON_NSCHFDOPPOK") ||
                            w.FileName.StartsWith("ON_NKORSCHFDOPPOK"))
                .Where(w => !sign.Any(a => a.Id == w.Id) && !main.Any(a => a.Id == w.Id)));

            var others = mediaList.Where(w => !main.Any(a => a.Id == w.Id) && !sign.Any(a => a.Id == w.Id)).ToList();

            // Leftover files keep their relative order, but non-PDF files come before PDF files.
            var others2 = others
                .Where(w => w.ContentType.ToLower() != ".pdf")
                .ToList();
            others2.AddRange(others.Where(w => w.ContentType.ToLower() == ".pdf"));

            List<MediaRow> sorted = new List<MediaRow>();

            List<MediaRow> usedsig = new List<MediaRow>();
            List<MediaRow> usedother = new List<MediaRow>();

            foreach (MediaRow m in main)
            {
                sorted.Add(m);
                // The filter is evaluated lazily, so a signature already placed under an earlier
                // main file is skipped here.
                foreach (MediaRow s in sign.Where(w => !usedsig.Any(a => a.Id == w.Id)))
                {
                    if (SignFilesHelper.SignMatch(m.Stream, s.Stream))
                    {
                        sorted.Add(s);
                        usedsig.Add(s);
                    }
                }
            }

            // Signatures not matched to a main file are tried against the leftover files, and each
            // match adds that file immediately followed by the signature.
            foreach (MediaRow s in sign.Where(w => !usedsig.Any(a => a.Id == w.Id)))
            {
                foreach (MediaRow o in others2)
                {
                    if (SignFilesHelper.SignMatch(o.Stream, s.Stream))
                    {
                        sorted.AddRange(new[] { o, s });
                        usedother.Add(o);
                        usedsig.Add(s);
                    }
                }
            }

            // Leftover files that no signature matched, then signatures that matched nothing, go
            // last.
            sorted.AddRange(others2.Where(w => !usedother.Any(a => a.Id == w.Id)));
            sorted.AddRange(sign.Where(w => !usedsig.Any(a => a.Id == w.Id)));

            // The same MediaList instance is emptied and refilled rather than replaced, so
            // anything holding a reference to it sees the new order.
            mediaList.Clear();
            foreach (var s in sorted)
            {
                mediaList.Add(s);
            }
        }
    }
}
