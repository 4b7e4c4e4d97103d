/*
 * Reads purchase and sale books from every sheet. Rows are skipped until one is recognized as a
 * buy or sale column-number row, which fixes the column descriptors for that sheet. Each later row
 * then fills a fresh BookProperties through the setter delegates, and the rows that pass IsValid
 * are kept under a key made of the sheet name and book type. currProps is the shared target the
 * setters write to, so it must be replaced before each row is processed.
 */
using DocumentFormat.OpenXml.Spreadsheet;

using RalleRo;

using QuasaNex.Core;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace DiadocCollation.ExcelExchange
{
	/// <summary>
	/// Класс, описывающий "свой" способ чтения из Excel по формату книг покупок/продаж
	/// </summary>
	public class BookExcelReader : ExcelReaderNew
	{
		private BookProperties currProps;

		public char splitterDateNo;
		public char splitterInnKpp;

		/// <summary>
		/// Keeps only the cells whose column is among the descriptors' cellRef values, which are
		/// copied at construction, so Descriptors must already be set when it is created.
		/// </summary>
		private class BookCellExtractor : CellExtractor
		{
			private readonly IList<string> _cells;
			private readonly BookExcelReader owner;
			public BookCellExtractor(BookExcelReader owner)
			{
				this.owner = owner;
				_cells = owner.Descriptors.Select(s => s.cellRef).ToList();
			}
			public override IEnumerable<Cell> extractCells(Row R)
				=> R.OfType<Cell>()
				.Where(c => c.CellReference.HasValue && _cells.Contains(columnReference(c.CellReference.Value)));
		}

		public BookExcelReader(ExcelDataExtractor xtr) : base(xtr)
		{
			splitterDateNo = ' ';
			splitterInnKpp = '/';
		}

		/// <summary>
		/// извлечь массив данных из всех листов, тут определяющая функция
		/// </summary>
		public Dictionary<BookDescriptor, IList<BookProperties>> extractSheetsData()
		{
			var res = new Dictionary<BookDescriptor, IList<BookProperties>>();
			foreach (var sheet in xtr.sheetNamesRowCells)
			{
				// Detection state is per sheet, so each sheet needs its own column-number row
				// before its data rows are read.
				bool hasBookTypeBuySell = false;
				BookType bt = BookType.btNone;
				var sheetPortion = new List<BookProperties>();
				foreach (var row in sheet.Value)
				{
					if (!hasBookTypeBuySell)
					{
						bt = tryGetBookType(row);
						hasBookTypeBuySell = bt != BookType.btNone;
						if (hasBookTypeBuySell)
						{
							_ = row.First(cell => !string.IsNullOrEmpty(xtr.stringValueOfCell(cell))).CellReference.Value[0];
							assignCellDescriptors(bt, row);
						}
					}
					else
					{
						// A new object per row keeps the previous row's values out; setSumTax adds
						// to the existing SumTax, so reusing the object would double-count.
						currProps = new BookProperties();
						var junction = getJunction(row, Descriptors);
						execCellDescriptorPairs(junction);
						if (currProps.IsValid)
						{
							sheetPortion.Add(currProps);
						}
					}
				}
				// Sheets without a recognized column-number row, or with no valid rows, are left
				// out.
				if ((bt != BookType.btNone) && sheetPortion.Any())
				{
					res.Add(new BookDescriptor(sheet.Key, bt), sheetPortion);
				}
			}
			return res;
		}

		/// <summary>
		/// Sale is tried first, so a row that passes both checks is taken as a sale book.
		/// </summary>
		protected BookType tryGetBookType(IEnumerable<Cell> row)
		{
			if (BookSaleExcelReader.isFirstLine(xtr, row))
			{
				return BookType.btSale;
			}
			if (BookBuyExcelReader.isFirstLine(xtr, row))
			{
				return BookType.btBuy;
			}
			return BookType.btNone;
		}

		#region checker/processor delegates

		/// <summary>
		/// Each field's column is the one whose header-number cell holds the given text; First
		/// throws if that number is absent from the row.
		/// </summary>
		private Descriptor[] assignCellDescriptors_Buy(IEnumerable<Cell> row)
		{
			var aCells = row.Where(cell => !string.IsNullOrEmpty(xtr.stringValueOfCell(cell))).ToList();

			return new Descriptor[]
			{
				cd(getLetterCol(aCells.First(f =>"3" == xtr.stringValueOfCell(f))), "s", setNoDate),
				cd(getLetterCol(aCells.First(f =>"9" == xtr.stringValueOfCell(f))), "s", setOrg),
				cd(getLetterCol(aCells.First(f =>"10" == xtr.stringValueOfCell(f))), "s", setInnKpp),
				cd(getLetterCol(aCells.First(f =>"15" == xtr.stringValueOfCell(f))), "s", setSumAll),
				cd(getLetterCol(aCells.First(f =>"16" == xtr.stringValueOfCell(f))), "s", setSumTax),
			};
		}
		/// <summary>
		/// Any other book type leaves Descriptors null.
		/// </summary>
		private void assignCellDescriptors(BookType bt, IEnumerable<Cell> row)
		{
			Descriptors = bt == BookType.btBuy
				? assignCellDescriptors_Buy(row)
				: bt == BookType.btSale
					? assignCellDescriptors_Sell(row)
					: null;
		}
		/// <summary>
		/// Five tax columns all map to setSumTax, which sums them into one SumTax.
		/// </summary>
		private Descriptor[] assignCellDescriptors_Sell(IEnumerable<Cell> row)
		{
			var aCells = row.Where(cell => !string.IsNullOrEmpty(xtr.stringValueOfCell(cell))).ToList();

			return new Descriptor[]
			{
				cd(getLetterCol(aCells.First(f =>"3" == xtr.stringValueOfCell(f))), "s", setNoDate),
				cd(getLetterCol(aCells.First(f =>"7" == xtr.stringValueOfCell(f))), "s", setOrg),
				cd(getLetterCol(aCells.First(f =>"8" == xtr.stringValueOfCell(f))), "s", setInnKpp),
				cd(getLetterCol(aCells.First(f =>"13б" == xtr.stringValueOfCell(f))), "s", setSumAll),
				cd(getLetterCol(aCells.First(f =>"17" == xtr.stringValueOfCell(f))), "s", setSumTax),
				cd(getLetterCol(aCells.First(f =>"17а" == xtr.stringValueOfCell(f))), "s", setSumTax),
				cd(getLetterCol(aCells.First(f =>"18" == xtr.stringValueOfCell(f))), "s", setSumTax),
				cd(getLetterCol(aCells.First(f =>"18а" == xtr.stringValueOfCell(f))), "s", setSumTax),
				cd(getLetterCol(aCells.First(f =>"18б" == xtr.stringValueOfCell(f))), "s", setSumTax),
			};
		}

		/// <summary>
		/// Splits on splitterDateNo: the first part becomes DocNo and the second is parsed as a
		/// date in the current culture, with any later parts dropped. For "A-15 &lt;date&gt;",
		/// DocNo is "A-15", and a date that cannot be parsed leaves DocDate unset.
		/// </summary>
		protected void setNoDate(Cell c)
		{
			var val = xtr.stringValueOfCell(c);
			if (!string.IsNullOrEmpty(val))
			{
				var aVal = val.Split(this.splitterDateNo);
				if (aVal.Length != 0)
				{
					currProps.DocNo = aVal[0];
					if ((aVal.Length > 1) && DateTime.TryParse(aVal[1], out DateTime dt))
					{
						currProps.DocDate = dt;
					}
				}
			}
		}
		protected void setOrg(Cell c)
		{
			currProps.Org = xtr.stringValueOfCell(c);
		}

		/// <summary>
		/// For "1234/5678", Inn is "1234" and Kpp is "5678"; without the splitter Kpp is empty, and
		/// parts after the second are dropped.
		/// </summary>
		protected void setInnKpp(Cell c)
		{
			var val = xtr.stringValueOfCell(c);
			if (!string.IsNullOrEmpty(val))
			{
				var aInnKpp = val.Split(this.splitterInnKpp);
				if (aInnKpp.Any())
				{
					currProps.Inn = aInnKpp[0];
					currProps.Kpp = (aInnKpp.Length > 1) ? aInnKpp[1] : string.Empty;
				}
			}
		}
		/// <summary>
		/// Parsed in the invariant culture with no thousands separators: "1234.56" parses, while
		/// "1,234.56" or "1234,56" fails and leaves SumAll unchanged.
		/// </summary>
		protected void setSumAll(Cell c)
		{
			if (decimal.TryParse(xtr.stringValueOfCell(c), NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out decimal _v))
			{
				currProps.SumAll = _v;
			}
		}
		/// <summary>
		/// Adds to any earlier value, so tax columns 17 = 200 and 18 = 10 give a SumTax of 210;
		/// cells that cannot be parsed are skipped, and SumTax stays null if none parse.
		/// </summary>
		protected void setSumTax(Cell c)
		{
			if (decimal.TryParse(xtr.stringValueOfCell(c), NumberStyles.Any & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out decimal _v))
			{
				currProps.SumTax = _v + (currProps.SumTax.HasValue ? currProps.SumTax.Value : 0.0m);
			}
		}
		#endregion

		#region utility functions
		/// <summary>
		/// Returns -1 for a null cell, which the sale reader's isFirstLine relies on to fail when a
		/// caption is missing.
		/// </summary>
		protected static int getColIndex(Cell cell)
		{
			if (cell == null)
			{
				return -1;
			}
			var refer = columnReference(cell.CellReference.Value);
			var nRes = columnReferenceToNo(refer);
			return nRes;
		}
		/// <summary>
		/// Returns the column part of the cell's reference, the form the extractors compare with
		/// descriptor cellRef values; a null cell gives an empty string.
		/// </summary>
		protected static string getLetterCol(Cell cell)
		{
			var _res = string.Empty;
			if (cell == null)
			{
				return _res;
			}
			_res = columnReference(cell.CellReference.Value);
			return _res;
		}
		#endregion

	}
}
