/*
 * Sets up and runs the application's main window. Fields hold the menu, tree, search and status
 * controls along with the tree-layout and filter lists. Three view-mode properties store a value
 * and then call a handler. InitMainForm drives start-up: it builds the title and shows the
 * selected database connection. For an IsBlindAdmin user it leaves only the admin menu usable,
 * covers both main panels with placeholders and returns. Otherwise it starts a delayed splash on a
 * background thread, restores view settings from LocalSettings, fills the combo boxes, sets menu
 * visibility by debug mode, settings and admin rights, and cancels the splash in finally.
 */
using System.Linq;
using QuasaNex.Core;
using QuasaNex.Domain.Items.Security.Perm;
using QuasaNex.Forms.Other;
using QuasaNex.Forms.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using RalleRo.Data.Factories.Db;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex;
using QuasaNex.Domain;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Domain.Items.Security;
using QuasaNex.NsiForms;
namespace QuasaNex
{
    /// <summary>
    /// Основное окно приложения
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Backing field of the treeViewMode property; writing it directly skips
        /// TreeViewModeChange.
        /// </summary>
        private MainTreeViewer.TreeViewMode _treeViewMode;
        private int _foundIndex;
        private string _searchFor;
        private List<TreeNode> foundNodesblock2;
        private int foundIdx;
        private string NailedSearchFor;
        private IContainer components;
        private MenuStrip menuStripMain;
        private ToolStripMenuItem toolStripMenuScan;
        private ToolStripMenuItem toolStripMenuDiadoc;
        private ToolStripMenuItem toolStripMenuFindFiles;
        private ToolStripMenuItem toolStripMenuNsi;
        private ToolStripMenuItem toolStripMenuInn;
        private ToolStripMenuItem toolStripMenuItemUpload;
        private ToolStripMenuItem toolStripMenuOption;
        private ToolStripMenuItem toolStripMenuItemOptions;
        private ToolStripMenuItem toolStripMenuItemLogs;
        private ToolStripMenuItem toolStripMenuItemReports;
        private ToolStripMenuItem toolStripMenuItemKnd;
        private ToolStripMenuItem ToolStripMenuItemOutloadDiadoc;
        private ToolStripMenuItem toolStripMenuItemDiadocView;
        private Panel panelHierarchy;
        private TreeView treeViewMain;
        private Splitter splitter;
        private ToolStripMenuItem ToolStripMenuItemDiadocSender;
        private ToolStripSeparator toolStripMenuItem1;
        private ImageList treeViewImageList;
        private Panel panelDocumentBand;
        private ToolStripMenuItem toolStripMenuItemTools;
        private ToolStripMenuItem ToolStripMenuItemDocSheme;
        private Panel panel3;
        private ComboBox cbTreeViewMode;
        private Label label1;
        private ToolTip toolTip1;
        private ToolStripMenuItem ToolStripMenuItemProfile;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiAbout;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tssLabel1;
        private ToolStripStatusLabel tssLabel2;
        private ToolStripStatusLabel tssLabel3;
        private ToolStripStatusLabel tssLabel4;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbExpand;
        private ToolStripButton tsbCollapse;
        private ToolStripSeparator toolStripSeparator2;
        private Button btnTreeSearch;
        private TextBox tbTreeSearch;
        private Panel panel2;
        private Button btnTreeSearchClear;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem сервисToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemDbClean;
        private ToolStripSeparator toolStripMenuItemScanSeparatorScan1;
        private ToolStripMenuItem miChangeUserPassword;
        private ToolStripMenuItem ToolStripMenuItemManagement;
        private ToolStripMenuItem ToolStripMenuItemUsers;
        private ToolStripMenuItem ToolStripMenuItemOutlookLoad;
        private ToolStripMenuItem ToolStripMenuItemExamineDiadocDocs;
        private ToolStripMenuItem toolStripMenuStat;
        private ToolStripTextBox toolStripTextBoxCurrentProfileName;
        private ToolStripStatusLabel tsslCurrentConnectionName;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem ToolStripMenuItemNsiOrg;
        private ToolStripMenuItem ToolStripMenuItemNsiKnd;
        private ToolStripMenuItem toolStripMenuProfiles;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItemLicentiat;
        private ToolStripMenuItem toolStripMenuItemeReply;
        private Panel panelOption;
        private Label label2;
        private ComboBox comboBoxRoute;
        private ToolStripMenuItem ToolStripMenuItemFlowTask;
        private ToolStripMenuItem toolStripMenuSbis;
        private ToolStripMenuItem toolStripMenuSbisDownload;
        private ToolStripMenuItem ToolStripMenuItemBackground;
        private ToolStripMenuItem ToolStripMenuItemViewBack;
        private Button btnTreeSearchNext;
        private ToolStripMenuItem toolStripMenuItemImportOrgTirazh;
        private ToolStripMenuItem miAdmin;
        private ToolStripMenuItem miUserActionLog;
        private ToolStripMenuItem miAdminPerm;
        private ToolStripMenuItem miAdminSettings;
        private ToolStripMenuItem ToolStripMenuItemNsiDocType;
        private ToolStripMenuItem ToolStripMenuItemStartWizard;
        private ToolStripButton toolStripButtonDepartmentView;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStrip toolStrip2;
        private ToolStripSplitButton toolStripSplitButtonDocSource;
        private ToolStripMenuItem ToolStripMenuItemDiadoc;
        private ToolStripMenuItem ToolStripMenuItemSbis;
        private ToolStripMenuItem ToolStripMenuItemScan;
        private ToolStripSplitButton toolStripSplitButtonRoute;
        private ToolStripMenuItem ToolStripMenuItemInbound;
        private ToolStripMenuItem ToolStripMenuItemOutbound;
        private ToolStripMenuItem ToolStripMenuItemInner;
        private Label label3;
        private ComboBox comboBoxDocSource;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem ToolStripMenuItemDiadocConnect;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem ToolStripMenuItemSbisConnect;
        private ToolStripButton toolStripButtonPackageView;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem toolStripMenuItemDiadocRegistry;
        private ToolStripMenuItem miCheckForUpdate;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem ToolStripMenuItemDossierPump;
        private ToolStripMenuItem ToolStripMenuItemDepartment;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem toolStripMenuItemAboutSystem;
        private ToolStripMenuItem ToolStripMenuItemKomodo;
        private ToolStripMenuItem toolStripMenuItemDiadocUser;
        private ToolStripMenuItem toolStripMenuItemMyOrganization;
        private ToolStripMenuItem toolStripMenuItemCounteragents;
        private ToolStripMenuItem miDebug;
        private ToolStripMenuItem toolStripMenuItemWatchDiadoc;
        private ToolStripMenuItem toolStripMenuItemNomenc;
        private ToolStripMenuItem ToolStripMenuItemClearInfoCertToDoc;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem miCreateTestAppBackgroundTask;
        private ToolStripMenuItem miShowListAppBackgroundTasks;
        private ToolStripMenuItem toolStripMenuItemInnerDoc;
        private ToolStripMenuItem ToolStripMenuItemAnnihilatedAct;
        private ToolStripMenuItem miTagRefs;
        private ToolStripMenuItem toolStripMenuItemDealSpace;
        private ToolStripMenuItem ToolStripMenuItemHyerarchyDealSpace;
        private ToolStripStatusLabel tsslRichInfo;
        private ToolTip toolTipQuestion;
        private ToolStripMenuItem toolStripMenuItemCollationUtility;
        private ToolStripMenuItem toolStripMenuTaxCom;
        private ToolStripMenuItem getTaxComDocsToolStripMenuItem;
        private ToolStripMenuItem miSimilarSearch;
        private ToolStripMenuItem toolStripMenuItemGetDocUrl;
        private Label label4;
        private ComboBox comboBoxAnnuled;
        private ToolStripMenuItem ToolStripMenuItemWatchFactsExport;
        private ToolStripMenuItem ToolStripMenuItemBadAttitude;
        private ToolStripSeparator tsSeparKias;
        private ToolStripMenuItem tsmiKiasDoc;
        private ToolStripMenuItem получениеДокументовИзКИАСToolStripMenuItem;
        private ToolStripMenuItem просмотрДокументовИзКИАСToolStripMenuItem;
        private ToolStripMenuItem tsmiCentralBankCorrespond;
        private ToolStripMenuItem tsMenuItemAssocDoc;
        private ToolStripMenuItem tsmiKE;
        private ToolStripMenuItem miUserPermission;
        private ToolStripMenuItem автоблокировкаПользователейToolStripMenuItem;
        private ToolStripMenuItem формаПравилДляНоменклатурыДелToolStripMenuItem;
        private ToolStripMenuItem tsmiNomencAllocation;
        internal readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Starts as an empty list, unlike foundNodesblock2, which has no initializer and is null
        /// until assigned.
        /// </summary>
        private List<TreeNode> _foundNodes = new List<TreeNode>();

