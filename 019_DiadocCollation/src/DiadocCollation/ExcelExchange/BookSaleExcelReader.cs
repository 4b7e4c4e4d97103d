/*
 * Recognizes the sale-book layout. A row counts as its column-number row when the expected
 * captions appear in strictly increasing column order, and the constants name the columns whose
 * numbers mark each field.
 */
using DocumentFormat.OpenXml.Spreadsheet;

using RalleRo;

using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
	/// <summary>
	/// Класс, описывающий "свой" способ чтения из Excel по формату книги продаж
	/// </summary>
	public sealed class BookSaleExcelReader : BookExcelReader
	{
		public BookSaleExcelReader(ExcelDataExtractor xtr) : base(xtr) { }

		#region checker/processor delegates

		/// <summary>
		/// Needs more non-empty cells than there are captions, so more than 15. Each caption's
		/// first matching cell must lie to the right of the previous one. A missing caption gives
		/// index -1, which is never greater, so the check fails, even on the first caption, where
		/// the previous index is also -1.
		/// </summary>
		public static bool isFirstLine(ExcelDataExtractor xtr, IEnumerable<Cell> row)
		{
			bool _res = false;

			foreach (var cps in new List<string[]> { _caps25 })
			{
				var len = cps.Length;
				var cellsRow = row.Where(cell => !string.IsNullOrEmpty(xtr.stringValueOfCell(cell))).ToList();

				var prevIndex = -1;
				var curIndex = -1;
				if (cellsRow.Count > len)
				{
					var j = 0;
					do
					{
						prevIndex = curIndex;
						curIndex = getColIndex(cellsRow.FirstOrDefault(f => cps[j] == voc(xtr, f)));
						_res = curIndex > prevIndex;
						if (!_res)
						{
							break;
						}
					}
					while (++j < len);
				}
				if (_res)
				{
					break;
				}
			}
			return _res;
		}
		static string voc(ExcelDataExtractor xtr, Cell cell) => xtr.stringValueOfCell(cell);
		#endregion

		public const string colNoDate = "3";
		public const string colNoOrg = "7";
		public const string colNoInnKpp = "8";
		public const string colSumAll = "13б";
		public const string colTax20 = "17";
		public const string colTax18 = "17а";
		public const string colTax10 = "18";
		public const string colTax7 = "18а";
		public const string colTax5 = "18б";

		static string[] _caps25 = new string[] { "1", "2", "3", "3a(б)", "4", "5", "6", "7", "8", colSumAll, colTax20, colTax18, colTax10, colTax7, colTax5 };
	}
}
