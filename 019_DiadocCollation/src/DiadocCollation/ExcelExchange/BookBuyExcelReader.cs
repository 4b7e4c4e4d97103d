/*
 * Recognizes the buy-book layout by its row of column numbers and names the numbers that mark each
 * field's column. isFirstLine is static, so BookExcelReader.tryGetBookType can call it on each row
 * before any descriptors exist.
 */
using DocumentFormat.OpenXml.Spreadsheet;

using RalleRo;

using System.Collections.Generic;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
	/// <summary>
	/// Класс, описывающий "свой" способ чтения из Excel по формату книги покупок
	/// </summary>
	public sealed class BookBuyExcelReader : BookExcelReader
	{
		public BookBuyExcelReader(ExcelDataExtractor xtr) : base(xtr) { }

		#region checker/processor delegates
		private Descriptor[] assignCellDescriptors_Buy(IEnumerable<Cell> row)
		{
			var aCells = row.Where(cell => !string.IsNullOrEmpty(xtr.stringValueOfCell(cell))).ToList();

			return new Descriptor[]
			{
				cd(getLetterCol(aCells.First(f =>colNoDate == xtr.stringValueOfCell(f))), "s", setNoDate),
				cd(getLetterCol(aCells.First(f =>colNoOrg == xtr.stringValueOfCell(f))), "s", setOrg),
				cd(getLetterCol(aCells.First(f =>colNoInnKpp == xtr.stringValueOfCell(f))), "s", setInnKpp),
				cd(getLetterCol(aCells.First(f =>colSumAll == xtr.stringValueOfCell(f))), "s", setSumAll),
				cd(getLetterCol(aCells.First(f =>colSumTax == xtr.stringValueOfCell(f))), "s", setSumTax),
			};
		}

		/// <summary>
		/// True only when the row has at least 11 non-empty cells and the first 11 of them read "1"
		/// through "11" in order.
		/// </summary>
		public static bool isFirstLine(ExcelDataExtractor xtr, IEnumerable<Cell> row)
		{
			bool _res = false;

			var nRow = row.Where(cell => !string.IsNullOrEmpty(xtr.stringValueOfCell(cell))).ToList();
			if (nRow.Count > 10)
			{
				var i = 0;
				do
				{
					// The left operand is read before ++i, so cell i is compared with i+1: cell 0
					// with "1", and so on up to cell 10 with "11", after which i is 11 and the
					// loop ends.
					_res = xtr.stringValueOfCell(nRow[i]) == (++i).ToString();
				}
				while (_res && (i <= 10));
			}
			return _res;
		}
		#endregion

		/// <summary>
		/// Numbers printed in the column-number row above each field's column.
		/// </summary>
		public const string colNoDate = "3";
		public const string colNoOrg = "9";
		public const string colNoInnKpp = "10";
		public const string colSumAll = "15";
		public const string colSumTax = "16";
	}
}