        /// <summary>
        /// Создание формы
        /// </summary>
        public MainForm()
        {
            // The GotFocus handler is attached only after InitializeComponent, which in the
            // designer pattern creates tbTreeSearch; subscribing earlier would dereference a null
            // field.
            InitializeComponent();
            tbTreeSearch.GotFocus += TbTreeSearch_GotFocus;
        }
        private void TbTreeSearch_GotFocus(object sender, EventArgs e)
        {

            // Posting SelectAll through BeginInvoke runs it after the focus change has been
            // processed, so a mouse click that gave the focus cannot place the caret and cancel
            // the selection.
            this.BeginInvoke(new Action(() => {
                tbTreeSearch.SelectAll();
            }));



        }
        /// <summary>
        /// Завершена ли процедура первоначальной инициализации
        /// </summary>
        public bool IntroWorkedOut { get; set; }
        /// <summary>
        /// Завершена ли инициализация формы
        /// </summary>
        private bool IsFormInitialized { get; set; }

        /// <summary>
        /// Отображение дерева по подразделениям
        /// </summary>
        private bool TreeDepartmentView
        {
            get => (treeDepartmentView);
            // The field is stored first, so TreeDepartmentViewOnSet sees the new value; the
            // package-view button is usable only while department view is off.
            set
            {
                treeDepartmentView = value;
                toolStripButtonPackageView.Enabled = !treeDepartmentView;
                TreeDepartmentViewOnSet();
            }
        }
        /// <summary>
        /// The initializer does not go through the setter, so the button state and handler are
        /// untouched until the first assignment in InitMainForm.
        /// </summary>
        private bool treeDepartmentView = true;

