/*
 * Shows one KIAS document flow record in a form. The constructor loads the record and its media
 * list through data factories and binds them, and then the text boxes, pickers and combo boxes are
 * filled from the record. The organization, counterparty, document type and department lookups
 * select nothing when their id is missing or unknown. SortMediaList reorders the media list in
 * place so each main file is followed by its matching signature files, then other files are paired
 * with the signatures left over, and unpaired files come last. InitComponent depends on Init
 * having loaded both the record and the media list first.
 */
using QuasaNex.Core;
using QuasaNex.Core.Crypto.Sign;
using RalleRo.Data.Factories.FactMedia;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Domain.Items.Security.User;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Domain.Items.DocumentType;
using QuasaNex.Domain.Items.KIAS;
using QuasaNex.Domain.Items.Nomenclature;
using RalleRo.Data.Factories.Tag;
using RalleRo.Data.Factories.Department;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using QuasaNex.Properties;
using RalleRo.Data.Factories.DocumentTypes;
using NLog;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Domain.Items.Department;
using QuasaNex.UserActivity.Logger;
using System.Windows.Forms;
using Newtonsoft.Json;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Domain.Items.Tag;

namespace QuasaNex.DossierForms
{
    public partial class KiasDocForm : Form
    {
        internal readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Id of the KIAS flow passed to the constructor; it keys both the record lookup and the
        /// media lookup in Init.
        /// </summary>
        private long KiasFlowId { get; set; }
        /// <summary>
        /// Record loaded in Init; every control filled in InitComponent reads from it, and it is
        /// also the data source of dossierRowBindingSource.
        /// </summary>
        private KiasDocument KiasRow;
        /// <summary>
        /// Files attached to the flow; the same object is bound to mediaListBindingSource and is
        /// refilled in place by SortMediaList.
        /// </summary>
        private MediaList mediaList;
        public bool IsActiveEdit { get; }
        public string NewFile { get; }
        public List<SubjectRow> Masters { get; private set; }
        public List<SubjectRow> CounterAgents { get; private set; }
        private List<GeneralDocType> GeneralDocTypes { get; set; }

        /// <summary>
        /// Ids of the subjects actually found for the organization and counterparty; null when the
        /// lookup returned nothing.
        /// </summary>
        private int? _orgId;
        private int? _counterId;

        private IContainer components;
        private BindingSource mediaListBindingSource;
        private BindingSource dossierRowBindingSource;
        private TopPanel panelDossier;
        private GroupBox groupBoxGrid;
        private DataGridView dataGridViewFiles;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItemAll;
        private ToolStripMenuItem toolStripMenuItemSelected;
        private ToolStripButton toolStripButtonRemove;
        private Label label7;
        private Label label5;
        private Button buttonSave;
        private TextBox tbName;
        private Label label4;
        private Label label3;
        private Label label1;
        private Button btnClose;
        private TextBox tbCounter;
        private TextBox tbSender;
        private Button btnSelectCounter;
        private Button btnSelectOrg;
        private Label labelIsInnerText;
        private Label label9;
        private ComboBox comboBoxDocType;
        private TextBox tbDocNum;
        private DateTimePickerClientEdo dateTimePickerDocDate;
        private Label label11;
        private ComboBox comboBoxDepart;
        private CheckBox checkBoxArchive;
        private DataGridViewImageColumn ColumnImage;
        private DataGridViewTextBoxColumn fileNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn FileType;
        private DataGridViewTextBoxColumn contentTypeDataGridViewTextBoxColumn;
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
        private GroupBox groupBox1;
        private TextBox tbGuid;
        private Label label2;
        private TextBox tbKiasType;
        private Label label6;
        private Label label8;
        private TextBox tbKiasDept;
        private TextBox tbKiasSubject;
        private Label label10;
        private TextBox tbKiasSignDate;
        private Label label12;
        private TextBox textBoxLoadUser;
        private Label label20;
        private TextBox textBoxLoadDate;
        private Label label19;
        private ToolStripSeparator tsSeparator1;
        private ToolStripButton tsButtonUnionCancel;

        public bool SavedDoc { get; private set; }

        public NomenclatureRow NomenclatureRow { get; private set; }

        private int TopPanelHeigt { get; set; }

        private List<UserInfo> UserInfoList { get; set; }

        /// <summary>
        /// InitializeComponent has to run before Init, because Init and InitComponent write to the
        /// form's controls.
        /// </summary>
        public KiasDocForm(long kiasflowId, bool isActiveEdit=false)
        {
            InitializeComponent();
            KiasFlowId = kiasflowId;
            IsActiveEdit = isActiveEdit;
            Init();
        }

