/*
 * Shows a modal window that compares a document list read from one sheet of a chosen Excel file
 * with the records that an ExecDiadocArxiv executor returns for a date range and direction, and
 * shows the result in grid G. Choosing a file fills the sheet list, selecting a sheet sets the
 * date pickers from that sheet's dates, and btCheck_Click runs the comparison into _lst. cbFilter
 * then binds either all of _lst or only the rows with no archive data, through a new BindingSource
 * each time. Export, link opening and the document card read rows back through lstDataSource. The
 * last file name is saved to LocalSettings on close and reloaded on load, which starts a
 * comparison at once.
 */
using LocalSettings = QuasaNex.Core.LocalSettings;
using QuasaNex.Core.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuasaNex.Forms.DiadocDownloadForms;
using System.Diagnostics;
using RalleRo.Data.Factories.TreeView;

namespace QuasaNex.Forms.DiadocCollation
{
    using global::DiadocCollation;
    using global::DiadocCollation.ExcelExchange;

    public class CollationForm : Form
	{
		/// <summary>
		/// Backing field for FileName; it is written only through the property, so tbFoleName
		/// always shows the same text.
		/// </summary>
		string _fileName;
		private IContainer components;
		protected OpenFileDialog OD;
		protected TextBox tbFoleName;
		protected Label label1;
		protected ComboBox cbDirection;
		protected Label label3;
		protected DataGridView G;
		protected Label label5;
		protected DateTimePicker dtpTo;
		protected DateTimePicker dtpFrom;
		protected Label label10;
		protected ComboBox cbSheet;
		protected Label label6;
		protected ComboBox cbFilter;
		protected StatusStrip statusStrip1;
		protected ToolStripStatusLabel toolStripStatusLabel1;
		protected ToolStripStatusLabel statusLinesCount;
		protected ToolStripStatusLabel toolStripStatusLabel2;
		protected ToolStripStatusLabel statusDbPresent;
		protected Label label2;
		protected ToolStripStatusLabel statusLabelOrg;
		protected MenuStrip menuStrip1;
		protected ToolStripMenuItem выбратьФайлToolStripMenuItem;
		protected ToolStripMenuItem выбратьToolStripMenuItem;
		protected ToolStripMenuItem btViewXL;
		protected ToolStripMenuItem btCheck;
		protected ToolStripMenuItem btDiadocView;
		protected ToolStripMenuItem toExcel;
		protected ToolStripMenuItem закрытьToolStripMenuItem;
		protected Button btOpen;
		protected ContextMenuStrip contextMenuStrip1;
		protected ToolStripMenuItem miOpenDiadoc;
		protected ToolStripMenuItem miUrlDiadocDocument;
		protected ToolStripMenuItem miDiadocMeta;
		protected ToolStripMenuItem miGetDocument;
		private ToolStripMenuItem miDiadokCard;
		private System.Windows.Forms.DataGridViewTextBoxColumn colOrg;
		private System.Windows.Forms.DataGridViewTextBoxColumn colFileName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDbOrg;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDbDocFile;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDDType;
		private System.Windows.Forms.DataGridViewTextBoxColumn colLoadDate;

        /// <summary>
        /// ShowDialog blocks the caller until the window is closed.
        /// </summary>
        public static void runCollationForm(Form ownerForm)
        {
            new CollationForm()
            {
                Owner = ownerForm
            }.ShowDialog();
        }

        public CollationForm()
        {
            InitializeComponent();
            // Going through the property also clears the text box; an empty name keeps btViewXL
            // and btCheck disabled in enableControl.
            FileName = string.Empty;
        }

