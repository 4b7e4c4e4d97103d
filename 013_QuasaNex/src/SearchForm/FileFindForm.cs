/*
 * Sets up the search window that finds documents across the Diadoc, Sbis, scan and Kias flows and
 * lists the results in a grid. The constructor builds the designer controls and then runs Init,
 * which fills the checked lists and combo boxes from the data factories, starts a one-second timer
 * and binds an empty result list to the grid. Several lists are stored in the same order as the
 * items shown in their list boxes, so an item index in a list box also indexes its backing list.
 * The string dictionaries pair controls with partner controls or backing fields by name, so they
 * stay correct only while those member names are unchanged. Setting DiadocOrgId or ScanOrgId also
 * refreshes the matching department combo box.
 */
namespace QuasaNex.SearchForm
{
    using NLog;
    using RalleRo.Data.Factories.DocumentTypes;
    using RalleRo.Data.Factories.FactDossier;
    using RalleRo.Data.Factories.FactFindFile;
    using RalleRo.Data.Factories.FactFlows;
    using RalleRo.Data.Factories.Sbis;
    using RalleRo.Data.Factories.Tag;
    using QuasaNex.Core;
    using QuasaNex.Core.AlteredControl;
    using QuasaNex.Core.Classes;
    using QuasaNex.Domain.Items;
    using QuasaNex.Domain.Items.DocFlow;
    using QuasaNex.Domain.Items.DocumentType;
    using QuasaNex.Domain.Items.FindFile;
    using QuasaNex.Domain.Items.Sbis;
    using QuasaNex.Domain.Items.Tag;
    using QuasaNex.Forms.KiasForm.Card;
    using QuasaNex.Forms.SearchForm;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// Форма поиска файлов
    /// </summary>
    public partial class FileFindForm : Form
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set once in Init from the server check; it decides whether checkBoxLikeOrFullText is
        /// enabled and which availability text is added to labelFullText.
        /// </summary>
        private bool IsEnabledFullTextSearch { get; set; }
        /// <summary>
        /// Starts as an empty array rather than null, so code that reads it before anything is
        /// assigned still gets a valid array.
        /// </summary>
        private string[] FunctionSet { get; set; } = new string[] { };
        private Search Searching { get; set; }
        /// <summary>
        /// Key and value pairs from DiadocDocTypesFactory; checkedListBoxDiadocTypes shows the
        /// values in this dictionary's enumeration order, with the key added where a value occurs
        /// more than once.
        /// </summary>
        private Dictionary<string, string> DiadocDocTypes { get; set; }
        /// <summary>
        /// Kept in the same order as checkedListBoxSbisTypes, so the index of a checked item
        /// selects its row here.
        /// </summary>
        public List<SbisDocTypeRow> SbisDocTypes { get; private set; }
        /// <summary>
        /// Sorted by Name before it is stored and before the list box is filled, so indexes in
        /// checkedListBoxScanTypes match indexes in this list.
        /// </summary>
        public List<GeneralDocType> ScanDocTypes { get; private set; }
        /// <summary>
        /// Created in Init with a 1000 ms interval and started at once; it is a Windows Forms
        /// timer, so _timer_Tick runs on the UI thread.
        /// </summary>
        private Timer _timer { get; set; }
        /// <summary>
        /// Still null when Init starts; Init replaces it with an empty list before binding the
        /// grid.
        /// </summary>
        private List<FindFileRow> FoundDocuments { get; set; }
        private List<GeneralDepart> GeneralDepartList { get; set; }
        /// <summary>
        /// Selected organisation and counterparty ids for each flow. subjectPair names these fields
        /// as strings, so renaming one of them also means updating that dictionary.
        /// </summary>
        private int _diadocOrgId;
        private int _counterId;
        private int _sbisOrgId;
        private int _sbisCounterId;
        private int _scanOrgId;
        private int _scanCounterId;