        private void InitComponent()
        {
            // DocDate and DocSignDate are read through .Value, so both are expected to be present
            // on the loaded record.
            tbDocNum.Text = KiasRow.ActNo;
            dateTimePickerDocDate.Value = KiasRow.DocDate.Value;
            tbName.Text = KiasRow.DocNo;
            tbGuid.Text = KiasRow.DocId.ToString();
            tbKiasType.Text = KiasRow.DocType;
            tbKiasDept.Text = KiasRow.Dept;
            tbKiasSubject.Text = KiasRow.SubjectName;
            // Signing date uses the short date pattern "d", and the load date below uses the
            // general short date and time pattern "g", both in the current culture.
            tbKiasSignDate.Text= KiasRow.DocSignDate.Value.ToString("d");
            checkBoxArchive.Checked = KiasRow.IsArchive;
            textBoxLoadDate.Text = KiasRow.LoadDate.ToString("g");
            
            var subjectFactory = new SubjectFactory();
            // A missing OrganizationId is looked up as id 0. If no subject comes back, _orgId
            // stays null and the sender box is cleared.
            var cMaster = subjectFactory.GetSubjectList(new[] { KiasRow.OrganizationId ?? 0 }, true).FirstOrDefault();
            _orgId = cMaster?.Id;
            tbSender.Text = cMaster != null ? subjectFactory.SubjectInfo(cMaster.Id) : null;
            var cCounter = subjectFactory.GetSubjectList(new[] {KiasRow.CounteragentId ?? 0}, true).FirstOrDefault();
            _counterId = cCounter?.Id;
            tbCounter.Text = cCounter != null ? subjectFactory.SubjectInfo(cCounter.Id) : null;
            // The label shows the added-circle icon when at least one file has non-empty
            // InnerText, and the cross icon otherwise.
            labelIsInnerText.Image =mediaList.Any(a => !string.IsNullOrEmpty(a.InnerText))
                ? Properties.Resources.Added_circle_blue32x32
                : Properties.Resources.Circle_cross_blue32x32;
            tsbTags.Text = "Теги – дополнительные" + Environment.NewLine + "атрибуты документа";

            // Types are sorted by Name before binding, so the index found below points into the
            // sorted list.
            GeneralDocTypes = new GeneralDocumentTypeFactory().FetchGeneralDocTypeList().OrderBy(o => o.Name).ToList();
            comboBoxDocType.DataSource = GeneralDocTypes;
            // When the stored id matches no type, FirstOrDefault yields null and IndexOf(null)
            // returns -1, so nothing is selected. For example, DocTypeGenId 7 with no type 7 in
            // the list leaves the combo empty, just as a null id does.
            comboBoxDocType.SelectedIndex = KiasRow.DocTypeGenId == null
               ? -1
               : GeneralDocTypes.IndexOf(GeneralDocTypes.FirstOrDefault(f => f.Id == KiasRow.DocTypeGenId));
            comboBoxDocType.DisplayMember = "Name";
            // Dates before 1 Jan 1753 are raised to that date, so the picker never receives an
            // earlier value.
            dateTimePickerDocDate.Value = KiasRow.DocDate.Value < new DateTime(1753,1,1)
                ? new DateTime(1753, 1, 1)
                : KiasRow.DocDate.Value;
            
            // A missing OrganizationId is looked up as id 0 and a missing DepartmentId selects
            // nothing, like the null-tolerant subject lookup above.
            comboBoxDepart.DataSource = new GeneralDepartmentFactory().FetchGeneralDepartmentsList(new[] { KiasRow.OrganizationId ?? 0 });
            comboBoxDepart.DisplayMember = "Name";
            comboBoxDepart.ValueMember = "Id";
            // The bound list is cast back to List<GeneralDepart> to find the item whose Id equals
            // DepartmentId. A failed cast or a missing match leaves SelectedItem null.
            comboBoxDepart.SelectedItem = (comboBoxDepart.DataSource as List<GeneralDepart>)?.FirstOrDefault(f => f.Id == KiasRow.DepartmentId);

            // Records the panel's height once all fields have been filled.
            TopPanelHeigt = panelDossier.Height;
            
            // The union-cancel button and its separator are shown only when some file is marked
            // IsNotOriginal.
            tsButtonUnionCancel.Visible=tsSeparator1.Visible = mediaList.Any(a => a.IsNotOriginal);
            DetectNomenclature();
            DetectUsers();
            GetTagData();
            GetAssocDocData();
            UserActionLogger.Obj.Write(UserActionType.ViewDocument, $"Открытие карточки документа КИАС ({KiasRow.DocNo})");
            Refresh();
        }