		protected string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
				tbFoleName.Text = _fileName;
			}
		}

		/// <summary>
		/// Handles both the select menu item and the "..." button. GetFullPath throws on an empty
		/// or invalid path, which the catch turns into an empty string. The path is passed to the
		/// import as a starting folder only when it names an existing directory.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			string fileName = string.Empty;

            string defaultPath;
            try { 
                defaultPath = System.IO.Path.GetFullPath(FileName);
            } catch {
                defaultPath = string.Empty;
            }
            // On success the chosen path is in fileName. The sheet list is rebuilt before the
            // comparison so that the sheet and date pickers are already set when btCheck_Click
            // builds its arguments.
            if (ExcelReader.ExecuteExcelFileImport(ref fileName
                                                  , System.IO.Directory.Exists(defaultPath) ? defaultPath : string.Empty
                                                  ,"")) {
                FileName = fileName;
                assignSheetList();
                btCheck_Click(null, null);
            }
			else
                enableControl();

		}

		/// <summary>
		/// The dates are cut to midnight. Any direction text other than "Входящие" maps to Outbox.
		/// The same dictionary object read from the Excel file is handed over, not a copy.
		/// </summary>
		CollationArgs getCollationArgs() 
		{
			return new CollationArgs()
			{
				dt1 = dtpFrom.Value.Date, dt2 = dtpTo.Value.Date
				, Direction = ("Входящие" == cbDirection.Text ? DocumentRoute.Inbox : DocumentRoute.Outbox)
				, xlFileName = tbFoleName.Text
				, sheetDescriptors = getSheetDescriptors()
				, dictSheetsData = this.dictSheetsData
			};
		}

		/// <summary>
		/// Errors from the comparison are swallowed. The finally block still refreshes button
		/// states and restores the previous cursor.
		/// </summary>
		private void btCheck_Click(object sender, EventArgs e)
		{
			var wait = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Executor executor = new ExecDiadocArxiv(getCollationArgs());

				clearDataSource();
				// If execute throws, _lst stays null and the grid stays empty.
				_lst = null;
				_lst = toBindingList( executor.execute() );

				var first = _lst.FirstOrDefault(f => f.FlowId > 0);
				// The cast is safe here because executor was created as ExecDiadocArxiv above.
				// With no row having FlowId above 0, the organization label is hidden.
				this.OrgName = null == first ? string.Empty : (executor as ExecDiadocArxiv).findOrganizationNameByFlowId(first.FlowId);

				// Setting the first filter index fires cbFilter_SelectedIndexChanged, which binds
				// the grid. If a filter is already chosen, setting the same index would not fire,
				// so the handler is called directly.
				if (cbFilter.SelectedIndex < 0)
				{
					cbFilter.SelectedIndex = 0;
				}
				else {
					cbFilter_SelectedIndexChanged(null, null);
				}
			}
			catch
			{
			}
			finally {
				enableControl();
				Cursor.Current = wait;
			}
		}

		BindingList<OrgDocGuid> toBindingList(List<OrgDocGuid> lst)
		{
			return lst.ToSortableBindingList<OrgDocGuid>();
		}

        /// <summary>
        /// Write-only: a null or empty value hides the organization label.
        /// </summary>
        string OrgName
        {
            set
            {
				if (!string.IsNullOrEmpty(value)) 
				{
					// "".PadRight(5, ' ') is five spaces, so "Org" becomes "Org     ".
					statusLabelOrg.Text = value+"".PadRight(5, Convert.ToChar(' '));
					statusLabelOrg.Visible = true;
				}
                else
                    statusLabelOrg.Visible = false;
            }
        }

		DateTime dtFrom
        {
            get { return dtpFrom.Value; }
            set { dtpFrom.Value = value; }
        }

		DateTime dtTo
		{
			get { return dtpTo.Value; }
			set { dtpTo.Value = value; }
		}

        /// <summary>
        /// Returns an empty array when no sheet is selected. Otherwise it returns one descriptor
        /// for the selected sheet, with startRowNo 1.
        /// </summary>
        sheetDescriptor[] getSheetDescriptors()
		{
			if (cbSheet.SelectedIndex < 0)
				return Enumerable.Empty<sheetDescriptor>().ToArray();

			return new sheetDescriptor[]{
				new sheetDescriptor()
				{
					Name = cbSheet.SelectedItem.ToString()
					, startRowNo = 1
				}
			};
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
			// Only the designer columns are shown; they bind by DataPropertyName.
			G.AutoGenerateColumns = false;
			// This fires cbDirection_SelectedIndexChanged, which clears the grid and status.
			cbDirection.SelectedIndex = 0;
			dtFrom = DateTime.Now;
			dtTo = dtFrom;
			tbFoleName.Text = string.Empty;
			cbSheet.Items.Clear();
			setStatusLine(0);
			enableControl();
			// Runs last, so a restored file starts from the reset controls and dates.
			defaultLoad();
			// -------------- дополнительные настройки по сборкам --------------------------
			this.miDiadokCard.Text = this.miDiadokCard.Text + " Баланс-2: Архив ЭДО";
		}

		/// <summary>
		/// Восстановление с диска последнего файла сравнения
		/// </summary>
		private void defaultLoad()
		{
			// A saved path is used only if the file still exists.
			var qFileName = LocalSettings.GetValue(cKeyFileName);
			if(!string.IsNullOrEmpty(qFileName) && System.IO.File.Exists(qFileName))
			{
				FileName = qFileName;
				assignSheetList();
				btCheck_Click(null, null);
			}
		}

		private void assignSheetList()
		{
			// Clearing the items resets the selection to -1. Setting index 0 then fires
			// cbSheet_SelectedIndexChanged, which sets the date range from the first sheet.
			cbSheet.Items.Clear();
			dictSheetsData = DiadocExcelReaderNew.extractSheetsData(FileName);
			cbSheet.Items.AddRange(dictSheetsData.Select(s => s.Key).ToArray());
			cbSheet.SelectedIndex = cbSheet.Items.Count == 0 ? -1 : 0;
			clearDataSource();
		}

		private void cbDirection_SelectedIndexChanged(object sender, EventArgs e)
		{
			// _lst is kept, so changing the filter afterwards rebinds the earlier result until a
			// new comparison runs.
			clearDataSource();
			setStatusLine(0);
			enableControl();
		}

		private void btViewXL_Click(object sender, EventArgs e)
		{
			ExcelReader.startXL(this.FileName);
		}

		/// <summary>
		/// Any failure while writing, including a null row list when nothing is bound, yields an
		/// empty name, so Excel is not started.
		/// </summary>
		private void button1_Click_1(object sender, EventArgs e)
		{
			string exFileName;
			try
			{
				XlWriter wr = new XlDiadokWriter(xlFileName(), colWidths, colCaptions, xlRows());
				exFileName = wr.Execute(cbDirection.Text);
			}
			catch
			{
				exFileName = string.Empty;
			}
			if (!string.IsNullOrEmpty(exFileName) && System.IO.File.Exists(exFileName))
				ExcelReader.startXL(exFileName);
		}

		/// <summary>
		/// Joins the direction text and both pickers' displayed dates with underscores, and turns
		/// the dots in the dates into underscores.
		/// </summary>
		string xlFileName()
		{
			return string.Format("{0}_{1}_{2}", cbDirection.Text
				, dtpFrom.Text.Replace('.', '_')
				, dtpTo.Text.Replace('.', '_'));
		}
		/// <summary>
		/// Seven widths, one for each value that xlRows writes per row.
		/// </summary>
		IList<uint> colWidths { get
                {
                    return new uint[] { 30, 50, 30, 30, 50, 30, 20 }.ToList();
                } }
        /// <summary>
        /// Columns[i] goes by column index, not display order, so captions stay in designer order
        /// even after the user drags columns. That order matches the fields in xlRows.
        /// </summary>
        IList<string> colCaptions { get
                {
                    IList<string> res = new List<string>();
                    for (var i = 0; i < G.ColumnCount; i++)
                        res.Add(G.Columns[i].HeaderText);
                    return res;
                } }

        /// <summary>
        /// Exports the rows that are bound now, so the "absent only" filter exports only those
        /// rows.
        /// </summary>
        IList<IList<string>> xlRows()
        {
			IList<IList<string>> res = new List<IList<string>>();

			foreach (var r in lstDataSource)
                res.Add(new List<string>() { r.Org, r.Doc, r.Status, r.arxOrg, r.arxDoc, r.arxType, r.arxStrLoadDate });
			return res;
        }


        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch(cbFilter.SelectedIndex)
			{
				// All rows: the present count is total minus absent; for example 10 rows with 3
				// absent shows 7.
				case 0:
					G.DataSource = getDataSource(_lst);
					if (G.DataSource != null && _lst != null)
					{
						var abcent = getDbAbcentDocList();
						setStatusLine(_lst.Count - abcent.Count);
					}
					break;
				case 1:
					clearDataSource();
					G.DataSource = getDataSource(getDbAbcentDocList());
					// Zero hides the "present in archive" label for the absent-only view.
					setStatusLine(0);
					break;
				default:
					clearDataSource();
					break;
			}
		}

		BindingSource getDataSource(BindingList<OrgDocGuid> lst)
		{
			// Each call builds a new BindingSource, and lstDataSource relies on G.DataSource being
			// one.
			G.DataSource = null;
			BindingSource bs = new BindingSource()
			{
				DataSource = lst
			};
			return bs;
		}

		void clearDataSource()
		{
			G.DataSource = null;
		}

		BindingList<OrgDocGuid> getDbAbcentDocList()
		{
            // A row counts as absent when both arxDoc and arxType are null or empty. With no
            // result yet, the list is empty.
            if (_lst != null)
                return _lst.Where(w => string.IsNullOrEmpty(w.arxDoc) && string.IsNullOrEmpty(w.arxType)).ToSortableBindingList<OrgDocGuid>();
            else
                return Enumerable.Empty<OrgDocGuid>().ToSortableBindingList();
		}

		void setStatusLine(int presentCount = 0)
		{
			// The row count comes from the bound list, not from _lst.
			statusLinesCount.Text = lstDataSource == null ? string.Empty : lstDataSource.Count.ToString();
            toolStripStatusLabel2.Visible = presentCount != 0;
            statusDbPresent.Visible = presentCount != 0;
            // A count of zero hides both labels; the text changes only for positive counts.
            if (presentCount > 0)
			    statusDbPresent.Text = presentCount.ToString();
		}

		void enableControl()
		{
			btViewXL.Enabled = !string.IsNullOrEmpty(FileName);
			btCheck.Enabled = !string.IsNullOrEmpty(FileName) && !(cbSheet.SelectedIndex < 0);
			toExcel.Enabled = lstDataSource != null;
			btDiadocView.Enabled = lstDataSource != null && G.SelectedRows != null && G.SelectedRows.Count > 0;
			miOpenDiadoc.Enabled = btDiadocView.Enabled;
			miGetDocument.Enabled = btDiadocView.Enabled;
			miUrlDiadocDocument.Enabled = btDiadocView.Enabled;
			// With nothing bound the grid has no rows, so SelectedRows.Count is 0 and the list
			// indexer is not reached.
			miDiadokCard.Enabled = G.SelectedRows.Count == 1 && lstDataSource[G.SelectedRows[0].Index].FlowId > 0;
		}

		private void G_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			// Only btDiadocView is updated here; the context menu items keep the state set by
			// enableControl.
			btDiadocView.Enabled = lstDataSource != null && e.RowIndex >= 0;
		}

		IEnumerable<string> getQuartalsList()
		{
			QDates = new List<QDate>();
			DateTime dtStart = new DateTime(DateTime.Now.Year - 1, 1, 1);
			DateTime dtEnd = dtStart.AddMonths(3).AddDays(-1);
			do
			{
				yield return string.Format("{0}  квартал  {1}  года", qvartRimNo(dtStart), dtStart.Year);
				QDates.Add(new QDate() { qStart = dtStart, qEnd = dtEnd });
				dtStart = dtEnd.AddDays(1);
				dtEnd = dtStart.AddMonths(3).AddDays(-1);
			} while (dtStart < DateTime.Now);
		}

		IList<QDate> QDates;

		string qvartRimNo(DateTime dt)
		{
			// Months 1–3 give " I" with a leading space, 4–6 "II", 7–9 "III" and the rest "IV".
			return dt.Month < 4 ? " I" : dt.Month < 7 ? "II" : dt.Month < 10 ? "III" : "IV";
		}

		private void закрытьToolStripMenuItem_Click(object sender, EventArgs e)
		{
            Close();
		}

		private void cbSheet_SelectedIndexChanged(object sender, EventArgs e)
		{
            clearDataSource();
            if (cbSheet.SelectedIndex >= 0)
            {
                // The combo items are dictionary keys, so the text always finds its entry. The
                // date range becomes the earliest and latest xlDate in that sheet's rows that have
                // one; with none, both dates become now.
                var lst = dictSheetsData[cbSheet.Text].Where(w => w.xlDate.HasValue).Select(s => s.xlDate.Value).ToList();
                dtFrom = lst.Count > 0 ? lst.Min() : DateTime.Now;
                dtTo = lst.Count > 0 ? lst.Max() : dtFrom;
            }
            else
            {
                dtFrom = DateTime.Now;
                dtTo = dtFrom;
            }
            enableControl();
		}

		string getDocumentUrl(int idx = -1)
		{
			// Without an index the first selected row is used, which throws if no row is selected.
			if (idx < 0)
				idx = G.SelectedRows[0].Index;

			OrgDocGuid dd = lstDataSource[idx];
			// Only links that start with the Diadoc site prefix are returned; anything else gives
			// an empty string.
			if (dd != null && !string.IsNullOrEmpty(dd.URL) && dd.URL.StartsWith("https://diadoc.kontur.ru"))
				return dd.URL;

			return string.Empty;
		}

		private void btDiadocView_Click(object sender, EventArgs e)
		{
			int rIdx = G.SelectedRows[0].Index;
			string lnk = getDocumentUrl(rIdx);
			if (!string.IsNullOrEmpty(lnk))
            {
                // The link goes to Process.Start to open it outside the application.
                System.Diagnostics.Process.Start(lnk);
            }
		}

		private void miUrlDiadocDocument_Click(object sender, EventArgs e)
		{
			string lnk = getDocumentUrl();
			if(!string.IsNullOrEmpty(lnk))
			{
				Clipboard.Clear();
				// Passing true keeps the text on the clipboard after the application exits.
				Clipboard.SetDataObject(lnk, true);
			}
		}

        private void miGetDocument_Click(object sender, EventArgs e)
		{
			int cnt = 0;
			// The grid has MultiSelect off, so this loop handles at most one row. Each selected
			// row's link is passed on even when it is empty.
			for (int i = 0; i < G.SelectedRows.Count; i++)
            {
                int rowIdx = G.SelectedRows[i].Index;
                DiadocDownloadSingleDoc.LoadDiadocDocument(getDocumentUrl(rowIdx));
                cnt++;
            }
		}

		private void miDiadokCard_Click(object sender, EventArgs e)
		{
            try
            { 
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The message appears when showDocForm finds no single selected row with a
                // positive FlowId.
                if (!this.showDocForm())
                    System.Windows.Forms.MessageBox.Show("Документ отсутствует в базе данных", "Баланс-2: Архив ЭДО", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally { 
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
		}
		bool showDocForm()
        {
			var res = false;

			// Returns true only for exactly one selected row with FlowId above 0; the card window
			// is modal.
			int rowIndex = G.SelectedRows.Count == 1 ? G.SelectedRows[0].Index : -1;
			if (rowIndex > -1) {
				long flowDocId = lstDataSource[rowIndex].FlowId;
				if (flowDocId > 0) 
				{
					var doc = new QuasaNex.Forms.DiadocForms.DiadocDocForm(flowDocId, false);
					doc.ShowDialog();
					res = true;
				}
			}
			return res;
		}

		IList<OrgDocGuid> lstDataSource
		{
			get{
				// Returns null when nothing is bound. Otherwise it returns the list inside the
				// BindingSource, which is either _lst or the filtered list, so grid row indexes
				// are positions in that list.
				if (G.DataSource == null)
					return null;
				return (G.DataSource  as BindingSource).DataSource as IList<OrgDocGuid>;
			}
		}

		

		void CollationForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// An empty name is saved too, and it is then ignored on the next load.
			LocalSettings.SetValue(cKeyFileName, this.FileName);
		}
        const string cKeyFileName = "LastDiadocCollationFileName";
		/// <summary>
		/// The full comparison result; it is null before the first run and after a failed one.
		/// </summary>
		private BindingList<OrgDocGuid> _lst;
		/// <summary>
		/// Maps each sheet name to its rows; the keys fill cbSheet and getCollationArgs passes the
		/// map on.
		/// </summary>
		Dictionary<string, IList<OrgDocGuid>> dictSheetsData;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires their events. Both the "..." button and the select menu
		/// item go to button1_Click, and the context menu's open item shares btDiadocView_Click.
		/// Load and FormClosed drive restoring and saving the file name.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle orgCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle docCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle statusCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dbOrgCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dbDocCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle typeCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle loadDateCellStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CollationForm));
			this.OD = new OpenFileDialog();
			this.tbFoleName = new TextBox();
			this.label1 = new Label();
			this.G = new DataGridView();
			this.colOrg = new DataGridViewTextBoxColumn();
			this.colFileName = new DataGridViewTextBoxColumn();
			this.colStatus = new DataGridViewTextBoxColumn();
			this.colDbOrg = new DataGridViewTextBoxColumn();
			this.colDbDocFile = new DataGridViewTextBoxColumn();
			this.colDDType = new DataGridViewTextBoxColumn();
			this.colLoadDate = new DataGridViewTextBoxColumn();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.miOpenDiadoc = new ToolStripMenuItem();
			this.miUrlDiadocDocument = new ToolStripMenuItem();
			this.miDiadocMeta = new ToolStripMenuItem();
			this.miGetDocument = new ToolStripMenuItem();
			this.miDiadokCard = new ToolStripMenuItem();
			this.cbDirection = new ComboBox();
			this.label3 = new Label();
			this.label5 = new Label();
			this.dtpTo = new DateTimePicker();
			this.dtpFrom = new DateTimePicker();
			this.label10 = new Label();
			this.cbSheet = new ComboBox();
			this.label6 = new Label();
			this.cbFilter = new ComboBox();
			this.statusStrip1 = new StatusStrip();
			this.statusLabelOrg = new ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new ToolStripStatusLabel();
			this.statusLinesCount = new ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new ToolStripStatusLabel();
			this.statusDbPresent = new ToolStripStatusLabel();
			this.label2 = new Label();
			this.menuStrip1 = new MenuStrip();
			this.выбратьФайлToolStripMenuItem = new ToolStripMenuItem();
			this.выбратьToolStripMenuItem = new ToolStripMenuItem();
			this.btViewXL = new ToolStripMenuItem();
			this.btCheck = new ToolStripMenuItem();
			this.btDiadocView = new ToolStripMenuItem();
			this.toExcel = new ToolStripMenuItem();
			this.закрытьToolStripMenuItem = new ToolStripMenuItem();
			this.btOpen = new Button();
			((ISupportInitialize)this.G).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbFoleName
			// 
			this.tbFoleName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.tbFoleName.Location = new Point(190, 66);
			this.tbFoleName.Margin = new Padding(4, 3, 4, 3);
			this.tbFoleName.Name = "tbFoleName";
			this.tbFoleName.ReadOnly = true;
			this.tbFoleName.Size = new Size(998, 21);
			this.tbFoleName.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new Point(17, 59);
			this.label1.Margin = new Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(154, 32);
			this.label1.TabIndex = 3;
			this.label1.Text = "Excel - файл со списком документов в Диадок:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// G
			// 
			this.G.AllowUserToAddRows = false;
			this.G.AllowUserToDeleteRows = false;
			this.G.AllowUserToOrderColumns = true;
			this.G.AllowUserToResizeRows = false;
			this.G.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.G.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			headerCellStyle.BackColor = SystemColors.GradientInactiveCaption;
			headerCellStyle.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			headerCellStyle.ForeColor = SystemColors.WindowText;
			headerCellStyle.SelectionBackColor = SystemColors.GradientInactiveCaption;
			headerCellStyle.SelectionForeColor = SystemColors.GradientInactiveCaption;
			headerCellStyle.WrapMode = DataGridViewTriState.True;
			this.G.ColumnHeadersDefaultCellStyle = headerCellStyle;
			this.G.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.G.Columns.AddRange(new DataGridViewColumn[] {
				this.colOrg,
				this.colFileName,
				this.colStatus,
				this.colDbOrg,
				this.colDbDocFile,
				this.colDDType,
				this.colLoadDate});
			this.G.ContextMenuStrip = this.contextMenuStrip1;
			this.G.EnableHeadersVisualStyles = false;
			this.G.Location = new Point(13, 166);
			this.G.Margin = new Padding(4, 3, 4, 3);
			this.G.MultiSelect = false;
			this.G.Name = "G";
			this.G.ReadOnly = true;
			this.G.RowTemplate.ReadOnly = true;
			this.G.RowTemplate.Resizable = DataGridViewTriState.True;
			this.G.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.G.Size = new Size(1227, 428);
			this.G.TabIndex = 8;
			this.G.RowEnter += new DataGridViewCellEventHandler(this.G_RowEnter);
			// 
			// colOrg
			// 
			this.colOrg.DataPropertyName = "Org";
			orgCellStyle.BackColor = Color.AliceBlue;
			this.colOrg.DefaultCellStyle = orgCellStyle;
			this.colOrg.FillWeight = 15.2284F;
			this.colOrg.HeaderText = "Диадок: Контрагент";
			this.colOrg.Name = "colOrg";
			this.colOrg.ReadOnly = true;
			// 
			// colFileName
			// 
			this.colFileName.DataPropertyName = "Doc";
			docCellStyle.BackColor = Color.AliceBlue;
			this.colFileName.DefaultCellStyle = docCellStyle;
			this.colFileName.FillWeight = 15.2284F;
			this.colFileName.HeaderText = "Диадок:  Документ";
			this.colFileName.Name = "colFileName";
			this.colFileName.ReadOnly = true;
			// 
			// colStatus
			// 
			this.colStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.colStatus.DataPropertyName = "Status";
			statusCellStyle.BackColor = Color.AliceBlue;
			this.colStatus.DefaultCellStyle = statusCellStyle;
			this.colStatus.FillWeight = 523.858F;
			this.colStatus.HeaderText = "Диадок: Статус";
			this.colStatus.Name = "colStatus";
			this.colStatus.ReadOnly = true;
			this.colStatus.Width = 175;
			// 
			// colDbOrg
			// 
			this.colDbOrg.DataPropertyName = "arxOrg";
			dbOrgCellStyle.BackColor = Color.Honeydew;
			this.colDbOrg.DefaultCellStyle = dbOrgCellStyle;
			this.colDbOrg.FillWeight = 15.2284F;
			this.colDbOrg.HeaderText = "Б2-Архив ЭДО: Контрагент";
			this.colDbOrg.Name = "colDbOrg";
			this.colDbOrg.ReadOnly = true;
			// 
			// colDbDocFile
			// 
			this.colDbDocFile.DataPropertyName = "arxDoc";
			dbDocCellStyle.BackColor = Color.Honeydew;
			this.colDbDocFile.DefaultCellStyle = dbDocCellStyle;
			this.colDbDocFile.FillWeight = 15.2284F;
			this.colDbDocFile.HeaderText = "Б2-Архив ЭДО: Документ";
			this.colDbDocFile.Name = "colDbDocFile";
			this.colDbDocFile.ReadOnly = true;
			// 
			// colDDType
			// 
			this.colDDType.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.colDDType.DataPropertyName = "arxType";
			typeCellStyle.BackColor = Color.Honeydew;
			this.colDDType.DefaultCellStyle = typeCellStyle;
			this.colDDType.FillWeight = 15.2284F;
			this.colDDType.HeaderText = "Б2-Архив ЭДО: Тип  документа";
			this.colDDType.Name = "colDDType";
			this.colDDType.ReadOnly = true;
			this.colDDType.Width = 175;
			// 
			// colLoadDate
			// 
			this.colLoadDate.DataPropertyName = "arxLoadDate";
			loadDateCellStyle.BackColor = Color.Honeydew;
			this.colLoadDate.DefaultCellStyle = loadDateCellStyle;
			this.colLoadDate.FillWeight = 10F;
			this.colLoadDate.HeaderText = "Б2-Архив ЭДО: Дата загрузки";
			this.colLoadDate.Name = "colLoadDate";
			this.colLoadDate.ReadOnly = true;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
				this.miOpenDiadoc,
				this.miUrlDiadocDocument,
				this.miDiadocMeta,
				this.miGetDocument,
				this.miDiadokCard});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(410, 114);
			// 
			// miOpenDiadoc
			// 
			this.miOpenDiadoc.Name = "miOpenDiadoc";
			this.miOpenDiadoc.Size = new Size(409, 22);
			this.miOpenDiadoc.Text = "Открыть в Диадок";
			this.miOpenDiadoc.Click += new EventHandler(this.btDiadocView_Click);
			// 
			// miUrlDiadocDocument
			// 
			this.miUrlDiadocDocument.Name = "miUrlDiadocDocument";
			this.miUrlDiadocDocument.Size = new Size(409, 22);
			this.miUrlDiadocDocument.Text = "Скопировать URL адрес документа в Диадок в буфер обмена";
			this.miUrlDiadocDocument.Click += new EventHandler(this.miUrlDiadocDocument_Click);
			// 
			// miDiadocMeta
			// 
			this.miDiadocMeta.Enabled = false;
			this.miDiadocMeta.Name = "miDiadocMeta";
			this.miDiadocMeta.Size = new Size(409, 22);
			this.miDiadocMeta.Text = "Метаинформации документа Диадок";
			this.miDiadocMeta.Visible = false;
			// 
			// miGetDocument
			// 
			this.miGetDocument.Enabled = false;
			this.miGetDocument.Name = "miGetDocument";
			this.miGetDocument.Size = new Size(409, 22);
			this.miGetDocument.Text = "Получить документ Диадок";
			this.miGetDocument.Click += new EventHandler(this.miGetDocument_Click);
			// 
			// miDiadokCard
			// 
			this.miDiadokCard.Name = "miDiadokCard";
			this.miDiadokCard.Size = new Size(409, 22);
			this.miDiadokCard.Text = "Карточка документа в Архиве";
			this.miDiadokCard.Click += new EventHandler(this.miDiadokCard_Click);
			// 
			// cbDirection
			// 
			this.cbDirection.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbDirection.FormattingEnabled = true;
			this.cbDirection.Items.AddRange(new object[] {
				"Входящие",
				"Исходящие"});
			this.cbDirection.Location = new Point(190, 99);
			this.cbDirection.Margin = new Padding(4, 3, 4, 3);
			this.cbDirection.Name = "cbDirection";
			this.cbDirection.Size = new Size(220, 23);
			this.cbDirection.TabIndex = 5;
			this.cbDirection.SelectedIndexChanged += new EventHandler(this.cbDirection_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(95, 103);
			this.label3.Margin = new Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new Size(89, 15);
			this.label3.TabIndex = 9;
			this.label3.Text = "Направление:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(751, 141);
			this.label5.Margin = new Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new Size(28, 15);
			this.label5.TabIndex = 11;
			this.label5.Text = "ПО:";
			// 
			// dtpTo
			// 
			this.dtpTo.Format = DateTimePickerFormat.Short;
			this.dtpTo.Location = new Point(787, 139);
			this.dtpTo.Margin = new Padding(4, 3, 4, 3);
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.Size = new Size(116, 21);
			this.dtpTo.TabIndex = 30;
			// 
			// dtpFrom
			// 
			this.dtpFrom.Format = DateTimePickerFormat.Short;
			this.dtpFrom.Location = new Point(621, 138);
			this.dtpFrom.Margin = new Padding(4, 3, 4, 3);
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.Size = new Size(116, 21);
			this.dtpFrom.TabIndex = 25;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new Point(490, 103);
			this.label10.Margin = new Padding(4, 0, 4, 0);
			this.label10.Name = "label10";
			this.label10.Size = new Size(122, 15);
			this.label10.TabIndex = 15;
			this.label10.Text = "Загрузить из листа:";
			// 
			// cbSheet
			// 
			this.cbSheet.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbSheet.FormattingEnabled = true;
			this.cbSheet.Location = new Point(621, 99);
			this.cbSheet.Margin = new Padding(4, 3, 4, 3);
			this.cbSheet.Name = "cbSheet";
			this.cbSheet.Size = new Size(282, 23);
			this.cbSheet.TabIndex = 15;
			this.cbSheet.SelectedIndexChanged += new EventHandler(this.cbSheet_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(127, 139);
			this.label6.Margin = new Padding(4, 0, 4, 0);
			this.label6.Name = "label6";
			this.label6.Size = new Size(56, 15);
			this.label6.TabIndex = 21;
			this.label6.Text = "Фильтр:";
			this.label6.TextAlign = ContentAlignment.MiddleRight;
			// 
			// cbFilter
			// 
			this.cbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFilter.FormattingEnabled = true;
			this.cbFilter.Items.AddRange(new object[] {
				"Все",
				"Только отсутствующие"});
			this.cbFilter.Location = new Point(190, 136);
			this.cbFilter.Margin = new Padding(4, 3, 4, 3);
			this.cbFilter.Name = "cbFilter";
			this.cbFilter.Size = new Size(220, 23);
			this.cbFilter.TabIndex = 20;
			this.cbFilter.SelectedIndexChanged += new EventHandler(this.cbFilter_SelectedIndexChanged);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new ToolStripItem[] {
				this.statusLabelOrg,
				this.toolStripStatusLabel1,
				this.statusLinesCount,
				this.toolStripStatusLabel2,
				this.statusDbPresent});
			this.statusStrip1.Location = new Point(0, 609);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Padding = new Padding(1, 0, 16, 0);
			this.statusStrip1.Size = new Size(1248, 22);
			this.statusStrip1.TabIndex = 23;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// statusLabelOrg
			// 
			this.statusLabelOrg.Name = "statusLabelOrg";
			this.statusLabelOrg.Size = new Size(79, 17);
			this.statusLabelOrg.Text = "Организация";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new Size(129, 17);
			this.toolStripStatusLabel1.Text = "Документов в Диадок:";
			// 
			// statusLinesCount
			// 
			this.statusLinesCount.Name = "statusLinesCount";
			this.statusLinesCount.Size = new Size(118, 17);
			this.statusLinesCount.Text = "toolStripStatusLabel2";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new Size(108, 17);
			this.toolStripStatusLabel2.Text = "   В Б2: Архив ЭДО:";
			// 
			// statusDbPresent
			// 
			this.statusDbPresent.Name = "statusDbPresent";
			this.statusDbPresent.Size = new Size(90, 17);
			this.statusDbPresent.Text = "statusDbAbsent";
			// 
			// label2
			// 
			this.label2.Location = new Point(420, 140);
			this.label2.Margin = new Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(194, 15);
			this.label2.TabIndex = 24;
			this.label2.Text = "Дата отправки/получения   С:";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new ToolStripItem[] {
				this.выбратьФайлToolStripMenuItem,
				this.btCheck,
				this.btDiadocView,
				this.toExcel,
				this.закрытьToolStripMenuItem});
			this.menuStrip1.Location = new Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new Padding(7, 2, 0, 2);
			this.menuStrip1.ShowItemToolTips = true;
			this.menuStrip1.Size = new Size(1248, 55);
			this.menuStrip1.TabIndex = 28;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// выбратьФайлToolStripMenuItem
			// 
			this.выбратьФайлToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.выбратьToolStripMenuItem,
				this.btViewXL});
			this.выбратьФайлToolStripMenuItem.Image = ((Image)(resources.GetObject("выбратьФайлToolStripMenuItem.Image")));
			this.выбратьФайлToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
			this.выбратьФайлToolStripMenuItem.Name = "выбратьФайлToolStripMenuItem";
			this.выбратьФайлToolStripMenuItem.Size = new Size(51, 51);
			this.выбратьФайлToolStripMenuItem.Text = " Файл";
			this.выбратьФайлToolStripMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
			// 
			// выбратьToolStripMenuItem
			// 
			this.выбратьToolStripMenuItem.Image = ((Image)(resources.GetObject("выбратьToolStripMenuItem.Image")));
			this.выбратьToolStripMenuItem.Name = "выбратьToolStripMenuItem";
			this.выбратьToolStripMenuItem.Size = new Size(204, 22);
			this.выбратьToolStripMenuItem.Text = "Выбрать для сравнения";
			this.выбратьToolStripMenuItem.ToolTipText = "Выбрать Excel-файл со списком документов в Диадок для сравнения";
			this.выбратьToolStripMenuItem.Click += new EventHandler(this.button1_Click);
			// 
			// btViewXL
			// 
			this.btViewXL.Image = ((Image)(resources.GetObject("btViewXL.Image")));
			this.btViewXL.ImageScaling = ToolStripItemImageScaling.None;
			this.btViewXL.Name = "btViewXL";
			this.btViewXL.Size = new Size(204, 22);
			this.btViewXL.Text = "Просмотреть";
			this.btViewXL.ToolTipText = "Просмотреть выбранный Excel - файл данных";
			this.btViewXL.Click += new EventHandler(this.btViewXL_Click);
			// 
			// btCheck
			// 
			this.btCheck.Image = ((Image)(resources.GetObject("btCheck.Image")));
			this.btCheck.ImageScaling = ToolStripItemImageScaling.None;
			this.btCheck.Name = "btCheck";
			this.btCheck.Size = new Size(71, 51);
			this.btCheck.Text = "Сравнить";
			this.btCheck.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btCheck.ToolTipText = "Произвести сравнение данных из Excel - файла и Архива ЭДО";
			this.btCheck.Click += new EventHandler(this.btCheck_Click);
			// 
			// btDiadocView
			// 
			this.btDiadocView.Image = ((Image)(resources.GetObject("btDiadocView.Image")));
			this.btDiadocView.ImageScaling = ToolStripItemImageScaling.None;
			this.btDiadocView.Name = "btDiadocView";
			this.btDiadocView.Size = new Size(118, 51);
			this.btDiadocView.Text = "Открыть в Диадок";
			this.btDiadocView.TextImageRelation = TextImageRelation.ImageAboveText;
			this.btDiadocView.ToolTipText = "Просмотр выбранного в списке сравнения документа на сайте Диадок";
			this.btDiadocView.Click += new EventHandler(this.btDiadocView_Click);
			// 
			// toExcel
			// 
			this.toExcel.Image = ((Image)(resources.GetObject("toExcel.Image")));
			this.toExcel.ImageScaling = ToolStripItemImageScaling.None;
			this.toExcel.Name = "toExcel";
			this.toExcel.Size = new Size(115, 51);
			this.toExcel.Text = "Сохранить в Excel";
			this.toExcel.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toExcel.ToolTipText = "Выгрузить результат сравнения в Excel";
			this.toExcel.Click += new EventHandler(this.button1_Click_1);
			// 
			// закрытьToolStripMenuItem
			// 
			this.закрытьToolStripMenuItem.Image = ((Image)(resources.GetObject("закрытьToolStripMenuItem.Image")));
			this.закрытьToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
			this.закрытьToolStripMenuItem.Name = "закрытьToolStripMenuItem";
			this.закрытьToolStripMenuItem.Size = new Size(65, 51);
			this.закрытьToolStripMenuItem.Text = "Закрыть";
			this.закрытьToolStripMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
			this.закрытьToolStripMenuItem.ToolTipText = "Закрыть программу";
			this.закрытьToolStripMenuItem.Click += new EventHandler(this.закрытьToolStripMenuItem_Click);
			// 
			// btOpen
			// 
			this.btOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btOpen.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.btOpen.Location = new Point(1201, 65);
			this.btOpen.Margin = new Padding(4, 3, 4, 3);
			this.btOpen.Name = "btOpen";
			this.btOpen.Size = new Size(27, 23);
			this.btOpen.TabIndex = 2;
			this.btOpen.Text = "...";
			this.btOpen.UseVisualStyleBackColor = true;
			this.btOpen.Click += new EventHandler(this.button1_Click);
			// 
			// CollationForm
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1248, 631);
			this.Controls.Add(this.btOpen);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.cbFilter);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.cbSheet);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.dtpFrom);
			this.Controls.Add(this.dtpTo);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbDirection);
			this.Controls.Add(this.G);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbFoleName);
			this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new Padding(4, 3, 4, 3);
			this.Name = "CollationForm";
			this.RightToLeftLayout = true;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Сравнение списков документов в Диадок и в Архиве";
			this.FormClosed += new FormClosedEventHandler(this.CollationForm_FormClosed);
			this.Load += new EventHandler(this.FormMain_Load);
			((ISupportInitialize)this.G).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Holds one quarter's first and last day, as filled in by getQuartalsList.
		/// </summary>
		private struct QDate
		{
			public DateTime qStart;
			public DateTime qEnd;
		}
	}
}