        /// <summary>
        /// Загрузка документов в последние загруженные док по пакетам true (TreePackageView)
        /// </summary>
        private bool TreePackageView
        {
            get => treePackageView;
            // Same pattern as TreeDepartmentView: store the field, then call TreePackageViewOnSet,
            // which runs on every assignment even if the value is unchanged.
            set
            {
                treePackageView = value;
                TreePackageViewOnSet();
            }
        }
        private bool treePackageView = true;



        /// <summary>
        /// Режим отображения Древовидной структуры
        /// </summary>
        private MainTreeViewer.TreeViewMode treeViewMode
        {
            get => _treeViewMode;
            // TreeViewModeChange runs on every assignment, including one that repeats the current
            // mode.
            set
            {
                _treeViewMode = value;
                TreeViewModeChange();
            }
        }

        /// <summary>
        /// Id выбранного в дерве документа
        /// </summary>
        public long SelectedDocumentId { get; private set; }

        /// <summary>
        /// Обновлена ли полоса с документами
        /// </summary>
        public bool CanUpdateDocBand { get; private set; }
        /// <summary>
        /// Copied in order into comboBoxDocSource, so indices 0 to 3 are fixed and optional entries
        /// follow. With KiasView off and debug on, the TaxCom entry lands at index 4; with both on,
        /// KIAS is 4 and TaxCom 5.
        /// </summary>
        private string[] FlowFilterElements = {"(Нет фильтра)", "Документы из Диадок", "Документы из Saby/СБИС", "Документы с диска/Скан-копии" };
        /// <summary>
        /// Five layouts without departments. Indices 3 and 4 hold the same entries as in
        /// treeViewModeDepart, so those two positions mean the same thing in either list.
        /// </summary>
        private object[] treeViewModeNormal = { "Моя организация/Год/Квартал/Контрагент", 
            "Моя организация/Контрагент/Год/Квартал", "Год/Квартал/Моя организация/Контрагент",
            "Последние загруженные документы","Разделы номенклатуры дел" };
        /// <summary>
        /// Not readonly because updTreeViewMode can replace both arrays with six-entry copies.
        /// </summary>
        private object[] treeViewModeDepart = { "Моя организация/Подразделение/Год/Квартал/Контрагент",
            "Моя организация/Подразделение/Контрагент/Год/Квартал"
            ,"Год/Квартал/Моя организация/Подразделение/Контрагент",
            "Последние загруженные документы","Разделы номенклатуры дел" };


