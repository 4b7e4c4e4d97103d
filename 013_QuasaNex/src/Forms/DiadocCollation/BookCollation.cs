/*
 * Compares the invoices of a purchase or sales book file, XML or xlsx, with the documents of the
 * briefcase held in Scheme, and shows each book/briefcase pair side by side in grid G. Setting
 * FileName picks an executor by file extension, fills the sheet list for Excel files and runs
 * Execute. Execute builds criteria from the check boxes, gets the rows from the executor, binds
 * them through a BindingSource and refreshes the counters, the date range and the book picture.
 * The filter and match check boxes re-run the comparison and keep the selected row by its hash.
 * Column header clicks re-sort the bound list. From a row the user can open the archive card,
 * remove the document from the briefcase (which saves the scheme), or export the grid to Excel.
 */
using RalleRo.Data.Factories.FactSchemes;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Forms.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.DiadocCollation
{
	public partial class BookCollation : Form
	{
		public BookCollation()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must be set before a file is chosen, because createArgs reads its XmlScheme and Id; Load
		/// copes with null and only blanks the labels.
		/// </summary>
		public SchemeOne Scheme { get; set; }

		/// <summary>
		/// {0} is filled with the briefcase name in Load.
		/// </summary>
		private const string cCaption = "Сверка документов портфеля «{0}» с книгами покупок/продаж";
		private const string xl2007filter = "*.xlsx";
		private const string xmlFilter = "*.xml";

		/// <summary>
		/// Rows last produced by Execute; after a header sort the BindingSource holds a new sorted
		/// List instead, so the grid is read through DataRows.
		/// </summary>
		private BindingList<global::DiadocCollation.BookExcelArxiveProps> _lst;
		/// <summary>
		/// Created by AssignExecutor for the current file; stays null until a file with a known
		/// extension has been chosen.
		/// </summary>
		private global::DiadocCollation.BookExcecutor _exec;

		#region FileName
		public string FileName
		{
			get { return tbFileName.Text; }
			// Assigning a path at once creates the executor and runs the comparison, then enables
			// viewing the file, which Load disabled.
			set
			{
				tbFileName.Text = value;
				onSetFileName();
				btViewXL.Enabled = true;
			}
		}
		#endregion

		#region BriefcaseName
		public string BriefcaseName
		{
			get { return tbBriefcase.Text; }
			set { tbBriefcase.Text = value; }
		}
		#endregion
		#region Form_Load()
		/// <summary>
		/// Setting the match check boxes here fires cbBy_CheckedChanged, but Execute returns at
		/// once because no executor exists yet.
		/// </summary>
		private void BookCollation_Load(object sender, EventArgs e)
		{
			btViewXL.Enabled = false;
			colKPP.Visible = false;

			colKPP.Visible = false;
			colBookSumAll.Visible = false;
			colBookSumTax.Visible = false;
			colArxSumAll.Visible = false;
			colArxSumTax.Visible = false;
			colBrifKPP.Visible = false;

			cbByKPP.Checked = false;
			cbByINN.Checked = true;
			cbByDate.Checked = true;
			cbByNumber.Checked = true;
			this.Width = 1350;

			statusXlCount.Text = string.Empty;
			statusDbPresent.Text = string.Empty;

			G.AutoGenerateColumns = false;
			// Index 0 also shows the first IL image through cbBooks_SelectedIndexChanged.
			cbBooks.SelectedIndex = 0;

			statusLabelOrg.Text = Scheme != null ? Scheme.MasterName : string.Empty;
			BriefcaseName = Scheme != null ? Scheme.Name : string.Empty;

			Collated = string.Empty;

			this.Text = string.Format(cCaption, BriefcaseName);
		}
		#endregion
		#region Collated
		protected string Collated
		{
			get
			{
				return statusCollated.Text;
			}
			// Green only for a positive count: "5" is green, while "0", an empty string or any
			// non-numeric text falls back to the normal text colour.
			set
			{
				statusCollated.Text = value;
				int n;
				if (int.TryParse(value, out n) && (n > 0))
				{
					toolStripStatusLabel3.ForeColor = Color.DarkGreen;
					statusCollated.ForeColor = Color.DarkGreen;
				}
				else
				{
					toolStripStatusLabel3.ForeColor = SystemColors.ControlText;
					statusCollated.ForeColor = SystemColors.ControlText;
				}
			}
		}
		#endregion 
		private void debugLoad(string fileName)
		{
			FileName = fileName;
			cbBooks.SelectedIndex = 1;
		}

		#region btOpen_Click
		private void btOpen_Click(object sender, EventArgs e)
		{
			string fileName = string.Empty;

			// Each filter entry is a "description|pattern" pair; the first entry joins both
			// patterns with ';' so XML and xlsx files show together.
			string filter = string.Format("Файлы XML и MS Excel ({0})|{1}|Файлы XML ({2})|{2}|Файлы MS Excel ({3})|{3}|Все файлы ({4})|{4}",
				$"{xmlFilter}, {xl2007filter}",
				$"{xmlFilter};{xl2007filter}",
				xmlFilter,
				xl2007filter,
				FormUtils.alFilter);

			if (global::DiadocCollation.ExcelExchange.ExcelReader.ExecuteExcelFileImport(ref fileName,
				filter,
				string.Empty))
			{
				// FileName is set only when the dialog reports success, so a cancelled choice
				// keeps the current file and results.
				FileName = fileName;
			}
		}
		#endregion
		#region Executor
		private global::DiadocCollation.BookExcecutor Executor
		{
			get
			{
				return _exec;
			}
		}
		/// <summary>
		/// The extension, lower-cased (".XML" becomes ".xml"), is matched against the end of the
		/// filter patterns, so "*.xml".EndsWith(".xml") selects the XML executor; an unknown
		/// extension leaves _exec null and Execute shows an empty grid.
		/// </summary>
		private void AssignExecutor()
		{
			_exec = null;
			string ext = Path.GetExtension(FileName).ToLower();
			if (xmlFilter.EndsWith(ext))
			{
				AssignExecutorXML();
			}
			if (xl2007filter.EndsWith(ext))
			{
				AssignExecutorXL();
			}
		}

		private void AssignExecutorXML()
		{
			global::DiadocCollation.BookCollationArgs args = createArgs();
			_exec = new global::DiadocCollation.XmlExecutor(args);
			// The handler is detached before the items are cleared so that emptying the list does
			// not run Execute; for XML it stays detached because there are no sheets to choose.
			cbSheet.SelectedIndexChanged -= cbSheet_SelectedIndexChanged;
			cbSheet.Items.Clear();
			cbSheet.SelectedIndex = -1;
			cbSheet.Enabled = false;
		}
		private void AssignExecutorXL()
		{
			global::DiadocCollation.BookCollationArgs args = createArgs();
			_exec = new global::DiadocCollation.ExcelExecutor(args);
			// Detached while the list is refilled and reattached before the first sheet is
			// selected, so that selection fires cbSheet_SelectedIndexChanged and runs Execute for
			// that sheet.
			cbSheet.SelectedIndexChanged -= cbSheet_SelectedIndexChanged;
			cbSheet.Items.Clear();
			cbSheet.Items.AddRange(Executor.AllXlSheets.Cast<string>().ToArray());
			cbSheet.SelectedIndexChanged += cbSheet_SelectedIndexChanged;
			cbSheet.SelectedIndex = cbSheet.Items.Count > 0 ? 0 : -1;
			// The list can be changed only when there is more than one sheet to choose from.
			cbSheet.Enabled = cbSheet.Items.Count > 1;
		}
		#endregion
		private void onSetFileName()
		{
			AssignExecutor();
			Execute();
		}

		/// <summary>
		/// The grid is unbound first so that no stale rows remain when there is nothing to compare.
		/// The sheet name must reach the executor before getBooks, which reads it.
		/// </summary>
		private void Execute()
		{
			clearDataSource();
			if ((Executor == null) || string.IsNullOrEmpty(FileName))
			{
				return;
			}
			// The wait cursor is restored in finally even if the executor throws.
			Cursor save = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				_lst = null;
				if ((Executor != null))
				{
					Executor.activeSheetName = cbSheet.Text;
					_lst = toBindingList(Executor.getBooks(GetBooksCriteria()));
					statusXlCount.Text = Executor.xlCount.ToString();
					statusDbPresent.Text = Executor.arxCount.ToString();
					Collated = Executor.Collated.ToString();
					// The date pickers only show the range the executor found; they are disabled
					// and nothing reads them back except the export file name.
					dtpFrom.Value = Executor.DateFrom;
					dtpTo.Value = Executor.DateTo;
					setPicture();
					collsResize();
				}
				else
				{
					_lst = toBindingList(new List<global::DiadocCollation.BookExcelArxiveProps>());
				}
				setDataSource(_lst);
			}
			finally
			{
				Cursor.Current = save;
			}
		}

		/// <summary>
		/// An empty SelectedPair compares equal to the default KeyValuePair, meaning no book was
		/// recognised; the combo and its picture are then cleared.
		/// </summary>
		private void setPicture()
		{
			var pair = Executor.SelectedPair;

			if (new KeyValuePair<global::DiadocCollation.BookDescriptor, IList<global::DiadocCollation.BookProperties>>().Equals(pair))
			{
				cbBooks.SelectedIndex = -1;
				return;
			}

			pair = Executor.SelectedPair;
			// Index 1 for Продажи and 0 for Покупки follows the order of the cbBooks items and the
			// IL images.
			switch (pair.Key.BookType)
			{
				case global::DiadocCollation.ExcelExchange.BookType.Продажи:
					cbBooks.SelectedIndex = 1;
					break;
				case global::DiadocCollation.ExcelExchange.BookType.Покупки:
					cbBooks.SelectedIndex = 0;
					break;
				default:
					cbBooks.SelectedIndex = -1;
					break;
			}
		}

		//		collConditions конфигурация
		private global::DiadocCollation.BookExcecutor.BooksCriteria GetBooksCriteria()
		{
			// InnOnly is empty unless cbInnOnly is ticked; tbInn is filled by G_RowEnter from the
			// row the user last entered.
			return new global::DiadocCollation.BookExcecutor.BooksCriteria()
			{
				InnOnly = cbInnOnly.Checked ? tbInn.Text : string.Empty,
				byKPP = cbByKPP.Checked,
				byINN = cbByINN.Checked,
				byDate = cbByDate.Checked,
				byNo = cbByNumber.Checked,
				noMatchOnly = cbDifff.Checked
			};
		}
		#region createArgs
		private global::DiadocCollation.BookCollationArgs createArgs() => new global::DiadocCollation.BookCollationArgs()
		{
			// Splitters the executor is given for date/number and INN/KPP pairs inside combined
			// values.
			splitterDateNo = ' ',
			splitterInnKpp = '/',

			FileName = FileName,
			xmlScheme = Scheme.XmlScheme,
			schemeID = Scheme.Id
		};
		#endregion

		/// <summary>
		/// Positions of the grid columns in the designer's AddRange order (0 is colOrg, 9 is
		/// colDbOrg); G_CellPainting and the header sort depend on this order, so adding or moving
		/// a column there means updating these values.
		/// </summary>
		private const int idxColINN = 1;
		private const int idxColKPP = 2;
		private const int idxColNo = 3;
		private const int idxColDate = 4;
		private const int idxColSumAll = 5;
		private const int idxColSumTax = 6;
		private const int idxColArxSumAll = 7;
		private const int idxColArxSumTax = 8;

		private const int idxColArxINN = 10;
		private const int idxColArxKPP = 11;
		private const int idxColArxNo = 12;
		private const int idxColArxDate = 13;
		/// <summary>
		/// The six columns whose SortMode is Programmatic: book and briefcase INN, number and date.
		/// </summary>
		private readonly int[] colIdxs = { 1, 10, 3, 12, 4, 13 };

		private const SortOrder defSortOrder = SortOrder.Ascending;
		/// <summary>
		/// One sort direction shared by all columns; it starts as None, and clicking another
		/// sortable column continues the same cycle instead of starting over.
		/// </summary>
		private SortOrder currSortOrder;


		#region SetDataSource()
		private BindingList<global::DiadocCollation.BookExcelArxiveProps> toBindingList(List<global::DiadocCollation.BookExcelArxiveProps> lst) =>
		  lst.ToSortableBindingList();

		/// <summary>
		/// The list is wrapped in a BindingSource; DataRows, showCard and G_RowEnter rely on
		/// G.DataSource being that BindingSource.
		/// </summary>
		private void setDataSource(BindingList<global::DiadocCollation.BookExcelArxiveProps> lst)
		{
			clearDataSource();
			var bs = new BindingSource();
			bs.DataSource = lst;
			G.DataSource = bs;
		}

		private void clearDataSource() => G.DataSource = null;
		#endregion
		#region ShowDocForm
		/// <summary>
		/// Returns false when no form exists for the id or opening it throws. The cursor is
		/// restored before ShowDialog so the modal card does not keep the wait cursor.
		/// </summary>
		private bool showDocForm(long flowId)
		{
			Cursor save = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				var f = FormUtils.getDocForm(flowId);
				if (f == null)
				{
					return false;
				}
				else
				{
					Cursor.Current = save;
					f.ShowDialog();
					return true;
				}
			}
			catch
			{
				return false;
			}
			finally
			{
				Cursor.Current = save;
			}
		}
		#endregion

		private void G_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			showCard(e.RowIndex);
		}
		/// <summary>
		/// Grid row indexes equal list indexes because the list is bound unfiltered. Only rows that
		/// have a briefcase document (arxDocId &gt; 0) open a card; book-only rows do nothing.
		/// </summary>
		private void showCard(int RowIndex)
		{
			if (RowIndex < 0) return;
			var lst = (G.DataSource as BindingSource).DataSource as IList<global::DiadocCollation.BookExcelArxiveProps>;

			if (lst != null)
				if ((RowIndex >= 0))
				{
					global::DiadocCollation.BookExcelArxiveProps row = lst[RowIndex];
					if (row.arxDocId > 0)
					{
						showDocForm(row.arxDocId);
					}
				}
		}

		private void cbBooks_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo index is used directly as the IL image index; -1 clears the picture.
			if (cbBooks.SelectedIndex > -1)
				picBox.Image = IL.Images[cbBooks.SelectedIndex];
			else
				picBox.Image = null;
		}

		private void btClose_Click(object sender, EventArgs e) => Close();

		/// <summary>
		/// Re-creates the executor so the file is read again, which also resets the sheet list to
		/// the first sheet.
		/// </summary>
		private void btExecute_Click_1(object sender, EventArgs e)
		{
			AssignExecutor();
			Execute();
		}

		private void btViewXL_Click_1(object sender, EventArgs e) => global::DiadocCollation.ExcelExchange.ExcelReader.startXL(FileName);

		private void выбратьToolStripMenuItem_Click(object sender, EventArgs e) => btOpen_Click(null, null);

		private void btCard_Click(object sender, EventArgs e)
		{
			if (G.SelectedRows.Count > 0)
				showCard(G.SelectedRows[0].Index);
		}

		private void btToExcel_Click(object sender, EventArgs e)
		{
			string fileName = string.Empty;
			try
			{
				// The book name from the combo becomes the sheet name of the exported workbook.
				string shtName = cbBooks.Text;
				fileName = new global::DiadocCollation.ExcelExchange.XlBookWriter(xlFileName(), new global::DiadocCollation.XlTaskBookCollation()
				{
					ShowSum = cbShowSum.Checked,
					ShowKpp = cbShowKPP.Checked,
					colCaptions = colCaptions,
					colWidths = colWidths,
					DataRows = DataRows
				}).Execute(shtName);
			}
			catch
			{
				/* при ошибке не создается fileName */
				fileName = string.Empty;
			}
			if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName)) global::DiadocCollation.ExcelExchange.ExcelReader.startXL(fileName);
		}
		/// <summary>
		/// Built from the book name and both picker texts with dots replaced by underscores, so the
		/// name holds no extra dots.
		/// </summary>
		string xlFileName() => $"{cbBooks.Text}_{dtpFrom.Text.Replace('.', '_')}_{dtpTo.Text.Replace('.', '_')}";
		/// <summary>
		/// Fourteen widths, one per grid column in the designer's order.
		/// </summary>
		private IList<uint> colWidths => new uint[] {30, 17, 17, 20, 17, 17, 17, 17, 17, 30, 17, 17, 20, 17} .ToList<uint>();
		private IList<string> colCaptions
		{
			// Captions are taken from all grid columns, hidden ones included; ShowSum and ShowKpp
			// are passed to the export separately.
			get
			{
				List<string> res = new List<string>();
				for (int idx = 0; idx < G.ColumnCount; idx++)
				{
					var col = G.Columns[idx];
					res.Add(col.HeaderText);
				}
				return res;
			}
		}
		/// <summary>
		/// Null while nothing is bound; otherwise either the original BindingList or the List put
		/// in place by a header sort.
		/// </summary>
		private IList<global::DiadocCollation.BookExcelArxiveProps> DataRows => (G.DataSource != null) ? (G.DataSource as BindingSource).DataSource as IList<global::DiadocCollation.BookExcelArxiveProps> :
				null;

		private string ds(DateTime? dt)
		{
			if (dt == null)
			{
				return string.Empty;
			}
			return dt.Value.ToString("dd.MM. yyyy");
		}

		private IList<IList<string>> xlRows()
		{
			IList<IList<string>> res = new List<IList<string>>();

			foreach (var row in DataRows)
			{
				res.Add(cbShowSum.Checked ?
					new List<string>()
                    {
                    row.Org, 
	                    row.Inn, 
	                    row.Kpp, 
	                    row.DocNo, 
	                    ds(row.DocDate), 
	                    row.SumAll == null ? string.Empty : row.SumAll.Value.ToString("0.##"), 
	                    row.SumTax == null ? string.Empty : row.SumTax.Value.ToString("0.##"), 
	                    row.arxSumAll == null ? string.Empty : row.arxSumAll.Value.ToString("0.##"), 
	                    row.arxSumTax == null ? string.Empty : row.arxSumTax.Value.ToString("0.##"),
	                    row.arxOrg,
	                    row.arxInn,
	                    row.arxKpp,
	                    row.arxDocNo,
	                    ds(row.arxDocDate)
                    }
                    :
                    new List<string>()
                    {
                    row.Org, 
	                    row.Inn, 
	                    row.Kpp, 
	                    row.DocNo, 
	                    ds(row.DocDate), 
	                    row.arxOrg,
	                    row.arxInn,
	                    row.arxKpp,
	                    row.arxDocNo,
	                    ds(row.arxDocDate) 
                    });

			}
			return res;
		}

		#region cbSheet_SelectedIndexChanged()
		/// <summary>
		/// Ignored while the list is empty; otherwise reloads the comparison for the chosen sheet.
		/// </summary>
		private void cbSheet_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((Executor != null) && (cbSheet.Items.Count > 0))
			{
				Executor.activeSheetName = cbSheet.Text;
				Execute();
			}
		}
		#endregion

		private void cbBy_CheckedChanged(object sender, EventArgs e)
		{
			execWithBookMark();
		}
		#region G_RowEnter()
		/// <summary>
		/// Takes the book INN, or the briefcase INN when the row exists only in the briefcase, as
		/// the value for the INN-only filter.
		/// </summary>
		private void G_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			var lst = (G.DataSource as BindingSource).DataSource as IList<global::DiadocCollation.BookExcelArxiveProps>;
			if (lst != null)
				if (e.RowIndex >= 0)
				{
					global::DiadocCollation.BookExcelArxiveProps row = lst[e.RowIndex];
					tbInn.Text = string.IsNullOrEmpty(row.Inn) ? row.arxInn : row.Inn;
					return;
				}
			tbInn.Text = string.Empty;
		}
		#endregion
		private void cbInnOnly_CheckedChanged(object sender, EventArgs e)
		{
			execWithBookMark();
		}

		/// <summary>
		/// The executor removes the document and returns the updated scheme XML; only on success is
		/// it stored in Scheme, saved, and the row removed from the grid and from the briefcase
		/// count.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (G.SelectedRows.Count > 0)
			{
				var idx = G.SelectedRows[0].Index;
				var row = DataRows[idx];

				if (Executor.cmdTryDeleteFromBriefcase(row, out string file))
				{
					Scheme.XmlScheme = file;
					new SchemeFactory().UpdateScheme(Scheme);
					G.Rows.RemoveAt(idx);
					statusDbPresent.Text = Executor.arxCount.ToString();
				}
			}
		}

		private void G_DataSourceChanged(object sender, EventArgs e)
		{
			// The context menu is enabled only when there are rows; the null check comes first so
			// DataRows is never read while nothing is bound.
			localMenu.Enabled = G.DataSource != null  && DataRows.Any();
		}

		private void карточкаДокументаВАрхивеToolStripMenuItem_Click(object sender, EventArgs e)
		{
			btCard_Click(null, null);
		}

		/// <summary>
		/// Column 0 and header cells are skipped. Differences in amounts turn the text red, and
		/// differences in INN, number or date give a gold background; the selection colours are set
		/// too, so the mark stays visible on the selected row. Both the book and the briefcase cell
		/// of a pair get the same mark.
		/// </summary>
		private void G_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.ColumnIndex < 1) return;
			if (e.RowIndex < 0) return;

			if (!(G.DataSource is BindingSource)) return;
			if ((G.DataSource as BindingSource).Count == 0) return;

			var row = DataRows[e.RowIndex];
			switch (e.ColumnIndex)
			{
				case idxColSumAll:
				case idxColArxSumAll:
					if (row.notSameSumAll)
					{
						setRed(e);
					}
					break;

				case idxColSumTax:
				case idxColArxSumTax:
					if (row.notSameSumTax)
					{
						setRed(e);
					}
					break;
				case idxColINN:
				case idxColArxINN:
					if (row.notSameINN)
					{
						setGold(e);
					}
					break;
				case idxColNo:
				case idxColArxNo:
					if (row.notSameNo)
					{
						setGold(e);
					}
					break;

				case idxColDate:
				case idxColArxDate:
					if (row.notSameDate)
					{
						setGold(e);
					}
					break;

				default:
					break;
			}
		}

		private void setRed(DataGridViewCellPaintingEventArgs e)
		{
			e.CellStyle.ForeColor = Color.Red;
			e.CellStyle.SelectionForeColor = Color.Red;
		}
		private void setGold(DataGridViewCellPaintingEventArgs e)
		{
			e.CellStyle.BackColor = ColorTranslator.FromHtml("#F2DAB6");
			e.CellStyle.SelectionBackColor = ColorTranslator.FromHtml("#F2DAB6");
		}

		private void cbShowSum_CheckedChanged(object sender, EventArgs e)
		{
			colBookSumAll.Visible = cbShowSum.Checked;
			colBookSumTax.Visible = cbShowSum.Checked;
			colArxSumAll.Visible = cbShowSum.Checked;
			colArxSumTax.Visible = cbShowSum.Checked;
			collsResize();
		}

		private void cbShowKPP_CheckedChanged(object sender, EventArgs e)
		{
			colKPP.Visible = cbShowKPP.Checked;
			colBrifKPP.Visible = cbShowKPP.Checked;
			collsResize();
		}
		#region collsResize()
		/// <summary>
		/// Switching to None and back to Fill makes the grid recompute widths after columns are
		/// shown or hidden; with equal FillWeight the visible columns share the width, each kept at
		/// least at its MinimumWidth.
		/// </summary>
		private void collsResize()
		{
			G.SuspendLayout();
			G.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			G.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			G.ResumeLayout(false);
			G.PerformLayout();
		}
		#endregion
		private void G_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.ColumnIndex < 1) return;
			if (e.RowIndex < 0) return;

			if (!(G.DataSource is BindingSource)) return;
			if ((G.DataSource as BindingSource).Count == 0) return;

			var row = DataRows[e.RowIndex];
			switch (e.ColumnIndex)
			{
				case idxColSumAll:
					if (row.SumAll == null)
					{
						e.Value = string.Empty;
						return;
					}
					break;

				case idxColArxSumAll:
					if (row.arxSumAll == null)
					{
						e.Value = string.Empty;
						return;
					}
					break;

				case idxColSumTax:
					if (row.SumTax == null)
					{
						e.Value = string.Empty;
						return;
					}
					break;

				case idxColArxSumTax:
					if (row.arxSumTax == null)
					{
						e.Value = string.Empty;
						return;
					}
					break;

				default:
					break;
			}
		}

		private void cbDifff_CheckedChanged(object sender, EventArgs e)
		{
			execWithBookMark();
		}

		/// <summary>
		/// Returns null when no row is selected.
		/// </summary>
		private global::DiadocCollation.BookExcelArxiveProps getSelectedProps()
		{
			global::DiadocCollation.BookExcelArxiveProps res = null;
			if (G.SelectedRows != null && G.SelectedRows.Count > 0)
			{
				var itemIdx = G.SelectedRows[0].Index;
				res = DataRows[itemIdx];
			}
			return res;
		}

		/// <summary>
		/// Remembers the selected row's hash before the rows are rebuilt and selects the same pair
		/// again afterwards, if it is still in the result.
		/// </summary>
		private void execWithBookMark()
		{
			var bookMarkHash = getHash();
			Execute();
			focusRowByHash(bookMarkHash);
		}

		private global::DiadocCollation.BookExcelArxiveProps.HashExcelArxive? getHash()
		{
			var bookMarkProps = getSelectedProps();
			return bookMarkProps?.Hash;
		}

		private void focusRowByHash(global::DiadocCollation.BookExcelArxiveProps.HashExcelArxive? bookMarkHash)
		{
			if (bookMarkHash == null) return;

			// A row matches only when both the book side and the briefcase side of the hash are
			// equal.
			var marked = DataRows.FirstOrDefault(f => f.Hash.arxProps == bookMarkHash.Value.arxProps && f.Hash.xlProps == bookMarkHash.Value.xlProps);
			if (marked == null) return;

			var idx = DataRows.IndexOf(marked);
			if (idx < 0) return;

			G.Rows[idx].Selected = true;

			var indexOfTopMostDisplayedRow = G.FirstDisplayedScrollingRowIndex;
			var visibleRowCount = G.DisplayedRowCount(false);
			// Scrolls only when the row lies below the visible window, putting it about
			// mid-screen: top 0, 20 visible rows, idx 50 gives first displayed row 50 - 10 = 40.
			if (indexOfTopMostDisplayedRow + visibleRowCount < idx)
				G.FirstDisplayedScrollingRowIndex = idx - visibleRowCount / 2;
		}
		private void G_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (!(DataRows?.Any() ?? false)) return;
			bool ControlPressed = ModifierKeys == Keys.Control;
			// Ctrl+left click resets the direction and clears the glyphs of all six sortable
			// columns; the rows keep their current order.
			if (ControlPressed && e.Button == MouseButtons.Left)
            {
	            currSortOrder = SortOrder.None;
                G.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = currSortOrder;
	            assignGliph(currSortOrder, colIdxs);
                // clear all sorts
                return;
            }
			if ((e != null) && colIdxs.Contains(e.ColumnIndex))
			{
				var bookMarkHash = getHash();

                // Cycle: None to Ascending, Ascending to Descending, Descending back to Ascending.
                currSortOrder = currSortOrder == SortOrder.None ? SortOrder.Ascending : 
					currSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

                IOrderedEnumerable<global::DiadocCollation.BookExcelArxiveProps> rows = null;

                // Defaults suit the INN pair, book column 1 and briefcase column 10; the other
                // cases replace both with their own pair.
                const int defIdx = idxColArxINN;
                int sortIdx = 1;
                int sortIdx2 = defIdx;

				switch (e.ColumnIndex)
				{
					case idxColINN:
					case idxColArxINN:
						// Both columns of a pair sort by one comparison key, so the book INN and
						// the briefcase INN headers give the same order.
						rows = execSort(o => o.Inn2Cmp);
						break;
					case idxColNo:
					case idxColArxNo:
						sortIdx = idxColNo;
                        sortIdx2 = idxColArxNo;
						rows = execSort(o => o.DocNo2Cmp);
						break;

					case idxColDate:
					case idxColArxDate:

                        sortIdx = idxColDate;
                        sortIdx2 = idxColArxDate;
                        rows = execSort(o => o.DocDate2Cmp);
						break;
					default:
						break;
				}
                var bdSource = (G.DataSource as BindingSource);
                // The sorted rows replace the BindingSource's list, so later reads through
                // DataRows see the sorted List.
                bdSource.DataSource = rows.ToList<global::DiadocCollation.BookExcelArxiveProps>();

                assignGliph(currSortOrder, new[] {sortIdx, sortIdx2 });

				focusRowByHash(bookMarkHash);
			}
		}

		private void assignGliph(SortOrder order, params int[] idxs) =>
				idxs.ToList().ForEach(f => G.Columns[f].HeaderCell.SortGlyphDirection = order);

		/// <summary>
		/// Called after currSortOrder has been updated, so it is never None here; Descending gives
		/// OrderByDescending and Ascending gives OrderBy.
		/// </summary>
		private IOrderedEnumerable<global::DiadocCollation.BookExcelArxiveProps>
			execSort<T>(Func<global::DiadocCollation.BookExcelArxiveProps, T> extractValue) =>
			currSortOrder != SortOrder.Ascending ? DataRows.OrderByDescending(extractValue) : DataRows.OrderBy(extractValue);
	}
}