        /// <summary>
        /// The setter stores the id first and then calls comboBoxDepartHandle with it. Assigning
        /// _scanOrgId directly skips that department refresh.
        /// </summary>
        public int ScanOrgId
        {
            get { return _scanOrgId; }
            set 
            {
                _scanOrgId = value;
                comboBoxDepartHandle(_scanOrgId); 
            }
        }

        /// <summary>
        /// The setter stores the id and then refreshes the Diadoc department combo box through
        /// comboBoxDepartDiadocHandle. Writing _diadocOrgId directly does not trigger the refresh.
        /// </summary>
        public int DiadocOrgId
        {
            get { return _diadocOrgId; }
            set
            {
                _diadocOrgId = value;
                comboBoxDepartDiadocHandle(_diadocOrgId);
            }
        }

        
        public List<DiadocDepart> DiadocDepartList { get; private set; }
        /// <summary>
        /// Holds an unmaterialised LINQ query. Each enumeration calls FetchGeneralDocTypeList again
        /// and refilters by KiasOuterData.KiasTypes, unlike the other lists, which are copied with
        /// ToList.
        /// </summary>
        public IEnumerable<GeneralDocType> KiasDocTypes { get; private set; }
        /// <summary>
        /// Sorted by TagName to match the item order of checkedListBoxTag.
        /// </summary>
        public List<TagDocumentRefEdit> DocTags { get; private set; }
        private int curRowIndex;
        private BriefCaseProps _propsBriefCase;

        /// <summary>
        /// Defaults to false, so the return button stays hidden unless a caller turns this mode on.
        /// </summary>
        private bool returnMode; //false

        /// <summary>
        /// The setter shows or hides buttonReturnValue. Because it touches a control, it works only
        /// after InitializeComponent, and the constructor guarantees that order.
        /// </summary>
        public bool ReturnMode
        {
            get { return returnMode; }
            set 
            { 
                returnMode = value;
                
                buttonReturnValue.Visible = returnMode;
            }
        }

        public event EventHandler<FileFindItemEventArgs> ItemsHasBeenReturned;

        #region Элементы формы