        /// <summary>
        /// Инициализация формы
        /// </summary>
        private void InitMainForm()
        {
            // Cancelled in finally on every exit path: normal completion, the early return for the
            // restricted user, or an exception. This ensures the splash is always shut down or
            // never shown.
            var cts = new CancellationTokenSource();
            try
            {

                var version = typeof(MainForm).Assembly.GetName().Version;
                Text = "Баланс-2: Архив ЭДО" + $", версия {version}";

                // The user name is added only when authentication is in use, since otherwise there
                // may be no meaningful current user to show.
                if (SecContext.IsNeedAuth)
                    Text += " [" + SecContext.Obj.CurrentUser.UserName + "]";

                if (ApplicationProperty.IsDebug)
                    Text += " [Режим отладки]";

                DbConnectInfo();

                // Restricted mode: only the Tools menu stays enabled at top level, and inside it
                // only miAdmin. miAdminPerm stays visible while settings and the action log are
                // hidden.
                if (SecContext.Obj.IsBlindAdmin)
                {
                    foreach (ToolStripItem mitem in menuStripMain.Items)
                    {
                        if (mitem != toolStripMenuItemTools)
                            mitem.Enabled = false;
                    }

                    foreach (ToolStripItem titem in toolStripMenuItemTools.DropDownItems)
                    {
                        if (titem != miAdmin)
                            titem.Enabled = false;
                    }

                    miAdminPerm.Visible = true;
                    miAdmin.Visible = true;
                    miAdminSettings.Visible = false;
                    miUserActionLog.Visible = false;

                    var p1 = new Placeholder("Для пользователя " + SecContext.Obj.CurrentUser.UserName + " содержимое панели иерархии недоступно")
                    {
                        Dock = DockStyle.Fill
                    };

                    // Existing children are hidden rather than removed, and the placeholder is
                    // added after the loop, so the collection is not changed during enumeration
                    // and the placeholder itself stays visible.
                    foreach (var f in this.panelHierarchy.Controls)
                    {
                        ((Control) f).Visible = false;
                    }

                    this.panelHierarchy.Controls.Add(p1);

                    var p2 = new Placeholder("Для пользователя " + SecContext.Obj.CurrentUser.UserName + " содержимое панели просмотра документов недоступно")
                    {
                        Dock = DockStyle.Fill
                    };

                  

                    foreach (var f in this.panelDocumentBand.Controls)
                    {
                        ((Control)f).Visible = false;
                    }

                    this.panelDocumentBand.Controls.Add(p2);

                    // Status text is cleared and the method returns before the splash starts.
                    // IntroWorkedOut is not set on this path.
                    tssLabel1.Text = tssLabel2.Text = tssLabel3.Text = tssLabel4.Text = string.Empty;

                    return;
                }

                // Runs before the view settings and combo indices below are applied, so later use
                // of the layout arrays already includes any appended entry.
                if (LocalSettings.Instance.CentralBankView)
                    updTreeViewMode();

                // The splash waits two seconds before showing, so if initialisation finishes
                // sooner the cancellation in finally means it never appears.
                var splashThread = new Thread(() => ShowSplash(cts.Token));
                splashThread.Start();

                // Package view is restored before department view; the department setter then
                // decides whether the package button is enabled.
                TreePackageView = LocalSettings.Instance.TreePackageView;
                TreeDepartmentView = LocalSettings.Instance.TreeDepartmentView;        
                CanUpdateDocBand = true;

                BackColor = Constants.ColorControlBackground;
                panel3.BackColor = Constants.ColorPanelBackground;
                toolStrip1.BackColor = Constants.ColorPanelBackground;
                menuStripMain.BackColor = Constants.ColorPanelBackground;
                statusStrip.BackColor = Constants.ColorPanelBackground;

                ToolStripMenuItemOutloadDiadoc.Visible = true;
                ToolStripMenuItemDiadocSender.Visible = true;

                // Clearing first keeps the list from growing if initialisation runs more than
                // once.
                comboBoxDocSource.Items.Clear();

                foreach (var fet1 in this.FlowFilterElements)
                {
                    comboBoxDocSource.Items.Add(fet1);
                }
                if (LocalSettings.Instance.KiasView)
                    comboBoxDocSource.Items.Add("Документы КИАС");
                if (ApplicationProperty.IsDebug)
                    comboBoxDocSource.Items.Add("Документы ТаксКом");
                // Index 0 is always the first FlowFilterElements entry. Moving from -1 to 0 raises
                // SelectedIndexChanged, so any handlers on these combo boxes run here.
                comboBoxDocSource.SelectedIndex = 0;
                comboBoxRoute.SelectedIndex = 0;
                comboBoxAnnuled.SelectedIndex = 0;
                // The index must be chosen before TreeViewModeGotValue runs, so that step works
                // from the restored selection.
                setCbTreeViewModeSelectedIndex();
                TreeViewModeGotValue(); 

                if (ApplicationProperty.IsDebug)
                {
                    ToolStripMenuItemManagement.Visible = true;
                    ToolStripMenuItemExamineDiadocDocs.Visible = true;
                    toolStripMenuItemImportOrgTirazh.Visible = true;   
                    ToolStripMenuItemDbClean.Visible = true;
                    toolStripMenuItemScanSeparatorScan1.Visible = true;
                    miDebug.Visible = true;
                    if (ApplicationProperty.IsDebug)
                    {
                        toolStripMenuTaxCom.Enabled = true;
                        toolStripMenuTaxCom.Visible = true;
                    }
                }
                // The associated-documents item is shown only in debug mode; the other debug-only
                // items were made visible in the block above.
                tsMenuItemAssocDoc.Visible = ApplicationProperty.IsDebug;
                miSimilarSearch.Enabled = true;
                // Visible mirrors Enabled, which has just been set true, so the similar-search
                // item always shows.
                miSimilarSearch.Visible = miSimilarSearch.Enabled;
                tsmiKE.Visible = LocalSettings.Instance.ExternView;

                tsmiKiasDoc.Visible = LocalSettings.Instance.KiasView;

                tsSeparKias.Visible = LocalSettings.Instance.KiasView;

                // The correspondence item needs both the CentralBankView setting and debug mode to
                // be visible and enabled.
                tsmiCentralBankCorrespond.Visible = LocalSettings.Instance.CentralBankView && ApplicationProperty.IsDebug;
                tsmiCentralBankCorrespond.Enabled = LocalSettings.Instance.CentralBankView && ApplicationProperty.IsDebug;
                tsmiCentralBankCorrespond.Text = "Переписка в ЛК Банка России";

                // Password change is offered only when authentication is required and the login
                // mode is password-based.
                miChangeUserPassword.Visible = SecContext.IsNeedAuth && SecContext.LoginMode == Core.Security.LoginModeEnum.Password;

                toolStripSeparator7.Visible = ApplicationProperty.IsDebug;
                toolStripSeparator8.Visible = ApplicationProperty.IsDebug;
                ToolStripMenuItemSbisConnect.Visible = ApplicationProperty.IsDebug;

                // miAdminPerm and the action log need both authentication and admin rights, while
                // miAdmin and the Diadoc user item need only IsAdmin.
                miAdminPerm.Visible = SecContext.IsNeedAuth && SecContext.Obj.IsAdmin;
                miUserActionLog.Visible = SecContext.IsNeedAuth && SecContext.Obj.IsAdmin;
                miAdmin.Visible = SecContext.Obj.IsAdmin;
                toolStripMenuItemDiadocUser.Visible = SecContext.Obj.IsAdmin;
                
                // Set only after every step has succeeded; an exception leaves it false.
                IntroWorkedOut = true;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the form stays open in whatever
                // partly initialised state it reached.
                _logger.Error(ex, "Ошибка инициализации формы.");
            }
            finally
            {
                // Cancelling fires the callback that closes the splash. If the splash was not yet
                // created, ShowSplash sees the request and skips showing it.
                cts.Cancel();
            }           
        }

