/*
 * Shows one correspondence message, looked up by a flow id through ControllerReviewCabinetCB, as a
 * two-tab card. The first tab holds read-only header fields bound to bsReview and a grid of the
 * message's files. The second tab lists receipts, each with its own details and file grid, and is
 * removed when there are none. Load must run before anything that touches the controller: it
 * builds the controller, sets the binding sources, binds the fields, then applies the confidential
 * flag. A file row can be saved to disk from either grid, or decrypted into a new row through
 * DBWriter, and the confidential toggle writes back through the controller.
 */
using NLog;
using RENBERIO.QuasaNex.CabinetCBR.Exchange;
using RalleRo.Data.Factories.FactMedia;
using RalleRo.Data.Factories.Security;
using QuasaNex.Core;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Domain.Items.CabinetCB;
using QuasaNex.Domain.Items.Security.Perm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.Cabinet_CB
{
    public class DocCardBankRossiiForm : Form
    {
        /// <summary>
        /// Passed to the controller when Load creates it; the parameterless constructor leaves it
        /// at zero.
        /// </summary>
        private readonly long flowId;
        /// <summary>
        /// Null until Load runs, so LoadData, isConfidential and the decrypt path must not be
        /// reached before the form has loaded.
        /// </summary>
        private ControllerReviewCabinetCB controller;
        private readonly Logger _logger;
        /// <summary>
        /// Cache filled lazily by defCellStyles; redCellStyles fills rcs from it in the same way.
        /// </summary>
        private DataGridViewCellStyle[] dcs;
        private DataGridViewCellStyle[] rcs;
        private IList<ReviewFileInfo> receptFiles;

        private IContainer components;
        private TabControl TC;
        private TabPage pgFiles;
        private TabPage pgReceipts;
        private BindingSource bsReceipt;
        private BindingSource bsReceiptFiles;
        private BindingSource bsReviewFiles;
        private BindingSource bsReview;
        private SplitContainer splitContainer1;
        private DataGridView gvReceipts;
        private SplitContainer splitContainer2;
        private TopPanel topPanel2;
        private TextBox tbReceipt;
        private Label label4;
        private TextBox tbReceiptStatus;
        private TextBox tbReceiptMessage;
        private TextBox tbReceiptReceiveDate;
        private TextBox tbReceiptStatusDate;
        private Label label5;
        private Label label7;
        private Label label11;
        private Label label12;
        private DataGridView gvReceiptsFiles;
        private DataGridViewTextBoxColumn clReceiptID;
        private DataGridViewTextBoxColumn clReceiptFile;
        private DataGridViewTextBoxColumn clReceiptDescr;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private SplitContainer splitContainer3;
        private TopPanel topPanel1;
        private TextBox tbDocID;
        private Label label3;
        private TextBox tbType;
        private TextBox tbText;
        private TextBox tbDocDate;
        private TextBox tbDocTitle;
        private TextBox tbTask;
        private TextBox tbDocNo;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label6;
        private Label label2;
        private Label label1;
        private DataGridView gvFiles;
        private DataGridViewTextBoxColumn clReceipt;
        private TextBox tbGroupID;
        private Label label14;
        private TextBox tbCorelationID;
        private Label label13;
        private TextBox tbUpdDate;
        private Label label15;
        private TextBox tbStatus;
        private Label label16;
        private GroupBox groupBox1;
        private TextBox tbSenderOGRN;
        private Label label17;
        private TextBox tbSenderINN;
        private Label lbINN;
        private TextBox tbDivisionCode;
        private Label label20;
        private TextBox tbRegNum;
        private Label label19;
        private TextBox tbBIK;
        private Label label18;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn colSize;
        private ContextMenuStrip localMenu;
        private ToolStripMenuItem miUpload;
        private ToolStripMenuItem miEncode;
        private Button btConf;
        private Label lbConfident;

        public DocCardBankRossiiForm()
        {
            InitializeComponent();
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist and the logger is set
        /// before flowId is stored.
        /// </summary>
        public DocCardBankRossiiForm(long flowId) : this()
        {
            controller = null;
            this.flowId = flowId;
        }

        private ControllerReviewCabinetCB createController()
        {
            return new ControllerReviewCabinetCB(flowId);
        }

        /// <summary>
        /// Order matters here: the binding sources need the controller's data before LoadData binds
        /// text boxes to them. The flag is set only after that, because isConfidential reads
        /// bsReview.Current. When Current is the same record, the value equals what it already
        /// holds, so the setter only refreshes the button and label and saves nothing. The title
        /// prefix is added each time Load runs.
        /// </summary>
        private void DocCardBankRossii_Load(object sender, EventArgs e)
        {
            this.Text = string.Format("{0}. {1}", "Переписка в ЛК Банка России", this.Text);
            TC.SelectedTab = pgFiles;
            controller = createController();
            bsReview.DataSource = controller.reviewCabinetCB;
            bsReceipt.DataSource = controller.Receipts;

            LoadData();
            isConfidential = controller.reviewCabinetCB.Confidential;
            PermBamkRossii perm = new PermBamkRossii(SecContext.Obj.CurrentUser);
            btConf.Enabled = perm.enableCBRConfident;

        }

        /// <summary>
        /// Builds one style per gvFiles column: a clone of the grid default with the column's own
        /// settings laid over it. For colSize the entry gains right alignment, the "### ### ###"
        /// format and a right padding of 5, while columns with no own settings keep the grid
        /// default unchanged.
        /// </summary>
        private DataGridViewCellStyle[] defCellStyles
        {
            get
            {
                if (dcs == null)
                {
                    IList<DataGridViewCellStyle> csl = new List<DataGridViewCellStyle>();
                    for (int i = 0; i < gvFiles.Columns.Count; i++)
                    {
                        DataGridViewCellStyle ncs = gvFiles.DefaultCellStyle.Clone();
                        copyCellStyleProps(gvFiles.Columns[i].DefaultCellStyle, ncs);
                        csl.Add(ncs);
                    }
                    dcs = csl.ToArray();
                }
                return dcs;
            }
        }

        /// <summary>
        /// Copies only the properties the source has actually set (a non-empty colour, a non-NotSet
        /// alignment or wrap, a non-empty format or padding), so unset column values never wipe the
        /// grid defaults held in dst. Font and NullValue are not copied.
        /// </summary>
        private void copyCellStyleProps(DataGridViewCellStyle src, DataGridViewCellStyle dst)
        {
            if (Color.Empty != src.BackColor) { dst.BackColor = src.BackColor; }
            if (Color.Empty != src.ForeColor) { dst.ForeColor = src.ForeColor; }
            if (Color.Empty != src.SelectionBackColor) { dst.SelectionBackColor = src.SelectionBackColor; }
            if (Color.Empty != src.SelectionForeColor) { dst.SelectionForeColor = src.SelectionForeColor; }
            if (DataGridViewContentAlignment.NotSet != src.Alignment) { dst.Alignment = src.Alignment; }
            if (!string.IsNullOrEmpty(src.Format)) { dst.Format = src.Format; }
            if (DataGridViewTriState.NotSet != src.WrapMode) { dst.WrapMode = src.WrapMode; }
            if (Padding.Empty != src.Padding) { dst.Padding = src.Padding; }
        }

        /// <summary>
        /// Gives the same number of styles as defCellStyles, building those first if needed, with
        /// each clone's normal and selected text turned red.
        /// </summary>
        private DataGridViewCellStyle[] redCellStyles
        {
            get
            {
                if (rcs == null)
                {
                    IList<DataGridViewCellStyle> csl = new List<DataGridViewCellStyle>();
                    int cnt = defCellStyles.Count();
                    for (int i = 0; i < cnt; i++)
                    {
                        DataGridViewCellStyle ncs = defCellStyles[i].Clone();
                        ncs.ForeColor = Color.Red;
                        ncs.SelectionForeColor = Color.Red;
                        csl.Add(ncs);
                    }
                    rcs = csl.ToArray();
                }
                return rcs;
            }
        }

        /// <summary>
        /// The header boxes are always bound. The receipt boxes are bound only when receipts exist;
        /// otherwise the receipts tab is dropped, so its Enter handler and grids are never reached.
        /// "dd.MM.yyyy" shows a date as day.month.year, and "G" adds the time in the current
        /// culture.
        /// </summary>
        private void LoadData()
        {

            tbDocTitle.bind("Title", bsReview);
            tbDocID.bind("LK_CB_DocFlowId", bsReview);
            tbCorelationID.bind("CorrelationId", bsReview);
            tbGroupID.bind("GroupId", bsReview);
            tbDocNo.bind("RegNumber", bsReview);
            tbDocDate.bind("CreationDate", bsReview, "dd.MM.yyyy");
            tbUpdDate.bind("UpdatedDate", bsReview, "dd.MM.yyyy");
            tbStatus.bind("Status", bsReview);
            tbType.bind("Type", bsReview);
            tbTask.bind("TaskName", bsReview);
            tbText.bind("Text", bsReview);
            tbSenderINN.bind("Sender_Inn", bsReview);
            tbSenderOGRN.bind("Sender_Ogrn", bsReview);
            tbBIK.bind("Sender_Bik", bsReview);
            tbRegNum.bind("Sender_RegNum", bsReview);
            tbDivisionCode.bind("Sender_DivisionCode", bsReview);

            setGV(gvFiles);

            if (controller.Receipts.Any())
            {
                tbReceipt.bind("ReceiptId_AsString", bsReceipt);
                tbReceiptStatus.bind("Status", bsReceipt);
                tbReceiptMessage.bind("Message", bsReceipt);
                tbReceiptReceiveDate.bind("ReceiveTime", bsReceipt, "G");
                tbReceiptStatusDate.bind("StatusTime", bsReceipt, "G");

                setGV(gvReceiptsFiles);

                gvReceipts.AutoGenerateColumns = false;
                // The receipts grid has a single column, so making it fill takes the whole left
                // panel.
                gvReceipts.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            else
            {
                TC.TabPages.Remove(pgReceipts);
            }
        }

        /// <summary>
        /// Indexes columns 0 to 3, so the grid needs at least four columns; both file grids are
        /// built with exactly four. The identifier and size columns keep their designer widths,
        /// while name and description share the rest.
        /// </summary>
        private void setGV(DataGridView gv)
        {
            gv.AutoGenerateColumns = false;
            gv.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            gv.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gv.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gv.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }

        private void bsReceipt_PositionChanged(object sender, EventArgs e)
        {
            if (DesignMode) { return; }
            // Each receipt carries its own file list, so the lower grid is re-pointed whenever the
            // selected receipt changes. While a new list is bound the position can still be -1,
            // where Mono's Current throws instead of giving null.
            bsReceiptFiles.DataSource = bsReceipt.Position < 0 ? null : (bsReceipt.Current as ReviewReceipt)?.Files;
        }

        private void bsReview_CurrentChanged(object sender, EventArgs e)
        {
            if (DesignMode) { return; }
            bsReviewFiles.DataSource = bsReview.Position < 0 ? null : (bsReview.Current as ReviewCabinetCB)?.Files;
        }

        /// <summary>
        /// Handled is set even when no row is selected, so Enter never falls through to the grid's
        /// own move to the next row.
        /// </summary>
        private void gvFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                var rci = rfiOrNullFromGV(sender as DataGridView);
                if (null != rci) { execLoadFile(rci); }
                e.Handled = true;
            }
        }

        private void G_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row index of -1 means the column header was double-clicked, which selects no file.
            if (e.RowIndex < 0) { return; }

            var rci = rfiOrNullFromGV(sender as DataGridView);
            if (null != rci) { execLoadFile(rci); }
        }

        private void miUpload_Click(object sender, EventArgs e)
        {
            // The item's Owner is localMenu, and SourceControl is the grid the menu was opened
            // over, which is the grid whose selected row is used.
            var rci = rfiOrNullFromGV(gvFromSender((sender as ToolStripMenuItem).Owner as ContextMenuStrip));
            if (null != rci) { execLoadFile(rci); }
        }

        /// <summary>
        /// A successful decrypt returns a new file record, which is appended to the grid's
        /// BindingSource so it shows as an extra row next to the encrypted one. The cast assumes
        /// the grid is bound through a BindingSource, as both file grids are.
        /// </summary>
        private void miEncode_Click(object sender, EventArgs e)
        {
            DataGridView gv = gvFromSender((sender as ToolStripMenuItem).Owner as ContextMenuStrip);
            ReviewFileInfo rci = rfiOrNullFromGV(gv);
            if (null == rci) { return; }
            ReviewFileInfo dfi;
            execEncodeFile(rci, out dfi);
            if (null != dfi)
            {
                BindingSource bs = gv.DataSource as BindingSource;
                bs.Add(dfi);
                bs.EndEdit();
                gv.Refresh();
            }
        }

        /// <summary>
        /// Returns null when no row is selected. Otherwise it takes the first selected row's index
        /// and reads the underlying list at that index, which relies on grid row order matching
        /// list order. MultiSelect is off on the file grids, so at most one row counts.
        /// </summary>
        private static ReviewFileInfo rfiOrNullFromGV(DataGridView gv)
        {
            ReviewFileInfo rfi = null;
            if (gv.SelectedRows.Count > 0)
            {
                int index = gv.SelectedRows[0].Index;
                rfi = ((gv.DataSource as BindingSource).DataSource
                      as IList<ReviewFileInfo>)[index];
            }
            return rfi;
        }

        /// <summary>
        /// Accepts either the strip itself, as in Opening, or one of its items, as in the click
        /// handlers, and returns the control the strip was opened on.
        /// </summary>
        private static DataGridView gvFromSender(object sender)
        {
            ContextMenuStrip cms = sender as ContextMenuStrip;
            if (cms == null) { cms = (sender as ToolStripMenuItem).Owner as ContextMenuStrip; }
            return cms.SourceControl as DataGridView;
        }

        /// <summary>
        /// Decrypt is offered only for an encrypted file. With no row selected the item keeps its
        /// previous Enabled state, which starts as false from the designer.
        /// </summary>
        private void localMenu_Opening(object sender, CancelEventArgs e)
        {
            ReviewFileInfo rfi = rfiOrNullFromGV(gvFromSender(sender));
            if (null != rfi)
            {
                miEncode.Enabled = rfi.Encrypted;
            }
        }

        /// <summary>
        /// decodedFileInfo stays null when the user declines, when DBWriter returns null, or when
        /// it throws, so callers detect failure by checking it. Only the null-result case is
        /// logged; an exception shows a generic message.
        /// </summary>
        private void execEncodeFile(ReviewFileInfo encodedFileInfo, out ReviewFileInfo decodedFileInfo)
        {
            decodedFileInfo = null;
            string msg = $"Файл \"{encodedFileInfo.Name}\" будет декодирован. Продолжить?";
            if (DialogResult.Yes == MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    DBWriter dbw = new DBWriter(controller.reviewCabinetCB);
                    decodedFileInfo = dbw.decriptAndSaveFile(encodedFileInfo);
                    if (decodedFileInfo == null)
                    {
                        msg = $"Ошибка при декодирований файла \"{encodedFileInfo.Name}\" ";
                        _logger.Warn(msg);
                        MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch
                {
                    msg = $"Невозможно декодировать файл";
                    MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
        }

        /// <summary>
        /// Asks for confirmation, offers a folder dialog that starts at the configured default
        /// folder, then writes the file's bytes from the database. Cancelling the dialog does not
        /// stop the copy; the folder just falls back later. A file with no Id, or with no bytes
        /// returned, ends in the "could not copy" message.
        /// </summary>
        private void execLoadFile(ReviewFileInfo r)
        {
            string msg = $" Файл \"{r.Name}\" будет скопирован в указанную папку. Продолжить?";
            if (DialogResult.Yes != MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) { return; }

            string folder = LocalSettings.Instance.BRDefDownloadFolder;
            // A configured folder that no longer exists is dropped, so the dialog never opens at a
            // missing path.
            if(!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) { folder = string.Empty; }

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(folder))
            { 
                fbd.SelectedPath = folder;
            }
            folder = DialogResult.OK == fbd.ShowDialog()
                     ? fbd.SelectedPath
                     : string.Empty;

            byte[] fileData = r.Id.HasValue
                ? new MediaFactory().GetFileBytes(r.Id.Value)
                : null;
            if (null != fileData)
            {

                // Empty here means the dialog was cancelled, so the file goes to the user's
                // Personal folder. GetFileName strips any directory part of the stored name, so
                // "a\b.xml" is saved as "b.xml" inside the chosen folder.
                if(string.IsNullOrEmpty(folder)){ folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
                string filePath = Path.Combine(folder, Path.GetFileName(r.Name));

                // предупреждение о перезаписи файла в папке
                if (File.Exists(filePath))
                {
                    msg = $"Файл \"{r.Name}\" уже находится в папке \"{folder}\".\n Перезаписать?";
                    if (DialogResult.Yes != MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) { return; }
                }

                try
                {
                    // Only IO and access errors are caught and reported; any other exception
                    // leaves the method.
                    File.WriteAllBytes(filePath, fileData);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    msg = $"Файл \"{r.Name}\" не удалось записать в папку \"{folder}\"";
                    _logger.Warn(msg);
                    MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                msg = $"Файл \"{r.Name}\" скопирован в папку \"{folder}\".\nОткрыть её?";
                if (DialogResult.Yes == MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // The /select switch makes Explorer open the folder with the new file
                    // highlighted.
                    string argument = "/select, \"" + filePath + "\"";

                    Process.Start("explorer.exe", argument);

                }
            }
            else
            {
                msg = $"Файл \"{r.Name}\" не удалось скопировать из базы данных ";
                MessageBox.Show(msg, "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Same list lookup as rfiOrNullFromGV but for a given row index, with no bounds or
        /// selection check.
        /// </summary>
        private ReviewFileInfo getReviewFileInfo(object sender, int idx)
        {
            ReviewFileInfo rfi = (((sender as DataGridView).DataSource as BindingSource).DataSource
                               as IList<ReviewFileInfo>)[idx];
            return rfi;
        }

        /// <summary>
        /// Shared by both file grids: encrypted files show in red and decrypted ones in green.
        /// Decrypted is checked second, so a record with both flags ends up green.
        /// </summary>
        private void gvFiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var rfi = getReviewFileInfo(sender, e.RowIndex);
            if (null != rfi)
            {
                if (rfi.Encrypted)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }

                if (rfi.Decrypted)
                {
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.Green;
                }
            }
        }

        // Selected after the Enter: Mono marks the page active only once its Enter handlers return, so a
        // Select inside them would enter the page again, endlessly, until the stack overflows.
        private void pgFiles_Enter(object sender, EventArgs e)
        {
            BeginInvoke((MethodInvoker)(() => gvFiles.Select()));
        }

        /// <summary>
        /// Deferred for the same reason as pgFiles_Enter.
        /// </summary>
        private void pgReceipts_Enter(object sender, EventArgs e)
        {
            BeginInvoke((MethodInvoker)(() => gvReceipts.Select()));
        }

        /// <summary>
        /// KeyPreview is on, so the form sees Escape before the focused control. KeyData compares
        /// the whole key combination, so Shift+Escape does not close the form.
        /// </summary>
        private void DocCardBankRossiiForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Escape == e.KeyData)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Moves by direction and wraps at both ends. With two tabs, index 1 + 1 = 2 becomes 0, and
        /// 0 - 1 becomes 1; once the receipts tab is removed the count is 1, and the result is
        /// always 0.
        /// </summary>
        private void SwitchTab(int direction)
        {
            int newIndex = TC.SelectedIndex + direction;
            if (newIndex >= TC.TabCount) { newIndex = 0; }
            else if (newIndex < 0) { newIndex = TC.TabCount - 1; }
            TC.SelectedIndex = newIndex;
        }

        /// <summary>
        /// Reads and writes the record currently held by bsReview. The setter saves through the
        /// controller only when the value actually changes, but it always refreshes the button and
        /// label, which is what Load relies on for the first display.
        /// </summary>
        private bool isConfidential 
        {

            get { return (bsReview.Current as ReviewCabinetCB).Confidential; }
            set
            {
                if (value != (bsReview.Current as ReviewCabinetCB).Confidential)
                {
                    (bsReview.Current as ReviewCabinetCB).Confidential = value;
                    controller.saveConfidential(value);
                }
                setConfidential(value);
            }
        }

        /// <summary>
        /// With the flag set, the button reads "Конфиденциальность" and, on a second line, "снять",
        /// and the label turns red. Otherwise the button reads "Конфиденциально" and the label
        /// shows the green "not confidential" text.
        /// </summary>
        private void setConfidential(bool isConfident)
        {
            btConf.Text = "Конфиденциально" + ( isConfident ? "сть\nснять" : "" );
            if (isConfident)
            {
                lbConfident.Text = "Конфиденциально";
                lbConfident.ForeColor = Color.Red;
            }
            else
            {
                lbConfident.Text = "Конфиденциальным не является";
                lbConfident.ForeColor = Color.Green;
            }
        }
        

        /// <summary>
        /// Each click flips the flag, which saves it and redraws the button and label through the
        /// setter. The button is enabled only when the user's permission allows it.
        /// </summary>
        private void btConf_Click(object sender, EventArgs e)
        {
            isConfidential = !isConfidential;
        }

        /// <summary>
        /// components owns the context menu and the four binding sources created with it, so
        /// disposing it releases them.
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
        /// Builds and lays out every control and wires the events. Both file grids share the same
        /// CellFormatting, double-click and KeyDown handlers, but only gvFiles gets localMenu.
        /// bsReceipt.PositionChanged and bsReview.CurrentChanged are hooked here, so each file grid
        /// follows the record selected above it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle filesHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle filesSizeStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle receiptsHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle receiptsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle receiptFilesHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle receiptFilesSizeStyle = new DataGridViewCellStyle();
            this.TC = new TabControl();
            this.pgFiles = new TabPage();
            this.splitContainer3 = new SplitContainer();
            this.topPanel1 = new TopPanel();
            this.groupBox1 = new GroupBox();
            this.tbDivisionCode = new TextBox();
            this.label20 = new Label();
            this.tbRegNum = new TextBox();
            this.label19 = new Label();
            this.tbBIK = new TextBox();
            this.label18 = new Label();
            this.tbSenderOGRN = new TextBox();
            this.label17 = new Label();
            this.tbSenderINN = new TextBox();
            this.lbINN = new Label();
            this.tbStatus = new TextBox();
            this.label16 = new Label();
            this.tbUpdDate = new TextBox();
            this.label15 = new Label();
            this.tbGroupID = new TextBox();
            this.label14 = new Label();
            this.tbCorelationID = new TextBox();
            this.label13 = new Label();
            this.tbDocID = new TextBox();
            this.label3 = new Label();
            this.tbType = new TextBox();
            this.tbText = new TextBox();
            this.tbDocDate = new TextBox();
            this.tbDocTitle = new TextBox();
            this.tbTask = new TextBox();
            this.tbDocNo = new TextBox();
            this.label10 = new Label();
            this.label9 = new Label();
            this.label8 = new Label();
            this.label6 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.gvFiles = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.colSize = new DataGridViewTextBoxColumn();
            this.localMenu = new ContextMenuStrip(this.components);
            this.miUpload = new ToolStripMenuItem();
            this.miEncode = new ToolStripMenuItem();
            this.bsReviewFiles = new BindingSource(this.components);
            this.pgReceipts = new TabPage();
            this.splitContainer1 = new SplitContainer();
            this.gvReceipts = new DataGridView();
            this.clReceipt = new DataGridViewTextBoxColumn();
            this.bsReceipt = new BindingSource(this.components);
            this.splitContainer2 = new SplitContainer();
            this.topPanel2 = new TopPanel();
            this.tbReceipt = new TextBox();
            this.label4 = new Label();
            this.tbReceiptStatus = new TextBox();
            this.tbReceiptMessage = new TextBox();
            this.tbReceiptReceiveDate = new TextBox();
            this.tbReceiptStatusDate = new TextBox();
            this.label5 = new Label();
            this.label7 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.gvReceiptsFiles = new DataGridView();
            this.clReceiptID = new DataGridViewTextBoxColumn();
            this.clReceiptFile = new DataGridViewTextBoxColumn();
            this.clReceiptDescr = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.bsReceiptFiles = new BindingSource(this.components);
            this.bsReview = new BindingSource(this.components);
            this.btConf = new Button();
            this.lbConfident = new Label();
            this.TC.SuspendLayout();
            this.pgFiles.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.topPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.gvFiles)).BeginInit();
            this.localMenu.SuspendLayout();
            ((ISupportInitialize)(this.bsReviewFiles)).BeginInit();
            this.pgReceipts.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.gvReceipts)).BeginInit();
            ((ISupportInitialize)(this.bsReceipt)).BeginInit();
            ((ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.topPanel2.SuspendLayout();
            ((ISupportInitialize)(this.gvReceiptsFiles)).BeginInit();
            ((ISupportInitialize)(this.bsReceiptFiles)).BeginInit();
            ((ISupportInitialize)(this.bsReview)).BeginInit();
            this.SuspendLayout();
            // 
            // TC
            // 
            this.TC.Controls.Add(this.pgFiles);
            this.TC.Controls.Add(this.pgReceipts);
            this.TC.Dock = DockStyle.Fill;
            this.TC.Location = new Point(0, 0);
            this.TC.Name = "TC";
            this.TC.SelectedIndex = 0;
            this.TC.Size = new Size(1171, 539);
            this.TC.TabIndex = 3;
            // 
            // pgFiles
            // 
            this.pgFiles.Controls.Add(this.splitContainer3);
            this.pgFiles.Location = new Point(4, 22);
            this.pgFiles.Name = "pgFiles";
            this.pgFiles.Padding = new Padding(3);
            this.pgFiles.Size = new Size(1163, 513);
            this.pgFiles.TabIndex = 0;
            this.pgFiles.Text = "Сообщение";
            this.pgFiles.UseVisualStyleBackColor = true;
            this.pgFiles.Enter += new EventHandler(this.pgFiles_Enter);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = DockStyle.Fill;
            this.splitContainer3.FixedPanel = FixedPanel.Panel1;
            this.splitContainer3.Location = new Point(3, 3);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.topPanel1);
            this.splitContainer3.Panel2.Controls.Add(this.gvFiles);
            this.splitContainer3.Size = new Size(1157, 507);
            this.splitContainer3.SplitterDistance = 280;
            this.splitContainer3.TabIndex = 5;
            // 
            // topPanel1
            // 
            this.topPanel1.BackColor = Color.FloralWhite;
            this.topPanel1.Controls.Add(this.lbConfident);
            this.topPanel1.Controls.Add(this.btConf);
            this.topPanel1.Controls.Add(this.groupBox1);
            this.topPanel1.Controls.Add(this.tbStatus);
            this.topPanel1.Controls.Add(this.label16);
            this.topPanel1.Controls.Add(this.tbUpdDate);
            this.topPanel1.Controls.Add(this.label15);
            this.topPanel1.Controls.Add(this.tbGroupID);
            this.topPanel1.Controls.Add(this.label14);
            this.topPanel1.Controls.Add(this.tbCorelationID);
            this.topPanel1.Controls.Add(this.label13);
            this.topPanel1.Controls.Add(this.tbDocID);
            this.topPanel1.Controls.Add(this.label3);
            this.topPanel1.Controls.Add(this.tbType);
            this.topPanel1.Controls.Add(this.tbText);
            this.topPanel1.Controls.Add(this.tbDocDate);
            this.topPanel1.Controls.Add(this.tbDocTitle);
            this.topPanel1.Controls.Add(this.tbTask);
            this.topPanel1.Controls.Add(this.tbDocNo);
            this.topPanel1.Controls.Add(this.label10);
            this.topPanel1.Controls.Add(this.label9);
            this.topPanel1.Controls.Add(this.label8);
            this.topPanel1.Controls.Add(this.label6);
            this.topPanel1.Controls.Add(this.label2);
            this.topPanel1.Controls.Add(this.label1);
            this.topPanel1.Dock = DockStyle.Fill;
            this.topPanel1.Location = new Point(0, 0);
            this.topPanel1.Name = "topPanel1";
            this.topPanel1.Size = new Size(1157, 280);
            this.topPanel1.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbDivisionCode);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.tbRegNum);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.tbBIK);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.tbSenderOGRN);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.tbSenderINN);
            this.groupBox1.Controls.Add(this.lbINN);
            this.groupBox1.Location = new Point(24, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(971, 58);
            this.groupBox1.TabIndex = 70;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Отправитель";
            // 
            // tbDivisionCode
            // 
            this.tbDivisionCode.Location = new Point(844, 23);
            this.tbDivisionCode.Name = "tbDivisionCode";
            this.tbDivisionCode.ReadOnly = true;
            this.tbDivisionCode.Size = new Size(112, 20);
            this.tbDivisionCode.TabIndex = 75;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(731, 27);
            this.label20.Name = "label20";
            this.label20.Size = new Size(107, 13);
            this.label20.TabIndex = 28;
            this.label20.Text = "Код подразделения";
            this.label20.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbRegNum
            // 
            this.tbRegNum.Location = new Point(596, 23);
            this.tbRegNum.Name = "tbRegNum";
            this.tbRegNum.ReadOnly = true;
            this.tbRegNum.Size = new Size(112, 20);
            this.tbRegNum.TabIndex = 74;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(527, 27);
            this.label19.Name = "label19";
            this.label19.Size = new Size(63, 13);
            this.label19.TabIndex = 26;
            this.label19.Text = "Рег. номер";
            this.label19.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbBIK
            // 
            this.tbBIK.Location = new Point(391, 23);
            this.tbBIK.Name = "tbBIK";
            this.tbBIK.ReadOnly = true;
            this.tbBIK.Size = new Size(112, 20);
            this.tbBIK.TabIndex = 73;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(353, 27);
            this.label18.Name = "label18";
            this.label18.Size = new Size(29, 13);
            this.label18.TabIndex = 24;
            this.label18.Text = "БИК";
            this.label18.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbSenderOGRN
            // 
            this.tbSenderOGRN.Location = new Point(220, 23);
            this.tbSenderOGRN.Name = "tbSenderOGRN";
            this.tbSenderOGRN.ReadOnly = true;
            this.tbSenderOGRN.Size = new Size(112, 20);
            this.tbSenderOGRN.TabIndex = 72;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(176, 27);
            this.label17.Name = "label17";
            this.label17.Size = new Size(36, 13);
            this.label17.TabIndex = 22;
            this.label17.Text = "ОГРН";
            this.label17.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbSenderINN
            // 
            this.tbSenderINN.Location = new Point(44, 23);
            this.tbSenderINN.Name = "tbSenderINN";
            this.tbSenderINN.ReadOnly = true;
            this.tbSenderINN.Size = new Size(112, 20);
            this.tbSenderINN.TabIndex = 71;
            // 
            // lbINN
            // 
            this.lbINN.AutoSize = true;
            this.lbINN.Location = new Point(7, 27);
            this.lbINN.Name = "lbINN";
            this.lbINN.Size = new Size(31, 13);
            this.lbINN.TabIndex = 20;
            this.lbINN.Text = "ИНН";
            this.lbINN.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbStatus
            // 
            this.tbStatus.Location = new Point(167, 100);
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.ReadOnly = true;
            this.tbStatus.Size = new Size(210, 20);
            this.tbStatus.TabIndex = 40;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(120, 103);
            this.label16.Name = "label16";
            this.label16.Size = new Size(41, 13);
            this.label16.TabIndex = 28;
            this.label16.Text = "Статус";
            this.label16.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbUpdDate
            // 
            this.tbUpdDate.Location = new Point(786, 68);
            this.tbUpdDate.Name = "tbUpdDate";
            this.tbUpdDate.ReadOnly = true;
            this.tbUpdDate.Size = new Size(210, 20);
            this.tbUpdDate.TabIndex = 35;
            // 
            // label15
            // 
            this.label15.Location = new Point(708, 65);
            this.label15.Name = "label15";
            this.label15.Size = new Size(68, 27);
            this.label15.TabIndex = 26;
            this.label15.Text = "Дата обновления";
            this.label15.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbGroupID
            // 
            this.tbGroupID.Location = new Point(786, 37);
            this.tbGroupID.Name = "tbGroupID";
            this.tbGroupID.ReadOnly = true;
            this.tbGroupID.Size = new Size(210, 20);
            this.tbGroupID.TabIndex = 20;
            // 
            // label14
            // 
            this.label14.Location = new Point(694, 33);
            this.label14.Name = "label14";
            this.label14.Size = new Size(88, 27);
            this.label14.TabIndex = 24;
            this.label14.Text = "Идентификатор группы";
            this.label14.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbCorelationID
            // 
            this.tbCorelationID.Location = new Point(476, 37);
            this.tbCorelationID.Name = "tbCorelationID";
            this.tbCorelationID.ReadOnly = true;
            this.tbCorelationID.Size = new Size(210, 20);
            this.tbCorelationID.TabIndex = 15;
            // 
            // label13
            // 
            this.label13.Location = new Point(380, 33);
            this.label13.Name = "label13";
            this.label13.Size = new Size(88, 27);
            this.label13.TabIndex = 22;
            this.label13.Text = "Идентификатор кореляции";
            this.label13.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbDocID
            // 
            this.tbDocID.Location = new Point(167, 37);
            this.tbDocID.Name = "tbDocID";
            this.tbDocID.ReadOnly = true;
            this.tbDocID.Size = new Size(210, 20);
            this.tbDocID.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.Location = new Point(73, 33);
            this.label3.Name = "label3";
            this.label3.Size = new Size(88, 27);
            this.label3.TabIndex = 20;
            this.label3.Text = "Идентификатор сообщения";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbType
            // 
            this.tbType.Location = new Point(476, 100);
            this.tbType.Name = "tbType";
            this.tbType.ReadOnly = true;
            this.tbType.Size = new Size(210, 20);
            this.tbType.TabIndex = 45;
            // 
            // tbText
            // 
            this.tbText.Location = new Point(167, 133);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.ReadOnly = true;
            this.tbText.Size = new Size(828, 76);
            this.tbText.TabIndex = 60;
            // 
            // tbDocDate
            // 
            this.tbDocDate.Location = new Point(476, 69);
            this.tbDocDate.Name = "tbDocDate";
            this.tbDocDate.ReadOnly = true;
            this.tbDocDate.Size = new Size(210, 20);
            this.tbDocDate.TabIndex = 30;
            // 
            // tbDocTitle
            // 
            this.tbDocTitle.Location = new Point(167, 9);
            this.tbDocTitle.Name = "tbDocTitle";
            this.tbDocTitle.ReadOnly = true;
            this.tbDocTitle.Size = new Size(829, 20);
            this.tbDocTitle.TabIndex = 5;
            // 
            // tbTask
            // 
            this.tbTask.Location = new Point(786, 100);
            this.tbTask.Name = "tbTask";
            this.tbTask.ReadOnly = true;
            this.tbTask.Size = new Size(209, 20);
            this.tbTask.TabIndex = 50;
            // 
            // tbDocNo
            // 
            this.tbDocNo.Location = new Point(169, 69);
            this.tbDocNo.Name = "tbDocNo";
            this.tbDocNo.ReadOnly = true;
            this.tbDocNo.Size = new Size(208, 20);
            this.tbDocNo.TabIndex = 25;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(442, 103);
            this.label10.Name = "label10";
            this.label10.Size = new Size(26, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Тип";
            this.label10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new Point(46, 136);
            this.label9.Name = "label9";
            this.label9.Size = new Size(115, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Текст";
            this.label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.Location = new Point(412, 65);
            this.label8.Name = "label8";
            this.label8.Size = new Size(56, 27);
            this.label8.TabIndex = 7;
            this.label8.Text = "Дата создания";
            this.label8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(737, 103);
            this.label6.Name = "label6";
            this.label6.Size = new Size(43, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Задача";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(21, 12);
            this.label2.Name = "label2";
            this.label2.Size = new Size(143, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Наименование сообщения";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new Point(97, 65);
            this.label1.Name = "label1";
            this.label1.Size = new Size(64, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "Номер документа";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // gvFiles
            // 
            this.gvFiles.AllowUserToDeleteRows = false;
            this.gvFiles.AutoGenerateColumns = false;
            filesHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            filesHeaderStyle.BackColor = SystemColors.Control;
            filesHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            filesHeaderStyle.ForeColor = SystemColors.WindowText;
            filesHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            filesHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            filesHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gvFiles.ColumnHeadersDefaultCellStyle = filesHeaderStyle;
            this.gvFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvFiles.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.colSize});
            this.gvFiles.ContextMenuStrip = this.localMenu;
            // Typed from the start: Mono's grid maps its columns only once, when the source is first bound.
            this.bsReviewFiles.DataSource = typeof(ReviewFileInfo);
            this.gvFiles.DataSource = this.bsReviewFiles;
            this.gvFiles.Dock = DockStyle.Fill;
            this.gvFiles.Location = new Point(0, 0);
            this.gvFiles.MultiSelect = false;
            this.gvFiles.Name = "gvFiles";
            this.gvFiles.ReadOnly = true;
            this.gvFiles.RowHeadersVisible = false;
            this.gvFiles.RowHeadersWidth = 20;
            this.gvFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvFiles.Size = new Size(1157, 223);
            this.gvFiles.TabIndex = 3;
            this.gvFiles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.gvFiles_CellFormatting);
            this.gvFiles.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.G_CellMouseDoubleClick);
            this.gvFiles.KeyDown += new KeyEventHandler(this.gvFiles_KeyDown);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "IdFileAsString";
            this.Column1.HeaderText = "Идентификатор";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 220;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "Name";
            this.Column2.HeaderText = "Файл";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 250;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "Description";
            this.Column3.HeaderText = "Описание";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 300;
            // 
            // colSize
            // 
            this.colSize.DataPropertyName = "Size";
            filesSizeStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            filesSizeStyle.Format = "### ### ###";
            filesSizeStyle.Padding = new Padding(0, 0, 5, 0);
            this.colSize.DefaultCellStyle = filesSizeStyle;
            this.colSize.HeaderText = "Размер";
            this.colSize.Name = "colSize";
            this.colSize.ReadOnly = true;
            this.colSize.Width = 80;
            // 
            // localMenu
            // 
            this.localMenu.Items.AddRange(new ToolStripItem[] {
            this.miUpload,
            this.miEncode});
            this.localMenu.Name = "localMenu";
            this.localMenu.Size = new Size(184, 48);
            this.localMenu.Opening += new CancelEventHandler(this.localMenu_Opening);
            // 
            // miUpload
            // 
            this.miUpload.Name = "miUpload";
            this.miUpload.Size = new Size(183, 22);
            this.miUpload.Text = "Выгрузить файл";
            this.miUpload.Click += new EventHandler(this.miUpload_Click);
            // 
            // miEncode
            // 
            this.miEncode.Enabled = false;
            this.miEncode.Name = "miEncode";
            this.miEncode.Size = new Size(183, 22);
            this.miEncode.Text = "Декодировать файл";
            this.miEncode.Click += new EventHandler(this.miEncode_Click);
            // 
            // pgReceipts
            // 
            this.pgReceipts.Controls.Add(this.splitContainer1);
            this.pgReceipts.Location = new Point(4, 22);
            this.pgReceipts.Name = "pgReceipts";
            this.pgReceipts.Padding = new Padding(3);
            this.pgReceipts.Size = new Size(1165, 513);
            this.pgReceipts.TabIndex = 1;
            this.pgReceipts.Text = "Квитанции";
            this.pgReceipts.UseVisualStyleBackColor = true;
            this.pgReceipts.Enter += new EventHandler(this.pgReceipts_Enter);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.Location = new Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.gvReceipts);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new Size(1159, 507);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.TabIndex = 6;
            // 
            // gvReceipts
            // 
            this.gvReceipts.AllowUserToAddRows = false;
            this.gvReceipts.AllowUserToDeleteRows = false;
            this.gvReceipts.AutoGenerateColumns = false;
            this.gvReceipts.CellBorderStyle = DataGridViewCellBorderStyle.None;
            receiptsHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            receiptsHeaderStyle.BackColor = SystemColors.Control;
            receiptsHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            receiptsHeaderStyle.ForeColor = SystemColors.WindowText;
            receiptsHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            receiptsHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            receiptsHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gvReceipts.ColumnHeadersDefaultCellStyle = receiptsHeaderStyle;
            this.gvReceipts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvReceipts.Columns.AddRange(new DataGridViewColumn[] {
            this.clReceipt});
            this.gvReceipts.DataSource = this.bsReceipt;
            receiptsCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            receiptsCellStyle.BackColor = SystemColors.Window;
            receiptsCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            receiptsCellStyle.ForeColor = SystemColors.ControlText;
            receiptsCellStyle.NullValue = null;
            receiptsCellStyle.SelectionBackColor = SystemColors.Highlight;
            receiptsCellStyle.SelectionForeColor = SystemColors.HighlightText;
            receiptsCellStyle.WrapMode = DataGridViewTriState.False;
            this.gvReceipts.DefaultCellStyle = receiptsCellStyle;
            this.gvReceipts.Dock = DockStyle.Fill;
            this.gvReceipts.Location = new Point(0, 0);
            this.gvReceipts.MultiSelect = false;
            this.gvReceipts.Name = "gvReceipts";
            this.gvReceipts.ReadOnly = true;
            this.gvReceipts.RowHeadersVisible = false;
            this.gvReceipts.Size = new Size(230, 507);
            this.gvReceipts.TabIndex = 1;
            // 
            // clReceipt
            // 
            this.clReceipt.DataPropertyName = "ReceiptId_AsString";
            this.clReceipt.HeaderText = "Идентификатор квитанции";
            this.clReceipt.Name = "clReceipt";
            this.clReceipt.ReadOnly = true;
            this.clReceipt.Width = 220;
            // 
            // bsReceipt
            // 
            this.bsReceipt.PositionChanged += new EventHandler(this.bsReceipt_PositionChanged);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.FixedPanel = FixedPanel.Panel1;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.topPanel2);
            this.splitContainer2.Panel2.Controls.Add(this.gvReceiptsFiles);
            this.splitContainer2.Size = new Size(925, 507);
            this.splitContainer2.SplitterDistance = 180;
            this.splitContainer2.TabIndex = 0;
            // 
            // topPanel2
            // 
            this.topPanel2.BackColor = Color.FloralWhite;
            this.topPanel2.Controls.Add(this.tbReceipt);
            this.topPanel2.Controls.Add(this.label4);
            this.topPanel2.Controls.Add(this.tbReceiptStatus);
            this.topPanel2.Controls.Add(this.tbReceiptMessage);
            this.topPanel2.Controls.Add(this.tbReceiptReceiveDate);
            this.topPanel2.Controls.Add(this.tbReceiptStatusDate);
            this.topPanel2.Controls.Add(this.label5);
            this.topPanel2.Controls.Add(this.label7);
            this.topPanel2.Controls.Add(this.label11);
            this.topPanel2.Controls.Add(this.label12);
            this.topPanel2.Dock = DockStyle.Fill;
            this.topPanel2.Location = new Point(0, 0);
            this.topPanel2.Name = "topPanel2";
            this.topPanel2.Size = new Size(925, 180);
            this.topPanel2.TabIndex = 3;
            // 
            // tbReceipt
            // 
            this.tbReceipt.Location = new Point(167, 12);
            this.tbReceipt.Name = "tbReceipt";
            this.tbReceipt.ReadOnly = true;
            this.tbReceipt.Size = new Size(626, 20);
            this.tbReceipt.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.Location = new Point(14, 15);
            this.label4.Name = "label4";
            this.label4.Size = new Size(147, 13);
            this.label4.TabIndex = 20;
            this.label4.Text = "Идентификатор квитанции";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tbReceiptStatus
            // 
            this.tbReceiptStatus.Location = new Point(167, 65);
            this.tbReceiptStatus.Name = "tbReceiptStatus";
            this.tbReceiptStatus.ReadOnly = true;
            this.tbReceiptStatus.Size = new Size(144, 20);
            this.tbReceiptStatus.TabIndex = 20;
            // 
            // tbReceiptMessage
            // 
            this.tbReceiptMessage.Location = new Point(167, 95);
            this.tbReceiptMessage.Multiline = true;
            this.tbReceiptMessage.Name = "tbReceiptMessage";
            this.tbReceiptMessage.ReadOnly = true;
            this.tbReceiptMessage.Size = new Size(626, 74);
            this.tbReceiptMessage.TabIndex = 30;
            // 
            // tbReceiptReceiveDate
            // 
            this.tbReceiptReceiveDate.Location = new Point(167, 39);
            this.tbReceiptReceiveDate.Name = "tbReceiptReceiveDate";
            this.tbReceiptReceiveDate.ReadOnly = true;
            this.tbReceiptReceiveDate.Size = new Size(144, 20);
            this.tbReceiptReceiveDate.TabIndex = 15;
            // 
            // tbReceiptStatusDate
            // 
            this.tbReceiptStatusDate.Location = new Point(500, 65);
            this.tbReceiptStatusDate.Name = "tbReceiptStatusDate";
            this.tbReceiptStatusDate.ReadOnly = true;
            this.tbReceiptStatusDate.Size = new Size(293, 20);
            this.tbReceiptStatusDate.TabIndex = 25;
            // 
            // label5
            // 
            this.label5.Location = new Point(118, 68);
            this.label5.Name = "label5";
            this.label5.Size = new Size(43, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Статус";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new Point(92, 98);
            this.label7.Name = "label7";
            this.label7.Size = new Size(69, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Сообщение";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Location = new Point(73, 42);
            this.label11.Name = "label11";
            this.label11.Size = new Size(88, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Дата получения";
            this.label11.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Location = new Point(360, 68);
            this.label12.Name = "label12";
            this.label12.Size = new Size(134, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Дата изменения статуса";
            this.label12.TextAlign = ContentAlignment.MiddleRight;
            // 
            // gvReceiptsFiles
            // 
            this.gvReceiptsFiles.AllowUserToDeleteRows = false;
            this.gvReceiptsFiles.AutoGenerateColumns = false;
            receiptFilesHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            receiptFilesHeaderStyle.BackColor = SystemColors.Control;
            receiptFilesHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            receiptFilesHeaderStyle.ForeColor = SystemColors.WindowText;
            receiptFilesHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            receiptFilesHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            receiptFilesHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gvReceiptsFiles.ColumnHeadersDefaultCellStyle = receiptFilesHeaderStyle;
            this.gvReceiptsFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvReceiptsFiles.Columns.AddRange(new DataGridViewColumn[] {
            this.clReceiptID,
            this.clReceiptFile,
            this.clReceiptDescr,
            this.dataGridViewTextBoxColumn4});
            this.gvReceiptsFiles.DataSource = this.bsReceiptFiles;
            this.gvReceiptsFiles.Dock = DockStyle.Fill;
            this.gvReceiptsFiles.Location = new Point(0, 0);
            this.gvReceiptsFiles.MultiSelect = false;
            this.gvReceiptsFiles.Name = "gvReceiptsFiles";
            this.gvReceiptsFiles.ReadOnly = true;
            this.gvReceiptsFiles.RowHeadersVisible = false;
            this.gvReceiptsFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvReceiptsFiles.Size = new Size(925, 323);
            this.gvReceiptsFiles.TabIndex = 4;
            this.gvReceiptsFiles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.gvFiles_CellFormatting);
            this.gvReceiptsFiles.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.G_CellMouseDoubleClick);
            this.gvReceiptsFiles.KeyDown += new KeyEventHandler(this.gvFiles_KeyDown);
            // 
            // clReceiptID
            // 
            this.clReceiptID.DataPropertyName = "IdFileAsString";
            this.clReceiptID.FillWeight = 10F;
            this.clReceiptID.HeaderText = "Идентификатор";
            this.clReceiptID.Name = "clReceiptID";
            this.clReceiptID.ReadOnly = true;
            this.clReceiptID.Width = 250;
            // 
            // clReceiptFile
            // 
            this.clReceiptFile.DataPropertyName = "Name";
            this.clReceiptFile.HeaderText = "Файл";
            this.clReceiptFile.Name = "clReceiptFile";
            this.clReceiptFile.ReadOnly = true;
            this.clReceiptFile.Width = 250;
            // 
            // clReceiptDescr
            // 
            this.clReceiptDescr.DataPropertyName = "Description";
            this.clReceiptDescr.HeaderText = "Описание";
            this.clReceiptDescr.Name = "clReceiptDescr";
            this.clReceiptDescr.ReadOnly = true;
            this.clReceiptDescr.Width = 300;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "Size";
            receiptFilesSizeStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            receiptFilesSizeStyle.Format = "### ### ###";
            receiptFilesSizeStyle.Padding = new Padding(0, 0, 5, 0);
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = receiptFilesSizeStyle;
            this.dataGridViewTextBoxColumn4.HeaderText = "Размер";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 80;
            // 
            // bsReview
            // 
            this.bsReview.CurrentChanged += new EventHandler(this.bsReview_CurrentChanged);
            // 
            // btConf
            // 
            this.btConf.Location = new Point(1010, 66);
            this.btConf.Name = "btConf";
            this.btConf.Size = new Size(140, 52);
            this.btConf.TabIndex = 71;
            this.btConf.Text = "button1";
            this.btConf.UseVisualStyleBackColor = true;
            this.btConf.Click += new EventHandler(this.btConf_Click);
            // 
            // lbConfident
            // 
            this.lbConfident.Location = new Point(1014, 12);
            this.lbConfident.Name = "lbConfident";
            this.lbConfident.Size = new Size(136, 44);
            this.lbConfident.TabIndex = 72;
            this.lbConfident.Text = "label21";
            this.lbConfident.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // DocCardBankRossiiForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1171, 539);
            this.Controls.Add(this.TC);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.Name = "DocCardBankRossiiForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Карточка сообщения";
            this.Load += new EventHandler(this.DocCardBankRossii_Load);
            this.KeyDown += new KeyEventHandler(this.DocCardBankRossiiForm_KeyDown);
            this.TC.ResumeLayout(false);
            this.pgFiles.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.topPanel1.ResumeLayout(false);
            this.topPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.gvFiles)).EndInit();
            this.localMenu.ResumeLayout(false);
            ((ISupportInitialize)(this.bsReviewFiles)).EndInit();
            this.pgReceipts.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.gvReceipts)).EndInit();
            ((ISupportInitialize)(this.bsReceipt)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.topPanel2.ResumeLayout(false);
            this.topPanel2.PerformLayout();
            ((ISupportInitialize)(this.gvReceiptsFiles)).EndInit();
            ((ISupportInitialize)(this.bsReceiptFiles)).EndInit();
            ((ISupportInitialize)(this.bsReview)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
