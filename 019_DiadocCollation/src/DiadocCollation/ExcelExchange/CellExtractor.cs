/*
 * Base for strategies that pick which cells of a row are read.
 */
using DocumentFormat.OpenXml.Spreadsheet;

using System.Collections.Generic;

namespace DiadocCollation.ExcelExchange
{
	public abstract class CellExtractor
	{
		public abstract IEnumerable<Cell> extractCells(Row R);
	}
}
