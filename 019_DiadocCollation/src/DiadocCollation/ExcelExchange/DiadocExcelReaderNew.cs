/*
 * Reads Diadoc export sheets with fixed columns. Each row of each sheet fills a fresh OrgDocGuid
 * through per-column setters, and the rows that pass IsValid are grouped by sheet name. The
 * constructor sets Descriptors before creating diadocCellExtractor, which copies the column list,
 * and installs that extractor on the shared ExcelDataExtractor.
 */
using DocumentFormat.OpenXml.Spreadsheet;

using RalleRo;

using System;
using System.Collections.Generic;
using System.Linq;


namespace DiadocCollation.ExcelExchange
{
	/// <summary>
	/// Класс, описывающий "свой" способ чтения из/в Excel для ЭДО Диадок, перегрузка для сравнения с другими ридерами
	/// </summary>
	public sealed class DiadocExcelReaderNew : ExcelReaderNew
	{
		OrgDocGuid currODG;

		private class diadocCellExtractor : CellExtractor
		{
			private readonly IList<string> _cells;
			readonly DiadocExcelReaderNew owner;
			public diadocCellExtractor(DiadocExcelReaderNew owner)
			{
				this.owner = owner;
				_cells = owner.Descriptors.Select(s => s.cellRef).ToList();
			}
			public override IEnumerable<Cell> extractCells(Row R)
				=> R.OfType<Cell>()
				.Where(c => c.CellReference.HasValue && _cells.Contains(columnReference(c.CellReference.Value)));
		}

		/// <summary>
		/// extraction workaround to enable tuning
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static Dictionary<string, IList<OrgDocGuid>> extractSheetsData(string fileName)
		{
			Dictionary<string, IList<OrgDocGuid>> _res; // resulting dictionary
			try
			{
				using (var xtr = new ExcelDataExtractor(fileName))
				{
					_res = (new DiadocExcelReaderNew(xtr)).extractSheetsData();
				}
			}
			catch (Exception)
			{
				_res = new Dictionary<string, IList<OrgDocGuid>>();
			}
			return _res;
		}

		private Dictionary<string, IList<OrgDocGuid>> extractSheetsData()
		{
			var res = new Dictionary<string, IList<OrgDocGuid>>();
			foreach (var sheet in xtr.sheetNamesRowCells)
			{
				var sheetPortion = new List<OrgDocGuid>();
				// There is no header detection here: every row is tried against the fixed columns.
				foreach (var row in sheet.Value)
				{
					// A new object per row, so the setters never carry values over from the
					// previous row.
					currODG = new OrgDocGuid();
					var junction = getJunction(row, Descriptors);
					execCellDescriptorPairs(junction);
					if (currODG.IsValid())
					{
						sheetPortion.Add(currODG);
					}
				}
				if (sheetPortion.Any())
				{
					res.Add(sheet.Key, sheetPortion);
				}
			}
			return res;
		}

		public DiadocExcelReaderNew(ExcelDataExtractor xtr) : base(xtr) // driving constructor
		{
			_cells = null;
			assignCellDescriptors();
			// Must follow assignCellDescriptors, since the extractor reads Descriptors in its
			// constructor.
			xtr.cellExtractor = new diadocCellExtractor(this);
		}

		#region Descriptors
		private void assignCellDescriptors()
		{
			// dictionary row descriptors
			Descriptors = new Descriptor[]
			{
				cd("C", "s", setOrg),
				cd("D", "s", setDoc),
				cd("N", "s", setStatus),
				cd("M", "d", setDT),
				cd("T", "s", setUrl),
			};
		}
		#endregion // Descriptors

		#region processors
		private void setOrg(Cell c)
		{
			currODG.Org = xtr.stringValueOfCell(c);
		}
		private void setDoc(Cell c)
		{
			currODG.Doc = xtr.stringValueOfCell(c);
		}
		private void setStatus(Cell c)
		{
			currODG.Status = xtr.stringValueOfCell(c);
		}
		private void setDT(Cell c)
		{
			currODG.xlDate = xtr.dateOfCell(c, "dd.MM.yyyy HH:mm:ss");
		}
		private void setUrl(Cell c)
		{
			currODG.URL = xtr.stringValueOfCell(c);
		}
		#endregion // processors

		#region props
		/// <summary>
		/// Lazily built copy of the descriptor columns. The constructor sets it to null, so the
		/// first read of _Cells builds it from the current Descriptors.
		/// </summary>
		string[] _cells;
		string[] _Cells
		{
			get
			{
				if (_cells == null)
				{
					var list = Descriptors.Select(s => s.cellRef).ToList();
					_cells = list.ToArray();
				}
				return _cells;
			}
		}
		#endregion props
	}
}
