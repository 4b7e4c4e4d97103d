/*
 * Reads the Excel file named in the arguments into BookProperties lists keyed by book descriptor,
 * supplying the external data for the base executor.
 */
using System.Collections.Generic;
using DiadocCollation.ExcelExchange;
using RalleRo.Data;
// ReSharper disable InconsistentNaming

namespace DiadocCollation {
	public class ExcelExecutor : BookExcecutor {
		public ExcelExecutor(BookCollationArgs args) :
			base(args) {
		}

		protected override Dictionary<BookDescriptor, IList<BookProperties>> getExternalData() {
			Dictionary<BookDescriptor, IList<BookProperties>> bookPropertiesDictionary = null;
			// The using block disposes the extractor once extractSheetsData returns or throws.
			using (var dataExtractor = new ExcelDataExtractor(args.FileName)) {
				bookPropertiesDictionary =
					new BookExcelReader(dataExtractor) {
						splitterDateNo = this.args.splitterDateNo,
						splitterInnKpp = this.args.splitterInnKpp
					}.extractSheetsData();
			}

			return bookPropertiesDictionary;
		}
	}
}