        private void setCbTreeViewModeSelectedIndex()
        {
            // Uses the saved index only when it is within range. For example, a saved 5 with five
            // items fails 5 < 5 and falls back to 0.
            if (cbTreeViewMode.Items.Count > LocalSettings.Instance.TreeViewMode)
            {
                cbTreeViewMode.SelectedIndex = LocalSettings.Instance.TreeViewMode;
                return;
            }

            if (cbTreeViewMode.Items.Count > 0)
            {
                cbTreeViewMode.SelectedIndex = 0;
                return;
            }

            // An empty list gets -1, which leaves nothing selected.
            cbTreeViewMode.SelectedIndex = -1;
            return;
        }

        private void DbConnectInfo()
        {
            var collection = LocalSettings.GetB2DbConnectionList();
            string selectName = string.Empty;

            // FirstOrDefault yields null when no entry is marked Selected, and ?.Name then gives
            // null. IsNullOrEmpty below handles that case along with an empty collection.
            if (collection.Count() != 0)
            {
                selectName = collection.FirstOrDefault(f => f.Selected)?.Name;
            }

            if (!string.IsNullOrEmpty(selectName))
            {
                // When no connection is selected the label keeps its existing text.
                tsslCurrentConnectionName.Text = "Соединение с БД: " + selectName;
            }
        }
        private void updTreeViewMode()
        {
            // Permissions are built from the current user. Only in debug mode, and only when
            // either flag is set, is the extra layout added.
            var se = new PermBamkRossii(SecContext.Obj.CurrentUser);
            if (ApplicationProperty.IsDebug)
            {
                if (se.enableCBR || se.enableCBRConfident)
                {
                    // Append returns a new sequence, so ToArray replaces each field with a
                    // six-entry copy, and the new entry lands at index 5 in both lists.
                    treeViewModeNormal = treeViewModeNormal.Append(@"Переписка в ЛК Банка России").ToArray();
                    treeViewModeDepart = treeViewModeDepart.Append(@"Переписка в ЛК Банка России").ToArray();

                }
            }

        }