        /// <summary>
        /// Every control in this region is created by InitializeComponent and is null before the
        /// constructor has called it.
        /// </summary>
        private IContainer components;
        private BindingSource bindingSourceGrid;
        private BindingSource foundFileListBindingSource;
        private Panel panelGeneral;
        private TabControl tabControlFlowsOption;
        private TabPage tabPageScan;
        private DateTimePickerClientEdo dateTimePickerScanEnd;
        private DateTimePickerClientEdo dateTimePickerScanStart;
        private TextBox textBoxNote;
        private TextBox textBoxName;
        private Label label3;
        private Label label2;
        private Label label1;
        private TabPage tabPageDiadoc;
        private GroupBox groupBoxFile;
        private Label label6;
        private Label label5;
        private TextBox textBoxFile;
        private TextBox textBoxText;
        private Panel panel2;
        private Button buttonFind;
        private Label labelFullText;
        private CheckedListBox checkedListBoxDiadocTypes;
        private Label label7;
        private DateTimePickerClientEdo dateTimePickerLoad;
        private Label label9;
        private Label label8;
        private DataGridView dataGridViewDocs;
        private GroupBox groupBox1;
        private RadioButton radioButtonAll;
        private RadioButton radioButtonDiadoc;
        private RadioButton radioButtonDossier;
        private TextBox textBoxDiadocName;
        private Label label10;
        private Button buttonClearGrid;
        private CheckBox checkBoxAllSearch;
        private TabPage tabPageForAll;
        private RadioButton radioButtonFns;
        private DataGridView dataGridViewMedia;
        private BindingSource bindingSourceMediaGrid;
        private Label label15;
        private Label label14;
        private TextBox textBoxDiadocNum;
        private DateTimePickerClientEdo dateTimePickerDiadocDate;
        private Panel panel1;
        private Panel panelFlowTypes;
        private GroupBox groupBox2;
        private SplitContainer splitContainer1;
        private Panel panelGrid;
        private SplitContainer splitContainer2;
        private Button btnOptsVisible;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Button btnClearCheck;
        private Button btnCheckAll;
        private Button btnFilesVisible;
        private DateTimePickerClientEdo dateTimePickerDiadocEndDate;
        private Label label16;
        private Button btnSelectCounter;
        private Button btnSelectOrg;
        private TextBox tbCounter;
        private TextBox tbSender;
        private Label label17;
        private CheckBox checkBoxScanSelect;
        private CheckBox checkBoxDiadocSelect;
        private CheckBox checkBoxNonText;
        private Label label18;
        private DateTimePickerClientEdo dateTimePickerFlowEnd;
        private Label label19;
        private DateTimePickerClientEdo dateTimePickerFlowStart;
        private Label label20;
        private ToolStripSplitButton toolStripSplitButtonExportExcel;
        private CheckBox checkBoxLikeOrFullText;
        private Label label21;
        private ComboBox comboBoxType;
        private CheckBox checkBoxSbisSelect;
        private TabPage tabPageSbis;
        private Label label22;
        private Label label23;
        private DateTimePickerClientEdo dateTimePickerSbisFlowStart;
        private Label label24;
        private Label label25;
        private TextBox tbCounterSbis;
        private TextBox tbSenderSbis;
        private Button btnSelectCounterSbis;
        private Button btnSelectOrgSbis;
        private DateTimePickerClientEdo dateTimePickerSbisEndDate;
        private Label label26;
        private Button btnClearCheckSbis;
        private Button btnCheckAllSbis;
        private DateTimePickerClientEdo dateTimePickerSbisDate;
        private Label label27;
        private Label label28;
        private TextBox textBoxSbisNum;
        private TextBox textBoxSbisName;
        private Label label29;
        private Label label30;
        private Label label31;
        private CheckedListBox checkedListBoxSbisTypes;
        private ImageList imageList1;
        private TextBox tbCounterScan;
        private TextBox tbSenderScan;
        private Button btnSelectCounterScan;
        private Button btnSelectOrgScan;
        private Label label34;
        private Label label35;
        private Label label4;
        private Label label33;
        private Label label32;
        private TextBox textBoxScanNum;
        private Button btnClearCheckScan;
        private Button buttonCheckAllScan;
        private CheckedListBox checkedListBoxScanTypes;
        private DateTimePickerClientEdo dateTimePickerSbisFlowEnd;
        private CheckedListBox checkedListBoxScanDirection;
        private CheckedListBox checkedListBoxDiadocDirection;
        private CheckedListBox checkedListBoxSbisDirection;
        private Label label36;
        private TextBox textBoxCommentDiadoc;
        private Label label37;
        private ComboBox comboBoxDepartGeneral;
        private Label label38;
        private ComboBox comboBoxDepartDiadoc;
        private Label label39;
        private ComboBox comboBoxDiadocStatus;
        private Panel panel3;
        private Button buttonColumn;
        private ToolTip toolTipColumn;
        private Label label40;
        private ComboBox comboBoxSbisStatus;
        private Label label41;
        private TextBox textBoxCommentSbis;
        private CheckBox checkBoxFlowEnded;
        private Button buttonDropParam;
        private NumericUpDown numericUpDownCertDateTo;
        private Label label11;
        private BindingSource searchBindingSource;
        private BindingSource mediaListBindingSource;
        private BindingSource mediaListBindingSource1;
        private DataGridViewTextBoxColumn ColumnDateTo;
        private DataGridViewTextBoxColumn columDateTo;
        private DataGridViewTextBoxColumn ColumnCertDateTo;
        private Button btnFunction;
        private Button buttonColumnWidthDefault;
        private TextBox textBoxFunction;
        private PictureBox pictureBox1;
        private ToolTip toolTipQuestion;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private GroupBox groupBoxTag;
        private CheckedListBox checkedListBoxTag;
        private TextBox textBoxTagValue;
        private Label label43;
        private TabPage tabPageSigns;
        private Label label44;
        private GroupBox groupBox3;
        private DateTimePickerClientEdo dateTimePickerRichCertBegin;
        private CheckBox checkBoxCertDateTo;
        private Label label45;
        private DateTimePickerClientEdo dateTimePickerCertEnd;
        private DateTimePickerClientEdo dateTimePickerRichCertEnd;
        private Label label12;
        private CheckBox checkBoxRichCertDateTo;
        private TextBox textBoxCertSerial;
        private CheckBox checkBoxStrongCertDate;
        private Label label13;
        private Label label42;
        private DateTimePickerClientEdo dateTimePickerCertBegin;
        private GroupBox groupBoxAnnihil;
        private Button buttonUseParam;
        private Label labelDiadocDow;
        private Label labelScanDow;
        private Label labelSbisDow;
        private Button buttonReturnValue;
        private ToolStripSplitButton tsSplitButtonPrevAttribute;
        private ToolStripMenuItem tsMenuItemLoadJson;
        private ToolStripMenuItem tsMenuItemSaveJson;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private GroupBox groupBox4;
        private CheckBox checkBox4;
        private Label label46;
        private Label label47;
        private DateTimePickerClientEdo dateTimePickerAnnulEnd;
        private DateTimePickerClientEdo dateTimePickerAnnulBegin;
        private Button buttonColumnSortNull;
        private TabPage tabPageKias;
        private Label label50;
        private DateTimePickerClientEdo dateTimePickerKiasEnd;
        private Label label51;
        private DateTimePickerClientEdo dateTimePickerKiasStart;
        private Label label52;
        private PictureBox pictureBox6;
        private Label label48;
        private TextBox textBoxKiasNum;
        private CheckedListBox checkedListBoxKiasTypes;
        private Label label49;
        private TextBox textBoxKiasName;
        private Label labelKiasDow;
        private Button btnClearCheckKias;
        private Button buttonCheckAllKias;
        private Label label53;
        private DateTimePickerClientEdo dateTimePickerKiasSignEnd;
        private Label label54;
        private DateTimePickerClientEdo dateTimePickerKiasSignStart;
        private Label label55;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn ColumnCounter;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn ColumnDocNum;
        private DataGridViewTextBoxColumn DocDate;
        private DataGridViewTextBoxColumn ColumnSend;
        private DataGridViewTextBoxColumn ColumnLastModi;
        private DataGridViewTextBoxColumn DocStatus;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn CommentColumn;
        private DataGridViewCheckBoxColumn IsExistInnerText;
        private DataGridViewCheckBoxColumn ColumnIsArchive;
        private DataGridViewTextBoxColumn Column6;
        private Button buttonColumnReorder;

