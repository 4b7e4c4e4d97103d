namespace QuasaNex
{
	partial class MainForm
	{
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDocSheme = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemNomenc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNomencAllocation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDealSpace = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHyerarchyDealSpace = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInnerDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAnnihilatedAct = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemAssocDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparKias = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiKE = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKiasDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.получениеДокументовИзКИАСToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.просмотрДокументовИзКИАСToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCentralBankCorrespond = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMyOrganization = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCounteragents = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemNsiOrg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemNsiDocType = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemNsiKnd = new System.Windows.Forms.ToolStripMenuItem();
            this.miTagRefs = new System.Windows.Forms.ToolStripMenuItem();
            this.сервисToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDbClean = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFlowTask = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemViewBack = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBackground = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportOrgTirazh = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemStartWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.miSimilarSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.miChangeUserPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdminSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdminPerm = new System.Windows.Forms.ToolStripMenuItem();
            this.miUserActionLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuDiadoc = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOutloadDiadoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGetDocUrl = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDiadocSender = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWatchDiadoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemeReply = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDiadocView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExamineDiadocDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCollationUtility = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDiadocUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemDiadocConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuSbis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuSbisDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemSbisConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuScan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemScanSeparatorScan1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemOutlookLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDossierPump = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemKomodo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuFindFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuNsi = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuInn = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemKnd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReports = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDiadocRegistry = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuStat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuOption = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuProfiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.miCheckForUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLogs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLicentiat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAboutSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.miDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemClearInfoCertToDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.miCreateTestAppBackgroundTask = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowListAppBackgroundTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemWatchFactsExport = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBadAttitude = new System.Windows.Forms.ToolStripMenuItem();
            this.miUserPermission = new System.Windows.Forms.ToolStripMenuItem();
            this.автоблокировкаПользователейToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.формаПравилДляНоменклатурыДелToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuTaxCom = new System.Windows.Forms.ToolStripMenuItem();
            this.getTaxComDocsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxCurrentProfileName = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemManagement = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.panelHierarchy = new System.Windows.Forms.Panel();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnTreeSearchNext = new System.Windows.Forms.Button();
            this.btnTreeSearchClear = new System.Windows.Forms.Button();
            this.btnTreeSearch = new System.Windows.Forms.Button();
            this.tbTreeSearch = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbExpand = new System.Windows.Forms.ToolStripButton();
            this.tsbCollapse = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPackageView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDepartmentView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbTreeViewMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tsslCurrentConnectionName = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslRichInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelDocumentBand = new System.Windows.Forms.Panel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonDocSource = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemDiadoc = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSbis = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemScan = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButtonRoute = new System.Windows.Forms.ToolStripSplitButton();
            this.ToolStripMenuItemInbound = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOutbound = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemInner = new System.Windows.Forms.ToolStripMenuItem();
            this.panelOption = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxAnnuled = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxDocSource = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxRoute = new System.Windows.Forms.ComboBox();
            this.toolTipQuestion = new System.Windows.Forms.ToolTip(this.components);
            this.menuStripMain.SuspendLayout();
            this.panelHierarchy.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panelDocumentBand.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panelOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.AutoSize = false;
            this.menuStripMain.BackColor = System.Drawing.SystemColors.Control;
            this.menuStripMain.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.menuStripMain.GripMargin = new System.Windows.Forms.Padding(2);
            this.menuStripMain.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTools,
            this.toolStripMenuDiadoc,
            this.toolStripMenuSbis,
            this.toolStripMenuScan,
            this.toolStripMenuFindFiles,
            this.toolStripMenuNsi,
            this.toolStripMenuItemReports,
            this.toolStripMenuStat,
            this.toolStripMenuOption,
            this.toolStripMenuTaxCom,
            this.toolStripTextBoxCurrentProfileName});
            this.menuStripMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Padding = new System.Windows.Forms.Padding(0);
            this.menuStripMain.ShowItemToolTips = true;
            this.menuStripMain.Size = new System.Drawing.Size(1233, 58);
            this.menuStripMain.TabIndex = 3;
            this.menuStripMain.Text = "menuStrip1";
            // 
            // toolStripMenuItemTools
            // 
            this.toolStripMenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemDocSheme,
            this.toolStripMenuItemNomenc,
            this.toolStripMenuItemDealSpace,
            this.toolStripMenuItemInnerDoc,
            this.tsMenuItemAssocDoc,
            this.tsSeparKias,
            this.tsmiKE,
            this.tsmiKiasDoc,
            this.tsmiCentralBankCorrespond,
            this.toolStripSeparator3,
            this.toolStripMenuItem3,
            this.сервисToolStripMenuItem,
            this.miChangeUserPassword,
            this.miAdmin});
            this.toolStripMenuItemTools.Image = global::QuasaNex.Properties.Resources.tools_new_32;
            this.toolStripMenuItemTools.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuItemTools.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemTools.Name = "toolStripMenuItemTools";
            this.toolStripMenuItemTools.Size = new System.Drawing.Size(95, 51);
            this.toolStripMenuItemTools.Text = "Инструменты";
            this.toolStripMenuItemTools.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuItemTools.ToolTipText = "Справочная информация, сервисные функции и администрирование программы";
            this.toolStripMenuItemTools.Click += new System.EventHandler(this.toolStripMenuItemTools_Click);
            // 
            // ToolStripMenuItemDocSheme
            // 
            this.ToolStripMenuItemDocSheme.Image = global::QuasaNex.Properties.Resources.Project_16x16;
            this.ToolStripMenuItemDocSheme.Name = "ToolStripMenuItemDocSheme";
            this.ToolStripMenuItemDocSheme.Size = new System.Drawing.Size(247, 26);
            this.ToolStripMenuItemDocSheme.Text = "Портфели документов";
            this.ToolStripMenuItemDocSheme.Click += new System.EventHandler(this.ToolStripMenuItemDocSheme_Click);
            // 
            // toolStripMenuItemNomenc
            // 
            this.toolStripMenuItemNomenc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNomencAllocation});
            this.toolStripMenuItemNomenc.Image = global::QuasaNex.Properties.Resources.DocumentMap_16x16;
            this.toolStripMenuItemNomenc.Name = "toolStripMenuItemNomenc";
            this.toolStripMenuItemNomenc.Size = new System.Drawing.Size(247, 26);
            this.toolStripMenuItemNomenc.Text = "Разделы номенклатуры дел";
            this.toolStripMenuItemNomenc.Click += new System.EventHandler(this.toolStripMenuItemNomenc_Click);
            // 
            // tsmiNomencAllocation
            // 
            this.tsmiNomencAllocation.Name = "tsmiNomencAllocation";
            this.tsmiNomencAllocation.Size = new System.Drawing.Size(511, 22);
            this.tsmiNomencAllocation.Text = "Настройки правил распределения документов по разделам номенклатуры дел";
            this.tsmiNomencAllocation.Click += new System.EventHandler(this.tsmiNomencAllocation_Click);
            // 
            // toolStripMenuItemDealSpace
            // 
            this.toolStripMenuItemDealSpace.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemHyerarchyDealSpace});
            this.toolStripMenuItemDealSpace.Image = global::QuasaNex.Properties.Resources.Article_16x16;
            this.toolStripMenuItemDealSpace.Name = "toolStripMenuItemDealSpace";
            this.toolStripMenuItemDealSpace.Size = new System.Drawing.Size(247, 26);
            this.toolStripMenuItemDealSpace.Text = "Ведение дел";
            this.toolStripMenuItemDealSpace.Visible = false;
            this.toolStripMenuItemDealSpace.Click += new System.EventHandler(this.toolStripMenuItemDealSpace_Click);
            // 
            // ToolStripMenuItemHyerarchyDealSpace
            // 
            this.ToolStripMenuItemHyerarchyDealSpace.Image = global::QuasaNex.Properties.Resources.TreeView_16x16;
            this.ToolStripMenuItemHyerarchyDealSpace.Name = "ToolStripMenuItemHyerarchyDealSpace";
            this.ToolStripMenuItemHyerarchyDealSpace.Size = new System.Drawing.Size(201, 26);
            this.ToolStripMenuItemHyerarchyDealSpace.Text = "Иерархия ведения дел";
            this.ToolStripMenuItemHyerarchyDealSpace.Click += new System.EventHandler(this.ToolStripMenuItemHyerarchyDealSpace_Click);
            // 
            // toolStripMenuItemInnerDoc
            // 
            this.toolStripMenuItemInnerDoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAnnihilatedAct});
            this.toolStripMenuItemInnerDoc.Image = global::QuasaNex.Properties.Resources.TextBox_16x16;
            this.toolStripMenuItemInnerDoc.Name = "toolStripMenuItemInnerDoc";
            this.toolStripMenuItemInnerDoc.Size = new System.Drawing.Size(247, 26);
            this.toolStripMenuItemInnerDoc.Text = "Документы программы";
            // 
            // ToolStripMenuItemAnnihilatedAct
            // 
            this.ToolStripMenuItemAnnihilatedAct.Name = "ToolStripMenuItemAnnihilatedAct";
            this.ToolStripMenuItemAnnihilatedAct.Size = new System.Drawing.Size(224, 22);
            this.ToolStripMenuItemAnnihilatedAct.Text = "Акты удаления документов";
            this.ToolStripMenuItemAnnihilatedAct.Click += new System.EventHandler(this.ToolStripMenuItemAnnihilatedAct_Click);
            // 
            // tsMenuItemAssocDoc
            // 
            this.tsMenuItemAssocDoc.Image = global::QuasaNex.Properties.Resources.link_10002964;
            this.tsMenuItemAssocDoc.Name = "tsMenuItemAssocDoc";
            this.tsMenuItemAssocDoc.Size = new System.Drawing.Size(247, 26);
            this.tsMenuItemAssocDoc.Text = "Связанные документы";
            this.tsMenuItemAssocDoc.Click += new System.EventHandler(this.tsMenuItemAssocDoc_Click);
            // 
            // tsSeparKias
            // 
            this.tsSeparKias.Name = "tsSeparKias";
            this.tsSeparKias.Size = new System.Drawing.Size(244, 6);
            this.tsSeparKias.Visible = false;
            // 
            // tsmiKE
            // 
            this.tsmiKE.Name = "tsmiKE";
            this.tsmiKE.Size = new System.Drawing.Size(247, 26);
            this.tsmiKE.Text = "Документы из Контур.Экстерн";
            this.tsmiKE.Click += new System.EventHandler(this.tsmiKE_Click);
            // 
            // tsmiKiasDoc
            // 
            this.tsmiKiasDoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.получениеДокументовИзКИАСToolStripMenuItem,
            this.просмотрДокументовИзКИАСToolStripMenuItem});
            this.tsmiKiasDoc.Name = "tsmiKiasDoc";
            this.tsmiKiasDoc.Size = new System.Drawing.Size(247, 26);
            this.tsmiKiasDoc.Text = "Документы из КИАС";
            // 
            // получениеДокументовИзКИАСToolStripMenuItem
            // 
            this.получениеДокументовИзКИАСToolStripMenuItem.Name = "получениеДокументовИзКИАСToolStripMenuItem";
            this.получениеДокументовИзКИАСToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.получениеДокументовИзКИАСToolStripMenuItem.Text = "Входящие документы из КИАС";
            this.получениеДокументовИзКИАСToolStripMenuItem.Click += new System.EventHandler(this.получениеДокументовИзКИАСToolStripMenuItem_Click);
            // 
            // просмотрДокументовИзКИАСToolStripMenuItem
            // 
            this.просмотрДокументовИзКИАСToolStripMenuItem.Name = "просмотрДокументовИзКИАСToolStripMenuItem";
            this.просмотрДокументовИзКИАСToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.просмотрДокументовИзКИАСToolStripMenuItem.Text = "Просмотр документов из КИАС";
            this.просмотрДокументовИзКИАСToolStripMenuItem.Visible = false;
            // 
            // tsmiCentralBankCorrespond
            // 
            this.tsmiCentralBankCorrespond.Name = "tsmiCentralBankCorrespond";
            this.tsmiCentralBankCorrespond.Size = new System.Drawing.Size(247, 26);
            this.tsmiCentralBankCorrespond.Text = "Переписка с Банком России";
            this.tsmiCentralBankCorrespond.Click += new System.EventHandler(this.tsmiCentralBankCorrespond_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMyOrganization,
            this.ToolStripMenuItemDepartment,
            this.toolStripMenuItemCounteragents,
            this.ToolStripMenuItemNsiOrg,
            this.toolStripSeparator10,
            this.ToolStripMenuItemNsiDocType,
            this.ToolStripMenuItemNsiKnd,
            this.miTagRefs});
            this.toolStripMenuItem3.Image = global::QuasaNex.Properties.Resources.Information_32x32;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(247, 26);
            this.toolStripMenuItem3.Text = "Справочники";
            // 
            // toolStripMenuItemMyOrganization
            // 
            this.toolStripMenuItemMyOrganization.Image = global::QuasaNex.Properties.Resources.Factory16x16;
            this.toolStripMenuItemMyOrganization.Name = "toolStripMenuItemMyOrganization";
            this.toolStripMenuItemMyOrganization.Size = new System.Drawing.Size(299, 26);
            this.toolStripMenuItemMyOrganization.Text = "Мои организации";
            this.toolStripMenuItemMyOrganization.Click += new System.EventHandler(this.toolStripMenuItemMyOrganization_Click);
            // 
            // ToolStripMenuItemDepartment
            // 
            this.ToolStripMenuItemDepartment.Image = global::QuasaNex.Properties.Resources.Branch16x16;
            this.ToolStripMenuItemDepartment.Name = "ToolStripMenuItemDepartment";
            this.ToolStripMenuItemDepartment.Size = new System.Drawing.Size(299, 26);
            this.ToolStripMenuItemDepartment.Text = "Подразделения моих организаций";
            this.ToolStripMenuItemDepartment.Click += new System.EventHandler(this.toolStripMenuDepartment_Click);
            // 
            // toolStripMenuItemCounteragents
            // 
            this.toolStripMenuItemCounteragents.Image = global::QuasaNex.Properties.Resources.BOContact2_16x16;
            this.toolStripMenuItemCounteragents.Name = "toolStripMenuItemCounteragents";
            this.toolStripMenuItemCounteragents.Size = new System.Drawing.Size(299, 26);
            this.toolStripMenuItemCounteragents.Text = "Контрагенты моих организаций";
            this.toolStripMenuItemCounteragents.Click += new System.EventHandler(this.toolStripMenuItemCounteragents_Click);
            // 
            // ToolStripMenuItemNsiOrg
            // 
            this.ToolStripMenuItemNsiOrg.Image = global::QuasaNex.Properties.Resources.BOContact2_16x16;
            this.ToolStripMenuItemNsiOrg.Name = "ToolStripMenuItemNsiOrg";
            this.ToolStripMenuItemNsiOrg.Size = new System.Drawing.Size(299, 26);
            this.ToolStripMenuItemNsiOrg.Text = "Справочник организаций-контрагентов";
            this.ToolStripMenuItemNsiOrg.Visible = false;
            this.ToolStripMenuItemNsiOrg.Click += new System.EventHandler(this.toolStripMenuInn_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(296, 6);
            // 
            // ToolStripMenuItemNsiDocType
            // 
            this.ToolStripMenuItemNsiDocType.Image = global::QuasaNex.Properties.Resources.type_icon16x16;
            this.ToolStripMenuItemNsiDocType.Name = "ToolStripMenuItemNsiDocType";
            this.ToolStripMenuItemNsiDocType.Size = new System.Drawing.Size(299, 26);
            this.ToolStripMenuItemNsiDocType.Text = "Типы документов";
            this.ToolStripMenuItemNsiDocType.Click += new System.EventHandler(this.ToolStripMenuItemNsiDocType_Click);
            // 
            // ToolStripMenuItemNsiKnd
            // 
            this.ToolStripMenuItemNsiKnd.Image = global::QuasaNex.Properties.Resources.Bookmark_16x16;
            this.ToolStripMenuItemNsiKnd.Name = "ToolStripMenuItemNsiKnd";
            this.ToolStripMenuItemNsiKnd.Size = new System.Drawing.Size(299, 26);
            this.ToolStripMenuItemNsiKnd.Text = "Справочник КНД";
            this.ToolStripMenuItemNsiKnd.Visible = false;
            this.ToolStripMenuItemNsiKnd.Click += new System.EventHandler(this.toolStripMenuItemKnd_Click);
            // 
            // miTagRefs
            // 
            this.miTagRefs.Image = global::QuasaNex.Properties.Resources.Tag_16x16;
            this.miTagRefs.Name = "miTagRefs";
            this.miTagRefs.Size = new System.Drawing.Size(299, 26);
            this.miTagRefs.Text = "Теги документов";
            this.miTagRefs.Click += new System.EventHandler(this.miTagRefs_Click);
            // 
            // сервисToolStripMenuItem
            // 
            this.сервисToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemDbClean,
            this.ToolStripMenuItemFlowTask,
            this.toolStripMenuItemImportOrgTirazh,
            this.ToolStripMenuItemStartWizard,
            this.miSimilarSearch});
            this.сервисToolStripMenuItem.Image = global::QuasaNex.Properties.Resources.Wrench_repair_16x16;
            this.сервисToolStripMenuItem.Name = "сервисToolStripMenuItem";
            this.сервисToolStripMenuItem.Size = new System.Drawing.Size(247, 26);
            this.сервисToolStripMenuItem.Text = "Сервис";
            // 
            // ToolStripMenuItemDbClean
            // 
            this.ToolStripMenuItemDbClean.Image = global::QuasaNex.Properties.Resources.Bottle_cleaner_labor_service_spray_icon_16x16;
            this.ToolStripMenuItemDbClean.Name = "ToolStripMenuItemDbClean";
            this.ToolStripMenuItemDbClean.Size = new System.Drawing.Size(288, 26);
            this.ToolStripMenuItemDbClean.Text = "Очистка базы данных";
            this.ToolStripMenuItemDbClean.Visible = false;
            this.ToolStripMenuItemDbClean.Click += new System.EventHandler(this.ToolStripMenuItemDbClean_Click);
            // 
            // ToolStripMenuItemFlowTask
            // 
            this.ToolStripMenuItemFlowTask.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemViewBack,
            this.ToolStripMenuItemBackground});
            this.ToolStripMenuItemFlowTask.Image = global::QuasaNex.Properties.Resources.Current_flash_electric32x32;
            this.ToolStripMenuItemFlowTask.Name = "ToolStripMenuItemFlowTask";
            this.ToolStripMenuItemFlowTask.Size = new System.Drawing.Size(288, 26);
            this.ToolStripMenuItemFlowTask.Text = "Задания ЭДО";
            // 
            // ToolStripMenuItemViewBack
            // 
            this.ToolStripMenuItemViewBack.Image = global::QuasaNex.Properties.Resources.Background_icon16x16;
            this.ToolStripMenuItemViewBack.Name = "ToolStripMenuItemViewBack";
            this.ToolStripMenuItemViewBack.Size = new System.Drawing.Size(269, 26);
            this.ToolStripMenuItemViewBack.Text = "Задания по обработке документов";
            this.ToolStripMenuItemViewBack.Click += new System.EventHandler(this.ToolStripMenuItemViewBack_Click);
            // 
            // ToolStripMenuItemBackground
            // 
            this.ToolStripMenuItemBackground.Image = global::QuasaNex.Properties.Resources.Bag_paper_portofolio_icon16x16;
            this.ToolStripMenuItemBackground.Name = "ToolStripMenuItemBackground";
            this.ToolStripMenuItemBackground.Size = new System.Drawing.Size(269, 26);
            this.ToolStripMenuItemBackground.Text = "Фоновые задачи по расписанию";
            this.ToolStripMenuItemBackground.Click += new System.EventHandler(this.ToolStripMenuItemBackground_Click);
            // 
            // toolStripMenuItemImportOrgTirazh
            // 
            this.toolStripMenuItemImportOrgTirazh.Name = "toolStripMenuItemImportOrgTirazh";
            this.toolStripMenuItemImportOrgTirazh.Size = new System.Drawing.Size(288, 26);
            this.toolStripMenuItemImportOrgTirazh.Text = "Импорт организаций из \"Тираж\"";
            this.toolStripMenuItemImportOrgTirazh.Visible = false;
            this.toolStripMenuItemImportOrgTirazh.Click += new System.EventHandler(this.toolStripMenuItemImportOrgTirazh_Click);
            // 
            // ToolStripMenuItemStartWizard
            // 
            this.ToolStripMenuItemStartWizard.Image = global::QuasaNex.Properties.Resources.Wrench_repair_16x16;
            this.ToolStripMenuItemStartWizard.Name = "ToolStripMenuItemStartWizard";
            this.ToolStripMenuItemStartWizard.Size = new System.Drawing.Size(288, 26);
            this.ToolStripMenuItemStartWizard.Text = "Мастер начала работы с программой";
            this.ToolStripMenuItemStartWizard.Click += new System.EventHandler(this.ToolStripMenuItemStartWizard_Click);
            // 
            // miSimilarSearch
            // 
            this.miSimilarSearch.Enabled = false;
            this.miSimilarSearch.Name = "miSimilarSearch";
            this.miSimilarSearch.Size = new System.Drawing.Size(288, 26);
            this.miSimilarSearch.Text = "Поиск похожих документов Диадок";
            this.miSimilarSearch.Visible = false;
            this.miSimilarSearch.Click += new System.EventHandler(this.miSimilarSearch_Click);
            // 
            // miChangeUserPassword
            // 
            this.miChangeUserPassword.Image = global::QuasaNex.Properties.Resources.password_change_16;
            this.miChangeUserPassword.Name = "miChangeUserPassword";
            this.miChangeUserPassword.Size = new System.Drawing.Size(247, 26);
            this.miChangeUserPassword.Text = "Сменить пароль";
            this.miChangeUserPassword.Click += new System.EventHandler(this.miChangeUserPassword_Click);
            // 
            // miAdmin
            // 
            this.miAdmin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdminSettings,
            this.miAdminPerm,
            this.miUserActionLog});
            this.miAdmin.Image = global::QuasaNex.Properties.Resources.BOUser_16x16;
            this.miAdmin.Name = "miAdmin";
            this.miAdmin.Size = new System.Drawing.Size(247, 26);
            this.miAdmin.Text = "Административные настройки";
            this.miAdmin.Visible = false;
            // 
            // miAdminSettings
            // 
            this.miAdminSettings.Image = global::QuasaNex.Properties.Resources.Properties_16x16;
            this.miAdminSettings.Name = "miAdminSettings";
            this.miAdminSettings.Size = new System.Drawing.Size(268, 26);
            this.miAdminSettings.Text = "Настройки ...";
            this.miAdminSettings.Click += new System.EventHandler(this.miAdminSettings_Click);
            // 
            // miAdminPerm
            // 
            this.miAdminPerm.Image = global::QuasaNex.Properties.Resources.UserGroup_16x16;
            this.miAdminPerm.Name = "miAdminPerm";
            this.miAdminPerm.Size = new System.Drawing.Size(268, 26);
            this.miAdminPerm.Text = "Администрирование прав доступа";
            this.miAdminPerm.Click += new System.EventHandler(this.miAdminPerm_Click_1);
            // 
            // miUserActionLog
            // 
            this.miUserActionLog.Image = global::QuasaNex.Properties.Resources.BOReport_16x16;
            this.miUserActionLog.Name = "miUserActionLog";
            this.miUserActionLog.Size = new System.Drawing.Size(268, 26);
            this.miUserActionLog.Text = "Журнал действий пользователя";
            this.miUserActionLog.Click += new System.EventHandler(this.miUserActionLog_Click_1);
            // 
            // toolStripMenuDiadoc
            // 
            this.toolStripMenuDiadoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOutloadDiadoc,
            this.toolStripMenuItemGetDocUrl,
            this.ToolStripMenuItemDiadocSender,
            this.toolStripMenuItemWatchDiadoc,
            this.toolStripMenuItemeReply,
            this.toolStripMenuItem1,
            this.toolStripMenuItemDiadocView,
            this.ToolStripMenuItemExamineDiadocDocs,
            this.toolStripMenuItemCollationUtility,
            this.toolStripMenuItemDiadocUser,
            this.toolStripSeparator7,
            this.ToolStripMenuItemDiadocConnect});
            this.toolStripMenuDiadoc.Image = global::QuasaNex.Properties.Resources.cloud_sync_32;
            this.toolStripMenuDiadoc.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuDiadoc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuDiadoc.Name = "toolStripMenuDiadoc";
            this.toolStripMenuDiadoc.Size = new System.Drawing.Size(143, 51);
            this.toolStripMenuDiadoc.Text = "Документы из Диадок ";
            this.toolStripMenuDiadoc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuDiadoc.ToolTipText = "Получение документов из системы Диадок";
            // 
            // ToolStripMenuItemOutloadDiadoc
            // 
            this.ToolStripMenuItemOutloadDiadoc.Image = global::QuasaNex.Properties.Resources.Download_16x16;
            this.ToolStripMenuItemOutloadDiadoc.Name = "ToolStripMenuItemOutloadDiadoc";
            this.ToolStripMenuItemOutloadDiadoc.Size = new System.Drawing.Size(368, 26);
            this.ToolStripMenuItemOutloadDiadoc.Text = "Получить документы из Диадок";
            this.ToolStripMenuItemOutloadDiadoc.Visible = false;
            this.ToolStripMenuItemOutloadDiadoc.Click += new System.EventHandler(this.ToolStripMenuItemOutloadDiadoc_Click);
            // 
            // toolStripMenuItemGetDocUrl
            // 
            this.toolStripMenuItemGetDocUrl.Image = global::QuasaNex.Properties.Resources.Line_site16x16;
            this.toolStripMenuItemGetDocUrl.Name = "toolStripMenuItemGetDocUrl";
            this.toolStripMenuItemGetDocUrl.Size = new System.Drawing.Size(368, 26);
            this.toolStripMenuItemGetDocUrl.Text = "Получение документа из Диадок по ссылке";
            this.toolStripMenuItemGetDocUrl.Click += new System.EventHandler(this.toolStripMenuItemGetDocUrl_Click);
            // 
            // ToolStripMenuItemDiadocSender
            // 
            this.ToolStripMenuItemDiadocSender.Image = global::QuasaNex.Properties.Resources.Upload_16x16;
            this.ToolStripMenuItemDiadocSender.Name = "ToolStripMenuItemDiadocSender";
            this.ToolStripMenuItemDiadocSender.Size = new System.Drawing.Size(368, 26);
            this.ToolStripMenuItemDiadocSender.Text = "Отправить через Диадок";
            this.ToolStripMenuItemDiadocSender.Visible = false;
            this.ToolStripMenuItemDiadocSender.Click += new System.EventHandler(this.ToolStripMenuItemDiadocSender_Click);
            // 
            // toolStripMenuItemWatchDiadoc
            // 
            this.toolStripMenuItemWatchDiadoc.Image = global::QuasaNex.Properties.Resources.Binoculars_find_search32x32;
            this.toolStripMenuItemWatchDiadoc.Name = "toolStripMenuItemWatchDiadoc";
            this.toolStripMenuItemWatchDiadoc.Size = new System.Drawing.Size(368, 26);
            this.toolStripMenuItemWatchDiadoc.Text = "Мониторинг документов в Диадок";
            this.toolStripMenuItemWatchDiadoc.Click += new System.EventHandler(this.toolStripMenuItemWatchDiadoc_Click);
            // 
            // toolStripMenuItemeReply
            // 
            this.toolStripMenuItemeReply.Image = global::QuasaNex.Properties.Resources.Premium_pencil_icon_16x16;
            this.toolStripMenuItemeReply.Name = "toolStripMenuItemeReply";
            this.toolStripMenuItemeReply.Size = new System.Drawing.Size(368, 26);
            this.toolStripMenuItemeReply.Text = "Обработка входящих счетов-фактур";
            this.toolStripMenuItemeReply.Click += new System.EventHandler(this.toolStripMenuItemeReply_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(365, 6);
            // 
            // toolStripMenuItemDiadocView
            // 
            this.toolStripMenuItemDiadocView.Image = global::QuasaNex.Properties.Resources.TextBox_16x16;
            this.toolStripMenuItemDiadocView.Name = "toolStripMenuItemDiadocView";
            this.toolStripMenuItemDiadocView.Size = new System.Drawing.Size(368, 26);
            this.toolStripMenuItemDiadocView.Text = "Просмотр документов из Диадок";
            this.toolStripMenuItemDiadocView.Visible = false;
            this.toolStripMenuItemDiadocView.Click += new System.EventHandler(this.buttonDiadoc_Click);
            // 
            // ToolStripMenuItemExamineDiadocDocs
            // 
            this.ToolStripMenuItemExamineDiadocDocs.Image = global::QuasaNex.Properties.Resources.Refresh_globe_icon16x16;
            this.ToolStripMenuItemExamineDiadocDocs.Name = "ToolStripMenuItemExamineDiadocDocs";
            this.ToolStripMenuItemExamineDiadocDocs.Size = new System.Drawing.Size(368, 26);
            this.ToolStripMenuItemExamineDiadocDocs.Text = "Проверка состояния документов из Диадок";
            this.ToolStripMenuItemExamineDiadocDocs.Click += new System.EventHandler(this.ToolStripMenuItemExamineDiadocDocs_Click);
            // 
            // toolStripMenuItemCollationUtility
            // 
            this.toolStripMenuItemCollationUtility.Image = global::QuasaNex.Properties.Resources.Balance_compare16x16;
            this.toolStripMenuItemCollationUtility.Name = "toolStripMenuItemCollationUtility";
            this.toolStripMenuItemCollationUtility.Size = new System.Drawing.Size(368, 26);
            this.toolStripMenuItemCollationUtility.Text = "Сравнение списков документов в Диадок и в Архиве";
            this.toolStripMenuItemCollationUtility.Click += new System.EventHandler(this.toolStripMenuItemCollationUtility_Click);
            // 
            // toolStripMenuItemDiadocUser
            // 
            this.toolStripMenuItemDiadocUser.Image = global::QuasaNex.Properties.Resources.UserGroup_16x16;
            this.toolStripMenuItemDiadocUser.Name = "toolStripMenuItemDiadocUser";
            this.toolStripMenuItemDiadocUser.Size = new System.Drawing.Size(368, 26);
            this.toolStripMenuItemDiadocUser.Text = "Сотрудники доступных организаций в Диадок ";
            this.toolStripMenuItemDiadocUser.Click += new System.EventHandler(this.toolStripMenuItemDiadocUser_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(365, 6);
            // 
            // ToolStripMenuItemDiadocConnect
            // 
            this.ToolStripMenuItemDiadocConnect.Image = global::QuasaNex.Properties.Resources.Radio_16x16;
            this.ToolStripMenuItemDiadocConnect.Name = "ToolStripMenuItemDiadocConnect";
            this.ToolStripMenuItemDiadocConnect.Size = new System.Drawing.Size(368, 26);
            this.ToolStripMenuItemDiadocConnect.Text = "Подключение к Диадок";
            this.ToolStripMenuItemDiadocConnect.Click += new System.EventHandler(this.ToolStripMenuItemDiadocConnect_Click);
            // 
            // toolStripMenuSbis
            // 
            this.toolStripMenuSbis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuSbisDownload,
            this.toolStripSeparator8,
            this.ToolStripMenuItemSbisConnect});
            this.toolStripMenuSbis.Image = global::QuasaNex.Properties.Resources.SbisLogo;
            this.toolStripMenuSbis.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuSbis.Name = "toolStripMenuSbis";
            this.toolStripMenuSbis.Size = new System.Drawing.Size(132, 52);
            this.toolStripMenuSbis.Text = "Документы из СБИС";
            this.toolStripMenuSbis.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuSbis.ToolTipText = "Получение документов из системы СБИС (Saby Docs - документооборот с контрагентами" +
    ")\r\n";
            this.toolStripMenuSbis.Click += new System.EventHandler(this.toolStripMenuSbis_Click);
            // 
            // toolStripMenuSbisDownload
            // 
            this.toolStripMenuSbisDownload.Image = global::QuasaNex.Properties.Resources.Download_16x16;
            this.toolStripMenuSbisDownload.Name = "toolStripMenuSbisDownload";
            this.toolStripMenuSbisDownload.Size = new System.Drawing.Size(311, 26);
            this.toolStripMenuSbisDownload.Text = "Получить документы из СБИС (Saby Docs)";
            this.toolStripMenuSbisDownload.Click += new System.EventHandler(this.toolStripMenuSbisDownload_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(308, 6);
            // 
            // ToolStripMenuItemSbisConnect
            // 
            this.ToolStripMenuItemSbisConnect.Image = global::QuasaNex.Properties.Resources.Radio_16x16;
            this.ToolStripMenuItemSbisConnect.Name = "ToolStripMenuItemSbisConnect";
            this.ToolStripMenuItemSbisConnect.Size = new System.Drawing.Size(311, 26);
            this.ToolStripMenuItemSbisConnect.Text = "Подключение к СБИС (Saby Docs)";
            this.ToolStripMenuItemSbisConnect.Click += new System.EventHandler(this.ToolStripMenuItemSbisConnect_Click);
            // 
            // toolStripMenuScan
            // 
            this.toolStripMenuScan.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUpload,
            this.toolStripMenuItemScanSeparatorScan1,
            this.ToolStripMenuItemOutlookLoad,
            this.ToolStripMenuItemDossierPump,
            this.ToolStripMenuItemKomodo});
            this.toolStripMenuScan.Image = global::QuasaNex.Properties.Resources.doc_folder_32;
            this.toolStripMenuScan.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuScan.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuScan.Name = "toolStripMenuScan";
            this.toolStripMenuScan.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolStripMenuScan.Size = new System.Drawing.Size(159, 51);
            this.toolStripMenuScan.Text = "Скан-копии и документы";
            this.toolStripMenuScan.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuScan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuScan.ToolTipText = "Загрузка с диска файлов скан-копий и документов, выгруженных из различных систем " +
    "операторов ЭДО";
            this.toolStripMenuScan.Click += new System.EventHandler(this.toolStripMenuScan_Click);
            // 
            // toolStripMenuItemUpload
            // 
            this.toolStripMenuItemUpload.Image = global::QuasaNex.Properties.Resources.LoadFrom_16x16;
            this.toolStripMenuItemUpload.Name = "toolStripMenuItemUpload";
            this.toolStripMenuItemUpload.Size = new System.Drawing.Size(373, 26);
            this.toolStripMenuItemUpload.Text = "Загрузить документы из файлов на диске";
            this.toolStripMenuItemUpload.Click += new System.EventHandler(this.toolStripMenuItemUpload_Click);
            // 
            // toolStripMenuItemScanSeparatorScan1
            // 
            this.toolStripMenuItemScanSeparatorScan1.Name = "toolStripMenuItemScanSeparatorScan1";
            this.toolStripMenuItemScanSeparatorScan1.Size = new System.Drawing.Size(370, 6);
            this.toolStripMenuItemScanSeparatorScan1.Visible = false;
            // 
            // ToolStripMenuItemOutlookLoad
            // 
            this.ToolStripMenuItemOutlookLoad.Name = "ToolStripMenuItemOutlookLoad";
            this.ToolStripMenuItemOutlookLoad.Size = new System.Drawing.Size(373, 26);
            this.ToolStripMenuItemOutlookLoad.Text = "Загрузка сообщений Outlook";
            this.ToolStripMenuItemOutlookLoad.Visible = false;
            this.ToolStripMenuItemOutlookLoad.Click += new System.EventHandler(this.ToolStripMenuItemOutlookLoad_Click);
            // 
            // ToolStripMenuItemDossierPump
            // 
            this.ToolStripMenuItemDossierPump.Image = global::QuasaNex.Properties.Resources.Upload_16x16;
            this.ToolStripMenuItemDossierPump.Name = "ToolStripMenuItemDossierPump";
            this.ToolStripMenuItemDossierPump.Size = new System.Drawing.Size(373, 26);
            this.ToolStripMenuItemDossierPump.Text = "Загрузка э-документов из нескольких папок на диске";
            this.ToolStripMenuItemDossierPump.Click += new System.EventHandler(this.ToolStripMenuItemDossierPump_Click);
            // 
            // ToolStripMenuItemKomodo
            // 
            this.ToolStripMenuItemKomodo.Name = "ToolStripMenuItemKomodo";
            this.ToolStripMenuItemKomodo.Size = new System.Drawing.Size(373, 26);
            this.ToolStripMenuItemKomodo.Text = "Загрузка из файлов документов от оператора ЭДО";
            this.ToolStripMenuItemKomodo.Visible = false;
            this.ToolStripMenuItemKomodo.Click += new System.EventHandler(this.ToolStripMenuItemKomodo_Click);
            // 
            // toolStripMenuFindFiles
            // 
            this.toolStripMenuFindFiles.Image = global::QuasaNex.Properties.Resources.Find_32x32;
            this.toolStripMenuFindFiles.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuFindFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuFindFiles.Name = "toolStripMenuFindFiles";
            this.toolStripMenuFindFiles.Size = new System.Drawing.Size(122, 51);
            this.toolStripMenuFindFiles.Text = "Поиск документов";
            this.toolStripMenuFindFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuFindFiles.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuFindFiles.ToolTipText = "Поиск документов в базе данных";
            this.toolStripMenuFindFiles.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // toolStripMenuNsi
            // 
            this.toolStripMenuNsi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuInn,
            this.ToolStripMenuItemProfile,
            this.toolStripSeparator1,
            this.toolStripMenuItemKnd});
            this.toolStripMenuNsi.Image = global::QuasaNex.Properties.Resources.Information_32x32;
            this.toolStripMenuNsi.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuNsi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuNsi.Name = "toolStripMenuNsi";
            this.toolStripMenuNsi.Size = new System.Drawing.Size(94, 51);
            this.toolStripMenuNsi.Text = "Справочники";
            this.toolStripMenuNsi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuNsi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuNsi.Visible = false;
            // 
            // toolStripMenuInn
            // 
            this.toolStripMenuInn.Image = global::QuasaNex.Properties.Resources.BOContact2_16x16;
            this.toolStripMenuInn.Name = "toolStripMenuInn";
            this.toolStripMenuInn.Size = new System.Drawing.Size(265, 26);
            this.toolStripMenuInn.Text = "Организации и предприниматели";
            this.toolStripMenuInn.Click += new System.EventHandler(this.toolStripMenuInn_Click);
            // 
            // ToolStripMenuItemProfile
            // 
            this.ToolStripMenuItemProfile.Image = global::QuasaNex.Properties.Resources.Profiles_16x16;
            this.ToolStripMenuItemProfile.Name = "ToolStripMenuItemProfile";
            this.ToolStripMenuItemProfile.Size = new System.Drawing.Size(265, 26);
            this.ToolStripMenuItemProfile.Text = "Профили организаций";
            this.ToolStripMenuItemProfile.Click += new System.EventHandler(this.ToolStripMenuItemProfile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(262, 6);
            // 
            // toolStripMenuItemKnd
            // 
            this.toolStripMenuItemKnd.Image = global::QuasaNex.Properties.Resources.Bookmark_16x16;
            this.toolStripMenuItemKnd.Name = "toolStripMenuItemKnd";
            this.toolStripMenuItemKnd.Size = new System.Drawing.Size(265, 26);
            this.toolStripMenuItemKnd.Text = "Справочник КНД";
            this.toolStripMenuItemKnd.Click += new System.EventHandler(this.toolStripMenuItemKnd_Click);
            // 
            // toolStripMenuItemReports
            // 
            this.toolStripMenuItemReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDiadocRegistry});
            this.toolStripMenuItemReports.Image = global::QuasaNex.Properties.Resources.Reports32x32;
            this.toolStripMenuItemReports.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemReports.Name = "toolStripMenuItemReports";
            this.toolStripMenuItemReports.Size = new System.Drawing.Size(60, 51);
            this.toolStripMenuItemReports.Text = "Отчеты";
            this.toolStripMenuItemReports.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuItemReports.ToolTipText = "Отчеты по запросу пользователя";
            // 
            // toolStripMenuItemDiadocRegistry
            // 
            this.toolStripMenuItemDiadocRegistry.Name = "toolStripMenuItemDiadocRegistry";
            this.toolStripMenuItemDiadocRegistry.Size = new System.Drawing.Size(246, 22);
            this.toolStripMenuItemDiadocRegistry.Text = "Реестры документов из Диадок";
            this.toolStripMenuItemDiadocRegistry.ToolTipText = "Реестры документов из Диадок по организациям на обслуживании";
            this.toolStripMenuItemDiadocRegistry.Click += new System.EventHandler(this.toolStripMenuItemDiadocRegistry_Click);
            // 
            // toolStripMenuStat
            // 
            this.toolStripMenuStat.Image = global::QuasaNex.Properties.Resources.Chart_32x32;
            this.toolStripMenuStat.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuStat.Name = "toolStripMenuStat";
            this.toolStripMenuStat.Size = new System.Drawing.Size(80, 51);
            this.toolStripMenuStat.Text = "Статистика";
            this.toolStripMenuStat.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuStat.ToolTipText = "Статистические отчеты по документам архива";
            this.toolStripMenuStat.Click += new System.EventHandler(this.toolStripMenuStat_Click);
            // 
            // toolStripMenuOption
            // 
            this.toolStripMenuOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOptions,
            this.toolStripMenuProfiles,
            this.toolStripSeparator4,
            this.miCheckForUpdate,
            this.toolStripMenuItemLogs,
            this.toolStripMenuItem2,
            this.toolStripMenuItemLicentiat,
            this.toolStripSeparator11,
            this.toolStripMenuItemAboutSystem,
            this.tsmiAbout,
            this.miDebug});
            this.toolStripMenuOption.Image = global::QuasaNex.Properties.Resources.Properties_32x32;
            this.toolStripMenuOption.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuOption.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuOption.Name = "toolStripMenuOption";
            this.toolStripMenuOption.Size = new System.Drawing.Size(142, 51);
            this.toolStripMenuOption.Text = "Настройки и сведения";
            this.toolStripMenuOption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuOption.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuOption.ToolTipText = "Настройки и сведения";
            // 
            // toolStripMenuItemOptions
            // 
            this.toolStripMenuItemOptions.Image = global::QuasaNex.Properties.Resources.Properties_16x16;
            this.toolStripMenuItemOptions.Name = "toolStripMenuItemOptions";
            this.toolStripMenuItemOptions.Size = new System.Drawing.Size(274, 26);
            this.toolStripMenuItemOptions.Text = "Настройки";
            this.toolStripMenuItemOptions.Click += new System.EventHandler(this.toolStripMenuOption_Click);
            // 
            // toolStripMenuProfiles
            // 
            this.toolStripMenuProfiles.Image = global::QuasaNex.Properties.Resources.Profiles_16x16;
            this.toolStripMenuProfiles.Name = "toolStripMenuProfiles";
            this.toolStripMenuProfiles.Size = new System.Drawing.Size(274, 26);
            this.toolStripMenuProfiles.Text = "Профили организаций";
            this.toolStripMenuProfiles.Visible = false;
            this.toolStripMenuProfiles.Click += new System.EventHandler(this.ToolStripMenuItemProfile_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(271, 6);
            // 
            // miCheckForUpdate
            // 
            this.miCheckForUpdate.Image = global::QuasaNex.Properties.Resources.Recurrence_16x16;
            this.miCheckForUpdate.Name = "miCheckForUpdate";
            this.miCheckForUpdate.Size = new System.Drawing.Size(274, 26);
            this.miCheckForUpdate.Text = "Проверить наличие обновления";
            this.miCheckForUpdate.Click += new System.EventHandler(this.miCheckForUpdate_Click);
            // 
            // toolStripMenuItemLogs
            // 
            this.toolStripMenuItemLogs.Image = global::QuasaNex.Properties.Resources.BOReport_16x16;
            this.toolStripMenuItemLogs.Name = "toolStripMenuItemLogs";
            this.toolStripMenuItemLogs.Size = new System.Drawing.Size(274, 26);
            this.toolStripMenuItemLogs.Text = "Создать отчет о работе программы";
            this.toolStripMenuItemLogs.Click += new System.EventHandler(this.toolStripMenuItemLogs_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(271, 6);
            // 
            // toolStripMenuItemLicentiat
            // 
            this.toolStripMenuItemLicentiat.Image = global::QuasaNex.Properties.Resources.License_manager_icon16x16;
            this.toolStripMenuItemLicentiat.Name = "toolStripMenuItemLicentiat";
            this.toolStripMenuItemLicentiat.Size = new System.Drawing.Size(274, 26);
            this.toolStripMenuItemLicentiat.Text = "Лицензии на программу";
            this.toolStripMenuItemLicentiat.Click += new System.EventHandler(this.toolStripMenuItemLicentiat_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(271, 6);
            // 
            // toolStripMenuItemAboutSystem
            // 
            this.toolStripMenuItemAboutSystem.Image = global::QuasaNex.Properties.Resources.OperatingSystem_16x16;
            this.toolStripMenuItemAboutSystem.Name = "toolStripMenuItemAboutSystem";
            this.toolStripMenuItemAboutSystem.Size = new System.Drawing.Size(274, 26);
            this.toolStripMenuItemAboutSystem.Text = "О системе";
            this.toolStripMenuItemAboutSystem.Click += new System.EventHandler(this.toolStripMenuItemAboutSystem_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(274, 26);
            this.tsmiAbout.Text = "О программе";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // miDebug
            // 
            this.miDebug.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemClearInfoCertToDoc,
            this.toolStripMenuItem4,
            this.ToolStripMenuItemWatchFactsExport,
            this.ToolStripMenuItemBadAttitude,
            this.miUserPermission,
            this.автоблокировкаПользователейToolStripMenuItem,
            this.формаПравилДляНоменклатурыДелToolStripMenuItem});
            this.miDebug.Name = "miDebug";
            this.miDebug.Size = new System.Drawing.Size(274, 26);
            this.miDebug.Text = "Отладка";
            this.miDebug.Visible = false;
            // 
            // ToolStripMenuItemClearInfoCertToDoc
            // 
            this.ToolStripMenuItemClearInfoCertToDoc.Name = "ToolStripMenuItemClearInfoCertToDoc";
            this.ToolStripMenuItemClearInfoCertToDoc.Size = new System.Drawing.Size(295, 22);
            this.ToolStripMenuItemClearInfoCertToDoc.Text = "Очистка сведений об ЭЦП в документах";
            this.ToolStripMenuItemClearInfoCertToDoc.Click += new System.EventHandler(this.ToolStripMenuItemClearInfoCertToDoc_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCreateTestAppBackgroundTask,
            this.miShowListAppBackgroundTasks});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(295, 22);
            this.toolStripMenuItem4.Text = "Фоновые задачи";
            // 
            // miCreateTestAppBackgroundTask
            // 
            this.miCreateTestAppBackgroundTask.Name = "miCreateTestAppBackgroundTask";
            this.miCreateTestAppBackgroundTask.Size = new System.Drawing.Size(211, 22);
            this.miCreateTestAppBackgroundTask.Text = "Создать фоновую задачу";
            this.miCreateTestAppBackgroundTask.Click += new System.EventHandler(this.создатьФоновуюЗадачуToolStripMenuItem_Click);
            // 
            // miShowListAppBackgroundTasks
            // 
            this.miShowListAppBackgroundTasks.Name = "miShowListAppBackgroundTasks";
            this.miShowListAppBackgroundTasks.Size = new System.Drawing.Size(211, 22);
            this.miShowListAppBackgroundTasks.Text = "Список фоновых задач";
            this.miShowListAppBackgroundTasks.Click += new System.EventHandler(this.списокФоновыхЗадачToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemWatchFactsExport
            // 
            this.ToolStripMenuItemWatchFactsExport.Name = "ToolStripMenuItemWatchFactsExport";
            this.ToolStripMenuItemWatchFactsExport.Size = new System.Drawing.Size(295, 22);
            this.ToolStripMenuItemWatchFactsExport.Text = "Список событий";
            this.ToolStripMenuItemWatchFactsExport.Click += new System.EventHandler(this.ToolStripMenuItemWatchFactsExport_Click);
            // 
            // ToolStripMenuItemBadAttitude
            // 
            this.ToolStripMenuItemBadAttitude.Name = "ToolStripMenuItemBadAttitude";
            this.ToolStripMenuItemBadAttitude.Size = new System.Drawing.Size(295, 22);
            this.ToolStripMenuItemBadAttitude.Text = "Отношение к номенклатуре";
            this.ToolStripMenuItemBadAttitude.Click += new System.EventHandler(this.ToolStripMenuItemBadAttitude_Click);
            // 
            // miUserPermission
            // 
            this.miUserPermission.Name = "miUserPermission";
            this.miUserPermission.Size = new System.Drawing.Size(295, 22);
            this.miUserPermission.Text = "Список прав пользователя";
            this.miUserPermission.Click += new System.EventHandler(this.miUserPermission_Click);
            // 
            // автоблокировкаПользователейToolStripMenuItem
            // 
            this.автоблокировкаПользователейToolStripMenuItem.Name = "автоблокировкаПользователейToolStripMenuItem";
            this.автоблокировкаПользователейToolStripMenuItem.Size = new System.Drawing.Size(295, 22);
            this.автоблокировкаПользователейToolStripMenuItem.Text = "Автоблокировка пользователей";
            this.автоблокировкаПользователейToolStripMenuItem.Click += new System.EventHandler(this.автоблокировкаПользователейToolStripMenuItem_Click);
            // 
            // формаПравилДляНоменклатурыДелToolStripMenuItem
            // 
            this.формаПравилДляНоменклатурыДелToolStripMenuItem.Name = "формаПравилДляНоменклатурыДелToolStripMenuItem";
            this.формаПравилДляНоменклатурыДелToolStripMenuItem.Size = new System.Drawing.Size(295, 22);
            this.формаПравилДляНоменклатурыДелToolStripMenuItem.Text = "Форма правил для номенклатуры дел";
            this.формаПравилДляНоменклатурыДелToolStripMenuItem.Click += new System.EventHandler(this.формаПравилДляНоменклатурыДелToolStripMenuItem_Click_1);
            // 
            // toolStripMenuTaxCom
            // 
            this.toolStripMenuTaxCom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getTaxComDocsToolStripMenuItem});
            this.toolStripMenuTaxCom.Enabled = false;
            this.toolStripMenuTaxCom.Image = global::QuasaNex.Properties.Resources.taxcom32;
            this.toolStripMenuTaxCom.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuTaxCom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuTaxCom.Name = "toolStripMenuTaxCom";
            this.toolStripMenuTaxCom.Size = new System.Drawing.Size(146, 51);
            this.toolStripMenuTaxCom.Text = "Документы из Такском";
            this.toolStripMenuTaxCom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuTaxCom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripMenuTaxCom.Visible = false;
            // 
            // getTaxComDocsToolStripMenuItem
            // 
            this.getTaxComDocsToolStripMenuItem.Image = global::QuasaNex.Properties.Resources.Download_16x16;
            this.getTaxComDocsToolStripMenuItem.Name = "getTaxComDocsToolStripMenuItem";
            this.getTaxComDocsToolStripMenuItem.Size = new System.Drawing.Size(260, 26);
            this.getTaxComDocsToolStripMenuItem.Text = "Получить документы из Такском";
            this.getTaxComDocsToolStripMenuItem.Click += new System.EventHandler(this.getTaxComDocsToolStripMenuItem_Click);
            // 
            // toolStripTextBoxCurrentProfileName
            // 
            this.toolStripTextBoxCurrentProfileName.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toolStripTextBoxCurrentProfileName.Name = "toolStripTextBoxCurrentProfileName";
            this.toolStripTextBoxCurrentProfileName.ReadOnly = true;
            this.toolStripTextBoxCurrentProfileName.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxCurrentProfileName.Text = "Профиль";
            this.toolStripTextBoxCurrentProfileName.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolStripTextBoxCurrentProfileName.Visible = false;
            // 
            // ToolStripMenuItemManagement
            // 
            this.ToolStripMenuItemManagement.Name = "ToolStripMenuItemManagement";
            this.ToolStripMenuItemManagement.Size = new System.Drawing.Size(32, 19);
            // 
            // ToolStripMenuItemUsers
            // 
            this.ToolStripMenuItemUsers.Name = "ToolStripMenuItemUsers";
            this.ToolStripMenuItemUsers.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemUsers.Text = "Пользователи";
            this.ToolStripMenuItemUsers.Click += new System.EventHandler(this.ToolStripMenuItemUsers_Click);
            // 
            // panelHierarchy
            // 
            this.panelHierarchy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHierarchy.Controls.Add(this.treeViewMain);
            this.panelHierarchy.Controls.Add(this.panel2);
            this.panelHierarchy.Controls.Add(this.toolStrip1);
            this.panelHierarchy.Controls.Add(this.panel3);
            this.panelHierarchy.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelHierarchy.Location = new System.Drawing.Point(0, 58);
            this.panelHierarchy.Name = "panelHierarchy";
            this.panelHierarchy.Size = new System.Drawing.Size(288, 619);
            this.panelHierarchy.TabIndex = 0;
            // 
            // treeViewMain
            // 
            this.treeViewMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMain.FullRowSelect = true;
            this.treeViewMain.HideSelection = false;
            this.treeViewMain.ImageIndex = 0;
            this.treeViewMain.ImageList = this.treeViewImageList;
            this.treeViewMain.Location = new System.Drawing.Point(0, 114);
            this.treeViewMain.Name = "treeViewMain";
            this.treeViewMain.SelectedImageIndex = 0;
            this.treeViewMain.ShowNodeToolTips = true;
            this.treeViewMain.Size = new System.Drawing.Size(286, 503);
            this.treeViewMain.TabIndex = 0;
            this.treeViewMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMain_AfterSelect);
            this.treeViewMain.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewMain_NodeMouseClick);
            this.treeViewMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewMain_KeyDown);
            this.treeViewMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewMain_MouseClick);
            // 
            // treeViewImageList
            // 
            this.treeViewImageList.Images.AddStrip(new System.Drawing.Bitmap(16 * 2, 16)); // blank images
            this.treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.treeViewImageList.Images.SetKeyName(0, "Open_16x16.png");
            this.treeViewImageList.Images.SetKeyName(1, "Project_16x16.png");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnTreeSearchNext);
            this.panel2.Controls.Add(this.btnTreeSearchClear);
            this.panel2.Controls.Add(this.btnTreeSearch);
            this.panel2.Controls.Add(this.tbTreeSearch);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 82);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(286, 32);
            this.panel2.TabIndex = 7;
            // 
            // btnTreeSearchNext
            // 
            this.btnTreeSearchNext.Enabled = false;
            this.btnTreeSearchNext.Image = global::QuasaNex.Properties.Resources.Purple_up_arrow16x16;
            this.btnTreeSearchNext.Location = new System.Drawing.Point(226, 4);
            this.btnTreeSearchNext.Name = "btnTreeSearchNext";
            this.btnTreeSearchNext.Size = new System.Drawing.Size(23, 23);
            this.btnTreeSearchNext.TabIndex = 3;
            this.btnTreeSearchNext.UseVisualStyleBackColor = true;
            this.btnTreeSearchNext.Click += new System.EventHandler(this.btnTreeSearchNext_Click);
            // 
            // btnTreeSearchClear
            // 
            this.btnTreeSearchClear.Image = global::QuasaNex.Properties.Resources.Close_16x16;
            this.btnTreeSearchClear.Location = new System.Drawing.Point(255, 4);
            this.btnTreeSearchClear.Name = "btnTreeSearchClear";
            this.btnTreeSearchClear.Size = new System.Drawing.Size(23, 23);
            this.btnTreeSearchClear.TabIndex = 2;
            this.btnTreeSearchClear.UseVisualStyleBackColor = true;
            this.btnTreeSearchClear.Click += new System.EventHandler(this.btnTreeSearchClear_Click);
            // 
            // btnTreeSearch
            // 
            this.btnTreeSearch.Image = global::QuasaNex.Properties.Resources.Purple_down_arrow16x16;
            this.btnTreeSearch.Location = new System.Drawing.Point(197, 4);
            this.btnTreeSearch.Name = "btnTreeSearch";
            this.btnTreeSearch.Size = new System.Drawing.Size(23, 23);
            this.btnTreeSearch.TabIndex = 1;
            this.btnTreeSearch.UseVisualStyleBackColor = true;
            this.btnTreeSearch.Click += new System.EventHandler(this.btnTreeSearch_Click);
            // 
            // tbTreeSearch
            // 
            this.tbTreeSearch.Location = new System.Drawing.Point(3, 6);
            this.tbTreeSearch.Name = "tbTreeSearch";
            this.tbTreeSearch.Size = new System.Drawing.Size(188, 20);
            this.tbTreeSearch.TabIndex = 0;
            this.tbTreeSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbTreeSearch_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.toolStripSeparator2,
            this.tsbExpand,
            this.tsbCollapse,
            this.toolStripSeparator5,
            this.toolStripButtonPackageView,
            this.toolStripSeparator9,
            this.toolStripButtonDepartmentView,
            this.toolStripSeparator6});
            this.toolStrip1.Location = new System.Drawing.Point(0, 55);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(286, 27);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = global::QuasaNex.Properties.Resources.Refresh_16x16;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(24, 24);
            this.tsbRefresh.Text = "toolStripButton1";
            this.tsbRefresh.ToolTipText = "Обновить список (F5)";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbExpand
            // 
            this.tsbExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExpand.Image = global::QuasaNex.Properties.Resources.unfold_all_16;
            this.tsbExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExpand.Name = "tsbExpand";
            this.tsbExpand.Size = new System.Drawing.Size(24, 24);
            this.tsbExpand.Text = "toolStripButton1";
            this.tsbExpand.ToolTipText = "Развернуть узел и все вложенные узлы";
            this.tsbExpand.Click += new System.EventHandler(this.tsbExpand_Click);
            // 
            // tsbCollapse
            // 
            this.tsbCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCollapse.Image = global::QuasaNex.Properties.Resources.collapse_all_16;
            this.tsbCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCollapse.Name = "tsbCollapse";
            this.tsbCollapse.Size = new System.Drawing.Size(24, 24);
            this.tsbCollapse.Text = "toolStripButton1";
            this.tsbCollapse.ToolTipText = "Свернуть узел";
            this.tsbCollapse.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonPackageView
            // 
            this.toolStripButtonPackageView.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonPackageView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPackageView.Image = global::QuasaNex.Properties.Resources.shopping_bag;
            this.toolStripButtonPackageView.Name = "toolStripButtonPackageView";
            this.toolStripButtonPackageView.Size = new System.Drawing.Size(24, 24);
            this.toolStripButtonPackageView.Text = "toolStripButtonPackageView";
            this.toolStripButtonPackageView.ToolTipText = "Показывать в списке пакеты документов";
            this.toolStripButtonPackageView.Click += new System.EventHandler(this.toolStripButtonPackageView_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonDepartmentView
            // 
            this.toolStripButtonDepartmentView.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonDepartmentView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDepartmentView.Image = global::QuasaNex.Properties.Resources.Branch16x16;
            this.toolStripButtonDepartmentView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDepartmentView.Name = "toolStripButtonDepartmentView";
            this.toolStripButtonDepartmentView.Size = new System.Drawing.Size(24, 24);
            this.toolStripButtonDepartmentView.Text = "toolStripButton1";
            this.toolStripButtonDepartmentView.ToolTipText = "Показывать в списке организации с подразделениями";
            this.toolStripButtonDepartmentView.Click += new System.EventHandler(this.toolStripButtonDepartmentView_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cbTreeViewMode);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(286, 55);
            this.panel3.TabIndex = 3;
            // 
            // cbTreeViewMode
            // 
            this.cbTreeViewMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbTreeViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTreeViewMode.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbTreeViewMode.FormattingEnabled = true;
            this.cbTreeViewMode.Items.AddRange(new object[] {
            "Организация/Год/Квартал/Контрагент ",
            "Организация/Контрагент/Год/Квартал",
            "Год/Квартал/Организация/Контрагент",
            "Последние загруженные документы"});
            this.cbTreeViewMode.Location = new System.Drawing.Point(3, 25);
            this.cbTreeViewMode.Name = "cbTreeViewMode";
            this.cbTreeViewMode.Size = new System.Drawing.Size(282, 23);
            this.cbTreeViewMode.TabIndex = 1;
            this.cbTreeViewMode.SelectedIndexChanged += new System.EventHandler(this.cbTreeViewMode_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(0, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Иерархия папок архива документов:";
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(288, 58);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 619);
            this.splitter.TabIndex = 8;
            this.splitter.TabStop = false;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslCurrentConnectionName,
            this.tssLabel1,
            this.tssLabel2,
            this.tssLabel3,
            this.tssLabel4,
            this.tsslRichInfo});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip.Location = new System.Drawing.Point(0, 677);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1233, 25);
            this.statusStrip.TabIndex = 10;
            this.statusStrip.Text = "statusStrip1";
            // 
            // tsslCurrentConnectionName
            // 
            this.tsslCurrentConnectionName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(250)))), ((int)(((byte)(240)))));
            this.tsslCurrentConnectionName.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.tsslCurrentConnectionName.Name = "tsslCurrentConnectionName";
            this.tsslCurrentConnectionName.Size = new System.Drawing.Size(4, 20);
            // 
            // tssLabel1
            // 
            this.tssLabel1.Image = global::QuasaNex.Properties.Resources.TreeView_16x16;
            this.tssLabel1.Name = "tssLabel1";
            this.tssLabel1.Size = new System.Drawing.Size(49, 20);
            this.tssLabel1.Text = "<1>";
            // 
            // tssLabel2
            // 
            this.tssLabel2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.tssLabel2.Name = "tssLabel2";
            this.tssLabel2.Size = new System.Drawing.Size(33, 20);
            this.tssLabel2.Text = "<2>";
            // 
            // tssLabel3
            // 
            this.tssLabel3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.tssLabel3.Name = "tssLabel3";
            this.tssLabel3.Size = new System.Drawing.Size(33, 20);
            this.tssLabel3.Text = "<3>";
            // 
            // tssLabel4
            // 
            this.tssLabel4.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.tssLabel4.Name = "tssLabel4";
            this.tssLabel4.Size = new System.Drawing.Size(33, 20);
            this.tssLabel4.Text = "<4>";
            // 
            // tsslRichInfo
            // 
            this.tsslRichInfo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.tsslRichInfo.DoubleClickEnabled = true;
            this.tsslRichInfo.Name = "tsslRichInfo";
            this.tsslRichInfo.Size = new System.Drawing.Size(118, 20);
            this.tsslRichInfo.Text = "toolStripStatusLabel1";
            this.tsslRichInfo.Visible = false;
            this.tsslRichInfo.DoubleClick += new System.EventHandler(this.tsslRichInfo_DoubleClick);
            // 
            // panelDocumentBand
            // 
            this.panelDocumentBand.BackColor = System.Drawing.SystemColors.Control;
            this.panelDocumentBand.BackgroundImage = global::QuasaNex.Properties.Resources.main_background;
            this.panelDocumentBand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDocumentBand.Controls.Add(this.toolStrip2);
            this.panelDocumentBand.Controls.Add(this.panelOption);
            this.panelDocumentBand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDocumentBand.Location = new System.Drawing.Point(291, 58);
            this.panelDocumentBand.Name = "panelDocumentBand";
            this.panelDocumentBand.Size = new System.Drawing.Size(942, 619);
            this.panelDocumentBand.TabIndex = 1;
            this.panelDocumentBand.Paint += new System.Windows.Forms.PaintEventHandler(this.panelDocumentBand_Paint);
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.FloralWhite;
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonDocSource,
            this.toolStripSplitButtonRoute});
            this.toolStrip2.Location = new System.Drawing.Point(0, 31);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(943, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            this.toolStrip2.Visible = false;
            // 
            // toolStripSplitButtonDocSource
            // 
            this.toolStripSplitButtonDocSource.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonDocSource.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemDiadoc,
            this.ToolStripMenuItemSbis,
            this.ToolStripMenuItemScan});
            this.toolStripSplitButtonDocSource.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonDocSource.Image")));
            this.toolStripSplitButtonDocSource.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonDocSource.Name = "toolStripSplitButtonDocSource";
            this.toolStripSplitButtonDocSource.Size = new System.Drawing.Size(138, 22);
            this.toolStripSplitButtonDocSource.Text = "Источник документа";
            this.toolStripSplitButtonDocSource.Click += new System.EventHandler(this.toolStripSplitButtonDocSource_Click);
            // 
            // ToolStripMenuItemDiadoc
            // 
            this.ToolStripMenuItemDiadoc.Checked = true;
            this.ToolStripMenuItemDiadoc.CheckOnClick = true;
            this.ToolStripMenuItemDiadoc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemDiadoc.Name = "ToolStripMenuItemDiadoc";
            this.ToolStripMenuItemDiadoc.Size = new System.Drawing.Size(257, 22);
            this.ToolStripMenuItemDiadoc.Text = "Документы Диадок";
            this.ToolStripMenuItemDiadoc.CheckStateChanged += new System.EventHandler(this.ToolStripMenuItemFlow_CheckStateChanged);
            // 
            // ToolStripMenuItemSbis
            // 
            this.ToolStripMenuItemSbis.Checked = true;
            this.ToolStripMenuItemSbis.CheckOnClick = true;
            this.ToolStripMenuItemSbis.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemSbis.Name = "ToolStripMenuItemSbis";
            this.ToolStripMenuItemSbis.Size = new System.Drawing.Size(257, 22);
            this.ToolStripMenuItemSbis.Text = "Документы СБИС";
            this.ToolStripMenuItemSbis.CheckStateChanged += new System.EventHandler(this.ToolStripMenuItemFlow_CheckStateChanged);
            // 
            // ToolStripMenuItemScan
            // 
            this.ToolStripMenuItemScan.Checked = true;
            this.ToolStripMenuItemScan.CheckOnClick = true;
            this.ToolStripMenuItemScan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemScan.Name = "ToolStripMenuItemScan";
            this.ToolStripMenuItemScan.Size = new System.Drawing.Size(257, 22);
            this.ToolStripMenuItemScan.Text = "Скан-копии и документы с диска";
            this.ToolStripMenuItemScan.CheckStateChanged += new System.EventHandler(this.ToolStripMenuItemFlow_CheckStateChanged);
            // 
            // toolStripSplitButtonRoute
            // 
            this.toolStripSplitButtonRoute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButtonRoute.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemInbound,
            this.ToolStripMenuItemOutbound,
            this.ToolStripMenuItemInner});
            this.toolStripSplitButtonRoute.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonRoute.Image")));
            this.toolStripSplitButtonRoute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonRoute.Name = "toolStripSplitButtonRoute";
            this.toolStripSplitButtonRoute.Size = new System.Drawing.Size(218, 22);
            this.toolStripSplitButtonRoute.Text = "Входящие/Исходящие/Внутренние";
            this.toolStripSplitButtonRoute.Click += new System.EventHandler(this.toolStripSplitButtonDocSource_Click);
            // 
            // ToolStripMenuItemInbound
            // 
            this.ToolStripMenuItemInbound.Checked = true;
            this.ToolStripMenuItemInbound.CheckOnClick = true;
            this.ToolStripMenuItemInbound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemInbound.Name = "ToolStripMenuItemInbound";
            this.ToolStripMenuItemInbound.Size = new System.Drawing.Size(139, 22);
            this.ToolStripMenuItemInbound.Text = "Входящие";
            this.ToolStripMenuItemInbound.CheckStateChanged += new System.EventHandler(this.ToolStripMenuItemFlow_CheckStateChanged);
            // 
            // ToolStripMenuItemOutbound
            // 
            this.ToolStripMenuItemOutbound.Checked = true;
            this.ToolStripMenuItemOutbound.CheckOnClick = true;
            this.ToolStripMenuItemOutbound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemOutbound.Name = "ToolStripMenuItemOutbound";
            this.ToolStripMenuItemOutbound.Size = new System.Drawing.Size(139, 22);
            this.ToolStripMenuItemOutbound.Text = "Исходящие";
            this.ToolStripMenuItemOutbound.CheckStateChanged += new System.EventHandler(this.ToolStripMenuItemFlow_CheckStateChanged);
            // 
            // ToolStripMenuItemInner
            // 
            this.ToolStripMenuItemInner.Checked = true;
            this.ToolStripMenuItemInner.CheckOnClick = true;
            this.ToolStripMenuItemInner.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolStripMenuItemInner.Name = "ToolStripMenuItemInner";
            this.ToolStripMenuItemInner.Size = new System.Drawing.Size(139, 22);
            this.ToolStripMenuItemInner.Text = "Внутренние";
            this.ToolStripMenuItemInner.Click += new System.EventHandler(this.ToolStripMenuItemFlow_CheckStateChanged);
            // 
            // panelOption
            // 
            this.panelOption.BackColor = System.Drawing.Color.FloralWhite;
            this.panelOption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOption.Controls.Add(this.label4);
            this.panelOption.Controls.Add(this.comboBoxAnnuled);
            this.panelOption.Controls.Add(this.label3);
            this.panelOption.Controls.Add(this.comboBoxDocSource);
            this.panelOption.Controls.Add(this.label2);
            this.panelOption.Controls.Add(this.comboBoxRoute);
            this.panelOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOption.Location = new System.Drawing.Point(0, 0);
            this.panelOption.Name = "panelOption";
            this.panelOption.Size = new System.Drawing.Size(940, 31);
            this.panelOption.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(652, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(142, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Аннулирование документа\r\n";
            // 
            // comboBoxAnnuled
            // 
            this.comboBoxAnnuled.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAnnuled.FormattingEnabled = true;
            this.comboBoxAnnuled.Items.AddRange(new object[] {
            "Все",
            "Аннулированные",
            "Неаннулированные"});
            this.comboBoxAnnuled.Location = new System.Drawing.Point(800, 4);
            this.comboBoxAnnuled.Name = "comboBoxAnnuled";
            this.comboBoxAnnuled.Size = new System.Drawing.Size(131, 21);
            this.comboBoxAnnuled.TabIndex = 5;
            this.comboBoxAnnuled.SelectedIndexChanged += new System.EventHandler(this.comboBoxRoute_SelectedIndexChanged);
            this.comboBoxAnnuled.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxRoute_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Источник документа";
            // 
            // comboBoxDocSource
            // 
            this.comboBoxDocSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocSource.DropDownWidth = 210;
            this.comboBoxDocSource.FormattingEnabled = true;
            this.comboBoxDocSource.Items.AddRange(new object[] {
            "(Нет фильтра)",
            "Документы из Диадок",
            "Документы из Saby/СБИС",
            "Документы с диска/Скан-копии"});
            this.comboBoxDocSource.Location = new System.Drawing.Point(132, 4);
            this.comboBoxDocSource.Name = "comboBoxDocSource";
            this.comboBoxDocSource.Size = new System.Drawing.Size(131, 21);
            this.comboBoxDocSource.TabIndex = 2;
            this.comboBoxDocSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxRoute_SelectedIndexChanged);
            this.comboBoxDocSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxRoute_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(279, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Входящие/Исходящие/Внутренние";
            // 
            // comboBoxRoute
            // 
            this.comboBoxRoute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRoute.FormattingEnabled = true;
            this.comboBoxRoute.Items.AddRange(new object[] {
            "(Нет фильтра)",
            "Входящие",
            "Исходящие",
            "Внутренние",
            "Не определено"});
            this.comboBoxRoute.Location = new System.Drawing.Point(470, 4);
            this.comboBoxRoute.Name = "comboBoxRoute";
            this.comboBoxRoute.Size = new System.Drawing.Size(131, 21);
            this.comboBoxRoute.TabIndex = 4;
            this.comboBoxRoute.SelectedIndexChanged += new System.EventHandler(this.comboBoxRoute_SelectedIndexChanged);
            this.comboBoxRoute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxRoute_KeyDown);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1233, 702);
            this.Controls.Add(this.panelDocumentBand);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panelHierarchy);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripMain;
            this.MinimumSize = new System.Drawing.Size(500, 294);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Баланс-2:  Архив ЭДО";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown_1);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.panelHierarchy.ResumeLayout(false);
            this.panelHierarchy.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelDocumentBand.ResumeLayout(false);
            this.panelDocumentBand.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panelOption.ResumeLayout(false);
            this.panelOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