        /// <summary>
        /// Экран приветствия в процессе загрузки формы
        /// </summary>
        private static void ShowSplash(CancellationToken ct)
        {
            try
            {
                // This delay means fast start-ups finish before any splash is created.
                Thread.Sleep(2000);

                // If cancellation came during the wait, no form is built and the thread ends.
                if (!ct.IsCancellationRequested)
                {
                    var frm = new SplashForm();

                    // The callback is registered once the form has loaded, so its handle exists for
                    // BeginInvoke. It runs on the thread that calls Cancel (or here at once if that
                    // already happened), so Close is marshalled onto the thread that owns the
                    // splash form.
                    frm.Load += (s, e) => ct.Register(() => { frm.BeginInvoke(new Action(() => frm.Close())); });

                    // ShowDialog runs a message loop on this background thread, so the splash
                    // stays responsive while the main thread is busy in InitMainForm.
                    frm.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Проверка и создание профайла для текущего пользователя. 
        /// </summary>
        private void InitProfile()
        {
            // GetProfile(null) returning null is treated as no profile at all for the current
            // user.
            if (new ProfileFactory().GetProfile(null) is null)
            {
                // Only a Yes answer opens the organisation form, modally and in EditMyOrg mode; No
                // continues without a profile.
                if (MessageBox.Show("Не найдено сведений о ключах и сертификатах ни для одной из организаций пользователя программы.\nПерейти в справочник \"Мои организации\"?", "Выбор моей организации", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    new OrganizationForm(OrgFormOpenMode.EditMyOrg, "", false).ShowDialog();
            }
        }


        /// <summary>
        /// Проверка правильности конфигурации БД.
        /// </summary>
        /// <returns></returns>
        private bool CheckDb()
        {
            (bool Item1, string Item2) = DbInfoFactory.CheckDbEnabled();
            // CheckDbEnabled returns a flag and a message; the message is logged only when the
            // check fails, and the flag is returned either way.
            if (!Item1)
            {
                _logger.Error(Item2);
            }
            return Item1;
        }

    }
}