        #endregion


        #region Дикт парных календарей дат начала и окончания

        /// <summary>
        /// Maps each start-date picker's control name to the name of its end-date picker. The five
        /// pairs cover the Diadoc document date, Diadoc flow, Sbis document date, Sbis flow and
        /// scan ranges. The Kias and certificate pickers have no entry here.
        /// </summary>
        private Dictionary<string, string> dtpNamePaires = new Dictionary<string, string>()
        {
            {"dateTimePickerDiadocDate", "dateTimePickerDiadocEndDate"},
            {"dateTimePickerFlowStart", "dateTimePickerFlowEnd"},

            {"dateTimePickerSbisDate", "dateTimePickerSbisEndDate"},
            {"dateTimePickerSbisFlowStart", "dateTimePickerSbisFlowEnd"},

            {"dateTimePickerScanStart", "dateTimePickerScanEnd"},
        };

        #endregion

        #region Дикт парных субьектов СЭД

        /// <summary>
        /// Maps each organisation or counterparty text box name to the name of the id field that
        /// holds its selection. The six entries are one sender and one counterparty for each of
        /// Diadoc, Sbis and scan.
        /// </summary>
        private Dictionary<string, string> subjectPair = new Dictionary<string, string>()
        {
            {"tbSender", "_diadocOrgId" },
            {"tbCounter", "_counterId"},

            {"tbSenderSbis", "_sbisOrgId" },
            {"tbCounterSbis", "_sbisCounterId"},

            {"tbSenderScan", "_scanOrgId" },
            {"tbCounterScan", "_scanCounterId"},
        };