        private void Init()
        {
            // A FlowId of 0 on the returned record is treated as not found. The method then
            // returns before anything is bound, mediaList stays null, and no control is filled.
            KiasRow = new RalleRo.Data.Factories.KIAS.FactoryKiasDocuments().GetKiasFlow(KiasFlowId);
            if (KiasRow.FlowId==0)
                return;
            mediaList = new MediaFactory().FetchMediaListDossier(KiasFlowId);
            // The status bar count is taken once here, before any reordering.
            toolStripStatusLabel1.Text = $"Количество файлов: {mediaList.Count()}";
            mediaListBindingSource.DataSource = mediaList;
            dossierRowBindingSource.DataSource = KiasRow;
            InitComponent();
        }

        /// <summary>
        /// Reorders mediaList into groups. For example, with root A, signatures A.sig and B.sig,
        /// and other files B.xml and C.pdf, the result is A, A.sig, B.xml, B.sig, C.pdf.
        /// </summary>
        private void SortMediaList()
        {
            // Signature files are picked by their extension (ContentType without its leading dot),
            // excluding any marked DocRoot, and ordered by the rank SortedSignData gives their
            // FileType.
            var sign = mediaList.Where(w =>
                    Constants.DigSignatureExtention.Contains(w.ContentType.TrimStart('.')) && !w.DocRoot)
                .OrderBy(o => SortedSignData(o.FileType))
                .ToList() ;
            var main = mediaList.Where(w => w.DocRoot).ToList();
            // Files whose names start with either prefix are treated as main files too, unless
            // they are already among the signatures or the main files.
            main.AddRange(mediaList.Where(w=>(w.FileName.StartsWith("ON_NSCHFDOPPOK")||w.FileName.StartsWith("ON_NKORSCHFDOPPOK"))
                                             && !sign.Any(a=>a.Id==w.Id) && !main.Any(a=>a.Id==w.Id)));
            // The rest holds every file that is neither a main file nor a signature.
            var sourse = mediaList.Where(w => !main.Any(a => a.Id == w.Id) && !sign.Any(a => a.Id == w.Id)).ToList();
            var sourseNotPdf = sourse.Where(w => w.ContentType.ToLower() != ".pdf").ToList();
            // PDFs are appended after the other files, so this list holds the whole rest with
            // non-PDF files first.
            sourseNotPdf.AddRange(sourse.Where(w => w.ContentType.ToLower() == ".pdf"));
            var result = new List<MediaRow>();
            var usedsig = new List<MediaRow>();
            var usedother = new List<MediaRow>();
            foreach (var medRow in main)
            {
                // Each main file is added first, then every still-unused signature whose stream
                // matches it. A signature claimed here is not offered to later main files.
                result.Add(medRow);
                foreach (var sigRow in sign.Where(w => !usedsig.Any(a => a.Id == w.Id)))
                {
                    if (SignFilesHelper.SignMatch(medRow.Stream, sigRow.Stream))
                    {
                        result.Add(sigRow);
                        usedsig.Add(sigRow);
                    }
                }
            }
            // Second pass: signatures left over from the first pass are paired with non-PDF files
            // from the rest, and each match adds the file and then its signature. The inner loop
            // skips files already paired and stops after a match, so each signature and each
            // file is added only once.
            foreach (var sigRow in sign.Where(w => !usedsig.Any(a => a.Id == w.Id)))
            {
                foreach (var medRow in sourseNotPdf.Where(w => !usedother.Any(a => a.Id == w.Id)))
                {
                    if (SignFilesHelper.SignMatch(medRow.Stream, sigRow.Stream))
                    {
                        result.AddRange(new List<MediaRow>{medRow,sigRow});
                        usedother.Add(medRow);
                        usedsig.Add(sigRow);
                        break;
                    }
                }
            }
            // Rest files that never matched a signature follow, non-PDF before PDF, and then any
            // signature that matched nothing.
            result.AddRange(sourseNotPdf.Where(w=>!usedother.Any(a=>a.Id==w.Id)));
            result.AddRange(sign.Where(w => !usedsig.Any(a => a.Id == w.Id)));
            // The same list object is cleared and refilled rather than replaced, so
            // mediaListBindingSource keeps pointing at it.
            mediaList.Clear();
            foreach (var item in result)
            {
                mediaList.Add(item);
            }
        }
    }
}