        #endregion

        #region Дикт парных комбо-боксов отделов и пар найменований субьектов Диадоц и Сканов-Инбоксов

        /// <summary>
        /// Only the Diadoc and scan sender boxes are listed. They map to the properties whose
        /// setters refresh a department combo box. The Sbis sender and all counterparty boxes have
        /// no such property.
        /// </summary>
        private Dictionary<string, string> subjectPropertyPair = new Dictionary<string, string>()
        {
            {"tbSender", "DiadocOrgId"},
            {"tbSenderScan", "ScanOrgId"},
        };

        #endregion

        #region Работа с шириной колонок списка

        /// <summary>
        /// Keyed by column name and empty when the form is constructed.
        /// </summary>
        private Dictionary<string, int> originalColumnWidths = new Dictionary<string, int>();

        #endregion

        /// <summary>
        /// InitializeComponent must run before Init, because Init reads and fills the designer
        /// controls.
        /// </summary>
        public FileFindForm()
        {
            InitializeComponent();
            Init();
            
        }
        
     
        
        /// <summary>
        /// Loads every lookup list the search options need, using synchronous factory calls on the
        /// UI thread. The one exception is the status cache, which loads on a pool thread. The form
        /// is therefore ready for use only after all these calls return.
        /// </summary>
        private void Init()
        {
            // Turned off so the grid shows only its designer-defined columns. Properties of
            // FindFileRow that have no column stay hidden.
            dataGridViewDocs.AutoGenerateColumns = false;

            // The status cache fill runs on a pool thread while the other lists load; it is
            // waited for before FetchFlowStatus further down reads the cache.
            var task = Task.Run(() => new DocStatusFactory().FillStatus());

            // Panel1 of splitContainer2 keeps its size when the form is resized, and Panel2 takes
            // the change.
            splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;

            toolStripStatusLabel1.Text = string.Empty;

            IsEnabledFullTextSearch = FindFileFactory.EnabledFullTextOnServer();
            // Appends to the designer's label text rather than replacing it. The label reads
            // correctly because Init runs once, from the constructor.
            labelFullText.Text += IsEnabledFullTextSearch ? "Доступен" : "Не доступен";

            checkBoxLikeOrFullText.Enabled = IsEnabledFullTextSearch;
        
            DiadocDocTypes = new DiadocDocTypesFactory().FetchDocTypes();
            checkedListBoxDiadocTypes.Items.Clear();

            foreach (var dt in DiadocDocTypes)
            {
                var val = dt.Value;
                // A display name that occurs more than once gets its key appended. For example,
                // values X and X under keys 1 and 2 become "X (1)" and "X (2)", while a unique
                // value stays as it is. The Count call scans the whole dictionary for each entry.
                if (DiadocDocTypes.Count(c => c.Value == val) > 1)
                    val = $"{val} ({dt.Key})";

                checkedListBoxDiadocTypes.Items.Add(val);
            }

            // Names are added in the order returned by GetList, without sorting. Duplicate names
            // are not told apart, unlike the Diadoc list.
            SbisDocTypes = SbisDocTypeFactory.GetList();
            checkedListBoxSbisTypes.Items.Clear();

            foreach (var dt in SbisDocTypes)
            {
                checkedListBoxSbisTypes.Items.Add(dt.TypeName);
            }

            ScanDocTypes = (from o in new GeneralDocumentTypeFactory().FetchGeneralDocTypeList()
                            orderby o.Name
                            select o)
                            .ToList();
            checkedListBoxScanTypes.Items.Clear();
            foreach (var dt in ScanDocTypes)
            {
                checkedListBoxScanTypes.Items.Add(dt.Name);
            }

            bool debug = ApplicationProperty.IsDebug;

            checkedListBoxKiasTypes.Items.Clear();
            // Keeps only the general document types whose Name is in KiasOuterData.KiasTypes,
            // ordered by Name. The following foreach is the first enumeration, so the fetch
            // actually happens there.
            KiasDocTypes = from o in new GeneralDocumentTypeFactory().FetchGeneralDocTypeList()
                           where KiasOuterData.KiasTypes.Contains(o.Name)
                           orderby o.Name
                           select o;
            
            foreach (var dt in KiasDocTypes)
            {
                checkedListBoxKiasTypes.Items.Add(dt.Name);
            }

            // ToList fixes the sorted order once, so DocTags and checkedListBoxTag stay
            // index-aligned.
            DocTags = (from o in new TagFactory().GetAllTagRef("")
                       orderby o.TagName
                       select o)
                       .ToList();
            checkedListBoxTag.Items.Clear();
            DocTags.ForEach(fe => checkedListBoxTag.Items.Add(fe.TagName));

            comboBoxType.Items.Clear();
            // Only the values of ScanDocumentTypeFactory.ScanDocTypes go into comboBoxType. The
            // keys are not stored, so mapping a selection back depends on the dictionary's
            // enumeration order.
            foreach (var dt in ScanDocumentTypeFactory.ScanDocTypes)
            {
                comboBoxType.Items.Add(dt.Value);
            }

            // Blocks the UI thread until FillStatus has finished, because FetchFlowStatus reads
            // what it filled. If FillStatus threw, Wait rethrows the exception as an
            // AggregateException, which then escapes the constructor.
            task.Wait();
            (from o in DocStatusFactory.FetchFlowStatus(FlowType.DiadocFlow)
             orderby o.Status
             select o)
             .ToList()
             .ForEach(fe =>
             {
                 comboBoxDiadocStatus.Items.Add(fe.Status);
             });

            (from o in DocStatusFactory.FetchFlowStatus(FlowType.Sbis)
             orderby o.Status
             select o)
             .ToList()
             .ForEach(fe => comboBoxSbisStatus.Items.Add(fe.Status));


            UpdateProviderMarkers();

            // Interval is in milliseconds, so the tick handler runs about once a second for as
            // long as the timer runs.
            _timer = new Timer()
            {
                Interval = 1000
            };
            _timer.Tick += _timer_Tick;
            _timer.Start();

            //Tool Tip панели функций
            toolTipColumn.SetToolTip(btnFunction, "Установка фильтра по доступным функциям документа Диадок");
            // The column tool buttons get their hover hints from the same ToolTip component,
            // toolTipColumn.
            toolTipColumn.SetToolTip(buttonColumn, "Настройка отображения видимости колонок списка");
            toolTipColumn.SetToolTip(buttonColumnWidthDefault, "Сброс пользовательской настройки ширин колонок списка");
            toolTipColumn.SetToolTip(buttonColumnSortNull, "Сброс сортировки колонок списка");
            toolTipColumn.SetToolTip(buttonColumnReorder, "Сброс пользовательского порядка колонок списка");

            if (FoundDocuments == null)
                FoundDocuments = new List<FindFileRow>();


            // The grid starts with an empty sortable list so that later result sets can be shown
            // in the same bound grid.
            var source = FoundDocuments.ToSortableBindingList();
            bindingSourceGrid.DataSource = source;

            // The grid is bound to the list that bindingSourceGrid wraps, not to the BindingSource
            // object itself.
            dataGridViewDocs.DataSource = bindingSourceGrid.DataSource;

            // When KiasView is off, the Kias tab is removed, but its type list has already been
            // filled above. The Kias label's visibility follows the same setting.
            if (!LocalSettings.Instance.KiasView)
            {
                tabControlFlowsOption.TabPages.Remove(tabPageKias);
            }

            labelKiasDow.Visible = LocalSettings.Instance.KiasView;
        }
    }
}
